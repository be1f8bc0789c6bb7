using System;
using System.IO;
using System.Linq;
using System.Threading;
using Cyvofen.Core.ApplicationConfiguration;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc.Communication;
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
        private PlainUsbDevice _Plugged;
        private ConnectedDeviceManager _Manager;

        [SetUp]
        public void SetUp()
        {
            // the USB timeouts of the user configuration the program ships, as the start loads them
            string config = Path.Combine(Path.GetTempPath(), "UsbDeviceTests.ApplicationConfiguration.xml");
            File.Copy(Path.Combine(TestContext.CurrentContext.TestDirectory, "data", "Config", "ApplicationConfiguration.xml"), config, true);
            ApplicationConfig.Load(config);
            if (Messages.Global == null) Messages.Global = new Messages();
        }

        [TearDown]
        public void TearDown()
        {
            if (_Manager != null) _Manager.Dispose();
            if (_Plugged != null) _Plugged.Unplug();
            _Manager = null;
            _Plugged = null;
        }

        private IConnectedDevice plug(short bcdDevice)
        {
            _Plugged = PlainUsbDevice.Plug(bcdDevice);
            _Plugged.DeviceUid = 0x1234;
            _Manager = new ConnectedDeviceManager(new Log(LoggingLevel.ALL), new IBaseDevice[0]);
            return _Manager.ConnectedDevices.Single();
        }

        [Test]
        public void Version_OnlyAPluggedDeviceIsFound_WithItsBcdVersion()
        {
            using (ConnectedDeviceManager none = new ConnectedDeviceManager(new Log(LoggingLevel.ALL), new IBaseDevice[0]))
                Assert.AreEqual(0, none.Count, "a device was found that nobody plugged");

            IConnectedDevice device = plug(0x0123);
            Assert.AreEqual("1.23", device.DeviceVersion);
            Assert.AreEqual(0x1234u, device.DeviceUniqueId);
            Assert.AreEqual(ConnectedDeviceState.NoProject, device.DeviceState);
        }
    }
}
