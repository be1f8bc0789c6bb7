/*
 * Empty base stubs for the hash-display and hash-confirm interfaces: every member throws
 * NotImplementedException until a test subclass overrides the members it needs.
 */
namespace Cyvofen.FMSCStudio.PrjFolder.HashConfirm
{
    /// <summary>
    /// Abstract and, with no access modifier, internal, so it serves only as a base for stubs in
    /// the same assembly.
    /// </summary>
    abstract class HashAnzeigeStubTemplateEmpty : IHashAnzeige
    {
        public virtual void Showdialog() { throw new System.NotImplementedException(); }

        public virtual bool? DialogResult
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }
    }

    public class ShowAndConfirmHashTemplateEmpty : IShowAndConfirmHash
    {
        public virtual byte[] GetHashProject() { throw new System.NotImplementedException(); }

        public virtual byte[] GetHashDevice() { throw new System.NotImplementedException(); }

        public virtual bool AreHashesEqual() { throw new System.NotImplementedException(); }
    }
}
