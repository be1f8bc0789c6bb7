/*
 * Holds one main project, an observable list of simulator projects, a password-protection module
 * and the latest build results, and passes their changes to listeners through events. The
 * constructor checks its required services, creates the main project and attaches it after an
 * access check. Display settings and highlighting go from here to the main project and to every
 * simulator project. AutoSave writes the project state into a temp folder named after
 * programVersion; RestoreAutoSave joins those files into one project file, and CreateCrashDump
 * copies the folder. Build generates main and verification modules and stores them only once both
 * are complete, then reports whether the result can be uploaded.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Wrappers;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Build;
using Cyvofen.Fmsc.Communication;
using Cyvofen.Fmsc.Modules.ProjectData;
using Cyvofen.Fmsc.Modules.Security;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.CyraBex.Builder;
using Cyvofen.CyraBex.Modules;
using Cyvofen.Core.Interfaces.VerificationProjectInterfaces;
using Cyvofen.Core.Message;

namespace Cyvofen.FMSCStudio.PrjFolder
{
    public partial class ProjectFolder : IProjectFolder, IUndoController, IDisposable
    {
        #region properties

        /// <summary>
        /// Raised for each change to _simulatorProjects, because the constructor subscribes
        /// OnEventSimulatorListChanged to that collection; the original sender and args are passed
        /// on unchanged.
        /// </summary>
        public event System.Collections.Specialized.NotifyCollectionChangedEventHandler EventSimulatorListChanged;
        private void OnEventSimulatorListChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // The null check is needed because invoking an event with no subscribers throws a
            // NullReferenceException; the other On... helpers below guard the same way.
            if (EventSimulatorListChanged != null)
            {
                EventSimulatorListChanged(sender, args);
            }
        }
        public event System.Collections.Specialized.NotifyCollectionChangedEventHandler EventCombinationListChanged;
        private void OnEventCombinationListChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            if (EventCombinationListChanged != null)
            {
                EventCombinationListChanged(sender, args);
            }
        }
        /// <summary>
        /// Listeners get the resource type together with its total quantity and the amount used.
        /// </summary>
        public event EventHandlerProjectResourceChangedDelegate EventProjectResourceChanged;
        private void OnEventProjectResourceChanged(object sender, Core.Interfaces.Enums.ResourceType resourceType, int quantity, int used)
        {
            if (EventProjectResourceChanged != null)
            {
                EventProjectResourceChanged(sender, resourceType, quantity, used);
            }
        }

        /// <summary>
        /// Raised on every FileName assignment, on each real change of IsSaved, and with
        /// MainProject.Name and false when IsInternalProgramVersion changes while the project is
        /// already marked changed.
        /// </summary>
        public event Action<string, bool> EventFileSavedStateChanged;
        private void OnEventFileSavedStateChanged(string filename, bool saveState)
        {
            if (EventFileSavedStateChanged != null)
            {
                EventFileSavedStateChanged(filename, saveState);
            }
        }

        /// <summary>
        /// Raised at the end of Build with the result of _buildMain.CanUpload().
        /// </summary>
        public event Action<bool> EventBuildIsExecutable;
        private void OnEventBuildIsExecutable(bool isExecutable)
        {
            if (EventBuildIsExecutable != null)
            {
                EventBuildIsExecutable(isExecutable);
            }
        }

        public event Action EventNewMainProjectAttached;
        private void OnEventNewMainProjectAttached()
        {
            if (EventNewMainProjectAttached != null)
            {
                EventNewMainProjectAttached();
            }
        }

        /// <summary>
        /// Returns the live collection, so adding or removing through it raises
        /// EventSimulatorListChanged.
        /// </summary>
        public ObservableCollection<Cyvofen.Fmsc.Projects.Interfaces.ISimulatorProject> SimulatorProjects
        {
            get { return _simulatorProjects; }
        }

        public IMainProject MainProject
        {
            get { return _project; }
            private set { _project = value; }
        }

        public IBuildMain BuildMain
        {
            get { return _buildMain; }
        }

        /// <summary>
        /// As a field initializer this runs before the constructor body, so the error ids used by
        /// the constructor's null checks and by Build are already available.
        /// </summary>
        protected ErrorConfig ErrorConfig = new ErrorConfig(Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml"), "FMSCStudio", 216);
        #endregion

        private readonly IDialogService _dialogService;
        private readonly IFileStreamWrap _fileStreamWrapper;
        private string _fileName = "";

        private readonly ObservableCollection<ISimulatorProject> _simulatorProjects;
        private readonly IUndoController _undoController;
        private readonly iBaseObjectProvider _baseObjectsSimulator;

        private IMainProject _project;
        private IBuildMain _buildMain;
        private IBuildVerification _buildVerification;
        private PasswortSchutzModul _passwortSchutzModule;
        private readonly iBaseLayout _layout;

        private bool _isSaved;
        private bool _isInternalProgramVersion;
        /// <summary>
        /// Starts as the assembly version. It is part of the temp folder name used by AutoSave,
        /// RestoreAutoSave and CreateCrashDump, so changing it moves the backup location.
        /// </summary>
        private Version programVersion = Assembly.GetExecutingAssembly().GetName().Version;

        public static String FileExtension()
        {
            return ".fsp";
        }
        public static String FileExtensionCombination()
        {
            return ".fsc";
        }



        #region constructor
        /// <summary>
        /// Order matters: the providers, layout, InitialSize and Logbook must be assigned before
        /// MainProject is created from them. The password module must exist before the access check
        /// and before AttachMainProject receives it.
        /// </summary>
        public ProjectFolder(iBaseObjectProvider baseObjectsMain, iBaseObjectProvider baseObjectsCombination, iBaseObjectProvider baseObjectsSimulator, iBaseLayout layout, ILog logbook, Size initialSize, Boolean isAdmin, IDialogService dialogService, IFileStreamWrap fileStreamWrapper)
        {
            // dialogService and fileStreamWrapper are required; a null for either throws an
            // FE_ErrorException with its own error id.
            if (dialogService == null)
            {
                throw new FE_ErrorException(new Error(ErrorConfig, 1, 1));
            }
            if (fileStreamWrapper == null)
            {
                throw new FE_ErrorException(new Error(ErrorConfig, 2, 1));
            }
            _dialogService = dialogService;
            _fileStreamWrapper = fileStreamWrapper;
            _undoController = new UndoController(this);
            // The program counts as internal when the build component returned by
            // GetProgramVersion is zero.
            _isInternalProgramVersion = GetProgramVersion().Build == 0;

            this.BaseObjectProviderMain = baseObjectsMain;
            this.BaseObjectProviderCombination = baseObjectsCombination;
            this._baseObjectsSimulator = baseObjectsSimulator;
            this._simulatorProjects = new ObservableCollection<ISimulatorProject>();

            // Subscribed right after the collection is created, so no change to it goes
            // unreported.
            _simulatorProjects.CollectionChanged += OnEventSimulatorListChanged;

            this.InitialSize = initialSize;
            this.Logbook = logbook;
            this._layout = layout;
            IsAdmin = isAdmin;

            _passwortSchutzModule = new PasswortSchutzModul();
            _passwortSchutzModule.EventDataIsChanged += handler_PasswortSchutzModule_EventDataIsChanged;

            var mainProject = new MainProject(BaseObjectProviderMain, BaseObjectProviderCombination, _layout, InitialSize, Logbook);


            // Access Level
            var instance = AccessManagement.GetInstance();
            instance.CheckAccess(_passwortSchutzModule, IsAdmin);

            AttachMainProject(mainProject, _passwortSchutzModule);

            // USB/Serial  
            ConnectedDeviceManager = CreateConnectedDeviceManager(logbook);
        }

        #endregion


        #region implement IProjectFolder
        
        public PasswortSchutzModul PasswortSchutzModule
        {
            get
            {
                return _passwortSchutzModule;
            }
        }

        public IConnectedDeviceManager ConnectedDeviceManager
        {
            get;
            private set;
        }

        public iBaseObjectProvider BaseObjectProviderMain
        {
            get;
            private set;
        }
        public iBaseObjectProvider BaseObjectProviderCombination
        {
            get;
            private set;
        }
        
        
        public ILog Logbook
        {
            get;
            private set;
        }
        
        protected Size InitialSize
        {
            get;
            set;
        }
        /// <summary>
        /// The getter reads only the main project, while the setter writes the value to the main
        /// project and to each simulator project present at that moment.
        /// </summary>
        public Boolean ShowConnections
        {
            get { return _project.ShowConnections; }
            set
            {
                _project.ShowConnections = value;
                foreach (var tmp in _simulatorProjects)
                {
                    tmp.ShowConnections = value;
                }
            }
        }
        public bool ShowGridLines
        {
            get { return _project.ShowGridLines; }
            set
            {
                _project.ShowGridLines = value;
                foreach (var tmp in _simulatorProjects)
                {
                    tmp.ShowGridLines = value;
                }
            }
        }
        
        /// <summary>
        /// Clears highlighting in the main project and then in every simulator project.
        /// </summary>
        public void CancelAllHighlight()
        {
            _project.CancelAllHighlight();
            foreach (var tmp in _simulatorProjects)
            {
                tmp.CancelAllHighlight();
            }
        }

        public void SetPageFormat(Cyvofen.Fmsc.Projects.Project.PageFormats format)
        {
            _project.SetPageFormat(format);
            foreach (var tmp in _simulatorProjects)
            {
                tmp.SetPageFormat(format);
            }
        }

        /// <summary>
        /// Only the main project is asked; simulator projects are assumed to follow through
        /// SetPageFormat.
        /// </summary>
        public Cyvofen.Fmsc.Projects.Project.PageFormats GetCurrentPageFormatEnum()
        {
            return _project.GetCurrentPageFormatEnum();
        }

       

        #endregion

        public string FileName 
        {
            get
            {
                return _fileName;
            }
            // Raises EventFileSavedStateChanged even when the new name equals the old one.
            private set
            {
                _fileName = value;
                OnEventFileSavedStateChanged(_fileName, _isSaved);
            }
        }

        public virtual bool IsSaved
        {
            get
            {
                return _isSaved;
            }
            // Acts only on a real change. Setting true also clears MainProject.IsChanged; setting
            // false leaves it as it is.
            set
            {
                if (_isSaved != value)
                {
                    _isSaved = value;

                    if (_isSaved) { MainProject.IsChanged = false; }
                    OnEventFileSavedStateChanged(_fileName, _isSaved);
                }
            }
        }

        public Boolean IsAdmin { get; private set; }

        public Boolean IsInternalProgramVersion
        {
            get
            {
                return _isInternalProgramVersion;
            }
            set
            {
                if (_isInternalProgramVersion != value)
                {
                    _isInternalProgramVersion = value;

                    int build = Assembly.GetExecutingAssembly().GetName().Version.Build;
                    if (build == 0) { build = 1; }
                    int buildnew = (_isInternalProgramVersion) ? 0 : build;
                    
                    programVersion = new Version(programVersion.Major, programVersion.Minor, buildnew, programVersion.Revision);

                    // Set to changed, to create new backup file with new programVersion
                    if (!MainProject.IsChanged)
                    {
                        MainProject.IsChanged = true;
                    }
                    else
                        OnEventFileSavedStateChanged(MainProject.Name, false);
                }
            }
        }

        public Boolean CreateCrashDump(String targetFolder)
        {
            String tmpPath = System.IO.Path.GetTempPath() + "fs" + programVersion;
            if (Directory.Exists(tmpPath))
            {
                try
                {
                    // Only a complete backup (tmp, main_tmp and veri_tmp) is copied. Any exception
                    // during the check or the copy is swallowed and the method returns false.
                    if (!File.Exists(tmpPath + "\\tmp.bkp") || !File.Exists(tmpPath + "\\main_tmp.bkp") || !File.Exists(tmpPath + "\\veri_tmp.bkp"))
                        return false;

                    Core.Tools.DirectoryCopy(tmpPath, targetFolder + "\\fs" + programVersion, true);
                    return true;
                }
                catch (Exception)
                { }
            }

            return false;
        }

        /// <summary>
        /// Returns false if the folder or any of the three core files is missing, if the user
        /// declines (the backups are then deleted), if the save dialog is cancelled, or on error (a
        /// message is shown). On success it writes the combined file and deletes the backups.
        /// </summary>
        public Boolean RestoreAutoSave(out String prjName)
        {
            String fileName = null;
            Boolean discardBackup = false;
            prjName = null;
            String tmpPath = System.IO.Path.GetTempPath() + "fs" + programVersion;
            if (Directory.Exists(tmpPath))
            {
                try
                {
                    if (!File.Exists(tmpPath + "\\tmp.bkp") || !File.Exists(tmpPath + "\\main_tmp.bkp") || !File.Exists(tmpPath + "\\veri_tmp.bkp"))
                        return false;

                    MessageBoxResult dialogResult = _dialogService.ShowMessageBox(Messages.Global.Get("Cyvofen_Id_Gui_Message_ProjectBackupFilesFound_Message"), Messages.Global.Get("Cyvofen_Id_Gui_Message_ProjectBackupFilesFound_Header"), MessageBoxButton.OKCancel, MessageBoxImage.Question);
                    // Declining counts as discarding, so the finally block deletes the backup
                    // files even though the result is false.
                    if (dialogResult != MessageBoxResult.OK) { discardBackup = true; return false; }

                    bool? dialogResult2 = _dialogService.ShowSaveFileDialog("fsp Projektdateien (*" + ProjectFolder.FileExtension() + ")|*" + ProjectFolder.FileExtension(), "restore", out fileName);

                    if (!dialogResult2.HasValue || !dialogResult2.Value)
                        return false;

                    // The buffer is sized to the whole file. Convert.ToInt32 throws
                    // OverflowException above Int32.MaxValue bytes, and the catch below turns that
                    // into an error message.
                    Stream tmp1FileStream = new FileStream(tmpPath + "\\main_tmp.bkp", FileMode.Open, FileAccess.Read);
                    ProjectDataModul p = new ProjectDataModul();
                    byte[] pd = new byte[tmp1FileStream.Length];
                    tmp1FileStream.Read(pd, 0, Convert.ToInt32(tmp1FileStream.Length));
                    tmp1FileStream.Close();
                    // The raw bytes of main_tmp.bkp are given to the module through Compress
                    // before it is written to the output.
                    p.Compress(pd);

                    Stream tmp2FileStream = new FileStream(tmpPath + "\\veri_tmp.bkp", FileMode.Open, FileAccess.Read);
                    VerificationProjectDataModul v = new VerificationProjectDataModul();
                    pd = new byte[tmp2FileStream.Length];
                    tmp2FileStream.Read(pd, 0, Convert.ToInt32(tmp2FileStream.Length));
                    tmp2FileStream.Close();
                    v.Compress(pd);

                    // tmp.bkp already holds modules written with ToStream by AutoSave, so its
                    // bytes are copied unchanged rather than wrapped in a module.
                    FileStream tmp3FileStream = new FileStream(tmpPath + "\\tmp.bkp", FileMode.Open, FileAccess.Read);
                    pd = new byte[tmp3FileStream.Length];
                    tmp3FileStream.Read(pd, 0, Convert.ToInt32(tmp3FileStream.Length));
                    tmp3FileStream.Close();


                    // File.Create overwrites any existing file at the chosen path.
                    FileStream tmpFileStream = File.Create(fileName);
                    // The output order is project data, verification data, the raw tmp.bkp
                    // modules, then one module per simulator.
                    p.ToStream(tmpFileStream);
                    v.ToStream(tmpFileStream);
                    tmpFileStream.Write(pd, 0, pd.Length);

                    Boolean found = true;
                    Int32 i = 1;
                    // Simulator files are read as simu_tmp_1, simu_tmp_2 and so on, stopping at
                    // the first missing number. The number is increased only after its file has
                    // been opened, so each file is read once.
                    while (found)
                    {
                        if (File.Exists(tmpPath + "\\simu_tmp_" + i + ".bkp"))
                        {
                            Stream tmp4FileStream = new FileStream(tmpPath + "\\simu_tmp_" + (i++) + ".bkp", FileMode.Open, FileAccess.Read);
                            SimulatorDataModul sim = new SimulatorDataModul();
                            pd = new byte[tmp4FileStream.Length];
                            tmp4FileStream.Read(pd, 0, Convert.ToInt32(tmp4FileStream.Length));
                            tmp4FileStream.Close();
                            sim.Compress(pd);

                            sim.ToStream(tmpFileStream);
                        }
                        else { found = false; }
                    }
                    
                    tmpFileStream.Close();
                    discardBackup = true;
                    return true;
                }
                catch (Exception ex)
                {
                    _dialogService.ShowMessageBox("Error while restore tmp project: " + ex.Message);
                    return false;
                }
                finally {

                    // Runs on every exit from the try; the backup files are deleted only after a
                    // successful restore or when the user declines the restore, so a failed or
                    // cancelled restore can be retried; prjName stays null if no file name was chosen.
                    prjName = fileName;
                    if (discardBackup) deleteAutoSaveFiles();
                }
            }
            return false;
        }

        /// <summary>
        /// Each call rewrites the backup set in the temp folder; CreateDirectory does nothing if
        /// the folder already exists.
        /// </summary>
        public void AutoSave()
        {
            String tmpPath = System.IO.Path.GetTempPath() + "fs" + programVersion;
            System.IO.Directory.CreateDirectory(tmpPath);
            
            List<Byte> allBytes;


            //BackupFile for Verification        
            allBytes = new List<byte>();
            // The verification file holds the verification project's data set followed by that of
            // each combination.
            allBytes.AddRange(MainProject.VerificationProject.GetDataSetAsByteArray(false));
            foreach (var tmp in MainProject.VerificationProject.CombinationProjects)
            {
                // Combination entries that are not IVerificationCombination are skipped here,
                // whereas the cast on the main-project side throws InvalidCastException for a
                // mismatching entry.
                var combi = tmp as IVerificationCombination;
                if (combi != null)
                {
                    allBytes.AddRange(combi.GetDataSetAsByteArray(false));
                }
            }
            FileStream fileStream = File.Create(tmpPath + "\\veri_tmp.bkp");
            fileStream.Write(allBytes.ToArray(), 0, allBytes.Count);
            fileStream.Close();


            //BackupFile for Project
            allBytes = new List<byte>();
            // The main backup holds the main project's data set followed by each combination
            // project's data set, in collection order.
            allBytes.AddRange(MainProject.GetDataSetAsByteArray(false));
            foreach (var tmp in MainProject.CombinationProjects)
            {
                var combi = (ICombinationProject)tmp;
                allBytes.AddRange(combi.GetDataSetAsByteArray(false));
            }
            fileStream = File.Create(tmpPath + "\\main_tmp.bkp");
            fileStream.Write(allBytes.ToArray(), 0, allBytes.Count);
            fileStream.Close();

            //Module for all Files 
            var cpu1Modules = new List<IModul>
            {
                new ProjectNameModule(String.IsNullOrWhiteSpace(MainProject.Name)? "restore" : MainProject.Name){ CPU1 = true, CPU2 = false},
                PasswortSchutzModule,
                new ProjectVersionModul(ProjectVersion, GetProgramVersion()){ CPU1 = true, CPU2 = false},
            };

            // tmp.bkp holds the project name module, the password module and the version module,
            // in that order. A blank project name is stored as "restore", the same default name
            // RestoreAutoSave offers.
            fileStream = File.Create(tmpPath + "\\tmp.bkp");
            foreach (var tmp in cpu1Modules)
            {
                tmp.ToStream(fileStream);
            }
            fileStream.Close();

            //Simualtors
            Int32 i = 1;
            // Simulators are numbered from 1 in collection order, which is the numbering the
            // restore loop expects.
            foreach (var tmp2 in _simulatorProjects)
            {
                var simByte = tmp2.GetDataSetAsByteArray(false);
                fileStream = System.IO.File.Create(tmpPath + "\\simu_tmp_" + (i++) + ".bkp");
                fileStream.Write(simByte, 0, simByte.Length);
                fileStream.Close();
            }
            // Removes leftover files from earlier saves that had more simulators. Example: three
            // earlier and one now means simu_tmp_1 is written and files 2 and 3 are deleted, so a
            // restore stops after the first.
            while (File.Exists(tmpPath + "\\simu_tmp_" + i + ".bkp"))
            {
                File.Delete(tmpPath + "\\simu_tmp_" + (i++) + ".bkp");
            }
        }

        /// <summary>
        /// Results are built in local objects and assigned to the fields only at the end, so an
        /// exception leaves the previous _buildMain and _buildVerification in place.
        /// </summary>
        public virtual void Build()
        {
            BuildMain tmpBuildMain = new BuildMain();
            BuildVerification tmpBuildVerification = new BuildVerification();

            BuildErrorList outBuildErrorList;
            List<IModul> outProgrammModules, outVerificationModules;
            generate_MainModule(MainProject, out outBuildErrorList, out outProgrammModules, out outVerificationModules);

            // Verification modules are generated only when the main build has no errors or only
            // warnings; otherwise the errors are stored on the main build and verification
            // generation is skipped.
            if (outBuildErrorList.Count == 0 || outBuildErrorList.All(err => err.IsWarning))
            {
                tmpBuildMain.AddModules(outProgrammModules);

                var outBuildErrorList2 = new BuildErrorList();
                var outModulesGenerated2 = new List<IModul>();
                generate_VerificationModule(MainProject.VerificationProject, outBuildErrorList2, outModulesGenerated2);
                // Any non-warning verification error throws, and the message id is taken from the
                // first entry in the list, whichever kind it is.
                if (outBuildErrorList2.Count > 0)
                {
                    if (outBuildErrorList2.Any(err => !err.IsWarning))
                        throw new FE_ErrorException(new Error(ErrorConfig, 1, 4, outBuildErrorList2[0].MessageId));
                }

                tmpBuildVerification.AddModules(outModulesGenerated2);
            }
            else
            {
                tmpBuildMain.BuildErrors = outBuildErrorList;
            }


            // These two additions happen on both branches: the verification data-set module is
            // always part of the verification build, and the verification modules from the main
            // generation are always added to the main build.
            tmpBuildVerification.AddModules(new List<IModul>{
                (IModul)MainProject.VerificationProject.GetDataSetModul()
            });
            //fertiges programm-Modul hinzufügen
            tmpBuildMain.AddModules(outVerificationModules);

            // Once both builds are stored, listeners are told whether the main build can be
            // uploaded.
            _buildMain = tmpBuildMain;
            _buildVerification = tmpBuildVerification;

            // Build signalisieren
            OnEventBuildIsExecutable(_buildMain.CanUpload());
        }

    }
}
