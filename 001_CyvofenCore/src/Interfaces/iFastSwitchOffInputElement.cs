/*
 * One input of a fast switch-off element, shown as three bindable options, high, low and not used,
 * each with a label and a FromDataBase twin, plus an availability flag. Mode returns an
 * eFS_InputUsage, whose values cover the same choices and not available, and Event_ModeChanged
 * announces mode changes.
 */
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.WPF_Binding;
using System;
using System.Security.Policy;
using System.Windows.Controls;

namespace Cyvofen.Core.Interfaces
{
    public interface iFastSwitchOffInputElement
    {
        #region Events

        event EventHandler_iFastSwitchOffInputElement_ModeChanged Event_ModeChanged;

        #endregion
        #region Attribute

        eFS_InputUsage Mode { get; }
        TwoWayBindingValue<string> TextHeader { get; }
        TwoWayBindingValue<bool> InputAvailable { get; }
        string InputHighLable { get; }
        TwoWayBindingValue<bool> InputHigh { get; }
        string InputLowLable { get; }
        TwoWayBindingValue<bool> InputLow { get; }
        string InputNotUsedLable { get; }
        TwoWayBindingValue<bool> InputNotUsed { get; }

        TwoWayBindingValue<bool> InputHighFromDataBase { get; }
        TwoWayBindingValue<bool> InputNotUsedFromDataBase { get; }
        TwoWayBindingValue<bool> InputLowFromDataBase { get; }

        #endregion
    }
}
