/*
 * Passive content that also carries a settable device number.
 */
namespace Cyvofen.Core.Interfaces
{
    public interface iPassiveDevice : iPassiveBaseContent
    {
        int DeviceNr { get; set; }
    }
}
