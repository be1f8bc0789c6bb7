/*
 * Tests that the ModbusAsciiVM constructor loads a passive device's configuration data into its
 * properties and rejects incomplete or unexpected data. FakeItEasy makes the project's ByBinding
 * lookup return a stub data set for the device and small per-port arrays for each port, and then
 * the VM is built and its properties are checked. The remaining cases change one thing at a time
 * in that shared setup: an extra unknown entry, one removed device entry, or one emptied port
 * array. After each change the lookup is registered again and an InvalidOperationException with a
 * specific message is expected. Each removed item is put back before the next case, so exactly one
 * fault is present per construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Cyvofen.Core.Interfaces;
using NUnit.Framework;
using Cyvofen.Core.MVVM;
using System.Linq;
using Cyvofen.Core;
using System.Windows;
using FakeItEasy;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;

namespace Cyvofen.FMSCStudio.DeviceConfigViews.ModbusAscii
{
    /// <summary>
    /// This VM handles the view of the Modbus Ascii passive device
    /// </summary>
    public partial class ModbusAsciiVM : INotifyPropertyChanged, IDataErrorInfo
    {
        #region NUnit

        [TestFixture]
        partial class Test_ModbusAsciiMV
        {
            /// <summary>
            /// Runs the happy path first and then the failure cases, all in one method. The failure
            /// cases reuse and mutate the same cfgData stub and the same fake registrations, so
            /// their order matters.
            /// </summary>
            [Test]
            public void Test_Constructor_ConfigData()
            {
                // Setup
                IDialogService dialogSrv = A.Fake<IDialogService>();

                // DeviceNumber is asserted later as 2. TableName and Index form the key that the
                // device-level ByBinding registration below is matched on.
                Test_PassiveDevice.DeviceNr = 2;
                Test_PassiveDevice.Index = 1;
                Test_PassiveDevice.TableName = "PassiveDeviceTestTable";
                
                // Distinct values make any mix-up between fields show in the assertions. Baudrate
                // 5 is expected back as 5u, and the addresses 230, 2345 and 12000 are expected
                // back as strings. CommunicationMode 2 is expected as the 7-bit, odd parity, one
                // stop bit member, and UserProfile 1 as the manual profile. SystemError is not
                // asserted, but removing it must fail construction.
                allConfigDataStub cfgData = new allConfigDataStub();
                cfgData.BusAddress.DataValue = 230;
                cfgData.Baudrate.DataValue = 5;
                cfgData.CommunicationMode.DataValue = 2;
                cfgData.InputAddress.DataValue = 2345;
                cfgData.OutputAddress.DataValue = 12000;
                cfgData.UserProfile.DataValue = (uint)1;    // manual
                cfgData.SystemError.DataValue = 40000;

                // The argument cfgData.ConfigData is evaluated once, when Returns is called. For
                // that reason each later case calls this registration again after changing
                // AllConfigData.
                A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(Test_PassiveDevice.TableName, Test_PassiveDevice.Index)).Returns(cfgData.ConfigData);

                // All ports as well as the readback port are available
                TestInputPorts.Remove(TestBlvtReadbackPort);
                // Together with the readback port removed just above, these ports are taken out of
                // the lists so that the loops below do not give them two-entry data. They are
                // registered separately further down with a single entry each.
                TestOutputPorts.Remove(TestBlvtPort);
                TestOutputPorts.Remove(TestOut1);

                // Each remaining input port gets two entries: data index 9 with value 0, and data
                // index 10 with InputAddress plus twice the address of the first connector of its
                // base port. For example, a connector address of 3 gives 2345 + 6 = 2351. First
                // throws if no base port has the item as connector 0, so every listed port must
                // appear that way in Test_AllBasePorts.
                foreach (var item in TestInputPorts)
                {
                    IDeviceConfigData[] portConfigData =
                        new IDeviceConfigData[]{
                            new deviceConfigDataStub(){Test_DataIndex = 9, Test_DataValue = 0},                    // connector 0
                            new deviceConfigDataStub(){Test_DataIndex = 10, Test_DataValue = cfgData.InputAddress.DataValue + Test_AllBasePorts.First(ap => ap.Connectors[0]==item).Connectors[0].Address*2},   // connector 1
                        };
                    A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(item.TableName, item.Index)).Returns(portConfigData);
                }
                // Output ports get the same two-entry shape, and their data index 10 value is also
                // computed from InputAddress.
                foreach (var item in TestOutputPorts)
                {
                    IDeviceConfigData[] portConfigData =
                        new IDeviceConfigData[]{
                            new deviceConfigDataStub(){Test_DataIndex = 9, Test_DataValue = 0},                    // connector 0
                            new deviceConfigDataStub(){Test_DataIndex = 10, Test_DataValue = cfgData.InputAddress.DataValue + Test_AllBasePorts.First(ap => ap.Connectors[0]==item).Connectors[0].Address*2},   // connector 1
                        };
                    A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(item.TableName, item.Index)).Returns(portConfigData);
                }

                // The readback, Blvt and Out1 ports get only the data index 9 entry.
                IDeviceConfigData[] tmpConfigData =
                    new IDeviceConfigData[]{
                        new deviceConfigDataStub(){Test_DataIndex = 9, Test_DataValue = 0},                    // connector 0
                    };
                A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(TestBlvtReadbackPort.TableName, TestBlvtReadbackPort.Index)).Returns(tmpConfigData);
                // A new array is built for each port, so no two registrations share one array
                // instance.
                tmpConfigData = new IDeviceConfigData[]{new deviceConfigDataStub(){Test_DataIndex = 9, Test_DataValue = 0}};                    // connector 0
                A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(TestBlvtPort.TableName, TestBlvtPort.Index)).Returns(tmpConfigData);
                tmpConfigData = new IDeviceConfigData[]{new deviceConfigDataStub(){Test_DataIndex = 9, Test_DataValue = 0}};                    // connector 0
                A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(TestOut1.TableName, TestOut1.Index)).Returns(tmpConfigData);
                // The VM obtains its port list through this property rather than from
                // TestInputPorts or TestOutputPorts.
                A.CallTo<List<iPassivePort>>(() => Test_PassiveDevice.Ports).Returns(TestAllPorts);

                // Create the VM
                ModbusAsciiVM vm = new ModbusAsciiVM(Test_PassiveDevice, dialogSrv, null);

                // With complete data, each property must match the stub values set above, with
                // numeric fields compared by type and the address fields compared as their string
                // form.
                Assert.AreEqual(2, vm.DeviceNumber, "Device number not set");
                Assert.AreEqual(5u, vm.SelectedBaudrate, "Wrong data");
                Assert.AreEqual("230", vm.BusAddress, "Wrong data");
                Assert.AreEqual(eModbusProfiles.Cyvofen_Id_Modbus_Profile_Manual, vm.UserProfile, "Wrong data");
                Assert.AreEqual("2345", vm.InputAddress, "Wrong data");
                Assert.AreEqual("12000", vm.OutputAddress, "Wrong data");
                Assert.AreEqual(eModbus_CommunicationMode.Cyvofen_Id_Modbus_Mode_7Bit_OddParity_1Stop, vm.CommunicationMode, "Wrong data");

                // Unknown data
                deviceConfigDataStub tmpData = new deviceConfigDataStub() { Test_DataIndex = 142 };
                // Data index 142 is not one of the expected entries, so the constructor must
                // reject the set with the "invalid data found" message.
                cfgData.AllConfigData.Add(tmpData);
                A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(Test_PassiveDevice.TableName, Test_PassiveDevice.Index)).Returns(cfgData.ConfigData);
                try
                {
                    vm = new ModbusAsciiVM(Test_PassiveDevice, dialogSrv, null);
                    // Assert.Fail throws NUnit's AssertionException, which the catch below also
                    // catches. A constructor that does not throw therefore still fails the test,
                    // at the exception type check.
                    Assert.Fail("Missing data, exception expected");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(InvalidOperationException), ex, "Wrong exception type");
                    Assert.AreEqual("Modbus Ascii VM constructor: invalid data found", ex.Message, "Wrong exception message");
                }
                // The unknown entry is removed again so that the following cases see only the
                // expected entries.
                cfgData.AllConfigData.Remove(tmpData);

                // Missing data
                // bus address missing
                IDeviceConfigData tmpCfgData = cfgData.BusAddress;
                // Missing-entry pattern: remove one field, register the lookup again, expect the
                // field-specific message, then add the field back.
                cfgData.AllConfigData.Remove(tmpCfgData);
                A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(Test_PassiveDevice.TableName, Test_PassiveDevice.Index)).Returns(cfgData.ConfigData);
                try
                {
                    vm = new ModbusAsciiVM(Test_PassiveDevice, dialogSrv, null);
                    Assert.Fail("Missing data, exception expected");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(InvalidOperationException), ex, "Wrong exception type");
                    Assert.AreEqual("Modbus Ascii VM constructor: Missing BusAddress data", ex.Message, "Wrong exception message");
                }
                // BusAddress is restored so that the next case has only InputAddress missing.
                cfgData.AllConfigData.Add(tmpCfgData);

                // input address missing
                tmpCfgData = cfgData.InputAddress;
                cfgData.AllConfigData.Remove(tmpCfgData);
                A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(Test_PassiveDevice.TableName, Test_PassiveDevice.Index)).Returns(cfgData.ConfigData);
                try
                {
                    vm = new ModbusAsciiVM(Test_PassiveDevice, dialogSrv, null);
                    Assert.Fail("Missing data, exception expected");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(InvalidOperationException), ex, "Wrong exception type");
                    // Each message names the field that was removed.
                    Assert.AreEqual("Modbus Ascii VM constructor: Missing InputAddress data", ex.Message, "Wrong exception message");
                }
                cfgData.AllConfigData.Add(tmpCfgData);

                // output address missing
                tmpCfgData = cfgData.OutputAddress;
                cfgData.AllConfigData.Remove(tmpCfgData);
                A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(Test_PassiveDevice.TableName, Test_PassiveDevice.Index)).Returns(cfgData.ConfigData);
                try
                {
                    vm = new ModbusAsciiVM(Test_PassiveDevice, dialogSrv, null);
                    Assert.Fail("Missing data, exception expected");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(InvalidOperationException), ex, "Wrong exception type");
                    Assert.AreEqual("Modbus Ascii VM constructor: Missing OutputAddress data", ex.Message, "Wrong exception message");
                }
                // OutputAddress is restored before Baudrate is taken out.
                cfgData.AllConfigData.Add(tmpCfgData);

                // baudrate address missing
                tmpCfgData = cfgData.Baudrate;
                cfgData.AllConfigData.Remove(tmpCfgData);
                A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(Test_PassiveDevice.TableName, Test_PassiveDevice.Index)).Returns(cfgData.ConfigData);
                try
                {
                    vm = new ModbusAsciiVM(Test_PassiveDevice, dialogSrv, null);
                    Assert.Fail("Missing data, exception expected");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(InvalidOperationException), ex, "Wrong exception type");
                    // The expected message spells the field as "BaudRate".
                    Assert.AreEqual("Modbus Ascii VM constructor: Missing BaudRate data", ex.Message, "Wrong exception message");
                }
                cfgData.AllConfigData.Add(tmpCfgData);

                // comm mode address missing
                tmpCfgData = cfgData.CommunicationMode;
                cfgData.AllConfigData.Remove(tmpCfgData);
                A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(Test_PassiveDevice.TableName, Test_PassiveDevice.Index)).Returns(cfgData.ConfigData);
                try
                {
                    vm = new ModbusAsciiVM(Test_PassiveDevice, dialogSrv, null);
                    Assert.Fail("Missing data, exception expected");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(InvalidOperationException), ex, "Wrong exception type");
                    // This is the message expected when the CommunicationMode entry is absent.
                    Assert.AreEqual("Modbus Ascii VM constructor: Missing CommunicationMode data", ex.Message, "Wrong exception message");
                }
                cfgData.AllConfigData.Add(tmpCfgData);

                // user profile address missing
                tmpCfgData = cfgData.UserProfile;
                cfgData.AllConfigData.Remove(tmpCfgData);
                A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(Test_PassiveDevice.TableName, Test_PassiveDevice.Index)).Returns(cfgData.ConfigData);
                try
                {
                    vm = new ModbusAsciiVM(Test_PassiveDevice, dialogSrv, null);
                    Assert.Fail("Missing data, exception expected");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(InvalidOperationException), ex, "Wrong exception type");
                    // The expected message spells the field as "Userprofile".
                    Assert.AreEqual("Modbus Ascii VM constructor: Missing Userprofile data", ex.Message, "Wrong exception message");
                }
                cfgData.AllConfigData.Add(tmpCfgData);

                // error address missing
                tmpCfgData = cfgData.SystemError;
                cfgData.AllConfigData.Remove(tmpCfgData);
                A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(Test_PassiveDevice.TableName, Test_PassiveDevice.Index)).Returns(cfgData.ConfigData);
                try
                {
                    vm = new ModbusAsciiVM(Test_PassiveDevice, dialogSrv, null);
                    Assert.Fail("Missing data, exception expected");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(InvalidOperationException), ex, "Wrong exception type");
                    Assert.AreEqual("Modbus Ascii VM constructor: Missing system error address data", ex.Message, "Wrong exception message");
                }
                // After this restore the device-level data is complete again, so the port cases
                // below fail only because of port data.
                cfgData.AllConfigData.Add(tmpCfgData);

                // input port address missing
                A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(Test_PassiveDevice.TableName, Test_PassiveDevice.Index)).Returns(cfgData.ConfigData);
                // The current port array is read back through the fake itself, so it can be
                // registered again after this case. TestInputPorts must still hold at least six
                // entries after the earlier removals.
                IDeviceConfigData[] savedPortData = Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(TestInputPorts[5].TableName, TestInputPorts[5].Index);
                tmpConfigData = new IDeviceConfigData[0];
                // An empty array means the port has no connector data at all, which the
                // constructor must report as missing input port data.
                A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(TestInputPorts[5].TableName, TestInputPorts[5].Index)).Returns(tmpConfigData);
                try
                {
                    // All device-level fields are present here, so the only fault is the emptied
                    // input port.
                    vm = new ModbusAsciiVM(Test_PassiveDevice, dialogSrv, null);
                    Assert.Fail("Missing data, exception expected");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(InvalidOperationException), ex, "Wrong exception type");
                    Assert.AreEqual("Modbus Ascii VM constructor: Missing input port data", ex.Message, "Wrong exception message");
                }

                // output port address missing
                A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(TestInputPorts[5].TableName, TestInputPorts[5].Index)).Returns(savedPortData);
                // Input port 5 was given its saved data back first, so only output port 15 is
                // faulty in this case. TestOutputPorts needs at least sixteen entries after the
                // two removals.
                savedPortData = Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(TestOutputPorts[15].TableName, TestOutputPorts[15].Index);
                tmpConfigData = new IDeviceConfigData[0];
                // This mirrors the input case with an empty array for one output port.
                A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(TestOutputPorts[15].TableName, TestOutputPorts[15].Index)).Returns(tmpConfigData);
                try
                {
                    vm = new ModbusAsciiVM(Test_PassiveDevice, dialogSrv, null);
                    Assert.Fail("Missing data, exception expected");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(InvalidOperationException), ex, "Wrong exception type");
                    // The output-port failure must be reported with its own message, distinct from
                    // the input-port one.
                    Assert.AreEqual("Modbus Ascii VM constructor: Missing output port data", ex.Message, "Wrong exception message");
                }
            }
            
        }
        #endregion
    }
}
