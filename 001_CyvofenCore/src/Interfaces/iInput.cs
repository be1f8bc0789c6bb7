/*
 * Editable settings of one device input for WPF views: voltage, on and off filters, external test
 * mode and trigger mode. Each setting pairs a FromDataBase value with a view-facing item, and most
 * add visibility or enable flags. Events report voltage changes, filter value changes and pending
 * changes, and IsEventHasChangesHandlerRegistered takes a delegate to test against those handlers.
 */
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.WPF_Binding;
using System;

namespace Cyvofen.Core.Interfaces
{
    public interface iInput : iDataItem, iBindItem
    {
        /// <summary>
        /// The dependency is passed by method here, unlike the write-only property of
        /// iEncoderCounter.
        /// </summary>
        void SetExternalTestModeChangeDependency(IsExternalTestModeChangeAllowedDependency dep);
        string Id { get; }
        event Action<eIN_Voltage> Event_InputVoltageChanged;
        event EventHandler_iInput_HasChanges Event_HasChanges;
        event EventHandler_iInput_FilterValuesChanged Event_FilterValuesChanged;
        bool IsEventHasChangesHandlerRegistered(Delegate prospectiveHandler);
        bool IsDisableAllowed();
        /// <summary>
        /// Gives every setting the default of its base device init value and stores it, as an edit
        /// is stored.
        /// </summary>
        void Restore();
        /// <summary>
        /// Settable directly, unlike the read-only CurrentMode of iEncoderCounter.
        /// </summary>
        eIN_Mode Mode { get; set; }
        bool IsTriggerInput { get; }

        ITwoWayBindingEnumItem<eIN_Voltage> InputVoltage { get; }
        TwoWayBindingValue<eIN_Voltage> InputVoltageFromDataBase { get; }
        bool InputVoltageIsEnable { get; }
        TwoWayBindingValue<string> TextUidHeader { get; }
        TwoWayBindingValue<string> TextExtension { get; }
        TwoWayBindingString TextName { get; }
        /// <summary>
        /// Filter values are stored as strings; the view items are min-max items.
        /// </summary>
        TwoWayBindingValue<string> OnFilterValueFromDataBase { get; }
        ITwoWayBindingMinMaxItem OnFilter { get; }
        TwoWayBindingValue<string> OffFilterValueFromDataBase { get; }
        ITwoWayBindingMinMaxItem OffFilter { get; }
        TwoWayBindingValue<bool> FilterVisibility { get; }

        TwoWayBindingValue<eIN_ExternalTestMode> ExternalTestModeFromDataBase { get; }
        ITwoWayBindingEnumItem<eIN_ExternalTestMode> ExternalTestMode { get; }
        TwoWayBindingValue<bool> ExternalTestModeVisibility { get; }
        TwoWayBindingValue<bool> ExternalTestModeIsEnable { get; }

        TwoWayBindingValue<eIN_TriggerMode> TriggerModeFromDataBase { get; }
        ITwoWayBindingEnumItem<eIN_TriggerMode> TriggerMode { get; }
        TwoWayBindingValue<bool> TriggerModeIsEnable { get; }
        TwoWayBindingValue<bool> TriggerModeVisibility { get; }

        bool DeleteActivePort { get; }
        /// <summary>
        /// A popup text and a show flag for each filter, for tooltips.
        /// </summary>
        TwoWayBindingValue<string> OnFilterPopupText { get; }
        TwoWayBindingValue<bool> ShowOnFilterToolTip { get; }
        TwoWayBindingValue<string> OffFilterPopupText { get; }
        TwoWayBindingValue<bool> ShowOffFilterToolTip { get; }
    }
}
