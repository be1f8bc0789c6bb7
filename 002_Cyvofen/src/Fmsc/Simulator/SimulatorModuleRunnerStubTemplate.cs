using System;
using System.Collections.Generic;

namespace Cyvofen.Fmsc.Simulator
{
    /// <summary>
    /// Base for test stubs of ISimulatorModuleRunner; Run is virtual and throws
    /// NotImplementedException.
    /// </summary>
    public class SimulatorModuleRunnerStubTemplate : ISimulatorModuleRunner
    {
        public virtual List<UInt32> Run(ProjectType projType, int moduleNumber, List<UInt32> inputParams)
        {
            throw new NotImplementedException();
        }
    }
}
