/*
 * Turns the first row of a DataTable named USBACTIONS into a fixed set of seven permission flags
 * and a numeric device id, and carries NUnit tests for that mapping. Data enters only through the
 * constructor: it checks the table, reads row 0 column by column into readonly fields, and the
 * properties return those fields unchanged. The CAN_* flags are lenient and fall back to false on
 * a missing column, DBNull, empty or unparseable text. DEVICE_UNIQUE_ID is strict: each such
 * problem aborts construction with an FE_ErrorException carrying its own error id. Errors are
 * built against one ErrorConfig per instance, and all of them share a single static resource
 * stream.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using NUnit.Framework;

namespace Cyvofen.Fmsc.BaseObjects {
    /// <summary>
    /// Holds value-type fields that nothing writes after the constructor, so an instance reflects
    /// the row as it was at construction time. Later edits to the DataTable do not reach an
    /// existing instance.
    /// </summary>
    public class BaseUsbActions : IBaseUsbActions {

        /// <summary>
        /// Private nested NUnit fixture. Every case builds a fresh DataSet through
        /// generateTestDataSet, so a column removed or a cell overwritten in one case cannot leak
        /// into the next.
        /// </summary>
        [TestFixture]
        private class BaseUsbActionsTest {

            #region [Test-Helper-Methoden]

            /// <summary>
            /// Builds a DataSet with two tables. USBACTIONS has one valid row: device id text
            /// "12345", every flag "false" and OBJECT_Id 0. WrongTable exists only so its name
            /// fails the constructor's table-name check.
            /// </summary>
            private DataSet generateTestDataSet() {
                var ds = new DataSet();
                
                #region [TestData-Table-UsbActions]

                // The name must be exactly USBACTIONS, because the constructor compares TableName
                // with a plain string inequality and rejects anything else, including a different
                // letter case.
                var usbActionsTable = new DataTable("USBACTIONS");
                // Every column the constructor reads is typed string, which matches its is-string
                // tests; OBJECT_Id is added but the constructor never looks at it.
                usbActionsTable.Columns.Add("DEVICE_UNIQUE_ID", typeof(string));
                usbActionsTable.Columns.Add("CAN_EDIT_DEVICE_NUMBER", typeof(string));
                usbActionsTable.Columns.Add("CAN_ERASE_USER_AREA", typeof(string));
                usbActionsTable.Columns.Add("CAN_LIVE_DEBUG_STREAM", typeof(string));
                usbActionsTable.Columns.Add("CAN_OPEN_PROJECT", typeof(string));
                usbActionsTable.Columns.Add("CAN_READ_ERROR_LOG", typeof(string));
                usbActionsTable.Columns.Add("CAN_READ_HISTORY_LOG", typeof(string));
                usbActionsTable.Columns.Add("CAN_SAVE_PROJECT", typeof(string));
                usbActionsTable.Columns.Add("OBJECT_Id", typeof(int));
                ds.Tables.Add(usbActionsTable);
                // Values follow column order. "12345" parses as a uint, so this baseline row
                // constructs without error and yields all seven flags false.
                usbActionsTable.Rows.Add("12345", "false", "false", "false", "false", "false", "false", "false", 0);

                #endregion

                #region [TestData-Table-WrongTable]

                // Has none of the expected columns, yet only its name matters here, since the name
                // check throws before any column is inspected.
                var wrongTable = new DataTable("WrongTable");
                wrongTable.Columns.Add("Column-1", typeof(string));
                wrongTable.Columns.Add("Column-2", typeof(string));
                ds.Tables.Add(wrongTable);
                wrongTable.Rows.Add("Value-1", "Value-2");

                #endregion

                return ds;
            }

            #endregion


            /// <summary>
            /// Covers the two guard clauses that run before any cell is read: a null table and a
            /// wrongly named table. expectionCatched is set only inside catch, so the closing
            /// Assert.IsTrue fails whenever the constructor returns normally.
            /// </summary>
            [Test]
            public void Test_BaseUsbActions_Constructor_WithInvalidParameters() {
                bool expectionCatched = false;

                #region [Übergabe-Parameter testen]

                #region [DataTable = null]

                try {
                    new BaseUsbActions(null);
                } catch (Exception fe) {
                    // The following casts to FE_ErrorException only succeed if
                    // FE_NullPointerException derives from it; otherwise the cast itself throws
                    // InvalidCastException and the test errors.
                    Assert.IsInstanceOf(typeof(FE_NullPointerException), fe, "FE_NullPointerException erwartet");
                    // ClassID 157 is the number passed to ErrorConfig in the _EC field. ErrorID 1
                    // and MethodID 1 correspond to Error(_EC, 1, 1) in the null check.
                    Assert.AreEqual(157, ((FE_ErrorException)fe).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
                    Assert.AreEqual(1, ((FE_ErrorException)fe).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
                    Assert.AreEqual(1, ((FE_ErrorException)fe).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
                    expectionCatched = true;
                }

                Assert.IsTrue(expectionCatched, "FE_NullPointerException erwartet: Null-Pointer auf Übergabe-Parameter-1");

                #endregion

                #region [DataTable <> UsbAction]

                // A fresh DataSet supplies the WrongTable instance, and expectionCatched is reset
                // so the previous block's success cannot satisfy this one.
                var ds = generateTestDataSet();
                expectionCatched = false;

                try {
                    new BaseUsbActions(ds.Tables["WrongTable"]);
                } catch (Exception fe) {
                    // Expects the base FE_ErrorException with ErrorID 2, matching Error(_EC, 2, 1)
                    // from the table-name check.
                    Assert.IsInstanceOf(typeof(FE_ErrorException), fe, "FE_ErrorException erwartet");
                    Assert.AreEqual(157, ((FE_ErrorException)fe).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
                    Assert.AreEqual(1, ((FE_ErrorException)fe).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
                    Assert.AreEqual(2, ((FE_ErrorException)fe).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
                    expectionCatched = true;
                }

                Assert.IsTrue(expectionCatched, "FE_ErrorException erwartet: Übergabe einer falschen DataTable");

                #endregion

                #endregion
            }

            /// <summary>
            /// Walks the five paths of the flag parsing for CAN_ERASE_USER_AREA: missing column,
            /// DBNull, empty string, unparseable text and "true". Only the last may set the flag;
            /// the other four must leave the constructor's default of false and must not throw.
            /// </summary>
            [Test]
            public void Test_BaseUsbActions_CanEraseUserArea() {

                #region [1. Testfall : Tabelle-UsbActions - Spalte-CanEraseUserArea > ist nicht vorhanden]

                var ds = generateTestDataSet();
                // With the column removed, Columns.Contains returns false and the constructor
                // skips this flag without touching row 0.
                ds.Tables["USBACTIONS"].Columns.Remove("CAN_ERASE_USER_AREA");
                
                BaseUsbActions bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsFalse(bua.CanEraseUserArea, "Die CanEraseUserArea-Property wurde im Konstruktor falsch gesetzt");

                #endregion

                #region [2. Testfall : Tabelle-UsbActions - Spalte-CanEraseUserArea > ist vorhanden > liefert DBNull]

                ds = generateTestDataSet();
                // DBNull.Value fails the is-string test, so the flag keeps false and no exception
                // is raised.
                ds.Tables["USBACTIONS"].Rows[0]["CAN_ERASE_USER_AREA"] = DBNull.Value;
                
                bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsFalse(bua.CanEraseUserArea, "Die CanEraseUserArea-Property wurde im Konstruktor falsch gesetzt");

                #endregion

                #region [3. Testfall : Tabelle-UsbActions - Spalte-CanEraseUserArea > ist vorhanden > liefert string.empty]

                ds = generateTestDataSet();
                // An empty string passes the is-string test but is stopped by the emptiness test
                // before Boolean.TryParse runs.
                ds.Tables["USBACTIONS"].Rows[0]["CAN_ERASE_USER_AREA"] = string.Empty;
                
                bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsFalse(bua.CanEraseUserArea, "Die CanEraseUserArea-Property wurde im Konstruktor falsch gesetzt");

                #endregion

                #region [4. Testfall : Tabelle-UsbActions - Spalte-CanEraseUserArea > ist vorhanden > liefert keinen valide bool]

                ds = generateTestDataSet();
                // Boolean.TryParse returns false for this text, so the assignment is skipped and
                // the default stays.
                ds.Tables["USBACTIONS"].Rows[0]["CAN_ERASE_USER_AREA"] = "NoBoolValue";

                bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsFalse(bua.CanEraseUserArea, "Die CanEraseUserArea-Property wurde im Konstruktor falsch gesetzt");
                #endregion


                #region [5. Testfall : Tabelle-UsbActions - Spalte-CanEraseUserArea > ist vorhanden > liefert bool = true]

                ds = generateTestDataSet();
                // The baseline row holds "false"; switching only this cell to "true" shows the
                // flag is taken from its own column and not from a neighbour.
                ds.Tables["USBACTIONS"].Rows[0]["CAN_ERASE_USER_AREA"] = "true";

                bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsTrue(bua.CanEraseUserArea, "Die CanEraseUserArea-Property wurde im Konstruktor falsch gesetzt");

                #endregion
            }

            /// <summary>
            /// Runs the same five cases against CAN_EDIT_DEVICE_NUMBER, the first flag the
            /// constructor evaluates.
            /// </summary>
            [Test]
            public void Test_BaseUsbActions_CanEditDeviceNr() {
                #region [1. Testfall : Tabelle-UsbActions - Spalte-CanEditDeviceNr > ist nicht vorhanden]

                var ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Columns.Remove("CAN_EDIT_DEVICE_NUMBER");

                // The device id cell still holds "12345", so construction succeeds and only the
                // removed flag is affected.
                BaseUsbActions bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsFalse(bua.CanEditDeviceNr, "Die CanEditDeviceNr-Property wurde im Konstruktor falsch gesetzt");

                #endregion

                #region [2. Testfall : Tabelle-UsbActions - Spalte-CanEditDeviceNr > ist vorhanden > liefert DBNull]

                ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Rows[0]["CAN_EDIT_DEVICE_NUMBER"] = DBNull.Value;

                bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsFalse(bua.CanEditDeviceNr, "Die CanEditDeviceNr-Property wurde im Konstruktor falsch gesetzt");

                #endregion

                #region [3. Testfall : Tabelle-UsbActions - Spalte-CanEditDeviceNr > ist vorhanden > liefert string.empty]

                ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Rows[0]["CAN_EDIT_DEVICE_NUMBER"] = string.Empty;

                bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsFalse(bua.CanEditDeviceNr, "Die CanEditDeviceNr-Property wurde im Konstruktor falsch gesetzt");

                #endregion

                #region [4. Testfall : Tabelle-UsbActions - Spalte-CanEditDeviceNr > ist vorhanden > liefert keinen valide bool]

                ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Rows[0]["CAN_EDIT_DEVICE_NUMBER"] = "NoBoolValue";

                bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsFalse(bua.CanEditDeviceNr, "Die CanEditDeviceNr-Property wurde im Konstruktor falsch gesetzt");
                #endregion


                #region [5. Testfall : Tabelle-UsbActions - Spalte-CanEditDeviceNr > ist vorhanden > liefert bool = true]

                ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Rows[0]["CAN_EDIT_DEVICE_NUMBER"] = "true";

                bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsTrue(bua.CanEditDeviceNr, "Die CanEditDeviceNr-Property wurde im Konstruktor falsch gesetzt");

                #endregion
            }

            /// <summary>
            /// Checks CAN_LIVE_DEBUG_STREAM through missing column, DBNull, empty text, invalid
            /// text and "true"; only the last case may flip the property.
            /// </summary>
            [Test]
            public void Test_BaseUsbActions_CanLiveDebugStream() {
                #region [1. Testfall : Tabelle-UsbActions - Spalte-CanLiveDebugStream > ist nicht vorhanden]

                var ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Columns.Remove("CAN_LIVE_DEBUG_STREAM");

                BaseUsbActions bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsFalse(bua.CanLiveDebugStream, "Die CanLiveDebugStream-Property wurde im Konstruktor falsch gesetzt");

                #endregion

                #region [2. Testfall : Tabelle-UsbActions - Spalte-CanLiveDebugStream > ist vorhanden > liefert DBNull]

                ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Rows[0]["CAN_LIVE_DEBUG_STREAM"] = DBNull.Value;

                bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsFalse(bua.CanLiveDebugStream, "Die CanLiveDebugStream-Property wurde im Konstruktor falsch gesetzt");

                #endregion

                #region [3. Testfall : Tabelle-UsbActions - Spalte-CanLiveDebugStream > ist vorhanden > liefert string.empty]

                ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Rows[0]["CAN_LIVE_DEBUG_STREAM"] = string.Empty;

                bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsFalse(bua.CanLiveDebugStream, "Die CanLiveDebugStream-Property wurde im Konstruktor falsch gesetzt");

                #endregion

                #region [4. Testfall : Tabelle-UsbActions - Spalte-CanLiveDebugStream > ist vorhanden > liefert keinen valide bool]

                ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Rows[0]["CAN_LIVE_DEBUG_STREAM"] = "NoBoolValue";

                bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsFalse(bua.CanLiveDebugStream, "Die CanLiveDebugStream-Property wurde im Konstruktor falsch gesetzt");
                #endregion


                #region [5. Testfall : Tabelle-UsbActions - Spalte-CanLiveDebugStream > ist vorhanden > liefert bool = true]

                ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Rows[0]["CAN_LIVE_DEBUG_STREAM"] = "true";

                bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsTrue(bua.CanLiveDebugStream, "Die CanLiveDebugStream-Property wurde im Konstruktor falsch gesetzt");

                #endregion
            }

            /// <summary>
            /// Same case sequence for CAN_OPEN_PROJECT; a passing run shows that a missing column
            /// and a "false" cell end in the same state.
            /// </summary>
            [Test]
            public void Test_BaseUsbActions_CanOpenProject() {
                #region [1. Testfall : Tabelle-UsbActions - Spalte-CanOpenProject > ist nicht vorhanden]

                var ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Columns.Remove("CAN_OPEN_PROJECT");

                BaseUsbActions bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsFalse(bua.CanOpenProject, "Die CanOpenProject-Property wurde im Konstruktor falsch gesetzt");

                #endregion

                #region [2. Testfall : Tabelle-UsbActions - Spalte-CanOpenProject > ist vorhanden > liefert DBNull]

                ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Rows[0]["CAN_OPEN_PROJECT"] = DBNull.Value;

                bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsFalse(bua.CanOpenProject, "Die CanOpenProject-Property wurde im Konstruktor falsch gesetzt");

                #endregion

                #region [3. Testfall : Tabelle-UsbActions - Spalte-CanOpenProject > ist vorhanden > liefert string.empty]

                ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Rows[0]["CAN_OPEN_PROJECT"] = string.Empty;

                bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsFalse(bua.CanOpenProject, "Die CanOpenProject-Property wurde im Konstruktor falsch gesetzt");

                #endregion

                #region [4. Testfall : Tabelle-UsbActions - Spalte-CanOpenProject > ist vorhanden > liefert keinen valide bool]

                ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Rows[0]["CAN_OPEN_PROJECT"] = "NoBoolValue";

                bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsFalse(bua.CanOpenProject, "Die CanOpenProject-Property wurde im Konstruktor falsch gesetzt");
                #endregion


                #region [5. Testfall : Tabelle-UsbActions - Spalte-CanOpenProject > ist vorhanden > liefert bool = true]

                ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Rows[0]["CAN_OPEN_PROJECT"] = "true";

                bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsTrue(bua.CanOpenProject, "Die CanOpenProject-Property wurde im Konstruktor falsch gesetzt");

                #endregion
            }

            /// <summary>
            /// Exercises CAN_READ_ERROR_LOG; as in the other flag tests, each case regenerates the
            /// DataSet before changing one cell or column.
            /// </summary>
            [Test]
            public void Test_BaseUsbActions_CanReadErrorLog() {
                #region [1. Testfall : Tabelle-UsbActions - Spalte-CanReadErrorLog > ist nicht vorhanden]

                var ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Columns.Remove("CAN_READ_ERROR_LOG");

                BaseUsbActions bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsFalse(bua.CanReadErrorLog, "Die CanReadErrorLog-Property wurde im Konstruktor falsch gesetzt");

                #endregion

                #region [2. Testfall : Tabelle-UsbActions - Spalte-CanReadErrorLog > ist vorhanden > liefert DBNull]

                ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Rows[0]["CAN_READ_ERROR_LOG"] = DBNull.Value;

                bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsFalse(bua.CanReadErrorLog, "Die CanReadErrorLog-Property wurde im Konstruktor falsch gesetzt");

                #endregion

                #region [3. Testfall : Tabelle-UsbActions - Spalte-CanReadErrorLog > ist vorhanden > liefert string.empty]

                ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Rows[0]["CAN_READ_ERROR_LOG"] = string.Empty;

                bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsFalse(bua.CanReadErrorLog, "Die CanReadErrorLog-Property wurde im Konstruktor falsch gesetzt");

                #endregion

                #region [4. Testfall : Tabelle-UsbActions - Spalte-CanReadErrorLog > ist vorhanden > liefert keinen valide bool]

                ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Rows[0]["CAN_READ_ERROR_LOG"] = "NoBoolValue";

                bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsFalse(bua.CanReadErrorLog, "Die CanReadErrorLog-Property wurde im Konstruktor falsch gesetzt");
                #endregion


                #region [5. Testfall : Tabelle-UsbActions - Spalte-CanReadErrorLog > ist vorhanden > liefert bool = true]

                ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Rows[0]["CAN_READ_ERROR_LOG"] = "true";

                bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsTrue(bua.CanReadErrorLog, "Die CanReadErrorLog-Property wurde im Konstruktor falsch gesetzt");

                #endregion
            }

            /// <summary>
            /// Exercises CAN_READ_HISTORY_LOG with the five standard inputs, expecting false in all
            /// but the "true" case.
            /// </summary>
            [Test]
            public void Test_BaseUsbActions_CanReadHistoryLog() {
                #region [1. Testfall : Tabelle-UsbActions - Spalte-CanReadHistoryLog > ist nicht vorhanden]

                var ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Columns.Remove("CAN_READ_HISTORY_LOG");

                BaseUsbActions bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsFalse(bua.CanReadHistoryLog, "Die CanReadHistoryLog-Property wurde im Konstruktor falsch gesetzt");

                #endregion

                #region [2. Testfall : Tabelle-UsbActions - Spalte-CanReadHistoryLog > ist vorhanden > liefert DBNull]

                ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Rows[0]["CAN_READ_HISTORY_LOG"] = DBNull.Value;

                bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsFalse(bua.CanReadHistoryLog, "Die CanReadHistoryLog-Property wurde im Konstruktor falsch gesetzt");

                #endregion

                #region [3. Testfall : Tabelle-UsbActions - Spalte-CanReadHistoryLog > ist vorhanden > liefert string.empty]

                ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Rows[0]["CAN_READ_HISTORY_LOG"] = string.Empty;

                bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsFalse(bua.CanReadHistoryLog, "Die CanReadHistoryLog-Property wurde im Konstruktor falsch gesetzt");

                #endregion

                #region [4. Testfall : Tabelle-UsbActions - Spalte-CanReadHistoryLog > ist vorhanden > liefert keinen valide bool]

                ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Rows[0]["CAN_READ_HISTORY_LOG"] = "NoBoolValue";

                bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsFalse(bua.CanReadHistoryLog, "Die CanReadHistoryLog-Property wurde im Konstruktor falsch gesetzt");
                #endregion


                #region [5. Testfall : Tabelle-UsbActions - Spalte-CanReadHistoryLog > ist vorhanden > liefert bool = true]

                ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Rows[0]["CAN_READ_HISTORY_LOG"] = "true";

                bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsTrue(bua.CanReadHistoryLog, "Die CanReadHistoryLog-Property wurde im Konstruktor falsch gesetzt");

                #endregion
            }

            /// <summary>
            /// Exercises CAN_SAVE_PROJECT, the last lenient flag the constructor reads before the
            /// strict device id checks.
            /// </summary>
            [Test]
            public void Test_BaseUsbActions_CanSaveProject() {
                #region [1. Testfall : Tabelle-UsbActions - Spalte-CanSaveProject > ist nicht vorhanden]

                var ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Columns.Remove("CAN_SAVE_PROJECT");

                BaseUsbActions bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsFalse(bua.CanSaveProject, "Die CanSaveProject-Property wurde im Konstruktor falsch gesetzt");

                #endregion

                #region [2. Testfall : Tabelle-UsbActions - Spalte-CanSaveProject > ist vorhanden > liefert DBNull]

                ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Rows[0]["CAN_SAVE_PROJECT"] = DBNull.Value;
                
                bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsFalse(bua.CanSaveProject, "Die CanSaveProject-Property wurde im Konstruktor falsch gesetzt");

                #endregion

                #region [3. Testfall : Tabelle-UsbActions - Spalte-CanSaveProject > ist vorhanden > liefert string.empty]

                ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Rows[0]["CAN_SAVE_PROJECT"] = string.Empty;

                bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsFalse(bua.CanSaveProject, "Die CanSaveProject-Property wurde im Konstruktor falsch gesetzt");

                #endregion

                #region [4. Testfall : Tabelle-UsbActions - Spalte-CanSaveProject > ist vorhanden > liefert keinen valide bool]

                ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Rows[0]["CAN_SAVE_PROJECT"] = "NoBoolValue";

                bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsFalse(bua.CanSaveProject, "Die CanSaveProject-Property wurde im Konstruktor falsch gesetzt");
                #endregion

                #region [5. Testfall : Tabelle-UsbActions - Spalte-CanSaveProject > ist vorhanden > liefert bool = true]

                ds = generateTestDataSet();
                ds.Tables["USBACTIONS"].Rows[0]["CAN_SAVE_PROJECT"] = "true";

                bua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.IsTrue(bua.CanSaveProject, "Die CanSaveProject-Property wurde im Konstruktor falsch gesetzt");

                #endregion
            }

            /// <summary>
            /// Checks the strict path for DEVICE_UNIQUE_ID. Each malformed input must abort
            /// construction with its own ErrorID: 3 for a missing column, 4 for DBNull, 5 for empty
            /// text and 6 for unparseable text. A valid decimal string must come back unchanged
            /// through the uint property.
            /// </summary>
            [Test]
            public void Test_BaseUsbActions_DeviceUniqueId() {
                var ds = generateTestDataSet();
                bool expectionCatched = false;

                #region [1. Testfall : Tabelle-UsbActions - Spalte-DeviceUniqueId > ist nicht vorhanden]

                try {
                    var usbActionTable = ds.Tables["USBACTIONS"];
                    // Removing the column leads to the outermost else and Error(_EC, 3, 1). The
                    // flag columns are still present and get parsed first, which does not prevent
                    // the throw.
                    usbActionTable.Columns.Remove("DEVICE_UNIQUE_ID");
                    new BaseUsbActions(usbActionTable);
                } catch (Exception fe) {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), fe, "FE_ErrorException erwartet");
                    Assert.AreEqual(157, ((FE_ErrorException)fe).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
                    Assert.AreEqual(1, ((FE_ErrorException)fe).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
                    Assert.AreEqual(3, ((FE_ErrorException)fe).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
                    expectionCatched = true;
                }

                Assert.IsTrue(expectionCatched, "FE_ErrorException erwartet: Tabelle-UsbActions - Spalte-DeviceUniqueId > ist nicht vorhanden");

                #endregion

                #region [2. Testfall : Tabelle-UsbActions - Spalte-DeviceUniqueId > ist vorhanden > liefert DBNull]

                ds = generateTestDataSet();
                expectionCatched = false;

                try {
                    var usbActionTable = ds.Tables["USBACTIONS"];
                    // DBNull is not a string, so the type check fails and ErrorID 4 results.
                    usbActionTable.Rows[0]["DEVICE_UNIQUE_ID"] = DBNull.Value;
                    new BaseUsbActions(usbActionTable);
                } catch (Exception fe) {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), fe, "FE_ErrorException erwartet");
                    Assert.AreEqual(157, ((FE_ErrorException)fe).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
                    Assert.AreEqual(1, ((FE_ErrorException)fe).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
                    Assert.AreEqual(4, ((FE_ErrorException)fe).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
                    expectionCatched = true;
                }

                Assert.IsTrue(expectionCatched, "FE_ErrorException erwartet: Tabelle-UsbActions - Spalte-DeviceUniqueId > ist vorhanden > nicht vom Typ-string");

                #endregion

                #region [3. Testfall : Tabelle-UsbActions - Spalte-DeviceUniqueId > ist vorhanden > liefert string.empty]

                ds = generateTestDataSet();
                expectionCatched = false;

                try {
                    var usbActionTable = ds.Tables["USBACTIONS"];
                    // Empty text passes the type check but fails the emptiness check, giving
                    // ErrorID 5.
                    usbActionTable.Rows[0]["DEVICE_UNIQUE_ID"] = string.Empty;
                    new BaseUsbActions(usbActionTable);
                } catch (Exception fe) {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), fe, "FE_ErrorException erwartet");
                    Assert.AreEqual(157, ((FE_ErrorException)fe).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
                    Assert.AreEqual(1, ((FE_ErrorException)fe).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
                    Assert.AreEqual(5, ((FE_ErrorException)fe).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
                    expectionCatched = true;
                }

                Assert.IsTrue(expectionCatched, "FE_ErrorException erwartet: Tabelle-UsbActions - Spalte-DeviceUniqueId > ist vorhanden > liefert string.empty");

                #endregion

                #region [4. Testfall : Tabelle-UsbActions - Spalte-DeviceUniqueId > ist vorhanden > liefert string-Value der nicht in Typ-uint konvertierbar ist]

                ds = generateTestDataSet();
                expectionCatched = false;

                try {
                    var usbActionTable = ds.Tables["USBACTIONS"];
                    // uint.TryParse rejects text without digits, so the else branch throws ErrorID
                    // 6.
                    usbActionTable.Rows[0]["DEVICE_UNIQUE_ID"] = "NoUintValue";
                    new BaseUsbActions(usbActionTable);
                } catch (Exception fe) {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), fe, "FE_ErrorException erwartet");
                    Assert.AreEqual(157, ((FE_ErrorException)fe).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
                    Assert.AreEqual(1, ((FE_ErrorException)fe).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
                    Assert.AreEqual(6, ((FE_ErrorException)fe).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
                    expectionCatched = true;
                }

                Assert.IsTrue(expectionCatched, "FE_ErrorException erwartet: Tabelle-UsbActions - Spalte-DeviceUniqueId > ist vorhanden > nicht konvertierbar in Typ-uint");

                #endregion

                #region [5. Testfall : Tabelle-UsbActions - Spalte-DeviceUniqueId > ist vorhanden > liefert string-Value der nicht in Typ-uint konvertierbar ist]

                ds = generateTestDataSet();
                expectionCatched = false;

                try {
                    var usbActionTable = ds.Tables["USBACTIONS"];
                    // The text is numeric, but a negative value cannot be held in a uint, so
                    // TryParse fails and the same ErrorID 6 is expected as for letters.
                    usbActionTable.Rows[0]["DEVICE_UNIQUE_ID"] = "-012345";
                    new BaseUsbActions(usbActionTable);
                } catch (Exception fe) {
                    Assert.IsInstanceOf(typeof(FE_ErrorException), fe, "FE_ErrorException erwartet");
                    Assert.AreEqual(157, ((FE_ErrorException)fe).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
                    Assert.AreEqual(1, ((FE_ErrorException)fe).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
                    Assert.AreEqual(6, ((FE_ErrorException)fe).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
                    expectionCatched = true;
                }

                Assert.IsTrue(expectionCatched, "FE_ErrorException erwartet: Tabelle-UsbActions - Spalte-DeviceUniqueId > ist vorhanden > nicht konvertierbar in Typ-uint");

                #endregion

                #region [6. Testfall : Tabelle-UsbActions - Spalte-DeviceUniqueId > ist vorhanden > liefert valider Typ-uint als string-Value]

                ds = generateTestDataSet();

                uint deviceUniqueId = 1234;
                // uint.ToString produces plain decimal digits, so "1234" parses back to exactly
                // 1234.
                ds.Tables["USBACTIONS"].Rows[0]["DEVICE_UNIQUE_ID"] = deviceUniqueId.ToString();

                var ua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.AreEqual(deviceUniqueId, ua.DeviceUniqueId, "Die DeviceUniqueId wurde im Konstruktor falsch gesetzt");

                deviceUniqueId = 56789;
                // The same table is edited and passed in again; the new instance reads 56789,
                // which shows each construction re-reads row 0 instead of reusing earlier results.
                ds.Tables["USBACTIONS"].Rows[0]["DEVICE_UNIQUE_ID"] = deviceUniqueId.ToString();

                ua = new BaseUsbActions(ds.Tables["USBACTIONS"]);
                Assert.AreEqual(deviceUniqueId, ua.DeviceUniqueId, "Die DeviceUniqueId wurde im Konstruktor falsch gesetzt");

                #endregion
            }
        }

        /// <summary>
        /// Each instance builds its own ErrorConfig from the shared stream, the name string and
        /// class id 157, and the tests read 157 back as ClassID from every thrown error. Although
        /// it is declared first, this initializer can use errStream, because static fields are
        /// initialized before any instance is created.
        /// </summary>
        private readonly ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 157);
        /// <summary>
        /// Loaded once per AppDomain from a resource embedded in the executing assembly;
        /// GetManifestResourceStream returns null when no resource has that name. Every ErrorConfig
        /// receives this same Stream object.
        /// </summary>
        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        #region [private const]

        /// <summary>
        /// All eight fields are readonly and assigned only in the constructor. Each bool starts
        /// false there and changes only after a successful Boolean.TryParse.
        /// </summary>
        private readonly bool _CanEraseUserArea;
        private readonly bool _CanLiveDebugStream;
        private readonly bool _CanOpenProject;
        private readonly bool _CanReadErrorLog;
        private readonly bool _CanReadHistoryLog;
        private readonly bool _CanSaveProject;
        private readonly bool _CanEditDeviceNr;
        /// <summary>
        /// Has no explicit default. The constructor either assigns it from a parsed cell or throws,
        /// so no instance exists with it unset.
        /// </summary>
        private readonly uint _DeviceUniqueId;
        #endregion


        #region [Constructor public]

        /// <summary>
        /// Reads only row 0 of the table. The checks run in a fixed order: null first, then the
        /// exact name "USBACTIONS", then all seven flags, and the device id last. Errors 3 to 6 are
        /// therefore raised only after the flag cells have been read. A table with no rows makes
        /// the first Rows[0] access throw IndexOutOfRangeException instead of an FE error.
        /// </summary>
        public BaseUsbActions(DataTable usbActionsTable) {

            #region [Übergabe-Parameter testen]

            // Checked before anything dereferences the table. Error(_EC, 1, 1) yields ErrorID 1
            // and MethodID 1, and it is thrown as FE_NullPointerException rather than the base
            // FE_ErrorException.
            if (usbActionsTable == null) {
                throw new FE_NullPointerException(new Error(_EC, 1, 1));
            }

            // An ordinal, case-sensitive comparison: a table called "UsbActions" is rejected with
            // ErrorID 2 before any column is inspected.
            if (usbActionsTable.TableName != "USBACTIONS") {
                throw new FE_ErrorException(new Error(_EC, 2, 1));
            }

            #endregion

            #region [Setzen der private-Members]

            // Each flag follows the same steps. It defaults to false, then the column must exist,
            // the cell must be a non-empty string, and Boolean.TryParse must succeed; failing any
            // step silently keeps false. For example, "TRUE" gives true because Boolean.TryParse
            // ignores case, while "yes" or "1" give false.
            _CanEditDeviceNr = false;
            // Columns.Contains guards the Rows[0][name] lookups below, which would throw
            // ArgumentException for a column name the table lacks.
            if(usbActionsTable.Columns.Contains("CAN_EDIT_DEVICE_NUMBER")) {

                // The is-string test screens out DBNull and non-string values before the cast, so
                // the cast cannot throw InvalidCastException.
                if( usbActionsTable.Rows[0]["CAN_EDIT_DEVICE_NUMBER"] is string 
                    && (string)usbActionsTable.Rows[0]["CAN_EDIT_DEVICE_NUMBER"] != string.Empty)
                {
                    var temp = false;
                    // temp is copied into the field only when parsing succeeds, so a failed parse
                    // cannot overwrite the default, even though TryParse sets temp to false on
                    // failure.
                    if(Boolean.TryParse((string)usbActionsTable.Rows[0]["CAN_EDIT_DEVICE_NUMBER"], out temp)) {
                        _CanEditDeviceNr = temp;
                    }
                }
            }

            // Same lenient rule for the erase flag; the "NoBoolValue" test relies on the TryParse
            // branch being skipped and false remaining.
            _CanEraseUserArea = false;
            if (usbActionsTable.Columns.Contains("CAN_ERASE_USER_AREA")) {

                if (    usbActionsTable.Rows[0]["CAN_ERASE_USER_AREA"] is string
                    && (string)usbActionsTable.Rows[0]["CAN_ERASE_USER_AREA"] != string.Empty)
                {
                    var temp = false;
                    if (Boolean.TryParse((string)usbActionsTable.Rows[0]["CAN_ERASE_USER_AREA"], out temp)) {
                        _CanEraseUserArea = temp;
                    }
                }
            }

            // The cell is read three times, for the type check, the emptiness check and the parse;
            // all three see the same row 0 value, since nothing changes the table in between.
            _CanLiveDebugStream = false;
            if (usbActionsTable.Columns.Contains("CAN_LIVE_DEBUG_STREAM")) {

                if (usbActionsTable.Rows[0]["CAN_LIVE_DEBUG_STREAM"] is string
                    && (string)usbActionsTable.Rows[0]["CAN_LIVE_DEBUG_STREAM"] != string.Empty) {
                    var temp = false;
                    if (Boolean.TryParse((string)usbActionsTable.Rows[0]["CAN_LIVE_DEBUG_STREAM"], out temp)) {
                        _CanLiveDebugStream = temp;
                    }
                }
            }

            // A "false" cell and a missing column give the same result, so callers cannot tell an
            // explicit denial from absent data.
            _CanOpenProject = false;
            if (usbActionsTable.Columns.Contains("CAN_OPEN_PROJECT")) {

                if (usbActionsTable.Rows[0]["CAN_OPEN_PROJECT"] is string
                    && (string)usbActionsTable.Rows[0]["CAN_OPEN_PROJECT"] != string.Empty) {
                    var temp = false;
                    if (Boolean.TryParse((string)usbActionsTable.Rows[0]["CAN_OPEN_PROJECT"], out temp)) {
                        _CanOpenProject = temp;
                    }
                }
            }

            // Whitespace-only text is not equal to string.Empty, so it gets past the emptiness
            // check and reaches Boolean.TryParse, which then fails and leaves false.
            _CanReadErrorLog = false;
            if (usbActionsTable.Columns.Contains("CAN_READ_ERROR_LOG")) {

                if (usbActionsTable.Rows[0]["CAN_READ_ERROR_LOG"] is string
                    && (string)usbActionsTable.Rows[0]["CAN_READ_ERROR_LOG"] != string.Empty) {
                    var temp = false;
                    if (Boolean.TryParse((string)usbActionsTable.Rows[0]["CAN_READ_ERROR_LOG"], out temp)) {
                        _CanReadErrorLog = temp;
                    }
                }
            }

            // Columns are looked up by name, so the order of columns in the table does not affect
            // which cell feeds which flag.
            _CanReadHistoryLog = false;
            if (usbActionsTable.Columns.Contains("CAN_READ_HISTORY_LOG")) {

                if (usbActionsTable.Rows[0]["CAN_READ_HISTORY_LOG"] is string
                    && (string)usbActionsTable.Rows[0]["CAN_READ_HISTORY_LOG"] != string.Empty) {
                    var temp = false;
                    if (Boolean.TryParse((string)usbActionsTable.Rows[0]["CAN_READ_HISTORY_LOG"], out temp)) {
                        _CanReadHistoryLog = temp;
                    }
                }
            }

            // Last of the lenient flags; any exception thrown after this point comes from the
            // device id checks.
            _CanSaveProject = false;
            if (usbActionsTable.Columns.Contains("CAN_SAVE_PROJECT")) {

                if (usbActionsTable.Rows[0]["CAN_SAVE_PROJECT"] is string
                    && (string)usbActionsTable.Rows[0]["CAN_SAVE_PROJECT"] != string.Empty) {
                    var temp = false;
                    if (Boolean.TryParse((string)usbActionsTable.Rows[0]["CAN_SAVE_PROJECT"], out temp)) {
                        _CanSaveProject = temp;
                    }
                }
            }

            // Unlike the flags, every failure here throws, and the first failing check chooses the
            // ErrorID: 3 for no column, 4 for a cell that is not a string (DBNull included), 5 for
            // an empty string, 6 for text that does not parse as uint.
            if (usbActionsTable.Columns.Contains("DEVICE_UNIQUE_ID")) {
                if (usbActionsTable.Rows[0]["DEVICE_UNIQUE_ID"] is string) {
                    if ((string)usbActionsTable.Rows[0]["DEVICE_UNIQUE_ID"] != string.Empty) {
                        uint temp;
                        
                        // uint.TryParse uses NumberStyles.Integer and the current culture: "12345"
                        // gives 12345, while "-012345", letters or values above 4294967295 fail
                        // and lead to ErrorID 6.
                        if (uint.TryParse((string)usbActionsTable.Rows[0]["DEVICE_UNIQUE_ID"], out temp)) {
                            _DeviceUniqueId = temp;
                        } else {
                            throw new FE_ErrorException(new Error(_EC, 6, 1));
                        }
                    } else {
                        throw new FE_ErrorException(new Error(_EC, 5, 1));
                    }
                } else {
                    throw new FE_ErrorException(new Error(_EC, 4, 1));
                }
            } else {
                throw new FE_ErrorException(new Error(_EC, 3, 1));
            }
            #endregion

        }
        #endregion


        #region [private-Member-Access public]
        /// <summary>
        /// READ_ONLY - ja/nein
        /// die Seriennr. darf geändert werden
        /// </summary>
        public bool CanEditDeviceNr{
            // Returns the value fixed in the constructor; it is true only when row 0 held text
            // that Boolean.TryParse read as true.
            get {
                return _CanEditDeviceNr;
            }
        }

        /// <summary>
        /// READ_ONLY - ja/nein
        /// darf der User-Bereich gelöscht werden
        /// </summary>
        public bool CanEraseUserArea {
            // Never re-reads the table, so changing the source row after construction has no
            // effect on this value.
            get {
                return _CanEraseUserArea;
            }
        }

        /// <summary>
        /// READ_ONLY - ja/nein
        /// darf der Live-Debug-Stream gestartet werden
        /// </summary>
        public bool CanLiveDebugStream {
            // False both when the column was missing and when it held "false"; the instance keeps
            // no record of which case applied.
            get {
                return _CanLiveDebugStream;
            }
        }

        /// <summary>
        /// READ_ONLY - ja/nein
        /// darf ein Projektfile an eine verb. Station übertragen werden
        /// </summary>
        public bool CanOpenProject {
            // Constant for the object's lifetime, since the backing field is readonly and set once
            // in the constructor.
            get {
                return _CanOpenProject;
            }
        }

        /// <summary>
        /// READ_ONLY - ja/nein
        /// darf einn Error-Log ausgelesen werden
        /// </summary>
        public bool CanReadErrorLog {
            // Reflects only the first row of the table; any further rows were ignored at
            // construction.
            get {
                return _CanReadErrorLog;
            }
        }

        /// <summary>
        /// READ_ONLY - ja/nein
        /// darf der Histoy-Log ausgelesen werden
        /// </summary>
        public bool CanReadHistoryLog {
            // Any cell text other than a case-insensitive "true" or "false", including DBNull,
            // results in false here.
            get {
                return _CanReadHistoryLog;
            }
        }

        /// <summary>
        /// READ_ONLY - ja/nein
        /// darf das Projekt von einer verb. Station gesichert werden
        /// </summary>
        public bool CanSaveProject {
            // Set by the last of the seven lenient checks, just before the device id parsing.
            get {
                return _CanSaveProject;
            }
        }

        /// <summary>
        /// READ_ONLY - Dezimalwert
        /// eindeutige Device-ID (normalerweise die Stationsnr., auf dem
        /// Gerätepickerl)
        /// </summary>
        public uint DeviceUniqueId {
            // Can be 0 only when row 0 held a string that parses to zero, such as "0", because
            // every other invalid input throws before an instance exists.
            get { return _DeviceUniqueId; }
        }

        #endregion

    }
}
