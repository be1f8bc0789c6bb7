/*
 * Makes System.Timers.Timer usable wherever ITimer is expected. The class inherits all timer
 * behaviour and implements each ITimer member explicitly by forwarding to the inherited member of
 * the same name. Explicit implementations run only through an ITimer reference; calls on a
 * TimerAdapter reference reach the Timer members directly. Both constructors pass straight to
 * Timer's.
 */
using System.Timers;
using System.ComponentModel;

namespace Cyvofen.Fmsc.Simulator.Managers
{
    [DesignerCategory("")]
    public class TimerAdapter : Timer, ITimer
    {
        #region Constructors

        public TimerAdapter()
            : base()
        { }

        public TimerAdapter(double interval)
            : base(interval)
        { }

        #endregion

        #region ITimer implementation

        /// <summary>
        /// Inside an explicit implementation, this.AutoReset resolves to the inherited public Timer
        /// property rather than to this member, so the forwarding does not recurse.
        /// </summary>
        bool ITimer.AutoReset
        {
            get { return this.AutoReset; }
            set { this.AutoReset = value; }
        }

        bool ITimer.Enabled
        {
            get { return this.Enabled; }
            set { this.Enabled = value; }
        }

        double ITimer.Interval
        {
            get { return this.Interval; }
            set { this.Interval = value; }
        }

        ISynchronizeInvoke ITimer.SynchronizingObject
        {
            get { return this.SynchronizingObject; }
            set { this.SynchronizingObject = value; }
        }

        event ElapsedEventHandler ITimer.Elapsed
        {
            add { this.Elapsed += value; }
            remove { this.Elapsed -= value; }
        }

        void ITimer.Close()
        {
            this.Close();
        }

        void ITimer.Start()
        {
            this.Start();
        }

        void ITimer.Stop()
        {
            this.Stop();
        }

        #endregion
    }
}
