using System;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Communication;
using Cyvofen.Fmsc.Rules;
using Cyvofen.Fmsc.Simulator;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects.Interfaces
{
    /// <summary>
    /// Interface: Simulations-Projekt.
    /// </summary>
    public interface ISimulatorProject : iProject
    {
        /// <summary>
        /// Simulations-Controller abfragen
        /// </summary>
        ISimulatorController SimuController { get; }


        /// <summary>
        /// Event, um zu signalisieren, dass der Simulator gestoppt wurde <b>während des Fehlerfreien Simulator-Durchlaufs.</b>
        /// </summary>
        event Action<string, BuildErrorList, BuildErrorList> Event_SimulatorStoppedWithError;


        /// <summary>
        /// Simulationsdaten löschen.
        /// </summary>
        void DeleteSimulation();
    }
}
