using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Communication;
using Cyvofen.Fmsc.Devices.InitData.UserInput.Inputs;
using Cyvofen.Fmsc.Modules.Security;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Fmsc.Simulator;
using Cyvofen.Fmsc.Simulator.Managers;
using Cyvofen.Fmsc.Simulator.Memory;
using Cyvofen.FMSCStudio;
using Cyvofen.FMSCStudio.MainWindow;
using Cyvofen.FMSCStudio.PrjFolder;
using LibUsbDotNet;
using NUnit.Framework;

namespace FMSCStudio.Tests.Part004
{
    /// <summary>
    /// The parts the main window opens or joins (issue 15), driven through the program's own classes on a
    /// ProjectFolder as FMSCStudioWindow creates it; only the dialogs and the build of the simulator are stood in for.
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
            try
            {
                Assert.IsNotNull(ProgramSession.NewProjectFolder().LoadFromFile(file), "the project did not open with its password");
            }
            finally
            {
                dialogType.SetValue(AccessManagement.GetInstance(), before);
                File.Delete(file);
            }
            CollectionAssert.AreEqual(new[] { PasswordAccessMode.FullAccess }, PasswordDialog.Asked);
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
    }
}
