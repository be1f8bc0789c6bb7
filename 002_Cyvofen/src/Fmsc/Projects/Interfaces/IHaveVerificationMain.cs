using Cyvofen.Core.Interfaces.VerificationProjectInterfaces;

namespace Cyvofen.Fmsc.Projects.Interfaces
{
    /// <summary>
    /// Schnittstelle für den Zugriff auf die Verifikations-Instanz der Hauptapplikation.
    /// </summary>
    public interface IHaveVerificationMain
    {
        /// <summary>
        /// Liefert die Verifikations-Instanz der Hauptapplikation.
        /// </summary>
        IVerificationMain VerificationProject { get; }
    }
}
