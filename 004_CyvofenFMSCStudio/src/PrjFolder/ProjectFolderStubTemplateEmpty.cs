namespace Cyvofen.FMSCStudio.PrjFolder
{
    using FakeItEasy;
    using Cyvofen.Fmsc.Build;
    using Cyvofen.Fmsc.Communication;
    using Cyvofen.Fmsc.Modules.Security;
    using Cyvofen.Fmsc.Projects;
    using Cyvofen.Fmsc.Projects.Interfaces;
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Threading;
    
    public class ProjectFolderStubTemplateEmpty : IProjectFolder, IUndoController
    {
        /// <summary>
        /// Set this before reading IsAdmin; it starts as false, so an untouched instance reports no
        /// admin rights. As a plain public field it can be changed at any time, and later reads of
        /// IsAdmin see the new value.
        /// </summary>
        public bool Test_IsAdmin = false;

        public event System.Collections.Specialized.NotifyCollectionChangedEventHandler EventCombinationListChanged;

        /// <summary>
        /// Throws on access, so any code that reads MainProject needs a subclass that overrides
        /// this property.
        /// </summary>
        public virtual Cyvofen.Fmsc.Projects.IMainProject MainProject
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The only member that returns a value instead of throwing. It is not virtual, so its
        /// result is steered through Test_IsAdmin rather than by overriding.
        /// </summary>
        public bool IsAdmin
        {
            get
            {
                return Test_IsAdmin;
            }
        }

        /// <summary>
        /// Both accessors throw, so even assigning a module fails unless a subclass overrides the
        /// property.
        /// </summary>
        public virtual Cyvofen.Fmsc.Modules.Security.PasswortSchutzModul PasswortSchutzModule
        {
            get
            {
                throw new System.NotImplementedException();
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }

        public virtual Cyvofen.Core.Interfaces.iBaseObjectProvider BaseObjectProviderMain
        {
            get
            {
                throw new System.NotImplementedException();
            }
        }

        public virtual Cyvofen.Core.Interfaces.iBaseObjectProvider BaseObjectProviderCombination
        {
            get
            {
                throw new System.NotImplementedException();
            }
        }

        public virtual Cyvofen.Fmsc.BaseObjects.IBaseCombination BaseCombination
        {
            get
            {
                throw new System.NotImplementedException();
            }
        }

        public virtual Cyvofen.Fmsc.BaseObjects.iBaseLayout Layout
        {
            get
            {
                throw new System.NotImplementedException();
            }
        }

        public virtual Cyvofen.Core.Logging.ILog Logbook
        {
            get
            {
                throw new System.NotImplementedException();
            }
        }

        public virtual bool ShowConnections
        {
            get
            {
                throw new System.NotImplementedException();
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }

        public virtual bool ShowGridLines
        {
            get
            {
                throw new System.NotImplementedException();
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// Like the other virtual operations that follow, this throws until it is overridden, so a
        /// derived stub can enable one operation such as Build without implementing the rest.
        /// </summary>
        public virtual void Build()
        {
            throw new System.NotImplementedException();
        }

        public virtual void LoadFromDevice()
        {
            throw new System.NotImplementedException();
        }

        public virtual string LoadFromFile(string filename)
        {
            throw new System.NotImplementedException();
        }

        public virtual void Redo()
        {
            throw new System.NotImplementedException();
        }

        public virtual bool SaveToDevice()
        {
            throw new System.NotImplementedException();
        }

        public virtual void SaveToFile(string filename)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Not virtual, unlike SaveToFile above, so a subclass cannot override it and calls
        /// reaching this body throw.
        /// </summary>
        public void SaveToFileWithoutBuild(string empty)
        {
            throw new System.NotImplementedException();
        }

        public virtual void SetUndoPoint()
        {
            throw new System.NotImplementedException();
        }

        public virtual void Undo()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// A field-like event can only be raised inside its declaring class, and nothing here
        /// raises it, so subscribers receive no notifications. The same holds for every event
        /// declared in this class.
        /// </summary>
        public event System.Action<bool> EventBuildIsExecutable;

        public event DelegateProjectIsChanged EventProjectIsChanged;

        public string FileName
        {
            get
            {
                throw new System.NotImplementedException();
            }
        }

        public bool IsSaved
        {
            get
            {
                throw new System.NotImplementedException();
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// From New through GetProgramVersion the members are not virtual, so a subclass cannot
        /// override their throwing bodies.
        /// </summary>
        public void New()
        {
            throw new System.NotImplementedException();
        }

        public Cyvofen.Core.Interfaces.BuildErrorList CheckProject()
        {
            throw new System.NotImplementedException();
        }

        public Cyvofen.Core.Interfaces.BuildErrorList CheckAppModules()
        {
            throw new System.NotImplementedException();
        }

        public void ImportCombination()
        {
            throw new System.NotImplementedException();
        }

        public void ExportCombination()
        {
            throw new System.NotImplementedException();
        }

        public void NewSimulator()
        {
            throw new System.NotImplementedException();
        }

        public void DeleteSimulator()
        {
            throw new System.NotImplementedException();
        }

        public void CancelAllHighlight()
        {
            throw new System.NotImplementedException();
        }

        public void SetPageFormat(Cyvofen.Fmsc.Projects.Project.PageFormats format)
        {
            throw new System.NotImplementedException();
        }

        public Project.PageFormats GetCurrentPageFormatEnum()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Throws before the out parameter is assigned, so callers never receive a prjName from
        /// this stub.
        /// </summary>
        public bool RestoreAutoSave(out string prjName)
        {
            throw new System.NotImplementedException();
        }

        public void AutoSave()
        {
            throw new System.NotImplementedException();
        }

        public void CheckFlags(bool silentRepair)
        {
            throw new System.NotImplementedException();
        }

        public void CopySimulator()
        {
            throw new System.NotImplementedException();
        }

        public Version GetProgramVersion()
        {
            throw new System.NotImplementedException();
        }

        public event System.Action EventNewMainProjectAttached;

        public event EventHandlerProjectResourceChangedDelegate EventProjectResourceChanged;

        /// <summary>
        /// Virtual, unlike ConnectedDeviceManager below, so of these two properties only this one
        /// can be supplied by a subclass.
        /// </summary>
        public virtual Cyvofen.Fmsc.Build.IBuildMain BuildMain
        {
            get
            {
                throw new System.NotImplementedException();
            }
        }

        public Cyvofen.Fmsc.Communication.IConnectedDeviceManager ConnectedDeviceManager
        {
            get
            {
                throw new System.NotImplementedException();
            }
        }

        public event System.Action<string, bool> EventFileSavedStateChanged;

        /// <summary>
        /// Throws instead of returning false, so a caller cannot tell a failed dump from one that
        /// was never attempted.
        /// </summary>
        public bool CreateCrashDump(string targetFolder)
        {
            throw new System.NotImplementedException();
        }

        public event System.Collections.Specialized.NotifyCollectionChangedEventHandler EventSimulatorListChanged;

        /// <summary>
        /// Throws rather than returning an empty collection, so code that enumerates or observes
        /// simulator projects cannot run against this stub.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<ISimulatorProject> SimulatorProjects
        {
            get
            {
                throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// Both accessors throw and neither is virtual, so this flag can be neither read nor set
        /// through this class.
        /// </summary>
        public bool IsInternalProgramVersion
        {
            get
            {
                throw new System.NotImplementedException();
            }

            set
            {
                throw new System.NotImplementedException();
            }
        }

    }

}
