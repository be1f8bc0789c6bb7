/*
 * Reads passive combinations from the PassiveCombinations table of the project dataset. ByIndex is
 * the only builder: it gets the row's elements from ProjectGet and wraps them in a
 * PassiveCombination with the table name and index set, or returns null when none are found. All,
 * ById, ByName and WithStatus hold ProjectGet's lock on the table while they select rows, then
 * pass each row's INDEX to ByIndex. OfActivePort follows a chain from an active port through a
 * passive port to a combination while holding locks on all three tables.
 */
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data.Passive;
using PassiveCombination = Cyvofen.Fmsc.Projects.Data.Passive.PassiveCombination;

namespace Cyvofen.Fmsc.Projects.Get
{
    public class ProjectGetPassiveCombinations : iProjectGetPassiveCombinations
    {
        #region ... Constructors ...

        public ProjectGetPassiveCombinations(ProjectDataSet projectDataSet, Project project)
        {
            _Project = project;
            _ProjectDataSet = projectDataSet;
        }

        #endregion ... Constructors ...


        #region ... Methods ...

        /// <summary>
        /// Walks the rows by position but passes each row's INDEX column, so rows with INDEX 2 and
        /// 7 lead to ByIndex(2) and ByIndex(7); a null result is added as it is.
        /// </summary>
        public List<IPassiveCombination> All()
        {
            var PassiveCombinations = new List<IPassiveCombination>();

            ProjectGet.GetLock(this._ProjectDataSet.PassiveCombinations);
            try
            {
                for (int i = 0; i < this._ProjectDataSet.PassiveCombinations.Count; i++)
                {
                    var lPassiveCombination = this.ByIndex(this._ProjectDataSet.PassiveCombinations[i].INDEX);
                    PassiveCombinations.Add(lPassiveCombination);
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(this._ProjectDataSet.PassiveCombinations);
            }

            return PassiveCombinations;
        }

        /// <summary>
        /// Takes no lock of its own; the list methods call it while they hold the table lock.
        /// </summary>
        public IPassiveCombination ByIndex(int index)
        {
            IPassiveCombination lPassiveCombination = null;

            var deie = ProjectGet.GetDataItemElementsByTableAndIndex(this._ProjectDataSet.PassiveCombinations, index);
            if (null != deie)
            {
                lPassiveCombination = new PassiveCombination(deie, this._Project);
                // After construction the combination gets the source table's name and the
                // requested index.
                lPassiveCombination.TableName = this._ProjectDataSet.PassiveCombinations.TableName;
                lPassiveCombination.Index = index;
            }

            return lPassiveCombination;
        }

        /// <summary>
        /// Collects every row whose ID equals the given id, so several results are possible, and
        /// returns an empty list when none match.
        /// </summary>
        public List<IPassiveCombination> ById(string id)
        {
            List<IPassiveCombination> lIPassiveCombinations = new List<IPassiveCombination>();
    
            ProjectGet.GetLock(this._ProjectDataSet.PassiveCombinations);
            try
            {
                // The lazy Where is evaluated inside the foreach, so the filter runs while the
                // lock is held.
                var rows = this._ProjectDataSet.PassiveCombinations.AsEnumerable().Where(
                    item => item.ID == id);


                foreach (ProjectDataSet.PassiveCombinationsRow rPassiveCombination in rows)
                {
                    lIPassiveCombinations.Add(this.ByIndex(rPassiveCombination.INDEX));
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(this._ProjectDataSet.PassiveCombinations);
            }

            return lIPassiveCombinations;
        }

        /// <summary>
        /// Works like ById but matches the NAME column with ordinal ==.
        /// </summary>
        public List<IPassiveCombination> ByName(string name)
        {
            List<IPassiveCombination> lIPassiveCombinations = new List<IPassiveCombination>();

            ProjectGet.GetLock(this._ProjectDataSet.PassiveCombinations);
            try
            {
                var rows = this._ProjectDataSet.PassiveCombinations.AsEnumerable().Where(
                    item => item.NAME == name);


                foreach (ProjectDataSet.PassiveCombinationsRow rPassiveCombination in rows)
                {
                    lIPassiveCombinations.Add(this.ByIndex(rPassiveCombination.INDEX));
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(this._ProjectDataSet.PassiveCombinations);
            }

            return lIPassiveCombinations;
        }

        /// <summary>
        /// Checks every row under the table lock and keeps each combination whose Status contains
        /// the given status.
        /// </summary>
        public List<IPassiveCombination> WithStatus(iStatus status)
        {
            var PassiveCombinations = new List<IPassiveCombination>();

            ProjectGet.GetLock(this._ProjectDataSet.PassiveCombinations);
            try
            {
                for (int i = 0; i < this._ProjectDataSet.PassiveCombinations.Count; i++)
                {
                    var lPassiveCombination = this.ByIndex(this._ProjectDataSet.PassiveCombinations[i].INDEX);
                    if (lPassiveCombination.Status.Contains(status))
                        PassiveCombinations.Add(lPassiveCombination);
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(this._ProjectDataSet.PassiveCombinations);
            }

            return PassiveCombinations;
        }

        /// <summary>
        /// Follows three links: the active port row with the given INDEX, then the passive port row
        /// whose table name and INDEX equal that port's binding, then the combination row whose
        /// table name and INDEX equal the passive port's binding. Returns null when any link is
        /// missing.
        /// </summary>
        public IPassiveCombination OfActivePort(int index)
        {
            IPassiveCombination lPassiveCombination = null;

            // The same array is passed to TryGetLocks and to ReleaseLocks, so the release covers
            // exactly the tables that were requested.
            object[] locks = new object[] { this._ProjectDataSet.ActivePorts, this._ProjectDataSet.PassivePorts, this._ProjectDataSet.PassiveCombinations };
            // When TryGetLocks fails within the bound of 10000 passed to it, a TimeoutException is
            // thrown before the try block, so ReleaseLocks is not called.
            if (!ProjectGet.TryGetLocks( locks, 10000))
            {
                throw new System.TimeoutException("OfActivePort()");
            }
            try
            {
                foreach (ProjectDataSet.ActivePortsRow lprojectDataSet_ActivePorts_Row in this._ProjectDataSet.ActivePorts.Rows)
                {
                    if (lprojectDataSet_ActivePorts_Row.INDEX == index)
                    {
                        foreach (ProjectDataSet.PassivePortsRow lPassivePortRow in this._ProjectDataSet.PassivePorts.Rows)
                        {
                            // Compares the passive ports table's own name with the active port's
                            // BIND_TABLE_NAME, so only bindings that name that table can match.
                            if (lPassivePortRow.Table.TableName == lprojectDataSet_ActivePorts_Row.BIND_TABLE_NAME && lPassivePortRow.INDEX == lprojectDataSet_ActivePorts_Row.BIND_INDEX)
                            {
                                foreach (ProjectDataSet.PassiveCombinationsRow projectDataSet_PassiveCombinations_Row in this._ProjectDataSet.PassiveCombinations.Rows)
                                {
                                    if (projectDataSet_PassiveCombinations_Row.Table.TableName == lPassivePortRow.BIND_TABLE_NAME && projectDataSet_PassiveCombinations_Row.INDEX == lPassivePortRow.BIND_INDEX)
                                    {
                                        lPassiveCombination = ByIndex(projectDataSet_PassiveCombinations_Row.INDEX);
                                        // This break leaves only the combination loop while the
                                        // passive and active port scans keep going, so a later
                                        // matching pair replaces the earlier result.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLocks(locks);
            }

            return lPassiveCombination;
        }

        #endregion ... Methods ...


        #region ... Variables ...

        private ProjectDataSet _ProjectDataSet;

        private Project _Project;

        #endregion ... Variables ...
    }
}
