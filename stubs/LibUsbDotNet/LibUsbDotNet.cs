// Stand-in for the LibUsbDotNet library, which no package registry serves here. The USB device is
// hardware: this stand-in watches no USB bus, so the device list holds only the plain stand-in
// devices a test has plugged (PlainUsbDevice.Plug) and the device notifier never reports an arrival.
// It holds only the types and members the project calls, written from those calls.
using System;
using System.Collections.Generic;
using LibUsbDotNet.Main;

namespace LibUsbDotNet
{
    /// <summary>An opened USB device.</summary>
    public interface IUsbDevice
    {
        UsbRegistry UsbRegistryInfo { get; }
        UsbDeviceInfo Info { get; }
        bool IsOpen { get; }
        bool Open();
        bool Close();
        bool SetConfiguration(byte config);
        bool ClaimInterface(int interfaceID);
        bool ResetDevice();
        UsbEndpointReader OpenEndpointReader(ReadEndpointID readEndpointID, int readBufferSize, EndpointType endpointType);
        UsbEndpointWriter OpenEndpointWriter(WriteEndpointID writeEndpointID, EndpointType endpointType);
    }

    /// <summary>A USB device; <see cref="AllDevices"/> lists the attached ones.</summary>
    public abstract class UsbDevice : IUsbDevice
    {
        /// <summary>The devices on the USB bus. This stand-in sees no bus: the list holds the plugged stand-in devices.</summary>
        public static UsbRegDeviceList AllDevices
        {
            get { return PlainUsbDevice.Plugged; }
        }

        public abstract UsbRegistry UsbRegistryInfo { get; }
        public abstract UsbDeviceInfo Info { get; }
        public abstract bool IsOpen { get; }
        public abstract bool Open();
        public abstract bool Close();
        public abstract bool SetConfiguration(byte config);
        public abstract bool ClaimInterface(int interfaceID);
        public abstract bool ResetDevice();
        public abstract UsbEndpointReader OpenEndpointReader(ReadEndpointID readEndpointID, int readBufferSize, EndpointType endpointType);
        public abstract UsbEndpointWriter OpenEndpointWriter(WriteEndpointID writeEndpointID, EndpointType endpointType);
    }

    /// <summary>Common part of the endpoint reader and writer.</summary>
    public abstract class UsbEndpointBase : IDisposable
    {
        protected UsbEndpointBase(UsbEndpointInfo endpointInfo)
        {
            EndpointInfo = endpointInfo;
        }

        public UsbEndpointInfo EndpointInfo { get; private set; }

        public bool IsDisposed { get; private set; }

        public virtual void Dispose()
        {
            IsDisposed = true;
        }
    }

    /// <summary>An IN endpoint. With DataReceivedEnabled set, arriving data is handed to DataReceived.</summary>
    public abstract class UsbEndpointReader : UsbEndpointBase
    {
        protected UsbEndpointReader(UsbEndpointInfo endpointInfo) : base(endpointInfo) { }

        public event EventHandler<EndpointDataEventArgs> DataReceived;

        public virtual bool DataReceivedEnabled { get; set; }

        protected void OnDataReceived(byte[] buffer, int count)
        {
            EventHandler<EndpointDataEventArgs> handler = DataReceived;
            if (handler != null && DataReceivedEnabled)
                handler(this, new EndpointDataEventArgs(buffer, count));
        }

        public abstract ErrorCode Read(byte[] buffer, int offset, int count, int timeout, out int transferLength);
    }

    /// <summary>An OUT endpoint.</summary>
    public abstract class UsbEndpointWriter : UsbEndpointBase
    {
        protected UsbEndpointWriter(UsbEndpointInfo endpointInfo) : base(endpointInfo) { }

        public ErrorCode Write(byte[] buffer, int timeout, out int transferLength)
        {
            return Write(buffer, 0, buffer.Length, timeout, out transferLength);
        }

        public abstract ErrorCode Write(byte[] buffer, int offset, int count, int timeout, out int transferLength);
    }
}

namespace LibUsbDotNet.Main
{
    public enum ErrorCode { None = 0, IoTimedOut, IoCancelled, DeviceNotFound, Win32Error }

    public enum EndpointType { Control, Isochronous, Bulk, Interrupt }

    public enum ReadEndpointID { Ep01 = 0x81, Ep02, Ep03, Ep04, Ep05, Ep06, Ep07, Ep08 }

    public enum WriteEndpointID { Ep01 = 0x01, Ep02, Ep03, Ep04, Ep05, Ep06, Ep07, Ep08 }

    /// <summary>Data that arrived on an IN endpoint: the first Count bytes of Buffer.</summary>
    public class EndpointDataEventArgs : EventArgs
    {
        public EndpointDataEventArgs(byte[] buffer, int count)
        {
            Buffer = buffer;
            Count = count;
        }

        public byte[] Buffer { get; private set; }
        public int Count { get; private set; }
    }

    /// <summary>A device found on the bus, before it is opened.</summary>
    public class UsbRegistry
    {
        public UsbRegistry(int vid, int pid, string symbolicName, UsbDevice device)
        {
            Vid = vid;
            Pid = pid;
            SymbolicName = symbolicName;
            Device = device;
        }

        public int Vid { get; private set; }
        public int Pid { get; private set; }
        public string SymbolicName { get; private set; }
        public UsbDevice Device { get; private set; }
    }

    public class UsbRegDeviceList : List<UsbRegistry>
    {
        public new UsbRegDeviceList FindAll(Predicate<UsbRegistry> match)
        {
            UsbRegDeviceList found = new UsbRegDeviceList();
            found.AddRange(base.FindAll(match));
            return found;
        }
    }

    public class UsbDeviceDescriptor
    {
        public short BcdDevice { get; set; }
    }

    public class UsbDeviceInfo
    {
        public UsbDeviceInfo(UsbDeviceDescriptor descriptor)
        {
            Descriptor = descriptor;
        }

        public UsbDeviceDescriptor Descriptor { get; private set; }
    }

    public class UsbEndpointDescriptor
    {
        public short MaxPacketSize { get; set; }
    }

    public class UsbEndpointInfo
    {
        public UsbEndpointInfo(UsbEndpointDescriptor descriptor)
        {
            Descriptor = descriptor;
        }

        public UsbEndpointDescriptor Descriptor { get; private set; }
    }
}

namespace LibUsbDotNet.DeviceNotify
{
    public enum EventType { DeviceArrival, DeviceRemoveComplete }

    /// <summary>The device named in an arrival or removal notice.</summary>
    public class UsbDeviceNotifyInfo
    {
        public UsbDeviceNotifyInfo(int idVendor, int idProduct, string symbolicName)
        {
            IdVendor = idVendor;
            IdProduct = idProduct;
            SymbolicName = symbolicName;
        }

        public int IdVendor { get; private set; }
        public int IdProduct { get; private set; }
        public string SymbolicName { get; private set; }
    }

    public class DeviceNotifyEventArgs : EventArgs
    {
        public DeviceNotifyEventArgs(EventType eventType, UsbDeviceNotifyInfo device)
        {
            EventType = eventType;
            Device = device;
        }

        public EventType EventType { get; private set; }
        public UsbDeviceNotifyInfo Device { get; private set; }
    }

    public interface IDeviceNotifier
    {
        event EventHandler<DeviceNotifyEventArgs> OnDeviceNotify;
        bool Enabled { get; set; }
    }

    public static class DeviceNotifier
    {
        /// <summary>Opens a notifier. This stand-in watches no bus, so it never raises OnDeviceNotify.</summary>
        public static IDeviceNotifier OpenDeviceNotifier()
        {
            return new SilentDeviceNotifier();
        }

        private class SilentDeviceNotifier : IDeviceNotifier
        {
            public event EventHandler<DeviceNotifyEventArgs> OnDeviceNotify { add { } remove { } }
            public bool Enabled { get; set; }
        }
    }
}
