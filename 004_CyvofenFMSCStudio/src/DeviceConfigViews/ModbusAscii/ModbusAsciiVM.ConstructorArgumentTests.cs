/*
 * NUnit tests, nested inside the ModbusAsciiVM partial, that check how the view model's
 * constructor validates its device, dialog service and project arguments, and whether the help
 * command's availability follows the optional help delegate. Each test uses FakeItEasy to
 * configure the shared fakes Test_PassiveDevice and Test_Project, and TestAllPorts, before
 * constructing the view model. The update helpers decide whether Update calls on the fake project
 * run a callback or throw. That way a write the test does not expect surfaces as an exception. The
 * expected texts are the German-localized ArgumentNullException messages, so those asserts hold
 * only under a German UI culture.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using FakeItEasy;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;
using Cyvofen.Core.MVVM;
using Cyvofen.FMSCStudio.DeviceConfigViews;

namespace Cyvofen.FMSCStudio.DeviceConfigViews.ModbusAscii
{
    public partial class ModbusAsciiVM : INotifyPropertyChanged, IDataErrorInfo
    {
        #region "NUnit-Test"

        partial class Test_ModbusAsciiMV
        {
            /// <summary>
            /// Replaces the global message store with a fresh instance and loads a
            /// semicolon-separated CSV held in memory: a header row (id, text, description)
            /// followed by two message rows.
            /// </summary>
            void populateMessages()
            {
                Messages.Global = new Messages();
                String testFile = "Message_Id;Message;Beschreibung\n" +
                "Cyvofen_Id_Gui_Warning_UsedActivePortWillBeDeleted_Header;test_header;Dummy\n" +
                "Cyvofen_Id_Gui_Warning_UsedActivePortWillBeDeleted_Text;test_message;Dummy";
                using (var testFilestream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(testFile)))
                {
                    // Any exception from loading is turned into an assertion failure, so a
                    // malformed CSV fails the test with a clear reason instead of an unhandled
                    // error.
                    try
                    {
                        Messages.Global.AddCSV(testFilestream);
                    }
                    catch (Exception)
                    {
                        NUnit.Framework.Assert.Fail("Es darf keine Exception geben");
                    }
                }
            }

            /// <summary>
            /// When allowed, every Update(iDataItem) call on the fake project runs the given
            /// callback; otherwise each such call throws, so any single-item update made by the
            /// code under test breaks the test.
            /// </summary>
            void allowSingleUpdates(bool allowed, Action<iDataItem> data = null)
            {
                if (allowed)
                {
                    // Allowing updates without a callback is a mistake in the test itself;
                    // Assert.Fail throws, so the fake is left unconfigured.
                    if (data == null) NUnit.Framework.Assert.Fail("error in testcase");
                    A.CallTo(() => Test_Project.Update(A<iDataItem>.Ignored)).Invokes(data);
                }
                else
                    A.CallTo(() => Test_Project.Update(A<iDataItem>.Ignored)).Throws(new InvalidOperationException("update dataItem must not be used"));
            }

            /// <summary>
            /// Same scheme for the array overload of Update; the single-item and array overloads
            /// are configured independently.
            /// </summary>
            void allowMultipleUpdates(bool allowed, Action<iDataItem[]> data = null)
            {
                if (allowed)
                {
                    if (data == null) NUnit.Framework.Assert.Fail("error in testcase");
                    A.CallTo(() => Test_Project.Update(A<iDataItem[]>.Ignored)).Invokes(data);
                }
                else
                    A.CallTo(() => Test_Project.Update(A<iDataItem[]>.Ignored)).Throws(new InvalidOperationException("update dataItem[] must not be used"));
            }

            [NUnit.Framework.Test]
            public void Test_ConstructorMissingDevice()
            {
                // Only the device is null here, so the expected ArgumentNullException must name
                // passiveDevice.
                IDialogService dialogService = A.Fake<IDialogService>();
                try
                {
                    new ModbusAsciiVM(null, dialogService, null);
                    // Assert.Fail throws an AssertionException, which the catch below also
                    // receives; the type check then fails, so a constructor that does not throw
                    // still fails the test.
                    NUnit.Framework.Assert.Fail("Exception expected because PassiveDevice == null");
                }
                catch (Exception exception)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(ArgumentNullException), exception, "Wrong exception type");
                    NUnit.Framework.Assert.AreEqual("Der Wert darf nicht NULL sein.\r\nParametername: passiveDevice", exception.Message, "Wrong exception message");
                }
            }

            [NUnit.Framework.Test]
            public void Test_ConstructorMissingDialogService()
            {
                try
                {
                    // The device is valid and the dialog service is null, so the parameter named
                    // in the message must be dialogService.
                    new ModbusAsciiVM(Test_PassiveDevice, null, null);
                    NUnit.Framework.Assert.Fail("Exception expected because dialogService == null");
                }
                catch (Exception exception)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(ArgumentNullException), exception, "Wrong exception type");
                    NUnit.Framework.Assert.AreEqual("Der Wert darf nicht NULL sein.\r\nParametername: dialogService", exception.Message, "Wrong exception message");
                }
            }

            [NUnit.Framework.Test]
            public void Test_ConstructorNoHelp()
            {
                IDialogService dialogService = A.Fake<IDialogService>();
                // Array updates from the constructor are accepted and ignored, and ByBinding
                // returns null, so construction can finish without real configuration data.
                allowMultipleUpdates(true, (allInUpdate) => { return; });
                A.CallTo(()=> Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(A<string>.Ignored , A<int>.Ignored)).Returns(null);
                A.CallTo(() => Test_PassiveDevice.Ports).Returns(TestAllPorts);

                ModbusAsciiVM modbusAsciiVM = new ModbusAsciiVM(Test_PassiveDevice ,dialogService, null);
                // With a null help delegate the help command must report that it cannot execute.
                NUnit.Framework.Assert.IsFalse(modbusAsciiVM.OpenHelp.CanExecute(null), "Help should not be available");
            }

            [NUnit.Framework.Test]
            public void Test_ConstructorNoProject()
            {
                IDialogService dialogService = A.Fake<IDialogService>();
                // First phase: a device with no project must be rejected with an
                // ArgumentNullException naming Project.
                Test_PassiveDevice.Project = null;

                A.CallTo(() => Test_PassiveDevice.Ports).Returns(TestAllPorts);
                try
                {
                    new ModbusAsciiVM(Test_PassiveDevice, dialogService, null);
                    NUnit.Framework.Assert.Fail("Exception expected");
                }
                catch (Exception exception)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(ArgumentNullException), exception, "Wrong exception type");
                    NUnit.Framework.Assert.AreEqual("Der Wert darf nicht NULL sein.\r\nParametername: Project", exception.Message, "Wrong exception message");
                }

                // Second phase: the project is now a plain IProjectCore fake, and the constructor
                // is expected to reject it with an InvalidOperationException because it does not
                // satisfy the iProject access it needs.
                Test_PassiveDevice.Project = A.Fake<Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore>();

                A.CallTo(() => Test_PassiveDevice.Ports).Returns(TestAllPorts);
                try
                {
                    new ModbusAsciiVM(Test_PassiveDevice, dialogService, null);
                    NUnit.Framework.Assert.Fail("Exception expected");
                }
                catch (Exception exception)
                {
                    NUnit.Framework.Assert.IsInstanceOf(typeof(InvalidOperationException), exception, "Wrong exception type");
                    NUnit.Framework.Assert.AreEqual("Project access is not iProject", exception.Message, "Wrong exception message");
                }
            }

            [NUnit.Framework.Test]
            public void Test_ConstructorHelpAvailable()
            {
                IDialogService dialogService = A.Fake<IDialogService>();
                A.CallTo(() => Test_PassiveDevice.Ports).Returns(TestAllPorts);
                A.CallTo(() => Test_PassiveDevice.Project.GetCore.DeviceConfigData.ByBinding(A<string>.Ignored, A<int>.Ignored)).Returns(null);

                // The lambda captures this flag, so the test can see whether and when the
                // constructor or the command invokes the help delegate.
                bool helpDelegateCalled = false;
                allowMultipleUpdates(true, (data) => { });
                ModbusAsciiVM modbusAsciiVM = new ModbusAsciiVM(Test_PassiveDevice, dialogService, () =>
                {
                    helpDelegateCalled = true;
                });

                // The order matters: the test first checks that help is available, then that
                // constructing did not open it, and only then that Execute opens it.
                NUnit.Framework.Assert.IsTrue(modbusAsciiVM.OpenHelp.CanExecute(null), "Help should be available");
                NUnit.Framework.Assert.IsFalse(helpDelegateCalled, "Help must not be opened in constructor");
                modbusAsciiVM.OpenHelp.Execute(null);
                NUnit.Framework.Assert.IsTrue(helpDelegateCalled, "Help must be opened");
            }
        }
        #endregion

    }
}
