/*
 * NUnit tests for Generate_AppModuleCalls.checkMinimalConnectionPresent and checkConnectors that
 * swap the real project for hand-written stubs. Each test fills the lists that the stubbed
 * ActiveConnector lookup serves, calls the static method once with a fresh BuildErrorList, and
 * then checks two things. First, that OfActivePort was requested exactly once, with the very
 * ActivePortStub the test passed in. Second, via Test_determine.compareBuildErrorList, that the
 * produced errors match a list built by hand. The minimal-connection tests vary a boolean flag and
 * a count on four connectors; the checkConnectors test builds connector pairs in a module port,
 * with net sources of different hardware types. ProjectStub exposes only GetCore; its other
 * members throw.
 */
using System;
using NUnit.Framework;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.CyraBex.Builder
{
    /// <summary/>
    public partial class Generate_AppModuleCalls
    {
        /// <summary/>
        private partial class Test_checkConnectors
        {
            /// <summary/>
            [Test]
            public void Test_checkMinimalConnectionPresent_OK_noInputs()
            {
                // Dokumentation Test_checkMinimalConnectionPresent()
                //
                // Zugesichert:
                // [Testannahmen]
                // - Project.GetCore.ActiveConnector.OfActivePort() unterstuetzt liefert wie gefordert einen sortierten Iterator wenn der Parameter Port exitiert,
                //   andernfalls eine leere Liste
                // - Cyvofen.FMSC.MergeVerification.Core.Helper.BaseConnector.OfCommunicationType() arbeitet wie getestet
                //   andernfalls eine leere Liste
                // [Testfaelle]
                // 1. Konfiguration 1/2 kein Output verbunden
                // 2. Konfiguration 1/2 Output verbunden
                // 1. Konfiguration 1/2 kein Input verbunden
                // 2. Konfiguration 1/2 Input verbunden
                // 1. Konfiguration 2/2 kein Output verbunden  1. Konfiguration 2/2 Output verbunden
                // 1. Konfiguration 2/2 kein Input verbunden   1. Konfiguration 2/2 Input verbunden
                // [Ueberpruefung]
                // - Uebergebene Parameter nicht verändert
                // - Keine Buildfehlermeldungen
                // - Project.GetCore.ActiveConnector.OfActivePort() mit Parameter ActivePort aufgerufen
                const int v1_0_Inputs = 5;
                // With v1_0_Inputs at 5 and v1_1_Inputs at 1, both connectors of this case get a
                // non-negative count and the flag true, and no flag-false connector is added at
                // all; this is the configuration the test treats as error-free.
                const int v1_1_Inputs = 1;

                // ProjectStub returns its GetStub field from GetCore, so the lists filled below
                // are exactly what the method under test sees when it goes through the project.
                ProjectStub project = new ProjectStub();
                // expected stays empty in this test, so any entry that
                // checkMinimalConnectionPresent adds to actual makes the final comparison fail.
                BuildErrorList expected = new BuildErrorList();
                BuildErrorList actual = new BuildErrorList();
                // activePort keeps its default Id, Index and TableName here because no error is
                // expected; the assertions check only its identity, by reference.
                ActivePortStub activePort = new ActivePortStub();
                // The variable is reassigned for each connector; reassigning it leaves the entry
                // already added to the list unchanged.
                ActiveConnectorStub activeConnector;

                // v1_0 | v1_1
                activeConnector = new ActiveConnectorStub(true, v1_0_Inputs, 3, "ActiveConnectors");
                // First connector: flag true, count v1_0_Inputs (5), third argument 3, table name
                // ActiveConnectors.
                project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(activeConnector);
                // Second connector: flag true again, count v1_1_Inputs (1), third argument 4, same
                // table name.
                activeConnector = new ActiveConnectorStub(true, v1_1_Inputs, 4, "ActiveConnectors");
                project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(activeConnector);

                // The third argument is the output list: the method writes its findings into
                // actual and returns nothing that the test reads.
                Generate_AppModuleCalls.checkMinimalConnectionPresent(project, activePort, actual);

                // OfActivePort_RequestedPort records every port passed to the stubbed
                // OfActivePort. A count of 1 means the method looked up the port's connectors
                // once: not zero times and not repeatedly.
                Assert.AreEqual(1, project.GetStub.ActiveConnectorMock.OfActivePort_RequestedPort.Count, "Falsche Anzahl von Anfragen an Project.GetCore.ActiveConnector.OfActivePort");
                // AreSame compares references, so the method has to forward the exact activePort
                // instance it received, not an equal copy.
                Assert.AreSame(activePort, project.GetStub.ActiveConnectorMock.OfActivePort_RequestedPort[0], "Falscher ActivePort an Project.GetCore.ActiveConnector.OfActivePort angefragt");

                // With expected empty, this passes only if checkMinimalConnectionPresent reported
                // nothing for two flag-true connectors with counts 5 and 1.
                Test_determine.compareBuildErrorList(expected, actual);
            }

            /// <summary/>
            [Test]
            public void Test_checkMinimalConnectionPresent_openOutputs()
            {
                // Dokumentation Test_checkMinimalConnectionPresent()
                //
                // Zugesichert:
                // [Testannahmen]
                // - Project.GetCore.ActiveConnector.OfActivePort() unterstuetzt liefert wie gefordert einen sortierten Iterator wenn der Parameter Port exitiert,
                //   andernfalls eine leere Liste
                // - Cyvofen.FMSC.MergeVerification.Core.Helper.BaseConnector.OfCommunicationType() arbeitet wie getestet
                //   andernfalls eine leere Liste
                // [Testfaelle]
                // - Konfiguration 1/2 kein Output verbunden
                // - Konfiguration 1/2 Output verbunden
                // - Konfiguration 1/2 kein Input verbunden
                // - Konfiguration 1/2 Input verbunden
                // - Konfiguration 2/2 kein Output verbunden  - Konfiguration 2/2 Output verbunden
                // - Konfiguration 2/2 kein Input verbunden   - Konfiguration 2/2 Input verbunden
                // [Ueberpruefung]
                // - Uebergebene Parameter nicht verändert
                // - Buildfehlermeldung fuer nicht verbundene Outputs
                // - Project.GetCore.ActiveConnector.OfActivePort() mit Parameter ActivePort aufgerufen
                const int v3_0_Inputs = 3;
                // This configuration gives the flag-false pair the counts 3 and -1 and the
                // flag-true pair -1 and -1. For it the test expects only the OutputsNotConnected
                // error.
                const int v3_1_Inputs = -1;
                // Both flag-true connectors carry -1, the value that is also used wherever the
                // other tests expect an error.
                const int v2_0_Inputs = -1;
                const int v2_1_Inputs = -1;

                // A fresh ProjectStub per test, so the request counter and the connector lists
                // start empty and earlier tests cannot influence the counts asserted below.
                ProjectStub project = new ProjectStub();
                // expected receives exactly one BuildError below, while actual starts empty and is
                // filled only by the call under test.
                BuildErrorList expected = new BuildErrorList();
                BuildErrorList actual = new BuildErrorList();

                ActivePortStub activePort = new ActivePortStub();
                // Id, Index and TableName get distinct values because the expected error is built
                // from them. The comparison can then tell whether the produced error really
                // carries this port's fields.
                activePort.Id = "Cyvofen_Id_Test_4ActivePort548";
                activePort.Index = 2;
                activePort.TableName = "ActivePortTableff";

                // Reused for all four connectors; each instance is added to the list before the
                // variable is reassigned.
                ActiveConnectorStub activeConnector;

                // The four connectors are added in this order: two with flag false (third
                // arguments 1 and 2), then two with flag true (3 and 4).
                activeConnector = new ActiveConnectorStub(false, v3_0_Inputs, 1, "ActiveConnectors");
                project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(activeConnector);
                // The second flag-false connector takes v3_1_Inputs, -1.
                activeConnector = new ActiveConnectorStub(false, v3_1_Inputs, 2, "ActiveConnectors");
                project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(activeConnector);
                // The flag-true connectors both take -1 here (v2_0_Inputs and v2_1_Inputs).
                activeConnector = new ActiveConnectorStub(true, v2_0_Inputs, 3, "ActiveConnectors");
                project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(activeConnector);
                activeConnector = new ActiveConnectorStub(true, v2_1_Inputs, 4, "ActiveConnectors");
                project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(activeConnector);

                // The expected error refers to the port, not to a connector. Id, TableName and
                // Index come from activePort, paired with the key
                // Build_Error_checkMinimalConnectionPresent_OutputsNotConnected; the project is
                // passed as the last argument.
                expected.Add(new BuildError(activePort.Id,
                                            Generate_AppModuleCalls.Build_Error_checkMinimalConnectionPresent_OutputsNotConnected,
                                            activePort.TableName,
                                            activePort.Index,
                                            project));

                // Same call shape as in the other minimal-connection tests; only the list contents
                // and the port fields differ.
                Generate_AppModuleCalls.checkMinimalConnectionPresent(project, activePort, actual);

                // Again exactly one OfActivePort request is required, even though an error is
                // produced here.
                Assert.AreEqual(1, project.GetStub.ActiveConnectorMock.OfActivePort_RequestedPort.Count, "Falsche Anzahl von Anfragen an Project.GetCore.ActiveConnector.OfActivePort");
                // Reference check on the forwarded port, as in the error-free case.
                Assert.AreSame(activePort, project.GetStub.ActiveConnectorMock.OfActivePort_RequestedPort[0], "Falscher ActivePort an Project.GetCore.ActiveConnector.OfActivePort angefragt");

                // Passes only if actual holds this single OutputsNotConnected error built from the
                // port fields set above.
                Test_determine.compareBuildErrorList(expected, actual);
            }

            /// <summary/>
            [Test]
            public void Test_checkMinimalConnectionPresent_openInputs()
            {
                // Dokumentation Test_checkMinimalConnectionPresent()
                //
                // Zugesichert:
                // [Testannahmen]
                // - Project.GetCore.ActiveConnector.OfActivePort() unterstuetzt liefert wie gefordert einen sortierten Iterator wenn der Parameter Port exitiert,
                //   andernfalls eine leere Liste
                // - Cyvofen.FMSC.MergeVerification.Core.Helper.BaseConnector.OfCommunicationType() arbeitet wie getestet
                //   andernfalls eine leere Liste
                // [Testfaelle]
                // - Konfiguration 1/2 kein Output verbunden
                // - Konfiguration 1/2 Output verbunden
                // - Konfiguration 1/2 kein Input verbunden
                // - Konfiguration 1/2 Input verbunden
                // - Konfiguration 2/2 kein Output verbunden  - Konfiguration 2/2 Output verbunden
                // - Konfiguration 2/2 kein Input verbunden   - Konfiguration 2/2 Input verbunden
                // [Ueberpruefung]
                // - Uebergebene Parameter nicht verändert
                // - Buildfehlermeldung fuer nicht verbundene Inputs
                // - Project.GetCore.ActiveConnector.OfActivePort() mit Parameter ActivePort aufgerufen
                const int v3_0_Inputs = -1;
                // Mirror of the previous case: the flag-false pair is -1 and -1 and the flag-true
                // pair is 5 and -1, and the expected error switches to InputsNotConnected.
                const int v3_1_Inputs = -1;
                // 5 is the only non-negative count in this configuration, and it sits on a
                // flag-true connector.
                const int v2_0_Inputs = 5;
                const int v2_1_Inputs = -1;

                // A new project stub, so the request count asserted below covers only this test's
                // call.
                ProjectStub project = new ProjectStub();
                BuildErrorList expected = new BuildErrorList();
                BuildErrorList actual = new BuildErrorList();

                ActivePortStub activePort = new ActivePortStub();
                // Port values differ from every other test, so an error carrying another test's
                // data could not compare equal.
                activePort.Id = "Cyvofen_Id_Test_ActivePort0815";
                activePort.Index = 51;
                activePort.TableName = "ActivePortTablef";

                // Reused per connector, as in the other tests.
                ActiveConnectorStub activeConnector;

                // Same four-connector layout as the output test: flags false, false, true, true
                // with third arguments 1 to 4. Only the counts differ.
                activeConnector = new ActiveConnectorStub(false, v3_0_Inputs, 1, "ActiveConnectors");
                project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(activeConnector);
                activeConnector = new ActiveConnectorStub(false, v3_1_Inputs, 2, "ActiveConnectors");
                project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(activeConnector);
                // The flag-true connector with count 5 (v2_0_Inputs).
                activeConnector = new ActiveConnectorStub(true, v2_0_Inputs, 3, "ActiveConnectors");
                project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(activeConnector);
                activeConnector = new ActiveConnectorStub(true, v2_1_Inputs, 4, "ActiveConnectors");
                project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(activeConnector);

                // One expected entry keyed
                // Build_Error_checkMinimalConnectionPresent_InputsNotConnected, built from this
                // port's Id, TableName and Index.
                expected.Add(new BuildError(activePort.Id,
                                            Generate_AppModuleCalls.Build_Error_checkMinimalConnectionPresent_InputsNotConnected,
                                            activePort.TableName,
                                            activePort.Index,
                                            project));

                // The method fills actual; the stub lists are read through project.GetCore.
                Generate_AppModuleCalls.checkMinimalConnectionPresent(project, activePort, actual);

                // One OfActivePort request is expected here as well.
                Assert.AreEqual(1, project.GetStub.ActiveConnectorMock.OfActivePort_RequestedPort.Count, "Falsche Anzahl von Anfragen an Project.GetCore.ActiveConnector.OfActivePort");
                // The recorded port must be the same instance as activePort.
                Assert.AreSame(activePort, project.GetStub.ActiveConnectorMock.OfActivePort_RequestedPort[0], "Falscher ActivePort an Project.GetCore.ActiveConnector.OfActivePort angefragt");

                // Passes only if the sole produced error is InputsNotConnected for this port.
                Test_determine.compareBuildErrorList(expected, actual);
            }

            /// <summary/>
            [Test]
            public void Test_checkMinimalConnectionPresent_openInputsAndOutputs()
            {
                // Dokumentation Test_checkMinimalConnectionPresent()
                //
                // Zugesichert:
                // [Testannahmen]
                // - Project.GetCore.ActiveConnector.OfActivePort() unterstuetzt liefert wie gefordert einen sortierten Iterator wenn der Parameter Port exitiert,
                //   andernfalls eine leere Liste
                // - Cyvofen.FMSC.MergeVerification.Core.Helper.BaseConnector.OfCommunicationType() arbeitet wie getestet
                //   andernfalls eine leere Liste
                // [Testfaelle]
                // - Konfiguration 1/2 kein Output verbunden
                // - Konfiguration 1/2 Output verbunden
                // - Konfiguration 1/2 kein Input verbunden
                // - Konfiguration 1/2 Input verbunden
                // - Konfiguration 2/2 kein Output verbunden  - Konfiguration 2/2 Output verbunden
                // - Konfiguration 2/2 kein Input verbunden   - Konfiguration 2/2 Input verbunden
                // [Ueberpruefung]
                // - Uebergebene Parameter nicht verändert
                // - Buildfehlermeldungen fuer nicht verbundene Inputs und Outputs
                // - Project.GetCore.ActiveConnector.OfActivePort() mit Parameter ActivePort aufgerufen
                const int v3_0_Inputs = -1;
                // Every count is -1 here, in both the flag-false and the flag-true pair. The test
                // expects both errors for this configuration.
                const int v3_1_Inputs = -1;
                const int v2_0_Inputs = -1;
                const int v2_1_Inputs = -1;

                // Fresh stub, so the single recorded request asserted below comes from this call
                // alone.
                ProjectStub project = new ProjectStub();
                BuildErrorList expected = new BuildErrorList();
                BuildErrorList actual = new BuildErrorList();

                ActivePortStub activePort = new ActivePortStub();
                // Distinct port data again, used by both expected errors.
                activePort.Id = "Cyvofen_Id_Test_ActivePort548";
                activePort.Index = 58;
                activePort.TableName = "ActivePortTablePff";

                ActiveConnectorStub activeConnector;

                // The same layout of flags false, false, true, true, now with every count -1.
                activeConnector = new ActiveConnectorStub(false, v3_0_Inputs, 1, "ActiveConnectors");
                project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(activeConnector);
                activeConnector = new ActiveConnectorStub(false, v3_1_Inputs, 2, "ActiveConnectors");
                project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(activeConnector);
                activeConnector = new ActiveConnectorStub(true, v2_0_Inputs, 3, "ActiveConnectors");
                project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(activeConnector);
                activeConnector = new ActiveConnectorStub(true, v2_1_Inputs, 4, "ActiveConnectors");
                project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(activeConnector);

                // First expected entry: InputsNotConnected for the port.
                expected.Add(new BuildError(activePort.Id,
                                            Generate_AppModuleCalls.Build_Error_checkMinimalConnectionPresent_InputsNotConnected,
                                            activePort.TableName,
                                            activePort.Index,
                                            project));
                // Second expected entry: OutputsNotConnected for the same port. The two are listed
                // with inputs before outputs.
                expected.Add(new BuildError(activePort.Id,
                                            Generate_AppModuleCalls.Build_Error_checkMinimalConnectionPresent_OutputsNotConnected,
                                            activePort.TableName,
                                            activePort.Index,
                                            project));

                // One call has to produce both errors.
                Generate_AppModuleCalls.checkMinimalConnectionPresent(project, activePort, actual);

                // Producing two errors still requires a single OfActivePort request, not one per
                // check.
                Assert.AreEqual(1, project.GetStub.ActiveConnectorMock.OfActivePort_RequestedPort.Count, "Falsche Anzahl von Anfragen an Project.GetCore.ActiveConnector.OfActivePort");
                // Reference check on the forwarded port.
                Assert.AreSame(activePort, project.GetStub.ActiveConnectorMock.OfActivePort_RequestedPort[0], "Falscher ActivePort an Project.GetCore.ActiveConnector.OfActivePort angefragt");

                // Compares the two-entry expected list with what the method reported.
                Test_determine.compareBuildErrorList(expected, actual);
            }

            /// <summary/>
            [Test]
            public void Test_checkConnectors_OK()
            {
                // Dokumentation Test_checkconnectors()
                //
                // Zugesichert:
                // [Testannahmen]
                // - Project.GetCore.ActiveConnector.OfActivePort() unterstuezt liefert wie gefordert einen sortierten Iterator wenn der Parameter Port exitiert,
                //   andernfalls eine leere Liste
                // - aModule.Ports[Port].DataTable.Connectors arbeitet wie gefordert
                // - Project.GetCore.ActiveConnector.NetDiffModule() liefert wie gefordert einen sortierten Iterator wenn der Parameter Port&netConnections exitiert,
                //   andernfalls eine leere Liste
                // - Cyvofen.FMSC.MergeVerification.Core.Helper.BaseConnector.OfCommunicationType() arbeitet wie getestet
                // [LocalVars]
                // - localhardwarekind (Send, Receive,...)
                // - saveConnector (Backup?)
                // - corresponding_item (Source?)
                // - netDiffModules.Count
                // - Cyvofen.FMSC.MergeVerification.Core.Helper.CommunicationType
                // - RemoteHardwareKind
                // - Project.GetCore.ActiveConnector.OfActivePort() mit sortierten Ergebnislisten
                // [TestFaelle]
                // - mindestens ein whileNetModules/doWhileFindConnector           Schleifendurchlauf
                // - ein Vergleichsfall unterstützte Zuweisung search / found      discard
                // - ein Vergleichsfall unterstützte Zuweisung search / discard    found
                // - keine Connectoren in der Port-Zeile                           discard
                // - Iteriere einmal mehr über Schnittstellen als gefunden werden  AND sich die interfaces auf das selbe Netz beziehen
                // - Iteriere einmal mehr über Schnittstellen als gefunden werden  AND sich die interfaces auf unterschiedliche Netze beziehen
                // - Paarvergleich ConnectorA Connector B                          fehlt B
                // - Paarvergleich ConnectorA Connector B                          fehlt A
                // - Paarvergleich ConnectorA Connector B                          fehlt B AND fehlt A
                // - Paarvergleich ConnectorA Connector B                          ConnectorLine.ConnectorB == ""
                // - Paarvergleich ConnectorA Connector B                          synqLine == ""
                // [Ueberpruefung]
                // - uebergebene Daten nicht veraendert
                // - Projekt.GetCore.ActiveConnector.OfActivePort() mit ActivePort aufgerufen
                // - Erwartetes BuildError erzeugt und Connectors nicht verbunden
                // - Passende Fehlermeldung(en) fuer fehlende Verbindungen
                // ACHTUNG: Die Listen in einem Test können nicht nur in dieser Funktion (checkconnectors) verändert wurden sein. Sondern auf welche der Tests diese Funktion getestet hat.

                ProjectStub project = new ProjectStub();
                // moduleBase supplies the module's ports. Only PortsStubList[0] is used, and
                // nothing here adds a port, so the stub has to provide that entry already.
                BaseAppModuleStub moduleBase = new BaseAppModuleStub();
                // Filled only by checkConnectors.
                BuildErrorList buildErrorsActual = new BuildErrorList();
                // Grows while the pairs are set up: one entry for each pair that the test expects
                // to fail.
                BuildErrorList buildErrorsExpected = new BuildErrorList();
                // activePort gets no field values; it is only compared by reference with the port
                // recorded by the OfActivePort stub.
                ActivePortStub activePort = new ActivePortStub();
                ActiveConnectorStub exampleActiveConnector;
                // connectorName1 and connectorName2 are reused for every pair. Each pair is
                // written into the port twice, once as (1,2) and once as (2,1).
                string connectorName1 = "";
                string connectorName2 = "";

                // Daten zum Testen der Funktion erstellen (Zugesicherte Annahmen + Testannahmen)
                // Verbindung a1 <-> a2
                connectorName1 = "Pelvorix_AppModule1-Port-Connector1";
                // First pair, Connector1 and Connector2. Their net sources below are A_HARDWARE
                // and B_HARDWARE, and no error is expected for this pair.
                connectorName2 = "Pelvorix_AppModule1-Port-Connector2";
                // This row lists Connector1 with Connector2 as the second BaseConnectorStub
                // argument.
                moduleBase.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(connectorName1,connectorName2));
                // Active connector for Connector1: second argument 3, NO_HARDWARE, fourth argument
                // 1, table ActiveConnectors.
                exampleActiveConnector = new ActiveConnectorStub(connectorName1,3,
                                                                Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                                                                1,
                                                                "ActiveConnectors");
                // Every active connector of this test goes into the same list that the
                // OfActivePort stub serves.
                project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(exampleActiveConnector);
                // The net source is built with exampleActiveConnector.Net, which ties it to
                // Connector1's active connector; it carries A_HARDWARE.
                project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(
                    new ActiveConnectorStub(
                        "Cyvofen_Id_SC1",
                        exampleActiveConnector.Net,
                        Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE,
                        2,
                        "ActiveConnectors"
                    )
                );
                // Reverse row: Connector2 with Connector1 as its counterpart.
                moduleBase.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(connectorName2, connectorName1));
                // Active connector for Connector2, second argument 8, fourth argument 3.
                exampleActiveConnector = new ActiveConnectorStub(connectorName2,
                                                                 8,
                                                                 Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                                                                 3,
                                                                 "ActiveConnectors");
                project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(exampleActiveConnector);
                // Net source for Connector2 with B_HARDWARE, so this pair has one A and one B
                // source.
                project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(
                    new ActiveConnectorStub(
                        "Cyvofen_Id_Source2",
                        exampleActiveConnector.Net,
                        Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.B_HARDWARE,
                        4,
                        "ActiveConnectors"
                    )
                );

                // Verbindung a3 <-> a4
                connectorName1 = "Pelvorix_AppModule1-Port-Connector7";
                // Second pair, Connector7 and Connector8, with sources B_HARDWARE then A_HARDWARE.
                // This is the reverse order of the first pair, and again no error is expected.
                connectorName2 = "Pelvorix_AppModule1-Port-Connector8";
                moduleBase.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(connectorName1, connectorName2));
                // Connector7's active connector, second argument 2, fourth argument 13.
                exampleActiveConnector = new ActiveConnectorStub(connectorName1,
                                                                 2,
                                                                 Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                                                                 13,
                                                                 "ActiveConnectors");
                project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(exampleActiveConnector);
                // B_HARDWARE source for Connector7.
                project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(
                    new ActiveConnectorStub(
                        "Cyvofen_Id_SC2",
                        exampleActiveConnector.Net,
                        Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.B_HARDWARE,
                        14,
                        "ActiveConnectors"
                    )
                );
                moduleBase.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(connectorName2, connectorName1));
                // Connector8's active connector, second argument 7, fourth argument 15.
                exampleActiveConnector = new ActiveConnectorStub(connectorName2,
                                                                 7,
                                                                 Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                                                                 15,
                                                                 "ActiveConnectors");
                project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(exampleActiveConnector);
                // A_HARDWARE source for Connector8, completing the mixed pair.
                project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(
                    new ActiveConnectorStub(
                        "Cyvofen_Id_Source3",
                        exampleActiveConnector.Net,
                        Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE,
                        16,
                        "ActiveConnectors"
                    )
                );

                // a5 anot unconnected
                connectorName1 = "Pelvorix_AppModule1-Port-Connector3";
                // Connector3 and Connector4, whose sources are both A_HARDWARE. The test expects
                // an error for this pair.
                connectorName2 = "Pelvorix_AppModule1-Port-Connector4";
                moduleBase.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(connectorName1, connectorName2));
                // Connector3's active connector, second argument 1, fourth argument 5.
                exampleActiveConnector = new ActiveConnectorStub(connectorName1,
                                                                 1,
                                                                 Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                                                                 5,
                                                                 "ActiveConnectors");
                project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(exampleActiveConnector);
                // A_HARDWARE source for Connector3.
                project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(
                    new ActiveConnectorStub(
                        "Cyvofen_Id_aASource",
                        exampleActiveConnector.Net,
                        Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE,
                        6,
                        "ActiveConnectors"
                    )
                );
                moduleBase.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(connectorName2, connectorName1));
                // Connector4's active connector, second argument 6, fourth argument 7.
                exampleActiveConnector = new ActiveConnectorStub(connectorName2,
                                                                 6,
                                                                 Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                                                                 7,
                                                                 "ActiveConnectors");
                project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(exampleActiveConnector);
                // A second A_HARDWARE source, so both sources of this pair have the same type.
                project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(
                    new ActiveConnectorStub(
                        "Cyvofen_Id_anotherASource",
                        exampleActiveConnector.Net,
                        Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE,
                        8,
                        "ActiveConnectors"
                    )
                );
                // Built from exampleActiveConnector as it stands after its last reassignment,
                // which is Connector4's stub. The error is therefore expected on the second
                // connector of the pair, using that stub's Id, TableName and Index.
                buildErrorsExpected.Add(new BuildError(
                    exampleActiveConnector.Id,
                    Generate_AppModuleCalls.Build_Error_checkConnectors_PairABConnectionMissing,
                    exampleActiveConnector.TableName,
                    exampleActiveConnector.Index,
                    project
                ));

                // Verbindung a6 <-> a7
                connectorName1 = "Pelvorix_AppModule1-Port-Connector5";
                // Connector5 and Connector6, with both sources B_HARDWARE: the same-type case for
                // B, again expecting an error.
                connectorName2 = "Pelvorix_AppModule1-Port-Connector6";
                moduleBase.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(connectorName1, connectorName2));
                // Connector5's active connector, second argument 4, fourth argument 9.
                exampleActiveConnector = new ActiveConnectorStub(connectorName1,
                                                                 4,
                                                                 Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                                                                 9,
                                                                 "ActiveConnectors");
                project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(exampleActiveConnector);
                project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(
                    new ActiveConnectorStub(
                        "Cyvofen_Id_S1",
                        exampleActiveConnector.Net,
                        Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.B_HARDWARE,
                        10,
                        "ActiveConnectors"
                    )
                );
                moduleBase.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(connectorName2, connectorName1));
                // Connector6's active connector, second argument 9, fourth argument 11.
                exampleActiveConnector = new ActiveConnectorStub(connectorName2,
                                                                 9,
                                                                 Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                                                                 11,
                                                                 "ActiveConnectors");
                project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(exampleActiveConnector);
                // This source uses the table name AC instead of ActiveConnectors. The expected
                // error still takes its table name from exampleActiveConnector, not from the
                // source.
                project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(
                    new ActiveConnectorStub(
                        "Cyvofen_Id_S2",
                        exampleActiveConnector.Net,
                        Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.B_HARDWARE,
                        12,
                        "AC"
                    )
                );
                // Expected on Connector6's stub, the last one assigned before this line.
                buildErrorsExpected.Add(new BuildError(
                    exampleActiveConnector.Id,
                    Generate_AppModuleCalls.Build_Error_checkConnectors_PairABConnectionMissing,
                    exampleActiveConnector.TableName,
                    exampleActiveConnector.Index,
                    project
                ));

                // Verbindung a9 <-> a(-)
                connectorName1 = "Pelvorix_AppModule1-Port-Connector9";
                // Connector9 and Connector10, with sources B_HARDWARE and NO_HARDWARE.
                connectorName2 = "Pelvorix_AppModule1-Port-Connector10";
                moduleBase.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(connectorName1, connectorName2));
                // Connector9's active connector, second argument 5, fourth argument 17.
                exampleActiveConnector = new ActiveConnectorStub(connectorName1,
                                                                 5,
                                                                 Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                                                                 17,
                                                                 "ActiveConnectors");
                project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(exampleActiveConnector);
                project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(
                    new ActiveConnectorStub(
                        "Cyvofen_Id_S3",
                        exampleActiveConnector.Net,
                        Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.B_HARDWARE,
                        18,
                        "ActiveConnectors"
                    )
                );
                moduleBase.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(connectorName2, connectorName1));
                // Connector10's active connector, second argument 10, fourth argument 19.
                exampleActiveConnector = new ActiveConnectorStub(connectorName2,
                                                                 10,
                                                                 Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                                                                 19,
                                                                 "ActiveConnectors");
                project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(exampleActiveConnector);
                // This source is NO_HARDWARE, so the pair lacks a second typed source.
                project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(
                    new ActiveConnectorStub(
                        "Cyvofen_Id_S4",
                        exampleActiveConnector.Net,
                        Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                        20,
                        "ActiveConnectors"
                    )
                );
                // Expected on Connector10's stub, whose source is the NO_HARDWARE one.
                buildErrorsExpected.Add(new BuildError(
                    exampleActiveConnector.Id,
                    Generate_AppModuleCalls.Build_Error_checkConnectors_PairABConnectionMissing,
                    exampleActiveConnector.TableName,
                    exampleActiveConnector.Index,
                    project
                ));

                // Verbindung a11 <-> a12
                connectorName1 = "Pelvorix_AppModule1-Port-Connector11";
                // Connector11 and Connector12. Here the first source is NO_HARDWARE and the second
                // is A_HARDWARE.
                connectorName2 = "Pelvorix_AppModule1-Port-Connector12";
                moduleBase.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(connectorName1, connectorName2));
                // Connector11's active connector, second argument 12, fourth argument 21.
                exampleActiveConnector = new ActiveConnectorStub(connectorName1,
                                                                 12,
                                                                 Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                                                                 21,
                                                                 "ActiveConnectors");
                project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(exampleActiveConnector);
                // NO_HARDWARE source for Connector11.
                project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(
                    new ActiveConnectorStub(
                        "Cyvofen_Id_S5",
                        exampleActiveConnector.Net,
                        Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                        22,
                        "ActiveConnectors"
                    )
                );
                // Added before exampleActiveConnector is reassigned, so this error refers to
                // Connector11, the connector with the NO_HARDWARE source, and not to the second of
                // the pair.
                buildErrorsExpected.Add(new BuildError(
                    exampleActiveConnector.Id,
                    Generate_AppModuleCalls.Build_Error_checkConnectors_PairABConnectionMissing,
                    exampleActiveConnector.TableName,
                    exampleActiveConnector.Index,
                    project
                ));
                // The reverse row is added after the expected error. It does not change which stub
                // that error refers to.
                moduleBase.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(connectorName2, connectorName1));

                // Connector12's active connector, second argument 20, fourth argument 23.
                exampleActiveConnector = new ActiveConnectorStub(connectorName2,
                                                                 20,
                                                                 Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                                                                 23,
                                                                 "ActiveConnectors");
                project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(exampleActiveConnector);
                // A_HARDWARE source for Connector12.
                project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(
                    new ActiveConnectorStub(
                        "Cyvofen_Id_S6",
                        exampleActiveConnector.Net,
                        Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE,
                        24,
                        "ActiveConnectors"
                    )
                );

                // Verbindung a13 <-> a(leer)
                connectorName1 = "Pelvorix_AppModule1-Port-Connector13";
                // Connector13 has null as its counterpart, so there is no partner to pair it with.
                // Its source is NO_HARDWARE and no error is expected.
                moduleBase.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(connectorName1, null));
                // Connector13's active connector, second argument 21, fourth argument 25.
                exampleActiveConnector = new ActiveConnectorStub(connectorName1,
                                                                 21,
                                                                 Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                                                                 25,
                                                                 "ActiveConnectors");
                project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(exampleActiveConnector);
                project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(
                                                                 new ActiveConnectorStub(
                                                                     "Cyvofen_Id_S7",
                                                                     exampleActiveConnector.Net,
                                                                     Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                                                                     26,
                                                                     "ActiveConnectors"
                                                                 )
                                                            );

                // Connector14 repeats the null-counterpart case with a NO_HARDWARE source, again
                // without an expected error. For both null-counterpart connectors no reverse row
                // is added.
                connectorName1 = "Pelvorix_AppModule1-Port-Connector14";
                moduleBase.PortsStubList[0].ConnectorsList.Add(new BaseConnectorStub(connectorName1, null));
                // Connector14's active connector, second argument 22, fourth argument 27.
                exampleActiveConnector = new ActiveConnectorStub(connectorName1,
                                                                 22,
                                                                 Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                                                                 27,
                                                                 "ActiveConnectors");
                project.GetStub.ActiveConnectorMock.OfActivePortStubList.Add(exampleActiveConnector);
                // NO_HARDWARE source for Connector14, the last entry in both stub lists.
                project.GetStub.ActiveConnectorMock.NetSourceStubList.Add(
                    new ActiveConnectorStub(
                        "Cyvofen_Id_S8",
                        exampleActiveConnector.Net,
                        Cyvofen.Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                        28,
                        "ActiveConnectors"
                    )
                );

                // Called once with the project stub, the module stub and activePort; findings land
                // in buildErrorsActual.
                Generate_AppModuleCalls.checkConnectors(project, moduleBase, activePort, buildErrorsActual);

                // Fourteen active connectors were supplied, yet exactly one OfActivePort request
                // is expected, so the method has to obtain the port's connectors in a single
                // query.
                Assert.AreEqual(1, project.GetStub.ActiveConnectorMock.OfActivePort_RequestedPort.Count, "Falsche Anzahl von Anfragen an Project.GetCore.ActiveConnector.OfActivePort");
                // The recorded port must be the same activePort instance that was passed in.
                Assert.AreSame(activePort, project.GetStub.ActiveConnectorMock.OfActivePort_RequestedPort[0], "Falscher ActivePort an Project.GetCore.ActiveConnector.OfActivePort angefragt");

                // expected holds four PairABConnectionMissing errors, for Connector4, Connector6,
                // Connector10 and Connector11. The two mixed A/B pairs and the two
                // null-counterpart rows add none.
                Test_determine.compareBuildErrorList(buildErrorsExpected, buildErrorsActual);
            }

            /// <summary/>
            private class ProjectStub : IProjectCore
            {
                /// <summary/>
                public Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetCore GetCore {
                    // Hands out GetStub, so the code under test reaches the test-filled lists
                    // through the normal IProjectCore path.
                    get { return GetStub; }
                }

                /// <summary/>
                public System.Collections.ObjectModel.ObservableCollection<Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore> CombinationProjects
                {
                    // This and the other members below throw NotImplementedException, so any
                    // access to them during a test fails it at once; only GetCore is usable.
                    get { throw  new NotImplementedException(); }
                }
                /// <summary/>
                public iBaseObjectProvider BaseObjectProvider
                {
                    // Reading BaseObjectProvider throws.
                    get { throw  new NotImplementedException(); }
                    // Setting BaseObjectProvider throws as well.
                    set { throw  new NotImplementedException(); }
                }
                /// <summary/>
                public bool IsCombination
                {
                    // IsCombination is unusable in both directions.
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }
                /// <summary/>
                public void SetResourceMapping(int Index,int Mapping) { throw new NotImplementedException(); }
                /// <summary/>
                public string Name
                {
                    // Name throws on read and on write.
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }
                /// <summary/>
                public Cyvofen.Core.Interfaces.IUpdateResult Update(Cyvofen.Core.Interfaces.iDataItem itemToUpdate) { throw new NotImplementedException(); }
                /// <summary/>
                public string GetBindedBaseTableName(string bindTableName,int bindIndex) { throw new NotImplementedException(); }
                /// <summary/>
                public void EnableUndo(Cyvofen.Core.Interfaces.ProjectInterfaces.Undo.IUndoAddData undo) { throw new NotImplementedException(); }

                /// <summary/>
                public ProjectGetStub GetStub = new ProjectGetStub();
            }
        }
    }
}
