/*
 * Keeps a fixed-size history block of project entries in the module's binary data and mirrors it
 * as a list of entry objects. The block starts with one count byte, followed by the entries packed
 * newest first. Each entry is a length byte, a 20-byte hash, a 5-byte date and a UTF-8 project
 * name, and the whole block is zero-padded to 1016 bytes before the module number and CRC are
 * appended. Add checks an entry and rebuilds the whole block through addEntryToBinData with the
 * new entry in front, dropping the oldest entries that no longer fit. It then re-parses the block
 * with readFromBinData, so Entries always matches the stored bytes. The byte-array constructor
 * parses an existing block the same way, and nested NUnit tests build expected blocks by hand and
 * compare them byte for byte.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Binary;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Modules.History
{
    public class HistoryModul : Modul, IHistoryModule
    {        
        #region "ErrorConfig"

        /// <summary>
        /// Static field initializers run in textual order, so this stream is loaded before the
        /// ErrorConfig on the next line reads it.
        /// </summary>
        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        /// <summary>
        /// The tests expect ClassID 125 on every error raised from this class.
        /// </summary>
        protected static ErrorConfig _pEC = new ErrorConfig(errStream, "CallaTia", 125u);


        #endregion

        #region "Attribute"

        /// <summary>
        /// Bytes available for entries: the 1016-byte payload minus the count byte at index 0. A
        /// "TestName" entry takes 1 + 20 + 5 + 8 = 34 bytes, so about 29 such entries fit.
        /// </summary>
        private static readonly int MAX_ENTRY_BYTE_SIZE = 1015;
        /// <summary>
        /// Parsed entries in block order, newest first. This is null only after the byte-array
        /// constructor was given a block too short to parse.
        /// </summary>
        private List<iHistoryEntry> _Entries;
        #endregion

        #region "Eigenschaften"
        public override bool CPU1 { get; set; }
        public override bool CPU2 { get; set; }

        /// <summary>
        /// Returns a new array on each call, so callers cannot change the internal list; stays null
        /// while _Entries is null.
        /// </summary>
        public iHistoryEntry[] Entries
        {
            get 
            {
                if (_Entries == null)
                    return null;
                return _Entries.ToArray();
            }
        }
        #endregion

        #region "Methoden"

        /// <summary>
        /// Builds an empty history: 1016 zero bytes read as a count of 0, then module number and
        /// CRC. This is the same layout readFromBinData accepts and that the byte-array constructor
        /// falls back to.
        /// </summary>
        public HistoryModul()
        {
            _BinData.Add(new byte[1016]);
            _BinData.AddModuleNr(ModuleNumbers.HistoryModule);
            _BinData.AddCRC();
            _Entries = new List<iHistoryEntry>();

            PageAlign = true;
            CPU1 = true;
            CPU2 = true;
            
            this.ModulNumber = ModuleNumbers.HistoryModule;
        }

        /// <summary>
        /// Takes a block as stored on the device. If it is shorter than 1024 bytes it is not
        /// parsed, the binary data is reset to an empty block and the entry list stays null.
        /// </summary>
        public HistoryModul(byte[] binData)
        {
            if (binData == null)
                throw new FE_ErrorException(new Error(_pEC, 1, 2));
                        
            // The raw block must be stored before parsing, because readFromBinData reads it back
            // through BinData rather than taking a parameter.
            _BinData.Add(binData);
            List<iHistoryEntry> readEntries = readFromBinData();
            if (readEntries != null)
                _Entries = readEntries;
            else
            {
                // Clears the rejected bytes first; BinaryData.Add appends, so without the reset
                // the empty layout would land after them.
                _BinData.ResetBinData();
                _BinData.Add(new byte[1016]);
                _BinData.AddModuleNr(ModuleNumbers.HistoryModule);
                _BinData.AddCRC();
            }

            PageAlign = true;
            CPU1 = true;
            CPU2 = true;
            
            this.ModulNumber = ModuleNumbers.HistoryModule;
        }

        /// <summary>
        /// Fügt dem HistoryModul einen neuen Eintrag hinzu.
        /// Die Binärdaten, sowie die Liste der Einträge HistoryModule.Entries
        /// werden entsprechend angepasst.
        /// </summary>
        /// <param name="newEntry">Der neue History-Eintrag</param>
        public void Add(iHistoryEntry newEntry)
        {
            if(newEntry == null)
                throw new FE_ErrorException(new Error(_pEC, 1, 1));

            // Rejects entries whose hash is null or not exactly 20 bytes, since the block format
            // reserves exactly 20 bytes for it.
            if(!verifyHash(newEntry.Hash))
                throw new FE_ErrorException(new Error(_pEC, 1, 2));

            // The block is written first and then re-parsed, so Entries reflects what survived in
            // the bytes, including any old entries dropped for space.
            addEntryToBinData(newEntry);
            _Entries = readFromBinData();
        }

        /// <summary>
        /// Schreibt einen neuen Eintrag in die Binärdaten des HistoryModuls
        /// </summary>
        /// <param name="newEntry">Der Eintrag, der hinzugefügt werden soll</param>
        private void addEntryToBinData(iHistoryEntry newEntry)
        {
            // Count byte of the current block; a fresh module has 0 here.
            byte currentAnzahl = BinData[0];

            List<byte> _newEntryBytes = new List<byte>();

            byte[] _projectNameBytes = Encoding.UTF8.GetBytes(newEntry.ProjectName);
            // The length byte counts hash (20) + date (5) + name but not itself. Convert.ToByte
            // throws OverflowException when the name exceeds 230 UTF-8 bytes.
            byte laengeName = Convert.ToByte(25 + _projectNameBytes.Length);

            // The field order length, hash, date, name must match the order readFromBinData reads
            // them in.
            _newEntryBytes.Add(laengeName);
            _newEntryBytes.AddRange(newEntry.Hash);
            _newEntryBytes.AddRange(convertDateTimeToBytes(newEntry.DateTime));
            _newEntryBytes.AddRange(_projectNameBytes);

            byte newAnzahl = 1;

            // Space left for old entries. Example: a new entry named "TestName" is 34 bytes,
            // leaving 1015 - 34 = 981.
            int availableSpace = MAX_ENTRY_BYTE_SIZE - _newEntryBytes.Count;
            // Index 1 skips the count byte to reach the first stored entry.
            int currentByteArrPos = 1;

            // Old entries are stored newest first, so copying from the front keeps the newest
            // ones. The loop stops at the first entry that does not fit, dropping it and all older
            // ones.
            for (int i = 0; i < currentAnzahl; i++)
            {
                byte currentEntryLength = BinData[currentByteArrPos];

                // Comparing against the length without its own byte, but demanding strictly more
                // room, is the same as requiring length + 1 bytes. With 35 bytes left an entry of
                // length 34 (35 bytes) is kept; with 34 left it is dropped.
                if (availableSpace - currentEntryLength <= 0)
                    break;

                newAnzahl++;

                byte[] currentEntryByte = new byte[currentEntryLength + 1]; 			// +1 für Byte der Länge (dieses zählt nicht dazu)
                // The copy includes the length byte, so each surviving entry is carried over
                // verbatim.
                Array.Copy(BinData, currentByteArrPos, currentEntryByte, 0, currentEntryByte.Length);

                _newEntryBytes.AddRange(currentEntryByte);
                currentByteArrPos += currentEntryByte.Length;
                availableSpace -= currentEntryByte.Length;
            }

            // The largest possible entry is 256 bytes, so the total never exceeds 1015; padding
            // then makes it exactly 1015.
            if (_newEntryBytes.Count < MAX_ENTRY_BYTE_SIZE)
            {
                byte[] gapFiller = new byte[MAX_ENTRY_BYTE_SIZE - _newEntryBytes.Count];
                _newEntryBytes.AddRange(gapFiller);
            }

            // The count can only be inserted after the loop has decided how many old entries
            // survive; this brings the payload to 1016 bytes.
            _newEntryBytes.Insert(0, newAnzahl);

            // The new block gets its module number and CRC in a separate object, and only then
            // replaces the whole of _BinData.
            BinaryData newBinDataPiece = new BinaryData(_newEntryBytes.ToArray());
            newBinDataPiece.AddModuleNr(ModuleNumbers.HistoryModule);
            newBinDataPiece.AddCRC();

            _BinData.ResetBinData();
            _BinData.Add(newBinDataPiece.ToByteArray());
        }
        /// <summary>
        /// Seconds are dropped and the year is stored as an offset from 2013 in one byte, so only
        /// years 2013 to 2268 round-trip. For example, 2016-05-24 19:59 becomes 24, 5, 3, 19, 59.
        /// </summary>
        private byte[] convertDateTimeToBytes(DateTime dt)
        {
            return new List<byte>
            {
                (byte)dt.Day,
                (byte)dt.Month,
                (byte)(dt.Year - 2013),
                (byte)dt.Hour,
                (byte)dt.Minute
            }.ToArray();
        }

        /// <summary>
        /// Checks presence and the 20-byte length only; the hash content itself is not examined.
        /// </summary>
        private bool verifyHash(byte[] hash)
        {
            if (hash == null)
                return false;
            if (hash.Length != 20)
                return false;
            return true;
        }

        /// <summary>
        /// Liest die Einträge der Binärdaten des Moduls und legt diese in _Entries ab
        /// </summary>
        private List<iHistoryEntry> readFromBinData()
        {
            if (_BinData != null)
            {
                byte[] data = this.BinData;
                // A short block yields null instead of an empty list, which tells the byte-array
                // constructor to replace it with an empty block.
                if (data.Length < 1024)
                    return null;

                // Index 1 skips the count byte; entries follow one after another with no gaps.
                int currentArrPosition = 1;
                int hashLength = 20;
                int dateTimeLength = 5;

                // A count of 0 returns an empty list without reading further.
                int anzEntriesFromBytes = data[0];
                List<iHistoryEntry> _entryList = new List<iHistoryEntry>();

                for (int i = 0; i < anzEntriesFromBytes; i++)
                {
                    byte currentEntryLength = data[currentArrPosition];
                    currentArrPosition++;

                    byte[] hash = new byte[hashLength];
                    Array.Copy(data, currentArrPosition, hash, 0, hashLength);
                    currentArrPosition += hashLength;

                    byte[] dateTime = new byte[dateTimeLength];
                    Array.Copy(data, currentArrPosition, dateTime, 0, dateTimeLength);
                    // An invalid day or month, such as a zero from padding, makes the DateTime
                    // constructor throw, so a count byte larger than the stored entries fails
                    // here.
                    DateTime historyDtForEntry = convertBytesToDateTime(dateTime);
                    currentArrPosition += dateTimeLength;

                    // The name length is the entry length minus the 25 fixed bytes; an entry
                    // length of 33 gives an 8-byte name.
                    byte[] nameStringBytes = new byte[currentEntryLength - hashLength - dateTimeLength];
                    Array.Copy(data, currentArrPosition, nameStringBytes, 0, nameStringBytes.Length);
                    String name = Encoding.UTF8.GetString(nameStringBytes);
                    // Advancing past the name puts the position on the next entry's length byte;
                    // the trailing padding is never read.
                    currentArrPosition += nameStringBytes.Length;

                    HistoryEntry entry = new HistoryEntry(name, historyDtForEntry, hash);

                    _entryList.Add(entry);
                }
                return _entryList;
            }
            return null;
        }

        /// <summary>
        /// This is the inverse of convertDateTimeToBytes, and seconds always come back as 0.
        /// </summary>
        private DateTime convertBytesToDateTime(byte[] dateTimeBytes)
        {
            int _day = dateTimeBytes[0];
            int _month = dateTimeBytes[1];
            int _year = dateTimeBytes[2] + 2013;
            int _hour = dateTimeBytes[3];
            int _minute = dateTimeBytes[4];

            DateTime parsedDateTime = new DateTime(_year, _month, _day, _hour, _minute, 0);
            return parsedDateTime;
        }


        #endregion

        #region "Tests" 

        /// <summary>
        /// The tests rebuild the expected bytes with their own helpers,
        /// getBinaryDataFromHistoryEntry and dateTime2byte, instead of calling the module's private
        /// encoders.
        /// </summary>
        [TestFixture]
        private class HistoryModuleTest
        {
            #region "Constructor Tests"
            
            [Test]
            public void Test_HistoryModule_Constructor()
            {
                HistoryModul historyModule = new HistoryModul();
                // A new module must report an empty array, not null.
                Assert.AreEqual(0, historyModule.Entries.Length, "");

                BinaryData resultData = new BinaryData();
                resultData.Add(new byte[1016]);
                resultData.AddModuleNr(ModuleNumbers.HistoryModule);
                resultData.AddCRC();

                // The empty module must equal, byte for byte, a block built by hand from 1016 zero
                // bytes plus module number and CRC.
                Assert.AreEqual(historyModule.BinData, resultData.ToByteArray(), "Das HistoryModul enthält falsche Bindaten nach der Instanzierung");
            }

            [Test]
            public void Test_HistoryModule_Constructor_BinData() 
            {
                HistoryModul historyModule;

                #region "Test der Null Referenz als Parameter"
                // The flag is set only in the catch, so the assertion after the try fails when the
                // constructor does not throw.
                bool exp_throwNullEx = false;
                try
                {
                    historyModule = new HistoryModul(null);
                    
                }
                catch (Exception ex)
                {
                    exp_throwNullEx = true;
                    FE_ErrorException feEx = ex as FE_ErrorException;
                    Assert.NotNull(feEx, "Exception ist keine Cyvofen Exception");
                    Assert.AreEqual(125, feEx.error.ClassID , "Error meldet falsche Class ID");
                    Assert.AreEqual(2, feEx.error.MethodID, "Error meldet falsche Method ID");
                    Assert.AreEqual(1, feEx.error.ErrorID, "Error meldet falsche Error ID");
                }
                
                Assert.IsTrue(exp_throwNullEx, "Ein nullpointer als BinaryData im Construktor hat nicht zur Exception geführt");
                #endregion

                #region "Test eine mittelgroße History Datei".
                List<iHistoryEntry> srcDataList;
                // Builds ten "TestName" entries 10 minutes apart, stored newest first.
                BinaryData srcData =  generateContent(out srcDataList, new DateTime(2013,8,4,14,40,0,0), 10);

                historyModule = new HistoryModul(srcData.ToByteArray());

                // vergleich die aus den Bindaten erzeugten Einträge mit den überprüften Sourcedaten
                Assert.AreEqual(srcDataList.Count, historyModule.Entries.Length, "Anzahl der Einträge entspricht nicht den Erwartungen");

                for (int i = 0; i < srcDataList.Count; i++)
                {
                    // The parsed Entries must keep the block order, newest first, which matches
                    // the order generateContent built them in.
                    Assert.IsTrue(srcDataList[i].Equals(historyModule.Entries[i]), "Eintrag steht nicht an erwarteter Stelle");
                }

                // prüfen ob die Modulnummer in den Bindaten angepasst wurde
                uint resultModNr = BitConverter.ToUInt32(historyModule.BinData, historyModule.BinData.Length - 8);
                // The module number is read as a UInt32 eight bytes before the end of the block.
                Assert.AreEqual(ModuleNumbers.HistoryModule, resultModNr, "ModulNr wurde nicht den Bindaten hinzugefügt");
	
	            #endregion
            }
            #endregion

            #region "Add Methode Tests"

            [Test]
            public void Test_HistoryModule_Add()
            {
                HistoryModul hModule;
                #region "Test Add von Fehlentry"

                bool exp_throwsFalscherParam = false;
                try
                {
                    hModule = new HistoryModul();
                    hModule.Add(null);
                }
                catch (Exception ex)
                {
                    exp_throwsFalscherParam = true;
                    Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                    FE_ErrorException feEx = ex as FE_ErrorException;
                    Assert.AreEqual(125, feEx.error.ClassID, "FE_Exception liefert flasche Class Id");
                    Assert.AreEqual(1, feEx.error.MethodID, "FE_Exception liefert flasche Method Id");
                    Assert.AreEqual(1, feEx.error.ErrorID, "FE_Exception liefert flasche Error Id");
                }
                Assert.IsTrue(exp_throwsFalscherParam, "Exception erwartet: Aufruf der Add.Methode mit Null-Pointer auf Übergabe-Parameter");
                #endregion

                #region "Test einmal in Leeres HistoryModul Speichern"

                // Wichtig für dieses Testverfahren ist, dass das HistoryModul
                // jeweils leer ist, wenn diese Einträge ausgeben wird.


                hModule = new HistoryModul();


                DateTime dt1 = new DateTime(2013, 1, 10, 12, 08, 00);
                
                byte[] hash1 = generateSHA1(dt1);
                string projName1= "TestName";
                byte[] projName1Bytes = Encoding.UTF8.GetBytes(projName1);
                HistoryEntry he1 = new HistoryEntry(projName1, dt1, hash1);


				hModule.Add(he1);

                BinaryData exp_1_anzEntries = new BinaryData();

                exp_1_anzEntries.Add(Convert.ToByte(0x01));
                exp_1_anzEntries.Add(getBinaryDataFromHistoryEntry(he1));
                
                // The padding is sized from the bytes already added, so the payload comes to
                // exactly 1016 bytes.
                exp_1_anzEntries.Add(new byte[1016-exp_1_anzEntries.Size]);
                exp_1_anzEntries.AddModuleNr(ModuleNumbers.HistoryModule);
                exp_1_anzEntries.AddCRC();

                Assert.AreEqual(exp_1_anzEntries.ToByteArray(), hModule.BinData, "Die Binärdaten nach dem Add sind falsch");
                Assert.AreEqual(he1, hModule.Entries[0], "Die Entries Liste liefert das falsche History Objekt an Position 0 ");
				
				#endregion

				#region "Test zweimal in Leeres HistoryModul Speichern"    

                // 2 Einträge, Reihenfolge wie oben
                exp_1_anzEntries = new Cyvofen.Core.Binary.BinaryData();

                // After a second Add the expected order is he2 then he1: the new entry goes in
                // front.
                exp_1_anzEntries.Add(Convert.ToByte(0x02));
                
                DateTime dt2 = new DateTime(2016, 5, 24, 19, 59, 00);
                byte[] hash2 = generateSHA1(dt1);
                string projName2 = "TestName1";
                byte[] projName2Bytes = Encoding.UTF8.GetBytes(projName2);
                HistoryEntry he2 = new HistoryEntry(projName2, dt2, hash2);

                hModule.Add(he2);

                exp_1_anzEntries.Add(getBinaryDataFromHistoryEntry(he2));
                exp_1_anzEntries.Add(getBinaryDataFromHistoryEntry(he1));
                exp_1_anzEntries.Add(new byte[1016 - exp_1_anzEntries.Size]);

                exp_1_anzEntries.AddModuleNr(ModuleNumbers.HistoryModule);
                exp_1_anzEntries.AddCRC();

                Assert.AreEqual(exp_1_anzEntries.ToByteArray(), hModule.BinData, "Die Binärdaten nach dem Add sind falsch");
                Assert.AreEqual(he2, hModule.Entries[0], "Die Entries Liste liefert das falsche History Objekt an Position 0 ");
                Assert.AreEqual(he1, hModule.Entries[1], "Die Entries Liste liefert das falsche History Objekt an Position 1 ");
                #endregion
                #region "Test 25+ mal in Leeres HistoryModul Speichern"

                // Wichtig für dieses Testverfahren ist, dass das HistoryModul
                // jeweils leer ist, wenn diese Einträge ausgeben wird.

                // 3-? Einträge, Reihenfolge wie oben
                hModule = new HistoryModul();
                string projName = "";
                DateTime dt;
                byte[] hash;
                List<iHistoryEntry> expectedIstData = new List<iHistoryEntry>();

                // TestName0 to TestName9 take 35 bytes each and TestName10 to TestName27 take 36,
                // 998 bytes in all, so all 28 fit and none is dropped.
                for (int i = 0; i < 28; i++)
                {
                    // load Data
                    projName = "TestName" + i;
                    dt = new DateTime(2013 + i, 1, 1, 12 ,12 ,12);
                    hash = generateSHA1(dt);

                    //Testdaten erzeugen
                    he2 = new HistoryEntry(projName, dt, hash);
                    
                    // einfügen
                    hModule.Add(he2);

                    // erwartete SollDaten speichern
                    expectedIstData.Add(he2);
                }

                // prüfen ob unser letztes element (that hat auch die Übergabe übersteht) im HistoryModul
                // hinten vorhanden ist.

                // alle abgefragten Histories in der Reihenfolge prüfen --> bestätigt indirekt, dass bei Übergabe
                // immer das jeweils älteste rausfällt.
                BinaryData istDataBin = new BinaryData(hModule.BinData);
                Assert.AreEqual(28, istDataBin[0], "falsche anzahl");

                List<byte> killing = new List<byte>();
                // "TestName27Overflow" is 18 bytes, a 44-byte entry that leaves 971 bytes. That
                // keeps 18 entries of 36 (648), then 9 of 35 (315) with 8 bytes spare, so only
                // TestName0 is dropped and the count stays 28.
                projName = projName + "Overflow";
                dt = new DateTime(2050, 7, 22, 10, 33, 0);
                hash = generateSHA1(dt);
                he2 = new HistoryEntry(projName, dt, hash);
                killing.AddRange(getBinaryDataFromHistoryEntry(he2));
                hModule.Add(he2);

                
                // den letzten und überscheibenden Eintrag suchen:
                for (int i = 0; i < killing.Count; i++)
                {
                    // Offset by one because byte 0 of the block is the count.
                    Assert.AreEqual(killing[i], hModule.BinData[i + 1],
                        "Das erste in den Bindaten vorhandene Element ist trotz " +
                        "überlauf nicht das zuletzt hinzugefügte");
                }
                Assert.AreEqual(he2, hModule.Entries[0], "Das neu hinzugefügt Element, " +
                    "das einen überlauf verursacht hat ist nicht auf Platz 0 zu finden");

                // prüfen, dass die alten Elemente in noch erwarteter Reihenfolge
                // vorhanden sind.

                // Im HistoryModule sollten immer noch 28 Elemente vorhanden sein.
                // das älteste wurde überschrieben, sollte jetzt in der Liste vorn stehen.
                
                // Jetzt muss geprüft werden, ob die letzten 27 Elemente noch in Historyorder vorhanden sind
                for (int i = 1; i < 28; i++)
                {
                    // i = 1 checks expectedIstData[27] (TestName27) at Entries[1], down to i = 27
                    // checking index 1; index 0 was the entry dropped for space.
                    Assert.AreEqual(expectedIstData[28 - i], hModule.Entries[i], 
                        "Die Liste entspricht nicht den erwarteten alten Einträgen");
                }

                #endregion
            }

            private byte[] getBinaryDataFromHistoryEntry(iHistoryEntry entry)
            {
                List<byte> returner = new List<byte>();

                byte[] projectNameBytes = Encoding.UTF8.GetBytes(entry.ProjectName);

                // 20 hash bytes + 5 date bytes + name, which is the same length the module
                // computes as 25 + name.
                returner.Add(Convert.ToByte(projectNameBytes.Length + entry.Hash.Length + 5));
                returner.AddRange(entry.Hash);
                returner.AddRange(dateTime2byte(entry.DateTime));
                returner.AddRange(projectNameBytes);
                return returner.ToArray();
            }

            // This Method generates BinaryData content to test the HistoryModule Method Constpor
            private BinaryData generateContent(out List<iHistoryEntry> historyEntryList, DateTime startDate, byte anzahl)
            {
                historyEntryList = new List<iHistoryEntry>();

                BinaryData returnData = new BinaryData();

                returnData.Add(anzahl);
                for (int i =anzahl; i > 0; i--)
			    {
				    DateTime altDateTime = new DateTime(startDate.Ticks + 6000000000*i);
                    byte[] altHash = generateSHA1(altDateTime);
                    HistoryEntry histEntryOld = new HistoryEntry("TestName", altDateTime, altHash);

                    historyEntryList.Add(histEntryOld);
                    
                    returnData.Add(getBinaryDataFromHistoryEntry(histEntryOld));
			        
			    }

                // Pads to the 1016-byte payload the module expects before the module number and
                // CRC.
                if (returnData.Size < 1016)
                {
                    returnData.Add(new byte[1016 - returnData.Size]);
                }

                returnData.AddModuleNr(ModuleNumbers.HistoryModule);
                returnData.AddCRC();

                // Blocks larger than 1024 bytes are refused rather than returned.
                if (returnData.Size > 1024)
                    throw new NotImplementedException("generateContent hat zu viele Einträge erzeugen sollen");

                return returnData;
            }

            /// <summary>
            /// Derives a reproducible 20-byte hash from the date fields, so equal dates give equal
            /// hashes and the result passes verifyHash.
            /// </summary>
            private byte[] generateSHA1(DateTime dateTime)
            {
                List<byte> byteListe = new List<byte>();
                byteListe.AddRange(BitConverter.GetBytes(dateTime.Year));
                byteListe.AddRange(BitConverter.GetBytes(dateTime.Month));
                byteListe.AddRange(BitConverter.GetBytes(dateTime.Day));
                byteListe.AddRange(BitConverter.GetBytes(dateTime.Hour));
                byteListe.AddRange(BitConverter.GetBytes(dateTime.Minute));
                byteListe.AddRange(BitConverter.GetBytes(dateTime.Second));

                byte[] bytesForHash = byteListe.ToArray();

                System.Security.Cryptography.SHA1 cSha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();
                byte[] hash = cSha1.ComputeHash(bytesForHash);
                return hash;
            }

            /// <summary>
            /// Must stay byte-identical to convertDateTimeToBytes, or the byte comparisons in the
            /// Add tests fail.
            /// </summary>
            private byte[] dateTime2byte(DateTime dt)
            {
                return new List<byte>
                {
                    (byte)dt.Day,
                    (byte)dt.Month,
                    (byte)(dt.Year-2013),
                    (byte)dt.Hour,
                    (byte)dt.Minute
                }.ToArray();
            }


            #endregion
        }
        #endregion
        
    }
}
