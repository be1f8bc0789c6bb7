/*
 * Runs transfers against one connected device: uploading modules or firmware, downloading one or
 * all user modules, and erasing user data. The Async methods return void, so completion,
 * cancellation and progress are reported only through the events.
 */
namespace Cyvofen.Fmsc.Communication
{
    /// <summary>
    /// Asynchrone Datenübertragung zum verbundenen Gerät
    /// </summary>
    public interface IUsbTransfer
    {
        event UsbTransfer.DelegateEraseUserDataFinished EventEraseUserDataFinished;
        event UsbTransfer.DelegateDownloadFinished EventDownloadFinished;
        event UsbTransfer.DelegateTransferCancelled EventTransferCancelled;
        event UsbTransfer.DelegateUsbProgressChanged EventUsbProgressChanged;
        event UsbTransfer.DelegateUploadFinished EventUploadFinished;
        IConnectedDevice ConnectedDevice { get; }
        void UploadModulesAsync(UsbTransferData.UploadData uploadData);
        void UploadFirmwareAsync(UsbTransferData.UploadData uploadData);
        void DownloadUserModuleAsync(uint moduleNr);
        void DownloadUserModulesAsync();
        void EraseUserDataAsync(bool refurbish);
    }
}
