/*
 * Tests Generate_AppModuleCalls.checkConnectors and checkMinimalConnectionPresent with NUnit, and
 * holds an IAppConfigItem stub nested in Test_determine whose members all throw. Each test loads a
 * fresh ProjectStub's ActiveConnectorMock with ActiveConnectorStub entries and calls the static
 * method under test with an ActivePortStub and an empty BuildErrorList. It then makes two checks.
 * The mock must have been asked for that port's connectors exactly once. The errors collected must
 * match a hand-built expected list, compared through Test_determine.compareBuildErrorList. Every
 * test builds its own stubs and lists.
 */
using System;
using System.Collections.ObjectModel;

using Cyvofen.Core;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Fmsc.Build.Errors;

using NUnit.Framework;

namespace Cyvofen.Fmsc.Build
{
	public partial class Generate_AppModuleCalls
	{
		#region tests

		partial class Test_determine
		{
			
			partial class AppConfigItemStub : IAppConfigItem
			{
				/// <summary>
				/// Every member of this stub throws NotImplementedException, so it fits only where
				/// the code under test never reads, writes or calls any of its members; touching
				/// one fails the test with that exception.
				/// </summary>
				public IUpdateResult UpdateHelperPost_This (IUpdateResult myResult, IUpdateResult mergedResult)
				{
					throw new NotImplementedException ();
				}

				public IUpdateResult UpdateHelperPost_All (IUpdateResult mergedResult)
				{
					throw new NotImplementedException ();
				}

				public void GetHelper ()
				{
					throw new NotImplementedException ();
				}

				public IProjectCore Project {
					get {
						throw new NotImplementedException ();
					}
					set {
						throw new NotImplementedException ();
					}
				}

				public bool AutoUpdate {
					get {
						throw new NotImplementedException ();
					}
					set {
						throw new NotImplementedException ();
					}
				}

				public ObservableCollection<IDataItemElement> Items {
					get {
						throw new NotImplementedException ();
					}
				}

				public string TableName {
					get {
						throw new NotImplementedException ();
					}
					set {
						throw new NotImplementedException ();
					}
				}

				public int Index {
					get {
						throw new NotImplementedException ();
					}
					set {
						throw new NotImplementedException ();
					}
				}

				public bool ToDelete {
					get {
						throw new NotImplementedException ();
					}
					set {
						throw new NotImplementedException ();
					}
				}

				public bool Equals (iDataItem Item)
				{
					throw new NotImplementedException ();
				}

				public void handler_ProjectDataItem_ValueChanged (object sender, string tablename, int index, string columname, object value)
				{
					throw new NotImplementedException ();
				}
			}
		}

		[TestFixture]
		partial class Test_checkConnectors
		{
			#region checkConnectors

			/// <summary>
			/// Sets up two connector pairs on the first port of the module stub and expects
			/// checkConnectors to report no build error for either of them.
			/// </summary>
			[Test]
			public void Test_checkConnectors_OpenConnectors ()
			{
				// The project stub doubles as the source of active connectors and net sources. The
				// same instance is also where the test later reads which port was queried.
				ProjectStub projectStub = 
					new ProjectStub ();
				BaseAppModuleStub baseAppModuleStub = 
					new BaseAppModuleStub ();
				// Left empty on purpose, so the comparison at the end asserts that checkConnectors
				// adds nothing to the result list.
				BuildErrorList buildErrorList_Expected = 
					new BuildErrorList ();
				BuildErrorList buildErrorList_Result = 
					new BuildErrorList ();
				ActivePortStub activePortStub =
					new ActivePortStub ();

				// Both names are reassigned for the second pair further down, so each
				// BaseConnectorStub must be created before the names change.
				string connectorOutputName;
				string connectorInputName;

				connectorOutputName = "Fiesler_AppModule1-Port-Connector1";
				connectorInputName = "Fiesler_AppModule1-Port-Connector2";

				// Each BaseConnectorStub takes its own name first and its partner's name second.
				// The pair is therefore added twice, once from each end (here and again after the
				// first active connector).
				baseAppModuleStub.PortsStubList [0].ConnectorsList.Add (new BaseConnectorStub (
					connectorOutputName,
					connectorInputName
				));


				ActiveConnectorStub activeConnectorStub;

				// Active counterpart of Connector1: net -1, no hardware, index 1 in the
				// "ActiveConnectors" table. The name must match the base connector's name to be
				// paired with it.
				activeConnectorStub = new ActiveConnectorStub (
					connectorOutputName,
					-1,
					ConnectorHardwareTyp.NO_HARDWARE,
					1,
					"ActiveConnectors"
				);
				// OfActivePortStubList collects the active connectors the mock holds for the port
				// query checked by the asserts at the end.
				projectStub.GetStub.ActiveConnectorMock.OfActivePortStubList.Add (activeConnectorStub);


				baseAppModuleStub.PortsStubList [0].ConnectorsList.Add (new BaseConnectorStub (
					connectorInputName,
					connectorOutputName
				));

				// Connector2 sits on net 8, unlike its partner on net -1, and gets index 3.
				activeConnectorStub = new ActiveConnectorStub (
					connectorInputName,
					8,
					ConnectorHardwareTyp.NO_HARDWARE,
					3,
					"ActiveConnectors"
				);
				projectStub.GetStub.ActiveConnectorMock.OfActivePortStubList.Add (activeConnectorStub);

				// The net source reuses activeConnectorStub.Net, so it lies on the same net as
				// Connector2 (8), marked A_HARDWARE with index 4. It goes into NetSourceStubList,
				// not OfActivePortStubList.
				projectStub.GetStub.ActiveConnectorMock.NetSourceStubList.Add (new ActiveConnectorStub (
					"Cyvofen_Id_Source2",
					activeConnectorStub.Net,
					ConnectorHardwareTyp.A_HARDWARE,
					4,
					"ActiveConnectors"
				));


				// Second pair, Connector7 and Connector8. Both ends will carry net -1 (indices 13
				// and 15), covering a pair that is open at both sides.
				connectorOutputName = "Fiesler_AppModule1-Port-Connector7";
				connectorInputName = "Fiesler_AppModule1-Port-Connector8";
				baseAppModuleStub.PortsStubList [0].ConnectorsList.Add (new BaseConnectorStub (
					connectorOutputName,
					connectorInputName
				));

				//7 = -1
				activeConnectorStub = new ActiveConnectorStub (
					connectorOutputName,
					-1,
					ConnectorHardwareTyp.NO_HARDWARE,
					13,
					"ActiveConnectors"
				);
				projectStub.GetStub.ActiveConnectorMock.OfActivePortStubList.Add (activeConnectorStub);


				//8 = -1
				baseAppModuleStub.PortsStubList [0].ConnectorsList.Add (new BaseConnectorStub (
					connectorInputName,
					connectorOutputName
				));
				// Connector8 also gets net -1, so neither end of this pair is on a real net. The
				// empty expected list still requires no error for it.
				activeConnectorStub = new ActiveConnectorStub (
					connectorInputName,
					-1,
					ConnectorHardwareTyp.NO_HARDWARE,
					15,
					"ActiveConnectors"
				);
				projectStub.GetStub.ActiveConnectorMock.OfActivePortStubList.Add (activeConnectorStub);


				//---------------------------------
				Generate_AppModuleCalls.checkConnectors (
					projectStub,
					baseAppModuleStub,
					activePortStub,
					buildErrorList_Result
				);

				// Checks that the mock was asked for the port's connectors exactly once, no matter
				// how many connectors the port has.
				Assert.AreEqual (1, projectStub.GetStub.ActiveConnectorMock.OfActivePort_RequestedPort.Count, "Falsche Anzahl von Anfragen an Project.Get.ActiveConnector.OfActivePort");
				// AreSame checks reference identity: the very ActivePortStub handed to
				// checkConnectors must be the one forwarded to the mock.
				Assert.AreSame (activePortStub, projectStub.GetStub.ActiveConnectorMock.OfActivePort_RequestedPort [0], "Falscher ActivePort an Project.Get.ActiveConnector.OfActivePort angefragt");


				// With the expected list empty, any BuildError that checkConnectors adds for these
				// pairs makes this comparison fail.
				Test_determine.compareBuildErrorList (
					buildErrorList_Expected,
					buildErrorList_Result
				);


			}
		
			#endregion

			#region checkMinimalConnectionPresent

			/// <summary>
			/// Four connectors form two groups by the first constructor argument. The false group
			/// has nets 3 and -1, and the true group has nets 5 and 1. Each group has at least one
			/// net other than -1, and no error is expected.
			/// </summary>
			[Test]
			public  void Test_checkMinimalConnectionPresent_OK ()
			{
				ProjectStub projectStub = new ProjectStub ();
				BuildErrorList           buildErrorList_Expected    = new BuildErrorList ();
				BuildErrorList           buildErrorList_Result      = new BuildErrorList ();
				ActivePortStub           activePortStub             = new ActivePortStub ();
				ActiveConnectorStub      activeConnectorStub;

				int input1 = 3;
				activeConnectorStub = new ActiveConnectorStub (
					false,
					input1,
					1,
					"ActiveConnectors"
				);
				projectStub.GetStub.ActiveConnectorMock.OfActivePortStubList.Add (activeConnectorStub);

				// This -1 alone is not enough for an error, because the other connector built with
				// false (net 3) is on a net.
				int output1 = (-1);
				activeConnectorStub = new ActiveConnectorStub (
					false,
					output1,
					2,
					"ActiveConnectors"
				);
				projectStub.GetStub.ActiveConnectorMock.OfActivePortStubList.Add (activeConnectorStub);

				int input2 = 5;
				activeConnectorStub = new ActiveConnectorStub (
					true,
					input2,
					3,
					"ActiveConnectors"
				);
				projectStub.GetStub.ActiveConnectorMock.OfActivePortStubList.Add (activeConnectorStub);

				int output2 = 1;
				activeConnectorStub = new ActiveConnectorStub (
					true,
					output2,
					4,
					"ActiveConnectors"
				);
				projectStub.GetStub.ActiveConnectorMock.OfActivePortStubList.Add (activeConnectorStub);



				// The stub project, the port and the result list are the only inputs. The method
				// is expected to append to buildErrorList_Result rather than return errors.
				Generate_AppModuleCalls.checkMinimalConnectionPresent (
					projectStub, 
					activePortStub,
					buildErrorList_Result
				);

				Assert.AreEqual (1, projectStub.GetStub.ActiveConnectorMock.OfActivePort_RequestedPort.Count, "Falsche Anzahl von Anfragen an Project.Get.ActiveConnector.OfActivePort");
				Assert.AreSame (activePortStub, projectStub.GetStub.ActiveConnectorMock.OfActivePort_RequestedPort [0], "Falscher ActivePort an Project.Get.ActiveConnector.OfActivePort angefragt");

				Test_determine.compareBuildErrorList (
					buildErrorList_Expected,
					buildErrorList_Result
				);
			}

			/// <summary>
			/// Only connectors built with true exist here, both on nets (5 and 1). A missing false
			/// group must not produce InputsNotConnected, so the expected list stays empty.
			/// </summary>
			[Test]
			public  void Test_checkMinimalConnectionPresent_OK_noInputs ()
			{
				ProjectStub projectStub = new ProjectStub ();
				BuildErrorList           buildErrorList_Expected    = new BuildErrorList ();
				BuildErrorList           buildErrorList_Result      = new BuildErrorList ();
				ActivePortStub           activePortStub             = new ActivePortStub ();
				ActiveConnectorStub      activeConnectorStub;

				int input2 = 5;
				activeConnectorStub = new ActiveConnectorStub (
					true,
					input2,
					3,
					"ActiveConnectors"
				);
				projectStub.GetStub.ActiveConnectorMock.OfActivePortStubList.Add (activeConnectorStub);

				int output2 = 1;
				activeConnectorStub = new ActiveConnectorStub (
					true,
					output2,
					4,
					"ActiveConnectors"
				);
				projectStub.GetStub.ActiveConnectorMock.OfActivePortStubList.Add (activeConnectorStub);



				// Same call as in the other cases; only the connectors loaded into the mock
				// differ.
				Generate_AppModuleCalls.checkMinimalConnectionPresent (
					projectStub, 
					activePortStub,
					buildErrorList_Result
				);

				Assert.AreEqual (1, projectStub.GetStub.ActiveConnectorMock.OfActivePort_RequestedPort.Count, "Falsche Anzahl von Anfragen an Project.Get.ActiveConnector.OfActivePort");
				Assert.AreSame (activePortStub, projectStub.GetStub.ActiveConnectorMock.OfActivePort_RequestedPort [0], "Falscher ActivePort an Project.Get.ActiveConnector.OfActivePort angefragt");

				Test_determine.compareBuildErrorList (
					buildErrorList_Expected,
					buildErrorList_Result
				);
			}

			/// <summary>
			/// The false group has one connector on net 3. Both connectors built with true are on
			/// net -1, and exactly one OutputsNotConnected error is expected.
			/// </summary>
			[Test]
			public  void Test_checkMinimalConnectionPresent_openOutputs ()
			{
				ProjectStub projectStub = new ProjectStub ();
				BuildErrorList           buildErrorList_Expected    = new BuildErrorList ();
				BuildErrorList           buildErrorList_Result      = new BuildErrorList ();
				// Id, Index and TableName are set here because the expected BuildError is built
				// from them. In the earlier tests no error is expected, so a default port stub is
				// enough.
				ActivePortStub           activePortStub             = new ActivePortStub () {
					Id = "Cyvofen_Id_Test_4ActivePort548", Index = 2, TableName = "ActivePortTableff"
				};
				ActiveConnectorStub      activeConnectorStub;

				#region mock project.Get.activeConnector.ofActivePort
				//----------- mock project.Get.activeConnector.ofActivePort
				int input1 = 3;
				activeConnectorStub = new ActiveConnectorStub (
					false,
					input1,
					1,
					"ActiveConnectors"
				);
				projectStub.GetStub.ActiveConnectorMock.OfActivePortStubList.Add (activeConnectorStub);

				int output1 = (-1);
				activeConnectorStub = new ActiveConnectorStub (
					false,
					output1,
					2,
					"ActiveConnectors"
				);
				projectStub.GetStub.ActiveConnectorMock.OfActivePortStubList.Add (activeConnectorStub);


				// Both connectors created with true get -1 from here on. With no net in that
				// group, the outputs error is triggered.
				int input2 = (-1);
				activeConnectorStub = new ActiveConnectorStub (
					true,
					input2,
					3,
					"ActiveConnectors"
				);
				projectStub.GetStub.ActiveConnectorMock.OfActivePortStubList.Add (activeConnectorStub);

				int output2 = (-1);
				activeConnectorStub = new ActiveConnectorStub (
					true,
					output2,
					4,
					"ActiveConnectors"
				);
				projectStub.GetStub.ActiveConnectorMock.OfActivePortStubList.Add (activeConnectorStub);
				//----------- mock project.Get.activeConnector.ofActivePort
				#endregion

				#region expected
				buildErrorList_Expected.Add (
					new BuildError (
						activePortStub.Id,
						Build_Error_checkMinimalConnectionPresent_OutputsNotConnected,
						activePortStub.TableName,
						activePortStub.Index,
						projectStub
					)
				);
				#endregion

				// The expected list holds one BuildError with OutputsNotConnected, carrying the
				// port's Id, TableName and Index plus the project stub. The result must match it.
				Generate_AppModuleCalls.checkMinimalConnectionPresent (
					projectStub, 
					activePortStub,
					buildErrorList_Result
				);


				// The single-query check is repeated in each case, also when errors are produced.
				Assert.AreEqual (1, projectStub.GetStub.ActiveConnectorMock.OfActivePort_RequestedPort.Count, "Falsche Anzahl von Anfragen an Project.Get.ActiveConnector.OfActivePort");
				Assert.AreSame (activePortStub, projectStub.GetStub.ActiveConnectorMock.OfActivePort_RequestedPort [0], "Falscher ActivePort an Project.Get.ActiveConnector.OfActivePort angefragt");

				Test_determine.compareBuildErrorList (
					buildErrorList_Expected,
					buildErrorList_Result
				);
			}

			/// <summary>
			/// Mirror of the openOutputs case. Both connectors built with false are on net -1,
			/// while the true group has one on net 5. Exactly one InputsNotConnected error is
			/// expected.
			/// </summary>
			[Test]
			public  void Test_checkMinimalConnectionPresent_openInputs ()
			{
				ProjectStub projectStub = new ProjectStub ();
				BuildErrorList           buildErrorList_Expected    = new BuildErrorList ();
				BuildErrorList           buildErrorList_Result      = new BuildErrorList ();
				ActivePortStub           activePortStub             = new ActivePortStub () {
					Id = "Cyvofen_Id_Test_ActivePort0815", Index = 51, TableName = "ActivePortTablef"
				};
				ActiveConnectorStub      activeConnectorStub;

				#region mock project.Get.activeConnector.ofActivePort
				//----------- mock project.Get.activeConnector.ofActivePort
				int input1 = (-1);
				activeConnectorStub = new ActiveConnectorStub (
					false,
					input1,
					1,
					"ActiveConnectors"
				);
				projectStub.GetStub.ActiveConnectorMock.OfActivePortStubList.Add (activeConnectorStub);

				int output1 = (-1);
				activeConnectorStub = new ActiveConnectorStub (
					false,
					output1,
					2,
					"ActiveConnectors"
				);
				projectStub.GetStub.ActiveConnectorMock.OfActivePortStubList.Add (activeConnectorStub);


				int input2 = 5;
				activeConnectorStub = new ActiveConnectorStub (
					true,
					input2,
					3,
					"ActiveConnectors"
				);
				projectStub.GetStub.ActiveConnectorMock.OfActivePortStubList.Add (activeConnectorStub);

				int output2 = (-1);
				activeConnectorStub = new ActiveConnectorStub (
					true,
					output2,
					4,
					"ActiveConnectors"
				);
				projectStub.GetStub.ActiveConnectorMock.OfActivePortStubList.Add (activeConnectorStub);
				//----------- mock project.Get.activeConnector.ofActivePort
				#endregion

				#region expected
				buildErrorList_Expected.Add (
					new BuildError (
						activePortStub.Id,
						Build_Error_checkMinimalConnectionPresent_InputsNotConnected,
						activePortStub.TableName,
						activePortStub.Index,
						projectStub
					)
				);

				#endregion

				// The port stub here uses Index 51 and its own Id and TableName. A match therefore
				// also shows that the error takes these values from the port passed in.
				Generate_AppModuleCalls.checkMinimalConnectionPresent (
					projectStub, 
					activePortStub,
					buildErrorList_Result
				);


				// Even when no input is connected, the connectors must still come from a single
				// query for this port.
				Assert.AreEqual (1, projectStub.GetStub.ActiveConnectorMock.OfActivePort_RequestedPort.Count, "Falsche Anzahl von Anfragen an Project.Get.ActiveConnector.OfActivePort");
				Assert.AreSame (activePortStub, projectStub.GetStub.ActiveConnectorMock.OfActivePort_RequestedPort [0], "Falscher ActivePort an Project.Get.ActiveConnector.OfActivePort angefragt");

				Test_determine.compareBuildErrorList (
					buildErrorList_Expected,
					buildErrorList_Result
				);
			}

			/// <summary>
			/// Every connector in both groups is on net -1, so both errors are expected for the
			/// same port.
			/// </summary>
			[Test]
			public  void Test_checkMinimalConnectionPresent_openInputsAndOutputs ()
			{
				ProjectStub projectStub = new ProjectStub ();
				BuildErrorList           buildErrorList_Expected    = new BuildErrorList ();
				BuildErrorList           buildErrorList_Result      = new BuildErrorList ();
				ActivePortStub           activePortStub             = new ActivePortStub () {
					Id = "Cyvofen_Id_Test_ActivePort548", Index = 58, TableName = "ActivePortTablePff"
				};
				ActiveConnectorStub      activeConnectorStub;

				#region mock project.Get.activeConnector.ofActivePort
				//----------- mock project.Get.activeConnector.ofActivePort
				int input1 = (-1);
				activeConnectorStub = new ActiveConnectorStub (
					false,
					input1,
					1,
					"ActiveConnectors"
				);
				projectStub.GetStub.ActiveConnectorMock.OfActivePortStubList.Add (activeConnectorStub);

				int output1 = (-1);
				activeConnectorStub = new ActiveConnectorStub (
					false,
					output1,
					2,
					"ActiveConnectors"
				);
				projectStub.GetStub.ActiveConnectorMock.OfActivePortStubList.Add (activeConnectorStub);


				int input2 = (-1);
				activeConnectorStub = new ActiveConnectorStub (
					true,
					input2,
					3,
					"ActiveConnectors"
				);
				projectStub.GetStub.ActiveConnectorMock.OfActivePortStubList.Add (activeConnectorStub);

				int output2 = (-1);
				activeConnectorStub = new ActiveConnectorStub (
					true,
					output2,
					4,
					"ActiveConnectors"
				);
				projectStub.GetStub.ActiveConnectorMock.OfActivePortStubList.Add (activeConnectorStub);
				//----------- mock project.Get.activeConnector.ofActivePort
				#endregion

				#region expected
				buildErrorList_Expected.Add (
					new BuildError (
						activePortStub.Id,
						Build_Error_checkMinimalConnectionPresent_InputsNotConnected,
						activePortStub.TableName,
						activePortStub.Index,
						projectStub
					)
				);
				// The expected list holds the InputsNotConnected error first and the
				// OutputsNotConnected error second. Both are built from the same port Id,
				// TableName and Index.
				buildErrorList_Expected.Add (
					new BuildError (
						activePortStub.Id,
						Build_Error_checkMinimalConnectionPresent_OutputsNotConnected,
						activePortStub.TableName,
						activePortStub.Index,
						projectStub
					)
				);
				#endregion

				// One call must yield both errors; the two checks do not stop each other.
				Generate_AppModuleCalls.checkMinimalConnectionPresent (
					projectStub, 
					activePortStub,
					buildErrorList_Result
				);


				// The mock must still be queried only once, although both groups are examined.
				Assert.AreEqual (1, projectStub.GetStub.ActiveConnectorMock.OfActivePort_RequestedPort.Count, "Falsche Anzahl von Anfragen an Project.Get.ActiveConnector.OfActivePort");
				Assert.AreSame (activePortStub, projectStub.GetStub.ActiveConnectorMock.OfActivePort_RequestedPort [0], "Falscher ActivePort an Project.Get.ActiveConnector.OfActivePort angefragt");

				Test_determine.compareBuildErrorList (
					buildErrorList_Expected,
					buildErrorList_Result
				);
			}

			#endregion

		}
		#endregion
	}

}
