/*
 * Contract for the app memory's input and output value buffers, kept separately per project
 * variant.
 */
using System;
using Cyvofen.Fmsc.Projects;

namespace Cyvofen.Fmsc.Simulator.Memory
{
    /// <summary>
    /// Schnittstelle für App-Memory.
    /// </summary>
    public interface ISimulatorAppMemory
    {
        /// <summary>
        /// Inputs are added one value at a time, whereas SetOutput replaces the outputs with a
        /// whole array.
        /// </summary>
        void AddValueToInput(ProjectType projType, uint value);
        uint[] GetInput(ProjectType projType);
        void ClearInput(ProjectType projType);
        void SetOutput(ProjectType projType, uint[] outputArray);
        /// <summary>
        /// Yields a single uint; GetOutputSize gives how many outputs there are.
        /// </summary>
        uint GetValueFromOutput(ProjectType projType);
        int GetOutputSize(ProjectType projType);
        void ClearOutput(ProjectType projType);
        void MemoryReset(ProjectType projType);
    }
}
