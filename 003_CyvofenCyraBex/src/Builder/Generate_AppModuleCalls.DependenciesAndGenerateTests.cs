/*
 * Exposes each build step as a static delegate field and names the message ids that build errors
 * carry, and tests the Generate step in NUnit fixtures nested in the class. Because every step is
 * reached through one of these fields, a test can assign a recording method to a field before
 * calling Generate. Generate then calls that method instead of the real step. The Generate tests
 * put active ports on a stubbed project and run Generate with one call list, byte list and error
 * list. They then compare the calls and errors it produced, in order, with an expected sequence.
 * The Test_Process_AppModule methods record their arguments, add preset errors to the list they
 * receive and return preset arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using NUnit.Framework;

namespace Cyvofen.CyraBex.Builder
{
#region class Generate_AppModuleCalls
    /// <summary>
    /// zum Bearbeiten des Projects.
    /// </summary>
    public partial class Generate_AppModuleCalls
    {

        #region determinig

        #region determineMemoryDependency
        /// <summary>
        /// prüft die Speicherinformationen im Projekt und holt diese in eine Liste für spätere Verwendung.
        /// </summary>
        private static Generate_AppModuleCalls.DetermineData _determineMemoryDependency = new Generate_AppModuleCalls.DetermineData(determineMemory);
#endregion determineMemoryDependency

        #region determineConfigurationDependency
        /// <summary>
        /// prüft die Konfigurationsinformationen im Projekt und holt diese in eine Liste für spätere Verwendung.
        /// </summary>
        private static Generate_AppModuleCalls.DetermineData _determineConfigurationDependency = new Generate_AppModuleCalls.DetermineData(determineConfiguration);
#endregion determineConfigurationDependency

        #region determineTimerDependency
        /// <summary>
        /// prüft die Timerinformationen im Projekt und holt diese in eine Liste für spätere Verwendung.
        /// </summary>
        private static Generate_AppModuleCalls.DetermineData _determineTimerDependency = new Generate_AppModuleCalls.DetermineData(determineTimer);
#endregion determineTimerDependency

        #region determineConnectionsDependency
        /// <summary>
        /// prüft die Ein-/Ausgänge im Projekt und holt diese in eine Liste für spätere Verwendung.
        /// </summary>
        private static Generate_AppModuleCalls.DetermineData _determineConnectionsDependency = new Generate_AppModuleCalls.DetermineData(determineConnections);
#endregion determineConnectionsDependency

        #endregion determinig

        #region checking

        #region checkConnectorsDependency
        /// <summary>
        /// prüft die Connector im Projekt und holt diese in eine Liste für spätere Verwendung.
        /// </summary>
        private static Generate_AppModuleCalls.CheckData _checkConnectorsDependency = new Generate_AppModuleCalls.CheckData(checkConnectors);
#endregion checkConnectorsDependency

        #region checkMinimalConnectionPresent
        /// <summary>
        /// Like the determine and check steps above, the port check sits in a static delegate field
        /// whose target is bound when the type is initialized. Any code can point it at another
        /// method with the same signature.
        /// </summary>
        private static Generate_AppModuleCalls.CheckDataPort _checkMinimalConnectionPresent = new Generate_AppModuleCalls.CheckDataPort(checkMinimalConnectionPresent);
#endregion checkMinimalConnectionPresent

        #endregion checking

        #region BaseAppModulCallDelegates
#region processAppModuleDependency
        /// <summary>
        /// The Generate fixture's SetUp assigns Process_AppModule_Stub to this field. Both OK tests
        /// then expect one call through it for each port whose IsCombination is false, in list
        /// order. Every such call must receive the caller's own call list, byte list and error
        /// list.
        /// </summary>
        private static Generate_AppModuleCalls.Process_AppModuleDelegate _processAppModuleDependency = new Generate_AppModuleCalls.Process_AppModuleDelegate(Process_AppModule);
#endregion processAppModuleDependency

#region setCombinationMappingDependency

        /// <summary>
        /// The Generate tests shown never reassign this field, so it keeps the target bound here.
        /// It also takes part in no expectation they check.
        /// </summary>
        private static Generate_AppModuleCalls.setCombinationMappingDelegate _setCombinationMappingDependency = new Generate_AppModuleCalls.setCombinationMappingDelegate(SetCombinationMapping);
#endregion setCombinationMappingDependency

#region Process_CombinationAppModules
        /// <summary>
        /// This field uses the same Process_AppModuleDelegate type as _processAppModuleDependency,
        /// so one stub signature can stand in for either step. On a main project, the OK tests
        /// expect Generate to call through this field for each port whose IsCombination is true.
        /// </summary>
        private static Generate_AppModuleCalls.Process_AppModuleDelegate _processCombinationAppModulesDependency = new Generate_AppModuleCalls.Process_AppModuleDelegate(Process_CombinationAppModules);
#endregion Process_CombinationAppModules
#endregion BaseAppModulCallDelegates

#region generateDependency
        /// <summary>
        /// Erzeugen von Binäradaten aus dem Projekt und Sammeln der Fehler.
        /// </summary>
        private static Generate_AppModuleCalls.generateDelegate _generateDependency = new Generate_AppModuleCalls.generateDelegate(Generate);
#endregion generateDependency

        #region Resources
        /// <summary>
        /// Message ids that a BuildError carries as its MessageId. checkBuildErrorExpectations
        /// compares MessageId by string value, so editing a value changes what Generate reports and
        /// what a test expects. Renaming a field does neither.
        /// </summary>
        public static readonly string Build_Error_determineConnections_ConnectorNotConnected = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_determineConnections_ConnectorNotConnected";
        public static readonly string Build_Error_determineConnections_BaseNotFound = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_determineConnections_BaseNotFound";

        /// <summary>
        /// The determine steps each have their own id. Configuration has a general id plus four
        /// more specific ones below it.
        /// </summary>
        public static readonly string Build_Error_determineTimer = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_determineTimer";

        public static readonly string Build_Error_determineMemory = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_determineMemory";

        public static readonly string Build_Error_determineConfiguration = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_determineConfiguration";
        public static readonly string Build_Error_determineConfiguration_configElementTypeInvalid = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_determineConfiguration_configElementTypeInvalid";
        public static readonly string Build_Error_determineConfiguration_configValueInvalid = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_determineConfiguration_configValueInvalid";
        public static readonly string Build_Error_determineConfiguration_missingConnectorBinding = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_determineConfiguration_missingConnectorBinding";
        public static readonly string Build_Error_determineConfiguration_missingConfig = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_determineConfiguration_missingConfig";

        /// <summary>
        /// Ids for the connector checks and the minimal-connection check. Each value repeats the
        /// step name and the condition named in its field.
        /// </summary>
        public static readonly string Build_Error_checkConnectors_PairABConnectionMissing = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_checkConnectors_PairABConnectionMissing";
        public static readonly string Build_Error_checkConnectors_HardwareConnectionMissing = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_checkConnectors_HardwareConnectionMissing";

        public static readonly string Build_Error_checkMinimalConnectionPresent_InputsNotConnected = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_checkMinimalConnectionPresent_InputsNotConnected";
        public static readonly string Build_Error_checkMinimalConnectionPresent_OutputsNotConnected = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_checkMinimalConnectionPresent_OutputsNotConnected";
        
        /// <summary>
        /// The value ends in CombinationStacking rather than the field name. The Fail test builds
        /// its expected errors from this field, so it follows whatever value is set here.
        /// </summary>
        public static readonly string Build_Error_Generate_CombinationInCombination = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_Generate_CombinationStacking";
        public static readonly string Build_Error_Generate_Process_AppModule_AddressInvalid = "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_Generate_Process_AppModule_AddressInvalid";

        /// <summary>
        /// Each of these six ids names, in its value, a processing method of this class and the
        /// delegate field whose exception it reports.
        /// </summary>
        public static readonly string Build_Error_Process_CombinationAppModules_ExceptionIn_setCombinationMappingDependency = "Cyvofen_Id_Build_Error_Process_CombinationAppModules_ExceptionIn_setCombinationMappingDependency";
        public static readonly string Build_Error_Process_AppModule_ExceptionIn_determineConnections = "Cyvofen_Id_Build_Error_Process_AppModule_ExceptionIn_determineConnections";
        public static readonly string Build_Error_Process_AppModule_ExceptionIn_determineConfiguration = "Cyvofen_Id_Build_Error_Process_AppModule_ExceptionIn_determineConfiguration";
        public static readonly string Build_Error_Process_AppModule_ExceptionIn_determineMemory = "Cyvofen_Id_Build_Error_Process_AppModule_ExceptionIn_determineMemory";
        public static readonly string Build_Error_Process_AppModule_ExceptionIn_checkConnectors = "Cyvofen_Id_Build_Error_Process_AppModule_ExceptionIn_checkConnectors";
        public static readonly string Build_Error_Process_AppModule_ExceptionIn_checkMinimalConnectionPresent = "Cyvofen_Id_Build_Error_Process_AppModule_ExceptionIn_checkMinimalConnectionPresent";
        #endregion Resources

        /// <summary>
        /// Tests Generate against the stubbed delegates. Each test builds an ordered list of active
        /// ports on a stub project and calls Generate once. It then checks the recorded calls, and
        /// in the Fail test also the build errors, against a hand-built expectation.
        /// </summary>
        [TestFixture]
        private class Test_Generate_AppModuleCalls_Generate
        {
            #region Classes & Data
            /// <summary>
            /// Main-project stub. GetCore forwards to GetMainCore, which returns GetStub, so both
            /// paths reach the same ProjectGetStub instance. They therefore see the same port list
            /// a test fills through GetStub.ActivePortGetStub.
            /// </summary>
            private class ProjectMainStub : MainCoreStubTemplate
            {
                #region implementation of ProjectCommonStub
                public override IProjectGetMainCore GetMainCore
                {
                    get
                    {
                        return GetStub;
                    }
                }

                public override IProjectGetCore GetCore
                {
                    get
                    {
                        return GetMainCore;
                    }
                }

                #endregion
                public ProjectGetStub GetStub = new ProjectGetStub();
            }

            /// <summary>
            /// Combination-project stub that overrides only GetCore, returning its own
            /// ProjectGetStub. The Fail test uses it so that combination ports are expected to
            /// produce errors instead of calls.
            /// </summary>
            private class ProjectCombinationStub : CombinationCoreStubTemplate
            {
                #region implementation of ProjectCombinationStub
                public override IProjectGetCore GetCore
                {
                    get
                    {
                        return GetStub;
                    }
                }
                #endregion
                public ProjectGetStub GetStub = new ProjectGetStub();
            };

            /// <summary>
            /// Its ActivePort property returns the one ActivePortGetStub instance created with the
            /// object. Ports a test adds there are therefore exactly the ports reachable through
            /// this getter.
            /// </summary>
            private class ProjectGetStub : ProjectGetMainCoreStubTemplateEmpty
            {
                #region implementation of ProjectGetStub

                public override iProjectGetActivePort ActivePort
                {
                    get
                    {
                        return ActivePortGetStub;
                    }
                }

                #endregion
                public ProjectGetActivePortStub ActivePortGetStub = new ProjectGetActivePortStub();

            }

            private partial class ProjectGetActivePortStub : iProjectGetActivePort
            {
                #region implementation of iProjectGetActivePort

                /// <summary>
                /// Returns the list field itself, not a new list. Ports a test adds before calling
                /// Generate are therefore the ports Generate receives, in the order they were
                /// added.
                /// </summary>
                public List<iActivePort> OfAppModulesAndCombinations()
                {
                    return OfAppModulesAndCombinations_StubList;
                }
                public List<iActivePort> OfAppModulesAndCombinations_StubList = new List<iActivePort>();


                /// <summary>
                /// Every member except OfAppModulesAndCombinations throws NotImplementedException.
                /// These tests can only pass while the code they run reads active ports solely
                /// through OfAppModulesAndCombinations.
                /// </summary>
                public List<iActivePort> All()
                {
                    throw new NotImplementedException();
                }

                public List<int> IsCollisionWithActivePort(System.Windows.Rect area)
                {
                    throw new NotImplementedException();
                }

                public iActivePort AtGridPoint(Cyvofen.Core.Graphic.GridPoint point)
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

                public System.Windows.Rect BoundsAtGridPoint(Cyvofen.Core.Graphic.GridPoint testPoint)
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

                public System.Windows.Rect[] BoundsInArea(System.Windows.Rect targetArea)
                {
                    throw new NotImplementedException();
                }

                #endregion
            }

            /// <summary>
            /// Active port whose IsCombination comes from a constructor flag. The one-argument
            /// constructor sets nothing else. The four-argument form also sets Id, TableName and
            /// Index, which the Fail test puts into its expected BuildError for the same port.
            /// </summary>
            private class ActivePortStub : ActivePortStubTemplate
            {
                public bool IsCombinationStub;
                private string _Id = "";

                public ActivePortStub(bool IsCombination)
                {
                    IsCombinationStub = IsCombination;
                }

                public ActivePortStub(bool IsCombination, string Id, string tableName, int index)
                {
                    IsCombinationStub = IsCombination;
                    _Id = Id;
                    TableName = tableName;
                    Index = index;
                }

                #region implementation of ActivePortStubTemplate

                public override bool IsCombination
                {
                    get
                    {
                        return IsCombinationStub;
                    }
                }

                public override string Id
                {
                    get
                    {
                        return _Id;
                    }
                }

                /// <summary>
                /// Overridden as an auto-property so the constructor can assign it; the template's
                /// own behaviour for it is bypassed.
                /// </summary>
                public override string TableName { get; set; }

                #endregion
            }

            /// <summary>
            /// Performs no processing. It appends one record of its arguments to
            /// Process_AppModule_Stub_CallData, so the test can later check which objects Generate
            /// passed and in what order.
            /// </summary>
            void Process_AppModule_Stub(IProjectCore Project,
                iActivePort ActivePort,
                AppModuleCallList AppModuleCallList,
                List<byte> Bindata,
                BuildErrorList BuildErrorList)
            {
                Process_AppModule_Stub_CallData.Add(new Process_AppModule_Stub_Data()
                {
                    ActivePort = ActivePort,
                    AppModuleCallList = AppModuleCallList,
                    Bindata = Bindata,
                    BuildErrorList = BuildErrorList,
                    Project = Project
                });
            }

            /// <summary>
            /// Matches Process_AppModule_Stub but records a
            /// Process_CombinationAppModules_Stub_Data. Both stubs append to one shared list, which
            /// keeps the order of mixed calls, and the record's type shows which stub ran.
            /// </summary>
            void Process_CombinationAppModules_Stub(IProjectCore Project,
                iActivePort ActivePort,
                AppModuleCallList AppModuleCallList,
                List<byte> Bindata,
                BuildErrorList BuildErrorList)
            {
                Process_AppModule_Stub_CallData.Add(new Process_CombinationAppModules_Stub_Data()
                {
                    ActivePort = ActivePort,
                    AppModuleCallList = AppModuleCallList,
                    Bindata = Bindata,
                    BuildErrorList = BuildErrorList,
                    Project = Project
                });
            }

            /// <summary>
            /// One recorded stub call. Each property holds the argument object itself, so
            /// checkExpectations can compare references rather than contents.
            /// </summary>
            class Process_AppModule_Stub_Data
            {
                public IProjectCore Project { get; set; }
                public iActivePort ActivePort { get; set; }
                public AppModuleCallList AppModuleCallList { get; set; }
                public List<byte> Bindata { get; set; }
                public BuildErrorList BuildErrorList { get; set; }
            }

            /// <summary>
            /// Adds no members. Its type alone marks a record written by the combination stub.
            /// </summary>
            class Process_CombinationAppModules_Stub_Data : Process_AppModule_Stub_Data
            {
            }

            /// <summary>
            /// One log for both stubs, holding the records in the order the calls arrived. An
            /// expectation list therefore mixes both record types in that same order.
            /// </summary>
            List<Process_AppModule_Stub_Data> Process_AppModule_Stub_CallData = new List<Process_AppModule_Stub_Data>();
            #endregion
            #region Utilitys
            /// <summary>
            /// Set inside each test and passed to Generate. The expectation records refer to these
            /// same instances, so an identity check can show Generate handed them on unchanged.
            /// </summary>
            private AppModuleCallList appModulCallList;
            private BuildErrorList buildErrorList;
            private List<byte> bindata;

            /// <summary>
            /// NUnit runs this before every test in the fixture. The delegates are bound to this
            /// fixture instance, so stub calls land in its Process_AppModule_Stub_CallData.
            /// </summary>
            [SetUp]
            public void Test_Generate_AppModuleCalls_Setup()
            {
                _processAppModuleDependency = new Process_AppModuleDelegate(Process_AppModule_Stub);
                // Clearing the log here means a test sees only the calls made by its own Generate
                // run.
                Process_AppModule_Stub_CallData.Clear();
                // These fields are static, so the stub assignment stays in effect after the test
                // until something assigns them again.
                _processCombinationAppModulesDependency = new Process_AppModuleDelegate(Process_CombinationAppModules_Stub);
            }
            #endregion

            #region Process_AppModule, Process_CombinationAppModule

            /// <summary>
            /// Main project with ports plain, plain, combination, plain. It expects four calls in
            /// that order: the combination stub for the third port and the plain stub for the
            /// others. All four must share the test's call list, byte list and error list.
            /// </summary>
            [Test]
            public void Test_Generate_AppModuleCalls_Generate_OK1()
            {
                #region Stub Vorbereitung
                var project = new ProjectMainStub();
                appModulCallList = new AppModuleCallList();
                buildErrorList = new BuildErrorList();
                bindata = new List<byte>();
                var expectation = new List<Process_AppModule_Stub_Data>();
                ActivePortStub activePort;
                activePort = new ActivePortStub(false);
                project.GetStub.ActivePortGetStub.OfAppModulesAndCombinations_StubList.Add(activePort);
                expectation.Add(new Process_AppModule_Stub_Data()
                {
                    ActivePort = activePort,
                    AppModuleCallList = appModulCallList,
                    Bindata = bindata,
                    Project = project,
                    BuildErrorList = buildErrorList
                });

                activePort = new ActivePortStub(false);
                project.GetStub.ActivePortGetStub.OfAppModulesAndCombinations_StubList.Add(activePort);
                expectation.Add(new Process_AppModule_Stub_Data()
                {
                    ActivePort = activePort,
                    AppModuleCallList = appModulCallList,
                    Bindata = bindata,
                    Project = project,
                    BuildErrorList = buildErrorList
                });

                activePort = new ActivePortStub(true);
                project.GetStub.ActivePortGetStub.OfAppModulesAndCombinations_StubList.Add(activePort);
                expectation.Add(new Process_CombinationAppModules_Stub_Data()
                {
                    ActivePort = activePort,
                    AppModuleCallList = appModulCallList,
                    Bindata = bindata,
                    Project = project,
                    BuildErrorList = buildErrorList
                });

                activePort = new ActivePortStub(false);
                project.GetStub.ActivePortGetStub.OfAppModulesAndCombinations_StubList.Add(activePort);
                expectation.Add(new Process_AppModule_Stub_Data()
                {
                    ActivePort = activePort,
                    AppModuleCallList = appModulCallList,
                    Bindata = bindata,
                    Project = project,
                    BuildErrorList = buildErrorList
                });

                #endregion

                // Generate takes the byte list before the error list and the call list. The stubs
                // receive the call list before the byte list.
                Generate(project, bindata, buildErrorList, appModulCallList);
                checkExpectations(expectation, Process_AppModule_Stub_CallData);
            }

            /// <summary>
            /// Main project whose list begins and ends with combination ports: combination, plain,
            /// combination. It expects three calls, one per port, in list order.
            /// </summary>
            [Test]
            public void Test_Generate_AppModuleCalls_Generate_OK2()
            {
                #region Stub Vorbereitung
                var project = new ProjectMainStub();
                appModulCallList = new AppModuleCallList();
                buildErrorList = new BuildErrorList();
                bindata = new List<byte>();
                var expectation = new List<Process_AppModule_Stub_Data>();
                ActivePortStub activePort;
                activePort = new ActivePortStub(true);
                project.GetStub.ActivePortGetStub.OfAppModulesAndCombinations_StubList.Add(activePort);
                expectation.Add(new Process_CombinationAppModules_Stub_Data()
                {
                    ActivePort = activePort,
                    AppModuleCallList = appModulCallList,
                    Bindata = bindata,
                    Project = project,
                    BuildErrorList = buildErrorList
                });

                activePort = new ActivePortStub(false);
                project.GetStub.ActivePortGetStub.OfAppModulesAndCombinations_StubList.Add(activePort);
                expectation.Add(new Process_AppModule_Stub_Data()
                {
                    ActivePort = activePort,
                    AppModuleCallList = appModulCallList,
                    Bindata = bindata,
                    Project = project,
                    BuildErrorList = buildErrorList
                });

                activePort = new ActivePortStub(true);
                project.GetStub.ActivePortGetStub.OfAppModulesAndCombinations_StubList.Add(activePort);
                expectation.Add(new Process_CombinationAppModules_Stub_Data()
                {
                    ActivePort = activePort,
                    AppModuleCallList = appModulCallList,
                    Bindata = bindata,
                    Project = project,
                    BuildErrorList = buildErrorList
                });
                #endregion

                Generate(project, bindata, buildErrorList, appModulCallList);
                checkExpectations(expectation, Process_AppModule_Stub_CallData);
            }



            /// <summary>
            /// Combination project with ports combination (Id APID1, table ActivePort, index 25),
            /// plain, combination (APID2, ActivePortTable, 4). It expects one processing call, for
            /// the plain port only. It also expects two errors in port order, each holding that
            /// port's Id, table name and index with the CombinationInCombination id.
            /// </summary>
            [Test]
            public void Test_Generate_AppModuleCalls_Generate_Fail()
            {
                #region Stub Vorbereitung
                var project = new ProjectCombinationStub();
                appModulCallList = new AppModuleCallList();
                buildErrorList = new BuildErrorList();
                var expectedbuildErrorList = new BuildErrorList();
                bindata = new List<byte>();
                var expectation = new List<Process_AppModule_Stub_Data>();
                ActivePortStub activePort;
                activePort = new ActivePortStub(true, "Cyvofen_test-APID1", "ActivePort", 25);
                project.GetStub.ActivePortGetStub.OfAppModulesAndCombinations_StubList.Add(activePort);
                expectedbuildErrorList.Add(new BuildError("Cyvofen_test-APID1",
                    Build_Error_Generate_CombinationInCombination,
                    "ActivePort",
                    25,
                    project));

                activePort = new ActivePortStub(false);
                project.GetStub.ActivePortGetStub.OfAppModulesAndCombinations_StubList.Add(activePort);
                expectation.Add(new Process_AppModule_Stub_Data()
                {
                    ActivePort = activePort,
                    AppModuleCallList = appModulCallList,
                    Bindata = bindata,
                    Project = project,
                    BuildErrorList = buildErrorList
                });

                activePort = new ActivePortStub(true, "Cyvofen_test-APID2", "ActivePortTable", 4);
                project.GetStub.ActivePortGetStub.OfAppModulesAndCombinations_StubList.Add(activePort);
                expectedbuildErrorList.Add(new BuildError("Cyvofen_test-APID2",
                    Build_Error_Generate_CombinationInCombination,
                    "ActivePortTable",
                    4,
                    project));
                #endregion

                Generate(project, bindata, buildErrorList, appModulCallList);
                // Both the errors and the call log must match, so Generate must report a
                // combination port on a combination project without processing it, yet still
                // process the plain port between them.
                checkBuildErrorExpectations(expectedbuildErrorList, buildErrorList);
                checkExpectations(expectation, Process_AppModule_Stub_CallData);
            }

            #endregion
            #region Utility
            /// <summary>
            /// Compares the counts first, so the loop never indexes past the end of reality. For
            /// each position it then requires ActivePort, AppModuleCallList, Bindata and
            /// BuildErrorList to be the very same objects as expected, using AreSame, not AreEqual.
            /// </summary>
            private void checkExpectations(List<Process_AppModule_Stub_Data> expectation, List<Process_AppModule_Stub_Data> reality)
            {
                Assert.AreEqual(expectation.Count, reality.Count, "Anzahl der Stub Aufrufe entspricht nicht den erwartungen");
                for (var counter = 0; counter < expectation.Count; counter++)
                {
                    Assert.AreSame(expectation[counter].ActivePort, reality[counter].ActivePort, "Das Objekt ActivePort entspricht nicht den Erwartungen");
                    Assert.AreSame(expectation[counter].AppModuleCallList, reality[counter].AppModuleCallList, "Das Objekt AppModuleCallList entspricht nicht den Erwartungen");
                    Assert.AreSame(expectation[counter].Bindata, reality[counter].Bindata, "Das Objekt Bindata entspricht nicht den Erwartungen");
                    Assert.AreSame(expectation[counter].BuildErrorList, reality[counter].BuildErrorList, "Das Objekt BuildErrorList entspricht nicht den Erwartungen");
                }
            }
            /// <summary>
            /// Compares the counts, then for each position checks Id, MessageId, ObjectIndex and
            /// ObjectTableName by value with AreEqual. Errors must therefore appear in the same
            /// order as the ports that caused them.
            /// </summary>
            private void checkBuildErrorExpectations(BuildErrorList expectation, BuildErrorList reality)
            {
                Assert.AreEqual(expectation.Count, reality.Count, "Anzahl der Fehler entspricht nicht den erwartungen");
                for (var counter = 0; counter < expectation.Count; counter++)
                {
                    Assert.AreEqual(expectation[counter].Id, reality[counter].Id, "Object Id entspricht nicht der erwarteten Objetc id");
                    Assert.AreEqual(expectation[counter].MessageId, reality[counter].MessageId, "Message Id entspricht nicht der erwarteten Message id");
                    Assert.AreEqual(expectation[counter].ObjectIndex, reality[counter].ObjectIndex, "Object Index entspricht nicht dem erwarteten Object Index");
                    Assert.AreEqual(expectation[counter].ObjectTableName, reality[counter].ObjectTableName, "Object TableName entspricht nicht dem erwarteten Object TableName");
                }
            }
            #endregion
        }

        #region class Test_Process_AppModule
        /// <summary>
        /// Testklasse für Process_AppModule
        /// </summary>
        [TestFixture]
        public partial class Test_Process_AppModule
        {
            #region Delegates
            /// <summary>
            /// Stub for the configuration step. It overwrites the call data with this call's
            /// project, port and module and counts the call, so after several calls only the last
            /// arguments remain. It then appends the preset errors to the list it was given and
            /// returns the preset entries.
            /// </summary>
            private IHandoverData[] determineConfigurationStub(IProjectCore project, IBaseAppModule baseAppModule, iActivePort port, BuildErrorList buildErrorListe)
            {
                determineConfigurationStub_callData.project = project;
                determineConfigurationStub_callData.port = port;
                determineConfigurationStub_callData.baseAppModule = baseAppModule;
                determineConfigurationStub_callData.count++;

                // Appending to the list the caller passed lets a test preset errors and check that
                // they end up in the caller's list.
                buildErrorListe.AddRange (determineConfigurationStub_BuildErrorList);

                // ToArray returns a new array each time, so the caller cannot change the preset
                // list through the result.
                return determineConfigurationStub_List.ToArray();
            }

            /// <summary>
            /// Memory-step stub that records, counts, appends preset errors and returns a copy of
            /// its preset list, the same way as the configuration stub.
            /// </summary>
            private IHandoverData[] determineMemoryStub(IProjectCore project, IBaseAppModule baseAppModule, iActivePort port, BuildErrorList buildErrorListe)
            {
                determineMemoryStub_callData.project = project;
                determineMemoryStub_callData.port = port;
                determineMemoryStub_callData.baseAppModule = baseAppModule;
                determineMemoryStub_callData.count ++;

                buildErrorListe.AddRange (determineMemoryStub_BuildErrorList);

                return determineMemoryStub_List.ToArray();
            }

            /// <summary>
            /// Timer-step stub built the same way. Its result comes from
            /// determineTimerStubStub_List.
            /// </summary>
            private IHandoverData[] determineTimerStub(IProjectCore project, IBaseAppModule baseAppModule, iActivePort port, BuildErrorList buildErrorListe)
            {
                determineTimerStub_callData.project = project;
                determineTimerStub_callData.port = port;
                determineTimerStub_callData.baseAppModule = baseAppModule;
                determineTimerStub_callData.count++;

                buildErrorListe.AddRange (determineTimerStub_BuildErrorList);

                return determineTimerStubStub_List.ToArray();
            }

            /// <summary>
            /// Connection-step stub: records the last call's arguments, counts calls, adds its
            /// preset errors to the passed list and returns its preset entries as a new array.
            /// </summary>
            private IHandoverData[] determineConnectionsStub(IProjectCore project, IBaseAppModule baseAppModule, iActivePort port, BuildErrorList buildErrorListe)
            {
                determineConnectionsStub_callData.project = project;
                determineConnectionsStub_callData.port = port;
                determineConnectionsStub_callData.baseAppModule = baseAppModule;
                determineConnectionsStub_callData.count++;

                buildErrorListe.AddRange (determineConnectionsStub_BuildErrorList);

                return determineConnectionsStub_List.ToArray();
            }

            /// <summary>
            /// Returns nothing and adds no errors. Besides recording and counting, it stores a
            /// reference to the error list it received.
            /// </summary>
            private void checkConnectorsStub(IProjectCore project, IBaseAppModule baseAppModule, iActivePort port, BuildErrorList buildErrorListe)
            {
                checkConnectorsStub_callData.project = project;
                checkConnectorsStub_callData.port = port;
                checkConnectorsStub_callData.baseAppModule = baseAppModule;
                checkConnectorsStub_callData.count++;
                // Storing the reference rather than copying entries lets a test check afterwards
                // which list instance the step was given and what that list holds at that point.
                checkConnectorsStub_BuildErrorList = buildErrorListe;
            }
            #endregion Delegates
        }
        #endregion Test_Process_AppModule
    }
#endregion class Generate_AppModuleCalls
}
