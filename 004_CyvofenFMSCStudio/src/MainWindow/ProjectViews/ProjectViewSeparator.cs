/*
 * Tab entry that only separates other project tabs: it is disabled, drawn dark gray whether active
 * or not, and ignores zoom requests.
 */
using System.Windows.Media;
using System.Windows.Controls;

namespace Cyvofen.FMSCStudio.MainWindow.ProjectViews
{
    public class ProjectViewSeparator : ProjectViewBase
    {
        public ProjectViewSeparator()
        {
            IsTabEnabled.Value = false;
        }

        public override Brush TabActiveBackgroundColor
        {
            get { return Brushes.DarkGray; }
        }

        public override Brush TabBackgroundColor
        {
            get { return Brushes.DarkGray; }
        }

        public override void ZoomToPosition(Core.Graphic.GridPoint destination)
        {
        }
    }
}
