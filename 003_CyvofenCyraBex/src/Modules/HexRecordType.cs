/*
 * Record type codes 0 to 5 that HexRecordProcessor.addRecord compares against HexRecord.RECTYP in
 * its switch.
 */
namespace Cyvofen.CyraBex.Modules
{
    class HexRecordType
    {
        public const byte DataRecord = 0;
        public const byte EndOfFileRecord = 1;
        public const byte ExtendetSegmentAddressRecord = 2;
        public const byte StartSegmentAdressRecord = 3;
        public const byte ExtendetLinearAdressRecord = 4;
        public const byte StartLinearAddressRecord = 5;
    }
}
