/*
 * NUnit tests that call AccessManagement.CheckAccessDevice with the ClearDevice action at
 * protection level 2. They cover the debug flag, the admin flag, whether a read-only password is
 * set, and the answer returned by the stub password dialog. Each scenario follows the same steps:
 * it builds a new password module and a new AccessManagement, points the access manager at
 * PasswordInputGuiStubTemplate as its dialog type, resets the stub's static flags, attaches a
 * handler that records EventAccessModeChanged, calls CheckAccessDevice once, and checks three
 * results. The asserts expect the dialog to be shown in every scenario and the event never to
 * fire, and they expect access to be refused only when the dialog is cancelled.
 */
using Cyvofen.Fmsc.Modules.Security;
using System.Windows.Controls;
using System.Windows;
using Cyvofen.Fmsc.Modules;
using NUnit.Framework;

namespace Cyvofen.Fmsc
{
    /// <summary>
    /// Access management.
    /// </summary>
    public partial class AccessManagement : IAccessManagement
    {
        /// <summary>
        /// Tests for clearing the device on protection level 2.
        /// </summary>
        private partial class AccessManagementTest
        {
            /// <summary>
            /// Clear device on Level_2, no admin, full and read-only password set.
            /// </summary>
            [Test]
            public void Test_AccessManagement_CheckAccessDevice_ClearDevice_Level_2_MinReadOnly()
            {
                // This one local is captured by every handler lambda in the method. Each scenario
                // sets it back to false before its call, so a true left over from an earlier
                // scenario cannot satisfy or break a later assert.
                bool isEventAccessModeChangedRaised = false;

                // Debug off, user cancels the dialog
                PasswortSchutzModul passwortModul = new PasswortSchutzModul();
                // Both kinds of password are set on the module, so the scenarios below can try the
                // cancel, full-access and read-only answers against the same configuration.
                passwortModul.SetPassword("MasterOne");
                passwortModul.SetReadOnlyPassword("SlaveOne");
                // Debug is off in the first three scenarios and on in the last three. The expected
                // results are the same in both halves, so this test fixes that the debug flag does
                // not change the ClearDevice decision at level 2 for a non-admin.
                passwortModul.EnableDebug = false;
                passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_2;
                // A non-admin caller. The second test repeats these cases with the flag set to
                // true.
                bool isAdmin = false;
                // A new instance per scenario drops the handler and the dialog type from the
                // previous scenario. Handlers attached to earlier instances can no longer touch
                // the shared flag, because those instances are not called again.
                AccessManagement accessManagement = new AccessManagement(new projectMainStub());
                // A Type is assigned here, not an instance. The asserts on the stub's static
                // IsShowDialogCalled depend on this being set before CheckAccessDevice runs,
                // because the dialog the access manager shows has to be the stub for that flag to
                // change.
                accessManagement._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                // The handler must be attached before the call to catch anything. It ignores the
                // accessMode argument and only records that the event fired at least once.
                accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (object sender, PasswordAccessMode accessMode) => { isEventAccessModeChangedRaised = true; });
                // IsShowDialogCalled and UserInput are static, so every scenario and both tests
                // share them. Setting both right before each call makes the assert read only what
                // this call did.
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // The stub is told to behave as if the user closed the dialog without confirming.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
                // The result is a plain bool. The module, with its level, passwords and debug
                // flag, and the admin flag are the only inputs that vary between scenarios.
                bool isAccessGranted = accessManagement.CheckAccessDevice(UserActions.ClearDevice, passwortModul, isAdmin);
                // With level 2 and a password set, the decision goes through the password dialog
                // and is not made silently.
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                // In this file, ClearDevice is never expected to report a change of access mode,
                // whatever the dialog answers.
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // A cancelled dialog refuses the action.
                Assert.IsFalse(isAccessGranted);

                // Debug off, user enters the full access password
                passwortModul = new PasswortSchutzModul();
                passwortModul.SetPassword("MasterOne");
                passwortModul.SetReadOnlyPassword("SlaveOne");
                passwortModul.EnableDebug = false;
                passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_2;
                isAdmin = false;
                accessManagement = new AccessManagement(new projectMainStub());
                accessManagement._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (object sender, PasswordAccessMode accessMode) => { isEventAccessModeChangedRaised = true; });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // The stub reports that the full-access password was entered.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                isAccessGranted = accessManagement.CheckAccessDevice(UserActions.ClearDevice, passwortModul, isAdmin);
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // The full password grants ClearDevice for a non-admin.
                Assert.IsTrue(isAccessGranted);

                // Debug off, user enters the read-only password
                passwortModul = new PasswortSchutzModul();
                passwortModul.SetPassword("MasterOne");
                passwortModul.SetReadOnlyPassword("SlaveOne");
                passwortModul.EnableDebug = false;
                passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_2;
                isAdmin = false;
                accessManagement = new AccessManagement(new projectMainStub());
                accessManagement._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (object sender, PasswordAccessMode accessMode) => { isEventAccessModeChangedRaised = true; });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // The stub reports that the read-only password was entered.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndReadOnly;
                isAccessGranted = accessManagement.CheckAccessDevice(UserActions.ClearDevice, passwortModul, isAdmin);
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // The read-only answer also grants ClearDevice at level 2. Any change to
                // CheckAccessDevice that treats the read-only password as too weak for clearing
                // the device would fail here and in the debug-on case below.
                Assert.IsTrue(isAccessGranted);

                // Debug on, user cancels the dialog
                passwortModul = new PasswortSchutzModul();
                passwortModul.SetPassword("MasterOne");
                passwortModul.SetReadOnlyPassword("SlaveOne");
                // From here the same three answers are repeated with debug enabled.
                passwortModul.EnableDebug = true;
                passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_2;
                isAdmin = false;
                accessManagement = new AccessManagement(new projectMainStub());
                accessManagement._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (object sender, PasswordAccessMode accessMode) => { isEventAccessModeChangedRaised = true; });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
                isAccessGranted = accessManagement.CheckAccessDevice(UserActions.ClearDevice, passwortModul, isAdmin);
                // Debug mode still shows the dialog, so it does not act as a bypass for this
                // action.
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // Cancel still refuses with debug on, the same as with debug off.
                Assert.IsFalse(isAccessGranted);

                // Debug on, user enters the full access password
                passwortModul = new PasswortSchutzModul();
                passwortModul.SetPassword("MasterOne");
                passwortModul.SetReadOnlyPassword("SlaveOne");
                passwortModul.EnableDebug = true;
                passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_2;
                isAdmin = false;
                accessManagement = new AccessManagement(new projectMainStub());
                accessManagement._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (object sender, PasswordAccessMode accessMode) => { isEventAccessModeChangedRaised = true; });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                isAccessGranted = accessManagement.CheckAccessDevice(UserActions.ClearDevice, passwortModul, isAdmin);
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // Full access with debug on grants, the same as with debug off.
                Assert.IsTrue(isAccessGranted);

                // Debug on, user enters the read-only password
                passwortModul = new PasswortSchutzModul();
                passwortModul.SetPassword("MasterOne");
                passwortModul.SetReadOnlyPassword("SlaveOne");
                passwortModul.EnableDebug = true;
                passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_2;
                isAdmin = false;
                accessManagement = new AccessManagement(new projectMainStub());
                accessManagement._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (object sender, PasswordAccessMode accessMode) => { isEventAccessModeChangedRaised = true; });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndReadOnly;
                isAccessGranted = accessManagement.CheckAccessDevice(UserActions.ClearDevice, passwortModul, isAdmin);
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // The read-only answer with debug on grants, matching the debug-off result above.
                Assert.IsTrue(isAccessGranted);
            }

            /// <summary>
            /// Clear device on Level_2 as admin, with and without read-only password.
            /// </summary>
            [Test]
            public void Test_AccessManagement_CheckAccessDevice_ClearDevice_Level_2_IsAdmin()
            {
                // The same captured-flag pattern as the first test. The value is reset again in
                // every scenario below.
                bool isEventAccessModeChangedRaised = false;

                // Debug off, only full password, user cancels the dialog
                PasswortSchutzModul passwortModul = new PasswortSchutzModul();
                // SetReadOnlyPassword is not called in this scenario. That is the "only full
                // password" case named in the comment above.
                passwortModul.SetPassword("MasterOne");
                passwortModul.EnableDebug = false;
                passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_2;
                // An admin caller. The asserts below expect the dialog and the cancel result
                // exactly as for a non-admin, so the admin flag does not skip the password prompt
                // for ClearDevice.
                bool isAdmin = true;
                AccessManagement accessManagement = new AccessManagement(new projectMainStub());
                accessManagement._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (object sender, PasswordAccessMode accessMode) => { isEventAccessModeChangedRaised = true; });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
                // This test only tries the cancel and full-access answers. The read-only answer is
                // not exercised for admins.
                bool isAccessGranted = accessManagement.CheckAccessDevice(UserActions.ClearDevice, passwortModul, isAdmin);
                // The dialog is still shown for an admin with only a full password set.
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // An admin who cancels is refused, so there is no implicit admin grant.
                Assert.IsFalse(isAccessGranted);

                // Debug off, only full password, user enters the full access password
                passwortModul = new PasswortSchutzModul();
                passwortModul.SetPassword("MasterOne");
                passwortModul.EnableDebug = false;
                passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_2;
                isAdmin = true;
                accessManagement = new AccessManagement(new projectMainStub());
                accessManagement._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (object sender, PasswordAccessMode accessMode) => { isEventAccessModeChangedRaised = true; });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                // The same call as above, differing only in the stub's answer.
                isAccessGranted = accessManagement.CheckAccessDevice(UserActions.ClearDevice, passwortModul, isAdmin);
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // Full access grants for an admin when no read-only password is set.
                Assert.IsTrue(isAccessGranted);

                // Debug off, full and read-only password, user cancels the dialog
                passwortModul = new PasswortSchutzModul();
                passwortModul.SetPassword("MasterOne");
                // Adding a read-only password is the only change from the two scenarios above.
                passwortModul.SetReadOnlyPassword("SlaveOne");
                passwortModul.EnableDebug = false;
                passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_2;
                isAdmin = true;
                accessManagement = new AccessManagement(new projectMainStub());
                accessManagement._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (object sender, PasswordAccessMode accessMode) => { isEventAccessModeChangedRaised = true; });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
                isAccessGranted = accessManagement.CheckAccessDevice(UserActions.ClearDevice, passwortModul, isAdmin);
                // Setting a read-only password does not remove the prompt for an admin.
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // Cancel still refuses with both passwords set.
                Assert.IsFalse(isAccessGranted);

                // Debug off, full and read-only password, user enters the full access password
                passwortModul = new PasswortSchutzModul();
                passwortModul.SetPassword("MasterOne");
                passwortModul.SetReadOnlyPassword("SlaveOne");
                passwortModul.EnableDebug = false;
                passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_2;
                isAdmin = true;
                accessManagement = new AccessManagement(new projectMainStub());
                accessManagement._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (object sender, PasswordAccessMode accessMode) => { isEventAccessModeChangedRaised = true; });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                isAccessGranted = accessManagement.CheckAccessDevice(UserActions.ClearDevice, passwortModul, isAdmin);
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // Full access grants with both passwords set, so the extra read-only password does
                // not block the full one.
                Assert.IsTrue(isAccessGranted);

                // Debug on, only full password, user cancels the dialog
                passwortModul = new PasswortSchutzModul();
                passwortModul.SetPassword("MasterOne");
                // The four admin scenarios are now repeated with debug enabled, first without a
                // read-only password.
                passwortModul.EnableDebug = true;
                passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_2;
                isAdmin = true;
                accessManagement = new AccessManagement(new projectMainStub());
                accessManagement._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (object sender, PasswordAccessMode accessMode) => { isEventAccessModeChangedRaised = true; });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
                isAccessGranted = accessManagement.CheckAccessDevice(UserActions.ClearDevice, passwortModul, isAdmin);
                // Debug plus admin still shows the dialog. Neither flag, nor the two together,
                // skips it.
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // Cancel refuses even with both debug and admin set.
                Assert.IsFalse(isAccessGranted);

                // Debug on, only full password, user enters the full access password
                passwortModul = new PasswortSchutzModul();
                passwortModul.SetPassword("MasterOne");
                passwortModul.EnableDebug = true;
                passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_2;
                isAdmin = true;
                accessManagement = new AccessManagement(new projectMainStub());
                accessManagement._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (object sender, PasswordAccessMode accessMode) => { isEventAccessModeChangedRaised = true; });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                isAccessGranted = accessManagement.CheckAccessDevice(UserActions.ClearDevice, passwortModul, isAdmin);
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // Full access grants with debug on and only a full password.
                Assert.IsTrue(isAccessGranted);

                // Debug on, full and read-only password, user cancels the dialog
                passwortModul = new PasswortSchutzModul();
                passwortModul.SetPassword("MasterOne");
                // The last pair uses both passwords with debug on and admin set, so every flag
                // that can be set here is set.
                passwortModul.SetReadOnlyPassword("SlaveOne");
                passwortModul.EnableDebug = true;
                passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_2;
                isAdmin = true;
                accessManagement = new AccessManagement(new projectMainStub());
                accessManagement._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (object sender, PasswordAccessMode accessMode) => { isEventAccessModeChangedRaised = true; });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
                isAccessGranted = accessManagement.CheckAccessDevice(UserActions.ClearDevice, passwortModul, isAdmin);
                // The dialog is expected even in this most permissive setup.
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // Cancel refuses here as well, so a cancelled dialog never grants ClearDevice in
                // any scenario of this file.
                Assert.IsFalse(isAccessGranted);

                // Debug on, full and read-only password, user enters the full access password
                passwortModul = new PasswortSchutzModul();
                passwortModul.SetPassword("MasterOne");
                passwortModul.SetReadOnlyPassword("SlaveOne");
                passwortModul.EnableDebug = true;
                passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_2;
                isAdmin = true;
                accessManagement = new AccessManagement(new projectMainStub());
                accessManagement._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (object sender, PasswordAccessMode accessMode) => { isEventAccessModeChangedRaised = true; });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                isAccessGranted = accessManagement.CheckAccessDevice(UserActions.ClearDevice, passwortModul, isAdmin);
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // Full access grants, which completes the admin cases. The event flag stayed false
                // in every scenario of both tests.
                Assert.IsTrue(isAccessGranted);
            }
        }
    }
}
