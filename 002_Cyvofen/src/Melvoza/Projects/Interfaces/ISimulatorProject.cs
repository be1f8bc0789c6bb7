using System;
using Cyvofen.Core.Interfaces.BaseDevices;
using Cyvofen.Core.Interfaces.DataSets;
using Cyvofen.Core.Interfaces.Verification;
using Cyvofen.Melvoza.BaseObjects;
using Cyvofen.Melvoza.Communication;
using Cyvofen.Melvoza.Communication.EventArguments;
using Cyvofen.Melvoza.Rules;
using Cyvofen.Melvoza.Simulator;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Melvoza.Projects.Interfaces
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
