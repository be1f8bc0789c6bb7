/*
 * Implements IUsbTransfer with every member virtual, so a derived class can replace only the
 * operations it needs, and every operation left unoverridden throws NotImplementedException. The
 * events are field-like and never raised here, so subscribers receive nothing unless a derived
 * class overrides and raises them.
 */
using System;

namespace Cyvofen.Fmsc.Communication
{
    public class UsbTransferStubTemplate : IUsbTransfer
    {
        /// <summary>
        /// Both accessors throw, so even assigning a device fails until a derived class overrides
        /// this property.
        /// </summary>
        public virtual IConnectedDevice ConnectedDevice
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }


        public virtual event UsbTransfer.DelegateDownloadFinished EventDownloadFinished;
        public virtual event UsbTransfer.DelegateTransferCancelled EventTransferCancelled;
        public virtual event UsbTransfer.DelegateUploadFinished EventUploadFinished;
        public virtual event UsbTransfer.DelegateUsbProgressChanged EventUsbProgressChanged;
        public virtual event UsbTransfer.DelegateEraseUserDataFinished EventEraseUserDataFinished;

        public virtual void DownloadUserModuleAsync(uint moduleNr)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Takes the UploadData base type, so UploadDataSystem and MakeDeviceData instances are
        /// accepted as well.
        /// </summary>
        public virtual void UploadModulesAsync(UsbTransferData.UploadData uploadData)
        {
            throw new NotImplementedException();
        }
        public virtual void DownloadUserModulesAsync()
        {
            throw new NotImplementedException();
        }
        public virtual void UploadFirmwareAsync(UsbTransferData.UploadData uploadData)
        {
            throw new NotImplementedException();
        }
        public virtual void EraseUserDataAsync(bool refurbish)
        {
            throw new NotImplementedException();
        }
    }
}
