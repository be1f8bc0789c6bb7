/*
 * Passes file existence checks and stream opening straight to File.Exists and a new FileStream,
 * behind IFileStreamWrap.
 */
using System;
using System.IO;

namespace Cyvofen.Core.Wrappers
{
    public class FileStreamWrap : IFileStreamWrap
    {
        public bool Exists(String path)
        {
            return File.Exists(path);
        }

        public Stream Open(string filePath, FileMode mode, FileAccess access)
        {
            return new FileStream(filePath, mode, access);
        }

    }
}
