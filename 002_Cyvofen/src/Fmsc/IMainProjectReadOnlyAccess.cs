namespace Cyvofen.Fmsc
{
    /// <summary>
    /// Stellt Property zur Verfügung um den Access auf ein Projekt einzuschränken
    /// (wird z.B. angewendet beim edit eines Projektes ohne Zugangsrechte zum Debugging einzuschränken,
    /// weil damit im höheren Zugang auch Daten übertragen werden)
    /// </summary>
    public interface IMainProjectReadOnlyAccess
    {
        /// <summary>
        /// Settable, so access can be narrowed on an already opened project.
        /// </summary>
        bool ReadOnly { get; set; }
    }
}
