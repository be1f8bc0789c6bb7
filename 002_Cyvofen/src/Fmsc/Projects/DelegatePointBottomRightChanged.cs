namespace Cyvofen.Fmsc.Projects
{
    /// <summary>
    /// Delegate für Veränderungen des Punktes unten rechts
    /// </summary>
    public delegate void DelegatePointBottomRightChanged();
}
