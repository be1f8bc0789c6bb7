using System.Collections.Generic;

using Cyvofen.Fmsc.Modules.ProjectData;
using Cyvofen.Fmsc.Modules.Security;

using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Build
{
    public partial class BuildMainStubTemplateEmpty : IBuildMain
    {
    }

    public partial class BuildMainStubTemplate : IBuildMain
    {
        /// <summary>
        /// Public fields that a test fills in; the matching properties below return them unchanged,
        /// and they stay null if no test sets them.
        /// </summary>
        public PasswortSchutzModul Test_Modul_PasswortSchutz;
        public ProjectDataModul Test_Modul_ProjectData;
        public IProjectIdModule Test_Modul_ProjectID;

        #region IBuildMain Members

        /// <summary>
        /// BuildErrors starts as null until a test assigns a list.
        /// </summary>
        public List<IBuildError> BuildErrors { get; set; }

        /// <summary>
        /// Virtual so that a derived stub can supply its own module instead of the field.
        /// </summary>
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

        #endregion
    }
}
