/*
 * NUnit tests drive ProjectFolder's device-load, module-serialization and save flows through
 * testProjectFolder. That subclass has Test_ fields that switch steps such as load, Build and
 * streamWrite to preset behaviour, give them return values and record whether and how they were
 * called. Dialog and file-system access go through _FdServiceStub and _FsServiceStub, which take
 * canned answers before the call and expose what was requested afterwards. Message texts come from
 * the shared _IdAndMsgPairs list, keyed by text id. Each test arranges these stubs, calls one
 * public method once, then asserts on the recorded calls and on FileName and IsSaved, while the
 * stream test uses a plain ProjectFolder and reads its output back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using NUnit.Framework;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Wrappers;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Communication;
using Cyvofen.Fmsc.Modules;
using Cyvofen.Fmsc.Modules.ProjectData;
using Cyvofen.Fmsc.Modules.Security;

namespace Cyvofen.FMSCStudio.PrjFolder
{
    public partial class ProjectFolder : IProjectFolder
    {
        #region --- Tests -----------------------------------------------------------------------
        #region TEST: public void Test_ProjectFolder : Contructor
        public partial class Test_ProjectFolder
        {
            #region UnitTest: public void LoadFromDevice()
            /// <summary>
            /// NOTE: Um das TestSetup in diesem Test zu verwenden wurde die zu testende Methode 
            /// überlagert (UnitTestOverride). Die Original Methode muss im Code auskommentiert und neu
            /// benannt eingefügt werden. Folgende zu testende Methode wurden überlagert:
            /// -  createUsbDeviceSelectionGui
            /// -  createUsbTransferProgressGui
            /// -  load
            /// </summary>
            [Test]
            public void Test_LoadFromDevice_DeviceNotSelected()
            {
                // In every construction in this file the fourth argument is null and the seventh
                // is false. The two service stubs are shared fixture fields, so answers configured
                // on them inside a test reach this instance.
                var testProjectFolder = new testProjectFolder(
                    _BopMain,
                    _BopCombi,
                    _BopSimu,
                    null,
                    _Log,
                    _Size,
                    false,
                    _FdServiceStub,
                    _FsServiceStub);

                // The selection stub gets the open-project action, every IBaseDevice among the
                // main provider's base objects, and a connection manager that reports an empty
                // device list, so no attached hardware is involved.
                var allAvailableDevices = UsbActions.ExecuteOpenProject;
                var allModules = testProjectFolder.BaseObjectProviderMain.AllBaseObjects.OfType<IBaseDevice>().ToArray();
                var connectedDevices = new ConnectedDeviceManagerStub();
                connectedDevices.Test_ConnectedDevices = new List<IConnectedDevice>();
                var usbDeviceSelectionGui = new UsbDeviceSelectionGuiStub(allAvailableDevices, allModules, connectedDevices, testProjectFolder);
                // A null selection models the dialog closing without a device. LoadFromDevice must
                // then stop right after showing it, so neither the transfer GUI nor load may be
                // reached.
                usbDeviceSelectionGui.Test_SelectedUsbDevice = null;
                testProjectFolder.Test_createUsbDeviceSelectionGui_Returns = usbDeviceSelectionGui;

                // Runs the whole flow once; the asserts below inspect only what the overrides and
                // stubs recorded.
                testProjectFolder.LoadFromDevice();

                Assert.IsTrue(testProjectFolder.Test_createUsbDeviceSelectionGui_Called, "Die Methode ProjectFolder.createUsbDeviceSelectionGui wurde nicht aufgerufen");
                Assert.IsTrue(usbDeviceSelectionGui.Test_ShowDialog_Called, "Geräteauswahl Dialog wurde nicht angezeigt");
                // Together these checks fix the order: the selection GUI is created and shown
                // first, and the transfer GUI only appears after a device has been chosen.
                Assert.IsFalse(testProjectFolder.Test_createUsbTransferProgressGui_Called, "Die Methode ProjectFolder.createTransferProgressGui soll nicht aufgerufen werden");
                Assert.IsFalse(testProjectFolder.Test_load_Called, "Die Methode load soll nicht angerufen werden");
            }

            /// <summary>
            /// NOTE: Um das TestSetup in diesem Test zu verwenden wurde die zu testende Methode 
            /// überlagert (UnitTestOverride). Die Original Methode muss im Code auskommentiert und neu
            /// benannt eingefügt werden. Folgende zu testende Methode wurden überlagert:
            /// -  createUsbDeviceSelectionGui
            /// -  createUsbTransferProgressGui
            /// -  load
            /// </summary>
            [Test]
            public void Test_LoadFromDevice_DeviceSelected_ErrorInModuleDownload()
            {
                // Registers texts for the two stopped-device message ids so that any lookup made
                // during this flow resolves to a known string.
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_MainWindow_Device_Is_Stopped_PSM_Text", "ExpectedText %0"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_MainWindow_Device_Is_Stopped_PSM_Header", "ExpectedText_XY"));

                var testProjectFolder = new testProjectFolder(
                    _BopMain,
                    _BopCombi,
                    _BopSimu,
                    null,
                    _Log,
                    _Size,
                    false,
                    _FdServiceStub,
                    _FsServiceStub);

                var allAvailableDevices = UsbActions.ExecuteOpenProject;
                var allModules = testProjectFolder.BaseObjectProviderMain.AllBaseObjects.OfType<IBaseDevice>().ToArray();
                var connectedDevices = new ConnectedDeviceManagerStub();
                connectedDevices.Test_ConnectedDevices = new List<IConnectedDevice>();
                var usbDeviceSelectionGui = new UsbDeviceSelectionGuiStub(allAvailableDevices, allModules, connectedDevices, testProjectFolder);
                // A connected-device stub with a product string is returned as the selection, so
                // the flow goes on to the transfer step.
                var device1 = new ConnectedDeviceStub();
                device1._FullProductInfoString = "Device 1";
                usbDeviceSelectionGui.Test_SelectedUsbDevice = device1;
                testProjectFolder.Test_createUsbDeviceSelectionGui_Returns = usbDeviceSelectionGui;
                // The transfer stub is built for device1. Test_DownloadProject_IsCancelled makes
                // its download report cancellation, which is the case that must end the flow
                // before load.
                var transferProgressGui = new UsbTransferProgressGuiStub(device1);
                transferProgressGui.Test_DownloadProject_IsCancelled = true;
                testProjectFolder.Test_createUsbTransferProgressGui_Returns = transferProgressGui;
                // The message box stub answers Yes, so any yes/no prompt on the way lets the flow
                // continue. The stop before load therefore comes only from the cancelled download.
                _FdServiceStub.Test_MsgboxReturn = MessageBoxResult.Yes;

                testProjectFolder.LoadFromDevice();

                Assert.IsTrue(testProjectFolder.Test_createUsbDeviceSelectionGui_Called, "Die Methode ProjectFolder.createUsbDeviceSelectionGui wurde nicht aufgerufen");
                Assert.IsTrue(usbDeviceSelectionGui.Test_ShowDialog_Called, "Geräteauswahl Dialog wurde nicht angezeigt");
                Assert.IsTrue(testProjectFolder.Test_createUsbTransferProgressGui_Called, "Die Methode ProjectFolder.createTransferProgressGui wurde nicht aufgerufen");
                // Comparing the recorded argument proves that the device picked in the selection
                // dialog is the one handed to the transfer GUI.
                Assert.AreEqual(device1, testProjectFolder.Test_createUsbTransferProgressGui_Device, "Falsche Parameter wurde an ProjectFolder.createTransferProgressGui übergeben");
                Assert.IsTrue(transferProgressGui.Test_DownloadProject_Called, "Die Methode UsbTransferProgressGui.DownloadProject wurde nicht aufgerufen");
                Assert.IsTrue(transferProgressGui.Test_ShowDialog_Called, "Die Methode UsbTransferProgressGui.ShowDialog wurde nicht aufgerufen");
                // The download was started and its dialog shown, yet load must not run after a
                // cancelled transfer.
                Assert.IsFalse(testProjectFolder.Test_load_Called, "Die Methode load soll nicht angerufen werden");
            }

            /// <summary>
            /// NOTE: Um das TestSetup in diesem Test zu verwenden wurde die zu testende Methode 
            /// überlagert (UnitTestOverride). Die Original Methode muss im Code auskommentiert und neu
            /// benannt eingefügt werden. Folgende zu testende Methode wurden überlagert:
            /// -  createUsbDeviceSelectionGui
            /// -  createUsbTransferProgressGui
            /// -  load
            /// </summary>
            [Test]
            public void Test_LoadFromDevice_DeviceSelected_ModuleDownloadSuccess()
            {
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_MainWindow_Device_Is_Stopped_PSM_Text", "ExpectedText %0"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_MainWindow_Device_Is_Stopped_PSM_Header", "ExpectedText_XY"));

                var testProjectFolder = new testProjectFolder(
                    _BopMain,
                    _BopCombi,
                    _BopSimu,
                    null,
                    _Log,
                    _Size,
                    false,
                    _FdServiceStub,
                    _FsServiceStub);

                var allAvailableDevices = UsbActions.ExecuteOpenProject;
                var allModules = testProjectFolder.BaseObjectProviderMain.AllBaseObjects.OfType<IBaseDevice>().ToArray();
                var connectedDevices = new ConnectedDeviceManagerStub();
                connectedDevices.Test_ConnectedDevices = new List<IConnectedDevice>();
                var usbDeviceSelectionGui = new UsbDeviceSelectionGuiStub(allAvailableDevices, allModules, connectedDevices, testProjectFolder);
                var device1 = new ConnectedDeviceStub();
                device1._FullProductInfoString = "Device 1";
                usbDeviceSelectionGui.Test_SelectedUsbDevice = device1;
                testProjectFolder.Test_createUsbDeviceSelectionGui_Returns = usbDeviceSelectionGui;
                var transferProgressGui = new UsbTransferProgressGuiStub(device1);
                transferProgressGui.Test_DownloadProject_IsCancelled = false;
                // CPU1 gets three modules: a password-protection module, a project-name module
                // built from testProjectFilename, and a generic stub. CPU2 gets one stub. Only the
                // first two CPU1 entries and the CPU2 entry are checked later.
                transferProgressGui.Test_DownloadProject_ModuleCPU1 = new List<IModul>()
                {
                    new PasswortSchutzModul(),
                    new ProjectNameModule("testProjectFilename"),
                    new ModulStub()
                };
                transferProgressGui.Test_DownloadProject_ModuleCPU2 = new List<IModul>()
                {
                    new ModulStub()
                };
                testProjectFolder.Test_createUsbTransferProgressGui_Returns = transferProgressGui;
                _FdServiceStub.Test_MsgboxReturn = MessageBoxResult.Yes;
                // With the override on, load records its cpu1Module, cpu2Module and isAdmin
                // arguments and returns Test_load_RetVal instead of running its body, so this
                // simulates a load that succeeds.
                testProjectFolder.Test_load_Override = true;
                testProjectFolder.Test_load_RetVal = true;
                // FileName and IsSaved start from non-default values. The final asserts can then
                // prove that LoadFromDevice itself clears FileName to an empty string and sets
                // IsSaved to false.
                testProjectFolder.FileName = "some initial value";
                testProjectFolder.IsSaved = true;
                testProjectFolder.IsAdmin = true;
                // StartTestMode is called before GetInstance so that the instance returned is an
                // AccessManagementStub, which the cast below relies on. Setting
                // Test_CheckAccessDeviceReturn to true lets the device access check pass on this
                // success path.
                Cyvofen.Fmsc.AccessManagement.StartTestMode();
                var accessMgmtAsYouKnowIt = Cyvofen.Fmsc.AccessManagement.GetInstance();
                ((AccessManagementStub)accessMgmtAsYouKnowIt).Test_CheckAccessDeviceReturn = true;

                // Runs the full success path once: selection, download, then load.
                testProjectFolder.LoadFromDevice();

                Assert.IsTrue(testProjectFolder.Test_createUsbDeviceSelectionGui_Called, "Die Methode ProjectFolder.createUsbDeviceSelectionGui wurde nicht aufgerufen");
                Assert.IsTrue(usbDeviceSelectionGui.Test_ShowDialog_Called, "Geräteauswahl Dialog wurde nicht angezeigt");
                Assert.IsTrue(testProjectFolder.Test_createUsbTransferProgressGui_Called, "Die Methode ProjectFolder.createTransferProgressGui wurde nicht aufgerufen");
                Assert.AreEqual(device1, testProjectFolder.Test_createUsbTransferProgressGui_Device, "Falsche Parameter wurde an ProjectFolder.createTransferProgressGui übergeben");
                Assert.IsTrue(transferProgressGui.Test_DownloadProject_Called, "Die Methode UsbTransferProgressGui.DownloadProject wurde nicht aufgerufen");
                Assert.IsTrue(transferProgressGui.Test_ShowDialog_Called, "Die Methode UsbTransferProgressGui.ShowDialog wurde nicht aufgerufen");
                Assert.IsTrue(testProjectFolder.Test_load_Called, "Die Methode load wurde nicht angerufen");
                // load receives IBuild objects rather than raw lists. Assert.Contains on their
                // GetModules results shows that the downloaded CPU1 modules went into the cpu1
                // build and the CPU2 module into the cpu2 build.
                Assert.Contains(transferProgressGui.Test_DownloadProject_ModuleCPU1[0], ((IBuild)testProjectFolder.Test_load_cpu1Module).GetModules(), "Die Methode load wurde mit falschen Parameter aufgerufen");
                Assert.Contains(transferProgressGui.Test_DownloadProject_ModuleCPU1[1], ((IBuild)testProjectFolder.Test_load_cpu1Module).GetModules(), "Die Methode load wurde mit falschen Parameter aufgerufen");
                Assert.Contains(transferProgressGui.Test_DownloadProject_ModuleCPU2[0], ((IBuild)testProjectFolder.Test_load_cpu2Module).GetModules(), "Die Methode load wurde mit falschen Parameter aufgerufen");
                // isAdmin must be forwarded from the IsAdmin property, which was set to true
                // above.
                Assert.AreEqual(testProjectFolder.IsAdmin, testProjectFolder.Test_load_isAdmin, "Die Methode load wurde mit falschen Parameter aufgerufen");
                // After a device load the project has no file name and is marked unsaved, so it is
                // not tied to any file on disk.
                Assert.AreEqual(string.Empty, testProjectFolder.FileName, "FileName wurde nicht gesetzt");
                Assert.IsFalse(testProjectFolder.IsSaved, "IsSaved-Eigenschaft wurde nicht gesetzt");
            }
            #endregion // UnitTest: public void LoadFromDevice()

            #region UnitTest: StreamWrite
            /// <summary>
            /// Round-trips five modules through StreamWrite and the Modul(Stream) reader. The mix
            /// covers CPU1 only, CPU2 only, both CPUs, one PageAlign module and varied module
            /// numbers, so a flag that is lost or swapped in a record shows up as an inequality.
            /// </summary>
            [Test]
            public void Test_streamWrite()
            {
                List<IModul> list = new List<IModul>();
                var m1 = new Modul(new byte[] { 1, 4, 5 })
                {
                    CPU1 = true, CPU2 = false, ModulNumber = 101
                };
                list.Add(m1);
                var m2 = new Modul(new byte[] { 2, 3, 6 })
                {
                    CPU1 = true, CPU2 = false, ModulNumber = 213
                };
                list.Add(m2);
                var m3 = new Modul(new byte[] { 7, 9, 11 })
                {
                    CPU1 = false, CPU2 = true, ModulNumber = 451
                };
                list.Add(m3);
                var m4 = new Modul(new byte[] { 13, 15, 17 })
                {
                    CPU1 = true, CPU2 = true, ModulNumber = 12
                };
                list.Add(m4);
                var m5 = new Modul(new byte[] { 14, 16, 18 })
                {
                    CPU1 = true, CPU2 = true, ModulNumber = 507, PageAlign = true
                };
                list.Add(m5);

                // A plain ProjectFolder is used here, not testProjectFolder, so StreamWrite runs
                // without any test override. The Log is created with LoggingLevel.ALL.
                var project = new ProjectFolder(
                    _BopMain,
                    _BopCombi,
                    _BopSimu,
                    null,
                    new Log(LoggingLevel.ALL),
                    new Size(10, 10),
                    false,
                    _FdServiceStub,
                    _FsServiceStub);
                var stream = new MemoryStream();
                project.StreamWrite(list.ToArray(), stream);

                // Writing to the MemoryStream leaves Position after the last byte, so it is
                // rewound before reading starts at the first record.
                stream.Position = 0;
                var streamList = new List<IModul>();
                // Records are read back to back. Each Modul(Stream) call consumes one record and
                // advances Position, and the loop ends once Position reaches Length. Any exception
                // means a record could not be parsed, and it fails the test.
                while (stream.Position < stream.Length)
                {
                    Modul mdl = null;
                    try
                    {
                        mdl = new Modul(stream);
                        streamList.Add(mdl);
                    }
                    catch (Exception)
                    {
                        Assert.Fail("Fehler bei Erstellung der Module");
                    }
                }

                // The count is checked first, then Equals pair by pair in the original order.
                // StreamWrite must therefore keep input order and write each module exactly once.
                Assert.AreEqual(list.Count, streamList.Count, "Falsche Anzahl der Modules");

                for (int i = 0; i < list.Count; i++)
                {
                    Assert.IsTrue(list[i].Equals(streamList[i]),
                                  "Modul wurde falsch dem Stream hinzugefügt");
                }
            }
            #endregion // UnitTest: StreamWrite

            #region Unit Test: public void SaveToFile( string fileName )
            /// <summary>
            /// Dieser Test prüft wie sich die Methode SaveToFile
            /// bezüglich mehrerer darin proammierter Cases verhält.
            /// </summary>
            [Test]
            public void Test_SaveToFile_EmptyFileName_ShowSaveFileDialog_FileSaveCancelled()
            {
                var project = new testProjectFolder(
                    _BopMain,
                    _BopCombi,
                    _BopSimu,
                    null,
                    null,
                    new Size(10, 10),
                    false,
                    _FdServiceStub,
                    _FsServiceStub);
                // With an empty MainProject.Name and an empty argument, the save-file dialog is
                // expected, which is checked through its filter text. No dialog result is
                // configured, and the asserts expect SaveToFile to stop there without building,
                // streaming or opening a file.
                project.MainProject.Name = "";

                project.SaveToFile(string.Empty);

                // This is the exact filter string the save dialog must receive, so only .fsp
                // project files are offered.
                var filter = "fsp Projektdateien (*.fsp)|*.fsp";
                Assert.AreEqual(filter, _FdServiceStub.Test_SfdFilter, "Falsche Filtertext wurde gesetzt");
                Assert.IsFalse(_FdServiceStub.Test_FdCalled, "Folder Dialog nicht erwartet");
                Assert.IsFalse(_FdServiceStub.Test_MsgboxCalled, "Kein Meldung soll dem Benutzer gezeigt werden");
                Assert.IsFalse(project.Test_Build_Called, "Methode Build soll nicht angerufen sein");
                Assert.AreEqual(0, project.Test_streamWrite_CallCount, "Methode streamWrite soll nicht angerufen werden");
                Assert.IsFalse(_FsServiceStub.Test_FileOpenCalled, "File darf nicht erstellt worden sein");
            }

            /// <summary>
            /// A set MainProject.Name with FileName left empty describes a project read from a
            /// device. SaveToFile is expected to ask for a folder instead of a full path and to
            /// form the file name as the project name plus .fsp.
            /// </summary>
            [Test]
            public void Test_SaveToFile_EmptyFileName_ProjectIsFromDevice()
            {
                _FdServiceStub.Test_FdReturn = true;
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_ProjectToSaveMsg", "ExpectedText"));
                // The expected FileName is this string joined directly to TestNameDevice.fsp, so
                // the folder value is used exactly as given, including its trailing characters.
                _FdServiceStub.Test_FdFolder = @"c:\\TestFolder\\";

                var project = new testProjectFolder(
                    _BopMain,
                    _BopCombi,
                    _BopSimu,
                    null,
                    null,
                    new Size(10, 10),
                    false,
                    _FdServiceStub,
                    _FsServiceStub);
                var nameFromDevice = "TestNameDevice";
                project.MainProject.Name = nameFromDevice;
                var modules = new List<IModul>();
                modules.Add(new ModulStub());
                var modules2 = new List<IModul>();
                modules2.Add(new ModulStub());

                var build = new BuildMainStub();
                build.Test_GetModules_Return = modules.ToArray();
                var build2 = new BuildVerificationStub();
                build2.Test_GetModules_Return = modules2.ToArray();
                // Existing builds are put straight into _buildMain and _buildVerification. The
                // device path is expected to save them without calling Build, as the last assert
                // checks.
                project._buildMain = build;
                project._buildVerification = build2;
                project.Test_Build_Override = true;
                // With streamWrite overridden no real bytes are produced, so only the file-open
                // call on the file-system stub is checked.
                project.Test_streamWrite_Override = true;

                project.SaveToFile(string.Empty);

                Assert.IsTrue(_FdServiceStub.Test_FdCalled, "Folder Dialog erwartet");
                // The folder dialog message is the text looked up by id, a newline, and then the
                // target file name.
                var expectedMessgeText = "ExpectedText\n" + nameFromDevice + ".fsp";
                Assert.AreEqual(expectedMessgeText, _FdServiceStub.Test_FdMessage, "Meldungtext erhält falsche Nachricht");
                Assert.IsTrue(_FsServiceStub.Test_FileOpenCalled, "File sollte erstellt werden");
                Assert.AreEqual(_FdServiceStub.Test_FdFolder + nameFromDevice + ".fsp", project.FileName, "Dateiname wurde nicht gesichert");
                Assert.IsTrue(project.IsSaved, "Status: >>aktuellesFile auf Festplatte gesichert<< wurde nicht gesetzt");
                Assert.IsFalse(_FdServiceStub.Test_SfdCalled, "Save Dialog nicht erwartet");
                Assert.IsFalse(_FdServiceStub.Test_MsgboxCalled, "Kein Meldung soll dem Benutzer gezeigt werden");
                Assert.IsFalse(project.Test_Build_Called, "Methode Build soll nicht angerufen sein");
            }

            [Test]
            public void Test_SaveToFile_EmptyFileName_ProjectIsFromDevice_FolderSelectCanceled()
            {
                // Test_FdReturn is not set to true here. The asserts expect SaveToFile to abort
                // after the folder dialog: no file opened, nothing streamed, FileName null or
                // empty and IsSaved false.
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_ProjectToSaveMsg", "ExpectedText"));
                _FdServiceStub.Test_FdFolder = "TestFolder";

                var project = new testProjectFolder(
                    _BopMain,
                    _BopCombi,
                    _BopSimu,
                    null,
                    null,
                    new Size(10, 10),
                    false,
                    _FdServiceStub,
                    _FsServiceStub);
                var nameFromDevice = "TestNameDevice";
                project.MainProject.Name = nameFromDevice;
                project.Test_Build_Override = true;
                project.Test_streamWrite_Override = true;

                project.SaveToFile(string.Empty);

                Assert.IsTrue(_FdServiceStub.Test_FdCalled, "Folder Dialog erwartet");
                var expectedMessgeText = "ExpectedText\n" + nameFromDevice + ".fsp";
                Assert.AreEqual(expectedMessgeText, _FdServiceStub.Test_FdMessage, "Meldungtext erhält falsche Nachricht");
                Assert.IsFalse(_FdServiceStub.Test_SfdCalled, "Save Dialog nicht erwartet");
                Assert.IsFalse(_FsServiceStub.Test_FileOpenCalled, "File sollte nicht erstellt werden");
                Assert.IsFalse(_FdServiceStub.Test_MsgboxCalled, "Kein Meldung soll dem Benutzer gezeigt werden");
                Assert.IsFalse(project.Test_Build_Called, "Methode Build soll nicht angerufen sein");
                Assert.AreEqual(0, project.Test_streamWrite_CallCount, "Methode streamWrite soll nicht angerufen werden");
                Assert.That(project.FileName, NUnit.Framework.Is.Null.Or.Empty, "Dateiname wurde gesichert");
                Assert.IsFalse(project.IsSaved, "Status: >>aktuellesFile auf Festplatte gesichert<< wurde gesetzt");
            }

            /// <summary>
            /// This uses the same setup as the device save, plus a target file that already exists.
            /// A message naming the file must be shown, and the save still goes ahead.
            /// </summary>
            [Test]
            public void Test_SaveToFile_EmptyFileName_ProjectIsFromDevice_FileExistsInFolder()
            {
                _FdServiceStub.Test_FdReturn = true;
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_ProjectToSaveMsg", "ExpectedText"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_FolderContainsFileWithSameNameMsg", "FileAlreadyExists %0"));
                _FdServiceStub.Test_FdFolder = @"c:\\TestFolder\\";

                var project = new testProjectFolder(
                    _BopMain,
                    _BopCombi,
                    _BopSimu,
                    null,
                    null,
                    new Size(10, 10),
                    false,
                    _FdServiceStub,
                    _FsServiceStub);
                var nameFromDevice = "TestNameDevice";
                project.MainProject.Name = nameFromDevice;
                var modules = new List<IModul>();
                modules.Add(new ModulStub());
                var modules2 = new List<IModul>();
                modules2.Add(new ModulStub());

                var build = new BuildMainStub();
                build.Test_GetModules_Return = modules.ToArray();
                var build2 = new BuildVerificationStub();
                build2.Test_GetModules_Return = modules2.ToArray();
                project._buildMain = build;
                project._buildVerification = build2;
                project.Test_Build_Override = true;
                project.Test_streamWrite_Override = true;

                // The existence check on the target path returns true.
                _FsServiceStub.Test_ExistsReturn = true;

                project.SaveToFile(string.Empty);

                Assert.IsTrue(_FdServiceStub.Test_FdCalled, "Folder Dialog erwartet");
                var expectedMessgeText = "ExpectedText\n" + nameFromDevice + ".fsp";
                Assert.AreEqual(expectedMessgeText, _FdServiceStub.Test_FdMessage, "Meldungtext erhält falsche Nachricht");
                Assert.IsTrue(_FsServiceStub.Test_FileOpenCalled, "File sollte erstellt werden");
                Assert.IsTrue(_FdServiceStub.Test_MsgboxCalled, "Meldung soll dem Benutzer gezeigt werden");
                // The expected message is the registered template with %0 left as it is, a plus
                // sign, and then the file name.
                Assert.AreEqual("FileAlreadyExists %0+TestNameDevice.fsp", _FdServiceStub.Test_MsgboxText, "Falsche Meldung angezeigt");
                var expectedFileName = _FdServiceStub.Test_FdFolder + nameFromDevice + ".fsp";
                // FileName and IsSaved end up set just as in the save where no file existed.
                Assert.AreEqual(expectedFileName, project.FileName, "Dateiname wurde nicht gesichert");
                Assert.IsTrue(project.IsSaved, "Status: >>aktuellesFile auf Festplatte gesichert<< wurde nicht gesetzt");
                Assert.IsFalse(_FdServiceStub.Test_SfdCalled, "Save Dialog nicht erwartet");
                Assert.IsFalse(project.Test_Build_Called, "Methode Build soll nicht angerufen sein");
            }

            /// <summary>
            /// This is the save-dialog path with no prior build. The file name of the chosen path
            /// becomes the project name before Build runs, and the same path is opened and stored
            /// in FileName.
            /// </summary>
            [Test]
            public void Test_SaveToFile_EmptyFileName_ShowSaveFileDialog_FileNameEntrered_NoBuildExists()
            {
                _FdServiceStub.Test_SfdReturn = true;
                // Any extension is accepted from the dialog. For c:\some\projectName.xxx the
                // expected project name is projectName, with the directory and .xxx removed.
                _FdServiceStub.Test_SfdFilename = @"c:\some\projectName.xxx";
                var project = new testProjectFolder(
                    _BopMain,
                    _BopCombi,
                    _BopSimu,
                    null,
                    null,
                    new Size(10, 10),
                    false,
                    _FdServiceStub,
                    _FsServiceStub);
                var modules = new List<IModul>();
                modules.Add(new ModulStub());
                var modules2 = new List<IModul>();
                modules2.Add(new ModulStub());

                var build = new BuildMainStub();
                build.Test_GetModules_Return = modules.ToArray();
                var build2 = new BuildVerificationStub();
                build2.Test_GetModules_Return = modules2.ToArray();
                // These builds go to the Build override's Test_ fields rather than to _buildMain
                // and _buildVerification, because this path is expected to call Build first.
                project.Test_Build_BuildMain = build;
                project.Test_Build_BuildVerification = build2;
                project.Test_streamWrite_Override = true;
                project.Test_Build_Override = true;
                project.MainProject.Name = "123"; // not relevant for this test
                project.FileName = "123"; // not relevant for this test

                project.SaveToFile(string.Empty);

                Assert.IsFalse(_FdServiceStub.Test_MsgboxCalled, "Kein Meldung soll dem Benutzer gezeigt werden");
                Assert.IsFalse(_FdServiceStub.Test_FdCalled, "Folder Dialog nicht erwartet");
                Assert.IsTrue(_FsServiceStub.Test_FileOpenCalled, "File sollte erstellt worden sein");
                Assert.IsTrue(project.Test_Build_Called, "Build was not started");
                // Test_Build_Project_Name holds MainProject.Name as it was when Build was called.
                // This proves the name was updated before the build started, not only afterwards.
                Assert.AreEqual("projectName", project.Test_Build_Project_Name, "Projektname war noch nicht korrekt als der Build gestartet wurde");
                Assert.AreEqual("projectName", project.MainProject.Name, "Projektname nicht gesetzt");
                // FileName must equal the exact path passed to the file-system stub's open call.
                Assert.AreEqual(_FsServiceStub.Test_FileOpenFilePath, project.FileName, "Dateiname wurde nicht gesichert");
                Assert.IsTrue(project.IsSaved, "Status: >>aktuellesFile auf Festplatte gesichert<< wurde nicht gesetzt");
            }
            #endregion // Unit Test: public void SaveToFile( string fileName )
        }
        #endregion // TEST: public void Test_ProjectFolder : Contructor
        #endregion // --- Tests ---
    }
}
