using System;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Reads the project object (a row with an ID) that an item stands for or is bound to, so
    /// that its base object can be looked up by the ID.
    /// </summary>
    public class ProjectGetProjectObject : iProjectGetProjectObject
    {
        #region ... Constructors ...

        public ProjectGetProjectObject(ProjectDataSet projectDataSet, Project project)
        {
            _Project = project;
            _ProjectDataSet = projectDataSet;
        }

        #endregion ... Constructors ...


        #region ... Methods ...

        public iId_Item FromProjectObjectItem(iId_Item projectObjectItem)
        {
            return FromTable(projectObjectItem.TableName, projectObjectItem.Index);
        }

        public iId_Item FromBindItem(iBindItem projectDataItem)
        {
            return FromTable(projectDataItem.BindTableName, projectDataItem.BindIndex);
        }

        /// <summary>
        /// Null when the table does not exist, has no row with this index, or has no ID and
        /// STATUS columns.
        /// </summary>
        public iId_Item FromTable(string TableName, int Index)
        {
            if (TableName == null || !this._ProjectDataSet.Tables.Contains(TableName))
                return null;

            var table = this._ProjectDataSet.Tables[TableName];
            if (!table.Columns.Contains(Id_Item.ColumnName_Id) || !table.Columns.Contains(StatusItem.ColumnName_Status))
                return null;

            DataItemElement[] deie = ProjectGet.GetDataItemElementsByTableAndIndex(table, Index);
            if (null == deie)
                return null;

            return new ProjectObjectItem(deie, _Project) { TableName = TableName };
        }

        #endregion ... Methods ...


        /// <summary>
        /// A row of any object table seen only as an item with ID and status.
        /// </summary>
        private class ProjectObjectItem : Id_Item
        {
            public ProjectObjectItem(DataItemElement[] initElements, iProject correspondingProject)
                : base(initElements, correspondingProject, typeof(DataItemElement))
            {
            }
        }


        #region ... Variables ...

        private ProjectDataSet _ProjectDataSet;

        private Project _Project;

        #endregion ... Variables ...

    }
}
