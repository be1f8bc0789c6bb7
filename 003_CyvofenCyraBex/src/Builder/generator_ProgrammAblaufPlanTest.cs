/*
 * Tests Generator_ProgrammAblaufPlan's net check and its Generate pipeline in two nested fixtures
 * that share the outer partial class's members. Test_CheckNets builds a chain of hand-written
 * stubs and feeds it to checkNets: a project, its get core, a resource list, and an
 * active-connector lookup keyed by net number. Test_Generate points the generator's four
 * dependency delegates at local stub methods. Each stub logs its name, captures its arguments, and
 * appends preset bytes and errors; the tests then run Generate and check argument identity, output
 * byte layout and call order. The SetUp method resets all of this before each test.
 */
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using NUnit.Framework;

namespace Cyvofen.CyraBex.Builder
{
    public partial class Generator_ProgrammAblaufPlan
    {
        public partial class Test_CheckNets
        {
            /// <summary>
            /// Project stub that answers only GetCore, with the get core passed to its constructor,
            /// so the test's resources and connectors are reachable only through that property.
            /// </summary>
            private class ProjectStub : ProjectCoreStubTemplateEmpty
            {
                private IProjectGetCore _Get;

                public ProjectStub(IProjectGetCore Get)
                {
                    _Get = Get;
                }

                public override IProjectGetCore GetCore
                {
                    get { return _Get; }
                }
            }

            /// <summary>
            /// Get-core stub that forwards Resources and ActiveConnector to the two stubs injected
            /// at construction, linking the project to the test data.
            /// </summary>
            private class ProjectGetStub : ProjectGetCore_StubTemplateEmpty
            {
                private IProjectGetResources _Resources;
                private iProjectGetActiveConnector _ActiveConnector;

                public ProjectGetStub(IProjectGetResources ResourcesGet, iProjectGetActiveConnector ActiveConnectorGet)
                {
                    _Resources = ResourcesGet;
                    _ActiveConnector = ActiveConnectorGet;
                }

                public override IProjectGetResources Resources
                {
                    get { return _Resources; }
                }

                public override iProjectGetActiveConnector ActiveConnector
                {
                    get { return _ActiveConnector; }
                }
            }

            /// <summary>
            /// Resource list stub. All builds a fresh array from All_Test on every read, so items
            /// added later appear on the next read but not in arrays already handed out.
            /// </summary>
            private class ProjecGetResourcesStub : ProjectGetResourcesStubTemplateEmpty
            {
                public override IResourceItem[] All
                {
                    get { return All_Test.ToArray(); }
                }

                public List<IResourceItem> All_Test = new List<IResourceItem>();
            }

            /// <summary>
            /// Resource item whose BindIndex and BindTableName are set from the constructor and
            /// stay settable, while Index is read-only and backed by _Index.
            /// </summary>
            private class ResourceItemStub : ResourceItemStubEmpty
            {
                /// <summary>
                /// Backs the read-only Index. Because it is a public field, a test can still change
                /// the index after construction.
                /// </summary>
                public int _Index;

                public ResourceItemStub(int Index, int BindIndex, string BindTableName)
                {
                    this.BindIndex = BindIndex;
                    this.BindTableName = BindTableName;
                    _Index = Index;
                }

                public override int BindIndex { get; set;}

                public override string BindTableName { get; set;}

                public override int Index
                {
                    get
                    {
                        return _Index;
                    }
                }
            }

            /// <summary>
            /// Scans Test_NetSummarys in insertion order and returns the List of the first summary
            /// whose Net matches, so a duplicate net number is shadowed by the earlier entry. The
            /// list itself is returned, not a copy, so changes made by the caller reach the stub's
            /// data. With no match, a new empty list comes back; in the test below, net 6 takes
            /// this path.
            /// </summary>
            private class ProjectGetActiveConnectorStub : ProjectGetActiveConnenctorStubTemplateEmpty
            {
                public override List<iActiveConnector> WithNet(int net)
                {
                    foreach (TestActiveConnectorNetSummary Test_NetSummary in Test_NetSummarys)
                    {
                        if (Test_NetSummary.Net == net)
                        {
                            return Test_NetSummary.List;
                        }
                    }
                    return new List<iActiveConnector>();
                }

                public List<TestActiveConnectorNetSummary> Test_NetSummarys = new List<TestActiveConnectorNetSummary>();
            }

            /// <summary>
            /// Groups the connectors that WithNet should report for one net number.
            /// </summary>
            private class TestActiveConnectorNetSummary
            {
                public int Net;
                public List<iActiveConnector> List = new List<iActiveConnector>();

                public TestActiveConnectorNetSummary(int Net)
                {
                    this.Net = Net;
                }
            }

            /// <summary>
            /// Connector with a settable Net and an Is_Source flag fixed at construction.
            /// </summary>
            private class ActiveConnectorStub : ActiveConnectorStubTemplate
            {
                private bool _IsSource;

                public ActiveConnectorStub(int Net, bool IsSource)
                {
                    this.Net = Net;
                    _IsSource = IsSource;
                }

                public override int Net { get; set;}

                public override bool Is_Source
                {
                    get
                    {
                        return _IsSource;
                    }
                }
            }

            [Test]
            public void Test_CheckNets_NetsWithoutConnectors()
            {
                //Arrange
                ProjecGetResourcesStub testPrjGrt = new ProjecGetResourcesStub();
                // Resources 1, 3 and 4 carry a nonzero BindIndex and a table name. Resources 2, 5
                // and 6 have BindIndex 0 and an empty table name.
                testPrjGrt.All_Test.Add(new ResourceItemStub(1, 12, "a Table Name"));
                testPrjGrt.All_Test.Add(new ResourceItemStub(2, 0, string.Empty));
                testPrjGrt.All_Test.Add(new ResourceItemStub(3, 65, "ActivePorts"));
                testPrjGrt.All_Test.Add(new ResourceItemStub(4, 25, "PassivePorts"));
                testPrjGrt.All_Test.Add(new ResourceItemStub(5, 0, string.Empty));
                testPrjGrt.All_Test.Add(new ResourceItemStub(6, 0, string.Empty));

                ProjectGetActiveConnectorStub AcvitveConnectorGet = new ProjectGetActiveConnectorStub();

                // Net 2 gets five connectors, and only the third of them is a source.
                TestActiveConnectorNetSummary Test_NetSummary1 = new TestActiveConnectorNetSummary(2);
                Test_NetSummary1.List.Add(new ActiveConnectorStub(2, false));
                Test_NetSummary1.List.Add(new ActiveConnectorStub(2, false));
                Test_NetSummary1.List.Add(new ActiveConnectorStub(2, true));
                Test_NetSummary1.List.Add(new ActiveConnectorStub(2, false));
                Test_NetSummary1.List.Add(new ActiveConnectorStub(2, false));
                AcvitveConnectorGet.Test_NetSummarys.Add(Test_NetSummary1);

                // Net 5 also gets five connectors, with the source first. No summary is added for
                // net 6, so WithNet(6) yields an empty list.
                TestActiveConnectorNetSummary Test_NetSummary2 = new TestActiveConnectorNetSummary(5);
                Test_NetSummary2.List.Add(new ActiveConnectorStub(5, true));
                Test_NetSummary2.List.Add(new ActiveConnectorStub(5, false));
                Test_NetSummary2.List.Add(new ActiveConnectorStub(5, false));
                Test_NetSummary2.List.Add(new ActiveConnectorStub(5, false));
                Test_NetSummary2.List.Add(new ActiveConnectorStub(5, false));
                AcvitveConnectorGet.Test_NetSummarys.Add(Test_NetSummary2);

                // Wires the chain project → get core → (resources, active connectors) that
                // checkNets receives.
                IProjectCore Project = new ProjectStub(new ProjectGetStub(testPrjGrt, AcvitveConnectorGet));
                //Act
                BuildErrorList Result = checkNets(Project);
                //Assert
                Assert.AreEqual(1, Result.Count, "nicht die richtige Anzahl von buildfehlern genereiert");
                // The test expects exactly one error. It must be filed under the verification
                // resource table and point at index 6, the only unbound resource whose net has no
                // connectors in the stub. Nets 2 and 5, which each have connectors, are expected
                // to produce nothing.
                Assert.AreEqual(Data.VerificationResource.Table_Name, Result[0].ObjectTableName);
                Assert.AreEqual(6, Result[0].ObjectIndex,"falsche Netznummer geliefert");
                Assert.AreEqual("Cyvofen_Id_BuildError_CheckNets_NoConnectors", Result[0].MessageId, "falsche Error Message ID geliefert");
            }
        }

        [TestFixture]
        public partial class Test_Generate
        {
            /// <summary>
            /// These fields hold the arguments each stub last received. SetUp nulls them, so a null
            /// after Generate means that stub was never called.
            /// </summary>
            IProjectCore Generate_ResourceMappingStubMethod_project;
            IProjectCore ProcessDevicePortsInputStubMethod_project;
            IProjectCore ProcessDevicePortsOutputStubMethod_project;
            IProjectCore Generate_AppModuleCallsStubMethod_project;
            AppModuleCallList Generate_AppModuleCallsStubMethod_appModuleCallList;
            private static CheckFlagsDelegate _CheckFlagsDependency_hold;
            private static CheckNetsDelegate _CheckNetsDependency_hold;
            private static CheckNetsDelegate _CheckNetsCSModuleDependency_hold;
            private static CheckFlagsDelegate _CheckFlagsCSModuleDependency_hold;
            private static CheckFlagsDelegate _BeginTimeDependency_hold;
            private static CheckNetsDelegate _EndTimeDependency_hold;

            /// <summary>
            /// Appends each progress report, in the order it arrives, to
            /// BuildJobProgressChangedCallList, which SetUp empties.
            /// </summary>
            private void BuildJobProgressChangedCallback(int progress, string message)
            {
                BuildJobProgressChangedCallList.Add(new BuildProgressMessage() { progress = progress, message = message });
            }

            /// <summary>
            /// Resource-mapping stub. It records its name in _aufrufListe and keeps the project it
            /// was given.
            /// </summary>
            void Generate_ResourceMappingStubMethod(IProjectCore project)
            {
                _aufrufListe.Add("Generate_ResourceMappingStubMethod");
                Generate_ResourceMappingStubMethod_project = project;
            }

            /// <summary>
            /// Input-port stub. It logs its call, keeps the project, and appends the preset bytes
            /// and errors to the buffers Generate passes in. This makes each stub's contribution
            /// visible in the generated module.
            /// </summary>
            void ProcessDevicePortsInputStubMethod(IProjectCore project,
                List<byte> bindata,
                BuildErrorList buildErrorList,
                BuildJobProgressChanged sendChanged)
            {
                _aufrufListe.Add("ProcessDevicePortsInputStubMethod");
                ProcessDevicePortsInputStubMethod_project = project;
                bindata.AddRange(ProcessDevicePortsInputStubMethod_bindata);
                buildErrorList.AddRange(ProcessDevicePortsInputStubMethod_buildErrorList);
            }

            /// <summary>
            /// Output-port stub with the same behaviour as the input stub, fed from its own preset
            /// buffers.
            /// </summary>
            void ProcessDevicePortsOutputStubMethod(IProjectCore project,
                List<byte> bindata,
                BuildErrorList buildErrorList,
                BuildJobProgressChanged sendChanged)
            {
                _aufrufListe.Add("ProcessDevicePortsOutputStubMethod");
                ProcessDevicePortsOutputStubMethod_project = project;
                bindata.AddRange(ProcessDevicePortsOutputStubMethod_bindata);
                buildErrorList.AddRange(ProcessDevicePortsOutputStubMethod_buildErrorList);
            }

            /// <summary>
            /// App-module-call stub. It also keeps the appModuleCallList reference, so the
            /// data-passing test can check identity with AreSame.
            /// </summary>
            void Generate_AppModuleCallsStubMethod(IProjectCore project,
                List<byte> bindata,
                BuildErrorList buildErrorList,
                AppModuleCallList appModuleCallList)
            {
                _aufrufListe.Add("Generate_AppModuleCallsStubMethod");
                Generate_AppModuleCallsStubMethod_project = project;
                Generate_AppModuleCallsStubMethod_appModuleCallList = appModuleCallList;
                bindata.AddRange(Generate_AppModuleCallsStubMethod_bindata);
                buildErrorList.AddRange(Generate_AppModuleCallsStubMethod_buildErrorList);
            }

            /// <summary>
            /// Runs before every test. It rebinds the four dependency delegates to this fixture's
            /// stubs and resets the call log, the captured arguments and the preset buffers. The
            /// check delegates are not assigned here, so tests that depend on them set them
            /// themselves.
            /// </summary>
            [SetUp]
            public void Test_Generate_Setup()
            {
                _Generate_ResourceMapping_Dependency = Generate_ResourceMappingStubMethod;
                _Process_DevicePortsInput_Dependency = ProcessDevicePortsInputStubMethod;
                _Process_DevicePortsOutput_Dependency = ProcessDevicePortsOutputStubMethod;
                _Generate_AppModuleCallsDependency = Generate_AppModuleCallsStubMethod;

                // The call-order test expects exactly four entries, so entries left from an
                // earlier test would break it.
                _aufrufListe.Clear();

                Generate_ResourceMappingStubMethod_project = null;

                ProcessDevicePortsInputStubMethod_project = null;
                // Fresh lists are created rather than cleared, so a list a previous Generate call
                // may still reference cannot carry data into this test.
                ProcessDevicePortsInputStubMethod_buildErrorList = new BuildErrorList();
                ProcessDevicePortsInputStubMethod_bindata = new List<byte>();

                ProcessDevicePortsOutputStubMethod_project = null;
                ProcessDevicePortsOutputStubMethod_bindata = new List<byte>();
                ProcessDevicePortsOutputStubMethod_buildErrorList = new BuildErrorList();

                Generate_AppModuleCallsStubMethod_project = null;
                Generate_AppModuleCallsStubMethod_appModuleCallList = null;
                Generate_AppModuleCallsStubMethod_bindata = new List<byte>();
                Generate_AppModuleCallsStubMethod_buildErrorList = new BuildErrorList();

                BuildJobProgressChangedCallList.Clear();
            }

            /// <summary>
            /// Checks that Generate hands every stub the very same project and call-list instances
            /// it received, not copies.
            /// </summary>
            [Test]
            public void Test_Genrate_Datenuebergabe()
            {
                //Arrange

                ProjectStub Project = new ProjectStub();

                AppModuleCallList appModuleCallList = new AppModuleCallList();
                BuildErrorList buildErrorList;

                //Act
                Generate(
                    Project,
                    appModuleCallList,
                    out buildErrorList, BuildJobProgressChangedCallback);

                //Assert
                Assert.AreSame(Project, Generate_ResourceMappingStubMethod_project,
                "Es wurde das falsche Projekt an Generate_ResourceMapping übergeben");

                Assert.AreSame(Project, ProcessDevicePortsInputStubMethod_project,
                "Es wurde das falsche Projekt an ProcessDevicePortsInputStubMethod übergeben");
                Assert.AreSame(Project, Generate_AppModuleCallsStubMethod_project,
                "Es wurde das falsche Projekt an Generate_AppModuleCallsStub übergeben");
                Assert.AreSame(appModuleCallList, Generate_AppModuleCallsStubMethod_appModuleCallList,
                "Es wurde das falsche AppModulCallList an Generate_ResourceMapping übergeben");
                Assert.AreSame(Project, ProcessDevicePortsOutputStubMethod_project,
                "Es wurde das falsche Projekt an ProcessDevicePortsOutput übergeben");
            }

            [Test]
            public void Test_Generate_Output()
            {
                //Arrange

                ProjectStub Project = new ProjectStub();
                // Both checks return null here, and the test still expects Generate to produce a
                // module whose bytes and number can be checked.
                _CheckFlagsDependency = (theProject) => { return null; };
                _CheckNetsDependency = (theProject) => { return null; };
                AppModuleCallList appModuleCallList = new AppModuleCallList();
                // The reference mirrors the stubs' bytes in the expected output order: input
                // ports, then app-module calls, then output ports. That gives 3 + 6 + 2 = 11 bytes
                // in the first run.
                List<byte> referenceBinData = new List<byte>();
                ProcessDevicePortsInputStubMethod_bindata.Clear();
                ProcessDevicePortsInputStubMethod_bindata.AddRange(new byte[] { 125, 050, 1 });
                referenceBinData.AddRange(new byte[] { 125, 050, 1 });
                Generate_AppModuleCallsStubMethod_bindata.Clear();
                Generate_AppModuleCallsStubMethod_bindata.AddRange(new byte[] { 96, 025, (byte)'$', 2, 1, 3 });
                referenceBinData.AddRange(new byte[] { 96, 025, (byte)'$', 2, 1, 3 });
                ProcessDevicePortsOutputStubMethod_bindata.Clear();
                ProcessDevicePortsOutputStubMethod_bindata.AddRange(new byte[] { (byte)'6', 2 });
                referenceBinData.AddRange(new byte[] { (byte)'6', 2 });
                BuildErrorList buildErrorList;
                IModul AblaufModul = Generate(
                    Project,
                    appModuleCallList,
                    out buildErrorList, BuildJobProgressChangedCallback);
                // Only the first 11 bytes are compared, so any bytes Generate adds after the
                // stubs' data do not fail the test.
                checkBinData(referenceBinData, AblaufModul);

                //ein 2. Test weil bindaten können auch aus Inputports ausgelesen werden
                referenceBinData.Clear();
                // The generated module is expected to carry module number 118 regardless of the
                // stubs' data.
                Assert.AreEqual(118u, AblaufModul.ModulNumber, "Das Ergebnissmodul hat nicht die Modulnummer des Prorgrammablaufplans");
                ProcessDevicePortsInputStubMethod_bindata.Clear();
                // In the second run the lengths change to 10 input, 18 app-module and 21 output
                // bytes, 49 in total. This shows that the concatenation does not depend on fixed
                // sizes.
                ProcessDevicePortsInputStubMethod_bindata.AddRange(new byte[] { 5, 6, (byte)'N', 5, 5, 23, 63, 45, 250, 199 });
                referenceBinData.AddRange(new byte[] { 5, 6, (byte)'N', 5, 5, 23, 63, 45, 250, 199 });
                Generate_AppModuleCallsStubMethod_bindata.Clear();
                Generate_AppModuleCallsStubMethod_bindata.AddRange(new byte[] {
                                                                                  (byte)'\b',7,(byte)'E',19,(byte)'%',(byte)'.',(byte)'6',(byte)'8',1,0,
                                                                                  0,1,2,3,4,225,250,100});
                referenceBinData.AddRange(new byte[] {
                                                                                  (byte)'\b',7,(byte)'E',19,(byte)'%',(byte)'.',(byte)'6',(byte)'8',1,0,0,1,2,3,4,225,250,100});
                ProcessDevicePortsOutputStubMethod_bindata.Clear();
                ProcessDevicePortsOutputStubMethod_bindata.AddRange(new byte[] {9, 8, 7, 8, 5, 2, 3, 1, 4,
                                                                                               0x8, (byte)'/',6, 9, (byte)' ', 255, 0,15,22,24,(byte)'T',(byte)'8' });
                referenceBinData.AddRange(new byte[] {9, 8, 7, 8, 5, 2, 3, 1, 4, 0x8, (byte)'/',6,
                                                      9, (byte)' ', 255, 0,15,22,24,(byte)'T',(byte)'8' });

                //Act
                AblaufModul = Generate(
                    Project,
                    appModuleCallList,
                    out buildErrorList, BuildJobProgressChangedCallback);

                //Assert
                checkBinData(referenceBinData, AblaufModul);
                // The module number must stay 118 when Generate is called again on the same
                // fixture.
                Assert.AreEqual(118u, AblaufModul.ModulNumber, "Das Ergebnissmodul hat nicht die Modulnummer des Prorgrammablaufplans");
             }

            /// <summary>
            /// First asserts that the module holds at least as many bytes as the reference, so the
            /// indexed loop cannot run past BinData. It then compares byte by byte and names the
            /// first differing position in the failure message. Extra trailing bytes in the module
            /// are accepted.
            /// </summary>
            void checkBinData(List<byte> soll, IModul ist)
            {
                Assert.IsTrue(ist.BinData.Length >= soll.Count, "Bindaten im Ergebniss sind nicht lang genug");
                for (int i = 0; i < soll.Count; i++)
                {
                    Assert.AreEqual(soll[i], ist.BinData[i], "Bindaten falsch an Position " + i);
                }
            }

            [Test]
            public void Test_Generate_Aufrufreihenfolge()
            {
                //Arrange
                ProjectStub Project = new ProjectStub();
                AppModuleCallList appModuleCallList = new AppModuleCallList();
                // Both checks return empty error lists here, so only the four stubs write to the
                // call log.
                _CheckNetsDependency = (delegateproject) => { return new BuildErrorList(); };
                _CheckFlagsDependency = (delegateproject) => { return new BuildErrorList(); };
                BuildErrorList buildErrorList;
                //Act
                Generate(
                    Project,
                    appModuleCallList,
                    out buildErrorList, BuildJobProgressChangedCallback);
                //Assert
                Assert.AreEqual(4, _aufrufListe.Count,
                    "Es wurden nicht die erwartete Anzahl von Methodenaufrufen ausgeführt");
                // The expected order is resource mapping, input ports, app-module calls, then
                // output ports. With the first output-test data, this order is what places bytes
                // 125, 50, 1 ahead of the app-module bytes.
                Assert.AreEqual("Generate_ResourceMappingStubMethod",
                    _aufrufListe[0], "1. aufgerufene Method ist falsch");
                Assert.AreEqual(
                    "ProcessDevicePortsInputStubMethod",
                    _aufrufListe[1], "2. aufgerufene Method ist falsch");
                Assert.AreEqual(
                    "Generate_AppModuleCallsStubMethod",
                    _aufrufListe[2], "3. aufgerufene Method ist falsch");
                Assert.AreEqual(
                    "ProcessDevicePortsOutputStubMethod",
                    _aufrufListe[3], "4. aufgerufene Method ist falsch");
            }
        }
    }
}
