using System;
using System.IO;
using System.Collections.Generic;
using Cyvofen.Core.Errorhandling;


namespace Cyvofen.Core
{
    /// <summary>
    /// Berechnung der CRC32 Summe
    ///
    //x^32 + x^26 + x^23 + x^22 + x^16 + x^12 + x^11 + x^10 + x^8 + x^7 + x^5 + x^4 + x^2 + x^1 +1
    // binär Darstellung dieses Polynoms :     1 0000 0100 1100 0001 0001 1101 1011 0111    
    // uint32 dieses Polynom (0x4c11db7)      79764919


    /// </summary>
    public class CRC32
    {
      
        /// <summary>
        /// This is the generator polynomial without its x^32 term. Bit k of the value feeds
        /// register bit k during each shift.
        /// </summary>
        uint _Polynom = 0x04c11db7;

        /// <summary>
        /// Defines, which crc polynomial to use. default is 0x04c11db7
        /// </summary>
        public uint Polynom
        {
            get
            {
                return _Polynom;
            }
            set
            {
                _Polynom = value;
            }
        }


        long[] _Table = new long [256];
        uint [] _CrcTab = new uint [32]; // CRC register 



        /// <summary>
        /// CRC32 Generieren für beliebige Byte-Arrays
        /// </summary>
        public CRC32()
        {

            Reset();
        }


        /// <summary>
        /// Reset the CRC-function.
        /// </summary>
        public void Reset()
        {
           

            // Initialisign des CRC Reg  
            for (int i=0; i < 32; i++)
            {
                // Every register bit is set to 1, so the register starts as 0xFFFFFFFF rather than
                // 0. Reset must be called between separate checksums, because the register state
                // carries over from one Calc call to the next.
                _CrcTab[i] = 0x00000001; // CRC initial
            }
        }


        /// <summary>
        /// Berechnung der COmpletten CRC32 Prüfsumme aus der Eingangsgröße.
        /// </summary>
        /// <param name="Buffer"> Quelle in Bytes</param>
        /// <returns>Berechnete CRC32</returns>
        public uint Calc(Byte[] Buffer)
        {
            uint calc;

            return calc = Calc(Buffer, Buffer.Length);


        }


        /// <summary>
        /// Berechnung der COmpletten CRC32 Prüfsumme aus der Eingangsgröße.
        /// </summary>
        /// <param name="Buffer"> Quelle in Bytes</param>
        /// <param name="Laenge">Anzahl Bytes im Buffer</param>
        /// <returns>Berechnete CRC32</returns>
        public uint Calc(Byte[] Buffer, int Laenge)
        {
            uint data = 0;
            uint calc = 0;
            uint crc = 0;

            int i = 0;
            // A Laenge of 0 skips the loop and returns 0, not the register contents. Laenge
            // greater than Buffer.Length throws IndexOutOfRangeException.
            while (i < Laenge)
            {
                data = 0;

                for(int j=0;j<4;j++)
                {
                    calc = 0;

                    if (i < Laenge)
                    {
                        calc =  Buffer[i];
                    }
                    
                    // Each new byte is placed at the top of the word and earlier bytes move down
                    // by 8 bits. After four passes, the first byte ends up in bits 0 to 7.
                    calc = calc << 24;
                    data = data >> 8;

                    data = data | calc;
                    i++;

                }//for


                //Aufruf der eigentlichen CRC-Berechnung für 1 Word
                crc = _CalcWord(data);

            }//while


            return crc;

        }

        /// <summary>
        /// Berechnung der COmpletten CRC32 Prüfsumme aus der Eingangsgröße.
        /// </summary>
        /// <param name="Buffer"> Quelle in Bytes</param>
        /// <param name="Laenge">Anzahl Bytes im Buffer</param>
        /// <returns>Berechnete CRC32</returns>
        public uint Calc(List<Byte> Buffer, int Laenge)
        {
            uint data = 0;
            uint calc = 0;
            uint crc = 0;

            int i = 0;
            while (i < Laenge)
            {
                data = 0;

                for (int j = 0; j < 4; j++)
                {
                    calc = 0;

                    if (i < Laenge)
                    {
                        calc = Buffer[i];
                    }

                    calc = calc << 24;

                    data = data >> 8;

                    data = data | calc;
                    i++;

                }//for


                //Aufruf der eigentlichen CRC-Berechnung für 1 Word
                crc = _CalcWord(data);

            }//while


            return crc;

        }

        /// <summary>
        /// Berechnung der kompletten CRC32-Prüfsumme aus der Eingangsgröße
        /// </summary>
        /// <param name="fs"> der Buffer</param>
        /// <param name="laenge">Anzahl Bytes im Buffer</param>
        /// <returns>Berechnete CRC32</returns>

        public uint Calc(Stream fs, int laenge)
        {
            int ZaehlerBuffer = 0;
            uint data = 0;
            uint calc = 0;
            uint crc = 0;

            // The reader wraps the caller's stream and reads from its current position. Reading
            // past the end of the stream throws EndOfStreamException.
            BinaryReader _file = new BinaryReader(fs);

            while (ZaehlerBuffer < laenge)
            {
                data = 0;

                for (int j = 0; j < 4; j++)
                {
                    calc = 0;

                    if (ZaehlerBuffer < laenge)
                    {
                        calc = _file.ReadByte();
                    }

                    calc = calc << 24;
                    data = data >> 8;

                    data = data | calc;
                    ZaehlerBuffer++;

                }//for


                //Aufruf der eigentlichen CRC-Berechnung für 1 Word
                crc = _CalcWord(data);
                
            }//while


            return crc;
        }


    

     
        //************************************************************************

        /// <summary>
        /// CRC-Berechnung für ein 32-Bit-Wort
        /// </summary>
        /// <param name="daten">das Datenwort</param>
        /// <returns> CRC32</returns>
        private uint _CalcWord(uint daten)
        {
            // This is a bitwise model of a hardware shift register. The data word is fed in
            // starting from its most significant bit, one bit per step over 32 steps.
            uint Ergebnis;

            for (int j = 0; j < 32; j++)
            {
                // CRC register shift 
                Ergebnis = ((_CrcTab[31] << 31) +
                   (_CrcTab[30] << 30) +
                   (_CrcTab[29] << 29) +
                   (_CrcTab[28] << 28) +
                   (_CrcTab[27] << 27) +
                   (_CrcTab[26] << 26) +
                   (_CrcTab[25] << 25) +
                   (_CrcTab[24] << 24) +
                   (_CrcTab[23] << 23) +
                   (_CrcTab[22] << 22) +
                   (_CrcTab[21] << 21) +
                   (_CrcTab[20] << 20) +
                   (_CrcTab[19] << 19) +
                   (_CrcTab[18] << 18) +
                   (_CrcTab[17] << 17) +
                   (_CrcTab[16] << 16) +
                   (_CrcTab[15] << 15) +
                   (_CrcTab[14] << 14) +
                   (_CrcTab[13] << 13) +
                   (_CrcTab[12] << 12) +
                   (_CrcTab[11] << 11) +
                   (_CrcTab[10] << 10) +
                   (_CrcTab[9] << 9) +
                   (_CrcTab[8] << 8) +
                   (_CrcTab[7] << 7) +
                   (_CrcTab[6] << 6) +
                   (_CrcTab[5] << 5) +
                   (_CrcTab[4] << 4) +
                   (_CrcTab[3] << 3) +
                   (_CrcTab[2] << 2) +
                   (_CrcTab[1] << 1) +
                   _CrcTab[0]);

                // The incoming data bit is XORed with the old top bit, and the result becomes the
                // feedback bit for this step.
                _CrcTab[0] = ((daten >> (31 - j) & 1) ^ _CrcTab[31]);

                for (int k = 1; k < 32; k++)
                {
                    // Each higher bit takes the old bit one position below it, XORed with the
                    // feedback bit wherever the polynomial has a 1.
                    _CrcTab[k] = ((_CrcTab[0] & ((_Polynom >> k) & 1)) ^ ((Ergebnis >> (k - 1)) & 1));

                }
            }

            return   
                ((_CrcTab[31] << 31) +
                  (_CrcTab[30] << 30) +
                  (_CrcTab[29] << 29) +
                  (_CrcTab[28] << 28) +
                  (_CrcTab[27] << 27) +
                  (_CrcTab[26] << 26) +
                  (_CrcTab[25] << 25) +
                  (_CrcTab[24] << 24) +
                  (_CrcTab[23] << 23) +
                  (_CrcTab[22] << 22) +
                  (_CrcTab[21] << 21) +
                  (_CrcTab[20] << 20) +
                  (_CrcTab[19] << 19) +
                  (_CrcTab[18] << 18) +
                  (_CrcTab[17] << 17) +
                  (_CrcTab[16] << 16) +
                  (_CrcTab[15] << 15) +
                  (_CrcTab[14] << 14) +
                  (_CrcTab[13] << 13) +
                  (_CrcTab[12] << 12) +
                  (_CrcTab[11] << 11) +
                  (_CrcTab[10] << 10) +
                  (_CrcTab[9] << 9) +
                  (_CrcTab[8] << 8) +
                  (_CrcTab[7] << 7) +
                  (_CrcTab[6] << 6) +
                  (_CrcTab[5] << 5) +
                  (_CrcTab[4] << 4) +
                  (_CrcTab[3] << 3) +
                  (_CrcTab[2] << 2) +
                  (_CrcTab[1] << 1) +
                  _CrcTab[0]);

        }
    }
}
