/*
 * Reads resource records from one SQLite table over a connection handed in by the caller, and
 * turns each row into a VerificationResource returned as IResourceItem. Every lookup first checks
 * that the table exists, so a database without it yields an empty array or null instead of a query
 * error. Whole-table reads return an empty array when nothing is found, while the filtered lookups
 * return null. Two interface members throw NotSupportedException. A nested NUnit fixture builds an
 * in-memory database, fills the table with a helper and checks each lookup against known rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Interfaces;
using System.Data.SQLite;
using Cyvofen.Core.Interfaces.Enums;

using Cyvofen.CyraBex.Data;

using NUnit.Framework;

namespace Cyvofen.CyraBex.VerificationProject.Get
{
    public class VerificationGetResources : IProjectGetResources
    {
        #region Member
        /// <summary>
        /// Shared by every query and never opened, closed or disposed here, so the caller owns its
        /// lifetime; the tests open it before building this class.
        /// </summary>
        SQLiteConnection _DBConnection;
        #endregion

        #region Construktor
        /// <summary>
        /// The connection is stored without a null check, so a null argument only fails at the
        /// first query.
        /// </summary>
        public VerificationGetResources(SQLiteConnection dbConnection)
        {
            _DBConnection = dbConnection;
        }
        #endregion

        /// <summary>
        /// Reads the whole table on every access, with no caching, so each call sees rows added
        /// since the previous one.
        /// </summary>
        public IResourceItem[] All
        {
            get 
            {
                List<IResourceItem> rtn = new List<IResourceItem>();
                // Without the table the list stays empty and the getter returns a zero-length
                // array, never null, as All_Test asserts both before and after the table is
                // created.
                if (_DBConnection.CheckTableExists(VerificationResource.Table_Name))
                {
                    // No ORDER BY is given, so callers must not rely on the order of the returned
                    // array.
                    string cmdStr = "SELECT * FROM " + VerificationResource.Table_Name;
                    using (SQLiteDataReader reader = _DBConnection.ExecuteReader(cmdStr))
                    {
                        while (reader.Read())
                        {
                            VerificationResource tmp = new VerificationResource(reader);
                            rtn.Add(tmp);
                        }
                    }
                }
                return rtn.ToArray();          
            }
        }            

        /// <summary>
        /// Looks up the resource bound to a binding table name and index at a given address,
        /// returning null when nothing matches or the table is missing.
        /// </summary>
        public IResourceItem ByBindingAndAddress(string BindTableName, int BindIndex, int Address)
        {
            IResourceItem rtn = null;
            if (_DBConnection.CheckTableExists(VerificationResource.Table_Name))
            {
                // Only the bind table name goes through a command parameter; the integer index and
                // address are placed into the text as quoted literals.
                string cmdStr = "SELECT * FROM " + VerificationResource.Table_Name + " WHERE " + VerificationResource.Col_Name_BindTableName + "=@BindTableName" +
                        " AND " + VerificationResource.Col_Name_BindIndex + "='" + BindIndex + "' AND " + VerificationResource.Col_Name_Address + "='" + Address + "'";
                using (SQLiteCommand cmd = _DBConnection.CreateCommand())
                {
                    cmd.CommandText = cmdStr;
                    // A null name is sent as an empty string, so null matches rows stored with an
                    // empty bind table name, like the unbound rows the tests insert with "" and
                    // -1.
                    cmd.Parameters.Add(new SQLiteParameter("@BindTableName", BindTableName ?? ""));
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        // Each matching row replaces the previous result, so if several rows share
                        // the same binding and address, only the last one read is returned.
                        while (reader.Read())
                        {
                            VerificationResource tmp = new VerificationResource(reader);
                            rtn = tmp;
                        }
                    }
                }
            }
            
            return rtn;
        }

        /// <summary>
        /// Collects every resource of one type bound to the given binding table name and index.
        /// </summary>
        public IResourceItem[] ByBindingAndType(string BindTableName, int BindIndex, ResourceType Type)
        {
            List<IResourceItem> rtn = null;
            if (_DBConnection.CheckTableExists(VerificationResource.Table_Name))
            {
                string cmdStr = "SELECT * FROM " + VerificationResource.Table_Name + " WHERE " + VerificationResource.Col_Name_BindTableName + "=@BindTableName" +
                        " AND " + VerificationResource.Col_Name_BindIndex + "='" + BindIndex + "' AND " + VerificationResource.Col_Name_Typ + "='" + (int)Type + "'";
                using (SQLiteCommand cmd = _DBConnection.CreateCommand())
                {
                    cmd.CommandText = cmdStr;
                    cmd.Parameters.Add(new SQLiteParameter("@BindTableName", BindTableName ?? ""));
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The list is only created once a row arrives, so a query that finds
                            // nothing leaves it null and the method can return null.
                            if (rtn == null)
                            {
                                rtn = new List<IResourceItem>();
                            }
                            VerificationResource tmp = new VerificationResource(reader);
                            rtn.Add(tmp);
                        }
                    }
                }
            }
          
            // Unlike All, no match gives null rather than an empty array; callers must check for
            // null before reading Length, as ByBindingAndType_Test does.
            if (rtn != null)
            {
                return rtn.ToArray();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Finds one resource by its row index, returning null when the index is absent or the
        /// table is missing.
        /// </summary>
        public IResourceItem ByIndex(int Index)
        {
            IResourceItem rtn = null;
            if (_DBConnection.CheckTableExists(VerificationResource.Table_Name))
            {
                // Like the other lookups the integer is quoted in the text; if several rows
                // matched, the loop keeps the last one read.
                string cmdStr = "SELECT * FROM " + VerificationResource.Table_Name + " WHERE " + VerificationResource.Col_Name_Index + "='" + Index + "'";
                using (SQLiteDataReader reader = _DBConnection.ExecuteReader(cmdStr))
                {
                    while (reader.Read())
                    {
                        VerificationResource tmp = new VerificationResource(reader);
                        rtn = tmp;
                    }
                }
            }
            return rtn;
        }

        /// <summary>
        /// Throws on every call, so callers of this class must not use it.
        /// </summary>
        public IResourceItem[] AllGlobalOfCombination(string combinationName)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Also throws on every call.
        /// </summary>
        public int CountOfType(ResourceType resType)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Each test builds its own in-memory database, so tests share no rows and can run in any
        /// order.
        /// </summary>
        [TestFixture]
        private class Test_VerificationGetResources
        {
            /// <summary>
            /// The column names here are written out by hand and must match what
            /// VerificationResource reads from a row, or the reader-based constructor will not find
            /// them.
            /// </summary>
            private void creatResourcesTable(SQLiteConnection conn)
            {
                SQLiteCommand cmd = conn.CreateCommand();
                // IF NOT EXISTS lets the helper run on a database that already has the table
                // without failing.
                cmd.CommandText = "CREATE TABLE IF NOT EXISTS " + VerificationResource.Table_Name + " (RowIndex INTEGER PRIMARY KEY, TYP INTEGER, MAPPING INTEGER, ADDRESS INTEGER, ADDRESS_OUT INTEGER, BIND_TABLE_NAME TEXT, BIND_INDEX INTEGER)";
                cmd.ExecuteNonQuery();
            }

            /// <summary>
            /// Inserts one row with every column given explicitly, including RowIndex, so tests can
            /// leave gaps in the index to check lookups of absent rows.
            /// </summary>
            private void insertResource(SQLiteConnection conn, int rowIndex, int typ, int mapping, int address, int address_out, string bindTableName, int bindIndex)
            {
                SQLiteCommand cmd = conn.CreateCommand();
                cmd.CommandText = "INSERT into " + VerificationResource.Table_Name + " (RowIndex, TYP, MAPPING, ADDRESS, ADDRESS_OUT, BIND_TABLE_NAME, BIND_INDEX) VALUES(@RowIndex, @TYP, @MAPPING, @ADDRESS, @ADDRESS_OUT, @BIND_TABLE_NAME, @BIND_INDEX)";
                cmd.Parameters.Add(new SQLiteParameter("@RowIndex", rowIndex));
                cmd.Parameters.Add(new SQLiteParameter("@TYP", typ));
                cmd.Parameters.Add(new SQLiteParameter("@MAPPING", mapping));
                cmd.Parameters.Add(new SQLiteParameter("@ADDRESS", address));
                cmd.Parameters.Add(new SQLiteParameter("@ADDRESS_OUT", address_out));
                cmd.Parameters.Add(new SQLiteParameter("@BIND_TABLE_NAME", bindTableName));
                cmd.Parameters.Add(new SQLiteParameter("@BIND_INDEX", bindIndex));
                cmd.ExecuteNonQuery();
            }


            [Test]
            public void ByIndex_Test()
            {
                // A ":memory:" database exists only while this connection is open, so the table is
                // empty and absent at the start of each test.
                SQLiteConnection conn = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;");
                conn.Open();
                VerificationGetResources getRes = new VerificationGetResources(conn);
                // Called before the table exists, checking the table check returns null instead of
                // running a query that would fail.
                Assert.IsNull(getRes.ByIndex(1), "Keine Daten, Null erwartet");

                creatResourcesTable(conn);
                // The table exists but holds no rows, which must also give null.
                Assert.IsNull(getRes.ByIndex(1), "Keine Daten, Null erwartet");

                // TYP values 0 and 1 come back as ResourceType.Memory and ResourceType.Timer, as
                // the asserts below show for rows 4 and 8.
                insertResource(conn, 3, 0, 0, -1, -1, "", -1);
                insertResource(conn, 4, 1, 1, -1, -1, "", -1);
                insertResource(conn, 7, 1, 2, 1, 1, "TestPort", 1);
                insertResource(conn, 8, 0, 3, 2, 3, "TestPort1", 2);
                insertResource(conn, 12, 0, 4, -1, -1, "", -1);

                // Index 5 falls in the gap between rows 4 and 7, so no row matches.
                Assert.IsNull(getRes.ByIndex(5), "Resource ist nicht vorhanden, null erwartet");

                IResourceItem item = getRes.ByIndex(4);                
                Assert.IsNotNull(item, "Resource erwartet");
                Assert.AreEqual(4, item.Index, "Falscher Index");
                // Row 4 was inserted with TYP 1, which reads back as Timer.
                Assert.AreEqual(ResourceType.Timer, item.Type, "Falscher Typ");
                Assert.AreEqual(1, item.Mapping, "Mapping ist falsch");
                Assert.AreEqual(-1, item.Address, "Addresse falsch");
                Assert.AreEqual(-1, item.AddressOut, "AddresseOut falsch");
                Assert.AreEqual("", item.BindTableName, "Binding falsch");
                Assert.AreEqual(-1, item.BindIndex, "Binding falsch");

                item = getRes.ByIndex(8);
                Assert.IsNotNull(item, "Resource erwartet");
                Assert.AreEqual(8, item.Index, "Falscher Index");
                // Row 8 was inserted with TYP 0, which reads back as Memory, and its non-default
                // address and binding values check that each column is mapped to the right
                // property.
                Assert.AreEqual(ResourceType.Memory, item.Type, "Falscher Typ");
                Assert.AreEqual(3, item.Mapping, "Mapping ist falsch");
                Assert.AreEqual(2, item.Address, "Addresse falsch");
                Assert.AreEqual(3, item.AddressOut, "AddresseOut falsch");
                Assert.AreEqual("TestPort1", item.BindTableName, "Binding falsch");
                Assert.AreEqual(2, item.BindIndex, "Binding falsch");
            }
            
            [Test]
            public void All_Test()
            {
                SQLiteConnection conn = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;");
                conn.Open();
                VerificationGetResources getRes = new VerificationGetResources(conn);
                // All returns an empty array here rather than null, because the table does not
                // exist yet.
                Assert.AreEqual(0, getRes.All.Length, "Keine Daten, 0 erwartet");

                creatResourcesTable(conn);
                Assert.AreEqual(0, getRes.All.Length, "Keine Daten, 0 erwartet");

                insertResource(conn, 2, 0, 0, -1, -1, "", -1);
                insertResource(conn, 3, 1, 1, -1, -1, "", -1);
                insertResource(conn, 7, 1, 2, 1, 1, "TestPort1", 1);
                insertResource(conn, 9, 0, 3, 2, 3, "TestPort2", 2);
                insertResource(conn, 15, 0, 4, -1, -1, "", -1);

                // Five rows were inserted, so the array must hold five items.
                IResourceItem[] resources = getRes.All;
                Assert.IsNotNull(resources, "Keine Ressourcen gefunden");
                Assert.AreEqual(5, resources.Length, "Falsche Anzahl an Ressourcen gefunden");
                List<IResourceItem> resList = new List<IResourceItem>();
                resList.AddRange(resources);
                // Exists is used instead of checking positions because All gives no row order.
                Assert.IsTrue(resList.Exists(r => r.Index == 2 && r.Type == ResourceType.Memory && r.Mapping == 0 && r.Address == -1 && r.AddressOut == -1 && r.BindTableName == "" && r.BindIndex == -1));
                Assert.IsTrue(resList.Exists(r => r.Index == 3 && r.Type == ResourceType.Timer && r.Mapping == 1 && r.Address == -1 && r.AddressOut == -1 && r.BindTableName == "" && r.BindIndex == -1));
                Assert.IsTrue(resList.Exists(r => r.Index == 7 && r.Type == ResourceType.Timer && r.Mapping == 2 && r.Address == 1 && r.AddressOut == 1 && r.BindTableName == "TestPort1" && r.BindIndex == 1));
                Assert.IsTrue(resList.Exists(r => r.Index == 9 && r.Type == ResourceType.Memory && r.Mapping == 3 && r.Address == 2 && r.AddressOut == 3 && r.BindTableName == "TestPort2" && r.BindIndex == 2));
                Assert.IsTrue(resList.Exists(r => r.Index == 15 && r.Type == ResourceType.Memory && r.Mapping == 4 && r.Address == -1 && r.AddressOut == -1 && r.BindTableName == "" && r.BindIndex == -1));
            }

            [Test]
            public void ByBindingAndAddress_Test()
            {
                SQLiteConnection conn = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;");
                conn.Open();
                VerificationGetResources getRes = new VerificationGetResources(conn);
                // Called before and after the table is created, with no rows, and must return null
                // both times.
                Assert.IsNull(getRes.ByBindingAndAddress("1",1,1), "Keine Daten, Null erwartet");

                creatResourcesTable(conn);
                Assert.IsNull(getRes.ByBindingAndAddress("1", 1, 1), "Keine Daten, Null erwartet");

                insertResource(conn, 3, 0, 0, -1, -1, "", -1);
                insertResource(conn, 4, 1, 1, -1, -1, "", -1);
                insertResource(conn, 7, 1, 2, 1, 1, "TestPort", 1);
                insertResource(conn, 8, 0, 3, 2, 3, "TestPort1", 2);
                insertResource(conn, 12, 0, 4, 3, 4, "TestPort1", 2);

                // Each of these three calls differs from row 7 in exactly one key, the address,
                // the name or the index, so all three must return null.
                Assert.IsNull(getRes.ByBindingAndAddress("TestPort", 1, 2), "Ressource nicht vorhanden, Null erwartet");
                // "TestPor" is not a prefix match, because the name is compared with "=", so it
                // finds nothing.
                Assert.IsNull(getRes.ByBindingAndAddress("TestPor", 1, 1), "Ressource nicht vorhanden, Null erwartet");
                Assert.IsNull(getRes.ByBindingAndAddress("TestPort", 2, 1), "Ressource nicht vorhanden, Null erwartet");

                // Binding "TestPort", index 1 and address 1 match only row 7.
                IResourceItem item = getRes.ByBindingAndAddress("TestPort", 1, 1); ;
                Assert.IsNotNull(item, "Resource erwartet");
                Assert.AreEqual(7, item.Index, "Falscher Index");
                Assert.AreEqual(ResourceType.Timer, item.Type, "Falscher Typ");
                Assert.AreEqual(2, item.Mapping, "Mapping ist falsch");
                Assert.AreEqual(1, item.Address, "Addresse falsch");
                Assert.AreEqual(1, item.AddressOut, "AddresseOut falsch");
                Assert.AreEqual("TestPort", item.BindTableName, "Binding falsch");
                Assert.AreEqual(1, item.BindIndex, "Binding falsch");

                item = getRes.ByBindingAndAddress("TestPort1", 2, 2);
                Assert.IsNotNull(item, "Resource erwartet");
                Assert.AreEqual(8, item.Index, "Falscher Index");
                Assert.AreEqual(ResourceType.Memory, item.Type, "Falscher Typ");
                Assert.AreEqual(3, item.Mapping, "Mapping ist falsch");
                Assert.AreEqual(2, item.Address, "Addresse falsch");
                Assert.AreEqual(3, item.AddressOut, "AddresseOut falsch");
                Assert.AreEqual("TestPort1", item.BindTableName, "Binding falsch");
                Assert.AreEqual(2, item.BindIndex, "Binding falsch");

                // Rows 8 and 12 share binding "TestPort1" and index 2; address 3 selects row 12,
                // as address 2 selected row 8.
                item = getRes.ByBindingAndAddress("TestPort1", 2, 3);
                Assert.IsNotNull(item, "Resource erwartet");
                Assert.AreEqual(12, item.Index, "Falscher Index");
                Assert.AreEqual(ResourceType.Memory, item.Type, "Falscher Typ");
                Assert.AreEqual(4, item.Mapping, "Mapping ist falsch");
                Assert.AreEqual(3, item.Address, "Addresse falsch");
                Assert.AreEqual(4, item.AddressOut, "AddresseOut falsch");
                Assert.AreEqual("TestPort1", item.BindTableName, "Binding falsch");
                Assert.AreEqual(2, item.BindIndex, "Binding falsch");
            }

            [Test]
            public void ByBindingAndType_Test()
            {
                SQLiteConnection conn = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;");
                conn.Open();
                VerificationGetResources getRes = new VerificationGetResources(conn);
                // No table and then an empty table must both give null, not an empty array.
                Assert.IsNull(getRes.ByBindingAndType("1", 1, ResourceType.Memory), "Keine Daten, Null erwartet");

                creatResourcesTable(conn);
                Assert.IsNull(getRes.ByBindingAndType("1", 1, ResourceType.Memory), "Keine Daten, Null erwartet");

                insertResource(conn, 3, 0, 0, -1, -1, "", -1);
                insertResource(conn, 4, 1, 1, -1, -1, "", -1);
                insertResource(conn, 7, 1, 2, 1, 1, "TestPort", 1);
                insertResource(conn, 8, 0, 3, 2, 3, "TestPort1", 2);
                insertResource(conn, 12, 0, 4, 3, 4, "TestPort1", 2);

                // Row 7 has the right binding but is a Timer, so asking for Memory gives null.
                Assert.IsNull(getRes.ByBindingAndType("TestPort", 1, ResourceType.Memory), "Ressource nicht vorhanden, Null erwartet");
                Assert.IsNull(getRes.ByBindingAndType("TestPor", 1, ResourceType.Timer), "Ressource nicht vorhanden, Null erwartet");
                Assert.IsNull(getRes.ByBindingAndType("TestPort", 2, ResourceType.Timer), "Ressource nicht vorhanden, Null erwartet");

                // Only row 7 is a Timer with binding "TestPort" and index 1, so one item is
                // expected.
                IResourceItem[] items = getRes.ByBindingAndType("TestPort", 1, ResourceType.Timer);
                Assert.IsNotNull(items, "Resource erwartet");
                Assert.AreEqual(1, items.Length, "Falsche Anzahl Ressourcen gefunden");
                //1 resource expected above
                List<IResourceItem> list = new List<IResourceItem>();
                list.AddRange(items);
                Assert.IsTrue(list.Exists(r => r.Index == 7 && r.Type == ResourceType.Timer && r.Mapping == 2 && r.Address == 1 && r.AddressOut == 1 && r.BindTableName == "TestPort" && r.BindIndex == 1));

                // Rows 8 and 12 are both Memory with binding "TestPort1" and index 2, so both must
                // come back, in no fixed order.
                items = getRes.ByBindingAndType("TestPort1", 2, ResourceType.Memory);
                Assert.IsNotNull(items, "Resource erwartet");
                Assert.AreEqual(2, items.Length, "Falsche Anzahl Ressourcen gefunden");
                //2 Ressourcen expected above
                list = new List<IResourceItem>();
                list.AddRange(items);
                Assert.IsTrue(list.Exists(r => r.Index == 8 && r.Type == ResourceType.Memory && r.Mapping == 3 && r.Address == 2 && r.AddressOut == 3 && r.BindTableName == "TestPort1" && r.BindIndex == 2));
                Assert.IsTrue(list.Exists(r => r.Index == 12 && r.Type == ResourceType.Memory && r.Mapping == 4 && r.Address == 3 && r.AddressOut == 4 && r.BindTableName == "TestPort1" && r.BindIndex == 2));
            }
        }
    }
}
