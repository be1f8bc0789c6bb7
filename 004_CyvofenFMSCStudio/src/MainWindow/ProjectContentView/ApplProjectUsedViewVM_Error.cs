namespace Cyvofen.FMSCStudio.MainWindow.ProjectContentView
{
    /// <summary>
    /// Error ids of <see cref="ProjectFolderUsedContentElementVM"/> in ErrTxt_FMSCStudio.xml (class 118).
    /// </summary>
    public enum ApplProjectUsedViewVM_Error : uint
    {
        UnableToGetApplicationNameString = 1,
        UnableToLoadAppUsedTexts = 2,
        UnableToGetCallpositionString = 3
    }
}
