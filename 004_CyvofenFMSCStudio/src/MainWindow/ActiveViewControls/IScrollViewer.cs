/*
 * Exposes a scroll viewer's visible size and scroll offsets, the four values that fix which part
 * of the content is on screen.
 */
namespace Cyvofen.FMSCStudio.MainWindow.ActiveViewControls
{
    interface IScrollViewer
    {
        double ViewportWidth { get; }
        double ViewportHeight { get; }

        double HorizontalOffset { get; }
        double VerticalOffset { get; }
    }
}
