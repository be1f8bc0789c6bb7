using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Get-Schnittstelle des Hauptprojektes: die Abfragen eines Projektes und dazu die der
    /// Kombinationsprojekte (CombinationProject aus IProjectGetMainCore). Implementiert von ProjectGetMain.
    /// </summary>
    public interface IProjectGetMain : iProjectGet, IProjectGetMainCore
    {
    }
}
