/*
 * Mode of an input with fixed values 0 to 2, settable through iInput.Mode.
 */
namespace Cyvofen.Core.Interfaces.Enums
{
    public enum eIN_Mode
    {
        Normal = 0,
        Encoder = 1,
        Counter = 2
    }
}
