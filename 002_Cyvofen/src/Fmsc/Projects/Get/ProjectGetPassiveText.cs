/*
 * Turns rows of the PassiveTexts table into PassiveText items and finds the texts bound to another
 * item. ByIndex builds one text from the row whose INDEX matches, and All builds one text per row.
 * ByBinding and ByBindingAndMessageId first pick rows by BIND_TABLE_NAME and BIND_INDEX, the
 * latter also by ID, and then build each picked row through ByIndex. Every table walk runs between
 * GetLock and ReleaseLock, with the release in finally. The project is held as iProject, so any
 * implementation of that interface can be passed in.
 */
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Builds passive texts from the PassiveTexts table.
    /// </summary>
    public class ProjectGetPassiveText : iProjectGetPassiveText
    {
        #region ... Constructors ...

        public ProjectGetPassiveText(ProjectDataSet projectDataSet, iProject project)
        {
            _Project = project;
            _ProjectDataSet = projectDataSet;
        }

        #endregion ... Constructors ...


        #region ... Methods ...

        public iPassiveText ByIndex(int index)
        {
            PassiveText lPassiveText = null;

            // A null from the helper means no row with this INDEX, and the method then returns
            // null.
            DataItemElement[] deie = ProjectGet.GetDataItemElementsByTableAndIndex(this._ProjectDataSet.PassiveTexts, index);

            if (null != deie)
            {
                lPassiveText = new PassiveText(deie, _Project);
                lPassiveText.TableName = this._ProjectDataSet.PassiveTexts.TableName;
                lPassiveText.Index = index;
            }

            return lPassiveText;
        }

        public List<iPassiveText> All()
        {
            var passiveTexts = new List<iPassiveText>();

            ProjectGet.GetLock(this._ProjectDataSet.PassiveTexts);
            try
            {
                for (int i = 0; i < this._ProjectDataSet.PassiveTexts.Count; i++)
                {
                    passiveTexts.Add(this.ByIndex(this._ProjectDataSet.PassiveTexts[i].INDEX));
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(this._ProjectDataSet.PassiveTexts);
            }

            return passiveTexts;
        }

        /// <summary>
        /// The texts bound to the given item, in table order.
        /// </summary>
        public List<iPassiveText> ByBinding(string bindTableName, int bindIndex)
        {
            var passiveTexts = new List<iPassiveText>();

            ProjectGet.GetLock(this._ProjectDataSet.PassiveTexts);
            try
            {
                // Where is lazy, so the filter runs while foreach enumerates, which happens inside
                // the lock. Both keys must match: BIND_TABLE_NAME by ordinal, case-sensitive
                // string equality and BIND_INDEX exactly.
                foreach (ProjectDataSet.PassiveTextsRow row in this._ProjectDataSet.PassiveTexts.Where(
                    passiveText => passiveText.BIND_TABLE_NAME == bindTableName && passiveText.BIND_INDEX == bindIndex))
                {
                    passiveTexts.Add(this.ByIndex(row.INDEX));
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(this._ProjectDataSet.PassiveTexts);
            }

            return passiveTexts;
        }

        /// <summary>
        /// The first text bound to the given item whose ID is messageId; null when there is none.
        /// </summary>
        public iPassiveText ByBindingAndMessageId(string bindTableName, int bindIndex, string messageId)
        {
            iPassiveText lPassiveText = null;

            ProjectGet.GetLock(this._ProjectDataSet.PassiveTexts);
            try
            {
                // FirstOrDefault returns the first match in table order, so when two rows share
                // table, index and ID only the earlier one is returned. When nothing matches, row
                // is null.
                ProjectDataSet.PassiveTextsRow row = this._ProjectDataSet.PassiveTexts.FirstOrDefault(
                    passiveText => passiveText.BIND_TABLE_NAME == bindTableName && passiveText.BIND_INDEX == bindIndex && passiveText.ID == messageId);
                // The text is built through ByIndex only when a row matched, so no match keeps the
                // null result.
                if (row != null)
                    lPassiveText = this.ByIndex(row.INDEX);
            }
            finally
            {
                ProjectGet.ReleaseLock(this._ProjectDataSet.PassiveTexts);
            }

            return lPassiveText;
        }

        #endregion ... Methods ...


        #region ... Variables ...

        private ProjectDataSet _ProjectDataSet;

        private iProject _Project;

        #endregion ... Variables ...

    }
}
