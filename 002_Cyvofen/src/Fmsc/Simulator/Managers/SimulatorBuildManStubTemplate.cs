using Cyvofen.Core.Interfaces;
using System;

namespace Cyvofen.Fmsc.Simulator.Managers
{
    /// <summary>
    /// Stellt ein Template einer Stub-Implementierung für die Simulator-Build-Management-Componente bereit.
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
    public class SimulatorBuildManStubTemplate : ISimulatorBuildMan
    {
        /// <summary>
        /// Throws until a stub subclass overrides it; a test that reads this property without
        /// overriding it fails with NotImplementedException.
        /// </summary>
        public virtual byte[] PAPMain
        {
            get { throw new NotImplementedException(); }
        }

        public virtual byte[] PAPSimu
        {
            get { throw new NotImplementedException(); }
        }

        public virtual bool SimuBuildLocked { get => throw new NotImplementedException();  set => throw new NotImplementedException(); }

        public virtual bool FetchBuilds()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Not virtual, so a stub cannot change it; callers always get an empty string, never null.
        /// </summary>
        public string BuildLogMain
        {
            get
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Not virtual like BuildLogMain; the value is always an empty string.
        /// </summary>
        public string BuildLogSimu
        {
            get
            {
                return String.Empty;
            }
        }

        public virtual bool MainBuildLocked { get => throw new NotImplementedException();  set => throw new NotImplementedException(); }


        /// <summary>
        /// Returns null rather than throwing, so a caller that reads the build errors without an
        /// override must handle null.
        /// </summary>
        public virtual BuildErrorList BuildErrorsMain
        {
            get
            {
                return null;
            }
        }

        public virtual BuildErrorList BuildErrorsSimu
        {
            get
            {
                return null;
            }
        }
    }
}
