/*
 * Builds the tree node for one passive device: the constructor reads the name, select state and
 * layout colours from the device and the project, puts each port that has a base port under a
 * category node keyed by that base port's category, and builds the context menu. Live updates
 * start only once IsRegisteredToEvents is set true, which hooks the device number item, the status
 * item and the project's read-only event. The handlers then refresh the name, the select
 * background and the enabled state of the menu items. The device number dialog only changes the
 * device, and the project is asked to store it afterwards.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.FMSCStudio.DeviceConfigViews;
using Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.ChangeDeviceNbr;

namespace Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.DeviceView
{
    /// <summary>
    /// Tree item of one passive device in the device view: its name with the device number, its
    /// ports grouped by the category of their base ports, and a context menu to change the device
    /// number or to open the device configuration.
    /// </summary>
    public class DataSourceDevice : DataSourceBase
    {
        private readonly iPassiveDevice _MyPassiveDevice;
        private readonly iProject _Project;
        private readonly iMessages _Messages;
        /// <summary>
        /// Categories appear in the order in which their first port is met in device.Ports, and
        /// each category is created only once.
        /// </summary>
        private readonly ObservableCollection<DataSourceCategory> _Categorys = new ObservableCollection<DataSourceCategory>();
        private readonly SolidColorBrush _BackgroundNormal;
        private readonly SolidColorBrush _BackgroundSelect;
        /// <summary>
        /// Fixed at construction from the project type; handler_Project_EventReadOnlyModeChanged
        /// combines it with the read-only state to enable the menu items.
        /// </summary>
        private readonly bool _ModificationAllowed;
        private bool _IsRegisteredToEvents = false;

        /// <summary>
        /// Error texts are read from the embedded resource; the constructor uses them for the error
        /// it throws when the project or the messages are null.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml"), "FMSCStudio", 206);

        public iPassiveDevice MyPassiveDevice { get { return _MyPassiveDevice; } }

        public ObservableCollection<DataSourceCategory> Categorys { get { return _Categorys; } }

        public ContextMenu MyContextMenu { get; private set; }

        /// <summary>
        /// The base call runs before the body, so a null device throws ArgumentNullException from
        /// baseIconOf before prj and messages are checked.
        /// </summary>
        public DataSourceDevice(iPassiveDevice device, iProject prj, iMessages messages)
            : base(baseIconOf(device))
        {
            if (prj == null || messages == null)
                throw new FE_NullPointerException(new Error(_EC, 2, 1));

            IsSelectable = true;
            _MyPassiveDevice = device;
            _Project = prj;
            _Messages = messages;

            _BackgroundNormal = new SolidColorBrush(prj.Layout.GetColor("Cyvofen_Id_Layout_PassiveView", "Devices"));
            // Frozen brushes cannot change afterwards, and these two are shared with every
            // category and port node of this device.
            _BackgroundNormal.Freeze();
            _BackgroundSelect = new SolidColorBrush(prj.Layout.GetColor("Cyvofen_Id_Layout_PassiveView", "Devices", "Select"));
            _BackgroundSelect.Freeze();

            updateName();
            ItemEnabled.Value = true;
            SelectedStatus.Value = device.Status.Status_Select;
            // A selected device gets the Select colour of the layout, any other device gets the
            // normal colour; item_Event_ValueChanged keeps this rule on status changes.
            BackGroundColorBrush.Value = SelectedStatus.Value ? _BackgroundSelect : _BackgroundNormal;

            // Ports without a base port in the provider cannot be shown, since name and category
            // come from the base port.
            foreach (iPassivePort port in device.Ports)
            {
                iBasePort basePort = prj.BaseObjectProvider.Find(port.Id) as iBasePort;
                if (basePort == null)
                    continue;

                // Example: ports whose base ports have categories A, B, A give two category nodes,
                // A holding two ports and B holding one.
                DataSourceCategory category = _Categorys.FirstOrDefault(c => c.CategoryId == basePort.Category);
                if (category == null)
                {
                    category = new DataSourceCategory(basePort.Category, _BackgroundNormal, _BackgroundSelect);
                    _Categorys.Add(category);
                }
                category.SubItems.Add(new DataSourcePort(port, basePort, prj, _BackgroundNormal, _BackgroundSelect));
            }

            // Simulator projects never change their devices.
            _ModificationAllowed = !(prj is Cyvofen.Fmsc.Projects.Interfaces.ISimulatorProject);
            MyContextMenu = new ContextMenu();
            // The master (number 0) keeps its number.
            if (device.DeviceNr != 0)
                MyContextMenu.Items.Add(newMenuItem(kID.kGUI_TEXTE.PassiveDeviceViewControl.ContextMenu_DeviceNrChange, handler_ContextMenu_DeviceNrChange_Click));
            // The configuration entry is offered only for devices whose Id has this prefix or
            // equals the ModbusAscii Id, so device 0 with any other Id gets an empty menu.
            if (device.Id.StartsWith("Cyvofen_Id_Dev_0") || device.Id.Equals("Cyvofen_Id_Dev_FMxC_ModbusAscii"))
                MyContextMenu.Items.Add(newMenuItem(kID.kGUI_TEXTE.PassiveDeviceViewControl.ContextMenu_DeviceConfig, handler_ContextMenu_DeviceConfig_Click));
            // Applies the current read-only state once, because the handler is attached only while
            // the node is registered.
            handler_Project_EventReadOnlyModeChanged(prj.ReadOnly);
        }

        private static iBaseIcon baseIconOf(iPassiveDevice device)
        {
            if (device == null)
                throw new ArgumentNullException("device");
            // The as cast turns a base that is not an iBaseIcon into null for the base class.
            return device.GetBase() as iBaseIcon;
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

                // First throws InvalidOperationException if the device has no item of that name;
                // the lookup runs on both register and unregister, so handlers are removed from
                // the same items they were added to.
                IDataItemElement deviceNr = _MyPassiveDevice.Items.First(item => item.Name == PassiveDevice.ColumnName_DeviceNr);
                IDataItemElement status = _MyPassiveDevice.Items.First(item => item.Name == StatusItem.ColumnName_Status);
                if (value)
                {
                    deviceNr.Event_ValueChanged += item_Event_ValueChanged;
                    status.Event_ValueChanged += item_Event_ValueChanged;
                    _Project.EventReadOnlyModeChanged += handler_Project_EventReadOnlyModeChanged;
                    // AutoUpdate of the device is switched on and off together with the handlers.
                    _MyPassiveDevice.AutoUpdate = true;
                }
                else
                {
                    deviceNr.Event_ValueChanged -= item_Event_ValueChanged;
                    status.Event_ValueChanged -= item_Event_ValueChanged;
                    _Project.EventReadOnlyModeChanged -= handler_Project_EventReadOnlyModeChanged;
                    _MyPassiveDevice.AutoUpdate = false;
                }
            }
        }

        private void updateName()
        {
            // Example: device number 3 gives "[3] " followed by the message stored under the
            // device Id plus "-Name".
            ItemName.Value = "[" + _MyPassiveDevice.DeviceNr + "] " + _Messages.Get(_MyPassiveDevice.Id + "-Name");
        }

        private void item_Event_ValueChanged(object obj)
        {
            IDataItemElement item = obj as IDataItemElement;
            // Only the device number and status items are hooked, so anything that is not the
            // status item is a number change and rebuilds the name.
            if (item.Name == StatusItem.ColumnName_Status)
            {
                SelectedStatus.Value = new Status(item).Status_Select;
                BackGroundColorBrush.Value = SelectedStatus.Value ? _BackgroundSelect : _BackgroundNormal;
            }
            else
                updateName();
        }

        private MenuItem newMenuItem(string messageId, System.Windows.RoutedEventHandler click)
        {
            // Each item shows the message for the given id and carries the device in its Tag.
            MenuItem menuItem = new MenuItem()
            {
                Header = _Messages.Get(messageId),
                Tag = _MyPassiveDevice,
                VerticalContentAlignment = System.Windows.VerticalAlignment.Center,
                HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center
            };
            menuItem.Click += click;
            return menuItem;
        }

        private void handler_Project_EventReadOnlyModeChanged(bool readOnly)
        {
            // All menu items are enabled or disabled together: enabled only when the project is
            // not a simulator project and not read-only.
            foreach (MenuItem m in MyContextMenu.Items)
                m.IsEnabled = _ModificationAllowed && !readOnly;
        }

        private void handler_ContextMenu_DeviceNrChange_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The numbers of all passive devices in the project, this device's own included, go to
            // the dialog model as numbers in use.
            int[] usedNumbers = _Project.Get.PassiveDevice.All().Select(d => d.DeviceNr).ToArray();
            // ShowDialog returns a nullable bool, and only an explicit true leads to the project
            // update; a cancelled or closed dialog stores nothing.
            var view = new DeviceNumberChangeView(new DeviceNumber(_MyPassiveDevice, usedNumbers, _Messages));
            // The view model only sets the number; the project stores it.
            if (view.ShowDialog() == true)
                _Project.Update(_MyPassiveDevice);
        }

        private void handler_ContextMenu_DeviceConfig_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // A new controller is created for each click and given this device.
            new DeviceInitDataController().StartConfigGUI(_MyPassiveDevice);
        }
    }
}
