/*
 * Unit tests for the private access checks of AccessManagement, placed in a nested test class so
 * they can reach its private members. Each case follows the same steps. It builds a
 * PasswortSchutzModul with a protection level, passwords and debug setting, then creates a fresh
 * project stub and AccessManagement. It swaps the password dialog for a stub whose answer is
 * scripted through static fields, and calls CheckAccess or CheckAccessDevice. The return value,
 * whether the dialog was shown, whether EventAccessModeChanged fired and the project's ReadOnly
 * flag are then asserted. For granted cases, SetPreCheckedModeToProject is then called on the same
 * instance to show which mode the earlier answer left behind.
 */
using Cyvofen.Fmsc.Modules.Security;


namespace Cyvofen.Fmsc
{
    public partial class AccessManagement : global::Cyvofen.Fmsc.IAccessManagement
    {

        private partial class AccessManagementTest
        {

            /// <summary>
            /// Covers opening a project at Level_3 with debug enabled while it is not the active
            /// project. The first three cases use only the master password: cancel, full access and
            /// debug access. The next four add a read-only password: cancel, full access, read-only
            /// access and debug access. In every case the dialog is shown and the event stays
            /// silent. Only cancel returns false. Full access leaves the project writable, while
            /// read-only and debug access make it read-only.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_AccessManagement_CheckAccess_OpenProject_Level_3_MinDebugOnly()
            {

                // Case 1: open a project

                PasswortSchutzModul securityAspects = new PasswortSchutzModul();
                // A master password is set but no read-only password, so only the full-access and
                // debug answers are meaningful here.
                securityAspects.SetPassword("MasterOne");
                // Debug is enabled, which the debug-access case below depends on to be offered a
                // debug-only mode.
                securityAspects.EnableDebug = true;
                securityAspects.ProtectionLevel = PasswortProtectionLevel.Level_3;

                // False means the project being opened is not yet the active one; the second test
                // repeats these scenarios with true.
                bool isActiveProject = false;

                projectMainStub projectMain = new projectMainStub();
                // Each case builds a new stub and a new AccessManagement so that no mode granted
                // in an earlier case carries over. The stub reaches the constructor through its
                // read-only access interface, and the same stub is later handed to
                // SetPreCheckedModeToProject.
                AccessManagement testObject = new AccessManagement((IMainProjectReadOnlyAccess)projectMain);
                // Setting this private field before CheckAccess makes the check use the stub
                // dialog instead of a real input window. The nested test class is what allows
                // access to the field.
                testObject._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                bool isEventAccessModeChangedRaised = false;
                // This handler only records that the event fired. The assertion after CheckAccess
                // expects the flag to remain false.
                testObject.EventAccessModeChanged +=
                    delegate(object sender, PasswordAccessMode accessMode)
                    {
                        // Captured local, so the handler and the asserts below share the same
                        // flag.
                        isEventAccessModeChangedRaised = true;
                    };

                //Test PasswordCancelNoAccess

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // UserInput and IsShowDialogCalled are static, so they are shared across every
                // case and test in this class. That is why each case resets the call flag and sets
                // the scripted answer just before its CheckAccess call.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;


                // The state is captured before the call so the cancel case can show that refusing
                // access does not touch the project's ReadOnly flag.
                bool oldReadOnlyState = projectMain.ReadOnly;
                // CheckAccess asks for the password through the injected dialog type and returns
                // whether access was granted.
                bool ret = testObject.CheckAccess(securityAspects, isActiveProject);
                // At Level_3 a password prompt is required even when the project has a password,
                // so the stub dialog must have been shown.
                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                // Cancelling grants no mode, so no access-mode change is announced.
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                // Cancel means no access, so the check reports false.
                NUnit.Framework.Assert.IsFalse(ret);
                NUnit.Framework.Assert.AreEqual(oldReadOnlyState, projectMain.ReadOnly);



                // Case: User requests full access

                securityAspects = new PasswortSchutzModul();
                // The same settings as the cancel case are rebuilt from scratch. Only the scripted
                // answer changes, so any difference in outcome comes from that answer.
                securityAspects.SetPassword("MasterOne");
                securityAspects.EnableDebug = true;
                securityAspects.ProtectionLevel = PasswortProtectionLevel.Level_3;

                isActiveProject = false;

                projectMain = new projectMainStub();
                // A new instance is used here, so SetPreCheckedModeToProject below can only see
                // the mode chosen in this case's CheckAccess.
                testObject = new AccessManagement((IMainProjectReadOnlyAccess)projectMain);
                testObject._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                isEventAccessModeChangedRaised = false;
                // The mode check inside this handler runs only if the event is raised during this
                // case. The assertion after CheckAccess expects it not to be, so the granted mode
                // is observed through SetPreCheckedModeToProject instead.
                testObject.EventAccessModeChanged +=
                    delegate(object sender, PasswordAccessMode accessMode)
                    {
                        NUnit.Framework.Assert.AreEqual(PasswordAccessMode.FullAccess, accessMode);
                        isEventAccessModeChangedRaised = true;
                    };

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // The stub will confirm the dialog and pick full access.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                ret = testObject.CheckAccess(securityAspects, isActiveProject);
                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                // Even a successful check does not raise the access-mode event during CheckAccess
                // itself.
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                // Confirmed input with full access grants access, so the check returns true.
                NUnit.Framework.Assert.IsTrue(ret);
                // CheckAccess itself leaves the fresh stub's ReadOnly flag at false; applying the
                // mode is a separate step.
                NUnit.Framework.Assert.IsFalse(projectMain.ReadOnly);

                // The flag is preset to true so the next call must actively clear it. If it were
                // left false, the assertion would pass even if the call did nothing.
                projectMain.ReadOnly = true;
                // The settings passed here are identical in the full-access and debug cases, yet
                // the results are opposite. The outcome therefore follows the answer given in the
                // preceding CheckAccess on this instance, so that call must come first. For
                // example, here ReadOnly goes from true to false, and in the debug case it goes
                // from false to true.
                testObject.SetPreCheckedModeToProject(projectMain, securityAspects);
                NUnit.Framework.Assert.IsFalse(projectMain.ReadOnly);


                // Case : User request debug access

                securityAspects = new PasswortSchutzModul();
                // The settings are rebuilt again, still without a read-only password, for the
                // debug-only answer.
                securityAspects.SetPassword("MasterOne");
                securityAspects.EnableDebug = true;
                securityAspects.ProtectionLevel = PasswortProtectionLevel.Level_3;

                isActiveProject = false;

                projectMain = new projectMainStub();
                testObject = new AccessManagement((IMainProjectReadOnlyAccess)projectMain);
                // A fresh instance again keeps the full access granted just above from leaking
                // into this case.
                testObject._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                isEventAccessModeChangedRaised = false;
                testObject.EventAccessModeChanged +=
                    delegate(object sender, PasswordAccessMode accessMode)
                    {
                        // Only evaluated if the event fires, which the assertion after CheckAccess
                        // rules out.
                        NUnit.Framework.Assert.AreEqual(PasswordAccessMode.DebugOnly, accessMode);
                        isEventAccessModeChangedRaised = true;
                    };

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // The stub confirms the dialog but picks the debug-only mode, which is offered
                // because EnableDebug is true.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndDebugOnly;
                ret = testObject.CheckAccess(securityAspects, isActiveProject);
                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                // Debug-only access still counts as granted access.
                NUnit.Framework.Assert.IsTrue(ret);
                // As with full access, CheckAccess alone does not switch the project to read-only.
                NUnit.Framework.Assert.IsFalse(projectMain.ReadOnly);

                // The flag is preset to false so that a switch to true is observable.
                projectMain.ReadOnly = false;
                testObject.SetPreCheckedModeToProject(projectMain, securityAspects);
                // Debug-only access is applied as a read-only project, unlike full access above.
                NUnit.Framework.Assert.IsTrue(projectMain.ReadOnly);







                // From here on, a read-only password is set alongside the master password, and the
                // scenarios are repeated with a read-only answer added.
                securityAspects = new PasswortSchutzModul();
                securityAspects.SetPassword("MasterOne");
                // Setting a second password is what makes the read-only answer meaningful in the
                // case below.
                securityAspects.SetReadOnlyPassword("SlaveOne");
                securityAspects.EnableDebug = true;
                securityAspects.ProtectionLevel = PasswortProtectionLevel.Level_3;

                isActiveProject = false;

                projectMain = new projectMainStub();
                testObject = new AccessManagement((IMainProjectReadOnlyAccess)projectMain);
                testObject._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                isEventAccessModeChangedRaised = false;
                testObject.EventAccessModeChanged +=
                    delegate(object sender, PasswordAccessMode accessMode)
                    {
                        isEventAccessModeChangedRaised = true;
                    };

                //Test PasswordCancelNoAccess

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // Cancel again, now with two passwords configured. The expectations match the
                // single-password cancel case.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;

                oldReadOnlyState = projectMain.ReadOnly;
                // Same call as before. Having a read-only password does not let a cancelled dialog
                // grant any access.
                ret = testObject.CheckAccess(securityAspects, isActiveProject);    
                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                NUnit.Framework.Assert.IsFalse(ret);
                // The ReadOnly flag must be exactly as it was before the cancelled check.
                NUnit.Framework.Assert.AreEqual(oldReadOnlyState, projectMain.ReadOnly);



                // Case: User requests full access

                securityAspects = new PasswortSchutzModul();
                // Both passwords are set again. The full-access answer must behave as it did with
                // only the master password.
                securityAspects.SetPassword("MasterOne");
                securityAspects.SetReadOnlyPassword("SlaveOne");
                securityAspects.EnableDebug = true;
                securityAspects.ProtectionLevel = PasswortProtectionLevel.Level_3;

                isActiveProject = false;

                projectMain = new projectMainStub();
                testObject = new AccessManagement((IMainProjectReadOnlyAccess)projectMain);
                testObject._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                isEventAccessModeChangedRaised = false;
                testObject.EventAccessModeChanged +=
                    delegate(object sender, PasswordAccessMode accessMode)
                    {
                        NUnit.Framework.Assert.AreEqual(PasswordAccessMode.FullAccess, accessMode);
                        isEventAccessModeChangedRaised = true;
                    };

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                // Full access is chosen at the dialog even though a read-only password exists.
                ret = testObject.CheckAccess(securityAspects, isActiveProject);
                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                NUnit.Framework.Assert.IsTrue(ret);
                NUnit.Framework.Assert.IsFalse(projectMain.ReadOnly);

                projectMain.ReadOnly = true;
                // Full access clears the preset read-only state, as in the single-password case.
                testObject.SetPreCheckedModeToProject(projectMain, securityAspects);
                NUnit.Framework.Assert.IsFalse(projectMain.ReadOnly);


                // Case : User request Read Only access

                securityAspects = new PasswortSchutzModul();
                // Both passwords are set so the stub's read-only answer can be tested.
                securityAspects.SetPassword("MasterOne");
                securityAspects.SetReadOnlyPassword("SlaveOne");
                securityAspects.EnableDebug = true;
                securityAspects.ProtectionLevel = PasswortProtectionLevel.Level_3;

                isActiveProject = false;

                projectMain = new projectMainStub();
                testObject = new AccessManagement((IMainProjectReadOnlyAccess)projectMain);
                testObject._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                isEventAccessModeChangedRaised = false;
                testObject.EventAccessModeChanged +=
                    delegate(object sender, PasswordAccessMode accessMode)
                    {
                        // Would only run if the event fired, which the assertion after CheckAccess
                        // rules out.
                        NUnit.Framework.Assert.AreEqual(PasswordAccessMode.ReadOnly, accessMode);
                        isEventAccessModeChangedRaised = true;
                    };

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // The stub confirms the dialog and picks read-only access.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndReadOnly;
                ret = testObject.CheckAccess(securityAspects, isActiveProject);
                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                // Read-only access is still a successful check, so true is returned.
                NUnit.Framework.Assert.IsTrue(ret);
                // The read-only choice is not applied by CheckAccess; the project stays writable
                // until the next step.
                NUnit.Framework.Assert.IsFalse(projectMain.ReadOnly);

                projectMain.ReadOnly = false;
                // Applying read-only access sets ReadOnly from false to true.
                testObject.SetPreCheckedModeToProject(projectMain, securityAspects);
                NUnit.Framework.Assert.IsTrue(projectMain.ReadOnly);



                // Case : User request debug access

                securityAspects = new PasswortSchutzModul();
                // Debug access with both passwords set. The expected result matches the debug case
                // without a read-only password.
                securityAspects.SetPassword("MasterOne");
                securityAspects.SetReadOnlyPassword("SlaveOne");
                securityAspects.EnableDebug = true;
                securityAspects.ProtectionLevel = PasswortProtectionLevel.Level_3;

                isActiveProject = false;

                projectMain = new projectMainStub();
                testObject = new AccessManagement((IMainProjectReadOnlyAccess)projectMain);
                testObject._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                isEventAccessModeChangedRaised = false;
                testObject.EventAccessModeChanged +=
                    delegate(object sender, PasswordAccessMode accessMode)
                    {
                        NUnit.Framework.Assert.AreEqual(PasswordAccessMode.DebugOnly, accessMode);
                        isEventAccessModeChangedRaised = true;
                    };

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // Debug-only answer with debug enabled.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndDebugOnly;
                ret = testObject.CheckAccess(securityAspects, isActiveProject);
                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                NUnit.Framework.Assert.IsTrue(ret);
                NUnit.Framework.Assert.IsFalse(projectMain.ReadOnly);

                projectMain.ReadOnly = false;
                testObject.SetPreCheckedModeToProject(projectMain, securityAspects);
                // Debug-only access makes the project read-only here too.
                NUnit.Framework.Assert.IsTrue(projectMain.ReadOnly);
            }



            /// <summary>
            /// Repeats the Level_3 open-project checks with isActiveProject set to true. It covers
            /// debug disabled and enabled, each with and without a read-only password, but only the
            /// cancel and full-access answers. Every expectation matches the non-active test, so in
            /// these shown cases the flag does not change whether the dialog appears, what is
            /// returned or how the mode is applied.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_AccessManagement_CheckAccess_OpenProject_Level_3_IsAdmin()
            {

                // Case 1: open a project

                PasswortSchutzModul securityAspects = new PasswortSchutzModul();
                securityAspects.SetPassword("MasterOne");
                // Debug is disabled here, so only cancel and full access are exercised for this
                // configuration.
                securityAspects.EnableDebug = false;
                securityAspects.ProtectionLevel = PasswortProtectionLevel.Level_3;

                // True marks the project as the active one, the only input that differs from the
                // first test's matching case.
                bool isActiveProject = true;

                projectMainStub projectMain = new projectMainStub();
                AccessManagement testObject = new AccessManagement((IMainProjectReadOnlyAccess)projectMain);
                testObject._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                bool isEventAccessModeChangedRaised = false;
                testObject.EventAccessModeChanged +=
                    delegate(object sender, PasswordAccessMode accessMode)
                    {
                        isEventAccessModeChangedRaised = true;
                    };

                //Test PasswordCancelNoAccess

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;

                bool oldReadOnlyState = projectMain.ReadOnly;
                // Even for the active project, Level_3 still shows the dialog, and cancelling
                // returns false.
                bool ret = testObject.CheckAccess(securityAspects, isActiveProject);
                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                NUnit.Framework.Assert.IsFalse(ret);
                // Cancel leaves the ReadOnly flag untouched here as well.
                NUnit.Framework.Assert.AreEqual(oldReadOnlyState, projectMain.ReadOnly);



                // Case: User requests full access

                securityAspects = new PasswortSchutzModul();
                securityAspects.SetPassword("MasterOne");
                securityAspects.EnableDebug = false;
                securityAspects.ProtectionLevel = PasswortProtectionLevel.Level_3;

                isActiveProject = true;

                projectMain = new projectMainStub();
                testObject = new AccessManagement((IMainProjectReadOnlyAccess)projectMain);
                testObject._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                isEventAccessModeChangedRaised = false;
                testObject.EventAccessModeChanged +=
                    delegate(object sender, PasswordAccessMode accessMode)
                    {
                        NUnit.Framework.Assert.AreEqual(PasswordAccessMode.FullAccess, accessMode);
                        isEventAccessModeChangedRaised = true;
                    };

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // Full-access answer for the active project with only the master password.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                ret = testObject.CheckAccess(securityAspects, isActiveProject);
                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                NUnit.Framework.Assert.IsTrue(ret);
                NUnit.Framework.Assert.IsFalse(projectMain.ReadOnly);

                // Preset to true so the following call has to clear it.
                projectMain.ReadOnly = true;
                testObject.SetPreCheckedModeToProject(projectMain, securityAspects);
                // Full access leaves the active project writable, just as for a project being
                // opened.
                NUnit.Framework.Assert.IsFalse(projectMain.ReadOnly);

                // Case A: open a project




                securityAspects = new PasswortSchutzModul();
                // Both passwords are set with debug disabled. Only cancel and full access are
                // checked for this combination.
                securityAspects.SetPassword("MasterOne");
                securityAspects.SetReadOnlyPassword("SlaveOne");
                securityAspects.EnableDebug = false;
                securityAspects.ProtectionLevel = PasswortProtectionLevel.Level_3;

                isActiveProject = true;

                projectMain = new projectMainStub();
                testObject = new AccessManagement((IMainProjectReadOnlyAccess)projectMain);
                testObject._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                isEventAccessModeChangedRaised = false;
                testObject.EventAccessModeChanged +=
                    delegate(object sender, PasswordAccessMode accessMode)
                    {
                        isEventAccessModeChangedRaised = true;
                    };

                //Test PasswordCancelNoAccess

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // Cancel must still refuse access even though two passwords exist.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;

                oldReadOnlyState = projectMain.ReadOnly;
                ret = testObject.CheckAccess(securityAspects, isActiveProject);
                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                NUnit.Framework.Assert.IsFalse(ret);
                NUnit.Framework.Assert.AreEqual(oldReadOnlyState, projectMain.ReadOnly);



                // Case: User requests full access

                securityAspects = new PasswortSchutzModul();
                securityAspects.SetPassword("MasterOne");
                securityAspects.SetReadOnlyPassword("SlaveOne");
                securityAspects.EnableDebug = false;
                securityAspects.ProtectionLevel = PasswortProtectionLevel.Level_3;

                isActiveProject = true;

                projectMain = new projectMainStub();
                testObject = new AccessManagement((IMainProjectReadOnlyAccess)projectMain);
                testObject._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                isEventAccessModeChangedRaised = false;
                testObject.EventAccessModeChanged +=
                    delegate(object sender, PasswordAccessMode accessMode)
                    {
                        NUnit.Framework.Assert.AreEqual(PasswordAccessMode.FullAccess, accessMode);
                        isEventAccessModeChangedRaised = true;
                    };

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                // Full access with both passwords for the active project.
                ret = testObject.CheckAccess(securityAspects, isActiveProject);
                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                NUnit.Framework.Assert.IsTrue(ret);
                NUnit.Framework.Assert.IsFalse(projectMain.ReadOnly);

                projectMain.ReadOnly = true;
                testObject.SetPreCheckedModeToProject(projectMain, securityAspects);
                // Full access clears the preset read-only flag in this configuration too.
                NUnit.Framework.Assert.IsFalse(projectMain.ReadOnly);


                // Debug is enabled again without a read-only password. The result must not differ
                // from the debug-disabled cases above for cancel and full access.
                securityAspects = new PasswortSchutzModul();
                securityAspects.SetPassword("MasterOne");
                securityAspects.EnableDebug = true;
                securityAspects.ProtectionLevel = PasswortProtectionLevel.Level_3;

                isActiveProject = true;

                projectMain = new projectMainStub();
                testObject = new AccessManagement((IMainProjectReadOnlyAccess)projectMain);
                testObject._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                isEventAccessModeChangedRaised = false;
                testObject.EventAccessModeChanged +=
                    delegate(object sender, PasswordAccessMode accessMode)
                    {
                        isEventAccessModeChangedRaised = true;
                    };

                //Test PasswordCancelNoAccess

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;

                oldReadOnlyState = projectMain.ReadOnly;
                // Enabling debug does not let a cancelled dialog grant access.
                ret = testObject.CheckAccess(securityAspects, isActiveProject);
                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                NUnit.Framework.Assert.IsFalse(ret);
                NUnit.Framework.Assert.AreEqual(oldReadOnlyState, projectMain.ReadOnly);



                // Case: User requests full access

                securityAspects = new PasswortSchutzModul();
                securityAspects.SetPassword("MasterOne");
                securityAspects.EnableDebug = true;
                securityAspects.ProtectionLevel = PasswortProtectionLevel.Level_3;

                isActiveProject = true;

                projectMain = new projectMainStub();
                testObject = new AccessManagement((IMainProjectReadOnlyAccess)projectMain);
                testObject._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                isEventAccessModeChangedRaised = false;
                testObject.EventAccessModeChanged +=
                    delegate(object sender, PasswordAccessMode accessMode)
                    {
                        NUnit.Framework.Assert.AreEqual(PasswordAccessMode.FullAccess, accessMode);
                        isEventAccessModeChangedRaised = true;
                    };

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                // Full access with debug enabled is expected to behave exactly as with debug
                // disabled.
                ret = testObject.CheckAccess(securityAspects, isActiveProject);
                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                NUnit.Framework.Assert.IsTrue(ret);
                NUnit.Framework.Assert.IsFalse(projectMain.ReadOnly);

                projectMain.ReadOnly = true;
                testObject.SetPreCheckedModeToProject(projectMain, securityAspects);
                // Full access leaves the project writable whether or not debug is enabled.
                NUnit.Framework.Assert.IsFalse(projectMain.ReadOnly);

                // Case C: open a project




                securityAspects = new PasswortSchutzModul();
                // The last combination has both passwords and debug enabled, which completes the
                // four variants for the active project.
                securityAspects.SetPassword("MasterOne");
                securityAspects.SetReadOnlyPassword("SlaveOne");
                securityAspects.EnableDebug = true;
                securityAspects.ProtectionLevel = PasswortProtectionLevel.Level_3;

                isActiveProject = true;

                projectMain = new projectMainStub();
                testObject = new AccessManagement((IMainProjectReadOnlyAccess)projectMain);
                testObject._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                isEventAccessModeChangedRaised = false;
                testObject.EventAccessModeChanged +=
                    delegate(object sender, PasswordAccessMode accessMode)
                    {
                        isEventAccessModeChangedRaised = true;
                    };

                //Test PasswordCancelNoAccess

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;

                oldReadOnlyState = projectMain.ReadOnly;
                // Cancel refuses access in this configuration too, with the ReadOnly flag
                // unchanged.
                ret = testObject.CheckAccess(securityAspects, isActiveProject);
                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                NUnit.Framework.Assert.IsFalse(ret);
                NUnit.Framework.Assert.AreEqual(oldReadOnlyState, projectMain.ReadOnly);



                // Case: User requests full access

                securityAspects = new PasswortSchutzModul();
                securityAspects.SetPassword("MasterOne");
                securityAspects.SetReadOnlyPassword("SlaveOne");
                securityAspects.EnableDebug = true;
                securityAspects.ProtectionLevel = PasswortProtectionLevel.Level_3;

                isActiveProject = true;

                projectMain = new projectMainStub();
                testObject = new AccessManagement((IMainProjectReadOnlyAccess)projectMain);
                testObject._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                isEventAccessModeChangedRaised = false;
                testObject.EventAccessModeChanged +=
                    delegate(object sender, PasswordAccessMode accessMode)
                    {
                        NUnit.Framework.Assert.AreEqual(PasswordAccessMode.FullAccess, accessMode);
                        isEventAccessModeChangedRaised = true;
                    };

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                // Full access with every option set still returns true and raises no event during
                // the check.
                ret = testObject.CheckAccess(securityAspects, isActiveProject);
                NUnit.Framework.Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                NUnit.Framework.Assert.IsTrue(ret);
                NUnit.Framework.Assert.IsFalse(projectMain.ReadOnly);

                projectMain.ReadOnly = true;
                testObject.SetPreCheckedModeToProject(projectMain, securityAspects);
                // Ends the test with the same outcome as every full-access case: the project is
                // writable after the mode is applied.
                NUnit.Framework.Assert.IsFalse(projectMain.ReadOnly);
            }


            // Current level is 0 all access is possible anyway. 
            [NUnit.Framework.Test]
            public void Test_AccessManagemet_CheckAccessDevice_SaveProjectToDevice_Level_0()
            {
                // No password is set at all. At Level_0, saving to the device is expected to
                // succeed without any prompt.
                PasswortSchutzModul securityAspects = new PasswortSchutzModul();
                securityAspects.EnableDebug = false;
                securityAspects.ProtectionLevel = PasswortProtectionLevel.Level_0;

                bool isActiveProject = false;

                // Here the stub is passed without an explicit cast, so the constructor accepts it
                // directly.
                AccessManagement testObject = new AccessManagement(new projectMainStub());
                testObject._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                bool isEventAccessModeChangedRaised = false;
                testObject.EventAccessModeChanged +=
                    delegate(object sender, PasswordAccessMode accessMode)
                    {
                        isEventAccessModeChangedRaised = true;
                    };

                // UserInput is not set because no dialog is expected. Any answer left in the
                // static field by an earlier test is therefore irrelevant, as long as the dialog
                // stays unused.
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                // CheckAccessDevice checks a specific user action, here saving the project to the
                // device, against the security settings.
                bool ret = testObject.CheckAccessDevice(UserActions.SaveProjectToDevice, securityAspects, isActiveProject);
                // Level_0 needs no password, so the dialog must not be opened.
                NUnit.Framework.Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                // Without a prompt, no mode is chosen and no access-mode change is announced.
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                // The action is allowed, so the check returns true.
                NUnit.Framework.Assert.IsTrue(ret);

            }


            // Current level is 0 all access is possible anyway. 
            [NUnit.Framework.Test]
            public void Test_AccessManagement_CheckAccessDevice_SaveProjectToDevice_Level_0_IsAdmin()
            {
                // Same Level_0 setup as the previous test, without any password.
                PasswortSchutzModul securityAspects = new PasswortSchutzModul();
                securityAspects.EnableDebug = false;
                securityAspects.ProtectionLevel = PasswortProtectionLevel.Level_0;

                // Only this flag differs from the previous test. The identical expectations show
                // it has no effect on this check at Level_0.
                bool isActiveProject = true;

                AccessManagement testObject = new AccessManagement(new projectMainStub());
                testObject._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                bool isEventAccessModeChangedRaised = false;
                testObject.EventAccessModeChanged +=
                    delegate(object sender, PasswordAccessMode accessMode)
                    {
                        isEventAccessModeChangedRaised = true;
                    };

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                // Saving to the device is checked for the active project.
                bool ret = testObject.CheckAccessDevice(UserActions.SaveProjectToDevice, securityAspects, isActiveProject);
                // No prompt is shown for the active project either.
                NUnit.Framework.Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
                // Access is granted without user input.
                NUnit.Framework.Assert.IsTrue(ret);

            }
        }


    }
}
