/*
 * Base stub for the USB transfer progress dialog in which every method throws
 * NotImplementedException, so any call a test did not prepare for fails with an exception.
 * DownloadModul, the parameterless DownloadProject, InitializeComponent, UploadProject,
 * UploadSystem, ShowDialog and the EventDownloadFinished event are virtual, so derived test stubs
 * can override them.
 */
using System;
using System.Collections.Generic;

using Cyvofen.Core;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Fmsc.Modules;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Communication;
using Cyvofen.FMSCStudio.PrjFolder.HashConfirm;
using Cyvofen.FMSCStudio.UsbTransfer_Gui;

namespace Cyvofen.FMSCStudio.UsbTransfer_Gui
{
    public class UsbTransferProgressGuiStubTemplate : IUsbTransferProgressGui
    {
        public virtual void DownloadModul(uint modulNr)
        {
            throw new NotImplementedException();
        }

        public virtual void DownloadProject()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Never raised in this class; a derived stub has to override it to raise the event.
        /// </summary>
        public virtual event UsbTransferProgressGui.DelegateDownloadFinished EventDownloadFinished;

        public virtual void InitializeComponent()
        {
            throw new NotImplementedException();
        }

        public virtual void UploadProject(List<IModul> uploadList, IHashAnzeige hashAnzeige)
        {
            throw new NotImplementedException();
        }

        public virtual void UploadSystem(string fileName)
        {
            throw new NotImplementedException();
        }

        public virtual bool? ShowDialog()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// UploadFirmware, EraseUserArea, MakeDevice and DownloadProject(bool) are not virtual, so
        /// a derived stub cannot override them and they keep throwing.
        /// </summary>
        public void UploadFirmware(string fileName)
        {
            throw new NotImplementedException();
        }

        public void EraseUserArea(bool refurbish)
        {
            throw new NotImplementedException();
        }

        public void MakeDevice(string fileName, IConnectedDeviceManager devMgr)
        {
            throw new NotImplementedException();
        }

        public void DownloadProject(bool closeOnSuccess)
        {
            throw new NotImplementedException();
        }
    }
}
