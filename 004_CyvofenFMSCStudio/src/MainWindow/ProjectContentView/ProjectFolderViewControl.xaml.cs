/*
 * Shows a project's used content as a tree in a WPF user control whose data context is a
 * ProjectUsedContentVM built from that project, and turns mouse and key input into view-model
 * calls or project updates. Double-clicking a tree item raises an event with that item's active
 * port. A left button press inside an item reports the item's element to the view model. Delete
 * marks the selected passive ports for deletion, asking first for any port whose first active port
 * has a connected connector, then passes the marked ports to the project in one update. Dispose
 * passes disposal on to the view model.
 */
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;
using Cyvofen.Core.MVVM;
using Cyvofen.Fmsc.Projects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Cyvofen.FMSCStudio.MainWindow.ProjectContentView
{

    /// <summary>
    /// Interaction logic for ProjectFolderViewControl.xaml
    /// </summary>
    public partial class ProjectFolderViewControl : UserControl, IDisposable	
    {
        /// <summary>
        /// Supplies the layout colour, the running and read-only flags checked before deleting, the
        /// log and the update calls.
        /// </summary>
        private iProject _Project;

        /// <summary>
        /// The port argument can be null, as the double-click handler shows.
        /// </summary>
        public delegate void EventHandler_ActivePort_MouseDoubleClick(object sender, iActivePort clickedPort);
        public event EventHandler_ActivePort_MouseDoubleClick Event_ActivePort_MouseDoubleClick;

        /// <summary>
        /// Virtual so a derived class can supply a different dialog service; Delete calls it once
        /// for each connected port.
        /// </summary>
        virtual protected IDialogService createDialogService()
        {
            return new DialogService();
        }

        private void OnActivePort_MouseDoubleClick(object sender, iActivePort clickedCombinationPort)
        {
            if (Event_ActivePort_MouseDoubleClick != null)
            {
                Event_ActivePort_MouseDoubleClick(sender, clickedCombinationPort);
            }
        }

        /// <summary>
        /// Raised once per Delete key press, and only when at least one port was marked for
        /// deletion.
        /// </summary>
        public event Action Event_NewUserAction;

        private void On_NewUserAction()
        {
            if(Event_NewUserAction != null)
            {
                Event_NewUserAction();
            }
        }

        private SolidColorBrush _HoverBorder;
        public SolidColorBrush HoverBorder { get { return _HoverBorder; } }

        public ProjectFolderViewControl(iProject project)
        {
            _Project = project;
            _HoverBorder = new SolidColorBrush(_Project.Layout.GetColor("Cyvofen_Id_Layout_PassiveView", "UsedApps", "Select"));
            // Freezing makes the brush unmodifiable, so the same instance can be handed out by the
            // property every time.
            _HoverBorder.Freeze();

            // Assigned before InitializeComponent, so the handlers and bindings below find a
            // ProjectUsedContentVM as data context.
            this.DataContext = new ProjectUsedContentVM(project);

            InitializeComponent();
            
            this.SetText(Messages.Global);
        }

        private void handler_Item_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {

            TreeViewItem item = sender as TreeViewItem;
            if (item != null)
            {
                if (item.Header != null)
                {
                    ProjectFolderUsedContentElementVM contentItem = item.Header as ProjectFolderUsedContentElementVM;
                    if (contentItem != null)
                    {
                        List<iActivePort> ports = contentItem.MyPassivePort.ActivePorts;
                        iActivePort p = null;
                        // Only an unambiguous port is passed on: with zero or two active ports p
                        // stays null, but the event is still raised.
                        if (ports.Count == 1)
                        {
                            p = ports[0];
                        }
                        OnActivePort_MouseDoubleClick(this, p);
                        e.Handled = true;
                    }

                }
            }
        }

        private void Button_Clear_Click(object sender, RoutedEventArgs e)
        {
            ProjectUsedContentVM vm = this.DataContext as ProjectUsedContentVM;
            // Clears the search by writing an empty string into the view model's search box value.
            vm.SearchTextBox.Value = "";
        }

        /// <summary>
        /// Tests the starting element itself first, then climbs visual parents; returns null when
        /// the root is passed without a match.
        /// </summary>
        private static T FindAnchestor<T>(DependencyObject current)
            where T : DependencyObject
        {
            do
            {
                if (current is T)
                {
                    return (T)current;
                }
                current = VisualTreeHelper.GetParent(current);
            }
            while (current != null);
            return null;
        }

        private void handler_TreeViewContent_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // OriginalSource is the innermost element hit, such as text inside a header, so the
            // search climbs from there to the enclosing item.
            TreeViewItem TreeViewItem =
            FindAnchestor<TreeViewItem>((DependencyObject)e.OriginalSource);

            if (TreeViewItem != null)
            {
                if (TreeViewItem.DataContext is ProjectFolderUsedContentElementVM)
                {
                    ProjectFolderUsedContentElementVM element = TreeViewItem.DataContext as ProjectFolderUsedContentElementVM;
                    ProjectUsedContentVM vm = this.DataContext as ProjectUsedContentVM;
                    vm.ElementClicked(element);                    
                }
                   
            }
        }

        private void handler_UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            switch(e.Key)
            {
                case Key.Delete:
                    {
                        // The key is ignored while the router runs or the project is read-only.
                        if(!_Project.RouterRunning && !_Project.ReadOnly)
                        {
                            ProjectUsedContentVM vm = this.DataContext as ProjectUsedContentVM;
                            List<iDataItem> updateEventList = new List<iDataItem>();

                            List<iPassivePort> deletePorts = vm.GetAllSelected();
                            foreach (iPassivePort item in deletePorts)
                            {
                                bool delete = true;

                                // Only the first active port decides whether to ask; an entry
                                // without active ports is deleted without asking.
                                iActivePort activePort = item.ActivePorts.FirstOrDefault();
                                bool used = activePort != null && activePort.ActiveConnectors.Any(ac => (ac.Connected));

                                if(used)
                                {
                                    // Each used port gets its own question, so answering No keeps
                                    // only that port and the loop goes on with the rest.
                                    var serive = createDialogService();
                                    var res = serive.ShowMessageBox(Messages.Global.Get("Cyvofen_Id_Gui_Warning_DeleteUsedPassivePort_Text"), Messages.Global.Get("Cyvofen_Id_Gui_Warning_DeleteUsedPassivePort_Caption"), MessageBoxButton.YesNo, MessageBoxImage.Warning);

                                    if (res != MessageBoxResult.Yes)
                                    {
                                        delete = false;
                                    }
                                }
                                

                                if(delete)
                                {
                                    updateEventList.Add(item);
                                    // The port is only flagged here; the project's Update call
                                    // below receives the flagged ports.
                                    item.ToDelete = true;
                                }
                            }
                            // If nothing was selected or every question was answered No, no event,
                            // log entry or update happens.
                            if (updateEventList.Count != 0)
                            {
                                On_NewUserAction();
                                _Project.Log.Add(this, "Delete all selected objects", Cyvofen.Core.Logging.LoggingLevel.USER_ACTIONS);
                                _Project.Update(updateEventList.ToArray());
                                // Call positions are re-sorted after the update has been applied.
                                _Project.SortCallPositions();
                            }
                        }
                    }
                    break;

            }
        }

        public void Dispose()
        {
            // Expects the data context to still be the view model set in the constructor.
            ProjectUsedContentVM vm = this.DataContext as ProjectUsedContentVM;

            vm.Dispose();
        }
    }
}
