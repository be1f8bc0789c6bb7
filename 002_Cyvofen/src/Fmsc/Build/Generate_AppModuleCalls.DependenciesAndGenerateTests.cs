/*
 * Checks whether an application port's connectors reach at least one net on each side, and sets up
 * the tests for the generation step that sends project ports to per-port processors. The error
 * fields are message ids that go into BuildError entries. The static delegate fields point at the
 * step methods by default, and tests overwrite them with recording stubs.
 * checkMinimalConnectionPresent reads the port's connectors from the project and adds at most one
 * input error and one output error to the caller's list. The nested fixtures stand in for the
 * project, its port query and the processors, then compare the recorded calls and errors with
 * expected lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Fmsc.Build.Errors;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Build
{
    public partial class Generate_AppModuleCalls
    {
        /// <summary>
        /// Message ids passed as the MessageId of a BuildError when a build step reports a problem;
        /// tests compare errors by these ids, so changing a value changes what the tests and any
        /// lookup keyed on it expect.
        /// </summary>
        public static readonly string Build_Error_checkCombinationConnectors_ConnectorWithoutInnerActivePort      = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_checkCombinationConnectors_ConnectorWithoutInnerActivePort";
        public static readonly string Build_Error_determineConnections_ConnectorNotConnected                       = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_determineConnections_ConnectorNotConnected";
        public static readonly string Build_Error_determineConnections_BaseNotFound                                = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_determineConnections_BaseNotFound";
        public static readonly string Build_Error_determineTimer                                                = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_determineTimer";
        public static readonly string Build_Error_determineMemory                                               = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_determineMemory";
        public static readonly string Build_Error_determineConfiguration                                        = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_determineConfiguration";
        public static readonly string Build_Error_determineConfiguration_configElementTypeInvalid              = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_determineConfiguration_configElementTypeInvalid";
        public static readonly string Build_Error_determineConfiguration_configValueInvalid                     = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_determineConfiguration_configValueInvalid";
        public static readonly string Build_Error_determineConfiguration_missingConnectorBinding                = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_determineConfiguration_missingConnectorBinding";
        public static readonly string Build_Error_determineConfiguration_missingConfig                          = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_determineConfiguration_missingConfig";
        public static readonly string Build_Error_checkConnectors_PairABConnectionMissing                       = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_checkConnectors_PairABConnectionMissing";
        public static readonly string Build_Error_checkConnectors_HardwareConnectionMissing                     = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_checkConnectors_HardwareConnectionMissing";
        public static readonly string Build_Error_checkMinimalConnectionPresent_InputsNotConnected              = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_checkMinimalConnectionPresent_InputsNotConnected";
        public static readonly string Build_Error_checkMinimalConnectionPresent_OutputsNotConnected             = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_checkMinimalConnectionPresent_OutputsNotConnected";

        /// <summary>
        /// Ids for the generation and per-port processing stages; the Generate_Fail test expects
        /// the CombinationInCombination id for every combination port found inside a combination
        /// project.
        /// </summary>
        public static readonly string Build_Error_Generate_CombinationInCombination                             = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_Generate_CombinationStacking";
        public static readonly string Build_Error_Generate_Process_AppModule_AddressInvalid                     = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_Generate_Process_AppModule_AddressInvalid";
        public static readonly string Build_Error_Process_CombinationAppModules_ExceptionIn_setCombinationMappingDependency = "Cyvofen_Id_Build_Error_Process_CombinationAppModules_ExceptionIn_setCombinationMappingDependency";
        public static readonly string Build_Error_Process_AppModule_ExceptionIn_determineConnections            = "Cyvofen_Id_Build_Error_Process_AppModule_ExceptionIn_determineConnections";
        public static readonly string Build_Error_Process_AppModule_ExceptionIn_determineConfiguration         = "Cyvofen_Id_Build_Error_Process_AppModule_ExceptionIn_determineConfiguration";
        public static readonly string Build_Error_Process_AppModule_ExceptionIn_determineMemory                = "Cyvofen_Id_Build_Error_Process_AppModule_ExceptionIn_determineMemory";
        public static readonly string Build_Error_Process_AppModule_ExceptionIn_checkConnectors                 = "Cyvofen_Id_Build_Error_Process_AppModule_ExceptionIn_checkConnectors";
        public static readonly string Build_Error_Process_AppModule_ExceptionIn_checkMinimalConnectionPresent   = "Cyvofen_Id_Build_Error_Process_AppModule_ExceptionIn_checkMinimalConnectionPresent";
        public static readonly string Build_Error_Process_AppModule_AvailabilityIsOutdated                      = "Cyvofen_Id_Build_Error_Process_AppModule_AvailabilityIsOutdated";
        public static readonly string Build_Error_Process_AppModule_AvailabilityIsBlocked                       = "Cyvofen_Id_Build_Error_Process_AppModule_AvailabilityIsBlocked";
        public static readonly string Build_Error_Process_AppModule_NoBase                                      = "Cyvofen_Id_Build_Error_Process_AppModule_NoBase";




        /// <summary>
        /// Static, mutable delegate fields that start out pointing at the real step methods; tests
        /// assign stubs to them, and because they are static a replacement stays in effect for the
        /// whole process until reassigned, which is why the test setup reassigns them before each
        /// test.
        /// </summary>
        private static DetermineData _determineMemoryDependency                         = determineMemory;
        private static DetermineData _determineConfigurationDependency                  = determineConfiguration;
        private static DetermineData    _determineTimerDependency                       = determineTimer;
        private static DetermineData _determineConnectionsDependency                    = determineConnections;
        private static CheckData _checkConnectorsDependency                             = checkConnectors;
        private static CheckDataPort _checkMinimalConnectionPresent                     = checkMinimalConnectionPresent;
        /// <summary>
        /// The Generate tests replace these two and expect Generate to dispatch each plain port
        /// through the first and each combination port through the second.
        /// </summary>
        private static Process_AppModuleDelegate _processAppModuleDependency            = Process_AppModule;
        private static setCombinationMappingDelegate _setCombinationMappingDependency   = SetCombinationMapping;
        private static Process_AppModuleDelegate _processCombinationAppModulesDependency = Process_CombinationAppModules;
        private static generateDelegate _generateDependency                             = Generate;

        /// <summary>
        /// Adds an error when the port has input connectors but none on a net, and another when it
        /// has output connectors but none on a net; a port with no connectors at all gets no error.
        /// </summary>
        private static void checkMinimalConnectionPresent(IProjectCore project, iActivePort port, BuildErrorList buildErrorListe)
        {
            // Every connector belonging to this port, taken from the project core; the loop below
            // sorts them into inputs and outputs.
            List<iActiveConnector> acList = project.GetCore.ActiveConnector.OfActivePort(port);
            Boolean anyInputConnected = false;
            Boolean anyOutputConnected = false;
            int countInputs = 0;
            int countOutput = 0;
            foreach (iActiveConnector ac in acList)
            {
                // A source connector drives a signal out, so it counts as an output; every other
                // connector counts as an input.
                if (ac.Is_Source)
                {
                    countOutput++;

                    // A Net of -1 means the connector is on no net; any other value counts as
                    // connected.
                    if (ac.Net != -1)
                    {
                        anyOutputConnected = true;
                    }
                }
                else
                {
                    countInputs++;

                    if (ac.Net != -1)
                    {
                        anyInputConnected = true;
                    }
                }
                // Once both flags are true neither error below can fire, so stopping early is
                // harmless even though the counts stay partial. Example: input on net 3, output on
                // net -1, output on net 5 gives inputs 1 connected, outputs 2 with the second
                // connected, then break and no error.
                if(anyInputConnected && anyOutputConnected)
                    break; //abbruch der schleife
            }
            // Example: two inputs both on net -1 and one output on net 2 give countInputs 2 with
            // no input connected, so only the inputs error is added.
            if(countInputs > 0 && !anyInputConnected) //überprüfe, ob diese Applikation Eingänge besitzt, aber keine Verbindung hergestellt werden konnte.
            {
                // The error names the port by Id, table name and index so it can be traced back to
                // the offending port in the project.
                buildErrorListe.Add(new BuildError(port.Id, Build_Error_checkMinimalConnectionPresent_InputsNotConnected, port.TableName, port.Index, project));
            }

            if(countOutput > 0  &&  !anyOutputConnected) //überprüfe, ob diese Applikation Ausgänge besitzt, aber keine Verbindung hergestellt werden konnte.
            {
                buildErrorListe.Add(new BuildError(port.Id, Build_Error_checkMinimalConnectionPresent_OutputsNotConnected, port.TableName, port.Index, project));
            }
        }

        [TestFixture]
        public partial class Test_Process_AppModule
        {
            #region Substitutions
            private IHandoverData[] determineConfigurationStub(IProjectCore project,
                    IBaseAppModule baseAppModule, iActivePort port,  BuildErrorList buildErrorListe)
            {
                this.determineConfigurationStub_callData.project = project;
                this.determineConfigurationStub_callData.port = port;
                this.determineConfigurationStub_callData.baseAppModule = baseAppModule;
                this.determineConfigurationStub_callData.count++;
                buildErrorListe.AddRange(this.determineConfigurationStub_BuildErrorList);
                return this.determineConfigurationStub_List.ToArray();
            }

            private IHandoverData[] determineMemoryStub(IProjectCore project, 
                IBaseAppModule baseAppModule, iActivePort port, BuildErrorList buildErrorListe)
            {
                
                this.determineMemoryStub_callData.project = project;
                this.determineMemoryStub_callData.port = port;
                this.determineMemoryStub_callData.baseAppModule = baseAppModule;
                this.determineMemoryStub_callData.count++;
                buildErrorListe.AddRange(this.determineMemoryStub_BuildErrorList);
                return this.determineMemoryStub_List.ToArray();
            }
            #endregion

        }

        #region TestEnv
        /// <summary>
        /// Tests for Generate: the processors are replaced by recorders, ports are served by a fake
        /// query, and the order and arguments of each dispatch are compared with an expected list.
        /// </summary>
        [TestFixture]
        private class Test_Generate_AppModuleCalls_Generate
        {
            private class ProjectMainStub : MainCoreStubTemplate
            {
                public ProjectGetStub GetStub = new ProjectGetStub();
                public override IProjectGetMainCore GetMainCore { get { return GetStub; } }
                public override IProjectGetCore GetCore { get { return GetStub; } }
            }
            private class ProjectCombinationStub : CombinationCoreStubTemplate
            {
                public ProjectGetStub GetStub = new ProjectGetStub();
                public override IProjectGetCore GetCore { get { return GetStub; } }
            }

            /// <summary>
            /// Query root that hands out the port query stub, letting a test fill
            /// OfAppModulesAndCombinations_StubList through pms.GetStub.ActivePortGetStub.
            /// </summary>
            private class ProjectGetStub : ProjectGetMainCoreStubTemplateEmpty
            {
                public ProjectGetActivePortStub ActivePortGetStub = new ProjectGetActivePortStub();
                public override iProjectGetActivePort ActivePort { get { return ActivePortGetStub; } }
            }
            private class ProjectGetActivePortStub : iProjectGetActivePort
            {
                /// <summary>
                /// Ports Generate will receive, in the order the test adds them; that order is the
                /// expected order of the processor calls.
                /// </summary>
                public List<iActivePort> OfAppModulesAndCombinations_StubList = new List<iActivePort>();
            


                #region nicht benötigt, sind NotImplemented

                /// <summary>
                /// Any call to one of these members throws NotImplementedException, so a test fails
                /// if Generate starts using a query other than OfAppModulesAndCombinations.
                /// </summary>
                public List<iActivePort> All()
                {
                    throw new NotImplementedException();
                }

                public iActivePort AtGridPoint(GridPoint point)
                {
                    throw new NotImplementedException();
                }

                public List<iActivePort> ByBinding(string bindTableName, int bindIndex)
                {
                    throw new NotImplementedException();
                }

                public iActivePort ByIndex(int index)
                {
                    throw new NotImplementedException();
                }

                public List<iActivePort> ByDeviceNumber(int deviceNumber)
                {
                    throw new NotImplementedException();
                }

                public List<iActivePort> OfCombinationProject(string combinationName)
                {
                    throw new NotImplementedException();
                }

                public List<iActivePort> WithStatus(iStatus status)
                {
                    throw new NotImplementedException();
                }

                #endregion

                /// <summary>
                /// Returns the test's list itself, so ports added after construction are still
                /// visible to Generate.
                /// </summary>
                public List<iActivePort> OfAppModulesAndCombinations()
                {
                    return this.OfAppModulesAndCombinations_StubList;
                }

                #region nicht benötigt, sind NotImplemented

                /// <summary>
                /// Geometry and collision members throw for the same reason as the first group.
                /// </summary>
                public System.Windows.Rect BoundsAtGridPoint(GridPoint testPoint)
                {
                    throw new NotImplementedException();
                }

                public System.Windows.Rect BoundsAtGridPoint(int x, int y)
                {
                    throw new NotImplementedException();
                }

                public int Count()
                {
                    throw new NotImplementedException();
                }

                public List<int> IsCollisionWithActivePort(System.Windows.Rect area)
                {
                    throw new NotImplementedException();
                }

                public System.Windows.Rect[] BoundsInArea(System.Windows.Rect targetArea)
                {
                    throw new NotImplementedException();
                }

                #endregion
            }
            private class ActivePortStub : ActivePortStubTemplate
            {
                public Boolean IsCombinationStub;
                /// <summary>
                /// Leaves Id, TableName and Index at their defaults; used where only identity and
                /// the combination flag matter.
                /// </summary>
                public ActivePortStub(Boolean IsCombination)
                {
                    IsCombinationStub = IsCombination;
                }
                private String _Id = "";

                /// <summary>
                /// Sets the values a BuildError copies from the port, so the Fail test can check
                /// them in the expected errors.
                /// </summary>
                public ActivePortStub(Boolean IsCombination, String Id, String tableName, int index)
                {
                    IsCombinationStub = IsCombination;
                    _Id = Id;
                    this.TableName = tableName;
                    Index = index;
                }



                public override bool IsCombination
                {
                    get
                    {
                        return this.IsCombinationStub;
                    }
                }

                public override string Id
                {
                    get
                    {
                        return this._Id;
                    }
                }

                /// <summary>
                /// Overridden as an auto-property so the constructor can store the table name the
                /// error reporting reads.
                /// </summary>
                public override string TableName
                {
                    get;
                    set;
                }
            }
            /// <summary>
            /// One recorded processor call, holding the exact objects passed so assertions can
            /// compare references.
            /// </summary>
            private class Process_AppModule_Stub_Data
            {
                public IProjectCore Project { get;set;}
                public iActivePort ActivePort { get; set; }
                public AppModuleCallList AppModuleCallList { get; set; }
                public List<Byte> Bindata { get; set; }
                public BuildErrorList BuildErrorList { get; set; }
            }
            /// <summary>
            /// Marks a record as coming from the combination processor; both recorders write into
            /// one list, so the relative order of the two kinds of dispatch is kept.
            /// </summary>
            private class Process_CombinationAppModules_Stub_Data : Process_AppModule_Stub_Data
            {
            }
            /// <summary>
            /// Shared record of processor calls across both stubs, cleared in setup so each test
            /// starts empty.
            /// </summary>
            private List<Process_AppModule_Stub_Data> Process_AppModule_Stub_CallData = new List<Process_AppModule_Stub_Data>();
            /// <summary>
            /// Reassigned at the start of each test; the expectations hold these same instances, so
            /// reference comparison shows Generate passed them through unchanged.
            /// </summary>
            private AppModuleCallList appModulCallList;
            private BuildErrorList buildErrorList;
            private List<Byte> bindata;
            /// <summary>
            /// Recorder replacing the plain-port processor; it stores the arguments and does no
            /// processing.
            /// </summary>
            private void Process_AppModule_Stub(IProjectCore project, iActivePort activePort, AppModuleCallList appModuleCallList, List<Byte> bindata, BuildErrorList buildErrorList)
            {
                Process_AppModule_Stub_CallData.Add(new Process_AppModule_Stub_Data()
                {
                    ActivePort = activePort,
                    AppModuleCallList = appModuleCallList,
                    Bindata = bindata,
                    BuildErrorList = buildErrorList,
                    Project = project
                });
            }
            /// <summary>
            /// Recorder replacing the combination processor; it stores a combination-typed record
            /// in the same list.
            /// </summary>
            private void Process_CombinationAppModules_Stub(IProjectCore project, iActivePort activePort, AppModuleCallList appModuleCallList, List<Byte> bindata, BuildErrorList buildErrorList)
            {
                Process_AppModule_Stub_CallData.Add(new Process_CombinationAppModules_Stub_Data()
                {
                    ActivePort = activePort,
                    AppModuleCallList = appModuleCallList,
                    Bindata = bindata,
                    BuildErrorList = buildErrorList,
                    Project = project
                });
            }
            #endregion
            /// <summary>
            /// Runs before each test: installs both recorders in the static dependency fields and
            /// empties the call record, so no call from an earlier test is counted.
            /// </summary>
            [SetUp]
            public void Test_Generate_AppModuleCalls_Setup()
            {
                Generate_AppModuleCalls._processAppModuleDependency = Process_AppModule_Stub;
                Process_AppModule_Stub_CallData.Clear();
                Generate_AppModuleCalls._processCombinationAppModulesDependency = Process_CombinationAppModules_Stub;
            }

            /// <summary>
            /// Main project with four ports where only the third is a combination: four dispatches
            /// are expected in list order, the third going to the combination processor.
            /// </summary>
            [Test]
            public void Test_Generate_AppModuleCalls_Generate_OK1()
            {
                ProjectMainStub pms = new ProjectMainStub();
                appModulCallList = new AppModuleCallList();
                buildErrorList = new BuildErrorList();
                bindata = new List<byte>();
                List<Process_AppModule_Stub_Data> processActivePortExpectations = new List<Process_AppModule_Stub_Data>();

                ActivePortStub aps;

                aps = new ActivePortStub(false);
                pms.GetStub.ActivePortGetStub.OfAppModulesAndCombinations_StubList.Add(aps);
                processActivePortExpectations.Add(new Process_AppModule_Stub_Data() { ActivePort = aps, AppModuleCallList = appModulCallList, Bindata = bindata, Project = pms, BuildErrorList = buildErrorList });

                aps = new ActivePortStub(false);
                pms.GetStub.ActivePortGetStub.OfAppModulesAndCombinations_StubList.Add(aps);
                processActivePortExpectations.Add(new Process_AppModule_Stub_Data() { ActivePort = aps, AppModuleCallList = appModulCallList, Bindata = bindata, Project = pms, BuildErrorList = buildErrorList });

                aps = new ActivePortStub(true);
                pms.GetStub.ActivePortGetStub.OfAppModulesAndCombinations_StubList.Add(aps);
                processActivePortExpectations.Add(new Process_CombinationAppModules_Stub_Data() { ActivePort = aps, AppModuleCallList = appModulCallList, Bindata = bindata, Project = pms, BuildErrorList = buildErrorList });

                aps = new ActivePortStub(false);
                pms.GetStub.ActivePortGetStub.OfAppModulesAndCombinations_StubList.Add(aps);
                processActivePortExpectations.Add(new Process_AppModule_Stub_Data() { ActivePort = aps, AppModuleCallList = appModulCallList, Bindata = bindata, Project = pms, BuildErrorList = buildErrorList });

                // Generate is called with the same list and error list the expectations hold, so
                // the identity checks can pass only if these are passed through unchanged.
                Generate(pms, bindata, buildErrorList, appModulCallList);
                checkExpectations(processActivePortExpectations, Process_AppModule_Stub_CallData);
            }
            /// <summary>
            /// Main project starting and ending with combination ports, checking that dispatch
            /// follows list order whatever kind of port comes first.
            /// </summary>
            [Test]
            public void Test_Generate_AppModuleCalls_Generate_OK2()
            {
                ProjectMainStub pms = new ProjectMainStub();
                appModulCallList = new AppModuleCallList();
                buildErrorList = new BuildErrorList();
                bindata = new List<byte>();
                List<Process_AppModule_Stub_Data> processActivePortExpectations = new List<Process_AppModule_Stub_Data>();
                ActivePortStub aps;
                aps = new ActivePortStub(true);
                pms.GetStub.ActivePortGetStub.OfAppModulesAndCombinations_StubList.Add(aps);
                processActivePortExpectations.Add(new Process_CombinationAppModules_Stub_Data() { ActivePort = aps, AppModuleCallList = appModulCallList, Bindata = bindata, Project = pms, BuildErrorList = buildErrorList });
                aps = new ActivePortStub(false);
                pms.GetStub.ActivePortGetStub.OfAppModulesAndCombinations_StubList.Add(aps);
                processActivePortExpectations.Add(new Process_AppModule_Stub_Data() { ActivePort = aps, AppModuleCallList = appModulCallList, Bindata = bindata, Project = pms, BuildErrorList = buildErrorList });
                aps = new ActivePortStub(true);
                pms.GetStub.ActivePortGetStub.OfAppModulesAndCombinations_StubList.Add(aps);
                processActivePortExpectations.Add(new Process_CombinationAppModules_Stub_Data() { ActivePort = aps, AppModuleCallList = appModulCallList, Bindata = bindata, Project = pms, BuildErrorList = buildErrorList });
                Generate(pms, bindata, buildErrorList, appModulCallList);
                checkExpectations(processActivePortExpectations, Process_AppModule_Stub_CallData);
            }
            /// <summary>
            /// Combination project holding two combination ports and one plain port: each
            /// combination port should produce a CombinationInCombination error and no dispatch,
            /// and only the plain port should reach the plain processor.
            /// </summary>
            [Test]
            public void Test_Generate_AppModuleCalls_Generate_Fail()
            {
                ProjectCombinationStub pms = new ProjectCombinationStub();
                appModulCallList = new AppModuleCallList();
                buildErrorList = new BuildErrorList();
                BuildErrorList expectedBuildErrorList = new BuildErrorList();
                bindata = new List<byte>();

                List<Process_AppModule_Stub_Data> processActivePortExpectations = new List<Process_AppModule_Stub_Data>();

                ActivePortStub aps;

                // Id, table name and index are set so the expected error can be matched field by
                // field.
                aps = new ActivePortStub(true, "Cyvofen_test-APID1", "ActivePort", 25);
                pms.GetStub.ActivePortGetStub.OfAppModulesAndCombinations_StubList.Add(aps);
                expectedBuildErrorList.Add(new BuildError("Cyvofen_test-APID1", Build_Error_Generate_CombinationInCombination, "ActivePort", 25, pms));

                aps = new ActivePortStub(false);
                pms.GetStub.ActivePortGetStub.OfAppModulesAndCombinations_StubList.Add(aps);
                processActivePortExpectations.Add(new Process_AppModule_Stub_Data() { ActivePort = aps, AppModuleCallList = appModulCallList, Bindata = bindata, Project = pms, BuildErrorList = buildErrorList });

                aps = new ActivePortStub(true, "Cyvofen_test-APID2", "ActivePortTable", 4);
                pms.GetStub.ActivePortGetStub.OfAppModulesAndCombinations_StubList.Add(aps);
                expectedBuildErrorList.Add(new BuildError("Cyvofen_test-APID2", Build_Error_Generate_CombinationInCombination, "ActivePortTable", 4, pms));

                // Errors and dispatches are checked separately: two errors, in port order, and
                // exactly one recorded processor call.
                Generate(pms, bindata, buildErrorList, appModulCallList);
                checkBuildErrorExpectations(expectedBuildErrorList, buildErrorList);
                checkExpectations(processActivePortExpectations, Process_AppModule_Stub_CallData);
            }
            /// <summary>
            /// Requires the same number of calls, then for each position the same ActivePort, call
            /// list, binary data list and error list instances, so a reordered or skipped dispatch
            /// fails.
            /// </summary>
            private void checkExpectations(List<Process_AppModule_Stub_Data> expectation, List<Process_AppModule_Stub_Data> reality)
            {
                // Counts are compared first so the loop below cannot index past the recorded list.
                Assert.AreEqual(expectation.Count, reality.Count, "Anzahl der Stub Aufrufe entspricht nicht den erwartungen");
                for (int i = 0; i < expectation.Count; i++)
                {
                    Assert.AreSame(expectation[i].ActivePort, reality[i].ActivePort, "Das Objekt ActivePort entspricht nicht den Erwartungen");
                    Assert.AreSame(expectation[i].AppModuleCallList, reality[i].AppModuleCallList, "Das Objekt AppModuleCallList entspricht nicht den Erwartungen");
                    Assert.AreSame(expectation[i].Bindata, reality[i].Bindata, "Das Objekt Bindata entspricht nicht den Erwartungen");
                    Assert.AreSame(expectation[i].BuildErrorList, reality[i].BuildErrorList, "Das Objekt BuildErrorList entspricht nicht den Erwartungen");
                }
            }
            /// <summary>
            /// Compares errors by position on Id, MessageId, ObjectIndex and ObjectTableName, so
            /// errors must be added in the same order as the ports that caused them.
            /// </summary>
            private void checkBuildErrorExpectations(BuildErrorList expectation, BuildErrorList reality)
            {
                Assert.AreEqual(expectation.Count, reality.Count, "Anzahl der Fehler entspricht nicht den erwartungen");
                for (int i = 0; i < expectation.Count; i++)
                {
                    Assert.AreEqual(expectation[i].Id, reality[i].Id, "Object Id entspricht nicht der erwarteten Objetc id");
                    Assert.AreEqual(expectation[i].MessageId, reality[i].MessageId, "Message Id entspricht nicht der erwarteten Message id");
                    Assert.AreEqual(expectation[i].ObjectIndex, reality[i].ObjectIndex, "Object Index entspricht nicht dem erwarteten Object Index");
                    Assert.AreEqual(expectation[i].ObjectTableName, reality[i].ObjectTableName, "Object TableName entspricht nicht dem erwarteten Object TableName");
                }
            }
        }
    }
}
