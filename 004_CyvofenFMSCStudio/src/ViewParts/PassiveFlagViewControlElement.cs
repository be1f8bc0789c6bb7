/*
 * Builds the tree node for the passive port of one flag: the name and select state come from the
 * port, the colours from the project's layout, and each active port bound to the flag becomes a
 * child node. Unlike the device node, the constructor registers for events itself, so the node
 * follows name and status changes of the port, and active ports being added to or deleted from the
 * project, from the start. Setting IsRegisteredToEvents false detaches all of these and passes the
 * same state to every child node.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data.Passive;

namespace Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.FlagView
{
    /// <summary>
    /// Tree item of one flag in the flag view: the flag number of its owner, the user name of its
    /// port, and the select state of the port shown as background.
    /// </summary>
    public class PassiveFlagViewControlElement : DataSourceBase
    {
        public event Action<iActivePort> EventActivePortDoubleClick;

        private readonly iPassivePort _MyPassivePort;
        private readonly iProject _Project;
        private readonly ObservableCollection<DataSourceFlagActivePort> _ActivePorts = new ObservableCollection<DataSourceFlagActivePort>();
        private readonly SolidColorBrush _BackgroundNormal;
        private readonly SolidColorBrush _BackgroundSelect;
        private bool _IsRegisteredToEvents = false;

        public iPassivePort MyPassivePort { get { return _MyPassivePort; } }

        /// <summary>
        /// The places in the workspace where the flag is used, shown as children of the flag.
        /// </summary>
        public ObservableCollection<DataSourceFlagActivePort> ActivePorts { get { return _ActivePorts; } }

        /// <summary>
        /// The number of the flag owning the port, as text.
        /// </summary>
        public string FlagNumber { get { return ((PassiveFlag)_MyPassivePort.Owner).MerkerNummer.ToString(); } }

        /// <summary>
        /// Set by the flag view while a search matches this flag.
        /// </summary>
        public bool IsSearchResult { get; set; }

        public PassiveFlagViewControlElement(iPassivePort passivePort)
        {
            if (passivePort == null)
                throw new ArgumentNullException("passivePort");

            _MyPassivePort = passivePort;
            IsSelectable = true;
            // The project comes from the port itself; it supplies the layout colours and the add
            // and delete events.
            iProject prj = passivePort.Project as iProject;
            _Project = prj;
            _BackgroundNormal = new SolidColorBrush(prj.Layout.GetColor("Cyvofen_Id_Layout_PassiveView", "Flags"));
            _BackgroundNormal.Freeze();
            _BackgroundSelect = new SolidColorBrush(prj.Layout.GetColor("Cyvofen_Id_Layout_PassiveView", "Flags", "Select"));
            _BackgroundSelect.Freeze();

            ItemName.Value = passivePort.Name;
            ItemEnabled.Value = true;
            SelectedStatus.Value = passivePort.Status.Status_Select;
            BackGroundColorBrush.Value = SelectedStatus.Value ? _BackgroundSelect : _BackgroundNormal;
            // A null ActivePorts list leaves the node without children, and later ones can still
            // arrive through the project handler.
            if (passivePort.ActivePorts != null)
            {
                foreach (iActivePort activePort in passivePort.ActivePorts)
                    _ActivePorts.Add(new DataSourceFlagActivePort(activePort));
            }
            // Registering here also registers each child created above, because the setter passes
            // its value on to the children.
            IsRegisteredToEvents = true;
        }

        /// <summary>
        /// Setting the same value again does nothing, so handlers are never attached twice.
        /// </summary>
        public bool IsRegisteredToEvents
        {
            get { return _IsRegisteredToEvents; }
            set
            {
                if (_IsRegisteredToEvents == value)
                    return;
                _IsRegisteredToEvents = value;

                // First throws if either item is missing; both items are found again on every
                // change, so unregistering removes the handlers from the items they were added to.
                IDataItemElement name = _MyPassivePort.Items.First(item => item.Name == PassivePort.ColumnName_Name);
                IDataItemElement status = _MyPassivePort.Items.First(item => item.Name == StatusItem.ColumnName_Status);
                if (value)
                {
                    name.Event_ValueChanged += item_Event_ValueChanged;
                    status.Event_ValueChanged += item_Event_ValueChanged;
                    _MyPassivePort.AutoUpdate = true;
                    _Project.EventNewItemAdded += handler_Project_ItemAddedOrDeleted;
                    _Project.EventItemDeleted += handler_Project_ItemAddedOrDeleted;
                }
                else
                {
                    name.Event_ValueChanged -= item_Event_ValueChanged;
                    status.Event_ValueChanged -= item_Event_ValueChanged;
                    _MyPassivePort.AutoUpdate = false;
                    _Project.EventNewItemAdded -= handler_Project_ItemAddedOrDeleted;
                    _Project.EventItemDeleted -= handler_Project_ItemAddedOrDeleted;
                }
                // Children created before this point follow the parent's state; a child added
                // later by handler_Project_ItemAddedOrDeleted is registered there.
                foreach (DataSourceFlagActivePort activePort in _ActivePorts)
                    activePort.IsRegisteredToEvents = value;
            }
        }

        private void item_Event_ValueChanged(object obj)
        {
            IDataItemElement item = obj as IDataItemElement;
            // A name change takes the new value as the display name; the only other hooked item is
            // the status item, which recolours the background.
            if (item.Name == PassivePort.ColumnName_Name)
                ItemName.Value = (string)item.Value;
            else
            {
                SelectedStatus.Value = new Status(item).Status_Select;
                BackGroundColorBrush.Value = SelectedStatus.Value ? _BackgroundSelect : _BackgroundNormal;
            }
        }

        /// <summary>
        /// An active port bound to this flag is shown when it is placed and dropped when deleted.
        /// </summary>
        private void handler_Project_ItemAddedOrDeleted(object sender, iDataItem item)
        {
            iActivePort activePort = item as iActivePort;
            // Only active ports bound to this flag's port pass, with the same bind index and table
            // name; any other item, active port or not, is ignored.
            if (activePort == null || activePort.BindIndex != _MyPassivePort.Index || activePort.BindTableName != _MyPassivePort.TableName)
                return;
            // A shown child is matched to the incoming port by Index alone.
            DataSourceFlagActivePort shown = _ActivePorts.FirstOrDefault(a => a.MyActivePort.Index == activePort.Index);
            // Example: a deleted port that is shown is unregistered and then removed; an added
            // port not yet shown is added and registered; adding a port that is already shown, or
            // deleting one that is not, changes nothing.
            if (item.ToDelete && shown != null)
            {
                shown.IsRegisteredToEvents = false;
                _ActivePorts.Remove(shown);
            }
            else if (!item.ToDelete && shown == null)
            {
                shown = new DataSourceFlagActivePort(activePort);
                _ActivePorts.Add(shown);
                shown.IsRegisteredToEvents = true;
            }
        }
    }
}
