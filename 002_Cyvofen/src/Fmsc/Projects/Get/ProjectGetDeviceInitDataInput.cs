/*
 * Reads input configuration from the project's DeviceInitDataInput table and wraps each row it
 * finds as an InputConfig_VM bound to the stored Project. Every table scan runs between
 * ProjectGet.GetLock and ReleaseLock. The release sits in finally, so returns and exceptions still
 * free the table. The device overload of ByBinding only forwards the device's TableName and Index
 * to the string overload, so both share one path.
 */
using System.Linq;
using Cyvofen.Fmsc.Projects.Data;
using Cyvofen.Fmsc.Devices.InitData.UserInput.Inputs;
using Cyvofen.Core.Interfaces;
using System.Collections.Generic;
using Cyvofen.Fmsc.Projects.Data.Items;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace Cyvofen.Fmsc.Projects.Get
{
    public class ProjectGetDeviceInitDataInput : iProjectGetDeviceInitDataInput
    {
        private ProjectDataSet _ProjectDataSet;
        private Project _Project;

        public ProjectGetDeviceInitDataInput(ProjectDataSet projectDataSet, Project project)
        {
            _Project = project;
            _ProjectDataSet = projectDataSet;
        }

        public iInput ByIndex(int index)
        {
            ProjectGet.GetLock(_ProjectDataSet.DeviceInitDataInput);

            try
            {
                foreach (ProjectDataSet.DeviceInitDataInputRow initDataInput in _ProjectDataSet.DeviceInitDataInput)
                {
                    // If a matching row's elements convert to null, it is passed over and the
                    // search continues with later rows.
                    if (initDataInput.INDEX == index)
                    {
                        DataItemElement[] itemElements = ProjectGet.GetDataItemElementsFromDataRow(initDataInput);

                        if (itemElements != null)
                        {
                            return new InputConfig_VM(itemElements, _Project);
                        }
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.DeviceInitDataInput);
            }

            return null;
        }

        public List<iInput> ByBinding(iPassiveDevice myDevice)
        {
            return ByBinding(myDevice.TableName, myDevice.Index);
        }

        public List<iInput> ByBinding(string bindTableName, int bindIndex)
        {
            List<iInput> toBeReturned = new List<iInput>();

            ProjectGet.GetLock(_ProjectDataSet.DeviceInitDataInput);

            try
            {
                ConcurrentBag<ProjectDataSet.DeviceInitDataInputRow> inputs = new ConcurrentBag<ProjectDataSet.DeviceInitDataInputRow>();
                
                // Rows are filtered in parallel, so matches go into a ConcurrentBag, which accepts
                // concurrent Add calls. The bag does not keep the table's order, so the order of
                // the returned list is not fixed.
                Parallel.ForEach(_ProjectDataSet.DeviceInitDataInput, row =>
                {
                    if ((row.BIND_INDEX == bindIndex && row.BIND_TABLE_NAME == bindTableName))
                     { inputs.Add(row); }
                    });
                foreach (ProjectDataSet.DeviceInitDataInputRow initDataInput in inputs)
                {
                    // Conversion and view-model creation run one row at a time after the parallel
                    // filter, still under the lock; rows that convert to null are left out.
                    DataItemElement[] itemElements = ProjectGet.GetDataItemElementsFromDataRow(initDataInput);
                    if (itemElements != null)
                    {
                        InputConfig_VM inputConfig = new InputConfig_VM(itemElements, _Project);
                        inputConfig.TableName = _ProjectDataSet.DeviceInitDataInput.TableName;
                        toBeReturned.Add(inputConfig);
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.DeviceInitDataInput);
            }

            // An empty list, not null, when nothing matches.
            return toBeReturned;
        }
    }
}
