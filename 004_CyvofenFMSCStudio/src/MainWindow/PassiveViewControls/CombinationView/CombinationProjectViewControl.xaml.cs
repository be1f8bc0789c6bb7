/*
 * A WPF user control that mirrors a main project's combination projects as a bindable list of
 * DataSourceCombination wrappers and lets the user open, drag, delete and create them. The
 * constructor validates the project, subscribes to its combination collection and read-only
 * events, and replays the existing combinations as one Add so the list starts filled; Dispose
 * removes both subscriptions. Selecting an entry stores the combination to drag, and a mouse move
 * with the left button down builds one drag payload per press. Delete and New call into the main
 * project instead of editing the list, which changes only through the collection handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Message;
using Cyvofen.Core.WPF_Binding;
using Cyvofen.FMSCStudio.EingabeFenster.TextInput;
using Cyvofen.FMSCStudio.EingabeFenster.TextInput.ViewModels;
using Cyvofen.FMSCStudio.PrjFolder;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data.Passive;
using DragDropContent = Cyvofen.Fmsc.Projects.DragDropContent;

namespace Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.CombinationView
{
    /// <summary>
    /// Interaction logic for CombinationProjectViewControl.xaml
    /// </summary>
    public partial class CombinationProjectViewControl : UserControl, IDisposable
    {
        /// <summary>
        /// Signature of the double-click event; the port argument is null when raised from the
        /// list's double-click handler.
        /// </summary>
        public delegate void EventHandler_Combination_MouseDoubleClick(object sender, ICombinationProject combinationProject, iActivePort clickedCombinationPort);

        /// <summary>
        /// Source of every Error raised in this control; each Error pairs it with a two-part
        /// numeric code.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml"), "FMSCStudio", 203u);

        /// <summary>
        /// Set once in the constructor from the project layout and frozen there.
        /// </summary>
        public SolidColorBrush HoverBorder { get; set; }

        /// <summary>
        /// Backing list for the view; only handlerCombinationCollectionChanged adds or removes
        /// entries.
        /// </summary>
        private ObservableCollection<DataSourceCombination> _Combinations = new ObservableCollection<DataSourceCombination>();

        public ObservableCollection<DataSourceCombination> Combinations
        {
            get { return _Combinations; }
        }

        public event EventHandler_Combination_MouseDoubleClick Event_Combination_MouseDoubleClick;

        /// <summary>
        /// Raises the event only when at least one handler is attached.
        /// </summary>
        private void OnCombination_MouseDoubleClick(object sender, ICombinationProject combinationProject, iActivePort clickedCombinationPort)
        {
            if (Event_Combination_MouseDoubleClick != null)
            {
                Event_Combination_MouseDoubleClick.Invoke(sender, combinationProject, clickedCombinationPort);
            }
        }

        /// <summary>
        /// Combination from the last single-item selection; the next drag uses it, and
        /// left-button-up clears it.
        /// </summary>
        private ICombinationProject _DragDropCombination;

        /// <summary>
        /// Set once a drag attempt has been made, so holding the button and moving again does not
        /// start a second drag or repeat the resource warning.
        /// </summary>
        private bool _DragDropCreated = false;

        private IMainProject _MainProject;

        public event Action Event_NewUserAction;

        private void On_NewUserAction()
        {
            if (Event_NewUserAction != null)
            {
                Event_NewUserAction.Invoke();
            }
        }

        /// <summary>
        /// True while a Delete key press is handled, so handler_OnMouseLeave leaves the selection
        /// alone while the confirmation dialog is open.
        /// </summary>
        private bool Delete_Combi_Active = false;

        /// <summary>
        /// Bindable inverse of the project's read-only flag.
        /// </summary>
        private TwoWayBindingValue<bool> _IsModificationAllowed;

        public TwoWayBindingValue<bool> IsModificationAllowed
        {
            get { return _IsModificationAllowed; }
        }

        public CombinationProjectViewControl(IMainProject project)
        {
            // Must exist before Project_EventReadOnlyModeChanged is called below, since that
            // handler writes its Value.
            _IsModificationAllowed = new TwoWayBindingValue<bool>();
            InitializeComponent();

            // Null projects and projects that are ICombinationCore are rejected with code 1/1; a
            // missing combination collection gives 1/2.
            if (project == null || project is ICombinationCore)
            {
                throw new FE_ErrorException(
                    new Error(_EC, 1u, 1u));
            }
            if (project.CombinationProjects == null)
            {
                throw new FE_ErrorException(
                    new Error(_EC, 1u, 2u));
            }

            project.CombinationProjects.CollectionChanged += handlerCombinationCollectionChanged;
            project.EventReadOnlyModeChanged += Project_EventReadOnlyModeChanged;
            // Applies the current read-only state at once, because the event only reports later
            // changes.
            Project_EventReadOnlyModeChanged(project.ReadOnly);
            _MainProject = project;
            // Passes the whole collection as NewItems, so the Add branch wraps every combination
            // that already exists.
            handlerCombinationCollectionChanged(project.CombinationProjects,
                new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add,
                    project.CombinationProjects));
            Delete_Combi_Active = false;
            try
            {
                HoverBorder = new SolidColorBrush(project.Layout.GetColor("Cyvofen_Id_Layout_PassiveView", "CombinationProjects", "Select"));
                HoverBorder.Freeze();
            }
            catch (Exception ex)
            {
                // Any failure reading the hover color becomes error 3/1, keeping the inner error
                // when the cause was an FE_ErrorException.
                var error = new Error(_EC, 3u, 1u);
                var inner = ex as FE_ErrorException;
                if (inner != null)
                {
                    error.Inner = inner.error;
                }
                throw new FE_ErrorException(error);
            }
        }

        private void Project_EventReadOnlyModeChanged(bool isReadonly)
        {
            IsModificationAllowed.Value = !isReadonly;
        }

        /// <summary>
        /// Only Add, Remove and Reset are handled; Replace and Move leave the list unchanged.
        /// </summary>
        private void handlerCombinationCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var combiObject in e.NewItems)
                {
                    try
                    {
                        // A new item that is not an ICombinationProject is wrapped as null; a
                        // failing wrap is rethrown as error 2/2, and the items after it are not
                        // added.
                        Combinations.Add(new DataSourceCombination(combiObject as ICombinationProject));
                    }
                    catch (Exception ex)
                    {
                        var error = new Error(_EC, 2u, 2u);
                        var inner = ex as FE_ErrorException;
                        if (inner != null)
                        {
                            error.Inner = inner.error;
                        }
                        throw new FE_ErrorException(error);
                    } 
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                List<DataSourceCombination> old_Comis = new List<DataSourceCombination>();

                foreach (var item in e.OldItems)
                {
                    var prj = item as iProject;
                    if (prj != null)
                    {
                        // Wrappers are matched by reference on MyCombination; removed items with
                        // no wrapper are skipped.
                        var oldCombi = Combinations.FirstOrDefault(com => com.MyCombination == prj);
                        if (oldCombi != null) { old_Comis.Add(oldCombi); }
                    }
                }

                foreach (var branch in old_Comis)
                {
                    Combinations.Remove(branch);
                    // The removed combination project itself is disposed once its wrapper leaves
                    // the list.
                    branch.MyCombination.Dispose();
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // Reset drops the wrappers without disposing their combinations.
                Combinations.Clear();
            }
        }

        private void handler_ListBoxItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only a ListBoxItem whose content wraps a non-null combination raises the event, and
            // only then is the click marked handled.
            var lbi = e.Source as ListBoxItem;
            if (lbi != null)
            {
                var combi = lbi.Content as DataSourceCombination;
                if (combi != null)
                {
                    if (combi.MyCombination != null)
                    {
                        OnCombination_MouseDoubleClick(sender, combi.MyCombination, null);
                        e.Handled = true;
                    }
                }
            }

        }

        private void Selector_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A selection that adds several items or none keeps the previously stored drag
            // combination.
            if (e.AddedItems.Count == 1)
            {
                var curCom = e.AddedItems[0] as DataSourceCombination;
                if (curCom != null)
                {
                    _DragDropCombination = curCom.MyCombination;
                }
            }
        }

        private void UIElement_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _DragDropCombination = null;
            _DragDropCreated = false;
        }

        /// <summary>
        /// Entering the control again allows a new drag attempt.
        /// </summary>
        private void UIElement_MouseEnter(object sender, MouseEventArgs e)
        {
            _DragDropCreated = false;
        }

        private void handler_OnMouseMove(object sender, MouseEventArgs e)
        {
            // A drag starts only in edit mode, with a stored combination, no attempt made yet in
            // this press, and the left button held.
            if (_MainProject.ReadOnly == false && _DragDropCombination != null && _DragDropCreated == false && e.LeftButton == MouseButtonState.Pressed)
            {
                DragDropContent dddddc = null;

                IMainProject source = _DragDropCombination.Owner;
                int countPorts = 0;
                int countSenders = 0;
                // Memory resources of the combination are counted as senders and Timer resources
                // as ports; with 2 Memory and 1 Timer, 2 free Memory and 1 free Timer are
                // required.
                var combiIO = source.Get.Resources.AllGlobalOfCombination(_DragDropCombination.Name);
                foreach (var item in combiIO)
                {
                    if (item.Type == ResourceType.Memory)
                    {
                        countSenders++;
                    }
                    else if (item.Type == ResourceType.Timer)
                    {
                        countPorts++;
                    }
                }



                // If either kind is short, only a warning is shown; the flag set below still
                // blocks repeats until button-up or re-entry.
                if (!source.Resources.IsResourceAvailable(ResourceType.Memory, countSenders) || !source.Resources.IsResourceAvailable(ResourceType.Timer, countPorts))
                {
                    MessageBox.Show(Messages.Global.Get("Cyvofen_Id_Gui_Warning_NotEnoughResources_Text"), Messages.Global.Get("Cyvofen_Id_Gui_Warning_NotEnoughResources_Caption"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
                else
                {
                    // The drag payload is a new PassiveCombination built from the base combination
                    // and name.
                    var tempObj = new PassiveCombination(_DragDropCombination.BaseCombination, _DragDropCombination.Name);
                    ActivePort combiPort = null;
                    // An active port is made only when the copy has exactly one port; otherwise
                    // the payload carries a null port.
                    if (tempObj.Ports.Count == 1)
                    {
                        combiPort = new ActivePort(tempObj.Ports[0], _DragDropCombination.BaseCombination.Ports[0], this._MainProject);

                        int maxInputSize = _DragDropCombination.Get.PassiveCombinationInput.Count;
                        int maxOutputSize = _DragDropCombination.Get.PassiveCombinationOutput.Count;

                        // Large combinations get a taller port: with 5 inputs and 2 outputs the
                        // maximum is 5, so the height becomes 5*3+2 = 17; below 4 on both sides
                        // the default height stays.
                        if (maxInputSize >= 4 || maxOutputSize >= 4)
                        {
                            int maxValue = Math.Max(maxInputSize, maxOutputSize);
                            ((SizeItem) combiPort).Height = (maxValue*3 + 2);
                            combiPort.Bounds_Height = maxValue*3 + 2;
                        }
                    }

                    dddddc = new DragDropContent(tempObj, combiPort, this._MainProject);
                }



                _DragDropCreated = true;
                if (dddddc != null)
                {
                    // DoDragDrop does not return until the drop ends; a fresh ListBoxItem serves
                    // as the drag source.
                    DragDrop.DoDragDrop(new ListBoxItem(), dddddc, DragDropEffects.Move);
                }
            }
        }

        /// <summary>
        /// Leaving the control clears the selection of every combination unless a Delete is in
        /// progress.
        /// </summary>
        private void handler_OnMouseLeave(object sender, MouseEventArgs e)
        {
            foreach (var com in Combinations)
            {
                if (!Delete_Combi_Active)
                {
                    com.SelectedStatus.Value = false;
                }
            }
        }

        private void handler_OnKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                // Only the Delete key is handled, and nothing is deleted while the router is
                // running or the project is read-only.
                case Key.Delete:
                    Delete_Combi_Active = true;
                    if (_MainProject.RouterRunning == false &&
                        _MainProject.ReadOnly == false)
                    {
                        foreach (var com in Combinations)
                        {
                            if (com.SelectedStatus.Value == true)
                            {
                                string messege = Messages.Global.Get("Cyvofen_Id_Gui_Warning_DeleteCombination_Text");
                                // The stronger warning text is used when active ports still refer
                                // to the combination by name.
                                var activePortList = _MainProject.Get.ActivePort.OfCombinationProject(com.MyCombination.Name);

                                if (activePortList != null && activePortList.Count != 0)
                                {
                                    messege = Messages.Global.Get("Cyvofen_Id_Gui_Warning_DeleteCombination_Used_Text");
                                }

                                PrjFolder.DialogService ds = new DialogService();
                                MessageBoxResult askResult = ds.ShowMessageBox(messege,
                                    Messages.Global.Get("Cyvofen_Id_Gui_Warning_DeleteCombination_Caption"),
                                    MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                                // Answering No deselects that combination and moves on to the next
                                // selected one.
                                if (askResult == MessageBoxResult.No)
                                {
                                    com.SelectedStatus.Value = false;
                                }
                                else
                                {
                                    On_NewUserAction();
                                    _MainProject.Log.Add(this, "Combination deleted: " + com.MyCombination.Name, LoggingLevel.USER_ACTIONS);
                                    _MainProject.RemoveCombinationProject(com.MyCombination);
                                    Delete_Combi_Active = false;
                                    // The loop ends after the first confirmed deletion, so one key
                                    // press deletes at most one combination.
                                    break;
                                }
                            }
                        }
                    }
                    // Reset on every path, including when deletion was blocked.
                    Delete_Combi_Active = false;
                    break;
            }
        }

        private void handler_Combination_New_Click(object sender, RoutedEventArgs e)
        {
            ViewModel_CombinationName myViewModel = new ViewModel_CombinationName(_MainProject, null);
            TextInputWindow myInputWindow = new TextInputWindow(myViewModel);
            var result = myInputWindow.ShowDialog();
            // ShowDialog returns a nullable bool; only an explicit true creates the combination
            // from the entered name.
            if (result != null && (bool) result)
            {
                On_NewUserAction();
                _MainProject.Log.Add(this, "New Combination: " + myViewModel.TextInput, LoggingLevel.USER_ACTIONS);
                _MainProject.NewCombination(myViewModel.TextInput);
            }
        }

        public void Dispose()
        {
            // Only the two event subscriptions are removed; the wrappers and their combinations
            // are not disposed here.
            _MainProject.CombinationProjects.CollectionChanged -= handlerCombinationCollectionChanged;
            _MainProject.EventReadOnlyModeChanged -= Project_EventReadOnlyModeChanged;
        }

    }
}
