/*
 * Maps a device id to a newly created initialization data generator by case-insensitive prefix.
 * The fmsc and fmpc master prefixes get the master generator, the two standard slave prefixes get
 * the base device-type-0 generator, and the fmxc modbus ascii prefix gets
 * InitDataGeneratorModbusAscii. Any other id yields null.
 */
using Cyvofen.Core.Interfaces;
using System;
using Cyvofen.Fmsc.Devices;

namespace Cyvofen.Fmsc.Devices.InitData.Generators
{
    /// <summary>
    /// Verwaltet die Initdatengeneratoren.
    /// </summary>
    public class InitDataGeneratorManager
    {
        /// <summary>
        /// Gibt einen Initdatengenerator zurück.
        /// </summary>
        /// <param name="deviceId">Geräteid.</param>
        /// <returns>Initdatengenerator oder null.</returns>
        public static IInitDataGenerator GetGenerator(string deviceId)
        {
            // Stays null when no prefix matches; createSlaveList then leaves the device out of the
            // slave list.
            IInitDataGenerator genGenerator = null;

            // No prefix here begins another, so the order of the checks does not change the
            // result. A null deviceId throws NullReferenceException at ToLower. Invariant
            // lowercasing keeps the match independent of the current culture.
            if (deviceId.ToLower(System.Globalization.CultureInfo.InvariantCulture).StartsWith("cyvofen_id_dev_0_fmsc_master")) 
            {
                genGenerator = new InitDataGeneratorDeviceType0Master();
            }
            else if (deviceId.ToLower(System.Globalization.CultureInfo.InvariantCulture).StartsWith("cyvofen_id_dev_0_fmpc_master"))
            {
                genGenerator = new InitDataGeneratorDeviceType0Master();
            }
            else if (deviceId.ToLower(System.Globalization.CultureInfo.InvariantCulture).StartsWith("cyvofen_id_dev_0_fmsc_standardslave"))
            {
                genGenerator = new InitDataGeneratorDeviceType0();
            }
            else if (deviceId.ToLower(System.Globalization.CultureInfo.InvariantCulture).StartsWith("cyvofen_id_dev_0_fmpc_standardslave"))
            {
                genGenerator = new InitDataGeneratorDeviceType0();
            }
            else if (deviceId.ToLower(System.Globalization.CultureInfo.InvariantCulture).StartsWith("cyvofen_id_dev_fmxc_modbusascii"))
            {
                genGenerator = new InitDataGeneratorModbusAscii();
            }

            return genGenerator;
        }
    }
}
