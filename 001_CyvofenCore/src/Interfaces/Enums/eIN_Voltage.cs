namespace Cyvofen.Core.Interfaces.Enums
{
    /// <summary>
    /// Stored as 0 or 1.
    /// </summary>
    public enum eIN_Voltage
    {
        Digital_24V = 0,
        Digital_5V = 1,
        V24Vdc = Digital_24V, V24 = Digital_24V, eIN_Voltage_24V = Digital_24V,
        V5Vdc = Digital_5V, eIN_Voltage_5V = Digital_5V
    }
}
