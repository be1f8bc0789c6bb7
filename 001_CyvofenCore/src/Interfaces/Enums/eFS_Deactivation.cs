namespace Cyvofen.Core.Interfaces.Enums
{
    /// <summary>
    /// Number N means deactivation by input N; 0 means none.
    /// </summary>
    public enum eFS_Deactivation
    {
        NoDeactivation = 0,
        Deactivation_In1 = 1,
        Deactivation_In2 = 2,
        Deactivation_In3 = 3,
        Deactivation_In4 = 4,
        Deactivation_In5 = 5,
        Deactivation_In6 = 6,
        NONE = NoDeactivation, NotActive = NoDeactivation, OFF = NoDeactivation, No_Inputs = NoDeactivation,
        MP1 = Deactivation_In1, MuteFrom1 = Deactivation_In1,
        MP2 = Deactivation_In2, MuteFrom2 = Deactivation_In2,
        MP3 = Deactivation_In3, MuteFrom3 = Deactivation_In3,
        MP4 = Deactivation_In4, MuteFrom4 = Deactivation_In4,
        MP5 = Deactivation_In5, MuteFrom5 = Deactivation_In5,
        MP6 = Deactivation_In6, MuteFrom6 = Deactivation_In6
    }
}
