/*
 * Declares a dialog that shows a hash and keeps a nullable result, and a source of project and
 * device hashes as byte arrays with an equality check.
 */
namespace Cyvofen.FMSCStudio.PrjFolder.HashConfirm
{
    public interface IHashAnzeige
    {
        void Showdialog();

        bool? DialogResult { get; set; }
    }

    public interface IShowAndConfirmHash
    {
        byte[] GetHashProject();
        byte[] GetHashDevice();

        bool AreHashesEqual();

    }
}
