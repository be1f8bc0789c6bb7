/*
 * Declares a progress dialog for USB transfers: erasing the user area, downloading one module or
 * the whole project, uploading a project with a hash display, uploading system and firmware files,
 * and making a device. Download completion is reported through EventDownloadFinished.
 */
using Cyvofen.Fmsc.Communication;
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;
using System;
using Cyvofen.FMSCStudio.PrjFolder.HashConfirm;

namespace Cyvofen.FMSCStudio.UsbTransfer_Gui
{
    public interface IUsbTransferProgressGui
    {
        void EraseUserArea(bool refurbish);
        void DownloadModul(uint modulNr);

        void DownloadProject();
        void DownloadProject (bool closeOnSuccess);
        event UsbTransferProgressGui.DelegateDownloadFinished EventDownloadFinished;
        void InitializeComponent();
        /// <summary>
        /// The hash dialog is passed in, so the caller chooses the IHashAnzeige implementation that
        /// shows the hash during the upload.
        /// </summary>
        void UploadProject (List<IModul> uploadList, IHashAnzeige hashAnzeige);
        void UploadSystem(string fileName);
        void UploadFirmware(string fileName);
        void MakeDevice(String fileName, IConnectedDeviceManager devMgr);
        Nullable<bool> ShowDialog();
    }
}
