/*
 * Turns rows of the PassiveDevices table into PassiveDevice items and answers questions over the
 * whole table. ByIndex builds one device from the row with a given INDEX value. All and WithStatus
 * go through every row under the table's lock and build each device through ByIndex. WithStatus
 * keeps only the devices whose Status contains the given status. Count and UsedDeviceNr read the
 * table directly, each pairing GetLock with a ReleaseLock in a finally block.
 */
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Builds passive devices from the PassiveDevices table.
    /// </summary>
    public class ProjectGetPassiveDevice : iProjectGetPassiveDevice
    {
        #region ... Constructors ...

        public ProjectGetPassiveDevice(ProjectDataSet projectDataSet, Project project)
        {
            _Project = project;
            _ProjectDataSet = projectDataSet;
        }

        #endregion ... Constructors ...


        #region ... Methods ...

        /// <summary>
        /// The declared return type is the interface, but the object is a PassiveDevice. It is null
        /// when the helper finds no elements for this INDEX.
        /// </summary>
        public iPassiveDevice ByIndex(int index)
        {
            PassiveDevice lPassiveDevice = null;

            DataItemElement[] deie = ProjectGet.GetDataItemElementsByTableAndIndex(this._ProjectDataSet.PassiveDevices, index);

            if (null != deie)
            {
                lPassiveDevice = new PassiveDevice(deie, _Project);
                lPassiveDevice.TableName = this._ProjectDataSet.PassiveDevices.TableName;
                // Index keeps the asked INDEX value rather than a row position.
                lPassiveDevice.Index = index;
            }

            return lPassiveDevice;
        }

        public List<iPassiveDevice> All()
        {
            var passiveDevices = new List<iPassiveDevice>();

            ProjectGet.GetLock(this._ProjectDataSet.PassiveDevices);
            try
            {
                for (int i = 0; i < this._ProjectDataSet.PassiveDevices.Count; i++)
                {
                    // Each row's INDEX column, not the loop counter, picks the device, so the list
                    // follows table order.
                    passiveDevices.Add(this.ByIndex(this._ProjectDataSet.PassiveDevices[i].INDEX));
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(this._ProjectDataSet.PassiveDevices);
            }

            return passiveDevices;
        }

        public List<iPassiveDevice> WithStatus(iStatus status)
        {
            var passiveDevices = new List<iPassiveDevice>();

            ProjectGet.GetLock(this._ProjectDataSet.PassiveDevices);
            try
            {
                for (int i = 0; i < this._ProjectDataSet.PassiveDevices.Count; i++)
                {
                    var lPassiveDevice = this.ByIndex(this._ProjectDataSet.PassiveDevices[i].INDEX);
                    // A device is kept only when its own Status reports Contains(status) as true,
                    // and the kept devices stay in table order.
                    if (lPassiveDevice.Status.Contains(status))
                        passiveDevices.Add(lPassiveDevice);
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(this._ProjectDataSet.PassiveDevices);
            }

            return passiveDevices;
        }

        public int Count
        {
            get
            {
                int count = 0;

                ProjectGet.GetLock(this._ProjectDataSet.PassiveDevices);
                try
                {
                    count = this._ProjectDataSet.PassiveDevices.Count;
                }
                finally
                {
                    ProjectGet.ReleaseLock(this._ProjectDataSet.PassiveDevices);
                }

                return count;
            }
        }

        /// <summary>
        /// The device numbers in table order, as stored; empty when there is no device (the build
        /// sorts the array and reports a missing master for an empty one).
        /// </summary>
        public int[] UsedDeviceNr
        {
            get
            {
                int[] deviceNrs;

                ProjectGet.GetLock(this._ProjectDataSet.PassiveDevices);
                try
                {
                    // Select is lazy, so ToArray runs the projection here, inside the lock, and
                    // the rows are read before the lock is released. Duplicate numbers are kept,
                    // so rows holding 3, 1, 3 give [3, 1, 3].
                    deviceNrs = this._ProjectDataSet.PassiveDevices.Select(row => row.DEVICE_NR).ToArray();
                }
                finally
                {
                    ProjectGet.ReleaseLock(this._ProjectDataSet.PassiveDevices);
                }

                return deviceNrs;
            }
        }

        #endregion ... Methods ...


        #region ... Variables ...

        private ProjectDataSet _ProjectDataSet;

        private Project _Project;

        #endregion ... Variables ...

    }
}
