namespace Cyvofen.Core.Binary
{
    /// <summary>
    /// Die verfügbaren Hex-Adressarten. 
    /// Beispiel: Sektoradr. 0x0200 und 0x02F0 befindet sich im gleichen LB (4096)
    /// LBA (Logische Block Adr.) = 0x0200 / 4096 = 0x0 (LB 0h)
    /// SBA (Sektorblock Adr..) = 0x0200 / 2048 = 0x1 (SB 1h)
    /// </summary>
    static class HexAdressType
    {
        /// <summary>
        /// These are plain uint constants rather than an enum, so any uint can be passed where they
        /// are expected.
        /// </summary>
        public const uint LBA = 1;
        public const uint SBA = 2;
    }
}
