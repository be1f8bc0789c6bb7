/*
 * Turns a project's active ports into a byte stream of app module calls and records most faults as
 * build errors instead of throwing. Generate walks the app-module and combination ports and hands
 * each one to a combination handler or an app-module handler. Process_AppModule validates a module
 * and gathers its configuration, memory, timer and connection handover data. It splits that data
 * into read and write entries and writes them around a call header through
 * convertHandoverDataToBinaryData. A combination port in a main project is checked connector by
 * connector against its inner combination project, and its resources are mapped. The inner project
 * is then generated into the same bindata. In the code shown, bindata and buildErrorList are only
 * ever appended to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Fmsc.Build.Errors;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.Fmsc.Build
{

    public partial class Generate_AppModuleCalls
    {
        /// <summary>
        /// Visits the ports from OfAppModulesAndCombinations in list order. A combination port
        /// inside a project that is itself an ICombinationCore only records
        /// Build_Error_Generate_CombinationInCombination and is skipped. In any other project a
        /// combination port goes to the combination handler, and plain app module ports go to the
        /// app module handler. Errors accumulate in buildErrorList, and the loop carries on after
        /// each one.
        /// </summary>
        public static void Generate(IProjectCore project, List<Byte> bindata, BuildErrorList buildErrorList, AppModuleCallList appModuleCallList)
        {
            List<iActivePort> ap = project.GetCore.ActivePort.OfAppModulesAndCombinations();

            foreach (iActivePort activePort in ap)
            {
                if (activePort.IsCombination)
                {
                    if (project is ICombinationCore)
                    {
                        buildErrorList.Add(new BuildError(activePort.Id, Build_Error_Generate_CombinationInCombination, activePort.TableName, activePort.Index, project));
                    }
                    else
                    {
                        _processCombinationAppModulesDependency(project, activePort, appModuleCallList, bindata,buildErrorList);
                    }
                }
                else
                {
                    _processAppModuleDependency(project, activePort, appModuleCallList, bindata, buildErrorList);
                }
            }
        }

        /// <summary>
        /// Emits one app module call: read records, then a header with call number, module number
        /// and CRC, then write records. Every early return adds exactly one BuildError before any
        /// byte is written, so a port rejected that way leaves bindata untouched. Exceptions from
        /// the configuration, memory, connection and check steps become errors with an empty id and
        /// index -1. The timer step has no catch, so an exception there leaves the method.
        /// </summary>
        private static void Process_AppModule(IProjectCore project, iActivePort activePort, AppModuleCallList appModuleCallList, List<byte> bindata, BuildErrorList buildErrorList)
        {
            List<IHandoverData> handoverData = new List<IHandoverData>();
            List<IHandoverData> INComingHandoverData = new List<IHandoverData>();
            List<IHandoverData> OutgoingHandoverData = new List<IHandoverData>();
            // The port id is looked up as a base object, and the app module is that object's
            // Owner, not the object itself. A missing object and an owner that isn't an
            // IBaseAppModule both report the same NoBase error.
            IBaseIdObject baseObject = project.BaseObjectProvider.Find(activePort.Id);
            if (baseObject == null)
            {
                buildErrorList.Add(new BuildError(activePort.Id, Build_Error_Process_AppModule_NoBase, activePort.TableName, activePort.Index, project));
                return;
            }
            IBaseAppModule appModule = baseObject.Owner as IBaseAppModule;
            if (appModule == null)
            {
                buildErrorList.Add(new BuildError(activePort.Id, Build_Error_Process_AppModule_NoBase, activePort.TableName, activePort.Index, project));
                return;
            }
            // Availability is tested in two steps: Veraltet gets its own outdated error, and every
            // value other than Verfuegbar is reported as blocked. Only Verfuegbar modules go on to
            // be built.
            if (appModule.Availability == eBaseAvailability.Veraltet)
            {
                buildErrorList.Add(new BuildError(activePort.Id, Build_Error_Process_AppModule_AvailabilityIsOutdated, activePort.TableName, activePort.Index, project));
                return;
            }
            if (appModule.Availability != eBaseAvailability.Verfuegbar)
            {
                buildErrorList.Add(new BuildError(activePort.Id, Build_Error_Process_AppModule_AvailabilityIsBlocked, activePort.TableName, activePort.Index, project));
                return;
            }

            if (appModule != null)
            {
                //Configuration
                try
                {
                    // Each _determine call returns the handover entries for one kind of resource.
                    // All of them are pooled in handoverData and ordered by address later. Because
                    // OrderBy is stable, the order of these calls only breaks ties between entries
                    // at the same address.
                    IHandoverData[] tempData = _determineConfigurationDependency(project, appModule, activePort, buildErrorList);
                    handoverData.AddRange(tempData);
                }
                catch (Exception)
                {
                    buildErrorList.Add(new BuildError("", Build_Error_Process_AppModule_ExceptionIn_determineConfiguration, "", -1, project));
                    return;
                }
                //Memory
                try
                {
                    IHandoverData[] memoryData = _determineMemoryDependency(project, appModule, activePort, buildErrorList);
                    handoverData.AddRange(memoryData);
                }
                catch (Exception)
                {
                    buildErrorList.Add(new BuildError("", Build_Error_Process_AppModule_ExceptionIn_determineMemory, "", -1, project));
                    return;
                }
                //Timer
                IHandoverData[] timerData = _determineTimerDependency(project, appModule, activePort, buildErrorList);
                handoverData.AddRange(timerData);
                //Connections
                try
                {
                    IHandoverData[] connectorData = _determineConnectionsDependency(project, appModule, activePort, buildErrorList);
                    handoverData.AddRange(connectorData);
                }
                catch (Exception)
                {
                    buildErrorList.Add(new BuildError("", Build_Error_Process_AppModule_ExceptionIn_determineConnections, "", -1, project));
                    return;
                }

                // Check connectors/net
                try
                {
                    // Neither check returns data; their results reach the caller only through
                    // buildErrorList.
                    _checkConnectorsDependency(project, appModule, activePort, buildErrorList);
                }
                catch (Exception)
                {
                    buildErrorList.Add(new BuildError("", Build_Error_Process_AppModule_ExceptionIn_checkConnectors, "", -1, project));
                    return;
                }
                // Check if minimal one connection is present
                try
                {
                    _checkMinimalConnectionPresent(project, activePort, buildErrorList);
                }
                catch (Exception)
                {
                    buildErrorList.Add(new BuildError("", Build_Error_Process_AppModule_ExceptionIn_checkMinimalConnectionPresent, "", -1, project));
                    return;
                }

                // Read entries form the incoming side and write entries the outgoing side, each
                // ordered by address. An entry whose Direction is neither Read nor Write lands in
                // neither list. The query is lazy and is enumerated again when the bytes are
                // written, so the output follows address order over handoverData.
                IOrderedEnumerable<IHandoverData> nearRange = from h in handoverData where (h.Direction == DataDirection.Read) orderby h.Address select h;
                INComingHandoverData.AddRange(nearRange);
                // The gap check runs on each direction separately, after ordering by address. Gap
                // errors don't stop the bytes from being written.
                checkForAddressGap(activePort, INComingHandoverData, buildErrorList, project);

                IOrderedEnumerable<IHandoverData> farRange = from h in handoverData where (h.Direction == DataDirection.Write) orderby h.Address select h;
                OutgoingHandoverData.AddRange(farRange);
                checkForAddressGap(activePort, OutgoingHandoverData, buildErrorList, project);   


                INComingHandoverData.Sort(compareHandoverData);
                OutgoingHandoverData.Sort(compareHandoverData);

                //Second: Convert HandoverData to BinaryData
                convertHandoverDataToBinaryData(nearRange, bindata);
                // The incoming records have just been written. First throws if appModuleCallList
                // has no entry with this module number, and nothing here catches it, so the list
                // must hold every module being built. If there are duplicates, the first entry in
                // list order wins.
                uint CallNumber = (uint)(from e in appModuleCallList
                                         where e.ModulNumber == appModule.ModuleNumber
                                         select e.CallNumber).First();


                // The call header is one option byte, then the call number as four bytes from
                // BitConverter (little-endian on common platforms), then the module number in its
                // BitConverter form, then the CRC bytes. For call number 3 on a little-endian
                // machine, the header byte is followed by 03 00 00 00.
                bindata.Add((byte)eBinaryConfigOptions.AppModuleCallHeader);
                bindata.AddRange(BitConverter.GetBytes(CallNumber));


                bindata.AddRange(BitConverter.GetBytes(appModule.ModuleNumber));
                bindata.AddRange(appModule.Crc);

                // Outgoing records close the call, so inputs come before the header and outputs
                // come after the CRC.
                convertHandoverDataToBinaryData(farRange, bindata);
            }
        }

        /// <summary>
        /// Writes one tagged record per handover entry, in the order given. The type tests are
        /// separate ifs, not else-ifs. An entry that implements several handover interfaces
        /// therefore writes one record per match, in the order memory, connector, constant, timer,
        /// noop, and an entry that matches none writes nothing. Addresses are cast to UInt16 and
        /// written as two bytes. If the source is a wider integer, the default unchecked cast turns
        /// 70000 into 4464 (70000 − 65536).
        /// </summary>
        private static void convertHandoverDataToBinaryData(IOrderedEnumerable<IHandoverData> handoverData, List<Byte> bindata)
        {
            foreach (IHandoverData h in handoverData)
            {
                if (h is IHandoverDataMemory)
                {
                    IHandoverDataMemory hm = (IHandoverDataMemory)h;
                    if (hm.Direction == DataDirection.Read)
                    {
                        // A memory record is three bytes, a direction tag plus an address. A read
                        // of address 0x0102 on a little-endian machine gives the tag followed by
                        // 02 01.
                        bindata.Add((byte)eBinaryConfigOptions.InputMemory_16bit);
                    }
                    else
                    {
                        bindata.Add((byte)eBinaryConfigOptions.OutputMemory_16bit);
                    }
                    bindata.AddRange(BitConverter.GetBytes((UInt16)hm.Memory));
                }
                if (h is IHandoverDataConnector)
                {
                    IHandoverDataConnector hc = (IHandoverDataConnector)h;
                    // A connector picks one of four tags from its direction and Inverted, then
                    // writes the same two-byte address field as a memory record.
                    if (h.Direction == DataDirection.Read)
                    {
                        if (hc.Inverted == false)
                        {
                            bindata.Add((byte)eBinaryConfigOptions.InputConnector_8bit);
                        }
                        else
                        {
                            bindata.Add((byte)eBinaryConfigOptions.InputConnector_8bit_inv);
                        }

                    }
                    else
                    {
                        if (hc.Inverted == true)
                        {
                            bindata.Add((byte)eBinaryConfigOptions.OutputConnector_8bit_inv);
                        }
                        else
                        {

                            bindata.Add((byte)eBinaryConfigOptions.OutputConnector_8bit);
                        }

                    }

                    bindata.AddRange(BitConverter.GetBytes((UInt16)hc.Memory));
                }
                if (h is IHandoverDataConstant)
                {
                    IHandoverDataConstant hc = (IHandoverDataConstant)h;
                    // The constant's raw value follows its tag in whatever width BitConverter
                    // gives for ValueRaw's type; no address is written.
                    bindata.Add((byte)eBinaryConfigOptions.MemoryContant32Bit);
                    bindata.AddRange(BitConverter.GetBytes(hc.ValueRaw));
                }
                if (h is IHandoverDataTimer)
                {
                    IHandoverDataTimer ht = (IHandoverDataTimer)h;
                    if (ht.Direction == DataDirection.Read)
                    {
                        bindata.Add((byte)eBinaryConfigOptions.InputTimer);
                    }
                    else
                    {
                        bindata.Add((byte)eBinaryConfigOptions.OutputTimer);
                    }
                    // Timer records mirror memory records: a direction tag, then the timer number
                    // as two bytes.
                    bindata.AddRange((BitConverter.GetBytes((UInt16)ht.Timer)));
                }

                if (h is IHandoverDataNoop)
                {
                    // A noop is the bare tag with no payload.
                    bindata.Add((byte)eBinaryConfigOptions.NoopHeader);
                }
            }
        }

        /// <summary>
        /// Acts only when the project is an IMainCore; in any other project nothing is written and
        /// no error is added. The port's passive owner must itself be owned by an
        /// IPassiveCombination, whose Name selects the inner combination project. Connector check
        /// errors don't stop the build. A failure while mapping resources is reported under the
        /// CombinationInCombination code, and the inner project is generated into the same bindata
        /// either way.
        /// </summary>
        private static void Process_CombinationAppModules(IProjectCore project, iActivePort activePort, AppModuleCallList appModuleCallList, List<byte> bindata, BuildErrorList buildErrorList)
        {
            IMainCore Mainproject = project as IMainCore;
            if (Mainproject != null)
            {
                string name = string.Empty;
                iPassivePort pp = activePort.Owner;
                // combPP is dereferenced without a null test, so a port whose owner chain doesn't
                // end in an IPassiveCombination throws here.
                IPassiveCombination combPP = pp.Owner as IPassiveCombination;

                name = combPP.Name;
                ICombinationCore combinationPrj = Mainproject.GetMainCore.CombinationProject.ByName(name);


                checkCombinationConnectors(Mainproject, combinationPrj, activePort, buildErrorList);


                try
                {
                    _setCombinationMappingDependency(Mainproject, combinationPrj,activePort);
                }
                catch (Exception)
                {
                    buildErrorList.Add(new BuildError("", Build_Error_Generate_CombinationInCombination, "",-1, project));
                }
                _generateDependency(combinationPrj, bindata, buildErrorList, appModuleCallList);
            }
        }

        /// <summary>
        /// Checks each outer connector of a combination port against the inner combination project.
        /// A forced, unconnected connector is an error. Otherwise ConnectorLink picks the inner
        /// passive port by index, which must have exactly one active port whose first connector is
        /// connected. For sink connectors, the other inner connectors on that connector's net
        /// decide whether the outer pin must reach A or B hardware. For paired connectors, they
        /// also decide whether the two halves land on opposite hardware sides.
        /// </summary>
        private static void checkCombinationConnectors(IMainCore mPrj, ICombinationCore cPrj, iActivePort port, BuildErrorList buildErrorListe)
        {
            if (port.ActiveConnectors != null)
            {
                foreach (iActiveConnector connector in port.ActiveConnectors)
                {
                    // This is true only when a forced connector is unconnected. All other
                    // connectors go on to the inner checks.
                    if (connector.ForceConnect && !connector.Connected)
                    {
                        buildErrorListe.Add(new BuildError(connector.Id, Build_Error_determineConnections_ConnectorNotConnected, connector.TableName, connector.Index, mPrj));
                    }
                    else
                    {
                        // The result of ByIndex is used without a null test, and
                        // ActiveConnectors[0] assumes the single active port has at least one
                        // connector.
                        iPassivePort cPorts = cPrj.GetCore.PassivePort.ByIndex(connector.ConnectorLink);
                        if ((cPorts.ActivePorts == null) || (cPorts.ActivePorts.Count != 1) || (!cPorts.ActivePorts[0].ActiveConnectors[0].Connected))
                        {
                            buildErrorListe.Add(new BuildError(connector.Id, Build_Error_checkCombinationConnectors_ConnectorWithoutInnerActivePort, connector.TableName, connector.Index, mPrj));
                        }
                        else
                        {
                            // In der Kombination muss eine Verbindung zum Fmsc bestehen
                            // OUT 1 PIN -> [Kombination] -> INTERN -> INTERN-ACTIVE-PORT-> [EXTERN]
                            // IN 1 PIN <- [Kombination] <- INTERN <- INTERN-ACTIVE-PORT<- [EXTERN]                            
                            if (connector.Data_Direction == BaseConnectorDataDirection.Senke)
                            {
                                // acIm is the inner connector linked to this outer pin. Every
                                // other connector on its net in the combination project has its
                                // base definition checked.
                                iActiveConnector acIm = cPorts.ActivePorts[0].ActiveConnectors[0];
                                if (acIm.Connected)
                                {
                                    // Removing acIm leaves only the other connectors on the net to
                                    // examine.
                                    List<iActiveConnector> cps = cPrj.GetCore.ActiveConnector.WithNet(acIm.Net);
                                    cps.Remove(acIm);
                                    foreach (iActiveConnector acon in cps)
                                    {
                                        // Connectors whose id doesn't resolve to an iBaseConnector
                                        // are skipped.
                                        iBaseConnector acBase = cPrj.BaseObjectProvider.Find(acon.Id) as iBaseConnector;
                                        if (acBase != null)
                                        {                                            
                                            // A connector with Pairing set is half of an A/B pair.
                                            // Its outer pin must be driven by a net source of A or
                                            // B hardware; a missing source or any other hardware
                                            // type gives PairABConnectionMissing.
                                            if (acBase.Pairing != null)
                                            {
                                                // A oder B ausgang
                                                // Set erst den Masterport
                                                iActiveConnector myMasterConnector = mPrj.GetCore.ActiveConnector.NetSource(connector.Net);
                                                // Nicht verbunden
                                                // Ausgang oder Eingang
                                                    if ((myMasterConnector==null) || ((myMasterConnector.HardwareType != ConnectorHardwareTyp.A_HARDWARE) && (myMasterConnector.HardwareType != ConnectorHardwareTyp.B_HARDWARE)))
                                                    {
                                                        BuildError be = new BuildError(connector.Id, Build_Error_checkConnectors_PairABConnectionMissing, connector.TableName, connector.Index, mPrj);
                                                        // The same pair error can come up again on later
                                                        // passes for the same connector, so it is added only
                                                        // when Contains finds no equal entry.
                                                        if (!buildErrorListe.Contains(be))
                                                        {
                                                            buildErrorListe.Add(be);
                                                        }
                                                    }
                                                    // Wenn verbunden, dann mit B bzw A verbinden
                                                    else
                                                    {
                                                        // Das gepaarte Komperator Signal ist ein Ausgang
                                                        // und ist mit einem Eingang verbunden
                                                        iActiveConnector pairConnector =
                                                            acon.MyOwner.ActiveConnectors.Find(
                                                                acon2 => acon2.Id == acBase.Pairing);
                                                        // The partner is found on the same owner by the
                                                        // Pairing id, and then its net source inside the
                                                        // combination. The passive port index of that source
                                                        // is the ConnectorLink of the outer connector that
                                                        // carries the partner signal.
                                                        iActiveConnector pairMasterConnector =
                                                            cPrj.GetCore.ActiveConnector.NetSource(
                                                                pairConnector.Net);
                                                        // If the partner's net has no source inside the
                                                        // combination, the pair isn't checked further and no
                                                        // error is added.
                                                        if (pairMasterConnector != null)
                                                        {
                                                            iPassivePort pairPP = pairMasterConnector.MyOwner.Owner;
                                                            // Jetzt innere Verbindung bilden
                                                            iActiveConnector myIntern =
                                                                port.ActiveConnectors.FirstOrDefault(
                                                                    acon2 => acon2.ConnectorLink == pairPP.Index);
                                                            // myIntern comes from FirstOrDefault and is used
                                                            // without a null test, so the port must have a
                                                            // connector linked to pairPP. An unconnected partner
                                                            // pin adds no error.
                                                            if (myIntern.Connected)
                                                            {
                                                                // The partner pin must also reach A or B hardware,
                                                                // on the opposite side from the first pin. For
                                                                // example, if this pin's source is A_HARDWARE, the
                                                                // partner's must be B_HARDWARE, and A with A or B
                                                                // with B is reported.
                                                                iActiveConnector myMasterIntern =
                                                                    mPrj.GetCore.ActiveConnector.NetSource(myIntern.Net);
                                                                // nicht verbunden
                                                                if ((myMasterIntern==null) || ((myMasterIntern.HardwareType != ConnectorHardwareTyp.A_HARDWARE) && (myMasterIntern.HardwareType != ConnectorHardwareTyp.B_HARDWARE)))
                                                                {
                                                                    // This error is filed under the partner pin, not the
                                                                    // connector being looped over.
                                                                    BuildError be = new BuildError(myIntern.Id,
                                                                        Build_Error_checkConnectors_PairABConnectionMissing,
                                                                        myIntern.TableName, myIntern.Index, mPrj);
                                                                    if (!buildErrorListe.Contains(be))
                                                                    {
                                                                        buildErrorListe.Add(be);
                                                                    }
                                                                }
                                                                else if (myMasterConnector.HardwareType ==
                                                                         myMasterIntern.HardwareType)
                                                                {
                                                                    // A pair whose halves share a hardware type gets the
                                                                    // same error code as a missing connection.
                                                                    BuildError
                                                                        be =
                                                                            new BuildError(myIntern.Id,
                                                                                Build_Error_checkConnectors_PairABConnectionMissing,
                                                                                myIntern.TableName, myIntern.Index, mPrj);
                                                                    if (!buildErrorListe.Contains(be))
                                                                    {
                                                                        buildErrorListe.Add(be);
                                                                    }
                                                                }

                                                            }

                                                        }
                                                    }
                                            }
                                            else
                                            {
                                                // An unpaired connector only matters when its base
                                                // demands hardware; the outer pin's net source must
                                                // then be A or B hardware.
                                                if (acBase.HardwareType == ConnectorHardwareTyp.NEED_HARDWARE)
                                                {
                                                    iActiveConnector myHW =
                                                        mPrj.GetCore.ActiveConnector.NetSource(connector.Net);

                                                    if ((myHW==null) || ((myHW.HardwareType != ConnectorHardwareTyp.A_HARDWARE) && (myHW.HardwareType != ConnectorHardwareTyp.B_HARDWARE)))
                                                    {
                                                        // This error has no duplicate check, so one outer
                                                        // pin can report it once per matching inner
                                                        // connector.
                                                        buildErrorListe.Add(new BuildError(connector.Id,
                                                            Build_Error_checkConnectors_HardwareConnectionMissing,
                                                            connector.TableName, connector.Index, mPrj));
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives each combination resource the mapping of a main project resource. The first try is
        /// a main resource bound to this port's table name and index, with the combination
        /// resource's index as its address. Failing that, the combination connector on that net
        /// leads to its passive port, whose index finds the matching outer connector. That
        /// connector's net then picks an unbound main resource with the same index. For example,
        /// combination resource 5 on port table T, index 2, is first looked up as (T, 2, 5).
        /// </summary>
        public static  void SetCombinationMapping(IMainCore MainProject, ICombinationCore CombinationProject,iActivePort combinationPort)
        {
            IResourceItem[] ri = CombinationProject.GetCore.Resources.All;
            foreach (IResourceItem res in ri)
            {
                int resIndex = res.Index;
                String tableName = combinationPort.TableName;
                int index = combinationPort.Index;
                IResourceItem resMain = MainProject.GetCore.Resources.ByBindingAndAddress(tableName,
                    index, resIndex);
                if (resMain==null)
                {
                    // ac and mainAc are used without null tests. When no bound resource exists,
                    // the combination must have a combination connector on this net, and the main
                    // port must have a connector linked to its passive port.
                    iActiveConnector ac = CombinationProject.GetCore.ActiveConnector.CombinationConnectorWithNet(resIndex);
                    iActivePort combinationActivePort = ac.MyOwner;
                    iPassivePort combinationPassivePort = combinationActivePort.Owner;
                    int preBindingIndex = combinationPassivePort.Index;
                    iActiveConnector mainAc = MainProject.GetCore.ActiveConnector.ByBindingAndConnectorLink(tableName, index,
                        preBindingIndex);
                    
                    int resourceIndex = mainAc.Net;
                    foreach (IResourceItem mainRes in MainProject.GetCore.Resources.All)
                    {
                        // Only a main resource with an empty bind table name and bind index 0
                        // qualifies, and the first match wins.
                        if ((mainRes.Index==resourceIndex) && (mainRes.BindTableName=="") && (mainRes.BindIndex==0))
                        {
                            resMain = mainRes;
                            break;
                        }
                    }
                    if (resMain != null)
                    {
                        // When the fallback finds a resource, the combination passive port takes
                        // the Factor of the passive port that drives that net in the main project.
                        // Update is called only when the two factors differ. A net without a
                        // source leaves the factor alone, but the resource is still mapped.
                        iActiveConnector mainrace =MainProject.GetCore.ActiveConnector.NetSource(resMain.Index);
                        if (mainrace != null)
                        {
                            iActivePort mainActivePort = mainrace.MyOwner;
                            iPassivePort mrPP = mainActivePort.Owner;
                            if (combinationPassivePort.Factor != mrPP.Factor)
                            {
                                combinationPassivePort.Factor = mrPP.Factor;
                                CombinationProject.Update(combinationPassivePort);
                            }
                        }
                    }

                }
                // A resource with no match in either path gets no SetResourceMapping call.
                if (resMain!=null)
                {
                    int targetAddress = resMain.Mapping;
                    CombinationProject.SetResourceMapping(resIndex, targetAddress);
                }
            }

        }

    }

}
