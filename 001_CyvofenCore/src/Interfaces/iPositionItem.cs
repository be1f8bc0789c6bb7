/*
 * Item placed on the grid, settable by separate X and Y or by one GridPoint.
 */
using Cyvofen.Core.Graphic;

namespace Cyvofen.Core.Interfaces
{
    public interface iPositionItem : iBindItem, iStatusItem, iDataItem
    {
        int X { get; set; }
        int Y { get; set; }
        GridPoint Position { get; set; }
    }
}
