using System;
using System.Collections.Generic;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Binary;
#if BUILDING_NUNIT_TESTS
using Assert = NUnit.Framework.Assert;
#endif

namespace Cyvofen.CyraBex.Modules
{
    /// <summary>
    /// Implementierung des ErrorModules, welches 105 entspricht
    /// </summary>
    public class ErrorModule : Modul, IErrorModule
    {
        /// <summary>
        /// Die Länge des ErrorModules, 1024 Bytes entsprechend 
        /// </summary>
        public const ushort SizeErrorModule = 1024;

        /// <summary>
        /// Die Länge des Overheads des ErrorModules, 8 Bytes entsprechend 
        /// </summary>
        private const ushort SizeModulOverhead = 8;

        /// <summary>
        /// Die Länge des gesamten ErrorModules ohne Overhead, mit leeren Einträgen und ohne die CRC-32, 1016 Bytes entsprechend 
        /// </summary>
        public const ushort SizeEmptyErrorModuleWithoutCrc = SizeErrorModule - SizeModulOverhead;

        /// <summary>
        /// Die Länge des gesamten ErrorModules ohne Overhead, mit leeren Einträgen, 1008 Bytes entsprechend 
        /// </summary>
        public const ushort SizeErrorModuleWithoutOverhead = SizeErrorModule - SizeModulOverhead - 8;

        /// <summary>
        /// Die Länge für den ReadPointer und den WritePointer, 4 Bytes entsprechend 
        /// </summary>
        private const ushort SizeReadWriteIndex = 4;

        /// <summary>
        /// Die Länge eines einzelnen ErrorEntries, 7 Bytes entsprechend 
        /// </summary>
        private const ushort SizeErrorEntry = 7;

        /// <summary>
        /// Die maximale Anzahl an ErrorEntries, welche im Modul verwaltet werden können, 144 Einträge entsprechend 
        /// </summary>
        public const ushort MaxErrorEntries = 144;

        /// <summary>
        /// Liste der verwalteten ErrorEntries
        /// </summary>
        private List<IErrorEntry> _ErrorEntries;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ErrorModule"/>-Klasse.
        /// </summary>
        public ErrorModule()
        {
            setDefaultModuleParams();
            BinaryData binData = new BinaryData();
            binData.Add(new byte[SizeEmptyErrorModuleWithoutCrc]);
            binData.AddModuleNr(ModulNumber);
            binData.AddCRC();

            _BinData = binData;
            readFromBinData();
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="ErrorModule"/>-Klasse.
        /// </summary>
        /// <param name="binData">Byte-Array mit den gültigen Daten des ErrorModules</param>
        public ErrorModule(byte[] binData)
        {
            if (binData == null) {
                throw new FE_NullPointerException(new Error(_pEC, 1, 2));
            }
            if (binData.Length != SizeErrorModule) {
                throw new FE_ErrorException(new Error(_pEC, 2, 2));
            }

            byte[] binDataOhneCRCuModuleNr = new byte[SizeEmptyErrorModuleWithoutCrc];
            Array.Copy(binData, 0, binDataOhneCRCuModuleNr, 0, SizeEmptyErrorModuleWithoutCrc);
            BinaryData tmpBD = new BinaryData(binDataOhneCRCuModuleNr);
            tmpBD.AddModuleNr(105);
            tmpBD.AddCRC();

            if (tmpBD != new BinaryData(binData)) {
                throw new FE_ErrorException(new Error(_pEC, 3, 2));
            }

            setDefaultModuleParams();

            _BinData = tmpBD;
            readFromBinData();
        }

        /// <summary>
        /// Holt sich alle verwalteten ErroEntries
        /// </summary>
        public IErrorEntry[] ErrorEntries
        {
            get { return _ErrorEntries.ToArray(); }
        }

        /// <summary>
        /// Holt die vorhandenen ErrorEntries vom Modul und baut ErrorEntries draus
        /// </summary>
        private void readFromBinData()
        {
            _ErrorEntries = new List<IErrorEntry>();
            if (_BinData.Size > 0) {
                // Auslesen der Daten aus den Binärdaten.
                // Die Binärdaten sind folgendermaßen aufgebaut (0=Byte-Offset):
                // 0    - Index des ersten ErrorEntries
                // 2    - Index des letzten ErrorEntries
                // 4    - 1. ErrorEntry, 7 Bytes groß
                // 11   - 2. ErrorEntry, 7 Bytes groß
                // 18   - 3. ErrorEntry, 7 Bytes groß
                // ...  - ...
                // HINWEIS: Die Nutzdaten der Entries sind als Ringspeicher implementiert. Ist der ReadPointer kleiner als der WritePointer, werden die Einträge vom ReadPointer bis vor den WritePointer gelesen. Ist der ReadPointer größer als der WritePointer, werden alle 144 Einträge ab dem ReadPointer gelesen.
                // VORDEFINIERTE CONSTANTEN
                const int idxReadPointer = 0;
                const int idxWritePointer = 2;
                const int idxFirstErrorEntry = 4;
                byte[] dataWithoutOverhead = new byte[_BinData.Size - SizeModulOverhead];
                Array.Copy(_BinData.ToByteArray(), 0, dataWithoutOverhead, 0, _BinData.Size - SizeModulOverhead);

                // ReadPointer
                UInt16 readPointer = BitConverter.ToUInt16(dataWithoutOverhead, idxReadPointer);
                // WritePointer
                UInt16 writePointer = BitConverter.ToUInt16(dataWithoutOverhead, idxWritePointer);

                int numberOfErrorEntries = 0;
                if (readPointer < writePointer) {
                    numberOfErrorEntries = writePointer - readPointer;
                }
                else if (readPointer > writePointer) {
                    numberOfErrorEntries = MaxErrorEntries;
                }
                else {
                    numberOfErrorEntries = 0;
                }

                int idxActErrorEntry = idxFirstErrorEntry + (readPointer * SizeErrorEntry);
                for (int errorEntryCounter = 0; errorEntryCounter < numberOfErrorEntries; errorEntryCounter++) {
                    byte deviceNumberAddress = dataWithoutOverhead[idxActErrorEntry];
                    idxActErrorEntry = idxActErrorEntry + 1;

                    UInt16 errorCodeTouchscreen = BitConverter.ToUInt16(dataWithoutOverhead, idxActErrorEntry);
                    idxActErrorEntry = idxActErrorEntry + 2;

                    UInt16 errorCodeCpu1 = BitConverter.ToUInt16(dataWithoutOverhead, idxActErrorEntry);
                    idxActErrorEntry = idxActErrorEntry + 2;

                    UInt16 errorCodeCpu2 = BitConverter.ToUInt16(dataWithoutOverhead, idxActErrorEntry);
                    idxActErrorEntry = idxActErrorEntry + 2;

                    IErrorEntry errorEntry = new ErrorEntry(deviceNumberAddress, errorCodeTouchscreen, errorCodeCpu1,
                                                            errorCodeCpu2);
                    _ErrorEntries.Add(errorEntry);

                    if (idxActErrorEntry >= SizeErrorModuleWithoutOverhead) {
                        idxActErrorEntry = idxFirstErrorEntry;
                    }
                }
            }
        }

        /// <summary>
        /// Setzt die Standard-Properties ModulNumber, CPU1, CPU2, PageAlign & Encrypted
        /// </summary>
        private void setDefaultModuleParams()
        {
            ModulNumber = 105;
            CPU1 = false;
            CPU2 = true;
            PageAlign = true;
            EncryptedBinaryData = false;
        }

        #region Errorhandling:

        /// <summary>
        /// The error configuration
        /// </summary>
        protected static ErrorConfig _pEC =
            new ErrorConfig(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(
                "Cyvofen.FMSC.ErrTxt_CyvofenFMSCLib.xml"), "CyvofenFMSCLib", 151);

        #endregion

        #region Testklasse

        #if BUILDING_NUNIT_TESTS

        // Für's Testen muss das Projekt gemäß folgender Anleitung erweitert werden:
        // http://www.codeproject.com/Articles/99509/Add-A-Second-Class-To-Your-File-For-Nunit-Tests

        /// <remarks>
        /// Unit-Test für die <see cref="ErrorModule"/>-Klasse
        /// </remarks>
        [NUnit.Framework.TestFixture]
        private class ErrorModuleTest
        {
            #region Methods

            /// <summary>
            /// Test für den Konstruktor des <see cref="ErrorModule"/> ohne Parameter
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_ErrorModule_Constructor()
            {
                // Test-Objekt erstellen
                var cut = new ErrorModule();

                assertionsOfPropertyStandardValues(cut);

                // Gefüllte BinData erstellen
                BinaryData testBd = new BinaryData();
                testBd.Add(new byte[1016]);
                testBd.AddModuleNr(105);
                testBd.AddCRC();

                // obere 2 Bytes in den BinaryData überprüfen
                Assert.AreEqual(1024, cut.BinData.Length, "Die BinaryData weist eine falsche Länge auf");
                NUnit.Framework.CollectionAssert.AreEqual(testBd.ToByteArray(), cut.BinData,
                                                          "Die BinaryData wurde nicht richtig gefüllt");

                // Genutzte Einträge
                Assert.IsNotNull(cut.ErrorEntries, "Die Property-ErrorEntries darf keinen Null-Pointer liefern");
                Assert.AreEqual(0, cut.ErrorEntries.Length, "Die Property-ErrorEntries darf keine Einträge liefern");
            }

            /// <summary>
            /// Test für den Konstruktor des <see cref="ErrorModule"/> mit Byte-Array als Parameter
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_ErrorModule_Constructor_BinData()
            {
                ErrorModule cut;
                bool exceptionIsTriggered = false;

                // Überprüfen der Übergabe-Parameter
                #region Überprüfung der Übergabeparameter

                // 1. Übergabe-Parameter: Byte-Array
                exceptionIsTriggered = false;
                try {
                    cut = new ErrorModule(null);
                }
                catch (Exception ex) {
                    // FE_ErrorException erwartet
                    Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
                    Assert.AreEqual(151u,
                                    (ex as FE_ErrorException).error.ClassID,
                                    "Es wurde die falsche Class-Id gesetzt");
                    Assert.AreEqual(2u,
                                    (ex as FE_ErrorException).error.MethodID,
                                    "Es wurde die falsche Method-Id gesetzt");
                    Assert.AreEqual(1u,
                                    (ex as FE_ErrorException).error.ErrorID,
                                    "Es wurde die falsche Error-Id gesetzt");
                    exceptionIsTriggered = true;
                }
                Assert.IsTrue(exceptionIsTriggered,
                              "FE_ErrorException erwartet: Null-Pointer auf Übergabe-Parameter-1 (Byte-Array)");

                // 1.1 Übergabe-Parameter-1: Byte-Array mit nicht korrekter Größe
                exceptionIsTriggered = false;
                try {
                    cut = new ErrorModule(new byte[10]);
                }
                catch (Exception ex) {
                    // FE_ErrorException erwartet
                    Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
                    Assert.AreEqual(151u,
                                    (ex as FE_ErrorException).error.ClassID,
                                    "Es wurde die falsche Class-Id gesetzt");
                    Assert.AreEqual(2u,
                                    (ex as FE_ErrorException).error.MethodID,
                                    "Es wurde die falsche Method-Id gesetzt");
                    Assert.AreEqual(2u,
                                    (ex as FE_ErrorException).error.ErrorID,
                                    "Es wurde die falsche Error-Id gesetzt");
                    exceptionIsTriggered = true;
                }
                Assert.IsTrue(exceptionIsTriggered,
                              "FE_ErrorException erwartet: Übergabe eines Byte-Array mit nicht korrekter Größe (< 1024-Bytes)");

                // 2. Übergabe-Parameter: Byte-Array - Fehlerhafte CRC
                ushort readPointer = 0;
                ushort writePointer = 50;
                List<byte> listBinData = new List<byte>();
                createBinDataForErrorEntries(readPointer, writePointer, listBinData);

                BinaryData bd = new BinaryData(listBinData);
                // ModuleNr an die BinData anhängen
                bd.AddModuleNr(105);
                // CRC an die BinData anhängen
                bd.AddCRC();
                byte[] safedResponseData = bd.ToByteArray();
                safedResponseData[SizeErrorModule - 1] =
                    (byte) ~safedResponseData[SizeErrorModule - 1];
                exceptionIsTriggered = false;
                try {
                    new ErrorModule(safedResponseData);
                }
                catch (Exception ex) {
                    // FE_ErrorException erwartet
                    Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "FE_ErrorException erwartet");
                    Assert.AreEqual(151u,
                                    (ex as FE_ErrorException).error.ClassID,
                                    "Es wurde die falsche Class-Id gesetzt");
                    Assert.AreEqual(2u,
                                    (ex as FE_ErrorException).error.MethodID,
                                    "Es wurde die falsche Method-Id gesetzt");
                    Assert.AreEqual(3u,
                                    (ex as FE_ErrorException).error.ErrorID,
                                    "Es wurde die falsche Error-Id gesetzt");
                    exceptionIsTriggered = true;
                }
                Assert.IsTrue(exceptionIsTriggered,
                              "FE_ErrorException erwartet: Übergabe eines Byte-Array, bei welchem die CRC-32 nicht mit den Daten übereinstimmt");

                #endregion

                // Objekt mit Null-Einträgen
                readPointer = 0;
                writePointer = 50;
                listBinData = new List<byte>();
                createBinDataForErrorEntries(readPointer, writePointer, listBinData);

                bd = new BinaryData(listBinData);
                // ModuleNr an die BinData anhängen
                bd.AddModuleNr(105);
                // CRC an die BinData anhängen
                bd.AddCRC();
                safedResponseData = bd.ToByteArray();
                // ErrorModule mit diesen Daten erstellen
                cut = new ErrorModule(safedResponseData);

                assertionsOfPropertyStandardValues(cut);
                assertionsOfErrorEntries(safedResponseData, cut, readPointer, writePointer);

                // Objekt mit vollem Einträgen
                readPointer = 0;
                writePointer = 144;
                listBinData = new List<byte>();
                createBinDataForErrorEntries(readPointer, writePointer, listBinData);

                bd = new BinaryData(listBinData);
                // ModuleNr an die BinData anhängen
                bd.AddModuleNr(105);
                // CRC an die BinData anhängen
                bd.AddCRC();
                safedResponseData = bd.ToByteArray();
                // ErrorModule mit diesen Daten erstellen
                cut = new ErrorModule(safedResponseData);

                assertionsOfPropertyStandardValues(cut);
                assertionsOfErrorEntries(safedResponseData, cut, readPointer, writePointer);

                // Objekt mit genau einem Eintag
                readPointer = 1;
                writePointer = 0;
                listBinData = new List<byte>();
                createBinDataForErrorEntries(readPointer, writePointer, listBinData);

                bd = new BinaryData(listBinData);
                // ModuleNr an die BinData anhängen
                bd.AddModuleNr(105);
                // CRC an die BinData anhängen
                bd.AddCRC();
                safedResponseData = bd.ToByteArray();

                cut = new ErrorModule(safedResponseData);

                assertionsOfPropertyStandardValues(cut);
                assertionsOfErrorEntries(safedResponseData, cut, readPointer, writePointer);

                // Objekt mit vielen Einträgen, welches den Ring überschreibt
                readPointer = 20;
                writePointer = 19;
                listBinData = new List<byte>();
                createBinDataForErrorEntries(readPointer, writePointer, listBinData);

                bd = new BinaryData(listBinData);
                // ModuleNr an die BinData anhängen
                bd.AddModuleNr(105);
                // CRC an die BinData anhängen
                bd.AddCRC();
                safedResponseData = bd.ToByteArray();

                cut = new ErrorModule(safedResponseData);

                assertionsOfPropertyStandardValues(cut);
                assertionsOfErrorEntries(safedResponseData, cut, readPointer, writePointer);
            }

            /// <summary>
            /// Standard-Assertions für ErrorEntries
            /// </summary>
            /// <param name="binDataArr">Daten des Modules</param>
            /// <param name="cut">zu prüfendes Objekt</param>
            /// <param name="readPointer">Read-Pointer im Objekt</param>
            /// <param name="writePointer">Write-Pointer im Objekt</param>
            private void assertionsOfErrorEntries(byte[] binDataArr, ErrorModule cut, ushort readPointer,
                                                  ushort writePointer)
            {
                // BinData
                Assert.AreEqual(binDataArr.Length,
                                cut.BinData.Length,
                                "Die BinaryData weist eine falsche Länge auf");
                NUnit.Framework.CollectionAssert.AreEqual(binDataArr,
                                                          cut.BinData,
                                                          "Die Daten wurden falsch in die BinaryData geschrieben");

                // ErrorEntries
                int expectedNumberOfErrorEntries;
                if (readPointer < writePointer) {
                    expectedNumberOfErrorEntries = writePointer - readPointer;
                }
                else if (readPointer > writePointer) {
                    expectedNumberOfErrorEntries = ErrorModule.MaxErrorEntries;
                }
                else {
                    expectedNumberOfErrorEntries = 0;
                }
                Assert.AreEqual(expectedNumberOfErrorEntries,
                                cut.ErrorEntries.Length,
                                "Es wurden zuwenige / zuviele ErrorEntries erstellt");

                int actIdxErrorEntry = 4 + (readPointer * 7);

                foreach (IErrorEntry errorEntry in cut.ErrorEntries) {
                    byte expectedDeviceNumberAddress = binDataArr[actIdxErrorEntry];
                    Assert.AreEqual(expectedDeviceNumberAddress,
                                    errorEntry.DeviceNumber,
                                    "Die DeviceNumber wurde falsche gesetzt");

                    UInt16 expectedErrorCodeDisplay = BitConverter.ToUInt16(binDataArr, actIdxErrorEntry + 1);
                    Assert.AreEqual(expectedErrorCodeDisplay,
                                    errorEntry.ErrorCodeDisplay,
                                    "Der ErrorCodeDisplay wurde falsch gesetzt");

                    UInt16 expectedErrorCodeCpu1 = BitConverter.ToUInt16(binDataArr, actIdxErrorEntry + 3);
                    Assert.AreEqual(expectedErrorCodeCpu1,
                                    errorEntry.ErrorCodeCpu1,
                                    "Der ErrorCodeCpu1 wurde falsch gesetzt");

                    UInt16 expectedErrorCodeCpu2 = BitConverter.ToUInt16(binDataArr, actIdxErrorEntry + 5);
                    Assert.AreEqual(expectedErrorCodeCpu2,
                                    errorEntry.ErrorCodeCpu2,
                                    "Der ErrorCodeCpu2 wurde falsch gesetzt");

                    if ((actIdxErrorEntry + 7) < SizeErrorModuleWithoutOverhead) {
                        actIdxErrorEntry = actIdxErrorEntry + 7;
                    }
                    else {
                        actIdxErrorEntry = 4;
                    }
                }
            }

            /// <summary>
            /// Standard-Assertions
            /// </summary>
            /// <param name="cut">zu prüfendes Objekt</param>
            private void assertionsOfPropertyStandardValues(ErrorModule cut)
            {
                // Allgemeinde Properties prüfen
                Assert.AreEqual(105, cut.ModulNumber, "Falsche ModuleNumber gesetzt");
                Assert.IsFalse(cut.CPU1, "Falscher Standard-Wert für CPU-1 gesetzt");
                Assert.IsTrue(cut.CPU2, "Falscher Standard-Wert für CPU-2 gesetzt");
                Assert.IsFalse(cut.EncryptedBinaryData, "Falscher Standard-Wert für Encrypted gesetzt");
                Assert.IsTrue(cut.PageAlign, "Falscher Standard-Wert für PageAlign gesetzt");
            }

            /// <summary>
            /// Erstellt ein BinaryData-Array für die Übergabe an das Objekt als Test.
            /// Die Nutzdaten werden gemäß des ErrorModules erstellt
            /// </summary>
            /// <param name="readPointer">Read-Pointer für die Erstellung</param>
            /// <param name="writePointer">Write-Pointer für die Erstellung</param>
            /// <param name="binDataList">List mit den BinDaten, da diese an das ErrorModule gehen</param>
            private void createBinDataForErrorEntries(ushort readPointer, ushort writePointer,
                                                      List<byte> binDataList)
            {
                // Daten löschen
                binDataList.Clear();

                // ReadPointer
                byte readPointer1 = (byte) (readPointer);
                byte readPointer2 = (byte) (readPointer >> 8);
                binDataList.Add(readPointer1);
                binDataList.Add(readPointer2);

                // WritePointer
                byte writePointer1 = (byte) (writePointer);
                byte writePointer2 = (byte) (writePointer >> 8);
                binDataList.Add(writePointer1);
                binDataList.Add(writePointer2);

                // NutzDatenBytes des ErrorModules
                int expectedNumberOfErrorEntries;
                if (readPointer < writePointer) {
                    expectedNumberOfErrorEntries = writePointer - readPointer;
                    byte[] dataArr = new byte[expectedNumberOfErrorEntries*7];
                    Random rndTest = new Random();
                    rndTest.NextBytes(dataArr);
                    binDataList.AddRange(dataArr);

                    if (writePointer < MaxErrorEntries) {
                        int numberOfErrorEntriesNull = MaxErrorEntries - expectedNumberOfErrorEntries;
                        binDataList.AddRange(new byte[numberOfErrorEntriesNull*7]);
                    }

                    // CRC + ModuleNO addieren
                    binDataList.AddRange(new byte[4]);
                }
                else if (readPointer > writePointer) {
                    expectedNumberOfErrorEntries = ErrorModule.MaxErrorEntries;
                    byte[] dataArr = new byte[expectedNumberOfErrorEntries*7];
                    Random rndTest = new Random();
                    rndTest.NextBytes(dataArr);
                    binDataList.AddRange(dataArr);

                    // CRC + ModuleNO addieren
                    binDataList.AddRange(new byte[4]);
                }
                else {
                    binDataList.AddRange(new byte[SizeErrorModuleWithoutOverhead]);

                    // CRC + ModuleNO addieren
                    binDataList.AddRange(new byte[4]);
                }
            }

            #endregion
        }

        #endif

        #endregion
    }
}
