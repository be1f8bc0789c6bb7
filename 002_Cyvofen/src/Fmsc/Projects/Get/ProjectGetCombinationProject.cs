/*
 * Answers name queries over the combination projects held by the main project passed to the
 * constructor. Each method walks the project's CombinationProjects collection directly; the stored
 * dataset is never read.
 */
namespace Cyvofen.Fmsc.Projects.Get
{
    using System.Collections.Generic;

    using Cyvofen.Core.Interfaces.ProjectInterfaces;

    public class ProjectGetCombinationProject : Cyvofen.Core.Interfaces.iProjectGetCombinationProject
    {
        #region ... Constructor ...

        public ProjectGetCombinationProject(ProjectDataSet projectDataSet, IMainProject project)
        {
            _Project = project;
            _ProjectDataSet = projectDataSet;
        }

        #endregion ... Constructor ...


        #region ... Methods ...

        /// <summary>
        /// Builds a new list on each call, so adding or removing entries on the result leaves the
        /// project's collection unchanged, though the elements themselves are shared.
        /// </summary>
        public System.Collections.Generic.List<ICombinationCore> All()
        {
            var combinationProjects = new List<ICombinationCore>();
            foreach (var lCombinationProject in this._Project.CombinationProjects)
                combinationProjects.Add(lCombinationProject);
            return combinationProjects;
        }

        /// <summary>
        /// string.Compare without a comparison type is culture-sensitive, while Contains below uses
        /// ==, which is ordinal; the first match wins and null means none matched.
        /// </summary>
        public ICombinationCore ByName(string name)
        {
            foreach (var lCombinationProject in this._Project.CombinationProjects)
                if (string.Compare(lCombinationProject.Name, name) == 0)
                    return lCombinationProject;
            return null;
        }

        public bool Contains(string name)
        {
            var result = false;

            foreach (var lCombinationProject in this._Project.CombinationProjects)
            {
                if (lCombinationProject.Name == name)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        #endregion ... Methods ...


        #region ... Variables ...

        private ProjectDataSet _ProjectDataSet;

        private IMainProject _Project;

        #endregion ... Variables ...

    }
}
