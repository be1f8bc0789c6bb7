/*
 * Declares a dialog for choosing a connected USB device: it is initialized, shown modally and then
 * read for the selected device, and it exposes Dispose.
 */
using Cyvofen.Fmsc.Communication;
using System;
using System.Windows;

namespace Cyvofen.FMSCStudio.UsbTransfer_Gui
{
    public interface IUsbDeviceSelectionGui
    {
        void Dispose();
        void InitializeComponent();
        IConnectedDevice SelectedUsbDevice
        {
            get;
        }
        Nullable<bool> ShowDialog();
    }
}
