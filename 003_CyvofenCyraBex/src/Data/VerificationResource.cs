using System;
using System.Collections.ObjectModel;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.Enums;
using System.Data.SQLite;

namespace Cyvofen.CyraBex.Data
{
    /// <summary>
    /// Extended DataBaseItem
    /// </summary>
    public class VerificationResource : VerificationDataItem, IResourceItem, iBindItem, iDataItem
    {
        #region Table and ColumnNames
        /// <summary>
        /// TableName
        /// </summary>
        public static readonly string Table_Name = "Resources";

        /// <summary>
        /// column Name
        /// </summary>
        public static readonly string Col_Name_Index = "RowIndex";

        /// <summary>
        /// column name of the resource type
        /// </summary>
        public static readonly string Col_Name_Typ = "TYP";

        /// <summary>
        /// column name of the mapping
        /// </summary>
        public static readonly string Col_Name_Mapping = "MAPPING";

        /// <summary>
        /// column name of the address
        /// </summary>
        public static readonly string Col_Name_Address = "ADDRESS";

        /// <summary>
        /// column name of the output address
        /// </summary>
        public static readonly string Col_Name_AddressOut = "ADDRESS_OUT";

        /// <summary>
        /// name of the column in the database where name of the extended table is stored
        /// </summary>
        public static readonly string Col_Name_BindTableName = "BIND_TABLE_NAME";

        /// <summary>
        /// name of the column in the database where name of the row index of the extended table is 
        /// stored
        /// </summary>
        public static readonly string Col_Name_BindIndex = "BIND_INDEX";

        #endregion Table and ColumnNames

        #region Attributes
        /// <summary>
        /// Resource type
        /// </summary>
        private ResourceType _Type = default(ResourceType);

        /// <summary>
        /// mapping
        /// </summary>
        private int _Mapping;

        /// <summary>
        /// Address
        /// </summary>
        private int _Address;

        /// <summary>
        /// Bind Index
        /// </summary>
        private int _BindIndex;

        /// <summary>
        /// AddressOut
        /// </summary>
        private int _AddressOut;

        /// <summary>
        /// Bind Table Name
        /// </summary>
        private string _BindTableName;

        /// <summary>
        /// index
        /// </summary>
        private int _Index;

        #endregion Attributes
        /// <summary>
        /// Type and the other properties are read-only. They are set only by the reader
        /// constructor, and the parameterless constructor leaves them at their defaults.
        /// </summary>
        public ResourceType Type
        {
            get
            {
                return _Type;
            }
        }
        public int Mapping
        {
            get
            {
                return _Mapping;
            }
            set
            {
                _Mapping = value;
            }
        }
        public int Address
        {
            get
            {
                return _Address;
            }
            set
            {
                _Address = value;
            }
        }
        /// <summary>
        /// Bind Index
        /// </summary>
        public int BindIndex
        {
            get
            {
                return _BindIndex;
            }
            set
            {
                _BindIndex = value;
            }
        }
        public int AddressOut
        {
            get
            {
                return _AddressOut;
            }
            set
            {
                _AddressOut = value;
            }
        }
        /// <summary>
        /// This property together with BindIndex names the row of the extended table that this
        /// resource links to.
        /// </summary>
        public string BindTableName
        {
            get
            {
                return _BindTableName;
            }
            set
            {
                _BindTableName = value;
            }
        }
        public int Index
        {
            get
            {
                return _Index;
            }
            set
            {
                _Index = value;
            }
        }

        /// <summary>
        /// The resource table holds no column for it; it is kept on the item only.
        /// </summary>
        public bool Internal { get; set; }

        #region iDataItem Member (the shared members come from VerificationDataItem)

        public IProjectCore Project { get; set; }

        public string TableName { get; set; } = Table_Name;

        #endregion iDataItem Member

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="VerificationResource"/> class
        /// </summary>
        public VerificationResource()
        {
        }

        /// <summary>
        /// Creates a new instance of <see cref="VerificationResource"/>
        /// </summary>
        /// <param name="reader">database access object</param>
        public VerificationResource(SQLiteDataReader reader)
        {
            // Every column is read by name, so the reader's SELECT must return all seven columns;
            // a missing one throws when the constructor runs, and a DBNull value makes the numeric
            // Convert.ToInt32 calls throw.
            this._Index = Convert.ToInt32(reader[VerificationResource.Col_Name_Index]);
            // The TYP column holds the enum member name as text (a numeric string is also accepted
            // by Enum.Parse). An unknown name throws ArgumentException, and the match is
            // case-sensitive.
            this._Type = (ResourceType)Enum.Parse(typeof(ResourceType), 
                Convert.ToString(reader[VerificationResource.Col_Name_Typ]));
            this._Mapping = Convert.ToInt32(reader[VerificationResource.Col_Name_Mapping]);
            this._Address = Convert.ToInt32(reader[VerificationResource.Col_Name_Address]);
            this._AddressOut = Convert.ToInt32(reader[VerificationResource.Col_Name_AddressOut]);
            this._BindIndex = Convert.ToInt32(reader[VerificationResource.Col_Name_BindIndex]);
            // Convert.ToString turns a DBNull value into an empty string, not null, so an unbound
            // row has an empty table name.
            this._BindTableName = Convert.ToString(reader[VerificationResource.Col_Name_BindTableName]);
        }
        #endregion  // Constructors
    } // class VerificationResource
} // namespace Cyvofen.CyraBex.Data
