/*
 * Builds output coupling view models from rows of the DeviceInitDataOutputCouplingElement table,
 * either a single one by row INDEX or all of those bound to a given table name and index. Both
 * queries hold ProjectGet's lock on that table during the scan and release it in a finally block.
 * Each matching row's elements are wrapped in an OutputCoupling_VM. Its TableName is then set to
 * the source table's name.
 */
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Fmsc.Devices.InitData.UserInput.SafetyOutputs;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects.Get
{
    public class ProjectGetDeviceInitDataOutputCouplingElement : IProjectGetDeviceInitDataOutputCouplingElement
    {
        #region ... Constructor ...

        public ProjectGetDeviceInitDataOutputCouplingElement(ProjectDataSet projectDataSet, Project project)
        {
            this._Project = project;
            this._ProjectDataSet = projectDataSet;
        }

        #endregion


        #region ... Methods ...

        /// <summary>
        /// Returns the first row with the given INDEX whose elements could be read, or null when
        /// none qualifies.
        /// </summary>
        public IOutputCouplingElement ByIndex(int index)
        {
            IOutputCouplingElement lInitDataOutputCouplingElement = null;

            ProjectGet.GetLock(this._ProjectDataSet.DeviceInitDataOutputCouplingElement);
            try
            {
                foreach (ProjectDataSet.DeviceInitDataOutputCouplingElementRow lInitDataOutputCouplingElement_Row in this._ProjectDataSet.DeviceInitDataOutputCouplingElement)
                {
                    if (lInitDataOutputCouplingElement_Row.INDEX == index)
                    {
                        ProjectDataSet.DeviceInitDataOutputCouplingElementRow eRow = lInitDataOutputCouplingElement_Row;
                        DataItemElement[] ldeie = ProjectGet.GetDataItemElementsFromDataRow(eRow);
                        // Rows whose elements cannot be read are skipped and the scan moves on to
                        // any later row with the same INDEX.
                        if (null != ldeie)
                        {
                            lInitDataOutputCouplingElement = new OutputCoupling_VM(ldeie, _Project as iProject);
                            ((iDataItem)lInitDataOutputCouplingElement).TableName = this._ProjectDataSet.DeviceInitDataOutputCouplingElement.TableName;
                            break;
                        }
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(this._ProjectDataSet.DeviceInitDataOutputCouplingElement);
            }

            return lInitDataOutputCouplingElement;
        }

        /// <summary>
        /// Returns every row bound to the given table name and index; no match gives an empty list,
        /// never null.
        /// </summary>
        public List<IOutputCouplingElement> ByBinding(string bindTableName, int bindIndex)
        {
            List<IOutputCouplingElement> lInitDataOutputCouplingElements = new List<IOutputCouplingElement>();
            ProjectGet.GetLock(this._ProjectDataSet.DeviceInitDataOutputCouplingElement);
            try
            {
                // The Where filter is lazy, so it is evaluated inside the foreach while the table
                // lock is still held.
                var rows = this._ProjectDataSet.DeviceInitDataOutputCouplingElement.AsEnumerable().Where(
                    initDataOutputCouplingElement => (initDataOutputCouplingElement.BIND_TABLE_NAME == bindTableName) && (initDataOutputCouplingElement.BIND_INDEX == bindIndex));

                foreach (ProjectDataSet.DeviceInitDataOutputCouplingElementRow lInitDataOutputCouplingElement_Row in rows)
                {
                    // Elements are fetched again by table and row INDEX rather than taken from the
                    // row object.
                    DataItemElement[] ldeie = ProjectGet.GetDataItemElementsByTableAndIndex(this._ProjectDataSet.DeviceInitDataOutputCouplingElement, lInitDataOutputCouplingElement_Row.INDEX);
                    if (null != ldeie)
                    {
                        IOutputCouplingElement lInitDataOutputCouplingElement = new OutputCoupling_VM(ldeie, _Project as iProject);
                        ((iDataItem)lInitDataOutputCouplingElement).TableName = this._ProjectDataSet.DeviceInitDataOutputCouplingElement.TableName;
                        lInitDataOutputCouplingElements.Add(lInitDataOutputCouplingElement);
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(this._ProjectDataSet.DeviceInitDataOutputCouplingElement);
            }

            return lInitDataOutputCouplingElements;
        }

        #endregion ... Methods ...


        #region ... Varaibles ...

        private Project _Project;

        private ProjectDataSet _ProjectDataSet;

        #endregion
    }
}
