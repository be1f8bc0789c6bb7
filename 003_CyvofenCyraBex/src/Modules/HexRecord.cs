/*
 * Holds one parsed record of an Intel HEX style file and checks its checksum; HexRecordProcessor
 * reads RECTYP, LOADOFFSET and DATA from it and calls isChecksumOk before it uses address or data
 * records.
 */
using System;
using System.Collections.Generic;


namespace Cyvofen.CyraBex.Modules
{
    class HexRecord
    {
        private Byte pRECLEN;
        private UInt16 pLOADOFFSET;
        private Byte pRECTYP;
        /// <summary>
        /// DATA starts as an empty list, so a record without payload adds only its header fields
        /// and CHECKSUM to the checksum sum.
        /// </summary>
        private IList<Byte> pDATA = new List<Byte>();
        private Byte pCHECKSUM;

        public Byte RECLEN
        {
            get { return pRECLEN; }
            set { pRECLEN = value; }
        }
        public UInt16 LOADOFFSET
        {
            get
            {
                return pLOADOFFSET;
            }
            set
            {
                pLOADOFFSET = value;
            }
        }
        public Byte RECTYP
        {
            get
            {
                return pRECTYP;
            }
            set
            {
                pRECTYP = value;
            }
        }
        public IList<Byte> DATA
        {
            get
            {
                return pDATA;
            }
            set
            {
                pDATA=value;
            }
        }
        public Byte CHECKSUM
        {
            get
            {
                return pCHECKSUM;
            }
            set
            {
                pCHECKSUM = value;
            }
        }

        /// <summary>
        /// Adds RECLEN, both bytes of LOADOFFSET, RECTYP, every DATA byte and CHECKSUM in byte
        /// arithmetic that wraps at 256; the record is valid when the total is 0. Example: RECLEN
        /// 0x02, offset 0x0000, type 0x04 and data 0x08 0x00 sum to 0x0E, so CHECKSUM 0xF2 brings
        /// it to 0x100, which wraps to 0.
        /// </summary>
        public Boolean isChecksumOk()
        {
            Byte lcChecksum = 0;
            lcChecksum += pRECLEN;
            lcChecksum = (Byte) (lcChecksum & 0xFF);
            lcChecksum += (Byte)(LOADOFFSET >> 8);
            lcChecksum = (Byte)(lcChecksum & 0xFF);
            lcChecksum += (Byte)LOADOFFSET;
            lcChecksum = (Byte)(lcChecksum & 0xFF);
            lcChecksum += pRECTYP;
            lcChecksum = (Byte)(lcChecksum & 0xFF);

            for (int i = 0; i < pDATA.Count; i++)
            {
                lcChecksum += pDATA[i];
                lcChecksum = (Byte)(lcChecksum & 0xFF);
            }
            lcChecksum += pCHECKSUM;
            lcChecksum = (Byte)(lcChecksum & 0xFF);

            if (lcChecksum == 0)
            {
                return true;//checksum ok
            }
            else
            {
                return false;//checksum error
            }
        }

        /// <summary>
        /// Erzeugt einen HashCode für diese Klasse
        /// </summary>
        /// <returns>gibt den HashCode der Klasse zurück</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

    }
}
