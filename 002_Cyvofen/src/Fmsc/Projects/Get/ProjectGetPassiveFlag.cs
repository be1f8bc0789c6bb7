/*
 * Turns rows of the PassiveFlags table into PassiveFlag items. ByIndex builds one flag from the
 * row whose INDEX column matches. All and WithStatus take the table's lock, walk every row, build
 * each flag through ByIndex and release the lock in finally. WithStatus keeps only the flags whose
 * Status contains the given status.
 */
using System.Collections.Generic;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Builds passive combination outputs from the PassiveFlags table.
    /// </summary>
    public class ProjectGetPassiveFlag : iProjectGetPassiveFlag
    {
        #region ... Constructors ...

        public ProjectGetPassiveFlag(ProjectDataSet projectDataSet, Project project)
        {
            _Project = project;
            _ProjectDataSet = projectDataSet;
        }

        #endregion ... Constructors ...


        #region ... Methods ...

        public PassiveFlag ByIndex(int index)
        {
            PassiveFlag lPassiveFlag = null;

            // A null from the helper makes ByIndex return null. Otherwise the flag gets this
            // table's name and the asked INDEX.
            DataItemElement[] deie = ProjectGet.GetDataItemElementsByTableAndIndex(this._ProjectDataSet.PassiveFlags, index);

            if (null != deie)
            {
                lPassiveFlag = new PassiveFlag(deie, _Project);
                lPassiveFlag.TableName = this._ProjectDataSet.PassiveFlags.TableName;
                lPassiveFlag.Index = index;
            }

            return lPassiveFlag;
        }

        public List<PassiveFlag> All()
        {
            var PassiveFlags = new List<PassiveFlag>();

            ProjectGet.GetLock(this._ProjectDataSet.PassiveFlags);
            try
            {
                for (int i=0; i<this._ProjectDataSet.PassiveFlags.Count; i++)
                {
                    // The row's INDEX value is passed, so rows holding INDEX 2 and 5 yield flags
                    // with Index 2 and 5.
                    var lPassiveFlag = this.ByIndex(this._ProjectDataSet.PassiveFlags[i].INDEX);
                    PassiveFlags.Add(lPassiveFlag);
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(this._ProjectDataSet.PassiveFlags);
            }


            return PassiveFlags;
        }

        public List<PassiveFlag> WithStatus(Status status)
        {
            var PassiveFlags = new List<PassiveFlag>();

            ProjectGet.GetLock(this._ProjectDataSet.PassiveFlags);
            try
            {
                for (int i = 0; i < this._ProjectDataSet.PassiveFlags.Count; i++)
                {
                    var lPassiveFlag = this.ByIndex(this._ProjectDataSet.PassiveFlags[i].INDEX);
                    // Only flags whose Status contains the given status are added, and their order
                    // stays that of the table.
                    if (lPassiveFlag.Status.Contains(status))
                        PassiveFlags.Add(lPassiveFlag);
                }
            }
            finally
            {
                // finally releases the lock even when building a flag throws.
                ProjectGet.ReleaseLock(this._ProjectDataSet.PassiveFlags);
            }

            return PassiveFlags;
        }

        #endregion ... Methods ...


        #region ... Variables ...

        private ProjectDataSet _ProjectDataSet;

        private Project _Project;

        #endregion ... Variables ...

    }
}
