using System;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Binary;
using System.IO;
using NUnit.Framework;
using System.Reflection;

namespace Cyvofen.Fmsc.Modules.ProjectData
{
	/// <summary>
	///		Datenmodul der Kommunikationsschnittstelle, 
	///		welches jedem Projektkonfigurationsdatensatz hinzugefügt wird.
	/// </summary>
	public class ProjectIdModule : Modul, IProjectIdModule
	{
		#region Constructor
		
		/// <summary>
		///		Konstruktor
		/// </summary>
		/// <param name="data">
		///		<para>
		///			Entweder eine ProjectId, oder das gesamte Modul in binärer Form
		///		</para>
		///		<para>
		///			<list type="table">
		///				<listheader>
		///					<term>data</term>
		///					<description>sourceType = </description>
		///					<description>Konsequenz</description>
		///				</listheader>
		///				<item>
		///					<term>Null-Pointer</term>
		///					<description>ProjectHash||BinaryData</description>
		///					<description>Error-Exception [Id=1(Method); Id=1(Error)]</description>
		///				</item>
		///				<item>
		///					<term>ProjectHash(Länge &lt; 20)</term>
		///					<description>ProjectHash</description>
		///					<description>Error-Exception [Id=1(Method); Id=2(Error)]</description>
		///				</item>
		///				<item>
		///					<term>ProjectHash(Länge &gt; 20)</term>
		///					<description>ProjectHash</description>
		///					<description>Error-Exception [Id=1(Method); Id=3(Error)]</description>
		///				</item>
		///				<item>
		///					<term>BinaryData(Länge &lt; 28)</term>
		///					<description>BinaryData</description>
		///					<description>Error-Exception [Id=1(Method); Id=4(Error)]</description>
		///				</item>
		///				<item>
		///					<term>BinaryData(Länge &gt; 28)</term>
		///					<description>BinaryData</description>
		///					<description>Error-Exception [Id=1(Method); Id=5(Error)]</description>
		///				</item>
		///				<item>
		///					<term>BinaryData(Länge == 28)</term>
		///					<description>BinaryData</description>
		///					<description>Alles läuft gut!</description>
		///				</item>
		///			</list>
		///		</para>
		/// </param>
		/// <param name="sourceType">
		///		<para>
		///			<list type="table">
		///				<listheader>
		///					<term>SourceType</term>
		///					<description>Konsequenz</description>
		///				</listheader>
		///				<item>
		///					<term>BinaryData</term>
		///					<description>
		///						Die Datenstruktur in der ProjectId wird aus dem übergebenen 
		///						Byte-Array entnommen.
		///					</description>
		///				</item>
		///				<item>
		///					<term>ProjectHash</term>
		///					<description>
		///						Die Datenstruktur der CFEN230 muwird selbst aufgebaut. Dabei wird 
		///						das übergebene Byte-Array als ProjectHash behandlet.
		///					</description>
		///				</item>
		///			</list>
		///		</para>
		/// </param>
		public ProjectIdModule(byte[] data, SourceType sourceType)
		{

			// A null check comes before everything else, so null is reported as error 1 whatever
			// the sourceType is.
			if (data == null)
			{
				throw new FE_ErrorException(new Error(_ErrorConfig, 1, 1));
			}
			// A sourceType value outside the enum matches no case. The hash and BinData are then
			// left unset, while the CPU flags and the module number are still set below.
			switch (sourceType)
			{
				case SourceType.ProjectHash:
					/*
					 * die CFEN230 wird erstellt, indem die ProjectId in ein zwanzig Byte 
					 * großen Array gespeichert wird
					 */
					// Fehlerbehandlung
					if (data.Length < ProjectIdLength)
					{
						throw new FE_ErrorException(new Error(_ErrorConfig, 2, 1));
					}
					if (data.Length > ProjectIdLength)
					{
						throw new FE_ErrorException(new Error(_ErrorConfig, 3, 1));
					}
					// The caller's array is kept as the hash, not copied, so changing it
					// afterwards also changes ProjectHash.
					this._ProjectHash = data;
					this._BinData = new BinaryData(data);
					// Number 106 and then the CRC are appended after the 20 hash bytes. This makes
					// the 28 bytes of BinDataSizeWithOverhead: 20 + 4 + 4.
					this._BinData.AddModuleNr(106u);
					this._BinData.AddCRC();
					break;

				case SourceType.BinaryData:
					/*
					 * die CFEN230 wird aus übergebenen 28 Byte Array erstellt
					 */
					// Fehlerbehandlung
					if (data.Length < BinDataSizeWithOverhead)
					{
						throw new FE_ErrorException(new Error(_ErrorConfig, 4, 1));
					}
					if (data.Length > BinDataSizeWithOverhead)
					{
						throw new FE_ErrorException(new Error(_ErrorConfig, 5, 1));
					}
					this._BinData = new BinaryData(data);
					// The stored CRC is compared with the computed one, so random 28 bytes are
					// refused with error 6. The unit test relies on this.
					if (this._BinData.CRCist != this._BinData.CRCsoll)
					{
						throw new FE_ErrorException(new Error(_ErrorConfig, 6, 1));
					}
					/*
					 * Aus den Binärdaten wird die ProjektId extrahiert und in 
					 * ProjectHash gespeichert.
					 */
					this._ProjectHash = new byte[ProjectIdLength];
					// The hash is the first 20 bytes. The module number and the CRC follow it and
					// are not part of the hash.
					Array.Copy(data, this._ProjectHash, ProjectIdLength);
					break;
			}
			// Whatever the source, the module runs on both CPUs, is not page-aligned, and carries
			// number 106.
			this._CPU1 = true;
			this._CPU2 = true;
			this._PageAlign = false;
			this._Modulnr = 106u;
		}

		/// <summary>
		///		Konstruktor
		/// </summary>
		/// <param name="moduleStream">
		///		binäre Datendarstellung eines ProjectIdModule Objekt
		/// </param>
		public ProjectIdModule(Stream moduleStream)
			: base(moduleStream)
		{
			// The method id for this constructor is 2, which keeps its errors apart from the
			// byte-array constructor's method id 1.
			if (base.ModulNumber != 106u)
			{
				throw new FE_InvalidDataException(new Error(_ErrorConfig, 1, 2));
			}
			// The length is checked against BinData taken from the stream. The stream test passes
			// a 20-byte payload through GenerateStream and expects it to be accepted, so the two
			// must agree on what BinData holds.
			if (base.BinData.Length != BinDataSizeWithOverhead)
			{
				throw new FE_InvalidDataException(new Error(_ErrorConfig, 2, 2));
			}
			this._ProjectHash = new Byte[ProjectIdLength];
			// Only the first 20 bytes are taken as the hash, so at least that many bytes must be
			// present.
			Array.Copy(base.BinData, this._ProjectHash, ProjectIdLength);
		}

		/// <summary>
		///		Konstruktor
		/// </summary>
		/// <param name="binData">
		///		binäre Datendarstellung eines ProjectIdModule Objekt
		/// </param>
		public ProjectIdModule(byte[] binData)
			: this(binData, SourceType.BinaryData){ }
		#endregion

		#region Constant
		/// <summary>
		///		Konstant beschreibt die Byte-Länge, welche ein ProjectHash zum 
		///		Zeitpunkt (26.04.2012) in Anspruch nimmt
		/// </summary>
		public const UInt32 ProjectIdLength = 20;
		/// <summary>
		///		Konstant beschreibt die Byte-Länge des ProjectIdModule mit allen Overhead (Längenoverhead und Prüfsumme)
		/// </summary>
		public const UInt32 BinDataSizeWithOverhead = 28;
		#endregion

		#region Enums
		/// <summary>
		///		Art der an den Konstruktor übergebenen Daten
		/// </summary>
		public enum SourceType : int
		{
			ProjectHash = 0,
			BinaryData = 1,
		}
		#endregion

		#region Properties
		/// <summary>
		///		Zugriff auf den zwanzig Byte großen Array, welcher die Projekt-Id enthält
		/// </summary>
		public byte[] ProjectHash
		{
			get
			{
				return this._ProjectHash;
			}
		}
		#endregion

		/// <summary>
		/// The hash is set by every constructor once its input has been checked. Only a sourceType
		/// outside the enum leaves it null.
		/// </summary>
		private byte[] _ProjectHash;

		/// <summary>
		///		Stream, welcher den XMl-String enthält.
		///		Darin enthalten sind die Fehlerinformationen für verschiedene Programmfehler.
		/// </summary>
		private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

		/// <summary>
		///		Konfigurations-Daten für das Erzeugen von Fehler-Objekten; 
		///		Initialisiere die private Klasse.
		/// </summary>
		private ErrorConfig _ErrorConfig = new ErrorConfig(errStream, "CallaTia", 160u);

		#region Unit-Test
		[TestFixture]
		private class ProjectIdModuleTest
		{
			#region Testmethoden
			/// <summary>
			/// Parameter für den SourceType dürfen nicht falsch sein.
			/// Fehlerbehandlung wird durchgeführt.
			/// Fehler-Klassen-ID = 160,
			/// Fehler-Methoden-ID = 1,
			/// Fehler-ID = 1
			/// </summary>
			[Test]
			public void Test_ProjectIdModule_Constructor_InvalidParameter()
			{
				#region ProjectHash-Exceptions
				bool cause = false;

				try
				{
					ProjectIdModule cut = new ProjectIdModule(null, SourceType.ProjectHash);
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e,
						"FE_ErrorException erwartet");
					Assert.AreEqual(160, ((FE_ErrorException)e).error.ClassID,
						"Es wurde die falsche Class-Id gesetzt");
					Assert.AreEqual(1, ((FE_ErrorException)e).error.MethodID,
						"Es wurde die falsche Method-Id gesetzt");
					Assert.AreEqual(1, ((FE_ErrorException)e).error.ErrorID,
						"Es wurde die falsche Error-Id gesetzt ");
					cause = true;
				}
				Assert.IsTrue(cause,
					"FE_ErrorException erwartet: Null-Pointer auf Übergabe-Parameter-1 (data)");
				#endregion
			}
			/// <summary>
			/// ①	Die Projekt-Id wird aus dem Array ausgelesen.
			/// ②	Sie wird im Modul gespeichert.
			/// ③	Außerdem wird eine Modul-Nummer für ProjectIdModule gesetzt.
			/// </summary>
			[Test]
			public void Test_ProjectIdModule_Constructor_WithProjectHash()
			{
				#region ProjectHash-Exceptions
				bool cause = false;
				ProjectIdModule cut;
				byte[] arrayRandomFake;

				try
				{
					arrayRandomFake = generateRandomFakeByteArray(
						ProjectIdModule.ProjectIdLength - 3);
					cut = new ProjectIdModule(arrayRandomFake, SourceType.ProjectHash);
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e,
						"FE_ErrorException erwartet");
					Assert.AreEqual(160, ((FE_ErrorException)e).error.ClassID,
						"Es wurde die falsche Class-Id gesetzt");
					Assert.AreEqual(1, ((FE_ErrorException)e).error.MethodID,
						"Es wurde die falsche Method-Id gesetzt");
					Assert.AreEqual(2, ((FE_ErrorException)e).error.ErrorID,
						"Es wurde die falsche Error-Id gesetzt");
					cause = true;
				}
				Assert.IsTrue(cause,
					"FE_ErrorException erwartet: Übergabe eines Byte-Array, welches eine zu kleine Länge hat");

				cause = false;
				try
				{
					arrayRandomFake = generateRandomFakeByteArray(
						ProjectIdModule.ProjectIdLength + 3);
					cut = new ProjectIdModule(arrayRandomFake, SourceType.ProjectHash);
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e,
						"FE_ErrorException erwartet");
					Assert.AreEqual(160, ((FE_ErrorException)e).error.ClassID,
						"Es wurde die falsche Class-Id gesetzt");
					Assert.AreEqual(1, ((FE_ErrorException)e).error.MethodID,
						"Es wurde die falsche Method-Id gesetzt");
					Assert.AreEqual(3, ((FE_ErrorException)e).error.ErrorID,
						"Es wurde die falsche Error-Id gesetzt");
					cause = true;
				}
				Assert.IsTrue(cause,
					"FE_ErrorException erwartet: Übergabe eines Byte-Array, welches eine zu große Länge hat");
				#endregion

				/*
				 * Testvektoren für einen gesundes Byte-Array (sourceType = ProjectHash)
				 * 1. Testvektor: ✔ ProjectHash mit Länge = 20
				 */
				arrayRandomFake = generateRandomFakeByteArray(ProjectIdModule.ProjectIdLength);

				cut = new ProjectIdModule(arrayRandomFake, SourceType.ProjectHash);

				//引数で与えたハッシュと与えたハッシュが同じであることを確認。
				Assert.AreEqual(ProjectIdModule.ProjectIdLength, cut.ProjectHash.Length,
					"Der ProjectHash weist eine falsche Länge auf");
				CollectionAssert.AreEqual(arrayRandomFake, cut.ProjectHash,
					"Der ProjectHash entspricht nicht dem im Konstruktor übergebenen");
				
				/*
				 * Assertion-Block
				 * Das generierte BinData in der CFEN230 muss für den Testvektor identisch sein mit den 
				 * Daten, welche aus den erwarteten Rohdaten erzeugt worden sind.
				 */
				BinaryData verifyBinData = new BinaryData();
				verifyBinData.Add(arrayRandomFake);
				verifyBinData.AddModuleNr(106u);
				verifyBinData.AddCRC();

				Assert.AreEqual(BinDataSizeWithOverhead, cut.BinData.Length,
					"Die BinaryData weist eine falsche Länge auf");
				CollectionAssert.AreEqual(verifyBinData.ToByteArray(), cut.BinData,
					"Die BinaryData enthalten falsche Werte");

				// Weitere modulspezifische Verifizierungsmaßnahmen
				verifyModuleSpecificProperties(cut);
			}

			/// <summary>
			/// Aus der übergebenen Binärdatenstruktur wird das BinaryData-Objekt und 
			/// die ProjectId extrahiert. Die ProjectId ist vollständig.
			/// </summary>
			[Test]
			public void Test_ProjectIdModule_Constructor_WithBinaryData()
			{
				#region BinaryData-Exceptions
				bool cause = false;
				ProjectIdModule cut;
				byte[] arrayRandomFake;

				try
				{
					arrayRandomFake = generateRandomFakeByteArray(
						ProjectIdModule.ProjectIdLength + 5);
					// 25 bytes is shorter than 28, so error 4 is expected. The length check runs
					// before any CRC check.
					cut = new ProjectIdModule(arrayRandomFake, SourceType.BinaryData);
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e,
						"FE_ErrorException erwartet");
					Assert.AreEqual(160, ((FE_ErrorException)e).error.ClassID,
						"Es wurde die falsche Class-Id gesetzt");
					Assert.AreEqual(1, ((FE_ErrorException)e).error.MethodID,
						"Es wurde die falsche Method-Id gesetzt");
					Assert.AreEqual(4, ((FE_ErrorException)e).error.ErrorID,
						"Es wurde die falsche Error-Id gesetzt");
					cause = true;
				}
				Assert.IsTrue(cause,
					"FE_ErrorException erwartet: Übergabe eines Byte-Array, welches eine zu kleine Länge hat");
				
				cause = false;
				try
				{
					arrayRandomFake = generateRandomFakeByteArray(
						ProjectIdModule.ProjectIdLength + 11);
					// 31 bytes is longer than 28, so error 5 is expected.
					cut = new ProjectIdModule(arrayRandomFake, SourceType.BinaryData);
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e,
						"FE_ErrorException erwartet");
					Assert.AreEqual(160, ((FE_ErrorException)e).error.ClassID,
						"Es wurde die falsche Class-Id gesetzt");
					Assert.AreEqual(1, ((FE_ErrorException)e).error.MethodID,
						"Es wurde die falsche Method-Id gesetzt");
					Assert.AreEqual(5, ((FE_ErrorException)e).error.ErrorID,
						"Es wurde die falsche Error-Id gesetzt");
					cause = true;
				}
				Assert.IsTrue(cause,
					"FE_ErrorException erwartet: Übergabe eines Byte-Array, welches eine zu große Länge hat");

				arrayRandomFake = generateRandomFakeByteArray(
					ProjectIdModule.BinDataSizeWithOverhead);
				cause = false;
				try
				{
					// A random 28-byte array passes the length checks but almost never holds a
					// matching CRC, so error 6 is expected.
					cut = new ProjectIdModule(arrayRandomFake, SourceType.BinaryData);
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_ErrorException), e,
						"FE_ErrorException erwartet");
					Assert.AreEqual(160, ((FE_ErrorException)e).error.ClassID,
						"Es wurde die falsche Class-Id gesetzt");
					Assert.AreEqual(1, ((FE_ErrorException)e).error.MethodID,
						"Es wurde die falsche Method-Id gesetzt");
					Assert.AreEqual(6, ((FE_ErrorException)e).error.ErrorID,
						"Es wurde die falsche Error-Id gesetzt");
					cause = true;
				}
				Assert.IsTrue(cause,
					"FE_ErrorException erwartet: Übergabe eines Byte-Array, bei welchem Daten und CRC-32 nicht zueinander passen");
				#endregion

				/*
				 * Testvektoren für einen gesundes Byte-Array (sourceType = BinaryData)
				 */
				BinaryData referenceBinData = new BinaryData();

				#region Test-Vektor: 01
				// 1. ✔ Vollständig gefüllte ProjektId ist vorhanden

				referenceBinData.Add(generateRandomFakeByteArray(ProjectIdModule.ProjectIdLength));
				referenceBinData.AddModuleNr(106u);
				referenceBinData.AddCRC();

				arrayRandomFake = referenceBinData.ToByteArray();
				cut = new ProjectIdModule(arrayRandomFake, SourceType.BinaryData);

				// Assertion-Blöcke
				Assert.AreEqual(ProjectIdModule.BinDataSizeWithOverhead, cut.BinData.Length,
					"Die BinaryData weist eine falsche Länge auf");
				CollectionAssert.AreEqual(arrayRandomFake, cut.BinData,
					"Die BinaryData enthalten falsche Werte");

				byte[] referenceProjectHash = new Byte[ProjectIdModule.ProjectIdLength];
				Array.Copy(arrayRandomFake, referenceProjectHash, ProjectIdModule.ProjectIdLength);

				Assert.AreEqual(ProjectIdModule.ProjectIdLength, cut.ProjectHash.Length,
					"Der ProjectHash weist eine falsche Länge auf");
				CollectionAssert.AreEqual(referenceProjectHash, cut.ProjectHash,
					"Der ProjectHash liefert falsche Werte");

				// Weitere modulspezifische Verifizierungsmaßnahmen
				verifyModuleSpecificProperties(cut);
				#endregion
			}
			
			/// <summary>
			/// Konstruktor von ProjectIdModule wird mit einem Stream, welcher das Modul ProjectId enthält, aufegrufen,
			/// daraufhin wird der Projekt-Id und die Binär-Daten aus dem Stream zurückgewonnen.
			/// </summary>
			/// <remarks>
			/// ① ModuleNumber wird auf einen anderen Wert setzt, als der von der ProjektId-Modul,
			/// Fehler wird geworfen.
			/// ② Binärdaten werden im Stream länger als 28bytes gesetzt, Fehler wird geworfen.
			/// ③ ModuleNumber wird richtig gesetzt und die Binär-Daten werden auf 20bytes gekürzt,
			/// das Modul wird richtig erzeugt.
			/// </remarks>
			[Test]
			public void Test_ProjectIdModule_Constructor_WithStream()
			{
				byte[] randomBytearray = generateBinaryDataWithRandomContent(
					ProjectIdModule.ProjectIdLength);
				Stream moduleStream = Modul.Test_Modul.GenerateStream(
					107u, false, false, true, true, randomBytearray);

				bool cause = false;
				try
				{
					ProjectIdModule cut = new ProjectIdModule(moduleStream);
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_InvalidDataException), e,
						"FE_InvalidDataException erwartet");
					Assert.AreEqual(160, ((FE_ErrorException)e).error.ClassID,
						"Falsche Class-ID gesetzt");
					Assert.AreEqual(2, ((FE_ErrorException)e).error.MethodID,
						"Falsche Method-ID gesetzt");
					Assert.AreEqual(1, ((FE_ErrorException)e).error.ErrorID,
						"Falsche Error-ID gesetzt");

					cause = true;
				}
				Assert.IsTrue(cause,
					"FE_InvalidDataException erwartet: Stream enthält eine falsche Modul-Nummer");

				// A 21-byte payload is one byte longer than a hash, which must lead to the
				// wrong-length error 2.
				randomBytearray = generateBinaryDataWithRandomContent(21);
				moduleStream = Modul.Test_Modul.GenerateStream(
					106u, false, false, true, true, randomBytearray);
				cause = false;
				try
				{
					ProjectIdModule cut = new ProjectIdModule(moduleStream);
				}
				catch (Exception e)
				{
					Assert.IsInstanceOf(typeof(FE_InvalidDataException), e,
						"FE_InvalidDataException erwartet");
					Assert.AreEqual(160, ((FE_ErrorException)e).error.ClassID,
						"Falsche Class-ID gesetzt");
					Assert.AreEqual(2, ((FE_ErrorException)e).error.MethodID,
						"Falsche Method-ID gesetzt");
					Assert.AreEqual(2, ((FE_ErrorException)e).error.ErrorID,
						"Falsche Error-ID gesetzt");

					cause = true;
				}
				Assert.IsTrue(cause,
					"FE_InvalidDataException erwartet: Die Binär-Daten weisen eine falsche Länge auf");

				randomBytearray = generateBinaryDataWithRandomContent(
					ProjectIdModule.ProjectIdLength);
				moduleStream = Modul.Test_Modul.GenerateStream(
					106u, false, false, true, true, randomBytearray);
				
				ProjectIdModule cut2 = new ProjectIdModule(moduleStream);
				Assert.AreEqual(randomBytearray.Length, cut2.BinData.Length,
					"Die Länge der im Modul gespeicherten Binär-Daten entspricht " +
					"nicht der Länge der Binär-Daten im Stream");
				CollectionAssert.AreEqual(randomBytearray, cut2.BinData,
					"Die im Modul gespeicherten Binär-Daten entsprechen nicht " +
					"den im Stream gespeicherten Binär-Daten");

				byte[] referenceByteArray = new Byte[ProjectIdModule.ProjectIdLength];
				Array.Copy(randomBytearray, referenceByteArray, 20);
				CollectionAssert.AreEqual(referenceByteArray, cut2.ProjectHash,
					"Die ProjectId wird falsch aus den Binär-Daten wiederhergestellt");
					
			}

			#endregion

			#region Hilfsmethoden
		
			/// <summary>
			///		Erzeugung eines Arrays mit zufällig generierten Variablenwerten 
			///		vom Typ byte.
			/// </summary>
			/// <param name="arrayLength">
			///		Länge des zu erstellenden Array.
			/// </param>
			/// <returns>
			///		Byte-Array mit zufällig generierten Variablenwerten.
			/// </returns>
			private byte[] generateRandomFakeByteArray(UInt32 arrayLength)
			{
				byte[] fakeByteArray = new byte[arrayLength];
				// A new Random is seeded from the clock. Arrays made in quick succession can
				// therefore repeat their contents, which these tests put up with.
				Random rand = new Random();

				rand.NextBytes(fakeByteArray);
				return fakeByteArray;
			}

			/// <summary>
			///		Erzeugung eines Byte-Array, welches eine binäre Datenstruktur enthält,
			///		die einem ProjectIdModule-Objekt gleichkommt. 
			///		Der Inhalt der ProjektId entspricht jedoch mit 
			///		<see cref="generateRandomFakeByteArray"/> generierten Werten.
			/// </summary>
			/// <param name="lengthWithoutOverhead">
			///		Länge der ProjektId ohne Overhead
			/// </param>
			/// <returns>
			///		binäre Datenstruktur in Byte-Array,
			///		welcher der Verwendung in der Konstruktor-Initalisierung 
			///		zum ProjectIdModule dient.
			/// </returns>
			private byte[] generateBinaryDataWithRandomContent(UInt32 lengthWithoutOverhead)
			{
				BinaryData referenceBinData = new BinaryData();
				referenceBinData.Add(generateRandomFakeByteArray(lengthWithoutOverhead));
				referenceBinData.AddModuleNr(106u);
				referenceBinData.AddCRC();

				return referenceBinData.ToByteArray();
			}

			/// <summary>
			///		Assertion der modulspezifischen Unterschiede
			///		<example>
			///			<term>ModuleNumber</term>
			///			<description>ist für ProjectIdModule 106u</description>
			///			<term>PageAlign</term>
			///			<description>ist für das ProjectIdModule unrelevant</description>
			///		</example>
			/// </summary>
			/// <param name="cut">
			///		ProjectIdModule Object
			/// </param>
			private void verifyModuleSpecificProperties(ProjectIdModule cut)
			{
				Assert.IsTrue(cut.CPU1, "Die Property-CPU1 muss gesetzt werden");
				Assert.IsTrue(cut.CPU2, "Die Property-CPU2 muss gesetzt werden");
				Assert.AreEqual(106u, cut.ModulNumber, "Es wurde eine falsche ModuleNumber gesetzt");
				Assert.IsFalse(cut.PageAlign, "Die Property-PageAlign darf nicht gesetzt werden");
			}

			#endregion
		}
		#endregion
	}
}
