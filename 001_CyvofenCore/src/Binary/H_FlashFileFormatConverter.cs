using System;
using System.IO;
using System.Collections.Generic;

using System.Runtime.Serialization;


namespace Cyvofen.Core.Binary
{
    /// <summary>
    /// Verarbeitung der HEX Records (HEX Files)
    /// </summary>
    internal class HexRecordProcessor
    {
        private const uint AdressTypeLinear = 1;
        private const uint AdressTypeSegment = 2;

        private IList<byte> binData;
        private uint pFlashStart;
        private uint pFlashEnd;
        private uint pBaseAdress;
        private uint pAdressType = AdressTypeLinear;

        /// <summary>
        /// initialisierungs des HexRecordProcessors
        /// </summary>
        /// <param name="FlashStart">Startadresse im Zielflash</param>
        /// <param name="FlashEnd">Endadresse im Zielflash</param>
        /// <param name="BinBase"> Startaddresse in bin Datei, blindwert eigentlich 0</param>
        public HexRecordProcessor(uint FlashStart, uint FlashEnd, uint BinBase)
        {
            // BinBase is accepted but never stored. The base address starts at 0 and the address
            // mode starts as linear until an extended address record changes them.
            pFlashStart = FlashStart;
            pFlashEnd = FlashEnd;

            binData = new List<byte>();
        }

        /// <summary>
        /// initialisierungs des HexRecordProcessors
        /// </summary>
        /// <param name="FlashStart">Startadresse im Zielflash</param>
        /// <param name="FlashEnd">Endadresse im Zielflash</param>
        /// <param name="BinBase"> Startaddresse in bin Datei, blindwert eigentlich 0</param>
        /// <param name="list">Zielbuffer (hier landet das verarbeitete Bin-File</param>
        public HexRecordProcessor(uint FlashStart, uint FlashEnd, uint BinBase, IList<byte> list)
        {
            pFlashStart = FlashStart;
            pFlashEnd = FlashEnd;

            // The caller's list is used directly as the output buffer, so every inserted byte
            // lands in that list and is visible to the caller.
            binData = list;
        }

        /// <summary>
        /// Startadresse im Zielflash
        /// </summary>
        public uint FlashStart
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

        /// <summary>
        /// Addresse im Zielflash
        /// </summary>
        public uint FlashEnd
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
        /// Inserts new HEX_Record in Bin_File
        /// </summary>
        /// <param name="rd"> HEX_Record</param>
        /// <returns>Indicate Continue or End of Operation</returns>
        public bool addRecord(HexRecord rd)
        {
            Boolean contin = true;

            switch (rd.RECTYP)
            {
                case HexRecordType.DataRecord:
                    if (rd.isChecksumOk())
                    {
                        UInt32 binAdress = pBaseAdress;

                        for (UInt32 idx = 0; idx < rd.DATA.Count; idx++)
                        {

                            if(pAdressType == AdressTypeLinear)
                            {
                                // In linear mode the full 16-bit load offset plus the data index
                                // is added to the base. A record near the top of a 64 KiB page can
                                // therefore run into the next page instead of wrapping.
                                binAdress =  pBaseAdress + rd.LOADOFFSET + idx;
                            }
                            else
                            {
                                // In segment mode the address is taken modulo 64 KiB before adding
                                // the base, so data that runs past 0xFFFF wraps back to the start
                                // of the same page.
                                binAdress = rd.LOADOFFSET + idx;

                                //mask 0xffff
                                binAdress = binAdress & 0xffff;

                                binAdress = pBaseAdress + binAdress;
                            }

                            // binAdress is relative to FlashStart, so the allowed range is 0 up to
                            // FlashEnd - FlashStart, with the end excluded. For example, with
                            // FlashStart 0x08000000 and FlashEnd 0x08010000, only addresses 0x0000
                            // to 0xFFFF are accepted.
                            if (binAdress < (pFlashEnd - pFlashStart))
                            {
                                // Gaps up to the address are padded with 0xFF (erased flash) and
                                // bytes already present are overwritten, so records may arrive in
                                // any address order and the image comes out as laid out in the file.
                                while (binData.Count <= (int)(binAdress)) // UInt32 to int cast
                                {
                                    binData.Add(0xFF);
                                }
                                binData[(int)(binAdress)] = rd.DATA[(int)idx];
                            }
                            else
                            {
                                throw new RecordProcessorException("RecType0>data adress not in flash range ("+String.Format("0x{0:X8} )",binAdress));
                            }
                        }
                    }
                    else
                    {
                        
                        // Fehlermeldung Checksumme falsch
                        throw new RecordProcessorException("RecType0>wrong checksum");
                    }

                    break;

                case HexRecordType.EndOfFileRecord:
                	contin = false;
                	break;

                case HexRecordType.ExtendetSegmentAddressRecord:
                    if (rd.isChecksumOk())
                    {
                        if (rd.DATA.Count == 2)
                        {
                            UInt32 baseadress = 0;

                            // The two data bytes form a big-endian 16-bit segment value that is
                            // multiplied by 16. For example, data 0x08 0x01
                            // gives 0x00008010.
                            baseadress = rd.DATA[0];
                            baseadress = baseadress << 8;
                            baseadress = baseadress | rd.DATA[1];
                            baseadress = baseadress << 4;

                            // The base must lie inside the flash window, end included, before it
                            // is stored. It is kept as an offset from FlashStart so the
                            // data-record check can compare against the window size.
                            if (baseadress >= pFlashStart && baseadress <= pFlashEnd)
                            {
                                pBaseAdress = baseadress - pFlashStart;
                                pAdressType = AdressTypeSegment;
                            }
                            else
                            {
                                throw new RecordProcessorException("RecType2>base adress not in flash range ("+String.Format("0x{0:X8} )",baseadress));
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

                case HexRecordType.ExtendetLinearAdressRecord:
                    if (rd.isChecksumOk())
                    {
                        if (rd.DATA.Count == 2)
                        {
                            UInt32 baseadress = 0;
                                                      
                            // This builds the address from a big-endian 16-bit value like the
                            // type 2 record, but shifted into the upper half. The address mode
                            // also differs afterwards.
                            baseadress = rd.DATA[0];
                            baseadress = baseadress << 8;
                            baseadress = baseadress | rd.DATA[1];
                            baseadress = baseadress << 16;

                            if (baseadress >= pFlashStart && baseadress <= pFlashEnd)
                            {
                                pBaseAdress = baseadress - pFlashStart;

                                pAdressType = AdressTypeLinear;
                            }
                            else
                            {
                                throw new RecordProcessorException("RecType4>base adress not in flash range ("+String.Format("0x{0:X8} )",baseadress));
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

                // Start address records only name an entry point and carry no image data, so they
                // are accepted without any checksum check.
                case HexRecordType.StartSegmentAdressRecord:
                case HexRecordType.StartLinearAddressRecord:
                    break;

                default:
                    throw new RecordProcessorException ( " Unknown Record Type " );
            } // switch

            return contin;
        }

    } // class

    /// <summary>
    /// c# reperase der gegen Struct für C HexRecord
    /// </summary>
    internal class HexRecord
    {
        private byte pRECLEN;
        private UInt16 pLOADOFFSET;
        private byte pRECTYP;
        private byte pCHECKSUM;
        private IList<byte> pDATA = new List<byte>();

        public HexRecord()
        {

        }

        /// <summary>
        /// Gesamtlänge des Hex-Records
        /// </summary>
        public byte RECLEN
        {
            get
            {
                return pRECLEN;
            }
            set
            {
                pRECLEN = value;
            }

        }

        /// <summary>
        /// Sprungadresse
        /// </summary>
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

        /// <summary>
        /// Record Typ 
        /// </summary>
        public byte RECTYP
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


        /// <summary>
        /// Datenfeld
        /// </summary>
        public IList<byte> DATA
        {
            get
            {
                return pDATA;
            }
            set
            {
                pDATA = value;
            }
        }

        /// <summary>
        /// Checksumme
        /// </summary>
        public byte CHECKSUM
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
        /// Checksumme des Hex-Records richtig ? 
        /// </summary>
        /// <returns>True = Checksumme ok</returns>

        public bool isChecksumOk()
        {
            byte temp = 0;

            temp = (byte)((temp + pRECLEN) & 0xff);
            // The 16-bit offset is summed as two separate bytes, high byte first, and the & 0xff
            // on the next line keeps only the low byte.
            temp = (byte)((temp + (LOADOFFSET >> 8)) & 0xff);
            temp = (byte)((temp + (LOADOFFSET)) & 0xff);
            temp = (byte)((temp + pRECTYP) & 0xff);

            for (int jdx = 0; jdx < pDATA.Count; jdx++)
            {
                temp = (byte)((temp + pDATA[jdx]) & 0xff);
            }

            temp = (byte)((temp + pCHECKSUM) & 0xff);

            if (temp == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

    }//class


    /// <summary>
    /// HEX Record Types
    /// </summary>
    internal class HexRecordType
    {
        public const byte DataRecord = 0;
        public const byte EndOfFileRecord = 1;
        public const byte ExtendetSegmentAddressRecord = 2;
        public const byte StartSegmentAdressRecord = 3;
        public const byte ExtendetLinearAdressRecord = 4;
        public const byte StartLinearAddressRecord = 5;
    }

    /// <summary>
    /// Scheduled Exception for RecordProcessor
    /// </summary>
    internal class RecordProcessorException : ApplicationException
    {
        public RecordProcessorException()
        {
        }

        public RecordProcessorException(String message)
            : base(message)
        {

        }

        public RecordProcessorException(String message, Exception inner)
            : base(message, inner)
        {
            
        }

        protected RecordProcessorException (SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
