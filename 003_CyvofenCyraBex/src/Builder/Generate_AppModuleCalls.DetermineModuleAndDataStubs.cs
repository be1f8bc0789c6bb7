/*
 * Test doubles for the module and data-stub determination tests, plus a fixture that runs
 * checkConnectors and checkMinimalConnectionPresent against a project stub. Each stub implements a
 * project interface but backs only the members the tests read: public lists, auto-properties or
 * constructor arguments. Every other member throws NotImplementedException, so any code path that
 * touches an unprepared member fails the test at once. Tests fill the public lists (PortsStubList,
 * ElementsStub, ResourcesListTest) before calling the method under test, and the interface getters
 * copy those lists into fresh arrays on each read. Each test then checks which port the project
 * was queried with and hands the error list the method filled to
 * Test_determine.compareBuildErrorList.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Graphic;
using NUnit.Framework;
using System.ComponentModel.Design;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
namespace Cyvofen.CyraBex.Builder
{
	public partial class Generate_AppModuleCalls
	{
		#region Test
		partial class Test_determine
		{
			private partial class BaseAppModuleStub : IBaseAppModule, IBaseIdObject, iBaseIcon
			{
				/// <summary>
				/// Hands out the concrete ConfigurationStub, so a test can fill its ElementsStub
				/// through this field while the code under test sees only IBaseAppConfig.
				/// </summary>
				public IBaseAppConfig Configuration { get { return ConfigurationStub; }}
				public BaseAppConfigStub ConfigurationStub = new BaseAppConfigStub();
				public iBaseImage Icon
				{ get { throw new NotImplementedException(); } }

				public int ModuleNumber
				{ get { throw new NotImplementedException(); } }

				public bool PageAlign
				{ get { throw new NotImplementedException(); } }

				/// <summary>
				/// Copies ResourcesListTest into a new array on each read, so later changes to the
				/// list do not reach arrays already handed out; setting the list to null makes this
				/// return null, which lets a test cover a module with no resource array.
				/// </summary>
				public IBaseResourceRequest[] Resources
				{ get { if (ResourcesListTest != null) { return ResourcesListTest.ToArray(); } return null; } }
				public List<IBaseResourceRequest> ResourcesListTest = new List<IBaseResourceRequest>();

				public bool UploadCpu1
				{ get { throw new NotImplementedException(); } }

				public bool UploadCpu2
				{ get { throw new NotImplementedException(); } }

				public string Version
				{ get { throw new NotImplementedException(); } }
				/// <summary>
				/// Starts with one BasePortStub, because Find below always goes through Ports[0];
				/// if a test empties PortsStubList, Find throws IndexOutOfRangeException.
				/// </summary>
				public iBasePort[] Ports { get { return PortsStubList.ToArray(); } }
				public List<iBasePort> PortsStubList = new List<iBasePort>() { new BasePortStub() };

				public string Id
				{ get { throw new NotImplementedException(); } }

				public IBaseIdObject Owner
				{ get { throw new NotImplementedException(); } }

				/// <summary>
				/// Only the first port is searched, so connectors added to any further port in
				/// PortsStubList can never be found by Id.
				/// </summary>
				public IBaseIdObject Find(string Id)
				{ return Ports[0].Find(Id); }

				public eBaseAvailability Availability
				{ get { throw new NotImplementedException(); } }

				IModul Cyvofen.Core.Interfaces.IBaseAppModule.GenerateModul()
				{ throw new NotImplementedException(); }
				public int SortPosition
				{ get { throw new NotImplementedException(); } }

				public byte[] Crc
				{ get { throw new NotImplementedException(); } }
			}

			private class BasePortStub : iBasePort, IBaseIdObject, iBaseIcon
			{
				public string Category
				{ get { throw new NotImplementedException(); } }

				public bool Enable
				{ get { throw new NotImplementedException(); } }

				public bool Multiple_Active
				{ get { throw new NotImplementedException(); } }

				/// <summary>
				/// Built fresh from ConnectorsStub on each read, so Find below always sees the
				/// current list.
				/// </summary>
				public iBaseConnector[] Connectors
				{ get { return ConnectorsStub.ToArray(); } }
				public List<iBaseConnector> ConnectorsStub = new List<iBaseConnector>();

				public iBaseText[] Texts
				{ get { throw new NotImplementedException(); } }

				public GridRect Bounds
				{ get { throw new NotImplementedException(); } }

				public GridSize Size
				{ get { throw new NotImplementedException(); } }

				public Cyvofen.Core.Interfaces.Enums.BasePortImages Images
				{ get { throw new NotImplementedException(); } }

				public iBaseImage Icon
				{ get { throw new NotImplementedException(); } }

				public string Id
				{ get { throw new NotImplementedException(); } }

				public IBaseIdObject Owner
				{ get { throw new NotImplementedException(); } }

				/// <summary>
				/// Linear search that returns the first connector whose Id matches, so with
				/// duplicate Ids the earlier entry wins, and null when none match or the list is
				/// empty. Each connector is cast to IBaseIdObject, so an entry that does not
				/// implement it throws InvalidCastException.
				/// </summary>
				public IBaseIdObject Find(string Id)
				{
					foreach(var c in Connectors)
						if (((IBaseIdObject)c).Id == Id)
							return c;
					return null;
				}

				public bool Visible
				{ get { throw new NotImplementedException(); } }
			}

			private class BaseConnectorStub : iBaseConnector, IBaseIdObject, iBaseCallData
			{
				/// <summary>
				/// Only Id, DefaultValue and Address carry data. Id cannot change after
				/// construction, while DefaultValue and Address stay settable so a test can adjust
				/// them later.
				/// </summary>
				public BaseConnectorStub(string Id, uint defaultValue)
				{
					DefaultValue = defaultValue;
					this.Id = Id;
				}
				public BaseConnectorDataDirection DataDirection
				{ get { throw new NotImplementedException(); } }

				public BaseConnectorDataType DataType
				{ get { throw new NotImplementedException(); } }

				/// <summary>
				/// Nullable although the constructor always stores a value; a test can assign null
				/// afterwards to cover a connector without a default.
				/// </summary>
				public uint? DefaultValue
				{ get; set; }

				public bool ForceConnect
				{ get { throw new NotImplementedException(); } }

				public string Id
				{ get; private set; }

				public IBaseIdObject Owner
				{ get { throw new NotImplementedException(); } }

				public IBaseIdObject Find(string Id)
				{ throw new NotImplementedException(); }

				public iBasePosition Position
				{ get { throw new NotImplementedException(); } }

				public iBaseText[] Texte
				{ get { throw new NotImplementedException(); } }

				public ConnectorHardwareTyp HardwareType
				{ get { throw new NotImplementedException(); } }

				public uint Address
				{ get; set; }

				public uint IO_Mask
				{ get { throw new NotImplementedException(); } }

				public string Pairing
				{ get { throw new NotImplementedException(); } }

				public BaseConnectorProcessType ProcessType
				{ get { throw new NotImplementedException(); } }
			}


			/// <summary>
			/// Elements is rebuilt from ElementsStub on each read, so the configuration a module
			/// reports is whatever the test has placed in that list.
			/// </summary>
			private class BaseAppConfigStub : IBaseAppConfig, IBaseIdObject
			{
				public IAppConfigElement[] Elements { get { return ElementsStub.ToArray(); } }
				public List<IAppConfigElement> ElementsStub = new List<IAppConfigElement>();
				public string Id
				{ get { throw new NotImplementedException(); } }

				public bool IsToggleConfig
				{ get { throw new NotImplementedException(); } }

				public IBaseIdObject Owner
				{ get { throw new NotImplementedException(); } }

				public IBaseIdObject Find(string Id)
				{ throw new NotImplementedException(); }
			}

			/// <summary>
			/// Only Address holds data; any read of the limits, default, position or switch state
			/// throws.
			/// </summary>
			private class AppConfigDecimalElementStub : IConfigDezimal, IConfigAddress, IAppConfigElement, IBaseIdObject
			{
				public AppConfigDecimalElementStub(int Address)
				{
					this.Address = Address;
				}
				public uint Default
				{ get { throw new NotImplementedException(); } }

				public uint Max
				{ get { throw new NotImplementedException(); } }

				public uint Min
				{ get { throw new NotImplementedException(); } }

				public string LinkedConnector
				{ get { throw new NotImplementedException(); } }

				/// <summary>
				/// Settable after construction, so a test can move an element to another address
				/// without building a new stub.
				/// </summary>
				public int Address { get; set; }
				public int Position
				{ get { throw new NotImplementedException(); } }

				public string Id
				{ get { throw new NotImplementedException(); } }

				public IBaseIdObject Owner
				{ get { throw new NotImplementedException(); } }
				public bool IsSwitch
				{ get { throw new NotImplementedException(); } }

				public System.Collections.Generic.Dictionary<string, iBaseImage> SwitchStates
				{ get { throw new NotImplementedException(); } }

				public IBaseIdObject Find(string Id)
				{ throw new NotImplementedException(); }
			}

			/// <summary>
			/// Like the decimal stub, only the address is backed; Default throws if read.
			/// </summary>
			private class AppConfigBinaryElementStub : IConfigBinary, IConfigAddress, IAppConfigElement, IBaseIdObject
			{
				public AppConfigBinaryElementStub(int Address)
				{
					this.Address = Address;
				}
				public int Address { get; set; }
				public int Position
				{ get { throw new NotImplementedException(); } }

				public string Id
				{ get { throw new NotImplementedException(); } }

				public IBaseIdObject Owner
				{ get { throw new NotImplementedException(); } }

				public IBaseIdObject Find(string Id)
				{ throw new NotImplementedException(); }

				public bool Default
				{ get { throw new NotImplementedException(); } }
			}

			/// <summary>
			/// Trigger is set directly, and because ElementsStub holds IAppConfigElement, groups
			/// can be nested inside groups to build a tree of configuration elements.
			/// </summary>
			private class AppConfigGroupStub : IConfigGroup, IAppConfigElement, IBaseIdObject
			{
				public IConfigBinary Trigger { get; set; }
				public IAppConfigElement[] Elements { get { return ElementsStub.ToArray(); } }
				public List<IAppConfigElement> ElementsStub = new List<IAppConfigElement>();
				public bool Invert
				{ get { throw new NotImplementedException(); } }

				public int Position
				{ get { throw new NotImplementedException(); } }

				public string Id
				{ get { throw new NotImplementedException(); } }

				public IBaseIdObject Owner
				{ get { throw new NotImplementedException(); } }
				public IBaseIdObject Find(string Id)
				{ throw new NotImplementedException(); }
			}

			/// <summary>
			/// Only Address is backed; Elements throws, so this stub suits only code that reads the
			/// list's address.
			/// </summary>
			private class AppConfigListStub : IConfigList, IConfigAddress, IAppConfigElement, IBaseIdObject
			{
				public AppConfigListStub(int Address)
				{
					this.Address = Address;
				}
				public int Address { get; set; }
				public string Default
				{ get { throw new NotImplementedException(); } }

				public IConfigListElement[] Elements
				{ get { throw new NotImplementedException(); } }

				public int Position
				{ get { throw new NotImplementedException(); } }

				public string Id
				{ get { throw new NotImplementedException(); } }

				public IBaseIdObject Owner
				{ get { throw new NotImplementedException(); } }

				public IBaseIdObject Find(string Id)
				{ throw new NotImplementedException(); }
			}
			/// <summary>
			/// Direction is fixed to In whatever the test passes, so a constant can never stand in
			/// for outgoing data.
			/// </summary>
			private class HandoverDataConstantStub : IHandoverDataConstant, IHandoverData
			{
				public HandoverDataConstantStub(int Address, uint ValueRaw)
				{
					this.Address = Address;
					this.ValueRaw = ValueRaw;
				}

				public int Address { get; set; }

				/// <summary>
				/// Direction is hard-coded here; there is no constructor argument for it.
				/// </summary>
				public DataDirection Direction { get { return DataDirection.In; } }

				public uint ValueRaw { get; set; }
			}
			/// <summary>
			/// Address, Memory and Direction are fixed by the constructor and cannot be changed
			/// afterwards.
			/// </summary>
			private class HandoverDataMemoryStub : IHandoverDataMemory, IHandoverData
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
			/// Same shape as the memory stub, with a timer number in place of the memory number.
			/// </summary>
			private class HandoverDataTimerStub : IHandoverDataTimer, IHandoverData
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
			/// <summary>
			/// Carries only an address and a direction, with no value.
			/// </summary>
			private class HandoverDataNoopStub : IHandoverDataNoop, IHandoverData
			{
				public HandoverDataNoopStub(int Address, DataDirection Direction)
				{
					this.Address = Address;
					this.Direction = Direction;
				}


				public int Address { get; private set; }

				public DataDirection Direction { get; private set; }
			}

			/// <summary>
			/// Only Typ, In and Out are backed; position, unit, factor and text throw.
			/// </summary>
			private class ResourceRequestStub : IBaseResourceRequest
			{
				public ResourceRequestStub(ResourceType Typ, int In, int Out)
				{
					this.Typ = Typ;
					this.In = In;
					this.Out = Out;
				}

				public ResourceType Typ { get; private set; }

				public int Out
				{ get; private set; }

				public int In
				{ get; private set; }

				public int X
				{ get { throw new NotImplementedException(); } }

				public int Y
				{ get { throw new NotImplementedException(); } }

				public string UnitId
				{ get { throw new NotImplementedException(); } }

				public double Factor
				{ get { throw new NotImplementedException(); } }

				public bool HasText
				{ get { throw new NotImplementedException(); } }
			}

			/// <summary>
			/// The long constructor fills every backed property. The short one sets only Index and
			/// Mapping, leaving Address, AddressOut and BindIndex at 0, BindTableName null and Type
			/// at the enum's zero value.
			/// </summary>
			private class ResourceItemStub : IResourceItem, iBindItem, iDataItem
			{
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
				public ResourceItemStub(int Index, int Mapping)
				{
					this.Index = Index;
					this.Mapping = Mapping;
				}
				public ResourceType Type { get; private set; }

				public int Mapping { get; set; }

				public int Address { get; set; }

				public int AddressOut { get; set; }

				public int BindIndex { get; set; }

				public String BindTableName { get; set; }

				public int Index { get; set; }

				/// <summary>
				/// Both events are declared to satisfy the interface but nothing in this class
				/// raises them.
				/// </summary>
				public event Action<Object> Event_BindTableNameChanged;

				public event Action<Object> Event_BindIndexChanged;

				/// <summary>
				/// Internal, Project, AutoUpdate, Items, TableName, ToDelete and the update helpers
				/// below all throw, so this stub fits only code that reads the index, addresses,
				/// mapping, type and bind data.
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

				public ObservableCollection<IDataItemElement> Items
				{
					get
					{
						throw new NotImplementedException();
					}
				}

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

				public bool Equals(iDataItem Item)
				{
					throw new NotImplementedException();
				}

				public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
				{
					throw new NotImplementedException();
				}
			}

			/// <summary>
			/// Only Address, Value and VerificationValue are backed. Unlike ResourceItemStub,
			/// Index, BindIndex and BindTableName throw here as well.
			/// </summary>
			private class AppConfigItemStub : IAppConfigItem, iBindItem, iDataItem
			{
				public int Address { get; set; }

				public uint Value { get; set; }

				public uint VerificationValue { get; set; }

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

				public ObservableCollection<IDataItemElement> Items
				{
					get
					{
						throw new NotImplementedException();
					}
				}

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

				public int Index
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

				public bool Equals(iDataItem Item)
				{
					throw new NotImplementedException();
				}

				public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
				{
					throw new NotImplementedException();
				}
			}
		}

		[TestFixture]
		partial class Test_checkConnectors
		{
			/// <summary>
			/// Adds two pairs of connectors to the first port, each naming the other as its
			/// partner, and registers a matching active connector for each on the project stub; the
			/// expected outcome is an empty error list.
			/// </summary>
			[Test]
			public void Test_checkConnectors_OpenConnectors()
			{
				ProjectStub Project = new ProjectStub();

				BaseAppModuleStub module = new BaseAppModuleStub();
				BuildErrorList Output1 = new BuildErrorList();
				BuildErrorList Output2 = new BuildErrorList();
				ActivePortStub activePort = new ActivePortStub();

				// The two Ids refer to each other through the constructor's second argument, which
				// sets up a paired connection.
				string would = "Fiesler_AppModule1-Port-Connector1";
				string wouldCon = "Fiesler_AppModule1-Port-Connector2";
				module.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(would, wouldCon));
				ActiveConnectorStub acon1 = new ActiveConnectorStub(would, -1, ConnectorHardwareTyp.NO_HARDWARE, 1, "ActiveConnectors");
				Project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(acon1);

				module.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(wouldCon, would));
				ActiveConnectorStub acon2 = new ActiveConnectorStub(wouldCon, 8, ConnectorHardwareTyp.NO_HARDWARE, 3, "ActiveConnectors");
				Project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(acon2);

				// The source connector reuses acon2.Net, so it lands on the same net as the second
				// connector of the first pair.
				Project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(new ActiveConnectorStub("Cyvofen_Id_Source2", acon2.Net, ConnectorHardwareTyp.A_HARDWARE, 4, "ActiveConnectors"));

				// The second pair reuses the same variables, so acon1 and acon2 now point to the
				// new stubs and the first pair stays reachable only through the project stub's
				// list.
				would = "Fiesler_AppModule1-Port-Connector7";
				wouldCon = "Fiesler_AppModule1-Port-Connector8";

				module.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(would, wouldCon));
				acon1 = new ActiveConnectorStub(would, -1, ConnectorHardwareTyp.NO_HARDWARE, 13, "ActiveConnectors");
				Project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(acon1);

				module.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(wouldCon, would));
				acon2 = new ActiveConnectorStub(wouldCon, -1, ConnectorHardwareTyp.NO_HARDWARE, 15, "ActiveConnectors");
				Project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(acon2);

				// Output2 collects whatever errors checkConnectors reports; Output1 is never
				// filled and serves as the expected list.
				checkConnectors(Project, module, activePort, Output2);

				// The connectors of the port must be fetched from the project exactly once per
				// check, no matter how many connectors the port has.
				Assert.AreEqual(1, Project.GetStub.ActiveConnectorMock.OfActivePort_RequestedPort.Count,
					"Falsche Anzahl von Anfragen an Project.GetCore.ActiveConnector.OfActivePort");

				// AreSame checks the very same instance, so the method must pass the port on
				// unchanged rather than a copy.
				Assert.AreSame(activePort, Project.GetStub.ActiveConnectorMock.OfActivePort_RequestedPort[0],
					"Falscher ActivePort an Project.GetCore.ActiveConnector.OfActivePort angefragt");
				Test_determine.compareBuildErrorList(Output1, Output2);
			}


			/// <summary>
			/// Registers four active connectors built from a flag and a number, then checks that
			/// checkMinimalConnectionPresent reports no errors and queries the project once for the
			/// given port.
			/// </summary>
			[Test]
			public void Test_checkMinimalConnectionPresent_OK()
			{
				ProjectStub Project = new ProjectStub();

				BuildErrorList Output1 = new BuildErrorList();
				BuildErrorList Output2 = new BuildErrorList();
				ActivePortStub activePort = new ActivePortStub();

				ActiveConnectorStub acon;

				int fromport = 3;
				// Each stub gets its own third argument (1 to 4), so the four entries stay
				// distinct in the list.
				acon = new ActiveConnectorStub(false, fromport, 1, "ActiveConnectors");
				Project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(acon);

				int other = -1;
				acon = new ActiveConnectorStub(false, other, 2, "ActiveConnectors");
				Project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(acon);

				int required = 5;
				acon = new ActiveConnectorStub(true, required, 3, "ActiveConnectors");
				Project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(acon);

				int unim = 1;
				acon = new ActiveConnectorStub(true, unim, 4, "ActiveConnectors");
				Project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(acon);

				// Only the project and the port are passed here, with no module, so every
				// connector the method sees comes from OfActivePortStubList.
				checkMinimalConnectionPresent(Project, activePort, Output2);

				// Same rule as in the connector test: exactly one query, made with the port
				// instance the test created.
				Assert.AreEqual(1, Project.GetStub.ActiveConnectorMock.OfActivePort_RequestedPort.Count,
					"Falsche Anzahl von Anfragen an Project.GetCore.ActiveConnector.OfActivePort");

				Assert.AreSame(activePort, Project.GetStub.ActiveConnectorMock.OfActivePort_RequestedPort[0],
					"Falscher ActivePort an Project.GetCore.ActiveConnector.OfActivePort angefragt");
				Test_determine.compareBuildErrorList(Output1, Output2);
			}
		}
		#endregion
	}
}
