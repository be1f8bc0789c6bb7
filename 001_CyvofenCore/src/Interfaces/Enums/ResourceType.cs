/*
 * Kinds of device resource with fixed values, reported by iBaseResources.Type.
 */
namespace Cyvofen.Core.Interfaces.Enums
{
    public enum ResourceType
    {
        Memory = 0,
        Timer = 1,
        FlashMemory = 2
    }
}
