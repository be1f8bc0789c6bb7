/*
 * Puts file existence checks and opening by path, mode and access behind an interface.
 */
using System.IO;

namespace Cyvofen.Core.Wrappers
{
  public interface IFileStreamWrap
  {
    bool Exists(string path);
    Stream Open(string path, FileMode mode, FileAccess access);
  }
}
