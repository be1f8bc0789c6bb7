/*
 * Opens the configuration dialog that fits a passive device's Id and then reports whether that
 * device's init data is valid. StartConfigGUI picks the dialog by Id. Ids that begin with the
 * device-type-0 prefix open DeviceType0_Config. The exact Modbus-ASCII Id opens ModbusAsciiView
 * with its view model. Any other Id raises an FE_ErrorException built from this class's error
 * config. After the modal dialog closes, the init data generator registered for the same Id judges
 * validity. A nested NUnit fixture checks the error raised for an unmatched Id.
 */
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.MVVM;
using Cyvofen.FMSCStudio.DeviceConfigViews.ModbusAscii;
using Cyvofen.Fmsc.Devices.InitData.Generators;
using Cyvofen.Fmsc.Devices.InitData.UserInput.DeviceType0;
using System;
using System.Reflection;

namespace Cyvofen.FMSCStudio.DeviceConfigViews
{
    public class DeviceInitDataController
    {
        /// <summary>
        /// Class Id 129 links the errors raised here to the texts in the embedded error resource,
        /// and the test expects this class Id.
        /// </summary>
        protected ErrorConfig _pEC = new ErrorConfig(errStream, "CyvofenFMSCLib", 129);
        /// <summary>
        /// Because this field is static, it is set before any instance field initializer runs, so
        /// _pEC can use it even though it is declared below.
        /// </summary>
        static System.IO.Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CyvofenFMSCLib.xml");

        public DeviceInitDataController() { }

        public bool? StartConfigGUI(iPassiveDevice device, Action openDeviceHelp = null) {
            if (device == null) { throw new NotImplementedException(); }
            if (device.Id.StartsWith("Cyvofen_Id_Dev_0")) 
            {
                var configWindow = new DeviceType0_Config(device, new DialogService(), openDeviceHelp);
                configWindow.ShowDialog();
            }
            else if (device.Id.Equals("Cyvofen_Id_Dev_FMxC_ModbusAscii"))
            {
                var configWindow = new ModbusAsciiView(new ModbusAsciiVM(device, new DialogService(), openDeviceHelp));
                configWindow.ShowDialog();
            }
            else { throw new FE_ErrorException(new Error(_pEC, 1, 1)); }

            // Validity is checked whether the dialog was confirmed or cancelled, since the dialog
            // result is not used. An Id with no registered generator yields false.
            IInitDataGenerator initDataGenerator = InitDataGeneratorManager.GetGenerator(device.Id);
            if (initDataGenerator == null) { return false; }
            return initDataGenerator.IsInitDataValid(device);
        }

        [NUnit.Framework.TestFixture]
        class DeviceInitDataController_TestClass
        {
            [NUnit.Framework.Test]
            public void StartConfigGUI_Test()
            {
                DeviceInitDataController c = new DeviceInitDataController();
                iPassiveDevice dev = new PassiveDeviceStubTemplate();
                // An empty Id matches neither branch, so the call must throw with class 129,
                // method 1, error 1.
                dev.Id = "";
                try
                {
                    c.StartConfigGUI(dev);
                    NUnit.Framework.Assert.Fail("Cyvofen Exception erwartet");
                }
                catch (Exception ex)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(FE_ErrorException), ex, "FE_ErrorException erwartet");
                    NUnit.Framework.Assert.AreEqual(((FE_ErrorException)ex).error.ClassID, 129u, "Falsche Klassen Id");
                    NUnit.Framework.Assert.AreEqual(((FE_ErrorException)ex).error.MethodID, 1u, "Falsche Methoden Id");
                    NUnit.Framework.Assert.AreEqual(((FE_ErrorException)ex).error.ErrorID, 1u, "Falsche Fehler Id");
                }
            }
        }
    }
}
