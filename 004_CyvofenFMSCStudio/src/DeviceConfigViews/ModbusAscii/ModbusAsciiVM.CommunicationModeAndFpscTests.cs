using System;
using System.Collections.Generic;
using System.ComponentModel;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.MVVM;
using FakeItEasy;
using Cyvofen.FMSCStudio.DeviceConfigViews.ModbusAscii;


namespace Cyvofen.FMSCStudio.DeviceConfigViews.ModbusAscii
{
    public partial class ModbusAsciiVM : INotifyPropertyChanged, IDataErrorInfo
    {
        #region NUnit Unit Tests
#if !unittest 
        partial class Test_ModbusAsciiMV
        {
            [NUnit.Framework.Test()]
            public void Test_CommunicationMode()
            {
                FakeItEasy.A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(FakeItEasy.A<string>.Ignored,
                    FakeItEasy.A<Int32>.Ignored)).Returns((IDeviceConfigData[])null);
                FakeItEasy.A.CallTo(() => Test_PassiveDevice.Ports).Returns(TestAllPorts);

                allowMultipleUpdates(true, d => { });
                ModbusAsciiVM Test_VM = new ModbusAsciiVM(Test_PassiveDevice, FakeItEasy.A.Fake<IDialogService>(), null);
                allowMultipleUpdates(false);

                NUnit.Framework.Assert.AreEqual(eModbus_CommunicationMode.Cyvofen_Id_Modbus_Mode_7Bit_EvenParity_1Stop, Test_VM.CommunicationMode, "Wrong initial value");

                IDeviceConfigData data = null;
                allowSingleUpdates(true, item =>
                {
                    if (item is IDeviceConfigData)
                        data = item as IDeviceConfigData;
                    else
                        NUnit.Framework.Assert.Fail();
                });
                Test_VM.CommunicationMode = eModbus_CommunicationMode.Cyvofen_Id_Modbus_Mode_8Bit_OddParity_2Stop;
                NUnit.Framework.Assert.AreEqual(eModbus_CommunicationMode.Cyvofen_Id_Modbus_Mode_8Bit_OddParity_2Stop,
                    Test_VM.CommunicationMode, "Wrong value");
                NUnit.Framework.Assert.AreEqual(5u, data.DataIndex, "Wrong element in update");
                NUnit.Framework.Assert.AreEqual(7u, data.DataValue,
                    "Wrong value in update");
            }

            [NUnit.Framework.Test()]
            public void Test_FpscCompatibility()
            {
                var dialog_service = FakeItEasy.A.Fake<IDialogService>();
                FakeItEasy.A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(FakeItEasy.A<string>.Ignored,
                    FakeItEasy.A<Int32>.Ignored)).Returns((IDeviceConfigData[])null);
                FakeItEasy.A.CallTo(() => Test_PassiveDevice.Ports).Returns(TestAllPorts);

                allowMultipleUpdates(true, d => { });
                ModbusAsciiVM Test_VM = new ModbusAsciiVM(Test_PassiveDevice, FakeItEasy.A.Fake<IDialogService>(), null);
                allowMultipleUpdates(false);

                IDeviceConfigData data = null;
                allowSingleUpdates(true, item =>
                {
                    if (item is IDeviceConfigData)
                        data = item as IDeviceConfigData;
                    else
                        NUnit.Framework.Assert.Fail();
                });
                Test_VM.BusAddress = "22";
                Test_VM.CommunicationMode = eModbus_CommunicationMode.Cyvofen_Id_Modbus_Mode_7Bit_OddParity_1Stop;

                NUnit.Framework.Assert.AreEqual(eModbusProfiles.Cyvofen_Id_Modbus_Profile_Manual, Test_VM.UserProfile, "Wrong initial value");
                NUnit.Framework.Assert.AreEqual(0, Test_VM.InputCount, "wrong data");
                NUnit.Framework.Assert.AreEqual(0, Test_VM.OutputCount, "wrong data");

                List<iDataItem> allData = new List<iDataItem>();
                allowMultipleUpdates(true, updated => 
                    {
                        allData.AddRange(updated);
                    });
                Test_VM.UserProfile = eModbusProfiles.Cyvofen_Id_Modbus_Profile_FPSC;

                NUnit.Framework.Assert.AreEqual(6u, data.DataIndex, "Wrong element in update");
                NUnit.Framework.Assert.AreEqual(1000u, data.DataValue,
                    "wrong value");
                NUnit.Framework.Assert.AreEqual(eModbusProfiles.Cyvofen_Id_Modbus_Profile_FPSC, Test_VM.UserProfile, "Wrong value");
                NUnit.Framework.Assert.AreEqual(3u, Test_VM.SelectedBaudrate, "wrong data");
                NUnit.Framework.Assert.AreEqual("1", Test_VM.BusAddress, "wrong data");
                NUnit.Framework.Assert.AreEqual(eModbus_CommunicationMode.Cyvofen_Id_Modbus_Mode_8Bit_NoParity_1Stop,
                    Test_VM.CommunicationMode, "wrong data");
                NUnit.Framework.Assert.AreEqual(0u, Test_VM.SelectedComPort, "wrong data");
                NUnit.Framework.Assert.AreEqual("6002",
                    Test_VM.OutputAddress, "wrong data");
                NUnit.Framework.Assert.AreEqual("5004",
                    Test_VM.InputAddress, "wrong data");
                NUnit.Framework.Assert.AreEqual(1, Test_VM.InputCount, "wrong data");
                NUnit.Framework.Assert.AreEqual(1, Test_VM.OutputCount, "wrong data");
                NUnit.Framework.Assert.IsTrue(TestInputPorts[0].Enable, "wrong data");
                NUnit.Framework.Assert.IsTrue(TestOutputPorts[28].Enable, "wrong data");

                // switch to manual and set some values for manual
                TestInputPorts[0].Enable = true;
                TestInputPorts[1].Enable = true;
                TestOutputPorts[28].Enable = true;
                TestOutputPorts[27].Enable = true;

                Test_VM = new ModbusAsciiVM(Test_PassiveDevice, FakeItEasy.A.Fake<IDialogService>(), null);
                Test_VM.BusAddress = "22";
                Test_VM.CommunicationMode = eModbus_CommunicationMode.Cyvofen_Id_Modbus_Mode_7Bit_EvenParity_1Stop;
                Test_VM.SelectedComPort = 1;
                NUnit.Framework.Assert.AreEqual(eModbusProfiles.Cyvofen_Id_Modbus_Profile_Manual, Test_VM.UserProfile, "Wrong initial value");
                NUnit.Framework.Assert.AreEqual(2, Test_VM.InputCount, "wrong data");
                NUnit.Framework.Assert.AreEqual(2, Test_VM.OutputCount, "wrong data");

                Test_VM.UserProfile = eModbusProfiles.Cyvofen_Id_Modbus_Profile_FPSC;
                NUnit.Framework.Assert.AreEqual("1", Test_VM.BusAddress, "wrong data");
                NUnit.Framework.Assert.AreEqual(eModbus_CommunicationMode.Cyvofen_Id_Modbus_Mode_8Bit_NoParity_1Stop,
                    Test_VM.CommunicationMode, "wrong data");
                NUnit.Framework.Assert.AreEqual(0u, Test_VM.SelectedComPort, "wrong data");
                NUnit.Framework.Assert.AreEqual("6002",
                    Test_VM.OutputAddress, "wrong data");
                NUnit.Framework.Assert.AreEqual("5004",
                    Test_VM.InputAddress, "wrong data");
                NUnit.Framework.Assert.AreEqual(1, Test_VM.InputCount, "wrong data");
                NUnit.Framework.Assert.AreEqual(1, Test_VM.OutputCount, "wrong data");
                NUnit.Framework.Assert.IsTrue(TestInputPorts[0].Enable, "wrong data");
                NUnit.Framework.Assert.IsTrue(TestOutputPorts[28].Enable, "wrong data");
                NUnit.Framework.Assert.IsFalse(TestInputPorts[1].Enable, "wrong data");
                NUnit.Framework.Assert.IsFalse(TestOutputPorts[27].Enable, "wrong data");

                data = null;
                Test_VM.UserProfile = eModbusProfiles.Cyvofen_Id_Modbus_Profile_Manual;
                NUnit.Framework.Assert.AreEqual(6u, data.DataIndex, "Wrong element in update");
                NUnit.Framework.Assert.AreEqual(1u, data.DataValue,
                    "wrong value");
                NUnit.Framework.Assert.AreEqual("22", Test_VM.BusAddress, "wrong data");
                NUnit.Framework.Assert.AreEqual(eModbus_CommunicationMode.Cyvofen_Id_Modbus_Mode_7Bit_EvenParity_1Stop,
                    Test_VM.CommunicationMode, "wrong data");
                NUnit.Framework.Assert.AreEqual(1u, Test_VM.SelectedComPort, "wrong data");
                NUnit.Framework.Assert.AreEqual("2",
                    Test_VM.OutputAddress, "wrong data");
                NUnit.Framework.Assert.AreEqual("0",
                    Test_VM.InputAddress, "wrong data");
                NUnit.Framework.Assert.AreEqual(1, Test_VM.InputCount, "wrong data");
                NUnit.Framework.Assert.AreEqual(1, Test_VM.OutputCount, "wrong data");
            }
        }

#endif
        #endregion
    }
}
