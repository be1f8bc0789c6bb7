/*
 * Represents one row of the DeviceConfigData table with four columns: data index, data value, bind
 * index and bind table name. Each column is held as a DataItemElementVerificationValue in the base
 * class's _pItemsList. One constructor builds a new row from plain values; the other takes loaded
 * elements, finds the four by column name and swaps them for wrappers carrying the same values. Of
 * this class's own properties, only DataValue and VerificationDataValue can be written: the bind
 * setters throw NotSupportedException and DataIndex has no setter.
 */
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Projects.Data.Items
{
    public class DeviceConfigDataItem : DataItem
        , IDeviceConfigData
    {
        #region Column Names
        /// <summary>
        /// Tabellenname
        /// </summary>
        public static readonly string Table_Name = "DeviceConfigData";
        /// <summary>
        /// Feldnamen in der DB Tabelle
        /// </summary>
        public static readonly string ColumnName_DataIndex = "DATA_INDEX";
        /// <summary>
        /// Feldnamen in der DB Tabelle
        /// </summary>
        public static readonly string ColumnName_DataValue = "DATA_VALUE";
        #endregion

        #region Private Attribute
        protected DataItemElementVerificationValue _ItemDataIndex;
        protected DataItemElementVerificationValue _ItemDataValue;
        protected DataItemElementVerificationValue _ItemBindIndex;
        protected DataItemElementVerificationValue _ItemBindTableName;
        #endregion

        #region Properties
        public int BindIndex
        {
            // These are unboxing casts, so the stored object must be exactly the target type: a
            // boxed int for BindIndex and a boxed uint for DataIndex and DataValue. Otherwise the
            // getter throws InvalidCastException.
            get { return (int)_ItemBindIndex.Value; }
            set { throw new System.NotSupportedException(); }
        }
        public string BindTableName
        {
            get { return (string)_ItemBindTableName.Value; }
            set { throw new System.NotSupportedException(); }
        }

        public uint DataIndex { get { return (uint)_ItemDataIndex.Value; } }
        public uint DataValue
        {
            get { return (uint)_ItemDataValue.Value; }
            set { _ItemDataValue.Value = value; }
        }

        /// <summary>
        /// Verifizierungswert des Parameterwertes
        /// </summary>
        public uint VerificationDataValue
        {
            // Works on the verification value of the data-value element, which is kept apart from
            // DataValue. Writing it raises only that element's VerificationValueIsChanged, not
            // IsChanged.
            get { return (uint)_ItemDataValue.VerificationValue; }
            set { _ItemDataValue.VerificationValue = value; }
        }
        #endregion

        #region Constructors

        public DeviceConfigDataItem(int bindIndex, string bindTableName, uint dataIndex, uint dataValue)
            : base()
        {
            _pTableName = Table_Name;

            _ItemDataIndex = new DataItemElementVerificationValue(ColumnName_DataIndex, dataIndex);
            _ItemDataValue = new DataItemElementVerificationValue(ColumnName_DataValue, dataValue);
            _ItemBindIndex = new DataItemElementVerificationValue(BindItem.ColumnName_BindIndex, bindIndex);
            _ItemBindTableName = new DataItemElementVerificationValue(BindItem.ColumnName_BindTableName, bindTableName);
            _pItemsList.Add(_ItemDataIndex);
            _pItemsList.Add(_ItemDataValue);
            _pItemsList.Add(_ItemBindIndex);
            _pItemsList.Add(_ItemBindTableName);
        }

        /// <summary>
        /// Datensatz aus übergebenen DataItemElementen erstellen
        /// </summary>
        /// <param name="initElements">DataItemElementen aus Datenbank</param>
        public DeviceConfigDataItem(DataItemElement[] initElements, iProject correspondingProject) : base(initElements, correspondingProject)
        {
            IDataItemElement dataIndexInitItem = null;
            IDataItemElement dataValueInitItem = null;
            IDataItemElement bindIndexInitItem = null;
            IDataItemElement bindTableNameItem = null;
            _pTableName = Table_Name;

            // Searches _pItemsList, as left by the base constructor, for the four columns by Name.
            // If a name repeats before all four have turned up, the later element replaces the
            // earlier one.
            foreach (DataItemElement tmp in _pItemsList)
            {
                if (tmp.Name == ColumnName_DataIndex)
                {
                    dataIndexInitItem = tmp;
                }
                else if (tmp.Name == ColumnName_DataValue)
                {
                    dataValueInitItem = tmp;
                }
                else if (tmp.Name == BindItem.ColumnName_BindIndex )
                {
                    bindIndexInitItem = tmp;
                }
                else if (tmp.Name == BindItem.ColumnName_BindTableName )
                {
                    bindTableNameItem = tmp;
                }
                // Stops as soon as all four are found, so later elements are not inspected.
                if (bindIndexInitItem != null && bindTableNameItem != null && dataIndexInitItem != null && dataValueInitItem !=null )
                {
                    break;
                }
            }

            // The plain elements are replaced only when all four columns were found. Otherwise the
            // fields stay null and the check below throws.
            if (dataIndexInitItem != null && dataValueInitItem != null && bindIndexInitItem != null && bindTableNameItem != null)
            {
                // The list is modified only after the loop has exited. Removing the plain elements
                // before adding the wrappers keeps each column in the list once.
                _pItemsList.Remove(dataIndexInitItem);
                _pItemsList.Remove(dataValueInitItem);
                _pItemsList.Remove(bindTableNameItem);
                _pItemsList.Remove(bindIndexInitItem);

                // Each wrapper gets the loaded value as both its Value and its verification value,
                // so a freshly loaded row shows neither flag set. For example, a loaded DATA_VALUE
                // of 7 gives DataValue 7 and VerificationDataValue 7.
                _ItemDataIndex = new DataItemElementVerificationValue(ColumnName_DataIndex, dataIndexInitItem.Value);
                _ItemDataValue = new DataItemElementVerificationValue(ColumnName_DataValue, dataValueInitItem.Value);
                _ItemBindIndex = new DataItemElementVerificationValue(BindItem.ColumnName_BindIndex, bindIndexInitItem.Value);
                _ItemBindTableName = new DataItemElementVerificationValue(BindItem.ColumnName_BindTableName, bindTableNameItem.Value);

                // The wrappers are appended, so these four follow any other loaded elements in the
                // list.
                _pItemsList.Add(_ItemDataIndex);
                _pItemsList.Add(_ItemDataValue);
                _pItemsList.Add(_ItemBindIndex);
                _pItemsList.Add(_ItemBindTableName);
            }

            // sanity check
            if (_ItemDataIndex == null || _ItemDataValue == null || _ItemBindIndex == null || _ItemBindTableName == null)
            {
                // Reached when any of the four columns was missing from the loaded elements.
                throw new System.NotImplementedException("Nicht alle Item gesetzt");
            }
        }
        #endregion
    }
}
