/*
 * Records the archive stream and index passed to ExtractFile and copies a preset stream into the
 * output instead of extracting; SetLibraryPath only stores the path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SevenZip;

namespace Cyvofen.Core.Wrappers
{
    public class SevenZipExtractorWrapStub : ISevenZipExtractor
    {
        public int Test_ExtractFileIndex;
        public Stream Test_ExtractFileStreamIn;
        public Stream Test_ExtractFileStreamOut;

        public void ExtractFile(Stream inStream, int index, Stream outStream)
        {
            this.Test_ExtractFileStreamIn = inStream;
            this.Test_ExtractFileIndex = index;
            this.Test_ExtractFileStreamOut.CopyTo(outStream);
            // Rewinding makes each call copy the full preset content; Test_ExtractFileStreamOut
            // must be set before ExtractFile is called.
            this.Test_ExtractFileStreamOut.Position = 0;
        }

        public string Test_SetLibraryPath;
        public void SetLibraryPath(string libraryPath)
        {
            this.Test_SetLibraryPath = libraryPath;
        }
    }
}
