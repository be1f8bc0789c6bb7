/*
 * Counting direction of an encoder counter, fixed as 0 or 1, bound by
 * iEncoderCounter.CountingDirection.
 */
namespace Cyvofen.Core.Interfaces.Enums
{
    public enum eEC_CountingDirection
    {
        Normal = 0,
        Inverse = 1
    }
}
