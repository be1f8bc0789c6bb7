/*
 * Provides nested classes inside Test_determine that implement the project query interfaces and
 * the active port and active connector interfaces with controllable behaviour. A few query methods
 * record the arguments they receive in public lists or fields, and they answer from public lists
 * that the caller fills before the call. Most other members throw NotImplementedException, so an
 * unexpected use of them fails at once. ProjectGetStub holds one instance each of the
 * app-config-item, resources and active-connector classes in public fields, so the code being
 * exercised and the later checks read and write the same recorded state. ActivePortStub and
 * ActiveConnectorStub carry only a handful of settable values.
 */
using System;
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;

namespace Cyvofen.Fmsc.Build
{
    public partial class Generate_AppModuleCalls
    {
        partial class Test_determine
        {
            private partial class ProjectGetStub : Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetCore
            {
                /// <summary>
                /// Each property in this group throws on read, so any code path that reaches device
                /// init data, passive ports, passive combinations or device config data through
                /// this object fails immediately instead of returning an empty value.
                /// </summary>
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

                /// <summary>
                /// These three fields are created once per ProjectGetStub and never replaced, so
                /// whatever a caller adds to their result lists, or what they record, persists
                /// across every call made through the same ProjectGetStub until the lists are
                /// cleared by hand.
                /// </summary>
                public ProjectGetAppConfigItemStub AppConfigItemStub = new ProjectGetAppConfigItemStub();
                public ProjectGetResourcesStub ResourcesStub = new ProjectGetResourcesStub();
                public ProjectGetActiceConnectorStub ActiveConnectorStub = new ProjectGetActiceConnectorStub();
            }

            /// <summary>
            /// Answers app-config-item queries for an active port from AppConfigItemsListTest and
            /// logs each queried port; the other members of the interface throw.
            /// </summary>
            private class ProjectGetAppConfigItemStub : IProjectGetAppConfigItem
            {
                /// <summary>
                /// Listing all items is not supported and throws; only OfActivePort returns data.
                /// </summary>
                public List<IAppConfigItem> All()
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Returns the same preset items whatever port is passed in; the argument only
                /// matters for the call log kept in QueriedActivePortTEST.
                /// </summary>
                public IAppConfigItem[] OfActivePort(iActivePort activePort)
                {
                    // The port is logged before the null check, so a call is recorded even when
                    // the method then returns null.
                    this.QueriedActivePortTEST.Add(activePort);
                    // AppConfigItemsListTest starts as an empty list, so by default this branch
                    // runs and returns an empty array; null comes back only if a caller has set
                    // the field to null.
                    if (this.AppConfigItemsListTest != null)
                    {
                        // ToArray copies the list into a new array, so items added to
                        // AppConfigItemsListTest after this call do not appear in an array already
                        // returned.
                        return this.AppConfigItemsListTest.ToArray();
                    }
                    return null;
                }

                /// <summary>
                /// Lookup by port and address is not supported and throws.
                /// </summary>
                public IAppConfigItem OfActivePortWithAddress(iActivePort activePort, int address)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Preset result for OfActivePort; fill it before the call being checked.
                /// </summary>
                public List<IAppConfigItem> AppConfigItemsListTest = new List<IAppConfigItem>();
                /// <summary>
                /// Grows by one entry per OfActivePort call, duplicates included, so two calls with
                /// the same port leave that port in the list twice; the list is never cleared here.
                /// </summary>
                public List<iActivePort> QueriedActivePortTEST = new List<iActivePort>();
            }

            /// <summary>
            /// Answers resource lookups from two separate preset lists, one for ByBindingAndType
            /// and one for ByIndex, and records the arguments of ByBindingAndType calls; the
            /// remaining members throw.
            /// </summary>
            private class ProjectGetResourcesStub : IProjectGetResources
            {
                /// <summary>
                /// Reading the full resource list is not supported and throws.
                /// </summary>
                public IResourceItem[] All
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Lookup by binding and address is not supported and throws.
                /// </summary>
                public IResourceItem ByBindingAndAddress(string BindTableName, int BindIndex, int Address)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Clears the recording fields before a new check: call count to 0, table name to
                /// an empty string, index to 0. The type field is set to the given value rather
                /// than cleared, so a caller can seed it with a type that a later ByBindingAndType
                /// call must overwrite to show that it ran. The preset result list is left
                /// untouched.
                /// </summary>
                public void ByBindingAndType_Reset(ResourceType typ)
                {
                    this.ByBindingAndType_CallCount = 0;
                    this.ByBindingAndType_BindTableName = "";
                    this.ByBindingAndType_BindIndex = 0;
                    this.ByBindingAndType_Type = typ;
                }

                /// <summary>
                /// Counts the call and overwrites the three recording fields with this call's
                /// arguments, so only the last call's arguments survive. Example: calls ("A", 1,
                /// t1) then ("B", 2, t2) leave a count of 2 with "B", 2 and t2 stored.
                /// </summary>
                public IResourceItem[] ByBindingAndType(string BindTableName, int BindIndex, ResourceType Type)
                {
                    ByBindingAndType_CallCount++;
                    this.ByBindingAndType_BindTableName = BindTableName;
                    this.ByBindingAndType_BindIndex = BindIndex;
                    this.ByBindingAndType_Type = Type;
                    // The result ignores all three arguments: every call returns a fresh array
                    // copy of the same preset list.
                    return ResourceItemList_ByBindingAndType_Test.ToArray();
                }

                /// <summary>
                /// Preset result for ByBindingAndType; it is separate from
                /// ResourceItemList_ByIndex_Test, so filling one does not affect the other.
                /// </summary>
                public List<IResourceItem> ResourceItemList_ByBindingAndType_Test = new List<IResourceItem>();
                /// <summary>
                /// Incremented by ByBindingAndType and set back to 0 only by
                /// ByBindingAndType_Reset.
                /// </summary>
                public int ByBindingAndType_CallCount = 0;
                public string ByBindingAndType_BindTableName = "";
                public int ByBindingAndType_BindIndex = 0;
                /// <summary>
                /// No initializer, so until a call or a reset stores a value this holds the default
                /// value of the ResourceType enum.
                /// </summary>
                public ResourceType ByBindingAndType_Type;

                /// <summary>
                /// Searches ResourceItemList_ByIndex_Test in list order and returns the first item
                /// whose Index equals the argument. With duplicate indexes the earlier-added item
                /// wins; for example, items with Index 3, 5, 3 and a request for 3 return the first
                /// of them. When nothing matches, or the list is empty, the result is null.
                /// </summary>
                public IResourceItem ByIndex(int Index)
                {
                    foreach (IResourceItem item in ResourceItemList_ByIndex_Test)
                    {
                        if (item.Index == Index)
                        {
                            return item;
                        }
                    }
                    return null;
                }

                /// <summary>
                /// Preset items for ByIndex; this is the only data ByIndex consults.
                /// </summary>
                public List<IResourceItem> ResourceItemList_ByIndex_Test = new List<IResourceItem>();

                /// <summary>
                /// Lookup of the global resources of a combination is not supported and throws.
                /// </summary>
                public IResourceItem[] AllGlobalOfCombination(string combinationName)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Counting resources by type is not supported and throws.
                /// </summary>
                public int CountOfType(ResourceType resType)
                {
                    throw new NotImplementedException();
                }
            }

            /// <summary>
            /// Only the single-argument OfActivePort overload does any work: it returns a preset
            /// list and logs the port; every other member shown here throws.
            /// </summary>
            private class ProjectGetActiceConnectorStub : iProjectGetActiveConnector
            {
                /// <summary>
                /// Reading all active connectors is not supported and throws.
                /// </summary>
                public List<iActiveConnector> All()
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Lookup by grid point is not supported and throws.
                /// </summary>
                public iActiveConnector AtGridPoint(Cyvofen.Core.Graphic.GridPoint point)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Lookup by binding is not supported and throws.
                /// </summary>
                public List<iActiveConnector> ByBinding(string bindTableName, int bindIndex)
                {
                    throw new NotImplementedException();
                }

                public iActiveConnector ByBindingAndConnectorLink(string bindTableName, int bindIndex, int ConnectorLink)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Lookup by index is not supported and throws, unlike ByIndex on the resources
                /// class.
                /// </summary>
                public iActiveConnector ByIndex(int index)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// This overload, which also takes a source flag, throws; code that picks
                /// connectors by source direction has to use the single-argument overload to get
                /// data back.
                /// </summary>
                public List<iActiveConnector> OfActivePort(iActivePort theport, bool isSource)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Matching connectors by a shared passive port is not supported and throws.
                /// </summary>
                public List<iActiveConnector> WithSamePassivePort(iActiveConnector activeConnector)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveConnector> WithStatus(iStatus status)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Lookup by net is not supported and throws, as do the other net-based queries
                /// below it.
                /// </summary>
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

                /// <summary>
                /// Reading this count throws, so it cannot be used to size anything.
                /// </summary>
                public int CountDeviceActiveConnectors
                {
                    get { throw new NotImplementedException(); }
                }

                public iActiveConnector CombinationConnectorWithNet(int Net)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Logs the port and returns the OfActivePortstub list itself, not a copy. A caller
                /// that adds to or removes from the returned list therefore changes the preset seen
                /// by every later call. This differs from the app-config-item class, which hands
                /// back an array copy.
                /// </summary>
                public List<iActiveConnector> OfActivePort(iActivePort ActivePort)
                {
                    OfActivePort_CallList_Test.Add(ActivePort);
                    return OfActivePortstub;
                }

                /// <summary>
                /// Lookup of a net's source is not supported and throws.
                /// </summary>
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

                /// <summary>
                /// Lookup of a sub-net source is not supported and throws.
                /// </summary>
                public iActiveConnector SubNetSource(iActiveConnector actCon)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Preset result for the single-argument OfActivePort; it starts empty, so by
                /// default that method returns an empty list rather than null.
                /// </summary>
                public List<iActiveConnector> OfActivePortstub = new List<iActiveConnector>();
                /// <summary>
                /// Grows by one entry per single-argument OfActivePort call, duplicates included;
                /// the two-argument overload throws before it could add anything.
                /// </summary>
                public List<iActivePort> OfActivePort_CallList_Test = new List<iActivePort>();
            }

            /// <summary>
            /// An active port in which only five auto-properties hold values:
            /// RequirementsCompleted, Id, TableName, Index and AppConfigCompleted. The three
            /// field-like events also accept subscribers. Every other property accessor and method
            /// throws NotImplementedException when used.
            /// </summary>
            private class ActivePortStub : iActivePort
            {
                /// <summary>
                /// Reading the owning passive port throws.
                /// </summary>
                public iPassivePort Owner
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// The rerouting flag throws on both read and write.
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

                /// <summary>
                /// The Bounds_* properties and their change handlers throw in both directions;
                /// layout code that touches the port's bounds cannot run against this class.
                /// </summary>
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

                /// <summary>
                /// Reading the port's connectors throws; connector queries reach connectors only
                /// through OfActivePort on the active-connector class.
                /// </summary>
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

                /// <summary>
                /// Auto-property that starts false and keeps whatever is assigned, so code that
                /// sets or reads it runs without throwing.
                /// </summary>
                public bool RequirementsCompleted
                {
                    get;
                    set;
                }

                /// <summary>
                /// Auto-property that starts null until a caller assigns an Id.
                /// </summary>
                public string Id
                {
                    get;
                    set;
                }

                public void handler_ActivePort_RequirementsCompletedChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveText> ActiveTexts
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// The image and the X, Y, Width and Height values that follow throw on both read
                /// and write.
                /// </summary>
                public System.Windows.Media.Imaging.WriteableBitmap Image
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public int Height
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public int Width
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public int X
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public int Y
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Graphic.GridPoint Position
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

                /// <summary>
                /// Field-like event: subscribing works, but no member of this class raises it, and
                /// the same holds for the other two events declared here.
                /// </summary>
                public event Action<object> Event_BindTableNameChanged;

                public event Action<object> Event_BindIndexChanged;

                /// <summary>
                /// The binding index and table name throw on read and write, so code that resolves
                /// a port's binding fails; TableName and Index further down are the values that do
                /// hold data.
                /// </summary>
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

                public event Action<object> EventStatusChanged;

                /// <summary>
                /// Reading the status throws.
                /// </summary>
                public iStatus Status
                {
                    get { throw new NotImplementedException(); }
                }

                public void handler_StatusItem_StatusChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Each of the update helpers and GetHelper throws when called.
                /// </summary>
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

                /// <summary>
                /// The project reference throws on read and write.
                /// </summary>
                public Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore Project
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

                /// <summary>
                /// Auto-property that is null until assigned.
                /// </summary>
                public string TableName
                {
                    get;
                    set;
                }

                /// <summary>
                /// Auto-property that starts at 0 until assigned.
                /// </summary>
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

                /// <summary>
                /// This iDataItem comparison throws when called directly.
                /// </summary>
                public bool Equals(iDataItem Item)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// The value-change handler throws if it is invoked.
                /// </summary>
                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                    throw new NotImplementedException();
                }

                public bool IsCombination
                {
                    get { throw new NotImplementedException(); }
                }

                public bool ChangeOnlyOwnStatus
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

                public bool DebugActive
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

                /// <summary>
                /// Auto-property that starts false and keeps whatever is assigned.
                /// </summary>
                public bool AppConfigCompleted
                {
                    get;
                    set;
                }

                /// <summary>
                /// The overlay image throws on read and write.
                /// </summary>
                public iBaseImage OverlayAppConfig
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

            }

            private partial class ActiveConnectorStub : iActiveConnector
            {
                /// <summary>
                /// The three constructors differ only in how much they set. This one leaves Id null
                /// and Index unassigned. Each constructor writes the same fixed table name.
                /// Parameters share their names with the properties, so the this. prefix is what
                /// makes each line store into the property instead of assigning the parameter to
                /// itself.
                /// </summary>
                public ActiveConnectorStub(int Address, int Net, bool ForceConnect, bool Is_Source, bool Inverted)
                {
                    this.Address = Address;
                    this.Net = Net;
                    this.ForceConnect = ForceConnect;
                    this.Is_Source = Is_Source;
                    this.TableName = "ActiveConectors";
                    this.Inverted = Inverted;
                }

                /// <summary>
                /// Same as the first constructor, and also stores the given Id.
                /// </summary>
                public ActiveConnectorStub(int Address, int Net, bool ForceConnect, bool Is_Source, bool Inverted, string Id)
                {
                    this.Address = Address;
                    this.Net = Net;
                    this.ForceConnect = ForceConnect;
                    this.Is_Source = Is_Source;
                    this.Id = Id;
                    this.TableName = "ActiveConectors";
                    this.Inverted = Inverted;
                }

                /// <summary>
                /// Same as the second constructor, and also stores Index; Index is not declared in
                /// this part of the class.
                /// </summary>
                public ActiveConnectorStub(int Address, int Net, bool ForceConnect, bool Is_Source, bool Inverted, string Id, int Index)
                {
                    this.Address = Address;
                    this.Net = Net;
                    this.ForceConnect = ForceConnect;
                    this.Is_Source = Is_Source;
                    this.Id = Id;
                    this.TableName = "ActiveConectors";
                    this.Index = Index;
                    this.Inverted = Inverted;
                }


                /// <summary>
                /// The add and remove accessors throw, so unlike the field-like events in this
                /// class, merely subscribing or unsubscribing a handler raises
                /// NotImplementedException.
                /// </summary>
                public event Action<bool> Event_SourceFlagChanged
                {
                    add { throw new NotImplementedException(); }
                    remove { throw new NotImplementedException(); }
                }

                public List<iActiveText> ActiveTexts
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Reading the owning port throws, so a connector cannot be traced back to an
                /// ActivePortStub through this object.
                /// </summary>
                public iActivePort MyOwner
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Auto-property filled by every constructor and writable afterwards.
                /// </summary>
                public int Address
                {
                    get;
                    set;
                }

                /// <summary>
                /// Field-like event that accepts handlers and is never raised here.
                /// </summary>
                public event Action<object> Event_ADRESS_Changed;

                /// <summary>
                /// The connector link throws on read and write.
                /// </summary>
                public int ConnectorLink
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

                public event Action<object> Event_COMBINATION_CONNECTOR_Changed;

                /// <summary>
                /// The connected state throws on read and write.
                /// </summary>
                public bool Connected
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

                public event Action<object> Event_ConnectedChanged;

                /// <summary>
                /// The data direction and data type throw on read and write.
                /// </summary>
                public BaseConnectorDataDirection Data_Direction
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

                public event Action<object> Event_DataDirectionChanged;

                public string Data_Type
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

                public event Action<object> Event_DataTypeChanged;

                /// <summary>
                /// Auto-property filled by every constructor.
                /// </summary>
                public bool ForceConnect
                {
                    get;
                    set;
                }

                public event Action<object> Event_FORCE_CONNECT_Changed;

                /// <summary>
                /// The source-related flags and NeedRouting throw on read and write; Is_Source is
                /// the only source indicator that holds a value.
                /// </summary>
                public bool Has_Source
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

                public event Action<object> Event_HasSourceChanged;

                public bool SourceFlag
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

                public bool NeedRouting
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

                /// <summary>
                /// Auto-property that only the second and third constructors fill; after the first
                /// it is null.
                /// </summary>
                public string Id
                {
                    get;
                    set;
                }

                public event Action<object> Event_IDChanged;

                /// <summary>
                /// Auto-property filled by every constructor.
                /// </summary>
                public bool Inverted
                {
                    get;
                    set;
                }

                public event Action<object> Event_InvertedChanged;

                /// <summary>
                /// The layout id throws on read and write.
                /// </summary>
                public string Io_Lay_Id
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

                public event Action<object> Event_IO_LAY_IDChanged;

                /// <summary>
                /// Auto-property filled by every constructor; it, not SourceFlag or Has_Source,
                /// carries the source flag for this class.
                /// </summary>
                public bool Is_Source
                {
                    get;
                    set;
                }
            }
        }
    }
}
