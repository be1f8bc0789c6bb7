/*
 * Serves as the shared base for project tab views: it builds the per-project child controls and
 * relays their events outward as its own. A derived constructor must call SetProject before any
 * member that uses the project or the child controls, and before Dispose, because all of them
 * dereference the fields SetProject fills. Child events (user actions, port and combination
 * double-clicks, grid mouse position, overview images) come in through the On… methods and are
 * re-raised only when someone subscribed. Focus is tracked in one flag that keyboard focus and tab
 * selection both update, and the focus event fires only when that flag actually changes. Panel
 * sizes live in two-way binding values that the splitter and read-only handlers rewrite.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.WPF_Binding;
using Cyvofen.Fmsc.Projects;
using Cyvofen.FMSCStudio.MainWindow.ActiveViewControls;
using Cyvofen.FMSCStudio.MainWindow.AvailableViewControls;
using Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.CombinationContentView;
using Cyvofen.FMSCStudio.MainWindow.ProjectContentView;

namespace Cyvofen.FMSCStudio.MainWindow.ProjectViews
{
    public abstract class ProjectViewBase : UserControl, IProjectView, IDisposable
    {
        #region Events

        #region EventHandler_ActiveViewControl_GridMousePositionChanged

        public event EventHandler_ActiveViewControl_GridMousePositionChanged Event_ActiveViewControl_GridMousePositionChanged;
        /// <summary>
        /// Forwards the workspace's grid mouse position to the view's own subscribers; nothing
        /// happens when none are attached.
        /// </summary>
        protected void OnActiveViewControl_GridMousePositionChanged(GridPoint gridPoint)
        {
            if (Event_ActiveViewControl_GridMousePositionChanged != null)
            {
                Event_ActiveViewControl_GridMousePositionChanged(gridPoint);
            }
        }

        #endregion

        #region EventHandler_Combination_MouseDoubleClick

        public event EventHandler_Combination_MouseDoubleClick Event_Combination_MouseDoubleClick;
        protected void OnCombination_MouseDoubleClick(object sender, ICombinationProject combinationProject, iActivePort clickedCombinationPort)
        {
            if (Event_Combination_MouseDoubleClick != null)
            {
                Event_Combination_MouseDoubleClick(sender, combinationProject, clickedCombinationPort);
            }
        }

        #endregion

        #region EventHandler_NewUserAction

        public event Action Event_NewUserAction;
        /// <summary>
        /// SetProject hooks this to both the folder view and the workspace, and derived views hook
        /// their own controls to it, so one outward event covers user actions from all of them.
        /// </summary>
        protected void OnEvent_NewUserAction()
        {
            if (Event_NewUserAction != null)
            {
                Event_NewUserAction();
            }
        }

        #endregion

        #region OnEvent_OverviewImageChanged

        public event EventHandler_OverviewImageChanged Event_OverviewImageChanged;
        /// <summary>
        /// Relays the workspace's overview image, its source project and its factor unchanged.
        /// </summary>
        private void OnEvent_OverviewImageChanged(iProject source, ImageSource overviewImage, double factor)
        {
            if (Event_OverviewImageChanged != null)
            {
                Event_OverviewImageChanged(source, overviewImage, factor);
            }
        }

        #endregion

        #region Event_ProjectViewFocusCanged

        public event Action<IProjectView, bool> Event_ProjectViewFocusCanged;
        /// <summary>
        /// Raises the focus event only on a real change: with hasFocus false, a call with true
        /// stores true and raises the event, and a second call with true does nothing.
        /// </summary>
        internal void OnEvent_FocusChanged(bool focus)
        {
            if (focus != hasFocus)
            {
                hasFocus = focus;
                if (Event_ProjectViewFocusCanged != null)
                {
                    Event_ProjectViewFocusCanged(this, hasFocus);
                }
            }
        }

        #endregion

        #region Event_DisposeRunning

        /// <summary>
        /// Raised at the very start of Dispose, while every child control is still alive and
        /// subscribed.
        /// </summary>
        public event Action Event_DisposeRunning;

        #endregion

        #endregion

        public abstract Brush TabBackgroundColor { get; }
        public abstract Brush TabActiveBackgroundColor { get; }
        /// <summary>
        /// Width in WPF units that a collapsed side column goes back to when its splitter is
        /// double-clicked.
        /// </summary>
        private double leftColumnDefault = 300;
        /// <summary>
        /// Holds the app-module row height while read-only mode has forced the row to Auto, so the
        /// height can be put back later.
        /// </summary>
        private GridLength _RowAppModulesGridLenghtBackup;
        private double rightColumnDefault = 300;
        private iProject _Project;
        /// <summary>
        /// Single focus flag shared by keyboard focus, tab selection and the ActivateTab methods.
        /// </summary>
        private bool hasFocus = false;
        private ActiveViewControl _Workspace;
        private ProjectFolderViewControl _UsedApps;
        private AvailableAppModuleSelectionControl _AvailableApps;
        private TwoWayBindingValue<string> _ProjectName;
        private TwoWayBindingValue<bool> _IsModificationAllowed;
        private TwoWayBindingValue<GridLength> _ColumnRightSideGridLenght;
        private TwoWayBindingValue<GridLength> _ColumnLeftSideGridLenght;
        private TwoWayBindingValue<GridLength> _RowAppModulesGridLenght;
        private TwoWayBindingValue<bool> _IsTabSelected;
        private TwoWayBindingValue<bool> _IsTabEnabled;

        /// <summary>
        /// Creates only the binding values and focus hooks; no project or child control exists
        /// until SetProject runs.
        /// </summary>
        public ProjectViewBase()
        {
            _ProjectName = new TwoWayBindingValue<string>();
            _IsTabSelected = new TwoWayBindingValue<bool>();
            _IsTabSelected.PropertyChanged += _IsTabSelected_PropertyChanged;
            _IsTabEnabled = new TwoWayBindingValue<bool>() { Value = true };
            _IsModificationAllowed = new TwoWayBindingValue<bool>();

            _ColumnRightSideGridLenght = new TwoWayBindingValue<GridLength>() { Value = new GridLength(leftColumnDefault) };
            _ColumnLeftSideGridLenght = new TwoWayBindingValue<GridLength>() { Value = new GridLength(rightColumnDefault) };
            // The app-module row starts as one star, and Project_EventReadOnlyModeChanged uses
            // IsStar to tell whether the row still has a normal size.
            _RowAppModulesGridLenght = new TwoWayBindingValue<GridLength>() { Value = new GridLength(1, GridUnitType.Star) };
            PreviewGotKeyboardFocus += ProjectViewBase_PreviewGotKeyboardFocus;
            PreviewLostKeyboardFocus += ProjectViewBase_PreviewLostKeyboardFocus;
        }



        /// <summary>
        /// Assumes SetProject has run, because _Project and the child controls are dereferenced
        /// without checks.
        /// </summary>
        public virtual void Dispose()
        {
            if (Event_DisposeRunning != null)
                Event_DisposeRunning();

            _Project.EventProjectNameChanged -= Project_EventProjectNameChanged;
            _Project.EventReadOnlyModeChanged -= Project_EventReadOnlyModeChanged;
            _AvailableApps.Dispose();


            _UsedApps.Event_ActivePort_MouseDoubleClick -= Handler_ActivePort_MouseDoubleClick;
            _UsedApps.Event_NewUserAction -= OnEvent_NewUserAction;
            _UsedApps.Dispose();

            _Workspace.Event_Combination_MouseDoubleClick -= OnCombination_MouseDoubleClick;
            _Workspace.Event_GridMousePositionChanged -= OnActiveViewControl_GridMousePositionChanged;
            _Workspace.Event_NewUserAction -= OnEvent_NewUserAction;
            _Workspace.Event_OverviewImageChanged -= OnEvent_OverviewImageChanged;

            PreviewGotKeyboardFocus -= ProjectViewBase_PreviewGotKeyboardFocus;
            PreviewLostKeyboardFocus -= ProjectViewBase_PreviewLostKeyboardFocus;

            _IsTabSelected.PropertyChanged -= _IsTabSelected_PropertyChanged;

            // The workspace is disposed last, after all four of its events have been detached.
            _Workspace.Dispose();
        }

        public abstract void ZoomToPosition(Core.Graphic.GridPoint destination);

        public bool IsViewFocused { get { return hasFocus; } }
        public bool GenerateOverviewImage { set { _Workspace.GenerateOverviewImage = value; } }
        public iActivePort DebugTarget { get; set; }
        /// <summary>
        /// Gives null instead of failing when no project has been set yet.
        /// </summary>
        public IProjectDebug ProjectDebug { get { return _Project == null ? null : _Project.ProjectDebug; } }
        public iProject Project { get { return _Project; } }
        public ActiveViewControl WorkspaceView { get { return _Workspace; } }
        public ProjectFolderViewControl UsedApps { get { return _UsedApps; } }
        public AvailableAppModuleSelectionControl AvailableApps { get { return _AvailableApps; } }
        public TwoWayBindingValue<string> ProjectName { get { return _ProjectName; } }
        public Thickness TabTextMargin { get { return new Thickness(10, 10, 10, 10); } }
        public TwoWayBindingValue<bool> IsModificationAllowed { get { return _IsModificationAllowed; } }
        public TwoWayBindingValue<GridLength> ColumnRightSideGridLenght { get { return _ColumnRightSideGridLenght; } }
        public TwoWayBindingValue<GridLength> ColumnLeftSideGridLenght { get { return _ColumnLeftSideGridLenght; } }
        public TwoWayBindingValue<GridLength> RowAppModulesGridLenght { get { return _RowAppModulesGridLenght; } }
        public TwoWayBindingValue<bool> IsTabSelected { get { return _IsTabSelected; } }
        public TwoWayBindingValue<bool> IsTabEnabled { get { return _IsTabEnabled; } }

        /// <summary>
        /// Binds the view to a project: sets the name, applies the current read-only state, then
        /// creates the app list, the folder view and the workspace and subscribes to their events.
        /// </summary>
        protected void SetProject(iProject projectToView)
        {
            _Project = projectToView;

            // A blank or whitespace-only name shows as "Project"; later renames through
            // Project_EventProjectNameChanged are copied exactly as given.
            _ProjectName.Value = string.IsNullOrWhiteSpace(_Project.Name) ? "Project" : _Project.Name;
            _Project.EventProjectNameChanged += Project_EventProjectNameChanged;

            _Project.EventReadOnlyModeChanged += Project_EventReadOnlyModeChanged;
            // Applies the project's current read-only state at once, so modification rights and
            // the row layout match the project from the start.
            Project_EventReadOnlyModeChanged(_Project.ReadOnly);

            _AvailableApps = new AvailableAppModuleSelectionControl(new string[] { "BaseAppModule" }, _Project);

            _UsedApps = new ProjectFolderViewControl(_Project);
            _UsedApps.Event_ActivePort_MouseDoubleClick += Handler_ActivePort_MouseDoubleClick;
            _UsedApps.Event_NewUserAction += OnEvent_NewUserAction;

            // RenderSize is whatever size the view has at this moment; later sizes reach the
            // workspace through WorkspaceScrollView_SizeChanged.
            _Workspace = new ActiveViewControl(_Project, RenderSize);
            _Workspace.Event_Combination_MouseDoubleClick += OnCombination_MouseDoubleClick;
            _Workspace.Event_GridMousePositionChanged += OnActiveViewControl_GridMousePositionChanged;
            _Workspace.Event_NewUserAction += OnEvent_NewUserAction;
            _Workspace.Event_OverviewImageChanged += OnEvent_OverviewImageChanged;
        }

        /// <summary>
        /// Setting hasFocus to true first makes any focus change raised by selecting the tab equal
        /// the stored value, so no focus event fires; the flag is then cleared again.
        /// </summary>
        public void ActivateTabWithoutFocus()
        {
            hasFocus = true;
            _IsTabSelected.Value = true;
            hasFocus = false;
        }

        /// <summary>
        /// Clearing hasFocus first means a tab selection that raises PropertyChanged passes true
        /// into OnEvent_FocusChanged, which then raises the focus event.
        /// </summary>
        public void ActivateTabWithFocus()
        {
            hasFocus = false;
            _IsTabSelected.Value = true;
        }

        #region HandleFocus

        /// <summary>
        /// Maps tab selection onto focus, so deselecting the tab reports focus lost just as a
        /// keyboard focus loss does.
        /// </summary>
        void _IsTabSelected_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnEvent_FocusChanged(_IsTabSelected.Value);
        }

        void ProjectViewBase_PreviewGotKeyboardFocus(object sender, RoutedEventArgs e)
        {
            OnEvent_FocusChanged(true);
        }

        void ProjectViewBase_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            OnEvent_FocusChanged(false);
        }

        #endregion

        /// <summary>
        /// Keeps the workspace informed of the visible scroll area's size as it changes.
        /// </summary>
        protected void WorkspaceScrollView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            _Workspace.SizeOfMainWindow = e.NewSize;
        }

        protected void WorkspaceScrollView_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Redraws the workspace on every scroll so it matches the newly visible region.
            _Workspace.InvalidateVisual();
        }

        protected void Handler_ActivePort_MouseDoubleClick(object sender, iActivePort clickedPort)
        {
            // Targets the centre of the port's bounds in grid units with integer halves: position
            // (10, 20), bounds X 2, Y 4, width 6 and height 5 gives x = 10 + 2 + 3 = 15 and y = 20
            // + 4 + 2 = 26.
            int y = clickedPort.Position.Y + clickedPort.Bounds_Y + clickedPort.Bounds_Height / 2;
            int x = clickedPort.Position.X + clickedPort.Bounds_X + clickedPort.Bounds_Width / 2;
            var gridPoint = new GridPoint(x, y);
            ZoomToPosition(gridPoint);
        }

        protected void GridSplitterRight_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-click toggles the column: anything wider than 10 collapses to 0, so 250
            // becomes 0, while 0 or 8 goes back to the 300 default.
            if (ColumnRightSideGridLenght.Value.Value > 10)
                ColumnRightSideGridLenght.Value = new GridLength(0);
            else
                ColumnRightSideGridLenght.Value = new GridLength(rightColumnDefault);
        }

        protected void GridSplitterLeft_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (ColumnLeftSideGridLenght.Value.Value > 10)
                ColumnLeftSideGridLenght.Value = new GridLength(0);
            else
                ColumnLeftSideGridLenght.Value = new GridLength(leftColumnDefault);
        }

        private void Project_EventProjectNameChanged(object sender, string nameOld, string nameNew)
        {
            _ProjectName.Value = nameNew;
        }

        private void Project_EventReadOnlyModeChanged(bool isReadonly)
        {
            // Editing is allowed exactly when the project is not read-only.
            IsModificationAllowed.Value = !isReadonly;

            if (isReadonly)
            {
                // Saves the current height before forcing Auto, so switching back can restore it.
                _RowAppModulesGridLenghtBackup = RowAppModulesGridLenght.Value;
                RowAppModulesGridLenght.Value = GridLength.Auto;
            }
            else
            {
                // Restores the saved height only when the row is not already star-sized; a project
                // that starts writable keeps its initial one-star row untouched.
                if (!RowAppModulesGridLenght.Value.IsStar)
                {
                    RowAppModulesGridLenght.Value = _RowAppModulesGridLenghtBackup;
                }
            }
        }
    }
}
