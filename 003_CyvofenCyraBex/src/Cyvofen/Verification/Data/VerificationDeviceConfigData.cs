/*
 * Wraps one row of the device configuration table as a read-only index/value pair. The constructor
 * reads both columns from the reader's current row as unsigned integers. The DataValue setter
 * discards writes, so the stored value stays as it was read. VerificationDataValue is a separate
 * slot that callers can set freely. The iDataItem members do nothing: Equals returns false and the
 * update helpers return null.
 */
using System;
using System.Data.SQLite;

using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.Verification.Data
{
    public class VerificationDeviceConfigData : IDeviceConfigData
    {
        public static readonly string Table_Name = "DeviceConfigData";
        public static readonly string ColumnName_DataIndex = "DATA_INDEX";
        public static readonly string ColumnName_DataValue = "DATA_VALUE";
        public static readonly string ColumnName_BindTableName = "BIND_TABLE_NAME";
        public static readonly string ColumnName_BindIndex = "BIND_INDEX";


        #region interface IDeviceConfigData
        #region Eigenschaften
        private uint dataIndex;
        private uint dataValue;
        #endregion
        #endregion
        public VerificationDeviceConfigData(SQLiteDataReader reader)
        {
            // The reader must already be on a row. A negative stored value such as -1 throws
            // OverflowException rather than wrapping to 4294967295, and a NULL column throws
            // InvalidCastException.
            this.dataIndex = Convert.ToUInt32(reader[ColumnName_DataIndex]);
            this.dataValue = Convert.ToUInt32(reader[ColumnName_DataValue]);
        }

        #region interface IDeviceConfigData
        public uint DataIndex
        {
            get { return this.dataIndex; }
        }

        public uint DataValue
        {
            get
            {
                return this.dataValue;
            }
            // Writes are ignored, so DataValue keeps the value loaded by the constructor.
            set
            {
            }
        }


        /// <summary>
        /// This starts at 0 and is independent of DataValue; assigning one never changes the other.
        /// </summary>
        public uint VerificationDataValue { get; set; }
        #endregion
        #region interface iDataItem
        public bool AutoUpdate { get; set; }

        public int Index { get; set; }

        /// <summary>
        /// Nothing in this class assigns Items, so it stays null.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items { get; private set; }

        public IProjectCore Project { get; set; }

        public string TableName { get; set; }

        public bool ToDelete { get; set; }

        /// <summary>
        /// Returns false for any argument, including this same instance.
        /// </summary>
        public bool Equals(iDataItem Item)
        {
            return false;
        }

        public void GetHelper()
        {
        }

        public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
        {
        }

        public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
        {
            return null;
        }

        public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
        {
            return null;
        }

        public IUpdateResult UpdateHelperPre_All()
        {
            return null;
        }

        public IUpdateResult UpdateHelperPre_This()
        {
            return null;
        }
        #endregion
    }
}
