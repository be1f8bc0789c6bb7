/*
 * Compress takes the bytes and Decompress takes no input, so the module keeps the data between the
 * two calls.
 */
using System.IO;

namespace Cyvofen.Core.Interfaces.VerificationProjectInterfaces
{
    public interface IVerificationProjectDataModul
    {
        void Compress(byte[] data);
        MemoryStream Decompress();
    }
}
