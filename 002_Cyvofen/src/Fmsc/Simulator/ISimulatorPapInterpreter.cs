using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Simulator.Managers;
using Cyvofen.Fmsc.Simulator.Memory;
using Cyvofen.Fmsc.Projects;

namespace Cyvofen.Fmsc.Simulator
{
    /// <summary>
    /// Schnittstelle für Pap-Interpreter.
    /// </summary>
    public interface ISimulatorPapInterpreter
    {
        /// <summary>
        /// Initialisiert das PAP und prüft auf vollständigkeit. Informiert über den Verlauf.
        /// </summary>
        /// <param name="pap">das zu analysierende PAP</param>
        void ProcessPAP(ProjectType projType, byte[] pap);
    }
}
