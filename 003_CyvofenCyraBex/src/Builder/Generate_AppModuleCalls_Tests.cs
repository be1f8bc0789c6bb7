/*
 * Test doubles for the checkConnectors tests of Generate_AppModuleCalls. They stand in for a
 * project query object, an app module with its ports and connectors, and active connectors, all
 * built in memory. ProjectGetStub exposes only ActiveConnector. That property hands out one
 * ProjectGetActiveConnectorMock, whose OfActivePort and NetSource answer from public lists the
 * test fills beforehand and record each port asked for. BaseAppModuleStub, BasePortStub and
 * BaseConnectorStub form a module → ports → connectors tree read through array snapshots of public
 * lists. Almost every other member throws NotSupportedException, so any test that reaches one
 * fails at that call.
 */
using System;
using System.Collections.Generic;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using NUnit.Framework;

namespace Cyvofen.CyraBex.Builder
{
    public partial class Generate_AppModuleCalls
    {
        #region CheckConnectors

        partial class Test_checkConnectors
        {
            #region ProjectGetStub

            /// <summary>
            /// Project query stub where only ActiveConnector is usable; reading any other property
            /// throws NotSupportedException, so the code under test may touch nothing else on the
            /// project.
            /// </summary>
            class ProjectGetStub : IProjectGetCore
            {
                /// <summary>
                /// Returns the same ActiveConnectorMock instance on every read, so lists a test
                /// puts on ActiveConnectorMock are what the code under test sees through this
                /// property.
                /// </summary>
                public iProjectGetActiveConnector ActiveConnector
                {
                    get { return ActiveConnectorMock; }
                }

                /// <summary>
                /// Created once per stub and exposed publicly so a test can load
                /// OfActivePortStubList and NetSourceStubList and later inspect
                /// OfActivePort_RequestedPort on the same object.
                /// </summary>
                public ProjectGetActiveConnectorMock ActiveConnectorMock = new ProjectGetActiveConnectorMock();
                #region Alter Stub der nicht benötigt wird

                /// <summary>
                /// Every member in this region throws on access; a test that triggers one fails
                /// with NotSupportedException instead of silently receiving a default value.
                /// </summary>
                public iProjectGetPassiveAppModule PassiveAppModul
                {
                    get { throw new NotSupportedException(); }
                }

                public iProjectGetPassiveDevice PassiveDevice
                {
                    get { throw new NotSupportedException(); }
                }

                public iProjectGetActivePort ActivePort
                {
                    get { throw new NotSupportedException(); }
                }

                public iProjectGetBaseObject BaseObject
                {
                    get { throw new NotSupportedException(); }
                }

                public IProjectGetResources Resources
                {
                    get { throw new NotSupportedException(); }
                }

                public IProjectGetDeviceInitDataSafetyOutputDelay DeviceInitDataSafetyOutputDelay
                {
                    get { throw new NotSupportedException(); }
                }

                public iProjectGetCombinationProject CombinationProject
                {
                    get { throw new NotSupportedException(); }
                }

                public IProjectGetAppConfigItem AppConfigItem
                {
                    get { throw new NotSupportedException(); }
                }

                public iProjectGetDeviceInitDataInput DeviceInitDataInput
                {
                    get { throw new NotSupportedException(); }
                }

                public iProjectGetDeviceInitDataFastSwitchOffElement DeviceInitDataFastSwitchOffElement
                {
                    get { throw new NotSupportedException(); }
                }

                public iProjectGetDeviceInitDataEncoderCounter DeviceInitDataEncoderCounter
                {
                    get { throw new NotSupportedException(); }
                }

                public IProjectGetDeviceInitDataOutputCouplingElement DeviceInitDataOutputCouplingElement
                {
                    get { throw new NotSupportedException(); }
                }

                public iProjectGetPassivePort PassivePort
                {
                    get { throw new NotSupportedException(); }
                }

                public iProjectGetPassiveCombinations PassiveCombination
                {
                    get { throw new NotSupportedException(); }
                }

                public IProjectGetDeviceConfigData DeviceConfigData
                {
                    get { throw new NotSupportedException(); }
                }

                #endregion
            }

            #endregion

            #region ProjectGetActiveConnectorMock

            /// <summary>
            /// Active-connector query mock: OfActivePort and NetSource serve canned data and record
            /// calls, while every other query throws NotSupportedException.
            /// </summary>
            class ProjectGetActiveConnectorMock : iProjectGetActiveConnector
            {
                /// <summary>
                /// Returned as-is by both OfActivePort overloads, whatever port is passed, so every
                /// call gets the same list instance and changes to it are seen by all callers.
                /// </summary>
                public List<iActiveConnector> OfActivePortStubList = new List<iActiveConnector>();
                /// <summary>
                /// Call log: one entry is appended per OfActivePort call, in call order, including
                /// null ports and repeated ports, so a test can check which ports were queried and
                /// how often.
                /// </summary>
                public List<iActivePort> OfActivePort_RequestedPort = new List<iActivePort>(); 

                public List<iActiveConnector> All()
                {
                    throw new NotSupportedException();
                }

                public iActiveConnector AtGridPoint(GridPoint point)
                {
                    throw new NotSupportedException();
                }

                public List<iActiveConnector> ByBinding(string bindTableName, int bindIndex)
                {
                    throw new NotSupportedException();
                }

                public iActiveConnector ByBindingAndConnectorLink(string bindTableName, int bindIndex, int ConnectorLink)
                {
                    throw new NotSupportedException();
                }

                public iActiveConnector ByIndex(int index)
                {
                    throw new NotSupportedException();
                }

                /// <summary>
                /// Records the port, then returns the shared stub list without filtering by port or
                /// by source/sink.
                /// </summary>
                public List<iActiveConnector> OfActivePort(iActivePort theport)
                {
                    OfActivePort_RequestedPort.Add(theport);
                    return OfActivePortStubList;
                }
                /// <summary>
                /// Records the port before asserting, so the call is logged even when the assertion
                /// fails.
                /// </summary>
                public List<iActiveConnector> OfActivePort(iActivePort theport, bool isSource)
                {
                    OfActivePort_RequestedPort.Add(theport);
                    // NUnit assertion: a caller that passes isSource=true fails the test right
                    // here with this message, so the code under test must ask for the non-source
                    // connectors.
                    Assert.IsFalse(isSource, "Of ActivePort wurde nicht mit der Option isSource=false aufgerufn. Dies ist aber nötig damit nur senke geliefert werden");
                    // Same shared list as the one-argument overload; the isSource flag only drives
                    // the assertion above and does not change the result.
                    return OfActivePortStubList;
                }
                public List<iActiveConnector> WithSamePassivePort(iActiveConnector activeConnector)
                {
                    throw new NotSupportedException();
                }

                public List<iActiveConnector> WithStatus(iStatus status)
                {
                    throw new NotSupportedException();
                }

                public int CountWithNet(int net)
                {
                    throw new NotSupportedException();
                }

                public List<iActiveConnector> WithNet(int net)
                {
                    throw new NotSupportedException();
                }

                /// <summary>
                /// Candidate sources for NetSource; the order matters because the first connector
                /// with a matching Net wins.
                /// </summary>
                public List<iActiveConnector> NetSourceStubList = new List<iActiveConnector>();
                /// <summary>
                /// Linear scan of NetSourceStubList comparing each connector's Net with the
                /// requested value; IsSource is not checked, so any connector put in this list can
                /// be returned as the source.
                /// </summary>
                public iActiveConnector NetSource(int net)
                {
                    // Example: nets in the list are 3, 5, 5 and net = 5; the loop returns the
                    // second element and never looks at the third.
                    foreach (var connector in NetSourceStubList)
                    {
                        if (connector.Net == net)
                            return connector;
                    }
                    // Reached when the list is empty or no Net matches (for example net = 7 with
                    // nets 3, 5, 5), so the code under test must handle a null source.
                    return null;
                }

                public List<iActiveConnector> AllNotConnected()
                {
                    throw new NotSupportedException();
                }

                public iActiveConnector LastInTable()
                {
                    throw new NotSupportedException();
                }

                public int CountDeviceActiveConnectors
                {
                    get { throw new NotSupportedException(); }
                }

                public iActiveConnector CombinationConnectorWithNet(int Net)
                {
                    throw new NotSupportedException();
                }

                public List<iActiveConnector> AllNeedRouting()
                {
                    throw new NotSupportedException();
                }

                public iActiveConnector SubNetSource(iActiveConnector actCon)
                {
                    throw new NotSupportedException();
                }
            }

            #endregion

            #region BaseAppModuleStub

            /// <summary>
            /// App module stub whose only working members are Ports and the public PortsStubList
            /// behind it; every other property and method throws NotSupportedException.
            /// </summary>
            class BaseAppModuleStub : IBaseAppModule
            {

                /// <summary>
                /// Typed as BasePortStub so a test can reach ConnectorsList on each port without
                /// casting.
                /// </summary>
                public List<BasePortStub> PortsStubList = new List<BasePortStub>(); 
                public BaseAppModuleStub()
                {
                    // Gives every new module exactly one empty port, so PortsStubList[0] can be
                    // filled with connectors directly and a test needs no setup to get a
                    // single-port module.
                    PortsStubList.Add(new BasePortStub());
                }
                public bool AesEncrypted
                {
                    get { throw new NotSupportedException(); }
                }

                public uint AnzahlFixInputs
                {
                    get { throw new NotSupportedException(); }
                }

                public uint AnzahlMaxInputs
                {
                    get { throw new NotSupportedException(); }
                }

                public string BinaryFile
                {
                    get { throw new NotSupportedException(); }
                }

                public string BinaryFileSimulation
                {
                    get { throw new NotSupportedException(); }
                }

                public IBaseAppConfig Configuration
                {
                    get { throw new NotSupportedException(); }
                }

                public iBaseImage Icon
                {
                    get { throw new NotSupportedException(); }
                }

                public int ModuleNumber
                {
                    get { throw new NotSupportedException(); }
                }

                public bool PageAlign
                {
                    get { throw new NotSupportedException(); }
                }

                public IBaseResourceRequest[] Resources
                {
                    get { throw new NotSupportedException(); }
                }

                public bool UploadCpu1
                {
                    get { throw new NotSupportedException(); }
                }

                public bool UploadCpu2
                {
                    get { throw new NotSupportedException(); }
                }

                public string Version
                {
                    get { throw new NotSupportedException(); }
                }

                /// <summary>
                /// ToArray creates a new array on every read, so the caller gets a snapshot: ports
                /// added to PortsStubList afterwards are not in an array already handed out.
                /// </summary>
                public iBasePort[] Ports
                {
                    // The BasePortStub[] returned by ToArray is passed as iBasePort[] through
                    // array covariance; storing a different iBasePort implementation into that
                    // array would throw ArrayTypeMismatchException.
                    get { return PortsStubList.ToArray(); }
                }

                public IBaseIdObject Find(string Id)
                {
                    throw new NotSupportedException();
                }

                public string Id
                {
                    get { throw new NotSupportedException(); }
                }

                public IBaseIdObject Owner
                {
                    get { throw new NotSupportedException(); }
                }

                public eBaseAvailability Availability
                {
                    get { throw new NotSupportedException(); }
                }

                /// <summary>
                /// Explicit interface implementation, so the method is reachable only through an
                /// IBaseAppModule reference; it throws like the other unused members.
                /// </summary>
                IModul IBaseAppModule.GenerateModul()
                {
                    throw new NotSupportedException();
                }

                public int SortPosition
                {
                    get { throw new NotSupportedException(); }
                }

                public Byte[] Crc
                {
                    get { throw new NotSupportedException(); }
                }
            }

            #endregion

            #region BasePortStub

            /// <summary>
            /// Port stub whose only working data is its connector list; all other members throw
            /// NotSupportedException.
            /// </summary>
            class BasePortStub : iBasePort
            {
                public string Category
                {
                    get { throw new NotSupportedException(); }
                }

                public bool Enable
                {
                    get { throw new NotSupportedException(); }
                }

                public bool Multiple_Active
                {
                    get { throw new NotSupportedException(); }
                }

                /// <summary>
                /// Starts empty, so a port has no connectors until a test adds BaseConnectorStub
                /// instances here.
                /// </summary>
                public List<BaseConnectorStub> ConnectorsList = new List<BaseConnectorStub>();
                public iBaseConnector[] Connectors
                {
                    // Snapshot array like BaseAppModuleStub.Ports; the BaseConnectorStub[] is
                    // passed as iBaseConnector[] through array covariance, and its order follows
                    // insertion into ConnectorsList.
                    get { return ConnectorsList.ToArray(); }
                }

                public iBaseText[] Texts
                {
                    get { throw new NotSupportedException(); }
                }

                public GridRect Bounds
                {
                    get { throw new NotSupportedException(); }
                }

                public GridSize Size
                {
                    get { throw new NotSupportedException(); }
                }

                public Cyvofen.Core.Interfaces.Enums.BasePortImages Images
                {
                    get { throw new NotSupportedException(); }
                }

                public iBaseImage Icon
                {
                    get { throw new NotSupportedException(); }
                }

                public string Id
                {
                    get { throw new NotSupportedException(); }
                }

                public IBaseIdObject Owner
                {
                    get { throw new NotSupportedException(); }
                }

                public IBaseIdObject Find(string Id)
                {
                    throw new NotSupportedException();
                }

                public bool Visible
                {
                    get { throw new NotSupportedException(); }
                }
            }

            #endregion

            #region BaseConnetorStub

            /// <summary>
            /// Connector stub whose Id and Pairing come from the constructor; every other member
            /// throws NotSupportedException.
            /// </summary>
            class BaseConnectorStub : iBaseConnector
            {
                /// <summary>
                /// Stores both values exactly as given, null included, since no check is made here.
                /// </summary>
                public BaseConnectorStub(string Id, string Pairing)
                {
                    this.Id = Id;
                    this.Pairing = Pairing; 
                }
                public Cyvofen.Core.Interfaces.Enums.BaseConnectorDataDirection DataDirection
                {
                    get { throw new NotSupportedException(); }
                }

                public BaseConnectorDataType DataType
                {
                    get { throw new NotSupportedException(); }
                }

                public bool ForceConnect
                {
                    get { throw new NotSupportedException(); }
                }

                /// <summary>
                /// Public setter, unlike Id, so a test can change a connector's pairing after
                /// construction while its Id stays fixed.
                /// </summary>
                public string Pairing
                { get; set; }

                public iBasePosition Position
                {
                    get { throw new NotSupportedException(); }
                }

                public iBaseText[] Texte
                {
                    get { throw new NotSupportedException(); }
                }

                public ConnectorHardwareTyp HardwareType
                {
                    get { throw new NotSupportedException(); }
                }

                public uint? DefaultValue
                {
                    get { throw new NotSupportedException(); }
                }

                /// <summary>
                /// Private setter: the Id is fixed once the constructor has run.
                /// </summary>
                public string Id { get; private set; }

                public IBaseIdObject Owner
                {
                    get { throw new NotSupportedException(); }
                }

                public IBaseIdObject Find(string Id)
                {
                    throw new NotSupportedException();
                }

                public uint Address
                {
                    get { throw new NotSupportedException(); }
                }

                public uint IO_Mask
                {
                    get { throw new NotSupportedException(); }
                }

                public BaseConnectorProcessType ProcessType
                {
                    get { throw new NotSupportedException(); }
                }
            }

            #endregion

            #region ActiveConnectorStub

            partial class ActiveConnectorStub : iActiveConnector
            {
                /// <summary>
                /// Constructor for connectors identified by Id and hardware type; Test_IsSource
                /// stays at its default false, so these connectors report Is_Source as false.
                /// </summary>
                public ActiveConnectorStub(string Id, int Net, ConnectorHardwareTyp HardwareType, int Index, string TableName)
                {
                    this.Id = Id;
                    this.Net = Net;
                    this.HardwareType = HardwareType;
                    this.Index = Index;
                    this.TableName = TableName;
                }

                /// <summary>
                /// Constructor for source/sink tests: Id stays null and HardwareType keeps its enum
                /// default, so code that reads Id on these connectors gets null.
                /// </summary>
                public ActiveConnectorStub(bool IsSource, int Net, int Index, string TableName)
                {
                    this.Net = Net;
                    this.Index = Index;
                    this.TableName = TableName;
                    // Is_Source reads this field, so the flag passed here decides whether the
                    // connector counts as a source or a sink.
                    Test_IsSource = IsSource;
                }

                /// <summary>
                /// Adding or removing a handler throws NotSupportedException, so code under test
                /// that subscribes to this event fails the test at the subscription.
                /// </summary>
                public event Action<bool> Event_SourceFlagChanged
                {
                    add { throw new NotSupportedException(); }
                    remove { throw new NotSupportedException(); }
                }

                public List<iActiveText> ActiveTexts
                {
                    get { throw new NotSupportedException(); }
                }

                public iActivePort MyOwner
                {
                    get { throw new NotSupportedException(); }
                }
                public int Address
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }

                /// <summary>
                /// The event is declared to satisfy the interface; nothing in this stub raises it
                /// or the other change events, so handlers attached to them never run.
                /// </summary>
                public event Action<object> Event_ADRESS_Changed;

                public int ConnectorLink
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }

                public event Action<object> Event_COMBINATION_CONNECTOR_Changed;

                public bool Connected
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }

                public event Action<object> Event_ConnectedChanged;

                public BaseConnectorDataDirection Data_Direction
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }

                public event Action<object> Event_DataDirectionChanged;

                public string Data_Type
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }

                public event Action<object> Event_DataTypeChanged;

                public bool ForceConnect
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }

                public event Action<object> Event_FORCE_CONNECT_Changed;

                public bool Has_Source
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }

                public event Action<object> Event_HasSourceChanged;

                public bool SourceFlag
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }

                public bool NeedRouting
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }

                /// <summary>
                /// Public setter, so a test may assign or change the Id after using either
                /// constructor.
                /// </summary>
                public string Id { get; set; }

                public event Action<object> Event_IDChanged;

                public bool Inverted
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }

                public event Action<object> Event_InvertedChanged;

                public string Io_Lay_Id
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }

                public event Action<object> Event_IO_LAY_IDChanged;

                /// <summary>
                /// Read-only through the interface, but backed by the public field Test_IsSource,
                /// so a test can switch a connector between source and sink after construction.
                /// </summary>
                public bool Is_Source { get { return Test_IsSource; } }
                public bool Test_IsSource;

                public event Action<object> Event_IsSourceChanged;
                
                public bool IsCombinationConnector
                {
                    get { throw new NotSupportedException(); }
                }

                /// <summary>
                /// Settable by both constructors and by tests; NetSource on
                /// ProjectGetActiveConnectorMock matches against this value.
                /// </summary>
                public int Net { get; set; }

                public event Action<object> Event_NET_Changed;

                public string Unit
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }

                public event Action<object> Event_UnitChanged;

                public string Value
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }

                public event Action<object> Event_ValueChanged;

                /// <summary>
                /// Set only by the first constructor; connectors from the second constructor keep
                /// the enum's default value.
                /// </summary>
                public ConnectorHardwareTyp HardwareType { get; private set; }

                /// <summary>
                /// Image and the size and position members below throw on any read or write, so the
                /// tests do not exercise drawing or layout.
                /// </summary>
                public System.Windows.Media.Imaging.WriteableBitmap Image
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }

                public int Height
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }

                public int Width
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }

                /// <summary>
                /// Position data, like X below, is not usable on this stub; any get or set throws
                /// NotSupportedException.
                /// </summary>
                public int X
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }

                public int Y
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }

                /// <summary>
                /// The grid position also throws on both get and set, so code under test cannot
                /// locate these connectors on the grid.
                /// </summary>
                public GridPoint Position
                {
                    get { throw new NotSupportedException(); }
                    set { throw new NotSupportedException(); }
                }
            }

            #endregion
        }

        #endregion
    }
}
