/*
 * Reads passive-port rows from the SQLite verification table through a caller-supplied connection
 * and turns each row into a VerificationPassivePort that also receives the core getter. All
 * returns every row. ByBinding filters by one owner table and owner row, and
 * OfAppModulesAndCombinations filters by two owner tables. ByIndex returns a single port or null.
 * Each query is skipped when the table is absent, which gives an empty list or null. Status and
 * net-source lookups throw, and a nested NUnit fixture checks ByIndex against an in-memory
 * database.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Cyvofen.CyraBex.Data;
using Cyvofen.Core.Interfaces;
using System.Data.SQLite;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;


namespace Cyvofen.CyraBex.VerificationProject.Get
{
    public partial class VerificationGetPassivePort : iProjectGetPassivePort
    {
        /// <summary>
        /// Must be open before any query runs, because the class neither opens nor closes it.
        /// </summary>
        private SQLiteConnection _DBConnection;
        /// <summary>
        /// Passed to every VerificationPassivePort built from a row. The tests pass null here.
        /// </summary>
        private IProjectGetCore _Get;
        public VerificationGetPassivePort(SQLiteConnection dbConnection, IProjectGetCore getCore)
        {
            _DBConnection = dbConnection;
            _Get = getCore;
        }

        #region constructTestPart
        [NUnit.Framework.TestFixture]
        private class Test_VerificationGetPassivePort
        {
            /// <summary>
            /// IF NOT EXISTS lets the helper run more than once on the same connection without an
            /// error.
            /// </summary>
            private void creatPassivePortTable(SQLiteConnection conn)
            {
                SQLiteCommand cmd = conn.CreateCommand();
                cmd.CommandText = "CREATE TABLE IF NOT EXISTS " + VerificationPassivePort.Table_Name +
                                                 " (RowIndex INTEGER PRIMARY KEY, " +
                                                 "BIND_TABLE_NAME TEXT, " +
                                                 "BIND_INDEX INTEGER)";
                cmd.ExecuteNonQuery();
            }

            /// <summary>
            /// The values are bound as parameters, so a bind table name containing quotes needs no
            /// escaping.
            /// </summary>
            private void insertPassivePort(SQLiteConnection conn, int rowIndex, string bindTableName, int bindIndex)
            {
                SQLiteCommand cmd = conn.CreateCommand();
                cmd.CommandText = "INSERT into " + VerificationPassivePort.Table_Name +
                                  " (RowIndex, " +
                                  "BIND_TABLE_NAME, " +
                                  "BIND_INDEX) " +
                                  "VALUES(@RowIndex, @BIND_TABLE_NAME, @BIND_INDEX)";
                cmd.Parameters.Add(new SQLiteParameter("@RowIndex", rowIndex));
                cmd.Parameters.Add(new SQLiteParameter("@BIND_TABLE_NAME", bindTableName));
                cmd.Parameters.Add(new SQLiteParameter("@BIND_INDEX", bindIndex));

                cmd.ExecuteNonQuery();
            }


            [NUnit.Framework.Test()]
            public void ByIndex_Test()
            {
                // Übergabe leere datenbank
                // Übergabe leere tabelle keine einträge
                // Übergabe korrekter index
                // Übergabe falscher index
                // Übergabe korreketer index of multiples
                SQLiteConnection Conn = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;");
                Conn.Open();
                VerificationGetPassivePort getPort = new VerificationGetPassivePort(Conn, null);
                //Übergabe leere datenbank
                NUnit.Framework.Assert.IsNull(getPort.ByIndex(1), "Keine Daten, Null erwartet");
                creatPassivePortTable(Conn);
                // Übergabe leere tabelle keine einträge
                NUnit.Framework.Assert.IsNull(getPort.ByIndex(1), "Keine Daten, Null erwartet");
                insertPassivePort(Conn, 1, "TestBind", 2);
                // Only RowIndex 1 exists, so asking for 2 must miss even though the table is
                // present.
                NUnit.Framework.Assert.IsNull(getPort.ByIndex(2), "Null erwartet da es kein Port mit index 2 gibt");
                iPassivePort returned = getPort.ByIndex(1);
                NUnit.Framework.Assert.IsNotNull(returned, "PassivePort nicht gefunden");
                NUnit.Framework.Assert.AreEqual(1, returned.Index, "Falscher Index");
                NUnit.Framework.Assert.AreEqual("TestBind", returned.BindTableName, "Binding falsch");
                NUnit.Framework.Assert.AreEqual(2, returned.BindIndex, "Binding falsch");
                // Übergabe mehrer elemente
                insertPassivePort(Conn, 0, "TestBind1", 3);
                returned = getPort.ByIndex(0);
                NUnit.Framework.Assert.IsNotNull(returned, "PassivePort nicht gefunden");
                NUnit.Framework.Assert.AreEqual(0, returned.Index, "Falscher Index");
                NUnit.Framework.Assert.AreEqual("TestBind1", returned.BindTableName, "Binding falsch");
                NUnit.Framework.Assert.AreEqual(3, returned.BindIndex, "Binding falsch");
            }
        }
        #endregion
        #region conformToInterface

        public List<iPassivePort> ByBinding(string bindTableName, int bindIndex)
        {
            List<iPassivePort> returnList = new List<iPassivePort>();
            if (_DBConnection.CheckTableExists(VerificationPassivePort.Table_Name))
            {
                using (SQLiteCommand cmd = _DBConnection.CreateCommand())
                {
                    cmd.CommandText = "SELECT * FROM " + VerificationPassivePort.Table_Name +
                                      " WHERE " + VerificationPassivePort.Col_Name_BindTableName + "=@BindTableName" +
                                      " AND " + VerificationPassivePort.Col_Name_BindIndex + "=@BindIndex";
                    // SQL '=' never matches NULL, so a null name would find nothing. It is sent as
                    // empty text instead and matches rows whose bind table name is ''.
                    cmd.Parameters.Add(new SQLiteParameter("@BindTableName", bindTableName ?? string.Empty));
                    cmd.Parameters.Add(new SQLiteParameter("@BindIndex", bindIndex));
                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                    {
                        // Several ports may share one binding, so every matching row is collected
                        // rather than only the first.
                        while (rdr.Read())
                        {
                            VerificationPassivePort newPort = new VerificationPassivePort(rdr, _Get);
                            returnList.Add(newPort);
                        }
                    }
                }
            }
            return returnList;
        }

        public iPassivePort ByIndex(int index)
        {
            iPassivePort port = null;
            if (_DBConnection.CheckTableExists(VerificationPassivePort.Table_Name))
            {
                string command = "SELECT * FROM " + VerificationPassivePort.Table_Name +
                                 " WHERE " + VerificationPassivePort.Col_Name_Index + "='" + index + "'";
                using (SQLiteDataReader rdr = _DBConnection.ExecuteReader(command))
                {
                    // Each matching row replaces the previous one, so the last row read is
                    // returned. When nothing matches, port stays null.
                    while (rdr.Read())
                    {
                        VerificationPassivePort newPort = new VerificationPassivePort(rdr, _Get);
                        port = newPort;
                    }
                }
            }
            return port;
        }
        #endregion

        /// <summary>
        /// Every port of the table; empty when the table is missing.
        /// </summary>
        public List<iPassivePort> All()
        {
            List<iPassivePort> items = new List<iPassivePort>();
            // A missing table gives an empty list, not null, in the same way as ByBinding.
            if (_DBConnection.CheckTableExists(VerificationPassivePort.Table_Name))
            {
                using (SQLiteCommand cmd = _DBConnection.CreateCommand())
                {
                    cmd.CommandText = "SELECT * FROM " + VerificationPassivePort.Table_Name;
                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            items.Add(new VerificationPassivePort(rdr, _Get));
                        }
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// The ports of app modules and combinations. The verification tables keep no call position, so they come ordered by owner table and row.
        /// </summary>
        public List<iPassivePort> OfAppModulesAndCombinations()
        {
            List<iPassivePort> items = new List<iPassivePort>();
            if (_DBConnection.CheckTableExists(VerificationPassivePort.Table_Name))
            {
                using (SQLiteCommand cmd = _DBConnection.CreateCommand())
                {
                    // Both owner table names are bound as parameters. Sorting by bind table name
                    // as text first keeps each owner's ports together. Bind index then orders them
                    // inside each group, and the text comparison of the two names decides which
                    // group comes first.
                    cmd.CommandText = "SELECT * FROM " + VerificationPassivePort.Table_Name + " WHERE " + VerificationPassivePort.Col_Name_BindTableName + " IN (@apps, @combinations)" + " ORDER BY " + VerificationPassivePort.Col_Name_BindTableName + ", " + VerificationPassivePort.Col_Name_BindIndex;
                    cmd.Parameters.Add(new SQLiteParameter("@apps", VerificationPassiveApp.Table_Name));
                    cmd.Parameters.Add(new SQLiteParameter("@combinations", VerificationPassiveCombination.Table_Name));
                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            items.Add(new VerificationPassivePort(rdr, _Get));
                        }
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// The verification database keeps no status of its items.
        /// </summary>
        public List<iPassivePort> WithStatus(iStatus status)
        {
            // Throws for every status, including null, so this member cannot serve as a filter.
            throw new NotSupportedException();
        }

        /// <summary>
        /// The connector table of the verification database keeps no source flag of a net.
        /// </summary>
        public iPassivePort OfNetSource(int IndexOfActivePort, string IdOfActiveConnector)
        {
            // Throws whatever index and connector id are passed.
            throw new NotSupportedException();
        }
    }
}
