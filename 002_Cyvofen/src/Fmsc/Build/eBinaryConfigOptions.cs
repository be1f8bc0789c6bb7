namespace Cyvofen.Fmsc.Build
{
    /// <summary>
    /// Record codes of an app module call in the program flow plan (PAP), as the device and the
    /// simulator's PAP interpreter read them: handover values pushed before the call, the call
    /// header, and the results popped after it. A connector and a memory share one code.
    /// </summary>
    public enum eBinaryConfigOptions : byte
    {
        InputConnector_8bit = 20,
        InputMemory_16bit = 20,
        InputConnector_8bit_inv = 21,
        InputTimer = 22,
        MemoryContant32Bit = 24,
        OutputConnector_8bit = 25,
        OutputMemory_16bit = 25,
        OutputConnector_8bit_inv = 26,
        AppModuleCallHeader = 28,
        OutputTimer = 32,
        NoopHeader = 33
    }
}
