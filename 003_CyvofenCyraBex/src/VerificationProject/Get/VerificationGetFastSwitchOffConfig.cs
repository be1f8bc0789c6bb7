/*
 * Reads fast switch-off configuration rows from a SQLite database and wraps each row in a
 * VerificationFastSwitchOff, returned through the iFastSwitchOffElement interface. The constructor
 * stores only the connection, and row objects are built from the data reader alone, with no
 * project object. ByBinding returns every row whose bind table name and bind index both match, and
 * ByIndex returns at most one row by its index column. Each query first checks that the table
 * exists, so a missing table gives an empty list or null. A nested NUnit fixture creates the table
 * with a deactivation column, four safety outputs and twelve inputs, inserts rows and checks how
 * the stored integers are read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using Cyvofen.CyraBex.VerificationProject.Get;
using Cyvofen.Core.Interfaces;
using System.Data.SQLite;
using Cyvofen.CyraBex.Data;
using Cyvofen.Core.Interfaces.Enums;

namespace Cyvofen.CyraBex.VerificationProject.Get
{
    public class VerificationGetFastSwitchOffConfig : iProjectGetDeviceInitDataFastSwitchOffElement
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="VerificationGetFastSwitchOffConfig"/> class.
        /// </summary>
        /// <param name="connection">SQLiteConnection</param>
        public VerificationGetFastSwitchOffConfig(SQLiteConnection connection)
        {
            // The connection is stored as given and is not opened here; the test opens it before
            // constructing this object.
            _DBConnection = connection;
        }
        #endregion constructor

        #region private members

        /// <summary>
        /// SQLiteConection
        /// </summary>
        private SQLiteConnection _DBConnection;
        #endregion private members

        #region publlic methods

        /// <summary>
        /// Methode liefert eine Geräte Projektierungsdaten FastSwitchOffElement als LIste nach angegebenen Filterbedingungen.
        /// </summary>
        /// <param name="bindTableName">Tabellenname beim Zuweisen</param>
        /// <param name="bindIndex">Index in der Zuweisungstabelle</param>
        /// <returns> Geräte Projektierungsdaten FastSwitchOffElement als Liste .</returns>
        public List<iFastSwitchOffElement> ByBinding(string bindTableName, int bindIndex)
        {
            // Created before the existence check, so a missing table or a query with no matching
            // rows gives an empty list, never null.
            List<iFastSwitchOffElement> retList = new List<iFastSwitchOffElement>();
            // Skips the query when the table is absent; the test's first assertion expects zero
            // results in that state.
            if (_DBConnection.CheckTableExists(VerificationFastSwitchOff.Table_Name))
            {
                // bindIndex, an int, is written into the text as its decimal form, for example
                // "...=5", and the bind table name is bound as a parameter.
                string cmdText = "SELECT * FROM " + VerificationFastSwitchOff.Table_Name +
                    " WHERE " + VerificationFastSwitchOff.Col_Name_BindTableName + "=@BindTableName AND " +
                    VerificationFastSwitchOff.Col_Name_BindIndex + "=" + bindIndex;
                using (SQLiteCommand cmd = _DBConnection.CreateCommand())
                {
                    cmd.CommandText = cmdText;
                    // A null name becomes the empty string, so it matches only rows with
                    // empty-text names. Rows with a SQL NULL name never match, because NULL
                    // compared with = is never true.
                    cmd.Parameters.Add(new SQLiteParameter("@BindTableName", bindTableName ?? string.Empty));
                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                    {
                        // One element per matching row, in the reader's order; without ORDER BY
                        // that order is not fixed.
                        while (rdr.Read())
                        {
                            // Built from the reader's current row, so it has to happen before the
                            // next Read advances the reader.
                            iFastSwitchOffElement conf = new VerificationFastSwitchOff(rdr);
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
        private class TestVerificationGetFastSwitchOffConfig
        {
            /// <summary>
            /// Creates the FastSwitchOff table.
            /// </summary>
            /// <param name="conn">SqliteConnection</param>
            private void createTable(SQLiteConnection conn)
            {
                SQLiteCommand com = conn.CreateCommand();
                // IF NOT EXISTS makes repeated calls harmless. The column list here fixes the
                // order that insertDataRow's parameters must follow: deactivation, outputs 1 to 4,
                // then inputs 1A to 6B.
                com.CommandText = "CREATE TABLE IF NOT EXISTS " + VerificationFastSwitchOff.Table_Name +
                    " (RowIndex INTEGER PRIMARY KEY, " +
                    "BIND_TABLE_NAME TEXT, " +
                    "BIND_INDEX INTEGER, " +
                    "DEACTIVATION INTEGER, " +
                    "SAFETY_OUTPUT1 INTEGER, " +
                    "SAFETY_OUTPUT2 INTEGER, " +
                    "SAFETY_OUTPUT3 INTEGER, " +
                    "SAFETY_OUTPUT4 INTEGER, " +
                    "INPUT1A INTEGER, " +
                    "INPUT1B INTEGER, " +
                    "INPUT2A INTEGER, " +
                    "INPUT2B INTEGER, " +
                    "INPUT3A INTEGER, " +
                    "INPUT3B INTEGER, " +
                    "INPUT4A INTEGER, " +
                    "INPUT4B INTEGER, " +
                    "INPUT5A INTEGER, " +
                    "INPUT5B INTEGER, " +
                    "INPUT6A INTEGER, " +
                    "INPUT6B INTEGER)";
                com.ExecuteNonQuery();
            }


            /// <summary>
            /// Inserts a new fastSwicthOff element
            /// </summary>
            /// <param name="con">SqliteConnection</param>
            /// <param name="rowIndex">Index der Datenzeile</param>
            /// <param name="bindTName">Parametersatztabellenname</param>
            /// <param name="bindIndex">Parametersatzindex</param>
            /// <param name="deact">Deactivation</param>
            /// <param name="sO1">SafetyOutput1</param>
            /// <param name="sO2">SafetyOutput2</param>
            /// <param name="i1A">Input1A</param>
            /// <param name="i1B">Input1B</param>
            /// <param name="i2A">Input2A</param>
            /// <param name="i2B">Input2B</param>
            private void insertDataRow(SQLiteConnection con, int rowIndex, string bindTName, 
                int bindIndex, 
                int deact, int sO1, int sO2, int sO3, int sO4,
                int i1A, int i1B, int i2A, int i2B, int i3A, int i3B,
                int i4A, int i4B, int i5A, int i5B, int i6A, int i6B)
            {
                SQLiteCommand com = con.CreateCommand();
                // All twenty values go in as named parameters, so none of them are put into the
                // SQL text.
                com.CommandText = "INSERT into " + VerificationFastSwitchOff.Table_Name +
                    " (RowIndex, BIND_TABLE_NAME, " +
                    "BIND_INDEX, " +
                    "DEACTIVATION, " +
                    "SAFETY_OUTPUT1, " +
                    "SAFETY_OUTPUT2, " +
                    "SAFETY_OUTPUT3, " +
                    "SAFETY_OUTPUT4, " +
                    "INPUT1A, " +
                    "INPUT1B, " +
                    "INPUT2A, " +
                    "INPUT2B, " +
                    "INPUT3A, " +
                    "INPUT3B, " +
                    "INPUT4A, " +
                    "INPUT4B, " +
                    "INPUT5A, " +
                    "INPUT5B, " +
                    "INPUT6A, " +
                    "INPUT6B) " +
                    "VALUES(@RowIndex, @BIND_TABLE_NAME, @BIND_INDEX, @DEACTIVATION, @SAFETY_OUTPUT1, @SAFETY_OUTPUT2, " +
                    "@SAFETY_OUTPUT3, @SAFETY_OUTPUT4, @INPUT1A, @INPUT1B, @INPUT2A, @INPUT2B, @INPUT3A, @INPUT3B, @INPUT4A, " +
                    "@INPUT4B, @INPUT5A, @INPUT5B, @INPUT6A, @INPUT6B)";
                com.Parameters.Add(new SQLiteParameter("@RowIndex", rowIndex));
                com.Parameters.Add(new SQLiteParameter("@BIND_TABLE_NAME", bindTName));
                com.Parameters.Add(new SQLiteParameter("@BIND_INDEX", bindIndex));
                com.Parameters.Add(new SQLiteParameter("@DEACTIVATION", deact));
                com.Parameters.Add(new SQLiteParameter("@SAFETY_OUTPUT1", sO1));
                com.Parameters.Add(new SQLiteParameter("@SAFETY_OUTPUT2", sO2));
                com.Parameters.Add(new SQLiteParameter("@SAFETY_OUTPUT3", sO3));
                com.Parameters.Add(new SQLiteParameter("@SAFETY_OUTPUT4", sO4));
                com.Parameters.Add(new SQLiteParameter("@INPUT1A", i1A));
                com.Parameters.Add(new SQLiteParameter("@INPUT1B", i1B));
                com.Parameters.Add(new SQLiteParameter("@INPUT2A", i2A));
                com.Parameters.Add(new SQLiteParameter("@INPUT2B", i2B));
                com.Parameters.Add(new SQLiteParameter("@INPUT3A", i3A));
                com.Parameters.Add(new SQLiteParameter("@INPUT3B", i3B));
                com.Parameters.Add(new SQLiteParameter("@INPUT4A", i4A));
                com.Parameters.Add(new SQLiteParameter("@INPUT4B", i4B));
                com.Parameters.Add(new SQLiteParameter("@INPUT5A", i5A));
                com.Parameters.Add(new SQLiteParameter("@INPUT5B", i5B));
                com.Parameters.Add(new SQLiteParameter("@INPUT6A", i6A));
                com.Parameters.Add(new SQLiteParameter("@INPUT6B", i6B));
                com.ExecuteNonQuery();
            }

            /// <summary>
            /// Tests the selection by binding.
            /// </summary>
            [Test()]
            public void ByBindingTest()
            {
                // Each run gets a fresh in-memory database that disappears when the connection is
                // closed.
                SQLiteConnection conn = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;");
                conn.Open();
                VerificationGetFastSwitchOffConfig proj = new VerificationGetFastSwitchOffConfig(conn);
                // The test checks ByBinding twice, first before the table exists and then on the
                // empty table; both must give zero results.
                Assert.AreEqual(0, proj.ByBinding("test", 1).Count, "Ergebnis falsch");
                createTable(conn);
                Assert.AreEqual(0, proj.ByBinding("test", 1).Count, "Ergebnis falsch");
                
                string bindTableName = "bindTable";
                int bindIndex = 4;
                // Convert.ToInt32 turns false into 0 and true into 1, so the four safety outputs
                // are stored as 0, 0, 0, 1 and only SafetyOutput4 is expected to read back as
                // true.
                insertDataRow(conn, 1, bindTableName, bindIndex,
                    0, Convert.ToInt32(false), Convert.ToInt32(false), 
                    Convert.ToInt32(false), Convert.ToInt32(true),
                    1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 2, 3);
                List<iFastSwitchOffElement> lResult = proj.ByBinding(bindTableName, bindIndex);
                Assert.AreEqual(1, lResult.Count, "Ergebnis falsch");
                iFastSwitchOffElement obj = lResult[0];
                // Stored deactivation 0 is expected to read back as NoDeactivation.
                Assert.AreEqual(eFS_Deactivation.NoDeactivation, obj.Deactivation, "Falscher Wert");
                Assert.IsFalse(obj.SafetyOutput1.Value, "Falscher Wert");
                Assert.IsFalse(obj.SafetyOutput2.Value, "Falscher Wert");
                Assert.IsFalse(obj.SafetyOutput3.Value, "Falscher Wert");
                Assert.IsTrue(obj.SafetyOutput4.Value, "Falscher Wert");
                Assert.AreEqual(eFS_InputUsage.NotUsed, obj.Input1A.Mode, "Falscher Wert");
                Assert.AreEqual(eFS_InputUsage.NotUsed, obj.Input1B.Mode, "Falscher Wert");
                Assert.AreEqual(eFS_InputUsage.NotUsed, obj.Input2A.Mode, "Falscher Wert");
                Assert.AreEqual(eFS_InputUsage.NotUsed, obj.Input2B.Mode, "Falscher Wert");
                Assert.AreEqual(eFS_InputUsage.NotUsed, obj.Input3A.Mode, "Falscher Wert");
                Assert.AreEqual(eFS_InputUsage.NotUsed, obj.Input3B.Mode, "Falscher Wert");
                Assert.AreEqual(eFS_InputUsage.NotUsed, obj.Input4A.Mode, "Falscher Wert");
                Assert.AreEqual(eFS_InputUsage.NotUsed, obj.Input4B.Mode, "Falscher Wert");
                Assert.AreEqual(eFS_InputUsage.NotUsed, obj.Input5A.Mode, "Falscher Wert");
                Assert.AreEqual(eFS_InputUsage.NotUsed, obj.Input5B.Mode, "Falscher Wert");
                Assert.AreEqual(eFS_InputUsage.NormalCondition_High, obj.Input6A.Mode, "Falscher Wert");
                Assert.AreEqual(eFS_InputUsage.NormalCondition_Low, obj.Input6B.Mode, "Falscher Wert");
                // A match needs both fields to agree: a changed name or index 6 gives zero
                // results, even though the row with index 4 exists.
                Assert.AreEqual(0, proj.ByBinding(bindTableName + "falsch", bindIndex).Count, "Ergebnis falsch");
                Assert.AreEqual(0, proj.ByBinding(bindTableName, bindIndex + 2).Count, "Ergebnis falsch");
                bindTableName = "bindTable";
                bindIndex = 5;
                // The second row uses index 5 and stored deactivation 4, which is expected to read
                // back as Deactivation_In4. Its outputs are stored as 1, 0, 1, 0.
                insertDataRow(conn, 2, bindTableName, bindIndex,
                    4, Convert.ToInt32(true), Convert.ToInt32(false),
                    Convert.ToInt32(true), Convert.ToInt32(false),
                    3, 2, 1, 1, 1, 1, 0, 1, 1, 1, 1, 1);
                lResult = proj.ByBinding(bindTableName, bindIndex);
                // Only the index-5 row is returned, even though the index-4 row has the same bind
                // table name.
                Assert.AreEqual(1, lResult.Count, "Ergebnis falsch");
                obj = lResult[0];
                // The assertions below read lResult[0]. This is fixed because only one row matches
                // at this point.
                Assert.AreEqual(eFS_Deactivation.Deactivation_In4, obj.Deactivation, "Falscher Wert");
                Assert.IsTrue(obj.SafetyOutput1.Value, "Falscher Wert");
                Assert.IsFalse(obj.SafetyOutput2.Value, "Falscher Wert");
                Assert.IsTrue(obj.SafetyOutput3.Value, "Falscher Wert");
                Assert.IsFalse(obj.SafetyOutput4.Value, "Falscher Wert");
                // Input1A is stored as 3 and Input1B as 2, giving NormalCondition_Low and
                // NormalCondition_High. Input4A is stored as 0, giving NotAvailable; every other
                // input is stored as 1 and gives NotUsed.
                Assert.AreEqual(eFS_InputUsage.NormalCondition_Low, obj.Input1A.Mode, "Falscher Wert");
                Assert.AreEqual(eFS_InputUsage.NormalCondition_High, obj.Input1B.Mode, "Falscher Wert");
                Assert.AreEqual(eFS_InputUsage.NotUsed, obj.Input2A.Mode, "Falscher Wert");
                Assert.AreEqual(eFS_InputUsage.NotUsed, obj.Input2B.Mode, "Falscher Wert");
                Assert.AreEqual(eFS_InputUsage.NotUsed, obj.Input3A.Mode, "Falscher Wert");
                Assert.AreEqual(eFS_InputUsage.NotUsed, obj.Input3B.Mode, "Falscher Wert");
                Assert.AreEqual(eFS_InputUsage.NotAvailable, obj.Input4A.Mode, "Falscher Wert");
                Assert.AreEqual(eFS_InputUsage.NotUsed, obj.Input4B.Mode, "Falscher Wert");
                Assert.AreEqual(eFS_InputUsage.NotUsed, obj.Input5A.Mode, "Falscher Wert");
                Assert.AreEqual(eFS_InputUsage.NotUsed, obj.Input5B.Mode, "Falscher Wert");
                Assert.AreEqual(eFS_InputUsage.NotUsed, obj.Input6A.Mode, "Falscher Wert");
                Assert.AreEqual(eFS_InputUsage.NotUsed, obj.Input6B.Mode, "Falscher Wert");
                // A third row with the same name and index 5 but different deactivation and output
                // values, so both index-5 rows should now match.
                insertDataRow(conn, 3, bindTableName, bindIndex,
                    2, Convert.ToInt32(true), Convert.ToInt32(true),
                    Convert.ToInt32(true), Convert.ToInt32(false),
                    3, 2, 1, 1, 1, 1, 0, 1, 1, 1, 1, 1);
                lResult = proj.ByBinding(bindTableName, bindIndex);
                // Only the count is checked here, so the test does not depend on the order of the
                // two returned rows.
                Assert.AreEqual(2, lResult.Count, "Ergebnis falsch");
            }
        }

        #endregion partial test class

        /// <summary>
        /// Returns null if the table is missing or no row has this index; if several rows match,
        /// only the first one the reader returns is used.
        /// </summary>
        public iFastSwitchOffElement ByIndex(int index)
        {
            iFastSwitchOffElement item = null;
            if (_DBConnection.CheckTableExists(VerificationFastSwitchOff.Table_Name))
            {
                using (SQLiteCommand cmd = _DBConnection.CreateCommand())
                {
                    // The index is bound as a parameter here, unlike ByBinding, which writes
                    // bindIndex into the SQL text.
                    cmd.CommandText = "SELECT * FROM " + VerificationFastSwitchOff.Table_Name + " WHERE " + VerificationFastSwitchOff.Col_Name_Index + "=@index";
                    cmd.Parameters.Add(new SQLiteParameter("@index", index));
                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                    {
                        // Reads at most one row; later matches stay unread and are dropped when
                        // the reader is disposed.
                        if (rdr.Read())
                        {
                            item = new VerificationFastSwitchOff(rdr);
                        }
                    }
                }
            }
            return item;
        }
    }
}
