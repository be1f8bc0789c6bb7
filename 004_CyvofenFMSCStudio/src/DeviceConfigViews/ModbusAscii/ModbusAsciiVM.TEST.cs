/*
 * NUnit tests, nested in the view model, that check how ModbusAsciiVM reacts to a profile switch
 * and to turning BLVT programming on and off for a faked passive device. Each test fakes the
 * device's config lookup and port list with FakeItEasy and builds the view model while the
 * construction-time updates are accepted and ignored. It then sets one property and checks the
 * dialog calls, the ports or config items handed to the project's update calls, and the resulting
 * property values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Cyvofen.Core.Interfaces;
using FakeItEasy;
using NUnit.Framework;
using Cyvofen.Core.MVVM;

namespace Cyvofen.FMSCStudio.DeviceConfigViews.ModbusAscii
{
    public partial class ModbusAsciiVM : INotifyPropertyChanged, IDataErrorInfo
    {
        #region TEST
        /***********************************************************************************************************************************************************/
        //TEST
        /***********************************************************************************************************************************************************/
        //TEST
        /***********************************************************************************************************************************************************/
        //TEST
        /***********************************************************************************************************************************************************/
        //TEST
        /***********************************************************************************************************************************************************/
        //TEST
        /***********************************************************************************************************************************************************/
        //TEST
        /***********************************************************************************************************************************************************/
        //TEST

        partial class Test_ModbusAsciiMV
        {
            #region Tests


            /// <summary>
            /// Checks that a switch to the FPSC profile, declined in the dialog, leaves everything
            /// untouched: the dialog must be shown, no item may be passed to a single Update, and
            /// UserProfile must fall back to Manual.
            /// </summary>
            [Test]
            public void Test_FpscCompatibilityPortsToRemove_NoConfirm()
            {
                #region arrange

                #region FakeItEasy set up

                // Any binding and index yields no stored config data, so the constructor starts
                // from the defaults and the port Enable flags set below.
                A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(A<String>.Ignored, A<int>.Ignored)).Returns(null);


                A.CallTo(() => Test_PassiveDevice.Ports).Returns(TestAllPorts);

                var dialogService = A.Fake<IDialogService>();

                var outputPort = A.Fake<iActivePort>();


                // The port arrays are indexed by the map enums cast to int, so each array position
                // must match its enum value.
                TestInputPorts[(int)eModbusInputMap.CatalogNumber].Enable = true;
                TestInputPorts[(int)eModbusInputMap.SerialNumber].Enable = true;
                TestInputPorts[(int)eModbusInputMap.InternalModuleTemperature].Enable = true;
                TestInputPorts[(int)eModbusInputMap.InletPressure].Enable = true;

                TestOutputPorts[(int)eModbusOutputMap.DoChannel_8].Enable = true;
                TestOutputPorts[(int)eModbusOutputMap.DoChannel_7].Enable = true;
                TestOutputPorts[(int)eModbusOutputMap.DoChannel_6].Enable = true;


                // The empty callback ignores whatever the constructor reports, and the switch is
                // turned off again right after construction so later updates are not swallowed.
                allowMultipleUpdates(true, (z) =>
                {
                }
                );


                ModbusAsciiVM testTarget = new ModbusAsciiVM(Test_PassiveDevice, dialogService, null);

                allowMultipleUpdates(false, null);
                #endregion FakeItEasy set up
                #endregion arrange

                #region act
                #endregion act

                #region assert

                // Four inputs and three outputs were enabled before construction, so InputCount 4
                // and OutputCount 3 show the constructor counts enabled ports.
                Assert.AreEqual(eModbusProfiles.Cyvofen_Id_Modbus_Profile_Manual, testTarget.UserProfile, "Wrong initial value");

                Assert.AreEqual(4, testTarget.InputCount, "wrong data");

                Assert.AreEqual(3, testTarget.OutputCount, "wrong data");

                // Set only after construction, so only the profile change sees DoChannel_6 linked
                // to an active port.
                A.CallTo(() => TestOutputPorts[(int)eModbusOutputMap.DoChannel_6].ActivePorts).Returns(new List<iActivePort>() { outputPort });

                // Answering No is the declining path under test; any message box gets this answer.
                A.CallTo(() => dialogService.ShowMessageBox(A<String>._, A<String>._, A<MessageBoxButton>._, A<MessageBoxImage>._)).Returns(MessageBoxResult.No);


                List<iDataItem> data = new List<iDataItem>();


                // Every item sent to a single Update is recorded, so an empty list proves nothing
                // was saved.
                A.CallTo(() => Test_PassiveDevice.Project.Update(A<iDataItem>.Ignored)).Invokes((iDataItem item) =>
                {
                    data.Add(item);
                }
                );

                testTarget.UserProfile = eModbusProfiles.Cyvofen_Id_Modbus_Profile_FPSC;

                A.CallTo(() => dialogService.ShowMessageBox(A<String>._, A<String>._, A<MessageBoxButton>._, A<MessageBoxImage>._)).MustHaveHappened();

                Assert.AreEqual(0, data.Count, "Object in update not expected");


                Assert.AreEqual(eModbusProfiles.Cyvofen_Id_Modbus_Profile_Manual, testTarget.UserProfile, "must not be active");

                #endregion assert
            }

            /// <summary>
            /// Checks that turning BLVT programming on and off swaps the enabled ports and writes
            /// the programming time, all without any dialog.
            /// </summary>
            [Test]
            public void Test_BlvtModeChangesNoUsage()
            {
                #region arrange

                #region FakeItEasy set up

                A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(A<String>.Ignored, A<int>.Ignored)).Returns(null);


                A.CallTo(() => Test_PassiveDevice.Ports).Returns(TestAllPorts);

                var dialogService = A.Fake<IDialogService>();

                allowMultipleUpdates(true, (z) =>
                {
                }
                );


                ModbusAsciiVM testTarget = new ModbusAsciiVM(Test_PassiveDevice, dialogService, null);

                allowMultipleUpdates(false, null);
                #endregion FakeItEasy set up
                #endregion arrange

                #region act
                #endregion act

                #region assert

                // Before any change, construction alone must raise no message box.
                A.CallTo(() => dialogService.ShowMessageBox(A<String>._, A<String>._, A<MessageBoxButton>._, A<MessageBoxImage>._)).MustNotHaveHappened();

                Assert.IsFalse(testTarget.IsBlvtProgrammingActive, "Wrong initial value");

                Assert.IsTrue(TestOut1.Enable, "wrong data");

                Assert.IsFalse(TestBlvtPort.Enable, "wrong data");

                Assert.IsFalse(TestBlvtReadbackPort.Enable, "wrong data");


                iPassivePort portO1 = null;
                iPassivePort portBlvt = null;
                iPassivePort portBlvtReadBack = null;
                IDeviceConfigData blxtProgTime = null;

                // Each batch handed to the update is scanned, and only the three ports of interest
                // are kept, so a null afterwards means that port was never in a batch.
                allowMultipleUpdates(true, (z) =>
                {
                    foreach (iDataItem item in z)
                    {
                        if (item == TestOut1)
                            portO1 = TestOut1;
                        else if (item == TestBlvtPort)
                            portBlvt = TestBlvtPort;
                        else if (item == TestBlvtReadbackPort)
                            portBlvtReadBack = TestBlvtReadbackPort;
                    }
                }
                ); 

                // Turning programming on is expected to disable TestOut1 and enable both BLVT
                // ports in one batched update.
                testTarget.IsBlvtProgrammingActive = true;

                // The single update carries the config item for the programming time; it is
                // captured so its stored DataValue can be compared with the text entered.
                allowSingleUpdates(true, (z) =>
                {
                    blxtProgTime = z as IDeviceConfigData;
                }
                );
                // test auto calculation

                testTarget.BLxT_ProgrammingTime = "400";

                // assert

                Assert.AreEqual(blxtProgTime.DataValue, 400u,  "value not saved");

                // The time assignment must not reset the programming flag.
                Assert.IsTrue(testTarget.IsBlvtProgrammingActive, "Wrong value");

                Assert.IsNotNull(portO1, "not in Update");
                Assert.IsNotNull(portBlvtReadBack, "not in Update");
                Assert.IsNotNull(portBlvt, "not in Update");

                Assert.IsFalse(portO1.Enable,"wrong data");
                Assert.IsTrue(portBlvtReadBack.Enable, "wrong data");
                Assert.IsTrue(portBlvt.Enable, "wrong data");

                // The whole switch-on sequence must also run without a message box.
                A.CallTo(() => dialogService.ShowMessageBox(A<String>._, A<String>._, A<MessageBoxButton>._, A<MessageBoxImage>._)).MustNotHaveHappened();

                // test auto calculation switched off

                blxtProgTime = null;
                // blxtProgTime was reset to null, so the DataValue check below only passes if
                // switching off sends a fresh single update; otherwise it throws a
                // NullReferenceException.
                testTarget.IsBlvtProgrammingActive = false;

                // After switching off, the test expects both the shown text and the saved value to
                // become 800, not the 400 entered earlier.
                Assert.AreEqual("800", testTarget.BLxT_ProgrammingTime);
                Assert.AreEqual(blxtProgTime.DataValue, 800u, "value not saved");

                #endregion assert


            }

            #endregion Tests
        }
        #endregion TEST
    }
}
