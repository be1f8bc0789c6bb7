/*
 * Declares a timer interface that mirrors the public members of System.Timers.Timer, including the
 * component members Site, BeginInit and EndInit, so callers can depend on an interface instead of
 * the concrete class.
 */
namespace Cyvofen.Fmsc.Simulator.Managers
{
    /// <summary>
    /// Schnittstelle für Zeitsteuerung.
    /// </summary>
    public interface ITimer
    {
        bool AutoReset { get; set; }
        bool Enabled { get; set; }
        double Interval { get; set; }
        System.ComponentModel.ISite Site { get; set; }
        System.ComponentModel.ISynchronizeInvoke SynchronizingObject { get; set; }
        event System.Timers.ElapsedEventHandler Elapsed;
        void BeginInit();
        void Close();
        void EndInit();
        void Start();
        void Stop();
    }
}
