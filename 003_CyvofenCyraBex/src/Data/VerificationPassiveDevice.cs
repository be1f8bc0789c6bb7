/*
 * Wraps one PassiveDevices row, keeping its row index, device number and id, along with the
 * project that resolves related objects. The base object and the ports are looked up through the
 * project core each time they are read. Nothing is cached on the device itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SQLite;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.CyraBex.Data
{
    public class VerificationPassiveDevice : VerificationDataItem, iPassiveDevice
    {
        public static string Table_Name = "PassiveDevices";

        /// <summary>
        /// DEVICE_NR is read by name, but the row index is read by column position in the
        /// constructor.
        /// </summary>
        public static string _ColumnName_DeviceNr = "DEVICE_NR";
        public static readonly string ColumnName_Id = "ID";

        private int _Index;
        private IProjectCore _Project;
        public VerificationPassiveDevice(SQLiteDataReader reader, IProjectCore prj)
        {
            _Project = prj;
            // Reads the first column by position, so the query that feeds this reader must select
            // the row index first. A DBNull there makes Convert.ToInt32 throw.
            _Index = Convert.ToInt32(reader[0]);
            DeviceNr = Convert.ToInt32(reader[_ColumnName_DeviceNr]);
            Id = Convert.ToString(reader[ColumnName_Id]);
        }

        #region Definition of Public Methods

        public IBaseIdObject GetBase()
        {
            // Resolves the base object whose id equals this device's ID column.
            return _Project.GetCore.BaseObject.ById(Id);
        }

        #endregion Definition of Public Methods

        #region Definition of Public Properties

        public int DeviceNr { get; set; }

        #endregion Definition of Public Properties

        #region Interface Implementation

        #region Definition of Properties

        #region Properties of iId_Item

        public string Id { get; set; }

        #endregion Properties of iId_Item

        #region Properties of iDataItem

        /// <summary>
        /// The table name is fixed. Its setter throws, so the port lookup always uses
        /// PassiveDevices as the binding table.
        /// </summary>
        public string TableName
        {
            get { return Table_Name; }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Index and Project are backed by the fields the constructor fills, so reassigning them
        /// changes what GetBase and Ports resolve against.
        /// </summary>
        public int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }

        public IProjectCore Project
        {
            get { return _Project; }
            set { _Project = value; }
        }

        #endregion Properties of iDataItem

        #region Properties of iStatusItem

        public event Action<object> EventStatusChanged;

        /// <summary>
        /// The verification database keeps no status and no texts of its items.
        /// </summary>
        public iStatus Status
        {
            get { throw new NotSupportedException(); }
        }

        #endregion Properties of iStatusItem

        public List<iPassivePort> Ports
        {
            // Asks the core for the passive ports bound to the pair of this table name and row
            // index.
            get { return Project.GetCore.PassivePort.ByBinding(TableName, Index); }
        }

        public List<iPassiveText> Texts
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Ports are read from the database on each access, so there is nothing to refresh.
        /// </summary>
        public void RefreshPorts()
        {
        }

        #endregion Definition of Properties

        #endregion Interface Implementation
    }
}
