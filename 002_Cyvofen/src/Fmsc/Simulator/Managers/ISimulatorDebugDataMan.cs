using Cyvofen.Fmsc.Communication;

namespace Cyvofen.Fmsc.Simulator.Managers
{
    /// <summary>
    /// Schnittstelle für Debug-Daten.
    /// </summary>
    public interface ISimulatorDebugDataMan : IDebugData
    {
        /// <summary>
        /// Setzt einen Merkerwert.
        /// </summary>
        /// <param name="address"></param>
        /// <param name="value"></param>
        void CommitNewMerker(ushort address, uint value);

        /// <summary>
        /// Ändert den Wert eines SoftTimers.
        /// </summary>
        /// <param name="timerNumber"></param>
        /// <param name="value"></param>
        void CommitNewSoftTimer(ushort timerNumber, uint value);
    }
}
