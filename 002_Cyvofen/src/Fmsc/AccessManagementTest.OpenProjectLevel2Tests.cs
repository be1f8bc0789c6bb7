using NUnit.Framework;
using System.Windows;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.Modules;
using Cyvofen.Fmsc.Modules.Security;

namespace Cyvofen.Fmsc
{
    public partial class AccessManagement
    {
        partial class AccessManagementTest
        {
            #region EventOpenProject

            /// <summary>
            /// Each section below builds a fresh protection module and a fresh AccessManagement, so
            /// handlers attached in earlier sections never fire for later CheckAccess calls. This
            /// test covers a Level_2 module with only the full password set and EnableDebug off, so
            /// cancel and full access are the only outcomes exercised.
            /// </summary>
            [Test]
            public void Test_AccessManagement_CheckAccess_OpenProject_Level_2_MinFull()
            {
                // Test for accesMode: FullAccess

                // Set protection with all passwords set and all other different options
                var prot = new PasswortSchutzModul();
                // Only the full access password is set here, so no read-only outcome is exercised
                // in this test.
                prot.SetPassword("MasterOne");
                prot.EnableDebug = false;
                // Every case in this file uses Level_2. Changing the level here would change which
                // paths CheckAccess takes, and the assertions below rely on the dialog being
                // shown.
                prot.ProtectionLevel = PasswortProtectionLevel.Level_2;

                // Set other parameter wanted
                bool isPasswordActiveInCurSessionChecked = false;

                // Set project stub to use
                var projectStub = new projectMainStub();

                // Create acces management
                var accessMan = new AccessManagement(projectStub);
                // Set class of password input dialog using the StubTemplate
                accessMan._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                // Check and startup event AccessModeChanged
                bool isEventAccessModeChangedRaised = false;
                // This first handler asserts nothing about the mode, because in the cancel case it
                // must not run at all. The flag alone catches any raise.
                accessMan.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };

                // Check CheckAccess - expect the user cancels the dialog
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // UserInput and IsShowDialogCalled are static on the stub template. They are
                // shared by every test in the run, so both must be set right before each
                // CheckAccess call, never relied on from an earlier case.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
                // Captured before the call so the cancel case can prove CheckAccess left the
                // project's ReadOnly flag untouched, whatever its starting value.
                var oldValueOfReadOnly = projectStub.ReadOnly;
                // Because _TypeForPasswordInputDialog was set first, the stub type is used as the
                // dialog instead of a real window. Assigning it after this call would open the
                // real prompt in a unit test.
                var accessCheckRes = accessMan.CheckAccess(prot, isPasswordActiveInCurSessionChecked);
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);// Dialog is shown
                // With a cancelled dialog no access mode is granted, so EventAccessModeChanged
                // must stay silent.
                Assert.IsFalse(isEventAccessModeChangedRaised);// No Event raised
                Assert.IsFalse(accessCheckRes);// Returns false, because all passwords are wrong

                // Expect no changes in projectStub
                Assert.AreEqual(oldValueOfReadOnly, projectStub.ReadOnly);

                // FullAccess
                // Set protection with all passwords set and all other different options
                prot = new PasswortSchutzModul();
                // A new module is built rather than reusing prot, so each case starts from the
                // same protection settings.
                prot.SetPassword("MasterOne");
                prot.EnableDebug = false;
                prot.ProtectionLevel = PasswortProtectionLevel.Level_2;

                // Set other parameter wanted
                isPasswordActiveInCurSessionChecked = false;

                // Create acces management
                accessMan = new AccessManagement(new projectMainStub());
                // Set class of password input dialog using the StubTemplate
                accessMan._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                // Check and startup event AccessModeChanged
                isEventAccessModeChangedRaised = false;
                // This handler asserts the mode, but the assertion only runs if the event is
                // raised. The check after CheckAccess expects that it is not.
                accessMan.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    Assert.AreEqual(PasswordAccessMode.FullAccess, accessMode);
                    isEventAccessModeChangedRaised = true;
                };

                // Check CheckAccess - expect the user enters the full access password
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // The stub reports a full access result. The mode is decided by this enum value,
                // not by comparing the text passed to SetPassword.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                accessCheckRes = accessMan.CheckAccess(prot, isPasswordActiveInCurSessionChecked);
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);// Dialog is shown
                // Access is granted, yet the event is still expected to stay silent. CheckAccess
                // only reports the result, and the mode reaches the project through
                // SetPreCheckedModeToProject.
                Assert.IsFalse(isEventAccessModeChangedRaised);// No Event raised
                Assert.IsTrue(accessCheckRes);// Returns true, because the password is accepted

                // Should not set Programm to readonly
                Assert.AreEqual(false, projectStub.ReadOnly);

                // Expect project set to readonly from external program; call SetPreCheckedModeToProject
                projectStub.ReadOnly = true;
                // The project is passed explicitly, so the mode is applied to projectStub
                // whichever stub accessMan was constructed with.
                accessMan.SetPreCheckedModeToProject(projectStub, prot);
                // Check setting ReadOnly back to false
                Assert.AreEqual(false, projectStub.ReadOnly);
            }

            /// <summary>
            /// This is the same layout as the full access test, but a read-only password is added,
            /// which makes the ReadOnly outcome reachable alongside cancel and full access.
            /// </summary>
            [Test]
            public void Test_AccessManagement_CheckAccess_OpenProject_Level_2_MinReadOnly()
            {
                #region Test for accesMode: ReadOnly
                
                // Set protection with all passwords set and all other different options
                var prot = new PasswortSchutzModul();
                prot.SetPassword("MasterOne");
                // Setting a second password is what allows the read-only result below. Without it,
                // only the cancel and full access cases apply.
                prot.SetReadOnlyPassword("SlaveOne");
                prot.EnableDebug = false;
                prot.ProtectionLevel = PasswortProtectionLevel.Level_2;

                // Set other parameter wanted
                bool isPasswordActiveInCurSessionChecked = false;

                // Set project stub to use
                var projectStub = new projectMainStub();

                // Create acces management
                var accessMan = new AccessManagement(projectStub);
                // Set class of password input dialog using the StubTemplate
                accessMan._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                // Check and startup event AccessModeChanged
                bool isEventAccessModeChangedRaised = false;
                // This is the cancel case, so the handler only records a raise and never checks
                // the mode.
                accessMan.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };

                // Check CheckAccess - expect the user cancels the dialog
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
                var oldValueOfReadOnly = projectStub.ReadOnly;
                var accessCheckRes = accessMan.CheckAccess(prot, isPasswordActiveInCurSessionChecked);
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);// Dialog is shown
                Assert.IsFalse(isEventAccessModeChangedRaised);// No Event raised
                Assert.IsFalse(accessCheckRes);// Returns false, because all passwords are wrong

                // Expect no changes in projectStub
                Assert.AreEqual(oldValueOfReadOnly, projectStub.ReadOnly);
                #endregion Test for accesMode: ReadOnly

                #region FullAccess
                
                // Set protection with all passwords set and all other different options
                prot = new PasswortSchutzModul();
                prot.SetPassword("MasterOne");
                prot.SetReadOnlyPassword("SlaveOne");
                prot.EnableDebug = false;
                prot.ProtectionLevel = PasswortProtectionLevel.Level_2;

                // Set other parameter wanted
                isPasswordActiveInCurSessionChecked = false;

                // Create acces management
                accessMan = new AccessManagement(new projectMainStub());
                // Set class of password input dialog using the StubTemplate
                accessMan._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                // Check and startup event AccessModeChanged
                isEventAccessModeChangedRaised = false;
                accessMan.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    Assert.AreEqual(PasswordAccessMode.FullAccess, accessMode);
                    isEventAccessModeChangedRaised = true;
                };

                // Check CheckAccess - expect the user enters the full access password
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // Having a read-only password set must not downgrade a full access result. The
                // handler still expects FullAccess.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                accessCheckRes = accessMan.CheckAccess(prot, isPasswordActiveInCurSessionChecked);
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);// Dialog is shown
                Assert.IsFalse(isEventAccessModeChangedRaised);// No Event raised
                Assert.IsTrue(accessCheckRes);// Returns true, because the password is accepted

                // Should not set Programm to readonly
                Assert.AreEqual(false, projectStub.ReadOnly);

                // Expect project set to readonly from external program; call SetPreCheckedModeToProject
                projectStub.ReadOnly = true;
                // Full access must clear a ReadOnly flag that was set from outside, even when a
                // read-only password exists.
                accessMan.SetPreCheckedModeToProject(projectStub, prot);
                // Check setting ReadOnly back to false
                Assert.AreEqual(false, projectStub.ReadOnly);
                #endregion FullAccess

                #region ReadOnly
                
                // Set protection with all passwords set and all other different options
                prot = new PasswortSchutzModul();
                prot.SetPassword("MasterOne");
                prot.SetReadOnlyPassword("SlaveOne");
                prot.EnableDebug = false;
                prot.ProtectionLevel = PasswortProtectionLevel.Level_2;

                // Set other parameter wanted
                isPasswordActiveInCurSessionChecked = false;

                // Set project stub to use
                projectStub = new projectMainStub();

                // Create acces management
                accessMan = new AccessManagement(projectStub);
                // Set class of password input dialog using the StubTemplate
                accessMan._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                // Check and startup event AccessModeChanged
                isEventAccessModeChangedRaised = false;
                accessMan.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    Assert.AreEqual(PasswordAccessMode.ReadOnly, accessMode);
                    isEventAccessModeChangedRaised = true;
                };

                // Check CheckAccess - expect the user enters the read only password
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // The stub reports a read-only result, so the handler expects
                // PasswordAccessMode.ReadOnly if the event were raised.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndReadOnly;
                accessCheckRes = accessMan.CheckAccess(prot, isPasswordActiveInCurSessionChecked);
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);// Dialog is shown
                Assert.IsFalse(isEventAccessModeChangedRaised);// No Event raised
                // A read-only grant still counts as successful access, so CheckAccess returns
                // true.
                Assert.IsTrue(accessCheckRes);// Returns true, because the password is accepted

                // Should not set Programm to readonly
                Assert.AreEqual(false, projectStub.ReadOnly);

                // Expect project not set to readonly; call SetPreCheckedModeToProject
                projectStub.ReadOnly = false;
                accessMan.SetPreCheckedModeToProject(projectStub, prot);
                // Check setting ReadOnly to true
                Assert.AreEqual(true, projectStub.ReadOnly);
                #endregion  ReadOnly
            }

            /// <summary>
            /// EnableDebug is on here, which makes the DebugOnly outcome reachable without any
            /// read-only password. The later sections add a read-only password to cover all four
            /// outcomes on one module setup.
            /// </summary>
            [Test]
            public void Test_AccessManagement_CheckAccess_OpenProject_Level_2_MinDebugOnly()
            {
                #region Test for accesMode: DebugOnly

                // Set protection with all passwords set and all other different options
                var prot = new PasswortSchutzModul();
                prot.SetPassword("MasterOne");
                // Turning debug on is what lets the dialog return a debug-only grant further down.
                prot.EnableDebug = true;
                prot.ProtectionLevel = PasswortProtectionLevel.Level_2;

                // Set other parameter wanted
                bool isPasswordActiveInCurSessionChecked = false;

                // Set project stub to use
                var projectStub = new projectMainStub();

                // Create acces management
                var accessMan = new AccessManagement(projectStub);
                // Set class of password input dialog using the StubTemplate
                accessMan._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                // Check and startup event AccessModeChanged
                bool isEventAccessModeChangedRaised = false;
                // This is the cancel case, so the handler only records whether it was raised.
                accessMan.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };

                // Check CheckAccess - expect the user cancels the dialog
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
                var oldValueOfReadOnly = projectStub.ReadOnly;
                var accessCheckRes = accessMan.CheckAccess(prot, isPasswordActiveInCurSessionChecked);
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);// Dialog is shown
                Assert.IsFalse(isEventAccessModeChangedRaised);// No Event raised
                Assert.IsFalse(accessCheckRes);// Returns false, because all passwords are wrong

                // Expect no changes in projectStub
                Assert.AreEqual(oldValueOfReadOnly, projectStub.ReadOnly);
                #endregion Test for accesMode: DebugOnly

                #region FullAccess

                // Set protection with all passwords set and all other different options
                prot = new PasswortSchutzModul();
                prot.SetPassword("MasterOne");
                prot.EnableDebug = true;
                prot.ProtectionLevel = PasswortProtectionLevel.Level_2;

                // Set other parameter wanted
                isPasswordActiveInCurSessionChecked = false;

                // Set project stub to use
                projectStub = new projectMainStub();

                // Create acces management
                accessMan = new AccessManagement(projectStub);
                // Set class of password input dialog using the StubTemplate
                accessMan._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                // Check and startup event AccessModeChanged
                isEventAccessModeChangedRaised = false;
                accessMan.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    Assert.AreEqual(PasswordAccessMode.FullAccess, accessMode);
                    isEventAccessModeChangedRaised = true;
                };

                // Check CheckAccess - expect the user enters the full access password
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                accessCheckRes = accessMan.CheckAccess(prot, isPasswordActiveInCurSessionChecked);
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);// Dialog is shown
                Assert.IsFalse(isEventAccessModeChangedRaised);// No Event raised
                Assert.IsTrue(accessCheckRes);// Returns true, because the password is accepted

                // Should not set Programm to readonly
                Assert.AreEqual(false, projectStub.ReadOnly);

                // Expect project set to readonly from external program; call SetPreCheckedModeToProject
                projectStub.ReadOnly = true;
                // With debug enabled, full access must still clear an externally set ReadOnly
                // flag.
                accessMan.SetPreCheckedModeToProject(projectStub, prot);
                // Check setting ReadOnly back to false
                Assert.AreEqual(false, projectStub.ReadOnly);

                #endregion FullAccess

                #region DebugOnly

                // Set protection with all passwords set and all other different options
                prot = new PasswortSchutzModul();
                prot.SetPassword("MasterOne");
                prot.EnableDebug = true;
                prot.ProtectionLevel = PasswortProtectionLevel.Level_2;

                // Set other parameter wanted
                isPasswordActiveInCurSessionChecked = false;

                // Set project stub to use
                projectStub = new projectMainStub();

                // Create acces management
                accessMan = new AccessManagement(projectStub);
                // Set class of password input dialog using the StubTemplate
                accessMan._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                // Check and startup event AccessModeChanged
                isEventAccessModeChangedRaised = false;
                accessMan.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    Assert.AreEqual(PasswordAccessMode.DebugOnly, accessMode);
                    isEventAccessModeChangedRaised = true;
                };

                // Check CheckAccess - expect the user chooses debug only access
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // The stub reports a debug-only choice, not a password match. No read-only
                // password exists in this section.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndDebugOnly;
                accessCheckRes = accessMan.CheckAccess(prot, isPasswordActiveInCurSessionChecked);
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);// Dialog is shown
                Assert.IsFalse(isEventAccessModeChangedRaised);// No Event raised
                // A debug-only grant counts as successful access, so CheckAccess returns true.
                Assert.IsTrue(accessCheckRes);// Returns true, because access is granted

                // Should not be set Programm to readonly
                Assert.AreEqual(false, projectStub.ReadOnly);

                // Expect project not set to readonly; call SetPreCheckedModeToProject
                projectStub.ReadOnly = false;
                // Debug-only access is applied to the project as ReadOnly = true, the same project
                // flag as read-only access.
                accessMan.SetPreCheckedModeToProject(projectStub, prot);
                // Check setting ReadOnly to true
                Assert.AreEqual(true, projectStub.ReadOnly);
                #endregion DebugOnly

                #region ReadOnly

                // Set protection with all passwords set and all other different options
                prot = new PasswortSchutzModul();
                // From here on, both passwords are set with debug on, and cancel, full, read-only
                // and debug-only outcomes are each checked against that one configuration.
                prot.SetPassword("MasterOne");
                prot.SetReadOnlyPassword("SlaveOne");
                prot.EnableDebug = true;
                prot.ProtectionLevel = PasswortProtectionLevel.Level_2;

                // Set other parameter wanted
                isPasswordActiveInCurSessionChecked = false;

                // Set project stub to use
                projectStub = new projectMainStub();

                // Create acces management
                accessMan = new AccessManagement(projectStub);
                // Set class of password input dialog using the StubTemplate
                accessMan._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                // Check and startup event AccessModeChanged
                isEventAccessModeChangedRaised = false;
                // This is the cancel case again, so the handler only records whether it was
                // raised.
                accessMan.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    isEventAccessModeChangedRaised = true;
                };

                // Check CheckAccess - expect the user cancels the dialog
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
                oldValueOfReadOnly = projectStub.ReadOnly;
                // Even with two passwords and debug enabled, a cancelled dialog must return false
                // and leave ReadOnly as it was.
                accessCheckRes = accessMan.CheckAccess(prot, isPasswordActiveInCurSessionChecked);
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);// Dialog is shown
                Assert.IsFalse(isEventAccessModeChangedRaised);// No Event raised
                Assert.IsFalse(accessCheckRes);// Returns false, because all passwords are wrong

                // Expect no changes in projectStub
                Assert.AreEqual(oldValueOfReadOnly, projectStub.ReadOnly);

                // Set protection with all passwords set and all other different options
                prot = new PasswortSchutzModul();
                prot.SetPassword("MasterOne");
                prot.SetReadOnlyPassword("SlaveOne");
                prot.EnableDebug = true;
                prot.ProtectionLevel = PasswortProtectionLevel.Level_2;

                // Set other parameter wanted
                isPasswordActiveInCurSessionChecked = false;

                // Set project stub to use
                projectStub = new projectMainStub();

                // Create acces management
                accessMan = new AccessManagement(projectStub);
                // Set class of password input dialog using the StubTemplate
                accessMan._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                // Check and startup event AccessModeChanged
                isEventAccessModeChangedRaised = false;
                accessMan.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    // When both a read-only password and debug are available, a full access result
                    // must still be reported as FullAccess.
                    Assert.AreEqual(PasswordAccessMode.FullAccess, accessMode);
                    isEventAccessModeChangedRaised = true;
                };

                // Check CheckAccess - expect the user enters the full access password
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                accessCheckRes = accessMan.CheckAccess(prot, isPasswordActiveInCurSessionChecked);
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);// Dialog is shown
                Assert.IsFalse(isEventAccessModeChangedRaised);// No Event raised
                Assert.IsTrue(accessCheckRes);// Returns true, because the password is accepted

                // Should not set Programm to readonly
                Assert.AreEqual(false, projectStub.ReadOnly);

                // Expect project set to readonly from external program; call SetPreCheckedModeToProject
                projectStub.ReadOnly = true;
                // Full access clears the flag here too, so the extra options must not change how
                // SetPreCheckedModeToProject treats full access.
                accessMan.SetPreCheckedModeToProject(projectStub, prot);
                // Check setting ReadOnly back to false
                Assert.AreEqual(false, projectStub.ReadOnly);

                // Set protection with all passwords set and all other different options
                prot = new PasswortSchutzModul();
                prot.SetPassword("MasterOne");
                prot.SetReadOnlyPassword("SlaveOne");
                prot.EnableDebug = true;
                prot.ProtectionLevel = PasswortProtectionLevel.Level_2;

                // Set other parameter wanted
                isPasswordActiveInCurSessionChecked = false;

                // Set project stub to use
                projectStub = new projectMainStub();

                // Create acces management
                accessMan = new AccessManagement(projectStub);
                // Set class of password input dialog using the StubTemplate
                accessMan._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                // Check and startup event AccessModeChanged
                isEventAccessModeChangedRaised = false;
                accessMan.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    // When both the read-only password and debug are enabled, the read-only result
                    // must stay distinct from DebugOnly.
                    Assert.AreEqual(PasswordAccessMode.ReadOnly, accessMode);
                    isEventAccessModeChangedRaised = true;
                };

                // Check CheckAccess - expect the user enters the read only password
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndReadOnly;
                accessCheckRes = accessMan.CheckAccess(prot, isPasswordActiveInCurSessionChecked);
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);// Dialog is shown
                Assert.IsFalse(isEventAccessModeChangedRaised);// No Event raised
                Assert.IsTrue(accessCheckRes);// Returns true, because the password is accepted

                // Should not set Programm to readonly
                Assert.AreEqual(false, projectStub.ReadOnly);

                // Expect project not set to readonly; call SetPreCheckedModeToProject
                projectStub.ReadOnly = false;
                // A read-only grant sets the flag true, the same as in the test without debug.
                accessMan.SetPreCheckedModeToProject(projectStub, prot);
                // Check setting ReadOnly to true
                Assert.AreEqual(true, projectStub.ReadOnly);

                // Set protection with all passwords set and all other different options
                prot = new PasswortSchutzModul();
                prot.SetPassword("MasterOne");
                prot.SetReadOnlyPassword("SlaveOne");
                prot.EnableDebug = true;
                prot.ProtectionLevel = PasswortProtectionLevel.Level_2;

                // Set other parameter wanted
                isPasswordActiveInCurSessionChecked = false;

                // Set project stub to use
                projectStub = new projectMainStub();

                // Create acces management
                accessMan = new AccessManagement(projectStub);
                // Set class of password input dialog using the StubTemplate
                accessMan._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                // Check and startup event AccessModeChanged
                isEventAccessModeChangedRaised = false;
                accessMan.EventAccessModeChanged += delegate(object sender, PasswordAccessMode accessMode)
                {
                    // With a read-only password present, a debug-only choice must still be
                    // reported as DebugOnly and not folded into ReadOnly.
                    Assert.AreEqual(PasswordAccessMode.DebugOnly, accessMode);
                    isEventAccessModeChangedRaised = true;
                };

                // Check CheckAccess - expect the user chooses debug only access
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndDebugOnly;
                accessCheckRes = accessMan.CheckAccess(prot, isPasswordActiveInCurSessionChecked);
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);// Dialog is shown
                Assert.IsFalse(isEventAccessModeChangedRaised);// No Event raised
                Assert.IsTrue(accessCheckRes);// Returns true, because access is granted

                // Should not be set Programm to readonly
                Assert.AreEqual(false, projectStub.ReadOnly);

                // Expect project not set to readonly; call SetPreCheckedModeToProject
                projectStub.ReadOnly = false;
                // Debug-only access sets ReadOnly to true even when a read-only password is also
                // configured.
                accessMan.SetPreCheckedModeToProject(projectStub, prot);
                // Check setting ReadOnly to true because of debugonly
                Assert.AreEqual(true, projectStub.ReadOnly);
                #endregion DebugOnly
            }
            #endregion EventOpenProject
        }
    }
}
