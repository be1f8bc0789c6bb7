/*
 * Exercises AccessManagement.CheckAccessDevice for the SaveProjectToDevice and ClearDevice actions
 * across device protection levels 0 to 3, the admin flag, an added read-only password and the
 * device debug flag. Each scenario builds a fresh PasswortSchutzModul and a fresh AccessManagement
 * over a projectMainStub. It then points the instance's password dialog type at
 * PasswordInputGuiStubTemplate and subscribes a flag-setting handler to EventAccessModeChanged.
 * The stub's static IsShowDialogCalled and UserInput are reset and set right before the call,
 * because every instance and every test shares them. Each scenario then checks whether the dialog
 * was shown, that the event stayed silent, and the returned access decision.
 */
using NUnit.Framework;
using Cyvofen.Fmsc.Modules.Security;


namespace Cyvofen.Fmsc
{
    public partial class AccessManagement : IAccessManagement
    {
        #region Helfer-Klasse

        partial class AccessManagementTest
        {
            /// <summary>
            /// Level 3 with an admin user. In all six parts the dialog is expected to appear, and
            /// the result follows only the stub's answer: cancel gives false, and OK with full
            /// access gives true. Neither the read-only password nor debug mode changes that
            /// outcome.
            /// </summary>
            [Test]
            public void Test_AccessManagement_CheckAccessDevice_SaveProjectToDevice_Level_3_IsAdmin()
            {
                // Device with Password-Level = 3, IsAdmin = true
                PasswortSchutzModul m_DummyDevice = new PasswortSchutzModul();
                // Only the full password is set here. Parts 3 to 6 add a read-only password to
                // show that a second password on the device does not alter the Level 3 outcome.
                m_DummyDevice.SetPassword("MasterOne");
                m_DummyDevice.EnableDebug = false;
                m_DummyDevice.ProtectionLevel = PasswortProtectionLevel.Level_3;
                // Admin rights are expected not to bypass the prompt at this level, since the
                // asserts below still require the dialog to be shown.
                bool IsAdmin = true;

                // 1. Part: Cancel Dialog
                AccessManagement m_Test = new AccessManagement(new projectMainStub());
                // Setting the dialog type to the stub keeps the check from opening a real window;
                // the stub records that it was called and returns the preset answer. The nested
                // class can reach this member even if it is private, because nested types see the
                // containing type's private members.
                m_Test._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                bool IsEventAccessModeChangedRaised = false;
                // The lambda captures the local flag, so any raise of the event on this instance
                // flips it to true. The flag is reset and a new handler attached for each new
                // instance below.
                m_Test.EventAccessModeChanged += (sender, accessMode) => { IsEventAccessModeChangedRaised = true; };

                // IsShowDialogCalled is static, so it must be cleared before every call. Otherwise
                // a true left over from an earlier part or test would make the next IsTrue pass
                // even if no dialog were opened.
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // ReturnsCancel makes the stub behave as if the user dismissed the prompt, so the
                // check receives no password.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
                bool Test = m_Test.CheckAccessDevice(UserActions.SaveProjectToDevice, m_DummyDevice, IsAdmin);

                // Three outcomes are checked in order: the prompt was reached, no access-mode
                // change was announced, and access was refused after cancel.
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(IsEventAccessModeChangedRaised);
                Assert.IsFalse(Test);

                // 2. Part: Ok with entering password
                m_DummyDevice = new PasswortSchutzModul();
                m_DummyDevice.SetPassword("MasterOne");
                m_DummyDevice.EnableDebug = false;
                m_DummyDevice.ProtectionLevel = PasswortProtectionLevel.Level_3;
                IsAdmin = true;

                // A new AccessManagement is built for each part so no state from the previous call
                // carries over. The old instance and its handler are not used again, so only the
                // new handler can set the shared flag.
                m_Test = new AccessManagement(new projectMainStub());
                m_Test._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                IsEventAccessModeChangedRaised = false;
                m_Test.EventAccessModeChanged += (sender, accessMode) => { IsEventAccessModeChangedRaised = true; };

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // ReturnsOkAndFullAccess simulates confirming the prompt with the full-access
                // password.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                Test = m_Test.CheckAccessDevice(UserActions.SaveProjectToDevice, m_DummyDevice, IsAdmin);

                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(IsEventAccessModeChangedRaised);
                // The test expects that granting access for this device check does not raise
                // EventAccessModeChanged on the instance.
                Assert.IsTrue(Test);

                // 3. Part: Cancel with read-only password is set
                m_DummyDevice = new PasswortSchutzModul();
                m_DummyDevice.SetPassword("MasterOne");
                // Adding the read-only password gives the device two passwords. Parts 3 and 4
                // repeat parts 1 and 2 with it, and the outcome for SaveProjectToDevice is
                // expected to stay the same.
                m_DummyDevice.SetReadOnlyPassword("SlaveOne");
                m_DummyDevice.EnableDebug = false;
                m_DummyDevice.ProtectionLevel = PasswortProtectionLevel.Level_3;
                IsAdmin = true;

                m_Test = new AccessManagement(new projectMainStub());
                m_Test._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                IsEventAccessModeChangedRaised = false;
                m_Test.EventAccessModeChanged += (sender, accessMode) => { IsEventAccessModeChangedRaised = true; };

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
                Test = m_Test.CheckAccessDevice(UserActions.SaveProjectToDevice, m_DummyDevice, IsAdmin);

                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(IsEventAccessModeChangedRaised);
                // Cancel still refuses access even though a read-only password exists, so its
                // presence does not let the save through without an answer to the prompt.
                Assert.IsFalse(Test);

                // 4. Part: Ok with entering password
                m_DummyDevice = new PasswortSchutzModul();
                m_DummyDevice.SetPassword("MasterOne");
                m_DummyDevice.SetReadOnlyPassword("SlaveOne");
                m_DummyDevice.EnableDebug = false;
                m_DummyDevice.ProtectionLevel = PasswortProtectionLevel.Level_3;
                IsAdmin = true;

                m_Test = new AccessManagement(new projectMainStub());
                m_Test._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                IsEventAccessModeChangedRaised = false;
                m_Test.EventAccessModeChanged += (sender, accessMode) => { IsEventAccessModeChangedRaised = true; };

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // Same OK answer as in part 2; with the read-only password present, full access is
                // still expected to be granted.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                Test = m_Test.CheckAccessDevice(UserActions.SaveProjectToDevice, m_DummyDevice, IsAdmin);

                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(IsEventAccessModeChangedRaised);
                Assert.IsTrue(Test);


                // 5. Part: Debug mode - Cancel Dialog
                m_DummyDevice = new PasswortSchutzModul();
                m_DummyDevice.SetPassword("MasterOne");
                m_DummyDevice.SetReadOnlyPassword("SlaveOne");
                // EnableDebug is turned on for the remaining two parts. The expected results match
                // parts 3 and 4, so debug mode is not expected to skip or change the prompt at
                // Level 3.
                m_DummyDevice.EnableDebug = true;
                m_DummyDevice.ProtectionLevel = PasswortProtectionLevel.Level_3;
                IsAdmin = true;

                m_Test = new AccessManagement(new projectMainStub());
                m_Test._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                IsEventAccessModeChangedRaised = false;
                m_Test.EventAccessModeChanged += (sender, accessMode) => { IsEventAccessModeChangedRaised = true; };

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
                Test = m_Test.CheckAccessDevice(UserActions.SaveProjectToDevice, m_DummyDevice, IsAdmin);

                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(IsEventAccessModeChangedRaised);
                // Cancel in debug mode must still return false.
                Assert.IsFalse(Test);


                // 6. Part: Debug mode - Ok with entering password
                m_DummyDevice = new PasswortSchutzModul();
                m_DummyDevice.SetPassword("MasterOne");
                m_DummyDevice.SetReadOnlyPassword("SlaveOne");
                m_DummyDevice.EnableDebug = true;
                m_DummyDevice.ProtectionLevel = PasswortProtectionLevel.Level_3;
                IsAdmin = true;

                m_Test = new AccessManagement(new projectMainStub());
                m_Test._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                IsEventAccessModeChangedRaised = false;
                m_Test.EventAccessModeChanged += (sender, accessMode) => { IsEventAccessModeChangedRaised = true; };

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                Test = m_Test.CheckAccessDevice(UserActions.SaveProjectToDevice, m_DummyDevice, IsAdmin);

                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(IsEventAccessModeChangedRaised);
                // OK with full access in debug mode returns true. This completes the set of cases:
                // only the dialog answer decides the Level 3 result.
                Assert.IsTrue(Test);
            }

            /// <summary>
            /// Level 0 without admin: ClearDevice is expected to pass at once, with no prompt and
            /// no event.
            /// </summary>
            [Test]
            public void Test_AccessManagement_CheckAccessDevice_ClearDevice_Level_0()
            {
                // Device with Password-Level = 0, IsAdmin = false
                PasswortSchutzModul m_DummyDevice = new PasswortSchutzModul();
                // No password is set on this device, and none is needed because the dialog is
                // never expected to open.
                m_DummyDevice.EnableDebug = false;
                m_DummyDevice.ProtectionLevel = PasswortProtectionLevel.Level_0;
                bool IsAdmin = false;

                AccessManagement m_Test = new AccessManagement(new projectMainStub());
                m_Test._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                bool IsEventAccessModeChangedRaised = false;
                m_Test.EventAccessModeChanged += (sender, accessMode) => { IsEventAccessModeChangedRaised = true; };

                // UserInput is not set here. Whatever value an earlier test left in the static
                // field does not matter, because the stub must not be called at all.
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                // Test for ClearDevice
                bool Test = m_Test.CheckAccessDevice(UserActions.ClearDevice, m_DummyDevice, IsAdmin);

                // IsFalse on IsShowDialogCalled is only meaningful because the flag was cleared
                // just before the call.
                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(IsEventAccessModeChangedRaised);
                Assert.IsTrue(Test);
            }

            /// <summary>
            /// Same setup as the previous test but with the admin flag set, showing that IsAdmin
            /// does not change the Level 0 result for ClearDevice.
            /// </summary>
            [Test]
            public void Test_AccessManagement_CheckAccessDevice_ClearDevice_Level_0_IsAdmin()
            {
                // Device with Password-Level = 0, IsAdmin = true
                PasswortSchutzModul m_DummyDevice = new PasswortSchutzModul();
                m_DummyDevice.EnableDebug = false;
                m_DummyDevice.ProtectionLevel = PasswortProtectionLevel.Level_0;
                bool IsAdmin = true;

                AccessManagement m_Test = new AccessManagement(new projectMainStub());
                m_Test._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                bool IsEventAccessModeChangedRaised = false;
                m_Test.EventAccessModeChanged += (sender, accessMode) => { IsEventAccessModeChangedRaised = true; };

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                // Test for ClearDevice
                bool Test = m_Test.CheckAccessDevice(UserActions.ClearDevice, m_DummyDevice, IsAdmin);

                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(IsEventAccessModeChangedRaised);
                // True is expected, so admin and non-admin users alike get ClearDevice at Level 0
                // without any prompt.
                Assert.IsTrue(Test);
            }

            /// <summary>
            /// Level 1 without admin, in four parts that combine a read-only password and debug
            /// mode. In each part ClearDevice is expected to pass without prompting, even though a
            /// full password is set.
            /// </summary>
            [Test]
            public void Test_AccessManagement_CheckAccessDevice_ClearDevice_Level_1()
            {
                // 1. Part: Device with Password-Level = 1, IsAdmin = false
                PasswortSchutzModul m_DummyDevice = new PasswortSchutzModul();
                // Unlike at Level 0, a password is set here. The asserts below still require no
                // dialog, so at Level 1 the password is not expected to guard ClearDevice.
                m_DummyDevice.SetPassword("MasterOne");
                m_DummyDevice.EnableDebug = false;
                m_DummyDevice.ProtectionLevel = PasswortProtectionLevel.Level_1;
                bool IsAdmin = false;

                AccessManagement m_Test = new AccessManagement(new projectMainStub());
                m_Test._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                bool IsEventAccessModeChangedRaised = false;
                m_Test.EventAccessModeChanged += (sender, accessMode) => { IsEventAccessModeChangedRaised = true; };

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                // Test for ClearDevice
                bool Test = m_Test.CheckAccessDevice(UserActions.ClearDevice, m_DummyDevice, IsAdmin);

                // No prompt, no event and access granted: this is the same set of checks that
                // every Level 1 part makes.
                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(IsEventAccessModeChangedRaised);
                Assert.IsTrue(Test);


                // 2. Part: Device with Password-Level = 1, IsAdmin = false, Read-Only Password is also set
                m_DummyDevice = new PasswortSchutzModul();
                m_DummyDevice.SetPassword("MasterOne");
                // The read-only password is added to check that a second password does not trigger
                // a prompt for ClearDevice at Level 1.
                m_DummyDevice.SetReadOnlyPassword("SlaveOne");
                m_DummyDevice.EnableDebug = false;
                m_DummyDevice.ProtectionLevel = PasswortProtectionLevel.Level_1;
                IsAdmin = false;

                m_Test = new AccessManagement(new projectMainStub());
                m_Test._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                IsEventAccessModeChangedRaised = false;
                m_Test.EventAccessModeChanged += (sender, accessMode) => { IsEventAccessModeChangedRaised = true; };

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                // Test for ClearDevice
                Test = m_Test.CheckAccessDevice(UserActions.ClearDevice, m_DummyDevice, IsAdmin);

                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(IsEventAccessModeChangedRaised);
                Assert.IsTrue(Test);


                // 3. Part: Device with Password-Level = 1, IsAdmin = false, Debug mode is ON
                m_DummyDevice = new PasswortSchutzModul();
                m_DummyDevice.SetPassword("MasterOne");
                // Debug mode is switched on with only the full password set; the expected result
                // is unchanged.
                m_DummyDevice.EnableDebug = true;
                m_DummyDevice.ProtectionLevel = PasswortProtectionLevel.Level_1;
                IsAdmin = false;

                m_Test = new AccessManagement(new projectMainStub());
                m_Test._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                IsEventAccessModeChangedRaised = false;
                m_Test.EventAccessModeChanged += (sender, accessMode) => { IsEventAccessModeChangedRaised = true; };

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                // Test for ClearDevice
                Test = m_Test.CheckAccessDevice(UserActions.ClearDevice, m_DummyDevice, IsAdmin);

                // Debug mode must not bring up the dialog at Level 1 either.
                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(IsEventAccessModeChangedRaised);
                Assert.IsTrue(Test);


                // 4. Part: Device with Password-Level = 1, IsAdmin = false, Debug mode is ON
                m_DummyDevice = new PasswortSchutzModul();
                m_DummyDevice.SetPassword("MasterOne");
                // Here both variations are combined: a read-only password and debug mode together.
                m_DummyDevice.SetReadOnlyPassword("SlaveOne");
                m_DummyDevice.EnableDebug = true;
                m_DummyDevice.ProtectionLevel = PasswortProtectionLevel.Level_1;
                IsAdmin = false;

                m_Test = new AccessManagement(new projectMainStub());
                m_Test._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                IsEventAccessModeChangedRaised = false;
                m_Test.EventAccessModeChanged += (sender, accessMode) => { IsEventAccessModeChangedRaised = true; };

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                // Test for ClearDevice
                Test = m_Test.CheckAccessDevice(UserActions.ClearDevice, m_DummyDevice, IsAdmin);

                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(IsEventAccessModeChangedRaised);
                // With both variations combined, ClearDevice is still expected to be granted
                // without a prompt.
                Assert.IsTrue(Test);
            }

            /// <summary>
            /// Mirrors the previous test with IsAdmin set to true. All four parts expect the same
            /// result, so the admin flag makes no difference to ClearDevice at Level 1.
            /// </summary>
            [Test]
            public void Test_AccessManagement_CheckAccessDevice_ClearDevice_Level_1_IsAdmin()
            {
                // 1. Part: Device with Password-Level = 1, IsAdmin = true
                PasswortSchutzModul m_DummyDevice = new PasswortSchutzModul();
                m_DummyDevice.SetPassword("MasterOne");
                m_DummyDevice.EnableDebug = false;
                m_DummyDevice.ProtectionLevel = PasswortProtectionLevel.Level_1;
                bool IsAdmin = true;

                AccessManagement m_Test = new AccessManagement(new projectMainStub());
                m_Test._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                bool IsEventAccessModeChangedRaised = false;
                m_Test.EventAccessModeChanged += (sender, accessMode) => { IsEventAccessModeChangedRaised = true; };

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                // Test for ClearDevice
                bool Test = m_Test.CheckAccessDevice(UserActions.ClearDevice, m_DummyDevice, IsAdmin);

                // Admin or not, the Level 1 ClearDevice check is expected to return true without
                // opening the dialog.
                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(IsEventAccessModeChangedRaised);
                Assert.IsTrue(Test);


                // 2. Part: Device with Password-Level = 1, IsAdmin = true, Read-Only Password is also set
                m_DummyDevice = new PasswortSchutzModul();
                m_DummyDevice.SetPassword("MasterOne");
                // The read-only password is added for the admin case, matching part 2 of the
                // non-admin test.
                m_DummyDevice.SetReadOnlyPassword("SlaveOne");
                m_DummyDevice.EnableDebug = false;
                m_DummyDevice.ProtectionLevel = PasswortProtectionLevel.Level_1;
                IsAdmin = true;

                m_Test = new AccessManagement(new projectMainStub());
                m_Test._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                IsEventAccessModeChangedRaised = false;
                m_Test.EventAccessModeChanged += (sender, accessMode) => { IsEventAccessModeChangedRaised = true; };

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                // Test for ClearDevice
                Test = m_Test.CheckAccessDevice(UserActions.ClearDevice, m_DummyDevice, IsAdmin);

                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(IsEventAccessModeChangedRaised);
                Assert.IsTrue(Test);


                // 3. Part: Device with Password-Level = 1, IsAdmin = true, Debug mode is ON
                m_DummyDevice = new PasswortSchutzModul();
                m_DummyDevice.SetPassword("MasterOne");
                // Debug mode with the admin flag; only the full password is set.
                m_DummyDevice.EnableDebug = true;
                m_DummyDevice.ProtectionLevel = PasswortProtectionLevel.Level_1;
                IsAdmin = true;

                m_Test = new AccessManagement(new projectMainStub());
                m_Test._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                IsEventAccessModeChangedRaised = false;
                m_Test.EventAccessModeChanged += (sender, accessMode) => { IsEventAccessModeChangedRaised = true; };

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                // Test for ClearDevice
                Test = m_Test.CheckAccessDevice(UserActions.ClearDevice, m_DummyDevice, IsAdmin);

                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(IsEventAccessModeChangedRaised);
                Assert.IsTrue(Test);


                // 4. Part: Device with Password-Level = 1, IsAdmin = true, Debug mode is ON
                m_DummyDevice = new PasswortSchutzModul();
                m_DummyDevice.SetPassword("MasterOne");
                // The final combination for the admin case: read-only password plus debug mode.
                m_DummyDevice.SetReadOnlyPassword("SlaveOne");
                m_DummyDevice.EnableDebug = true;
                m_DummyDevice.ProtectionLevel = PasswortProtectionLevel.Level_1;
                IsAdmin = true;

                m_Test = new AccessManagement(new projectMainStub());
                m_Test._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                IsEventAccessModeChangedRaised = false;
                m_Test.EventAccessModeChanged += (sender, accessMode) => { IsEventAccessModeChangedRaised = true; };

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                // Test for ClearDevice
                Test = m_Test.CheckAccessDevice(UserActions.ClearDevice, m_DummyDevice, IsAdmin);

                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(IsEventAccessModeChangedRaised);
                // Every Level 1 combination in both tests expects true, so a change that starts
                // prompting at this level would fail these asserts.
                Assert.IsTrue(Test);
            }

            /// <summary>
            /// Level 2 without admin. Unlike at Level 1, ClearDevice is expected to prompt here,
            /// and the result follows the dialog answer. Debug mode makes no difference across the
            /// four parts.
            /// </summary>
            [Test]
            public void Test_AccessManagement_CheckAccessDevice_ClearDevice_Level_2_MinFull()
            {
                // 1. Part: Device with Password-Level = 2, IsAdmin = false, Dialog-Cancel
                PasswortSchutzModul m_DummyDevice = new PasswortSchutzModul();
                m_DummyDevice.SetPassword("MasterOne");
                m_DummyDevice.EnableDebug = false;
                m_DummyDevice.ProtectionLevel = PasswortProtectionLevel.Level_2;
                // IsAdmin is false in all four parts of this test.
                bool IsAdmin = false;

                AccessManagement m_Test = new AccessManagement(new projectMainStub());
                m_Test._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                bool IsEventAccessModeChangedRaised = false;
                m_Test.EventAccessModeChanged += (sender, accessMode) => { IsEventAccessModeChangedRaised = true; };

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // Cancel is set before the call because at this level the stub is expected to be
                // consulted.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
                bool Test = m_Test.CheckAccessDevice(UserActions.ClearDevice, m_DummyDevice, IsAdmin);

                // The dialog was reached, no event was raised, and access was refused after
                // cancel.
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(IsEventAccessModeChangedRaised);
                Assert.IsFalse(Test);


                // 2. Part: Device with Password-Level = 2, IsAdmin = false, Dialog-Ok and password
                m_DummyDevice = new PasswortSchutzModul();
                m_DummyDevice.SetPassword("MasterOne");
                m_DummyDevice.EnableDebug = false;
                m_DummyDevice.ProtectionLevel = PasswortProtectionLevel.Level_2;
                IsAdmin = false;

                m_Test = new AccessManagement(new projectMainStub());
                m_Test._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                IsEventAccessModeChangedRaised = false;
                m_Test.EventAccessModeChanged += (sender, accessMode) => { IsEventAccessModeChangedRaised = true; };

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // OK with full access is expected to grant ClearDevice at Level 2.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                Test = m_Test.CheckAccessDevice(UserActions.ClearDevice, m_DummyDevice, IsAdmin);

                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(IsEventAccessModeChangedRaised);
                // Access is granted after a successful prompt, still without raising
                // EventAccessModeChanged.
                Assert.IsTrue(Test);


                // 3. Part: Device with Password-Level = 2, IsAdmin = false, Debug mode is ON, Dialog-Cancel
                m_DummyDevice = new PasswortSchutzModul();
                m_DummyDevice.SetPassword("MasterOne");
                // Debug mode is on; parts 3 and 4 repeat parts 1 and 2 and expect identical
                // results.
                m_DummyDevice.EnableDebug = true;
                m_DummyDevice.ProtectionLevel = PasswortProtectionLevel.Level_2;
                IsAdmin = false;

                m_Test = new AccessManagement(new projectMainStub());
                m_Test._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                IsEventAccessModeChangedRaised = false;
                m_Test.EventAccessModeChanged += (sender, accessMode) => { IsEventAccessModeChangedRaised = true; };

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
                Test = m_Test.CheckAccessDevice(UserActions.ClearDevice, m_DummyDevice, IsAdmin);

                // Debug mode does not skip the prompt at Level 2, and cancel still refuses access.
                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(IsEventAccessModeChangedRaised);
                Assert.IsFalse(Test);


                // 4. Part: Device with Password-Level = 2, IsAdmin = false, Debug mode is ON, Dialog-Ok and password
                m_DummyDevice = new PasswortSchutzModul();
                m_DummyDevice.SetPassword("MasterOne");
                m_DummyDevice.EnableDebug = true;
                m_DummyDevice.ProtectionLevel = PasswortProtectionLevel.Level_2;
                IsAdmin = false;

                m_Test = new AccessManagement(new projectMainStub());
                m_Test._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                IsEventAccessModeChangedRaised = false;
                m_Test.EventAccessModeChanged += (sender, accessMode) => { IsEventAccessModeChangedRaised = true; };

                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
                // The last case: debug mode with an OK answer from the dialog.
                PasswordInputGuiStubTemplate.UserInput = PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
                Test = m_Test.CheckAccessDevice(UserActions.ClearDevice, m_DummyDevice, IsAdmin);

                Assert.IsTrue(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(IsEventAccessModeChangedRaised);
                // True is expected, so at Level 2 the dialog answer alone decides the result,
                // whether or not debug mode is on.
                Assert.IsTrue(Test);
            }
        }

        #endregion
    }
}
