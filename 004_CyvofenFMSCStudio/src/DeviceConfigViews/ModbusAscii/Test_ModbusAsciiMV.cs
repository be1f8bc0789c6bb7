using Cyvofen.Core.Interfaces;
using NUnit.Framework;
using System.Windows;
using Cyvofen.Core.MVVM;
using System.Collections.Generic;
using FakeItEasy;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.FMSCStudio.DeviceConfigViews.ModbusAscii
{
    public partial class ModbusAsciiVM
    {

        partial class Test_ModbusAsciiMV
        {

            [Test]
            public void Test_BlvtModeChangesActiveUsage()
            {

                //Configure a passive device
                IDeviceConfigData[] testBcd = null;
                // A null array from ByBinding makes the view model start with no stored binding
                // data, so the initial port state comes only from the device's port list.
                A.CallTo(() => this.Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(A<string>.Ignored, A<int>.Ignored)).Returns(testBcd);
                A.CallTo(() => this.Test_PassiveDevice.Ports).Returns(this.TestAllPorts);

                //Configure Init
                Cyvofen.Core.MVVM.IDialogService mockDS = A.Fake<Cyvofen.Core.MVVM.IDialogService>();
                iActivePort xt = A.Fake<iActivePort>();
                // Updates are allowed during construction with a no-op handler so the constructor
                // can set the initial port state without the change-detection callback recording
                // anything.
                allowMultipleUpdates(true, x => { });

                //Init the instance
                ModbusAsciiVM tsut = new ModbusAsciiVM(Test_PassiveDevice, mockDS, null);
                
                #region check initial values
                // must be set on startup to start up with BLxT not active.
                Assert.IsFalse(tsut.IsBlvtProgrammingActive, "Wrong initial value");
                // TestOut1 starts enabled and both BLxT ports start disabled, matching normal
                // usage with the mode off.
                Assert.IsTrue(TestOut1.Enable, "wrong data");
                Assert.IsFalse(TestBlvtPort.Enable, "wrong data");
                Assert.IsFalse(TestBlvtReadbackPort.Enable, "wrong data");
                #endregion


                // never configured. must be reset after decline
                #region check answer no
                //override return value (just the last one will apply)
                A.CallTo(() => mockDS.ShowMessageBox(A<string>._, A<string>._, A<MessageBoxButton>._, A<MessageBoxImage>._)).Returns(MessageBoxResult.No);
                //prepare executing the code that will cause an issue
                A.CallTo(() => TestOut1.ActivePorts).Returns(new List<iActivePort>() { xt });
                // Updates are blocked here, so a declined prompt must leave the ports untouched;
                // any update attempt would not reach the change detection.
                allowMultipleUpdates(false, null);
                //Execution that will cause the issue
                tsut.IsBlvtProgrammingActive = true;
                //Assert that the msgbox was called
                A.CallTo(() => mockDS.ShowMessageBox(A<string>._, A<string>._, A<MessageBoxButton>._, A<MessageBoxImage>._)).MustHaveHappened(Repeated.Exactly.Times(1));

                //Assert should not have changed
                Assert.IsFalse(tsut.IsBlvtProgrammingActive, "Wrong value, must not change");
                Assert.IsTrue(TestOut1.Enable,"wrong data");
                Assert.IsFalse(TestBlvtPort.Enable, "wrong data");
                Assert.IsFalse(TestBlvtPort.Enable, "wrong data");
                #endregion


                //must be configured for BlvtActive "Usage"
                #region check answer yes
                //override return value (just the last one will apply)
                A.CallTo(() => mockDS.ShowMessageBox(A<string>._, A<string>._, A<MessageBoxButton>._, A<MessageBoxImage>._)).Returns(MessageBoxResult.Yes);
                //adapt test port to match
                A.CallTo(() => TestOut1.ActivePorts).Returns(new List<iActivePort>() { xt });
                //implement the change detection
                this.portO1 = null;
                // All captured values are cleared first so each IsNotNull/IsNull below proves the
                // update happened during this step and not an earlier one.
                this.portBlvt = null;
                this.portBlvtReadBack = null;
                this.blxtProgTime = null;
                allowMultipleUpdates(true, this.onMultipleUpdates);

                //execute the code that will cause the issue
                tsut.IsBlvtProgrammingActive = true;

                //Assert that the msgbox was called twice overall
                A.CallTo(() => mockDS.ShowMessageBox(A<string>._, A<string>._, A<MessageBoxButton>._, A<MessageBoxImage>._)).MustHaveHappened(Repeated.Exactly.Times(2));

                //Assert data
                Assert.IsTrue(tsut.IsBlvtProgrammingActive, "Wrong value");

                //--assert the updates
                Assert.IsNotNull(this.portO1, "not in Update");
                Assert.IsNotNull(this.portBlvtReadBack, "not in Update");
                Assert.IsNotNull(this.portBlvt, "not in Update");
                // Switching the mode on must not touch the programming time; only switching it off
                // resets it.
                Assert.IsNull(this.blxtProgTime, "wrong item");

                //Assert Data
                Assert.IsFalse(this.portO1.Enable,"wrong data");
                Assert.IsTrue(this.portBlvtReadBack.Enable, "wrong data");
                Assert.IsTrue(this.portBlvt.Enable, "wrong data");
                #endregion


                //disable until the next cicle, other wise to many data based on the update-list will trigger a MsgBox.
                allowMultipleUpdates(false, null);
                //Reaction to BLxT_ProgrammingTime change can be tested just once
                allowSingleUpdates(true, di =>{ });
                //Execution
                tsut.BLxT_ProgrammingTime = "456";
                //disable according to above remark
                allowSingleUpdates(false, null);


                //must be reseted after user has found different mode
                #region check find of different mode
                //override return value (just the last one will apply)
                A.CallTo(() => mockDS.ShowMessageBox(A<string>._, A<string>._, A<MessageBoxButton>._, A<MessageBoxImage>._)).Returns(MessageBoxResult.Cancel);
                //execute code that causes the issue
                A.CallTo(() => TestOut1.ActivePorts).Returns(new List<iActivePort>() { });
                // TestOut1 no longer holds the active port and TestBlvtPort now does, so the port
                // usage changes while the mode stays on.
                A.CallTo(() => TestBlvtPort.ActivePorts).Returns(new List<iActivePort>() { xt });
                // With Cancel as the answer, the attempt to turn the mode off must be rejected;
                // the mode, the ports and the programming time "456" must all remain as they were.
                tsut.IsBlvtProgrammingActive = false;
                //Assert
                A.CallTo(() => mockDS.ShowMessageBox(A<string>._, A<string>._, A<MessageBoxButton>._, A<MessageBoxImage>._)).MustHaveHappened(Repeated.Exactly.Times(3));

                //Assert
                Assert.AreEqual("456", tsut.BLxT_ProgrammingTime);
                // Cancel is handled like No: the value stays at true.
                Assert.IsTrue(tsut.IsBlvtProgrammingActive, "Wrong value, must not change");
                Assert.IsFalse(TestOut1.Enable, "wrong data");
                Assert.IsTrue(TestBlvtReadbackPort.Enable, "wrong data");
                Assert.IsTrue(TestBlvtPort.Enable, "wrong data");
                #endregion


                //must be configured for  normal "Usage"
                #region check answer yes
                //override return value (just the last one will apply)
                A.CallTo(() => mockDS.ShowMessageBox(A<string>._, A<string>._, A<MessageBoxButton>._, A<MessageBoxImage>._)).Returns(MessageBoxResult.Yes);
                //implement the change detection
                this.portO1 = null;
                // The captures are cleared again so the assertions below only see updates from the
                // switch-off.
                this.portBlvt = null;
                this.portBlvtReadBack = null;
                this.blxtProgTime = null;
                allowMultipleUpdates(true, this.onMultipleUpdates);
                // Single updates are allowed as well because turning the mode off also writes
                // BLxT_ProgrammingTime.
                allowSingleUpdates(true, updated => { });

                //execute the code that will cause the issue
                tsut.IsBlvtProgrammingActive = false;

                //Assert that the msgbox was called four times overall
                A.CallTo(() => mockDS.ShowMessageBox(A<string>._, A<string>._, A<MessageBoxButton>._, A<MessageBoxImage>._)).MustHaveHappened(Repeated.Exactly.Times(4));

                //--assert the blxt reset
                Assert.AreEqual("800", tsut.BLxT_ProgrammingTime);
                // After Yes the mode is off and BLxT_ProgrammingTime has been reset from "456" to
                // "800".
                Assert.IsFalse(tsut.IsBlvtProgrammingActive, "Wrong value");

                //--assert the updates
                Assert.IsNotNull(this.portO1, "not in Update");
                Assert.IsNotNull(this.portBlvtReadBack, "not in Update");
                Assert.IsNotNull(this.portBlvt, "not in Update");

                //Assert Data
                Assert.IsTrue(this.portO1.Enable, "wrong data");
                // Normal usage again: TestOut1 is enabled and both BLxT ports are disabled, the
                // reverse of the switch-on step.
                Assert.IsFalse(this.portBlvtReadBack.Enable, "wrong data");
                Assert.IsFalse(this.portBlvt.Enable, "wrong data");
                #endregion

            }
        }
    }
}
