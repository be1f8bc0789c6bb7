/*
 * Drives the program's USB code against PlainUsbDevice, the stub device that keeps the modules
 * written to each CPU and replays info and live streams from its public fields. Each test plugs
 * one device and reaches it through a ConnectedDeviceManager, either its own or a project
 * folder's. It then moves modules with UsbTransfer, and the run helper waits for each job through
 * its finish and cancel events. DeviceFolder replaces the Device menu's dialogs with fakes, so
 * SaveToDevice and LoadFromDevice run without windows while the hash view model stays available
 * for inspection. TearDown disposes and unplugs everything, because the stub's plugged list is
 * static and shared by all tests.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using Cyvofen.Core.Binary;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.FileContainer;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Message;
using Cyvofen.Core.Wrappers;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Build;
using Cyvofen.Fmsc.Communication;
using Cyvofen.Fmsc.Modules;
using Cyvofen.Fmsc.Modules.ProjectData;
using Cyvofen.Fmsc.Modules.Security;
using Cyvofen.FMSCStudio.DeviceErrorViews;
using Cyvofen.FMSCStudio.MainWindow.DeviceHistoryGui;
using Cyvofen.FMSCStudio.PrjFolder;
using Cyvofen.FMSCStudio.PrjFolder.HashConfirm;
using Cyvofen.FMSCStudio.UsbTransfer_Gui;
using FakeItEasy;
using FMSCStudio.Tests.Part004;
using LibUsbDotNet;
using NUnit.Framework;

namespace FMSCStudio.Tests.Part002Build
{
    /// <summary>
    /// The Device menu's jobs against the plain stand-in USB device (stubs/LibUsbDotNet), through the
    /// program's own ConnectedDeviceManager, ConnectedDevice, UsbTransfer and the windows' view models.
    /// </summary>
    [TestFixture]
    public class UsbDeviceTests
    {
        /// <summary>
        /// The device stays in the stub's static plugged list until Unplug is called, so TearDown
        /// must unplug it or the next test's Single() calls would see two devices.
        /// </summary>
        private PlainUsbDevice _Plugged;
        /// <summary>
        /// Set only by tests that go through plug(); tests that use a project folder reach that
        /// folder's own manager instead.
        /// </summary>
        private ConnectedDeviceManager _Manager;
        private ProjectFolder _Folder;

        /// <summary>
        /// Runs once before all tests; reading ProgramSession.Main here makes the program's start
        /// happen before any test plugs a device.
        /// </summary>
        [OneTimeSetUp]
        public void StartProgram()
        {
            // the settings (USB timeouts), messages and catalogue as the program's start loads them
            Assert.IsNotNull(ProgramSession.Main);
        }

        [TearDown]
        public void TearDown()
        {
            // Unplug removes the device from the stub's static list and closes it, which joins any
            // stream thread still running, for example one left behind by a failed live debug
            // test.
            if (_Manager != null) _Manager.Dispose();
            if (_Folder != null) _Folder.Dispose();
            if (_Plugged != null) _Plugged.Unplug();
            // Nulling the fields keeps the next TearDown from disposing or unplugging the same
            // objects again, since NUnit uses one fixture instance for all tests.
            _Manager = null;
            _Folder = null;
            _Plugged = null;
        }

        /// <summary>
        /// Plugs one device and builds a manager over an empty base device list. Single() fails
        /// unless exactly one device is connected, and TearDown's unplugging keeps that true.
        /// </summary>
        private IConnectedDevice plug()
        {
            // bcdDevice 0x0123 is the value the version test expects to read back as "1.23".
            _Plugged = PlainUsbDevice.Plug(0x0123);
            _Plugged.DeviceUid = 0x1234;
            _Manager = new ConnectedDeviceManager(new Log(LoggingLevel.ALL), new IBaseDevice[0]);
            return _Manager.ConnectedDevices.Single();
        }

        [Test]
        public void Version_OnlyAPluggedDeviceIsFound_TheProjectFolderShowsItsNameAndBcdVersion()
        {
            // the device menu takes its devices from the project folder's manager, which knows the catalogue's devices
            IBaseDevice master = ProgramSession.Main.AllBaseObjects.OfType<IBaseDevice>().First(d => d.Id == "Cyvofen_Id_Dev_0_FMSC_Master_Eco");
            // The device reports the master's unique id; the assertions below expect the folder's
            // manager to name it after the catalogue's master.
            _Plugged = PlainUsbDevice.Plug(0x0123);
            _Plugged.DeviceUid = master.UsbActions.DeviceUniqueId;
            _Folder = ProgramSession.NewProjectFolder();
            IConnectedDevice device = _Folder.ConnectedDeviceManager.ConnectedDevices.Single();

            // The BCD word 0x0123 reads as major 1, minor 23.
            Assert.AreEqual("1.23", device.DeviceVersion);
            Assert.AreEqual(Messages.Global.Get(master.Id + "-Name"), device.ProductName);
            // Nothing has been written to the stub yet, so the device holds no project.
            Assert.AreEqual(ConnectedDeviceState.NoProject, device.DeviceState);
        }

        /// <summary>A project as the build makes it: program module, name, password protection, id and error module.</summary>
        private static BuildMain project(string name)
        {
            // The same program module 103 that BuildMainTests uses; AddModules then adds the id
            // and error modules to the three modules given.
            BinaryData data = new BinaryData();
            data.Add(new byte[] { 29, 0, 30, 0, 31 });
            data.AddModuleNr(103);
            data.AddCRC();
            BuildMain build = new BuildMain();
            build.AddModules(new List<IModul> { new Modul(data.ToByteArray()) { ModulNumber = 103 }, new ProjectNameModule(name), new PasswortSchutzModul() });
            return build;
        }

        /// <summary>Starts one transfer job and waits for its end; the errors it was cancelled with, or null.</summary>
        private static Error[] run(UsbTransfer transfer, Action<UsbTransfer> job)
        {
            // Handlers for all four outcomes are attached because one helper serves upload, erase
            // and download; whichever fires first ends the wait.
            Error[] cancelled = null;
            ManualResetEvent done = new ManualResetEvent(false);
            transfer.EventUploadFinished += () => done.Set();
            transfer.EventEraseUserDataFinished += () => done.Set();
            transfer.EventDownloadFinished += (cpu1, cpu2) => done.Set();
            // The errors are stored before the event is set, so they are visible once WaitOne
            // returns.
            transfer.EventTransferCancelled += errors => { cancelled = errors; done.Set(); };
            job(transfer);
            // Sixty seconds bound a hung transfer; a timeout fails the test instead of blocking
            // it.
            Assert.IsTrue(done.WaitOne(60000), "the transfer neither finished nor was cancelled");
            return cancelled;
        }

        private static void upload(IConnectedDevice device, params IModul[] modules)
        {
            // A non-null result means the upload was cancelled with errors.
            Assert.IsNull(run(new UsbTransfer(device), t => t.UploadModulesAsync(new UsbTransferData.UploadData { Modules = modules })), "the upload was cancelled");
        }

        /// <summary>
        /// The window's project folder with the Device menu's dialogs: the selection picks the plugged device, the
        /// progress window runs UsbTransfer's upload or download and hands on the downloaded modules as the window's
        /// handler does, answering true as after a transfer without errors; the hash window is not shown, its view model is kept.
        /// </summary>
        private class DeviceFolder : ProjectFolder
        {
            /// <summary>
            /// The dialog stub is set to answer Yes to message boxes, so confirmation prompts on
            /// the way to saving or loading pass without a window.
            /// </summary>
            public DeviceFolder() : base(ProgramSession.Main, ProgramSession.Combination, ProgramSession.Simulator, ProgramSession.Layout, Log.Global,
                new Size(10, 10), false, new DialogServiceStub { Test_MsgboxReturn = MessageBoxResult.Yes }, new FileStreamWrap()) { }

            /// <summary>
            /// Filled when the folder asks for the hash view, so tests can check the view model
            /// after SaveToDevice.
            /// </summary>
            public IShowAndConfirmHash Hash;

            protected override IUsbDeviceSelectionGui CreateUsbDeviceSelectionGui(UsbActions usbAction, IBaseDevice[] baseDevices, IConnectedDeviceManager deviceManager, IProjectFolder projectFolder)
            {
                IUsbDeviceSelectionGui selection = A.Fake<IUsbDeviceSelectionGui>();
                // Picks the one connected device; Single() throws if the manager sees none or
                // several.
                A.CallTo(() => selection.SelectedUsbDevice).Returns(deviceManager.ConnectedDevices.Single());
                return selection;
            }

            protected override IHashAnzeige CreateShowAndConfirmHashView(IShowAndConfirmHash viewModel)
            {
                Hash = viewModel;
                // A fake view, so nothing is shown and confirming the hash is left to the test.
                return A.Fake<IHashAnzeige>();
            }

            protected override IUsbTransferProgressGui CreateUsbTransferProgressGui(IConnectedDevice device)
            {
                IUsbTransferProgressGui progress = A.Fake<IUsbTransferProgressGui>();
                // The download call and the captured modules share this transfer; uploads get
                // their own transfer through upload().
                UsbTransfer transfer = new UsbTransfer(device);
                List<IModul> cpu1 = null, cpu2 = null;
                // Keeps the per-CPU module lists that the download hands over, for ShowDialog to
                // pass on.
                transfer.EventDownloadFinished += (modules1, modules2) => { cpu1 = modules1; cpu2 = modules2; };
                A.CallTo(() => progress.UploadProject(A<List<IModul>>._, A<IHashAnzeige>._)).Invokes((List<IModul> modules, IHashAnzeige hash) => upload(device, modules.ToArray()));
                A.CallTo(() => progress.DownloadProject()).Invokes(() => Assert.IsNull(run(transfer, t => t.DownloadUserModulesAsync())));
                // ShowDialog raises the window's download event with whatever cpu1 and cpu2 hold
                // at that moment, so DownloadProject must have run first; before that, both are
                // null. The call then returns true.
                A.CallTo(() => progress.ShowDialog()).Invokes(() => progress.EventDownloadFinished += Raise.With<UsbTransferProgressGui.DelegateDownloadFinished>(cpu1, cpu2)).Returns(true);
                return progress;
            }
        }

        /// <summary>Save to device of the project "Line 4" of master, slave and app module (a project not yet saved is saved first, here to a file).</summary>
        private DeviceFolder saveToDevice()
        {
            // The master's unique id makes the folder's manager know the device as the master, as
            // in the version test.
            _Plugged = PlainUsbDevice.Plug(0x0123);
            _Plugged.DeviceUid = ProgramSession.Main.AllBaseObjects.OfType<IBaseDevice>().First(d => d.Id == "Cyvofen_Id_Dev_0_FMSC_Master_Eco").UsbActions.DeviceUniqueId;
            DeviceFolder folder = new DeviceFolder();
            _Folder = folder;
            folder.New();
            CheckAndBuildTests.AddMasterSlaveAndAppModule(folder.MainProject);
            folder.MainProject.Name = "Line 4"; // Save as names it after its file, SaveToFile(file) does not
            string file = Path.GetTempFileName();
            // The project is saved to a temporary file first, so SaveToDevice does not have to
            // save it itself; the file is then removed.
            folder.SaveToFile(file);
            File.Delete(file);
            // Runs through DeviceFolder's fakes: device selection, upload, and the kept hash view
            // model.
            Assert.IsTrue(folder.SaveToDevice(), "Save to device failed");
            return folder;
        }

        [Test]
        public void SaveToDevice_TheProjectIsConfirmedByItsHashAndThenShownByTheDevice()
        {
            DeviceFolder folder = saveToDevice();
            IConnectedDevice device = folder.ConnectedDeviceManager.ConnectedDevices.Single();

            // Compares the id the device now holds with the one the folder's build computed.
            Assert.IsTrue(folder.Hash.AreHashesEqual(), "the device's project id is not the build's");
            // A different project name gives a different fingerprint, so the same device must not
            // confirm it.
            Assert.IsFalse(new ShowAndConfirmHash(project("Line 5"), device).AreHashesEqual(), "another project's hash was confirmed");
            // as the progress window does once the hash is confirmed
            Assert.IsNull(device.UnlockProject());
            // Refresh re-reads the device, after which the unlocked project counts as running.
            device.Refresh();
            Assert.AreEqual(ConnectedDeviceState.Running, device.DeviceState);
            Assert.AreEqual("Line 4", device.ProjectName.ProjectName);
            // The id on the device is byte for byte the fingerprint the build computed.
            CollectionAssert.AreEqual(folder.BuildMain.Modul_ProjectID.ProjectHash, device.ProjectId.ProjectHash);
        }

        [Test]
        public void OpenFromDevice_TheProjectSavedToTheDeviceOpensWithItsItems()
        {
            // Save to device, a new project, then Open from device
            saveToDevice();
            // Starting a new project first means the devices and app module asserted below can
            // only come from the device.
            _Folder.New();

            _Folder.LoadFromDevice();

            // Only the master and the slave are passive devices; the app module is counted
            // separately below.
            CollectionAssert.AreEquivalent(new[] { "Cyvofen_Id_Dev_0_FMSC_Master_Eco", "Cyvofen_Id_Dev_0_FMSC_StandardSlave_Basic" }, _Folder.MainProject.Get.PassiveDevice.All().Select(d => d.Id));
            Assert.AreEqual(1, _Folder.MainProject.GetCore.PassiveAppModul.All().Count);
        }

        [Test]
        public void Clear_ErasesTheProjectButKeepsTheHistory()
        {
            IConnectedDevice device = plug();
            // Uploads without a project folder, so no selection or hash view is involved.
            upload(device, project("Line 4").GetModules());

            // The assertions below show that the erase removes the project while the history entry
            // written by the upload stays.
            Assert.IsNull(run(new UsbTransfer(device), t => t.EraseUserDataAsync(false)));
            device.Refresh();

            Assert.AreEqual(ConnectedDeviceState.NoProject, device.DeviceState);
            Assert.IsNull(device.ProjectName);
            DeviceHistoryVM history = new DeviceHistoryVM(device, Messages.Global, A.Fake<IDialogService>(), new FileStreamWrap());
            CollectionAssert.AreEqual(new[] { "Line 4" }, history.History_Entries.Select(e => e.ProjectName));
        }

        [Test]
        public void History_EachSaveAddsAnEntry_NewestFirst()
        {
            IConnectedDevice device = plug();
            // Two uploads of different projects to the same device; the history lists them in
            // reverse order of writing.
            upload(device, project("Line 4").GetModules());
            BuildMain second = project("Line 5");
            upload(device, second.GetModules());

            DeviceHistoryVM history = new DeviceHistoryVM(device, Messages.Global, A.Fake<IDialogService>(), new FileStreamWrap());

            CollectionAssert.AreEqual(new[] { "Line 5", "Line 4" }, history.History_Entries.Select(e => e.ProjectName));
            // Entry 0, the newest, carries the project id of the second build.
            CollectionAssert.AreEqual(second.Modul_ProjectID.ProjectHash, history.History_Entries[0].Hash);
            Assert.IsTrue(history.ExportHistory.CanExecute(null));
        }

        [Test]
        public void History_AHistoryBlockTooShortToReadIsStartedAfreshBySave()
        {
            IConnectedDevice device = plug();
            // A module 113 with one payload byte, plus number and CRC, is too short to read as a
            // history.
            BinaryData shortBlock = new BinaryData(new byte[] { 0 });
            shortBlock.AddModuleNr(113);
            shortBlock.AddCRC();
            // WriteModule writes to the selected CPU, so CPU One is selected first; the stub keeps
            // a separate module list per CPU.
            device.StartCortexCommunication(CPU.One);
            // A null result means the write raised no error.
            Assert.IsNull(device.WriteModule(new Modul(shortBlock.ToByteArray()) { ModulNumber = 113 }, false));

            // The upload starts the unreadable block afresh instead of failing, so the history
            // then holds only the new entry.
            upload(device, project("Line 4").GetModules());

            DeviceHistoryVM history = new DeviceHistoryVM(device, Messages.Global, A.Fake<IDialogService>(), new FileStreamWrap());
            CollectionAssert.AreEqual(new[] { "Line 4" }, history.History_Entries.Select(e => e.ProjectName));
        }

        [Test]
        public void Errors_TheDevicesErrorModuleAndBusErrorAreShown()
        {
            IConnectedDevice device = plug();
            // The stub sends this value in the info stream under tag E7; it is read back at the
            // end.
            _Plugged.SystemBusError = 7;
            // an error module holding two entries (read pointer 0, write pointer 2), as the device keeps it
            byte[] payload = new byte[1016];
            // Byte 2 holds the write pointer 2, and the read pointer bytes stay 0.
            payload[2] = 2;
            // Two seven-byte entries from offset 4, each one byte followed by three little-endian
            // UInt16 values, for example 1 then 10, 11, 12. The asserts below expect 11 and 21,
            // the middle value of each entry, as ErrorCodeCpu1.
            new byte[] { 1, 10, 0, 11, 0, 12, 0, 2, 20, 0, 21, 0, 22, 0 }.CopyTo(payload, 4);
            BinaryData data = new BinaryData(payload);
            data.AddModuleNr(105);
            data.AddCRC();
            // The modules go straight to UsbTransfer without BuildMain, so this id module is
            // written exactly as built.
            upload(device, new ProjectIdModule(new byte[20], ProjectIdModule.SourceType.ProjectHash), new ProjectNameModule("Line 4"), new ErrorModule(data.ToByteArray()));

            DeviceErrorModuleVM errors = new DeviceErrorModuleVM(device, Messages.Global, A.Fake<IDialogService>(), new FileStreamWrap());
            // RefreshErrorData reads the error module from the device before the count is checked.
            errors.RefreshErrorData.Execute(null);
            Assert.AreEqual(2, errors.ErrorEntries.Count);
            Assert.IsTrue(errors.ExportErrorData.CanExecute(null));

            // the device's info stream with its error module
            device.RefreshErrorData();
            while (device.StreamState != ConnectedDevice.StreamStates.Idle) Thread.Sleep(5);
            // The info stream's error data yields the same two entries as the written module; the
            // stub puts module 105 into that stream only in its error mode.
            CollectionAssert.AreEqual(new ushort[] { 11, 21 }, device.ErrorData.ErrorEntries.Select(e => e.ErrorCodeCpu1));
            Assert.AreEqual(7u, device.SystemBusError);
        }

        [Test]
        public void LiveDebug_ValuesAndChangesArrive_StopReturnsToIdle()
        {
            IConnectedDevice device = plug();
            // The stream starts before any values are set, so the stub's first packets carry no
            // timers or merkers.
            device.StartLiveDebugStream();
            Assert.AreEqual(ConnectedDevice.StreamStates.LiveDebug, device.StreamState);
            BlockingCollection<DebugDataValue[]> timers = new BlockingCollection<DebugDataValue[]>(), merkers = new BlockingCollection<DebugDataValue[]>();
            // The handlers collect each batch the device reports as changed, and
            // BlockingCollection lets the test wait for them with a timeout.
            device.DebugDataUsb.EventSoftTimerChanged += values => timers.Add(values);
            device.DebugDataUsb.EventMerkerChanged += values => merkers.Add(values);
            DebugDataValue[] values1, values2, merkerValues = null;

            // Merkers are set before timers, one byte each; the first report of each kind is taken
            // with a five-second limit.
            _Plugged.Merkers = new byte[] { 1, 0, 0, 1 };
            _Plugged.Timers = new uint[] { 100, 200 };
            Assert.IsTrue(timers.TryTake(out values1, 5000) && merkers.TryTake(out merkerValues, 5000), "no values arrived");
            // Changing only the second timer must yield a batch containing just that timer.
            _Plugged.Timers = new uint[] { 100, 250 };
            Assert.IsTrue(timers.TryTake(out values2, 5000), "no change arrived");

            CollectionAssert.AreEqual(new uint[] { 100, 200 }, values1.OrderBy(v => v.Number).Select(v => v.Value));
            CollectionAssert.AreEqual(new uint[] { 1, 0, 0, 1 }, merkerValues.OrderBy(v => v.Number).Select(v => v.Value));
            // Timers are numbered from 0 in order, so the second timer is number 1 and carries
            // 250.
            Assert.AreEqual(1u, values2.Single().Number);
            Assert.AreEqual(250u, values2.Single().Value);
            // StopStreaming has left the state Idle by the time it returns.
            device.StopStreaming();
            Assert.AreEqual(ConnectedDevice.StreamStates.Idle, device.StreamState);
        }

        /// <summary>A system package as SystemUpload reads it: system module 10 (the jump-in module of both CPUs) and user module 200.</summary>
        private static FileContainer package(string version)
        {
            FileContainer container = new FileContainer();
            Action<string, byte[]> add = (name, bytes) => container.Add(new FileContainerItem(new MemoryStream(bytes)) { Name = name });
            add("DataFiles.xml", Encoding.UTF8.GetBytes("<DataFiles><FILE_LOAD SRC=\"System.xml\" /></DataFiles>"));
            // Only the version attribute varies; module 10 is marked for both CPUs and module 200
            // for CPU one only, which the test checks per CPU.
            add("System.xml", Encoding.UTF8.GetBytes("<System><OBJECT VERSION=\"" + version + "\" JUMP_IN_MODULE_CPU1=\"10\" JUMP_IN_MODULE_CPU2=\"10\" />"
                + "<MODULE BINARYFILE=\"10.bin\" UPLOAD_CPU1=\"True\" UPLOAD_CPU2=\"True\" PAGE_ALIGN=\"False\" MODULE_NUMBER=\"10\" SYSTEM_Id=\"1\" />"
                + "<MODULE BINARYFILE=\"200.bin\" UPLOAD_CPU1=\"True\" UPLOAD_CPU2=\"False\" PAGE_ALIGN=\"False\" MODULE_NUMBER=\"200\" USER_Id=\"1\" /></System>"));
            foreach (uint nr in new uint[] { 10, 200 })
            {
                // Each module binary is four payload bytes followed by its number and CRC, stored
                // under the name BINARYFILE gives it.
                BinaryData data = new BinaryData(new byte[] { 5, 6, 7, 8 });
                data.AddModuleNr(nr);
                data.AddCRC();
                add(nr + ".bin", data.ToByteArray());
            }
            return container;
        }

        [Test]
        public void SystemUpload_WritesThePackageToBothCpus_AVersionTheDeviceCannotTakeIsRefusedAndErased()
        {
            IConnectedDevice device = plug();
            IModul module;
            // The first package carries a version in the accepted x.yy form and uploads without
            // errors.
            Assert.IsNull(run(new UsbTransfer(device), t => t.UploadModulesAsync(new SystemUpload(package("1.24")).UploadDataSystem)));
            // Each CPU is selected before its modules are requested, since the stub keeps a
            // separate list per CPU; a null result means the module was found.
            device.StartCortexCommunication(CPU.Two);
            Assert.IsNull(device.GetModule(10, out module), "the system module is not on the second CPU");
            device.StartCortexCommunication(CPU.One);
            Assert.IsNull(device.GetModule(200, out module), "the user module is not on the first CPU");

            // SetVersion takes "x.yy" only; after a refused version both CPUs are erased
            Error[] refused = run(new UsbTransfer(device), t => t.UploadModulesAsync(new SystemUpload(package("1.2")).UploadDataSystem));
            // The refusal arrives as cancel errors; the class, method and error ids of the first
            // one are compared.
            Assert.AreEqual(new uint[] { 156, 2, 9 }, new[] { refused[0].ClassID, refused[0].MethodID, refused[0].ErrorID });
            device.StartCortexCommunication(CPU.One);
            // A non-null GetModule result is an error, here meaning that module 10, written by the
            // first upload, is no longer on CPU one.
            Assert.IsNotNull(device.GetModule(10, out module), "the refused package stayed on the device");
            // Ends the CPU communication this test opened before TearDown closes the device.
            device.StopCortexCommunication();
        }
    }
}
