/*
 * Movement type of an encoder counter, linear 0 or rotary 1, bound by
 * iEncoderCounter.MovementType.
 */
namespace Cyvofen.Core.Interfaces.Enums
{
    public enum eEC_MovementType
    {
        Linear = 0,
        Rotary = 1
    }
}
