/*
 * Keeps a list of connected USB devices that match one fixed product and vendor ID pair, and wraps
 * each one in a connected device object. The constructor subscribes to the LibUsbDotNet device
 * notifier and runs a first scan. An arrival event rescans all registered USB devices and adds
 * each match whose trimmed symbolic name is not already listed. A removal event drops entries
 * whose device has gone or is no longer open. Each add or remove raises the change event with a
 * snapshot of the list.
 */
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Logging;
using LibUsbDotNet;
using LibUsbDotNet.DeviceNotify;
using LibUsbDotNet.Main;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Cyvofen.Fmsc.Communication
{
    public class ConnectedDeviceManager : IConnectedDeviceManager, IDisposable
    {
        #region ###   Field   ###

        /// <summary>
        /// Each device is matched on both IDs, in the registry scan and in notifier events alike.
        /// </summary>
        private const ushort _PID = 0x4000;
        private const ushort _VID = 0x3EB;

        private bool disposed;

        private IBaseDevice[] _BaseDevices;
        private ILog _Log;
        /// <summary>
        /// Static, so every instance shares this field, and each constructor replaces it with a new
        /// empty list.
        /// </summary>
        private static List<IConnectedDevice> _ConnectedDevices;
        private List<int> _UsedUsbPortAddresses = new List<int>();
        private IDeviceNotifier _DeviceNotifier;

        #endregion ###   Field   ###
        #region ###   Events   ###

        public delegate void DelegateConnectedDevicesChanged(object sender, IConnectedDevice[] devices);

        public event DelegateConnectedDevicesChanged EventConnectedDevicesChanged;

        #endregion
        #region ###   Disposing   ###

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Devices are disposed and the notifier is unhooked only on the explicit Dispose path. The
        /// finalizer only sets the flag. The list itself is not cleared.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    if (_ConnectedDevices != null)
                    {
                        foreach (var connectedDevice in _ConnectedDevices)
                        {
                            connectedDevice.Dispose();
                        }
                    }
                    if (_DeviceNotifier != null)
                    {
                        _DeviceNotifier.Enabled = false;
                        _DeviceNotifier.OnDeviceNotify -= handler_DeviceNotifier_OnDeviceNotify;
                    }
                }

                disposed = true;
            }
        }

        ~ConnectedDeviceManager()
        {
            Dispose(disposing: false);
        }
        #endregion

        #region ###   Properties   ###

        /// <summary>
        /// Returns a copy, so a caller's array does not change when devices are later added or
        /// removed.
        /// </summary>
        public IConnectedDevice[] ConnectedDevices { get { return _ConnectedDevices.ToArray(); } }

        public int Count { get { return _ConnectedDevices.Count; } }

        #endregion ###   Properties   ###

        public ConnectedDeviceManager(ILog log, IBaseDevice[] baseDevices)
        {
            _BaseDevices = baseDevices;
            _Log = log;

            _ConnectedDevices = new List<IConnectedDevice>();

            // The handler is subscribed and enabled before the first scan runs.
            _DeviceNotifier = DeviceNotifier.OpenDeviceNotifier();
            _DeviceNotifier.OnDeviceNotify += handler_DeviceNotifier_OnDeviceNotify;
            _DeviceNotifier.Enabled = true;

            _Log.Add(this,"Scan for devices",LoggingLevel.USB);
            deviceScan();
        }

        protected void OnEventConnectedDevicesChanged(object sender, IConnectedDevice[] devices)
        {
            // Makes WPF re-check CanExecute on its commands before any subscriber sees the new
            // device list.
            CommandManager.InvalidateRequerySuggested();
            if (EventConnectedDevicesChanged != null) EventConnectedDevicesChanged(sender, devices);
        }

        private void handler_DeviceNotifier_OnDeviceNotify(object sender, DeviceNotifyEventArgs e)
        {
            try
            {
                // Events from other devices are ignored. Any exception from a scan or removal is
                // logged here and not rethrown.
                if ((e.Device != null) && (e.Device.IdProduct == _PID) && (e.Device.IdVendor == _VID))
                {
                    if (e.EventType == EventType.DeviceArrival)
                    {
                        _Log.Add(this, "USB-DeviceArrival:PID:0x" + Convert.ToString(_PID, 16) + " VID:0x" + Convert.ToString(_VID, 16), LoggingLevel.USB);
                        // Does a full rescan instead of using e.Device, so any matching device not
                        // yet listed gets added.
                        deviceScan();
                    }
                    if (e.EventType == EventType.DeviceRemoveComplete)
                    {
                        _Log.Add(this, "USB-DeviceRemoveComplete:PID:0x" + Convert.ToString(_PID, 16) + " VID:0x" + Convert.ToString(_VID, 16), LoggingLevel.USB);
                        deviceRemove();
                    }
                }
            }
            catch (Exception ex)
            {
                _Log.AddException(ex, false);
            }
        }

        private void deviceRemove()
        {
            // One pass over the list. An entry is dropped if its name no longer appears among
            // registered devices or if it reports itself closed.
            for (int i = 0; i < _ConnectedDevices.Count; i++)
            {
                if (!isUsbDevPresent(_ConnectedDevices[i].SymbolicName) || !_ConnectedDevices[i].IsOpen)
                {
                    IConnectedDevice cDev = _ConnectedDevices[i];
                    _ConnectedDevices.Remove(cDev);
                    // Steps back one place, because Remove shifts later items down. Example: in
                    // [A,B,C], if B is removed at i=1, the list becomes [A,C]; i goes to 0, then
                    // 1, so C is still checked.
                    i--;
                    cDev.Dispose();
                    // Raised once for each removed device, each time with the list as it stands
                    // after that removal.
                    OnEventConnectedDevicesChanged(this, _ConnectedDevices.ToArray());
                }
            }
        }

        private void deviceScan()
        {
            string sDevStr = "";
            UsbRegDeviceList deviceList = UsbDevice.AllDevices;
           
            foreach (UsbRegistry uDevice in deviceList)
            {
                if ((uDevice.Pid == _PID) && (uDevice.Vid == _VID))
                {
                    try
                    {
                        IUsbDevice udev = uDevice.Device as IUsbDevice;
                        if (udev != null)
                        {
                            sDevStr = udev.UsbRegistryInfo.SymbolicName;
                            // Cuts off everything before the first "USB", so the key matches the
                            // form that IsInList compares against SymbolicName. If "USB" is
                            // missing, IndexOf gives -1 and Remove throws; the catch below logs
                            // the error and skips that device.
                            sDevStr = sDevStr.Remove(0, sDevStr.IndexOf("USB"));

                            // Devices already listed are skipped, so repeated arrival scans never
                            // add duplicates.
                            if (!IsInList(sDevStr))
                            {
                                createDevice(uDevice.Device as IUsbDevice);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        _Log.AddException(ex, false);
                        continue;
                    }
                }
            }

            _Log.Add(this, "DeviceScan: End ; ConnectedDevicesCount => " + _ConnectedDevices.Count.ToString(), LoggingLevel.USB);
        }

        private void createDevice(IUsbDevice udev)
        {
            try
            {
                // If the ConnectedDevice constructor throws, nothing is added and no event is
                // raised.
                ConnectedDevice cDev = new ConnectedDevice(udev, _Log, _BaseDevices);
                _ConnectedDevices.Add(cDev);

                // Keeps the list in ascending SessionNr order after each insertion.
                sortDeviceListByUDID();

                _Log.Add(this,"Create new Usb Device: " + cDev.SymbolicName, LoggingLevel.USB);
                OnEventConnectedDevicesChanged(this, ConnectedDevices.ToArray());
            }
            catch (Exception wEx)
            {
                _Log.AddException(wEx, false);
            }
        }

        /// <summary>
        /// Bubble sort that repeats until a pass makes no swap. It swaps only on strictly greater
        /// values, so entries with equal SessionNr keep their order. Example: [3,1,2] becomes
        /// [1,2,3] in the first pass, and the second pass makes no swap, so the loop ends.
        /// </summary>
        private void sortDeviceListByUDID()
        {
            bool bSortNotReady = true;

            while (bSortNotReady)
            {
                bSortNotReady = false;
                for (int i = 0; i < _ConnectedDevices.Count - 1; i++)
                {
                    if (_ConnectedDevices[i].SessionNr > _ConnectedDevices[i + 1].SessionNr)
                    {
                        IConnectedDevice conDev = _ConnectedDevices[i];
                        _ConnectedDevices[i] = _ConnectedDevices[i + 1];
                        _ConnectedDevices[i + 1] = conDev;
                        bSortNotReady = true;
                    }
                }
            }
        }

        /// <summary>
        /// Enumerates every registered USB device on each call and returns true at the first
        /// trimmed name that equals devstr exactly. An exception here is not caught in
        /// deviceRemove, so it ends that removal loop early and reaches the handler's catch.
        /// </summary>
        private bool isUsbDevPresent(string devstr)
        {
            string s;
            UsbRegDeviceList deviceList = UsbDevice.AllDevices;

            foreach (UsbRegistry dev in deviceList)
            {
                IUsbDevice udev = dev.Device as IUsbDevice;
                if (udev != null)
                {
                    s = udev.UsbRegistryInfo.SymbolicName;
                    s = s.Remove(0, s.IndexOf("USB", StringComparison.Ordinal));
                    if (string.Equals(s, devstr))
                        return true;
                }
            }
            return false;
        }

        private bool IsInList(string sName)
        {
            // Casts each entry to ConnectedDevice, which works because createDevice adds only that
            // type.
            foreach (ConnectedDevice cd in _ConnectedDevices)
            {
                if (string.Equals(sName, cd.SymbolicName)) return true;
            }
            return false;
        }
    }
}
