/*
 * Item with a settable WriteableBitmap image on top of size, position, binding, status and data
 * roles.
 */
using System.Windows.Media.Imaging;

namespace Cyvofen.Core.Interfaces
{
    public interface iImageItem : iSizeItem, iPositionItem, iBindItem, iStatusItem, iDataItem
    {
        WriteableBitmap Image { get; set; }
    }
}
