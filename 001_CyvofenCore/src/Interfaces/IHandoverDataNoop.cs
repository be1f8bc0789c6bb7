namespace Cyvofen.Core.Interfaces
{
    /// <summary>
    /// Handover entry that occupies a parameter slot without data (written as a noop opcode).
    /// Used by the app-module call generators of 002 and 003.
    /// </summary>
    public interface IHandoverDataNoop : IHandoverData {
    }
}
