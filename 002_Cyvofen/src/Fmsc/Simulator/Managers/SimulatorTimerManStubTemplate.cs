using System;

namespace Cyvofen.Fmsc.Simulator.Managers {
    /// <summary>
    /// Auto-Generiertes Klassen-Stub für <see cref="ISimulatorTimerMan"/>.
    /// </summary>
    public class SimulatorTimerManStubTemplate : ISimulatorTimerMan {
        /// <summary>
        /// Auto-Generiertes Methoden-Stub für 'Start(ProjectType)'.
        /// </summary> 
        /// <param name="projType">The proj type.</param>
        public virtual void Start(ProjectType projType) {
            // Every member throws NotImplementedException, so a derived stub must override each
            // member its test touches.
            throw new NotImplementedException();
        }
          
        /// <summary>
        /// Auto-Generiertes Methoden-Stub für 'Update(ProjectType)'.
        /// </summary> 
        /// <param name="projType">The proj type.</param>
        public virtual void Update(ProjectType projType) {
            // Override this in a derived stub before a test calls Update; the base always throws.
            throw new NotImplementedException();
        }
          
        /// <summary>
        /// Auto-Generiertes Methoden-Stub für 'Reset(ProjectType)'.
        /// </summary> 
        /// <param name="projType">The proj type.</param>
        public virtual void Reset(ProjectType projType) {
            throw new NotImplementedException();
        }
          
        /// <summary>
        /// Auto-Generiertes Property-Stub für 'TimerInterval'.
        /// </summary>
        public virtual uint TimerInterval {
            get { 
                throw new NotImplementedException();
            }
        }
          
        /// <summary>
        /// Auto-Generiertes Methoden-Stub für 'InitializeTimers(ProjectType, ushort)'.
        /// </summary> 
        /// <param name="projType">The proj type.</param>
        /// <param name="timerCount">The timer count.</param>
        public void InitializeTimers(ProjectType projType, ushort timerCount) {
            // Unlike the other members this one is not virtual, so a derived stub can only hide it
            // with new; a call through the interface still reaches this throwing body.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Auto-Generiertes Property-Stub für 'IsSkipTimerstepAllowed'.
        /// </summary>
        public virtual bool IsSkipTimerstepAllowed {
            get { 
                throw new NotImplementedException();
            }
            // The setter throws as well, so a stub that only overrides the getter still fails on
            // assignment.
            set {
                throw new NotImplementedException();
            }
        }
    }
}
