using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data.Items;
using System.Collections.Generic;
using System.Linq;

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Read access to the DeviceConfigData table, filtered by which binder item a device belongs
    /// to.
    /// </summary>
    public class ProjectGetDeviceConfigData : IProjectGetDeviceConfigData
    {
        private ProjectDataSet _ProjectDataSet;
        private iProject _Project;

        public ProjectGetDeviceConfigData(ProjectDataSet projectDataSet, iProject project)
        {
            this._Project = project;
            this._ProjectDataSet = projectDataSet;
        }

        /// <summary>
        /// Gibt alle Zeilen als Object von IDeviceConfigData der Tabelle die einen übereinstimmeden Indexstamp des binders haben(zu welchem das Device gehört)
        /// </summary>
        /// <param name="bindTableName">Name der Index Tabelle zu dem das Device gehört </param>
        /// <param name="bindIndex">Index des Items der Index Tabelle zudem das Device gehört</param>
        /// <returns></returns>
        public IDeviceConfigData[] ByBinding(string bindTableName, int bindIndex)
        {
            List<IDeviceConfigData> deviceConfigDataItems = new List<IDeviceConfigData>();

            // The table's lock is held for the whole query, because LINQ evaluates lazily while
            // the foreach runs.
            ProjectGet.GetLock(this._ProjectDataSet.DeviceConfigData);

            try
            {
                IEnumerable<ProjectDataSet.DeviceConfigDataRow> projectitems = this._ProjectDataSet.DeviceConfigData.AsEnumerable().Where(
                    data => data.BIND_TABLE_NAME == bindTableName && data.BIND_INDEX == bindIndex);

                foreach (ProjectDataSet.DeviceConfigDataRow projectItemsDoubleDevice in projectitems)
                {
                    DataItemElement[] itemElements = ProjectGet.GetDataItemElementsFromDataRow(projectItemsDoubleDevice);
                    // A row whose elements could not be read is skipped and does not produce an
                    // item.
                    if (itemElements != null)
                    {
                        deviceConfigDataItems.Add(new DeviceConfigDataItem(itemElements, this._Project));
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(this._ProjectDataSet.DeviceConfigData);
            }

            // An empty result is an empty array, never null.
            if (deviceConfigDataItems.Count == 0)
            {
                return new IDeviceConfigData[0];
            }

            return deviceConfigDataItems.ToArray();
        }

        /// <summary>
        /// Gibt das Object von IDeviceConfigData aus der Tabelle das die übereinstimmeden Indexstamps(binder,index) besitzt
        /// </summary>
        /// <param name="bindTableName">Name der Index Tabelle zu dem das Device gehört </param>
        /// <param name="bindIndex">Index des Items der Index Tabelle zudem das Device gehört</param>
        /// <param name="dataIndex">Index in den Matrix Tabellen</param>
        /// <returns></returns>
        public IDeviceConfigData ByBindingAndDataIndex(string bindTableName, int bindIndex, uint dataIndex)
        {
            IDeviceConfigData deviceconfigData = null;

            // GetDataItemElementsFromDataRow locks the table again; Monitor locks are reentrant,
            // so this thread does not deadlock on itself.
            ProjectGet.GetLock(this._ProjectDataSet.DeviceConfigData);

            try
            {
                // Only the first matching row is used; if the binding and data index occur more
                // than once, the other rows are ignored.
                ProjectDataSet.DeviceConfigDataRow row = this._ProjectDataSet.DeviceConfigData.FirstOrDefault(
                    r => r.BIND_TABLE_NAME == bindTableName && r.BIND_INDEX == bindIndex && r.DATA_INDEX == dataIndex);

                if (row != null)
                {
                    DataItemElement[] itemElements = ProjectGet.GetDataItemElementsFromDataRow(row);
                    if (itemElements != null)
                    {
                        deviceconfigData = new DeviceConfigDataItem(itemElements, this._Project);
                    }

                }
            }
            finally
            {
                ProjectGet.ReleaseLock(this._ProjectDataSet.DeviceConfigData);
            }

            // Null is returned when no row matches.
            return deviceconfigData;
        }
    }
}
