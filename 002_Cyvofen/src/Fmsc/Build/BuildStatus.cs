namespace Cyvofen.Fmsc.Build
{
    /// <summary>
    /// Record codes of the device port sections of the program flow plan (PAP): loading device
    /// inputs into resources, storing resources to device outputs, the frame around each input
    /// device, and the end of the plan.
    /// </summary>
    public enum BuildStatus : byte
    {
        LoadMasked = 1,
        Load = 7,
        StoreMasked = 10,
        SetEvent = 18,
        Set = 19,
        FlowStart_Input = 29,
        FlowEnd_Input = 30,
        FlowEnd = 31
    }
}
