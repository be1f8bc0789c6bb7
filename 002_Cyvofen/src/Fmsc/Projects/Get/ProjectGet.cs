using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Fmsc.Projects.Data.Items;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Threading;

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Implementierung des iProjectGet Interface
    /// </summary>
    public class ProjectGet : iProjectGet, IProjectGetCore
    {
            public static readonly string kColumnName_BindIndex = "BIND_INDEX";
            public static readonly string kColumnName_BindTableName = "BIND_TABLE_NAME";
            public static readonly string kColumnName_Index = "INDEX";

            private ProjectDataSet _ProjectDataSet;
        private Project _Project;

        private ProjectGetDeviceConfigData _ProjectGetDeviceConfigData;
        private ProjectGetProjectDataItem _ProjectGetProjectDataItem;
        private ProjectGetActiveConnector _ProjectGetActiveConnector;
        private ProjectGetActivePort _ProjectGetActivePort;
        private ProjectGetPassiveCombinationInput _ProjectGetPassiveCombinationInput;
        private ProjectGetPassiveCombinationOutput _ProjectGetPassiveCombinationOutput;
        private ProjectGetPassiveCombinations _ProjectGetPassiveCombinations;
        private ProjectGetActiveText _ProjectGetActiveText;
        private ProjectGetPassiveText _ProjectGetPassiveText;
        private ProjectGetPassivePort _ProjectGetPassivePort;
        private ProjectGetProjectObject _ProjectGetProjectObject;
        private ProjectGetBaseObject _ProjectGetBaseObject;
        private ProjectGetPassiveAppModule _ProjectGetPassiveAppModul;
        private ProjectGetPassiveDevice _ProjectGetPassiveDevice;
        private ProjectGetPassiveFlag _ProjectGetPassiveFlag;
        private ProjectGetDeviceInitDataInput _DeviceInitDataInput;
        private ProjectGetDeviceInitDataFastSwitchOffElement _DeviceInitDataFastSwitchOffElement;
        private ProjectGetDeviceInitDataEncoderCounter _DeviceInitDataEncoderCounter;
        private ProjectGetDeviceInitDataOutputCouplingElement _DeviceInitDataOutputCouplingElement;
        private ProjectGetDeviceInitDataSafetyOutputDelay _DeviceInitDataSafetyOutputDelay;
        private ProjectGetAppConfigItem _AppConfigItem;
        private IProjectGetActiveNetSegment _ActiveNetSegment;

        private IProjectGetResources _resources;

        /// <summary>
        /// All sub-getters are created here, so each property only returns a field and never
        /// returns null.
        /// </summary>
        public ProjectGet(ProjectDataSet projectDataSet, Project project)
        {
            this._ProjectDataSet = projectDataSet;
            this._Project = project;

            this._ProjectGetProjectDataItem = new ProjectGetProjectDataItem(this._ProjectDataSet, this._Project);
            this._ProjectGetActiveConnector = new ProjectGetActiveConnector(this._ProjectDataSet, this._Project);
            this._ProjectGetActivePort = new ProjectGetActivePort(this._ProjectDataSet, this._Project);
            this._ProjectGetActiveText = new ProjectGetActiveText(this._ProjectDataSet, this._Project);
            this._ProjectGetPassiveText = new ProjectGetPassiveText(projectDataSet, project);
            this._ProjectGetPassiveCombinationInput = new ProjectGetPassiveCombinationInput(projectDataSet, this._Project);
            this._ProjectGetPassiveCombinationOutput = new ProjectGetPassiveCombinationOutput(projectDataSet, this._Project);
            this._ProjectGetPassiveCombinations = new ProjectGetPassiveCombinations(projectDataSet, this._Project);
            this._ProjectGetPassivePort = new ProjectGetPassivePort(projectDataSet, this._Project);
            this._ProjectGetProjectObject = new ProjectGetProjectObject(projectDataSet, this._Project);
            this._ProjectGetBaseObject = new ProjectGetBaseObject(projectDataSet, this._Project);
            this._ProjectGetPassiveAppModul = new ProjectGetPassiveAppModule(projectDataSet, this._Project);
            this._ProjectGetPassiveDevice = new ProjectGetPassiveDevice(projectDataSet, this._Project);
            this._ProjectGetPassiveFlag = new ProjectGetPassiveFlag(projectDataSet, this._Project);
            this._DeviceInitDataInput = new ProjectGetDeviceInitDataInput(projectDataSet, project);
            this._DeviceInitDataEncoderCounter = new ProjectGetDeviceInitDataEncoderCounter(projectDataSet, project);
            this._DeviceInitDataFastSwitchOffElement = new ProjectGetDeviceInitDataFastSwitchOffElement(projectDataSet, project);
            this._DeviceInitDataOutputCouplingElement = new ProjectGetDeviceInitDataOutputCouplingElement(projectDataSet, project);
            this._DeviceInitDataSafetyOutputDelay = new ProjectGetDeviceInitDataSafetyOutputDelay(projectDataSet, project);
            this._AppConfigItem = new ProjectGetAppConfigItem(projectDataSet, project);
            this._ActiveNetSegment = new ProjectGetActiveNetSegment(projectDataSet, project);
            this._ProjectGetDeviceConfigData = new ProjectGetDeviceConfigData(projectDataSet, project);

            this._resources = new ProjectGetResources(projectDataSet, project);
        }

        public IProjectGetDeviceConfigData DeviceConfigData
        {
            get { return this._ProjectGetDeviceConfigData; }
        }

        #region Items

        /// <summary>
        /// Gibt das Interface für die ProjectDataItem Tabelle zurück
        /// </summary>
        public iProjectGetProjectDataItem ProjectDataItem
        {
            get { return this._ProjectGetProjectDataItem; }
        }
        /// <summary>
        /// Gibt das Interface für die ActiveConnector Tabelle zurück
        /// </summary>
        public iProjectGetActiveConnector ActiveConnector
        {
            get { return this._ProjectGetActiveConnector; }
        }

        /// <summary>
        /// Gibt das Interface für die ActivePort Tabelle zurück
        /// </summary>
        public iProjectGetActivePort ActivePort
        {
            get { return this._ProjectGetActivePort; }
        }

        public iProjectGetPassiveCombinationInput PassiveCombinationInput
        {
            get { return this._ProjectGetPassiveCombinationInput; }
        }

        /// <summary>
        /// Gibt das Interface für die PassiveCombinationOutput Tabelle zurück
        /// </summary>
        public iProjectGetPassiveCombinationOutput PassiveCombinationOutput
        {
            get { return this._ProjectGetPassiveCombinationOutput; }
        }

        public iProjectGetPassiveCombinations PassiveCombination
        {
            get { return this._ProjectGetPassiveCombinations; }
        }

        /// <summary>
        /// Gibt das Interface für die ActiveText Tabelle zurück
        /// </summary>
        public iProjectGetActiveText ActiveText
        {
            get { return this._ProjectGetActiveText; }
        }

        /// <summary>
        /// Gibt das Interface für die PassiveText Tabelle zurück
        /// </summary>
        public iProjectGetPassiveText PassiveText
        {
            get { return this._ProjectGetPassiveText; }
        }

        /// <summary>
        /// Gibt das Interface für die PassivePort Tabelle zurück
        /// </summary>
        public iProjectGetPassivePort PassivePort
        {
            get { return this._ProjectGetPassivePort; }
        }

        /// <summary>
        /// Gibt das Interface für die ProjectObject Tabelle zurück
        /// </summary>
        public iProjectGetProjectObject ProjectObjectItem
        {
            get { return this._ProjectGetProjectObject; }
        }

        /// <summary>
        /// Gibt das Interface für die BaseObject Tabelle zurück
        /// </summary>
        public iProjectGetBaseObject BaseObject
        {
            get { return this._ProjectGetBaseObject; }
        }

        /// <summary>
        /// Gibt das Interface für die PassiveAppModulItem Tabelle zurück
        /// </summary>
        public iProjectGetPassiveAppModule PassiveAppModul
        {
            get { return this._ProjectGetPassiveAppModul; }
        }

        /// <summary>
        /// Gibt das Interface für die PassiveDevice Tabelle zurück
        /// </summary>
        public iProjectGetPassiveDevice PassiveDevice
        {
            get { return this._ProjectGetPassiveDevice; }
        }

        public iProjectGetPassiveFlag PassiveFlag
        {
            get { return this._ProjectGetPassiveFlag; }
        }

        public iProjectGetDeviceInitDataInput DeviceInitDataInput
        {
            get { return this._DeviceInitDataInput; }
        }

        public iProjectGetDeviceInitDataFastSwitchOffElement DeviceInitDataFastSwitchOffElement
        {
            get { return this._DeviceInitDataFastSwitchOffElement; }
        }

        public iProjectGetDeviceInitDataEncoderCounter DeviceInitDataEncoderCounter
        {
            get { return this._DeviceInitDataEncoderCounter; }
        }

        public IProjectGetDeviceInitDataOutputCouplingElement DeviceInitDataOutputCouplingElement
        {
            get { return this._DeviceInitDataOutputCouplingElement; }
        }

        public IProjectGetDeviceInitDataSafetyOutputDelay DeviceInitDataSafetyOutputDelay
        {
            get { return this._DeviceInitDataSafetyOutputDelay; }
        }

        public IProjectGetAppConfigItem AppConfigItem
        {
            get { return this._AppConfigItem; }
        }
        #endregion

        public IProjectGetActiveNetSegment ActiveNetSegment
        {
            get { return this._ActiveNetSegment; }
        }

        #region Statics

        /// <summary> 
        ///holt die Werte als DataItemElement[] aus dem übergebenen DataRow
        /// </summary>
        /// <param name="dataRow"></param>
        /// <returns></returns>
        public static DataItemElement[] GetDataItemElementsFromDataRow(DataRow dataRow)
        {
            // Stays null when the row is null, so callers must check for null.
            DataItemElement[] itemElements = null;

            if (dataRow != null)
            {
                // The row's own table is used as the lock object, the same one the other getters
                // lock.
                GetLock(dataRow.Table);

                try
                {
                    int columnCount = dataRow.Table.Columns.Count;

                    DataItemElement[] myDataItemElements = new DataItemElement[columnCount];

                    // The elements follow column order, so element i belongs to column i, object
                    // columns included.
                    for (int i = 0; i < columnCount; i++)
                    {
                        string columnName = dataRow.Table.Columns[i].ColumnName;
                        object dataItem = dataRow[i];

                        myDataItemElements[i] = new DataItemElement(columnName, dataItem);
                    }

                    itemElements = myDataItemElements;
                }
                finally
                {
                    ReleaseLock(dataRow.Table);
                }
            }
            return itemElements;
        }

        /// <summary>
        /// holt die Werte als DataItemElement[] aus der übergebenen Tabelle aus der Zeile mit dem übergebenen Index
        /// </summary>
        /// <param name="dataTable">DataTable aus der die Daten extrahiert werden sollen</param>
        /// <param name="index">Primärer Key der gefunden wird</param>
        /// <returns></returns>
        public static DataItemElement[] GetDataItemElementsByTableAndIndex(DataTable dataTable, int index)
        {
            DataItemElement[] itemElements = null;

            GetLock(dataTable);

            try
            {
                // Find needs a primary key on the table; with none set, it throws instead of
                // returning null.
                DataRow dataRow = dataTable.Rows.Find(index);

                // When no row matches, dataRow is null and the result is null.
                itemElements = GetDataItemElementsFromDataRow(dataRow);
            }
            finally
            {
                ReleaseLock(dataTable);
            }

            return itemElements;
        }
        #endregion
        #region Locks

        // Try to get all locks
        internal static bool TryGetLocks(object[] neededLocks, int timeOutMilliseconds)
        {
            // Start stopwatch
            Stopwatch watch = new Stopwatch();
            watch.Start();
            // This only tries to catch deadlocks => spin until locking is done
            // or timeout reached
            bool lockTaken = false;
            // Loop until locking not succeeded or timed out
            while (!lockTaken && watch.ElapsedMilliseconds < timeOutMilliseconds)
            {
                // this list contains all successfully locked objects
                List<object> locked = new List<object>();
                // Loop through all needed locks
                for (int i = 0; i < neededLocks.Length; i++)
                {
                    bool localLockTaken = false;
                    // Try to enter monitor for the lock
                    Monitor.TryEnter(neededLocks[i], ref localLockTaken);
                    if (localLockTaken == false) // if a lock was not taken, rollback with false
                        break;
                    locked.Add(neededLocks[i]); // else, continue and add to successfully locked objects
                }
                // if all locks were not taken, release the copy of the locked objects
                if (locked.Count != neededLocks.Length)
                {
                    foreach (object obj in locked)
                    {
                        Monitor.Exit(obj);
                    }
                    // Give up timeslot for one millisecond for anyone who wants to lock
                    Thread.Sleep(1);
                }
                else // all locks were taken, return true
                    lockTaken = true;
            }
            // When this returns true, the caller owns every lock and must release them with
            // ReleaseLocks.
            return lockTaken;
        }

        // Try to release all locks
        internal static void ReleaseLocks(object[] removeLocks)
        {
            foreach (object lockObject in removeLocks)
            {
                Monitor.Exit(lockObject);
            }
        }

        // Try to get the lock
        internal static void GetLock(object needslock)
        {
            // Blocks with no timeout; each call must be matched by one ReleaseLock on the same
            // object in a finally block.
            Monitor.Enter(needslock);
        }

        // Release the lock
        internal static void ReleaseLock(object removeLock)
        {
            Monitor.Exit(removeLock);
        }
        #endregion

        public IProjectGetResources Resources
        {
            get { return this._resources; }
        }
    }
}
