/*
 * Contract for running one numbered module of either the main or the simulator project on 32-bit
 * input parameters.
 */
using System;
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Simulator.Managers;
using Cyvofen.Fmsc.Simulator.Memory;

namespace Cyvofen.Fmsc.Simulator
{
    /// <summary>
    /// Schnittstelle für Modul-Runner.
    /// </summary>
    public interface ISimulatorModuleRunner
    {
        /// <summary>
        /// Results come back as a list of 32-bit values.
        /// </summary>
        List<UInt32> Run(ProjectType projType, int moduleNumber, List<UInt32> inputParams);
    }
}
