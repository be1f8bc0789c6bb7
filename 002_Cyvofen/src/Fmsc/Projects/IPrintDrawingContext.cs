/*
 * A drawing surface for printing, with image, ellipse, text and line calls that take the same
 * arguments as the WPF DrawingContext, plus DisposeCore.
 */
using System.IO.Packaging;
using System.Windows;
using System.Windows.Media;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;

namespace Cyvofen.Fmsc.Projects
{
    public interface IPrintDrawingContext
    {
        void DrawImage(ImageSource imageSource, Rect rectangle);
        void DrawEllipse(Brush brush, Pen pen, Point center, double radiusX, double radiusY);
        void DrawText(FormattedText formattedText, Point origin);
        void DrawLine(Pen pen, Point point0, Point point1);
        void DisposeCore();
    }
}
