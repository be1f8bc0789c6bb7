namespace Cyvofen.FMSCStudio.PrjFolder.HashConfirm
{
    /// <summary>
    /// Empty base for stubs of the hash display; subclasses add the members they need.
    /// </summary>
    abstract class HashAnzeigeStubTemplateEmpty : IHashAnzeige
    {
    }

    /// <summary>
    /// Empty base for stubbing hash confirmation.
    /// </summary>
    public class ShowAndConfirmHashTemplateEmpty : IShowAndConfirmHash
    {
    }
}
