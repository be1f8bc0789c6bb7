/*
 * Shows a device's error history and keeps the connection to the device running, instead of
 * stopping the error module. The constructor captures the current thread's dispatcher and
 * subscribes to the device's new-error-data event. When the base class asks for data through
 * getErrorData, the list is cleared and a waiting message is shown. Depending on the stream state,
 * the device is then asked to refresh, a single stream-state change is awaited, or the cached data
 * is shown at once. Refreshed data arrives through the event handler, which moves onto the
 * dispatcher thread, sets the bus error text and hands the module to the base class's fillEntries.
 * Dispose and the finalizer remove the subscription, and a nested NUnit fixture drives all of this
 * against a recording device stub.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Threading;
using Cyvofen.Core.Binary;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;
using Cyvofen.Core.Wrappers;
using Cyvofen.Fmsc.Communication;
using Cyvofen.Fmsc.Modules;
using Cyvofen.FMSCStudio.PrjFolder;
using NUnit.Framework;

#endregion Using

namespace Cyvofen.FMSCStudio.DeviceErrorViews
{
    // Im Gegensatz zur Mutter-Klasse wird das ErrorModul hier nicht gestoppt
    public class DeviceErrorModuleNoDeviceStopVM : DeviceErrorModuleVM
    {
        /// <summary>
        /// Holds the dispatcher of the thread that built the instance; Dispatcher.CurrentDispatcher
        /// creates one for that thread if none exists. The view model should therefore be
        /// constructed on the UI thread, because the event handler marshals its work to this
        /// dispatcher.
        /// </summary>
        private Dispatcher _Dispatcher;
        /// <summary>
        /// Built from a resource stream embedded in this assembly. Field initializers run before
        /// the base constructor, so this is loaded even when the base constructor rejects its
        /// arguments.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(Assembly.GetExecutingAssembly()
            .GetManifestResourceStream(@"Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml"), "FMSCStudio", 226);
        /// <summary>
        /// The base constructor checks the arguments. The tests expect an FE_ErrorException with
        /// class ID 224 and method ID 1, with error ID 1 for a null device and 2 for a null message
        /// source. Because the base throws first, no event subscription is made in those cases.
        /// </summary>
        public DeviceErrorModuleNoDeviceStopVM(IConnectedDevice device, iMessages msg, IDialogService
            dialogService, IFileStreamWrap fileStreamWrap)
            : base(device, msg, dialogService, fileStreamWrap)
	    {
	        // Must be captured here, on the constructing thread; reading CurrentDispatcher later
	        // from a device thread would return that thread's dispatcher instead.
	        _Dispatcher = Dispatcher.CurrentDispatcher;

	        // Removed by Dispose, which the window calls when it is closed.
	        Device.EventNewErrorData += handler_Device_EventNewErrorData;
		}

	    /// <summary>
	    /// The list, the bus error text and the message are reset before any request is made, so
	    /// stale entries are not shown while waiting. In the Idle case the entries arrive later
	    /// through EventNewErrorData. In Refresh, the device is already busy, so this waits for its
	    /// next state change. In any state not listed, only the waiting message remains. In the
	    /// constructor test, Idle leads to RefreshErrorData on the device and to the message
	    /// "TestText143".
	    /// </summary>
	    protected override void getErrorData()
	    {
	        ErrorEntries.Clear();
	        BusError.Value = String.Empty;
	        Message.Value = _Msg.Get("Cyvofen_Id_Gui_DeviceErrorModuleVM_WaitingForDeviceData");
	        switch (Device.StreamState)
	        {
	                case ConnectedDevice.StreamStates.Idle:
	                Device.RefreshErrorData();
                    break;

                // Subscribing instead of requesting avoids asking the device for error data while
                // it is still refreshing; the handler removes itself on the first change.
                case ConnectedDevice.StreamStates.Refresh:
                    Device.EventStreamStateChanged += Device_EventStreamStateChanged;
                    break;

                case ConnectedDevice.StreamStates.LiveDebug:
                    // The cached error data of the device fills the list. Any message the base
                    // class shows for a null module is decided in fillEntries.
                    fillEntries(Device.ErrorData);
	                break;
	        }
	    }

	    /// <summary>
	    /// The handler reads Device.StreamState at the time it runs and does not use the state
	    /// argument passed with the event.
	    /// </summary>
	    private void Device_EventStreamStateChanged(IConnectedDevice sender, ConnectedDevice.StreamStates state)
	    {
            // Unsubscribing first makes this a one-shot handler, so later state changes do not
            // trigger further refreshes or list fills.
            Device.EventStreamStateChanged -= Device_EventStreamStateChanged;
            // Any state other than NotConnected, including Busy again, falls through to
            // fillEntries with the cached error data and does not wait a second time.
            if (Device.StreamState == ConnectedDevice.StreamStates.Idle)
            {
                // The fresh data comes back through EventNewErrorData and is shown by
                // handler_Device_EventNewErrorData, not here.
                Device.RefreshErrorData();    
            }
            else
            {
                fillEntries(Device.ErrorData);
            }
        }

        /// <summary>
        /// Finalizers also run for objects whose constructor threw, so Device can still be null
        /// here when the base constructor rejected a null device.
        /// </summary>
        ~DeviceErrorModuleNoDeviceStopVM()
	    {
	        if (Device != null)
	        {
	            Device.EventNewErrorData -= handler_Device_EventNewErrorData;
	        }
	    }

	    /// <summary>
	    /// Removing a handler that is not attached is a no-op in .NET events, so this and the
	    /// finalizer may both run without harm.
	    /// </summary>
	    public override void Dispose()
	    {
	        base.Dispose();
	        Device.EventNewErrorData -= handler_Device_EventNewErrorData;
	    }

	    /// <summary>
	    /// Is raised by the device, possibly on another thread, after refreshed error data is
	    /// available. The bus error text is set first, and then the base class rebuilds the list
	    /// and picks the status message. The tests show three outcomes: a module with 10 entries
	    /// gives 10 list items and the history-available text; an empty module gives 0 items and
	    /// the no-entries text; a null module gives 0 items and the no-error-module text.
	    /// </summary>
	    private void handler_Device_EventNewErrorData()
	    {
            // CheckAccess is true only on the dispatcher thread captured in the constructor; the
            // bound properties and the entry list are updated there.
            if (_Dispatcher.CheckAccess())
            {
                // Dispatcher Thread
                if (Device.SystemBusError != null)
                {
                    // The bus error number is passed as the single parameter of the message
                    // template, so a value of 5 becomes the text "5" in the template.
                    BusError.Value = _Msg.InsertParameterToString(_Msg.Get("Cyvofen_Id_Gui_DeviceErrorModuleVM_BusErrorMessage"), new List<string>() { Device.SystemBusError.Value.ToString() });
                }
                else
                {
                    // Without a bus error value, "--" fills the same template, so the field never
                    // stays at the empty string set in getErrorData.
                    BusError.Value = _Msg.InsertParameterToString(_Msg.Get("Cyvofen_Id_Gui_DeviceErrorModuleVM_BusErrorMessage"), new List<string>() {"--"});
                }
                fillEntries(Device.ErrorData);
            }
            else
            {
                // Invoke is synchronous: the device's thread blocks until this method has run
                // again on the dispatcher thread and taken the branch above.
                _Dispatcher.Invoke(new Action(handler_Device_EventNewErrorData));
            }
        }

        /// <summary>
        /// Is nested in the view model, so its stubs and tests can reach the class's private
        /// members. They all run on one thread, so the handler takes the direct dispatcher branch.
        /// </summary>
        [TestFixture]
        class TestDeviceErrorModuleNoDeviceStopVM
        {
            [Test]
            public void Test_DeviceErrorModuleVM_Constructor_Parameter1()
            {
                TestDeviceErrorModuleNoDeviceStopVM.messageStub msg = new TestDeviceErrorModuleNoDeviceStopVM.messageStub();

                bool exceptionThrown = false;
                // The flag makes the test fail when no exception is thrown at all, because the
                // asserts in catch would then never run.
                try
                {
                    new DeviceErrorModuleNoDeviceStopVM(null, msg, new DialogServiceStub(), new FileStreamWrapStub());
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "Falscher Typ der Exception");
                    Assert.AreEqual(224, ((FE_ErrorException)ex).error.ClassID, "Falsche Class-ID gesetzt");
                    Assert.AreEqual(1, ((FE_ErrorException)ex).error.MethodID, "Falsche Method-ID gesetzt");
                    Assert.AreEqual(1, ((FE_ErrorException)ex).error.ErrorID, "Falsche Error-ID gesetzt");
                    exceptionThrown = true;
                }
                Assert.IsTrue(exceptionThrown, "FE_ErrorException erwartet: Null-Pointer auf Parameter-1");
            }

            [Test]
            public void Test_DeviceErrorModuleVM_Constructor_Parameter2()
            {
                IConnectedDevice device = new ConnectedDeviceStub();

                bool exceptionThrown = false;
                try
                {
                    new DeviceErrorModuleNoDeviceStopVM(device, null, new DialogServiceStub(), new FileStreamWrapStub());
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof (FE_ErrorException), ex, "Falscher Typ der Exception");
                    Assert.AreEqual(224, ((FE_ErrorException)ex).error.ClassID, "Falsche Class-ID gesetzt");
                    Assert.AreEqual(1, ((FE_ErrorException)ex).error.MethodID, "Falsche Method-ID gesetzt");
                    Assert.AreEqual(2, ((FE_ErrorException)ex).error.ErrorID, "Falsche Error-ID gesetzt");
                    exceptionThrown = true;
                }
                Assert.IsTrue(exceptionThrown, "FE_ErrorException erwartet: Null-Pointer auf Parameter-1");
            }

            /// <summary>
            /// The test expects the refresh command to reach getErrorData with the stream state set
            /// to Idle. That should only request a refresh: there are no Cortex calls on either
            /// CPU, the cached ErrorData is not read, and the waiting message is shown.
            /// </summary>
            [Test, RequiresSTA]
            public void Test_DeviceErrorModuleVM_Constructor()
            {
                ConnectedDeviceStub device = new ConnectedDeviceStub();
                TestDeviceErrorModuleNoDeviceStopVM.messageStub msg = new TestDeviceErrorModuleNoDeviceStopVM.messageStub();
                msg.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_DeviceErrorModuleVM_WaitingForDeviceData", "TestText143"));
                DeviceErrorModuleNoDeviceStopVM vm = new DeviceErrorModuleNoDeviceStopVM(device, msg, new DialogServiceStub(), new FileStreamWrapStub());
                
                // ACT
                vm.RefreshErrorData.Execute(null);

                // VERIFY
                Assert.IsTrue(device.RefreshCalled, "Modul nicht aktualisiert");
                Assert.AreEqual(0, device.OrderList1.Count, "Falsche Anzahl Aufrufe");
                Assert.AreEqual(0, device.OrderList2.Count, "Falsche Anzahl Aufrufe");
                Assert.IsFalse(device.DeviceErrorModulAccess, "Es erfolgte bereits ein Zugriff auf das ErrorModul");
                Assert.IsTrue(msg.AbgefragteMsgIds.Contains("Cyvofen_Id_Gui_DeviceErrorModuleVM_WaitingForDeviceData"), "Id nicht abgefragt");
                Assert.AreEqual("TestText143", vm.Message.Value, "Falsche Message gesetzt");
            }

            /// <summary>
            /// Builds a binary error module with 10 entries, module number 105 and a CRC, attaches
            /// it to the stub, then raises the event. The test then checks that the handler read
            /// ErrorData and produced 10 entries along with the expected message and bus error
            /// lookups.
            /// </summary>
            [Test, RequiresSTA]
            public void Test_DeviceErrorModuleVM_EventNewErrorModul()
            {
                List<byte> bytes = new List<byte>();
                ErrorModule.ErrorModuleTest.SharedTest_CreateBinDataForErrorEntries(0, 10, bytes);
                BinaryData binaryData = new BinaryData(bytes);
                binaryData.AddModuleNr(105);
                binaryData.AddCRC();
                byte[] testBytes = binaryData.ToByteArray();
                IErrorModule errorModul = new ErrorModule(testBytes);

                ConnectedDeviceStub device = new ConnectedDeviceStub();
                TestDeviceErrorModuleNoDeviceStopVM.messageStub msg = new TestDeviceErrorModuleNoDeviceStopVM.messageStub();
                msg.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_DeviceErrorModuleVM_WaitingForDeviceData", "TestText1"));
                msg.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_DeviceErrorModuleVM_ErrorHistoryIsAvailable", "TestText2"));
                msg.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_DeviceErrorModuleVM_BusErrorMessage", "Test: %0"));
                DeviceErrorModuleNoDeviceStopVM vm = new DeviceErrorModuleNoDeviceStopVM(device, msg, new DialogServiceStub(), new FileStreamWrapStub());
                vm.RefreshErrorData.Execute(null);
                Assert.IsTrue(msg.AbgefragteMsgIds.Contains("Cyvofen_Id_Gui_DeviceErrorModuleVM_WaitingForDeviceData"), "Id nicht abgefragt");
                Assert.AreEqual("TestText1", vm.Message.Value, "Falsche Message gesetzt");
                Assert.IsFalse(device.DeviceErrorModulAccess, "Es erfolgte ein Zugriff auf das ErrorModul");
                // The module is attached only after the refresh request, so the earlier assert
                // proves that getErrorData did not read ErrorData in the Idle path.
                device.DeviceErrorModule = errorModul;

                // ACT
                device.SendEventNewErrorDataIfRegistered();

                // VERIFY
                Assert.AreEqual(0, device.OrderList1.Count, "Falsche Anzahl Aufrufe");
                Assert.AreEqual(0, device.OrderList2.Count, "Falsche Anzahl Aufrufe");
                Assert.IsTrue(device.DeviceErrorModulAccess, "Es erfolgte kein Zugriff auf das ErrorModul");
                Assert.IsTrue(msg.AbgefragteMsgIds.Contains("Cyvofen_Id_Gui_DeviceErrorModuleVM_ErrorHistoryIsAvailable"), "Id nicht abgefragt");
                Assert.AreEqual("TestText2", vm.Message.Value, "Falsche Message gesetzt");
                Assert.IsTrue(msg.AbgefragteMsgIds.Contains("Cyvofen_Id_Gui_DeviceErrorModuleVM_BusErrorMessage"), "Id nicht abgefragt");
                Assert.AreEqual(10, vm.ErrorEntries.Count, "Falsche Anzahl an Erroreinträgen");
            }

            [Test, RequiresSTA]
            public void Test_DeviceErrorModuleVM_EventNewErrorModul_NoEntries()
            {
                // Wraps a 1016-byte payload with module number 105 and a CRC; the test expects a
                // module from this payload to yield no error entries.
                BinaryData binaryData = new BinaryData(new byte[1016]);
                binaryData.AddModuleNr(105);
                binaryData.AddCRC();
                byte[] testBytes = binaryData.ToByteArray();
                IErrorModule errorModul = new ErrorModule(testBytes);

                ConnectedDeviceStub device = new ConnectedDeviceStub();
                TestDeviceErrorModuleNoDeviceStopVM.messageStub msg = new TestDeviceErrorModuleNoDeviceStopVM.messageStub();
                msg.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_DeviceErrorModuleVM_WaitingForDeviceData", "TestText11"));
                msg.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_DeviceErrorModuleVM_NoErrorEntriesAvailable", "TestText22"));
                msg.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_DeviceErrorModuleVM_BusErrorMessage", "Test: %0"));
                DeviceErrorModuleNoDeviceStopVM vm = new DeviceErrorModuleNoDeviceStopVM(device, msg, new DialogServiceStub(), new FileStreamWrapStub());
                vm.RefreshErrorData.Execute(null);
                Assert.IsTrue(msg.AbgefragteMsgIds.Contains("Cyvofen_Id_Gui_DeviceErrorModuleVM_WaitingForDeviceData"), "Id nicht abgefragt");
                Assert.AreEqual("TestText11", vm.Message.Value, "Falsche Message gesetzt");
                Assert.IsFalse(device.DeviceErrorModulAccess, "Es erfolgte ein Zugriff auf das ErrorModul");
                device.DeviceErrorModule = errorModul;

                // ACT
                device.SendEventNewErrorDataIfRegistered();

                // VERIFY
                Assert.AreEqual(0, device.OrderList1.Count, "Falsche Anzahl Aufrufe");
                Assert.AreEqual(0, device.OrderList2.Count, "Falsche Anzahl Aufrufe");
                Assert.IsTrue(device.DeviceErrorModulAccess, "Es erfolgte kein Zugriff auf das ErrorModul");
                Assert.IsTrue(msg.AbgefragteMsgIds.Contains("Cyvofen_Id_Gui_DeviceErrorModuleVM_NoErrorEntriesAvailable"), "Id nicht abgefragt");
                Assert.AreEqual("TestText22", vm.Message.Value, "Falsche Message gesetzt");
                Assert.IsTrue(msg.AbgefragteMsgIds.Contains("Cyvofen_Id_Gui_DeviceErrorModuleVM_BusErrorMessage"), "Id nicht abgefragt");
                Assert.AreEqual(0, vm.ErrorEntries.Count, "Falsche Anzahl an Erroreinträgen");
            }

            /// <summary>
            /// With ErrorData returning null, the test expects the no-error-module message, 0
            /// entries, and the bus error text still to be set.
            /// </summary>
            [Test, RequiresSTA]
            public void Test_DeviceErrorModuleVM_EventNewErrorModul_NoErrorModul()
            {
                ConnectedDeviceStub device = new ConnectedDeviceStub();
                TestDeviceErrorModuleNoDeviceStopVM.messageStub msg = new TestDeviceErrorModuleNoDeviceStopVM.messageStub();
                msg.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_DeviceErrorModuleVM_WaitingForDeviceData", "TestText111"));
                msg.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_DeviceErrorModuleVM_NoErrorModuleFromDevice", "TestText222"));
                msg.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_DeviceErrorModuleVM_BusErrorMessage", "Test: %0"));
                DeviceErrorModuleNoDeviceStopVM vm = new DeviceErrorModuleNoDeviceStopVM(device, msg, new DialogServiceStub(), new FileStreamWrapStub());
                vm.RefreshErrorData.Execute(null);
                Assert.IsTrue(msg.AbgefragteMsgIds.Contains("Cyvofen_Id_Gui_DeviceErrorModuleVM_WaitingForDeviceData"), "Id nicht abgefragt");
                Assert.AreEqual("TestText111", vm.Message.Value, "Falsche Message gesetzt");
                Assert.IsFalse(device.DeviceErrorModulAccess, "Es erfolgte ein Zugriff auf das ErrorModul");
                device.DeviceErrorModule = null;

                // ACT
                device.SendEventNewErrorDataIfRegistered();

                // VERIFY
                Assert.AreEqual(0, device.OrderList1.Count, "Falsche Anzahl Aufrufe");
                Assert.AreEqual(0, device.OrderList2.Count, "Falsche Anzahl Aufrufe");
                Assert.IsTrue(device.DeviceErrorModulAccess, "Es erfolgte kein Zugriff auf das ErrorModul");
                Assert.IsTrue(msg.AbgefragteMsgIds.Contains("Cyvofen_Id_Gui_DeviceErrorModuleVM_NoErrorModuleFromDevice"), "Id nicht abgefragt");
                Assert.AreEqual("TestText222", vm.Message.Value, "Falsche Message gesetzt");
                Assert.IsTrue(msg.AbgefragteMsgIds.Contains("Cyvofen_Id_Gui_DeviceErrorModuleVM_BusErrorMessage"), "Id nicht abgefragt");
                Assert.AreEqual(0, vm.ErrorEntries.Count, "Falsche Anzahl an Erroreinträgen");
            }
            private class messageStub : MessagesStubTemplate
            {
            }

            private class modulStub : Modul_StubTemplate
            {
                public byte[] Test_BinData;

                public modulStub()
                {
                }

                public modulStub(byte[] testDaten)
                {
                    Test_BinData = testDaten;
                }

                public override byte[] BinData
                {
                    get { return Test_BinData; }
                }
            }

            /// <summary>
            /// Records every device call so the tests can check what the view model touched: Cortex
            /// calls per CPU go into the two order lists, and reading ErrorData sets
            /// DeviceErrorModulAccess.
            /// </summary>
            private class ConnectedDeviceStub : ConnectedDeviceStubTemplate
            {
                public List<string> OrderList1 = new List<string>();
                public List<string> OrderList2 = new List<string>();
                public uint CountGetModuleCalled1 = 0;
                public uint CountGetModuleCalled2 = 0;
                public uint Nr;
                public IModul Test_ModuleCPU1 = null;
                public IModul Test_ModuleCPU2 = null;
                public CPU AktuelleCPU;
                public bool ThrowException = false;
                public Error StartCortexCommunicationError = null;
                public bool StopCortexCommunicationSuccess = true;
                public Error GetModuleError = null;
                public ConnectedDevice.StreamStates Test_StreamStates;
                public bool RefreshCalled = false;
                public bool DeviceErrorModulAccess = false;
                public IErrorModule DeviceErrorModule = null;
                public uint? Test_SystembusError = null;

                public override ConnectedDevice.StreamStates StreamState
                {
                    get
                    {
                        return Test_StreamStates;
                    }
                }

                /// <summary>
                /// Calls for CPU.One are logged in OrderList1 and calls for any other CPU in
                /// OrderList2. The chosen CPU also steers GetModule, StopCortexCommunication and
                /// Refresh.
                /// </summary>
                public override Error StartCortexCommunication(CPU cpu)
                {
                    if (ThrowException)
                    {
                        throw new NotImplementedException();
                    }
                    AktuelleCPU = cpu;
                    if (AktuelleCPU == CPU.One)
                    {
                        OrderList1.Add("StartCortexCommunication");
                    }
                    else
                    {
                        OrderList2.Add("StartCortexCommunication");
                    }
                    return StartCortexCommunicationError;
                }
                /// <summary>
                /// Returns the preset module for the CPU selected by the last
                /// StartCortexCommunication call and counts the calls per CPU.
                /// </summary>
                public override Error GetModule(uint nr, out IModul mod)
                {
                    Nr = nr;
                    if (AktuelleCPU == CPU.One)
                    {
                        mod = Test_ModuleCPU1;
                        CountGetModuleCalled1++;
                        OrderList1.Add("GetModule");
                    }
                    else
                    {
                        mod = Test_ModuleCPU2;
                        CountGetModuleCalled2++;
                        OrderList2.Add("GetModule");
                    }
                    return GetModuleError;
                }

                public override bool StopCortexCommunication()
                {
                    if (AktuelleCPU == CPU.One)
                    {
                        OrderList1.Add("StopCortexCommunication");
                    }
                    else
                    {
                        OrderList2.Add("StopCortexCommunication");
                    }
                    return StopCortexCommunicationSuccess;
                }

                public override void Refresh()
                {
                    if (AktuelleCPU == CPU.One)
                    {
                        OrderList1.Add("Refresh");
                    }
                    else
                    {
                        OrderList2.Add("Refresh");
                    }
                }
                public override void RefreshErrorData()
                {
                    RefreshCalled = true;
                }

                /// <summary>
                /// The getter has a side effect: any read, including the one in fillEntries, marks
                /// the stub as accessed.
                /// </summary>
                public override IErrorModule ErrorData
                {
                    get
                    {
                        DeviceErrorModulAccess = true;
                        return DeviceErrorModule;
                    }
                }

                /// <summary>
                /// Raises the event only if something has subscribed, and reports whether it did.
                /// The tests ignore the result and rely on the constructor's subscription.
                /// </summary>
                public bool SendEventNewErrorDataIfRegistered()
                {
                    if (EventNewErrorData != null)
                    {
                        EventNewErrorData();
                        return true;
                    }
                    return false;
                }

                public override uint? SystemBusError
                {
                    get { return Test_SystembusError; }
                }

                /// <summary>
                /// Is a field-like event override, so the stub itself can invoke it in
                /// SendEventNewErrorDataIfRegistered.
                /// </summary>
                public override event Action EventNewErrorData;
            }
        }
    }
}
