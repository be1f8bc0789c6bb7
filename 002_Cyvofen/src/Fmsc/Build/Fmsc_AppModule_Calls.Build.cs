using System;
using System.Linq;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Fmsc.Build.Errors;

namespace Cyvofen.Fmsc.Build
{
	public partial class Generate_AppModuleCalls
	{
#region Unit Test
		private partial class Test_checkConnectors
		{

			[NUnit.Framework.Test]
			public void Test_checkConnectors_OK()
			{
				const string TableName = "ActiveConnectors";
#region INIT
				ProjectStub project = new ProjectStub();
				BaseAppModuleStub baseAppModule = new BaseAppModuleStub();

				Cyvofen.Core.Interfaces.BuildErrorList buildErrorStub = new Cyvofen.Core.Interfaces.BuildErrorList();
				Cyvofen.Core.Interfaces.BuildErrorList buildErrorMock = new Cyvofen.Core.Interfaces.BuildErrorList();
				ActivePortStub prtActivePort = new ActivePortStub();

				string idA1_p1 = "Fiesler_AppModule1-Port-Connector1";
				string idA2_p1 = "Fiesler_AppModule1-Port-Connector2";
				baseAppModule.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(idA1_p1, idA2_p1));
				ActiveConnectorStub prtConnector_A1 =
					new ActiveConnectorStub(idA1_p1, 3, ConnectorHardwareTyp.NO_HARDWARE, 1, TableName);
				project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(prtConnector_A1);
				project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(new ActiveConnectorStub("Cyvofen_Id_SC1", prtConnector_A1.Net, ConnectorHardwareTyp.A_HARDWARE, 2, TableName));
				baseAppModule.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(idA2_p1, idA1_p1));
				ActiveConnectorStub prtConnector_A2 =
					new ActiveConnectorStub(idA2_p1, 8, ConnectorHardwareTyp.NO_HARDWARE, 3, TableName);
				project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(prtConnector_A2);
				project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(new ActiveConnectorStub("Cyvofen_Id_Source2", prtConnector_A2.Net, ConnectorHardwareTyp.B_HARDWARE, 4, TableName));

				string idA1_p2 = "Fiesler_AppModule1-Port-Connector7";
				string idA2_p2 = "Fiesler_AppModule1-Port-Connector8";
				baseAppModule.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(idA1_p2, idA2_p2));
				ActiveConnectorStub prtConnector_B1 =
					new ActiveConnectorStub(idA1_p2, 2, ConnectorHardwareTyp.NO_HARDWARE, 13, TableName);
				project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(prtConnector_B1);
				project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(new ActiveConnectorStub("Cyvofen_Id_SC2", prtConnector_B1.Net, ConnectorHardwareTyp.B_HARDWARE, 14, TableName));
				baseAppModule.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(idA2_p2, idA1_p2));
				ActiveConnectorStub prtConnector_B2 =
					new ActiveConnectorStub(idA2_p2, 7, ConnectorHardwareTyp.NO_HARDWARE, 15, TableName);
				project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(prtConnector_B2);
				project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(new ActiveConnectorStub("Cyvofen_Id_Source3", prtConnector_B2.Net, ConnectorHardwareTyp.A_HARDWARE, 16, TableName));

				string idA1_p3 = "Fiesler_AppModule1-Port-Connector3";
				string idA2_p3 = "Fiesler_AppModule1-Port-Connector4";
				baseAppModule.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(idA1_p3, idA2_p3));
				ActiveConnectorStub prtConnector_C1 =
					new ActiveConnectorStub(idA1_p3, 1, ConnectorHardwareTyp.NO_HARDWARE, 5, TableName);
				project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(prtConnector_C1);
				project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(new ActiveConnectorStub("Cyvofen_Id_aASource", prtConnector_C1.Net, ConnectorHardwareTyp.A_HARDWARE, 6, TableName));
				baseAppModule.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(idA2_p3, idA1_p3));
				ActiveConnectorStub prtConnector_C2 =
					new ActiveConnectorStub(idA2_p3, 6, ConnectorHardwareTyp.NO_HARDWARE, 7, TableName);
				project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(prtConnector_C2);
				project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(new ActiveConnectorStub("Cyvofen_Id_anotherASource", prtConnector_C2.Net, ConnectorHardwareTyp.A_HARDWARE, 8, TableName));

				buildErrorMock.Add(new BuildError(prtConnector_C2.Id, Build_Error_checkConnectors_PairABConnectionMissing, prtConnector_C2.TableName, prtConnector_C2.Index, project));

				string idA1_p4 = "Fiesler_AppModule1-Port-Connector5";
				string idA2_p4 = "Fiesler_AppModule1-Port-Connector6";
				baseAppModule.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(idA1_p4, idA2_p4));
				ActiveConnectorStub prtConnector_DWire1 =
					new ActiveConnectorStub(idA1_p4, 4, ConnectorHardwareTyp.NO_HARDWARE, 9, TableName);
				project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(prtConnector_DWire1);
				project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(new ActiveConnectorStub("Cyvofen_Id_S1", prtConnector_DWire1.Net, ConnectorHardwareTyp.B_HARDWARE, 10, TableName));
				baseAppModule.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(idA2_p4, idA1_p4));
				ActiveConnectorStub prtConnector_DWire2 =
					new ActiveConnectorStub(idA2_p4, 9, ConnectorHardwareTyp.NO_HARDWARE, 11, TableName);
				project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(prtConnector_DWire2);
				project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(new ActiveConnectorStub("Cyvofen_Id_S2", prtConnector_DWire2.Net, ConnectorHardwareTyp.B_HARDWARE, 12, "AC"));
				buildErrorMock.Add(new BuildError(prtConnector_DWire2.Id, Build_Error_checkConnectors_PairABConnectionMissing, prtConnector_DWire2.TableName, prtConnector_DWire2.Index, project));

				string idA1_p5 = "Fiesler_AppModule1-Port-Connector9";
				string idA2_p5 = "Fiesler_AppModule1-Port-Connector10";
				baseAppModule.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(idA1_p5, idA2_p5));
				ActiveConnectorStub prtConnector_EWire1 =
					new ActiveConnectorStub(idA1_p5, 5, ConnectorHardwareTyp.NO_HARDWARE, 17, TableName);
				project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(prtConnector_EWire1);
				project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(new ActiveConnectorStub("Cyvofen_Id_S3", prtConnector_EWire1.Net, ConnectorHardwareTyp.B_HARDWARE, 18, TableName));
				baseAppModule.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(idA2_p5, idA1_p5));
				ActiveConnectorStub prtConnector_EWire2 =
					new ActiveConnectorStub(idA2_p5, 10, ConnectorHardwareTyp.NO_HARDWARE, 19, TableName);
				project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(prtConnector_EWire2);
				project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(new ActiveConnectorStub("Cyvofen_Id_S4", prtConnector_EWire2.Net, ConnectorHardwareTyp.NO_HARDWARE, 20, TableName));
				buildErrorMock.Add(new BuildError(prtConnector_EWire2.Id, Build_Error_checkConnectors_PairABConnectionMissing, prtConnector_EWire2.TableName, prtConnector_EWire2.Index, project));

				string idA1_p6 = "Fiesler_AppModule1-Port-Connector11";
				string idA2_p6 = "Fiesler_AppModule1-Port-Connector12";
				baseAppModule.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(idA1_p6, idA2_p6));
				ActiveConnectorStub prtConnector_FWire1 =
					new ActiveConnectorStub(idA1_p6, 12, ConnectorHardwareTyp.NO_HARDWARE, 21, TableName);
				project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(prtConnector_FWire1);
				project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(new ActiveConnectorStub("Cyvofen_Id_S5", prtConnector_FWire1.Net, ConnectorHardwareTyp.NO_HARDWARE, 22, TableName));
				buildErrorMock.Add(new BuildError(prtConnector_FWire1.Id, Build_Error_checkConnectors_PairABConnectionMissing, prtConnector_FWire1.TableName, prtConnector_FWire1.Index, project));
				baseAppModule.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(idA2_p6, idA1_p6));
				ActiveConnectorStub prtConnector_FWire2 =
					new ActiveConnectorStub(idA2_p6, 20, ConnectorHardwareTyp.NO_HARDWARE, 23, TableName);
				project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(prtConnector_FWire2);
				project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(new ActiveConnectorStub("Cyvofen_Id_S6", prtConnector_FWire2.Net, ConnectorHardwareTyp.A_HARDWARE, 24, TableName));

				string idA1_p7 = "Fiesler_AppModule1-Port-Connector13";
				baseAppModule.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(idA1_p7, null));
				ActiveConnectorStub prtConnector_GWire =
					new ActiveConnectorStub(idA1_p7, 21, ConnectorHardwareTyp.NO_HARDWARE, 25, TableName);
				project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(prtConnector_GWire);
				project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(new ActiveConnectorStub("Cyvofen_Id_S7", prtConnector_GWire.Net, ConnectorHardwareTyp.NO_HARDWARE, 26, TableName));

				string idA1_p8 = "Fiesler_AppModule1-Port-Connector14";
				baseAppModule.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(idA1_p8, null));
				ActiveConnectorStub prtConnector_HWire =
					new ActiveConnectorStub(idA1_p8, 22, ConnectorHardwareTyp.NO_HARDWARE, 27, TableName);
				project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(prtConnector_HWire);
				project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(new ActiveConnectorStub("Cyvofen_Id_S8", prtConnector_HWire.Net, ConnectorHardwareTyp.NO_HARDWARE, 28, TableName));

#endregion
				checkConnectors(project, baseAppModule, prtActivePort, buildErrorStub);

				NUnit.Framework.Assert.AreEqual(1, project.GetStub.ActiveConnectorMock.OfActivePort_RequestedPort.Count,
					"Falsche Anzahl von Anfragen an Project.Get.ActiveConnector.OfActivePort");
				NUnit.Framework.Assert.AreSame(prtActivePort, project.GetStub.ActiveConnectorMock.OfActivePort_RequestedPort[0],
					"Falscher ActivePort an Project.Get.ActiveConnector.OfActivePort angefragt");
				Test_determine.compareBuildErrorList(buildErrorMock, buildErrorStub);
			}


			private partial class ProjectStub :
				IMainProject, IProjectWithVerification
			{
#region Events
				public event Cyvofen.Fmsc.Projects.DelegateDeviceNumberChanged EventDeviceNumberChanged;

				public event Cyvofen.Fmsc.Projects.DelegateNewItemAdded EventNewItemAdded;

				public event Cyvofen.Fmsc.Projects.DelegateItemDeleted EventItemDeleted;

				public event Cyvofen.Fmsc.Projects.DelegateCombinationInputListChanged EventCombinationInputListChanged;

				public event Cyvofen.Fmsc.Projects.DelegateCombinationOutputListChanged EventCombinationOutputListChanged;

				public event Cyvofen.Fmsc.Projects.DelegateAppModuleListChanged EventAppModuleListChanged;

				public event Cyvofen.Fmsc.Projects.DelegateValueChanged EventValueChanged;

				public event Action<bool> EventReadOnlyModeChanged;

				public event Action<string> EventNewMessageForUser;
#endregion

			}
		}
#endregion
	}
}
