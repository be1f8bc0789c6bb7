/*
 * Unit tests of AccessManagement.CheckAccessDevice for the ClearDevice and ReadErrorLog actions.
 * Each case builds a fresh PasswortSchutzModul with a chosen protection level, passwords and debug
 * flag, creates an AccessManagement whose password dialog type is the stub
 * PasswordInputGuiStubTemplate, and subscribes a lambda to EventAccessModeChanged. The case then
 * resets the stub's static flags, scripts the stub's answer, calls CheckAccessDevice and asserts
 * three things: whether the dialog was shown, that the event did not fire, and the returned bool.
 * The stub's fields are static, so they are shared across cases and tests and must be set before
 * each call.
 */
#region Usings

using Cyvofen.Fmsc.Modules.Security;
using NUnit.Framework;

#endregion

namespace Cyvofen.Fmsc
{
	public partial class AccessManagement : IAccessManagement
	{
        /// <summary>
        /// Automated test features.
        /// </summary>
        private partial class AccessManagementTest
        {
        /// <summary>
        /// Covers ClearDevice at Level_3 for a non-admin caller in six cases. Three module setups
        /// (full password only; full and read-only passwords; both passwords with EnableDebug on)
        /// are each run with a cancelled dialog and a dialog that grants full access. In every case
        /// the dialog must appear, and the result must follow the dialog's answer.
        /// </summary>
        [Test()]
        public void Test_AccessManagement_CheckAccessDevice_ClearDevice_Level_3_MinFull()
        {
            // First case: only the full password is set and debug is off, so the prompt cannot be
            // skipped through the debug path.
            var mPSM = new PasswortSchutzModul();
            mPSM.SetPassword("MasterOne");
            mPSM.EnableDebug = false;
            mPSM.ProtectionLevel = PasswortProtectionLevel.Level_3;
            bool isAdmin = false;
            // The object initializer sets _TypeForPasswordInputDialog to the stub type, which lets
            // the stub's IsShowDialogCalled flag show whether CheckAccessDevice opened a dialog.
            var am = new AccessManagement(new projectMainStub()){
                _TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate)};
            bool isEventAccessModeChangedRaised = false;
            // The lambda captures the local flag. Each case builds a new AccessManagement and
            // subscribes again, so a handler from an earlier case cannot set the flag for a later
            // one.
            am.EventAccessModeChanged += new AccessManagement.DelegateAccessModeChanged((sender, accessMode) => { isEventAccessModeChangedRaised = true; });

            // IsShowDialogCalled is static and keeps its value between cases and tests. Without
            // this reset, a dialog shown earlier would make the next IsTrue assertion pass even if
            // this call showed none.
            PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
            // ReturnsCancel makes the stub dialog act as if the user dismissed it, so access
            // should be refused.
            PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
            // ClearDevice is checked against the module just configured, and isAdmin is passed as
            // false.
            var result = am.CheckAccessDevice(UserActions.ClearDevice,mPSM,isAdmin);

            // Level_3 with ClearDevice must always ask for a password. A cancelled dialog gives
            // false, and the access mode is not reported as changed.
            Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
            Assert.IsFalse(isEventAccessModeChangedRaised);
            Assert.IsFalse(result);

            // A new module and manager are built for each case, so no state from the cancelled
            // attempt can carry over.
            mPSM = new PasswortSchutzModul();
            mPSM.SetPassword("MasterOne");
            mPSM.EnableDebug = false;
            mPSM.ProtectionLevel = PasswortProtectionLevel.Level_3;
            isAdmin = false;
            am = new AccessManagement(new projectMainStub()){
                _TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate)};
            isEventAccessModeChangedRaised = false;
            am.EventAccessModeChanged += new AccessManagement.DelegateAccessModeChanged((sender, accessMode) => { isEventAccessModeChangedRaised = true; });

            PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
            // ReturnsOkAndFullAccess scripts a confirmed dialog with full access, so
            // CheckAccessDevice is expected to return true.
            PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
            result = am.CheckAccessDevice(UserActions.ClearDevice,mPSM,isAdmin);

            Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
            // The result turns true, yet EventAccessModeChanged is still expected not to fire for
            // this action.
            Assert.IsFalse(isEventAccessModeChangedRaised);
            Assert.IsTrue(result);

            // Third setup adds a read-only password next to the full one. The assertions match the
            // single-password cases, so a second password does not remove the prompt for
            // ClearDevice.
            mPSM = new PasswortSchutzModul();
            mPSM.SetPassword("MasterOne");
            mPSM.SetReadOnlyPassword("SlaveOne");
            mPSM.EnableDebug = false;
            mPSM.ProtectionLevel = PasswortProtectionLevel.Level_3;
            isAdmin = false;
            am = new AccessManagement(new projectMainStub()){
                _TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate)};
            isEventAccessModeChangedRaised = false;
            am.EventAccessModeChanged += new AccessManagement.DelegateAccessModeChanged((sender, accessMode) => { isEventAccessModeChangedRaised = true; });

            PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
            PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
            result = am.CheckAccessDevice(UserActions.ClearDevice,mPSM,isAdmin);

            Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
            Assert.IsFalse(isEventAccessModeChangedRaised);
            Assert.IsFalse(result);

            // Same setup with both passwords, now answered with full access. The dialog is
            // expected to appear and the call to return true.
            mPSM = new PasswortSchutzModul();
            mPSM.SetPassword("MasterOne");
            mPSM.SetReadOnlyPassword("SlaveOne");
            mPSM.EnableDebug = false;
            mPSM.ProtectionLevel = PasswortProtectionLevel.Level_3;
            isAdmin = false;
            am = new AccessManagement(new projectMainStub()){
                _TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate)};
            isEventAccessModeChangedRaised = false;
            am.EventAccessModeChanged += new AccessManagement.DelegateAccessModeChanged((sender, accessMode) => { isEventAccessModeChangedRaised = true; });

            PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
            PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
            result = am.CheckAccessDevice(UserActions.ClearDevice,mPSM,isAdmin);

            Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
            Assert.IsFalse(isEventAccessModeChangedRaised);
            Assert.IsTrue(result);
            

            // EnableDebug is switched on here. The expectations stay the same: the dialog is still
            // shown and a cancel still gives false.
            mPSM = new PasswortSchutzModul();
            mPSM.SetPassword("MasterOne");
            mPSM.SetReadOnlyPassword("SlaveOne");
            mPSM.EnableDebug = true;
            mPSM.ProtectionLevel = PasswortProtectionLevel.Level_3;
            isAdmin = false;
            am = new AccessManagement(new projectMainStub()){
                _TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate)};
            isEventAccessModeChangedRaised = false;
            am.EventAccessModeChanged += new AccessManagement.DelegateAccessModeChanged((sender, accessMode) => { isEventAccessModeChangedRaised = true; });

            PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
            PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
            result = am.CheckAccessDevice(UserActions.ClearDevice,mPSM,isAdmin);

            Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
            Assert.IsFalse(isEventAccessModeChangedRaised);
            Assert.IsFalse(result);

            // Debug on with full access granted through the dialog gives true, which completes the
            // six-case grid for the non-admin caller.
            mPSM = new PasswortSchutzModul();
            mPSM.SetPassword("MasterOne");
            mPSM.SetReadOnlyPassword("SlaveOne");
            mPSM.EnableDebug = true;
            mPSM.ProtectionLevel = PasswortProtectionLevel.Level_3;
            isAdmin = false;
            am = new AccessManagement(new projectMainStub()){
                _TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate)};
            isEventAccessModeChangedRaised = false;
            am.EventAccessModeChanged += new AccessManagement.DelegateAccessModeChanged((sender, accessMode) => { isEventAccessModeChangedRaised = true; });

            PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
            PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
            result = am.CheckAccessDevice(UserActions.ClearDevice,mPSM,isAdmin);

            Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
            Assert.IsFalse(isEventAccessModeChangedRaised);
            Assert.IsTrue(result);
        }

        /// <summary>
        /// Repeats the same six ClearDevice cases at Level_3 with isAdmin true. Every expectation
        /// matches the non-admin test, so being an admin neither skips the dialog nor grants access
        /// without it.
        /// </summary>
        [Test()]
        public void Test_AccessManagement_CheckAccessDevice_ClearDevice_Level_3_IsAdmin()
        {
            var mPSM = new PasswortSchutzModul();
            mPSM.SetPassword("MasterOne");
            mPSM.EnableDebug = false;
            mPSM.ProtectionLevel = PasswortProtectionLevel.Level_3;
            // Only the admin flag differs from the first case of the previous test.
            bool isAdmin = true;
            var am = new AccessManagement(new projectMainStub()){
                _TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate)};
            bool isEventAccessModeChangedRaised = false;
            am.EventAccessModeChanged += new AccessManagement.DelegateAccessModeChanged((sender, accessMode) => { isEventAccessModeChangedRaised = true; });

            PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
            PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
            // Even as admin, a cancelled dialog must give false and no access-mode event.
            var result = am.CheckAccessDevice(UserActions.ClearDevice,mPSM,isAdmin);

            Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
            Assert.IsFalse(isEventAccessModeChangedRaised);
            Assert.IsFalse(result);

            mPSM = new PasswortSchutzModul();
            mPSM.SetPassword("MasterOne");
            mPSM.EnableDebug = false;
            mPSM.ProtectionLevel = PasswortProtectionLevel.Level_3;
            isAdmin = true;
            am = new AccessManagement(new projectMainStub()){
                _TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate)};
            isEventAccessModeChangedRaised = false;
            am.EventAccessModeChanged += new AccessManagement.DelegateAccessModeChanged((sender, accessMode) => { isEventAccessModeChangedRaised = true; });

            PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
            PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
            // Admin plus a confirmed full-access dialog is expected to return true, as for a
            // non-admin.
            result = am.CheckAccessDevice(UserActions.ClearDevice,mPSM,isAdmin);

            Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
            Assert.IsFalse(isEventAccessModeChangedRaised);
            Assert.IsTrue(result);

            // Both passwords are set for an admin caller, with the dialog cancelled. The outcome
            // is the same as without the read-only password.
            mPSM = new PasswortSchutzModul();
            mPSM.SetPassword("MasterOne");
            mPSM.SetReadOnlyPassword("SlaveOne");
            mPSM.EnableDebug = false;
            mPSM.ProtectionLevel = PasswortProtectionLevel.Level_3;
            isAdmin = true;
            am = new AccessManagement(new projectMainStub()){
                _TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate)};
            isEventAccessModeChangedRaised = false;
            am.EventAccessModeChanged += new AccessManagement.DelegateAccessModeChanged((sender, accessMode) => { isEventAccessModeChangedRaised = true; });

            PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
            PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
            result = am.CheckAccessDevice(UserActions.ClearDevice,mPSM,isAdmin);

            Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
            Assert.IsFalse(isEventAccessModeChangedRaised);
            Assert.IsFalse(result);

            mPSM = new PasswortSchutzModul();
            mPSM.SetPassword("MasterOne");
            mPSM.SetReadOnlyPassword("SlaveOne");
            mPSM.EnableDebug = false;
            mPSM.ProtectionLevel = PasswortProtectionLevel.Level_3;
            isAdmin = true;
            am = new AccessManagement(new projectMainStub()){
                _TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate)};
            isEventAccessModeChangedRaised = false;
            am.EventAccessModeChanged += new AccessManagement.DelegateAccessModeChanged((sender, accessMode) => { isEventAccessModeChangedRaised = true; });

            PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
            PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
            result = am.CheckAccessDevice(UserActions.ClearDevice,mPSM,isAdmin);

            Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
            Assert.IsFalse(isEventAccessModeChangedRaised);
            Assert.IsTrue(result);
            

            // Debug on together with admin still leads to a shown dialog. The cancel answer makes
            // the call return false.
            mPSM = new PasswortSchutzModul();
            mPSM.SetPassword("MasterOne");
            mPSM.SetReadOnlyPassword("SlaveOne");
            mPSM.EnableDebug = true;
            mPSM.ProtectionLevel = PasswortProtectionLevel.Level_3;
            isAdmin = true;
            am = new AccessManagement(new projectMainStub()){
                _TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate)};
            isEventAccessModeChangedRaised = false;
            am.EventAccessModeChanged += new AccessManagement.DelegateAccessModeChanged((sender, accessMode) => { isEventAccessModeChangedRaised = true; });

            PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
            PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
            result = am.CheckAccessDevice(UserActions.ClearDevice,mPSM,isAdmin);

            Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
            Assert.IsFalse(isEventAccessModeChangedRaised);
            Assert.IsFalse(result);

            // Last admin case: debug on, both passwords, full access granted, so the call returns
            // true.
            mPSM = new PasswortSchutzModul();
            mPSM.SetPassword("MasterOne");
            mPSM.SetReadOnlyPassword("SlaveOne");
            mPSM.EnableDebug = true;
            mPSM.ProtectionLevel = PasswortProtectionLevel.Level_3;
            isAdmin = true;
            am = new AccessManagement(new projectMainStub()){
                _TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate)};
            isEventAccessModeChangedRaised = false;
            am.EventAccessModeChanged += new AccessManagement.DelegateAccessModeChanged((sender, accessMode) => { isEventAccessModeChangedRaised = true; });

            PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
            PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
            result = am.CheckAccessDevice(UserActions.ClearDevice,mPSM,isAdmin);

            Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
            Assert.IsFalse(isEventAccessModeChangedRaised);
            Assert.IsTrue(result);
        }

        /// <summary>
        /// ReadErrorLog at Level_0 with no password set at all. The action is expected to be
        /// allowed without asking the user.
        /// </summary>
        [Test()]
        public void Test_AccessManagement_CheckAccessDevice_ReadErrorLog_Level_0()
        {
            var mPSM = new PasswortSchutzModul();
            mPSM.EnableDebug = false;
            mPSM.ProtectionLevel = PasswortProtectionLevel.Level_0;
            bool isAdmin = false;
            var am = new AccessManagement(new projectMainStub()){
                _TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate)};
            bool isEventAccessModeChangedRaised = false;
            am.EventAccessModeChanged += new AccessManagement.DelegateAccessModeChanged((sender, accessMode) => { isEventAccessModeChangedRaised = true; });
            
            // UserInput is left unchanged from whatever an earlier case set. These assertions
            // require that no dialog is opened, so the scripted answer plays no part.
            PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
            var result = am.CheckAccessDevice(UserActions.ReadErrorLog,mPSM,isAdmin);

            // At Level_0, ReadErrorLog must return true without showing the dialog and without
            // raising EventAccessModeChanged.
            Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
            Assert.IsFalse(isEventAccessModeChangedRaised);
            Assert.IsTrue(result);
        }

        /// <summary>
        /// Admin variant of the Level_0 ReadErrorLog case. The outcome is identical, so isAdmin
        /// does not change a result that is already granted.
        /// </summary>
        [Test()]
        public void Test_AccessManagement_CheckAccessDevice_ReadErrorLog_Level_0_IsAdmin()
        {
            var mPSM = new PasswortSchutzModul();
            mPSM.EnableDebug = false;
            mPSM.ProtectionLevel = PasswortProtectionLevel.Level_0;
            bool isAdmin = true;
            var am = new AccessManagement(new projectMainStub()){
                _TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate)};
            bool isEventAccessModeChangedRaised = false;
            am.EventAccessModeChanged += new AccessManagement.DelegateAccessModeChanged((sender, accessMode) => { isEventAccessModeChangedRaised = true; });

            PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
            // Only IsShowDialogCalled is reset before this call, because the dialog answer is
            // never read when no dialog should open.
            var result = am.CheckAccessDevice(UserActions.ReadErrorLog,mPSM,isAdmin);

            Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
            Assert.IsFalse(isEventAccessModeChangedRaised);
            Assert.IsTrue(result);
        }

        /// <summary>
        /// ReadErrorLog at Level_1 for a non-admin caller in four cases. The cases combine having
        /// or not having a read-only password with debug off or on. In all of them the call must
        /// return true with no dialog and no access-mode event.
        /// </summary>
        [Test()]
        public void Test_AccessManagement_CheckAccessDevice_ReadErrorLog_Level_1()
        {
            // A full password is set here, unlike the Level_0 tests, yet the expected result is
            // still access without a prompt.
            var mPSM = new PasswortSchutzModul();
            mPSM.SetPassword("MasterOne");
            mPSM.EnableDebug = false;
            mPSM.ProtectionLevel = PasswortProtectionLevel.Level_1;
            bool isAdmin = false;
            var am = new AccessManagement(new projectMainStub()){
                _TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate)};
            bool isEventAccessModeChangedRaised = false;
            am.EventAccessModeChanged += new AccessManagement.DelegateAccessModeChanged((sender, accessMode) => { isEventAccessModeChangedRaised = true; });

            PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
            var result = am.CheckAccessDevice(UserActions.ReadErrorLog,mPSM,isAdmin);

            Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
            Assert.IsFalse(isEventAccessModeChangedRaised);
            Assert.IsTrue(result);

            // Adding a read-only password does not bring back the prompt for ReadErrorLog at
            // Level_1.
            mPSM = new PasswortSchutzModul();
            mPSM.SetPassword("MasterOne");
            mPSM.SetReadOnlyPassword("SlaveOne");
            mPSM.EnableDebug = false;
            mPSM.ProtectionLevel = PasswortProtectionLevel.Level_1;
            isAdmin = false;
            am = new AccessManagement(new projectMainStub()){
                _TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate)};
            isEventAccessModeChangedRaised = false;
            am.EventAccessModeChanged += new AccessManagement.DelegateAccessModeChanged((sender, accessMode) => { isEventAccessModeChangedRaised = true; });

            PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
            result = am.CheckAccessDevice(UserActions.ReadErrorLog, mPSM, isAdmin);

            Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
            Assert.IsFalse(isEventAccessModeChangedRaised);
            Assert.IsTrue(result);


            // Debug on with only the full password. The expectations are unchanged from the
            // debug-off case.
            mPSM = new PasswortSchutzModul();
            mPSM.SetPassword("MasterOne");
            mPSM.EnableDebug = true;
            mPSM.ProtectionLevel = PasswortProtectionLevel.Level_1;
            isAdmin = false;
            am = new AccessManagement(new projectMainStub()){
                _TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate)};
            isEventAccessModeChangedRaised = false;
            am.EventAccessModeChanged += new AccessManagement.DelegateAccessModeChanged((sender, accessMode) => { isEventAccessModeChangedRaised = true; });

            PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
            result = am.CheckAccessDevice(UserActions.ReadErrorLog, mPSM, isAdmin);

            Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
            Assert.IsFalse(isEventAccessModeChangedRaised);
            Assert.IsTrue(result);

            // Final case with both passwords and debug on. As in the three cases before it, access
            // is granted directly.
            mPSM = new PasswortSchutzModul();
            mPSM.SetPassword("MasterOne");
            mPSM.SetReadOnlyPassword("SlaveOne");
            mPSM.EnableDebug = true;
            mPSM.ProtectionLevel = PasswortProtectionLevel.Level_1;
            isAdmin = false;
            am = new AccessManagement(new projectMainStub()){
                _TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate)};
            isEventAccessModeChangedRaised = false;
            am.EventAccessModeChanged += new AccessManagement.DelegateAccessModeChanged((sender, accessMode) => { isEventAccessModeChangedRaised = true; });

            PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
            result = am.CheckAccessDevice(UserActions.ReadErrorLog, mPSM, isAdmin);

            // All three assertions match every Level_1 case above. Any change that makes
            // ReadErrorLog prompt at Level_1 will fail here.
            Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
            Assert.IsFalse(isEventAccessModeChangedRaised);
            Assert.IsTrue(result);
        }
		}
    }
}
