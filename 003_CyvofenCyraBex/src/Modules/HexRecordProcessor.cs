/*
 * Builds a flat byte image of flash memory from HEX records fed one at a time to addRecord.
 * Address records set a base address and an address mode that stay in the processor and apply to
 * every later data record, so records must be added in file order. Each data byte is stored at its
 * address relative to FlashStart, with gaps filled by 0xFF. A record that fails its checksum or
 * falls outside the flash range throws RecordProcessorException.
 */
using System;
using System.Collections.Generic;

namespace Cyvofen.CyraBex.Modules
{
    class HexRecordProcessor
    {
        /// <summary>
        /// Image indexed by address minus FlashStart; addRecord only ever grows it or overwrites
        /// entries, it never shrinks it.
        /// </summary>
        private IList<byte> binData;

        private UInt32 pFlashStart;
        private UInt32 pFlashEnd;
        /// <summary>
        /// Base offset relative to FlashStart, set by type 2 and type 4 records; it starts at 0, so
        /// data before any address record lands at its plain load offset.
        /// </summary>
        private UInt32 pBaseAdress = 0;
        /// <summary>
        /// 1 means linear addressing (set by type 4, and the start value), 2 means segment
        /// addressing (set by type 2); only the data record address calculation reads it.
        /// </summary>
        private UInt32 pAdressType = 1;

        public HexRecordProcessor(UInt32 FlashStart, UInt32 FlashEnd, UInt32 BinBase)
        {
            pFlashStart = FlashStart;
            pFlashEnd = FlashEnd;
            binData = new List<byte>();
        }

        /// <summary>
        /// Fills the caller's list instead of a new one, so bytes already in it stay and are
        /// replaced only where records supply data.
        /// </summary>
        public HexRecordProcessor(UInt32 FlashStart, UInt32 FlashEnd, UInt32 BinBase, IList<byte> list)
        {

            pFlashStart = FlashStart;
            pFlashEnd = FlashEnd;
            binData = list;
        }

        public UInt32 FlashStart
        {
            get
            {
                return pFlashStart;
            }
            set
            {
                pFlashStart = value;
            }
        }
        public UInt32 FlashEnd
        {
            get
            {
                return pFlashEnd;
            }
            set
            {
                pFlashEnd = value;
            }
        }

        /// <summary>
        /// Fügt einen Record ein und returned false wenn der EOF erreicht wurde.
        /// </summary>
        /// <param name="rd">neuer zu verarbeitender record</param>
        /// <returns>Wenn der letzte Record war, wird false zurückgegeben, sonst true.</returns>
        public bool addRecord(HexRecord rd)
        {
            bool EndRecord = true;

            switch (rd.RECTYP)
            {
                case HexRecordType.DataRecord:

                    if (rd.isChecksumOk())
                    {
                        UInt32 temp = pBaseAdress;
                        for (UInt32 u = 0; u < rd.DATA.Count; u++)
                        {
                            if (pAdressType == 1)
                            {
                                // Linear mode example: with FlashStart 0x08000000, a type 4 record
                                // 0x08 0x00 sets the base to 0, so a data byte at offset 0x0010
                                // goes to index 0x10.
                                temp = pBaseAdress + rd.LOADOFFSET + u;
                            }
                            else
                            {
                                // Segment mode: offset plus position wraps to 16 bits before the
                                // base is added, so offset 0xFFFF with u = 1 gives 0 and the byte
                                // lands at the base itself.
                                temp = ((UInt32)rd.LOADOFFSET + u) & 0xFFFF;
                                temp = pBaseAdress + temp;
                            }

                            // The index must be strictly below FlashEnd minus FlashStart, so a
                            // byte at exactly that index throws.
                            if (temp < (pFlashEnd - pFlashStart))
                            {
                                // einfügen im binData; gaps up to the address are padded with 0xFF (erased flash)
                                while (binData.Count <= (int)temp)
                                {
                                    binData.Add(0xFF);
                                }
                                binData[(int)temp] = rd.DATA[(int)u];
                            }
                            else
                            {
                                throw new RecordProcessorException("RecType0>data adress not in flash range (" 
                                    + string.Format("0x{0:X8} )", temp));
                            }

                        }
                    }
                    else
                    {
                        throw new RecordProcessorException("RecType0>wrong checksum");
                    }
                    break;
                case HexRecordType.EndOfFileRecord:
                    // Only this record type makes addRecord return false.
                    EndRecord = false;
                    break;
                case HexRecordType.ExtendetSegmentAddressRecord:
                    if (rd.isChecksumOk())
                    {
                        if (rd.DATA.Count == 2)
                        {
                            // Builds (DATA[0] << 8 | DATA[1]) << 4, which multiplies the segment
                            // by 16. Example: 0x08 0x00 gives 0x00008000.
                            UInt32 temp = 0;
                            temp = rd.DATA[0];
                            temp = temp << 8;
                            temp |= (UInt32)rd.DATA[1];
                            temp = temp << 4;

                            // Unlike the data check, the base may equal FlashEnd; it is stored
                            // relative to FlashStart.
                            if ((temp >= pFlashStart) && (temp <= pFlashEnd))
                            {
                                pBaseAdress = temp - pFlashStart;
                                pAdressType = 2;
                            }
                            else
                            {
                                throw new RecordProcessorException("RecType2>base adress not in flash range (" 
                                    + string.Format("0x{0:X8} )", temp));
                            }
                        }
                        else
                        {
                            throw new RecordProcessorException("RecType2>wrong data count");
                        }

                    }
                    else
                    {
                        throw new RecordProcessorException("RecType2>wrong checksum");
                    }
                    break;
                // Start address records (types 3 and 5) are accepted without any checksum check
                // and change no state.
                case HexRecordType.StartSegmentAdressRecord:
                    break;
                case HexRecordType.ExtendetLinearAdressRecord:
                    if (rd.isChecksumOk())
                    {
                        if (rd.DATA.Count == 2)
                        {
                            UInt32 temp = 0;
                            temp = rd.DATA[0];
                            temp = temp << 8;
                            temp |= (UInt32)rd.DATA[1];
                            // The two data bytes become the upper 16 bits of the address, for
                            // example 0x08 0x00 gives 0x08000000.
                            temp = temp << 16;

                            if ((temp >= pFlashStart) && (temp <= pFlashEnd))
                            {
                                pBaseAdress = temp - pFlashStart;
                                pAdressType = 1;
                            }
                            else
                            {
                                throw new RecordProcessorException("RecType4>base adress not in flash range (" 
                                    + string.Format("0x{0:X8} )", temp));
                            }
                        }
                        else
                        {
                            throw new RecordProcessorException("RecType4>wrong data count");
                        }
                    }
                    else
                    {
                        throw new RecordProcessorException("RecType4>wrong checksum");
                    }
                    break;
                case HexRecordType.StartLinearAddressRecord:
                    break;
                default:
                    // Any record type above 5 ends processing with an exception.
                    throw new RecordProcessorException(" Unknown Record Type ");

            }
            return EndRecord;
        }

    }

}
