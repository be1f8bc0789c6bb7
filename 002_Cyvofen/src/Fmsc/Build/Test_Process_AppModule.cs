/*
 * Test doubles for the nested Test_Process_AppModule tests, implementing the project connector
 * queries, base-object provider, base app module, active port and handover-data interfaces. Most
 * members throw NotImplementedException, so a test fails with that exception as soon as the
 * processed code reaches a member the test did not prepare. The working members do one of two
 * things. Some record what they were asked: BaseObjectProviderStub.Find stores the requested ID.
 * Others return values a test places in public fields or auto-properties, such as FindStub,
 * Test_Crc, _Availabiltiy, ModuleNumber, Id, TableName and Index. The handover-data stubs only
 * hold the address, value and direction given to their constructors.
 */
using System;
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Build
{        
    public partial class Generate_AppModuleCalls
    {
        public partial class Test_Process_AppModule
        {
            private partial class ProjectGetActiveConnectorStub : iProjectGetActiveConnector
            {
                /// <summary>
                /// Each query in this iProjectGetActiveConnector stub throws, whether it is by
                /// port, net, status or routing need. Any connector lookup made while a test runs
                /// therefore ends that test with NotImplementedException.
                /// </summary>
                public System.Collections.Generic.List<iActiveConnector> OfActivePort(iActivePort theport)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// The overload with isSource behaves the same, so neither direction of a port
                /// lookup returns a list.
                /// </summary>
                public System.Collections.Generic.List<iActiveConnector> OfActivePort(iActivePort theport, bool isSource)
                {
                    throw new NotImplementedException();
                }

                public System.Collections.Generic.List<iActiveConnector> WithSamePassivePort(iActiveConnector activeConnector)
                {
                    throw new NotImplementedException();
                }

                public System.Collections.Generic.List<iActiveConnector> WithStatus(iStatus status)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// The count and the net-based queries throw as well, so no count or connector ever
                /// comes back from this stub.
                /// </summary>
                public int CountWithNet(int net)
                {
                    throw new NotImplementedException();
                }

                public System.Collections.Generic.List<iActiveConnector> WithNet(int net)
                {
                    throw new NotImplementedException();
                }

                public iActiveConnector NetSource(int net)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// AllNotConnected and LastInTable throw too, so code that scans the whole
                /// connector table cannot run against this stub.
                /// </summary>
                public System.Collections.Generic.List<iActiveConnector> AllNotConnected()
                {
                    throw new NotImplementedException();
                }

                public iActiveConnector LastInTable()
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Even reading this count aborts the test, because the getter itself throws.
                /// </summary>
                public int CountDeviceActiveConnectors
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// The combination and sub-net lookups throw, so routing through combination
                /// connectors is outside what this stub supports.
                /// </summary>
                public iActiveConnector CombinationConnectorWithNet(int Net)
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
            }

            /// <summary>
            /// iBaseObjectProvider stub whose only working member is Find. Adding, listing,
            /// master-device handling and the permission checks all throw.
            /// </summary>
            private class BaseObjectProviderStub : iBaseObjectProvider
            {
                public void Add(iBaseObject newBaseObject)
                {
                    throw new NotImplementedException();
                }

                public iBaseObject[] AllBaseObjects
                {
                    get { throw new NotImplementedException(); }
                }

                public iBaseObject[] AllowedBaseObjects
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Both accessors throw, and nothing in this class calls the private setter.
                /// </summary>
                public byte MaxSlaveCount
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    private set
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// Reading the current master device throws, so the stub offers no master context.
                /// </summary>
                public iBaseDeviceMaster CurrentMasterDevice
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// This class never raises the event, so handlers a test attaches are never invoked
                /// by the stub.
                /// </summary>
                public event DelegateBaseObjectProviderAllowedBaseObjectsChanged EventAllowedBaseObjectsChanged;

                /// <summary>
                /// Holds the ID from the most recent Find call so a test can assert which base
                /// object was looked up. Each call overwrites the previous value.
                /// </summary>
                public string RequestedBaseObjectId = "";

                /// <summary>
                /// The object a test places here is what Find returns for every ID. Left
                /// unassigned, the field is null and Find returns null.
                /// </summary>
                public IBaseIdObject FindStub;

                /// <summary>
                /// Records the requested ID, then returns FindStub without comparing the two. For
                /// example, with FindStub set to module M, Find("X") stores "X" in
                /// RequestedBaseObjectId and returns M.
                /// </summary>
                public IBaseIdObject Find(string baseObjectID)
                {
                    RequestedBaseObjectId = baseObjectID;

                    return FindStub;
                }

                /// <summary>
                /// Switching the master device throws, so this stub cannot follow a master change.
                /// </summary>
                public void NewMasterDeviceSet(int MasterDeviceUID)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// The allowance checks throw, so code that asks whether a module or device is
                /// permitted fails the test.
                /// </summary>
                public bool IsAppModuleAllowed(IBaseDevice masterDevice, IBaseAppModule moduleNumber)
                {
                    throw new NotImplementedException();
                }

                public bool IsDeviceAllowed(int MasterDeviceUID, int DeviceUID)
                {
                    throw new NotImplementedException();
                }
            }

            /// <summary>
            /// IBaseAppModule stub in which only ModuleNumber, Availability and Crc answer. The
            /// input counts, binaries, configuration, icon, resources, ports and version throw.
            /// </summary>
            private class BaseAppModuleStub : IBaseAppModule
            {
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

                /// <summary>
                /// Both binary file names throw, for the device and for simulation, so no file path
                /// can be read from this module.
                /// </summary>
                public string BinaryFile
                {
                    get { throw new NotImplementedException(); }
                }

                public string BinaryFileSimulation
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Configuration throws, so code that reads the module's app configuration cannot
                /// run against this stub.
                /// </summary>
                public IBaseAppConfig Configuration
                {
                    get { throw new NotImplementedException(); }
                }

                public iBaseImage Icon
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Auto-property, so a test can set a module number and read it back unchanged.
                /// </summary>
                public int ModuleNumber { get; set; }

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
                /// Ports throws rather than returning an empty array, so iterating the module's
                /// ports ends the test.
                /// </summary>
                public iBasePort[] Ports
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Find, Id and Owner throw, so the stub cannot take part in ID-based lookup or
                /// ownership chains.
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

                /// <summary>
                /// Public backing field for Availability, so a test can switch the module to
                /// another availability value. It starts as available.
                /// </summary>
                public eBaseAvailability _Availabiltiy = eBaseAvailability.available;

                /// <summary>
                /// Read-only view of _Availabiltiy. There is no setter, so tests change
                /// availability through the field.
                /// </summary>
                public eBaseAvailability Availability
                {
                    get { return (_Availabiltiy); }
                }

                /// <summary>
                /// Explicit interface implementation: it is reachable only through an
                /// IBaseAppModule reference, and calling it throws.
                /// </summary>
                IModul IBaseAppModule.GenerateModul()
                {
                    throw new NotImplementedException();
                }

                public int SortPosition
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Returns the array reference held in Test_Crc, not a copy. Changes a test makes
                /// to that array's elements are therefore visible through Crc.
                /// </summary>
                public byte[] Crc
                {
                    get { return (Test_Crc); }
                }

                /// <summary>
                /// The field has no initializer, so Crc returns null until a test assigns an array.
                /// </summary>
                public byte[] Test_Crc;
            }

            /// <summary>
            /// Adds nothing to BasePortStubTemplate; it gives this fixture its own private type
            /// with that template's behaviour.
            /// </summary>
            private class BasePortStub : BasePortStubTemplate
            {

            }

            /// <summary>
            /// iActivePort stub in which only Id, TableName and Index hold values. Geometry, image,
            /// binding, status, update helpers and data-item members throw.
            /// </summary>
            private class ActivePortStub : iActivePort
            {
                public iPassivePort Owner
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
                /// Each Bounds_ property and its matching handler_ method throws, so layout or
                /// resize handling reached during a test ends it.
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
                /// Throws rather than returning an empty list, so code that walks the port's
                /// connectors cannot run against this stub.
                /// </summary>
                public List<iActiveConnector> ActiveConnectors
                {
                    get 
                    {
                        throw new NotImplementedException(); 
                    }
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
                /// Auto-property with a public setter, so a test can give the port an ID for the
                /// processed code to read.
                /// </summary>
                public string Id { get; set; }

                public void handler_ActivePort_RequirementsCompletedChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// ActiveTexts throws, so text elements attached to the port are not available.
                /// </summary>
                public List<iActiveText> ActiveTexts
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// Both accessors of the WPF bitmap throw, so no image is ever produced or stored.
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
                /// The stub declares these events but never raises them. Subscribing succeeds, but
                /// the handlers are never called.
                /// </summary>
                public event Action<object> Event_BindTableNameChanged;
                public event Action<object> Event_BindIndexChanged;

                /// <summary>
                /// Both binding properties throw in both directions, so neither a bind index nor a
                /// bind table name can be set or read.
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
                /// Status throws, so status-driven code cannot query this port.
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
                /// The four update helpers throw, so an attempt to refresh the port through them
                /// stops the test there.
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
                /// Project throws in both directions, so the port has no reachable owning project.
                /// </summary>
                public Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore Project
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
                /// AutoUpdate and Items throw, so the data-item update machinery cannot run against
                /// this port.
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

                public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// TableName and Index are plain auto-properties, giving the port a table-and-row
                /// identity that a test can set and read.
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
                /// Comparing through this iDataItem overload throws. Value changes delivered to the
                /// handler below throw as well.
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
                /// IsCombination throws, so the stub cannot say whether it belongs to a
                /// combination.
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
            /// Plain holder for a project, a base app module, a port and a count. It has no
            /// behaviour, and count starts at zero.
            /// </summary>
            private class determineCall
            {
                public Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore project { get; set; }

                public IBaseAppModule baseAppModule { get; set; }

                public iActivePort port { get; set; }

                public int count = 0;
            }

            /// <summary>
            /// IHandoverDataConstant stub. Address and raw value come from the constructor and stay
            /// publicly writable, while Direction is fixed.
            /// </summary>
            private class HandoverDataConstantStub : IHandoverDataConstant
            {
                public HandoverDataConstantStub(int Address, uint ValueRaw)
                {
                    this.Address = Address;
                    this.ValueRaw = ValueRaw;
                }

                public int Address { get; set; }

                /// <summary>
                /// The result is DataDirection.In whatever the constructor received, because the
                /// constructor takes no direction.
                /// </summary>
                public DataDirection Direction
                {
                    get { return (DataDirection.In); }
                }

                public uint ValueRaw { get; set; }
            }

            /// <summary>
            /// IHandoverDataMemory stub. Memory, address and direction are set by the constructor,
            /// and the private setters keep code outside the class from changing them.
            /// </summary>
            private class HandoverDataMemoryStub : IHandoverDataMemory
            {
                public HandoverDataMemoryStub(int Address, uint Memory, DataDirection Direction)
                {
                    this.Address = Address;
                    this.Memory = Memory;
                    this.Direction = Direction;
                }

                public uint Memory { get; private set; }

                public int Address { get; private set; }

                public DataDirection Direction { get; private set; }
            }

            /// <summary>
            /// IHandoverDataTimer stub built like the memory stub, with a timer number in place of
            /// the memory value.
            /// </summary>
            private class HandoverDataTimerStub : IHandoverDataTimer
            {
                public HandoverDataTimerStub(int Address, uint Timer, DataDirection Direction)
                {
                    this.Address = Address;
                    this.Timer = Timer;
                    this.Direction = Direction;
                }

                public uint Timer { get; private set; }

                public int Address { get; private set; }

                public DataDirection Direction { get; private set; }
            }
        }
    }
}
