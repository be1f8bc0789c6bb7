using System;
using NUnit.Framework;
using Cyvofen.Fmsc.Modules.Security;
using System.Collections.Generic;
namespace Cyvofen.Fmsc
{
	public
	partial
	class
	AccessManagement:
	IAccessManagement
	{
		private
		partial
		class
		AccessManagementTest
		{
			private
			class
			projectMainStub:
			IMainProjectReadOnlyAccess
			{
				#region IMainProjectReadOnlyAccess implementation
				public
				bool
				ReadOnly
				{
					get;
					set;
				}
				#endregion
			}
			/// <summary>
			/// Covers four setups (master password only, or master plus read-only password, each
			/// with debug off and then on); every case expects ReadHistoryLog at Level_3 with
			/// isAdmin true to pass at once, with no password dialog and no access-mode event.
			/// </summary>
			[Test()]
			public
			void
			Test_AccessManagement_CheckAccessDevice_ReadHistoryLog_Level_3_IsAdmin()
			{
				PasswortSchutzModul psm = new PasswortSchutzModul();
				psm.SetPassword("MasterOne");
				psm.EnableDebug = false;
				psm.ProtectionLevel = PasswortProtectionLevel.Level_3;
				bool isAdmin = true;

				// A fresh AccessManagement for each case keeps event handlers and internal state
				// from carrying over between cases.
				AccessManagement am = new
				AccessManagement(new projectMainStub());
				// Pointing the dialog type at the stub means any attempt to ask for a password is
				// recorded in the stub instead of opening a real window.
				am._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
				bool isEventAccessModeChangedRaised = false;
				am.EventAccessModeChanged += (object sender, PasswordAccessMode accessMode) =>
				{
					isEventAccessModeChangedRaised = true;
				};

				// IsShowDialogCalled is static and shared by every instance, so it must be reset
				// before each call or an earlier case could leak a true into this assertion.
				PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				bool result = am.CheckAccessDevice(UserActions.ReadHistoryLog, psm, isAdmin);
				Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
				Assert.IsFalse(isEventAccessModeChangedRaised);
				Assert.IsTrue(result);

				// Same test but with other passwords:
				psm = new PasswortSchutzModul();
				psm.SetPassword("MasterOne");
				// Adding a read-only password must not change the outcome for an admin reading the
				// history log.
				psm.SetReadOnlyPassword("SlaveOne");
				psm.EnableDebug = false;
				psm.ProtectionLevel = PasswortProtectionLevel.Level_3;
				isAdmin = true;

				am = new
				AccessManagement(new projectMainStub());
				am._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
				isEventAccessModeChangedRaised = false;
				am.EventAccessModeChanged += (object sender, PasswordAccessMode accessMode) =>
				{
					isEventAccessModeChangedRaised = true;
				};

				PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				result = am.CheckAccessDevice(UserActions.ReadHistoryLog, psm, isAdmin);
				Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
				Assert.IsFalse(isEventAccessModeChangedRaised);
				Assert.IsTrue(result);

				// With DEBUG
				psm = new PasswortSchutzModul();
				psm.SetPassword("MasterOne");
				// Debug mode is switched on here, and the admin result is still expected to be
				// unchanged.
				psm.EnableDebug = true;
				psm.ProtectionLevel = PasswortProtectionLevel.Level_3;
				isAdmin = true;

				am = new
				AccessManagement(new projectMainStub());
				am._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
				isEventAccessModeChangedRaised = false;
				am.EventAccessModeChanged += (object sender, PasswordAccessMode accessMode) =>
				{
					isEventAccessModeChangedRaised = true;
				};

				PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				result = am.CheckAccessDevice(UserActions.ReadHistoryLog, psm, isAdmin);
				Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
				Assert.IsFalse(isEventAccessModeChangedRaised);
				Assert.IsTrue(result);
				// Same test but with other passwords:
				psm = new PasswortSchutzModul();
				psm.SetPassword("MasterOne");
				psm.SetReadOnlyPassword("SlaveOne");
				psm.EnableDebug = true;
				psm.ProtectionLevel = PasswortProtectionLevel.Level_3;
				isAdmin = true;

				am = new
				AccessManagement(new projectMainStub());
				am._TypeForPasswordInputDialog = typeof(PasswordInputGuiStubTemplate);
				isEventAccessModeChangedRaised = false;
				am.EventAccessModeChanged += (object sender, PasswordAccessMode accessMode) =>
				{
					isEventAccessModeChangedRaised = true;
				};

				PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				result = am.CheckAccessDevice(UserActions.ReadHistoryLog, psm, isAdmin);
				Assert.IsFalse(PasswordInputGuiStubTemplate.IsShowDialogCalled);
				Assert.IsFalse(isEventAccessModeChangedRaised);
				Assert.IsTrue(result);
				
			}
			/// <summary>
			/// Lock must leave the project read-only whatever its prior state: false becomes true,
			/// and true stays true.
			/// </summary>
			[Test()]
			public
			void
			Test_AccessManagement_Lock()
			{
				projectMainStub mainPrj = new projectMainStub();
				mainPrj.ReadOnly = false;

				AccessManagement am = new
				AccessManagement(mainPrj);
				am.Lock();
				Assert.IsTrue(mainPrj.ReadOnly, "Das MainProject muss nach dem Lock-Aufruf 'gesperrt' sein");

				mainPrj = new projectMainStub();
				mainPrj.ReadOnly = true;

				am = new
				AccessManagement(mainPrj);
				am.Lock();
				Assert.IsTrue(mainPrj.ReadOnly, "Das MainProject muss nach dem Lock-Aufruf weiterhin 'gesperrt' sein");
			}
			/// <summary>
			/// Lock followed by Unlock is expected to bring ReadOnly back to its value before Lock,
			/// so Unlock never frees a project that was already read-only on its own.
			/// </summary>
			[Test()]
			public
			void
			Test_AccessManagement_Unlock()
			{
				projectMainStub mainPrj = new projectMainStub();
				mainPrj.ReadOnly = false;

				AccessManagement am = new
				AccessManagement(mainPrj);
				am.Lock();
				am.Unlock();
				Assert.IsFalse(mainPrj.ReadOnly, "Das MainProject muss weiterhin 'freigegeben' sein");

				mainPrj = new projectMainStub();
				mainPrj.ReadOnly = true;

				am = new
				AccessManagement(mainPrj);
				am.Lock();
				am.Unlock();
				Assert.IsTrue(mainPrj.ReadOnly, "Das MainProject darf nicht 'freigegeben' sein");
			}
		}
		/// <summary>
		/// Identifier strings for the password input dialog texts; as consts they are fixed when
		/// compiled.
		/// </summary>
		private
		struct
		MessageIds
		{
			public
			const
			string
			DeviceAccess = "Cyvofen_Id_Gui_PasswordInput_DeviceAccess";
			public
			const
			string
			DeviceAccessClear = "Cyvofen_Id_Gui_PasswordInput_DeviceAccess_Clear";
			public
			const
			string
			DeviceAccessOpen = "Cyvofen_Id_Gui_PasswordInput_DeviceAccess_Open";
			public
			const
			string
			DeviceAccessSaveProject = "Cyvofen_Id_Gui_PasswordInput_DeviceAccess_SaveProject";
			public
			const
			string
			ProjectAccess = "Cyvofen_Id_Gui_PasswordInput_ProjectAccess";
		}
	}
	/// <summary>
	/// Base for hand-written test doubles of IAccessManagement: every member is virtual and throws
	/// NotSupportedException, so a derived stub overrides only the calls a test expects, and any
	/// other call fails at once.
	/// </summary>
	public
	class
	AccessManagementStubTemplate:
	IAccessManagement
	{
		#region delegates and events

		/// <summary>
		/// Backing field for the event's handler list; it is replaced as a whole and never changed
		/// in place.
		/// </summary>
		private
		AccessManagement.DelegateAccessModeChanged
		pm;

		public
		virtual
		event
		AccessManagement.DelegateAccessModeChanged
		EventAccessModeChanged
		{
			// Lock-free subscribe: it builds a new combined delegate from a snapshot of pm and
			// swaps it in only if pm still holds that snapshot; otherwise another thread changed
			// pm in between and the loop retries with the new value.
			add
			{
				AccessManagement.DelegateAccessModeChanged
				originalMulticastDelegate;
				AccessManagement.DelegateAccessModeChanged
				compareMulticastDelegate;
				do
				{
					originalMulticastDelegate = pm;
					compareMulticastDelegate = (AccessManagement.DelegateAccessModeChanged)Delegate.Combine(originalMulticastDelegate, value);
				}
				while ((object)System.Threading.Interlocked.CompareExchange(ref pm, compareMulticastDelegate, originalMulticastDelegate) != (object)originalMulticastDelegate);
			}
			// Same compare-and-swap loop as add; Delegate.Remove returns the list unchanged when
			// value is not subscribed, so removing a missing handler is harmless.
			remove
			{
				AccessManagement.DelegateAccessModeChanged
				originalMulticastDelegate;
				AccessManagement.DelegateAccessModeChanged
				compareMulticastDelegate;
				do
				{
					originalMulticastDelegate = pm;
					compareMulticastDelegate = (AccessManagement.DelegateAccessModeChanged)Delegate.Remove(originalMulticastDelegate, value);
				}
				while ((object)System.Threading.Interlocked.CompareExchange(ref pm, compareMulticastDelegate, originalMulticastDelegate) != (object)originalMulticastDelegate);
			}
		}


		#endregion
		#region IAccessManagement implementation
		/// <summary>
		/// Throws so that a test using a stub that does not override this member fails loudly
		/// instead of getting a silent default.
		/// </summary>
		public
		virtual
		bool
		CheckAccess(PasswortSchutzModul psm, bool isAdmin)
		{
			throw new
			NotSupportedException();
		}

		public
		virtual
		bool
		CheckAccessDevice(UserActions userAction, PasswortSchutzModul psm, bool isAdmin)
		{
			throw new
			NotSupportedException();
		}
		public
		virtual
		void
		Lock()
		{
			throw new
			NotSupportedException();
		}

		public
		virtual
		void
		SetPreCheckedModeToProject(IMainProjectReadOnlyAccess mainPrj, PasswortSchutzModul psm)
		{
			throw new
			NotSupportedException();
		}
		public
		virtual
		void
		Unlock()
		{
			throw new
			NotSupportedException();
		}
		#endregion
	}
	/// <summary>
	/// Records the arguments of each overridden call in public fields for tests to inspect, and
	/// returns a result preset by the test; Lock and Unlock are not overridden, so they still
	/// throw.
	/// </summary>
	public
	class
	AccessManagementStub:
	AccessManagementStubTemplate
	{
		public
		bool
		Test_IsCheckAccessCalled;
		public
		PasswortSchutzModul
		Test_CheckAccessPsm;
		public
		bool
		Test_CheckAccessIsAdmin;
		/// <summary>
		/// Set by the test before the call; CheckAccess returns it unchanged.
		/// </summary>
		public
		bool
		Test_CheckAccessReturn;
		/// <summary>
		/// Counts calls, so a test can check that SetPreCheckedModeToProject ran exactly once, for
		/// example.
		/// </summary>
		public
		int
		callsToSetPreCheckedModeToProject;
		/// <summary>
		/// Holds only the project from the most recent call; earlier ones are overwritten.
		/// </summary>
		public
		IMainProjectReadOnlyAccess
		mainProjectAtCallTime;
		public
		UserActions
		Test_CheckAccessDeviceUserAction;
		public
		PasswortSchutzModul
		Test_CheckAccessDevicePsm;
		public
		bool
		Test_CheckAccessDeviceReturn;
		#region IAccessManagement implementation
		/// <summary>
		/// Stores psm and isAdmin, raises the called flag, then returns the preset
		/// Test_CheckAccessReturn.
		/// </summary>
		public
		override
		bool
		CheckAccess(PasswortSchutzModul psm, bool isAdmin)
		{
			Test_CheckAccessPsm			= psm;
			Test_CheckAccessIsAdmin		= isAdmin;
			Test_IsCheckAccessCalled	= true;
			return Test_CheckAccessReturn;
		}


		public
		override
		void
		SetPreCheckedModeToProject(IMainProjectReadOnlyAccess project, PasswortSchutzModul psm)
		{
			mainProjectAtCallTime		= project;
			this.callsToSetPreCheckedModeToProject		+= 1;
		}

		/// <summary>
		/// Stores userAction and psm and returns Test_CheckAccessDeviceReturn; isAdmin is not
		/// recorded.
		/// </summary>
		public
		override
		bool
		CheckAccessDevice(UserActions userAction, PasswortSchutzModul psm, bool isAdmin)
		{
			Test_CheckAccessDeviceUserAction = userAction;
			Test_CheckAccessDevicePsm = psm;
			return Test_CheckAccessDeviceReturn;
		}
		#endregion
	}
}
