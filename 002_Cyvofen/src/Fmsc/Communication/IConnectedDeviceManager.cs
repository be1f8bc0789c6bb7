/*
 * Lists the currently connected devices with their count, and raises an event when that set
 * changes.
 */
namespace Cyvofen.Fmsc.Communication
{
    /// <summary>
    /// Verwaltet die verbundenen Geräte
    /// </summary>
    public interface IConnectedDeviceManager
    {
        IConnectedDevice[] ConnectedDevices { get; }
        int Count { get; }
        event ConnectedDeviceManager.DelegateConnectedDevicesChanged EventConnectedDevicesChanged;
    }
}
