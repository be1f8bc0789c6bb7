/*
 * One fast switch-off element: a name, four safety output switches, twelve inputs in A and B pairs
 * numbered 1 to 6, and a deactivation choice. It raises events for deletion, input mode changes
 * and pending changes, and UpdateReactionTime returns a float computed from an IInputs argument.
 */
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.WPF_Binding;
using System;
using System.Windows.Input;

namespace Cyvofen.Core.Interfaces
{
    public interface iFastSwitchOffElement : iDataItem, iBindItem
    {
        #region Events
       
        event EventHandler_iFastSwitchOffElement_DeleteButtonClicked Event_DeleteElement;
        event EventHandler_iFastSwitchOffElement_InputModeChanged Event_InputModeChanged;
        event EventHandler_iFastSwitchOffElement_HasChanges Event_HasChanges;

        #endregion
        #region Methoden

        bool IsEventHasChangesHandlerRegistered(Delegate prospectiveHandler);
        float UpdateReactionTime(IInputs inputs);
        /// <summary>
        /// The deactivation port dependency is passed by method, not by property.
        /// </summary>
        void SetPortDeleteAllowedDependency(IsDeactivationPortDeleteAllowedDependency dep);

        #endregion

        #region Attribute

        ICommand DeleteCommand { get; }
        string Id { get; }
        ITwoWayBindingItem<string> TextName { get; }
        /// <summary>
        /// Settable view position, separate from the table Index of iDataItem.
        /// </summary>
        int ViewPosition { get; set; }

        ITwoWayBindingItem<bool> SafetyOutput1 { get; }
        ITwoWayBindingItem<bool> SafetyOutput2 { get; }
        ITwoWayBindingItem<bool> SafetyOutput3 { get; }
        ITwoWayBindingItem<bool> SafetyOutput4 { get; }
        /// <summary>
        /// Array of input elements; the twelve named properties below give single inputs.
        /// </summary>
        iFastSwitchOffInputElement[] Inputs { get; }
        iFastSwitchOffInputElement Input1A { get; }
        iFastSwitchOffInputElement Input1B { get; }
        iFastSwitchOffInputElement Input2A { get; }
        iFastSwitchOffInputElement Input2B { get; }
        iFastSwitchOffInputElement Input3A { get; }
        iFastSwitchOffInputElement Input3B { get; }
        iFastSwitchOffInputElement Input4A { get; }
        iFastSwitchOffInputElement Input4B { get; }
        iFastSwitchOffInputElement Input5A { get; }
        iFastSwitchOffInputElement Input5B { get; }
        iFastSwitchOffInputElement Input6A { get; }
        iFastSwitchOffInputElement Input6B { get; }
        /// <summary>
        /// SelectedDeactivation is bindable, Deactivation a read-only value; eFS_Deactivation names
        /// inputs In1 to In6, the same numbers as the input pairs here.
        /// </summary>
        TwoWayBindingValue<eFS_Deactivation> SelectedDeactivation { get; }
        eFS_Deactivation Deactivation { get; }

        #endregion
    }
}
