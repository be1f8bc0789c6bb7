/*
 * Unit tests for AccessManagement.CheckAccessDevice with UserActions.SaveProjectToDevice under
 * password protection levels 1 and 2. Each case builds a fresh PasswortSchutzModul and a fresh
 * AccessManagement, swaps in PasswordInputGuiStubTemplate as the password dialog type, and
 * subscribes a handler that records any EventAccessModeChanged. The cases then check three
 * outcomes: whether the stub dialog was shown, whether the event fired, and the returned grant.
 * PasswordInputGuiStubTemplate keeps IsShowDialogCalled and UserInput in static members shared by
 * every instance and test, so both are reset or set before each call to CheckAccessDevice. At
 * level 1 no case prompts. At level 2 a non-admin is always prompted and is denied only on cancel.
 */
using System.Windows.Forms;
using NUnit.Framework;
using Cyvofen.Fmsc.Modules.Security;
using System.Security.Cryptography;

namespace Cyvofen.Fmsc
{
    /// <summary>
    /// Verwaltung aller Zugriffe auf die Firmware
    /// 
    /// </summary>
    public partial class AccessManagement : IAccessManagement
    {
        #region Unit Tests

        private partial class AccessManagementTest
        {
            /// <summary>
            /// Level 1 with a non-admin user, over four cases: read-only password absent or
            /// present, crossed with EnableDebug off or on. All four expect no prompt, no event and
            /// access granted.
            /// </summary>
            [Test]
            public void Test_AccessManagement_CheckAccessDevice_SaveProjectToDevice_Level_1()
            {
                // A new module per case keeps settings from one case out of the next. Only the
                // master password is set here, so this case has no read-only password.
                PasswortSchutzModul secSetting = new PasswortSchutzModul();
                secSetting.SetPassword("MasterOne");
                // EnableDebug is false for the first two cases and true for the last two. The
                // expected results are the same either way, so at level 1 this flag does not
                // change the outcome for this action.
                secSetting.EnableDebug = false;
                // Every case in this method uses Level_1. The assertions below show it never leads
                // to a password prompt for SaveProjectToDevice.
                secSetting.ProtectionLevel = PasswortProtectionLevel.Level_1;
                // This is the non-admin path. The next test repeats the same cases with isAdmin
                // set to true.
                bool isAdmin = false;
                // A new AccessManagement per case means nothing left behind by an earlier
                // CheckAccessDevice call on another instance can affect this result.
                AccessManagement testObj = new AccessManagement(new projectMainStub());
                // AccessManagementTest is nested inside AccessManagement, so C# lets it set this
                // private field. Pointing it at the stub type lets the stub's static flags report
                // whether a password prompt was requested.
                testObj._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                bool isEventAccessModeChangedRaised = false;
                // The anonymous delegate captures the local flag. If CheckAccessDevice raises
                // EventAccessModeChanged with any mode, the flag becomes true.
                testObj.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };
                // IsShowDialogCalled is static and survives from earlier cases and tests. Without
                // this reset, a prompt from a previous call would make the next assertion fail.
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // The return value is the grant decision. The dialog flag and the event flag
                // capture the side effects of the same call.
                bool isAccessGranted = testObj.CheckAccessDevice(UserActions.SaveProjectToDevice, secSetting, isAdmin);
                // Level 1 must not request the password dialog for this action.
                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // Access is granted even though a master password is set and no password was
                // entered.
                Assert.IsTrue(isAccessGranted);

                // Second case: same as the first, but a read-only password is added below.
                secSetting = new PasswortSchutzModul();
                secSetting.SetPassword("MasterOne");
                // With both passwords configured, level 1 still neither prompts nor denies. The
                // presence of a read-only password makes no difference here.
                secSetting.SetReadOnlyPassword("SlaveOne");
                secSetting.EnableDebug = false;
                secSetting.ProtectionLevel = PasswortProtectionLevel.Level_1;
                isAdmin = false;
                testObj = new AccessManagement(new projectMainStub());
                testObj._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                // All delegates in this method capture this same local variable. The earlier
                // handler stays attached to the discarded instance, which is not called again, so
                // only the new instance can set the flag.
                isEventAccessModeChangedRaised = false;
                testObj.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                isAccessGranted = testObj.CheckAccessDevice(UserActions.SaveProjectToDevice, secSetting, isAdmin);
                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                Assert.IsTrue(isAccessGranted);

                // Third case: debug enabled, master password only.
                secSetting = new PasswortSchutzModul();
                secSetting.SetPassword("MasterOne");
                // EnableDebug is switched on here. The asserts below expect exactly the same
                // results as with debug off.
                secSetting.EnableDebug = true;
                secSetting.ProtectionLevel = PasswortProtectionLevel.Level_1;
                isAdmin = false;
                testObj = new AccessManagement(new projectMainStub());
                testObj._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                testObj.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                isAccessGranted = testObj.CheckAccessDevice(UserActions.SaveProjectToDevice, secSetting, isAdmin);
                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                Assert.IsTrue(isAccessGranted);

                // Fourth case: debug enabled and both passwords set. This completes the two-by-two
                // grid for the non-admin user.
                secSetting = new PasswortSchutzModul();
                secSetting.SetPassword("MasterOne");
                secSetting.SetReadOnlyPassword("SlaveOne");
                secSetting.EnableDebug = true;
                secSetting.ProtectionLevel = PasswortProtectionLevel.Level_1;
                isAdmin = false;
                testObj = new AccessManagement(new projectMainStub());
                testObj._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                testObj.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };
                // The reset is repeated before every call because all four cases share one static
                // flag.
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                isAccessGranted = testObj.CheckAccessDevice(UserActions.SaveProjectToDevice, secSetting, isAdmin);
                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // Granted in all four combinations, so at level 1 neither password setup nor debug
                // changes the result for a non-admin.
                Assert.IsTrue(isAccessGranted);
            }

            /// <summary>
            /// Same four level 1 combinations as the previous test, but with isAdmin true. Every
            /// expectation is identical: no prompt, no event, access granted.
            /// </summary>
            [Test]
            public void Test_AccessManagement_CheckAccessDevice_SaveProjectToDevice_Level_1_IsAdmin()
            {
                PasswortSchutzModul secSetting = new PasswortSchutzModul();
                secSetting.SetPassword("MasterOne");
                secSetting.EnableDebug = false;
                secSetting.ProtectionLevel = PasswortProtectionLevel.Level_1;
                // isAdmin is passed straight to CheckAccessDevice. At level 1 the results match
                // the non-admin test, so the admin flag has no visible effect here.
                bool isAdmin = true;
                AccessManagement testObj = new AccessManagement(new projectMainStub());
                testObj._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                bool isEventAccessModeChangedRaised = false;
                testObj.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // No prompt is expected for the admin at level 1, just as for the non-admin.
                bool isAccessGranted = testObj.CheckAccessDevice(UserActions.SaveProjectToDevice, secSetting, isAdmin);
                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                Assert.IsTrue(isAccessGranted);

                // Admin case with both passwords and debug off.
                secSetting = new PasswortSchutzModul();
                secSetting.SetPassword("MasterOne");
                secSetting.SetReadOnlyPassword("SlaveOne");
                secSetting.EnableDebug = false;
                secSetting.ProtectionLevel = PasswortProtectionLevel.Level_1;
                isAdmin = true;
                testObj = new AccessManagement(new projectMainStub());
                testObj._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                testObj.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                isAccessGranted = testObj.CheckAccessDevice(UserActions.SaveProjectToDevice, secSetting, isAdmin);
                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                Assert.IsTrue(isAccessGranted);

                // Admin case with debug on and only the master password.
                secSetting = new PasswortSchutzModul();
                secSetting.SetPassword("MasterOne");
                secSetting.EnableDebug = true;
                secSetting.ProtectionLevel = PasswortProtectionLevel.Level_1;
                isAdmin = true;
                testObj = new AccessManagement(new projectMainStub());
                testObj._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                testObj.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                isAccessGranted = testObj.CheckAccessDevice(UserActions.SaveProjectToDevice, secSetting, isAdmin);
                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                Assert.IsTrue(isAccessGranted);

                // Admin case with debug on and both passwords. This is the last of the four level
                // 1 admin combinations.
                secSetting = new PasswortSchutzModul();
                secSetting.SetPassword("MasterOne");
                secSetting.SetReadOnlyPassword("SlaveOne");
                secSetting.EnableDebug = true;
                secSetting.ProtectionLevel = PasswortProtectionLevel.Level_1;
                isAdmin = true;
                testObj = new AccessManagement(new projectMainStub());
                testObj._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                testObj.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                isAccessGranted = testObj.CheckAccessDevice(UserActions.SaveProjectToDevice, secSetting, isAdmin);
                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // Granted again, so level 1 grants SaveProjectToDevice for every combination
                // covered, admin or not.
                Assert.IsTrue(isAccessGranted);
            }

            /// <summary>
            /// Level 2, non-admin, with only the master password set. Four cases cross EnableDebug
            /// with the stub answering cancel or OK with full access.
            /// </summary>
            [Test]
            public void Test_AccessManagement_CheckAccessDevice_SaveProjectToDevice_Level_2_MinFull()
            {
                // if level is 2 and user is not admin

                PasswortSchutzModul secSetting = new PasswortSchutzModul();
                secSetting.SetPassword("MasterOne");
                secSetting.EnableDebug = false;
                // At level 2 the non-admin path is expected to go through the password dialog
                // every time.
                secSetting.ProtectionLevel = PasswortProtectionLevel.Level_2;
                bool isAdmin = false;

                // if user hits cancel
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
                // UserInput was already set to ReturnsCancel just before this line. Because it is
                // static, its timing only matters relative to the CheckAccessDevice call, not to
                // creating the object.
                AccessManagement testObj = new AccessManagement(new projectMainStub());
                testObj._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                bool isEventAccessModeChangedRaised = false;
                testObj.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                bool isAccessGranted = testObj.CheckAccessDevice(UserActions.SaveProjectToDevice, secSetting, isAdmin);
                // The prompt is requested even though the stub is set to cancel. So
                // CheckAccessDevice asks first and decides afterwards.
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // A cancelled prompt yields false, and no access mode change event is raised.
                Assert.IsFalse(isAccessGranted);

                // set to full access, but disabled debug
                secSetting = new PasswortSchutzModul();
                secSetting.SetPassword("MasterOne");
                secSetting.EnableDebug = false;
                secSetting.ProtectionLevel = PasswortProtectionLevel.Level_2;
                isAdmin = false;
                testObj = new AccessManagement(new projectMainStub());
                testObj._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                testObj.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // UserInput is set before the call. Otherwise the ReturnsCancel value from the
                // previous case would still be in the shared static.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                isAccessGranted = testObj.CheckAccessDevice(UserActions.SaveProjectToDevice, secSetting, isAdmin);
                // The dialog is shown again for this fresh instance. Nothing from the previous
                // denied case carries over.
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                // Even when the stub returns OK with full access, EventAccessModeChanged is
                // expected not to fire from this call.
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // OK with full access grants the action.
                Assert.IsTrue(isAccessGranted);

                // back to min access level
                secSetting = new PasswortSchutzModul();
                secSetting.SetPassword("MasterOne");
                // Debug is now enabled. The two cases that follow expect the same results as the
                // debug-off pair, so EnableDebug does not change the level 2 outcome here.
                secSetting.EnableDebug = true;
                secSetting.ProtectionLevel = PasswortProtectionLevel.Level_2;
                isAdmin = false;
                testObj = new AccessManagement(new projectMainStub());
                testObj._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                testObj.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // Switching back to ReturnsCancel is needed because the previous case left the
                // static at ReturnsOkAndFullAccess.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
                isAccessGranted = testObj.CheckAccessDevice(UserActions.SaveProjectToDevice, secSetting, isAdmin);
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // Still denied with debug enabled, so debug gives no way around the level 2
                // prompt.
                Assert.IsFalse(isAccessGranted);

                secSetting = new PasswortSchutzModul();
                secSetting.SetPassword("MasterOne");
                secSetting.EnableDebug = true;
                secSetting.ProtectionLevel = PasswortProtectionLevel.Level_2;
                isAdmin = false;
                testObj = new AccessManagement(new projectMainStub());
                testObj._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                testObj.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // OK with full access again, now with debug on.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                isAccessGranted = testObj.CheckAccessDevice(UserActions.SaveProjectToDevice, secSetting, isAdmin);
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // Granted, which completes the four-way grid: cancel denies and OK with full
                // access grants, regardless of debug.
                Assert.IsTrue(isAccessGranted);
            }

            /// <summary>
            /// Level 2, non-admin, with both master and read-only passwords configured. Six cases
            /// cross EnableDebug with three stub answers: cancel, OK with full access, and OK with
            /// read-only.
            /// </summary>
            [Test]
            public void Test_AccessManagement_CheckAccessDevice_SaveProjectToDevice_Level_2_MinReadOnly()
            {
                // if level is 2 and user is not admin
                
                PasswortSchutzModul secSetting = new PasswortSchutzModul();
                secSetting.SetPassword("MasterOne");
                // The read-only password is what separates this method from the previous one. It
                // makes a ReturnsOkAndReadOnly answer meaningful to check.
                secSetting.SetReadOnlyPassword("SlaveOne");
                secSetting.EnableDebug = false;
                secSetting.ProtectionLevel = PasswortProtectionLevel.Level_2;
                bool isAdmin = false;

                // debug disabled, user hitting cancel
                AccessManagement testObj = new AccessManagement(new projectMainStub());
                testObj._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                bool isEventAccessModeChangedRaised = false;
                testObj.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // The stub is explicitly set to cancel for the first case. Unlike the previous
                // method, it is set after the object is created, which has the same effect because
                // the value is static.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
                bool isAccessGranted = testObj.CheckAccessDevice(UserActions.SaveProjectToDevice, secSetting, isAdmin);
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // Cancel denies and raises no event, as in the master-only setup.
                Assert.IsFalse(isAccessGranted);

                // debug disabled, user hitting ok, and master password
                secSetting = new PasswortSchutzModul();
                secSetting.SetPassword("MasterOne");
                secSetting.SetReadOnlyPassword("SlaveOne");
                secSetting.EnableDebug = false;
                secSetting.ProtectionLevel = PasswortProtectionLevel.Level_2;
                isAdmin = false;
                testObj = new AccessManagement(new projectMainStub());
                testObj._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                testObj.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // OK with full access should grant, just as when no read-only password exists.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                isAccessGranted = testObj.CheckAccessDevice(UserActions.SaveProjectToDevice, secSetting, isAdmin);
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                Assert.IsTrue(isAccessGranted);

                // debug disabled, user hitting ok, and readonly password
                secSetting = new PasswortSchutzModul();
                secSetting.SetPassword("MasterOne");
                secSetting.SetReadOnlyPassword("SlaveOne");
                secSetting.EnableDebug = false;
                secSetting.ProtectionLevel = PasswortProtectionLevel.Level_2;
                isAdmin = false;
                testObj = new AccessManagement(new projectMainStub());
                testObj._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                testObj.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // The stub now answers OK with read-only access.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndReadOnly;
                isAccessGranted = testObj.CheckAccessDevice(UserActions.SaveProjectToDevice, secSetting, isAdmin);
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // A read-only answer still grants SaveProjectToDevice in these cases, and no
                // access mode change event is raised.
                Assert.IsTrue(isAccessGranted);


                // debug enabled, user hitting cancel
                secSetting = new PasswortSchutzModul();
                secSetting.SetPassword("MasterOne");
                secSetting.SetReadOnlyPassword("SlaveOne");
                // From here on debug is enabled. The three answers are repeated to show debug does
                // not alter any of them.
                secSetting.EnableDebug = true;
                secSetting.ProtectionLevel = PasswortProtectionLevel.Level_2;
                isAdmin = false;
                testObj = new AccessManagement(new projectMainStub());
                testObj._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                testObj.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
                // Cancel with debug enabled. The static input is set again because the previous
                // case left it at ReturnsOkAndReadOnly.
                isAccessGranted = testObj.CheckAccessDevice(UserActions.SaveProjectToDevice, secSetting, isAdmin);
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // Denied, so debug does not skip the prompt or bypass a cancel.
                Assert.IsFalse(isAccessGranted);

                // debug enabled, user hitting ok, and master password
                secSetting = new PasswortSchutzModul();
                secSetting.SetPassword("MasterOne");
                secSetting.SetReadOnlyPassword("SlaveOne");
                secSetting.EnableDebug = true;
                secSetting.ProtectionLevel = PasswortProtectionLevel.Level_2;
                isAdmin = false;
                testObj = new AccessManagement(new projectMainStub());
                testObj._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                testObj.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                // OK with full access and debug enabled.
                isAccessGranted = testObj.CheckAccessDevice(UserActions.SaveProjectToDevice, secSetting, isAdmin);
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // Granted with no event, matching the debug-off result.
                Assert.IsTrue(isAccessGranted);

                // debug enabled, user hitting ok, and readonly password
                secSetting = new PasswortSchutzModul();
                secSetting.SetPassword("MasterOne");
                secSetting.SetReadOnlyPassword("SlaveOne");
                secSetting.EnableDebug = true;
                secSetting.ProtectionLevel = PasswortProtectionLevel.Level_2;
                isAdmin = false;
                testObj = new AccessManagement(new projectMainStub());
                testObj._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                testObj.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // Last combination: debug enabled, OK with read-only.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndReadOnly;
                isAccessGranted = testObj.CheckAccessDevice(UserActions.SaveProjectToDevice, secSetting, isAdmin);
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // Granted. Across all six cases only cancel denies, every case shows the prompt,
                // and none raises EventAccessModeChanged.
                Assert.IsTrue(isAccessGranted);
            }
        }

        #endregion

    }
}
