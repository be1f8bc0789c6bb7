namespace Cyvofen.Fmsc.Modules.Security
{
    /// <summary>
    /// Gibt das Ergebnis der ausgeführten Aktion an
    /// </summary>
    public enum PasswordActionResult : int
    {
        /// <summary>
        /// Success is 0, so default(PasswordActionResult) reads as success.
        /// </summary>
        AktionErfolgreich = 0,
        IterationUngleich = 1,
        PasswortUngültig = 2,
        PasswortIdentisch = 3,
    }
}
