using Cyvofen.Core.Interfaces;

namespace Cyvofen.Melvoza.Projects.Data.Passive
{
    /// <summary>
    /// Schnittstelle für die Abfrage der Basis-Klasse.
    /// </summary>
    public interface iGetBase
    {
        /// <summary>
        /// Returns the base object behind this item.
        /// </summary>
        IBaseIdObject GetBase();
    }
}
