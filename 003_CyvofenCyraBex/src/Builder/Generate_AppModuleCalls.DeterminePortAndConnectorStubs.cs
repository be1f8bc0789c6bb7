/*
 * Supplies three bare implementations of iActivePort, iActiveConnector and IBaseAppModule, nested
 * in Test_determine inside Generate_AppModuleCalls. Only the auto-properties keep data: a port's
 * RequirementsCompleted, Id, TableName, Index and AppConfigCompleted, and a connector's Address,
 * Net, ForceConnect, Is_Source, Inverted, Id, TableName and Index. Almost every other accessor,
 * handler and method throws NotImplementedException. ActiveConnectorStub gets its data through its
 * constructors, while the port's data properties are assigned directly. The stubs share no state
 * and hold no references to each other; a port's ActiveConnectors throws, so it cannot reach any
 * connector stub.
 */
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using System;
using System.Collections.Generic;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.CyraBex.Builder
{
    public partial class Generate_AppModuleCalls
    {
        partial class Test_determine
        {
            partial class ActivePortStub : iActivePort
            {

                /// <summary>
                /// ReRouteAtMove, like most members of ActivePortStub, throws
                /// NotImplementedException on both get and set. Any code path run against this type
                /// must stay on the auto-properties and the field-like events, or it fails at the
                /// first other member it touches.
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

                /// <summary>
                /// One of the few port members that can be written. It is a plain auto-property
                /// that starts false and keeps whatever is assigned. Setting it raises no event and
                /// runs no handler, and handler_ActivePort_RequirementsCompletedChanged below
                /// throws rather than reading it.
                /// </summary>
                public bool RequirementsCompleted { get; set; }

                /// <summary>
                /// Throws on both get and set, so nothing can mark the port image for a rebuild.
                /// Image itself also throws, so no bitmap can be stored on this port either.
                /// </summary>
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
                /// Each of the four bounds handlers throws. If one of them is attached to an event
                /// and that event is raised, NotImplementedException reaches the code that raised
                /// it.
                /// </summary>
                public void handler_ActivePort_BoundsHeightChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// The four Bounds_* properties, and Height, Width, X, Y and Position further down,
                /// all throw on get and set. A port of this type can hold no geometry, so code that
                /// needs coordinates fails at the first read.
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
                /// Getter-only, and it throws. A port of this type has no connector list, so
                /// connectors built with ActiveConnectorStub are never reachable from it through
                /// this property.
                /// </summary>
                public List<iActiveConnector> ActiveConnectors
                {
                    get { throw new NotImplementedException(); }
                }

                public void handler_ActivePort_BoundsWidthChanged(object sender)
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

                public void handler_ActivePort_BoundsXChanged(object sender)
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

                public void handler_ActivePort_BoundsYChanged(object sender)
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

                /// <summary>
                /// Plain auto-property, null until something assigns it. It takes any string,
                /// including duplicates or an empty value, because nothing checks it.
                /// </summary>
                public string Id { get; set; }

                public void handler_ActivePort_RequirementsCompletedChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Throws like ActiveConnectors, so no text items can be reached from the port.
                /// </summary>
                public List<iActiveText> ActiveTexts
                {
                    get { throw new NotImplementedException(); }
                }

                public System.Windows.Media.Imaging.WriteableBitmap Image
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

                public Core.Graphic.GridPoint Position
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



                #region iBindItem Implementation
                /// <summary>
                /// These are field-like events, so adding and removing handlers succeeds without
                /// throwing. BindIndex and BindTableName just below are different: they throw on
                /// every get and set.
                /// </summary>
                public event Action<object> Event_BindTableNameChanged;
                public event Action<object> Event_BindIndexChanged;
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
                #endregion

                /// <summary>
                /// Also a field-like event, so attaching a handler works. Status and
                /// handler_StatusItem_StatusChanged throw, so no status can be read from the port
                /// or pushed into it.
                /// </summary>
                public event Action<object> EventStatusChanged;

                public iStatus Status
                {
                    get { throw new NotImplementedException(); }
                }

                public void handler_StatusItem_StatusChanged(object sender)
                {
                    throw new NotImplementedException();
                }
                /// <summary>
                /// The four UpdateHelper methods and GetHelper all throw. An update pass that calls
                /// them on this port ends in NotImplementedException instead of returning an
                /// IUpdateResult, so the merged-result arguments of the Post methods are never
                /// looked at.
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
                /// Throws on get and set, so the port cannot be tied to an IProjectCore, and
                /// AutoUpdate below cannot be switched either.
                /// </summary>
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

                /// <summary>
                /// Items throws, so the element collection cannot be read. Only TableName and
                /// Index, next, keep the data-item identity of the port.
                /// </summary>
                public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// TableName and Index are auto-properties with no initializer. Unless they are
                /// assigned, TableName is null and Index is 0.
                /// </summary>
                public string TableName { get; set; }

                public int Index { get; set; }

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
                /// Equals(iDataItem) throws instead of comparing. A lookup or comparison that goes
                /// through this overload fails rather than returning false.
                /// </summary>
                public bool Equals(iDataItem Item)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Throws. If this is wired to a value-changed source, every raise passes
                /// NotImplementedException back to that source.
                /// </summary>
                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// IsCombination, ChangeOnlyOwnStatus and DebugActive all throw, so none of these
                /// flags can be read or set on a port of this type.
                /// </summary>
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
                /// Auto-property like RequirementsCompleted, false until set. OverlayAppConfig
                /// below throws, so no overlay image goes with this flag.
                /// </summary>
                public bool AppConfigCompleted { get; set; }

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

            /// <summary>
            /// Unlike the port type, this class is not partial and has no parameterless
            /// constructor. Each instance comes from one of three constructors, and each
            /// constructor takes one more field than the last. All three set TableName to the same
            /// fixed string, so every connector reports the same table whatever arguments it gets.
            /// </summary>
            class ActiveConnectorStub : iActiveConnector
            {
                /// <summary>
                /// Example: new ActiveConnectorStub(5, 2, false, true, false) gives Address 5, Net
                /// 2, ForceConnect false, Is_Source true and Inverted false. Id stays null and
                /// Index stays 0 because this overload does not set them.
                /// </summary>
                public ActiveConnectorStub(int Address, int Net, bool ForceConnect, bool Is_Source , bool Inverted)
                {
                    this.Address = Address;
                    this.Net = Net;
                    this.ForceConnect = ForceConnect;
                    this.Is_Source = Is_Source;
                    // This literal appears in all three constructors. Change all three together,
                    // or connectors made through different overloads will report different tables.
                    this.TableName = "ActiveConectors";
                    this.Inverted = Inverted;
                }
                /// <summary>
                /// Same as the first constructor, plus Id. The string is stored as given, so null
                /// or duplicate ids are accepted.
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
                /// Adds Index to the Id overload. It is the only constructor that can give Index a
                /// value other than 0. For example, passing "A" and 3 gives Id "A", Index 3 and the
                /// fixed TableName.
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
                public List<iActiveText> ActiveTexts
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Throws, so a connector cannot be traced back to its owning iActivePort. Any code
                /// that walks from a connector to its port fails here.
                /// </summary>
                public iActivePort MyOwner
                {
                    get { throw new NotImplementedException(); }
                }


                /// <summary>
                /// Set by every constructor. Writing it later does not raise Event_ADRESS_Changed,
                /// because the auto-property setter contains no event code. Net and the other
                /// auto-properties behave the same way.
                /// </summary>
                public int Address { get; set; }

                /// <summary>
                /// Like every event in this class except Event_SourceFlagChanged, this is
                /// field-like, so subscribing succeeds.
                /// </summary>
                public event Action<object> Event_ADRESS_Changed;

                /// <summary>
                /// ConnectorLink throws on get and set, so no link value can be stored alongside
                /// Address and Net.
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
                /// Connected throws on get and set, so connection state can be neither recorded nor
                /// queried on a connector of this type.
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
                /// Data_Direction and Data_Type both throw, so a connector of this type carries no
                /// data direction or type.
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
                /// Set by every constructor. Changing it later raises no
                /// Event_FORCE_CONNECT_Changed.
                /// </summary>
                public bool ForceConnect { get; set; }

                public event Action<object> Event_FORCE_CONNECT_Changed;



                /// <summary>
                /// Has_Source and SourceFlag throw. Is_Source, an auto-property set by the
                /// constructors, is the only source-related value a connector here can hold.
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

                /// <summary>
                /// NeedRouting throws on get and set, so no routing request can be marked on the
                /// connector.
                /// </summary>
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
                /// Null when the first constructor was used. Otherwise it holds exactly the string
                /// the caller passed.
                /// </summary>
                public string Id { get; set; }

                public event Action<object> Event_IDChanged;

                /// <summary>
                /// Set by every constructor as the last step. Later writes raise no
                /// Event_InvertedChanged.
                /// </summary>
                public bool Inverted { get; set; }

                public event Action<object> Event_InvertedChanged;

                /// <summary>
                /// Io_Lay_Id throws on get and set, so only Id holds an identifier for the
                /// connector.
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

                public bool Is_Source { get; set; }

                public event Action<object> Event_IsSourceChanged;

                /// <summary>
                /// IsCombinationConnector throws, as do IsCombinationInstanzConnector and IsFlag
                /// below. Any check that classifies a connector of this type fails.
                /// </summary>
                public bool IsCombinationConnector
                {
                    get { throw new NotImplementedException(); }
                }

                public int Net { get; set; }

                public event Action<object> Event_NET_Changed;

                /// <summary>
                /// This is the one event in the class with explicit add and remove accessors, and
                /// both throw. Even subscribing a handler raises NotImplementedException, unlike
                /// every other event here.
                /// </summary>
                public event Action<bool> Event_SourceFlagChanged
                {
                    add
                    {
                        throw new NotImplementedException();
                    }
                    remove
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// Unit and Value throw on get and set, so the connector carries no unit and no
                /// value.
                /// </summary>
                public string Unit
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

                public event Action<object> Event_UnitChanged;

                public string Value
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
                /// Field-like events, so handlers can be attached. BindIndex and BindTableName
                /// below throw on any access.
                /// </summary>
                public event Action<object> Event_ValueChanged;
                public event Action<object> Event_BindTableNameChanged;
                public event Action<object> Event_BindIndexChanged;
                /// <summary>
                /// Image and the geometry properties that follow throw, just as on the port type,
                /// so a connector here has no position or size.
                /// </summary>
                public System.Windows.Media.Imaging.WriteableBitmap Image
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

                public Core.Graphic.GridPoint Position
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
                /// <summary>
                /// EventStatusChanged accepts subscribers, but Status and
                /// handler_StatusItem_StatusChanged throw.
                /// </summary>
                public event Action<object> EventStatusChanged;

                public iStatus Status
                {
                    get { throw new NotImplementedException(); }
                }
                public void handler_StatusItem_StatusChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// The update helpers and GetHelper throw here exactly as they do on the port, so
                /// an update pass over connectors of this type cannot complete.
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
                /// Project and AutoUpdate throw on get and set, so a connector cannot be tied to a
                /// project or have automatic updating switched.
                /// </summary>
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

                /// <summary>
                /// Overwritten by every constructor with the fixed table name, so its initial null
                /// is never seen on a constructed instance. Index is set only by the third
                /// constructor.
                /// </summary>
                public string TableName { get; set; }

                public int Index { get; set; }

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
                /// Throws instead of comparing, the same as the port version.
                /// </summary>
                public bool Equals(iDataItem Item)
                {
                    throw new NotImplementedException();
                }

                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// HardwareType throws, so no ConnectorHardwareTyp value can be read from a
                /// connector of this type.
                /// </summary>
                public ConnectorHardwareTyp HardwareType
                {
                    get { throw new NotImplementedException(); }
                }


                /// <summary>
                /// Throws on get and set, like the port's ReRouteAtMove.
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

                /// <summary>
                /// The only virtual member in the class. A subclass can override this getter to
                /// return a real value, while the other throwing members can only be hidden.
                /// </summary>
                public virtual bool IsCombinationInstanzConnector
                {
                    get { throw new NotImplementedException(); }
                }

                public bool IsFlag
                {
                    get { throw new NotImplementedException(); }
                }
            }

            partial class BaseAppModuleStub : IBaseAppModule
            {

                /// <summary>
                /// Every getter declared in BaseAppModuleStub throws. It satisfies IBaseAppModule
                /// as a type only, and reading any of its properties fails.
                /// </summary>
                public bool AesEncrypted
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// AnzahlFixInputs and AnzahlMaxInputs are unsigned and getter-only, and both
                /// throw. No count can be read, so even a 0 cannot be returned.
                /// </summary>
                public uint AnzahlFixInputs
                {
                    get { throw new NotImplementedException(); }
                }

                public uint AnzahlMaxInputs
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// BinaryFile and BinaryFileSimulation both throw, so neither path can be read from
                /// this module type.
                /// </summary>
                public string BinaryFile
                {
                    get { throw new NotImplementedException(); }
                }

                public string BinaryFileSimulation
                {
                    get { throw new NotImplementedException(); }
                }
            }
        }
    }
}
