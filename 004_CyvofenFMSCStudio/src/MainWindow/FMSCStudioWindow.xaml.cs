/*
 * Runs the main editor window. The constructor builds the ProjectFolder that holds all project
 * state. It then either runs a console build, or wires the folder's events to the window, opens a
 * restored or given file and starts the backup timer. Menu handlers mostly pass a ProjectFolder
 * call through runJob, which reports errors and hides the overlay that the open, save and print
 * jobs show. handler_ProjectListChanged keeps _Views and the ProjectTabs items in step, one tab
 * per view. Closing asks about unsaved changes, then tears down the timer, live debug, views,
 * folder and helper windows in that order.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Cyvofen.Core;
using Cyvofen.Core.ApplicationConfiguration;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Message;
using Cyvofen.Core.Wrappers;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Communication;
using Cyvofen.Fmsc.Modules.Security;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.FMSCStudio.BuildErrorViews;
using Cyvofen.FMSCStudio.DeviceErrorViews;
using Cyvofen.FMSCStudio.HelpView;
using Cyvofen.FMSCStudio.MainWindow.DeviceHistoryGui;
using Cyvofen.FMSCStudio.MainWindow.PrintProjectPreview;
using Cyvofen.FMSCStudio.MainWindow.ProductKey;
using Cyvofen.FMSCStudio.MainWindow.ProjectViews;
using Cyvofen.FMSCStudio.PrjFolder;
using Cyvofen.FMSCStudio.UsbTransfer_Gui;

namespace Cyvofen.FMSCStudio.MainWindow
{
    /// <summary>
    /// The main window: it owns the ProjectFolder, shows one tab per project (main, combinations,
    /// simulators) and joins the menu entries to the project folder and the dialogs. With buildOnly
    /// the constructor loads the given project, builds it, saves the build and returns without any
    /// window content; SplashScreen ends the process afterwards (a failed step ends it at once with
    /// its start error code).
    /// </summary>
    public partial class FMSCStudioWindow : Window
    {
        /// <summary>
        /// Set once from the start arguments: it turns on admin mode of the ProjectFolder and the
        /// demo overlay of each new main project, and goes to the info dialog.
        /// </summary>
        private readonly KeyType _KeyType;
        private readonly ProjectFolder _ProjectFolder;
        private readonly IDialogService _DialogService = new DialogService();
        private readonly IFileStreamWrap _FileStreamWrap = new FileStreamWrap();
        /// <summary>
        /// The list is read through ApplicationConfig.Instanz. Each successful open or save stores
        /// a new entry at once, and the window saves the entries again when it closes.
        /// </summary>
        private readonly IRecentFileManager _RecentFiles = new RecentFileManager(ApplicationConfig.Instanz);
        /// <summary>
        /// Views in the order they were added, which is not tab order.
        /// handler_NewMainProjectAttached empties it and rebuilds it with the main project first,
        /// so _Views[0] is read as the main project view by the tables, live debug and zoom
        /// fallback.
        /// </summary>
        private readonly List<ProjectViewBase> _Views = new List<ProjectViewBase>();
        /// <summary>
        /// Footer text per resource type; only Memory and Timer entries are ever stored, each
        /// overwritten by the newest report.
        /// </summary>
        private readonly Dictionary<ResourceType, string> _Resources = new Dictionary<ResourceType, string>();
        /// <summary>
        /// Created the first time a main project is attached and kept after that; its tab divides
        /// the combination tabs (before it) from the simulator tabs (after it).
        /// </summary>
        private ProjectViewSeparator _Separator;
        private ProjectOverviewWindow _OverviewWindow;
        /// <summary>
        /// Stays null until the first showBuildErrors call, which creates it; after that the same
        /// window is reused.
        /// </summary>
        private BuildErrorListWindow _BuildErrorWindow;
        /// <summary>
        /// Null while no live debug session exists; only Menu_LiveDebug_Click sets and clears it.
        /// </summary>
        private LiveDebuggingManager _LiveDebug;
        private DispatcherTimer _AutoSaveTimer;
        /// <summary>
        /// The XAML title plus the assembly version; handler_FileSavedStateChanged always builds
        /// the shown title from this, so file names never pile up.
        /// </summary>
        private string _BaseTitle;

        public FMSCStudioWindow(string file, KeyType keyType, bool buildOnly, BaseObjectProvider main, BaseObjectProvider combination,
            BaseObjectProvider simulator, BaseLayout layout)
        {
            _KeyType = keyType;
            try
            {
                // The field size of 10x10 is the start value; the project keeps its own size later.
                _ProjectFolder = new ProjectFolder(main, combination, simulator, layout, Log.Global, new Size(10, 10),
                    keyType == KeyType.Admin, _DialogService, _FileStreamWrap);
            }
            catch (Exception ex)
            {
                // The context text and code 2 mark this step for StartupException.Handling;
                // buildOnly is passed on so it can treat a console run differently.
                StartupException.Handling(ex, "FMSCStudioWindow:initializeProjectFolder", 2, buildOnly);
            }

            // In build-only mode InitializeComponent never runs, so no named control exists and no
            // handler, tab or timer is set up; buildOnlyRun must not touch the UI.
            if (buildOnly)
            {
                buildOnlyRun(file);
                return;
            }

            // Must come before every line below that reads a named control, such as Title, the
            // menus or ProjectTabs.
            InitializeComponent();
            AutoMessageWpfWindow.SetText(this, Messages.Global);
            _BaseTitle = Title + " " + Assembly.GetExecutingAssembly().GetName().Version;
            Title = _BaseTitle;

            // Subscriptions are made before any file is opened, so loading a project already
            // updates title, build status, tabs and footer. Combination and simulator changes
            // share one handler, which rebuilds from the whole folder and ignores its arguments.
            _ProjectFolder.EventFileSavedStateChanged += handler_FileSavedStateChanged;
            _ProjectFolder.EventBuildIsExecutable += BuildStatus.SetBuildStatus;
            _ProjectFolder.EventNewMainProjectAttached += handler_NewMainProjectAttached;
            _ProjectFolder.EventCombinationListChanged += handler_ProjectListChanged;
            _ProjectFolder.EventSimulatorListChanged += handler_ProjectListChanged;
            _ProjectFolder.EventProjectResourceChanged += handler_ProjectResourceChanged;

            // The overview window must exist before the first addView, because addView subscribes
            // its UpdateImage to every view.
            _OverviewWindow = new ProjectOverviewWindow();
            _OverviewWindow.Event_ZoomToPositionRequest += zoomToPosition;
            _OverviewWindow.Closing += handler_HelperWindow_Closing;

            // The build status starts as not executable until the folder reports otherwise through
            // EventBuildIsExecutable.
            BuildStatus.SetBuildStatus(false);
            setRecentFileMenuItems();
            setLanguageMenuItems();
            setPageFormatMenuItems();
            // The check marks start from the folder's settings; the two click handlers write the
            // check state back to it.
            Cyvofen_Id_Gui_MainWindow_Menu_Edit_ShowConnections.IsChecked = _ProjectFolder.ShowConnections;
            Cyvofen_Id_Gui_MainWindow_Menu_Edit_ShowGridLines.IsChecked = _ProjectFolder.ShowGridLines;
            try
            {
                // Called once directly so the project present at start gets its tabs; later calls
                // come from EventNewMainProjectAttached. Errors use code 7 and never the
                // build-only path.
                handler_NewMainProjectAttached();
            }
            catch (Exception ex)
            {
                StartupException.Handling(ex, "FMSCStudioWindow:Grafics", 7, false);
            }

            // Backup files of an earlier run are offered first; a restored file is opened like a
            // file given on the command line.
            string restored;
            // A restored backup takes the place of the file argument, so at most one file is
            // opened at start.
            if (_ProjectFolder.RestoreAutoSave(out restored) && !string.IsNullOrEmpty(restored))
            {
                file = restored;
            }
            if (!string.IsNullOrEmpty(file))
            {
                // Going through runJob means a failed open shows a message or crash report instead
                // of ending the constructor.
                runJob(() => openFile(file));
            }

            // Unsaved changes are written to the backup files every two minutes.
            _AutoSaveTimer = new DispatcherTimer { Interval = TimeSpan.FromMinutes(2) };
            // DispatcherTimer ticks on the UI thread, so AutoSave never runs at the same time as a
            // menu job; a saved project is left alone.
            _AutoSaveTimer.Tick += (s, e) => { if (!_ProjectFolder.IsSaved) runJob(_ProjectFolder.AutoSave); };
            _AutoSaveTimer.Start();
        }

        /// <summary>
        /// -b: load, build and save the project; build errors go to the console.
        /// </summary>
        private void buildOnlyRun(string file)
        {
            // Each failure calls StartupException.Handling with its own code: 23 for a missing or
            // empty file name, 12 for a null load result, 13 for a build that cannot be uploaded,
            // and 9 for any exception thrown in between.
            if (string.IsNullOrEmpty(file) || !_FileStreamWrap.Exists(file))
            {
                StartupException.Handling(new ArgumentException(file), "FMSCStudioWindow:FileNotExists", 23, true);
            }
            try
            {
                if (_ProjectFolder.LoadFromFile(file) == null)
                {
                    StartupException.Handling(new ArgumentException(file), "FMSCStudioWindow:ProjectFileRead", 12, true);
                }
                _ProjectFolder.Build();
                // A null error list counts as empty, so nothing is printed; warnings and errors
                // are told apart only by the line prefix.
                foreach (IBuildError error in _ProjectFolder.BuildMain.BuildErrors ?? new List<IBuildError>())
                {
                    Console.WriteLine((error.IsWarning ? "Warning: " : "Error: ") + error.ToString());
                }
                // The project is saved whether the build succeeded or not, and without building
                // again because Build ran just before; success is reported afterwards.
                _ProjectFolder.SaveToFileWithoutBuild(_ProjectFolder.FileName);
                // CanUpload alone decides both the printed result and whether code 13 follows.
                Console.WriteLine("Build " + (_ProjectFolder.BuildMain.CanUpload() ? "succeeded: " : "failed: ") + _ProjectFolder.FileName);
                if (!_ProjectFolder.BuildMain.CanUpload())
                {
                    StartupException.Handling(new ArgumentException(_ProjectFolder.FileName), "FMSCStudioWindow:BuildNotPossible", 13, true);
                }
            }
            catch (Exception ex)
            {
                StartupException.Handling(ex, "FMSCStudioWindow:Build", 9, true);
            }
        }

        /// <summary>
        /// Runs a menu job. A reported error is shown to the user, any other exception is logged,
        /// the project is backed up and the crash report is offered.
        /// </summary>
        private void runJob(Action job)
        {
            try
            {
                job();
            }
            catch (FE_ErrorException ex)
            {
                Log.Global.AddException(ex, false);
                _DialogService.ShowMessageBox(ex.error.Message, Messages.Global.Get(kID.WarningMessages.GeneralCaption));
            }
            catch (Exception ex)
            {
                Log.Global.AddException(ex, false);
                // Errors of the backup itself are swallowed, so a failing AutoSave cannot stop the
                // crash report from showing.
                try { _ProjectFolder.AutoSave(); } catch (Exception) { }
                _DialogService.ShowCrashReportWindow(Log.Global, _ProjectFolder);
            }
            finally
            {
                // Runs after success and after both error paths, so every job that showed the
                // overlay relies on this to remove it; jobs that never showed it call it too.
                Overlay.HideControl();
            }
        }

        #region project views

        private void handler_NewMainProjectAttached()
        {
            // A demo key marks every workspace of the main project.
            _ProjectFolder.MainProject.ShowDemoOverlay = _KeyType == KeyType.DemoUse;
            // A copy is iterated because removeView removes each view from _Views.
            foreach (ProjectViewBase view in _Views.ToArray())
            {
                removeView(view);
            }
            if (_Separator == null)
            {
                _Separator = new ProjectViewSeparator();
                ProjectTabs.Items.Add(new TabItem { DataContext = _Separator, Header = _Separator.ProjectName });
            }
            // Null arguments are fine because the handler reads only the folder. With _Views empty
            // it adds the main view first, so _Views[0] is the main view afterwards.
            handler_ProjectListChanged(null, null);
            _Views[0].ActivateTabWithFocus();
        }

        /// <summary>
        /// Brings the tabs in line with the projects: views of projects that are gone are disposed,
        /// new combinations are inserted before the separator and new simulators after it.
        /// </summary>
        private void handler_ProjectListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The projects are listed in the order main, combinations, simulators, so views are
            // created in that order too.
            var projects = new List<iProject> { _ProjectFolder.MainProject };
            projects.AddRange(_ProjectFolder.MainProject.CombinationProjects.OfType<iProject>());
            projects.AddRange(_ProjectFolder.SimulatorProjects.OfType<iProject>());

            // Views whose project no longer appears in the folder are removed and disposed; a copy
            // is iterated because removeView changes _Views.
            foreach (ProjectViewBase view in _Views.Where(v => !projects.Contains(v.Project)).ToArray())
            {
                removeView(view);
            }
            // Tab index: the main view goes to 0, simulators to the end, and combinations just
            // before the separator. For example, with tabs Main, C1, Separator, S1, S2, the index
            // is 5 - 1 - 2 = 2, giving Main, C1, new, Separator, S1, S2.
            foreach (iProject project in projects.Where(p => !_Views.Exists(v => v.Project == p)))
            {
                if (project is IMainProject)
                    addView(new MainProjectView((IMainProject)project), 0);
                else if (project is ICombinationProject)
                    addView(new CombinationProjectView((ICombinationProject)project), ProjectTabs.Items.Count - 1 - _Views.OfType<ISimulatorProjectView>().Count());
                else
                    addView(new SimulatorProjectView((ISimulatorProject)project), ProjectTabs.Items.Count);
            }
        }

        private void addView(ProjectViewBase view, int index)
        {
            _Views.Add(view);
            // Every subscription made here has a matching removal in removeView; without it a
            // disposed view would keep calling the window and the folder.
            view.Event_ProjectViewFocusCanged += handler_ProjectViewFocusChanged;
            // Each user action in any view sets an undo point in the folder.
            view.Event_NewUserAction += _ProjectFolder.SetUndoPoint;
            view.Event_OverviewImageChanged += _OverviewWindow.UpdateImage;
            view.Event_ActiveViewControl_GridMousePositionChanged += handler_GridMousePositionChanged;
            view.Event_Combination_MouseDoubleClick += handler_Combination_MouseDoubleClick;

            // The view is both the tab's content and its DataContext; removeView finds the tab by
            // that DataContext.
            var tab = new TabItem { DataContext = view, Content = view, Header = view.ProjectName };
            // A double click on the tab header shows the view in its own window until that window
            // is closed.
            tab.MouseDoubleClick += (s, e) =>
            {
                // Only a double click on a TextBlock whose DataContext is the view's project name
                // counts; clicks inside the content, or on a tab whose view is already out in a
                // window, return at once.
                var header = e.OriginalSource as TextBlock;
                if (tab.Content == null || header == null || header.DataContext != view.ProjectName) return;
                // The content is cleared before the window takes the view, because a WPF element
                // can have only one logical parent at a time.
                tab.Content = null;
                var window = new ProjectViewWindow(view);
                // When the window closes, the view goes back to its tab only if it is still in
                // _Views; a view removed in the meantime stays out.
                window.Closed += (ws, we) => { if (_Views.Contains(view)) { window.Content = null; tab.Content = view; } };
                window.Show();
            };
            ProjectTabs.Items.Insert(index, tab);
        }

        private void removeView(ProjectViewBase view)
        {
            _Views.Remove(view);
            view.Event_ProjectViewFocusCanged -= handler_ProjectViewFocusChanged;
            view.Event_NewUserAction -= _ProjectFolder.SetUndoPoint;
            view.Event_OverviewImageChanged -= _OverviewWindow.UpdateImage;
            view.Event_ActiveViewControl_GridMousePositionChanged -= handler_GridMousePositionChanged;
            view.Event_Combination_MouseDoubleClick -= handler_Combination_MouseDoubleClick;
            // First throws if no tab has this view as DataContext, so the tab must have been added
            // through addView. The view is disposed only after it is unhooked and its tab removed.
            ProjectTabs.Items.Remove(ProjectTabs.Items.OfType<TabItem>().First(t => t.DataContext == view));
            view.Dispose();
        }

        private void handler_ProjectViewFocusChanged(IProjectView view, bool focus)
        {
            // Losing focus changes nothing, so the last focused view keeps drawing the overview
            // image.
            if (focus)
            {
                // Only the focused view draws the overview image.
                foreach (ProjectViewBase v in _Views)
                {
                    v.GenerateOverviewImage = v == view;
                }
            }
        }

        private void handler_GridMousePositionChanged(GridPoint gridPoint)
        {
            // A negative X or Y clears the footer text; a position of 3 and 7 shows as "3 / 7".
            GridPositionText.Text = gridPoint.X < 0 || gridPoint.Y < 0 ? string.Empty : gridPoint.X + " / " + gridPoint.Y;
        }

        private void handler_Combination_MouseDoubleClick(object sender, ICombinationProject combinationProject, iActivePort clickedCombinationPort)
        {
            // Views are matched by project reference; a combination without a view is ignored.
            ProjectViewBase view = _Views.Find(v => v.Project == combinationProject);
            if (view != null)
            {
                view.ActivateTabWithFocus();
            }
        }

        private void zoomToPosition(string projectName, GridPoint position)
        {
            // Views are matched by project name; an unknown name falls back to _Views[0], the main
            // project view. Both the overview window and the error list call this.
            ProjectViewBase view = _Views.Find(v => v.Project.Name == projectName) ?? _Views[0];
            view.ActivateTabWithFocus();
            view.ZoomToPosition(position);
        }

        private void handler_FileSavedStateChanged(string fileName, bool isSaved)
        {
            // An unsaved file gives the base title, " - ", the file name and " *"; an empty file
            // name leaves just the base title plus the star, if any.
            Title = _BaseTitle + (string.IsNullOrEmpty(fileName) ? string.Empty : " - " + fileName) + (isSaved ? string.Empty : " *");
        }

        private void handler_ProjectResourceChanged(object sender, ResourceType resourceType, int quantity, int used)
        {
            // For example, Memory with used 30 and quantity 100 stores the memory label and
            // "30/100". Other resource types store nothing but still redraw the footer, whose
            // entries are joined with three spaces.
            if (resourceType == ResourceType.Memory)
                _Resources[resourceType] = Messages.Global.Get(kID.InfoMessages.GeneralFooterMemory) + " " + used + "/" + quantity;
            else if (resourceType == ResourceType.Timer)
                _Resources[resourceType] = Messages.Global.Get(kID.InfoMessages.GeneralFooterTimer) + " " + used + "/" + quantity;
            ResourceText.Text = string.Join("   ", _Resources.Values);
        }

        #endregion

        #region file menu

        /// <summary>
        /// Asks whether unsaved changes are saved first. False means the user cancelled.
        /// </summary>
        private bool askSaveChanges(string headerId)
        {
            // Returns true when nothing is unsaved, so the caller goes on without a question.
            if (_ProjectFolder.IsSaved)
                return true;
            MessageBoxResult result = _DialogService.ShowMessageBox(Messages.Global.Get(kID.WarningMessages.MainWindow_IsClosing_UnsafedChangesMessage),
                Messages.Global.Get(headerId), MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                // Yes saves to the current file name and returns the folder's saved state, so a
                // save that fails or is cancelled counts as cancel. No returns true, while Cancel
                // or a closed box returns false.
                saveFile(_ProjectFolder.FileName);
                return _ProjectFolder.IsSaved;
            }
            return result == MessageBoxResult.No;
        }

        private void openFile(string fileName)
        {
            Overlay.ShowControl(ProjectTabs, Messages.Global.Get(kID.InfoMessages.Overlay_OpeningFile));
            // A null load result skips the recent list and the module check. The recent entry uses
            // the folder's file name after loading, which openFile(null) from the Open menu needs.
            if (_ProjectFolder.LoadFromFile(fileName) != null)
            {
                _RecentFiles.AddAndSaveEntry(_ProjectFolder.FileName);
                setRecentFileMenuItems();
                // Any outdated application module found in the loaded project is shown in the
                // error list window.
                BuildErrorList outdated = _ProjectFolder.CheckAppModules();
                if (outdated.Count > 0)
                    showBuildErrors(outdated);
            }
        }

        private void saveFile(string fileName)
        {
            Overlay.ShowControl(ProjectTabs, Messages.Global.Get(kID.InfoMessages.Overlay_SavingFile));
            // A null file name comes from Save As. Success is judged by IsSaved afterwards, and
            // only then does the recent list change.
            _ProjectFolder.SaveToFile(fileName);
            if (_ProjectFolder.IsSaved)
            {
                _RecentFiles.AddAndSaveEntry(_ProjectFolder.FileName);
                setRecentFileMenuItems();
            }
        }

        private void setRecentFileMenuItems()
        {
            // The menu is rebuilt from scratch each time, so it always matches the manager's
            // current list.
            Cyvofen_Id_Gui_MainWindow_Menu_File_RecentFiles.Items.Clear();
            foreach (string file in _RecentFiles.GetList())
            {
                var mi = new MenuItem { Header = file };
                // Each item captures its own file name. Opening it asks about unsaved changes
                // first, like New and Open.
                mi.Click += (s, e) => runJob(() => { if (askSaveChanges(kID.WarningMessages.MainWindow_Project_IsClosing_UnsafedChangesHeader)) openFile(file); });
                Cyvofen_Id_Gui_MainWindow_Menu_File_RecentFiles.Items.Add(mi);
            }
        }

        private void Menu_New_Click(object sender, RoutedEventArgs e)
        {
            // New, Open, recent files and device loading all discard the current project, so each
            // asks askSaveChanges first and does nothing on cancel.
            runJob(() => { if (askSaveChanges(kID.WarningMessages.MainWindow_Project_IsClosing_UnsafedChangesHeader)) _ProjectFolder.New(); });
        }

        private void Menu_Open_Click(object sender, RoutedEventArgs e)
        {
            runJob(() => { if (askSaveChanges(kID.WarningMessages.MainWindow_Project_IsClosing_UnsafedChangesHeader)) openFile(null); });
        }

        private void Menu_Save_Click(object sender, RoutedEventArgs e)
        {
            runJob(() => saveFile(_ProjectFolder.FileName));
        }

        private void Menu_SaveAs_Click(object sender, RoutedEventArgs e)
        {
            // Passing null leaves the choice of file name to SaveToFile.
            runJob(() => saveFile(null));
        }

        private void Menu_SaveWithoutBuild_Click(object sender, RoutedEventArgs e)
        {
            runJob(() =>
            {
                Overlay.ShowControl(ProjectTabs, Messages.Global.Get(kID.InfoMessages.Overlay_SavingFile));
                // Saves to the current file name without building and does not touch the recent
                // list; the overlay is hidden by runJob.
                _ProjectFolder.SaveToFileWithoutBuild(_ProjectFolder.FileName);
            });
        }

        private void Menu_ImportCombination_Click(object sender, RoutedEventArgs e)
        {
            runJob(_ProjectFolder.ImportCombination);
        }

        private void Menu_ExportCombination_Click(object sender, RoutedEventArgs e)
        {
            runJob(_ProjectFolder.ExportCombination);
        }

        /// <summary>
        /// One checkable entry per page format the project prints on.
        /// </summary>
        private void setPageFormatMenuItems()
        {
            foreach (Project.PageFormats format in Enum.GetValues(typeof(Project.PageFormats)))
            {
                // The header's text id is built from the enum name, so each format needs a
                // matching entry in Messages.Global. The format is kept in Tag and read back in
                // the click handler.
                var mi = new MenuItem { Header = Messages.Global.Get("Cyvofen_Id_Gui_MainWindow_Menu_File_PageFormat_" + format), Tag = format };
                mi.Click += (s, e) => runJob(() => _ProjectFolder.SetPageFormat((Project.PageFormats)((MenuItem)s).Tag));
                Cyvofen_Id_Gui_MainWindow_Menu_File_PageFormat.Items.Add(mi);
            }
            // The check marks are refreshed each time the submenu opens, so they follow the
            // current project after a load or New.
            Cyvofen_Id_Gui_MainWindow_Menu_File_PageFormat.SubmenuOpened += (s, e) =>
            {
                foreach (MenuItem mi in Cyvofen_Id_Gui_MainWindow_Menu_File_PageFormat.Items)
                    mi.IsChecked = (Project.PageFormats)mi.Tag == _ProjectFolder.GetCurrentPageFormatEnum();
            };
        }

        private void Menu_PrintPreview_Click(object sender, RoutedEventArgs e)
        {
            runJob(() =>
            {
                Overlay.ShowControl(ProjectTabs, Messages.Global.Get(kID.InfoMessages.Overlay_PrintProject));
                // Only the main project is printed; the overlay stays until the preview dialog
                // closes and runJob hides it.
                iProject project = _ProjectFolder.MainProject;
                new PrintProjectPreviewWindow(new PrintProjectPreviewVM(
                    Messages.Global.Get(kID.kGUI_TEXTE.TextInput.ViewModels.PrintPreview.Caption) + " " + project.Name, project.PrintAllPages())).ShowDialog();
            });
        }

        private void Menu_Exit_Click(object sender, RoutedEventArgs e)
        {
            // Close raises Window.Closing, so exiting can still be cancelled there.
            Close();
        }

        #endregion

        #region edit and project menu

        private void Menu_Undo_Click(object sender, RoutedEventArgs e)
        {
            runJob(_ProjectFolder.Undo);
        }

        private void Menu_Redo_Click(object sender, RoutedEventArgs e)
        {
            runJob(_ProjectFolder.Redo);
        }

        private void Menu_ShowConnections_Click(object sender, RoutedEventArgs e)
        {
            // Runs without runJob; it copies the item's check state after the click into the
            // folder.
            _ProjectFolder.ShowConnections = Cyvofen_Id_Gui_MainWindow_Menu_Edit_ShowConnections.IsChecked;
        }

        private void Menu_ShowGridLines_Click(object sender, RoutedEventArgs e)
        {
            _ProjectFolder.ShowGridLines = Cyvofen_Id_Gui_MainWindow_Menu_Edit_ShowGridLines.IsChecked;
        }

        private void Menu_CancelHighlight_Click(object sender, RoutedEventArgs e)
        {
            runJob(_ProjectFolder.CancelAllHighlight);
        }

        private void Menu_Build_Click(object sender, RoutedEventArgs e)
        {
            runJob(() =>
            {
                _ProjectFolder.Build();
                // Build errors are shown only when there are any; a clean build opens no window.
                List<IBuildError> errors = _ProjectFolder.BuildMain.BuildErrors;
                if (errors != null && errors.Count > 0)
                    showBuildErrors(errors);
            });
        }

        private void Menu_Check_Click(object sender, RoutedEventArgs e)
        {
            // Unlike Build, a check always shows the error window, even for an empty list.
            runJob(() => showBuildErrors(_ProjectFolder.CheckProject()));
        }

        /// <summary>
        /// One error list window is kept; its refresh button checks the project again.
        /// </summary>
        private void showBuildErrors(List<IBuildError> errors)
        {
            if (_BuildErrorWindow == null)
            {
                _BuildErrorWindow = new BuildErrorListWindow(new BuildErrorListViewModel(errors, Messages.Global));
                _BuildErrorWindow.GetViewModel.Event_ZoomToPositionRequest += zoomToPosition;
                // The refresh button runs CheckProject, not Build, and passes the result to the
                // same view model through runJob.
                _BuildErrorWindow.GetViewModel.Event_RefreshErrorsRequest += () => runJob(() => _BuildErrorWindow.GetViewModel.SetErrors(_ProjectFolder.CheckProject()));
                _BuildErrorWindow.Closing += handler_HelperWindow_Closing;
            }
            else
            {
                _BuildErrorWindow.GetViewModel.SetErrors(errors);
            }
            // Show followed by Activate brings a hidden or background error window to the front.
            _BuildErrorWindow.Show();
            _BuildErrorWindow.Activate();
        }

        private void Menu_Overview_Click(object sender, RoutedEventArgs e)
        {
            _OverviewWindow.Show();
            _OverviewWindow.Activate();
        }

        /// <summary>
        /// The password settings change the project's protection module, which marks the project
        /// as changed.
        /// </summary>
        private void Menu_Password_Click(object sender, RoutedEventArgs e)
        {
            runJob(() => new PasswordSettingGui(_ProjectFolder.PasswortSchutzModule, typeof(HelpManager)).ShowDialog());
        }

        /// <summary>
        /// Shows the main project's tables, and during live debug the live data tables too.
        /// </summary>
        private void Menu_Tables_Click(object sender, RoutedEventArgs e)
        {
            runJob(() =>
            {
                // The null argument goes to ShowDebugTable as it stands. The live data table comes
                // from the main view's ProjectDebug and only while a session is active.
                _ProjectFolder.MainProject.ShowDebugTable(null);
                if (_LiveDebug != null && _LiveDebug.IsActive)
                    _Views[0].ProjectDebug.ShowLiveDataTable();
            });
        }

        private void handler_HelperWindow_Closing(object sender, CancelEventArgs e)
        {
            // Overview and error list are only hidden while the main window is open.
            e.Cancel = true;
            ((Window)sender).Hide();
        }

        private void Menu_SimulatorNew_Click(object sender, RoutedEventArgs e)
        {
            // The folder raises EventSimulatorListChanged for the tabs; this handler only starts
            // the job.
            runJob(_ProjectFolder.NewSimulator);
        }

        private void Menu_SimulatorCopy_Click(object sender, RoutedEventArgs e)
        {
            runJob(_ProjectFolder.CopySimulator);
        }

        private void Menu_SimulatorDelete_Click(object sender, RoutedEventArgs e)
        {
            runJob(_ProjectFolder.DeleteSimulator);
        }

        #endregion

        #region device menu

        /// <summary>
        /// Lets the user pick a connected device for the action; null if none was chosen.
        /// </summary>
        private IConnectedDevice selectDevice(UsbActions action)
        {
            // The device list is made of the main provider's base objects that are IBaseDevice.
            // The selection is read before the dialog is disposed, and it is null when nothing was
            // chosen.
            var gui = new UsbDeviceSelectionGui(action, _ProjectFolder.BaseObjectProviderMain.AllBaseObjects.OfType<IBaseDevice>().ToArray(),
                _ProjectFolder.ConnectedDeviceManager, _ProjectFolder.BuildMain, _ProjectFolder.IsAdmin);
            gui.ShowDialog();
            IConnectedDevice device = gui.SelectedUsbDevice;
            gui.Dispose();
            return device;
        }

        private void Menu_SaveToDevice_Click(object sender, RoutedEventArgs e)
        {
            // The folder's SaveToDevice carries out the upload; only errors pass through runJob.
            runJob(() => _ProjectFolder.SaveToDevice());
        }

        private void Menu_OpenFromDevice_Click(object sender, RoutedEventArgs e)
        {
            runJob(() => { if (askSaveChanges(kID.WarningMessages.MainWindow_Project_IsClosing_UnsafedChangesHeader)) _ProjectFolder.LoadFromDevice(); });
        }

        private void Menu_DeviceVersion_Click(object sender, RoutedEventArgs e)
        {
            // The selected device is not used further here; the selection dialog gets the
            // ShowVersion action.
            runJob(() => selectDevice(UsbActions.ShowVersion));
        }

        private void Menu_DeviceHistory_Click(object sender, RoutedEventArgs e)
        {
            runJob(() =>
            {
                IConnectedDevice device = selectDevice(UsbActions.ExecuteReadHistoryLog);
                if (device != null)
                    new DeviceHistoryView(new DeviceHistoryVM(device, Messages.Global, _DialogService, _FileStreamWrap)).ShowDialog();
            });
        }

        /// <summary>
        /// During live debug the errors of the debugged device are shown without stopping it.
        /// </summary>
        private void Menu_DeviceErrors_Click(object sender, RoutedEventArgs e)
        {
            runJob(() =>
            {
                // While a session is active no selection dialog appears; the debugged device is
                // used through the view model for a running device.
                if (_LiveDebug != null && _LiveDebug.IsActive)
                {
                    new DeviceErrorWindow(new DeviceErrorModuleNoDeviceStopVM(_LiveDebug.ActualDebugDevice, Messages.Global, _DialogService, _FileStreamWrap)).ShowDialog();
                    return;
                }
                IConnectedDevice device = selectDevice(UsbActions.ExecuteReadErrorLog);
                if (device != null)
                    new DeviceErrorWindow(new DeviceErrorModuleVM(device, Messages.Global, _DialogService, _FileStreamWrap)).ShowDialog();
            });
        }

        /// <summary>
        /// The LiveDebuggingManager locks the project while it runs and stops by itself when the
        /// device is unplugged.
        /// </summary>
        private void Menu_LiveDebug_Click(object sender, RoutedEventArgs e)
        {
            runJob(() =>
            {
                // A second click ends the session: it is stopped, disposed and the field cleared,
                // so a new session needs a fresh device choice.
                if (_LiveDebug != null && _LiveDebug.IsActive)
                {
                    _LiveDebug.Stop();
                    _LiveDebug.Dispose();
                    _LiveDebug = null;
                }
                else
                {
                    IConnectedDevice device = selectDevice(UsbActions.ExecuteLiveDebugStream);
                    if (device != null)
                    {
                        // The session works on the main view's ProjectDebug and gets the
                        // AccessManagement instance.
                        _LiveDebug = new LiveDebuggingManager(device, _Views[0].ProjectDebug, AccessManagement.GetInstance());
                        _LiveDebug.Start();
                    }
                }
                // The check mark follows the real state afterwards, so a session that does not
                // become active after Start stays unchecked.
                Cyvofen_Id_Gui_MainWindow_Menu_Device_LiveDebug.IsChecked = _LiveDebug != null && _LiveDebug.IsActive;
            });
        }

        private void Menu_DeviceClear_Click(object sender, RoutedEventArgs e)
        {
            runJob(() =>
            {
                IConnectedDevice device = selectDevice(UsbActions.ExecuteEraseUserArea);
                if (device != null)
                {
                    var progress = new UsbTransferProgressGui(device);
                    // The erase is started before the progress window opens modally; the window
                    // owns the transfer from there.
                    progress.EraseUserArea(false);
                    progress.ShowDialog();
                }
            });
        }

        private void Menu_SystemUpload_Click(object sender, RoutedEventArgs e)
        {
            runJob(() =>
            {
                IConnectedDevice device = selectDevice(UsbActions.ExecuteSystemUpload);
                string fileName;
                // The device is picked first; the file dialog (all files) opens only when a device
                // was chosen, and the upload runs only when it returns true.
                if (device != null && _DialogService.ShowOpenFileDialog("*.*|*.*", out fileName) == true)
                {
                    var progress = new UsbTransferProgressGui(device);
                    progress.UploadSystem(fileName);
                    progress.ShowDialog();
                }
            });
        }

        #endregion

        #region settings and help menu

        private void setLanguageMenuItems()
        {
            // Each key of LanguageNames is used as a culture name for the English header and kept
            // in Tag for the click handler.
            foreach (string line in Messages.Global.LanguageNames.Keys)
            {
                var mi = new MenuItem
                {
                    Header = CultureInfo.GetCultureInfo(line).EnglishName,
                    Tag = line,
                    IsChecked = line == Messages.Global.CountryCode,
                };
                mi.Click += handler_Menu_Language_Click;
                Cyvofen_Id_Gui_MainWindow_Menu_Settings_Languages.Items.Add(mi);
            }
        }

        private void handler_Menu_Language_Click(object sender, RoutedEventArgs e)
        {
            string countryCode = (string)((MenuItem)sender).Tag;
            // Choosing the current language does nothing.
            if (countryCode == Messages.Global.CountryCode)
                return;

            MessageBox.Show(Messages.Global.Get(kID.WarningMessages.SystemNeedsRestartAfterChangingLanguage),
                Messages.Global.Get(kID.WarningMessages.GeneralCaption), MessageBoxButton.OK, MessageBoxImage.Warning);
            // The new code is stored in the configuration and set on Messages.Global, and the
            // warning tells the user a restart is needed. This handler runs outside runJob.
            ApplicationConfig.Instanz.Entrys.Find(en => en.Key == "Language").Value = countryCode;
            ApplicationConfig.Instanz.Save();
            Messages.Global.CountryCode = countryCode;
            foreach (MenuItem mi in Cyvofen_Id_Gui_MainWindow_Menu_Settings_Languages.Items)
            {
                mi.IsChecked = (string)mi.Tag == countryCode;
            }
        }

        /// <summary>
        /// A new key is stored only if it verifies; it takes effect after a restart.
        /// </summary>
        private void Menu_ProductKey_Click(object sender, RoutedEventArgs e)
        {
            var vm = new ProductKey_VM(null, Messages.Global);
            // The key is stored only when the dialog returns true and VerifyKey gives anything but
            // Invalid; _KeyType is not changed by this.
            if (new ProductKeyGui(vm).ShowDialog() == true && new ProductKeyValidation().VerifyKey(vm.Key) != KeyType.Invalid)
            {
                ApplicationConfig.Instanz.Entrys.Find(en => en.Key == "ProductKey").Value = vm.Key;
                ApplicationConfig.Instanz.Save();
                MessageBox.Show(Messages.Global.Get(kID.WarningMessages.SystemNeedsRestartAfterChangingProductKey),
                    Messages.Global.Get(kID.WarningMessages.GeneralCaption), MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void Menu_Help_Click(object sender, RoutedEventArgs e)
        {
            new HelpManager().ShowHelp();
        }

        private void Menu_InstallationManual_Click(object sender, RoutedEventArgs e)
        {
            new HelpManager().ShowInstallationManual();
        }

        private void Menu_Info_Click(object sender, RoutedEventArgs e)
        {
            // The info dialog gets the key type chosen at start, not a key entered since.
            new InfoDialog.InfoDialog(_KeyType).ShowDialog();
        }

        private void Menu_Log_Click(object sender, RoutedEventArgs e)
        {
            // The log viewer opens modeless, so several can be open beside the main window.
            new LogViewerWindow(Log.Global).Show();
        }

        #endregion

        private void FMSCStudioWindow_Closing(object sender, CancelEventArgs e)
        {
            // On cancel nothing below runs, and the window, timer and live debug keep going.
            if (!askSaveChanges(kID.WarningMessages.MainWindow_IsClosing_UnsafedChangesHeader))
            {
                e.Cancel = true;
                return;
            }
            // The timer is stopped before the folder is disposed, so no tick can back up a
            // disposed folder.
            _AutoSaveTimer.Stop();
            if (_LiveDebug != null && _LiveDebug.IsActive)
                _LiveDebug.Stop();
            // Views are unhooked and disposed before the folder, since they are subscribed to its
            // SetUndoPoint.
            foreach (ProjectViewBase view in _Views.ToArray())
            {
                removeView(view);
            }
            _ProjectFolder.Dispose();
            _RecentFiles.SaveEntries();
            // The hide handler is removed first, so Close really closes the helper windows instead
            // of hiding them.
            _OverviewWindow.Closing -= handler_HelperWindow_Closing;
            _OverviewWindow.Close();
            if (_BuildErrorWindow != null)
            {
                _BuildErrorWindow.Closing -= handler_HelperWindow_Closing;
                _BuildErrorWindow.Close();
            }
        }
    }
}
