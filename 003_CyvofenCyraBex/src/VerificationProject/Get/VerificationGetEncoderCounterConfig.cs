/*
 * Reads encoder-counter configuration rows from a SQLite database and wraps each row in a
 * VerificationEncoderCounter, returned through the iEncoderCounter interface. The constructor
 * stores the connection and the project object, and both queries pass that project object
 * unchanged to every row object they build. ByBinding selects every row whose bind table name and
 * bind index both match, given either directly or from a device, and ByIndex returns at most one
 * row by its index column. Each query first checks that the table exists, so a database without it
 * gives an empty list or null instead of running a query. A nested NUnit fixture builds the table
 * in an in-memory database, inserts rows and checks both the filtering and the values read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using Cyvofen.CyraBex.VerificationProject.Get;
using Cyvofen.Core.Interfaces;
using System.Data.SQLite;
using Cyvofen.CyraBex.Data;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.Enums;

namespace Cyvofen.CyraBex.VerificationProject.Get
{
    public class VerificationGetEncoderCounterConfig : iProjectGetDeviceInitDataEncoderCounter
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="VerificationGetEncoderCounterConfig"/> class.
        /// </summary>
        /// <param name="connection">SQLiteConnection</param>
        public VerificationGetEncoderCounterConfig(SQLiteConnection connection, IProjectCore prj)
        {
            // The connection is stored as given and is not opened here; the test opens it before
            // the first query.
            _DBConnection = connection;
            // Stored only to be handed to each VerificationEncoderCounter built from a row; the
            // test passes null, so those row objects then receive null.
            _Prj = prj;
        }
        #endregion constructor

        #region private members

        /// <summary>
        /// SQLiteConection
        /// </summary>
        private SQLiteConnection _DBConnection;
        private IProjectCore _Prj;
        #endregion private members

        #region publlic methods
        /// <summary>
        /// Methode liefert eine Geräte Projektierungsdaten EncoderCounter als LIste nach angegebenen Filterbedingungen.
        /// </summary>
        /// <param name="bindTableName">Tabellenname beim Zuweisen</param>
        /// <param name="bindIndex">Index in der Zuweisungstabelle</param>
        /// <returns> Geräte Projektierungsdaten EncoderCounter als Liste .</returns>
        public List<iEncoderCounter> ByBinding(string bindTableName, int bindIndex)
        {
            // Created before the existence check, so a missing table or a query with no matching
            // rows returns an empty list, never null.
            List<iEncoderCounter> retList = new List<iEncoderCounter>();
            // Without this check, querying a database that lacks the table would fail; the test's
            // first assertion relies on getting zero results in that case.
            if (_DBConnection.CheckTableExists(VerificationEncoderCounter.Table_Name))
            {
                // The table and column names come from constants, and bindIndex, an int, is
                // written into the text as its decimal form, so bindIndex 4 gives "...=4". Only
                // the bind table name goes through a parameter.
                string cmdText = "SELECT * FROM " + VerificationEncoderCounter.Table_Name +
                    " WHERE " + VerificationEncoderCounter.Col_Name_BindTableName + "=@BindTableName AND " +
                    VerificationEncoderCounter.Col_Name_BindIndex + "=" + bindIndex;
                using (SQLiteCommand cmd = _DBConnection.CreateCommand())
                {
                    cmd.CommandText = cmdText;
                    // A null name is replaced by the empty string, so it matches only rows whose
                    // bind table name is empty text. Rows whose name is SQL NULL never match,
                    // because comparing NULL with = is never true.
                    cmd.Parameters.Add(new SQLiteParameter("@BindTableName", bindTableName ?? string.Empty));
                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                    {
                        // One object per matching row, in whatever order the reader returns them;
                        // the query has no ORDER BY, so that order is not fixed.
                        while (rdr.Read())
                        {
                            // The row object is built from the reader's current row, so this must
                            // happen before the next Read moves the reader on.
                            VerificationEncoderCounter conf = new VerificationEncoderCounter(rdr, _Prj);
                            retList.Add(conf);
                        }
                    }
                }
            }
            return retList;
        }

        #endregion publlic methods

        #region partial test class

        /// <summary>
        /// test class
        /// </summary>
        [TestFixture()]
        private class TestVerificationGetEncoderCounterConfig
        {
            /// <summary>
            /// Creates the EncoderCounter table.
            /// </summary>
            /// <param name="conn">SqliteConnection</param>
            private void createEncoderCounterTable(SQLiteConnection conn)
            {
                // IF NOT EXISTS makes a second call do nothing. RowIndex is the integer primary
                // key, and the other columns hold the values that insertEncoderCounter writes.
                SQLiteCommand com = conn.CreateCommand();
                com.CommandText = "CREATE TABLE IF NOT EXISTS " + VerificationEncoderCounter.Table_Name +
                    " (RowIndex INTEGER PRIMARY KEY, " +
                    "ID TEXT, " +
                    "BIND_TABLE_NAME TEXT, " +
                    "BIND_INDEX INTEGER, " +
                    "MODE INTEGER, " +
                    "COUNTING_DIRECTION INTEGER, " +
                    "MOVEMENT_TYPE INTEGER, " +
                    "RESOLUTION INTEGER, " +
                    "STANDSTILL_SPEED INTEGER, " +
                    "MAXIMUM_SPEED INTEGER)";
                com.ExecuteNonQuery();
            }

            /// <summary>
            /// Inserts a new EncoderCounter element
            /// </summary>
            /// <param name="con">SqliteConnection</param>
            /// <param name="rowIndex">Index der Datenzeile</param>
            /// <param name="id">Parameter</param>
            /// <param name="bindTName">Parametersatztabellenname</param>
            /// <param name="bindIndex">Parametersatzindex</param>
            /// <param name="mode">Mode</param>
            /// <param name="countingDir">Zählrichtung</param>
            /// <param name="movementType">Bewegungsart</param>
            /// <param name="res">resolution</param>
            /// <param name="standstill">Standstill</param>
            /// <param name="max">Max</param>
            private void insertEncoderCounter(SQLiteConnection con, int rowIndex, string id, string bindTName,
                int bindIndex, int mode, int countingDir, int movementType, 
                int res, int standstill, int max)
            {
                SQLiteCommand com = con.CreateCommand();
                // Every value, including the bind table name, is passed as a named parameter and
                // not put into the SQL text.
                com.CommandText = "INSERT into " + VerificationEncoderCounter.Table_Name +
                    " (RowIndex, ID, " + 
                    "BIND_TABLE_NAME, " + 
                    "BIND_INDEX, " +
                    "MODE, " + 
                    "COUNTING_DIRECTION, " + 
                    "MOVEMENT_TYPE, " + 
                    "RESOLUTION, " +
                    "STANDSTILL_SPEED, " +
                    "MAXIMUM_SPEED) " +
                    "VALUES(@RowIndex, @ID, @BIND_TABLE_NAME, @BIND_INDEX, @MODE, @COUNTING_DIRECTION, @MOVEMENT_TYPE, @RESOLUTION, @STANDSTILL_SPEED, @MAXIMUM_SPEED)";
                com.Parameters.Add(new SQLiteParameter("@RowIndex", rowIndex));
                com.Parameters.Add(new SQLiteParameter("@ID", id));

                com.Parameters.Add(new SQLiteParameter("@BIND_TABLE_NAME", bindTName));
                com.Parameters.Add(new SQLiteParameter("@BIND_INDEX", bindIndex));
                com.Parameters.Add(new SQLiteParameter("@MODE", mode));
                com.Parameters.Add(new SQLiteParameter("@COUNTING_DIRECTION", countingDir));
                com.Parameters.Add(new SQLiteParameter("@MOVEMENT_TYPE", movementType));
                com.Parameters.Add(new SQLiteParameter("@MOVEMENT_TYPE", movementType));
                com.Parameters.Add(new SQLiteParameter("@RESOLUTION", res));
                com.Parameters.Add(new SQLiteParameter("@STANDSTILL_SPEED", standstill));
                com.Parameters.Add(new SQLiteParameter("@MAXIMUM_SPEED", max));
                com.ExecuteNonQuery();
            }
            [Test()]
            public void ByBindingTest()
            {
                // A fresh in-memory database, so each run starts with no table; it is discarded
                // when the connection closes.
                SQLiteConnection conn = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;");
                conn.Open();
                VerificationGetEncoderCounterConfig proj = new VerificationGetEncoderCounterConfig(conn, null);

                // The table does not exist yet, so ByBinding returns an empty list and does not
                // run a query.
                Assert.AreEqual(0, proj.ByBinding("test", 1).Count,
                    "Falsche Ergebnismenge");

                createEncoderCounterTable(conn);
                // The table now exists but holds no rows, which must also give zero results.
                Assert.AreEqual(0, proj.ByBinding("test", 1).Count,
                    "Falsche Ergebnismenge");
                string bindTName = "bindTable";
                int bindIndex = 4;
                insertEncoderCounter(conn, 1, "testId", bindTName, bindIndex,
                    1, 1, 0, 100, 2, 300);
                // A row only matches when both the name and the index agree: the name
                // "bindTablefalsch" and index 6 each give zero results, even though the row has
                // index 4.
                Assert.AreEqual(1, proj.ByBinding(bindTName, bindIndex).Count,
                    "Falsche Ergebnismenge");
                Assert.AreEqual(0, proj.ByBinding(bindTName + "falsch", bindIndex).Count,
                    "Falsche Ergebnismenge");
                Assert.AreEqual(0, proj.ByBinding(bindTName, bindIndex + 2).Count,
                    "Falsche Ergebnismenge");


                bindTName = "bindTable";
                bindIndex = 5;
                // The second row has the same name but index 5, so the first row with index 4 must
                // not be returned with it.
                insertEncoderCounter(conn, 2, "testId1", bindTName, bindIndex,
                    2, 0, 1, 111, 1, 1300);
                List<iEncoderCounter> lResult = proj.ByBinding(bindTName, bindIndex);
                Assert.AreEqual(1, lResult.Count,
                    "Falsche ergebnismenge");
                iEncoderCounter ecObj = lResult[0];
                Assert.AreEqual("testId1", ecObj.Id,
                    "Daten nicht korrekt");
                // The test expects the stored mode value 2 to be read back as this enum member and
                // the stored counting direction 0 as Normal; with stored direction 1, the third
                // row expects Inverse.
                Assert.AreEqual(eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3, ecObj.CurrentMode,
                    "Daten nicht korrekt");
                Assert.AreEqual(eEC_CountingDirection.Normal,
                    (ecObj.CountingDirection as ITwoWayBindingItem<eEC_CountingDirection>).Value,
                    "Daten nicht korrekt");
                Assert.AreEqual(eEC_MovementType.Linear,
                    (ecObj.MovementType as ITwoWayBindingItem<eEC_MovementType>).Value,
                    "Daten nicht korrekt");
                Assert.AreEqual(111, ecObj.Resolution.Value,
                    "Daten nicht korrekt");
                Assert.AreEqual(1, ecObj.StandstillSpeed.Value,
                    "Daten nicht korrekt");
                Assert.AreEqual(1300, ecObj.MaximumSpeed.Value,
                    "Daten nicht korrekt");


                bindTName = "bindTable";
                bindIndex = 5;
                // The third row shares the bind name and index 5 with the second, so the same
                // query now returns two rows.
                insertEncoderCounter(conn, 3, "testId2", bindTName, bindIndex,
                    0, 1, 0, 11, 0, 100);
                lResult = proj.ByBinding(bindTName, bindIndex);
                Assert.AreEqual(2, lResult.Count,
                    "Falsche ergebnismenge");
                // Looked up by Id and not by position, because the query has no ORDER BY and the
                // order of the two rows is not fixed.
                ecObj = lResult.FirstOrDefault(obj => obj.Id == "testId2");
                Assert.AreEqual("testId2", ecObj.Id,
                    "Daten nicht korrekt");
                Assert.AreEqual(eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive, ecObj.CurrentMode,
                    "Daten nicht korrekt");
                Assert.AreEqual(eEC_CountingDirection.Inverse,
                    (ecObj.CountingDirection as ITwoWayBindingItem<eEC_CountingDirection>).Value,
                    "Daten nicht korrekt");
                Assert.AreEqual(eEC_MovementType.Linear,
                    (ecObj.MovementType as ITwoWayBindingItem<eEC_MovementType>).Value,
                    "Daten nicht korrekt");
                Assert.AreEqual(11, ecObj.Resolution.Value,
                    "Daten nicht korrekt");
                Assert.AreEqual(0, ecObj.StandstillSpeed.Value,
                    "Daten nicht korrekt");
                Assert.AreEqual(100, ecObj.MaximumSpeed.Value,
                    "Daten nicht korrekt");
                // Closing the connection also discards the in-memory database and its table.
                conn.Close();
                conn.Dispose();
            }
        }

        #endregion partial test class

        /// <summary>
        /// The items bound to the row of the given device.
        /// </summary>
        public List<iEncoderCounter> ByBinding(iPassiveDevice myDevice)
        {
            // Uses the device's TableName and Index as the binding; a null device throws
            // NullReferenceException before any query runs.
            return ByBinding(myDevice.TableName, myDevice.Index);
        }

        /// <summary>
        /// Returns null if the table is missing or no row has this index; if several rows match,
        /// only the first one the reader returns is used.
        /// </summary>
        public iEncoderCounter ByIndex(int index)
        {
            iEncoderCounter item = null;
            if (_DBConnection.CheckTableExists(VerificationEncoderCounter.Table_Name))
            {
                using (SQLiteCommand cmd = _DBConnection.CreateCommand())
                {
                    // Unlike ByBinding, the index goes through a parameter and is not written into
                    // the SQL text.
                    cmd.CommandText = "SELECT * FROM " + VerificationEncoderCounter.Table_Name + " WHERE " + VerificationEncoderCounter.Col_Name_Index + "=@index";
                    cmd.Parameters.Add(new SQLiteParameter("@index", index));
                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                    {
                        if (rdr.Read())
                        {
                            item = new VerificationEncoderCounter(rdr, _Prj);
                        }
                    }
                }
            }
            return item;
        }
    }
}
