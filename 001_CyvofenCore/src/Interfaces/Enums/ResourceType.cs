namespace Cyvofen.Core.Interfaces.Enums
{
    /// <summary>
    /// Resource kinds; numbers are stored, so keep them.
    /// </summary>
    public enum ResourceType
    {
        Memory = 0,
        Timer = 1,
        FlashMemory = 2,
        RAM = Memory, MEMORY = Memory, memory = Memory, M = Memory,
        TIMER = Timer, timer = Timer, ST = Timer
    }
}
