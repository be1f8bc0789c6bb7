/*
 * Extracts the entry at index from inStream into outStream.
 */
using System.IO;

namespace Cyvofen.Core.Wrappers
{
    public interface ISevenZipExtractor
    {
        void SetLibraryPath(string libraryPath);
        void ExtractFile(Stream inStream, int index, Stream outStream);
    }
}
