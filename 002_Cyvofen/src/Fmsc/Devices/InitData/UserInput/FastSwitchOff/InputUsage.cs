/*
 * Records, for each of twelve inputs from I1a to I6b, whether it is used, not used or ignored.
 * Because Ignore is 0, a default InputUsage marks every input as Ignore.
 */
namespace Cyvofen.Fmsc.Devices.InitData.UserInput.FastSwitchOff
{
    public enum eInputStates
    {
        Ignore = 0,
        IsUsed = 1,
        NotUsed = 2
    }

    public struct InputUsage
    {
        public eInputStates I1a;
        public eInputStates I2a;
        public eInputStates I3a;
        public eInputStates I4a;
        public eInputStates I5a;
        public eInputStates I6a;
        public eInputStates I1b;
        public eInputStates I2b;
        public eInputStates I3b;
        public eInputStates I4b;
        public eInputStates I5b;
        public eInputStates I6b;
    }
}
