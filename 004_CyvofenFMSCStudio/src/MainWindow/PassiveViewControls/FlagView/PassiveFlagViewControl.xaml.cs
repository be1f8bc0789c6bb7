/*
 * Shows the project's passive flags as a bound list of elements, keeps that list in step with the
 * project and turns user gestures into project updates. The constructor subscribes to the
 * project's add, delete and read-only events and then builds one element per existing flag. The
 * add and delete handlers later insert elements into, or remove them from, the shared _Flags
 * collection, and the search box reorders that same collection in place. A left press selects the
 * clicked flag or active port in the project, and a later mouse move with the button held starts a
 * drag that carries a new active port. Dispose undoes the project subscriptions and element
 * registrations made here.
 */
namespace Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.FlagView
{
    #region Usings...

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using Cyvofen.Core.Interfaces;
    using Cyvofen.Core.Message;
    using Cyvofen.Fmsc.BaseObjects;
    using Cyvofen.Fmsc.Projects;
    using Cyvofen.Fmsc.Projects.Data.Active;
    using Cyvofen.Fmsc.Projects.Data.Items;
    using Cyvofen.Fmsc.Projects.Data.Passive;
    using Cyvofen.FMSCStudio.PrjFolder;

    using Message = Cyvofen.Core.Message.Messages;
    #endregion

    /// <summary>
    /// Interaction logic for PassiveFlagViewControl.xaml
    /// </summary>
    public partial class PassiveFlagViewControl : IDisposable
    {
        /// <summary>
        /// Bound to the view, so its order is the display order. The search handler clears and
        /// refills it, so that order can differ from the project's order.
        /// </summary>
        private readonly ObservableCollection<PassiveFlagViewControlElement> _Flags = new ObservableCollection<PassiveFlagViewControlElement>();
        /// <summary>
        /// Set once a drag has started, so that further moves with the button still held don't
        /// start another one. It is cleared on mouse up, and on mouse enter when the button is
        /// released.
        /// </summary>
        private bool _DragDropCreated;
        private iProject _Project;

        public event EventHandler_ActivePort_MouseDoubleClick Event_ActivePort_MouseDoubleClick;
        /// <summary>
        /// Raises the public event only when a handler is attached. Double clicks on tree items and
        /// double clicks reported by the elements both arrive here.
        /// </summary>
        private void OnActivePort_MouseDoubleClick(object sender, iActivePort active)
        {
            if (Event_ActivePort_MouseDoubleClick != null)
            {
                Event_ActivePort_MouseDoubleClick(sender, active);
            }
        }

        public event Action Event_NewUserAction;
        /// <summary>
        /// Raised before each user change to the project (create or delete), ahead of the log entry
        /// and the Update call.
        /// </summary>
        private void On_NewUserAction()
        {
            if (Event_NewUserAction != null)
            {
                Event_NewUserAction();
            }
        }

        public delegate void EventHandler_ActivePort_MouseDoubleClick(object sender, iActivePort clickedPort);
        public ObservableCollection<PassiveFlagViewControlElement> Flags { get { return _Flags; } }

        public SolidColorBrush HoverBorder { get; set; }
        /// <summary>
        /// Starts true and is false only while the search text is non-blank.
        /// </summary>
        public Core.WPF_Binding.TwoWayBindingValue<bool> ShowSearchMessage {
            get { return _ShowSearchMessage; }
        }
        /// <summary>
        /// Holds the inverse of the project's read-only state.
        /// </summary>
        public Core.WPF_Binding.TwoWayBindingValue<bool> IsModificationAllowed
        {
            get { return _IsModificationAllowed; }
        }

        private Core.WPF_Binding.TwoWayBindingValue<bool> _ShowSearchMessage;
        private Core.WPF_Binding.TwoWayBindingValue<bool> _IsModificationAllowed;

        public PassiveFlagViewControl(iProject project)
        {
            // Both binding values exist before InitializeComponent runs, so these properties never
            // return null once the control is built.
            _IsModificationAllowed = new Core.WPF_Binding.TwoWayBindingValue<bool>();
            _ShowSearchMessage = new Core.WPF_Binding.TwoWayBindingValue<bool> { Value = true };
            InitializeComponent();
            _Project = project;
            // These three subscriptions are removed again in Dispose.
            _Project.EventNewItemAdded += _Project_EventNewItemAdded;
            _Project.EventItemDeleted += _Project_EventItemDeleted;
            _Project.EventReadOnlyModeChanged += Project_EventReadOnlyModeChanged;
            // Applies the current read-only state once, because the event only reports later
            // changes.
            Project_EventReadOnlyModeChanged(_Project.ReadOnly);

            // Frozen brushes are immutable in WPF, which lets the one brush be shared by every
            // element.
            HoverBorder = new SolidColorBrush(project.Layout.GetColor("Cyvofen_Id_Layout_PassiveView", "Flags", "Select"));
            HoverBorder.Freeze();
            var allFlags = _Project.Get.PassiveFlag.All();
            // Orders by MerkerNummer ascending through ProjectMerker_Comparer, so flags numbered
            // 12, 3 and 7 are shown as 3, 7, 12.
            allFlags.Sort(new ProjectMerker_Comparer());
            foreach (PassiveFlag flag in allFlags)
            {
                showFlag(flag);                
            }

            AutoMessageWpfWindow.SetText(this, Message.Global);
        }

        private void Project_EventReadOnlyModeChanged(bool isReadonly)
        {
            IsModificationAllowed.Value = !isReadonly;
        }

        #region Event Handler...

        /// <summary>
        /// Creates at most one flag per click, from the first base object that is an IBaseFlag, and
        /// then returns. If no such object exists, nothing happens: no event, no log and no update.
        /// No element is added here. The list gains one only if the project raises its new-item
        /// event.
        /// </summary>
        private void handler_PassiveFlagView_Button_Add_Click(object sender, RoutedEventArgs e)
        {
            iBaseObject temp;
            BaseObject baseObject;
            PassiveFlag newFlag;

            foreach (iBaseObject o in _Project.BaseObjectProvider.AllBaseObjects)
            {
                temp = o;
                baseObject = (BaseObject)temp;
                if(baseObject is IBaseFlag)
                {                    
                    On_NewUserAction();
                    _Project.Log.Add(this, "New Passive Flag created", Cyvofen.Core.Logging.LoggingLevel.USER_ACTIONS);
                    newFlag = new PassiveFlag(baseObject);
                    _Project.Update(newFlag);
                    return;
                }                
            }
        }

        private void handler_Item_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only tree items whose header is an active-port data source with a non-null port
            // react. Marking the event handled keeps the routed double click from reaching parent
            // items.
            var itemClicked = (sender as TreeViewItem);
            if (itemClicked != null && itemClicked.Header != null)
            {
                var dataSource = itemClicked.Header as DataSourceFlagActivePort;
                if(dataSource != null)
                {
                    if(dataSource.MyActivePort != null)
                    {
                        OnActivePort_MouseDoubleClick(this, dataSource.MyActivePort);
                        e.Handled = true;
                    }
                }
            }
        }
        /// <summary>
        /// Matches the element through its port's bind index and table name rather than by
        /// reference. The element is unregistered before it is removed, as Dispose does for all
        /// elements.
        /// </summary>
        private void _Project_EventItemDeleted(object sender, iDataItem deletedItem)
        {
            PassiveFlagViewControlElement uiFlag;

            var pFlag = deletedItem as PassiveFlag;
            if (pFlag != null)
            {                
                uiFlag =
                    _Flags.First(
                        f =>
                        f.MyPassivePort.BindIndex == pFlag.Index &&
                        f.MyPassivePort.BindTableName == pFlag.TableName);
                uiFlag.IsRegisteredToEvents = false;
                _Flags.Remove(uiFlag);
            }
        }
        private void _Project_EventNewItemAdded(object sender, iDataItem newItem)
        {
            var pFlag = newItem as PassiveFlag;
            if (pFlag != null)
            {
                showFlag(pFlag);
            }
        }
        private void ListBox_MouseEnter(object sender, MouseEventArgs e)
        {
            _DragDropCreated = false;
        }
        private void ListBox_MouseUp(object sender, MouseButtonEventArgs e)
        {
            _DragDropCreated = false;
        }
        /// <summary>
        /// Collects every selected flag for deletion. A flag whose active ports have any connected
        /// connector needs a Yes in the warning dialog; a No skips only that flag. The search stops
        /// at the first connected connector it finds. For example, with A (no ports), B (connected,
        /// answered No) and C (connected, answered Yes) selected, A and C are marked ToDelete and
        /// sent in one Update call.
        /// </summary>
        private void deleteProjectMerkers()
        {
            var deleted = new List<iDataItem>();

            bool skip = false;
            foreach (var x in _Flags)
            {
                if (x.MyPassivePort.Status.Status_Select)
                {
                    if(x.MyPassivePort.ActivePorts.Count > 0)
                    {
                        foreach (iActivePort ap in x.MyPassivePort.ActivePorts)
                        {
                            skip = false;
                            foreach (var connector in ap.ActiveConnectors)
                            {
                                if(connector.Connected)
                                {
                                    skip = true;
                                    break;
                                }
                            }
                            if (skip)
                            {
                                break;
                            }                            
                        }
                        if (skip)
                        {
                            // This dialog appears once for each selected flag that has a connected
                            // connector.
                            var answer = new DialogService().ShowMessageBox(Message.Global.Get("Cyvofen_Id_Gui_Warning_DeleteFlag_Text"), Message.Global.Get("Cyvofen_Id_Gui_Warning_DeleteFlag_Caption"), MessageBoxButton.YesNo, MessageBoxImage.Warning);
                            if (answer == MessageBoxResult.No)
                            {
                                continue;
                            }
                        }
                    }

                    x.IsRegisteredToEvents = false;
                    x.MyPassivePort.Owner.ToDelete = true;
                    deleted.Add(x.MyPassivePort.Owner);
                }
            }
            // If nothing was selected or every warning was declined, there is no event, no log
            // entry and no update.
            if (deleted.Count != 0)
            {
                On_NewUserAction();
                _Project.Log.Add(this, "Delete selected flag/s", Cyvofen.Core.Logging.LoggingLevel.USER_ACTIONS);
                _Project.Update(deleted.ToArray());
            }
        }
        /// <summary>
        /// Rebuilds _Flags on every keystroke. All elements are sorted by the digits of FlagNumber
        /// joined into one number (for example "A1B2" becomes 12), and every search mark is
        /// cleared. For non-blank text, case-insensitive matches on name or number are moved to the
        /// front and marked. For example, with F2, F10, F3 and text "1" (and no name containing
        /// "1"), the order becomes F10, F2, F3.
        /// </summary>
        private void SearchTextbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txtBox = (sender as TextBox);

            var allMerker = _Flags.ToList();
            // The collection is emptied first, so the bound view receives the elements again in
            // their new order.
            _Flags.Clear();
            allMerker.Sort(
                    (a, b) =>
                    int.Parse(string.Join("", a.FlagNumber.Where(char.IsDigit))).CompareTo(
                        int.Parse(string.Join("", b.FlagNumber.Where(char.IsDigit)))));
            foreach (var result in allMerker)
            {
                result.IsSearchResult = false;
            }
            
            if (string.IsNullOrWhiteSpace(txtBox.Text))
            {
                ShowSearchMessage.Value = true;
                ButtonLupe.Visibility = Visibility.Visible;
                ButtonCancel.Visibility = Visibility.Hidden;
            }
            else
            {
                ShowSearchMessage.Value = false; 
                ButtonLupe.Visibility = Visibility.Hidden;
                ButtonCancel.Visibility = Visibility.Visible;

                var result = allMerker.Where(fl => fl.ItemName.Value.ToLowerInvariant().Contains(txtBox.Text.ToLowerInvariant()) || fl.FlagNumber.ToLowerInvariant().Contains(txtBox.Text.ToLowerInvariant())).ToList();
                result.Sort(
                    (a, b) =>
                    int.Parse(string.Join("", a.FlagNumber.Where(char.IsDigit))).CompareTo(
                        int.Parse(string.Join("", b.FlagNumber.Where(char.IsDigit)))));
                foreach (var r in result)
                {
                    // Matches are removed from their sorted positions and then inserted as one
                    // block at index 0, keeping their own sorted order.
                    allMerker.Remove(r);
                    r.IsSearchResult = true;
                }
                allMerker.InsertRange(0,result);
            }

            foreach (var pflag in allMerker)
            {
                _Flags.Add(pflag);
            }
        }
        private void Button_Clear_Click(object sender, RoutedEventArgs e)
        {
            // Changing the text raises TextChanged, which restores the full order, the hint and
            // the magnifier button.
            SearchTextbox.Text = "";
        }
        private void handler_AnzeigeProjectMerker_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Delete:
                    // Deletion is ignored while the router is running or the project is read-only.
                    // All other keys are ignored.
                    if (!_Project.RouterRunning && !_Project.ReadOnly)
                    {
                        deleteProjectMerkers();                        
                    }
                    break;
            }
        }
        #endregion

        #region Drag'n'Drop
        
        private void showFlag(PassiveFlag flag)
        {
            // The element is built only from the flag's first port. It is appended at the end, so
            // a newly added flag appears after the current order until the search text changes
            // again.
            var passiveFlagUi = new PassiveFlagViewControlElement(flag.Ports[0]);
            passiveFlagUi.EventActivePortDoubleClick += F_EventActivePortDoubleClick;
            _Flags.Add(passiveFlagUi);
        }

        private void F_EventActivePortDoubleClick(iActivePort obj)
        {
            OnActivePort_MouseDoubleClick(this, obj);
        }

        /// <summary>
        /// Starts with current itself and walks up the visual parents. It returns the first T it
        /// finds, or null at the root. For example, a click on text inside a TreeViewItem returns
        /// that item.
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
            } while (current != null);
            return null;
        }

        private void handler_TreeView_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem item = FindAnchestor<TreeViewItem>((DependencyObject)e.OriginalSource);
            // The pressed item is kept in Tag so that handler_MouseMove can start a drag from it.
            TreeViewFlags.Tag = item;

            if (item != null)
            {
                var puc = item.DataContext as PassiveFlagViewControlElement;
                
                if (puc != null)
                {
                    // For a flag, the passive port and all its active ports are marked and sent
                    // together in one Update call.
                    puc.MyPassivePort.Status.Status_Normal = true;
                    puc.MyPassivePort.Status.Status_Select = true;

                    var l = new List<iDataItem>();
                    l.Add(puc.MyPassivePort);
                    var ap = puc.MyPassivePort.ActivePorts;
                    if (ap != null)
                    {
                        l.AddRange(ap);
                    }
                    // The list goes to CancelSelectionsWithoutUpdate before the single Update call
                    // that sends the same items to the project.
                    _Project.CancelSelectionsWithoutUpdate(l);

                    _Project.Update(l.ToArray());                    
                }
                else
                {
                    // An active port is selected on its own.
                    var puc2 = item.DataContext as DataSourceFlagActivePort;
                    if(puc2 != null)
                    {
                        TreeViewFlags.Tag = null;   // Drag'n Drop nicht möglich...
                        puc2.MyActivePort.Status.Status_Normal = true;
                        puc2.MyActivePort.Status.Status_Select = true;

                        var l = new List<iDataItem>();
                        l.Add(puc2.MyActivePort);
                        _Project.CancelSelectionsWithoutUpdate(l);                     

                        _Project.Update(l.ToArray());
                    }
                }
            }
        }

        private void handler_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            
            _DragDropCreated = false;
            
        }

        /// <summary>
        /// Entering with the button held keeps the flag set, so a drag that carries on across the
        /// boundary is not started a second time.
        /// </summary>
        private void handler_MouseEnter(object sender, MouseEventArgs e)
        {
            if(e.LeftButton == MouseButtonState.Released)
            {
                _DragDropCreated = false;
            }
        }

        private void handler_MouseMove(object sender, MouseEventArgs e)
        {
            // No drag can start while the project is read-only.
            if (_Project.ReadOnly)
            {
                return;
            }

            if (!_DragDropCreated )
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    TreeViewItem item = TreeViewFlags.Tag as TreeViewItem;
                    if (item != null)
                    {
                        var puc = item.Header as PassiveFlagViewControlElement;
                        if (puc != null)
                        {
                            // A drag is offered only if the port accepts several active ports or
                            // has none yet.
                            if (puc.MyPassivePort.IsMultipleActiveAllowed || puc.MyPassivePort.ActivePorts.Count == 0)
                            {
                                iPassivePort pPort = puc.MyPassivePort;
                                // The base port is looked up by the passive port's id, and the
                                // cast yields null if the object found is not an iBasePort.
                                iBasePort bPort = _Project.BaseObjectProvider.Find(pPort.Id) as iBasePort;
                                var aPort = new ActivePort(pPort, bPort, _Project);
                                var dragDrop = new DragDropContent((iPassiveBaseContent) null, aPort, _Project);
                                // DoDragDrop blocks until the drop completes or is cancelled. The
                                // flag is set only after that, and it stays set until the next
                                // mouse up or released-button enter.
                                DragDrop.DoDragDrop(new TreeViewItem(), dragDrop, DragDropEffects.Move);
                                _DragDropCreated = true;
                            }                            
                        }
                    }
                }
            }
            
        }

        private void handler_OnMouseLeave(object sender, MouseEventArgs e)
        {
            // On leaving, the selected element's SelectedStatus is cleared if that element is a
            // flag element.
            if (TreeViewFlags.SelectedItem != null)
            {
                var pfUI = TreeViewFlags.SelectedItem as PassiveFlagViewControlElement;
                if (pfUI != null)
                {
                    pfUI.SelectedStatus.Value = false;                         
                }
            }
        }

        #endregion

        public void Dispose()
        {
            // The collection itself is not cleared. Each element is only detached from this
            // control and unregistered.
            _Project.EventNewItemAdded -= _Project_EventNewItemAdded;
            _Project.EventItemDeleted -= _Project_EventItemDeleted;
            _Project.EventReadOnlyModeChanged -= Project_EventReadOnlyModeChanged;
            foreach (var f in _Flags)
            {
                f.EventActivePortDoubleClick -= F_EventActivePortDoubleClick;
                f.IsRegisteredToEvents = false;
            }
        }
    }

    /// <summary>
    /// Orders flags by MerkerNummer ascending and returns 0 for equal numbers. For example,
    /// comparing 4 with 9 gives -1, and comparing 9 with 4 gives 1.
    /// </summary>
    internal class ProjectMerker_Comparer : Comparer<PassiveFlag>
    {
        public override int Compare(PassiveFlag x, PassiveFlag y)
        {
            if (x.MerkerNummer < y.MerkerNummer)
            {
                return -1;
            }
            if (x.MerkerNummer == y.MerkerNummer)
            {
                return 0;
            }
            return 1;
        }
    }
}
