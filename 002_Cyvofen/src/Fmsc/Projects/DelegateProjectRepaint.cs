namespace Cyvofen.Fmsc.Projects
{
    /// <summary>
    /// Delegate für einen Repaint des Projektes
    /// </summary>
    /// <param name="sender">Absender</param>
    public delegate void DelegateProjectRepaint(object sender);
}
