/*
 * Sets the 7-Zip library path globally, and extracts one entry by index from an archive stream
 * into an output stream, opening a new extractor on each call.
 */
using System;
using System.IO;
using SevenZip;

namespace Cyvofen.Core.Wrappers
{
    public class SevenZipExtractorWrap : ISevenZipExtractor
    {
        public void SetLibraryPath(String libraryPath)
        {
            SevenZipBase.SetLibraryPath(libraryPath);
        }

        public void ExtractFile(Stream inStream, int index, Stream outStream)
        {
            SevenZipExtractor extractor;
            extractor = new SevenZipExtractor(inStream);

            extractor.ExtractFile(index, outStream);
      
        }

       
    }
}
