/*
 * Holds one PassivePorts row: its row index, enable flag, id and factor, plus the table and row
 * index of the item it is bound to. Related objects are resolved through the IProjectGetCore
 * handed to the reader constructor. Owner follows the binding back to a passive combination.
 * ActivePorts asks for the active ports bound to this port's own table name and row index. The
 * parameterless constructor leaves both the lookup core and TableName null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using System.Data.SQLite;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;

namespace Cyvofen.CyraBex.Data
{
    public class VerificationPassivePort : VerificationDataItem, iPassivePort
    {
        #region Column Names

        public static readonly string Table_Name = "PassivePorts";
        public static readonly string Col_Name_Index = "RowIndex";
        public static readonly string Col_Name_BindTableName = "BIND_TABLE_NAME";
        public static readonly string Col_Name_BindIndex = "BIND_INDEX";
        public static readonly string Col_Name_Factor = "FACTOR";
        public static readonly string Col_Name_Enable = "ENABLE";
        public static readonly string Col_Name_Id = "ID";

        #endregion Column Names

        /// <summary>
        /// Lookup core used by Owner and ActivePorts. Only the reader constructor sets it.
        /// </summary>
        private IProjectGetCore _Get;
        private string _Id;
        private int _BindIndex;
        private string _BindTableName;
        private bool _Enable;
        private int _Index;
        private double _Factor;

        /// <summary>
        /// Leaves _Get and TableName null, so Owner and ActivePorts can only resolve once those are
        /// supplied by the reader constructor.
        /// </summary>
        public VerificationPassivePort()
        {
            
        }
        public VerificationPassivePort(SQLiteDataReader reader, IProjectGetCore getCore)
        {
            _Index = Convert.ToInt32(reader[Col_Name_Index]);
            // Any non-zero value counts as enabled; for example, 2 gives true and 0 gives false. A
            // DBNull value throws InvalidCastException.
            _Enable = (Convert.ToInt32(reader[Col_Name_Enable]) == 0) ? false : true;
            _Id = Convert.ToString(reader[Col_Name_Id]);
            _BindIndex = Convert.ToInt32(reader[Col_Name_BindIndex]);
            _BindTableName = Convert.ToString(reader[Col_Name_BindTableName]);
            _Factor = Convert.ToDouble(reader[Col_Name_Factor]);
            _Get = getCore;
            // Sets the table name that ActivePorts uses as the binding key.
            TableName = Table_Name;
        }

        #region Interface Implementation

        #region Definition of Properties

        #region Properties of iId_Item

        public string Id
        {
            get { return _Id; }
        }

        #endregion Properties of iId_Item

        #region Properties of iPassivePort

        public iId_Item Owner
        {
            get
            {
                // The comparison is ordinal and case-sensitive. A port bound to
                // "PassiveCombinations" with BindIndex 3 resolves to the combination at index 3.
                // Ports bound to any other table, such as PassiveDevices, get null.
                if (BindTableName == VerificationPassiveCombination.Table_Name)
                    return _Get.PassiveCombination.ByIndex(BindIndex);
                return null;
            }
        }

        #endregion Properties of iPassivePort

        #region Properties of iBindItem

        public int BindIndex
        {
            get { return _BindIndex; }
            set { _BindIndex = value; }
        }

        #endregion Properties of iBindItem

        #region Properties of iBindItem

        public string BindTableName
        {
            get { return _BindTableName; }
            set { _BindTableName = value; }
        }

        #endregion Properties of iBindItem

        #region Properties of iPassivePort

        public bool Enable
        {
            get { return _Enable; }
            set { _Enable = value; }
        }

        /// <summary>
        /// An auto-property set only by the reader constructor, where it becomes PassivePorts.
        /// </summary>
        public string TableName { get; set; }

        public int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }

        public double Factor
        {
            get { return _Factor; }
            set { _Factor = value; }
        }

        /// <summary>
        /// Uses the pair of TableName and Index as the key, so changing either property changes
        /// which active ports are returned.
        /// </summary>
        public List<iActivePort> ActivePorts
        {
            get { return _Get.ActivePort.ByBinding(TableName, Index); }
        }

        /// <summary>
        /// The PassivePorts table holds no texts, names, units and no status.
        /// </summary>
        public List<iPassiveText> Texts
        {
            get { throw new NotSupportedException(); }
        }

        public iPassiveText FindText(string id)
        {
            throw new NotSupportedException();
        }

        public bool IsMultipleActiveAllowed
        {
            get { throw new NotSupportedException(); }
        }

        public string Name
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public string NameExtension
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public string Unit
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public bool ChangeOnlyOwnStatus
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public event Action<object> EventStatusChanged;

        public iStatus Status
        {
            get { throw new NotSupportedException(); }
        }

        #endregion Properties of iPassivePort

        #endregion Definition of Properties

        #region iDataItem Member (the shared members come from VerificationDataItem)

        /// <summary>
        /// Neither constructor sets this, so the lookups in this class go through _Get instead.
        /// </summary>
        public IProjectCore Project { get; set; }

        #endregion iDataItem Member

        #endregion Interface Implementation
    }
}
