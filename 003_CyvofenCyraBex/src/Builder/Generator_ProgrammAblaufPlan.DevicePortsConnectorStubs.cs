/*
 * Supplies hand-built test doubles for the NUnit fixture that exercises
 * Generator_ProgrammAblaufPlan's device port input and output processing. ActiveConnectorStub
 * stands in for an iActiveConnector, BaseConnectorStub for an iBaseConnector and ResourceItemStub
 * for an IResourceItem. Only a few members hold data. The active connector keeps Id, Net,
 * TableName and Index through auto-property setters. The other two stubs receive their values
 * through their constructors. Every other member throws NotImplementedException, so a test fails
 * at the exact member the generator touched that the test did not prepare. The stubs share no
 * state with each other.
 */
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.CyraBex.Builder
{
    partial class Generator_ProgrammAblaufPlan
    {
        #region Tests

        /// <summary>
        /// NunitTest fuer
        /// <see cref="Cyvofen.CyraBex.Builder.Generator_ProgrammAblaufPlan"/>
        /// </summary>
        [NUnit.Framework.TestFixture]
        public partial class Test_Process_DevicePortsInput_DevicePortsOutput
        {

            /// <summary>
            /// Stub fuer AktiveConnector mit einigen Schnittstellen
            /// </summary>
            public partial class ActiveConnectorStub : iActiveConnector
            {
                #region iHasActiveTexts implementierungen

                /// <summary>
                /// The events are field-like, so code under test can subscribe and unsubscribe
                /// without error. Only the properties and methods throw.
                /// </summary>
                public event System.Action<object> Event_ConnectedChanged;


                #endregion

                #region iActiveConnector implementierungen

                /// <summary>
                /// Both accessors throw, so reading or writing the direction through an
                /// iActiveConnector fails the test at once. BaseConnectorStub.DataDirection is the
                /// stub that stores a direction.
                /// </summary>
                public Cyvofen.Core.Interfaces.Enums.BaseConnectorDataDirection Data_Direction
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }

                public event System.Action<object> Event_DataDirectionChanged;

                public string Data_Type
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }
                public event System.Action<object> Event_DataTypeChanged;

                public bool ForceConnect
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }
                public event System.Action<object> Event_FORCE_CONNECT_Changed;

                public bool Has_Source
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }
                public event System.Action<object> Event_HasSourceChanged;

                /// <summary>
                /// This is one of the few stored values on this stub: whatever a test assigns is
                /// returned unchanged by later reads. It stays null until set.
                /// </summary>
                public string Id { get; set; }
                public event System.Action<object> Event_IDChanged;

                public bool Inverted
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }
                public event System.Action<object> Event_InvertedChanged;

                public string Io_Lay_Id
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }
                public event System.Action<object> Event_IO_LAY_IDChanged;

                /// <summary>
                /// The getter-only property mirrors a read-only interface member, so a test cannot
                /// preset it. Any read throws.
                /// </summary>
                public bool Is_Source
                {
                    get { throw new System.NotImplementedException(); }
                }
                public event System.Action<object> Event_IsSourceChanged;

                /// <summary>
                /// This plain auto-property holds the net number. It reads 0 until a test assigns
                /// one, so a connector that was never set up reports net 0 rather than throwing.
                /// </summary>
                public int Net { get; set; }
                public event System.Action<object> Event_NET_Changed;

                public string Unit
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }
                public event System.Action<object> Event_UnitChanged;

                public string Value
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }
                public event System.Action<object> Event_ValueChanged;

                #endregion

                #region iImageItem implementierungen

                /// <summary>
                /// The type comes from the WPF imaging namespace, so compiling the stub needs the
                /// same WPF references as the interface it implements.
                /// </summary>
                public System.Windows.Media.Imaging.WriteableBitmap Image
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }

                #endregion

                #region iSizeItem implementierungen

                public int Height
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }

                public int Width
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }
                #endregion

                #region iPositionItem implementierungen

                public int X
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }

                public int Y
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }
                /// <summary>
                /// Position, X and Y all throw, so nothing that reads layout coordinates can run
                /// against this stub.
                /// </summary>
                public Cyvofen.Core.Graphic.GridPoint Position
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }
                #endregion

                #region iBindItem implementierungen

                public event System.Action<object> Event_BindTableNameChanged;

                public event System.Action<object> Event_BindIndexChanged;

                public int BindIndex
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }
                public string BindTableName
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }
                #endregion

                #region iStatusItem implementierungen

                public event System.Action<object> EventStatusChanged;

                /// <summary>
                /// Only a getter exists, matching a read-only interface member. Any read throws.
                /// </summary>
                public iStatus Status
                {
                    get { throw new System.NotImplementedException(); }
                }


                /// <summary>
                /// Calling this handler throws, so if it is attached to a status event, the
                /// exception surfaces in whatever code raises that event.
                /// </summary>
                public void handler_StatusItem_StatusChanged(object sender) { throw new System.NotImplementedException(); }


                #endregion

                #region iProjectDataItem implementierungen

                /// <summary>
                /// All four update helpers and GetHelper throw. Any project update pass that
                /// reaches this stub stops with NotImplementedException.
                /// </summary>
                public IUpdateResult UpdateHelperPre_All() { throw new System.NotImplementedException(); }

                public IUpdateResult UpdateHelperPre_This() { throw new System.NotImplementedException(); }

                public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult) { throw new System.NotImplementedException(); }

                public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult) { throw new System.NotImplementedException(); }

                public void GetHelper() { throw new System.NotImplementedException(); }

                public Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore Project
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }

                public bool AutoUpdate
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }
                #endregion

                #region iDataItem implementierungen

                /// <summary>
                /// Reading Items throws, so code that enumerates a data item's elements cannot run
                /// against this stub.
                /// </summary>
                public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items { get { throw new System.NotImplementedException(); } }

                /// <summary>
                /// TableName and Index are plain auto-properties. Unlike BindTableName and
                /// BindIndex above, which throw, they keep whatever the test assigns.
                /// </summary>
                public string TableName { get; set; }

                public int Index { get; set; }

                /// <summary>
                /// Both accessors throw, so the delete marker can be neither read nor set.
                /// </summary>
                public bool ToDelete { get { throw new System.NotImplementedException(); } set { throw new System.NotImplementedException(); } }

                /// <summary>
                /// This overload takes an iDataItem and throws. It does not override
                /// object.Equals(object), so comparisons made through object keep reference
                /// equality.
                /// </summary>
                public bool Equals(iDataItem Item) { throw new System.NotImplementedException(); }

                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value) { throw new System.NotImplementedException(); }

                #endregion

                #region ActiveConnectorStub nicht von iDataItem


                /// <summary>
                /// These members sit outside the iDataItem region. Each accessor throws like the
                /// rest.
                /// </summary>
                public bool SourceFlag { get { throw new System.NotImplementedException(); } 
                                        set { throw new System.NotImplementedException(); } }

                public bool NeedRouting { get { throw new System.NotImplementedException(); } 
                                          set { throw new System.NotImplementedException(); } }

                /// <summary>
                /// This getter-only property throws, so the stub cannot report whether it is a
                /// combination connector.
                /// </summary>
                public bool IsCombinationConnector { get { throw new System.NotImplementedException(); } }

                /// <summary>
                /// Reading the hardware type throws here, just as it does on BaseConnectorStub.
                /// </summary>
                public Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp HardwareType { get { throw new System.NotImplementedException(); } }

                /// <summary>
                /// Both accessors throw, so a move-time rerouting flag can be neither read nor set
                /// on the stub.
                /// </summary>
                public bool ReRouteAtMove { get { throw new System.NotImplementedException(); } 
                                set { throw new System.NotImplementedException(); } }


                #endregion



                #region iActiveConnector neue Schnitte seit 2013/04/05
                /// <summary>
                /// ob dieser Connector auf die Combination-Connectoren zeigt
                /// </summary>
                public virtual bool IsCombinationInstanzConnector
                {
                    // The property is virtual, so a test can derive from the stub and override
                    // only this getter instead of running into the exception.
                    get { throw new System.NotImplementedException(); }
                }
                #endregion


                #region iActiveConnector neue Schnitte seit 2013/06/07
                /// <summary>
                /// Any read of IsFlag throws. The stub offers no way to mark a connector as a flag.
                /// </summary>
                public bool IsFlag
                {
                    get { throw new System.NotImplementedException(); }
                }
                #endregion
            }

            /// <summary>
            /// Stub fuer Base-Connector
            /// </summary>
            public class BaseConnectorStub : iBaseConnector
            {
                /// <summary>
                /// The constructor stores every value the stub supports. If type is omitted,
                /// ProcessType is default(BaseConnectorProcessType), the enum value 0. For example,
                /// passing Address 16 and IO_Mask 1 leaves both readable as 16u and 1u, with
                /// ProcessType at 0.
                /// </summary>
                public BaseConnectorStub(string Id, uint Address, uint IO_Mask, BaseConnectorDataDirection DataDirection,BaseConnectorProcessType type = default(BaseConnectorProcessType))
                {
                    this.Id = Id;
                    this.Address = Address;
                    this.IO_Mask = IO_Mask;
                    this.DataDirection = DataDirection;
                    ProcessType = type;
                }

                /// <summary>
                /// The direction has a public setter, so a test may change it after construction.
                /// </summary>
                public BaseConnectorDataDirection DataDirection { get; set; }


                /// <summary>
                /// DataType, ForceConnect, Position, Texte, HardwareType, DefaultValue, Owner and
                /// Pairing all throw when read.
                /// </summary>
                public BaseConnectorDataType DataType
                {
                    get { throw new System.NotImplementedException(); }
                }

                public bool ForceConnect
                {
                    get { throw new System.NotImplementedException(); }
                }

                public iBasePosition Position
                {
                    get { throw new System.NotImplementedException(); }
                }

                public iBaseText[] Texte
                {
                    get { throw new System.NotImplementedException(); }
                }

                public ConnectorHardwareTyp HardwareType
                {
                    get { throw new System.NotImplementedException(); }
                }

                public uint? DefaultValue
                {
                    get { throw new System.NotImplementedException(); }
                }

                public string Id { get; set; } // set nur fuer Stub

                public IBaseIdObject Owner
                {
                    get { throw new System.NotImplementedException(); }
                }

                /// <summary>
                /// Find throws for every id, so any lookup through this connector ends the test.
                /// </summary>
                public IBaseIdObject Find(string Id)
                {
                    throw new System.NotImplementedException(); 
                }

                /// <summary>
                /// Address and IO_Mask are unsigned and stored exactly as passed, with no masking
                /// or range check. Tests may also overwrite them later.
                /// </summary>
                public uint Address { get; set; }

                public uint IO_Mask { get; set; }

                public string Pairing { get { throw new System.NotImplementedException(); } }

                /// <summary>
                /// The private setter fixes ProcessType once the constructor has run.
                /// </summary>
                public BaseConnectorProcessType ProcessType { get; private set; }
            }
            
            /// <summary>
            /// Stub fuer ResourceItem
            /// </summary>
            public class ResourceItemStub : IResourceItem
            {
                /// <summary>
                /// The constructor records only Index and Mapping. Reading any other resource
                /// member throws.
                /// </summary>
                public ResourceItemStub(int Index, int Mapping) 
                {
                    this.Index = Index;
                    this.Mapping = Mapping;
                }

                public ResourceType Type
                {
                    get { throw new System.NotImplementedException(); }
                }

                /// <summary>
                /// Mapping has a public setter, so a test can change the mapping after
                /// construction.
                /// </summary>
                public int Mapping { get; set; }


                public int Address
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }

                /// <summary>
                /// This public getter answers calls made on a ResourceItemStub reference. Calls
                /// made through IResourceItem reach the explicit implementation below instead. Both
                /// throw.
                /// </summary>
                public int AddressOut
                {
                    get { throw new System.NotImplementedException(); }
                }

                /// <summary>
                /// Index is stored as given and can be changed afterwards.
                /// </summary>
                public int Index { get; set; }

                public int BindIndex
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }

                public string BindTableName
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }

                /// <summary>
                /// This explicit implementation satisfies the interface's read-write AddressOut.
                /// The public read-only AddressOut above cannot satisfy it.
                /// </summary>
                int IResourceItem.AddressOut { get { throw new System.NotImplementedException(); } set { throw new System.NotImplementedException(); } }


                public bool Internal
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }

                #region iProjectDataItem implementierungen
                public Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore Project
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }

                public bool AutoUpdate
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }
                #endregion

                #region iDataItem implementierungen

                public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items { get { throw new System.NotImplementedException(); } }

                /// <summary>
                /// Here TableName throws, whereas on ActiveConnectorStub it is a stored
                /// auto-property.
                /// </summary>
                public string TableName
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }

                public bool ToDelete { get { throw new System.NotImplementedException(); } set { throw new System.NotImplementedException(); } }


                /// <summary>
                /// Every update helper and GetHelper throws, so the resource item cannot take part
                /// in a project update pass.
                /// </summary>
                public IUpdateResult UpdateHelperPre_All() { throw new System.NotImplementedException(); }

                public IUpdateResult UpdateHelperPre_This() { throw new System.NotImplementedException(); }

                public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult) { throw new System.NotImplementedException(); }

                public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult) { throw new System.NotImplementedException(); }

                public void GetHelper() { throw new System.NotImplementedException(); }


                /// <summary>
                /// Equals(iDataItem) throws. Reference equality via object.Equals is unaffected.
                /// </summary>
                public bool Equals(iDataItem Item) { throw new System.NotImplementedException(); }

                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value) { throw new System.NotImplementedException(); }
                #endregion

            }
        }

        #endregion
    }
}
