/*
 * Unit tests for ProjectFolder.SaveToFile, which writes the main project's modules to a file, and
 * ProjectFolder.SaveToDevice, which uploads them over USB. Each test builds a testProjectFolder
 * over the file-dialog and file-system stubs, uses Test_ flags to replace or break single steps,
 * runs one call and then checks what the stubs and overrides recorded. The SaveToFile tests follow
 * the path through the existence check, the optional folder dialog, Build, opening the file with
 * Create and Write, two streamWrite calls and closing the stream, and end with the FileName and
 * IsSaved updates. The SaveToDevice tests cover the branch on IsSaved, the CanUpload gate, device
 * selection, the progress dialog that receives the combined module list, and how an error from
 * saving reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Wrappers;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Communication;
using FakeItEasy;
using NUnit.Framework;

namespace Cyvofen.FMSCStudio.PrjFolder
{
public partial class ProjectFolder
{
    public partial class Test_ProjectFolder
    {
          #region Test SaveToFile (Hauptprojekt; Mit Validierung der Module)

               /// <summary>
               /// Name für Hauptproj gesetzt; FileServiceAPI.Open() ausgelöst Ausnahme
               /// -> Das Hauptproj soll nicht gespeichert werden!
               /// </summary>
               [Test]
               public void Test_SaveToFile_NonEmptyFileName_FileCannotBeSaved()
               {
                    #region arrange
                         // Open is set to fail here, so writing cannot start; streamWrite is
                         // expected never to run.
                         _FsServiceStub.Test_FileOpenSuccess = false;

                         // The two service stubs passed last are the same instances the assertions
                         // read afterwards, so each Test_ field a test relies on is set explicitly
                         // before acting.
                         testProjectFolder _theObj =
                              new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, null, new Size(10, 10), false, _FdServiceStub, _FsServiceStub);
                         // With Exists answering false below, this path is not the one opened; the
                         // assertions expect a name built from the dialog folder instead.
                         string _theFilepath = @"c:\some\filepath";

                         // Both overrides keep real work out: streamWrite only counts its calls
                         // and Build does not run the real build, so only the failing Open decides
                         // the outcome.
                         _theObj.Test_streamWrite_Override = true;
                         _theObj.Test_Build_Override = true;
                         _theObj.MainProject.Name = "testname";

                         // Exists is reset and made to answer false, which is the case that makes
                         // SaveToFile ask the folder dialog for a target.
                         _FsServiceStub.Test_ExistsCalled = false;
                         _FsServiceStub.Test_ExistsPath =
                              string.Empty;
                         _FsServiceStub.Test_ExistsReturn =
                              false;

                         _FdServiceStub.Test_FdCalled = false;
                         // The dialog is accepted and returns "dummyfolder", which becomes the
                         // prefix of the composed file name.
                         _FdServiceStub.Test_FdReturn = true; // MBoxResult = Ja
                         _FdServiceStub.Test_FdFolder = "dummyfolder";
                    #endregion

                    #region act
                         // The failed open is turned into a save error.
                         Assert.Throws<FE_ErrorException>(() => _theObj.SaveToFile(_theFilepath));
                    #endregion

                    #region assert

                         // Open File == call
                         Assert.IsTrue(_FsServiceStub.Test_ExistsCalled);
                         // Worked example: "dummyfolder" + "testname" + ".fsp" gives
                         // "dummyfoldertestname.fsp" with no separator added, and the recorded
                         // existence check must be on this composed name rather than on the passed
                         // path.
                         Assert.AreEqual(_FdServiceStub.Test_FdFolder + _theObj.MainProject.Name + ".fsp", _FsServiceStub.Test_ExistsPath);
                         Assert.IsTrue(_FdServiceStub.Test_FdCalled);
                         // Open is still attempted on the composed name with FileMode.Create and
                         // FileAccess.Write; the stub's failure there is what turns into the
                         // FE_ErrorException.
                         Assert.AreEqual(_FdServiceStub.Test_FdFolder + _theObj.MainProject.Name + ".fsp", _FsServiceStub.Test_FileOpenFilePath,
                              "Die Methode Open wurde mit falscher Name angerufen");
                         Assert.AreEqual(FileMode.Create, _FsServiceStub.Test_FileOpenMode,
                              "Die Methode Open wurde mit falscher Open-Mode angerufen");
                         Assert.AreEqual(FileAccess.Write, _FsServiceStub.Test_FileOpenAccess,
                              "Die Methode Open wurde mit falscher Access-Mode angerufen");

                         // When the file could not be opened, no module data may be written.
                         Assert.AreEqual(0, _theObj.Test_streamWrite_CallCount, "Methode streamWrite soll nicht angerufen werden");
                    #endregion
               }

               /// <summary>
               /// Name für Hauptproj gesetzt; FileServiceAPI.Open() funktioniert;
               /// FSave != Leer; Build not exists; Build Exception -> soll nicht gespeichert werden!
               /// </summary>
               [Test]
               public void Test_SaveToFile_NonEmptyFileName_BuildNotExists_BuildException()
               {
                    #region arrange
                         // Build failure case: the given path exists, the builds are missing, and
                         // Build throws.
                         testProjectFolder _theObj = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, null, new Size(10, 10), false, _FdServiceStub, _FsServiceStub);
                         string _theFilepath = @"c:\some\filepath.txt";

                         // Unsaved state and an empty file name are preset so the final assertions
                         // can detect any change made before the failure.
                         _theObj.IsSaved = false;
                         _theObj.FileName = "";
                         _theObj.Test_streamWrite_Override = true;
                         // Build is made to throw with the message "Message", which the catch
                         // block below compares against.
                         _theObj.Test_Build_Exception = true;
                         _theObj.Test_Build_Exception_Message = "Message";

                         // Null builds force SaveToFile to call Build instead of reusing existing
                         // builds.
                         _theObj._buildMain = null;
                         _theObj._buildVerification = null;

                         // Starts true and is cleared only after SaveToFile returns normally, so
                         // the later assertion fails exactly when no exception escapes.
                         bool isExceptThrown = true;
                    #endregion

                    #region act & assert
                    // The Exists fields are reset inside the try so the recording covers only this
                    // SaveToFile call.
                    try
                         {
                              _FsServiceStub.Test_ExistsCalled = false;
                              _FsServiceStub.Test_ExistsPath = string.Empty;
                              // Exists answering true means the passed path is used as it is and
                              // no folder dialog is needed.
                              _FsServiceStub.Test_ExistsReturn = true;

                              _theObj.SaveToFile(_theFilepath);

                              isExceptThrown = false;
                         }
                         catch (Exception e)
                         {
                              // The message reaching the caller must be exactly the one Build
                              // threw.
                              Assert.AreEqual("Message", e.Message, "es wurde nicht die erwartete exception ausgelöst");

                              Assert.IsTrue(_FsServiceStub.Test_ExistsCalled);
                              // The existence check is made on the passed path itself, not on a
                              // composed ".fsp" name.
                              Assert.AreEqual(_theFilepath, _FsServiceStub.Test_ExistsPath);
                         }

                         // Exception muss auftreten
                         Assert.IsTrue(isExceptThrown, "Keine Exception ausgelöst");

                         // No dialog may open on this path, including the folder dialog or any
                         // message box for the error.
                         Assert.IsFalse(_FdServiceStub.Test_AnyDialogOpened, "Unerwarteter Dialog");

                         // Build wurde nur versucht
                         Assert.IsTrue(_theObj.Test_Build_Called,
                              "Build was not started");

                         // Open file wurde nicht aufgerufen
                         Assert.IsFalse(_FsServiceStub.Test_FileOpenCalled, "No file should be created");

                         // Filenamenvariable wurde nicht gesetzt
                         Assert.That(_theObj.FileName, NUnit.Framework.Is.Null.Or.Empty, "Dateiname wurde gesichert");

                         // Status: >>aktuellesFile auf Festplatte gepspeichert
                         Assert.IsFalse(_theObj.IsSaved, "Status: >>aktuellesFile auf Festplatte gesichert<< wurde gesetzt");
                    #endregion
               }

               /// <summary>
               /// Name für Hauptproj gesetzt; FileServiceAPI.Open() funktioniert;
               /// FSave != Leer; Build not exists
               /// </summary>
               [Test]
               public void Test_SaveToFile_NonEmptyFileName_BuildNotExists()
               {
                    #region arrange
                         // Open succeeds here, and the stub keeps the stream it returns in
                         // Test_FileOpenReturns for the closed-stream check below.
                         _FsServiceStub.Test_FileOpenSuccess = true;

                         testProjectFolder _theObj =
                              new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, null, new Size(10, 10), false, _FdServiceStub, _FsServiceStub);
                         string _theFilepath = @"c:\some\filepath.txt";

                         _theObj.IsSaved = false;
                         // The project name differs from the file path so the test can check that
                         // saving does not rename the main project.
                         _theObj.MainProject.Name = "different";
                         _theObj.FileName = "";
                         _theObj.Test_streamWrite_Override = true;
                         // Build is overridden; because both builds are null, the overridden Build
                         // hands back the stubs assigned to Test_Build_BuildMain and
                         // Test_Build_BuildVerification.
                         _theObj.Test_Build_Override = true;

                         _theObj._buildMain = null;
                         _theObj._buildVerification = null;

                         // One module per build is enough to check that modules from both builds
                         // reach streamWrite.
                         List<IModul> _theElectronics =
                              new List<IModul> { new ModulStub() };
                         List<IModul> _theSensors =
                              new List<IModul> { new ModulStub() };

                         BuildMainStub _theBuildMain = new BuildMainStub();
                         _theBuildMain.Test_GetModules_Return =
                              _theElectronics.ToArray();
                         BuildVerificationStub _theBuildVerification =
                              new BuildVerificationStub();
                         _theBuildVerification.Test_GetModules_Return =
                              _theSensors.ToArray();

                         // These are the builds Build returns in place of the null fields, so
                         // their modules are the ones that must be written.
                         _theObj.Test_Build_BuildMain = _theBuildMain;
                         _theObj.Test_Build_BuildVerification = _theBuildVerification;
                    #endregion

                    #region act
                         // Exists answers true, so the passed path is used directly without a
                         // dialog.
                         _FsServiceStub.Test_ExistsCalled = false;
                         _FsServiceStub.Test_ExistsPath = string.Empty;
                         _FsServiceStub.Test_ExistsReturn = true;

                         _theObj.SaveToFile(_theFilepath);
                    #endregion

                    #region assert

                         // The existence check is made once on the passed path.
                         Assert.IsTrue(_FsServiceStub.Test_ExistsCalled);
                         Assert.AreEqual(_theFilepath, _FsServiceStub.Test_ExistsPath);

                         Assert.IsFalse(_FdServiceStub.Test_AnyDialogOpened, "Unerwarteter Dialog");

                         // Open File == call
                         Assert.AreEqual(_theFilepath, _FsServiceStub.Test_FileOpenFilePath,
                              "Open() Methode wurde mit falscher Name angerufen");
                         Assert.AreEqual(FileMode.Create, _FsServiceStub.Test_FileOpenMode,
                              "Open() Methode wurde mit falscher Open-Mode angerufen");
                         Assert.AreEqual(FileAccess.Write, _FsServiceStub.Test_FileOpenAccess,
                              "Open() Methode wurde mit falscher Access-Mode angerufen");

                         // Missing builds must trigger Build before anything is written.
                         Assert.IsTrue(_theObj.Test_Build_Called, "Die Methode Build soll aufgerufen werden");

                         // The project name stays "different" even though the file path is
                         // different, so saving never copies the file name into the project.
                         Assert.AreEqual("different", _theObj.MainProject.Name,
                              "Projektname des Mainprojekts wurde geändert");

                         // Two streamWrite calls, and between them the recorded module list holds
                         // the modules of both builds, as the loops below check.
                         Assert.AreEqual(2, _theObj.Test_streamWrite_CallCount, "Die Methode streamWrite soll zweimal aufgerufen werden");

                         foreach (IModul modul in _theElectronics)
                         {
                              Assert.Contains(modul, _theObj.Test_streamWrite_Modules,
                                   "Die Methode streamWrite wurde mit falsche Modulliste aufgerufen");
                         }

                         foreach (IModul modul in _theSensors)
                         {
                              Assert.Contains(modul, _theObj.Test_streamWrite_Modules,
                                   "Die Methode streamWrite wurde mit falsche Modulliste aufgerufen");
                         }

                         // Datei muss geschlossen worden sein
                         bool _isStreamClosed = true;
                         // A closed stream throws on Write even for an empty buffer, so reaching
                         // the flag assignment means the stream was still open after SaveToFile
                         // returned.
                         try
                         {
                              Stream _testStream = _FsServiceStub.Test_FileOpenReturns;

                              byte[] _buffer = new byte[] { };
                              // A zero-length write changes no data; it only probes whether the
                              // stream is still usable.
                              _testStream.Write(_buffer, 0, _buffer.Length);
                              _isStreamClosed = false;
                         }
                         catch (Exception)
                         {
                         }

                         // SaveToFile must close the stream it opened before returning.
                         Assert.IsTrue(_isStreamClosed, "Datei wurde nicht geschlossen");

                         // Filenamenvariable soll gesetzt werden
                         Assert.AreEqual(_theFilepath, _theObj.FileName, "Dateiname wurde nicht gesichert");

                         // Status: >>aktuellesFile auf Festplatte gepspeichert
                         Assert.IsTrue(_theObj.IsSaved, "Status: >>aktuellesFile auf Festplatte gesichert<< wurde nicht gesetzt");
                    #endregion
               }

               /// <summary>
               /// Name für Hauptproj gesetzt; FileServiceAPI.Open() funktioniert;
               /// FSave != Leer; Build exists
               /// </summary>
               [Test]
               public void Test_SaveToFile_NonEmptyFileName_BuildExists()
               {
                    #region arrange
                         // Existing-build case: Open succeeds and both builds are already set, so
                         // Build must be skipped.
                         _FsServiceStub.Test_FileOpenSuccess = true;

                         testProjectFolder _theObj = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, null, new Size(10, 10), false, _FdServiceStub, _FsServiceStub);
                         string _theFilepath = @"c:\some\filepath";

                         // IsSaved starts false so the final assertion proves SaveToFile set it.
                         _theObj.IsSaved = false;
                         _theObj.Test_streamWrite_Override = true;
                         _theObj.Test_Build_Override = true;

                         List<IModul> _theElectronics =
                              new List<IModul> { new ModulStub() };
                         List<IModul> _theSensors =
                              new List<IModul> { new ModulStub() };

                         BuildMainStub _theBuildMain = new BuildMainStub();
                         _theBuildMain.Test_GetModules_Return =
                              _theElectronics.ToArray();
                         BuildVerificationStub _theBuildVerification =
                              new BuildVerificationStub();
                         _theBuildVerification.Test_GetModules_Return =
                              _theSensors.ToArray();

                         // Setting the build fields directly is what makes SaveToFile treat the
                         // builds as already present.
                         _theObj._buildMain = _theBuildMain;
                         _theObj._buildVerification = _theBuildVerification;

                         // FileName starts as "someName" so the final check proves it is replaced
                         // by the passed path.
                         string _curName = "someName";
                         _theObj.MainProject.Name = _curName;
                         _theObj.FileName = "someName";
                    #endregion

                    #region act
                         // Exists answers true, so the path is taken as given.
                         _FsServiceStub.Test_ExistsCalled = false;
                         _FsServiceStub.Test_ExistsPath = string.Empty;
                         _FsServiceStub.Test_ExistsReturn = true;

                         _theObj.SaveToFile(_theFilepath);
                    #endregion

                    #region assert

                         Assert.IsTrue(_FsServiceStub.Test_ExistsCalled);
                         Assert.AreEqual(_theFilepath, _FsServiceStub.Test_ExistsPath);

                         Assert.IsFalse(_FdServiceStub.Test_AnyDialogOpened, "Unerwarteter Dialog");

                         // Open File == call
                         Assert.AreEqual(_theFilepath, _FsServiceStub.Test_FileOpenFilePath,
                              "Open() Methode wurde mit falscher Name angerufen");
                         Assert.AreEqual(FileMode.Create, _FsServiceStub.Test_FileOpenMode,
                              "Open() Methode wurde mit falscher Open-Mode angerufen");
                         Assert.AreEqual(FileAccess.Write, _FsServiceStub.Test_FileOpenAccess,
                              "Open() Methode wurde mit falscher Access-Mode angerufen");

                         // With both builds present Build is not called, and the modules come
                         // straight from the existing builds.
                         Assert.IsFalse(_theObj.Test_Build_Called, "Die Methode Build soll aufgerufen werden");

                         // Still two streamWrite calls, carrying the modules of the main and
                         // verification builds.
                         Assert.AreEqual(2, _theObj.Test_streamWrite_CallCount, "Die Methode streamWrite soll zweimal aufgerufen werden");

                         foreach (IModul modul in _theElectronics)
                         {
                              Assert.Contains(modul, _theObj.Test_streamWrite_Modules,
                                   "Die Methode streamWrite wurde mit falsche Modulliste aufgerufen");
                         }

                         foreach (IModul modul in _theSensors)
                         {
                              Assert.Contains(modul, _theObj.Test_streamWrite_Modules,
                                   "Die Methode streamWrite wurde mit falsche Modulliste aufgerufen");
                         }

                         // Datei muss geschlossen worden sein
                         bool _isStreamClosed = true;
                         // Same closed-stream probe as in the previous test: a successful empty
                         // write means the stream was left open.
                         try
                         {
                              Stream _testStream = _FsServiceStub.Test_FileOpenReturns;

                              byte[] _buffer = new byte[] { };
                              _testStream.Write(_buffer, 0, _buffer.Length);
                              _isStreamClosed = false;
                         }
                         catch (Exception)
                         {
                         }

                         // The file must be closed also when the builds were reused.
                         Assert.IsTrue(_isStreamClosed, "Datei wurde nicht geschlossen");

                         // Filenamenvariable soll gesetzt werden
                         Assert.AreEqual(_theFilepath, _theObj.FileName, "Dateiname wurde nicht gesichert");

                         // Status: >>aktuellesFile auf Festplatte gepspeichert
                         Assert.IsTrue(_theObj.IsSaved, "Status: >>aktuellesFile auf Festplatte gesichert<< wurde nicht gesetzt");
                    #endregion
               }
          #endregion Test SaveToFile (Hauptprojekt; Mit Validierung der Module)

          #region Test SaveToDevice (Hauptprojekt)

               /// <summary>
               /// Upload gate: the project is saved, but CanUpload of the main build answers false,
               /// so SaveToDevice must return false before any save or USB step.
               /// </summary>
               [Test]
               public void Test_SaveToDevice_ProjectSaved_BuildIsNotExecutable()
               {
                    #region arrange

                         testProjectFolder _theObj =
                              new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log, new Size(10, 10), false, _FdServiceStub, _FsServiceStub);

                         // Only the main build is set; its CanUpload answer is what blocks the
                         // upload.
                         BuildMainStub _theBuild = new BuildMainStub();
                         bool _returns = false;
                         _theBuild.Test_CanUpload_Returns = _returns;
                         _theObj._buildMain = _theBuild;

                         // A saved project with a file name means the save step is skipped; the
                         // SaveToFile override only records whether it was called.
                         _theObj.IsSaved = true;
                         _theObj.FileName = @"c:\some\filepath";
                         _theObj.Test_SaveToFile_Override = true;

                    #endregion

                    #region act

                         // The bool result is what the assertions read; no exception is expected
                         // on this path.
                         bool _mbResult = _theObj.SaveToDevice();

                    #endregion

                    #region assert

                         // A blocked upload returns false but leaves the saved state as it was.
                         Assert.IsFalse(_mbResult, "Kein gültiger Build erwartet");
                         Assert.IsTrue(_theObj.IsSaved, "Soll gesichert sein");
                         // A null filter on the open-file dialog stub shows that no file dialog
                         // was opened.
                         Assert.AreEqual(null, _FdServiceStub.Test_OfdFilter, "OpenFileDialog soll nicht aufgerufen werden");
                         Assert.IsFalse(_theObj.Test_SaveToFile_Called, "SaveToFile soll nicht aufgerufen werden");
                         // Neither the device selection nor the transfer progress GUI may be
                         // created when the build cannot be uploaded.
                         Assert.IsFalse(_theObj.Test_createUsbDeviceSelectionGui_Called, "Die Methode ProjectFolder.createUsbDeviceSelectionGui wurde nicht aufgerufen");
                         Assert.IsFalse(_theObj.Test_createUsbTransferProgressGui_Called, "Die Methode ProjectFolder.createTransferProgressGui wurde nicht aufgerufen");

                    #endregion
               }

               /// <summary>
               /// Successful upload: saved project, uploadable build, a selected device and a
               /// progress dialog that finishes with true.
               /// </summary>
               [Test]
               public void Test_SaveToDevice_ProjectSaved_BuildIsExecutable_UploadOK()
               {
                    #region arrange

                         testProjectFolder _theObj =
                              new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log, new Size(10, 10), false, _FdServiceStub, _FsServiceStub);

                         // Two modules per build let the test check that the upload list merges
                         // both builds (2 + 2 = 4 modules).
                         List<IModul> _mainModules = new List<IModul>();
                         _mainModules.Add(new ModulStub());
                         _mainModules.Add(new ModulStub());

                         List<IModul> _verModules = new List<IModul>();
                         _verModules.Add(new ModulStub());
                         _verModules.Add(new ModulStub());

                         BuildMainStub _buildMain = new BuildMainStub();
                         BuildVerificationStub _buildVer = new BuildVerificationStub();
                         _buildMain.Test_GetModules_Return = _mainModules.ToArray();
                         bool _returns = true;
                         _buildMain.Test_CanUpload_Returns = _returns;
                         _buildVer.Test_GetModules_Return = _verModules.ToArray();
                         _theObj._buildMain = _buildMain;
                         _theObj._buildVerification = _buildVer;

                         // The expected list is the main modules followed by the verification
                         // modules; the assertions compare only count and membership, not order.
                         List<IModul> _theExpectedModuleList = new List<IModul>();
                         _theExpectedModuleList.AddRange(_mainModules);
                         _theExpectedModuleList.AddRange(_verModules);

                         _theObj.IsSaved = true;
                         _theObj.FileName = @"c:\some\filepath";
                         _theObj.Test_SaveToFile_Override = true;

                         // The selection GUI stub is built for the save action from the main
                         // provider's base devices and a connected-device manager that lists no
                         // devices.
                         UsbActions _theUsbAction = UsbActions.ExecuteSaveProject;
                         IBaseDevice[] _allCombiDevices =
                              _theObj.BaseObjectProviderMain.AllBaseObjects.OfType<IBaseDevice>().ToArray();

                         // ConnectedDeviceManagerStub
                         ConnectedDeviceManagerStub _theConnectedDevMgr =
                              new ConnectedDeviceManagerStub();
                         // An empty connected-device list is enough because the selection stub
                         // returns its preset device regardless.
                         _theConnectedDevMgr.Test_ConnectedDevices = new List<IConnectedDevice>();

                         // UsbDeviceSelectionDialog
                         UsbDeviceSelectionGuiStub _theUsbDlg =
                              new UsbDeviceSelectionGuiStub(_theUsbAction, _allCombiDevices, _theConnectedDevMgr, _theObj);

                         var _mscMainBo =
                              new ConnectedDeviceStub();

                         // The stub returns this device as the user's choice and reports the
                         // dialog as confirmed; the override hands this stub to SaveToDevice.
                         _theUsbDlg.Test_SelectedUsbDevice = _mscMainBo;
                         _theUsbDlg.Test_ShowDialog_Return = true;
                         _theObj.Test_createUsbDeviceSelectionGui_Returns = _theUsbDlg;

                         // TransferProgressDialog
                         UsbTransferProgressGuiStub _theProgressDlg =
                              new UsbTransferProgressGuiStub(_mscMainBo);

                         // The progress stub reports no cancellation and returns true from
                         // ShowDialog, which is what SaveToDevice's true result follows from.
                         _theProgressDlg.Test_DownloadProject_IsCancelled = false;
                         _theObj.Test_createUsbTransferProgressGui_Returns = _theProgressDlg;
                         _theProgressDlg.Test_ShowDialog_Return = true;

                         // hashing
                         var _hashViewModel = new ShowAndConfirmHashStub();
                         // Stubs replace the hash view model and view so the hash confirmation
                         // step runs without real UI.
                         _theObj.Test_ShowAndConfirmHashViewModel = _hashViewModel;

                         var _hashView = new ShowAndConfirmHashViewStub();
                         _theObj.Test_ShowAndConfirmHashView = _hashView;

                    #endregion

                    #region act

                         // SaveToDevice is run with every step in place.
                         bool _mbResult = _theObj.SaveToDevice();

                    #endregion

                    #region assert

                         // A confirmed device selection and a progress dialog returning true lead
                         // to a true result.
                         Assert.IsTrue(_mbResult, "wrong dialog result");

                         Assert.AreEqual(null, _FdServiceStub.Test_OfdFilter, "OpenFileDialog soll nicht aufgerufen werden");
                         // The project is already saved, so SaveToFile must not run again.
                         Assert.IsFalse(_theObj.Test_SaveToFile_Called, "SaveToFile soll nicht aufgerufen werden");
                         Assert.IsTrue(_theObj.Test_createUsbDeviceSelectionGui_Called, "Die Methode ProjectFolder.createUsbDeviceSelectionGui wurde nicht aufgerufen");
                         Assert.IsTrue(_theUsbDlg.Test_ShowDialog_Called,
                              "Geräteauswahl Dialog wurde nicht angezeigt");
                         Assert.IsTrue(_theObj.Test_createUsbTransferProgressGui_Called, "Die Methode ProjectFolder.createTransferProgressGui wurde nicht aufgerufen");
                         // The progress GUI must be created for exactly the device chosen in the
                         // selection dialog.
                         Assert.AreEqual(_mscMainBo, _theObj.Test_createUsbTransferProgressGui_Device,
                              "Falsche Parameter wurde an ProjectFolder.createTransferProgressGui übergeben");
                         Assert.IsTrue(_theProgressDlg.Test_UploadProject_Called, "Die Methode UsbTransferProgressGui.UploadProject wurde nicht aufgerufen");
                         // UploadProject receives all four modules, and each expected module must
                         // be present in the list it got.
                         Assert.AreEqual(_theExpectedModuleList.Count(), _theProgressDlg.Test_UploadProject_Module.Count(), "Falsche Modulliste wurde an UploadProject Methode übergeben");

                         foreach (var _module in _theExpectedModuleList)
                         {
                              Assert.Contains(_module, _theProgressDlg.Test_UploadProject_Module, "Falsche Modulliste wurde an UploadProject Methode übergeben");
                         }

                         // The progress dialog must be shown after the upload has been handed
                         // over.
                         Assert.IsTrue(_theProgressDlg.Test_ShowDialog_Called, "Die Methode UsbTransferProgressGui.ShowDialog wurde nicht aufgerufen");

                    #endregion
               }

               /// <summary>
               /// Aborted upload: same setup as the success case, except that the progress dialog
               /// returns false from ShowDialog.
               /// </summary>
               [Test]
               public void Test_SaveToDevice_ProjectSaved_BuildIsExecutable_UploadAborted()
               {
                    #region arrange

                         testProjectFolder _theObj =
                              new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log, new Size(10, 10), false, _FdServiceStub, _FsServiceStub);

                         // Two modules per build again, so the upload list is still expected to
                         // hold four modules.
                         List<IModul> _mainModules = new List<IModul>();
                         _mainModules.Add(new ModulStub());
                         _mainModules.Add(new ModulStub());

                         List<IModul> _verModules = new List<IModul>();
                         _verModules.Add(new ModulStub());
                         _verModules.Add(new ModulStub());

                         BuildMainStub _buildMain = new BuildMainStub();
                         BuildVerificationStub _buildVer = new BuildVerificationStub();
                         _buildMain.Test_GetModules_Return = _mainModules.ToArray();
                         bool _returns = true;
                         _buildMain.Test_CanUpload_Returns = _returns;
                         _buildVer.Test_GetModules_Return = _verModules.ToArray();
                         _theObj._buildMain = _buildMain;
                         _theObj._buildVerification = _buildVer;

                         // Expected upload list of main modules followed by verification modules;
                         // only count and membership are checked.
                         List<IModul> _theExpectedModuleList = new List<IModul>();
                         _theExpectedModuleList.AddRange(_mainModules);
                         _theExpectedModuleList.AddRange(_verModules);

                         // Saved state with a file name keeps SaveToFile out of this path.
                         _theObj.IsSaved = true;
                         _theObj.FileName = @"c:\some\filepath";
                         _theObj.Test_SaveToFile_Override = true;

                         // Selection GUI stub for the save action over the main provider's base
                         // devices and an empty connected-device list.
                         UsbActions _theUsbAction = UsbActions.ExecuteSaveProject;
                         IBaseDevice[] _allCombiDevices =
                              _theObj.BaseObjectProviderMain.AllBaseObjects.OfType<IBaseDevice>().ToArray();

                         // ConnectedDeviceManagerStub
                         ConnectedDeviceManagerStub _theConnectedDevMgr =
                              new ConnectedDeviceManagerStub();
                         _theConnectedDevMgr.Test_ConnectedDevices = new List<IConnectedDevice>();

                         // UsbDeviceSelectionDialog
                         UsbDeviceSelectionGuiStub _theUsbDlg =
                              new UsbDeviceSelectionGuiStub(_theUsbAction, _allCombiDevices, _theConnectedDevMgr, _theObj);

                         var _mscMainBo =
                              new ConnectedDeviceStub();

                         // The selection dialog's Test_ShowDialog_Return is not set here, yet the
                         // assertions below still expect the device to be taken and the progress
                         // GUI to be created.
                         _theUsbDlg.Test_SelectedUsbDevice = _mscMainBo;
                         _theObj.Test_createUsbDeviceSelectionGui_Returns = _theUsbDlg;

                         // TransferProgressDialog
                         UsbTransferProgressGuiStub _theProgressDlg =
                              new UsbTransferProgressGuiStub(_mscMainBo);

                         // No cancellation is reported, but ShowDialog returns false, which is the
                         // abort this test is about.
                         _theProgressDlg.Test_DownloadProject_IsCancelled = false;
                         _theObj.Test_createUsbTransferProgressGui_Returns = _theProgressDlg;
                         _theProgressDlg.Test_ShowDialog_Return = false;

                         // hashing
                         var _hashViewModel = new ShowAndConfirmHashStub();
                         // Hash view model and view stubs stand in for the hash confirmation step.
                         _theObj.Test_ShowAndConfirmHashViewModel = _hashViewModel;

                         var _hashView = new ShowAndConfirmHashViewStub();
                         _theObj.Test_ShowAndConfirmHashView = _hashView;

               #endregion

                         #region act

                         // SaveToDevice is run with the aborting progress dialog.
                         bool _mbResult = _theObj.SaveToDevice();

               #endregion

                         #region assert

                         // A progress dialog that returns false makes SaveToDevice return false.
                         Assert.IsFalse(_mbResult, "wrong dialog result");

                         Assert.AreEqual(null, _FdServiceStub.Test_OfdFilter, "OpenFileDialog soll nicht aufgerufen werden");
                         Assert.IsFalse(_theObj.Test_SaveToFile_Called, "SaveToFile soll nicht aufgerufen werden");
                         Assert.IsTrue(_theObj.Test_createUsbDeviceSelectionGui_Called, "Die Methode ProjectFolder.createUsbDeviceSelectionGui wurde nicht aufgerufen");
                         Assert.IsTrue(_theUsbDlg.Test_ShowDialog_Called,
                              "Geräteauswahl Dialog wurde nicht angezeigt");
                         Assert.IsTrue(_theObj.Test_createUsbTransferProgressGui_Called, "Die Methode ProjectFolder.createTransferProgressGui wurde nicht aufgerufen");
                         Assert.AreEqual(_mscMainBo, _theObj.Test_createUsbTransferProgressGui_Device,
                              "Falsche Parameter wurde an ProjectFolder.createTransferProgressGui übergeben");
                         // UploadProject is still called with the full module list, so the upload
                         // is handed to the progress GUI before its dialog result is known.
                         Assert.IsTrue(_theProgressDlg.Test_UploadProject_Called, "Die Methode UsbTransferProgressGui.UploadProject wurde nicht aufgerufen");
                         Assert.AreEqual(_theExpectedModuleList.Count(), _theProgressDlg.Test_UploadProject_Module.Count(), "Falsche Modulliste wurde an UploadProject Methode übergeben");

                         foreach (var _module in _theExpectedModuleList)
                         {
                              Assert.Contains(_module, _theProgressDlg.Test_UploadProject_Module, "Falsche Modulliste wurde an UploadProject Methode übergeben");
                         }

                         // The progress dialog is shown, and its false result decides the return
                         // value.
                         Assert.IsTrue(_theProgressDlg.Test_ShowDialog_Called, "Die Methode UsbTransferProgressGui.ShowDialog wurde nicht aufgerufen");

                    #endregion
               }

               /// <summary>
               /// Unsaved project: SaveToDevice must first call SaveToFile, and because the
               /// overridden SaveToFile leaves the project unsaved it must stop there.
               /// </summary>
               [Test]
               public void Test_SaveToDevice_ProjectNotSaved_CancelSave_NoIsSaved()
               {
                    #region arrange

                         testProjectFolder _theObj =
                              new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log, new Size(10, 10), false, _FdServiceStub, _FsServiceStub);

                         // IsSaved false is the branch that starts the save before any upload.
                         _theObj.IsSaved = false;

                         // The SaveToFile override records the call and its file name but saves
                         // nothing, so IsSaved stays false.
                         _theObj.Test_SaveToFile_Override = true;
                         // Build stubs are present but are never reached on this path.
                         _theObj._buildMain = new BuildMainStub();
                         _theObj._buildVerification = new BuildVerificationStub();

                    #endregion

                    #region act

                         // SaveToDevice is run on the unsaved project.
                         bool _mbResult = _theObj.SaveToDevice();

                    #endregion

                    #region assert

                         // A save that does not complete makes SaveToDevice return false.
                         Assert.IsFalse(_mbResult, "wrong dialog result");
                         // SaveToFile is called with a null or empty name, so choosing the target
                         // is left to SaveToFile itself.
                         Assert.That(_theObj.Test_SaveToFile_Filename, NUnit.Framework.Is.Null.Or.Empty, "Es wurde ein Filename übergeben");
                         Assert.IsTrue(_theObj.Test_SaveToFile_Called, "SaveToFile ist nicht aufgerufen worden");
                         // No USB dialog may be created while the project is still unsaved.
                         Assert.IsFalse(_theObj.Test_createUsbDeviceSelectionGui_Called,
                              "Die Methode ProjectFolder.createUsbDeviceSelectionGui wurde nicht aufgerufen");
                         Assert.IsFalse(_theObj.Test_createUsbTransferProgressGui_Called,
                              "Die Methode ProjectFolder.createTransferProgressGui wurde nicht aufgerufen");

                    #endregion
               }

               /// <summary>
               /// Save error: the overridden SaveToFile throws, and SaveToDevice must pass an
               /// FE_ErrorException on to the caller.
               /// </summary>
               [Test]
               public void Test_SaveToDevice_ProjectNotSaved_SaveToFile_ExceptionOnSaving()
               {
                    #region arrange
                         testProjectFolder _theObj =
                              new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log, new Size(10, 10), false, _FdServiceStub, _FsServiceStub);
                         // IsSaved false with an empty file name makes SaveToDevice call
                         // SaveToFile without a path.
                         _theObj.IsSaved = false;
                         _theObj.FileName = String.Empty;
                         _theObj.Test_SaveToFile_Override = true;
                         // This flag makes the SaveToFile override throw, simulating a failed
                         // save.
                         _theObj.Test_SaveToFile_Exception = true;
                    #endregion

                    #region act

                         // Returning normally from SaveToDevice is treated as a failure of the
                         // test.
                         try
                         {
                              _theObj.SaveToDevice();
                              Assert.Fail("FE_ErrorException erwartet: Projekt nicht ausführbar");
                         }
                         catch (Exception e)
                         {
                              // The exception is cast to FE_ErrorException and compared by
                              // ErrorTestFramework.TestError with the expected Error(2, 6, 216).
                              var _ex = e as FE_ErrorException;
                              var _expError =
                                   new Error(2, 6, 216);
                              ErrorTestFramework.TestError(_ex, _expError);
                         }
                    #endregion

                    #region assert
                         // SaveToFile was attempted once with a null or empty name before the
                         // error.
                         Assert.IsTrue(_theObj.Test_SaveToFile_Called, "SaveToFile soll aufgerufen werden");
                         Assert.That(_theObj.Test_SaveToFile_Filename, NUnit.Framework.Is.Null.Or.Empty, "SaveToFile wurde mit fascher Dateiname aufgerufen");
                         // After the failed save no device selection or transfer progress GUI may
                         // be created.
                         Assert.IsFalse(_theObj.Test_createUsbDeviceSelectionGui_Called, "Die Methode ProjectFolder.createUsbDeviceSelectionGui wurde nicht aufgerufen");
                         Assert.IsFalse(_theObj.Test_createUsbTransferProgressGui_Called, "Die Methode ProjectFolder.createTransferProgressGui wurde nicht aufgerufen");
                    #endregion
               }

          #endregion Test SaveToDevice (Hauptprojekt)
     }
}
}
