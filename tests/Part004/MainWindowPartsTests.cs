using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Message;
using Cyvofen.Core.Wrappers;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Communication;
using Cyvofen.Fmsc.Devices.InitData.UserInput.DeviceType0;
using Cyvofen.Fmsc.Modules.Security;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Active.AppConfigs;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.FMSCStudio.BuildErrorViews;
using Cyvofen.FMSCStudio.DeviceConfigViews;
using Cyvofen.FMSCStudio.DeviceErrorViews;
using Cyvofen.FMSCStudio.MainWindow;
using Cyvofen.FMSCStudio.PrjFolder;
using LibUsbDotNet;
using NUnit.Framework;

namespace FMSCStudio.Tests.Part004
{
    /// <summary>
    /// The parts the main window opens or joins, driven through the program's own classes on a
    /// ProjectFolder as FMSCStudioWindow creates it; only the dialogs are stood in for.
    /// </summary>
    [TestFixture]
    public class MainWindowPartsTests
    {
        private const string Master = "Cyvofen_Id_Dev_0_FMSC_Master_Eco";

        [Test]
        public void Overview_AClickIsTakenBackToTheProjectsScale()
        {
            ProjectFolder folder = ProgramSession.NewProjectFolder();
            ProjectOverviewWindow overview = new ProjectOverviewWindow { ActiveProjectOverviewImage = new System.Windows.Controls.Image() };
            GridPoint zoomedTo = new GridPoint(-1, -1);
            overview.Event_ZoomToPositionRequest += (name, point) => zoomedTo = point;
            // the project drawn at a tenth of its size; a click at (49.5, 14.5) of the image is field (50;15) at 10x10
            overview.UpdateImage(folder.MainProject, null, 0.1);

            typeof(ProjectOverviewWindow).GetMethod("posRequest", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(overview, new object[] { new Point(49.5, 14.5) });

            Assert.AreEqual(new GridPoint(50, 15), zoomedTo);
        }

        [Test]
        public void DeviceConfiguration_AChangedInputOrCounterValueIsStoredInTheProject_DefaultsRestoresTheInput_ItOpensOnTheMasterAndTheSlave()
        {
            ProjectFolder folder = ProgramSession.NewProjectFolder();
            PassiveDevice device = ProgramSession.AddMaster(folder.MainProject);
            // group A as the inputs' control (InputControl) builds it for DeviceType0_Config: new inputs and encoder/counter
            Func<IInputGroup> groupA = () => ProgramSession.OpenInputGroup(device, "A");
            IInputGroup group = groupA();
            iInput input = group.I1;
            iEncoderCounter counter = group.EncoderCounter;
            // a new counter is off and I3 a normal input; Defaults keeps the off counter's resolution in its range
            Assert.AreEqual(eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive, counter.CurrentMode);
            Assert.AreEqual(eIN_Mode.Normal, group.I3.Mode);
            counter.Restore();
            Assert.IsTrue(counter.Resolution.IsValueValid, "resolution " + counter.Resolution.TextValue + " off its range");

            input.OnFilter.TextValue = "42";
            input.ExternalTestMode.Value = eIN_ExternalTestMode.TestWithOutput1;
            counter.SelectedMode.Value = counter.AllModes.Single(m => (string)m.Tag == eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3.ToString());
            counter.MaximumSpeed.TextValue = "100";

            Func<iInput> stored = () => folder.MainProject.Get.DeviceInitDataInput.ByBinding(device).Single(i => i.Id == input.Id);
            Assert.AreEqual("42", stored().OnFilter.TextValue);
            Assert.AreEqual(100, folder.MainProject.Get.DeviceInitDataEncoderCounter.ByBinding(device).Single(c => c.Id == counter.Id).MaximumSpeed.Value);

            // opened again on the stored rows, Defaults (handler_Button_Defaults_Click): the group's counter, then its inputs
            group = groupA();
            group.EncoderCounter.Restore();
            for (int i = 1; i <= 6; i++)
                group[i].Restore();
            Assert.AreEqual("10", stored().OnFilter.TextValue, "not the master's default on-filter");
            Assert.AreEqual(eIN_ExternalTestMode.ExternalTestNotActive, stored().ExternalTestMode.Value);

            // a double click on the master or the slave (DeviceInitDataController.StartConfigGUI): the inputs' control takes
            // the device's pulse outputs -O1..-O5 and goes on to fill its first row, which the no-op WPF step leaves null
            PassiveDevice slave = new PassiveDevice(ProgramSession.Main.AllBaseObjects.First(o => ((IBaseIdObject)o).Id == "Cyvofen_Id_Dev_0_FMSC_StandardSlave_Basic"));
            folder.MainProject.Update(slave);
            foreach (PassiveDevice opened in new[] { device, slave })
            {
                Exception wpfOnly = Assert.Throws<NullReferenceException>(() => new DeviceInitDataController().StartConfigGUI(opened));
                Assert.AreEqual(typeof(InputControl), new StackTrace(wpfOnly).GetFrame(0).GetMethod().DeclaringType);
            }
        }

        /// <summary>The password dialog the project asks with on open; it answers with the password the test knows.</summary>
        private class PasswordDialog : IPasswordInputGui
        {
            public static readonly List<PasswordAccessMode> Asked = new List<PasswordAccessMode>();
            private readonly PasswortSchutzModul _Psm;
            public PasswordDialog(string message, PasswortSchutzModul psm, PasswordAccessMode minAccessMode, bool isAdmin)
            {
                _Psm = psm;
                Asked.Add(minAccessMode);
            }
            public PasswordAccessMode AccessMode
            {
                get { return _Psm.VerifyPassword("Secret12") ? PasswordAccessMode.FullAccess : PasswordAccessMode.None; }
            }
            public bool? ShowDialog() { return true; }
        }

        [Test]
        public void ProjectPasswords_SetOnTheFoldersModule_AreAskedForWhenTheSavedProjectIsOpened()
        {
            string file = Path.Combine(Path.GetTempPath(), "MainWindowPartsTests" + ProjectFolder.FileExtension());
            ProjectFolder folder = ProgramSession.NewProjectFolder(new DialogServiceStub { Test_SfdReturn = true, Test_SfdFilename = file });
            // what PasswordSettingGui's OK writes to the module the menu entry opens it on
            folder.PasswortSchutzModule.SetPassword("Secret12");
            folder.PasswortSchutzModule.ProtectionLevel = PasswortProtectionLevel.Level_1;
            folder.PasswortSchutzModule.EnableDebug = false;
            folder.SaveToFile(file);

            FieldInfo dialogType = typeof(AccessManagement).GetField("_TypeForPasswordInputDialog", BindingFlags.NonPublic | BindingFlags.Instance);
            object before = dialogType.GetValue(AccessManagement.GetInstance());
            dialogType.SetValue(AccessManagement.GetInstance(), typeof(PasswordDialog));
            PasswordDialog.Asked.Clear();
            ProjectFolder opened = ProgramSession.NewProjectFolder();
            try
            {
                Assert.IsNotNull(opened.LoadFromFile(file), "the project did not open with its password");
            }
            finally
            {
                dialogType.SetValue(AccessManagement.GetInstance(), before);
                File.Delete(file);
            }
            CollectionAssert.AreEqual(new[] { PasswordAccessMode.FullAccess }, PasswordDialog.Asked);
            Assert.IsFalse(opened.PasswortSchutzModule.VerifyPassword("Secret13"), "a wrong password is taken");
        }

        [Test]
        public void Simulator_AnAppModuleThatCannotRun_StopsTheRunWithItsError()
        {
            // the project that builds, and a simulator named in its dialog whose master joins its AI1 to its Q1
            ProjectJobTests.SimulatorFolder folder = new ProjectJobTests.SimulatorFolder(new DialogServiceStub()) { NextName = "Sim 1" };
            folder.New();
            CheckAndBuildTests.AddMasterSlaveAndAppModule(folder.MainProject);
            folder.NewSimulator();
            ISimulatorProject simulator = folder.SimulatorProjects.Single();
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            foreach (iPassivePort port in simulator.Get.PassivePort.All().Where(p => p.Id == Master + "-AI1" || p.Id == Master + "-Q1"))
                simulator.Update(new ActivePort(port, (iBasePort)simulator.BaseObjectProvider.Find(port.Id), simulator) { X = port.Id.EndsWith("-Q1") ? 60 : 2, Y = 5 });
            string refused = ProgramSession.Connect(simulator, "-AI1-C1", "-Q1-C1");
            SynchronizationContext.SetSynchronizationContext(null);
            Assert.IsNull(refused);
            string stopMessage = null;
            ManualResetEvent stopped = new ManualResetEvent(false);
            simulator.SimuController.EventSimulatorStoppedWithMessage += (message, mainErrors, simuErrors) => { stopMessage = message; stopped.Set(); };

            // the simulator view's start: both projects are built (SimulatorBuildMan), then run until the app module fails
            simulator.SimuController.Start();

            Assert.IsTrue(stopped.WaitOne(30000), "the simulator did not stop");
            Assert.IsFalse(simulator.SimuController.IsRunning);
            StringAssert.Contains("no module host is available", stopMessage);
        }

        [Test]
        public void LiveDebug_TheManagerLocksTheProject_AndStopsWhenTheDeviceIsUnplugged()
        {
            ProjectFolder folder = ProgramSession.NewProjectFolder();
            PlainUsbDevice plugged = PlainUsbDevice.Plug(0x0123);
            using (ConnectedDeviceManager devices = new ConnectedDeviceManager(Log.Global, new IBaseDevice[0]))
            {
                IConnectedDevice device = devices.ConnectedDevices.Single();
                // as Device > Live debug starts it
                LiveDebuggingManager liveDebug = new LiveDebuggingManager(device, folder.MainProject.ProjectDebug, AccessManagement.GetInstance());
                liveDebug.Start();
                Assert.AreEqual(ConnectedDevice.StreamStates.LiveDebug, device.StreamState);
                Assert.IsTrue(folder.MainProject.ReadOnly, "the project is not locked while it is debugged");

                // unplugged: ConnectedDeviceManager drops the device and disposes it
                plugged.Unplug();
                device.Dispose();

                Assert.IsFalse(liveDebug.IsActive);
                Assert.IsFalse(folder.MainProject.ReadOnly, "the project stays locked after the device is gone");
            }
        }

        [Test]
        public void AppConfig_AValueSetForAnAppModulesPortIsStoredInTheProject()
        {
            ProjectFolder folder = ProgramSession.NewProjectFolder();
            IBaseAppModule module = ProgramSession.Main.AllBaseObjects.OfType<IBaseAppModule>().Single();
            // as the app module selection drags it and the workspace drops it
            PassiveAppModule passive = new PassiveAppModule((iBaseObject)module);
            ActivePort port = new ActivePort(passive.Ports[0], module.Ports[0], folder.MainProject);
            folder.MainProject.Update(new iDataItem[] { passive, port });
            folder.MainProject.SortCallPositions();
            // the editor the AppConfig dialog (a double click on the port) shows for the module's decimal value
            IConfigDezimal value = (IConfigDezimal)module.Configuration.Elements.Single();
            ConfigControlDecimal editor = new ConfigControlDecimal(folder.MainProject, port, value, Messages.Global);

            editor.ValueToDatabase = "250";

            Assert.AreEqual(250u, folder.MainProject.Get.AppConfigItem.OfActivePortWithAddress(port, value.Address).Value);
        }

        [Test]
        public void Check_AFlagUsedOnce_ReachesTheWarningsOfTheErrorList()
        {
            ProjectFolder folder = ProgramSession.NewProjectFolder();
            ProgramSession.AddMaster(folder.MainProject);
            PassiveFlag flag = new PassiveFlag((BaseObject)ProgramSession.Main.AllBaseObjects.First(o => o is IBaseFlag));
            folder.MainProject.Update(flag);
            // one use of the flag, as the flag view drags it onto the workspace
            iPassivePort flagPort = flag.Ports[0];
            folder.MainProject.Update(new ActivePort(flagPort, (iBasePort)folder.MainProject.BaseObjectProvider.Find(flagPort.Id), folder.MainProject));

            BuildErrorListViewModel list = new BuildErrorListViewModel(folder.CheckProject(), Messages.Global);

            CollectionAssert.Contains(list.BuildWarnings.Select(w => w.ErrorDescription), Messages.Global.Get("Cyvofen_Id_BuildError_CheckFlags_OnlyUsedOnce"));
        }

        [Test]
        public void DeviceErrors_ClosingTheWindowDuringLiveDebug_LeavesNoHandlerOnTheDevice()
        {
            // Device > Device errors during live debug; the device outlives the window, which its user closes
            ConnectedDeviceStubTemplate device = new ConnectedDeviceStubTemplate();
            // the window as its constructor leaves it (its texts need WPF): holding the view model it is shown on
            DeviceErrorWindow window = (DeviceErrorWindow)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(DeviceErrorWindow));
            typeof(DeviceErrorWindow).GetField("ViewModel", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(window, new DeviceErrorModuleNoDeviceStopVM(device, new Messages(), new DialogServiceStub(), new FileStreamWrapStub()));
            typeof(Window).GetMethod("OnClosed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, new object[] { EventArgs.Empty });

            foreach (string handlers in new[] { "EventNewErrorData", "EventUsbDeviceDisconnected" })
                Assert.IsNull(typeof(ConnectedDeviceStubTemplate).GetField(handlers, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(device), handlers + " keeps the closed window's view model");
        }
    }
}
