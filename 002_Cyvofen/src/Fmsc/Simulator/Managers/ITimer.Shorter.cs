/*
 * Declares a timer abstraction modelled on System.Timers.Timer: interval, auto-reset, enabled and
 * synchronizing-object settings, the Elapsed event, and Start, Stop and Close.
 */
using System.ComponentModel;
using System.Timers;

namespace Cyvofen.Fmsc.Simulator.Managers
{
    public interface ITimer
    {
        bool AutoReset { get; set; }
        bool Enabled { get; set; }
        double Interval { get; set; }
        ISynchronizeInvoke SynchronizingObject { get; set; }

        event ElapsedEventHandler Elapsed;

        void Close();
        void Start();
        void Stop();
    }
}
