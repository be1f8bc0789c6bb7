/*
 * Unit tests that drive the ModbusAscii view model's AddInput command with FakeItEasy fakes until
 * the command refuses further inputs. Each test stubs the device's config-data lookup and port
 * list, builds the view model and sets InputAddress while the callback passed to
 * allowMultipleUpdates collects items. It then swaps to allowSingleUpdates and executes AddInput
 * repeatedly. After each add it checks the next port came through one update, is enabled, carries
 * an address-based name extension and raised no message box. The tests share fixture fields
 * (Test_PassiveDevice, TestAllPorts, Test_AllBasePorts, Test_Project), and the second test
 * rebuilds the port lists itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.MVVM;
using System.Windows;
using System.Resources;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Core;
using System.ComponentModel;
using NUnit.Framework;
using FakeItEasy;
using FakeItEasy.Configuration;
using Cyvofen.Core.Interfaces.Enums;

namespace Cyvofen.FMSCStudio.DeviceConfigViews.ModbusAscii
{
    public partial class ModbusAsciiVM : INotifyPropertyChanged, IDataErrorInfo
    {
        #region unittests

        /// <summary>
        /// all VM will be constructed in nested class, where access to private class data is given
        /// </summary>
        partial class Test_ModbusAsciiMV
        {
            [Test]
            public void Test_AddInput()
            {
                IDeviceConfigData[] configdata = null;

                // ByBinding returns a null array for any binding and index, so the view model is
                // built with no device config data.
                A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(A<string>.Ignored, A<int>.Ignored)).Returns(configdata);
                A.CallTo(() => Test_PassiveDevice.Ports).Returns(TestAllPorts);

                IDialogService dialogService = A.Fake<IDialogService>();

                List<iDataItem> updated = new List<iDataItem>();
                List<IDeviceConfigData> updatedConfig = new List<IDeviceConfigData>();
                allowMultipleUpdates(true, new Action<iDataItem[]>((iDataItem[] data) =>
                {
                    updated.AddRange(data);
                }));

                ModbusAsciiVM MV = new ModbusAsciiVM(  Test_PassiveDevice, dialogService, null );
                // A freshly built view model reports no inputs for the fixture's port list.
                Assert.AreEqual(0, MV.InputCount, "wrong init data");

                //MV has valid inputs
                MV.InputAddress = "1234";

                // Bulk updates are switched off before adding, and updated is cleared so that
                // updated[i] lines up with loop step i.
                allowMultipleUpdates(false, null);

                updated.Clear();
                updatedConfig.Clear();

                allowSingleUpdates(true, new Action<iDataItem>((iDataItem data) =>
                {
                    updated.Add(data);
                }));

                for (int i = 0; i < 29; i++)
                {
                    Assert.IsTrue(   MV.AddInput.CanExecute(null)    , "add not possible");
                    MV.AddInput.Execute(null);

                    Assert.AreEqual(i+1, updated.Count, "not in update");
                    // Each add must hand over exactly one item, the next entry of TestInputPorts
                    // in list order.
                    Assert.AreEqual(TestInputPorts[i], updated[i], "not in update");
                    Assert.IsTrue(((iPassivePort)(updated[i])).Enable, "wrong value");

                    A.CallTo(() => dialogService.ShowMessageBox(A<string>._, A<string>._, A<MessageBoxButton>._, A<MessageBoxImage>._)).MustNotHaveHappened();

                    Assert.AreEqual(i+1, MV.InputCount, "wrong data");
                    // The name extension grows by 2 per add from the base address: step 0 gives
                    // "1234", step 3 gives "1240".
                    Assert.AreEqual((1234 + i * 2).ToString(), ((iPassivePort)(updated[i])).NameExtension , "wrong name extension");
                    Assert.AreEqual(0, updatedConfig.Count, "must not be in update");//no update of device config required
                }

                Assert.IsFalse(MV.AddInput.CanExecute(null), "add still possible");

            }

            [Test]
            public void Test_AddInput_max12_inputs()
            {
                IDeviceConfigData[] configdata = null;

                A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(A<string>.Ignored, A<int>.Ignored)).Returns(configdata);

                // The shared lists are emptied and rebuilt so the device exposes exactly 12 input
                // ports, indexes 1 to 12.
                Test_AllBasePorts.Clear();
                TestAllPorts.Clear();

                //create  12 inputs
                for (int i = 1; i <= 12; i++)
                {
                    //fake ports 

                    iPassivePort inputPort = A.Fake<iPassivePort>();
                    inputPort.Index = i;
                    inputPort.Project = Test_Project;
                    // Each fake port's Id differs only by its trailing index, and the matching
                    // base port reuses that Id.
                    A.CallTo(() => inputPort.Id).Returns((string)("Cyvofen_Id_Dev_FMxC_ModbusAscii-MI" + i));
                    inputPort.Enable = false; 
                    A.CallTo(() => inputPort.Owner).Returns((iId_Item)Test_PassiveDevice);
                    inputPort.TableName = "TestTable";
                    TestAllPorts.Add(inputPort);

                    //  create base port and base connector, add to list of base ports
                    iBasePort BasePort = A.Fake<iBasePort>();

                    A.CallTo(() => BasePort.Id).Returns(inputPort.Id); //
                    iBaseConnector BaseConnector = A.Fake<iBaseConnector>();
                    // Every base port gets one boolean source connector with no hardware type,
                    // addressed by the same index as its port.
                    A.CallTo(() => BaseConnector.DataDirection).Returns(BaseConnectorDataDirection.Quelle);
                    A.CallTo(() => BaseConnector.DataType).Returns(BaseConnectorDataType.Boolean);
                    A.CallTo(() => BaseConnector.HardwareType).Returns(ConnectorHardwareTyp.NO_HARDWARE);
                    A.CallTo(() => BaseConnector.Address).Returns((uint)i);
                    A.CallTo(() => BasePort.Connectors).Returns(new iBaseConnector[] { BaseConnector });
                    // Find is stubbed per Id, so the view model can resolve each input port to its
                    // base port.
                    A.CallTo(() => Test_Project.BaseObjectProvider.Find(inputPort.Id)).Returns((IBaseIdObject)BasePort);
                    this.Test_AllBasePorts.Add(BasePort);

                }

                //other devices as map
                TestAllPorts.Add(TestBlvtPort);
                TestAllPorts.Add(TestBlvtReadbackPort);
                TestAllPorts.Add(TestOut1);

                // The base ports of these extra ports come from Find stubs set up by the fixture,
                // not from this test.
                iBasePort b1 = Test_Project.BaseObjectProvider.Find(TestBlvtPort.Id) as iBasePort;
                Test_AllBasePorts.Add(b1);
                iBasePort b2 = Test_Project.BaseObjectProvider.Find(TestBlvtReadbackPort.Id) as iBasePort;
                Test_AllBasePorts.Add(b2);
                iBasePort b3 = Test_Project.BaseObjectProvider.Find(TestOut1.Id) as iBasePort;
                Test_AllBasePorts.Add(b3);

                A.CallTo(() => Test_PassiveDevice.Ports).Returns(TestAllPorts);
                List<iDataItem> updated = new List<iDataItem>();
                List<IDeviceConfigData> updatedConfig = new List<IDeviceConfigData>();
                allowMultipleUpdates(true, new Action<iDataItem[]>((iDataItem[] data) =>
                {
                    updated.AddRange(data);

                }));

                IDialogService dialogService = A.Fake<IDialogService>();

                ModbusAsciiVM MV = new ModbusAsciiVM( Test_PassiveDevice, dialogService, null);
                // InputAddress is set after construction, while bulk updates are still being
                // collected.
                MV.InputAddress = "34";

                Assert.AreEqual(0, MV.InputCount, "wrong init data");

                allowMultipleUpdates(false, null);

                updated.Clear();
                updatedConfig.Clear();

                allowSingleUpdates(true, new Action<iDataItem>((iDataItem data) =>
                {
                    updated.Add(data);
                }));

                for (int i = 0; i < 12; i++)
                {
                    Assert.IsTrue(MV.AddInput.CanExecute(null), "add not possible");
                    MV.AddInput.Execute(null);

                    Assert.AreEqual(i+1, updated.Count, "not in update");
                    // Inputs must be added in the order they were created, index 1 first.
                    Assert.AreEqual(TestAllPorts[i], updated[i], "not in update");
                    Assert.IsTrue(((iPassivePort)(updated[i])).Enable, "wrong value");

                    A.CallTo(() => dialogService.ShowMessageBox(A<string>._, A<string>._, A<MessageBoxButton>._, A<MessageBoxImage>._)).MustNotHaveHappened();

                    Assert.AreEqual(i + 1, MV.InputCount, "wrong data");
                    // Here the extension starts one step past the address: the first add gives
                    // "36" (34 + 1*2) and the twelfth gives "58".
                    Assert.AreEqual((34 + (i+1) * 2).ToString(), ((iPassivePort)(updated[i])).NameExtension, "wrong name extension");
                    Assert.AreEqual(0, updatedConfig.Count, "wrong in update");//no update of device config required
                }

                // With all 12 inputs enabled, the command must report that no further input can be
                // added.
                Assert.IsFalse(MV.AddInput.CanExecute(null), "add still possible");
            }

        }


        #endregion
    }
}
