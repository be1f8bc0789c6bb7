using Cyvofen.Core.Interfaces.VerificationProjectInterfaces;

namespace Cyvofen.Fmsc.Projects.Interfaces
{
    /// <summary>
    /// Schnittstelle für den Zugriff auf die Verifikations-Instanz der Kombination.
    /// </summary>
    public interface IHaveVerificationCombination
    {
        /// <summary>
        /// Liefert die Verifikations-Instanz der Kombination
        /// </summary>
        IVerificationCombination VerificationProject { get; }
    }
}
