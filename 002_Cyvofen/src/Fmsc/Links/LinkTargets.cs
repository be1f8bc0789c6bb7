namespace Cyvofen.Fmsc.Links
{
    /// <summary>
    /// Gibt an, an welche Speicherstelle der Link gebunden ist
    /// (Wird so benötigt wegen des Supports der bisherigen ZIP XML Datenformats)
    /// </summary>
    public enum LinkTargets : int
    {
        /// <summary>
        /// Fixed values keep links in the older ZIP XML data format resolvable.
        /// </summary>
        MerkerBit = 0,
        MerkerWort = 1,
        KOMMDEVICE = 2,
        SOFTTIMER = 3,
        PARAMETER = 4
    }
}
