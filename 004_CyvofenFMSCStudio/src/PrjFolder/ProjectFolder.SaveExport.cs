/*
 * Saves, exports, loads and uploads a project as a sequence of binary modules. Saving first
 * settles the target path through dialogs, makes sure a main build and a verification build exist,
 * and then writes the main modules, the verification modules and one compressed module per
 * simulator project into a single stream. Loading goes the other way: StreamRead sorts the modules
 * by their CPU flags, and Load checks the version module before it rebuilds the project and hands
 * it to AttachMainProject, which New also uses. SaveToDevice saves first if needed, then sends the
 * modules of both builds to a chosen device. The shared state is _buildMain, _buildVerification,
 * FileName, IsSaved, _simulatorProjects and the password module.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Shell;
using System.Printing;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Message;
using System.Reflection;
using Microsoft.Win32;
using Cyvofen.Core;
using Cyvofen.Fmsc;
using Cyvofen.Core.Binary;
using Cyvofen.Fmsc.Modules;
using System.IO;
using System.IO.Packaging;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Build;
using Cyvofen.Fmsc.Communication;
using Cyvofen.Fmsc.Modules.ProjectData;
using Cyvofen.Fmsc.Modules.Security;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.CyraBex.Builder;
using Cyvofen.FMSCStudio.PrjFolder.HashConfirm;
using Cyvofen.FMSCStudio.UsbTransfer_Gui;
using Cyvofen.Core.Interfaces.VerificationProjectInterfaces;
using Cyvofen.CyraBex.Modules;
using Modul = Cyvofen.Fmsc.Modules.Modul;

namespace Cyvofen.FMSCStudio.PrjFolder
{
    public partial class ProjectFolder : IProjectFolder, IUndoController, IDisposable
    {
        #region Saving

        /// <summary>
        /// Sends the files to the connected device.
        /// </summary>
        public Boolean SaveToDevice()
        {

            Logbook.Add(this, "Save to device", LoggingLevel.USER_ACTIONS);
            // An unsaved project is saved with a build through SaveToFile(null), which always
            // takes the dialog path. An FE_ErrorException is wrapped into error 2,6 and keeps the
            // inner error; any other exception becomes error 2,6 with no inner error.
            if (!IsSaved)
            {
                try
                {
                    SaveToFile(null);
                }
                catch (FE_ErrorException exc)
                {

                    throw new FE_ErrorException(new Error(ErrorConfig, 2, 6, exc.error));
                }
                catch (Exception)
                {
                    // unexpected
                    throw new FE_ErrorException(new Error(ErrorConfig, 2, 6));
                }
            }
            // IsSaved is checked again because the user can cancel the save dialogs, and then the
            // save returns without setting it. In that case nothing is uploaded and the method
            // returns false.
            if (IsSaved)
            {
                // Upload needs a build that reports CanUpload; otherwise the user gets a warning
                // and the method returns false.
                if (BuildMain != null && _buildMain.CanUpload())
                {
                    // get all the confignames for the settings
                    IBaseDevice[] allBaseDevices = BaseObjectProviderMain.AllBaseObjects.OfType<IBaseDevice>().ToArray();
                    // The selection dialog gets every base object that is an IBaseDevice, along
                    // with the connected device manager, so it can match real devices to known
                    // device types.
                    IUsbDeviceSelectionGui usbSelectionGui = CreateUsbDeviceSelectionGui(
                        UsbActions.ExecuteSaveProject,
                        allBaseDevices,
                        ConnectedDeviceManager, this);

                    usbSelectionGui.ShowDialog();
                    // A null selection means the dialog was closed without choosing a device; the
                    // dialog is disposed and the method ends with false.
                    if (usbSelectionGui.SelectedUsbDevice != null)
                    {
                        // do everything with the gui

                        IConnectedDevice device = usbSelectionGui.SelectedUsbDevice;

                        IUsbTransferProgressGui usbT = CreateUsbTransferProgressGui(device);

                        // The upload order is all main build modules first, then all verification
                        // build modules. The padding module from verificationSizePatch is appended
                        // after both.
                        List<IModul> uploadList = new List<IModul>();
                        {
                            IModul[] modules = _buildMain.GetModules();
                            uploadList.AddRange(modules);
                        }
                        {
                            IModul[] modules = _buildVerification.GetModules();
                            uploadList.AddRange(modules);
                        }
                        // Patch for FMxC < V0.08 which grow in CPU2 and causes StartApp_MCU3 to run with wrong CRC because CRC is to long
                        verificationSizePatch(device, uploadList);

                        // The hash view model is built from the main build and the selected
                        // device. Its view is handed to the transfer so the hash can be shown and
                        // confirmed during upload.
                        IShowAndConfirmHash showAndConfirmHashViewModel = CreateShowAndConfirmHashViewModel(BuildMain, device);

                        IHashAnzeige showAndConfirmHashView = CreateShowAndConfirmHashView(showAndConfirmHashViewModel);

                        usbT.UploadProject(uploadList, showAndConfirmHashView);
                        // ShowDialog runs the transfer modally. Only an explicit true counts as
                        // success; false or null falls through to return false.
                        Boolean? usbExecutedWithoutErrors = usbT.ShowDialog();
                        // The selection dialog stays alive until the transfer dialog has closed,
                        // and it is disposed on both the success and failure paths.
                        usbSelectionGui.Dispose();
                        if (usbExecutedWithoutErrors == true)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        usbSelectionGui.Dispose();
                    }
                }
                else
                {
                    _dialogService.ShowMessageBox(
                            Messages.Global.Get("Cyvofen_Id_Warning_NoBuildSaveToDeviceText"),
                            Messages.Global.Get("Cyvofen_Id_Warning_NoBuildSaveToDeviceHeader")
                        );
                    return false;
                }

            }

            return false;
        }

        /// <summary>
        /// Last x kb of CPU2 must be overwritten with "0"
        /// </summary>
        private void verificationSizePatch(IConnectedDevice device, List<IModul> uploadList)
        {
            // The clone is writable, so the separator can be changed without touching the thread's
            // culture.
            CultureInfo ci = (CultureInfo)CultureInfo.CurrentCulture.Clone();
            ci.NumberFormat.CurrencyDecimalSeparator = ".";

            Double devVer = 0.0;
            // If parsing fails, TryParse leaves devVer at 0.0, so a version that cannot be read is
            // treated as below 0.08 and the padding is added. A version that parses as 0.07 is
            // padded; 0.08 or higher is left unchanged.
            Double.TryParse(device.DeviceVersion, NumberStyles.Any, ci, out devVer);

            if (devVer < 0.08)
            {
                int cpu1 = 0;
                int cpu2 = 0;
                // The byte lengths are summed per CPU flag. A module flagged for both CPUs counts
                // toward both totals, so it does not change the difference.
                foreach (var item in uploadList)
                {
                    if (item.CPU1)
                    {
                        cpu1 += item.BinData.Length;
                    }
                    if (item.CPU2)
                    {
                        cpu2 += item.BinData.Length;
                    }
                }
                {
                    // Example: CPU1 modules totalling 120000 bytes and CPU2 modules totalling
                    // 100000 bytes give a delta of 20000. A zero-filled 20000-byte buffer is then
                    // added as module 117 for CPU2 only. When CPU2 is equal or larger, nothing is
                    // added.
                    int cpu1_2_delta = cpu1 - cpu2;
                    if (cpu1_2_delta > 0)
                    {
                        BinaryData binData = new BinaryData(new byte[cpu1_2_delta]);
                        binData.Trim32Bit(0);
                        binData.AddModuleNr(117);
                        binData.AddCRC();
                        // The module is built from the finished byte array and flagged CPU2 only,
                        // so it reaches the second CPU just after the verification modules.
                        uploadList.Add(
                            new Modul(binData.ToByteArray())
                            {
                                ModulNumber = 117,
                                CPU1 = false,
                                CPU2 = true,
                            });
                    }
                }
            }

        }

        /// <summary>
        /// Works in three stages: settle the target path (returning silently if the user cancels),
        /// make sure both builds exist, then write the file. FileName and IsSaved change only when
        /// the whole write has finished.
        /// </summary>
        private void saveToFileWithOptionalBuild(String filename, Boolean make_build)
        {
            //--------------------------------------------------
            deleteAutoSaveFiles();
            // targetPath starts as the caller's path and is replaced by whatever the dialogs below
            // return.
            String targetPath = filename;
            //--------------------------------------------------
            // Check if given filename already exists
            if (!string.IsNullOrEmpty(filename))
            {
                // A path that does not yet exist is not written directly: both the argument and
                // FileName are cleared, which forces one of the dialog branches below.
                Boolean fileExists = _fileStreamWrapper.Exists(targetPath);
                if (!fileExists)
                {
                    filename = string.Empty;
                    FileName = string.Empty;
                }
            }
            //--------------------------------------------------
            if (string.IsNullOrEmpty(filename))
            {

                //--------------------------------------------------
                // New Name Given?  
                if (!string.IsNullOrWhiteSpace(MainProject.Name) && string.IsNullOrWhiteSpace(FileName))
                {
                    //yes, save again and take projectname into account
                    Boolean fileExists = false;
                    // This branch runs when the project has a name but no file name yet. The user
                    // picks a folder, and the file name is the project name plus the extension.
                    Boolean success;

                    do
                    {
                        String tPath;

                        success = _dialogService.ShowSelectFolderDialog(
                            Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_ProjectToSaveMsg") + "\n" + MainProject.Name + FileExtension(), out tPath);

                        if (success)
                        {
                            // tPath is joined directly to the name, so the folder returned by the
                            // dialog must already end with a path separator.
                            targetPath = tPath + MainProject.Name + FileExtension();
                            fileExists = _fileStreamWrapper.Exists(targetPath);
                            if (fileExists)
                            {
                                MessageBoxResult result = _dialogService.ShowMessageBox(
                                    Messages.Global.InsertParameterToString(Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_FolderContainsFileWithSameNameMsg"), new List<String> { MainProject.Name + FileExtension() }),
                                    Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_FolderContainsFileWithSameNameHeader"),
                                    MessageBoxButton.OKCancel,
                                    MessageBoxImage.Exclamation);

                                // OK means overwrite the existing file and leave the loop; Cancel
                                // keeps fileExists true, so the folder dialog appears again.
                                if (result == MessageBoxResult.OK)
                                {
                                    fileExists = false;
                                }
                            }

                        }

                    } while(success == true && fileExists != false);

                    // Cancelling the folder dialog ends the save with no file written and IsSaved
                    // unchanged.
                    if (success == false)
                    {
                        return;
                    }
                }
                //--------------------------------------------------
                else
                {
                    // if no file name is given or it was unsuccessful to determine the full path, show a save-file-dialog
                    String fileDlgSavePath = String.Empty;
                    // This branch runs when the project has no name or already has a file name.
                    // The save dialog is pre-filled with FileName only if that file still exists.
                    Boolean? success = false;
                    //--------------------------------------------------
                    if (_fileStreamWrapper.Exists(FileName))
                    {
                        success = _dialogService.ShowSaveFileDialog("fsp Projektdateien (*" + FileExtension() + ")|*" + FileExtension(), FileName, out fileDlgSavePath);
                    }
                    else
                    {
                        success = _dialogService.ShowSaveFileDialog("fsp Projektdateien (*" + FileExtension() + ")|*" + FileExtension(), string.Empty, out fileDlgSavePath);
                    }
                    if (success == true && success != null)
                    {
                    //--------------------------------------------------
                    targetPath = fileDlgSavePath;
                    // The project is renamed after the chosen file. Example: for a path ending in
                    // \Data\Pump.x, the last segment is Pump.x, the last dot is at index 4, and
                    // Remove(4) leaves Pump.
                    String[] segments = fileDlgSavePath.Split('\\');
                    //extract file name from file path
                    String filenameWithExtension = segments.Last();
                    //remove extension
                    int filenameLastIndexOfDot = filenameWithExtension.LastIndexOf(".", StringComparison.Ordinal);
                    String filenameWithoutExtension = filenameWithExtension.Remove(filenameLastIndexOfDot);
                    // change project Name
                    MainProject.Name = filenameWithoutExtension;
                    //--------------------------------------------------
                    }
                    else
                    {
                        // no save at all, canceled
                        return;
                    }
                }
            }
            //--------------------------------------------------
            // Do build if necessary
            if (_buildMain == null || _buildVerification == null)
            {
                // If either build is missing, SaveToFile builds fully. SaveToFileWithoutBuild
                // instead assembles minimal builds: only the verificationList from
                // generate_MainModule goes into the main build, and the verification build holds
                // just the verification project's dataset module.
                if (make_build)
                {
                    // in fact only possible with SaveAs(...)
                    Build();
                }
                else
                {
                    _buildMain = new BuildMain();
                    _buildVerification = new BuildVerification();
                    List<IModul> uploadList;
                    List<IModul> verificationList;
                    BuildErrorList buildErrorList;
                    generate_MainModule(MainProject, out buildErrorList, out uploadList, out verificationList);
                    _buildVerification.AddModules(new List<IModul>
                    {
                        (IModul)MainProject.VerificationProject.GetDataSetModul()
                    });
                    _buildMain.AddModules(verificationList);
                    // Listeners are told at once whether the new main build can be uploaded, since
                    // it was just replaced.
                    OnEventBuildIsExecutable(_buildMain.CanUpload());
                }
            }
            //--------------------------------------------------

            Stream stream;
            try
            {
                // FileMode.Create truncates an existing file. Any failure to open is reported as
                // error 1,5.
                stream = _fileStreamWrapper.Open(targetPath, FileMode.Create, FileAccess.Write);
            }
            catch (Exception)
            {
                throw new FE_ErrorException(new Error(ErrorConfig, 1, 5));
            }

            // If a build is still missing at this point, the method returns before FileName and
            // IsSaved are updated, so the project stays marked as unsaved.
            if (_buildMain == null)
            {
                return;
            }
            // The file layout is main modules, then verification modules, then simulator modules.
            // StreamRead reads these back one module at a time until the end of the stream.
            StreamWrite(_buildMain.GetModules(), stream);


            if (_buildVerification == null)
            {
                return;
            }
            StreamWrite(_buildVerification.GetModules(), stream);

            foreach (ISimulatorProject proj in _simulatorProjects)
            {
                // Each simulator project's dataset is compressed into its own SimulatorDataModul,
                // which StreamRead recognises by module number 121.
                byte[] dataset = proj.GetDataSetAsByteArray(false);
                SimulatorDataModul pdm = new SimulatorDataModul();
                pdm.Compress(dataset.ToArray());
                StreamWrite(new IModul[] { pdm }, stream);
            }
            //--------------------------------------------------

            stream.Close();
            // These two values are set only after everything has been written. SaveToDevice relies
            // on IsSaved to decide whether the save succeeded.
            FileName = targetPath;
            IsSaved = true;
            //--------------------------------------------------
        }


        #endregion


        #region Saveing and Exporting
        /// <summary>
        /// Saves the file to the given filename. If no filename is given, it opens a filedialog.
        /// </summary>
        /// <param name="filename">Path to save the file to</param>
        public virtual void SaveToFile(String filename)
        {
            // Passing true makes the save run Build() when either build is missing.
            saveToFileWithOptionalBuild(filename, true);
        }

        public virtual void SaveToFileWithoutBuild(String filename)
        {
            // Passing false makes the save keep existing builds, or assemble minimal ones without
            // a full build.
            saveToFileWithOptionalBuild(filename, false);
        }

        /// <summary>
        /// Exports the combination as its own project.
        /// </summary>
        public void ExportCombination()
        {
            ICombinationCore combiToExport;
            String fullPath;
            Stream stream;
            // The user picks one combination from the main project's combination list; a cancelled
            // choice ends the export without any effect.
            Boolean? success = _dialogService.ShowSelectCombinationDialog(Messages.Global, MainProject.CombinationProjects.ToList<ICombinationCore>(), out combiToExport);
            //--------------------------------------------------
            if (success == true && success != null)
            {
                // The save dialog is filtered to the combination extension and pre-filled with the
                // combination's name plus that extension.
                String fileDlgTitle = Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_FileOpen_FileTypeDescription");
                //show savedialog filtered for .fscx-file
                success = _dialogService.ShowSaveFileDialog(FileExtensionCombination() + " " + fileDlgTitle + " (*" + FileExtensionCombination() + ")|*" + FileExtensionCombination(), combiToExport.Name + FileExtensionCombination(), out fullPath);
                //--------------------------------------------------
                // File Save Dialog
                if (success == true && success != null)
                {
                    try
                    {
                        //try to log export operation
                        Logbook.Add(this, "Export combination: " + combiToExport.Name + " as " + fullPath, LoggingLevel.USER_ACTIONS);

                        //open given path as filestream
                        stream = _fileStreamWrapper.Open(fullPath, FileMode.Create, FileAccess.Write);
                        // add binary data from combination to stream
                        if (!Export(stream, combiToExport as ICombinationProject))
                        {
                            // Export catches its own exceptions and returns false, so a failure
                            // while writing the data shows this message rather than an error. The
                            // surrounding catch covers logging and opening the file.
                            _dialogService.ShowMessageBox(Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_ExportFailed"));
                        }
                        return;
                    }
                    catch (Exception)
                    {
                        // A failure in logging or opening the target file is raised as error 1,9.
                        throw new FE_ErrorException(new Error(ErrorConfig, 1, 9));
                    }
                }
            }
            //--------------------------------------------------
        }

        /// <summary>
        /// Writes three modules in order: the compressed combination dataset, the compressed
        /// verification dataset, and a CPU1 version module carrying ProjectVersion and the program
        /// version. The stream is closed only on success; any exception gives false.
        /// </summary>
        protected virtual Boolean Export(Stream target, ICombinationProject combiToExport)
        {
            try
            {
                {
                    byte[] dataset = combiToExport.GetDataSetAsByteArray(false);
                    ProjectDataModul pdm = new ProjectDataModul();
                    pdm.Compress(dataset);
                    byte[] dataVerification = combiToExport.VerificationProject.GetDataSetAsByteArray(false);
                    VerificationProjectDataModul vpdm = new VerificationProjectDataModul();
                    vpdm.Compress(dataVerification);
                    ProjectVersionModul pvm = new ProjectVersionModul(ProjectVersion, GetProgramVersion())
                    {
                        CPU1 = true,
                    };
                    StreamWrite(new IModul[] { pdm, vpdm, pvm }, target);
                    target.Close();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region Undo Controller
        /// <summary>
        /// Undo point, Undo and Redo all pass straight through to the undo controller held by this
        /// folder.
        /// </summary>
        public void SetUndoPoint()
        {
            _undoController.SetUndoPoint();
        }


        public void Undo()
        {
            _undoController.Undo();
        }

        public void Redo()
        {
            _undoController.Redo();
        }
        #endregion

        /// <summary>
        /// Creates a new empty project.
        /// </summary>
        public void New()
        {
            // The steps run in a fixed order. The password module is reset before the access check
            // and the attach, because both use it. The empty project is attached, the build button
            // is disabled, and the save state is cleared.
            Logbook.Add(this, "New project", LoggingLevel.USER_ACTIONS);
            deleteAutoSaveFiles();
            // set default password
            PasswortSchutzModule.Reset();
            //--------------------------------------------------
            // setup gui elements
            MainProject project = new MainProject(
                BaseObjectProviderMain,
                BaseObjectProviderCombination,
                _layout,
                InitialSize,
                Logbook);
            //--------------------------------------------------
            //check access from password over admin list
            IAccessManagement am = AccessManagement.GetInstance();
            // The access check runs against the freshly reset password module and the admin flag,
            // before the project is attached.
            am.CheckAccess(PasswortSchutzModule, IsAdmin);

            AttachMainProject(project, PasswortSchutzModule);
            //--------------------------------------------------
            // Makes build button deaktive
            OnEventBuildIsExecutable(false);
            //--------------------------------------------------
            IsSaved = false;
            // With an empty FileName, the next save goes through a dialog.
            FileName = string.Empty;
            //--------------------------------------------------
        }

        /// <summary>
        /// Stops every simulator controller and removes the auto-save folder after disposing the
        /// connected device manager.
        /// </summary>
        public void Dispose()
        {
            ((ConnectedDeviceManager)ConnectedDeviceManager).Dispose();
            foreach (ISimulatorProject simProj in SimulatorProjects)
            {
                simProj.SimuController.Stop();
            }
            deleteAutoSaveFiles();
        }

        #region Protected/Private
        void deleteAutoSaveFiles()
        {
            String path = Path.GetTempPath() + "fs" + programVersion;
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }

        /// <summary>
        /// Load the given file and check the ProjectVersion Module. If the Version is not compatible an error is thrown.
        /// </summary>
        /// <param name="buildMain"></param>
        /// <param name="buildVerification"></param>
        /// <param name="simu"></param>
        /// <param name="isAdmin"></param>
        protected virtual Boolean Load(IBuildMain buildMain, IBuildVerification buildVerification, SimulatorDataModul[] simu, Boolean isAdmin)
        {
            // The version checks run before any project is built. A missing version module, an
            // internal-use file opened by a released program, or a project version outside
            // ProjectVersionMin..ProjectVersion refuses the load. Example: with a minimum of 5 and
            // a current version of 8, a file at 4 or 9 is refused and a file at 6 loads with an
            // outdated notice.
            deleteAutoSaveFiles();
            String headerText = Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_CannotOpenFileHeader");
            String infoText = Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_ProjectVersionNotSupported");

            // With no version module, the two file-side values in the message are filled with
            // "unknown".
            if (buildMain.Modul_ProjectVersion == null)
            {
                //unknown Version is from older projects (Modul not present)
                String errorMessage = Messages.Global.InsertParameterToString(infoText, new List<String> { "unknown", "unknown", GetProgramVersion().ToString(), ProjectVersionMin.ToString(CultureInfo.CurrentCulture), ProjectVersion.ToString(CultureInfo.CurrentCulture) });
                _dialogService.ShowMessageBox(errorMessage, headerText);
                return false;
            }
            else
            {
                // A stored program version with build 0 is refused only when the running program's
                // build is not 0.
                if (buildMain.Modul_ProjectVersion.ProgramVersion.Build == 0 && GetProgramVersion().Build != 0)
                {
                    _dialogService.ShowMessageBox("Project was created with a ZalraTix for \"internal use only\", revision: " + buildMain.Modul_ProjectVersion.ProgramVersion, headerText);
                    return false;
                }
                else
                {
                    if (buildMain.Modul_ProjectVersion.ProjectVersion < ProjectVersionMin || buildMain.Modul_ProjectVersion.ProjectVersion > ProjectVersion)
                    {
                        // This version is not supported --> display error 
                        String errorMessage = Messages.Global.InsertParameterToString(
                                                                    infoText,
                                                                    new List<String>
                                                                            {
                                                                                buildMain.Modul_ProjectVersion.ProgramVersion.ToString(),
                                                                                buildMain.Modul_ProjectVersion.ProjectVersion.ToString(CultureInfo.CurrentCulture),
                                                                                GetProgramVersion().ToString(),
                                                                                ProjectVersionMin.ToString(CultureInfo.CurrentCulture),
                                                                                ProjectVersion.ToString(CultureInfo.CurrentCulture)
                                                                            });
                        _dialogService.ShowMessageBox(errorMessage, headerText);
                        return false;
                    }
                    else
                    {
                        //supported version
                        if (buildMain.Modul_ProjectVersion.ProjectVersion < ProjectVersion && _dialogService != null)
                        {
                            //old version
                            _dialogService.ProjectVersionOutdatedMessage(buildMain.Modul_ProjectVersion.ProjectVersion, ProjectVersion);
                        }
                        else
                        {
                            // This notice is shown only when the project version matches but the
                            // program version differs; the load still continues.
                            if (!buildMain.Modul_ProjectVersion.ProgramVersion.Equals(GetProgramVersion()) && _dialogService != null)
                            {
                                //old modul version
                                _dialogService.ProgrammVersionOutdatedMessage(buildMain.Modul_ProjectVersion.ProgramVersion, GetProgramVersion());
                            }
                        }
                    }
                }
            }

            List<String> missingObjects = new List<String>();
            IMainProject newMainProject;
            List<ISimulatorProject> simProjects = new List<ISimulatorProject>();
            try
            {
                // The project is rebuilt from the main build's project data and the verification
                // build's dataset. Any base objects that cannot be resolved are collected in
                // missingObjects.
                newMainProject = RecreateMainProject(
                                                    BaseObjectProviderMain,
                                                    _layout,
                                                    InitialSize,
                                                    Logbook,
                                                    buildMain.Modul_ProjectData,
                                                    buildVerification.Modul_VerificationProjectDataModul,
                                                    BaseObjectProviderCombination,
                                                    buildMain.Modul_ProjectVersion.ProjectVersion,
                                                    out missingObjects);

                // Simulator projects are created only when the main project resolved completely
                // and the file contained simulator modules.
                if (missingObjects.Count == 0 && simu != null)
                {
                    bool filterIt = true;
                    // For project version 8, a passive device with this ID (compared
                    // case-insensitively) stops all simulator projects from being created;
                    // filterIt set to false skips the loop.
                    if (buildMain.Modul_ProjectVersion.ProjectVersion == 8)
                    {
                        if (newMainProject.Get.PassiveDevice.All().Exists(pD => pD.Id.Equals("Cyvofen_Id_Dev_FMxC_ModbusAscii", StringComparison.InvariantCultureIgnoreCase)))
                        {
                            filterIt = false;
                        }
                    }
                    if (filterIt)
                    {
                        foreach (SimulatorDataModul s in simu)
                        {
                            List<String> simMissingObjects;
                            simProjects.Add(new SimulationProject(
                                _baseObjectsSimulator, 
                                _layout, 
                                InitialSize, 
                                Logbook, 
                                newMainProject, 
                                s, 
                                buildMain.Modul_ProjectVersion.ProjectVersion, 
                                out simMissingObjects));
                            // Objects missing from the simulators are merged into the main list
                            // without duplicates, so the message below counts each object once.
                            foreach (String item in simMissingObjects)
                            {
                                if (!missingObjects.Contains(item))
                                {
                                    missingObjects.Add(item);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                //unexpected/unknown Error
                Logbook.AddException(exc, false);
                // Any exception during the rebuild is logged and ends the load before anything is
                // attached, so the current project stays in place.
                return false;
            }
            // Missing objects refuse the load after a message naming the file's program version;
            // nothing has been attached yet.
            if (missingObjects.Count != 0)
            {
                string projectContainsMissingData_Message = Messages.Global.Get("Cyvofen_Id_ProjectContainsMissingData_Message");
                string message = Messages.Global.InsertParameterToString(projectContainsMissingData_Message, new List<string> { buildMain.Modul_ProjectVersion.ProgramVersion.ToString() });
                _dialogService.ShowMessageBox(
                    message,
                    Messages.Global.Get("Cyvofen_Id_ProjectContainsMissingData_Header"),
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
                return false;
            }

            // The project is attached only after every check has passed. The new simulator
            // projects are then appended to _simulatorProjects.
            AttachMainProject(newMainProject, buildMain.Modul_PasswortSchutz);
            foreach (ISimulatorProject simProj in simProjects)
            {
                _simulatorProjects.Add(simProj);
            }

            _buildMain = buildMain;
            _buildVerification = buildVerification;
            // The handler is removed from the old password module before it is replaced, so the
            // old module no longer raises change events into this folder.
            _passwortSchutzModule.EventDataIsChanged -= handler_PasswortSchutzModule_EventDataIsChanged;
            _passwortSchutzModule = _buildMain.Modul_PasswortSchutz;
            _passwortSchutzModule.EventDataIsChanged += handler_PasswortSchutzModule_EventDataIsChanged;

            // The upload state of the loaded main build is reported so the build controls match
            // the file.
            OnEventBuildIsExecutable(this._buildMain.CanUpload());
            return true;
        }

        public virtual Version GetProgramVersion()
        {
            return programVersion;
        }

        /// <summary>
        /// Returns the Modul that contains the name of this project.
        /// </summary>
        protected virtual IModul GetNameModule()
        {
            // A blank or whitespace project name is stored as "unnamed".
            return new ProjectNameModule(string.IsNullOrWhiteSpace(MainProject.Name) ? "unnamed" : MainProject.Name);
        }

        protected virtual IModul GetDataSetModuleMainPrj()
        {
            return (IModul)MainProject.GetDataSetModul();
        }

        /// <summary>
        /// Virtual factory so that a subclass can control how a main project is rebuilt from the
        /// stored data modules.
        /// </summary>
        protected virtual IMainProject RecreateMainProject(iBaseObjectProvider baseObjectProvider, iBaseLayout layout, System.Windows.Size fieldSize, ILog log, IProjectDataModul mainDataPdm, IVerificationProjectDataModul verificationDataPdm, iBaseObjectProvider baseObjectProviderCombinations, int projectVersion, out List<String> missingObjects)
        {
            return new MainProject(baseObjectProvider, layout, fieldSize, log, mainDataPdm, verificationDataPdm, baseObjectProviderCombinations, projectVersion, out missingObjects);
        }

        /// <summary>
        /// Reads modules until the stream position reaches its length, so the stream must be
        /// seekable and hold only whole modules. A module that cannot be read raises error 1,2.
        /// </summary>
        protected virtual void StreamRead(Stream inputStream, out List<IModul> cpu1Module, out List<IModul> cpu2Module, out SimulatorDataModul[] simu)
        {
            cpu1Module = new List<IModul>();
            cpu2Module = new List<IModul>();
            simu = null;
            List<SimulatorDataModul> simus = new List<SimulatorDataModul>();
            while (inputStream.Position < inputStream.Length)
            {
                Modul module;
                try
                {
                    module = new Modul(inputStream);
                }
                catch (Exception)
                {
                    //invalid secondary checksum
                    throw new FE_ErrorException(new Error(ErrorConfig, 1, 2));
                }
                // Module 121 is collected as simulator data and is also still sorted by its CPU
                // flags below.
                if (module.ModulNumber == 121)
                {
                    simus.Add(new SimulatorDataModul(module.BinData));
                }

                // CPU1-only modules go to the first list, CPU2-only modules go to the second, and
                // a module with neither flag lands in neither list.
                if (module.CPU1 && !module.CPU2)
                {
                    cpu1Module.Add(module as IModul); //Standard layout
                }
                else
                {
                    // A module flagged for both CPUs is added to both lists: the original to CPU1
                    // and a second Modul instance with the same number, flags, alignment and
                    // encryption setting to CPU2.
                    if (module.CPU1 && module.CPU2)
                    {
                        //copy distribution as source --> provide two full moduls for both cpus
                        Modul move = new Modul(module.BinData)
                        {
                            ModulNumber = module.ModulNumber,
                            CPU1 = module.CPU1,
                            CPU2 = module.CPU2,
                            PageAlign = module.PageAlign,
                            EncryptedBinaryData = module.EncryptedBinaryData
                        };
                        cpu1Module.Add(module as IModul);
                        cpu2Module.Add(move as IModul);

                    }
                    else
                    {
                        if (!module.CPU1 && module.CPU2)
                        {
                            // Special for verification
                            cpu2Module.Add(module as IModul);
                        }
                    }
                }
            }
            // simu stays null when no simulator module was found; Load checks for exactly this
            // null.
            if (simus.Count != 0)
            {
                simu = simus.ToArray();
            }
        }


        /// <summary>
        /// Each module writes itself in array order with nothing between modules, so StreamRead can
        /// only split the data because each Modul reads back exactly one module from the stream.
        /// </summary>
        protected virtual void StreamWrite(IModul[] modules, Stream outputStream)
        {
            foreach (IModul module in modules)
            {
                module.ToStream(outputStream);
            }
        }

        /// <summary>
        /// Attaches a mainProject to this studio instance and all related gui elements.
        /// </summary>
        /// <param name="project">MainProject instance</param>
        protected virtual void AttachMainProject(IMainProject project, PasswortSchutzModul psm)
        {
            // The current project is detached before the swap, so its event handlers are removed
            // before the new project's are added.
            if (MainProject != null)
            {
                DetachMainProject(MainProject);
            }
            MainProject = project;

            // Combination list changes, project changes and resource changes of the new project
            // are routed to this folder's handlers.
            project.CombinationProjects.CollectionChanged += OnEventCombinationListChanged;

            project.EventProjectIsChanged += handler_MainProjectIsChanged;

            project.Resources.EventProjectResourceChanged += OnEventProjectResourceChanged;

            IAccessManagement am = AccessManagement.GetInstance();
            // The access mode is applied with the given password module, which is the reset one
            // from New or the file's module from Load.
            am.SetPreCheckedModeToProject(MainProject as IMainProjectReadOnlyAccess, psm);
            Boolean mDataExist = false;
            // NewMasterDeviceSet is called once for each passive device whose base object is a
            // master, in list order, with that device's unique ID. If no master exists, it is
            // called with -1.
            foreach (iPassiveDevice pd in MainProject.Get.PassiveDevice.All())
            {
                iBaseDeviceMaster isMaster = BaseObjectProviderMain.Find(pd.Id) as iBaseDeviceMaster;
                if (isMaster != null)
                {
                    BaseObjectProviderMain.NewMasterDeviceSet((int)((IBaseDevice)isMaster).UsbActions.DeviceUniqueId);
                    mDataExist = true;
                }
            }
            if (!mDataExist)
            {
                BaseObjectProviderMain.NewMasterDeviceSet(-1);
            }

            // Memory and timer status are pushed once at attach time, so listeners have values
            // before the first resource change event.
            ResourceStatus rs = project.Resources.GetResourceStatus;
            OnEventProjectResourceChanged(project.Resources, ResourceType.Memory, rs.MemoryQuantity, rs.MemoryUsage);
            OnEventProjectResourceChanged(project.Resources, ResourceType.Timer, rs.TimerQuantity, rs.TimerUsage);

            OnEventNewMainProjectAttached();

            // A synthetic Add event carrying the whole combination list lets listeners fill their
            // views as if every combination had just been added.
            NotifyCollectionChangedEventArgs ncc_e = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, project.CombinationProjects as System.Collections.IList);
            OnEventCombinationListChanged(project.CombinationProjects, ncc_e);
        }
        #endregion
    }
}
