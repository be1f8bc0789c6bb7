/*
 * Hosts a combination project in a project tab and adds a CombinationContentControl to the shared
 * project view. The constructor hands the project to the base class through SetProject, which
 * builds the workspace, folder and app controls. It then creates the content control and routes
 * its user-action and port double-click events into the base class handlers. Dispose reverses that
 * wiring after the base class has torn down its own controls.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Fmsc.Projects;
using Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.CombinationContentView;

namespace Cyvofen.FMSCStudio.MainWindow.ProjectViews
{
    public partial class CombinationProjectView : ProjectViewBase, ICombinationProjectView
    {
        private ICombinationProject _CombiPrj;
        private CombinationContentControl _CombinationIOview;

        #region Dispose

        /// <summary>
        /// Runs the base teardown first, then detaches this view's handlers from the content
        /// control and disposes it.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            _CombinationIOview.Event_NewUserAction -= OnEvent_NewUserAction;
            _CombinationIOview.Event_ActivePort_MouseDoubleClick -= Handler_ActivePort_MouseDoubleClick;
            _CombinationIOview.Dispose();
        }

        #endregion

        public CombinationProjectView(ICombinationProject combiPrj)
        {
            // Sets the view as its own DataContext, so the XAML binds to this object's properties.
            DataContext = this;

            _CombiPrj = combiPrj;
            SetProject(combiPrj);

            // Created before InitializeComponent, so a XAML binding to CombinationIOview already
            // finds the control; the getter raises no change notification.
            _CombinationIOview = new CombinationContentControl(_CombiPrj);
            _CombinationIOview.Event_NewUserAction += OnEvent_NewUserAction;
            _CombinationIOview.Event_ActivePort_MouseDoubleClick += Handler_ActivePort_MouseDoubleClick;

            InitializeComponent();
        }

        public ICombinationProject CombinationProject { get { return _CombiPrj; } }

        public override void ZoomToPosition(GridPoint destination)
        {
            var dest = GraphicTools.GetPixelPosition(destination, Project.FieldSize);
            // Centres the target in the viewport by scrolling half a viewport short of it: a pixel
            // Y of 1000 with a 400-high viewport gives a vertical offset of 800.
            WorkspaceScroll.ScrollToVerticalOffset(dest.Y - WorkspaceScroll.ViewportHeight / 2);
            WorkspaceScroll.ScrollToHorizontalOffset(dest.X - WorkspaceScroll.ViewportWidth / 2);
        }

        /// <summary>
        /// Each read builds a new brush from the project layout colour and freezes it, which makes
        /// it unmodifiable.
        /// </summary>
        public override Brush TabBackgroundColor { get { var r = new SolidColorBrush(((iProject)_CombiPrj).Layout.GetColor("Cyvofen_Id_Layout_ActiveView", "TabCombinationProject")); r.Freeze(); return r; } }
        public override Brush TabActiveBackgroundColor { get { var r = new SolidColorBrush(((iProject)_CombiPrj).Layout.GetColor("Cyvofen_Id_Layout_ActiveView", "TabActiveCombinationProject")); r.Freeze(); return r; } }

        public CombinationContentControl CombinationIOview
        {
            get { return _CombinationIOview; }
        }
    }
}
