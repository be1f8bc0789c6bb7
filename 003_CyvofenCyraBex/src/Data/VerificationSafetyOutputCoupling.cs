using System;
using System.Collections.ObjectModel;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using System.Data.SQLite;
using Cyvofen.Core.Interfaces.Enums;

namespace Cyvofen.CyraBex.Data
{
    /// <summary>
    /// Extended DataBaseItem
    /// </summary>
    public class VerificationSafetyOutputCoupling : VerificationDataItem, IOutputCouplingElement, iDataItem, iBindItem
    {
        #region Table and ColumnNames
        /// <summary>
        /// TableName
        /// </summary>
        public static readonly string Table_Name = "DeviceInitDataOutputCouplingElement";

        /// <summary>
        /// column Name
        /// </summary>
        public static readonly string Col_Name_Index = "RowIndex";

        /// <summary>
        /// name of the column in the database where name of the extended table is stored
        /// </summary>
        public static readonly string Col_Name_BindTableName = "BIND_TABLE_NAME";

        /// <summary>
        /// name of the column in the database where name of the row index of the extended table is 
        /// stored
        /// </summary>
        public static readonly string Col_Name_BindIndex = "BIND_INDEX";

        /// <summary>
        /// column name of safety output 1
        /// </summary>
        public static string ColumnName_SafetyOuput1 = "SAFETY_OUTPUT1";

        /// <summary>
        /// column name of safety output 2
        /// </summary>
        public static string ColumnName_SafetyOuput2 = "SAFETY_OUTPUT2";

        /// <summary>
        /// column name of safety output 3
        /// </summary>
        public static string ColumnName_SafetyOuput3 = "SAFETY_OUTPUT3";

        /// <summary>
        /// column name of safety output 4
        /// </summary>
        public static string ColumnName_SafetyOuput4 = "SAFETY_OUTPUT4";

        /// <summary>
        /// column name of the master output
        /// </summary>
        public static string ColumnName_MasterOutput = "MASTER_OUTPUT";
        #endregion Table and ColumnNames
        #region Attributes
        /// <summary>
        /// Master Output
        /// </summary>
        private ITwoWayBindingEnumItem<eOC_MasterOutputs> _MasterOutput = null;

        /// <summary>
        /// Safety Output 1
        /// </summary>
        private ITwoWayBindingItem<bool> _SafetyOutput1 = null;

        /// <summary>
        /// Safety Output 2
        /// </summary>
        private ITwoWayBindingItem<bool> _SafetyOutput2 = null;

        /// <summary>
        /// Safety Output 3
        /// </summary>
        private ITwoWayBindingItem<bool> _SafetyOutput3 = null;

        /// <summary>
        /// Safety Output 4
        /// </summary>
        private ITwoWayBindingItem<bool> _SafetyOutput4 = null;

        #endregion Attributes

        /// <summary>
        /// Creates a new instance of <see cref="VerificationSafetyOutputCoupling"/>
        /// </summary>
        /// <param name="reader">database access object</param>
        public VerificationSafetyOutputCoupling(SQLiteDataReader reader)
        {
            // These wrappers take the raw column value as it comes from the reader, without
            // conversion, so null or type handling is left to VerifyEnumItem. The boolean outputs
            // are wrapped as VerifyEnumItem<bool> too, which means they are not separate binding
            // items.
            this._MasterOutput = new VerifyEnumItem<eOC_MasterOutputs>(
                reader[VerificationSafetyOutputCoupling.ColumnName_MasterOutput]);
            this._SafetyOutput1 = new VerifyEnumItem<bool>(
                reader[VerificationSafetyOutputCoupling.ColumnName_SafetyOuput1]);
            this._SafetyOutput2 = new VerifyEnumItem<bool>(
                reader[VerificationSafetyOutputCoupling.ColumnName_SafetyOuput2]);
            this._SafetyOutput3 = new VerifyEnumItem<bool>(
                reader[VerificationSafetyOutputCoupling.ColumnName_SafetyOuput3]);
            this._SafetyOutput4 = new VerifyEnumItem<bool>(
                reader[VerificationSafetyOutputCoupling.ColumnName_SafetyOuput4]);
            Index = Convert.ToInt32(reader[Col_Name_Index]);
            BindTableName = Convert.ToString(reader[Col_Name_BindTableName]);
            BindIndex = Convert.ToInt32(reader[Col_Name_BindIndex]);
        }

        #region IOutputCouplingElement Members

        /// <summary>
        /// The coupling is read-only for verification. The items are created once in the
        /// constructor, and this class has no setter and no save path.
        /// </summary>
        public ITwoWayBindingEnumItem<eOC_MasterOutputs> MasterOutput
        {
            get
            {
                return this._MasterOutput;
            }
        }

        /// <summary>
        /// Each SafetyOutputN property returns the item built from column SAFETY_OUTPUTn of the
        /// same row, so a row couples up to four safety outputs to one master output.
        /// </summary>
        public ITwoWayBindingItem<bool> SafetyOutput1
        {
            get
            {
                return this._SafetyOutput1;
            }
        }

        public ITwoWayBindingItem<bool> SafetyOutput2
        {
            get
            {
                return this._SafetyOutput2;
            }
        }

        public ITwoWayBindingItem<bool> SafetyOutput3
        {
            get
            {
                return this._SafetyOutput3;
            }
        }

        public ITwoWayBindingItem<bool> SafetyOutput4
        {
            get
            {
                return this._SafetyOutput4;
            }
        }

        /// <summary>
        /// Occurs if [Event_DeleteElement]
        /// </summary>
        public event EventHandler_OutputCouplingElement_DeleteButtonClicked Event_DeleteElement;

        /// <summary>
        /// Occurs if [Event_HasChanges]
        /// </summary>
        public event EventHandler_OutputCouplingElement_HasChanges Event_HasChanges;

        public bool IsEventHasChangesHandlerRegistered(Delegate prospectiveHandler)
        {
            return Event_HasChanges != null && Array.IndexOf(Event_HasChanges.GetInvocationList(), prospectiveHandler) >= 0;
        }

        public bool IsEventDeleteElementHandlerRegistered(Delegate prospectiveHandler)
        {
            return Event_DeleteElement != null && Array.IndexOf(Event_DeleteElement.GetInvocationList(), prospectiveHandler) >= 0;
        }

        /// <summary>
        /// The coupling table of the verification project holds no ID and no name column, and the
        /// view position belongs to the editor.
        /// </summary>
        public string Id
        {
            get { throw new NotImplementedException(); }
        }

        public ITwoWayBindingItem<string> TextName
        {
            get { throw new NotImplementedException(); }
        }

        public int ViewPosition
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }
        #endregion

        #region iDataItem Member (the shared members come from VerificationDataItem)

        public IProjectCore Project { get; set; }

        public string TableName { get; set; } = Table_Name;

        public int Index { get; set; }

        #endregion iDataItem Member

        #region iBindItem Member

        public int BindIndex { get; set; }

        public string BindTableName { get; set; }

        #endregion iBindItem Member
    }
}
