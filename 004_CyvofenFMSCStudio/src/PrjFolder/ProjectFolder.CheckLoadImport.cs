/*
 * Checks, loads and imports the project held by this partial class, and creates, copies and
 * deletes its simulator projects. A project is loaded from a file or from a USB device. In both
 * cases StreamRead or the device download yields one module list per CPU. createBuilds turns these
 * lists into a main build and a verification build, the access check runs, and Load takes the
 * builds. ImportCombination reads a file the same way and passes the lists to Import, which checks
 * the stored versions and builds a combination project through RecreateCombinationProject. The
 * check methods run the build generators on MainProject and repair connector flags, and problems
 * are reported through _dialogService and the Logbook.
 */
#region Using directives

using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Core.Interfaces.VerificationProjectInterfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Message;
using Cyvofen.Core.Wrappers;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.Build;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Communication;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.CyraBex.Builder;
using Cyvofen.CyraBex.Modules;
using Cyvofen.CyraBex.VerificationProject;
// The main project is built by the generators of 002; those of CyraBex build the verification.
using Generator_AppModuleList = Cyvofen.Fmsc.Build.Generator_AppModuleList;
using Generator_ProgrammAblaufPlan = Cyvofen.Fmsc.Build.Generator_ProgrammAblaufPlan;
using Generate_AppModuleCalls = Cyvofen.Fmsc.Build.Generate_AppModuleCalls;
using Cyvofen.FMSCStudio.ProjectSelectionViews;
using Cyvofen.FMSCStudio.UsbTransfer_Gui;
using Cyvofen.Fmsc.Modules.ProjectData;
using Cyvofen.FMSCStudio.EingabeFenster.MessageBoxes;
using Cyvofen.FMSCStudio.EingabeFenster.TextInput;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Printing;
using System.Windows;

#endregion


namespace Cyvofen.FMSCStudio.PrjFolder
{
    public partial class ProjectFolder : IProjectFolder
    {
        #region Methods

        /// <summary>
        /// Runs the app module list generator and the program flow plan generator on MainProject
        /// only to collect build errors, and does not keep the generated plan. Only errors whose
        /// MessageId equals the outdated or the blocked availability ID are returned. Every other
        /// build error is dropped.
        /// </summary>
        public virtual BuildErrorList CheckAppModules()
        {
            BuildErrorList returnList = new BuildErrorList();
            BuildErrorList buildJobErrors;

            ObservableCollection<IModul> appModules = new ObservableCollection<IModul>();
            AppModuleCallList appModuleCallList = Generator_AppModuleList.Generate(MainProject, appModules, null);

            // The flow plan is built from the call list made above, and its out parameter supplies
            // the errors checked in the loop.
            Generator_ProgrammAblaufPlan.Generate(MainProject, appModuleCallList, out buildJobErrors, null);
            
            foreach (IBuildError buildJobError in buildJobErrors)
            {
                string availabilityIsOutdatedError = Generate_AppModuleCalls.Build_Error_Process_AppModule_AvailabilityIsOutdated;
                string availabilityIsBlockedError = Generate_AppModuleCalls.Build_Error_Process_AppModule_AvailabilityIsBlocked;

                // An outdated error is only reported and leaves uploads allowed. A blocked error
                // is reported and also stops uploads.
                if (buildJobError.MessageId == availabilityIsOutdatedError)
                {
                    returnList.Add(buildJobError);
                }
                else if (buildJobError.MessageId == availabilityIsBlockedError)
                {
                    returnList.Add(buildJobError);

                    // When either build does not exist yet, the null-conditional call skips it,
                    // and the error is still returned.
                    _buildMain?.BlockUpload();
                    _buildVerification?.BlockUpload();
                }
            }

            return returnList;
        }

        /// <summary>
        /// Brings each active connector's SourceFlag in line with whether MainProject finds a
        /// subnet source for it. A connected connector must have SourceFlag equal to (source !=
        /// null), and an unconnected one must have it false. Flags are changed on the connector
        /// objects right away. Update is called with the changed connectors only on silent repair
        /// or a Yes answer. On No, the changed values stay on the objects and access management is
        /// locked.
        /// </summary>
        public virtual void CheckFlags(bool silentRepair)
        {
            List<PassiveFlag> flagList = MainProject.Get.PassiveFlag.All();
            List<iDataItem> changedFlags = new List<iDataItem>();

            foreach (PassiveFlag passiveFlag in flagList)
            {
                // Only the first port of each passive flag and the first connector of each active
                // port are examined.
                foreach (iActivePort activeFlag in passiveFlag.Ports[0].ActivePorts)
                {
                    var activeConnector = activeFlag.ActiveConnectors[0];

                    // Ist Active Flag als Quelle mit einem subnet belegt?
                    iActiveConnector quelle = MainProject.Get.ActiveConnector.SubNetSource(activeConnector);

                    // Wenn connected, Modul an Port angeschlossen ist
                    if (activeConnector.Connected)
                    {
                        // Example: a connected connector with SourceFlag true and no source found
                        // is cleared, and one with SourceFlag false and a source found is set.
                        if (activeConnector.SourceFlag && quelle == null)
                        {
                            activeConnector.SourceFlag = false;
                            changedFlags.Add(activeConnector);
                        }
                        else if (!activeConnector.SourceFlag && quelle != null)
                        {
                            activeConnector.SourceFlag = true;
                            changedFlags.Add(activeConnector);
                        }
                    }
                    else
                    {
                        // An unconnected connector has its flag cleared whatever the subnet lookup
                        // returned.
                        if (activeConnector.SourceFlag)
                        {
                            activeConnector.SourceFlag = false;
                            changedFlags.Add(activeConnector);
                        }
                    }
                }
            }

            // When nothing changed, no dialog is shown and Update is not called.
            if (changedFlags.Count != 0)
            {
                if (silentRepair)
                {
                    MainProject.Update(changedFlags.ToArray());
                    return;
                }

                var result = _dialogService.ShowMessageBox(Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_Message_FlagErrorsFound"),
                                                        Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_Header_FlagErrorsFound"),
                                                        MessageBoxButton.YesNo,
                                                        MessageBoxImage.Warning);

                if (result == MessageBoxResult.Yes)
                {
                    MainProject.Update(changedFlags.ToArray());
                }
                else
                {
                    // Declining the repair calls Lock on the AccessManagement singleton, and the
                    // connector objects keep their changed flags.
                    AccessManagement.GetInstance().Lock();
                }
            }
        }

        /// <summary>
        /// Builds the main module from MainProject, discarding two outputs, and reports the project
        /// as executable when there are no errors or every error is a warning. Example: two
        /// warnings give true, while a warning plus a non-warning error give false. The full list
        /// is returned, warnings included.
        /// </summary>
        public BuildErrorList CheckProject()
        {
            generate_MainModule(MainProject, out BuildErrorList buildJobErrors, out _, out _);
            
            OnEventBuildIsExecutable(buildJobErrors.Count == 0 || buildJobErrors.All(err => err.IsWarning));

            return buildJobErrors;
        }

        /// <summary>
        /// Lets the user pick a connected device in a modal window, confirms with a warning that
        /// names the device, then downloads. The loading itself runs in the EventDownloadFinished
        /// handler. The handler is subscribed before DownloadProject starts, so it is in place when
        /// the download reports completion.
        /// </summary>
        public void LoadFromDevice()
        {
            Logbook.Add(this, "Load project from device", LoggingLevel.USER_ACTIONS);

            IUsbDeviceSelectionGui usbSelectionWindow = CreateUsbDeviceSelectionGui(UsbActions.ExecuteOpenProject, BaseObjectProviderMain.AllBaseObjects.OfType<IBaseDevice>().ToArray(), ConnectedDeviceManager, this);
            usbSelectionWindow.ShowDialog();
            IConnectedDevice usbDevice = usbSelectionWindow.SelectedUsbDevice;
            // SelectedUsbDevice is read before Dispose. A null value means the window closed
            // without a choice, and the method then ends silently.
            usbSelectionWindow.Dispose();

            if (usbDevice != null)
            {
                string message = Messages.Global.InsertParameterToString(Messages.Global.Get("Cyvofen_Id_Gui_MainWindow_Device_Is_Stopped_Load_Text"),
                    new List<string>
                    {
                         usbDevice.FullProductInfoString()
                    });

                var result = _dialogService.ShowMessageBox(message,
                                                        Messages.Global.Get("Cyvofen_Id_Gui_MainWindow_Device_Is_Stopped_Load_Header"),
                                                        MessageBoxButton.YesNo,
                                                        MessageBoxImage.Warning);

                if (result == MessageBoxResult.Yes)
                {
                    IUsbTransferProgressGui usbTransferProgressGui = CreateUsbTransferProgressGui(usbDevice);
                    usbTransferProgressGui.EventDownloadFinished +=
                        delegate(List<IModul> moduleListCpu1, List<IModul> modulListCpu2)
                        {
                            // Both CPU lists must be non-null and non-empty, otherwise the
                            // downloaded data is ignored without any message.
                            if (moduleListCpu1 != null && modulListCpu2 != null && moduleListCpu1.Count > 0 && modulListCpu2.Count > 0)
                            {

                                try
                                {
                                    createBuilds(moduleListCpu1, modulListCpu2, out IBuildMain mainBuild, out IBuildVerification verificationBuild);

                                    // Device loading uses CheckAccessDevice with the OpenProject
                                    // action and the main build's password protection module,
                                    // while file loading uses CheckAccess.
                                    if (AccessManagement.GetInstance().CheckAccessDevice(UserActions.OpenProject, mainBuild.Modul_PasswortSchutz, IsAdmin))
                                    {
                                        if (Load(mainBuild, verificationBuild, null, IsAdmin))
                                        {
                                            // A project read from a device has no file, so
                                            // FileName is cleared and the project counts as
                                            // unsaved.
                                            FileName = string.Empty;
                                            IsSaved = false;
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Failures in createBuilds, the access check or Load are only
                                    // logged, and the user sees no message.
                                    Logbook.AddException(ex, false);
                                }
                            }
                        };

                    usbTransferProgressGui.DownloadProject();
                    usbTransferProgressGui.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Returns the name of the loaded file, or null on cancel or on any failure. An empty name
        /// first opens a file dialog filtered on FileExtension(). The steps run in a fixed order:
        /// open, read, compare the stored project name with the file name, build, check access,
        /// Load. Properties are set only after Load succeeds.
        /// </summary>
        public virtual string LoadFromFile(string filename)
        {
            string fileName = filename;

            // Null and empty names both open the dialog, and any result other than true, including
            // null, cancels with null.
            if (string.IsNullOrEmpty(filename))
            {
                string projectMoniker = Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_FileOpen_FileTypeDescription");
                bool? result = _dialogService.ShowOpenFileDialog($"{FileExtension()} {projectMoniker} (*{FileExtension()})|*{FileExtension()}",
                                                                out fileName);

                if (result != true)
                {
                    return null;
                }
            }

            Stream stream;

            try
            {
                Logbook.Add(this, "Load project: " + fileName, LoggingLevel.APP_FLOW);
                stream = _fileStreamWrapper.Open(fileName, FileMode.Open, FileAccess.Read);
            }
            catch (Exception ex)
            {
                // The file name is appended directly after the localized message text.
                _dialogService.ShowMessageBox(Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_CannotOpenFileMsg") + fileName,
                    Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_CannotOpenFileHeader"));
                Logbook.AddException(ex, false);
                return null;
            }

            List<IModul> cpu1Module, cpu2Module;
            SimulatorDataModul[] simulators;

            try
            {
                // Any exception from StreamRead counts as a wrong file format. The finally block
                // closes the stream whether reading succeeded or failed, and by this point the
                // stream has been assigned.
                StreamRead(stream, out cpu1Module, out cpu2Module, out simulators);
            }
            catch (Exception ex)
            {
                _dialogService.ShowMessageBox(Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_WrongFileFormatMsg"),
                    Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_WrongFileFormatHeader"));
                Logbook.AddException(ex, false);
                return null;
            }
            finally
            {
                stream.Close();
            }


            ProjectNameModule projectNameModul;
            var isSaveAs = false;

            try
            {
                // The module numbered 107 gives the project name. It is used as is if it is
                // already a ProjectNameModule, otherwise it is parsed from its BinData. If no such
                // module exists, modul is null and reading BinData throws, which the catch turns
                // into a null return.
                IModul modul = cpu1Module.Find(m => m.ModulNumber == 107);
                projectNameModul = modul as ProjectNameModule ?? new ProjectNameModule(modul.BinData);
            }
            catch (Exception ex)
            {
                Logbook.AddException(ex, false);
                return null;
            }

            var newFileName = projectNameModul.ProjectName + FileExtension();

            // The comparison uses only the part after the last backslash and is case-sensitive.
            // Example: a file named Beta plus the extension that holds the project name Alpha does
            // not match, so the three-button dialog appears.
            if (newFileName != fileName.Split('\\').Last())
            {
                var result = ShowMessageBoxWith3Buttons(Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_NameDoesNotMatch_message"),
                    Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_NameDoesNotMatch_titel"),
                    Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_NameDoesNotMatch_button1"),
                    Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_NameDoesNotMatch_button2"),
                    Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_NameDoesNotMatch_button3"));
                // Button1 hands loading entirely to SaveAsAndLoadAgain under the stored name.
                // Button2 keeps loading and later renames the project after the file. Any other
                // result aborts with null.
                switch (result)
                {
                    case MessageBox3ButtonsResult.Button1:
                        return SaveAsAndLoadAgain(newFileName, cpu1Module.ToArray(), cpu2Module.ToArray());
                    case MessageBox3ButtonsResult.Button2:
                        isSaveAs = true;
                        break;
                    default:
                        return null;
                }
            }

            try
            {
                // createBuilds can remove a module from cpu2Module. Denied access or a false
                // result from Load both return null, and FileName and IsSaved are left as they
                // were.
                createBuilds(cpu1Module, cpu2Module, out IBuildMain mainBuild, out IBuildVerification verificationBuild);

                if (AccessManagement.GetInstance().CheckAccess(mainBuild.Modul_PasswortSchutz, IsAdmin))
                {
                    if (!Load(mainBuild, verificationBuild, simulators, IsAdmin))
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                Logbook.AddException(ex, false);
                return null;
            }

            // With Button2 the project takes the file's name without its last extension. Example:
            // Beta.v2.abc becomes Beta.v2, and a name with no dot is kept whole. IsSaved is false
            // because the new name differs from the one stored in the file.
            if (isSaveAs)
            {
                IsSaved = false;
                var newProjectName = fileName.Split('\\').Last();
                var lastIndexOfDot = newProjectName.LastIndexOf(".", StringComparison.Ordinal);
                newProjectName = lastIndexOfDot >= 0 ? newProjectName.Remove(lastIndexOfDot) : newProjectName;
                MainProject.Name = newProjectName;
            }
            else
            {
                IsSaved = true;
            }

            // Both branches reach this point only after a successful Load, so FileName is never
            // set for a failed load.
            FileName = fileName;
            return FileName;
        }

        /// <summary>
        /// Reads a file chosen through a dialog filtered on FileExtensionCombination() exactly as
        /// LoadFromFile does, discards the simulator data and passes both module lists to Import.
        /// It returns nothing. Open and format errors show a message, while errors from Import are
        /// only logged.
        /// </summary>
        public void ImportCombination()
        {
            string fileName;
            string projectMonika = Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_FileOpen_FileTypeDescription");

            bool? result = _dialogService.ShowOpenFileDialog($"{FileExtensionCombination()} {projectMonika} (*{FileExtensionCombination()})|*{FileExtensionCombination()}",
                                                            out fileName);

            if (result != true)
            {
                return;
            }

            Stream stream;

            try
            {
                Logbook.Add(this, "Import combination: " + fileName, LoggingLevel.APP_FLOW);
                stream = _fileStreamWrapper.Open(fileName, FileMode.Open, FileAccess.Read);
            }
            catch (Exception ex)
            {
                // Unlike LoadFromFile, the file name is not appended to this message.
                _dialogService.ShowMessageBox(Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_CannotOpenFileMsg"),
                    Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_CannotOpenFileHeader"));
                Logbook.AddException(ex, false);
                return;
            }

            List<IModul> cpu1Module, cpu2Module;

            try
            {
                StreamRead(stream, out cpu1Module, out cpu2Module, out _);
            }
            catch (Exception ex)
            {
                _dialogService.ShowMessageBox(Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_WrongFileFormatMsg"),
                    Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_WrongFileFormatHeader"));
                Logbook.AddException(ex, false);
                return;
            }
            finally
            {
                stream.Close();
            }


            try
            {
                Import(cpu1Module, cpu2Module);
            }
            catch (Exception ex)
            {
                // For an FE_ErrorException, the caught error becomes Inner of a new Error built
                // from ErrorConfig and the given codes, and the new exception is logged in place
                // of the original. Other exceptions are logged unchanged, and nothing is shown to
                // the user.
                var errorCodeAndNumber = new Error(ErrorConfig, 1u, 5u);
                // Darf nur eine Aufrufebene enthalten
                if (ex is FE_ErrorException fe)
                {
                    errorCodeAndNumber.Inner = fe.error;
                    FE_ErrorException newErrEx = new FE_ErrorException(errorCodeAndNumber);
                    Logbook.AddException(newErrEx, false);
                }
                else
                {
                    Logbook.AddException(ex, false);
                }
            }
        }

        /// <summary>
        /// Reads the modules numbered 115 and 120 from the first list and 116 from the second. Then
        /// it checks three things in order: an internal build, the version range, and missing data.
        /// Each failed check shows a message and returns without importing. Only an OK in the
        /// naming window passes the project to _project.ImportCombination. Exceptions, such as
        /// those from a missing module, go up to ImportCombination.
        /// </summary>
        protected virtual void Import(List<IModul> cpu1Module, List<IModul> cpu2Module)
        {
            IModul modul = cpu1Module.Find(md => md.ModulNumber == 115);
            var projectDataModul = new ProjectDataModul(modul.BinData);
            modul = cpu2Module.Find(md => md.ModulNumber == 116);
            var verifPrjDataModul = new VerificationProjectDataModul(modul.BinData);

            modul = cpu1Module.Find(md => md.ModulNumber == 120);
            var prjVersionModul = new ProjectVersionModul(modul.BinData);

            var header = Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_CannotOpenFileHeader");

            // The file is rejected when its program version has build 0 and the running program's
            // build is nonzero. When the running build is also 0, this check passes.
            if (prjVersionModul.ProgramVersion.Build == 0 && GetProgramVersion().Build != 0)
            {
                _dialogService.ShowMessageBox("Project was created with a ZalraTix for \"internal use only\", revision: "
                    + prjVersionModul.ProgramVersion, header);
                return;
            }

            // The range is inclusive at both ends. Example: with ProjectVersionMin 3 and
            // ProjectVersion 5, versions 3 to 5 pass and 2 or 6 are rejected. The message gets
            // five values in this order: the file's program version, the file's project version,
            // the running program version, the minimum and the maximum.
            if (prjVersionModul.ProjectVersion < ProjectVersionMin ||
                prjVersionModul.ProjectVersion > ProjectVersion)
            {
                string message = Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_ProjectVersionNotSupported");
                var preparedMessage = Messages.Global.InsertParameterToString(message,
                    new List<string>
                    {
                         prjVersionModul.ProgramVersion.ToString(),
                         prjVersionModul.ProjectVersion.ToString(CultureInfo.CurrentCulture),
                         GetProgramVersion().ToString(),
                         ProjectVersionMin.ToString(CultureInfo.CurrentCulture),
                         ProjectVersion.ToString(CultureInfo.CurrentCulture)
                    });

                _dialogService.ShowMessageBox(preparedMessage, header);
                return;
            }

            // Any entry in missingData aborts the import. The message names only the file's
            // program version, not the missing items.
            var combinationProject = RecreateCombinationProject(MainProject, BaseObjectProviderCombination, Logbook, projectDataModul, verifPrjDataModul, prjVersionModul.ProjectVersion, out List<string> missingData);
            if (missingData.Count != 0)
            {
                string messageNoOperator = Messages.Global.Get("Cyvofen_Id_ProjectContainsMissingData_Message");
                string preparedMessage = Messages.Global.InsertParameterToString(messageNoOperator,
                    new List<string>
                    {
                         prjVersionModul.ProgramVersion.ToString()
                    });
                _dialogService.ShowMessageBox(preparedMessage, Messages.Global.Get("Cyvofen_Id_ProjectContainsMissingData_Header"), MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // The naming window gets both projects. A false or null result drops the combination
            // project without importing it.
            var isOkClicked = _dialogService.ShowTextInputWindowCombinationName(MainProject, combinationProject);

            if (isOkClicked == true)
            {
                _project.ImportCombination(combinationProject);
            }
        }

        /// <summary>
        /// Builds a VerificationCombinationProject from the verification data and decompresses the
        /// project data. Both go to the CombinationProject constructor together with a
        /// Modul_DataSet_Converter for the same projectVersion, the main project's FieldSize and
        /// _layout. The verification project is the only core in the list. Missing objects come
        /// back through the constructor's out parameter.
        /// </summary>
        protected virtual ICombinationProject RecreateCombinationProject(
            IMainProject mainprj,
            iBaseObjectProvider baseObjectProviderCombination,
            ILog log,
            IProjectDataModul prjDataModul,
            IVerificationProjectDataModul verifPrjDataModul,
            int projectVersion,
            out List<string> missingObjects)
        {
            var verificationProject = new VerificationCombinationProject(
                baseObjectProviderCombination,
                verifPrjDataModul,
                projectVersion);

            var converter = new Modul_DataSet_Converter(log, projectVersion);
            var dataModulZip = prjDataModul.Decompress();

            return new CombinationProject(
                mainprj,
                baseObjectProviderCombination,
                _layout,
                mainprj.FieldSize,
                log,
                projectVersion,
                new List<ICombinationCore>() { verificationProject },
                dataModulZip,
                converter,
                out missingObjects);
        }

        /// <summary>
        /// The main list is added to the main build unchanged. From the verification list, the
        /// first module numbered 117 is removed from the caller's own list before it goes to the
        /// verification build. Only that first match is removed, and a list without it is used as
        /// is.
        /// </summary>
        protected virtual void createBuilds(List<IModul> main, List<IModul> verification, out IBuildMain mainBuild, out IBuildVerification verificationBuild)
        {
            mainBuild = new BuildMain();
            mainBuild.AddModules(main);

            IModul bauteileliste = verification.FirstOrDefault(m => m.ModulNumber == 117);
            if (bauteileliste != null)
            {
                verification.Remove(bauteileliste);
            }

            verificationBuild = new BuildVerification();
            verificationBuild.AddModules(verification);
        }

        /// <summary>
        /// Creates an empty simulation project bound to MainProject with InitialSize and asks for
        /// its name. It is added to _simulatorProjects only on a true dialog result, otherwise
        /// DeleteSimulation discards it.
        /// </summary>
        public void NewSimulator()
        {
            Logbook.Add(this, "Create new Simulator", LoggingLevel.APP_FLOW);
            var emptySimulator = new SimulationProject(
                _baseObjectsSimulator,
                _layout,
                InitialSize,
                Logbook,
                MainProject);

            var simulatorNameWindow = CreateSimuProjectNameInputWindow(emptySimulator);
            var result = simulatorNameWindow.ShowDialog();
            if (result == true)
            {
                _simulatorProjects.Add(emptySimulator);
            }
            else
            {
                emptySimulator.DeleteSimulation();
            }
        }


        /// <summary>
        ///     Kopiert ein Simulatorprojekt.
        ///     Öffnet dialog zum auswählen des zu kopierenden Simulatorprojekts und danach Textinputdialog zum eingeben
        ///     des neuen simulator Projektnamens.
        /// </summary>
        public void CopySimulator()
        {
            // With no simulators there is nothing to copy, so no selection dialog opens.
            if (_simulatorProjects.Count == 0)
            {
                return;
            }

            List<IProjectCore> allSimulators = new List<IProjectCore>();
            allSimulators.AddRange(_simulatorProjects.ToList());

            var projectSelectionVM = new ProjectSelectionVM(Messages.Global, allSimulators, "Simulator");
            var projectSelectionWindow = new ProjectSelectionView(projectSelectionVM);
            var dialogResult = projectSelectionWindow.ShowDialog();

            if (dialogResult != true)
            {
                return;
            }

            // A selection that is null or is not an ISimulatorProject ends the method without
            // copying.
            var simulatorProjectToCopy = projectSelectionVM.SelectedProject as ISimulatorProject;

            if (simulatorProjectToCopy is null)
            {
                return;
            }

            Logbook.Add(this, "Copy Simulator: " + simulatorProjectToCopy.Name, LoggingLevel.APP_FLOW);
            // The copy is made by serializing the source's data set, compressing it into a new
            // SimulatorDataModul and building a fresh SimulationProject from it with the current
            // ProjectVersion. The constructor's out value is discarded.
            var data = simulatorProjectToCopy.GetDataSetAsByteArray(false);
            var xCompDataModl = new SimulatorDataModul();
            xCompDataModl.Compress(data.ToArray());
            var newSimuProject = new SimulationProject(_baseObjectsSimulator, _layout, InitialSize, Logbook, MainProject,
                xCompDataModl, ProjectVersion, out _);

            var simulatorNameWindow = CreateSimuProjectNameInputWindow(newSimuProject);
            var result = simulatorNameWindow.ShowDialog();
            if (result == true)
            {
                _simulatorProjects.Add(newSimuProject);
            }
            else
            {
                newSimuProject.DeleteSimulation();
            }
        }

        /// <summary>
        /// Lets the user pick a simulator, stops its controller if it is running, deletes its
        /// simulation and then removes it from _simulatorProjects. The selection is cast directly,
        /// not with as.
        /// </summary>
        public void DeleteSimulator()
        {
            List<IProjectCore> allSimulators = _simulatorProjects.Cast<IProjectCore>().ToList();

            var projectSelectionVM = new ProjectSelectionVM(Messages.Global, allSimulators, "Simulator");
            var projectSelectionWindow = new ProjectSelectionView(projectSelectionVM);
            var dialogResult = projectSelectionWindow.ShowDialog();

            if (dialogResult != true)
            {
                return;
            }

            var simulatorProjectToDelete = (ISimulatorProject)projectSelectionVM.SelectedProject;
            Logbook.Add(this, "Delete Simulator: " + simulatorProjectToDelete.Name, LoggingLevel.APP_FLOW);

            // Stopping first means DeleteSimulation is never called while the controller is
            // running.
            if (simulatorProjectToDelete.SimuController.IsRunning)
            {
                simulatorProjectToDelete.SimuController.Stop();
            }

            simulatorProjectToDelete.DeleteSimulation();
            _simulatorProjects.Remove(simulatorProjectToDelete);
        }


        #endregion
    }
}
