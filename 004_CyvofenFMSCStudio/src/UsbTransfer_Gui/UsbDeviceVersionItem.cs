/*
 * Builds device-list entries that add " V" and the device version to the label; the base
 * constructor validates and sets Content, then this constructor overwrites it.
 */
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc.Communication;
using NUnit.Framework;

namespace Cyvofen.FMSCStudio.UsbTransfer_Gui
{
  public class UsbDeviceVersionItem: UsbDeviceSelectionItem
  {
    public UsbDeviceVersionItem(IConnectedDevice connectedDevice)
      :base(connectedDevice)
    {
      // Runs after the base constructor, so a null device has already thrown; this repeats the
      // message lookup.
      Content = "[" + connectedDevice.SessionNr + "] "
        + Cyvofen.Core.Message.Messages.Global.Get("Cyvofen_Id_Gui_UsbDeviceSelection_LabelUnknownDevice")
        + " V" + connectedDevice.DeviceVersion;
    }


    public UsbDeviceVersionItem(IConnectedDevice connectedDevice, IBaseDevice baseDevice)
      : base(connectedDevice, baseDevice)
    {
      string deviceName = Messages.Global.Get(baseDevice.Id + "-Name");
      // For example, "[0] FMSC-Master V3".
      Content = "[" + connectedDevice.SessionNr + "] " + deviceName
        + " V" + connectedDevice.DeviceVersion;
    }
  }
}
