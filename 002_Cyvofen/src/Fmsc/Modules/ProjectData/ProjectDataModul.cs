/*
 * Represents module 115, assigned to CPU1 only, whose binary payload is a BZip2 archive made
 * through the SevenZip library. Compress runs the input bytes through the compressor wrapper and
 * stores the result, followed by the module number and a CRC, as BinData. Decompress trims those
 * trailing bytes from BinData and extracts the first archive entry into a fresh stream. Both read
 * the library path from app settings and set it before each use. All library and settings access
 * goes through three public static wrapper fields, which the nested NUnit fixture swaps for stubs
 * so it can check calls and arguments.
 */
using System;
using Cyvofen.Core.Binary;
using SevenZip;
using System.Windows.Forms;
using System.IO;
using System.Configuration;
using NUnit.Framework;
using Cyvofen.Core.Wrappers;


namespace Cyvofen.Fmsc.Modules.ProjectData
{
	/// <summary>
	/// Stub-Klasse für ProjectDataModul.
	/// Für Testzwecke.
	/// </summary>
	public abstract class ProjectDataModulStubTemplateEmpty : IProjectDataModul
	{
		/// <summary>
		/// Throws until overridden; the class is abstract, so a test can derive a stub and override
		/// only the member it calls.
		/// </summary>
		public virtual void Compress(byte[] data)
		{
			throw new NotImplementedException();
		}

		public virtual MemoryStream Decompress()
		{
			throw new NotImplementedException();
		}
	}

	/// <summary>
	/// Ein ProjectDataModul stellt das Modul mit der Modulnummer 115 dar. Es dient 
	/// der Kompression und Dekompression der Simulatiionsdaten. 
	/// </summary>
	public class ProjectDataModul : Modul, IProjectDataModul
	{
		/// <summary>
		/// Fixes module number 115 and CPU1 only; BinData stays as the base constructor leaves it
		/// until Compress fills it.
		/// </summary>
		public ProjectDataModul()
			: base()
		{
			this._CPU1 = true;
			this._CPU2 = false;
			this._Modulnr = 115;
		}

		/// <summary>
		/// Wraps the existing bytes as given; unlike the stream constructor, it does not check them
		/// against module 115.
		/// </summary>
		public ProjectDataModul(byte[] binData)
			: base(binData)
		{
			this._CPU1 = true;
			this._CPU2 = false;
			this._Modulnr = 115;
		}

		public ProjectDataModul(Stream modulStream)
			: base(modulStream)
		{
			// _Modulnr here is whatever the base constructor read from the stream, so a stream
			// holding any other module is rejected. 115 is not assigned afterwards because it
			// already matches.
			if (this._Modulnr != 115)
			{
				throw new NotImplementedException();
			}

			this._CPU1 = true;
			this._CPU2 = false;
		}

		#region Properties

		/// <summary>
		/// The setter discards values, so the module number and the CPU flags below keep what the
		/// constructors set.
		/// </summary>
		public override UInt32 ModulNumber
		{
			set { /* ignore */ }
			get { return this._Modulnr; }
		}

		public override bool CPU1
		{
			set { /* ignore */ }
			get { return this._CPU1; }
		}

		public override bool CPU2
		{
			set { /* ignore */ }
			get { return this._CPU2; }
		}

		#endregion

		/// <summary>
		/// Dekomprimiert die Binärdaten im Modul.
		/// </summary>
		/// <returns>Inhalt des Moduls</returns>
		public MemoryStream Decompress()
		{
			// The path is the application start folder joined with the pathSevenZip setting. It is
			// read on every call, which lets the test stubs check that the read happens.
			string libPath = Application.StartupPath + "\\" + (string)_AppSettingsReaderWrap.GetValue("pathSevenZip", typeof(string));
			// SetLibraryPath acts on SevenZipBase as a whole, not on one extractor.
			_SevenZipExtractorWrap.SetLibraryPath(libPath);

			MemoryStream inStream = new MemoryStream(this.BinData);
			// Drops the last 8 bytes before extraction. Compress appends the module number and a
			// CRC after the archive, and ProjectIdModule's sizes (20-byte payload, 28 bytes
			// stored) put that overhead at 8 bytes. A BinData shorter than 8 bytes makes SetLength
			// throw.
			inStream.SetLength(inStream.Length - 8);
			MemoryStream outStream = new MemoryStream();

			// Index 0 takes the first entry; a BZip2 stream from Compress holds a single one.
			_SevenZipExtractorWrap.ExtractFile(inStream, 0, outStream);

			// Rewinds so the caller reads from the start, since writing leaves the position at the
			// end; the test asserts position 0.
			outStream.Position = 0;
			return outStream;
		}

		/// <summary>
		/// Komprimiert ein Array von 8bit-Integern.
		/// </summary>
		/// <param name="data">Daten, die Komprimiert werden sollen.</param>
		public void Compress(byte[] data)
		{
			string libPath = Application.StartupPath + "\\" + (string)_AppSettingsReaderWrap.GetValue("pathSevenZip", typeof(string));
			_SevenZipCompressorWrap.SetLibraryPath(libPath);
			// Only format and level are set. CompressionMethod is left at the library default, and
			// the test asserts it is never assigned.
			_SevenZipCompressorWrap.ArchiveFormat = OutArchiveFormat.BZip2;
			_SevenZipCompressorWrap.CompressionLevel = CompressionLevel.Normal;

			MemoryStream inStream = new MemoryStream(data);
			MemoryStream outStream = new MemoryStream();

			_SevenZipCompressorWrap.CompressStream(inStream, outStream);

			// Replaces any previous BinData. The compressed bytes are followed by module number
			// 115 and then the CRC, which is the tail that Decompress trims.
			this._BinData = new BinaryData(outStream);
			this._BinData.AddModuleNr(115);
			this._BinData.AddCRC();
		}

		#region Wrappers

		/// <summary>
		/// These fields are public and static, so every instance shares them. A test that assigns a
		/// stub changes them for all later calls in the process.
		/// </summary>
		public static IAppSettingsReader _AppSettingsReaderWrap = new ProjectDataModulAppSettingsReader();
		public static ISevenZipCompressor _SevenZipCompressorWrap = new ProjectDataModulSevenZipCompressor();
		public static ISevenZipExtractor _SevenZipExtractorWrap = new ProjectDataModulSevenZipEtractor();

		/// <summary>
		/// Wrapper Klasse für ApplicationSettingsReader.
		/// </summary>
		private class ProjectDataModulAppSettingsReader : AppSettingsReader, IAppSettingsReader { }

		/// <summary>
		/// Wrapper Klasse für SevenZipCompressor.
		/// </summary>
		private class ProjectDataModulSevenZipCompressor : ISevenZipCompressor
		{
			private SevenZipCompressor _Compressor;
			/// <summary>
			/// Creates the compressor on first use, so settings made through the properties persist
			/// on one instance for the wrapper's lifetime.
			/// </summary>
			private SevenZipCompressor compressor
			{
				get
				{
					if (this._Compressor == null)
						this._Compressor = new SevenZipCompressor();
					return this._Compressor;
				}
			}

			public OutArchiveFormat ArchiveFormat
			{
				get { return compressor.ArchiveFormat; }
				set { compressor.ArchiveFormat = value; }
			}

			public CompressionLevel CompressionLevel
			{
				get { return compressor.CompressionLevel; }
				set { compressor.CompressionLevel= value; }
			}

			public CompressionMethod CompressionMethod
			{
				get { return compressor.CompressionMethod; }
				set { compressor.CompressionMethod = value; }
			}

			public void CompressStream(Stream inStream, Stream outStream)
			{
				compressor.CompressStream(inStream, outStream);
			}

			public void SetLibraryPath(string libraryPath)
			{
				// Static call: the path applies to the whole SevenZip library, shared by the
				// compressor and extractor wrappers.
				SevenZipBase.SetLibraryPath(libraryPath);
			}
		}

		/// <summary>
		/// Wrapper Klasse für SevenZipEtractor.
		/// </summary>
		private class ProjectDataModulSevenZipEtractor : ISevenZipExtractor
		{
			public void SetLibraryPath(string libraryPath)
			{
				SevenZipBase.SetLibraryPath(libraryPath);
			}

			public void ExtractFile(Stream inStream, int index, Stream outStream)
			{
				// A new extractor is built on every call and reads the given stream as an archive.
				SevenZipExtractor extractor = new SevenZipExtractor(inStream);
				extractor.ExtractFile(index, outStream);
			}
		}

		#endregion

		#region Test Driver

		/// <summary>
		/// Implementiert die Einheitentests für die Klasse ProjectDateModul.
		/// </summary>
		[TestFixture]
		public class TestProjectDataModul
		{
			[Test]
			public void Test_Compress()
			{
				// The input bytes and the canned output the stub hands back; since no library
				// runs, the output need not be a real BZip2 result.
				byte[] origBinData = { 0x01, 0x5C, 0x17, 0x2E, 0x05, 0x06, 0x07, 0x08, 0x22, 0x03, 0x17 };
				byte[] origCompressedData = { 0x2D, 0x02, 0x21, 0x06, 0x55, 0x06, 0x07, 0x1C };

				BinaryData testResultBinData = new BinaryData(origCompressedData);
				testResultBinData.AddModuleNr(115);
				testResultBinData.AddCRC();

				ProjectDataModul cut = new ProjectDataModul();

				AppSettingsReaderWrapStub appSettingsReaderStub = new AppSettingsReaderWrapStub();
				SevenZipCompressorWrapStub sevenZipCompressorStub = new SevenZipCompressorWrapStub();

				// Replaces the static wrappers so that Compress talks to stubs; the extractor
				// wrapper is left unchanged.
				ProjectDataModul._AppSettingsReaderWrap = appSettingsReaderStub;
				ProjectDataModul._SevenZipCompressorWrap = sevenZipCompressorStub;

				string testLibPath = Application.StartupPath + "\\" + appSettingsReaderStub.ValuePathSevenZip;

				MemoryStream testInStream = new MemoryStream(origBinData);
				testInStream.SetLength(testInStream.Length);
				MemoryStream testOutStream = new MemoryStream(origCompressedData);
				sevenZipCompressorStub.Test_CompressStreamOut = testOutStream;

				cut.Compress(origBinData);

				Assert.IsTrue(appSettingsReaderStub.IsValuePathSevenZipCalled,
					"Path zu 7zip.dll muss aus AppSettings gelesen werden");
				Assert.AreEqual(testLibPath, sevenZipCompressorStub.Test_SetLibraryPath,
					"Falscher 7zip Pfad wurde an SevenzipCompressorWrap übergeben");

				Assert.AreEqual(OutArchiveFormat.BZip2, sevenZipCompressorStub.ArchiveFormat,
					"ArchiveFormat in SevenZipCompressorWrap muss gesetzt werden");
				Assert.AreEqual(CompressionLevel.Normal, sevenZipCompressorStub.CompressionLevel,
					"CompressionLevel in SevenZipCompressorWrap muss gesetzt werden");
				Assert.AreEqual(0, sevenZipCompressorStub.TestCompressionMethodSets,
					"CompressionMethod darf nicht gesetzt werden");

				Assert.AreEqual(testInStream.Length, sevenZipCompressorStub.Test_CompressStreamIn.Length,
					"Falsche Eingangsdaten wurde an CompressStream Methode übergeben");
				bool inputStreamOk = true;
				for (long pos = 0; pos < testInStream.Length; pos++)
				{
					if (testInStream.ReadByte() != sevenZipCompressorStub.Test_CompressStreamIn.ReadByte())
					{
						inputStreamOk = false;
						break;
					}
				}
				Assert.IsTrue(inputStreamOk,
					"Falsche Eingangsdaten wurde an CompressStream Methode übergeben");

				// The expected BinData is the stub's output plus module number 115 and the CRC,
				// built the same way Compress builds it.
				Assert.AreEqual(testResultBinData.ToByteArray(), cut.BinData,
					"Binärdaten aus CompressStream Methode soll unter Bindata gespeichert werden");
			}

			[Test]
			public void Test_Decompress()
			{
				byte[] origBinData = { 0x01, 0x5C, 0x17, 0x2E, 0x05, 0x06, 0x07, 0x08, 0x22, 0x03, 0x17 };
				MemoryStream testResultOrigData = new MemoryStream(origBinData);

				byte[] origCompressedData = { 0x2, 3, 46, 15, 6, 8, 0x22, 3, 0x17, 0x36, 0x22, 0x17, 0x2D, 6, 0x0C, 9 };
				MemoryStream testInputCompressedData = new MemoryStream(origCompressedData);

				BinaryData origBinaryData = new BinaryData(origCompressedData);
				origBinaryData.AddModuleNr(115);
				origBinaryData.AddCRC();

				ProjectDataModul cut = new ProjectDataModul();
				// Sets BinData directly, with the module number and CRC appended, so Decompress
				// has 8 trailing bytes to trim.
				cut._BinData = origBinaryData;

				AppSettingsReaderWrapStub appSettingsReaderStub = new AppSettingsReaderWrapStub();
				SevenZipExtractorWrapStub sevenZipExtractorStub = new SevenZipExtractorWrapStub();

				sevenZipExtractorStub.Test_ExtractFileStreamOut = testResultOrigData;

				ProjectDataModul._AppSettingsReaderWrap = appSettingsReaderStub;
				ProjectDataModul._SevenZipExtractorWrap = sevenZipExtractorStub;

				string testLibPath = Application.StartupPath + "\\" + appSettingsReaderStub.ValuePathSevenZip;

				MemoryStream result = cut.Decompress();

				// Aufzurufende Methoden des Wrapper müssen aufgerufen werden/Argumente stimmen
				Assert.IsTrue(appSettingsReaderStub.IsValuePathSevenZipCalled,
					"Path zu 7zip.dll muss aus AppSettings gelesen werden");
				Assert.AreEqual(testLibPath, sevenZipExtractorStub.Test_SetLibraryPath,
					"Falscher 7zip Pfad wurde an SevenzipCompressorWrap übergeben");
				Assert.AreEqual(testInputCompressedData, sevenZipExtractorStub.Test_ExtractFileStreamIn,
					"Falsche Parameterwert wurde an Extract Methode übergeben");
				Assert.AreEqual(0, sevenZipExtractorStub.Test_ExtractFileIndex,
					"Falsche Parameterwert wurde an Extract Methode übergeben");

				// Werden vom Modul berechnete Daten korrekt zurückgegeben?
				Assert.AreEqual(0, result.Position, "StreamPosition muss auf 0 gesetzt werden");
				// The length check and the byte-by-byte loop compare the returned stream with
				// testResultOrigData, the content the stub was given to produce.
				Assert.AreEqual(testResultOrigData.Length, result.Length, "Falsche Ausgangsdaten wurde zurückgeben");
				bool resultOk = true;
				for (long pos = 0; pos < testResultOrigData.Length; pos++)
				{
					if (testResultOrigData.ReadByte() != result.ReadByte())
					{
						resultOk = false;
						break;
					}
				}
				Assert.IsTrue(resultOk, "Falsche Ausgangsdaten wurde zurückgeben");
			}
		}

		#endregion
	}
}
