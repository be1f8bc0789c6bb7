/*
 * A hand-driven ITimer for tests: nothing elapses on its own; a test calls Test_FireElapsedEvent,
 * which invokes subscribers only after Start has set Enabled and until Stop clears it, while the
 * Test_ flags record which lifecycle methods were called.
 */
using System;
using System.ComponentModel;
using System.Timers;

namespace Cyvofen.Fmsc.Simulator.Managers {
    public class TimerStub : ITimer {
        /// <summary>
        /// Holds the combined delegate of all Elapsed subscribers; it becomes null again once every
        /// subscriber is removed, which Test_IsRegisteredToElapsedEventHandler relies on.
        /// </summary>
        ElapsedEventHandler handler = null;
        public TimerStub(double interval) {
            this.Interval = interval;
        }
        /// <summary>
        /// Defaults Interval to zero; the interval is only stored and never drives firing.
        /// </summary>
        public TimerStub() : this(0) { }
        #region Test Helpers

        public bool AutoReset { get; set; }
        public bool Enabled { get; set; }
        public double Interval { get; set; }
        public ISite Site { get; set; }

        public ISynchronizeInvoke SynchronizingObject {
            get {
                throw new NotImplementedException();
            }
            set {
                throw new NotImplementedException();
            }
        }

        public event ElapsedEventHandler Elapsed {
            add {
                handler = (ElapsedEventHandler)System.Delegate.Combine(handler, value);
            }
            remove {
                handler = (ElapsedEventHandler)System.Delegate.Remove(handler, value);
            }
        }
        public bool Test_IsRegisteredToElapsedEventHandler {
            get {
                return !(handler == null);
            }
        }
        public void Test_FireElapsedEvent() {
            // Passes null event args, so handlers must not read the signal time from them.
            if (Enabled && handler != null)
                handler(this, null);
        }

        public bool Test_BeginInitCalled, Test_CloseCalled, Test_EndInitCalled, Test_StartCalled, Test_StopCalled;

        #endregion

        #region ITimer Members

        public void BeginInit() {
            Test_BeginInitCalled = true;
        }

        public void Close() {
            Test_CloseCalled = true;
        }

        public void EndInit() {
            Test_EndInitCalled = true;
        }

        public void Start() {
            Test_StartCalled = true;
            Enabled = true;
        }

        public void Stop() {
            Test_StopCalled = true;
            Enabled = false;
        }

        #endregion
    }
}
