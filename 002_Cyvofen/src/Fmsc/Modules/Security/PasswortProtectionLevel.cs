namespace Cyvofen.Fmsc.Modules.Security
{
    /// <summary>
    /// Beinhaltet die möglichen Schutzstufe
    /// </summary>
    public enum PasswortProtectionLevel : int
    {
        /// <summary>
        /// Level_0 is 0, so it is also the default level.
        /// </summary>
        Level_0 = 0,
        Level_1 = 1,
        Level_2 = 2,
        Level_3 = 3,
    }
}
