/*
 * Checks how the Modbus ASCII view model handles a switch from the manual profile to the FPSC
 * profile when enabled ports are linked to active ports. Each scenario builds a fresh view model
 * over the faked passive device and gives some enabled ports an active port. It then sets
 * UserProfile to FPSC and checks the dialog-service call. A No or Cancel answer leaves the profile
 * on manual. A Yes answer applies FPSC, keeping one input and one output port and disabling the
 * rest.
 */
using Cyvofen.Core;
using Cyvofen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Resources;
using Cyvofen.Core.MVVM;
using NUnit.Framework;
using FakeItEasy;

namespace Cyvofen.FMSCStudio.DeviceConfigViews.ModbusAscii {
  /// <summary>
  /// Represents one modbus passive to be viewed by the gui
  /// </summary>
  public partial class ModbusAsciiVM : INotifyPropertyChanged, IDataErrorInfo
  {
    private partial class Test_ModbusAsciiMV
    {
    [Test]
    public void Test_FpscCompatibilityPortsToRemove()
    {
      iActivePort port;
      // Any binding lookup in the config data returns null, for every name and index.
      A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(A<string>.Ignored, A<int>.Ignored)).Returns(null);
      A.CallTo(() => Test_PassiveDevice.Ports).Returns(TestAllPorts);
      dialogService = A.Fake<IDialogService>();
      port = A.Fake<iActivePort>();
      TestInputPorts[0].Enable = true;
      TestInputPorts[1].Enable = true;
      allowMultipleUpdates(true, all => { });
      // The constructor reads port state, so both input ports must be enabled before this line for
      // InputCount to be 2.
      ModbusAsciiVM mbAscii = new ModbusAsciiVM(Test_PassiveDevice, dialogService);
      Assert.AreEqual(eModbusProfiles.Cyvofen_Id_Modbus_Profile_Manual, mbAscii.UserProfile, "Wrong initial value");
      Assert.AreEqual(2, mbAscii.InputCount, "wrong data");
      Assert.AreEqual(0, mbAscii.OutputCount, "wrong data");

      // Linking each enabled input to an active port is what makes the FPSC switch ask the user
      // first.
      A.CallTo(() => TestInputPorts[0].ActivePorts).Returns(new List<iActivePort>() { port });
      A.CallTo(() => TestInputPorts[1].ActivePorts).Returns(new List<iActivePort>() { port });
      A.CallTo(() => dialogService.ShowMessageBox(A<string>._, A<string>._, A<MessageBoxButton>._, A<MessageBoxImage>._)).Returns(MessageBoxResult.No);
      allowMultipleUpdates(false);
      mbAscii.UserProfile = eModbusProfiles.Cyvofen_Id_Modbus_Profile_FPSC;
      // Declining with No leaves UserProfile on manual, as the next assert checks.
      A.CallTo(() => dialogService.ShowMessageBox(A<string>._, A<string>._, A<MessageBoxButton>._, A<MessageBoxImage>._)).MustHaveHappened();
      Assert.AreEqual(eModbusProfiles.Cyvofen_Id_Modbus_Profile_Manual, mbAscii.UserProfile, "must not be active");

      // A new fake resets the recorded calls, so the Exactly(1) check below counts only this
      // scenario's dialogs.
      dialogService = A.Fake<IDialogService>();
      port = A.Fake<iActivePort>();
      TestInputPorts[0].Enable = false;
      TestInputPorts[1].Enable = false;
      // Four outputs, 25 to 28, are enabled and no inputs, giving OutputCount 4 on the new view
      // model.
      TestOutputPorts[28].Enable = true;
      TestOutputPorts[27].Enable = true;
      TestOutputPorts[26].Enable = true;
      TestOutputPorts[25].Enable = true;

      allowMultipleUpdates(true, x => { });
      mbAscii = new ModbusAsciiVM(Test_PassiveDevice, dialogService);
      allowMultipleUpdates(false);

      Assert.AreEqual(eModbusProfiles.Cyvofen_Id_Modbus_Profile_Manual, mbAscii.UserProfile, "Wrong initial value");
      Assert.AreEqual(0, mbAscii.InputCount, "wrong data");
      Assert.AreEqual(4, mbAscii.OutputCount, "wrong data");

      // Only ports 28 and 25 get an active port, yet one dialog is expected, not one per linked
      // port.
      A.CallTo(() => TestOutputPorts[28].ActivePorts).Returns(new List<iActivePort>() { port });
      A.CallTo(() => TestOutputPorts[25].ActivePorts).Returns(new List<iActivePort>() { port });
      A.CallTo(() => dialogService.ShowMessageBox(A<string>._, A<string>._, A<MessageBoxButton>._, A<MessageBoxImage>._)).Returns(MessageBoxResult.Cancel);

      // Cancel is treated like No, and the profile stays manual.
      mbAscii.UserProfile = eModbusProfiles.Cyvofen_Id_Modbus_Profile_FPSC;
      A.CallTo(() => dialogService.ShowMessageBox(A<string>._, A<string>._, A<MessageBoxButton>._, A<MessageBoxImage>._)).MustHaveHappened(Repeated.Exactly.Times(1));
      Assert.AreEqual(eModbusProfiles.Cyvofen_Id_Modbus_Profile_Manual, mbAscii.UserProfile, "must not be active");

      A.CallTo(() => dialogService.ShowMessageBox(A<string>._, A<string>._, A<MessageBoxButton>._, A<MessageBoxImage>._)).Returns(MessageBoxResult.Yes);

      // The collecting lists start empty, so the counts below cover only this Yes switch.
      inputPorts = new List<iPassivePort>();
      outputPorts = new List<iPassivePort>();

      allowSingleUpdates(true, di => { });
      allowMultipleUpdates(true, UpdateByMultiple);
      mbAscii.UserProfile = eModbusProfiles.Cyvofen_Id_Modbus_Profile_FPSC;
      // Times(2) counts both the Cancel call and this Yes call on the same fake.
      A.CallTo(() => dialogService.ShowMessageBox(A<string>._, A<string>._, A<MessageBoxButton>._, A<MessageBoxImage>._)).MustHaveHappened(Repeated.Exactly.Times(2));

      Assert.AreEqual(2, inputPorts.Count, "wrong update count");
      // Both previously enabled inputs and all four enabled outputs are passed to the update.
      Assert.AreEqual(4, outputPorts.Count, "wrong update count");

      Assert.IsTrue(outputPorts.Contains(TestOutputPorts[28]), "missing in update");
      Assert.IsTrue(outputPorts.Contains(TestOutputPorts[27]), "missing in update");
      Assert.IsTrue(outputPorts.Contains(TestOutputPorts[26]), "missing in update");
      Assert.IsTrue(outputPorts.Contains(TestOutputPorts[25]), "missing in update");
      Assert.IsFalse(outputPorts[0].Enable, "not deactivated");
      Assert.IsFalse(outputPorts[1].Enable, "not deactivated");
      Assert.IsFalse(outputPorts[2].Enable, "not deactivated");
      // Of the four distinct outputs 25 to 28, only entry 3 stays enabled, and port 28 is enabled
      // below, so entry 3 is port 28, now at 6002.
      Assert.IsTrue(outputPorts[3].Enable, "not deactivated");
      Assert.AreEqual("6002", outputPorts[3].NameExtension, "not activ");
      Assert.AreEqual(TestInputPorts[0], inputPorts[0], "wrong in update");
      Assert.AreEqual("5004", inputPorts[0].NameExtension, "not activ");
      Assert.IsTrue(inputPorts[0].Enable, "not activated");

      
      // FPSC leaves one input at 5004 and one output at 6002, on bus address 1 with 8 data bits,
      // no parity and 1 stop bit.
      Assert.AreEqual(1, mbAscii.InputCount, "wrong data");
      Assert.AreEqual(1, mbAscii.OutputCount, "wrong data");
      Assert.AreEqual(eModbusProfiles.Cyvofen_Id_Modbus_Profile_FPSC, mbAscii.UserProfile, "Wrong value");
      Assert.AreEqual("1", mbAscii.BusAddress, "wrong data");
      Assert.AreEqual(eModbus_CommunicationMode.Cyvofen_Id_Modbus_Mode_8Bit_NoParity_1Stop, mbAscii.CommunicationMode, "wrong data");
      Assert.AreEqual("5004", mbAscii.InputAddress, "wrong data");
      Assert.AreEqual("6002", mbAscii.OutputAddress, "wrong data");
      Assert.AreEqual(1, mbAscii.InputCount, "wrong data");
      Assert.AreEqual(1, mbAscii.OutputCount, "wrong data");
      Assert.IsTrue(TestInputPorts[0].Enable, "wrong data");
      Assert.IsTrue(TestOutputPorts[28].Enable, "wrong data");
      // Removing the two kept ports lets the All checks below cover every other port. This also
      // changes the shared test lists for later use.
      TestOutputPorts.RemoveAt(28);
      TestInputPorts.RemoveAt(0);
      // all other must be deactivated
      Assert.IsTrue(TestInputPorts.All(pP => !pP.Enable), "all must be deactivated");
      Assert.IsTrue(TestOutputPorts.All(pP => !pP.Enable), "all must be deactivated");
    }
    }
  }
}
