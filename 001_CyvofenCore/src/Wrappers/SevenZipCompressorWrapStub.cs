/*
 * Stands in for the compressor: format and level are plain properties, the method setter only
 * counts calls, and CompressStream copies a preset stream into the output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SevenZip;

namespace Cyvofen.Core.Wrappers
{
    public class SevenZipCompressorWrapStub : ISevenZipCompressor
    {
        public OutArchiveFormat ArchiveFormat { get; set; }

        public CompressionLevel CompressionLevel { get; set; }

        public CompressionMethod CompressionMethod
        {
            get
            {
                // Always returns BZip2, whatever value was set.
                return CompressionMethod.BZip2;
            }
            set
            {
                this.TestCompressionMethodSets += 1;
            }
        }
        public int TestCompressionMethodSets;

        public Stream Test_CompressStreamIn;
        public Stream Test_CompressStreamOut;
        public long Test_OutStreamLength;

        public void CompressStream(Stream inStream, Stream outStream)
        {
            this.Test_CompressStreamIn = inStream;
            // The length is read before the copy, so it records what the caller's stream held on
            // entry.
            this.Test_OutStreamLength = outStream.Length;
            this.Test_CompressStreamOut.CopyTo(outStream);
            // Rewinding to 0 lets the next call copy the same preset data again;
            // Test_CompressStreamOut must be set before any call.
            this.Test_CompressStreamOut.Position = 0;
        }

        public string Test_SetLibraryPath;
        public void SetLibraryPath(string libraryPath)
        {
            this.Test_SetLibraryPath = libraryPath;
        }
    }
}
