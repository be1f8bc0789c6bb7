/*
 * Declares private delegate signatures for the port checks, data lookup, processing, generation
 * and combination mapping steps of Generate_AppModuleCalls. It also holds a nested NUnit fixture
 * with hand-written stubs for the module, port and connector interfaces. The stubs carry working
 * values only for the members a connector check reads: a module gives its ports, a port gives its
 * connectors, a base connector gives Id, Pairing and a hardware type, and an active connector
 * gives Id, Net, Index, TableName, hardware type and a source flag. Nearly every other property or
 * method throws NotImplementedException, so a test that strays outside those members fails loudly
 * instead of reading a silent default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Graphic;
using System.Collections.ObjectModel;
using ProjectInterfaces = Cyvofen.Core.Interfaces.ProjectInterfaces;



namespace Cyvofen.Fmsc.Build
{
    public partial class Generate_AppModuleCalls
    {
        #region Delegates
            /// <summary>
            /// Signature for a check on one port of an app module in a project. It returns void, so
            /// a result can only come out through the BuildErrorList argument or through changes to
            /// the objects passed in.
            /// </summary>
            private delegate void CheckData(
                ProjectInterfaces.IProjectCore project,
                IBaseAppModule baseAppModule,
                iActivePort port,
                BuildErrorList buildErrorListe);

        /// <summary>
        /// Same as CheckData but without the module argument, for checks that need only the project
        /// and the active port.
        /// </summary>
        private delegate void CheckDataPort(
                ProjectInterfaces.IProjectCore project,
                iActivePort port,
                BuildErrorList buildErrorListe);

        /// <summary>
        /// Signature for a step that collects IHandoverData for one module port. Unlike the check
        /// delegates it returns the array, while the BuildErrorList still carries problems found
        /// along the way.
        /// </summary>
        private delegate IHandoverData[] DetermineData(
            ProjectInterfaces.IProjectCore project,
            IBaseAppModule baseAppModule,
            iActivePort port,
            BuildErrorList buildErrorListe);

        /// <summary>
        /// Signature for handling one active port. It gets the call list and a mutable byte list,
        /// so an implementation can add calls and append binary output directly to the caller's
        /// buffers.
        /// </summary>
        private delegate void Process_AppModuleDelegate(
            ProjectInterfaces.IProjectCore project,
            iActivePort activePort,
            AppModuleCallList appModuleCallList,
            List<byte> bindata,
            BuildErrorList buildErrorList);

        /// <summary>
        /// Takes the same kinds of arguments as Process_AppModuleDelegate but in a different order:
        /// bindata comes before the error list and the call list comes last. A method group binds
        /// to a delegate only if its parameter order matches, so one method cannot serve both
        /// delegates.
        /// </summary>
        private delegate void generateDelegate(
        ProjectInterfaces.IProjectCore project,
        List<byte> bindata,
        BuildErrorList buildErrorList,
        AppModuleCallList appModuleCallList);


        /// <summary>
        /// Mapping Kopie Methode aus der Projection Klasse
        /// </summary>
        /// <param name="MainProject"></param>
        /// <param name="CombinationProject"></param>
        /// <param name="combinationPort"></param>
        private delegate void setCombinationMappingDelegate(
            ProjectInterfaces.IMainCore MainProject,
            ProjectInterfaces.ICombinationCore CombinationProject,
            iActivePort combinationPort);

        #endregion




        [TestFixture]
        private partial class Test_checkConnectors
        {
            #region Stub
            /// <summary>
            /// Module stub whose only working member is Ports. Everything else throws, so code
            /// under test may only walk module, then ports, then connectors.
            /// </summary>
            private class BaseAppModuleStub : IBaseAppModule
            {
                /// <summary>
                /// Public and mutable so a test can add or change ports directly. Ports reads this
                /// list on every access.
                /// </summary>
                public List<BasePortStub> PortsStubList = new List<BasePortStub>();
                /// <summary>
                /// The constructor adds one empty port, so a new stub already reports one port.
                /// Connectors for a test go into PortsStubList[0].ConnectorsList.
                /// </summary>
                public BaseAppModuleStub()
                {
                    this.PortsStubList.Add(new BasePortStub());
                }
                /// <summary>
                /// Throws like the other unused module members. Reading it from code under test
                /// ends the test with NotImplementedException.
                /// </summary>
                public bool AesEncrypted
                {
                    get { throw new NotImplementedException(); }
                }

                public uint AnzahlFixInputs
                {
                    get { throw new NotImplementedException(); }
                }

                public uint AnzahlMaxInputs
                {
                    get { throw new NotImplementedException(); }
                }

                public string BinaryFile
                {
                    get { throw new NotImplementedException(); }
                }

                public string BinaryFileSimulation
                {
                    get { throw new NotImplementedException(); }
                }

                public IBaseAppConfig Configuration
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Builds a fresh array from PortsStubList on each read. An array fetched earlier
                /// does not see ports added later.
                /// </summary>
                public iBasePort[] Ports
                {
                    // ToArray gives a BasePortStub[] that is returned as iBasePort[] through array
                    // covariance. Storing a different iBasePort implementation into that returned
                    // array would throw ArrayTypeMismatchException.
                    get { return this.PortsStubList.ToArray(); }
                }

                public iBaseImage Icon
                {
                    get { throw new NotImplementedException(); }
                }

                public int ModuleNumber
                {
                    get { throw new NotImplementedException(); }
                }

                public bool PageAlign
                {
                    get { throw new NotImplementedException(); }
                }

                public IBaseResourceRequest[] Resources
                {
                    get { throw new NotImplementedException(); }
                }

                public bool UploadCpu1
                {
                    get { throw new NotImplementedException(); }
                }

                public bool UploadCpu2
                {
                    get { throw new NotImplementedException(); }
                }

                public string Version
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Lookup by Id is not supported on the module stub. Tests must not reach code that
                /// resolves objects through Find.
                /// </summary>
                public IBaseIdObject Find(string Id)
                {
                    throw new NotImplementedException();
                }

                public string Id
                {
                    get { throw new NotImplementedException(); }
                }

                public IBaseIdObject Owner
                {
                    get { throw new NotImplementedException(); }
                }

                public eBaseAvailability Availability
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Explicit interface implementation, so it can only be called through an
                /// IBaseAppModule reference, and then it throws.
                /// </summary>
                IModul IBaseAppModule.GenerateModul()
                {
                    throw new NotImplementedException();
                }

                public int SortPosition
                {
                    get { throw new NotImplementedException(); }
                }

                public byte[] Crc
                {
                    get { throw new NotImplementedException(); }
                }
            }

            /// <summary>
            /// Port stub whose only working member is Connectors. Every other property and Find
            /// throw.
            /// </summary>
            private class BasePortStub : iBasePort
            {
                public string Category
                {
                    get { throw new NotImplementedException(); }
                }

                public bool Enable
                {
                    get { throw new NotImplementedException(); }
                }

                public bool Multiple_Active
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Starts empty, so a port made by BaseAppModuleStub has no connectors until a test
                /// adds BaseConnectorStub instances here.
                /// </summary>
                public List<BaseConnectorStub> ConnectorsList = new List<BaseConnectorStub>();
                /// <summary>
                /// Like Ports on the module stub: a new covariant array copy of ConnectorsList on
                /// each read. A connector added after the read is missing from that array.
                /// </summary>
                public iBaseConnector[] Connectors
                {
                    get { return this.ConnectorsList.ToArray(); }
                }

                public iBaseText[] Texts
                {
                    get { throw new NotImplementedException(); }
                }

                public GridRect Bounds
                {
                    get { throw new NotImplementedException(); }
                }

                public GridSize Size
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.Enums.BasePortImages Images
                {
                    get { throw new NotImplementedException(); }
                }

                public iBaseImage Icon
                {
                    get { throw new NotImplementedException(); }
                }

                public string Id
                {
                    get { throw new NotImplementedException(); }
                }

                public IBaseIdObject Owner
                {
                    get { throw new NotImplementedException(); }
                }

                public IBaseIdObject Find(string Id)
                {
                    throw new NotImplementedException();
                }

                public bool Visible
                {
                    get { throw new NotImplementedException(); }
                }
            }

            /// <summary>
            /// Base connector stub that gives Id, Pairing and HardwareType. Direction, data type,
            /// position, address and the other members throw.
            /// </summary>
            private class BaseConnectorStub : iBaseConnector
            {
                /// <summary>
                /// Only Id and Pairing come from the constructor. HardwareType stays at the enum's
                /// default value until Test_HardwareType is assigned.
                /// </summary>
                public BaseConnectorStub(string Id, string Pairing)
                {
                    this.Id = Id;
                    this.Pairing = Pairing;
                }

                public Cyvofen.Core.Interfaces.Enums.BaseConnectorDataDirection DataDirection
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.Enums.BaseConnectorDataType DataType
                {
                    get { throw new NotImplementedException(); }
                }

                public bool ForceConnect
                {
                    get { throw new NotImplementedException(); }
                }

                public iBasePosition Position
                {
                    get { throw new NotImplementedException(); }
                }

                public iBaseText[] Texte
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Public field that backs HardwareType. Setting it after construction changes what
                /// HardwareType returns, since the getter reads it each time.
                /// </summary>
                public Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp Test_HardwareType;
                public Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp HardwareType
                {
                    get { return Test_HardwareType; }
                }

                /// <summary>
                /// Settable, unlike Id, so a test can re-pair an existing connector without
                /// building a new one.
                /// </summary>
                public string Pairing { get; set; }

                public uint? DefaultValue
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Private setter: Id is fixed by the constructor and cannot be changed from
                /// outside the stub.
                /// </summary>
                public string Id { get; private set; }

                public IBaseIdObject Owner
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Throws, so connector lookup by Id must go through other means in code exercised
                /// by these tests.
                /// </summary>
                public IBaseIdObject Find(string Id)
                {
                    throw new NotImplementedException();
                }

                public uint Address
                {
                    get { throw new NotImplementedException(); }
                }

                public uint IO_Mask
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.Enums.BaseConnectorProcessType ProcessType
                {
                    get { throw new NotImplementedException(); }
                }
            }

            /// <summary>
            /// Active connector stub. Id, Net, Index, TableName, HardwareType and Is_Source return
            /// real values; nearly all other members throw.
            /// </summary>
            private class ActiveConnectorStub : iActiveConnector
            {
                /// <summary>
                /// Builds a connector identified by Id with a net, hardware type and table
                /// position. Is_Source stays false because Test_IsSource is not touched.
                /// </summary>
                public ActiveConnectorStub(string Id, int Net, Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp HardwareType, int Index, string TableName)
                {
                    this.Id = Id;
                    this.Net = Net;
                    this.HardwareType = HardwareType;
                    this.Index = Index;
                    this.TableName = TableName;
                }
                /// <summary>
                /// Builds a connector defined by its source flag. Id stays null and HardwareType
                /// stays at the enum default, so code reading those from this variant gets no
                /// meaningful value.
                /// </summary>
                public ActiveConnectorStub(bool IsSource, int Net, int Index, string TableName)
                {
                    this.Net = Net;
                    this.Index = Index;
                    this.TableName = TableName;
                    this.Test_IsSource = IsSource;
                }

                /// <summary>
                /// Unlike the other events, this one has explicit accessors that throw, so even
                /// subscribing with += fails.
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

                public iActivePort MyOwner
                {
                    get { throw new NotImplementedException(); }
                }


                /// <summary>
                /// Both accessors throw, so neither reading nor assigning an address is allowed on
                /// this stub.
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

                /// <summary>
                /// Field-like event: adding and removing handlers works, but nothing in the stub
                /// raises it, so handlers are never called. The other field-like events below
                /// behave the same way.
                /// </summary>
                public event Action<object> Event_ADRESS_Changed;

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
                /// Connected throws on both get and set. A check that marks connectors as connected
                /// cannot be run against this stub.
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

                public Cyvofen.Core.Interfaces.Enums.BaseConnectorDataDirection Data_Direction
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

                public event Action<object> Event_FORCE_CONNECT_Changed;

                /// <summary>
                /// Has_Source throws, while Is_Source below returns the test flag. Code under test
                /// must read Is_Source to use this stub.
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

                /// <summary>
                /// Wird für Datenverarbeitung nicht mehr benutzt hier zum anzeigen für die GUI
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

                /// <summary>
                /// Throws like the neighbouring layout and routing members.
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
                /// Public setter, so a test can rename a connector after building it. The second
                /// constructor leaves it null.
                /// </summary>
                public string Id { get; set; }

                public event Action<object> Event_IDChanged;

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

                public event Action<object> Event_InvertedChanged;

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
                /// Public field behind Is_Source. Only the second constructor sets it, but a test
                /// can also assign it directly.
                /// </summary>
                public bool Test_IsSource;
                /// <summary>
                /// Read-only on this stub; it returns Test_IsSource at each call, so later changes
                /// to the field are seen.
                /// </summary>
                public bool Is_Source
                {
                    get { return Test_IsSource; }
                }

                public event Action<object> Event_IsSourceChanged;
                public bool IsCombinationConnector
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Settable auto-property, filled by both constructors and free to change
                /// afterwards.
                /// </summary>
                public int Net { get; set; }

                public event Action<object> Event_NET_Changed;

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

                public event Action<object> Event_ValueChanged;

                /// <summary>
                /// Private setter, so only the first constructor can give a hardware type. The
                /// bool-based constructor leaves the enum's default value.
                /// </summary>
                public Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp HardwareType{get; private set;}

                /// <summary>
                /// WPF bitmap property from the interface; it throws here like the other layout
                /// members.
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

                /// <summary>
                /// Position throws like X, Y, Width and Height, so no geometry is available from
                /// this stub.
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

                public event Action<object> Event_BindTableNameChanged;

                public event Action<object> Event_BindIndexChanged;

                /// <summary>
                /// Binding index and table name throw, while Index and TableName further down work.
                /// Code under test must use the latter.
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
                /// Status and its handler throw, so status tracking cannot run against this stub.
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
                /// All four update helpers throw, so no update pass can run over a project that
                /// holds this stub.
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
                /// Project throws on both get and set, so the stub cannot be tied to a project
                /// through this property.
                /// </summary>
                public ProjectInterfaces.IProjectCore Project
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
                /// Items throws, so code that lists data item elements fails on this stub.
                /// </summary>
                public ObservableCollection<IDataItemElement> Items
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Settable auto-property, filled by both constructors. Together with Index it
                /// places the connector in a data table.
                /// </summary>
                public string TableName { get; set; }

                /// <summary>
                /// Settable auto-property. Both constructors assign it from their Index argument.
                /// </summary>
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
                /// An overload, not an override of Equals(object). A call whose argument is typed
                /// as iDataItem binds here and throws, while Equals(object) keeps reference
                /// equality.
                /// </summary>
                public bool Equals(iDataItem Item)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Data item change handler; it throws if code under test calls it directly.
                /// </summary>
                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                    throw new NotImplementedException();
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
                /// Declared virtual, so a subclass of this stub can override it to return a value
                /// instead of throwing.
                /// </summary>
                public virtual bool IsCombinationInstanzConnector
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }


                /// <summary>
                /// Throws like IsCombinationConnector above.
                /// </summary>
                public bool IsFlag
                {
                    get { throw new NotImplementedException(); }
                }
            }

            /// <summary>
            /// Port stub that overrides Id, Index and TableName of ActivePortStubTemplate with
            /// plain auto-properties. All other behaviour comes from the base class.
            /// </summary>
            private class ActivePortStub : ActivePortStubTemplate
            {
                #region IiActiveController Members

                /// <summary>
                /// Settable override, so a test can give the port an Id that code matching ports by
                /// Id can find.
                /// </summary>
                public override string Id { get; set;}
                /// <summary>
                /// Settable override for the port's row index. It pairs with TableName.
                /// </summary>
                public override int Index { get; set;}
                /// <summary>
                /// Settable override for the port's table name. Together with Index it locates the
                /// port's data row.
                /// </summary>
                public override string TableName { get; set;}
                #endregion
            }
            #endregion
        }
    }
}
