/*
 * These NUnit tests check that AccessManagement.CheckAccessDevice lets the user read the error log
 * and the history log without asking for a password and without raising EventAccessModeChanged.
 * Every scenario builds its own PasswortSchutzModul (main password, an optional read-only
 * password, debug flag, protection level), its own AccessManagement on a projectMainStub, and a
 * local flag that the event handler sets. The static IsShowDialogCalled flag of
 * PasswordInputGuiStubTemplate is cleared just before the call. Three asserts then follow in a
 * fixed order: no dialog, no event, read granted. Each error-log method runs four scenarios,
 * crossing a read-only password with EnableDebug, for Level_1 with admin and for Level_2 and
 * Level_3 with and without admin; the history-log method runs one Level_0 scenario.
 */
using Cyvofen.Fmsc.Modules.Security;
using NUnit.Framework;

namespace Cyvofen.Fmsc
{
    /// <summary>
    /// Verwaltet den Zugriff auf das FMSC-Gerät für den Benutzer.
    /// Bisher nur für die Passwortzugriff verwendet.
    /// </summary>
    public partial class AccessManagement : IAccessManagement
    {
        /// <summary>
        /// Testfixture
        /// </summary>
        private partial class AccessManagementTest
        {
            #region AccessDevice

            #region ReadErrorLog

            /// <summary>
            /// ReadErrorLog
            /// </summary>
            [Test]
            public void Test_AccessManagement_CheckAccessDevice_ReadErrorLog_Level_1_IsAdmin()
            {
                //Test Level_1
                //--> immer Lesen
                //SlaveOne
                PasswortSchutzModul passwort = new PasswortSchutzModul();
                // Only the main password is set here and no read-only password exists. That is the
                // one point where this scenario differs from the second scenario in this method,
                // which adds a read-only password and expects the same result.
                passwort.SetPassword("MasterOne");
                // Debug stays off in the first two scenarios. The third and fourth scenarios
                // repeat the same setup with EnableDebug true and the same asserts, so the
                // expected result must not depend on this flag.
                passwort.EnableDebug = false;
                // Level_1 appears only together with isAdmin true in these tests. No Level_1 case
                // without admin is checked for ReadErrorLog here.
                passwort.ProtectionLevel = PasswortProtectionLevel.Level_1;
                //IsAdmin
                bool isAdmin = true;

                // A new manager per scenario keeps the scenarios apart. The handler subscribed
                // below is attached only to this instance, and whatever state the call leaves
                // inside the manager cannot affect the next scenario, which builds its own.
                AccessManagement man = new AccessManagement(new projectMainStub());
                // The dialog type is set to PasswordInputGuiStubTemplate so that the first assert
                // can read that stub's static IsShowDialogCalled flag. It must be set before
                // CheckAccessDevice runs for the assert to reflect this call.
                man._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                // The lambda below captures this local variable. The handler only ever sets it to
                // true, so it stays false unless CheckAccessDevice raises EventAccessModeChanged
                // on this instance.
                bool isEventAccessModeChangedRaised = false;
                // The subscription is made before the call so that an event raised during
                // CheckAccessDevice is caught. Subscribing after the call would let the second
                // assert pass even if the event had fired.
                man.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (sender, accessMode) =>
                    {
                        // The handler ignores both sender and accessMode. The test only checks
                        // whether the event fired at all, not which mode it would have reported.
                        isEventAccessModeChangedRaised = true;
                    });
                // IsShowDialogCalled is static, so it is shared by every test and scenario that
                // uses the stub. Clearing it right before the call stops a true left behind by
                // other code from failing the first assert.
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                // This is the call under test. It receives the action ReadErrorLog, the prepared
                // protection module and the admin flag, and its boolean result is whether reading
                // is granted.
                bool isReadAccessAllowed = man.CheckAccessDevice(UserActions.ReadErrorLog, passwort, isAdmin);

                // No password dialog was requested. At Level_1 with admin, reading the error log
                // is decided without asking the user.
                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                // No EventAccessModeChanged was raised, so this read check does not announce a new
                // access mode to subscribers.
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // The read is granted. Together with the two asserts above, this is the expected
                // triple that every scenario in this file repeats.
                Assert.IsTrue(isReadAccessAllowed);

                //ReadOnly
                passwort = new PasswortSchutzModul();
                passwort.SetPassword("MasterOne");
                // The second scenario adds a read-only password next to the main password. The
                // expectations do not change, so having a read-only password does not lead to a
                // prompt for reading the error log.
                passwort.SetReadOnlyPassword("SlaveOne");
                passwort.EnableDebug = false;
                passwort.ProtectionLevel = PasswortProtectionLevel.Level_1;
                //IsAdmin
                isAdmin = true;

                // Reassigning man leaves the earlier instance behind along with its handler. The
                // new lambda captures the same local variable, which is why that variable is set
                // back to false just before the new subscription.
                man = new AccessManagement(new projectMainStub());
                man._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                man.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (sender, accessMode) =>
                    {
                        isEventAccessModeChangedRaised = true;
                    });
                // The static flag is cleared again so that this scenario does not depend on what
                // the first scenario left in the stub.
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                isReadAccessAllowed = man.CheckAccessDevice(UserActions.ReadErrorLog, passwort, isAdmin);

                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // These are the same three expectations as in the first scenario. Only the
                // read-only password differs, so that password does not affect this outcome.
                Assert.IsTrue(isReadAccessAllowed);

                //Test Level_1
                //EnableDebug
                //--> immer Lesen
                //SlaveOne
                passwort = new PasswortSchutzModul();
                passwort.SetPassword("MasterOne");
                // Debug on is the only difference from the first scenario. Since the asserts stay
                // the same, EnableDebug does not decide whether ReadErrorLog at Level_1 asks for a
                // password.
                passwort.EnableDebug = true;
                passwort.ProtectionLevel = PasswortProtectionLevel.Level_1;
                //IsAdmin
                isAdmin = true;

                man = new AccessManagement(new projectMainStub());
                man._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                man.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (sender, accessMode) =>
                    {
                        isEventAccessModeChangedRaised = true;
                    });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                isReadAccessAllowed = man.CheckAccessDevice(UserActions.ReadErrorLog, passwort, isAdmin);

                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                Assert.IsTrue(isReadAccessAllowed);

                //ReadOnly
                passwort = new PasswortSchutzModul();
                passwort.SetPassword("MasterOne");
                passwort.SetReadOnlyPassword("SlaveOne");
                // This is the fourth combination: read-only password present and debug on. It
                // completes the two-by-two grid of read-only password and debug flag for Level_1
                // with admin.
                passwort.EnableDebug = true;
                passwort.ProtectionLevel = PasswortProtectionLevel.Level_1;
                //IsAdmin
                isAdmin = true;

                man = new AccessManagement(new projectMainStub());
                man._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                man.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (sender, accessMode) =>
                    {
                        isEventAccessModeChangedRaised = true;
                    });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                // The call is identical to the earlier ones in this method. Only the module
                // configured above has changed.
                isReadAccessAllowed = man.CheckAccessDevice(UserActions.ReadErrorLog, passwort, isAdmin);

                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // With this assert all four Level_1 admin combinations are shown to share one
                // outcome.
                Assert.IsTrue(isReadAccessAllowed);
            }

            /// <summary>
            /// ReadErrorLog
            /// </summary>
            [Test]
            public void Test_AccessManagement_CheckAccessDevice_ReadErrorLog_Level_2()
            {
                //Test Level_2
                //--> immer Lesen
                //SlaveOne
                PasswortSchutzModul passwort = new PasswortSchutzModul();
                passwort.SetPassword("MasterOne");
                passwort.EnableDebug = false;
                // At Level_2 the error log is still expected to be readable without a prompt, even
                // though isAdmin is false for every scenario in this method.
                passwort.ProtectionLevel = PasswortProtectionLevel.Level_2;
                //IsAdmin
                bool isAdmin = false;

                // A fresh manager and handler are built for each of the four scenarios, in the
                // same order of steps as in the Level_1 test.
                AccessManagement man = new AccessManagement(new projectMainStub());
                man._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                bool isEventAccessModeChangedRaised = false;
                man.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (sender, accessMode) =>
                    {
                        isEventAccessModeChangedRaised = true;
                    });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                // isAdmin is false here. A granted result therefore shows that, for ReadErrorLog
                // at Level_2, the admin flag is not required.
                bool isReadAccessAllowed = man.CheckAccessDevice(UserActions.ReadErrorLog, passwort, isAdmin);

                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // The read is granted to a non-admin at Level_2 with only the main password set.
                Assert.IsTrue(isReadAccessAllowed);

                //ReadOnly
                passwort = new PasswortSchutzModul();
                passwort.SetPassword("MasterOne");
                // A read-only password is added, and the non-admin user is still expected to read
                // without any dialog.
                passwort.SetReadOnlyPassword("SlaveOne");
                passwort.EnableDebug = false;
                passwort.ProtectionLevel = PasswortProtectionLevel.Level_2;
                //IsAdmin
                isAdmin = false;

                man = new AccessManagement(new projectMainStub());
                man._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                man.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (sender, accessMode) =>
                    {
                        isEventAccessModeChangedRaised = true;
                    });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                // This call differs from the one above only in the module passed, which now
                // carries a read-only password.
                isReadAccessAllowed = man.CheckAccessDevice(UserActions.ReadErrorLog, passwort, isAdmin);

                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                Assert.IsTrue(isReadAccessAllowed);

                //Test Level_2
                //EnableDebug
                //--> immer Lesen
                //SlaveOne
                passwort = new PasswortSchutzModul();
                passwort.SetPassword("MasterOne");
                // Debug is on with only the main password set. The expected outcome is the same as
                // with debug off.
                passwort.EnableDebug = true;
                passwort.ProtectionLevel = PasswortProtectionLevel.Level_2;
                //IsAdmin
                isAdmin = false;

                man = new AccessManagement(new projectMainStub());
                man._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                man.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (sender, accessMode) =>
                    {
                        isEventAccessModeChangedRaised = true;
                    });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                isReadAccessAllowed = man.CheckAccessDevice(UserActions.ReadErrorLog, passwort, isAdmin);

                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                Assert.IsTrue(isReadAccessAllowed);

                //ReadOnly
                passwort = new PasswortSchutzModul();
                passwort.SetPassword("MasterOne");
                passwort.SetReadOnlyPassword("SlaveOne");
                // Read-only password plus debug on is the last of the four Level_2 non-admin
                // combinations.
                passwort.EnableDebug = true;
                passwort.ProtectionLevel = PasswortProtectionLevel.Level_2;
                //IsAdmin
                isAdmin = false;

                man = new AccessManagement(new projectMainStub());
                man._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                man.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (sender, accessMode) =>
                    {
                        isEventAccessModeChangedRaised = true;
                    });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                isReadAccessAllowed = man.CheckAccessDevice(UserActions.ReadErrorLog, passwort, isAdmin);

                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // All four non-admin Level_2 combinations expect the same triple: no dialog, no
                // event, read allowed.
                Assert.IsTrue(isReadAccessAllowed);
            }
            
            /// <summary>
            /// ReadErrorLog
            /// </summary>
            [Test]
            public void Test_AccessManagement_CheckAccessDevice_ReadErrorLog_Level_2_IsAdmin()
            {
                //Test Level_2
                //--> immer Lesen
                //SlaveOne
                PasswortSchutzModul passwort = new PasswortSchutzModul();
                passwort.SetPassword("MasterOne");
                passwort.EnableDebug = false;
                // This repeats the Level_2 grid of the previous test with isAdmin true. Together
                // the two tests show that the admin flag does not change the result for this
                // action at this level.
                passwort.ProtectionLevel = PasswortProtectionLevel.Level_2;
                //IsAdmin
                bool isAdmin = true;

                // A new manager per scenario again, so the admin scenarios do not share a handler
                // or manager state with each other.
                AccessManagement man = new AccessManagement(new projectMainStub());
                man._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                bool isEventAccessModeChangedRaised = false;
                man.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (sender, accessMode) =>
                    {
                        isEventAccessModeChangedRaised = true;
                    });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                // The same call as in the non-admin Level_2 test, but with isAdmin true.
                bool isReadAccessAllowed = man.CheckAccessDevice(UserActions.ReadErrorLog, passwort, isAdmin);

                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // The read is granted to an admin at Level_2 with only the main password set.
                Assert.IsTrue(isReadAccessAllowed);

                //ReadOnly
                passwort = new PasswortSchutzModul();
                passwort.SetPassword("MasterOne");
                // The admin scenario with a read-only password set as well.
                passwort.SetReadOnlyPassword("SlaveOne");
                passwort.EnableDebug = false;
                passwort.ProtectionLevel = PasswortProtectionLevel.Level_2;
                //IsAdmin
                isAdmin = true;

                man = new AccessManagement(new projectMainStub());
                man._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                man.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (sender, accessMode) =>
                    {
                        isEventAccessModeChangedRaised = true;
                    });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                isReadAccessAllowed = man.CheckAccessDevice(UserActions.ReadErrorLog, passwort, isAdmin);

                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                Assert.IsTrue(isReadAccessAllowed);

                //Test Level_2
                //EnableDebug
                //--> immer Lesen
                //SlaveOne
                passwort = new PasswortSchutzModul();
                passwort.SetPassword("MasterOne");
                // The admin scenario with debug on and no read-only password.
                passwort.EnableDebug = true;
                passwort.ProtectionLevel = PasswortProtectionLevel.Level_2;
                //IsAdmin
                isAdmin = true;

                man = new AccessManagement(new projectMainStub());
                man._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                man.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (sender, accessMode) =>
                    {
                        isEventAccessModeChangedRaised = true;
                    });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                isReadAccessAllowed = man.CheckAccessDevice(UserActions.ReadErrorLog, passwort, isAdmin);

                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                Assert.IsTrue(isReadAccessAllowed);

                //ReadOnly
                passwort = new PasswortSchutzModul();
                passwort.SetPassword("MasterOne");
                passwort.SetReadOnlyPassword("SlaveOne");
                // Debug on and read-only password set, with admin: the last Level_2 admin
                // combination.
                passwort.EnableDebug = true;
                passwort.ProtectionLevel = PasswortProtectionLevel.Level_2;
                //IsAdmin
                isAdmin = true;

                man = new AccessManagement(new projectMainStub());
                man._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                man.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (sender, accessMode) =>
                    {
                        isEventAccessModeChangedRaised = true;
                    });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                isReadAccessAllowed = man.CheckAccessDevice(UserActions.ReadErrorLog, passwort, isAdmin);

                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // The expected triple holds for every Level_2 admin combination as well.
                Assert.IsTrue(isReadAccessAllowed);
            }

            /// <summary>
            /// ReadErrorLog
            /// </summary>
            [Test]
            public void Test_AccessManagement_CheckAccessDevice_ReadErrorLog_Level_3()
            {
                //Test Level_3
                //--> immer Lesen
                //SlaveOne
                PasswortSchutzModul passwort = new PasswortSchutzModul();
                passwort.SetPassword("MasterOne");
                passwort.EnableDebug = false;
                // Level_3, the highest level used in this file, still expects ReadErrorLog to pass
                // without a prompt for a non-admin.
                passwort.ProtectionLevel = PasswortProtectionLevel.Level_3;
                //IsAdmin
                bool isAdmin = false;

                // The manager and handler are set up in the same order as in the other methods:
                // create the manager, set the dialog type, reset the local flag, subscribe, reset
                // the static flag.
                AccessManagement man = new AccessManagement(new projectMainStub());
                man._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                bool isEventAccessModeChangedRaised = false;
                man.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (sender, accessMode) =>
                    {
                        isEventAccessModeChangedRaised = true;
                    });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                // The call under test for Level_3, non-admin, with only the main password set and
                // debug off.
                bool isReadAccessAllowed = man.CheckAccessDevice(UserActions.ReadErrorLog, passwort, isAdmin);

                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // The read is granted to a non-admin at Level_3 without any prompt.
                Assert.IsTrue(isReadAccessAllowed);

                //ReadOnly
                passwort = new PasswortSchutzModul();
                passwort.SetPassword("MasterOne");
                // A read-only password is added at Level_3 for the non-admin user, with the same
                // expected outcome.
                passwort.SetReadOnlyPassword("SlaveOne");
                passwort.EnableDebug = false;
                passwort.ProtectionLevel = PasswortProtectionLevel.Level_3;
                //IsAdmin
                isAdmin = false;

                man = new AccessManagement(new projectMainStub());
                man._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                man.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (sender, accessMode) =>
                    {
                        isEventAccessModeChangedRaised = true;
                    });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                isReadAccessAllowed = man.CheckAccessDevice(UserActions.ReadErrorLog, passwort, isAdmin);

                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                Assert.IsTrue(isReadAccessAllowed);

                //Test Level_3
                //EnableDebug
                //--> immer Lesen
                //SlaveOne
                passwort = new PasswortSchutzModul();
                passwort.SetPassword("MasterOne");
                // Debug on at Level_3 with only the main password set.
                passwort.EnableDebug = true;
                passwort.ProtectionLevel = PasswortProtectionLevel.Level_3;
                //IsAdmin
                isAdmin = false;

                man = new AccessManagement(new projectMainStub());
                man._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                man.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (sender, accessMode) =>
                    {
                        isEventAccessModeChangedRaised = true;
                    });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                isReadAccessAllowed = man.CheckAccessDevice(UserActions.ReadErrorLog, passwort, isAdmin);

                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                Assert.IsTrue(isReadAccessAllowed);

                //ReadOnly
                passwort = new PasswortSchutzModul();
                passwort.SetPassword("MasterOne");
                passwort.SetReadOnlyPassword("SlaveOne");
                // Read-only password and debug on, the last Level_3 non-admin combination.
                passwort.EnableDebug = true;
                passwort.ProtectionLevel = PasswortProtectionLevel.Level_3;
                //IsAdmin
                isAdmin = false;

                man = new AccessManagement(new projectMainStub());
                man._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                man.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (sender, accessMode) =>
                    {
                        isEventAccessModeChangedRaised = true;
                    });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                isReadAccessAllowed = man.CheckAccessDevice(UserActions.ReadErrorLog, passwort, isAdmin);

                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // All four non-admin Level_3 combinations end with the same three asserts.
                Assert.IsTrue(isReadAccessAllowed);
            }

            /// <summary>
            /// ReadErrorLog
            /// </summary>
            [Test]
            public void Test_AccessManagement_CheckAccessDevice_ReadErrorLog_Level_3_IsAdmin()
            {
                //Test Level_3
                //--> immer Lesen
                //SlaveOne
                PasswortSchutzModul passwort = new PasswortSchutzModul();
                passwort.SetPassword("MasterOne");
                passwort.EnableDebug = false;
                // Level_3 with admin mirrors the non-admin Level_3 test above, so the admin flag
                // is checked at this level too.
                passwort.ProtectionLevel = PasswortProtectionLevel.Level_3;
                //IsAdmin
                bool isAdmin = true;

                // A fresh manager per scenario, as in every test in this file.
                AccessManagement man = new AccessManagement(new projectMainStub());
                man._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                bool isEventAccessModeChangedRaised = false;
                man.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (sender, accessMode) =>
                    {
                        isEventAccessModeChangedRaised = true;
                    });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                // The call with isAdmin true at Level_3, with only the main password set.
                bool isReadAccessAllowed = man.CheckAccessDevice(UserActions.ReadErrorLog, passwort, isAdmin);

                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                Assert.IsTrue(isReadAccessAllowed);

                //ReadOnly
                passwort = new PasswortSchutzModul();
                passwort.SetPassword("MasterOne");
                // The admin scenario at Level_3 with a read-only password added.
                passwort.SetReadOnlyPassword("SlaveOne");
                passwort.EnableDebug = false;
                passwort.ProtectionLevel = PasswortProtectionLevel.Level_3;
                //IsAdmin
                isAdmin = true;

                man = new AccessManagement(new projectMainStub());
                man._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                man.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (sender, accessMode) =>
                    {
                        isEventAccessModeChangedRaised = true;
                    });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                isReadAccessAllowed = man.CheckAccessDevice(UserActions.ReadErrorLog, passwort, isAdmin);

                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                Assert.IsTrue(isReadAccessAllowed);

                //Test Level_3
                //EnableDebug
                //--> immer Lesen
                //SlaveOne
                passwort = new PasswortSchutzModul();
                passwort.SetPassword("MasterOne");
                // The admin scenario at Level_3 with debug on and no read-only password.
                passwort.EnableDebug = true;
                passwort.ProtectionLevel = PasswortProtectionLevel.Level_3;
                //IsAdmin
                isAdmin = true;

                man = new AccessManagement(new projectMainStub());
                man._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                man.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (sender, accessMode) =>
                    {
                        isEventAccessModeChangedRaised = true;
                    });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                isReadAccessAllowed = man.CheckAccessDevice(UserActions.ReadErrorLog, passwort, isAdmin);

                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                Assert.IsTrue(isReadAccessAllowed);

                // The fourth scenario: read-only password and debug on, admin, at Level_3.
                passwort = new PasswortSchutzModul();
                passwort.SetPassword("MasterOne");
                passwort.SetReadOnlyPassword("SlaveOne");
                passwort.EnableDebug = true;
                passwort.ProtectionLevel = PasswortProtectionLevel.Level_3;
                //IsAdmin
                isAdmin = true;

                man = new AccessManagement(new projectMainStub());
                man._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                isEventAccessModeChangedRaised = false;
                man.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (sender, accessMode) =>
                    {
                        isEventAccessModeChangedRaised = true;
                    });
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                // This final error-log call completes the grid of levels, admin flag, read-only
                // password and debug flag covered in this region.
                isReadAccessAllowed = man.CheckAccessDevice(UserActions.ReadErrorLog, passwort, isAdmin);

                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // The read is granted here too, so no tested ReadErrorLog combination expects a
                // prompt, an event or a refusal.
                Assert.IsTrue(isReadAccessAllowed);
            }

            #endregion ReadErrorLog

            #region ReadHistoryLog

            /// <summary>
            /// ReadHistoryLog
            /// </summary>
            [Test]
            public void Test_AccessManagement_CheckAccessDevice_ReadHistoryLog_Level_0()
            {
                //Test Level_0
                //--> immer Lesen
                PasswortSchutzModul passwort = new PasswortSchutzModul();
                // No main password and no read-only password are set in this history-log scenario.
                // Only the debug flag and the protection level are configured.
                passwort.EnableDebug = false;
                // Level_0 is the only level tested for ReadHistoryLog here, and only without
                // admin.
                passwort.ProtectionLevel = PasswortProtectionLevel.Level_0;
                //IsAdmin
                bool isAdmin = false;

                // The manager is set up exactly as in the error-log tests, so that only the action
                // and the module differ.
                AccessManagement man = new AccessManagement(new projectMainStub());
                man._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
                bool isEventAccessModeChangedRaised = false;
                man.EventAccessModeChanged += new DelegateAccessModeChanged(
                    (sender, accessMode) =>
                    {
                        isEventAccessModeChangedRaised = true;
                    });
                // The static stub flag is cleared before the call, as in every scenario, because
                // it is shared across tests.
                PasswordInputGuiStubTemplate.IsShowDialogCalled = false;

                // The action is ReadHistoryLog; the rest of the call has the same shape as in the
                // error-log tests.
                bool isReadAccessAllowed = man.CheckAccessDevice(UserActions.ReadHistoryLog, passwort, isAdmin);

                Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
                Assert.IsFalse(isEventAccessModeChangedRaised);
                // At Level_0 the history log is readable without a prompt and without an
                // access-mode event.
                Assert.IsTrue(isReadAccessAllowed);
            }

            #endregion ReadHistoryLog

            #endregion AccessDevice
        }
    }
}
