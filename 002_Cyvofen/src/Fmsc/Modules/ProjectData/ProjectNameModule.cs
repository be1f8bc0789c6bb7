/*
 * Holds a project name together with its binary form: a length byte, the name's UTF-8 bytes, a
 * module number and a CRC. The string constructor checks and encodes the name. The byte-array
 * constructor checks the size limits and the CRC, then decodes the name from the leading length
 * byte. The stream constructor lets the base class read the module, then checks the module number
 * and that the name is not empty. Each rejected input throws an exception carrying an Error built
 * from the shared ErrorConfig, with an error code and a code for the constructor that raised it;
 * the nested NUnit fixture pins these codes and checks round-trips.
 */
using System;
using System.Linq;
using System.IO;
using System.Reflection;
using Cyvofen.Core.Binary;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Modules.ProjectData
{
   /// <summary>
   /// Derives from Modul. The constructors fill the base fields _BinData, _Modulnr and the flag
   /// fields, and the tests read them back through BinData, ModulNumber and the flag properties.
   /// </summary>
   public class ProjectNameModule : Modul, IProjectNameModule
   {
      /// <summary>
      /// Static, so the resource is opened once, when the type is initialized, from the executing
      /// assembly; every instance passes this same Stream object to its own ErrorConfig.
      /// </summary>
      private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
      /// <summary>
      /// Instance field initializers run before any constructor body and before the base
      /// constructor call, so this config is ready for the checks that follow base(moduleStream).
      /// The tests expect the error class given here to appear as class ID 161 on every thrown
      /// Error.
      /// </summary>
      private ErrorConfig _ErrorConfig = new ErrorConfig(errStream, "CallaTia", (uint)ErrorClasses.ProjectNameModule);
      /// <summary>
      /// Diese Konstante gibt die minimale Länge an, die der Projekt-Name eines ProjectNameModule annehmen kann. Diese Konstante bezieht sich auf die Länge der managed Zeichenkette.
      /// </summary>
      public const uint ProjectNameMinLength = 1;
      /// <summary>
      /// Diese Konstante gibt die maximale Länge an, die der Projekt-Name eines ProjectNameModule annehmen kann. Diese Konstante bezieht sich auf die Länge der managed Zeichenkette.
      /// </summary>
      public const uint ProjectNameMaxLength = 255;
      /// <summary>
      /// Diese Konstante gibt die Mindestlänge der Binär-Daten eines ProjectNameModule an.
      /// </summary>
      public const UInt32 BinaryDataMinLength = 11;
      /// <summary>
      /// Diese Konstante gibt die maximale Länge der Binär-Daten eines ProjectNameModule an.
      /// </summary>
      public const UInt32 BinaryDataMaxLength = 267;
      /// <summary>
      /// Hier wird der Projektname als managed Zeichenkette gespeichert.
      /// </summary>
      private String _ProjectName;

      /// <summary>
      /// Über diese Property kann der Projektname aus dem ProjectNameModule abgerufen werden.
      /// </summary>
      public String ProjectName { get { return _ProjectName; } }

      /// <summary>
      /// Dieser Konstruktor erzeugt ein ProjectNameModule anhand des übergebenen Namens des Projekts.
      /// Die Modul-Nummer muss getrennt angegeben werden.
      /// </summary>
      /// <param name="projectName">String welcher den Projektnamen als managed Datentyp enthält</param>
      public ProjectNameModule(String projectName)
      {
         // The checks run in a fixed order and the first failure throws. The tests expect method
         // ID 1 for this constructor, with error ID 1 for null, 2 for an empty name and 4 for a
         // name that is too long.
         if (projectName == null)
         {
            throw new FE_ErrorException(new Error(_ErrorConfig,(uint)ErrorCon_ProjectNameMod.NullPointer_ProjectName,(uint)MethodeIds_ProjectNameMod.Con_String));
         }
         // The empty string is caught here, so a zero-length name reports this error and never
         // reaches the minimum-length check below. The test with generateRandomFakeString(0)
         // expects error ID 2 for that reason.
         if (projectName == String.Empty)
         {
            throw new FE_ErrorException(new Error(_ErrorConfig,(uint)ErrorCon_ProjectNameMod.NoDataInItem_ProjectName,(uint)MethodeIds_ProjectNameMod.Con_String));
         }
         if (projectName.Length < ProjectNameMinLength)
         {
            throw new FE_ErrorException(new Error(_ErrorConfig,(uint)ErrorCon_ProjectNameMod.LengthTooSmall_ProjectName,(uint)MethodeIds_ProjectNameMod.Con_String));
         }
         // The limit counts UTF-16 chars, not encoded bytes. A 255-char name with non-ASCII
         // characters encodes to more than 255 bytes, which the byte count check below rejects.
         if (projectName.Length > ProjectNameMaxLength)
         {
            throw new FE_ErrorException(new Error(_ErrorConfig,(uint)ErrorCon_ProjectNameMod.LengthTooBig_ProjectName,(uint)MethodeIds_ProjectNameMod.Con_String));
         }
         // The name is stored before the encoded length is checked. If the byte check below
         // throws, the constructor does not complete and no instance is returned.
         _ProjectName = projectName;
         BinaryData data = new BinaryData();
         // ASCII characters encode to one byte each and other characters to two to four bytes, so
         // the byte count can exceed the character count.
         Byte[] projectNameBytes = System.Text.Encoding.UTF8.GetBytes(projectName);
         // Example: 200 copies of 'ä' pass the 255-character check but encode to 400 bytes, so
         // they are rejected here with the same too-long error ID as the character check.
         if (projectNameBytes.Length > ProjectNameMaxLength)
         {
            throw new FE_ErrorException(new Error(_ErrorConfig,(uint)ErrorCon_ProjectNameMod.LengthTooBig_ProjectName,(uint)MethodeIds_ProjectNameMod.Con_String));
         }
         // After the check above the byte count is at most 255, so the cast to a single length
         // byte cannot wrap.
         data.Add((byte)projectNameBytes.Length);
         // The layout is the length byte first, then the name bytes. The byte-array and stream
         // constructors read the name back from this layout.
         data.Add(projectNameBytes);
         // The module number and then the CRC follow the name. The tests expect the module number
         // as a UInt32 eight bytes before the end of BinData.
         data.AddModuleNr((UInt32)ItemTypeIDs.ProjectName);
         data.AddCRC();
         // Stores the assembled data in the base field. The tests compare BinData byte for byte
         // with data built by hand in the same order.
         _BinData = data;
         // Runs last, so the flags and module number are set only after every check has passed.
         setModuleSpecificProperties();
      }
      /// <summary>
      /// Dieser Konstruktor erzeugt ein ProjectNameModule anhand der übergebenen Binär-Daten.
      /// Die Prüfsumme wird im Konstruktor geprüft und anschließend werden die im Modul gespeicherten Daten abgerufen.
      /// </summary>
      /// <param name="data">Array aus Bytes welche die im Modul enthaltenen Binär-Daten beinhaltet.</param>
      public ProjectNameModule(Byte[] data)
      {
         // The tests expect method ID 2 here, with error ID 1 for null, 2 for fewer than
         // BinaryDataMinLength bytes, 3 for more than BinaryDataMaxLength bytes and 4 for a CRC
         // mismatch.
         if (data == null)
         {
            throw new FE_ErrorException(new Error(_ErrorConfig,(uint)ErrorCon_ProjectNameMod.NullPointer_Data,(uint)MethodeIds_ProjectNameMod.Con_ByteArray));
         }
         // Count() is the LINQ extension on the array and yields its length; the limits are
         // inclusive, so 11 and 267 bytes are accepted.
         if (data.Count() < BinaryDataMinLength)
         {
            throw new FE_ErrorException(new Error(_ErrorConfig,(uint)ErrorCon_ProjectNameMod.LengthTooSmall_Data,(uint)MethodeIds_ProjectNameMod.Con_ByteArray));
         }
         if (data.Count() > BinaryDataMaxLength)
         {
            throw new FE_ErrorException(new Error(_ErrorConfig,(uint)ErrorCon_ProjectNameMod.LengthTooBig_Data,(uint)MethodeIds_ProjectNameMod.Con_ByteArray));
         }
         // The size limits are checked before the bytes are wrapped, so the CRC comparison runs
         // only on arrays of 11 to 267 bytes.
         _BinData = new BinaryData(data);
         // The two CRC values of the wrapped data must be equal. Random bytes, as in the test with
         // 16 generated characters, fail here before the length byte is used.
         if(_BinData.CRCist!=_BinData.CRCsoll)
         {
            throw new FE_ErrorException(new Error(_ErrorConfig, (uint)ErrorCon_ProjectNameMod.CrcIncorrect_Data, (uint)MethodeIds_ProjectNameMod.Con_ByteArray));
         }
         // The first byte is the name's length in bytes, and the name starts at offset 1. For
         // example, data[0] = 10 selects bytes 1 to 10. The module number stored after the name is
         // not compared by this constructor.
         Byte len = data[0];
         Byte[] projectName = new Byte[len];
         Array.Copy(data, 1, projectName, 0, len);
         // UTF8.GetString replaces invalid byte sequences with U+FFFD and does not throw, so any
         // bytes that pass the CRC check produce some string.
         _ProjectName = System.Text.Encoding.UTF8.GetString(projectName);
         // Sets the fixed flags and the ProjectName module number, the same values the string
         // constructor sets.
         setModuleSpecificProperties();
      }
      /// <summary>
      /// Dieser Konstruktor erzeugt ein ProjectNameModule anhand eines übergebenen Streams.
      /// Die Prüfsumme wird im base-Konstruktor geprüft und anschließend die Modul-Nummer geprüft.
      /// </summary>
      /// <param name="moduleStream">Stream der ein ProjectNameModule beinhaltet</param>
      public ProjectNameModule(Stream moduleStream)
         : base(moduleStream)
      {
         // base(moduleStream) has already read the module, including its number. A different
         // number is rejected with FE_InvalidDataException, error ID 1 under method ID 3, as the
         // test using 108 expects.
         if (ModulNumber != (uint)Cyvofen.Core.Binary.ItemTypeIDs.ProjectName)
         {
            throw new FE_InvalidDataException(new Error(_ErrorConfig,(uint)ErrorCon_ProjectNameMod.WrongModuleNumber_Stream,(uint)MethodeIds_ProjectNameMod.Con_Stream));
         }
         // Rejects data shorter than BinaryDataMinLength and a length byte of zero, which is an
         // empty name. Both report error ID 2, which the test with a zero-length name expects.
         if ((BinData.Length < BinaryDataMinLength) || (BinData[0] == 0))
         {
            throw new FE_InvalidDataException(new Error(_ErrorConfig,(uint)ErrorCon_ProjectNameMod.WrongDataLength_Stream,(uint)MethodeIds_ProjectNameMod.Con_Stream));
         }
         // The name is decoded as in the byte-array constructor. setModuleSpecificProperties is
         // not called here, so the flag fields keep the values they have after the base
         // constructor.
         Byte len = BinData[0];
         Byte[] projectName = new Byte[len];
         Array.Copy(BinData, 1, projectName, 0, len);
         _ProjectName = System.Text.Encoding.UTF8.GetString(projectName);
      }
      /// <summary>
      /// Diese Methode setzt die Moduleigenschaften, die bei ProjectNameModule für alle Instanzen gleich sind.
      /// </summary>
      private void setModuleSpecificProperties()
      {
         // Called at the end of the string and byte-array constructors. Every instance built that
         // way gets both CPU flags set, no page alignment, no encryption and the ProjectName
         // module number.
         _CPU1 = true;
         _CPU2 = true;
         _PageAlign = false;
         _Encrypted = false;
         // This is the field that ModulNumber reports, and verifyModuleSpecificProperties checks
         // it. The string constructor also writes the same number into the binary data through
         // AddModuleNr.
         _Modulnr = (UInt32)ItemTypeIDs.ProjectName;
      }
      /// <summary>
      /// Diese Klasse kapselt die NUnit-Tests, welche das ProjectNameModule testet.
      /// </summary>
      [TestFixture]
      private class ProjectNameModuleTest
      {
         /// <summary>
         /// Über diesen Test werden die Fehlerfälle des Konstruktors
         /// mit Parametertyp string getestet.
         /// </summary>
         [Test]
         public void Test_ProjectNameModule_Constructor_String_InvalidParameter()
         {
            // In each case the flag is set only inside the catch, so the Assert.IsTrue after it
            // fails if the constructor returns normally. The flag is reset before the next case.
            Boolean exceptionThrown = false;
            try
            {
               new ProjectNameModule((String)null);
            }
            catch (Exception ex)
            {
               Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
               // The expected codes are class ID 161, method ID 1 for the string constructor and
               // error ID 1 for a null name.
               Assert.AreEqual(161u, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
               Assert.AreEqual(1u, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
               Assert.AreEqual(1u, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
               exceptionThrown = true;
            }
            Assert.IsTrue(exceptionThrown, "FE_ErrorException erwartet: Null-Pointer auf Übergabe-Parameter-1 (projectName) des Konstruktor-1 (string)");
            exceptionThrown = false;
            try
            {
               new ProjectNameModule(String.Empty);
            }
            catch (Exception ex)
            {
               Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
               Assert.AreEqual(161u, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
               Assert.AreEqual(1u, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
               Assert.AreEqual(2u, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
               exceptionThrown = true;
            }
            Assert.IsTrue(exceptionThrown, "FE_ErrorException erwartet: String.Empty auf Übergabe-Parameter-1 (projectName) des Konstruktor-1 (string)");
            exceptionThrown = false;
            try
            {
               // A zero-length generated name equals String.Empty, so error ID 2 is expected, not
               // the minimum-length error.
               String tooShortProjectName = generateRandomFakeString(0);
               new ProjectNameModule(tooShortProjectName);
            }
            catch (Exception ex)
            {
               Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
               Assert.AreEqual(161u, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
               Assert.AreEqual(1u, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
               Assert.AreEqual(2u, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
               exceptionThrown = true;
            }
            Assert.IsTrue(exceptionThrown, "FE_ErrorException erwartet: Übergabe eines Strings, welcher eine zu kleine Länge hat");
            exceptionThrown = false;
            try
            {
               // 256 ASCII characters exceed ProjectNameMaxLength and fail the character check
               // with error ID 4.
               String tooLongProjectName = generateRandomFakeString(ProjectNameMaxLength + 1);
               new ProjectNameModule(tooLongProjectName);
            }
            catch (Exception ex)
            {
               Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
               Assert.AreEqual(161u, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
               Assert.AreEqual(1u, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
               Assert.AreEqual(4u, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
               exceptionThrown = true;
            }
            Assert.IsTrue(exceptionThrown, "FE_ErrorException erwartet: Übergabe eines Strings, welcher eine zu große Länge hat");
            // 255 ASCII characters encode to exactly 255 bytes, the limit, so this constructor
            // call succeeds. The module number is then read as a UInt32 eight bytes before the end
            // of BinData.
            ProjectNameModule cut = new ProjectNameModule(generateRandomFakeString(ProjectNameMaxLength));
            Assert.AreEqual((uint)ItemTypeIDs.ProjectName, BitConverter.ToUInt32(cut.BinData, cut.BinData.Length - 8),"Modulnummer stimmt nicht überein");
         }

         /// <summary>
         /// Über diesen Test werden die Fehlerfälle des Konstruktors
         /// mit Parametertyp Array of Byte getestet.
         /// </summary>
         [Test]
         public void Test_ProjectNameModule_Constructor_ByteArray_InvalidParameter()
         {
            Boolean exceptionThrown = false;
            try
            {
               new ProjectNameModule((Byte[])null);
            }
            catch (Exception ex)
            {
               Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
               Assert.AreEqual(161u, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
               Assert.AreEqual(2u, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
               Assert.AreEqual(1u, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
               exceptionThrown = true;
            }
            Assert.IsTrue(exceptionThrown, "FE_ErrorException erwartet: Null-Pointer auf Übergabe-Parameter-1 (data) des Konstruktor-2 (byte[])");
            exceptionThrown = false;
            try
            {
               // 10 bytes is one below BinaryDataMinLength, so error ID 2 is expected.
               Byte[] tooShortData = generateRandomFakeByteArray(10);
               new ProjectNameModule(tooShortData);
            }
            catch (Exception ex)
            {
               Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
               Assert.AreEqual(161u, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
               Assert.AreEqual(2u, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
               Assert.AreEqual(2u, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
               exceptionThrown = true;
            }
            Assert.IsTrue(exceptionThrown, "FE_ErrorException erwartet: Übergabe eines Byte-Array, welches eine zu kleine Länge hat");
            exceptionThrown = false;
            try
            {
               // 268 bytes is one above BinaryDataMaxLength, so error ID 3 is expected.
               Byte[] tooLongData = generateRandomFakeByteArray(BinaryDataMaxLength+1);
               new ProjectNameModule(tooLongData);
            }
            catch (Exception ex)
            {
               Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
               Assert.AreEqual(161u, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
               Assert.AreEqual(2u, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
               Assert.AreEqual(3u, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche ErrorId gesetzt");
               exceptionThrown = true;
            }
            Assert.IsTrue(exceptionThrown, "FE_ErrorException erwartet: Übergabe eines Byte-Array, welches eine zu große Länge hat");
            // 16 bytes of random ASCII pass both size checks, but their CRC values do not match,
            // so error ID 4 is expected.
            Byte projectNameLength = 16;
            Byte[] projectNameWithInvalidBinaryData = generateRandomFakeByteArray(projectNameLength);
            exceptionThrown = false;
            try
            {
               new ProjectNameModule(projectNameWithInvalidBinaryData);
            }
            catch (Exception ex)
            {
               Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
               Assert.AreEqual(161u, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
               Assert.AreEqual(2u, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
               Assert.AreEqual(4u, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche ErrorId- gesetzt");
               exceptionThrown = true;
            }
            Assert.IsTrue(exceptionThrown, "FE_ErrorException erwartet: Übergabe eines Byte-Array, bei welchem Daten und CRC-32 nicht zueinander passen");
         }
         /// <summary>
         /// Test, welcher den Konstruktor mit einen managed String als Übergabeparameter testen soll
         /// </summary>
         [Test]
         public void Test_ProjectNameModule_Constructor_String()
         {
            ProjectNameModule cut;
            // The names are ASCII, so projectNameLength is both the character count and the UTF-8
            // byte count, and therefore the correct length byte for the expected data.
            Byte projectNameLength = 10;
            String expectedProjectName = generateRandomFakeString(projectNameLength);
            cut = new ProjectNameModule(expectedProjectName);
            Assert.AreEqual(expectedProjectName, cut. ProjectName,"Die Property-ProjectName liefert einen falschen String");
            // Builds the expected bytes in the same order as the constructor: length byte, name
            // bytes, module number, CRC.
            BinaryData proNameModuleWithExpectedInformations = new BinaryData();
            proNameModuleWithExpectedInformations.Add(projectNameLength);
            proNameModuleWithExpectedInformations.Add(System.Text.Encoding.UTF8.GetBytes(expectedProjectName));
            proNameModuleWithExpectedInformations.AddModuleNr((UInt32)ItemTypeIDs.ProjectName);
            proNameModuleWithExpectedInformations.AddCRC();
            CollectionAssert.AreEqual(proNameModuleWithExpectedInformations.ToByteArray(), cut.BinData,"Die Property-BinaryData liefert falsche Werte");
            // Repeats the check with 12 and 7 characters to cover other length bytes.
            projectNameLength = 12;
            expectedProjectName = generateRandomFakeString(projectNameLength);
            cut = new ProjectNameModule(expectedProjectName);
            Assert.AreEqual(expectedProjectName,cut.ProjectName,"Die Property-ProjectName liefert einen falschen String");
            proNameModuleWithExpectedInformations = new BinaryData();
            proNameModuleWithExpectedInformations.Add(projectNameLength);
            proNameModuleWithExpectedInformations.Add(System.Text.Encoding.UTF8.GetBytes(expectedProjectName));
            proNameModuleWithExpectedInformations.AddModuleNr((UInt32)ItemTypeIDs.ProjectName);
            proNameModuleWithExpectedInformations.AddCRC();
            CollectionAssert.AreEqual(proNameModuleWithExpectedInformations.ToByteArray(), cut.BinData,"Die Property-BinaryData liefert falsche Werte");
            projectNameLength = 7;
            expectedProjectName = generateRandomFakeString(projectNameLength);
            cut = new ProjectNameModule(expectedProjectName);
            Assert.AreEqual(expectedProjectName,cut.ProjectName,"Die Property-ProjectName liefert einen falschen String");
            proNameModuleWithExpectedInformations = new BinaryData();
            proNameModuleWithExpectedInformations.Add(projectNameLength);
            proNameModuleWithExpectedInformations.Add(System.Text.Encoding.UTF8.GetBytes(expectedProjectName));
            proNameModuleWithExpectedInformations.AddModuleNr((UInt32)ItemTypeIDs.ProjectName);
            proNameModuleWithExpectedInformations.AddCRC();
            CollectionAssert.AreEqual(proNameModuleWithExpectedInformations.ToByteArray(), cut.BinData,"Die Property-BinaryData liefert falsche Werte");
            // Only the flags of the last instance are checked here.
            verifyModuleSpecificProperties(cut);
         }
         /// <summary>
         /// Test, welcher den Konstruktor mit einen managed Array of Byte als Übergabeparameter testen soll
         /// </summary>
         [Test]
         public void Test_ProjectNameModule_Constructor_ByteArray()
         {
            ProjectNameModule cut;
            // Builds valid data by hand with a matching CRC. The constructor must keep these bytes
            // unchanged and decode bytes 1 to 10 as the name.
            Byte projectNameLength = 10;
            BinaryData binaryData = new BinaryData();
            binaryData.Add(projectNameLength);
            binaryData.Add(generateRandomFakeByteArray(projectNameLength));
            binaryData.AddModuleNr((UInt32)ItemTypeIDs.ProjectName);
            binaryData.AddCRC();
            Byte[] expectedBinaryData = binaryData.ToByteArray();
            cut = new ProjectNameModule(expectedBinaryData);
            CollectionAssert.AreEqual(expectedBinaryData, cut.BinData,"Die Property-BinaryData liefert falsche Werte");
            Byte[] expectedProjectName = new Byte[projectNameLength];
            Array.Copy(expectedBinaryData, 1, expectedProjectName, 0, projectNameLength);
            String expectedProjectNameAsManagedString = System.Text.Encoding.UTF8.GetString(expectedProjectName);
            Assert.AreEqual(expectedProjectNameAsManagedString, cut.ProjectName,"Die Property-ProjectName liefert einen falschen  String");
            // A second case with a 7-byte name changes both the length byte and the CRC.
            projectNameLength = 7;
            binaryData = new BinaryData();
            binaryData.Add(projectNameLength);
            binaryData.Add(generateRandomFakeByteArray(projectNameLength));
            binaryData.AddModuleNr((UInt32)ItemTypeIDs.ProjectName);
            binaryData.AddCRC();
            expectedBinaryData = binaryData.ToByteArray();
            cut = new ProjectNameModule(expectedBinaryData);
            CollectionAssert.AreEqual(expectedBinaryData, cut.BinData,"Die Property-BinaryData liefert falsche Werte");
            expectedProjectName = new Byte[projectNameLength];
            Array.Copy(expectedBinaryData, 1, expectedProjectName, 0, projectNameLength);
            expectedProjectNameAsManagedString = System.Text.Encoding.UTF8.GetString(expectedProjectName);
            Assert.AreEqual(expectedProjectNameAsManagedString, cut.ProjectName,"Die Property-ProjectName liefert einen falschen String");
            verifyModuleSpecificProperties(cut);
         }
         /// <summary>
         /// Über diesen Test wird der Konstruktor mit dem Übergabeparameter Stream getestet. 
         /// </summary>
         [Test]
         public void Test_ProjectNameModule_Constructor_Stream()
         {
            // The data holds a one-character name, wrapped by Test_Modul.GenerateStream under
            // module number 108, which the stream constructor must reject with error ID 1.
            Byte[] moduleWithoutRecognizeableContent = generateBinaryDataWithRandomContent(1);
            Stream invalidModuleStream = Test_Modul.GenerateStream(108, false, false, true, true, moduleWithoutRecognizeableContent);
            Boolean exceptionThrown = false;
            try
            {
               new ProjectNameModule(invalidModuleStream);
            }
            catch (Exception ex)
            {
               Assert.IsInstanceOf(typeof(FE_InvalidDataException), ex, "FE_InvalidDataException erwartet");
               Assert.AreEqual(161u, ((FE_ErrorException)ex).error.ClassID, "Falsche Class-ID gesetzt");
               Assert.AreEqual(3u, ((FE_ErrorException)ex).error.MethodID, "Falsche Method-ID gesetzt");
               Assert.AreEqual(1u, ((FE_ErrorException)ex).error.ErrorID, "Falsche Error-ID gesetzt");
               exceptionThrown = true;
            }
            Assert.IsTrue(exceptionThrown, "FE_InvalidDataException erwartet: Stream enthält eine falsche Modul-Nummer");
            // An empty name under module number 107 passes the number check and must fail the
            // length check with error ID 2.
            moduleWithoutRecognizeableContent = generateBinaryDataWithRandomContent(0);
            invalidModuleStream = Test_Modul.GenerateStream(107, false, false, true, true, moduleWithoutRecognizeableContent);
            exceptionThrown = false;
            try
            {
               new ProjectNameModule(invalidModuleStream);
            }
            catch (Exception ex)
            {
               Assert.IsInstanceOf(typeof(FE_InvalidDataException), ex, "FE_InvalidDataException erwartet");
               Assert.AreEqual(161u, ((FE_ErrorException)ex).error.ClassID, "Falsche Class-ID gesetzt");
               Assert.AreEqual(3u, ((FE_ErrorException)ex).error.MethodID, "Falsche Method-ID gesetzt");
               Assert.AreEqual(2u, ((FE_ErrorException)ex).error.ErrorID, "Falsche Error-ID gesetzt");
               exceptionThrown = true;
            }
            Assert.IsTrue(exceptionThrown, "FE_InvalidDataException erwartet: Die Binär-Daten weisen eine falsche Länge auf");
            // Valid one-character data: BinData must equal the wrapped payload exactly, and the
            // name is decoded from offset 1 in the same way.
            moduleWithoutRecognizeableContent = generateBinaryDataWithRandomContent(1);
            Stream moduleWithExpectedBinaryData = Test_Modul.GenerateStream(107, false, false, true, true, moduleWithoutRecognizeableContent);
            ProjectNameModule cut = new ProjectNameModule(moduleWithExpectedBinaryData);
            Assert.AreEqual(moduleWithoutRecognizeableContent.Length, cut.BinData.Length, "Die Länge der im Modul gespeicherten Binär-Daten entspricht nicht der Länge der Binär-Daten im Stream");
            CollectionAssert.AreEqual(moduleWithoutRecognizeableContent, cut.BinData,"Die im Modul gespeicherten Binär-Daten entsprechen nicht den im Stream gespeicherten Binär-Daten");
            Byte projectNameLength = moduleWithoutRecognizeableContent[0];
            Byte[] projectName = new Byte[projectNameLength];
            Array.Copy(moduleWithoutRecognizeableContent, 1, projectName, 0, projectNameLength);
            String projectNameAsManagedString = System.Text.Encoding.UTF8.GetString(projectName);
            Assert.AreEqual(projectNameAsManagedString,cut.ProjectName,"Der ProjectName wird falsch aus den Binär-Daten wiederhergestellt");
         }

         /// <summary>
         /// Diese Methode erzeugt ein zufälliges Array of Byte mit der in der Signatur
         /// übergebenen Anzahl an Elementen im Array.
         /// </summary>
         private Byte[] generateRandomFakeByteArray(UInt32 arrayLength)
         {
            // The characters come from an ASCII set, so the array has exactly arrayLength bytes;
            // for example, 16 gives 16 bytes.
            String fakeString = generateRandomFakeString(arrayLength);
            Byte[] fakeByteArray = System.Text.Encoding.UTF8.GetBytes(fakeString);
            return fakeByteArray;
         }

         /// <summary>
         /// Diese Methode erzeugt einen zufälligen managed String mit der in der Signatur
         /// übergebenen Anzahl an Zeichen.
         /// </summary>
         private String generateRandomFakeString(UInt32 stringLength)
         {
            System.Text.StringBuilder fakeString = new System.Text.StringBuilder();
            // Every character in this set is ASCII and encodes to a single UTF-8 byte.
            String allowedCharacters = "1234567890"
                                     + "ABCDEFGHIJKLMNOPQRSTUVWXYZ"
                                     + "abcdefghijklmnopqrstuvw"
                                     + "!$%&/{([])}=?\\*+~#',;.:-_";
            Random random = new Random();
            // A stringLength of 0 skips the loop and returns an empty string.
            for (int i = 0; i < stringLength; i++)
            {
               // Each character is drawn from the whole set; Next returns an index from 0 up to
               // one less than its length.
               fakeString.Append(allowedCharacters[random.Next(allowedCharacters.Length)]);
            }
            String result = fakeString.ToString();
            return result;
         }
         /// <summary>
         /// Diese Methode erzeugt die Binär-Daten eines ProjectNameModule mit einem zufälligen
         /// Projektnamen der übergebenen Länge. Das Längen-Byte, die Modul-Nummer und die
         /// CRC32-Prüfsumme werden zusätzlich angefügt.
         /// </summary>
         private Byte[] generateBinaryDataWithRandomContent(UInt32 lengthWithoutOverhead)
         {
            BinaryData data = new BinaryData();
            // The cast keeps only the low byte, so 300 would be written as 44; the tests pass only
            // 0 and 1.
            data.Add((Byte)lengthWithoutOverhead);
            // With 0, no name bytes are added, so the zero length byte is followed directly by the
            // module number, which the stream constructor rejects.
            if (lengthWithoutOverhead > 0)
            {
               data.Add(generateRandomFakeByteArray(lengthWithoutOverhead));
            }
            data.AddModuleNr((UInt32)ItemTypeIDs.ProjectName);
            data.AddCRC();
            return data.ToByteArray();
         }
         /// <summary>
         /// Methode, welcher überprüft, ob die in dem übergebenen ProjectNameModule
         /// gesetzten Moduleigenschaften korrekt sind.
         /// </summary>
         private void verifyModuleSpecificProperties(ProjectNameModule cut)
         {
            // Mirrors setModuleSpecificProperties: both CPU flags on, encryption and page
            // alignment off, and the ProjectName module number.
            Assert.IsTrue(cut.CPU1,"Die Property-CPU1 muss gesetzt werden");
            Assert.IsTrue(cut.CPU2, "Die Property-CPU2 muss gesetzt werden");
            Assert.IsFalse(cut.EncryptedBinaryData, "Die Property-EncryptedBinaryData darf nicht gesetzt werden");
            Assert.IsFalse(cut.PageAlign, "Die Property-PageAlign darf nicht gesetzt werden");
            Assert.AreEqual((UInt32)ItemTypeIDs.ProjectName, cut.ModulNumber, "Es wurde eine falsche ModuleNumber gesetzt");
         }
      }

   }
}
