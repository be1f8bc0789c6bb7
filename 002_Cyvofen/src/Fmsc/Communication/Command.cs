/*
 * Command wraps a byte sequence and gives it value equality, so a sequence sent or received can be
 * compared with the predefined commands, and used as a hash key, by its bytes instead of by
 * reference. Equals and GetHashCode both read the bytes through Value, so two instances with the
 * same bytes in the same order compare equal and hash alike. ToString renders the bytes as
 * comma-separated decimals. Commands groups static Command instances into nested structs per
 * target (Avr, Cortex, CortexBootloader) plus a Reply set of response codes.
 */
using System;
using System.Linq;

namespace Cyvofen.Fmsc.Communication
{
    public class Command
    {
        #region Properties

        /// <summary>
        /// Backing array for Value; subclasses may set it directly or override Value, and the
        /// parameterless constructor leaves it null.
        /// </summary>
        protected byte[] _Value;
        public virtual byte[] Value { get { return _Value; } }


        #endregion

        #region Construstor

        /// <summary>
        /// With a null Value, GetHashCode returns 0, while Equals and ToString throw because they
        /// enumerate the bytes.
        /// </summary>
        public Command() { }

        public Command(byte[] value)
        {
            // The array is stored by reference, so later changes to it by the caller change this
            // command's equality and hash.
            this._Value = value;
        }
        #endregion


        #region Method
        public override bool Equals(object obj)
        {
            // Matches only another Command (subclasses included) whose sequence has the same
            // length and the same bytes in order; for example SetDisplay {1,1} and SetDisplayPc
            // {1,1,206,156} differ in length and are unequal.
            if (obj is Command &&
                ((Command)obj).Value.SequenceEqual<byte>(this.Value))
            {
                return true;
            }

            return false;

        }

        /// <summary>
        /// The right operand is typed object, so object.Equals decides: two nulls give true, one
        /// null gives false, and otherwise cmd1.Equals runs, which returns false for a raw byte[]
        /// because it is not a Command.
        /// </summary>
        public static bool operator ==(Command cmd1, object cmd2)
        {
            return object.Equals(cmd1, cmd2);
        }

        /// <summary>
        /// Exact negation of ==, with the same null handling.
        /// </summary>
        public static bool operator !=(Command cmd1, object cmd2)
        {
            return !object.Equals(cmd1, cmd2);
        }

        public override string ToString()
        {
            // The separator is added only once the string holds at least one number, so
            // {1,1,206,156} becomes "1,1,206,156" and an empty array becomes "".
            string returnString = "";
            foreach (byte b in this._Value)
            {
                if (returnString != string.Empty)
                {
                    returnString += ",";
                }

                returnString += b.ToString();
            }

            return returnString;

        }

        /// <summary>
        /// The hash is built from the bytes of Value, so hashed collections group equal sequences
        /// together.
        /// </summary>
        public override int GetHashCode()
        {
            // Read through the property rather than the field, so an overridden Value hashes the
            // same bytes that Equals compares.
            byte[] value = this.Value;
            if (value == null)
            {
                return 0;
            }

            int hash = 17;
            unchecked
            {
                foreach (byte b in value)
                {
                    // Each byte is folded in order, so order matters; for {1,0}: 17*31+1 = 528,
                    // then 528*31+0 = 16368. unchecked lets long sequences wrap around instead of
                    // throwing in a checked build.
                    hash = hash * 31 + b;
                }
            }

            return hash;
        }
        #endregion
    }

    // Struct Commands
    #region Commands

    struct Commands
    {
        #region Avr
        /// <summary>
        /// The first byte groups the entries (1 for display, data view, debug stream, version and
        /// bootloader selection; 2 for the Cortex bootloader, firmware and reset group), the second
        /// selects the operation, and a third byte, where present, picks CPU 1 or CPU 2.
        /// </summary>
        public struct Avr
        {
            #region Properties
            public static Command Disconnect = new Command(new byte[] { 1, 0 });

            public static Command SetDisplay = new Command(new byte[] { 1, 1 });

            /// <summary>
            /// Shares the prefix 1,1 with SetDisplay; only the two extra bytes and the longer
            /// length tell the two apart under Equals.
            /// </summary>
            public static Command SetDisplayPc = new Command(new byte[] 
            { 
                1,
                1,
                206,
                156
            });

            public static Command ViewCortexData = new Command(new byte[] 
            { 
                1, 
                2 
            });
            public static Command ViewPcData = new Command(new byte[] 
            {
                1, 
                3 
            });

            public static Command StartDebugExtendedStream = new Command(new byte[]
            {
                1,
                4
            });

            public static Command StopDebugStream = new Command(new byte[]
            {
                1,
                5
            });

            public static Command StartDebugStandardStream = new Command(new byte[]
            {
                1,
                6
            });

            public static Command StartDebugStreamWithErrorModul = new Command(new byte[]
            {
                1,
                7
            });

            public static Command Bootloader = new Command(new byte[] 
            { 
                1, 
                255 
            });

            public static Command SetVersion = new Command(new byte[]{
                1,
                8});
            #endregion

            #region Bootloader Cortex
            public static Command BootloaderCortexCpu1 = new Command(new byte[] 
            { 
                2, 
                1,
                1
            });

            public static Command BootloaderCortexCpu2 = new Command(new byte[] 
            { 
                2, 
                1,
                2
            });
            #endregion

            #region Firmware download
            public static Command FirmwareCortexCpu1 = new Command(new byte[] 
            { 
                2, 
                2,
                1
            });

            public static Command FirmwareCortexCpu2 = new Command(new byte[] 
            { 
                2, 
                2,
                2
            });
            #endregion

            #region Cortex Ressource
            public static Command ResetBothCortex = new Command(new byte[] 
            { 
                2,
                3
            });
            #endregion
        }
        #endregion

        // Struct Cortex
        #region Cortex
        public struct Cortex
        {
            #region Properties
            /// <summary>
            /// In each entry the second byte is 255 minus the first (1 and 254, 5 and 250, up to 19
            /// and 236).
            /// </summary>
            public static Command StartPcCommunication = new Command(new byte[] 
            { 
                1,
                254
            });

            /// <summary>
            /// The trailing zeros reserve four bytes; because Equals compares every byte, a copy
            /// with those bytes filled in no longer equals this template, so compare only the
            /// leading bytes in that case.
            /// </summary>
            public static Command SetJumpInPoint = new Command(new byte[] 
            { 
                5,
                250,
                0, 0, 0, 0
            });

            public static Command UnlockProject = new Command(new byte[] 
            { 
                6,
                249
            });

            public static Command UploadEnd = new Command(new byte[] 
            { 
                7,
                248
            });

            public static Command ReadFlashProtectStatus = new Command(new byte[] 
            { 
                8,
                247
            });

            public static Command ReadModule = new Command(new byte[] 
            { 
                9, 
                246,
                0, 0, 0, 0
            });

            public static Command ReadCortexUniqueId = new Command(new byte[]
            {
                11,
                244
            });

            /// <summary>
            /// The write variants reserve eight trailing bytes, all zero here, and differ only in
            /// their leading pair of bytes.
            /// </summary>
            public static Command WriteModule = new Command(new byte[] 
            { 
                12,
                243,
                0, 0, 0, 0, 0, 0, 0, 0
            });

            public static Command WriteModuleAes = new Command(new byte[] 
            { 
                13,
                242,
                0, 0, 0, 0, 0, 0, 0, 0
            });

            public static Command WriteModuleAesPageAlign = new Command(new byte[] 
            { 
                14,
                241,
                0, 0, 0, 0, 0, 0, 0, 0
            });

            public static Command WriteModulePageAlign = new Command(new byte[]
            {
                15,
                240,
                0, 0, 0, 0, 0, 0, 0, 0
            });

            public static Command ReWriteModuleAesPageAlign = new Command(new byte[] 
            { 
                16,
                239,
                0, 0, 0, 0, 0, 0, 0, 0
            });

            public static Command ReWriteModulePageAlign = new Command(new byte[] 
            { 
                17,
                238,
                0, 0, 0, 0, 0, 0, 0, 0
            });

            public static Command EraseAll = new Command(new byte[] 
            { 
                18,
                237
            });

            public static Command EraseUserArea = new Command(new byte[] 
            { 
                19,
                236
            });
            #endregion 
        }
        #endregion

        #region CortexBootloader
        /// <summary>
        /// Apart from the single-byte StartCommunication, each entry is again a byte followed by
        /// its complement to 255 (67 and 188, 255 and 0, 49 and 206).
        /// </summary>
        public struct CortexBootloader
        {
            #region Properties
            public static Command StartCommunication = new Command(new byte[] 
            { 
                127 
            });

            public static Command EraseRequest = new Command(new byte[] 
            {
                67, 
                188 
            });

            public static Command ChipErase = new Command(new byte[] 
            { 
                255,
                0 
            });

            public static Command WriteRequest = new Command(new byte[] 
            { 
                49,
                206 
            });
            #endregion
        }
        #endregion

        #region Reply
        public struct Reply
        {
            /// <summary>
            /// Reply codes are single bytes, so a received buffer matches one of them only when it
            /// is wrapped as a Command of exactly one byte.
            /// </summary>
            public static Command FirmwareRunning = new Command(new byte[] 
            { 
                1
            });

            public static Command FirmwareUnknownCommand = new Command(new byte[] 
            { 
                2
            });

            public static Command FirmwareSuccess = new Command(new byte[] 
            { 
                3 
            });

            public static Command FirmwareError = new Command(new byte[] 
            { 
                4 
            });

            public static Command FirmwareReWriteNotFound = new Command(new byte[] 
            { 
                5 
            });

            public static Command FirmwareReWriteNotPageAlign = new Command(new byte[] 
            { 
                6 
            });

            public static Command FirmwareReWriteSizeNotEqual = new Command(new byte[] 
            { 
                7 
            });

            public static Command FirmwareEraseError = new Command(new byte[] 
            { 
                8 
            });

            public static Command FirmwareCrcError = new Command(new byte[] 
            { 
                9 
            });

            public static Command FirmwareWriteError = new Command(new byte[] 
            { 
                10 
            });

            public static Command FirmwareModuleSizeMismatch = new Command(new byte[] 
            { 
                11 
            });

            public static Command FirmwareTimeout = new Command(new byte[] 
            { 
                12 
            });

            public static Command FirmwareModuleStart = new Command(new byte[] 
            { 
                13 
            });

            public static Command FirmwareBothCortexActive = new Command(new byte[] 
            { 
                14 
            });

            /// <summary>
            /// The receive-buffer codes 15 to 17 continue the same numbering as the Firmware codes
            /// 1 to 14, so each value identifies one reply.
            /// </summary>
            public static Command CortexReceiveBufferFull = new Command(new byte[] 
            { 
                15 
            });

            public static Command CortexReceiveBufferReady = new Command(new byte[] 
            { 
                16 
            });

            public static Command CortexReceiveBufferOverflow = new Command(new byte[] 
            { 
                17 
            });
            
            /// <summary>
            /// Ack and Nack sit outside the 1 to 17 range of the other replies, so they cannot
            /// collide with any of them under Equals.
            /// </summary>
            public static Command Ack = new Command(new byte[] 
            { 
                121 
            });

            public static Command Nack = new Command(new byte[] 
            { 
                31 
            });
        }
        #endregion
    }
    #endregion
}
