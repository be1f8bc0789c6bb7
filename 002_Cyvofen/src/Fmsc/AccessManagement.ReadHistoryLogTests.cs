/*
 * Checks that CheckAccessDevice grants UserActions.ReadHistoryLog without a prompt and without
 * raising EventAccessModeChanged. The cases cover protection levels 0 to 3, with the admin flag on
 * and off, with and without a read-only password, and with EnableDebug off and on. Each case
 * builds a fresh PasswortSchutzModul and a fresh AccessManagement over a projectMainStub, points
 * the dialog type at PasswordInputGuiStubTemplate, hooks the event to a local flag and clears the
 * stub's static IsShowDialogCalled before the call. Every case in the file asserts the same
 * outcome: no dialog, no event, access allowed.
 */
using Cyvofen;
using NUnit.Framework;

namespace Cyvofen.Fmsc
{
	public partial class AccessManagement : IAccessManagement
	{
		
		partial class AccessManagementTest
		{
			
			/// <summary>
			/// Covers the unprotected level with the admin flag set. It is the only case in the
			/// file whose module gets no password at all, so the check must allow the read with
			/// nothing to compare against.
			/// </summary>
			[Test()]
			public void Test_AccessManagement_CheckAccessDevice_ReadHistoryLog_Level_0_IsAdmin ()
			{
				// A new module for each case keeps passwords, level and debug settings from
				// another case out of the check.
				Modules.Security.PasswortSchutzModul passwordProtectionData = new Modules.Security.PasswortSchutzModul();
				//no password is set.
				passwordProtectionData.EnableDebug = false;
				// The level is set explicitly instead of relying on the constructor's default, so
				// the case stays at Level_0 whatever that default is.
				passwordProtectionData.ProtectionLevel = Modules.Security.PasswortProtectionLevel.Level_0;
				// Passed to CheckAccessDevice as its third argument; this method only tries true.
				bool check_if_curr_user_is_admin = true;
				
				// A fresh instance for each case means that no state kept by an earlier
				// CheckAccessDevice call on another instance can change this result.
				AccessManagement accessM = new AccessManagement(new projectMainStub());
				// The field holds a Type rather than an object. Setting it to the stub class means
				// any password prompt the check tried to open would go to
				// PasswordInputGuiStubTemplate, whose static flag the test reads afterwards.
				accessM._TypeForPasswordInputDialog = typeof (Modules.Security.PasswordInputGuiStubTemplate);
				// Starts false so that only a raise during the call below can make the assertion
				// fail.
				bool is_event_accessmodechanged_raised = false;
				// The anonymous delegate captures the local variable itself, not a copy of its
				// value, so a raise inside CheckAccessDevice flips the same bool the assertion
				// reads.
				accessM.EventAccessModeChanged += delegate(object sender, Modules.Security.PasswordAccessMode accessMode) {
					is_event_accessmodechanged_raised = true;
				};
				
				// IsShowDialogCalled is static, so it outlives every instance and every test in
				// this class. Clearing it right before the call keeps a value left by an earlier
				// case from deciding the assertion.
				Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				// The action under test is ReadHistoryLog in every case. The module and the admin
				// flag are the inputs that change from case to case.
				bool resultAccessAllowed = accessM.CheckAccessDevice(UserActions.ReadHistoryLog, passwordProtectionData, check_if_curr_user_is_admin);
				
				// NUnit stops at the first failed assert, so the order dialog, event, result
				// reports the first side effect that went wrong before the return value.
				Assert.IsFalse(Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled);
				Assert.IsFalse(is_event_accessmodechanged_raised);
				Assert.IsTrue(resultAccessAllowed);
				
			}
			
			/// <summary>
			/// Runs four cases at Level_1 without the admin flag, varying two inputs. Traced: main
			/// password with debug off, both passwords with debug off, main password with debug on,
			/// both passwords with debug on. All four must return true with no dialog and no event.
			/// </summary>
			[Test()]
			public void Test_AccessManagement_CheckAccessDevice_ReadHistoryLog_Level_1 ()
			{
				Modules.Security.PasswortSchutzModul passwordProtectionData = new Modules.Security.PasswortSchutzModul();
				// Only the main password is set, so this first case has no read-only password.
				passwordProtectionData.SetPassword("MasterOne");
				passwordProtectionData.EnableDebug = false;
				passwordProtectionData.ProtectionLevel = Modules.Security.PasswortProtectionLevel.Level_1;
				// With the admin flag false, the fresh module is the only input that shapes the
				// result.
				bool check_if_curr_user_is_admin = false;
				
				// Same setup as in the method above. Only the module and the admin flag differ.
				AccessManagement accessM = new AccessManagement(new projectMainStub());
				accessM._TypeForPasswordInputDialog = typeof (Modules.Security.PasswordInputGuiStubTemplate);
				bool is_event_accessmodechanged_raised = false;
				accessM.EventAccessModeChanged += delegate(object sender, Modules.Security.PasswordAccessMode accessMode) {
					is_event_accessmodechanged_raised = true;
				};
				
				Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				bool resultAccessAllowed = accessM.CheckAccessDevice(UserActions.ReadHistoryLog, passwordProtectionData, check_if_curr_user_is_admin);
				
				// A password is set, yet no dialog may appear. The test fixes that reading the
				// history log at Level_1 does not ask for a login.
				Assert.IsFalse(Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled);
				Assert.IsFalse(is_event_accessmodechanged_raised);
				Assert.IsTrue(resultAccessAllowed);
				
				// Second case: a read-only password is added beside the main one, and the expected
				// outcome stays the same.
				passwordProtectionData = new Modules.Security.PasswortSchutzModul();
				passwordProtectionData.SetPassword("MasterOne");
				passwordProtectionData.SetReadOnlyPassword("SlaveOne");
				passwordProtectionData.EnableDebug = false;
				passwordProtectionData.ProtectionLevel = Modules.Security.PasswortProtectionLevel.Level_1;
				check_if_curr_user_is_admin = false;
				
				// Rebuilt instead of reused, so anything the first instance kept after its call
				// cannot affect this case.
				accessM = new AccessManagement(new projectMainStub());
				accessM._TypeForPasswordInputDialog = typeof (Modules.Security.PasswordInputGuiStubTemplate);
				// The earlier handler captures this same variable but is attached to the discarded
				// instance. Only the new subscription below can fire during this call, and that
				// holds only as long as the old instance is not used again.
				is_event_accessmodechanged_raised = false;
				accessM.EventAccessModeChanged += delegate(object sender, Modules.Security.PasswordAccessMode accessMode) {
					is_event_accessmodechanged_raised = true;
				};
				
				// Cleared again because the flag is shared by every case and every test in this
				// class.
				Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				resultAccessAllowed = accessM.CheckAccessDevice(UserActions.ReadHistoryLog, passwordProtectionData, check_if_curr_user_is_admin);
				
				Assert.IsFalse(Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled);
				Assert.IsFalse(is_event_accessmodechanged_raised);
				Assert.IsTrue(resultAccessAllowed);
				
				passwordProtectionData = new Modules.Security.PasswortSchutzModul();
				passwordProtectionData.SetPassword("MasterOne");
				// Third case: EnableDebug is on with only the main password. The read must still
				// pass unprompted, so debug mode adds no prompt for this action at this level.
				passwordProtectionData.EnableDebug = true;
				passwordProtectionData.ProtectionLevel = Modules.Security.PasswortProtectionLevel.Level_1;
				check_if_curr_user_is_admin = false;
				
				accessM = new AccessManagement(new projectMainStub());
				accessM._TypeForPasswordInputDialog = typeof (Modules.Security.PasswordInputGuiStubTemplate);
				is_event_accessmodechanged_raised = false;
				accessM.EventAccessModeChanged += delegate(object sender, Modules.Security.PasswordAccessMode accessMode) {
					is_event_accessmodechanged_raised = true;
				};
				
				Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				// Same call as in the earlier cases. Only the module's debug flag differs from the
				// first case.
				resultAccessAllowed = accessM.CheckAccessDevice(UserActions.ReadHistoryLog, passwordProtectionData, check_if_curr_user_is_admin);
				
				Assert.IsFalse(Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled);
				Assert.IsFalse(is_event_accessmodechanged_raised);
				Assert.IsTrue(resultAccessAllowed);
				
				// Fourth case: both passwords with debug on. This completes the two-by-two grid of
				// read-only password and debug flag at Level_1.
				passwordProtectionData = new Modules.Security.PasswortSchutzModul();
				passwordProtectionData.SetPassword("MasterOne");
				passwordProtectionData.SetReadOnlyPassword("SlaveOne");
				passwordProtectionData.EnableDebug = true;
				passwordProtectionData.ProtectionLevel = Modules.Security.PasswortProtectionLevel.Level_1;
				check_if_curr_user_is_admin = false;
				
				// A fresh instance again, so the three earlier calls leave nothing behind for this
				// one.
				accessM = new AccessManagement(new projectMainStub());
				accessM._TypeForPasswordInputDialog = typeof (Modules.Security.PasswordInputGuiStubTemplate);
				is_event_accessmodechanged_raised = false;
				accessM.EventAccessModeChanged += delegate(object sender, Modules.Security.PasswordAccessMode accessMode) {
					is_event_accessmodechanged_raised = true;
				};
				
				Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				resultAccessAllowed = accessM.CheckAccessDevice(UserActions.ReadHistoryLog, passwordProtectionData, check_if_curr_user_is_admin);
				
				// If a prompt were shown here, the failure would point at the combination of
				// read-only password and debug mode rather than at either one alone.
				Assert.IsFalse(Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled);
				Assert.IsFalse(is_event_accessmodechanged_raised);
				Assert.IsTrue(resultAccessAllowed);
				
			}
			
			/// <summary>
			/// Repeats the Level_1 grid with the admin flag true. The expected outcome matches the
			/// non-admin method case for case, so the flag changes nothing for this action at this
			/// level.
			/// </summary>
			[Test()]
			public void Test_AccessManagement_CheckAccessDevice_ReadHistoryLog_Level_1_IsAdmin ()
			{
				Modules.Security.PasswortSchutzModul passwordProtectionData = new Modules.Security.PasswortSchutzModul();
				passwordProtectionData.SetPassword("MasterOne");
				passwordProtectionData.EnableDebug = false;
				passwordProtectionData.ProtectionLevel = Modules.Security.PasswortProtectionLevel.Level_1;
				// True for each of the four cases below. It is reassigned in every block even
				// though the value never changes, so each block reads on its own.
				bool check_if_curr_user_is_admin = true;
				
				AccessManagement accessM = new AccessManagement(new projectMainStub());
				accessM._TypeForPasswordInputDialog = typeof (Modules.Security.PasswordInputGuiStubTemplate);
				bool is_event_accessmodechanged_raised = false;
				accessM.EventAccessModeChanged += delegate(object sender, Modules.Security.PasswordAccessMode accessMode) {
					is_event_accessmodechanged_raised = true;
				};
				
				Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				// The first case has only the main password and debug off, as in the non-admin
				// method.
				bool resultAccessAllowed = accessM.CheckAccessDevice(UserActions.ReadHistoryLog, passwordProtectionData, check_if_curr_user_is_admin);
				
				Assert.IsFalse(Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled);
				Assert.IsFalse(is_event_accessmodechanged_raised);
				Assert.IsTrue(resultAccessAllowed);
				
				// Second case: both passwords with debug off, admin flag still set.
				passwordProtectionData = new Modules.Security.PasswortSchutzModul();
				passwordProtectionData.SetPassword("MasterOne");
				passwordProtectionData.SetReadOnlyPassword("SlaveOne");
				passwordProtectionData.EnableDebug = false;
				passwordProtectionData.ProtectionLevel = Modules.Security.PasswortProtectionLevel.Level_1;
				check_if_curr_user_is_admin = true;
				
				accessM = new AccessManagement(new projectMainStub());
				accessM._TypeForPasswordInputDialog = typeof (Modules.Security.PasswordInputGuiStubTemplate);
				is_event_accessmodechanged_raised = false;
				accessM.EventAccessModeChanged += delegate(object sender, Modules.Security.PasswordAccessMode accessMode) {
					is_event_accessmodechanged_raised = true;
				};
				
				Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				resultAccessAllowed = accessM.CheckAccessDevice(UserActions.ReadHistoryLog, passwordProtectionData, check_if_curr_user_is_admin);
				
				Assert.IsFalse(Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled);
				Assert.IsFalse(is_event_accessmodechanged_raised);
				Assert.IsTrue(resultAccessAllowed);
				
				// Third case: main password only with debug on.
				passwordProtectionData = new Modules.Security.PasswortSchutzModul();
				passwordProtectionData.SetPassword("MasterOne");
				passwordProtectionData.EnableDebug = true;
				passwordProtectionData.ProtectionLevel = Modules.Security.PasswortProtectionLevel.Level_1;
				check_if_curr_user_is_admin = true;
				
				accessM = new AccessManagement(new projectMainStub());
				accessM._TypeForPasswordInputDialog = typeof (Modules.Security.PasswordInputGuiStubTemplate);
				is_event_accessmodechanged_raised = false;
				accessM.EventAccessModeChanged += delegate(object sender, Modules.Security.PasswordAccessMode accessMode) {
					is_event_accessmodechanged_raised = true;
				};
				
				Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				// Debug on together with the admin flag must still skip the dialog and leave the
				// access mode event silent.
				resultAccessAllowed = accessM.CheckAccessDevice(UserActions.ReadHistoryLog, passwordProtectionData, check_if_curr_user_is_admin);
				
				Assert.IsFalse(Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled);
				Assert.IsFalse(is_event_accessmodechanged_raised);
				Assert.IsTrue(resultAccessAllowed);
				
				// Fourth case: both passwords with debug on, admin flag set.
				passwordProtectionData = new Modules.Security.PasswortSchutzModul();
				passwordProtectionData.SetPassword("MasterOne");
				passwordProtectionData.SetReadOnlyPassword("SlaveOne");
				passwordProtectionData.EnableDebug = true;
				passwordProtectionData.ProtectionLevel = Modules.Security.PasswortProtectionLevel.Level_1;
				check_if_curr_user_is_admin = true;
				
				accessM = new AccessManagement(new projectMainStub());
				accessM._TypeForPasswordInputDialog = typeof (Modules.Security.PasswordInputGuiStubTemplate);
				is_event_accessmodechanged_raised = false;
				accessM.EventAccessModeChanged += delegate(object sender, Modules.Security.PasswordAccessMode accessMode) {
					is_event_accessmodechanged_raised = true;
				};
				
				Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				// Last Level_1 call. Together with the method above, all eight combinations of
				// admin flag, read-only password and debug flag allow the read.
				resultAccessAllowed = accessM.CheckAccessDevice(UserActions.ReadHistoryLog, passwordProtectionData, check_if_curr_user_is_admin);
				
				Assert.IsFalse(Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled);
				Assert.IsFalse(is_event_accessmodechanged_raised);
				Assert.IsTrue(resultAccessAllowed);
				
			}
			
			/// <summary>
			/// Four cases at Level_2 without the admin flag, in the same order as at Level_1.
			/// </summary>
			[Test()]
			public void Test_AccessManagement_CheckAccessDevice_ReadHistoryLog_Level_2 ()
			{
				Modules.Security.PasswortSchutzModul passwordProtectionData = new Modules.Security.PasswortSchutzModul();
				passwordProtectionData.SetPassword("MasterOne");
				passwordProtectionData.EnableDebug = false;
				// The level is the only change from the Level_1 method. Passwords, debug flag and
				// assertions match case for case.
				passwordProtectionData.ProtectionLevel = Modules.Security.PasswortProtectionLevel.Level_2;
				bool check_if_curr_user_is_admin = false;
				
				AccessManagement accessM = new AccessManagement(new projectMainStub());
				accessM._TypeForPasswordInputDialog = typeof (Modules.Security.PasswordInputGuiStubTemplate);
				bool is_event_accessmodechanged_raised = false;
				accessM.EventAccessModeChanged += delegate(object sender, Modules.Security.PasswordAccessMode accessMode) {
					is_event_accessmodechanged_raised = true;
				};
				
				Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				// Even at the higher level the read must pass without a prompt, so the level alone
				// does not gate this action.
				bool resultAccessAllowed = accessM.CheckAccessDevice(UserActions.ReadHistoryLog, passwordProtectionData, check_if_curr_user_is_admin);
				
				Assert.IsFalse(Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled);
				Assert.IsFalse(is_event_accessmodechanged_raised);
				Assert.IsTrue(resultAccessAllowed);
				
				// Second case: the read-only password is added, debug still off.
				passwordProtectionData = new Modules.Security.PasswortSchutzModul();
				passwordProtectionData.SetPassword("MasterOne");
				passwordProtectionData.SetReadOnlyPassword("SlaveOne");
				passwordProtectionData.EnableDebug = false;
				passwordProtectionData.ProtectionLevel = Modules.Security.PasswortProtectionLevel.Level_2;
				check_if_curr_user_is_admin = false;
				
				accessM = new AccessManagement(new projectMainStub());
				accessM._TypeForPasswordInputDialog = typeof (Modules.Security.PasswordInputGuiStubTemplate);
				is_event_accessmodechanged_raised = false;
				accessM.EventAccessModeChanged += delegate(object sender, Modules.Security.PasswordAccessMode accessMode) {
					is_event_accessmodechanged_raised = true;
				};
				
				Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				resultAccessAllowed = accessM.CheckAccessDevice(UserActions.ReadHistoryLog, passwordProtectionData, check_if_curr_user_is_admin);
				
				Assert.IsFalse(Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled);
				Assert.IsFalse(is_event_accessmodechanged_raised);
				Assert.IsTrue(resultAccessAllowed);
				
				// Third case: main password only, debug on.
				passwordProtectionData = new Modules.Security.PasswortSchutzModul();
				passwordProtectionData.SetPassword("MasterOne");
				passwordProtectionData.EnableDebug = true;
				passwordProtectionData.ProtectionLevel = Modules.Security.PasswortProtectionLevel.Level_2;
				check_if_curr_user_is_admin = false;
				
				accessM = new AccessManagement(new projectMainStub());
				accessM._TypeForPasswordInputDialog = typeof (Modules.Security.PasswordInputGuiStubTemplate);
				is_event_accessmodechanged_raised = false;
				accessM.EventAccessModeChanged += delegate(object sender, Modules.Security.PasswordAccessMode accessMode) {
					is_event_accessmodechanged_raised = true;
				};
				
				Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				// Same expectation as with debug off. A prompt here would show that debug mode
				// changes the outcome at Level_2.
				resultAccessAllowed = accessM.CheckAccessDevice(UserActions.ReadHistoryLog, passwordProtectionData, check_if_curr_user_is_admin);
				
				Assert.IsFalse(Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled);
				Assert.IsFalse(is_event_accessmodechanged_raised);
				Assert.IsTrue(resultAccessAllowed);
				
				// Fourth case: both passwords with debug on.
				passwordProtectionData = new Modules.Security.PasswortSchutzModul();
				passwordProtectionData.SetPassword("MasterOne");
				passwordProtectionData.SetReadOnlyPassword("SlaveOne");
				passwordProtectionData.EnableDebug = true;
				passwordProtectionData.ProtectionLevel = Modules.Security.PasswortProtectionLevel.Level_2;
				check_if_curr_user_is_admin = false;
				
				accessM = new AccessManagement(new projectMainStub());
				accessM._TypeForPasswordInputDialog = typeof (Modules.Security.PasswordInputGuiStubTemplate);
				is_event_accessmodechanged_raised = false;
				accessM.EventAccessModeChanged += delegate(object sender, Modules.Security.PasswordAccessMode accessMode) {
					is_event_accessmodechanged_raised = true;
				};
				
				Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				// Closes the non-admin grid at Level_2. All four combinations must allow the read.
				resultAccessAllowed = accessM.CheckAccessDevice(UserActions.ReadHistoryLog, passwordProtectionData, check_if_curr_user_is_admin);
				
				Assert.IsFalse(Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled);
				Assert.IsFalse(is_event_accessmodechanged_raised);
				Assert.IsTrue(resultAccessAllowed);
				
			}
			
			/// <summary>
			/// The Level_2 grid with the admin flag true. The expected outcome is again identical
			/// to the non-admin run.
			/// </summary>
			[Test()]
			public void Test_AccessManagement_CheckAccessDevice_ReadHistoryLog_Level_2_IsAdmin ()
			{
				Modules.Security.PasswortSchutzModul passwordProtectionData = new Modules.Security.PasswortSchutzModul();
				passwordProtectionData.SetPassword("MasterOne");
				passwordProtectionData.EnableDebug = false;
				passwordProtectionData.ProtectionLevel = Modules.Security.PasswortProtectionLevel.Level_2;
				// True in all four cases of this method.
				bool check_if_curr_user_is_admin = true;
				
				AccessManagement accessM = new AccessManagement(new projectMainStub());
				accessM._TypeForPasswordInputDialog = typeof (Modules.Security.PasswordInputGuiStubTemplate);
				bool is_event_accessmodechanged_raised = false;
				accessM.EventAccessModeChanged += delegate(object sender, Modules.Security.PasswordAccessMode accessMode) {
					is_event_accessmodechanged_raised = true;
				};
				
				Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				// Main password only, debug off, admin flag set.
				bool resultAccessAllowed = accessM.CheckAccessDevice(UserActions.ReadHistoryLog, passwordProtectionData, check_if_curr_user_is_admin);
				
				Assert.IsFalse(Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled);
				Assert.IsFalse(is_event_accessmodechanged_raised);
				Assert.IsTrue(resultAccessAllowed);
				
				// Second case: both passwords, debug off.
				passwordProtectionData = new Modules.Security.PasswortSchutzModul();
				passwordProtectionData.SetPassword("MasterOne");
				passwordProtectionData.SetReadOnlyPassword("SlaveOne");
				passwordProtectionData.EnableDebug = false;
				passwordProtectionData.ProtectionLevel = Modules.Security.PasswortProtectionLevel.Level_2;
				check_if_curr_user_is_admin = true;
				
				accessM = new AccessManagement(new projectMainStub());
				accessM._TypeForPasswordInputDialog = typeof (Modules.Security.PasswordInputGuiStubTemplate);
				is_event_accessmodechanged_raised = false;
				accessM.EventAccessModeChanged += delegate(object sender, Modules.Security.PasswordAccessMode accessMode) {
					is_event_accessmodechanged_raised = true;
				};
				
				Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				resultAccessAllowed = accessM.CheckAccessDevice(UserActions.ReadHistoryLog, passwordProtectionData, check_if_curr_user_is_admin);
				
				Assert.IsFalse(Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled);
				Assert.IsFalse(is_event_accessmodechanged_raised);
				Assert.IsTrue(resultAccessAllowed);
				
				// Third case: main password only, debug on.
				passwordProtectionData = new Modules.Security.PasswortSchutzModul();
				passwordProtectionData.SetPassword("MasterOne");
				passwordProtectionData.EnableDebug = true;
				passwordProtectionData.ProtectionLevel = Modules.Security.PasswortProtectionLevel.Level_2;
				check_if_curr_user_is_admin = true;
				
				accessM = new AccessManagement(new projectMainStub());
				accessM._TypeForPasswordInputDialog = typeof (Modules.Security.PasswordInputGuiStubTemplate);
				is_event_accessmodechanged_raised = false;
				accessM.EventAccessModeChanged += delegate(object sender, Modules.Security.PasswordAccessMode accessMode) {
					is_event_accessmodechanged_raised = true;
				};
				
				Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				// The admin flag and debug mode are both on. The assertions still require no
				// dialog and no event.
				resultAccessAllowed = accessM.CheckAccessDevice(UserActions.ReadHistoryLog, passwordProtectionData, check_if_curr_user_is_admin);
				
				Assert.IsFalse(Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled);
				Assert.IsFalse(is_event_accessmodechanged_raised);
				Assert.IsTrue(resultAccessAllowed);
				
				// Fourth case: both passwords, debug on.
				passwordProtectionData = new Modules.Security.PasswortSchutzModul();
				passwordProtectionData.SetPassword("MasterOne");
				passwordProtectionData.SetReadOnlyPassword("SlaveOne");
				passwordProtectionData.EnableDebug = true;
				passwordProtectionData.ProtectionLevel = Modules.Security.PasswortProtectionLevel.Level_2;
				check_if_curr_user_is_admin = true;
				
				accessM = new AccessManagement(new projectMainStub());
				accessM._TypeForPasswordInputDialog = typeof (Modules.Security.PasswordInputGuiStubTemplate);
				is_event_accessmodechanged_raised = false;
				accessM.EventAccessModeChanged += delegate(object sender, Modules.Security.PasswordAccessMode accessMode) {
					is_event_accessmodechanged_raised = true;
				};
				
				Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				// Last Level_2 call. Admin and non-admin runs together cover eight combinations at
				// this level.
				resultAccessAllowed = accessM.CheckAccessDevice(UserActions.ReadHistoryLog, passwordProtectionData, check_if_curr_user_is_admin);
				
				Assert.IsFalse(Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled);
				Assert.IsFalse(is_event_accessmodechanged_raised);
				Assert.IsTrue(resultAccessAllowed);
				
			}
			
			/// <summary>
			/// Level_3 is the highest level set in this file. This method runs the same four-case
			/// grid without the admin flag.
			/// </summary>
			[Test()]
			public void Test_AccessManagement_CheckAccessDevice_ReadHistoryLog_Level_3 ()
			{
				Modules.Security.PasswortSchutzModul passwordProtectionData = new Modules.Security.PasswortSchutzModul();
				passwordProtectionData.SetPassword("MasterOne");
				passwordProtectionData.EnableDebug = false;
				// Only the level differs from the Level_2 non-admin method.
				passwordProtectionData.ProtectionLevel = Modules.Security.PasswortProtectionLevel.Level_3;
				bool check_if_curr_user_is_admin = false;
				
				AccessManagement accessM = new AccessManagement(new projectMainStub());
				accessM._TypeForPasswordInputDialog = typeof (Modules.Security.PasswordInputGuiStubTemplate);
				bool is_event_accessmodechanged_raised = false;
				accessM.EventAccessModeChanged += delegate(object sender, Modules.Security.PasswordAccessMode accessMode) {
					is_event_accessmodechanged_raised = true;
				};
				
				Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				// First case: main password only, debug off. It is expected to pass unprompted, as
				// at the lower levels.
				bool resultAccessAllowed = accessM.CheckAccessDevice(UserActions.ReadHistoryLog, passwordProtectionData, check_if_curr_user_is_admin);
				
				Assert.IsFalse(Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled);
				Assert.IsFalse(is_event_accessmodechanged_raised);
				Assert.IsTrue(resultAccessAllowed);
				
				// Second case: the read-only password is added, debug off.
				passwordProtectionData = new Modules.Security.PasswortSchutzModul();
				passwordProtectionData.SetPassword("MasterOne");
				passwordProtectionData.SetReadOnlyPassword("SlaveOne");
				passwordProtectionData.EnableDebug = false;
				passwordProtectionData.ProtectionLevel = Modules.Security.PasswortProtectionLevel.Level_3;
				check_if_curr_user_is_admin = false;
				
				accessM = new AccessManagement(new projectMainStub());
				accessM._TypeForPasswordInputDialog = typeof (Modules.Security.PasswordInputGuiStubTemplate);
				is_event_accessmodechanged_raised = false;
				accessM.EventAccessModeChanged += delegate(object sender, Modules.Security.PasswordAccessMode accessMode) {
					is_event_accessmodechanged_raised = true;
				};
				
				Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				resultAccessAllowed = accessM.CheckAccessDevice(UserActions.ReadHistoryLog, passwordProtectionData, check_if_curr_user_is_admin);
				
				Assert.IsFalse(Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled);
				Assert.IsFalse(is_event_accessmodechanged_raised);
				Assert.IsTrue(resultAccessAllowed);
				
				// Third case: main password only, debug on.
				passwordProtectionData = new Modules.Security.PasswortSchutzModul();
				passwordProtectionData.SetPassword("MasterOne");
				passwordProtectionData.EnableDebug = true;
				passwordProtectionData.ProtectionLevel = Modules.Security.PasswortProtectionLevel.Level_3;
				check_if_curr_user_is_admin = false;
				
				accessM = new AccessManagement(new projectMainStub());
				accessM._TypeForPasswordInputDialog = typeof (Modules.Security.PasswordInputGuiStubTemplate);
				is_event_accessmodechanged_raised = false;
				accessM.EventAccessModeChanged += delegate(object sender, Modules.Security.PasswordAccessMode accessMode) {
					is_event_accessmodechanged_raised = true;
				};
				
				Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				// Debug on at Level_3 must still return true with no dialog.
				resultAccessAllowed = accessM.CheckAccessDevice(UserActions.ReadHistoryLog, passwordProtectionData, check_if_curr_user_is_admin);
				
				Assert.IsFalse(Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled);
				Assert.IsFalse(is_event_accessmodechanged_raised);
				Assert.IsTrue(resultAccessAllowed);
				
				// Fourth and final case in the file: Level_3, both passwords, debug on, no admin
				// flag.
				passwordProtectionData = new Modules.Security.PasswortSchutzModul();
				passwordProtectionData.SetPassword("MasterOne");
				passwordProtectionData.SetReadOnlyPassword("SlaveOne");
				passwordProtectionData.EnableDebug = true;
				passwordProtectionData.ProtectionLevel = Modules.Security.PasswortProtectionLevel.Level_3;
				check_if_curr_user_is_admin = false;
				
				accessM = new AccessManagement(new projectMainStub());
				accessM._TypeForPasswordInputDialog = typeof (Modules.Security.PasswordInputGuiStubTemplate);
				is_event_accessmodechanged_raised = false;
				accessM.EventAccessModeChanged += delegate(object sender, Modules.Security.PasswordAccessMode accessMode) {
					is_event_accessmodechanged_raised = true;
				};
				
				Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				// Like every other call in the file, this one must return true without opening the
				// dialog or raising EventAccessModeChanged.
				resultAccessAllowed = accessM.CheckAccessDevice(UserActions.ReadHistoryLog, passwordProtectionData, check_if_curr_user_is_admin);
				
				Assert.IsFalse(Modules.Security.PasswordInputGuiStubTemplate.IsShowDialogCalled);
				Assert.IsFalse(is_event_accessmodechanged_raised);
				Assert.IsTrue(resultAccessAllowed);
				
			}
		}
	}
}
