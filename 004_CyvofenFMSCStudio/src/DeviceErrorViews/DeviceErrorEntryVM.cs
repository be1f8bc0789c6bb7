/*
 * Wraps one device error entry as a read-only view model. The constructor rejects null arguments
 * with FE_ErrorException, copies the device number and three error codes out of the IErrorEntry,
 * and fetches a description text from iMessages once. Nothing is re-read afterwards, so each
 * property returns the value as it was when the object was built. A nested NUnit fixture drives
 * the constructor with a stub entry and a MessagesStub. It checks the error IDs raised for null
 * arguments, that each property echoes its source, and which message key is requested.
 */
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;
using System;
using System.Linq;
using System.Reflection;
using NUnit.Framework;

namespace Cyvofen.FMSCStudio.DeviceErrorViews
{
    public class DeviceErrorEntryVM : IDeviceErrorEntryVM
    {
        private byte _DeviceNr;
        private UInt16 _ErrorCodeDisplay;
        private UInt16 _InternalError1;
        private UInt16 _InternalError2;
        private String _ErrorDescription;
        /// <summary>
        /// The field initializer runs before the constructor body, so this config already exists
        /// when the null checks below throw. Each instance builds its own config from the embedded
        /// resource. The tests expect 223 as the ClassID on every Error raised here.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml"), "FMSCStudio", 223);

        /// <summary>
        /// Neither argument is stored; only values read from them are kept, so later changes to the
        /// entry or the message source are not reflected.
        /// </summary>
        public DeviceErrorEntryVM(IErrorEntry errorEntry, iMessages messages)
        {
            // The entry is checked first, so when both arguments are null the caller gets the
            // entry's error.
            if (null == errorEntry)
                throw new FE_ErrorException(new Error(_EC, 1, 1));
            // The tests read the second Error argument as ErrorID and the third as MethodID. So
            // this throws ErrorID 2 with MethodID 1, while the entry check gives ErrorID 1 with
            // MethodID 1.
            if (null == messages)
                throw new FE_ErrorException(new Error(_EC, 2, 1));

            // The byte and UInt16 values are copied here. A source changed later, as the tests do
            // with their stub, needs a new view model to show the new value.
            _DeviceNr = errorEntry.DeviceNumber;
            _ErrorCodeDisplay = errorEntry.ErrorCodeDisplay;
            _InternalError1 = errorEntry.ErrorCodeCpu1;
            _InternalError2 = errorEntry.ErrorCodeCpu2;
            // The lookup key is the fixed prefix plus the decimal text of the display code, e.g.
            // display code 12 gives "Cyvofen_Id_Messages_DeviceError_12". The description tests
            // depend on this exact spelling, and so does every message resource keyed to it.
            string msgID = "Cyvofen_Id_Messages_DeviceError_" + errorEntry.ErrorCodeDisplay;
            // Get is called exactly once per construction, and the description test fails on any
            // extra or missing call. Its result is stored unchanged and never refreshed.
            _ErrorDescription = messages.Get(msgID);
        }

        public byte DeviceNr
        {
            get { return _DeviceNr; }
        }

        public UInt16 ErrorCodeDisplay
        {
            get { return _ErrorCodeDisplay; }
        }

        public string ErrorDescription
        {
            get { return _ErrorDescription; }
        }

        /// <summary>
        /// InternalError1 and InternalError2 are filled from ErrorCodeCpu1 and ErrorCodeCpu2 of the
        /// entry.
        /// </summary>
        public UInt16 InternalError1
        {
            get{ return _InternalError1; }
        }

        public UInt16 InternalError2
        {
            get { return _InternalError2; }
        }


        #region Unit Test
        /// <summary>
        /// The fixture is nested in the class under test, so it is compiled into the same assembly
        /// and needs NUnit referenced there.
        /// </summary>
        [TestFixture]
        private class TestDeviceErrorEntryVM
        {
            /// <summary>
            /// Overrides only the four members the view model reads. Each is backed by a field the
            /// tests set through the matching Set method before constructing.
            /// </summary>
            private class ErrorEntryStub : ErrorEntryTemplateEmpty
            {
                private byte _DeviceNumber;
                private UInt16 _InternalError1;
                private UInt16 _InternalError2;
                private UInt16 _ErrorCodeDisplay;

                public void SetDeviceNumber(byte newValue)
                {
                    _DeviceNumber = newValue;
                }

                public override byte DeviceNumber
                {
                    get { return _DeviceNumber; }
                }

                public void SetErrorCodeDisplay(UInt16 newValue)
                {
                    _ErrorCodeDisplay = newValue;
                }

                public override UInt16 ErrorCodeDisplay
                {
                    get { return _ErrorCodeDisplay; }
                }

                public void SetInternalError1(UInt16 newValue)
                {
                    _InternalError1 = newValue;
                }

                override public UInt16 ErrorCodeCpu1
                {
                    get { return _InternalError1; }
                }

                public void SetInternalError2(UInt16 newValue)
                {
                    _InternalError2 = newValue;
                }

                override public UInt16 ErrorCodeCpu2
                {
                    get { return _InternalError2; }
                }
            }

            [Test]
            public void Test_DeviceErrorEntryVM_Constructor_Parameter1()
            {
                iMessages messagesStub = new MessagesStub("");
                // gefangen records that the catch block ran. Without it, a constructor that did
                // not throw would pass silently, so the final assert turns that case into a
                // failure.
                bool gefangen = false;
                try
                {
                    DeviceErrorEntryVM fut = new DeviceErrorEntryVM(null, messagesStub);
                }
                catch (Exception err)
                {
                    // IsInstanceOf runs before the casts below, so an exception of another type
                    // fails here instead of with an InvalidCastException.
                    Assert.IsInstanceOf(typeof(FE_ErrorException), err, "Falscher Typ der Exception");
                    Assert.AreEqual(223, ((FE_ErrorException)err).error.ClassID, "Falsche Class-ID gesetzt");
                    Assert.AreEqual(1, ((FE_ErrorException)err).error.MethodID, "Falsche Method-ID gesetzt");
                    Assert.AreEqual(1, ((FE_ErrorException)err).error.ErrorID, "Falsche Error-ID gesetzt");
                    gefangen = true;
                }
                Assert.IsTrue(gefangen, "FE_ErrorException erwartet: Null-Pointer auf Parameter-1");
            }

            [Test]
            public void Test_DeviceErrorEntryVM_Constructor_Parameter2()
            {
                // A non-null entry lets the first check pass, so the messages check is the one
                // that throws.
                IErrorEntry errorEntryStub = new ErrorEntryStub();
                bool gefangen = false;
                try
                {
                    DeviceErrorEntryVM fut = new DeviceErrorEntryVM(errorEntryStub, null);
                }
                catch (Exception err)
                {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), err, "Falscher Typ der Exception");
                    Assert.AreEqual(223, ((FE_ErrorException)err).error.ClassID, "Falsche Class-ID gesetzt");
                    Assert.AreEqual(1, ((FE_ErrorException)err).error.MethodID, "Falsche Method-ID gesetzt");
                    Assert.AreEqual(2, ((FE_ErrorException)err).error.ErrorID, "Falsche Error-ID gesetzt");
                    gefangen = true;
                }
                Assert.IsTrue(gefangen, "FE_ErrorException erwartet: Null-Pointer auf Parameter-2");
            }

            [Test]
            public void Test_DeviceErrorEntryVM_DeviceNr()
            {
                ErrorEntryStub errorEntryStub = new ErrorEntryStub();
                errorEntryStub.SetDeviceNumber(5);
                iMessages messagesStub = new MessagesStub("");
                // Each value is checked against the stub's own getter rather than a literal, so
                // the test follows whatever the stub returns.
                DeviceErrorEntryVM fut = new DeviceErrorEntryVM(errorEntryStub, messagesStub);
                Assert.AreEqual(errorEntryStub.DeviceNumber, fut.DeviceNr, "Property DeviceNr liefert falschen Wert");

                // A new view model is built after the stub changes, because the first one holds
                // its own copy of 5 and would still report 5 instead of 7.
                errorEntryStub.SetDeviceNumber(7);
                messagesStub = new MessagesStub("");
                fut = new DeviceErrorEntryVM(errorEntryStub, messagesStub);
                Assert.AreEqual(errorEntryStub.DeviceNumber, fut.DeviceNr, "Property DeviceNr liefert falschen Wert");
            }

            [Test]
            public void Test_DeviceErrorEntryVM_InternalError1()
            {
                ErrorEntryStub errorEntryStub = new ErrorEntryStub();
                // 12 and 24 differ, so a property that returned a constant or the wrong CPU code
                // would fail at least one assert.
                errorEntryStub.SetInternalError1(12);
                iMessages messagesStub = new MessagesStub("");
                DeviceErrorEntryVM fut = new DeviceErrorEntryVM(errorEntryStub, messagesStub);
                Assert.AreEqual(errorEntryStub.ErrorCodeCpu1, fut.InternalError1, "Property InternalError1 liefert falschen Wert");

                errorEntryStub.SetInternalError1(24);
                messagesStub = new MessagesStub("");
                fut = new DeviceErrorEntryVM(errorEntryStub, messagesStub);
                Assert.AreEqual(errorEntryStub.ErrorCodeCpu1, fut.InternalError1, "Property InternalError1 liefert falschen Wert");
            }

            [Test]
            public void Test_DeviceErrorEntryVM_InternalError2()
            {
                ErrorEntryStub errorEntryStub = new ErrorEntryStub();
                // Mirrors the InternalError1 test for the second CPU code, so the two fields
                // cannot be swapped without a failure.
                errorEntryStub.SetInternalError2(12);
                iMessages messagesStub = new MessagesStub("");
                DeviceErrorEntryVM fut = new DeviceErrorEntryVM(errorEntryStub, messagesStub);
                Assert.AreEqual(errorEntryStub.ErrorCodeCpu2, fut.InternalError2, "Property InternalError2 liefert falschen Wert");

                errorEntryStub.SetInternalError2(24);
                messagesStub = new MessagesStub("");
                fut = new DeviceErrorEntryVM(errorEntryStub, messagesStub);
                Assert.AreEqual(errorEntryStub.ErrorCodeCpu2, fut.InternalError2, "Property InternalError2 liefert falschen Wert");
            }

            [Test]
            public void Test_DeviceErrorEntryVM_ErrorCodeDisplay()
            {
                ErrorEntryStub errorEntryStub = new ErrorEntryStub();
                errorEntryStub.SetErrorCodeDisplay(5);
                // The same MessagesStub serves both constructions. Only ErrorCodeDisplay is
                // asserted here, so the IDs it collects are not checked.
                MessagesStub messagesStub = new MessagesStub("");
                DeviceErrorEntryVM fut = new DeviceErrorEntryVM(errorEntryStub, messagesStub);
                Assert.AreEqual(errorEntryStub.ErrorCodeDisplay,fut.ErrorCodeDisplay, "Falscher ErrorCodeDisplay");

                errorEntryStub.SetErrorCodeDisplay(12);
                fut = new DeviceErrorEntryVM(errorEntryStub, messagesStub);
                Assert.AreEqual(errorEntryStub.ErrorCodeDisplay,fut.ErrorCodeDisplay, "Falscher ErrorCodeDisplay");
            }

            [Test]
            public void Test_DeviceErrorEntryVM_ErrorDescription()
            {
                ErrorEntryStub errorEntryStub = new ErrorEntryStub();
                // Display code 12 makes the constructor request the key given in msgId below.
                errorEntryStub.SetErrorCodeDisplay(12);
                string t = "Das ist ein Beispieltext";
                MessagesStub messagesStub = new MessagesStub(t);
                string msgId = "Cyvofen_Id_Messages_DeviceError_12";

                DeviceErrorEntryVM fut = new DeviceErrorEntryVM(errorEntryStub, messagesStub);
                // Count 1 confirms Get ran exactly once. Contains confirms the requested ID is
                // msgId. The last assert confirms the stub's text reaches ErrorDescription
                // unchanged.
                Assert.AreEqual(1, messagesStub.AbgefragteIds.Count, "Zu wenig oder zu oft GET aufgerufen");
                Assert.Contains(msgId, messagesStub.AbgefragteIds, "Falsche MessageID abgefragt");
                Assert.AreEqual(t, fut.ErrorDescription, "Falscher Text ausgegeben");
            }
        }
        #endregion
    }
}
