using System;
using System.Collections.ObjectModel;
using Cyvofen.Fmsc.Build;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Modules;
using Cyvofen.Fmsc.Modules.Security;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Communication;
using System.Windows.Forms;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.Core.Logging;

namespace Cyvofen.FMSCStudio.PrjFolder
{
    /// <summary>
    /// Every project folder is also an undo controller, so edits go through SetUndoPoint, Undo and
    /// Redo.
    /// </summary>
    public interface IProjectFolder : IUndoController
    {
        //Events
        event System.Collections.Specialized.NotifyCollectionChangedEventHandler  EventCombinationListChanged;
        event System.Collections.Specialized.NotifyCollectionChangedEventHandler EventSimulatorListChanged;
        event EventHandlerProjectResourceChangedDelegate EventProjectResourceChanged;
        /// <summary>
        /// The string is the file name and the bool the new saved state.
        /// </summary>
        event Action<string, bool>  EventFileSavedStateChanged;
        event Action<bool>          EventBuildIsExecutable;
        event Action                EventNewMainProjectAttached;


        IMainProject  MainProject { get; }
        ObservableCollection<ISimulatorProject> SimulatorProjects { get; }

        PasswortSchutzModul PasswortSchutzModule { get; }
        iBaseObjectProvider BaseObjectProviderMain { get; }
        iBaseObjectProvider BaseObjectProviderCombination { get; }

        IBuildMain BuildMain { get; }
        IConnectedDeviceManager ConnectedDeviceManager { get; }
        ILog                    Logbook { get; }
        
        string FileName { get; }
        /// <summary>
        /// Settable, so callers must reset it after a save or load to keep
        /// EventFileSavedStateChanged meaningful.
        /// </summary>
        bool   IsSaved { get; set; }
        bool   IsAdmin { get; }

        Version GetProgramVersion();
        bool IsInternalProgramVersion { get; set; }

        bool ShowConnections
        {
            get;
            set;
        }

        bool ShowGridLines 
        {
            get;
            set;
        }

        void CancelAllHighlight();

        void SetPageFormat(Project.PageFormats format);
        Project.PageFormats GetCurrentPageFormatEnum();

        void New();
        void Build();
        /// <summary>
        /// Returns a build error list for the whole project without building it.
        /// </summary>
        BuildErrorList CheckProject();
        /// <summary>
        /// not whole project but only the app modules
        /// </summary>
        BuildErrorList CheckAppModules();
        /// <summary>
        /// With silentRepair true, flags are repaired without asking the user.
        /// </summary>
        void CheckFlags(bool silentRepair);

        /// <summary>
        /// USBTransferGui wrapper method. Use this to load from device. Throws an exception on error
        /// </summary>
        void LoadFromDevice();
        /// <summary>
        /// loads the project contents from the given path. throws an exception on error.
        /// </summary>
        /// <param name="filename">filename to load</param>
        String LoadFromFile(string filename);
        /// <summary>
        /// USBTransferGui wrapper method. Use this to download the project to a device. Throws an exception on error
        /// </summary>
        /// <returns>was upload success?</returns>
        bool SaveToDevice();

        void NewSimulator();
        void CopySimulator();
        void DeleteSimulator();

        void SaveToFile(string filename);
        /// <summary>
        /// The parameter is named empty; pass it as the interface requires.
        /// </summary>
        void SaveToFileWithoutBuild (String empty);

        /// <summary>
        /// imports a combination project from an .fee file and adds it to the project
        /// </summary>
        void ImportCombination();

        /// <summary>
        /// exports a combination project to an .fee
        /// </summary>
        void ExportCombination();

        /// <summary>
        /// prjName is the restored project name when the call returns true.
        /// </summary>
        bool RestoreAutoSave(out String prjName);
        bool CreateCrashDump(String targetFolder);
        void AutoSave();
    }
}
