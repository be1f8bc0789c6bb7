/*
 * Extends IBuild with access to the main project's modules: password protection, project data,
 * project id, version, init data and project name.
 */
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Modules.Security;
using Cyvofen.Fmsc.Modules.ProjectData;

namespace Cyvofen.Fmsc.Build
{
    public interface IBuildMain : IBuild
    {
        PasswortSchutzModul Modul_PasswortSchutz { get; }
        ProjectDataModul Modul_ProjectData { get; }
        IProjectIdModule Modul_ProjectID { get; }
        ProjectVersionModul Modul_ProjectVersion { get; }
        IInitDataModul Modul_InitData { get; }
        IProjectNameModule Modul_ProjectName { get; }
    }
}
