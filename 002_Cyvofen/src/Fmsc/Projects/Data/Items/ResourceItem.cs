/*
 * Represents one row of the Resources table: a resource type, a mapping value, input and output
 * addresses, a bind index and bind table name linking the row to another table, and an internal
 * flag. Six of these columns are DataItemElementVerificationValue wrappers, while the internal
 * flag is a plain DataItemElement. The new-row constructor fills fixed defaults. The load
 * constructor finds the loaded elements by column name, replaces the six wrappable ones with
 * wrappers holding the loaded values, and keeps the loaded internal element as it is. Four setters
 * write the verification value first and then the value, so both end up equal.
 */
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Projects.Data.Items
{
    public class ResourceItem : DataItem
        , IResourceItem
        {
        #region Table an Column Names
        /// <summary>
        /// Tabellenname
        /// </summary>
        public static readonly string Table_Name = "Resources";

        /// <summary>
        /// Feldname in der DB Tabelle
        /// </summary>
        public static readonly string ColumnName_Type = "TYP";
        /// <summary>
        /// Feldname in der DB Tabelle
        /// </summary>
        private static readonly string _ColumnName_Mapping = "MAPPING";
        /// <summary>
        /// Feldname in der DB Tabelle
        /// </summary>
        private static readonly string _ColumnName_Address = "ADDRESS";
        /// <summary>
        /// Feldname in der DB Tabelle
        /// </summary>
        private static readonly string _ColumnName_AddressOut = "ADDRESS_OUT";
        /// <summary>
        /// Feldname in der DB Tabelle
        /// </summary>
        private static readonly string _ColumnName_BindIndex = "BIND_INDEX";
        /// <summary>
        /// Feldname in der DB Tabelle
        /// </summary>
        private static readonly string _ColumnName_BindTableName = "BIND_TABLE_NAME";
        /// <summary>
        /// Feldname in der DB Tabelle
        /// </summary>
        private static readonly string _ColumnName_Internal = "INTERNAL";
        #endregion

        #region Attribute

        /// <summary>
        /// These fields are typed as IVerificationValue, so properties reach both Value and
        /// VerificationValue through them; _Item_Internal has only the plain element interface.
        /// </summary>
        private IVerificationValue _Item_Type;
        private IVerificationValue _Item_Mapping;
        private IVerificationValue _Item_Address;
        private IVerificationValue _Item_AddressOut;
        private IVerificationValue _Item_BindIndex;
        private IVerificationValue _Item_BindTableName;
        private IDataItemElement _Item_Internal;
        #endregion

        #region Constructors
        /// <summary>
        /// Konstruktor für einen neuen DataItem.
        /// </summary>
        /// <param name="resType"></param>
        public ResourceItem(ResourceType resType)
            : base()
        {

            // The type is stored as a boxed ResourceType, which the Type getter casts back.
            // Mapping and both addresses start at -1, the bind index at 0, the bind table name as
            // an empty string, and internal as false.
            _Item_Type = new DataItemElementVerificationValue(ColumnName_Type, resType);
            _Item_Mapping = new DataItemElementVerificationValue(_ColumnName_Mapping, -1);
            _Item_Address = new DataItemElementVerificationValue(_ColumnName_Address, -1);
            _Item_AddressOut = new DataItemElementVerificationValue(_ColumnName_AddressOut, -1);
            _Item_BindIndex = new DataItemElementVerificationValue(_ColumnName_BindIndex, 0);
            _Item_BindTableName = new DataItemElementVerificationValue(_ColumnName_BindTableName, "");
            _Item_Internal = new DataItemElement(_ColumnName_Internal, false);

            _pItemsList.Add(_Item_Type);
            _pItemsList.Add(_Item_Mapping);
            _pItemsList.Add(_Item_Address);
            _pItemsList.Add(_Item_AddressOut);
            _pItemsList.Add(_Item_BindIndex);
            _pItemsList.Add(_Item_BindTableName);
            _pItemsList.Add(_Item_Internal);

            TableName = Table_Name;
        }

        /// <summary>
        /// Konstruktor für einen DataItem anhand der übergebenen Elemente
        /// </summary>
        public ResourceItem(IDataItemElement[] initElements, iProject correspondingProject)
            : base(initElements, correspondingProject)
        {
            // Elemente Referenzieren
            IDataItemElement iniItemType = null;
            IDataItemElement iniItemMapping = null;
            IDataItemElement iniItemAddress = null;
            IDataItemElement iniItemAddressOut = null;
            IDataItemElement iniItemBindIndex = null;
            IDataItemElement iniItemBindTableName = null;
            // Searches _pItemsList, as left by the base constructor, for each column by Name. The
            // internal element goes straight into its field rather than into a temporary, because
            // it is never re-wrapped.
            foreach (IDataItemElement tmp in _pItemsList)
            {
                if (tmp.Name == ColumnName_Type)
                {
                    iniItemType = tmp;
                }
                else if (tmp.Name == _ColumnName_Mapping)
                {
                    iniItemMapping = tmp;
                }
                else if (tmp.Name == _ColumnName_Address)
                {
                    iniItemAddress = tmp;
                }
                else if (tmp.Name == _ColumnName_AddressOut)
                {
                    iniItemAddressOut = tmp;
                }
                else if (tmp.Name == _ColumnName_BindIndex)
                {
                    iniItemBindIndex = tmp;
                }
                else if (tmp.Name == _ColumnName_BindTableName)
                {
                    iniItemBindTableName = tmp;
                }
                else if (tmp.Name == _ColumnName_Internal)
                {
                    _Item_Internal = tmp;
                }
                // Stops early once all seven elements, including the internal one, have been
                // found.
                if (iniItemType != null && iniItemMapping != null && iniItemAddress != null && iniItemAddressOut != null &&
                    iniItemBindIndex != null && iniItemBindTableName != null && _Item_Internal != null)
                {
                    break;
                }
            }

            // Wrapping depends only on the six temporaries, so a missing internal element does not
            // prevent it; the check below still throws in that case.
            if (iniItemType != null && iniItemMapping != null && iniItemAddress != null && iniItemAddressOut != null && iniItemBindIndex != null && iniItemBindTableName != null)
            {
                // The plain elements are removed only after the loop has exited and before their
                // wrappers are added, so each column stays in the list once.
                _pItemsList.Remove(iniItemType);
                _pItemsList.Remove(iniItemMapping);
                _pItemsList.Remove(iniItemAddress);
                _pItemsList.Remove(iniItemAddressOut);
                _pItemsList.Remove(iniItemBindIndex);
                _pItemsList.Remove(iniItemBindTableName);

                // Each wrapper takes the loaded value as both Value and verification value, so
                // neither change flag is set right after loading.
                _Item_Type = new DataItemElementVerificationValue(ColumnName_Type, iniItemType.Value);
                _Item_Mapping = new DataItemElementVerificationValue(_ColumnName_Mapping, iniItemMapping.Value);
                _Item_Address = new DataItemElementVerificationValue(_ColumnName_Address, iniItemAddress.Value);
                _Item_AddressOut = new DataItemElementVerificationValue(_ColumnName_AddressOut, iniItemAddressOut.Value);
                _Item_BindIndex = new DataItemElementVerificationValue(_ColumnName_BindIndex, iniItemBindIndex.Value);
                _Item_BindTableName = new DataItemElementVerificationValue(_ColumnName_BindTableName, iniItemBindTableName.Value);

                // The wrappers go to the end of the list, while the loaded internal element keeps
                // the position it already had.
                _pItemsList.Add(_Item_Type);
                _pItemsList.Add(_Item_Mapping);
                _pItemsList.Add(_Item_Address);
                _pItemsList.Add(_Item_AddressOut);
                _pItemsList.Add(_Item_BindIndex);
                _pItemsList.Add(_Item_BindTableName);
            }

            // Catches any column missing from the loaded elements, internal included. The six
            // wrapper fields are still null here only if the wrapping block above was skipped.
            if (_Item_Type == null || _Item_Mapping == null || _Item_Address == null || _Item_AddressOut == null || _Item_BindIndex == null || _Item_BindTableName == null || _Item_Internal == null)
            {
                throw new System.NotImplementedException("DataItemElement nicht gefunden");
            }
            TableName = Table_Name;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Type des Eintrags
        /// </summary>
        public ResourceType Type
        {
            // Type has no setter, so the resource type fixed at creation or load can only be read.
            get { return (ResourceType)_Item_Type.Value; }
        }

        /// <summary>
        /// In welchen Enum gemappt werden soll
        /// </summary>
        public int Mapping
        {
            // Mapping writes only Value, so its verification value keeps the loaded or default
            // figure and its VerificationValueIsChanged stays false.
            get { return (int)_Item_Mapping.Value; }
            set { _Item_Mapping.Value = value; }
        }

        /// <summary>
        /// Eingabe- Adresse
        /// </summary>
        public int Address
        {
            get { return (int)_Item_Address.Value; }
            set 
            {
                // Writing the verification value first compares the new value against the previous
                // verification value. With a loaded address of 12, assigning 12 raises neither
                // flag. Assigning 20 raises VerificationValueIsChanged and, through the base Value
                // setter, IsChanged.
                _Item_Address.VerificationValue = value;
                _Item_Address.Value = value;
            }
        }

        /// <summary>
        /// Ausgabe- Adresse
        /// </summary>
        public int AddressOut
        {
            get { return (int)_Item_AddressOut.Value; }
            set
            {
                // Same two-step write as Address, so the output address and its verification value
                // stay equal after every assignment through this property.
                _Item_AddressOut.VerificationValue = value;
                _Item_AddressOut.Value = value;
            }
        }

        /// <summary>
        /// Verknüpfung mit anderer Tabelle- Indexwert
        /// </summary>
        public int BindIndex
        {
            get { return (int)_Item_BindIndex.Value; }
            set
            {
                // Same two-step write. A new resource starts at 0 here, so the first assignment of
                // a non-zero index raises both flags.
                _Item_BindIndex.VerificationValue = value;
                _Item_BindIndex.Value = value;
            }
        }

        /// <summary>
        /// Verknüpfung mit anderer Tabelle- Tabellenname
        /// </summary>
        public string BindTableName
        {
            get { return (string)_Item_BindTableName.Value; }
            set 
            {
                // Same two-step write. Strings compare by content under object.Equals, so
                // re-assigning an equal table name raises no flag.
                _Item_BindTableName.VerificationValue = value;
                _Item_BindTableName.Value = value;
            }
        }

        /// <summary>
        /// True, wenn Eingabe nicht direkt am Bus angeschlosesen ist, sondern im Simultor vorhanden ist.
        /// </summary>
        public bool Internal
        {
            // The cast needs the INTERNAL element to hold a boxed bool. Setting goes only through
            // Value, because this element has no verification value.
            get { return (bool)_Item_Internal.Value; }
            set { _Item_Internal.Value = value; }
        }
        #endregion

        #region Unit Tests
        [TestFixture]
        public class Test_ResourceItem
        {
            [Test]
            public void Test_ResourceItem_Constructor() 
            {
            }
            private void testAttributes(ProjectDataSet.ResourcesRow resourcesRow, ResourceItem cut)
            {
            }
        }
        #endregion
    }
}
