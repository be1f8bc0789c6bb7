/*
 * Unit tests for the generator steps Process_DevicePortsInput and Process_DevicePortsOutput, which
 * write device-port commands into a byte list and record build errors. Each test fills a project
 * stub with devices, ports, active connectors, base connectors and resources, runs one process
 * method, then checks the error list and the byte stream. The two verify methods walk the same
 * stubbed project in the order the generator is expected to use: ascending device number, then
 * port, then connector. As they go, they rebuild the expected bytes and a reference progress list,
 * which is compared against the callbacks collected in _ProgressList. The failing project gives
 * each direction two unconnected connectors (net -1) and checks the resulting NotConnected errors
 * and their order.
 */
using System;
using Cyvofen.Core;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NUnit.Framework;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.Fmsc.Build
{
    public partial class Generator_ProgrammAblaufPlan
    {
        #region UnitTests
        /// <summary>
        /// Container für die verschiedenen Klassen
        /// </summary>
        public partial class Test_Process_DevicePortsInput_DevicePortsOutput
        {
            /// <summary>
            /// Hilfsmethode zur Generierung des Testprojektes
            /// </summary>
            /// <returns></returns>
            private ProjectStub generateProjectFail()
            {
                // Builds a project in which one sink connector on devices 0 and 2, and one source
                // connector on devices 2 and 4, have net -1. The other connectors use nets 1 to 5,
                // each matching the first argument of one of the five resource items added at the
                // end.
                ProjectStub project = new ProjectStub();
                // The device numbers are deliberately unsorted. In the input test the expected
                // error order (device 0 before device 2) only holds if the generator visits
                // devices in ascending order.
                ProjectGetPassiveDeviceStub passiveDev = (ProjectGetPassiveDeviceStub)project.GetCore.PassiveDevice;
                passiveDev.UsedDeviceNr_Test = new int[] { 2, 0, 4 };

                ProjectGetActiveConnectorStub activeConn = (ProjectGetActiveConnectorStub)project.GetCore.ActiveConnector;
                // Declares eight active connectors across all devices; the verify methods use this
                // value as the progress denominator.
                activeConn.CountDeviceActiveConnectorsTest = 8;

                ActivePortStub activeport0 = new ActivePortStub();
                // A sink on device 0 with address 1, mask 4 and net 5. It is connected, so it
                // produces bytes and no error.
                activeport0.ActiveConnectors_test.Add(new ActiveConnectorStub(5, "Cyvofen_Id_D0-P1-C1"));
                ((ProjectGetBaseObjectStub)project.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_D0-P1-C1", 1, 4, BaseConnectorDataDirection.Senke, BaseConnectorProcessType.Normal));

                ActivePortStub activeport1 = new ActivePortStub();
                // Net -1 marks the connector as unconnected. Index and TableName are set so the
                // test can check that the error copies them from the connector (10,
                // "ActiveConnector").
                activeport1.ActiveConnectors_test.Add(new ActiveConnectorStub(-1, "Cyvofen_Id_D0-P2-C1"));
                activeport1.ActiveConnectors_test[0].Index = 10;
                activeport1.ActiveConnectors_test[0].TableName = "ActiveConnector";
                ((ProjectGetBaseObjectStub)project.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_D0-P2-C1", 1, 2, BaseConnectorDataDirection.Senke, BaseConnectorProcessType.Normal));

                ActivePortStub activeport2 = new ActivePortStub();
                activeport2.ActiveConnectors_test.Add(new ActiveConnectorStub(4, "Cyvofen_Id_D0-P3-C1"));
                ((ProjectGetBaseObjectStub)project.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_D0-P3-C1", 1, 1, BaseConnectorDataDirection.Quelle, BaseConnectorProcessType.Normal));

                ((ProjectGetActivePortStub)project.GetCore.ActivePort).ByDeviceNumber_Test.Add(0, new List<iActivePort>() { activeport0, activeport1, activeport2 });

                ActivePortStub activeport3 = new ActivePortStub();
                activeport3.ActiveConnectors_test.Add(new ActiveConnectorStub(3, "Cyvofen_Id_D2-P1-C1"));
                // The second connector on this port is an unconnected sink. The input test expects
                // it as the second error, with index 554 and table "AnotherActiveConnectorTable".
                activeport3.ActiveConnectors_test.Add(new ActiveConnectorStub(-1, "Cyvofen_Id_D2-P1-C2"));
                activeport3.ActiveConnectors_test[1].Index = 554;
                activeport3.ActiveConnectors_test[1].TableName = "AnotherActiveConnectorTable";
                ((ProjectGetBaseObjectStub)project.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_D2-P1-C1", 8, 1, BaseConnectorDataDirection.Senke, BaseConnectorProcessType.Normal));
                ((ProjectGetBaseObjectStub)project.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_D2-P1-C2", 8, 2, BaseConnectorDataDirection.Senke, BaseConnectorProcessType.Normal));

                ActivePortStub activeport4 = new ActivePortStub();
                // An unconnected source. It must appear only in the output test's errors (index
                // 2), not in the input test's, because the input step handles sinks only.
                activeport4.ActiveConnectors_test.Add(new ActiveConnectorStub(-1, "Cyvofen_Id_D2-P2-C1"));
                ((ProjectGetBaseObjectStub)project.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_D2-P2-C1", 7, 1, BaseConnectorDataDirection.Quelle, BaseConnectorProcessType.Normal));
                activeport4.ActiveConnectors_test[0].Index = 2;
                activeport4.ActiveConnectors_test[0].TableName = "ActiveConnector";

                ActivePortStub activeport5 = new ActivePortStub();
                activeport5.ActiveConnectors_test.Add(new ActiveConnectorStub(2, "Cyvofen_Id_D2-P3-C1    "));
                ((ProjectGetBaseObjectStub)project.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_D2-P3-C1", 7, 2, BaseConnectorDataDirection.Quelle, BaseConnectorProcessType.Normal));


                ((ProjectGetActivePortStub)project.GetCore.ActivePort).ByDeviceNumber_Test.Add(2, new List<iActivePort>() { activeport3, activeport4, activeport5 });

                ActivePortStub activeport6 = new ActivePortStub();
                activeport6.ActiveConnectors_test.Add(new ActiveConnectorStub(1, "Cyvofen_Id_D3-P1-C1"));
                ((ProjectGetBaseObjectStub)project.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_D3-P1-C1", 5, 0, BaseConnectorDataDirection.Senke, BaseConnectorProcessType.Normal));

                ActivePortStub activeport7 = new ActivePortStub();
                // An unconnected source on device 4. Device 4 sorts after device 2, so the output
                // test expects this as its second error (index 9, "ActiveConnectorTable").
                activeport7.ActiveConnectors_test.Add(new ActiveConnectorStub(-1, "Cyvofen_Id_D3-P2-C1"));
                ((ProjectGetBaseObjectStub)project.GetCore.BaseObject).ByIdTest.Add(new BaseConnectorStub("Cyvofen_Id_D3-P2-C1", 5, 0, BaseConnectorDataDirection.Quelle, BaseConnectorProcessType.Normal));
                activeport7.ActiveConnectors_test[0].Index = 9;
                activeport7.ActiveConnectors_test[0].TableName = "ActiveConnectorTable";

                ((ProjectGetActivePortStub)project.GetCore.ActivePort).ByDeviceNumber_Test.Add(4, new List<iActivePort>() { activeport6, activeport7 });

                ((ProjectGetResourcesStub)project.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(1, 4));
                ((ProjectGetResourcesStub)project.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(2, 3));
                ((ProjectGetResourcesStub)project.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(3, 2));
                ((ProjectGetResourcesStub)project.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(4, 5));
                ((ProjectGetResourcesStub)project.GetCore.Resources).ResourceItems.Add(new ResourceItemStub(5, 0));

                return project;
            }

            /// <summary>
            /// Fehlerfreier Prozessaufruf
            /// </summary>
            [Test]
            public void Test_Process_DevicePortsInput_Process()
            {
                // Two different projects are run through the same static method to check that a
                // second call produces a fresh, correct stream.
                ProjectStub project = generateProject();
                ProjectStub project2 = generateProject2();
                List<byte> bindata = new List<byte>();
                BuildErrorList errors = new BuildErrorList();

                // The progress list is cleared before each run, so it holds only that run's
                // callbacks for comparison with the reference list.
                _ProgressList.Clear();
                // Appends the generated input bytes to bindata and any problems to errors, and
                // reports progress through the callback.
                Cyvofen.Fmsc.Build.Generator_ProgrammAblaufPlan.Process_DevicePortsInput(project, bindata, errors, sendJobProgressCallback);
                Assert.AreEqual(0, errors.Count, "Es wurden unerwartete Fehler erkannt");
                List<KeyValuePair<int, string>> refProgresslist = this.verifyBindataInput(project, bindata);
                verifyProgressList(_ProgressList, refProgresslist);

                //noch ein zweitesMal aber mit anderem Projekt
                bindata.Clear();
                // bindata is cleared because verifyBindataInput reads the stream from index 0.
                _ProgressList.Clear();
                // Building the BuildJobProgressChanged delegate explicitly is equivalent to the
                // method-group conversion used in the first run.
                Cyvofen.Fmsc.Build.Generator_ProgrammAblaufPlan.Process_DevicePortsInput(project2, bindata, errors, new BuildJobProgressChanged(sendJobProgressCallback));
                // errors is reused from the first run, so this assertion checks that both runs
                // together produced no errors.
                Assert.AreEqual(0, errors.Count, "Es wurden unerwartete Fehler erkannt");
                refProgresslist = this.verifyBindataInput(project2, bindata);
                verifyProgressList(_ProgressList, refProgresslist);
            }

            /// <summary>
            /// Fehleraufzeichnung wird überprüft
            /// </summary>
            [Test]
            public void Test_Process_DevicePortsInput_BuildErrors()
            {
                ProjectStub project = generateProjectFail();
                BuildErrorList errors = new BuildErrorList();
                List<byte> bindata = new List<byte>();
                // Only sinks are processed here. Of the four net -1 connectors in the failing
                // project, just the two sinks are expected to raise errors.
                Cyvofen.Fmsc.Build.Generator_ProgrammAblaufPlan.Process_DevicePortsInput(project, bindata, errors, sendJobProgressCallback);
                Assert.AreEqual(2, errors.Count, "Falsche Anzahl an Fehlern erkannt");
                // Device 0 comes first although 2 is listed first in UsedDeviceNr, so this checks
                // that devices are handled in ascending order.
                Assert.AreEqual("Cyvofen_Id_D0-P2-C1", errors[0].Id, "Falsche Id im Fehler");
                Assert.AreEqual(10, errors[0].ObjectIndex, "Falscher Index");
                Assert.AreEqual("ActiveConnector", errors[0].ObjectTableName);
                Assert.AreEqual("Cyvofen_Id_BuildError_DevicePort_NotConnected", errors[0].MessageId, "Falsche Fehlermessage");

                // The second error comes from the second connector of the same port. Both errors
                // share the NotConnected message id but keep their own index and table name.
                Assert.AreEqual("Cyvofen_Id_D2-P1-C2", errors[1].Id, "Falsche Id im Fehler");
                Assert.AreEqual(554, errors[1].ObjectIndex, "Falscher Index");
                Assert.AreEqual("AnotherActiveConnectorTable", errors[1].ObjectTableName);
                Assert.AreEqual("Cyvofen_Id_BuildError_DevicePort_NotConnected", errors[1].MessageId, "Falsche Fehlermessage");
            }

            /// <summary>
            /// Fehlerfreier Prozessaufruf
            /// </summary>
            [Test]
            public void Test_Process_DevicePortsOutput_Process()
            {
                // Same two-run structure as the input test, checked against the output layout
                // instead.
                ProjectStub project = generateProject();
                ProjectStub project2 = generateProject2();
                List<byte> bindata = new List<byte>();
                BuildErrorList errors = new BuildErrorList();

                _ProgressList.Clear();
                Cyvofen.Fmsc.Build.Generator_ProgrammAblaufPlan.Process_DevicePortsOutput(project, bindata, errors, sendJobProgressCallback);
                Assert.AreEqual(0, errors.Count, "Es wurden unerwartete Fehler erkannt");
                List<KeyValuePair<int, string>> refProgresslist = this.verifyBindataOutput(project, bindata);
                verifyProgressList(_ProgressList, refProgresslist);

                //noch ein zweitesMal aber mit anderem Projekt
                bindata.Clear();
                _ProgressList.Clear();
                // As in the input test, errors is not recreated, so the later zero-count assertion
                // covers both runs.
                Cyvofen.Fmsc.Build.Generator_ProgrammAblaufPlan.Process_DevicePortsOutput(project2, bindata, errors, sendJobProgressCallback);
                Assert.AreEqual(0, errors.Count, "Es wurden unerwartete Fehler erkannt");
                refProgresslist = this.verifyBindataOutput(project2, bindata);
                verifyProgressList(_ProgressList, refProgresslist);
            }

            /// <summary>
            /// Fehleraufzeichnung wird überprüft
            /// </summary>
            [Test]
            public void Test_Process_DevicePortsOutput_BuildErrors()
            {
                ProjectStub project = generateProjectFail();
                BuildErrorList errors = new BuildErrorList();
                List<byte> bindata = new List<byte>();
                // Only sources are processed, so the two unconnected sinks that fail the input
                // test must not produce errors here.
                Cyvofen.Fmsc.Build.Generator_ProgrammAblaufPlan.Process_DevicePortsOutput(project, bindata, errors, sendJobProgressCallback);
                Assert.AreEqual(2, errors.Count, "Falsche Anzahl an Fehlern erkannt");
                // Device 2's error precedes device 4's, matching ascending device order.
                Assert.AreEqual("Cyvofen_Id_D2-P2-C1", errors[0].Id, "Falsche Id im Fehler");
                Assert.AreEqual(2, errors[0].ObjectIndex, "Falscher Index");
                Assert.AreEqual("ActiveConnector", errors[0].ObjectTableName);
                Assert.AreEqual("Cyvofen_Id_BuildError_DevicePort_NotConnected", errors[0].MessageId, "Falsche Fehlermessage");

                Assert.AreEqual("Cyvofen_Id_D3-P2-C1", errors[1].Id, "Falsche Id im Fehler");
                Assert.AreEqual(9, errors[1].ObjectIndex, "Falscher Index");
                Assert.AreEqual("ActiveConnectorTable", errors[1].ObjectTableName);
                Assert.AreEqual("Cyvofen_Id_BuildError_DevicePort_NotConnected", errors[1].MessageId, "Falsche Fehlermessage");
            }

            /// <summary>
            /// überprüft ob der erzeugte Binärcode am Eingangsport korrekt ist
            /// </summary>
            /// <param name="project"></param>
            /// <param name="bindata"></param>
            /// <returns></returns>
            public List<KeyValuePair<int, string>> verifyBindataInput(IProjectCore project, List<byte> bindata)
            {
                // Rebuilds the expected input stream from the project and asserts it byte by byte
                // against bindata. It returns one progress entry per visited connector, in visit
                // order.
                List<KeyValuePair<int, string>> progresslist = new List<KeyValuePair<int, string>>();

                int byteindex = 0;
                // Bus addresses count devices in sorted order starting at 0, not device numbers.
                // For devices {2,0,4}, the sorted order is 0,2,4 and they get bus addresses 0,1,2.
                byte busAddress = 0;
                int[] deviceNr = project.GetCore.PassiveDevice.UsedDeviceNr;
                int maxConnectors = project.GetCore.ActiveConnector.CountDeviceActiveConnectors;
                int anzDone = 1;
                // Sorting fixes the visit order that the generated stream is expected to follow.
                Array.Sort(deviceNr);
                foreach (int deviceNrItem in deviceNr)
                {
                    // Every device is framed by a start command (29) and an end command (30), each
                    // followed by its bus address. A device with no sinks therefore produces just
                    // 29, bus, 30, bus.
                    Assert.AreEqual(29, bindata[byteindex], "Befehl für Gerätestart nicht gefunden");
                    byteindex++;
                    Assert.AreEqual(busAddress, bindata[byteindex], "Falsche Busadresse bei Gerätestart");
                    byteindex++;
                    // Ports and connectors are walked in list order, which must match the order in
                    // which the generator emitted them.
                    List<iActivePort> activeports = project.GetCore.ActivePort.ByDeviceNumber(deviceNrItem);

                    foreach (iActivePort activeport in activeports)
                    {
                        List<iActiveConnector> conns = activeport.ActiveConnectors;
                        foreach (iActiveConnector conn in conns)
                        {
                            //get base object
                            iBaseConnector myBaseObject = project.GetCore.BaseObject.ById(conn.Id) as iBaseConnector;
                            // Connectors whose base object is missing, is not an iBaseConnector,
                            // or is a source emit no bytes here, but still get a progress entry
                            // below.
                            if (myBaseObject != null && myBaseObject.DataDirection == BaseConnectorDataDirection.Senke)
                            {
                                // The connector's net selects a resource item whose Mapping
                                // becomes the two-byte target at the end of the command.
                                int myNetMapping = project.GetCore.Resources.ByIndex(conn.Net).Mapping;
                                uint address = myBaseObject.Address;
                                uint iomask = myBaseObject.IO_Mask;
                                // A non-zero IO_Mask selects the bit command (1), which carries an
                                // extra mask byte; a zero mask selects command 7 without one. For
                                // example, a sink with address 1 and mask 4 on the first device
                                // yields 1, 0, 1, 4, then two mapping bytes.
                                if (iomask > 0)
                                {
                                    Assert.AreEqual(1, bindata[byteindex], "Falscher Befehl für bool Operation bei ActiveConnector " + conn.Id);
                                    byteindex++;
                                }
                                else
                                {
                                    Assert.AreEqual(7, bindata[byteindex], "Falscher Befehl für decimal Operation bei ActiveConnector " + conn.Id);
                                    byteindex++;
                                }
                                Assert.AreEqual(busAddress, bindata[byteindex], "Es wurde die falsche Bus-Address geschrieben bei ActiveActiveConnector " + conn.Id);
                                byteindex++;
                                // The device memory address is compared as a single byte, so the
                                // generator is expected to write only one byte for it.
                                Assert.AreEqual(address, bindata[byteindex], "Es wurde die falsche Adresse im Gerätespeicher angesprochen bei ActiveActiveConnector " + conn.Id);
                                byteindex++;
                                if (iomask > 0)
                                {
                                    Assert.AreEqual(iomask, bindata[byteindex], "Es wurde die falsche Maske für die Bitaddressierung geschrieben bei ActiveActiveConnector " + conn.Id);
                                    byteindex++;
                                }
                                // The mapping is cut to 16 bits and split in the platform's byte
                                // order; on a little-endian system, mapping 300 gives 44 then 1.
                                foreach (byte value in BitConverter.GetBytes((UInt16)myNetMapping))
                                {
                                    Assert.AreEqual(value, bindata[byteindex], "Es wurde der falsche Zielspeicher geschrieben bei ActiveActiveConnector " + conn.Id);
                                    byteindex++;
                                }
                            }
                            // An entry is recorded for every connector, processed or skipped, with
                            // anzDone starting at 1 so the first entry counts the connector just
                            // visited.
                            int percent = (int)((float)anzDone / (float)maxConnectors) * 100;
                            progresslist.Add(new KeyValuePair<int, string>(percent, conn.Id));
                            anzDone++;
                        }
                    }

                    Assert.AreEqual(30, bindata[byteindex], "Falscher Befehl für Geräte Ende");
                    byteindex++;
                    Assert.AreEqual(busAddress, bindata[byteindex], "Falsche Busadresse bei Geräteende");
                    // The bus address advances only after the end command has been checked, so
                    // start and end of one device share the same address.
                    busAddress++;
                    byteindex++;
                }
                return progresslist;
            }

            /// <summary>
            /// überprüft ob der erzeugte Binärcode am Ausgangsport korrekt ist
            /// </summary>
            /// <param name="project"></param>
            /// <param name="bindata"></param>
            /// <returns></returns>
            public List<KeyValuePair<int, string>> verifyBindataOutput(IProjectCore project, List<byte> bindata)
            {
                // Rebuilds the expected output stream. It follows the same walk as
                // verifyBindataInput but handles sources, and writes no start or end command per
                // device.
                List<KeyValuePair<int, string>> progresslist = new List<KeyValuePair<int, string>>();

                int byteindex = 0;
                // Still counts devices in sorted order, so a device with no sources consumes a bus
                // address without emitting any bytes.
                byte busAddress = 0;
                int[] deviceNr = project.GetCore.PassiveDevice.UsedDeviceNr;
                int maxConnectors = project.GetCore.ActiveConnector.CountDeviceActiveConnectors;
                int anzDone = 1;
                // Sorting gives the same device order and bus addresses as the input side.
                Array.Sort(deviceNr);
                foreach (int deviceNrItem in deviceNr)
                {
                    List<iActivePort> activeports = project.GetCore.ActivePort.ByDeviceNumber(deviceNrItem);

                    foreach (iActivePort activeport in activeports)
                    {
                        List<iActiveConnector> conns = activeport.ActiveConnectors;
                        foreach (iActiveConnector conn in conns)
                        {
                            //get base object
                            iBaseConnector myBaseObject = project.GetCore.BaseObject.ById(conn.Id) as iBaseConnector;
                            // Only sources produce output bytes; sinks, and objects that are not
                            // base connectors, are skipped but still counted for progress.
                            if (myBaseObject != null && myBaseObject.DataDirection == BaseConnectorDataDirection.Quelle)
                            {
                                int myNetMapping = project.GetCore.Resources.ByIndex(conn.Net).Mapping;
                                uint address = myBaseObject.Address;
                                uint iomask = myBaseObject.IO_Mask;
                                // The output commands differ from the input ones: 10 for bit
                                // access with a mask, and for whole values 19 when ProcessType is
                                // Normal, otherwise 18.
                                if (iomask > 0)
                                {
                                    Assert.AreEqual(10, bindata[byteindex], "Falscher Befehl für bool Operation bei ActiveConnector " + conn.Id);
                                    byteindex++;
                                }
                                else
                                {
                                    if (myBaseObject.ProcessType == BaseConnectorProcessType.Normal)
                                    {
                                        Assert.AreEqual(19, bindata[byteindex], "Falscher Befehl für decimal Operation bei ActiveConnector " + conn.Id);
                                    }
                                    else
                                    {
                                        Assert.AreEqual(18, bindata[byteindex], "Falscher Befehl für decimal Operation bei ActiveConnector " + conn.Id);
                                    }
                                    byteindex++;
                                }
                                // After the command byte, the layout matches the input side: bus
                                // address, one address byte, the optional mask byte, then two
                                // mapping bytes.
                                Assert.AreEqual(busAddress, bindata[byteindex], "Es wurde die falsche Bus-Address geschrieben bei ActiveActiveConnector " + conn.Id);
                                byteindex++;
                                Assert.AreEqual(address, bindata[byteindex], "Es wurde die falsche Adresse im Gerätespeicher angesprochen bei ActiveActiveConnector " + conn.Index);
                                byteindex++;
                                if (iomask > 0)
                                {
                                    Assert.AreEqual(iomask, bindata[byteindex], "Es wurde die falsche Maske für die Bitaddressierung geschrieben bei ActiveActiveConnector " + conn.Id);
                                    byteindex++;
                                }
                                // The same 16-bit truncation and platform byte order apply as on
                                // the input side.
                                foreach (byte value in BitConverter.GetBytes((UInt16)myNetMapping))
                                {
                                    Assert.AreEqual(value, bindata[byteindex], "Es wurde der falsche Zielspeicher geschrieben bei ActiveActiveConnector " + conn.Id);
                                    byteindex++;
                                }
                            }
                            // Progress entries follow the same rule as the input side, so the
                            // progress list does not depend on connector direction.
                            int percent = (int)((float)anzDone / (float)maxConnectors) * 100;
                            progresslist.Add(new KeyValuePair<int, string>(percent, conn.Id));
                            anzDone++;
                        }
                    }
                    // Without an end command on the output side, the bus address is advanced
                    // directly after each device's connectors.
                    busAddress++;
                }
                return progresslist;
            }

        }
       #endregion
    }
}
