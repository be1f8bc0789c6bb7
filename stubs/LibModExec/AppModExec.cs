// Stand-in for LibModExec.AppModExec, the executor that runs an app module's simulation binary
// (BinaryFileSimulation.bin of the catalogue). The real executor is outside code that no registry
// serves; this one keeps the binary it is given and refuses to run it, so the simulator reports
// the module call as failed (SimulatorModuleRuner turns the exception into its error 4).
using System;
using System.Collections.Generic;
using System.IO;

namespace LibModExec
{
    public class AppModExec
    {
        private readonly Stream _Binary;

        public AppModExec(Stream simulationBinary)
        {
            _Binary = simulationBinary;
        }

        /// <summary>
        /// Runs the module with its input parameters and returns its outputs.
        /// </summary>
        public List<uint> Execute(List<uint> inputParams)
        {
            throw new NotSupportedException("No executor for app module simulation binaries is available on this machine.");
        }
    }
}
