/*
 * Unit tests drive Generate_AppModuleCalls.Process_AppModule with hand-built stubs and check the
 * bytes it writes and the errors it reports. Each test calls Init and builds a project stub whose
 * object provider returns a port owned by a stub app module. It then replaces the static
 * dependency delegates of Generate_AppModuleCalls with this class's stub methods. Those stubs are
 * fed from the handover lists held in the fields below and record their calls in determineCall
 * objects, which the assertions read after Process_AppModule returns. Because the delegates are
 * static and the lists are instance fields, every test sets both up before the call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using NUnit.Framework;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Undo;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.Fmsc.Build
{
    public partial class Generate_AppModuleCalls
    {
        public partial class Test_Process_AppModule
        {

            /// <summary>
            /// Handover items for the configuration delegate to hand back, with the error list and
            /// call record for that stub; each of the four determine delegates has a trio of fields
            /// like this one.
            /// </summary>
            private List<Cyvofen.Core.Interfaces.IHandoverData> determineConfigurationStub_List = new List<Cyvofen.Core.Interfaces.IHandoverData>();
            private Cyvofen.Core.Interfaces.BuildErrorList determineConfigurationStub_BuildErrorList = new Cyvofen.Core.Interfaces.BuildErrorList();
            private Cyvofen.Fmsc.Build.Generate_AppModuleCalls.Test_Process_AppModule.determineCall determineConfigurationStub_callData = new Cyvofen.Fmsc.Build.Generate_AppModuleCalls.Test_Process_AppModule.determineCall();
            /// <summary>
            /// Memory trio; both downstream and upstream memory items go into the same list and are
            /// told apart only by their DataDirection.
            /// </summary>
            private List<Cyvofen.Core.Interfaces.IHandoverData> determineMemoryStub_List = new List<Cyvofen.Core.Interfaces.IHandoverData>();
            private Cyvofen.Core.Interfaces.BuildErrorList determineMemoryStub_BuildErrorList = new Cyvofen.Core.Interfaces.BuildErrorList();
            private Cyvofen.Fmsc.Build.Generate_AppModuleCalls.Test_Process_AppModule.determineCall determineMemoryStub_callData = new Cyvofen.Fmsc.Build.Generate_AppModuleCalls.Test_Process_AppModule.determineCall();
            /// <summary>
            /// Timer trio; the list name is used as declared, and the tests add to
            /// determineTimerStubStub_List directly.
            /// </summary>
            private List<Cyvofen.Core.Interfaces.IHandoverData> determineTimerStubStub_List = new List<Cyvofen.Core.Interfaces.IHandoverData>();
            private Cyvofen.Core.Interfaces.BuildErrorList determineTimerStub_BuildErrorList = new Cyvofen.Core.Interfaces.BuildErrorList();
            private Cyvofen.Fmsc.Build.Generate_AppModuleCalls.Test_Process_AppModule.determineCall determineTimerStub_callData = new Cyvofen.Fmsc.Build.Generate_AppModuleCalls.Test_Process_AppModule.determineCall();

            /// <summary>
            /// Connections trio; besides connectors, this list also carries the Noop items of the
            /// upstream direction.
            /// </summary>
            private List<Cyvofen.Core.Interfaces.IHandoverData> determineConnectionsStub_List = new List<Cyvofen.Core.Interfaces.IHandoverData>();
            private Cyvofen.Core.Interfaces.BuildErrorList determineConnectionsStub_BuildErrorList = new Cyvofen.Core.Interfaces.BuildErrorList();
            private Cyvofen.Fmsc.Build.Generate_AppModuleCalls.Test_Process_AppModule.determineCall determineConnectionsStub_callData = new Cyvofen.Fmsc.Build.Generate_AppModuleCalls.Test_Process_AppModule.determineCall();

            /// <summary>
            /// Call record and error list for the CheckConnectors delegate; the second test checks
            /// this record after the run.
            /// </summary>
            private Cyvofen.Fmsc.Build.Generate_AppModuleCalls.Test_Process_AppModule.determineCall checkConnectorsStub_callData = new determineCall();
            private Cyvofen.Core.Interfaces.BuildErrorList checkConnectorsStub_BuildErrorList = new Cyvofen.Core.Interfaces.BuildErrorList();

            /// <summary>
            /// Call record and error list for the checkMinimalConnectionPresent delegate, which is
            /// wired through the CheckDataPort delegate type rather than CheckData.
            /// </summary>
            private Cyvofen.Fmsc.Build.Generate_AppModuleCalls.Test_Process_AppModule.determineCall checkMinimalConnectionPresentStub_callData = new determineCall();
            private Cyvofen.Core.Interfaces.BuildErrorList checkMinimalConnectionPresentStub_BuildErrorList = new Cyvofen.Core.Interfaces.BuildErrorList();


            /// <summary>
            /// Project double; only BaseObjectProvider (get) and GetCore work, and every other
            /// member throws NotImplementedException, so any use of them inside Process_AppModule
            /// makes the test fail.
            /// </summary>
            private class ProjectStub : Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore
            {

                /// <summary>
                /// Returns the shared provider stub, which is how a test reaches
                /// RequestedBaseObjectId after the run and preloads FindStub before it.
                /// </summary>
                public Cyvofen.Core.Interfaces.iBaseObjectProvider BaseObjectProvider
                {
                    get
                    {
                        return this.baseObjectProviderStub;
                    }
                    // The setter throws, so the provider can only be configured through the
                    // baseObjectProviderStub field.
                    set
                    {
                        throw new NotImplementedException();
                    }
                }
                /// <summary>
                /// Public field so a test could reach the getter stub directly; GetCore returns
                /// this same instance.
                /// </summary>
                public Cyvofen.Fmsc.Build.Generate_AppModuleCalls.Test_Process_AppModule.ProjectGetStub GetStub = new ProjectGetStub();
                /// <summary>
                /// Created with the project, so every new ProjectStub starts with a fresh provider
                /// and a fresh FindStub setting.
                /// </summary>
                public Cyvofen.Fmsc.Build.Generate_AppModuleCalls.Test_Process_AppModule.BaseObjectProviderStub baseObjectProviderStub = new Test_Process_AppModule.BaseObjectProviderStub();
                /// <summary>
                /// Exposes the getter stub through the core interface type expected by the code
                /// under test.
                /// </summary>
                public Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetCore GetCore
                {
                    get
                    {
                        return this.GetStub;
                    }
                }


                /// <summary>
                /// Combination support is not modelled; reading it or IsCombination throws.
                /// </summary>
                public System.Collections.ObjectModel.ObservableCollection<IProjectCore> CombinationProjects
                {
                    get { throw new NotImplementedException(); }
                }

                public bool IsCombination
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

                public void SetResourceMapping(int Index, int Mapping)
                {
                    throw new NotImplementedException();
                }

                public string Name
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

                public Core.Interfaces.IUpdateResult Update(Core.Interfaces.iDataItem itemToUpdate)
                {
                    throw new NotImplementedException();
                }

                public string GetBindedBaseTableName(string bindTableName, int bindIndex)
                {
                    throw new NotImplementedException();
                }

                public void EnableUndo(IUndoAddData undo)
                {
                    throw new NotImplementedException();
                }
            }

            /// <summary>
            /// Getter double in which only ActiveConnector is usable; every other lookup throws
            /// NotImplementedException.
            /// </summary>
            private class ProjectGetStub : IProjectGetCore
            {
                /// <summary>
                /// Stub whose methods all throw, so reaching ActiveConnector still fails unless
                /// nothing is called on it.
                /// </summary>
                public Cyvofen.Fmsc.Build.Generate_AppModuleCalls.Test_Process_AppModule.ProjectGetActiveConnectorStub activeConnectorStub = new ProjectGetActiveConnectorStub();
                public Core.Interfaces.iProjectGetActiveConnector ActiveConnector
                {
                    get { return this.activeConnectorStub; }
                }

                /// <summary>
                /// The property name PassiveAppModul is kept exactly as the interface declares it.
                /// </summary>
                public Core.Interfaces.iProjectGetPassiveAppModule PassiveAppModul
                {
                    get { throw new NotImplementedException(); }
                }

                public Core.Interfaces.iProjectGetPassiveDevice PassiveDevice
                {
                    get { throw new NotImplementedException(); }
                }

                public Core.Interfaces.iProjectGetActivePort ActivePort
                {
                    get { throw new NotImplementedException(); }
                }

                public Core.Interfaces.iProjectGetBaseObject BaseObject
                {
                    get { throw new NotImplementedException(); }
                }

                public Core.Interfaces.IProjectGetResources Resources
                {
                    get { throw new NotImplementedException(); }
                }

                public Core.Interfaces.IProjectGetDeviceInitDataSafetyOutputDelay DeviceInitDataSafetyOutputDelay
                {
                    get { throw new NotImplementedException(); }
                }

                public Core.Interfaces.iProjectGetCombinationProject CombinationProject
                {
                    get { throw new NotImplementedException(); }
                }

                public Core.Interfaces.IProjectGetAppConfigItem AppConfigItem
                {
                    get { throw new NotImplementedException(); }
                }

                public Core.Interfaces.iProjectGetDeviceInitDataInput DeviceInitDataInput
                {
                    get { throw new NotImplementedException(); }
                }

                public Core.Interfaces.iProjectGetDeviceInitDataFastSwitchOffElement DeviceInitDataFastSwitchOffElement
                {
                    get { throw new NotImplementedException(); }
                }

                public Core.Interfaces.iProjectGetDeviceInitDataEncoderCounter DeviceInitDataEncoderCounter
                {
                    get { throw new NotImplementedException(); }
                }

                public Core.Interfaces.IProjectGetDeviceInitDataOutputCouplingElement DeviceInitDataOutputCouplingElement
                {
                    get { throw new NotImplementedException(); }
                }

                public Core.Interfaces.iProjectGetPassivePort PassivePort
                {
                    get { throw new NotImplementedException(); }
                }

                public Core.Interfaces.iProjectGetPassiveCombinations PassiveCombination
                {
                    get { throw new NotImplementedException(); }
                }

                public Core.Interfaces.IProjectGetDeviceConfigData DeviceConfigData
                {
                    get { throw new NotImplementedException(); }
                }
            }


            private partial class ProjectGetActiveConnectorStub : Core.Interfaces.iProjectGetActiveConnector
            {
                #region IProjectGetActiveConnector Members

                /// <summary>
                /// Every connector query throws, so these tests rely on connector data coming only
                /// from the injected determineConnections delegate.
                /// </summary>
                public List<Core.Interfaces.iActiveConnector> All()
                {
                    throw new NotImplementedException();
                }

                public Core.Interfaces.iActiveConnector AtGridPoint(Core.Graphic.GridPoint point)
                {
                    throw new NotImplementedException();
                }

                public List<Core.Interfaces.iActiveConnector> ByBinding(string bindTableName, int bindIndex)
                {
                    throw new NotImplementedException();
                }

                public Core.Interfaces.iActiveConnector ByBindingAndConnectorLink(string bindTableName, int bindIndex, int ConnectorLink)
                {
                    throw new NotImplementedException();
                }

                public Core.Interfaces.iActiveConnector ByIndex(int index)
                {
                    throw new NotImplementedException();
                }

                #endregion
            }

            /// <summary>
            /// Full-output test: queues downstream and upstream handover items, including two Noop
            /// items, then compares Process_AppModule's output byte for byte with a hand-built
            /// expected stream.
            /// </summary>
            [Test]
            public void Test_Process_AppModule_OK3_WithNoop()
            {
                #region Berteiten Test vor
                // Init runs first so the test starts from the state it prepares before any lists
                // are filled.
                this.Init();

                /*
                 * ------------------
                 * Liste der erwarteten Byte
                 * Header aufbauen
                 */
                Cyvofen.Core.Interfaces.BuildErrorList buildErrorList = new Cyvofen.Core.Interfaces.BuildErrorList();
                // The expected stream is assembled as the downstream part, then a header, then the
                // upstream part.
                List<byte> erwarteteBytes = new List<byte>();
                List<byte> datenReturnList = new List<byte>();
                // datenReturnList gathers the downstream bytes that come before the header.
                List<byte> datenStoreList = new List<byte>(); //liste der nach außen geleiteten Modulaufrufdaten
                Cyvofen.Core.Interfaces.AppModuleCallList appModulCallList = new Cyvofen.Core.Interfaces.AppModuleCallList();
                // Object graph: the provider returns basePort, and basePort's Owner is
                // baseAppModule; this is the only link set up here from the project to the module
                // whose number and CRC appear in the header.
                ProjectStub project = new ProjectStub();
                ActivePortStub activePort = new ActivePortStub();
                activePort.Id = "Cyvofen_Test_Process_AppModule_OK1_IdActivePort";
                List<byte> storageList = new List<byte>();
                BaseAppModuleStub baseAppModule = new BaseAppModuleStub();
                BasePortStub basePort = new BasePortStub();
                basePort.Owner = baseAppModule;

                // Preloads the object the provider stub hands back when Process_AppModule asks it
                // for a base object.
                project.baseObjectProviderStub.FindStub = basePort;
                baseAppModule.ModuleNumber = 12;
                // Int32Converter accepts the 0x prefix and parses the string as hex, and
                // BitConverter turns the int into four bytes.
                baseAppModule.Test_Crc = BitConverter.GetBytes((int)new Int32Converter().ConvertFromString("0x23C4D512"));
                // The call list holds three entries; the second one uses the same module number,
                // 12, as baseAppModule.
                appModulCallList.Add(new AppModulCallData(5, 2));
                appModulCallList.Add(new AppModulCallData(12, 3));
                appModulCallList.Add(new AppModulCallData(8, 1));



                // The static delegates are replaced with this instance's stubs, so
                // Process_AppModule reads the handover items queued in the fields below.
                Generate_AppModuleCalls._determineMemoryDependency = new Generate_AppModuleCalls.DetermineData(determineMemoryStub);
                Generate_AppModuleCalls._determineConfigurationDependency = new Generate_AppModuleCalls.DetermineData(determineConfigurationStub);
                Generate_AppModuleCalls._determineTimerDependency = new Generate_AppModuleCalls.DetermineData(determineTimerStub);
                Generate_AppModuleCalls._determineConnectionsDependency = new Generate_AppModuleCalls.DetermineData(determineConnectionsStub);
                Generate_AppModuleCalls._checkConnectorsDependency = new Generate_AppModuleCalls.CheckData(checkConnectorsStub);
                // The minimal-connection check is wired through the CheckDataPort delegate type.
                Generate_AppModuleCalls._checkMinimalConnectionPresent = new Generate_AppModuleCalls.CheckDataPort(checkMinimalConnectionPresentStub);





                // Downstream items are queued by address 1 to 5 across four different lists, yet
                // the expected bytes follow address order, so Process_AppModule must merge the
                // lists by address and not by the list they came from.
                determineConnectionsStub_List.Add(new HandoverDataConnector(1, 100, DataDirection.DownStream, false));

                // A downstream connector with a false flag is expected as tag 20 followed by a
                // two-byte value.
                datenReturnList.Add((byte)20);
                datenReturnList.AddRange(BitConverter.GetBytes((UInt16)100));



                // A downstream memory item is expected with the same tag, 20, as the unflagged
                // connector above.
                determineMemoryStub_List.Add(new HandoverDataMemoryStub(2, 199, DataDirection.DownStream));

                datenReturnList.Add((byte)20); //Speicher
                datenReturnList.AddRange(BitConverter.GetBytes((UInt16)199));



                // Timer value 8 is expected as two bytes after its tag.
                determineTimerStubStub_List.Add(new HandoverDataTimer(3, 8, DataDirection.DownStream));

                datenReturnList.Add((byte)22); //Timer
                datenReturnList.AddRange(BitConverter.GetBytes((UInt16)8));



                // The constant takes no direction but still lands in the downstream part, and its
                // value is written as four bytes instead of two.
                determineConfigurationStub_List.Add(new HandoverDataConstant(4, 1178));

                datenReturnList.Add((byte)24);
                datenReturnList.AddRange(BitConverter.GetBytes((UInt32)1178));


                // Setting the connector flag to true changes the expected tag from 20 to 21.
                determineConnectionsStub_List.Add(new HandoverDataConnector(5, 13, Cyvofen.Core.Interfaces.DataDirection.DownStream, true));

                datenReturnList.Add((byte)21); //Connector
                datenReturnList.AddRange(BitConverter.GetBytes((UInt16)13));




                // Upstream items use their own address range, starting again at 1, and build the
                // part that follows the header.
                determineTimerStubStub_List.Add(new HandoverDataTimer(1, 8, DataDirection.Upstream));

                datenStoreList.Add((byte)32);
                datenStoreList.AddRange(BitConverter.GetBytes((UInt16)8));


                // A Noop fills upstream address 2 with a single tag byte and carries no value.
                determineConnectionsStub_List.Add(new HandoverDataNoop(2, DataDirection.Upstream));

                // Noop is expected as tag 33 alone, with no value bytes.
                datenStoreList.Add((byte)33);


                // An upstream connector and an upstream memory item share tag 25, each followed by
                // a two-byte value.
                determineConnectionsStub_List.Add(new HandoverDataConnector(3, 9, DataDirection.Upstream, false));

                datenStoreList.Add((byte)25);
                datenStoreList.AddRange(BitConverter.GetBytes((UInt16)9));


                // Memory address 199 is queued upstream again, after its downstream use at address
                // 2.
                determineMemoryStub_List.Add(new HandoverDataMemoryStub(4, 199, DataDirection.Upstream));

                datenStoreList.Add((byte)25);
                datenStoreList.AddRange(BitConverter.GetBytes((UInt16)199));

                // A second Noop fills upstream address 5, so each address from 1 to 5 is taken in
                // both directions.
                determineConnectionsStub_List.Add(new HandoverDataNoop(5, DataDirection.Upstream));

                datenStoreList.Add((byte)33);

                // Byte count check: the downstream part is 3+3+3+5+3 = 17 bytes and the upstream
                // part is 3+1+3+3+1 = 11; with the header below (one tag byte, two four-byte
                // fields and a four-byte CRC) the total is 17+13+11 = 41.
                erwarteteBytes.AddRange(datenReturnList);
                #endregion

                #region Erzeuge eine  Liste der erwarteten Daten und des erwarteten Zieles in tatsächlicher Reihenfolge, dem Modul übersetzt zu pullen


                // A single pull tag byte separates the downstream part from the upstream header
                // fields.
                erwarteteBytes.Add(28); //Pull

                // The length field holds the fixed value 3, written as four bytes.
                erwarteteBytes.AddRange(BitConverter.GetBytes((UInt32)3)); //Datenlänge
                erwarteteBytes.AddRange(BitConverter.GetBytes((UInt32)baseAppModule.ModuleNumber)); //Module Nr.
                // The header uses the CRC that the module stub reports, not a separately computed
                // one.
                erwarteteBytes.AddRange(baseAppModule.Crc); //Header Checksumme

                erwarteteBytes.AddRange(datenStoreList);

                #endregion

                // The stubs are passed under new local names that still refer to the same objects
                // the assertions check.
                ProjectStub project1 = project;
                ActivePortStub activePort1 = activePort;

                // Output is appended to storageList, and errors go to buildErrorList; this test
                // does not inspect buildErrorList.
                Generate_AppModuleCalls.Process_AppModule(project1, activePort1, appModulCallList, storageList, buildErrorList);

                #region überprüfe, ob die korrekte, zu ladene Appmodul - ID geladen ist
                // The provider must have been asked for exactly the active port's Id, since that
                // Id is what leads to basePort and its owning module.
                Assert.AreEqual(
                    activePort.Id
                    , ((Test_Process_AppModule.BaseObjectProviderStub)project.BaseObjectProvider).RequestedBaseObjectId
                    , "Falsche BaseObjectId am BaseObjectprovider angefragt");

                #endregion

                #region überprüfe, ob die tatsächlicehn Bindaten denn korrekt sind.
                // The length is compared first so that the loop below cannot index past the end of
                // storageList.
                Assert.AreEqual(erwarteteBytes.Count, storageList.Count, "Die Länge der bindaten stimmt nicht mit den Erwartungen überein");
                // Comparing byte by byte makes the failure message name the first zero-based
                // position where the output differs.
                for (int z = 0; z < erwarteteBytes.Count; z++)
                {
                    Assert.AreEqual(erwarteteBytes[z], storageList[z], "Bindaten sind an Stelle " + z + "(zerobased) ungleich");
                }

                #endregion

            }


            /// <summary>
            /// Checks that CheckConnectors and checkMinimalConnectionPresent each run once and
            /// receive the same project, port, module and error list objects that Process_AppModule
            /// was given.
            /// </summary>
            [Test]
            public void Test_Process_AppModule_CheckConnectors_and_checkMinimalConnectionPresent()
            {
                #region Berteite Test Vor
                this.Init();
                // The connector check records are replaced before the run so that nothing recorded
                // by an earlier test on this fixture instance counts toward the single-call
                // assertions.
                checkConnectorsStub_callData = new determineCall();
                checkConnectorsStub_BuildErrorList = new Cyvofen.Core.Interfaces.BuildErrorList();

                Cyvofen.Core.Interfaces.AppModuleCallList appModulCallList = new Cyvofen.Core.Interfaces.AppModuleCallList();
                ProjectStub project = new ProjectStub();
                ActivePortStub activePort = new ActivePortStub();
                List<byte> storageList = new List<byte>();
                // The assertions compare this exact instance by reference with what the check
                // stubs stored.
                var buildErrorList = new Cyvofen.Core.Interfaces.BuildErrorList();
                BaseAppModuleStub baseAppModule = new BaseAppModuleStub();
                BasePortStub basePort = new BasePortStub();
                basePort.Owner = baseAppModule;

                project.baseObjectProviderStub.FindStub = basePort;
                baseAppModule.ModuleNumber = 12;
                baseAppModule.Test_Crc = BitConverter.GetBytes((int)new Int32Converter().ConvertFromString("0x23C4D512"));
                appModulCallList.Add(new AppModulCallData(5, 2));
                appModulCallList.Add(new AppModulCallData(12, 3));
                appModulCallList.Add(new AppModulCallData(8, 1));



                Generate_AppModuleCalls._determineMemoryDependency = new Generate_AppModuleCalls.DetermineData(determineMemoryStub);
                Generate_AppModuleCalls._determineConfigurationDependency = new Generate_AppModuleCalls.DetermineData(determineConfigurationStub);
                Generate_AppModuleCalls._determineTimerDependency = new Generate_AppModuleCalls.DetermineData(determineTimerStub);
                Generate_AppModuleCalls._determineConnectionsDependency = new Generate_AppModuleCalls.DetermineData(determineConnectionsStub);
                Generate_AppModuleCalls._checkConnectorsDependency = new Generate_AppModuleCalls.CheckData(checkConnectorsStub);
                Generate_AppModuleCalls._checkMinimalConnectionPresent = new Generate_AppModuleCalls.CheckDataPort(this.checkMinimalConnectionPresentStub);



                // Two connectors use address 1, one in each direction; this test asserts only on
                // the check calls and not on the bytes produced.
                determineConnectionsStub_List.Add(new HandoverDataConnector(1, 76, DataDirection.DownStream, false));
                determineConnectionsStub_List.Add(new HandoverDataConnector(1, 4, DataDirection.Upstream, false));
                /*
                 * Test abbrechen, wenn minimale Connections nicht gefunden wurden
                 */
                checkConnectorsStub_BuildErrorList.Add(new Build.Errors.BuildError("Cyvofen_Id_test_error1", "testerror", "someTableName", 23, project));
                // Three errors go into the connector stub's list before the run; the reference
                // check further down can only pass if the stub replaces this field with the list
                // it receives.
                checkConnectorsStub_BuildErrorList.Add(new Build.Errors.BuildError("Cyvofen_Id_test_error3", "testerror", "someTableName", 23, project));
                checkConnectorsStub_BuildErrorList.Add(new Build.Errors.BuildError("Cyvofen_Id_test_error2", "testerror", "someTableName", 23, project));
                #endregion

                ProjectStub project1 = project;
                ActivePortStub activePort1 = activePort;

                // activePort.Id is left unset here because this test does not assert on the
                // base-object lookup.
                Generate_AppModuleCalls.Process_AppModule(project1, activePort1, appModulCallList, storageList, buildErrorList);

                // Exactly one call is expected; a count of zero or two fails the test.
                Assert.AreEqual(1, checkConnectorsStub_callData.count, "Falsche Anzahl von Aufrufenvon CheckConnectors");
                Assert.AreSame(project, checkConnectorsStub_callData.project, " Es wurde nicht das korrekte Projekt an CheckConnectors übergeben");
                Assert.AreSame(activePort, checkConnectorsStub_callData.port, "Es wurde der falsche ActivePort an CheckConnectors übergeben");
                Assert.AreSame(baseAppModule, checkConnectorsStub_callData.baseAppModule, "Es wurde das falsche BaseAppModule an CheckConnectors übergeben");
                // This compares the stored list with the caller's list by reference, so equal
                // contents in a different list object would still fail.
                Assert.AreSame(buildErrorList, checkConnectorsStub_BuildErrorList, "Es wurde das falsche buildErrorList Objekt an CheckConnectors übergeben");

                // The minimal-connection record is checked for project, port and error list only;
                // baseAppModule is not compared for this check.
                Assert.AreEqual(1, checkMinimalConnectionPresentStub_callData.count, "Falsche Anzahl von Aufrufenvon checkMinimalConnectionPresent");
                Assert.AreSame(project, checkMinimalConnectionPresentStub_callData.project, " Es wurde nicht das korrekte Projekt an checkMinimalConnectionPresent übergeben");
                Assert.AreSame(activePort, checkMinimalConnectionPresentStub_callData.port, "Es wurde der falsche ActivePort an checkMinimalConnectionPresent übergeben");
                Assert.AreSame(buildErrorList, checkMinimalConnectionPresentStub_BuildErrorList, "Es wurde das falsche buildErrorList Objekt an checkMinimalConnectionPresent übergeben");

            }


            /// <summary>
            /// Teste, ob ungültige Adressen erkannt werden
            /// </summary>
            [Test]
            public void Test_Process_AppModule_Address()
            {
                #region Berteite Test Vor
                // Init prepares the fixture before the handover lists are filled for two runs in a
                // row.
                this.Init();

                Cyvofen.Core.Interfaces.AppModuleCallList appModulCallList = new Cyvofen.Core.Interfaces.AppModuleCallList();
                ProjectStub project = new ProjectStub();
                ActivePortStub activePort = new ActivePortStub();
                // The port gets its own Id so that the provider lookup is keyed to this test.
                activePort.Id = "Cyvofen_Test_Process_AppModule_Address_IdActivePort";
                List<byte> storageList = new List<byte>();
                var buildErrorList = new Cyvofen.Core.Interfaces.BuildErrorList();
                BaseAppModuleStub baseAppModule = new BaseAppModuleStub();
                BasePortStub basePort = new BasePortStub();
                basePort.Owner = baseAppModule;

                project.baseObjectProviderStub.FindStub = basePort;
                baseAppModule.ModuleNumber = 12;
                baseAppModule.Test_Crc = BitConverter.GetBytes((int)new Int32Converter().ConvertFromString("0x23C4D512"));
               
                appModulCallList.Add(new AppModulCallData(5, 2));
                appModulCallList.Add(new AppModulCallData(12, 3));
                appModulCallList.Add(new AppModulCallData(8, 1));



                Generate_AppModuleCalls._determineMemoryDependency = new Generate_AppModuleCalls.DetermineData(determineMemoryStub);
                Generate_AppModuleCalls._determineConfigurationDependency = new Generate_AppModuleCalls.DetermineData(determineConfigurationStub);
                Generate_AppModuleCalls._determineTimerDependency = new Generate_AppModuleCalls.DetermineData(determineTimerStub);
                Generate_AppModuleCalls._determineConnectionsDependency = new Generate_AppModuleCalls.DetermineData(determineConnectionsStub);
                Generate_AppModuleCalls._checkConnectorsDependency = new Generate_AppModuleCalls.CheckData(checkConnectorsStub);
                Generate_AppModuleCalls._checkMinimalConnectionPresent = new Generate_AppModuleCalls.CheckDataPort(this.checkMinimalConnectionPresentStub);



                // First run: the downstream addresses are 1, 2, 3, 7 and 8, leaving 4 to 6 empty,
                // while the upstream addresses 1 to 3 follow each other.
                determineConnectionsStub_List.Add(new HandoverDataConnector(1, 100, DataDirection.DownStream, false));
                determineMemoryStub_List.Add(new HandoverDataMemoryStub(2, 199, DataDirection.DownStream));
                determineTimerStubStub_List.Add(new HandoverDataTimer(3, 8, DataDirection.DownStream));
                // Address 7 for the constant is what opens the gap after address 3.
                determineConfigurationStub_List.Add(new HandoverDataConstant(7, 1178));
                determineConnectionsStub_List.Add(new HandoverDataConnector(8, 13, Cyvofen.Core.Interfaces.DataDirection.DownStream, true));


                // The upstream side is kept without gaps, so the single expected error can only
                // come from the downstream gap.
                determineTimerStubStub_List.Add(new HandoverDataTimer(1, 8, DataDirection.Upstream));
                determineConnectionsStub_List.Add(new HandoverDataConnector(2, 9, DataDirection.Upstream, false));
                determineMemoryStub_List.Add(new HandoverDataMemoryStub(3, 199, DataDirection.Upstream));

                #endregion
                ProjectStub project1 = project;
                ActivePortStub activePort1 = activePort;
                Generate_AppModuleCalls.Process_AppModule(project1, activePort1, appModulCallList, storageList, buildErrorList);

                // The gap must produce exactly one error, not one per missing address, so three
                // missing addresses still give a count of one.
                Assert.AreEqual(1, buildErrorList.Count, " Es wurde nicht genau ein Error gemeldet");
                Assert.AreEqual(Build_Error_Generate_Process_AppModule_AddressInvalid, buildErrorList[0].MessageId);


                #region bereite erneutDown/upstream schwing vor, Build Ausführen
                // All four lists and the error list are emptied so that the second run starts only
                // from the items queued below.
                determineConnectionsStub_List.Clear();
                determineMemoryStub_List.Clear();
                determineTimerStubStub_List.Clear();
                determineConfigurationStub_List.Clear();
                // storageList is not cleared, which does not matter here because the second run
                // checks only the errors.
                buildErrorList.Clear();

                // Second run: the downstream addresses are now 1 to 5 with no gap.
                determineConnectionsStub_List.Add(new HandoverDataConnector(1, 100, DataDirection.DownStream, false));
                determineMemoryStub_List.Add(new HandoverDataMemoryStub(2, 199, DataDirection.DownStream));
                determineTimerStubStub_List.Add(new HandoverDataTimer(3, 8, DataDirection.DownStream));
                determineConfigurationStub_List.Add(new HandoverDataConstant(4, 1178));
                determineConnectionsStub_List.Add(new HandoverDataConnector(5, 13, Cyvofen.Core.Interfaces.DataDirection.DownStream, true));


                determineTimerStubStub_List.Add(new HandoverDataTimer(1, 8, DataDirection.Upstream));
                // The upstream addresses become 1, 6 and 3, which leaves 2, 4 and 5 empty, so the
                // invalid address is now on the upstream side.
                determineConnectionsStub_List.Add(new HandoverDataConnector(6, 9, DataDirection.Upstream, false));
                determineMemoryStub_List.Add(new HandoverDataMemoryStub(3, 199, DataDirection.Upstream));

                #endregion



                // The same project and port objects are reused, so FindStub and the delegate
                // wiring from the first run still apply.
                ProjectStub project2 = project;
                ActivePortStub activePort2 = activePort;
                Generate_AppModuleCalls.Process_AppModule(project2, activePort2, appModulCallList, storageList, buildErrorList);
                // Again exactly one AddressInvalid error is expected, which shows that an upstream
                // gap is caught just as a downstream gap is.
                Assert.AreEqual(1, buildErrorList.Count, " Es wurde nicht genau ein Error gemeldet");
                Assert.AreEqual(Build_Error_Generate_Process_AppModule_AddressInvalid, buildErrorList[0].MessageId);




            }
        }

    }
}
