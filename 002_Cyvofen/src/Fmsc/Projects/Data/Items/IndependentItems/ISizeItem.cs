using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data.Items.IndependentItems;

namespace Cyvofen.Fmsc.Projects.Data.Items.IndependentItems
{
    /// <summary>
    /// Item, welches Eigenschaften zur Größe hat
    /// </summary>
    public interface ISizeItem
    {
        /// <summary>
        /// Höhe abfragen oder einstellen
        /// </summary>
        int Height { get; set; }
        /// <summary>
        /// Breite abfragen oder einstellen
        /// </summary>
        int Width { get; set; }
    }
}
