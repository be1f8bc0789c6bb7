/*
 * Tests Generate_AppModuleCalls.SetCombinationMapping by passing it hand-built main and
 * combination project stubs and an active port, then checking which index pairs it reports through
 * the combination stub's SetResourceMapping. Each test first calls one of the two setup methods.
 * The setup methods recreate the stubs, fill their resource and active-connector lists with small
 * numeric chains, and record the pairs erwartetesMapping expects, in order. The stubs answer only
 * the lookups they implement: resources through All and two binding-based searches, connectors by
 * binding and link or by net, and a port's owner and table name. Every other interface member
 * throws NotImplementedException, so any call to one fails the test. After the call, the pairs the
 * combination stub collected are compared position by position with erwartetesMapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;
using System.Collections.ObjectModel;
using System.Windows;
using Cyvofen.Core;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Graphic;

namespace Cyvofen.CyraBex.Builder
{
    public partial class Generate_AppModuleCalls
    {
        public partial class Test_setCombinationMapping
        {
            /// <summary>
            /// Builds the first scenario: three kinds of combination resource, each paired with
            /// main-project data that should yield one expected mapping. The numbers are chosen so
            /// each expected pair can be traced by matching constructor arguments across the stubs,
            /// as noted at each case.
            /// </summary>
            public void generateMainProjectResources()
            {
                // Creates new stubs and a new expected list on every call, so nothing recorded by
                // an earlier run is still in SetResourceMappingList_Test when the counts are
                // compared.
                this.mainProjectStub = new ProjectMainStub();
                this.combinationProjectStub = new ProjectCombinationStub();
                this.combinationActivePort = new ActivePortStub();
                this.erwartetesMapping = new List<KeyValuePair<int, int>>();

                // The casts reach the concrete stubs behind GetCore so their public test lists can
                // be filled directly. An explicit cast throws InvalidCastException if the object
                // is of another type, so these lines depend on GetCore handing out ProjectGetStub
                // instances.
                ProjectGetResourcesStub mainResources = (ProjectGetResourcesStub)this.mainProjectStub.GetCore.Resources;
                ProjectGetActiveConnectorStub mainAconnectors = (ProjectGetActiveConnectorStub)this.mainProjectStub.GetCore.ActiveConnector;
                ProjectGetResourcesStub comResources = (ProjectGetResourcesStub)this.combinationProjectStub.GetCore.Resources;
                ProjectGetActiveConnectorStub comAconnectors = (ProjectGetActiveConnectorStub)this.combinationProjectStub.GetCore.ActiveConnector;

                // etwas vereinfachte Kopplungsstruktur
                combinationActivePort.Index = 5;
                // 1. Fall gleiche Module
                // Hauptprofil hat Kopplung verbunden zu zeichnen
                // Hauptprofil im gleich verbundenen Kopplungsmodul map
                // Modul im Hauptprofil ist entweder unter als Resource direkt vorhanden
                // Modul im Hauptprofil ist nicht vorhaden und muss in der gemappten Kopplung gefunden werden
                comResources.ResourceItemsTest.Add(new ResourceItemStub(1, 0, -1, "", 0));
                // Direct case: the main item takes the combination item's first argument (1) as
                // its second argument and is bound to the port's TableName ("ActivePorts" from the
                // stub) and Index (5). Its third argument, 9, is the value expected for key 1.
                mainResources.ResourceItemsTest.Add(new ResourceItemStub(9, 1, 9, combinationActivePort.TableName, combinationActivePort.Index));
                // Expected pairs are listed in the same order as the combination resources are
                // added, because the test compares them by position.
                erwartetesMapping.Add(new KeyValuePair<int, int>(1, 9));

                comResources.ResourceItemsTest.Add(new ResourceItemStub(2, 0, -1, "", 0));
                // Same direct pattern: second argument 2 matches the combination item added above,
                // and third argument 6 becomes the expected value, giving (2, 6).
                mainResources.ResourceItemsTest.Add(new ResourceItemStub(8, 2, 6, combinationActivePort.TableName, combinationActivePort.Index));
                erwartetesMapping.Add(new KeyValuePair<int, int>(2, 6));

                // 2. Fall alle Module aus der Kopplung getauscht
                // über eine Connectorstruktur die Modulzuordnung von Kopplung und Hauptmodul in der Kopplung finden
                comResources.ResourceItemsTest.Add(new ResourceItemStub(3, 0, -1, "", 0));
                // Connector case: the combination connector's second argument 3 matches the
                // combination resource just added, and its port's owner is a passive port with
                // Index 89.
                comAconnectors.ActiveConnectorListTest.Add(new ActiveConnectorStub(20, 3, new ActivePortStub(new PassivePortStub(89))));
                // The main connector carries that 89 as its third argument and is bound to the
                // port's table name and index. Its second argument, 7, points on to the main
                // resource below.
                mainAconnectors.ActiveConnectorListTest.Add(new ActiveConnectorStub(6, 7, 89, combinationActivePort.TableName, combinationActivePort.Index));
                // The main resource with first argument 7 ends the chain 3 → 89 → 7, and its third
                // argument 12 is the expected value. Unlike the direct cases, it is bound to ""
                // and 0, not to the port.
                mainResources.ResourceItemsTest.Add(new ResourceItemStub(7, 0, 12, "", 0));
                erwartetesMapping.Add(new KeyValuePair<int, int>(3, 12));

                // 3. Fall unterbrochene Verkettung der Module in der Kopplung
                // über die Connectorstruktur den in der Modulreihenfolge folgenden Connector in der anderen Struktur mit verbundenem Port finden
                comResources.ResourceItemsTest.Add(new ResourceItemStub(4, 0, -1, "", 0));
                // Continues the chain one step further. The first argument 3 repeats the previous
                // combination resource's number, the second argument 4 matches the resource just
                // added, and the owner port has Index 98.
                comAconnectors.ActiveConnectorListTest.Add(new ActiveConnectorStub(3, 4, new ActivePortStub(new PassivePortStub(98))));
                // The first argument 7 repeats the previous main connector's second argument, the
                // third argument 98 matches the owner port above, and the second argument 8 leads
                // to the main resource below.
                mainAconnectors.ActiveConnectorListTest.Add(new ActiveConnectorStub(7, 8, 98, combinationActivePort.TableName, combinationActivePort.Index));
                mainResources.ResourceItemsTest.Add(new ResourceItemStub(8, 0, 2, "", 0));
                // Trace: 4 → combination connector (3, 4) → owner Index 98 → main connector (7, 8,
                // 98) → main resource starting with 8 → third argument 2, so the expected pair is
                // (4, 2).
                erwartetesMapping.Add(new KeyValuePair<int, int>(4, 2));
            }

            /// <summary>
            /// Second scenario, with port Index 24: one combination resource is resolved through
            /// connectors and one through a direct main resource, in that order.
            /// </summary>
            public void generateMainProjectResources2()
            {
                // Recreates the stubs as in the first scenario, so the two tests share no stub
                // state.
                this.mainProjectStub = new ProjectMainStub();
                this.combinationProjectStub = new ProjectCombinationStub();
                this.combinationActivePort = new ActivePortStub();
                this.erwartetesMapping = new List<KeyValuePair<int, int>>();

                ProjectGetResourcesStub mainResources = (ProjectGetResourcesStub)this.mainProjectStub.GetCore.Resources;
                ProjectGetActiveConnectorStub mainAconnectors = (ProjectGetActiveConnectorStub)this.mainProjectStub.GetCore.ActiveConnector;
                ProjectGetResourcesStub comResources = (ProjectGetResourcesStub)this.combinationProjectStub.GetCore.Resources;
                ProjectGetActiveConnectorStub comAconnectors = (ProjectGetActiveConnectorStub)this.combinationProjectStub.GetCore.ActiveConnector;

                // etwas vereinfachte Kopplungsstruktur
                combinationActivePort.Index = 24;
                // 1. Fall teils gleiche Module mit anderen Ports am Hauptmodul
                comResources.ResourceItemsTest.Add(new ResourceItemStub(1, 0, -1, "", 0));
                // Connector case: second argument 1 matches the combination resource above, and
                // the owner port has Index 66.
                comAconnectors.ActiveConnectorListTest.Add(new ActiveConnectorStub(20, 1, new ActivePortStub(new PassivePortStub(66))));
                // Third argument 66 links to the owner port above, the binding uses the port's
                // table name and Index 24, and second argument 68 leads to the main resource
                // below.
                mainAconnectors.ActiveConnectorListTest.Add(new ActiveConnectorStub(48, 68, 66, combinationActivePort.TableName, combinationActivePort.Index));
                // The chain 1 → 66 → 68 ends here; third argument 102 gives the expected pair (1,
                // 102).
                mainResources.ResourceItemsTest.Add(new ResourceItemStub(68, 0, 102, "", 0));
                erwartetesMapping.Add(new KeyValuePair<int, int>(1, 102));

                // 2. Fall des vorangehenden Moduls nicht vorhanden
                comResources.ResourceItemsTest.Add(new ResourceItemStub(4, 0, -1, "", 0));
                // Direct case like the first scenario's: second argument 4 equals the combination
                // resource's first argument, and third argument 2 gives the expected pair (4, 2).
                // No connector is added for this resource.
                mainResources.ResourceItemsTest.Add(new ResourceItemStub(9, 4, 2, combinationActivePort.TableName, combinationActivePort.Index));
                erwartetesMapping.Add(new KeyValuePair<int, int>(4, 2));
            }

            /// <summary>
            /// NUnit test for the first scenario. Setup runs inside the test body rather than in a
            /// shared setup method, so each test picks the data it needs.
            /// </summary>
            [NUnit.Framework.TestAttribute()]
            public void Test_Test_setCombinationMapping_method1()
            {
                generateMainProjectResources();

                // Called as a static method with the three stubs. The test checks only the
                // SetResourceMapping calls recorded by the combination stub, not any other
                // outcome.
                Generate_AppModuleCalls.SetCombinationMapping(
                    this.mainProjectStub 
                    , this.combinationProjectStub 
                    , this.combinationActivePort);

                // Checks the count first, so a short or long result fails here with its own
                // message before the loop can index past the end of either list.
                NUnit.Framework.Assert.AreEqual(erwartetesMapping.Count, combinationProjectStub.SetResourceMappingList_Test.Count, "Falsche Anzahl an Mappings");
                // Compares pairs by position, so the mapping calls must come in the same order as
                // erwartetesMapping, not merely contain the same pairs.
                for (int i = 0; i < erwartetesMapping.Count; i++)
                {
                    NUnit.Framework.Assert.AreEqual(erwartetesMapping[i].Key, combinationProjectStub.SetResourceMappingList_Test[i].Key, "Falsche Resourcenindex gemappt");
                    NUnit.Framework.Assert.AreEqual(erwartetesMapping[i].Value, combinationProjectStub.SetResourceMappingList_Test[i].Value, "Falsches Mapping gesetzt");
                }
            }
            /// <summary>
            /// Runs the same checks as the first test on the second scenario's data.
            /// </summary>
            [NUnit.Framework.TestAttribute()]
            public void Test_Test_setCombinationMapping_method2()
            {
                generateMainProjectResources2();

                Generate_AppModuleCalls.SetCombinationMapping(
                    this.mainProjectStub 
                    , this.combinationProjectStub 
                    , this.combinationActivePort);

                // As in the first test, count comes before content, so the indexed loop below
                // stays inside both lists.
                NUnit.Framework.Assert.AreEqual(erwartetesMapping.Count, combinationProjectStub.SetResourceMappingList_Test.Count, "Falsche Anzahl an Mappings");
                for (int i = 0; i < erwartetesMapping.Count; i++)
                {
                    NUnit.Framework.Assert.AreEqual(erwartetesMapping[i].Key, combinationProjectStub.SetResourceMappingList_Test[i].Key, "Falsche Resourcenindex gemappt");
                    NUnit.Framework.Assert.AreEqual(erwartetesMapping[i].Value, combinationProjectStub.SetResourceMappingList_Test[i].Value, "Falsches Mapping gesetzt");
                }
            }

            #region Faking Classes
            /// <summary>
            /// Combination project stub: GetCore hands out its own ProjectGetStub, and
            /// SetResourceMapping records each call instead of changing anything.
            /// </summary>
            private class ProjectCombinationStub : Cyvofen.Core.Interfaces.ProjectInterfaces.CombinationCoreStubTemplate
            {
                public override Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetCore GetCore
                {
                    get
                    {
                        return _Get_Stub;
                    }
                }

                /// <summary>
                /// Appends every call in call order. Duplicates are kept, so a repeated mapping
                /// shows up in the count check.
                /// </summary>
                public override void SetResourceMapping(int Index, int Mapping)
                {
                    SetResourceMappingList_Test.Add(new KeyValuePair<int, int>(Index, Mapping));
                }

                private ProjectGetStub _Get_Stub = new ProjectGetStub();
                /// <summary>
                /// Public so the tests can read what SetCombinationMapping reported; it starts
                /// empty for each new stub.
                /// </summary>
                public List<KeyValuePair<int, int>> SetResourceMappingList_Test = new List<KeyValuePair<int, int>>();
            }
            /// <summary>
            /// Main project stub. It overrides GetMainCore rather than GetCore with its own
            /// ProjectGetStub and records SetResourceMapping calls the same way, though the tests
            /// check only the combination stub's list.
            /// </summary>
            private class ProjectMainStub : Cyvofen.Core.Interfaces.ProjectInterfaces.MainCoreStubTemplate
            {
                public override Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetMainCore GetMainCore
                {
                    get
                    {
                        return _Get_Stub;
                    }
                }

                /// <summary>
                /// Records main-side mapping calls in order; nothing in these tests reads the
                /// resulting list.
                /// </summary>
                public override void SetResourceMapping(int Index, int Mapping)
                {
                    SetResourceMappingList_Test.Add(new KeyValuePair<int, int>(Index, Mapping));
                }

                private ProjectGetStub _Get_Stub = new ProjectGetStub();
                public List<KeyValuePair<int, int>> SetResourceMappingList_Test = new List<KeyValuePair<int, int>>();
            }
            /// <summary>
            /// Implements both the main and the plain get-core interfaces, so both project stubs
            /// can use it. Only ActiveConnector and Resources return data.
            /// </summary>
            private class ProjectGetStub : Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetMainCore, Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetCore
            {
                /// <summary>
                /// Public, but the setup methods reach it through the ActiveConnector property and
                /// a cast rather than by this field.
                /// </summary>
                public ProjectGetActiveConnectorStub ActiveConnectorStubTest = new ProjectGetActiveConnectorStub();
                public ProjectGetResourcesStub _Resources_Stub = new ProjectGetResourcesStub();

                #region Iface
                /// <summary>
                /// Returns the same instance each time, so connectors added through the cast in the
                /// setup methods are visible to the code under test.
                /// </summary>
                public Cyvofen.Core.Interfaces.iProjectGetActiveConnector ActiveConnector
                {
                    get { return ActiveConnectorStubTest; }
                }

                public Cyvofen.Core.Interfaces.IProjectGetResources Resources
                {
                    get { return _Resources_Stub; }
                }

                /// <summary>
                /// This and the remaining members throw NotImplementedException; any use by
                /// SetCombinationMapping makes the test fail with that exception.
                /// </summary>
                public Cyvofen.Core.Interfaces.iProjectGetPassiveAppModule PassiveAppModul
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.iProjectGetPassiveDevice PassiveDevice
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.iProjectGetActivePort ActivePort
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.iProjectGetBaseObject BaseObject
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.IProjectGetDeviceInitDataSafetyOutputDelay DeviceInitDataSafetyOutputDelay
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.iProjectGetCombinationProject CombinationProject
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.IProjectGetAppConfigItem AppConfigItem
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.iProjectGetDeviceInitDataInput DeviceInitDataInput
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.iProjectGetDeviceInitDataFastSwitchOffElement DeviceInitDataFastSwitchOffElement
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.iProjectGetDeviceInitDataEncoderCounter DeviceInitDataEncoderCounter
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.IProjectGetDeviceInitDataOutputCouplingElement DeviceInitDataOutputCouplingElement
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.iProjectGetPassivePort PassivePort
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.iProjectGetPassiveCombinations PassiveCombination
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.IProjectGetDeviceConfigData DeviceConfigData
                {
                    get { throw new NotImplementedException(); }
                }
                #endregion
            }
            /// <summary>
            /// In-memory resource lookup over ResourceItemsTest. All, ByBindingAndAddress and
            /// ByBindingAndType work; the rest throw.
            /// </summary>
            private class ProjectGetResourcesStub : Cyvofen.Core.Interfaces.IProjectGetResources
            {
                /// <summary>
                /// Filled directly by the setup methods through the cast. The order of the adds is
                /// the order every lookup below scans.
                /// </summary>
                public List<IResourceItem> ResourceItemsTest = new List<IResourceItem>();
                #region Iface
                /// <summary>
                /// Returns a new array each time, so changes to that array do not alter
                /// ResourceItemsTest.
                /// </summary>
                public Cyvofen.Core.Interfaces.IResourceItem[] All
                {
                    get { return ResourceItemsTest.ToArray(); }
                }

                /// <summary>
                /// Linear search in insertion order; the first item matching address, bind index
                /// and table name wins. The table name is compared with string equality, so "" and
                /// null do not match each other.
                /// </summary>
                public Cyvofen.Core.Interfaces.IResourceItem ByBindingAndAddress(string BindTableName, int BindIndex, int Address)
                {
                    foreach (IResourceItem item in ResourceItemsTest)
                    {
                        if ((item.Address == Address) && (item.BindIndex == BindIndex) && (item.BindTableName == BindTableName))
                        {
                            return item;
                        }
                    }
                    // Returns null rather than throwing when nothing matches, so the caller sees a
                    // missing resource as null.
                    return null;
                }

                /// <summary>
                /// Collects every item of the given type and binding, in insertion order.
                /// </summary>
                public Cyvofen.Core.Interfaces.IResourceItem[] ByBindingAndType(string BindTableName, int BindIndex, Cyvofen.Core.Interfaces.Enums.ResourceType Type)
                {
                    List<IResourceItem> resources = new List<IResourceItem>();
                    foreach (IResourceItem item in ResourceItemsTest)
                    {
                        if ((item.Type == Type) && (item.BindIndex == BindIndex) && (item.BindTableName == BindTableName))
                        {
                            resources.Add(item);
                        }
                    }
                    // An empty result comes back as null rather than as an empty array, so code
                    // calling this stub must check for null before iterating.
                    if (resources.Count > 0)
                    {
                        return resources.ToArray() ;
                    }
                    return null ;
                }

                /// <summary>
                /// A call to ByIndex or to either of the two methods below ends the test with
                /// NotImplementedException.
                /// </summary>
                public Cyvofen.Core.Interfaces.IResourceItem ByIndex(int Index)
                {
                    throw new NotImplementedException();
                }

                public Cyvofen.Core.Interfaces.IResourceItem[] AllGlobalOfCombination(string combinationName)
                {
                    throw new NotImplementedException();
                }

                public int CountOfType(Cyvofen.Core.Interfaces.Enums.ResourceType resType)
                {
                    throw new NotImplementedException();
                }
                #endregion
                
            }
            /// <summary>
            /// Connector lookup over ActiveConnectorListTest. Only ByBindingAndConnectorLink and
            /// CombinationConnectorWithNet return data.
            /// </summary>
            private class ProjectGetActiveConnectorStub : iProjectGetActiveConnector
            {
                /// <summary>
                /// Filled directly by the setup methods and scanned in insertion order by both
                /// working lookups.
                /// </summary>
                public List<iActiveConnector> ActiveConnectorListTest = new List<iActiveConnector>();
                #region Iface
                public List<iActiveConnector> All()
                {
                    throw new NotImplementedException();
                }

                public iActiveConnector AtGridPoint(GridPoint point)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveConnector> ByBinding(string bindTableName, int bindIndex)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Returns the first connector whose ConnectorLink, BindIndex and BindTableName all
                /// match, in insertion order, or null when none does.
                /// </summary>
                public iActiveConnector ByBindingAndConnectorLink(string bindTableName, int bindIndex, int ConnectorLink)
                {
                    foreach (iActiveConnector item in ActiveConnectorListTest)
                    {
                        if ((item.ConnectorLink == ConnectorLink) && (item.BindIndex == bindIndex) && (item.BindTableName == bindTableName))
                        {
                            return item;
                        }
                    }
                    return null;
                }

                public iActiveConnector ByIndex(int index)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveConnector> OfActivePort(iActivePort theport, bool isSource)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveConnector> WithSamePassivePort(iActiveConnector activeConnector)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveConnector> WithStatus(iStatus status)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveConnector> WithNet(int net)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveConnector> AllNotConnected()
                {
                    throw new NotImplementedException();
                }

                public iActiveConnector LastInTable()
                {
                    throw new NotImplementedException();
                }

                public int CountDeviceActiveConnectors
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Matches on Net alone, ignoring binding, and returns the first hit or null.
                /// </summary>
                public iActiveConnector CombinationConnectorWithNet(int Net)
                {
                    foreach (iActiveConnector item in ActiveConnectorListTest)
                    {
                        if (item.Net == Net)
                        {
                            return item;
                        }
                    }
                    return null;
                }

                public List<iActiveConnector> OfActivePort(iActivePort theport)
                {
                    throw new NotImplementedException();
                }

                public iActiveConnector NetSource(int net)
                {
                    throw new NotImplementedException();
                }

                public int CountWithNet(int net)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveConnector> AllNeedRouting()
                {
                    throw new NotImplementedException();
                }

                public iActiveConnector SubNetSource(iActiveConnector actCon)
                {
                    throw new NotImplementedException();
                }
                #endregion
            }
            /// <summary>
            /// Passive port stub whose only setup is its Index; it serves as the owner of
            /// combination-side active ports.
            /// </summary>
            private class PassivePortStub : PassivePortStubTemplate
            {
                /// <summary>
                /// Index is assigned after the base constructor runs, so it replaces any value the
                /// template set there.
                /// </summary>
                public PassivePortStub(int index) : base()
                {
                    this.Index = index;
                }
            }
            private partial class ActivePortStub : iActivePort
            {
                /// <summary>
                /// Backs the Owner property; it stays null for a port built with the default
                /// constructor.
                /// </summary>
                public PassivePortStub OwnerStub;
                /// <summary>
                /// Used for combinationActivePort, which needs no owner; the setup reads only its
                /// TableName and Index.
                /// </summary>
                public ActivePortStub() : base()
                {
                    this.OwnerStub = null;
                }
                /// <summary>
                /// Used for the ports inside combination connectors, so following Owner leads to a
                /// passive port with a known Index.
                /// </summary>
                public ActivePortStub(PassivePortStub owner) : base()
                {
                    this.OwnerStub = owner;
                }
                #region Iface

                /// <summary>
                /// Exposes the stub typed as iPassivePort; null when built with the default
                /// constructor.
                /// </summary>
                public iPassivePort Owner
                {
                    get { return OwnerStub; }
                }

                /// <summary>
                /// Apart from Owner, TableName's getter and the events, every port member throws
                /// NotImplementedException.
                /// </summary>
                public bool ReRouteAtMove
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

                public bool NeedsImageRebuild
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

                public int Bounds_Height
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

                public List<iActiveConnector> ActiveConnectors
                {
                    get { throw new NotImplementedException(); }
                }

                public void handler_ActivePort_BoundsHeightChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                public int Bounds_Width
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

                public void handler_ActivePort_BoundsWidthChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                public int Bounds_X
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

                public void handler_ActivePort_BoundsXChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                public int Bounds_Y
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

                public void handler_ActivePort_BoundsYChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                public bool RequirementsCompleted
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

                public string Id
                {
                    get { throw new NotImplementedException(); }
                }

                public void handler_ActivePort_RequirementsCompletedChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveText> ActiveTexts
                {
                    get { throw new NotImplementedException(); }
                }

                public WriteableBitmap Image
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

                public int Height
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

                public int Width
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

                public int X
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

                public int Y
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

                public GridPoint Position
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

                public event Action<object> Event_BindTableNameChanged;

                public int BindIndex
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

                public string BindTableName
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

                public event Action<object> Event_BindIndexChanged;

                public event Action<object> EventStatusChanged;

                public iStatus Status
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public void handler_StatusItem_StatusChanged(object sender)
                {
                    throw new NotImplementedException();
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

                public Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore Project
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

                public ObservableCollection<IDataItemElement> Items
                {
                    get { throw new NotImplementedException(); }
                }

                public string TableName
                {
                    // Fixed value, so every resource and connector bound with
                    // combinationActivePort.TableName uses "ActivePorts". Assigning the property
                    // throws.
                    get { return "ActivePorts"; }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }
                #endregion
            }
            #endregion
        }
    }
}
