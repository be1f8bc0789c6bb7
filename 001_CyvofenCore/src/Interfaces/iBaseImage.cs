/*
 * Library image with a source file name, a WPF Size and a GridSize, a raw stream, and a method
 * that renders a WriteableBitmap at a requested size.
 */
using Cyvofen.Core.Graphic;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Cyvofen.Core.Interfaces
{
    public interface iBaseImage : IBaseIdObject
    {
        string SourceFileName { get; }
        Size Size { get; }
        GridSize GridSize { get; }
        WriteableBitmap Image(Size size);
        Stream ImageStream { get;}
    }
}
