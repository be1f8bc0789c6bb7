using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using NUnit.Framework;
using System.Reflection;
using System.Globalization;
using Cyvofen.Core.Binary;
using Cyvofen.Core;

namespace Cyvofen.CyraBex.Modules
{
    /// <summary>
    /// Modul Objekt für Verifikation
    /// </summary>
    [Serializable]
    public class Modul : IModul
    {
        #region private Fields
        /// <summary>
        /// Bindaten
        /// </summary>
        protected BinaryData _BinData;
        /// <summary>
        /// internes Modulnummerhalten
        /// </summary>
        protected UInt32 _Modulnr;
        /// <summary>
        /// gibt an ob es sich um verschlüsselte Bindaten handelt
        /// </summary>
        protected Boolean _Encrypted;
        /// <summary>
        /// internes PageAlign Merkmal
        /// </summary>
        protected Boolean _PageAlign;
        /// <summary>
        /// internes CPU1 Marker
        /// </summary>
        protected Boolean _CPU1;
        /// <summary>
        /// internes CPU2 Marker
        /// </summary>
        protected Boolean _CPU2;
        /// <summary>
        /// ErrorConfig für das FE_ErrorException Handling
        /// </summary>
        [NonSerialized]
        private ErrorConfig _pEC = new ErrorConfig(Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSC.ErrTxt_CyvofenFMSCLib.xml"), "CyvofenFMSCLib", 21);

        #endregion

        #region constructor
        /// <summary>
        /// Constructor - leere Bindaten
        /// </summary>
        public Modul()
        {
            _BinData = new BinaryData();
        }

        /// <summary>
        /// constructor - aus einem Bindaten-Array erstellen
        /// </summary>
        /// <param name="binData">Bindaten</param>
        /// <exception cref="Exception">bei falscher CRC im Binaten wird <see cref="Exception"/> geworfen</exception>
        public Modul(byte[] binData)
        {
            // The byte array constructors take the flags and the module number from their
            // defaults. Only the data's own CRC is checked.
            _BinData = new BinaryData(binData);

            if (_BinData.CRCist != _BinData.CRCsoll)
            {
                throw (new Exception("Modulerstellung : Bindaten CRC falsch"));
            }
        }

        /// <summary>
        /// constructor - aus einem Bindaten-Array erstellen
        /// </summary>
        /// <param name="binData">Bindaten</param>
        /// <param name="crcTest">bei true wird wenn binData-CRC falsch <see cref="Exception"/> geworfen</param>
        /// <exception cref="Exception">bei true und und falscher CRC im Binaten wird <see cref="Exception"/> geworfen</exception>
        public Modul(byte[] binData , System.Boolean crcTest)
        {
            _BinData = new BinaryData(binData);

            if (crcTest && (_BinData.CRCist != _BinData.CRCsoll))
            {
                throw (new Exception("Modulerstellung : Bindaten CRC falsch"));
            }
        }

        /// <summary>
        /// constructor - aus einem Stream-Objekt erstellen
        /// </summary>
        /// <param name="modulstream">Stream aus dem das Modul erstellt werden soll</param>
        public Modul(Stream modulstream)
        {
            // These defaults stay in place if the stream check fails. The error messages then
            // report module number 0.
            _Modulnr = 0;//ins Modul scheiben
            _PageAlign = false;
            _CPU1 = false;
            _CPU2 = false;
            _Encrypted = false;

            //Prüfen ob Stream unterstützt - wenn nicht error schreiben
            if (!modulstream.CanSeek)
            {
                throw new FE_ErrorException(new Error(_pEC, 1, 20));
            }

            //Ausgangsposition speichern
            long satrtstreampos = modulstream.Position;

            //Modulnummer lesen
            byte[] modulnrChars = new byte[4];
            // The return values of Read are not checked, so a short stream leaves zeros in the
            // buffer.
            modulstream.Read(modulnrChars, 0, 4);

            //Pagealign lesen
            byte pagealign = (byte)modulstream.ReadByte();
            //encrypted lesen
            byte encrypted = (byte)modulstream.ReadByte();
            //cpu2 lesen
            byte cpu2 = (byte)modulstream.ReadByte();
            //cpu1 lesen
            byte cpu1 = (byte)modulstream.ReadByte();

            //Länge der Bindaten lesen
            byte[] bdl = new byte[4];
            modulstream.Read(bdl, 0, 4);
            //Bindaten lesen
            int bindatenlaenge = BitConverter.ToInt32(bdl, 0);

            //Länge muss zu den im Stream verbleibenden Daten (Bindaten + CRC) passen
            long restlaenge = modulstream.Length - modulstream.Position - 4;
            if ((bindatenlaenge < 0) || (bindatenlaenge > restlaenge))
            {
                throw new FE_ErrorException(new Error(_pEC, 3, 20, new List<string>() { _Modulnr.ToString(CultureInfo.InvariantCulture) }));
            }

            byte[] bindaten = new byte[bindatenlaenge];
            modulstream.Read(bindaten, 0, bindatenlaenge);


            //Streamposition auf den Ursprungswert setzen
            modulstream.Position = satrtstreampos;


            //CRC ausrechnen
            CRC32 CRC = new CRC32();
            // After this call the stream stands at the stored CRC, which the next Read picks up.
            UInt32 crcIst = CRC.Calc(modulstream, bindatenlaenge + 12);

            //CRC lesen
            byte[] crcsoll = new byte[4];
            modulstream.Read(crcsoll, 0, 4);
            UInt32 CRCsoll = BitConverter.ToUInt32(crcsoll, 0);

            // Fields are applied only when the whole-module CRC matches. On a mismatch error 3 is
            // thrown.
            if (crcIst == CRCsoll)//Bindaten ok werden ausgelesen
            {
                _Modulnr = BitConverter.ToUInt32(modulnrChars, 0);

                _PageAlign = (pagealign != 0x0 ? true : false);
                _Encrypted = (encrypted != 0x0 ? true : false);
                _CPU2 = (cpu2 != 0x0 ? true : false);
                _CPU1 = (cpu1 != 0x0 ? true : false);

                //IM Modul speichern
                _BinData = new BinaryData();
                _BinData.Add(bindaten);

                // Bindaten CRC auf richtigkeit Prüfen
                if (_BinData.CRCist != _BinData.CRCsoll)
                {
                    throw new FE_ErrorException(new Error(_pEC, 2, 20, new List<string>() { _Modulnr.ToString(CultureInfo.InvariantCulture) }));
                }
            }
            else
            {
                throw new FE_ErrorException(new Error(_pEC, 3, 20, new List<string>() { _Modulnr.ToString(CultureInfo.InvariantCulture) }));
            }
        }
        #endregion

        #region Eigenschaften
        #region ModulNumber
        /// <summary>
        /// Nummer des Prozessors (Modul im übetragenen Sinn - `ModulNr`)
        /// </summary>
        public virtual System.UInt32 ModulNumber
        {
            get
            {
                return this._Modulnr;
            }
            set
            {
                _Modulnr = value;
            }
        }
        #endregion

        #region BinData
        /// <summary>
        /// Bindaten des Prozessors
        /// </summary>
        public byte[] BinData
        {
            get
            {
                return _BinData.ToByteArray();
            }
        }
        #endregion

        #region CRC
        /// <summary>
        /// CRC des Modules über die Bindaten
        /// </summary>
        public UInt32 CRC
        {
            get
            {
                return _BinData.CRCist;
            }
        }
        #endregion

        #region EncryptedBinaryData
        /// <summary>
        /// gibt an ob es sich um verschlüsselte Bindaten handelt
        /// </summary>
        public bool EncryptedBinaryData
        {
            get
            {
                return _Encrypted;
            }
            set
            {
                _Encrypted = value;
            }
        }
        #endregion

        #region PageAlign
        /// <summary>
        /// gibt an ob PageAligned wird
        /// </summary>
        public virtual System.Boolean PageAlign
        {
            get
            {
                return _PageAlign;
            }
            set
            {
                _PageAlign = value;
            }
        }
        #endregion

        #region CPU1
        /// <summary>
        /// gibt an ob die Bindaten für CPU1 bestimmt sind
        /// </summary>
        public virtual System.Boolean CPU1
        {
            get
            {
                return _CPU1;
            }
            set
            {
                _CPU1 = value;
            }
        }
        #endregion

        #region CPU2
        /// <summary>
        /// gibt an ob die Bindaten für CPU2 bestimmt sind
        /// </summary>
        public virtual System.Boolean CPU2
        {
            get
            {
                return _CPU2;
            }
            set
            {
                _CPU2 = value;
            }
        }
        #endregion

        #endregion

        #region Methods

        #region ToStream
        /// <summary>
        /// erstellt einen CyvofenStream aus dem Modul
        /// </summary>
        /// <param name="targetstream">Stream in den befüllt wird</param>
        public void ToStream(Stream targetstream)
        {

            //FMSC-Stream Objekt aufbauen
            byte[] modulnr = System.BitConverter.GetBytes(_Modulnr);
            byte[] marker = new byte[4];
            if (_PageAlign == true)
            {
                marker[0] = 0xFF;
            }
            else
            {
                marker[0] = 0x00;
            }
            if (_Encrypted == true)
            {
                marker[1] = 0xFF;
            }
            else
            {
                marker[1] = 0x00;
            }
            if (_CPU2 == true)
            {
                marker[2] = 0xFF;
            }
            else
            {
                marker[2] = 0x00;
            }
            if (_CPU1 == true)
            {
                marker[3] = 0xFF;
            }
            else
            {
                marker[3] = 0x00;
            }

            byte[] lengthOfBinData = BitConverter.GetBytes(_BinData.Size);
            byte[] binData = _BinData.ToByteArray();

            // One CRC32 instance continues across the four calls because its register is never
            // reset. The last result is therefore the CRC over all four parts in order. Each part
            // is a multiple of 4 bytes except possibly the data, so the only padding falls at the
            // end.
            CRC32 fcs = new CRC32();
            fcs.Calc(modulnr);
            fcs.Calc(marker);
            fcs.Calc(lengthOfBinData);
            UInt32 num = fcs.Calc(binData);

            byte[] crcOfAll = System.BitConverter.GetBytes(num);

            targetstream.Write(modulnr, 0, modulnr.Length);
            targetstream.Write(marker, 0, marker.Length);
            targetstream.Write(lengthOfBinData, 0, lengthOfBinData.Length);
            targetstream.Write(binData, 0, _BinData.Size);
            targetstream.Write(crcOfAll, 0, crcOfAll.Length);
        }
        #endregion

        #endregion

        #region UnitTests
        /// <summary>
        /// UNIT Tests
        /// </summary>
        [TestFixture]
        public class Test_Modul
        {

            /// <summary>
            /// Testmethode die aus allen Eigenschaften einen gültigen Stream erstellt
            /// </summary>
            /// <param name="modulNummer">gewünschte Modulnummer</param>
            /// <param name="pageAlign">Pagealign</param>
            /// <param name="encrypted"> encrypted</param>
            /// <param name="cpu2">cpu2</param>
            /// <param name="cpu1">cpu1</param>
            /// <param name="binaryData">binärdaten als array</param>
            /// <param name="modulGesammtCRC">Fix Wert für das Modul CRC</param>
            /// <returns>erstellte Modul</returns>
            public static Stream GenerateStream(UInt32 modulNummer, Boolean pageAlign, Boolean encrypted, Boolean cpu2, Boolean cpu1, byte[] binaryData, UInt32? modulGesammtCRC = null)
            {
                //HexStream
                Stream TestStream = new MemoryStream();

                //Modulnummer im rohen Format reinschreiben
                TestStream.Write(System.BitConverter.GetBytes(modulNummer), 0, 4);

                //pagealign wenn !=0 dann pagealign
                TestStream.Write(pageAlign == false ? new byte[] { 0 } : new byte[] { 0xFF }, 0, 1);

                //encrypted wenn !=0 dann encrypted
                TestStream.Write(encrypted == false ? new byte[] { 0 } : new byte[] { 0xFF }, 0, 1);


                //CPU2 wenn !=0 dann CPU2
                TestStream.Write(cpu2 == false ? new byte[] { 0 } : new byte[] { 0xFF }, 0, 1);

                //CPU1 wenn !=0 dann CPU1
                TestStream.Write(cpu1 == false ? new byte[] { 0 } : new byte[] { 0xFF }, 0, 1);

                //Länge Bindaten in den HexStream schreiben
                TestStream.Write(System.BitConverter.GetBytes(binaryData.Length), 0, 4);

                //Bindaten in den HexStream schreiben
                TestStream.Write(binaryData, 0, binaryData.Length);


                // Passing a fixed CRC lets tests force a module CRC mismatch.
                UInt32 CRC;

                if (modulGesammtCRC == null)//wenn nicht mitgegeben dann die CRC errechnen
                {
                    //CRC32 Objekt erstellen
                    CRC32 myCrc = new CRC32();

                    //Länge des Datenstreams ermitteln
                    long hexstreamLength = TestStream.Position;
                    //im Datenstream wieder an den Anfang positionieren
                    TestStream.Position = 0;
                    //die Globale CRC errechnen
                    CRC = myCrc.Calc(TestStream, (int)hexstreamLength);
                    //wieder zurück in den Datenstreamwert

                    TestStream.Position = hexstreamLength;
                }
                else
                {
                    CRC = (UInt32)modulGesammtCRC;
                }

                //Errechneten CRC in den Datenkomplettstream einfügen
                TestStream.Write(System.BitConverter.GetBytes(CRC), 0, 4);


                //Streamposition auf 0 setzen
                TestStream.Position = 0;

                return TestStream;
            }

            /// <summary>
            /// Testet den Constructor aus einem Stream heraus
            /// </summary>
            [Test]
            public void Test_Modul_Constructor_fromStream()
            {
                Modul myTmpModul;

                Boolean encrypted = false;
                Boolean pageAlign = true;
                Boolean cpu2 = true;
                Boolean cpu1 = false;

                Boolean hatCyvofenException = false;

                #region Constructor - Testen bei Stream nicht Seekbar
                try
                {

                    myTmpModul = new Modul(new NoSeekStream());

                }
                catch (Exception ex)
                {
                    hatCyvofenException = true;

                    FE_ErrorException fex = ex as FE_ErrorException;

                    Assert.NotNull(fex, "Exception ist keine Cyvofen Exception");
                    Assert.AreEqual(21, fex.error.ClassID, "Error meldet falsche Class ID");
                    Assert.AreEqual(20, fex.error.MethodID, "Error meldet falsche Method ID");
                    Assert.AreEqual(1, fex.error.ErrorID, "Error meldet falsche Error ID");
                }
                Assert.IsTrue(hatCyvofenException, "Übergabe eines nicht Seekbaren Streams hat nicht zur exception geführt");
                #endregion

                #region Constructor - Testen bei Bindaten nicht korrekt
                BinaryData binDaten = new BinaryData();
                // These bytes carry no data CRC. The module CRC is right, so the stream
                // constructor must throw error 2.
                binDaten.Add(new byte[] { 0xC, 0x92, 0x5, 0, 0x44, 0xA, 0x18, 0x2A, 0x45, 0xC7 });

                hatCyvofenException = false;

                try
                {

                    myTmpModul = new Modul(GenerateStream(111, pageAlign, encrypted, cpu2, cpu1, binDaten.ToByteArray(), null));

                }
                catch (Exception ex)
                {
                    hatCyvofenException = true;

                    FE_ErrorException fex = ex as FE_ErrorException;

                    Assert.NotNull(fex, "Exception ist keine Cyvofen Exception");
                    Assert.AreEqual(21, fex.error.ClassID, "Error meldet falsche Class ID");
                    Assert.AreEqual(20, fex.error.MethodID, "Error meldet falsche Method ID");
                    Assert.AreEqual(2, fex.error.ErrorID, "Error meldet falsche Error ID");
                }
                Assert.IsTrue(hatCyvofenException, "Übergabe eines nicht Streams ohne gültige CRC in den Bindaten hat nicht zur exception geführt");
                #endregion

                #region Constructor - Testen bei Bindaten nicht korrekter CRC
                binDaten = new BinaryData();
                binDaten.Add(new byte[] { 0xC, 0x92, 0x5, 0, 0x44, 0xA, 0x18, 0x2A, 0x45, 0xC7 });//genereller Fehlerfangnocheinmal wegen Zufallsfehlerfang
                // Here the data CRC is valid, but a module CRC of 0 is forced, so error 3 is
                // expected.
                binDaten.AddCRC();

                hatCyvofenException = false;

                try
                {

                    myTmpModul = new Modul(GenerateStream(111, pageAlign, encrypted, cpu2, cpu1, binDaten.ToByteArray(), 0));

                }
                catch (Exception ex)
                {
                    hatCyvofenException = true;

                    FE_ErrorException fex = ex as FE_ErrorException;

                    Assert.NotNull(fex, "Exception ist keine Cyvofen Exception");
                    Assert.AreEqual(21, fex.error.ClassID, "Error meldet falsche Class ID");
                    Assert.AreEqual(20, fex.error.MethodID, "Error meldet falsche Method ID");
                    Assert.AreEqual(3, fex.error.ErrorID, "Error meldet falsche Error ID");
                }
                Assert.IsTrue(hatCyvofenException, "Übergabe eines nicht Streams ohne gültige CRC in den Bindaten hat nicht zur exception geführt");
                #endregion

                #region Constructor - Testen bei Korrektem bzw. fehlendem - Auslesen überprüfen
                binDaten = new BinaryData();
                binDaten.Add(new byte[] { 0xC, 0x92, 0x5, 0, 0x44, 0xA, 0x18, 0x2A, 0x45, 0xC7 });//genereller Fehlerfangnocheinmal wegen Zufallsfehlerfang
                binDaten.AddCRC();

                // Rotates the four flags on each pass, so every flag is read back both as true and
                // as false.
                for (UInt32 i = 10; i < 600; i += 112)
                {
                    myTmpModul = new Modul(GenerateStream(i, pageAlign, encrypted, cpu2, cpu1, binDaten.ToByteArray(), null));
                    Assert.AreEqual(i, myTmpModul.ModulNumber, "Modulnummer wird nicht so zurückgegeben wie sie im Stream festgelegt ist");

                    Assert.AreEqual(pageAlign, myTmpModul.PageAlign, "PageAlign wird nicht so wie im Stream festgelegt zurückgegeben");
                    Assert.AreEqual(encrypted, myTmpModul.EncryptedBinaryData, "Encrypted wird nicht so wie im Stream festgelegt zurückgegeben");
                    Assert.AreEqual(cpu1, myTmpModul.CPU1, "CPU1 wird nicht so wie im Stream festgelegt zurückgegeben");
                    Assert.AreEqual(cpu2, myTmpModul.CPU2, "PageAlign wird nicht so wie im Stream festgelegt zurückgegeben");

                    Assert.AreEqual(binDaten.Size, myTmpModul.BinData.Length, "Länge der Bindaten stimmt nicht mit den Bindaten im Stream überein");

                    Boolean tempbool = cpu2;
                    cpu2 = cpu1;
                    cpu1 = pageAlign;
                    pageAlign = encrypted;
                    encrypted = tempbool;
                }
                #endregion

            }

            /// <summary>
            /// Reports CanSeek as false so the constructor fails before it touches any other
            /// member. All other members throw.
            /// </summary>
            private class NoSeekStream : Stream
            {
                public override void Flush()
                {
                    throw new System.NotImplementedException();
                }

                public override long Seek(long offset, System.IO.SeekOrigin origin)
                {
                    throw new System.NotImplementedException();
                }

                public override void SetLength(long value)
                {
                    throw new System.NotImplementedException();
                }

                public override int Read(byte[] buffer, int offset, int count)
                {
                    throw new System.NotImplementedException();
                }

                public override void Write(byte[] buffer, int offset, int count)
                {
                    throw new System.NotImplementedException();
                }

                public override bool CanRead
                {
                    get { throw new System.NotImplementedException(); }
                }

                public override bool CanSeek
                {
                    get { return (false); }
                }

                public override bool CanWrite
                {
                    get { throw new System.NotImplementedException(); }
                }

                public override long Length
                {
                    get { throw new System.NotImplementedException(); }
                }

                public override long Position
                {
                    get;
                    set;
                }
            }


        }
        #endregion
    }
}
