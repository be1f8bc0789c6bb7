/*
 * Tests the RemoveInput command of the view model built over a faked passive device whose input
 * ports all start enabled. The first 28 removals each take the highest remaining input, disable it
 * and clear its name extension, with no message box shown. The last input is removed only after
 * the message box: Cancel leaves it in place, and Yes removes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FakeItEasy;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.MVVM;
using NUnit.Framework;

namespace Cyvofen.FMSCStudio.DeviceConfigViews.ModbusAscii
{
    public partial class ModbusAsciiVM
    {
        private partial class Test_ModbusAsciiMV
        {
            [Test]
            public void Test_RemoveInput()
            {
                // Any ByBinding lookup returns null, so the view model starts without stored
                // config data for any port.
                A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(A<string>.Ignored, A<int>.Ignored)).Returns((IDeviceConfigData[])null);
                A.CallTo(() => Test_PassiveDevice.Ports).Returns(TestAllPorts);
                foreach (var InputPort in TestInputPorts) {
                    InputPort.Enable = true;
                }
                var dialogService = A.Fake<IDialogService>();
                var port = A.Fake<iActivePort>();
                // Port 0 is the only port given an active port, and it is the input left over
                // after the loop.
                A.CallTo(() => TestInputPorts[0].ActivePorts).Returns(new List<iActivePort>() { port });
                TestInputPorts[0].NameExtension = "t1";
                TestInputPorts[10].NameExtension = "t10";
                allowMultipleUpdates(true, allInUpdate => { });

                var test = new ModbusAsciiVM(Test_PassiveDevice, dialogService, null);
                Assert.AreEqual(29, test.InputCount, "wrong init data");
                allowMultipleUpdates(false, null);
                var updated = new List<iDataItem>();
                var updatedConfig = new List<IDeviceConfigData>();
                // The lambda records, in order, every data item reported as updated, so each
                // removal can be matched to a port.
                allowSingleUpdates(true, d => {
                    updated.Add(d);
                });
                // Runs 28 times, for i = 1 to 28. At i = 1, TestInputPorts[28] is removed and 28
                // inputs remain. At i = 19, port 10 loses its "t10" extension. At i = 28,
                // TestInputPorts[1] is removed and one input remains.
                for (int i = 1; i < 29; i++) {
                    Assert.IsTrue(test.RemoveInput.CanExecute(null), "remove not possible");
                    test.RemoveInput.Execute(null);
                    Assert.AreEqual(i, updated.Count, "not in update");
                    Assert.AreEqual(TestInputPorts[29 - i], updated[i - 1], "not in update");
                    Assert.IsFalse(((iPassivePort)updated[i - 1]).Enable, "wrong value");
                    // None of these removals may ask the user anything.
                    A.CallTo(() => dialogService.ShowMessageBox(A<string>._, A<string>._, A<System.Windows.MessageBoxButton>._, A<System.Windows.MessageBoxImage>._)).MustNotHaveHappened();
                    Assert.AreEqual(29 - i, test.InputCount, "wrong data");
                    Assert.AreEqual("", ((iPassivePort)updated[i - 1]).NameExtension, "wrong name extension");
                    var result = updatedConfig.Where(a => a.BindingName == "ActivePorts" && a.BindingFunctionArgumentName == ((iPassivePort)updated[i - 1]).NameExtension);
                    Assert.AreEqual(0, result.Count(), "wrong config element count");
                }
                Assert.IsTrue(test.RemoveInput.CanExecute(null), "remove not possible");
                // Answering Cancel must leave the last input in place, so the count stays at 1 and
                // the command stays executable.
                A.CallTo(() => dialogService.ShowMessageBox(A<string>._, A<string>._, A<System.Windows.MessageBoxButton>._, A<System.Windows.MessageBoxImage>._)).Returns(System.Windows.MessageBoxResult.Cancel);
                allowMultipleUpdates(false, null);
                test.RemoveInput.Execute(null);
                A.CallTo(() => dialogService.ShowMessageBox(A<string>._, A<string>._, A<System.Windows.MessageBoxButton>._, A<System.Windows.MessageBoxImage>._)).MustHaveHappened(Repeated.Exactly.Once);
                Assert.AreEqual(1, test.InputCount, "wrong data");
                Assert.IsTrue(test.RemoveInput.CanExecute(null), "remove not possible");
                // Answering Yes lets the second prompt go through, which brings the input count to
                // 0.
                A.CallTo(() => dialogService.ShowMessageBox(A<string>._, A<string>._, A<System.Windows.MessageBoxButton>._, A<System.Windows.MessageBoxImage>._)).Returns(System.Windows.MessageBoxResult.Yes);
                allowMultipleUpdates(true, allInUpdate => { });
                test.RemoveInput.Execute(null);
                A.CallTo(() => dialogService.ShowMessageBox(A<string>._, A<string>._, A<System.Windows.MessageBoxButton>._, A<System.Windows.MessageBoxImage>._)).MustHaveHappened(Repeated.Exactly.Twice);
                Assert.AreEqual(0, test.InputCount, "wrong data");
            }
        }
    }
}
