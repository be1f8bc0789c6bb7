/*
 * Builds a fake port set for the ModbusAscii view-model tests with FakeItEasy.
 * populatePassivePorts creates 29 input ports, 29 output ports and three single ports: BLVT, BLVT
 * readback and O1. Each passive port gets a base port with the same Id and one connector. That
 * base port is added to Test_AllBasePorts, and Test_Project.BaseObjectProvider.Find returns it for
 * that Id. Test_Project, Test_PassiveDevice and Test_BaseDevice must already be fakes when the
 * method runs, because it sets or stubs members on them.
 */
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using FakeItEasy;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Linq;
using Xceed.Wpf.Toolkit;
using NUnit.Framework;

namespace Cyvofen.FMSCStudio.DeviceConfigViews.ModbusAscii
{
     public partial class ModbusAsciiVM : INotifyPropertyChanged, IDataErrorInfo
         {
               #region NUnitTest
               private partial class Test_ModbusAsciiMV
               {


					private void populatePassivePorts()
					{
						TestAllPorts = new List<iPassivePort>();
						Test_AllBasePorts = new List<iBasePort>();
						// ReturnsLazily runs ToArray on every call, so Ports also returns the base
						// ports added later in this method (61 in all). A plain Returns would have
						// captured the list while it was still empty.
						A.CallTo(() => Test_BaseDevice.Ports).ReturnsLazily(() => Test_AllBasePorts.ToArray());

						TestInputPorts = new List<iPassivePort>();
						// Input ports get Index equal to i and an Id suffix of i + 1. For example,
						// i = 0 gives Index 0 and suffix 1, and i = 28 gives Index 28 and suffix
						// 29.
						for (uint i = 0; i < 29; i++)
						{
							var iP = A.Fake<iPassivePort>();
							iP.Project = Test_Project;
							iP.Index = (int)i;
							A.CallTo(() => iP.Owner).Returns(Test_PassiveDevice);
							A.CallTo(() => iP.Id).Returns("TestId-MInput" + (i + 1));
							iP.TableName = "TestTable";
							iP.Enable = false;

							TestInputPorts.Add(iP);


							var bP = A.Fake<iBasePort>();
							// The base port reuses the passive port's Id. That shared Id is the
							// key the Find stub below matches on.
							A.CallTo(() => bP.Id).Returns(iP.Id);
							var bC = A.Fake<iBaseConnector>();


							// Input connectors are Quelle with NO_HARDWARE, and their Address
							// equals the loop index, 0 to 28.
							A.CallTo(() => bC.DataDirection).Returns(BaseConnectorDataDirection.Quelle);
							A.CallTo(() => bC.DataType).Returns(BaseConnectorDataType.Boolean);
							A.CallTo(() => bC.HardwareType).Returns(ConnectorHardwareTyp.NO_HARDWARE);
							A.CallTo(() => bC.Address).Returns(i);

							A.CallTo(() => bP.Connectors).Returns(new iBaseConnector[] { bC });

							A.CallTo(() => Test_Project.BaseObjectProvider.Find(iP.Id)).Returns(bP);

							Test_AllBasePorts.Add(bP);

						}
						// TestAllPorts keeps this order: inputs, then outputs, then BLVT, BLVT
						// readback and O1.
						TestAllPorts.AddRange(TestInputPorts);

						TestOutputPorts = new List<iPassivePort>();
						for (uint i = 0; i < 29; i++)
						{
							var oP = A.Fake<iPassivePort>();
							oP.Project = Test_Project;
							// Output Index is i + 40, giving 40 to 68.
							oP.Index = (int)i + 40;
							A.CallTo(() => oP.Owner).Returns(Test_PassiveDevice);
							A.CallTo(() => oP.Id).Returns("Cyvofen_Id_-MOut" + (i + 1));
							oP.Enable = false;
							oP.TableName = "TestTable";
							// Insert(0) reverses the list. TestOutputPorts[0] has Index 68, and
							// the last entry has Index 40. Test_AllBasePorts still gets the output
							// base ports in ascending order.
							TestOutputPorts.Insert(0, oP);


							var bP = A.Fake<iBasePort>();
							A.CallTo(() => bP.Id).Returns(oP.Id);
							var bC = A.Fake<iBaseConnector>();


							A.CallTo(() => bC.DataDirection).Returns(BaseConnectorDataDirection.Senke);
							A.CallTo(() => bC.DataType).Returns(BaseConnectorDataType.Boolean);
							// Output connectors are Senke with HARDWARE_OUT and reuse addresses 0
							// to 28, the same addresses as the inputs.
							A.CallTo(() => bC.HardwareType).Returns(ConnectorHardwareTyp.HARDWARE_OUT);
							A.CallTo(() => bC.Address).Returns(i);

							A.CallTo(() => bP.Connectors).Returns(new iBaseConnector[] { bC });

							A.CallTo(() => Test_Project.BaseObjectProvider.Find(oP.Id)).Returns(bP);

							Test_AllBasePorts.Add(bP);
						}
						TestAllPorts.AddRange(TestOutputPorts);


						TestBlvtPort = A.Fake<iPassivePort>();
						TestBlvtPort.Project = Test_Project;
						// BLVT uses Index 90. Its connector below uses Address 29, one past the
						// last loop address.
						TestBlvtPort.Index = 90;//BLVT Channel
						TestBlvtPort.TableName = "TestTable";

						A.CallTo(() => TestBlvtPort.Owner).Returns(Test_PassiveDevice);
						A.CallTo(() => TestBlvtPort.Id).Returns("Cyvofen_Id_Dev_FMxC_ModbusAscii-BLVT");

						TestBlvtPort.Enable = false;
						TestAllPorts.Add(TestBlvtPort);

						var bP2 = A.Fake<iBasePort>();
						A.CallTo(() => bP2.Id).Returns(TestBlvtPort.Id);
						var bC2 = A.Fake<iBaseConnector>();

						A.CallTo(() => bC2.DataDirection).Returns(BaseConnectorDataDirection.Senke);
						A.CallTo(() => bC2.DataType).Returns(BaseConnectorDataType.Boolean);
						A.CallTo(() => bC2.HardwareType).Returns(ConnectorHardwareTyp.HARDWARE_OUT);
						// The u suffix makes 29 a uint, matching the uint loop variable passed to
						// the other Address stubs.
						A.CallTo(() => bC2.Address).Returns(29u);

						A.CallTo(() => bP2.Connectors).Returns(new iBaseConnector[] { bC2 });

						A.CallTo(() => Test_Project.BaseObjectProvider.Find(TestBlvtPort.Id)).Returns(bP2);

						Test_AllBasePorts.Add(bP2);

						// new Readback port

						TestBlvtReadbackPort = A.Fake<iPassivePort>();
						TestBlvtReadbackPort.Project = Test_Project;
						// The readback port is a Quelle with NO_HARDWARE. Its connector shares
						// Address 29 with the BLVT connector.
						TestBlvtReadbackPort.Index = 91;//BLVT READBACK Channel
						TestBlvtReadbackPort.TableName = "TestTable";

						A.CallTo(() => TestBlvtReadbackPort.Owner).Returns(Test_PassiveDevice);
						A.CallTo(() => TestBlvtReadbackPort.Id).Returns("Cyvofen_Id_Dev_FMxC_ModbusAscii-BLVTREADBACK");

						TestBlvtReadbackPort.Enable = false;
						TestAllPorts.Add(TestBlvtReadbackPort);

						var bP3 = A.Fake<iBasePort>();
						A.CallTo(() => bP3.Id).Returns(TestBlvtReadbackPort.Id);
						var bC3 = A.Fake<iBaseConnector>();

						A.CallTo(() => bC3.DataDirection).Returns(BaseConnectorDataDirection.Quelle);
						A.CallTo(() => bC3.DataType).Returns(BaseConnectorDataType.Boolean);
						A.CallTo(() => bC3.HardwareType).Returns(ConnectorHardwareTyp.NO_HARDWARE);
						A.CallTo(() => bC3.Address).Returns(29u);

						A.CallTo(() => bP3.Connectors).Returns(new iBaseConnector[] { bC3 });

						A.CallTo(() => Test_Project.BaseObjectProvider.Find(TestBlvtReadbackPort.Id)).Returns(bP3);

						Test_AllBasePorts.Add(bP3);

						// new O1 output

						TestOut1 = A.Fake<iPassivePort>();
						TestOut1.Project = Test_Project;
						// O1 uses Index 93 and also connector Address 29.
						TestOut1.Index = 93;
						TestOut1.TableName = "TestTable";

						A.CallTo(() => TestOut1.Owner).Returns(Test_PassiveDevice);
						A.CallTo(() => TestOut1.Id).Returns("Cyvofen_Id_Dev_FMxC_ModbusAscii-O1");

						// O1 is the only port created here with Enable set to true. Every other
						// port starts disabled.
						TestOut1.Enable = true;
						TestAllPorts.Add(TestOut1);

						var bP4 = A.Fake<iBasePort>();
						A.CallTo(() => bP4.Id).Returns(TestOut1.Id);
						var bC4 = A.Fake<iBaseConnector>();

						A.CallTo(() => bC4.DataDirection).Returns(BaseConnectorDataDirection.Senke);
						A.CallTo(() => bC4.DataType).Returns(BaseConnectorDataType.Boolean);
						// Unlike the other Senke connectors here, O1's connector uses NO_HARDWARE
						// instead of HARDWARE_OUT.
						A.CallTo(() => bC4.HardwareType).Returns(ConnectorHardwareTyp.NO_HARDWARE);
						A.CallTo(() => bC4.Address).Returns(29u);

						A.CallTo(() => bP4.Connectors).Returns(new iBaseConnector[] { bC4 });

						A.CallTo(() => Test_Project.BaseObjectProvider.Find(TestOut1.Id)).Returns(bP4);

						Test_AllBasePorts.Add(bP4);
					}
				}
			}
			#endregion
}
