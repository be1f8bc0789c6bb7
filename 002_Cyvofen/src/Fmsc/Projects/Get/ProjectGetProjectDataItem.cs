using System.Data;
using Cyvofen.Fmsc.Projects.Data.Items;

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Reads any row of the project data set as a plain DataItem of its columns.
    /// </summary>
    public class ProjectGetProjectDataItem : iProjectGetProjectDataItem
    {
        #region ... Constructors ...

        public ProjectGetProjectDataItem(ProjectDataSet projectDataSet, Project project)
        {
            _Project = project;
            _ProjectDataSet = projectDataSet;
        }

        #endregion ... Constructors ...


        #region ... Methods ...

        /// <summary>
        /// Null when the table has no row with this index.
        /// </summary>
        public DataItem ByTableAndIndex(DataTable table, int index)
        {
            DataItem lDataItem = null;

            DataItemElement[] deie = ProjectGet.GetDataItemElementsByTableAndIndex(table, index);

            if (null != deie)
            {
                lDataItem = new DataItem(deie, _Project);
                lDataItem.TableName = table.TableName;
            }

            return lDataItem;
        }

        /// <summary>
        /// The item a binding points to: row bindIndex of table bindTableName; null when the
        /// table or the row does not exist.
        /// </summary>
        public DataItem ByBinding(string bindTableName, int bindIndex)
        {
            if (bindTableName == null || !this._ProjectDataSet.Tables.Contains(bindTableName))
                return null;

            return ByTableAndIndex(this._ProjectDataSet.Tables[bindTableName], bindIndex);
        }

        #endregion ... Methods ...


        #region ... Variables ...

        private ProjectDataSet _ProjectDataSet;

        private Project _Project;

        #endregion ... Variables ...

    }
}
