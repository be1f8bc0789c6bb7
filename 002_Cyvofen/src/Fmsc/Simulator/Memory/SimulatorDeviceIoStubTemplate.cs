/*
 * Gives test stubs a base for the device I/O interface. Each member is virtual and throws
 * NotImplementedException until a stub overrides it. A stub overrides only the overloads its test
 * reaches. Reads, writes and clears are separate members, so overriding the setters does not make
 * the getters work. A project type, I/O type, device number and address select each value.
 */
using System;

namespace Cyvofen.Fmsc.Simulator.Memory
{
    /// <summary>
    /// Base for test stubs of ISimulatorDeviceIo: every member is virtual and throws
    /// NotImplementedException, so a stub overrides only the calls it needs.
    /// </summary>
    public class SimulatorDeviceIoStubTemplate : ISimulatorDeviceIo
    {
        /// <summary>
        /// This overload writes only the bits set in bitmask and takes a bool, unlike the byte,
        /// ushort and uint overloads below.
        /// </summary>
        public virtual void SetDeviceIo(ProjectType projType, DeviceIoType IoType, byte deviceNum, byte address, bool value, byte bitmask)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// An integer literal such as 5 fits byte, ushort and uint. C# picks the byte overload, so
        /// a stub that overrides only the uint overload still throws for such a call.
        /// </summary>
        public virtual void SetDeviceIo(ProjectType projType, DeviceIoType IoType, byte deviceNum, byte address, byte value)
        {
            throw new NotImplementedException();
        }

        public virtual void SetDeviceIo(ProjectType projType, DeviceIoType IoType, byte deviceNum, byte address, ushort value)
        {
            throw new NotImplementedException();
        }

        public virtual void SetDeviceIo(ProjectType projType, DeviceIoType IoType, byte deviceNum, byte address, uint value)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// This is the read counterpart of the bitmask overload of SetDeviceIo.
        /// </summary>
        public virtual bool GetDeviceIoBool(ProjectType projType, DeviceIoType IoType, byte deviceNum, byte address, byte bitmask)
        {
            throw new NotImplementedException();
        }

        public virtual byte GetDeviceIo8bit(ProjectType projType, DeviceIoType IoType, byte deviceNum, byte address)
        {
            throw new NotImplementedException();
        }

        public virtual ushort GetDeviceIo16bit(ProjectType projType, DeviceIoType IoType, byte deviceNum, byte address)
        {
            throw new NotImplementedException();
        }

        public virtual uint GetDeviceIo32bit(ProjectType projType, DeviceIoType IoType, byte deviceNum, byte address)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Takes only the project type, so it covers all I/O types and devices of that project.
        /// </summary>
        public virtual void ClearDeviceIo(ProjectType projType)
        {
            throw new NotImplementedException();
        }
    }
}
