using Cyvofen.Core.Interfaces;
using Cyvofen.Core.MVVM;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using FakeItEasy;

namespace Cyvofen.FMSCStudio.DeviceConfigViews.ModbusAscii
{
    public partial class ModbusAsciiVM : INotifyPropertyChanged, IDataErrorInfo
    {
#if DEBUG
        partial class Test_ModbusAsciiMV
        {
            [NUnit.Framework.Test]
            public void Test_OutputAddress()
            {
                FakeItEasy.A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding("", 0)).WithAnyArguments().Returns(null);
                FakeItEasy.A.CallTo(() => Test_PassiveDevice.Ports).Returns(TestAllPorts);

                allowMultipleUpdates(true, (d) => { });

                var vm = new ModbusAsciiVM(Test_PassiveDevice, FakeItEasy.A.Fake<IDialogService>(), null);

                NUnit.Framework.Assert.AreEqual("2", vm.OutputAddress, "Wrong initial value");
                NUnit.Framework.Assert.That(vm["OutputAddress"], NUnit.Framework.Is.Null.Or.Empty, "Valid value but Errortext set");

                var udpatedData = new List<IDeviceConfigData>();
                var updatedPorts = new List<iPassivePort>();

                allowMultipleUpdates(true, (all) =>
                                    {
                                        foreach (var i in all)
                                        {
                                            if (i is IDeviceConfigData)
                                                udpatedData.Add(i as IDeviceConfigData);
                                            else if (i is iPassivePort)
                                                updatedPorts.Add(i as iPassivePort);
                                            else
                                                NUnit.Framework.Assert.Fail();
                                        }
                                    });
                vm.OutputAddress = "65535";

                NUnit.Framework.Assert.AreEqual("65535", vm.OutputAddress, "Wrong value");
                
                var update = udpatedData.Single(u => u.DataIndex == 3);
                NUnit.Framework.Assert.AreEqual(65535, update.DataValue, "Wrong value in update");
                NUnit.Framework.Assert.IsFalse(vm.IsOutputBaseValueValid, "Invalid value but Errortext not set / wrong");

                udpatedData.Clear();
                updatedPorts.Clear();

                vm.OutputAddress = "65534";

                NUnit.Framework.Assert.AreEqual("65534", vm.OutputAddress, "Wrong value");

                update = udpatedData.Single(u => u.DataIndex == 3);
                NUnit.Framework.Assert.AreEqual(65534, update.DataValue, "Wrong value in update");
                NUnit.Framework.Assert.IsTrue(vm.IsOutputBaseValueValid, "Valid value but Errortext set");

                allowMultipleUpdates(false, null);

                try
                {
                    vm.OutputAddress = "-1";
                    NUnit.Framework.Assert.Fail("only uint values");
                }
                catch (Exception ex)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(InvalidCastException), ex, "wrong exception");
                    NUnit.Framework.Assert.AreEqual("cannot convert to uint32: -1", ex.Message, "wrong message");
                }

                NUnit.Framework.Assert.AreEqual("65534", vm.OutputAddress, "Wrong value");
                NUnit.Framework.Assert.IsTrue(vm.IsOutputBaseValueValid, "value not changed but Errortext set");

                TestOutputPorts[28].Enable = true;
                TestOutputPorts[27].Enable = true;
                TestOutputPorts[26].Enable = true;
                TestOutputPorts[25].Enable = true;
                TestOutputPorts[24].Enable = true;

                FakeItEasy.A.CallTo(() => Test_PassiveDevice.Ports).Returns(TestAllPorts);

                allowMultipleUpdates(true, (all) =>
                    {
                        foreach (var i in all)
                        {
                            if (i is IDeviceConfigData)
                                udpatedData.Add(i as IDeviceConfigData);
                            else if (i is iPassivePort)
                                updatedPorts.Add(i as iPassivePort);
                            else
                                NUnit.Framework.Assert.Fail();
                        }
                    });

                vm = new ModbusAsciiVM(Test_PassiveDevice, FakeItEasy.A.Fake<IDialogService>(), null);

                udpatedData.Clear();
                updatedPorts.Clear();

                vm.OutputAddress = "65527";

                NUnit.Framework.Assert.AreEqual("65527", vm.OutputAddress, "Wrong value");

                update = udpatedData.Single(u => u.DataIndex == 3);
                NUnit.Framework.Assert.AreEqual(65527, update.DataValue, "Wrong value in update");
                NUnit.Framework.Assert.IsFalse(vm.IsOutputBaseValueValid, "Invalid value but no Error set");

                NUnit.Framework.Assert.AreEqual(5, updatedPorts.Count, "wrong portcount in update");
                updatedPorts.Sort((p1, p2) => System.Convert.ToInt32(System.Text.RegularExpressions.Regex.Match(p1.NameExtension, @"\d+").Value).CompareTo(System.Convert.ToInt32(System.Text.RegularExpressions.Regex.Match(p2.NameExtension, @"\d+").Value)));
                NUnit.Framework.Assert.AreEqual("65527", updatedPorts[0].NameExtension, "wrong name extension");
                NUnit.Framework.Assert.AreEqual("65529", updatedPorts[1].NameExtension, "wrong name extension");
                NUnit.Framework.Assert.AreEqual("65531", updatedPorts[2].NameExtension, "wrong name extension");
                NUnit.Framework.Assert.AreEqual("65533", updatedPorts[3].NameExtension, "wrong name extension");
                NUnit.Framework.Assert.AreEqual("65535", updatedPorts[4].NameExtension, "wrong name extension");

                udpatedData.Clear();
                updatedPorts.Clear();

                vm.OutputAddress = "65526";

                NUnit.Framework.Assert.AreEqual("65526", vm.OutputAddress, "Wrong value");

                update = udpatedData.Single(u => u.DataIndex == 3);
                NUnit.Framework.Assert.AreEqual(65526, update.DataValue, "Wrong value in update");
                NUnit.Framework.Assert.IsTrue(vm.IsOutputBaseValueValid, "Valid value but Error set");

                NUnit.Framework.Assert.AreEqual(5, updatedPorts.Count, "wrong portcount in update");
                updatedPorts.Sort((p1, p2) => System.Convert.ToInt32(System.Text.RegularExpressions.Regex.Match(p1.NameExtension, @"\d+").Value).CompareTo(System.Convert.ToInt32(System.Text.RegularExpressions.Regex.Match(p2.NameExtension, @"\d+").Value)));
                NUnit.Framework.Assert.AreEqual("65526", updatedPorts[0].NameExtension, "wrong name extension");
                NUnit.Framework.Assert.AreEqual("65528", updatedPorts[1].NameExtension, "wrong name extension");
                NUnit.Framework.Assert.AreEqual("65530", updatedPorts[2].NameExtension, "wrong name extension");
                NUnit.Framework.Assert.AreEqual("65532", updatedPorts[3].NameExtension, "wrong name extension");
                NUnit.Framework.Assert.AreEqual("65534", updatedPorts[4].NameExtension, "wrong name extension");
            }

            [NUnit.Framework.Test]
            public void Test_BLxT_ProgrammingTime()
            {
                FakeItEasy.A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding("", 0)).WithAnyArguments().Returns(null);
                FakeItEasy.A.CallTo(() => Test_PassiveDevice.Ports).Returns(TestAllPorts);

                allowMultipleUpdates(true, (d) => { });

                var vm = new ModbusAsciiVM(Test_PassiveDevice, FakeItEasy.A.Fake<IDialogService>(), null);

                allowMultipleUpdates(false, null);

                NUnit.Framework.Assert.AreEqual("800", vm.BLxT_ProgrammingTime, "Wrong initial value");
                NUnit.Framework.Assert.That(vm["BLxT_ProgrammingTime"], NUnit.Framework.Is.Null.Or.Empty, "Valid value but Errortext set");

                IDeviceConfigData data = null;

                allowSingleUpdates(true, (item) =>
                {
                    if (item is IDeviceConfigData)
                        data = item as IDeviceConfigData;
                    else
                        NUnit.Framework.Assert.Fail();
                });

                vm.BLxT_ProgrammingTime = "2001";

                NUnit.Framework.Assert.AreEqual("2001", vm.BLxT_ProgrammingTime, "Wrong value");
                NUnit.Framework.Assert.AreEqual(7, data.DataIndex, "Wrong element in update");
                NUnit.Framework.Assert.AreEqual(2001, data.DataValue, "Wrong value in update");
                NUnit.Framework.Assert.AreEqual("invalid programming time", vm["BLxT_ProgrammingTime"], "Invalid value but Errortext not set / wrong");

                data = null;

                vm.BLxT_ProgrammingTime = "2000";

                NUnit.Framework.Assert.AreEqual("2000", vm.BLxT_ProgrammingTime, "Wrong value");
                NUnit.Framework.Assert.AreEqual(7, data.DataIndex, "Wrong element in update");
                NUnit.Framework.Assert.AreEqual(2000, data.DataValue, "Wrong value in update");
                NUnit.Framework.Assert.That(vm["BLxT_ProgrammingTime"], NUnit.Framework.Is.Null.Or.Empty, "Valid value but Errortext set");

                data = null;

                vm.BLxT_ProgrammingTime = "599";

                NUnit.Framework.Assert.AreEqual("599", vm.BLxT_ProgrammingTime, "Wrong value");
                NUnit.Framework.Assert.AreEqual(7, data.DataIndex, "Wrong element in update");
                NUnit.Framework.Assert.AreEqual(599, data.DataValue, "Wrong value in update");
                NUnit.Framework.Assert.AreEqual("invalid programming time", vm["BLxT_ProgrammingTime"], "Invalid value but Errortext not set / wrong");

                data = null;

                vm.BLxT_ProgrammingTime = "600";

                NUnit.Framework.Assert.AreEqual("600", vm.BLxT_ProgrammingTime, "Wrong value");
                NUnit.Framework.Assert.AreEqual(7, data.DataIndex, "Wrong element in update");
                NUnit.Framework.Assert.AreEqual(600, data.DataValue, "Wrong value in update");
                NUnit.Framework.Assert.That(vm["BLxT_ProgrammingTime"], NUnit.Framework.Is.Null.Or.Empty, "Valid value but Errortext set");

                allowSingleUpdates(false, null);

                try
                {
                    vm.BLxT_ProgrammingTime = "-1";
                    NUnit.Framework.Assert.Fail("only uint values");
                }
                catch (Exception ex)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(InvalidCastException), ex, "wrong exception");
                    NUnit.Framework.Assert.AreEqual("cannot convert to uint32: -1", ex.Message, "wrong message");
                }

                NUnit.Framework.Assert.AreEqual("600", vm.BLxT_ProgrammingTime, "Wrong value");
                NUnit.Framework.Assert.That(vm["BLxT_ProgrammingTime"], NUnit.Framework.Is.Null.Or.Empty, "value not changed but Errortext set");
            }

            [NUnit.Framework.Test]
            public void Test_BaudRate()
            {
                FakeItEasy.A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding("", 0)).WithAnyArguments().Returns(null);
                FakeItEasy.A.CallTo(() => Test_PassiveDevice.Ports).Returns(TestAllPorts);

                allowMultipleUpdates(true, (d) => { });

                var vm = new ModbusAsciiVM(Test_PassiveDevice, FakeItEasy.A.Fake<IDialogService>(), null);

                allowMultipleUpdates(false, null);

                NUnit.Framework.Assert.AreEqual((uint)4, vm.SelectedBaudrate, "Wrong initial value");

                IDeviceConfigData data = null;

                allowSingleUpdates(true, (item) =>
                {
                    if (item is IDeviceConfigData)
                        data = item as IDeviceConfigData;
                    else
                        NUnit.Framework.Assert.Fail();
                });

                uint baudrate = (uint)(vm.ValidBaudrates.Count() - 1);

                vm.SelectedBaudrate = baudrate;

                NUnit.Framework.Assert.AreEqual(baudrate, vm.SelectedBaudrate, "Wrong value");
                NUnit.Framework.Assert.AreEqual(4, data.DataIndex, "Wrong element in update");
                NUnit.Framework.Assert.AreEqual(baudrate, data.DataValue, "Wrong value in update");

                allowSingleUpdates(false, null);

                try
                {
                    vm.SelectedBaudrate = (uint)vm.ValidBaudrates.Count();
                    NUnit.Framework.Assert.Fail("invalid mode");
                }
                catch (Exception ex)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(InvalidOperationException), ex, "wrong exception");
                    NUnit.Framework.Assert.AreEqual("invalid baudrate mode", ex.Message, "wrong message");
                }

                NUnit.Framework.Assert.AreEqual(baudrate, vm.SelectedBaudrate, "value must not change");
            }
        }
#endif
    }
}
