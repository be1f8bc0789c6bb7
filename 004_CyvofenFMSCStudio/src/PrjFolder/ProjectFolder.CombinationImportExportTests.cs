/*
 * NUnit tests drive ProjectFolder's combination import and export through a test subclass whose
 * file-dialog, file-system and build collaborators are stubs that record each call. Import runs
 * the open-file dialog, then Open with FileMode.Open and FileAccess.Read, then streamRead on the
 * returned stream, then import. Export runs the select-combination dialog, the save-file dialog,
 * Open with FileMode.Create and FileAccess.Write, then export. Each test sets flags on the shared
 * stub fields and the testee, makes one call, and checks which steps ran, with which arguments,
 * and whether a message box appeared. The failure tests show where each chain stops: a false
 * dialog result ends it silently and most failing steps show a message box, but a failing Open
 * during export escapes as an exception and a throwing import is absorbed without one.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using NUnit.Framework;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Wrappers;
using Cyvofen.Core.Logging;

namespace Cyvofen.FMSCStudio.PrjFolder
{
    public partial class ProjectFolder : IUndoController
    {
        #region Unit Tests

        public partial class Test_ProjectFolder
        {
            #region Unit tests: ImportCombination()

            /// <summary>
            /// Happy path for import: every stub keeps its accepting default, so the chain must run
            /// from the open dialog through Open and streamRead to import without any message box.
            /// </summary>
            [Test]
            public void Test_ImportCombination()
            {
                // Prepare
                string expected_filepath = "c:\\sample\\path\\file.txt";

                // Adds an ID and text pair to the shared list before the testee is constructed;
                // 'ExpectedText' is a marker value and no assertion here checks it.
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_FileOpen_FileTypeDescription", "ExpectedText"));
                // The testee is the test subclass built with the shared stubs; null fills the
                // fourth argument, and the Size and false arguments are the same fixed values in
                // every test of this file.
                var testee = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log, new Size(10, 10), false, _FdServiceStub, _FsServiceStub);
                // With this override set, the testee's import records the call instead of running
                // the real import, so the test checks only how ImportCombination sequences its
                // steps.
                testee.Test_import_Override = true;
                // Build collaborators are replaced after construction and before the call under
                // test, so the call under test sees stub build objects.
                testee._buildMain = new BuildMainStub();
                testee._buildVerification = new BuildVerificationStub();
                

                // Code under test
                testee.ImportCombination();

                // Assert that FD->ShowOpenFileDialog() was called
                Assert.AreEqual(true, _FdServiceStub.Test_OfdReturn);
                // Test_OfdReturn is never changed in this test, so this asserts the dialog stub's
                // default result is true; together with the non-null filename it is the
                // precondition for the rest of the chain.
                Assert.IsNotNull(_FdServiceStub.Test_OfdFilename);

                // Assert that Open was called
                Assert.IsTrue(_FsServiceStub.Test_FileOpenCalled, "Die Methode Open() wurde nicht aufgerufen");
                // The test never hands this path to any stub, so this checks that
                // ImportCombination forwards the filename the open-dialog stub supplies and that
                // it equals the literal prepared above.
                Assert.AreEqual(expected_filepath, _FsServiceStub.Test_FileOpenFilePath, "Open() Methode wurde mit falschem Namen aufgerufen");
                // Import must open an existing file read-only: FileMode.Open fails rather than
                // creating a missing file, and FileAccess.Read matches a pure load.
                Assert.AreEqual(FileMode.Open, _FsServiceStub.Test_FileOpenMode, "Open() Methode wurde mit falschem Open-Mode aufgerufen");
                Assert.AreEqual(FileAccess.Read, _FsServiceStub.Test_FileOpenAccess, "Open() Methode wurde mit falschem Access-Mode aufgerufen");

                // Assert that no MessageBox was shown
                Assert.IsFalse(_FdServiceStub.Test_MsgboxCalled, "Keine MessageBox erwartet");

                // Asser that streamRead was called
                Assert.IsTrue(testee.Test_streamRead_Called, "Die Methode streamRead() wurde nicht aufgerufen");
                // The stream handed to streamRead must be the very object the file-system stub
                // returned from Open, not a different stream.
                Assert.AreEqual(_FsServiceStub.Test_FileOpenReturns, testee.Test_streamRead_Inputstream, "Falscher Filestream wurde als Parameter angegeben");

                // Assert that no MessageBox was shown
                Assert.IsFalse(_FdServiceStub.Test_MsgboxCalled, "Keine MessageBox erwartet");

                // Asser that import was called
                Assert.IsTrue(testee.Test_import_Called, "Die Methode 'import()' wurde nicht aufgerufen");
            }


            /// <summary>
            /// Cancel case: with the open dialog returning false, ImportCombination must stop
            /// before Open, streamRead or import, and must not report anything to the user.
            /// </summary>
            [Test]
            public void Test_ImportCombination_DialogResult_False()
            {
                // Prepare
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_FileOpen_FileTypeDescription", "ExpectedText"));
                var testee = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log, new System.Windows.Size(10, 10), false, _FdServiceStub, _FsServiceStub);
                testee.Test_import_Override = true;
                testee._buildMain = new BuildMainStub();
                testee._buildVerification = new BuildVerificationStub();

                // Set after construction and before the call, so only the dialog answer differs
                // from the happy-path setup.
                _FdServiceStub.Test_OfdReturn = false;

                // Code under test
                testee.ImportCombination();

                // Assert that FD->ShowOpenFileDialog() was called
                Assert.AreEqual(false, _FdServiceStub.Test_OfdReturn);

                // Assert that Open was never called (because parameters weren't valid)
                Assert.IsFalse(_FsServiceStub.Test_FileOpenCalled, "Die Methode Open() wurde aufgerufen");

                // Assert that no MessageBox was shown
                Assert.IsFalse(_FdServiceStub.Test_MsgboxCalled, "Keine MessageBox erwartet");

                // Asser that import was called
                Assert.IsFalse(testee.Test_import_Called, "Die Methode 'import()' wurde aufgerufen");
            }

            /// <summary>
            /// Open fails here; ImportCombination is expected to handle that, show a message box,
            /// and skip both streamRead and import.
            /// </summary>
            [Test]
            public void Test_ImportCombination_FileOpen_Fails()
            {
                // Prepare
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_FileOpen_FileTypeDescription", "ExpectedText"));
                var testee = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log, new System.Windows.Size(10, 10), false, _FdServiceStub, _FsServiceStub);
                testee.Test_import_Override = true;
                // Makes the file-system stub's Open fail; the later assertion on this flag only
                // confirms it is still false, while the message box assertion carries the actual
                // check.
                _FsServiceStub.Test_FileOpenSuccess = false; // Toggle property
                testee._buildMain = new BuildMainStub();
                testee._buildVerification = new BuildVerificationStub();

            
                // Not wrapped in try/catch, so any exception leaving ImportCombination would fail
                // this test; the failure from Open must be handled inside the call.
                testee.ImportCombination();

                // Assert that FD->ShowOpenFileDialog() was called
                Assert.AreEqual(true, _FdServiceStub.Test_OfdReturn);
                Assert.IsNotNull(_FdServiceStub.Test_OfdFilename);

                Assert.IsTrue(_FsServiceStub.Test_FileOpenCalled, "Die Methode Open() wurde nicht aufgerufen");
                Assert.IsFalse(_FsServiceStub.Test_FileOpenSuccess);
                Assert.IsTrue(_FdServiceStub.Test_MsgboxCalled, "MessageBox erwartet (Exception in Open())");

                // Once Open fails there is no stream to pass on, so neither streamRead nor import
                // may run.
                Assert.IsFalse(testee.Test_streamRead_Called, "Die Methode streamRead() wurde aufgerufen");
                Assert.IsFalse(testee.Test_import_Called, "Die Methode 'import()' wurde aufgerufen");
            }

            /// <summary>
            /// streamRead throws after a successful Open; ImportCombination must report it with a
            /// message box and must not call import.
            /// </summary>
            [Test]
            public void Test_ImportCombination_StreamRead_Fails()
            {
                // Prepare
                var expected_filepath = "c:\\sample\\path\\file.txt";
                
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_FileOpen_FileTypeDescription", "ExpectedText"));
                var testee = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log, new System.Windows.Size(10, 10), false, _FdServiceStub, _FsServiceStub);
                testee.Test_import_Override = true;
                // Only this flag differs from the happy path, so the Open assertions below still
                // expect the same path, mode and access.
                testee.Test_streamRead_ThrowsException = true;
                testee._buildMain = new BuildMainStub();
                testee._buildVerification = new BuildVerificationStub();
            
                testee.ImportCombination();

                // Assert that FD->ShowOpenFileDialog() was called
                Assert.AreEqual(true, _FdServiceStub.Test_OfdReturn);
                Assert.IsNotNull(_FdServiceStub.Test_OfdFilename);

                Assert.IsTrue(_FsServiceStub.Test_FileOpenCalled, "Die Methode Open() wurde nicht aufgerufen");
                Assert.AreEqual(expected_filepath, _FsServiceStub.Test_FileOpenFilePath, "Open() Methode wurde mit falschem Namen aufgerufen");
                Assert.AreEqual(FileMode.Open, _FsServiceStub.Test_FileOpenMode, "Open() Methode wurde mit falschem Open-Mode aufgerufen");
                Assert.AreEqual(FileAccess.Read, _FsServiceStub.Test_FileOpenAccess, "Open() Methode wurde mit falschem Access-Mode aufgerufen");
                
                // streamRead must have been entered, which places the failure after Open and
                // before import.
                Assert.IsTrue(testee.Test_streamRead_Called, "Die Methode streamRead() wurde nicht aufgerufen");

                Assert.IsTrue(_FdServiceStub.Test_MsgboxCalled, "MessageBox erwartet (Exception in StreamRead())");
                Assert.IsFalse(testee.Test_import_Called, "Die Methode 'import()' wurde aufgerufen");
            }

            /// <summary>
            /// import itself throws; unlike the Open and streamRead failures, ImportCombination is
            /// expected to absorb this one without a message box and without letting it escape the
            /// call.
            /// </summary>
            [Test]
            public void Test_ImportCombination_import_fails()
            {
                // Prepare
                var expected_filepath = "c:\\sample\\path\\file.txt";
                
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectFolder_FileOpen_FileTypeDescription", "ExpectedText"));
                var testee = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log, new System.Windows.Size(10, 10), false, _FdServiceStub, _FsServiceStub);
                testee.Test_import_Override = true;
                // Together with the override, this makes the recording import throw once it has
                // been called, which Test_import_Exception_Thrown is asserted to record.
                testee.Test_import_ThrowsException = true;
                testee._buildMain = new BuildMainStub();
                testee._buildVerification = new BuildVerificationStub();
                
                testee.ImportCombination();

                // Assert that FD->ShowOpenFileDialog() was called
                Assert.AreEqual(true, _FdServiceStub.Test_OfdReturn);
                Assert.IsNotNull(_FdServiceStub.Test_OfdFilename);
                
                Assert.IsTrue(_FsServiceStub.Test_FileOpenCalled, "Die Methode Open() wurde nicht aufgerufen");
                Assert.AreEqual(expected_filepath, _FsServiceStub.Test_FileOpenFilePath, "Open() Methode wurde mit falschem Namen aufgerufen");
                Assert.AreEqual(FileMode.Open, _FsServiceStub.Test_FileOpenMode, "Open() Methode wurde mit falschem Open-Mode aufgerufen");
                Assert.AreEqual(FileAccess.Read, _FsServiceStub.Test_FileOpenAccess, "Open() Methode wurde mit falschem Access-Mode aufgerufen");

                // Checked both before and after the streamRead assertions; in either place no
                // message box may appear, even though import throws.
                Assert.IsFalse(_FdServiceStub.Test_MsgboxCalled, "Keine MessageBox erwartet");
                
                Assert.IsTrue(testee.Test_streamRead_Called, "Die Methode streamRead() wurde nicht aufgerufen");
                Assert.AreEqual(_FsServiceStub.Test_FileOpenReturns, testee.Test_streamRead_Inputstream, "Falscher Filestream wurde als Parameter angegeben");
                
                Assert.IsFalse(_FdServiceStub.Test_MsgboxCalled, "Keine MessageBox erwartet");
                Assert.IsTrue(testee.Test_import_Called, "Die Methode 'import()' wurde nicht aufgerufen");
                // Proves the exception really occurred, so the missing message box cannot be
                // explained by import simply succeeding.
                Assert.IsTrue(testee.Test_import_Exception_Thrown);
            }
            #endregion

            #region Unit test: ExportCombination()

            /// <summary>
            /// Happy path for export: one combination is chosen, the save dialog is accepted, the
            /// file is created for writing and export reports success.
            /// </summary>
            [Test]
            public void Test_ExportCombination()
            {
                // Prepare
                var expected_filename = "c:\\some\\combination.fsc";

                // Clears the shared combination list first so entries from other tests do not pile
                // up, then adds three fresh stub entries.
                _ProjectStub.CombinationProjects.Clear();
                _ProjectStub.CombinationProjects.Add(new CombinationProjectStub());
                _ProjectStub.CombinationProjects.Add(new CombinationProjectStub());
                _ProjectStub.CombinationProjects.Add(new CombinationProjectStub());
                // The save-dialog stub is set to accept and to return this filename, which the
                // Open assertion later expects unchanged.
                _FdServiceStub.Test_SfdReturn = true;
                _FdServiceStub.Test_SfdFilename = expected_filename;

                // Text pairs for the select-combination dialog's message, caption and header IDs;
                // the values are markers and are not asserted.
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectSelectionViews_SelectCombinationProject", "ExpectedText"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectSelectionViews_CaptionSelectCombinationProject", "ExpectedCaption"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectSelectionViews_HeaderSelectCombinationProject", "ExpectedHeader"));
                var testee = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log, new System.Windows.Size(10, 10), false, _FdServiceStub, _FsServiceStub);
                // Export is replaced by a recording version whose outcome the tests set through
                // Test_export_Result, so success or failure of the write can be chosen per test.
                testee.Test_export_Override = true;
                testee.Test_export_Result = true;
                // The selection-dialog stub reports acceptance and hands out the first combination
                // stub as the chosen project.
                _FdServiceStub.Test_ShowSelectCombinationDialogRetVal = true;
                _FdServiceStub.Test_ShowSelectCombinationDialogOut = _ProjectStub.CombinationProjects[0];
                testee._buildMain = new BuildMainStub();
                testee._buildVerification = new BuildVerificationStub();

	
                // Code under test
                testee.ExportCombination();

                // Assert
                Assert.IsTrue(_FdServiceStub.Test_ShowSelectCombinationDialogCalled);
                // This check and the Test_SfdReturn check read back values set during preparation;
                // the Called flags around them carry the behaviour under test.
                Assert.AreEqual(true, _FdServiceStub.Test_ShowSelectCombinationDialogRetVal);
			    Assert.IsTrue(_FdServiceStub.Test_SfdCalled);
                Assert.AreEqual(true, _FdServiceStub.Test_SfdReturn);
                Assert.IsNotNull(_FdServiceStub.Test_SfdFilename);
                Assert.IsTrue(_FsServiceStub.Test_FileOpenCalled, "Die Methode Open() wurde nicht aufgerufen");
                Assert.AreEqual(expected_filename, _FsServiceStub.Test_FileOpenFilePath, "Open() Methode wurde mit falschem Namen aufgerufen");
                // Export opens with FileMode.Create and FileAccess.Write, so an existing file at
                // the chosen path is truncated and overwritten rather than appended to.
                Assert.AreEqual(FileMode.Create, _FsServiceStub.Test_FileOpenMode, "Open() Methode wurde mit falschem Open-Mode aufgerufen");
                Assert.AreEqual(FileAccess.Write, _FsServiceStub.Test_FileOpenAccess, "Open() Methode wurde mit falschem Access-Mode aufgerufen");
                Assert.IsFalse(_FdServiceStub.Test_MsgboxCalled, "Keine MessageBox erwartet");
                Assert.IsTrue(testee.Test_export_Called, "Die Methode 'export()' wurde nicht aufgerufen");
                Assert.IsTrue(testee.Test_export_Result);
            }

            /// <summary>
            /// The user backs out of the combination selection; the chain must end there with no
            /// save dialog, no file, no export and no message.
            /// </summary>
            [Test]
            public void Test_ExportCombination_SelectCombinationDialog_Fails()
            {
                // Prepare
                var expected_filename = "c:\\some\\combination.fsc"; // ignored

                _ProjectStub.CombinationProjects.Clear();
                _ProjectStub.CombinationProjects.Add(new CombinationProjectStub());
                _ProjectStub.CombinationProjects.Add(new CombinationProjectStub());
                _ProjectStub.CombinationProjects.Add(new CombinationProjectStub());
                _FdServiceStub.Test_SfdReturn = true;
                _FdServiceStub.Test_SfdFilename = expected_filename;

                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectSelectionViews_SelectCombinationProject", "ExpectedText"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectSelectionViews_CaptionSelectCombinationProject", "ExpectedCaption"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectSelectionViews_HeaderSelectCombinationProject", "ExpectedHeader"));
                var testee = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log, new System.Windows.Size(10, 10), false, _FdServiceStub, _FsServiceStub);
                testee.Test_export_Override = true;
                testee.Test_export_Result = true;
                // Only the selection dialog result changes, and its out value is still set, so a
                // false result alone must stop the export even when a project is offered.
                _FdServiceStub.Test_ShowSelectCombinationDialogRetVal = false; // toggle
                _FdServiceStub.Test_ShowSelectCombinationDialogOut = _ProjectStub.CombinationProjects[0];
                testee._buildMain = new BuildMainStub();
                testee._buildVerification = new BuildVerificationStub();

                
                // Code under test
                testee.ExportCombination();

                // Assert
                Assert.IsTrue(_FdServiceStub.Test_ShowSelectCombinationDialogCalled);
                Assert.AreEqual(false, _FdServiceStub.Test_ShowSelectCombinationDialogRetVal); // toggle
			    Assert.IsFalse(_FdServiceStub.Test_SfdCalled);
                // Still the prepared value, consistent with Test_SfdCalled being false just above.
                Assert.AreEqual(true, _FdServiceStub.Test_SfdReturn); // unmodified
                Assert.IsFalse(_FsServiceStub.Test_FileOpenCalled, "Die Methode Open() wurde aufgerufen");
                Assert.IsFalse(_FdServiceStub.Test_MsgboxCalled, "Keine MessageBox erwartet");
                Assert.IsFalse(testee.Test_export_Called, "Die Methode 'export()' wurde aufgerufen");
            }

            /// <summary>
            /// Selection succeeds but the save dialog is cancelled; Open and export must not run
            /// and no message box may be shown.
            /// </summary>
            [Test]
            public void Test_ExportCombination_SaveFileDialogResult_False()
            {
                // Prepare
                var expected_filename = "c:\\some\\combination.fsc";

                _ProjectStub.CombinationProjects.Clear();
                _ProjectStub.CombinationProjects.Add(new CombinationProjectStub());
                _ProjectStub.CombinationProjects.Add(new CombinationProjectStub());
                _ProjectStub.CombinationProjects.Add(new CombinationProjectStub());
                _FdServiceStub.Test_SfdReturn = true;
                _FdServiceStub.Test_SfdFilename = expected_filename;

                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectSelectionViews_SelectCombinationProject", "ExpectedText"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectSelectionViews_CaptionSelectCombinationProject", "ExpectedCaption"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectSelectionViews_HeaderSelectCombinationProject", "ExpectedHeader"));
                var testee = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log, new System.Windows.Size(10, 10), false, _FdServiceStub, _FsServiceStub);
                testee.Test_export_Override = true;
                testee.Test_export_Result = true;
                _FdServiceStub.Test_ShowSelectCombinationDialogRetVal = true;
                _FdServiceStub.Test_ShowSelectCombinationDialogOut = _ProjectStub.CombinationProjects[0];
                testee._buildMain = new BuildMainStub();
                testee._buildVerification = new BuildVerificationStub();

                // Set after the rest of the preparation and overriding the true assigned above, so
                // only the save-dialog result differs from the happy path.
                _FdServiceStub.Test_SfdReturn = false; // toggle
                                

                // Code under test
                testee.ExportCombination();

                // Assert
                Assert.IsTrue(_FdServiceStub.Test_ShowSelectCombinationDialogCalled);
                Assert.AreEqual(true, _FdServiceStub.Test_ShowSelectCombinationDialogRetVal);
			    Assert.IsTrue(_FdServiceStub.Test_SfdCalled);
                Assert.AreEqual(false, _FdServiceStub.Test_SfdReturn);
                Assert.IsFalse(_FsServiceStub.Test_FileOpenCalled, "Die Methode Open() wurde aufgerufen");
                Assert.IsFalse(_FdServiceStub.Test_MsgboxCalled, "Keine MessageBox erwartet");
                Assert.IsFalse(testee.Test_export_Called, "Die Methode 'export()' wurde aufgerufen");
            }

            /// <summary>
            /// Open fails during export; unlike the import case, this failure is expected to leave
            /// ExportCombination as an exception.
            /// </summary>
            [Test]
            public void Test_ExportCombination_FileOpen_Fails()
            {
                // Prepare
                var expected_filename = "c:\\some\\combination.fsc";

                _ProjectStub.CombinationProjects.Clear();
                _ProjectStub.CombinationProjects.Add(new CombinationProjectStub());
                _ProjectStub.CombinationProjects.Add(new CombinationProjectStub());
                _ProjectStub.CombinationProjects.Add(new CombinationProjectStub());
                _FdServiceStub.Test_SfdReturn = true;
                _FdServiceStub.Test_SfdFilename = expected_filename;

                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectSelectionViews_SelectCombinationProject", "ExpectedText"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectSelectionViews_CaptionSelectCombinationProject", "ExpectedCaption"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectSelectionViews_HeaderSelectCombinationProject", "ExpectedHeader"));
                var testee = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log, new System.Windows.Size(10, 10), false, _FdServiceStub, _FsServiceStub);
                testee.Test_export_Override = true;
                testee.Test_export_Result = true;
                _FdServiceStub.Test_ShowSelectCombinationDialogRetVal = true;
                _FdServiceStub.Test_ShowSelectCombinationDialogOut = _ProjectStub.CombinationProjects[0];
                testee._buildMain = new BuildMainStub();
                testee._buildVerification = new BuildVerificationStub();

                // Makes Open fail after both dialogs have been accepted, so the failure is placed
                // between the save dialog and export.
                _FsServiceStub.Test_FileOpenSuccess = false; // Toggle property

                // Set only in the catch block, so it is true exactly when ExportCombination lets
                // an exception escape.
                bool isExceptionExpected = false;

                // Code under test
                try
                {
                    // Wrapped in try/catch because the failure from Open is expected to propagate;
                    // without the catch NUnit would report an error before the assertions run.
                    testee.ExportCombination();
                }
                catch (Exception)
                {
                    isExceptionExpected = true;
                }

                // Assert
                Assert.IsTrue(_FdServiceStub.Test_ShowSelectCombinationDialogCalled);
                Assert.AreEqual(true, _FdServiceStub.Test_ShowSelectCombinationDialogRetVal);
			    Assert.IsTrue(_FdServiceStub.Test_SfdCalled);
                Assert.IsNotNull(_FdServiceStub.Test_SfdFilename);
                Assert.IsTrue(_FsServiceStub.Test_FileOpenCalled, "Die Methode Open() wurde nicht aufgerufen");
                Assert.IsFalse(_FsServiceStub.Test_FileOpenSuccess);
                
                // No message box assertion is made here; the required outcome is the escaped
                // exception with export never called.
                Assert.IsTrue(isExceptionExpected);
                Assert.IsFalse(testee.Test_export_Called, "Die Methode 'export()' wurde aufgerufen");
            }

            /// <summary>
            /// Every step runs, but export reports failure; ExportCombination must turn that false
            /// result into a message box.
            /// </summary>
            [Test]
            public void Test_ExportCombination_export_fails()
            {
                // Prepare
                var expected_filename = "c:\\some\\combination.fsc";

                _ProjectStub.CombinationProjects.Clear();
                _ProjectStub.CombinationProjects.Add(new CombinationProjectStub());
                _ProjectStub.CombinationProjects.Add(new CombinationProjectStub());
                _ProjectStub.CombinationProjects.Add(new CombinationProjectStub());
                _FdServiceStub.Test_SfdReturn = true;
                _FdServiceStub.Test_SfdFilename = expected_filename;

                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectSelectionViews_SelectCombinationProject", "ExpectedText"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectSelectionViews_CaptionSelectCombinationProject", "ExpectedCaption"));
                _IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_ProjectSelectionViews_HeaderSelectCombinationProject", "ExpectedHeader"));
                var testee = new testProjectFolder(_BopMain, _BopCombi, _BopSimu, null, _Log, new System.Windows.Size(10, 10), false, _FdServiceStub, _FsServiceStub);
                testee.Test_export_Override = true;
                // False here is the only change from the happy path, so the message box asserted
                // at the end can only come from export's result.
                testee.Test_export_Result = false;
                _FdServiceStub.Test_ShowSelectCombinationDialogRetVal = true;
                _FdServiceStub.Test_ShowSelectCombinationDialogOut = _ProjectStub.CombinationProjects[0];
                testee._buildMain = new BuildMainStub();
                testee._buildVerification = new BuildVerificationStub();
	
                // Code under test
                testee.ExportCombination();

                // Assert
                Assert.IsTrue(_FdServiceStub.Test_ShowSelectCombinationDialogCalled);
                Assert.AreEqual(true, _FdServiceStub.Test_ShowSelectCombinationDialogRetVal);
			    Assert.IsTrue(_FdServiceStub.Test_SfdCalled);
                Assert.AreEqual(true, _FdServiceStub.Test_SfdReturn);
                Assert.IsNotNull(_FdServiceStub.Test_SfdFilename);
                Assert.IsTrue(_FsServiceStub.Test_FileOpenCalled, "Die Methode Open() wurde nicht aufgerufen");
                Assert.AreEqual(expected_filename, _FsServiceStub.Test_FileOpenFilePath, "Open() Methode wurde mit falschem Namen aufgerufen");
                Assert.AreEqual(FileMode.Create, _FsServiceStub.Test_FileOpenMode, "Open() Methode wurde mit falschem Open-Mode aufgerufen");
                Assert.AreEqual(FileAccess.Write, _FsServiceStub.Test_FileOpenAccess, "Open() Methode wurde mit falschem Access-Mode aufgerufen");

                Assert.IsTrue(testee.Test_export_Called, "Die Methode 'export()' wurde nicht aufgerufen");
                Assert.IsFalse(testee.Test_export_Result);

                // Checked last; it is the only assertion linking the false export result to a
                // message box for the user.
                Assert.IsTrue(_FdServiceStub.Test_MsgboxCalled, "MessageBox erwartet");
            }

            #endregion        
        }

        #endregion
    }
}
