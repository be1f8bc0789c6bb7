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
    /// Tree node of one flag: its number, its user name and, as children, the places where the flag
    /// is used in the workspace.
    /// </summary>
    public class PassiveFlagViewControlElement : DataSourceBase
    {
        public event Action<iActivePort> EventActivePortDoubleClick;

        private readonly iPassivePort _MyPassivePort;
        private readonly iProject _Project;
        private readonly ObservableCollection<DataSourceFlagActivePort> _ActivePorts = new ObservableCollection<DataSourceFlagActivePort>();
        private readonly SolidColorBrush _BackgroundNormal;
        private readonly SolidColorBrush _BackgroundSelect;
        private bool _IsRegisteredToEvents;

        public PassiveFlagViewControlElement(iPassivePort flagPort)
        {
            _MyPassivePort = flagPort;
            _Project = flagPort.Project as iProject;
            IsSelectable = true;
            ItemEnabled.Value = true;
            FlagNumber = "F" + ((PassiveFlag)flagPort.Owner).MerkerNummer;
            ItemName.Value = flagPort.Name ?? string.Empty;

            _BackgroundNormal = new SolidColorBrush(_Project.Layout.GetColor("Cyvofen_Id_Layout_PassiveView", "Flags"));
            _BackgroundNormal.Freeze();
            _BackgroundSelect = new SolidColorBrush(_Project.Layout.GetColor("Cyvofen_Id_Layout_PassiveView", "Flags", "Select"));
            _BackgroundSelect.Freeze();
            SelectedStatus.Value = flagPort.Status.Status_Select;
            BackGroundColorBrush.Value = SelectedStatus.Value ? _BackgroundSelect : _BackgroundNormal;

            if (flagPort.ActivePorts != null)
            {
                foreach (iActivePort activePort in flagPort.ActivePorts)
                    addActivePort(activePort);
            }
            IsRegisteredToEvents = true;
        }

        public iPassivePort MyPassivePort { get { return _MyPassivePort; } }

        public string FlagNumber { get; private set; }

        /// <summary>
        /// Set by the flag view while a search text matches this flag.
        /// </summary>
        public bool IsSearchResult { get; set; }

        public ObservableCollection<DataSourceFlagActivePort> ActivePorts { get { return _ActivePorts; } }

        /// <summary>
        /// While registered, renames, selection changes and added or removed uses of the flag are
        /// shown.
        /// </summary>
        public bool IsRegisteredToEvents
        {
            get { return _IsRegisteredToEvents; }
            set
            {
                if (_IsRegisteredToEvents == value)
                    return;
                _IsRegisteredToEvents = value;
                IDataItemElement name = _MyPassivePort.Items.First(i => i.Name == PassivePort.ColumnName_Name);
                IDataItemElement status = _MyPassivePort.Items.First(i => i.Name == StatusItem.ColumnName_Status);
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
                foreach (DataSourceFlagActivePort activePort in _ActivePorts)
                    activePort.IsRegisteredToEvents = value;
            }
        }

        private void item_Event_ValueChanged(object obj)
        {
            var item = (IDataItemElement)obj;
            if (item.Name == PassivePort.ColumnName_Name)
            {
                ItemName.Value = (string)item.Value;
            }
            else
            {
                SelectedStatus.Value = new Status(item).Status_Select;
                BackGroundColorBrush.Value = SelectedStatus.Value ? _BackgroundSelect : _BackgroundNormal;
            }
        }

        private void handler_Project_ItemAddedOrDeleted(object sender, iDataItem item)
        {
            var activePort = item as iActivePort;
            if (activePort == null || activePort.BindIndex != _MyPassivePort.Index || activePort.BindTableName != _MyPassivePort.TableName)
                return;
            DataSourceFlagActivePort shown = _ActivePorts.FirstOrDefault(a => a.MyActivePort.Index == activePort.Index);
            if (item.ToDelete && shown != null)
            {
                shown.IsRegisteredToEvents = false;
                _ActivePorts.Remove(shown);
            }
            else if (!item.ToDelete && shown == null)
            {
                addActivePort(activePort).IsRegisteredToEvents = true;
            }
        }

        private DataSourceFlagActivePort addActivePort(iActivePort activePort)
        {
            var shown = new DataSourceFlagActivePort(activePort);
            _ActivePorts.Add(shown);
            return shown;
        }
    }
}
