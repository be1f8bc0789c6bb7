/*
 * Adapts a WPF ScrollViewer to IScrollViewer, and each property reads the wrapped viewer's current
 * offset or viewport size on every call rather than caching it.
 */
using System.Windows.Controls;

namespace Cyvofen.FMSCStudio.MainWindow.ActiveViewControls
{
    internal class WorkspaceScrollViewer : IScrollViewer
    {
        private ScrollViewer _ScViewer;

         /// <summary>
         /// The viewer is stored as given; if it is null, every property throws on its first read.
         /// </summary>
         public WorkspaceScrollViewer(ScrollViewer sV)
        {
            _ScViewer = sV;
        }

        public double HorizontalOffset
        {
            get { return _ScViewer.HorizontalOffset; }
        }

        public double VerticalOffset
        {
            get { return _ScViewer.VerticalOffset; }
        }

        public double ViewportHeight
        {
            get { return _ScViewer.ViewportHeight; }
        }

        public double ViewportWidth
        {
            get { return _ScViewer.ViewportWidth; }
        }
    }
}
