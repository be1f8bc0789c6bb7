/*
 * Unit tests for Process_AppModule, nested in the generator class so they call it and set its
 * static dependency fields directly. Each test builds a project stub whose object provider returns
 * a port stub owned by an app-module stub, then calls Process_AppModule. The availability tests
 * check the single build error it produces, and the OK tests check the exact byte stream appended
 * to the result list. The OK tests replace the generator's six dependency delegates with fixture
 * stubs; these record their arguments, merge canned build errors and return canned handover items.
 * Init empties the shared stub lists and nulls the delegate fields before each test, since the
 * lists are fixture fields and items would otherwise pile up across tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.Fmsc.Build
{
    public partial class Generate_AppModuleCalls
    {
        public partial class Test_Process_AppModule
        {
            #region Stub

            //Stubs für alle Abhängigkeiten. 
            //Die Calls der Methoden merken und aktuell übergebene Daten merken zur späteren Überprüfung

            IHandoverData[] determineTimerStub(IProjectCore project, IBaseAppModule baseAppModule, iActivePort port, BuildErrorList buildErrorListe)
            {
                // Stores the latest arguments and bumps the call counter, so a test can check
                // which objects Process_AppModule passed and how often; only the last call's
                // arguments are kept.
                determineTimerStub_callData.project = project;
                determineTimerStub_callData.port = port;
                determineTimerStub_callData.baseAppModule = baseAppModule;
                determineTimerStub_callData.count++;
                // Merges the canned timer errors into the caller's list, so a test can simulate a
                // failing dependency by filling determineTimerStub_BuildErrorList beforehand.
                buildErrorListe.AddRange(determineTimerStub_BuildErrorList);

                // Returns a new array of the canned items in the order the test added them to
                // determineTimerStubStub_List.
                return determineTimerStubStub_List.ToArray();
            }

            IHandoverData[] determineConnectionsStub(IProjectCore project, IBaseAppModule baseAppModule, iActivePort port, BuildErrorList buildErrorListe)
            {
                determineConnectionsStub_callData.project = project;
                determineConnectionsStub_callData.port = port;
                determineConnectionsStub_callData.baseAppModule = baseAppModule;
                determineConnectionsStub_callData.count++;
                // Same pattern as the timer stub: canned connector errors are merged into the
                // caller's list and the canned connector items are returned as an array.
                buildErrorListe.AddRange(determineConnectionsStub_BuildErrorList);

                return determineConnectionsStub_List.ToArray();
            }

            void checkConnectorsStub(IProjectCore project, IBaseAppModule baseAppModule, iActivePort port, BuildErrorList buildErrorListe)
            {
                // The check stubs return nothing and only record the call.
                checkConnectorsStub_callData.project = project;
                checkConnectorsStub_callData.port = port;
                checkConnectorsStub_callData.baseAppModule = baseAppModule;
                checkConnectorsStub_callData.count++;
                // Unlike the determine stubs, this keeps a reference to the caller's error list
                // instead of adding to it. After the call the field is the very list
                // Process_AppModule passed in, and Init's Clear later empties that list.
                checkConnectorsStub_BuildErrorList = buildErrorListe;
            }

            void checkMinimalConnectionPresentStub(IProjectCore project, iActivePort port, BuildErrorList buildErrorListe)
            {
                checkMinimalConnectionPresentStub_callData.project = project;
                checkMinimalConnectionPresentStub_callData.port = port;
                // This check receives no module, so the stored module is nulled to keep a value
                // from an earlier call from looking like an argument of this one.
                checkMinimalConnectionPresentStub_callData.baseAppModule = null;
                checkMinimalConnectionPresentStub_callData.count++;
                // Same as checkConnectorsStub: the field is replaced by the caller's list rather
                // than merged into it.
                checkMinimalConnectionPresentStub_BuildErrorList = buildErrorListe;
            }


            #endregion

            /// <summary>
            /// NUnit runs Init before every test; the OK tests also call it explicitly, which only
            /// empties lists that are already empty.
            /// </summary>
            [NUnit.Framework.SetUp]
            public void Init()
            {
                // Empties the canned items and canned errors of every dependency, so each test
                // starts only with the items it adds itself.
                determineConfigurationStub_List.Clear();
                determineConfigurationStub_BuildErrorList.Clear();

                determineMemoryStub_List.Clear();
                determineMemoryStub_BuildErrorList.Clear();

                determineTimerStubStub_List.Clear();
                determineTimerStub_BuildErrorList.Clear();

                determineConnectionsStub_List.Clear();
                determineConnectionsStub_BuildErrorList.Clear();

                checkConnectorsStub_BuildErrorList.Clear();

                checkMinimalConnectionPresentStub_BuildErrorList.Clear();
                // Only this stub's call counter is reset here; the other stubs' counters keep
                // counting across tests.
                checkMinimalConnectionPresentStub_callData.count = 0;

                // The availability tests leave these fields null; the OK tests assign the stub
                // delegates after Init.
                Generate_AppModuleCalls._determineMemoryDependency = null;
                Generate_AppModuleCalls._determineConfigurationDependency = null;
                Generate_AppModuleCalls._determineTimerDependency = null;
                Generate_AppModuleCalls._determineConnectionsDependency = null;
                Generate_AppModuleCalls._checkConnectorsDependency = null;
                Generate_AppModuleCalls._checkMinimalConnectionPresent = null;
            }

            /// <summary>
            /// An OutDated module must yield exactly one build error with the outdated message id
            /// and the port's index, id and table name.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_ProcessAppModul_AvailabilityOutDated()
            {
                ProjectStub project = new ProjectStub();

                ActivePortStub port = new ActivePortStub();
                // This Id is the key later looked up in the provider stub, and the same Id is
                // expected on the build error.
                port.Id = "Cyvofen_Test_Process_AppModule_OK1_IdActivePort";

                List<byte> result = new List<byte>();

                //AppModulCallLIst erzeugen
                AppModuleCallList appModulCallListe = new AppModuleCallList();

                BuildErrorList buildErrorListe = new BuildErrorList();

                //TestAppModule
                BaseAppModuleStub appModul = new BaseAppModuleStub();
                // Among the availability tests only this value differs; module number and CRC are
                // set as in the OK tests.
                appModul._Availabiltiy = eBaseAvailability.OutDated;

                // The provider stub returns this port object for any lookup. Its Owner is the
                // module under test, so Process_AppModule reaches the module through the found
                // object.
                var appModulObjectStub = new BasePortStub() { Owner = appModul };
                project.baseObjectProviderStub.FindStub = appModulObjectStub;

                //AppModul-Instanz
                appModul.ModuleNumber = 12;
                // Int32Converter accepts the 0x prefix and parses the rest as hexadecimal;
                // BitConverter then yields the int as four bytes in machine byte order.
                appModul.Test_Crc = System.BitConverter.GetBytes((int)new System.ComponentModel.Int32Converter().ConvertFromString("0x23c4d512"));

                // No dependency delegates are assigned in this test, and the assertions accept
                // only the single availability error.
                Process_AppModule(project, port, appModulCallListe, result, buildErrorListe);

                //Muss genau einen Buildfehler haben
                NUnit.Framework.Assert.AreEqual(1, buildErrorListe.Count, "Falsche Builderrors");

                //Der Buildfehler hat die erwartete ID
                NUnit.Framework.Assert.AreEqual(Generate_AppModuleCalls.Build_Error_Process_AppModule_AvailabilityIsOutdated, buildErrorListe[0].MessageId, "Falsche Id");
                // Index and TableName stay at the stub's defaults, so these asserts only check
                // that the error copies them from the port.
                NUnit.Framework.Assert.AreEqual(port.Index, buildErrorListe[0].ObjectIndex, "Falscher Index");
                NUnit.Framework.Assert.AreEqual(port.Id, buildErrorListe[0].Id, "Falsche Id");
                NUnit.Framework.Assert.AreEqual(port.TableName, buildErrorListe[0].ObjectTableName, "Falscher Tabellenname");
            }

            [NUnit.Framework.Test]
            public void Test_ProcessAppModul_AvailabilityBlocked()
            {
                ProjectStub project = new ProjectStub();

                ActivePortStub port = new ActivePortStub();
                port.Id = "Cyvofen_Test_Process_AppModule_OK1_IdActivePort";

                List<byte> result = new List<byte>();

                //AppModulCallLIst erzeugen
                AppModuleCallList appModulCallListe = new AppModuleCallList();

                BuildErrorList buildErrorListe = new BuildErrorList();

                //TestAppModule
                BaseAppModuleStub appModul = new BaseAppModuleStub();
                // Blocked availability must produce the blocked message id.
                appModul._Availabiltiy = eBaseAvailability.Blocked;

                var appModulObjectStub = new BasePortStub() { Owner = appModul };
                project.baseObjectProviderStub.FindStub = appModulObjectStub;

                //AppModul-Instanz
                appModul.ModuleNumber = 12;
                appModul.Test_Crc = System.BitConverter.GetBytes((int)new System.ComponentModel.Int32Converter().ConvertFromString("0x23c4d512"));

                Process_AppModule(project, port, appModulCallListe, result, buildErrorListe);

                //Muss genau einen Buildfehler haben
                NUnit.Framework.Assert.AreEqual(1, buildErrorListe.Count, "Falsche Builderrors");

                //Der Buildfehler hat die erwartete ID
                NUnit.Framework.Assert.AreEqual(Build_Error_Process_AppModule_AvailabilityIsBlocked, buildErrorListe[0].MessageId, "Falsche Id");
                NUnit.Framework.Assert.AreEqual(port.Index, buildErrorListe[0].ObjectIndex, "Falscher Index");
                NUnit.Framework.Assert.AreEqual(port.Id, buildErrorListe[0].Id, "Falsche Id");
                NUnit.Framework.Assert.AreEqual(port.TableName, buildErrorListe[0].ObjectTableName, "Falscher Tabellenname");
            }

            [NUnit.Framework.Test]
            public void Test_ProcessAppModul_AvailabilityNone()
            {
                ProjectStub project = new ProjectStub();

                ActivePortStub port = new ActivePortStub();
                port.Id = "Cyvofen_Test_Process_AppModule_OK1_IdActivePort";

                List<byte> result = new List<byte>();

                //AppModulCallLIst erzeugen
                AppModuleCallList appModulCallListe = new AppModuleCallList();

                BuildErrorList buildErrorListe = new BuildErrorList();

                //TestAppModule
                BaseAppModuleStub appModul = new BaseAppModuleStub();
                // None is expected to report the same blocked message id as Blocked, not a
                // separate id.
                appModul._Availabiltiy = eBaseAvailability.None;

                var appModulObjectStub = new BasePortStub() { Owner = appModul };
                project.baseObjectProviderStub.FindStub = appModulObjectStub;

                //AppModul-Instanz
                appModul.ModuleNumber = 12;
                appModul.Test_Crc = System.BitConverter.GetBytes((int)new System.ComponentModel.Int32Converter().ConvertFromString("0x23c4d512"));

                Process_AppModule(project, port, appModulCallListe, result, buildErrorListe);

                //Muss genau einen Buildfehler haben
                NUnit.Framework.Assert.AreEqual(1, buildErrorListe.Count, "Falsche Builderrors");

                //Der Buildfehler hat die erwartete ID
                NUnit.Framework.Assert.AreEqual(Build_Error_Process_AppModule_AvailabilityIsBlocked, buildErrorListe[0].MessageId, "Falsche Id");
                NUnit.Framework.Assert.AreEqual(port.Index, buildErrorListe[0].ObjectIndex, "Falscher Index");
                NUnit.Framework.Assert.AreEqual(port.Id, buildErrorListe[0].Id, "Falsche Id");
                NUnit.Framework.Assert.AreEqual(port.TableName, buildErrorListe[0].ObjectTableName, "Falscher Tabellenname");
            }

            /// <summary>
            /// Checks the full byte stream for a module with outgoing and incoming handover items,
            /// which are spread over all four determine sources and added in mixed order.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_Process_AppModule_OK1()
            {
                // Expected tag bytes per kind of entry: 20 for an outgoing non-end connector or
                // memory, 21 for an outgoing end connector, and 22 for an outgoing timer.
                // Constants take 24, an incoming non-end connector or memory 25, an incoming end
                // connector 26 and an incoming timer 32. Tag 28 precedes the count.
                byte HandOver_Start = 20;
                byte HandOver_22 = 22;
                byte HandOver_Start_End = 26;
                byte HandOver_Start_Start = 25;
                byte HandOver_End = 21;
                byte HandOver_End_Memory = 32;
                byte Memory_Init = 24;
                byte Connecotr_Init = 28;

                Init();

                //Daten-Sollvorgaben
                List<byte> expectOnHandoverStart = new List<byte>();
                List<byte> expectOnHandoverEnd = new List<byte>();

                List<byte> expectResult = new List<byte>();

                //AppModulCallLIst erzeugen
                AppModuleCallList appModulCallListe = new AppModuleCallList();

                //Stubs für alle Abhängigkeiten. 
                //Die Calls der Methoden merken und aktuell übergebene Daten merken zur späteren Überprüfung

                ProjectStub project = new ProjectStub();

                ActivePortStub port = new ActivePortStub();
                port.Id = "Cyvofen_Test_Process_AppModule_OK1_IdActivePort";

                List<byte> result = new List<byte>();

                BuildErrorList buildErrorListe = new BuildErrorList();

                //TestAppModule
                BaseAppModuleStub appModul = new BaseAppModuleStub();
                // Same object graph as in the availability tests, but the availability stays at
                // the stub's default here.
                var appModulObjectStub = new BasePortStub() { Owner = appModul };

                {
                    project.baseObjectProviderStub.FindStub = appModulObjectStub;

                    //AppModul-Instanz
                    appModul.ModuleNumber = 12;
                    appModul.Test_Crc = System.BitConverter.GetBytes((int)new System.ComponentModel.Int32Converter().ConvertFromString("0x23c4d512"));
                }


                //AppModulCall
                {
                    // Three call entries; the middle one carries 12, the module number set above.
                    appModulCallListe.Add(new AppModulCallData(5, 2));
                    appModulCallListe.Add(new AppModulCallData(12, 3));
                    appModulCallListe.Add(new AppModulCallData(8, 1));

                }

                // Routes every dependency of Process_AppModule to this fixture's stubs, so the
                // test controls what each one returns.
                _determineMemoryDependency = new DetermineData(determineMemoryStub);
                _determineConfigurationDependency = new DetermineData(determineConfigurationStub);
                _determineTimerDependency = new DetermineData(determineTimerStub);
                _determineConnectionsDependency = new DetermineData(determineConnectionsStub);
                _checkConnectorsDependency = new CheckData(checkConnectorsStub);
                _checkMinimalConnectionPresent = new CheckDataPort(checkMinimalConnectionPresentStub);

                //Abhängigkeiten hier Öffentliches Attribut und vergleichen im finalen test gegen Eigenschaften der Datenobjekten

                //Memory-Informationen
                determineMemoryStub_List.Add(new HandoverDataMemoryStub(1, 34, DataDirection.Out));
                // Each canned item is paired with its expected bytes. Out items go before the
                // module header, In items after it. Memory item (1, 34, Out) gives tag 20 followed
                // by 34 as two bytes, 22 00 on a little-endian machine.
                expectOnHandoverStart.Add(HandOver_Start);
                expectOnHandoverStart.AddRange(System.BitConverter.GetBytes((UInt16)34));

                //--
                determineConnectionsStub_List.Add(new HandoverDataConnector(2, 76, DataDirection.Out, false));
                expectOnHandoverStart.Add(HandOver_Start);
                expectOnHandoverStart.AddRange(System.BitConverter.GetBytes((UInt16)76));

                // The true flag marks an end connector, so as Out it is tagged 21 instead of 20.
                determineConnectionsStub_List.Add(new HandoverDataConnector(3, 1, DataDirection.Out, true));
                expectOnHandoverStart.Add(HandOver_End);
                expectOnHandoverStart.AddRange(System.BitConverter.GetBytes((UInt16)1));
                determineConnectionsStub_List.Add(new HandoverDataConnector(1, 4, DataDirection.In, false));
                // An In connector goes to the trailing part with tag 25.
                expectOnHandoverEnd.Add(HandOver_Start_Start);
                expectOnHandoverEnd.AddRange(System.BitConverter.GetBytes((UInt16)4));

                determineConnectionsStub_List.Add(new HandoverDataConnector(4, 2, DataDirection.Out, false));
                expectOnHandoverStart.Add(HandOver_Start);
                expectOnHandoverStart.AddRange(System.BitConverter.GetBytes((UInt16)2));
                determineConnectionsStub_List.Add(new HandoverDataConnector(5, 3, DataDirection.Out, false));
                expectOnHandoverStart.Add(HandOver_Start);
                expectOnHandoverStart.AddRange(System.BitConverter.GetBytes((UInt16)3));
                determineConnectionsStub_List.Add(new HandoverDataConnector(2, 5, DataDirection.In, true));
                // An In end connector is tagged 26.
                expectOnHandoverEnd.Add(HandOver_Start_End);
                expectOnHandoverEnd.AddRange(System.BitConverter.GetBytes((UInt16)5));
                determineConnectionsStub_List.Add(new HandoverDataConnector(3, 6, DataDirection.In, false));
                expectOnHandoverEnd.Add(HandOver_Start_Start);
                expectOnHandoverEnd.AddRange(System.BitConverter.GetBytes((UInt16)6));

                //Memory-Informationen
                determineMemoryStub_List.Add(new HandoverDataMemoryStub(6, 7, DataDirection.Out));
                expectOnHandoverStart.Add(HandOver_Start);
                expectOnHandoverStart.AddRange(System.BitConverter.GetBytes((UInt16)7));
                determineMemoryStub_List.Add(new HandoverDataMemoryStub(4, 7, DataDirection.In));
                expectOnHandoverEnd.Add(HandOver_Start_Start);
                expectOnHandoverEnd.AddRange(System.BitConverter.GetBytes((UInt16)7));

                //Mem 34-Input
                determineMemoryStub_List.Add(new HandoverDataMemoryStub(5, 34, DataDirection.In));
                expectOnHandoverEnd.Add(HandOver_Start_Start);
                expectOnHandoverEnd.AddRange(System.BitConverter.GetBytes((UInt16)34));

                //Konstante Konfiguration
                determineConfigurationStub_List.Add(new HandoverDataConstant(7, 785));
                // Constants are written as four bytes rather than two: 785 becomes tag 24 followed
                // by 11 03 00 00 on a little-endian machine.
                expectOnHandoverStart.Add(Memory_Init);
                expectOnHandoverStart.AddRange(System.BitConverter.GetBytes((UInt32)785));

                determineTimerStubStub_List.Add(new HandoverDataTimer(8, 5, DataDirection.Out) );
                // An Out timer is tagged 22 with a two-byte value.
                expectOnHandoverStart.Add(HandOver_22);
                expectOnHandoverStart.AddRange(System.BitConverter.GetBytes((UInt16)5));

                determineConfigurationStub_List.Add(new HandoverDataConstant(9, 236));
                expectOnHandoverStart.Add(Memory_Init);
                expectOnHandoverStart.AddRange(System.BitConverter.GetBytes((UInt32)236));

                determineTimerStubStub_List.Add(new HandoverDataTimer(6, 5, DataDirection.In));
                // An In timer is tagged 32 in the trailing part.
                expectOnHandoverEnd.Add(HandOver_End_Memory);
                expectOnHandoverEnd.AddRange(System.BitConverter.GetBytes((UInt16)5)); 
               
                determineConfigurationStub_List.Add(new HandoverDataConstant(10, 5));
                expectOnHandoverStart.Add(Memory_Init);
                expectOnHandoverStart.AddRange(System.BitConverter.GetBytes((UInt32)5));


                // Both expectation lists are written in ascending order of each item's first
                // constructor argument: 1 to 10 before the header and 1 to 6 after it. The items
                // were added across four lists out of that order, so the test passes only if
                // Process_AppModule orders the items by that value within each part.
                expectResult.AddRange(expectOnHandoverStart);
                // After the outgoing part comes tag 28 and a four-byte count.
                expectResult.Add(Connecotr_Init);
                // Both OK tests expect the value 3 here; the call list in each holds three
                // entries.
                expectResult.AddRange(System.BitConverter.GetBytes((UInt32)3)); //Anzahl der Verbindungen

                // Module header: the module number 12 as four bytes (0C 00 00 00 on a
                // little-endian machine), followed by the module's CRC bytes.
                expectResult.AddRange(System.BitConverter.GetBytes((UInt32)appModul.ModuleNumber));
                expectResult.AddRange(appModul.Crc);

                // The incoming items close the stream.
                expectResult.AddRange(expectOnHandoverEnd);

                // The result list starts empty, so the produced bytes must match expectResult from
                // index 0.
                Process_AppModule(project, port, appModulCallListe, result, buildErrorListe);

                //Prüfung, ob der richtige Port-objectProvider angefragt wurde
                //Die objecte festlegen
                NUnit.Framework.Assert.AreEqual(port.Id, ((BaseObjectProviderStub)project.BaseObjectProvider).RequestedBaseObjectId, "Falsche BaseObjectId am BaseObjectprovider angefragt");

                // Length is compared first. The loop then stops at the first mismatching byte, and
                // its message names that zero-based index.
                NUnit.Framework.Assert.AreEqual(expectResult.Count, result.Count, "Die Länge der bindaten stimmt nicht mit den Erwartungen überein");
                for( int i=0; i< expectResult.Count; i++ )
                {
                    NUnit.Framework.Assert.AreEqual(expectResult[i], result[i], "Bindaten sind an Stelle " + i + "(zerobased) ungleich");
                }
            }

            /// <summary>
            /// A second byte-stream check with one item of each kind and an Out end connector,
            /// verifying the same tagging and ordering with a different mix.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_Process_AppModule_OK2()
            {
                byte HandOver_Start = 20;
                byte HandOver_22 = 22;
                byte HandOver_Start_Start = 25;
                byte HandOver_End = 21;
                byte HandOver_End_Memory = 32;
                byte Memory_Init = 24;
                byte Connecotr_Init = 28;

                Init();

                //Daten-Sollvorgaben
                List<byte> expectOnHandoverStart = new List<byte>();
                List<byte> expectOnHandoverEnd = new List<byte>();

                List<byte> expectResult = new List<byte>();

                //AppModulCallLIst erzeugen
                AppModuleCallList appModulCallListe = new AppModuleCallList();

                //Stubs für alle Abhängigkeiten. 
                //Die Calls der Methoden merken und aktuell übergebene Daten merken zur späteren Überprüfung

                ProjectStub project = new ProjectStub();

                ActivePortStub port = new ActivePortStub();
                port.Id = "Cyvofen_Test_Process_AppModule_OK1_IdActivePort";

                List<byte> result = new List<byte>();

                BuildErrorList buildErrorListe = new BuildErrorList();

                //TestAppModule
                BaseAppModuleStub appModul = new BaseAppModuleStub();
                var appModulObjectStub = new BasePortStub() { Owner = appModul };

                {
                    project.baseObjectProviderStub.FindStub = appModulObjectStub;

                    //AppModul-Instanz
                    appModul.ModuleNumber = 12;
                    appModul.Test_Crc = System.BitConverter.GetBytes((int)new System.ComponentModel.Int32Converter().ConvertFromString("0x23c4d512"));
                }


                //AppModulCall
                {
                    appModulCallListe.Add(new AppModulCallData(5, 2));
                    appModulCallListe.Add(new AppModulCallData(12, 3));
                    appModulCallListe.Add(new AppModulCallData(8, 1));

                }

                _determineMemoryDependency = new DetermineData(determineMemoryStub);
                _determineConfigurationDependency = new DetermineData(determineConfigurationStub);
                _determineTimerDependency = new DetermineData(determineTimerStub);
                _determineConnectionsDependency = new DetermineData(determineConnectionsStub);
                _checkConnectorsDependency = new CheckData(checkConnectorsStub);
                _checkMinimalConnectionPresent = new CheckDataPort(checkMinimalConnectionPresentStub);

                //Abhängigkeiten hier Öffentliches Attribut und vergleichen im finalen test gegen Eigenschaften der Datenobjekten

                //Connecotr-Input IL=100 ohne Memory (sieht aus wie MC-Return)
                determineConnectionsStub_List.Add(new HandoverDataConnector(1, 100, DataDirection.Out, false));
                // Out connector 100 at position 1 opens the stream: tag 20, then 64 00 on a
                // little-endian machine.
                expectOnHandoverStart.Add(HandOver_Start);
                expectOnHandoverStart.AddRange(System.BitConverter.GetBytes((UInt16)100));

                //Memory-Output ~W17=199
                determineMemoryStub_List.Add(new HandoverDataMemoryStub(2, 199, DataDirection.Out));
                expectOnHandoverStart.Add(HandOver_Start);
                expectOnHandoverStart.AddRange(System.BitConverter.GetBytes((UInt16)199));

                //Connectoren-Config
                determineTimerStubStub_List.Add(new HandoverDataTimer(3, 8, DataDirection.Out));
                expectOnHandoverStart.Add(HandOver_22);
                expectOnHandoverStart.AddRange(System.BitConverter.GetBytes((UInt16)8));

                determineConfigurationStub_List.Add(new HandoverDataConstant(4, 1178));
                expectOnHandoverStart.Add(Memory_Init);
                expectOnHandoverStart.AddRange(System.BitConverter.GetBytes((UInt32)1178));

                {
                    // The Out end connector at position 5 is the last item before the header and
                    // is tagged 21.
                    determineConnectionsStub_List.Add(new HandoverDataConnector(5, 13, DataDirection.Out, true)); //End-Connector kann eigentlich nur mit Memory ankommen
                    expectOnHandoverStart.Add(HandOver_End);
                    expectOnHandoverStart.AddRange(System.BitConverter.GetBytes((UInt16)13));
                }

                {
                    // The incoming items at positions 1 to 3 form the trailing part in that order:
                    // timer tagged 32, then connector and memory both tagged 25.
                    determineTimerStubStub_List.Add(new HandoverDataTimer(1, 8, DataDirection.In)); 
                    expectOnHandoverEnd.Add(HandOver_End_Memory);
                    expectOnHandoverEnd.AddRange(System.BitConverter.GetBytes((UInt16)8));

                    determineConnectionsStub_List.Add(new HandoverDataConnector(2, 9, DataDirection.In, false)); //Start-Connector Zeitfunktion
                    expectOnHandoverEnd.Add(HandOver_Start_Start);
                    expectOnHandoverEnd.AddRange(System.BitConverter.GetBytes((UInt16)9));
                }

                {
                    // Memory 199 appears both as Out at position 2 and as In at position 3, each
                    // in its own part with its own tag.
                    determineMemoryStub_List.Add(new HandoverDataMemoryStub(3, 199, DataDirection.In)); //Start-Memory
                    expectOnHandoverEnd.Add(HandOver_Start_Start);
                    expectOnHandoverEnd.AddRange(System.BitConverter.GetBytes((UInt16)199));
                }


                // Same layout as OK1: outgoing part, tag 28 with count 3, module number and CRC,
                // then the incoming part.
                expectResult.AddRange(expectOnHandoverStart);
                expectResult.Add(Connecotr_Init);
                expectResult.AddRange(System.BitConverter.GetBytes((UInt32)3)); //Anzahl der Verbindungen

                expectResult.AddRange(System.BitConverter.GetBytes((UInt32)appModul.ModuleNumber));
                expectResult.AddRange(appModul.Crc);

                expectResult.AddRange(expectOnHandoverEnd);

                // Afterwards the provider stub must have been asked for the port's Id, and the
                // stream is compared byte by byte as in OK1.
                Process_AppModule(project, port, appModulCallListe, result, buildErrorListe);

                //Prüfung, ob der richtige Port-objectProvider angefragt wurde
                //Die objecte festlegen
                NUnit.Framework.Assert.AreEqual(port.Id, ((BaseObjectProviderStub)project.BaseObjectProvider).RequestedBaseObjectId, "Falsche BaseObjectId am BaseObjectprovider angefragt");

                NUnit.Framework.Assert.AreEqual(expectResult.Count, result.Count, "Die Länge der bindaten stimmt nicht mit den Erwartungen überein");
                for( int i=0; i< expectResult.Count; i++ )
                {
                    NUnit.Framework.Assert.AreEqual(expectResult[i], result[i], "Bindaten sind an Stelle " + i + "(zerobased) ungleich");
                }
            }
        }
    }
}
