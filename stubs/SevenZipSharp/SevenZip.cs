// Stand-in for the SevenZipSharp library (namespace SevenZip), which no package registry serves here.
// It holds only the members the project calls. Compression is done for real by SharpZipLib:
// the BZip2 format writes a plain .bz2 stream, the Zip format a zip archive; the extractor
// recognises either by its first bytes. The native 7-Zip library is not needed, so the library
// path is only kept.
using System;
using System.IO;
using ICSharpCode.SharpZipLib.BZip2;
using ICSharpCode.SharpZipLib.Zip;

namespace SevenZip
{
    /// <summary>
    /// Imitates SevenZipSharp on top of SharpZipLib. The library's default 7z format needs the
    /// native 7-Zip library, but this stub throws NotSupportedException for any format except BZip2
    /// and Zip. It also ignores CompressionMethod and CompressionMode, and only stores the library
    /// path.
    /// </summary>
    public enum OutArchiveFormat { SevenZip, Zip, GZip, BZip2, Tar, XZ }

    public enum CompressionLevel { None, Fast, Low, Normal, High, Ultra }

    public enum CompressionMethod { Copy, Deflate, Deflate64, BZip2, Lzma, Lzma2, Ppmd, Default }

    public enum CompressionMode { Create, Append }

    public abstract class SevenZipBase
    {
        public static string LibraryPath { get; private set; }

        public static void SetLibraryPath(string libraryPath)
        {
            LibraryPath = libraryPath;
        }
    }

    public class SevenZipCompressor : SevenZipBase
    {
        public OutArchiveFormat ArchiveFormat { get; set; } = OutArchiveFormat.SevenZip;
        public CompressionLevel CompressionLevel { get; set; } = CompressionLevel.Normal;
        public CompressionMethod CompressionMethod { get; set; } = CompressionMethod.Default;
        public CompressionMode CompressionMode { get; set; } = CompressionMode.Create;

        /// <summary>
        /// CompressionLevel.None still compresses here, at level 1, whereas 7-Zip stores the data
        /// uncompressed at that level.
        /// </summary>
        private int Level
        {
            get { return CompressionLevel == CompressionLevel.None ? 1 : Math.Min(9, 1 + 2 * (int)CompressionLevel); }
        }

        public void CompressStream(Stream inStream, Stream outStream)
        {
            if (ArchiveFormat == OutArchiveFormat.BZip2)
            {
                BZip2.Compress(inStream, outStream, false, Level);
                return;
            }
            if (ArchiveFormat != OutArchiveFormat.Zip)
                throw new NotSupportedException("Archive format " + ArchiveFormat + " is not supported by this stand-in.");
            using (ZipOutputStream zip = new ZipOutputStream(outStream) { IsStreamOwner = false })
            {
                zip.SetLevel(Level);
                zip.PutNextEntry(new ZipEntry("0"));
                inStream.CopyTo(zip);
                zip.CloseEntry();
            }
        }

        public void CompressDirectory(string directory, string archiveName, bool recursion)
        {
            if (ArchiveFormat != OutArchiveFormat.Zip)
                throw new NotSupportedException("Archive format " + ArchiveFormat + " is not supported by this stand-in.");
            FastZip zip = new FastZip();
            zip.CompressionLevel = (ICSharpCode.SharpZipLib.Zip.Compression.Deflater.CompressionLevel)Level;
            zip.CreateZip(archiveName, directory, recursion, null);
        }
    }

    public class SevenZipExtractor : SevenZipBase, IDisposable
    {
        private readonly Stream _Archive;

        public SevenZipExtractor(Stream archiveStream)
        {
            _Archive = archiveStream;
        }

        public void ExtractFile(int index, Stream stream)
        {
            _Archive.Position = 0;
            int first = _Archive.ReadByte();
            int second = _Archive.ReadByte();
            _Archive.Position = 0;
            if (first == 'B' && second == 'Z')
            {
                if (index != 0)
                    throw new ArgumentOutOfRangeException("index");
                BZip2.Decompress(_Archive, stream, false);
                return;
            }
            ZipFile zip = new ZipFile(_Archive, true);
            if (index < 0 || index >= zip.Count)
                throw new ArgumentOutOfRangeException("index");
            using (Stream entry = zip.GetInputStream(zip[index]))
                entry.CopyTo(stream);
        }

        public void Dispose()
        {
        }
    }
}
