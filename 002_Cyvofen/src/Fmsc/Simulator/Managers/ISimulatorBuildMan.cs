using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Simulator.Managers
{
    /// <summary>
    /// Schnittstelle für Simulations-Build-Manager.
    /// </summary>
    public interface ISimulatorBuildMan
    {
        /// <summary>
        /// Prozessor-Abbild des Main-Projektes abfragen
        /// </summary>
        byte[] PAPMain { get; }

        /// <summary>
        /// Prozessor-Abbild des Simulations-Projektees abfragen
        /// </summary>
        byte[] PAPSimu { get; }

        /// <summary>
        /// Simulations-Verifikation sperren oder entsperren 
        /// </summary>
        bool SimuBuildLocked { get; set; }

        /// <summary>
        /// Main-Verifikation sperren oder entsperren 
        /// </summary>
        bool MainBuildLocked { get; set; }

        /// <summary>
        /// Lädt die letzten Verifikations-Ergebnisse.
        /// </summary>
        /// <returns></returns>
        bool FetchBuilds();


        /// <summary>
        /// Build-log des Main-Projekts.
        /// </summary>
        string BuildLogMain
        {
            // Log text of the last main build fetched.
            get;
        }
        /// <summary>
        /// Build-Fehler des Main-Projekts.
        /// </summary>
        BuildErrorList BuildErrorsMain
        {
            // Errors of the last main build fetched.
            get;
        }

        /// <summary>
        /// Build-log des Simulations-Projekts.
        /// </summary>
        string BuildLogSimu
        {
            // Log text of the last simulation build fetched.
            get;
        }
        /// <summary>
        /// Build-Fehler des Simulations-Projekts.
        /// </summary>
        BuildErrorList BuildErrorsSimu
        {
            // Errors of the last simulation build fetched.
            get;
        }
    }
}
