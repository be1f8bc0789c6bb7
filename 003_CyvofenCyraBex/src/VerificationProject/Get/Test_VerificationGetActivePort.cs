/*
 * Runs NUnit tests that build small SQLite schemas in a fresh in-memory database and check what
 * VerificationGetActivePort's lookups return from them. Each helper except creatActivePortTable
 * creates its table with CREATE TABLE IF NOT EXISTS and then inserts one row through a
 * parameterized command, so the helpers can be called repeatedly and in any order. Each test
 * queries first with no table, then with an empty active-port table, expecting null or an empty
 * list. It then chains rows through BIND_TABLE_NAME and BIND_INDEX: an active port points to a
 * passive port, which points to a device, app or combination row. Finally it asserts which active
 * ports the traversal returns and, for call positions, in what order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using Cyvofen.Core.Interfaces;
using Cyvofen.CyraBex.Data;
using NUnit.Framework;

namespace Cyvofen.CyraBex.VerificationProject.Get
{
    public partial class VerificationGetActivePort
    {
        /// <summary>
        /// The fixture is nested inside the partial VerificationGetActivePort class, which lets the
        /// tests name PassiveDevices_TableName and PassiveCombinations_TableName without qualifying
        /// them.
        /// </summary>
        [TestFixture]
        class Test_VerificationGetActivePort
        {
            #region Helper Method
            /// <summary>
            /// Creates only the empty active-port table and inserts nothing. The queried methods
            /// check that this table exists before reading, so until it is created they return null
            /// or an empty list rather than failing.
            /// </summary>
            private void creatActivePortTable(SQLiteConnection conn)
            {
                SQLiteCommand command = conn.CreateCommand();

                //erstelle Tabelle
                command.CommandText = "CREATE TABLE IF NOT EXISTS " + VerificationActivePort.Table_Name
                    + " (RowIndex INTEGER PRIMARY KEY, ID TEXT, BIND_TABLE_NAME TEXT, BIND_INDEX INTEGER)";
                command.ExecuteNonQuery();
            }

            /// <summary>
            /// Expects the active-port table to exist already, because unlike the other helpers it
            /// does not create it. RowIndex is the INTEGER PRIMARY KEY, so inserting the same
            /// rowIndex twice into one database makes ExecuteNonQuery throw.
            /// </summary>
            private void insertActivePort(SQLiteConnection conn, int rowIndex, String id, String bindTableName, int bindIndex)
            {
                SQLiteCommand command = conn.CreateCommand();
                //Datensatz einfügen
                command.CommandText = "INSERT into " + VerificationActivePort.Table_Name + " (RowIndex, ID, BIND_TABLE_NAME, BIND_INDEX) VALUES(@RowIndex, @ID, @BIND_TABLE_NAME, @BIND_INDEX)";
                command.Parameters.Add(new SQLiteParameter("@RowIndex", rowIndex));
                command.Parameters.Add(new SQLiteParameter("@ID", id));
                command.Parameters.Add(new SQLiteParameter("@BIND_TABLE_NAME", bindTableName));
                command.Parameters.Add(new SQLiteParameter("@BIND_INDEX", bindIndex));

                command.ExecuteNonQuery();
            }

            /// <summary>
            /// Each call adds one device row. DEVICE_NR is the column CheckForDeviceWithNr converts
            /// and compares with the requested device number.
            /// </summary>
            private void insertPassiveDevice(SQLiteConnection conn, int rowIndex, int deviceNr)
            {
                SQLiteCommand command = conn.CreateCommand();

                //erstelle Tabelle
                command.CommandText = "CREATE TABLE IF NOT EXISTS " + VerificationGetActivePort.PassiveDevices_TableName
                    + " (RowIndex INTEGER PRIMARY KEY, DEVICE_NR INTEGER)";
                command.ExecuteNonQuery();

                command = conn.CreateCommand();

                //Datensatz einfügen
                command.CommandText = "INSERT into " + VerificationGetActivePort.PassiveDevices_TableName + " (RowIndex, DEVICE_NR) VALUES(@RowIndex, @DEVICE_NR)";
                command.Parameters.Add(new SQLiteParameter("@RowIndex", rowIndex));
                command.Parameters.Add(new SQLiteParameter("@DEVICE_NR", deviceNr));
                command.ExecuteNonQuery();
            }

            /// <summary>
            /// A passive-port row holds only a binding. Both traversals read BIND_TABLE_NAME and
            /// BIND_INDEX from it and then select the row whose RowIndex equals that index in the
            /// named table.
            /// </summary>
            private void insertPassivePort(SQLiteConnection conn, int rowIndex, String bindTableName, int bindIndex)
            {
                SQLiteCommand command = conn.CreateCommand();

                //erstelle Tabelle
                command.CommandText = "CREATE TABLE IF NOT EXISTS " + VerificationPassivePort.Table_Name
                    + " (RowIndex INTEGER PRIMARY KEY, BIND_TABLE_NAME TEXT, BIND_INDEX INTEGER)";
                command.ExecuteNonQuery();

                command = conn.CreateCommand();
                //Datensatz einfügen
                command.CommandText = "INSERT into " + VerificationPassivePort.Table_Name + " (RowIndex, BIND_TABLE_NAME, BIND_INDEX) VALUES(@RowIndex, @BIND_TABLE_NAME, @BIND_INDEX)";
                command.Parameters.Add(new SQLiteParameter("@RowIndex", rowIndex));
                command.Parameters.Add(new SQLiteParameter("@BIND_TABLE_NAME", bindTableName));
                command.Parameters.Add(new SQLiteParameter("@BIND_INDEX", bindIndex));
                command.ExecuteNonQuery();
            }

            /// <summary>
            /// CallPosition is the value GetCallPositionFromCombination returns for an app row, and
            /// OfAppModulesAndCombinations sorts its result by it.
            /// </summary>
            private void insertPassiveApp(SQLiteConnection conn, int rowIndex, int callPosition)
            {
                SQLiteCommand command = conn.CreateCommand();

                //erstelle Tabelle
                command.CommandText = "CREATE TABLE IF NOT EXISTS " + VerificationPassiveApp.Table_Name
                    + " (RowIndex INTEGER PRIMARY KEY, CallPosition INTEGER)";
                command.ExecuteNonQuery();

                command = conn.CreateCommand();
                //Datensatz einfügen
                command.CommandText = "INSERT into " + VerificationPassiveApp.Table_Name + " (RowIndex, CallPosition) VALUES(@RowIndex, @CallPosition)";
                command.Parameters.Add(new SQLiteParameter("@RowIndex", rowIndex));
                command.Parameters.Add(new SQLiteParameter("@CallPosition", callPosition));
                command.ExecuteNonQuery();
            }

            /// <summary>
            /// Uses PassiveCombinations_TableName as the table name, which sends a binding to this
            /// table into the branch that reads CallPosition directly instead of following another
            /// binding.
            /// </summary>
            private void insertPassiveCombination(SQLiteConnection conn, int rowIndex, int callPosition)
            {
                SQLiteCommand command = conn.CreateCommand();

                //erstelle Tabelle
                command.CommandText = "CREATE TABLE IF NOT EXISTS " + VerificationGetActivePort.PassiveCombinations_TableName
                    + " (RowIndex INTEGER PRIMARY KEY, CallPosition INTEGER)";
                command.ExecuteNonQuery();

                command = conn.CreateCommand();
                //Datensatz einfügen
                command.CommandText = "INSERT into " + VerificationGetActivePort.PassiveCombinations_TableName + " (RowIndex, CallPosition) VALUES(@RowIndex, @CallPosition)";
                command.Parameters.Add(new SQLiteParameter("@RowIndex", rowIndex));
                command.Parameters.Add(new SQLiteParameter("@CallPosition", callPosition));
                command.ExecuteNonQuery();
            }
            #endregion

            #region Tests
            [Test]
            public void ByIndex_Test()
            {
                // Each new ":memory:" connection opens its own empty database, so every test
                // starts without tables and cannot see rows inserted by another test.
                SQLiteConnection conn = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;");
                conn.Open();
                // The project argument is null. The assertions look only at the index, id and
                // binding values of the returned ports.
                VerificationGetActivePort ap = new VerificationGetActivePort(conn, null);
                
                //keine Datenbank, darf keine Daten finden
                Assert.IsNull(ap.ByIndex(1), "Keine Daten, Null erwartet");

                //Tabelle anlegen, im Test keine Daten vorhanden
                creatActivePortTable(conn);
                // The table exists but holds no rows, so the reader loop never runs and ByIndex
                // returns its initial null.
                Assert.IsNull(ap.ByIndex(1), "Keine Daten, Null erwartet");

                //Einfügen
                insertActivePort(conn, 1, "TestId", "TestBind", 2);
                //anderen Index suchen, nicht gefunden
                Assert.IsNull(ap.ByIndex(2), "Null erwartet da es kein Port mit index 2 gibt");

                // Row 1 matches on the index column, and each field must come back exactly as it
                // was inserted.
                iActivePort port = ap.ByIndex(1);
                Assert.IsNotNull(port, "ActivePort nicht gefunden");
                Assert.AreEqual(1, port.Index, "Falscher Index");
                Assert.AreEqual("TestId", port.Id, "Falsche Id");
                Assert.AreEqual("TestBind", port.BindTableName, "Binding falsch");
                Assert.AreEqual(2, port.BindIndex, "Binding falsch");

                //zweites einfügen
                insertActivePort(conn, 0, "TestId1", "TestBind1", 3);

                // RowIndex 0 is a valid key. This checks that index zero is found, and that the
                // second row does not replace the first one's values in the lookup.
                port = ap.ByIndex(0);
                Assert.IsNotNull(port, "ActivePort nicht gefunden");
                Assert.AreEqual(0, port.Index, "Falscher Index");
                Assert.AreEqual("TestId1", port.Id, "Falsche Id");
                Assert.AreEqual("TestBind1", port.BindTableName, "Binding falsch");
                Assert.AreEqual(3, port.BindIndex, "Binding falsch");
            }

            [Test]
            public void ByDeviceNr_Test()
            {
                SQLiteConnection conn = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;");
                conn.Open();
                VerificationGetActivePort ap = new VerificationGetActivePort(conn, null);

                //keine Datenbank, darf keine Daten finden
                Assert.AreEqual(0, ap.ByDeviceNumber(1).Count, "Keine Daten, leere Liste erwartet (1)");

                //Tabelle anlegen, im Test keine Daten vorhanden
                creatActivePortTable(conn);
                Assert.AreEqual(0, ap.ByDeviceNumber(1).Count, "Keine Daten, leere Liste erwartet (2)");

                //Einfügen
                insertPassiveDevice(conn, 1, 5);
                // Passive ports 1, 2 and 3 all bind to device row 1, which has DEVICE_NR 5. Active
                // ports 5, 6 and 7 then bind to passive ports 1, 2 and 3, so each forms a two-hop
                // chain that ends at device number 5.
                insertPassivePort(conn, 1, PassiveDevices_TableName, 1);
                insertPassivePort(conn, 2, PassiveDevices_TableName, 1);
                insertPassivePort(conn, 3, PassiveDevices_TableName, 1);
                insertActivePort(conn, 5, "TestID", VerificationPassivePort.Table_Name, 1);
                insertActivePort(conn, 6, "TestID1", VerificationPassivePort.Table_Name, 2);
                insertActivePort(conn, 7, "TestID2", VerificationPassivePort.Table_Name, 3);
                //weiteres Device einfügen
                insertPassiveDevice(conn, 2, 6);
                // Second chain: active port 8 points to passive port 4, which points to device row
                // 2 with number 6. CheckForDeviceWithNr reaches that device, finds 6 ≠ 5 and
                // returns false, so port 8 must not appear in the result for device 5.
                insertPassivePort(conn, 4, PassiveDevices_TableName, 2);
                insertActivePort(conn, 8, "TestID3", VerificationPassivePort.Table_Name, 4);

                //falsche Devicenummer, nichts sollte gefunden werden
                Assert.AreEqual(0, ap.ByDeviceNumber(10).Count, "Falsche Devicenummer, es darf nichts gefunden werden");
                //richtige Devicenummer, drei Ports erwartet
                List<iActivePort> ports = ap.ByDeviceNumber(5);
                Assert.IsNotNull(ports, "Es sollten ActivePorts gefunden werden");
                // Trace for ByDeviceNumber(5): each active port bound to the passive-port table is
                // followed to its passive-port row. The recursion then enters the device table,
                // where DEVICE_NR 5 matches for ports 5 to 7. Exists is used because this test
                // does not assert the order of the result.
                Assert.AreEqual(3, ports.Count, "Falsche Anzahl an ActivePorts gefunden");
                Assert.IsTrue(ports.Exists(delegate(iActivePort aP)
                        {
                            return aP.Index == 5 && aP.Id.Equals("TestID") && aP.BindTableName.Equals(VerificationPassivePort.Table_Name) && aP.BindIndex == 1;
                        }), "Erwarteter ActivePort nicht gefunden");
                Assert.IsTrue(ports.Exists(delegate(iActivePort aP)
                        {
                            return aP.Index == 6 && aP.Id.Equals("TestID1") && aP.BindTableName.Equals(VerificationPassivePort.Table_Name) && aP.BindIndex == 2;
                        }), "Erwarteter ActivePort nicht gefunden");
                Assert.IsTrue(ports.Exists(delegate(iActivePort aP)
                        {
                            return aP.Index == 7 && aP.Id.Equals("TestID2") && aP.BindTableName.Equals(VerificationPassivePort.Table_Name) && aP.BindIndex == 3;
                        }), "Erwarteter ActivePort nicht gefunden");
            }

            [Test]
            public void OfAppModulesAndCombinations_Test()
            {
                SQLiteConnection conn = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;");
                conn.Open();
                VerificationGetActivePort ap = new VerificationGetActivePort(conn, null);

                //keine Datenbank, darf keine Daten finden
                Assert.AreEqual(0, ap.OfAppModulesAndCombinations().Count, "Keine Daten erwartet");

                //Tabelle anlegen
                creatActivePortTable(conn);
                // Only the active-port table exists at this point. The query finds no rows, so the
                // result stays empty.
                Assert.AreEqual(0, ap.OfAppModulesAndCombinations().Count, "Keine Daten erwartet");

                //Daten einfügen
                //einfache Combination mit einem ActivePort
                insertPassiveCombination(conn, 4, 8);
                //PassivePort der auf die Combination zeigt
                insertPassivePort(conn, 1, PassiveCombinations_TableName, 4);
                //ActivePort der auf den Port zeigt
                insertActivePort(conn, 1, "TestId", VerificationPassivePort.Table_Name, 1);
                //AppModule welches einen CallingPort hat welcher auf einen ActivePort zeigt
                insertPassiveApp(conn, 3, 4);
                // App row 3 has CallPosition 4, lower than the combination's 8, so active port 3,
                // which reaches it through passive port 2, must sort ahead of active port 1.
                insertPassivePort(conn, 2, VerificationPassiveApp.Table_Name, 3);
                insertActivePort(conn, 3, "TestId1", VerificationPassivePort.Table_Name, 2);
                //ein anderer Port der auf ein Device zeigt, wird hier nicht gefunden
                insertPassivePort(conn, 3, "TestTable", 5);
                // Active port 2 points to passive port 3, which points to "TestTable", a table
                // that is never created. GetCallPositionFromCombination returns -1 at its
                // table-exists check, so port 2 is dropped and the count stays 2.
                insertActivePort(conn, 2, "TestId2", VerificationPassivePort.Table_Name, 3);

                // Each call re-reads the database, so rows inserted after an earlier call are
                // picked up by a later one.
                List<iActivePort> activeports = ap.OfAppModulesAndCombinations();
                Assert.IsNotNull(activeports, "Keine Daten gefunden");
                Assert.AreEqual(2, activeports.Count, "Falsche Anzahl ActivePorts");
                Assert.IsTrue(activeports.Exists(delegate(iActivePort aP)
                        {
                            return aP.Index == 1 && aP.Id.Equals("TestId") && aP.BindTableName.Equals(VerificationPassivePort.Table_Name) && aP.BindIndex == 1;
                        }), "Erwarteter ActivePort nicht gefunden");
                Assert.IsTrue(activeports.Exists(delegate(iActivePort aP)
                        {
                            return aP.Index == 3 && aP.Id.Equals("TestId1") && aP.BindTableName.Equals(VerificationPassivePort.Table_Name) && aP.BindIndex == 2;
                        }), "Erwarteter ActivePort nicht gefunden");
                // The order comes from the SortedDictionary keyed by call position: key 4 (active
                // port 3) comes before key 8 (active port 1).
                Assert.IsTrue(activeports[0].Index == 3, "Sortierung nicht anhand der CallPosition");
                Assert.IsTrue(activeports[1].Index == 1, "Sortierung nicht anhand der CallPosition");

                //ein neues AppModul einfügen, dieses hat eine kleiner CallingPosition und sollte daher an erster Stelle sein.
                insertPassiveApp(conn, 13, 5);
                insertPassivePort(conn, 12, VerificationPassiveApp.Table_Name, 13);
                // New chain: active port 4 points to passive port 12, which points to app row 13
                // with CallPosition 5. Its id repeats "TestId1"; the assertions below identify
                // ports by index only.
                insertActivePort(conn, 4, "TestId1", VerificationPassivePort.Table_Name, 12);

                activeports = ap.OfAppModulesAndCombinations();
                // The keys are now 4, 5 and 8, so the expected order is ports 3, 4 and 1.
                // CallPosition 5 places the new port second, between the two existing ones.
                Assert.IsTrue(activeports[0].Index == 3, "Sortierung nicht anhand der CallPosition");
                Assert.IsTrue(activeports[1].Index == 4, "Sortierung nicht anhand der CallPosition");
                Assert.IsTrue(activeports[2].Index == 1, "Sortierung nicht anhand der CallPosition");
                
            }
            #endregion
        }
    }
}
