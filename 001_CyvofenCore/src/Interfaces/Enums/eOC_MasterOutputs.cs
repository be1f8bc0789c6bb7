namespace Cyvofen.Core.Interfaces.Enums
{
    /// <summary>
    /// Output N is stored as N minus 1.
    /// </summary>
    public enum eOC_MasterOutputs
    {
        Master_Safety_Output_1 = 0,
        Master_Safety_Output_2 = 1,
        Master_Safety_Output_3 = 2,
        Master_Safety_Output_4 = 3,
        MasterOutput1 = Master_Safety_Output_1, OUT1 = Master_Safety_Output_1, MasterA1 = Master_Safety_Output_1,
        MasterOutput2 = Master_Safety_Output_2, MasterA2 = Master_Safety_Output_2,
        MasterOutput3 = Master_Safety_Output_3, OUT3 = Master_Safety_Output_3, MasterB1 = Master_Safety_Output_3,
        MasterOutput4 = Master_Safety_Output_4, OUT4 = Master_Safety_Output_4, MasterB2 = Master_Safety_Output_4
    }
}
