/*
 * Reads one row of the safety-output delay table into four range-checked integer items, plus the
 * row's index and its bind link. The constructor takes each output's cell from an SQLite reader,
 * wraps it in a VerificationMinMax and gives it the range 0 to 60000. The four items can then be
 * reached by property or by number through the indexer. VerificationMinMax keeps its value fixed
 * and works out validity and error text on every read, so a later change to Min or Max changes the
 * result. Members with no data behind them here throw NotImplementedException.
 */
using System;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using System.Data.SQLite;
using Cyvofen.Core.WPF_Binding;
using System.Collections.ObjectModel;

namespace Cyvofen.CyraBex.Data
{
    /// <summary>
    /// Extended DataBaseItem
    /// </summary>
    public class VerificationSafetyOutputDelay : VerificationDataItem, IOutputOffDelayInternalError, iDataItem, iBindItem
    {
        #region Table and ColumnNames
        /// <summary>
        /// TableName
        /// </summary>
        public static readonly string Table_Name = "DeviceInitDataSafetyOutputDelay";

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
        /// These four column names must match the table's columns exactly, because the constructor
        /// looks up each cell by name.
        /// </summary>
        public static readonly string Col_Name_SAFETY_OUTPUT1 = "SAFETY_OUTPUT1";

        public static readonly string Col_Name_SAFETY_OUTPUT2 = "SAFETY_OUTPUT2";

        public static readonly string Col_Name_SAFETY_OUTPUT3 = "SAFETY_OUTPUT3";

        public static readonly string Col_Name_SAFETY_OUTPUT4 = "SAFETY_OUTPUT4";

        #endregion Table and ColumnNames
        #region Attributes
        /// <summary>
        /// SafetyOutput1
        /// </summary>
        private ITwoWayBindingMinMaxItem _SafetyOutput1 = null;

        /// <summary>
        /// SafetyOutput2
        /// </summary>
        private ITwoWayBindingMinMaxItem _SafetyOutput2 = null;

        /// <summary>
        /// SafetyOutput3
        /// </summary>
        private ITwoWayBindingMinMaxItem _SafetyOutput3 = null;

        /// <summary>
        /// SafetyOutput4
        /// </summary>
        private ITwoWayBindingMinMaxItem _SafetyOutput4 = null;

        #endregion Attributes

        /// <summary>
        /// Creates a new instance of <see cref="VerificationSafetyOutputDelay"/>
        /// </summary>
        /// <param name="reader">database access object</param>
        public VerificationSafetyOutputDelay(SQLiteDataReader reader)
        {
            // Each cell is read by column name and converted with Convert.ToInt32. A NULL cell
            // comes back as DBNull, which that conversion rejects with an exception, so
            // construction fails on it.
            this._SafetyOutput1 = new VerificationMinMax(Convert.ToInt32(reader[
                VerificationSafetyOutputDelay.Col_Name_SAFETY_OUTPUT1]));
            // The bounds are set after the value because VerificationMinMax only takes the value
            // in its constructor. Until these two lines run, Min and Max are both 0.
            this._SafetyOutput1.Min = 0;
            this._SafetyOutput1.Max = 60000;
            this._SafetyOutput2 = new VerificationMinMax(Convert.ToInt32(reader[
                VerificationSafetyOutputDelay.Col_Name_SAFETY_OUTPUT2]));
            this._SafetyOutput2.Min = 0;
            this._SafetyOutput2.Max = 60000;
            this._SafetyOutput3 = new VerificationMinMax(Convert.ToInt32(reader[
                VerificationSafetyOutputDelay.Col_Name_SAFETY_OUTPUT3]));
            this._SafetyOutput3.Min = 0;
            this._SafetyOutput3.Max = 60000;
            this._SafetyOutput4 = new VerificationMinMax(Convert.ToInt32(reader[
                VerificationSafetyOutputDelay.Col_Name_SAFETY_OUTPUT4]));
            this._SafetyOutput4.Min = 0;
            this._SafetyOutput4.Max = 60000;
            // Index, BindTableName and BindIndex are read last. If any output cell above throws
            // first, the row-linking values are never set.
            Index = Convert.ToInt32(reader[Col_Name_Index]);
            BindTableName = Convert.ToString(reader[Col_Name_BindTableName]);
            BindIndex = Convert.ToInt32(reader[Col_Name_BindIndex]);
        }

        #region IOutputOffDelayInternalError Members

        public ITwoWayBindingMinMaxItem SafetyOutput1
        {
            get
            {
                return this._SafetyOutput1;
            }
        }

        public ITwoWayBindingMinMaxItem SafetyOutput2
        {
            get
            {
                return this._SafetyOutput2;
            }
        }

        public ITwoWayBindingMinMaxItem SafetyOutput3
        {
            get
            {
                return this._SafetyOutput3;
            }
        }

        public ITwoWayBindingMinMaxItem SafetyOutput4
        {
            get
            {
                return this._SafetyOutput4;
            }
        }

        /// <summary>
        /// Occurs when [Event_ has changes].
        /// </summary>
        public event EventHandler_OutputOffDelayInternalError_HasChanges Event_HasChanges;

        /// <summary>
        /// Outputs 1 to 4 by number; any other number gives null.
        /// </summary>
        public ITwoWayBindingMinMaxItem this[int input]
        {
            // The number is 1-based. For example, this[2] returns SafetyOutput2, while this[0] or
            // this[5] returns null, so callers must check for null.
            get
            {
                switch (input)
                {
                    case 1: return this._SafetyOutput1;
                    case 2: return this._SafetyOutput2;
                    case 3: return this._SafetyOutput3;
                    case 4: return this._SafetyOutput4;
                    default: return null;
                }
            }
        }

        /// <summary>
        /// The delay table of the verification project holds no ID column.
        /// </summary>
        public string Id
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Reading this property throws, so callers that check edit permission cannot use it on
        /// this type.
        /// </summary>
        public TwoWayBindingValue<bool> IsEditAllowed
        {
            get { throw new NotImplementedException(); }
        }
        #endregion IOutputOffDelayInternalError Members

        #region iDataItem Member (the shared members come from VerificationDataItem)

        /// <summary>
        /// Project is never set here. It stays null until a caller assigns it.
        /// </summary>
        public IProjectCore Project { get; set; }

        public string TableName { get; set; } = Table_Name;

        public int Index { get; set; }

        #endregion iDataItem Member

        #region iBindItem Member

        public int BindIndex { get; set; }

        public string BindTableName { get; set; }

        #endregion iBindItem Member
    }

    /// <summary>
    /// Holds one integer read from the database together with an allowed range. Nothing here
    /// changes the value after construction.
    /// </summary>
    class VerificationMinMax : ITwoWayBindingMinMaxItem
    {
        /// <summary>
        /// The bounds start at 0, so a new instance has the range 0 to 0 until Min and Max are
        /// assigned.
        /// </summary>
        private int _Max;
        private int _Min;
        private int _Value;

        public VerificationMinMax(int value)
        {
            _Value = value;
        }

        #region ITwoWayBindingMinMaxItem Members

        public bool IsValueValid
        {
            get
            {
                // Both bounds are inclusive. With Min 0 and Max 60000, the values 0 and 60000 are
                // valid, and 60001 or -1 is not.
                return ((_Value >= _Min) && (_Value <= _Max));
            }
        }

        public int Max
        {
            get { return _Max; }
            // The setter does no checks, so Max may be set below Min. In that case no value passes
            // IsValueValid.
            set 
            {
                _Max = value; 
            }
        }

        public int Min
        {
            get { return _Min; }
            set 
            { 
                _Min = value; 
            }
        }

        public int Value
        {
            get
            {
               // There is no setter, so the value can only come from the constructor.
               return _Value;
            }
        }

        /// <summary>
        /// Empty while the value lies in the range, else which bound it breaks.
        /// </summary>
        public string Error
        {
            get
            {
                // The upper bound is tested first. For example, with the value 70000 and the range
                // 0 to 60000, this returns "Value > Max". If Min is above Max and the value lies
                // above Max, the text names Max even though it also breaks Min.
                if (_Value > _Max) return "Value > Max";
                if (_Value < _Min) return "Value < Min";
                return string.Empty;
            }
        }

        /// <summary>
        /// The value is fixed at construction, so the text can only be read.
        /// </summary>
        public string TextValue
        {
            get { return _Value.ToString(); }
            set { throw new NotImplementedException(); }
        }

        public string this[string propertyName]
        {
            // Only the "TextValue" property is validated: it returns the Error text, which is
            // empty while the value is in range. Any other property name gives null, which means
            // no error for that property.
            get { return propertyName == "TextValue" ? Error : null; }
        }

        #endregion
    }
}
