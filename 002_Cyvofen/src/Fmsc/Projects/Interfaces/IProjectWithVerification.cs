using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.Fmsc.Projects.Interfaces
{
    /// <summary>
    /// Schnittstelle für Projekt mit Verifikations-Instanz
    /// </summary>
    public interface IProjectWithVerification : iProject
    {
        /// <summary>
        /// Liefert dier Core-Schnittstelle der installierten Verifikations-Instanz.
        /// </summary>
        IProjectCore VerificationCore { get; }
    }
}
