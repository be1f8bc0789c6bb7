/*
 * Encoder counter modes whose declared order differs from their values: CounterInput3 is 2 and
 * EncoderAB_In1_In2 is 1, so stored numbers must be read by value, not by position.
 */
namespace Cyvofen.Core.Interfaces.Enums
{
    public enum eEC_Mode
    {
        Cyvofen_Id_EncoderCounter_NotActive = 0,
        Cyvofen_Id_EncoderCounter_CounterInput3 = 2,
        Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2 = 1,
        Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3 = 3
    }
}
