using Cyvofen.Core.Interfaces;
using System;

namespace Cyvofen.Fmsc.Simulator
{
    /// <summary>
    /// Stellt ein Template einer Stub-Implementierung für die Simulator-Runtime-Komponente bereit.
    /// </summary>
    /// <remarks>Erleichtert die Erstellung einer Stub-Implementierung für Testzwecke.
    /// Die Klasse leitet die notwendigen Interfaces-Methoden statt an die
    /// tatsächliche Implementierung an Stub-Setter-Methoden weiter, welche bei einer
    /// Stub-Implementierung vom Test-Programmierer selber bereitzustellen sind.
    /// Bei nicht implementierter Stub-Setter-Methoden wird immer eine
    /// NotImplementedException ausgelöst.
    /// Für Methoden und Properties, welche nicht als virtuell deklariert sind,
    /// gibt es keine Möglichkeit diese mit Stub-Methoden zu aufzurufen oder mit
    /// Ihnen zu belegen, es wird immer die default-Implementierung aufgerufen.</remarks>
    public class SimulatorRuntimeStubTemplate : ISimulatorRuntime
    {
        /// <summary>
        /// Throws until a stub subclass overrides it.
        /// </summary>
        public virtual void Start()
        {
            throw new NotImplementedException();
        }

        public virtual void Stop()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Not virtual, so a stub cannot override it; reading it always throws.
        /// </summary>
        public bool IsRunning
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// The stub never raises these events; subscribing has no effect on a test.
        /// </summary>
        public event Action<String> EventSimulatorHasMessage;

        public event Action<String, BuildErrorList, BuildErrorList> EventSimulatorStoppedWithMessage;

        public event Action<Boolean> EventIsRunningChanged;

        /// <summary>
        /// Not virtual; calling it on any stub always throws NotImplementedException.
        /// </summary>
        public void SwitchMainProjectDebugTarget(IProjectDebug debugTarget)
        {
            throw new NotImplementedException();
        }
    }
}
