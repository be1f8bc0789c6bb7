namespace Cyvofen.Core.Interfaces.Enums
{
    /// <summary>
    /// NotAvailable means the device has no such input.
    /// </summary>
    public enum eFS_InputUsage
    {
        NotAvailable = 0,
        NotUsed = 1,
        NormalCondition_High = 2,
        NormalCondition_Low = 3,
        Nothing = NotAvailable,
        High = NormalCondition_High, NValueUsed_High = NormalCondition_High, High_State_Necessary = NormalCondition_High,
        Low = NormalCondition_Low, NValueUsed_Low = NormalCondition_Low, High_State_Possible = NormalCondition_Low
    }
}
