/*
 * Builds the binary program sequence module, number 118, for a project. It first maps memory and
 * timer resources to compact indices. It then encodes device input connectors, application module
 * calls and device output connectors as byte records, and runs net, flag and application module
 * checks. The bytes become a module only when every collected build entry is a warning. Each step
 * is reached through a static delegate field, so the public Generate entry and any single step can
 * be swapped, as the nested NUnit test does. Resource mapping must run before port encoding,
 * because the encoder reads each net's Mapping value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.CyraBex.Data;
using NUnit.Framework;

namespace Cyvofen.CyraBex.Builder
{
    public partial class Generator_ProgrammAblaufPlan
    {
        /// <summary>
        /// Port encoding steps for the input (Quelle) and output (Senke) directions. They are held
        /// in static delegate fields so tests can replace them with stubs; a replacement is
        /// process-wide and stays in effect for every later call.
        /// </summary>
        private static ProcessDevicePortsDelegate _Process_DevicePortsInput_Dependency = new ProcessDevicePortsDelegate(Process_DevicePortsInput);
        private static ProcessDevicePortsDelegate _Process_DevicePortsOutput_Dependency = new ProcessDevicePortsDelegate(Process_DevicePortsOutput);

        /// <summary>
        /// Runs first in processGenerate; if it is replaced with a no-op, port encoding uses
        /// whatever Mapping values the resources already carry.
        /// </summary>
        private static Generate_ResourceMappingDelegate _Generate_ResourceMapping_Dependency = new Generate_ResourceMappingDelegate(Generator_ProgrammAblaufPlan.Generate_ResourceMapping);
        private static Generate_AppModuleCallsDelegate _Generate_AppModuleCallsDependency = Generate_AppModuleCalls.Generate;

        /// <summary>
        /// Target of the public Generate; OverrideGenerateImplementation swaps it out.
        /// </summary>
        private static Generate_ProgrammAblaufPlanDelegate _GenerateDelegate = new Generate_ProgrammAblaufPlanDelegate(processGenerate);
        /// <summary>
        /// checkNets returns null when it finds nothing, while checkFlags and checkAppModules
        /// return a list that may be empty, so processGenerate null-checks every result.
        /// </summary>
        private static CheckNetsDelegate _CheckNetsDependency = new CheckNetsDelegate(checkNets);
        private static CheckFlagsDelegate _CheckFlagsDependency = new CheckFlagsDelegate(checkFlags);
        private static CheckAppModulesDelegate _CheckAppModulesDependency = new CheckAppModulesDelegate(checkAppModules);

        /// <summary>
        /// Message IDs sent together with the progress percentages 5, 25, 80 and 100; they are
        /// keys, not display text.
        /// </summary>
        static readonly string Message_ID_Progress_VerarbeiteDeviceInputs = "Cyvofen_Id_Messages_Generator_ProgrammAblaufPlan_Progress_VerarbeiteDeviceInputs";
        static readonly string Message_ID_Progress_VerarbeiteAppModule = "Cyvofen_Id_Messages_Generator_ProgrammAblaufPlan_Progress_VerarbeiteAppModule";
        static readonly string Message_ID_Progress_VerarbeiteDeviceOutputs = "Cyvofen_Id_Messages_Generator_ProgrammAblaufPlan_Progress_VerarbeiteDeviceOutputs";
        static readonly string Message_ID_Progress_BeendePapGenerierung = "Cyvofen_Id_Messages_Generator_ProgrammAblaufPlan_Progress_BeendePapGenerierung";

        #region Methoden, die von aussen aufgerufen werden können
        /// <summary>
        /// Replaces the whole pipeline for every later Generate call, including the built-in
        /// checks.
        /// </summary>
        public static void OverrideGenerateImplementation(Generate_ProgrammAblaufPlanDelegate generateDelegate)
        {
            _GenerateDelegate = generateDelegate;
        }

        /// <summary>
        /// Returns null when at least one non-warning entry ends up in buildErrorList; the list is
        /// filled either way so callers can report why. sendJobProgress may be null.
        /// </summary>
        public static IModul Generate(IProjectCore project, AppModuleCallList appModuleCallList, out BuildErrorList buildErrorList, BuildJobProgressChanged sendJobProgress)
        {
            return _GenerateDelegate(project, appModuleCallList, out buildErrorList, sendJobProgress);
        }
        #endregion

        private static IModul processGenerate(IProjectCore project, AppModuleCallList appModuleCallList, out BuildErrorList buildErrorList, BuildJobProgressChanged sendJobProgress)
        {
            #region Generiere PAP-Binär-Daten
            buildErrorList = new BuildErrorList();
            Core.Binary.BinaryData bindata = new Core.Binary.BinaryData();

            // Must precede the input encoding: process_DevicePorts writes
            // Resources.ByIndex(net).Mapping into each record, and those values are assigned here.
            _Generate_ResourceMapping_Dependency(project);
            if (sendJobProgress != null)
            {
                sendJobProgress(5, Message_ID_Progress_VerarbeiteDeviceInputs);
            }
            List<byte> inputbindata = new List<byte>();
            // A null callback is passed, so the per-connector progress inside process_DevicePorts
            // is skipped and only the coarse percentages here are sent.
            _Process_DevicePortsInput_Dependency(project, inputbindata, buildErrorList, null);
            if (sendJobProgress != null)
            {
                sendJobProgress(25, Message_ID_Progress_VerarbeiteAppModule);
            }
            // The segment order in the output is inputs, app module calls, outputs, terminator; it
            // is fixed by the order of these Add calls, not by when each segment was built.
            bindata.Add(inputbindata);
            List<byte> appModuleCallsBindata = new List<byte>();
            _Generate_AppModuleCallsDependency(project, appModuleCallsBindata, buildErrorList, appModuleCallList);
            if (sendJobProgress != null)
            {
                sendJobProgress(80, Message_ID_Progress_VerarbeiteDeviceOutputs);
            }
            bindata.Add(appModuleCallsBindata);
            List<byte> outputbindata = new List<byte>();
            // Outputs are encoded before the checks but appended after them; the checks only read
            // the project.
            _Process_DevicePortsOutput_Dependency(project, outputbindata, buildErrorList, null);
            // Check results are merged into the same list the encoders already filled, so a single
            // BuildErrorList carries all entries.
            var tempList = _CheckNetsDependency(project);
            if (tempList != null)
            {
                buildErrorList.AddRange(tempList);
            }
            tempList = _CheckFlagsDependency(project);
            if (tempList != null)
            {
                buildErrorList.AddRange(tempList);
            }
            tempList = _CheckAppModulesDependency(project);
            if (tempList != null)
            {
                buildErrorList.AddRange(tempList);
            }
            if (sendJobProgress != null)
            {
                sendJobProgress(100, Message_ID_Progress_BeendePapGenerierung);
            }
            bindata.Add(outputbindata);
            // 0x1F closes the byte stream before the module number and CRC are appended.
            bindata.Add((byte)0x1F);
            #endregion

            IModul module = null;
            // TrueForAll on an empty list is also true, so the Count test only short-circuits. A
            // single non-warning entry leaves module null and skips the number and CRC.
            if (buildErrorList.Count == 0 || buildErrorList.TrueForAll(be => be.IsWarning))
            {
                // The number 118 is appended to the data and also set on the Modul object.
                bindata.AddModuleNr(118u);
                bindata.AddCRC();

                module = new CyraBex.Modules.Modul(bindata.ToByteArray());
                module.ModulNumber = 118u;
            }

            return module;
        }

        private static void Process_DevicePortsInput(IProjectCore project, List<byte> bindata, BuildErrorList buildErrorList, BuildJobProgressChanged sendChanged)
        {
            process_DevicePorts(project, bindata, buildErrorList, sendChanged, BaseConnectorDataDirection.Quelle);
        }

        private static void Process_DevicePortsOutput(IProjectCore project, List<byte> bindata, BuildErrorList buildErrorList, BuildJobProgressChanged sendChanged)
        {
            process_DevicePorts(project, bindata, buildErrorList, sendChanged, BaseConnectorDataDirection.Senke);
        }

        /// <summary>
        /// For each device in ascending device number, walks its active ports and their connectors.
        /// For every connector whose base connector has the requested direction and a net, it
        /// writes one record into bindata. A connector without a net gets a NotConnected error and
        /// no bytes.
        /// </summary>
        private static void process_DevicePorts(IProjectCore project, List<byte> bindata, BuildErrorList buildErrorList, BuildJobProgressChanged sendChanged, BaseConnectorDataDirection direction)
        {
            // Sorted in place, so a device's position in this array becomes the device index
            // written into the stream; e.g. used numbers {7, 3} become {3, 7}, so device 3 is
            // encoded as 0 and device 7 as 1.
            int[] usedDeviceNrs = project.GetCore.PassiveDevice.UsedDeviceNr;
            int connectorCount = 0;

            // The connector total is only the divisor for per-connector progress, so it is read
            // only when a callback exists; without one, connectorCount stays 0 but is never
            // divided by.
            if (sendChanged != null)
            {
                connectorCount = project.GetCore.ActiveConnector.CountDeviceActiveConnectors;
            }

            int sumCounter = 1;
            Array.Sort(usedDeviceNrs);
            for(uint deviceNrIndex = 0; deviceNrIndex<usedDeviceNrs.Length; deviceNrIndex++)
            {
                int deviceNrValue = usedDeviceNrs[deviceNrIndex];
                // The input pass brackets each device with marker bytes 29 and 30, each followed
                // by the device index, even when the device has no matching connectors; e.g.
                // device index 1 with no inputs still yields 29,1,30,1. The output pass writes no
                // brackets.
                if (direction == BaseConnectorDataDirection.Quelle) //Dependency 1 Pport Device
                {
                    bindata.Add((byte)29);
                    bindata.Add((byte)deviceNrIndex);
                }
                IEnumerable<iActivePort> portlist = project.GetCore.ActivePort.ByDeviceNumber(deviceNrValue);
                foreach (var actPort in portlist)
                {
                    List<iActiveConnector> activeConnectorlist = actPort.ActiveConnectors;
                    foreach (var actCon in activeConnectorlist)
                    {
                        // Connectors whose base object is not an iBaseConnector, or which point
                        // the other way, are skipped without an entry but still count toward
                        // progress.
                        var baseConnector = project.GetCore.BaseObject.ById(actCon.Id) as iBaseConnector;
                        if ((baseConnector != null) && (baseConnector.DataDirection == direction))
                        {
                            // A net of -1 means no net; such a connector gets an error instead of
                            // a record.
                            if (actCon.Net > -1)
                            {
                                //Net-bind index ändern für Mapping!!!!
                                int netIndex = project.GetCore.Resources.ByIndex(actCon.Net).Mapping;
                                uint portAddress = baseConnector.Address;
                                uint baseConnectorIOMask = baseConnector.IO_Mask;
                                // A nonzero IO mask selects a bit-assignment record carrying an
                                // extra mask byte; a zero mask selects a resource-mapping record,
                                // where outputs pick 19 or 18 by process type.
                                if (baseConnectorIOMask > 0)
                                {
                                    if (direction == BaseConnectorDataDirection.Quelle)
                                    {
                                        bindata.Add((byte)1); //206 DIO bitZuordnung
                                    }
                                    else //direction == BaseConnectorDataDirection.Output
                                    {
                                        bindata.Add((byte)10); //206 PIO bitZuordnung
                                    }
                                }
                                else
                                {
                                    if (direction == BaseConnectorDataDirection.Quelle)
                                    {
                                        bindata.Add((byte)7); //2.0.1: 203(<=200) //2.0.2: 201 Ressource Input //206 resourcenMapping
                                    }
                                    else
                                    {
                                        if (baseConnector.ProcessType == BaseConnectorProcessType.Normal)
                                        {
                                            bindata.Add((byte)19); //206 resourcenMapping
                                        }
                                        else
                                        {
                                            bindata.Add((byte)18); //206 resourcenMapping
                                        }
                                    }
                                }
                                // Record layout: type byte, device index, port address, optional
                                // mask byte, then the net's mapped index as two bytes. E.g. an
                                // input with mask 0x04 at address 2 on device index 0, mapped to
                                // 5, gives 1,0,2,4,5,0 on a little-endian machine; without a mask
                                // it gives 7,0,2,5,0. The byte casts keep only the low 8 bits, so
                                // index 256 is written as 0.
                                bindata.Add((byte)deviceNrIndex);
                                bindata.Add((byte)portAddress);
                                if (baseConnectorIOMask > 0)
                                {
                                    bindata.Add((byte)baseConnectorIOMask);
                                }
                                // BitConverter uses the machine's byte order, little-endian on
                                // common platforms; the mapping is cut to 16 bits.
                                bindata.AddRange(BitConverter.GetBytes((UInt16)netIndex));
                            }
                            else
                            {
                                buildErrorList.Add(new BuildError(actCon.Id, "Cyvofen_Id_BuildError_DevicePort_NotConnected", (actCon as iDataItem).TableName, (actCon as iDataItem).Index, project));
                            }
                        }

                        if (sendChanged != null)
                        {
                            // sumCounter starts at 1 so the last connector reports 100; e.g. 4
                            // connectors report 25, 50, 75 and 100. It counts every connector
                            // visited, in either direction.
                            int progress = (int)(((float)sumCounter / (float)connectorCount) * 100);
                            sendChanged(progress, actCon.Id);
                            sumCounter++;
                        }
                    }
                }
                if (direction == BaseConnectorDataDirection.Quelle) //Dependency 1 Pport Device
                {
                    bindata.Add((byte)30);
                    bindata.Add((byte)deviceNrIndex);
                }
            }
        }

        /// <summary>
        /// Gives Memory and Timer resources separate zero-based counters in array order, and leaves
        /// other types unchanged. E.g. Memory, Timer, Memory, Timer yields mappings 0, 0, 1, 1.
        /// </summary>
        public static void Generate_ResourceMapping(IProjectCore project)
        {
            IResourceItem[] resources = project.GetCore.Resources.All;

            int enableIndex = 0;
            int outputIndex = 0;
            foreach (IResourceItem resItem in resources)
            {
                if (resItem.Type == ResourceType.Memory)
                {
                    project.SetResourceMapping(resItem.Index, outputIndex);
                    outputIndex++;
                }
                else if (resItem.Type == ResourceType.Timer)
                {
                    project.SetResourceMapping(resItem.Index, enableIndex);
                    enableIndex++;
                }
            }
        }

        /// <summary>
        /// Collects flag connectors, meaning those whose owner's owner is an IBaseFlag, and groups
        /// them by the passive port index of their active port.
        /// </summary>
        private static BuildErrorList checkFlags(IProjectCore project)
        {
            BuildErrorList bel = new BuildErrorList();
            ///Flags
            List<iActiveConnector> acList = project.GetCore.ActiveConnector.All();
            Dictionary<int, List<iActivePort>> flagUsage = new Dictionary<int, List<iActivePort>>();
            foreach (var item in acList)
            {
                IBaseIdObject baseParent = project.BaseObjectProvider.Find(item.Id);
                // Assumes every found object has two owner levels above it.
                IBaseIdObject parentDev = baseParent.Owner.Owner;
                if (parentDev is IBaseFlag)
                {
                    iActivePort actPort = item.MyOwner;
                    iPassivePort pasPort = actPort.Owner;
                    // One entry is added per connector, so an active port with two flag connectors
                    // counts twice under its passive port.
                    if (flagUsage.ContainsKey(pasPort.Index))
                    {
                        flagUsage[pasPort.Index].Add(actPort);
                    }
                    else
                    {
                        flagUsage.Add(pasPort.Index, new List<iActivePort> { actPort });
                    }

                    // An unconnected connector is reported as NotConnected; only a connected one
                    // with net -1 gets the mismatch entry, so each connector yields at most one of
                    // the two.
                    if (!item.Connected)
                    {
                        BuildError buildError = new BuildError(item.Id, "Cyvofen_Id_BuildError_CheckFlags_NotConnected", item.TableName, item.Index, project);
                        bel.Add(buildError);
                    }
                    else if (item.Net == -1)
                    {
                        BuildError buildError = new BuildError(item.Id, "Cyvofen_Id_BuildError_NetAndConnectedMissmatch", item.TableName, item.Index, project);
                        bel.Add(buildError);
                    }
                }
            }
            foreach (var flagitem in flagUsage)
            {
                // A passive flag port reached by exactly one connector entry gets an OnlyUsedOnce
                // entry, built with an extra true argument; any other count adds nothing.
                if (flagitem.Value.Count == 1)
                {
                    BuildError buildError = new BuildError(flagitem.Value[0].Id, "Cyvofen_Id_BuildError_CheckFlags_OnlyUsedOnce", flagitem.Value[0].TableName, flagitem.Value[0].Index, project, true);
                    bel.Add(buildError);
                }
            }

            // Always returns a list, possibly empty, never null.
            return bel;
        }

        private static BuildErrorList checkAppModules(IProjectCore project)
        {
            BuildErrorList bel = new BuildErrorList();
            // Throws a plain Exception instead of adding entries, which aborts processGenerate.
            Cyvofen.Core.Interfaces.ProjectInterfaces.IMainCore mainProject = project as Cyvofen.Core.Interfaces.ProjectInterfaces.IMainCore;
            if (mainProject == null)
            {
                throw new Exception("Das übergebene Projekt ist kein MainProject");
            }
            // A main project with no active ports gets one entry with empty id and table name.
            if (project.GetCore.ActivePort.All().Count == 0)
            {
                bel.Add(new BuildError(String.Empty, "Cyvofen_Id_BuildError_CheckAppModules_EmptyMainProject", String.Empty, 0, project));
            }

            ObservableCollection<Cyvofen.Core.Interfaces.ProjectInterfaces.ICombinationCore> combiList = mainProject.CombinationProjects;
            foreach (Cyvofen.Core.Interfaces.ProjectInterfaces.ICombinationCore combiItem in combiList)
            {
                // Active ports of the main project that belong to this combination, looked up by
                // its name.
                List<iActivePort> actPortCombiList = project.GetCore.ActivePort.OfCombinationProject(combiItem.Name);
                if (actPortCombiList.Count == 0)
                {
                    bel.Add(new BuildError(String.Empty, "Cyvofen_Id_BuildError_CheckAppModules_CombinationNotUsed", String.Empty, 0, combiItem));
                }
                // A combination with no active ports gets one entry on the combination itself,
                // plus one on the main project per referencing port. Unused and empty can both be
                // reported for the same combination.
                if (combiItem.GetCore.ActivePort.All().Count == 0)
                {
                    bel.Add(new BuildError(String.Empty, "Cyvofen_Id_BuildError_CheckAppModules_EmptyCombinationProject", String.Empty, 0, combiItem));
                    foreach (var actPort in actPortCombiList)
                    {
                        bel.Add(new BuildError(actPort.Id, "Cyvofen_Id_BuildError_CheckAppModules_EmptyCombinationProject", actPort.TableName, actPort.Index, mainProject));
                    }
                }
            }
            return bel;
        }

        /// <summary>
        /// Checks each unbound resource, meaning a bind index of 0 or an empty bind table name, as
        /// a net: it needs at least one connector and exactly one source connector.
        /// </summary>
        private static BuildErrorList checkNets(IProjectCore project)
        {
            BuildErrorList bel = new BuildErrorList();

            ///Nets
            IResourceItem[] resItemList = project.GetCore.Resources.All;
            if (resItemList != null && resItemList.Length > 0)
            {
                foreach (IResourceItem resItem in resItemList)
                {
                    // Resources that have both a bind index and a table name are skipped.
                    if (resItem.BindIndex == 0 ||
                        resItem.BindTableName == String.Empty)
                    {
                        List<iActiveConnector> actConList = project.GetCore.ActiveConnector.WithNet(resItem.Index);
                        if (actConList == null || actConList.Count == 0)
                        {
                            bel.Add(new BuildError(null, "Cyvofen_Id_BuildError_CheckNets_NoConnectors", VerificationResource.Table_Name, resItem.Index, project));
                        }
                        else
                        {
                            // Counts connectors flagged as source: 0 gives NoSource, 2 or more
                            // give MoreSources, and exactly 1 passes.
                            int countSource = actConList.FindAll(actCon => actCon.Is_Source == true).Count;
                            if (countSource == 0)
                            {
                                bel.Add(new BuildError(null, "Cyvofen_Id_BuildError_CheckNets_NoSource", VerificationResource.Table_Name, resItem.Index, project));
                            }
                            else if (countSource > 1)
                            {
                                bel.Add(new BuildError(null, "Cyvofen_Id_BuildError_CheckNets_MoreSources", VerificationResource.Table_Name, resItem.Index, project));
                            }
                        }
                    }
                }
            }

            // Returns null instead of an empty list; processGenerate's null check handles this.
            if (bel.Count == 0)
            {
                bel = null;
            }
            return bel;
        }

        #region Unit Tests
        [TestFixture]
        public partial class Test_CheckFlags
        {
            /// <summary>
            /// Stubs every step except checkAppModules; the input stub adds one entry. The test
            /// asserts that the checkFlags stub runs exactly once with the passed project and that
            /// the final list holds two entries.
            /// </summary>
            [Test]
            public void Test_CheckFlagsIsCalled()
            {
                #region AAA | AnnahmeDarstellen
                int callCounter = 0;
                BuildErrorList bel1 = null;

                #region Dependencies
                // These assignments overwrite static fields shared by all Generate calls and are
                // not restored after the test.
                _CheckNetsDependency = (project) =>
                { return null; };

                _Process_DevicePortsInput_Dependency = (project, bindata, list, changed) =>
                {
                    Assert.IsNotNull(list, "BuildErrorList darf nicht null sein");
                    list.Add(new BuildError("r", "r1", "r2", 0, project));
                };

                _Process_DevicePortsOutput_Dependency = (project, bindata, list, changed) =>
                {
                    return;
                };

                _Generate_ResourceMapping_Dependency = (project) =>
                {
                    return;
                };
                _Generate_AppModuleCallsDependency = (IProjectCore param0, List<byte> param1, BuildErrorList param2, AppModuleCallList param3) =>
                {
                    return;
                };

                BuildJobProgressChanged jobProgress = (a, b) =>
                {
                    return;
                };

                #endregion

                IProjectCore prj = null;
                var prjStub = new ProjectCoreStubTemplateEmpty();
                // Records the project it receives and counts calls; returns null so it adds no
                // entries.
                _CheckFlagsDependency = (project) =>
               {
                   prj = project;
                   callCounter++;
                   return null;
               };

                #endregion  AAA | AnnahmeDarstellen

                #region AAA | Act
                // Passes a null appModuleCallList, which works because the app module calls step
                // is stubbed.
                Generate(prjStub, null, out bel1, jobProgress);
                #endregion AAA | Act

                #region AAA | Assert


                Assert.AreEqual(1, callCounter, "Falsche Anzahl Aufrufe von _CheckFalgsDependency während Generate");
                // Every other step is stubbed to add nothing, so the second entry must come from
                // the real checkAppModules running on the empty stub project.
                Assert.AreEqual(2, bel1.Count, "Falsche Anzahl an Fehlern");
                Assert.AreSame(prjStub, prj, "es wurde nicht mit dem korrekten projekt gearbeitet");

                #endregion AAA | Assert

            }
        }
        #endregion
    }
}
