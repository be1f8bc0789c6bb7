/*
 * Keeps the payload of a module numbered 104 as init-data records grouped by device number, and
 * edits it by rebuilding the whole byte image. Every Add parses the current bytes with
 * readBlocksFromBinData, inserts one record with updateDeviceBlocks, and writes everything back
 * through saveDeviceBlocksToBinaryData, which appends the module number and CRC again.
 * GetMasterUid reads a 32-bit value from device 0 through the same parser. The shared state is the
 * base class's _BinData, so parser and writer must agree on its layout: per device a number byte
 * and a 16-bit length, then per record an id byte, a 16-bit length, a data id byte and the data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Cyvofen.Core.Binary;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Modules.InitData
{
    public class InitDataModul : Modul, IInitDataModul
    {
        #region Variables

        /// <summary>
        /// Read once per type from a resource embedded in this assembly; each instance passes it to
        /// its ErrorConfig.
        /// </summary>
        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        #region Overridden Properties

        /// <summary>
        /// The setters here and in the three properties below discard any value, so module number,
        /// CPU flags and page alignment stay as the constructors or the base class set them; the
        /// property tests assign differing values and expect no change.
        /// </summary>
        public override uint ModulNumber
        {
            get { return this._Modulnr; }
            set { return; }
        }

        public override bool CPU1
        {
            get { return this._CPU1; }
            set { return; }
        }

        public override bool CPU2
        {
            get { return this._CPU2; }
            set { return; }
        }

        public override bool PageAlign
        {
            get { return this._PageAlign; }
            set { return; }
        }


        #endregion


        #region Memberfunctions

        /// <summary>
        /// Returns null when there is no device 0 or it has no record with data id 0x0D; otherwise
        /// the first four bytes of that record's data are read by BitConverter as a UInt32 in the
        /// machine's byte order, which throws if fewer than four bytes are present.
        /// </summary>
        public uint? GetMasterUid()
        {
            // Parsed anew from _BinData on each call, so the result reflects the latest Add.
            List<InitDataDevice> deviceBlocks = readBlocksFromBinData();
            InitDataDevice masterDeviceBlock = deviceBlocks.FirstOrDefault(dB => dB.DeviceNo == 0);

            if (masterDeviceBlock != null)
            {
                // Only the first record with this data id is used if a device somehow holds
                // several.
                InitDataBlock initDataBlock = masterDeviceBlock.BlockList.FirstOrDefault(initData => initData.DataId == (byte)0x0D);
                if (initDataBlock != null)
                {
                    return BitConverter.ToUInt32(initDataBlock.Data, 0);
                }
            }

            return null;
        }

        #endregion


        #region Error Config
        /// <summary>
        /// Error class 127 for this module; the tests read Error(_pEC, a, b) back with a as ErrorID
        /// and b as MethodID, so (2u, 1u) in Add surfaces as error 2 of method 1. As an instance
        /// field initializer it is set before any constructor body runs, including the stream
        /// constructor's check.
        /// </summary>
        protected ErrorConfig _pEC = new ErrorConfig(errStream, "CallaTia", 127u);
        #endregion

        #endregion


        #region Constructors

        /// <summary>
        /// Konstruktor (Leeres Modul)
        /// </summary>
        public InitDataModul()
        {
            // Fixed settings for an empty module: CPU1 only, no page alignment, module number 104;
            // the empty-constructor test also expects BinData to be empty.
            this._CPU1 = true;
            this._CPU2 = false;
            this._PageAlign = false;
            this._Modulnr = 104;
        }

        /// <summary>
        /// Konstruktor zum einlesen eines Bytearrays mit Hilfe der öffentlichen Variante.
        /// </summary>
        /// <param name="binData">Byte-Array mit den Inhalt des Definitionsmodules</param>
        public InitDataModul(byte[] binData): base(binData)
        {
            // The same fixed values are written after the base constructor has taken the bytes, so
            // ModulNumber reads 104 and the flags match the empty module regardless of the input.
            this._CPU1 = true;
            this._CPU2 = false;
            this._PageAlign = false;
            this._Modulnr = 104;
        }

        /// <summary>
        /// Konstruktor zum einlesen eines Streams.
        /// </summary>
        /// <param name="stream">Stream mit den entsprechenen Bytes zum erstellen des Modules.</param>
        public InitDataModul(Stream stream): base(stream)
        {
            // Nothing is forced here: module number and flags stay as the base constructor read
            // them from the stream, and a number other than 104 is rejected with error 1 of method
            // 2, as the stream test expects for 105.
            if (this._Modulnr != 104)
            {
                throw new FE_ErrorException(new Error(this._pEC, 1u, 2u));
            }
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Rejects null with error 1 of method 1, and a record whose device number and data id
        /// already exist with error 2 of method 1. Otherwise the payload is parsed, the record
        /// inserted and the full image with module number and CRC rewritten, so each call costs
        /// work in proportion to the stored data.
        /// </summary>
        public void Add(IInitDataBlock initDataBlock)
        {
            if (initDataBlock == null)
            {
                throw new FE_ErrorException(new Error(this._pEC, 1u, 1u));
            }

            List<InitDataDevice> deviceBlocks = readBlocksFromBinData();

            // False means a duplicate; the parsed list is dropped and _BinData stays as it was.
            if (!updateDeviceBlocks(deviceBlocks, initDataBlock))
            {
                throw new FE_ErrorException(new Error(this._pEC, 2u, 1u));
            }

            saveDeviceBlocksToBinaryData(deviceBlocks);
        }

        /// <summary>
        /// Each record goes through the single Add and is saved before the next one is parsed, so
        /// the result equals a sequence of single adds, which the list test checks against the same
        /// bytes. A null list gives error 1 of method 2; a null or duplicate entry throws from Add
        /// and leaves the entries before it stored.
        /// </summary>
        public void Add(List<IInitDataBlock> initDataBlocks)
        {
            if (initDataBlocks == null)
            {
                throw new FE_ErrorException(new Error(this._pEC, 1u, 2u));
            }

            foreach (IInitDataBlock initDataBlock in initDataBlocks)
            {
                this.Add(initDataBlock);
            }
        }

        #endregion


        #region Memberfunctions

        /// <summary>
        /// Parses the payload into devices and their records; each call builds new objects, so
        /// changes to them only take effect if saveDeviceBlocksToBinaryData writes them back.
        /// </summary>
        private List<InitDataDevice> readBlocksFromBinData()
        {
            // Per device header: one number byte plus a 16-bit length of the records that follow.
            int deviceBlockHeaderByte = 3;
            // Per record header: id byte and 16-bit length; the data id byte after it is counted
            // inside that length, not here.
            int dataBlockHeaderByte = 3;
            int infoByte = 4;
            List<InitDataDevice> deviceBlocks = new List<InitDataDevice>();

            // With no binary data an empty list is returned, which is how the first Add on an
            // empty module starts.
            if (this._BinData.Size > 0)
            {
                // The last infoByte + 4 = 8 bytes are left out; saveDeviceBlocksToBinaryData puts
                // the module number and CRC after the records, so only record bytes are parsed.
                byte[] binData = new byte[this._BinData.Size - infoByte - 4];
                Array.Copy(this._BinData.ToByteArray(), 0, binData, 0, this._BinData.Size - infoByte - 4);
                int actPos = 0;
                // A device header is read only while more than three bytes remain from actPos on.
                while ((actPos + deviceBlockHeaderByte) < binData.Length)
                {
                    byte deviceNo = binData[actPos];
                    // Lengths are read with BitConverter, matching the writer's
                    // BitConverter.GetBytes; in the tests the pair 17,0 reads as 17.
                    Int16 deviceDataLen = BitConverter.ToInt16(binData, 1 + actPos); 
                    InitDataDevice deviceBlock = new InitDataDevice() { DataLength = deviceDataLen, DeviceNo = deviceNo };
                    byte[] deviceData = new byte[deviceDataLen];
                    // The device's records are cut out by its stored length, so that length must
                    // equal the summed record sizes or the next device header is read from the
                    // wrong place.
                    Array.Copy(binData, actPos + deviceBlockHeaderByte, deviceData, 0, deviceDataLen);

                    int dataBlockActPos = 0;
                    // Records are read until the device's byte count is used up; each step moves
                    // past the 3-byte header plus blockLen.
                    while (dataBlockActPos < deviceData.Length)
                    {
                        byte blockId = deviceData[dataBlockActPos];
                        Int16 blockLen = BitConverter.ToInt16(deviceData, 1 + dataBlockActPos);
                        byte dataId = deviceData[dataBlockHeaderByte + dataBlockActPos];
                        // A record has blockLen - 1 data bytes because blockLen also counts the
                        // data id. Example: 0x01,14,0,0x01 followed by 13 data bytes gives blockId
                        // 1, blockLen 14, dataId 1, and the next record would start 3 + 14 = 17
                        // bytes on, which exactly ends a device of length 17.
                        byte[] data = new byte[blockLen - 1];
                        Array.Copy(deviceData, dataBlockHeaderByte + 1 + dataBlockActPos, data, 0, blockLen - 1);
                        InitDataBlock block = new InitDataBlock() { BlockId = blockId, BlockLength = blockLen, DataId = dataId, Data = data };
                        deviceBlock.BlockList.Add(block);
                        dataBlockActPos += (dataBlockHeaderByte + blockLen);
                    }

                    deviceBlocks.Add(deviceBlock);
                    // Moves past this device's header and records to the next device.
                    actPos += (deviceBlockHeaderByte + deviceDataLen);
                }
            }

            return deviceBlocks;
        }

        /// <summary>
        /// Inserts the new record into the in-memory list and keeps each device's DataLength in
        /// step with its records; returns false without changing the list when the device already
        /// has a record with the same data id. Devices stay in the order in which they were first
        /// added.
        /// </summary>
        private bool updateDeviceBlocks(List<InitDataDevice> deviceList, IInitDataBlock initDataBlock)
        {
            // Check if block already exists
            int dataBlockHeaderLength = 3;
            bool deviceFound = false;
            // Every record created here gets block id 1; the parser keeps whatever id the bytes
            // hold.
            byte blockId = 0x01;

            foreach (InitDataDevice deviceBlock in deviceList)
            {
                // Only the first device with a matching number is used, and the break ends the
                // search once the record is added.
                if (deviceBlock.DeviceNo == Convert.ToByte(initDataBlock.DeviceBusAddress))
                {
                    // Duplicates are judged by data id within a device alone; the tests change
                    // only the data of the existing device 3 record 0x1D and still expect error 2.
                    if (deviceBlock.BlockList.FindIndex(b => b.DataId == initDataBlock.DataID) >= 0)
                        return false;

                    // BlockLength counts the data id byte plus the data, and the device grows by
                    // that plus the three header bytes. Example: data {1,123,5} gives BlockLength
                    // 4, and device 1 grows from 17 to 17 + 4 + 3 = 24.
                    InitDataBlock block = new InitDataBlock() { BlockId = blockId, BlockLength = (Int16)(initDataBlock.Data.Length + 1), DataId = initDataBlock.DataID, Data = initDataBlock.Data };
                    deviceBlock.BlockList.Add(block);
                    deviceBlock.DataLength += Convert.ToInt16(block.BlockLength + dataBlockHeaderLength);
                    deviceFound = true;
                    break;
                }
            }

            if (!deviceFound)
            {
                // A new device goes to the end with a length covering just this record: data
                // {3,2,1,2,3,56} gives BlockLength 7 and device length 10. Because it is appended,
                // device 5 stays ahead of device 3 in the tests, and a later device 5 record is
                // written between them.
                InitDataBlock block = new InitDataBlock() { BlockId = blockId, BlockLength = (Int16)(initDataBlock.Data.Length + 1), DataId = initDataBlock.DataID, Data = initDataBlock.Data };
                InitDataDevice deviceBlock = new InitDataDevice()
                {
                    DeviceNo = (byte)initDataBlock.DeviceBusAddress,
                    DataLength = Convert.ToInt16(block.BlockLength + dataBlockHeaderLength)
                };
                deviceBlock.BlockList.Add(block);

                deviceList.Add(deviceBlock);
            }

            return true;
        }

        /// <summary>
        /// Serializes the list in order, device header then each record's header, data id and data,
        /// with the field widths the parser expects.
        /// </summary>
        private void saveDeviceBlocksToBinaryData(List<InitDataDevice> deviceList)
        {
            List<byte> allDataBytes = new List<byte>();

            foreach (InitDataDevice deviceBlock in deviceList)
            {
                allDataBytes.Add(deviceBlock.DeviceNo);
                // BitConverter.GetBytes on an Int16 yields two bytes, so every length field is two
                // bytes wide.
                allDataBytes.AddRange(BitConverter.GetBytes(deviceBlock.DataLength));

                foreach (InitDataBlock dataBlock in deviceBlock.BlockList)
                {
                    allDataBytes.Add(dataBlock.BlockId);
                    allDataBytes.AddRange(BitConverter.GetBytes(dataBlock.BlockLength));
                    allDataBytes.Add(dataBlock.DataId);
                    allDataBytes.AddRange(dataBlock.Data);
                }
            }

            // Reset first so the new image replaces the old bytes, module number and CRC instead
            // of extending them.
            this._BinData.ResetBinData();
            this._BinData.Add(allDataBytes);
            // Module number first, then CRC, both after the records; readBlocksFromBinData strips
            // these last 8 bytes before parsing.
            this._BinData.AddModuleNr(104);
            this._BinData.AddCRC();
        }

        #endregion


        #region Internal Classes

        /// <summary>
        /// Parsed form of one device section; DataLength is the byte count of all its records
        /// including their headers, and the parser uses it to find the next device.
        /// </summary>
        internal class InitDataDevice
        {
            public Byte DeviceNo { get; set; }
            public Int16 DataLength { get; set; }
            /// <summary>
            /// Created empty by the constructor so records can be added without a null check.
            /// </summary>
            public List<InitDataBlock> BlockList;

            public InitDataDevice()
            {
                BlockList = new List<InitDataBlock>();
            }
        }

        /// <summary>
        /// Parsed form of one record; BlockLength is Data.Length + 1 because it also counts DataId.
        /// </summary>
        internal class InitDataBlock
        {
            public byte BlockId { get; set; }
            public Int16 BlockLength { get; set; }
            public byte DataId { get; set; }
            public byte[] Data { get; set; }
        }

        #endregion


        #region Classes

        /// <summary>
        /// NUnit fixture nested in the class; each test builds the expected payload by hand,
        /// appends module number 104 and the CRC through BinaryData, and compares the result with
        /// the module's BinData.
        /// </summary>
        [TestFixture]
        private class InitDataModulTest
        {
            #region Test Cases

            #region Constructors

            /// <summary>
            /// An empty module must have no binary data and the fixed module settings.
            /// </summary>
            [Test]
            public void Test_InitDataModul_Konstruktor_leer()
            {
                // Construct
                InitDataModul i = new InitDataModul();

                // Testing
                Assert.AreEqual(i.BinData.Length, 0, "Neues InitDataModul darf keine Bindaten besitzen");
                Assert.AreEqual(i.ModulNumber, 104, "Falsche Modulnummer nach Instanzierung");
                Assert.IsTrue(i.CPU1, "CPU1 nicht gesetzt");
                Assert.IsFalse(i.CPU2, "CPU2 gesetzt");
                Assert.IsFalse(i.PageAlign, "Pagealign gesetzt");
            }

            /// <summary>
            /// These payloads are not a valid record layout; the test expects them kept byte for
            /// byte, as the constructor does not parse records.
            /// </summary>
            [Test]
            public void Test_InitDataModul_Konstruktor_bytearray()
            {
                // Konstruktor
                byte[] dataIn = new byte[] { 1, 5, 23, 6, 8, 5, 2, 5, 7, 88, 95, 32, 11, 143, 34 };
                BinaryData batch = new BinaryData(dataIn);
                batch.AddModuleNr(104);
                batch.AddCRC();
                InitDataModul i = new InitDataModul(batch.ToByteArray());

                // Testing
                Assert.AreEqual(i.BinData, batch.ToByteArray(), "Bindaten falsch");
                Assert.AreEqual(i.ModulNumber, 104, "Falsche Modulnummer nach Instanzierung");
                Assert.IsTrue(i.CPU1, "CPU1 nicht gesetzt");
                Assert.IsFalse(i.CPU2, "CPU2 gesetzt");
                Assert.IsFalse(i.PageAlign, "Pagealign gesetzt");


                // Konstruktor
                dataIn = new byte[] { 0x1F, 0x2D, 0x0D, 0x04, 0x26, 0x37, 0x20, 0x73, 0x2F, 0xBC, 0x05, 0x03, 0x00, 0x67, 0x22, 1, 2, 3, 4, 5, 6, 7, 8, 9, 0, 1 };
                batch = new BinaryData(dataIn);
                batch.AddModuleNr(104);
                batch.AddCRC();
                i = new InitDataModul(batch.ToByteArray());

                // Testing
                Assert.AreEqual(i.BinData, batch.ToByteArray(), "Bindaten falsch");
                Assert.AreEqual(i.ModulNumber, 104, "Falsche Modulnummer nach Instanzierung");
                Assert.IsTrue(i.CPU1, "CPU1 nicht gesetzt");
                Assert.IsFalse(i.CPU2, "CPU2 gesetzt");
                Assert.IsFalse(i.PageAlign, "Pagealign gesetzt");
            }

            [Test]
            public void Test_InitDataModulTest_Constructor_FromStream()
            {
                bool failed = false;
                Stream stream;

                InitDataModul i;

                // Stream instanzieren
                byte[] dataIn = new byte[] { 0x01,24,0,
                                                      0x01,14,0,
                                                           0x01,10,3,5,3,4,5,6,7,8,9,100,23,54,
                                                 0x01,4,0,
                                                      0x31,1,123,5
                                           };

                // Device 1 with length 24 holding records with data ids 1 and 0x31, the same
                // layout the Add test reaches after two adds.
                BinaryData batch = new BinaryData(dataIn);
                batch.AddModuleNr(104);
                batch.AddCRC();

                // Test Falsche Modulnummer --> Exception
                stream = Test_Modul.GenerateStream(105, false, false, true, true, batch.ToByteArray());
                try
                {
                    i = new InitDataModul(stream);
                }
                catch (Exception e)
                {
                    failed = true;
                    FE_ErrorException fme = e as FE_ErrorException;
                    Assert.NotNull(fme, "Exception ist keine Cyvofen Exception");
                    Assert.AreEqual(127u, fme.error.ClassID, "Error meldet falsche Class ID");
                    Assert.AreEqual(2u, fme.error.MethodID, "Error meldet falsche Method ID");
                    Assert.AreEqual(1u, fme.error.ErrorID, "Error meldet falsche Error ID");
                }

                Assert.IsTrue(failed, "Es wurde trotz falscher Modulnummer im Stream keine Exception ausgelößt");

                // Test Richtige Modulnummer --> Instanzierung ok
                stream = Test_Modul.GenerateStream(104, false, false, true, true, batch.ToByteArray());
                i = new InitDataModul(stream);
                Assert.AreEqual(batch.Size, i.BinData.Length, "Die Länge der im Modul gespeicherten Bindaten entspricht nicht der Länge der Bindaten im Stream");
                Assert.AreEqual(batch, new BinaryData(i.BinData), "Die im Modul gespeicherten Bindaten entsprechen nicht den Bindaten im Stream");
            }

            #endregion


            #region Properties

            /// <summary>
            /// Each property test assigns a differing value and expects it ignored, which depends
            /// on the empty setters.
            /// </summary>
            [Test]
            public void Test_ModulNumber()
            {
                InitDataModul testModul = new InitDataModul();
                Assert.AreEqual(104, testModul.ModulNumber, "Modulnummer falsch");

                //Versuche die Modulnummer zu ändern
                testModul.ModulNumber = 100;

                //Prüfe ob Modulnummer noch korrekt ist
                Assert.AreEqual(104, testModul.ModulNumber, "Modulnummer wurde verändert");
            }

            [Test]
            public void Test_CPU1()
            {
                InitDataModul testModul = new InitDataModul();

                // Testen der Standartmodul bedingungen
                Assert.IsTrue(testModul.CPU1, "Cpu1 ist nicht gesetzt");

                //Versuche CPU1 auf false zu setzen
                testModul.CPU1 = false;

                //Prüfe ob CPU1 noch true ist
                Assert.IsTrue(testModul.CPU1, "Cpu1 wurde geändert");
            }

            [Test]
            public void Test_CPU2()
            {
                InitDataModul testModul = new InitDataModul();

                // Testen der Standartmodul bedingungen
                Assert.IsFalse(testModul.CPU2, "Cpu2 falsch");

                //Versuche CPU2 auf true zu setzen
                testModul.CPU2 = true;

                //Prüfe ob CPU2 noch false ist
                Assert.IsFalse(testModul.CPU2, "Cpu2 konnte gesetzt werden");
            }

            [Test]
            public void Test_PageAlign()
            {
                InitDataModul testModul = new InitDataModul();

                // Testen der Standartmodul bedingungen
                Assert.IsFalse(testModul.PageAlign, "PageAlign ist gesetzt");

                //Versuche PageAlign auf true zu setzen
                testModul.PageAlign = true;

                //Prüfe ob PageAlign noch false ist
                Assert.IsFalse(testModul.PageAlign, "PageAlign wurde geändert");
            }
			
			#endregion


            #region Methoden

            #region Add

            /// <summary>
            /// Builds one module record by record and checks the full image after each Add. Device
            /// 1 grows 17, 24, 50 as records of BlockLength 14, 4 and 23 are added, device 5 grows
            /// 10 then 23, and device 3 is 8.
            /// </summary>
            [Test]
            public void Test_Add_InitDataBlock()
            {
                // Leeres Objekt
                InitDataModul testObj = new InitDataModul();
                IInitDataBlock testInitDataBlock = null;

                // Test null-Argument
                try
                {
                    testObj.Add(testInitDataBlock);
                    Assert.Fail("Exception erwartet");
                }
                catch (Exception e)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                    Assert.AreEqual(((FE_ErrorException)e).error.ClassID, 127u, "Falsche Klassen Id");
                    Assert.AreEqual(((FE_ErrorException)e).error.MethodID, 1u, "Falsche Methoden Id");
                    Assert.AreEqual(((FE_ErrorException)e).error.ErrorID, 1u, "Falsche Fehler Id");
                }

                // 1. InitDataBlock Gerät 1, Id 1
                testObj = new InitDataModul();
                IInitDataBlock initDataBlock = new InitDataBlockStubTemplate();
                initDataBlock.DeviceBusAddress = 1;
                initDataBlock.DataID = 0x01;
                initDataBlock.Data = new byte [] { 10, 3, 5, 3, 4, 5, 6, 7, 8, 9, 100, 23, 54 };
                // The first record creates device 1: 13 data bytes give BlockLength 14 and device
                // length 17.
                testObj.Add(initDataBlock);

                byte[] expData = new byte[] { 0x01,17,0,
                                                  0x01,14,0,
                                                      0x01,10,3,5,3,4,5,6,7,8,9,100,23,54 };
                BinaryData batch = new BinaryData(expData);
                batch.AddModuleNr(104);
                batch.AddCRC();
                Assert.AreEqual(testObj.BinData, batch.ToByteArray(), "Bindaten falsch");

                // 2. InitDataBlock Gerät 1, Id 49 (0x31)
                initDataBlock = new InitDataBlockStubTemplate();
                initDataBlock.DeviceBusAddress = 1;
                initDataBlock.DataID = 0x31;
                initDataBlock.Data = new byte[] { 1, 123, 5 };
                testObj.Add(initDataBlock);

                expData = new byte[] { 0x01,24,0,
                                           0x01,14,0,
                                                0x01,10,3,5,3,4,5,6,7,8,9,100,23,54,
                                           0x01,4,0,
                                                0x31,1,123,5 };
                batch = new BinaryData(expData);
                batch.AddModuleNr(104);
                batch.AddCRC();
                Assert.AreEqual(testObj.BinData, batch.ToByteArray(), "Bindaten falsch");

                // 3. InitDatenBlock Gerät 1, Id 19 (0x13)
                initDataBlock = new InitDataBlockStubTemplate();
                initDataBlock.DeviceBusAddress = 1;
                initDataBlock.DataID = 0x13;
                initDataBlock.Data = new byte[] { 25, 13, 43, 5, 41, 123, 15, 43, 5, 41, 123, 15, 43, 5, 41, 123, 15, 43, 5, 41, 123, 15 };
                // A third device 1 record of 22 data bytes: BlockLength 23, and device 1 grows
                // from 24 to 50.
                testObj.Add(initDataBlock);

                expData = new byte[] { 0x01,50,0,
                                           0x01,14,0,
                                                0x01,10,3,5,3,4,5,6,7,8,9,100,23,54,
                                           0x01,4,0,
                                                0x31,1,123,5,
                                           0x01,23,0,
                                                0x13,25,13,43,5,41,123,15,43,5,41,123,15,43,5,41,123,15,43,5,41,123,15 };
                batch = new BinaryData(expData);
                batch.AddModuleNr(104);
                batch.AddCRC();
                Assert.AreEqual(testObj.BinData, batch.ToByteArray(), "Bindaten falsch");

                // 4. InitDatenBlock Gerät 5, Id 6
                initDataBlock = new InitDataBlockStubTemplate();
                initDataBlock.DeviceBusAddress = 5;
                initDataBlock.DataID = 0x06;
                initDataBlock.Data = new byte[] { 3, 2, 1, 2, 3, 56 };
                // Device 5 is new and is appended after device 1.
                testObj.Add(initDataBlock);

                expData = new byte[] { 0x01,50,0,
                                           0x01,14,0,
                                                0x01,10,3,5,3,4,5,6,7,8,9,100,23,54,
                                           0x01,4,0,
                                                0x31,1,123,5,
                                           0x01,23,0,
                                                0x13,25,13,43,5,41,123,15,43,5,41,123,15,43,5,41,123,15,43,5,41,123,15,
                                           0x05,10,0,
                                                0x01,7,0, 0x06,3,2,1,2,3,56 };
                batch = new BinaryData(expData);
                batch.AddModuleNr(104);
                batch.AddCRC();
                Assert.AreEqual(testObj.BinData, batch.ToByteArray(), "Bindaten falsch");

                // 5. InitDatenBlock Gerät 3, Id 29 (0x1D)
                initDataBlock = new InitDataBlockStubTemplate();
                initDataBlock.DeviceBusAddress = 3;
                initDataBlock.DataID = 0x1D;
                initDataBlock.Data = new byte[] { 230, 1, 43, 0 };
                // Device 3 is new and goes after device 5, so devices appear in first-use order,
                // not sorted by number.
                testObj.Add(initDataBlock);
                // Kept to be added again later with changed data, which must still be refused as a
                // duplicate.
                IInitDataBlock existingBlock = initDataBlock;

                expData = new byte[] { 0x01,50,0,
                                           0x01,14,0,
                                                0x01,10,3,5,3,4,5,6,7,8,9,100,23,54,
                                           0x01,4,0,
                                                0x31,1,123,5,
                                           0x01,23,0,
                                                0x13,25,13,43,5,41,123,15,43,5,41,123,15,43,5,41,123,15,43,5,41,123,15,
                                           0x05,10,0,
                                                0x01,7,0,0x06,3,2,1,2,3,56,
                                           0x03,8,0,
                                                0x01,5,0,0x1D,230,1,43,0 };
                batch = new BinaryData(expData);
                batch.AddModuleNr(104);
                batch.AddCRC();
                Assert.AreEqual(testObj.BinData, batch.ToByteArray(), "Bindaten falsch");


                // 6. InitDatenBlock Gerät 5, Id 119 (0x77)
                initDataBlock = new InitDataBlockStubTemplate();
                initDataBlock.DeviceBusAddress = 5;
                initDataBlock.DataID = 0x77;
                initDataBlock.Data = new byte[] { 9, 8, 7, 6, 5, 4, 3, 2, 112 };
                testObj.Add(initDataBlock);

                expData = new byte[] { 0x01,50,0,
                                           0x01,14,0,
                                                0x01,10,3,5,3,4,5,6,7,8,9,100,23,54,
                                           0x01,4,0,
                                                0x31,1,123,5,
                                           0x01,23,0,
                                                0x13,25,13,43,5,41,123,15,43,5,41,123,15,43,5,41,123,15,43,5,41,123,15,
                                           0x05,23,0,
                                                0x01,7,0,0x06,3,2,1,2,3,56,
                                                0x01,10,0,0x77,9,8,7,6,5,4,3,2,112,
                                           0x03,8,0,
                                                0x01,5,0,0x1D,230,1,43,0 };
                batch = new BinaryData(expData);
                batch.AddModuleNr(104);
                batch.AddCRC();
                Assert.AreEqual(testObj.BinData, batch.ToByteArray(), "Bindaten falsch");

                // 7. InitDatenBlock Gerät 3: Id 29 --> Sollte schon vorhanden sein
                existingBlock.Data = new byte[] { 230, 2, 43, 1 };
                try
                {
                    testObj.Add(existingBlock);
                    Assert.Fail("Exception erwartet");
                }
                catch (Exception e)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                    Assert.AreEqual(((FE_ErrorException)e).error.ClassID, 127u, "Falsche Klassen Id");
                    Assert.AreEqual(((FE_ErrorException)e).error.MethodID, 1u, "Falsche Methoden Id");
                    Assert.AreEqual(((FE_ErrorException)e).error.ErrorID, 2u, "Falsche Fehler Id");
                }
            }

            /// <summary>
            /// Adds the same six records as the single-add test in one list and expects the
            /// identical image; the null list must report method 2, error 1.
            /// </summary>
            [Test]
            public void Test_Add_ListOfInitDataBlocks()
            {
                // Leeres Objekt
                InitDataModul testObj = new InitDataModul();
                List<IInitDataBlock> testInitDataBlocks = null;

                // Test null-Argument
                try
                {
                    testObj.Add(testInitDataBlocks);
                    Assert.Fail("Exception erwartet");
                }
                catch (Exception e)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                    Assert.AreEqual(((FE_ErrorException)e).error.ClassID, 127u, "Falsche Klassen Id");
                    Assert.AreEqual(((FE_ErrorException)e).error.MethodID, 2u, "Falsche Methoden Id");
                    Assert.AreEqual(((FE_ErrorException)e).error.ErrorID, 1u, "Falsche Fehler Id");
                }


                // Vorbereiten der Testlisten
                testObj = new InitDataModul();
                testInitDataBlocks = new List<IInitDataBlock>();

                // InitDataBlock Gerät 1, Id 1
                IInitDataBlock initDataBlock = new InitDataBlockStubTemplate();
                initDataBlock.DeviceBusAddress = 1;
                initDataBlock.DataID = 0x01;
                initDataBlock.Data = new byte[] { 10, 3, 5, 3, 4, 5, 6, 7, 8, 9, 100, 23, 54 };
                testInitDataBlocks.Add(initDataBlock);

                // InitDataBlock Gerät 1, Id 49 (0x31)
                initDataBlock = new InitDataBlockStubTemplate();
                initDataBlock.DeviceBusAddress = 1;
                initDataBlock.DataID = 0x31;
                initDataBlock.Data = new byte[] { 1, 123, 5 };
                testInitDataBlocks.Add(initDataBlock);

                // InitDataBlock Gerät 1, Id 19 (0x13)
                initDataBlock = new InitDataBlockStubTemplate();
                initDataBlock.DeviceBusAddress = 1;
                initDataBlock.DataID = 0x13;
                initDataBlock.Data = new byte[] { 25, 13, 43, 5, 41, 123, 15, 43, 5, 41, 123, 15, 43, 5, 41, 123, 15, 43, 5, 41, 123, 15 };
                testInitDataBlocks.Add(initDataBlock);

                // InitDataBlock Gerät 5, Id 6
                initDataBlock = new InitDataBlockStubTemplate();
                initDataBlock.DeviceBusAddress = 5;
                initDataBlock.DataID = 0x06;
                initDataBlock.Data = new byte[] { 3, 2, 1, 2, 3, 56 };
                testInitDataBlocks.Add(initDataBlock);

                // InitDataBlock Gerät 3, Id 29 (0x1D)
                initDataBlock = new InitDataBlockStubTemplate();
                initDataBlock.DeviceBusAddress = 3;
                initDataBlock.DataID = 0x1D;
                initDataBlock.Data = new byte[] { 230, 1, 43, 0 };
                testInitDataBlocks.Add(initDataBlock);
                // Added again after the list call; device number and data id alone decide that it
                // is refused.
                IInitDataBlock existingBlock = initDataBlock;

                // InitDataBlock Gerät 5, Id 119 (0x77)
                initDataBlock = new InitDataBlockStubTemplate();
                initDataBlock.DeviceBusAddress = 5;
                initDataBlock.DataID = 0x77;
                initDataBlock.Data = new byte[] { 9, 8, 7, 6, 5, 4, 3, 2, 112 };
                testInitDataBlocks.Add(initDataBlock);

                testObj.Add(testInitDataBlocks);

                byte[] expData = new byte[] { 0x01,50,0,
                                           0x01,14,0,
                                                0x01,10,3,5,3,4,5,6,7,8,9,100,23,54,
                                           0x01,4,0,
                                                0x31,1,123,5,
                                           0x01,23,0,
                                                0x13,25,13,43,5,41,123,15,43,5,41,123,15,43,5,41,123,15,43,5,41,123,15,
                                           0x05,23,0,
                                                0x01,7,0,0x06,3,2,1,2,3,56,
                                                0x01,10,0,0x77,9,8,7,6,5,4,3,2,112,
                                           0x03,8,0,
                                                0x01,5,0,0x1D,230,1,43,0 };
                BinaryData batch = new BinaryData(expData);
                batch.AddModuleNr(104);
                batch.AddCRC();
                Assert.AreEqual(testObj.BinData, batch.ToByteArray(), "Bindaten falsch");

                // InitDatenBlock Gerät 3: Id 29 --> Sollte schon vorhanden sein
                existingBlock.Data = new byte[] { 230, 2, 43, 1 };
                try
                {
                    testObj.Add(existingBlock);
                    Assert.Fail("Exception erwartet");
                }
                catch (Exception e)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), e, "FE_ErrorException erwartet");
                    Assert.AreEqual(((FE_ErrorException)e).error.ClassID, 127u, "Falsche Klassen Id");
                    Assert.AreEqual(((FE_ErrorException)e).error.MethodID, 1u, "Falsche Methoden Id");
                    Assert.AreEqual(((FE_ErrorException)e).error.ErrorID, 2u, "Falsche Fehler Id");
                }
            }

            #endregion

            #endregion

            #endregion
        }

        #endregion
    }
}
