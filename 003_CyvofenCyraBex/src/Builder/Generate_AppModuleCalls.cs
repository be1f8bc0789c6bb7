/*
 * Turns the app modules and combinations of a project into a byte stream of module calls, and
 * collects build errors instead of stopping. Generate walks the active ports. It sends plain app
 * modules to the app module step, and it sends combinations to the combination step unless the
 * project is itself a combination. For an app module, handover data is collected from
 * configuration, memory, timers and connections, then checked, split into inputs and outputs
 * ordered by address, and encoded as input records, a call header and output records. For a
 * combination, its connectors are checked against the main project and its resources are mapped
 * onto main resources. Generation then runs for the combination project into the same byte list,
 * error list and call list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.CyraBex.Builder
{
    public partial class Generate_AppModuleCalls
    {
        public static void Generate(IProjectCore project, List<byte> bindata, BuildErrorList buildErrorList, AppModuleCallList appModuleCallList)
        {
            // Ports are handled in list order, and every step receives the same bindata, error
            // list and call list, so each port's output is appended after the output of the ports
            // before it.
            List<iActivePort> applist = project.GetCore.ActivePort.OfAppModulesAndCombinations();

            foreach (iActivePort activePort in applist)
            {
                if (activePort.IsCombination)
                {
                    // A combination port inside a combination project is reported as an error and
                    // is not processed; the loop then goes on with the next port.
                    if (project is ICombinationCore)
                    {
                        // Fehler in CombinationProjekt
                        // not possibible
                        buildErrorList.Add(new BuildError(activePort.Id, Build_Error_Generate_CombinationInCombination, activePort.TableName, activePort.Index, project));
                    }
                    else
                    {
                        _processCombinationAppModulesDependency(project, activePort, appModuleCallList, bindata, buildErrorList);
                    }
                }
                else
                {
                    _processAppModuleDependency(project, activePort, appModuleCallList, bindata, buildErrorList);
                }
            }
        }

        /// <summary>
        /// Does nothing when the object found for the port id has no IBaseAppModule owner. A
        /// guarded step that throws adds one error with no source details (empty id and table name,
        /// index -1). It then ends the method before any byte is written, so a module that fails a
        /// step leaves bindata untouched.
        /// </summary>
        private static void Process_AppModule(IProjectCore project, iActivePort activePort, AppModuleCallList appModuleCallList, List<byte> bindata, BuildErrorList buildErrorList)
        {
            // handoverData gathers the results of every collecting step, and the two lists below
            // receive its inputs and outputs.
            List<IHandoverData> handoverData = new List<IHandoverData>();
            List<IHandoverData> handoverDataInput = new List<IHandoverData>();
            List<IHandoverData> handoverDataOutput = new List<IHandoverData>();

            IBaseIdObject obj = project.BaseObjectProvider.Find(activePort.Id);

            // Datensammeln -- determineConfiguration, determineMemory, determineTimer, determineConnections
            IBaseAppModule baseAppModule = obj.Owner as IBaseAppModule;
            if (baseAppModule != null)
            {
                // determineConfiguration
                try
                {
                    // Steps append in a fixed order: configuration, memory, timer, connections.
                    // The later LINQ orderby is stable, so this append order only matters between
                    // items that have equal addresses.
                    IHandoverData[] handoverDataCfg = _determineConfigurationDependency(project, baseAppModule, activePort, buildErrorList);
                    handoverData.AddRange(handoverDataCfg);
                }
                catch (Exception)
                {
                    buildErrorList.Add(new BuildError("", Build_Error_Process_AppModule_ExceptionIn_determineConfiguration, "", -1, project));
                    return;
                }

                // determineMemory
                try
                {
                    IHandoverData[] handoverDataMem = _determineMemoryDependency(project, baseAppModule, activePort, buildErrorList);
                    handoverData.AddRange(handoverDataMem);
                }
                catch (Exception)
                {
                    buildErrorList.Add(new BuildError("", Build_Error_Process_AppModule_ExceptionIn_determineMemory, "", -1, project));
                    return;
                }

                // determineTimer
                IHandoverData[] handoverDataTim = _determineTimerDependency(project, baseAppModule, activePort, buildErrorList);
                // Timer collection is the only step without a try block, so its exceptions reach
                // the caller instead of becoming a build error here.
                handoverData.AddRange(handoverDataTim);

                // determineConnections
                try
                {
                    IHandoverData[] handoverDataCon = _determineConnectionsDependency(project, baseAppModule, activePort, buildErrorList);
                    handoverData.AddRange(handoverDataCon);
                }
                catch (Exception)
                {
                    buildErrorList.Add(new BuildError("", Build_Error_Process_AppModule_ExceptionIn_determineConnections, "", -1, project));
                    return;
                }

                // checkConnectors
                try
                {
                 // The two check steps return nothing and only add errors, so bytes are still
                 // written when they report problems without throwing.
                 _checkConnectorsDependency(project, baseAppModule, activePort, buildErrorList);
                }
                catch (Exception)
                {
                    buildErrorList.Add(new BuildError("", Build_Error_Process_AppModule_ExceptionIn_checkConnectors, "", -1, project));
                    return;
                }

                // checkMinimalConnectionPresent
                try
                {
                    _checkMinimalConnectionPresent(project, activePort, buildErrorList);
                }
                catch (Exception)
                {
                    buildErrorList.Add(new BuildError("", Build_Error_Process_AppModule_ExceptionIn_checkMinimalConnectionPresent, "", -1, project));
                    return;
                }

                // aufbereiten der anderen Daten -- erst Inputs
                var ordHandoverDatain = from h in handoverData
                                   where h.Direction == DataDirection.Input
                                   orderby h.Address
                                   select h;
                // The ordered query is evaluated here to fill the list, and evaluated again over
                // the same handoverData when it is passed to the encoder below. Example: inputs at
                // addresses 3, 1, 2 come out as 1, 2, 3.
                handoverDataInput.AddRange(ordHandoverDatain);
                // The gap check gets the inputs already ordered by address, and it only adds
                // errors.
                checkForAddressGap(activePort, handoverDataInput, buildErrorList, project);

                // aufbereiten der anderen Daten -- dann Outputs
                var ordHandoverDataout = from h in handoverData
                                        where h.Direction == DataDirection.Output
                                        orderby h.Address
                                        select h;
                handoverDataOutput.AddRange(ordHandoverDataout);
                checkForAddressGap(activePort, handoverDataOutput, buildErrorList, project);


                // sortieren der gesammelten Daten nach Input und Output
                handoverDataInput.Sort(compareHandoverData);
                handoverDataOutput.Sort(compareHandoverData);

                // generieren des bindata aus den gesammelten Daten
                convertHandoverDataToBinaryData(ordHandoverDatain, bindata);

                // The call number is taken from the first entry in appModuleCallList with this
                // module number. First throws if there is none, and because this line is outside
                // any try block, that exception would leave the method with the input records
                // already in bindata.
                uint callNumberInProject = (uint)appModuleCallList.Where(e => e.ModulNumber == baseAppModule.ModuleNumber).Select(e => e.CallNumber).First();
                // Code 28 follows the input records and precedes the header. The block layout is:
                // inputs, 28, call number (4 bytes), module number, CRC bytes, outputs.
                bindata.Add(28);

                // Header
                bindata.AddRange(BitConverter.GetBytes(callNumberInProject));
                // BitConverter writes in the machine's byte order, so call number 3 becomes 03 00
                // 00 00 on a little-endian machine. The module number's width follows its type,
                // and the CRC bytes are appended as given.
                bindata.AddRange(BitConverter.GetBytes(baseAppModule.ModuleNumber));
                bindata.AddRange(baseAppModule.Crc);

                // Outputs are encoded with the same record format as the inputs, placed after the
                // header.
                convertHandoverDataToBinaryData(ordHandoverDataout, bindata);
            }
        }

        /// <summary>
        /// Each item writes one code byte and, except for a noop, a value. Memory, connector and
        /// timer values are cast to UInt16, so they take 2 bytes and, in the default unchecked
        /// context, wrap above 65535 (70000 becomes 4464). The type tests are separate ifs, so an
        /// item matching several interfaces writes one record per match, and an item matching none
        /// writes nothing.
        /// </summary>
        private static void convertHandoverDataToBinaryData(IOrderedEnumerable<IHandoverData> handoverData, List<byte> bindata)
        {
            foreach (IHandoverData ho in handoverData)
            {
                // Memory shares codes 20 (input) and 25 (output) with non-inverted connectors.
                // Example: an input memory at 300 gives 20, 0x2C, 0x01 on a little-endian machine.
                if (ho is IHandoverDataMemory)
                {
                    IHandoverDataMemory hoMem = ho as IHandoverDataMemory;
                    // Any direction other than Input is encoded as an output.
                    if (hoMem.Direction == DataDirection.Input)
                    {
                        bindata.Add(20);
                    }
                    else
                    {
                        bindata.Add(25);
                    }
                    bindata.AddRange(BitConverter.GetBytes((UInt16)hoMem.Memory));
                }
                if (ho is IHandoverDataConnector)
                {
                    IHandoverDataConnector hoCon = ho as IHandoverDataConnector;
                    if (ho.Direction == DataDirection.Input)    // Input
                    {
                        // An inverted connector uses the code one above the plain one: 21 instead
                        // of 20 for inputs, and 26 instead of 25 for outputs.
                        if (hoCon.Inverted)
                        {
                            bindata.Add(21);
                        }
                        else
                        {
                            bindata.Add(20);
                        }
                    }
                    else   // OUTPUT
                    {
                        if (hoCon.Inverted)
                        {
                            bindata.Add(26);
                        }
                        else
                        {
                            bindata.Add(25);
                        }
                    }
                    bindata.AddRange(BitConverter.GetBytes((UInt16)hoCon.Memory));
                }
                if (ho is IHandoverDataConstant)
                {
                    IHandoverDataConstant hoConst = ho as IHandoverDataConstant;
                    bindata.Add(24);
                    // A constant has no direction byte, so inputs and outputs encode alike, and
                    // the value's byte count follows the type of ValueRaw.
                    bindata.AddRange(BitConverter.GetBytes(hoConst.ValueRaw));
                }
                if (ho is IHandoverDataTimer)
                {
                    IHandoverDataTimer hoTim = ho as IHandoverDataTimer;
                    // Timers use 22 for inputs and 32 for any other direction.
                    if (hoTim.Direction == DataDirection.Input)
                    {
                        bindata.Add(22);
                    }
                    else
                    {
                        bindata.Add(32);
                    }

                    bindata.AddRange(BitConverter.GetBytes((UInt16)hoTim.Timer));
                }
                if (ho is IHandoverDataNoop)
                {
                    // A noop is the code byte alone, with no value after it.
                    bindata.Add(33);
                }
            }
        }

        /// <summary>
        /// Runs only when the project is a main project; for any other project it writes and
        /// reports nothing.
        /// </summary>
        private static void Process_CombinationAppModules(IProjectCore project, iActivePort activePort, AppModuleCallList appModuleCallList, List<byte> bindata, BuildErrorList buildErrorList)
        {
            IMainCore mainPrj = project as IMainCore;
            if (mainPrj != null)
            {
                // Combination-Projekt auswählen und checken
                String combinationName = String.Empty;
                // The combination is reached through the port's owning passive port and that
                // port's owner, and its project is then looked up in the main project by name.
                iPassivePort combinationPort = activePort.Owner;
                IPassiveCombination combination = combinationPort.Owner as IPassiveCombination;
                combinationName = combination.Name;
                ICombinationCore combinationProject = mainPrj.GetMainCore.CombinationProject.ByName(combinationName);

                // Connector errors do not stop the rest, so mapping and generation run whatever
                // this check reports.
                checkCombinationConnectors(mainPrj, combinationProject, activePort, buildErrorList);

                // setCombinationMapping
                try
                {
                    _setCombinationMappingDependency(mainPrj, combinationProject, activePort);
                }
                catch (Exception)
                {
                    // A mapping exception adds an error with the combination-in-combination code
                    // and no source details, and generation still runs afterwards.
                    buildErrorList.Add(new BuildError("", Build_Error_Generate_CombinationInCombination, "", -1, project));
                }

                // Generate
                _generateDependency(combinationProject, bindata, buildErrorList, appModuleCallList);
            }
        }

        /// <summary>
        /// Checks each connector of a combination's port against the main project and only adds
        /// errors; a null connector list means nothing is checked. Base connectors and hardware
        /// sources come from the main project, while bound ports, nets and pairings are looked up
        /// in cPrj.
        /// </summary>
        private static void checkCombinationConnectors(IMainCore mPrj, ICombinationCore cPrj, iActivePort port, BuildErrorList buildErrorListe)
        {
            if (port.ActiveConnectors != null)
            {
                foreach (iActiveConnector activeConnector in port.ActiveConnectors)
                {
                    iBaseConnector acBase = mPrj.BaseObjectProvider.Find(activeConnector.Id) as iBaseConnector;

                    // True when a forced connector is unconnected. That case is reported, and the
                    // rest of the checks are skipped for it.
                    if (activeConnector.ForceConnect && !activeConnector.Connected)
                    {
                        // unverbundene Connectoren
                        buildErrorListe.Add(new BuildError(activeConnector.Id, Build_Error_determineConnections_ConnectorNotConnected, activeConnector.TableName, activeConnector.Index, mPrj));
                        continue;
                    }

                    #region Hardware-Connectoren müssen schon im Main verbunden sei
                    // Hardware-Connectoren müssen schon im Main verbunden sein
                    // Im Combination auf alle Fälle nur dann wenn PORTA im Main mit PORTB in der Kombination verbunden ist und der gleiche Port in der Kombination vorhanden ist
                    // Alternativ muß PORTA im Main mit CONNA verbunden sein und CONNA ist mit CONNB im Main verbunden und im Combination darf CONNB im Main nicht vorhanden sein
                    // Alternativ muß PORTA im Main mit CONNA verbunden sein und CONNA ist mit CONNB im Main verbunden und im Combination darf CONNB im Main auch vorhanden sein
                    if (acBase.DataDirection == BaseConnectorDataDirection.Senke)
                    {
                        // Only sink connectors are checked further. The lookup takes the
                        // combination passive port whose index equals the connector link, then the
                        // first active port bound to it, then the first active connector bound to
                        // that port. If any step finds nothing, mainConn stays null and this sink
                        // is skipped.
                        iActiveConnector mainConn = null;
                        iPassivePort psPortCom = cPrj.GetCore.PassivePort.ByIndex(activeConnector.ConnectorLink);
                        List<iActivePort> activePortMainList = cPrj.GetCore.ActivePort.ByBinding(psPortCom.TableName, psPortCom.Index);
                        if (activePortMainList.Count > 0)
                        {
                            List<iActiveConnector> activeConnectorList = cPrj.GetCore.ActiveConnector.ByBinding(activePortMainList[0].TableName, activePortMainList[0].Index);
                            if (activeConnectorList.Count > 0)
                            {
                                mainConn = activeConnectorList[0];
                            }
                        }
                        if ((mainConn != null) && (mainConn.Connected))
                        {
                            // check verbundene im MAIN
                            List<iActiveConnector> net = cPrj.GetCore.ActiveConnector.WithNet(mainConn.Net);
                            // The net holds the combination connectors that share mainConn's net;
                            // mainConn is removed from this list so that only its partners are
                            // checked.
                            net.Remove(mainConn);
                            foreach (iActiveConnector ac in net)
                            {
                                iBaseConnector acBaseCom = cPrj.BaseObjectProvider.Find(ac.Id) as iBaseConnector;
                                if (acBaseCom != null)
                                {
                                    // Pairingconnector
                                    if (acBaseCom.Pairing != null)
                                    {
                                        // For a pairing connector, the main-project net source of
                                        // this port connector must be A or B hardware. Otherwise
                                        // an error is added once, since several net members can
                                        // report the same connector, and the pair check is skipped
                                        // for this member.
                                        iActiveConnector hwSource = mPrj.GetCore.ActiveConnector.NetSource(activeConnector.Net);
                                        if ((hwSource == null) || ((hwSource.HardwareType != ConnectorHardwareTyp.B_HARDWARE) && (hwSource.HardwareType != ConnectorHardwareTyp.A_HARDWARE)))
                                        {
                                            BuildError biErr = new BuildError(activeConnector.Id, Build_Error_checkConnectors_PairABConnectionMissing, activeConnector.TableName, activeConnector.Index, mPrj);
                                            if (!buildErrorListe.Contains(biErr))
                                            {
                                                buildErrorListe.Add(biErr);
                                            }
                                            continue;
                                        }
                                        // The partner is found among the connectors of the same
                                        // combination port by the id stored in Pairing. Its net
                                        // source leads to a combination passive port, and the port
                                        // connector linked to that passive port's index is its
                                        // counterpart here.
                                        iActiveConnector activeConnectorPair = ac.MyOwner.ActiveConnectors.Find(acon => acon.Id == acBaseCom.Pairing);
                                        iActiveConnector activeConnectorPairPort = cPrj.GetCore.ActiveConnector.NetSource(activeConnectorPair.Net);
                                        if (activeConnectorPairPort != null)
                                        {
                                            iPassivePort pairPP = activeConnectorPairPort.MyOwner.Owner;
                                            iActiveConnector activeConnector2 = port.ActiveConnectors.FirstOrDefault(acon2 => acon2.ConnectorLink == pairPP.Index);
                                            if (activeConnector2.Connected)
                                            {
                                                // A connected counterpart must also have an A or B
                                                // hardware source that differs from the first one,
                                                // so a pair needs one A and one B source. A with A,
                                                // or B with B, reports the counterpart.
                                                iActiveConnector hwSourcePair = mPrj.GetCore.ActiveConnector.NetSource(activeConnector2.Net);
                                                if ((hwSourcePair == null) || ((hwSourcePair.HardwareType != ConnectorHardwareTyp.B_HARDWARE) && (hwSourcePair.HardwareType != ConnectorHardwareTyp.A_HARDWARE)))
                                                {
                                                    BuildError biErr = new BuildError(activeConnector2.Id, Build_Error_checkConnectors_PairABConnectionMissing, activeConnector2.TableName, activeConnector2.Index, mPrj);
                                                    if (!buildErrorListe.Contains(biErr))
                                                    {
                                                        buildErrorListe.Add(biErr);
                                                    }
                                                }
                                                else if (hwSource.HardwareType == hwSourcePair.HardwareType)
                                                {
                                                    BuildError biErr = new BuildError(activeConnector2.Id, Build_Error_checkConnectors_PairABConnectionMissing, activeConnector2.TableName, activeConnector2.Index, mPrj);
                                                    if (!buildErrorListe.Contains(biErr))
                                                    {
                                                        buildErrorListe.Add(biErr);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Logikverbindung
                                    else if (acBaseCom.HardwareType == ConnectorHardwareTyp.NEED_HARDWARE)
                                    {
                                        // A connector that needs hardware requires an A or B
                                        // hardware source on the main net. This error is added
                                        // without the duplicate check used for pairings.
                                        iActiveConnector hwSource = mPrj.GetCore.ActiveConnector.NetSource(activeConnector.Net);
                                        if ((hwSource == null) || ((hwSource.HardwareType != ConnectorHardwareTyp.B_HARDWARE) && (hwSource.HardwareType != ConnectorHardwareTyp.A_HARDWARE)))
                                        {
                                            buildErrorListe.Add(new BuildError(activeConnector.Id, Build_Error_checkConnectors_HardwareConnectionMissing, activeConnector.TableName, activeConnector.Index, mPrj));
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Gives each combination resource the mapping of the main resource it corresponds to;
        /// resources with no match get no mapping set here. Example: resource 5 of a combination
        /// bound at table T, index 2 takes the mapping of the main resource bound to T, 2 at
        /// address 5.
        /// </summary>
        public static void SetCombinationMapping(IMainCore MainProject, ICombinationCore CombinationProject, iActivePort combinationPort)
        {
            IResourceItem[] resources = CombinationProject.GetCore.Resources.All;
            foreach (IResourceItem res in resources)
            {
                // The combination resource's index serves as the address within the port's binding
                // in the main project.
                int address = res.Index;
                string tablename = combinationPort.TableName;
                int bindindex = combinationPort.Index;
                IResourceItem mainResource = MainProject.GetCore.Resources.ByBindingAndAddress(tablename, bindindex, address);

                if (mainResource == null)
                {
                    // Falls Port im Combination verbunden ist, im Main aber nicht, muß versucht werden den ResourceIndex zu finden
                    iActiveConnector connComb = CombinationProject.GetCore.ActiveConnector.CombinationConnectorWithNet(address);
                    iActivePort pPort = connComb.MyOwner;
                    iPassivePort coPP = pPort.Owner;
                    int coPPIndex = coPP.Index;
                    iActiveConnector activeConnector = MainProject.GetCore.ActiveConnector.ByBindingAndConnectorLink(tablename, bindindex, coPPIndex);
                    int address2 = activeConnector.Net;
                    foreach (IResourceItem r in MainProject.GetCore.Resources.All)
                    {
                        if ((r.Index == address2) && (r.BindTableName == "") && (r.BindIndex == 0))
                        {
                            mainResource = r;
                            break;
                        }
                    }

                    // Wenn hier ein Resource mainResource gefunden wurde kann der Factor vom passiven Port im Combination gesetzt werden um die richtige Berechnung durchzuführen
                    // Dieses sollte zwar durch checkCombinationConnectors bereits erledigt sein, jedoch darf das nicht sein
                    // checkCombinationConnectors prüft immer die "richtige" Verbindung
                    // Ist an diesem Connectoren jedoch ein Combination+Ports+Connector angehängt wird diese nicht mitgeprüft
                    // deswegen ist hier für die dynamische Verbindung noch extra ein hier vorhandener Check in die Combination-Project notwendig
                    if (mainResource != null)
                    {
                        // When the fallback finds a resource, the passive port that drives that
                        // main net passes its Factor to the combination passive port. That port is
                        // written back with Update only when the value differs.
                        iActiveConnector mainConn = MainProject.GetCore.ActiveConnector.NetSource(mainResource.Index);
                        if (mainConn != null)
                        {
                            iActivePort mainPort = mainConn.MyOwner;
                            iPassivePort mainPP = mainPort.Owner;
                            if (coPP.Factor != mainPP.Factor)
                            {
                                coPP.Factor = mainPP.Factor;
                                CombinationProject.Update(coPP);
                            }
                        }
                    }
                }

                if (mainResource != null)
                {
                    // The mapping is set under the combination address, so the combination
                    // resource ends up with the same mapping value as its main resource.
                    int mapping = mainResource.Mapping;
                    CombinationProject.SetResourceMapping(address, mapping);
                }
            }
        }
    }
}
