/*
 * Tests Process_AppModule, which writes the byte code for one app module call into a byte list.
 * The six static helper delegates it relies on are replaced by stubs that hand back prepared
 * handover entries. Each test resets the shared stub lists and delegates through Init and sets up
 * a project whose object provider returns a base port owned by a module stub with number 12 and a
 * fixed CRC. It then fills the stub lists and builds the expected bytes alongside them: all
 * from-direction and constant entries, then the EvalTimeout header, then all to-direction entries.
 * Process_AppModule is called once, and the test checks the requested object id, the output length
 * and every byte.
 */
using Cyvofen;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.CyraBex.Builder;
using NUnit.Framework;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace Cyvofen.CyraBex.Builder
{

    public partial class Generate_AppModuleCalls
    {



        /// <summary>
        /// Enthält alle Unit-Tests für Methoden der Klasse Generate_AppModuleCalls
        /// </summary>
        public partial class Test_Process_AppModule
        {

            #region Stubs
            #region checkMinimalConnectionPresentStub
            /// <summary>
            /// Stands in for the minimal-connection check. It records the project and port in the
            /// call data, counts the call and keeps a reference to the caller's error list so a
            /// test can inspect it afterwards; it adds no errors itself.
            /// </summary>
            private void checkMinimalConnectionPresentStub(IProjectCore project, iActivePort port, BuildErrorList buildErrorListe)
            {
                this.checkMinimalConnectionPresentStub_callData.project = project;
                this.checkMinimalConnectionPresentStub_callData.port = port;
                // baseAppModule is always stored as null because this stub's signature has no
                // module argument to record.
                this.checkMinimalConnectionPresentStub_callData.baseAppModule = null;
                // Init resets this counter to 0, so after one Process_AppModule call it tells how
                // often the check ran during that test.
                this.checkMinimalConnectionPresentStub_callData.count++;
                // The field is replaced by the caller's list rather than filled, so Init's later
                // Clear empties the error list handed in by the last call.
                this.checkMinimalConnectionPresentStub_BuildErrorList = buildErrorListe;
            }
            #endregion checkMinimalConnectionPresentStub
            #endregion Stubs

            #region Init
            /// <summary>
            /// initialisisert den Test
            /// </summary>
            [SetUp]
            public void Init()
            {
                // Runs before every test through the SetUp attribute, and each test also calls it
                // directly; running it twice changes nothing because it only clears lists and
                // nulls fields. The stub lists are instance fields shared by all tests of the
                // fixture, so without clearing, entries from an earlier test would be handed to
                // Process_AppModule again and would shift the produced bytes.
                this.determineConfigurationStub_List.Clear();
                this.determineConfigurationStub_BuildErrorList.Clear();

                this.determineMemoryStub_List.Clear();
                this.determineMemoryStub_BuildErrorList.Clear();

                this.determineTimerStubStub_List.Clear();
                this.determineTimerStub_BuildErrorList.Clear();

                this.determineConnectionsStub_List.Clear();
                this.determineConnectionsStub_BuildErrorList.Clear();

                this.checkConnectorsStub_BuildErrorList.Clear();

                this.checkMinimalConnectionPresentStub_BuildErrorList.Clear();
                // Only the counter is reset; the other recorded call data keep their last values
                // until the next stub call overwrites them.
                this.checkMinimalConnectionPresentStub_callData.count = 0;

                //Weiterreichen statisch setzen
                Generate_AppModuleCalls._determineMemoryDependency = null;
                // These delegate fields are static, so an assignment made in one test would stay
                // in effect for the next; nulling them gives each test a blank start before it
                // wires in its own stubs.
                Generate_AppModuleCalls._determineConfigurationDependency = null;
                Generate_AppModuleCalls._determineTimerDependency = null;
                Generate_AppModuleCalls._determineConnectionsDependency = null;
                Generate_AppModuleCalls._checkConnectorsDependency = null;
                Generate_AppModuleCalls._checkMinimalConnectionPresent = null;
            }
            #endregion Init

            #region Test_Process_AppModule_OK1
            /// <summary>
            /// Test der Methode "Process_AppModule"
            /// </summary>
            [Test]
            public void Test_Process_AppModule_OK1()
            {
                #region Init
                // Second reset on top of the SetUp call, so the test begins from empty lists even
                // when it is invoked directly.
                this.Init();
                //Erwartete Bytes vor dem Aufruf
                List<byte> bytesExpected = new List<byte>();

                //Erwartete Bytes nach dem Aufruf
                List<byte> bytesExpectedAfterCall = new List<byte>();

                //Generierter Bytes
                List<byte> bytesGenerated = new List<byte>();

                // Call list passed to Process_AppModule; each entry is a pair of numbers, and the
                // entries are filled in below.
                AppModuleCallList usingAppModuleCalls = new AppModuleCallList();


                // The project stub exposes baseObjectProviderStub, whose FindStub value is what
                // the lookup by id returns; the id that was asked for is read back from
                // RequestedBaseObjectId at the end.
                ProjectStub projectStubber = new ProjectStub();
                ActivePortStub testActivePort = new ActivePortStub();
                // Process_AppModule is expected to request the base object under exactly this id.
                testActivePort.Id = "Cyvofen_Test_Process_AppModule_OK1_IdActivePort";

                // Output buffer. Process_AppModule appends the generated code here, and the result
                // is compared byte for byte with bytesGenerated.
                List<byte> bytesReceived = new List<byte>();
                BuildErrorList buildError = new BuildErrorList();


                BaseAppModuleStub testAppModule = new BaseAppModuleStub();
                BasePortStub testBasePort = new BasePortStub();
                // Owner is the only link from the port returned by the lookup to the module stub
                // whose number and CRC appear in the expected header.
                testBasePort.Owner = testAppModule;

                //Setze zurückgeliefertes BasePort für Methode FindForId des Objectproviders
                projectStubber.baseObjectProviderStub.FindStub = testBasePort;

                testAppModule.ModuleNumber = 12;
                // Int32Converter accepts the 0x prefix, so the hex text becomes an int, and
                // BitConverter.GetBytes turns it into 4 bytes in the machine's byte order.
                testAppModule.Test_Crc = BitConverter.GetBytes((int)new Int32Converter().ConvertFromString("0x23c4d512"));

                //Side Effekt wird hier erzeugt , Stubs müssen angelegt werden
                usingAppModuleCalls.Add(new AppModulCallData(5, 2));
                // The entry (12, 3) is the one whose first value equals the module number 12. Its
                // second value, 3, matches the UInt32 that the expected bytes place right after
                // the EvalTimeout opcode; the other two entries have different first values.
                usingAppModuleCalls.Add(new AppModulCallData(12, 3));
                usingAppModuleCalls.Add(new AppModulCallData(8, 1));


                #region Setze Methoden Stubs
                //Setze Methoden Stubs
                _determineMemoryDependency = new DetermineData(determineMemoryStub);
                // Each delegate wraps one of this class's stub methods, so Process_AppModule
                // receives its handover entries from the lists filled below.
                _determineConfigurationDependency = new DetermineData(determineConfigurationStub);
                _determineTimerDependency = new DetermineData(determineTimerStub);
                _determineConnectionsDependency = new DetermineData(determineConnectionsStub);
                _checkConnectorsDependency = new CheckData(checkConnectorsStub);
                _checkMinimalConnectionPresent = new CheckDataPort(checkMinimalConnectionPresentStub);

                //Memory-Liste dem Process Vorgeben
                determineMemoryStub_List.Add(new HandoverDataMemoryStub(1, 0x22, DataDirection.from));
                // Every stub entry is paired with the bytes it should produce: a one-byte opcode
                // followed by its operand. A from-direction memory entry gives
                // id_readMemoryByte_From and the address as a UInt16, so 0x22 becomes 0x22 then
                // 0x00 on a little-endian machine.
                bytesExpected.Add((byte)Opcodes.MemoryfromParameterOpcode.id_readMemoryByte_From);
                bytesExpected.AddRange(BitConverter.GetBytes((UInt16)0x22));

                //Connector-Liste dem Process vorgeben
                determineConnectionsStub_List.Add(new HandoverDataConnector(2, 0x4C, DataDirection.from, false));
                // The first constructor argument acts as a position. The from entries are spread
                // over four stub lists and added out of list order, yet the expected bytes list
                // them in ascending order of it, 1 to 10. The to entries form their own series, 1
                // to 6.
                bytesExpected.Add((byte)Opcodes.FromOpcode.id_writeConnector_From);
                bytesExpected.AddRange(BitConverter.GetBytes((UInt16)0x4C));
                // The last argument true selects the triggered connector opcode; the operand is
                // still a 2-byte UInt16.
                determineConnectionsStub_List.Add(new HandoverDataConnector(3, 0x01, DataDirection.from, true));
                bytesExpected.Add((byte)Opcodes.FromOpcode.id_writeTriggeredConnector_From);
                bytesExpected.AddRange(BitConverter.GetBytes((UInt16)0x01));

                // To-direction entries go into bytesExpectedAfterCall because the test expects
                // them after the call header, not before it.
                determineConnectionsStub_List.Add(new HandoverDataConnector(1, 0x04, DataDirection.to, false));
                bytesExpectedAfterCall.Add((byte)Opcodes.ToOpcode.id_readConnector_To);
                bytesExpectedAfterCall.AddRange(BitConverter.GetBytes((UInt16)0x04));


                determineConnectionsStub_List.Add(new HandoverDataConnector(4, 0x02, DataDirection.from, false));
                bytesExpected.Add((byte)Opcodes.FromOpcode.id_writeConnector_From);
                bytesExpected.AddRange(BitConverter.GetBytes((UInt16)0x02));

                determineConnectionsStub_List.Add(new HandoverDataConnector(5, 0x03, DataDirection.from, false));
                bytesExpected.Add((byte)Opcodes.FromOpcode.id_writeConnector_From);
                bytesExpected.AddRange(BitConverter.GetBytes((UInt16)0x03));

                // Triggered to-connector at to-position 2, expected as
                // id_readTriggeredConnector_To; the from series also has a position 2, which
                // confirms the two series are numbered independently.
                determineConnectionsStub_List.Add(new HandoverDataConnector(2, 0x05, DataDirection.to, true));
                bytesExpectedAfterCall.Add((byte)Opcodes.ToOpcode.id_readTriggeredConnector_To);
                bytesExpectedAfterCall.AddRange(BitConverter.GetBytes((UInt16)0x05));

                determineConnectionsStub_List.Add(new HandoverDataConnector(3, 0x06, DataDirection.to, false));
                bytesExpectedAfterCall.Add((byte)Opcodes.ToOpcode.id_readConnector_To);
                bytesExpectedAfterCall.AddRange(BitConverter.GetBytes((UInt16)0x06));

                //Memory-Liste dem Process Vorgeben
                determineMemoryStub_List.Add(new HandoverDataMemoryStub(6, 0x07, DataDirection.from));
                // Memory entries at from-position 6 and to-positions 4 and 5 fall between
                // connector entries in the byte order, so the expected sequence is merged by
                // position across all stub lists.
                bytesExpected.Add((byte)Opcodes.MemoryfromParameterOpcode.id_readMemoryByte_From);
                bytesExpected.AddRange(BitConverter.GetBytes((UInt16)0x07));

                determineMemoryStub_List.Add(new HandoverDataMemoryStub(4, 0x07, DataDirection.to));
                bytesExpectedAfterCall.Add((byte)Opcodes.MemoryToParameterOpcode.id_readMemoryByte_To);
                bytesExpectedAfterCall.AddRange(BitConverter.GetBytes((UInt16)0x07));

                determineMemoryStub_List.Add(new HandoverDataMemoryStub(5, 0x22, DataDirection.to));
                bytesExpectedAfterCall.Add((byte)Opcodes.MemoryToParameterOpcode.id_readMemoryByte_To);
                bytesExpectedAfterCall.AddRange(BitConverter.GetBytes((UInt16)0x22));

                //Verschiedene Konstanten-Liste dem Process vorgeben
                determineConfigurationStub_List.Add(new HandoverDataConstant(7, 0x311));
                // Constants have no direction and are expected among the from entries. Their value
                // is written as a 4-byte UInt32, so 0x311 takes 5 bytes with its opcode, compared
                // with 3 for address-based entries.
                bytesExpected.Add((byte)Opcodes.ConstantOpcode.id_constantInt_32);
                bytesExpected.AddRange(BitConverter.GetBytes((UInt32)0x311));

                //Zeitliste dem Process vorgeben
                determineTimerStubStub_List.Add(new HandoverDataTimer(8, 0x05, DataDirection.from));
                // Timer entries use the same opcode-plus-UInt16 layout; timer 0x05 appears once as
                // from-position 8 and once as to-position 6.
                bytesExpected.Add((byte)Opcodes.TimerfromParameterOpcode.id_readTimer_From);
                bytesExpected.AddRange(BitConverter.GetBytes((UInt16)0x05));

                determineConfigurationStub_List.Add(new HandoverDataConstant(9, 0xEC));
                bytesExpected.Add((byte)Opcodes.ConstantOpcode.id_constantInt_32);
                bytesExpected.AddRange(BitConverter.GetBytes((UInt32)0xEC));

                determineTimerStubStub_List.Add(new HandoverDataTimer(6, 0x05, DataDirection.to));
                bytesExpectedAfterCall.Add((byte)Opcodes.TimerToParameterOpcode.id_readTimer_To);
                bytesExpectedAfterCall.AddRange(BitConverter.GetBytes((UInt16)0x05));

                determineConfigurationStub_List.Add(new HandoverDataConstant(10, 0x05));
                bytesExpected.Add((byte)Opcodes.ConstantOpcode.id_constantInt_32);
                bytesExpected.AddRange(BitConverter.GetBytes((UInt32)0x05));


                #region bytesGenerated
                // Full expected output: 36 bytes of from entries (seven 3-byte entries plus three
                // 5-byte constants), the EvalTimeout opcode, UInt32 3, UInt32 12, the CRC bytes,
                // and then 18 bytes for the six to entries.
                bytesGenerated.AddRange(bytesExpected);
                bytesGenerated.Add((byte)Opcodes.CallTimeoutOpcode.id_EvalTimeout);
                // Each UInt32 in the header takes 4 bytes in machine byte order, so the opcode and
                // the two values together take 9 bytes ahead of the CRC.
                bytesGenerated.AddRange(BitConverter.GetBytes((UInt32)0x03));
                bytesGenerated.AddRange(BitConverter.GetBytes((UInt32)testAppModule.ModuleNumber));
                // The CRC bytes are read through the module stub's Crc property, so the
                // expectation follows whatever that property returns.
                bytesGenerated.AddRange(testAppModule.Crc);
                bytesGenerated.AddRange(bytesExpectedAfterCall);
                #endregion bytesGenerated
                #endregion Setze Methoden Stubs
                #endregion Init


                #region Aktion
                // The single call under test. It obtains its entries through the static delegates
                // set above and appends its code to bytesReceived.
                Process_AppModule(projectStubber, testActivePort, usingAppModuleCalls, bytesReceived, buildError);
                #endregion Aktion


                #region Test
                // Confirms that the port lookup used the active port's Id. The cast is needed
                // because RequestedBaseObjectId is read from the stub type.
                Assert.AreEqual(testActivePort.Id, ((BaseObjectProviderStub)projectStubber.BaseObjectProvider).RequestedBaseObjectId, "Falsche BaseObjectId am BaseObjectprovider angefragt");

                //Vergleich mit eigenem Feld
                Assert.AreEqual(bytesGenerated.Count, bytesReceived.Count, "Die Länge der bindaten stimmt nicht mit den Erwartungen überein");

                // The length assert runs first, so this loop cannot index past the end of
                // bytesReceived; the loop then reports the first zero-based position that differs.
                for (int i = 0; i < bytesGenerated.Count; i++)
                {
                    Assert.AreEqual(bytesGenerated[i], bytesReceived[i], "Bindaten sind an Stelle " + i + "(zerobased) ungleich");
                }
                #endregion Test
            }
            #endregion Test_Process_AppModule_OK1


            #region Test_Process_AppModule_OK2
            /// <summary>
            /// Test der Methode "Process_AppModule"
            /// </summary>
            [Test]
            public void Test_Process_AppModule_OK2()
            {
                #region Init
                // Same setup as the first test with a smaller set: five from entries covering each
                // kind plus a triggered connector, and three to entries, both series starting at
                // 1.
                this.Init();
                //Erwartete Bytes vor dem Aufruf
                List<byte> bytesExpected = new List<byte>();

                //Erwartete Bytes nach dem Aufruf
                List<byte> bytesExpectedAfterCall = new List<byte>();

                //Generierter Bytes
                List<byte> bytesGenerated = new List<byte>();

                AppModuleCallList usingAppModuleCalls = new AppModuleCallList();


                ProjectStub projectStubber = new ProjectStub();
                ActivePortStub testActivePort = new ActivePortStub();
                // Same id text as the first test; only its equality with the requested id is
                // checked.
                testActivePort.Id = "Cyvofen_Test_Process_AppModule_OK1_IdActivePort";

                List<byte> bytesReceived = new List<byte>();
                BuildErrorList buildError = new BuildErrorList();


                BaseAppModuleStub testAppModule = new BaseAppModuleStub();
                BasePortStub testBasePort = new BasePortStub();
                testBasePort.Owner = testAppModule;

                //Setze zurückgeliefertes BasePort für Methode FindForId des Objectproviders
                projectStubber.baseObjectProviderStub.FindStub = testBasePort;

                testAppModule.ModuleNumber = 12;
                testAppModule.Test_Crc = BitConverter.GetBytes((int)new Int32Converter().ConvertFromString("0x23c4d512"));

                //Side Effekt wird hier erzeugt , Stubs müssen angelegt werden
                usingAppModuleCalls.Add(new AppModulCallData(5, 2));
                // Same call list as the first test, so the header again expects 3, the second
                // value of the entry whose first value is 12.
                usingAppModuleCalls.Add(new AppModulCallData(12, 3));
                usingAppModuleCalls.Add(new AppModulCallData(8, 1));


                #region Setze Methoden Stubs
                //Setze Methoden Stubs
                _determineMemoryDependency = new DetermineData(determineMemoryStub);
                _determineConfigurationDependency = new DetermineData(determineConfigurationStub);
                _determineTimerDependency = new DetermineData(determineTimerStub);
                _determineConnectionsDependency = new DetermineData(determineConnectionsStub);
                _checkConnectorsDependency = new CheckData(checkConnectorsStub);
                // The delegates are wired again because Init nulled them; without this,
                // Process_AppModule would not read the lists filled below.
                _checkMinimalConnectionPresent = new CheckDataPort(checkMinimalConnectionPresentStub);


                //Connector-Liste dem Process vorgeben
                determineConnectionsStub_List.Add(new HandoverDataConnector(1, 0x64, DataDirection.from, false));
                // Here the entries are added in position order, so list order and byte order
                // agree; the first test covers the interleaved case.
                bytesExpected.Add((byte)Opcodes.FromOpcode.id_writeConnector_From);
                bytesExpected.AddRange(BitConverter.GetBytes((UInt16)0x64));

                determineMemoryStub_List.Add(new HandoverDataMemoryStub(2, 0xC7, DataDirection.from));
                bytesExpected.Add((byte)Opcodes.MemoryfromParameterOpcode.id_readMemoryByte_From);
                bytesExpected.AddRange(BitConverter.GetBytes((UInt16)0xC7));

                determineTimerStubStub_List.Add(new HandoverDataTimer(3, 0x08, DataDirection.from));
                bytesExpected.Add((byte)Opcodes.TimerfromParameterOpcode.id_readTimer_From);
                bytesExpected.AddRange(BitConverter.GetBytes((UInt16)0x08));

                // Constant 0x4A2 is expected as the opcode plus a 4-byte UInt32, 5 bytes in all.
                determineConfigurationStub_List.Add(new HandoverDataConstant(4, 0x4A2));
                bytesExpected.Add((byte)Opcodes.ConstantOpcode.id_constantInt_32);
                bytesExpected.AddRange(BitConverter.GetBytes((UInt32)0x4A2));

                // Triggered from-connector at the last from-position, 5, so its opcode is the last
                // byte group before the header.
                determineConnectionsStub_List.Add(new HandoverDataConnector(5, 0x0D, DataDirection.from, true));
                bytesExpected.Add((byte)Opcodes.FromOpcode.id_writeTriggeredConnector_From);
                bytesExpected.AddRange(BitConverter.GetBytes((UInt16)0x0D));


                // To entries start a separate series at position 1, even though the from series
                // also began at 1.
                determineTimerStubStub_List.Add(new HandoverDataTimer(1, 0x08, DataDirection.to));
                bytesExpectedAfterCall.Add((byte)Opcodes.TimerToParameterOpcode.id_readTimer_To);
                bytesExpectedAfterCall.AddRange(BitConverter.GetBytes((UInt16)0x08));

                determineConnectionsStub_List.Add(new HandoverDataConnector(2, 0x09, DataDirection.to, false));
                bytesExpectedAfterCall.Add((byte)Opcodes.ToOpcode.id_readConnector_To);
                bytesExpectedAfterCall.AddRange(BitConverter.GetBytes((UInt16)0x09));

                determineMemoryStub_List.Add(new HandoverDataMemoryStub(3, 0xC7, DataDirection.to));
                bytesExpectedAfterCall.Add((byte)Opcodes.MemoryToParameterOpcode.id_readMemoryByte_To);
                bytesExpectedAfterCall.AddRange(BitConverter.GetBytes((UInt16)0xC7));


                #region bytesGenerated
                // Expected size: 17 bytes before the header (four 3-byte entries and one 5-byte
                // constant), 9 bytes of opcode and two UInt32 values, the CRC bytes, and then 9
                // bytes for three to entries.
                bytesGenerated.AddRange(bytesExpected);
                bytesGenerated.Add((byte)Opcodes.CallTimeoutOpcode.id_EvalTimeout);
                bytesGenerated.AddRange(BitConverter.GetBytes((UInt32)0x03));
                bytesGenerated.AddRange(BitConverter.GetBytes((UInt32)testAppModule.ModuleNumber));
                bytesGenerated.AddRange(testAppModule.Crc);
                bytesGenerated.AddRange(bytesExpectedAfterCall);
                #endregion bytesGenerated
                #endregion Setze Methoden Stubs
                #endregion Init


                #region Aktion
                // Called once with the arranged lists; bytesReceived starts empty, so every
                // produced byte is checked.
                Process_AppModule(projectStubber, testActivePort, usingAppModuleCalls, bytesReceived, buildError);
                #endregion Aktion


                #region Test
                // The lookup id must match the active port's Id, as in the first test.
                Assert.AreEqual(testActivePort.Id, ((BaseObjectProviderStub)projectStubber.BaseObjectProvider).RequestedBaseObjectId, "Falsche BaseObjectId am BaseObjectprovider angefragt");

                //Vergleich mit eigenem Feld
                Assert.AreEqual(bytesGenerated.Count, bytesReceived.Count, "Die Länge der bindaten stimmt nicht mit den Erwartungen überein");

                // Byte comparison runs only after the equal-length assert has passed.
                for (int i = 0; i < bytesGenerated.Count; i++)
                {
                    Assert.AreEqual(bytesGenerated[i], bytesReceived[i], "Bindaten sind an Stelle " + i + "(zerobased) ungleich");
                }
                #endregion Test
            }
            #endregion Test_Process_AppModule_OK2

            #region Test_Process_AppModule_OK3_WithNoop
            /// <summary>
            /// Test der Methode "Process_AppModule"
            /// </summary>

            [Test]
            public void Test_Process_AppModule_OK3_WithNoop()
            {

                #region Init
                // Same from entries as the second test. The to series adds HandoverDataNoop
                // entries at positions 2 and 5 to check that a placeholder yields only an opcode.
                this.Init();
                //Erwartete Bytes vor dem Aufruf
                List<byte> bytesExpected = new List<byte>();

                //Erwartete Bytes nach dem Aufruf
                List<byte> bytesExpectedAfterCall = new List<byte>();

                //Generierter Bytes
                List<byte> bytesGenerated = new List<byte>();

                AppModuleCallList usingAppModuleCalls = new AppModuleCallList();


                ProjectStub projectStubber = new ProjectStub();
                ActivePortStub testActivePort = new ActivePortStub();
                // The id text is shared with the earlier tests; the assert compares it only with
                // the requested id.
                testActivePort.Id = "Cyvofen_Test_Process_AppModule_OK1_IdActivePort";

                List<byte> bytesReceived = new List<byte>();
                BuildErrorList buildError = new BuildErrorList();


                BaseAppModuleStub testAppModule = new BaseAppModuleStub();
                BasePortStub testBasePort = new BasePortStub();
                testBasePort.Owner = testAppModule;

                //Setze zurückgeliefertes BasePort für Methode FindForId des Objectproviders
                projectStubber.baseObjectProviderStub.FindStub = testBasePort;

                testAppModule.ModuleNumber = 12;
                testAppModule.Test_Crc = BitConverter.GetBytes((int)new Int32Converter().ConvertFromString("0x23c4d512"));

                //Side Effekt wird hier erzeugt , Stubs müssen angelegt werden
                usingAppModuleCalls.Add(new AppModulCallData(5, 2));
                usingAppModuleCalls.Add(new AppModulCallData(12, 3));
                usingAppModuleCalls.Add(new AppModulCallData(8, 1));


                #region Setze Methoden Stubs
                //Setze Methoden Stubs
                _determineMemoryDependency = new DetermineData(determineMemoryStub);
                _determineConfigurationDependency = new DetermineData(determineConfigurationStub);
                _determineTimerDependency = new DetermineData(determineTimerStub);
                _determineConnectionsDependency = new DetermineData(determineConnectionsStub);
                _checkConnectorsDependency = new CheckData(checkConnectorsStub);
                // Delegates are wired to the same stubs; the Noop entries below reach
                // Process_AppModule through the connections stub.
                _checkMinimalConnectionPresent = new CheckDataPort(checkMinimalConnectionPresentStub);


                //Connector-Liste dem Process vorgeben
                determineConnectionsStub_List.Add(new HandoverDataConnector(1, 0x64, DataDirection.from, false));
                // The from part matches the second test byte for byte, so any difference in output
                // comes from the to part.
                bytesExpected.Add((byte)Opcodes.FromOpcode.id_writeConnector_From);
                bytesExpected.AddRange(BitConverter.GetBytes((UInt16)0x64));

                determineMemoryStub_List.Add(new HandoverDataMemoryStub(2, 0xC7, DataDirection.from));
                bytesExpected.Add((byte)Opcodes.MemoryfromParameterOpcode.id_readMemoryByte_From);
                bytesExpected.AddRange(BitConverter.GetBytes((UInt16)0xC7));

                determineTimerStubStub_List.Add(new HandoverDataTimer(3, 0x08, DataDirection.from));
                bytesExpected.Add((byte)Opcodes.TimerfromParameterOpcode.id_readTimer_From);
                bytesExpected.AddRange(BitConverter.GetBytes((UInt16)0x08));

                determineConfigurationStub_List.Add(new HandoverDataConstant(4, 0x4A2));
                bytesExpected.Add((byte)Opcodes.ConstantOpcode.id_constantInt_32);
                bytesExpected.AddRange(BitConverter.GetBytes((UInt32)0x4A2));

                determineConnectionsStub_List.Add(new HandoverDataConnector(5, 0x0D, DataDirection.from, true));
                bytesExpected.Add((byte)Opcodes.FromOpcode.id_writeTriggeredConnector_From);
                bytesExpected.AddRange(BitConverter.GetBytes((UInt16)0x0D));


                determineTimerStubStub_List.Add(new HandoverDataTimer(1, 0x08, DataDirection.to));
                bytesExpectedAfterCall.Add((byte)Opcodes.TimerToParameterOpcode.id_readTimer_To);
                bytesExpectedAfterCall.AddRange(BitConverter.GetBytes((UInt16)0x08));

                // A Noop entry carries only a position and a direction. It is handed over through
                // the connection stub list and expected as a single id_Noop_To byte with no
                // operand.
                determineConnectionsStub_List.Add(new HandoverDataNoop(2, DataDirection.to));
                bytesExpectedAfterCall.Add((byte)Opcodes.ToOpcode.id_Noop_To);

                // The real connector sits at to-position 3, so its bytes must come directly after
                // the one-byte Noop at position 2.
                determineConnectionsStub_List.Add(new HandoverDataConnector(3, 0x09, DataDirection.to, false));
                bytesExpectedAfterCall.Add((byte)Opcodes.ToOpcode.id_readConnector_To);
                bytesExpectedAfterCall.AddRange(BitConverter.GetBytes((UInt16)0x09));

                // The memory entry at to-position 4 sits between the connector at 3 and the second
                // Noop at 5, so the Noops have to be merged into the position order as well.
                determineMemoryStub_List.Add(new HandoverDataMemoryStub(4, 0xC7, DataDirection.to));
                bytesExpectedAfterCall.Add((byte)Opcodes.MemoryToParameterOpcode.id_readMemoryByte_To);
                bytesExpectedAfterCall.AddRange(BitConverter.GetBytes((UInt16)0xC7));

                // A second Noop at the last to-position, 5, checks that a placeholder is also
                // emitted at the end of the sequence.
                determineConnectionsStub_List.Add(new HandoverDataNoop(5, DataDirection.to));
                bytesExpectedAfterCall.Add((byte)Opcodes.ToOpcode.id_Noop_To);


                #region bytesGenerated
                // After the header, the to part is 11 bytes: three 3-byte entries and two 1-byte
                // Noops.
                bytesGenerated.AddRange(bytesExpected);
                bytesGenerated.Add((byte)Opcodes.CallTimeoutOpcode.id_EvalTimeout);
                bytesGenerated.AddRange(BitConverter.GetBytes((UInt32)0x03));
                bytesGenerated.AddRange(BitConverter.GetBytes((UInt32)testAppModule.ModuleNumber));
                bytesGenerated.AddRange(testAppModule.Crc);
                bytesGenerated.AddRange(bytesExpectedAfterCall);
                #endregion bytesGenerated
                #endregion Setze Methoden Stubs
                #endregion Init


                #region Aktion
                // Called once; the two Noops travel through the same delegate as the real
                // connectors.
                Process_AppModule(projectStubber, testActivePort, usingAppModuleCalls, bytesReceived, buildError);
                #endregion Aktion


                #region Test
                // The lookup id must again equal the active port's Id.
                Assert.AreEqual(testActivePort.Id, ((BaseObjectProviderStub)projectStubber.BaseObjectProvider).RequestedBaseObjectId, "Falsche BaseObjectId am BaseObjectprovider angefragt");

                //Vergleich mit eigenem Feld
                Assert.AreEqual(bytesGenerated.Count, bytesReceived.Count, "Die Länge der bindaten stimmt nicht mit den Erwartungen überein");

                // A missing or extra Noop byte would already fail the length assert; this loop
                // pins down where any misplaced byte lies.
                for (int i = 0; i < bytesGenerated.Count; i++)
                {
                    Assert.AreEqual(bytesGenerated[i], bytesReceived[i], "Bindaten sind an Stelle " + i + "(zerobased) ungleich");
                }
                #endregion Test

            }
            #endregion Test_Process_AppModule_OK3_WithNoop
        }
    }
}
