/*
 * Item with settable integer width and height on top of position, binding, status and data roles.
 */
namespace Cyvofen.Core.Interfaces
{
    public interface iSizeItem : iPositionItem, iBindItem, iStatusItem, iDataItem
    {
        int Height { get; set; }
        int Width { get; set; }
    }
}
