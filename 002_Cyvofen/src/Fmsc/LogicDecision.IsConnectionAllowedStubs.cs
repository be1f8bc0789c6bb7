using System;
using System.Collections.Generic;
using Cyvofen.Core;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.Fmsc.Projects.Data;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Passive;

using NUnit.Framework;



namespace Cyvofen.Fmsc
{
    static public partial class LogicDecision
    {
        partial class Test_LogicDecision_IsConnectionAllowed
        {
            #region Stubs
            /// <summary>
            /// Combination project double whose lookups and base object provider are plain fields
            /// that the test fills in directly.
            /// </summary>
            class CombinationProjectStub : CombinationProjectStubTemplateEmpty
            {
                public override IMainProject Owner { get; set; }

                public override Projects.Get.iProjectGet Get { get { return Test_Get; } }
                public ProjectGetStub Test_Get = new ProjectGetStub();

                public event DelegateAppModuleListChanged EventAppModuleListChanged;

                public override string Name { get; set; }

                public BaseObjectProviderStub Test_BaseObjectProvider;
                /// <summary>
                /// The setter casts to BaseObjectProviderStub, so assigning any other
                /// iBaseObjectProvider throws InvalidCastException; null passes the cast.
                /// </summary>
                public override Core.Interfaces.iBaseObjectProvider BaseObjectProvider { get { return Test_BaseObjectProvider; } set { Test_BaseObjectProvider = (BaseObjectProviderStub)value; } }
            }
            /// <summary>
            /// Unlike ProjectGetStub, this does not override PassivePort, so passive port lookups
            /// go to the template base.
            /// </summary>
            class MainProjectGetStub : Projects.Get.ProjectGetMainStubTemplateEmpty
            {
                public override iProjectGetActivePort ActivePort { get { return Test_ActivePortGet; } }
                public ActivePortGetStub Test_ActivePortGet = new ActivePortGetStub();
                public override iProjectGetActiveConnector ActiveConnector { get { return Test_ActiveConnector; } }
                public ActiveConnectorGetStub Test_ActiveConnector = new ActiveConnectorGetStub();

                public override iProjectGetPassiveCombinations PassiveCombination{get{ return TestPassiveCombination; }}
                public ProjectGetPassiveCombinationStub TestPassiveCombination = new ProjectGetPassiveCombinationStub();
            }
            class ProjectGetStub : Projects.Get.ProjectGetStubTemplateEmpty
            {
                public override iProjectGetActivePort ActivePort { get { return Test_ActivePortGet; } }
                public ActivePortGetStub Test_ActivePortGet = new ActivePortGetStub();
                public override iProjectGetActiveConnector ActiveConnector { get { return Test_ActiveConnector; } }
                public ActiveConnectorGetStub Test_ActiveConnector = new ActiveConnectorGetStub();

                public override iProjectGetPassiveCombinations PassiveCombination { get { return TestPassiveCombination; } }
                public ProjectGetPassiveCombinationStub TestPassiveCombination = new ProjectGetPassiveCombinationStub();

                public override iProjectGetPassivePort PassivePort { get { return Test_PassivePort; } }
                public PassivePortGetStub Test_PassivePort = new PassivePortGetStub();
            }
            class ActivePortGetStub : ProjectGetActivePortStubTemplateEmpty
            {
                public List<iActivePort> Test_WithStatus = new List<iActivePort>();
                public List<iStatus> Test_AbgefragteStatus = new List<iStatus>();
                /// <summary>
                /// Records every queried status in order and returns the same Test_WithStatus
                /// instance whatever the status. Changes a caller makes to the result therefore
                /// show up in later calls.
                /// </summary>
                public override List<iActivePort> WithStatus(iStatus status)
                {
                    Test_AbgefragteStatus.Add(status);
                    return Test_WithStatus;
                }

                public Dictionary<string,List<iActivePort>> TestOfCombinationProject = new Dictionary<string,List<iActivePort>>();
                /// <summary>
                /// Returns null, not an empty list, for a name that was never added. Names are
                /// compared with the dictionary's default case-sensitive comparer.
                /// </summary>
                public override List<iActivePort> OfCombinationProject(string combinationName)
                {
                    if (TestOfCombinationProject.ContainsKey(combinationName))
                        return TestOfCombinationProject[combinationName];
                    else
                        return null;
                }
                public List<iActivePort> TestByBinding = new List<iActivePort>();
                /// <summary>
                /// Both table name and index must match. A new list is built on each call and is
                /// empty when nothing matches.
                /// </summary>
                public override List<iActivePort> ByBinding(string bindTableName, int bindIndex)
                {
                    List<iActivePort> ret = new List<iActivePort>();
                    foreach(iActivePort port in TestByBinding)
                    {
                        if (port.BindTableName == bindTableName && port.BindIndex == bindIndex)
                            ret.Add(port);
                    }

                    return ret;
                }
            }
            class ActiveConnectorGetStub : ProjectGetActiveConnenctorStubTemplateEmpty
            {
                public List<iActiveConnector> TestAll = new List<iActiveConnector>();
                /// <summary>
                /// Returns the live list, so a caller that adds or removes connectors changes what
                /// later lookups see.
                /// </summary>
                public override List<iActiveConnector> All()
                {
                    return TestAll;
                }
                /// <summary>
                /// Returns the first connector on the net whose Is_Source is set, or null. Stubs
                /// without a net keep -1, so in the inner pairs test NetSource(-1) returns s1, the
                /// first source added without a net.
                /// </summary>
                public override iActiveConnector NetSource(int net)
                {
                    return TestAll.Find(c => c.Net == net && c.Is_Source == true);
                }
                /// <summary>
                /// Keeps list order; for -1 it gathers every stub whose Net was never set.
                /// </summary>
                public override List<iActiveConnector> WithNet(int net)
                {
                    return TestAll.FindAll(m => m.Net == net);
                }
                public override iActiveConnector ByIndex(int index)
                {
                    return TestAll.Find(c => c.Index == index);
                }
                /// <summary>
                /// Only the first match is wrapped, so the list holds at most one connector, and
                /// with no match it holds a single null rather than being empty. With s2 and s3
                /// both at BindIndex 2, the result is [s2].
                /// </summary>
                public override List<iActiveConnector> ByBinding(string bindTableName, int bindIndex)
                {
                    return new List<iActiveConnector>() { TestAll.Find(c => c.BindTableName == bindTableName && c.BindIndex == bindIndex)};
                }
                /// <summary>
                /// First connector matching all three values, or null.
                /// </summary>
                public override iActiveConnector ByBindingAndConnectorLink(string bindTableName, int bindIndex, int ConnectorLink)
                {
                    return TestAll.Find(c => c.BindTableName == bindTableName && c.BindIndex == bindIndex && c.ConnectorLink == ConnectorLink);
                }
            }
            class ProjectGetPassiveCombinationStub : ProjectGetPassiveCombinationsStubTemplateEmpty
            {
                public Dictionary<int, IPassiveCombination> TestOfActivePort = new Dictionary<int, IPassiveCombination>();
                /// <summary>
                /// Uses the indexer, so an index that was not added throws KeyNotFoundException
                /// instead of returning null.
                /// </summary>
                public override IPassiveCombination OfActivePort(int index)
                {
                    return TestOfActivePort[index];
                }
            }
            class PassivePortGetStub : ProjectGetPassivePortStubTemplateEmpty
            {
                public List<iPassivePort> Test_ByIndex = new List<iPassivePort>();
                /// <summary>
                /// First passive port with that Index, or null.
                /// </summary>
                public override iPassivePort ByIndex(int index)
                {
                    return Test_ByIndex.Find(p => p.Index == index);
                }
            }
            class ActiveConnectorStub : ActiveConnectorStubTemplateEmpty
            {
                /// <summary>
                /// The -1 defaults keep a stub without an explicit net or link from matching net 0
                /// or link 0. Object initializers run after this constructor, so values set there
                /// override these. Connectors bind to the active port table unless told otherwise.
                /// </summary>
                public ActiveConnectorStub()
                {
                    ConnectorLink = -1;
                    Net = -1;
                    BindTableName = ActivePort.Table_Name;
                    Data_Direction = BaseConnectorDataDirection.Quelle;
                }
                public iActivePort Test_MyOwner;
                public override iActivePort MyOwner { get { return Test_MyOwner; } }
                public override int Index { get; set; }
                public override string Id { get; set; }
                public override int Net { get; set; }
                public override IProjectCore Project { get; set; }
                public ConnectorHardwareTyp TestHardwareType { get; set; }
                public override ConnectorHardwareTyp HardwareType { get { return TestHardwareType; } }
                public bool Test_IsFlag;
                public override bool IsFlag { get { return Test_IsFlag; } }
                public bool Test_IsCombinationConnector;
                public override bool IsCombinationConnector { get { return Test_IsCombinationConnector; } }
                public override bool Connected { get; set; }
                public override string Data_Type { get; set; }
                public override bool Has_Source { get; set; }
                public bool TestIsSource;
                /// <summary>
                /// Is_Source is set apart from Has_Source, so a stub can report a source on its net
                /// without being one itself, as s5 does.
                /// </summary>
                public override bool Is_Source { get { return TestIsSource; } }
                public override int BindIndex { get; set; }
                public override string BindTableName { get; set; }
                public override int ConnectorLink { get; set; }
                public override BaseConnectorDataDirection Data_Direction { get; set; }
            }
            class PassiveCombinationStub : PassiveCombinationStubTemplateEmpty
            {
                public override string Name { get; set; }
            }
            class ActivePortStub : ActivePortStubTemplateEmpty
            {
                /// <summary>
                /// With an empty BindTableName, this port matches a ByBinding query only when the
                /// query's table name is also empty. Index stays 0 unless set.
                /// </summary>
                public ActivePortStub()
                {
                    BindTableName = "";
                }
                /// <summary>
                /// The port binds to the passive port table with the passive port's Index as
                /// BindIndex. ActivePortStub(3, new PassivePortStub(9, ...)) has Index 3 and
                /// BindIndex 9.
                /// </summary>
                public ActivePortStub(int index, PassivePortStub owner)
                {
                    BindTableName = PassivePort.Table_Name;
                    BindIndex = owner.Index;
                    Test_Owner = owner;
                    Index = index;
                }

                public iPassivePort Test_Owner;
                public override iPassivePort Owner { get { return Test_Owner; } }
                public override int Index { get; set; }
                public override string BindTableName{get; set; }

                public override int BindIndex{get; set; }
            }
            class PassivePortStub : PassivePortStubTemplateEmpty
            {
                /// <summary>
                /// This overload leaves Owner null.
                /// </summary>
                public PassivePortStub(int index)
                {
                    Index = index;
                }
                public PassivePortStub(int index, iId_Item owner)
                {
                    Index = index;
                    Test_Owner = owner;
                }
                public override int Index
                {
                    get;
                    set;
                }

                public iId_Item Test_Owner;
                public override iId_Item Owner
                {
                    get { return Test_Owner; }
                }
            }
            class PassiveDeviceStub : PassiveDeviceStubTemplate
            {
                public PassiveDeviceStub()
                {
                }
                public PassiveDeviceStub(int devicenr)
                {
                    DeviceNr = devicenr;
                }
            }
            /// <summary>
            /// Owner placeholder whose members all throw NotImplementedException, so any read or
            /// call on it by the code under test fails at once.
            /// </summary>
            class IdItemStub : Core.Interfaces.iId_Item
            {
                #region iId_Item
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

                public int Index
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

                public Core.Interfaces.ProjectInterfaces.IProjectCore Project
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

                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                    throw new NotImplementedException();
                }

                public void GetHelper()
                {
                    throw new NotImplementedException();
                }

                public Core.Interfaces.IUpdateResult UpdateHelperPost_All(Core.Interfaces.IUpdateResult mergedResult)
                {
                    throw new NotImplementedException();
                }

                public Core.Interfaces.IUpdateResult UpdateHelperPost_This(Core.Interfaces.IUpdateResult myResult, Core.Interfaces.IUpdateResult mergedResult)
                {
                    throw new NotImplementedException();
                }

                public Core.Interfaces.IUpdateResult UpdateHelperPre_All()
                {
                    throw new NotImplementedException();
                }

                public Core.Interfaces.IUpdateResult UpdateHelperPre_This()
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region iStatusItem

                public Core.Interfaces.iStatus Status
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// This event is the only member that does not throw; adding or removing handlers
                /// works.
                /// </summary>
                public event Action<object> EventStatusChanged;

                #endregion

                #region iDataItem

                public string TableName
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

                #endregion
                #region iGetBase
                public IBaseIdObject GetBase()
                {
                    throw new NotImplementedException();
                }
                #endregion
            }
            #endregion

        }
    }
}
