/*
 * Picks the init-data generator for a device identifier by case-insensitive prefix match against a
 * fixed list. The "fmsc" and "fmpc" identifiers with the same role share one generator type.
 */
namespace Cyvofen.CyraBex.Builder.DeviceInitData
{
    using System;
    using Cyvofen.Core.Interfaces;

    public class InitDataGeneratorManager
    {
        public static IInitDataGenerator GetGenerator(string deviceId)
        {
            IInitDataGenerator tmp = null;
            // Each branch lowercases deviceId before comparing, so
            // "CYVOFEN_ID_DEV_0_FMSC_MASTER_2" matches here. A null deviceId throws. No prefix in
            // the list starts another, so branch order doesn't change the result.
            if (deviceId.ToLowerInvariant().StartsWith("cyvofen_id_dev_0_fmsc_master"))
            {
                tmp = new InitDataGeneratorDeviceType0Master();
            }
            else if (deviceId.ToLowerInvariant().StartsWith("cyvofen_id_dev_0_fmpc_master"))
            {
                tmp = new InitDataGeneratorDeviceType0Master();
            }
            else if (deviceId.ToLowerInvariant().StartsWith("cyvofen_id_dev_0_fmsc_standardslave"))
            {
                tmp = new InitDataGeneratorDeviceType0();
            }
            else if (deviceId.ToLowerInvariant().StartsWith("cyvofen_id_dev_0_fmpc_standardslave"))
            {
                tmp = new InitDataGeneratorDeviceType0();
            }
            else if (deviceId.ToLowerInvariant().StartsWith("cyvofen_id_dev_fmxc_modbusascii"))
            {
                tmp = new InitDataGeneratorModbusAscii();
            }
            // Stays null when no prefix matched, so callers must check it.
            return tmp;
        }
    }
}
