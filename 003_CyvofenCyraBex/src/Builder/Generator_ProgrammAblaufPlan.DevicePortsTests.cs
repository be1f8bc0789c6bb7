/*
 * NUnit tests for the device-port steps of the program-plan generator: each test runs
 * Process_DevicePortsInput or Process_DevicePortsOutput on a stub project and checks the byte
 * stream, the build errors and the progress reports it produces. The success tests run a simple
 * and then a complex project through the same bindata list, error list and _ProgressList. The
 * verify helpers replay the project model in the same order the generator is expected to use:
 * sorted device numbers, then ports, then connectors. They assert every expected byte and return
 * the progress/id pairs that verifyProgressList compares against the recorded callbacks.
 * generateProjectFail builds a project whose unconnected connectors must each yield exactly one
 * build error.
 */
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Cyvofen.CyraBex.Builder
{
    public partial class Generator_ProgrammAblaufPlan
    {
        public partial class Test_Process_DevicePortsInput_DevicePortsOutput
        {
            //T_Inputs:

            [NUnit.Framework.Test()]
            public void Test_Process_DevicePortsInput_Process()
            {
                //Arrange
                var project_simple = generateProject();
                
                // The two projects differ in content, so the same verifier is checked against more
                // than one connector layout.
                var project_complex = generateProject2();
                
                // bindata receives the generated byte stream; the verifier reads it from index 0,
                // so it must be empty before each Act.
                List<byte> bindata = new List<byte>();
                BuildErrorList errors = new BuildErrorList();

                // _ProgressList collects entries through sendJobProgressCallback; clearing it
                // keeps entries from earlier tests out of the comparison.
                _ProgressList.Clear();


                //Act

                Process_DevicePortsInput(project_simple, bindata, errors, sendJobProgressCallback);

                //Assert
                NUnit.Framework.Assert.AreEqual(0, errors.Count, "Es wurden unerwartete Fehler erkannt");
                // The verifier asserts the whole byte sequence and returns the progress entries
                // expected for each connector, in visiting order.
                var pseudoviewlist = verifyBindataInput(project_simple, bindata);
                // Compares the recorded progress callbacks with the entries the verifier derived
                // from the same traversal.
                verifyProgressList(_ProgressList, pseudoviewlist);

                //Clean
                bindata.Clear();
                // Both lists are cleared before the second run because the verifier and the
                // progress check expect output from one project only. The error list is not
                // cleared, so the next zero-count assertion also covers the first run.
                _ProgressList.Clear();

                //Act
                Process_DevicePortsInput(project_complex, bindata, errors, sendJobProgressCallback);

                //Assert

                NUnit.Framework.Assert.AreEqual(0, errors.Count, "Es wurden unerwartete Fehler erkannt");
                // The complex project is verified against the same byte rules as the simple one.
                pseudoviewlist = verifyBindataInput(project_complex, bindata);
                verifyProgressList(_ProgressList, pseudoviewlist);
            }


            /// <summary>
            /// Uses the project from generateProjectFail, where two source-direction connectors
            /// were built with -1 as the first stub argument; the input step is expected to report
            /// exactly those two.
            /// </summary>
            [NUnit.Framework.Test()]
            public void Test_Process_DevicePortsInput_BuildErrors()
            {
                //Arrange
                var project_simple = generateProjectFail();
                // A fresh error list, so the count of 2 comes from this run alone.
                BuildErrorList errors = new BuildErrorList();
                List<byte> bindata = new List<byte>();

                //Act
                Process_DevicePortsInput(project_simple, bindata, errors, sendJobProgressCallback);

                //Assert
                NUnit.Framework.Assert.AreEqual(2, errors.Count, "Falsche Anzahl an Fehlern erkannt");

                // The first error must come from device 0, port 2, and must carry the Index and
                // TableName set on that connector in generateProjectFail (10, "ActiveConnector").
                NUnit.Framework.Assert.AreEqual("Cyvofen_Id_D0-P2-C1", errors[0].Id, "Falsche Id im Fehler");
                NUnit.Framework.Assert.AreEqual(10, errors[0].ObjectIndex, "Falscher Index");
                NUnit.Framework.Assert.AreEqual("ActiveConnector", errors[0].ObjectTableName);
                NUnit.Framework.Assert.AreEqual("Cyvofen_Id_BuildError_DevicePort_NotConnected", errors[0].MessageId, "Falsche Fehlermessage");

                // The second error comes from device 2, port 1, second connector. Its values 554
                // and "AnotherActiveConnectorTable" show that the error takes index and table from
                // the connector itself, not from a fixed table name.
                NUnit.Framework.Assert.AreEqual("Cyvofen_Id_D2-P1-C2", errors[1].Id, "Falsche Id im Fehler");
                NUnit.Framework.Assert.AreEqual(554, errors[1].ObjectIndex, "Falscher Index");
                NUnit.Framework.Assert.AreEqual("AnotherActiveConnectorTable", errors[1].ObjectTableName);
                NUnit.Framework.Assert.AreEqual("Cyvofen_Id_BuildError_DevicePort_NotConnected", errors[1].MessageId, "Falsche Fehlermessage");
            }

            //T_Outputs

            [NUnit.Framework.Test()]
            public void Test_Process_DevicePortsOutput_Process()
            {
                //Arrange
                var project_simple = generateProject();

                // As in the input test, one simple and one complex project are run in turn through
                // shared lists.
                var project_complex = generateProject2();

                List<byte> bindata = new List<byte>();
                BuildErrorList errors = new BuildErrorList();

                // Cleared so only progress from this test's runs is compared.
                _ProgressList.Clear();


                //Act

                Process_DevicePortsOutput(project_simple, bindata, errors, sendJobProgressCallback);

                //Assert
                NUnit.Framework.Assert.AreEqual(0, errors.Count, "Es wurden unerwartete Fehler erkannt");
                // Output verification expects no device start/end frames and uses different
                // opcodes.
                var pseudoviewlist = verifyBindataOutput(project_simple, bindata);
                verifyProgressList(_ProgressList, pseudoviewlist);

                //Clean
                bindata.Clear();
                // Stream and progress are reset for the second project; errors keep accumulating,
                // so the next zero-count check covers both runs.
                _ProgressList.Clear();

                //Act
                Process_DevicePortsOutput(project_complex, bindata, errors, sendJobProgressCallback);

                //Assert

                NUnit.Framework.Assert.AreEqual(0, errors.Count, "Es wurden unerwartete Fehler erkannt");
                pseudoviewlist = verifyBindataOutput(project_complex, bindata);
                verifyProgressList(_ProgressList, pseudoviewlist);
            }

            /// <summary>
            /// Same failing project as the input error test, but only sink-direction connectors
            /// count here, so different connectors must be reported.
            /// </summary>
            [NUnit.Framework.Test()]
            public void Test_Process_DevicePortsOutput_BuildErrors()
            {
                //Arrange
                var project_simple = generateProjectFail();
                BuildErrorList errors = new BuildErrorList();
                List<byte> bindata = new List<byte>();

                //Act
                Process_DevicePortsOutput(project_simple, bindata, errors, sendJobProgressCallback);

                //Assert
                NUnit.Framework.Assert.AreEqual(2, errors.Count, "Falsche Anzahl an Fehlern erkannt");

                // From device 2, port 2: a sink connector built with -1, Index 2, table
                // "ActiveConnector".
                NUnit.Framework.Assert.AreEqual("Cyvofen_Id_D2-P2-C1", errors[0].Id, "Falsche Id im Fehler");
                NUnit.Framework.Assert.AreEqual(2, errors[0].ObjectIndex, "Falscher Index");
                NUnit.Framework.Assert.AreEqual("ActiveConnector", errors[0].ObjectTableName);
                NUnit.Framework.Assert.AreEqual("Cyvofen_Id_BuildError_DevicePort_NotConnected", errors[0].MessageId, "Falsche Fehlermessage");

                // From device 4, port 2, with Index 9 and table "ActiveConnectorTable"; it comes
                // after the device 2 error because devices are handled in ascending number.
                NUnit.Framework.Assert.AreEqual("Cyvofen_Id_D3-P2-C1", errors[1].Id, "Falsche Id im Fehler");
                NUnit.Framework.Assert.AreEqual(9, errors[1].ObjectIndex, "Falscher Index");
                NUnit.Framework.Assert.AreEqual("ActiveConnectorTable", errors[1].ObjectTableName);
                NUnit.Framework.Assert.AreEqual("Cyvofen_Id_BuildError_DevicePort_NotConnected", errors[1].MessageId, "Falsche Fehlermessage");
            }

            #region generate_fails
            /// <summary>
            /// Builds a stub project with devices 0, 2 and 4. The connectors built with -1 as first
            /// stub argument are the ones the error tests expect to be reported: two sources
            /// (inputs) and two sinks (outputs). Each of those gets an explicit Index and
            /// TableName, which the errors must echo.
            /// </summary>
            private ProjectStub generateProjectFail()
            {
                ProjectStub stub = new ProjectStub();

                var passivedevice = (ProjectGetPassiveDeviceStub)stub.GetCore.PassiveDevice;
                // The numbers are deliberately unsorted; the generator and the verifiers must
                // visit devices in ascending order (0, 2, 4) for the error order asserted above.
                passivedevice.UsedDeviceNr_Test = new int[3] { 2, 0, 4 };

                #region resources
                ((ProjectGetResourcesStub)stub.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(1, 4));
                ((ProjectGetResourcesStub)stub.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(2, 3));
                ((ProjectGetResourcesStub)stub.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(3, 2));
                ((ProjectGetResourcesStub)stub.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(4, 5));
                ((ProjectGetResourcesStub)stub.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(5, 0));
                #endregion

                #region device3

               ((ProjectGetActiveConnectorStub)stub.GetCore.ActiveConnector).CountDeviceActiveConnectorsTest = 8;

                #region device3port1
                var port1 = new ActivePortStub();
                port1.ActiveConnectors_test.Add(new ActiveConnectorStub(5, "Cyvofen_Id_D0-P1-C1"));
                ((ProjectGetBaseObjectStub)stub.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_D0-P1-C1", 1, 4, BaseConnectorDataDirection.Quelle, BaseConnectorProcessType.Normal));
                #endregion

                #region device3port2
                var port2 = new ActivePortStub();
                // A source connector built with -1; the input error test expects it as errors[0].
                port2.ActiveConnectors_test.Add(new ActiveConnectorStub(-1, "Cyvofen_Id_D0-P2-C1"));
                // Index and TableName are set after construction; the error test reads them back
                // from the reported error.
                port2.ActiveConnectors_test[0].Index = 10;
                port2.ActiveConnectors_test[0].TableName = "ActiveConnector";
                ((ProjectGetBaseObjectStub)stub.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_D0-P2-C1", 1, 2, BaseConnectorDataDirection.Quelle, BaseConnectorProcessType.Normal));
                #endregion

                #region device3port3
                var port3 = new ActivePortStub();
                port3.ActiveConnectors_test.Add(new ActiveConnectorStub(4, "Cyvofen_Id_D0-P3-C1"));
                ((ProjectGetBaseObjectStub)stub.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_D0-P3-C1", 1, 1, BaseConnectorDataDirection.Senke, BaseConnectorProcessType.Normal));
                #endregion

                

                ((ProjectGetActivePortStub)stub.GetCore.ActivePort).ByDeviceNumber_Test.Add(0, new List<iActivePort> { port1, port2, port3 });
                #endregion

                #region device5

                #region device5port1
                var port4 = new ActivePortStub();
                port4.ActiveConnectors_test.Add(new ActiveConnectorStub(3, "Cyvofen_Id_D2-P1-C1"));
                // Second connector on the same port, also built with -1 and a source; it must
                // appear as the second input error, after D0-P2-C1, because device 2 follows
                // device 0.
                port4.ActiveConnectors_test.Add(new ActiveConnectorStub(-1, "Cyvofen_Id_D2-P1-C2"));
                port4.ActiveConnectors_test[1].Index = 554;
                port4.ActiveConnectors_test[1].TableName = "AnotherActiveConnectorTable";
                ((ProjectGetBaseObjectStub)stub.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_D2-P1-C1", 8, 1, BaseConnectorDataDirection.Quelle, BaseConnectorProcessType.Normal));
                ((ProjectGetBaseObjectStub)stub.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_D2-P1-C2", 8, 2, BaseConnectorDataDirection.Quelle, BaseConnectorProcessType.Normal));
                #endregion

                #region device5port2
                var port5 = new ActivePortStub();
                // A sink built with -1: only the output step should report it, as errors[0] there.
                port5.ActiveConnectors_test.Add(new ActiveConnectorStub(-1, "Cyvofen_Id_D2-P2-C1"));
                ((ProjectGetBaseObjectStub)stub.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_D2-P2-C1", 7, 1, BaseConnectorDataDirection.Senke, BaseConnectorProcessType.Normal));
                port5.ActiveConnectors_test[0].Index = 2;
                port5.ActiveConnectors_test[0].TableName = "ActiveConnector";
                #endregion

                #region device5port3
                var port6 = new ActivePortStub();
                port6.ActiveConnectors_test.Add(new ActiveConnectorStub(2, "Cyvofen_Id_D2-P3-C1    "));
                ((ProjectGetBaseObjectStub)stub.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_D2-P3-C1", 7, 2, BaseConnectorDataDirection.Senke, BaseConnectorProcessType.Normal));
                #endregion

                

                ((ProjectGetActivePortStub)stub.GetCore.ActivePort).ByDeviceNumber_Test.Add(2, new List<iActivePort> { port4, port5, port6});
                #endregion

                #region device6

                #region device6port1
                var port7 = new ActivePortStub();
                port7.ActiveConnectors_test.Add(new ActiveConnectorStub(1, "Cyvofen_Id_D3-P1-C1"));

                ((ProjectGetBaseObjectStub)stub.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_D3-P1-C1", 5, 0, BaseConnectorDataDirection.Quelle, BaseConnectorProcessType.Normal));
                #endregion

                #region device6port2
                var port8 = new ActivePortStub();
                // Sink built with -1 on device 4, expected as the second output error.
                port8.ActiveConnectors_test.Add(new ActiveConnectorStub(-1, "Cyvofen_Id_D3-P2-C1"));
                port8.ActiveConnectors_test[0].Index = 9;
                port8.ActiveConnectors_test[0].TableName = "ActiveConnectorTable";
                ((ProjectGetBaseObjectStub)stub.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_D3-P2-C1", 5, 0, BaseConnectorDataDirection.Senke, BaseConnectorProcessType.Normal));
                #endregion

                ((ProjectGetActivePortStub)stub.GetCore.ActivePort).ByDeviceNumber_Test.Add(4, new List<iActivePort> { port7, port8 });
                #endregion

                // Devices 0, 2 and 4 all have ports registered in ByDeviceNumber_Test, matching
                // UsedDeviceNr_Test.
                return stub;
            }
            #endregion

            #region verify
            /// <summary>
            /// Extrahiert aus dem bindata alle Informationen wf
            /// </summary>
            public List<KeyValuePair<int, string>> verifyBindataInput(IProjectCore project, List<byte> bindata)
            {
                // One entry per visited connector: the expected progress value and the connector
                // id.
                List<KeyValuePair<int, string>> views = new List<KeyValuePair<int,string>>();

                // Read position in bindata; every assertion that consumes a byte advances it, so
                // the order of checks must match the emitted order exactly.
                int i = 0;
                // Bus address is a running counter per device in sorted order, not the device
                // number: devices {2,0,4} sort to 0,2,4 and get bus addresses 0,1,2.
                byte busaddress = (byte)0;

                int[] usedDevices = project.GetCore.PassiveDevice.UsedDeviceNr;
                int countActiveConnectors = project.GetCore.ActiveConnector.CountDeviceActiveConnectors;
                // Starts at 1 so the progress for the n-th connector is computed from n, counting
                // connectors of all devices.
                int override_counter = 1;

                // Sorts in place so devices are checked in ascending number, the order the
                // generator is expected to emit.
                Array.Sort(usedDevices);

                foreach (var dev in usedDevices)
                {
                    // Each device frame starts with opcode 29 followed by the device's bus
                    // address.
                    NUnit.Framework.Assert.AreEqual(29, (int)bindata[i], "Befehl für Gerätestart nicht gefunden");
                    i++;
                    NUnit.Framework.Assert.AreEqual((int)busaddress, (int)bindata[i], "Falsche Busadresse bei Gerätestart");
                    i++;

                    // Every port and connector of the device is visited, but only sources add
                    // bytes to the input stream.
                    var ports = project.GetCore.ActivePort.ByDeviceNumber(dev);

                    foreach (var port in ports)
                    {
                        foreach (var item in port.ActiveConnectors)
                        {
                            var baseconn = project.GetCore.BaseObject.ById(item.Id) as iBaseConnector;
                            // Connectors whose id resolves to no iBaseConnector, or that are
                            // sinks, emit no bytes but still get a progress entry below.
                            if (baseconn != null && baseconn.DataDirection == BaseConnectorDataDirection.Quelle)
                            {
                                // The connector's Net selects the resource whose Mapping becomes
                                // the 16-bit target written at the end of the record.
                                int mapping = project.GetCore.Resources.ByIndex(item.Net).Mapping;
                                uint address = baseconn.Address;
                                uint mask = baseconn.IO_Mask;

                                // A non-zero IO_Mask marks a bit-addressed value (opcode 1, with a
                                // mask byte); zero means a whole value (opcode 7, no mask byte).
                                if (mask > 0)
                                {
                                    NUnit.Framework.Assert.AreEqual(1, (int)bindata[i], "Falscher Befehl für bool Operation bei ActiveConnector " + item.Id);
                                    i++;
                                }
                                else
                                {
                                    NUnit.Framework.Assert.AreEqual(7, (int)bindata[i], "Falscher Befehl für decimal Operation bei ActiveConnector " + item.Id);
                                    i++;
                                }

                                NUnit.Framework.Assert.AreEqual((int)busaddress, (int)bindata[i], "Es wurde die falsche Bus-Address geschrieben bei ActiveActiveConnector " + item.Id);
                                i++;

                                // Only one byte is checked for the address, so the test data needs
                                // addresses that fit in a byte.
                                NUnit.Framework.Assert.AreEqual(address, (uint)bindata[i], "Es wurde die falsche Adresse im Gerätespeicher angesprochen bei ActiveActiveConnector " + item.Id);
                                i++;

                                // The mask byte exists only for bit-addressed connectors, so
                                // records are either 6 or 5 bytes long.
                                if (mask > 0)
                                {
                                    NUnit.Framework.Assert.AreEqual(mask, (uint)bindata[i], "Es wurde die falsche Maske für die Bitaddressierung geschrieben bei ActiveActiveConnector " + item.Id);
                                    i++;
                                }

                                // The mapping is written as two bytes in BitConverter's machine
                                // byte order; on a little-endian machine 260 becomes 4 then 1.
                                foreach (byte b in BitConverter.GetBytes((ushort)mapping))
                                {
                                    NUnit.Framework.Assert.AreEqual((int)b, (int)bindata[i], "Es wurde der falsche Zielspeicher geschrieben bei ActiveActiveConnector " + item.Id);
                                    i++;
                                }
                            }

                            // The float quotient is cast to int before multiplying by 100. With 8
                            // connectors, counter 3 gives 0.375, cast to 0, so 0; counter 8 gives
                            // 1, so 100.
                            int progress = (int)((float)override_counter / (float)countActiveConnectors) * 100;
                            views.Add(new KeyValuePair<int, string>(progress, item.Id));
                            override_counter++;
                        }
                    }

                    // The device frame closes with opcode 30 and the same bus address; only then
                    // is the bus address incremented.
                    NUnit.Framework.Assert.AreEqual(30, (int)bindata[i], "Falscher Befehl für Geräte Ende");
                    i++;
                    NUnit.Framework.Assert.AreEqual((int)busaddress, (int)bindata[i], "Falsche Busadresse bei Geräteende");
                    busaddress++;
                    i++;
                }

                return views;
            }

            /// <summary>
            /// Mirrors verifyBindataInput for sink connectors, but the output stream has no device
            /// start/end frames; the bus address still advances once per device.
            /// </summary>
            public List<KeyValuePair<int,string>> verifyBindataOutput(IProjectCore project, List<byte> bindata)
            {
                List<KeyValuePair<int, string>> views = new List<KeyValuePair<int, string>>();

                int i = 0;
                byte busaddress = (byte)0;

                int[] usedDevices = project.GetCore.PassiveDevice.UsedDeviceNr;
                int countActiveConnectors = project.GetCore.ActiveConnector.CountDeviceActiveConnectors;

                int override_counter = 1;

                Array.Sort(usedDevices);

                // Devices are visited in the same sorted order as in the input verifier.
                foreach (var dev in usedDevices)
                {

                    var ports = project.GetCore.ActivePort.ByDeviceNumber(dev);

                    foreach (var port in ports)
                    {
                        foreach (var item in port.ActiveConnectors)
                        {
                            var baseconn = project.GetCore.BaseObject.ById(item.Id) as iBaseConnector;
                            // Only sinks emit output records; every connector, sink or not, still
                            // yields a progress entry.
                            if (baseconn != null && baseconn.DataDirection == BaseConnectorDataDirection.Senke)
                            {
                                int mapping = project.GetCore.Resources.ByIndex(item.Net).Mapping;
                                uint address = baseconn.Address;
                                uint mask = baseconn.IO_Mask;

                                // Bit-addressed sinks use opcode 10; whole-value sinks use 19 for
                                // the Normal process type and 18 for any other.
                                if (mask > 0)
                                {
                                    NUnit.Framework.Assert.AreEqual(10, (int)bindata[i], "Falscher Befehl für bool Operation bei ActiveConnector " + item.Id);
                                    i++;
                                }
                                else
                                {
                                    if (baseconn.ProcessType == BaseConnectorProcessType.Normal)
                                    {
                                        NUnit.Framework.Assert.AreEqual(19, (int)bindata[i], "Falscher Befehl für decimal Operation bei ActiveConnector " + item.Id);
                                    }
                                    else
                                    {
                                        NUnit.Framework.Assert.AreEqual(18, (int)bindata[i], "Falscher Befehl für decimal Operation bei ActiveConnector " + item.Id);
                                    }
                                    i++;
                                }

                                NUnit.Framework.Assert.AreEqual((int)busaddress, (int)bindata[i], "Es wurde die falsche Bus-Address geschrieben bei ActiveActiveConnector " + item.Id);
                                i++;

                                // As with inputs, the address must fit in the single byte that is
                                // compared.
                                NUnit.Framework.Assert.AreEqual(address, (uint)bindata[i], "Es wurde die falsche Adresse im Gerätespeicher angesprochen bei ActiveActiveConnector " + item.Index);
                                i++;

                                if (mask > 0)
                                {
                                    NUnit.Framework.Assert.AreEqual(mask, (uint)bindata[i], "Es wurde die falsche Maske für die Bitaddressierung geschrieben bei ActiveActiveConnector " + item.Id);
                                    i++;
                                }

                                // Same two-byte mapping encoding as for inputs.
                                foreach (byte b in BitConverter.GetBytes((ushort)mapping))
                                {
                                    NUnit.Framework.Assert.AreEqual((int)b, (int)bindata[i], "Es wurde der falsche Zielspeicher geschrieben bei ActiveActiveConnector " + item.Id);
                                    i++;
                                }
                            }

                            // Same progress formula as the input verifier, so both steps are
                            // expected to report identical progress sequences for the same
                            // connector list.
                            int progress = (int)((float)override_counter / (float)countActiveConnectors) * 100;
                            views.Add(new KeyValuePair<int, string>(progress, item.Id));
                            override_counter++;
                        }
                    }

                    // The bus address advances even for a device that emitted no output records,
                    // so numbering stays aligned with the input stream.
                    busaddress++;
                }

                // The returned list covers every connector of every used device, in traversal
                // order.
                return views;
            }
            #endregion
        }
    }
}
