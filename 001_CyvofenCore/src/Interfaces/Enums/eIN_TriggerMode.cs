/*
 * Trigger modes of an input; values jump from 0 to 3 and 4, so casting a stored 1 or 2 gives an
 * unnamed value.
 */
namespace Cyvofen.Core.Interfaces.Enums
{
    public enum eIN_TriggerMode
    {
        NotActive = 0,
        RisingEdge = 3,
        FallingEdge = 4
    }
}
