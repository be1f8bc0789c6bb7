/*
 * Edits the Modbus ASCII settings of one passive device and writes each change to the project at
 * once. The constructor first checks that either both BLVT ports or O1 are enabled. It then reads
 * the device config data, creating defaults for a device that has none, and sorts the register
 * ports into inputs and outputs by connector address. The sorted lists and _PortAddress are filled
 * only there and are shared by all later address work. Setters store values without range checks,
 * and the string indexer and Is...Valid properties report out-of-range values.
 */
namespace Cyvofen.FMSCStudio.DeviceConfigViews.ModbusAscii
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using Core.Interfaces;
    using Core.Message;
    using Core.MVVM;
    using Core.WPF_Binding;
    using Fmsc.Projects;
    using Fmsc.Projects.Data.Items;

    /// <summary>
    /// View model of the Modbus ASCII bus adapter. The settings are kept as device config data of
    /// the passive device (DataIndex 1 bus address, 2 input address, 3 output address, 4 baud rate
    /// index, 5 communication mode, 6 user profile, 7 BLxT programming time, 8 communication port,
    /// 11 system error address) and of its ports (9, and 10 for the slot register address of an
    /// input or output port, which is also shown as the port's name extension). Every change is
    /// written to the project at once.
    /// </summary>
    public partial class ModbusAsciiVM
    {
        #region Constants
        /// <summary>
        /// isPort matches these ids ignoring case. The three ports they name are kept out of the
        /// input and output lists.
        /// </summary>
        private const string IdBlvt = "Cyvofen_Id_Dev_FMxC_ModbusAscii-BLVT";
        private const string IdBlvtReadback = "Cyvofen_Id_Dev_FMxC_ModbusAscii-BLVTREADBACK";
        private const string IdO1 = "Cyvofen_Id_Dev_FMxC_ModbusAscii-O1";

        /// <summary>
        /// These limits are checked only by the indexer and the validity properties; the setters
        /// store any uint.
        /// </summary>
        private const uint BusAddressMin = 1;
        private const uint BusAddressMax = 247;
        /// <summary>
        /// This is the upper bound for every register address, checked by IsInputBaseValueValid,
        /// IsOutputBaseValueValid and IsSystemErrorAddressValid.
        /// </summary>
        private const uint AddressMax = 65534;
        private const uint BLxT_ProgrammingTimeMin = 600;
        private const uint BLxT_ProgrammingTimeMax = 2000;
        private const uint BLxT_ProgrammingTimeDefault = 800;

        // Defaults of a new device, and the fixed settings of the FPSC profile.
        private const uint DefaultBusAddress = 1, DefaultInputAddress = 0, DefaultOutputAddress = 2, DefaultBaudrate = 4, DefaultComPort = 0, DefaultSystemErrorAddress = 0;
        /// <summary>
        /// The baud rate values are indices into ValidBaudrates, so FpscBaudrate 3 gives 9600 and
        /// DefaultBaudrate 4 gives 19200.
        /// </summary>
        private const uint FpscBusAddress = 1, FpscInputAddress = 5004, FpscOutputAddress = 6002, FpscBaudrate = 3, FpscComPort = 0;
        #endregion

        #region Fields
        private readonly iProject _Prj;
        private readonly IDialogService _DialogService;
        private readonly Action _OpenDeviceHelp;

        private readonly iPassivePort _BlvtPort;
        private readonly iPassivePort _BlvtReadbackPort;
        private readonly iPassivePort _O1Port;

        // Input and output ports sorted by the address of their connector, with their config data.
        private readonly List<KeyValuePair<iPassivePort, IDeviceConfigData[]>> _SortedInputPorts = new List<KeyValuePair<iPassivePort, IDeviceConfigData[]>>();
        private readonly List<KeyValuePair<iPassivePort, IDeviceConfigData[]>> _SortedOutputPorts = new List<KeyValuePair<iPassivePort, IDeviceConfigData[]>>();
        /// <summary>
        /// This holds the connector address of each register port. With two registers per port,
        /// address 3 starts at base + 6.
        /// </summary>
        private readonly Dictionary<iPassivePort, uint> _PortAddress = new Dictionary<iPassivePort, uint>();

        /// <summary>
        /// These are the project's own config items. Setters change them in place and pass the same
        /// objects to _Prj.Update.
        /// </summary>
        private IDeviceConfigData _BusAddressData, _InputAddressData, _OutputAddressData, _BaudrateData, _CommunicationModeData,
            _UserProfileData, _BLxT_ProgrammingTimeData, _ComPortData, _SystemErrorAddressData;

        /// <summary>
        /// These fields count the enabled ports in each sorted list; the constructor rejects lists
        /// with a gap in the enabled ports.
        /// </summary>
        private int _InputCount;
        private int _OutputCount;
        private bool _IsBlvtProgrammingActive;

        // Manual settings kept while the FPSC profile is active, restored when switching back.
        private uint[] _ManualSettings;

        /// <summary>
        /// These commands are built last in the constructor, after the counts they check are known.
        /// </summary>
        private readonly ICommand _AddInput, _RemoveInput, _AddOutput, _RemoveOutput, _OpenHelp;
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// openDeviceHelp may be null, and then OpenHelp cannot execute.
        /// </summary>
        public ModbusAsciiVM(iPassiveDevice passiveDevice, IDialogService dialogService, Action openDeviceHelp = null)
        {
            if (passiveDevice == null)
                throw new ArgumentNullException("passiveDevice");
            if (dialogService == null)
                throw new ArgumentNullException("dialogService");
            if (passiveDevice.Project == null)
                throw new ArgumentNullException("Project");
            // A project that is not an iProject is rejected, because Update and GetCore are used
            // on it.
            _Prj = passiveDevice.Project as iProject;
            if (_Prj == null)
                throw new InvalidOperationException("Project access is not iProject");

            _DialogService = dialogService;
            _OpenDeviceHelp = openDeviceHelp;
            DeviceNumber = passiveDevice.DeviceNr;

            // The three special ports must exist (First throws otherwise).
            List<iPassivePort> ports = passiveDevice.Ports;
            // If two ports match an id, the first one in the list is used.
            _BlvtPort = ports.First(p => isPort(p, IdBlvt));
            _BlvtReadbackPort = ports.First(p => isPort(p, IdBlvtReadback));
            _O1Port = ports.First(p => isPort(p, IdO1));

            // Together these checks let exactly two states through: the BLVT pair on with O1 off,
            // or O1 on with the pair off. For example, BLVT on with its readback off throws.
            if (_BlvtPort.Enable != _BlvtReadbackPort.Enable)
                throw new InvalidOperationException("Modbus Ascii VM constructor: Only one BLVT active");
            if (_BlvtPort.Enable && _O1Port.Enable)
                throw new InvalidOperationException("Modbus Ascii VM constructor: BLVT and O1 are active");
            if (!_BlvtPort.Enable && !_O1Port.Enable)
                throw new InvalidOperationException("Modbus Ascii VM constructor: BLVT and O1 are not active");
            _IsBlvtProgrammingActive = _BlvtPort.Enable;

            // newItems gathers the items created for a new device. readPortConfig reads its count
            // to tell a new device from an existing one, so readDeviceConfig must run first.
            var newItems = new List<iDataItem>();
            readDeviceConfig(passiveDevice, newItems);
            readPortConfig(ports, newItems);

            // A new device gets its config data written once; its enabled ports show their
            // register address.
            if (newItems.Count != 0)
            {
                foreach (var p in _SortedInputPorts.Concat(_SortedOutputPorts).Where(p => p.Key.Enable))
                {
                    // Single throws unless the port has exactly one DataIndex 10 entry; each
                    // register port created for a new device gets exactly one.
                    p.Key.NameExtension = p.Value.Single(cE => cE.DataIndex == 10).DataValue.ToString();
                    newItems.Add(p.Key);
                }
                // One Update writes the new device data, the new port data and the renamed ports
                // together.
                _Prj.Update(newItems.ToArray());
            }

            // These checks run after the new data is written, so a device that fails them still
            // has its new data in the project.
            if (gapInEnabledPorts(_SortedInputPorts.Select(p => p.Key).ToList()))
                throw new InvalidOperationException("Modbus Ascii VM constructor: gap in enabled input ports");
            if (gapInEnabledPorts(_SortedOutputPorts.Select(p => p.Key).ToList()))
                throw new InvalidOperationException("Modbus Ascii VM constructor: gap in enabled output ports");
            _InputCount = _SortedInputPorts.Count(p => p.Key.Enable);
            _OutputCount = _SortedOutputPorts.Count(p => p.Key.Enable);

            _AddInput = new RelayCommand(o => addInputCommand(), o => canAddInput());
            _RemoveInput = new RelayCommand(o => removeInputCommand(), o => canRemoveInput());
            _AddOutput = new RelayCommand(o => addOutputCommand(), o => canAddOutput());
            _RemoveOutput = new RelayCommand(o => removeOutputCommand(), o => canRemoveOutput());
            // CanExecute is false without a help action, so _OpenDeviceHelp is never invoked when
            // null.
            _OpenHelp = new RelayCommand(o => _OpenDeviceHelp(), o => _OpenDeviceHelp != null);
        }

        #region Construction helpers
        /// <summary>
        /// Because id is the receiver of Equals, a null port.Id gives false instead of throwing.
        /// </summary>
        private static bool isPort(iPassivePort port, string id)
        {
            return id.Equals(port.Id, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Reads the device settings; a device without any gets the defaults (added to newItems).
        /// </summary>
        private void readDeviceConfig(iPassiveDevice device, List<iDataItem> newItems)
        {
            IDeviceConfigData[] data = device.Project.GetCore.DeviceConfigData.ByBinding(device.TableName, device.Index);
            // A null or empty result marks the device as new; only then are the defaults created.
            if (data == null || data.Length == 0)
            {
                // Each created item is stored in its field and added to newItems, so the
                // constructor writes it later.
                Func<uint, uint, IDeviceConfigData> create = (index, value) =>
                {
                    var item = new DeviceConfigDataItem(device.Index, device.TableName, index, value);
                    newItems.Add(item);
                    return item;
                };
                _BusAddressData = create(1, DefaultBusAddress);
                _InputAddressData = create(2, DefaultInputAddress);
                _OutputAddressData = create(3, DefaultOutputAddress);
                _BaudrateData = create(4, DefaultBaudrate);
                _CommunicationModeData = create(5, (uint)eModbus_CommunicationMode.Cyvofen_Id_Modbus_Mode_7Bit_EvenParity_1Stop);
                _UserProfileData = create(6, (uint)eModbusProfiles.Cyvofen_Id_Modbus_Profile_Manual);
                _BLxT_ProgrammingTimeData = create(7, BLxT_ProgrammingTimeDefault);
                _ComPortData = create(8, DefaultComPort);
                _SystemErrorAddressData = create(11, DefaultSystemErrorAddress);
                // The return skips the read loop and the presence checks, since every field has
                // just been set.
                return;
            }

            // An unknown DataIndex throws. A repeated index is not rejected: its last item wins.
            foreach (IDeviceConfigData item in data)
            {
                switch (item.DataIndex)
                {
                    case 1: _BusAddressData = item; break;
                    case 2: _InputAddressData = item; break;
                    case 3: _OutputAddressData = item; break;
                    case 4: _BaudrateData = item; break;
                    case 5: _CommunicationModeData = item; break;
                    case 6: _UserProfileData = item; break;
                    case 7: _BLxT_ProgrammingTimeData = item; break;
                    case 8: _ComPortData = item; break;
                    case 11: _SystemErrorAddressData = item; break;
                    default: throw new InvalidOperationException("Modbus Ascii VM constructor: invalid data found");
                }
            }
            // Each of the nine settings must be present, or construction fails with a message
            // naming it.
            checkFound(_BusAddressData, "BusAddress");
            checkFound(_InputAddressData, "InputAddress");
            checkFound(_OutputAddressData, "OutputAddress");
            checkFound(_BaudrateData, "BaudRate");
            checkFound(_CommunicationModeData, "CommunicationMode");
            checkFound(_UserProfileData, "Userprofile");
            checkFound(_SystemErrorAddressData, "system error address");
            checkFound(_BLxT_ProgrammingTimeData, "BLxT programming time");
            checkFound(_ComPortData, "communication port");
        }

        private static void checkFound(IDeviceConfigData data, string name)
        {
            if (data == null)
                throw new InvalidOperationException("Modbus Ascii VM constructor: Missing " + name + " data");
        }

        /// <summary>
        /// Sorts the input and output ports by connector address and reads their config data. Ports
        /// without any config data get it (added to newItems) only when the device is new.
        /// </summary>
        private void readPortConfig(List<iPassivePort> ports, List<iDataItem> newItems)
        {
            // newItems is non-empty here only when readDeviceConfig has just created defaults.
            bool isNewDevice = newItems.Count != 0;
            var inputs = new List<KeyValuePair<iPassivePort, IDeviceConfigData[]>>();
            var outputs = new List<KeyValuePair<iPassivePort, IDeviceConfigData[]>>();

            foreach (iPassivePort port in ports)
            {
                bool isModbusRegister = !(isPort(port, IdBlvt) || isPort(port, IdBlvtReadback) || isPort(port, IdO1));
                bool isOutput = false;
                if (isModbusRegister)
                {
                    // The port's base object is looked up by id, and its first connector gives the
                    // address and the direction.
                    iBaseConnector connector = (_Prj.BaseObjectProvider.Find(port.Id) as iBasePort).Connectors[0];
                    _PortAddress[port] = connector.Address;
                    // A connector whose data direction is Senke makes the port an output; any
                    // other direction makes it an input.
                    isOutput = connector.DataDirection == Core.Interfaces.Enums.BaseConnectorDataDirection.Senke;
                }

                IDeviceConfigData[] cData = _Prj.GetCore.DeviceConfigData.ByBinding(port.TableName, port.Index);
                // An existing device whose port has no config data is not filled in; it reaches
                // the throw below.
                if ((cData == null || cData.Length == 0) && isNewDevice)
                {
                    var created = new List<IDeviceConfigData> { new DeviceConfigDataItem(port.Index, port.TableName, 9, 0) };
                    if (isModbusRegister)
                        created.Add(new DeviceConfigDataItem(port.Index, port.TableName, 10, registerAddress(isOutput ? _OutputAddressData.DataValue : _InputAddressData.DataValue, port)));
                    newItems.AddRange(created.Cast<iDataItem>());
                    cData = created.ToArray();
                }

                // The message tells a special port from an input or output register port.
                if (cData == null || !verifyPortConfig(cData, isModbusRegister))
                {
                    if (!isModbusRegister)
                        throw new InvalidOperationException("Modbus Ascii VM constructor: Missing special port data");
                    throw new InvalidOperationException("Modbus Ascii VM constructor: Missing " + (isOutput ? "output" : "input") + " port data");
                }

                // Special ports are verified but are not listed.
                if (isModbusRegister)
                    (isOutput ? outputs : inputs).Add(new KeyValuePair<iPassivePort, IDeviceConfigData[]>(port, cData));
            }

            // OrderBy is stable, so ports with equal addresses keep their order from
            // passiveDevice.Ports.
            _SortedInputPorts.AddRange(inputs.OrderBy(p => _PortAddress[p.Key]));
            _SortedOutputPorts.AddRange(outputs.OrderBy(p => _PortAddress[p.Key]));
        }

        /// <summary>
        /// Each port takes two registers, so port address n starts at base + 2n.
        /// </summary>
        private uint registerAddress(uint baseAddress, iPassivePort port)
        {
            // For example, base 5004 and port address 2 give 5004 + 4 = 5008.
            return baseAddress + _PortAddress[port] * 2;
        }
        #endregion

        #region Properties
        public int DeviceNumber { get; private set; }

        public ICommand AddInput { get { return _AddInput; } }
        public ICommand RemoveInput { get { return _RemoveInput; } }
        public ICommand AddOutput { get { return _AddOutput; } }
        public ICommand RemoveOutput { get { return _RemoveOutput; } }
        public ICommand OpenHelp { get { return _OpenHelp; } }

        public int NbrInputsMin { get { return 0; } }
        /// <summary>
        /// The maximum is every register port in the list, enabled or not.
        /// </summary>
        public int NbrInputsMax { get { return _SortedInputPorts.Count; } }
        public int NbrOutputsMin { get { return 0; } }
        public int NbrOutputsMax { get { return _SortedOutputPorts.Count; } }

        public int InputCount
        {
            get { return _InputCount; }
            // The private setter raises PropertyChanged so that bound counts follow the add and
            // remove commands.
            private set { _InputCount = value; OnEventPropertyChanged("InputCount"); }
        }

        public int OutputCount
        {
            get { return _OutputCount; }
            private set { _OutputCount = value; OnEventPropertyChanged("OutputCount"); }
        }

        /// <summary>
        /// Index into ValidBaudrates.
        /// </summary>
        public uint[] ValidBaudrates { get { return new uint[] { 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 }; } }

        /// <summary>
        /// The stored value is an index, not a rate: 3 means ValidBaudrates[3], which is 9600. A
        /// value of 8 or more throws before anything is written.
        /// </summary>
        public uint SelectedBaudrate
        {
            get { return _BaudrateData.DataValue; }
            set
            {
                if (value >= ValidBaudrates.Length)
                    throw new InvalidOperationException("invalid baudrate mode");
                writeDeviceConfig(_BaudrateData, value, "SelectedBaudrate");
            }
        }

        public string BusAddress
        {
            get { return _BusAddressData.DataValue.ToString(); }
            // Text that is not a uint throws InvalidCastException and writes nothing. A number
            // such as 0 or 248 is written and flagged by the indexer.
            set { writeDeviceConfig(_BusAddressData, toUInt32(value), "BusAddress"); }
        }

        public eModbus_CommunicationMode CommunicationMode
        {
            get { return (eModbus_CommunicationMode)_CommunicationModeData.DataValue; }
            // The enum is cast to and from the stored uint without a range check.
            set { writeDeviceConfig(_CommunicationModeData, (uint)value, "CommunicationMode"); }
        }

        /// <summary>
        /// 0 RS232, 1 RS485 (see CommunicationPort).
        /// </summary>
        public uint SelectedComPort
        {
            get { return _ComPortData.DataValue; }
            set { writeDeviceConfig(_ComPortData, value, "SelectedComPort"); }
        }

        public string BLxT_ProgrammingTime
        {
            get { return _BLxT_ProgrammingTimeData.DataValue.ToString(); }
            set { writeDeviceConfig(_BLxT_ProgrammingTimeData, toUInt32(value), "BLxT_ProgrammingTime"); }
        }

        public string SystemErrorAddress
        {
            get { return _SystemErrorAddressData.DataValue.ToString(); }
            set
            {
                // IsSystemErrorAddressValid depends on this value, so its change is raised as
                // well.
                writeDeviceConfig(_SystemErrorAddressData, toUInt32(value), "SystemErrorAddress");
                OnEventPropertyChanged("IsSystemErrorAddressValid");
            }
        }

        public string InputAddress
        {
            get { return _InputAddressData.DataValue.ToString(); }
            set
            {
                // writeBaseAddress raises no event of its own, so the setter raises the address
                // and validity events itself.
                writeBaseAddress(_InputAddressData, toUInt32(value), _SortedInputPorts);
                OnEventPropertyChanged("InputAddress");
                OnEventPropertyChanged("IsInputBaseValueValid");
            }
        }

        public string OutputAddress
        {
            get { return _OutputAddressData.DataValue.ToString(); }
            set
            {
                writeBaseAddress(_OutputAddressData, toUInt32(value), _SortedOutputPorts);
                OnEventPropertyChanged("OutputAddress");
                OnEventPropertyChanged("IsOutputBaseValueValid");
                // A new output base moves the output registers, which the system error overlap
                // check reads.
                OnEventPropertyChanged("IsSystemErrorAddressValid");
            }
        }

        /// <summary>
        /// The base and the register addresses of all enabled inputs must fit below 65535.
        /// </summary>
        public bool IsInputBaseValueValid { get { return highestRegister(_InputAddressData, _SortedInputPorts) <= AddressMax; } }

        public bool IsOutputBaseValueValid { get { return highestRegister(_OutputAddressData, _SortedOutputPorts) <= AddressMax; } }

        /// <summary>
        /// The system error address takes two registers, which must not overlap those of an
        /// enabled output.
        /// </summary>
        public bool IsSystemErrorAddressValid
        {
            get
            {
                // The long cast keeps the subtraction from wrapping below zero. With an enabled
                // output at register 10, addresses 9, 10 and 11 are invalid, and 12 is valid.
                uint address = _SystemErrorAddressData.DataValue;
                return address <= AddressMax && !_SortedOutputPorts.Any(p => p.Key.Enable
                    && Math.Abs((long)p.Value.Single(cE => cE.DataIndex == 10).DataValue - address) <= 1);
            }
        }

        public bool IsBlvtProgrammingActive
        {
            get { return _IsBlvtProgrammingActive; }
            set
            {
                // Setting the current value returns at once, with no prompt and no write.
                if (value == _IsBlvtProgrammingActive)
                    return;

                // Ports that are switched off lose their active ports, so the user confirms first.
                bool used = value ? _O1Port.ActivePorts.Count > 0 : _BlvtPort.ActivePorts.Count > 0 || _BlvtReadbackPort.ActivePorts.Count > 0;
                // If the user answers No, the unchanged value is raised again so that a bound
                // toggle springs back.
                if (used && !confirmDeleteUsedActivePorts())
                {
                    OnEventPropertyChanged("IsBlvtProgrammingActive");
                    return;
                }

                // O1 is always set opposite to the BLVT pair, and one Update writes all three
                // ports.
                _O1Port.Enable = !value;
                _BlvtPort.Enable = value;
                _BlvtReadbackPort.Enable = value;
                _Prj.Update(new iDataItem[] { _O1Port, _BlvtPort, _BlvtReadbackPort });
                _IsBlvtProgrammingActive = value;
                // Going back to O1 resets the programming time to 800 through its setter, which
                // writes the value and raises the event.
                if (!value)
                    BLxT_ProgrammingTime = BLxT_ProgrammingTimeDefault.ToString();
                OnEventPropertyChanged("IsBlvtProgrammingActive");
            }
        }

        /// <summary>
        /// The FPSC profile needs exactly the ports at address 0 and fixed bus settings; the manual
        /// settings are kept and come back with the manual profile.
        /// </summary>
        public eModbusProfiles UserProfile
        {
            get { return (eModbusProfiles)_UserProfileData.DataValue; }
            set
            {
                if (value == UserProfile)
                    return;

                if (value == eModbusProfiles.Cyvofen_Id_Modbus_Profile_FPSC)
                {
                    // If adapting the ports fails, the unchanged profile is raised again so that
                    // the bound selection reverts.
                    if (!adaptInputsAndOutputsForFpscCompatibility())
                    {
                        OnEventPropertyChanged("UserProfile");
                        return;
                    }
                    // The settings are saved in the order applySettings reads them: bus, baud rate
                    // index, mode, port, input base, output base.
                    _ManualSettings = new uint[] { _BusAddressData.DataValue, _BaudrateData.DataValue, _CommunicationModeData.DataValue, _ComPortData.DataValue, _InputAddressData.DataValue, _OutputAddressData.DataValue };
                    // Each value goes through its property setter, so each is written and
                    // announced, and the two bases move the register addresses.
                    applySettings(new uint[] { FpscBusAddress, FpscBaudrate, (uint)eModbus_CommunicationMode.Cyvofen_Id_Modbus_Mode_8Bit_NoParity_1Stop, FpscComPort, FpscInputAddress, FpscOutputAddress });
                }
                else
                {
                    // Leaving FPSC with no saved settings, for example when the device was already
                    // FPSC when the view model was built, restores the new-device defaults.
                    applySettings(_ManualSettings ?? new uint[] { DefaultBusAddress, DefaultBaudrate, (uint)eModbus_CommunicationMode.Cyvofen_Id_Modbus_Mode_7Bit_EvenParity_1Stop, DefaultComPort, DefaultInputAddress, DefaultOutputAddress });
                    _ManualSettings = null;
                }
                // The profile itself is written last, after all the settings it implies.
                writeDeviceConfig(_UserProfileData, (uint)value, "UserProfile");
            }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Index 1 must be below 8, or SelectedBaudrate throws partway through and leaves the
        /// earlier settings written.
        /// </summary>
        private void applySettings(uint[] settings)
        {
            BusAddress = settings[0].ToString();
            SelectedBaudrate = settings[1];
            CommunicationMode = (eModbus_CommunicationMode)settings[2];
            SelectedComPort = settings[3];
            InputAddress = settings[4].ToString();
            OutputAddress = settings[5].ToString();
        }

        private static uint toUInt32(string value)
        {
            uint result;
            // TryParse rejects empty text, a sign, non-digits and values above 4294967295.
            if (!uint.TryParse(value, out result))
                throw new InvalidCastException("cannot convert to uint32: " + value);
            return result;
        }

        /// <summary>
        /// Every single setting passes through here in the same order: store, write to the project,
        /// then notify.
        /// </summary>
        private void writeDeviceConfig(IDeviceConfigData data, uint value, string propertyName)
        {
            data.DataValue = value;
            _Prj.Update(data);
            OnEventPropertyChanged(propertyName);
        }

        /// <summary>
        /// Writes the new base address and moves the register addresses of all ports with it; the
        /// enabled ports show their new address as name extension. One update holds all of it.
        /// </summary>
        private void writeBaseAddress(IDeviceConfigData baseData, uint value, List<KeyValuePair<iPassivePort, IDeviceConfigData[]>> sortedPorts)
        {
            // Every register port is moved, enabled or not; only the enabled ones get a new name
            // extension.
            baseData.DataValue = value;
            var updated = new List<iDataItem> { baseData };
            foreach (var p in sortedPorts)
            {
                IDeviceConfigData register = p.Value.Single(cE => cE.DataIndex == 10);
                register.DataValue = registerAddress(value, p.Key);
                updated.Add(register);
                if (p.Key.Enable)
                {
                    p.Key.NameExtension = register.DataValue.ToString();
                    updated.Add(p.Key);
                }
            }
            _Prj.Update(updated.ToArray());
        }

        private static uint highestRegister(IDeviceConfigData baseData, List<KeyValuePair<iPassivePort, IDeviceConfigData[]>> sortedPorts)
        {
            // With base 5004 and enabled ports at addresses 0 and 1, the registers are 5004 and
            // 5006, so the highest is 5006, which is within 65534.
            uint highest = baseData.DataValue;
            foreach (var p in sortedPorts.Where(p => p.Key.Enable))
                highest = Math.Max(highest, p.Value.Single(cE => cE.DataIndex == 10).DataValue);
            return highest;
        }

        private bool confirmDeleteUsedActivePorts()
        {
            // Only Yes confirms; any other result cancels the switch.
            return _DialogService.ShowMessageBox(Messages.Global.Get("Cyvofen_Id_Gui_Warning_UsedActivePortWillBeDeleted_Text"),
                Messages.Global.Get("Cyvofen_Id_Gui_Warning_UsedActivePortWillBeDeleted_Header"), MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes;
        }

        private void OnEventPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region IDataErrorInfo
        public string Error { get { return string.Empty; } }

        /// <summary>
        /// Each check reads the stored value. For example, a bus address of 0 gives "invalid bus
        /// address", while 1 to 247 give an empty string.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                switch (columnName)
                {
                    case "BusAddress":
                        return _BusAddressData.DataValue < BusAddressMin || _BusAddressData.DataValue > BusAddressMax ? "invalid bus address" : string.Empty;
                    case "BLxT_ProgrammingTime":
                        // A programming time is valid from 600 to 2000 inclusive; the default of
                        // 800 is within that range.
                        return _BLxT_ProgrammingTimeData.DataValue < BLxT_ProgrammingTimeMin || _BLxT_ProgrammingTimeData.DataValue > BLxT_ProgrammingTimeMax ? "invalid programming time" : string.Empty;
                    case "InputAddress":
                        return IsInputBaseValueValid ? string.Empty : "invalid input address";
                    case "OutputAddress":
                        return IsOutputBaseValueValid ? string.Empty : "invalid output address";
                    case "SystemErrorAddress":
                        return IsSystemErrorAddressValid ? string.Empty : "invalid system error address";
                    default:
                        return string.Empty;
                }
            }
        }
        #endregion
    }
}
