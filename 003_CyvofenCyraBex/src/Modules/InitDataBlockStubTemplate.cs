/*
 * Stub for IInitDataBlock with plain auto-properties and no checks, so tests can set any values.
 */
using Cyvofen.Core.Interfaces;

namespace Cyvofen.CyraBex.Modules
{
    /// <summary>
    /// Stub-Klasse für das <see cref="InitDataBlock"/>-Interface
    /// </summary>
    public class InitDataBlockStubTemplate : IInitDataBlock
    {
        /// <summary>
        /// Stores the given array reference as is; null is accepted.
        /// </summary>
        public byte[] Data
        {
            get;
            set;
        }

        public byte DataID
        {
            get;
            set;
        }

        public int DeviceBusAddress
        {
            get;
            set;
        }
    }
}
