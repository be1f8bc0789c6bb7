// Plain stand-in for the USB device the program talks to (VID 0x03EB, PID 0x4000). The device is
// hardware and is not rebuilt here: this class only frames the bytes the program's USB code sends
// and expects, and keeps the modules written to each CPU. Nothing lists it until a test calls
// Plug(); the values only hardware would know (UID, bus error, live timers and merkers) are set
// by the test.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LibUsbDotNet.Main;

namespace LibUsbDotNet
{
    public class PlainUsbDevice : UsbDevice
    {
        private static readonly UsbRegDeviceList _Plugged = new UsbRegDeviceList();
        private static int _Serial;

        /// <summary>The devices plugged by Plug and not yet unplugged.</summary>
        internal static UsbRegDeviceList Plugged
        {
            get { lock (_Plugged) { UsbRegDeviceList list = new UsbRegDeviceList(); list.AddRange(_Plugged); return list; } }
        }

        /// <summary>Plugs a new device with the given bcdDevice version; UsbDevice.AllDevices lists it from now on.</summary>
        public static PlainUsbDevice Plug(short bcdDevice)
        {
            PlainUsbDevice device = new PlainUsbDevice(bcdDevice);
            lock (_Plugged) _Plugged.Add(device._Registry);
            return device;
        }

        public void Unplug()
        {
            lock (_Plugged) _Plugged.Remove(_Registry);
            Close();
        }

        public uint DeviceUid, SystemBusError;
        public uint[] Timers = new uint[0];
        /// <summary>One byte a merker; the stream sends them in groups of 4.</summary>
        public byte[] Merkers = new byte[0];

        private readonly UsbRegistry _Registry;
        private readonly UsbDeviceInfo _Info;
        private readonly List<KeyValuePair<uint, byte[]>>[] _Modules = { new List<KeyValuePair<uint, byte[]>>(), new List<KeyValuePair<uint, byte[]>>() };
        private bool _Open, _Bootloader;
        private int _Cpu, _IncomingLength;
        private uint _IncomingNr;
        private List<byte> _Incoming;
        private Reader _Interrupt, _Bulk;
        private volatile bool _Streaming;
        private Thread _Stream;

        private PlainUsbDevice(short bcdDevice)
        {
            _Registry = new UsbRegistry(0x03EB, 0x4000, @"\\?\USB#VID_03EB&PID_4000#" + Interlocked.Increment(ref _Serial), this);
            _Info = new UsbDeviceInfo(new UsbDeviceDescriptor { BcdDevice = bcdDevice });
        }

        public override UsbRegistry UsbRegistryInfo { get { return _Registry; } }
        public override UsbDeviceInfo Info { get { return _Info; } }
        public override bool IsOpen { get { return _Open; } }
        public override bool Open() { return _Open = true; }
        public override bool Close() { stopStream(); _Open = false; return true; }
        public override bool SetConfiguration(byte config) { return true; }
        public override bool ClaimInterface(int interfaceID) { return true; }
        public override bool ResetDevice() { return true; }

        public override UsbEndpointReader OpenEndpointReader(ReadEndpointID readEndpointID, int readBufferSize, EndpointType endpointType)
        {
            Reader reader = new Reader();
            if (readEndpointID == ReadEndpointID.Ep02) _Interrupt = reader; else _Bulk = reader;
            return reader;
        }

        public override UsbEndpointWriter OpenEndpointWriter(WriteEndpointID writeEndpointID, EndpointType endpointType)
        {
            return new Writer(this, writeEndpointID == WriteEndpointID.Ep01);
        }

        private byte[] module(int cpu, uint nr)
        {
            lock (_Modules) return _Modules[cpu].Where(m => m.Key == nr).Select(m => m.Value).FirstOrDefault();
        }

        /// <summary>Ep01: every command is answered with Ack on Ep02; switching to a CPU's firmware also sends 1 on Ep04.</summary>
        private void interrupt(byte[] c)
        {
            _Interrupt.Reply = 121;
            _Bootloader = c[0] == 2 && c[1] == 1;
            if (c[0] == 2 && c[1] <= 2) _Cpu = c[2] - 1;
            if (c[0] == 2 && c[1] == 2) _Bulk.Push(1);
            if (c[0] == 1 && c[1] == 5) stopStream();
            if (c[0] == 1 && (c[1] == 4 || c[1] == 6 || c[1] == 7)) startStream(c[1]);
        }

        /// <summary>Ep03: a command to the selected CPU, or the next chunk of the module being written.</summary>
        private void bulk(byte[] c)
        {
            List<KeyValuePair<uint, byte[]>> kept = _Modules[_Cpu];
            if (_Incoming != null)
            {
                _Incoming.AddRange(c);
                if (_Incoming.Count < _IncomingLength) { _Bulk.Push(16); return; }
                lock (_Modules) { kept.RemoveAll(m => m.Key == _IncomingNr); kept.Add(new KeyValuePair<uint, byte[]>(_IncomingNr, _Incoming.ToArray())); }
                _Incoming = null;
                _Bulk.Push(16, 3);
                return;
            }
            if (_Bootloader || c.Length < 2) { _Bulk.Push(121); return; }
            if (c[0] == 6 || c[0] == 7) { _Bulk.Push(3); return; }
            if (c[0] == 9)
            {
                uint nr = BitConverter.ToUInt32(c, 2);
                byte[] data = nr == 499 ? directory(kept) : module(_Cpu, nr);
                _Bulk.Push(data == null ? new byte[] { 4 } : new byte[] { 121, 13 }.Concat(BitConverter.GetBytes(data.Length)).Concat(data).ToArray());
                return;
            }
            if (c[0] >= 12 && c[0] <= 17) { _IncomingNr = BitConverter.ToUInt32(c, 2); _IncomingLength = BitConverter.ToInt32(c, 6); _Incoming = new List<byte>(); }
            if (c[0] == 18 || c[0] == 19) lock (_Modules) kept.Clear();
            _Bulk.Push(121);
        }

        /// <summary>Module 499: number, length and a free word for each module in write order, 12 spare bytes, then number and CRC.</summary>
        private byte[] directory(List<KeyValuePair<uint, byte[]>> kept)
        {
            List<byte> d = new List<byte>();
            lock (_Modules) foreach (KeyValuePair<uint, byte[]> m in kept) d.AddRange(BitConverter.GetBytes(m.Key).Concat(BitConverter.GetBytes(m.Value.Length)).Concat(new byte[4]));
            d.AddRange(new byte[12]);
            uint crc = 0xFFFFFFFF;
            for (int i = 0; i < d.Count; i += 4)
            {
                crc ^= BitConverter.ToUInt32(d.ToArray(), i);
                for (int b = 0; b < 32; b++) crc = (crc & 0x80000000) != 0 ? (crc << 1) ^ 0x04C11DB7 : crc << 1;
            }
            return d.Concat(BitConverter.GetBytes(499u)).Concat(BitConverter.GetBytes(crc)).ToArray();
        }

        private void startStream(byte mode)
        {
            stopStream();
            _Streaming = true;
            _Stream = new Thread(() => { while (_Streaming) { _Bulk.Push(mode == 4 ? liveRound() : infoRound(mode == 7)); Thread.Sleep(mode == 4 ? 20 : 5); } }) { IsBackground = true };
            _Stream.Start();
        }

        private void stopStream()
        {
            _Streaming = false;
            if (_Stream != null && _Stream != Thread.CurrentThread) _Stream.Join();
            _Stream = null;
        }

        /// <summary>One round of the info stream (AA, length 12): one data byte a packet, the first byte of an item tagged.</summary>
        private byte[] infoRound(bool withErrors)
        {
            byte[] id = module(0, 106);
            byte state = (byte)(id == null ? 5 : 149);
            byte[] uid = BitConverter.GetBytes(DeviceUid).Concat(new byte[8]).ToArray();
            List<byte> round = new List<byte>();
            foreach (var item in new[] { Tuple.Create((byte)0xC4, uid), Tuple.Create((byte)0xB6, id), Tuple.Create((byte)0xD3, module(0, 107)),
                Tuple.Create((byte)0xE7, BitConverter.GetBytes(SystemBusError)), Tuple.Create((byte)0xA5, withErrors ? module(0, 105) : null) })
                for (int i = 0; item.Item2 != null && i < item.Item2.Length; i++)
                    round.AddRange(new byte[] { 0xAA, 12, 0, state, 0, 0, 0, 0, 0, 0, 0, i == 0 ? item.Item1 : (byte)0, item.Item2[i], 0, 0 });
            return round.ToArray();
        }

        /// <summary>One packet of the live stream (55, length): timer bytes, then merker bytes, each with a UInt16 count.</summary>
        private byte[] liveRound()
        {
            byte[] timers = Timers.SelectMany(BitConverter.GetBytes).ToArray();
            byte[] body = BitConverter.GetBytes((ushort)timers.Length).Concat(timers).Concat(BitConverter.GetBytes((ushort)Merkers.Length)).Concat(Merkers).ToArray();
            return new byte[] { 0x55 }.Concat(BitConverter.GetBytes((ushort)body.Length)).Concat(body).ToArray();
        }

        private class Reader : UsbEndpointReader
        {
            public int Reply = -1;

            public Reader() : base(new UsbEndpointInfo(new UsbEndpointDescriptor { MaxPacketSize = 8 })) { }

            public void Push(params byte[] data) { OnDataReceived(data, data.Length); }

            public override ErrorCode Read(byte[] buffer, int offset, int count, int timeout, out int transferLength)
            {
                transferLength = Reply < 0 ? 0 : 1;
                if (Reply < 0) return ErrorCode.IoTimedOut;
                buffer[offset] = (byte)Reply;
                Reply = -1;
                return ErrorCode.None;
            }
        }

        private class Writer : UsbEndpointWriter
        {
            private readonly PlainUsbDevice _Device;
            private readonly bool _Interrupt;

            public Writer(PlainUsbDevice device, bool interrupt) : base(new UsbEndpointInfo(new UsbEndpointDescriptor { MaxPacketSize = 64 }))
            {
                _Device = device;
                _Interrupt = interrupt;
            }

            public override ErrorCode Write(byte[] buffer, int offset, int count, int timeout, out int transferLength)
            {
                byte[] data = buffer.Skip(offset).Take(count).ToArray();
                lock (_Device) { if (_Interrupt) _Device.interrupt(data); else _Device.bulk(data); }
                transferLength = count;
                return ErrorCode.None;
            }
        }
    }
}
