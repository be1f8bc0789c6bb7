using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects.Data.Items.IndependentItems
{
    /// <summary>
    /// Ein Netz-Item, enthält Angaben zur Netznummer
    /// </summary>
    public interface INetItem
    {
        /// <summary>
        /// Netznummer abfragen oder einstellen
        /// </summary>
        int Net { get; set; }
    }
}
