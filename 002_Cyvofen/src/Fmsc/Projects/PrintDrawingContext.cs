/*
 * Wraps a WPF DrawingContext behind IPrintDrawingContext. Each draw call is passed unchanged to
 * the wrapped context, so callers can draw through the interface.
 */
using System.Windows;
using System.Windows.Media;


namespace Cyvofen.Fmsc.Projects
{
    public class PrintDrawingContext : IPrintDrawingContext
    {
        private DrawingContext _draw;

        /// <summary>
        /// The context is stored as given, with no null check. A null here only fails later, at the
        /// first draw call.
        /// </summary>
        public PrintDrawingContext(DrawingContext draw)
        {
            _draw = draw;
        }

        public void DrawEllipse(Brush brush, Pen pen, Point center, double radiusX, double radiusY)
        {
            _draw.DrawEllipse(brush, pen, center, radiusX, radiusY);
        }

        public void DrawImage(ImageSource imageSource, Rect rectangle)
        {
            _draw.DrawImage(imageSource, rectangle);
        }

        public void DrawLine(Pen pen, Point point0, Point point1)
        {
            _draw.DrawLine(pen, point0, point1);
        }

        public void DrawText(FormattedText formattedText, Point origin)
        {
            _draw.DrawText(formattedText, origin);
        }

        /// <summary>
        /// Only drops the reference; the wrapped context is not closed here. Any draw call after
        /// this throws a NullReferenceException.
        /// </summary>
        public void DisposeCore()
        {
            _draw = null;
        }
    }
}
