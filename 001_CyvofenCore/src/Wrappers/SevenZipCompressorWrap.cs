/*
 * Forwards format, level and method settings and stream compression to the single
 * SevenZipCompressor held in _Compresor.
 */
using System.IO;
using SevenZip;

namespace Cyvofen.Core.Wrappers
{
    public class SevenZipCompressorWrap : ISevenZipCompressor
    {
        public OutArchiveFormat ArchiveFormat
        {
            get
            {
                return this._Compresor.ArchiveFormat;
            }
            set
            {
                this._Compresor.ArchiveFormat = value;
            }
        }

        public CompressionLevel CompressionLevel
        {
            get
            {
                return this._Compresor.CompressionLevel;
            }
            set
            {
                this._Compresor.CompressionLevel = value;
            }
        }

        public CompressionMethod CompressionMethod
        {
            get
            {
                return this._Compresor.CompressionMethod;
            }
            set
            {
                this._Compresor.CompressionMethod = value;
            }
        }

        public void CompressStream(Stream inStream, Stream outStream)
        {
            _Compresor.CompressStream(inStream, outStream);
        }

        /// <summary>
        /// Replaces _Compresor with a fresh instance after setting the library path, so any
        /// ArchiveFormat, CompressionLevel or CompressionMethod set earlier is not on the object
        /// now in use; set them after this call.
        /// </summary>
        public void SetLibraryPath(string libraryPath)
        {
            SevenZipBase.SetLibraryPath(libraryPath);
            this._Compresor = new SevenZipCompressor();
        }

        private SevenZipCompressor _Compresor;

        /// <summary>
        /// Creates an instance at once, so the properties work even if SetLibraryPath is never
        /// called.
        /// </summary>
        public SevenZipCompressorWrap()
        {
            this._Compresor = new SevenZipCompressor();
        }
    }
}
