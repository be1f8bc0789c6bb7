/*
 * Editable settings of one encoder counter for WPF views. Mode, movement type, counting direction,
 * resolution and the two speeds each appear twice: a FromDataBase value and a view-facing item or
 * selection. Changes are reported through Event_ModeChanged and Event_HasChanges, and
 * IsEventHasChangesHandlerRegistered takes a delegate to test against those handlers.
 */
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.WPF_Binding;
using System;
namespace Cyvofen.Core.Interfaces
{
    public interface iEncoderCounter : iDataItem, iBindItem
    {
        /// <summary>
        /// Write-only property, so the dependency cannot be read back through this interface.
        /// </summary>
        IsModeChangeAllowedDependency SetModeChangeDependency { set; }
        bool DeleteActivePort { get; }
        string Id { get; }
        bool IsAvailable { get; }
        bool IsEventHasChangesHandlerRegistered(Delegate prospectiveHandler);
        /// <summary>
        /// Gives the resolution the default of its base device init value and stores it, as an edit
        /// is stored; the stored mode is selected again.
        /// </summary>
        void Restore();

        TwoWayBindingValue<string> TextUidHeader {get;}
        TwoWayBindingValue<string> TextUidHeaderExtension { get; }
        TwoWayBindingString TextName { get; }

        TwoWayBindingValue<eEC_Mode> ModeFromDataBase {get;}
        /// <summary>
        /// A plain value, beside the bindable ModeFromDataBase and SelectedMode.
        /// </summary>
        eEC_Mode CurrentMode { get; }

        /// <summary>
        /// The selection is a WPF ComboBoxItem taken from AllModes, so this interface holds
        /// controls directly.
        /// </summary>
        TwoWayBindingValue<System.Windows.Controls.ComboBoxItem> SelectedMode { get; }
        System.Collections.ObjectModel.ObservableCollection<System.Windows.Controls.ComboBoxItem> AllModes { get; }

        TwoWayBindingValue<eEC_MovementType> MovementTypeFromDataBase { get; }
        ITwoWayBindingEnumItem<eEC_MovementType> MovementType { get; }

        /// <summary>
        /// One settable flag for each of the three eEC_Mode values other than NotActive.
        /// </summary>
        bool CounterModeAvailable { get; set; }
        bool Encoder_A_B_ModeAvailable { get; set; }
        bool Encoder_A_B_0_ModeAvailable { get; set; }

        /// <summary>
        /// Four visibility flags, one for each pairing of counter or encoder with linear or rotary.
        /// </summary>
        TwoWayBindingValue<bool> ConfigCounterLinearVisibility { get; }
        TwoWayBindingValue<bool> ConfigCounterRotaryVisibility { get; }
        TwoWayBindingValue<bool> ConfigEncoderLinearVisibility { get; }
        TwoWayBindingValue<bool> ConfigEncoderRotaryVisibility { get; }

        TwoWayBindingValue<eEC_CountingDirection> CountingDirectionFromDataBase { get; }
        ITwoWayBindingEnumItem<eEC_CountingDirection> CountingDirection { get; }

        /// <summary>
        /// Stored values are strings, while the view side uses min-max items.
        /// </summary>
        TwoWayBindingValue<string> ResolutionFromDataBase { get; }
        ITwoWayBindingMinMaxItem Resolution { get; }
        TwoWayBindingValue<string> StandstillSpeedFromDataBase { get; }
        ITwoWayBindingMinMaxItem StandstillSpeed { get; }
        TwoWayBindingValue<string> MaximumSpeedFromDataBase { get; }
        ITwoWayBindingMinMaxItem MaximumSpeed { get; }

        event EventHandler_iEncoderCounter_ModeChanged Event_ModeChanged;
        event EventHandler_iEncoderCounter_HasChanges Event_HasChanges;
    }
}
