using System;
using Cyvofen.Fmsc.Projects;

namespace Cyvofen.Fmsc.Simulator.Managers
{
    /// <summary>
    /// Schnittstelle für Zeitsteuerung.
    /// </summary>
    public interface ISimulatorTimerMan
    {
        /// <summary>
        /// Startet die Zeitsteuerung.
        /// </summary>
        /// <param name="projType"></param>
        void Start(ProjectType projType);

        /// <summary>
        /// Führt Zeitsteuerung aus.
        /// </summary>
        /// <param name="projType"></param>
        void Update(ProjectType projType);

        /// <summary>
        /// Stellt Zeitsteuerung zurück.
        /// </summary>
        /// <param name="projType"></param>
        void Reset(ProjectType projType);

        /// <summary>
        /// Gibt das Steuerungs-Intervall.
        /// </summary>
        UInt32 TimerInterval { get; }

        /// <summary>
        /// Initialisiert die Zeitsteuerung.
        /// </summary>
        /// <param name="projType"></param>
        /// <param name="timerCount"></param>
        void InitializeTimers(ProjectType projType, ushort timerCount);

        /// <summary>
        /// Gibt an, ob Zeitschritt gesperrt ist.
        /// </summary>
        bool IsSkipTimerstepAllowed { set; get; }
    }
}
