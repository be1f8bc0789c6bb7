#region Using directives

using LibUsbDotNet;
using LibUsbDotNet.Main;
using LibUsbDotNet.DeviceNotify;

using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Message;
using Cyvofen.Core.Binary;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.ApplicationConfiguration;
using Cyvofen.Fmsc.Modules;
using System;
using Cyvofen.Core;
using Cyvofen.Fmsc.Modules.ProjectData;

#endregion

namespace Cyvofen.Fmsc.Communication
{
    /// <summary>
    /// Represents a Remote laptop 6 device.<br/>
    /// Gives an abstraction layer to operate with the remote 6 connected via USB.
    /// </summary>
    public class ConnectedDevice : IConnectedDevice, IDisposable
    {
        #region Private classes & enums

        /// <summary>
        /// None means the last interrupt command was not a bootloader switch.
        /// </summary>
        private enum ConnectedCpu
        {
            One = 1,
            Two = 2,
            None = 3
        }

        /// <summary>
        /// The type of communication stream the remote is sending
        /// </summary>
        private enum StreamMode : byte
        {
            /// <summary>
            /// Mapped in receiveStream: DeviceInfoStream to Refresh, DeviceInfoStreamWithErrorModul
            /// to RefreshWithErrorData, DeviceLiveDebugStream to LiveDebug.
            /// </summary>
            DeviceInfoStream = 0,
            DeviceInfoStreamWithErrorModul = 1,
            DeviceLiveDebugStream = 2
        }

        /// <summary>
        /// Available debug stream states
        /// </summary>
        public enum StreamStates : byte
        {
            Idle = 0,
            Refresh = 1,
            RefreshWithErrorData = 2,
            LiveDebug = 3
        }

        /// <summary>
        /// Represents the type of the followed data
        /// </summary>
        private enum DataIdent : byte
        {
            /// <summary>
            /// Tag byte at offset 8 of an info packet. A tag from this list starts a new item; any
            /// other value continues the current one.
            /// </summary>
            ErrorData = 0xA5,  
            ProjectId = 0xB6,
            DeviceUId = 0xC4,
            ProjectName = 0xD3,
            SystemBusError = 0xE7,
        }

        /// <summary>
        /// Represents the package type
        /// </summary>
        private enum PacketIdent : byte
        {
            /// <summary>
            /// WaitNextPacket is only a parser state. The other two values are the first byte of a
            /// packet header.
            /// </summary>
            WaitNextPacket = 0,
            DeviceInfoStream = 0xAA,
            LiveDebugStream = 0x55
        }
        #endregion

        /// <summary>
        /// Set per parsed item in processReceivedData. A round is complete when the mask equals 15
        /// (info stream) or 31 (with error module).
        /// </summary>
        private const int kDeviceUID_Received = 1 << 0;
        private const int kProjectId_Received = 1 << 1;
        private const int kProjectName_Received = 1 << 2;
        private const int kSystemBusError_Received = 1 << 3;
        private const int kErrorData_Received = 1 << 4;

        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        private ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 39);

        /// <summary>
        /// Object used by dispose() to track if we have already deleted our unmanaged resources
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Filled by the Ep04 reader thread through handler_CortexDataReceived. It is drained by
        /// bulk commands and by the stream parser, and bulk commands clear it before sending.
        /// </summary>
        private readonly DataBuffer<byte> _ReceivedData = new DataBuffer<byte>();

        /// <summary>
        /// Time in ms that is used to reset the communication if need be
        /// </summary>
        private int _StreamTimeout = -1;

        /// <summary>
        /// Lowest received cycle time in the device info stream
        /// </summary>
        private float _MinCycleTime = float.MaxValue;

        /// <summary>
        /// Last known cortex that the AVR was switched to
        /// </summary>
        private ConnectedCpu _ConnectedToCortexBootloader = ConnectedCpu.None;

        #region Dispose

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Endpoints are disposed and the device closed only when called through Dispose(). The
        /// disconnect event and the release of the session number run on every call, including
        /// repeated calls and the finalizer.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    if (_EpWriterInterruptAvr != null)
                    {
                        _EpWriterInterruptAvr.Dispose();
                    }

                    if (_EpWriterBulkCortex != null)
                    {
                        _EpWriterBulkCortex.Dispose();
                    }

                    if (_EpReaderInterruptAvr != null)
                    {
                        _EpReaderInterruptAvr.Dispose();
                    }

                    if (_EpReaderBulkCortex != null)
                    {
                        _EpReaderBulkCortex.Dispose();
                    }

                    if (_UsbDevice != null)
                    {
                        _UsbDevice.Close();
                    }
                }

                _disposed = true;
            }

            OnEventUsbDeviceDisconnected();
            deleteOwnUDID();
        }

        ~ConnectedDevice()
        {
            Dispose(false);
        }
        #endregion

        #region Events

        public event Action EventNewErrorData;
        private void OnEventNewErrorData()
        {
            if (EventNewErrorData != null)
            {
                EventNewErrorData();
            }
        }

        public delegate void DelegateStreamStateChanged(IConnectedDevice sender, StreamStates state);
        public event DelegateStreamStateChanged EventStreamStateChanged;
        private void OnEventStreamStateChanged(IConnectedDevice sender, StreamStates state)
        {
            if (EventStreamStateChanged != null)
            {
                EventStreamStateChanged(sender, state);
            }
        }

        public delegate void DelegateUsbPacketReceived(object sender, byte[] data);
        /// <summary>
        /// Event fired when a bulk transfer event is received on the device.
        /// </summary>
        public event DelegateUsbPacketReceived EventDeviceInfoStreamReceived;

        protected void OnEventDeviceInfoStreamReceived(object sender, byte[] data)
        {
            if (EventDeviceInfoStreamReceived != null)
            {
                EventDeviceInfoStreamReceived(sender, data);
            }
        }

        public delegate void DelegateUsbDeviceDisconnected();

        /// <summary>
        /// Called when the device gets unplugged
        /// </summary>
        public event DelegateUsbDeviceDisconnected EventUsbDeviceDisconnected;

        protected void OnEventUsbDeviceDisconnected()
        {
            if (EventUsbDeviceDisconnected != null)
            {
                EventUsbDeviceDisconnected();
            }
        }

        public delegate void DelegateMinMaxCycleTimeChanged(object sender, float minValue, float maxValue);

        /// <summary>
        /// Called when the min/max cycle time gets changed
        /// </summary>
        public event DelegateMinMaxCycleTimeChanged EventMinMaxCycleTimeChanged;

        /// <summary>
        /// Updates the current cycle time
        /// </summary>
        protected void OnEventCycleTimeChanged(object sender, float minValue, float maxValue)
        {
            if (EventMinMaxCycleTimeChanged != null)
            {
                EventMinMaxCycleTimeChanged(sender, minValue, maxValue);
            }
        }
        #endregion

        private UsbEndpointReader _EpReaderInterruptAvr;
        private UsbEndpointWriter _EpWriterInterruptAvr;
        private UsbEndpointReader _EpReaderBulkCortex;
        private UsbEndpointWriter _EpWriterBulkCortex;

        private IUsbDevice _UsbDevice = null;

        /// <summary>
        /// List of base devices the device object should compare itself to
        /// </summary>
        private IBaseDevice[] _BaseDevices;

        private static List<UInt16> _UDID_LIST;

        private ILog _Log;

        private string _DeviceVersion;

        /// <summary>
        /// Maximum cycle time of the cortex.
        /// </summary>
        private float _MaxCycleTime;

        /// <summary>
        /// Determines if valid data should be read from the remote 6
        /// </summary>
        private bool _ProcessStream = false;

        private IDebugData _DebugDataUsb;
        #region Usb Timeouts
        private int _USB_Timeout_Commands_ReadCortexUniqueId;
        private int _USB_Timeout_BootloaderCommunication;
        private int _USB_TimeOut_FirmwareCommunication;
        private int _USB_Timeout_DisplayCommand;
        private int _USB_Timeout_Commands_Cortex_SetJumpInPoint;
        private int _USB_Timeout_Commands_Cortex_EraseAll;
        private int _USB_Timeout_Commands_Cortex_EraseUserArea;
        private int _USB_Timeout_Commands_ReadFlashProtectStatus;
        private int _USB_Timeout_Commands_ReadModule;
        private int _USB_Retries_ReadModule;
        private int _USB_Timeout_Commands_Write;
        private int _USB_Timeout_Commands_Cortex_UploadEnd;
        private int _USB_Timeout_writeBulkCommand;
        private int _USB_Timeout_GetUniqueId;
        private int _USB_Timeout_GetBinaryData;
        private int _USB_Timeout_GetDeviceInfoStream;
        private int _USB_Timeout_GetDeviceInfoStreamWithErrorModul;
        private int _USB_DeviceInfoStream_MaxCommunicationRetries;
        private int _USB_Timeout_DeviceInfoStreamCompleted;
        private int _USB_Timeout_LiveDebugStreamCompleted;
        #endregion
        #region Data

        private StreamStates _streamState;
        /// <summary>
        /// Current debug stream state
        /// </summary>
        public StreamStates StreamState
        {
            get
            {
                return _streamState;
            }
            private set
            {
                // The event fires only on a real change, on the thread making it; for Idle that is
                // usually the stream task.
                if (_streamState != value)
                {
                    _streamState = value;
                    OnEventStreamStateChanged(this, _streamState);
                }
            }
        }

        /// <summary>
        /// State the device is in
        /// </summary>
        private ConnectedDeviceState _DeviceState;
        public ConnectedDeviceState DeviceState
        {
            get
            {
                return _DeviceState;
            }
        }

        private List<uint> _CompatibleDevices;
        public List<uint> CompatibleDevices
        {
            get
            {
                return _CompatibleDevices;
            }
        }

        
        private uint ? _DeviceUniqueId;
        public uint ? DeviceUniqueId
        {
            get
            {
                return _DeviceUniqueId;
            }
            private set
            {
                _DeviceUniqueId = value;

                // Null empties CompatibleDevices. ProductName comes from the base device with the
                // same UID, else the unknown-device label. _BaseDevices must not be null here.
                if (!_DeviceUniqueId.HasValue)
                {
                    _CompatibleDevices = new List<uint>();
                }

                IBaseDevice bDev = _BaseDevices.FirstOrDefault(p => p.UsbActions.DeviceUniqueId == _DeviceUniqueId);

                if (bDev != null)
                {
                    ProductName = Messages.Global.Get(bDev.Id + "-Name");
                }
                else
                {
                    ProductName = Messages.Global.Get("Cyvofen_Id_Gui_UsbDeviceSelection_LabelUnknownDevice");
                }
            }
        }

        private IErrorModule _ErrorData;
        public Cyvofen.Core.Interfaces.IErrorModule ErrorData
        {
            get
            {
                return _ErrorData;
            }
            private set
            {
                _ErrorData = value;
            }
        }

        public void RefreshErrorData()
        {
            receiveStream(StreamMode.DeviceInfoStreamWithErrorModul);
        }

        private ProjectIdModule _ProjectId;
        /// <summary>
        /// Project ID... Need I say more?
        /// </summary>
        public Cyvofen.Fmsc.Modules.ProjectData.ProjectIdModule ProjectId
        {
            get
            {
                return _ProjectId;
            }
        }

        private ProjectNameModule _ProjectName;
        /// <summary>
        /// Project Name... Need I say more?
        /// </summary>
        public Cyvofen.Fmsc.Modules.ProjectData.ProjectNameModule ProjectName
        {
            get
            {
                return _ProjectName;
            }
        }

        private uint ? _SystemBusError;
        /// <summary>
        /// Any system errors?
        /// </summary>
        public uint ? SystemBusError
        {
            get
            {
                return _SystemBusError;
            }
        }
        #endregion
        private string _ProductName;
        public string ProductName
        {
            get
            {
                return _ProductName;
            }
            set
            {
                _ProductName = value;
            }
        }

        private string _SymbolicName;
        public string SymbolicName
        {
            get
            {
                return _SymbolicName;
            }
            set
            {
                _SymbolicName = value;
            }
        }

        /// <summary>
        /// Check if device is connected
        /// </summary>
        public bool IsOpen
        {
            get
            {
                if (_UsbDevice == null)
                {
                    return false;
                }
                else
                {
                    return _UsbDevice.IsOpen;
                }
            }
        }

        public string DeviceVersion
        {
            get
            {
                return _DeviceVersion;
            }
        }

        public IDebugData DebugDataUsb
        {
            get
            {
                return _DebugDataUsb;
            }
        }

        private ushort _sessionNr;
        public ushort SessionNr
        {
            get
            {
                return _sessionNr;
            }
        }

        private List<byte> _ListDeviceUId;
        private List<byte> _ListErrorData;
        private List<byte> _ListProjectId;
        private List<byte> _ListProjectName;
        private List<byte> _ListSystemBusError;

        /// <summary>
        /// Reset at the start of each info round by resetInfoStreamData.
        /// </summary>
        byte ReceivedPacketsBitMasks;

        /// <summary>
        /// Runs on the endpoint reader thread and appends only the first e.Count bytes of the
        /// buffer.
        /// </summary>
        private void handler_CortexDataReceived(object sender, EndpointDataEventArgs e)
        {
            _ReceivedData.AddRange(e.Buffer, e.Count);
        }

        #region Constructor
        public ConnectedDevice(IUsbDevice usbDev, ILog log, IBaseDevice[] baseDevices)
        {
            if (usbDev == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 1, 1));//Kein UsbDevice Objekt übergeben. Konstruktor der Klasse wurde mit einer Nullreferenz aufgerufen.
            }

            if (log == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 2, 1));//Kein Log Objekt übergeben. Konstruktor der Klasse wurde mit einer Nullreferenz aufgerufen.
            }

            byte h, l, low;

            // bcdDevice is split into the high byte and two nibbles: 0x0123 gives "1.23". The high
            // byte is printed in decimal, so 0x12 gives 18.
            h = (byte)((usbDev.Info.Descriptor.BcdDevice >> 8));
            l = (byte)((usbDev.Info.Descriptor.BcdDevice >> 4) & 0x0f);
            low = (byte)(usbDev.Info.Descriptor.BcdDevice & 0x0f);
            _DeviceVersion = h + "." + l + low;

            _BaseDevices = baseDevices;
            this._Log = log;

            _UsbDevice = usbDev;

            IApplicationConfig cfg = ApplicationConfig.Instanz;

            // Each key read with int.Parse must exist and hold an integer, or construction throws.
            // Only USB_Timeout_FirmwareCommunication falls back to a default, which is then saved
            // to the configuration.
            _USB_Timeout_Commands_ReadCortexUniqueId = int.Parse(cfg.Entrys.Find(e => e.Key == "USB_Timeout_Commands_ReadCortexUniqueId").Value);
            _USB_Timeout_BootloaderCommunication = int.Parse(cfg.Entrys.Find(e => e.Key == "USB_Timeout_BootloaderCommunication").Value);
            _USB_TimeOut_FirmwareCommunication = getAppConfigValue("USB_Timeout_FirmwareCommunication", 1000);
            _USB_Timeout_DisplayCommand = int.Parse(cfg.Entrys.Find(e => e.Key == "USB_Timeout_DisplayCommand").Value);
            _USB_Timeout_Commands_Cortex_SetJumpInPoint = int.Parse(cfg.Entrys.Find(e => e.Key == "USB_Timeout_Commands_Cortex_SetJumpInPoint").Value);
            _USB_Timeout_Commands_Cortex_EraseAll = int.Parse(cfg.Entrys.Find(e => e.Key == "USB_Timeout_Commands_Cortex_EraseAll").Value);
            _USB_Timeout_Commands_Cortex_EraseUserArea = int.Parse(cfg.Entrys.Find(e => e.Key == "USB_Timeout_Commands_Cortex_EraseUserArea").Value);
            _USB_Timeout_Commands_ReadFlashProtectStatus = int.Parse(cfg.Entrys.Find(e => e.Key == "USB_Timeout_Commands_ReadFlashProtectStatus").Value);
            _USB_Timeout_Commands_ReadModule = int.Parse(cfg.Entrys.Find(e => e.Key == "USB_Timeout_Commands_ReadModule").Value);
            _USB_Retries_ReadModule = int.Parse(cfg.Entrys.Find(e => e.Key == "USB_Retries_ReadModule").Value);
            _USB_Timeout_Commands_Write = int.Parse(cfg.Entrys.Find(e => e.Key == "USB_Timeout_Commands_Write").Value);
            _USB_Timeout_Commands_Cortex_UploadEnd = int.Parse(cfg.Entrys.Find(e => e.Key == "USB_Timeout_Commands_Cortex_UploadEnd").Value);
            _USB_Timeout_writeBulkCommand = int.Parse(cfg.Entrys.Find(e => e.Key == "USB_Timeout_writeBulkCommand").Value);
            _USB_Timeout_GetUniqueId = int.Parse(cfg.Entrys.Find(e => e.Key == "USB_Timeout_GetUniqueId").Value);
            _USB_Timeout_GetBinaryData = int.Parse(cfg.Entrys.Find(e => e.Key == "USB_Timeout_GetBinaryData").Value);
            _USB_Timeout_GetDeviceInfoStream = int.Parse(cfg.Entrys.Find(e => e.Key == "USB_Timeout_GetDeviceInfoStream").Value);
            _USB_Timeout_GetDeviceInfoStreamWithErrorModul = int.Parse(cfg.Entrys.Find(e => e.Key == "USB_Timeout_GetDeviceInfoStreamWithErrorModul").Value);
            _USB_DeviceInfoStream_MaxCommunicationRetries = int.Parse(cfg.Entrys.Find(e => e.Key == "USB_DeviceInfoStream_MaxCommunicationRetries").Value);
            _USB_Timeout_DeviceInfoStreamCompleted = int.Parse(cfg.Entrys.Find(e => e.Key == "USB_Timeout_DeviceInfoStreamCompleted").Value);
            _USB_Timeout_LiveDebugStreamCompleted = int.Parse(cfg.Entrys.Find(e => e.Key == "USB_Timeout_LiveDebugStreamCompleted").Value);

            // Created once and shared by all instances for session numbers.
            if (_UDID_LIST == null)
            {
                _UDID_LIST = new List<ushort>();
            }

            //throws error, if this didn't work (see at class Usb (global))
            this.create(usbDev);

            // Refresh needs the endpoints from create and blocks until the first info stream has
            // ended.
            _DeviceState = ConnectedDeviceState.None;
            Refresh();
        }

        private int getAppConfigValue(string id, int defaultValue)
        {
            if (!ApplicationConfig.Instanz.Entrys.Exists(e=>e.Key == id))
            {
                ApplicationConfig.Instanz.Entrys.Add(new Entry(id, defaultValue.ToString()));
                ApplicationConfig.Instanz.Save();
                return defaultValue;
            }
            return int.Parse(ApplicationConfig.Instanz.Entrys.Find(e => e.Key == id).Value);
        }
        #endregion

        #region Custom code
        /// <summary>
        /// Set the version number of the display.
        /// </summary>
        /// <param name="versionString">x.yy</param>
        public bool SetVersion(string versionString)
        {
            // Accepts "x.yy": exactly one dot and exactly two characters after it, and the part
            // before the dot must fit a byte. Sends a 5-byte frame and returns true only on Ack.
            if (string.IsNullOrEmpty(versionString))
            {
                return false;
            }

            if(versionString.Where(element => element == '.').Count() != 1)
            {
                return false;
            }

            string[] versionElements = versionString.Split('.');

            byte h ,l,low;
            try
	        {
                h = Convert.ToByte(versionElements[0]);
                //versionElements[1] must be exactly 2 characters long according to the '.'-split at.. no solution that zeros get droped..
                if(versionElements[1].Count() != 2)
                {
                    return false;
                }

                l = Convert.ToByte(versionElements[1].ElementAt(0));
                low = Convert.ToByte(versionElements[1].ElementAt(1));
	        }
	        catch 
	        {
                return false;
	        }

            Command currCommand = Commands.Avr.SetVersion;
            byte[] set_version = new byte[5];
            currCommand.Value.CopyTo(set_version, 0);

            set_version[2] = h;
            set_version[3] = l;
            set_version[4] = low;

            Command reply;

            var cmdSetVersion = new Command(set_version);

            Error err = writeInterruptCommand(cmdSetVersion, _USB_Timeout_DisplayCommand, out reply);

            if (err != null || reply == null)
            {
                return false;
            }

            if (reply != Commands.Reply.Ack)
            {
                return false;
            }

            return true;
        }
     

        /// <summary>
        /// IMPORTANT: The device will not answer to ANY USB Requests aftwards, but of course it will still respond to Buttons.
        /// This seemed to be the only option to safely detect the whole USB Hardware after a device is plugged in.
        /// </summary>
        public void RefreshUsb()
        {
            this._UsbDevice.ResetDevice();
        }

        /// <summary>
        /// Sends a request for the standard Device Info stream (firmware 3.30 and higher)
        /// and returns when the awaited device info has been updated
        /// </summary>
        public void Refresh()
        {
            // If a stream is already running, nothing is refreshed and the method returns at once.
            // After the stream ends, ViewCortexData is sent.
            if (StreamState == StreamStates.Idle)
            {
                receiveStream(StreamMode.DeviceInfoStream);

                //wait until stream operation is completed
                while (StreamState != StreamStates.Idle)
                {
                    Thread.Sleep(5);
                }

                ViewCortexData();
            }
        }

        /// <summary>
        /// [ASYNC] starts connected device in cortex mode
        /// And requestes the live debug stream (firmware 3.28 and higher)
        /// - because this method returns before the live debug stream has been started, to get the stream data,
        /// subscribe to the ConnectedDevice.StreamStateChanged event and wait, when state changes to ConnectedDevice.StreamStates.LiveDebug.
        /// After that read DeviceLiveDebugStreamObject from ConnectedDevice.DeviceLiveDebugObject
        /// </summary>
        public void StartLiveDebugStream()
        {
            // _DebugDataUsb is replaced even when a running stream keeps the new one from
            // starting.
            _DebugDataUsb = new DebugDataUsb(125 /*ms*/, this);
            if (StreamState == StreamStates.Idle)
            {
                receiveStream(StreamMode.DeviceLiveDebugStream);
            }
        }

        /// <summary>
        /// Stop the debugging / input stream process.
        /// </summary>
        public void StopStreaming()
        {
            // Only clears the flag that the stream loop checks. The stream task then sends the
            // stop command and sets Idle, which this method waits for.
            this._ProcessStream = false;

            //wait until stream operation is completed
            while (StreamState != StreamStates.Idle)
            {
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// This Call is necessary to start the communication with the cortex bootloader.
        /// If it is succesfull, the next call to "WriteBulk" will communicate with the bootloader.
        /// The bootloader will boot for a fixed time of 10 seconds before the firmware is started.
        /// After the timeout you have to repeat the bootloader-call.
        /// </summary>
        /// <param name="cpu">Cortex whose bootloader shall be addressed</param>
        /// <returns>returns null if no error</returns>
        public Error StartCortexBootloaderCommunication(CPU cpu)
        {
            // Waits until no stream runs; StopStreaming sends nothing itself. The switch command
            // sets the bootloader CPU in writeInterruptCommand, and the following bulk start
            // command goes to that bootloader.
            StopStreaming();

            Command input;

            Command switchToBootloader = (cpu == CPU.One) ? Commands.Avr.BootloaderCortexCpu1 : Commands.Avr.BootloaderCortexCpu2;
            // The bootloader CPU is set even if the reply is not Ack.
            var err = this.writeInterruptCommand(switchToBootloader, this._USB_Timeout_DisplayCommand, out input);
            if (err != null || input == null)
            {
                return new Error(_EC, 1, 33, cpu.ToString(), err);
                //Error while Writing Switch Cortex Message: {0}
            }

            //After sending this command, the display will automatically detect the cortex is bootloading and set the input to the right value
            if (input != Commands.Reply.Ack)
            {
                return new Error(_EC, 2, 33, new List<string> { cpu.ToString(), input.ToString() });
                //Avr did not acknowledge SwitchCortex command. Cpu: {0}, Returned Command: {1}
            }

            err = this.writeBulkCommand(Commands.CortexBootloader.StartCommunication, _USB_Timeout_BootloaderCommunication, out input);
            
            //This could help, to fix the case that afterwards an error occured
            Thread.Sleep(50);

            if (err != null)
            {
                return new Error(_EC, 3, 33, cpu.ToString(), err); //Error while Bootloader Request Start Communication: {0}
            }

            if (input != Commands.Reply.Ack)
            {
                return new Error(_EC, 4, 33, new List<string> { cpu.ToString(), input.ToString() });
                //Cortex {0} - Acknowledge for Start Request not supported: {1}
            }

            return null;
        }

        /// <summary>
        /// Switches the device to communicate with the firmware of the given cortex.
        /// </summary>
        /// <param name="cpu">Cortex to communicate with</param>
        /// <returns>returns null if no error</returns>
        public Error StartCortexCommunication(CPU cpu)
        {
            // Set up Timeout Timer
            Error error = null;

            // Sets error after 30 s; the loop below stops waiting for Idle once it is set.
            Timer timer = new Timer(state =>
                    {
                        error = new Error(_EC, 3, 19);//Communication to the cortex failed because an timeout occured.
                        return;
                    }, 
                    null, 
                    30000, //after 30 sec it shall time out
                    -1);

            var isStopped = false;

            Debug.WriteLine("Waiting for Communication Start");

            while (this.StreamState != StreamStates.Idle)
            {
                if (!isStopped)
                {
                    this.StopStreaming();
                    isStopped = true;
                }

                if (error != null)
                {
                    break; // don't break EXPLO-28!
                }

                Thread.Sleep(1);
            }

            timer.Dispose();

            if (error == null)
            {
                // Cleared before the switch, so only bytes sent after it are scanned for
                // FirmwareRunning.
                _ReceivedData.Clear();

                Command inputCommand = null;
                Error err = null;
                if (cpu == CPU.One)
                {
                    err = writeInterruptCommand(Commands.Avr.FirmwareCortexCpu1, _USB_Timeout_DisplayCommand, out inputCommand);
                }
                else if (cpu == CPU.Two)
                {
                    err = writeInterruptCommand(Commands.Avr.FirmwareCortexCpu2, _USB_Timeout_DisplayCommand, out inputCommand);
                }

                // A failed switch still runs the wait below. Error 1/19 is kept even if
                // FirmwareRunning then arrives.
                if (err != null || inputCommand != Commands.Reply.Ack)
                {
                    error = new Error(_EC, 1, 19); //Error on switching to Cortex communication mode
                }

                // Polls about once per millisecond for _USB_TimeOut_FirmwareCommunication rounds
                // (default 1000), so the wait lasts at least that many ms. Bytes other than
                // FirmwareRunning are consumed and dropped.
                int receiveCounter = _USB_TimeOut_FirmwareCommunication;
                bool received = false;

                do
                {
                    Thread.Sleep(1);
                    if (_ReceivedData.Count > 0)
                    {
                        byte result;
                        while (!_ReceivedData.Get(out result)) ;

                        if (result == Commands.Reply.FirmwareRunning.Value[0])
                        {
                            received = true;
                            //this helps to prevent some comm errors..
                            Thread.Sleep(50);
                        }
                    }
                    receiveCounter--;
                }
                while (received != true && receiveCounter != 0);

                if (received != true)
                {
                    error = new Error(_EC, 2, 19); //Unable to switch to Cortex communication mode
                }
            }

            if (error == null)
            {
                System.Diagnostics.Debug.WriteLine("Communication Start success");
            }
            else
            {
                System.Diagnostics.Debug.WriteLine("Communication Start failed");
            }

            return error;
        }

        /// <summary>
        /// <param name="moduleNr">Module number</param>
        /// </summary>
        /// <returns>returns null if no error</returns>
        public Error SetJumpInModul(UInt32 moduleNr)
        {
            Command writeJumpInCommand = Commands.Cortex.SetJumpInPoint;
            byte[] moduleNrBytes = BitConverter.GetBytes(moduleNr);
            // The module number goes to bytes 2-5 of the frame in BitConverter byte order.
            moduleNrBytes.CopyTo(writeJumpInCommand.Value, 2);

            Command bulkInput;

            Error err = writeBulkCommand(writeJumpInCommand, _USB_Timeout_Commands_Cortex_SetJumpInPoint, out bulkInput);

            //This could help, to fix the case that afterwards an error occured
            Thread.Sleep(50);
            
            if (err != null)
            {
                return new Error(_EC, 1, 21, err); //Error while writing bulk command: {0} (SetJump)
            }

            if (bulkInput != Commands.Reply.Ack)
            {
                return new Error(_EC, 2, 21, bulkInput.ToString());// SetJump at Adress {0} failed with this response: {1}
            }

            return null;
        }

        /// <summary>
        /// Erases the device's entire flash.
        /// </summary>
        /// <returns>returns null if no error</returns>
        public Error EraseFullFlash()
        {
            // Sends the erase request, then the chip erase; both must be acknowledged.
            if (_ConnectedToCortexBootloader == ConnectedCpu.None)
            {
                return new Error(_EC, 1, 34);//No cortex selected
            }

            Command bulkInput;

            Error err = writeBulkCommand(Commands.CortexBootloader.EraseRequest, _USB_Timeout_BootloaderCommunication, out bulkInput);

            //This could help, to fix the case that afterwards an error occured
            Thread.Sleep(50);

            if (err != null)
            {
                return new Error(_EC, 2, 34, _ConnectedToCortexBootloader.ToString(), err); //Error while Bootloader Request Erase Request: {0}
            }

            if (bulkInput != Commands.Reply.Ack)
            {
                return new Error(_EC, 3, 34, new List<string> { _ConnectedToCortexBootloader.ToString(), bulkInput.ToString() }); //Cortex {0} - Acknowledge for Erase Request not supported: {1}
            }

            err = writeBulkCommand(Commands.CortexBootloader.ChipErase, _USB_Timeout_BootloaderCommunication, out bulkInput);

            //This could help, to fix the case that afterwards an error occured
            Thread.Sleep(50);

            if (err != null)
            {
                return new Error(_EC, 4, 34, _ConnectedToCortexBootloader.ToString(), err); //Error while Bootloader Chip Erase: {0}
            }

            if (bulkInput != Commands.Reply.Ack)
            {
                return new Error(_EC, 5, 34, new List<string> { _ConnectedToCortexBootloader.ToString(), bulkInput.ToString() }); //Cortex {0} - Acknowledge for Chip Erase not supported: {1}
            }

            return null;
        }

        /// <summary>
        /// (legacy) Erases the device flash's user area (non system modules).
        /// </summary>
        /// <returns>returns null if no error</returns>
        public Error EraseAll()
        {
            Command bulkInput;

            Error err = writeBulkCommand(Commands.Cortex.EraseAll, _USB_Timeout_Commands_Cortex_EraseAll, out bulkInput);

            //This could help, to fix the case that afterwards an error occured
            Thread.Sleep(50);

            if (err != null)
            {
                return new Error(_EC, 1, 22, err); //Error while writing bulk command: {0} (EraseAll)
            }

            if (bulkInput != Commands.Reply.Ack)
            {
                return new Error(_EC, 2, 22, bulkInput.ToString()); //Erase all user modules failed with this response: {0}
            }

            // Resets all cached project data and the UID. The UID is cleared through the property,
            // so CompatibleDevices is emptied and ProductName looked up again.
            _ProjectName = null;
            _ProjectId = null;
            this.ErrorData = null;
            this.DeviceUniqueId = null;
            _DeviceState = ConnectedDeviceState.None;
            _SystemBusError = null;

            return null;
        }

        /// <summary>
        /// Erases the device flash's user area (non system modules, e.g. correction factors).
        /// </summary>
        /// <returns>returns null if no error</returns>
        public Error EraseUserArea()
        {
            Command bulkInput;

            Error err = writeBulkCommand(Commands.Cortex.EraseUserArea, _USB_Timeout_Commands_Cortex_EraseUserArea, out bulkInput);

            //This could help, to fix the case that afterwards an error occured
            Thread.Sleep(50);

            if (err != null)
            {
                return new Error(_EC, 1, 23, err); //Error while writing bulk command: {0} (EraseUserArea)
            }

            if (bulkInput != Commands.Reply.Ack)
            {
                return new Error(_EC, 2, 23, bulkInput.ToString()); //Erase user area failed with this response: {0}
            }

            // Unlike EraseAll, keeps DeviceUniqueId and sets NoProject instead of None.
            _ProjectName = null;
            _ProjectId = null;
            this.ErrorData = null;
            _DeviceState = ConnectedDeviceState.NoProject;
            _SystemBusError = null;

            return null;
        }

        /// <summary>
        /// Gets the state of the devices flash prtection
        /// </summary>
        /// <returns>true for "protect" status and false for "unprotect" status</returns>
        public bool GetFlashProtectStatus()
        {
            Command bulkInput;

            Error err = writeBulkCommand(Commands.Cortex.ReadFlashProtectStatus, _USB_Timeout_Commands_ReadFlashProtectStatus, out bulkInput);

            //This could help, to fix the case that afterwards an error occured
            Thread.Sleep(50);

            if (err != null)
            {
                throw new FE_ErrorException(new Error(_EC, 1, 24, err));//Error while writing bulk command: {0} (ReadPage)
            }

            // Ack means protected; any other reply byte means unprotected. Transport errors throw
            // FE_ErrorException instead of returning false.
            return bulkInput == Commands.Reply.Ack;
        }

        /// <summary>
        /// Gets the unique id of the cortex as UTF-8 string
        /// </summary>
        /// <returns>returns null if no error</returns>
        public Error GetUniqueId(out byte[] result)
        {
            Command bulkInput;

            Error err = writeBulkCommand(Commands.Cortex.ReadCortexUniqueId, _USB_Timeout_Commands_ReadCortexUniqueId, out bulkInput);

            //This could help, to fix the case that afterwards an error occured
            Thread.Sleep(50);

            if (err != null)
            {
                result = null;
                return new Error(_EC, 1, 25, err);//Error while writing bulk command: {0} (ReadUniqueId)
            }

            if (bulkInput != Commands.Reply.Ack)
            {
                result = null;
                return new Error(_EC, 2, 25, bulkInput.ToString());//Could not get unique ID. Response from Cortex: {0}
            }

            // The ID follows the Ack as 12 bytes. More than 12 buffered bytes also fail, with the
            // count reported in error 3/25.
            if (!_ReceivedData.WaitForData(12, _USB_Timeout_GetUniqueId))
            {
                result = null;
                return new Error(_EC, 4, 25);//Timeout while waiting for binary data
            }

            int dataCount = _ReceivedData.Count;
            if (dataCount == 12)
            {
                _ReceivedData.GetArray(12, out result);
                return null;
            }
            else
            {
                result = null;
                return new Error(_EC, 3, 25, dataCount.ToString());//Inkorrekte Anzahl von empfangenen Bytes beim lesen der eindeutigen ID vom Cortex. Empfangene Bytes: {0}
            }
        }

        /// <summary>
        /// Reads the binary data of a module from the device.
        /// </summary>
        /// <param name="moduleNr">Module number</param>
        /// <returns>returns BinaryData object if data received and no error occured</returns>
        public Error GetBinaryData(uint moduleNr, out BinaryData binData)
        {
            // A configured retry count of 0 still gives one attempt. Only a timeout while waiting
            // for the module body is retried: the buffer is cleared and the read command sent
            // again. Write errors, a missing Ack, a wrong start byte or a missing start block
            // return at once.
            int tryCntr = _USB_Retries_ReadModule == 0 ? 1 : _USB_Retries_ReadModule;

            Error retVal = null;
            binData = null;

            while (tryCntr != 0)
            {
                int defaultDataLenght = 0;
                Command readModuleCommand = Commands.Cortex.ReadModule;
                BitConverter.GetBytes(moduleNr).CopyTo(readModuleCommand.Value, 2);
                Command input;

                Error err = writeBulkCommand(readModuleCommand, _USB_Timeout_Commands_ReadModule, out input);
                if (err != null)
                {
                    return new Error(_EC, 1, 26, err);//Error while writing bulk command: {0} (ReadModule)
                }

                if (input != Commands.Reply.Ack)
                {
                    return new Error(_EC, 2, 26, input.ToString());//Could not read module with module number {0}. Response from Cortex: {1}
                }

                // After the Ack come a 5-byte start block and then the body. The start block is
                // one byte equal to FirmwareModuleStart followed by an Int32 body length.
                bool awaitingStartResponse = true;
                // Read Binary Data in Start Response Dataset
                if (_ReceivedData.WaitForData(5, _USB_Timeout_GetBinaryData))
                {
                    byte responseIdent;

                    while (!_ReceivedData.Get(out responseIdent))
                    {
                        Thread.Sleep(1);
                    }

                    byte[] responseDataLenght;

                    while (!_ReceivedData.GetArray(4, out responseDataLenght))
                    {
                        Thread.Sleep(1);
                    }

                    if (responseIdent != Commands.Reply.FirmwareModuleStart.Value[0])
                    {
                        return new Error(_EC, 4, 26); //Module start not detected
                    }

                    defaultDataLenght = BitConverter.ToInt32(responseDataLenght, 0);
                }
                else
                {
                    return new Error(_EC, 3, 26); //Timeout while waiting for start byte of read stream
                }

                // Waits until the buffer holds exactly the announced length. Each wait asks
                // WaitForData for one byte more than is currently buffered, with the full timeout.
                while (awaitingStartResponse != false)
                {
                    int currCount = _ReceivedData.Count;

                    //continue waiting for the complete data
                    if (currCount == defaultDataLenght || _ReceivedData.WaitForData(currCount + 1, _USB_Timeout_GetBinaryData))
                    {
                        //Stop waiting. Received exact data
                        if (_ReceivedData.Count == defaultDataLenght)
                        {
                            byte[] bytesReceived;

                            if (_ReceivedData.GetArray((int)defaultDataLenght, out bytesReceived))
                            {
                                awaitingStartResponse = false;
                                binData = new BinaryData(bytesReceived);
                            }
                            System.Threading.Thread.Sleep(10);

                            // Ends the outer loop. If GetArray failed, binData stays null and
                            // GetModule reports an invalid module.
                            tryCntr = 0;
                        }
                    }
                    else
                    {
                        tryCntr--;

                        Thread.Sleep(100);
                        _ReceivedData.Clear();

                        if (tryCntr == 0)
                        {
                            retVal = new Error(_EC, 5, 26);//Timeout while waiting for element of read stream - either 'end' or binary data.
                        }

                        break;
                    }
                }
            }
            return retVal;
        }

        public Error GetModule(uint moduleNr, out IModul module)
        {
            module = null;

            BinaryData binData;

            Error err = this.GetBinaryData(moduleNr, out binData);

            if (err != null)
            {
                return new Error(_EC, 1, 27, err);//Error while receiving Module (GetModule)
            }

            // A module is accepted only when the computed CRC equals the stored one.
            if (binData != null && binData.CRCist == binData.CRCsoll)
            {
                module = new Modul(binData.ToByteArray());
                return null;
            }
            else
            {
                return new Error(_EC, 2, 27, moduleNr.ToString());//Invalid module of module nr: {0}
            }
        }

        /// <summary>
        /// Write an IModul object to flash
        /// </summary>
        /// <param name="module">IModul object</param>
        /// <param name="reWrite">true to overwrite an existing module</param>
        /// <returns>returns null if no error</returns>
        public Error WriteModule(IModul module, bool reWrite)
        {
            // Rewrite commands exist only for page-aligned modules. A non-aligned rewrite returns
            // an error without sending anything.
            Command writeModuleCommand;

            //Page aligned command selection
            if (module.PageAlign)
            {

                //AES command selection
                if (module.EncryptedBinaryData)
                {
                    if (reWrite)
                    {
                        writeModuleCommand = Commands.Cortex.ReWriteModuleAesPageAlign;
                    }
                    else
                    {
                        writeModuleCommand  = Commands.Cortex.WriteModuleAesPageAlign;
                    }

                }
                else
                {

                    if (reWrite)
                    {
                        writeModuleCommand = Commands.Cortex.ReWriteModulePageAlign;
                    }
                    else
                    {
                        writeModuleCommand = Commands.Cortex.WriteModulePageAlign;
                    }
                }
            }
            else
            {
                //AES command selection
                if (module.EncryptedBinaryData)
                {
                    if (reWrite == false)
                    {
                        writeModuleCommand = Commands.Cortex.WriteModuleAes;
                    }
                    else
                    {
                        return new Error(_EC, 1, 28);  //There is no AES ReWriteModule Command. Write command will not be sent.
                    }
                }
                else
                {
                    if (reWrite == false)
                    {
                        writeModuleCommand = Commands.Cortex.WriteModule;
                    }
                    else
                    {
                        return new Error(_EC, 2, 28);  //There is no Standard ReWriteModule Command. Write command will not be sent.
                    }
                }


            }

            // Module number from byte 2 and data length from byte 6, both in BitConverter byte
            // order. Bytes 0-1 stay from the command.
            BitConverter.GetBytes(module.ModulNumber).CopyTo(writeModuleCommand.Value, 2);
            BitConverter.GetBytes(module.BinData.Length).CopyTo(writeModuleCommand.Value, 6);

            Command bulkInput;
            var err = this.writeBulkCommand(writeModuleCommand, this._USB_Timeout_Commands_Write, out bulkInput);

            //This could help, to fix the case that afterwards an error occured
            Thread.Sleep(50);

            if (err != null)
            {
                return new Error(_EC, 5, 28, err); //Error while writing bulk command: {0} (WriteModule)
            }

            if (bulkInput != Commands.Reply.Ack)
            {
                return new Error(_EC, 3, 28, bulkInput.ToString()); //Write module not acknowledged. Response: {0}
            }

            // The module data follows the header frame and must be answered with FirmwareSuccess,
            // not Ack.
            bulkInput = this.writeBulk(module.BinData);
            Thread.Sleep(50);

            if (bulkInput != Commands.Reply.FirmwareSuccess)
            {
                return new Error(_EC, 4, 28, bulkInput.ToString());//Write module data not acknowledged. Response: {0}
            }

            //after writing project ids and project names successfully, it shall be displayed in the device tree immediately
            if (module.ModulNumber == 106)
            {
                // Modules 106 and 107 are cached as project ID and name. A module with one of
                // these numbers but another type throws InvalidCastException here.
                _ProjectId = (Cyvofen.Fmsc.Modules.ProjectData.ProjectIdModule) module;
            }

            if (module.ModulNumber == 107)
            {
                _ProjectName = (Cyvofen.Fmsc.Modules.ProjectData.ProjectNameModule)module;
            }

            return null;
        }

        /// <summary>
        /// Write an IModul object to flash
        /// </summary>
        /// <param name="firmware">IModul object</param>
        /// <param name="progressCallback"> returns the progress in % from 0 to 100 </param>
        /// <returns>returns null if no error</returns>
        public Error WriteFirmware(IModul firmware, Action<int> progressCallback)
        {
            // Requires StartCortexBootloaderCommunication to have been the last interrupt command,
            // because every other interrupt command resets the bootloader CPU to None.
            if (_ConnectedToCortexBootloader == ConnectedCpu.None)
            {
                return new Error(_EC, 1, 35);//No cortex selected
            }

            const int fwHeaderOffset = 134217728;
            int writtenBytes = 0;
            int dataSize = firmware.BinData.Length;
            List<byte> binData = firmware.BinData.ToList();

            // For each page of up to 256 bytes, three frames are sent and each must be
            // acknowledged: write request, flash address, data. Addresses start at fwHeaderOffset.
            // An empty image still enters the loop and reaches Convert.ToByte(-1), which throws
            // OverflowException.
            do
            {
                Command input = null;
                Error err = null;

                #region Write start
                // Write Write Request
                err = writeBulkCommand(Commands.CortexBootloader.WriteRequest, _USB_Timeout_BootloaderCommunication, out input);
                if (err != null)
                {
                    return new Error(_EC, 2, 35, _ConnectedToCortexBootloader.ToString(), err); //Error while Bootloader Write Request: {0}
                }
                else if (input != Commands.Reply.Ack)
                {
                    return new Error(_EC, 3, 35, new List<string> { _ConnectedToCortexBootloader.ToString(), input.ToString() }); //Cortex {0} - Acknowledge for Write Request not supported: {1}
                }
                #endregion

                #region write offset
                // Write Flash Offset
                byte[] addr = BitConverter.GetBytes(fwHeaderOffset + writtenBytes);
                //reverese array to switch from little indian to big indian
                Array.Reverse(addr);

                // Address frame: 4 bytes big-endian plus the XOR checksum. Example: after 256
                // bytes the address is 134217728 + 256 = 0x08000100, sent as 08 00 01 00 09.
                byte[] dataArray = generateDataToWrite(addr);

                // writeBulkCommand gibt 'Modul nicht bekannt' zurück, da Adresse nicht als Modul betrachtet wird
                err = writeBulkCommand(new Command(dataArray), _USB_Timeout_BootloaderCommunication, out input);

                if (err != null)
                {
                    return new Error(_EC, 4, 35, _ConnectedToCortexBootloader.ToString(), err); //Error while Bootloader Write Offset: {0}
                }

                if (input != Commands.Reply.Ack)
                {
                    return new Error(_EC, 5, 35, new List<string> { _ConnectedToCortexBootloader.ToString(), input.ToString() }); //Cortex {0} - Acknowledge for write offset not supported: {1}
                }

                #endregion

                #region write page size + data array
                // At the moment bytes are sent one after another

                int bytesCanBeExtracted = (dataSize - writtenBytes) >= 256 ? 256 : dataSize - writtenBytes;
                //Create array with given size: bytesCanBeExtracted (max 256) + 1 for check array length
                byte[] bytesToWrite = new byte[bytesCanBeExtracted + 1];
                //first byte contains numbr of bytes to be written
                bytesToWrite[0] = Convert.ToByte(bytesCanBeExtracted - 1);
                //Copy data content to following indices in bytesToWrite array up to bytesToWrite[bytesCanBeExtracted+1]
                binData.CopyTo(writtenBytes, bytesToWrite, 1, bytesCanBeExtracted);

                // Data frame: byte count minus one, the data, then the checksum. A full 256-byte
                // page starts with 0xFF and is 258 bytes long; a last chunk of 10 bytes starts
                // with 0x09.
                byte[] data = generateDataToWrite(bytesToWrite);

                err = writeBulkCommand(new Command(data), _USB_Timeout_BootloaderCommunication, out input);

                if (err != null)
                {
                    return new Error(_EC, 6, 35, _ConnectedToCortexBootloader.ToString(), err);//Error while Bootloader Write Data Chunk: {0}
                }

                if (input != Commands.Reply.Ack)
                {
                    return new Error(_EC, 7, 35, new List<string> { _ConnectedToCortexBootloader.ToString(), input.ToString() }); //Cortex {0} - Acknowledge for write data chunk not supported: {1}
                }
                #endregion

                // Advanced only after the data frame is acknowledged. Any error return therefore
                // leaves earlier pages written and later ones untouched.
                writtenBytes += bytesCanBeExtracted;

                // Calculate progress

                if (progressCallback != null)
                {
                    // Example: a 300-byte image reports 85 after the first page (256/300) and 100
                    // after the second.
                    double progress = (double)writtenBytes / (double)dataSize;
                    int percent = Convert.ToInt32(progress * 100);

                    progressCallback(percent);
                }

            } while (writtenBytes < dataSize);
            return null;
        }

        /// <summary>
        /// Appends the XOR of all bytes as a checksum. Example: 02 10 11 becomes 02 10 11 03. An
        /// empty array throws IndexOutOfRangeException at dataToSend[0].
        /// </summary>
        private byte[] generateDataToWrite(byte[] dataToSend)
        {
            byte[] dataArray = new byte[dataToSend.Length + 1];
            byte checkSum = dataToSend[0];

            for (int i = 0; i < dataToSend.Length; i++)
            {
                if (i != 0)
                {
                    checkSum = (byte)(checkSum ^ dataToSend[i]);
                }
                dataArray[i] = dataToSend[i];
            }
            // Write Checksum
            dataArray[dataArray.Length - 1] = checkSum;

            return dataArray;
        }

        /// <summary>
        /// Writes unlock commands to both cortexes
        /// </summary>
        /// <returns>returns null if no error</returns>
        public Error UnlockProject()
        {
            // Unlocks cortex 1, then cortex 2, switching to each one's firmware first; both must
            // reply FirmwareSuccess. ResetBothCortex is sent only after both succeed; an earlier
            // error returns without sending it.
            Command input;
            Error err = null;

            //This could help, to fix the case that afterwards an error occured
            Thread.Sleep(50);

            // Unlock Cortex 1
            err = this.StartCortexCommunication(CPU.One);

            if (err != null)
            {
                return new Error(_EC, 1, 29, err); //Failed to unlock device
            }

            err = this.writeBulkCommand(Commands.Cortex.UnlockProject, this._USB_Timeout_Commands_Cortex_UploadEnd, out input);

            //This could help, to fix the case that afterwards an error occured
            Thread.Sleep(50);


            if (err != null)
            {
                return new Error(_EC, 2, 29, err); //Avr: Unlocking project failed
            }

            if (input != Commands.Reply.FirmwareSuccess)
            {
                return new Error(_EC, 3, 29, input.ToString());//Avr: Unlocking project failed with this response: {0}
            }

            //This could help, to fix the case that afterwards an error occured
            Thread.Sleep(50);

            // Unlock Cortex 2
            err = this.StartCortexCommunication(CPU.Two);

            if (err != null)
            {
                return new Error(_EC, 4, 29, err); //Failed to unlock device
            }

            err = this.writeBulkCommand(Commands.Cortex.UnlockProject, this._USB_Timeout_Commands_Cortex_UploadEnd, out input);

            //This could help, to fix the case that afterwards an error occured
            Thread.Sleep(50);


            if (err != null)
            {
                return new Error(_EC, 5, 29, err);//Cortex 2: Unlocking project failed
            }

            if (input != Commands.Reply.FirmwareSuccess)
            {
                return new Error(_EC, 6, 29, input.ToString());//Cortex 2: Unlocking project failed with this response: {0}
            }

            bool isStopped = StopCortexCommunication();

            if (!isStopped)
            {
                return new Error(_EC, 7, 29);//Could not stop Cortex communication after unlocking project
            }

            //This could help, to fix the case that afterwards an error occured
            Thread.Sleep(50);

            return null;
        }

        /// <summary>
        /// Sends UploadEnd command to cortex
        /// </summary>
        /// <returns>returns null if no error</returns>
        public Error UploadEnd()
        {
            Command input;
            Error err;

            // Success is FirmwareSuccess, not Ack.
            err = this.writeBulkCommand(Commands.Cortex.UploadEnd, this._USB_Timeout_Commands_Cortex_UploadEnd, out input);

            //This could help, to fix the case that afterwards an error occured
            Thread.Sleep(50);

            if (err != null)
            {
                return new Error(_EC, 1, 29, err);//Error while sending "upload end" command
            }

            if (input != Commands.Reply.FirmwareSuccess)
            {
                return new Error(_EC, 2, 29, input.ToString());//Cortex: Unlocking project failed with this response: {0}
            }

            return null;
        }

        public bool StopCortexCommunication()
        {
            Command Input;

            // True only when the reset is acknowledged. As an interrupt command it also resets the
            // bootloader CPU to None.
            Error err = this.writeInterruptCommand(Commands.Avr.ResetBothCortex, this._USB_Timeout_DisplayCommand, out Input);

            //success only if no error and the reply is an acknowledge
            return err == null && Input == Commands.Reply.Ack;
        }

        public void AvrBootloader()
        {
            Command command;
            // The reply and any error are ignored.
            this.writeInterruptCommand(Commands.Avr.Bootloader, this._USB_Timeout_DisplayCommand, out command);
        }
        #endregion


        public string  FullProductInfoString()
        {
            // Example: "[2] Name", followed by the project label and name when a project name is
            // known.
            string expr1 = "[" + SessionNr + "] " + this.ProductName;
            if(this.ProjectName != null)
            {
                expr1 = expr1 + " " + Messages.Global.Get("Cyvofen_Id_Gui_UsbDeviceSelection_LabelProject") + " " + this.ProjectName.ProjectName;
            }

            return expr1; 
        }

        public void ViewCortexData()
        {
            Command input;
            // The reply is ignored. Like every interrupt command, this resets the bootloader CPU
            // to None.
            this.writeInterruptCommand(Commands.Avr.ViewCortexData, this._USB_Timeout_DisplayCommand, out input);
        }

        public void ViewPcData()
        {
            Command input;
            this.writeInterruptCommand(Commands.Avr.ViewPcData, this._USB_Timeout_DisplayCommand, out input);
        }

        #region Background Worker (Interrupt)

        #region backgroundworker callback round 2

        /// <summary>
        /// Runs on the task started by receiveStream. It always ends by setting StreamState to
        /// Idle, which Refresh, StopStreaming and StartCortexCommunication wait for. The stop
        /// command is sent before that. On failure, EventNewErrorData is raised as well.
        /// </summary>
        private void streamReceive(object requestedStream)
        {
            if (requestedStream is StreamMode)
            {
                var stpWatch = new System.Diagnostics.Stopwatch();
                stpWatch.Start();

                StreamMode mode = (StreamMode)requestedStream;

                if (Thread.CurrentThread.Name == null)
                {
                    Thread.CurrentThread.Name = "ReadStream_ConnectedDevice";
                }

                var deviceDataOk = false;

                if(startDeviceInfoStream(mode))
                {
                    if (processDeviceData(mode))
                    {
                        deviceDataOk = true;
                        stopDebugStream();
                        stpWatch.Stop();
                        Debug.Print("ConnectedDevice read stream end in " + stpWatch.ElapsedMilliseconds + " ms");
                    }
                }

                if (!deviceDataOk)
                {
                    stopDebugStream();
                    OnEventNewErrorData();
                    stpWatch.Stop();
                }
            }

            StreamState = StreamStates.Idle;
        }

        /// <summary>
        /// This function retries the USB communication until _USB_DeviceInfoStream_MaxCommunicationRetries communication tries have been failed!
        /// </summary>
        private void RetryCommunication(StreamMode mode, int communicationError)
        {
            // The device stream is stopped and the buffer cleared before the restart, so no bytes
            // of the aborted stream are parsed afterwards. For info streams the parsed data and
            // flag mask are reset too, so the new round starts empty.
            stopDebugStream();

            Thread.Sleep(5);

            _ReceivedData.Clear();

            if (mode != StreamMode.DeviceLiveDebugStream)
            {
                resetInfoStreamData();
            }

            // communicationError counts consecutive failures, starting at 1. With a limit of 3,
            // the stream is restarted after failures 1 and 2 and given up at 3. Live debug streams
            // are restarted without limit.
            if (mode == StreamMode.DeviceLiveDebugStream || communicationError < _USB_DeviceInfoStream_MaxCommunicationRetries)
            {
                System.Diagnostics.Debug.WriteLine(string.Format("\n RetryCommunication: Read DeviceInfoStream retry: {0} von {1}", communicationError, _USB_DeviceInfoStream_MaxCommunicationRetries));
                //restart stream
                startDeviceInfoStream(mode);
            }
            else
            {
                // Ends the loop in processDeviceData, which then returns false.
                this._ProcessStream = false;
                System.Diagnostics.Debug.WriteLine("\n RetryCommunication: Read DeviceInfoStream ABORT because MaxRetry reached");
            }
        }

        #endregion
        #region processDeviceData

        /// <summary>
        /// Reads header/body pairs from _ReceivedData. It stops when the info parser reports
        /// completion, when StopStreaming clears _ProcessStream, when the retry limit is reached,
        /// or when the overall timer fires. _StreamTimeout is -1 (Timeout.Infinite) for live debug,
        /// so that stream runs until stopped. Returns true only when processDeviceInfoStream
        /// reported all data.
        /// </summary>
        private bool processDeviceData(StreamMode mode)
        {
            var result = false;
            int communicationRetries = 0;

            var nextDataPacket = PacketIdent.WaitNextPacket;
            UInt16 packetSize = 0;

            if (mode != StreamMode.DeviceLiveDebugStream)
            {
                resetInfoStreamData();
            }

            bool timeout = false;
            bool noDataTimeout = false;
            bool noDataTimerArmed = false;

            // Armed only while a body is incomplete and disarmed once the body has been read. When
            // it fires, the stream is restarted through RetryCommunication and the retry count
            // grows.
            using (var noDataTimeoutTimer = new Timer(state =>
                {
                    noDataTimeout = true;
                }, null, Timeout.Infinite, Timeout.Infinite))
            using (var completeTimerOut = new Timer(state =>
            {
                timeout = true;
            }, 
            null, 
            this._StreamTimeout, 
            Timeout.Infinite))
            
                {
                    while (timeout == false && _ProcessStream == true)
                    {
                        if (nextDataPacket == PacketIdent.WaitNextPacket)
                        {
                            if (noDataTimeout != true)
                            {
                                if (this._ReceivedData.Count >= 3)
                                {
                                    byte[] headerData;
                                    this._ReceivedData.GetArray(3, out headerData);

                                    if (processPacketHeader(headerData, out nextDataPacket, out packetSize) == false)
                                    {
                                        System.Diagnostics.Debug.WriteLine("\n processDeviceData (WaitNextPacket) -> RetryCommunication(), Pos 1");
                                        // The counter goes back to 0 after every valid header or
                                        // complete body, so only consecutive failures count toward
                                        // the limit.
                                        RetryCommunication(mode, ++communicationRetries);
                                    }
                                    else
                                    {
                                        //Packet header is valid
                                        communicationRetries = 0;
                                    }
                                }
                                else
                                {
                                    System.Threading.Thread.Sleep(1);
                                }
                            }
                            else
                            {
                                System.Diagnostics.Debug.WriteLine("\n processDeviceData (WaitNextPacket) -> RetryCommunication(), Pos 2");
                                RetryCommunication(mode, ++communicationRetries);
                                noDataTimeout = false;
                                noDataTimerArmed = false;
                            }
                        }
                        else if (nextDataPacket == PacketIdent.DeviceInfoStream)
                        {
                            if (noDataTimeout != true)
                            {
                                if (this._ReceivedData.Count >= packetSize)
                                {
                                    byte[] data;
                                    this._ReceivedData.GetArray(packetSize, out data);
                                    if (processDeviceInfoStream(data, mode) == true)
                                    {
                                        this._ProcessStream = false;
                                        result = true;
                                    }
                                    nextDataPacket = PacketIdent.WaitNextPacket;
                                    communicationRetries = 0;

                                    noDataTimeoutTimer.Change(Timeout.Infinite, Timeout.Infinite);
                                    noDataTimerArmed = false;
                                }
                                else
                                {
                                    if (!noDataTimerArmed)
                                    {
                                        noDataTimeoutTimer.Change(_USB_Timeout_DeviceInfoStreamCompleted, Timeout.Infinite);
                                        noDataTimerArmed = true;
                                    }
                                    System.Threading.Thread.Sleep(1);
                                }
                            }
                            else
                            {
                                System.Diagnostics.Debug.WriteLine("\n processDeviceData (DeviceInfoStream) -> RetryCommunication()");
                                RetryCommunication(mode, ++communicationRetries);
                                nextDataPacket = PacketIdent.WaitNextPacket;
                                noDataTimeout = false;
                                noDataTimerArmed = false;
                            }
                        }
                        else if (nextDataPacket == PacketIdent.LiveDebugStream)
                        {
                            if (noDataTimeout != true)
                            {
                                if (this._ReceivedData.Count >= packetSize)
                                {
                                    byte[] data;
                                    this._ReceivedData.GetArray((int)packetSize, out data);

                                    List<byte> tempDataList = new List<byte>();
                                    tempDataList.AddRange(data);

                                    processLiveDebugStream(tempDataList);
                                    nextDataPacket = PacketIdent.WaitNextPacket;
                                    communicationRetries = 0;
                                    noDataTimeoutTimer.Change(Timeout.Infinite, Timeout.Infinite);
                                    noDataTimerArmed = false;
                                }
                                else
                                {
                                    if (!noDataTimerArmed)
                                    {
                                        noDataTimeoutTimer.Change(_USB_Timeout_LiveDebugStreamCompleted, Timeout.Infinite);
                                        noDataTimerArmed = true;
                                    }
                                    System.Threading.Thread.Sleep(1);
                                }
                            }
                            else
                            {
                                System.Diagnostics.Debug.WriteLine("\n processDeviceData (DeviceInfoStream) -> RetryCommunication)");
                                RetryCommunication(mode, ++communicationRetries);
                                nextDataPacket = PacketIdent.WaitNextPacket;
                                noDataTimeout = false;
                                noDataTimerArmed = false;
                            }
                        }
                    }
                }

            // Raised whenever an error module was parsed in this run, also on success, so
            // EventNewErrorData listeners can read ErrorData.
            if ((ReceivedPacketsBitMasks & kErrorData_Received) > 0)
            {
                System.Diagnostics.Debug.WriteLine("\n processDeviceData (DeviceInfoStream) -> ErrorData empfangen!");
                OnEventNewErrorData();
         }

            return result;
        }

        /// <summary>
        /// The header is 3 bytes: the packet tag, then a UInt16 body length in BitConverter's byte
        /// order. Example: AA 0C 00 announces a 12-byte info packet. Info packets shorter than 12
        /// bytes are rejected because the cycle time is read at offsets 10-11. Live debug packets
        /// of any length, including 0, are accepted. Any other tag returns false and leaves
        /// nextPacket at WaitNextPacket.
        /// </summary>
        private bool processPacketHeader(byte[] data, out PacketIdent nextPacket, out UInt16 packetSize)
        {
            packetSize = 0;
            nextPacket = PacketIdent.WaitNextPacket;

            if (data.Length == 3)
            {
                packetSize = BitConverter.ToUInt16(data, 1);

                if (data[0] == (byte)PacketIdent.DeviceInfoStream)
                {
                    if (packetSize >= 12)
                    {
                        nextPacket = PacketIdent.DeviceInfoStream;
                        return true;
                    }
                }
                else if (data[0] == (byte)PacketIdent.LiveDebugStream)
                {
                    nextPacket = PacketIdent.LiveDebugStream;
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Writes the fields directly, so ProductName is not updated and no events fire.
        /// </summary>
        private void resetInfoStreamData()
        {
            ReceivedPacketsBitMasks = 0;
            _ListDeviceUId = new List<byte>();
            _ListErrorData = new List<byte>();
            _ListProjectId = new List<byte>();
            _ListProjectName = new List<byte>();
            _ListSystemBusError = new List<byte>();

            _DeviceState = ConnectedDeviceState.None;
            _DeviceUniqueId = null;
            _CompatibleDevices = new List<uint>();
            _SystemBusError = null;
            _ProjectId = null;
            _ProjectName = null;
            _ErrorData = null;
        }

        /// <summary>
        /// Processes one packet of the device info stream
        /// </summary>
        /// <param name="data">packet data</param>
        /// <param name="mode">requested stream mode</param>
        /// <returns>true when all awaited data has been received</returns>
        private bool processDeviceInfoStream(byte[] data, StreamMode mode)
        {
            bool gotAllData = false;

            //Extract cycle time
            const int CycleTimeOffset = 10;
            // Bytes 10-11 hold the cycle time in steps of one half, so raw 7 gives 3.5. Only
            // values of at least 0.5 can become the minimum, so raw 0 is ignored. Only values up
            // to 1000 (raw 2000) can become the maximum. A live debug start resets both, so the
            // first valid value becomes the minimum.
            float cycleTime = BitConverter.ToUInt16(data, CycleTimeOffset) / 2.0f;
            bool detectedMinMax = false;
            if (cycleTime >= 0.5 && cycleTime < _MinCycleTime)
            {
                _MinCycleTime = cycleTime;
                detectedMinMax = true;
            }
            else if (cycleTime <= 1000 && cycleTime > _MaxCycleTime)
            {
                _MaxCycleTime = cycleTime;
                detectedMinMax = true;
            }
            if (detectedMinMax == true)
            {
                OnEventCycleTimeChanged(this, _MinCycleTime, _MaxCycleTime);
            }


            // In live debug mode only the cycle time is taken from info packets. The data bytes
            // are ignored and the method returns false.
            if (mode == StreamMode.DeviceInfoStream || mode == StreamMode.DeviceInfoStreamWithErrorModul)
            {
                const int DeviceStateOffset = 0;
                const int DataIdOffset = 8;
                const int DataOffset = 9;

                // Byte 0 is the device state. A value not defined in ConnectedDeviceState becomes
                // None.
                byte deviceState = data[DeviceStateOffset];

                if (Enum.IsDefined(typeof(ConnectedDeviceState), (int)deviceState))
                {
                    _DeviceState = (ConnectedDeviceState)Enum.ToObject(typeof(ConnectedDeviceState), deviceState);
                }
                else
                {
                    _DeviceState = ConnectedDeviceState.None;
                }

                byte paramIdent = data[DataIdOffset];
                byte paramValue = data[DataOffset];

                // Each info packet carries one data byte at offset 9, tagged by the byte at offset
                // 8. A known tag starts a new item in three steps. First its own list is emptied.
                // Then processReceivedData finishes whatever the previous item collected. Only
                // then is the tag's first byte stored. processReceivedData empties every list it
                // looks at, on success and on failure, so at most one list holds bytes at any
                // time.
                switch (paramIdent)
                {
                    case ((byte)DataIdent.DeviceUId):
                        _ListDeviceUId.Clear();
                        gotAllData = processReceivedData(mode);
                        _ListDeviceUId.Add(paramValue);
                        break;
                    case ((byte)DataIdent.ErrorData):
                        _ListErrorData.Clear();
                        gotAllData = processReceivedData(mode);
                        _ListErrorData.Add(paramValue);
                        break;
                    case ((byte)DataIdent.ProjectId):
                        _ListProjectId.Clear();
                        gotAllData = processReceivedData(mode);
                        _ListProjectId.Add(paramValue);
                        break;
                    case ((byte)DataIdent.ProjectName):
                        _ListProjectName.Clear();
                        gotAllData = processReceivedData(mode);
                        _ListProjectName.Add(paramValue);
                        break;
                    case ((byte)DataIdent.SystemBusError):
                        _ListSystemBusError.Clear();
                        gotAllData = processReceivedData(mode);
                        _ListSystemBusError.Add(paramValue);
                        break;
                    default: //keine identifizierten Daten

                        // Any other tag value is a continuation byte and is appended to the one
                        // list still collecting. If no list is collecting (no known tag since the
                        // last reset), the byte is dropped.
                        List<byte> dataList =
                            _ListDeviceUId.Count > 0 ? _ListDeviceUId :
                            _ListErrorData.Count > 0 ? _ListErrorData :
                            _ListProjectId.Count > 0 ? _ListProjectId :
                            _ListProjectName.Count > 0 ? _ListProjectName :
                            _ListSystemBusError.Count > 0 ? _ListSystemBusError :
                            null;

                        if (dataList != null)
                        {
                            dataList.Add(paramValue);
                        }


                        break;
                }
            }

            return gotAllData;
        }


        /// <summary>
        /// Parses whatever item has been collected and sets its flag in ReceivedPacketsBitMasks.
        /// Returns true when a full round has been seen. That happens either when the device UID
        /// arrives a second time or when the mask holds every expected flag. In DeviceInfoStream
        /// mode the mask must equal 1+2+4+8 = 15; with the error module it must equal 31. The
        /// comparison is exact, so an error module arriving in plain mode gives 31, and completion
        /// then relies on the repeated UID.
        /// </summary>
        private bool processReceivedData(StreamMode mode)
        {
            bool gotAllData = false;

            //DeviceUid
            if (_ListDeviceUId.Count > 0)
            {
                try
                {

                    // Needs at least 12 bytes. The last 8 are discarded, the first 4 are this
                    // device's UID, and every further 4 bytes are one compatible device UID, with
                    // duplicates skipped. Example: 20 bytes leave 12, giving the own UID plus two
                    // compatible UIDs. A remainder not divisible by 4 makes GetRange throw. The
                    // catch then empties the list, but DeviceUniqueId and the compatible UIDs
                    // already added are kept.
                    if (_ListDeviceUId.Count < 12)
                    {
                        throw new InvalidOperationException("Device Uid lenght too small: " + _ListDeviceUId.Count);
                    }
                    _ListDeviceUId.RemoveRange(_ListDeviceUId.Count - 8, 8);

                    int offset = 0;

                    int deviceUidSize = 4;
                    // Goes through the property setter, so ProductName is looked up again in
                    // _BaseDevices.
                    DeviceUniqueId = BitConverter.ToUInt32(_ListDeviceUId.GetRange(offset, deviceUidSize).ToArray(), 0);
                    offset += deviceUidSize;

                    while (offset < _ListDeviceUId.Count())
                    {
                        uint compatibleDeviceUid = BitConverter.ToUInt32(_ListDeviceUId.GetRange(offset, deviceUidSize).ToArray(), 0);

                        if (!CompatibleDevices.Contains(compatibleDeviceUid))
                        {
                            CompatibleDevices.Add(compatibleDeviceUid);
                        }

                        offset += deviceUidSize;
                    }

                    _ListDeviceUId.Clear();
                    System.Diagnostics.Debug.WriteLine("\n DeviceUID has been set " + ReceivedPacketsBitMasks);
                    // Evaluated before the flag is set. It is true only if the UID was already
                    // received in this round, which marks one full cycle of the stream.
                    gotAllData = (ReceivedPacketsBitMasks & kDeviceUID_Received) > 0 ? true : false;
                    ReceivedPacketsBitMasks |= kDeviceUID_Received;
                }
                catch
                {
                    _ListDeviceUId.Clear();
                }
            }

            //ProjectId
            if (_ListProjectId.Count > 0)
            {
                try
                {
                    // Exactly 28 bytes. Any other length drops the item and leaves its flag clear.
                    if (_ListProjectId.Count != 29 - 1)
                    {
                        //29 = Lenght of ProjectIdModule header/data + 1         
                        throw new InvalidOperationException("Device project id lenght wrong: " + _ListProjectId.Count);
                    }


                    _ProjectId = new ProjectIdModule(_ListProjectId.ToArray(),ProjectIdModule.SourceType.BinaryData);
                    _ListProjectId.Clear();
                    System.Diagnostics.Debug.WriteLine("\n ProjectId has been set " + ReceivedPacketsBitMasks);
                    ReceivedPacketsBitMasks |= kProjectId_Received;
                }
                catch
                {
                    _ListProjectId.Clear();
                }
            }

            //ProjectName
            if (_ListProjectName.Count > 0)
            {
                try
                {
                    //10(numOfChars) + 1(NoProject) = 11 <- wenn keine ProjectID übertragen wurde
                    //10(numOfChars) + 3(ProjectID)+ 1(NoProject) = 14 <- wenn ProjectID mit übertragen wurde

                    if (_ListProjectName.Count < 11)
                    {
                        //x = Lenght of ProjectNameModule header/data + 1
                        throw new InvalidOperationException("Device project name lenght wrong: " + _ListProjectName.Count);
                    }
                    // All collected bytes, 11 or more, are passed to ProjectNameModule.
                    _ProjectName = new ProjectNameModule(_ListProjectName.ToArray());
                    _ListProjectName.Clear();
                    System.Diagnostics.Debug.WriteLine("\n ProjectName has been set " + ReceivedPacketsBitMasks);
                    ReceivedPacketsBitMasks |= kProjectName_Received;
                }
                catch
                {
                    _ListProjectName.Clear();
                }
            }

            //SystemBusError
            if (_ListSystemBusError.Count > 0)
            {
                try
                {
                    const int SystemBusErrorSize = 4;

                    // Exactly 4 bytes, read as one UInt32 in BitConverter's byte order.
                    if (_ListSystemBusError.Count != SystemBusErrorSize)
                    {
                        throw new InvalidOperationException("Device bus error lenght wrong: " + _ListSystemBusError.Count);
                    }
                    _SystemBusError = BitConverter.ToUInt32(_ListSystemBusError.ToArray(), 0);
                    _ListSystemBusError.Clear();
                    System.Diagnostics.Debug.WriteLine("\n SystemBusError has been set " + ReceivedPacketsBitMasks);
                    ReceivedPacketsBitMasks |= kSystemBusError_Received;

                }
                catch
                {
                    _ListSystemBusError.Clear();
                }
            }

            //Errordata
            if (_ListErrorData.Count > 0)
            {
                try
                {
                    // The error module must be exactly 1024 bytes; otherwise ErrorData is not
                    // replaced in this round.
                    if (_ListErrorData.Count != 1024)
                    {
                        throw new InvalidOperationException("Device error module lenght wrong: " + _ListErrorData.Count);
                    }
                    ErrorData = new ErrorModule(_ListErrorData.ToArray());
                    _ListErrorData.Clear();
                    System.Diagnostics.Debug.WriteLine("\n ErrorData has been set " + ReceivedPacketsBitMasks);
                    ReceivedPacketsBitMasks |= kErrorData_Received;
                }
                catch
                {
                    _ListErrorData.Clear();
                }
            }

            if (gotAllData)
            {    //sobald ein Eintrag 2x befüllt wird, gibt es keine neuen Daten mehr
                return true;
            }

            if (mode == StreamMode.DeviceInfoStream)
            {
                return (ReceivedPacketsBitMasks == kDeviceUID_Received + kProjectId_Received + kProjectName_Received +
                    kSystemBusError_Received);
            }
            else
            {
                return (ReceivedPacketsBitMasks == kDeviceUID_Received + kProjectId_Received + kProjectName_Received +
                    kSystemBusError_Received + kErrorData_Received);
            }
        }

        /// <summary>
        /// Packet layout: UInt16 timer byte count, the timer bytes, UInt16 merker byte count, the
        /// merker bytes. Example: 08 00, 8 timer bytes, 04 00, 4 merker bytes make 16 bytes, and
        /// both parts are committed. A part is committed only when all of these hold: its count is
        /// above 0 and a multiple of 4, _DebugDataUsb exists, and the whole packet was consumed
        /// exactly.
        /// </summary>
        private void processLiveDebugStream(List<byte> data)
        {
            var byteIndex = 0;
            byte[] timerData = null;
            byte[] merkerData = null;

            var newSoftTimer = false;
            var newMerker = false;

            //Soft Timers
            UInt16 timersToRead;
            if (byteIndex + 2 <= data.Count)
            {
                byte[] rawData = new byte[2];
                data.CopyTo(byteIndex, rawData, 0, 2);
                timersToRead = BitConverter.ToUInt16(rawData, 0);
                byteIndex += 2;

                if (byteIndex + timersToRead <= data.Count)
                {
                    timerData = new byte[timersToRead];
                    data.CopyTo(byteIndex, timerData, 0, timersToRead);
                    byteIndex += timersToRead;

                    if (timersToRead > 0 && timersToRead % 4 == 0 && _DebugDataUsb != null)
                    {
                        // we have a new soft timer update - it's multiple of 4 (1 soft timer)
                        newSoftTimer = true;
                    }

                    //Merkers
                    UInt16 merkerCount;
                    if (byteIndex + 2 <= data.Count)
                    {
                        byte[] rawData2 = new byte[2];
                        data.CopyTo(byteIndex, rawData2, 0, 2);
                        merkerCount = BitConverter.ToUInt16(rawData2, 0);
                        byteIndex += 2;

                        if (byteIndex + merkerCount <= data.Count)
                        {
                            merkerData = new byte[merkerCount];
                            data.CopyTo(byteIndex, merkerData, 0, merkerCount);
                            byteIndex += merkerCount;

                            if (merkerCount > 0 && merkerCount % 4 == 0 && _DebugDataUsb != null)
                            {
                                // we have a new merker update - it's multiple of 4 (4 merkers)
                                newMerker = true;
                            }
                        }
                    }
                }
            }

            //remove read data from the left
            var numOfDataToRemove = data.Count - byteIndex;
            // Leftover bytes after the merker block mean the packet does not fit the layout.
            // Nothing is committed and the leftover count is passed to _ReceivedData.Remove.
            if (numOfDataToRemove == 0)
            {
                if (!newSoftTimer)
                {
                    System.Diagnostics.Debug.WriteLine("No Timers updated");
                }
                else
                {
                    ((DebugDataUsb)_DebugDataUsb).CommitNewSoftTimer(timerData);
                }

                if (!newMerker)
                {
                    System.Diagnostics.Debug.WriteLine("No Memory updated");
                }
                else
                {
                    ((DebugDataUsb)_DebugDataUsb).CommitNewMerker(merkerData);
                }
            }
            else if (numOfDataToRemove > 0)
            {
                _ReceivedData.Remove(numOfDataToRemove);
            }
        }
        #endregion

        /// <summary>
        /// Starts a stream only when Idle; otherwise the request is dropped. The state is set
        /// before the task starts, and EventStreamStateChanged is raised on the calling thread. A
        /// fault in the task is logged and resets the state to Idle, so loops waiting for Idle can
        /// end.
        /// </summary>
        private void receiveStream(StreamMode mode)
        {
            if (StreamState == StreamStates.Idle)
            {
                _ProcessStream = true;

                switch (mode)
                {
                    case StreamMode.DeviceInfoStream:
                        StreamState = StreamStates.Refresh;
                        break;
                    case StreamMode.DeviceLiveDebugStream:
                        StreamState = StreamStates.LiveDebug;
                        break;
                    case StreamMode.DeviceInfoStreamWithErrorModul:
                        StreamState = StreamStates.RefreshWithErrorData;
                        break;
                }

                Task.Factory.StartNew(() => this.streamReceive(mode)).ContinueWith((
                t => {
                    t.Exception.Handle((e) =>
                    {
                        StreamState = StreamStates.Idle;
                        Log.Global.AddException(e, false);
                        return true;
                    });
                }), TaskContinuationOptions.OnlyOnFaulted);
            }
        }
        #endregion

        /// <summary>
        /// Create a usb device, open it and create endpoints to read and write usb commands.
        /// </summary>
        /// <param name="usbDev">Connected usb device.</param>
        private void create(IUsbDevice usbDev)
        {
            string symbolicName = "";
            var indexOf = 0;
            try
            {
                symbolicName = usbDev.UsbRegistryInfo.SymbolicName;
                // The symbolic name is cut to start at "USB". Without "USB", Remove(0, -1) throws
                // and construction fails with error 1/2.
                indexOf = symbolicName.IndexOf("USB");
                _SymbolicName = symbolicName.Remove(0, indexOf);

                // The device is opened, configuration 1 set and interface 0 claimed before any
                // endpoint is opened.
                usbDev.Open();
                usbDev.SetConfiguration(1);
                usbDev.ClaimInterface(0);
            }
            catch (Exception e)
            {
                var list = new List<string>();
                list.Add(e.Message);
                if (_SymbolicName != null)
                {
                    list.Add(_SymbolicName);
                }
                else
                {
                    list.Add("unresolved");
                }
                throw new FE_ErrorException(new Error(_EC, 1, 2, list));
                //Existing USB device could not be integrated. Windows message: {0}. Additional Info: {1}
            }

            try
            {
                // Ep01/Ep02 are interrupt out/in for display commands with one-byte replies.
                // Ep03/Ep04 are bulk out/in for the cortex. Ep04 is read through DataReceived into
                // _ReceivedData, the source of every bulk reply and stream. Any exception in this
                // block, including the closed-device case, becomes error 1/3.
                if (usbDev.IsOpen)
                {
                    // Create endpoints
                    this._EpWriterInterruptAvr = usbDev.OpenEndpointWriter(WriteEndpointID.Ep01, EndpointType.Interrupt);
                    this._EpReaderInterruptAvr = usbDev.OpenEndpointReader(ReadEndpointID.Ep02, 8, EndpointType.Interrupt);
                    this._EpWriterBulkCortex = usbDev.OpenEndpointWriter(WriteEndpointID.Ep03, EndpointType.Bulk);
                    this._EpReaderBulkCortex = usbDev.OpenEndpointReader(ReadEndpointID.Ep04, 3000, EndpointType.Bulk);

                    // The handler is attached before reading is enabled.
                    this._EpReaderBulkCortex.DataReceived += new EventHandler<EndpointDataEventArgs>(handler_CortexDataReceived);
                    this._EpReaderBulkCortex.DataReceivedEnabled = true;

                    //hightest session nr plus one, start with "1"
                    _sessionNr = getNewUDID();
                    //bcd versions will be send to power module, so there are no letters to be seen
                    SetDeviceNumber(this._sessionNr, true, false);

                    // Assign the device to this global instance
                    this._UsbDevice = usbDev;
                }
                else
                {
                    //Could not establish connection to Gamma 1.1 device. (UID: Error) 
                    throw new FE_ErrorException(new Error(_EC, 1, 2, _SymbolicName));
                }

            }
            catch (Exception)
            {
                //Could not create endpoints for Gamma 1.1 device. (UID: Error) "
                throw new FE_ErrorException(new Error(_EC, 1, 3, _SymbolicName));
            }
        }

        /// <summary>
        /// reserves a new session id for this device to represent in power module
        /// </summary>
        /// <returns>the reserved session id</returns>
        private ushort getNewUDID()
        {
            // Returns the lowest number from 1 that is not in the static list; with {1, 2, 4} it
            // returns 3. The list is shared by all instances, and deleteOwnUDID frees the number
            // on dispose.
            ushort highestNrPlus1 = 1;
            bool nrIsInUse = false;
            if (_UDID_LIST.Count > 0)
            {
                do
                {
                    nrIsInUse = false;
                    foreach (UInt16 nr in _UDID_LIST)
                    {
                        if (nr == highestNrPlus1)
                        {
                            //schon enthalten, nr +1
                            ++highestNrPlus1;
                            nrIsInUse = true;
                            break;
                        }
                    }
                }
                while (nrIsInUse == true);
            }

            _UDID_LIST.Add(highestNrPlus1);

            return highestNrPlus1;
        }


        /// <summary>
        /// Splits i into tens and units: 23 gives 2 and 3, and 7 gives 0 and 7. A tens digit of 10
        /// or more (i &gt;= 100) or negative digits fall to the default values. Every table value
        /// has bit 0 clear, so the increments below set only bit 0. The frame is 4 bytes: two
        /// command bytes, then the two digits.
        /// </summary>
        public void SetDeviceNumber(int i, bool punktDigit1, bool punktDigit2)
        {

            int ziffer1 = i / 10;
            int ziffer2 = i % 10;

            Command command = Commands.Avr.SetDisplay;
            byte[] message = new byte[4];
            command.Value.CopyTo(message, 0);


            switch (ziffer1)
            {
                case 0:
                    message[2] = 0;
                    break;
                case 1:
                    message[2] = 0b01100000;
                    break;
                case 2:
                    message[2] = 0b11011010;
                    break;
                case 3:
                    message[2] = 0b11110010;
                    break;
                case 4:
                    message[2] = 0b01100110;
                    break;
                case 5:
                    message[2] = 0b10110110;
                    break;
                case 6:
                    message[2] = 0b10111110;
                    break;
                case 7:
                    message[2] = 0b11100100;
                    break;
                case 8:
                    message[2] = 0b11111110;
                    break;
                case 9:
                    message[2] = 0b11110110;
                    break;
                default:
                    message[2] = 0b11001110;
                    break;
            }

            switch (ziffer2)
            {
                case 0:
                    message[3] = 0;
                    break;
                case 1:
                    message[3] = 0b01100000;
                    break;
                case 2:
                    message[3] = 0b11011010;
                    break;
                case 3:
                    message[3] = 0b11110010;
                    break;
                case 4:
                    message[3] = 0b01100110;
                    break;
                case 5:
                    message[3] = 0b10110110;
                    break;
                case 6:
                    message[3] = 0b10111110;
                    break;
                case 7:
                    message[3] = 0b11100100;
                    break;
                case 8:
                    message[3] = 0b11111110;
                    break;
                case 9:
                    message[3] = 0b11110110;
                    break;
                default:
                    message[3] = 0b10011100;
                    break;
            }

            if (punktDigit1)
            {
                message[2]++;
            }

            if (punktDigit2)
            {
                message[3]++;
            }

            Command input;
            writeInterruptCommand(new Command(message), _USB_Timeout_DisplayCommand, out input);
            Thread.Sleep(10);
        }

        #region write and response
        /// <summary>
        /// Send data to Gamma according to a specific command type. Wait for acknowledge message from Gamma. Error is thrown if timeout is reached or Gamma doesn't acknowledge the command that was sent.
        /// </summary>
        /// <param name="command">Command object containing type of request (Interrupt OUT or Buld OUT) and data to send</param>
        /// <param name="replyFromDisplay">returns Command, if write-and-response command was succesfull, including type of answer and data</param>
        private Error writeInterruptCommand(Command command, int timeout, out Command replyFromDisplay)
        {
            // Writes to Ep01, then reads exactly one reply byte from Ep02; both steps use the same
            // timeout. The read buffer has the endpoint's max packet size, but only its first byte
            // is used.
            replyFromDisplay = null;
            int transferred = 0;

            ErrorCode ec = this._EpWriterInterruptAvr.Write(command.Value, timeout, out transferred);

            if (ec != ErrorCode.None)
            {
                return new Error(_EC, 1, 5, ec.ToString());//Error while writing interrupt to device: {0}
            }

            if (command.Value.Length != transferred)
            {
                return new Error(_EC, 2, 5);//not all bytes to send where transmitted
            }

            //defined read lenght is 8 bytes, but we always wait for 1 byte.
            byte[] readBuffer = new byte[this._EpReaderInterruptAvr.EndpointInfo.Descriptor.MaxPacketSize];

            ec = this._EpReaderInterruptAvr.Read(readBuffer, 0, 1, timeout, out transferred);

            if (ec != ErrorCode.None)
            {
                return new Error(_EC, 3, 5, ec.ToString());//Error while reading response from device: {0}
            }

            if (transferred != 1)
            {
                return new Error(_EC, 4, 5);//Received amount of bytes not conform to inital command (at least 1 byte)
            }

            // Side effect of every exchange that gets its reply byte. Only the two bootloader
            // switch commands set the bootloader CPU; every other interrupt command resets it to
            // None, including stop stream, display and view commands. EraseFullFlash and
            // WriteFirmware check this value, so the switch must be the last interrupt command
            // before them. It is set whatever the reply byte is.
            if (command == Commands.Avr.BootloaderCortexCpu1)
            {
                this._ConnectedToCortexBootloader = ConnectedCpu.One;
            }
            else if (command == Commands.Avr.BootloaderCortexCpu2)
            {
                this._ConnectedToCortexBootloader = ConnectedCpu.Two;
            }
            else
            {
                this._ConnectedToCortexBootloader = ConnectedCpu.None;
            }

            byte[] data = new byte[1];
            data[0] = readBuffer[0];
            replyFromDisplay = new Command(data);
            return null;
        }

        /// <summary>
        /// Streams module or firmware data over Ep03 in chunks of at most 5120 bytes. The write
        /// timeout is 2 ms per byte, so a full chunk gets 10240 ms. After each chunk the cortex
        /// must send the buffer-ready byte within 10 s. An overflow byte throws
        /// InvalidOperationException, and any other byte returns FirmwareError. The write's
        /// ErrorCode is not checked; only the transferred count decides.
        /// </summary>
        private Command writeBulk(byte[] byteArray)
        {
            int current = 0;
            int transferred;
            int currByteCount;
            int currTimeOut;

            do
            {
                // Write max. 8 Blocks at a time

                currByteCount = byteArray.Length - current;
                currByteCount = currByteCount <= 5120 ? currByteCount : 5120;
                currTimeOut = currByteCount * 2;

                //transferred gets set to number of written bytes here, stating how many where actually written
                this._EpWriterBulkCortex.Write(byteArray, current, currByteCount, currTimeOut, out transferred);

                current += transferred;

                // Not all bytes successfully written
                if (currByteCount != transferred)
                {
                    return Commands.Reply.FirmwareTimeout;
                }

                bool timeout = false;

                using (var timer = new Timer(T => timeout = true, null, 10000, Timeout.Infinite))  // Start timer to listen for timeout
                {
                    while (!timeout)
                    {
                        byte responseFromCortex = 0;

                        if (_ReceivedData.Count > 0)
                        {
                            if (_ReceivedData.Get(out responseFromCortex) == true)
                            {
                                if (responseFromCortex == Commands.Reply.CortexReceiveBufferOverflow.Value[0])
                                {
                                    //Cortex meldet receive buffer overflow.
                                    throw new InvalidOperationException("Device buffer overflow");
                                }

                                if (responseFromCortex == Commands.Reply.CortexReceiveBufferReady.Value[0])
                                {
                                    break;// continue with new package
                                }
                                else
                                {
                                    return Commands.Reply.FirmwareError;
                                }
                            }
                        }

                        System.Threading.Thread.Sleep(1);
                    }
                }

                if (timeout)
                {
                    return Commands.Reply.FirmwareTimeout;
                }
            }
            while (current < byteArray.Length);

            // All data transmitted without error

            // EXPLO-77 Wait for potential reply of firmware
            System.Threading.Thread.Sleep(50);

            // Read potential firmware message
            bool timeout2 = false;

            // After the last chunk, waits up to 2 s for the firmware's reply. Buffer-ready bytes
            // are skipped, and the first other byte is returned as a one-byte Command. If no such
            // byte arrives, FirmwareTimeout is returned.
            using (var timer = new Timer(T => timeout2 = true, null, 2000, Timeout.Infinite))  // Start timer to listen for timeout
            {

                while (!timeout2)
                {
                    byte responseFromCortex = 0;

                    if (_ReceivedData.Count > 0)
                    {
                        if (_ReceivedData.Get(out responseFromCortex) == true)
                        {
                            if (responseFromCortex == Commands.Reply.CortexReceiveBufferOverflow.Value[0])
                            {
                                //Cortex meldet receive buffer overflow.
                                throw new InvalidOperationException("Device buffer overflow");
                            }

                            if (responseFromCortex != Commands.Reply.CortexReceiveBufferReady.Value[0])
                            {
                                return new Command(new Byte[] { responseFromCortex });
                            }
                        }
                    }
                    System.Threading.Thread.Sleep(1);
                }
            }
            return Commands.Reply.FirmwareTimeout;
        }

        /// <summary>
        /// Sends one command frame over Ep03 and takes the first byte arriving on Ep04 as the
        /// reply. The buffer is cleared first so leftovers are not taken as the reply. For read
        /// commands the payload follows the reply in _ReceivedData and stays there for the caller.
        /// On timeout the reply is null and error 3/7 is returned. An overflow byte gives error 2/7
        /// with the reply set.
        /// </summary>
        private Error writeBulkCommand(Command command, int timeout, out Command replyFromFirmware)
        {
            replyFromFirmware = null;

            //clear buffer first
            while (_ReceivedData.Count > 0)
            {
                _ReceivedData.Clear();
            }

            // send profile command
            int transferred;

            ErrorCode ec = this._EpWriterBulkCortex.Write(command.Value, _USB_Timeout_writeBulkCommand, out transferred);

            if (ec != ErrorCode.None)
            {
                return new Error(_EC, 4,  7, ec.ToString());//Error while writing bulk command: {0}
            }

            if (command.Value.Length != transferred)
            {
                return new Error(_EC, 1,  7); //not all bytes to send where transmitted
            }

            //wait for response,
            //on 1 lenght per package and continue waiting until max_package_size is reached or other indicator is detected
            //this could happen in two cases:
            // 1 - the device transmitted a command, e.g. (e2 == format complete / e3 == format failed)
            // 2 - a read command was send, so the device starts transmitting read data

            bool timeoutReached = false;

            Error retVal = null;

            using (var timer = new Timer(T => timeoutReached = true, null, timeout, Timeout.Infinite))  // Start timer to listen for timeout
            {
                List<byte> byteList = new List<Byte>();

                while (!timeoutReached)
                {
                    byte received = 0;

                    if (_ReceivedData.Count > 0)
                    {
                        if (_ReceivedData.Get(out received) == true)
                        {
                            byteList.Add(received);
                            // The loop breaks after the first byte, so the reply always holds
                            // exactly one byte.
                            replyFromFirmware = new Command(byteList.ToArray());

                            if (replyFromFirmware == Commands.Reply.CortexReceiveBufferOverflow)
                            {
                                retVal = new Error(_EC, 2,  7);//Cortex meldet receive buffer overflow.
                                break;
                            }
                            break;
                        }
                    }
                    System.Threading.Thread.Sleep(1);
                }
            }

            //nur wenn Result noch NULL ist, nach allg. Timeout Error prüfen.
            if(retVal==null)
            {
                if (timeoutReached)
                {
                    retVal = new Error(_EC, 3,  7);//Communication runs into a timeout
                }
            }
            return retVal;
        }

        #endregion

        #region private methods
        /// <summary>
        /// Removes and dispoeses the own udid from static udid list.
        /// </summary>
        private void deleteOwnUDID()
        {
            // getNewUDID keeps numbers unique, so at most one entry matches.
            if(_UDID_LIST != null)
            {
                if(_UDID_LIST.Count > 0)
                {
                    for (ushort i = 0; i < _UDID_LIST.Count; i++)
                    {
                        if (_UDID_LIST[i] == _sessionNr)
                        {
                            _UDID_LIST.RemoveAt(i);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts standard debug stream or back light debug stream
        /// </summary>
        /// <param name="mode">Stream operation</param>
        /// <returns>Result of operation</returns>
        private bool startDeviceInfoStream(StreamMode mode)
        {
            bool result = false;

            // Cleared before the start command so only bytes of this stream are parsed. The
            // overall timeout is chosen per mode. Live debug has none; it also resets the min/max
            // cycle time and raises the event with float.MaxValue and 0. Returns true only on Ack.
            this._ReceivedData.Clear();

            Command debugStreamStart = null;
            Command input;

            switch (mode)
            {
                case StreamMode.DeviceInfoStream:
                    debugStreamStart = Commands.Avr.StartDebugStandardStream;
                    this._StreamTimeout = this._USB_Timeout_GetDeviceInfoStream;
                    break;
                case StreamMode.DeviceInfoStreamWithErrorModul:
                    debugStreamStart = Commands.Avr.StartDebugStreamWithErrorModul;
                    this._StreamTimeout = this._USB_Timeout_GetDeviceInfoStreamWithErrorModul;
                    break;
                case StreamMode.DeviceLiveDebugStream:
                    debugStreamStart = Commands.Avr.StartDebugExtendedStream;
                    this._StreamTimeout = Timeout.Infinite;
                    //set Cycle time back to start values and call OnEvent to get GUI update
                    this._MinCycleTime = float.MaxValue;
                    this._MaxCycleTime = 0;
                    OnEventCycleTimeChanged(this, _MinCycleTime, _MaxCycleTime);
                    break;
                default:
                    break;
            }

            if (debugStreamStart != null)
            {
                Error err = this.writeInterruptCommand(debugStreamStart, this._USB_Timeout_DisplayCommand, out input);

                if (err == null && input == Commands.Reply.Ack)
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Stops debug stream.
        /// </summary>
        /// <returns>true if the device acknowledged the stop</returns>
        private bool stopDebugStream()
        {
            // Returns false without sending when the interrupt endpoints are already disposed, as
            // when the stream task ends after Dispose. Sending the stop also resets the bootloader
            // CPU to None.
            if(this._EpReaderInterruptAvr.IsDisposed == true || this._EpWriterInterruptAvr.IsDisposed == true )
            {
                return false;
            }

            bool result = false;

            Command input;
            Error err = this.writeInterruptCommand(Commands.Avr.StopDebugStream, this._USB_Timeout_DisplayCommand, out input);

            if (err == null && input == Commands.Reply.Ack)
            {
                result = true;
            }

            return result;
        }
        #endregion
    }
}
