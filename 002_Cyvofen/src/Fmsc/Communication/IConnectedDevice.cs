/*
 * Describes a device connected over USB and the states it reports. CPU selects which of two
 * processors the Cortex or bootloader communication is started on. ConnectedDeviceState gives each
 * device state a fixed numeric code, and the slave-related states come in blocks of seventeen: a
 * group value followed by Slave1 to Slave16 at consecutive numbers. IConnectedDevice raises events
 * for received info streams, disconnection, stream state changes, cycle time changes and new error
 * data. It also exposes identity, state and module data, and offers erase, read, write and
 * firmware operations, most of which return an Error result.
 */
using Cyvofen.Core.Interfaces;
using System;
using System.Collections.Generic;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Fmsc.Modules.ProjectData;
using Cyvofen.Core.Binary;

namespace Cyvofen.Fmsc.Communication
{
    /// <summary>
    /// The values start at 1, so default(CPU), which is 0, is not a named member.
    /// </summary>
    public enum CPU : int
    {
        One = 1,
        Two = 2
    }

    /// <summary>
    /// Mögliche Zustände des verbundenen Gerätes
    /// </summary>
    public enum ConnectedDeviceState : int
    {
        /// <summary>
        /// None is 0, which is also the default value of the enum.
        /// </summary>
        None = 0,

        NoProject = 5,  
      
         Anlaufsperre = 6, 
       
        
        OSSD_Abschaltverzoegerung = 8, 
       

        EingangstestStart = 16, 

        IDM_Master = 21, 

        /// <summary>
        /// Each slave value is the group value plus the slave number, for example GrundInitSlave5 =
        /// 32 + 5 = 37.
        /// </summary>
        GrundInitSlaves = 32,
        GrundInitSlave1 = 33,
        GrundInitSlave2 = 34,
        GrundInitSlave3 = 35,
        GrundInitSlave4 = 36,
        GrundInitSlave5 = 37,
        GrundInitSlave6 = 38,
        GrundInitSlave7 = 39,
        GrundInitSlave8 = 40,
        GrundInitSlave9 = 41,
        GrundInitSlave10 = 42,
        GrundInitSlave11 = 43,
        GrundInitSlave12 = 44,
        GrundInitSlave13 = 45,
        GrundInitSlave14 = 46,
        GrundInitSlave15 = 47,
        GrundInitSlave16 = 48,

        Reset = 85, 
       Lockout = 87, 

        /// <summary>
        /// Same layout as the block above, for example IDM_Slave3 = 96 + 3 = 99.
        /// </summary>
        IDM_Slaves = 96,
        IDM_Slave1 = 97,
        IDM_Slave2 = 98,
        IDM_Slave3 = 99,
        IDM_Slave4 = 100,
        IDM_Slave5 = 101,
        IDM_Slave6 = 102,
        IDM_Slave7 = 103,
        IDM_Slave8 = 104,
        IDM_Slave9 = 105,
        IDM_Slave10 = 106,
        IDM_Slave11 = 107,
        IDM_Slave12 = 108,
        IDM_Slave13 = 109,
        IDM_Slave14 = 110,
        IDM_Slave15 = 111,
        IDM_Slave16 = 112,


        /// <summary>
        /// Same layout again, for example DatenAbholenSlave16 = 128 + 16 = 144.
        /// </summary>
        DatenAbholenSlaves = 128,
        DatenAbholenSlave1 = 129,
        DatenAbholenSlave2 = 130,
        DatenAbholenSlave3 = 131,
        DatenAbholenSlave4 = 132,
        DatenAbholenSlave5 = 133,
        DatenAbholenSlave6 = 134,
        DatenAbholenSlave7 = 135,
        DatenAbholenSlave8 = 136,
        DatenAbholenSlave9 = 137,
        DatenAbholenSlave10 = 138,
        DatenAbholenSlave11 = 139,
        DatenAbholenSlave12 = 140,
        DatenAbholenSlave13 = 141,
        DatenAbholenSlave14 = 142,
        DatenAbholenSlave15 = 143,
        DatenAbholenSlave16 = 144,

        Running = 149,
        Error = 153,
    }

    public interface IConnectedDevice : IDisposable
    {
        event ConnectedDevice.DelegateUsbPacketReceived                 EventDeviceInfoStreamReceived;
        event ConnectedDevice.DelegateUsbDeviceDisconnected             EventUsbDeviceDisconnected;
        event ConnectedDevice.DelegateStreamStateChanged                EventStreamStateChanged;
        event ConnectedDevice.DelegateMinMaxCycleTimeChanged            EventMinMaxCycleTimeChanged;
        event Action EventNewErrorData;

        bool IsOpen { get; }        
        string ProductName { get; set; }
        string SymbolicName { get; set; }
        ushort SessionNr { get; }
        string DeviceVersion { get; }
        IDebugData DebugDataUsb { get; }
        ConnectedDeviceState DeviceState { get; }
        /// <summary>
        /// This value is nullable, so callers must handle the case where it is absent.
        /// </summary>
        uint? DeviceUniqueId { get; }
        List<uint> CompatibleDevices { get; }

        IErrorModule ErrorData { get; }
        ProjectIdModule ProjectId { get; }
        ProjectNameModule ProjectName { get; }
        /// <summary>
        /// Also nullable, so a caller cannot assume a bus error value is present.
        /// </summary>
        uint? SystemBusError { get; }
        ConnectedDevice.StreamStates StreamState { get; }
        bool SetVersion(string version);
        void ViewCortexData();
        void ViewPcData();
        void Refresh();
        void RefreshUsb();

        void RefreshErrorData();

        void AvrBootloader();
        Error EraseFullFlash();
        Error EraseAll();
        Error EraseUserArea();
        /// <summary>
        /// The Error result gives the status, and the module's data is handed back through the out
        /// parameter binData.
        /// </summary>
        Error GetBinaryData(uint moduleNr, out BinaryData binData);
        bool GetFlashProtectStatus();
        Error GetModule(uint moduleNr, out IModul module);
        Error GetUniqueId(out byte[] result);
        Error SetJumpInModul(uint moduleNr);
        bool StopCortexCommunication();
        Error StartCortexCommunication(CPU cpu);
        Error StartCortexBootloaderCommunication(CPU cpu);
        void StartLiveDebugStream();
        void StopStreaming();
        string FullProductInfoString();
        Error UploadEnd();
        Error UnlockProject();
        Error WriteModule(IModul module, bool reWrite);
        /// <summary>
        /// The int callback receives progress values while the firmware is being written.
        /// </summary>
        Error WriteFirmware(IModul firmware, Action<int> progressCallback);
    }
}
