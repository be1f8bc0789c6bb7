using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.CyraBex.Modules;
using System.Globalization;
using Cyvofen.Core.Interfaces.Enums;

namespace Cyvofen.CyraBex.Builder.DeviceInitData
{
    /// <summary>
    /// Init-data generator for the Modbus ASCII device. It validates the device and port
    /// configuration and then emits the UID, slot-transfer, bus-config and BLxT blocks, plus one
    /// extra SlotTransferModule.
    /// </summary>
    public class InitDataGeneratorModbusAscii : IInitDataGenerator
    {
        public byte DeviceType { get { return 0x4; } }
        /// <summary>
        /// The entries are kept in lower case because Generate lowercases the device id with the
        /// invariant culture before it looks the id up here. A new id added in mixed case would
        /// never match.
        /// </summary>
        public string[] IdsToLower { get { return new [] {
            "cyvofen_id_dev_fmxc_modbusascii"
        }; } }

        /// <summary>
        /// A device config value at DataIndex 6 equal to this constant is written as profile byte 1
        /// in the bus config block; any other value is written as 0.
        /// </summary>
        public const uint FpscProfile = 1000;

        /// <summary>
        /// All Min/Max pairs below are inclusive bounds, checked in configDataValid. A value equal
        /// to Min or Max passes.
        /// </summary>
        private readonly uint BusAddressMin = 1;
        private readonly uint BusAddressMax = 247;

        private readonly uint InputAddressMin = 0;
        private readonly uint InputAddressMax = 65534;

        private readonly uint OutputAddressMin = 0;
        private readonly uint OutputAddressMax = 65534;

        /// <summary>
        /// The BLxT timeout at DataIndex 7 must lie in 300..2000. This also keeps the (ushort) cast
        /// in createBLxTConfigBlock lossless.
        /// </summary>
        private readonly uint BLxT_ProgrammingTimeMin = 300;
        private readonly uint BLxT_ProgrammingTimeMax = 2000;

        /// <summary>
        /// On success initData holds four blocks in this order: DeviceUid, SlotConfig, BusConfig,
        /// BLxT_Config. additionalModules holds one SlotTransferModule. On any build error initData
        /// is null and the errors are in buildErrorList.
        /// </summary>
        public void Generate(iPassiveDevice passiveDevice, int busAddress, out BuildErrorList buildErrorList,
            out List<IInitDataBlock> initData, out List<IModul> additionalModules)
        {
            // The out parameters are assigned first so that every return path leaves them set.
            additionalModules = new List<IModul>();
            buildErrorList = new BuildErrorList();
            initData = new List<IInitDataBlock>();

            if (passiveDevice == null)
            {
                throw new ArgumentNullException("passiveDevice");
            }

            // Bei ausgewählten Modbus-Gerät und unverträglicher ConfigData wird die initData Generation am Ende auf 
            // Null gesetzt & der Fehler gesetzt.

            // Überprüfung der benutzten Dev-Instanz
            if (!IdsToLower.Contains(passiveDevice.Id.ToLower(CultureInfo.InvariantCulture)))
            {
                // Only ids listed in IdsToLower are accepted. Any other device is a programming
                // error and raises an exception, not a build error.
                throw new InvalidOperationException("Modbus ASCII generator: Device with id: " + passiveDevice.Id + " not supported");
            }


            // In diesem Schritt wird aus den ConfigData vom DB-Lader 3 Array's generiert. Eines, welches alle Input Ports enthält plus assoziierte Config-Data,
            // eines, welches alle Output Ports enthält plus assoziierte Config-Data und eines, welches alle Special Ports enthält plus assoziierte Config Data.
            // Die, im 3. Array enthaltenen Special-Ports beziehen sich auf BusWD, Punkt-zu-Punkt-Übertragung von Input & Output Werten, BlxT-Parameter.

            // Drei Dictionaries mit den jeweiligen Pots und zugehörigen Config-Daten
            // Dictionary, welches die Input-Ports und zughörigen Config-Daten aufnimmt.
            Dictionary<iPassivePort, IDeviceConfigData[]> inputPorts;

            // Dictionary, welches die Output-Ports und zugehörigen Config-Daten aufnimmt
            Dictionary<iPassivePort, IDeviceConfigData[]> outputPorts;

            // Dictionary, welches die Special-Ports & zugehörigen Config-Daten aufnimmt
            Dictionary<iPassivePort, IDeviceConfigData[]> specialPorts;

            // Array der Device Config-Data
            List<IDeviceConfigData> deviceConfig;

            // Prepare config data
            // Abarbeitung einer Bus-Transaktion
            prepareConfigData(passiveDevice, out inputPorts, out outputPorts, out specialPorts, out deviceConfig, buildErrorList);

            // Wenn die Daten, welche vom DB-Lader kommen, fehlerhaft waren (keine DeviceConfigDaten vorhanden, nicht alle PortConfigDaten vorhanden),
            // dann wird ein "Null-Return" gemacht. Es wird kein Slot gebaut.
            if (buildErrorList.Count != 0)
            {
                // prepareConfigData only adds a build error when both device and port config data
                // are absent. In that case no other check can run, so the method returns early.
                initData = null;
                return;
            }


            // Überprüfung der konfigurierten Adressen auf valide Werte
            BuildErrorList errorsConfigData;
            // Range and duplicate-address errors do not stop the next check. Both checks run so
            // that all errors are reported together.
            configDataValid(passiveDevice, deviceConfig, inputPorts, outputPorts, out errorsConfigData);

            // Error Handling
            if (errorsConfigData != null && errorsConfigData.Count > 0)
            {
                initData = null;
                buildErrorList.AddRange(errorsConfigData);
            }

            // Überprüfung der aktiven Ports auf die Benutzung der Special-Ports
            BuildErrorList activeUsageErrorList;
            // This can throw for inconsistent BLxT and O1 enable states, not only add build
            // errors.
            checkActiveUsageOfPorts(passiveDevice, deviceConfig, inputPorts, outputPorts, specialPorts, out activeUsageErrorList);

            // Error Handling
            if (activeUsageErrorList != null && activeUsageErrorList.Count > 0)
            {
                initData = null;
                buildErrorList.AddRange(activeUsageErrorList);
            }




            // Blocks are built only when no check reported an error. initData has already been set
            // to null in that case, so nothing is appended to it.
            if (buildErrorList.Count == 0)
            {
                // Schreiben der DeviceUID zum Slot
                createDeviceUidBlock(passiveDevice, initData, busAddress);

                // Erstellen und Schreiben der Datenblöcke
                createSlotTransferBlock(passiveDevice.Project, busAddress, deviceConfig, inputPorts, outputPorts, specialPorts, initData, out additionalModules);
                // The bus config block reads DataIndex 1, 4, 5, 6, 8 and 11 with First/Single. It
                // depends on prepareConfigData having confirmed that all of them are present.
                createModBusAsciiConfigBlock(passiveDevice.Project, deviceConfig, inputPorts, outputPorts, initData, busAddress);
                createBLxTConfigBlock(deviceConfig, specialPorts, initData, busAddress);
            }
        }


        /// <summary>
        /// Splits the device's ports into input, output and special ports and collects the device
        /// config. It throws when the data is partly present or inconsistent. It adds a build error
        /// only when there is no device config and no port config at all.
        /// </summary>
        private void prepareConfigData(iPassiveDevice pDev,
                                        out Dictionary<iPassivePort, IDeviceConfigData[]> inputPorts,
                                        out Dictionary<iPassivePort, IDeviceConfigData[]> outputPorts,
                                        out Dictionary<iPassivePort, IDeviceConfigData[]> specialPorts,
                                        out List<IDeviceConfigData> deviceConfig,
                                        List<IBuildError> buildErrorList)
        {
            // Zuweisung, der in und out Parameter
            inputPorts = new Dictionary<iPassivePort, IDeviceConfigData[]>();
            outputPorts = new Dictionary<iPassivePort, IDeviceConfigData[]>();
            specialPorts = new Dictionary<iPassivePort, IDeviceConfigData[]>();
            deviceConfig = new List<IDeviceConfigData>();


            // Prüfung, ob ein Gerät an diese Bus-Adresse angehängt ist. 
            // Abfrage, ob ein Modbus ASCII Device an dieser Bus-Adresse angeschlossen ist und dessen Config-Daten wurden übertragen?
            // Device config data
            bool hasCompleteDeviceConfigData = false;
            // May return null or an empty array. Either case leaves hasCompleteDeviceConfigData
            // false.
            var tempCompleteDeviceConfigData = pDev.Project.GetCore.DeviceConfigData.ByBinding(pDev.TableName, pDev.Index);


            // Hat das ausgewählte Device eine unvollständige Menge an Konfigurationselementen ist der Boolean-Wert hasCompleteDeviceConfigData false
            // Bei einem unvollständigen Menge, da wird eine Exception geworfen... (das darf aus projekttechnischen Gründen nicht angezeigt werden).

            // "WorkAround" für Parameterliste, welche bei Migration von alt auf neu nicht aktualisiert wurde.
            // Eine oder mehrere Konfigurationsparameter werden doppelt und einer Adresse zugewiesen wird. Dies bedeutet, die Anzahl
            // der zugewiesenen Konfigurationsparameter ist kleiner als die Anzahl der geforderten Konfigurationsparameter.


            // Datenfeld DataIndex       Adresse im Slot-Konfigurationsblock
            // 0          FIXED           0
            // 1          S_BUS_ADDR      1
            // 2          S_DATA_MAP_IN   (2)
            // 3          S_DATA_MAP_OUT  (3)
            // 4          S_DATA_FORMAT   2
            // 5          S_STOP_BITS     3
            // 6          PROFILE         4
            // 7          BLXT_TIME       (7)	
            // 8          PARITY          5
            // 9          BAUDRATE        (9)	
            // 10         BP_SLAVE_ADDR   (0,1,2,6): 6
            // 11         BP_TARGET_ADDR  (8)		  7




            if (tempCompleteDeviceConfigData != null && tempCompleteDeviceConfigData.Length != 0)
            {
                // Initialisieren von variablen für die Berechnung
                short processedCfgData = 0;


                // Erhaltene DeviceConfigDaten werden auf "Korrektheit" überprüft!
                foreach (var configData in tempCompleteDeviceConfigData)
                {
                    switch (configData.DataIndex)
                    {

                        // Each required DataIndex (1, 4, 5, 6, 7, 8, 11) sets its own bit. A
                        // duplicated index sets the same bit again and cannot fake completeness.
                        // Indices not listed are ignored.
                        case 1:                         // DataIndex = 1     -> 0000 0000 0000 0001
                            processedCfgData |= 0x0001;
                            break;
                        case 4:                         // DataIndex = 4     -> 0000 0000 0000 0010
                            processedCfgData |= 0x0002;
                            break;
                        case 5:                         // DataIndex = 5     -> 0000 0000 0000 0100
                            processedCfgData |= 0x0004;
                            break;
                        case 6:                         // DataIndex = 6     -> 0000 0000 0000 1000
                            processedCfgData |= 0x0008;
                            break;
                        case 7:                         // DataIndex = 7     -> 0000 0000 0001 0000
                            processedCfgData |= 0x0010;
                            break;
                        case 8:                         // DataIndex = 8     -> 0000 0000 0010 0000
                            processedCfgData |= 0x0020;
                            break;
                        case 11:                        // DataIndex = 11    -> 0000 0000 0100 0000
                            processedCfgData |= 0x0040;
                            break;
                    }
                }


                // Wenn ein DeviceConfig Element-Container gefunden wird und der Workaround hat funktioniert, so liegt der zurückgelieferte Wert von.
                // processedCfgData bei 127 (Binärdarstellung: 0000 0000 0111 1111)
                if (processedCfgData == 127)
                {
                    // All seven bits set gives 0x7F = 127. The whole array, including any
                    // duplicates or extra indices, is kept as the device config.
                    hasCompleteDeviceConfigData = true;
                    deviceConfig.AddRange(tempCompleteDeviceConfigData);
                }
                else
                {
                    // Device has not enough config elements, this is an unknown fault!
                    throw new InvalidOperationException("InitDataGeneratorModbusAscii: not all device config elements found: " + pDev.Id);
                }

            }


            // Base laden
            var bObj = pDev.GetBase() as IBaseDevice;
            // The base object supplies the port list and connectors that the passive ports are
            // matched against.
            if (bObj == null)
            {
                throw new InvalidOperationException("no base object for: " + pDev.Id);
            }


            Dictionary<iPassivePort, IDeviceConfigData[]> portConfigs = new Dictionary<iPassivePort, IDeviceConfigData[]>();

            // Port config data (Erstelle ein Array mit PassivePorts + [nicht vollständige, nicht vorhandene, vollständige] Konfigurationsdaten)
            int numberOfPortsWithCompleteData = 0;
            bool hasCompletePortsData = false;
            // Only ports that carry config data go into portConfigs. The counter records how many
            // of them still have to be matched to a base port.
            foreach (var port in pDev.Project.GetCore.PassivePort.ByBinding(pDev.TableName, pDev.Index))
            {
                IDeviceConfigData[] allPortData = pDev.Project.GetCore.DeviceConfigData.ByBinding(port.TableName, port.Index);


                // Es können Ports angeschlossen sein, welche bei Konfigurationen von Befestigungsteile (Backplane, EndPlug, ...) generiert werden. 
                // Ist dies nicht der Fall, so dürfen in diesem Datenblock auch keine Konfigurationsdaten vorhanden sein. Ist dies der Fall, 
                // so ist es bei Konfiguration 2ClA eine Exception was anderes wird in der DB erwartet
                if (allPortData != null && allPortData.Length != 0)
                {


                    numberOfPortsWithCompleteData++;
                    hasCompletePortsData = true;
                    portConfigs.Add(port, allPortData);
                }
            }


            if (hasCompletePortsData)
            {
                // check ports and sort them
                // BaseObjekt-Port und PassivPort-Port vergleichen
                // Vergleich... BaseObjektPort (Instanz) mit dem Port im PortConfigs Array
                foreach (iBasePort bPort in bObj.Ports)
                {
                    // Single throws when a base port has no entry with config data, or when two
                    // entries match the id ignoring case. So every base port must have config data
                    // here.
                    var matchingPort = portConfigs.Single(p => p.Key.Id.Equals(bPort.Id, StringComparison.InvariantCultureIgnoreCase));
                    // Only the first connector of each port is used to decide its direction and
                    // type.
                    var connector = bPort.Connectors[0];
                    // nur Connector aus Port mit Data-Obj
                    var dataMapMod = connector.DataType == BaseConnectorDataType.Boolean &&
                                    (!bPort.Id.Equals("Cyvofen_Id_Dev_FMxC_ModbusAscii-BLVT", StringComparison.InvariantCultureIgnoreCase) &&
                                     !bPort.Id.Equals("Cyvofen_Id_Dev_FMxC_ModbusAscii-BLVTREADBACK", StringComparison.InvariantCultureIgnoreCase))
                                        ? 2
                                        : 1;

                    IDeviceConfigData[] itemValues = matchingPort.Value;
                    if (itemValues != null && itemValues.Count() != 0)
                    {
                        // Wenn die Anzahl der Datenzuzuweisung ungleich der zugelässigen Datenzuweisung ist, so liegt ebenfalls ein Werteabweichung durch Setting CHeckBox's vor.
                        if (itemValues.Count() != dataMapMod)
                        {
                            // Device has not enough side definition elements
                            throw new InvalidOperationException("InitDataGeneratorModbusAscii: not all port config elements found: " + matchingPort.Key.Id);
                        }


                        // Two-item ports are normal I/O and are split by connector direction.
                        // One-item ports are the special ports, for example BLVT, BLVTREADBACK and
                        // O1.
                        if (dataMapMod == 2)
                        {
                            // IOx_FMxA_ModbusAscii_BaseClass mit ihren Gerätetypen IOx_FMxA_ModbusAscii_FMSC BackplaneClass auf dem Bus mit Input und Output Ports
                            var signal = connector.DataDirection == BaseConnectorDataDirection.Senke;
                            if (signal)
                            {
                                // Output PortSymbole/Signale
                                outputPorts.Add(matchingPort.Key, matchingPort.Value);
                            }
                            else
                            {
                                // Input PortSymbole/Signale
                                inputPorts.Add(matchingPort.Key, matchingPort.Value);
                            }
                        }
                        else
                        {
                            // IOx_FMxA_ModbusAscii_BaseClass mit Spezialports -> BLxT, BLxT_ReadBack, BusWD aber ohne Gerätetyp auf dem Bus
                            specialPorts.Add(matchingPort.Key, matchingPort.Value);
                        }

                        // Each matched port uses up one entry. A non-zero count afterwards means
                        // some config data belongs to a port the base object does not define.
                        numberOfPortsWithCompleteData--;

                    }

                }

                if (numberOfPortsWithCompleteData != 0)
                {
                    throw new InvalidOperationException("InitDataGeneratorModbusAscii: invalid port config data: " + pDev.Id);
                }
            }

            // Device config and port config must be either both present or both absent. A mix
            // throws. Both absent becomes a build error instead.
            if ((!hasCompletePortsData && hasCompleteDeviceConfigData) ||
                 (hasCompletePortsData && !hasCompleteDeviceConfigData))
            {
                throw new InvalidOperationException("Modbus ASCII generator: Device with id: " + pDev.Id + " config data not complete");
            }
            else if (!hasCompletePortsData && !hasCompleteDeviceConfigData)
            {
                // Fehler des Gerätes ...
                buildErrorList.Add(new BuildError(pDev.Id, "", pDev.TableName, pDev.Index, pDev.Project));

            }



        }

        /// <summary>
        /// Writes the base device's DeviceUniqueId as bytes produced by BitConverter, so the byte
        /// order is that of the host.
        /// </summary>
        private void createDeviceUidBlock(iPassiveDevice passiveDevice, List<IInitDataBlock> initData, int busAddress)
        {
            var pDev = (IBaseDevice)passiveDevice.GetBase();
            var block = new InitDataBlock { DeviceBusAddress = busAddress, DataID = InitDataId.DeviceUid };
            var data = BitConverter.GetBytes(pDev.UsbActions.DeviceUniqueId);
            block.Data = data;
            initData.Add(block);
        }




        /// <summary>
        /// The SlotConfig block carries the input-side addresses: enabled input ports plus
        /// BLVTREADBACK. The output-side addresses (enabled output ports, plus BLVT, or O1
        /// address/4) go only into the SlotTransferModule.
        /// </summary>
        private void createSlotTransferBlock(IProjectCore prj, int busAddress,
                                             List<IDeviceConfigData> devConf,
                                             Dictionary<iPassivePort, IDeviceConfigData[]> iPorts,
                                             Dictionary<iPassivePort, IDeviceConfigData[]> oPorts,
                                             Dictionary<iPassivePort, IDeviceConfigData[]> specialPorts,
                                             List<IInitDataBlock> initData, out List<IModul> additionalModules)
        {

            additionalModules = new List<IModul>();
            // Erstellen der Info des Datenblocks
            var block = new InitDataBlock { DeviceBusAddress = busAddress, DataID = InitDataId.SlotConfig };

            // IO-Link Port Tranfer -> Aufbau des InitDataBlocks
            var moduleProtInit = new List<byte>();

            // Port Transfer vom PC zum Module
            var modImageMapInput = new List<byte>();

            // Port Transfer vom Modul zum PC
            var modImageMapOutput = new List<uint>();


            foreach (var port in iPorts)
            {
                if (port.Key.Enable)
                {
                    // The base port is looked up again by id so that the connector address can be
                    // read.
                    var iBasePort = prj.BaseObjectProvider.Find(port.Key.Id) as iBasePort;
                    var con = iBasePort.Connectors[0];
                    modImageMapOutput.Add(con.Address);
                }
            }

            // Konfiguration auf BP-SlaveAdresse und BP-Target Adresse Input & Output
            var portspecialMapInput = specialPorts.Single(p => p.Key.Id.Equals("Cyvofen_Id_Dev_FMxC_ModbusAscii-BLVTREADBACK", StringComparison.InvariantCultureIgnoreCase));

            if (portspecialMapInput.Key.Enable)
            {
                var iBasePort = prj.BaseObjectProvider.Find(portspecialMapInput.Key.Id) as iBasePort;
                var con = iBasePort.Connectors[0];
                modImageMapOutput.Add(con.Address);
            }


            // The count is written as two bytes before the addresses, then one byte per address.
            // Example: addresses 5 and 3 give 02 00 03 05 on a little-endian host. Sorting after
            // the count only changes the order of the addresses.
            moduleProtInit.AddRange(BitConverter.GetBytes(Convert.ToUInt16(modImageMapOutput.Count)));

            modImageMapOutput.Sort();
            foreach (var intValue in modImageMapOutput)
            {
                // Convert.ToByte throws OverflowException for an address above 255. The block
                // therefore only supports connector addresses 0..255.
                moduleProtInit.Add(Convert.ToByte(intValue));
            }

            // Datenübertragung für den OutputBlock zum Slot
            block.Data = moduleProtInit.ToArray();

            // Schreiben des Datenblocks zum Slot
            initData.Add(block);

            
            // Speicher der Backplane-Konfigurationsdatenblock löschen / freigeben -> GC
            modImageMapOutput.Clear();


            foreach (var port in oPorts)
            {
                if (port.Key.Enable)
                {
                    var iBasePort = prj.BaseObjectProvider.Find(port.Key.Id) as iBasePort;
                    var con = iBasePort.Connectors[0];
                    modImageMapOutput.Add(con.Address);

                }

            }

            // Konfiguration auf BP-SlaveAdresse und BP-Target Adresse Input & Output
            var portspecialMapOutput = specialPorts.Single(p => p.Key.Id.Equals("Cyvofen_Id_Dev_FMxC_ModbusAscii-BLVT", StringComparison.InvariantCultureIgnoreCase));
            // BLVT and O1 are alternatives. O1 is used only when BLVT is disabled, and only if O1
            // is enabled and has active ports bound to it.
            if (portspecialMapOutput.Key.Enable)
            {
                var iBasePort = prj.BaseObjectProvider.Find(portspecialMapOutput.Key.Id) as iBasePort;
                var con = iBasePort.Connectors[0];
                modImageMapOutput.Add(con.Address);
            }
            else
            {
                var portspecialOSinglePort = specialPorts.Single(p => p.Key.Id.Equals("Cyvofen_Id_Dev_FMxC_ModbusAscii-O1", StringComparison.InvariantCultureIgnoreCase));
                if (portspecialOSinglePort.Key.Enable)
                {
                    var aktivePorts = prj.GetCore.ActivePort.ByBinding(portspecialOSinglePort.Key.TableName, portspecialOSinglePort.Key.Index);
                    if (aktivePorts != null && aktivePorts.Count != 0)
                    {
                        // Dieses Verfahren -> Analog zur ErrTiming -> es werden die Actor-Ports mit BP Slave Addr und Target Addr verbunden also im Feldbus
                        // nehme die Adresszuweisung vom BLxT-Port und division durch 4
                        // Analog zum ModuleProtocol Bits - Ergebnis.
                        var yiBasePort = prj.BaseObjectProvider.Find(portspecialOSinglePort.Key.Id) as iBasePort;
                        var ycon = yiBasePort.Connectors[0];
                        // Integer division. Example: connector address 22 gives 5.
                        modImageMapOutput.Add(ycon.Address / 4);
                    }
                }
            }



            // Same layout as the SlotConfig data: a two-byte count followed by one byte per sorted
            // address.
            modImageMapInput.AddRange(BitConverter.GetBytes(Convert.ToUInt16(modImageMapOutput.Count)));
            modImageMapOutput.Sort();
            foreach (var intValue in modImageMapOutput)
            {
                modImageMapInput.Add(Convert.ToByte(intValue));
            }

            // Datenübertragung für den InputBlock als zusätzliches Modul
            additionalModules.Add(new SlotTransferModule(busAddress, modImageMapInput.ToArray()));
        }






        /// <summary>
        /// Layout: five single bytes (DataIndex 8, profile flag, DataIndex 1, 4, 5). Then an output
        /// mapping count and 3-byte entries, then an input mapping count and 3-byte entries.
        /// </summary>
        private void createModBusAsciiConfigBlock(IProjectCore prj, List<IDeviceConfigData> deviceConfig,
                                    Dictionary<iPassivePort, IDeviceConfigData[]> iPorts,
                                    Dictionary<iPassivePort, IDeviceConfigData[]> oPorts,
                                    List<IInitDataBlock> initData, int busAddress)
        {
            var block = new InitDataBlock { DeviceBusAddress = busAddress, DataID = InitDataId.BusConfig };

            // Array für den Block BusConfig zusammenstellen
            var modbusConfigBlock = new List<byte>();

            // IO-Link Port Tranfer
            var deviceBusAddress = deviceConfig.First(p => p.DataIndex.Equals(8u));
            // The (byte) cast keeps only the low 8 bits of the value.
            modbusConfigBlock.Add((byte)deviceBusAddress.DataValue);

            // Profil Setting is either input or output image data switching 1 or 2
            var deviceProfile = deviceConfig.First(p => p.DataIndex.Equals(6u));
            // Example: DataValue 1000 gives 1; any other value gives 0.
            modbusConfigBlock.Add(deviceProfile.DataValue == FpscProfile ? (byte)1 : (byte)0);

            var deviceStopBites = deviceConfig.First(p => p.DataIndex.Equals(1u));
            modbusConfigBlock.Add((byte)deviceStopBites.DataValue);

            var deviceDatenFormat = deviceConfig.First(p => p.DataIndex.Equals(4u));
            modbusConfigBlock.Add((byte)deviceDatenFormat.DataValue);

            var deviceParity = deviceConfig.First(p => p.DataIndex.Equals(5u));
            modbusConfigBlock.Add((byte)deviceParity.DataValue);





            // Konfiguration auf BP-SlaveAdresse und BP-Target Adresse Input & Output

            var addressMapping = new Dictionary<byte, ushort>();

            foreach (var port in oPorts)
            {
                if (port.Key.Enable)
                {

                    var iBasePort = prj.BaseObjectProvider.Find(port.Key.Id) as iBasePort;
                    var connector = iBasePort.Connectors[0];
                    // Single throws unless the port holds exactly one item with DataIndex 10. This
                    // is its BP address.
                    var bpValue = port.Value.Single(c => c.DataIndex == 10).DataValue;
                    // Add throws on a repeated connector address, and Convert.ToByte / ToUInt16
                    // throw when a value does not fit.
                    addressMapping.Add(Convert.ToByte(connector.Address), Convert.ToUInt16(bpValue));
                }
            }

            // Die nächste Mappingadresse für den Port im Bus
            var deviceBPAddr = deviceConfig.Single(c => c.DataIndex == 11).DataValue;
            // Key 255 carries the device's DataIndex 11 value. An enabled output port whose
            // connector address is 255 would make this Add throw.
            addressMapping.Add(255, Convert.ToUInt16(deviceBPAddr));


            // Output muss vor Input
            addressMapping.OrderBy(kV => kV.Key);
            // Anzahl der Datenmappings
            modbusConfigBlock.Add(Convert.ToByte(addressMapping.Count));

            // Each entry is one key byte followed by the BitConverter bytes of the ushort. Example
            // on a little-endian host: key 3, value 0x0102 gives 03 02 01.
            foreach (var kV in addressMapping)
            {
                modbusConfigBlock.Add(kV.Key);
                modbusConfigBlock.AddRange(BitConverter.GetBytes(kV.Value));
            }

            // Cleared so that the input mappings are counted and written on their own.
            addressMapping.Clear();

            foreach (var port in iPorts)
            {
                if (port.Key.Enable)
                {

                    var iBasePort = prj.BaseObjectProvider.Find(port.Key.Id) as iBasePort;
                    var connector = iBasePort.Connectors[0];
                    var bpValue = port.Value.Single(c => c.DataIndex == 10).DataValue;
                    addressMapping.Add(Convert.ToByte(connector.Address), Convert.ToUInt16(bpValue));
                }
            }


            addressMapping.OrderBy(kV => kV.Key);
            // Anzahl der Datenmappings
            modbusConfigBlock.Add(Convert.ToByte(addressMapping.Count));

            foreach (var kV in addressMapping)
            {
                modbusConfigBlock.Add(kV.Key);
                modbusConfigBlock.AddRange(BitConverter.GetBytes(kV.Value));
            }


            block.Data = modbusConfigBlock.ToArray();

            // Schreiben des Datenblocks zum Slot
            initData.Add(block);

        }

        /// <summary>
        /// Layout: one O1 flag byte, then two ushort values, each as BitConverter bytes (a fixed
        /// 200, then the DataIndex 7 timeout).
        /// </summary>
        private void createBLxTConfigBlock(List<IDeviceConfigData> deviceConfig, 
                                                Dictionary<iPassivePort, IDeviceConfigData[]> specialPorts,
                                                List<IInitDataBlock> initData, int busAddress)
        {
            var block = new InitDataBlock {DeviceBusAddress = busAddress, DataID = InitDataId.BLxT_Config};

            // Array für den Block BusConfig zusammenstellen
            var blxtConfigBlock = new List<byte>();

            // Single throws when O1 is not among the special ports.
            var o1exists = specialPorts.Single(kV => 
                kV.Key.Id.Equals("Cyvofen_Id_Dev_FMxC_ModbusAscii-O1", StringComparison.InvariantCultureIgnoreCase));

            if (!o1exists.Key.Enable)
            {
                // The flag is inverted relative to Enable: 1 means O1 is disabled and 0 means it
                // is enabled.
                blxtConfigBlock.Add(1); // Port O1 ist inaktiv
            }
            else
            {
                blxtConfigBlock.Add(0); // Port O1 ist aktiv
            }

            // ist immer 200ms beim Senden und immer 200ms als IDLE (Hex-Code A5) wird bei der Empfänger-Seite ausgelesen
            blxtConfigBlock.AddRange(BitConverter.GetBytes((ushort)200));

            var timeoutValue = deviceConfig.Single(p => p.DataIndex.Equals(7u));
            // The value was range-checked to 300..2000 in configDataValid, so the cast does not
            // truncate when this block is reached.
            blxtConfigBlock.AddRange(BitConverter.GetBytes((ushort) timeoutValue.DataValue));


            block.Data = blxtConfigBlock.ToArray();

            // Schreiben des Datenblocks zum Slot
            initData.Add(block);
        }

        /// <summary>
        /// Both BLxT ports must share one enable state. Both enabled requires O1 to be disabled and
        /// each BLxT port to have active ports bound, otherwise a build error is added per port.
        /// Both disabled forbids bound active ports. Mixed enable states throw.
        /// </summary>
        private void checkActiveUsageOfPorts(iPassiveDevice pDev, List<IDeviceConfigData> devConf,
                            Dictionary<iPassivePort, IDeviceConfigData[]> iPorts,
                            Dictionary<iPassivePort, IDeviceConfigData[]> oPorts,
                            Dictionary<iPassivePort, IDeviceConfigData[]> specialPorts,
                            out BuildErrorList activeUsageErrorList)
        {
            var portBlxt = specialPorts.Single(p => p.Key.Id.Equals("Cyvofen_Id_Dev_FMxC_ModbusAscii-BLVT", StringComparison.InvariantCultureIgnoreCase));
            var portBlxTRb = specialPorts.Single(p => p.Key.Id.Equals("Cyvofen_Id_Dev_FMxC_ModbusAscii-BLVTREADBACK", StringComparison.InvariantCultureIgnoreCase));

            // Initialisierung
            activeUsageErrorList = new BuildErrorList();

            //BusBP muss aktiv sein und BP-SlaveAdr im range[1,247] sein. 
            //Port O 1 muss aktiv sein, BP-SlaveAdr und BP-TargetAdr ausfüllen mit dem Wert 0 wenn nicht angeschlossen wird.
            //Port BLxT muss aktiv sein!!!
            //Port BLxT für Slot-Modbus-ReadBack muss
            var enableBlxT = portBlxt.Key.Enable;
            var enableBlxTReadBack = portBlxTRb.Key.Enable;

            // aktive ports suchen
            var allActiveBlxT = pDev.Project.GetCore.ActivePort.ByBinding(portBlxt.Key.TableName, portBlxt.Key.Index);
            var allActiveBlxTReadBack = pDev.Project.GetCore.ActivePort.ByBinding(portBlxTRb.Key.TableName, portBlxTRb.Key.Index);
            // The active-port lists are fetched before branching because both branches inspect
            // their Count.
            if (enableBlxT && enableBlxTReadBack)
            {
                var portDevOPin = specialPorts.Single(p => p.Key.Id.Equals("Cyvofen_Id_Dev_FMxC_ModbusAscii-O1", StringComparison.InvariantCultureIgnoreCase));
                if (portDevOPin.Key.Enable)
                {
                    throw new InvalidOperationException("blxt and o1 active");
                }


                if (allActiveBlxT.Count == 0)
                {
                    activeUsageErrorList.Add(new BuildError(portBlxt.Key.Id, "",
                        portBlxt.Key.TableName, portBlxt.Key.Index,
                        pDev.Project));
                }

                if (allActiveBlxTReadBack.Count == 0)
                {
                    activeUsageErrorList.Add(new BuildError(portBlxTRb.Key.Id, "",
                        portBlxTRb.Key.TableName, portBlxTRb.Key.Index,
                        pDev.Project));
                }
            }
            else if (!enableBlxT && !enableBlxTReadBack)
            {
                // es sind aktiven Elemente vorhanden
                if (allActiveBlxT.Count != 0 || allActiveBlxTReadBack.Count != 0)
                {
                    throw new InvalidOperationException("blxt not enable but active ports found");
                }
            }
            else
            {
                // PortO und PortI müssen immer enable oder disable sein
                throw new InvalidOperationException("only one blxt port active");
            }
        }


        /// <summary>
        /// Checks value ranges and uniqueness of addresses. Only enabled ports are checked. The
        /// shared iPortDaten and oPortDaten instances, together with the Contains checks, keep at
        /// most one input error and one output error. Bus-address and timing errors are added once
        /// for each offending entry.
        /// </summary>
        private void configDataValid(iPassiveDevice pDev, List<IDeviceConfigData> devConf,
                                        Dictionary<iPassivePort, IDeviceConfigData[]> iPorts,
                                        Dictionary<iPassivePort, IDeviceConfigData[]> oPorts,
                                        out BuildErrorList buildErrorList)
        {
            buildErrorList = new BuildErrorList();

            //  Eine Device-Adresse (IoLink(BP-Target), Feldbus(BusAddr) darf nur einmal vorhanden sein. Ausnahme ist eine 0 bei der Einstellung Port nicht aktiv!!!

            // Feldbusadresse der mit dem Gerät kommunziert -> Inputports mit deren Adressierung - InputAdresse/ Deviceadresse im Feldbusbereichs - muss eindeutig sein, dürfen nur 
            // einmal im Feldbussystem benutzt werden
            //Input - Adresse
            var iAddress = new List<uint>();

            
            //  Eine Device-Adresse (IoLink(BP-Target), Feldbus(BusAddr) darf nur einmal vorhanden sein. Ausnahme ist eine 0 bei der Einstellung Port nicht aktiv!!!

            // Feldbusadresse der mit dem Gerät kommunziert -> Outputports mit deren Adressierung - OutputAdresse/ Deviceadresse im Feldbusbereichs - muss eindeutig sein, dürfen nur 
            // einmal im Feldbussystem benutzt werden
            //Output - Port
            var oAddress = new List<uint>();


            // Errorpositionen von diversen Errors die gesetzt werden müssen.
            var iPortDaten = new BuildError(pDev.Id, "", pDev.TableName, pDev.Index, pDev.Project);
            // The same instance is reused on purpose, so that Contains can detect an error already
            // reported.
            var oPortDaten = new BuildError(pDev.Id, "", pDev.TableName, pDev.Index, pDev.Project);




            // Überprüfung der DeviceConfigData-Tablle auf Einhaltung der Wertebereichsgrenzen
            foreach (var cData in devConf)
            {
                // The device config is walked before the ports. The DataIndex 11 value is stored
                // in oAddress first, so an output port using the same address is then reported as
                // a duplicate.
                switch (cData.DataIndex)
                {

                        // Überprüfung der Feldbus-Busadresse
                        // DataIndex = 1
                    case 1:
                        if (cData.DataValue < BusAddressMin || cData.DataValue > BusAddressMax)
                        {
                            buildErrorList.Add(new BuildError(pDev.Id, "", pDev.TableName, pDev.Index, pDev.Project));
                        }
                        break;

                        // Überprüfung der Feldbus-Inputports-Adressierung
                        // DataIndex = 2
                    case 2:
                        if (cData.DataValue < InputAddressMin || cData.DataValue > InputAddressMax)
                        {
                            buildErrorList.Add(iPortDaten);
                        }
                        break;

                        // Überprüfung der Feldbus-Outputports-Adressierung
                        // DataIndex = 3
                    case 3:
                        if (cData.DataValue < OutputAddressMin || cData.DataValue > OutputAddressMax)
                        {
                            if (!buildErrorList.Contains(oPortDaten))
                            {
                                buildErrorList.Add(oPortDaten);
                            }
                        }
                        break;

                        // Überprüfung der BLxT_Programmierung-Timings
                        // DataIndex = 7
                    case 7:
                        if (cData.DataValue < BLxT_ProgrammingTimeMin || cData.DataValue > BLxT_ProgrammingTimeMax)
                        {
                            buildErrorList.Add(new BuildError(pDev.Id, "", pDev.TableName, pDev.Index, pDev.Project));
                        }
                        break;

                        // BP-Targetadr muss eindeutig im Feldbussystem sein!!!
                        // DataIndex = 11 -> BP-Targetadr
                    case 11:
                        // kommt die BP-Targetadresse des Slots kommt doppelt im Feldbussystem vor, so ist ein Fehler projektiert bzw. es wird ein Fehler
                        // beim Generieren verursacht. Es ist ein doppelter Error.
                        if (oAddress.Contains(cData.DataValue) && !buildErrorList.Contains(oPortDaten))
                        {
                            // Once oPortDaten is already listed, a repeated address is not stored
                            // again. Later duplicates of it stay silent.
                            buildErrorList.Add(oPortDaten);
                        }
                        else if (cData.DataValue < OutputAddressMin || cData.DataValue > OutputAddressMax)
                        {
                            if (!buildErrorList.Contains(oPortDaten))
                            {
                                buildErrorList.Add(oPortDaten);
                            }
                        }
                        else
                        {
                            // Abspeichern der bereits benutzten Feldbusoutputadressbereiche des Slots (Modul in den BP-Sectors eingesteckt) im Array.
                            oAddress.Add(cData.DataValue);
                        }
                        break;
                }
            }


            // Überprüfung der PortsConfigurationData-Tablle auf Einhaltung der Wertebereichsgrenzen
            foreach (var iPort in iPorts)
            {
                // Merke nur berücksichtigen Port Values die Aktiv (true) sind!!!
                if (iPort.Key.Enable)
                {
                    // schnell aber sehr unsichere Abfrage. Annahme, welche Konfigurationsparameter das Port in seinem DataArray hat. Index = 10 gibt die Portadresse an.
                    uint cmpVal = iPort.Value.Single(c => c.DataIndex == 10).DataValue;
                    // Merke um Inputadressierungsports abzuspeichern -> die Adresse darf nicht doppelt vorkommen -> dann ist die Berechtigung des Feldbusports erloschen.
                    if (iAddress.Contains(cmpVal) && !buildErrorList.Contains(iPortDaten))
                    {
                        // A duplicate or out-of-range address is not stored. Only the first valid
                        // occurrence of an address takes part in later comparisons.
                        buildErrorList.Add(iPortDaten);
                    }

                        // Die Zahl muss in den erlaubten Bereich liegen
                    else if (cmpVal < InputAddressMin || cmpVal > InputAddressMax)
                    {
                        // Merke: wenn die InputAddressIndex Values nicht den Richtlinien entsprechen, dann wird dies ebenfalls markiert!!!
                        if (!buildErrorList.Contains(iPortDaten))
                        {
                            buildErrorList.Add(iPortDaten);
                        }
                    }
                        // Zuweisung der Input-Feldbus-Adresse im Array für die Fehlerbehandlung.
                    else
                    {
                        iAddress.Add(cmpVal);
                    }
                }

            }


            // Überprüfung der PortsConfigurationData-Tablle auf Einhaltung der Wertebereichsgrenzen
            foreach (var oPort in oPorts)
            {
                // Merke nur berücksichtigen Port Values die Aktiv (true) sind!!!
                if (oPort.Key.Enable)
                {
                    // schnell aber sehr unsichere Abfrage. Annahme, welche Konfigurationsparameter das Port in seinem DataArray hat. Index = 10 gibt die Portadresse an.
                    uint cmpVal = oPort.Value.Single(c => c.DataIndex == 10).DataValue;
                    // Die Adresse darf nicht doppelt vorkommen -> dann ist die Berechtigung des Feldbusports erloschen
                    if (oAddress.Contains(cmpVal) && !buildErrorList.Contains(oPortDaten))
                    {
                        buildErrorList.Add(oPortDaten);
                    }
                        
                        // Die Zahl muss in den erlaubten Bereich liegen
                    else if (cmpVal < OutputAddressMin || cmpVal > OutputAddressMax)
                    {
                        if (!buildErrorList.Contains(oPortDaten))
                        {
                            buildErrorList.Add(oPortDaten);
                        }
                    }
                    // Zuweisung der Output-Feldbus-Adresse im Array für die Fehlerbehandlung.
                    else
                    {
                        oAddress.Add(cmpVal);
                    }
                }

            }
        }

        /// <summary>
        /// Returns the raw device config followed by every port's config, without any validation.
        /// Null or empty results are skipped.
        /// </summary>
        public iDataItem[] GetInitDataOfDevice(iPassiveDevice pDev)
        {

            var ret = new List<iDataItem>();
            var conf = pDev.Project.GetCore.DeviceConfigData.ByBinding(pDev.TableName, pDev.Index);

            if (conf != null && conf.Length != 0)
            {
                ret.AddRange(conf);
            }



            // jetzt für jeden Port der entsprechende Daten aus DB laden

            foreach (var port in pDev.Ports)
            {
                var portConf = port.Project.GetCore.DeviceConfigData.ByBinding(port.TableName, port.Index);
                if (portConf != null && portConf.Length != 0)
                {
                    ret.AddRange(portConf);
                }
            }

            return ret.ToArray();
        }

        /// <summary>
        /// Runs the same preparation and range checks as Generate, but not checkActiveUsageOfPorts.
        /// Any exception, including the ones prepareConfigData throws for inconsistent data, is
        /// reported as false.
        /// </summary>
        public bool IsInitDataValid(iPassiveDevice passiveDevice)
        {
            try
            {
                var buildErrorList = new BuildErrorList();
                // Drei Dictionaries mit den jeweiligen Pots und zugehörigen Config-Daten
                Dictionary<iPassivePort, IDeviceConfigData[]> inputPorts;
                Dictionary<iPassivePort, IDeviceConfigData[]> outputPorts;
                Dictionary<iPassivePort, IDeviceConfigData[]> specialPorts;
                List<IDeviceConfigData> deviceConfig;
                prepareConfigData(passiveDevice, out inputPorts, out outputPorts, out specialPorts, out deviceConfig, buildErrorList);
                if (buildErrorList != null && buildErrorList.Count != 0)
                {
                    return false;
                }

                // The out parameter replaces the earlier list. The earlier list is known to be
                // empty at this point.
                configDataValid(passiveDevice, deviceConfig, inputPorts, outputPorts, out buildErrorList);
                if (buildErrorList != null && buildErrorList.Count > 0)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;

        }

        #region Id's

        /// <summary>
        /// Block identifiers written as DataID on each InitDataBlock. Each generator method uses
        /// exactly one of them.
        /// </summary>
        public struct InitDataId
        {
            public const byte DeviceUid = 0x0D;
            public const byte SlotConfig = 0x0E;
            public const byte BusConfig = 0x0F;
            public const byte BLxT_Config = 0x10;
        }
        #endregion
    }
}
