/*
 * Base stub for the USB device selection dialog in which every member throws
 * NotImplementedException. Tests derive from it and override only the virtual members they need;
 * InitializeComponent is not virtual, so a derived stub cannot override it.
 */
using System;

using Cyvofen.Core;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Errorhandling;

using Cyvofen.Fmsc.Modules;
using Cyvofen.Fmsc.Communication;
using Cyvofen.CyraBex.Modules;

using Cyvofen.FMSCStudio.UsbTransfer_Gui;

namespace Cyvofen.FMSCStudio.UsbTransfer_Gui
{
    public class UsbDeviceSelectionGuiStubTemplate : IUsbDeviceSelectionGui
    {

        public virtual void Dispose()
        {
            throw new System.NotImplementedException();
        }

        public void InitializeComponent()
        {
            throw new System.NotImplementedException();
        }
        public virtual IConnectedDevice SelectedUsbDevice
        {
            get { throw new System.NotImplementedException(); }
        }

        public virtual Nullable<bool> ShowDialog()
        {
            throw new System.NotImplementedException();
        }
    }
}
