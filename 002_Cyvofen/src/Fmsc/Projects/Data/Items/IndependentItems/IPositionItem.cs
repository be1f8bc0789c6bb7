using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data.Items.IndependentItems;
using Cyvofen.Core.Graphic;

namespace Cyvofen.Fmsc.Projects.Data.Items.IndependentItems
{
    /// <summary>
    /// Item, mit Positions-Daten.
    /// </summary>
    public interface IPositionItem
    {
        /// <summary>
        /// X-Position abfragen oder einstellen
        /// </summary>
        int X { get; set; }
        /// <summary>
        /// Y-Position abfragen oder einstellen
        /// </summary>
        int Y { get; set; }
        /// <summary>
        /// Position als Point abfragen oder einstellen
        /// </summary>
        GridPoint Position { get; set; }
    }
}
