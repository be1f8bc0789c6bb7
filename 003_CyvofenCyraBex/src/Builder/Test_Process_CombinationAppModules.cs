/*
 * Tests that Process_CombinationAppModules, given a main project and an active port whose passive
 * owner is a named combination, asks the main project's combination lookup for that name, hands
 * the result to SetCombinationMapping and then to generate. The fixture swaps the static
 * dependencies _setCombinationMappingDependency and _generateDependency for local recorder methods
 * that keep every argument they receive, and the assertions read those records afterwards. The
 * project stubs form a chain of main project, its GetMainCore getter and that getter's
 * CombinationProject lookup, which records each requested name and returns a preset combination
 * project. SetUp empties the recorder lists before each test so every count starts at zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.CyraBex.Builder;

namespace Cyvofen.CyraBex.Builder
{
    public partial class Generate_AppModuleCalls
    {
        [TestFixture]
        public class Test_Process_CombinationAppModules
        {
            /// <summary>
            /// Each list gets one entry per recorder call; the three setCombinationMapping lists
            /// are parallel, so index 0 of each belongs to the same call.
            /// </summary>
            List<IProjectCore> generateStub_ProjectList = new List<IProjectCore>();
            List<IProjectCore> setCombinationMappingStub_ProjectListMain = new List<IProjectCore>();
            List<IProjectCore> setCombinationMappingStub_ProjectListCombination = new List<IProjectCore>();
            List<iActivePort> setCombinationMappingStub_ActivePortList = new List<iActivePort>();

            /// <summary>
            /// Only the latest generate call's bindata, error list and call list are kept: they are
            /// overwritten, not appended, and SetUp doesn't reset them.
            /// </summary>
            List<byte> generateStub_Bindata;
            BuildErrorList generateStub_buildErrorList;
            AppModuleCallList generateStub_appModulCallListStub;
            /// <summary>
            /// Has the parameter shape of _generateDependency; the project goes into a list so
            /// calls can be counted, and the other arguments are kept by reference for the AreSame
            /// checks.
            /// </summary>
            void generateStub(IProjectCore project, List<byte> bindata, BuildErrorList buildErrorList, AppModuleCallList appModulCallList)
            {
                generateStub_ProjectList.Add(project);
                generateStub_Bindata = bindata;
                generateStub_buildErrorList = buildErrorList;
                generateStub_appModulCallListStub = appModulCallList;
            }
            /// <summary>
            /// Records one mapping call by appending each argument to its own list.
            /// </summary>
            void setCombinationMappingStub(IProjectCore MainProject, IProjectCore CombinationProject, iActivePort combinationPort)
            {
                setCombinationMappingStub_ProjectListMain.Add(MainProject);
                setCombinationMappingStub_ProjectListCombination.Add(CombinationProject);
                setCombinationMappingStub_ActivePortList.Add(combinationPort);
            }
            /// <summary>
            /// NUnit runs this before every test, so an asserted count of 1 means one call within
            /// that test alone, not across OK1 and OK2.
            /// </summary>
            [SetUp]
            public void Test_Process_CombinationAppModules_Setup()
            {
                setCombinationMappingStub_ProjectListMain.Clear();
                setCombinationMappingStub_ProjectListCombination.Clear();
                setCombinationMappingStub_ActivePortList.Clear();
                generateStub_ProjectList.Clear();
            }
            [Test]
            public void Test_Process_CombinationAppModules_OK1()
            {
                Test_Process_CombinationAppModules_OK("Some Combination Name");
            }
            /// <summary>
            /// A second, unrelated name shows that the lookup uses the name carried by the port; a
            /// fixed string in the tested code would fail one of the two tests.
            /// </summary>
            [Test]
            public void Test_Process_CombinationAppModules_OK2()
            {
                Test_Process_CombinationAppModules_OK("kjsaf8743qrueijdfnha98");
            }
            /// <summary>
            /// Not marked as a test itself; OK1 and OK2 run it with their own combination names.
            /// </summary>
            public void Test_Process_CombinationAppModules_OK(string combinationName)
            {
                ProjectMainStub projectMain = new ProjectMainStub();
                // This instance becomes ProjectToGet on the main project's lookup, so ByName
                // returns it for whatever name is asked.
                ProjectCombiantionStub projectCombination = new ProjectCombiantionStub();
                ((ProjectGetCombinationStub)projectMain.GetMainCore.CombinationProject).ProjectToGet = projectCombination;
                // Builds the owner chain the tested method reads: the active port's owner is a
                // passive port, whose owner is the passive combination carrying the name.
                ActivePortStub combinationActivePort = new ActivePortStub(new PassivePortStub(new PassiveCombinationStub(combinationName)));

                AppModuleCallList appModuleCallList = new AppModuleCallList();
                List<byte> bindata = new List<byte>();
                BuildErrorList buildErrorList = new BuildErrorList();

                // These are static members of Generate_AppModuleCalls, since this nested class
                // reaches them without an instance; the recorders therefore stay assigned after
                // the test ends.
                _setCombinationMappingDependency = setCombinationMappingStub;
                _generateDependency = generateStub;

                // Called with the very list instances that the assertions below compare by
                // reference.
                Generate_AppModuleCalls.Process_CombinationAppModules(projectMain, combinationActivePort, appModuleCallList, bindata, buildErrorList);

                // Each cast reaches the same ProjectGetCombinationStub, because ProjectMainStub
                // returns one stored getter and ProjectGetStub one stored lookup, so all requested
                // names collect in one list.
                Assert.AreEqual(1, ((ProjectGetCombinationStub)projectMain.GetMainCore.CombinationProject).ProjectNamesDiscoveredList.Count, "projectMain.GetMainCore.CombinationProject.ByName wurde nicht so oft wie erwartet aufgerufen");
                Assert.AreEqual(combinationName, ((ProjectGetCombinationStub)projectMain.GetMainCore.CombinationProject).ProjectNamesDiscoveredList[0], "Es wurde der falsche Kombinationsname bei projectMain.Get.CombinationProject.ByName angefragt");

                // SetCombinationMapping must be called once, with the main project, the
                // combination project returned by the lookup and the original port, each checked
                // by identity.
                Assert.AreEqual(1, setCombinationMappingStub_ProjectListMain.Count, "Anzahl der Aufrufe von SetCombinationMapping entspricht nicht der Erwartung");
                Assert.AreSame(projectMain, setCombinationMappingStub_ProjectListMain[0], "Es wurde das falsche MainProject an SetCombinationMapping übergeben");
                Assert.AreSame(projectCombination, setCombinationMappingStub_ProjectListCombination[0], "Es wurde das falsche CombinationProject an SetCombinationMapping übergeben");
                Assert.AreSame(combinationActivePort, setCombinationMappingStub_ActivePortList[0], "Es wurde der falsche setCombinationMappingStub_ActivePortList an SetCombinationMapping übergeben");

                // generate must receive the combination project, not the main one, plus the
                // caller's own bindata, error list and call list instances.
                Assert.AreEqual(1, generateStub_ProjectList.Count, "Anzahl der Aufrufe von generate entspricht nicht der Erwartung");
                Assert.AreSame(projectCombination, generateStub_ProjectList[0], "Es wurde das falsche Projekt an generate übergeben. Es wurde erwartet das das Combinationsprojekt übergeben wird");
                Assert.AreSame(bindata, generateStub_Bindata, "Es wurde die falsche BinDataList an Genrate übergeben");
                Assert.AreSame(buildErrorList, generateStub_buildErrorList, "Es wurde die falsche buildErrorList an Genrate übergeben");
                Assert.AreSame(appModuleCallList, generateStub_appModulCallListStub, "Es wurde die falsche appModuleCallList an Genrate übergeben");
            }
            /// <summary>
            /// Every GetMainCore read returns the one ProjectGetStub created in the constructor.
            /// </summary>
            class ProjectMainStub : MainCoreStubTemplate
            {
                private IProjectGetMainCore _Get;

                public ProjectMainStub()
                {
                    _Get = new ProjectGetStub();
                }

                public override IProjectGetMainCore GetMainCore
                {
                    get { return _Get; }
                }
            }
            /// <summary>
            /// Has its own ProjectGetStub, separate from the main project's and exposed through
            /// GetCore; the test only passes this object around and checks its identity.
            /// </summary>
            class ProjectCombiantionStub : CombinationCoreStubTemplate
            {
                private IProjectGetMainCore _Get;

                public ProjectCombiantionStub()
                {
                    _Get = new ProjectGetStub();
                }

                public override IProjectGetCore GetCore
                {
                    get { return _Get; }
                }
            }
            /// <summary>
            /// Overrides only CombinationProject, which returns the one ProjectGetCombinationStub
            /// created in the constructor.
            /// </summary>
            class ProjectGetStub : ProjectGetMainCoreStubTemplateEmpty
            {
                private iProjectGetCombinationProject _Combi;

                public ProjectGetStub()
                {
                    _Combi = new ProjectGetCombinationStub();
                }

                public override iProjectGetCombinationProject CombinationProject
                {
                    get
                    {
                        return _Combi;
                    }
                }
            }
            /// <summary>
            /// Name lookup that records every requested name and returns ProjectToGet whatever the
            /// name; while ProjectToGet is unset, ByName returns null.
            /// </summary>
            class ProjectGetCombinationStub : iProjectGetCombinationProject
            {
                public ICombinationCore ProjectToGet;

                #region iProjectGetCombinationProject Members

                public ICombinationCore ByName(string name)
                {
                    ProjectNamesDiscoveredList.Add(name);
                    return ProjectToGet;
                }

                /// <summary>
                /// All and Contains throw, so the test fails if the tested code lists or probes
                /// combinations instead of calling ByName.
                /// </summary>
                public List<ICombinationCore> All()
                {
                    throw new NotImplementedException();
                }

                public bool Contains(string name)
                {
                    throw new NotImplementedException();
                }

                #endregion

                /// <summary>
                /// A field initialiser, so the list exists before the first ByName call even though
                /// it is declared last.
                /// </summary>
                public List<string> ProjectNamesDiscoveredList = new List<string>();
            }
            /// <summary>
            /// Owner returns the passive port given to the constructor until SetOwner replaces it.
            /// </summary>
            class ActivePortStub : ActivePortStubTemplate
            {
                private iPassivePort _Owner;
                public ActivePortStub(iPassivePort owner)
                {
                    this._Owner = owner;
                }

                public override iPassivePort Owner
                {
                    get
                    {
                        return _Owner;
                    }
                }

                public void SetOwner(iPassivePort owner)
                {
                    _Owner = owner;
                }
            }
            /// <summary>
            /// Stores the given owner in the template's Owner, so this passive port points at the
            /// passive combination.
            /// </summary>
            class PassivePortStub : PassivePortStubTemplate
            {
                public PassivePortStub(iId_Item owner)
                {
                    Owner = owner;
                }
            }
            /// <summary>
            /// Only Name, CallPosition, Ports, TableName and Index work and the event accepts
            /// handlers; every other member throws NotImplementedException.
            /// </summary>
            class PassiveCombinationStub : IPassiveCombination
            {
                /// <summary>
                /// Ports returns this same public list, starting empty, so changes made through
                /// Ports or _Ports land in one list.
                /// </summary>
                public List<iPassivePort> _Ports = new List<iPassivePort>();

                public PassiveCombinationStub(string Name)
                {
                    this.Name = Name;
                }

                #region IPassiveCombination Members

                /// <summary>
                /// Set by the constructor; the test expects this exact value to arrive at ByName.
                /// </summary>
                public string Name { get; set; }

                #endregion

                #region IPassiveCombination Members

                public int CallPosition
                {
                    get;
                    set;
                }

                #endregion

                #region IHas_PortList Members

                public List<iPassivePort> Ports
                {
                    get { return _Ports; }
                }

                #endregion

                #region ITextContainer Members

                public List<iPassiveText> Texts
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                #region iId_Item Members

                public string Id
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                #endregion

                #region iStatusItem Members

                public event Action<object> EventStatusChanged;

                public iStatus Status
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                public void handler_StatusItem_StatusChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region iUpdateable Members

                public IUpdateResult UpdateHelperPre_All()
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPre_This()
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region iUpdateable Members

                public void GetHelper()
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region iDataItem Members

                public IProjectCore Project
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                public bool AutoUpdate
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items
                {
                    get { throw new NotImplementedException(); }
                }

                public string TableName
                {
                    get;
                    set;
                }

                public int Index
                {
                    get;
                    set;
                }

                public bool ToDelete
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                public bool Equals(iDataItem Item)
                {
                    throw new NotImplementedException();
                }

                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region iGetBase Members

                public IBaseIdObject GetBase()
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region IPassiveCombination Members

                /// <summary>
                /// A call to RefreshPorts from the tested code ends the test with
                /// NotImplementedException.
                /// </summary>
                public void RefreshPorts()
                {
                    throw new NotImplementedException();
                }

                #endregion
            }

        }
    }
}
