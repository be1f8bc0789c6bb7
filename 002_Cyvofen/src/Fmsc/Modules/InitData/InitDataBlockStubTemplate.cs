/*
 * Implements IInitDataBlock with bare auto-properties and no constructor logic, so every value
 * starts at its default.
 */
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Modules.InitData
{
    public class InitDataBlockStubTemplate : IInitDataBlock
    {
        public byte[] Data { get; set; }
        public byte DataID { get; set; }
        public int DeviceBusAddress { get; set; }
    }
}
