/*
 * Builds FakeItEasy fakes for the ModbusAscii view model tests. It creates a project whose Update
 * overloads throw, then a passive device attached to that project, then a base device returned by
 * the passive device's GetBase. Ports and messages are filled in last, once these fakes exist.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

using FakeItEasy;
using NUnit.Framework;


using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Devices;
using Cyvofen.Core;
using Cyvofen.Core.Interfaces;



using System.Windows.Controls;

using Cyvofen.FMSCStudio.DeviceConfigViews;

namespace Cyvofen.FMSCStudio.DeviceConfigViews.ModbusAscii
{
    public partial class ModbusAsciiVM: INotifyPropertyChanged, IDataErrorInfo
    {
        #region FakeItEasy Tests

        private partial class Test_ModbusAsciiMV
        {
            /// <summary>
            /// NUnit runs this before each test, so every test starts with fresh fakes.
            /// </summary>
            [SetUp]
            public void generateData()
            {
                Test_Project = A.Fake<iProject>();

                #region Project Update Throws;
                // Any Update call on the project throws, so a test fails if code under test writes
                // through these overloads.
                A.CallTo(() => Test_Project.Update(A<iDataItem>.Ignored))
                    .Throws(new InvalidOperationException("update dataItem must not be used"));
                A.CallTo(() => Test_Project.Update(A<iDataItem>.Ignored, A<bool>.Ignored))
                    .Throws(new InvalidOperationException("update dataItem, bool must not be used"));

                // The cast reaches the array overloads declared on iUpdateData.
                A.CallTo(() => ((iUpdateData)Test_Project).Update(A<iDataItem[]>.Ignored))
                    .Throws(new InvalidOperationException("update dataItem[] must not be used"));
                A.CallTo(() => ((iUpdateData)Test_Project).Update(A<iDataItem[]>.Ignored, A<bool>.Ignored))
                    .Throws(new InvalidOperationException("update dataItem[], bool must not be used"));
                #endregion Project Update Throws;

                #region create Test_PassiveDevice
                Test_PassiveDevice = A.Fake<iPassiveDevice>();
                Test_PassiveDevice.Project = Test_Project;
                #endregion create Test_PassiveDevice

                #region create Test_BaseDevice
                Test_BaseDevice = A.Fake<IBaseDevice>();
                // ReturnsLazily reads the field at call time, so reassigning Test_BaseDevice later
                // changes what GetBase returns.
                A.CallTo(() => Test_PassiveDevice.GetBase())
                    .ReturnsLazily(() => Test_BaseDevice);
                #endregion create Test_BaseDevice

                populatePassivePorts();
                populateMessages();
            }
        }
        #endregion FakeItEasy Tests
    }
}
