using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;

using Cyvofen;
using Cyvofen.Core;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Binary;

using Cyvofen.Fmsc.Modules;
using Cyvofen.Fmsc.Modules.ProjectData;
using Cyvofen.Fmsc.Modules.Security;
using Cyvofen.Fmsc.Projects;

namespace Cyvofen.Fmsc.Communication
{
    public class LiveDebuggingManager : IDisposable
    {
        #region Fields

        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        private readonly ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 193u);

        private IProjectDebug _ProjectDebug;
        private IAccessManagement _AccessManagement;

        #endregion

        #region Properties

        //------------------------------------------------------------ ActualDebugDevice
        /// <summary>
        /// The device at this moment.
        /// </summary>
        public IConnectedDevice ActualDebugDevice
        {
            get { return _ActualDebugDevice; }
        }
        private IConnectedDevice _ActualDebugDevice;
        //------------------------------------------------------------ 

        //------------------------------------------------------------ IsActive
        public bool IsActive
        {
            get { return _IsActive; }
        }
        private bool _IsActive = false;
        //------------------------------------------------------------

        #endregion

        #region Constructor

        //------------------------------------------------------------ LiveDebuggingManager
        /// <summary>
        /// LiveDebuggingManager's constructor.
        /// Throws a FE_NullPointerexception if debugDevice, projectDebug or accessManagement is null.
        /// </summary>
        /// <param name="debugDevice">The device whith which debug datas are beeing read in.</param>
        /// <param name="projectDebug">The projeckt whith what the live debugging should be done.</param>
        public LiveDebuggingManager(IConnectedDevice debugDevice, IProjectDebug projectDebug, IAccessManagement accessManagement)
        {
            if (debugDevice == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 01, 1));
            }

            if (projectDebug == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 02, 1));
            }

            if (accessManagement == null)
            {
                throw new FE_NullPointerException(new Error(_EC, 03, 1));
            }

            _ActualDebugDevice = debugDevice;
            _ProjectDebug = projectDebug;
            _AccessManagement = accessManagement;

            // Event
            _ActualDebugDevice.EventUsbDeviceDisconnected += new ConnectedDevice.DelegateUsbDeviceDisconnected(_ActualDebugDevice_EventUsbDeviceDisconnected);
        }
        //------------------------------------------------------------

        #endregion

        #region Public methods

        //------------------------------------------------------------ Start
        public void Start()
        {
            #region Code

            if (_ActualDebugDevice != null)
            {
                _AccessManagement.Lock();

                _ActualDebugDevice.StartLiveDebugStream(); // DebugDaten empfangen

                try
                {
                    _ProjectDebug.Start(_ActualDebugDevice.DebugDataUsb); // Auswertung starten.
                }
                catch (FE_ErrorException ex)
                {
                    throw new FE_ErrorException(new Error(_EC, 1, 2, ex.error));
                }
                catch (Exception ex)
                {
                    throw new FE_ErrorException(new Error(_EC, 2, 2, ex.Message));
                }
               
                _IsActive = true;
            }
            else
            {
                throw new FE_InvalidDataException(new Error(_EC, 3, 2));
            }
            #endregion
        }
        //------------------------------------------------------------

        //-------------------------------------------------------------SwitchDebugTarget
        public void SwitchDebugTarget(IProjectDebug newDebugTarget)
        {
            System.Diagnostics.Debug.WriteLine("\n SwitchDebugTarget()");

            // alten Dt beenden
            _ProjectDebug.Stop();

            Thread.Sleep(100);

            // neuer Dt starten
            _ProjectDebug = newDebugTarget;

            if (_ActualDebugDevice != null)
            {
                _ProjectDebug.Start(_ActualDebugDevice.DebugDataUsb);
                _ActualDebugDevice.DebugDataUsb.ResetDebugData();
            }
            else
            {
                System.Diagnostics.Debug.WriteLine("\n SwitchDebugTarget(); _ActualDebugDevice = null !!!");
            }
        }
        //--------------------------------------------------------------

        //------------------------------------------------------------ Stop
        public void Stop()
        {
            _ProjectDebug.Stop();
            if (_ActualDebugDevice != null)
            {
                if (_ActualDebugDevice.IsOpen)
                {
                    _ActualDebugDevice.StopStreaming(); // DebugDaten stoppen
                }
            }

            _AccessManagement.Unlock();

            _IsActive = false;
        }
        //------------------------------------------------------------

        //------------------------------------------------------------ Dispose
        public void Dispose()
        {
            if (_ActualDebugDevice != null)
            {
                _ActualDebugDevice.EventUsbDeviceDisconnected -= new ConnectedDevice.DelegateUsbDeviceDisconnected(_ActualDebugDevice_EventUsbDeviceDisconnected);
                _ActualDebugDevice = null;
            }

            if (_ProjectDebug != null)
            {
                _ProjectDebug = null;
            }
            if (_AccessManagement != null)
            {
                _AccessManagement = null;
            }
        }
        //------------------------------------------------------------

        #endregion

        #region Private methods

        //------------------------------------------------------------ _ActualDebugDevice_EventUsbDeviceDisconnected

        private void _ActualDebugDevice_EventUsbDeviceDisconnected()
        {
            _ActualDebugDevice.EventUsbDeviceDisconnected -= new ConnectedDevice.DelegateUsbDeviceDisconnected(_ActualDebugDevice_EventUsbDeviceDisconnected);
            Stop();

            _ActualDebugDevice = null;
        }
        //------------------------------------------------------------

        #endregion

        #region Tests

#if (DEBUG)
        [NUnit.Framework.TestFixture]
        private class TestLiveDebuggingManager
        {
            #region Constructor

            [NUnit.Framework.Test]
            public void Test_LiveDebuggingManager_Constructor()
            {
                bool exceptionThrown = false;

                #region Testen auf Null-Pointer-Exception

                try
                {
                    AccessManagementStub accessManagementStub = new AccessManagementStub();
                    ProjectDebugStub proDebStub = new ProjectDebugStub();
                    LiveDebuggingManager libuDevMa = new LiveDebuggingManager(null, proDebStub, accessManagementStub);
                }
                catch (Exception e)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(FE_NullPointerException), e, "FE_NullPointerException erwartet");
                    NUnit.Framework.Assert.AreEqual(193u, ((FE_ErrorException)e).error.ClassID, "Falsche Class-ID gesetzt");
                    NUnit.Framework.Assert.AreEqual(1u, ((FE_ErrorException)e).error.MethodID, "Falsche Method-ID gesetzt");
                    NUnit.Framework.Assert.AreEqual(1u, ((FE_ErrorException)e).error.ErrorID, "Falsche Error-ID gesetzt");
                    exceptionThrown = true;
                }
                NUnit.Framework.Assert.IsTrue(exceptionThrown, "FE_NullPointerException erwartet: Null-Pointer auf Übergabe-Parameter-1 (IConnectedDevice)");

                exceptionThrown = false;
                try
                {
                    ConnectedDeviceStub congDevirub = new ConnectedDeviceStub();
                    AccessManagementStub accessManagementStub = new AccessManagementStub();
                    LiveDebuggingManager libuDevMa = new LiveDebuggingManager(congDevirub, null, accessManagementStub);
                }
                catch (Exception e)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(FE_NullPointerException), e, "FE_NullPointerException erwartet");
                    NUnit.Framework.Assert.AreEqual(193u, ((FE_ErrorException)e).error.ClassID, "Falsche Class-ID gesetzt");
                    NUnit.Framework.Assert.AreEqual(1u, ((FE_ErrorException)e).error.MethodID, "Falsche Method-ID gesetzt");
                    NUnit.Framework.Assert.AreEqual(2u, ((FE_ErrorException)e).error.ErrorID, "Falsche Error-ID gesetzt");
                    exceptionThrown = true;
                }
                NUnit.Framework.Assert.IsTrue(exceptionThrown, "FE_NullPointerException erwartet: Null-Pointer auf Übergabe-Parameter-2 (IProjectDebug)");

                exceptionThrown = false;
                try
                {
                    ConnectedDeviceStub congDevirub = new ConnectedDeviceStub();
                    ProjectDebugStub proDebStub = new ProjectDebugStub();
                    LiveDebuggingManager libuDevMa = new LiveDebuggingManager(congDevirub, proDebStub, null);
                }
                catch (Exception e)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(FE_NullPointerException), e, "FE_NullPointerException erwartet");
                    NUnit.Framework.Assert.AreEqual(193u, ((FE_ErrorException)e).error.ClassID, "Falsche Class-ID gesetzt");
                    NUnit.Framework.Assert.AreEqual(1u, ((FE_ErrorException)e).error.MethodID, "Falsche Method-ID gesetzt");
                    NUnit.Framework.Assert.AreEqual(3u, ((FE_ErrorException)e).error.ErrorID, "Falsche Error-ID gesetzt");
                    exceptionThrown = true;
                }
                NUnit.Framework.Assert.IsTrue(exceptionThrown, "FE_NullPointerException erwartet: Null-Pointer bei Zugriff auf die Property IProject.ProjectDebug");
                #endregion
            }

            #endregion

            #region Properties

            //------------------------------------------------------------ ActualDebugDevice
            [NUnit.Framework.Test]
            public void Test_LiveDebuggingManager_ActualDebugDevice()
            {
                ConnectedDeviceStub congDevirub = new ConnectedDeviceStub();
                ProjectDebugStub prjDebStub = new ProjectDebugStub();
                AccessManagementStub accessManagementStub = new AccessManagementStub();

                LiveDebuggingManager lidebMng = new LiveDebuggingManager(congDevirub, prjDebStub, accessManagementStub);

                NUnit.Framework.Assert.AreEqual(congDevirub, lidebMng.ActualDebugDevice, "Die Property liefert das falsche Device");
            }
            //------------------------------------------------------------

            #endregion

            #region Public methods

            [NUnit.Framework.Test]
            public void Test_LiveDebuggingManager_Start()
            {
                ConnectedDeviceStub congDevirub = new ConnectedDeviceStub();
                ProjectDebugStub prjDebStub = new ProjectDebugStub();
                AccessManagementStub accessManagementStub = new AccessManagementStub();

                LiveDebuggingManager lidebMng = new LiveDebuggingManager(congDevirub, prjDebStub, accessManagementStub);

                lidebMng.Start();

                NUnit.Framework.Assert.IsTrue(congDevirub.IsStartLiveDebugStreamCalled, "Die Method-StartLiveDebugStream des ConnectedDevice wurde nicht aufgerufen");
                NUnit.Framework.Assert.IsTrue(congDevirub.IsDebugDataCalled, "Die DebugData des DebugDevice wurden nicht abgerufen");
                IDebugData Data = congDevirub.DebugDataUsb;

                NUnit.Framework.Assert.IsTrue(prjDebStub.IsStartCalled, "Die Method-Start des ProjectDebug wurde nicht aufgerufen");
                NUnit.Framework.Assert.AreEqual(Data, prjDebStub.CommitedDebugData, "Es wurde die falsche DebugData an das ProjectDebug übergeben");

                NUnit.Framework.Assert.IsTrue(accessManagementStub.IsLockCalled, "Die Method-Lock des AccessManagement wurde nicht aufgerufen");
            }

            [NUnit.Framework.Test]
            public void Test_LiveDebuggingManager_Stop()
            {
                //Test-1
                ConnectedDeviceStub congDevirub = new ConnectedDeviceStub();
                congDevirub.Test_IsOpen = false;
                ProjectDebugStub prjDebStub = new ProjectDebugStub();
                AccessManagementStub accessManagementStub = new AccessManagementStub();

                LiveDebuggingManager lidebMng = new LiveDebuggingManager(congDevirub, prjDebStub, accessManagementStub);
                lidebMng.Stop();

                NUnit.Framework.Assert.IsFalse(congDevirub.IsStopStreamingCalled, "Die Method-StopStreaming des ConnectedDevice wurde aufgerufen");
                NUnit.Framework.Assert.IsTrue(prjDebStub.IsStopCalled, "Die Method-Stop des ProjectDebug wurde nicht aufgerufen");
                NUnit.Framework.Assert.IsTrue(accessManagementStub.IsUnlockCalled, "Die Method-Unlock des AccessManagement wurde nicht aufgerufen");

                //Test-2
                congDevirub = new ConnectedDeviceStub();
                congDevirub.Test_IsOpen = false;
                prjDebStub = new ProjectDebugStub();
                accessManagementStub = new AccessManagementStub();

                lidebMng = new LiveDebuggingManager(congDevirub, prjDebStub, accessManagementStub);
                congDevirub.Test_IsOpen = true;
                lidebMng.Stop();

                NUnit.Framework.Assert.IsTrue(congDevirub.IsStopStreamingCalled, "Die Method-StopStreaming des ConnectedDevice wurde nicht aufgerufen");
                NUnit.Framework.Assert.IsTrue(prjDebStub.IsStopCalled, "Die Method-Stop des ProjectDebug wurde nicht aufgerufen");
                NUnit.Framework.Assert.IsTrue(accessManagementStub.IsUnlockCalled, "Die Method-Unlock des AccessManagement wurde nicht aufgerufen");
            }

            #endregion

            #region Stubs

            /// <summary>
            /// Stub of AccessManagement
            /// </summary>
            private class AccessManagementStub : IAccessManagement
            {
                private bool _IsLockCalled = false;
                public bool IsLockCalled { get { return _IsLockCalled; } }
                private bool _IsUnlockCalled = false;
                public bool IsUnlockCalled { get { return _IsUnlockCalled; } }
                public bool CheckAccess(PasswortSchutzModul psm, bool isAdmin) { return false; }
                public bool CheckAccessDevice(UserActions userAction, PasswortSchutzModul psm, bool isAdmin) { return false; }
                public void Lock()
                {
                    _IsLockCalled = true;
                }
                public void Unlock()
                {
                    _IsUnlockCalled = true;
                }
                public void SetPreCheckedModeToProject(IMainProjectReadOnlyAccess prj, PasswortSchutzModul psm)
                {
                    throw new NotImplementedException();
                }
                public event AccessManagement.DelegateAccessModeChanged EventAccessModeChanged;
            }

            /// <summary>
            /// Stub of ProjectDebug
            /// </summary>
            private class ProjectDebugStub : IProjectDebug
            {
                private bool _IsStartCalled;
                public bool IsStartCalled { get { return _IsStartCalled; } }
                private bool _IsStopCalled;
                public bool IsStopCalled { get { return _IsStopCalled; } }
                private IDebugData _CommitedDebugData;
                public IDebugData CommitedDebugData { get { return _CommitedDebugData; } }

                public void Draw(System.Windows.Media.DrawingContext drawingContext, System.Windows.Rect areaToRepaint) { throw new NotImplementedException(); }
                public void Start(IDebugData debugData)
                {
                    _IsStartCalled = true;
                    _CommitedDebugData = debugData;
                }
                public void Stop()
                {
                    _IsStopCalled = true;
                }
                public bool? GetBoolResourceByIndex(int index) { throw new NotImplementedException(); }
                public void ShowLiveDataTable() { throw new NotImplementedException(); }
                public event Projects.DelegateDebugModeChanged DebugModeChanged;
                public event Action NewDebugData;
            }

            /// <summary>
            /// Stub of Debug
            /// </summary>
            private class DebugDataStub : IDebugData
            {
                public uint IntervalDataChanged
                {
                    get
                    {
                        throw new System.NotImplementedException();
                    }
                    set
                    {
                        throw new System.NotImplementedException();
                    }
                }

                public event System.Action<DebugDataValue[]> EventMerkerChanged;

                public uint MerkerCount
                {
                    get { throw new System.NotImplementedException(); }
                }

                public event System.Action<DebugDataValue[]> EventSoftTimerChanged;

             
                public uint SoftTimerCount
                {
                    get { throw new System.NotImplementedException(); }
                }

                public void ResetDebugData()
                {
                    throw new System.NotImplementedException();
                }
            }

            /// <summary>
            /// Stub of ConnectedDevice
            /// </summary>
            private class ConnectedDeviceStub : IConnectedDevice, IDisposable
            {
                private bool _IsStartLiveDebugStreamCalled = false;
                public bool IsStartLiveDebugStreamCalled { get { return _IsStartLiveDebugStreamCalled; } }
                private bool _IsStopStreamingCalled = false;
                public bool IsStopStreamingCalled { get { return _IsStopStreamingCalled; } }
                private bool _IsDebugDataCalled = false;
                public bool IsDebugDataCalled { get { return _IsDebugDataCalled; } }
                private IDebugData _DebugData;

                public string ProductName
                {
                    get { throw new System.NotImplementedException(); }
                    set { throw new System.NotImplementedException(); }
                }

                public string SymbolicName
                {
                    get
                    {
                        throw new System.NotImplementedException();
                    }
                    set
                    {
                        throw new System.NotImplementedException();
                    }
                }

                public ushort SessionNr
                {
                    get { throw new System.NotImplementedException(); }
                }

                public IDebugData DebugDataUsb
                {
                    get
                    {
                        _IsDebugDataCalled = true;
                        return _DebugData;
                    }
                }

                public ConnectedDeviceState DeviceState
                {
                    get { throw new System.NotImplementedException(); }
                }

                public uint? DeviceUniqueId
                {
                    get { throw new System.NotImplementedException(); }
                }

                public event ConnectedDevice.DelegateUsbPacketReceived EventDeviceInfoStreamReceived;

                public event ConnectedDevice.DelegateUsbDeviceDisconnected EventUsbDeviceDisconnected;

                public Cyvofen.Core.Interfaces.IErrorModule ErrorData
                {
                    get { throw new System.NotImplementedException(); }
                }

                public event ConnectedDevice.DelegateStreamStateChanged EventStreamStateChanged;

                public event ConnectedDevice.DelegateMinMaxCycleTimeChanged EventMinMaxCycleTimeChanged;

                public event Action EventNewErrorData;

                public Modules.ProjectData.ProjectIdModule ProjectId
                {
                    get { throw new System.NotImplementedException(); }
                }

                public Modules.ProjectData.ProjectNameModule ProjectName
                {
                    get { throw new System.NotImplementedException(); }
                }

                public uint? SystemBusError
                {
                    get { throw new System.NotImplementedException(); }
                }

                public ConnectedDevice.StreamStates StreamState
                {
                    get { throw new System.NotImplementedException(); }
                }

                public string DeviceVersion
                {
                    get { throw new System.NotImplementedException(); }
                }

                public bool IsOpen
                {
                    get { return Test_IsOpen; }
                }
                /// <summary>This is a replacement for the property IsOpen for Tests.</summary>
                public bool Test_IsOpen;

                public List<uint> CompatibleDevices
                {
                    get { throw new System.NotImplementedException(); }
                }

                public void AvrBootloader()
                {
                    throw new System.NotImplementedException();
                }

                public Error EraseAll()
                {
                    throw new System.NotImplementedException();
                }

                public Error EraseUserArea()
                {
                    throw new System.NotImplementedException();
                }

                public Error GetBinaryData(uint moduleNr, out Cyvofen.Core.Binary.BinaryData binData)
                {
                    throw new System.NotImplementedException();
                }

                public bool GetFlashProtectStatus()
                {
                    throw new System.NotImplementedException();
                }

                public Core.Errorhandling.Error GetModule(uint moduleNr, out Core.Interfaces.IModul module)
                {
                    throw new System.NotImplementedException();
                }

                public Error GetUniqueId(out byte[] result)
                {
                    throw new System.NotImplementedException();
                }

                public Error SetJumpInModul(uint moduleNr)
                {
                    throw new System.NotImplementedException();
                }

                public bool StopCortexCommunication()
                {
                    throw new System.NotImplementedException();
                }

                public Error StartCortexCommunication(CPU cpu)
                {
                    throw new System.NotImplementedException();
                }

                public void StartLiveDebugStream()
                {
                    _IsStartLiveDebugStreamCalled = true;
                    _DebugData = new DebugDataStub();
                }

                public void StopStreaming()
                {
                    _IsStopStreamingCalled = true;
                }

                public Error UploadEnd()
                {
                    throw new System.NotImplementedException();
                }

                public Error WriteModule(Core.Interfaces.IModul module, bool reWrite)
                {
                    throw new System.NotImplementedException();
                }

                public void Dispose()
                {
                    throw new System.NotImplementedException();
                }

                public Error WriteFirmware(Core.Interfaces.IModul firmware, Action<int> progressCallback)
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

                public void Refresh()
                {
                    throw new NotImplementedException();
                }

                public Error UnlockProject()
                {
                    throw new NotImplementedException();
                }

                public void RefreshErrorData()
                {
                    throw new NotImplementedException();
                }

                public string FullProductInfoString()
                {
                    throw new NotImplementedException();
                }

                public void ViewCortexData()
                {
                    throw new NotImplementedException();
                }

                public void ViewPcData()
                {
                    throw new NotImplementedException();
                }

                public bool SetVersion(string versionString)
                {

                    throw new NotImplementedException();
                }

                public void RefreshUsb()
                {
                    throw new NotImplementedException();
                }
            }

            #endregion
        }
#endif
        #endregion
    }
}
