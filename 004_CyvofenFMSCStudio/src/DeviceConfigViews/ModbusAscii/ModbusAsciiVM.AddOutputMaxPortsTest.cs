/*
 * Checks that the Modbus ASCII view model's AddOutput command can enable exactly eleven output
 * ports and then refuses further additions. The test builds eleven disabled fake passive ports,
 * each backed by a fake base port with one Boolean hardware-output connector, and adds three
 * existing test ports after them. It then runs AddOutput eleven times, checking on each step the
 * reported item, the enabled flag, the output count and the derived name extension.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using FakeItEasy;
using NUnit.Framework;
using Cyvofen.Core;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.MVVM;
using Cyvofen.Fmsc;

#endregion

namespace Cyvofen.FMSCStudio.DeviceConfigViews.ModbusAscii
    {
     public partial class ModbusAsciiVM : INotifyPropertyChanged, IDataErrorInfo
      {
       #region test

       partial class Test_ModbusAsciiMV
            {
             [Test]
             public void Test_AddOutput_max11_Ports()
                  {
                   // Config lookups by binding return null for every binding and index, so no
                   // stored config data feeds the view model.
                   A.CallTo (() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding (A<string>.Ignored, A<int>.Ignored)).Returns ((IDeviceConfigData[])null);
                   Test_AllBasePorts.Clear();
                   TestAllPorts.Clear();
                   // Ports 1 to 11 get ids ending in MO1 to MO11 and connector addresses 1 to 11,
                   // so list position i holds the port with index i + 1.
                   for (int i = 1; i <= 11; i++)
                        {
                         var port = A.Fake<iPassivePort>();
                         port.Index = i;
                         port.Project = Test_Project;
                         A.CallTo (() => port.Id).Returns ("Cyvofen_Id_Dev_FMxC_ModbusAscii-MO" + i);
                         port.Enable = false;
                         A.CallTo (() => port.Owner).Returns (Test_PassiveDevice);
                         port.TableName = "TestTable";
                         TestAllPorts.Add (port);
                         var basePort = A.Fake<iBasePort>();
                         A.CallTo (() => basePort.Id).Returns (port.Id);
                         var baseConnector = A.Fake<iBaseConnector>();
                         A.CallTo (() => baseConnector.DataDirection).Returns (BaseConnectorDataDirection.Senke);
                         A.CallTo (() => baseConnector.DataType).Returns (BaseConnectorDataType.Boolean);
                         A.CallTo (() => baseConnector.HardwareType).Returns (ConnectorHardwareTyp.HARDWARE_OUT);
                         A.CallTo (() => baseConnector.Address).Returns ((uint)i);
                         A.CallTo (() => basePort.Connectors).Returns (new[] { baseConnector });
                         // Registering each base port under its port id lets lookups by id resolve
                         // to the matching fake.
                         A.CallTo (() => Test_Project.BaseObjectProvider.Find (port.Id)).Returns (basePort);
                         Test_AllBasePorts.Add (basePort);

                        }
                   // These three ports come after the eleven new ones, so positions 0 to 10 of the
                   // list stay the ports under test.
                   TestAllPorts.Add (TestBlvtPort);
                   TestAllPorts.Add (TestBlvtReadbackPort);
                   TestAllPorts.Add (TestOut1);
                   // The existing ports' base objects come from the provider as already set up;
                   // the cast adds null when the result is not a base port.
                   var obj = Test_Project.BaseObjectProvider.Find (TestBlvtPort.Id);
                   Test_AllBasePorts.Add (obj as iBasePort);
                   obj = Test_Project.BaseObjectProvider.Find (TestBlvtReadbackPort.Id);
                   Test_AllBasePorts.Add (obj as iBasePort);
                   obj = Test_Project.BaseObjectProvider.Find (TestOut1.Id);
                   Test_AllBasePorts.Add (obj as iBasePort);
                   A.CallTo (() => Test_PassiveDevice.Ports).Returns (TestAllPorts);

                   var dialogService = A.Fake<IDialogService>();
                   var connNew = A.Fake<iActivePort>();
                   allowMultipleUpdates (true, d => { });
                   ModbusAsciiVM vm = new ModbusAsciiVM (Test_PassiveDevice, dialogService, null);
                   // This start address is the base for the name extensions checked in the loop.
                   vm.OutputAddress = "51433";
                   Assert.AreEqual (0, vm.OutputCount, "wrong init data");
                   allowSingleUpdates (false, null);
                   var updated = new List<iDataItem>();
                   var updatedConfig = new List<IDeviceConfigData>();
                   // From here each reported item is appended to updated, so its count and order
                   // track the AddOutput calls.
                   allowSingleUpdates (true, d => updated.Add (d));
                   Func<IDeviceConfigData, bool> pred = d => ((d is iBaseCallData) && (d.DevicePort == null) && (d.ConfigString.Length > 0));
                   for (int i = 0; i < 11; i++)
                        {
                         Assert.IsTrue (vm.AddOutput.CanExecute (null), "add not possible");
                         vm.AddOutput.Execute (null);
                         Assert.AreEqual (i + 1, updated.Count, "not in update");
                         Assert.AreEqual (TestAllPorts[i], updated[i], "not in update");
                         Assert.IsTrue (((iPassivePort)updated[i]).Enable, "wrong value");
                         A.CallTo (() => dialogService.ShowMessageBox (A<string>._, A<string>._, A<MessageBoxButton>._, A<MessageBoxImage>._)).MustNotHaveHappened();
                         Assert.AreEqual (i + 1, vm.OutputCount, "wrong data");
                         // The extension steps by two per output: the first gets 51433 + 2 = 51435
                         // and the eleventh gets 51433 + 22 = 51455.
                         Assert.AreEqual ((51433 + (i + 1) * 2).ToString(), ((iPassivePort)updated[i]).NameExtension, "wrong name extension");
                         var v = updatedConfig.Where (pred).ToArray();
                         Assert.AreEqual (0, v.Count(), "wrong config element count");
                         }
                   // After all eleven ports are enabled, the command must report that it cannot
                   // run.
                   Assert.IsFalse (vm.AddOutput.CanExecute (null), "add possible");
                  }
            }
       #endregion
      }
     }
