/*
 * Turns the configuration items stored for one Modbus ASCII passive device and its ports into four
 * init data byte blocks and one slot transfer module, and holds an NUnit fixture that checks those
 * bytes. Generate sets the order of work. prepareConfigData sorts the items into input, output and
 * special port maps plus a device list. configDataValid and checkActiveUsageOfPorts then collect
 * build errors, and only an error-free run calls the block builders, which append to the shared
 * initData list. Missing items or impossible port combinations throw InvalidOperationException.
 * Range and usage problems come back as build errors with initData set to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Binary;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Build.Errors;
using Cyvofen.Fmsc.Modules;
using Cyvofen.Fmsc.Modules.InitData;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Fmsc.Devices;
using NUnit.Framework;
using System.Globalization;
using Cyvofen.Fmsc.Projects.Data.Items;
using ProjectInterfaces = Cyvofen.Core.Interfaces.ProjectInterfaces;


namespace Cyvofen.Fmsc.Devices.InitData.Generators
{
    /// <summary>
    /// This class generates the init data for Modbus ASCII
    /// 
    /// Filter/Search criteria: -
    /// </summary>
    /// <remarks>
    ///  DESCRIPTION:
    /// 
    ///  This class generates the initialization data required
    ///  to parametrice a Modbus ASCII device.
    /// 
    ///  - Unique device identifier (Uid) 
    ///  - Slot data to transfer by the module. The slot data defines the translation
    ///    between input and output address in the device and the slot register address
    ///    on the bus.
    ///  - Bus configuration is e.g. bus address (normaly required for an passive device)
    ///  - BLxT configuration
    /// 
    /// Issue/Error numbers: FMSC0201
    /// 
    /// PRECONDITIONS:
    /// 
    ///  PARAMETRIZATION/EXTENSIONS: -
    /// </remarks>
    public class InitDataGeneratorModbusAscii : IInitDataGenerator
    {
        #region constants
        /// <summary>
        /// Compared with the profile item (data index 0x06) in createModBusAsciiConfigBlock. A
        /// stored value equal to 1000 becomes byte 0x01 in the bus config block, and any other
        /// value, such as the fixture's default 0, becomes 0x00. Tests assign this constant to the
        /// profile item to get the 0x01 byte.
        /// </summary>
        public const uint FpscProfile = 1000u;

        #region min / max values
        // the min/max values defined here are used for range checking on GHI building
        // in the GUI the min/max of the xsd are relevant
        private readonly uint  BusAddressMin = 1;
        /// <summary>
        /// Together with BusAddressMin this gives the inclusive range 1..247 for the device's bus
        /// address item (data index 0x01). configDataValid reports BusaddressInvalid for 0 and for
        /// 248, the two edge values the tests use.
        /// </summary>
        private readonly uint  BusAddressMax = 247; // NOTE in modbusascii device spec this is set to 999 !?

        /// <summary>
        /// Never assigned, so it keeps the uint default 0. The lower bound of every input check
        /// then admits any value, and only InputAddressMax can reject one.
        /// </summary>
        private readonly uint InputAddressMin;
        /// <summary>
        /// With this cap the second register reserved for an accepted address n, n+1, is at most
        /// 65535. Every accepted slot address therefore fits the Convert.ToUInt16 used when the bus
        /// config block is written.
        /// </summary>
        private readonly uint InputAddressMax = 65534;

        /// <summary>
        /// Like InputAddressMin, left at 0, so output and BLxT slot register addresses are bounded
        /// only by OutputAddressMax = 65534.
        /// </summary>
        private readonly uint OutputAddressMin;
        private readonly uint OutputAddressMax = 65534;

        /// <summary>
        /// Inclusive range 300..2000 for the BLxT programming time item (data index 0x07). The
        /// tests reject 299 and 2001, and any accepted value fits the ushort that
        /// createBLxTConfigBlock writes.
        /// </summary>
        private readonly uint BLxT_ProgrammingTimeMin = 300;
        private readonly uint BLxT_ProgrammingTimeMax = 2000;
        #endregion
        #endregion


        /// <summary>
        /// Hardware Device ID definition: FMC
        /// </summary>
        public byte DeviceType
        {
            // Casts the DeviceId enum member to a byte. Test_HardwareId compares the two values as
            // ints.
            get { return (byte)DeviceId.FMC_ModbusAscii; }
        }

        // this array must be kept sorted in decending order!
        public string[] IdsToLower
        {
            // A new single-entry array is built on each get, so changing a returned array cannot
            // change what Generate checks against.
            get
            {
                // Generate compares this entry with the device Id lowercased under the invariant
                // culture. An Id that differs only in letter case, such as the fixture's
                // mixed-case default, is therefore accepted.
                return new string[]{"cyvofen_id_dev_fmxc_modbusascii"};
            }
        }

        /// <summary>
        /// The GHI File contains a slot stransfer modul
        /// </summary>
        /// <param name="passiveDevice"></param>
        /// <param name="busAddress"></param>
        /// <param name="buildErrorList">Build Errors list if errors are present.</param> 
        /// <param name="initData">Generated Data for given device.</param>
        public void Generate(iPassiveDevice passiveDevice, int busAddress, out BuildErrorList buildErrorList, out List<IInitDataBlock> initData, out List<IModul> additionalModules)
        {
            // All three out values are created before any check. The early return after
            // prepareConfigData then still hands back a non-null error list and module list. On
            // success createSlotTransferBlock replaces additionalModules with its own one-module
            // list.
            additionalModules = new List<IModul>();

           buildErrorList = new BuildErrorList();
            initData = new List<IInitDataBlock>();

            
            // A null device throws ArgumentNullException naming passiveDevice before any project
            // access, which Test_Generate_ParameterNull asserts.
            if (passiveDevice == null)
            {
                throw new ArgumentNullException("passiveDevice");
            }

            // Only the Id listed by IdsToLower is handled. Any other device throws
            // InvalidOperationException instead of producing build errors, and no config data is
            // read first.
            if (!IdsToLower.Contains(passiveDevice.Id.ToLower(CultureInfo.InvariantCulture)))
                throw new InvalidOperationException("Modbus ASCII generator: Device with id: " + passiveDevice.Id + " not supported");

            // Filled by prepareConfigData. iPorts holds Boolean source ports and oPorts Boolean
            // sink ports. specPorts holds the BLVT and BLVTREADBACK ports and every non-Boolean
            // port. Each entry is keyed by passive port and holds that port's config items.
            Dictionary<iPassivePort, IDeviceConfigData[]> iPorts, oPorts, specPorts;
            List<IDeviceConfigData> devConf;

            // read config data from all ports and the device itself
            prepareConfigData(passiveDevice, out iPorts, out oPorts, out specPorts, out devConf, buildErrorList);

            // if this happens no user input is required, errors are build or data read exceptions
            if (buildErrorList.Count != 0)
            {
                // prepareConfigData adds only the NoDataFound error, raised when neither the
                // device nor any port has items. Returning here keeps the later stages away from
                // empty maps, where their Single lookups for the BLVT ports would throw.
                initData = null;
                return;
            }
            
            // user input errors
            BuildErrorList configErrorList = null;
            // Reports range and slot-address overlap problems. Errors here do not stop the
            // active-usage check below, so one run can report both kinds together.
            configDataValid(passiveDevice, devConf, iPorts, oPorts, out configErrorList);

            if (configErrorList != null && configErrorList.Count > 0)
            {
                // initData is nulled but processing continues. Blocks are only built further down
                // when the combined error list is empty.
                initData = null;
                buildErrorList.AddRange(configErrorList);
            }

            // checks ports for active usage in case a port is forced used
            BuildErrorList activeUsageErrorList = null;
            // Compares the enable state of the BLVT and BLVTREADBACK ports with their active port
            // bindings. This can throw for combinations the configuration should not contain, such
            // as only one of the two ports enabled.
            checkActiveUsageOfPorts(passiveDevice, devConf, iPorts, oPorts, specPorts, out activeUsageErrorList);

            if (activeUsageErrorList != null && activeUsageErrorList.Count > 0)
            {
                initData = null;
                buildErrorList.AddRange(activeUsageErrorList);
            }
            
            // These calls fix the block order in initData: UID (0x0d), slot config (0x0e), bus
            // config (0x0f), BLxT config (0x10). The tests assert four blocks with the UID block
            // at index 0.
            if (buildErrorList.Count == 0)
            {
                createDeviceUidBlock(passiveDevice, initData, busAddress);

                // we cannot handle the error here, should they ever happen something has gone really wrong
                createSlotTransferBlock(passiveDevice.Project, busAddress, devConf, iPorts, oPorts, specPorts, initData, out additionalModules);

                // Writes one entry per enabled output and input port with its slot register
                // address, plus the device's 0x0b item. configDataValid has limited these
                // addresses to at most 65534 before this runs.
                createModBusAsciiConfigBlock(passiveDevice.Project, devConf, iPorts, oPorts, initData, busAddress);

                // The flag byte in this block depends on the Enable state of the O1 port, not on
                // the BLVT ports.
                createBLxTConfigBlock(devConf, specPorts, initData, busAddress);
            }

            return;


        }

        #region data generation
        /// <summary>
        /// prepare/fetch data from ghi and throw exceptions if not found
        /// </summary>
        /// <param name="pDev">the device to generate init data for</param>
        /// <param name="inputPorts">returns a dictionary with all port config found for input ports</param>
        /// <param name="outputPorts">returns a dictionary with all port config found for output ports</param>
        /// <param name="specialPorts">returns a dictionary with all port config found for special ports</param>
        /// <param name="deviceConfig">returns an array with all device config data</param>
        /// <param name="buildErrorList">gets data from ghi read operations</param>
        private void prepareConfigData(iPassiveDevice pDev, 
            out Dictionary<iPassivePort, IDeviceConfigData[]> inputPorts, 
            out Dictionary<iPassivePort, IDeviceConfigData[]> outputPorts, 
            out Dictionary<iPassivePort, IDeviceConfigData[]> specialPorts, 
            out List<IDeviceConfigData> deviceConfig,
            List<IBuildError> buildErrorList)
        {
            // All four outputs start empty. When there is no port data they stay empty, and
            // callers only use them after the error list has been checked.
            inputPorts = new Dictionary<iPassivePort, IDeviceConfigData[]>();
            outputPorts = new Dictionary<iPassivePort, IDeviceConfigData[]>();
            specialPorts = new Dictionary<iPassivePort, IDeviceConfigData[]>();
            deviceConfig = new List<IDeviceConfigData>();

            #region get device config data
            // Becomes true only when the device-level items include all seven required data
            // indexes. A present but partial set throws instead, and an empty set leaves this
            // false.
            bool deviceDataFound = false;
            // Device items are found through the device's own table name and index. A null or
            // empty result means the device has no stored configuration at all.
            IDeviceConfigData[] data = pDev.Project.GetCore.DeviceConfigData.ByBinding(pDev.TableName, pDev.Index);
            if(data != null && data.Count() != 0)
            {
                // Bit mask of required indexes seen: 0x01 → bit 0, 0x04 → bit 1, 0x05 → bit 2,
                // 0x06 → bit 3, 0x07 → bit 4, 0x08 → bit 5, 0x0b → bit 6. With all seven present
                // the mask is 0x7f. If 0x04 is missing it is 0x7d and the throw below fires. A
                // repeated index sets the same bit again, and other indexes such as 0x02 leave the
                // mask unchanged.
                short check = 0x00;
                // ports may not be completely configured, so check is required
                foreach (IDeviceConfigData item in data)
                {
                    if(item.DataIndex == 0x01)
                        check |= 0x1;

                    if(item.DataIndex == 0x04)
                        check |= 0x2;

                    if (item.DataIndex == 0x05)
                        check |= 0x4;

                    if (item.DataIndex == 0x06)
                        check |= 0x8;

                    if (item.DataIndex == 0x07)
                        check |= 0x10;

                    if (item.DataIndex == 0x08)
                        check |= 0x20;

                    if (item.DataIndex == 0x0b)
                        check |= 0x40;
                }

                // Any incomplete set throws rather than producing a build error.
                // Test_Generate_ConfigIncomplete removes required items one after another and
                // expects this message each time.
                if (check == 0x7f)
                    deviceDataFound = true;
                else
                {
                    throw new InvalidOperationException("InitDataGeneratorModbusAscii: not all device config elements found: " + pDev.Id);
                }
                
               
            }
            #endregion

            if (deviceDataFound)
            {
                // The whole device list is kept, including items outside the seven checked
                // indexes. configDataValid also switches on 0x02 and 0x03 if they are present.
                deviceConfig.AddRange(data);
            }

            #region get port config data
            // The base device supplies the port list that drives classification below. A device
            // without an IBaseDevice base object throws here.
            IBaseDevice bDev = pDev.GetBase() as IBaseDevice;
            if(bDev == null)
                throw new InvalidOperationException("no base object for: " + pDev.Id);

            Dictionary<iPassivePort, IDeviceConfigData[]> configData = new Dictionary<iPassivePort, IDeviceConfigData[]>();

            // Counts passive ports that have config items. Each one matched to a base port below
            // decrements it, so a remainder other than zero means base ports and passive ports
            // with items did not pair up one to one.
            int foundActivePortConfig = 0;
            bool anyData = false;
            // Passive ports are found through their binding to the device's table and index. Ports
            // without items never enter configData.
            foreach(iPassivePort pPort in pDev.Project.GetCore.PassivePort.ByBinding(pDev.TableName, pDev.Index))
            {
                data = pDev.Project.GetCore.DeviceConfigData.ByBinding(pPort.TableName, pPort.Index);
                if (data != null && data.Length != 0)
                {
                    foundActivePortConfig++;
                    anyData = true;
                    configData.Add(pPort, data);
                }  
            }

            // Classification only runs when some port has items. Otherwise the three maps stay
            // empty and the consistency check after this region decides the outcome.
            if (anyData)
            {
                foreach (iBasePort bPort in bDev.Ports)
                {
                    // Single needs exactly one passive port with items whose Id matches the base
                    // port, ignoring case. A base port whose passive counterpart has no items, or
                    // that has two such counterparts, makes LINQ throw InvalidOperationException.
                    KeyValuePair<iPassivePort, IDeviceConfigData[]> kV = configData.Single(p => p.Key.Id.Equals(bPort.Id, StringComparison.InvariantCultureIgnoreCase));

                    // outputs have priority setting and allocate more than one slot bit => 2 elements expected for them
                    iBaseConnector connector = (iBaseConnector)bPort.Connectors[0];
                    // Only the first connector is inspected. Boolean connectors, apart from the
                    // BLVT and BLVTREADBACK ports, are slot ports and must carry two items; in the
                    // fixture these are a 0x0a slot address and a 0x09 priority. All other ports,
                    // including those two BLxT ports and non-Boolean ones such as O1, go to
                    // specialPorts with exactly one item.
                    bool isOutput = connector.DataType == BaseConnectorDataType.Boolean 
                        && !bPort.Id.Equals("Cyvofen_Id_Dev_FMxC_ModbusAscii-BLVT", StringComparison.InvariantCultureIgnoreCase)
                        && !bPort.Id.Equals("Cyvofen_Id_Dev_FMxC_ModbusAscii-BLVTREADBACK", StringComparison.InvariantCultureIgnoreCase);
                    int expectedDataItemCount = isOutput ? 2 : 1;

                    IDeviceConfigData[] xd = kV.Value;
                    if(xd != null && xd.Count() != 0)
                    {   
                        // A wrong item count throws rather than producing a build error. For
                        // example, a Boolean source port carrying only its slot address item fails
                        // here.
                        if(xd.Count() != expectedDataItemCount)
                            throw new InvalidOperationException("InitDataGeneratorModbusAscii: not all port config elements found: " + kV.Key.Id);

                        if (isOutput)
                        {
                            // Sink direction (Senke) sends the port to outputPorts. Every other
                            // direction, such as source (Quelle) in the fixture, sends it to
                            // inputPorts.
                            bool directionOutput = connector.DataDirection == BaseConnectorDataDirection.Senke;

                            if (directionOutput)
                            {
                                outputPorts.Add(kV.Key, kV.Value);
                            }
                            else
                            {
                                inputPorts.Add(kV.Key, kV.Value);
                            }
                        }
                        else
                        {
                            specialPorts.Add(kV.Key, kV.Value);
                        }

                        // Each matched port cancels one count from the collection loop above.
                        foundActivePortConfig--;
                    }  
                }

                // Example: three passive ports with items but only two matching base ports leave
                // 1, and the method throws.
                if (foundActivePortConfig != 0)
                {
                    throw new InvalidOperationException("InitDataGeneratorModbusAscii: invalid port config data: " + pDev.Id);
                }
            }

            #endregion

            // Device items and port items must come together, and one without the other throws.
            // Because the device check either set deviceDataFound or threw, this covers a complete
            // device with no port items, and port items on a device that has none.
            if((deviceDataFound && !anyData) ||  (!deviceDataFound && anyData != false))
            {
                throw new InvalidOperationException("Modbus ASCII generator: Device with id: " + pDev.Id + " config data not complete");
            }

            
            // Only the fully empty case becomes a build error instead of an exception. Generate
            // then returns with initData null, which Test_Generate_NoConfig checks.
            if(!anyData && !deviceDataFound)
            {
                buildErrorList.Add(new BuildError(pDev.Id, "Cyvofen_Id_BuildError_InitDataGenerator_NoDataFound", pDev.TableName, pDev.Index, pDev.Project));
            }
            
        }

        /// <summary>
        /// Create unique device id for attached hardware - DataID 13
        /// </summary>
        /// <param name="passiveDevice"></param>         
        /// <param name="initData">List of new initialisation data</param>
        /// <param name="busAddress">The bus address used to access data block in device</param>
        private void createDeviceUidBlock(iPassiveDevice passiveDevice, List<IInitDataBlock> initData, int busAddress)
        {
            // Direct cast, so a base object that is not an IBaseDevice would throw
            // InvalidCastException here. Generate only reaches this after prepareConfigData has
            // passed its own check on the same base object.
            IBaseDevice baseObj = (IBaseDevice)passiveDevice.GetBase();
            IInitDataBlock initBlock = new InitDataBlock();
            initBlock.DeviceBusAddress = busAddress;
            initBlock.DataID = (byte)InitDataId.DeviceUid;

            // BitConverter writes the uint DeviceUniqueId as four bytes in the machine's byte
            // order. On little-endian hardware the fixture's UID 11 becomes {11, 0, 0, 0}, the
            // array the tests compare against.
            byte[] initdata = BitConverter.GetBytes(baseObj.UsbActions.DeviceUniqueId);
            initBlock.Data = initdata;
            initData.Add(initBlock);

        }

        /// <summary>
        /// Create Modul and DataID 14
        /// </summary>
        /// <param name="prj">active project; Needed for getting base objects bound to</param>
        /// <param name="busAddress"></param>
        /// <param name="devConf"></param>
        /// <param name="iPorts"></param>
        /// <param name="oPorts"></param>
        /// <param name="specialPorts"></param>
        /// <param name="initData"></param>
        /// <param name="additionalModules"></param>
        private void createSlotTransferBlock(ProjectInterfaces.IProjectCore prj, int busAddress, List<IDeviceConfigData> devConf, 
            Dictionary<iPassivePort, IDeviceConfigData[]> iPorts, Dictionary<iPassivePort, IDeviceConfigData[]> oPorts, 
            Dictionary<iPassivePort, IDeviceConfigData[]> specialPorts, 
            List<IInitDataBlock> initData, out List<IModul> additionalModules)
        {
            // Replaces the out list, so the one created in Generate is dropped and callers receive
            // exactly this list with its single module.
            additionalModules = new List<IModul>();

            IInitDataBlock initBlock = new InitDataBlock();
            initBlock.DeviceBusAddress = busAddress;
            initBlock.DataID = (byte)InitDataId.SlotConfig;

            // data becomes the slot config init block for the input side, and transferData becomes
            // the slot transfer module payload for the output side. Both use the same layout: a
            // 2-byte count in machine byte order, then one byte per connector address in ascending
            // order.
            List<byte> data = new List<byte>();
            List<byte> transferData = new List<byte>();

            // mdi 
            List<uint> transferAddresses = new List<uint>();

            // Only enabled input ports contribute, each through its first connector's address. A
            // disabled port keeps its map entry but adds no byte.
            foreach(KeyValuePair<iPassivePort, IDeviceConfigData[]> kV in iPorts)
            {
                if(kV.Key.Enable)
                {
                    // If Find returned null, the next line would throw NullReferenceException.
                    iBasePort bPort = prj.BaseObjectProvider.Find(kV.Key.Id) as iBasePort;
                    iBaseConnector bConnector = bPort.Connectors[0];
                    transferAddresses.Add(bConnector.Address);
                }
            }

            // BLVTREADBACK joins the input-side list when enabled. Single throws if specialPorts
            // lacks that port, so a device without it cannot be generated.
            KeyValuePair<iPassivePort, IDeviceConfigData[]> specRegPort = specialPorts.Single(p => p.Key.Id.Equals("Cyvofen_Id_Dev_FMxC_ModbusAscii-BLVTREADBACK", StringComparison.InvariantCultureIgnoreCase));
            
            if(specRegPort.Key.Enable)
            {
                iBasePort bPort = prj.BaseObjectProvider.Find(specRegPort.Key.Id) as iBasePort;
                iBaseConnector bConnector = bPort.Connectors[0];
                transferAddresses.Add(bConnector.Address);
            }

            // mdi and mdo may be mixed ats slot register can hold both data types
            data.AddRange(BitConverter.GetBytes(Convert.ToUInt16(transferAddresses.Count)));

            // mdi 
            transferAddresses.Sort();
            // Sorting after the count is written does not change the count. Convert.ToByte throws
            // OverflowException for any address above 255. Example from the fixture: inputs at 1,
            // 16 and 12 plus the readback port at 29 give {4, 0, 1, 12, 16, 29}.
            foreach (uint item in transferAddresses)
            {
                data.Add(Convert.ToByte(item));
            }

            // The slot config block is added to initData before the output side is gathered, so it
            // comes directly after the UID block.
            initBlock.Data = data.ToArray();
            initData.Add(initBlock);

            // mdi + mdo
            transferAddresses.Clear();
            // The cleared list is reused for enabled output ports, again by first-connector
            // address.
            foreach (KeyValuePair<iPassivePort, IDeviceConfigData[]> kV in oPorts)
            {
                if (kV.Key.Enable)
                {
                    iBasePort bPort = prj.BaseObjectProvider.Find(kV.Key.Id) as iBasePort;
                    iBaseConnector bConnector = bPort.Connectors[0];
                    transferAddresses.Add(bConnector.Address);
                }
            }

            // An enabled BLVT port adds its connector address. O1 is only considered when BLVT is
            // disabled, so the two never both appear in the payload.
            KeyValuePair<iPassivePort, IDeviceConfigData[]> blxtPort = specialPorts.Single(p => p.Key.Id.Equals("Cyvofen_Id_Dev_FMxC_ModbusAscii-BLVT", StringComparison.InvariantCultureIgnoreCase));

            if(blxtPort.Key.Enable)
            {
                iBasePort bPort = prj.BaseObjectProvider.Find(blxtPort.Key.Id) as iBasePort;
                iBaseConnector bConnector = bPort.Connectors[0];
                transferAddresses.Add(bConnector.Address);
            }
            else
            {
                // may be active for forced binary output
                KeyValuePair<iPassivePort, IDeviceConfigData[]> o1 = specialPorts.Single(p => p.Key.Id.Equals("Cyvofen_Id_Dev_FMxC_ModbusAscii-O1", StringComparison.InvariantCultureIgnoreCase));

                if (o1.Key.Enable)
                {
                    // O1 counts only when it is enabled and at least one active port is bound to
                    // it. An enabled but unbound O1 leaves the list unchanged, which the fixture's
                    // third scenario checks with payload {0, 0}.
                    List<iActivePort> aPorts = prj.GetCore.ActivePort.ByBinding(o1.Key.TableName, o1.Key.Index);

                    if (aPorts != null && aPorts.Count != 0)
                    {
                        iBasePort bPort = prj.BaseObjectProvider.Find(o1.Key.Id) as iBasePort;
                        iBaseConnector bConnector = bPort.Connectors[0];
                        // O1's address is divided by 4 using integer division. Example from the
                        // fixture: connector address 116 gives 29, and 117 would also give 29.
                        transferAddresses.Add(bConnector.Address/4);
                    }
                }
            }

            // Example: enabled outputs 10, 15, 16 and 17 plus BLVT at 29 give {5, 0, 10, 15, 16,
            // 17, 29}. With nothing enabled and no O1 binding the payload is {0, 0}.
            transferData.AddRange(BitConverter.GetBytes(Convert.ToUInt16(transferAddresses.Count)));
            transferAddresses.Sort();
            foreach (uint item in transferAddresses)
            {
                transferData.Add(Convert.ToByte(item));
            }

            // for code reuse a slot transfer module is created used to generate the module list 
            SlotTransferModule slotMod = new SlotTransferModule(busAddress, transferData.ToArray());

            // The module is built from the bus address and this payload. The tests expect its
            // binary data to equal the payload followed by the module number and a CRC, as
            // BinaryData builds them, with PageAlign false.
            additionalModules.Add(slotMod);
        }

        
        /// <summary>
        /// Builds the bus config block (0x0f). Byte layout: item 0x08, profile flag, item 0x01,
        /// item 0x04, item 0x05, output count N, N entries of (address byte, 2-byte slot address),
        /// input count M, then M such entries. The output table always includes a 255 entry
        /// carrying device item 0x0b, so N is at least 1.
        /// </summary>
        private void createModBusAsciiConfigBlock(ProjectInterfaces.IProjectCore prj, 
            List<IDeviceConfigData> deviceConfig, 
            Dictionary<iPassivePort, IDeviceConfigData[]> iPorts, Dictionary<iPassivePort, IDeviceConfigData[]> oPorts,
            List<IInitDataBlock> initData, int busAddress)
        {

            IInitDataBlock initBlock = new InitDataBlock();
            initBlock.DeviceBusAddress = busAddress;
            initBlock.DataID = (byte)InitDataId.BusConfig;

            List<byte> data = new List<byte>();

            // get config data from config list
            IDeviceConfigData bAItem = deviceConfig.First(p => p.DataIndex.Equals(0x08));
            // Items 0x08, 0x04 and 0x05 get no range check in configDataValid, so their stored
            // values reach these byte casts as they are. First takes the earliest matching item if
            // there are duplicates.
            data.Add((byte)bAItem.DataValue);

            IDeviceConfigData profileItem = deviceConfig.First(p => p.DataIndex.Equals(0x06));
            // Example: profile 1000 writes 0x01, and the fixture's default 0 writes 0x00.
            data.Add(profileItem.DataValue == FpscProfile ? (byte)0x01 : (byte)0x00);

            IDeviceConfigData busAddressItem = deviceConfig.First(p => p.DataIndex.Equals(0x01));
            // configDataValid has already limited the bus address to 1..247, so it fits the byte.
            data.Add((byte)busAddressItem.DataValue);

            IDeviceConfigData baudrateItem = deviceConfig.First(p => p.DataIndex.Equals(0x04));
            data.Add((byte)baudrateItem.DataValue);

            IDeviceConfigData combItem = deviceConfig.First(p => p.DataIndex.Equals(0x05));
            data.Add((byte)combItem.DataValue);

            // addresses of MDO and MDI0

            // this dictionary mdis/mdos in array offset and their address 
            Dictionary<byte, ushort> portData = new Dictionary<byte, ushort>();


            // Entries are keyed by connector address converted to a byte. Dictionary.Add throws
            // ArgumentException if two enabled ports share an address byte, and Convert.ToByte
            // throws OverflowException above 255.
            foreach(KeyValuePair<iPassivePort, IDeviceConfigData[]> kV in oPorts)
            {
                if(kV.Key.Enable)
                {
                    iBasePort bPort = prj.BaseObjectProvider.Find(kV.Key.Id) as iBasePort;
                    iBaseConnector bConnector = bPort.Connectors[0];

                    // get slot reg address
                    uint outputSlotRegAddr = kV.Value.Single(c => c.DataIndex == 0x0a).DataValue;

                    // Only the 0x0a item is read, and the port's other item is ignored. Example:
                    // an output at connector 10 with slot address 219 adds key 10 → 219, written
                    // as 10, 219, 0 on little-endian hardware.
                    portData.Add(Convert.ToByte(bConnector.Address), Convert.ToUInt16(outputSlotRegAddr));
                }
            }

            // blxt is no mdo

            // mdi0 and its slot register address

            {
                // Device item 0x0b is stored under key 255 in the output table next to the ports.
                // A port at connector address 255 would collide with it and make Add throw.
                uint slotRegAddress = deviceConfig.Single(c => c.DataIndex == 0x0b).DataValue;
                portData.Add(255, Convert.ToUInt16(slotRegAddress));

                // A single count byte. With four enabled outputs plus the 255 entry this is 5, and
                // with no outputs enabled it is 1.
                data.Add(Convert.ToByte(portData.Count));

                // Entries are written in dictionary enumeration order. The tests expect them in
                // the order they were added, which follows the base port order used to fill
                // oPorts.
                foreach (KeyValuePair<byte, ushort> item in portData)
                {
                    data.Add(item.Key);
                    data.AddRange(BitConverter.GetBytes(item.Value));
                }


                // clear the dictionary for use by mdi
                portData.Clear();
                // The input table reuses the emptied dictionary and gets no 255 entry. With no
                // enabled inputs the block ends with a single 0 count byte.
                foreach (KeyValuePair<iPassivePort, IDeviceConfigData[]> kV in iPorts)
                {
                    if (kV.Key.Enable)
                    {
                        iBasePort bPort = prj.BaseObjectProvider.Find(kV.Key.Id) as iBasePort;
                        iBaseConnector bConnector = bPort.Connectors[0];

                        // get slot reg address
                        uint slotRegAddress2 = kV.Value.Single(c => c.DataIndex == 0x0a).DataValue;

                        // Example: an input at connector 12 with slot address 123 writes 12, 123,
                        // 0.
                        portData.Add(Convert.ToByte(bConnector.Address), Convert.ToUInt16(slotRegAddress2));
                    }
                }

                data.Add(Convert.ToByte(portData.Count));

                foreach (KeyValuePair<byte, ushort> item in portData)
                {
                    data.Add(item.Key);
                    data.AddRange(BitConverter.GetBytes(item.Value));
                }

                // Full example from the fixture: settings {1, 0, 201, 6, 1}, output count 5 with
                // 10/219, 15/229, 16/231, 17/233 and 255/0, then input count 3 with 1/101, 12/123
                // and 16/131.
                initBlock.Data = data.ToArray();
                initData.Add(initBlock);
            }
        }

        /// <summary>
        /// Builds the five-byte BLxT config block (0x10). It holds a flag byte, the fixed value 200
        /// as two bytes, and the programming time item 0x07 as two bytes, both in machine byte
        /// order.
        /// </summary>
        private void createBLxTConfigBlock(List<IDeviceConfigData> deviceConfig, Dictionary<iPassivePort, IDeviceConfigData[]> specialPorts, List<IInitDataBlock> initData, int busAddress)
        {
            IInitDataBlock initBlock = new InitDataBlock();
            initBlock.DeviceBusAddress = busAddress;
            initBlock.DataID = (byte)InitDataId.BLxT_Config;

            List<byte> data = new List<byte>();

            // The flag is 1 when the O1 port is disabled and 0 when it is enabled, whatever the
            // state of the BLVT ports. Single throws if O1 is missing from specialPorts.
            bool blxtConnected = !specialPorts.Single(kV => kV.Key.Id.Equals("Cyvofen_Id_Dev_FMxC_ModbusAscii-O1", StringComparison.InvariantCultureIgnoreCase)).Key.Enable;

            if (blxtConnected)
            {
                data.Add(0x01);
            }
            else
            {
                data.Add(0x00);
            }

            // 200 param; not used on our devices
            data.AddRange(BitConverter.GetBytes((ushort)200));

            {
                // Single requires exactly one 0x07 item. configDataValid has kept it within
                // 300..2000, so the ushort cast loses nothing. Example: 1995 is written as 0xCB,
                // 0x07 on little-endian hardware.
                IDeviceConfigData blxtProgTime = deviceConfig.Single(p => p.DataIndex.Equals(0x07));
                data.AddRange(BitConverter.GetBytes((ushort)blxtProgTime.DataValue));

                initBlock.Data = data.ToArray();
                initData.Add(initBlock);
            }
        }

        /// <summary>
        /// Checks blxt port binary output ports if they are active if forced enabled.
        /// </summary>
        /// <param name="pDev"></param>
        /// <param name="devConf"></param>
        /// <param name="iPorts"></param>
        /// <param name="oPorts"></param>
        /// <param name="activeUsageErrorList"></param>
        private void checkActiveUsageOfPorts(iPassiveDevice pDev, List<IDeviceConfigData> devConf, Dictionary<iPassivePort, IDeviceConfigData[]> iPorts, Dictionary<iPassivePort, IDeviceConfigData[]> oPorts, Dictionary<iPassivePort, IDeviceConfigData[]> specialPorts, out BuildErrorList activeUsageErrorList)
        {
            // in case a specific port is enabled the usage as a active port is checked
            KeyValuePair<iPassivePort, IDeviceConfigData[]> blxtWritePort = specialPorts.Single(p => p.Key.Id.Equals("Cyvofen_Id_Dev_FMxC_ModbusAscii-BLVT", StringComparison.InvariantCultureIgnoreCase));
            // Both BLxT ports must be present in specialPorts, otherwise Single throws before any
            // check.
            KeyValuePair<iPassivePort, IDeviceConfigData[]> blxtReadbackPort = specialPorts.Single(p => p.Key.Id.Equals("Cyvofen_Id_Dev_FMxC_ModbusAscii-BLVTREADBACK", StringComparison.InvariantCultureIgnoreCase));

            // Errors added here name the port's own Id, table and index. configDataValid errors
            // name the device instead.
            activeUsageErrorList = new BuildErrorList();
            bool blxtProgrammingEnable = blxtWritePort.Key.Enable;
            bool blxtReadBackEnable = blxtReadbackPort.Key.Enable;

            // An active port bound to the passive port's table and index counts as use. An empty
            // list means the port is enabled but unused.
            List<iActivePort> aPortsBlxtWrite = pDev.Project.GetCore.ActivePort.ByBinding(blxtWritePort.Key.TableName, blxtWritePort.Key.Index);
            List<iActivePort> aPortBlxtReadback = pDev.Project.GetCore.ActivePort.ByBinding(blxtReadbackPort.Key.TableName, blxtReadbackPort.Key.Index);

            // Three cases. Both BLxT ports enabled: check their usage and that O1 is off. Neither
            // enabled: no bindings may exist. Exactly one enabled: throw. The second operand is
            // simply the readback flag being true.
            if (blxtProgrammingEnable && blxtReadBackEnable != false)
            {
                KeyValuePair<iPassivePort, IDeviceConfigData[]> O1Port = specialPorts.Single(p => p.Key.Id.Equals("Cyvofen_Id_Dev_FMxC_ModbusAscii-O1", StringComparison.InvariantCultureIgnoreCase));

                bool o1PortEnable = O1Port.Key.Enable;
                // Both BLxT ports and O1 enabled together throw instead of returning a build
                // error.
                if(o1PortEnable)
                {
                    // this combination should not be possible to configure
                    throw new InvalidOperationException("blxt and o1 active");
                }

                // Each enabled but unbound port adds its own error. Test_Generate_NotAllPortsUsed
                // expects two errors when neither port has a binding.
                if (aPortsBlxtWrite.Count == 0)
                {
                    activeUsageErrorList.Add(new BuildError(blxtWritePort.Key.Id, "Cyvofen_Id_BuildError_InitDataGenerator_ForcedDevicePortNotUsed", blxtWritePort.Key.TableName, blxtWritePort.Key.Index, pDev.Project));
                }

                if (aPortBlxtReadback.Count == 0)
                {
                    activeUsageErrorList.Add(new BuildError(blxtReadbackPort.Key.Id, "Cyvofen_Id_BuildError_InitDataGenerator_ForcedDevicePortNotUsed", blxtReadbackPort.Key.TableName, blxtReadbackPort.Key.Index, pDev.Project));
                    // Returning after the readback error gives the same result as falling through,
                    // since nothing else follows in this branch.
                    return;
                }
            }
            else if (!blxtProgrammingEnable && !blxtReadBackEnable)
            {
                // Bindings on disabled BLxT ports throw rather than being reported as build
                // errors.
                if (aPortsBlxtWrite.Count != 0 || aPortBlxtReadback.Count != 0)
                {
                    // this should not happen
                    throw new InvalidOperationException("blxt not enable but active ports found");
                }
            }
            else
            {
                // Exactly one enabled BLxT port throws. IsInitDataValid does not call this method,
                // so it can return true for such a device.
                throw new InvalidOperationException("only one blxt port active");
            }

        }

        /// <summary>
        /// Checks that all required elements are within a valid range.
        /// </summary>
        /// <param name="iPorts"></param>
        /// <param name="oPorts"></param>
        /// <param name="buildErrorList"></param>
        private void configDataValid(iPassiveDevice pDev, List<IDeviceConfigData> devConf, Dictionary<iPassivePort, IDeviceConfigData[]> iPorts, Dictionary<iPassivePort, IDeviceConfigData[]> oPorts, out BuildErrorList buildErrorList)
        {
            // Collects every problem instead of stopping at the first, so one build can report
            // several kinds of error.
            buildErrorList = new BuildErrorList();

            // this lists is used to do sanity checks on the address data
            List<uint> inputPortAddresses = new List<uint>();
            // Each accepted slot address n reserves n and n+1 in one of these lists. The device
            // loop below runs first, so the 0x0b pair is already reserved when output ports are
            // checked.
            List<uint> outputPortAddresses = new List<uint>();

            // Created once and reused. The Contains checks below keep each of these from being
            // added twice, so a build shows at most one input and one output address error.
            BuildError inputAddressInvalid = new BuildError(pDev.Id, "Cyvofen_Id_BuildError_InitDataGenerator_ModbusASCII_InputAddressInvalid", pDev.TableName, pDev.Index, pDev.Project);
            BuildError outputAddressInvalid = new BuildError(pDev.Id, "Cyvofen_Id_BuildError_InitDataGenerator_ModbusASCII_OutputAddressInvalid", pDev.TableName, pDev.Index, pDev.Project);

            // we are working on DOs not on modules 
            // we want to resulting in an error message for all errors that may occur
            foreach (IDeviceConfigData item in devConf)
            {
                // Only indexes 0x01, 0x02, 0x03, 0x07 and 0x0b are checked. 0x04, 0x05, 0x06 and
                // 0x08 pass on to createModBusAsciiConfigBlock without a range check.
                switch (item.DataIndex)
                {
                    //busaddress
                    case 0x01:
                        // Each bad bus address item adds a new error object. Example: 248 or 0
                        // produces BusaddressInvalid.
                        if (item.DataValue < BusAddressMin || item.DataValue > BusAddressMax)
                        {
                            buildErrorList.Add(new BuildError(pDev.Id, "Cyvofen_Id_BuildError_InitDataGenerator_ModbusASCII_BusaddressInvalid", pDev.TableName, pDev.Index, pDev.Project));
                        }
                        break;

                    // input address
                    case 0x02:
                        // 0x02 is not among the seven indexes prepareConfigData requires, so it is
                        // only range-checked when present.
                        if (item.DataValue < InputAddressMin || item.DataValue > InputAddressMax)
                        {
                            buildErrorList.Add(inputAddressInvalid);
                        }
                        break;

                    //output address
                    case 0x03:
                        if (item.DataValue < OutputAddressMin || item.DataValue > OutputAddressMax)
                        {
                            if (!buildErrorList.Contains(outputAddressInvalid))
                            {
                                buildErrorList.Add(outputAddressInvalid);
                            }
                        }
                        break;

                    // bit pos is of no interest for any mdi/mdo

                    // blxt prog time
                    case 0x07:
                        // Example: 299 and 2001 each add ProgrammingTimeInvalid, while 300 and
                        // 2000 pass.
                        if (item.DataValue < BLxT_ProgrammingTimeMin ||item.DataValue > BLxT_ProgrammingTimeMax)
                        {
                            buildErrorList.Add(new BuildError(pDev.Id, "Cyvofen_Id_BuildError_InitDataGenerator_ModbusASCII_BLxT_ProgrammingTimeInvalid", pDev.TableName, pDev.Index, pDev.Project));
                        }
                        break;

                    //profile is no address

                    // slot register address of bLxT
                    case 0x0b:
                        // A 0x0b value that is already reserved counts as an output overlap.
                        // Otherwise an in-range value reserves n and n+1, so an output port at
                        // n−1, n or n+1 later collides. In the fixture 0x0b is 0, reserving
                        // registers 0 and 1.
                        if (outputPortAddresses.Contains(item.DataValue))
                        {
                            if (!buildErrorList.Contains(outputAddressInvalid))
                            {
                                buildErrorList.Add(outputAddressInvalid);
                            }
                        }
                        else
                        {
                            if (item.DataValue < OutputAddressMin || item.DataValue > OutputAddressMax)
                            {
                                if (!buildErrorList.Contains(outputAddressInvalid))
                                {
                                    buildErrorList.Add(outputAddressInvalid);
                                }
                            }
                            else
                            {
                                outputPortAddresses.Add(item.DataValue);
                                outputPortAddresses.Add(item.DataValue + 1);
                            }
                        }
                        break;
                    default:
                        break;
                        
                }
           
            }

            // address valdation for input port config data
            foreach (KeyValuePair<iPassivePort, IDeviceConfigData[]> kV in iPorts)
            {
                // Disabled ports are skipped even when their addresses are out of range.
                // Test_InvalidSlotRegisterAddress clears its error just by disabling the port.
                if (kV.Key.Enable)
                {
                    // based on prior checks in generate we know that there is only one slot register address config present
                    uint item = kV.Value.Single(c => c.DataIndex == 0x0a).DataValue;

                    // An input overlaps if either of its two registers is already taken, because
                    // each address added reserves n and n+1. Inputs and outputs are kept in
                    // separate lists, so they never collide with each other.
                    if (inputPortAddresses.Contains(item) || inputPortAddresses.Contains(item + 1))
                    {
                        if (!buildErrorList.Contains(inputAddressInvalid))
                        {
                            buildErrorList.Add(inputAddressInvalid);
                        }
                    }
                    else
                    {
                        // Example: 66666 exceeds 65534 and gives InputAddressInvalid. The
                        // fixture's inputs sit at 2i + 99 (101, 103, …), so in-range ones never
                        // overlap.
                        if (item < InputAddressMin || item > InputAddressMax)
                        {
                            if(!buildErrorList.Contains(inputAddressInvalid))
                            {
                                buildErrorList.Add(inputAddressInvalid);
                            }
                        }
                        else
                        {
                            inputPortAddresses.Add(item);
                            inputPortAddresses.Add(item + 1);
                        }
                    }
                }
            }
            
            // address validation for output port config data
            foreach (KeyValuePair<iPassivePort, IDeviceConfigData[]> kV in oPorts)
            {
                // Outputs are checked against the list that already holds the 0x0b pair. With the
                // fixture's 0x0b of 0, an output at 0 or 1 gives OutputAddressInvalid.
                if (kV.Key.Enable)
                {
                    // based on prior checks in generate we know that there is only one slot register address config present
                    uint item = kV.Value.Single(c => c.DataIndex == 0x0a).DataValue;

                    if (outputPortAddresses.Contains(item) || outputPortAddresses.Contains((item+1)))
                    {
                        if (!buildErrorList.Contains(outputAddressInvalid))
                        {
                            buildErrorList.Add(outputAddressInvalid);
                            // On the first overlap for this error, continue skips the range check
                            // and the reservation for this port.
                            continue;
                        }
                    }
                    // Example: 66667 and 66668 exceed 65534 and give OutputAddressInvalid.
                    if (item < OutputAddressMin || item > OutputAddressMax)
                    {
                        if (!buildErrorList.Contains(outputAddressInvalid))
                        {
                            buildErrorList.Add(outputAddressInvalid);
                        }
                    }
                    else
                    {
                        outputPortAddresses.Add(item);
                        outputPortAddresses.Add(item + 1);
                    }
                }
            }
            // if we have errors upcalls will abort for us
        }
        #endregion

        /// <summary>
        /// Returns the device's own items followed by each port's items, in one flat array with no
        /// classification or checks. It reaches ports through pDev.Ports, which passiveDeviceStub
        /// does not support, rather than the binding lookup used by prepareConfigData.
        /// </summary>
        public iDataItem[] GetInitDataOfDevice(iPassiveDevice pDev)
        {
            List<iDataItem> iDatas = new List<iDataItem>();
            IDeviceConfigData[] data = pDev.Project.GetCore.DeviceConfigData.ByBinding(pDev.TableName, pDev.Index);
            if (data != null && data.Length != 0)
            {
                iDatas.AddRange(data);
            }

            foreach ( iPassivePort pPort in pDev.Ports)
            {
                // Each port's items are fetched through that port's own Project and binding.
                data = pPort.Project.GetCore.DeviceConfigData.ByBinding(pPort.TableName, pPort.Index);
                if (data != null && data.Length != 0)
                    iDatas.AddRange(data);
            }

            return iDatas.ToArray();
        }

        /// <summary>
        /// Runs only prepareConfigData and configDataValid, turning any build error or exception
        /// into false. Active-usage checks and block building are skipped, so true here does not
        /// promise that Generate succeeds.
        /// </summary>
        public bool IsInitDataValid(iPassiveDevice passiveDevice)
        {
            try
            {
                BuildErrorList buildErrorList = new BuildErrorList();
                Dictionary<iPassivePort, IDeviceConfigData[]> input, output, special;
                List<IDeviceConfigData> deviceConfig;

                prepareConfigData(passiveDevice, out input, out output, out special, out deviceConfig, buildErrorList);

                if (buildErrorList != null && buildErrorList.Count != 0)
                    return false;
                
                // The out argument replaces the first stage's list, which was already known to be
                // empty at this point.
                configDataValid(passiveDevice, deviceConfig, input, output, out buildErrorList);

                if (buildErrorList != null && buildErrorList.Count > 0)
                    return false;
            }

            catch (Exception)
            {
                // Every exception type maps to false, including the InvalidOperationException
                // thrown for incomplete data.
                return false;
            }

            return true;
        }

        #region test

        /// <summary>
        /// Nested NUnit fixture. SetUp rebuilds a complete device with 29 inputs, 29 outputs and
        /// three special ports before each test, so changes made by one test do not carry into the
        /// next.
        /// </summary>
        [TestFixture]
        public class InitDataGeneratorModbusAscii_Test
        {
            /// <summary>
            /// Kept as fields so tests can change device values in place after SetUp, since the
            /// generator reads the same item objects through the stubs.
            /// </summary>
            passiveDeviceStub Test_PassiveDevice;
            basePortStub Test_BasePort;
            IDeviceConfigData Test_BusAddress, Test_Baudrate, Test_ComMode, Test_UserProfile;
            IDeviceConfigData Test_BLxT_ProgrammingTime, Test_CommunicationPort;
            IDeviceConfigData Test_PortConfig_SlotAddress, Test_PortConfig_SlotPriority;
            IDeviceConfigData Test_SystemErrorAddress;

            [SetUp]
            public void Init()
            {
                Test_PassiveDevice = new passiveDeviceStub();
                Test_BasePort = new basePortStub();

                // The device is bound at table TestTable, index 4. The special ports use the same
                // table with indexes 1 to 3, so their items never match the device's binding.
                Test_PassiveDevice.Index = 4;
                Test_PassiveDevice.DeviceNr = 12;
                Test_PassiveDevice.TableName = "TestTable";
                // UID 11 matches uItem, the value the tests compare with the 0x0d block.
                Test_PassiveDevice.Test_BaseObject.Test_UsbActions.Test_DeviceUniqueId = 11;

                // Each item carries the device's binding, a data index and a value. The indexes 1,
                // 4, 5, 6, 7, 8 and 11 are exactly the seven prepareConfigData requires. Item 11
                // (0x0b) is 0, so slot registers 0 and 1 are reserved in every test.
                Test_BusAddress = new DeviceConfigDataItem(Test_PassiveDevice.Index, Test_PassiveDevice.TableName, 1, 2);
                Test_Baudrate = new DeviceConfigDataItem(Test_PassiveDevice.Index, Test_PassiveDevice.TableName, 4, 3);
                Test_ComMode = new DeviceConfigDataItem(Test_PassiveDevice.Index, Test_PassiveDevice.TableName, 5, 2);
                Test_UserProfile = new DeviceConfigDataItem(Test_PassiveDevice.Index, Test_PassiveDevice.TableName, 6, 0);
                Test_BLxT_ProgrammingTime = new DeviceConfigDataItem(Test_PassiveDevice.Index, Test_PassiveDevice.TableName, 7, 500);
                Test_CommunicationPort = new DeviceConfigDataItem(Test_PassiveDevice.Index, Test_PassiveDevice.TableName, 8, 0);
                Test_SystemErrorAddress = new DeviceConfigDataItem(Test_PassiveDevice.Index, Test_PassiveDevice.TableName, 11, 0);

                Test_PassiveDevice.Test_Project.Test_GetCore.Test_DeviceConfigData.Test_ConfigData.Add(Test_BusAddress);
                Test_PassiveDevice.Test_Project.Test_GetCore.Test_DeviceConfigData.Test_ConfigData.Add(Test_Baudrate);
                Test_PassiveDevice.Test_Project.Test_GetCore.Test_DeviceConfigData.Test_ConfigData.Add(Test_ComMode);
                Test_PassiveDevice.Test_Project.Test_GetCore.Test_DeviceConfigData.Test_ConfigData.Add(Test_UserProfile);
                Test_PassiveDevice.Test_Project.Test_GetCore.Test_DeviceConfigData.Test_ConfigData.Add(Test_BLxT_ProgrammingTime);
                Test_PassiveDevice.Test_Project.Test_GetCore.Test_DeviceConfigData.Test_ConfigData.Add(Test_CommunicationPort);
                Test_PassiveDevice.Test_Project.Test_GetCore.Test_DeviceConfigData.Test_ConfigData.Add(Test_SystemErrorAddress);

                // These lists belong to the stubs. Whatever SetUp puts in them is what the
                // generator's ByBinding and Find calls return later.
                List<iPassivePort> lAllPassivePorts = Test_PassiveDevice.Test_Project.Test_GetCore.Test_PassivePorts.Test_AllPassivePorts;
                List<iActivePort> lAllActivePorts = Test_PassiveDevice.Test_Project.Test_GetCore.Test_ActivePorts.Test_AllActivePorts;

                List<basePortStub> lAllPorts = Test_PassiveDevice.Test_BaseObject.Test_BasePorts;
                // Input i gets slot address 100 + 2i − 1 (101, 103, 105, …). The spacing of two
                // keeps inputs apart under the n/n+1 reservation rule.
                uint iSlotRegAddrCounterIn = 0x01;
                // input ports

                for (int i = 1; i <= 29; i++)
                {
                    passivePortStub pP = new passivePortStub();

                    // id 
                    pP.Test_Id = "Cyvofen_Id_Dev_FMxC_ModbusAscii-MI" + i;
                    // All slot ports start disabled, and each test enables the ones it needs.
                    pP.Enable = false;

                    pP.Index = i + 100;
                    pP.TableName = "TestTableIn";

                    pP.BindIndex = Test_PassiveDevice.Index;
                    pP.BindTableName = Test_PassiveDevice.TableName;

                    // Inputs are inserted at the front, so the passive port list holds them in
                    // reverse. prepareConfigData builds its maps in base port order instead, which
                    // is MI1 to MI29.
                    lAllPassivePorts.Insert(0, pP);

                    Test_PortConfig_SlotAddress = new DeviceConfigDataItem(pP.Index, pP.TableName, 10, iSlotRegAddrCounterIn + 100);
                    iSlotRegAddrCounterIn = iSlotRegAddrCounterIn + 2;

                    // The 0x09 priority item is the second item a Boolean port must carry. The
                    // generator counts it but never reads its value.
                    Test_PortConfig_SlotPriority = new DeviceConfigDataItem(pP.Index, pP.TableName, 9, 1);


                    Test_PassiveDevice.Test_Project.Test_GetCore.Test_DeviceConfigData.Test_ConfigData.Add(Test_PortConfig_SlotAddress);

                    Test_PassiveDevice.Test_Project.Test_GetCore.Test_DeviceConfigData.Test_ConfigData.Add(Test_PortConfig_SlotPriority);

                    basePortStub bPort = new basePortStub();
                    bPort.Id = pP.Test_Id;

                    baseConnectorStub bConn = new baseConnectorStub();
                    // Connector address i, Boolean data type and source direction (Quelle), which
                    // prepareConfigData sorts into the input map.
                    bConn.Address = (uint)i;
                    bConn.DataType = BaseConnectorDataType.Boolean;
                    bConn.DataDirection = BaseConnectorDataDirection.Quelle;
                    bConn.HardwareType = ConnectorHardwareTyp.NO_HARDWARE;
                    bPort.Test_Connectors.Add(bConn);


                    lAllPorts.Add(bPort);
                }

                // output ports
                iSlotRegAddrCounterIn = 0x01;

                for (int i = 1; i <= 29; i++)
                {
                    passivePortStub pP = new passivePortStub();

                    // id 
                    pP.Test_Id = "Cyvofen_Id_Dev_FMxC_ModbusAscii-MO" + i;
                    pP.Enable = false;

                    pP.Index = i + 200;
                    pP.TableName = "TestTableOut";

                    pP.BindIndex = Test_PassiveDevice.Index;
                    pP.BindTableName = Test_PassiveDevice.TableName;

                    // Outputs are appended after the reversed inputs.
                    lAllPassivePorts.Add(pP);

                    // Output i gets slot address 200 + 2i − 1, so MO10 is 219, MO15 is 229 and MO3
                    // is 205.
                    Test_PortConfig_SlotAddress = new DeviceConfigDataItem(pP.Index, pP.TableName, 10, iSlotRegAddrCounterIn + 200);
                    iSlotRegAddrCounterIn = iSlotRegAddrCounterIn + 2;

                    Test_PortConfig_SlotPriority = new DeviceConfigDataItem(pP.Index, pP.TableName, 9, 1);


                    Test_PassiveDevice.Test_Project.Test_GetCore.Test_DeviceConfigData.Test_ConfigData.Add(Test_PortConfig_SlotAddress);

                    Test_PassiveDevice.Test_Project.Test_GetCore.Test_DeviceConfigData.Test_ConfigData.Add(Test_PortConfig_SlotPriority);

                    basePortStub bPort = new basePortStub();
                    bPort.Id = pP.Test_Id;

                    baseConnectorStub bConn = new baseConnectorStub();
                    bConn.Address = (uint)i;
                    bConn.DataType = BaseConnectorDataType.Boolean;
                    // Sink direction (Senke) places these ports in the output map.
                    bConn.DataDirection = BaseConnectorDataDirection.Senke;
                    bConn.HardwareType = ConnectorHardwareTyp.HARDWARE_OUT;
                    bPort.Test_Connectors.Add(bConn);


                    lAllPorts.Add(bPort);
                }

                // blxt write address @ BLVT feedback
                passivePortStub pPSpec = new passivePortStub();
                // BLVT has a Boolean connector but is excluded by its Id from the slot ports. It
                // becomes a special port with a single item and connector address 29.
                pPSpec.Test_Id = "Cyvofen_Id_Dev_FMxC_ModbusAscii-BLVT";
                pPSpec.Enable = false;
                pPSpec.Index = 1;
                pPSpec.TableName = "TestTable";
                pPSpec.BindIndex = Test_PassiveDevice.Index;
                pPSpec.BindTableName = Test_PassiveDevice.TableName;

                lAllPassivePorts.Add(pPSpec);

                Test_PortConfig_SlotPriority = new DeviceConfigDataItem(pPSpec.Index, pPSpec.TableName, 9, 1);
                Test_PassiveDevice.Test_Project.Test_GetCore.Test_DeviceConfigData.Test_ConfigData.Add(Test_PortConfig_SlotPriority);

                basePortStub bPortSpec = new basePortStub();
                bPortSpec.Id = pPSpec.Test_Id;

                baseConnectorStub bConnSpec = new baseConnectorStub();
                // 29 is the byte that appears in the output payload when BLVT is enabled.
                bConnSpec.Address = 29;
                bConnSpec.DataType = BaseConnectorDataType.Boolean;
                bConnSpec.DataDirection = BaseConnectorDataDirection.Senke;
                bConnSpec.HardwareType = ConnectorHardwareTyp.HARDWARE_OUT;
                bPortSpec.Test_Connectors.Add(bConnSpec);

                lAllPorts.Add(bPortSpec);
                
                // blxt readback address @ BLVT readback
                pPSpec = new passivePortStub();
                // BLVTREADBACK has source direction and address 29, which appears in the slot
                // config block when it is enabled.
                pPSpec.Test_Id = "Cyvofen_Id_Dev_FMxC_ModbusAscii-BLVTREADBACK";
                pPSpec.Enable = false;
                pPSpec.Index = 2;
                pPSpec.TableName = "TestTable";
                pPSpec.BindIndex = Test_PassiveDevice.Index;
                pPSpec.BindTableName = Test_PassiveDevice.TableName;

                lAllPassivePorts.Add(pPSpec);

                Test_PortConfig_SlotPriority = new DeviceConfigDataItem(pPSpec.Index, pPSpec.TableName, 9, 1);
                Test_PassiveDevice.Test_Project.Test_GetCore.Test_DeviceConfigData.Test_ConfigData.Add(Test_PortConfig_SlotPriority);

                bPortSpec = new basePortStub();
                bPortSpec.Id = pPSpec.Test_Id;

                bConnSpec = new baseConnectorStub();
                bConnSpec.Address = 29;
                bConnSpec.DataType = BaseConnectorDataType.Boolean;
                bConnSpec.DataDirection = BaseConnectorDataDirection.Quelle;
                bConnSpec.HardwareType = ConnectorHardwareTyp.NO_HARDWARE;
                bPortSpec.Test_Connectors.Add(bConnSpec);

                lAllPorts.Add(bPortSpec);

                pPSpec = new passivePortStub();
                pPSpec.Test_Id = "Cyvofen_Id_Dev_FMxC_ModbusAscii-O1";
                // O1 starts enabled, so the flag byte of the BLxT block is 0 for a fresh fixture.
                pPSpec.Enable = true;
                pPSpec.Index = 3;
                pPSpec.TableName = "TestTable";
                pPSpec.BindIndex = Test_PassiveDevice.Index;
                pPSpec.BindTableName = Test_PassiveDevice.TableName;

                lAllPassivePorts.Add(pPSpec);

                Test_PortConfig_SlotPriority = new DeviceConfigDataItem(pPSpec.Index, pPSpec.TableName, 9, 1);
                Test_PassiveDevice.Test_Project.Test_GetCore.Test_DeviceConfigData.Test_ConfigData.Add(Test_PortConfig_SlotPriority);

                bPortSpec = new basePortStub();
                bPortSpec.Id = pPSpec.Test_Id;

                bConnSpec = new baseConnectorStub();
                // 4 × 29 = 116, which createSlotTransferBlock divides by 4 to place 29 in the
                // output payload.
                bConnSpec.Address = 4*29;
                // A Decimal data type makes O1 a special port whatever its direction.
                bConnSpec.DataType = BaseConnectorDataType.Decimal;
                bConnSpec.DataDirection = BaseConnectorDataDirection.Senke;
                bConnSpec.HardwareType = ConnectorHardwareTyp.HARDWARE_OUT;
                bPortSpec.Test_Connectors.Add(bConnSpec);

                lAllPorts.Add(bPortSpec);



                // Find searches this list by exact Id, so every port created above can be resolved
                // by the generator.
                Test_PassiveDevice.Test_Project.Test_BaseObjectProvider.Test_AllBaseObjects = lAllPorts;
            }

            [Test]
            public void Test_Generate_ParameterNull()
            {
                InitDataGeneratorModbusAscii gen = new InitDataGeneratorModbusAscii();
                List<IInitDataBlock> iblList = null;

                try
                {
                    List<IModul> modules;
                    BuildErrorList bel;
                    gen.Generate(null, 0, out bel, out iblList, out modules);
                    Assert.Fail("Exception erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(ArgumentNullException), ex, "ArgumentNullException erwartet");
                    // The expected text is the framework's ArgumentNullException message in
                    // German. This assertion therefore holds only when the runtime's messages are
                    // in that language.
                    Assert.AreEqual("Der Wert darf nicht NULL sein.\r\nParametername: passiveDevice", ex.Message, "Wrong exception message");
                }
            }

            [Test]
            public void Test_Generate_WrongId()
            {
                InitDataGeneratorModbusAscii gen = new InitDataGeneratorModbusAscii();
                List<IInitDataBlock> iblList = null;
                // Any Id outside IdsToLower throws before any config data is read.
                Test_PassiveDevice.Id = "Falsche_Id";

                try
                {
                    List<IModul> modules;
                    BuildErrorList bel;
                    gen.Generate(Test_PassiveDevice, 0, out bel, out iblList, out modules);
                    Assert.Fail("Exception erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(InvalidOperationException), ex, "NullReferenceException erwartet");
                    Assert.AreEqual("Modbus ASCII generator: Device with id: " + Test_PassiveDevice.Id + " not supported", ex.Message, "wrong message");
                }
            }


            [Test]
            public void Test_Generate_ConfigIncomplete()
            {
                InitDataGeneratorModbusAscii gen = new InitDataGeneratorModbusAscii();
                List<IInitDataBlock> iblList = null;
                List<IModul> modules;
                BuildErrorList bel;
                List<IDeviceConfigData> DCD_List = Test_PassiveDevice.Test_Project.Test_GetCore.Test_DeviceConfigData.Test_ConfigData;

                // Removing any required device item leaves a bit of the mask in prepareConfigData
                // unset, which throws.
                DCD_List.Remove(Test_BusAddress);
                try
                {
                    gen.Generate(Test_PassiveDevice, 0, out bel, out iblList, out modules);
                    Assert.Fail("Exception erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(InvalidOperationException), ex, "NullReferenceException erwartet");
                    Assert.AreEqual("InitDataGeneratorModbusAscii: not all device config elements found: " + Test_PassiveDevice.Id, ex.Message, "wrong message");
                }


                DCD_List.Add(Test_BusAddress);
                DCD_List.Remove(Test_Baudrate);
                try
                {
                    gen.Generate(Test_PassiveDevice, 0, out bel, out iblList, out modules);
                    Assert.Fail("Exception erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(InvalidOperationException), ex, "NullReferenceException erwartet");
                    Assert.AreEqual("InitDataGeneratorModbusAscii: not all device config elements found: " + Test_PassiveDevice.Id, ex.Message, "wrong message");
                }

                DCD_List.Add(Test_Baudrate);
                DCD_List.Remove(Test_ComMode);
                try
                {
                    gen.Generate(Test_PassiveDevice, 0, out bel, out iblList, out modules);
                    Assert.Fail("Exception erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(InvalidOperationException), ex, "NullReferenceException erwartet");
                    Assert.AreEqual("InitDataGeneratorModbusAscii: not all device config elements found: " + Test_PassiveDevice.Id, ex.Message, "wrong message");
                }

                DCD_List.Add(Test_ComMode);
                DCD_List.Remove(Test_UserProfile);
                try
                {
                    gen.Generate(Test_PassiveDevice, 0, out bel, out iblList, out modules);
                    Assert.Fail("Exception erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(InvalidOperationException), ex, "NullReferenceException erwartet");
                    Assert.AreEqual("InitDataGeneratorModbusAscii: not all device config elements found: " + Test_PassiveDevice.Id, ex.Message, "wrong message");
                }

                DCD_List.Add(Test_UserProfile);
                DCD_List.Remove(Test_BLxT_ProgrammingTime);
                try
                {
                    gen.Generate(Test_PassiveDevice, 0, out bel, out iblList, out modules);
                    Assert.Fail("Exception erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(InvalidOperationException), ex, "NullReferenceException erwartet");
                    Assert.AreEqual("InitDataGeneratorModbusAscii: not all device config elements found: " + Test_PassiveDevice.Id, ex.Message, "wrong message");
                }

                // The programming time item is still missing here as well, so two items are
                // absent. The same message is expected.
                DCD_List.Remove(Test_CommunicationPort);
                try
                {
                    gen.Generate(Test_PassiveDevice, 0, out bel, out iblList, out modules);
                    Assert.Fail("Exception erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(InvalidOperationException), ex, "NullReferenceException erwartet");
                    Assert.AreEqual("InitDataGeneratorModbusAscii: not all device config elements found: " + Test_PassiveDevice.Id, ex.Message, "wrong message");
                }

            }


            /// <summary>
            /// This test inserts no config data and expects an error
            /// </summary>
            [Test]
            public void Test_Generate_NoConfig()
            {
                InitDataGeneratorModbusAscii gen = new InitDataGeneratorModbusAscii();
                List<IInitDataBlock> iblList = null;
                List<IModul> modules;
                List<IDeviceConfigData> DCD_List = Test_PassiveDevice.Test_Project.Test_GetCore.Test_DeviceConfigData.Test_ConfigData;
                // With no items at all, neither device nor port data is found. This is the one
                // case reported as a build error rather than an exception.
                DCD_List.Clear();
                BuildErrorList bel;

                gen.Generate(Test_PassiveDevice, 0, out bel, out iblList, out modules);

                Assert.IsNull(iblList, "result must be null");
                Assert.IsNotNull(bel, "one error expected");
                Assert.AreEqual(1, bel.Count, "one error expected");
                Assert.AreEqual(Test_PassiveDevice.Id, bel[0].Id, "wrong id");
                Assert.AreEqual(Test_PassiveDevice.TableName, bel[0].ObjectTableName, "wrong tablename");
                Assert.AreEqual(Test_PassiveDevice.Project, bel[0].Project, "wrong project");
                Assert.AreEqual("Cyvofen_Id_BuildError_InitDataGenerator_NoDataFound", bel[0].MessageId, "wrong message id");
            }


            [Test]
            public void Test_Generate_ConfigPresentMinMaxExceeded()
            {
                InitDataGeneratorModbusAscii gen = new InitDataGeneratorModbusAscii();
                List<IInitDataBlock> iblList = null;

                // 248 is one above the 247 limit. All ports are disabled and neither BLxT port is
                // enabled, so this is the only error.
                Test_BusAddress.DataValue = 248;

                List<IModul> modules;
                BuildErrorList bel;
                gen.Generate(Test_PassiveDevice, 0, out bel, out iblList, out modules);

                Assert.IsNull(iblList, "result must be null");

                Assert.AreEqual(1, bel.Count, "one error expected");
                Assert.AreEqual(Test_PassiveDevice.Id, bel[0].Id, "wrong id");
                Assert.AreEqual(Test_PassiveDevice.TableName, bel[0].ObjectTableName, "wrong tablename");
                Assert.AreEqual(Test_PassiveDevice.Project, bel[0].Project, "wrong project");
                Assert.AreEqual("Cyvofen_Id_BuildError_InitDataGenerator_ModbusASCII_BusaddressInvalid", bel[0].MessageId, "wrong message id");

                // 0 is below the lower bound of 1 and gives the same single error.
                Test_BusAddress.DataValue = 0;

                gen.Generate(Test_PassiveDevice, 0, out bel, out iblList, out modules);
                Assert.IsNull(iblList, "result must be null");
                Assert.AreEqual(1, bel.Count, "wrong error count");

                IBuildError be = bel.FirstOrDefault(bErr => bErr.MessageId == "Cyvofen_Id_BuildError_InitDataGenerator_ModbusASCII_BusaddressInvalid");
                Assert.IsNotNull(be, "error not found");
                Assert.AreEqual(Test_PassiveDevice.Id, be.Id, "wrong id");
                Assert.AreEqual(Test_PassiveDevice.TableName, be.ObjectTableName, "wrong tablename");
                Assert.AreEqual(Test_PassiveDevice.Project, be.Project, "wrong project");

                // The bus address stays at 0, so adding this bad time raises the count to two.
                Test_BLxT_ProgrammingTime.DataValue = 2001;

                gen.Generate(Test_PassiveDevice, 0, out bel, out iblList, out modules);
                Assert.IsNull(iblList, "result must be null");
                Assert.AreEqual(2, bel.Count, "wrong error count");

                be = bel.FirstOrDefault(bErr => bErr.MessageId == "Cyvofen_Id_BuildError_InitDataGenerator_ModbusASCII_BLxT_ProgrammingTimeInvalid");
                Assert.IsNotNull(be, "error not found");
                Assert.AreEqual(Test_PassiveDevice.Id, be.Id, "wrong id");
                Assert.AreEqual(Test_PassiveDevice.TableName, be.ObjectTableName, "wrong tablename");
                Assert.AreEqual(Test_PassiveDevice.Project, be.Project, "wrong project");

                Test_BLxT_ProgrammingTime.DataValue = 299;

                gen.Generate(Test_PassiveDevice, 0, out bel, out iblList, out modules);
                Assert.IsNull(iblList, "result must be null");
                Assert.AreEqual(2, bel.Count, "wrong error count");

                be = bel.FirstOrDefault(bErr => bErr.MessageId == "Cyvofen_Id_BuildError_InitDataGenerator_ModbusASCII_BLxT_ProgrammingTimeInvalid");
                Assert.IsNotNull(be, "error not found");
                Assert.AreEqual(Test_PassiveDevice.Id, be.Id, "wrong id");
            }

            /// <summary>
            /// Adds an active port bound to pPort's table and index, or removes the first such
            /// binding. This controls what ActivePort.ByBinding returns for that port.
            /// </summary>
            private void setActiveUsage(bool on, iPassivePort pPort)
            {
                List<iActivePort> aPorts = Test_PassiveDevice.Test_Project.Test_GetCore.Test_ActivePorts.Test_AllActivePorts;
                if (on)
                {
                    activePortStub aPort = new activePortStub();
                    aPort.BindIndex = pPort.Index;
                    aPort.BindTableName = pPort.TableName;

                    aPorts.Add(aPort);
                }
                else
                {
                    // remove the entry bound to pPort
                    iActivePort aPort = aPorts.Find((p) => p.BindIndex == pPort.Index && p.BindTableName == pPort.TableName);

                    if (aPort != null)
                    {
                        aPorts.Remove(aPort);
                    }
                }
            }


            /// <summary>
            /// This test enables inputs with config data
            /// </summary>
            [Test]
            public void Test_Generate_NotAllPortsUsed()
            {
                InitDataGeneratorModbusAscii gen = new InitDataGeneratorModbusAscii();
                List<IInitDataBlock> iblList = null;
                List<IModul> modules;
                BuildErrorList bel;
                List<iPassivePort> lAllPorts = Test_PassiveDevice.Test_Project.Test_GetCore.Test_PassivePorts.Test_AllPassivePorts;

                // Ids sort as strings: MI1, MI10 … MI19, MI2, MI20 … MI29, MI3 and so on.
                // inPorts[1] is therefore MI10, not MI2.
                List<iPassivePort> inPorts = lAllPorts.FindAll(pP => pP.Id.StartsWith("Cyvofen_Id_Dev_FMxC_ModbusAscii-MI"));
                inPorts.Sort(delegate(iPassivePort emp1, iPassivePort emp2)
                {
                    return emp1.Id.CompareTo(emp2.Id);
                }
                );

                List<iPassivePort> outPorts = lAllPorts.FindAll(pP => pP.Id.StartsWith("Cyvofen_Id_Dev_FMxC_ModbusAscii-MO"));
                outPorts.Sort(delegate(iPassivePort emp1, iPassivePort emp2)
                {
                    return emp1.Id.CompareTo(emp2.Id);
                }
                );

                // StartsWith with the BLVT Id also matches BLVTREADBACK. Find returns BLVT because
                // it was added to the list first.
                passivePortStub blxtProg = lAllPorts.Find(pP => pP.Id.StartsWith("Cyvofen_Id_Dev_FMxC_ModbusAscii-BLVT")) as passivePortStub;
                passivePortStub blxtFeedback = lAllPorts.Find(pP => pP.Id.StartsWith("Cyvofen_Id_Dev_FMxC_ModbusAscii-BLVTREADBACK")) as passivePortStub;
                passivePortStub o1 = lAllPorts.Find(pP => pP.Id.StartsWith("Cyvofen_Id_Dev_FMxC_ModbusAscii-O1")) as passivePortStub;

                inPorts[2 - 1].Enable = true;
                setActiveUsage(false, inPorts[2 - 1]);

                // uses analog inputs => must not be used
                inPorts[5 - 1].Enable = true;
                // The generator never consults bindings on slot ports; only the BLxT ports are
                // checked for use.
                setActiveUsage(true, inPorts[5 - 1]);

                // uses analog inputs => must not be used
                inPorts[9 - 1].Enable = true;
                setActiveUsage(false, inPorts[9 - 1]);

                outPorts[3 - 1].Enable = true;
                setActiveUsage(true, outPorts[3 - 1]);

                // uses analog port
                outPorts[8 - 1].Enable = true;
                setActiveUsage(false, outPorts[8 - 1]);

                // uses analog port
                outPorts[9 - 1].Enable = true;
                setActiveUsage(false, outPorts[9 - 1]);

                outPorts[10 - 1].Enable = true;
                setActiveUsage(true, outPorts[10 - 1]);

                Test_BusAddress.DataValue = 201;
                Test_Baudrate.DataValue = 6;
                Test_ComMode.DataValue = 2;
                Test_UserProfile.DataValue = 0;
                Test_CommunicationPort.DataValue = 1;

                // Both BLxT ports are enabled without bindings, which triggers the two
                // ForcedDevicePortNotUsed errors. All slot addresses and device values are valid,
                // so these are the only errors.
                blxtProg.Enable = true;
                setActiveUsage(false, blxtProg);

                blxtFeedback.Enable = true;
                setActiveUsage(false, blxtFeedback);

                o1.Enable = false;
                setActiveUsage(false, o1);

                Test_BLxT_ProgrammingTime.DataValue = 1995;



                gen.Generate(Test_PassiveDevice, ModuleConfig.GMO_ModulNumber + 1, out bel, out iblList, out modules);

                Assert.IsNull(iblList, "result must be null");

                // One error per unused BLxT port, each naming that port's Id, index and table.
                Assert.AreEqual(2, bel.Count, "2 errors expected");

                IBuildError be = bel.FirstOrDefault(err => err.Id == blxtProg.Id);
                Assert.AreEqual(blxtProg.Index, be.ObjectIndex, "wrong index");
                Assert.AreEqual(blxtProg.TableName, be.ObjectTableName, "wrong tablename");
                Assert.AreEqual(Test_PassiveDevice.Project, be.Project, "wrong project");
                Assert.AreEqual("Cyvofen_Id_BuildError_InitDataGenerator_ForcedDevicePortNotUsed", be.MessageId, "wrong message");

                be = bel.FirstOrDefault(err => err.Id == blxtFeedback.Id);
                Assert.AreEqual(blxtFeedback.Index, be.ObjectIndex, "wrong index");
                Assert.AreEqual(blxtFeedback.TableName, be.ObjectTableName, "wrong tablename");
                Assert.AreEqual(Test_PassiveDevice.Project, be.Project, "wrong project");
                Assert.AreEqual("Cyvofen_Id_BuildError_InitDataGenerator_ForcedDevicePortNotUsed", be.MessageId, "wrong message");

            }


            /// <summary>
            /// This test enables output addresses with parameter config data.
            /// </summary>
            [Test]
            public void Test_Generate_ConfigPresentDataOk()
            {
                InitDataGeneratorModbusAscii gen = new InitDataGeneratorModbusAscii();
                List<IInitDataBlock> iblList = null;
                List<IModul> modules = null;
                BuildErrorList bel;

                // Matches the UID set in SetUp.
                uint uItem = 11;

                // enable all ports
                List<iPassivePort> lAllPorts = Test_PassiveDevice.Test_Project.Test_GetCore.Test_PassivePorts.Test_AllPassivePorts;

                List<iPassivePort> inPorts = lAllPorts.FindAll(pP => pP.Id.StartsWith("Cyvofen_Id_Dev_FMxC_ModbusAscii-MI"));
                inPorts.Sort(delegate(iPassivePort emp1, iPassivePort emp2)
                {
                    return emp1.Id.CompareTo(emp2.Id);
                }
                );

                List<iPassivePort> outPorts = lAllPorts.FindAll(pP => pP.Id.StartsWith("Cyvofen_Id_Dev_FMxC_ModbusAscii-MO"));
                outPorts.Sort(delegate(iPassivePort emp1, iPassivePort emp2)
                {
                    return emp1.Id.CompareTo(emp2.Id);
                }
                );

                passivePortStub blxtProg = lAllPorts.Find(pP => pP.Id.StartsWith("Cyvofen_Id_Dev_FMxC_ModbusAscii-BLVT")) as passivePortStub;
                passivePortStub blxtFeedback = lAllPorts.Find(pP => pP.Id.StartsWith("Cyvofen_Id_Dev_FMxC_ModbusAscii-BLVTREADBACK")) as passivePortStub;
                passivePortStub o1 = lAllPorts.Find(pP => pP.Id.StartsWith("Cyvofen_Id_Dev_FMxC_ModbusAscii-O1")) as passivePortStub;

                // In sorted order inPorts[0], [3] and [7] are MI1, MI12 and MI16, with connector
                // addresses 1, 12, 16 and slot addresses 101, 123, 131.
                inPorts[1 - 1].Enable = true;
                setActiveUsage(true, inPorts[1 - 1]);
                
                inPorts[4 - 1].Enable = true;
                setActiveUsage(true, inPorts[4 - 1]);
                
                inPorts[8 - 1].Enable = true;
                setActiveUsage(true, inPorts[8 - 1]);
                
                // outPorts[1], [6], [7] and [8] are MO10, MO15, MO16 and MO17, with slot addresses
                // 219, 229, 231 and 233.
                outPorts[2 - 1].Enable = true;
                setActiveUsage(true, outPorts[2 - 1]);

                // this port is not using a slot address because it needs two
                outPorts[7 - 1].Enable = true;
                setActiveUsage(true, outPorts[7 - 1]);

                outPorts[8 - 1].Enable = true;
                setActiveUsage(true, outPorts[8 - 1]);

                outPorts[9 - 1].Enable = true;
                setActiveUsage(true, outPorts[9 - 1]);

                Test_CommunicationPort.DataValue = 1;
                Test_UserProfile.DataValue = 0;
                Test_BusAddress.DataValue = 201;
                Test_Baudrate.DataValue = 6;
                Test_ComMode.DataValue = 1;

                blxtProg.Enable = true;
                setActiveUsage(true, blxtProg);

                blxtFeedback.Enable = true;
                setActiveUsage(true, blxtFeedback);

                o1.Enable = false;
                setActiveUsage(false, o1);

                Test_BLxT_ProgrammingTime.DataValue = 1995;

                gen.Generate(Test_PassiveDevice, ModuleConfig.GMO_ModulNumber + 1, out bel, out iblList, out modules);

                // Both BLxT ports are bound and O1 is off, so no usage error occurs and all four
                // blocks are built.
                Assert.AreEqual(0, bel.Count, "no errors expected");

                Assert.AreEqual(4, iblList.Count, "wrong count of init blocks");

                IInitDataBlock iDB = iblList.FirstOrDefault(init => init.DataID == 0x0d);
                Assert.AreEqual(0, iblList.IndexOf(iDB));
                Assert.AreEqual(iDB.Data, BitConverter.GetBytes(uItem));

                iDB = iblList.FirstOrDefault(init => init.DataID == 0x0e);
                Assert.AreEqual(ModuleConfig.GMO_ModulNumber + 1, iDB.DeviceBusAddress, "bus address wrong");

                // Input count 4 as two bytes, then 1, 12, 16 and the readback port's 29 in
                // ascending order.
                byte[] BArray2 = { 4, 0, 1, 12, 16, 29 };

                Assert.AreEqual(BArray2, iDB.Data, "wrong data");

                Assert.AreEqual(1, modules.Count, "wrong count of modules");

                BinaryData bd = new BinaryData();

                // Output count 5, then 10, 15, 16, 17 and BLVT's 29.
                byte[] data = { 0x05, 0x00, 0x0a, 0x0f, 0x10,0x11, 0x1d };

                bd.Add(data);
                // The expected module number for bus address GMO_ModulNumber + 1 is 314.
                bd.AddModuleNr(314);
                bd.AddCRC();

                Assert.AreEqual(314, modules[0].ModulNumber, "wrong modulnumber");
                Assert.IsFalse(modules[0].PageAlign, "Modul property value wrong");
                Assert.AreEqual(bd.ToByteArray(), modules[0].BinData, "wrong list content");

                iDB = iblList.FirstOrDefault(init => init.DataID == 0x0f);
                Assert.AreEqual(ModuleConfig.GMO_ModulNumber + 1, iDB.DeviceBusAddress, "bus address wrong");

                // Settings: 0x08 = 1, profile flag 0, bus address 201, baud 6, item 0x05 = 1. Then
                // 5 output entries ending with 0xff/0, and 3 input entries 1/101, 12/123, 16/131.
                byte[] BArray = new Byte[] { 0x1, 0x0, 201, 6, 1, 5, 0xa, 219, 0x0, 15, 229, 0, 16, 231, 0, 17, 233, 0, 0xff, 0, 00, 3, 1, 101, 0, 12, 123, 0, 16, 131, 0 };


                Assert.AreEqual(BArray, iDB.Data, "wrong data");

                iDB = iblList.FirstOrDefault(init => init.DataID == 0x10);
                Assert.AreEqual(ModuleConfig.GMO_ModulNumber + 1, iDB.DeviceBusAddress, "bus address wrong");

                // Flag 1 because O1 is disabled.
                BArray = new Byte[] { 0x01, System.BitConverter.GetBytes(200)[0], System.BitConverter.GetBytes(200)[1], System.BitConverter.GetBytes(1995)[0], System.BitConverter.GetBytes(1995)[1] };

                Assert.AreEqual(BArray, iDB.Data, "wrong data");

                // other port usage @ blxt readback address
                inPorts[21 - 1].Enable = true;
                setActiveUsage(true, inPorts[21 - 1]);

                // other port usage @ blxt write address
                outPorts[23 - 1].Enable = true;
                setActiveUsage(true, outPorts[23 - 1]);

                Test_CommunicationPort.DataValue = 0;
                Test_UserProfile.DataValue = InitDataGeneratorModbusAscii.FpscProfile;
                Test_BusAddress.DataValue = 5;
                Test_Baudrate.DataValue = 2;
                Test_ComMode.DataValue = 2;

                // With the BLxT ports disabled and O1 enabled and bound, the output payload gets
                // 116 / 4 = 29.
                blxtProg.Enable = false; ;
                setActiveUsage(false, blxtProg);

                blxtFeedback.Enable = false;
                setActiveUsage(false, blxtFeedback);

                o1.Enable = true;
                setActiveUsage(true, o1);

                Test_BLxT_ProgrammingTime.DataValue = 521;

                modules = null;

                gen.Generate(Test_PassiveDevice, ModuleConfig.GMO_ModulNumber - 1, out bel, out iblList, out modules);

                Assert.AreEqual(0, bel.Count, "no errors expected");

                Assert.AreEqual(4, iblList.Count, "wrong count of init blocks");

                iDB = iblList.FirstOrDefault(init => init.DataID == 0x0d);
                Assert.AreEqual(0, iblList.IndexOf(iDB));
                Assert.AreEqual(iDB.Data, BitConverter.GetBytes(uItem));

                iDB = iblList.FirstOrDefault(init => init.DataID == 0x0e);
                Assert.AreEqual(ModuleConfig.GMO_ModulNumber - 1, iDB.DeviceBusAddress, "bus address wrong");

                // Readback is disabled now, so MI28's 28 takes the last place.
                BArray = new Byte[] { 4, 0, 1, 12, 16, 28 };

                Assert.AreEqual(BArray, iDB.Data, "wrong data");

                Assert.AreEqual(1, modules.Count, "wrong count of modules");

                bd = new BinaryData();

                // Six outputs: MO3 joins, and O1 contributes 29 instead of BLVT.
                data = new byte[] { 0x06, 0x00, 0x03, 0x0a, 0x0f, 0x10, 0x11, 0x1d };

                bd.Add(data);
                bd.AddModuleNr(312);
                bd.AddCRC();

                Assert.AreEqual(312, modules[0].ModulNumber, "wrong modulnumber");
                Assert.IsFalse(modules[0].PageAlign, "Modul property value wrong");
                Assert.AreEqual(bd.ToByteArray(), modules[0].BinData, "wrong list content");

                iDB = iblList.FirstOrDefault(init => init.DataID == 0x0f);
                Assert.AreEqual(ModuleConfig.GMO_ModulNumber - 1, iDB.DeviceBusAddress, "bus address wrong");

                // Profile 1000 writes 0x01. MO3's entry 3/205 comes first because MO3 precedes
                // MO10 in base port order, and MI28's 28/155 ends the input table.
                BArray = new Byte[] { 0, 1, 5, 2, 2, 6, 3, 205, 0, 10, 219, 0, 15, 229, 0, 16, 231, 0, 17, 233, 0, 0xff, 0, 0, 4, 1, 101, 0, 12, 123, 0, 16, 131, 0, 28, 155, 0 };


                Assert.AreEqual(BArray, iDB.Data, "wrong data");

                iDB = iblList.FirstOrDefault(init => init.DataID == 0x10);
                Assert.AreEqual(ModuleConfig.GMO_ModulNumber - 1, iDB.DeviceBusAddress, "bus address wrong");

                // Flag 0 because O1 is enabled.
                BArray = new Byte[] { 0x00, System.BitConverter.GetBytes(200)[0], System.BitConverter.GetBytes(200)[1], System.BitConverter.GetBytes(521)[0], System.BitConverter.GetBytes(521)[1] };


                Assert.AreEqual(BArray, iDB.Data, "wrong data");


                // Disables every slot port and removes its bindings, leaving only the special
                // ports.
                foreach (passivePortStub pP in inPorts)
                {
                    pP.Enable = false;
                    setActiveUsage(false, pP);
                }

                foreach (passivePortStub pP in outPorts)
                {
                    pP.Enable = false;
                    setActiveUsage(false, pP);
                }

                Test_BusAddress.DataValue = 5;
                Test_Baudrate.DataValue = 2;
                Test_ComMode.DataValue = 1;
                Test_UserProfile.DataValue = InitDataGeneratorModbusAscii.FpscProfile;
                Test_CommunicationPort.DataValue = 0;

                blxtProg.Enable = false; ;
                setActiveUsage(false, blxtProg);

                blxtFeedback.Enable = false;
                setActiveUsage(false, blxtFeedback);

                // O1 is enabled but has no binding, so it is left out of the output payload.
                o1.Enable = true;
                setActiveUsage(false, o1);

                Test_BLxT_ProgrammingTime.DataValue = 521;

                modules = null;

                gen.Generate(Test_PassiveDevice, ModuleConfig.GMO_ModulNumber - 1, out bel, out iblList, out modules);

                Assert.AreEqual(0, bel.Count, "no errors expected");

                Assert.AreEqual(4, iblList.Count, "wrong count of init blocks");

                iDB = iblList.FirstOrDefault(init => init.DataID == 0x0d);
                Assert.AreEqual(0, iblList.IndexOf(iDB));
                Assert.AreEqual(iDB.Data, BitConverter.GetBytes(uItem));

                iDB = iblList.FirstOrDefault(init => init.DataID == 0x0e);
                Assert.AreEqual(ModuleConfig.GMO_ModulNumber - 1, iDB.DeviceBusAddress, "bus address wrong");

                // No enabled inputs and readback off give only the count 0.
                BArray = new Byte[] { 0, 0 };

                Assert.AreEqual(BArray, iDB.Data, "wrong data");

                Assert.AreEqual(1, modules.Count, "wrong count of modules");

                bd = new BinaryData();

                data = new byte[] { 0x00, 0x00 };

                bd.Add(data);
                bd.AddModuleNr(312);
                bd.AddCRC();

                Assert.AreEqual(312, modules[0].ModulNumber, "wrong modulnumber");
                Assert.IsFalse(modules[0].PageAlign, "Modul property value wrong");
                Assert.AreEqual(bd.ToByteArray(), modules[0].BinData, "wrong list content");

                iDB = iblList.FirstOrDefault(init => init.DataID == 0x0f);
                Assert.AreEqual(ModuleConfig.GMO_ModulNumber - 1, iDB.DeviceBusAddress, "bus address wrong");

                // Settings 0, 1, 5, 2, 1. The output table holds only 0xff/0, and the input count
                // is 0.
                BArray = new Byte[] { 0, 1, 5, 2, 1,1,0xff,0,0,0 };


                Assert.AreEqual(BArray, iDB.Data, "wrong data");

                iDB = iblList.FirstOrDefault(init => init.DataID == 0x10);
                Assert.AreEqual(ModuleConfig.GMO_ModulNumber - 1, iDB.DeviceBusAddress, "bus address wrong");

                BArray = new Byte[] { 0x00, System.BitConverter.GetBytes(200)[0], System.BitConverter.GetBytes(200)[1], System.BitConverter.GetBytes(521)[0], System.BitConverter.GetBytes(521)[1] };


                Assert.AreEqual(BArray, iDB.Data, "wrong data");


                // forced binary output O1 in active use
                foreach (passivePortStub pP in inPorts)
                {
                    pP.Enable = false;
                }

                foreach (passivePortStub pP in outPorts)
                {
                    pP.Enable = false;
                }

                Test_BusAddress.DataValue = 5;
                Test_Baudrate.DataValue = 2;
                Test_ComMode.DataValue = 1;
                Test_UserProfile.DataValue = InitDataGeneratorModbusAscii.FpscProfile;
                Test_CommunicationPort.DataValue = 0;

                blxtProg.Enable = false;
                setActiveUsage(false, blxtProg);

                blxtFeedback.Enable = false;
                setActiveUsage(false, blxtFeedback);

                o1.Enable = true;
                // O1 now has a binding, so the output payload becomes {1, 0, 29}.
                setActiveUsage(true, o1);

                Test_BLxT_ProgrammingTime.DataValue = 521;

                modules = null;

                gen.Generate(Test_PassiveDevice, ModuleConfig.GMO_ModulNumber - 1, out bel, out iblList, out modules);

                Assert.AreEqual(0, bel.Count, "no errors expected");

                Assert.AreEqual(4, iblList.Count, "wrong count of init blocks");

                iDB = iblList.FirstOrDefault(init => init.DataID == 0x0d);
                Assert.AreEqual(0, iblList.IndexOf(iDB));
                Assert.AreEqual(iDB.Data, BitConverter.GetBytes(uItem));

                iDB = iblList.FirstOrDefault(init => init.DataID == 0x0e);
                Assert.AreEqual(ModuleConfig.GMO_ModulNumber - 1, iDB.DeviceBusAddress, "bus address wrong");

                BArray = new Byte[] { 0, 0 };

                Assert.AreEqual(BArray, iDB.Data, "wrong data");

                Assert.AreEqual(1, modules.Count, "wrong count of modules");

                bd = new BinaryData();

                data = new byte[] { 0x01, 0x00, 0x1d };

                bd.Add(data);
                bd.AddModuleNr(312);
                bd.AddCRC();

                Assert.AreEqual(312, modules[0].ModulNumber, "wrong modulnumber");
                Assert.IsFalse(modules[0].PageAlign, "Modul property value wrong");
                Assert.AreEqual(bd.ToByteArray(), modules[0].BinData, "wrong list content");

                iDB = iblList.FirstOrDefault(init => init.DataID == 0x0f);
                Assert.AreEqual(ModuleConfig.GMO_ModulNumber - 1, iDB.DeviceBusAddress, "bus address wrong");

                BArray = new Byte[] { 0, 1, 5, 2, 1,1,0xff,0,0,0 };


                Assert.AreEqual(BArray, iDB.Data, "wrong data");

                iDB = iblList.FirstOrDefault(init => init.DataID == 0x10);
                Assert.AreEqual(ModuleConfig.GMO_ModulNumber - 1, iDB.DeviceBusAddress, "bus address wrong");

                BArray = new Byte[] { 0x00, System.BitConverter.GetBytes(200)[0], System.BitConverter.GetBytes(200)[1], System.BitConverter.GetBytes(521)[0], System.BitConverter.GetBytes(521)[1] };


                Assert.AreEqual(BArray, iDB.Data, "wrong data");

            }

            // check general functionality of slot address data checks in general

            [Test]
            public void Test_Generate_InvalidSlotRegisterAddress()
            {
                InitDataGeneratorModbusAscii gen = new InitDataGeneratorModbusAscii();
                List<IInitDataBlock> iblList = null;
                List<IModul> modules = null;
                BuildErrorList bel;

                List<iPassivePort> lAllPorts = Test_PassiveDevice.Test_Project.Test_GetCore.Test_PassivePorts.Test_AllPassivePorts;

                List<iPassivePort> inPorts = lAllPorts.FindAll(pP => pP.Id.StartsWith("Cyvofen_Id_Dev_FMxC_ModbusAscii-MI"));
                inPorts.Sort(delegate(iPassivePort emp1, iPassivePort emp2)
                {
                    return emp1.Id.CompareTo(emp2.Id);
                }
                );

                List<iPassivePort> outPorts = lAllPorts.FindAll(pP => pP.Id.StartsWith("Cyvofen_Id_Dev_FMxC_ModbusAscii-MO"));
                outPorts.Sort(delegate(iPassivePort emp1, iPassivePort emp2)
                {
                    return emp1.Id.CompareTo(emp2.Id);
                }
                );

                passivePortStub blxtProg = lAllPorts.Find(pP => pP.Id.StartsWith("Cyvofen_Id_Dev_FMxC_ModbusAscii-BLVT")) as passivePortStub;
                passivePortStub blxtFeedback = lAllPorts.Find(pP => pP.Id.StartsWith("Cyvofen_Id_Dev_FMxC_ModbusAscii-BLVTREADBACK")) as passivePortStub;
                passivePortStub o1 = lAllPorts.Find(pP => pP.Id.StartsWith("Cyvofen_Id_Dev_FMxC_ModbusAscii-O1")) as passivePortStub;

                inPorts[1 - 1].Enable = true;
                setActiveUsage(true, inPorts[1 - 1]);
                
                inPorts[4 - 1].Enable = true;
                setActiveUsage(true, inPorts[4 - 1]);
                
                inPorts[8 - 1].Enable = true;
                setActiveUsage(true, inPorts[8 - 1]);
                
                outPorts[2 - 1].Enable = true;
                setActiveUsage(true, outPorts[2 - 1]);

                outPorts[7 - 1].Enable = true;
                setActiveUsage(true, outPorts[7 - 1]);

                outPorts[8 - 1].Enable = true;
                setActiveUsage(true, outPorts[8 - 1]);

                outPorts[9 - 1].Enable = true;
                setActiveUsage(true, outPorts[9 - 1]);

                Test_CommunicationPort.DataValue = 1;
                Test_UserProfile.DataValue = 0;
                Test_BusAddress.DataValue = 201;
                Test_Baudrate.DataValue = 6;
                Test_ComMode.DataValue = 1;

                blxtProg.Enable = true;
                setActiveUsage(true, blxtProg);

                blxtFeedback.Enable = true;
                setActiveUsage(true, blxtFeedback);

                o1.Enable = false;
                setActiveUsage(false, o1);

                Test_BLxT_ProgrammingTime.DataValue = 1995;

                // 66666 exceeds InputAddressMax, 65534.
                setSlotRegisterAddress(66666, inPorts[0]);


                gen.Generate(Test_PassiveDevice, ModuleConfig.GMO_ModulNumber + 1, out bel, out iblList, out modules);

                #region check errors input

                Assert.IsNull(iblList, "result must be null");

                Assert.AreEqual(1, bel.Count, "one error expected");
                Assert.AreEqual(Test_PassiveDevice.Id, bel[0].Id, "wrong id");
                Assert.AreEqual(Test_PassiveDevice.TableName, bel[0].ObjectTableName, "wrong tablename");
                Assert.AreEqual(Test_PassiveDevice.Project, bel[0].Project, "wrong project");
                Assert.AreEqual("Cyvofen_Id_BuildError_InitDataGenerator_ModbusASCII_InputAddressInvalid", bel[0].MessageId, "wrong message id");
                
                // Disabling the port removes it from validation, so no error remains.
                inPorts[1 - 1].Enable = false;
                
                gen.Generate(Test_PassiveDevice, ModuleConfig.GMO_ModulNumber + 1, out bel, out iblList, out modules);
                Assert.AreEqual(0, bel.Count, "no error expected");

                setSlotRegisterAddress(12000, inPorts[0]);
                inPorts[1 - 1].Enable = true;
                
                // outPorts[7] is MO16, and 66667 exceeds OutputAddressMax.
                setSlotRegisterAddress(66667, outPorts[8 - 1]);
                
                gen.Generate(Test_PassiveDevice, ModuleConfig.GMO_ModulNumber + 1, out bel, out iblList, out modules);
                Assert.IsNull(iblList, "result must be null");

                Assert.AreEqual(1, bel.Count, "one error expected");
                Assert.AreEqual(Test_PassiveDevice.Id, bel[0].Id, "wrong id");
                Assert.AreEqual(Test_PassiveDevice.TableName, bel[0].ObjectTableName, "wrong tablename");
                Assert.AreEqual(Test_PassiveDevice.Project, bel[0].Project, "wrong project");
                Assert.AreEqual("Cyvofen_Id_BuildError_InitDataGenerator_ModbusASCII_OutputAddressInvalid", bel[0].MessageId, "wrong message id");
                
                outPorts[8 - 1].Enable = false;
                
                gen.Generate(Test_PassiveDevice, ModuleConfig.GMO_ModulNumber + 1, out bel, out iblList, out modules);
                Assert.AreEqual(0, bel.Count, "no error expected");

                setSlotRegisterAddress(12007, outPorts[8 - 1]);
                outPorts[8 - 1].Enable = true;
                #endregion

                // inPorts[3] (MI12) and outPorts[8] (MO17) each get an out-of-range address. The
                // shared error objects keep the total at two.
                setSlotRegisterAddress(66663, inPorts[3]);
                inPorts[3].Enable = true;

                // check functionality for error collections - now we have errors in device and port config data sets
                setSlotRegisterAddress(66668, outPorts[8]);
                outPorts[8].Enable = true;

                gen.Generate(Test_PassiveDevice, ModuleConfig.GMO_ModulNumber + 1, out bel, out iblList, out modules);

                Assert.IsNull(iblList, "result must be null");

                Assert.AreEqual(2, bel.Count, "two errors expected");

                IBuildError be = bel.FirstOrDefault(bErr => bErr.MessageId == "Cyvofen_Id_BuildError_InitDataGenerator_ModbusASCII_InputAddressInvalid");
                Assert.IsNotNull(be, "error (ModbusASCII_InputAddressInvalid) not found");
                Assert.AreEqual(Test_PassiveDevice.Id, be.Id, "wrong id");
                Assert.AreEqual(Test_PassiveDevice.TableName, be.ObjectTableName, "wrong tablename");
                Assert.AreEqual(Test_PassiveDevice.Project, be.Project, "wrong project");

                be = bel.FirstOrDefault(bErr => bErr.MessageId == "Cyvofen_Id_BuildError_InitDataGenerator_ModbusASCII_OutputAddressInvalid");
                Assert.IsNotNull(be, "error (ModbusASCII_OutputAddressInvalid) not found");
                Assert.AreEqual(Test_PassiveDevice.Id, be.Id, "wrong id");
                Assert.AreEqual(Test_PassiveDevice.TableName, be.ObjectTableName, "wrong tablename");
                Assert.AreEqual(Test_PassiveDevice.Project, be.Project, "wrong project");

                inPorts[3].Enable = false;
                outPorts[8].Enable = false;
                
                gen.Generate(Test_PassiveDevice, ModuleConfig.GMO_ModulNumber + 1, out bel, out iblList, out modules);
                Assert.AreEqual(0, bel.Count, "no error expected");
            }


            /// <summary>
            /// Overwrites the 0x0a item of the port, found through the project's binding lookup.
            /// The cast to DeviceConfigDataItem works because SetUp created every item with that
            /// type.
            /// </summary>
            private void setSlotRegisterAddress(uint slotAddr, iPassivePort pPort)
            {
                IDeviceConfigData[] ar = Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(pPort.TableName, pPort.Index);

                foreach (IDeviceConfigData dc in ar)
                {
                    DeviceConfigDataItem dcItem = (DeviceConfigDataItem)dc;
                    if (dcItem.DataIndex == 0x0a)
                        dcItem.DataValue = slotAddr; // slot register address
                }

            }

            [Test]
            public void Test_HardwareId()
            {
                InitDataGeneratorModbusAscii gen = new InitDataGeneratorModbusAscii();
                // Both sides are widened to int, so the comparison checks the byte cast in
                // DeviceType against the enum value.
                Assert.AreEqual((int)gen.DeviceType, (int)DeviceId.FMC_ModbusAscii, "HardwareId liefert den falschen Wert");
            }

            #region stubs
            /// <summary>
            /// Active port with a settable binding. getActivePortStub matches on these two
            /// properties.
            /// </summary>
            class activePortStub : ActivePortStubTemplateEmpty
            {
                public override int BindIndex
                {
                    get;
                    set;
                }

                public override string BindTableName
                {
                    get;
                    set;
                }
            }

            class passivePortStub : PassivePortStubTemplateEmpty
            {
                /// <summary>
                /// Id reads from this field and its setter throws, so tests assign Test_Id
                /// directly.
                /// </summary>
                public string Test_Id;
                public override string Id
                {
                    get
                    {
                        return Test_Id;

                    }
                    set
                    {
                        throw new NotSupportedException();
                    }
                }


                bool _Enable;
                public override bool Enable
                {
                    get
                    {
                        return _Enable;
                    }
                    set
                    {
                        _Enable = value;
                    }
                }

                public override string TableName
                {
                    get;
                    set;
                }

                public override int Index
                {
                    get;
                    set;
                }

                #region engineering model iDataItem

                public override int BindIndex
                {
                    get;
                    set;
                }

                public override string BindTableName
                {
                    get;
                    set;
                }

                #endregion
            }

            class passiveDeviceStub : PassiveDeviceStubTemplateEmpty
            {
                /// <summary>
                /// Mixed-case default. Generate lowercases it before comparing with IdsToLower.
                /// </summary>
                public String Test_Id = "Cyvofen_Id_Dev_FMxC_ModbusASCII";
                public override IBaseIdObject GetBase()
                {
                    return Test_BaseObject;
                }

                public override int Index
                {
                    get;
                    set;
                }

                public override int DeviceNr
                {
                    get;
                    set;
                }

                public override string TableName
                {
                    get;
                    set;
                }

                public override ProjectInterfaces.IProjectCore Project
                {
                    get
                    {
                        return Test_Project;
                    }
                    set
                    {
                        throw new NotSupportedException();
                    }
                }

                public override string Id
                {
                    get
                    {
                        return Test_Id;
                    }
                    set
                    {
                        Test_Id = value;
                    }
                }

                /// <summary>
                /// Throws, so GetInitDataOfDevice cannot run against this device. Generate reaches
                /// ports through PassivePort.ByBinding instead.
                /// </summary>
                public override List<iPassivePort> Ports
                {
                    get
                    {
                        throw new NotSupportedException();
                    }
                }

                public baseDeviceStub Test_BaseObject = new baseDeviceStub();
                public projectStub Test_Project = new projectStub();
            }

            class projectStub : ProjectInterfaces.ProjectCoreStubTemplateEmpty
            {
                public override ProjectInterfaces.Get.IProjectGetCore GetCore
                {
                    get
                    {
                        return Test_GetCore;
                    }
                }

                public override iBaseObjectProvider BaseObjectProvider
                {
                    get
                    {
                        return Test_BaseObjectProvider;
                    }
                }

                public getCoreStub Test_GetCore = new getCoreStub();
                public baseObjectProviderStub Test_BaseObjectProvider = new baseObjectProviderStub();
            }

            class baseObjectProviderStub : BaseObjectProviderStubTemplateEmpty
            {
                public override IBaseIdObject Find(string baseObjectID)
                {

                    // Exact, case-sensitive Id match. An unknown Id returns null.
                    return Test_AllBaseObjects.FirstOrDefault(bO => bO.Id == baseObjectID);
                }

                public List<basePortStub> Test_AllBaseObjects = new List<basePortStub>();

            }

            class getCoreStub : ProjectInterfaces.Get.ProjectGetCore_StubTemplateEmpty
            {
                public override Cyvofen.Core.Interfaces.IProjectGetDeviceConfigData DeviceConfigData
                {
                    get
                    {
                        return Test_DeviceConfigData;
                    }
                }

                public override Cyvofen.Core.Interfaces.iProjectGetPassivePort PassivePort
                {
                    get
                    {
                        return Test_PassivePorts;
                    }
                }

                public override iProjectGetActivePort ActivePort
                {
                    get
                    {
                        return Test_ActivePorts;
                    }
                }

                public getDeviceConfigStub Test_DeviceConfigData = new getDeviceConfigStub();
                public getPassivePortStub Test_PassivePorts = new getPassivePortStub();
                public getActivePortStub Test_ActivePorts = new getActivePortStub();
            }

            class getDeviceConfigStub : ProjectGetDeviceConfigDataStubTemplateEmpty
            {
                /// <summary>
                /// Returns items whose binding matches the table and index. Items that are not
                /// iBindItem are skipped, and the result is an empty array rather than null.
                /// </summary>
                public override IDeviceConfigData[] ByBinding(string table, int index)
                {
                    List<IDeviceConfigData> lIData = new List<IDeviceConfigData>();
                    foreach (IDeviceConfigData iDCD in Test_ConfigData)
                    {
                        iBindItem iBi = iDCD as iBindItem;
                        if (iBi != null)
                        {
                            if (iBi.BindIndex == index && iBi.BindTableName == table)
                            {
                                lIData.Add(iDCD);
                            }
                        }

                    }
                    return lIData.ToArray();
                }

                public List<IDeviceConfigData> Test_ConfigData = new List<IDeviceConfigData>();
            }

            class getPassivePortStub : ProjectGetPassivePortStubTemplateEmpty
            {
                /// <summary>
                /// Same binding filter for passive ports. The result keeps list order, so inputs
                /// come back reversed.
                /// </summary>
                public override List<iPassivePort> ByBinding(string table, int index)
                {
                    List<iPassivePort> lIData = new List<iPassivePort>();
                    foreach (iPassivePort iDCD in Test_AllPassivePorts)
                    {
                        iBindItem iBi = iDCD;
                        if (iBi != null)
                        {
                            if (iBi.BindIndex == index && iBi.BindTableName == table)
                            {
                                lIData.Add(iDCD);
                            }
                        }

                    }
                    return lIData;
                }

                public List<iPassivePort> Test_AllPassivePorts = new List<iPassivePort>();
            }

            class getActivePortStub : ProjectGetActivePortStubTemplateEmpty
            {
                /// <summary>
                /// Same binding filter for active ports. An empty list is what makes an enabled
                /// BLxT port count as unused.
                /// </summary>
                public override List<iActivePort> ByBinding(string table, int index)
                {
                    List<iActivePort> lIData = new List<iActivePort>();
                    foreach (iActivePort iDCD in Test_AllActivePorts)
                    {
                        iBindItem iBi = iDCD;
                        if (iBi != null)
                        {
                            if (iBi.BindIndex == index && iBi.BindTableName == table)
                            {
                                lIData.Add(iDCD);
                            }
                        }

                    }
                    return lIData;
                }

                public List<iActivePort> Test_AllActivePorts = new List<iActivePort>();
            }

            class baseDeviceStub : BaseDeviceStubTemplateEmpty
            {
                public override IBaseUsbActions UsbActions
                {
                    get
                    {
                        return Test_UsbActions;
                    }
                }

                public override iBasePort[] Ports
                {
                    get
                    {
                        // Returns a new array from Test_BasePorts on each call, in insertion
                        // order, which sets the order of the generator's maps.
                        return Test_BasePorts.ToArray();
                    }
                }

                public usbActionsStub Test_UsbActions = new usbActionsStub();
                public List<basePortStub> Test_BasePorts = new List<basePortStub>();
            }

            class usbActionsStub : BaseUsbActionsStubTemplateEmpty
            {
                public uint Test_DeviceUniqueId;
                public override uint DeviceUniqueId
                {
                    get { return Test_DeviceUniqueId; }
                }
            }

            class basePortStub : BasePortStubTemplate
            {
                public override iBaseConnector[] Connectors
                {
                    get
                    {
                        return Test_Connectors.ToArray();
                    }
                }

                public override string Id
                {
                    get;
                    set;
                }

                public List<baseConnectorStub> Test_Connectors = new List<baseConnectorStub>();
            }

            class baseConnectorStub : BaseConnectorStubTemplate
            {

            }

            #endregion
        }
        #endregion

        /// <summary>
        /// Enums used for data ids used in generated files
        /// </summary>
        public struct InitDataId
        {
            /// <summary>
            /// Values written as DataID into each init block: 0x0d UID, 0x0e slot config, 0x0f bus
            /// config, 0x10 BLxT config. The tests find blocks by these raw numbers.
            /// </summary>
            public const byte DeviceUid = (byte)0x0d;
            public const byte SlotConfig = (byte)0x0e;
            public const byte BusConfig = (byte)0x0f;
            public const byte BLxT_Config = (byte)0x10;
        }
    }
}
