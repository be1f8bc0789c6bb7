using System;
using System.Collections.Generic;
using System.IO;


namespace Cyvofen.CyraBex.Modules
{
    /// <summary>
    /// CRC32 für die CyvofenFMSC Lib
    /// </summary>
    public class CRC32
    {

        #region private variables
        /// <summary>
        /// _Table is never filled or read. The CRC is computed bit by bit in _CalcWord.
        /// </summary>
        private long[] _Table = new long[256];
        private uint _Polynom = 0x4C11DB7;//32 Bit Polynom

        #endregion

        #region /*** Variablen Metoden ***/

          #region Polynom
          /// <summary>
          /// Das zu verwendende Polynom (Default 0x4C11DB7)
          /// </summary>
          public uint Polynom
            {
                get { return _Polynom; }
                set { _Polynom = value; }
            }
            #endregion

        #endregion

        #region private vars
        /// <summary>
        /// Shift register, one uint per bit holding 0 or 1. It keeps its state between Calc calls,
        /// so consecutive calls continue one CRC until Reset is called.
        /// </summary>
        private uint[] _CrcTab = new uint[32];
        #endregion

        #region CTOR
        /// <summary>
        /// Standard Konstruktor für die CRC32. 
        /// </summary>
        public CRC32()
        {
            // Reset loads all 32 bits with 1, which is the 0xFFFFFFFF start value.
            this.Reset();
        }
        #endregion

        #region /*** Methode ***/

          #region Reset
          /// <summary>
          /// Setzt die Berechnung des CRC32 zurück
          /// </summary>
          public void Reset()
        {
            for (int i = 0; i < 32; i++)
            {
                _CrcTab[i] = 1;
            }
        }
        #endregion

        #region Calc - via Byteliste
        /// <summary>
        /// Errechnet den CRC Wert der angegebenen Bytes
        /// </summary>
        /// <param name="Buffer">Puffer in dem die zu berechnenden Bytes liegen</param>
        /// <returns>CRC Wert der angegebenen Bytes</returns>
        public UInt32 Calc(byte[] Buffer)
        {

            // Buffer must not be null. Only a result returned after a new instance or Reset starts
            // a fresh CRC.
            return this.Calc(Buffer, Buffer.Length);
        }
        #endregion

        #region Calc - via Byteliste und Anzahl
        /// <summary>
        /// Errechnet den CRC Wert der angegebenen Bytes
        /// </summary>
        /// <param name="Buffer">Puffer in dem die zu berechnenden Bytes liegen</param>
        /// <param name="Laenge">Anzahl der zu berechnenden Bytes</param>
        /// <returns>CRC Wert der angegebenen Bytes</returns>
        public UInt32 Calc(byte[] Buffer, int Laenge)
        {
            // When Laenge is 0 or less, no word is processed and the method returns 0, not the
            // register state.
            uint daten = 0;
            uint toOr = 0;
            uint Fcs = 0;

            int count = 0;

            #region for all bytes
            // Bytes are packed four at a time into a word, the first byte ending up in the lowest
            // byte. If the length is not a multiple of 4, the last word is padded with 0 bytes.
            // Example: 01 02 03 04 gives 0x04030201.
            while (count < Laenge)
            {

                daten = 0;

                for (int i = 0; i < 4; i++)
                {
                    toOr = 0;
                    if (count < Laenge)
                    {
                        // When Laenge exceeds Buffer.Length, this index throws
                        // IndexOutOfRangeException.
                        toOr = Buffer[count];
                    }
                    toOr = (uint)(toOr << 24);
                    daten >>= 8;//### Bit the one before
                    daten |= toOr;//### fill... swap Bits!!!
                    count++;
                }


                // Only the register value after the last word is returned.
                Fcs = _CalcWord(daten);
            }
            #endregion

            return Fcs;
        }
        #endregion

        #region Calc - via Listenbasierter Eingangswerteinformation
        /// <summary>
        /// Errechnet den CRC Wert der angegebenen Bytes
        /// </summary>
        /// <param name="Buffer">Puffer in dem die zu berechnenden Bytes liegen</param>
        /// <param name="Laenge">Anzahl der zu berechnenden Bytes</param>
        /// <returns>CRC Wert der angegebenen Bytes</returns>
        public UInt32 Calc(List<byte> Buffer, int Laenge)
        {
            // Same packing and padding as the array overload, so both give the same CRC for the
            // same bytes.
            uint daten = 0;
            uint toOr = 0;
            uint Fcs = 0;

            int count = 0;

            #region for all bytes
            while (count < Laenge)
            {

                daten = 0;

                for (int i = 0; i < 4; i++)
                {
                    toOr = 0;
                    if (count < Laenge)
                    {
                        toOr = Buffer[count];
                    }
                    toOr = (uint)(toOr << 24);
                    daten >>= 8;//### Bit the one before
                    daten |= toOr;//### fill... swap Bits!!!
                    count++;
                }


                Fcs = _CalcWord(daten);
            }
            #endregion

            return Fcs;
        }
        #endregion

        #region Calc - Streambasierter Eingangswerteinformation
        /// <summary>
        /// Errechnet den CRC Wert der angegebenen Bytes
        /// </summary>
        /// <param name="fs">Stream in dem die zu berechnenden Bytes liegen</param>
        /// <param name="laenge">Anzahl der zu berechnenden Bytes</param>
        /// <returns>CRC Wert der angegebenen Bytes</returns>
        public UInt32 Calc(Stream fs, int laenge)
        {
            // Reads exactly laenge bytes from the current stream position onward. A shorter stream
            // makes ReadByte throw EndOfStreamException.
            int count = 0;
            uint daten = 0;
            uint toOr = 0;
            uint Fcs = 0;

            // The BinaryReader is not disposed, which leaves fs open for the caller.
            BinaryReader br = new BinaryReader(fs);

            #region for all bytes
            while (count < laenge)
            {

                daten = 0;

                for (int i = 0; i < 4; i++)
                {
                    toOr = 0;
                    if (count < laenge)
                    {
                        toOr = br.ReadByte();
                    }
                    toOr = (uint)(toOr << 24);
                    daten >>= 8;//### Bit the one before
                    daten |= toOr;//### fill... swap Bits!!!
                    count++;
                }


                Fcs = _CalcWord(daten);
            }
            #endregion

            return Fcs;
        }
        #endregion

        #endregion

        #region private funktionen
        #region _CalcWord
        /// <summary>
        /// Shifts the 32 bits of daten into the register, most significant bit first. The
        /// polynomial taps act on bits 1 to 31 only, and bit 0 is fed by daten XOR the old bit 31.
        /// </summary>
        private uint _CalcWord(uint daten)
        {
            uint a;
            for (int i = 0; i < 32; i++)
            {

                // Takes a snapshot of the register before the shift, because the loop below
                // overwrites _CrcTab while it still needs the old bits.
                a = ((_CrcTab[31] << 31)
                    + (_CrcTab[30] << 30)
                    + (_CrcTab[29] << 29)
                    + (_CrcTab[28] << 28)
                    + (_CrcTab[27] << 27)
                    + (_CrcTab[26] << 26)
                    + (_CrcTab[25] << 25)
                    + (_CrcTab[24] << 24)
                    + (_CrcTab[23] << 23)
                    + (_CrcTab[22] << 22)
                    + (_CrcTab[21] << 21)
                    + (_CrcTab[20] << 20)
                    + (_CrcTab[19] << 19)
                    + (_CrcTab[18] << 18)
                    + (_CrcTab[17] << 17)
                    + (_CrcTab[16] << 16)
                    + (_CrcTab[15] << 15)
                    + (_CrcTab[14] << 14)
                    + (_CrcTab[13] << 13)
                    + (_CrcTab[12] << 12)
                    + (_CrcTab[11] << 11)
                    + (_CrcTab[10] << 10)
                    + (_CrcTab[9] << 9)
                    + (_CrcTab[8] << 8)
                    + (_CrcTab[7] << 7)
                    + (_CrcTab[6] << 6)
                    + (_CrcTab[5] << 5)
                    + (_CrcTab[4] << 4)
                    + (_CrcTab[3] << 3)
                    + (_CrcTab[2] << 2)
                    + (_CrcTab[1] << 1)
                    + (_CrcTab[0]));

                _CrcTab[0] = ((daten >> (31 - i)) & 0x01) ^ _CrcTab[31];
                for (int j = 1; j < 32; j++)
                {
                    // & binds tighter than ^, so this line is (feedback AND polynomial bit j) XOR
                    // old bit j - 1.
                    _CrcTab[j] = _CrcTab[0] & ((_Polynom >> j) & 1) ^ ((a >> (j - 1)) & 1);
                }
            }

            // Returns the raw register with no final XOR or reflection.
            return ((_CrcTab[31] << 31)
                    + (_CrcTab[30] << 30)
                    + (_CrcTab[29] << 29)
                    + (_CrcTab[28] << 28)
                    + (_CrcTab[27] << 27)
                    + (_CrcTab[26] << 26)
                    + (_CrcTab[25] << 25)
                    + (_CrcTab[24] << 24)
                    + (_CrcTab[23] << 23)
                    + (_CrcTab[22] << 22)
                    + (_CrcTab[21] << 21)
                    + (_CrcTab[20] << 20)
                    + (_CrcTab[19] << 19)
                    + (_CrcTab[18] << 18)
                    + (_CrcTab[17] << 17)
                    + (_CrcTab[16] << 16)
                    + (_CrcTab[15] << 15)
                    + (_CrcTab[14] << 14)
                    + (_CrcTab[13] << 13)
                    + (_CrcTab[12] << 12)
                    + (_CrcTab[11] << 11)
                    + (_CrcTab[10] << 10)
                    + (_CrcTab[9] << 9)
                    + (_CrcTab[8] << 8)
                    + (_CrcTab[7] << 7)
                    + (_CrcTab[6] << 6)
                    + (_CrcTab[5] << 5)
                    + (_CrcTab[4] << 4)
                    + (_CrcTab[3] << 3)
                    + (_CrcTab[2] << 2)
                    + (_CrcTab[1] << 1)
                    + (_CrcTab[0]));
        }
        #endregion

        #endregion
    }
}
