using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Implementation des IProjectGetMain Interface
    /// </summary>
    public class ProjectGetMain : ProjectGet, IProjectGetMain
    {
        private ProjectGetCombinationProject _ProjectGetCombinationProject;

        public ProjectGetMain(ProjectDataSet projectDataSet, MainProject project)
            : base(projectDataSet, project)
        {
            // The base constructor runs first, so every shared getter already exists when this one
            // is created.
            this._ProjectGetCombinationProject = new ProjectGetCombinationProject(projectDataSet, project);
        }

        /// <summary>
        /// Gibt das Interface für die CombinationProject Tabelle zurück
        /// </summary>
        public iProjectGetCombinationProject CombinationProject
        {
            get { return this._ProjectGetCombinationProject; }
        }
    }
}
