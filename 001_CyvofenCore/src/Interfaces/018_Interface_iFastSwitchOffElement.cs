/*
 * Holds the database column names for fast switch-off elements and an empty base class for their
 * input elements. The names cover an id, a text name, a view position, four safety outputs, six
 * inputs each split into an a and a b column, and a deactivation column. The stub's getters all
 * throw NotImplementedException, so a subclass must override those it exposes. The non-virtual
 * getters cannot be overridden at all.
 */
using System;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.WPF_Binding;

namespace Cyvofen.Core.Interfaces
{
    /// <summary>
    /// These names are public static string fields, not constants, so they are read at each use and
    /// any assignment changes them for every later reader.
    /// </summary>
    public class iFastSwitchOffElement_statics
    {

        public static string ColumnName_Id = "ID";
        public static string ColumnName_TextName = "TEXT_NAME";
        public static string ColumnName_ViewPosition = "VIEW_POSITION";

        public static string ColumnName_SafetyOuput1 = "SAFETY_OUTPUT1";
        public static string ColumnName_SafetyOuput2 = "SAFETY_OUTPUT2";
        public static string ColumnName_SafetyOuput3 = "SAFETY_OUTPUT3";
        public static string ColumnName_SafetyOuput4 = "SAFETY_OUTPUT4";

        /// <summary>
        /// There are twelve input columns: inputs 1 to 6, each with an a and a b column.
        /// </summary>
        public static string ColumnName_Input1a = "INPUT1A";
        public static string ColumnName_Input1b = "INPUT1B";
        public static string ColumnName_Input2a = "INPUT2A";
        public static string ColumnName_Input2b = "INPUT2B";
        public static string ColumnName_Input3a = "INPUT3A";
        public static string ColumnName_Input3b = "INPUT3B";
        public static string ColumnName_Input4a = "INPUT4A";
        public static string ColumnName_Input4b = "INPUT4B";
        public static string ColumnName_Input5a = "INPUT5A";
        public static string ColumnName_Input5b = "INPUT5B";
        public static string ColumnName_Input6a = "INPUT6A";
        public static string ColumnName_Input6b = "INPUT6B";

        public static string ColumnName_Deactivation = "DEACTIVATION";
    }


    public class FastSwitchOffInputElementStubTemplateEmpty : iFastSwitchOffInputElement
    {

        #region iFastSwitchOffInputElement Members

        public virtual TwoWayBindingValue<bool> InputAvailable
        {
            get { throw new NotImplementedException(); }
        }

        public virtual TwoWayBindingValue<bool> InputHigh
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Like the other FromDataBase and Lable members here, this is not virtual, so a subclass
        /// can only hide it with new. Calls through the interface or through this type still throw.
        /// </summary>
        public TwoWayBindingValue<bool> InputHighFromDataBase
        {
            get { throw new NotImplementedException(); }
        }

        public string InputHighLable
        {
            get { throw new NotImplementedException(); }
        }

        public virtual TwoWayBindingValue<bool> InputLow
        {
            get { throw new NotImplementedException(); }
        }

        public TwoWayBindingValue<bool> InputLowFromDataBase
        {
            get { throw new NotImplementedException(); }
        }

        public string InputLowLable
        {
            get { throw new NotImplementedException(); }
        }

        public virtual TwoWayBindingValue<bool> InputNotUsed
        {
            get { throw new NotImplementedException(); }
        }

        public TwoWayBindingValue<bool> InputNotUsedFromDataBase
        {
            get { throw new NotImplementedException(); }
        }

        public string InputNotUsedLable
        {
            get { throw new NotImplementedException(); }
        }

        public virtual eFS_InputUsage Mode
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// This is a virtual field-like event, so subscribing and unsubscribing work without
        /// throwing even though every property getter throws.
        /// </summary>
        public virtual event EventHandler_iFastSwitchOffInputElement_ModeChanged Event_ModeChanged;

        public virtual TwoWayBindingValue<string> TextHeader
        {
            get { throw new NotImplementedException(); }
        }

        #endregion
    }
}
