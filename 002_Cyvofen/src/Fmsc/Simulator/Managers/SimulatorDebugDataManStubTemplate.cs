using System;
using Cyvofen.Fmsc.Communication;

namespace Cyvofen.Fmsc.Simulator.Managers
{
    /// <summary>
    /// Base for test stubs of ISimulatorDebugDataMan: every member is virtual and throws
    /// NotImplementedException, so a stub overrides only the calls it needs. The events are never
    /// raised.
    /// </summary>
    public class SimulatorDebugDataManStubTemplate : ISimulatorDebugDataMan
    {
        public virtual event Action<DebugDataValue[]> EventMerkerChanged;

        public virtual event Action<DebugDataValue[]> EventSoftTimerChanged;

        public virtual uint IntervalDataChanged
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual uint MerkerCount
        {
            get { throw new NotImplementedException(); }
        }

        public virtual uint SoftTimerCount
        {
            get { throw new NotImplementedException(); }
        }

        public virtual void ResetDebugData()
        {
            throw new NotImplementedException();
        }

        public virtual void CommitNewMerker(ushort address, uint value)
        {
            throw new NotImplementedException();
        }

        public virtual void CommitNewSoftTimer(ushort timerNumber, uint value)
        {
            throw new NotImplementedException();
        }
    }
}
