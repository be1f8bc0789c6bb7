/*
 * Reads application configuration items from a SQLite table, selecting them by the binding of an
 * active port (its table name and index) and, in one lookup, also by address. Both lookups first
 * check that the table exists and return null when it does not. OfActivePort returns every
 * matching row with only address and value filled. OfActivePortWithAddress returns a fully
 * populated item, but only when exactly one row matches. The nested NUnit fixture builds in-memory
 * databases, creates the table and inserts rows itself, then checks the null and found cases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Interfaces;
using System.Data.SQLite;
using Cyvofen.CyraBex.Data;
using NUnit.Framework;

namespace Cyvofen.CyraBex.VerificationProject.Get
{
    /// <summary>
    /// Holds only the connection it is given; ADO.NET commands need that connection open before any
    /// lookup runs, and the tests open it before calling.
    /// </summary>
    public class VerificationGetAppConfigItem : IProjectGetAppConfigItem
    {
        SQLiteConnection _DBConnection;

        public VerificationGetAppConfigItem(SQLiteConnection dbConnection)
        {
            _DBConnection = dbConnection;
        }
        public System.Collections.Generic.List<IAppConfigItem> All()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns null rather than an empty array in both no-data cases: when the table is
        /// missing, and when no row has the port's bind index and table name. A null TableName is
        /// bound as the empty string.
        /// </summary>
        public IAppConfigItem[] OfActivePort(iActivePort activePort)
        {
            // Rows are collected here and converted to an array at the end; the list itself is
            // never returned.
            List<IAppConfigItem> items = new List<IAppConfigItem>();
            //pruefen ob es überhaupt AppConfig Items gibt
            if (VerificationProjectGet.IsTablePresent(VerificationAppConfigItem.Table_Name, this._DBConnection) == false)
                return null;
            //die Items bezogen auf den activePort aus der DB abrufen
            using (var cmd = this._DBConnection.CreateCommand())
            {
                // Filters on BIND_INDEX and the bind table name, so only rows bound to this
                // port's table are returned.
                cmd.CommandText = "SELECT * FROM " + VerificationAppConfigItem.Table_Name
                                  + " WHERE " + VerificationAppConfigItem.Column_BindIndex + " = @BindIndex"
                                  + " AND " + VerificationAppConfigItem.Column_BindTableName + " = @BindTableName";
                cmd.Parameters.Add(new SQLiteParameter("@BindIndex", activePort.Index));
                cmd.Parameters.Add(new SQLiteParameter("@BindTableName", activePort.TableName ?? ""));

                var dbReader = cmd.ExecuteReader();
                while (dbReader.Read() == true)
                {
                    // Only Address and Value are copied, read by the literal column names ADDRESS
                    // and VALUE; Index, BindIndex and BindTableName keep the defaults of a new
                    // VerificationAppConfigItem.
                    VerificationAppConfigItem dbItem = new VerificationAppConfigItem();
                    dbItem.Address = Convert.ToInt32(dbReader["ADDRESS"]);
                    dbItem.Value = Convert.ToUInt32(dbReader["VALUE"]);
                    items.Add(dbItem);
                }
            }

            // Turns an empty result into null, which the tests expect for a port that has no bound
            // rows.
            if (items.Count == 0)
                return null;
            
            return items.ToArray();
        }

        /// <summary>
        /// Looks up the single item bound to the port with the given address. Each matching row
        /// overwrites item and increments foundCount, so after the loop item holds the last row
        /// read. For example, two rows with bind index 2 and address 10 give foundCount 2 and a
        /// null result, while one such row is returned.
        /// </summary>
        public IAppConfigItem OfActivePortWithAddress(iActivePort activePort, int address)
        {
            IAppConfigItem item = null;
            int foundCount = 0;
            // Uses SqliteExtensions.CheckTableExists, the same check as ByBinding, whereas
            // OfActivePort uses VerificationProjectGet.IsTablePresent.
            if (SqliteExtensions.CheckTableExists(_DBConnection, VerificationAppConfigItem.Table_Name) == true)
            {
                //den Eintrag zu ActivePort und Adresse suchen
                using (var cmd = this._DBConnection.CreateCommand())
                {
                    // Like OfActivePort, this query also requires the bind table name to match,
                    // so an item bound to another table with the same index is not found here.
                    cmd.CommandText = "SELECT * FROM " + VerificationAppConfigItem.Table_Name
                                      + " WHERE " + VerificationAppConfigItem.Column_BindIndex + " = @BindIndex"
                                      + " AND " + VerificationAppConfigItem.Column_BindTableName + " = @BindTableName"
                                      + " AND " + VerificationAppConfigItem.Column_Address + " = @Address";
                    cmd.Parameters.Add(new SQLiteParameter("@BindIndex", activePort.Index));
                    cmd.Parameters.Add(new SQLiteParameter("@BindTableName", activePort.TableName ?? ""));
                    cmd.Parameters.Add(new SQLiteParameter("@Address", address));

                    using (var dbReader = cmd.ExecuteReader())
                    {
                        while (dbReader.Read() == true)
                        {
                            foundCount++;
                            item = new VerificationAppConfigItem();
                            // Unlike OfActivePort, every field is copied here, including the row
                            // index and the binding, using the column-name constants.
                            item.Index = Convert.ToInt32(dbReader[VerificationAppConfigItem.Column_Index]);
                            item.BindIndex = Convert.ToInt32(dbReader[VerificationAppConfigItem.Column_BindIndex]);
                            item.BindTableName = Convert.ToString(dbReader[VerificationAppConfigItem.Column_BindTableName]);
                            item.Address = Convert.ToInt32(dbReader[VerificationAppConfigItem.Column_Address]);
                            item.Value = Convert.ToUInt32(dbReader[VerificationAppConfigItem.Column_Value]);
                        }
                    }
                }
            }

            //nur ein eindeutiger Eintrag ist gültig
            if (foundCount != 1)
                return null;

            // Reached only when foundCount is 1, so item is that single row.
            return item;
        }
        /// <summary>
        /// Each test opens its own in-memory SQLite connection, so no table or row carries over
        /// from one test to another.
        /// </summary>
        [TestFixture()]
        private class Test_VerificationGetAppConfigItem
        {
            /// <summary>
            /// Inserts one row using the fixed column names of the table the tests create. The
            /// table must already exist, and rowIndex is the primary key, so it must be unique
            /// within a database.
            /// </summary>
            private void insertAppConfigItem(SQLiteConnection dbConnection, int rowIndex, int address, uint value, string bindTableName, int bindIndex)
            {
                var dbCmd = dbConnection.CreateCommand();
                dbCmd.CommandText = "INSERT into " + VerificationAppConfigItem.Table_Name + " (RowIndex, ADDRESS, VALUE, BIND_TABLE_NAME, BIND_INDEX) VALUES(@RowIndex, @ADDRESS, @VALUE, @BIND_TABLE_NAME, @BIND_INDEX)";
                dbCmd.Parameters.Add(new SQLiteParameter("@RowIndex", rowIndex));
                dbCmd.Parameters.Add(new SQLiteParameter("@ADDRESS", address));
                dbCmd.Parameters.Add(new SQLiteParameter("@VALUE", value));
                dbCmd.Parameters.Add(new SQLiteParameter("@BIND_TABLE_NAME", bindTableName));
                dbCmd.Parameters.Add(new SQLiteParameter("@BIND_INDEX", bindIndex));
                dbCmd.ExecuteNonQuery();

            }
            /// <summary>
            /// Walks one connection through four states: no table, an empty table, a row bound to
            /// another index, and matching rows. It then deletes one row to check that each call
            /// re-reads the database.
            /// </summary>
            [Test()]
            public void OfActivePort_Test()
            {
                ActivePortStubTemplate activePort = new ActivePortStubTemplate();
                

                // A :memory: data source gives this connection a private database that lives only
                // as long as the connection.
                var dbConnection = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;");
                dbConnection.Open();

                var uut = new VerificationGetAppConfigItem(dbConnection);
                // The table does not exist yet, so the presence check returns null before any
                // query runs.
                Assert.IsNull(uut.OfActivePort(activePort),"Keine Daten, Null erwartet");

                //Table für AppConfig erstellen (Daten können noch nicht geholt werden da diese noch nicht gefüllt sind)
                var dbCmd = new SQLiteCommand("CREATE table " + VerificationAppConfigItem.Table_Name
                                                            + " (RowIndex INTEGER PRIMARY KEY, ADDRESS INTEGER, VALUE INTEGER, BIND_TABLE_NAME TEXT, BIND_INDEX INTEGER)"
                                                            , dbConnection);
                // The table now exists but is empty, so the query runs and its empty result is
                // turned into null.
                dbCmd.ExecuteNonQuery();
                //Immernoch keine Daten
                Assert.IsNull(uut.OfActivePort(activePort), "Keine Daten, Null erwartet");

                //Eine Zeile füllen die zu dem activePort gehört
                activePort.Index = 0;
                // The row is bound to index 1 while the port has index 0, so the bind index filter
                // finds nothing.
                this.insertAppConfigItem(dbConnection, 1, 0, 12, activePort.TableName, 1);
                //Immernoch keine Daten diee der AP hat welche in der DB stehen
                Assert.IsNull(uut.OfActivePort(activePort), "Keine Daten für diesen ActivePort, Null erwartet");

                //Daten die zum ActivePort gehörn vervollständigen
                activePort.Index = 1;
                // With Index 1 the port now matches the inserted row: address 0, value 12.
                IAppConfigItem[] items = uut.OfActivePort(activePort);
                Assert.IsNotNull(items, "Gültige Rückgabe erwartet");
                Assert.AreEqual(1, items.Length, "Falsche Anzahl an Rückgaben");
                Assert.AreEqual(0, items[0].Address, "Wert wurde falsch geladen");
                Assert.AreEqual(12, items[0].Value, "Wert wurde falsch geladen");

                //noch 3 Einträge hinzufügen/erstellen
                this.insertAppConfigItem(dbConnection, 2, 1, 2, activePort.TableName, activePort.Index);
                this.insertAppConfigItem(dbConnection, 3, 2, 200, activePort.TableName, activePort.Index);
                this.insertAppConfigItem(dbConnection, 5, 7, 1200, activePort.TableName, activePort.Index);
                // Three more rows for the same binding give four items, expected in insertion
                // order: addresses 0, 1, 2 and 7 with values 12, 2, 200 and 1200.
                items = uut.OfActivePort(activePort);
                Assert.IsNotNull(items, "Gültige Rückgabe erwartet");
                Assert.AreEqual(4, items.Length, "Falsche Anzahl an Rückgaben");
                Assert.AreEqual(0, items[0].Address, "Wert wurde falsch geladen");
                Assert.AreEqual(12, items[0].Value, "Wert wurde falsch geladen");
                Assert.AreEqual(1, items[1].Address, "Wert wurde falsch geladen");
                Assert.AreEqual(2, items[1].Value, "Wert wurde falsch geladen");
                Assert.AreEqual(2, items[2].Address, "Wert wurde falsch geladen");
                Assert.AreEqual(200, items[2].Value, "Wert wurde falsch geladen");
                Assert.AreEqual(7, items[3].Address, "Wert wurde falsch geladen");
                Assert.AreEqual(1200, items[3].Value, "Wert wurde falsch geladen");

                //eine Zeile wieder löschen, um gelöschte Eintraäge zu testen
                var dbCmdDeleteTestLine = dbConnection.CreateCommand();
                // Deleting RowIndex 2 removes address 1 with value 2, leaving addresses 0, 2 and
                // 7.
                dbCmdDeleteTestLine.CommandText = "DELETE from " + VerificationAppConfigItem.Table_Name + " WHERE RowIndex = 2";
                dbCmdDeleteTestLine.ExecuteNonQuery();
                items = uut.OfActivePort(activePort);
                Assert.IsNotNull(items, "Gültige Rückgabe erwartet");
                Assert.AreEqual(3, items.Length, "Falsche Anzahl an Rückgaben");
                Assert.AreEqual(0, items[0].Address, "Wert wurde falsch geladen");
                Assert.AreEqual(12, items[0].Value, "Wert wurde falsch geladen");
                Assert.AreEqual(2, items[1].Address, "Wert wurde falsch geladen");
                Assert.AreEqual(200, items[1].Value, "Wert wurde falsch geladen");
                Assert.AreEqual(7, items[2].Address, "Wert wurde falsch geladen");
                Assert.AreEqual(1200, items[2].Value, "Wert wurde falsch geladen");
            }

            /// <summary>
            /// Creates the table and three rows, all bound to VerificationActivePort.Table_Name:
            /// bind index 4 with address 2 and value 123, bind index 2 with address 10 and value
            /// 897, and bind index 3 with address 1 and value 654. No row is bound to index 1, and
            /// each bind index has exactly one address.
            /// </summary>
            private void createAndFillDatabaseWithMockValues(SQLiteConnection dbConnection)
            {
                //Table für AppConfig erstellen (Daten können noch nicht geholt werden da diese noch nicht gefüllt sind)
                var dbCmd = new SQLiteCommand("CREATE table " + VerificationAppConfigItem.Table_Name
                                                            + " (RowIndex INTEGER PRIMARY KEY, ADDRESS INTEGER, VALUE INTEGER, BIND_TABLE_NAME TEXT, BIND_INDEX INTEGER)"
                                                            , dbConnection);
                dbCmd.ExecuteNonQuery();

                //Datenbankeinträge vorgeben, test-spezifisch, gibt es 3 zum lesenm mit besonderheiten.
                ActivePortStubTemplate activePort = new ActivePortStubTemplate();
                // Each row uses a fresh stub, so its Index and TableName are set explicitly rather
                // than carried over.
                activePort.Index = 4;
                activePort.TableName = VerificationActivePort.Table_Name;
                int deviceConfigDataIndex = 2;
                uint deviceConfigDataValue = 123;
                int rowIndex = 1;
                // deviceConfigDataIndex is passed as the address argument of the insert.
                this.insertAppConfigItem(dbConnection, rowIndex, deviceConfigDataIndex, deviceConfigDataValue, activePort.TableName, activePort.Index);

                activePort = new ActivePortStubTemplate();
                activePort.Index = 2;
                activePort.TableName = VerificationActivePort.Table_Name;
                deviceConfigDataIndex = 10;
                deviceConfigDataValue = 897;
                rowIndex = 2;
                this.insertAppConfigItem(dbConnection, rowIndex, deviceConfigDataIndex, deviceConfigDataValue, activePort.TableName, activePort.Index);

                activePort = new ActivePortStubTemplate();
                activePort.Index = 3;
                activePort.TableName = VerificationActivePort.Table_Name;
                deviceConfigDataIndex = 1;
                deviceConfigDataValue = 654;
                rowIndex = 3;
                this.insertAppConfigItem(dbConnection, rowIndex, deviceConfigDataIndex, deviceConfigDataValue, activePort.TableName, activePort.Index);
            }
            [Test()]
            public void Test_VerificationGetAppConfigItem_OfActivePortWithAddress_TestCase1()
            {
                // No table is created here, so the existence check fails and the result is null
                // without any query.
                var dbConnection = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;");
                dbConnection.Open();

                ActivePortStubTemplate activePort = new ActivePortStubTemplate();
                int address = 1;

                VerificationGetAppConfigItem uut = new VerificationGetAppConfigItem(dbConnection);
                IAppConfigItem result = uut.OfActivePortWithAddress(activePort,address);
                Assert.IsNull(result, "Die Rückgabe muss NULL liefern");

            }

            [Test()]
            public void Test_VerificationGetAppConfigItem_OfActivePortWithAddress_TestCase2()
            {
                // The mock data has no row bound to index 1, so address 8 finds nothing.
                var dbConnection = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;");
                dbConnection.Open();
                this.createAndFillDatabaseWithMockValues(dbConnection);
                
                //einen Eintrag machen der noch nicht in der DB existiert
                ActivePortStubTemplate activePort = new ActivePortStubTemplate();
                activePort.Index = 1;
                activePort.TableName = VerificationActivePort.Table_Name;
                int address = 8;

                VerificationGetAppConfigItem uut = new VerificationGetAppConfigItem(dbConnection);
                IAppConfigItem result = uut.OfActivePortWithAddress(activePort,address);
                Assert.IsNull(result, "Die Rückgabe muss NULL liefern");

            }
            [Test()]
            public void Test_VerificationGetAppConfigItem_OfActivePortWithAddress_TestCase3()
            {
                // Index 2 exists, but its only row has address 10, so address 8 gives zero matches
                // and null.
                var dbConnection = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;");
                dbConnection.Open();
                this.createAndFillDatabaseWithMockValues(dbConnection);
             
                //einen Eintrag machen der noch nicht in der DB existiert
                ActivePortStubTemplate activePort = new ActivePortStubTemplate();
                activePort.Index = 2;
                activePort.TableName = VerificationActivePort.Table_Name;

                int address = 8;

                VerificationGetAppConfigItem uut = new VerificationGetAppConfigItem(dbConnection);
                IAppConfigItem result = uut.OfActivePortWithAddress(activePort,address);
                Assert.IsNull(result, "Die Rückgabe muss NULL liefern");

            }
            [Test()]
            public void Test_VerificationGetAppConfigItem_OfActivePortWithAddress_TestCase4()
            {
                // Address 2 exists but is bound to index 4, not 1, so the bind index filter
                // excludes it.
                var dbConnection = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;");
                dbConnection.Open();
                this.createAndFillDatabaseWithMockValues(dbConnection);

                //einen Eintrag machen der noch nicht in der DB existiert
                ActivePortStubTemplate activePort = new ActivePortStubTemplate();
                activePort.Index = 1;
                activePort.TableName = VerificationActivePort.Table_Name;
                int address = 2;

                VerificationGetAppConfigItem uut = new VerificationGetAppConfigItem(dbConnection);
                IAppConfigItem result = uut.OfActivePortWithAddress(activePort,address);
                Assert.IsNull(result, "Die Rückgabe muss NULL liefern");

            }
            [Test()]
            public void Test_VerificationGetAppConfigItem_OfActivePortWithAddress_TestCase5()
            {
                // Index 2 with address 10 matches exactly one row, so an item is returned with its
                // binding and address copied from that row.
                var dbConnection = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;");
                dbConnection.Open();
                this.createAndFillDatabaseWithMockValues(dbConnection);              

                ActivePortStubTemplate activePort = new ActivePortStubTemplate();
                activePort.Index = 2;
                activePort.TableName = VerificationActivePort.Table_Name;
                int address = 10;

                VerificationGetAppConfigItem uut = new VerificationGetAppConfigItem(dbConnection);
                IAppConfigItem result = uut.OfActivePortWithAddress(activePort,address);
                Assert.IsNotNull(result, "Die Rückgabe darf nicht NULL liefern");
                // These binding fields are filled only by OfActivePortWithAddress, so this
                // confirms they came from the matched row.
                Assert.AreEqual(activePort.Index, result.BindIndex, "Die Rückgabe hat einen falschen Datenbank-Eintrag geliefert => BindIndex falsch");
                Assert.AreEqual(activePort.TableName, result.BindTableName, "Die Rückgabe hat einen falschen Datenbank-Eintrag geliefert => BindTableName falsch");
                Assert.AreEqual(address, result.Address, "Die Rückgabe hat einen falschen Datenbank-Eintrag geliefert => Address falsch");

            }

        }

    }
}
