/*
 * Stands in for a USB-connected device in tests, where any member a test reaches without
 * overriding it fails at once with NotImplementedException instead of returning a made-up value. A
 * derived stub overrides exactly the getters, event accessors and methods the code under test
 * touches; the rest keep failing, so an unplanned call shows up as an exception rather than as a
 * silent default.
 */
using System;
using System.Collections.Generic;
using Cyvofen.Core.Binary;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Modules.ProjectData;

namespace Cyvofen.Fmsc.Communication
{
    /// <summary>
    /// Base for test stubs of a connected device: every member is virtual and throws
    /// NotImplementedException, so a stub overrides only what the code under test calls.
    /// </summary>
    public class ConnectedDeviceStubTemplateEmpty : IConnectedDevice
    {
        /// <summary>
        /// Subscribing already throws here, not only raising: code under test that attaches
        /// handlers, for example in a constructor, needs the stub to override add and remove of
        /// each event it touches.
        /// </summary>
        public virtual event ConnectedDevice.DelegateUsbPacketReceived EventDeviceInfoStreamReceived { add { throw new NotImplementedException(); } remove { throw new NotImplementedException(); } }
        public virtual event ConnectedDevice.DelegateUsbDeviceDisconnected EventUsbDeviceDisconnected { add { throw new NotImplementedException(); } remove { throw new NotImplementedException(); } }
        public virtual event ConnectedDevice.DelegateStreamStateChanged EventStreamStateChanged { add { throw new NotImplementedException(); } remove { throw new NotImplementedException(); } }
        public virtual event ConnectedDevice.DelegateMinMaxCycleTimeChanged EventMinMaxCycleTimeChanged { add { throw new NotImplementedException(); } remove { throw new NotImplementedException(); } }
        public virtual event Action EventNewErrorData { add { throw new NotImplementedException(); } remove { throw new NotImplementedException(); } }
        public virtual bool IsOpen { get { throw new NotImplementedException(); } }
        /// <summary>
        /// An override may replace only one accessor and inherit the other, so a stub that
        /// overrides just the getter of ProductName or SymbolicName still throws on assignment.
        /// </summary>
        public virtual string ProductName { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public virtual string SymbolicName { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public virtual ushort SessionNr { get { throw new NotImplementedException(); } }
        public virtual string DeviceVersion { get { throw new NotImplementedException(); } }
        public virtual IDebugData DebugDataUsb { get { throw new NotImplementedException(); } }
        public virtual ConnectedDeviceState DeviceState { get { throw new NotImplementedException(); } }
        public virtual uint? DeviceUniqueId { get { throw new NotImplementedException(); } }
        public virtual List<uint> CompatibleDevices { get { throw new NotImplementedException(); } }
        public virtual IErrorModule ErrorData { get { throw new NotImplementedException(); } }
        public virtual ProjectIdModule ProjectId { get { throw new NotImplementedException(); } }
        public virtual ProjectNameModule ProjectName { get { throw new NotImplementedException(); } }
        public virtual uint? SystemBusError { get { throw new NotImplementedException(); } }
        public virtual ConnectedDevice.StreamStates StreamState { get { throw new NotImplementedException(); } }
        public virtual bool SetVersion(string version) { throw new NotImplementedException(); }
        public virtual void ViewCortexData() { throw new NotImplementedException(); }
        public virtual void ViewPcData() { throw new NotImplementedException(); }
        public virtual void Refresh() { throw new NotImplementedException(); }
        public virtual void RefreshUsb() { throw new NotImplementedException(); }
        public virtual void RefreshErrorData() { throw new NotImplementedException(); }
        public virtual void AvrBootloader() { throw new NotImplementedException(); }
        /// <summary>
        /// The erase, write and communication calls report their outcome through an Error result;
        /// here none is returned because the throw comes first, so an override decides which Error
        /// the code under test sees.
        /// </summary>
        public virtual Error EraseFullFlash() { throw new NotImplementedException(); }
        public virtual Error EraseAll() { throw new NotImplementedException(); }
        public virtual Error EraseUserArea() { throw new NotImplementedException(); }
        /// <summary>
        /// The out value is written before the throw, and out passes by reference, so a caller's
        /// field handed in here is already null when the exception leaves; an override that returns
        /// normally must assign binData itself.
        /// </summary>
        public virtual Error GetBinaryData(uint moduleNr, out BinaryData binData) { binData = null; throw new NotImplementedException(); }
        public virtual bool GetFlashProtectStatus() { throw new NotImplementedException(); }
        /// <summary>
        /// module here and result on the next line are set to null before the throw in the same way
        /// as binData.
        /// </summary>
        public virtual Error GetModule(uint moduleNr, out IModul module) { module = null; throw new NotImplementedException(); }
        public virtual Error GetUniqueId(out byte[] result) { result = null; throw new NotImplementedException(); }
        public virtual Error SetJumpInModul(uint moduleNr) { throw new NotImplementedException(); }
        public virtual bool StopCortexCommunication() { throw new NotImplementedException(); }
        public virtual Error StartCortexCommunication(CPU cpu) { throw new NotImplementedException(); }
        public virtual Error StartCortexBootloaderCommunication(CPU cpu) { throw new NotImplementedException(); }
        public virtual void StartLiveDebugStream() { throw new NotImplementedException(); }
        public virtual void StopStreaming() { throw new NotImplementedException(); }
        public virtual string FullProductInfoString() { throw new NotImplementedException(); }
        public virtual Error UploadEnd() { throw new NotImplementedException(); }
        public virtual Error UnlockProject() { throw new NotImplementedException(); }
        public virtual Error WriteModule(IModul module, bool reWrite) { throw new NotImplementedException(); }
        /// <summary>
        /// The stub never calls progressCallback, so a test that waits for progress reports needs
        /// an override that calls it.
        /// </summary>
        public virtual Error WriteFirmware(IModul firmware, Action<int> progressCallback) { throw new NotImplementedException(); }
        /// <summary>
        /// Inside a using block this throw happens on leaving the block and replaces any exception
        /// the block itself threw, so a test that disposes the stub must override Dispose.
        /// </summary>
        public virtual void Dispose() { throw new NotImplementedException(); }
    }
}
