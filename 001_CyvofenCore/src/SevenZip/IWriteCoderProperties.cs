/*
 * Writes the coder's properties into the given output stream.
 */
using System.IO;

namespace Cyvofen.Core.SevenZip
{
  public interface IWriteCoderProperties
  {
    void WriteCoderProperties(Stream outStream);
  }
}
