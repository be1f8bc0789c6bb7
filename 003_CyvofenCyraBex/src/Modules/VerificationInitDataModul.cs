/*
 * Stores init data blocks for numbered devices inside the module's binary data as a flat byte
 * layout, and adds new blocks to it. Each Add parses the current binary data into InitDataDevice
 * records, each holding its InitDataBlock entries. It then inserts the new block with
 * updateDeviceBlocks and rewrites the whole binary data with saveDeviceBlocksToBinaryData, which
 * appends module number 119 and a CRC. GetMasterUid reads the same parsed list without writing
 * anything back. The module number and the CPU1, CPU2 and PageAlign flags are set by the
 * constructors and ignore writes. A nested NUnit fixture checks the exact bytes that Add produces.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Cyvofen.Core.Interfaces;
using Cyvofen.CyraBex.Modules;
using Cyvofen.Core.Errorhandling;
using NUnit.Framework;
using System.IO;
using System.Linq;
using Cyvofen.Core.Binary;

namespace Cyvofen.CyraBex.Modules
{
    public class VerificationInitDataModul : Modul, IInitDataModul
    {
        #region Klassen für den Zugriff auf das InitDataModule
        /// <summary>
        /// One device record in the binary layout: a 1-byte device number, a 2-byte length, and
        /// then the device's blocks back to back.
        /// </summary>
        internal class InitDataDevice
        {
            public byte DeviceNo { get; set; }
            /// <summary>
            /// Byte count of all blocks after the 3-byte device header, with each block counted as
            /// its 3 header bytes plus BlockLength; e.g. one block with 13 data bytes gives 3 + 14
            /// = 17.
            /// </summary>
            public short DataLength { get; set; }
            /// <summary>
            /// Kept in file order, because saveDeviceBlocksToBinaryData writes the blocks back in
            /// exactly this order.
            /// </summary>
            public List<InitDataBlock> BlockList;

            public InitDataDevice()
            {
                BlockList = new List<InitDataBlock>();
            }
        }

        /// <summary>
        /// One block inside a device record, stored as BlockId (1 byte), BlockLength (2 bytes),
        /// DataId (1 byte) and then the data bytes.
        /// </summary>
        internal class InitDataBlock
        {
            public byte BlockId { get; set; }
            /// <summary>
            /// Counts the DataId byte plus the data, so blocks built here always have Data.Length +
            /// 1; the parser copies BlockLength - 1 bytes into Data.
            /// </summary>
            public short BlockLength { get; set; }
            /// <summary>
            /// Within one device, updateDeviceBlocks refuses a second block with the same DataId.
            /// </summary>
            public byte DataId { get; set; }
            public byte[] Data { get; set; }
        }
        #endregion

        #region Variablen & Konstanten
        /// <summary>
        /// The parser uses this as the size of a device header: the device number plus the 2-byte
        /// DataLength.
        /// </summary>
        private const int _ITEM_DATA_SIZEOF = 3;      //sizeof(ItemData);
        /// <summary>
        /// Used as the size of a block header (BlockId plus the 2-byte BlockLength), both when
        /// parsing and when summing device lengths; the DataId byte is counted inside BlockLength
        /// instead.
        /// </summary>
        private const int _DEVICE_DATA_SIZEOF = 3;    //sizeof(DeviceData);
        /// <summary>
        /// Equals 4; together with a further 4 bytes it gives the 8 trailing bytes that the parser
        /// strips before reading devices.
        /// </summary>
        private const int _MODULE_SIZEOF = _DEVICE_DATA_SIZEOF + 1;
        /// <summary>
        /// Error source for every FE_ErrorException thrown here; the tests read back the 127 passed
        /// in as ClassID.
        /// </summary>
        protected ErrorConfig _pEC = new ErrorConfig( System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSC.ErrTxt_CyvofenFMSCLib.xml"), "CyvofenFMSCLib", 127u);
        #endregion

        #region Eigenschaften
        /// <summary>
        /// Modulnummer (nicht änderbar)
        /// </summary>
        public override uint ModulNumber
        {
            get { return _Modulnr; }
            // Writes are ignored, so the value stays as the constructor set it; Test_ModulNumber
            // sets 100 and still reads 119.
            set { }
        }

        /// <summary>
        /// CPU1 (nicht änderbar)
        /// </summary>
        public override bool CPU1
        {
            get { return _CPU1; }
            // Writes are ignored; the value set by the constructor remains.
            set { }
        }

        /// <summary>
        /// CPU2 (nicht änderbar)
        /// </summary>
        public override bool CPU2
        {
            get { return _CPU2; }
            // Writes are ignored; Test_CPU2 checks that setting false leaves it true.
            set { }
        }

        /// <summary>
        /// PageAlign (nicht änderbar)
        /// </summary>
        public override bool PageAlign
        {
            get { return _PageAlign; }
            // Writes are ignored; the value set by the constructor remains.
            set { }
        }
        #endregion

        #region Konstruktoren
        /// <summary>
        /// Konstruktor
        /// </summary>
        public VerificationInitDataModul()
            : base()
        {
            // Fixed settings of this module type: CPU2 only, no page alignment, module number 119.
            this._CPU1 = false;
            this._CPU2 = true;
            this._PageAlign = false;
            this._Modulnr = 119;
        }
        
        /// <summary>
        /// Konstruktor mit Übergabe der Bindaten als byte-Array
        /// </summary>
        /// <param name="binData">byte-Array</param>
        public VerificationInitDataModul(byte[] binData)
            : base(binData)
        {
            // The flags and module number are forced whatever the bytes contain; bytes carrying
            // module number 104 still report 119, as the byte-array constructor test shows.
            this._CPU1 = false;
            this._CPU2 = true;
            this._PageAlign = false;
            this._Modulnr = 119;
        }

        /// <summary>
        /// Konstruktor mit Übergabe der Bindaten als Stream
        /// </summary>
        /// <param name="stream">Stream</param>
        public VerificationInitDataModul(Stream stream)
            : base(stream)
        {
            // Unlike the other constructors, this one does not set the fields itself. It rejects a
            // stream whose module number, as left by the base constructor, is not 119; the tests
            // read that error as ErrorID 1, MethodID 2.
            if (this._Modulnr != 119)
            {
                throw new FE_ErrorException(new Error(_pEC, 1u, 2u));
            }
        }
        #endregion

        #region IInitDataModul Member
        /// <summary>
        /// Fügt einen InitDatenblock hinzu
        /// </summary>
        /// <param name="initDataBlock">Zuzufügender InitDatenblock</param>
        public void Add(IInitDataBlock initDataBlock)
        {
            // Per the tests, a null block yields ErrorID 1, MethodID 1.
            if (initDataBlock == null)
            {
                throw new FE_ErrorException(new Error(_pEC, 1u, 1u));
            }

            // Parses the binary data fresh on each call, so blocks stored by earlier calls are
            // present and take part in the duplicate check.
            List<InitDataDevice> deviceList = readBlocksFromBinData();

            // False means the device already has a block with this DataID; the tests read this as
            // ErrorID 2, MethodID 1. The binary data stays unchanged, because nothing has been
            // saved yet.
            if (!updateDeviceBlocks(deviceList, initDataBlock))
            {
                throw new FE_ErrorException(new Error(_pEC, 2u, 1u));
            }
            
            // Replaces the whole binary data, including the module number and CRC trailer, with
            // the serialized updated list.
            saveDeviceBlocksToBinaryData(deviceList);
        }
       
        /// <summary>
        /// Fügt eine Liste von InitDataBlöcken hinzu
        /// </summary>
        /// <param name="initDataBlocks">Liste mit zufügenden InitdataBlöcken</param>
        public void Add(List<IInitDataBlock> initDataBlocks)
        {
            // Per the tests, a null list yields ErrorID 1, MethodID 2.
            if (initDataBlocks == null)
            {
                throw new FE_ErrorException(new Error(_pEC, 1u, 2u));
            }

            // Each block goes through the single-block Add, which parses and rewrites the binary
            // data every time. If one block fails, the blocks before it stay saved and the blocks
            // after it are not added.
            foreach (IInitDataBlock initDataBlock in initDataBlocks)
            {
                this.Add(initDataBlock);
            }
        }
        #endregion

        /// <summary>
        /// The master UID: the first 4 data bytes (little-endian) of the block with DataId 0x0D of
        /// device 0; null when there is no such device or block.
        /// </summary>
        public uint? GetMasterUid()
        {
            // Takes the first parsed device numbered 0; if there is none, the null-conditional on
            // the next line yields null.
            InitDataDevice masterDevice = readBlocksFromBinData().FirstOrDefault(d => d.DeviceNo == 0);
            // Searches only that device's blocks, and the first block with DataId 0x0D wins.
            InitDataBlock uidBlock = masterDevice?.BlockList.FirstOrDefault(b => b.DataId == (byte)0x0D);
            if (uidBlock == null)
            {
                return null;
            }
            // BitConverter reads the first 4 data bytes in the machine's byte order and throws
            // ArgumentException if the block holds fewer than 4 data bytes.
            return BitConverter.ToUInt32(uidBlock.Data, 0);
        }

        #region Funktionsbereich Initdaten
        /// <summary>
        /// Liest im Moduleigenen BinData-Array befindlichen Initdatenblöcke aus und gibt sie als Liste zurück
        /// </summary>
        /// <returns>Liste von InitDataDevice Objekten</returns>
        private List<InitDataDevice> readBlocksFromBinData()
        {
            // Local copies of the constants: 3 for the device header, 3 for the block header and 4
            // for part of the trailer.
            int itemSize = _ITEM_DATA_SIZEOF;
            int deviceSize = _DEVICE_DATA_SIZEOF;
            int moduleSize = _MODULE_SIZEOF;

            List<InitDataDevice> deviceList = new List<InitDataDevice>();

            // Empty binary data, as in a newly constructed module, gives an empty list, so the
            // first Add starts from no devices.
            if (_BinData.Size > 0)
            {
                // Drops the last moduleSize + 4 = 8 bytes, treated as the trailer that
                // saveDeviceBlocksToBinaryData adds after the payload via AddModuleNr and AddCRC.
                // Only the device records remain.
                byte[] tempBinaryData = new byte[_BinData.Size - moduleSize - 4];

                Array.Copy(_BinData.ToByteArray(), 0, tempBinaryData, 0, _BinData.Size - moduleSize - 4);
                
                int ptrBegin;
                // Each step skips a 3-byte device header plus that device's DataLength, read from
                // record offsets 1 and 2; e.g. a record starting 1, 17, 0 moves the pointer from 0
                // to 20. The loop runs while more than 3 bytes remain from the pointer.
                for (ptrBegin = 0; (ptrBegin + itemSize) < tempBinaryData.Length; ptrBegin += itemSize + (short)BitConverter.ToInt16(tempBinaryData, 1 + ptrBegin))
                {
                    // Offset 0 of a device record is the device number; the 2-byte DataLength
                    // follows.
                    byte deviceNumber = tempBinaryData[ptrBegin];
                    //Datenlänge ist inklusive der Itemnummer.
                    short dataLength = BitConverter.ToInt16(tempBinaryData, 1 + ptrBegin);

                    InitDataDevice device = new InitDataDevice()
                    {
                        DataLength = dataLength,
                        DeviceNo = deviceNumber
                    };

                    //Extraktion der Device Daten aus BinData
                    byte[] tempDeviceData = new byte[dataLength];
                    
                    // Copies exactly DataLength bytes after the device header, so the inner loop
                    // sees only this device's blocks.
                    Array.Copy(tempBinaryData, ptrBegin+itemSize, tempDeviceData, 0, dataLength);

                    int ptrDevice;
                    // Walks the blocks until the device's bytes are used up; each block is a
                    // 3-byte header, then the DataId byte, then the data.
                    for (ptrDevice = 0; ptrDevice < tempDeviceData.Length;)
                    {
                        // Block offset 0 is BlockId, and offsets 1 and 2 hold BlockLength.
                        byte blockId = tempDeviceData[ptrDevice];
                        short blockLength = BitConverter.ToInt16(tempDeviceData, 1+ptrDevice);
                        //Datalength inklusive der Datenid (Länge abzüglich 1 bei Extraktion)
                        byte dataID = tempDeviceData[deviceSize+ptrDevice];
                        // BlockLength includes the DataId byte, so the data is one byte shorter;
                        // e.g. BlockLength 14 gives 13 data bytes.
                        byte[] data = new byte[blockLength-1];

                        // The data starts at block offset 4, right after the 3-byte header and the
                        // DataId byte.
                        Array.Copy(tempDeviceData, deviceSize+1+ptrDevice, data, 0, blockLength-1);

                        //initDataBlock neu hinzufügen
                        InitDataBlock block = new InitDataBlock()
                        {
                            BlockId = blockId,
                            BlockLength = blockLength,
                            DataId = dataID,
                            Data = data
                        };

                        device.BlockList.Add(block);

                        // Moves past the 3 header bytes and BlockLength bytes; e.g. 0 + 3 + 14 =
                        // 17, where the next block of device 1 starts in the tests.
                        ptrDevice += deviceSize + blockLength;
                    }

                    // Devices are appended in the order they appear in the bytes.
                    deviceList.Add(device);
                }
            }

            return deviceList;
        }

        /// <summary>
        /// Fügt übergebbare dem DeviceNumber entsprechenden InitDatenblock der übergebenen Deviceliste hinzu
        /// </summary>
        /// <param name="deviceList">Übergebbare Device Liste</param>
        /// <param name="initDataBlock">Hinzuzufügender Initdaten Block</param>
        /// <returns>boolscher wert, über den angibt ob der Block hinzugefügt wurde</returns>
        private bool updateDeviceBlocks(List<InitDataDevice> deviceList, IInitDataBlock initDataBlock)
        {
            int deviceSize = _DEVICE_DATA_SIZEOF;
            // Both paths below give new blocks BlockId 1; this is the 1 after each block length in
            // the tests' expected bytes.
            byte blockId = 1;
            bool deviceFound = false;
            
            //Deviceliste nach dem mitgegebenen Device durchlaufen
            foreach (InitDataDevice device in deviceList)
            {
                //wenn das device in der Liste gefunden wurde ...
                if (device.DeviceNo == Convert.ToByte(initDataBlock.DeviceBusAddress))
                {
                    //... InitDataListe abfragen, ob DataId bereits vorkommt
                    List<InitDataBlock> initDataList = device.BlockList;
                    // FindIndex returns -1 when no block of the device has this DataID. Any match
                    // is a duplicate, and the method returns false without touching the list.
                    if (initDataList.FindIndex(x => x.DataId == initDataBlock.DataID) >= 0)
                    {
                        return false;
                    }
                    else
                    {
                        // The new block goes to the end of this device's block list. BlockLength
                        // is the data plus the DataId byte; e.g. 9 data bytes give 10.
                        InitDataBlock block = new InitDataBlock()
                        {
                            BlockId = blockId,
                            BlockLength = (short)(initDataBlock.Data.Length+1),
                            DataId = initDataBlock.DataID,
                            Data = initDataBlock.Data
                        };

                        // The device length grows by the 3-byte block header plus BlockLength;
                        // e.g. device 5 at 10 that gains a block of length 10 becomes 10 + 13 =
                        // 23.
                        device.BlockList.Add(block);
                        //Datenlänge + Länge der DatenId + Länge BlockL+Nr)
                        device.DataLength += Convert.ToInt16(block.BlockLength+(deviceSize));
                        // Stops at the first device with a matching number; later devices are not
                        // examined.
                        deviceFound = true;
                        break;
                    }
                }
            }

            // No parsed device has this address, so a new device holding only this block is
            // appended after all existing devices; e.g. 6 data bytes give BlockLength 7 and
            // DataLength 3 + 7 = 10.
            if (!deviceFound)
            {
                //neuen initDatenBlock erstellen
                InitDataBlock block = new InitDataBlock()
                {
                    BlockId = blockId,
                    BlockLength = (short)(initDataBlock.Data.Length+1),
                    DataId = initDataBlock.DataID,
                    Data = initDataBlock.Data
                };
                //und InitDataDevice erstellen und mit dem neuen initDatenBlock initialisieren
                InitDataDevice device = new InitDataDevice()
                {
                    DeviceNo = (byte)initDataBlock.DeviceBusAddress,
                    DataLength = Convert.ToInt16(block.BlockLength+(deviceSize))
                };

                device.BlockList.Add(block);
                deviceList.Add(device);
            }
            // Reached when the block went into an existing or a new device.
            return true;
        }

        /// <summary>
        /// Speichert Liste von Device Elementen zu den entsprechenden Bindaten im BinData Element der BindaData Klasse
        /// </summary>
        /// <param name="deviceList">Liste von Devicedaten</param>
        private void saveDeviceBlocksToBinaryData(List<InitDataDevice> deviceList)
        {
            // Builds the payload in the same layout that readBlocksFromBinData parses, with
            // devices and blocks in list order.
            List<byte> tempBinaryData = new List<byte>();

            foreach (InitDataDevice device in deviceList)
            {
                //device Element zu binären Daten hinzufügen
                tempBinaryData.Add(device.DeviceNo);
                // BitConverter.GetBytes uses the machine's byte order; on little-endian machines a
                // length of 17 becomes 17, 0, as the tests expect.
                tempBinaryData.AddRange(BitConverter.GetBytes(device.DataLength));

                foreach (InitDataBlock block in device.BlockList)
                {
                    //Initdatenblock zu binären Daten hinzufügen
                    tempBinaryData.Add(block.BlockId);
                    // Written before the DataId byte; the data follows, so BlockLength - 1 data
                    // bytes come after the DataId.
                    tempBinaryData.AddRange(BitConverter.GetBytes(block.BlockLength));
                    tempBinaryData.Add(block.DataId);
                    tempBinaryData.AddRange(block.Data);
                }
            }

            // Clears the old contents so the new payload replaces them instead of being appended.
            _BinData.ResetBinData();
            _BinData.Add(tempBinaryData);
            // The module number comes first, then the CRC, after the payload; together they form
            // the trailer the parser cuts off.
            _BinData.AddModuleNr(119u);
            _BinData.AddCRC();
        }
        #endregion


        /// <summary>
        /// Unit Test Klasse
        /// </summary>
        [TestFixture]
        private class InitDataModulTest
        {
            #region Test Klasse
            /// <summary>
            /// Test: InitDataModul Konstruktortest mit leeren Bindaten
            /// </summary>
            [Test]
            public void Test_InitDataModul_Konstruktor_leer()
            {
                VerificationInitDataModul test = new VerificationInitDataModul();

                // A fresh module has no binary data; this is why the first Add parses an empty
                // device list.
                Assert.AreEqual(test.BinData.Length, 0, "Neues InitDataModul darf keine Bindaten besitzen");
                Assert.AreEqual(test.ModulNumber, 119u, "Falsche Modulnummer nach Instanzierung");
                Assert.IsFalse(test.CPU1, "CPU1 gesetzt");
                Assert.IsTrue(test.CPU2, "CPU2 nicht gesetzt");
                Assert.IsFalse(test.PageAlign, "Pagealign gesetzt");
            }

            /// <summary>
            /// Test: InitDataModul Konstruktortest mit übergabe an Bindaten
            /// </summary>
            [Test]
            public void Test_InitDataModul_Konstruktor_bytearray()
            {
                // These bytes carry module number 104, yet the module must still report 119,
                // because the byte-array constructor forces it.
                BinaryData binData = new BinaryData(new byte[15] { 1, 5, 23, 6, 8, 5, 2, 5, 7, 88, 95, 32, 11, 143, 34 });
                binData.AddModuleNr(104);
                binData.AddCRC();

                VerificationInitDataModul test = new VerificationInitDataModul(binData.ToByteArray());

                // The bytes are kept as passed, including the foreign module number and CRC.
                Assert.AreEqual(test.BinData, binData.ToByteArray(), "Bindaten falsch");
                Assert.AreEqual(test.ModulNumber, 119u, "Falsche Modulnummer nach Instanzierung");
                Assert.IsFalse(test.CPU1, "CPU1 gesetzt");
                Assert.IsTrue(test.CPU2, "CPU2 nicht gesetzt");
                Assert.IsFalse(test.PageAlign, "Pagealign gesetzt");

                // Second case, with module number 119 appended to the payload.
                binData = new BinaryData(new byte[26] { 31, 45, 13, 4, 38, 55, 32, 115, 47, 188, 5, 3, 0, 103, 34, 1, 2, 3, 4, 5, 6, 7, 8, 9, 0, 1 });
                binData.AddModuleNr(119);
                binData.AddCRC();

                test = new VerificationInitDataModul(binData.ToByteArray());

                Assert.AreEqual(test.BinData, binData.ToByteArray(), "Bindaten falsch");
                Assert.AreEqual(test.ModulNumber, 119u, "Falsche Modulnummer nach Instanzierung");
                Assert.IsFalse(test.CPU1, "CPU1 gesetzt");
                Assert.IsTrue(test.CPU2, "CPU2 nicht gesetzt");
                Assert.IsFalse(test.PageAlign, "Pagealign gesetzt");
            }

            /// <summary>
            /// Test: InitDataModul Konstruktortest mit übergeben eines Streams
            /// </summary>
            [Test]
            public void Test_InitDataModulTest_Constructor_FromStream()
            {
                bool expceptionCaught = false;


                #region Test mit ungültigem Stream
                {
                    VerificationInitDataModul test;

                    // The same 27-byte payload that Add produces for two blocks on device 1, used
                    // here as stream content.
                    BinaryData binData = new BinaryData(new byte[27] { 1, 24, 0, 1, 14, 0, 1, 10, 3, 5, 3, 4, 5, 6, 7, 8, 9, 100, 23, 54, 1, 4, 0, 49, 1, 123, 5 });
                    binData.AddModuleNr(119);
                    binData.AddCRC();

                    // The stream is built with module number 120, which the stream constructor
                    // must reject.
                    Stream stream = Modul.Test_Modul.GenerateStream(120, false, false, true, true, binData.ToByteArray());

                    try
                    {
                        test = new VerificationInitDataModul(stream);
                    }
                    catch (Exception ex)
                    {
                        expceptionCaught = true;
                        FE_ErrorException ex1 = ex as FE_ErrorException;
                        Assert.NotNull(ex1, "Exception ist keine Cyvofen Exception");
                        Assert.AreEqual(127u, ex1.error.ClassID, "Error meldet falsche Class ID");
                        // MethodID 2 and ErrorID 1 match the error thrown by the stream
                        // constructor.
                        Assert.AreEqual(2u, ex1.error.MethodID, "Error meldet falsche Method ID");
                        Assert.AreEqual(1u, ex1.error.ErrorID, "Error meldet falsche Error ID");
                    }

                    Assert.IsTrue(expceptionCaught, "Es wurde trotz falscher Modulnummer im Stream keine Exception ausgelößt");
                    #endregion

                    #region Test mit gültigem Stream
                    // The same bytes with module number 119 must load, and the module must keep
                    // them unchanged.
                    stream = Modul.Test_Modul.GenerateStream(119, false, false, true, true, binData.ToByteArray());

                    test = new VerificationInitDataModul(stream);

                    Assert.AreEqual(binData.Size, test.BinData.Length, "Die Länge der im Modul gespeicherten Bindaten entspricht nicht der Länge der Bindaten im Stream");
                    Assert.AreEqual(binData, new BinaryData(test.BinData), "Die im Modul gespeicherten Bindaten entsprechen nicht den Bindaten im Stream");

                    #endregion
                }
            }

            /// <summary>
            /// Test: InitDataModul Modulnummer Attributtest
            /// </summary>
            [Test]
            public void Test_ModulNumber()
            {
                VerificationInitDataModul test = new VerificationInitDataModul();
                Assert.AreEqual(119u, test.ModulNumber, "Modulnummer falsch");

                // The setter is empty, so this write has no effect.
                test.ModulNumber = 100u;
                Assert.AreEqual(119u, test.ModulNumber, "Modulnummer wurde verändert");
            }

            /// <summary>
            /// Test: InitDataModul CPU1 Attributtest
            /// </summary>
            [Test]
            public void Test_CPU1()
            {
                VerificationInitDataModul test = new VerificationInitDataModul();
                Assert.IsFalse(test.CPU1, "Cpu1 ist gesetzt");

                test.CPU1 = true;
                Assert.IsFalse(test.CPU1, "Cpu1 wurde geändert");
            }

            /// <summary>
            /// Test: InitDataModul CPU2 Attributtest
            /// </summary>
            [Test]
            public void Test_CPU2()
            {
                VerificationInitDataModul test = new VerificationInitDataModul();
                Assert.IsTrue(test.CPU2, "Cpu2 falsch");

                test.CPU2 = false;
                Assert.IsTrue(test.CPU2, "Cpu2 konnte gelöscht werden");
            }

            /// <summary>
            /// Test: InitDataModul Pagealign Attributtest
            /// </summary>
            [Test]
            public void Test_PageAlign()
            {
                VerificationInitDataModul test = new VerificationInitDataModul();
                Assert.IsFalse(test.PageAlign, "PageAlign ist gesetzt");

                test.PageAlign = true;
                Assert.IsFalse(test.PageAlign, "PageAlign wurde geändert");
            }

            /// <summary>
            /// Test: InitDataModul InitDataBlock Hinzufügentest
            /// </summary>
            [Test]
            public void Test_Add_InitDataBlock()
            {
                VerificationInitDataModul test = new VerificationInitDataModul();
                IInitDataBlock block = null;

                try
                {
                    // A null block must throw before any parsing happens.
                    test.Add(block);
                    Assert.Fail("Exception erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                    Assert.AreEqual(((FE_ErrorException)ex).error.ClassID, 127u, "Falsche Klassen Id");
                    Assert.AreEqual(((FE_ErrorException)ex).error.MethodID, 1u, "Falsche Methoden Id");
                    Assert.AreEqual(((FE_ErrorException)ex).error.ErrorID, 1u, "Falsche Fehler Id");
                }

                test = new VerificationInitDataModul();
                IInitDataBlock block1 = new InitDataBlockStubTemplate();
                block1.DeviceBusAddress = 1;
                block1.DataID = 1;

                // 13 data bytes: BlockLength 14, device length 3 + 14 = 17, total payload 3 + 17 =
                // 20 bytes.
                block1.Data = new byte[] { 10, 3, 5, 3, 4, 5, 6, 7, 8, 9, 100, 23, 54 };

                test.Add(block1);

                BinaryData expectedValue = new BinaryData(new byte[20] { 1, 17, 0, 1, 14, 0, 1, 10, 3, 5, 3, 4, 5, 6, 7, 8, 9, 100, 23, 54 });
                expectedValue.AddModuleNr(119u);
                expectedValue.AddCRC();

                Assert.AreEqual(test.BinData, expectedValue.ToByteArray(), "Bindaten falsch");

                IInitDataBlock block2 = new InitDataBlockStubTemplate();
                block2.DeviceBusAddress = 1;
                block2.DataID = 49;

                block2.Data = new byte[] { 1, 123, 5 };

                test.Add(block2);

                // Second block on device 1 with 3 data bytes: BlockLength 4, DataLength 17 + 3 + 4
                // = 24, placed after the first block.
                expectedValue = new BinaryData(new byte[27] { 1, 24, 0, 1, 14, 0, 1, 10, 3, 5, 3, 4, 5, 6, 7, 8, 9, 100, 23, 54, 1, 4, 0, 49, 1, 123, 5 });
                expectedValue.AddModuleNr(119);
                expectedValue.AddCRC();

                Assert.AreEqual(test.BinData, expectedValue.ToByteArray(), "Bindaten falsch");

                IInitDataBlock block3 = new InitDataBlockStubTemplate();
                block3.DeviceBusAddress = 1;
                block3.DataID = 19;

                // 22 data bytes give BlockLength 23, so the DataLength of device 1 becomes 24 + 3
                // + 23 = 50.
                block3.Data = new byte[] { 25, 13, 43, 5, 41, 123, 15, 43, 5, 41, 123, 15, 43, 5, 41, 123, 15, 43, 5, 41, 123, 15 };

                test.Add(block3);

                expectedValue = new BinaryData(new byte[53] { 1, 50, 0, 1, 14, 0, 1, 10, 3, 5, 3, 4, 5, 6, 7, 8, 9, 100, 23, 54, 1, 4, 0, 49, 1, 123, 5, 1, 23, 0, 19, 25, 13, 43, 5, 41, 123, 15, 43, 5, 41, 123, 15, 43, 5, 41, 123, 15, 43, 5, 41, 123, 15 });
                expectedValue.AddModuleNr(119);
                expectedValue.AddCRC();

                Assert.AreEqual(test.BinData, expectedValue.ToByteArray(), "Bindaten falsch");

                IInitDataBlock block4 = new InitDataBlockStubTemplate();
                block4.DeviceBusAddress = 5;
                block4.DataID = 6;

                block4.Data = new byte[] { 3, 2, 1, 2, 3, 56 };

                // Device 5 is new, so it is appended after device 1 with DataLength 3 + 7 = 10.
                test.Add(block4);

                expectedValue = new BinaryData(new byte[66] { 1, 50, 0, 1, 14, 0, 1, 10, 3, 5, 3, 4, 5, 6, 7, 8, 9, 100, 23, 54, 1, 4, 0, 49, 1, 123, 5, 1, 23, 0, 19, 25, 13, 43, 5, 41, 123, 15, 43, 5, 41, 123, 15, 43, 5, 41, 123, 15, 43, 5, 41, 123, 15, 5, 10, 0, 1, 7, 0, 6, 3, 2, 1, 2, 3, 56 });
                expectedValue.AddModuleNr(119);
                expectedValue.AddCRC();

                Assert.AreEqual(test.BinData, expectedValue.ToByteArray(), "Bindaten falsch");

                IInitDataBlock block5 = new InitDataBlockStubTemplate();
                block5.DeviceBusAddress = 3;
                block5.DataID = 29;

                block5.Data = new byte[] { 230, 1, 43, 0 };

                // Device 3 is new and goes after device 5: 4 data bytes give BlockLength 5 and
                // DataLength 8.
                test.Add(block5);

                expectedValue = new BinaryData(new byte[77] { 1, 50, 0, 1, 14, 0, 1, 10, 3, 5, 3, 4, 5, 6, 7, 8, 9, 100, 23, 54, 1, 4, 0, 49, 1, 123, 5, 1, 23, 0, 19, 25, 13, 43, 5, 41, 123, 15, 43, 5, 41, 123, 15, 43, 5, 41, 123, 15, 43, 5, 41, 123, 15, 5, 10, 0, 1, 7, 0, 6, 3, 2, 1, 2, 3, 56, 3, 8, 0, 1, 5, 0, 29, 230, 1, 43, 0 });
                expectedValue.AddModuleNr(119);
                expectedValue.AddCRC();

                Assert.AreEqual(test.BinData, expectedValue.ToByteArray(), "Bindaten falsch");

                IInitDataBlock block6 = new InitDataBlockStubTemplate();
                block6.DeviceBusAddress = 5;
                block6.DataID = 119;

                block6.Data = new byte[] { 9, 8, 7, 6, 5, 4, 3, 2, 112 };

                // Device 5 already exists, so the block lands at the end of device 5, before
                // device 3, and the DataLength of device 5 goes from 10 to 23.
                test.Add(block6);
                
                expectedValue = new BinaryData(new byte[90] { 1, 50, 0, 1, 14, 0, 1, 10, 3, 5, 3, 4, 5, 6, 7, 8, 9, 100, 23, 54, 1, 4, 0, 49, 1, 123, 5, 1, 23, 0, 19, 25, 13, 43, 5, 41, 123, 15, 43, 5, 41, 123, 15, 43, 5, 41, 123, 15, 43, 5, 41, 123, 15, 5, 23, 0, 1, 7, 0, 6, 3, 2, 1, 2, 3, 56, 1, 10, 0, 119, 9, 8, 7, 6, 5, 4, 3, 2, 112, 3, 8, 0, 1, 5, 0, 29, 230, 1, 43, 0 });
                expectedValue.AddModuleNr(119);
                expectedValue.AddCRC();

                Assert.AreEqual(test.BinData, expectedValue.ToByteArray(), "Bindaten falsch");

                // New data, but DataID 29 on device 3 is already taken, so the next Add must hit
                // the duplicate check and throw ErrorID 2.
                block5.Data = new byte[] { 230, 2, 43, 1 };

                try
                {
                    test.Add(block5);
                    Assert.Fail("Exception erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                    Assert.AreEqual(((FE_ErrorException)ex).error.ClassID, 127u, "Falsche Klassen Id");
                    Assert.AreEqual(((FE_ErrorException)ex).error.MethodID, 1u, "Falsche Methoden Id");
                    Assert.AreEqual(((FE_ErrorException)ex).error.ErrorID, 2u, "Falsche Fehler Id");
                }
            }

            /// <summary>
            /// Test: InitDataModul Liste von InitDataBlock Hinzufügentest
            /// </summary>
            [Test]
            public void Test_Add_ListOfInitDataBlocks()
            {
                VerificationInitDataModul test = new VerificationInitDataModul();
                List<IInitDataBlock> initDataBlocks = null;

                try
                {
                    // A null list must throw with MethodID 2, the list overload's own id.
                    test.Add(initDataBlocks);
                    Assert.Fail("Exception erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                    Assert.AreEqual(((FE_ErrorException)ex).error.ClassID, 127u, "Falsche Klassen Id");
                    Assert.AreEqual(((FE_ErrorException)ex).error.MethodID, 2u, "Falsche Methoden Id");
                    Assert.AreEqual(((FE_ErrorException)ex).error.ErrorID, 1u, "Falsche Fehler Id");
                }

                test = new VerificationInitDataModul();
                initDataBlocks = new List<IInitDataBlock>();
                IInitDataBlock block1 = new InitDataBlockStubTemplate();
                block1.DeviceBusAddress = 1;

                block1.DataID = 1;

                block1.Data = new byte[] { 10, 3, 5, 3, 4, 5, 6, 7, 8, 9, 100, 23, 54 };

                initDataBlocks.Add(block1);
                IInitDataBlock block2 = new InitDataBlockStubTemplate();
                block2.DeviceBusAddress = 1;

                block2.DataID = 49;

                block2.Data = new byte[] { 1, 123, 5 };

                initDataBlocks.Add(block2);
                IInitDataBlock block3 = new InitDataBlockStubTemplate();
                block3.DeviceBusAddress = 1;

                block3.DataID = 19;

                block3.Data = new byte[] { 25, 13, 43, 5, 41, 123, 15, 43, 5, 41, 123, 15, 43, 5, 41, 123, 15, 43, 5, 41, 123, 15 };


                initDataBlocks.Add(block3);
                IInitDataBlock block4 = new InitDataBlockStubTemplate();
                block4.DeviceBusAddress = 5;

                block4.DataID = 6;

                block4.Data = new byte[] { 3, 2, 1, 2, 3, 56 };

                initDataBlocks.Add(block4);
                IInitDataBlock block5 = new InitDataBlockStubTemplate();
                block5.DeviceBusAddress = 3;

                block5.DataID = 29;

                block5.Data = new byte[] { 230, 1, 43, 0 };

                initDataBlocks.Add(block5);
                IInitDataBlock block6 = new InitDataBlockStubTemplate();
                block6.DeviceBusAddress = 5;

                block6.DataID = 119;

                block6.Data = new byte[] { 9, 8, 7, 6, 5, 4, 3, 2, 112 };



                initDataBlocks.Add(block6);

                // The list overload adds the blocks one by one in list order, so it must produce
                // the same 90 bytes as the separate Add calls in the previous test.
                test.Add(initDataBlocks);

                BinaryData expectedValue = new BinaryData(new byte[90] { 1, 50, 0, 1, 14, 0, 1, 10, 3, 5, 3, 4, 5, 6, 7, 8, 9, 100, 23, 54, 1, 4, 0, 49, 1, 123, 5, 1, 23, 0, 19, 25, 13, 43, 5, 41, 123, 15, 43, 5, 41, 123, 15, 43, 5, 41, 123, 15, 43, 5, 41, 123, 15, 5, 23, 0, 1, 7, 0, 6, 3, 2, 1, 2, 3, 56, 1, 10, 0, 119, 9, 8, 7, 6, 5, 4, 3, 2, 112, 3, 8, 0, 1, 5, 0, 29, 230, 1, 43, 0 });
                expectedValue.AddModuleNr(119);
                expectedValue.AddCRC();
                Assert.AreEqual(test.BinData, expectedValue.ToByteArray(), "Bindaten falsch");

                block5.Data = new byte[] { 230, 2, 43, 1 };

                try
                {
                    // Re-adding block5 collides with its stored DataID 29 on device 3, so the
                    // single-block Add must fail.
                    test.Add(block5);
                    Assert.Fail("Exception erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                    Assert.AreEqual(((FE_ErrorException)ex).error.ClassID, 127u, "Falsche Klassen Id");
                    Assert.AreEqual(((FE_ErrorException)ex).error.MethodID, 1u, "Falsche Methoden Id");
                    Assert.AreEqual(((FE_ErrorException)ex).error.ErrorID, 2u, "Falsche Fehler Id");
                }
            }
            #endregion
        }

    }
}
