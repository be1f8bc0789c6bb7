/*
 * Reads one row of fast switch-off element data from a SQLite reader and exposes it, read-only,
 * through the iFastSwitchOffElement interface. The constructor takes every value at once: the four
 * safety output columns become VerifyItem<bool> wrappers, the twelve input columns become
 * VerifyInputElement objects that hold an input usage mode, and the deactivation column goes into
 * a VerifyEnumItem. After that the getters hand back those stored objects, and nothing in the
 * class replaces them. Every other property and method the interfaces require throws
 * NotSupportedException, so only the safety outputs, the inputs and Deactivation can be read.
 */
using System;
using System.Data.SQLite;
using System.Windows.Input;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.WPF_Binding;

namespace Cyvofen.CyraBex.Data
{
    /// <summary>
    /// An instance only holds values from a database row, so code that uses it as a full element,
    /// for example by reading Id, Inputs or DeleteCommand, gets a NotSupportedException.
    /// </summary>
    public class VerificationFastSwitchOff : iFastSwitchOffElement
    {
        /// <summary>
        /// These names must match the SQLite column names exactly, because the constructor looks
        /// each value up by name on the reader.
        /// </summary>
        public static readonly string Table_Name = "DeviceInitDataFastSwitchOffElement";
        public static readonly string Col_Name_Index = "RowIndex";
        public static readonly string Col_Name_BindTableName = "BIND_TABLE_NAME";
        public static readonly string Col_Name_BindIndex = "BIND_INDEX";
        public static readonly string Col_Name_DEACTIVATION = "DEACTIVATION";
        public static readonly string Col_Name_SAFETY_OUTPUT1 = "SAFETY_OUTPUT1";
        public static readonly string Col_Name_SAFETY_OUTPUT2 = "SAFETY_OUTPUT2";
        public static readonly string Col_Name_SAFETY_OUTPUT3 = "SAFETY_OUTPUT3";
        public static readonly string Col_Name_SAFETY_OUTPUT4 = "SAFETY_OUTPUT4";

        public static readonly string Col_Name_INPUT1A = "INPUT1A";
        public static readonly string Col_Name_INPUT1B = "INPUT1B";
        public static readonly string Col_Name_INPUT2A = "INPUT2A";
        public static readonly string Col_Name_INPUT2B = "INPUT2B";
        public static readonly string Col_Name_INPUT3A = "INPUT3A";
        public static readonly string Col_Name_INPUT3B = "INPUT3B";
        public static readonly string Col_Name_INPUT4A = "INPUT4A";
        public static readonly string Col_Name_INPUT4B = "INPUT4B";
        public static readonly string Col_Name_INPUT5A = "INPUT5A";
        public static readonly string Col_Name_INPUT5B = "INPUT5B";
        public static readonly string Col_Name_INPUT6A = "INPUT6A";
        public static readonly string Col_Name_INPUT6B = "INPUT6B";

        #region Constructor
        /// <summary>
        /// The reader must already be on a row after a successful Read, since each indexer call
        /// reads the current row. Construction either sets every output, input and deactivation
        /// field or throws, so a finished instance never has one of them null.
        /// </summary>
        public VerificationFastSwitchOff(SQLiteDataReader reader)
        {
            // Outputs are stored as integers, and Convert.ToInt32 followed by Convert.ToBoolean
            // maps 0 to false and any other number to true, so 1 and 2 both give true. A NULL
            // column arrives as DBNull, and Convert.ToInt32 throws InvalidCastException on it,
            // which aborts construction.
            _SafetyOutput1 = new VerifyItem<bool>(Convert.ToBoolean(Convert.ToInt32(reader[Col_Name_SAFETY_OUTPUT1])));
            _SafetyOutput2 = new VerifyItem<bool>(Convert.ToBoolean(Convert.ToInt32(reader[Col_Name_SAFETY_OUTPUT2])));
            _SafetyOutput3 = new VerifyItem<bool>(Convert.ToBoolean(Convert.ToInt32(reader[Col_Name_SAFETY_OUTPUT3])));
            _SafetyOutput4 = new VerifyItem<bool>(Convert.ToBoolean(Convert.ToInt32(reader[Col_Name_SAFETY_OUTPUT4])));

            // Each input column holds an integer usage code that VerifyInputElement parses into
            // eFS_InputUsage. The A and B columns of the same number are read separately and can
            // hold different modes.
            _Input1A = new VerifyInputElement(Convert.ToInt32(reader[Col_Name_INPUT1A]));
            _Input1B = new VerifyInputElement(Convert.ToInt32(reader[Col_Name_INPUT1B]));

            _Input2A = new VerifyInputElement(Convert.ToInt32(reader[Col_Name_INPUT2A]));
            _Input2B = new VerifyInputElement(Convert.ToInt32(reader[Col_Name_INPUT2B]));

            _Input3A = new VerifyInputElement(Convert.ToInt32(reader[Col_Name_INPUT3A]));
            _Input3B = new VerifyInputElement(Convert.ToInt32(reader[Col_Name_INPUT3B]));

            _Input4A = new VerifyInputElement(Convert.ToInt32(reader[Col_Name_INPUT4A]));
            _Input4B = new VerifyInputElement(Convert.ToInt32(reader[Col_Name_INPUT4B]));

            _Input5A = new VerifyInputElement(Convert.ToInt32(reader[Col_Name_INPUT5A]));
            _Input5B = new VerifyInputElement(Convert.ToInt32(reader[Col_Name_INPUT5B]));

            _Input6A = new VerifyInputElement(Convert.ToInt32(reader[Col_Name_INPUT6A]));
            _Input6B = new VerifyInputElement(Convert.ToInt32(reader[Col_Name_INPUT6B]));
            // Unlike the other columns, the deactivation value is passed on as the raw reader
            // object, with no integer or boolean conversion here.
            _Deactivation = new VerifyEnumItem<eFS_Deactivation>(reader[Col_Name_DEACTIVATION]);
        }
        #endregion
        #region --> iFastSwitchOffElement


        #region SafetyOutputs
        /// <summary>
        /// Set only in the constructor, and the property returns this same VerifyItem each time.
        /// Because VerifyItem's Value setter throws, a two-way binding can read the output state
        /// but not write it.
        /// </summary>
        private ITwoWayBindingItem<bool> _SafetyOutput1;
        public ITwoWayBindingItem<bool> SafetyOutput1
        {
            get
            {
                return _SafetyOutput1;
            }
        }
        private ITwoWayBindingItem<bool> _SafetyOutput2;
        public ITwoWayBindingItem<bool> SafetyOutput2
        {
            get
            {
                return _SafetyOutput2;
            }
        }
        private ITwoWayBindingItem<bool> _SafetyOutput3;
        public ITwoWayBindingItem<bool> SafetyOutput3
        {
            get
            {
                return _SafetyOutput3;
            }
        }
        private ITwoWayBindingItem<bool> _SafetyOutput4;
        public ITwoWayBindingItem<bool> SafetyOutput4
        {
            get
            {
                return _SafetyOutput4;
            }
        }
        #endregion

        #region Inputs

        /// <summary>
        /// Each input field is assigned only in the constructor and returned as is, so its Mode
        /// stays fixed for the life of this object.
        /// </summary>
        private iFastSwitchOffInputElement _Input1A;
        public iFastSwitchOffInputElement Input1A
        {
            get
            {
                return _Input1A;
            }
        }

        private iFastSwitchOffInputElement _Input1B;
        public iFastSwitchOffInputElement Input1B
        {
            get
            {
                return _Input1B;
            }
        }

        private iFastSwitchOffInputElement _Input2A;
        public iFastSwitchOffInputElement Input2A
        {
            get
            {
                return _Input2A;
            }
        }


        private iFastSwitchOffInputElement _Input2B;
        public iFastSwitchOffInputElement Input2B
        {
            get
            {
                return _Input2B;
            }
        }

        private iFastSwitchOffInputElement _Input3A;
        public iFastSwitchOffInputElement Input3A
        {
            get
            {
                return _Input3A;
            }
        }

        private iFastSwitchOffInputElement _Input3B;
        public iFastSwitchOffInputElement Input3B
        {
            get
            {
                return _Input3B;
            }
        }

        private iFastSwitchOffInputElement _Input4A;
        public iFastSwitchOffInputElement Input4A
        {
            get
            {
                return _Input4A;
            }
        }

        private iFastSwitchOffInputElement _Input4B;
        public iFastSwitchOffInputElement Input4B
        {
            get
            {
                return _Input4B;
            }
        }

        private iFastSwitchOffInputElement _Input5A;
        public iFastSwitchOffInputElement Input5A
        {
            get
            {
                return _Input5A;
            }
        }

        private iFastSwitchOffInputElement _Input5B;
        public iFastSwitchOffInputElement Input5B
        {
            get
            {
                return _Input5B;
            }
        }

        private iFastSwitchOffInputElement _Input6A;
        public iFastSwitchOffInputElement Input6A
        {
            get
            {
                return _Input6A;
            }
        }

        private iFastSwitchOffInputElement _Input6B;
        public iFastSwitchOffInputElement Input6B
        {
            get
            {
                return _Input6B;
            }
        }

        #endregion Inputs

        #region Deactivation

        /// <summary>
        /// The field keeps the wrapper while the property unwraps it on every read, so callers get
        /// a plain eFS_Deactivation and never the binding item.
        /// </summary>
        private ITwoWayBindingEnumItem<eFS_Deactivation> _Deactivation;
        public eFS_Deactivation Deactivation
        {
            get
            {
                return _Deactivation.Value;
            }
        }
        #endregion Deactivation

        #region Event_DeleteButtonClicked
        public event EventHandler_iFastSwitchOffElement_DeleteButtonClicked Event_DeleteElement;
        #endregion Event_DeleteButtonClicked

        #region Event_InputModeChanged
        public event EventHandler_iFastSwitchOffElement_InputModeChanged Event_InputModeChanged;
        #endregion Event_InputModeChanged

        public event EventHandler_iFastSwitchOffElement_HasChanges Event_HasChanges;

        public bool IsEventHasChangesHandlerRegistered(Delegate prospectiveHandler)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// No reaction time is computed for this type, and a call throws before the inputs argument
        /// is looked at, even when it is null.
        /// </summary>
        public float UpdateReactionTime(IInputs inputs)
        {
            throw new NotSupportedException();
        }
        #endregion <-- iFastSwitchOffElement

        #region iDataItems

        /// <summary>
        /// All iDataItems members below throw NotSupportedException on get, set or call. This
        /// object therefore has no identity, view position, table or project, and it cannot take
        /// part in the Pre/Post update helper sequence.
        /// </summary>
        public string Id
        {
            get { throw new NotSupportedException(); }
        }

        public ITwoWayBindingItem<string> TextName
        {
            get { throw new NotSupportedException(); }
        }

        public int ViewPosition
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public IUpdateResult UpdateHelperPre_All()
        {
            throw new NotSupportedException();
        }

        public IUpdateResult UpdateHelperPre_This()
        {
            throw new NotSupportedException();
        }

        public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
        {
            throw new NotSupportedException();
        }

        public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
        {
            throw new NotSupportedException();
        }

        public void GetHelper()
        {
            throw new NotSupportedException();
        }

        public Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore Project
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public bool AutoUpdate
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items
        {
            get { throw new NotSupportedException(); }
        }

        public string TableName
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public int Index
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public bool ToDelete
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Equals throws instead of comparing, so any comparison of data items that reaches this
        /// object throws.
        /// </summary>
        public bool Equals(iDataItem Item)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// A value-changed source with this method subscribed will have the exception raised inside
        /// its own notification call.
        /// </summary>
        public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
        {
            throw new NotSupportedException();
        }

        public void SetPortDeleteAllowedDependency(IsDeactivationPortDeleteAllowedDependency dep)
        {
            throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        /// The table has BIND_TABLE_NAME and BIND_INDEX columns, but these two properties do not
        /// read them and throw on both get and set.
        /// </summary>
        public int BindIndex
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public string BindTableName
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The inputs can be reached only through the twelve named properties Input1A to Input6B,
        /// because this array form throws.
        /// </summary>
        public iFastSwitchOffInputElement[] Inputs
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// The deactivation choice has to be read through the Deactivation property, because this
        /// bindable selection throws.
        /// </summary>
        public TwoWayBindingValue<eFS_Deactivation> SelectedDeactivation
        {
            get { throw new NotSupportedException(); }
        }

        public ICommand DeleteCommand
        {
            get { throw new NotSupportedException(); }
        }
    }
}
