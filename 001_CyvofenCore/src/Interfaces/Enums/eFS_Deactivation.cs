/*
 * Deactivation choice of a fast switch-off element; 0 means none and each other value equals the
 * number in its member name.
 */
namespace Cyvofen.Core.Interfaces.Enums
{
    public enum eFS_Deactivation
    {
        NoDeactivation = 0,
        Deactivation_In1 = 1,
        Deactivation_In2 = 2,
        Deactivation_In3 = 3,
        Deactivation_In4 = 4,
        Deactivation_In5 = 5,
        Deactivation_In6 = 6
    }
}
