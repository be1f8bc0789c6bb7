/*
 * Tells simulator device I/O calls whether they address the input or the output area.
 */
using System;
using Cyvofen.Fmsc.Simulator.Memory;
using Cyvofen.Core.Interfaces.Enums;

namespace Cyvofen.Fmsc.Simulator.Memory
{
    /// <summary>
    /// DeviceIo-Type.
    /// </summary>
    public enum DeviceIoType : int
    {
        Input = 0,
        Output = 1
    }
}
