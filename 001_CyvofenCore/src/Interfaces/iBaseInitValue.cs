/*
 * Named integer setting with a default and an allowed range from MinValue to MaxValue.
 */
namespace Cyvofen.Core.Interfaces
{
    public interface iBaseInitValue
    {
        string Id{ get; }
        int Default{ get; }
        int MinValue { get; }
        int MaxValue { get; }
    }
}
