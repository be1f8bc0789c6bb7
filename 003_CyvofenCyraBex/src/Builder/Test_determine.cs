/*
 * Provides hand-written stubs of the project query interfaces, NUnit tests for
 * Generate_AppModuleCalls.determineConfiguration, and assertion helpers for build errors and
 * handover data. ProjectStub hands out a ProjectGetStub through GetCore. That object exposes the
 * app-config, resource and active-connector stubs. Each test fills those stubs' public lists,
 * calls determineConfiguration, and then checks what the stubs recorded and what was added to the
 * BuildErrorList. Members without a recording body throw NotImplementedException, so any call into
 * them fails the running test. Every test builds its own ProjectStub, and all stub state lives in
 * instance fields reached from it, so tests do not share recorded calls or lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.CyraBex.Builder
{
    public partial class Generate_AppModuleCalls
    {
        private partial class Test_determine
        {
            #region stubKlassen
            /// <summary>
            /// Project double whose only working member is GetCore. Every other member throws
            /// NotImplementedException, so the code under test may only reach the project through
            /// its query object.
            /// </summary>
            class ProjectStub : Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore
            {
                #region IProjectCore Member

                /// <summary>
                /// Returns the GetStub field typed as the interface. Because it is the same
                /// instance each time, whatever a test puts into GetStub's nested stubs before the
                /// call is what the code under test sees through GetCore.
                /// </summary>
                public Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetCore GetCore
                {
                    get { return this.GetStub; }
                }

                /// <summary>
                /// Public so that tests can reach the concrete stub types and their recording lists
                /// without casting GetCore back. One instance is created per ProjectStub.
                /// </summary>
                public ProjectGetStub GetStub = new ProjectGetStub();


                /// <summary>
                /// Combination projects are not modelled. Reading this property throws.
                /// </summary>
                public System.Collections.ObjectModel.ObservableCollection<Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore> CombinationProjects
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Both getter and setter throw, so the code under test must not read or replace
                /// the base object provider on this project.
                /// </summary>
                public Core.Interfaces.iBaseObjectProvider BaseObjectProvider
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
                #region iProjectMember Member

                public bool IsCombination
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
                #region iProjectRouting Member

                /// <summary>
                /// Routing writes are not supported by this double. A call throws instead of being
                /// recorded.
                /// </summary>
                public void SetResourceMapping(int Index, int Mapping)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region iProjectMember Member

                public string Name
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

                #region IProjectCore Member


                /// <summary>
                /// Any attempt by the tested code to write an item back through the project throws,
                /// so a passing test also shows that no update was attempted.
                /// </summary>
                public Core.Interfaces.IUpdateResult Update(Core.Interfaces.iDataItem itemToUpdate)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region IProjectCore Member

                /// <summary>
                /// Throws on every call. Binding lookups have to go through the resource and
                /// connector stubs instead.
                /// </summary>
                public string GetBindedBaseTableName(string bindTableName, int bindIndex)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region IProjectCore Member

                public void EnableUndo(Core.Interfaces.ProjectInterfaces.Undo.IUndoAddData undo)
                {
                    throw new NotImplementedException();
                }

                #endregion
            }

            /// <summary>
            /// Query-object double. AppConfigItem, Resources and ActiveConnector return public stub
            /// fields. All other accessors throw NotImplementedException when read.
            /// </summary>
            class ProjectGetStub : Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetCore
            {

                #region IProjectGetCore Member

                /// <summary>
                /// Exposes AppConfigItemStub as the interface, so calls the tested code makes here
                /// land in the list-backed stub that the test filled.
                /// </summary>
                public Cyvofen.Core.Interfaces.IProjectGetAppConfigItem AppConfigItem
                {
                    get { return AppConfigItemStub; }
                }

                #endregion

                #region IProjectGetCore Member

                /// <summary>
                /// Returns ResourcesStub, whose recording fields let a test check which binding and
                /// type were asked for.
                /// </summary>
                public Cyvofen.Core.Interfaces.IProjectGetResources Resources
                {
                    get { return ResourcesStub; }
                }

                #endregion

                /// <summary>
                /// The three fields are created eagerly with the query object. A test can therefore
                /// fill their lists right after constructing ProjectStub, with no extra setup step.
                /// </summary>
                public ProjectGetAppConfigItemStub AppConfigItemStub = new ProjectGetAppConfigItemStub();

                public ProjectGetResourcesStub ResourcesStub = new ProjectGetResourcesStub();

                /// <summary>
                /// The type name ProjectGetActiceConnectorStub is used as declared. It is returned
                /// by the ActiveConnector property below.
                /// </summary>
                public ProjectGetActiceConnectorStub ActiveConnectorStub = new ProjectGetActiceConnectorStub();

                #region IProjectGetCore Member

                /// <summary>
                /// Passive app module lookups are not modelled. Reading this throws.
                /// </summary>
                public Cyvofen.Core.Interfaces.iProjectGetPassiveAppModule PassiveAppModul
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                #region IProjectGetCore Member

                public Cyvofen.Core.Interfaces.iProjectGetPassiveDevice PassiveDevice
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                #region IProjectGetCore Member

                /// <summary>
                /// Hands out the same ActiveConnectorStub instance on every read, so calls recorded
                /// by it accumulate across repeated accesses during one test.
                /// </summary>
                public Cyvofen.Core.Interfaces.iProjectGetActiveConnector ActiveConnector
                {
                    get { return ActiveConnectorStub; }
                }

                #endregion

                #region IProjectGetCore Member

                public Cyvofen.Core.Interfaces.iProjectGetActivePort ActivePort
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                #region IProjectGetCore Member

                public Cyvofen.Core.Interfaces.iProjectGetBaseObject BaseObject
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                #region IProjectGetCore Member

                /// <summary>
                /// The device-init, passive and combination accessors in this part of the class all
                /// throw when read.
                /// </summary>
                public Cyvofen.Core.Interfaces.IProjectGetDeviceInitDataSafetyOutputDelay DeviceInitDataSafetyOutputDelay
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                #region IProjectGetCore Member

                public Cyvofen.Core.Interfaces.iProjectGetCombinationProject CombinationProject
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion


                #region IProjectGetCore Member

                public Cyvofen.Core.Interfaces.iProjectGetDeviceInitDataInput DeviceInitDataInput
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                #region IProjectGetCore Member

                public Cyvofen.Core.Interfaces.iProjectGetDeviceInitDataFastSwitchOffElement DeviceInitDataFastSwitchOffElement
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                #region IProjectGetCore Member

                public Cyvofen.Core.Interfaces.iProjectGetDeviceInitDataEncoderCounter DeviceInitDataEncoderCounter
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion


                #region IProjectGetCore Member

                public Cyvofen.Core.Interfaces.IProjectGetDeviceInitDataOutputCouplingElement DeviceInitDataOutputCouplingElement
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                #region IProjectGetCore Member

                public Cyvofen.Core.Interfaces.iProjectGetPassivePort PassivePort
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion


                #region IProjectGetCore Member


                public Cyvofen.Core.Interfaces.iProjectGetPassiveCombinations PassiveCombination
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                #region IProjectGetCore Member


                public Cyvofen.Core.Interfaces.IProjectGetDeviceConfigData DeviceConfigData
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion
            }

            /// <summary>
            /// App-config query double. OfActivePort returns a snapshot of a test-filled list and
            /// logs the port it was called with. The other two queries throw.
            /// </summary>
            class ProjectGetAppConfigItemStub : Cyvofen.Core.Interfaces.IProjectGetAppConfigItem 
            {
                /// <summary>
                /// Items that OfActivePort returns. Tests take a reference to this list and add to
                /// it directly. Setting it to null makes OfActivePort return null.
                /// </summary>
                public List<IAppConfigItem> AppConfigItemsListTest = new List<IAppConfigItem>();

                /// <summary>
                /// Every port passed to OfActivePort is appended here in call order, so its Count
                /// equals the number of calls made.
                /// </summary>
                public List<Cyvofen.Core.Interfaces.iActivePort> QueriedActivePortTEST = new List<Core.Interfaces.iActivePort>();

                #region IProjectGetAppConfigItem Members

                /// <summary>
                /// Throws. The tested code is expected to ask per port, not for all items.
                /// </summary>
                public List<IAppConfigItem> All()
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region IProjectGetAppConfigItem Members

                /// <summary>
                /// Ignores which port is passed and returns every item in AppConfigItemsListTest,
                /// in insertion order. With items added at addresses 4, 1, 2, 6, 7, 2, the result
                /// has six entries in that order, both address-2 items included.
                /// </summary>
                public IAppConfigItem[] OfActivePort(Core.Interfaces.iActivePort activePort)
                {
                    // Logs the call before the null check, so a call is counted even when the list
                    // is null.
                    QueriedActivePortTEST.Add(activePort);

                    // ToArray yields a new array, so the code under test cannot change the stub
                    // list through the result. A null list lets a test drive the null-result
                    // branch.
                    if (AppConfigItemsListTest != null)
                        return AppConfigItemsListTest.ToArray();
                    else
                        return null;
                }

                #endregion

                #region IProjectGetAppConfigItem Members

                /// <summary>
                /// Single-address lookups throw, so the tested code must use the array returned by
                /// OfActivePort.
                /// </summary>
                public IAppConfigItem OfActivePortWithAddress(Core.Interfaces.iActivePort activePort, int address)
                {
                    throw new NotImplementedException();
                }

                #endregion
            }

            /// <summary>
            /// Resource query double. ByBindingAndType records its latest arguments and a call
            /// count. ByIndex searches a test-filled list. The other members throw.
            /// </summary>
            class ProjectGetResourcesStub : Cyvofen.Core.Interfaces.IProjectGetResources
            {
                /// <summary>
                /// Returned in full by ByBindingAndType, whatever binding or type is requested.
                /// </summary>
                public List<IResourceItem> ResourceItemList_ByBindingAndType_Test = new List<IResourceItem>();

                /// <summary>
                /// These four fields hold the call count and the arguments of the most recent
                /// ByBindingAndType call. They are overwritten on each call, so only the last
                /// call's arguments can be checked.
                /// </summary>
                public int ByBindingAndType_CallCount = 0;
                public string ByBindingAndType_BindTableName = "";
                public int ByBindingAndType_BindIndex = 0;
                /// <summary>
                /// Holds the enum's default value until ByBindingAndType_Reset or ByBindingAndType
                /// assigns it.
                /// </summary>
                public Cyvofen.Core.Interfaces.Enums.ResourceType ByBindingAndType_Type;

                #region IProjectGetResources Member

                public IResourceItem[] All
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                #region IProjectGetResources Member

                public IResourceItem ByBindingAndAddress(string BindTableName, int BindIndex, int Address)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region IProjectGetResources Member

                /// <summary>
                /// Clears the count, table name and index, but sets the recorded type to the given
                /// value instead of a default. After a reset with no later call,
                /// ByBindingAndType_Type therefore equals typ.
                /// </summary>
                public void ByBindingAndType_Reset(Core.Interfaces.Enums.ResourceType typ)
                {
                    ByBindingAndType_CallCount = 0;
                    ByBindingAndType_BindTableName = "";
                    ByBindingAndType_BindIndex = 0;
                    ByBindingAndType_Type = typ;
                }

                /// <summary>
                /// Each call increments the counter and overwrites the stored arguments. For
                /// example, calls with ("T", 3) and then ("U", 5) leave count 2, table name "U" and
                /// index 5.
                /// </summary>
                public IResourceItem[] ByBindingAndType(string BindTableName, int BindIndex, Core.Interfaces.Enums.ResourceType Type)
                {
                    ByBindingAndType_CallCount++;
                    ByBindingAndType_BindTableName = BindTableName;
                    ByBindingAndType_BindIndex = BindIndex;
                    ByBindingAndType_Type = Type;

                    // Returns a new array each time, so changes the caller makes to the result do
                    // not reach the stub list.
                    return ResourceItemList_ByBindingAndType_Test.ToArray();
                }

                #endregion

                #region IProjectGetResources Member

                /// <summary>
                /// Searched by ByIndex. Tests add resource items whose Index values the code under
                /// test will ask for.
                /// </summary>
                public List<IResourceItem> ResourceItemList_ByIndex_Test = new List<IResourceItem>();

                /// <summary>
                /// Linear scan that returns the first item whose Index matches. If two items share
                /// an Index, the one added first wins. An unknown index returns null instead of
                /// throwing.
                /// </summary>
                public IResourceItem ByIndex(int Index)
                {
                    foreach (IResourceItem item in ResourceItemList_ByIndex_Test)
                        if (item.Index == Index)
                            return item;

                    return null;
                }

                #endregion

                #region IProjectGetResources Member

                public IResourceItem[] AllGlobalOfCombination(string combinationName)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region IProjectGetResources Member


                public int CountOfType(Core.Interfaces.Enums.ResourceType resType)
                {
                    throw new NotImplementedException();
                }

                #endregion
            }

            /// <summary>
            /// Active-connector query double. Only the one-argument OfActivePort records its call
            /// and returns data. Every other member throws.
            /// </summary>
            class ProjectGetActiceConnectorStub : Cyvofen.Core.Interfaces.iProjectGetActiveConnector
            {
                /// <summary>
                /// Connectors that OfActivePort(iActivePort) returns. This exact list instance is
                /// handed out, not a copy.
                /// </summary>
                public List<Cyvofen.Core.Interfaces.iActiveConnector> OfActivePortstub = new List<Core.Interfaces.iActiveConnector>();
                /// <summary>
                /// Every port passed to OfActivePort(iActivePort) is appended here in call order.
                /// </summary>
                public List<Cyvofen.Core.Interfaces.iActivePort> OfActivePort_CallList_Test = new List<Core.Interfaces.iActivePort>();

                #region IProjectGetActiveConnector Member

                public List<iActiveConnector> All()
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region IProjectGetActiveConnector Member

                public iActiveConnector AtGridPoint(Cyvofen.Core.Graphic.GridPoint point)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region IProjectGetActiveConnector Member

                public List<iActiveConnector> ByBinding(string bindTableName, int bindIndex)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region IProjectGetActiveConnector Member

                public iActiveConnector ByBindingAndConnectorLink(string bindTableName, int bindIndex, int ConnectorLink)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region IProjectGetActiveConnector Member

                public iActiveConnector ByIndex(int index)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region IProjectGetActiveConnector Member

                /// <summary>
                /// The overload with an isSource flag is not stubbed and throws. Only the
                /// single-argument overload below works.
                /// </summary>
                public List<iActiveConnector> OfActivePort(iActivePort theport, bool isSource)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region IProjectGetActiveConnector Member

                public List<iActiveConnector> WithSamePassivePort(iActiveConnector activeConnector)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region IProjectGetActiveConnector Member

                public List<iActiveConnector> WithStatus(Core.Interfaces.iStatus status)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region IProjectGetActiveConnector Member

                public List<iActiveConnector> WithNet(int net)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region IProjectGetActiveConnector Member

                public List<iActiveConnector> AllNotConnected()
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region IProjectGetActiveConnector Member

                public iActiveConnector LastInTable()
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region IProjectGetActiveConnector Member

                public int CountDeviceActiveConnectors
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                #region IProjectGetActiveConnector Member

                public iActiveConnector CombinationConnectorWithNet(int Net)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region IProjectGetActiveConnector Member

                /// <summary>
                /// Logs the port, then returns the OfActivePortstub field itself. If the caller
                /// adds to or removes from the result, it changes the stub's list as well.
                /// </summary>
                public List<iActiveConnector> OfActivePort(iActivePort ActivePort)
                {
                    OfActivePort_CallList_Test.Add(ActivePort);

                    return OfActivePortstub;
                }

                #endregion

                #region IProjectGetActiveConnector Member

                public iActiveConnector NetSource(int net)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region IProjectGetActiveConnector Member

                public int CountWithNet(int net)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region IProjectGetActiveConnector Member

                public List<iActiveConnector> AllNeedRouting()
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region IProjectGetActiveConnector Member

                public iActiveConnector SubNetSource(iActiveConnector actCon)
                {
                    throw new NotImplementedException();
                }

                #endregion
            }

            partial class ActivePortStub : Cyvofen.Core.Interfaces.iActivePort, Cyvofen.Core.Interfaces.iHasActiveTexts, Cyvofen.Core.Interfaces.iImageItem, Cyvofen.Core.Interfaces.iSizeItem, Cyvofen.Core.Interfaces.iPositionItem, Cyvofen.Core.Interfaces.iBindItem, Cyvofen.Core.Interfaces.iStatusItem, Cyvofen.Core.Interfaces.iDataItem
            {
                private System.Action<object> firstHandler;

                private System.Action<object> secondHandler;

                private System.Action<object> thirdHandler;

                #region iActivePort Member

                /// <summary>
                /// Reading the owning passive port throws.
                /// </summary>
                public Core.Interfaces.iPassivePort Owner
                {
                    get { throw new NotImplementedException(); }
                }

            }
            #endregion
            #endregion


            #region determineConfiguration

            /// <summary>
            /// Case with the requirements marked complete but the app configuration not: the test
            /// expects exactly one port query and exactly one missing-config build error.
            /// </summary>
            [Test]
            public void Test_determine_config_NoCompleted_AppConfig()
            {
                ProjectStub project = new ProjectStub();
                // Same list instance that OfActivePort copies from, so every item added through
                // configItems below is returned to determineConfiguration.
                List<IAppConfigItem> configItems = project.GetStub.AppConfigItemStub.AppConfigItemsListTest;

                BaseAppModuleStub baseAppModule = new BaseAppModuleStub();

                // Expected handover data, one constant per config item, pairing each address with
                // the value placed at that address.
                List<IHandoverData> vergleichsListe = new List<IHandoverData>();

                // BaseAppModule vorbereiten
                ActivePortStub port = new ActivePortStub();
                // Starts empty, so the Count check after the call counts only errors reported by
                // determineConfiguration.
                BuildErrorList errorList = new BuildErrorList();

                // Only the app-config flag is false. The companion test flips the two flags.
                port.AppConfigCompleted = false;
                port.RequirementsCompleted = true;

                IAppConfigItem aci;
                // Address 4 with value 678, matched in the module configuration by a binary
                // element at address 4.
                aci = new AppConfigItemStub() { Address = 4, Value = 678 };
                configItems.Add(aci);
                baseAppModule.ConfigurationStub.ElementsStub.Add(new AppConfigBinaryElementStub(4));
                vergleichsListe.Add(new HandoverDataConstantStub(4, 678));

                aci = new AppConfigItemStub() { Address = 1, Value = 45 };
                configItems.Add(aci);
                // Decimal element at address 1, whose config item carries value 45.
                baseAppModule.ConfigurationStub.ElementsStub.Add(new AppConfigDecimalElementStub(1));
                vergleichsListe.Add(new HandoverDataConstantStub(1, 45));

                AppConfigGroupStub group;
                aci = new AppConfigItemStub() { Address = 2, Value = 18 };
                configItems.Add(aci);
                // Group whose trigger is a binary element at address 2, with value 18 from the
                // item above. Elements at addresses 6 and 7 are added to it next, and it joins the
                // module configuration only after that.
                group = new AppConfigGroupStub() { Trigger = new AppConfigBinaryElementStub(2) };
                vergleichsListe.Add(new HandoverDataConstantStub(2, 18));

                aci = new AppConfigItemStub() { Address = 6, Value = 125 };
                configItems.Add(aci);
                group.ElementsStub.Add(new AppConfigBinaryElementStub(6));
                vergleichsListe.Add(new HandoverDataConstantStub(6, 125));

                aci = new AppConfigItemStub() { Address = 7, Value = 125 };
                configItems.Add(aci);
                group.ElementsStub.Add(new AppConfigBinaryElementStub(7));
                vergleichsListe.Add(new HandoverDataConstantStub(7, 125));
                baseAppModule.ConfigurationStub.ElementsStub.Add(group);

                // A second config item at address 2, value 45, paired with a list element at
                // address 2. Address 2 is therefore used twice, by the group trigger and by the
                // list.
                aci = new AppConfigItemStub() { Address = 2, Value = 45 };
                configItems.Add(aci);
                baseAppModule.ConfigurationStub.ElementsStub.Add(new AppConfigListStub(2));
                vergleichsListe.Add(new HandoverDataConstantStub(2, 45));                

                // Methode ausführen Testen
                IHandoverData[] result;
                // Static method under test. Its array result is kept in result, while the checks
                // below use the stub's port log and errorList.
                result = Generate_AppModuleCalls.determineConfiguration(project, baseAppModule, port, errorList);


                // überprüfen ob die richtigen Project Routinen aufgerufen wurden
                Assert.AreEqual(1, project.GetStub.AppConfigItemStub.QueriedActivePortTEST.Count, "Es wurde nicht die richtige Anzahl Anfragen an Project.GetCore.appConfigItem.OfActivePort gestelt");

                //überprüfen ob der Fehler gemeldet wurde
                Assert.AreEqual(1, errorList.Count, "Es muß ein Fehler gemeldet werden");

                // Expected error built from the port's Id, TableName and Index. The project
                // argument is not compared by compareBuildError.
                IBuildError error = new BuildError(port.Id, Build_Error_determineConfiguration_missingConfig, port.TableName, port.Index, project);
                // The preceding Count assertion ensures that index 0 exists before this
                // comparison.
                compareBuildError(error, errorList[0]);
                                
            }

            /// <summary>
            /// Mirror case with the app configuration complete but the requirements not. The setup
            /// is identical, and the same missing-config error is expected.
            /// </summary>
            [Test]
            public void Test_determine_config_NoCompleted_RequirementsCompleted()
            {
                ProjectStub project = new ProjectStub();
                List<IAppConfigItem> configItems = project.GetStub.AppConfigItemStub.AppConfigItemsListTest;

                BaseAppModuleStub baseAppModule = new BaseAppModuleStub();

                List<IHandoverData> vergleichsListe = new List<IHandoverData>();

                // BaseAppModule vorbereiten
                ActivePortStub port = new ActivePortStub();
                BuildErrorList errorList = new BuildErrorList();

                // Flags reversed compared with the previous test, so the expected error is shown
                // to arise from either flag being false.
                port.AppConfigCompleted = true;
                port.RequirementsCompleted = false;

                IAppConfigItem aci;
                aci = new AppConfigItemStub() { Address = 4, Value = 678 };
                configItems.Add(aci);
                baseAppModule.ConfigurationStub.ElementsStub.Add(new AppConfigBinaryElementStub(4));
                vergleichsListe.Add(new HandoverDataConstantStub(4, 678));

                aci = new AppConfigItemStub() { Address = 1, Value = 45 };
                configItems.Add(aci);
                baseAppModule.ConfigurationStub.ElementsStub.Add(new AppConfigDecimalElementStub(1));
                vergleichsListe.Add(new HandoverDataConstantStub(1, 45));

                AppConfigGroupStub group;
                aci = new AppConfigItemStub() { Address = 2, Value = 18 };
                configItems.Add(aci);
                group = new AppConfigGroupStub() { Trigger = new AppConfigBinaryElementStub(2) };
                vergleichsListe.Add(new HandoverDataConstantStub(2, 18));

                aci = new AppConfigItemStub() { Address = 6, Value = 125 };
                configItems.Add(aci);
                group.ElementsStub.Add(new AppConfigBinaryElementStub(6));
                vergleichsListe.Add(new HandoverDataConstantStub(6, 125));

                aci = new AppConfigItemStub() { Address = 7, Value = 125 };
                configItems.Add(aci);
                group.ElementsStub.Add(new AppConfigBinaryElementStub(7));
                vergleichsListe.Add(new HandoverDataConstantStub(7, 125));
                baseAppModule.ConfigurationStub.ElementsStub.Add(group);

                // As in the first test, address 2 appears twice, first with value 18 for the group
                // trigger and then with 45 for the list element.
                aci = new AppConfigItemStub() { Address = 2, Value = 45 };
                configItems.Add(aci);
                baseAppModule.ConfigurationStub.ElementsStub.Add(new AppConfigListStub(2));
                vergleichsListe.Add(new HandoverDataConstantStub(2, 45));

                // Methode ausführen Testen
                IHandoverData[] result;
                // Same call as in the first test. Only the completion flags on the port differ.
                result = Generate_AppModuleCalls.determineConfiguration(project, baseAppModule, port, errorList);


                // überprüfen ob die richtigen Project Routinen aufgerufen wurden
                Assert.AreEqual(1, project.GetStub.AppConfigItemStub.QueriedActivePortTEST.Count, "Es wurde nicht die richtige Anzahl Anfragen an Project.GetCore.appConfigItem.OfActivePort gestelt");

                //überprüfen ob der Fehler gemeldet wurde
                Assert.AreEqual(1, errorList.Count, "Es muß ein Fehler gemeldet werden");

                // Expected error identical to the first test's, so both incomplete states must
                // produce the same message id.
                IBuildError error = new BuildError(port.Id, Build_Error_determineConfiguration_missingConfig, port.TableName, port.Index, project);
                compareBuildError(error, errorList[0]);
            }
            
            
            
            #endregion

            #region Hilfsfunktionen
            /// <summary>
            /// Checks Id, MessageId, ObjectIndex and ObjectTableName, with the expected value as
            /// the first argument to each assert. The project reference passed to BuildError is not
            /// compared.
            /// </summary>
            private void compareBuildError(IBuildError soll, IBuildError ist)
            {
                Assert.AreEqual(soll.Id, ist.Id, "Build Error Id ist nicht wie erwartet");
                Assert.AreEqual(soll.MessageId, ist.MessageId, "Build Message Id ist nicht wie erwartet");
                Assert.AreEqual(soll.ObjectIndex, ist.ObjectIndex, "ObjectIndex ist nicht wie erwartet");
                Assert.AreEqual(soll.ObjectTableName, ist.ObjectTableName, "ObjectTableName ist nicht wie erwartet");
            }

            /// <summary>
            /// Compares the counts first. Then, for each expected error, it checks that some actual
            /// error matches on the same four fields as compareBuildError.
            /// </summary>
            public static void compareBuildErrorList(BuildErrorList soll, BuildErrorList ist)
            {
                //Anzahl vergleichen
                Assert.AreEqual(soll.Count, ist.Count, "Anzahl der erwarteen und tatsächlich vorhandenen Erros stimmt nich überein");

                //Errors vergleichen
                bool found;
                // Matching is not one-to-one. Two equal expected errors are both satisfied by a
                // single matching actual error, and only the count check limits duplicates.
                foreach (IBuildError sErr in soll)
                {
                    found = false;
                    foreach (IBuildError iErr in ist)
                    {
                        // All four fields must be equal. Because the inner loop does not break, it
                        // scans the whole actual list even after a match.
                        if (sErr.Id == iErr.Id &&
                            sErr.MessageId == iErr.MessageId &&
                            sErr.ObjectIndex == iErr.ObjectIndex &&
                            sErr.ObjectTableName == iErr.ObjectTableName)
                        {
                            found = true;
                        }
                    }
                    // Fails on the first expected error that has no match, so later expected
                    // errors are not reported in the same run.
                    Assert.IsTrue(found, "erwarteter Error wurde nicht gefunden");
                }
            }

            /// <summary>
            /// For each expected entry, finds the first result with the same Address and then
            /// compares the fields that belong to the expected entry's interface. Results with no
            /// expected entry are not checked.
            /// </summary>
            private void compareHandoverData (IHandoverData[] result, List<IHandoverData> vergleichsListe)
            {
                // A null result fails here, before the loops would throw on it.
                Assert.IsNotNull(result, "Ergebniss muß daten enthalten damit verglichen werden kann");

                IHandoverData gefundeneHandoverData;

                foreach (IHandoverData vgl in vergleichsListe)
                {
                    gefundeneHandoverData = null;
                    // Breaks on the first address match. With expected entries (2,18) and (2,45),
                    // both are compared against the first result at address 2.
                    foreach (IHandoverData res in result)
                    {
                        if (res.Address == vgl.Address)
                        {
                            gefundeneHandoverData = res;
                            break;
                        }
                    }
                    // A missing address fails with that address in the message, for example "…
                    // Address 7 …".
                    Assert.NotNull(gefundeneHandoverData, "Es wurde keine HandoverData mit Address " + vgl.Address + " im Ergebniss gefunden");

                    // The type checks run in this order: constant, memory, timer, noop, connector.
                    // An expected object that implements several of these interfaces is compared
                    // only as the first one it matches.
                    IHandoverDataConstant vglConstant = vgl as IHandoverDataConstant;
                    if (vglConstant != null)
                    {
                        IHandoverDataConstant resConstant = gefundeneHandoverData as IHandoverDataConstant;

                        Assert.IsNotNull(resConstant, "Ergebniss ist nicht vom erwarteten Typ IHandoverDataConstant");
                        Assert.AreEqual(vglConstant.Direction, resConstant.Direction, "Falsche Driection im Ergebniss");
                        Assert.AreEqual(vglConstant.ValueRaw, resConstant.ValueRaw, "Falsche ValueRaw im Ergebniss");
                        continue;
                    }

                    // Memory entries compare Direction and the Memory value.
                    IHandoverDataMemory vglMemory = vgl as IHandoverDataMemory;
                    if (vglMemory != null)
                    {
                        IHandoverDataMemory resMemory = gefundeneHandoverData as IHandoverDataMemory;

                        Assert.IsNotNull(resMemory, "Ergebniss ist nicht vom erwarteten Typ IHandoverDataMemory");
                        Assert.AreEqual(vglMemory.Direction, resMemory.Direction, "Falsche Driection im Ergebniss");
                        Assert.AreEqual(vglMemory.Memory, resMemory.Memory, "Falsche ValueRaw im Ergebniss");
                        continue;
                    }

                    // Timer entries compare Direction and the Timer value.
                    IHandoverDataTimer vglTimer = vgl as IHandoverDataTimer;
                    if (vglTimer != null)
                    {
                        IHandoverDataTimer resTimer = gefundeneHandoverData as IHandoverDataTimer;

                        Assert.IsNotNull(resTimer, "Ergebniss ist nicht vom erwarteten Typ IHandoverDataTimer");
                        Assert.AreEqual(vglTimer.Direction, resTimer.Direction, "Falsche Driection im Ergebniss");
                        Assert.AreEqual(vglTimer.Timer, resTimer.Timer, "Falsche ValueRaw im Ergebniss");
                        continue;
                    }

                    // Noop entries carry no value, so only Direction is compared.
                    IHandoverDataNoop vglNoop = vgl as IHandoverDataNoop;
                    if (vglNoop != null)
                    {
                        IHandoverDataNoop resNoop = gefundeneHandoverData as IHandoverDataNoop;

                        Assert.IsNotNull(resNoop, "Ergebniss ist nicht vom erwarteten Typ IHandoverDataConnector");
                        Assert.AreEqual(vglNoop.Direction, resNoop.Direction, "Falsche Direction im Ergebniss");
                        continue;
                    }

                    // Connector entries compare Direction, Memory and the Inverted flag.
                    IHandoverDataConnector vglConnector = vgl as IHandoverDataConnector;
                    if (vglConnector != null)
                    {
                        IHandoverDataConnector resConnector = gefundeneHandoverData as IHandoverDataConnector;

                        Assert.IsNotNull(resConnector, "Ergebniss ist nicht vom erwarteten Typ IHandoverDataConnector");
                        Assert.AreEqual(vglConnector.Direction, resConnector.Direction, "Falsche Driection im Ergebniss");
                        Assert.AreEqual(vglConnector.Memory, resConnector.Memory, "Falsche ValueRaw im Ergebniss");
                        Assert.AreEqual(vglConnector.Inverted, resConnector.Inverted, "Inverted ist nicht korrekt gesetzt");

                        continue;
                    }

                    // Reached only when an expected entry implements none of the five
                    // handover-data interfaces.
                    Assert.Fail("Unbekanter Typ, kein Vergleich möglich");
                }
            }
            #endregion
        }
    }
}
