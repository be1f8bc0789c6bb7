using System;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Simulator.Managers;

namespace Cyvofen.Fmsc.Simulator
{
    /// <summary>
    /// Schnittstelle für die Ansteuerung des Simulators.
    /// </summary>
    public interface ISimulatorController 
    {
        /// <summary>
        /// Startet die Simulation.
        /// </summary>
        void Start();

        /// <summary>
        /// Stoppt die Simulation.
        /// </summary>
        void Stop();

        /// <summary>
        /// Schaltet die Simulations-Engines auf Debug.
        /// </summary>
        /// <param name="debugTarget"></param>
        void SwitchMainProjectDebugTarget(IProjectDebug debugTarget);

        /// <summary>
        /// Gibt an, ob der Simulator läuft.
        /// </summary>
        bool IsRunning { get; }

        /// <summary>
        /// Event abonnieren, um Nachrichten vom Simulator zu empfangen.
        /// </summary>
        event Action<string> EventSimulatorHasMessage;

        /// <summary>
        /// Event abonnieren, wenn auf Grund eines Fehlers der Simulator abgebrochen wurde.
        /// </summary>
        event Action<string, Core.Interfaces.BuildErrorList, Core.Interfaces.BuildErrorList> EventSimulatorStoppedWithMessage;

        /// <summary>
        /// Event abonnieren, wenn eine veränderung im Busy Status ist, für zb www
        /// </summary>
        event Action<bool> EventIsRunningChanged;


    }
}
