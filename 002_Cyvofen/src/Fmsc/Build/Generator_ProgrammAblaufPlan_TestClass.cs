/*
 * Tests the resource mapping step of Generator_ProgrammAblaufPlan with NUnit, using hand-written
 * stubs in place of the project and its getter objects. A project stub exposes a getter stub, and
 * that getter exposes a resource getter backed by a plain list. Before each test, setup builds a
 * fresh project and keeps a reference to that list. Each test fills the list with Timer and Memory
 * items, calls Generate_ResourceMapping and compares the recorded SetResourceMapping calls, in
 * order, with an expected list. The Test_Generate stubs instead return empty connector and
 * resource collections, and any stub member not needed by these paths throws
 * NotImplementedException.
 */
using System;
using System.Collections.Generic;
using NUnit.Framework;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;

namespace Cyvofen.Fmsc.Build
{
    public partial class Generator_ProgrammAblaufPlan
    {

        public partial class Test_Generate
        {

            #region Stubs

            /// <summary>
            /// Returns a new empty list on every call, so any code that walks the active connectors
            /// of this project finds none.
            /// </summary>
            private class GetActiveConnectorsStub : ProjectGetActiveConnenctorStubTemplateEmpty
            {
                public override List<iActiveConnector> All()
                {
                    return new List<iActiveConnector>();
                }
            }

            /// <summary>
            /// Reports no resources. A new zero-length array is built on each read.
            /// </summary>
            private class GetResourcesStub : ProjectGetResourcesStubTemplateEmpty
            {
                public  override IResourceItem[] All
                {
                    get { return new IResourceItem[0]; }
                }
            }

            /// <summary>
            /// Getter stub in which only ActiveConnector and Resources return values, both fixed to
            /// the empty stubs in the constructor. The setters throw, so the stubs cannot be
            /// replaced after construction.
            /// </summary>
            private class GetStub : ProjectGetCoreStubTemplate
            {
                private iProjectGetActiveConnector _ActiveConnector;
                private IProjectGetResources _Resources;

                public GetStub()
                {
                    _ActiveConnector = new GetActiveConnectorsStub();
                    _Resources = new GetResourcesStub();
                }


                public override iProjectGetActiveConnector ActiveConnector
                {
                    get{ return _ActiveConnector;  }
                    set { throw  new NotImplementedException();}
                }

                public override IProjectGetResources Resources
                {
                    get { return _Resources; }
                    set { throw new NotImplementedException(); }
                }
            }

            /// <summary>
            /// Project stub whose GetCore always returns the one GetStub created in the
            /// constructor, so repeated reads give the same instance.
            /// </summary>
            private class ProjectStub : ProjectCoreStubTemplate
            {

                private IProjectGetCore _Get;

                public ProjectStub()
                {
                    _Get = new GetStub();
                }


                public override IProjectGetCore GetCore
                {
                    get { return _Get; }
                }
            }

            #endregion

        }

        /// <summary>
        /// Fixture for the per-type index that Generate_ResourceMapping assigns to resources,
        /// checked through recording stubs rather than a real project.
        /// </summary>
        [TestFixture]
        public class Generate_ResourceMapping_Test
        {

            #region Stubs

            /// <summary>
            /// Project stub that records each SetResourceMapping call instead of applying it,
            /// keeping the order of the calls so it can be compared later.
            /// </summary>
            private class ProjectStub : ProjectCoreStubTemplate
            {

                /// <summary>
                /// Public so the tests can read the recorded calls after the generator runs. Each
                /// call adds one entry in call order, and repeated index/mapping pairs are kept.
                /// </summary>
                public List<MappingTestData> SetMappingStubResultList = new List<MappingTestData>();

                /// <summary>
                /// Created once per project stub. The list that setup takes from GetCore.Resources
                /// is therefore the same list that All later reads.
                /// </summary>
                private ProjectGetStub projectGetStub = new ProjectGetStub();

                public override void SetResourceMapping(int Index, int Mapping)
                {
                    SetMappingStubResultList.Add(new MappingTestData(Index, Mapping));
                }

                public override IProjectGetCore GetCore
                {
                   get { return projectGetStub; }
                }
            }

            /// <summary>
            /// Implements IProjectGetCore directly. Only Resources returns a value and every other
            /// getter throws, so the mapping step under test can reach nothing but the resources
            /// without failing.
            /// </summary>
            private class ProjectGetStub : IProjectGetCore
            {

                /// <summary>
                /// One instance per getter stub, so each Resources read returns the same
                /// list-backed object.
                /// </summary>
                private ProjectGetResourcesStub resourcesStub = new ProjectGetResourcesStub(); 

                public iProjectGetPassiveAppModule PassiveAppModul
                {
                    get { throw new NotImplementedException(); }
                }

                public iProjectGetPassiveDevice PassiveDevice
                {
                    get { throw new NotImplementedException(); }
                }

                public iProjectGetActiveConnector ActiveConnector
                {
                    get { throw new NotImplementedException(); }
                }

                public iProjectGetActivePort ActivePort
                {
                    get { throw new NotImplementedException(); }
                }

                public iProjectGetBaseObject BaseObject
                {
                    get { throw new NotImplementedException(); }
                }

                public IProjectGetResources Resources
                {
                    get { return resourcesStub; }
                }

                public IProjectGetDeviceInitDataSafetyOutputDelay DeviceInitDataSafetyOutputDelay
                {
                    get { throw new NotImplementedException(); }
                }

                public iProjectGetCombinationProject CombinationProject
                {
                    get { throw new NotImplementedException(); }
                }

                public IProjectGetAppConfigItem AppConfigItem
                {
                    get { throw new NotImplementedException(); }
                }

                public iProjectGetDeviceInitDataInput DeviceInitDataInput
                {
                    get { throw new NotImplementedException(); }
                }

                public iProjectGetDeviceInitDataFastSwitchOffElement DeviceInitDataFastSwitchOffElement
                {
                    get { throw new NotImplementedException(); }
                }

                public iProjectGetDeviceInitDataEncoderCounter DeviceInitDataEncoderCounter
                {
                    get { throw new NotImplementedException(); }
                }

                public IProjectGetDeviceInitDataOutputCouplingElement DeviceInitDataOutputCouplingElement
                {
                    get { throw new NotImplementedException(); }
                }

                public iProjectGetPassivePort PassivePort
                {
                    get { throw new NotImplementedException(); }
                }

                public iProjectGetPassiveCombinations PassiveCombination
                {
                    get { throw new NotImplementedException(); }
                }

                public IProjectGetDeviceConfigData DeviceConfigData
                {
                    get { throw new NotImplementedException(); }
                }
            }

            /// <summary>
            /// Resource getter backed by a public list. Only All works, and the lookup methods
            /// throw, so the step under test must get its items from All.
            /// </summary>
            private class ProjectGetResourcesStub : IProjectGetResources
            {

                /// <summary>
                /// Filled directly by the tests through the field that setup takes from this
                /// object.
                /// </summary>
                public List<IResourceItem> ResourceItemsStubLIst = new List<IResourceItem>();

                public IResourceItem[] All
                {
                    // ToArray copies the list at the moment of the read. Items added after a read
                    // do not appear in an array that was already returned.
                    get { return ResourceItemsStubLIst.ToArray(); }
                }

                public IResourceItem ByBindingAndAddress(string BindTableName, int BindIndex, int Address)
                {
                    throw new NotImplementedException();
                }

                public IResourceItem[] ByBindingAndType(string BindTableName, int BindIndex, ResourceType Type)
                {
                    throw new NotImplementedException();
                }

                public IResourceItem ByIndex(int Index)
                {
                    throw new NotImplementedException();
                }

                public IResourceItem[] AllGlobalOfCombination(string combinationName)
                {
                    throw new NotImplementedException();
                }

                public int CountOfType(ResourceType resType)
                {
                    throw new NotImplementedException();
                }
            }

            /// <summary>
            /// Resource item that carries only Index and Type. Reading or setting its own Mapping
            /// throws, so a mapping result can only reach the tests through the project's
            /// SetResourceMapping.
            /// </summary>
            private class ResourceItemStub : IResourceItem
            {
                public ResourceItemStub(int Index, ResourceType Type)
                {
                    this.Index = Index;
                    this.Type = Type;
                }

                /// <summary>
                /// The test gives each item a unique Index so that each recorded call can be
                /// matched to its item.
                /// </summary>
                public int Index {get; set;}

                public int Mapping
                {
                    get {throw new NotImplementedException();}
                    set {throw new NotImplementedException();}
                }

                public int Address
                {
                    get{throw new NotImplementedException();}
                    set{throw new NotImplementedException();}
                }

                public int AddressOut
                {
                    get{throw new NotImplementedException();}
                    set{throw new NotImplementedException();}
                }

                /// <summary>
                /// The private setter fixes the type at construction, so an item cannot change type
                /// during a test.
                /// </summary>
                public ResourceType Type { get; private set; }

                public int BindIndex
                {
                    get{throw new NotImplementedException();}
                    set{throw new NotImplementedException();}
                }

                public string BindTableName
                {
                    get{throw new NotImplementedException();}
                    set{throw new NotImplementedException();}
                }

                public bool Internal
                {
                    get{throw new NotImplementedException();}
                    set{throw new NotImplementedException();}
                }

                public IProjectCore Project
                {
                    get{throw new NotImplementedException();}
                    set{throw new NotImplementedException();}
                }

                public bool AutoUpdate
                {
                    get{throw new NotImplementedException();}
                    set{throw new NotImplementedException();}
                }

                public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items
                {
                    get{throw new NotImplementedException();}
                }

                public string TableName
                {
                    get{throw new NotImplementedException();}
                    set{throw new NotImplementedException();}
                }

                public bool ToDelete
                {
                    get{throw new NotImplementedException();}
                    set{throw new NotImplementedException();}
                }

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

                public void GetHelper()
                {
                    throw new NotImplementedException();
                }

                public bool Equals(iDataItem Item)
                {
                    throw new NotImplementedException();
                }

                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                    throw new NotImplementedException();
                }
            }

            /// <summary>
            /// Index/Mapping pair used both for the expected values and for the calls recorded by
            /// the project stub.
            /// </summary>
            private class MappingTestData
            {
                public MappingTestData(int Index, int Mapping)
                {
                    this.Index = Index;
                    this.Mapping = Mapping;
                }

                public int Index {get; set;}
                public int Mapping { get; set; }
                
            }

            #endregion


            /// <summary>
            /// Typed as the nested ProjectStub rather than IProjectCore, so
            /// SetMappingStubResultList can be read without a cast.
            /// </summary>
            Generate_ResourceMapping_Test.ProjectStub project;
            List<IResourceItem> ResourceItemsStubList;

            /// <summary>
            /// Returns the same list reference as the field. Setting it only rebinds the field, not
            /// the stub's list, so items added after such a set would not reach All.
            /// </summary>
            public List<IResourceItem> ResourceItemsStubList1
            {
                get { return ResourceItemsStubList; }
                set { ResourceItemsStubList = value; }
            }

            /// <summary>
            /// NUnit runs this before each test, so every test starts with a new project, an empty
            /// resource list and an empty call record.
            /// </summary>
            [SetUp]
            public void Generate_ResourceMapping_Test_OK1_Setup()
            {
                project = new ProjectStub();
                // The casts are valid because ProjectStub.GetCore returns a ProjectGetStub, whose
                // Resources returns a ProjectGetResourcesStub. Because the list is shared, each
                // Add below goes straight into the list that All reads.
                ResourceItemsStubList = ((ProjectGetResourcesStub)project.GetCore.Resources).ResourceItemsStubLIst;
            }

            [Test]
            public void Generate_ResourceMapping_Test_OK1()
            {
                // Expected calls, one per resource item, in the same order as the items are added.
                List<MappingTestData> soll = new List<MappingTestData>();

                // The expected mapping counts up from 0 separately for each type. Timer items 1, 3
                // and 4 get 0, 1 and 2, and Memory items 2 and 5 get 0 and 1. A single counter
                // shared across all items would instead give 0 to 4.
                ResourceItemsStubList.Add(new ResourceItemStub(1, ResourceType.Timer));
                soll.Add(new MappingTestData(1, 0));
                ResourceItemsStubList.Add(new ResourceItemStub(2, ResourceType.Memory));
                soll.Add(new MappingTestData(2, 0));

                ResourceItemsStubList.Add(new ResourceItemStub(3, ResourceType.Timer));
                soll.Add(new MappingTestData(3, 1));
                ResourceItemsStubList.Add(new ResourceItemStub(4, ResourceType.Timer));
                soll.Add(new MappingTestData(4, 2));
                ResourceItemsStubList.Add(new ResourceItemStub(5, ResourceType.Memory));
                soll.Add(new MappingTestData(5, 1));

                // Called statically with the stub project. Its only visible effects are the calls
                // recorded in SetMappingStubResultList.
                Generator_ProgrammAblaufPlan.Generate_ResourceMapping(project);

                checkMappingTestData(soll, project.SetMappingStubResultList);
            }

            [Test]
            public void Generate_ResourceMapping_Test_OK2()
            {
                // Same expected-list scheme as OK1, with a different pattern of types.
                List<MappingTestData> soll = new List<MappingTestData>();

                // Two Memory items come first, then the types interleave, which checks that the
                // per-type counters neither reset nor share values. Memory items 1, 2 and 5 expect
                // 0, 1 and 2.
                ResourceItemsStubList.Add(new ResourceItemStub(1, ResourceType.Memory));
                soll.Add(new MappingTestData(1, 0));
                ResourceItemsStubList.Add(new ResourceItemStub(2, ResourceType.Memory));
                soll.Add(new MappingTestData(2, 1));

                // Timer numbering starts at 0 even though two Memory items came before it. Timer
                // items 3, 4, 6 and 7 expect 0, 1, 2 and 3.
                ResourceItemsStubList.Add(new ResourceItemStub(3, ResourceType.Timer));
                soll.Add(new MappingTestData(3, 0));
                ResourceItemsStubList.Add(new ResourceItemStub(4, ResourceType.Timer));
                soll.Add(new MappingTestData(4, 1));

                ResourceItemsStubList.Add(new ResourceItemStub(5, ResourceType.Memory));
                soll.Add(new MappingTestData(5, 2));
                // Timer item 6 expects 2 and not 0, so the Timer counter must carry on after
                // Memory item 5 comes between.
                ResourceItemsStubList.Add(new ResourceItemStub(6, ResourceType.Timer));
                soll.Add(new MappingTestData(6, 2));
                ResourceItemsStubList.Add(new ResourceItemStub(7, ResourceType.Timer));
                soll.Add(new MappingTestData(7, 3));

                Generator_ProgrammAblaufPlan.Generate_ResourceMapping(project);

                checkMappingTestData(soll, project.SetMappingStubResultList);

            }

            /// <summary>
            /// Compares the expected list (soll) with the recorded list (ist) position by position.
            /// Correct pairs recorded in a different order still fail.
            /// </summary>
            private void checkMappingTestData(List<MappingTestData> soll, List<MappingTestData> ist)
            {

                // The count is checked first, so the loop over soll.Count cannot index past the
                // end of ist when the generator made fewer calls.
                Assert.AreEqual(soll.Count, ist.Count, "Anzahl der Mappingvorgänge ist nicht korrekt");
                for (int i = 0; i < soll.Count; i++)
                {
                    // Index is checked before Mapping, so a wrong call order shows up as an Index
                    // mismatch at that position.
                    Assert.AreEqual(soll[i].Index, ist[i].Index, "Index bei Mappingvorgang " + i + " stimmt nicht mit Erwartung überein");
                    Assert.AreEqual(soll[i].Mapping, ist[i].Mapping, "Mapping bei Mappingvorgang " + i + " stimmt nicht mit Erwartung überein");
                }

            }
        }
    }
}
