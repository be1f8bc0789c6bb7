namespace Cyvofen.Fmsc.Projects.InitData
{
    /// <summary>
    /// Interface, zur Auslieferung von Raw-Daten.
    /// </summary>
    public interface iInitData
    {
        /// <summary>
        /// Liefert die Raw-Daten.
        /// </summary>
        /// <returns></returns>
        byte[] GetRawData();
    }
}
