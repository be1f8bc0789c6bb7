/*
 * Builds fast-switch-off element view models from the project's DeviceInitDataFastSwitchOffElement
 * table. Both lookups take that table's lock through ProjectGet before the scan and release it in
 * a finally block, so an early return or an exception still frees it. A ProjectGet helper turns
 * each matching row into DataItemElement values. Each result is then wrapped in a
 * FastSwitchOffElement_VM tied to the stored Project and stamped with the table's name.
 */
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Devices.InitData.UserInput.Inputs;
using Cyvofen.Core;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Devices.InitData.UserInput.FastSwitchOff;

namespace Cyvofen.Fmsc.Projects.Get
{
    public class ProjectGetDeviceInitDataFastSwitchOffElement : iProjectGetDeviceInitDataFastSwitchOffElement
    {
        /// <summary>
        /// Passed to every view model built here.
        /// </summary>
        private Project _Project;
        private ProjectDataSet _ProjectDataSet;

        public ProjectGetDeviceInitDataFastSwitchOffElement(ProjectDataSet projectDataSet, Project project)
        {
            _Project = project;
            _ProjectDataSet = projectDataSet;
        }

        public iFastSwitchOffElement ByIndex(int index)
        {
            ProjectGet.GetLock(_ProjectDataSet.DeviceInitDataFastSwitchOffElement);

            try
            {
                foreach (ProjectDataSet.DeviceInitDataFastSwitchOffElementRow initDataFastSwitchOffElement 
                    in _ProjectDataSet.DeviceInitDataFastSwitchOffElement)
                {
                    // If a matching row's element conversion returns null, that row is skipped and
                    // the scan goes on. A later row with the same INDEX can therefore still be
                    // returned; the first row that converts wins.
                    if (initDataFastSwitchOffElement.INDEX == index)
                    {
                        DataItemElement[] itemElements = ProjectGet.GetDataItemElementsFromDataRow(initDataFastSwitchOffElement);

                        if (itemElements != null)
                        {
                            var toBeReturned = new FastSwitchOffElement_VM(itemElements, _Project);
                            toBeReturned.TableName = _ProjectDataSet.DeviceInitDataFastSwitchOffElement.TableName;
                            return toBeReturned;
                        }
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.DeviceInitDataFastSwitchOffElement);
            }

            // Reached when no row has the index, or when none of the rows that have it convert.
            return null;
        }

        public List<iFastSwitchOffElement> ByBinding(string bindTableName, int bindIndex)
        {
            List<iFastSwitchOffElement> toBeReturned = new List<iFastSwitchOffElement>();
            IEnumerable<ProjectDataSet.DeviceInitDataFastSwitchOffElementRow> items;

            ProjectGet.GetLock(_ProjectDataSet.DeviceInitDataFastSwitchOffElement);

            try
            {
                // The query is deferred, so the rows are actually read in the foreach below. That
                // is why that loop must also stay inside the locked region.
                items = from initDataFastSwitchOffElement in _ProjectDataSet.DeviceInitDataFastSwitchOffElement.AsEnumerable()
                        where initDataFastSwitchOffElement.BIND_TABLE_NAME == bindTableName && initDataFastSwitchOffElement.BIND_INDEX == bindIndex
                        select initDataFastSwitchOffElement;

                foreach (ProjectDataSet.DeviceInitDataFastSwitchOffElementRow item in items)
                {
                    // Unlike ByIndex, the elements are fetched by table and the row's INDEX rather
                    // than from the row object itself.
                    DataItemElement[] itemElements = ProjectGet.GetDataItemElementsByTableAndIndex(_ProjectDataSet.DeviceInitDataFastSwitchOffElement, item.INDEX);

                    if (itemElements != null)
                    {
                        var fastSwitchOffElement = new FastSwitchOffElement_VM(itemElements, _Project);
                        fastSwitchOffElement.TableName = _ProjectDataSet.DeviceInitDataFastSwitchOffElement.TableName;
                        toBeReturned.Add(fastSwitchOffElement);
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.DeviceInitDataFastSwitchOffElement);
            }

            // An empty list when no row carries the binding.
            return toBeReturned;
        }
    }
}
