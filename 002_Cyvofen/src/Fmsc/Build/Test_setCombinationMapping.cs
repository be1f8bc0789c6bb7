/*
 * NUnit tests for Generate_AppModuleCalls.SetCombinationMapping, driven entirely by in-memory
 * stubs. Each test first calls a setup method that builds a main-project stub, a
 * combination-project stub and an active port, and fills their resource and active-connector lists
 * with linked numbers. It also records the expected (index, mapping) pairs. The test then runs
 * SetCombinationMapping and compares, position by position, the pairs that
 * ProjectCombinationStub.SetResourceMapping recorded. It also checks whether the code called
 * Update on the combination project, and with which item. The lookup stubs search their lists
 * linearly and return the first match, so the order in which setup adds items decides which item a
 * lookup finds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Interfaces;
using NUnit.Framework;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces.Enums;

namespace Cyvofen.Fmsc.Build
{
    public partial class Generate_AppModuleCalls
    {
        [TestFixture]
        public partial class Test_setCombinationMapping
        {
            /// <summary>
            /// Shared by the setup methods and the tests. NUnit runs all tests of a fixture on one
            /// instance, so each setup method assigns fresh objects here; reusing the old stubs
            /// would let recorded mappings and the last updated item carry over between tests.
            /// </summary>
            private ProjectMainStub mainProjectStub;
            private ProjectCombinationStub combinationProjectStub;
            private ActivePortStub combinationActivePort;
            /// <summary>
            /// Expected pairs in the order the combination stub must record them; key is the
            /// combination resource number, value the mapping.
            /// </summary>
            private List<KeyValuePair<int, int>> erwartetesMapping;
            /// <summary>
            /// Builds four combination resources, numbered 1 to 4. Resources 1 and 2 match a
            /// main-project resource created with this port's TableName and Index. Resources 3 and
            /// 4 each reach their value through a chain of connectors and passive port indices. It
            /// also adds a source connector whose passive port has Factor 666, for the Update
            /// check.
            /// </summary>
            public void generateMainProjectResources()
            {
                mainProjectStub = new ProjectMainStub();
                combinationProjectStub = new ProjectCombinationStub();
                // Unlike the second scenario, this active port has an owner passive port, with
                // index 123.
                combinationActivePort = new ActivePortStub(new PassivePortStub(123)); //123
                erwartetesMapping = new List<KeyValuePair<int, int>>();

                // These casts succeed because both project stubs return a ProjectGetStub, whose
                // Resources and ActiveConnector return these concrete stub types. The casts give
                // setup write access to the test lists.
                ProjectGetResourcesStub mainProj_Get_Resources = (ProjectGetResourcesStub)mainProjectStub.GetCore.Resources;
                ProjectGetActiveConnectorStub mainProj_Get_ActiveConnector = (ProjectGetActiveConnectorStub)mainProjectStub.GetCore.ActiveConnector;

                ProjectGetResourcesStub comProj_Get_Resources = (ProjectGetResourcesStub)combinationProjectStub.GetCore.Resources;
                ProjectGetActiveConnectorStub comProj_Get_ActiveConnector = (ProjectGetActiveConnectorStub)combinationProjectStub.GetCore.ActiveConnector;

                // The main-project items below receive combinationActivePort.TableName and this
                // Index as arguments when they are built. Changing Index after they exist would
                // not alter them, since the int is passed by value.
                combinationActivePort.Index = 5; //5

                //ComboResourceIndex   //Die Net-Nummer bei Resource Items entspricht den Index der TBAC
                comProj_Get_Resources.ResourceItemsTest.Add(new ResourceItemStub(1, 0, -1, "", 0)); //Lokate Resource
                // Direct case: the combination item numbered 1 and a main item carrying 9 together
                // with this port's TableName and Index give the expected pair (1, 9).
                mainProj_Get_Resources.ResourceItemsTest.Add(new ResourceItemStub(9, 1, 9, combinationActivePort.TableName, combinationActivePort.Index)); //globale Resources
                erwartetesMapping.Add(new KeyValuePair<int, int>(1, 9));

                comProj_Get_Resources.ResourceItemsTest.Add(new ResourceItemStub(2, 0, -1, "", 0));
                // Same shape as the first case: the main item carries 6 and the port binding, so
                // the expected pair is (2, 6). Its leading 8 does not appear in the pair.
                mainProj_Get_Resources.ResourceItemsTest.Add(new ResourceItemStub(8, 2, 6, combinationActivePort.TableName, combinationActivePort.Index));
                erwartetesMapping.Add(new KeyValuePair<int, int>(2, 6));

                comProj_Get_Resources.ResourceItemsTest.Add(new ResourceItemStub(3, 0, -1, "", 0));
                // Indirect case for resource 3. The numbers chain as follows: combination
                // connector (20, 3) has a passive port with index 89. The main connector built
                // with 89 and the port binding carries 7. The main resource whose first number is
                // 7 carries 12. So the expected pair is (3, 12). No main resource with the port
                // binding exists for 3.
                comProj_Get_ActiveConnector.ActiveConnectorListTest.Add(new ActiveConnectorStub(20, 3, new ActivePortStub(new PassivePortStub(89))));
                mainProj_Get_ActiveConnector.ActiveConnectorListTest.Add(new ActiveConnectorStub(6, 7, 89, combinationActivePort.TableName, combinationActivePort.Index)); 

                // This connector shares the 7 of the main connector above. Its passive port is the
                // only one in this setup with Factor 666, which method1 expects on the item passed
                // to Update.
                ActiveConnectorStub comProj_targetStub = new ActiveConnectorStub(1234, 7, new ActivePortStub(new PassivePortStub(2123){Factor = 666})); //wird auf net erwartet
                // NetSource in ProjectGetActiveConnectorStub returns only connectors whose
                // Is_Source is true and whose Net matches.
                comProj_targetStub.Test_Is_Source = true;
                mainProj_Get_ActiveConnector.ActiveConnectorListTest.Add(comProj_targetStub);

                mainProj_Get_Resources.ResourceItemsTest.Add(new ResourceItemStub(7, 0, 12, "", 0));
                erwartetesMapping.Add(new KeyValuePair<int, int>(3, 12));

                comProj_Get_Resources.ResourceItemsTest.Add(new ResourceItemStub(4, 0, -1, "", 0));
                // Fourth case, same chain as the third. Combination connector (3, 4) has passive
                // port index 98. The main connector with 98 and the port binding carries 8. The
                // main resource starting with 8 and carrying 2 gives the expected pair (4, 2).
                comProj_Get_ActiveConnector.ActiveConnectorListTest.Add(new ActiveConnectorStub(3, 4, new ActivePortStub(new PassivePortStub(98))));
                mainProj_Get_ActiveConnector.ActiveConnectorListTest.Add(new ActiveConnectorStub(7, 8, 98, combinationActivePort.TableName, combinationActivePort.Index)); 

                // A second main resource starts with 8, after the one added for the second case,
                // but differs in its other arguments. Any lookup that matched on 8 alone would
                // find the earlier item first.
                mainProj_Get_Resources.ResourceItemsTest.Add(new ResourceItemStub(8, 0, 2, "", 0));
                erwartetesMapping.Add(new KeyValuePair<int, int>(4, 2));
            }
            /// <summary>
            /// Second scenario, with port Index 24 and one case of each kind. Combination resource
            /// 1 chains through connector (20, 1), passive port 66, main connector 68 and a main
            /// resource carrying 102, giving (1, 102). Combination resource 4 matches a main
            /// resource carrying 2 and the port binding directly, giving (4, 2). No connector with
            /// a Factor is added.
            /// </summary>
            public void generateMainProjectResources2()
            {

                mainProjectStub = new ProjectMainStub();
                combinationProjectStub = new ProjectCombinationStub();
                // Parameterless constructor: Owner stays null for this port.
                combinationActivePort = new ActivePortStub();
                erwartetesMapping = new List<KeyValuePair<int, int>>();

                ProjectGetResourcesStub mainProj_Get_Resources = (ProjectGetResourcesStub)mainProjectStub.GetCore.Resources;
                ProjectGetActiveConnectorStub mainProj_Get_ActiveConnector = (ProjectGetActiveConnectorStub)mainProjectStub.GetCore.ActiveConnector;

                ProjectGetResourcesStub comProj_Get_Resources = (ProjectGetResourcesStub)combinationProjectStub.GetCore.Resources;
                ProjectGetActiveConnectorStub comProj_Get_ActiveConnector = (ProjectGetActiveConnectorStub)combinationProjectStub.GetCore.ActiveConnector;

                combinationActivePort.Index = 24;

                //beginn test

                comProj_Get_Resources.ResourceItemsTest.Add(new ResourceItemStub(1, 0, -1, "", 0)); //Lokate Resource
                comProj_Get_ActiveConnector.ActiveConnectorListTest.Add(new ActiveConnectorStub(20, 1, new ActivePortStub(new PassivePortStub(66))));
                mainProj_Get_ActiveConnector.ActiveConnectorListTest.Add(new ActiveConnectorStub(48, 68, 66, combinationActivePort.TableName, combinationActivePort.Index)); 

                mainProj_Get_Resources.ResourceItemsTest.Add(new ResourceItemStub(68, 0,102, "", 0));
                erwartetesMapping.Add(new KeyValuePair<int, int>(1, 102));

                comProj_Get_Resources.ResourceItemsTest.Add(new ResourceItemStub(4, 0, -1, "", 0));

                mainProj_Get_Resources.ResourceItemsTest.Add(new ResourceItemStub(9, 4, 2, combinationActivePort.TableName, combinationActivePort.Index));
                erwartetesMapping.Add(new KeyValuePair<int, int>(4, 2));
            }


            /// <summary>
            /// Scenario one: checks the number of recorded mappings, the Factor of the updated
            /// item, then each pair by position, so both content and call order must match
            /// erwartetesMapping.
            /// </summary>
            [Test]
            public void Test_Test_setCombinationMapping_method1()
            {
                //Vorbereiten der Daten
                generateMainProjectResources();

                //Testen 
                Generate_AppModuleCalls.SetCombinationMapping(mainProjectStub, combinationProjectStub, combinationActivePort);

                //Validieren der Ergebnisse
                Assert.AreEqual(erwartetesMapping.Count, combinationProjectStub.SetResourceMappingList_Test.Count,
                    "Falsche Anzahl an Mappings");

                // Test_LastUpdatedItem is typed iDataItem, hence the cast. If Update was never
                // called, the cast of null succeeds and reading Factor throws a
                // NullReferenceException. If Update got a non-port item, the cast throws
                // InvalidCastException.
                Assert.AreEqual(666, ((iPassivePort)combinationProjectStub.Test_LastUpdatedItem).Factor, "Falscher Factor im Update");
                for (int i = 0; i < erwartetesMapping.Count; i++)
                {
                    Assert.AreEqual(erwartetesMapping[i].Key, combinationProjectStub.SetResourceMappingList_Test[i].Key,
                        "Falsche Resourcenindex gemappt");
                    Assert.AreEqual(erwartetesMapping[i].Value, combinationProjectStub.SetResourceMappingList_Test[i].Value,
                        "Falsches Mapping gesetzt");
                }
            }
            /// <summary>
            /// Scenario two: same checks as method1, except that it demands no Update call at all.
            /// </summary>
            [Test]
            public void Test_Test_setCombinationMapping_method2() // FMSC Test 25
            {
                //Vorbereiten der Daten
                generateMainProjectResources2();

                //Testen
                Generate_AppModuleCalls.SetCombinationMapping(mainProjectStub, combinationProjectStub, combinationActivePort);

                //Validieren der Ergebnisse
                Assert.AreEqual(erwartetesMapping.Count, combinationProjectStub.SetResourceMappingList_Test.Count,
                    "Falsche Anzahl an Mappings");

                // The field is null from construction, and the setup method creates a new
                // ProjectCombinationStub. A non-null value here can only come from an Update call
                // made by SetCombinationMapping in this test.
                Assert.IsNull(combinationProjectStub.Test_LastUpdatedItem, "Es sollte kein Update stattfinden");
                for (int i = 0; i < erwartetesMapping.Count; i++)
                {
                    Assert.AreEqual(erwartetesMapping[i].Key, combinationProjectStub.SetResourceMappingList_Test[i].Key,
                        "Falsche Resourcenindex gemappt");
                    Assert.AreEqual(erwartetesMapping[i].Value, combinationProjectStub.SetResourceMappingList_Test[i].Value,
                        "Falsches Mapping gesetzt");
                }
            }
            /// <summary>
            /// Combination project double. GetCore returns its own ProjectGetStub,
            /// SetResourceMapping and Update record their arguments, and everything else comes from
            /// CombinationCoreStubTemplate.
            /// </summary>
            private class ProjectCombinationStub : CombinationCoreStubTemplate
            {
                private ProjectGetStub _Get_Stub = new ProjectGetStub();
                public override IProjectGetCore GetCore
                {
                    get { return _Get_Stub; }
                }
                public List<KeyValuePair<int, int>> SetResourceMappingList_Test = new List<KeyValuePair<int, int>>();
                public override void SetResourceMapping(int Index, int Mapping)
                {
                    // Appends in call order and keeps duplicates; the tests compare entries by
                    // index.
                    SetResourceMappingList_Test.Add(new KeyValuePair<int, int>(Index, Mapping));
                }
                public iDataItem Test_LastUpdatedItem;
                /// <summary>
                /// Keeps only the most recent item, so earlier Update calls are overwritten, and
                /// returns null as the result.
                /// </summary>
                public override IUpdateResult Update(iDataItem itemToUpdate)
                {
                    Test_LastUpdatedItem = itemToUpdate;
                    return null;
                }
            }
            /// <summary>
            /// Main project double. GetMainCore and GetCore both return the same ProjectGetStub, so
            /// data that setup puts in through GetCore is also seen through GetMainCore.
            /// </summary>
            private class ProjectMainStub : MainCoreStubTemplate
            {
                public override IProjectGetMainCore GetMainCore
                {
                    get { return _Get_Stub; }
                }


                /// <summary>
                /// Declared after the properties that return it; field initializers run before the
                /// constructor body, so it is set before any property can be read.
                /// </summary>
                private ProjectGetStub _Get_Stub = new ProjectGetStub();
                public override IProjectGetCore GetCore
                {
                    get { return _Get_Stub; }
                }

                public List<KeyValuePair<int, int>> SetResourceMappingList_Test = new List<KeyValuePair<int, int>>();
                /// <summary>
                /// Records calls like the combination stub does, but no test asserts on this list.
                /// </summary>
                public override void SetResourceMapping(int Index, int Mapping)
                {
                    SetResourceMappingList_Test.Add(new KeyValuePair<int, int>(Index, Mapping));
                }
            }

            /// <summary>
            /// Serves both the main and the project getter interfaces. Only ActiveConnector and
            /// Resources return data; every member in the region below throws.
            /// </summary>
            private class ProjectGetStub : IProjectGetMainCore, IProjectGetCore
            {
                public iProjectGetActiveConnector ActiveConnector
                {
                    get
                    {
                        return ActiveConnectorStubTest;
                    }
                }
                /// <summary>
                /// Public fields expose the concrete stubs directly; setup instead reaches them
                /// through the interface properties plus casts.
                /// </summary>
                public ProjectGetActiveConnectorStub ActiveConnectorStubTest = new ProjectGetActiveConnectorStub();

                public IProjectGetResources Resources
                {
                    get
                    {
                        return _Resources_Stub;
                    }
                }
                public ProjectGetResourcesStub _Resources_Stub = new ProjectGetResourcesStub();
                #region unusedProperties
                public iProjectGetPassiveAppModule PassiveAppModul
                {
                    get { throw new NotImplementedException(); }
                }

                public iProjectGetPassiveDevice PassiveDevice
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
                #endregion
            }
            private class ProjectGetResourcesStub : IProjectGetResources
            {
                public List<IResourceItem> ResourceItemsTest = new List<IResourceItem>();

                public IResourceItem[] All
                {
                    // ToArray builds a new array on every read, so items added to
                    // ResourceItemsTest later do not appear in an array already returned.
                    get { return ResourceItemsTest.ToArray(); }
                }

                /// <summary>
                /// Linear search returning the first item that matches address, bind index and bind
                /// table name, or null when none does. With duplicates, the earlier-added item
                /// wins.
                /// </summary>
                public IResourceItem ByBindingAndAddress(string BindTableName, int BindIndex, int Address)
                {
                    foreach (IResourceItem tempItem in ResourceItemsTest)
                        if (tempItem.Address == Address && tempItem.BindIndex == BindIndex && tempItem.BindTableName == BindTableName)
                            return tempItem;
                    return null;
                }

                /// <summary>
                /// Collects every item matching type and binding. It returns null, not an empty
                /// array, when nothing matches, so callers see null in that case.
                /// </summary>
                public IResourceItem[] ByBindingAndType(string BindTableName, int BindIndex, ResourceType Type)
                {
                    List<IResourceItem> resultList = new List<IResourceItem>();
                    foreach (IResourceItem tempItem in ResourceItemsTest)
                        if (tempItem.Type == Type && tempItem.BindIndex == BindIndex && tempItem.BindTableName == BindTableName)
                            resultList.Add(tempItem);

                    if (resultList.Count > 0)
                        return resultList.ToArray();
                    else
                        return null;
                }
                #region unusedMethods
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
                #endregion
            }
            private class ProjectGetActiveConnectorStub : iProjectGetActiveConnector
            {
                public List<iActiveConnector> ActiveConnectorListTest = new List<iActiveConnector>();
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
                /// Returns the first connector in list order whose connector link and binding
                /// match, or null.
                /// </summary>
                public iActiveConnector ByBindingAndConnectorLink(string bindTableName, int bindIndex, int ConnectorLink)
                {
                    foreach (iActiveConnector tmpItem in ActiveConnectorListTest)
                        if (tmpItem.ConnectorLink == ConnectorLink && tmpItem.BindIndex == bindIndex && tmpItem.BindTableName == bindTableName)
                            return tmpItem;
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
                /// Matches on Net alone, with no binding filter. The first connector in list order
                /// with that Net is returned, or null.
                /// </summary>
                public iActiveConnector CombinationConnectorWithNet(int Net)
                {
                    foreach (iActiveConnector tmpItem in ActiveConnectorListTest)
                        if (tmpItem.Net == Net)
                            return tmpItem;
                    return null;
                }
                #region unusedMethods
                public List<iActiveConnector> OfActivePort(iActivePort theport)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Returns the first connector whose Net equals net and whose Is_Source is true, or
                /// null. In scenario one, only the connector marked through Test_Is_Source can pass
                /// the second test.
                /// </summary>
                public iActiveConnector NetSource(int net) //Wird von Combi benutzt um zu schauen ob hier schon rein verdrahtet wurde.
                {
                    foreach (iActiveConnector tmpItem in ActiveConnectorListTest)
                        if (tmpItem.Net == net && tmpItem.Is_Source)
                            return tmpItem;
                    return null;
                }
                #endregion

                #region unusedMethods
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
            /// Sets the inherited Index from the constructor argument. Factor and other template
            /// members can still be set with an object initializer, as in the Factor 666 port.
            /// </summary>
            private class PassivePortStub : PassivePortStubTemplate
            {
                public PassivePortStub(int index)
                {
                    Index = index;
                }
            }
            private partial class ActivePortStub : iActivePort
            {
                /// <summary>
                /// Concrete owner reference kept public so tests can reach stub-only members. Owner
                /// exposes the same object as iPassivePort.
                /// </summary>
                public PassivePortStub OwnerStub;
                private Action<object> uk;
                private Action<object> ul;
                private Action<object> um;

                public ActivePortStub()
                {
                    OwnerStub = null;
                }
                public ActivePortStub(PassivePortStub owner)
                {
                    OwnerStub = owner;
                }

                /// <summary>
                /// Null when the port was built with the parameterless constructor, as in scenario
                /// two.
                /// </summary>
                public iPassivePort Owner
                {
                    get { return OwnerStub; }
                }

                #region unusedMembers
                /// <summary>
                /// Every member in this region throws NotImplementedException.
                /// </summary>
                public bool ReRouteAtMove
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public bool NeedsImageRebuild
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public int Bounds_Height
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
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
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public void handler_ActivePort_BoundsWidthChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                public int Bounds_X
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }
                #endregion
            }
        }
    }
}
