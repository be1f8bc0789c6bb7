/*
 * NUnit tests for AccessManagement, nested inside the class as a private partial so they can call
 * its private constructor and read or replace private fields such as _TypeForPasswordInputDialog.
 * Each test builds its own instance on a projectMainStub instead of using the shared static
 * instance. It swaps the password dialog for PasswordInputGuiStubTemplate and scripts the dialog's
 * answer through that stub's static fields. The checks follow the two-step protocol: CheckAccess
 * must leave the project and the event untouched, and only SetPreCheckedModeToProject applies the
 * read-only flag and raises EventAccessModeChanged.
 */
using System;
using NUnit.Framework;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Fmsc.Modules.Security;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.Fmsc
{
    public partial class AccessManagement
    {
        [TestFixture]
        [RequiresSTA]
        private partial class AccessManagementTest
        {
            /// <summary>
            /// A null project must fail with FE_NullPointerException carrying class 175, method 1
            /// and error 1; the casts to FE_ErrorException rely on the null-pointer exception
            /// deriving from it.
            /// </summary>
            [Test]
            public void Test_AccessManagement_Constructor()
            {
                Boolean exRisen = false;
                try
                {
                    AccessManagement tmp = new AccessManagement(null);
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(FE_NullPointerException), ex, "FE_NullPointerException erwartet");
                    Assert.AreEqual(175, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
                    Assert.AreEqual(1, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
                    Assert.AreEqual(1, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
                    exRisen = true;
                }

                // exRisen catches the case where the constructor returns normally, which would
                // skip the catch and its asserts.
                Assert.IsTrue(exRisen, "FE_NullPointerException erwartet: Null-Pointer auf Übergabe-Parameter-1");

                

                // A plain stub project must be accepted without an exception.
                AccessManagementTest.projectMainStub aP = new projectMainStub();

                //only test, that nothing is risen
                AccessManagement tmp2 = new AccessManagement(aP);
            }

            /// <summary>
            /// Guards the default dialog type, which the other tests overwrite only on their own
            /// instances.
            /// </summary>
            [Test]
            public void Test_AccessManagement_CheckUseOfPasswordInputGui()
            {
                AccessManagementTest.projectMainStub aP = new projectMainStub();
                AccessManagement editee = new AccessManagement(aP);

                Assert.AreEqual(typeof(PasswordInputGui), editee._TypeForPasswordInputDialog);
            }

            [Test]
            public void Test_AccessManagement_SetPreCheckedModeToProject()
            {
                AccessManagementTest.projectMainStub mainPrjIni = new projectMainStub();
                AccessManagement editee = new AccessManagement(mainPrjIni);
                // Lock forces the initial project read-only, so the catch can show that a refused
                // apply touched neither project.
                editee.Lock();

                Boolean isEventAccessModeChangedRaised = false;
                editee.EventAccessModeChanged += (sender, accessMode) =>
                    {
                        Assert.AreEqual(PasswordAccessMode.FullAccess, accessMode);
                        isEventAccessModeChangedRaised = true;
                    };

                AccessManagementTest.projectMainStub mainPrjCheck = new projectMainStub();
                try
                {
                    // A fresh module and no prior check: the null pre-check status makes the call
                    // throw InvalidOperationException before _MainProject or ReadOnly change.
                    editee.SetPreCheckedModeToProject(mainPrjCheck, new PasswortSchutzModul());
                    Assert.Fail();
                }
                catch (Exception)
                {
                    // mainPrjIni is still read-only from Lock and mainPrjCheck keeps its writable
                    // state, since the refused call changed neither.
                    Assert.IsTrue(mainPrjIni.ReadOnly);
                    Assert.IsFalse(mainPrjCheck.ReadOnly);
                }
            }

            [Test]
            public void Test_AccessManagement_CheckAccess_OpenProject_Level_0()
            {
                // A new module at Level_0: ResolvMinAccess returns None through either the
                // password check or the Level_0 branch, so no dialog is shown.
                PasswortSchutzModul psm = new PasswortSchutzModul();
                psm.EnableDebug = false;
                psm.ProtectionLevel = PasswortProtectionLevel.Level_0;
                Boolean isAdmin = false;

                AccessManagementTest.projectMainStub mainPrj = new projectMainStub();
                AccessManagement editee = new AccessManagement(mainPrj);
                // The stub type must offer the same constructor signature that CheckAccess passes
                // to Activator.
                editee._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                Boolean isEventAccessModeChangedRaised = false;
                editee.EventAccessModeChanged += (sender, accessMode) =>
                {
                    Assert.AreEqual(PasswordAccessMode.FullAccess, accessMode);
                    isEventAccessModeChangedRaised = true;
                };
                // Static flag on the stub, shared by every test, so it is reset before each check.
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                Boolean hasAccess = editee.CheckAccess(psm, isAdmin);
                
                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                // No event and an unchanged project: CheckAccess only stores FullAccess with a
                // writable status.
                Assert.IsFalse(isEventAccessModeChangedRaised);
                Assert.IsTrue(hasAccess);
                Assert.IsFalse(mainPrj.ReadOnly);

                AccessManagementTest.projectMainStub mainPrj2 = new projectMainStub();
                // Starting read-only shows that applying the stored writable status really clears
                // the flag.
                mainPrj2.ReadOnly = true;

                isEventAccessModeChangedRaised = false;
                // Passing the same psm as the check satisfies the module match, and the event
                // fires with FullAccess.
                editee.SetPreCheckedModeToProject(mainPrj2, psm);
                Assert.IsFalse(mainPrj2.ReadOnly);
                Assert.IsTrue(isEventAccessModeChangedRaised);
            }

            /// <summary>
            /// Same as the Level_0 case but with isAdmin set; no password is needed, so the admin
            /// flag never reaches a dialog.
            /// </summary>
            [Test]
            public void Test_AccessManagement_CheckAccess_OpenProject_Level_0_IsAdmin()
            {
                PasswortSchutzModul psm = new PasswortSchutzModul();
                psm.EnableDebug = false;
                psm.ProtectionLevel = PasswortProtectionLevel.Level_0;
                Boolean isAdmin = true;

                AccessManagementTest.projectMainStub mainPrj = new projectMainStub();
                AccessManagement editee = new AccessManagement(mainPrj);
                editee._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                Boolean isEventAccessModeChangedRaised = false;
                editee.EventAccessModeChanged += (sender, accessMode) =>
                {
                    Assert.AreEqual(PasswordAccessMode.FullAccess, accessMode);
                    isEventAccessModeChangedRaised = true;
                };
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                Boolean hasAccess = editee.CheckAccess(psm, isAdmin);

                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                Assert.IsTrue(hasAccess);
                Assert.IsFalse(mainPrj.ReadOnly);

                AccessManagementTest.projectMainStub mainPrj2 = new projectMainStub();
                mainPrj2.ReadOnly = true;

                isEventAccessModeChangedRaised = false;
                editee.SetPreCheckedModeToProject(mainPrj2, psm);
                Assert.IsFalse(mainPrj2.ReadOnly);
                Assert.IsTrue(isEventAccessModeChangedRaised);
            }
            [Test]
            public void Test_AccessManagement_CheckAccess_OpenProject_Level_1_MinFull()
            {
                PasswortSchutzModul psm = new PasswortSchutzModul();
                // With a full password, Level_1, no debug and no read-only password,
                // ResolvMinAccess is expected to return FullAccess, so the dialog is shown.
                psm.SetPassword("MasterOne");
                psm.EnableDebug = false;
                psm.ProtectionLevel = PasswortProtectionLevel.Level_1;
                Boolean isAdmin = false;

                AccessManagementTest.projectMainStub mainPrj = new projectMainStub();
                AccessManagement editee = new AccessManagement(mainPrj);
                editee._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                Boolean isEventAccessModeChangedRaised = false;
                editee.EventAccessModeChanged += (sender, accessMode) =>
                {
                    isEventAccessModeChangedRaised = true;
                };
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // The stub dialog answers with cancel, giving None: access is denied and the
                // pre-check status is nulled.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;

                Boolean targetRO = mainPrj.ReadOnly;
                Boolean hasAccess = editee.CheckAccess(psm, isAdmin);
                
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                Assert.IsFalse(hasAccess);
                // A denied check leaves the project as it was.
                Assert.AreEqual(targetRO, mainPrj.ReadOnly);

                psm = new PasswortSchutzModul();
                psm.SetPassword("MasterOne");
                psm.EnableDebug = false;
                psm.ProtectionLevel = PasswortProtectionLevel.Level_1;
                isAdmin = false;

                // A new instance on a new stub; the apply step below still targets the first
                // mainPrj, which SetPreCheckedModeToProject installs as the project.
                editee = new AccessManagement(new projectMainStub());
                editee._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                isEventAccessModeChangedRaised = false;
                editee.EventAccessModeChanged += (sender, accessMode) =>
                {
                    Assert.AreEqual(PasswordAccessMode.FullAccess, accessMode);
                    isEventAccessModeChangedRaised = true;
                };
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;

                hasAccess = editee.CheckAccess(psm, isAdmin);

                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                Assert.IsTrue(hasAccess);
                // mainPrj was never given to this instance, so it stays writable until the apply
                // step.
                Assert.IsFalse(mainPrj.ReadOnly);

                // Set read-only first, so the apply visibly writes the stored false.
                mainPrj.ReadOnly = true;
                editee.SetPreCheckedModeToProject(mainPrj, psm);
                Assert.IsFalse(mainPrj.ReadOnly);
            }

            [Test]
            public void Test_AccessManagement_CheckAccess_OpenProject_Level_1_MinReadOnly()
            {
                PasswortSchutzModul psm = new PasswortSchutzModul();
                psm.SetPassword("MasterOne");
                // A read-only password makes ResolvMinAccess return ReadOnly, so the dialog still
                // shows and may grant either mode.
                psm.SetReadOnlyPassword("SlaveOne");
                psm.EnableDebug = false;
                psm.ProtectionLevel = PasswortProtectionLevel.Level_1;
                Boolean isAdmin = false;
                
                AccessManagementTest.projectMainStub mainPrj = new projectMainStub();
                AccessManagement editee = new AccessManagement(mainPrj);
                editee._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                Boolean isEventAccessModeChangedRaised = false;
                editee.EventAccessModeChanged += (sender, accessMode) =>
                {
                    isEventAccessModeChangedRaised = true;
                };
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;

                Boolean targetRO = mainPrj.ReadOnly;
                Boolean hasAccess = editee.CheckAccess(psm, isAdmin);

                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                Assert.IsFalse(hasAccess);
                Assert.AreEqual(targetRO, mainPrj.ReadOnly);

                psm = new PasswortSchutzModul();
                psm.SetPassword("MasterOne");
                psm.SetReadOnlyPassword("SlaveOne");
                psm.EnableDebug = false;
                psm.ProtectionLevel = PasswortProtectionLevel.Level_1;
                isAdmin = false;

                mainPrj = new projectMainStub();
                editee = new AccessManagement(mainPrj);
                editee._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                isEventAccessModeChangedRaised = false;
                editee.EventAccessModeChanged += (sender, accessMode) =>
                {
                    Assert.AreEqual(PasswordAccessMode.FullAccess, accessMode);
                    isEventAccessModeChangedRaised = true;
                };
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // Entering the full password still grants FullAccess, and applying it clears
                // read-only.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;

                hasAccess = editee.CheckAccess(psm, isAdmin);

                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                Assert.IsTrue(hasAccess);
                Assert.IsFalse(mainPrj.ReadOnly);

                mainPrj.ReadOnly = true;
                editee.SetPreCheckedModeToProject(mainPrj, psm);
                Assert.IsFalse(mainPrj.ReadOnly);


                psm = new PasswortSchutzModul();
                psm.SetPassword("MasterOne");
                psm.SetReadOnlyPassword("SlaveOne");
                psm.EnableDebug = false;
                psm.ProtectionLevel = PasswortProtectionLevel.Level_1;
                isAdmin = false;

                mainPrj = new projectMainStub();
                editee = new AccessManagement(mainPrj);
                editee._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);

                isEventAccessModeChangedRaised = false;
                editee.EventAccessModeChanged += (sender, accessMode) =>
                {
                    Assert.AreEqual(PasswordAccessMode.ReadOnly, accessMode);
                    isEventAccessModeChangedRaised = true;
                };
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // A read-only answer stores a true read-only status and the mode ReadOnly, which
                // the handler expects.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndReadOnly;

                hasAccess = editee.CheckAccess(psm, isAdmin);

                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                Assert.IsTrue(hasAccess);
                // CheckAccess still leaves the project writable; only the apply step below makes
                // it read-only.
                Assert.IsFalse(mainPrj.ReadOnly);

                // Start writable, so the apply visibly sets the flag.
                mainPrj.ReadOnly = false;
                editee.SetPreCheckedModeToProject(mainPrj, psm);
                Assert.IsTrue(mainPrj.ReadOnly);
            }
        }
    }
}
