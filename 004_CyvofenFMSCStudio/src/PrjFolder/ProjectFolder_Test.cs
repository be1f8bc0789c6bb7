/*
 * NUnit tests for ProjectFolder.LoadFromFile, run against a testProjectFolder that records its
 * internal calls and lets each test set what streamRead hands back, what load and
 * saveAsAndLoadAgain return and which button the three-button prompt reports. Each test builds the
 * module lists for both CPUs, points LoadFromFile at a path, and then checks the file-open
 * arguments captured by _FsServiceStub, the calls captured on the folder itself and the folder's
 * resulting FileName, IsSaved, project name and return value. Together they cover four outcomes:
 * the file name matches the stored project name, the user aborts on a mismatch, the user takes
 * over the file name, or the user saves under a new name, plus a load refused by a failed password
 * check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Testing;
using Cyvofen.Core.Wrappers;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.Modules.ProjectData;
using Cyvofen.Fmsc.Modules.Security;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.FMSCStudio.EingabeFenster.MessageBoxes;
using NUnit.Framework;

namespace Cyvofen.FMSCStudio.PrjFolder
{
    public partial class ProjectFolder
    {
        public partial class Test_ProjectFolder
        {
            /// <summary>
            /// Matching case: the project name module holds "testProjectFilename" and the file path
            /// ends in that same name plus FileExtension(), so no prompt is expected and the load
            /// runs through to load().
            /// </summary>
            [Test]
            public void Test_LoadFromFile_streamReadSuccessfull()
            {
                #region Vorbereitung

                // A fresh folder per test, wired to the shared fixture fields; _FdServiceStub and
                // _FsServiceStub are the objects whose recorded calls are asserted later.
                testProjectFolder dutTestProjectFolder = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log, new Size(10, 10), false, _FdServiceStub, _FsServiceStub);

                const string projectName = @"testProjectFilename";
                // The stored project name equals the file's base name, which is what makes this
                // the no-mismatch path.
                ProjectNameModule myProjectName = new ProjectNameModule(projectName);

                // With Test_load_Override set, the folder's load step is replaced by the recorded
                // version, whose result comes from Test_load_RetVal.
                dutTestProjectFolder.Test_load_Override = true;
                // Modules streamRead will report for the first CPU: a password module, an
                // unrelated module and the name module that LoadFromFile compares against the file
                // name.
                dutTestProjectFolder.Test_streamRead_cpu1Module = new List<IModul>
                    {
                        new PasswortSchutzModul(),
                        new ModulStub(),
                        myProjectName
                    };
                dutTestProjectFolder.Test_streamRead_cpu2Module = new List<IModul>
                    {
                        new ModulStub()
                    };

                // The path is c:\some\filepath\testProjectFilename followed by the extension from
                // FileExtension(), so its base name equals projectName.
                string filepath = @"c:\some\filepath\" + projectName + FileExtension();
                // The load is expected to receive this flag; see the IsAdmin assertion below.
                dutTestProjectFolder.IsAdmin = true;

                // StartTestMode must run before GetInstance so that the returned instance is an
                // AccessManagementStub; otherwise the cast on the next line would throw
                // InvalidCastException.
                AccessManagement.StartTestMode();
                var actAccessMan = AccessManagement.GetInstance();
                ((AccessManagementStub)actAccessMan).Test_CheckAccessReturn = true;

                // Makes the replaced load report success, which the later FileName, IsSaved and
                // return checks depend on.
                dutTestProjectFolder.Test_load_RetVal = true;
                #endregion Vorbereitung

                #region Testdurchführung

                // LoadFromFile returns the path it ended up with, or null when loading stops.
                string actOut = dutTestProjectFolder.LoadFromFile(filepath);

                #endregion Testdurchführung

                #region Überprüfung

                // The file must be opened at exactly the given path, with FileMode.Open and
                // FileAccess.Read, as recorded by _FsServiceStub.
                Assert.AreEqual(filepath, _FsServiceStub.Test_FileOpenFilePath, "Open() Methode wurde mit falscher Name angerufen");
                Assert.AreEqual(FileMode.Open, _FsServiceStub.Test_FileOpenMode, "Open() Methode wurde mit falscher Open-Mode angerufen");
                Assert.AreEqual(FileAccess.Read, _FsServiceStub.Test_FileOpenAccess, "Open() Methode wurde mit falscher Access-Mode angerufen");

                Assert.IsTrue(dutTestProjectFolder.Test_streamRead_Called, "Die Methode streamRead wurde nicht angerufen");
                // The stream passed to streamRead must be the very object the file service's Open
                // returned.
                Assert.AreEqual(_FsServiceStub.Test_FileOpenReturns, dutTestProjectFolder.Test_streamRead_Inputstream, "Falschen Filestream wurde als Parameter angegeben");

                // No message box may go through _FdServiceStub on the matching path.
                Assert.IsFalse(_FdServiceStub.Test_MsgboxCalled, "Keine Meldung soll dem Benutzer gezeigt werden");

                Assert.IsTrue(dutTestProjectFolder.Test_load_Called, "Die Methode load wurde nicht angerufen");
                // load must receive a module container for each CPU; GetModules() of the first
                // must contain the first two modules streamRead reported, and the second must
                // contain the single module for CPU 2.
                Assert.Contains(dutTestProjectFolder.Test_streamRead_cpu1Module[0], dutTestProjectFolder.Test_load_cpu1Module.GetModules(), "Falsche Moduleliste wurde als Parameter angegeben");
                Assert.Contains(dutTestProjectFolder.Test_streamRead_cpu1Module[1], dutTestProjectFolder.Test_load_cpu1Module.GetModules(), "Falsche Moduleliste wurde als Parameter angegeben");
                Assert.Contains(dutTestProjectFolder.Test_streamRead_cpu2Module[0], dutTestProjectFolder.Test_load_cpu2Module.GetModules(), "Falsche Moduleliste wurde als Parameter angegeben");
                // load is expected to be called with the folder's own IsAdmin value, here true.
                Assert.AreEqual(dutTestProjectFolder.IsAdmin, dutTestProjectFolder.Test_load_isAdmin, "Die Methode load wurde mit falschen Parameter aufgerufen");

                // On success the folder keeps the opened path as FileName and marks itself saved.
                Assert.AreEqual(filepath, dutTestProjectFolder.FileName, "Dateiname wurde nicht gesichert");
                Assert.IsTrue(dutTestProjectFolder.IsSaved, "Status: >>aktuellesFile auf Festplatte gesichert<< wurde nicht gesetzt");

                // The returned path equals the input path because no rename or save-as happened.
                Assert.AreEqual(filepath, actOut, "Falsche Rückgabe");
                #endregion Überprüfung
            }


            /// <summary>
            /// Mismatch case with abort: the name module says "testProjectName" but the file is
            /// testProjectNameInvalid.fsp, so the three-button prompt appears and the load stops
            /// without changing the folder.
            /// </summary>
            [Test]
            public void Test_LoadFromFile_ProjectNameNoMatch_Abbruch()
            {
                // Verwendete Resourcen
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_NameDoesNotMatch_message", "MessageText_Message_NameDoesNotMatch_message"));
                // Each pair maps a resource id to a known text, so the assertions can tell which
                // resource the prompt's title and three buttons were built from.
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_NameDoesNotMatch_titel", "MessageText_Message_NameDoesNotMatch_titel"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_NameDoesNotMatch_button1", "MessageText_Message_NameDoesNotMatch_button1"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_NameDoesNotMatch_button2", "MessageText_Message_NameDoesNotMatch_button2"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_NameDoesNotMatch_button3", "MessageText_Message_NameDoesNotMatch_button3"));

                #region Vorbereitung
                testProjectFolder dutTestProjectFolder = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log, new Size(10, 10), false, _FdServiceStub, _FsServiceStub);
                // FileName starts empty so the end check can prove it was left untouched.
                dutTestProjectFolder.FileName = string.Empty;

                dutTestProjectFolder.Test_load_Override = true;
                const string projectName = @"testProjectName";
                ProjectNameModule myProjectName = new ProjectNameModule(projectName);
                // No password module is in this list, and no access result is configured in this
                // test.
                dutTestProjectFolder.Test_streamRead_cpu1Module = new List<IModul>
                    {
                        new ModulStub(),
                        myProjectName
                    };
                dutTestProjectFolder.Test_streamRead_cpu2Module = new List<IModul>
                    {
                        new ModulStub()
                    };

                // Base name testProjectNameInvalid differs from the stored testProjectName; the
                // literal ".fsp" is used here rather than FileExtension().
                string filepath = @"c:\some\filepath\" + projectName + "Invalid.fsp";
                dutTestProjectFolder.IsAdmin = true;
                #endregion Vorbereitung

                #region Testdurchführung
                // No prompt result is set in this test, so the folder's
                // Test_showMessageBoxWith3Buttons_result keeps whatever value it starts with.
                string actOut = dutTestProjectFolder.LoadFromFile(filepath);
                #endregion Testdurchführung

                #region Überprüfung
                // Exactly one prompt must be shown, carrying the message, title and button texts
                // registered above.
                Assert.AreEqual(1, dutTestProjectFolder.Test_showMessageBoxWith3Buttons_calls, "message box wurde zuwenig/zuoft aufgerufen");
                Assert.AreEqual("MessageText_Message_NameDoesNotMatch_message", dutTestProjectFolder.Test_showMessageBoxWith3Buttons_message, "falsche message");
                Assert.AreEqual("MessageText_Message_NameDoesNotMatch_titel", dutTestProjectFolder.Test_showMessageBoxWith3Buttons_titel, "falscher Titel");
                Assert.AreEqual("MessageText_Message_NameDoesNotMatch_button1", dutTestProjectFolder.Test_showMessageBoxWith3Buttons_button1, "falscher button 1 Text");
                Assert.AreEqual("MessageText_Message_NameDoesNotMatch_button2", dutTestProjectFolder.Test_showMessageBoxWith3Buttons_button2, "falscher button 2 Text");
                Assert.AreEqual("MessageText_Message_NameDoesNotMatch_button3", dutTestProjectFolder.Test_showMessageBoxWith3Buttons_button3, "falscher button 3 Text");

                // The file is still opened and read before the name check, so the open arguments
                // and the stream handed to streamRead are checked as in the matching case.
                Assert.AreEqual(filepath, _FsServiceStub.Test_FileOpenFilePath, "Open() Methode wurde mit falscher Name angerufen");
                Assert.AreEqual(FileMode.Open, _FsServiceStub.Test_FileOpenMode, "Open() Methode wurde mit falscher Open-Mode angerufen");
                Assert.AreEqual(FileAccess.Read, _FsServiceStub.Test_FileOpenAccess, "Open() Methode wurde mit falscher Access-Mode angerufen");

                Assert.IsTrue(dutTestProjectFolder.Test_streamRead_Called, "Die Methode streamRead wurde nicht angerufen");
                Assert.AreEqual(_FsServiceStub.Test_FileOpenReturns, dutTestProjectFolder.Test_streamRead_Inputstream, "Falschen Filestream wurde als Parameter angegeben");

                // The mismatch prompt goes through showMessageBoxWith3Buttons, not through
                // _FdServiceStub, so no message box call is expected there.
                Assert.IsFalse(_FdServiceStub.Test_MsgboxCalled, "Keine Meldung soll dem Benutzer gezeigt werden");

                // After an abort load must not run at all.
                Assert.IsFalse(dutTestProjectFolder.Test_load_Called, "Die Methode load wurde nicht angerufen");

                // FileName stays the empty string set during setup, the folder is not marked
                // saved, and LoadFromFile returns null.
                Assert.AreEqual(string.Empty, dutTestProjectFolder.FileName, "Dateiname wurde nicht gesichert");
                Assert.IsFalse(dutTestProjectFolder.IsSaved, "Status: >>aktuellesFile auf Festplatte gesichert<< wurde nicht gesetzt");

                Assert.IsNull(actOut, "Falsche Rückgabe");
                #endregion Überprüfung
            }


            /// <summary>
            /// Mismatch case where the user picks the second button: the load goes on and the
            /// project is renamed to the file's base name.
            /// </summary>
            [Test]
            public void Test_LoadFromFile_ProjectNameNoMatch_ProjectNameAnpassen()
            {
                // Verwendete Resourcen
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_NameDoesNotMatch_message", "MessageText_Message_NameDoesNotMatch_message"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_NameDoesNotMatch_titel", "MessageText_Message_NameDoesNotMatch_titel"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_NameDoesNotMatch_button1", "MessageText_Message_NameDoesNotMatch_button1"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_NameDoesNotMatch_button2", "MessageText_Message_NameDoesNotMatch_button2"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_NameDoesNotMatch_button3", "MessageText_Message_NameDoesNotMatch_button3"));

                #region Vorbereitung
                testProjectFolder dutTestProjectFolder = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log, new Size(10, 10), false, _FdServiceStub, _FsServiceStub);
                dutTestProjectFolder.FileName = string.Empty;

                dutTestProjectFolder.Test_load_Override = true;
                // Button2 is the answer the prompt reports; in this test that answer leads to
                // loading with the project renamed after the file.
                dutTestProjectFolder.Test_showMessageBoxWith3Buttons_result = MessageBox3ButtonsResult.Button2;
                // The file's base name is "testProjectNameInvalid"; the stored name is
                // "testProjectName", so the two differ.
                const string validProjectName = @"testProjectNameInvalid";
                const string datei = @"testProjectName";
                ProjectNameModule myProjectName = new ProjectNameModule(datei);
                dutTestProjectFolder.Test_streamRead_cpu1Module = new List<IModul>
                    {
                        new PasswortSchutzModul(),
                        new ModulStub(),
                        myProjectName
                    };
                dutTestProjectFolder.Test_streamRead_cpu2Module = new List<IModul>
                    {
                        new ModulStub()
                    };

                string filepath = @"c:\some\filepath\" + validProjectName + FileExtension();
                // Cleared so that the later name assertion shows the name was written during
                // loading.
                dutTestProjectFolder.MainProject.Name = string.Empty;

                // load must succeed here, and access checking is set to pass, because this file
                // carries a password module.
                dutTestProjectFolder.Test_load_RetVal = true;
                dutTestProjectFolder.IsAdmin = true;

                AccessManagement.StartTestMode();
                var actAccessMan = AccessManagement.GetInstance();
                ((AccessManagementStub)actAccessMan).Test_CheckAccessReturn = true;
                #endregion Vorbereitung

                #region Testdurchführung
                // Worked trace: file base name testProjectNameInvalid, stored name
                // testProjectName, prompt answers Button2, so MainProject.Name is expected to
                // become testProjectNameInvalid.
                string actOut = dutTestProjectFolder.LoadFromFile(filepath);

                #endregion Testdurchführung

                #region Überprüfung
                // The prompt content is checked the same way as in the abort case.
                Assert.AreEqual(1, dutTestProjectFolder.Test_showMessageBoxWith3Buttons_calls, "message box wurde zuwenig/zuoft aufgerufen");
                Assert.AreEqual("MessageText_Message_NameDoesNotMatch_message", dutTestProjectFolder.Test_showMessageBoxWith3Buttons_message, "falsche message");
                Assert.AreEqual("MessageText_Message_NameDoesNotMatch_titel", dutTestProjectFolder.Test_showMessageBoxWith3Buttons_titel, "falscher Titel");
                Assert.AreEqual("MessageText_Message_NameDoesNotMatch_button1", dutTestProjectFolder.Test_showMessageBoxWith3Buttons_button1, "falscher button 1 Text");
                Assert.AreEqual("MessageText_Message_NameDoesNotMatch_button2", dutTestProjectFolder.Test_showMessageBoxWith3Buttons_button2, "falscher button 2 Text");
                Assert.AreEqual("MessageText_Message_NameDoesNotMatch_button3", dutTestProjectFolder.Test_showMessageBoxWith3Buttons_button3, "falscher button 3 Text");

                Assert.AreEqual(filepath, _FsServiceStub.Test_FileOpenFilePath, "Open() Methode wurde mit falscher Name angerufen");
                Assert.AreEqual(FileMode.Open, _FsServiceStub.Test_FileOpenMode, "Open() Methode wurde mit falscher Open-Mode angerufen");
                Assert.AreEqual(FileAccess.Read, _FsServiceStub.Test_FileOpenAccess, "Open() Methode wurde mit falscher Access-Mode angerufen");

                Assert.IsTrue(dutTestProjectFolder.Test_streamRead_Called, "Die Methode streamRead wurde nicht angerufen");
                Assert.AreEqual(_FsServiceStub.Test_FileOpenReturns, dutTestProjectFolder.Test_streamRead_Inputstream, "Falschen Filestream wurde als Parameter angegeben");

                Assert.IsFalse(_FdServiceStub.Test_MsgboxCalled, "Keine Meldung soll dem Benutzer gezeigt werden");

                // Unlike the abort case, load must be called after this answer.
                Assert.IsTrue(dutTestProjectFolder.Test_load_Called, "Die Methode load wurde nicht angerufen");

                // The project now carries the file's base name, and FileName holds the opened
                // path.
                Assert.AreEqual(validProjectName, dutTestProjectFolder.MainProject.Name, "Falscher ProjectName");
                Assert.AreEqual(filepath, dutTestProjectFolder.FileName, "Dateiname wurde nicht gesichert");
                // After the rename the folder is expected to count as not saved, although FileName
                // was taken over.
                Assert.IsFalse(dutTestProjectFolder.IsSaved, "Status: >>aktuellesFile auf Festplatte gesichert<< wurde nicht gesetzt");

                // The returned path is still the original input path.
                Assert.AreEqual(filepath, actOut, "Falsche Rückgabe");
                #endregion Überprüfung
            }


            /// <summary>
            /// Password case: the file carries a password module, access checking reports false,
            /// and LoadFromFile must return null without swapping the project, the password module
            /// or the simulators.
            /// </summary>
            [Test]
            public void Test_LoadFromFile_WithPasswordProtection_PasswordVerificationFailed()
            {
                #region Vorbereitung
                testProjectFolder dutTestProjectFolder = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log, new Size(10, 10), false, _FdServiceStub, _FsServiceStub);

                // valid mod list: psm first, projectVersion, projectName
                List<IModul> modList1 = new List<IModul>();
                // The second CPU only gets one unrelated module.
                List<IModul> modList2 = new List<IModul>
                    {
                        new ModulStub()
                    };

                // The password module is placed first, followed by a version module and the name
                // module.
                PasswortSchutzModul psm = new PasswortSchutzModul();
                modList1.Add(psm);

                // Built from a number and a Version; no test here reads these values back.
                ProjectVersionModul versionModule = new ProjectVersionModul(1,new Version(2,5,87,689));
                modList1.Add(versionModule);

                // Kept so that AreSame can later prove the folder still holds the same project
                // object.
                IMainProject oldMainProjekt = dutTestProjectFolder._project;

                const string validProjectName = @"testProjectName123";
                // The stored name matches the file name below, so no name prompt is involved and
                // only the password check decides.
                ProjectNameModule projectNameModul = new ProjectNameModule(validProjectName);
                modList1.Add(projectNameModul);

                // set module
                dutTestProjectFolder.Test_streamRead_cpu1Module =  modList1;
                dutTestProjectFolder.Test_streamRead_cpu2Module =  modList2;

                // dateipfad: c:\some\filepath\testProjectName123.fsp
                string filepath = @"c:\some\filepath\" + validProjectName + FileExtension();

                // PasswortCheck nicht bestätigt (Abbrechen vom benutzer)
                AccessManagement.StartTestMode();
                // The test keeps the AccessManagementStub in _AccessManStub so it can read the
                // recorded CheckAccess arguments afterwards.
                _AccessManStub = (AccessManagementStub)AccessManagement.GetInstance();
                // CheckAccess returning false is how this test makes the password check fail.
                _AccessManStub.Test_CheckAccessReturn = false;

                // The folder's password module before the load, needed for the event subscription
                // check.
                PasswortSchutzModul aktuellesPasswordModul = dutTestProjectFolder.PasswortSchutzModule;

                // simulation
                SimulatorProjectStub simu1 = new SimulatorProjectStub();
                SimuControllerStub controller1 = new SimuControllerStub();
                simu1.Test_SimuController = controller1;
                controller1.Test_IsRunning = true;

                SimulatorProjectStub simu2 = new SimulatorProjectStub();
                SimuControllerStub controller2 = new SimuControllerStub();
                simu2.Test_SimuController = controller2;
                controller2.Test_IsRunning = false;

                SimulatorProjectStub simu3 = new SimulatorProjectStub();
                SimuControllerStub controller3 = new SimuControllerStub();
                simu3.Test_SimuController = controller3;
                controller3.Test_IsRunning = false;

                SimulatorProjectStub simu4 = new SimulatorProjectStub();
                SimuControllerStub controller4 = new SimuControllerStub();
                simu4.Test_SimuController = controller4;
                controller4.Test_IsRunning = true;

                dutTestProjectFolder.SimulatorProjects.Add(simu1);
                dutTestProjectFolder.SimulatorProjects.Add(simu2);
                dutTestProjectFolder.SimulatorProjects.Add(simu3);
                dutTestProjectFolder.SimulatorProjects.Add(simu4);
                #endregion Vorbereitung

                #region Testdurchführung
                // A refused access must make LoadFromFile return null.
                Assert.IsNull(dutTestProjectFolder.LoadFromFile(filepath));
                #endregion Testdurchführung 

                #region Überprüfung
                // alte Module PSM Eventnehmer
                bool isHandlerRegistered = EventTester.IsHandlerRegisteredToEvent(aktuellesPasswordModul, "EventDataIsChanged", "handler_PasswortSchutzModule_EventDataIsChanged");
                // The folder's handler must still be attached to the old password module's
                // EventDataIsChanged event and must not be attached to the one read from the file.
                Assert.IsTrue(isHandlerRegistered, "Abmeldung am alten PSM Event");
                // neue Module PSM Eventnehmer
                isHandlerRegistered = EventTester.IsHandlerRegisteredToEvent(psm, "EventDataIsChanged",  "handler_PasswortSchutzModule_EventDataIsChanged");
                Assert.IsFalse(isHandlerRegistered, "Anmeldung am neuen PSM Event");
                // Passwort check
                Assert.IsTrue(_AccessManStub.Test_IsCheckAccessCalled, "Methode CheckAccess von AccessManager wurde nicht angerufen");
                Assert.AreEqual(psm, _AccessManStub.Test_CheckAccessPsm, "Falsche Wert von PasswortSchutzModul-Parameter für die Methode CheckAccess()");
                Assert.IsFalse(_AccessManStub.Test_CheckAccessIsAdmin, "Falsche Wert von IsAdmin-Parameter für die Methode CheckAccess()");

                // Tests, ob die folgende Methoden aussgeführt wurden darf nicht durchgeführt werden. Da der Benutzer Abbrechen wollte
                Assert.IsFalse(dutTestProjectFolder.Test_recreateMainProject_Called, "Keine weiteren Schritte ergriffen werden sollten, wenn Abbruch in Passwort Eingabefenster simuliert wird");
                Assert.AreSame(oldMainProjekt, dutTestProjectFolder._project, "MainProjekt soll nicht wiederherstellt werden");

                // Simulationsprojekte sollen nicht gelöscht werden, da nicht laden abgebrochen und Passwort falsch.
                Assert.IsFalse(controller1.Test_IsStopCalled, "Simu Projekt wurde gestoppt.");
                Assert.IsFalse(controller2.Test_IsStopCalled, "Simu Projekt wurde gestoppt.");
                Assert.IsFalse(controller3.Test_IsStopCalled, "Simu Projekt wurde gestoppt.");
                Assert.IsFalse(controller4.Test_IsStopCalled, "Simu Projekt wurde gestoppt.");

                Assert.IsFalse(simu1.Test_IsDeleteSimulatorCalled, "Simu Projekt wurde gelöscht.");
                Assert.IsFalse(simu2.Test_IsDeleteSimulatorCalled, "Simu Projekt wurde gelöscht.");
                Assert.IsFalse(simu3.Test_IsDeleteSimulatorCalled, "Simu Projekt wurde gelöscht.");
                Assert.IsFalse(simu4.Test_IsDeleteSimulatorCalled, "Simu Projekt wurde gelöscht.");
                
                // All four simulator projects added during setup must still be in the list.
                Assert.AreEqual(4, dutTestProjectFolder.SimulatorProjects.Count, "Simu Projekte wurden gelöscht.");
                #endregion Überprüfung
            }


            /// <summary>
            /// Mismatch case where the user picks the first button: LoadFromFile hands over to
            /// saveAsAndLoadAgain and returns the path that it reports.
            /// </summary>
            [Test]
            public void Test_LoadFromFile_ProjectNameNoMatch_SaveAsAndLoadAgain()
            {
                // Verwendete Resourcen
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_NameDoesNotMatch_message", "MessageText_Message_NameDoesNotMatch_message"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_NameDoesNotMatch_titel", "MessageText_Message_NameDoesNotMatch_titel"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_NameDoesNotMatch_button1", "MessageText_Message_NameDoesNotMatch_button1"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_NameDoesNotMatch_button2", "MessageText_Message_NameDoesNotMatch_button2"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_NameDoesNotMatch_button3", "MessageText_Message_NameDoesNotMatch_button3"));

                #region Vorbereitung
                testProjectFolder dutTestProjectFolder = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log, new Size(10, 10), false, _FdServiceStub, _FsServiceStub);
                dutTestProjectFolder.FileName = string.Empty;

                dutTestProjectFolder.Test_load_Override = true;
                // Button1 is the answer that routes the load into saveAsAndLoadAgain in this test.
                dutTestProjectFolder.Test_showMessageBoxWith3Buttons_result = MessageBox3ButtonsResult.Button1;
                const string validProjectName = @"testProjectName";
                const string datei = @"testProjectName";
                ProjectNameModule myProjectName = new ProjectNameModule(validProjectName);
                dutTestProjectFolder.Test_streamRead_cpu1Module = new List<IModul>
                    {
                        new ModulStub(),
                        myProjectName
                    };
                dutTestProjectFolder.Test_streamRead_cpu2Module = new List<IModul>
                    {
                        new ModulStub()
                    };

                // The file base name is testProjectNameInvalid while the stored name is
                // testProjectName; filepathNew is the path saveAsAndLoadAgain will report.
                string filepath = @"c:\some\filepath\" + datei + "Invalid" + FileExtension();
                string filepathNew = @"c:\some\myNewfilepath\" + validProjectName + FileExtension();
                dutTestProjectFolder.MainProject.Name = string.Empty;

                dutTestProjectFolder.IsAdmin = true;

                // saveAsAndLoadAgain is replaced by the recorded version, which returns
                // filepathNew and keeps the file name it was given.
                dutTestProjectFolder.Test_saveAsAndLoadAgain_Override = true;
                dutTestProjectFolder.Test_saveAsAndLoadAgain_return = filepathNew;
                #endregion Vorbereitung

                #region Testdurchführung
                // Worked trace: stored name testProjectName, file testProjectNameInvalid plus
                // extension, prompt answers Button1, so saveAsAndLoadAgain is expected to get
                // testProjectName plus the extension and LoadFromFile returns
                // c:\some\myNewfilepath\testProjectName plus the extension.
                string actOut = dutTestProjectFolder.LoadFromFile(filepath);
                #endregion Testdurchführung

                #region Überprüfung
                Assert.AreEqual(1, dutTestProjectFolder.Test_showMessageBoxWith3Buttons_calls, "message box wurde zuwenig/zuoft aufgerufen");
                Assert.AreEqual("MessageText_Message_NameDoesNotMatch_message", dutTestProjectFolder.Test_showMessageBoxWith3Buttons_message, "falsche message");
                Assert.AreEqual("MessageText_Message_NameDoesNotMatch_titel", dutTestProjectFolder.Test_showMessageBoxWith3Buttons_titel, "falscher Titel");
                Assert.AreEqual("MessageText_Message_NameDoesNotMatch_button1", dutTestProjectFolder.Test_showMessageBoxWith3Buttons_button1, "falscher button 1 Text");
                Assert.AreEqual("MessageText_Message_NameDoesNotMatch_button2", dutTestProjectFolder.Test_showMessageBoxWith3Buttons_button2, "falscher button 2 Text");
                Assert.AreEqual("MessageText_Message_NameDoesNotMatch_button3", dutTestProjectFolder.Test_showMessageBoxWith3Buttons_button3, "falscher button 3 Text");

                Assert.AreEqual(filepath, _FsServiceStub.Test_FileOpenFilePath, "Open() Methode wurde mit falscher Name angerufen");
                Assert.AreEqual(FileMode.Open, _FsServiceStub.Test_FileOpenMode, "Open() Methode wurde mit falscher Open-Mode angerufen");
                Assert.AreEqual(FileAccess.Read, _FsServiceStub.Test_FileOpenAccess, "Open() Methode wurde mit falscher Access-Mode angerufen");

                Assert.IsTrue(dutTestProjectFolder.Test_streamRead_Called, "Die Methode streamRead wurde nicht angerufen");
                Assert.AreEqual(_FsServiceStub.Test_FileOpenReturns, dutTestProjectFolder.Test_streamRead_Inputstream, "Falschen Filestream wurde als Parameter angegeben");

                // As in the other mismatch cases, nothing is shown through _FdServiceStub.
                Assert.IsFalse(_FdServiceStub.Test_MsgboxCalled, "Keine Meldung soll dem Benutzer gezeigt werden");

                // On this path load is not called directly by LoadFromFile.
                Assert.IsFalse(dutTestProjectFolder.Test_load_Called, "Die Methode load wurde nicht angerufen");
                // saveAsAndLoadAgain receives the stored project name plus FileExtension(), with
                // no directory part.
                Assert.AreEqual(datei + FileExtension(), dutTestProjectFolder.Test_saveAsAndLoadAgain_dateiname);

                // The result is the path saveAsAndLoadAgain returned, not the path that was
                // opened.
                Assert.AreEqual(filepathNew, actOut, "Falsche Rückgabe");
                #endregion Überprüfung
            }
        }
    }
}
