/*
 * Exercises ModbusAsciiVM through its BusAddress and InputAddress string properties, checking the
 * value read back, the configuration item handed to the project for update, and the validation
 * result. Each test stubs the device's config data lookup to return null and its Ports to
 * TestAllPorts before building the view model. Later writes are observed either through an Invokes
 * hook on Project.Update or through the callback given to allowMultipleUpdates. Bus address writes
 * carry data index 1 and input address writes carry data index 2. Text that cannot become a uint32
 * must throw InvalidCastException and leave the previous value and validation state as they were.
 */
#region fields
using Cyvofen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cyvofen.Core.MVVM;
using FakeItEasy;
#endregion

namespace Cyvofen.FMSCStudio.DeviceConfigViews.ModbusAscii
{
    public partial class ModbusAsciiVM : System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.IDataErrorInfo
    {
#region unit tests
        private partial class Test_ModbusAsciiMV
        {
            /// <summary>
            /// Boundary check on the bus address: the initial "1" and "247" report no error, while
            /// "0" and "248" report "invalid bus address".
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_BusAddress()
            {
                // ByBinding answers null for every binding and index, so the initial values
                // asserted below are what the view model shows when no stored config item is
                // found.
                FakeItEasy.A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(
                    FakeItEasy.A<string>.Ignored, FakeItEasy.A<int>.Ignored)).Returns(null);

                FakeItEasy.A.CallTo(() => Test_PassiveDevice.Ports).Returns(TestAllPorts);

                // The callback does nothing, so any batched items passed to it while the view
                // model is being built are dropped.
                allowMultipleUpdates(true, d => { return; });

                ModbusAsciiVM sut = new ModbusAsciiVM(Test_PassiveDevice, FakeItEasy.A.Fake<IDialogService>(), () => { return; });
                NUnit.Framework.Assert.AreEqual("1", sut.BusAddress, "Wrong initial value");                
                // The string indexer is the IDataErrorInfo lookup by property name; null or empty
                // means the property has no error.
                NUnit.Framework.Assert.That(sut["BusAddress"], NUnit.Framework.Is.Null.Or.Empty, "Valid value but Errortext set");

                IDeviceConfigData data = null;
                // Invokes keeps the item passed to Project.Update so the assertions can check
                // which config index and value were sent.
                FakeItEasy.A.CallTo(() => Test_PassiveDevice.Project.Update(FakeItEasy.A<iDataItem>.Ignored)).Invokes((iDataItem update) => { data = update as IDeviceConfigData; return; });
                // "0" is still written to the project and read back even though the indexer then
                // reports it invalid; validation does not block the update.
                sut.BusAddress = "0";
                NUnit.Framework.Assert.AreEqual("0", sut.BusAddress, "Wrong value");
                NUnit.Framework.Assert.AreEqual(1, data.DataIndex, "Wrong element in update");
                NUnit.Framework.Assert.AreEqual(0, data.DataValue, "Wrong value in update");
                NUnit.Framework.Assert.AreEqual("invalid bus address", sut["BusAddress"], "Invalid value but Errortext not set / wrong");

                // Resetting to null keeps a capture from the previous assignment from satisfying
                // the checks for this one.
                data = null;
                FakeItEasy.A.CallTo(() => Test_PassiveDevice.Project.Update(FakeItEasy.A<iDataItem>.Ignored)).Invokes((iDataItem update) => { data = update as IDeviceConfigData; return; });
                sut.BusAddress = "247";
                NUnit.Framework.Assert.AreEqual("247", sut.BusAddress, "Wrong value");
                NUnit.Framework.Assert.AreEqual(1, data.DataIndex, "Wrong element in update");
                NUnit.Framework.Assert.AreEqual(247, data.DataValue, "Wrong value in update");
                NUnit.Framework.Assert.That(sut["BusAddress"], NUnit.Framework.Is.Null.Or.Empty, "Valid value but Errortext set");
                
                data = null;
                FakeItEasy.A.CallTo(() => Test_PassiveDevice.Project.Update(FakeItEasy.A<iDataItem>.Ignored)).Invokes((iDataItem update) => { data = update as IDeviceConfigData; return; });
                // One above 247, the largest value this test accepts.
                sut.BusAddress = "248";
                NUnit.Framework.Assert.AreEqual("248", sut.BusAddress, "Wrong value");
                NUnit.Framework.Assert.AreEqual(1, data.DataIndex, "Wrong element in update");
                NUnit.Framework.Assert.AreEqual(248, data.DataValue, "Wrong value in update");
                NUnit.Framework.Assert.AreEqual("invalid bus address", sut["BusAddress"], "Invalid value but Errortext not set / wrong");

                allowMultipleUpdates(false, null);
                try
                {
                    // "-1" cannot be converted to uint32, so the setter is expected to throw
                    // before anything else happens; Assert.Fail only runs if no exception occurs.
                    sut.BusAddress = "-1";
                    NUnit.Framework.Assert.Fail("only uint values");
                }
                catch (Exception e)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(System.InvalidCastException), e, "wrong exception");
                    // The message embeds the rejected text verbatim after "cannot convert to
                    // uint32: ".
                    NUnit.Framework.Assert.AreEqual("cannot convert to uint32: -1", e.Message, "wrong message");
                }

                // After the failed conversion the property still reads "248" and keeps its error,
                // so rejected text changes neither value nor error state.
                NUnit.Framework.Assert.AreEqual("248", sut.BusAddress, "Wrong value");
                NUnit.Framework.Assert.AreEqual("invalid bus address", sut["BusAddress"], "Invalid value but Errortext not set / wrong");
            }

            /// <summary>
            /// Same pattern for the input address, but validity is read from IsInputBaseValueValid
            /// instead of the indexer: 65535 is invalid, 65534 valid.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_InputAddress()
            {
                FakeItEasy.A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(
                    FakeItEasy.A<string>.Ignored, FakeItEasy.A<int>.Ignored)).Returns(null);

                FakeItEasy.A.CallTo(() => Test_PassiveDevice.Ports).Returns(TestAllPorts);

                allowMultipleUpdates(true, d => { return; });

                ModbusAsciiVM sut = new ModbusAsciiVM(Test_PassiveDevice, FakeItEasy.A.Fake<IDialogService>(), () => { return; });
                NUnit.Framework.Assert.AreEqual("0", sut.InputAddress, "Wrong initial value");
                NUnit.Framework.Assert.That(sut["InputAddress"], NUnit.Framework.Is.Null.Or.Empty, "Valid value but Errortext set");

                // These lists collect the batched items by type so the checks can look at config
                // data and port changes separately.
                List<iPassivePort> updated = new List<iPassivePort>();
                List<IDeviceConfigData> data = new List<IDeviceConfigData>();
                
                allowMultipleUpdates(true, all =>
                {
                    // Each batch may mix config items and ports; any other item type fails the
                    // test immediately.
                    foreach (iDataItem item in all)
                    {
                        if (item is IDeviceConfigData)
                        {
                            data.Add(item as IDeviceConfigData);
                        }
                        else if (item is iPassivePort)
                        {
                            updated.Add(item as iPassivePort);
                        }
                        else
                        {
                            NUnit.Framework.Assert.Fail();
                        }
                    }
                    return;
                });
                sut.InputAddress = "65535";
                NUnit.Framework.Assert.AreEqual("65535", sut.InputAddress, "Wrong value");
                // Single requires exactly one config item with index 2 in the batch and throws if
                // there are none or several.
                IDeviceConfigData configData = data.Single(update => update.DataIndex == 2);
                NUnit.Framework.Assert.AreEqual(65535, configData.DataValue, "Wrong value in update");
                // 65535 is still sent to the project even though it is flagged invalid.
                NUnit.Framework.Assert.IsFalse(sut.IsInputBaseValueValid, "Invalid value but Errortext not set / wrong");

                // Both lists are emptied so Single and the counts see only the items produced by
                // the next assignment.
                data.Clear();
                updated.Clear();
                sut.InputAddress = "65534";
                NUnit.Framework.Assert.AreEqual("65534", sut.InputAddress, "Wrong value");
                configData = data.Single(update => update.DataIndex == 2);
                NUnit.Framework.Assert.AreEqual(65534, configData.DataValue, "Wrong value in update");
                NUnit.Framework.Assert.IsTrue(sut.IsInputBaseValueValid, "Valid value but Errortext set");

                allowMultipleUpdates(false, null);
                try
                {
                    // Multiple updates were switched off just before this, so the conversion
                    // failure is checked with no batch callback registered.
                    sut.InputAddress = "-1";
                    NUnit.Framework.Assert.Fail("only uint values");
                }
                catch (Exception e)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(System.InvalidCastException), e, "wrong exception");
                    NUnit.Framework.Assert.AreEqual("cannot convert to uint32: -1", e.Message, "wrong message");
                }

                // The rejected "-1" leaves 65534 in place, and it stays valid.
                NUnit.Framework.Assert.AreEqual("65534", sut.InputAddress, "Wrong value");
                NUnit.Framework.Assert.IsTrue(sut.IsInputBaseValueValid, "value not changed but Errortext set");

                // second run with ports changing their names

                // create testdata
                TestInputPorts[0].Enable = true;
                // Enabling two input ports and re-registering Ports makes the rebuilt view model
                // see enabled inputs.
                TestInputPorts[1].Enable = true;
                FakeItEasy.A.CallTo(() => Test_PassiveDevice.Ports).Returns(TestAllPorts);

                // callback for multipleUpdates
                allowMultipleUpdates(true, all =>
                {
                    foreach (iDataItem item in all)
                    {
                        if (item is IDeviceConfigData)
                        {
                            data.Add(item as IDeviceConfigData);
                        }
                        else if (item is iPassivePort)
                        {
                            updated.Add(item as iPassivePort);
                        }
                        else
                        {
                            NUnit.Framework.Assert.Fail();
                        }
                    }
                    return;
                });

                // run
                sut = new ModbusAsciiVM(Test_PassiveDevice, FakeItEasy.A.Fake<IDialogService>(), () => { return; });
                // The lists are cleared after construction so items produced while building the
                // new view model are not counted.
                updated.Clear();
                data.Clear();
                sut.InputAddress = "65533";
                NUnit.Framework.Assert.AreEqual("65533", sut.InputAddress, "Wrong value");
                configData = data.Single(update => update.DataIndex == 2);
                NUnit.Framework.Assert.AreEqual(65533, configData.DataValue, "Wrong value in update");
                // With two enabled input ports, 65533 is reported invalid, unlike 65534 earlier
                // with no ports enabled.
                NUnit.Framework.Assert.IsFalse(sut.IsInputBaseValueValid, "Invalid value but no Error set");

                // Each of the two enabled ports comes back with a new NameExtension in the same
                // batch as the config item.
                NUnit.Framework.Assert.AreEqual(2, updated.Count, "wrong portcount in update");
                // The batch order is not fixed, so ports are sorted by the first run of digits in
                // NameExtension parsed as an int; for "65535" and "65533" the order becomes 65533,
                // 65535.
                updated.Sort((p1, p2) => System.Convert.ToInt32(Regex.Match(p1.NameExtension, @"\d+").Value).CompareTo(System.Convert.ToInt32(Regex.Match(p2.NameExtension, @"\d+").Value)));
                // With start address 65533 the two extensions are 65533 and 65535, two apart.
                NUnit.Framework.Assert.AreEqual("65533", updated[0].NameExtension, "wrong name extension");
                NUnit.Framework.Assert.AreEqual("65535", updated[1].NameExtension, "wrong name extension");

                data.Clear();
                updated.Clear();
                // 65532 is valid with two enabled ports.
                sut.InputAddress = "65532";
                NUnit.Framework.Assert.AreEqual("65532", sut.InputAddress, "Wrong value");
                configData = data.Single(update => update.DataIndex == 2);
                NUnit.Framework.Assert.AreEqual(65532, configData.DataValue, "Wrong value in update");
                NUnit.Framework.Assert.IsTrue(sut.IsInputBaseValueValid, "Valid value but Error set");

                NUnit.Framework.Assert.AreEqual(2, updated.Count, "wrong portcount in update");
                updated.Sort((p1, p2) => System.Convert.ToInt32(Regex.Match(p1.NameExtension, @"\d+").Value).CompareTo(System.Convert.ToInt32(Regex.Match(p2.NameExtension, @"\d+").Value)));
                // The extensions again follow the start address with the same spacing: 65532 and
                // 65534.
                NUnit.Framework.Assert.AreEqual("65532", updated[0].NameExtension, "wrong name extension");
                NUnit.Framework.Assert.AreEqual("65534", updated[1].NameExtension, "wrong name extension");
            }
        }
#endregion
    }
}
