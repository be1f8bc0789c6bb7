/*
 * Builds two in-memory project fixtures for the device-port input/output tests of
 * Generator_ProgrammAblaufPlan. Each one fills a ProjectStub's core stubs with used device
 * numbers, a total active-connector count, active ports grouped by device number, base connectors,
 * and resource items. Every ActiveConnectorStub gets a number and an id string. The same id string
 * is given to a BaseConnectorStub, and the number reappears as the first argument of a
 * ResourceItemStub, so each connector can be followed from its port to its base connector and its
 * resource. The count set on the active-connector stub equals the number of connectors added: nine
 * in the first fixture and eight in the second.
 */
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using NUnit.Framework;
 
namespace Cyvofen.Fmsc.Build {
	public partial class Generator_ProgrammAblaufPlan {
		[TestFixture]
		public partial class Test_Process_DevicePortsInput_DevicePortsOutput {
			/// <summary>
			/// First fixture: UsedDeviceNr_Test lists devices in the order 2, 0, 4, while ports are
			/// registered under 0, 2 and 4, with four, three and two ports. Every port holds
			/// exactly one connector, so the connector count is 4 + 3 + 2 = 9.
			/// </summary>
			private ProjectStub generateProject()
			{
				// Each cast from an interface-typed core member to its stub type reaches a
				// test-only setter; the cast succeeds only while the core hands out these stub
				// types, and otherwise it throws InvalidCastException.
				var proj = new ProjectStub();
				((ProjectGetPassiveDeviceStub) proj.GetCore.PassiveDevice).UsedDeviceNr_Test = new int[] {2, 0, 4};
				((ProjectGetActiveConnectorStub) proj.GetCore.ActiveConnector).CountDeviceActiveConnectorsTest = 9;

				// Device 0
				// Port 1
				var ap0_1 = new ActivePortStub();
				// Connector number 5 here is paired with a resource entry by that number, and with
				// the base connector below by the repeated id string.
				ap0_1.ActiveConnectors_test.Add(
					new ActiveConnectorStub(5, "Cyvofen_Id_D0-P1-C1"));
				((ProjectGetBaseObjectStub) proj.GetCore.BaseObject).ByIdTest.Add(
					new BaseConnectorStub("Cyvofen_Id_D0-P1-C1", 1, 4, BaseConnectorDataDirection.Senke, BaseConnectorProcessType.Normal));

				// Port 2
				var ap0_2 = new ActivePortStub();
				// Ports 1 and 2 of device 0 are Senke and ports 3 and 4 are Quelle, so one device
				// carries both directions.
				ap0_2.ActiveConnectors_test.Add(
					new ActiveConnectorStub(4, "Cyvofen_Id_D0-P2-C1"));
				((ProjectGetBaseObjectStub) proj.GetCore.BaseObject).ByIdTest.Add(
					new BaseConnectorStub("Cyvofen_Id_D0-P2-C1", 1, 2, BaseConnectorDataDirection.Senke, BaseConnectorProcessType.Normal));

				// Port 3
				var ap0_3 = new ActivePortStub();
				// Of device 0's base connectors, only this one has 1 as its third argument; the
				// others have 4, 2 and 0.
				ap0_3.ActiveConnectors_test.Add(
					new ActiveConnectorStub(3, "Cyvofen_Id_D0-P3-C1"));
				((ProjectGetBaseObjectStub) proj.GetCore.BaseObject).ByIdTest.Add(
					new BaseConnectorStub("Cyvofen_Id_D0-P3-C1", 1, 1, BaseConnectorDataDirection.Quelle, BaseConnectorProcessType.Normal));

				// Port 4
				var ap0_4 = new ActivePortStub();
				// This is the only connector in either fixture with
				// BaseConnectorProcessType.Reset, and its number 12 breaks the descending 5, 4, 3
				// run of the earlier ports.
				ap0_4.ActiveConnectors_test.Add(
					new ActiveConnectorStub(12, "Cyvofen_Id_D0-P4-C1"));
				((ProjectGetBaseObjectStub) proj.GetCore.BaseObject).ByIdTest.Add(
					new BaseConnectorStub("Cyvofen_Id_D0-P4-C1", 2, 0, BaseConnectorDataDirection.Quelle, BaseConnectorProcessType.Reset));

				((ProjectGetActivePortStub) proj.GetCore.ActivePort).ByDeviceNumber_Test.Add(0,
					new System.Collections.Generic.List<iActivePort>() {ap0_1, ap0_2, ap0_3, ap0_4});

				// Device 2
				// Port 1
				var ap2_1 = new ActivePortStub();
				// Device 2's connectors are numbered 2, 1, 6 with directions Senke, Quelle, Senke,
				// so the numbers are not in port order.
				ap2_1.ActiveConnectors_test.Add(
					new ActiveConnectorStub(2, "Cyvofen_Id_D2-P1-C1"));
				((ProjectGetBaseObjectStub) proj.GetCore.BaseObject).ByIdTest.Add(
					new BaseConnectorStub("Cyvofen_Id_D2-P1-C1", 8, 0, BaseConnectorDataDirection.Senke, BaseConnectorProcessType.Normal));

				// Port 2
				var ap2_2 = new ActivePortStub();
				// This is the single Quelle on device 2, and its second argument 7 differs from
				// the 8 used by its neighbours.
				ap2_2.ActiveConnectors_test.Add(
					new ActiveConnectorStub(1, "Cyvofen_Id_D2-P2-C1"));
				((ProjectGetBaseObjectStub) proj.GetCore.BaseObject).ByIdTest.Add(
					new BaseConnectorStub("Cyvofen_Id_D2-P2-C1", 7, 0, BaseConnectorDataDirection.Quelle, BaseConnectorProcessType.Normal));

				// Port 3
				var ap2_3 = new ActivePortStub();
				// This has the same second argument, 8, and the same direction as port 1, which
				// gives two Senke connectors on one device with matching values.
				ap2_3.ActiveConnectors_test.Add(
					new ActiveConnectorStub(6, "Cyvofen_Id_D2-P3-C1"));
				((ProjectGetBaseObjectStub) proj.GetCore.BaseObject).ByIdTest.Add(
					new BaseConnectorStub("Cyvofen_Id_D2-P3-C1", 8, 0, BaseConnectorDataDirection.Senke, BaseConnectorProcessType.Normal));

				((ProjectGetActivePortStub) proj.GetCore.ActivePort).ByDeviceNumber_Test.Add(2,
					new System.Collections.Generic.List<iActivePort>() {ap2_1, ap2_2, ap2_3});

				// Device 3
				// Port 1
				var ap3_1 = new ActivePortStub();
				// Although the comment above says Device 3, these ports are added under device
				// number 4, the value listed in UsedDeviceNr_Test.
				ap3_1.ActiveConnectors_test.Add(
					new ActiveConnectorStub(8, "Cyvofen_Id_D3-P1-C1"));
				((ProjectGetBaseObjectStub) proj.GetCore.BaseObject).ByIdTest.Add(
					new BaseConnectorStub("Cyvofen_Id_D3-P1-C1", 5, 0, BaseConnectorDataDirection.Senke, BaseConnectorProcessType.Normal));

				// Port 2
				var ap3_2 = new ActivePortStub();
				// This port shares second argument 5 with port 1 but is a Quelle, which pairs one
				// Senke and one Quelle at the same value.
				ap3_2.ActiveConnectors_test.Add(
					new ActiveConnectorStub(9, "Cyvofen_Id_D3-P2-C1"));
				((ProjectGetBaseObjectStub) proj.GetCore.BaseObject).ByIdTest.Add(
					new BaseConnectorStub("Cyvofen_Id_D3-P2-C1", 5, 0, BaseConnectorDataDirection.Quelle, BaseConnectorProcessType.Normal));

				((ProjectGetActivePortStub) proj.GetCore.ActivePort).ByDeviceNumber_Test.Add(4,
					new System.Collections.Generic.List<iActivePort>() {ap3_1, ap3_2});

				// resources 
				((ProjectGetResourcesStub) proj.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(1, 0));
				((ProjectGetResourcesStub) proj.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(2, 1));
				((ProjectGetResourcesStub) proj.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(3, 2));
				((ProjectGetResourcesStub) proj.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(4, 3));
				((ProjectGetResourcesStub) proj.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(5, 4));
				((ProjectGetResourcesStub) proj.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(6, 5));
				((ProjectGetResourcesStub) proj.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(8, 6));
				((ProjectGetResourcesStub) proj.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(9, 7));
				((ProjectGetResourcesStub) proj.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(12, 8));

				// There is one resource per connector number (1–6, 8, 9, 12; 7, 10 and 11 are
				// absent), and the second values 0 to 8 rise with the first.
				return proj;
			}

			/// <summary>
			/// Second fixture: UsedDeviceNr_Test is 0, 1, 16, 3, but the port groups are registered
			/// as 0, 1, 3, 16. Every device has a Senke port 1 and a Quelle port 2.
			/// </summary>
			private ProjectStub generateProject2() {
				// The count of 8 is four devices times two single-connector ports.
				var proj = new ProjectStub();
				((ProjectGetPassiveDeviceStub) proj.GetCore.PassiveDevice).UsedDeviceNr_Test = new[] { 0, 1, 16, 3 };
				((ProjectGetActiveConnectorStub) proj.GetCore.ActiveConnector).CountDeviceActiveConnectorsTest = 8;

				// DEV0 - P1 = O
				// DEV0 - P2 = I 
				var dev0Port1 = new ActivePortStub { ActiveConnectors_test = {new ActiveConnectorStub(5, "Cyvofen_Id_Dev0-Po1-Ko1")}};
				((ProjectGetBaseObjectStub) proj.GetCore.BaseObject).ByIdTest.Add( new BaseConnectorStub("Cyvofen_Id_Dev0-Po1-Ko1", 6, 0, BaseConnectorDataDirection.Senke, BaseConnectorProcessType.Normal));
				// For device 0, the Quelle has second argument 2 while the Senke has 6.
				var dev0Port2 = new ActivePortStub { ActiveConnectors_test = {new ActiveConnectorStub(4, "Cyvofen_Id_Dev0-Po2-Ko1")} };
				((ProjectGetBaseObjectStub) proj.GetCore.BaseObject).ByIdTest.Add( new BaseConnectorStub("Cyvofen_Id_Dev0-Po2-Ko1", 2, 0, BaseConnectorDataDirection.Quelle, BaseConnectorProcessType.Normal));
				((ProjectGetActivePortStub) proj.GetCore.ActivePort).ByDeviceNumber_Test.Add(0, new System.Collections.Generic.List<iActivePort> { dev0Port1, dev0Port2 });

				// DEV1 - P1 = O
				// DEV1 - P2 = I 
				var dev1Port1 = new ActivePortStub {ActiveConnectors_test = {new ActiveConnectorStub(3, "Cyvofen_Id_Dev1-Po1-Ko1")}};
				((ProjectGetBaseObjectStub) proj.GetCore.BaseObject).ByIdTest.Add( new BaseConnectorStub("Cyvofen_Id_Dev1-Po1-Ko1", 8, 1, BaseConnectorDataDirection.Senke, BaseConnectorProcessType.Normal));
				// The third argument here is 0xff, unlike the 0 or 1 used elsewhere in this
				// fixture.
				var dev1Port2 = new ActivePortStub {ActiveConnectors_test = {new ActiveConnectorStub(2, "Cyvofen_Id_Dev1-Po2-Ko1")}};
				((ProjectGetBaseObjectStub) proj.GetCore.BaseObject).ByIdTest.Add( new BaseConnectorStub("Cyvofen_Id_Dev1-Po2-Ko1", 7, 0xff, BaseConnectorDataDirection.Quelle, BaseConnectorProcessType.Normal));
				((ProjectGetActivePortStub) proj.GetCore.ActivePort).ByDeviceNumber_Test.Add(1, new System.Collections.Generic.List<iActivePort> { dev1Port1, dev1Port2 });

				// DEV3 - P1 = O
				// DEV3 - P2 = I 
				var dev3Port1 = new ActivePortStub {ActiveConnectors_test = {new ActiveConnectorStub(1, "Cyvofen_Id_Dev3-Po1-Ko1")}};
				((ProjectGetBaseObjectStub) proj.GetCore.BaseObject).ByIdTest.Add( new BaseConnectorStub("Cyvofen_Id_Dev3-Po1-Ko1", 5, 0, BaseConnectorDataDirection.Senke, BaseConnectorProcessType.Normal));
				// The connector number jumps from 1 on port 1 to 24 on port 2.
				var dev3Port2 = new ActivePortStub {ActiveConnectors_test = {new ActiveConnectorStub(24, "Cyvofen_Id_Dev3-Po2-Ko1")}};
				((ProjectGetBaseObjectStub) proj.GetCore.BaseObject).ByIdTest.Add( new BaseConnectorStub("Cyvofen_Id_Dev3-Po2-Ko1", 5, 0, BaseConnectorDataDirection.Quelle, BaseConnectorProcessType.Normal));
				((ProjectGetActivePortStub) proj.GetCore.ActivePort).ByDeviceNumber_Test.Add(3, new System.Collections.Generic.List<iActivePort> { dev3Port1, dev3Port2 });

				// DEV16 - P1 = O
				// DEV16 - P2 = I 
				var dev16Port1 = new ActivePortStub {ActiveConnectors_test = {new ActiveConnectorStub(326, "Cyvofen_Id_Dev16-Po1-Ko1")}};
				((ProjectGetBaseObjectStub) proj.GetCore.BaseObject).ByIdTest.Add( new BaseConnectorStub("Cyvofen_Id_Dev16-Po1-Ko1", 5, 0, BaseConnectorDataDirection.Senke, BaseConnectorProcessType.Normal));
				// Device 16 uses the large, unordered numbers 326 and 35, and both base connectors
				// share second argument 5.
				var dev16Port2 = new ActivePortStub { ActiveConnectors_test = {new ActiveConnectorStub(35, "Cyvofen_Id_Dev16-Po2-Ko1")}};
				((ProjectGetBaseObjectStub) proj.GetCore.BaseObject).ByIdTest.Add( new BaseConnectorStub("Cyvofen_Id_Dev16-Po2-Ko1", 5, 0, BaseConnectorDataDirection.Quelle, BaseConnectorProcessType.Normal));
				((ProjectGetActivePortStub) proj.GetCore.ActivePort).ByDeviceNumber_Test.Add(16, new System.Collections.Generic.List<iActivePort> { dev16Port1, dev16Port2 });

				((ProjectGetResourcesStub) proj.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(1, 100));
				((ProjectGetResourcesStub) proj.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(2, 200));
				((ProjectGetResourcesStub) proj.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(3, 10));
				((ProjectGetResourcesStub) proj.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(4, 9));
				((ProjectGetResourcesStub) proj.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(5, 8));
				((ProjectGetResourcesStub) proj.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(24, 10));
				((ProjectGetResourcesStub) proj.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(35, 60));
				((ProjectGetResourcesStub) proj.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(326, 61));

				// The second resource values are not ordered by the first (100, 200, 10, 9, 8, 10,
				// 60, 61), and 10 occurs twice, for numbers 3 and 24.
				return proj;
			}

		} // class
			
	// end of class 
	}
} // namespace
