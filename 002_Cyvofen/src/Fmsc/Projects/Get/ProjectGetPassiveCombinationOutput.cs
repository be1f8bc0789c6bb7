/*
 * Reads passive combination outputs from the PassiveCombinationOutputs table. ByIndex builds one
 * PassiveCombinationOutput from the elements ProjectGet returns for a row INDEX and sets its table
 * name and index. All and WithStatus walk the table by position under ProjectGet's lock and pass
 * each row's INDEX to ByIndex. Count reads the row count under the same lock.
 */
using System.Collections.Generic;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects.Get
{
    public class ProjectGetPassiveCombinationOutput : iProjectGetPassiveCombinationOutput
    {
        #region ... Constructors ...

        public ProjectGetPassiveCombinationOutput(ProjectDataSet projectDataSet, Project project)
        {
            _Project = project;
            _ProjectDataSet = projectDataSet;
        }

        #endregion ... Constructors ...


        #region ... Methods ...

        /// <summary>
        /// Takes no lock itself; when All or WithStatus call it, they already hold the table lock.
        /// Returns null when no elements exist for the index.
        /// </summary>
        public PassiveCombinationOutput ByIndex(int index)
        {
            PassiveCombinationOutput lPassiveCombinationOutput = null;

            DataItemElement[] deie = ProjectGet.GetDataItemElementsByTableAndIndex(this._ProjectDataSet.PassiveCombinationOutputs, index);

            if (null != deie)
            {
                lPassiveCombinationOutput = new PassiveCombinationOutput(deie, _Project);
                // TableName and Index are set after construction to the source table's name and
                // the requested index.
                lPassiveCombinationOutput.TableName = this._ProjectDataSet.PassiveCombinationOutputs.TableName;
                lPassiveCombinationOutput.Index = index;
            }

            return lPassiveCombinationOutput;
        }

        public List<PassiveCombinationOutput> All()
        {
            var PassiveCombinationOutputs = new List<PassiveCombinationOutput>();

            ProjectGet.GetLock(this._ProjectDataSet.PassiveCombinationOutputs);
            try
            {
                // The loop runs over positions 0 to Count-1, but ByIndex is keyed by each row's
                // INDEX column, so positions and INDEX values need not match; rows with INDEX 5
                // and 9 lead to ByIndex(5) and then ByIndex(9).
                for (int i=0; i<this._ProjectDataSet.PassiveCombinationOutputs.Count; i++)
                {
                    var lPassiveCombinationOutput = this.ByIndex(this._ProjectDataSet.PassiveCombinationOutputs[i].INDEX);
                    // A null result from ByIndex is added to the list as it is.
                    PassiveCombinationOutputs.Add(lPassiveCombinationOutput);
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(this._ProjectDataSet.PassiveCombinationOutputs);
            }


            return PassiveCombinationOutputs;
        }

        public List<PassiveCombinationOutput> WithStatus(Status status)
        {
            var PassiveCombinationOutputs = new List<PassiveCombinationOutput>();

            ProjectGet.GetLock(this._ProjectDataSet.PassiveCombinationOutputs);
            try
            {
                for (int i = 0; i < this._ProjectDataSet.PassiveCombinationOutputs.Count; i++)
                {
                    var lPassiveCombinationOutput = this.ByIndex(this._ProjectDataSet.PassiveCombinationOutputs[i].INDEX);
                    // Keeps only outputs whose status collection contains the requested status.
                    if (lPassiveCombinationOutput.Status.Contains(status))
                        PassiveCombinationOutputs.Add(lPassiveCombinationOutput);
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(this._ProjectDataSet.PassiveCombinationOutputs);
            }

            return PassiveCombinationOutputs;
        }

        /// <summary>
        /// Reading Count under the table lock orders the read with other code that holds the same
        /// lock.
        /// </summary>
        public int Count
        {
            get
            {
                int count = 0;

                ProjectGet.GetLock(this._ProjectDataSet.PassiveCombinationOutputs);
                try
                {
                    count = this._ProjectDataSet.PassiveCombinationOutputs.Count;
                }
                finally
                {
                    ProjectGet.ReleaseLock(this._ProjectDataSet.PassiveCombinationOutputs);
                }

                return count;
            }
        }

        #endregion ... Methods ...


        #region ... Variables ...

        private ProjectDataSet _ProjectDataSet;

        private Project _Project;

        #endregion ... Variables ...

    }
}
