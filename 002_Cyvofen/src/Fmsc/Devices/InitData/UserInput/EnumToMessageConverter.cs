/*
 * Turns device-configuration enum values into localized display text for WPF bindings, looking
 * each one up through Messages.Global.Get with a fixed message key per enum member. Convert tests
 * the incoming value against each enum type in turn, and the first matching member returns its
 * text. The voltage, external-test, trigger, movement and counting-direction branches also require
 * the binding target to be string, while the deactivation, master-output and mode branches accept
 * any target type. Anything unmatched ends as null, and ConvertBack hands the value straight back
 * without mapping text to an enum.
 */
using System;
using System.Windows.Data;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Message;

namespace Cyvofen.Fmsc.Devices.InitData.UserInput
{
    /// <summary>
    /// Each branch is independent, so adding an enum means adding one more type test and key
    /// mapping before the final null return.
    /// </summary>
    public class EnumToMessageConverter : IValueConverter
    {
        /// <summary>
        /// A value that passes a type test but has no listed member leaves that branch and is
        /// tested against the remaining types, none of which can match, so it ends at the null
        /// return.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A pattern check with "is" is false for a null value, so null skips every branch and
            // yields null.
            if (value is eIN_Voltage && targetType == typeof(string))
            {
                // Only the 24V and 5V members have keys; any other voltage member falls through to
                // null.
                if ((eIN_Voltage)value == eIN_Voltage.Digital_24V)
                    return Messages.Global.Get("Cyvofen_Id_InputConfig_InputVoltage_24V");
                else if ((eIN_Voltage)value == eIN_Voltage.Digital_5V)
                    return Messages.Global.Get("Cyvofen_Id_InputConfig_InputVoltage_5V");
            }

            if (value is eIN_ExternalTestMode && targetType == typeof(string))
            {
                // The message key follows the member, for example TestWithOutput3 looks up the key
                // ending in TestWithOutput3.
                switch((eIN_ExternalTestMode)value)
                {
                    case eIN_ExternalTestMode.ExternalTestNotActive:
                        return Messages.Global.Get("Cyvofen_Id_InputConfig_ExternalTestNotActive");
                    case eIN_ExternalTestMode.TestWithOutput1:
                        return Messages.Global.Get("Cyvofen_Id_InputConfig_TestWithOutput1");
                    case eIN_ExternalTestMode.TestWithOutput2:
                        return Messages.Global.Get("Cyvofen_Id_InputConfig_TestWithOutput2");
                    case eIN_ExternalTestMode.TestWithOutput3:
                        return Messages.Global.Get("Cyvofen_Id_InputConfig_TestWithOutput3");
                    case eIN_ExternalTestMode.TestWithOutput4:
                        return Messages.Global.Get("Cyvofen_Id_InputConfig_TestWithOutput4");
                    case eIN_ExternalTestMode.TestWithOutput5:
                        return Messages.Global.Get("Cyvofen_Id_InputConfig_TestWithOutput5");
                }
            }
            
            if(value is eIN_TriggerMode && targetType == typeof(string))
            {
                // Only the three listed trigger members are mapped; others fall through.
                switch((eIN_TriggerMode)value)
                {
                    case eIN_TriggerMode.NotActive:
                       return Messages.Global.Get("Cyvofen_Id_InputConfig_TriggerModeNotActive");
                    case eIN_TriggerMode.RisingEdge:
                        return Messages.Global.Get("Cyvofen_Id_InputConfig_TriggerModeRisingEdge");
                    case eIN_TriggerMode.FallingEdge:
                        return Messages.Global.Get("Cyvofen_Id_InputConfig_TriggerModeFallingEdge");
                }
            }

            // Linear and Rotary are the only movement members mapped here.
            if(value is eEC_MovementType && targetType == typeof(string))
            {
                switch ((eEC_MovementType)value)
                {
                    case eEC_MovementType.Linear:
                        return Messages.Global.Get("Cyvofen_Id_EncoderCounter_LinearMovement");
                    case eEC_MovementType.Rotary:
                        return Messages.Global.Get("Cyvofen_Id_EncoderCounter_RotaryMovement");
                }
            }

            if (value is eEC_CountingDirection && targetType == typeof(string))
            {
                switch ((eEC_CountingDirection)value)
                {
                    case eEC_CountingDirection.Normal:
                        return Messages.Global.Get("Cyvofen_Id_EncoderCounter_NormalDirection");
                    case eEC_CountingDirection.Inverse:
                        return Messages.Global.Get("Cyvofen_Id_EncoderCounter_InversDirection");
                }
            }

            // No target type check, so this text is returned even when the binding target is not
            // string.
            if (value is eFS_Deactivation)
            {
                switch((eFS_Deactivation)value)
                {
                    case eFS_Deactivation.NoDeactivation:
                        return Messages.Global.Get("Cyvofen_Id_FastSwitchOffElement_Deactivation_NotActive");
                    case eFS_Deactivation.Deactivation_In1:
                        return Messages.Global.Get("Cyvofen_Id_FastSwitchOffElement_Deactivation_Mute_1");
                    case eFS_Deactivation.Deactivation_In2:
                        return Messages.Global.Get("Cyvofen_Id_FastSwitchOffElement_Deactivation_Mute_2");
                    case eFS_Deactivation.Deactivation_In3:
                        return Messages.Global.Get("Cyvofen_Id_FastSwitchOffElement_Deactivation_Mute_3");
                    case eFS_Deactivation.Deactivation_In4:
                        return Messages.Global.Get("Cyvofen_Id_FastSwitchOffElement_Deactivation_Mute_4");
                    case eFS_Deactivation.Deactivation_In5:
                        return Messages.Global.Get("Cyvofen_Id_FastSwitchOffElement_Deactivation_Mute_5");
                    case eFS_Deactivation.Deactivation_In6:
                        return Messages.Global.Get("Cyvofen_Id_FastSwitchOffElement_Deactivation_Mute_6");
                }
            }

            // Master outputs 1 to 4 are mapped; like the deactivation branch, it ignores
            // targetType.
            if (value is eOC_MasterOutputs)
            {
                switch ((eOC_MasterOutputs)value)
                {
                    case eOC_MasterOutputs.Master_Safety_Output_1:
                        return Messages.Global.Get("Cyvofen_Id_OutputCouplingElement_MasterOutput1");
                    case eOC_MasterOutputs.Master_Safety_Output_2:
                        return Messages.Global.Get("Cyvofen_Id_OutputCouplingElement_MasterOutput2");
                    case eOC_MasterOutputs.Master_Safety_Output_3:
                        return Messages.Global.Get("Cyvofen_Id_OutputCouplingElement_MasterOutput3");
                    case eOC_MasterOutputs.Master_Safety_Output_4:
                        return Messages.Global.Get("Cyvofen_Id_OutputCouplingElement_MasterOutput4");
                }
            }

            // Unlike the other branches, the member name itself is the message key, so renaming an
            // eEC_Mode member changes which message is looked up, and every member of the enum is
            // passed to the lookup.
            if(value is eEC_Mode)
            {
                return Messages.Global.Get(value.ToString());
            }


            // Reached for null, for types not tested above, for unlisted members, and for the
            // string-only branches when the target type is not string.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The incoming value is returned unchanged, so a two-way binding receives the same
            // object it supplied here rather than an enum member.
            return value;
        }
    }
}
