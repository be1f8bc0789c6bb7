/*
 * Implements IConnectedDevice and IDisposable with plain settable virtual properties for device
 * identity, state and module data, while nearly every operation throws NotImplementedException. A
 * derived class can override the virtual members to supply behaviour, but the non-virtual ones
 * keep throwing when called through this class. Only two members do not throw: Dispose raises the
 * disconnect event, and StartCortexCommunication returns null. No other declared event is raised
 * anywhere in this class.
 */
using Cyvofen.Core.Binary;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Modules.ProjectData;
using System;
using System.Collections.Generic;

namespace Cyvofen.Fmsc.Communication
{
    public class ConnectedDeviceStubTemplate : IConnectedDevice, IDisposable
    {
        /// <summary>
        /// Declared to satisfy IConnectedDevice but never raised here; EventUsbDeviceDisconnected,
        /// raised in Dispose, is the only event with a raise site.
        /// </summary>
        public event ConnectedDevice.DelegateUsbPacketReceived EventDeviceInfoStreamReceived;
        public event ConnectedDevice.DelegateUsbDeviceDisconnected EventUsbDeviceDisconnected;
        public event ConnectedDevice.DelegateStreamStateChanged EventStreamStateChanged;
        public event ConnectedDevice.DelegateMinMaxCycleTimeChanged EventMinMaxCycleTimeChanged;
        public virtual event Action EventNewErrorData;

        /// <summary>
        /// Auto-properties hold whatever a caller assigns with no validation, so setting
        /// DeviceState or StreamState raises no event.
        /// </summary>
        public virtual ushort SessionNr { get; set; }
        public virtual string SymbolicName { get; set; }
        public virtual string ProductName { get; set; }
        public virtual IDebugData DebugDataUsb { get; set; }
        public virtual ConnectedDeviceState DeviceState { get; set; }
        public virtual uint? DeviceUniqueId { get; set; }
        public virtual IErrorModule ErrorData { get; set; }
        public virtual ProjectIdModule ProjectId { get; set; }
        public virtual ProjectNameModule ProjectName { get; set; }
        public virtual uint? SystemBusError { get; set; }
        public virtual ConnectedDevice.StreamStates StreamState { get; set; }
        /// <summary>
        /// The getter throws, so reading DeviceVersion or CompatibleDevices fails unless a derived
        /// class overrides it.
        /// </summary>
        public virtual string DeviceVersion
        {
            get { throw new NotImplementedException(); }
        }
        public virtual List<uint> CompatibleDevices
        {
            get { throw new NotImplementedException(); }
        }


        /// <summary>
        /// Non-virtual and throwing, so a derived class cannot override it and every call that
        /// reaches this implementation fails.
        /// </summary>
        public void AvrBootloader()
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Raises the disconnect event with no arguments, and only when a handler is attached. It
        /// releases nothing, so each further call raises the event again.
        /// </summary>
        public void Dispose()
        {
            if (EventUsbDeviceDisconnected != null)
                EventUsbDeviceDisconnected();
        }
        public Error EraseAll()
        {
            throw new NotImplementedException();
        }
        public virtual Error EraseUserArea()
        {
            throw new NotImplementedException();
        }
        public Error GetBinaryData(uint moduleNr, out BinaryData binData)
        {
            throw new NotImplementedException();
        }
        public bool GetFlashProtectStatus()
        {
            throw new NotImplementedException();
        }
        public virtual Error GetModule(uint moduleNr, out IModul module)
        {
            throw new NotImplementedException();
        }
        public Error GetUniqueId(out byte[] result)
        {
            throw new NotImplementedException();
        }
        public Error SetJumpInModul(uint moduleNr)
        {
            throw new NotImplementedException();
        }
        public virtual bool StopCortexCommunication()
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// The one Error-returning method that does not throw. It ignores cpu and returns null
        /// whatever CPU is passed.
        /// </summary>
        public virtual Error StartCortexCommunication(CPU cpu)
        {
            return null;
        }
        public void StartLiveDebugStream()
        {
            throw new NotImplementedException();
        }
        public virtual void StopStreaming()
        {
            throw new NotImplementedException();
        }
        public virtual Error UploadEnd()
        {
            throw new NotImplementedException();
        }
        public virtual Error WriteModule(IModul module, bool reWrite)
        {
            throw new NotImplementedException();
        }
        public Error WriteFirmware(IModul firmware, Action<int> progressCallback)
        {
            throw new NotImplementedException();
        }
        public Error EraseFullFlash()
        {
            throw new NotImplementedException();
        }
        public Error StartCortexBootloaderCommunication(CPU cpu)
        {
            throw new NotImplementedException();
        }
        public virtual void Refresh()
        {
            throw new NotImplementedException();
        }
        public virtual Error UnlockProject()
        {
            throw new NotImplementedException();
        }
        public virtual void RefreshErrorData()
        {
            throw new NotImplementedException();
        }
        public virtual string FullProductInfoString()
        {
            throw new NotImplementedException();
        }
        public virtual void ViewCortexData()
        {
            throw new NotImplementedException();
        }
        public virtual void ViewPcData()
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// A non-virtual getter that throws, so IsOpen cannot be queried on this type or replaced
        /// by overriding.
        /// </summary>
        public bool IsOpen
        {
            get { throw new NotImplementedException(); }
        }
        public bool SetVersion(string version)
        {
            throw new NotImplementedException();
        }
        public void RefreshUsb()
        {
            throw new NotImplementedException();
        }
    }
}
