/*
 * Provides throw-on-use test doubles and NUnit tests for how
 * Generate_AppModuleCalls.determineConnections turns an active port's connectors into handover
 * data and build errors. Each test fills a ProjectStub with active connectors, resource items and
 * base connectors. It records the handover entries and errors it expects in the order the
 * connectors are registered, runs determineConnections once, and compares the outcome with
 * compareHandoverData and compareBuildErrorList. The stubs implement the project interfaces with
 * members that throw NotImplementedException unless a member holds data the connection logic
 * needs. An unexpected member access therefore surfaces as an exception instead of a silent
 * default value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Fmsc.Build.Errors;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Build
{
	public partial class Generate_AppModuleCalls
	{
		#region Test Classes
		#region Test Setup Classes
		public partial class Test_setCombinationMapping
		{
			#region stubs
			private partial class ActivePortStub : iActivePort
                                                {
                                                        /// <summary>
                                                        /// ActivePortStub stands in for an active port. Apart
                                                        /// from the TableName getter and the Index
                                                        /// auto-property, its properties and methods throw
                                                        /// NotImplementedException, so it only supports code
                                                        /// paths that read those two values. Handlers like
                                                        /// this one throw as well, so attaching one to a live
                                                        /// event and raising that event would end the test
                                                        /// with an exception.
                                                        /// </summary>
                                                        public void handler_ActivePort_BoundsXChanged(object sender)
                                                        {
                                                                // The handler ignores sender and throws before doing
                                                                // anything, so no port state changes.
                                                                throw new NotImplementedException();
                                                        }
                                                        /// <summary>
                                                        /// Bounds_Y lies outside the interface regions below.
                                                        /// Both accessors throw, so no vertical bound is
                                                        /// stored or returned.
                                                        /// </summary>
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
                                                        #region iActivePort Members
                                                        /// <summary>
                                                        /// BoundsY change handler required by iActivePort.
                                                        /// Any call to it throws, whatever sender is passed.
                                                        /// </summary>
                                                        public void handler_ActivePort_BoundsYChanged(object sender)
                                                        {
                                                                throw new NotImplementedException();
                                                        }
                                                        #endregion

                                                        #region iHasStatus Members
                                                        /// <summary>
                                                        /// RequirementsCompleted has no backing field;
                                                        /// reading or setting it throws, so the stub never
                                                        /// reports a completion state.
                                                        /// </summary>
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
                                                        /// <summary>
                                                        /// Id is get-only and throws, so this port cannot be
                                                        /// identified by Id. Only TableName together with
                                                        /// Index can be read from it.
                                                        /// </summary>
                                                        public string Id
                                                        {
                                                                get
                                                                {
                                                                        throw new NotImplementedException();
                                                                }
                                                        }
                                                        /// <summary>
                                                        /// Status-related handler from iHasStatus; it throws
                                                        /// on every call.
                                                        /// </summary>
                                                        public void handler_ActivePort_RequirementsCompletedChanged(object sender)
                                                        {
                                                                throw new NotImplementedException();
                                                        }
                                                        #endregion

                                                        #region iHasActiveTexts Members

                                                        /// <summary>
                                                        /// ActiveTexts throws instead of returning an empty
                                                        /// list. Code that loops over the texts gets an
                                                        /// exception, not zero iterations.
                                                        /// </summary>
                                                        public List<iActiveText> ActiveTexts
                                                        {
                                                                get { throw new NotImplementedException(); }
                                                        }

                                                        #endregion

                                                        #region iImageItem Members

                                                        /// <summary>
                                                        /// Image is typed as a WPF WriteableBitmap from
                                                        /// System.Windows.Media.Imaging. Both accessors
                                                        /// throw, so no bitmap is ever held or created.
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

                                                        #region iSizeItem Members

                                                        /// <summary>
                                                        /// Height and Width from iSizeItem both throw on get
                                                        /// and set, so the stub has no size, not even zero.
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

                                                        /// <summary>
                                                        /// Width throws just like Height; there is no default
                                                        /// value to fall back on.
                                                        /// </summary>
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

                                                        #region iPositionItem Members

                                                        /// <summary>
                                                        /// X, Y and Position are separate properties that all
                                                        /// throw. No consistency between the coordinate pair
                                                        /// and the GridPoint is kept.
                                                        /// </summary>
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

                                                        /// <summary>
                                                        /// Y throws on get and set, like X.
                                                        /// </summary>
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
                                                        /// Position uses Cyvofen.Core.Graphic.GridPoint. Its
                                                        /// accessors throw, so no grid position can be read
                                                        /// or written.
                                                        /// </summary>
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

                                                        #endregion

                                                        #region iBindItem Members

                                                        /// <summary>
                                                        /// The iBindItem events are field-like and start with
                                                        /// no subscribers. Adding or removing a handler does
                                                        /// not touch any throwing member, so subscribing
                                                        /// succeeds.
                                                        /// </summary>
                                                        public event Action<object> Event_BindTableNameChanged;
                                                        /// <summary>
                                                        /// Same shape as the table-name event. It exists so
                                                        /// the type satisfies iBindItem.
                                                        /// </summary>
                                                        public event Action<object> Event_BindIndexChanged;
                                                        /// <summary>
                                                        /// BindIndex throws on this port, whereas
                                                        /// ActiveConnectorStub below stores BindIndex as an
                                                        /// auto-property.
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

                                                        /// <summary>
                                                        /// BindTableName throws here. Only TableName, not
                                                        /// BindTableName, yields a value on this stub.
                                                        /// </summary>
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

                                                        #region iStatusItem Members

                                                        /// <summary>
                                                        /// EventStatusChanged is declared to satisfy
                                                        /// iStatusItem and starts with no subscribers.
                                                        /// </summary>
                                                        public event Action<object> EventStatusChanged;
                                                        /// <summary>
                                                        /// Status is get-only and throws, so no iStatus
                                                        /// object is ever produced by this stub.
                                                        /// </summary>
                                                        public iStatus Status
                                                        {
                                                                get
                                                                {
                                                                        throw new NotImplementedException();
                                                                }
                                                        }
                                                        /// <summary>
                                                        /// Status change handler; every call throws.
                                                        /// </summary>
                                                        public void handler_StatusItem_StatusChanged(object sender)
                                                        {
                                                                throw new NotImplementedException();
                                                        }

                                                        #endregion

                                                        #region iDataItem Members
                                                        /// <summary>
                                                        /// The four update helpers and GetHelper from
                                                        /// iDataItem all throw. The stub cannot take part in
                                                        /// a pre/post update cycle, and any such call fails
                                                        /// at its first step.
                                                        /// </summary>
                                                        public IUpdateResult UpdateHelperPre_All()
                                                        {
                                                                throw new NotImplementedException();
                                                        }
                                                        /// <summary>
                                                        /// Pre-update helper for this item alone; it throws
                                                        /// like the all-items variant.
                                                        /// </summary>
                                                        public IUpdateResult UpdateHelperPre_This()
                                                        {
                                                                throw new NotImplementedException();
                                                        }
                                                        /// <summary>
                                                        /// Both IUpdateResult arguments are ignored, because
                                                        /// the method throws before using them.
                                                        /// </summary>
                                                        public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
                                                        {
                                                                throw new NotImplementedException();
                                                        }
                                                        /// <summary>
                                                        /// Post-update helper for all items; it throws
                                                        /// regardless of mergedResult.
                                                        /// </summary>
                                                        public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
                                                        {
                                                                throw new NotImplementedException();
                                                        }
                                                        /// <summary>
                                                        /// GetHelper returns nothing and throws, so it cannot
                                                        /// load any state into the stub.
                                                        /// </summary>
                                                        public void GetHelper()
                                                        {
                                                                throw new NotImplementedException();
                                                        }

                                                        /// <summary>
                                                        /// Project throws in both directions, so the port
                                                        /// holds no reference back to an IProjectCore.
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

                                                        /// <summary>
                                                        /// AutoUpdate is not stored; reading or writing it
                                                        /// throws.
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

                                                        /// <summary>
                                                        /// Items is get-only and throws instead of returning
                                                        /// an empty ObservableCollection.
                                                        /// </summary>
                                                        public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items
                                                        {
                                                                get
                                                                {
                                                                        throw new NotImplementedException();
                                                                }
                                                        }

                                                        /// <summary>
                                                        /// TableName is the only member here with a working
                                                        /// getter. It returns the constant "ActivePorts" for
                                                        /// every instance and every Index, and its setter
                                                        /// throws, so the name cannot change. For example, a
                                                        /// stub whose Index is set to 2 reads back as the
                                                        /// pair ("ActivePorts", 2).
                                                        /// </summary>
                                                        public string TableName
                                                        {
                                                                get
                                                                {
                                                                        return "ActivePorts";
                                                                }
                                                                set
                                                                {
                                                                        throw new NotImplementedException();
                                                                }
                                                        }

                                                        /// <summary>
                                                        /// Index is a plain auto-property that starts at 0
                                                        /// and can be set freely. Together with the fixed
                                                        /// TableName, it is the only data this stub keeps.
                                                        /// </summary>
                                                        public int Index { get; set; }

                                                        /// <summary>
                                                        /// ToDelete throws on get and set, so no deletion
                                                        /// mark can be read or placed.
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

                                                        /// <summary>
                                                        /// This Equals takes an iDataItem and is an overload,
                                                        /// not an override of object.Equals, and it throws.
                                                        /// Reference checks such as NUnit's Assert.AreSame do
                                                        /// not go through it.
                                                        /// </summary>
                                                        public bool Equals(iDataItem Item)
                                                        {
                                                                throw new NotImplementedException();
                                                        }
                                                        /// <summary>
                                                        /// Value-changed handler with table, index, column
                                                        /// and value arguments; it throws before reading any
                                                        /// of them.
                                                        /// </summary>
                                                        public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                                                        {
                                                                throw new NotImplementedException();
                                                        }

                                                        #endregion

                                                        #region iHasApps Members

                                                        /// <summary>
                                                        /// IsCombination is get-only and throws, so the stub
                                                        /// reports neither true nor false.
                                                        /// </summary>
                                                        public bool IsCombination
                                                        {
                                                                get { throw new NotImplementedException(); }
                                                        }

                                                        /// <summary>
                                                        /// ChangeOnlyOwnStatus throws on get and set.
                                                        /// </summary>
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

                                                        /// <summary>
                                                        /// DebugActive is not stored; both accessors throw.
                                                        /// </summary>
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
                                                        /// AppConfigCompleted throws on get and set, so no
                                                        /// configuration state is tracked.
                                                        /// </summary>
                                                        public bool AppConfigCompleted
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
                                                        /// OverlayAppConfig is typed as iBaseImage; both
                                                        /// accessors throw.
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

                                                        #endregion
                                                }
			/// <summary>
			/// ResourceItemStub is a resource item double. Its routing data (Index, Address,
			/// Mapping, BindTableName, BindIndex and AddressOut) are plain auto-properties, while
			/// Type, Internal and every iDataItem member throw NotImplementedException.
			/// </summary>
			private class ResourceItemStub : IResourceItem
                                                {
                                                        /// <summary>
                                                        /// The parameters share the property names, so each
                                                        /// assignment needs this.; without it, each line
                                                        /// would assign a parameter to itself and leave the
                                                        /// property at its default. Example: new
                                                        /// ResourceItemStub(4, 16, 8, "T", 2) gives Index 4,
                                                        /// Address 16, Mapping 8, BindTableName "T" and
                                                        /// BindIndex 2. AddressOut is not a parameter and
                                                        /// stays 0.
                                                        /// </summary>
                                                        public ResourceItemStub(int Index, int Address, int Mapping, string BindTableName, int BindIndex)
                                                        {
                                                                // Assignments follow the parameter list except that
                                                                // Mapping is set last. None of them depends on
                                                                // another, so the order has no effect.
                                                                this.Index = Index;

                                                                this.Address = Address;

                                                                this.BindIndex = BindIndex;
                                                                // BindTableName is stored exactly as passed,
                                                                // including null, with no check.
                                                                this.BindTableName = BindTableName;

                                                                // Mapping is stored unchanged. A negative value is
                                                                // kept here as well, because nothing validates it.
                                                                this.Mapping = Mapping;
                                                        }
                                                        /// <summary>
                                                        /// Type is get-only and throws, so no ResourceType
                                                        /// default such as the enum's zero value is ever
                                                        /// reported.
                                                        /// </summary>
                                                        public ResourceType Type
                                                        {
                                                                get { throw new NotImplementedException(); }
                                                        }

                                                        /// <summary>
                                                        /// Mapping has a public setter, so a test can change
                                                        /// an item's mapping after construction.
                                                        /// </summary>
                                                        public int Mapping
                                                        {
                                                                get;
                                                                set;
                                                        }
                                                        /// <summary>
                                                        /// Address is set by the constructor and can be
                                                        /// overwritten later.
                                                        /// </summary>
                                                        public int Address
                                                        {
                                                                get;
                                                                set;
                                                        }
                                                        /// <summary>
                                                        /// The constructor never sets AddressOut, so it stays
                                                        /// 0 until a caller assigns it.
                                                        /// </summary>
                                                        public int AddressOut
                                                        {
                                                                get;
                                                                set;
                                                        }
                                                        /// <summary>
                                                        /// Index is an ordinary auto-property, so two items
                                                        /// may share the same Index; nothing enforces
                                                        /// uniqueness.
                                                        /// </summary>
                                                        public int Index
                                                        {
                                                                get;
                                                                set;
                                                        }
                                                        /// <summary>
                                                        /// BindIndex defaults to nothing but the constructor
                                                        /// argument; there is no link to the BindIndex of any
                                                        /// other stub.
                                                        /// </summary>
                                                        public int BindIndex
                                                        {
                                                                get;
                                                                set;
                                                        }
                                                        /// <summary>
                                                        /// BindTableName is a free-form string and may be
                                                        /// null.
                                                        /// </summary>
                                                        public string BindTableName
                                                        {
                                                                get;
                                                                set;
                                                        }
                                                        /// <summary>
                                                        /// Internal throws on get and set, so the item cannot
                                                        /// be classified as internal or external.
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

                                                        #region iDataItem Members
                                                        /// <summary>
                                                        /// The iDataItem update helpers throw, like those of
                                                        /// ActivePortStub, so resource items cannot go
                                                        /// through an update cycle either.
                                                        /// </summary>
                                                        public IUpdateResult UpdateHelperPre_All()
                                                        {
                                                                throw new NotImplementedException();
                                                        }
                                                        /// <summary>
                                                        /// Pre-update helper for this item; it throws on
                                                        /// every call.
                                                        /// </summary>
                                                        public IUpdateResult UpdateHelperPre_This()
                                                        {
                                                                throw new NotImplementedException();
                                                        }
                                                        /// <summary>
                                                        /// Both result arguments are ignored, because the
                                                        /// method throws first.
                                                        /// </summary>
                                                        public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
                                                        {
                                                                throw new NotImplementedException();
                                                        }
                                                        /// <summary>
                                                        /// Post-update helper for all items; it throws
                                                        /// regardless of mergedResult.
                                                        /// </summary>
                                                        public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
                                                        {
                                                                throw new NotImplementedException();
                                                        }
                                                        /// <summary>
                                                        /// GetHelper throws and loads nothing into the item.
                                                        /// </summary>
                                                        public void GetHelper()
                                                        {
                                                                throw new NotImplementedException();
                                                        }
                                                        /// <summary>
                                                        /// Project throws in both directions; the item holds
                                                        /// no project reference.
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
                                                        /// <summary>
                                                        /// Items throws instead of returning an empty
                                                        /// collection.
                                                        /// </summary>
                                                        public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items
                                                        {
                                                                get
                                                                {
                                                                        throw new NotImplementedException();
                                                                }
                                                        }
                                                        /// <summary>
                                                        /// Unlike ActivePortStub, this TableName throws on
                                                        /// read, so any read of a resource item's table name
                                                        /// fails.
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
                                                        /// <summary>
                                                        /// An iDataItem overload of Equals that throws;
                                                        /// reference-based checks do not reach it.
                                                        /// </summary>
                                                        public bool Equals(iDataItem Item)
                                                        {
                                                                throw new NotImplementedException();
                                                        }
                                                        /// <summary>
                                                        /// Value-changed handler; it throws before reading
                                                        /// its arguments.
                                                        /// </summary>
                                                        public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                                                        {
                                                                throw new NotImplementedException();
                                                        }
                                                        #endregion
                                                }
			/// <summary>
			/// ActiveConnectorStub builds on ActiveConnectorStubTemplate. It overrides Net,
			/// BindIndex, BindTableName and ConnectorLink with settable storage, and takes
			/// Is_Source and MyOwner from public fields that tests can assign directly.
			/// </summary>
			private class ActiveConnectorStub : ActiveConnectorStubTemplate
                                                {
                                                        /// <summary>
                                                        /// Test_Is_Source backs the Is_Source override. No
                                                        /// constructor sets it, so Is_Source reads false
                                                        /// until a test assigns this field.
                                                        /// </summary>
                                                        public bool Test_Is_Source;
                                                        /// <summary>
                                                        /// MyOwnerStub is set only by the three-argument
                                                        /// constructor that takes an owner. With the other
                                                        /// constructors MyOwner returns null.
                                                        /// </summary>
                                                        public ActivePortStub MyOwnerStub;
                                                        /// <summary>
                                                        /// Minimal constructor: it sets only Net and Index.
                                                        /// BindTableName stays null, and BindIndex and
                                                        /// ConnectorLink stay 0. Example: new
                                                        /// ActiveConnectorStub(2, 5) gives Index 2 and Net 5.
                                                        /// </summary>
                                                        public ActiveConnectorStub(int Index, int Net)
                                                        {
                                                                // Net is assigned through the override below, so the
                                                                // value lands in this class's own storage.
                                                                this.Net = Net;
                                                                this.Index = Index;
                                                        }
                                                        /// <summary>
                                                        /// Full constructor for a connector bound to a table
                                                        /// row. For example, (6, 3, 1, "T", 7) gives Index 6,
                                                        /// Net 3, ConnectorLink 1, BindTableName "T" and
                                                        /// BindIndex 7, with Is_Source still false.
                                                        /// </summary>
                                                        public ActiveConnectorStub(int Index, int Net, int ConnectorLink, string BindTableName, int BindIndex)
                                                        {
                                                                this.Net = Net;
                                                                this.Index = Index;

                                                                this.BindTableName = BindTableName;
                                                                this.BindIndex = BindIndex;

                                                                // ConnectorLink is set only by this constructor; the
                                                                // other two leave it at 0.
                                                                this.ConnectorLink = ConnectorLink;
                                                        }
                                                        /// <summary>
                                                        /// Owner constructor: it sets Net and Index and
                                                        /// stores the given port as the connector's owner.
                                                        /// Passing null leaves MyOwner null, exactly as the
                                                        /// other constructors do.
                                                        /// </summary>
                                                        public ActiveConnectorStub(int Index, int Net, ActivePortStub myOwner)
                                                        {
                                                                this.Net = Net;
                                                                this.Index = Index;

                                                                MyOwnerStub = myOwner;
                                                        }
                                                        /// <summary>
                                                        /// Is_Source is get-only and simply returns
                                                        /// Test_Is_Source, so its value comes from the test,
                                                        /// not from the template.
                                                        /// </summary>
                                                        public override bool Is_Source
                                                        {
                                                                get
                                                                {
                                                                        return Test_Is_Source;
                                                                }
                                                        }
                                                        /// <summary>
                                                        /// These overrides are auto-properties. Each stub
                                                        /// keeps its own values, and the template's versions
                                                        /// of these members are not called when they are read
                                                        /// or written.
                                                        /// </summary>
                                                        public override int Net { get; set; }
                                                        public override int BindIndex { get; set; }
                                                        public override string BindTableName { get; set; }
                                                        public override int ConnectorLink { get; set; }
                                                        /// <summary>
                                                        /// MyOwner exposes MyOwnerStub through the
                                                        /// iActivePort interface. It is a plain read of the
                                                        /// field, with no lazy creation.
                                                        /// </summary>
                                                        public override iActivePort MyOwner
                                                        {
                                                                get
                                                                {
                                                                        return MyOwnerStub;
                                                                }
                                                        }
                                                }
			#endregion
		}
		#endregion
		[TestFixture]
		private partial class Test_determine
		{

                        #region Test Methods
                        /// <summary>
                        /// Covers five connectors that should all resolve without errors: two
                        /// backed by resource items (nets 5 and 3), two resolved through base
                        /// connectors to the constants 123 and 3, and one internal connector
                        /// expected to yield a no-op entry. Each expected entry is added right
                        /// after its connector, so the expectations follow the order in which the
                        /// connectors are registered.
                        /// </summary>
                        [Test]
			public void Test_determine_connections_OK1()
			{
				//setup
				List<IHandoverData> handover_expected_test = new List<IHandoverData>();



				// A fresh ProjectStub, error list, base module and port for each test keeps
				// registered stubs and recorded calls from carrying over between tests.
				ProjectStub project = new ProjectStub();
				// error_test starts empty and is passed to determineConnections. The first closing
				// assertion requires it to still hold zero entries.
				BuildErrorList error_test = new BuildErrorList();
				// AppModuleBase supplies Ports[0], whose ConnectorsStub receives the base
				// connectors. The casts to BasePortStub below rely on that port being a
				// BasePortStub.
				BaseAppModuleStub AppModuleBase = new BaseAppModuleStub();
				// AppModule is the port passed to determineConnections. The last assertion checks
				// that this exact instance reached the connector lookup.
				ActivePortStub AppModule = new ActivePortStub();

				// These three locals are reused for every case. Each expectation is built right
				// after its stub, so it captures that stub's values before the variable is
				// reassigned.
				ActiveConnectorStub acon_test;
                                // ri_test holds the resource item of the current resource-backed
                                // case.
                                ResourceItemStub ri_test;
                                // bcon_test holds the base connector of the current base-resolved
                                // case.
                                BaseConnectorStub bcon_test;
				

				//connection from appmodule
				int myNet = 5, myIndex = 2; 
				// First case: flags (true, true, false) and Net 5. The resource item below is
				// built from the same Net value, 5.
				acon_test = new ActiveConnectorStub(myIndex, myNet, true, true, false);
				// Connectors added to OfActivePortstub are the set the test expects
				// determineConnections to process for AppModule.
				project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(acon_test);
				//dann steht da ein Resource drin
				int resourceMapping = 8;
				// The resource is built from Net 5 and mapping 8, so the expected
				// HandoverDataConnector carries (uint)8. The direction is Output when
				// acon_test.Is_Source is true and Input when it is false.
				ri_test = new ResourceItemStub(acon_test.Net, resourceMapping);
				// The item is added to ResourceItemList_ByIndex_Test, next to any resource items
				// from earlier cases.
				project.GetStub.ResourcesStub.ResourceItemList_ByIndex_Test.Add(ri_test);
				//und das muss in die Liste der erwarten HandoverDaten
                                handover_expected_test.Add(new HandoverDataConnector(acon_test.Address, (uint)ri_test.Mapping, acon_test.Is_Source ? DataDirection.Output : DataDirection.Input, false));
                                //connection to appmodule
                                myNet = 3; myIndex = 6;
                                // Same shape as the first case but with the second flag false. Net
                                // 3 is paired with mapping 1, so the expected entry carries
                                // (uint)1.
                                acon_test = new ActiveConnectorStub(myIndex, myNet, true, false, false);
                                // The second connector goes after the first, so it is expected
                                // second in the handover list.
                                project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(acon_test);

                                // Built from Net 3 with mapping 1.
                                ri_test = new ResourceItemStub(acon_test.Net, 1);
                                // The resource list now holds two items, one for net 5 and one for
                                // net 3.
                                project.GetStub.ResourcesStub.ResourceItemList_ByIndex_Test.Add(ri_test);
                                // The direction is read from the stub again, not hard-coded, so
                                // the expectation follows whatever Is_Source the constructor flags
                                // produce.
                                handover_expected_test.Add(new HandoverDataConnector(acon_test.Address, (uint)ri_test.Mapping, acon_test.Is_Source ? DataDirection.Output : DataDirection.Input, false));
                                //connection to a BaseApp
                                myNet = -1; myIndex = 3;
                                // Net -1 with the first flag false marks the connectors in these
                                // tests that are resolved through a base connector instead of a
                                // resource item. The base connector below is created with
                                // acon_test.Id, so the two share that Id.
                                acon_test = new ActiveConnectorStub(myIndex, myNet, false, false, false, "Cyvofen_Id_Port-Connector1");
				// The third registered connector is expected third in the handover list.
				project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(acon_test);
				//dann steht da ein Base drin
				bcon_test = new BaseConnectorStub(acon_test.Id, 123);
                                //bcon has no Net
				((BasePortStub)AppModuleBase.Ports[0]).ConnectorsStub.Add(bcon_test);
                                //und das muss in die Liste der erwarten HandoverDaten
                                handover_expected_test.Add(new HandoverDataConstantStub(acon_test.Address, bcon_test.DefaultValue.Value));

                                //connection to another port
                                myNet = -1; myIndex = 4;
                                // A second base-resolved connector at index 4. Its base
                                // counterpart gets the value 3, so the expected constant is read
                                // back as 3 through DefaultValue.Value.
                                acon_test = new ActiveConnectorStub(myIndex, myNet, false, false, false, "Cyvofen_Id_Port-Connector2");
                                // Registered fourth, after the first base-resolved case.
                                project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(acon_test);
                                //und das Ziel liegt auf diesem Port
                                bcon_test = new BaseConnectorStub(acon_test.Id, 3);
                                ((BasePortStub)AppModuleBase.Ports[0]).ConnectorsStub.Add(bcon_test);
                                //und das muss in die Liste der erwarten HandoverDaten
                                handover_expected_test.Add(new HandoverDataConstantStub(acon_test.Address, bcon_test.DefaultValue.Value));

                                //connection internal, do nothn, don't care
                                myNet = -1; myIndex = 3;
                                // Internal case: flags (false, true, false), Net -1, and neither a
                                // resource item nor a base connector. It reuses index 3, which the
                                // earlier base-resolved connector already has, so in this data the
                                // index alone does not identify a connector.
                                acon_test = new ActiveConnectorStub(myIndex, myNet, false, true, false, "Cyvofen_Id_Port-Connector3");
                                // Registered last, so its no-op entry is expected last.
                                project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(acon_test);

                                // The expected no-op carries the connector's Address and the fixed
                                // direction Output, independent of Is_Source.
                                handover_expected_test.Add(new HandoverDataNoopStub(acon_test.Address, DataDirection.Output));

                                //run
				IHandoverData[] handover_test = Generate_AppModuleCalls.determineConnections(project, AppModuleBase, AppModule, error_test);
				//compare
				compareHandoverData(handover_test, handover_expected_test);

			

				// Closing checks: the error list must be empty, OfActivePort must have been
				// recorded exactly once, and the recorded argument must be the same AppModule
				// instance by reference.
				Assert.AreEqual(0, error_test.Count, "Es wurden fälschlicherweise Fehler gemeldet");
				// A count other than 1 means the connectors were fetched more than once, or not at
				// all, for this port.
				Assert.AreEqual(1, project.GetStub.ActiveConnectorStub.OfActivePort_CallList_Test.Count, "Get.OfActivePort wurde nicht genau 1mal aufgerufen");
				// AreSame compares references, so a different port carrying the same data would
				// still fail.
				Assert.AreSame(AppModule, project.GetStub.ActiveConnectorStub.OfActivePort_CallList_Test[0], "Es wurde er falsche ActivePort bei FromActivePort abgerufen");
			}
			/// <summary>
			/// Uses a subset of the OK1 cases in a different order: resource-backed first, then
			/// internal, then base-resolved. The internal and base-resolved connectors share index
			/// 3, and the expectations again follow registration order.
			/// </summary>
			[Test]
			public void Test_determine_connections_OK2()
			{
				//setup
				List<IHandoverData> handover_expected_test = new List<IHandoverData>();



				// Fresh stubs for this test, as in OK1.
				ProjectStub project = new ProjectStub();
				// Must end with zero entries, as the closing assertion requires.
				BuildErrorList error_test = new BuildErrorList();
				// Its Ports[0] receives the one base connector of this test.
				BaseAppModuleStub AppModuleBase = new BaseAppModuleStub();
				// The port whose connector lookup is checked at the end.
				ActivePortStub AppModule = new ActivePortStub();

				// Reused for each of the three connectors in turn.
				ActiveConnectorStub acon_test;
				// Used only for the single resource-backed case.
				ResourceItemStub ri_test;
				// Used only for the single base-resolved case.
				BaseConnectorStub bcon_test;

				//connection from appmodule
				int myNet = 5, myIndex = 2;
				// Net 5 with mapping 8, as in OK1, so the expected connector entry carries
				// (uint)8.
				acon_test = new ActiveConnectorStub(myIndex, myNet, true, true, false);
				// Registered first, so its entry is expected first.
				project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(acon_test);
				//dann steht da ein Resource drin
				int resourceMapping = 8;
				// Same Net and mapping as in OK1.
				ri_test = new ResourceItemStub(acon_test.Net, resourceMapping);
				// The only resource item in this test.
				project.GetStub.ResourcesStub.ResourceItemList_ByIndex_Test.Add(ri_test);
				//und das muss in die Liste der erwarten HandoverDaten
				handover_expected_test.Add(new HandoverDataConnector(acon_test.Address, (uint)ri_test.Mapping, acon_test.Is_Source ? DataDirection.Output : DataDirection.Input, false));
				//connection internal
				myNet = -1; myIndex = 3;
				// The internal connector comes second here, so its no-op entry is expected in
				// second place instead of last.
				acon_test = new ActiveConnectorStub(myIndex, myNet, false, true, false, "Cyvofen_Id_Port-Connector2");
				// Registered before the base-resolved connector that shares its index.
				project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(acon_test);
				// The no-op entry uses direction Output, as in OK1.
				handover_expected_test.Add(new HandoverDataNoopStub(acon_test.Address, DataDirection.Output));

				//connection to a BaseApp
				myNet = -1; myIndex = 3;
				// The base-resolved connector uses the same Id string as in OK1 and gets a base
				// connector with value 123.
				acon_test = new ActiveConnectorStub(myIndex, myNet, false, false, false, "Cyvofen_Id_Port-Connector1");
				// Registered third, so its constant entry is expected last.
				project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(acon_test);
				//dann steht da ein Base drin
				bcon_test = new BaseConnectorStub(acon_test.Id, 123);
				((BasePortStub)AppModuleBase.Ports[0]).ConnectorsStub.Add(bcon_test);
				//und das muss in die Liste der erwarten HandoverDaten
				handover_expected_test.Add(new HandoverDataConstantStub(acon_test.Address, bcon_test.DefaultValue.Value));

                        //run
				IHandoverData[] handover_test = Generate_AppModuleCalls.determineConnections(project, AppModuleBase, AppModule, error_test);
				//compare
				compareHandoverData(handover_test, handover_expected_test);


				// No errors are allowed for this mix of cases either.
				Assert.AreEqual(0, error_test.Count, "Es wurden fälschlicherweise Fehler gemeldet");
				// The lookup must still be recorded exactly once, whatever the order of the
				// connectors.
				Assert.AreEqual(1, project.GetStub.ActiveConnectorStub.OfActivePort_CallList_Test.Count, "Get.OfActivePort wurde nicht genau 1mal aufgerufen");
				// The same AppModule instance must be the recorded argument.
				Assert.AreSame(AppModule, project.GetStub.ActiveConnectorStub.OfActivePort_CallList_Test[0], "Es wurde er falsche ActivePort bei FromActivePort abgerufen");
			}
			/// <summary>
			/// Mixes resolvable and broken connectors and checks both outputs. The three that
			/// resolve (indexes 24, 6 and 3) have entries in the expected handover list. The four
			/// that do not (indexes 2, 5, 9 and 4) appear only in the expected error list. Unlike
			/// the OK tests, this one does not assert how often the connector lookup was called.
			/// </summary>
			[Test]
			public void Test_determine_connections_FAIL()
			{
				// Declared up front and reassigned before each case.
				int myIndex, myNet;
				//setup
				List<IHandoverData> handover_expected_test = new List<IHandoverData>();



				// Fresh project stub for this test.
				ProjectStub project = new ProjectStub();
				// Collects the errors the run actually reports.
				BuildErrorList error_test = new BuildErrorList();
				// Holds the BuildError entries the run should report, in registration order.
				// compareBuildErrorList takes this expected list first, the reverse of the
				// argument order of compareHandoverData.
				BuildErrorList error_expected_test = new BuildErrorList();
				// Its Ports[0] receives the one base connector that does resolve.
				BaseAppModuleStub AppModuleBase = new BaseAppModuleStub();
				// The port passed to determineConnections.
				ActivePortStub AppModule = new ActivePortStub();

				// Reused across all seven connectors of this test.
				ActiveConnectorStub acon_test;
				// Used for the two resource-backed cases, nets 1 and 3.
				ResourceItemStub ri_test;
				// Used for the single base-resolved case.
				BaseConnectorStub bcon_test;
				//FEHLT! connection from appmodule
				myNet = 1; myIndex = 24;
				// Net 1 with flags (true, false, false) and an extra trailing argument of 8. The
				// resource item below pairs it with mapping 10.
				acon_test = new ActiveConnectorStub(myIndex, myNet, true, false, false, "Cyvofen_Id_Port-Connector8");
				// Registered first among the seven connectors.
				project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(acon_test);
				//und die Verbindung von Resource
				int resourceMapping = 10;
				// Built from Net 1 and mapping 10, so the expected entry carries (uint)10.
				ri_test = new ResourceItemStub(acon_test.Net, resourceMapping);
				// First resource item of this test.
				project.GetStub.ResourcesStub.ResourceItemList_ByIndex_Test.Add(ri_test);
				//das kommt in die Liste der erwarten Handoverdaten
				handover_expected_test.Add(new HandoverDataConnector(acon_test.Address, (uint)ri_test.Mapping, acon_test.Is_Source ? DataDirection.Output : DataDirection.Input, false));


				//connection to FEHLT appmodule
				myNet = -1; myIndex = 2;
				// First flag true but Net -1 and no resource item. In this test data that
				// combination is expected to raise ConnectorNotConnected, carrying the connector's
				// Id, TableName, Index and the project, and to add nothing to the handover list.
				acon_test = new ActiveConnectorStub(myIndex, myNet, true, true, false, "Cyvofen_Id_Port-Connector1", 1);
				// Registered second, so its error is expected first in the error list.
				project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(acon_test);
				// The expected error is built from the stub's own Id, TableName and Index, so it
				// stays in step with the constructor values.
				error_expected_test.Add(new BuildError(acon_test.Id, Build_Error_determineConnections_ConnectorNotConnected, acon_test.TableName, acon_test.Index, project));
				//und die Verbindung von Resource
				myNet = -1; myIndex = 5;
				// Same pattern at index 5: first flag true, Net -1 and no resource item, again
				// expected as ConnectorNotConnected with no handover entry.
				acon_test = new ActiveConnectorStub(myIndex, myNet, true, true, false, "Cyvofen_Id_Port-Connector5", 5);
				// Registered third.
				project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(acon_test);
				// Second expected error, in registration order.
				error_expected_test.Add(new BuildError(acon_test.Id, Build_Error_determineConnections_ConnectorNotConnected, acon_test.TableName, acon_test.Index, project));

				//connection to FEHLT appmodule
				myNet = -1; myIndex = 9;
				// Index 9 with flags (true, false, false). The second flag differs from the two
				// cases above, but the expected result is still ConnectorNotConnected, because
				// there is no net and no resource item.
				acon_test = new ActiveConnectorStub(myIndex, myNet, true, false, false, "Cyvofen_Id_Port-Connector6", 6);
				// Registered fourth.
				project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(acon_test);
				// Third expected error.
				error_expected_test.Add(new BuildError(acon_test.Id, Build_Error_determineConnections_ConnectorNotConnected, acon_test.TableName, acon_test.Index, project));
				//und die Verbindung von Resource
				myNet = 3; myIndex = 6;
				// A resource-backed connector at Net 3 between broken ones. The expected entry
				// carries mapping (uint)1.
				acon_test = new ActiveConnectorStub(myIndex, myNet, true, false, false, "Cyvofen_Id_Port-Connector2", 2);
				// Registered fifth.
				project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(acon_test);
				// Built from Net 3 with mapping 1.
				ri_test = new ResourceItemStub(acon_test.Net, 1);
				// Second and last resource item of this test.
				project.GetStub.ResourcesStub.ResourceItemList_ByIndex_Test.Add(ri_test);
				// Second expected handover entry, because the error cases before it contribute
				// none.
				handover_expected_test.Add(new HandoverDataConnector(acon_test.Address, (uint)ri_test.Mapping, acon_test.Is_Source ? DataDirection.Output : DataDirection.Input, false));
				//und fehler!! der Verbindung Appmodule
				myNet = -1;
				myIndex = 3;//FEHLER !! 
				// A base-resolved connector: first flag false, Net -1, and a base connector with
				// value 123 added below under its Id.
				acon_test = new ActiveConnectorStub(myIndex, myNet, false, false, false, "Cyvofen_Id_Port-Connector3", 3);
				// Registered sixth.
				project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(acon_test);
				//dann steht da ein Base drin
				bcon_test = new BaseConnectorStub(acon_test.Id, 123);
				((BasePortStub)AppModuleBase.Ports[0]).ConnectorsStub.Add(bcon_test);
				//und das muss in die Liste der erwarten HandoverDaten
				handover_expected_test.Add(new HandoverDataConstantStub(acon_test.Address, bcon_test.DefaultValue.Value));

				//connection to a wrong Module
				myNet = -1; myIndex = 4;
				// First flag false and Net -1, like the base-resolved case, but no base connector
				// with its Id is added to Ports[0]. The test expects BaseNotFound for it, not
				// ConnectorNotConnected, and no handover entry.
				acon_test = new ActiveConnectorStub(myIndex, myNet, false, false, false, "Cyvofen_Id_Port-Connector4", 4);
				// Registered last, so its BaseNotFound error is expected last in the error list.
				project.GetStub.ActiveConnectorStub.OfActivePortstub.Add(acon_test);
				//dann fehlt ein Base mit der Id
				
				//und das muss in die Liste der erwarten Fehler
				error_expected_test.Add(new BuildError(acon_test.Id, Build_Error_determineConnections_BaseNotFound,acon_test.TableName,acon_test.Index, project));

                                //run
				IHandoverData[] handover_test = Generate_AppModuleCalls.determineConnections(project, AppModuleBase, AppModule, error_test);
				//compare
				compareHandoverData(handover_test, handover_expected_test);
				//
				compareBuildErrorList(error_expected_test, error_test);

			



			}
                        #endregion
		}
            #endregion
	}
}
