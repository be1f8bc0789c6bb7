/*
 * Builds a read-only input record from one DeviceInitDataInput row read through a
 * SQLiteDataReader, wrapping the voltage, filter and mode columns in two-way binding items. After
 * reading the row, the constructor derives a base port id from the row ID and finds that port
 * through the project core. It then moves to the port's owning device and copies the min/max
 * limits of the device's matching filter init values onto the two filter items. The iInput members
 * ending in FromDataBase wrap the current values of these items. Index, BindTableName and
 * BindIndex carry the row's own position and the record it is bound to.
 */
using System;
using System.Data.SQLite;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using System.Collections.ObjectModel;
using Cyvofen.Core.WPF_Binding;

namespace Cyvofen.CyraBex.Data
{
    public class VerificationInput : VerificationDataItem, iInput
    {
        #region Column Names

        /// <summary>
        /// Default value of TableName, so every record built here reports this table unless the
        /// property is reassigned.
        /// </summary>
        public static readonly string Table_Name = "DeviceInitDataInput";
        /// <summary>
        /// RowIndex, BIND_TABLE_NAME and BIND_INDEX give the row's own position and the table and
        /// row of the record it is bound to.
        /// </summary>
        public static readonly string Col_Name_Index = "RowIndex";
        public static readonly string Col_Name_BindTableName = "BIND_TABLE_NAME";
        public static readonly string Col_Name_BindIndex = "BIND_INDEX";

        public static readonly string ColumnName_ID = "ID";
        public static readonly string ColumnName_InputVoltage = "INPUT_VOLTAGE";
        public static readonly string ColumnName_OnFilter = "ON_FILTER";
        public static readonly string ColumnName_OffFilter = "OFF_FILTER";
        public static readonly string ColumnName_ExternalTestMode = "EXTERNAL_TEST_MODE";
        public static readonly string ColumnName_TriggerMode = "TRIGGER_MODE";

        #endregion Column Names

        /// <summary>
        /// Assigned only in the constructor and exposed through getters only, so a record keeps the
        /// items it was built with.
        /// </summary>
        private string _Id;
        private ITwoWayBindingEnumItem<eIN_Voltage> _InputVoltage;
        private ITwoWayBindingMinMaxItem _OnFilter;
        private ITwoWayBindingMinMaxItem _OffFilter;
        private ITwoWayBindingEnumItem<eIN_ExternalTestMode> _ExternalTestMode;
        private ITwoWayBindingEnumItem<eIN_TriggerMode> _TriggerMode;

        #region Constructor

        /// <summary>
        /// Expects the reader to be positioned on a row that has every named column. The row's ID
        /// must resolve to a base port whose Owner is an IBaseDevice; otherwise an as cast yields
        /// null and the next member access throws NullReferenceException.
        /// </summary>
        public VerificationInput(SQLiteDataReader reader, IProjectCore prj)
        {
            // Convert.ToString turns a DBNull ID into an empty string, while the Convert.ToInt32
            // calls below throw InvalidCastException on DBNull.
            _Id = Convert.ToString(reader[ColumnName_ID]);
            _InputVoltage = new VerifyEnumItem<eIN_Voltage>(reader[ColumnName_InputVoltage]);
            // The stored filter value seeds the item; its Min and Max come only from the device
            // init values matched in the loop below.
            _OnFilter = new VerificationMinMax(Convert.ToInt32(reader[ColumnName_OnFilter]));
            _OffFilter = new VerificationMinMax(Convert.ToInt32(reader[ColumnName_OffFilter]));
            _ExternalTestMode = new VerifyEnumItem<eIN_ExternalTestMode>(reader[ColumnName_ExternalTestMode]);
            _TriggerMode = new VerifyEnumItem<eIN_TriggerMode>(reader[ColumnName_TriggerMode]);
            Index = Convert.ToInt32(reader[Col_Name_Index]);
            BindTableName = Convert.ToString(reader[Col_Name_BindTableName]);
            BindIndex = Convert.ToInt32(reader[Col_Name_BindIndex]);
            Project = prj;
            // The derived id serves both for the port lookup and as the prefix of the init value
            // ids matched below.
            var basePortId = Core.Tools.CreateBasePortId(_Id);
            var BasePort = prj.GetCore.BaseObject.ById(basePortId) as iBasePort;
            var BaseDevice = BasePort.Owner as IBaseDevice;
            // With a base port id of "X1", only init values with the id "X1+OffFilter" or
            // "X1+OnFilter" are used. If several match, the last one in InitValues wins. If none
            // match, the filter keeps the limits VerificationMinMax gave it.
            foreach (var initValue in BaseDevice.InitValues)
            {
                if (initValue.Id == basePortId + "+OffFilter")
                {
                    _OffFilter.Max = initValue.MaxValue;
                    _OffFilter.Min = initValue.MinValue;
                }
                else if (initValue.Id == basePortId + "+OnFilter")
                {
                    _OnFilter.Max = initValue.MaxValue;
                    _OnFilter.Min = initValue.MinValue;
                }
            }
        }

        #endregion Constructor

        #region Definition of Public Property

        public string Id
        {
            get { return _Id; }
        }

        public ITwoWayBindingEnumItem<eIN_Voltage> InputVoltage
        {
            get { return _InputVoltage; }
        }

        public ITwoWayBindingMinMaxItem OnFilter
        {
            get { return _OnFilter; }
        }

        public ITwoWayBindingMinMaxItem OffFilter
        {
            get { return _OffFilter; }
        }

        public ITwoWayBindingEnumItem<eIN_ExternalTestMode> ExternalTestMode
        {
            get { return _ExternalTestMode; }
        }

        public ITwoWayBindingEnumItem<eIN_TriggerMode> TriggerMode
        {
            get { return _TriggerMode; }
        }

        #endregion Definition of Public Property
        #region iInput Member

        public event Action<eIN_Voltage> Event_InputVoltageChanged;

        public event EventHandler_iInput_HasChanges Event_HasChanges;

        public event EventHandler_iInput_FilterValuesChanged Event_FilterValuesChanged;

        /// <summary>
        /// The verification copy is read only: like the setters of its values, the edit members
        /// of the input view throw.
        /// </summary>
        public void SetExternalTestModeChangeDependency(IsExternalTestModeChangeAllowedDependency dep)
        {
            throw new NotImplementedException();
        }

        public bool IsEventHasChangesHandlerRegistered(Delegate prospectiveHandler)
        {
            // Returns false when no handler is attached. Array.IndexOf compares with Equals, and
            // delegate equality compares target and method, so a new delegate for an already
            // attached method on the same target also counts as registered.
            return Event_HasChanges != null && Array.IndexOf(Event_HasChanges.GetInvocationList(), prospectiveHandler) >= 0;
        }

        public bool IsDisableAllowed()
        {
            throw new NotImplementedException();
        }

        public void Restore()
        {
            throw new NotImplementedException();
        }

        public eIN_Mode Mode
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public bool IsTriggerInput
        {
            get { throw new NotImplementedException(); }
        }

        public TwoWayBindingValue<eIN_Voltage> InputVoltageFromDataBase
        {
            // Each read returns a new wrapper holding the current enum value, so writing to its
            // Value leaves _InputVoltage unchanged.
            get { return new TwoWayBindingValue<eIN_Voltage> { Value = _InputVoltage.Value }; }
        }

        public bool InputVoltageIsEnable
        {
            get { throw new NotImplementedException(); }
        }

        public TwoWayBindingValue<string> TextUidHeader
        {
            get { throw new NotImplementedException(); }
        }

        public TwoWayBindingValue<string> TextExtension
        {
            get { throw new NotImplementedException(); }
        }

        public TwoWayBindingString TextName
        {
            get { throw new NotImplementedException(); }
        }

        public TwoWayBindingValue<string> OnFilterValueFromDataBase
        {
            // Converts the filter item's current value to text through ToString. Like the other
            // FromDataBase getters, each read gives a new, unlinked wrapper.
            get { return new TwoWayBindingValue<string> { Value = _OnFilter.Value.ToString() }; }
        }

        public TwoWayBindingValue<string> OffFilterValueFromDataBase
        {
            get { return new TwoWayBindingValue<string> { Value = _OffFilter.Value.ToString() }; }
        }

        public TwoWayBindingValue<bool> FilterVisibility
        {
            get { throw new NotImplementedException(); }
        }

        public TwoWayBindingValue<eIN_ExternalTestMode> ExternalTestModeFromDataBase
        {
            get { return new TwoWayBindingValue<eIN_ExternalTestMode> { Value = _ExternalTestMode.Value }; }
        }

        public TwoWayBindingValue<bool> ExternalTestModeVisibility
        {
            get { throw new NotImplementedException(); }
        }

        public TwoWayBindingValue<bool> ExternalTestModeIsEnable
        {
            get { throw new NotImplementedException(); }
        }

        public TwoWayBindingValue<eIN_TriggerMode> TriggerModeFromDataBase
        {
            get { return new TwoWayBindingValue<eIN_TriggerMode> { Value = _TriggerMode.Value }; }
        }

        public TwoWayBindingValue<bool> TriggerModeIsEnable
        {
            get { throw new NotImplementedException(); }
        }

        public TwoWayBindingValue<bool> TriggerModeVisibility
        {
            get { throw new NotImplementedException(); }
        }

        public bool DeleteActivePort
        {
            get { throw new NotImplementedException(); }
        }

        public TwoWayBindingValue<string> OnFilterPopupText
        {
            get { throw new NotImplementedException(); }
        }

        public TwoWayBindingValue<bool> ShowOnFilterToolTip
        {
            get { throw new NotImplementedException(); }
        }

        public TwoWayBindingValue<string> OffFilterPopupText
        {
            get { throw new NotImplementedException(); }
        }

        public TwoWayBindingValue<bool> ShowOffFilterToolTip
        {
            get { throw new NotImplementedException(); }
        }

        #endregion iInput Member

        #region iDataItem Member (the shared members come from VerificationDataItem)

        /// <summary>
        /// Set by the constructor from its prj argument.
        /// </summary>
        public IProjectCore Project { get; set; }

        /// <summary>
        /// Initialised to Table_Name when the object is created, before the constructor body runs.
        /// </summary>
        public string TableName { get; set; } = Table_Name;

        /// <summary>
        /// Filled from the RowIndex column.
        /// </summary>
        public int Index { get; set; }

        #endregion iDataItem Member

        #region iBindItem Member

        /// <summary>
        /// BindIndex and BindTableName come from the BIND_INDEX and BIND_TABLE_NAME columns of the
        /// row.
        /// </summary>
        public int BindIndex { get; set; }

        public string BindTableName { get; set; }

        #endregion iBindItem Member
    }
}
