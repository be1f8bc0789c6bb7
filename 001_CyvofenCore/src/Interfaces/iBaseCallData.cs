/*
 * Unsigned, read-only address and I/O mask, inherited by iBaseConnector.
 */
namespace Cyvofen.Core.Interfaces
{
    public interface iBaseCallData
    {
        uint Address { get; }
        uint IO_Mask { get; }
    }
}
