/*
 * Finds the output off-delay settings bound to a given table name and index in the
 * DeviceInitDataSafetyOutputDelay table and returns at most one result. ProjectGet's lock on that
 * table is held for the whole scan and released in a finally block.
 */
using Cyvofen.Fmsc.Devices.InitData.UserInput.SafetyOutputs;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects.Get
{
    public class ProjectGetDeviceInitDataSafetyOutputDelay : IProjectGetDeviceInitDataSafetyOutputDelay
    {
        #region ... Constructor ...

        public ProjectGetDeviceInitDataSafetyOutputDelay(ProjectDataSet projectDataSet, Project project)
        {
            _Project = project;
            _ProjectDataSet = projectDataSet;
        }

        #endregion

        #region ... Methods ...

        public IOutputOffDelayInternalError ByBinding(string bindTableName, int bindIndex)
        {
            IOutputOffDelayInternalError lInitDataSafetyOutputDelay = null;

            ProjectGet.GetLock(this._ProjectDataSet.DeviceInitDataSafetyOutputDelay);
            try
            {
                // Only the first row that matches the binding is considered.
                foreach (ProjectDataSet.DeviceInitDataSafetyOutputDelayRow lInitDataSafetyOutputDelay_Row in this._ProjectDataSet.DeviceInitDataSafetyOutputDelay.Rows)
                {
                    if (lInitDataSafetyOutputDelay_Row.BIND_TABLE_NAME == bindTableName && (lInitDataSafetyOutputDelay_Row.BIND_INDEX == bindIndex))
                    {
                        var deie = ProjectGet.GetDataItemElementsByTableAndIndex(this._ProjectDataSet.DeviceInitDataSafetyOutputDelay, lInitDataSafetyOutputDelay_Row.INDEX);
                        // If that row's elements cannot be read, the scan stops and null is
                        // returned; later rows with the same binding are not tried.
                        if (null == deie)
                        {
                            break;
                        }

                        OutputOffDelay_VM output = new OutputOffDelay_VM(deie, _Project as iProject);
                        // The view model's TableName is set to the source table's name before it
                        // is returned.
                        output.TableName = _ProjectDataSet.DeviceInitDataSafetyOutputDelay.TableName;
                        lInitDataSafetyOutputDelay = output;
                        break;
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(this._ProjectDataSet.DeviceInitDataSafetyOutputDelay);
            }

            return lInitDataSafetyOutputDelay;
        }

        #endregion ... Methods ...


        #region ... Properties ...

        private Project _Project;

        private ProjectDataSet _ProjectDataSet;

        #endregion
    }
}
