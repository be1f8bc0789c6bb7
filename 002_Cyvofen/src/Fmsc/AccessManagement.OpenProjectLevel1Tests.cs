#region using

using System.Windows;
using Cyvofen.Fmsc.Modules.Security;
#endregion // using

namespace Cyvofen.Fmsc
{
	/// <summary>
	/// Verwaltet den Zugriff auf das Ladeprojekt
	/// </summary>
	public partial class AccessManagement : IAccessManagement
	{
		#region AccessManagementTest
	
#if NUNIT
		private partial class AccessManagementTest
		{		
			#region Tests
			#region CheckAccess

			/// <summary>
			/// öffnen eines Projektes mit folgenden Konstellationen:
			/// Passwortsystem 1
			/// Master-Passwort ohne und mit SlavePassword, DebugOnly=true;
			/// Debughinweis kommt ctrl+D wird nicht gedrückt
			/// wird penutzt für den Menüpunkt: Lade-Projekt > Öffnen (frei)!
			/// </summary>
			[NUnit.Framework.TestAttribute]
			public void Test_AccessManagement_CheckAccess_OpenProject_Level_1_MinDebugOnly()
			{
				#region Vorbereitung
				//   Passwortmodul
				PasswortSchutzModul passwortModul = new PasswortSchutzModul();
				passwortModul.SetPassword("MasterOne");
				passwortModul.EnableDebug = true;
				passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_1;

				//   isAdmin
				bool isAdmin = false;

				//   ProjectMainStub
				AccessManagementTest.projectMainStub projectMainStub = new projectMainStub();

				//   AccessManagement
				AccessManagement accessManagement = new AccessManagement(projectMainStub);
				//      Typ für die Passworteingabe vorgeben (GTI mit auto-response)
				accessManagement._TypeForPasswordInputDialog
					= typeof(PasswordInputGuiStubTemplate);
				//      EventAccessModeChanges prüfen
				bool isEventAccessModeChangedRaised = false;
				accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
					delegate(
						object sender,
						PasswordAccessMode accessMode)
					{
						isEventAccessModeChangedRaised = true;
					});

				#endregion // Vorbereitung

				// Prüfen auf Ziel: User will abbrechen
				#region Test: User will abbrechen
				// Vorbereitung
				PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				PasswordInputGuiStubTemplate.UserInput =
					PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
				bool readOnlySaved = projectMainStub.ReadOnly;
				// Check
				bool retVal = accessManagement.CheckAccess(passwortModul, isAdmin);
				// Prüfen Passworteingabe
				NUnit.Framework.Assert.IsTrue(
					PasswordInputGuiStubTemplate.IsShowDialogCalled);
				// Prüfen EventAccessMode wird nicht geworfen
				NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
				// Check muss false zurückgeben, weil User abgebrochen hat
				NUnit.Framework.Assert.IsFalse(retVal);
				// Prüfen alter Zustand nicht geändert
				NUnit.Framework.Assert.AreEqual(readOnlySaved, projectMainStub.ReadOnly);

				#endregion // Test: User will abbrechen

				// Prüfen auf Ziel: Vollzugriff
				#region Test: Vollzugriff

				// neue Vorbereitung
				passwortModul = new PasswortSchutzModul();
				passwortModul.SetPassword("MasterOne");
				passwortModul.EnableDebug = true;
				passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_1;

				isAdmin = false;

				projectMainStub = new projectMainStub();

				accessManagement = new AccessManagement(projectMainStub);
				accessManagement._TypeForPasswordInputDialog
					= typeof(PasswordInputGuiStubTemplate);
				isEventAccessModeChangedRaised = false;
				accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
					delegate(
						object sender,
						PasswordAccessMode accessMode)
					{
						NUnit.Framework.Assert.AreEqual(
							PasswordAccessMode.FullAccess,
							accessMode);
						isEventAccessModeChangedRaised = true;
					});

				PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				PasswordInputGuiStubTemplate.UserInput =
					PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
				// Check
				retVal = accessManagement.CheckAccess(passwortModul, isAdmin);
				// Prüfen Passworteingabe
				NUnit.Framework.Assert.IsTrue(
					PasswordInputGuiStubTemplate.IsShowDialogCalled);
				// Prüfen EventAccessMode wird nicht geworfen
				NUnit.Framework.Assert.IsFalse(
					isEventAccessModeChangedRaised);
				// Check muss true zurückgeben, auch wenn User 'Vollzugriff' eingegeben hat
				NUnit.Framework.Assert.IsTrue(retVal);
				// Prüfen vollzugriff ist richtig gesetzt
				NUnit.Framework.Assert.IsFalse(projectMainStub.ReadOnly);

				// vorher setzen auf schreibgeschützt
				projectMainStub.ReadOnly = true;
				// Prüfen Modus-Setzen 'Vollzugriff'
				accessManagement.SetPreCheckedModeToProject(projectMainStub, passwortModul);
				NUnit.Framework.Assert.IsFalse(projectMainStub.ReadOnly);
				#endregion // Test: Vollzugriff

				// Prüfen auf Ziel: debuOnly
				#region Test: nur Master-Passwort, req debugOnly
				// neue Vorbereitung
				passwortModul = new PasswortSchutzModul();
				passwortModul.SetPassword("MasterOne");
				passwortModul.EnableDebug = true;
				passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_1;

				isAdmin = false;

				projectMainStub = new projectMainStub();

				accessManagement = new AccessManagement(projectMainStub);
				accessManagement._TypeForPasswordInputDialog
					= typeof(PasswordInputGuiStubTemplate);
				isEventAccessModeChangedRaised = false;
				accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
					delegate(
						object sender,
						PasswordAccessMode accessMode)
					{
						NUnit.Framework.Assert.AreEqual(
							PasswordAccessMode.DebugOnly,
							accessMode);
						isEventAccessModeChangedRaised = true;
					});

				PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				PasswordInputGuiStubTemplate.UserInput =
					PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndDebugOnly;
				// Check
				retVal = accessManagement.CheckAccess(passwortModul, isAdmin);
				// Prüfen Passworteingabe
				NUnit.Framework.Assert.IsTrue(
					PasswordInputGuiStubTemplate.IsShowDialogCalled);
				// Prüfen EventAccessMode wird nicht geworfen
				NUnit.Framework.Assert.IsFalse(
					isEventAccessModeChangedRaised);
				// Check muss true zurückgeben, wenn User 'DebugOnly' eingegeben hat
				NUnit.Framework.Assert.IsTrue(retVal);
				// Prüfen alter Zustand nicht geändert
				NUnit.Framework.Assert.IsFalse(projectMainStub.ReadOnly);

				// vorher setzen auf vollzugriff
				projectMainStub.ReadOnly = false;
				// Prüfen Modus-Setzen 'DebugOnly'
				accessManagement.SetPreCheckedModeToProject(projectMainStub, passwortModul);
				NUnit.Framework.Assert.IsTrue(projectMainStub.ReadOnly);

				#endregion // Test: nur Master-Passwort, req debugOnly

				// Prüfen auf Ziel: User will abbrechen, mit Slave-Passwort
				#region Test: Master- und Slave-Passwort, User will abbrechen
				// neue Vorbereitung
				passwortModul = new PasswortSchutzModul();
				passwortModul.SetPassword("MasterOne");
				passwortModul.SetReadOnlyPassword("SlaveOne");
				passwortModul.EnableDebug = true;
				passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_1;

				isAdmin = false;

				projectMainStub = new projectMainStub();

				accessManagement = new AccessManagement(projectMainStub);
				accessManagement._TypeForPasswordInputDialog
					= typeof(PasswordInputGuiStubTemplate);
				isEventAccessModeChangedRaised = false;
				accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
					delegate(
						object sender,
						PasswordAccessMode accessMode)
					{
						isEventAccessModeChangedRaised = true;
					});

				PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				PasswordInputGuiStubTemplate.UserInput =
					PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
				readOnlySaved = projectMainStub.ReadOnly;
				// Check
				retVal = accessManagement.CheckAccess(passwortModul, isAdmin);
				// Prüfen Passworteingabe
				NUnit.Framework.Assert.IsTrue(
					PasswordInputGuiStubTemplate.IsShowDialogCalled);
				// Prüfen EventAccessMode wird nicht geworfen
				NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
				// Check muss false zurückgeben, weil User abgebrochen hat
				NUnit.Framework.Assert.IsFalse(retVal);
				// Prüfen alter Zustand nicht geändert
				NUnit.Framework.Assert.AreEqual(readOnlySaved, projectMainStub.ReadOnly);
				#endregion // Test: Master- und Slave-Passwort, User will abbrechen

				// Prüfen auf Ziel: Vollzugriff, mit Slave-Passwort
				#region Test: Master- und Slave-Passwort, req Vollzugriff
				// neue Vorbereitung
				passwortModul = new PasswortSchutzModul();
				passwortModul.SetPassword("MasterOne");
				passwortModul.SetReadOnlyPassword("SlaveOne");
				passwortModul.EnableDebug = true;
				passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_1;

				isAdmin = false;

				projectMainStub = new projectMainStub();

				accessManagement = new AccessManagement(projectMainStub);
				accessManagement._TypeForPasswordInputDialog
					= typeof(PasswordInputGuiStubTemplate);
				isEventAccessModeChangedRaised = false;
				accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
					delegate(
						object sender,
						PasswordAccessMode accessMode)
					{
						NUnit.Framework.Assert.AreEqual(
							PasswordAccessMode.FullAccess,
							accessMode);
						isEventAccessModeChangedRaised = true;
					});

				PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				PasswordInputGuiStubTemplate.UserInput =
					PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
				// Check
				retVal = accessManagement.CheckAccess(passwortModul, isAdmin);
				// Prüfen Passworteingabe
				NUnit.Framework.Assert.IsTrue(
					PasswordInputGuiStubTemplate.IsShowDialogCalled);
				// Prüfen EventAccessMode wird nicht geworfen
				NUnit.Framework.Assert.IsFalse(
					isEventAccessModeChangedRaised);
				// Check muss true zurückgeben, wenn User 'Vollzugriff' eingegeben hat
				NUnit.Framework.Assert.IsTrue(retVal);
				// Prüfen vollzugriff ist richtig gesetzt
				NUnit.Framework.Assert.IsFalse(projectMainStub.ReadOnly);

				// vorher setzen auf schreibgeschützt
				projectMainStub.ReadOnly = true;
				// Prüfen Modus-Setzen 'Vollzugriff'
				accessManagement.SetPreCheckedModeToProject(projectMainStub, passwortModul);
				NUnit.Framework.Assert.IsFalse(projectMainStub.ReadOnly);
				#endregion // Test: Master- und Slave-Passwort, req Vollzugriff

				// Prüfen auf Ziel: readOnly, mit Slave-Passwort
				#region Test: Master- und Slave-Passwort, req readOnly
				// neue Vorbereitung
				passwortModul = new PasswortSchutzModul();
				passwortModul.SetPassword("MasterOne");
				passwortModul.SetReadOnlyPassword("SlaveOne");
				passwortModul.EnableDebug = true;
				passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_1;

				isAdmin = false;

				projectMainStub = new projectMainStub();

				accessManagement = new AccessManagement(projectMainStub);
				accessManagement._TypeForPasswordInputDialog
					= typeof(PasswordInputGuiStubTemplate);
				isEventAccessModeChangedRaised = false;
				accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
					delegate(
						object sender,
						PasswordAccessMode accessMode)
					{
						NUnit.Framework.Assert.AreEqual(
							PasswordAccessMode.ReadOnly,
							accessMode);
						isEventAccessModeChangedRaised = true;
					});

				PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				PasswordInputGuiStubTemplate.UserInput =
					PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndReadOnly;
				// Check
				retVal = accessManagement.CheckAccess(passwortModul, isAdmin);
				// Prüfen Passworteingabe
				NUnit.Framework.Assert.IsTrue(
					PasswordInputGuiStubTemplate.IsShowDialogCalled);
				// Prüfen EventAccessMode wird nicht geworfen
				NUnit.Framework.Assert.IsFalse(
					isEventAccessModeChangedRaised);
				// Check muss true zurückgeben, wenn User 'ReadOnly' eingegeben hat
				NUnit.Framework.Assert.IsTrue(retVal);
				// Prüfen alter Zustand nicht geändert
				NUnit.Framework.Assert.IsFalse(projectMainStub.ReadOnly);

				// vorher setzen auf vollzugriff
				projectMainStub.ReadOnly = false;
				// Prüfen Modus-Setzen 'ReadOnly'
				accessManagement.SetPreCheckedModeToProject(projectMainStub, passwortModul);
				NUnit.Framework.Assert.IsTrue(projectMainStub.ReadOnly);
				#endregion // Test: Master- und Slave-Passwort, req readOnly

				// Prüfen auf Ziel: debugOnly, mit Slave-Passwort
				#region Test: Master- und Slave-Passwort, req debugOnly
				// neue Vorbereitung
				passwortModul = new PasswortSchutzModul();
				passwortModul.SetPassword("MasterOne");
				passwortModul.SetReadOnlyPassword("SlaveOne");
				passwortModul.EnableDebug = true;
				passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_1;

				isAdmin = false;

				projectMainStub = new projectMainStub();

				accessManagement = new AccessManagement(projectMainStub);
				accessManagement._TypeForPasswordInputDialog
					= typeof(PasswordInputGuiStubTemplate);
				isEventAccessModeChangedRaised = false;
				accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
					delegate(
						object sender,
						PasswordAccessMode accessMode)
					{
						NUnit.Framework.Assert.AreEqual(
							PasswordAccessMode.DebugOnly,
							accessMode);
						isEventAccessModeChangedRaised = true;
					});

				PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				PasswordInputGuiStubTemplate.UserInput =
					PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndDebugOnly;
				// Check
				retVal = accessManagement.CheckAccess(passwortModul, isAdmin);
				// Prüfen Passworteingabe
				NUnit.Framework.Assert.IsTrue(
					PasswordInputGuiStubTemplate.IsShowDialogCalled);
				// Prüfen EventAccessMode wird nicht geworfen
				NUnit.Framework.Assert.IsFalse(
					isEventAccessModeChangedRaised);
				// Check muss true zurückgeben, wenn User 'DebugOnly' eingegeben hat
				NUnit.Framework.Assert.IsTrue(retVal);
				// Prüfen alter Zustand nicht geändert
				NUnit.Framework.Assert.IsFalse(projectMainStub.ReadOnly);

				// vorher setzen auf vollzugriff
				projectMainStub.ReadOnly = false;
				// Prüfen Modus-Setzen 'DebugOnly'
				accessManagement.SetPreCheckedModeToProject(projectMainStub, passwortModul);
				NUnit.Framework.Assert.IsTrue(projectMainStub.ReadOnly);
				#endregion // Test: Master- und Slave-Passwort, req debugOnly
			}

			/// <summary>
			/// öffnen eines Projektes mit folgenden Konstellationen:
			/// Passwortsystem 1
			/// Master-Passwort ohne und mit SlavePassword, DebugOnly=false und true;
			/// Admin-Zugriff
			/// wird benutzt für den Menüpunkt: Lade-Projekt > Open (Admin)!
			/// </summary>
			[NUnit.Framework.TestAttribute]
			public void Test_AccessManagement_CheckAccess_OpenProject_Level_1_IsAdmin()
			{
				#region Vorbereitung
				//   Passwortmodul
				PasswortSchutzModul passwortModul = new PasswortSchutzModul();
				passwortModul.SetPassword("MasterOne");
				passwortModul.EnableDebug = false;
				passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_1;

				//   isAdmin
				bool isAdmin = true;

				//   ProjectMainStub
				AccessManagementTest.projectMainStub projectMainStub = new projectMainStub();

				//   AccessManagement
				AccessManagement accessManagement = new AccessManagement(projectMainStub);
				//      Typ für die Passworteingabe vorgeben (GTI mit auto-response)
				accessManagement._TypeForPasswordInputDialog
					= typeof(PasswordInputGuiStubTemplate);
				//      EventAccessModeChanges prüfen
				bool isEventAccessModeChangedRaised = false;
				accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
					delegate(
						object sender,
						PasswordAccessMode accessMode)
					{
						isEventAccessModeChangedRaised = true;
					});

				#endregion // Vorbereitung

				// Prüfen auf Ziel: User will abbrechen
				#region Test: User will abbrechen
				// Vorbereitung
				PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				PasswordInputGuiStubTemplate.UserInput =
					PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
				bool readOnlySaved = projectMainStub.ReadOnly;
				// Check
				bool retVal = accessManagement.CheckAccess(passwortModul, isAdmin);
				// Prüfen Passworteingabe
				NUnit.Framework.Assert.IsTrue(
					PasswordInputGuiStubTemplate.IsShowDialogCalled);
				// Prüfen EventAccessMode wird nicht geworfen
				NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
				// Check muss false zurückgeben, weil User abgebrochen hat
				NUnit.Framework.Assert.IsFalse(retVal);
				// Prüfen alter Zustand nicht geändert
				NUnit.Framework.Assert.AreEqual(readOnlySaved, projectMainStub.ReadOnly);

				#endregion // Test: User will abbrechen

				// Prüfen auf Ziel: Vollzugriff
				#region Test:
				// neue Vorbereitung
				passwortModul = new PasswortSchutzModul();
				passwortModul.SetPassword("MasterOne");
				passwortModul.EnableDebug = false;
				passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_1;

				isAdmin = true;

				projectMainStub = new projectMainStub();

				accessManagement = new AccessManagement(projectMainStub);
				accessManagement._TypeForPasswordInputDialog
					= typeof(PasswordInputGuiStubTemplate);
				isEventAccessModeChangedRaised = false;
				accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
					delegate(
						object sender,
						PasswordAccessMode accessMode)
					{
						NUnit.Framework.Assert.AreEqual(
							PasswordAccessMode.FullAccess,
							accessMode);
						isEventAccessModeChangedRaised = true;
					});

				PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				PasswordInputGuiStubTemplate.UserInput =
					PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
				// Check
				retVal = accessManagement.CheckAccess(passwortModul, isAdmin);
				// Prüfen Passworteingabe
				NUnit.Framework.Assert.IsTrue(
					PasswordInputGuiStubTemplate.IsShowDialogCalled);
				// Prüfen EventAccessMode wird nicht geworfen
				NUnit.Framework.Assert.IsFalse(
					isEventAccessModeChangedRaised);
				// Check muss true zurückgeben, auch wenn User 'Vollzugriff' eingegeben hat
				NUnit.Framework.Assert.IsTrue(retVal);
				// Prüfen vollzugriff ist richtig gesetzt
				NUnit.Framework.Assert.IsFalse(projectMainStub.ReadOnly);

				// vorher setzen auf schreibgeschützt
				projectMainStub.ReadOnly = true;
				// Prüfen Modus-Setzen 'Vollzugriff'
				accessManagement.SetPreCheckedModeToProject(projectMainStub, passwortModul);
				NUnit.Framework.Assert.IsFalse(projectMainStub.ReadOnly);
				#endregion // Test: Vollzugriff

				// Prüfen auf Ziel: Vollzugriff wg. Admin
				#region Test: Vollzugriff wg. Admin

				// neue Vorbereitung
				passwortModul = new PasswortSchutzModul();
				passwortModul.SetPassword("MasterOne");
				passwortModul.SetReadOnlyPassword("SlaveOne");
				passwortModul.EnableDebug = false;
				passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_1;

				isAdmin = true;

				accessManagement = new AccessManagement(new projectMainStub());
				accessManagement._TypeForPasswordInputDialog
					= typeof(PasswordInputGuiStubTemplate);
				isEventAccessModeChangedRaised = false;
				accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
					delegate(
						object sender,
						PasswordAccessMode accessMode)
					{
						isEventAccessModeChangedRaised = true;
					});

				PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				PasswordInputGuiStubTemplate.UserInput =
					PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
				readOnlySaved = projectMainStub.ReadOnly;
				// Check
				retVal = accessManagement.CheckAccess(passwortModul, isAdmin);
				// Prüfen Passworteingabe
				NUnit.Framework.Assert.IsTrue(
					PasswordInputGuiStubTemplate.IsShowDialogCalled);
				// Prüfen EventAccessMode wird nicht geworfen
				NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
				// Check muss false zurückgeben, weil User abgebrochen hat
				NUnit.Framework.Assert.IsFalse(retVal);
				// Prüfen alter Zustand nicht geändert
				NUnit.Framework.Assert.AreEqual(readOnlySaved, projectMainStub.ReadOnly);
				#endregion // Test: Vollzugriff wg. Admin

				// Prüfen auf Ziel: Vollzugriff
				#region Test:
				passwortModul = new PasswortSchutzModul();
				passwortModul.SetPassword("MasterOne");
				passwortModul.SetReadOnlyPassword("SlaveOne");
				passwortModul.EnableDebug = false;
				passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_1;

				isAdmin = true;

				accessManagement = new AccessManagement(new projectMainStub());
				accessManagement._TypeForPasswordInputDialog
					= typeof(PasswordInputGuiStubTemplate);
				isEventAccessModeChangedRaised = false;
				accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
					delegate(
						object sender,
						PasswordAccessMode accessMode)
					{
						NUnit.Framework.Assert.AreEqual(
							PasswordAccessMode.FullAccess,
							accessMode);
						isEventAccessModeChangedRaised = true;
					});

				PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				PasswordInputGuiStubTemplate.UserInput =
					PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
				// Check
				retVal = accessManagement.CheckAccess(passwortModul, isAdmin);
				// Prüfen Passworteingabe
				NUnit.Framework.Assert.IsTrue(
					PasswordInputGuiStubTemplate.IsShowDialogCalled);
				// Prüfen EventAccessMode wird nicht geworfen
				NUnit.Framework.Assert.IsFalse(
					isEventAccessModeChangedRaised);
				// Check muss true zurückgeben, auch wenn User 'Vollzugriff' eingegeben hat
				NUnit.Framework.Assert.IsTrue(retVal);
				// Prüfen vollzugriff ist richtig gesetzt
				NUnit.Framework.Assert.IsFalse(projectMainStub.ReadOnly);

				// vorher setzen auf schreibgeschützt
				projectMainStub.ReadOnly = true;
				// Prüfen Modus-Setzen 'Vollzugriff'
				accessManagement.SetPreCheckedModeToProject(projectMainStub, passwortModul);
				NUnit.Framework.Assert.IsFalse(projectMainStub.ReadOnly);
				#endregion // Test: Vollzugriff - wg. Admin

				// Prüfen auf Ziel: debugOnly nicht vorhanden - deshalb Vollzugriff
				#region Test: debugOnly nicht vorhanden - deshalb Vollzugriff

				// neue Vorbereitung
				passwortModul = new PasswortSchutzModul();
				passwortModul.SetPassword("MasterOne");
				passwortModul.EnableDebug = true;
				passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_1;

				isAdmin = true;

				accessManagement = new AccessManagement(new projectMainStub());
				accessManagement._TypeForPasswordInputDialog
					= typeof(PasswordInputGuiStubTemplate);
				isEventAccessModeChangedRaised = false;
				accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
					delegate(
						object sender,
						PasswordAccessMode accessMode)
					{
						isEventAccessModeChangedRaised = true;
					});

				PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				PasswordInputGuiStubTemplate.UserInput =
					PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
				readOnlySaved = projectMainStub.ReadOnly;
				// Check
				retVal = accessManagement.CheckAccess(passwortModul, isAdmin);
				// Prüfen Passworteingabe
				NUnit.Framework.Assert.IsTrue(
					PasswordInputGuiStubTemplate.IsShowDialogCalled);
				// Prüfen EventAccessMode wird nicht geworfen
				NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
				// Check muss false zurückgeben, weil User abgebrochen hat
				NUnit.Framework.Assert.IsFalse(retVal);
				// Prüfen alter Zustand nicht geändert
				NUnit.Framework.Assert.AreEqual(readOnlySaved, projectMainStub.ReadOnly);
				#endregion // Test: debugOnly nicht vorhanden - deshalb Vollzugriff

				// Prüfen auf Ziel: Vollzugriff
				#region Test:
				// neue Vorbereitung
				passwortModul = new PasswortSchutzModul();
				passwortModul.SetPassword("MasterOne");
				passwortModul.EnableDebug = true;
				passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_1;

				isAdmin = true;

				accessManagement = new AccessManagement(new projectMainStub());
				accessManagement._TypeForPasswordInputDialog
					= typeof(PasswordInputGuiStubTemplate);
				isEventAccessModeChangedRaised = false;
				accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
					delegate(
						object sender,
						PasswordAccessMode accessMode)
					{
						NUnit.Framework.Assert.AreEqual(
							PasswordAccessMode.FullAccess,
							accessMode);
						isEventAccessModeChangedRaised = true;
					});

				PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				PasswordInputGuiStubTemplate.UserInput =
					PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
				// Check
				retVal = accessManagement.CheckAccess(passwortModul, isAdmin);
				// Prüfen Passworteingabe
				NUnit.Framework.Assert.IsTrue(
					PasswordInputGuiStubTemplate.IsShowDialogCalled);
				// Prüfen EventAccessMode wird nicht geworfen
				NUnit.Framework.Assert.IsFalse(
					isEventAccessModeChangedRaised);
				// Check muss true zurückgeben, auch wenn User 'Vollzugriff' eingegeben hat
				NUnit.Framework.Assert.IsTrue(retVal);
				// Prüfen vollzugriff ist richtig gesetzt
				NUnit.Framework.Assert.IsFalse(projectMainStub.ReadOnly);

				// vorher setzen auf schreibgeschützt
				projectMainStub.ReadOnly = true;
				// Prüfen Modus-Setzen 'Vollzugriff'
				accessManagement.SetPreCheckedModeToProject(projectMainStub, passwortModul);
				NUnit.Framework.Assert.IsFalse(projectMainStub.ReadOnly);
				#endregion // Test: Vollzugriff - debugOnly nicht vorhanden - deshalb Vollzugriff

				// Prüfen auf Ziel: debugOnly nicht vorhanden - deshalb Vollzugriff wg. Admin
				#region Test: debugOnly nicht vorhanden - deshalb Vollzugriff - wg. Admin 

				// neue Vorbereitung
				passwortModul = new PasswortSchutzModul();
				passwortModul.SetPassword("MasterOne");
				passwortModul.SetReadOnlyPassword("SlaveOne");
				passwortModul.EnableDebug = true;
				passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_1;

				isAdmin = true;

				accessManagement = new AccessManagement(new projectMainStub());
				accessManagement._TypeForPasswordInputDialog
					= typeof(PasswordInputGuiStubTemplate);
				isEventAccessModeChangedRaised = false;
				accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
					delegate(
						object sender,
						PasswordAccessMode accessMode)
					{
						isEventAccessModeChangedRaised = true;
					});

				PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				PasswordInputGuiStubTemplate.UserInput =
					PasswordInputGuiStubTemplate.UserInputs.ReturnsCancel;
				readOnlySaved = projectMainStub.ReadOnly;
				// Check
				retVal = accessManagement.CheckAccess(passwortModul, isAdmin);
				// Prüfen Passworteingabe
				NUnit.Framework.Assert.IsTrue(
					PasswordInputGuiStubTemplate.IsShowDialogCalled);
				// Prüfen EventAccessMode wird nicht geworfen
				NUnit.Framework.Assert.IsFalse(isEventAccessModeChangedRaised);
				// Check muss false zurückgeben, weil User abgebrochen hat
				NUnit.Framework.Assert.IsFalse(retVal);
				// Prüfen alter Zustand nicht geändert
				NUnit.Framework.Assert.AreEqual(readOnlySaved, projectMainStub.ReadOnly);
				#endregion // Test: debugOnly nicht vorhanden - deshalb Vollzugriff - wg. Admin

				// Prüfen auf Ziel: Vollzugriff
				#region Test:
				// neue Vorbereitung
				passwortModul = new PasswortSchutzModul();
				passwortModul.SetPassword("MasterOne");
				passwortModul.SetReadOnlyPassword("SlaveOne");
				passwortModul.EnableDebug = true;
				passwortModul.ProtectionLevel = PasswortProtectionLevel.Level_1;

				isAdmin = true;

				accessManagement = new AccessManagement(new projectMainStub());
				accessManagement._TypeForPasswordInputDialog
					= typeof(PasswordInputGuiStubTemplate);
				isEventAccessModeChangedRaised = false;
				accessManagement.EventAccessModeChanged += new DelegateAccessModeChanged(
					delegate(
						object sender,
						PasswordAccessMode accessMode)
					{
						NUnit.Framework.Assert.AreEqual(
							PasswordAccessMode.FullAccess,
							accessMode);
						isEventAccessModeChangedRaised = true;
					});

				PasswordInputGuiStubTemplate.IsShowDialogCalled = false;
				PasswordInputGuiStubTemplate.UserInput =
					PasswordInputGuiStubTemplate.UserInputs.ReturnsOkAndFullAccess;
				// Check
				retVal = accessManagement.CheckAccess(passwortModul, isAdmin);
				// Prüfen Passworteingabe
				NUnit.Framework.Assert.IsTrue(
					PasswordInputGuiStubTemplate.IsShowDialogCalled);
				// Prüfen EventAccessMode wird nicht geworfen
				NUnit.Framework.Assert.IsFalse(
					isEventAccessModeChangedRaised);
				// Check muss true zurückgeben, auch wenn User 'Vollzugriff' eingegeben hat
				NUnit.Framework.Assert.IsTrue(retVal);
				// Prüfen vollzugriff ist richtig gesetzt
				NUnit.Framework.Assert.IsFalse(projectMainStub.ReadOnly);

				// vorher setzen auf schreibgeschützt
				projectMainStub.ReadOnly = true;
				// Prüfen Modus-Setzen 'Vollzugriff'
				accessManagement.SetPreCheckedModeToProject(projectMainStub, passwortModul);
				NUnit.Framework.Assert.IsFalse(projectMainStub.ReadOnly);
				#endregion // Test: Vollzugriff - debugOnly nicht vorhanden - deshalb Vollzugriff
			}
			#endregion // CheckAccess
			#endregion // Tests
		}

	#endif
	#endregion // AccessManagementTest
	}
}
