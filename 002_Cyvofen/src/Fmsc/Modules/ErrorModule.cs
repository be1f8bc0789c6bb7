/*
 * Holds a fixed 1024-byte error memory image and decodes the error entries stored in it. Either
 * constructor builds or checks the image, stores it in _BinData and then calls readFromBinData.
 * That method reads the read and write indices from the first four bytes and walks the 7-byte
 * entries from the read index into _ErrorEntries, wrapping at the end of the entry area. The
 * default constructor writes an all-zero payload, so both indices are 0 and no entries result. The
 * byte-array constructor rejects null, wrongly sized or mismatching images with errors from the
 * class's ErrorConfig. The nested NUnit fixture builds images with random entries for several
 * index pairs and checks the decoded entries against the raw bytes.
 */
using System;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Collections.Generic;
using Cyvofen.Core.Binary;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using NUnit.Framework;

/**
 * \class ErrorModule
 * Modul welches Fehler auf der FMSC ablegen und auslesen kann
 * */
namespace Cyvofen.Fmsc.Modules
{
    public class ErrorModule : Modul, IErrorModule
    {

        /// <summary>
        /// Static field initializers run in textual order, so this resource stream must stay
        /// declared above _pEC, which reads it; the tests expect errors raised through that config
        /// to carry ClassID 151.
        /// </summary>
        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        /// <summary>
        /// Fehler-Konfiguration dieser Klasse
        /// </summary>
        protected static ErrorConfig _pEC = new ErrorConfig(errStream, "CallaTia", 151);

        /**
         * Berechnete Größe des Moduls
         * */
        public const ushort SizeErrorModule = 1024;

        /**
         * Größe des Overheads, welches nicht vom Benutzter zu beschreiben ist. (ModNr, CRC und Padding)
         * * */
        private const ushort SizeModulOverhead = 8;

        /**
         * Reservierter Speicherplatz innerhalb des Moduls, wenn kein Error-Modul vorhanden ist
         * */
        public const ushort SizeEmptyErrorModuleWithoutCrc = 1016;

        /**
         * welche tatsächlich beschrieben werden kann.
         * */
        public const ushort SizeErrorModuleWithoutOverhead = 1008;

        /**
         * Größe der Read/Write-Pointer.
         * */
        private const ushort SizeReadWriteIndex = 4;

        /**
         * Größe eines Error-Entries
         * DeviceNumber:            1 Byte 
         * ErrorCodeDisplay:        2 Byte
         * ErrorCodeCpu1            2 Byte
         * ErrorCodeCpu2:           2 Byte
         * */
        private const ushort SizeErrorEntry = 7;

        /**
         * Maximale anzahl an speicherbaren Errors
         * */
        public const ushort MaxErrorEntries = 144;
        /// <summary>
        /// Only readFromBinData fills this list, and it replaces the list on each call; the
        /// ErrorEntries property hands out copies of it.
        /// </summary>
        private List<IErrorEntry> _ErrorEntries;

        /// <summary>
        /// Error-Module für die SafeControl erstellen. Einer der Constructoren muss genutzt werden
        /// </summary>
        public ErrorModule()
        {
            // Must come before the image is built, because AddModuleNr below takes the module
            // number that this call sets to 105.
            setDefaultModuleParams();

            var data = new BinaryData();
            // A zeroed payload means read and write index are both 0, which readFromBinData counts
            // as no entries; the constructor test checks that these 1016 bytes plus module number
            // and CRC come to 1024.
            data.Add(new byte[SizeEmptyErrorModuleWithoutCrc]);
            data.AddModuleNr(ModulNumber);
            data.AddCRC();

            _BinData = data;

            // Decoding right away means ErrorEntries returns an empty array rather than failing on
            // a null list.
            readFromBinData();
        }

        /// <summary>
        /// Erstellt ein ErrorModule aus einem Byte-Array heraus
        /// </summary>
        /// <param name="binData">Byte-Array (Größe SizeErrorModule</param>
        public ErrorModule(byte[] binData)
        {
            // Error ids used here are 1 for null, 2 for a wrong length and 3 for a mismatching
            // image, all under method id 2, as the tests check.
            if (binData == null)
            {
                throw new FE_NullPointerException(new Error(_pEC, 1, 2));
            }
            if (binData.Length != SizeErrorModule)
            {
                throw new FE_ErrorException(new Error(_pEC, 2, 2));
            }

            // Only the payload part is taken over; the module number and CRC are rebuilt from it,
            // with 105 written literally because ModulNumber is only set further down.
            byte[] data = new byte[SizeEmptyErrorModuleWithoutCrc];
            Array.Copy(binData, 0, data, 0, SizeEmptyErrorModuleWithoutCrc);
            BinaryData d = new BinaryData(data);
            d.AddModuleNr(105);
            d.AddCRC();

            // If the rebuilt image differs from the given one, for example because its last byte
            // was altered as in the test, error 3 is raised.
            if (d != new BinaryData(binData))
            {
                throw new FE_ErrorException(new Error(_pEC, 3, 2));
            }

            setDefaultModuleParams();

            // The rebuilt copy, not the caller's array, becomes the module data.
            _BinData = d;

            readFromBinData();
        }

        /// <summary>
        /// Die ErrorEntries welche in diesem Modul enthalten sind.
        /// </summary>
        public IErrorEntry[] ErrorEntries
        {
            get
            {
                // ToArray creates a new array on every call, so callers cannot change the module's
                // list through it.
                return _ErrorEntries.ToArray();
            }
        }


        /**
        * Wertet das binaere Datenarray aus und hollt daraus die Error-Entries raus.
        * */
        private void readFromBinData()
        {

            // Starting with a new list means a repeated call does not append to earlier results.
            _ErrorEntries = new List<IErrorEntry>();
            if (_BinData.Size > 0)
            {
                // Drops the trailing SizeModulOverhead bytes so only the 1016-byte payload is
                // decoded: indices at offsets 0 and 2, entries from offset 4.
                byte[] dataArr = new byte[_BinData.Size - SizeModulOverhead];
                Array.Copy(_BinData.ToByteArray(), 0, dataArr, 0, _BinData.Size - SizeModulOverhead);

                // BitConverter reads in host byte order; the test helper writes each index low
                // byte first, which matches on little-endian hosts.
                ushort readPointer = BitConverter.ToUInt16(dataArr, 0);
                ushort writePointer = BitConverter.ToUInt16(dataArr, 2);

                // Valid indices run from 0 to 144; anything larger is rejected with the same error
                // id 3 that the constructor uses for a mismatching image.
                if (readPointer > MaxErrorEntries || writePointer > MaxErrorEntries)
                {
                    throw new FE_ErrorException(new Error(_pEC, 3, 2));
                }

                int numberOfEntries = 0;
                // Counting rule: read 0 and write 50 give 50 entries; read 20 and write 19, or
                // read 1 and write 0, give all 144; equal indices give none.
                if (readPointer < writePointer)
                {
                    numberOfEntries = writePointer - readPointer;
                }
                else if (readPointer > writePointer)
                {
                    numberOfEntries = MaxErrorEntries;
                }
                else
                {
                    numberOfEntries = 0;
                }

                // Byte offset of the first entry: read 20 gives 20 * 7 + 4 = 144; read 144 gives
                // 1012, which lies past the entry area and is wrapped to offset 4.
                int pointer = readPointer * SizeErrorEntry + SizeReadWriteIndex;
                if (pointer >= SizeErrorModuleWithoutOverhead)
                {
                    pointer = SizeReadWriteIndex;
                }

                // The last slot starts at 4 + 143 * 7 = 1005 and ends at 1012, so the wrap happens
                // only after it; with read 20 and write 19, slots 20 to 143 are read first, then 0
                // to 19.
                for (int i = 0; i < numberOfEntries; i++)
                {
                    // Each entry is 7 bytes: device number, then the display, CPU 1 and CPU 2
                    // codes as 16-bit values.
                    byte deviceNr = dataArr[pointer];
                    pointer++;
                    ushort codeDisplay = BitConverter.ToUInt16(dataArr, pointer);
                    pointer += 2;
                    ushort codeCpu1 = BitConverter.ToUInt16(dataArr, pointer);
                    pointer += 2;
                    ushort codeCpu2 = BitConverter.ToUInt16(dataArr, pointer);
                    pointer += 2;
                    IErrorEntry error = new ErrorEntry(deviceNr, codeDisplay, codeCpu1, codeCpu2);
                    _ErrorEntries.Add(error);

                    //Reset-Pointer auf den Anfang setzen
                    if (pointer >= SizeErrorModuleWithoutOverhead)
                    {
                        pointer = SizeReadWriteIndex;
                    }
                }
            }
        }


        private void setDefaultModuleParams()
        {
            // The tests check these defaults: module number 105, CPU1 on, CPU2 off, page alignment
            // on, no encryption.
            ModulNumber = 105;
            CPU1 = true;
            CPU2 = false;
            PageAlign = true;
            EncryptedBinaryData = false;
        }

        /// <summary>
        /// Nested inside the class so the tests can use its private size constants directly.
        /// </summary>
        [TestFixture]
        public class ErrorModuleTest
        {
            /// <summary>
            /// Testet den Konstruktor von ErrorModule
            /// </summary>
            [Test]
            public void Test_ErrorModule_Constructor()
            {
                ErrorModule cut = new ErrorModule();
                assertionsOfPropertyStandardValues(cut);

                // Builds the expected image independently, the same way the default constructor
                // does, and compares it with cut.BinData.
                BinaryData data = new BinaryData();
                data.Add(new byte[SizeEmptyErrorModuleWithoutCrc]);
                data.AddModuleNr(105);
                data.AddCRC();
                Assert.AreEqual(SizeErrorModule, cut.BinData.Length, "Die BinaryData weist eine falsche Länge auf");

                CollectionAssert.AreEqual(data.ToByteArray(), cut.BinData, "Die BinaryData wurde nicht richtig gefüllt");

                Assert.IsNotNull(cut.ErrorEntries, "Die Property-ErrorEntries darf keinen Null-Pointer liefern");
                Assert.AreEqual(0, cut.ErrorEntries.Length, "Die Property-ErrorEntries darf keine Einträge liefern");
            }

            /// <summary>
            /// Testet den Konstruktor, welcher das ErrorModule aus einem ByteArray ertstellt
            /// </summary>
            [Test]
            public void Test_ErrorModule_Constructor_BinData()
            {
                ErrorModule cut;
                bool wasException = false;

                //Auf Null-Pointer achten
                try
                {
                    // Null must be rejected with class 151, method 2, error 1.
                    cut = new ErrorModule(null);
                }
                catch (Exception e)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                    Assert.AreEqual(151, ((FE_ErrorException)e).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
                    Assert.AreEqual(2, ((FE_ErrorException)e).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
                    Assert.AreEqual(1, ((FE_ErrorException)e).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
                    wasException = true;
                }
                Assert.IsTrue(wasException, "FE_ErrorException erwartet: Null-Pointer auf Übergabe-Parameter-1 (Byte-Array)");
                wasException = false;

                //Auf richtige Größe achten
                try
                {
                    // A 10-byte array must fail the length check with error 2.
                    cut = new ErrorModule(new byte[10]);
                }
                catch (Exception e)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                    Assert.AreEqual(151, ((FE_ErrorException)e).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
                    Assert.AreEqual(2, ((FE_ErrorException)e).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
                    Assert.AreEqual(2, ((FE_ErrorException)e).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
                    wasException = true;
                }
                Assert.IsTrue(wasException, "FE_ErrorException erwartet: Übergabe eines Byte-Array mit nicht korrekter Größe (< 1024-Bytes)");

                //Falsche CRC
                ushort readPointer = 0;
                ushort writePointer = 50;
                List<byte> binDataList = new List<byte>();
                SharedTest_CreateBinDataForErrorEntries(readPointer, writePointer, binDataList);
                BinaryData data = new BinaryData(binDataList);
                data.AddModuleNr(105);
                data.AddCRC();
                byte[] binDataArr = data.ToByteArray();
                // Inverting the last byte guarantees it differs from what AddCRC produced, so the
                // constructor's comparison must fail with error 3.
                binDataArr[SizeErrorModule - 1] = (byte)~binDataArr[SizeErrorModule - 1];
                wasException = false;

                try
                {
                    cut = new ErrorModule(binDataArr);
                }
                catch (Exception e)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                    Assert.AreEqual(151, ((FE_ErrorException)e).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
                    Assert.AreEqual(2, ((FE_ErrorException)e).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
                    Assert.AreEqual(3, ((FE_ErrorException)e).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
                    wasException = true;
                }
                Assert.IsTrue(wasException, "FE_ErrorException erwartet: Übergabe eines Byte-Array, bei welchem die CRC-32 nicht mit den Daten übereinstimmt");

                //Gültige Daten mit 50 Error-Entries
                readPointer = 0;
                writePointer = 50;
                binDataList = new List<byte>();
                SharedTest_CreateBinDataForErrorEntries(readPointer, writePointer, binDataList);
                data = new BinaryData(binDataList);
                data.AddModuleNr(105);
                data.AddCRC();
                binDataArr = data.ToByteArray();
                // Fifty random entries from index 0, with the rest of the entry area zero.
                cut = new ErrorModule(binDataArr);
                assertionsOfPropertyStandardValues(cut);
                assertionsOfErrorEntries(binDataArr, cut, readPointer, writePointer);

                //Gültige Daten mit 144 Error-Entries
                readPointer = 0;
                // Write index 144 with read 0 gives exactly 144 entries through the read < write
                // branch.
                writePointer = 144;
                binDataList = new List<byte>();
                SharedTest_CreateBinDataForErrorEntries(readPointer, writePointer, binDataList);
                data = new BinaryData(binDataList);
                data.AddModuleNr(105);
                data.AddCRC();
                binDataArr = data.ToByteArray();
                cut = new ErrorModule(binDataArr);
                assertionsOfPropertyStandardValues(cut);
                assertionsOfErrorEntries(binDataArr, cut, readPointer, writePointer);

                //Gültige Daten und Error-Entries mit randständigen Zeigern
                readPointer = 1;
                // A read index greater than the write index gives all 144 entries, and decoding
                // starts at offset 4 + 7 = 11.
                writePointer = 0;
                binDataList = new List<byte>();
                SharedTest_CreateBinDataForErrorEntries(readPointer, writePointer, binDataList);
                data = new BinaryData(binDataList);
                data.AddModuleNr(105);
                data.AddCRC();
                binDataArr = data.ToByteArray();
                cut = new ErrorModule(binDataArr);
                assertionsOfPropertyStandardValues(cut);
                assertionsOfErrorEntries(binDataArr, cut, readPointer, writePointer);

                //Gültige Daten mit Überlauf
                readPointer = 20;
                // Read 20 and write 19 start at offset 144 and must wrap after the last slot to
                // reach slots 0 to 19.
                writePointer = 19;
                binDataList = new List<byte>();
                SharedTest_CreateBinDataForErrorEntries(readPointer, writePointer, binDataList);
                data = new BinaryData(binDataList);
                data.AddModuleNr(105);
                data.AddCRC();
                binDataArr = data.ToByteArray();
                cut = new ErrorModule(binDataArr);
                assertionsOfPropertyStandardValues(cut);
                assertionsOfErrorEntries(binDataArr, cut, readPointer, writePointer);
            }

            /// <summary>
            /// Recomputes the expected count with the same rule as readFromBinData and walks the
            /// caller's raw array on its own; the offsets match because the payload sits at the
            /// start of the image.
            /// </summary>
            private void assertionsOfErrorEntries(byte[] binDataArr, ErrorModule cut, ushort readPointer, ushort writePointer)
            {
                Assert.AreEqual(binDataArr.Length, cut.BinData.Length, "Die BinaryData weist eine falsche Länge auf");
                CollectionAssert.AreEqual(binDataArr, cut.BinData, "Die Daten wurden falsch in die BinaryData geschrieben");

                int size = 0;
                if (readPointer < writePointer)
                {
                    size = writePointer - readPointer;
                }
                else if (readPointer > writePointer)
                {
                    size = MaxErrorEntries;
                }
                else
                {
                    size = 0;
                }

                Assert.AreEqual(size, cut.ErrorEntries.Length, "Es wurden zuwenige / zuviele ErrorEntries erstellt");

                int pointer = readPointer * SizeErrorEntry + SizeReadWriteIndex;
                byte deviceNr;
                ushort codeDisplay;
                ushort codeCpu1;
                ushort codeCpu2;
                foreach (IErrorEntry error in cut.ErrorEntries)
                {
                    deviceNr = binDataArr[pointer];
                    Assert.AreEqual((int)deviceNr, (int)error.DeviceNumber, "Die DeviceNumber wurde falsche gesetzt");

                    codeDisplay = BitConverter.ToUInt16(binDataArr, pointer + 1);
                    Assert.AreEqual((int)codeDisplay, (int)error.ErrorCodeDisplay, "Der ErrorCodeDisplay wurde falsch gesetzt");

                    codeCpu1 = BitConverter.ToUInt16(binDataArr, pointer + 3);
                    Assert.AreEqual((int)codeCpu1, (int)error.ErrorCodeCpu1, "Der ErrorCodeCpu1 wurde falsch gesetzt");

                    codeCpu2 = BitConverter.ToUInt16(binDataArr, pointer + 5);
                    Assert.AreEqual((int)codeCpu2, (int)error.ErrorCodeCpu2, "Der ErrorCodeCpu2 wurde falsch gesetzt");

                    //Reset-Pointer auf den Anfang setzen
                    if ((pointer + 7) < SizeErrorModuleWithoutOverhead)
                    {
                        pointer += 7;
                    }
                    else
                    {
                        // Stepping on from 1005 would give 1012, which is not below 1008, so the
                        // walk returns to offset 4 just like the production loop.
                        pointer = SizeReadWriteIndex;
                    }
                }
            }

            private void assertionsOfPropertyStandardValues(ErrorModule cut)
            {
                Assert.AreEqual(105, cut.ModulNumber, "Falsche ModuleNumber gesetzt");
                Assert.IsTrue(cut.CPU1, "Falscher Standard-Wert für CPU-1 gesetzt");
                Assert.IsFalse(cut.CPU2, "Falscher Standard-Wert für CPU-2 gesetzt");
                Assert.IsFalse(cut.EncryptedBinaryData, "Falscher Standard-Wert für Encrypted gesetzt");
                Assert.IsTrue(cut.PageAlign, "Falscher Standard-Wert für PageAlign gesetzt");
            }

            /// <summary>
            /// Hilfsmethode um ein mit Testdaten gefülltes binDataArray für die ErrorEntries zu erstellen
            /// </summary>
            /// <param name="readPointer">Der zu verwendene Lese-Zeiger</param>
            /// <param name="writePointer">Der zu verwendene Schreib-Zeiger</param>
            /// <param name="binDataList">returns: Gibt die Zufällig-Generierten Daten welche in die Error-Module geschrieben werden sollten</param>
            public static void SharedTest_CreateBinDataForErrorEntries(ushort readPointer, ushort writePointer, List<byte> binDataList)
            {
                binDataList.Clear();

                binDataList.Add((byte)(readPointer));
                binDataList.Add((byte)(readPointer >> 8));
                binDataList.Add((byte)(writePointer));
                binDataList.Add((byte)(writePointer >> 8));

                int size = 0;
                if (readPointer < writePointer)
                {
                    size = writePointer - readPointer;
                    byte[] arr = new byte[size * SizeErrorEntry];
                    Random rand = new Random();
                    // The random bytes vary per run; assertionsOfErrorEntries reads the expected
                    // values from this same array, so any content works.
                    rand.NextBytes(arr);
                    binDataList.AddRange(arr);

                    if (writePointer < MaxErrorEntries)
                    {
                        // Pads with zeroed slots up to 144 so the entry area stays 1008 bytes; for
                        // example, 50 random entries leave 94 zeroed slots.
                        int rest = MaxErrorEntries - size;
                        binDataList.AddRange(new byte[rest * SizeErrorEntry]);
                    }
                    binDataList.AddRange(new byte[SizeReadWriteIndex]);
                }
                else if (readPointer > writePointer)
                {
                    // When read is greater than write all 144 slots count as entries, so every
                    // slot gets random bytes.
                    size = MaxErrorEntries;
                    byte[] arr = new byte[size * SizeErrorEntry];
                    Random rand = new Random();
                    rand.NextBytes(arr);
                    binDataList.AddRange(arr);
                    binDataList.AddRange(new byte[SizeReadWriteIndex]);
                }
                else if (readPointer == writePointer)
                {
                    size = 0;
                    // Equal indices mean no entries, so the whole entry area stays zero.
                    binDataList.AddRange(new byte[SizeErrorEntry * MaxErrorEntries]);
                    binDataList.AddRange(new byte[SizeReadWriteIndex]);
                }
            }
        }
    }
}
