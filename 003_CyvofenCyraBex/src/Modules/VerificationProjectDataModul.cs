/*
 * Holds compressed project data as a module whose BinData ends with module number 116 and a CRC.
 * Compress BZip2-compresses a byte array through a 7-Zip compressor wrapper and builds BinData
 * from the result. Decompress cuts the last 8 bytes off BinData, extracts the rest through an
 * extractor wrapper and returns the output rewound. Both methods read the 7-Zip library path from
 * the app setting pathSevenZip, relative to the application startup folder. The wrappers are
 * fields, so the nested NUnit fixture swaps in stubs and checks the path, format, level and data
 * each method passes.
 */
using System;
using System.IO;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Wrappers;
using NUnit.Framework;
using Cyvofen.Core.Binary;

namespace Cyvofen.CyraBex.Modules
{
  public class VerificationProjectDataModul : Modul, Cyvofen.Core.Interfaces.VerificationProjectInterfaces.IVerificationProjectDataModul
  {
    /// <summary>
    /// Default wrappers; the tests overwrite these fields with stubs before calling Compress or
    /// Decompress.
    /// </summary>
    private IAppSettingsReader _AppSettingsReaderWrap = new AppSettingsReaderWrap();
    private ISevenZipCompressor _SevenZipCompressorWrap = new SevenZipCompressorWrap();
    private ISevenZipExtractor _SevenZipExtractorWrap = new SevenZipExtractorWrap();

    /// <summary>
    /// The module is marked for CPU2 only, with module number 116.
    /// </summary>
    public VerificationProjectDataModul()
    {
      _CPU1 = false;
      _CPU2 = true;
      _Modulnr = 116;
    }

    /// <summary>
    /// The base class takes the raw bytes, and the number and CPU flags are then forced to fixed
    /// values.
    /// </summary>
    public VerificationProjectDataModul(byte[] binData)
      : base(binData)
    {
      _CPU1 = false;
      _CPU2 = true;
      _Modulnr = 116;
    }

    /// <summary>
    /// Accepts only streams from which the base read module number 116; any other number throws
    /// NotImplementedException.
    /// </summary>
    public VerificationProjectDataModul(Stream modulStream)
      : base(modulStream)
    {
      if (_Modulnr != 116)
        throw new NotImplementedException();
      _CPU1 = false;
      _CPU2 = true;
    }

    /// <summary>
    /// The setters are empty, so assigning ModulNumber, CPU1 or CPU2 has no effect and the
    /// constructors fix the values.
    /// </summary>
    public override uint ModulNumber
    {
      get
      {
        return _Modulnr;
      }
      set
      { }
    }

    public override bool CPU1
    {
      get
      {
        return _CPU1;
      }
      set
      { }
    }

    public override bool CPU2
    {
      get
      {
        return _CPU2;
      }
      set
      { }
    }

    public MemoryStream Decompress()
    {
      // The setting value is joined to the startup folder with a backslash, and the resulting path
      // is what the tests check for.
      string temp = System.Windows.Forms.Application.StartupPath + "\\" + (string)_AppSettingsReaderWrap.GetValue("pathSevenZip", typeof(string));
      _SevenZipExtractorWrap.SetLibraryPath(temp);
 
      MemoryStream msIn = new MemoryStream(BinData);
      // Drops the final 8 bytes before extraction; e.g. 30 bytes of BinData pass 22 bytes on.
      // BinData shorter than 8 bytes makes SetLength throw ArgumentOutOfRangeException.
      msIn.SetLength(msIn.Length - 8);
      MemoryStream msOut = new MemoryStream();

      // Index 0 extracts the first entry of the archive.
      _SevenZipExtractorWrap.ExtractFile(msIn, 0, msOut);
      msOut.Position = 0;
      return msOut;
    }

    public void Compress(byte[] data)
    {
      string temp = System.Windows.Forms.Application.StartupPath + "\\" + (string)_AppSettingsReaderWrap.GetValue("pathSevenZip", typeof(string));
      _SevenZipCompressorWrap.SetLibraryPath(temp);
      // Only the format and the level are set; Test_Compress checks that CompressionMethod is
      // never assigned.
      _SevenZipCompressorWrap.ArchiveFormat = SevenZip.OutArchiveFormat.BZip2;
      _SevenZipCompressorWrap.CompressionLevel = SevenZip.CompressionLevel.Normal;

      MemoryStream msIn = new MemoryStream(data);
      MemoryStream msOut = new MemoryStream();
      _SevenZipCompressorWrap.CompressStream(msIn, msOut);
      // Replaces any earlier BinData; the compressed bytes come first, then the module number,
      // then the CRC, which covers what precedes it.
      _BinData = new BinaryData(msOut);
      _BinData.AddModuleNr(116);
      _BinData.AddCRC();
    }

    [TestFixture]
    public class TestVerificationProjectDataModul
    {
      [TestAttribute]
      public void Test_Compress()
      {
        // The stub ignores the input and returns outBinData as the compressed result, so the
        // expected BinData is outBinData plus module number 116 and a CRC.
        byte[] inBinData = new byte[] { 1, 0x5C, 0x17, 0x2E, 0x05, 6, 7, 8, 0x22, 3, 0x17 };
        byte[] outBinData = new byte[] { 45, 2, 33, 6, 85, 6, 7, 28 };
        BinaryData expect = new BinaryData(outBinData);
        expect.AddModuleNr(116);
        expect.AddCRC();

        VerificationProjectDataModul module = new VerificationProjectDataModul();
        AppSettingsReaderWrapStub appSettingsReaderWrapStub = new AppSettingsReaderWrapStub();
        SevenZipCompressorWrapStub sevenZipCompressorWrapStub = new SevenZipCompressorWrapStub();
        module._AppSettingsReaderWrap = appSettingsReaderWrapStub;
        module._SevenZipCompressorWrap = sevenZipCompressorWrapStub;
        string expectSetLibraryPath = System.Windows.Forms.Application.StartupPath + "\\" + appSettingsReaderWrapStub.ValuePathSevenZip;

        MemoryStream inMs = new MemoryStream(inBinData);
        inMs.SetLength(inMs.Length);
        MemoryStream setCompressStreamOut = new MemoryStream(outBinData);
        sevenZipCompressorWrapStub.Test_CompressStreamOut = setCompressStreamOut;

        module.Compress(inBinData);
        Assert.IsTrue(appSettingsReaderWrapStub.IsValuePathSevenZipCalled, "Path zu 7zip.dll muss aus AppSettings gelesen werden");
        Assert.AreEqual(expectSetLibraryPath, sevenZipCompressorWrapStub.Test_SetLibraryPath, "Falscher 7zip Pfad wurde an SevenzipCompressorWrap übergeben");
        Assert.AreEqual(SevenZip.OutArchiveFormat.BZip2, sevenZipCompressorWrapStub.ArchiveFormat, "ArchiveFormat in SevenZipCompressorWrap muss gesetzt werden");
        Assert.AreEqual(SevenZip.CompressionLevel.Normal, sevenZipCompressorWrapStub.CompressionLevel, "CompressionLevel in SevenZipCompressorWrap muss gesetzt werden");
        Assert.AreEqual(0, sevenZipCompressorWrapStub.TestCompressionMethodSets, "CompressionMethod darf nicht gesetzt werden");
        Assert.AreEqual(inMs.Length, sevenZipCompressorWrapStub.Test_CompressStreamIn.Length, "Falsche Eingangsdaten wurde an CompressStream Methode übergeben");
        bool isEqual = true;
        // Compares the bytes one by one, because the stub keeps its own stream of the data
        // Compress passed in.
        for (long i = 0; i < inMs.Length; i++)
        {
          if (inMs.ReadByte() != sevenZipCompressorWrapStub.Test_CompressStreamIn.ReadByte())
          {
            isEqual = false;
            break;
          }
        }
        Assert.IsTrue(isEqual, "Falsche Eingangsdaten wurde an CompressStream Methode übergeben");
        // Checks that Compress stored the stub output with the same suffixes the expected value
        // was built with.
        Assert.AreEqual(expect.ToByteArray(), module.BinData, "Binärdaten aus CompressStream Methode soll unter Bindata gespeichert werden");
      }

      [TestAttribute]
      public void Test_Decompress()
      {
        // Despite the name, these are the bytes the extractor stub writes as decompressed output.
        byte[] compressed = new byte[] { 1, 0x5C, 0x17, 0x2E, 0x05, 6, 7, 8, 0x22, 3, 0x17 };
        MemoryStream compressedExpect = new MemoryStream(compressed);

        byte[] inBinData = new byte[] { 2, 3, 0x2E, 15, 6, 8, 0x22, 3, 0x17, 0x36, 0x22, 0x17, 0x2D, 6, 12, 9 };
        MemoryStream inMs = new MemoryStream(inBinData);
        BinaryData binData = new BinaryData(inBinData);
        // Built with module number 115, which Decompress never reads; it only cuts the last 8
        // bytes.
        binData.AddModuleNr(115);
        binData.AddCRC();

        VerificationProjectDataModul module = new VerificationProjectDataModul();
        module._BinData = binData;
        AppSettingsReaderWrapStub appSettingsReaderWrapStub = new AppSettingsReaderWrapStub();
        SevenZipExtractorWrapStub sevenZipExtractorWrapStub = new SevenZipExtractorWrapStub();
        sevenZipExtractorWrapStub.Test_ExtractFileStreamOut = compressedExpect;
        module._AppSettingsReaderWrap = appSettingsReaderWrapStub;
        module._SevenZipExtractorWrap = sevenZipExtractorWrapStub;
        string expectSetLibraryPath = System.Windows.Forms.Application.StartupPath + "\\" + appSettingsReaderWrapStub.ValuePathSevenZip;

        MemoryStream msResult = module.Decompress();
        Assert.IsTrue(appSettingsReaderWrapStub.IsValuePathSevenZipCalled, "Path zu 7zip.dll muss aus AppSettings gelesen werden");
        Assert.AreEqual(expectSetLibraryPath, sevenZipExtractorWrapStub.Test_SetLibraryPath, "Falscher 7zip Pfad wurde an SevenzipCompressorWrap übergeben");
        Assert.AreEqual(inMs, sevenZipExtractorWrapStub.Test_ExtractFileStreamIn, "Falsche Parameterwert wurde an Extract Methode übergeben");
        Assert.AreEqual(0, sevenZipExtractorWrapStub.Test_ExtractFileIndex, "Falsche Parameterwert wurde an Extract Methode übergeben");
        // Decompress must rewind its result, or callers would read from the end.
        Assert.AreEqual(0, msResult.Position, "StreamPosition muss auf 0 gesetzt werden");
        Assert.AreEqual(compressedExpect.Length, msResult.Length, "Falsche Ausgangsdaten wurde zurückgeben");
        bool isEqual = true;
        for (long i = 0; i < compressedExpect.Length; i++)
        {
          if (compressedExpect.ReadByte() != msResult.ReadByte())
          {
            isEqual = false;
            break;
          }
        }
        Assert.IsTrue(isEqual, "Falsche Ausgangsdaten wurde zurückgeben");
      }

    }

  }
}
