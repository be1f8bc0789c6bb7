namespace Cyvofen.Fmsc.Projects
{
    /// <summary>
    /// Delegate für eine Veränderung der AppModule Liste in MainPrj
    /// </summary>
    /// <param name="sender">Absender</param>
    public delegate void DelegateAppModuleListChanged(object sender);
}
