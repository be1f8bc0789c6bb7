/*
 * Checks AccessManagement.CheckAccessDevice for the SaveProjectToDevice action under password
 * protection levels 2 and 3, with the debug flag off and on, and with the stub dialog answering
 * either Cancel or OK with full access. Each case builds a fresh PasswortSchutzModul and a fresh
 * AccessManagement over a projectMainStub. It swaps the password dialog type for
 * PasswordInputGuiStubTemplate, subscribes a flag-setting handler to EventAccessModeChanged,
 * resets the stub's static fields and then calls. Every case expects the dialog to be shown and
 * the event to stay silent, while the returned flag follows the stub answer: false on Cancel, true
 * on OK. The stub's fields are static and shared by all cases, so each case sets them again before
 * its call.
 */
using Cyvofen.Fmsc.Modules.Security;
using System.Windows;

namespace Cyvofen.Fmsc
{
    public partial class AccessManagement : IAccessManagement
    {
        #region tests
        //warning: methods must be public, otherwise not using protected variables
		partial class AccessManagementTest
		{
            /// <summary>
            /// Runs eight level 2 cases, four with EnableDebug false and four with it true. Every
            /// case passes isPsSetForMaster as true. The cases differ only in whether a read-only
            /// password is set and whether the stub answers Cancel or OK.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_AccessManagement_CheckAccessDevice_SaveProjectToDevice_Level_2_IsAdmin()
			{
                //*****************************
                //*****************************
                //levle 2 - strict mode
                //*****************************
                //*****************************
                PasswortSchutzModul pwSec = new PasswortSchutzModul();
                // The module is fully configured before it is handed to CheckAccessDevice. The
                // same password is used in every case, so only the level, the debug flag and the
                // read-only password vary between cases.
                pwSec.SetPassword("MasterOne");
                pwSec.EnableDebug = false;
                // Level_2 is set after the password and debug flag in every case; the ordering is
                // kept the same throughout so each case differs from its neighbour only in the
                // values under test.
                pwSec.ProtectionLevel = PasswortProtectionLevel.Level_2;
                // Passed unchanged as the third argument of CheckAccessDevice; this test keeps it
                // true in all eight cases, whereas the level 3 test keeps it false.
                bool isPsSetForMaster = true;

                #region non master / Password Secure / Level_2 / Cancel 
                // A new AccessManagement for each case means nothing held by an instance from an
                // earlier case can carry into this one.
                AccessManagement am = new AccessManagement(new projectMainStub());
                // The dialog type must be replaced before CheckAccessDevice is called; otherwise
                // the call would use whatever dialog type the instance holds by default rather
                // than the stub whose static fields the asserts read.
                am._TypeForPasswordInputDialog = typeof(Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate);

                // Local captured by the anonymous handler below, so the handler can report back to
                // the test whether the event fired during the call.
                bool isEventAccessModeChangedRaised = false;
                // Subscribed before the call so that any raise of EventAccessModeChanged inside
                // CheckAccessDevice sets the captured flag.
                am.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    // The access mode argument is ignored; the case only checks whether the event
                    // fired at all.
                    isEventAccessModeChangedRaised = true;
                };
                
                //Event: event rasied: false
                //Interface: Dialog is showed: true
                Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // ReturnsCancel makes the stub dialog report a cancelled prompt, so this case
                // expects access to be refused.
                Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;

                // The result is stored in the test's shared local and overwritten by every later
                // case, which is why each case asserts on it immediately.
                bool isAccessAllowedByMenu = am.CheckAccessDevice(UserActions.SaveProjectToDevice, pwSec, isPsSetForMaster);

                // Proves the prompt path was taken; IsShowDialogCalled was reset to false just
                // before the call, so true here can only come from this call.
                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                // Even though the dialog was shown, no access mode change is expected from a save
                // check.
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                // Cancel at level 2 with isPsSetForMaster true must deny the save.
                NUnit.Framework.Assert.IsFalse(isAccessAllowedByMenu);
                #endregion non master / Password Secure / Level_2 / Cancel

                #region non master / Password Secure / Level_2 / OK
                // Rebuilds the module with the same settings as the cancel case, so the only
                // change between the two cases is the stub answer.
                pwSec = new PasswortSchutzModul();
                pwSec.SetPassword("MasterOne");
                pwSec.EnableDebug = false;
                pwSec.ProtectionLevel = PasswortProtectionLevel.Level_2;
                // Set again even though it still holds true, keeping every case self-contained if
                // cases are reordered or removed.
                isPsSetForMaster = true;
                am = new AccessManagement(new projectMainStub());
                // Each new instance needs the stub type again; the assignment on the previous
                // instance does not carry over.
                am._TypeForPasswordInputDialog = typeof(Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate);

                // Both anonymous handlers capture this same local, so it is cleared before the new
                // subscription to avoid reading the previous case's value.
                isEventAccessModeChangedRaised = false;
                am.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };

                // Static reset; without it, the true left by the previous case would satisfy the
                // IsShowDialogCalled assert even if this call never showed the dialog.
                Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // ReturnsOkAndFullAccess makes the stub confirm the prompt with full access, so
                // this case expects the save to be allowed.
                Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                isAccessAllowedByMenu = am.CheckAccessDevice(UserActions.SaveProjectToDevice, pwSec, isPsSetForMaster);

                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                // OK with full access grants the save while the event still stays silent, as
                // asserted just above.
                NUnit.Framework.Assert.IsTrue(isAccessAllowedByMenu);
                #endregion non master / Password Secure / Level_2 / OK

                #region master / Password Secure / Level_2 / Cancel
                // The next two cases add a read-only password on top of the main one; all other
                // settings match the first two cases.
                pwSec = new PasswortSchutzModul();
                pwSec.SetPassword("MasterOne");
                // Setting the read-only password is the only difference from the matching case
                // without it, and the expected results do not change.
                pwSec.SetReadOnlyPassword("SlaveOne");
                pwSec.EnableDebug = false;
                pwSec.ProtectionLevel = PasswortProtectionLevel.Level_2;
                isPsSetForMaster = true;
                am = new AccessManagement(new projectMainStub());
                am._TypeForPasswordInputDialog = typeof(Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate);

                isEventAccessModeChangedRaised = false;
                am.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };

                //Event: event rasied: false
                //Interface: Dialog is showed: true
                Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
                // Same call as before, now with both passwords set on the module.
                isAccessAllowedByMenu = am.CheckAccessDevice(UserActions.SaveProjectToDevice, pwSec, isPsSetForMaster);

                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                // Cancel still denies the save when a read-only password is present.
                NUnit.Framework.Assert.IsFalse(isAccessAllowedByMenu);
                #endregion master / Password Secure / Level_2 / Cancel

                #region master / Password Secure / Level_2 / OK
                
                // Fresh module for the OK answer with both passwords set.
                pwSec = new PasswortSchutzModul();
                pwSec.SetPassword("MasterOne");
                pwSec.SetReadOnlyPassword("SlaveOne");
                pwSec.EnableDebug = false;
                pwSec.ProtectionLevel = PasswortProtectionLevel.Level_2;
                isPsSetForMaster = true;
                am = new AccessManagement(new projectMainStub());
                am._TypeForPasswordInputDialog = typeof(Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate);

                isEventAccessModeChangedRaised = false;
                am.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };

                Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // Static answer set again to OK; the Cancel answer from the previous case would
                // otherwise remain in place.
                Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                isAccessAllowedByMenu = am.CheckAccessDevice(UserActions.SaveProjectToDevice, pwSec, isPsSetForMaster);

                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                // OK with full access allows the save regardless of the read-only password.
                NUnit.Framework.Assert.IsTrue(isAccessAllowedByMenu);
                #endregion master / Password Secure / Level_2 / OK

                //*****************************
                //*****************************
                //Debug - Mode
                //*****************************
                //*****************************

                #region non master / Password Secure / Level_2 / Debug Mode / Cancel
                
                pwSec = new PasswortSchutzModul();
                // The debug half repeats the four cases above with EnableDebug true; every
                // expected result matches its debug-off counterpart.
                pwSec.SetPassword("MasterOne");
                // Turning debug on is the only change from the first non-read-only Cancel case,
                // and the dialog is still expected to appear.
                pwSec.EnableDebug = true;
                pwSec.ProtectionLevel = PasswortProtectionLevel.Level_2;
                isPsSetForMaster = true;
                am = new AccessManagement(new projectMainStub());
                am._TypeForPasswordInputDialog = typeof(Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate);

                isEventAccessModeChangedRaised = false;
                am.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };

                //Event: event rasied: false
                //Interface: Dialog is showed: true
                Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
                // Called with debug enabled; the asserts below show the prompt is not skipped in
                // that mode.
                isAccessAllowedByMenu = am.CheckAccessDevice(UserActions.SaveProjectToDevice, pwSec, isPsSetForMaster);

                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                // Debug mode does not grant access by itself: a Cancel still denies the save.
                NUnit.Framework.Assert.IsFalse(isAccessAllowedByMenu);
                #endregion non master / Password Secure / Level_2 / Debug Mode / Cancel

                #region non master / Password Secure / Level_2 / Debug Mode / OK
                
                // Debug mode, main password only, stub answers OK.
                pwSec = new PasswortSchutzModul();
                pwSec.SetPassword("MasterOne");
                pwSec.EnableDebug = true;
                pwSec.ProtectionLevel = PasswortProtectionLevel.Level_2;
                isPsSetForMaster = true;
                am = new AccessManagement(new projectMainStub());
                am._TypeForPasswordInputDialog = typeof(Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate);

                isEventAccessModeChangedRaised = false;
                am.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };

                Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                // Same call as the debug Cancel case, differing only in the stub answer.
                isAccessAllowedByMenu = am.CheckAccessDevice(UserActions.SaveProjectToDevice, pwSec, isPsSetForMaster);

                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                // Debug mode with OK allows the save, matching the non-debug result.
                NUnit.Framework.Assert.IsTrue(isAccessAllowedByMenu);
                #endregion non master / Password Secure / Level_2 / Debug Mode / OK

                #region master / Password Secure / Level_2 / Debug Mode / Cancel
                
                // Debug mode with both passwords set, stub answers Cancel.
                pwSec = new PasswortSchutzModul();
                pwSec.SetPassword("MasterOne");
                // The read-only password is added here, as in the debug-off cases with both
                // passwords.
                pwSec.SetReadOnlyPassword("SlaveOne");
                pwSec.EnableDebug = true;
                pwSec.ProtectionLevel = PasswortProtectionLevel.Level_2;
                isPsSetForMaster = true;
                am = new AccessManagement(new projectMainStub());
                am._TypeForPasswordInputDialog = typeof(Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate);

                isEventAccessModeChangedRaised = false;
                am.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };

                //Event: event rasied: false
                //Interface: Dialog is showed: true
                Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
                // All three varied inputs are now at their alternative values: debug on, read-only
                // password set, Cancel answer.
                isAccessAllowedByMenu = am.CheckAccessDevice(UserActions.SaveProjectToDevice, pwSec, isPsSetForMaster);

                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                // Cancel denies the save even with debug on and both passwords set.
                NUnit.Framework.Assert.IsFalse(isAccessAllowedByMenu);
                #endregion master / Password Secure / Level_2 / Debug Mode / Cancel

                #region master / Password Secure / Level_2 / Debug Mode / OK
                
                // Last level 2 case: debug on, both passwords set, stub answers OK.
                pwSec = new PasswortSchutzModul();
                pwSec.SetPassword("MasterOne");
                pwSec.SetReadOnlyPassword("SlaveOne");
                pwSec.EnableDebug = true;
                pwSec.ProtectionLevel = PasswortProtectionLevel.Level_2;
                isPsSetForMaster = true;
                am = new AccessManagement(new projectMainStub());
                am._TypeForPasswordInputDialog = typeof(Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate);

                isEventAccessModeChangedRaised = false;
                am.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };

                Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // OK with full access; the expected result is allowed, as in every other OK case.
                Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                isAccessAllowedByMenu = am.CheckAccessDevice(UserActions.SaveProjectToDevice, pwSec, isPsSetForMaster);

                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                // Completes the level 2 cases: the result tracks only the stub answer.
                NUnit.Framework.Assert.IsTrue(isAccessAllowedByMenu);
                #endregion master / Password Secure / Level_2 / Debug Mode / OK
            }

            /// <summary>
            /// Runs six level 3 cases. Every case passes isPsSetForMaster as false. Among the four
            /// debug-off cases, only the last two set a read-only password; both debug-on cases set
            /// one.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_AccessManagement_CheckAccessDevice_SaveProjectToDevice_Level_3_MinFull()
            {
                ////*****************************
                ////*****************************
                ////levle 3 - full mode
                ////*****************************
                ////*****************************
                PasswortSchutzModul pwSec = new PasswortSchutzModul();
                // Same main password as in the level 2 test, so only the level and
                // isPsSetForMaster separate the two tests' first cases.
                pwSec.SetPassword("MasterOne");
                pwSec.EnableDebug = false;
                // Level_3 replaces Level_2; the expected results below are identical to the level
                // 2 ones.
                pwSec.ProtectionLevel = PasswortProtectionLevel.Level_3;
                // False in all level 3 cases, the opposite of the level 2 test, yet the dialog is
                // still expected to appear.
                bool isPsSetForMaster = false;

                #region non master / Password Secure / Level_3 / Cancel
                // Fresh instance per case, as in the level 2 test.
                AccessManagement am = new AccessManagement(new projectMainStub());
                am._TypeForPasswordInputDialog = typeof(Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate);

                bool isEventAccessModeChangedRaised = false;
                am.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };

                //Event: event rasied: false
                //Interface: Dialog is showed: true
                Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // Cancel answer for the first level 3 case.
                Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
                // Declared here as a new local because this test method has its own scope separate
                // from the level 2 test.
                bool isAccessAllowedByMenu = am.CheckAccessDevice(UserActions.SaveProjectToDevice, pwSec, isPsSetForMaster);

                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                // Cancel denies the save at level 3 as well.
                NUnit.Framework.Assert.IsFalse(isAccessAllowedByMenu);
                #endregion non master / Password Secure / Level_3 / Cancel

                #region non master / Password Secure / Level_3 / OK
                // Same settings as the previous case; only the stub answer changes.
                pwSec = new PasswortSchutzModul();
                pwSec.SetPassword("MasterOne");
                pwSec.EnableDebug = false;
                pwSec.ProtectionLevel = PasswortProtectionLevel.Level_3;
                isPsSetForMaster = false;
                am = new AccessManagement(new projectMainStub());
                am._TypeForPasswordInputDialog = typeof(Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate);

                isEventAccessModeChangedRaised = false;
                am.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };

                Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // OK with full access for level 3 without a read-only password.
                Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                isAccessAllowedByMenu = am.CheckAccessDevice(UserActions.SaveProjectToDevice, pwSec, isPsSetForMaster);

                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                // The save is allowed after OK at level 3.
                NUnit.Framework.Assert.IsTrue(isAccessAllowedByMenu);
                #endregion non master / Password Secure / Level_3 / OK

                #region master / Password Secure / Level_3 / Cancel
                pwSec = new PasswortSchutzModul();
                pwSec.SetPassword("MasterOne");
                // Adds the read-only password; this and the next case are the debug-off level 3
                // cases that set it.
                pwSec.SetReadOnlyPassword("SlaveOne");
                pwSec.EnableDebug = false;
                pwSec.ProtectionLevel = PasswortProtectionLevel.Level_3;
                isPsSetForMaster = false;
                am = new AccessManagement(new projectMainStub());
                am._TypeForPasswordInputDialog = typeof(Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate);

                isEventAccessModeChangedRaised = false;
                am.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };

                //Event: event rasied: false
                //Interface: Dialog is showed: true
                Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
                // Level 3, both passwords set, Cancel answer.
                isAccessAllowedByMenu = am.CheckAccessDevice(UserActions.SaveProjectToDevice, pwSec, isPsSetForMaster);

                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                // Denied again, so the read-only password does not change the Cancel outcome.
                NUnit.Framework.Assert.IsFalse(isAccessAllowedByMenu);
                #endregion master / Password Secure / Level_3 / Cancel

                #region master / Password Secure / Level_3 / OK

                // Level 3, both passwords set, OK answer.
                pwSec = new PasswortSchutzModul();
                pwSec.SetPassword("MasterOne");
                pwSec.SetReadOnlyPassword("SlaveOne");
                pwSec.EnableDebug = false;
                pwSec.ProtectionLevel = PasswortProtectionLevel.Level_3;
                isPsSetForMaster = false;
                am = new AccessManagement(new projectMainStub());
                am._TypeForPasswordInputDialog = typeof(Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate);

                isEventAccessModeChangedRaised = false;
                am.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };

                Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                // The stub answer was set to OK just above, replacing the Cancel from the previous
                // case.
                isAccessAllowedByMenu = am.CheckAccessDevice(UserActions.SaveProjectToDevice, pwSec, isPsSetForMaster);

                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                // Allowed, matching every other OK case in both tests.
                NUnit.Framework.Assert.IsTrue(isAccessAllowedByMenu);
                #endregion master / Password Secure / Level_3 / OK

                //*****************************
                //*****************************
                //Debug - Mode
                //*****************************
                //*****************************

                #region non master / Password Secure / Level_3 / Debug Mode / Cancel
                pwSec = new PasswortSchutzModul();
                // Unlike the debug-off section, both debug cases here set the read-only password
                // as well as the main one.
                pwSec.SetPassword("MasterOne");
                pwSec.SetReadOnlyPassword("SlaveOne");
                // Debug enabled at level 3; the expected results match the debug-off level 3
                // cases.
                pwSec.EnableDebug = true;
                pwSec.ProtectionLevel = PasswortProtectionLevel.Level_3;
                isPsSetForMaster = false;
                am = new AccessManagement(new projectMainStub());
                am._TypeForPasswordInputDialog = typeof(Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate);

                isEventAccessModeChangedRaised = false;
                am.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };

                //Event: event rasied: false
                //Interface: Dialog is showed: true
                Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // Cancel answer with debug on at level 3.
                Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
                isAccessAllowedByMenu = am.CheckAccessDevice(UserActions.SaveProjectToDevice, pwSec, isPsSetForMaster);

                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                // Debug mode at level 3 still denies the save on Cancel.
                NUnit.Framework.Assert.IsFalse(isAccessAllowedByMenu);
                #endregion non master / Password Secure / Level_3 / Debug Mode / Cancel

                #region non master / Password Secure / Level_3 / Debug Mode / OK
                // Last case: level 3, debug on, both passwords set, stub answers OK.
                pwSec = new PasswortSchutzModul();
                pwSec.SetPassword("MasterOne");
                pwSec.SetReadOnlyPassword("SlaveOne");
                pwSec.EnableDebug = true;
                pwSec.ProtectionLevel = PasswortProtectionLevel.Level_3;
                isPsSetForMaster = false;
                am = new AccessManagement(new projectMainStub());
                am._TypeForPasswordInputDialog = typeof(Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate);

                isEventAccessModeChangedRaised = false;
                am.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };

                Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // OK with full access, so the save should be allowed.
                Cyvofen.Fmsc.Modules.Security.PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                isAccessAllowedByMenu = am.CheckAccessDevice(UserActions.SaveProjectToDevice, pwSec, isPsSetForMaster);

                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                // Allowed, confirming that at both levels the returned flag depends only on the
                // stub answer while the dialog is always shown and the event never raised.
                NUnit.Framework.Assert.IsTrue(isAccessAllowedByMenu);
                #endregion non master / Password Secure / Level_3 / Debug Mode / OK
            }

        }
        #endregion tests
    }
}
