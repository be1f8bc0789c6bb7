using System;
using System.Collections.Generic;

using Cyvofen.Fmsc.Modules.ProjectData;
using Cyvofen.Fmsc.Modules.Security;

using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Build
{
    public partial class BuildMainStubTemplateEmpty : IBuildMain
    {
        /// <summary>
        /// Both accessors throw, so even assigning an error list fails unless a subclass overrides
        /// the property.
        /// </summary>
        public virtual List<IBuildError> BuildErrors
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual void AddModules(List<IModul> modules) { throw new NotImplementedException(); }
        public virtual bool CanUpload() { throw new NotImplementedException(); }
        public virtual void BlockUpload() { throw new NotImplementedException(); }
        public virtual IModul[] GetModules() { throw new NotImplementedException(); }

        public virtual PasswortSchutzModul Modul_PasswortSchutz { get { throw new NotImplementedException(); } }
        public virtual ProjectDataModul Modul_ProjectData { get { throw new NotImplementedException(); } }
        public virtual IProjectIdModule Modul_ProjectID { get { throw new NotImplementedException(); } }
        public virtual ProjectVersionModul Modul_ProjectVersion { get { throw new NotImplementedException(); } }
        public virtual IInitDataModul Modul_InitData { get { throw new NotImplementedException(); } }
        public virtual IProjectNameModule Modul_ProjectName { get { throw new NotImplementedException(); } }
    }

    public partial class BuildMainStubTemplate : IBuildMain
    {
        /// <summary>
        /// Each Modul_ getter below returns its matching Test_ field; fields never assigned stay
        /// null, so the getters return null.
        /// </summary>
        public PasswortSchutzModul Test_Modul_PasswortSchutz;
        public ProjectDataModul Test_Modul_ProjectData;
        /// <summary>
        /// Held as the concrete ProjectIdModule while Modul_ProjectID hands it out as
        /// IProjectIdModule, so only that concrete type can be assigned here.
        /// </summary>
        public ProjectIdModule Test_Modul_ProjectID;
        public ProjectVersionModul Test_Modul_ProjectVersion;
        public IInitDataModul Test_Modul_InitData;
        public IProjectNameModule Test_Modul_ProjectName;
        public IModul[] Test_GetModules_Return;
        /// <summary>
        /// Defaults to false, so CanUpload reports false until a test sets this to true.
        /// </summary>
        public bool Test_CanUpload_Returns;

        #region IBuildMain Members

        /// <summary>
        /// An auto-property that starts as null; nothing in this class creates the list.
        /// </summary>
        public List<IBuildError> BuildErrors { get; set; }

        public virtual Cyvofen.Fmsc.Modules.Security.PasswortSchutzModul Modul_PasswortSchutz
        {
            get { return Test_Modul_PasswortSchutz; }
        }

        public virtual Cyvofen.Fmsc.Modules.ProjectData.ProjectDataModul Modul_ProjectData
        {
            get { return Test_Modul_ProjectData; }
        }

        public virtual IProjectIdModule Modul_ProjectID
        {
            get { return Test_Modul_ProjectID; }
        }

        public virtual ProjectVersionModul Modul_ProjectVersion
        {
            get { return Test_Modul_ProjectVersion; }
        }

        public virtual IInitDataModul Modul_InitData
        {
            get { return Test_Modul_InitData; }
        }

        public virtual IProjectNameModule Modul_ProjectName
        {
            get { return Test_Modul_ProjectName; }
        }

        /// <summary>
        /// Unlike the other members of this class, this one still throws, so a test that adds
        /// modules needs a subclass override.
        /// </summary>
        public virtual void AddModules(List<IModul> modules) { throw new NotImplementedException(); }

        /// <summary>
        /// Returns the array the test assigned, or null if none was assigned.
        /// </summary>
        public virtual IModul[] GetModules() { return Test_GetModules_Return; }

        public virtual bool CanUpload() { return Test_CanUpload_Returns; }

        /// <summary>
        /// Like the real build, a blocked upload makes CanUpload answer false.
        /// </summary>
        public virtual void BlockUpload() { Test_CanUpload_Returns = false; }

        #endregion
    }
}
