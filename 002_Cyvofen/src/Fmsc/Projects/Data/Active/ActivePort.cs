/*
 * Models a placed port that is stored as a row of named data elements and owns the active
 * connectors and texts bound to it by table name and index. A port is built either from a base
 * port definition, which creates its connectors and active texts at once, or from stored elements,
 * which leaves connectors and texts to be loaded from the project the first time they are read.
 * The project drives the port through three hooks: UpdateHelperPre_All, UpdateHelperPre_This and
 * UpdateHelperPost_This. Through them, deletion cascades to connectors, texts, resources, app
 * configs and the owning app module; new ports register resources and app configs and save their
 * children; and moves shift the children and mark colliding net segments for rerouting. A nested
 * NUnit fixture runs these paths against hand-written project, port and lookup stubs.
 */
using System;
using System.Linq;
using Cyvofen.Core;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Projects.Data.Active.AppConfigs;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data.Items.IndependentItems;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using IToFixActiveConnector = Cyvofen.Core.Interfaces.iActiveConnector;
using NUnit.Framework;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.Fmsc.Projects.Data.Active
{
    //###########################################################################################
    //-------------------------------------------------------------------------------------------
    public class ActivePort : ImageItem, iActivePort
    {
        /// <summary>
        /// The nested fixture drives ActivePort through both constructors and its update hooks
        /// against stubs. Most stub members throw NotImplementedException, so each test can only
        /// pass through code paths whose collaborators return real values; the tests set flags such
        /// as ChangeOnlyOwnStatus to keep execution on those paths.
        /// </summary>
        [TestFixture]
        private class Test_ActivePort
        {
            /// <summary>
            /// Connector definition handed to a base port. Direction Quelle, data type Boolean and
            /// ForceConnect report fixed values and ignore writes, Id comes from the constructor,
            /// and the members the constructor path never reads throw.
            /// </summary>
            private class BaseConnectorStub : iBaseConnector
            {
                /// <summary>
                /// Builds a fresh DataSet with one POSITION table holding string columns X, Y and
                /// ID and a single row with X "10" and Y "20". Position wraps that row, so every
                /// read of Position constructs a new BasePosition instead of returning a stored
                /// one.
                /// </summary>
                private System.Data.DataSet generateTestDataSet()
                {
                    System.Data.DataSet inDataSet = new System.Data.DataSet();

                    System.Data.DataTable table = new System.Data.DataTable("POSITION");
                    table.Columns.Add("X", typeof(string));
                    table.Columns.Add("Y", typeof(string));
                    table.Columns.Add("ID", typeof(string));
                    table.Rows.Add(new object[] { "10", "20", "Cyvofen_Id_FirstId" });
                    inDataSet.Tables.Add(table);

                    return inDataSet;
                }

                private string _Id = "";

                public BaseConnectorStub(string Id)
                {
                    this._Id = Id;
                }

                #region IBaseConnector - Members

                public BaseConnectorDataDirection DataDirection
                {
                    get { return BaseConnectorDataDirection.Quelle; }
                    set { }
                }

                public BaseConnectorDataType DataType
                {
                    get { return BaseConnectorDataType.Boolean; }
                    set { }
                }

                public bool ForceConnect
                {
                    get { return true; }
                    set { }
                }

                public iBasePosition Position
                {
                    get
                    {
                        System.Data.DataSet inDataSet = this.generateTestDataSet();
                        BasePosition position = new BasePosition(this, inDataSet.Tables["POSITION"].Rows[0]);
                        return position;
                    }
                }

                public iBaseText[] Texte
                {
                    get
                    {
                        return new iBaseText[] { };
                    }
                }

                public ConnectorHardwareTyp HardwareType
                {
                    get { return ConnectorHardwareTyp.NO_HARDWARE; }
                }

                public string Id
                {
                    get { return this._Id; }
                }

                public IBaseIdObject Owner
                {
                    get { throw new NotImplementedException(); }
                }

                public IBaseIdObject Find(string Id)
                {
                    throw new NotImplementedException();
                }
                
                /// <summary>
                /// Address is an auto-property and keeps whatever is written; DefaultValue,
                /// IO_Mask, Pairing, ProcessType, Owner and Find all throw when touched.
                /// </summary>
                public uint Address { get; set; }
                
                public uint? DefaultValue
                {
                    get { throw new NotImplementedException(); }
                }
                
                public uint IO_Mask
                {
                    get { throw new NotImplementedException(); }
                }

                public string Pairing
                {
                    get { throw new NotImplementedException(); }
                }
                
                public BaseConnectorProcessType ProcessType
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion
            }

            /// <summary>
            /// Base port whose Connectors and Texts are read from public lists the tests fill.
            /// Bounds, Size, Id and Owner are inherited members that the tests assign directly
            /// before each ActivePort constructor call.
            /// </summary>
            private class BasePortStub : BasePortStubTemplate
            {
                public List<iBaseConnector> _BaseConnectorList = new List<iBaseConnector>();

                public override iBaseConnector[] Connectors
                {
                    get
                    {
                        // ToArray hands the constructor a snapshot, so connectors added to the
                        // list after a port is built do not reach that port.
                        return this._BaseConnectorList.ToArray();
                    }
                }
                
                public List<iBaseText> BaseTextList = new List<iBaseText>();
                
                public override iBaseText[] Texts
                {
                    get
                    {
                        return this.BaseTextList.ToArray();
                    }
                }
            }

            /// <summary>
            /// IsActive is the property the base-port constructor reads from a base text: entries
            /// with true become ActiveText objects and entries with false are skipped.
            /// </summary>
            private class BaseTextStub : BaseTextStubTemplate
            {
                private bool _IsActive;

                public override bool IsActive
                {
                    get
                    {
                        return this._IsActive;
                    }
                    set
                    {
                        this._IsActive = value;
                    }
                }
            }

            /// <summary>
            /// Passive app module object assigned as the passive port's owner in the app-config
            /// deletion test; the delete path passes this owner to project Update whatever its
            /// type.
            /// </summary>
            private class AppStub : Passive.PassiveAppModuleStubTemplate
            { }

            /// <summary>
            /// Apart from Owner, Unit and Factor, every member throws, so any path that reads the
            /// passive port's Status, Name or Id fails. The deletion test therefore sets
            /// ChangeOnlyOwnStatus on the active port before each call, which keeps status
            /// propagation from touching this object.
            /// </summary>
            private class PassivePortStub : iPassivePort
            {
                /// <summary>
                /// Public so a test can attach an owner; isActivePortFromPassiveAppModuleThenDelete
                /// reads it through Owner and throws if it is null.
                /// </summary>
                public iId_Item _Owner = null;
                #region Implementation of iPassivePort

                public iId_Item Owner { get { return this._Owner; } }

                public List<iPassiveText> Texts
                {
                    get { throw new NotImplementedException(); }
                }

                public iPassiveText FindText(string id)
                {
                    throw new NotImplementedException();
                }

                public List<iActivePort> ActivePorts
                {
                    get { throw new NotImplementedException(); }
                }

                public bool Enable
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public bool IsMultipleActiveAllowed
                {
                    get { throw new NotImplementedException(); }
                }

                public string Name
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public string NameExtension
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public string Id
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public event Action<object> EventStatusChanged;

                #endregion

                #region Implementation of iStatusItem

                public iStatus Status
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                #endregion

                #region Implementation of IBaseIdObject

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

                #endregion

                #region Implementation of iDataItem

                public IProjectCore Project
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public bool AutoUpdate
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items
                {
                    get { throw new NotImplementedException(); }
                }

                public string TableName
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public int Index
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public bool ToDelete
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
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

                #region Implementation of iGetBase

                public IBaseIdObject GetBase()
                {
                    throw new NotImplementedException();
                }
                #endregion

                #region Implementation of iBindItem

                public string BaseObjectId
                {
                    get { throw new NotImplementedException(); }
                }

                public int BindIndex
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public string BindTableName
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                #endregion

                #region Implementation of iWorkingWithUnits

                public string Unit { get; set; }

                public double Factor { get; set; }

                public int DecimalPoint
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }
                
                public bool ChangeOnlyOwnStatus
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }
                #endregion
            }

            /// <summary>
            /// Query root returned by ProjectStub.Get. The connector, text, app-config, resource
            /// and base-object lookups each return a public stub instance that the tests can fill
            /// or inspect; the remaining lookups come from the template.
            /// </summary>
            private class ProjectGetStub : Cyvofen.Fmsc.Projects.Get.ProjectGet_StubTemplate
            {
                public iProjectGetActiveConnector TEST_ActiveConnectorStub = new ProjectGetActiveConnector_Stub();
                
                public override iProjectGetActiveConnector ActiveConnector
                {
                    get
                    {
                        return this.TEST_ActiveConnectorStub;
                    }
                }
                
                public ProjectGetActiveText_Stub GetActiveTextStub = new ProjectGetActiveText_Stub();

                public override Get.iProjectGetActiveText ActiveText
                {
                    get
                    {
                        return this.GetActiveTextStub;
                    }
                }

                public GetAppConfigItemStub GetAppConfigItem = new GetAppConfigItemStub();

                public override IProjectGetAppConfigItem AppConfigItem
                {
                    get
                    {
                        return this.GetAppConfigItem;
                    }
                }

                public GetResourcesStub _GetResources = new GetResourcesStub();

                public override IProjectGetResources Resources
                {
                    get
                    {
                        return this._GetResources;
                    }
                }
                
                public getBaseObjectStub _BaseObject = new getBaseObjectStub();
                public override iProjectGetBaseObject BaseObject
                {
                    get
                    {
                        return _BaseObject;
                    }
                    
                    set
                    {
                        throw new NotImplementedException();
                    }
                }
            }
            
            /// <summary>
            /// FromActivePort returns null, so RequirementsCompleted never sees an app module and
            /// falls into its combination branch, whose outcome then depends on IsCombination.
            /// </summary>
            private class getBaseObjectStub : ProjectGetBaseObjectStubTemplateEmpty
            {
                public override iBaseObject FromActivePort(iActivePort aport)
                {
                    return null;
                }
            }

            private class GetAppConfigItemStub : IProjectGetAppConfigItem
            {
                public System.Collections.Generic.List<IAppConfigItem> _AppConfigList = new System.Collections.Generic.List<IAppConfigItem>();

                public System.Collections.Generic.List<IAppConfigItem> All()
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Returns the items of _AppConfigList whose BindIndex equals the port's Index and
                /// whose BindTableName equals its TableName, in list order. With no match it
                /// returns an empty array, not null. Example: items bound to index 1 and table
                /// ActivePorts match a port with Index 1 built from a base port, while items bound
                /// to index 2 do not.
                /// </summary>
                public IAppConfigItem[] OfActivePort(iActivePort activePort)
                {
                    System.Collections.Generic.List<IAppConfigItem> result = new System.Collections.Generic.List<IAppConfigItem>();
                    foreach (IAppConfigItem appCon in this._AppConfigList)
                    {
                        if (appCon.BindIndex == activePort.Index && appCon.BindTableName == activePort.TableName)
                        {
                            result.Add(appCon);
                        }
                    }

                    return result.ToArray();
                }

                public IAppConfigItem OfActivePortWithAddress(iActivePort activePort, int address)
                {
                    throw new NotImplementedException();
                }
            }

            /// <summary>
            /// Index, ToDelete, Address, Value, VerificationValue, BindIndex and BindTableName are
            /// plain auto-properties, so the deletion test can bind items to a port and read back
            /// Index and ToDelete; all other members throw.
            /// </summary>
            private class AppConfigItemStub : IAppConfigItem
            {
                public AppConfigItemStub(int index, int bindIndex, string bindTable)
                {
                    this.Index = index;
                    this.BindIndex = bindIndex;
                    this.BindTableName = bindTable;
                }

                #region Implementation of IAppConfigItem

                public int Address { get; set; }

                public uint Value { get; set; }

                public uint VerificationValue { get; set; }

                #endregion

                #region Implementation of IBaseIdObject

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
                #endregion

                #region Implementation of iDataItem

                public IProjectCore Project
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public bool AutoUpdate
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items
                {
                    get { throw new NotImplementedException(); }
                }

                public string TableName
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public int Index { get; set; }

                public bool ToDelete { get; set; }

                public bool Equals(iDataItem Item)
                {
                    throw new NotImplementedException();
                }

                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region Implementation of iBindItem

                public int BindIndex { get; set; }

                public string BindTableName { get; set; }

                #endregion
            }

            /// <summary>
            /// Returns an empty array for any binding and type, so the delete path's Timer and
            /// Memory loops hand nothing back to the project.
            /// </summary>
            private class GetResourcesStub : ProjectGetResourcesStubTemplateEmpty
            {
                public override IResourceItem[] ByBindingAndType(string BindTableName, int BindIndex, ResourceType Type)
                {
                    return new IResourceItem[] { };
                }
            }

            private class ProjectGetActiveConnector_Stub : iProjectGetActiveConnector
            {
                public List<iActiveConnector> TEST_ActiveConnectorList = new List<iActiveConnector>();

                #region Implementation of iProjectGetActiveConnector

                /// <summary>
                /// Returns the shared list instance itself, not a copy.
                /// </summary>
                public List<iActiveConnector> All()
                {
                    return this.TEST_ActiveConnectorList;
                }

                public iActiveConnector AtGridPoint(GridPoint point)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Filters TEST_ActiveConnectorList by BindIndex and BindTableName into a new list.
                /// ActivePort caches that new list, so connectors added to TEST_ActiveConnectorList
                /// later do not reach a port whose cache is already non-empty.
                /// </summary>
                public List<iActiveConnector> ByBinding(string bindTableName, int bindIndex)
                {
                    List<iActiveConnector> result = new List<iActiveConnector>();
                    foreach (iActiveConnector reqActiveConnector in this.TEST_ActiveConnectorList)
                    {
                        if (reqActiveConnector.BindIndex == bindIndex && reqActiveConnector.BindTableName == bindTableName)
                        {
                            result.Add(reqActiveConnector);
                        }
                    }

                    return result;
                }

                public iActiveConnector ByIndex(int index)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveConnector> OfActivePort(int activePortIndex)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Ignores the port and returns the whole shared list instance.
                /// </summary>
                public List<iActiveConnector> OfActivePort(iActivePort theport)
                {
                    return this.TEST_ActiveConnectorList;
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

                public List<iActiveConnector> AllNotConnected()
                {
                    throw new NotImplementedException();
                }

                public iActiveConnector LastInTable()
                {
                    throw new NotImplementedException();
                }

                public List<iActiveConnector> WithNet(int net)
                {
                    throw new NotImplementedException();
                }

                public int CountDeviceActiveConnectors
                {
                    get { throw new NotImplementedException(); }
                }

                public iActiveConnector ByBindingAndConnectorLink(string bindTableName, int bindIndex, int ConnectorLink)
                {
                    throw new NotImplementedException();
                }

                public iActiveConnector CombinationConnectorWithNet(int Net)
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

            private class ProjectGetActiveText_Stub : Cyvofen.Fmsc.Projects.Get.ProjectGetActiveText_StubTemplate
            {
                public List<iActiveText> ActiveTextList_OfStub = new List<iActiveText>();

                /// <summary>
                /// Ignores both arguments and returns the same list instance on every call, so a
                /// port's cached ActiveTexts ends up being this very list.
                /// </summary>
                public override List<iActiveText> ByBinding(string bindTableName, int bindIndex)
                {
                    return this.ActiveTextList_OfStub;
                }
            }
            /// <summary>
            /// Every member throws; only the type matters, because the base-port constructor checks
            /// whether basePort.Owner is IBaseCombination without reading any of the owner's
            /// members.
            /// </summary>
            private class baseCombinationStub : BaseObjects.IBaseCombination
            {
                public iBaseImage Icon { get { throw new NotImplementedException(); } }

                public string Category { get { throw new NotImplementedException(); } }

                public string Id { get { throw new NotImplementedException(); } }

                public iBasePort[] Ports { get { throw new NotImplementedException(); } }

                public iBaseText[] Texts { get { throw new NotImplementedException(); } }

                public string Typ { get { throw new NotImplementedException(); } }

                public System.IO.Stream MessagesStream { get { throw new NotImplementedException(); }}

                public string HelpFileName {get { throw new NotImplementedException();}}

                public iBasePort GetPort(string id)
                {
                    throw new NotImplementedException();
                }

                public IBaseIdObject Owner { get { throw new NotImplementedException(); } }


                public System.IO.Stream MessagesStreamCSV
                {
                    get { throw new NotImplementedException(); }
                }

                public IBaseIdObject Find(string Id)
                {
                    throw new NotImplementedException();
                }
            }
            
            /// <summary>
            /// Project that records what ActivePort does to it. GetCount counts reads of Get,
            /// UpdatedItems collects every item passed to any Update overload, and
            /// GetBindedBaseTableName logs its queries and returns a preset result. Every other
            /// member throws.
            /// </summary>
            private class ProjectStub : iProject
            {
                /// <summary>
                /// Tests reset this to 0 right before the access they measure, because reading
                /// projectStub.Get to fill the stubs increments it too.
                /// </summary>
                public int GetCount = 0;
                public List<iDataItem> UpdatedItems = new List<iDataItem>();
                /// <summary>
                /// Keyed by table name; only the first bind index seen for a name is kept, so the
                /// IsCombination test can assert exactly one query and check its arguments.
                /// </summary>
                public Dictionary<string, int> GetBindedBaseTableNameStub_Querys = new Dictionary<string,int>();
                public string GetBindedBaseTableNameStub_Result = null;
                
                public ProjectGetStub projectgetstub = new ProjectGetStub();
                
                public event DelegateAppModuleListChanged EventAppModuleListChanged;

                public Get.iProjectGet Get { get { this.GetCount++; return this.projectgetstub; } }

                /// <summary>
                /// Reads Get, so every GetCore access also increments GetCount.
                /// </summary>
                public Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetCore GetCore { get { return this.Get; } }
                
                /// <summary>
                /// Copies each element's Value into InitialValue and clears IsChanged on all the
                /// item's elements, so after ActivePort calls Update(this) its elements read as
                /// unchanged. The overloads that take processResults only record the items and
                /// leave IsChanged alone.
                /// </summary>
                public IUpdateResult Update(iDataItem itemToUpdate)
                {
                    this.UpdatedItems.Add(itemToUpdate);
                    foreach (IDataItemElement item in itemToUpdate.Items)
                    {
                        item.InitialValue = item.Value;
                        item.IsChanged = false;
                    }

                    return null;
                }

                public IUpdateResult Update(iDataItem itemToUpdate, bool processResults)
                {
                    this.UpdatedItems.Add(itemToUpdate);
                    return (IUpdateResult)(new UpdateResult());
                }

                public IUpdateResult Update(iDataItem[] itemsToUpdate)
                {
                    this.UpdatedItems.AddRange(itemsToUpdate);
                    return null;
                }

                public IUpdateResult Update(iDataItem[] itemsToUpdate, bool processResults)
                {
                    this.UpdatedItems.AddRange(itemsToUpdate);
                    return (IUpdateResult)(new UpdateResult());
                }

                public string GetBindedBaseTableName(string bindTableName, int bindIndex)
                {
                    if (!this.GetBindedBaseTableNameStub_Querys.ContainsKey(bindTableName))
                    {
                        this.GetBindedBaseTableNameStub_Querys.Add(bindTableName, bindIndex);
                    }

                    return this.GetBindedBaseTableNameStub_Result;
                }

                public IProjectCore VerificationProject
                {
                    get { throw new NotImplementedException(); }
                }
                
                public iBaseObject BaseCombination {get {throw new NotImplementedException();}set { throw new NotImplementedException(); }}

                public iBaseObjectProvider BaseObjectProviderCombinations
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public System.Collections.ObjectModel.ObservableCollection<iProject> CombinationProjects
                {
                    get { throw new NotImplementedException(); }
                }

                public System.Collections.ObjectModel.ObservableCollection<DragDropContent> CombinationsToDrop
                {
                    get { throw new NotImplementedException(); }
                }

                public System.Collections.Generic.List<GridPoint> CrossingPoints
                {
                    get { throw new NotImplementedException(); }
                }

                public System.Windows.Size FieldSize
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public bool IsChanged
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public BaseObjects.iBaseLayout Layout
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Logging.ILog Log
                {
                    get { throw new NotImplementedException(); }
                }

                public GridPoint MouseClickGridPosition
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public System.Collections.Generic.List<ConnectionWithoutRoute> NoRouteList
                {
                    get { throw new NotImplementedException(); }
                }

                public Modules.Security.PasswortSchutzModul PasswordProtectionModule
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public IProjectDebug ProjectDebug
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public bool ReadOnly
                {
                    get { throw new NotImplementedException(); }
                }

                public IProjectResources Resources
                {
                    get { throw new NotImplementedException(); }
                }

                public bool RouterRunning
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public bool ShowConnections
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public bool ShowDebugData
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public bool ShowGridLines
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public double FieldsizeMax
                {
                    get { throw new NotImplementedException(); }
                }

                public double FieldsizeMin
                {
                    get { throw new NotImplementedException(); }
                }

                public event DelegateNewItemAdded EventNewItemAdded;

                public event DelegateItemDeleted EventItemDeleted;

                public event DelegateCombinationInputListChanged EventCombinationInputListChanged;

                public event DelegateCombinationOutputListChanged EventCombinationOutputListChanged;

                public event DelegateValueChanged EventValueChanged;

                public event Action<bool> EventReadOnlyModeChanged;

                public event Action<string> EventNewMessageForUser;

                public event DelegateFieldSizeChanged EventFieldSizeChanged;

                public event DelegateProjectRepaint EventProjectRepaint;

                public event DelegatePointBottomRightChanged EventPointBottomRightChanged;

                public event DelegateRouterStatusChanged EventRouterStatusChanged;

                public event DelegateProjectNameChanged EventProjectNameChanged;


                public IUpdateResult ProcessResult(IUpdateResult result)
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateAsync(iDataItem itemToUpdate)
                {
                    throw new NotImplementedException();
                }

                public void UpdateBegin()
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateEnd()
                {
                    throw new NotImplementedException();
                }

                public UpdateResult DeletePassiveObject(Items.Id_Item passiveObject)
                {
                    throw new NotImplementedException();
                }

                public void Draw(DrawingContext drawingContext, Rect areaToRepaint, DrawingContext overViewContext = null, double? overViewFactor = null)
                {
                    throw new NotImplementedException();
                }

                public System.Data.DataTable GetRoutingGridPointsOfAllActivePorts(Rect searchArea)
                {
                    throw new NotImplementedException();
                }

                public System.Data.DataTable AddNetSegmentsToRouterData(System.Data.DataTable work, int startNet, int targetNet, Rect searchArea)
                {
                    throw new NotImplementedException();
                }

                public Point GetMax_X_Y_PosObjects()
                {
                    throw new NotImplementedException();
                }

                public int GetNewAdress(string tableName, string columnName, int? maxValue)
                {
                    throw new NotImplementedException();
                }

                public void New()
                {
                    throw new NotImplementedException();
                }

                public byte[] GetDataSetAsByteArray(bool withCRC)
                {
                    throw new NotImplementedException();
                }

                public void RemoveCombinationProject(iProject combinationProject)
                {
                    throw new NotImplementedException();
                }

                public bool IsMaxCombinationInputsCountReached()
                {
                    throw new NotImplementedException();
                }

                public bool IsMaxCombinationOutputsCountReached()
                {
                    throw new NotImplementedException();
                }

                public void ProcessCombinationIOs(Project combination, IPassiveCombination passiveCombination, iPassiveBaseContent[] passiveCombinationIOs)
                {
                    throw new NotImplementedException();
                }

                public bool IsNewNetRequired(IActiveNetSegment toTest, out List<iActiveConnector> connectorsInStartPointCollection, out List<IActiveNetSegment> segmentsInStartPointCollection, out bool startPointCollectionHasSource, out List<iActiveConnector> connectorsInEndPointCollection, out List<IActiveNetSegment> segmentsInEndPointCollection, out bool endPointCollectionHasSource)
                {
                    throw new NotImplementedException();
                }

                public void SortCallPositions()
                {
                    throw new NotImplementedException();
                }

                public void NewRoute(int targetNet)
                {
                    throw new NotImplementedException();
                }

                public void NewRoute(GridPoint sourcePoint, int sourceNet, int targetNet)
                {
                    throw new NotImplementedException();
                }

                public void NewRoute(GridPoint sourcePoint, int sourceNet, GridPoint targetPoint, int targetNet)
                {
                    throw new NotImplementedException();
                }

                public void StartRouter()
                {
                    throw new NotImplementedException();
                }

                public void ShowDebugTable(string tableName)
                {
                    throw new NotImplementedException();
                }

                public bool ZoomActive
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

                public void CreateUserText(string textToRepresent, iDataItem clickedObjectItem, int offsetY, bool fixPosition, bool readOnly)
                {
                    throw new NotImplementedException();
                }

                public void CancelSelectionsWithUpdate()
                {
                    throw new NotImplementedException();
                }

                public void CancelSelectionsExceptAppModules()
                {
                    throw new NotImplementedException();
                }

                public void CancelSelectionsWithoutUpdate(List<iDataItem> itemsAlreadyInUpdate)
                {
                    throw new NotImplementedException();
                }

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

                public iBaseObjectProvider BaseObjectProvider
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

                public void SetResourceMapping(int Index, int Mapping)
                {
                    throw new NotImplementedException();
                }

                public event Project.DelegateUndoStatusChanged EventUndoStatusChanged;

                public event DelegateProjectIsChanged EventProjectIsChanged;

                public event DelegateDeviceNumberChanged EventDeviceNumberChanged;

                public event Action Event_UndoRequired;

                public bool DebugActive
                {
                    get { throw new NotImplementedException(); }
                }

                public bool RecoverData(out List<string> missingData)
                {
                    throw new NotImplementedException();
                }

                public void Dispose()
                {
                    throw new NotImplementedException();
                }

                public void SetPageFormat(Project.PageFormats format)
                {
                    throw new NotImplementedException();
                }

                public System.Windows.Media.Imaging.RenderTargetBitmap[] PrintAllPages()
                {
                    throw new NotImplementedException();
                }

                public Project.PageFormats GetCurrentPageFormatEnum()
                {
                    throw new NotImplementedException();
                }

                public void printCalculatePages(out int nbrRow, out int nbrCol)
                {
                    throw new NotImplementedException();
                }

                public void CancelAllHighlight()
                {
                    throw new NotImplementedException();
                }

                public void EnableUndo(Cyvofen.Core.Interfaces.ProjectInterfaces.Undo.IUndoAddData undo)
                {
                    throw new NotImplementedException();
                }

                public System.Windows.Media.FormattedText GenerateStandardText(string text, iStatus status, string layout, System.Windows.TextAlignment textAlignment)
                {
                    throw new NotImplementedException();
                }

                public System.Windows.Media.FormattedText GenerateFormattedText(string text, iStatus status, iBaseText baseText, System.Windows.TextAlignment textAlignment)
                {
                    throw new NotImplementedException();
                }
            }
            
            /// <summary>
            /// Runs UpdateHelperPost_This three times on a port marked ToDelete and checks which
            /// app configs reach Update. None are expected when the app-config list is empty, both
            /// when two items bind to index 1, and none when they bind to index 2 while the port's
            /// Index is 1.
            /// </summary>
            [Test]
            public void Test_UpdateHelperPostThis_EraseAppConfig()
            {
                BasePortStub basePortStub = new BasePortStub();
                AppStub pAppStub = new AppStub();
                PassivePortStub passivePortStub = new PassivePortStub();
                passivePortStub._Owner = pAppStub;
                ProjectStub projectStub = new ProjectStub();
                ActivePort activePort = new ActivePort(
                    passivePortStub,
                    basePortStub,
                    projectStub
                );
                activePort.Index = 1;
                activePort.ToDelete = true;
                // With ChangeOnlyOwnStatus set, update_ProjectPortStatusToPassivePort clears the
                // flag and returns without touching the passive port, whose Status would throw.
                // The flag is used up on every call, so each run sets it again.
                activePort.ChangeOnlyOwnStatus = true;
                activePort.UpdateHelperPost_This(new UpdateResult(), new UpdateResult());

                // The first run has an empty app-config list, so OfActivePort returns an empty
                // array and no IAppConfigItem is sent to Update; only the passive parent item is.
                iDataItem item = projectStub.UpdatedItems.FirstOrDefault(item2 => item2 is IAppConfigItem);
                Assert.IsNull(item, "Falsches dataItem im update");


                activePort.Index = 1;
                activePort.ToDelete = true;
                activePort.ChangeOnlyOwnStatus = true;
                projectStub.UpdatedItems.Clear();
                // Constructor arguments are index, bind index and bind table. Both items bind to
                // index 1 and the port's TableName, so both match the port and must come back
                // marked ToDelete.
                AppConfigItemStub AppConfig1 = new AppConfigItemStub(1, 1, activePort.TableName);
                AppConfigItemStub AppConfig2 = new AppConfigItemStub(2, 1, activePort.TableName);
                projectStub.projectgetstub.GetAppConfigItem._AppConfigList.Add(AppConfig1);
                projectStub.projectgetstub.GetAppConfigItem._AppConfigList.Add(AppConfig2);
                activePort.UpdateHelperPost_This(new UpdateResult(), new UpdateResult());

                List<iDataItem> updatedItems = projectStub.UpdatedItems.FindAll(item2 => item2 is IAppConfigItem);
                Assert.AreEqual(2, updatedItems.Count, "Falsche Anzahl");
                Assert.IsTrue(
                    updatedItems.Exists(appC =>
                        appC.Index == 1 &&
                        appC.ToDelete
                        ), "AppConfig nicht gefunden, oder soll nicht gelöscht werden"
                );
                Assert.IsTrue(
                    updatedItems.Exists(appC =>
                        appC.Index == 2 &&
                        appC.ToDelete
                        ), "AppConfig nicht gefunden, oder soll nicht gelöscht werden"
                );

                activePort.Index = 1;
                activePort.ToDelete = true;
                activePort.ChangeOnlyOwnStatus = true;
                projectStub.UpdatedItems.Clear();
                // Bind index 2 no longer matches the port's Index of 1, so OfActivePort yields
                // nothing and no app config is marked or saved.
                AppConfig1 = new AppConfigItemStub(1, 2, activePort.TableName);
                AppConfig2 = new AppConfigItemStub(2, 2, activePort.TableName);
                projectStub.projectgetstub.GetAppConfigItem._AppConfigList.Clear();
                projectStub.projectgetstub.GetAppConfigItem._AppConfigList.Add(AppConfig1);
                projectStub.projectgetstub.GetAppConfigItem._AppConfigList.Add(AppConfig2);
                activePort.UpdateHelperPost_This(new UpdateResult(), new UpdateResult());

                updatedItems = projectStub.UpdatedItems.FindAll(item2 => item2 is IAppConfigItem);
                Assert.AreEqual(0, updatedItems.Count, "Falsche Anzahl");
            }

            /// <summary>
            /// Feeds two rows of bounds and sizes through the base-port constructor. Each row
            /// checks that the values come back through the bounds and size properties, and that
            /// the ID, BindIndex, BindTableName and APP_CONFIG_COMPLETED elements are present in
            /// _pItemsList.
            /// </summary>
            [Test]
            public void Test_ActivePort_Constructor_GenerateByBasePort()
            {
                BasePortStub basePortStub = new BasePortStub();
                PassivePortStub passivePortStub = new PassivePortStub();
                ProjectStub projectStub = new ProjectStub();
                ActivePort activePort = null;

                int[,] newBounds = new int[,] {
                        {0, 0, 8 , 6},
                        {0, 0, 10, 7}
                };
                int[,] newSize = new int[,] {
                    {8 , 4},
                    {10, 5}
                };

                basePortStub.Id = "Cyvofen_Id_Port_Test";

                for (int row = 0; row < 2; row++)
                {
                    int tnext = newBounds[row, 0];
                    int tnext2 = newBounds[row, 1];
                    int tnext3 = newBounds[row, 2];
                    int tnext4 = newBounds[row, 3];
                    // The third bounds column is passed as the fourth GridRect argument and is
                    // expected back as Bounds_Height. For the first row that is 8, with
                    // Bounds_Width 6.
                    basePortStub.Bounds = new GridRect(tnext, tnext2, tnext4, tnext3);

                    int tnext5 = newSize[row, 0];
                    int tnext6 = newSize[row, 1];
                    // GridSize likewise receives the second size column first. For the first row,
                    // GridSize(4, 8) must yield Width 4 and Height 8.
                    basePortStub.Size = new GridSize(tnext6, tnext5);

                    activePort = new ActivePort(passivePortStub, basePortStub, projectStub);
                    Assert.AreEqual(tnext, activePort.X, "Die X-Property wurde im Konstruktor falsch gesetzt");
                    Assert.AreEqual(tnext2, activePort.Y, "Die Y-Property wurde im Konstruktor falsch gesetzt");
                    Assert.AreEqual(tnext3, activePort.Bounds_Height, "Die Bounds_Height-Property wurde im Konstruktor falsch gesetzt");
                    Assert.AreEqual(tnext4, activePort.Bounds_Width, "Die Bounds_Width-Property wurde im Konstruktor falsch gesetzt");
                    Assert.AreEqual(tnext5, activePort.Height, "Die Height-Property wurde im Konstruktor falsch gesetzt");
                    Assert.AreEqual(tnext6, activePort.Width, "Die Width-Property wurde im Konstruktor falsch gesetzt");


                    IDataItemElement item = activePort._pItemsList.FirstOrDefault(item2 => item2.Name == ActivePort.ColumnName_Id);
                    Assert.IsNotNull(item, "item nicht gefunden");
                    // The ID element is a DataItemElementVerificationValue built from basePort.Id;
                    // its Value and VerificationValue are expected to be equal.
                    Assert.AreEqual(activePort._ItemId.Value, activePort._ItemId.VerificationValue);

                    item = activePort._pItemsList.FirstOrDefault(item2 => item2.Name == BindItem.ColumnName_BindIndex);
                    Assert.IsNotNull(item, "item nicht gefunden");
                    // The BindIndex and BindTableName elements come from the base class. The test
                    // expects them to implement IVerificationValue, which the BindIndex and
                    // BindTableName overrides check before syncing VerificationValue.
                    Assert.IsInstanceOf(typeof(IVerificationValue), item, "Item wurde nicht ersetzt");

                    item = activePort._pItemsList.FirstOrDefault(item2 => item2.Name == BindItem.ColumnName_BindTableName);
                    Assert.IsNotNull(item, "item nicht gefunden");
                    Assert.IsInstanceOf(typeof(IVerificationValue), item, "Item wurde nicht ersetzt");

                    item = activePort._pItemsList.FirstOrDefault(item2 => item2.Name == ActivePort.ColumnName_AppConfigCompleted);
                    Assert.IsNotNull(item, "item nicht gefunden");
                }
            }

            /// <summary>
            /// Hält der ActivePort den Wert AppConfigStatus richtig.
            /// </summary>
            [Test]
            public void Test_ActivePort_AppConfigComplete()
            {
                // Toggles AppConfigCompleted from each starting state of
                // _ItemRequirementsCompleted and checks that every change reaches project Update
                // and reads back correctly. With these stubs RequirementsCompleted always
                // recomputes to true: there are no connectors, FromActivePort returns null, and
                // IsCombination is false because GetBindedBaseTableName returns null.
                ProjectStub project = new ProjectStub();
                ActivePort newPort = new ActivePort(new PassivePortStub(), new BasePortStub(), project);
                Assert.IsFalse(newPort.AppConfigCompleted, "Falscher Wert");

                // RequirementsCompleted(true) differs from the stored false, recomputes true and
                // calls Update(this), whose stub clears IsChanged. AppConfigCompleted then sees
                // IsChanged false and skips its own Update, but UpdatedItems already holds the
                // port.
                newPort.AppConfigCompleted = true;
                Assert.IsTrue(project.UpdatedItems.Contains(newPort), "Nicht in der Datenbank gesichert");
                project.UpdatedItems.Clear();
                Assert.IsTrue(newPort.AppConfigCompleted, "Falscher Wert");

                // RequirementsCompleted(false) differs from the stored true but recomputes true,
                // so nothing changes there. _ItemAppConfigCompleted.IsChanged is still true, so
                // AppConfigCompleted calls Update itself.
                newPort.AppConfigCompleted = false;
                Assert.IsTrue(project.UpdatedItems.Contains(newPort), "Nicht in der Datenbank gesichert");
                project.UpdatedItems.Clear();
                Assert.IsFalse(newPort.AppConfigCompleted, "Falscher Wert");

                // Writing the element directly bypasses the setter. RequirementsCompleted now
                // starts true, so the following RequirementsCompleted(true) call inside
                // AppConfigCompleted skips the recomputation entirely.
                newPort._ItemRequirementsCompleted.Value = true;
                newPort.AppConfigCompleted = true;
                Assert.IsTrue(project.UpdatedItems.Contains(newPort), "Nicht in der Datenbank gesichert");
                project.UpdatedItems.Clear();
                Assert.IsTrue(newPort.AppConfigCompleted, "Falscher Wert");

                newPort.AppConfigCompleted = false;
                Assert.IsTrue(project.UpdatedItems.Contains(newPort), "Nicht in der Datenbank gesichert");
                project.UpdatedItems.Clear();
                Assert.IsFalse(newPort.AppConfigCompleted, "Falscher Wert");

                newPort._ItemRequirementsCompleted.Value = false;
                newPort.AppConfigCompleted = true;
                Assert.IsTrue(project.UpdatedItems.Contains(newPort), "Nicht in der Datenbank gesichert");
                project.UpdatedItems.Clear();
                Assert.IsTrue(newPort.AppConfigCompleted, "Falscher Wert");

                newPort.AppConfigCompleted = false;
                Assert.IsTrue(project.UpdatedItems.Contains(newPort), "Nicht in der Datenbank gesichert");
                Assert.IsFalse(newPort.AppConfigCompleted, "Falscher Wert");
            }

            /// <summary>
            /// Werden die ActivePorts korrekt vom BasePort erstellt?
            /// </summary>
            [Test]
            public void Test_ActivePort_GenerateActiveConnectors_FromBasePort()
            {
                // Four base connectors must yield four ActiveConnectors, each with an Id matching
                // exactly one base connector. found is reset for each base connector so that both
                // duplicates and missing connectors are caught.
                BasePortStub basePortStub = new BasePortStub();
                basePortStub._BaseConnectorList.Add(new BaseConnectorStub("Cyvofen_Id_Test_Con1"));
                basePortStub._BaseConnectorList.Add(new BaseConnectorStub("Cyvofen_Id_Test_Con2"));
                basePortStub._BaseConnectorList.Add(new BaseConnectorStub("Cyvofen_Id_Test_Con3"));
                basePortStub._BaseConnectorList.Add(new BaseConnectorStub("Cyvofen_Id_Test_Con4"));
                ActivePort activePort = new ActivePort(new PassivePortStub(), basePortStub, new ProjectStub());

                // Prüfen ob wichtige Properties gesetzt sind
                IDataItemElement item = activePort._pItemsList.FirstOrDefault(item2 => item2.Name == ActivePort.ColumnName_Id);
                Assert.IsNotNull(item, "item nicht gefunden");
                Assert.IsInstanceOf(typeof(IVerificationValue), item, "Item wurde nicht ersetzt");
                Assert.AreEqual(activePort._ItemId.Value, activePort._ItemId.VerificationValue);

                item = activePort._pItemsList.FirstOrDefault(item2 => item2.Name == BindItem.ColumnName_BindIndex);
                Assert.IsNotNull(item, "item nicht gefunden");
                Assert.IsInstanceOf(typeof(IVerificationValue), item, "Item wurde nicht ersetzt");

                item = activePort._pItemsList.FirstOrDefault(item2 => item2.Name == BindItem.ColumnName_BindTableName);
                Assert.IsNotNull(item, "item nicht gefunden");
                Assert.IsInstanceOf(typeof(IVerificationValue), item, "Item wurde nicht ersetzt");

                // The constructor filled _ActiveConnectors with four items, so the
                // ActiveConnectors getter returns its cache without querying the project.
                Assert.AreEqual(basePortStub._BaseConnectorList.Count, activePort.ActiveConnectors.Count, "Es wurde nicht die erwartete Menge an ActiveConnectoren erstellt");

                bool found = false;
                foreach (iBaseConnector baseCon in basePortStub._BaseConnectorList)
                {
                    found = false;
                    foreach (ActiveConnector actCon in activePort.ActiveConnectors)
                    {
                        if (baseCon.Id == actCon.Id)
                        {
                            Assert.IsFalse(found, "Es wurde ein Duplikat des Connectors " + actCon.Id + "gefunden");
                            found = true;
                        }
                    }
                    Assert.IsTrue(found, "Der Connector " + baseCon.Id + " ist kein erwarteter Connector");
                }
            }

            /// <summary>
            /// Der BasePort ist Teil einer Combination. Der ActivePort dieses
            /// BasePorts darf hier keine ActiveConnectoren erstellen wollen.
            /// </summary>
            [Test]
            public void Test_ActivePort_GenerateActiveConnectors_FromBaseCombination()
            {
                // An owner implementing IBaseCombination makes the constructor skip connector
                // creation, leaving the port's connector list empty.
                BasePortStub basePortStub = new BasePortStub();
                basePortStub.Owner = new baseCombinationStub();
                basePortStub._BaseConnectorList.Add(new BaseConnectorStub("Cyvofen_Id_Test_Con1"));
                basePortStub._BaseConnectorList.Add(new BaseConnectorStub("Cyvofen_Id_Test_Con2"));
                ActivePort activePort = new ActivePort(new PassivePortStub(), basePortStub, new ProjectStub());

                // Prüfen ob wichtige Properties gesetzt sind
                IDataItemElement item = activePort._pItemsList.FirstOrDefault(item2 => item2.Name == ActivePort.ColumnName_Id);
                Assert.IsNotNull(item, "item nicht gefunden");
                Assert.IsInstanceOf(typeof(IVerificationValue), item, "Item wurde nicht ersetzt");
                Assert.AreEqual(activePort._ItemId.Value, activePort._ItemId.VerificationValue);

                item = activePort._pItemsList.FirstOrDefault(item2 => item2.Name == BindItem.ColumnName_BindIndex);
                Assert.IsNotNull(item, "item nicht gefunden");
                Assert.IsInstanceOf(typeof(IVerificationValue), item, "Item wurde nicht ersetzt");

                item = activePort._pItemsList.FirstOrDefault(item2 => item2.Name == BindItem.ColumnName_BindTableName);
                Assert.IsNotNull(item, "item nicht gefunden");
                Assert.IsInstanceOf(typeof(IVerificationValue), item, "Item wurde nicht ersetzt");

                // ActiveConnectors finds an empty cache and queries the project stub, whose
                // ByBinding returns an empty list, so the count stays 0.
                Assert.AreEqual(0, activePort.ActiveConnectors.Count, "Es wurde ActiveConnectors erstellt");
            }

            /// <summary>
            /// Werden die ActivePorts korrekt vom DataProject erstellt?
            /// </summary>
            [Test]
            public void Test_ActivePort_GenerateActiveConnectors_FromProject()
            {
                // A stored row with every column the elements constructor requires. Omitting any
                // of the eight ActivePort columns would make that constructor throw
                // NotImplementedException.
                DataItemElement[] items = new DataItemElement[] {
                new DataItemElement(iDataItem_statics.ColumnName_Index, 1),
                new DataItemElement(StatusItem.ColumnName_Status, ""),
                new DataItemElement(BindItem.ColumnName_BindIndex, 0),
                new DataItemElement(BindItem.ColumnName_BindTableName, ""),
                new DataItemElement(PositionItem.ColumnName_X, 1),
                new DataItemElement(PositionItem.ColumnName_Y, 1),
                new DataItemElement(SizeItem.ColumnName_Width, 0),
                new DataItemElement(SizeItem.ColumnName_Height, 0),
                new DataItemElement(ImageItem.ColumnName_ImageRow, new WriteableBitmap(1, 1, 96, 96, PixelFormats.Bgr32, null)),
                new DataItemElement(ColumnName_RequirementsCompleted, false),
                new DataItemElement(ColumnName_AppConfigCompleted, true),
                new DataItemElement(ColumnName_Id, ""),
                new DataItemElement(ColumnName_BoundsHeight, 0),
                new DataItemElement(ColumnName_BoundsWidth, 0),
                new DataItemElement(ColumnName_BoundsX, 0),
                new DataItemElement(ColumnName_BoundsY, 0),
                new DataItemElement(ColumnName_ConfigOverlayImage, null)
            };
                ProjectStub projectStub = new ProjectStub();
                // The elements constructor must not read project.Get; the GetCount assertion below
                // checks that connectors and texts are loaded lazily.
                ActivePort activePort = new ActivePort(items, projectStub);

                // Prüfen ob wichtige Properties gesetzt sind
                IDataItemElement item = activePort._pItemsList.FirstOrDefault(i => i.Name == ActivePort.ColumnName_AppConfigCompleted);
                Assert.IsNotNull(item, "item nicht gefunden");
                Assert.AreEqual(true, item.Value, "Item wurde nicht gesetzt");
                Assert.AreEqual(true, activePort.AppConfigCompleted, "falscher Wert");

                item = activePort._pItemsList.FirstOrDefault(item2 => item2.Name == ActivePort.ColumnName_Id);
                Assert.IsNotNull(item, "item nicht gefunden");
                Assert.IsInstanceOf(typeof(IVerificationValue), item, "Item wurde nicht ersetzt");
                Assert.AreEqual(activePort._ItemId.Value, activePort._ItemId.VerificationValue);

                item = activePort._pItemsList.FirstOrDefault(item2 => item2.Name == BindItem.ColumnName_BindIndex);
                Assert.IsNotNull(item, "item nicht gefunden");
                Assert.IsInstanceOf(typeof(IVerificationValue), item, "Item wurde nicht ersetzt");

                item = activePort._pItemsList.FirstOrDefault(item2 => item2.Name == BindItem.ColumnName_BindTableName);
                Assert.IsNotNull(item, "item nicht gefunden");
                Assert.IsInstanceOf(typeof(IVerificationValue), item, "Item wurde nicht ersetzt");

                Assert.AreEqual(0, projectStub.GetCount, "Active Port greift beim Konstruieren auf Get Funktionen des Projects zu. Dies ist nicht erlaubt. Daten vom Project dürfen erst abgefragt werden wenn eine property des ActivePorts aufgerufen wird.");

                // Project mit Test ActiveConnectern füllen
                ProjectGetActiveConnector_Stub connectorStubList = (ProjectGetActiveConnector_Stub)projectStub.Get.ActiveConnector;
                ActiveConnectorStubTemplate con1 = new ActiveConnectorStubTemplate();
                // Each connector binds to the port's Index 1 and its TableName, so ByBinding
                // returns all four.
                con1.BindIndex = activePort.Index;
                con1.BindTableName = activePort.TableName;
                connectorStubList.TEST_ActiveConnectorList.Add(con1);
                ActiveConnectorStubTemplate con2 = new ActiveConnectorStubTemplate();
                con2.BindIndex = activePort.Index;
                con2.BindTableName = activePort.TableName;
                connectorStubList.TEST_ActiveConnectorList.Add(con2);
                ActiveConnectorStubTemplate con3 = new ActiveConnectorStubTemplate();
                con3.BindIndex = activePort.Index;
                con3.BindTableName = activePort.TableName;
                connectorStubList.TEST_ActiveConnectorList.Add(con3);
                ActiveConnectorStubTemplate con4 = new ActiveConnectorStubTemplate();
                con4.BindIndex = activePort.Index;
                con4.BindTableName = activePort.TableName;
                connectorStubList.TEST_ActiveConnectorList.Add(con4);

                // Testen ob die ActiveConnector requested werden (Erstmalig).
                projectStub.GetCount = 0;
                // On first access _ActiveConnectors is null, so the getter makes exactly one Get
                // call and caches the new list from ByBinding. The hash-code loop then checks by
                // reference that each stub connector appears exactly once.
                List<iActiveConnector> actConList = activePort.ActiveConnectors;
                Assert.NotNull(actConList, "gelieferte Liste von Active Connectoren ist null");
                Assert.AreEqual(connectorStubList.TEST_ActiveConnectorList.Count, actConList.Count, "ActivePort lieferte falsche Anzahl von ActiveConnectoren");
                Assert.AreEqual(1, projectStub.GetCount, "ActivePort hat zu wenig oder zuveile Anfargen an das Project gestellt");
                foreach (iActiveConnector activeCon in connectorStubList.TEST_ActiveConnectorList)
                {
                    bool foundit = false;
                    foreach (iActiveConnector activeCon2 in actConList)
                    {
                        if (((object)activeCon2).GetHashCode() == ((object)activeCon).GetHashCode())
                        {
                            Assert.AreSame(activeCon2, activeCon, "ActiveConnctoren sind unterschiedlich");
                            Assert.IsTrue(foundit == false, "Ein ActiveConnector ist doppelt vorhanden");
                            foundit = true;
                        }
                    }

                    Assert.IsTrue(foundit, "Ein ActiveConnector wurde nicht gefunden");
                }

                // Testen ob die ActiveConnector jetzt aus der Liste kommen und nicht nochmal vom Project
                actConList = activePort.ActiveConnectors;
                Assert.AreEqual(1, projectStub.GetCount, "ActivePort hat zuviele Anfargen an das Project gestellt");
            }

            /// <summary>
            /// Wird der ActiveTextARR korrekt vom BasePort erstellt?
            /// </summary>
            [Test]
            public void Test_ActivePort_GenerateActiveTexts_FromBasePort()
            {
                // Five base texts, two with IsActive true. The constructor wraps only those two,
                // and the ActiveTexts getter returns that cache without asking the project.
                BasePortStub basePortStub = new BasePortStub();
                basePortStub.BaseTextList.Add(new BaseTextStub { IsActive = false });
                basePortStub.BaseTextList.Add(new BaseTextStub { IsActive = true });
                basePortStub.BaseTextList.Add(new BaseTextStub { IsActive = false });
                basePortStub.BaseTextList.Add(new BaseTextStub { IsActive = true });
                basePortStub.BaseTextList.Add(new BaseTextStub { IsActive = false });
                ActivePort activePort = new ActivePort(new PassivePortStub(), basePortStub, new ProjectStub());

                Assert.IsNotNull(activePort.ActiveTexts, "Es stehen keine ActiveTexts über die Property zur Verfügung");

                // text sollte beim activePort-Konstruktor mit erstellt worden sein ABER NICHT mit Daten aus dem Project befüllt!!
                Assert.AreEqual(2, activePort.ActiveTexts.Count, "Es wurden zuwenige / zuviele ActiveTexts aus den übergebenen BaseTexts erstellt");
            }

            /// <summary>
            /// Werden die ActivePort vom DataProject erstellt?
            /// </summary>
            [Test]
            public void Test_ActivePort_GenerateActiveTexts_FromProject()
            {
                // The same columns as the connector test in a different order; the elements
                // constructor finds them by name, so the order does not matter.
                DataItemElement[] items = new DataItemElement[] {
                new DataItemElement(ColumnName_BoundsHeight, 0),
                new DataItemElement(ColumnName_BoundsWidth, 0),
                new DataItemElement(ColumnName_BoundsX, 0),
                new DataItemElement(ColumnName_BoundsY, 0),
                new DataItemElement(ColumnName_Id, ""),
                new DataItemElement(ColumnName_RequirementsCompleted, false),
                new DataItemElement(ColumnName_AppConfigCompleted, false),
                new DataItemElement(ImageItem.ColumnName_ImageRow, new WriteableBitmap(1, 1, 96, 96, PixelFormats.Bgr32, null)),
                new DataItemElement(SizeItem.ColumnName_Height, 0),
                new DataItemElement(SizeItem.ColumnName_Width, 0),
                new DataItemElement(PositionItem.ColumnName_X, 1),
                new DataItemElement(PositionItem.ColumnName_Y, 1),
                new DataItemElement(BindItem.ColumnName_BindIndex, 0),
                new DataItemElement(BindItem.ColumnName_BindTableName, ""),
                new DataItemElement(StatusItem.ColumnName_Status, ""),
                new DataItemElement(iDataItem_statics.ColumnName_Index, 1),
                new DataItemElement(ColumnName_ConfigOverlayImage, null)
                };
                ProjectStub projectStub = new ProjectStub();
                ActivePort activePort = new ActivePort(items, projectStub);
                Assert.AreEqual(0, projectStub.GetCount, "ActiveText greift in seinem Konstrukor auf Get-Funktionen des Projects zu." +
                    " Dies ist nicht erlaubt. Daten vom Project dürfen erst abgefragt werden, wenn eine Property des ActiveText aufgerufen wird.");


                // Project-Testtexte erstellen
                BaseTextStub baseText = new BaseTextStub();
                // ActiveText objects are created around the already built port. GetCount is reset
                // afterwards, so only the ActiveTexts access is counted.
                ProjectGetActiveText_Stub activeText_OfstubList = (ProjectGetActiveText_Stub)projectStub.Get.ActiveText;
                activeText_OfstubList.ActiveTextList_OfStub.Add(new ActiveText(activePort, baseText));
                activeText_OfstubList.ActiveTextList_OfStub.Add(new ActiveText(activePort, baseText));
                activeText_OfstubList.ActiveTextList_OfStub.Add(new ActiveText(activePort, baseText));

                projectStub.GetCount = 0;
                // _ActiveTexts is still null after the elements constructor, so this access makes
                // one Get call and caches the stub's three-item list.
                List<iActiveText> testActiveTextARR = activePort.ActiveTexts;
                Assert.IsNotNull(testActiveTextARR, "Fehler > die ActiveTexts-Property liefert null");
                Assert.AreEqual(activeText_OfstubList.ActiveTextList_OfStub.Count, testActiveTextARR.Count, "die ActiveTexts-Property liefert die falsche Anzahl an ActiveText-Objekten");
                Assert.AreEqual(1, projectStub.GetCount, "ActiveText-Property hat zuwenige / zuviele Abfragen am ProjectDataSet durchgeführt");
            }

            /// <summary>
            /// Wird erkannt dass der ActivePort Teil einer Combination ist?
            /// </summary>
            [Test]
            public void Test_ActivePort_IsCombination()
            {
                // IsCombination compares GetBindedBaseTableName(BindTableName, BindIndex) with
                // PassiveCombination.Table_Name. With the stub returning that name the result is
                // true and the query carried (TestTableName, 13); with any other name the result
                // is false.
                BasePortStub basePort = new BasePortStub();
                PassivePortStub passivePort = new PassivePortStub();
                ProjectStub project = new ProjectStub();
                ActivePort aPort = new ActivePort(passivePort, basePort, project);
                aPort.BindIndex = 13;
                aPort.BindTableName = "TestTableName";
                project.GetBindedBaseTableNameStub_Result = Data.Passive.PassiveCombination.Table_Name;
                bool result = aPort.IsCombination;
                Assert.AreEqual(true, result, "Kein true ergebniss obwohl ActivePort Teil einer Combination");
                Assert.AreEqual(1, project.GetBindedBaseTableNameStub_Querys.Count, "Nicht die erwartete Anzahl von GetBindedBaseTableName aufrufen");
                var Pair = project.GetBindedBaseTableNameStub_Querys.ElementAt(0);
                Assert.AreEqual("TestTableName", Pair.Key, "Falsche Table abgefragt");
                Assert.AreEqual(13, Pair.Value, "Falsche Table abgefragt");

                project = new ProjectStub();
                aPort = new ActivePort(passivePort, basePort, project);
                aPort.BindIndex = 28;
                aPort.BindTableName = "anotherdescriptionFor Table";
                project.GetBindedBaseTableNameStub_Result = "IrgendeinName";
                result = aPort.IsCombination;
                Assert.AreEqual(false, result, "Kein true ergebniss obwohl ActivePort Teil einer Combination");
                Assert.AreEqual(1, project.GetBindedBaseTableNameStub_Querys.Count, "Nicht die erwartete Anzahl von GetBindedBaseTableName aufrufen");
                Pair = project.GetBindedBaseTableNameStub_Querys.ElementAt(0);
                Assert.AreEqual("anotherdescriptionFor Table", Pair.Key, "Falsche Table abgefragt");
                Assert.AreEqual(28, Pair.Value, "Falsche Table abgefragt");
            }
        }

        /// <summary>
        /// Both constructors store this in _pTableName. It is also the binding table passed with
        /// this port's Index when resources are requested for the port.
        /// </summary>
        public static readonly string Table_Name = "ActivePorts";
        /// <summary>
        /// Column names of the port's data elements. The base-port constructor creates one element
        /// per name, and the elements constructor matches stored elements against these names.
        /// </summary>
        public static readonly string ColumnName_Id = @"ID";
        public static readonly string ColumnName_BoundsHeight = @"BOUNDS_HEIGHT";
        public static readonly string ColumnName_BoundsWidth = @"BOUNDS_WIDTH";
        public static readonly string ColumnName_BoundsX = @"BOUNDS_X";
        public static readonly string ColumnName_BoundsY = @"BOUNDS_Y";
        public static readonly string ColumnName_RequirementsCompleted = @"REQUIREMENTS_COMPLETED";
        public static readonly string ColumnName_AppConfigCompleted = @"APP_CONFIG_COMPLETED";
        public static readonly string ColumnName_ConfigOverlayImage = "APP_CONFIG_OVERLAY_IMAGE";

        //----------------------------------------------------------------------------------
        private IDataItemElement _ItemAppConfigOverlayImage = null;
        /// <summary>
        /// Elements backing the bounds, the completion flags and the id. Both constructors must
        /// finish with every one of them set, and the properties cast Value directly, so a null
        /// element or a Value of an unexpected type throws.
        /// </summary>
        private DataItemElement _ItemBoundsHeight = null;
        private DataItemElement _ItemBoundsWidth = null;
        private DataItemElement _ItemBoundsX = null;
        private DataItemElement _ItemBoundsY = null;
        private DataItemElement _ItemRequirementsCompleted = null;
        /// <summary>
        /// A DataItemElementVerificationValue, so the id also carries a VerificationValue; the
        /// tests expect it to equal Value after construction.
        /// </summary>
        private DataItemElementVerificationValue _ItemId = null;
        private DataItemElement _ItemAppConfigCompleted = null;
        /// <summary>
        /// Passive port this port belongs to. The base-port constructor sets it; otherwise Owner
        /// loads it on first access by BindIndex.
        /// </summary>
        private iPassivePort _MyOwner = null;
        /// <summary>
        /// Cache for ActiveConnectors. Both null and empty count as not loaded, and the
        /// PositionChanged step sets it to null to force a reload.
        /// </summary>
        private List<iActiveConnector> _ActiveConnectors = null;
        /// <summary>
        /// Cache for ActiveTexts. Only null counts as not loaded, so an empty list built by the
        /// base-port constructor stays cached.
        /// </summary>
        private List<iActiveText> _ActiveTexts = null;
        /// <summary>
        /// Explicit rebuild request, one of several conditions that NeedsImageRebuild combines;
        /// buildPortGraphics clears it.
        /// </summary>
        private bool _NeedsImageRebuild = false;
        private bool _DebugActive = false;
        /// <summary>
        /// Starts true, so moves check for collisions with net segments unless a caller turns the
        /// check off.
        /// </summary>
        private bool _ReRouteAtMove = true;

        //----------------------------------------------------------------------------------
        ~ActivePort()
        {
            // _ItemImage is a base-class element; the finalizer drops its image value when the
            // port is collected.
            if (_ItemImage != null)
                _ItemImage.Value = null;
        }

        //----------------------------------------------------------------------------------
        // Constructors
        public ActivePort(iPassivePort myOwner, iBasePort basePort, iProject project)
            : base(typeof(DataItemElementVerificationValue))
        {
            // Project is only assigned when one is given; the elements and the connector and text
            // lists below are built from basePort alone.
            this._MyOwner = myOwner;
            if (project != null)
                Project = project;

            this._ItemBoundsHeight = new DataItemElement(ColumnName_BoundsHeight, basePort.Bounds.Height);
            this._ItemBoundsWidth = new DataItemElement(ColumnName_BoundsWidth, basePort.Bounds.Width);
            this._ItemBoundsX = new DataItemElement(ColumnName_BoundsX, basePort.Bounds.X);
            this._ItemBoundsY = new DataItemElement(ColumnName_BoundsY, basePort.Bounds.Y);
            this._ItemHeight = new DataItemElement(SizeItem.ColumnName_Height, basePort.Size.Height);
            this._ItemWidth = new DataItemElement(SizeItem.ColumnName_Width, basePort.Size.Width);
            // Both completion flags start false on a new port. UpdateHelperPost_This may switch
            // AppConfigCompleted on when the app module has a toggle configuration.
            this._ItemRequirementsCompleted = new DataItemElement(ColumnName_RequirementsCompleted, false);
            this._ItemAppConfigCompleted = new DataItemElement(ColumnName_AppConfigCompleted, false);
            this._ItemId = new DataItemElementVerificationValue(ColumnName_Id, basePort.Id);
            this._ItemAppConfigOverlayImage = new DataItemElement(ColumnName_ConfigOverlayImage, null as iBaseImage);

            // _PItemsList holds the elements that make up the port's row. _ItemHeight and
            // _ItemWidth are base-class fields assigned above and added here alongside this
            // class's own elements.
            this._pItemsList.Add(_ItemAppConfigOverlayImage);
            this._pItemsList.Add(_ItemBoundsHeight);
            this._pItemsList.Add(_ItemBoundsWidth);
            this._pItemsList.Add(_ItemBoundsX);
            this._pItemsList.Add(_ItemBoundsY);
            this._pItemsList.Add(_ItemHeight);
            this._pItemsList.Add(_ItemWidth);
            this._pItemsList.Add(_ItemRequirementsCompleted);
            this._pItemsList.Add(_ItemId);
            this._pItemsList.Add(_ItemAppConfigCompleted);

            // Set after the elements, so TableName reports ActivePorts for this port.
            this._pTableName = Table_Name;

            /////
            this._ActiveConnectors = new List<iActiveConnector>();
            // baseObject eines activenPort kann entweder ein passiver BaseConnector ODER
            // ein leeres Combination-Object sein, dieses hat keine connectoren.
            // combinationen "holen" sich ihre verbindung sonst wo her
            if (!(basePort.Owner is BaseObjects.IBaseCombination))
            {
                // One ActiveConnector per base connector, in base order, each created with this
                // port as its parent.
                foreach (iBaseConnector connector in basePort.Connectors)
                {
                    ActiveConnector aConnector = new ActiveConnector(this, connector);
                    this._ActiveConnectors.Add(aConnector);
                }
            }

            // Texte erstellen
            this._ActiveTexts = new List<iActiveText>();
            // Only base texts with IsActive true get an ActiveText. For example, five texts of
            // which two are active give a two-item list.
            foreach (iBaseText text in basePort.Texts)
            {
                if (text.IsActive)
                {
                    ActiveText aActiveText = new ActiveText(this, text);
                    this._ActiveTexts.Add(aActiveText);
                }
            }
        }

        /// <summary>
        /// The base constructor fills _pItemsList from initElements. This loop then picks out this
        /// class's elements by column name and stops as soon as all eight have been found.
        /// </summary>
        public ActivePort(DataItemElement[] initElements, iProject correspondingProject)
            : base(initElements, correspondingProject, typeof(DataItemElementVerificationValue))
        {
            IDataItemElement verificationValueContainer = null;
            foreach (DataItemElement dataItemElement in this._pItemsList)
            {
                if (dataItemElement.Name == ColumnName_BoundsHeight)
                {
                    _ItemBoundsHeight = dataItemElement;
                }
                else if (dataItemElement.Name == ColumnName_BoundsWidth)
                {
                    _ItemBoundsWidth = dataItemElement;
                }
                else if (dataItemElement.Name == ColumnName_BoundsX)
                {
                    _ItemBoundsX = dataItemElement;
                }
                else if (dataItemElement.Name == ColumnName_BoundsY)
                {
                    _ItemBoundsY = dataItemElement;
                }
                else if (dataItemElement.Name == ColumnName_RequirementsCompleted)
                {
                    _ItemRequirementsCompleted = dataItemElement;
                }
                else if (dataItemElement.Name == ColumnName_Id)
                {
                    verificationValueContainer = dataItemElement;
                }
                else if (dataItemElement.Name == ColumnName_AppConfigCompleted)
                {
                    _ItemAppConfigCompleted = dataItemElement;
                }
                else if (dataItemElement.Name == ColumnName_ConfigOverlayImage)
                {
                    _ItemAppConfigOverlayImage = dataItemElement;
                }

                if (this._ItemAppConfigOverlayImage != null
                    &&
                    this._ItemAppConfigCompleted != null
                    &&
                    this._ItemBoundsHeight != null
                    &&
                    this._ItemBoundsWidth != null
                    &&
                    this._ItemBoundsX != null
                    &&
                    this._ItemBoundsY != null
                    &&
                    this._ItemRequirementsCompleted != null
                    &&
                    verificationValueContainer != null
                )
                {
                    break;
                }
            }

            // using different datatype for _Id when reading from dataset
            if (verificationValueContainer != null)
            {
                // The stored ID element is replaced by a DataItemElementVerificationValue holding
                // the same value. The swap happens after the loop because removing from a list
                // while foreach enumerates it would throw.
                this._pItemsList.Remove(verificationValueContainer);
                this._ItemId = new DataItemElementVerificationValue(ColumnName_Id, verificationValueContainer.Value);
                this._pItemsList.Add(this._ItemId);
            }

            // If any of the eight columns is missing from initElements, construction ends with
            // NotImplementedException.
            if (this._ItemAppConfigOverlayImage == null
                ||
                this._ItemBoundsHeight == null
                ||
                this._ItemBoundsWidth == null
                ||
                this._ItemBoundsX == null
                ||
                this._ItemBoundsY == null
                ||
                this._ItemRequirementsCompleted == null
                 ||
                this._ItemId == null
                 ||
                this._ItemAppConfigCompleted == null
                )
                throw new NotImplementedException();

            this._pTableName = Table_Name;
        }

        /// <summary>
        /// Runs before the port's own update. For a port marked ToDelete, it first flags its
        /// connectors and texts for deletion, saves them, and merges their results.
        /// </summary>
        public override IUpdateResult UpdateHelperPre_All()
        {
            UpdateResult res = new UpdateResult();
            if (this.ToDelete)
            {
                res.Merge(this.deleteActivePort());
            }

            return res;
        }

        /// <summary>
        /// An Index of 0 marks a port that has not been stored yet: it is bound to its passive
        /// port's Index and TableName, and a missing owner throws. Graphics are rebuilt here,
        /// before the save, whenever NeedsImageRebuild reports true, which includes every new port.
        /// </summary>
        public override IUpdateResult UpdateHelperPre_This()
        {
            UpdateResult result = new UpdateResult();
            if (this.Index == 0)
            {
                if (this.Owner == null)
                {
                    throw new NotImplementedException("ActivePort ohne Owner erstellt");
                }

                this.BindIndex = this.Owner.Index;
                this.BindTableName = this.Owner.TableName;
            }

            if (this.NeedsImageRebuild)
            {
                this.buildPortGraphics();
            }

            return result;
        }

        /// <summary>
        /// Erledigt Aufgaben wenn der ActivePort sich verändert hat:
        /// verschiebt ActiveConnectoren
        /// verschiebt ActiveTexts
        /// Aktivierung der ActiveConnectoren
        /// Aktivierung der ActiveTexts 
        /// Check Combination Inputs and outputs
        /// </summary>
        /// <param name="myResult"></param>
        /// <param name="mergedResult"></param>
        /// <returns></returns>
        public override IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
        {
            #region NewItemAdded

            // Handles first-time creation: resources depending on the owner's type, an app config
            // for toggle configurations, then saving the connectors and texts.
            if (myResult.NewItemAdded)
            {
                iId_Item itemOwner = this._MyOwner.Owner;

                #region add global resources
                // For a combination owner, every global resource of the combination, looked up by
                // the combination's name, gets a resource item requested with this port's Index
                // and Table_Name and -1 as the third argument.
                if (itemOwner is IPassiveCombination)
                {
                    IPassiveCombination passiveCom = itemOwner as IPassiveCombination;
                    //----------
                    // Porterstellung einer Combination, globale Ressourcen hinzufuegen
                    IResourceItem[] globalResources = Project.GetCore.Resources.AllGlobalOfCombination(passiveCom.Name);
                    foreach (IResourceItem globalResource in globalResources)
                    {
                        // ResourceItem, das diesen Port referenziert; neu erstellen (falls noetig)
                        ((iProject)Project).Resources.GetNew(globalResource.Type, globalResource.Index, -1, this.Index, Table_Name);
                    }
                }
                #endregion add global resources

                else if (itemOwner is IPassiveAppModule)
                {
                    #region app module resources

                    // For an app module owner, the base object must be an IBaseAppModule or this
                    // throws. Each of its resource requests is registered with its In and Out
                    // values and bound to this port.
                    IBaseAppModule myAppModule = ((iGetBase)itemOwner).GetBase() as IBaseAppModule;
                    if (myAppModule == null)
                    {
                        throw new NotImplementedException("BaseObject des Appmoduls nicht gefunden");
                    }

                    // resources erstellen. sind keine Resourcen vordefiniert, dann überspringen
                    if (myAppModule.Resources != null)
                    {
                        foreach (IBaseResourceRequest resourceRequest in myAppModule.Resources)
                        {
                            // first set resources of the port that otherwise would 
                            // be recreated by the appConfig in the next step
                            ((iProject)Project).Resources.GetNew(resourceRequest.Typ, resourceRequest.In, resourceRequest.Out, this.Index, Table_Name);
                        }
                    }

                    #endregion app module resources

                    #region app config

                    // create app configs
                    if (myAppModule.Configuration != null && myAppModule.Configuration.IsToggleConfig)
                    {
                        // Only toggle configurations create an AppConfig here. Its overlay image
                        // is stored, which flags an image rebuild, and AppConfigCompleted is set
                        // true, which also makes RequirementsCompleted recompute.
                        AppConfig appConf = new AppConfig(myAppModule.Configuration, null, null, this, Cyvofen.Core.Message.Messages.Global, this._GebundenesProject);
                        // notification needed for OverlayAppConfig drawing
                        this.OverlayAppConfig = appConf.GetOverlayImage;
                        // Wenn neuer Port erstellt wird, dann ist davon aus zugehen das die AppState bis Zusammenbau eingehalten werden wird
                        if (!this.AppConfigCompleted)
                            AppConfigCompleted = true;
                    }

                    #endregion app config
                }

                #region MyRegion ActiveConnectors aktualisieren

                // Connectors, if there are any, are saved without processing results, and the
                // merged result joins myResult.
                if (this.ActiveConnectors.Count != 0)
                {
                    myResult.Merge(
                        ((iUpdateData)Project).Update(this.ActiveConnectors.ToArray(), false)
                    );
                }
                else if (ActiveConnectors.Count == 0
                    &&
                    _MyOwner != null
                    &&
                    _MyOwner.BindTableName == Cyvofen.Fmsc.Projects.Data.Passive.PassiveCombination.Table_Name)
                {
                    /* Im Project wird hin und wieder ein ActivePort erstellt. 
                    * Dieser ActivePort bezieht sich auf eine Combination und hat dabei keine _CorrespondingBaseObject.
                    * In diesem fall müssen die Connectoren erst generiert werden. 
                    * Zwar ist dies keine 100%ige Lösung, da es anscheinend noch andere Objekte gibt die
                    * keine BaseConnectoren haben und dann auf diesem Wege keine ActiveConnectoren erhalten 
                    */
                    List<iPassiveBaseContent> combIOs = new List<iPassiveBaseContent>();
                    // A combination's port without connectors gets them from the combination
                    // project. The passive combination is found by the owner's BindIndex and the
                    // combination project by its name, and all the project's inputs and outputs
                    // are handed to ProcessCombinationIOs. If the project is not an IMainCore,
                    // nothing happens.
                    var paCombination = this._GebundenesProject.Get.PassiveCombination.ByIndex(_MyOwner.BindIndex);
                    var aa = _GebundenesProject as Core.Interfaces.ProjectInterfaces.IMainCore;
                    if (aa != null)
                    {
                        var comboProject = aa.GetMainCore.CombinationProject.ByName(paCombination.Name) as ICombinationProject;

                        List<PassiveCombinationInput> inputs = comboProject.Get.PassiveCombinationInput.All();
                        combIOs.AddRange(inputs);

                        List<PassiveCombinationOutput> outputs = comboProject.Get.PassiveCombinationOutput.All();
                        combIOs.AddRange(outputs);
                        ((iProject)this.Project).ProcessCombinationIOs((Project)comboProject, paCombination, combIOs.ToArray());
                    }
                }
                #endregion ActiveConnectors aktualisieren

                #region MyRegion ActiveTexts aktualisieren

                // Active texts, if there are any, are saved the same way as the connectors.
                if (this.ActiveTexts.Count != 0)
                {
                    myResult.Merge(
                        ((iUpdateData)Project).Update(this.ActiveTexts.ToArray(), false)
                    );
                }

                #endregion ActiveTexts aktualisieren
            }
            #endregion

            #region PositionChanged
            // A move first shifts the children, then checks net segments when ReRouteAtMove is
            // set. The connector cache is dropped last, so the next access reloads it from the
            // project.
            if (myResult.PositionChanged)
            {
                myResult = this.moveTo(myResult);
                if (this.ReRouteAtMove)
                {
                    myResult.Merge(this.testForCollisionWithActiveNetSegments(this._GebundenesProject, myResult));
                }

                this._ActiveConnectors = null; // cache löschen
            }
            #endregion


            // Status propagates to the passive port both on a status change and on deletion; when
            // the row was deleted, the passive port is reset to normal instead.
            if (myResult.StatusChanged || this.ToDelete)
            {
                var rres = update_ProjectPortStatusToPassivePort(this, myResult.RowDeleted);
                myResult.Merge(rres);
            }

            // A deleted port also takes its app module parent, its resources and its app configs
            // with it. That helper throws if the port or its passive port has no owner.
            if (this.ToDelete)
            {
                // in case of activePort of passiveAppModul ... delete module and resources
                myResult.Merge(this.isActivePortFromPassiveAppModuleThenDelete(myResult));
            }

            return myResult;
        }

        /// <summary>
        /// Looks up the base port definition by this port's Id, because the images come from it,
        /// and renders at the current size and status. Clearing NeedsImageRebuild here only resets
        /// the explicit request, not the other conditions the getter checks.
        /// </summary>
        private void buildPortGraphics()
        {
            iBasePort basePort = (iBasePort)this.Project.BaseObjectProvider.Find(this.Id);
            this.Image = buildPortGraphicsProcess(
                this.Width, this.Height, this.Status, basePort
            );
            NeedsImageRebuild = false;
        }

        private WriteableBitmap buildPortGraphicsProcess(int portWidth, int portHeight, iStatus status, iBasePort basePort)
        {
            // Grid units become display units by multiplying with the project's field size. For
            // example, a port 4 wide and 8 high with 12 by 12 fields gives 48 by 96.
            var displaySize = new Size(portWidth * _GebundenesProject.FieldSize.Width, portHeight * _GebundenesProject.FieldSize.Height);

            WriteableBitmap resultImage = basePort.Images.Background.Image(displaySize);

            // The canvas and the final bitmap take the background image's pixel size, not
            // displaySize.
            var resultImageRect = new Rect(0, 0, resultImage.PixelWidth, resultImage.PixelHeight);

            Cyvofen.Core.Graphic.GridSize headGridSize = basePort.Images.Head.GridSize;
            var headSize = new Size(headGridSize.Width * _GebundenesProject.FieldSize.Width, headGridSize.Height * _GebundenesProject.FieldSize.Height);
            WriteableBitmap headImage = basePort.Images.Head.Image(headSize);
            var headImageRect = new Rect(0, 0, headImage.PixelWidth, headImage.PixelHeight);

            DrawingVisual drawingVisual = new DrawingVisual();
            using (DrawingContext Dc = drawingVisual.RenderOpen())
            {
                Dc.DrawImage(resultImage, resultImageRect);
                // Layers are drawn in order, later ones over earlier ones: background, then head
                // and overlay at the top-left, then the select and highlight borders, then the
                // bottom-left warning and debug icons.
                Dc.DrawImage(headImage, headImageRect);

                if (this.OverlayAppConfig != null)
                {
                    GridSize appConfigOverlayImgSizeGrid = this.OverlayAppConfig.GridSize;
                    var appConfigOverlayImgSize = new Size(appConfigOverlayImgSizeGrid.Width * _GebundenesProject.FieldSize.Width, appConfigOverlayImgSizeGrid.Height * _GebundenesProject.FieldSize.Height);
                    WriteableBitmap appConfigOverlayImg = this.OverlayAppConfig.Image(appConfigOverlayImgSize);
                    var appConfigOverlayImgRect = new Rect(0, 0, appConfigOverlayImg.PixelWidth, appConfigOverlayImg.PixelHeight);
                    Dc.DrawImage(appConfigOverlayImg, appConfigOverlayImgRect);
                }

                if (status.Status_Select)
                {
                    // Border pens scale with the field width through PenWithRatio. Select and
                    // highlight can both be drawn, with highlight on top.
                    Pen penBorderType = _GebundenesProject.Layout.PenWithRatio(BaseLayout.PenWithRatioStatus.ActivePortBorderSelect, _GebundenesProject.FieldSize.Width);
                    Dc.DrawRectangle(null, penBorderType, resultImageRect);
                }

                if (status.Status_Highlight)
                {
                    Pen penBorderType = _GebundenesProject.Layout.PenWithRatio(BaseLayout.PenWithRatioStatus.ActivePortBorderHighlight, _GebundenesProject.FieldSize.Width);
                    Dc.DrawRectangle(null, penBorderType, resultImageRect);
                }

                if (!this.RequirementsCompleted)
                {
                    Cyvofen.Core.Graphic.GridSize sizeGrid = basePort.Images.NotAllConnected.GridSize;
                    var needsConnectionWarningSize = new Size(sizeGrid.Width * _GebundenesProject.FieldSize.Width, sizeGrid.Height * _GebundenesProject.FieldSize.Height);

                    WriteableBitmap needsConnection = basePort.Images.NotAllConnected.Image(needsConnectionWarningSize);
                    // Anchored at the bottom-left against displaySize: with a display height of 96
                    // and a 24-pixel icon, the icon starts at y 72. The debug icon below uses the
                    // same spot and draws over it.
                    var needsConnectionRect = new Rect(0, displaySize.Height - needsConnection.PixelHeight, needsConnection.PixelWidth, needsConnection.PixelHeight);
                    Dc.DrawImage(needsConnection, needsConnectionRect);
                }


                if (DebugActive)
                {
                    Cyvofen.Core.Graphic.GridSize sizeGrid = basePort.Images.DebugActive.GridSize;
                    var debugActiveIconSize = new Size(sizeGrid.Width * _GebundenesProject.FieldSize.Width, sizeGrid.Height * _GebundenesProject.FieldSize.Height);

                    WriteableBitmap debugActive = basePort.Images.DebugActive.Image(debugActiveIconSize);
                    var debugActiveRect = new Rect(0, displaySize.Height - debugActive.PixelHeight, debugActive.PixelWidth, debugActive.PixelHeight);
                    Dc.DrawImage(debugActive, debugActiveRect);
                }

            }
            //--
            // create new 96 dpi Bitmap from drawingVisual
            //--
            var bitmapSource = new RenderTargetBitmap((int)resultImageRect.Width, (int)resultImageRect.Height, 96, 96, PixelFormats.Default);
            // A 96 dpi RenderTargetBitmap flattens all layers into one image, and wrapping it in a
            // WriteableBitmap lets the method return that type.
            bitmapSource.Render(drawingVisual);
            resultImage = new WriteableBitmap(bitmapSource);

            return resultImage;
        }

        /// <summary>
        /// Verschiebt die ActiveConnectors und ActiveTexts auf die
        /// neuen Koordinaten der BoundingBox.
        /// </summary>
        /// <param name="myResult"></param>
        /// <returns></returns>
        private IUpdateResult moveTo(IUpdateResult myResult)
        {
            // Wenn die x oder y Werte des Positions Items des Owners geaendert wurden
            // dann in den eigenen Values eintragen		

            int oldX_ActiveItems = this.Position.X - myResult.OldPosition.X;
            // The shift is the current position minus the old position in the result. For example,
            // old (5, 3) and new (9, 2) shift every connector and text by +4 in X and -1 in Y.
            int oldY_ActiveItems = this.Position.Y - myResult.OldPosition.Y;

            if (myResult.NewItemAdded)
            {
                // A new item's children are not shifted, only saved.
                oldX_ActiveItems = 0;
                oldY_ActiveItems = 0;
            }

            List<iActiveConnector> list_connector = null;
            List<iActiveText> list_texts = new List<iActiveText>();

            // Read through the properties, so the cached lists are used, or loaded from the
            // project if none are cached.
            list_connector = this.ActiveConnectors;
            list_texts = this.ActiveTexts;

            // in der List sind nun aktive Texte enthalten die verschoben werden müssen

            // Verschiebe ActiveConnectors
            foreach (iActiveConnector actConnector in list_connector)
            {
                ((iPositionItem)actConnector).X += oldX_ActiveItems;
                ((iPositionItem)actConnector).Y += oldY_ActiveItems;
                // Each connector inherits this port's ReRouteAtMove, so its own move is handled
                // the same way.
                actConnector.ReRouteAtMove = this.ReRouteAtMove;
            }
            // Shifted connectors and shifted texts are saved in two separate Update calls, and
            // both results are merged into myResult.
            myResult.Merge(
                ((iUpdateData)this._GebundenesProject).Update(list_connector.ToArray(), false)
            );

            // Verschiebe ActiveTexts
            foreach (iActiveText activeText in list_texts)
            {
                ((iPositionItem)activeText).X += oldX_ActiveItems;
                ((iPositionItem)activeText).Y += oldY_ActiveItems;
            }
            myResult.Merge(
                ((iUpdateData)this._GebundenesProject).Update(list_texts.ToArray(), false)
            );
            return myResult;
        }

        /// <summary>
        /// überprüft ob Activeconnectoren, welche sich innerhalb des aktiven Ports befinden,
        /// auf einem netzsegment liegen (ActiveConnector schneiden keine Netzsegmente mehr an der position X).
        /// Wenn Ja wird diesen connectoren und dem Netzverlauf ein RouteRequest übergeben (NewRoute())
        /// </summary>
        /// <param name="project"></param>
        /// <param name="myResult"></param>
        /// <returns></returns>
        private IUpdateResult testForCollisionWithActiveNetSegments(iProject project, IUpdateResult myResult)
        {
            // The collision rectangle is the port position plus the bounds offset, sized by the
            // bounds. For example, X 10, Y 4, Bounds_X 1, Bounds_Y 0, width 6 and height 8 cover x
            // 11 to 16 and y 4 to 11 inclusive.
            Rect xColRec = new Rect(this.X + this.Bounds_X, this.Y + this.Bounds_Y, this.Bounds_Width, this.Bounds_Height);
            List<IActiveNetSegment> aNetSegList = project.Get.ActiveNetSegment.All();

            // Segments to fix are collected in myResult.ProjektDataItemsToUpdate rather than saved
            // here. The list is created only when there are segments to scan.
            if (aNetSegList.Count != 0 && myResult.ProjektDataItemsToUpdate == null)
            {
                myResult.ProjektDataItemsToUpdate = new List<iDataItem>();
            }

            // alles was zu Aktualisieren ist wird in eine Liste gesammelt und am ende des methode an Project.Update geschickt
            foreach (IActiveNetSegment netSeg in aNetSegList)
            {
                // direction ist nicht Simpel +1 oder -1. 
                int dirX = 0;
                int dirY = 0;
                // The step direction is the sign of each extent, so a segment with both Width and
                // Height nonzero is walked diagonally.
                if (netSeg.Width < 0) { dirX = -1; }
                if (netSeg.Width > 0) { dirX = 1; }
                if (netSeg.Height < 0) { dirY = -1; }
                if (netSeg.Height > 0) { dirY = 1; }

                GridPoint actPoint = new GridPoint(netSeg.X, netSeg.Y);
                // The end point lies one step past the last cell, so the loop also visits that
                // cell. For example, X 2, Y 5, Width 3, Height 0 gives end (6, 5) and visits x 2
                // through 5. A segment with zero width and height has its end equal to its start
                // and is never checked.
                GridPoint EndePoint = new GridPoint(netSeg.X + netSeg.Width + dirX, netSeg.Y + netSeg.Height + dirY);
                while (actPoint.X != EndePoint.X || actPoint.Y != EndePoint.Y)
                {
                    // überprüfen ob der Punkt innerhalb des Colition Rec liegt, wenn ja dann müssen Netze gelöscht werden
                    if (actPoint.X >= xColRec.X && actPoint.X < xColRec.Right && actPoint.Y >= xColRec.Y && actPoint.Y < xColRec.Bottom)
                    {
                        // On the first cell inside the rectangle, the whole related net plus this
                        // segment is marked, and break stops walking this segment.
                        List<IActiveNetSegment> allSegmentsInNetToDelete = this._GebundenesProject.Get.ActiveNetSegment.RelatedActiveNetSegments(netSeg);
                        allSegmentsInNetToDelete.Add(netSeg);
                        foreach (IActiveNetSegment fixNetSegment in allSegmentsInNetToDelete)
                        {
                            System.Predicate<iDataItem> dataItemPredicate = dataItem => dataItem.Index == fixNetSegment.Index && dataItem.TableName == fixNetSegment.TableName;

                            IActiveNetSegment toFix = fixNetSegment;
                            // Segments already collected, matched by index and table, are reused,
                            // so flags accumulate on one object instead of producing duplicates.
                            iDataItem checkFixNetSegment = myResult.ProjektDataItemsToUpdate.Find(dataItemPredicate);
                            if (checkFixNetSegment != null)
                            {
                                toFix = checkFixNetSegment as IActiveNetSegment;
                            }
                            else
                            {
                                myResult.ProjektDataItemsToUpdate.Add(toFix);
                            }

                            // Segments already marked NeedRoute are left as they are; all others
                            // are marked for routing and deletion.
                            if (!toFix.NeedRoute)
                            {
                                toFix.NeedRoute = true;
                                toFix.ToDelete = true;
                                if (toFix.Fix)
                                {
                                    // Jetzt müssen noch alle FIX Netzsegmente ersetzt werden
                                    IToFixActiveConnector netToFix = this.Project.GetCore.ActiveConnector.AtGridPoint(toFix.Position);
                                    if (netToFix == null)
                                    {
                                        throw new NotImplementedException("Kein Connector gefunden");
                                    }
                                    netToFix.NeedRouting = true;
                                    myResult.ProjektDataItemsToUpdate.Add(netToFix);
                                    if (myResult.NewRouteRequests == null) myResult.NewRouteRequests = new List<int>();
                                    if (!myResult.NewRouteRequests.Contains(netToFix.Net))
                                        myResult.NewRouteRequests.Add(netToFix.Net);
                                }
                            }
                        }
                        break;
                    }
                    actPoint = new GridPoint(actPoint.X + dirX, actPoint.Y + dirY);
                }
            }

            return myResult;
        }

        /// <summary>
        ///Die Methode setzt fuer alle ActiveConnectoren und fuer alle ActiveTexts das ToDelete-flag auf 
        ///true. In der dann folgende UpdateMethode werden alle ActiveXXX aus der Datenbank entfernt.
        /// </summary>
        private IUpdateResult deleteActivePort()
        {
            // Texts are saved before connectors; both lists come from the caches, or from a
            // project load through the properties.
            IUpdateResult result = new UpdateResult();
            var actConList = ActiveConnectors; // cache verwenden
            var actTextList = ActiveTexts; // cache verwenden
            foreach (ActiveConnector actConnector in actConList)
            {
                actConnector.ToDelete = true;
            }
            foreach (iActiveText aText in actTextList)
            {
                aText.ToDelete = true;
            }

            result.Merge(((iUpdateData)this._GebundenesProject).Update(actTextList.ToArray(), false));
            result.Merge(((iUpdateData)this._GebundenesProject).Update(actConList.ToArray(), false));
            return result;
        }

        private IUpdateResult isActivePortFromPassiveAppModuleThenDelete(IUpdateResult myResult)
        {
            // Requires both a passive port and an owner for that passive port; if either is
            // missing, a plain Exception is thrown.
            if (Owner == null)
            {
                throw new Exception("PassivePort == null");
            }

            if (_MyOwner.Owner == null)
            {
                throw new Exception("PassivePort ohne Owner == null");
            }

            iId_Item passivePortParentItem = _MyOwner.Owner;

            if (passivePortParentItem is IPassiveAppModule)
            {
                // Only an app-module parent is marked for deletion, but the parent is passed to
                // Update at the end whatever its type.
                passivePortParentItem.ToDelete = true;
            }

            // Remove the resources
            var reads = this.Project.GetCore.Resources.ByBindingAndType(TableName, Index, ResourceType.Timer);
            foreach (var read in reads)
            {
                this._GebundenesProject.Resources.Return(read.Index);
            }

            var writes = this.Project.GetCore.Resources.ByBindingAndType(TableName, Index, ResourceType.Memory);
            foreach (var write in writes)
            {
                this._GebundenesProject.Resources.Return(write.Index);
            }

            // Remove the appconfig
            IAppConfigItem[] appConfigs = this._GebundenesProject.Get.AppConfigItem.OfActivePort(this);
            // The port's app configs are marked ToDelete and saved in one call; a null or empty
            // result skips this step.
            if (appConfigs != null && appConfigs.Length != 0)
            {
                foreach (IAppConfigItem appConfig in appConfigs)
                {
                    appConfig.ToDelete = true;
                }
                myResult.Merge(
                    ((iUpdateData)this._GebundenesProject).Update(appConfigs, false)
                );
            }

            myResult.Merge(
                ((iUpdateData)this._GebundenesProject).Update(passivePortParentItem, false)
            );

            return myResult;
        }

        private IUpdateResult update_ProjectPortStatusToPassivePort(iActivePort activePort, bool clearStatus)
        {
            UpdateResult result = new UpdateResult();

            // ChangeOnlyOwnStatus works as a one-shot switch: when set, it is cleared and the
            // passive port is left alone.
            if (activePort.ChangeOnlyOwnStatus)
            {
                activePort.ChangeOnlyOwnStatus = false;
            }
            else
            {
                // The owner is cast to PassivePort with as, so an owner of another iPassivePort
                // type gives null here.
                iPassivePort passivePort = activePort.Owner as PassivePort;
                if (!clearStatus)
                {
                    // Without deletion, the active port's Status.Merge is called with the passive
                    // port's status; on deletion, the passive port is reset to Status_Normal
                    // instead.
                    activePort.Status.Merge(passivePort.Status);
                }
                else
                {
                    // Leerer Port, dann ist sein Status normal.
                    passivePort.Status.Status_Normal = true;
                }

                // The passive port's ChangeOnlyOwnStatus is set before saving it; on this class
                // the same flag makes the next status step skip propagation.
                passivePort.ChangeOnlyOwnStatus = true;
                result.Merge(
                    ((iUpdateData)this._GebundenesProject).Update(passivePort, false)
                );
            }
            return result;
        }
        //----------------------------------------------------------------------------------
        // Properties

        /// <summary>
        /// Flag damit das Project in der UpdateHelperPost methode die
        /// ActivePorts/ActiveConnectors und ActiveTexts auf Collisionen mit
        /// den NetzSegmenten überprüft.
        /// 
        /// Tritt Collision auf wird ein RerouteRequest gestellt, damit das
        /// Projekt nach kollidationsfreier Stelle suchen kann.
        /// 
        /// Jedoch kann in Situationen wie dem packen der Ressourcen dies
        /// schlecht geschehen, da hierzu z.B. der Quell/Ziel ActivePort
        /// um sehr viel Abstand an die gewünschte Position verschoben wird.
        /// 
        /// Dieser Falg hier steuert welches Verhalten erwünscht ist.
        /// </summary>
        public bool ReRouteAtMove
        {
            get { return this._ReRouteAtMove; }
            set { this._ReRouteAtMove = value; }
        }

        /// <summary>
        /// True wenn ActivePort ein unbenutzes Bild besitzt, return false es besitzt ein Bild das benutzt werden kann. 
        /// Die Methode überprüft dies anhand der Flags des ItemStatus property.
        /// </summary>
        public bool NeedsImageRebuild
        {
            get
            {
                // True for an unsaved port (Index 0), a changed status, height or bounds-height
                // element, a missing image, or an explicit request. The setter only writes the
                // explicit request, so setting false cannot override the other conditions.
                if (
                    this.Index == 0
                    ||
                    this._ItemStatus.IsChanged
                    ||
                    this._ItemHeight.IsChanged
                    ||
                    this._ItemBoundsHeight.IsChanged
                    ||
                    this.Image == null
                    ||
                    this._NeedsImageRebuild
                )
                    return true;

                return false;
            }
            set
            {
                this._NeedsImageRebuild = value;
            }
        }

        public int Bounds_Height
        {
            // Value is cast straight to int, so the element must hold a boxed int; unboxing any
            // other numeric type throws InvalidCastException. The same holds for the other three
            // bounds properties.
            get { return (int)_ItemBoundsHeight.Value; }
            set { _ItemBoundsHeight.Value = value; }
        }

        public int Bounds_Width
        {
            get { return (int)_ItemBoundsWidth.Value; }
            set { _ItemBoundsWidth.Value = value; }
        }


        public int Bounds_X
        {
            get { return (int)_ItemBoundsX.Value; }
            set { _ItemBoundsX.Value = value; }
        }

        public int Bounds_Y
        {
            get { return (int)_ItemBoundsY.Value; }
            set { _ItemBoundsY.Value = value; }
        }

        /// <summary>
        /// Alle verbindungen notwendig für den ActivePort wurden geknüpft
        /// </summary>
        public bool RequirementsCompleted
        {
            get
            {
                return (bool)_ItemRequirementsCompleted.Value;
            }
            set
            {
                // The argument only starts a check. When it differs from the stored flag, the real
                // value is recomputed from connectors, configuration and combination state; a
                // value equal to the stored one skips the check altogether.
                if ((bool)_ItemRequirementsCompleted.Value != value)
                {
                    #region Wenn ein ActivePort als erfüllt gesetzt wird muss sichergestellt sein dies auch zutrifft
                    // Prüfung 1. muss der ein oder andere Connector nicht verbunden sein und das aber nicht
                    // in der Datenbank gesetzt wurden ist => connectorsErfüllt = false

                    // Prüfung: es können keine Reqirements erfüllt sein
                    bool connectorsErfüllt = true;

                    // Prüfung: überprüfe richtung aller connectoren, gibt es minimum einen aktiven input
                    // und einen aktiven output, wenn nein dann duchfallen der test
                    List<iActiveConnector> allConnectors = this.ActiveConnectors;

                    // Quelle and Senke connectors are checked separately with the same rule: a
                    // group fails if any ForceConnect member is unconnected, or if the group is
                    // non-empty and none of it is connected. For example, two Quelle connectors,
                    // one connected and neither forced, pass; two unconnected ones fail. An empty
                    // group passes.
                    IEnumerable<iActiveConnector> inputConn = allConnectors.Where(aCon => aCon.Data_Direction == BaseConnectorDataDirection.Quelle);
                    IEnumerable<iActiveConnector> outputConn = allConnectors.Where(aCon => aCon.Data_Direction == BaseConnectorDataDirection.Senke);

                    if (inputConn.Any(aCon => aCon.ForceConnect && aCon.Connected == false))
                    {
                       
                        connectorsErfüllt = false;
                    }
                    else if (inputConn.Count() != 0)
                    {
                        
                        // Wenn alle inputs nicht connected sind ... dann maxima überprüfen wenn wird dies abgearbeitet
                        // sonst direkt setzen
                        if (inputConn.All(aCon => aCon.Connected == false))
                        {
                            connectorsErfüllt = false;
                        }                        
                    }

                   
                    if (outputConn.Any(aCon => aCon.ForceConnect && aCon.Connected == false))
                    {
                        
                        connectorsErfüllt = false;
                    }
                    else if (outputConn.Count() != 0)
                    {
                        
                        // Wenn alle outpus nicht connected sind ... dann maxima überprüfen wenn wird dies abgearbeitet
                        // sonst direkt setzen
                        if (outputConn.All(aCon => aCon.Connected == false))
                        {
                            connectorsErfüllt = false;
                        }
                    }
                    #endregion


                    // Prüfung: Überprüfen auf basis des BaseApp ob min und max pro ActivePort
                    // erfüllt worden sind bzw. nicht überschritten worden sind
                    iBaseObject UnderlyingBase = this.Project.GetCore.BaseObject.FromActivePort(this);
                    // For an app module with a configuration, app configs must exist for the port
                    // and AppConfigCompleted must be true. Each ConfigAddress element of the
                    // configuration also needs an app config with the same Address.
                    var UnderlyingBaseAsAppModule = UnderlyingBase as BaseObjects.BaseAppModule;

                    if (UnderlyingBaseAsAppModule != null)
                    {
                        // Prüfung: Wenn aktive Connectoren erfüllt sind muss zum Schluss die
                        // Prüfung über die Config des Underlying Base Objects erfolgen. Diese
                        // gibt Auskunft darüber ob die nötigen Einstellungen getroffen wurden

                        if (UnderlyingBaseAsAppModule.Configuration != null) // App_Module ist mit ConfigSpeicher verknüpft
                        {
                            // Prüfung wenn nicht config Daten vorhanden sind komplett durchfallen wegen config flag
                            IAppConfigItem[] appConfigs = ((iProject)this.Project).Get.AppConfigItem.OfActivePort(this);
                            if (appConfigs != null)
                            {
                                if (!AppConfigCompleted)
                                {
                                    connectorsErfüllt = false;
                                }

                                // Überprüfung muss getätigt werden ob die itmes im appConfig in der Datenbank wirklich vorhanden sind.
                                foreach (IAppConfigElement configItem in UnderlyingBaseAsAppModule.Configuration.Elements)
                                {
                                    BaseObjects.AppConfig.ConfigAddress configItemAddress = configItem as BaseObjects.AppConfig.ConfigAddress;
                                    if (configItemAddress != null)
                                    {
                                        if (!appConfigs.Any(testElement => testElement.Address == configItemAddress.Address))
                                        {
                                            connectorsErfüllt = false;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                connectorsErfüllt = false;
                            }

                        }
                    }
                    else
                    {
                        // Other bases count only for combinations inside a main-core project.
                        // Every passive port of the combination project must have at least one
                        // active port, and all of those must report RequirementsCompleted. The
                        // inner break only leaves the current port's loop, so later ports are
                        // still checked.
                        var portOwnerComb = this._GebundenesProject as IMainCore;
                        if (this.IsCombination && portOwnerComb != null)
                        {
                            var paCombination = (Passive.PassiveCombination)((PassivePort)Owner).Owner;
                            var ce = portOwnerComb.GetMainCore.CombinationProject.ByName(paCombination.Name);
                            var combPorts = ((IProjectCore)ce).GetCore.PassivePort.All();
                            foreach (var combPort in combPorts)
                            {
                                if (combPort.ActivePorts.Count == 0)
                                {
                                    connectorsErfüllt = false;
                                    break;
                                }
                                    
                                foreach (var port in combPort.ActivePorts)
                                {
                                    if (!port.RequirementsCompleted)
                                    {
                                        connectorsErfüllt = false;
                                        break;
                                    }
                                        
                                }
                            }
                        }
                    }



                    // Übertrage das Flag
                    if ((bool)_ItemRequirementsCompleted.Value != connectorsErfüllt)
                    {
                        // Only a changed result is stored; it then flags an image rebuild and
                        // saves the port.
                        _ItemRequirementsCompleted.Value = connectorsErfüllt;
                        _NeedsImageRebuild = true; // Bild ändert sich
                        this._GebundenesProject.Update(this);
                    }
                }


                // wenn ActivePort in einer Combi verbaut ist
                // dann übertrage Flag auch für alle andere ActivePorts mit TableName == 'ActiveCombiProject',
                // damit ist sichergestellt, dass das Flag auch im eigentlichen Combi Project verändert wird.
                if (this.Project is Core.Interfaces.ProjectInterfaces.ICombinationCore)
                {
                    // This step sits outside the change check, so it also runs when the argument
                    // matched the stored value. Inside a combination project, every port in the
                    // owning project that uses this combination by name gets the stored value
                    // through its own RequirementsCompleted setter.
                    ICombinationProject comboProject = this._GebundenesProject as ICombinationProject;
                    if (comboProject != null)
                    {
                        List<iActivePort> combiPorts = ((iProject)comboProject.Owner).Get.ActivePort.OfCombinationProject(this._GebundenesProject.Name);
                        if (combiPorts != null)
                        {
                            foreach (iActivePort aCombiPort in combiPorts)
                            {
                                aCombiPort.RequirementsCompleted = (bool)_ItemRequirementsCompleted.Value;
                            }
                        }
                    }
                }
            }
        }

        public bool AppConfigCompleted
        {
            get
            {
                return (bool)_ItemAppConfigCompleted.Value;
            }
            set
            {
                // A change is stored and pushed into RequirementsCompleted to recompute it. The
                // port is saved here only if the element still reports IsChanged afterwards, since
                // RequirementsCompleted may itself call Update.
                if ((bool)_ItemAppConfigCompleted.Value != value)
                {
                    _ItemAppConfigCompleted.Value = value;
                    RequirementsCompleted = value;
                    if (_ItemAppConfigCompleted.IsChanged)
                    {
                        this._GebundenesProject.Update(this);
                    }
                }
            }
        }

        public bool DebugActive
        {
            get
            {
                return _DebugActive;
            }
            set
            {
                // A change flags an image rebuild and saves the port, so the debug icon is drawn
                // or dropped on the next build.
                if (this._DebugActive != value)
                {
                    this._DebugActive = value;
                    this.NeedsImageRebuild = true;
                    this.Project.Update(this);
                }
            }
        }

        public override int BindIndex
        {
            get
            {
                return base.BindIndex;
            }

            set
            {
                // When the base element implements IVerificationValue, its VerificationValue is
                // set to the same value before the base assignment, keeping Value and
                // VerificationValue equal.
                if (_ItemBindIndex is IVerificationValue)
                {
                    ((IVerificationValue)_ItemBindIndex).VerificationValue = value;
                }

                base.BindIndex = value;
            }
        }

        public override string BindTableName
        {
            get
            {
                return base.BindTableName;
            }

            set
            {
                // Same syncing of VerificationValue as in BindIndex, for the table name.
                if (_ItemBindTableName is IVerificationValue)
                {
                    ((IVerificationValue)_ItemBindTableName).VerificationValue = value;
                }

                base.BindTableName = value;
            }
        }

        public string Id
        {
            get
            {
                // Set by the constructors from basePort.Id or from the stored ID column, and used
                // to find the base port for graphics and overlays.
                return (string)_ItemId.Value;
            }
        }

        public bool IsCombination
        {
            get
            {
                // Not cached: each read asks the project which base table the port's binding
                // points to.
                if (_GebundenesProject.GetBindedBaseTableName(this.BindTableName, this.BindIndex) == Cyvofen.Fmsc.Projects.Data.Passive.PassiveCombination.Table_Name)
                {
                    return true;
                }

                return false;
            }
        }

        public bool ChangeOnlyOwnStatus { get; set; }

        public iPassivePort Owner
        {
            get
            {
                // When no owner was given, it is loaded by BindIndex from the passive-port table
                // on first access and kept after that.
                if (this._MyOwner == null)
                {
                    this._MyOwner = this._GebundenesProject.Get.PassivePort.ByIndex(this.BindIndex);
                }

                return this._MyOwner;
            }
        }

        public List<iActiveConnector> ActiveConnectors
        {
            get
            {
                // An empty cache counts as unloaded, so a port without connectors queries the
                // project on every access. With no Project, the current value, possibly null, is
                // returned.
                if (this._ActiveConnectors == null || this._ActiveConnectors.Count == 0)
                {
                    if (this.Project != null)
                    {
                        this._ActiveConnectors = this._GebundenesProject.Get.ActiveConnector.ByBinding(this.TableName, this.Index);
                    }
                }

                return this._ActiveConnectors;
            }
        }

        public List<iActiveText> ActiveTexts
        {
            get
            {
                // Only null triggers a load, so an empty list stays cached; with no Project and no
                // cache it returns null.
                if (this._ActiveTexts == null && this.Project != null)
                {
                    this._ActiveTexts = this._GebundenesProject.Get.ActiveText.ByBinding(this.TableName, this.Index);
                }

                return this._ActiveTexts;
            }
        }

        public iBaseImage OverlayAppConfig
        {

            get
            {
                return this._ItemAppConfigOverlayImage.Value as iBaseImage;
            }
            set
            {
                // A null argument rebuilds the overlay from the base port's app module when that
                // module has a toggle configuration. If this yields no image, the stored overlay
                // is kept unchanged.
                if (value == null)
                {
                    iBaseImage currentOverlayAppConfig = null;
                    var aa = this.Project.BaseObjectProvider.Find(this.Id) as Core.Interfaces.iBasePort;
                    if (aa != null)
                    {
                        var bb = aa.Owner as IBaseAppModule;
                        if (bb != null)
                        {
                            if (bb.Configuration != null && bb.Configuration.IsToggleConfig)
                            {
                                AppConfig appConf = new AppConfig(bb.Configuration, null, null, this, Cyvofen.Core.Message.Messages.Global, this.Project as iProject);
                                currentOverlayAppConfig = appConf.GetOverlayImage;
                            }
                        }

                    }

                    if (currentOverlayAppConfig != null)
                    {
                        this._ItemAppConfigOverlayImage.Value = currentOverlayAppConfig;
                        this.NeedsImageRebuild = true;
                    }
                }
                else
                {

                    // A non-null image is stored, and the port image is flagged for rebuild.
                    this._ItemAppConfigOverlayImage.Value = value;
                    this.NeedsImageRebuild = true;
                }
            }
        }
    }
}
