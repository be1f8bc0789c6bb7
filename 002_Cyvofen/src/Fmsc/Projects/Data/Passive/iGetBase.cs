using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects.Data.Passive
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
