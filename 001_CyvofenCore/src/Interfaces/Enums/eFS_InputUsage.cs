/*
 * Usage of one fast switch-off input, with fixed values 0 to 3, exposed by
 * iFastSwitchOffInputElement.Mode.
 */
namespace Cyvofen.Core.Interfaces.Enums
{
    public enum eFS_InputUsage
    {
        NotAvailable = 0,
        NotUsed = 1,
        NormalCondition_High = 2,
        NormalCondition_Low = 3
    }
}
