namespace Cyvofen.Fmsc
{
    /// <summary>
    /// Stellt Parameter zur Verfügung, die global gelten sollen.
    /// </summary>
    public struct Config
    {
        /// <summary>
        /// Holds constants only. The member name Standart is kept as it stands.
        /// </summary>
        public struct Schriftart
        {
            public const string Standart = "Arial";
        }
    }
}
