/*
 * NUnit tests, nested in the partial ProjectFolder class, for saving, display flags, construction,
 * module stream reading and loading from file. Most tests build either a real ProjectFolder or the
 * testProjectFolder subclass, whose Test_ flags replace load, streamRead and build creation and
 * record how they were called. Fixture fields such as _FdServiceStub, _FsServiceStub,
 * _IdAndMsgPairs and _Messages are shared across tests, so each test sets the stub values it
 * depends on before the call. The asserts then read what the stubs recorded: calls, arguments,
 * message ids asked for and message box texts.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Message;
using Cyvofen.Core.Wrappers;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Modules;
using Cyvofen.Fmsc.Modules.ProjectData;
using Cyvofen.Fmsc.Modules.Security;
using Cyvofen.Fmsc.Simulator;
using Cyvofen.Fmsc.Projects;
using System.Collections.Generic;
using Cyvofen.Core.Testing;
using NUnit.Framework;

namespace Cyvofen.FMSCStudio.PrjFolder
{
    /// <summary>
    /// A ProjectFolder is one of the contained/listed projects in the main window
    /// </summary>
    public partial class ProjectFolder : IProjectFolder, IUndoController, IDisposable
    {
        public partial class Test_ProjectFolder
        {
            /// <summary>
            /// With the first folder dialog cancelled, SelectSavePath is expected to return null
            /// after exactly one dialog call and no file-existence check.
            /// </summary>
            [Test()]
            public void Test_selectSavePath_AbbruchPathDialog()
            {
                // "Aktuelles Projekt wird gespeichert."
                // "Der angegebene Ordner enthält bereits eine Datei gleichen Namens. Soll diese ersetzt werden?"

                string testFilePath = "myfile.fsp";
                _FdServiceStub.Test_FdReturn = true; // Ok als default

                // The asserts compare against the texts registered here, so SelectSavePath's
                // message lookup has to turn these ids into exactly these strings.
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_ProjectToSaveMsg", "ExpectedText_Message_ProjectToSaveMsg"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_FolderContainsFileWithSameNameMsg", "ExpectedText_Message_FolderContainsFileWithSameNameMsg"));

                // These stubs record each call in order (callList, calls_to_Exists) and are handed
                // queued results. testProjectFolder gets them instead of the shared fixture stubs.
                DialogServiceStub_ForSelectSavePath dialogServiceStub = new DialogServiceStub_ForSelectSavePath();
                FileStreamWrapStub__ForSelectSavePath fileStreamWrapStub = new FileStreamWrapStub__ForSelectSavePath();
                testProjectFolder pf = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, null, new Size(10, 10), false, dialogServiceStub, fileStreamWrapStub);

                // The first folder answer is false, so the method should stop here. The Exists,
                // message box and second dialog entries queued after it describe a retry path that
                // this test never reaches.
                dialogServiceStub.ShowSelectFolderDialog_returnValueList.Add(new DialogServiceStub_ForSelectSavePath.ShowSelectFolderDialog_returnValue() { folder = @"\mypathInvalid\", returnValue = false });
                fileStreamWrapStub.Exists_result.Add(true);
                dialogServiceStub.ShowMessageBox_result.Add(MessageBoxResult.OK);
                dialogServiceStub.ShowSelectFolderDialog_returnValueList.Add(new DialogServiceStub_ForSelectSavePath.ShowSelectFolderDialog_returnValue() { folder = @"\mypath\", returnValue = true }); 
                fileStreamWrapStub.Exists_result.Add(false);

                // call
                string result = pf.SelectSavePath(testFilePath);

                // assert
                Assert.AreEqual(null, result, "falsches Result");
                // The prompt in the folder dialog is the ProjectToSave text, a newline, then the
                // file name exactly as passed, for example
                // "ExpectedText_Message_ProjectToSaveMsg\nmyfile.fsp".
                Assert.AreEqual("ExpectedText_Message_ProjectToSaveMsg\n" + testFilePath, dialogServiceStub.ShowSelectFolderDialog_message[0], "Falsche message an pathdialog");
                // No Exists call and a single dialog call show that cancelling ends the method
                // before any existence check.
                Assert.AreEqual(0, fileStreamWrapStub.calls_to_Exists, "falsche Anzahl von Aufrufen von exist");
                Assert.AreEqual(1, dialogServiceStub.callList.Count(), "falsche Anzahl von Aufrufen");
                Assert.AreEqual("ShowSelectFolderDialog", dialogServiceStub.callList[0], "Falscher Aufruf");
            }

            /// <summary>
            /// With a folder chosen, the file already present and the overwrite question answered
            /// with Cancel, SelectSavePath is expected to return null without asking for another
            /// folder.
            /// </summary>
            [Test()]
            public void Test_selectSavePath_AbbruchMessageBox()
            {
                string testFilePath = "myfile.fsp";
                _FdServiceStub.Test_FdReturn = true; // Ok als default

                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_ProjectToSaveMsg", "ExpectedText_Message_ProjectToSaveMsg"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_FolderContainsFileWithSameNameMsg", "ExpectedText_Message_FolderContainsFileWithSameNameMsg"));

                DialogServiceStub_ForSelectSavePath dialogServiceStub = new DialogServiceStub_ForSelectSavePath();
                FileStreamWrapStub__ForSelectSavePath fileStreamWrapStub = new FileStreamWrapStub__ForSelectSavePath();
                testProjectFolder pf = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, null, new Size(10, 10), false, dialogServiceStub, fileStreamWrapStub);

                // The dialog returns true with \mypathInvalid\, so Exists is checked next. True
                // there means a file of that name exists, which raises the message box. The Cancel
                // answer queued below then ends the method.
                dialogServiceStub.ShowSelectFolderDialog_returnValueList.Add(new DialogServiceStub_ForSelectSavePath.ShowSelectFolderDialog_returnValue() { folder = @"\mypathInvalid\", returnValue = true });
                fileStreamWrapStub.Exists_result.Add(true);
                dialogServiceStub.ShowMessageBox_result.Add(MessageBoxResult.Cancel);
                dialogServiceStub.ShowSelectFolderDialog_returnValueList.Add(new DialogServiceStub_ForSelectSavePath.ShowSelectFolderDialog_returnValue() { folder = @"\mypath\", returnValue = true });
                fileStreamWrapStub.Exists_result.Add(false);

                // call
                string result = pf.SelectSavePath(testFilePath);

                // assert
                Assert.AreEqual(null, result, "falsches Result");
                Assert.AreEqual("ExpectedText_Message_ProjectToSaveMsg\n" + testFilePath, dialogServiceStub.ShowSelectFolderDialog_message[0], "Falsche message an pathdialog");
                // One Exists call and two dialog calls, folder dialog then message box, mean
                // Cancel stops the loop. The second queued folder answer and the false Exists
                // result stay unused.
                Assert.AreEqual(1, fileStreamWrapStub.calls_to_Exists, "falsche Anzahl von Aufrufen von exist");
                Assert.AreEqual(2, dialogServiceStub.callList.Count(), "falsche Anzahl von Aufrufen");
                Assert.AreEqual("ShowSelectFolderDialog", dialogServiceStub.callList[0], "Falscher Aufruf");
                Assert.AreEqual("ShowMessageBox", dialogServiceStub.callList[1], "Falscher Aufruf");
                // The path checked is the folder string joined directly to the file name, with no
                // separator added: "\mypathInvalid\" + "myfile.fsp" gives
                // "\mypathInvalid\myfile.fsp".
                Assert.AreEqual(@"\mypathInvalid\" + testFilePath, fileStreamWrapStub.Exists_path[0], "Falscher pfad an exist");
                // Unlike the folder prompt, the overwrite question is compared with exact
                // equality, so it carries only the looked-up text with no file name appended.
                Assert.AreEqual("ExpectedText_Message_FolderContainsFileWithSameNameMsg", dialogServiceStub.ShowMessageBox_messageText[0], "falsche Message an User");
            }

            /// <summary>
            /// ShowConnections is expected to mirror MainProject.ShowConnections both ways. Setting
            /// either side must show up on the other side's getter, for both true and false.
            /// </summary>
            [Test()]
            public void Test_ShowConnections()
            {
                // Arrange
                ProjectFolder testee = new ProjectFolder(_BopMain, _BopCombi, _BopSimu, null, new Log(LoggingLevel.ALL), new Size(10, 10), false, _FdServiceStub, _FsServiceStub);

                // Act
                testee.ShowConnections = false;

                // Assert
                Assert.IsFalse(testee.MainProject.ShowConnections);

                // Act
                testee.ShowConnections = true;

                // Assert
                Assert.IsTrue(testee.MainProject.ShowConnections);

                // Act
                testee.ShowConnections = false;

                // Assert
                Assert.IsFalse(testee.MainProject.ShowConnections);

                // Act
                testee.MainProject.ShowConnections = false;

                // Assert
                Assert.IsFalse(testee.ShowConnections);

                // Act
                testee.MainProject.ShowConnections = true;

                // Assert
                Assert.IsTrue(testee.ShowConnections);

                // Act
                testee.MainProject.ShowConnections = false;

                // Assert
                Assert.IsFalse(testee.ShowConnections);
            }

            /// <summary>
            /// Same two-way mirroring check as for ShowConnections, here between ShowGridLines and
            /// MainProject.ShowGridLines.
            /// </summary>
            [Test()]
            public void Test_ShowGridLines()
            {
                // Arrange
                ProjectFolder testee = new ProjectFolder(_BopMain, _BopCombi, _BopSimu, null, new Log(LoggingLevel.ALL), new Size(10, 10), false, _FdServiceStub, _FsServiceStub);

                // Act
                testee.ShowGridLines = false;

                // Assert
                Assert.IsFalse(testee.MainProject.ShowGridLines);

                // Act
                testee.ShowGridLines = true;

                // Assert
                Assert.IsTrue(testee.MainProject.ShowGridLines);

                // Act
                testee.ShowGridLines = false;

                // Assert
                Assert.IsFalse(testee.MainProject.ShowGridLines);

                // Act
                testee.MainProject.ShowGridLines = false;

                // Assert
                Assert.IsFalse(testee.ShowGridLines);

                // Act
                testee.MainProject.ShowGridLines = true;

                // Assert
                Assert.IsTrue(testee.ShowGridLines);

                // Act
                testee.MainProject.ShowGridLines = false;

                // Assert
                Assert.IsFalse(testee.ShowGridLines);
            }

            /// <summary>
            /// A null dialog service is expected to raise Error(1,1,216) and a null file stream
            /// wrapper Error(2,1,216). All other constructor arguments are null as well.
            /// </summary>
            [Test()]
            public void Test_Constructor()
            {
                //Preconditions
                DialogServiceStub dialogS = _FdServiceStub;
                FileStreamWrapStub fileStreamS = _FsServiceStub;

                // Assert.Fail sits inside the try, so its own exception also lands in the catch.
                // The as-cast then yields null, and the outcome rests on
                // ErrorTestFramework.TestError.
                try {
                    //Action
                    new ProjectFolder(null, null, null, null, null, new Size(10, 10), false, null, fileStreamS);

                    //Assert
                    Assert.Fail("FE_ErrorException erwartet: Parameter-dialogService ist null");
                } catch (Exception ex) {
                    FE_ErrorException error = ex as FE_ErrorException;
                    // Only the first number of the error differs between the two cases (1 for the
                    // dialog service, 2 for the file stream wrapper), so it tells which argument
                    // was rejected.
                    ErrorTestFramework.TestError(error, new Error(1, 1, 216));
                }

                try {
                    //Action
                    new ProjectFolder(null, null, null, null, null, new Size(10, 10), false, dialogS, null);

                    //Assert
                    Assert.Fail("FE_ErrorException erwartet: Parameter-fileStreamWrapper ist null");
                } catch (Exception ex) {
                    FE_ErrorException error = ex as FE_ErrorException;
                    ErrorTestFramework.TestError(error, new Error(2, 1, 216));
                }
            }

            /// <summary>
            /// With valid arguments the constructor is expected to keep each argument in its field
            /// or property and to create the password protection module and the main project. It
            /// must also hook the project through attachMainProject.
            /// </summary>
            [Test()]
            public void Test_Konstruktor_CorrectParams()
            {
                // Preconditions
                Size initialSize = new Size(10, 10);

                // Action
                testProjectFolder prjFolder = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, _Layout, _Log, initialSize, false, _FdServiceStub, _FsServiceStub);

                // Assert
                Assert.AreEqual(_BopMain, prjFolder.BaseObjectProviderMain, "BaseObjectProvider wurde nicht in ProjectFolder gesichert");
                Assert.AreEqual(_BopCombi, prjFolder.BaseObjectProviderCombination, "BaseObjectProvider wurde nicht in ProjectFolder gesichert");
                Assert.AreEqual(_Log, prjFolder.Logbook, "Log object wurde nicht in ProjectFolder gesichert");
                Assert.AreEqual(_Layout, prjFolder._layout, "BaseLayout wurde nicht in ProjectFolder gesichert");
                Assert.AreEqual(initialSize, prjFolder.InitialSize, "InitialSize wurde nicht in ProjectFolder gesichert");
                Assert.AreEqual(_FsServiceStub, prjFolder._fileStreamWrapper, "FileStreamWrapper wurde nicht in ProjectFolder gesichert");
                Assert.AreEqual(_FdServiceStub, prjFolder._dialogService, "DialogService wurde nicht in ProjectFolder gesichert");
                Assert.NotNull(prjFolder.PasswortSchutzModule, "PasswortSchutzModule wurde nicht erzeugt");
                // EventTester looks up the handler by method name, so renaming
                // handler_PasswortSchutzModule_EventDataIsChanged breaks this check.
                bool isHandled = EventTester.IsHandlerRegisteredToEvent(prjFolder.PasswortSchutzModule, "EventDataIsChanged", "handler_PasswortSchutzModule_EventDataIsChanged");
                Assert.IsTrue(isHandled, "Die Methode wurde nicht auf Ereignis angemeldet");
                Assert.NotNull(prjFolder._project, "MainProject wurde nicht erzeugt");
                // testProjectFolder records whether attachMainProject ran and which project it
                // got. The next line requires that to be the very instance stored in _project.
                Assert.IsTrue(prjFolder.Test_attachMainProject_Called, "Anmelden MainProject an Events");
                Assert.AreEqual(prjFolder._project, prjFolder.Test_attachMainProject_Project, "Falscher Projekt wurde an der attachMainProject Methode übergeben");
            }

            /// <summary>
            /// Five arbitrary bytes that Modul.ToStream did not write must make StreamRead fail
            /// with FE_ErrorException Error(1,2,216), rather than return partial module lists.
            /// </summary>
            [Test()]
            public void Test_streamRead_ExceptionOnCreatingModules()
            {
                // Arrange
                // Test data creation
                byte[] setupBlocksData = new byte[] { 1, 6, 234, 76, 87 };
                // Prepare stream operation
                MemoryStream stream = new MemoryStream(setupBlocksData);

                ProjectFolder testee = new ProjectFolder(_BopMain, _BopCombi, _BopSimu, null, new Log(LoggingLevel.ALL), new Size(10, 10), false, _FdServiceStub, _FsServiceStub);
                try
                {
                    List<IModul> module0;
                    List<IModul> module1;
                    SimulatorDataModul[] sdm;
                    // The three out values are never read, because the call is expected to throw
                    // before it returns.
                    testee.StreamRead(stream, out module0, out module1, out sdm);
                    Assert.Fail("FE_ErrorException erwartet: Fehler bei Modulerstellung");
                }
                catch (Exception ex)
                {
                    FE_ErrorException error = ex as FE_ErrorException;
                    ErrorTestFramework.TestError(error, new Error(1, 2, 216));
                }
            }

            /// <summary>
            /// Round trip: modules written with Modul.ToStream are read back by StreamRead and
            /// split by their CPU flags. A module with both CPU1 and CPU2 set must appear in both
            /// result lists.
            /// </summary>
            [Test()]
            public void Test_streamRead_Success()
            {
                // Preconditions
                List<IModul> allModule = new List<IModul>();
                List<IModul> module1 = new List<IModul>();
                List<IModul> module2 = new List<IModul>();

                IModul modul;

                modul = new Modul(new byte[] { 0x01, 0x04, 0x05 }) { CPU1 = true, CPU2 = false, ModulNumber = 101 };
                allModule.Add(modul);
                module1.Add(modul);
                modul = new Modul(new byte[] { 0x02, 0x03, 0x06 }) { CPU1 = true, CPU2 = false, ModulNumber = 213 };
                allModule.Add(modul);
                module1.Add(modul);
                modul = new Modul(new byte[] { 0x07, 0x09, 0x0b }) { CPU1 = false, CPU2 = true, ModulNumber = 451 };
                allModule.Add(modul);
                module2.Add(modul);
                modul = new Modul(new byte[] { 0x08, 0x0a, 0x0c }) { CPU1 = false, CPU2 = true, ModulNumber = 781 };
                allModule.Add(modul);
                module2.Add(modul);
                modul = new Modul(new byte[] { 0x0d, 0x0f, 0x11 }) { CPU1 = true, CPU2 = true, ModulNumber = 12 };
                allModule.Add(modul);
                module1.Add(modul);
                module2.Add(modul);
                // Two modules share ModulNumber 507 and differ in PageAlign and
                // EncryptedBinaryData. Both are expected back, so reading must keep duplicate
                // module numbers as separate entries.
                modul = new Modul(new byte[] { 0x0e, 0x10, 0x12 }) { CPU1 = true, CPU2 = true, ModulNumber = 507, PageAlign = true };
                allModule.Add(modul);
                module1.Add(modul);
                module2.Add(modul);
                modul = new Modul(new byte[] { 0x0f, 0x11, 0x13 }) { CPU1 = true, CPU2 = true, ModulNumber = 507, EncryptedBinaryData = true };
                allModule.Add(modul);
                module1.Add(modul);
                module2.Add(modul);

                // Test data creation
                MemoryStream stream = new MemoryStream();
                foreach (var module in allModule)
                {
                    // Each ToStream call appends to the same stream, so the modules sit back to
                    // back with nothing written in between.
                    module.ToStream(stream);
                }
                // The stream must be rewound after writing, otherwise StreamRead would start at
                // the end and find no data.
                stream.Position = 0;

                List<IModul> module1Result, module2Result;
                ProjectFolder testee = new ProjectFolder(_BopMain, _BopCombi, _BopSimu, null, new Log(LoggingLevel.ALL), new Size(10, 10), false, _FdServiceStub, _FsServiceStub);

                // Action
                SimulatorDataModul[] efmSimuDataMod;
                // The simulator data output is not checked here; only the two CPU lists are
                // compared.
                testee.StreamRead(stream, out module1Result, out module2Result, out efmSimuDataMod);
                Assert.AreEqual(module1.Count, module1Result.Count, "Falsche Anzahl Module für CPU1 generiert");
                Assert.AreEqual(module2.Count, module2Result.Count, "Falsche Anzahl Module für CPU2 generiert");

                // Comparing by index requires StreamRead to keep the written order within each CPU
                // list, not merely the same set of modules.
                for (int i = 0; i < module1.Count; i++)
                {
                    Assert.IsTrue(module1[i].Equals(module1Result[i]), "Modul für CPU1 ungleich bei index " + i);
                }

                for (int i = 0; i < module2.Count; i++)
                {
                    Assert.IsTrue(module2[i].Equals(module2Result[i]), "Modul für CPU1 ungleich bei index " + i);
                }

            }

            /// <summary>
            /// When loading fails while building containers for this module set, LoadFromFile is
            /// expected to log the exception without termination and not throw. It must also skip
            /// the access check and project recreation and keep the existing main project instance.
            /// </summary>
            [Test()]
            public void Test_LoadFromFile_MainBuildContainerError()
            {
                // Preconditions
                LogStub log = new LogStub();
                // LogStub keeps the last logged exception and the termination flag that the
                // asserts read.
                testProjectFolder testee = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, log, new Size(10, 10), false, _FdServiceStub, _FsServiceStub);
                ProjectNameModule pnModuleResult = new ProjectNameModule("testProjectFilename");
                // With load overridden, testProjectFolder returns the queued module lists from
                // streamRead instead of parsing the file.
                testee.Test_load_Override = true;

                // The CPU1 list carries two password protection modules and a project name module
                // whose name matches the file name used below. The CPU2 list carries a single stub
                // module.
                testee.Test_streamRead_cpu1Module = new List<IModul>() { new PasswortSchutzModul(), new PasswortSchutzModul()/* zwei Stück :) */, pnModuleResult };
                testee.Test_streamRead_cpu2Module = new List<IModul>() { new ModulStub() };

                // The file name part equals the ProjectNameModule name, and FileExtension()
                // supplies the suffix.
                string filePath = @"c:\some\filepath\testProjectFilename" + ProjectFolder.FileExtension();
                testee.IsAdmin = true;
                // False leaves the real build creation in place, so the failure comes from that
                // code and not from the subclass.
                testee.Test_OverrideCreateBuilds = false;
                // Test mode must be started before GetInstance, otherwise the cast to
                // AccessManagementStub has nothing to succeed on and Test_IsCheckAccessCalled
                // cannot be read.
                AccessManagement.StartTestMode();
                _AccessManStub = (AccessManagementStub)AccessManagement.GetInstance();

                // The reference is kept so AreSame can later prove that _project was not replaced.
                IMainProject project = testee._project;

                // Act/Assert
                try
                {
                    // Overridden load reports success, so the failure has to arise in the steps
                    // after it.
                    testee.Test_load_RetVal = true;
                    testee.LoadFromFile(filePath);

                    // Assert
                    Assert.IsNotNull(log.Test_LogException, "Exception expected");
                    Assert.IsFalse(log.Test_LogExceptionTermination, "No termination");
                }
                catch (Exception)
                {
                    // Any exception escaping LoadFromFile fails the test. Errors on this path must
                    // be caught and logged inside the method.
                    Assert.Fail("Exception sollte bereits behandelt worden sein");
                }

                Assert.IsFalse(_AccessManStub.Test_IsCheckAccessCalled, "Methode CheckAccess von AccessManager soll nicht aufgerufen werden");
                Assert.IsFalse(testee.Test_recreateMainProject_Called, "Keine weiteren Schritte ergriffen werden sollten, wenn Abbruch in Passwort Eingabefenster simuliert wird");
                // AreSame checks reference identity, so even an equal but newly built project
                // would fail.
                Assert.AreSame(project, testee._project, "MainProjekt soll nicht wiederherstellt werden");
            }

            /// <summary>
            /// An empty path makes LoadFromFile show the open file dialog. Cancelling it must
            /// return null without a message, without reading a stream and without loading.
            /// </summary>
            [Test()]
            public void Test_LoadFromFile_EmptyFileName_ShowOpenFileDialog_FileOpenCancelled()
            {
                // A false dialog result stands for the user cancelling. The file-open flag on the
                // shared stub is reset because stub state carries over between tests.
                _FdServiceStub.Test_OfdReturn = false;
                _FsServiceStub.Test_FileOpenCalled = false;

                // Precondition
                testProjectFolder testee = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, null, new Size(10, 10), false, _FdServiceStub, _FsServiceStub);
                testee.Test_load_Override = true;

                // Action
                string result = testee.LoadFromFile(string.Empty);

                // Assert
                string expFilter = ".fsp  (*.fsp)|*.fsp";
                // The filter must match exactly, including the two spaces. It uses the WPF pattern
                // of description, a bar, then the wildcard.
                Assert.AreEqual(expFilter, _FdServiceStub.Test_OfdFilter, "Falsche Filtertext wurde gesetzt");
                Assert.IsFalse(_FdServiceStub.Test_MsgboxCalled, "Kein Meldung soll dem Benutzer gezeigt werden");
                Assert.IsFalse(testee.Test_streamRead_Called, "Methode streamReam soll nicht angerufen sein");
                Assert.IsFalse(testee.Test_load_Called, "Methode load soll nicht angerufen sein");
                Assert.IsNull(result, "Falsche Rückgabe");
            }

            /// <summary>
            /// When a given path cannot be opened, no open dialog is shown. The file is opened
            /// read-only in Open mode, both message ids are looked up and shown, nothing is read or
            /// loaded, and the result is null.
            /// </summary>
            [Test()]
            public void Test_LoadFromFile_NonEmptyFileName_FileCannotBeOpen()
            {
                // Precondition
                _FsServiceStub.Test_FileOpenSuccess = false;
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_CannotOpenFileHeader", "CannotOpenFileHead"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_CannotOpenFileMsg", "CannotOpenFileMsg"));

                testProjectFolder testee = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log, new Size(10, 10), false, _FdServiceStub, _FsServiceStub);
                testee.Test_load_Override = true;
                // Action
                string testFilePath = @"c:\some\filepath";
                string result = testee.LoadFromFile(testFilePath);

                // Assert
                Assert.AreEqual(null, _FdServiceStub.Test_OfdFilter, "OpenFileDialog soll nicht aufgerufen werden");
                Assert.AreEqual(testFilePath, _FsServiceStub.Test_FileOpenFilePath, "Open() Methode wurde mit falscher Name angerufen");
                Assert.AreEqual(FileMode.Open, _FsServiceStub.Test_FileOpenMode, "Open() Methode wurde mit falscher Open-Mode angerufen");
                Assert.AreEqual(FileAccess.Read, _FsServiceStub.Test_FileOpenAccess, "Open() Methode wurde mit falscher Access-Mode angerufen");
                // AbgefragteMsgIds records each message id asked for. Contains checks membership
                // only, so the order of the two lookups is not fixed.
                KeyValuePair<string, string> pair1 = _IdAndMsgPairs[0];
                Assert.Contains(pair1.Key, _Messages.AbgefragteMsgIds, "Es wurde mit einer falschen MessageId bei GloablMessages angefragt");
                Assert.Contains(_IdAndMsgPairs[1].Key, _Messages.AbgefragteMsgIds, "Es wurde mit einer falschen MessageId bei GloablMessages angefragt");
                Assert.IsTrue(_FdServiceStub.Test_MsgboxCalled, "Meldung wurde nicht dem Benutzer gezeigt");
                // Contains rather than equality lets the shown text or caption carry more around
                // the looked-up message.
                Assert.IsTrue(_FdServiceStub.Test_MsgboxText.Contains("CannotOpenFileMsg"), "Meldungtext erhält falsche Nachricht");
                Assert.IsTrue(_FdServiceStub.Test_MsgboxCaption.Contains("CannotOpenFileHead"), "Meldungfenster erhält falschen Kopf");
                Assert.IsFalse(testee.Test_streamRead_Called, "Methode streamReam soll nicht angerufen sein");
                Assert.IsFalse(testee.Test_load_Called, "Methode load soll nicht angerufen sein");
                Assert.IsNull(result, "Falsche Rückgabe");
            }

            /// <summary>
            /// When streamRead throws, LoadFromFile must show the wrong-format message and skip
            /// load. The file name must stay empty, the saved flag unset and the result null.
            /// </summary>
            [Test()]
            public void Test_LoadFromFile_streamReadNotSuccessfull()
            {
                // Precondition
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_WrongFileFormatHeader", "WrongFileFormatHead"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_WrongFileFormatMsg", "WrongFileFormatMsg"));

                testProjectFolder testee = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log, new Size(10, 10), false, _FdServiceStub, _FsServiceStub);
                testee.Test_load_Override = true;
                // The subclass throws from streamRead on request, standing in for a file with
                // unreadable content.
                testee.Test_streamRead_ThrowsException = true;
                // Action
                string testFilePath = @"c:\some\filepath";
                string result = testee.LoadFromFile(testFilePath);

                // Assert
                Assert.AreEqual(testFilePath, _FsServiceStub.Test_FileOpenFilePath, "Open() Methode wurde mit falscher Name angerufen");
                Assert.AreEqual(FileMode.Open, _FsServiceStub.Test_FileOpenMode, "Open() Methode wurde mit falscher Open-Mode angerufen");
                Assert.AreEqual(FileAccess.Read, _FsServiceStub.Test_FileOpenAccess, "Open() Methode wurde mit falscher Access-Mode angerufen");
                Assert.IsTrue(testee.Test_streamRead_Called, "Die Methode streamRead wurde nicht angerufen");
                // The stream that the file stub's Open returned must be the one passed to
                // streamRead; no other stream is created in between.
                Assert.AreEqual(_FsServiceStub.Test_FileOpenReturns, testee.Test_streamRead_Inputstream, "Falschen Filestream wurde als Parameter angegeben");
                KeyValuePair<string, string> pair1 = _IdAndMsgPairs[0];
                Assert.Contains(pair1.Key, _Messages.AbgefragteMsgIds, "Es wurde mit einer falschen MessageId bei GloablMessages angefragt");
                Assert.Contains(_IdAndMsgPairs[1].Key, _Messages.AbgefragteMsgIds, "Es wurde mit einer falschen MessageId bei GloablMessages angefragt");
                Assert.IsTrue(_FdServiceStub.Test_MsgboxCalled, "Meldung wurde nicht dem Benutzer gezeigt");
                Assert.IsTrue(_FdServiceStub.Test_MsgboxText.Contains("WrongFileFormatMsg"), "Meldungtext erhält falsche Nachricht");
                Assert.IsTrue(_FdServiceStub.Test_MsgboxCaption.Contains("WrongFileFormatHead"), "Meldungfenster erhält falschen Kopf");
                Assert.IsFalse(testee.Test_load_Called, "Methode load soll nicht angerufen sein");
                // FileName is expected to stay the empty string, not null, after a failed read.
                Assert.AreEqual("", testee.FileName, "Dateiname soll nicht gesichert sein");
                Assert.IsFalse(testee.IsSaved, "Status: >>aktuellesFile auf Festplatte gesichert<< soll nicht gesetzt sein");
                Assert.IsNull(result, "Falsche Rückgabe");
            }
        }
    }
}
