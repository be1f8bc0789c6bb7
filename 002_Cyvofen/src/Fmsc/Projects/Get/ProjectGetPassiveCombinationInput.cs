/*
 * Turns rows of the PassiveCombinationInputs table of a shared ProjectDataSet into
 * PassiveCombinationInput items. ByIndex builds one item from the row whose INDEX value matches.
 * All and WithStatus walk the table under its lock and pass each row's INDEX to ByIndex, so every
 * item is built the same way. Count reads the row count under the same lock. Both fields are set
 * only in the constructor, so every read sees whatever the owner has put into that table.
 */
using System.Collections.Generic;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Builds passive combination inputs from the PassiveCombinationInputs table.
    /// </summary>
    public class ProjectGetPassiveCombinationInput : iProjectGetPassiveCombinationInput
    {
        #region ... Constructors ...

        /// <summary>
        /// Both references are kept as given. The project is handed to each built item, and the
        /// data set supplies the table.
        /// </summary>
        public ProjectGetPassiveCombinationInput(ProjectDataSet projectDataSet, Project project)
        {
            _Project = project;
            _ProjectDataSet = projectDataSet;
        }

        #endregion ... Constructors ...


        #region ... Methods ...

        public PassiveCombinationInput ByIndex(int index)
        {
            PassiveCombinationInput lPassiveCombinationInput = null;

            // The helper looks the row up by its INDEX value, not by its position. When it returns
            // null, ByIndex returns null instead of an item.
            DataItemElement[] deie = ProjectGet.GetDataItemElementsByTableAndIndex(this._ProjectDataSet.PassiveCombinationInputs, index);

            if (null != deie)
            {
                lPassiveCombinationInput = new PassiveCombinationInput(deie, _Project);
                // TableName and Index are set after construction so the item records its table and
                // row. Index holds the asked value, so ByIndex(7) gives Index 7 even when that row
                // sits at position 0.
                lPassiveCombinationInput.TableName = this._ProjectDataSet.PassiveCombinationInputs.TableName;
                lPassiveCombinationInput.Index = index;
            }

            return lPassiveCombinationInput;
        }

        public List<PassiveCombinationInput> All()
        {
            var PassiveCombinationInputs = new List<PassiveCombinationInput>();

            ProjectGet.GetLock(this._ProjectDataSet.PassiveCombinationInputs);
            try
            {
                // The loop counts by position but looks up by the row's INDEX column. Rows holding
                // INDEX 4 and 9 give ByIndex(4) and then ByIndex(9), in table order.
                for (int i=0; i<this._ProjectDataSet.PassiveCombinationInputs.Count; i++)
                {
                    var lPassiveCombinationInput = this.ByIndex(this._ProjectDataSet.PassiveCombinationInputs[i].INDEX);
                    PassiveCombinationInputs.Add(lPassiveCombinationInput);
                }
            }
            finally
            {
                // Released in finally so an exception from ByIndex does not leave the table
                // locked.
                ProjectGet.ReleaseLock(this._ProjectDataSet.PassiveCombinationInputs);
            }


            return PassiveCombinationInputs;
        }

        public List<PassiveCombinationInput> WithStatus(Status status)
        {
            var PassiveCombinationInputs = new List<PassiveCombinationInput>();

            ProjectGet.GetLock(this._ProjectDataSet.PassiveCombinationInputs);
            try
            {
                for (int i = 0; i < this._ProjectDataSet.PassiveCombinationInputs.Count; i++)
                {
                    var lPassiveCombinationInput = this.ByIndex(this._ProjectDataSet.PassiveCombinationInputs[i].INDEX);
                    if (lPassiveCombinationInput.Status.Contains(status))
                        PassiveCombinationInputs.Add(lPassiveCombinationInput);
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(this._ProjectDataSet.PassiveCombinationInputs);
            }

            return PassiveCombinationInputs;
        }

        public int Count
        {
            get
            {
                int count = 0;

                ProjectGet.GetLock(this._ProjectDataSet.PassiveCombinationInputs);
                try
                {
                    count = this._ProjectDataSet.PassiveCombinationInputs.Count;
                }
                finally
                {
                    ProjectGet.ReleaseLock(this._ProjectDataSet.PassiveCombinationInputs);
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
