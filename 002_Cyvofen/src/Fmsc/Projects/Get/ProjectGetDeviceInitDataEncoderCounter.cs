/*
 * Builds encoder counter view models from rows of the DeviceInitDataEncoderCounter table. Each
 * query holds ProjectGet's lock on that table while it scans and releases it in a finally block,
 * so an exception while building a view model cannot leave the lock held. ProjectGet helpers turn
 * the matching rows into DataItemElement arrays. Each array is wrapped in an EncoderCounter_VM
 * together with the project and a new DialogService.
 */
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.MVVM;
using Cyvofen.Fmsc.Devices.InitData.UserInput.Inputs;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects.Get
{
    public class ProjectGetDeviceInitDataEncoderCounter : iProjectGetDeviceInitDataEncoderCounter
    {
        #region ... Constructor ...

        public ProjectGetDeviceInitDataEncoderCounter(ProjectDataSet projectDataSet, Project project)
        {
            this._Project = project;
            this._ProjectDataSet = projectDataSet;
        }

        #endregion


        #region ... Methods ...

        /// <summary>
        /// Returns the view model for the first row with the given INDEX whose elements could be
        /// read, or null if there is none.
        /// </summary>
        public iEncoderCounter ByIndex(int index)
        {
            iEncoderCounter lInitDataEncoderCounter = null;
            ProjectGet.GetLock(this._ProjectDataSet.DeviceInitDataEncoderCounter);
            try
            {
                foreach (ProjectDataSet.DeviceInitDataEncoderCounterRow lInitDataEncoderCounter_Row in this._ProjectDataSet.DeviceInitDataEncoderCounter)
                {
                    if (lInitDataEncoderCounter_Row.INDEX == index)
                    {
                        ProjectDataSet.DeviceInitDataEncoderCounterRow eRow = lInitDataEncoderCounter_Row;
                        DataItemElement[] ldeie = ProjectGet.GetDataItemElementsFromDataRow(eRow);
                        // A null element array does not end the scan, so a later row with the same
                        // INDEX can still supply the result.
                        if (null != ldeie)
                        {
                            lInitDataEncoderCounter = new EncoderCounter_VM(ldeie, _Project as iProject, new DialogService());
                            break;
                        }
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(this._ProjectDataSet.DeviceInitDataEncoderCounter);
            }

            return lInitDataEncoderCounter;
        }

        /// <summary>
        /// Uses the device's own TableName and Index as the binding key.
        /// </summary>
        public List<iEncoderCounter> ByBinding(iPassiveDevice myDevice)
        {
            return ByBinding(myDevice.TableName, myDevice.Index);
        }

        /// <summary>
        /// Collects every row bound to the given table name and index; no match gives an empty
        /// list, never null.
        /// </summary>
        public List<iEncoderCounter> ByBinding(string bindTableName, int bindIndex)
        {
            List<iEncoderCounter> lInitDataEncoderCounters = new List<iEncoderCounter>();
            ProjectGet.GetLock(this._ProjectDataSet.DeviceInitDataEncoderCounter);
            try
            {
                // Where is lazy, so the filter runs inside the foreach below while the lock is
                // still held.
                var rows = this._ProjectDataSet.DeviceInitDataEncoderCounter.AsEnumerable().Where(
                    initDataEncoderCounter => (initDataEncoderCounter.BIND_TABLE_NAME == bindTableName) && (initDataEncoderCounter.BIND_INDEX == bindIndex));

                foreach (ProjectDataSet.DeviceInitDataEncoderCounterRow lInitDataEncoderCounter_Row in rows)
                {
                    // Reloads the elements by table and row INDEX instead of reading them from the
                    // row object.
                    DataItemElement[] ldeie = ProjectGet.GetDataItemElementsByTableAndIndex(this._ProjectDataSet.DeviceInitDataEncoderCounter, lInitDataEncoderCounter_Row.INDEX);
                    if (null != ldeie)
                    {
                        // After construction the view model's TableName is set through the
                        // iDataItem cast to the source table's name.
                        iEncoderCounter lInitDataEncoderCounter = new EncoderCounter_VM(ldeie, _Project as iProject, new DialogService());
                        ((iDataItem)lInitDataEncoderCounter).TableName = this._ProjectDataSet.DeviceInitDataEncoderCounter.TableName;
                        lInitDataEncoderCounters.Add(lInitDataEncoderCounter);
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(this._ProjectDataSet.DeviceInitDataEncoderCounter);
            }

            return lInitDataEncoderCounters;
        }

        #endregion ... Methods ...


        #region ... Variables ...

        private Project _Project;

        private ProjectDataSet _ProjectDataSet;

        #endregion
    }
}
