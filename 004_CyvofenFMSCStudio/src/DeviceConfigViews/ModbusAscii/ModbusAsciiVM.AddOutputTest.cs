/*
 * Unit test that drives the Modbus ASCII view model's add-output command until it can no longer
 * run, checking each addition against faked device ports. The device's config lookup is faked to
 * return a null array. The update callbacks collect every reported data item and its config
 * entries in two lists, which the assertions inside the loop then read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using FakeItEasy;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.MVVM;
using NUnit.Framework;

namespace Cyvofen.FMSCStudio.DeviceConfigViews.ModbusAscii
{
  public partial class ModbusAsciiVM : INotifyPropertyChanged, IDataErrorInfo
  {

    [TestFixture]
    partial class Test_ModbusAsciiMV
    {
      [Test]
      public void Test_AddOutput()
      {
        A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(A<string>.Ignored, A<int>.Ignored)).Returns((IDeviceConfigData[])null);
        A.CallTo(() => Test_PassiveDevice.Ports).Returns(TestAllPorts);
        var dialogService = A.Fake<IDialogService>();
        var Test_PhysicalPort = A.Fake<iActivePort>();
        var updated = new List<iDataItem>();
        var updatedConfig = new List<IDeviceConfigData>();
        allowMultipleUpdates(true, updateArg => { updated.AddRange(updateArg); updatedConfig.AddRange(updateArg[0].Project.GetCore.DeviceConfigData.ByBinding(A<string>.Ignored, A<int>.Ignored)); });

        ModbusAsciiVM model = new ModbusAsciiVM(Test_PassiveDevice, dialogService, null);
        model.OutputAddress = "55433";
        // Updates raised while the model is built and the address is set are discarded, so only
        // additions made inside the loop are counted.
        allowMultipleUpdates(false, null);
        updated.Clear();
        updatedConfig.Clear();
        allowSingleUpdates(true, updateArg =>
        {
          updated.Add(updateArg);
          updatedConfig.AddRange(updateArg.Project.GetCore.DeviceConfigData.ByBinding(A<string>.Ignored, A<int>.Ignored));
        });
        int count = 0;
        // Runs 29 times, from index 28 down to 0, so outputs must be handed out from the highest
        // port down.
        for (int portNo = 28; portNo >= 0; portNo--)
        {
          Assert.IsTrue(model.AddOutput.CanExecute(null), "add not possible");
          model.AddOutput.Execute(null);
          Assert.AreEqual(count + 1, updated.Count, "not in update"); //Update must be only for new record
          Assert.AreEqual(TestOutputPorts[portNo], updated[count], "not in update");
          Assert.IsTrue(((iPassivePort)updated[count]).Enable, "wrong value");
          A.CallTo(() => dialogService.ShowMessageBox(A<string>._, A<string>._, A<MessageBoxButton>._, A<MessageBoxImage>._)).MustNotHaveHappened();
          Assert.AreEqual(count + 1, model.OutputCount, "wrong data");
          // The address steps by 2 per output: the first output gets 55433, the second 55435, the
          // third 55437.
          Assert.AreEqual(((55433 + (count * 2))).ToString(), ((iPassivePort)updated[count]).NameExtension, "wrong name extension");
          var config = updatedConfig.Where(c => c.DataBindingKey == "ModbusOutConfigTag" && c.Key == "CoilOrRegister").ToArray();
          // A new output must not carry a CoilOrRegister entry under ModbusOutConfigTag.
          Assert.AreEqual(0, config.Count(), "wrong config element count");
          count++;
        }
        // After all 29 outputs are added, the command must be disabled.
        Assert.IsFalse(model.AddOutput.CanExecute(null), "add possible");
      }
    } } }
