/*
 * Hand-written test doubles implement the project's module, port, connector, configuration,
 * handover-data and resource interfaces so that the Test_determine fixture can build inputs
 * without a loaded project. Each member a test relies on is backed by an auto-property, a
 * constructor argument or a public list or field the test fills in. The other members throw
 * NotImplementedException, so any read the test does not expect ends the test with that exception
 * instead of returning a made-up default. The stubs form a tree: a module exposes its ports, each
 * port its connectors, and the module's configuration its elements, where groups can hold further
 * elements. The module also exposes a list of resource requests. Collection getters copy the
 * backing list on each read, so a test must fill the lists before the code under test reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cyvofen.Core;

using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Graphic;

using NUnit.Framework;
using ProjectInterfaces = Cyvofen.Core.Interfaces.ProjectInterfaces;


namespace Cyvofen.Fmsc.Build
{
    public partial class Generate_AppModuleCalls
    {
        //*****************************************************************
        //  Helper Classes


        //*****************************************************************
        //  Test : determine
        [NUnit.Framework.TestFixture]
        partial class Test_determine
        {
            #region build stubs for interfaces


            //***************************************************************
            //  ActiveConnectorStub
            partial class ActiveConnectorStub : iActiveConnector
            {
                /// <summary>
                /// This part of the class declares the change events but does not raise them;
                /// handlers attached by the code under test stay silent unless a test raises them.
                /// </summary>
                public event Action<object> Event_IsSourceChanged;

                /// <summary>
                /// Like most members here, this getter throws NotImplementedException, so a test
                /// fails with that exception if the code it calls reads whether this is a
                /// combination connector.
                /// </summary>
                public bool IsCombinationConnector
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// Net is one of the few members backed by real storage; a test can set it and read
                /// it back without touching any other part of the stub.
                /// </summary>
                public int Net { get; set; }

                public event Action<object> Event_NET_Changed;


                /// <summary>
                /// Both accessors throw, so neither reading nor writing Unit is allowed during a
                /// test; the same holds for Value, Image and the size and position members below.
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

                public event Action<object> Event_ValueChanged;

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
                /// Position throws as well, while X and Y above throw separately; a test can use
                /// none of the three as coordinates.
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

                /// <summary>
                /// These bind-change events are declared but not raised here, just like the value
                /// and unit events above.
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

                /// <summary>
                /// Status itself throws, so a handler attached to this event can never read a
                /// status from the stub.
                /// </summary>
                public event Action<object> EventStatusChanged;

                public iStatus Status
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }
                




                /// <summary>
                /// This handler throws, so wiring it to a real status item and letting that item
                /// raise its event would fail the test.
                /// </summary>
                public void handler_StatusItem_StatusChanged(object sender)
                {
                    throw new NotImplementedException();
                }


                /// <summary>
                /// The four UpdateHelper methods each throw; any update pass that reaches this stub
                /// through its data-item side stops at the first call.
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

                /// <summary>
                /// GetHelper throws like the update helpers, so the stub cannot take part in helper
                /// lookups.
                /// </summary>
                public void GetHelper()
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Project throws in both directions, so the stub cannot be attached to a project
                /// core object.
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
                /// Items throws instead of returning an empty collection, so code that walks
                /// data-item elements fails on this stub.
                /// </summary>
                public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// TableName and Index are plain auto-properties, so together with Net they are the
                /// data-item values a test can arrange on this connector.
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
                /// This overload takes an iDataItem and throws; it does not replace the
                /// object.Equals(object) inherited from object.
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
                /// HardwareType throws, so code that branches on the connector hardware type cannot
                /// be run with this stub.
                /// </summary>
                public ConnectorHardwareTyp HardwareType
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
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
                /// Declared virtual, so a class derived from this stub can return a value while
                /// this base getter throws.
                /// </summary>
                public virtual bool IsCombinationInstanzConnector
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public bool IsFlag
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

            }

            //***************************************************************
            //  BaseAppModuleStub
            class BaseAppModuleStub : IBaseAppModule
            {
                /// <summary>
                /// Input counts are not stubbed; reading either AnzahlFixInputs or AnzahlMaxInputs
                /// throws.
                /// </summary>
                public uint AnzahlFixInputs
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public uint AnzahlMaxInputs
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// Both binary file names throw, so code that reads file paths from the module
                /// cannot be run with this stub.
                /// </summary>
                public string BinaryFile
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public string BinaryFileSimulation
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// Returns the ConfigurationStub field, so a test adds elements to
                /// ConfigurationStub.ElementsStub and the code under test sees them through this
                /// interface.
                /// </summary>
                public IBaseAppConfig Configuration
                {
                    get
                    {
                        return ConfigurationStub;
                    }
                }

                public iBaseImage Icon
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// ModuleNumber throws, so a module number cannot come from this stub.
                /// </summary>
                public int ModuleNumber
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public bool PageAlign
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// Resources reads ResourcesListTest at the moment of the call, so requests a test
                /// adds before the read appear in the result.
                /// </summary>
                public IBaseResourceRequest[] Resources
                {
                    get
                    {
                        // The list starts out empty rather than null, so by default this returns
                        // an empty array; List.ToArray copies, so later list changes do not reach
                        // an array already returned.
                        if (ResourcesListTest != null)
                        {
                            return ResourcesListTest.ToArray();
                        }

                        // Null is returned only after a test sets ResourcesListTest to null, which
                        // lets it check how the caller handles a module with no resource array.
                        return null;
                    }
                }

                public bool UploadCpu1
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public bool UploadCpu2
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public string Version
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// Ports are copied from PortsStubList on every read; by default that list holds
                /// one BasePortStub, so Ports has length 1.
                /// </summary>
                public iBasePort[] Ports
                {
                    get
                    {
                        return PortsStubList.ToArray();
                    }
                }

                public string Id
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public IBaseIdObject Owner
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// Find looks only in the first port and does not check the module's own Id or any
                /// other port.
                /// </summary>
                public IBaseIdObject Find(string Id)
                {
                    // With the default single port, module.Find("A") goes to
                    // BasePortStub.Find("A") and returns the connector whose Id is "A"; if
                    // PortsStubList is emptied, Ports[0] throws IndexOutOfRangeException.
                    return ((IBaseIdObject)this.Ports[0]).Find(Id);
                }

                public eBaseAvailability Availability
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// Implemented explicitly, so this member is reachable only through an
                /// IBaseAppModule reference, and there it throws.
                /// </summary>
                IModul IBaseAppModule.GenerateModul()
                {
                    throw new NotImplementedException();
                }

                public int SortPosition
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// Crc and AesEncrypted throw, so checksum and encryption details cannot be read
                /// from this stub.
                /// </summary>
                public byte[] Crc
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public bool AesEncrypted
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// Public fields are how a test arranges the module; they are read on each property
                /// access, not copied when the module is constructed.
                /// </summary>
                public BaseAppConfigStub ConfigurationStub = new BaseAppConfigStub();
                /// <summary>
                /// An empty list by default, so Resources returns an empty array; add
                /// ResourceRequestStub objects here to request resources.
                /// </summary>
                public List<IBaseResourceRequest> ResourcesListTest = new List<IBaseResourceRequest>();
                /// <summary>
                /// The single default port gives Find and Ports somewhere to look; a test adds
                /// connectors to this port through its ConnectorsStub list.
                /// </summary>
                public List<iBasePort> PortsStubList = new List<iBasePort>() { new BasePortStub() };
            }

            //***************************************************************
            //  BasePortStub
            class BasePortStub : iBasePort
            {

                #region member

                public string Category
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// Enable and Multiple_Active throw, so this port cannot answer questions about its
                /// own state.
                /// </summary>
                public bool Enable
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public bool Multiple_Active
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// Connectors copies ConnectorsStub on each read, so connectors added by a test are
                /// visible on the next access, in the order they were added.
                /// </summary>
                public iBaseConnector[] Connectors
                {
                    get
                    {
                        return ConnectorsStub.ToArray();
                    }
                }

                public iBaseText[] Texts
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public GridRect Bounds
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public GridSize Size
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public BasePortImages Images
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public iBaseImage Icon
                {
                    get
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
                }

                public IBaseIdObject Owner
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// Find searches only this port's direct connectors, in list order, and does not
                /// ask the connectors to search further.
                /// </summary>
                public IBaseIdObject Find(string Id)
                {
                    // Comparison uses ordinal string equality, so "a" does not match "A"; with two
                    // connectors that share an Id, the first one added is returned.
                    foreach (var iter in Connectors)
                        if (iter.Id == Id) return iter;
                    // Null marks an Id with no matching connector, and it also comes back for a
                    // port with no connectors.
                    return null;
                }

                public bool Visible
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                #endregion

                /// <summary>
                /// Starts empty, so a fresh port has no connectors and Find returns null for every
                /// Id until the test adds BaseConnectorStub objects.
                /// </summary>
                public List<iBaseConnector> ConnectorsStub = new List<iBaseConnector>();

            }

            //***************************************************************
            //  BaseConnectorStub
            class BaseConnectorStub : iBaseConnector
            {
                /// <summary>
                /// A connector is built with only an Id and a default value; Address stays 0 until
                /// a test sets it, and every other member throws.
                /// </summary>
                public BaseConnectorStub(string Id, uint defaultValue)
                {
                    this.DefaultValue = defaultValue;
                    this.Id = Id;
                }

                public BaseConnectorDataDirection DataDirection
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public BaseConnectorDataType DataType
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public bool ForceConnect
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public iBasePosition Position
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public iBaseText[] Texte
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public ConnectorHardwareTyp HardwareType
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public string Pairing
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// Nullable, so after construction a test can set DefaultValue to null to model a
                /// connector that has no default.
                /// </summary>
                public uint? DefaultValue { get; set; }

                /// <summary>
                /// The Id can be set only through the constructor, so the key that
                /// BasePortStub.Find matches on stays fixed.
                /// </summary>
                public string Id { get; private set; }

                public IBaseIdObject Owner
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// Find throws here, so lookups end at the port level; a connector has no children
                /// to search.
                /// </summary>
                public IBaseIdObject Find(string Id)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Address is a settable auto-property that starts at 0; a test assigns it when the
                /// connector's address matters.
                /// </summary>
                public uint Address { get; set; }

                public uint IO_Mask
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public BaseConnectorProcessType ProcessType
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

            }

            //***************************************************************
            //  BaseAppConfig
            class BaseAppConfigStub : IBaseAppConfig
            {
                /// <summary>
                /// Elements copies ElementsStub on each read, keeping the order in which the test
                /// added decimal, binary, list or group elements.
                /// </summary>
                public IAppConfigElement[] Elements
                {
                    get
                    {
                        return this.ElementsStub.ToArray();
                    }
                }

                public string Id
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public bool IsToggleConfig
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public IBaseIdObject Owner
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// Find throws, so configuration elements cannot be looked up by Id through the
                /// configuration itself.
                /// </summary>
                public IBaseIdObject Find(string Id)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Starts empty, so a fresh module configuration has no elements until a test adds
                /// them.
                /// </summary>
                public List<IAppConfigElement> ElementsStub = new List<IAppConfigElement>();
            }

            //***************************************************************
            //  AppConfigDecimalElement
            class AppConfigDecimalElementStub : IConfigDezimal
            {
                /// <summary>
                /// Only Address comes from the constructor; Max, Min and LinkedConnector are read
                /// from the public Test_ fields below.
                /// </summary>
                public AppConfigDecimalElementStub(int Address)
                {
                    this.Address = Address;
                }

                public uint Default
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// Max returns Test_Max, so a value the test writes to that field after
                /// construction is still seen here.
                /// </summary>
                public uint Max
                {
                    get
                    {
                        return Test_Max;
                    }
                }

                public uint Min
                {
                    get
                    {
                        return Test_Min;
                    }
                }

                /// <summary>
                /// Returns Test_LinkedConnectorId; it is null until set, so a decimal element
                /// starts with no linked connector.
                /// </summary>
                public string LinkedConnector
                {
                    get
                    {
                        return Test_LinkedConnectorId;
                    }
                }

                public int Address { get; set; }

                public int Position
                {
                    get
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
                }

                public IBaseIdObject Owner
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// Both bounds default to 0, so without setup Min and Max are both 0 and the
                /// element's range holds only 0.
                /// </summary>
                public uint Test_Max, Test_Min;
                public string Test_LinkedConnectorId;

                /// <summary>
                /// IsSwitch throws, so code that checks whether a decimal element acts as a switch
                /// cannot be run with this stub.
                /// </summary>
                public bool IsSwitch
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public Dictionary<string, iBaseImage> SwitchStates
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public IBaseIdObject Find(string Id)
                {
                    throw new NotImplementedException();
                }
            }

            //***************************************************************
            //  AppConfigBinaryElement
            class AppConfigBinaryElementStub : IConfigBinary
            {
                /// <summary>
                /// A binary element carries only its Address; Default, Position, Id, Owner and Find
                /// all throw.
                /// </summary>
                public AppConfigBinaryElementStub(int Address)
                {
                    this.Address = Address;
                }

                public int Address { get; set; }

                public int Position
                {
                    get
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
                }

                public IBaseIdObject Owner
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public IBaseIdObject Find(string Id)
                {
                    throw new NotImplementedException();
                }

                public bool Default
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }
            }

            //***************************************************************
            //  AppConfigGroup
            class AppConfigGroupStub : IConfigGroup
            {
                /// <summary>
                /// Trigger is settable and starts null, so a group has no trigger until a test
                /// assigns an AppConfigBinaryElementStub.
                /// </summary>
                public IConfigBinary Trigger { get; set; }

                /// <summary>
                /// Elements copies ElementsStub, which may hold further groups, so a test can build
                /// a nested configuration tree.
                /// </summary>
                public IAppConfigElement[] Elements
                {
                    get
                    {
                        return this.ElementsStub.ToArray();
                    }
                }

                /// <summary>
                /// Invert throws, so a group's trigger cannot be read as inverted or not.
                /// </summary>
                public bool Invert
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public int Position
                {
                    get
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
                }

                public IBaseIdObject Owner
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public IBaseIdObject Find(string Id)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Starts empty; a group added to a configuration without children gives back an
                /// empty Elements array.
                /// </summary>
                public List<IAppConfigElement> ElementsStub = new List<IAppConfigElement>();
            }

            //***************************************************************
            //  AppConfigList
            class AppConfigListStub : IConfigList
            {
                /// <summary>
                /// A list element is built with only an Address; its Default, Elements and Position
                /// all throw.
                /// </summary>
                public AppConfigListStub(int Address)
                {
                    this.Address = Address;
                }

                #region TEST AppConfigList

                public int Address { get; set; }

                public string Default
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// The list's choices are not stubbed, so code that walks the entries of a list
                /// element cannot be run with this stub.
                /// </summary>
                public IConfigListElement[] Elements
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public int Position
                {
                    get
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
                }

                public IBaseIdObject Owner
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public IBaseIdObject Find(string Id)
                {
                    throw new NotImplementedException();
                }

                #endregion
            }

            //***************************************************************
            //  HandoverDataConstantStub
            class HandoverDataConstantStub : IHandoverDataConstant
            {
                /// <summary>
                /// A constant handover value holds an address and the raw value, both settable
                /// after construction.
                /// </summary>
                public HandoverDataConstantStub(int Address, uint ValueRaw)
                {
                    this.Address = Address;
                    this.ValueRaw = ValueRaw;
                }

                public int Address { get; set; }

                /// <summary>
                /// Direction returns Output for every instance; a constant cannot be built as an
                /// input.
                /// </summary>
                public DataDirection Direction
                {
                    get
                    {
                        return DataDirection.Output;
                    }
                }

                public uint ValueRaw { get; set; }
            }

            //***************************************************************
            //  HandoverDataMemoryStub
            class HandoverDataMemoryStub : IHandoverDataMemory
            {
                /// <summary>
                /// Memory, Address and Direction are fixed by the constructor; their setters are
                /// private, so a test builds a new stub for different values.
                /// </summary>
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

            //***************************************************************
            //  HandoverDataTimerStub
            class HandoverDataTimerStub : IHandoverDataTimer
            {
                /// <summary>
                /// Same shape as the memory stub, with a timer number in place of a memory number;
                /// all three values are fixed at construction.
                /// </summary>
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

            //***************************************************************
            //  HandoverDataNoopStub
            class HandoverDataNoopStub : IHandoverDataNoop
            {
                /// <summary>
                /// A no-op handover entry carries only an address and a direction, both fixed at
                /// construction.
                /// </summary>
                public HandoverDataNoopStub(int Address, DataDirection Direction)
                {
                    this.Address = Address;
                    this.Direction = Direction;
                }

                public int Address { get; private set; }

                public DataDirection Direction { get; private set; }
            }

            //***************************************************************
            //  ResourceRequestStub
            class ResourceRequestStub : IBaseResourceRequest
            {
                /// <summary>
                /// A resource request holds a type plus In and Out values, set only through this
                /// constructor; X, Y, UnitId, Factor and HasText throw.
                /// </summary>
                public ResourceRequestStub(ResourceType Typ, int In, int Out)
                {
                    this.Typ = Typ;
                    this.In = In;
                    this.Out = Out;
                }

                public ResourceType Typ { get; private set; }

                public int Out { get; private set; }

                public int In { get; private set; }

                public int X
                {
                    get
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
                }

                public string UnitId
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public double Factor
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public bool HasText
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }
            }

            //***************************************************************
            //  IResourceItemStub
            class ResourceItemStub : IResourceItem
            {
                /// <summary>
                /// The full constructor sets every value a test reads, including the bind table
                /// name and index that tie the item to a data row.
                /// </summary>
                public ResourceItemStub(int Index, int Address, int AddressOut, int Mapping, ResourceType Type, string BindTableName, int BindIndex)
                {
                    this.Index = Index;
                    this.Address = Address;
                    this.AddressOut = AddressOut;
                    this.Mapping = Mapping;
                    this.Type = Type;

                    this.BindIndex = BindIndex;
                    this.BindTableName = BindTableName;
                }

                /// <summary>
                /// The short constructor sets only Index and Mapping; Address, AddressOut and
                /// BindIndex stay 0, BindTableName stays null and Type keeps the enum's zero value.
                /// </summary>
                public ResourceItemStub(int Index, int Mapping)
                {
                    this.Index = Index;
                    this.Mapping = Mapping;
                }

                /// <summary>
                /// Type has a private setter, so only the full constructor can give it a value
                /// other than the enum's zero value.
                /// </summary>
                public ResourceType Type { get; private set; }

                /// <summary>
                /// Mapping, the addresses, Index and the bind values are public settable
                /// properties, so a test can change them after construction.
                /// </summary>
                public int Mapping { get; set; }

                public int Address { get; set; }

                public int AddressOut { get; set; }

                public int Index { get; set; }

                public int BindIndex { get; set; }
                public string BindTableName { get; set; }



                //IResourceItem
                public bool Internal
                {
                    // Internal throws in both directions; a resource item here cannot be marked as
                    // internal.
                    get
                    {
                        throw new NotImplementedException();
                    }

                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                //iDataItem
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

                public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                /// <summary>
                /// TableName throws although BindTableName above is stored, so code must use the
                /// bind properties to reach the table name.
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
                /// As on the connector stub, this iDataItem overload throws and does not change
                /// object equality.
                /// </summary>
                public bool Equals(iDataItem Item)
                {
                    throw new NotImplementedException();
                }

                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                    throw new NotImplementedException();
                }
            }

            //***************************************************************
            //  AppConfigItemStub
            partial class AppConfigItemStub : IAppConfigItem
            {
                /// <summary>
                /// Address, Value and VerificationValue are plain auto-properties that start at 0
                /// and are the only readable data on a config item.
                /// </summary>
                public int Address { get; set; }

                public uint Value { get; set; }

                public uint VerificationValue { get; set; }

                /// <summary>
                /// BindIndex and BindTableName throw in both directions, unlike on ResourceItemStub
                /// where the same names are stored.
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
                /// These two update helpers throw, so an update pass over a config item stops at
                /// this stub.
                /// </summary>
                public IUpdateResult UpdateHelperPre_All()
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPre_This()
                {
                    throw new NotImplementedException();
                }
            }

            #endregion
        }
    }
}
