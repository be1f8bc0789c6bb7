namespace Cyvofen.Fmsc.Devices.InitData.Generators
{
    /// <summary>
    /// Hardware ids that the init-data generators report as their DeviceType.
    /// </summary>
    public enum DeviceId : byte
    {
        FMC_ModbusAscii = 0x4
    }

    /// <summary>
    /// Module configuration values the generators are tested against: the bus address of the GMO
    /// module, whose slot transfer module has the number 300 + 13 = 313.
    /// </summary>
    public static class ModuleConfig
    {
        public const int GMO_ModulNumber = 13;
    }
}
