/*
 * Constructs a ModbusAsciiVM for a faked passive device whose project returns no stored
 * configuration data, then checks the defaults the constructor produces. The fakes and the update
 * callback are set up before construction, so every configuration item and port that arrives in an
 * update while the constructor runs is recorded. The test then checks those records and the view
 * model's own properties, which should mirror the same defaults.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO.Ports;
using System.Text.RegularExpressions;

using FakeItEasy;
using NUnit.Framework;

using Cyvofen.Core;
using Cyvofen.Core.MVVM;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;

namespace Cyvofen.FMSCStudio.DeviceConfigViews.ModbusAscii
{
  public partial class ModbusAsciiVM : INotifyPropertyChanged, IDataErrorInfo
  {
    #region Testclass for Unittests
    [global::NUnit.Framework.TestFixture]
    partial class Test_ModbusAsciiMV
    {
      [global::NUnit.Framework.Test]
      public void Test_Constructor_NoConfigData()
      {
        //Dependency
        IDialogService testDialogService = FakeItEasy.A.Fake<IDialogService>();

        // Device number 12 is set here so the first assertion can confirm it is copied into
        // DeviceNumber.
        Test_PassiveDevice.DeviceNr = 12;
        FakeItEasy.A.CallTo(() => Test_PassiveDevice.Ports).Returns<List<iPassivePort>>(TestAllPorts);
        // Two input ports are enabled; the later count check expects exactly two ports among the
        // updates.
        TestInputPorts[0].Enable = true;
        TestInputPorts[1].Enable = true;
        // ByBinding returns null for any binding and index, so the view model finds no stored data
        // and must fall back to its defaults.
        FakeItEasy.A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData
                                                         .ByBinding(FakeItEasy.A<string>.Ignored, FakeItEasy.A<int>.Ignored)).Returns<IDeviceConfigData[]>(null);

        List<IDeviceConfigData> inUpdate = new List<IDeviceConfigData>();
        List<iPassivePort> portsInUpdate = new List<iPassivePort>();
        // The callback sorts every item it receives into the two lists by type.
        allowMultipleUpdates(true, (data) =>
        {
          foreach (var iDataItem in data)
          {
            if (iDataItem is IDeviceConfigData)
            {
              inUpdate.Add(iDataItem as IDeviceConfigData);
              continue;
            }
            if(iDataItem is iPassivePort)
            {
              portsInUpdate.Add(iDataItem as iPassivePort);
              continue;
            }
            // Any item that is neither configuration data nor a port fails the test at once.
            Assert.Fail(iDataItem.GetType() + " in update");
          }
        });

        ModbusAsciiVM testObj = new ModbusAsciiVM(Test_PassiveDevice, testDialogService, null);

        Assert.AreEqual(12, testObj.DeviceNumber, "Device number not set");
        // Each check searches the recorded items for one index and value pair, e.g. index 4
        // carrying baudrate index 4.
        Assert.IsTrue(inUpdate.Exists((cD) => cD.DataIndex == 4 && cD.DataValue == 4), "Baudrate Index not = 4");
        Assert.IsTrue(inUpdate.Exists((cD) => cD.DataIndex == 1 && cD.DataValue == 1), "Busaddress not = 1");
        Assert.IsTrue(inUpdate.Exists((cD) => cD.DataIndex == 6 && cD.DataValue == 1), "FpscCompatibility not = 0");
        Assert.IsTrue(inUpdate.Exists((cD) => cD.DataIndex == 2 && cD.DataValue == 0), "InputAddress not = 0");
        Assert.IsTrue(inUpdate.Exists((cD) => cD.DataIndex == 3 && cD.DataValue == 2), "OutputAddress not = 0");
        Assert.IsTrue(inUpdate.Exists((cD) => cD.DataIndex == 5 && cD.DataValue == 1), "Mode Index not = 1");
        Assert.IsTrue(inUpdate.Exists((cD) => cD.DataIndex == 8 && cD.DataValue == 0), "comport Index not = 0");
        Assert.IsTrue(inUpdate.Exists((cD) => cD.DataIndex == 11 && cD.DataValue == 0), "system error address not = 0");

        // The sort below orders ports by the first run of digits in their Id, so "P2" comes before
        // "P10"; an Id without digits would make Convert.ToInt32 throw.
        Assert.AreEqual(2, portsInUpdate.Count, "wrong ports count in update");
        //sortiere den Inhalt der Portsliste
        portsInUpdate.Sort((p1, p2) => Convert.ToInt32(Regex.Match(p1.Id, @"\d+").Value).
                                                   CompareTo(Convert.ToInt32(Regex.Match(p2.Id, @"\d+").Value)));
        Assert.AreEqual("0", portsInUpdate[0].NameExtension, "wrong name extension");
        Assert.AreEqual("2", portsInUpdate[1].NameExtension, "wrong name extension");

        // The properties should match the recorded data, e.g. OutputAddress "2" matches index 3
        // with value 2.
        Assert.AreEqual(4u, testObj.SelectedBaudrate, "Wrong data");
        Assert.AreEqual("1", testObj.BusAddress, "Wrong data");
        Assert.AreEqual(eModbusProfiles.Cyvofen_Id_Modbus_Profile_Manual, testObj.UserProfile, "Wrong data");
        Assert.AreEqual("0", testObj.InputAddress, "Wrong data");
        Assert.AreEqual("2", testObj.OutputAddress, "Wrong data");
        Assert.AreEqual("0", testObj.SystemErrorAddress, "Wrong data");
        Assert.AreEqual(eModbus_CommunicationMode.Cyvofen_Id_Modbus_Mode_7Bit_EvenParity_1Stop, testObj.CommunicationMode, "Wrong data");
        Assert.AreEqual("800", testObj.BLxT_ProgrammingTime, "Wrong data");
        Assert.AreEqual(0u, testObj.SelectedComPort, "Wrong data");
      }
    }
    #endregion
  }
}
