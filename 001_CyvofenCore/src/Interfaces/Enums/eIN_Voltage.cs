/*
 * Input voltage level, 0 or 1, bound by iInput.InputVoltage and passed by its
 * Event_InputVoltageChanged.
 */
namespace Cyvofen.Core.Interfaces.Enums
{
    public enum eIN_Voltage
    {
        Digital_24V = 0,
        Digital_5V = 1
    }
}
