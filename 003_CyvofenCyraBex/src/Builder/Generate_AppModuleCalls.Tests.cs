/*
 * Unit tests for Process_AppModule of Generate_AppModuleCalls, written as a nested partial class
 * so they can replace its dependency delegates and read its constants. Each test builds a project,
 * an active port, a call list, a byte list and an error list, and points the module lookup at a
 * base module with number 12. It then swaps the six dependency delegates for the ...Stub methods,
 * fills the item lists and calls Process_AppModule once or twice. The asserts check either the
 * recorded call data or the errors added. The private stub classes make only the members these
 * paths read work; every other member throws NotImplementedException, so an unexpected access
 * fails the test instead of quietly returning a default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Markup;
using NUnit.Framework;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Undo;

namespace Cyvofen.CyraBex.Builder
{
    public partial class Generate_AppModuleCalls
    {
        
        public partial class Test_Process_AppModule
        {

            /// <summary>
            /// Data for the method assigned to _determineConfigurationDependency: the items the
            /// tests place in the list, an error list and a call record; the memory, timer and
            /// connections groups below follow the same pattern.
            /// </summary>
            private List<IHandoverData> determineConfigurationStub_List = new List<IHandoverData>();
            private BuildErrorList determineConfigurationStub_BuildErrorList = new BuildErrorList(); 
            /// <summary>
            /// The asserts read count, project, port and baseAppModule from a determineCall, so a
            /// stub has to fill these for the checks to pass.
            /// </summary>
            private determineCall determineConfigurationStub_callData = new determineCall(); 
           
            private List<IHandoverData> determineMemoryStub_List = new List<IHandoverData>();
            private BuildErrorList determineMemoryStub_BuildErrorList = new BuildErrorList();
            private determineCall determineMemoryStub_callData = new determineCall();

            /// <summary>
            /// Timer items; the address test adds both Out and In entries here.
            /// </summary>
            private List<IHandoverData> determineTimerStubStub_List = new List<IHandoverData>();
            private BuildErrorList determineTimerStub_BuildErrorList = new BuildErrorList();
            private determineCall determineTimerStub_callData = new determineCall();

            /// <summary>
            /// Connection items; both tests add to this list, and the address test clears it
            /// between its two runs.
            /// </summary>
            private List<IHandoverData> determineConnectionsStub_List = new List<IHandoverData>();
            private BuildErrorList determineConnectionsStub_BuildErrorList = new BuildErrorList();
            private determineCall determineConnectionsStub_callData = new determineCall();

            /// <summary>
            /// The two check steps have no item list, only a call record and an error list, which
            /// the asserts compare by reference with the list passed to Process_AppModule.
            /// </summary>
            private determineCall checkConnectorsStub_callData = new determineCall();
            private BuildErrorList checkConnectorsStub_BuildErrorList = new BuildErrorList();

            private determineCall checkMinimalConnectionPresentStub_callData = new determineCall();
            private BuildErrorList checkMinimalConnectionPresentStub_BuildErrorList = new BuildErrorList();

            

            /// <summary>
            /// Requires Process_AppModule to call the connector check and the minimal-connection
            /// check exactly once each, handing through the same project, active port, base module
            /// and error list objects it received.
            /// </summary>
            [Test]
            public void Test_Process_AppModule_CheckConnectors_and_checkMinimalConnectionPresent()
            {

                // Init runs first; the field resets and delegate assignments below come after it,
                // so they are the values in force during the call.
                Init();

                // A fresh call record and error list for the connector check, so a count left by
                // another test cannot decide the count assert; NUnit by default reuses one fixture
                // instance for all of its tests.
                checkConnectorsStub_callData = new determineCall();
                checkConnectorsStub_BuildErrorList = new BuildErrorList();
                AppModuleCallList appModulecalls = new AppModuleCallList();

                // Its BaseObjectProvider returns baseObjectProviderStub, which is how the module
                // lookup below reaches the stub port.
                ProjectStub project = new ProjectStub();
                
                ActivePortStub activePort = new ActivePortStub();
                
                // Output buffer and error list handed to Process_AppModule; the asserts compare
                // references to buildErrorList, so this exact instance must reach the check stubs.
                List<byte> BinaryData = new List<byte>();
                BuildErrorList buildErrorList = new BuildErrorList();

                BaseAppModuleStub baseAppModule = new BaseAppModuleStub();

                // Find on the provider stub returns this port for any id, and its Owner is
                // baseAppModule, so a lookup made through the project leads to the module with
                // number 12.
                BasePortStub searchedBasePort = new BasePortStub();
                searchedBasePort.Owner = baseAppModule;
                project.baseObjectProviderStub.FindStub = searchedBasePort;


                baseAppModule.ModuleNumber = 12;
                // Int32Converter accepts the 0x prefix and parses the hex text to an int;
                // BitConverter then yields four bytes in machine byte order, 0x12, 0xD5, 0xC4,
                // 0x23 on a little-endian machine.
                baseAppModule.Test_Crc = BitConverter.GetBytes((int) new Int32Converter().ConvertFromString("0x23c4d512"));

                // Three call entries with first arguments 5, 12 and 8; only the middle one equals
                // the ModuleNumber set above, and entries that do not match come both before and
                // after it.
                appModulecalls.Add(new AppModulCallData(5, 2));

                appModulecalls.Add(new AppModulCallData(12, 3));
                appModulecalls.Add(new AppModulCallData(8, 1));

                // Method groups converted to the dependency delegates, so Process_AppModule calls
                // this class's stub methods instead of the real steps; all six are replaced before
                // the call.
                _determineMemoryDependency = determineMemoryStub;
                _determineConfigurationDependency = determineConfigurationStub;
                _determineTimerDependency = determineTimerStub;
                _determineConnectionsDependency = determineConnectionsStub;
                _checkConnectorsDependency = checkConnectorsStub;
                _checkMinimalConnectionPresent = checkMinimalConnectionPresentStub;
               

                // setup two connectors data to get called:
                determineConnectionsStub_List.Add(new HandoverDataConnector(1, 0x4c, DataDirection.Out, false));
                // Same first argument 1 as the connector above but direction In, so the pair
                // covers both directions.
                determineConnectionsStub_List.Add(new HandoverDataConnector(1, 0x04, DataDirection.In, false));
              
                // setup 3 fleererrors which will returned by checkconnecter patch: 
                checkConnectorsStub_BuildErrorList.Add(new BuildError("Cyvofen_Id_test_error1", "testerror", "someTableName", 23, project));
                // These entries go into checkConnectorsStub_BuildErrorList, which the final
                // connector assert expects to be the very buildErrorList object, not a list
                // holding these items.
                checkConnectorsStub_BuildErrorList.Add(new BuildError("Cyvofen_Id_test_error3", "testerror", "someTableName", 23, project));
                checkConnectorsStub_BuildErrorList.Add(new BuildError("Cyvofen_Id_test_error2", "testerror", "someTableName", 23, project));
              
               

                // The single call under test; every assert below reads state recorded during it.
                Process_AppModule(project, activePort, appModulecalls, BinaryData, buildErrorList);


                // The count must be exactly 1 even though two connectors and three call entries
                // were set up, so the check has to run once per module and not once per item.
                Assert.AreEqual(1, checkConnectorsStub_callData.count,
                    "Falsche Anzahl von Aufrufenvon CheckConnectors");
                Assert.AreSame(project, checkConnectorsStub_callData.project,
                    " Es wurde nicht das korrekte Projekt an CheckConnectors übergeben");
                Assert.AreSame(activePort, checkConnectorsStub_callData.port, 
                    "Es wurde der falsche ActivePort an CheckConnectors übergeben");
                // Identity, not equality: the module handed to the check must be the Owner of the
                // port returned by Find.
                Assert.AreSame(baseAppModule, checkConnectorsStub_callData.baseAppModule,
                    "Es wurde das falsche BaseAppModule an CheckConnectors übergeben");
                // AreSame compares references, so this holds only if the field now points to the
                // buildErrorList argument itself.
                Assert.AreSame(buildErrorList, checkConnectorsStub_BuildErrorList, 
                    "Es wurde das falsche buildErrorList Objekt an CheckConnectors übergeben");




                // The same checks for the minimal-connection step, except that its call record is
                // not checked for the base module.
                Assert.AreEqual(1, checkMinimalConnectionPresentStub_callData.count,
                    "Falsche Anzahl von Aufrufenvon checkMinimalConnectionPresent");
                Assert.AreSame(project, checkMinimalConnectionPresentStub_callData.project,
                    " Es wurde nicht das korrekte Projekt an checkMinimalConnectionPresent übergeben");
                Assert.AreSame(activePort, checkMinimalConnectionPresentStub_callData.port,
                    "Es wurde der falsche ActivePort an checkMinimalConnectionPresent übergeben");
                Assert.AreSame(buildErrorList, checkMinimalConnectionPresentStub_BuildErrorList,
                    "Es wurde das falsche buildErrorList Objekt an checkMinimalConnectionPresent übergeben");



            }


            /// <summary>
            /// Runs Process_AppModule twice with items spread over the four item lists in mixed
            /// kinds and directions, and expects exactly one address error from each run.
            /// </summary>
            [Test]
            public void Test_Process_AppModule_Address()
            {

                Init();


                AppModuleCallList aPPModulList = new AppModuleCallList();
                ProjectStub project = new ProjectStub();
                ActivePortStub activePort = new ActivePortStub();
                // Only this test gives the active port an Id.
                activePort.Id = "Cyvofen_Test_Process_AppModule_Address_IdActivePort";
                List<byte> BinaryData = new List<byte>();
                BuildErrorList buildErrorList = new BuildErrorList();
                BaseAppModuleStub baseAppModule = new BaseAppModuleStub();

                // Same lookup wiring as the first test: any Find returns this port, owned by the
                // module.
                BasePortStub searchedBasePort = new BasePortStub();
                searchedBasePort.Owner = baseAppModule;
                project.baseObjectProviderStub.FindStub = searchedBasePort;


                // Same module number and CRC bytes as the first test, so the middle entry with
                // first argument 12 again matches.
                baseAppModule.ModuleNumber = 12;
                baseAppModule.Test_Crc = BitConverter.GetBytes((int)new Int32Converter().ConvertFromString("0x23c4d512"));

                aPPModulList.Add(new AppModulCallData(5, 2));

                aPPModulList.Add(new AppModulCallData(12, 3));
                aPPModulList.Add(new AppModulCallData(8, 1));

                // The same six delegate swaps as in the first test, made after Init.
                _determineMemoryDependency = determineMemoryStub;
                _determineConfigurationDependency = determineConfigurationStub;
                _determineTimerDependency = determineTimerStub;
                _determineConnectionsDependency = determineConnectionsStub;
                _checkConnectorsDependency = checkConnectorsStub;
                _checkMinimalConnectionPresent = checkMinimalConnectionPresentStub;


                // test wrong adress of first configurationdata, but others are correct:
                determineConnectionsStub_List.Add(new HandoverDataConnector(1, 0x64, DataDirection.Out, false));
                // First arguments in this run: Out items 1 and 8 from connections, 2 from memory
                // and 3 from timer; the constant 7; In items 1 from timer, 2 from connections and
                // 3 from memory.
                determineMemoryStub_List.Add(new HandoverDataMemoryStub(2, 0xC7, DataDirection.Out));
                determineTimerStubStub_List.Add(new HandoverDataTimer(3, 8, DataDirection.Out));

                // The constant takes no direction argument, unlike the other three kinds.
                determineConfigurationStub_List.Add(new HandoverDataConstant(7, 1178));

                // The only connector in this run built with true as its last argument.
                determineConnectionsStub_List.Add(new HandoverDataConnector(8, 0xD, DataDirection.Out, true));

                determineTimerStubStub_List.Add(new HandoverDataTimer(1, 8, DataDirection.In));
                determineConnectionsStub_List.Add(new HandoverDataConnector(2, 0x9, DataDirection.In, false));
                determineMemoryStub_List.Add(new HandoverDataMemoryStub(3, 0xC7, DataDirection.In));


               

                Process_AppModule(project, activePort, aPPModulList, BinaryData, buildErrorList);

                // Exactly one error, of the address kind; a second error of any kind fails the
                // count.
                Assert.AreEqual(1, buildErrorList.Count, " Es wurde nicht genau ein Error gemeldet");
                Assert.AreEqual(Build_Error_Generate_Process_AppModule_AddressInvalid, buildErrorList[0].MessageId);



                // Every item list and the error list are cleared so the second run sees only the
                // items added next; BinaryData, the call list and the port are reused as they are.
                determineConnectionsStub_List.Clear();
                determineMemoryStub_List.Clear();
                determineTimerStubStub_List.Clear();
                determineConfigurationStub_List.Clear();
                buildErrorList.Clear();

               // test wrong adress of all configurationdata, but the empty one is correct:
                determineConnectionsStub_List.Add(new HandoverDataConnector(1, 0x64, DataDirection.Out, false));
                // First arguments in the second run: Out items 1 and 5 from connections, 2 from
                // memory and 3 from timer; the constant 4; In items 1 from timer, 6 from
                // connections and 3 from memory. Compared with the first run, the constant moves
                // from 7 to 4 and the connectors from 8 and 2 to 5 and 6.
                determineMemoryStub_List.Add(new HandoverDataMemoryStub(2, 0xC7, DataDirection.Out));
                determineTimerStubStub_List.Add(new HandoverDataTimer(3, 8, DataDirection.Out));

                determineConfigurationStub_List.Add(new HandoverDataConstant(4, 1178));

                determineConnectionsStub_List.Add(new HandoverDataConnector(5, 0xD, DataDirection.Out, true));

                determineTimerStubStub_List.Add(new HandoverDataTimer(1, 8, DataDirection.In));
                determineConnectionsStub_List.Add(new HandoverDataConnector(6, 0x9, DataDirection.In, false));
                determineMemoryStub_List.Add(new HandoverDataMemoryStub(3, 0xC7, DataDirection.In));
              

                // A second call on the same project, port, call list and byte list; the outcome is
                // again judged only by the error list.
                Process_AppModule(project, activePort, aPPModulList, BinaryData, buildErrorList);

                // Same expectation as the first run: one address error and no other.
                Assert.AreEqual(1, buildErrorList.Count, " Es wurde nicht genau ein Error gemeldet");
                Assert.AreEqual(Build_Error_Generate_Process_AppModule_AddressInvalid, buildErrorList[0].MessageId);

            }

            /// <summary>
            /// An IProjectCore that exposes only the base object provider and the GetCore entry
            /// point; every other member throws, so Process_AppModule must not touch them in these
            /// tests.
            /// </summary>
            private class ProjectStub : IProjectCore
            {

                /// <summary>
                /// Public so a test can set FindStub directly; the interface property returns this
                /// same instance.
                /// </summary>
                public BaseObjectProviderStub baseObjectProviderStub = new BaseObjectProviderStub();

                public iBaseObjectProvider BaseObjectProvider
                {
                    get { return baseObjectProviderStub; }
                    // Replacing the provider throws; tests change baseObjectProviderStub in place
                    // instead.
                    set { throw new System.NotImplementedException(); }
                }

                /// <summary>
                /// Returned by GetCore and leads on to the active connector stub.
                /// </summary>
                public ProjectGetStub GetStub = new ProjectGetStub();
                public IProjectGetCore GetCore
                {
                    get { return GetStub; }
                }

                public System.Collections.ObjectModel.ObservableCollection<IProjectCore> CombinationProjects
                {
                    get { throw new System.NotImplementedException(); }
                }

                public bool IsCombination
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }

                public void SetResourceMapping(int Index, int Mapping)
                {
                    throw new System.NotImplementedException();
                }

                public string Name
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }

                public IUpdateResult Update(iDataItem itemToUpdate)
                {
                    throw new System.NotImplementedException();
                }

                public string GetBindedBaseTableName(string bindTableName, int bindIndex)
                {
                    throw new System.NotImplementedException();
                }

                public void EnableUndo(IUndoAddData undo)
                {
                    throw new System.NotImplementedException();
                }
            }

            /// <summary>
            /// Only ActiveConnector returns an object; every other query group throws.
            /// </summary>
            private class ProjectGetStub : IProjectGetCore
            {
                public ProjectGetActiveConnectorStub activeConnectorStub = new ProjectGetActiveConnectorStub();

                public iProjectGetActiveConnector ActiveConnector
                {
                    get { return activeConnectorStub; }
                }

                public iProjectGetPassiveAppModule PassiveAppModul
                {
                    get { throw new NotImplementedException(); }
                }

                public iProjectGetPassiveDevice PassiveDevice
                {
                    get { throw new NotImplementedException(); }
                }

                public iProjectGetActivePort ActivePort
                {
                    get { throw new NotImplementedException(); }
                }

                public iProjectGetBaseObject BaseObject
                {
                    get { throw new NotImplementedException(); }
                }

                public IProjectGetResources Resources
                {
                    get { throw new NotImplementedException(); }
                }

                public IProjectGetDeviceInitDataSafetyOutputDelay DeviceInitDataSafetyOutputDelay
                {
                    get { throw new NotImplementedException(); }
                }

                public iProjectGetCombinationProject CombinationProject
                {
                    get { throw new NotImplementedException(); }
                }

                public IProjectGetAppConfigItem AppConfigItem
                {
                    get { throw new NotImplementedException(); }
                }

                public iProjectGetDeviceInitDataInput DeviceInitDataInput
                {
                    get { throw new NotImplementedException(); }
                }

                public iProjectGetDeviceInitDataFastSwitchOffElement DeviceInitDataFastSwitchOffElement
                {
                    get { throw new NotImplementedException(); }
                }

                public iProjectGetDeviceInitDataEncoderCounter DeviceInitDataEncoderCounter
                {
                    get { throw new NotImplementedException(); }
                }

                public IProjectGetDeviceInitDataOutputCouplingElement DeviceInitDataOutputCouplingElement
                {
                    get { throw new NotImplementedException(); }
                }

                public iProjectGetPassivePort PassivePort
                {
                    get { throw new NotImplementedException(); }
                }

                public iProjectGetPassiveCombinations PassiveCombination
                {
                    get { throw new NotImplementedException(); }
                }

                public IProjectGetDeviceConfigData DeviceConfigData
                {
                    get { throw new NotImplementedException(); }
                }
            }

            /// <summary>
            /// Every query throws, so code can obtain this object but cannot call any method on it
            /// without failing the test.
            /// </summary>
            private class ProjectGetActiveConnectorStub : iProjectGetActiveConnector
            {
                public List<iActiveConnector> All()
                {
                    throw new NotImplementedException();
                }

                public iActiveConnector AtGridPoint(GridPoint point)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveConnector> ByBinding(string bindTableName, int bindIndex)
                {
                    throw new NotImplementedException();
                }

                public iActiveConnector ByBindingAndConnectorLink(string bindTableName, int bindIndex, int ConnectorLink)
                {
                    throw new NotImplementedException();
                }

                public iActiveConnector ByIndex(int index)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveConnector> OfActivePort(iActivePort theport)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveConnector> OfActivePort(iActivePort theport, bool isSource)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveConnector> WithSamePassivePort(iActiveConnector activeConnector)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveConnector> WithStatus(iStatus status)
                {
                    throw new NotImplementedException();
                }

                public int CountWithNet(int net)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveConnector> WithNet(int net)
                {
                    throw new NotImplementedException();
                }

                public iActiveConnector NetSource(int net)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveConnector> AllNotConnected()
                {
                    throw new NotImplementedException();
                }

                public iActiveConnector LastInTable()
                {
                    throw new NotImplementedException();
                }

                public int CountDeviceActiveConnectors
                {
                    get { throw new NotImplementedException(); }
                }

                public iActiveConnector CombinationConnectorWithNet(int Net)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveConnector> AllNeedRouting()
                {
                    throw new NotImplementedException();
                }


                

                public iActiveConnector SubNetSource(iActiveConnector actCon)
                {
                    throw new NotImplementedException();
                }
            }

            /// <summary>
            /// Find records the requested id and returns FindStub whatever the id, so a test
            /// controls the result and can read the id afterwards; everything else throws.
            /// </summary>
            private class BaseObjectProviderStub : iBaseObjectProvider
            {
                public string RequestedBaseObjectId = "";

                public IBaseIdObject FindStub;

                public void Add(iBaseObject newBaseObject)
                {
                    throw new NotImplementedException();
                }

                public iBaseObject[] AllBaseObjects
                {
                    get { throw new NotImplementedException(); }
                    
                }

                public iBaseObject[] AllowedBaseObjects
                {
                    get { throw new NotImplementedException(); }
                }

                public byte MaxSlaveCount
                {
                    get { throw new NotImplementedException(); }
                    private set { throw new NotImplementedException(); }
                }

                public iBaseDeviceMaster CurrentMasterDevice
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Declared because the interface requires it; nothing in this stub raises it.
                /// </summary>
                public event DelegateBaseObjectProviderAllowedBaseObjectsChanged EventAllowedBaseObjectsChanged;

                public IBaseIdObject Find(string baseObjectID)
                {
                    // Stored before returning, so the id passed in can still be read after the
                    // call.
                    RequestedBaseObjectId = baseObjectID;
                    // Null unless a test has assigned it; once set, every Find returns that same
                    // object.
                    return FindStub;
                }

                public void NewMasterDeviceSet(int MasterDeviceUID)
                {
                    throw new NotImplementedException();
                }

                public bool IsAppModuleAllowed(IBaseDevice masterDevice, IBaseAppModule moduleNumber)
                {
                    throw new NotImplementedException();
                }

                public bool IsDeviceAllowed(int MasterDeviceUID, int DeviceUID)
                {
                    throw new NotImplementedException();
                }
            }


            private partial class BaseAppModuleStub : IBaseAppModule
            {

                /// <summary>
                /// Tests store the four CRC bytes here; it is a plain field, since an interface
                /// cannot declare fields.
                /// </summary>
                public byte[] Test_Crc;

                public bool AesEncrypted
                {
                    get { throw new NotImplementedException(); }
                }

                public uint AnzahlFixInputs
                {
                    get { throw new NotImplementedException(); }
                }

                public uint AnzahlMaxInputs
                {
                    get { throw new NotImplementedException(); }
                }

                public string BinaryFile
                {
                    get { throw new NotImplementedException(); }
                }

                public string BinaryFileSimulation
                {
                    get { throw new NotImplementedException(); }
                }

                public IBaseAppConfig Configuration
                {
                    get { throw new NotImplementedException(); }
                }

                public iBaseImage Icon
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// The only working interface member; the tests set it to 12 to match the middle
                /// call entry.
                /// </summary>
                public int ModuleNumber { get; set; }

                public bool PageAlign
                {
                    get { throw new NotImplementedException(); }
                }

                public IBaseResourceRequest[] Resources
                {
                    get { throw new NotImplementedException(); }
                }

                public bool UploadCpu1
                {
                    get { throw new NotImplementedException(); }
                }

                public bool UploadCpu2
                {
                    get { throw new NotImplementedException(); }
                }

                public string Version
                {
                    get { throw new NotImplementedException(); }
                }

                public iBasePort[] Ports
                {
                    get { throw new NotImplementedException(); }
                }

                public IBaseIdObject Find(string Id)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// An explicit implementation, reachable only through an IBaseAppModule reference;
                /// it throws like the others.
                /// </summary>
                IModul IBaseAppModule.GenerateModul()
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Id throws, so in these tests the module can be identified only through
                /// ModuleNumber.
                /// </summary>
                public string Id
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Throws, so Process_AppModule must not go past the module to its owner in these
                /// tests.
                /// </summary>
                public IBaseIdObject Owner
                {
                    get { throw new NotImplementedException(); }
                }

                public eBaseAvailability Availability
                {
                    get { throw new NotImplementedException(); }
                }
            }
        }
    }
}
