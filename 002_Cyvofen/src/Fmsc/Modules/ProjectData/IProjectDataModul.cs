/*
 * Compresses project bytes into the module and decompresses them back into a stream; a separate
 * module exposes the project name.
 */
using System.IO;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Modules.ProjectData
{
    public interface IProjectDataModul
    {
        void Compress(byte[] data);
        MemoryStream Decompress();
    }
    public interface IProjectNameModule : IModul
    {
        string ProjectName { get; }
    }
}
