/*
 * Holds a byte-coded command enum, a one-method address contract, and three test doubles nested
 * inside an NUnit fixture of the partial Generator_ProgrammAblaufPlan class. The doubles let a
 * test build connector and resource objects with just the values it needs: Id, Net, TableName and
 * Index on the active connector; Id, Address, IO_Mask, DataDirection and ProcessType on the base
 * connector; Index and Mapping on the resource item. The other properties and methods declared
 * here throw NotImplementedException. A test that sends these objects into code reading any other
 * member fails with that exception instead of getting a default value. No call order is needed;
 * the constructors set everything that is stored.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using NUnit.Framework;
using Cyvofen.Core.Interfaces.Enums;

namespace Cyvofen.Fmsc.Build
{
    public partial class Generator_ProgrammAblaufPlan
    {
        /// <summary>
        /// Each command is stored as a single byte, and the values are fixed by hand rather than
        /// counted. They run from 1 to 33 with gaps, so every member fits easily within the byte
        /// range. No member has the value 0, so default(Befehle) is not a named command, and
        /// Enum.IsDefined returns false for it. The gap values 9, 11, 14 and 17 also have no
        /// member. A byte with one of those values cast to Befehle gives an unnamed value, which a
        /// switch over the named members will not match.
        /// </summary>
        internal enum Befehle : byte
        {
            MERKER_aus_GERAET_INPUT_BOOL = 1,
            MERKER_aus_GERAET_OUTPUT_BOOL = 2,
            MERKER_aus_GERAET_INPUT_8BIT = 3,
            MERKER_aus_GERAET_OUTPUT_8BIT = 4,
            MERKER_aus_GERAET_INPUT_16BIT = 5,
            MERKER_aus_GERAET_OUTPUT_16BIT = 6,
            MERKER_aus_GERAET_INPUT_32BIT = 7,
            MERKER_aus_GERAET_OUTPUT_32BIT = 8,
            /// <summary>
            /// The value is derived from another member: MERKER_aus_GERAET_OUTPUT_BOOL is 2, so
            /// this member is 2 + 8 = 10. Changing that earlier member moves this one with it. It
            /// could then collide with a hand-numbered member, for example 12 if the base became 4.
            /// </summary>
            MERKER_in_GERAET_OUTPUT_BOOL = (MERKER_aus_GERAET_OUTPUT_BOOL + 8),
            /// <summary>
            /// The numbering jumps from 10 to 12 and later to 15 and 18, leaving 11, 14 and 17
            /// unassigned. Adding a member with one of those values is possible without shifting
            /// any existing code.
            /// </summary>
            MERKER_in_RESET_GERAET_INPUT_8BIT = 12,
            MERKER_in_GERAET_OUTPUT_8BIT = 13,
            MERKER_in_RESET_GERAET_INPUT_16BIT = 15,
            MERKER_in_GERAET_OUTPUT_16BIT = 16,
            MERKER_in_RESET_GERAET_INPUT_32BIT = 18,
            MERKER_in_GERAET_OUTPUT_32BIT = 19,
            /// <summary>
            /// From here to the end the values are consecutive, 20 through 33, with no gaps.
            /// </summary>
            MERKER_in_UEBERGABE = 20,
            MERKER_in_UEBERGABE_INVERS = 21,
            TIMER_in_UEBERGABE = 22,
            PARAMETER_in_UEBERGABE = 23,
            KONSTANTE_in_UEBERGABE = 24,
            MERKER_aus_RUECKGABE = 25,
            MERKER_aus_RUECKGABE_INVERS = 26,
            TIMER_RESET_aus_MERKER = 27,
            STARTE_APP_MODUL = 28,
            GERAETE_START = 29,
            GERAETE_ENDE = 30,
            /// <summary>
            /// PAP_ENDE is 31 and is not the highest value, because 32 and 33 follow it. Code that
            /// treats 31 as the last valid byte would reject those two.
            /// </summary>
            PAP_ENDE = 31,
            TIMER_RESET_aus_RUECKGABE = 32,
            RUECKGABE_NOOP = 33,
        }

        /// <summary>
        /// Interface for Data definitions
        /// </summary>
        public interface IDataOperation
        {
            /// <summary>
            /// Only the contract is declared: implementers return an int, and nothing here fixes
            /// its range or whether it may be negative.
            /// </summary>
            int Address();
        }

        [TestFixtureAttribute]
        public partial class Test_Process_DevicePortsInput_DevicePortsOutput
        {
            public partial class ActiveConnectorStub : iActiveConnector
            {
                /// <summary>
                /// Every event in this class uses a private delegate field behind explicit add and
                /// remove accessors. Subscribing and unsubscribing therefore work without throwing,
                /// unlike most properties here. No code in this class invokes these fields, so
                /// subscribers declared here are stored but not called by it.
                /// </summary>
                event Action<object> _Event_ConnectedChanged;
                public event Action<object> Event_ConnectedChanged
                {
                    // += combines the handler into the delegate's invocation list. If the field is
                    // null, the result is just the new handler. Adding the same handler twice
                    // makes it run twice if the delegate is ever invoked.
                    add { _Event_ConnectedChanged += value; }
                    // -= removes the last matching occurrence of the handler. Removing a handler
                    // that was never added leaves the field unchanged and does not throw.
                    remove { _Event_ConnectedChanged -= value; }
                }

                #region Implementation of IHasDataType

                /// <summary>
                /// Both accessors throw, so code under test that reads or writes the data direction
                /// of this connector fails. Tests needing a direction use
                /// BaseConnectorStub.DataDirection instead, which stores its value.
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
                /// <summary>
                /// The same accessor pattern as the other events: handlers are kept in the private
                /// field, and nothing in this class raises them.
                /// </summary>
                event Action<object> _Event_DataDirectionChanged;
                public event Action<object> Event_DataDirectionChanged
                {
                    add { _Event_DataDirectionChanged += value; }
                    remove { _Event_DataDirectionChanged -= value; }
                }

                /// <summary>
                /// Throws on get and set, like Data_Direction above, so the data type cannot be
                /// supplied through this stub.
                /// </summary>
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
                event Action<object> _Event_DataTypeChanged;
                public event Action<object> Event_DataTypeChanged
                {
                    add { _Event_DataTypeChanged += value; }
                    remove { _Event_DataTypeChanged -= value; }
                }

                #endregion

                #region Implementation of IHasForceConnect

                /// <summary>
                /// ForceConnect here has a setter that also throws. BaseConnectorStub.ForceConnect
                /// is get-only and throws too, so neither double can report a force-connect value.
                /// </summary>
                public bool ForceConnect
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
                event Action<object> _Event_FORCE_CONNECT_Changed;
                public event Action<object> Event_FORCE_CONNECT_Changed
                {
                    add { _Event_FORCE_CONNECT_Changed += value; }
                    remove { _Event_FORCE_CONNECT_Changed -= value; }
                }

                #endregion

                #region Implementation of IHasHasSource

                /// <summary>
                /// Has_Source and Is_Source both throw. Code under test that asks either question
                /// about this stub stops with NotImplementedException.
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
                event Action<object> _Event_HasSourceChanged;
                public event Action<object> Event_HasSourceChanged
                {
                    add { _Event_HasSourceChanged += value; }
                    remove { _Event_HasSourceChanged -= value; }
                }

                #endregion

                #region Implementation of IHasId

                /// <summary>
                /// Id is an auto-property, one of the four members of this class that actually
                /// store a value. It starts as null until a test assigns it. Setting it does not
                /// raise Event_IDChanged.
                /// </summary>
                public string Id { get; set; }
                event Action<object> _Event_IDChanged;
                public event Action<object> Event_IDChanged
                {
                    add { _Event_IDChanged += value; }
                    remove { _Event_IDChanged -= value; }
                }

                #endregion

                #region Implementation of IHasInverted

                /// <summary>
                /// Inverted throws in both directions, so an inversion flag cannot be set up
                /// through this stub.
                /// </summary>
                public bool Inverted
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
                event Action<object> _Event_InvertedChanged;
                public event Action<object> Event_InvertedChanged
                {
                    add { _Event_InvertedChanged += value; }
                    remove { _Event_InvertedChanged -= value; }
                }

                #endregion

                #region Implementation of IHasIo_Lay_Id

                /// <summary>
                /// Io_Lay_Id throws on get and set.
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
                event Action<object> _Event_IO_LAY_IDChanged;
                public event Action<object> Event_IO_LAY_IDChanged
                {
                    add { _Event_IO_LAY_IDChanged += value; }
                    remove { _Event_IO_LAY_IDChanged -= value; }
                }

                #endregion

                #region Implementation of IHasIs_Source

                /// <summary>
                /// Is_Source is get-only and throws, so there is no way to make this stub report
                /// itself as a source.
                /// </summary>
                public bool Is_Source
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }
                event Action<object> _Event_IsSourceChanged;
                public event Action<object> Event_IsSourceChanged
                {
                    add { _Event_IsSourceChanged += value; }
                    remove { _Event_IsSourceChanged -= value; }
                }

                #endregion

                #region Implementation of IHasNet

                /// <summary>
                /// Net is an auto-property defaulting to 0 and is freely settable. Assigning it
                /// does not fire Event_NET_Changed, because the setter is the compiler-generated
                /// one and never touches the event field.
                /// </summary>
                public int Net { get; set; }
                event Action<object> _Event_NET_Changed;
                public event Action<object> Event_NET_Changed
                {
                    add { _Event_NET_Changed += value; }
                    remove { _Event_NET_Changed -= value; }
                }

                #endregion

                #region Implementation of IHasUnit

                /// <summary>
                /// Unit and Value both throw in both accessors. Neither can be read back after
                /// being set.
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
                event Action<object> _Event_UnitChanged;
                public event Action<object> Event_UnitChanged
                {
                    add { _Event_UnitChanged += value; }
                    remove { _Event_UnitChanged -= value; }
                }

                #endregion

                #region Implementation of IHasValue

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
                event Action<object> _Event_ValueChanged;
                public event Action<object> Event_ValueChanged
                {
                    add { _Event_ValueChanged += value; }
                    remove { _Event_ValueChanged -= value; }
                }

                #endregion

                #region Implementation of IHasImage

                /// <summary>
                /// The type is the WPF WriteableBitmap from System.Windows.Media.Imaging, so
                /// compiling this stub requires the WPF assemblies to be referenced even though the
                /// accessors only throw.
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

                #endregion

                #region Implementation of IHasSize

                /// <summary>
                /// Height and Width, like X, Y and Position below, throw on any access, so layout
                /// code cannot size this stub.
                /// </summary>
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

                #endregion

                #region Implementation of IHasPosition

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

                /// <summary>
                /// Position is a separate property from X and Y, not computed from them. All three
                /// throw, so none can stand in for the others.
                /// </summary>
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

                #endregion

                #region Implementation of IHasBind

                /// <summary>
                /// Both binding events store handlers like the other events, while BindIndex and
                /// BindTableName below throw. Subscribing works, but reading the bound values does
                /// not.
                /// </summary>
                event Action<object> _Event_BindTableNameChanged;
                public event Action<object> Event_BindTableNameChanged
                {
                    add { _Event_BindTableNameChanged += value; }
                    remove { _Event_BindTableNameChanged -= value; }
                }

                event Action<object> _Event_BindIndexChanged;
                public event Action<object> Event_BindIndexChanged
                {
                    add { _Event_BindIndexChanged += value; }
                    remove { _Event_BindIndexChanged -= value; }
                }

                /// <summary>
                /// Throws on get and set, as does BindTableName. Only the plain TableName and Index
                /// properties further down hold values.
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

                #endregion

                #region Implementation of IHasStatus

                /// <summary>
                /// The status event stores handlers, but the Status getter below throws, so no
                /// status object can be read from this stub.
                /// </summary>
                event Action<object> _EventStatusChanged;
                public event Action<object> EventStatusChanged
                {
                    add { _EventStatusChanged += value; }
                    remove { _EventStatusChanged -= value; }
                }

                public iStatus Status
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// Throws when called. If a test subscribes this method to another object's status
                /// event and that event fires, the exception propagates back into the object
                /// raising it.
                /// </summary>
                public void handler_StatusItem_StatusChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region Implementation of iDataItem

                /// <summary>
                /// All four UpdateHelper methods and GetHelper throw, so any update pass that
                /// visits this stub stops at its first call here.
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

                #endregion

                #region Implementation of IUpdateHelper

                /// <summary>
                /// Project throws on get and set, so the stub cannot be attached to a project core.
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

                #endregion

                #region Implementation of IHasAutoUpdate

                /// <summary>
                /// AutoUpdate throws on get and set.
                /// </summary>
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

                #endregion

                #region Implementation of IDataItemElement

                /// <summary>
                /// Items is get-only and throws, so code that walks child elements cannot enumerate
                /// this stub, not even as an empty collection.
                /// </summary>
                public ObservableCollection<IDataItemElement> Items
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                #endregion

                #region Implementation of IDataItemElement

                /// <summary>
                /// TableName is a stored auto-property that defaults to null. It is separate from
                /// BindTableName above, which throws.
                /// </summary>
                public string TableName { get; set; }

                #endregion

                #region Implementation of IDataItemElement

                /// <summary>
                /// Index is a stored auto-property defaulting to 0. Together with TableName it is
                /// the usual way a test identifies this connector's row.
                /// </summary>
                public int Index { get; set; }

                #endregion

                #region Implementation of IDataItemElement

                /// <summary>
                /// ToDelete throws on get and set.
                /// </summary>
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

                #endregion

                #region Implementation of IEquatable<iDataItem>

                /// <summary>
                /// Equals throws, so any comparison that goes through this overload fails instead
                /// of returning true or false.
                /// </summary>
                public bool Equals(iDataItem Item)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region Implementation of Action<object,string,int,string,object>

                /// <summary>
                /// Throws when called, with the same propagation into a raising event as
                /// handler_StatusItem_StatusChanged.
                /// </summary>
                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region Implementation of iConnector

                /// <summary>
                /// The routing-related flags SourceFlag, NeedRouting and ReRouteAtMove throw on
                /// both get and set.
                /// </summary>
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
                /// IsCombinationConnector and HardwareType are get-only and throw.
                /// </summary>
                public bool IsCombinationConnector
                {
                    get { throw new NotImplementedException(); }
                }

                public ConnectorHardwareTyp HardwareType
                {
                    get { throw new NotImplementedException(); }
                }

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
                /// This is the only virtual member of this class, so a derived test double can
                /// override it to return a value. The non-virtual members cannot be replaced that
                /// way.
                /// </summary>
                public virtual bool IsCombinationInstanzConnector
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                #region Implementation of iConnectorHasFlag

                /// <summary>
                /// IsFlag is get-only and throws, so this stub can never answer whether it is a
                /// flag.
                /// </summary>
                public bool IsFlag
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                #endregion
            }

            /// <summary>
            /// A lightweight iBaseConnector that keeps the five values passed to its constructor
            /// and throws from every other member declared here.
            /// </summary>
            public class BaseConnectorStub : iBaseConnector
            {
                /// <summary>
                /// The parameters share names with the properties, so this. is required on the
                /// first four assignments. Without it, each parameter would be assigned to itself
                /// and the property would stay at its default.
                /// </summary>
                public BaseConnectorStub(string Id, uint Address, uint IO_Mask, BaseConnectorDataDirection DataDirection, BaseConnectorProcessType type)
                {
                    this.Id = Id;
                    this.Address = Address;
                    this.IO_Mask = IO_Mask;
                    this.DataDirection = DataDirection;
                    // No parameter is named ProcessType, so the plain name refers to the property.
                    // Its private setter means this constructor is the only place the value is
                    // set.
                    ProcessType = type;
                }

                #region Implementation of iBaseConnector

                /// <summary>
                /// DataDirection has a public setter, so a test can change it after construction,
                /// unlike ProcessType.
                /// </summary>
                public BaseConnectorDataDirection DataDirection { get; set; }

                /// <summary>
                /// DataType throws, so this stub carries a direction but no data type.
                /// </summary>
                public BaseConnectorDataType DataType
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// ForceConnect is get-only and throws.
                /// </summary>
                public bool ForceConnect
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Position throws, as does Texte below.
                /// </summary>
                public iBasePosition Position
                {
                    get { throw new NotImplementedException(); }
                }

                public iBaseText[] Texte
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// HardwareType is get-only and throws.
                /// </summary>
                public ConnectorHardwareTyp HardwareType
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// The nullable return could express that no default exists, but the getter throws
                /// instead of returning null, so callers cannot check it.
                /// </summary>
                public uint? DefaultValue
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                #region Implementation of iBaseHasId

                /// <summary>
                /// Id is stored from the constructor and stays publicly settable afterwards.
                /// </summary>
                public string Id { get; set; }

                #endregion

                #region Implementation of iBaseIdObject

                /// <summary>
                /// Owner throws, so an ownership walk upward from this connector stops with an
                /// exception.
                /// </summary>
                public IBaseIdObject Owner
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Find throws for every id, including this stub's own.
                /// </summary>
                public IBaseIdObject Find(string Id)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region Implementation of iBaseConnectorAddress

                /// <summary>
                /// Address holds the full uint given to the constructor. No range check or masking
                /// is applied here.
                /// </summary>
                public uint Address { get; set; }

                #endregion

                #region Implementation of iBaseConnectorIO_Mask

                /// <summary>
                /// IO_Mask is stored as given. For example, a mask of 0x1 stays 0x1, and nothing
                /// combines it with Address in this class.
                /// </summary>
                public uint IO_Mask { get; set; }

                #endregion

                #region Implementation of iBaseConnectorPairing

                /// <summary>
                /// Pairing throws when read.
                /// </summary>
                public string Pairing
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                #region Implementation of iBaseProcessType

                /// <summary>
                /// The private setter locks the process type after construction. To test another
                /// type, create a new stub.
                /// </summary>
                public BaseConnectorProcessType ProcessType { get; private set; }

                #endregion
            }

            /// <summary>
            /// An IResourceItem double that keeps only Index and Mapping and throws from the other
            /// members declared here.
            /// </summary>
            public class ResourceItemStub : IResourceItem
            {
                /// <summary>
                /// As in BaseConnectorStub, this. separates the properties from the same-named
                /// parameters. Without it, both would remain 0.
                /// </summary>
                public ResourceItemStub(int Index, int Mapping)
                {
                    this.Index = Index;
                    this.Mapping = Mapping;
                }

                #region Implementation of IResourceItem

                public ResourceType Type
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Mapping is a stored int with no range check, so negative values are kept as
                /// given.
                /// </summary>
                public int Mapping { get; set; }

                /// <summary>
                /// Address and AddressOut throw, unlike BaseConnectorStub.Address, which stores a
                /// uint. This stub cannot supply a resource address.
                /// </summary>
                public int Address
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

                public int AddressOut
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

                #region Implementation of iDataItemElement

                /// <summary>
                /// Index is stored from the constructor and settable afterwards. It is the only
                /// identifier this stub holds, because TableName below throws.
                /// </summary>
                public int Index { get; set; }

                #endregion

                #region Implementation of iBindItem

                /// <summary>
                /// BindIndex and BindTableName throw on get and set.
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

                /// <summary>
                /// Internal throws on get and set, so code that filters internal resources cannot
                /// test this stub.
                /// </summary>
                public bool Internal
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

                #region Implementation of IUpdateHelper

                /// <summary>
                /// Project throws on get and set, as in ActiveConnectorStub.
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

                #endregion

                #region Implementation of IHasAutoUpdate

                /// <summary>
                /// AutoUpdate throws on get and set.
                /// </summary>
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

                #endregion

                #region Implementation of IDataItemElement

                /// <summary>
                /// Items is get-only and throws, so walking this stub's children fails.
                /// </summary>
                public ObservableCollection<IDataItemElement> Items
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                #endregion

                #region Implementation of IDataItemElement

                /// <summary>
                /// TableName throws here, whereas ActiveConnectorStub.TableName is an
                /// auto-property. Code that reads TableName works with one stub but not the other.
                /// </summary>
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

                #endregion

                #region Implementation of IDataItemElement

                /// <summary>
                /// ToDelete throws on get and set.
                /// </summary>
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

                #endregion

                #region Implementation of iDataItem

                /// <summary>
                /// Every UpdateHelper method and GetHelper throws, so an update pass over this
                /// resource item stops here.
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

                #endregion

                #region Implementation of IEquatable<iDataItem>

                /// <summary>
                /// Equals throws instead of comparing, so equality checks routed through this
                /// overload fail.
                /// </summary>
                public bool Equals(iDataItem Item)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region Implementation of Action<object,string,int,string,object>

                /// <summary>
                /// Throws when invoked. If attached to a value-changed event, the exception reaches
                /// whatever raised that event.
                /// </summary>
                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                    throw new NotImplementedException();
                }

                #endregion
            }
        }
    }
}
