/*
 * Builds the firmware modules for a main project and for its verification project, estimates how
 * much device flash the result needs, and reports that usage as a resource change. The main build
 * runs three generator steps in a fixed order, since the program flow plan consumes the call list
 * returned by the application-module step. Virtual factory methods create the USB,
 * hash-confirmation and input windows so that test subclasses can replace them. Saving asks for a
 * folder until a free file name is found, writes both CPU module sets and reloads the file, while
 * change handlers drop cached builds. A nested NUnit fixture drives the save logic through stubs.
 */
using Cyvofen.Core;
using Cyvofen.Core.ApplicationConfiguration;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Message;
using Cyvofen.Core.Wrappers;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.Build;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Communication;
using Cyvofen.Fmsc.Modules.Security;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.FMSCStudio.EingabeFenster.MessageBoxes;
using Cyvofen.FMSCStudio.EingabeFenster.TextInput;
using Cyvofen.FMSCStudio.EingabeFenster.TextInput.ViewModels;
using Cyvofen.FMSCStudio.PrjFolder.HashConfirm;
using Cyvofen.FMSCStudio.UsbTransfer_Gui;
using Cyvofen.CyraBex.Modules;
using NUnit.Framework;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using CyvofenFMSCVerification = Cyvofen.CyraBex;

namespace Cyvofen.FMSCStudio.PrjFolder
{
    public partial class ProjectFolder : IProjectFolder, IUndoController, IDisposable
    {
        /// <summary>
        /// Version number written into the project-version module that calcDeviceFlashUsage adds to
        /// the modules stored on the device.
        /// </summary>
        public static int ProjectVersion = 9;
        public static int ProjectVersionMin = 1;


        /// <summary>
        /// Unhooks the three event handlers before anything else, so the project being dropped no
        /// longer calls back into this folder, then tears down every simulator and only at the end
        /// disposes the project itself.
        /// </summary>
        protected virtual void DetachMainProject(IMainProject project)
        {
            ((IHaveCombinations)project).CombinationProjects.CollectionChanged -=
                new System.Collections.Specialized.NotifyCollectionChangedEventHandler(
                    OnEventCombinationListChanged);
            project.Resources.EventProjectResourceChanged -= OnEventProjectResourceChanged;
            project.EventProjectIsChanged -= handler_MainProjectIsChanged;

            // A running simulator is stopped before its simulation is deleted.
            foreach (var sim in _simulatorProjects)
            {
                if (sim.SimuController.IsRunning) sim.SimuController.Stop();
                sim.DeleteSimulation();
            }

            _simulatorProjects.Clear();
            // After the simulator list has been emptied, the combination-list handler is called
            // directly with a Reset action rather than waiting for a real collection change.
            OnEventCombinationListChanged(this,
                                          new System.Collections.Specialized.NotifyCollectionChangedEventArgs(
                                              System.Collections.Specialized.NotifyCollectionChangedAction.Reset));

            project.Dispose();
        }


        /// <summary>
        /// Produces the main build: application modules first, then the init-data module with any
        /// extra modules it returns, then the program flow plan, and finally the flash estimate,
        /// which also yields the modules kept for storage. Only the init-data and flow-plan errors
        /// end up in buildErrorList; the application-module step returns no error list here.
        /// </summary>
        protected virtual void generate_MainModule(IProjectCore project, out BuildErrorList buildErrorList,
                                                   out List<IModul> projectModules, out List<IModul> modulesForStorage)
        {
            CheckFlags(!IsAdmin);
            ObservableCollection<IModul> aktuellerModulList = new ObservableCollection<IModul>();
            // Generate fills aktuellerModulList and returns the call list that the flow-plan
            // generator needs below, so this step must come first.
            AppModuleCallList observList = Generator_AppModuleList.Generate(project, aktuellerModulList, null);

            projectModules = new List<IModul>();
            projectModules.AddRange(aktuellerModulList);

            BuildErrorList tempBuildErrorList;
            List<IModul> modulList;
            // tempBuildErrorList is an out variable shared by both generators, so its contents are
            // copied into buildErrorList after each call. The extra modules are appended only when
            // the list is non-null and non-empty.
            projectModules.Add(Generator_InitDataModule.Generate(project, null, out tempBuildErrorList, out modulList));
            if (modulList != null && modulList.Count != 0)
                projectModules.AddRange(modulList);

            // With the test fixture's generator stub, two init-data errors and one flow-plan error
            // would leave three entries here, so the flash calculation would be skipped.
            buildErrorList = new BuildErrorList();
            buildErrorList.AddRange(tempBuildErrorList);

            // Beginn Erstellung des ProgrammAblaufPlanes
            projectModules.Add(Generator_ProgrammAblaufPlan.Generate(project, observList, out tempBuildErrorList, null));
            buildErrorList.AddRange(tempBuildErrorList);

            // Runs last because it measures the complete module list and only calculates when the
            // error list is still empty.
            calcDeviceFlashUsage(buildErrorList, projectModules, out modulesForStorage);
        }


        /// <summary>
        /// Always creates the four storage modules, then estimates flash use only when there are no
        /// build errors and a master device with a flash resource exists. Each module's byte count
        /// is rounded up to a multiple of 8. A fixed 44 bytes plus 12 per module is added on top.
        /// An overflow error is appended to the caller's list, and the totals are reported in
        /// kilobytes.
        /// </summary>
        private void calcDeviceFlashUsage(BuildErrorList buildErrorList, List<IModul> createdModuleList,
                                          out List<IModul> modulesForStorage)
        {
            // Data set, password protection, name and version modules; the version module carries
            // ProjectVersion together with the program version.
            modulesForStorage = new List<IModul>
                {GetDataSetModuleMainPrj(), PasswortSchutzModule, GetNameModule(),
                 new Cyvofen.Fmsc.Modules.ProjectData.ProjectVersionModul(ProjectVersion, GetProgramVersion())};

            // Set once real figures have been reported; if it stays false, zero usage is reported
            // at the end so listeners never keep stale numbers.
            bool freigabeManduell = false;

            if (buildErrorList.Count == 0 && (BaseObjectProviderMain != null))
            {
                var mainDevice = BaseObjectProviderMain.CurrentMasterDevice;

                if (mainDevice != null)
                {
                    var programmblock = mainDevice.Resources.FirstOrDefault(res => res.Type == ResourceType.FlashMemory);
                    if (programmblock != null)
                    {
                        int flashTotal = programmblock.Quantity;
                        int used = 0;
                        foreach (var modul in createdModuleList)
                        {
                            // Rounding to 8-byte blocks: a 13-byte module gives rest8 = 5, so 3
                            // bytes are added for 16; a 16-byte module adds nothing.
                            used += modul.BinData.Count();
                            int rest8 = (modul.BinData.Count() % 8);
                            if (rest8 != 0)
                                used += (8 - rest8);
                        }
                        // The storage modules are counted with the same 8-byte rounding as the
                        // generated ones.
                        foreach (var modul in modulesForStorage)
                        {
                            used += modul.BinData.Count();
                            int rest8 = (modul.BinData.Count() % 8);
                            if (rest8 != 0)
                                used += (8 - rest8);
                        }

                        // Per-module overhead: with 5 generated and 4 storage modules this is 44 +
                        // 5*12 + 4*12 = 152 bytes.
                        int flashAllocation = 0;
                        flashAllocation += 44;
                        flashAllocation += ((createdModuleList.Count)*12);
                        flashAllocation += ((modulesForStorage.Count)*12);
                        used += flashAllocation;
                        // Strictly greater usage fails; filling the flash exactly is accepted. The
                        // error goes into the caller's list instance.
                        if (flashTotal < used)
                        {
                            buildErrorList.Add( new Cyvofen.Fmsc.Build.Errors.BuildError(string.Empty, "Cyvofen_Id_BuildError_DeviceFlashSizeExceeded", string.Empty, 0, null));
                        }

                        // Figures are reported even when the flash is exceeded, so the display
                        // shows the overflow.
                        freigabeManduell = true;
                        // Integer division truncates: a flash of 65536 bytes is reported as 64 and
                        // a usage of 1500 bytes as 1.
                        OnEventProjectResourceChanged(this, ResourceType.FlashMemory, Math.Abs(flashTotal/1024),
                                                      Math.Abs(used/1024));
                    }
                }
            }

            if (freigabeManduell == false)
            {
                // Reached when build errors exist or the provider, master device or flash resource
                // is missing.
                OnEventProjectResourceChanged(this, ResourceType.FlashMemory, 0, 0);
            }
        }


        /// <summary>
        /// Same three-step sequence as the main build but with the verification generators. It
        /// appends to lists supplied by the caller instead of creating them and performs no flash
        /// calculation.
        /// </summary>
        protected virtual void generate_VerificationModule(IMainCore project, BuildErrorList buildErrorList,
                                                           List<IModul> createdModuleList)
        {
            ObservableCollection<IModul> aktuellerModulList = new ObservableCollection<IModul>();
            // The returned call list feeds the verification flow-plan generator below.
            AppModuleCallList observList = CyvofenFMSCVerification.Builder.Generator_AppModuleList.Generate(project, aktuellerModulList, null);
            createdModuleList.AddRange(aktuellerModulList);


            BuildErrorList tempBuildErrorList;
            List<IModul> modulList;
            createdModuleList.Add(CyvofenFMSCVerification.Builder.Generator_InitDataModule.Generate(project, null, out tempBuildErrorList, out modulList));
            if (modulList != null && modulList.Count != 0)
                createdModuleList.AddRange(modulList);

            // Errors are appended after any the caller already placed in buildErrorList.
            buildErrorList.AddRange(tempBuildErrorList);

            // Beginn Erstellung des ProgrammAblaufPlanes
            createdModuleList.Add(CyvofenFMSCVerification.Builder.Generator_ProgrammAblaufPlan.Generate(project, observList, out tempBuildErrorList, null));
            buildErrorList.AddRange(tempBuildErrorList);
        }


        /// <summary>
        /// Virtual so that tests can return a stub; the build and admin flag are taken from the
        /// projectFolder argument, not from this instance.
        /// </summary>
        protected virtual IUsbDeviceSelectionGui CreateUsbDeviceSelectionGui(UsbActions usbAction,
                                                                             IBaseDevice[] baseDevices,
                                                                             IConnectedDeviceManager deviceManager,
                                                                             IProjectFolder projectFolder)
        {
            return new UsbDeviceSelectionGui(usbAction, baseDevices, deviceManager, projectFolder.BuildMain,
                                             projectFolder.IsAdmin);
        }


        protected virtual IUsbTransferProgressGui CreateUsbTransferProgressGui(IConnectedDevice device)
        {
            return new UsbTransferProgressGui(device);
        }


        protected virtual IConnectedDeviceManager CreateConnectedDeviceManager(ILog log)
        {
            // Requires BaseObjectProviderMain to be set; the manager receives all of its base
            // objects that are devices.
            return new ConnectedDeviceManager(log,
                                              BaseObjectProviderMain.AllBaseObjects.OfType<IBaseDevice>().ToArray());
        }


        protected virtual ITextInputWindow CreateSimuProjectNameInputWindow(iProject prj)
        {
            return new TextInputWindow(new ViewModel_SimulatorName(this, prj));
        }


        protected virtual IHashAnzeige CreateShowAndConfirmHashView(IShowAndConfirmHash viewModel)
        {
            return new ShowAndConfirmHashWindow(viewModel);
        }


        protected virtual IShowAndConfirmHash CreateShowAndConfirmHashViewModel(IBuildMain pFolder,
                                                                                IConnectedDevice cDev)
        {
            return new ShowAndConfirmHash(pFolder, cDev);
        }


        /// <summary>
        /// Wraps the static message box call so that a subclass can replace it.
        /// </summary>
        protected virtual MessageBox3ButtonsResult ShowMessageBoxWith3Buttons(string message, string titel,
                                                                              string button1, string button2,
                                                                              string button3)
        {
            return MessageBox3Buttons.Show(message, titel, button1, button2, button3);
        }


        /// <summary>
        /// Loops on the folder dialog until the user cancels or picks a folder that lacks the file.
        /// If the file already exists, a message box follows: Cancel returns null, and any other
        /// answer asks for another folder. In the test, \mypathInvalid\ holds the file, OK is
        /// chosen, and \mypath\ then yields \mypath\myfile.fsp.
        /// </summary>
        protected virtual string SelectSavePath(string filename)
        {
            bool success;
            bool pathExists = false;
            string path = null;
            do
            {
                string pathtoFolder;
                success = _dialogService.ShowSelectFolderDialog(Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_ProjectToSaveMsg") + "\n" + filename, out pathtoFolder);
                if (success)
                {
                    // Avoids a doubled or missing separator: both "C:\data" and "C:\data\" become
                    // "C:\data\" + filename.
                    if (pathtoFolder.EndsWith("\\"))
                        path = pathtoFolder + filename;
                    else
                        path = pathtoFolder + "\\" + filename;
                    pathExists = _fileStreamWrapper.Exists(path);
                    if (pathExists)
                    {
                        if (_dialogService.ShowMessageBox(Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_FolderContainsFileWithSameNameMsg")) == MessageBoxResult.Cancel)
                            return null;
                        // Cleared so that cancelling the next folder dialog returns null instead
                        // of the path to the existing file.
                        path = null;
                    }
                }
            } while (success && pathExists != false);
            return path;
        }


        /// <summary>
        /// Returns null when no path was chosen. Otherwise the CPU1 modules and then the CPU2
        /// modules are written into the same new file, and the result of reloading that file is
        /// returned. Any failure while opening or writing becomes an FE_ErrorException with IDs 1
        /// and 7 and the file path; the test expects error 1 and method 7.
        /// </summary>
        protected virtual string SaveAsAndLoadAgain(string dateiname, IModul[] modulesCpu1, IModul[] modulesCpu2)
        {
            string filePath;
            filePath = SelectSavePath(dateiname);
            if (String.IsNullOrEmpty(filePath))
                return null;

            try
            {
                // FileMode.Create overwrites a file of that name; SelectSavePath has already
                // confirmed with the user.
                using (Stream outFile = _fileStreamWrapper.Open(filePath, FileMode.Create, FileAccess.Write))
                {
                    StreamWrite(modulesCpu1, outFile);
                    StreamWrite(modulesCpu2, outFile);
                    outFile.Close();
                }
            }
            catch (Exception)
            {
                throw new FE_ErrorException(new Error(ErrorConfig, 1u, 7u, filePath));
            }
            // Only reached after the file has been written and closed.
            return LoadFromFile(filePath);
        }


        /// <summary>
        /// A password protection change counts as a main project change.
        /// </summary>
        private void handler_PasswortSchutzModule_EventDataIsChanged(object sender)
        {
            handler_MainProjectIsChanged(sender);
        }


        /// <summary>
        /// Drops both cached builds and marks the project unsaved, so a new build is required
        /// before building is offered again.
        /// </summary>
        protected virtual void handler_MainProjectIsChanged(Object sender)
        {
            _buildMain = null;
            _buildVerification = null;
            IsSaved = false;
            OnEventBuildIsExecutable(false);
        }


        [TestFixture]
        public partial class Test_ProjectFolder
        {
            /// <summary>
            /// Stubs and fixed values rebuilt in TestSetup for every test.
            /// </summary>
            private DialogServiceStub _FdServiceStub;
            private FileStreamWrapStub _FsServiceStub;
            private AccessManagementStub _AccessManStub;
            private MainProjectStub _ProjectStub;
            private BaseObjectProviderStub _BopMain;
            private BaseObjectProviderStub _BopCombi;
            private BaseObjectProviderStub _BopSimu;
            private ILog _Log;
            private iBaseLayout _Layout;
            private Size _Size;
            private BuildGeneratorStub _Generator;
            /// <summary>
            /// Message id and text pairs read by the messages stub; tests add entries to control
            /// the texts the dialogs show.
            /// </summary>
            private List<KeyValuePair<string, string>> _IdAndMsgPairs;
            private MessagesStubTemplate _Messages;


            /// <summary>
            /// Replaces the global Messages instance and ApplicationConfig.Instanz and switches
            /// AccessManagement to test mode. These are shared static state, so every test starts
            /// from this configuration.
            /// </summary>
            [SetUp]
            public void TestSetup()
            {
                _BopMain = new BaseObjectProviderStub();
                // The main provider holds one device stub and one combination stub.
                _BopMain.Test_BaseObjects = new List<iBaseObject> {new BaseDeviceStub(9, "Cyvofen_Test_NormalesDevice"), new BaseCombinationStub()};
                _BopCombi = new BaseObjectProviderStub();
                _BopSimu = new BaseObjectProviderStub();
                _FdServiceStub = new DialogServiceStub();
                _FdServiceStub.Test_OfdReturn = true;
                _FdServiceStub.Test_OfdFilename = "c:\\sample\\path\\file.txt";
                _FsServiceStub = new FileStreamWrapStub();
                _FsServiceStub.Test_FileOpenSuccess = true;
                _FsServiceStub.Test_FileOpenReturns = new MemoryStream();
                _ProjectStub = new MainProjectStub();
                _ProjectStub.BaseObjectProvider = new BaseObjectProviderStub();
                _ProjectStub.BaseObjectProviderCombinations = new BaseObjectProviderStub();
                _ProjectStub.Test_Layout = new BaseLayoutStub();
                _ProjectStub.FieldSize = System.Windows.Size.Empty;
                _ProjectStub.Test_Log = new LogStub();
                _ProjectStub.Test_GetDataSetModul_Return = new Cyvofen.Fmsc.Modules.ProjectData.ProjectDataModul();
                _ProjectStub.Name = "MainProjName";
                _ProjectStub.Test_Resources = new ProjectResourcesStub();
                VerificationProjectStub verification = new VerificationProjectStub();
                verification.Test_GetDataSetModul_Return = new VerificationProjectDataModul();
                _ProjectStub.Test_VerificationProject = verification;
                _Log = new LogStub();
                _Layout = new BaseLayoutStub();
                _Size = new Size(10, 10);
                _Generator = new BuildGeneratorStub();
                _Generator.TestAppModule_Modules = new ObservableCollection<IModul>() {new ModulStub(), new ModulStub()};
                _Generator.TestInitDataModule_Returns = new ModulStub();
                // Two init-data errors and one flow-plan error, so a build driven by this
                // generator stub never reaches the flash calculation.
                _Generator.TestInitDataModule_Errors = new BuildErrorList() { new Cyvofen.Fmsc.Build.Errors.BuildError("", "", "", 1, _ProjectStub), new Cyvofen.Fmsc.Build.Errors.BuildError("", "", "", 2, _ProjectStub) };

                _Generator.TestProgrammAblaufPlan_Returns = new ModulStub();
                _Generator.TestProgrammAblaufPlan_Errors = new BuildErrorList() { new Cyvofen.Fmsc.Build.Errors.BuildError("", "", "", 3, _ProjectStub) };

                _IdAndMsgPairs = new List<KeyValuePair<string, string>>();
                _Messages = new MessagesStubTemplate(_IdAndMsgPairs);
                // Points Messages.Global at the stub so Messages.Global.Get returns the texts
                // registered in _IdAndMsgPairs.
                Messages.Global = _Messages;

                AccessManagement.StartTestMode();
                ApplicationConfig.Instanz = new appConfigStub() {Test_Entries = {new Entry("Workspace_PageHeightCurrent", "15"), new Entry("Workspace_PageWidthCurrent", "16")}};

            }

            /// <summary>
            /// Path selection, stream writing and reloading are overridden in testProjectFolder.
            /// The test checks that the file is opened with Create and Write, that both module
            /// arrays are written in two calls, that the stream is closed, and that LoadFromFile
            /// receives the chosen path once.
            /// </summary>
            [Test]
            public void Test_saveAsAndLoadAgain()
            {
                _FsServiceStub.Test_FileOpenSuccess = true;
                var testObj = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, null, new Size(10, 10), false,
                                                    _FdServiceStub, _FsServiceStub);
                string dateiname = "myTestfile" + ProjectFolder.FileExtension();
                string fullPath = @"c:\testfolder\" + dateiname;
                testObj.Test_LoadFromFile_result = fullPath;
                testObj.Test_selectSavePath_Override = true;
                testObj.Test_selectSavePath_return = fullPath;
                testObj.Test_streamWrite_Override = true;
                List<IModul> modsCpu1 = new List<IModul>();
                modsCpu1.Add(new ModulStub());
                List<IModul> modsCpu2 = new List<IModul>();
                modsCpu2.Add(new ModulStub());
                IModul[] array1 = modsCpu1.ToArray();
                IModul[] array2 = modsCpu2.ToArray();

                testObj.Test_LoadFromFile_Override = true;
                string result = testObj.SaveAsAndLoadAgain(dateiname, array1, array2);
                Assert.AreEqual(fullPath, result, "Falsches File zurückgegeben");
                Assert.IsFalse(_FdServiceStub.Test_AnyDialogOpened, "Unerwarteter Dialog");
                Assert.AreEqual(fullPath, _FsServiceStub.Test_FileOpenFilePath,
                                "Open() Methode wurde mit falscher Name angerufen");
                Assert.AreEqual(FileMode.Create, _FsServiceStub.Test_FileOpenMode,
                                "Open() Methode wurde mit falscher Open-Mode angerufen");
                Assert.AreEqual(FileAccess.Write, _FsServiceStub.Test_FileOpenAccess,
                                "Open() Methode wurde mit falscher Access-Mode angerufen");
                Assert.AreEqual(2, testObj.Test_streamWrite_CallCount, "Die Methode streamWrite soll zweimal aufgerufen werden");
                foreach (var item in array1)
                    Assert.Contains(item, testObj.Test_streamWrite_Modules,
                                    "Die Methode streamWrite wurde mit falsche Modulliste aufgerufen");
                foreach (var item in array2)
                    Assert.Contains(item, testObj.Test_streamWrite_Modules,
                                    "Die Methode streamWrite wurde mit falsche Modulliste aufgerufen");

                bool fileIsclosed = true;
                // Writing to a disposed MemoryStream throws, so fileIsclosed stays true only if
                // the stream was closed.
                try { _FsServiceStub.Test_FileOpenReturns.Write(new byte[0], 0, 0); fileIsclosed = false; }
                catch (Exception) { }
                Assert.IsTrue(fileIsclosed, "Datei wurde nicht geschlossen");

                Assert.AreEqual(1, testObj.Test_LoadFromFile_filename.Count(), "Falsche Anzahl von Aufrufen gegen LoadFromFile");
                Assert.AreEqual(fullPath, testObj.Test_LoadFromFile_filename[0], "Falscher  Filename gegen LoadFromFile");
            }

            /// <summary>
            /// The file stub is set to fail on Open, so the write fails and the Cyvofen exception
            /// carrying class, method and error IDs is expected; any other exception type fails the
            /// test.
            /// </summary>
            [Test]
            public void Test_saveAsAndLoadAgain_ExceptionFileOpen()
            {
                _FsServiceStub.Test_FileOpenSuccess = true;
                var testObj = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, null, new Size(10, 10), false,
                                                    _FdServiceStub, _FsServiceStub);
                string dateiname = "myTestfile.fsp";
                string fullPath = @"c:\testfolder\" + dateiname;
                testObj.Test_selectSavePath_Override = true;
                testObj.Test_selectSavePath_return = fullPath;
                testObj.Test_streamWrite_Override = true;

                List<IModul> modsCpu1 = new List<IModul>();
                modsCpu1.Add(new ModulStub());
                List<IModul> modsCpu2 = new List<IModul>();
                modsCpu2.Add(new ModulStub());
                IModul[] array1 = modsCpu1.ToArray();
                IModul[] array2 = modsCpu2.ToArray();

                _FsServiceStub.Test_FileOpenSuccess = false;
                testObj.Test_LoadFromFile_Override = true;
                try
                {
                    testObj.SaveAsAndLoadAgain(dateiname, array1, array2);
                }
                catch (FE_ErrorException fee)
                {
                    Assert.AreEqual(216u, fee.error.ClassID, "Falsche Class ID");
                    Assert.AreEqual(7u, fee.error.MethodID, "Falsche Method ID");
                    Assert.AreEqual(1u, fee.error.ErrorID , "Falsche Error ID");
                }
                catch (Exception)
                {
                    Assert.Fail("Keine Cyvofen Exception");
                }
            }


            /// <summary>
            /// Scenario: the first folder already contains the file and the user answers OK; the
            /// second folder is free, so its path is returned.
            /// </summary>
            [Test]
            public void Test_selectSavePath_ok()
            {
                string dateiname = "myfile.fsp";
                _FdServiceStub.Test_FdReturn = true;
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_ProjectToSaveMsg","ExpectedText_Message_ProjectToSaveMsg"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_FolderContainsFileWithSameNameMsg","ExpectedText_Message_FolderContainsFileWithSameNameMsg"));
                DialogServiceStub_ForSelectSavePath stub = new DialogServiceStub_ForSelectSavePath();
                FileStreamWrapStub__ForSelectSavePath fileWrap = new FileStreamWrapStub__ForSelectSavePath();
                testProjectFolder testObj = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, null,
                                                                  new Size(10, 10), false, stub, fileWrap);

                // The folder-dialog answers and the Exists results are consumed in order, one per
                // loop pass.
                stub.ShowSelectFolderDialog_returnValueList.Add(new DialogServiceStub_ForSelectSavePath.ShowSelectFolderDialog_returnValue()
                                                                    {folder = @"\mypathInvalid\", returnValue = true});
                fileWrap.Exists_result.Add(true);
                stub.ShowMessageBox_result.Add(MessageBoxResult.OK);
                stub.ShowSelectFolderDialog_returnValueList.Add(new DialogServiceStub_ForSelectSavePath.ShowSelectFolderDialog_returnValue()
                                                                    {folder = @"\mypath\", returnValue = true});
                fileWrap.Exists_result.Add(false);


                var result = testObj.SelectSavePath(dateiname);

                Assert.AreEqual(@"\mypath\" + dateiname, result, "falsches Result");
                Assert.AreEqual("ExpectedText_Message_ProjectToSaveMsg" + "\n" + "myfile.fsp", stub.ShowSelectFolderDialog_message[0], "Falsche message an pathdialog");
                Assert.AreEqual(2, fileWrap.calls_to_Exists, "falsche Anzahl von Aufrufen von exist");
                // Expected call sequence on the dialog service: folder dialog, message box, folder
                // dialog.
                Assert.AreEqual(3, stub.callList.Count(), "falsche Anzahl von Aufrufen");
                Assert.AreEqual("ShowSelectFolderDialog", stub.callList[0], "Falscher Aufruf");
                Assert.AreEqual("ShowMessageBox", stub.callList[1], "Falscher Aufruf");
                Assert.AreEqual("ShowSelectFolderDialog", stub.callList[2], "Falscher Aufruf");
                Assert.AreEqual(@"\mypathInvalid\" + dateiname, fileWrap.Exists_path[0], "Falscher pfad an exist");
                Assert.AreEqual(@"\mypath\" + dateiname, fileWrap.Exists_path[1], "Falscher pfad an exist");
                Assert.AreEqual("ExpectedText_Message_FolderContainsFileWithSameNameMsg", stub.ShowMessageBox_messageText[0], "falsche Message an User");

            }

        }
    }
}
