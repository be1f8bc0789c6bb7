/*
 * Implements ISimulatorResources with members that each throw NotImplementedException, giving a
 * base class to derive from. A subclass overrides just the virtual members its scenario uses, and
 * any member it leaves alone fails at the first call instead of quietly returning a default value.
 */
using System;

namespace Cyvofen.Fmsc.Simulator.Memory
{
    /// <summary>
    /// All members except ClearSystemMemory are virtual and can be overridden one by one.
    /// </summary>
    public class SimulatorResourcesStubTemplate : ISimulatorResources
    {

        #region Public methods

        /// <summary>
        /// The four SetResourceMem overloads are picked at compile time by the value's type: bool,
        /// byte, ushort or uint.
        /// </summary>
        public virtual void SetResourceMem(ProjectType projType, ushort address, bool value)
        {
            throw new NotImplementedException();
        }

        public virtual void SetResourceMem(ProjectType projType, ushort address, byte value)
        {
            throw new NotImplementedException();
        }

        public virtual void SetResourceMem(ProjectType projType, ushort address, ushort value)
        {
            throw new NotImplementedException();
        }

        public virtual void SetResourceMem(ProjectType projType, ushort address, uint value)
        {
            throw new NotImplementedException();
        }

        public virtual bool GetResourceMemBool(ProjectType projType, ushort address)
        {
            throw new NotImplementedException();
        }

        public virtual byte GetResourceMem8bit(ProjectType projType, ushort address)
        {
            throw new NotImplementedException();
        }

        public virtual ushort GetResourceMem16bit(ProjectType projType, ushort address)
        {
            throw new NotImplementedException();
        }

        public virtual uint GetResourceMem32bit(ProjectType projType, ushort address)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The timer members take a timer number, not a memory address, as their second argument.
        /// </summary>
        public virtual void CreateTimerResources(ProjectType projType, ushort timersCount, int timerStep)
        {
            throw new NotImplementedException();
        }

        public virtual void IncreaseTimerValue(ProjectType projType, ushort timerNumber)
        {
            throw new NotImplementedException();
        }

        public virtual uint GetTimerValue(ProjectType projType, ushort timerNumber)
        {
            throw new NotImplementedException();
        }

        public virtual void ResetTimerValue(ProjectType projType, ushort timerNumber)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Not virtual, so a subclass cannot override it, and calls made through this class's type
        /// always throw.
        /// </summary>
        public void ClearSystemMemory(ProjectType projType)
        {
            throw new NotImplementedException();
        }

        #endregion

    }
}
