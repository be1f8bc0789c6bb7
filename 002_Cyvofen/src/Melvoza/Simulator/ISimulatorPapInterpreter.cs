using Cyvofen.Core.Interfaces;
using Cyvofen.Melvoza.Simulator.Managers;
using Cyvofen.Melvoza.Simulator.Memory;
using Cyvofen.Melvoza.Projects;

namespace Cyvofen.Melvoza.Simulator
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
