/*
 * Represents one binary module, made of a module number, four flags (page align, encrypted, CPU2,
 * CPU1) and a BinaryData payload, and converts it to and from a framed stream record. The record
 * is the 4-byte module number, four flag bytes, a 4-byte Int32 length, the payload bytes and a
 * CRC32 over everything before it; ToStream writes this layout and the stream constructor reads
 * and checks it. Two CRC levels are checked: the record CRC around the whole frame and the
 * CRCist/CRCsoll pair inside the payload. Equals and GetHashCode compare by content, and the
 * nested NUnit fixture builds records with GenerateStream to drive the reader through its error
 * paths and a field round trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Cyvofen.Core;
using Cyvofen.Core.Binary;
using System.Reflection;
using Cyvofen.Core.Errorhandling;
using NUnit.Framework;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Modules
{
    /// <summary>
    /// Modulklasse, enthält die Bindaten,Nummer, CPU_1, CPU_2, Encrypted, PageAlign eines einzelnen Modules.
    /// Lässt sich per Stream ein und auslesen.
    /// </summary>
    [Serializable]
    public class Modul : IModul
    {
        /// <summary>
        /// Every constructor that returns normally leaves this assigned, so BinData, CRC and
        /// ToStream use it without a null check.
        /// </summary>
        protected BinaryData _BinData;
        /// <summary>
        /// Bindaten diese Moduls (Datensätze)
        /// </summary>
        public byte[] BinData
        {
            get
            {
                // Each read goes through ToByteArray again; Equals reads this twice per
                // comparison.
                return _BinData.ToByteArray();
            }
        }


        /// <summary>
        /// Written and read as four bytes through BitConverter, so the byte order is that of the
        /// running machine.
        /// </summary>
        protected uint _Modulnr;
        /// <summary>
        /// Modulnummer
        /// </summary>
        public virtual uint ModulNumber
        {
            get
            {
                return _Modulnr;
            }
            set
            {
                _Modulnr = value;
            }
        }


        protected bool _Encrypted;
        /// <summary>
        /// Gibt an ob die Bindaten verschlüsselt sind
        /// </summary>
        public bool EncryptedBinaryData
        {
            get { return _Encrypted; }
            set { _Encrypted = value; }
        }


        protected bool _PageAlign;
        /// <summary>
        /// Gibt an ob die Bindaten aneinandergefügt werden können
        /// </summary>
        public virtual bool PageAlign
        {
            get { return _PageAlign; }
            set { _PageAlign = value; }
        }

        /// <summary>
        /// Each flag maps to one byte in the record: ToStream writes 255 for true and 0 for false,
        /// and the stream constructor treats any nonzero byte as true.
        /// </summary>
        protected bool _CPU1;
        /// <summary>
        /// Gibt an ob die Bindaten dieses Modules für CPU1 geeignet sind
        /// </summary>
        public virtual bool CPU1
        {
            get { return _CPU1; }
            set { _CPU1 = value; }
        }


        protected bool _CPU2;
        /// <summary>
        /// Gibt an ob die Bindaten dieses Modules für CPU2 geeignet sind
        /// </summary>
        public virtual bool CPU2
        {
            get { return _CPU2; }
            set { _CPU2 = value; }
        }

        /// <summary>
        /// Supplies class ID 21 to every FE_ErrorException thrown here, which the tests assert; as
        /// an instance field initializer it runs before any constructor body, so the stream
        /// constructor can use it from its first check.
        /// </summary>
        [NonSerialized]
        private ErrorConfig _pEC = new ErrorConfig(errStream, "CallaTia", 21);
        /// <summary>
        /// Stream mit den Fehlertexxten dieser Lib
        /// </summary>
        [NonSerialized]
        static private Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(
                   "Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        /// <summary>
        /// Defaultconstructor
        /// </summary>
        public Modul()
        {
            // Starts with an empty payload; the module number and flags keep their defaults (0 and
            // false) until set.
            _BinData = new BinaryData();
        }

        /// <summary>
        /// Konstruktor, mit einfachem bytearray (ohne crc)
        /// </summary>
        /// <param name="binData">Bindaten bytearray </param>
        public Modul(byte[] binData)
        {
            // The array is accepted only if the BinaryData built from it reports CRCist equal to
            // CRCsoll; the module number and flags are not in the array and stay at their defaults
            // until set, as the object initializers in Test_Modul_Equals do.
            _BinData = new BinaryData(binData);
            if (_BinData.CRCist != _BinData.CRCsoll)
            {
                throw new Exception("Modulerstellung : Bindaten CRC falsch");
            }
        }

        /// <summary>
        /// Konstruktor, Bindaten mit im Array gesendeter Modulnummer und crc
        /// </summary>
        /// <param name="binData">Bindaten bytearray, mit Modulnr und CRC</param>
        /// <param name="crcTest">testet die CRC der Bindaten, erzeugt fehler exception im Fehlerfall</param>
        public Modul(byte[] binData, bool crcTest)
        {
            _BinData = new BinaryData(binData);

            // With crcTest false the array is taken as is, without comparing CRCist and CRCsoll.
            if (crcTest)
            {
                if (_BinData.CRCist != _BinData.CRCsoll)
                {
                    throw new NotImplementedException();
                }
            }
        }

        /// <summary>
        /// CRC der Bindaten
        /// </summary>
        public uint CRC
        {
            get
            {
                // This is the payload's own CRCist, not the record CRC that ToStream appends after
                // the payload.
                return _BinData.CRCist;
            }
        }


        #region "IO"

        /// <summary>
        /// Konstruktor, liest die Daten aus einem Stream
        /// </summary>
        /// <param name="modulstream">Stream mit den Modulbindaten</param>
        public Modul(Stream modulstream)
        {
            // The reader must later rewind to the record start for the CRC pass, so a stream
            // without seeking is rejected up front with error 1, before any byte is read.
            if (!modulstream.CanSeek)
            {
                throw new FE_ErrorException(new Error(_pEC, 1, 20));
            }

            // Remembers where this record begins, so the stream may hold other data ahead of it.
            long start = modulstream.Position;

            byte[] _ModulnrB = new byte[4];
            modulstream.Read(_ModulnrB, 0, 4);
            // Flag bytes arrive in the order page align, encrypted, CPU2, CPU1, the same order
            // ToStream writes them.
            byte _PageAlignB = (byte)modulstream.ReadByte();
            byte _EncryptedB = (byte)modulstream.ReadByte();
            byte _CPU2B = (byte)modulstream.ReadByte();
            byte _CPU1B = (byte)modulstream.ReadByte();


            byte[] _sizeB = new byte[4];
            modulstream.Read(_sizeB, 0, 4);
            Int32 _size = BitConverter.ToInt32(_sizeB, 0);
            // A negative length, or one larger than the bytes left after the 12-byte header, is
            // rejected with error 3 before the buffer is allocated, with the module number as an
            // invariant-culture string for the message; for example 30 bytes left and a length of
            // 40 fail here.
            if (_size < 0 || _size > modulstream.Length - modulstream.Position)
            {
                throw new FE_ErrorException(new Error(_pEC, 3, 20, new List<String> { BitConverter.ToUInt32(_ModulnrB, 0).ToString(System.Globalization.CultureInfo.InvariantCulture) }));
            }
            byte[] _binB = new byte[_size];
            modulstream.Read(_binB, 0, _size);

            byte[] _CRCB = new byte[4];
            // Rewinds so the record CRC covers the header and payload exactly as stored: 12 header
            // bytes plus the payload, e.g. 22 bytes for a 10-byte payload, with the stored CRC
            // read from the four bytes that follow.
            modulstream.Position = start;
            CRC32 crc32 = new CRC32();
            uint _CRCcalc = crc32.Calc(modulstream, _size + 12);
            modulstream.Read(_CRCB, 0, 4);
            UInt32 _CRC = BitConverter.ToUInt32(_CRCB, 0);
            // A matching record CRC only shows the frame is intact; a mismatch here is error 3,
            // while a payload whose own CRC is wrong is caught below as error 2.
            if (_CRCcalc == _CRC)
            {
                _Modulnr = BitConverter.ToUInt32(_ModulnrB, 0);
                _PageAlign = !(_PageAlignB == 0);
                _Encrypted = !(_EncryptedB == 0);
                _CPU2 = !(_CPU2B == 0);
                _CPU1 = !(_CPU1B == 0);
                // Builds the payload from the raw bytes and then compares its CRCist with CRCsoll;
                // a mismatch means the record was framed correctly but the payload itself is
                // inconsistent.
                _BinData = new BinaryData();
                _BinData.Add(_binB);
                if (_BinData.CRCist != _BinData.CRCsoll)
                {
                    throw new FE_ErrorException(new Error(_pEC, 2, 20, new List<String> { _Modulnr.ToString(System.Globalization.CultureInfo.InvariantCulture) }));
                }
            }
            else
            {
                throw new FE_ErrorException(new Error(_pEC, 3, 20, new List<String> { BitConverter.ToUInt32(_ModulnrB, 0).ToString(System.Globalization.CultureInfo.InvariantCulture) }));
            }
        }

        /// <summary>
        /// Test klasse für die IO funktionen
        /// </summary>
        [TestFixture]
        public class Test_Modul
        {
            /// <summary>
            /// Dieses Stream Objekt simuliert einen Stream ohne seek
            /// </summary>
            private class NoSeekStream : Stream
            {
                public override void Flush()
                {
                    throw new NotImplementedException();
                }

                public override long Seek(long offset, SeekOrigin origin)
                {
                    throw new NotImplementedException();
                }

                public override void SetLength(long value)
                {
                    throw new NotImplementedException();
                }

                public override int Read(byte[] buffer, int offset, int count)
                {
                    throw new NotImplementedException();
                }

                public override void Write(byte[] buffer, int offset, int count)
                {
                    throw new NotImplementedException();
                }

                public override bool CanRead
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Only CanSeek and Position answer; every other member throws
                /// NotImplementedException, so the test can pass only if the constructor stops at
                /// the CanSeek check, since any read would raise an exception that is not an
                /// FE_ErrorException.
                /// </summary>
                public override bool CanSeek
                {
                    get { return false; }
                }

                public override bool CanWrite
                {
                    get { throw new NotImplementedException(); }
                }

                public override long Length
                {
                    get { throw new NotImplementedException(); }
                }

                public override long Position
                {
                    get;
                    set;
                }
            }


            /// <summary>
            /// Erzeugt einen Stream aus den übergebenen Einstellungen
            /// </summary>
            /// <param name="modulNummer">Modulnummer</param>
            /// <param name="pageAlign">pageAlign</param>
            /// <param name="encrypted">encrypted</param>
            /// <param name="cpu2">cpu2</param>
            /// <param name="cpu1">cpu1</param>
            /// <param name="binaryData">binaryData</param>
            /// <param name="modulGesammtCRC">Wenn != null wird diese CRC als Gesammt CRC für diesen Stream verwendet - Generiert damit bewusst einen formalen Invaliden Stream!</param>
            /// <returns></returns>
            public static Stream GenerateStream(UInt32 modulNummer,bool pageAlign,bool encrypted,bool cpu2,bool cpu1,byte[] binaryData, uint? modulGesammtCRC = null)
            {
                // Writes the same layout as ToStream, but takes the length from the array and can
                // force the record CRC, so tests can build both valid and deliberately broken
                // records.
                MemoryStream _testContainer = new MemoryStream();

                _testContainer.Write(BitConverter.GetBytes(modulNummer), 0, 4);//Modulnummer

                _testContainer.Write((pageAlign ? (new byte[] { 255 }) : (new byte[] { 0 })), 0, 1);//page align
                _testContainer.Write((encrypted ? (new byte[] { 255 }) : (new byte[] { 0 })), 0, 1);//encrypted
                _testContainer.Write((cpu2 ? (new byte[] { 255 }) : (new byte[] { 0 })), 0, 1);//cpu2
                _testContainer.Write((cpu1 ? (new byte[] { 255 }) : (new byte[] { 0 })), 0, 1);//cpu1

                _testContainer.Write(BitConverter.GetBytes(binaryData.Length), 0, 4);//länge eines 32 bit unsigned
                _testContainer.Write(binaryData, 0, binaryData.Length);//binary data
                uint gesammtCRC;
                if (modulGesammtCRC.HasValue )
                {
                    gesammtCRC= modulGesammtCRC.Value;
                }
                else
                {
                    CRC32 crc = new CRC32();
                    // Computes the record CRC over everything written so far (12 header bytes plus
                    // the payload), then restores the position so the CRC is appended after the
                    // payload.
                    long pos = _testContainer.Position;
                    _testContainer.Position = 0;
                    gesammtCRC = crc.Calc(_testContainer, (int)pos);
                    _testContainer.Position = pos;
                }
                _testContainer.Write(BitConverter.GetBytes(gesammtCRC), 0, 4);
                // Rewinds so the Modul constructor reads the record from its first byte.
                _testContainer.Position = 0;
                return _testContainer;
            }

            [Test]
            public void Test_Modul_Constructor_fromStream()
            {
                Modul testMod;

                bool _Encrypted = false;
                bool _PageAlign =true;
                bool _CPU1 = false;
                bool _CPU2 = true;
                bool exceptionXy = false;
                try
                {
                    // A NoSeekStream must end in error 1 from method 20.
                    testMod = new Modul(new NoSeekStream());
                }
                catch (Exception ex)
                {
                    exceptionXy = true;
                    Cyvofen.Core.Errorhandling.FE_ErrorException fee = ex as Cyvofen.Core.Errorhandling.FE_ErrorException;
                    Assert.NotNull(fee, "Exception ist keine Cyvofen Exception");
                    Assert.AreEqual((uint)21, fee.error.ClassID, "Error meldet falsche Class ID");
                    Assert.AreEqual((uint)20, fee.error.MethodID, "Error meldet falsche Method ID");
                    Assert.AreEqual((uint)1, fee.error.ErrorID, "Error meldet falsche Error ID");
                }
                Assert.IsTrue(exceptionXy, "Übergabe eines nicht Seekbaren Streams hat nicht zur exception geführt");

				Cyvofen.Core.Binary.BinaryData testbindata = new Cyvofen.Core.Binary.BinaryData();
				testbindata.Add(new byte[] {(byte)0x0c,(byte)0x92,(byte)0x05,(byte)0x00,(byte)0x44,(byte)0x0A,(byte)0x18,(byte)0x2A,(byte)0x45,(byte)0xC7});//Kein CRC!

                exceptionXy = false;
				try
				{
					// The payload carries no inner CRC while the record CRC is computed correctly,
					// so the reader passes the frame check and must fail with error 2.
					testMod = new Modul (GenerateStream ((UInt32)111, _PageAlign, _Encrypted, _CPU2, _CPU1, testbindata.ToByteArray (),null));
				}
				catch (Exception ex)
				{
					exceptionXy = true;
					Cyvofen.Core.Errorhandling.FE_ErrorException fee = ex as Cyvofen.Core.Errorhandling.FE_ErrorException;
					Assert.NotNull (fee, "Exception ist keine Cyvofen Exception");
					Assert.AreEqual ((uint)21, fee.error.ClassID, "Error meldet falsche Class ID");
					Assert.AreEqual ((uint)20, fee.error.MethodID, "Error meldet falsche Method ID");
					Assert.AreEqual ((uint)2, fee.error.ErrorID, "Error meldet falsche Error ID");
				}
				Assert.IsTrue (exceptionXy, "Übergabe eines nicht Streams ohne gültige CRC in den Bindaten hat nicht zur exception geführt");

				testbindata = new Cyvofen.Core.Binary.BinaryData ();
				testbindata.Add (new byte[]{ (byte)0x0c, (byte)0x92, (byte)0x05, (byte)0x00, (byte)0x44, (byte)0x0A, (byte)0x18, (byte)0x2A, (byte)0x45, (byte)0xC7});
				testbindata.AddCRC ();

                exceptionXy = false;
				try
				{
					// Here the payload carries its CRC but the record CRC is forced to 0, so the
					// frame check must fail with error 3.
					testMod = new Modul (GenerateStream ((UInt32)111, _PageAlign, _Encrypted, _CPU2, _CPU1, testbindata.ToByteArray (), (uint)0));
				}
				catch (Exception ex)
				{
					exceptionXy = true;
					Cyvofen.Core.Errorhandling.FE_ErrorException fee = ex as Cyvofen.Core.Errorhandling.FE_ErrorException;
					Assert.NotNull (fee, "Exception ist keine Cyvofen Exception");
					Assert.AreEqual ((uint)21, fee.error.ClassID, "Error meldet falsche Class ID");
					Assert.AreEqual ((uint)20, fee.error.MethodID, "Error meldet falsche Method ID");
					Assert.AreEqual ((uint)3, fee.error.ErrorID, "Error meldet falsche Error ID");
				}
				Assert.IsTrue (exceptionXy, "Übergabe eines nicht Streams ohne gültige CRC in den Bindaten hat nicht zur exception geführt");
                
                testbindata = new Cyvofen.Core.Binary.BinaryData();
				testbindata.Add(new byte[]{(byte)0x0c,(byte)0x92,(byte)0x05,(byte)0x00,(byte)0x44,(byte)0x0A,(byte)0x18,(byte)0x2A,(byte)0x45,(byte)0xC7});
                testbindata.AddCRC();


					
				// Runs for module numbers 10, 122, 234, 346, 458 and 570, checking every field
				// read back from the stream.
				for(uint i = 10; i < 600; i += 112)//selfestellung für viele modulnr werte
					{
						testMod = new Modul(GenerateStream (i, _PageAlign, _Encrypted, _CPU2, _CPU1, testbindata.ToByteArray (),null));
						Assert.AreEqual(i, testMod.ModulNumber,"Modulnummer wird nicht so zurückgegeben wie sie im Stream festgelegt ist");
						Assert.AreEqual(_PageAlign, testMod.PageAlign,"PageAlign wird nicht so wie im Stream festgelegt zurückgegeben");
						Assert.AreEqual(_Encrypted, testMod.EncryptedBinaryData,"Encrypted wird nicht so wie im Stream festgelegt zurückgegeben");
						Assert.AreEqual(_CPU1, testMod.CPU1,"CPU1 wird nicht so wie im Stream festgelegt zurückgegeben");
						Assert.AreEqual(_CPU2, testMod.CPU2,"PageAlign wird nicht so wie im Stream festgelegt zurückgegeben");
						Assert.AreEqual(testbindata.Size, testMod.BinData.Length,"Länge der Bindaten stimmt nicht mit den Bindaten im Stream überein");

                        // Rotates the four flags each pass; from the start values (encrypted
                        // false, page align true, CPU1 false, CPU2 true) one rotation inverts all
                        // four and the next restores them, so the loop alternates between those
                        // two combinations.
                        bool temp = _CPU2;
                        _CPU2 = _CPU1;
                        _CPU1 = _PageAlign;
                        _PageAlign = _Encrypted;
                        _Encrypted = temp;
					}
            }

            [Test]
            public void Test_Modul_Equals()
            {
                // Two moduls with the same data and flags compare equal; Equals(null) is false
                // because null fails the is-Modul check.
                Modul m1 = new Modul(new byte[] {0x01, 0x04, 0x05}){CPU1 = true, CPU2 = false, ModulNumber = 101, PageAlign = false, EncryptedBinaryData = false};
                Modul m2 = new Modul(new byte[] {0x01, 0x04, 0x05}){CPU1 = true, CPU2 = false, ModulNumber = 101, PageAlign = false, EncryptedBinaryData = false};
                Assert.IsTrue(m1.Equals(m2));
                Assert.IsFalse(m1.Equals(null));

                // Each following pair differs in one field (module number, CPU1, CPU2, page align
                // or encryption), and the last pair in both data and number, and each pair must
                // compare unequal.
                m1 = new Modul(new byte[] {0x01, 0x04, 0x05}) { CPU1 = true, CPU2 = false, ModulNumber = 101, PageAlign = false, EncryptedBinaryData = false };
                m2 = new Modul(new byte[] {0x01, 0x04, 0x05}) { CPU1 = true, CPU2 = false, ModulNumber = 555, PageAlign = false, EncryptedBinaryData = false };
                Assert.IsFalse(m1.Equals(m2));

                m1 = new Modul(new byte[] {0x01, 0x04, 0x05}) { CPU1 = true, CPU2 = false, ModulNumber = 101, PageAlign = false, EncryptedBinaryData = false };
                m2 = new Modul(new byte[] {0x01, 0x04, 0x05}) { CPU1 = false, CPU2 = false, ModulNumber = 101, PageAlign = false, EncryptedBinaryData = false };
                Assert.IsFalse(m1.Equals(m2));

				m1 = new Modul(new byte[] {0x01, 0x04, 0x05}) { CPU1 = false, CPU2 = true, ModulNumber = 101, PageAlign = false, EncryptedBinaryData = false };
                m2 = new Modul(new byte[] {0x01, 0x04, 0x05}) { CPU1 = false, CPU2 = false, ModulNumber = 101, PageAlign = false, EncryptedBinaryData = false };
                Assert.IsFalse(m1.Equals(m2));

				m1 = new Modul(new byte[] {0x01, 0x04, 0x05}) { CPU1 = false, CPU2 = false, ModulNumber = 101, PageAlign = true, EncryptedBinaryData = false };
                m2 = new Modul(new byte[] {0x01, 0x04, 0x05}) { CPU1 = false, CPU2 = false, ModulNumber = 101, PageAlign = false, EncryptedBinaryData = false  };
                Assert.IsFalse(m1.Equals(m2));

                m1 = new Modul(new byte[] { 0x01, 0x04, 0x05 }) { CPU1 = true, CPU2 = false, ModulNumber = 101, PageAlign = false, EncryptedBinaryData = false };
                m2 = new Modul(new byte[] { 0x01, 0x04, 0x05 }) { CPU1 = true, CPU2 = false, ModulNumber = 101, PageAlign = false, EncryptedBinaryData = true };
                Assert.IsFalse(m1.Equals(m2));

                m1 = new Modul(new byte[] { 0x01, 0x02, 0x05 }) { CPU1 = true, CPU2 = false, ModulNumber = 101, PageAlign = false, EncryptedBinaryData = false };
                m2 = new Modul(new byte[] { 0x01, 0x04, 0x05 }) { CPU1 = true, CPU2 = false, ModulNumber = 555, PageAlign = false, EncryptedBinaryData = false };
                Assert.IsFalse(m1.Equals(m2));

				
                
            }


        }

        /// <summary>
        /// Schreibt Modul in Stream
        /// </summary>
        /// <param name="targetstream">Targetstream</param>
        public void ToStream(Stream targetstream)
        {
            //Datenstrukur
            //uint ModulNr
            //byte pagealign, encryptet, cpu2,cpu1
            //uint blocksize
            //byte[blocksize]
            //uint crcgesammt inkl. ModulNr und bloblock größe
            byte[] _ModulNrB = BitConverter.GetBytes(_Modulnr);
            // Flag bytes follow the module number in the order page align, encrypted, CPU2, CPU1,
            // matching what the stream constructor reads back.
            byte[] _Cfg = new byte[4];
            if (_PageAlign) { _Cfg[0] = (byte)255; } else { _Cfg[0] = (byte)0; }
            if (_Encrypted) { _Cfg[1] = (byte)255; } else { _Cfg[1] = (byte)0; }
            if (_CPU2) { _Cfg[2] = (byte)255; } else { _Cfg[2] = (byte)0; }
            if (_CPU1) { _Cfg[3] = (byte)255; } else { _Cfg[3] = (byte)0; }

            // The length field is BinData.Size as four bytes, and the same Size is the count
            // written from the array at the payload step.
            byte[] _Size = BitConverter.GetBytes(_BinData.Size);
            byte[] _BinaryDatB = _BinData.ToByteArray();

            // The CRC32 instance is fed the module number, flags, length and payload in write
            // order, and the last call's result becomes the record CRC; for the reader to accept
            // the record it must equal the single pass the stream constructor makes over the same
            // size + 12 bytes.
            CRC32 _CRCC = new CRC32();
            _CRCC.Calc(_ModulNrB);
            _CRCC.Calc(_Cfg);
            _CRCC.Calc(_Size);
            uint _CRC = _CRCC.Calc(_BinaryDatB);
            byte[] _CRCB = BitConverter.GetBytes(_CRC);
             
            // All parts and the CRC are computed before anything is written, and the stream
            // position is not reset afterwards, so several records can be written back to back.
            targetstream.Write(_ModulNrB, 0, 4);
            targetstream.Write(_Cfg, 0, 4);
            targetstream.Write(_Size, 0, 4);
            targetstream.Write(_BinaryDatB, 0, _BinData.Size);
            targetstream.Write(_CRCB, 0, 4);
        }

        #endregion //IO



        /// <summary>
        /// Überschriebene Equalsmethode, prüft den Inhalt der Bindaten und der Flags auf Gleichheit, nicht auf reference gleichheit.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(Object obj)
        {
            // Any object that is not a Modul, null included, is unequal; a derived type passes
            // this check and is compared by the same fields.
            if (!(obj is Modul))
            {
                return false;
            }
            Modul m = obj as Modul;

            if (this.ModulNumber != m.ModulNumber)
            {return false;}

            if (this.CPU1 != m.CPU1)
            { return false; }

            if (this.CPU2 != m.CPU2)
            { return false; }

            if (this.PageAlign != m.PageAlign)
            { return false; }

            if (this.EncryptedBinaryData != m.EncryptedBinaryData)
            { return false; }

            // The payload is compared byte by byte last, after the cheaper number and flag checks.
            if (!System.Linq.Enumerable.SequenceEqual<byte>(this.BinData, m.BinData)) //Prüfung auf gleichen Bindateninhalt
            { return false; }

            return true;
        }


        /// <summary>
        /// Überschriebene Gethashcodemethode, bildet den Hash aus Modulnummer und Flags passend zu Equals.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The hash uses only the number and flags, a subset of what Equals compares, so equal
            // moduls always hash alike and moduls that differ only in payload share a hash;
            // unchecked lets the multiplications wrap and lets a module number above int.MaxValue
            // become negative. Example: number 101 with only CPU1 set gives 101*31+1 = 3132, then
            // 97092, 3009852 and 93305412.
            unchecked
            {
                int hash = (int)this.ModulNumber;
                hash = hash * 31 + (this.CPU1 ? 1 : 0);
                hash = hash * 31 + (this.CPU2 ? 1 : 0);
                hash = hash * 31 + (this.PageAlign ? 1 : 0);
                hash = hash * 31 + (this.EncryptedBinaryData ? 1 : 0);
                return hash;
            }
        }


    }
}
