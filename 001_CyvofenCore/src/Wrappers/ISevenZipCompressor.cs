/*
 * The archive format, compression level and method are set through properties using the SevenZip
 * library's enums. SetLibraryPath takes the library location, and CompressStream writes the
 * compressed inStream to outStream.
 */
using System.IO;
using SevenZip;

namespace Cyvofen.Core.Wrappers
{
    public interface ISevenZipCompressor
    {
        OutArchiveFormat ArchiveFormat { get; set; }
        CompressionLevel CompressionLevel { get; set; }
        CompressionMethod CompressionMethod { get; set; }

        void CompressStream(Stream inStream, Stream outStream);
        void SetLibraryPath(string libraryPath);
    }
}
