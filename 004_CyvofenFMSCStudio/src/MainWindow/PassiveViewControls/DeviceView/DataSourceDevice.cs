using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.FMSCStudio.DeviceConfigViews;
using Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.ChangeDeviceNbr;

namespace Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.DeviceView
{
    /// <summary>
    /// Tree node of one passive device: its ports grouped by the category of their base port, and a
    /// context menu to change the device number or configure the device.
    /// </summary>
    public class DataSourceDevice : DataSourceBase
    {
        private readonly ObservableCollection<DataSourceCategory> _Categorys = new ObservableCollection<DataSourceCategory>();
        private readonly iPassiveDevice _MyPassiveDevice;
        private readonly iProject _Project;
        private readonly iMessages _Messages;
        private bool _IsRegisteredToEvents;

        public DataSourceDevice(iPassiveDevice passiveDevice, iProject project, iMessages messages)
            : base(passiveDevice.GetBase() as iBaseIcon)
        {
            _MyPassiveDevice = passiveDevice;
            _Project = project;
            _Messages = messages;
            IsSelectable = true;
            ItemEnabled.Value = true;
            ItemName.Value = passiveDevice.DeviceNr + " " + messages.Get(passiveDevice.Id);

            var normal = new SolidColorBrush(project.Layout.GetColor("Cyvofen_Id_Layout_PassiveView", "Devices"));
            normal.Freeze();
            var select = new SolidColorBrush(project.Layout.GetColor("Cyvofen_Id_Layout_PassiveView", "Devices", "Select"));
            select.Freeze();
            BackGroundColorBrush.Value = normal;

            foreach (iPassivePort port in passiveDevice.Ports)
            {
                iBasePort basePort = project.BaseObjectProvider.Find(port.Id) as iBasePort;
                if (basePort == null || !basePort.Visible)
                    continue;
                DataSourceCategory category = _Categorys.FirstOrDefault(c => c.CategoryId == basePort.Category);
                if (category == null)
                {
                    category = new DataSourceCategory(basePort.Category, normal, select);
                    _Categorys.Add(category);
                }
                category.SubItems.Add(new DataSourcePort(port, basePort, project, normal, select));
            }

            // A simulator only shows the devices of its main project; they are changed there.
            MyContextMenu = new ContextMenu();
            if (!(project is ISimulatorProject))
            {
                addMenuItem(kID.kGUI_TEXTE.PassiveDeviceViewControl.ContextMenu_DeviceNrChange, changeDeviceNumber);
                addMenuItem(kID.kGUI_TEXTE.PassiveDeviceViewControl.ContextMenu_DeviceConfig, configureDevice);
            }
        }

        public iPassiveDevice MyPassiveDevice { get { return _MyPassiveDevice; } }

        public ContextMenu MyContextMenu { get; private set; }

        public ObservableCollection<DataSourceCategory> Categorys { get { return _Categorys; } }

        /// <summary>
        /// While registered, a renumbering of the device renames the node.
        /// </summary>
        public bool IsRegisteredToEvents
        {
            get { return _IsRegisteredToEvents; }
            set
            {
                if (_IsRegisteredToEvents == value)
                    return;
                _IsRegisteredToEvents = value;
                if (value)
                    _Project.EventDeviceNumberChanged += handler_Project_DeviceNumberChanged;
                else
                    _Project.EventDeviceNumberChanged -= handler_Project_DeviceNumberChanged;
            }
        }

        private void handler_Project_DeviceNumberChanged(object sender, int oldNr, int newNr)
        {
            ItemName.Value = _MyPassiveDevice.DeviceNr + " " + _Messages.Get(_MyPassiveDevice.Id);
        }

        private void addMenuItem(string messageId, System.Action action)
        {
            var item = new MenuItem { Header = _Messages.Get(messageId), IsEnabled = !_Project.ReadOnly };
            item.Click += (s, e) => action();
            _Project.EventReadOnlyModeChanged += readOnly => item.IsEnabled = !readOnly;
            MyContextMenu.Items.Add(item);
        }

        private void changeDeviceNumber()
        {
            int[] used = _Project.Get.PassiveDevice.All().Select(d => d.DeviceNr).ToArray();
            var view = new DeviceNumberChangeView(new DeviceNumber(_MyPassiveDevice, used, _Messages));
            if (view.ShowDialog() == true)
                _Project.Update(_MyPassiveDevice);
        }

        private void configureDevice()
        {
            new DeviceInitDataController().StartConfigGUI(_MyPassiveDevice);
        }
    }
}
