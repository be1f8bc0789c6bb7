/*
 * Implements IPrintDrawingContext with virtual members that all throw NotImplementedException, so
 * a subclass has to override every member that gets called.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Cyvofen.Fmsc.Projects
{
    public class PrintDrawingContextStubTemplateEmpty : IPrintDrawingContext
    {
        /// <summary>
        /// Disposal throws in the same way, so a subclass that is disposed must override this too.
        /// </summary>
        public virtual void DisposeCore()
        {
            throw new NotImplementedException();
        }

        public virtual void DrawEllipse(System.Windows.Media.Brush brush, System.Windows.Media.Pen pen, System.Windows.Point center, double radiusX, double radiusY)
        {
            throw new NotImplementedException();
        }

        public virtual void DrawImage(System.Windows.Media.ImageSource imageSource, System.Windows.Rect rectangle)
        {
            throw new NotImplementedException();
        }

        public virtual void DrawLine(System.Windows.Media.Pen pen, System.Windows.Point point0, System.Windows.Point point1)
        {
            throw new NotImplementedException();
        }

        public virtual void DrawText(System.Windows.Media.FormattedText formattedText, System.Windows.Point origin)
        {
            throw new NotImplementedException();
        }
    }
}
