/*
 * NUnit fixture that checks Process_CombinationAppModules for one combination port. The main
 * project must be asked for the combination by the name reached through the port, and that
 * combination project must then go to the mapping step and the generate step. Both steps are
 * replaced by local recorder methods, assigned to
 * Generate_AppModuleCalls._setCombinationMappingDependency and _generateDependency. Two chains of
 * stubs feed the call: main project to Get object to combination lookup, and active port to
 * passive port to named combination. SetUp clears the recorder lists so every test counts calls
 * from zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using ProjectInterfaces = Cyvofen.Core.Interfaces.ProjectInterfaces;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Build
{
    public partial class Generate_AppModuleCalls
    {

        [TestFixture]public partial class Test_Process_CombinationAppModules
        {
            /// <summary>
            /// Collects every project passed to generate so the test can count calls. The three
            /// fields below keep only the latest call's arguments.
            /// </summary>
            private List<IProjectCore> generateStub_ProjectList = new List<IProjectCore>();
            private List<byte> generateStub_Bindata;
            private BuildErrorList generateStub_buildErrorList;
            private AppModuleCallList generateStub_appModulCallListStub;

            /// <summary>
            /// Recorder assigned to _generateDependency. Each call appends the project and
            /// overwrites the captured list references.
            /// </summary>
            void generateStub(IProjectCore project, List<byte> bindata, BuildErrorList buildErrorList, AppModuleCallList appModulCallList)
            {
                generateStub_ProjectList.Add(project);
                generateStub_Bindata = bindata;
                generateStub_buildErrorList = buildErrorList;
                generateStub_appModulCallListStub = appModulCallList;
            }

            /// <summary>
            /// Three parallel lists: entry i of each holds one argument of the i-th
            /// setCombinationMapping call.
            /// </summary>
            List<IProjectCore> setCombinationMappingStub_ProjectListMain = new List<IProjectCore>();
            List<IProjectCore> setCombinationMappingStub_ProjectListCombination = new List<IProjectCore>();
            List<iActivePort> setCombinationMappingStub_ActivePortList = new List<iActivePort>();

            void setCombinationMappingStub(IProjectCore MainProject, IProjectCore CombinationProject, iActivePort combinationPort)
            {
                setCombinationMappingStub_ProjectListMain.Add(MainProject);
                setCombinationMappingStub_ProjectListCombination.Add(CombinationProject);
                setCombinationMappingStub_ActivePortList.Add(combinationPort);
            }

            /// <summary>
            /// Runs before each test and empties the recorder lists, so call counts from one test
            /// do not carry into the next.
            /// </summary>
            [SetUp]
            public void Test_Process_CombinationAppModules_Setup()
            {
                setCombinationMappingStub_ProjectListMain.Clear();
                setCombinationMappingStub_ProjectListCombination.Clear();
                setCombinationMappingStub_ActivePortList.Clear();

                generateStub_ProjectList.Clear();
            }

            /// <summary>
            /// Runs the shared check with a readable name. OK2 repeats it with a different string,
            /// so a hard-coded name could not pass both tests.
            /// </summary>
            [Test]
            public void Test_Process_CombinationAppModules_OK1()
            {
                Test_Process_CombinationAppModules_OK("Some Combination Name");
            }

            [Test]
            public void Test_Process_CombinationAppModules_OK2()
            {
                Test_Process_CombinationAppModules_OK("kjsaf8743qrueijdfnha98");
            }

            /// <summary>
            /// Builds the stub graph, injects the recorders and runs Process_CombinationAppModules
            /// once. It then verifies one ByName lookup with combinationName, and one mapping call
            /// with the main project, the combination project and the port. Finally it verifies one
            /// generate call with the combination project and the very same bindata, error list and
            /// call list instances.
            /// </summary>
            public void Test_Process_CombinationAppModules_OK(string combinationName)
            {
                // The lookup stub is reached through projectMain's Get object and told which
                // combination to return. The same instance is returned on every access, so the
                // later asserts read the list this call fills.
                var projectMain = new ProjectMainStub();
                var projectCombiantion = new ProjectCombiantionStub();
                ((ProjectGetCombinationStub)projectMain.GetMainCore.CombinationProject).ProjectToGet = projectCombiantion;

                // Owner chain: active port to passive port to a PassiveCombinationStub that
                // carries combinationName. The assert expects this name to arrive at ByName.
                var combinationPort = new ActivePortStub(new PassivePortStub(new PassiveCombinationStub(combinationName)));

                var appModuleCallList = new AppModuleCallList();
                var bindata = new List<byte>();
                var buildErrorList = new BuildErrorList();

                // These dependencies are static, so the recorders stay in place for later calls
                // until something reassigns them.
                Generate_AppModuleCalls._setCombinationMappingDependency = setCombinationMappingStub;
                Generate_AppModuleCalls._generateDependency = generateStub;

                Process_CombinationAppModules(projectMain, combinationPort, appModuleCallList, bindata, buildErrorList);

                Assert.AreEqual(1, ((ProjectGetCombinationStub)projectMain.GetMainCore.CombinationProject).ProjectNamesDiscoveredList.Count,"projectMain.Get.CombinationProject.ByName wurde nicht so oft wie erwartet aufgerufen");
                Assert.AreEqual(combinationName, ((ProjectGetCombinationStub)projectMain.GetMainCore.CombinationProject).ProjectNamesDiscoveredList[0],"Es wurde der falsche Kombinationsname bei projectMain.Get.CombinationProject.ByName angefragt");

                // These checks use AreSame, so an equal but different object would fail. The
                // earlier ones use AreEqual for the count and the name.
                Assert.AreEqual(1, setCombinationMappingStub_ProjectListMain.Count, "Anzahl der Aufrufe von SetCombinationMapping entspricht nicht der Erwartung");
                Assert.AreSame(projectMain, setCombinationMappingStub_ProjectListMain[0], "Es wurde das falsche MainProject an SetCombinationMapping übergeben");
                Assert.AreSame(projectCombiantion, setCombinationMappingStub_ProjectListCombination[0], "Es wurde das falsche CombinationProject an SetCombinationMapping übergeben");
                Assert.AreSame(combinationPort, setCombinationMappingStub_ActivePortList[0], "Es wurde der falsche setCombinationMappingStub_ActivePortList an SetCombinationMapping übergeben");

                Assert.AreEqual(1, generateStub_ProjectList.Count, "Anzahl der Aufrufe von generate entspricht nicht der Erwartung");
                Assert.AreSame(projectCombiantion, generateStub_ProjectList[0], "Es wurde das falsche Projekt an generate übergeben. Es wurde erwartet das das Combinationsprojekt übergeben wird");
                Assert.AreSame(bindata, generateStub_Bindata, "Es wurde die falsche BinDataList an Genrate übergeben");
                Assert.AreSame(buildErrorList, generateStub_buildErrorList, "Es wurde die falsche buildErrorList an Genrate übergeben");
                Assert.AreSame(appModuleCallList, generateStub_appModulCallListStub, "Es wurde die falsche appModuleCallList an Genrate übergeben");
            }

            /// <summary>
            /// GetMainCore returns the one ProjectGetStub created in the constructor, so every
            /// access reaches the same combination lookup stub.
            /// </summary>
            private class ProjectMainStub : ProjectInterfaces.MainCoreStubTemplate
            {
                private Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetMainCore _Get;

                public ProjectMainStub()
                {
                    _Get = new ProjectGetStub();
                }

                public override Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetMainCore GetMainCore
                {
                    get
                    {
                        return (_Get);
                    }
                }
            }

            /// <summary>
            /// Combination project whose GetCore returns its own ProjectGetStub. The test only
            /// compares this object by reference.
            /// </summary>
            private class ProjectCombiantionStub : ProjectInterfaces.CombinationCoreStubTemplate
            {
                private Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetMainCore _Get;

                public ProjectCombiantionStub()
                {
                    _Get = new ProjectGetStub();
                }

                public override Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetCore GetCore
                {
                    get
                    {
                        return (_Get);
                    }
                }
            }

            /// <summary>
            /// CombinationProject returns the same ProjectGetCombinationStub on every read. That
            /// lets the test set ProjectToGet before the call and read ProjectNamesDiscoveredList
            /// after it.
            /// </summary>
            private class ProjectGetStub : ProjectInterfaces.Get.ProjectGetMainCoreStubTemplateEmpty
            {
                private iProjectGetCombinationProject _Combi;

                public ProjectGetStub()
                {
                    _Combi = new ProjectGetCombinationStub();
                }

                public override Cyvofen.Core.Interfaces.iProjectGetCombinationProject CombinationProject
                {
                    get
                    {
                        return (_Combi);
                    }
                }
            }

            private class ProjectGetCombinationStub : iProjectGetCombinationProject
            {
                public ProjectInterfaces.ICombinationCore ProjectToGet;
                public List<string> ProjectNamesDiscoveredList = new List<string>();

                /// <summary>
                /// Records each requested name and returns ProjectToGet whatever the name.
                /// ByName("A") followed by ByName("B") leaves ["A","B"] and returns the same
                /// project twice.
                /// </summary>
                public ProjectInterfaces.ICombinationCore ByName(string name)
                {
                    ProjectNamesDiscoveredList.Add(name);
                    return (ProjectToGet);
                }

                /// <summary>
                /// All and Contains throw, so a test fails if the processed code calls them.
                /// </summary>
                public List<ProjectInterfaces.ICombinationCore> All()
                {
                    throw new NotImplementedException();
                }

                public bool Contains(string name)
                {
                    throw new NotImplementedException();
                }
            }

            /// <summary>
            /// Owner is set at construction and can be replaced with SetOwner. The other members
            /// come from ActivePortStubTemplate.
            /// </summary>
            private class ActivePortStub : ActivePortStubTemplate
            {
                private iPassivePort _Owner;

                public ActivePortStub(iPassivePort owner)
                {
                    _Owner = owner;
                }

                public override iPassivePort Owner
                {
                    get { return (_Owner); }
                }

                public void SetOwner(iPassivePort owner)
                {
                    _Owner = owner;
                }

            }

            /// <summary>
            /// Stores the given item, here the PassiveCombinationStub, as the template's Owner.
            /// </summary>
            private class PassivePortStub : PassivePortStubTemplate
            {
                public PassivePortStub(iId_Item owner)
                {
                    base.Owner = owner;
                }
            }

            private partial class PassiveCombinationStub : IPassiveCombination
            {
                /// <summary>
                /// The name the test expects to reach ByName.
                /// </summary>
                public string Name { get; set; }

                /// <summary>
                /// Starts as an empty list.
                /// </summary>
                public List<iPassivePort> _Ports = new List<iPassivePort>();

                public int CallPosition { get; set; }

                public PassiveCombinationStub(string Name)
                {
                    this.Name = Name;
                }

                /// <summary>
                /// Holds status-change handlers and is null until one is assigned.
                /// </summary>
                private Action<object> _eventStatusChanged;
            }
        }
    }
}
