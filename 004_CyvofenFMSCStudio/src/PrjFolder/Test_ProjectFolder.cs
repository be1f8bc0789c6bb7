/*
 * These NUnit tests drive ProjectFolder through the testProjectFolder subclass. Its Test_* members
 * replace SaveToFile and the GUI factories for USB device selection, transfer progress and hash
 * confirmation, and they record how each was called. Each test builds a folder from the shared
 * fixture fields such as _BopMain, _Log and _ProjectStub, and puts stub builds into _buildMain and
 * _buildVerification. It then calls one entry point: SaveToDevice, AttachMainProject, the IsSaved
 * setter or a change handler. Together the SaveToDevice tests trace its path: save to file if
 * unsaved, check the main build can upload, choose a device, then hand every module to the
 * transfer GUI.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Testing;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Communication;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Core.Wrappers;
using Cyvofen.Core.Logging;
using System.Windows;

namespace Cyvofen.FMSCStudio.PrjFolder
{
    public partial class ProjectFolder
    {
        /// <summary>
        /// Testlcasses for <see cref="ProjectFolder"/>
        /// </summary>
        public partial class Test_ProjectFolder
        {
            #region Test_SaveToDevice
            /// <summary>
            /// Projekt wurde noch nicht gespeichert => fehlende Gültigkeit
            /// SaveToFile wird aufgerufen
            /// 
            /// Der Build ist nicht gültig 
            /// Die Methoden ProjectFolder.createUsbDeviceSelectionGui und ProjectFolder.createTransferProgressGui werden nicht aufgerufen
            /// 
            /// Rückgabewert muss false sein
            /// </summary>
            [Test]
            public void Test_SaveToDevice_ProjectNotSaved_SaveToFile_BuildNotExecutable()
            {
                //ARRANGE
                testProjectFolder testFolder = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log,new Size(10,10),false, _FdServiceStub, _FsServiceStub);
                // Leaving the project unsaved with an empty file name forces SaveToDevice down its
                // save-to-file branch before anything else.
                testFolder.IsSaved = false;
                testFolder.FileName = string.Empty;
                // With the override on, SaveToFile only records its call and file name.
                // Test_SaveToFile_IsSavedResult then decides what IsSaved becomes afterwards.
                testFolder.Test_SaveToFile_Override = true;
                testFolder.Test_SaveToFile_IsSavedResult = true;


                // The main build stub is the gate for the upload. Its CanUpload answer, false
                // here, is what stops SaveToDevice before any device dialog is created.
                var mainBuild = new BuildMainStub();
                // The same local first feeds the CanUpload stub (false) and then holds the
                // SaveToDevice result.
                var result = false;
                mainBuild.Test_CanUpload_Returns = result;
                testFolder._buildMain = mainBuild;

                //ACT
                result = testFolder.SaveToDevice();

                //ASSERT
                Assert.IsFalse(result, "Kein gültiger Build erwartet");
                // IsSaved is true only because the stubbed SaveToFile was set to report success.
                // So the save step still runs even though the build later blocks the upload.
                Assert.IsTrue(testFolder.IsSaved, "Soll gesichert sein");
                Assert.IsTrue(testFolder.Test_SaveToFile_Called, "SaveToFile soll nicht aufgerufen werden");
                // FileName was empty, so SaveToFile is expected to be called with a null or empty
                // name.
                Assert.That(testFolder.Test_SaveToFile_Filename, NUnit.Framework.Is.Null.Or.Empty, "SaveToFile wurde mit fascher Dateiname aufgerufen");
                // A build that cannot upload must end the method before either GUI factory is
                // touched.
                Assert.IsFalse(testFolder.Test_createUsbDeviceSelectionGui_Called, "Die Methode ProjectFolder.createUsbDeviceSelectionGui wurde nicht aufgerufen");
                Assert.IsFalse(testFolder.Test_createUsbTransferProgressGui_Called, "Die Methode ProjectFolder.createTransferProgressGui wurde nicht aufgerufen");
            }

            /// <summary>
            /// Projekt wurde noch nicht gespeichert => fehlende Gültigkeit
            /// SaveToFile wird aufgerufen
            /// 
            /// Der Build ist gültig 
            /// Es wird keine Downloadoperation gestartet
            /// 
            /// Rückgabewert muss false sein
            /// </summary>
            [Test]
            public void Test_SaveToDevice_ProjectNotSaved_SaveToFile_BuildExecutable_CancelUpload()
            {
                //ARRANGE
                testProjectFolder testFolder = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log, new Size(10, 10), false, _FdServiceStub, _FsServiceStub);
                // This is the same unsaved start as the first test, but the build can now upload,
                // so control reaches device selection.
                testFolder.IsSaved = false;
                testFolder.FileName = string.Empty;
                testFolder.Test_SaveToFile_Override = true;
                testFolder.Test_SaveToFile_IsSavedResult = true;

                // One module is enough here, because the run never gets as far as passing modules
                // to an upload.
                var modlist = new List<IModul>();
                modlist.Add(new ModulStub()); 

                var mainBuild = new BuildMainStub();
                mainBuild.Test_GetModules_Return = modlist.ToArray(); 
                
                var result = true;
                mainBuild.Test_CanUpload_Returns = result;
                testFolder._buildMain = mainBuild;

                //Geräteauswahl
                UsbActions ac = UsbActions.ExecuteSaveProject; 
                // The device dialog stub is built from the device objects of the main base object
                // provider, an empty connected-device list and the folder itself.
                var availableDevices = testFolder.BaseObjectProviderMain.AllBaseObjects.OfType<IBaseDevice>().ToArray();
                var deviceManager = new ConnectedDeviceManagerStub();
                deviceManager.Test_ConnectedDevices = new List<IConnectedDevice>();
                UsbDeviceSelectionGuiStub uDevGuiStub = new UsbDeviceSelectionGuiStub(ac, availableDevices, deviceManager, testFolder);
                // With no selected device, SaveToDevice has nothing to transfer to. It returns
                // false without creating the transfer progress GUI.
                uDevGuiStub.Test_SelectedUsbDevice = null;
                uDevGuiStub.Test_ShowDialog_Return = false;
                // The folder's factory hands back this stub, so the test can later check that
                // ShowDialog was called on it.
                testFolder.Test_createUsbDeviceSelectionGui_Returns = uDevGuiStub;

                //HashConfirm
                ShowAndConfirmHashStub hashConfirmStub = new ShowAndConfirmHashStub();
                // The hash confirmation view model and view are supplied here, but this test
                // asserts nothing about them.
                testFolder.Test_ShowAndConfirmHashViewModel = hashConfirmStub;
                ShowAndConfirmHashViewStub hashConfirmView = new ShowAndConfirmHashViewStub();
                testFolder.Test_ShowAndConfirmHashView = hashConfirmView;


                //ACT + ASSERT
                Assert.IsFalse(testFolder.SaveToDevice(), "wrong result");
                // SaveToFile still runs first, even though the upload is abandoned at device
                // selection.
                Assert.IsTrue(testFolder.Test_SaveToFile_Called, "SaveToFile soll aufgerufen werden");
                Assert.That(testFolder.Test_SaveToFile_Filename, NUnit.Framework.Is.Null.Or.Empty, "SaveToFile wurde mit fascher Dateiname aufgerufen");
                Assert.IsTrue(testFolder.Test_createUsbDeviceSelectionGui_Called, "Die Methode ProjectFolder.createUsbDeviceSelectionGui wurde nicht aufgerufen");
                Assert.IsTrue(uDevGuiStub.Test_ShowDialog_Called, "Geräteauswahl Dialog wurde nicht angezeigt");
                // Without a selected device the transfer progress factory must not be called.
                Assert.IsFalse(testFolder.Test_createUsbTransferProgressGui_Called, "Die Methode ProjectFolder.createTransferProgressGui wurde nicht aufgerufen");
            }

            /// <summary>
            /// Projekt wurde noch nicht gespeichert => fehlende Gültigkeit
            /// SaveToFile wird aufgerufen
            /// 
            /// Der Build ist gültig 
            /// Es wird eine Downloadoperation ausgeführt die erfolgreich beendet wird
            /// 
            /// Rückgabewert muss true sein
            /// </summary>
            [Test]
            public void Test_SaveToDevice_ProjectNotSaved_SaveToFile_BuildExecutable_UploadOK()
            {
                //ARRANGE
                testProjectFolder testFolder = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log, new Size(10, 10), false, _FdServiceStub, _FsServiceStub);
                // This is the success path: the project is unsaved, the build can upload, a device
                // is chosen and the transfer completes.
                testFolder.IsSaved = false;
                testFolder.FileName = string.Empty;
                testFolder.Test_SaveToFile_Override = true;
                testFolder.Test_SaveToFile_IsSavedResult = true;

                //Module erstellen
                var moduleList = new List<IModul>()
                {
                    new ModulStub(),
                    new ModulStub()
                };
                // The verification build gets its own two modules. The upload must receive the
                // modules of both builds, four in total.
                var verificationList = new List<IModul>()
                {
                    new ModulStub(),
                    new ModulStub()
                };
 
                // The main build supplies moduleList and answers CanUpload with true. The
                // verification build supplies verificationList.
                var mainBuild = new BuildMainStub();
                var verificationMainBuild = new BuildVerificationStub(); 
                mainBuild.Test_GetModules_Return = moduleList.ToArray();
                var result = true;
                mainBuild.Test_CanUpload_Returns = result;
                verificationMainBuild.Test_GetModules_Return = verificationList.ToArray(); 
                 
                testFolder._buildMain = mainBuild;
                testFolder._buildVerification = verificationMainBuild;
                // allModules is the expected upload list: two main modules followed by two
                // verification modules.
                List<IModul> allModules = new List<IModul>();
                allModules.AddRange(moduleList);
                allModules.AddRange(verificationList); 

                //Geräteauswahl
                UsbActions ac = UsbActions.ExecuteSaveProject; 
                // The device dialog is wired the same way as in the cancel test, but this time it
                // returns a real selected device.
                var availableDevices = testFolder.BaseObjectProviderMain.AllBaseObjects.OfType<IBaseDevice>().ToArray();
                var deviceManager = new ConnectedDeviceManagerStub();
                deviceManager.Test_ConnectedDevices = new List<IConnectedDevice>();
                UsbDeviceSelectionGuiStub uDevGuiStub = new UsbDeviceSelectionGuiStub(ac, availableDevices, deviceManager, testFolder);
                // This exact instance must come back as the argument to the transfer progress
                // factory.
                ConnectedDeviceStub selectedDevice = new ConnectedDeviceStub();
                uDevGuiStub.Test_SelectedUsbDevice = selectedDevice;
                // The dialog result is false, yet these tests still expect the upload, so the run
                // hinges on the selected device being non-null.
                uDevGuiStub.Test_ShowDialog_Return = false;
                testFolder.Test_createUsbDeviceSelectionGui_Returns = uDevGuiStub;

                //Transferoperation
                UsbTransferProgressGuiStub progressStub = new UsbTransferProgressGuiStub(selectedDevice);
                // A download that is not cancelled and a ShowDialog that returns true let
                // SaveToDevice report success.
                progressStub.Test_DownloadProject_IsCancelled = false;
                progressStub.Test_ShowDialog_Return = true;
                testFolder.Test_createUsbTransferProgressGui_Returns = progressStub;

                //HashConfirm
                ShowAndConfirmHashStub hashConfirmStub = new ShowAndConfirmHashStub();
                testFolder.Test_ShowAndConfirmHashViewModel = hashConfirmStub;
                ShowAndConfirmHashViewStub hashConfirmView = new ShowAndConfirmHashViewStub();
                testFolder.Test_ShowAndConfirmHashView = hashConfirmView;

                //ACT + ASSERT
                Assert.IsTrue(testFolder.SaveToDevice(), "wrong upload result");
                // The save step still precedes device selection on the success path.
                Assert.IsTrue(testFolder.Test_SaveToFile_Called, "SaveToFile soll nicht aufgerufen werden");
                Assert.That(testFolder.Test_SaveToFile_Filename, NUnit.Framework.Is.Null.Or.Empty, "SaveToFile wurde mit fascher Dateiname aufgerufen");
                Assert.IsTrue(testFolder.Test_createUsbDeviceSelectionGui_Called, "Die Methode ProjectFolder.createUsbDeviceSelectionGui wurde nicht aufgerufen");
                Assert.IsTrue(uDevGuiStub.Test_ShowDialog_Called, "Geräteauswahl Dialog wurde nicht angezeigt");
                Assert.IsTrue(testFolder.Test_createUsbTransferProgressGui_Called, "Die Methode ProjectFolder.createTransferProgressGui wurde nicht aufgerufen");
                // The device picked in the selection dialog is what the folder passes on to the
                // transfer GUI factory.
                Assert.AreEqual(selectedDevice, testFolder.Test_createUsbTransferProgressGui_Device, "Falsche Parameter wurde an ProjectFolder.createTransferProgressGui übergeben");
                Assert.IsTrue(progressStub.Test_UploadProject_Called, "Die Methode UsbTransferProgressGui.UploadProject wurde nicht aufgerufen");
                // The counts must match: four modules expected, two from each build, so the upload
                // list must hold no more and no fewer.
                Assert.AreEqual(allModules.Count, progressStub.Test_UploadProject_Module.Count, "Falsche Modulliste wurde an UploadProject Methode übergeben");
                // Each expected module is checked for membership only. The order in which the
                // builds' modules are merged is not asserted.
                foreach (var mod in allModules)
                {
                    Assert.Contains(mod, progressStub.Test_UploadProject_Module, "Falsche Modulliste wurde an UploadProject Methode übergeben");
                }
                // The transfer dialog has to be shown after UploadProject has been given the
                // modules.
                Assert.IsTrue(progressStub.Test_ShowDialog_Called, "Die Methode UsbTransferProgressGui.ShowDialog wurde nicht aufgerufen"); 
            }
            /// <summary>
            /// FFolder ist gültig und gespeichert
            /// Alle Module des Buildlist werden als übergabeparameter verwendet,
            /// </summary>
            [Test]
            public void Test_SaveToDevice_ShowAndConfirmHash()
            {
                //ARRANGE
                testProjectFolder testFolder = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log, new Size(10, 10), false, _FdServiceStub, _FsServiceStub);
                
                //Module erstellen
                var moduleList = new List<IModul>()
                {
                    new ModulStub(),
                    new ModulStub()
                };
                // The main and verification builds are set up as on the success path, so the hash
                // confirmation step is reached with a full module set.
                var verificationList = new List<IModul>()
                {
                    new ModulStub(),
                    new ModulStub()
                };
 
                var mainBuild = new BuildMainStub();
                var verificationMainBuild = new BuildVerificationStub(); 
                mainBuild.Test_GetModules_Return = moduleList.ToArray();
                var result = true;
                mainBuild.Test_CanUpload_Returns = result;
                verificationMainBuild.Test_GetModules_Return = verificationList.ToArray(); 
                 
                testFolder._buildMain = mainBuild;
                testFolder._buildVerification = verificationMainBuild;
                List<IModul> allModules = new List<IModul>();
                allModules.AddRange(moduleList);
                allModules.AddRange(verificationList);

                // With IsSaved true and a file name set, this run starts from an already saved
                // project.
                testFolder.IsSaved = true;
                testFolder.FileName = "c:\\some\\filepath";
                // SaveToFile is still overridden so that no real file access can happen if it is
                // reached.
                testFolder.Test_SaveToFile_Override = true;

                //Geräteauswahl
                UsbActions ac = UsbActions.ExecuteSaveProject; 
                var availableDevices = testFolder.BaseObjectProviderMain.AllBaseObjects.OfType<IBaseDevice>().ToArray();
                var deviceManager = new ConnectedDeviceManagerStub();
                deviceManager.Test_ConnectedDevices = new List<IConnectedDevice>();
                UsbDeviceSelectionGuiStub uDevGuiStub = new UsbDeviceSelectionGuiStub(ac, availableDevices, deviceManager, testFolder);
                ConnectedDeviceStub selectedDevice = new ConnectedDeviceStub();
                uDevGuiStub.Test_SelectedUsbDevice = selectedDevice;
                // Unlike the success test, this dialog returns true. Combined with the selected
                // device, this carries the run up to hash confirmation.
                uDevGuiStub.Test_ShowDialog_Return = true;
                testFolder.Test_createUsbDeviceSelectionGui_Returns = uDevGuiStub;

                //Transferoperation
                UsbTransferProgressGuiStub progressStub = new UsbTransferProgressGuiStub(selectedDevice);
                // The progress stub here has no ShowDialog result set. This test only looks at
                // what the hash confirmation received.
                progressStub.Test_DownloadProject_IsCancelled = false;
                testFolder.Test_createUsbTransferProgressGui_Returns = progressStub;

                //HashConfirm
                ShowAndConfirmHashStub hashConfirmStub = new ShowAndConfirmHashStub();
                // The view model stub must be the exact object the folder uses, which shows it is
                // obtained through the overridable factory.
                testFolder.Test_ShowAndConfirmHashViewModel = hashConfirmStub;
                ShowAndConfirmHashViewStub hashConfirmView = new ShowAndConfirmHashViewStub();
                testFolder.Test_ShowAndConfirmHashView = hashConfirmView;

                //ACT 
                testFolder.SaveToDevice();

                //ASSERT
                Assert.AreEqual(testFolder.BuildMain, testFolder.Test_ShowAndConfirmHashView_UsedMainBuild, "Falscher übergabeparameter");
                // The hash view must receive the folder's BuildMain and the device chosen in the
                // selection dialog.
                Assert.AreEqual(selectedDevice, testFolder.Test_ShowAndConfirmHashView_UsedDevice, "Falsches Device");
                // AreSame requires reference identity: the folder must use the injected stub, not
                // a newly constructed view model.
                Assert.AreSame(hashConfirmStub, testFolder.Test_UsedViewModel, "create Methode wurde nicht genutzt");
            }

            #endregion Test_SaveToDevice

            #region Test_attachMainProject
            /// <summary>
            /// Vorbereitung mehrere Objekte die von anderen Methoden aufgerufen werden sollen
            /// ausführung
            /// prüfung vorhandensein der Projektliste
            /// prüfung  Ereignise registriert
            /// prüfung ausgelößt der Ereignise
            /// </summary>
            [Test]
            public void Test_attachMainProject()
            {
                //ARRANGE
                NotifyCollectionChangedEventArgs collectionChangedArgs = null;
                // _BopMain is a shared fixture field. Clearing its record first makes the count of
                // 1 below reflect only this AttachMainProject call.
                _BopMain.Test_NewMasterDeviceSet.Clear();
                testProjectFolder testfolder = new testProjectFolder(_BopMain,_BopCombi, _BopSimu, null, _Log, new Size(10,10),false, _FdServiceStub, _FsServiceStub);
                // With the override off, the folder's own attach logic runs.
                testfolder.Test_attachMainProject_Override = false;

                //stubs initialisieren
                _BopMain.Test_BaseObjects.Add(new BaseDeviceStub
                    {
                        Test_SerialNumber = 12,
                        Test_Tag = "Cyvofen_Id_DeviceSlave"
                    });
                // Only this master-type object should be reported as the new master. The expected
                // value 123 is its serial number.
                _BopMain.Test_BaseObjects.Add(new BaseDeviceMasterStub
                    {
                        Test_SerialNumber = 123,
                        Test_Tag = "Cyvofen_Id_DeviceMaster"
                    });

                // Three combination projects are added after clearing, so the attach can announce
                // them as a single Add change carrying three items.
                _ProjectStub.CombinationProjects.Clear();
                _ProjectStub.CombinationProjects.Add(new CombinationProjectStub());
                _ProjectStub.CombinationProjects.Add(new CombinationProjectStub());
                _ProjectStub.CombinationProjects.Add(new CombinationProjectStub());
                 
                //add a master device to our main Project resource
                _ProjectStub.Test_Get.Test_PassiveDevice.Test_All.Add(new PassiveDeviceStub { Id = "Cyvofen_Id_DeviceMaster" });
                _ProjectStub.Test_Get.Test_PassiveDevice.Test_All.Add(new PassiveDeviceStub { Id = "Cyvofen_Id_DeviceSlave" });

                // Test mode makes GetInstance return an AccessManagementStub. The stub records how
                // often SetPreCheckedModeToProject is called and which main project was set at
                // that moment.
                AccessManagement.StartTestMode();
                AccessManagementStub accessManagement = (AccessManagementStub)AccessManagement.GetInstance();
                //events registrieren
                bool isRaisedProjectResourceChanged = false;
                // Each of the three handlers only flips a flag, or in the case of the last one
                // also keeps the args, so the assertions can see which events fired.
                testfolder.EventProjectResourceChanged += (o, type, quantity, used) => isRaisedProjectResourceChanged = true;
                bool isRaisedMainProjectAttached = false;
                testfolder.EventNewMainProjectAttached += () => isRaisedMainProjectAttached = true;
                bool isRaisedCombinationListChanged = false;
                // The arguments are captured to verify the action, the item count and the item
                // order of the combination list notification.
                testfolder.EventCombinationListChanged +=
                    (o, args) =>
                    {
                        isRaisedCombinationListChanged = true;
                        collectionChangedArgs = args;
                    };
                //ACT
                testfolder.AttachMainProject(_ProjectStub, testfolder.PasswortSchutzModule);

                //ASSERT
                Assert.AreEqual(1, _BopMain.Test_NewMasterDeviceSet.Count(),"Falsche Anzahl von MasterDevice Meldungen");
                // Only the master device's serial 123 is expected. The slave with serial 12 must
                // not be reported as master.
                Assert.AreEqual(123, _BopMain.Test_NewMasterDeviceSet[0],"Falsche DeviceUID gesetzt");
                Assert.AreEqual(_ProjectStub, testfolder._project, "MainProjekt wurde nicht in ProjektFolder gespeichert");
                // EventTester checks by handler name that the folder subscribed to the combination
                // list, the project change event and the resource change event.
                var result = EventTester.IsHandlerRegisteredToEvent(_ProjectStub.CombinationProjects, "CollectionChanged", "OnEventCombinationListChanged");
                Assert.IsTrue(result,"Die Methode wurde nicht auf Ereigniss angemeldet");
                result = EventTester.IsHandlerRegisteredToEvent(_ProjectStub, "EventProjectIsChanged", "handler_MainProjectIsChanged");
                Assert.IsTrue(result, "Die Methode wurde nicht auf Ereigniss angemeldet");
                result = EventTester.IsHandlerRegisteredToEvent(_ProjectStub.Resources,  "EventProjectResourceChanged", "OnEventProjectResourceChanged");
                Assert.IsTrue(result, "Die Methode wurde nicht auf Ereigniss angemeldet");


                // Attaching must raise all three folder events at least once.
                Assert.IsTrue(isRaisedProjectResourceChanged, "EventProjectResourcesChanged wurde nicht ausgelößt");
                Assert.IsTrue(isRaisedMainProjectAttached, "EventNewMainProjectAttached wurde nicht ausgelößt");
                Assert.IsTrue(isRaisedCombinationListChanged, "EventCombinationListChanged wurde nicht ausgelößt");
                // The combination list is announced as one Add containing all three projects, in
                // the same order as the project's list.
                Assert.AreEqual(NotifyCollectionChangedAction.Add, collectionChangedArgs.Action, "falsche Action gesendet");
                Assert.AreEqual(3, collectionChangedArgs.NewItems.Count,"falsche Anzahl von neuen items gesendet");
                Assert.AreSame(_ProjectStub.CombinationProjects[0], collectionChangedArgs.NewItems[0],"falsches Item gesendet an pos 0");
                Assert.AreSame(_ProjectStub.CombinationProjects[1], collectionChangedArgs.NewItems[1], "falsches Item gesendet an pos 1");
                Assert.AreSame(_ProjectStub.CombinationProjects[2], collectionChangedArgs.NewItems[2], "falsches Item gesendet an pos 2");

                // The mainProjectAtCallTime check shows that _project was already assigned when
                // SetPreCheckedModeToProject ran, and the second assertion requires it to run
                // exactly once.
                Assert.AreSame(_ProjectStub, accessManagement.mainProjectAtCallTime, "SetPreCheckedModeToProject wurde zu früh aufgerufen");
                Assert.AreEqual(1, accessManagement.callsToSetPreCheckedModeToProject, "SetPreCheckedModeToProject wurde nicht genau 1 mal aufgerufen");
            }
            #endregion Test_attachMainProject

            #region Test_IsSaved
            /// <summary>
            /// Assigning IsSaved its current value must leave it unchanged and raise no
            /// EventFileSavedStateChanged.
            /// </summary>
            [Test]
            public void Test_IsSaved_NoValueChange()
            {
                //ARRANGE
                testProjectFolder testfolder = new testProjectFolder(_BopMain,_BopCombi, _BopSimu, null, _Log, new Size(10,10),false, _FdServiceStub, _FsServiceStub);
                bool isRaised = false;
                testfolder.EventFileSavedStateChanged += (filename, saveState) => isRaised = true;
                // Whatever the initial state is, it is written back unchanged. The test does not
                // depend on a particular default.
                bool state = testfolder.IsSaved;

                //ACT 
                testfolder.IsSaved = state;

                //ASSERT
                Assert.AreEqual(state, testfolder.IsSaved, "Wert muss nicht geändert sein");
                Assert.IsFalse(isRaised, "Als Wert wird nicht verändert, kein Ereigniss soll ausgelöst werden");
            }

            /// <summary>
            /// Setting IsSaved to true must clear the main project's IsChanged flag and report the
            /// file name and the new state through the event.
            /// </summary>
            [Test]
            public void Test_IsSaved_SetTrue()
            {
                //ARRANGE
                testProjectFolder testfolder = new testProjectFolder(_BopMain,_BopCombi, _BopSimu, null, _Log, new Size(10,10),false, _FdServiceStub, _FsServiceStub);

                //externe methoden stubben
                testfolder.Test_IsSaved_Override = false;

                //event registrieren
                bool eventIsRaised = false;
                // The captured values start out as an empty name and false, so only a real event
                // call can make them match the expected FileName and true.
                string eventFilename = string.Empty;
                bool eventSaveState = false;
                testfolder.EventFileSavedStateChanged += (filename, saveState) =>
                {
                    eventIsRaised = true;
                    eventFilename = filename;
                    eventSaveState = saveState;
                };
                // The state is first forced to the opposite value, and IsChanged to true, so the
                // final assignment is an actual change of both.
                bool val = true;

                //falscher wert setzen
                if (testfolder.IsSaved == val)
                    testfolder.IsSaved = !val;

                //sichergehen dass das IsChanged des MainProjectes true ist
                if (((iProject)testfolder.MainProject).IsChanged == false)
                    ((iProject)testfolder.MainProject).IsChanged = true;

                //pfad setzen
                testfolder.FileName = "c:\\some\\file.txt";

                //ACT
                testfolder.IsSaved = val;

                //ASSERT
                Assert.AreEqual(val, testfolder.IsSaved, "Wert muss nicht geändert sein");
                // Marking the folder saved resets the main project's IsChanged to false.
                Assert.IsFalse(((iProject)testfolder.MainProject).IsChanged, "Wert muss auf false gesetzt sein");
                Assert.IsTrue(eventIsRaised, "Als Wert wird auf TRUE verändert, ein Ereigniss soll ausgelöst werden");
                // The event carries the folder's current FileName, which was set before the
                // assignment.
                Assert.AreEqual(testfolder.FileName, eventFilename, "Falscher Parameter wurde Event übergegeben");
                Assert.AreEqual(val, eventSaveState, "Falscher Parameter wurde Event übergegeben");
            }

            /// <summary>
            /// Setting IsSaved to false must raise the event with false but leave the main
            /// project's IsChanged untouched.
            /// </summary>
            [Test]
            public void Test_IsSaved_SetFalse()
            {
                //ARRANGE
                testProjectFolder testfolder = new testProjectFolder(_BopMain,_BopCombi, _BopSimu, null, _Log, new Size(10,10),false, _FdServiceStub, _FsServiceStub);

                //event registrieren
                bool eventIsRaised = false;
                // eventSaveState starts as false, the same as the expected value. The
                // eventIsRaised flag is what proves the handler actually ran.
                string eventFilename = string.Empty;
                bool eventSaveState = false;
                testfolder.EventFileSavedStateChanged += (filename, saveState) =>
                {
                    eventIsRaised = true;
                    eventFilename = filename;
                    eventSaveState = saveState;
                };
                // IsSaved is first forced to true, so that assigning false is a real change.
                bool val = false;

                //falscher wert setzen
                if (testfolder.IsSaved == val)
                    testfolder.IsSaved = !val;

                //sichergehen dass das IsChanged des MainProjectes true ist
                if (((iProject)testfolder.MainProject).IsChanged == false)
                    ((iProject)testfolder.MainProject).IsChanged = true;

                //pfad setzen
                testfolder.FileName = "c:\\some\\file.txt";

                //ACT
                testfolder.IsSaved = val;

                //ASSERT
                Assert.AreEqual(val, testfolder.IsSaved, "Wert muss nicht geändert sein");
                // Unlike the true case, marking the folder unsaved does not reset the main
                // project's IsChanged.
                Assert.IsTrue(((iProject)testfolder.MainProject).IsChanged, "Wert sollte nicht geändert werden");
                Assert.IsTrue(eventIsRaised, "Als Wert wird auf TRUE verändert, ein Ereigniss soll ausgelöst werden");
                Assert.AreEqual(testfolder.FileName, eventFilename, "Falscher Parameter wurde Event übergegeben");
                Assert.AreEqual(val, eventSaveState, "Falscher Parameter wurde Event übergegeben");
            }

            #endregion Test_IsSaved

            #region Handlers zur Builderzwungung
            /// <summary>
            /// Prüft ob das des Passwortschutzmodul geänderte DataRaise korrekt behandelt wird
            /// </summary>
            /// <remarks>
            /// alle Verifikationsinformationen sollten gelöscht werden. 
            /// IsSave muss auf false gesetzt werden
            /// </remarks>
            [Test]
            public void Test_handler_PasswortSchutzModule_EventDataIsChanged()
            {
                //ARRANGE
                testProjectFolder testfolder = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log, new Size(10, 10), false, _FdServiceStub, _FsServiceStub);

                // Both builds are present and the folder is marked saved, so the handler has
                // something to discard and a state to change.
                testfolder._buildMain = new BuildMainStub();
                testfolder._buildVerification = new BuildVerificationStub();
                // Both handlers are called with a null argument, so they must not rely on it.
                testfolder.IsSaved = true;

                //ACT
                testfolder.handler_PasswortSchutzModule_EventDataIsChanged(null);

                //ASSERT
                Assert.IsNull(testfolder._buildMain, "BuildMain sollte gelöscht werden");
                // A data change in the password protection module makes both builds invalid and
                // marks the folder as unsaved.
                Assert.IsNull(testfolder._buildVerification, "BuildVerification sollte gelöscht werden");
                Assert.IsFalse(testfolder.IsSaved, "Das IsSaved Merker sollte auf false gesetzt werden");
            }

            /// <summary>
            /// Prüft ob das vom Mainproject geänderte DataRaise korrekt behandelt wird
            /// </summary>
            /// <remarks>
            /// alle Verifikationsinformationen sollten gelöscht werden. 
            /// IsSave muss auf false gesetzt werden
            /// </remarks>
            [Test]
            public void Test_handler_MainProjectIsChanged()
            {
                //ARRANGE
                testProjectFolder testfolder = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log, new Size(10, 10), false, _FdServiceStub, _FsServiceStub);

                // This is the same starting state as the password module handler test, but the
                // trigger is a change to the main project.
                testfolder._buildMain = new BuildMainStub();
                testfolder._buildVerification = new BuildVerificationStub();
                testfolder.IsSaved = true;

                //ACT
                testfolder.handler_MainProjectIsChanged(null);

                //ASSERT
                Assert.IsNull(testfolder._buildMain, "BuildMain sollte gelöscht werden");
                // A main project change discards both builds in the same way and clears the saved
                // flag.
                Assert.IsNull(testfolder._buildVerification, "BuildVerification sollte gelöscht werden");
                Assert.IsFalse(testfolder.IsSaved, "Das IsSaved Merker sollte auf false gesetzt werden");
            }
            #endregion Handlers zur Builderzwungung
        }
    }
}
