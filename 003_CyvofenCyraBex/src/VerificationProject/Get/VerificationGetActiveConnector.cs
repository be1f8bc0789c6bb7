/*
 * Reads active connector rows from a SQLite verification database and turns each row into a
 * VerificationActiveConnector, offering lookups by binding, port, net, index and connection state.
 * Each query that reads the connector table first checks that the table exists. When it does not,
 * the query returns an empty list, null or 0, so callers can work against an empty database. Two
 * private helpers follow a connector's bind table and bind index from row to row until they reach
 * a combination or device table, which lets the net and count queries classify connectors. Port
 * direction filtering compares rows with base connectors fetched through the get core, and a
 * nested NUnit fixture checks the queries against in-memory databases and stubs.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.CyraBex.Data;
using Cyvofen.Core.Errorhandling;
using NUnit.Framework;

namespace Cyvofen.CyraBex.VerificationProject.Get {
    /// <summary>
    /// Implements iProjectGetActiveConnector over one SQLite connection that it never opens itself,
    /// so the caller must open it first, as the tests do with conn.Open(). Four interface members
    /// throw NotSupportedException instead of querying.
    /// </summary>
    public class VerificationGetActiveConnector:iProjectGetActiveConnector {

        // database connection
        private SQLiteConnection _DBConnection;

        /// <summary>
        /// Handed to every VerificationActiveConnector built from a row, and used by
        /// OfActivePort(port, isSource) to fetch base ports. The tests pass null where a method
        /// only reads rows.
        /// </summary>
        private IProjectGetCore _GetCore;

        /// <summary>
        /// Bind table names that end the chain walk in CheckForCombination with true. They are
        /// matched by exact, case-sensitive string equality against the bind table name read from
        /// each row.
        /// </summary>
        private static readonly string PassiveCombinationInputs_TableName = "PassiveCombinationInputs";
        private static readonly string PassiveCombinationOutputs_TableName = "PassiveCombinationOutputs";
        /// <summary>
        /// Bind table name that ends the chain walk in CheckForDevice with true.
        /// </summary>
        private static readonly string PassiveDevices_TableName = "PassiveDevices";

        //error config for getting errors out of error beans
        private ErrorConfig _EC = new ErrorConfig(
            Assembly.GetExecutingAssembly().GetManifestResourceStream(
            "Cyvofen.Oblatra.ErrTxt_CyraBex.xml"), 
            "CyraBex", 
            192u);

        /// <summary>
        /// Stores both references without checking them; nothing is queried until a method is
        /// called.
        /// </summary>
        public VerificationGetActiveConnector(SQLiteConnection dbConnection, IProjectGetCore getCore) {
            _DBConnection = dbConnection;
            _GetCore = getCore;
        }

        /// <summary>
        /// Reads every row with a plain SELECT *, building one connector per row in reader order. A
        /// missing table yields an empty list, not null.
        /// </summary>
        public List<iActiveConnector> All() {
            List<iActiveConnector> retval = new List<iActiveConnector>();

            if (_DBConnection.CheckTableExists(VerificationActiveConnector.Table_Name)) {
                // get all links
                string selectString = "SELECT * FROM " + VerificationActiveConnector.Table_Name;
                // Each connector is built while its row is current, and the reader is disposed
                // before the list returns. The tests read Id, Net and Index afterwards, so each
                // connector takes its values from the row when it is constructed.
                using (SQLiteDataReader query = _DBConnection.ExecuteReader(selectString)) {
                    while (query.Read()) {
                        VerificationActiveConnector con = new VerificationActiveConnector(query,_GetCore);
                        retval.Add(con);
                    }
                }
            }
            return retval;
        }

        /// <summary>
        /// Returns every connector bound to the given bind table and bind index. An unknown pair or
        /// a missing table gives an empty list.
        /// </summary>
        public List<iActiveConnector> ByBinding(string bindTableName, int bindIndex) {
            List<iActiveConnector> retval = new List<iActiveConnector>();
            if (_DBConnection.CheckTableExists(VerificationActiveConnector.Table_Name)) {
                String selectString = "SELECT * FROM " + VerificationActiveConnector.Table_Name
                    + " WHERE " + VerificationActiveConnector.Col_Name_BindTableName + "=@bindTableName AND "
                    + VerificationActiveConnector.Col_Name_BindIndex + "=@bindIndex";

                // Both values go in as named parameters, so a bind table name containing quotes
                // needs no escaping here.
                using (SQLiteCommand command = new SQLiteCommand(selectString, _DBConnection)) {
                    command.Parameters.AddWithValue("@bindTableName", bindTableName);
                    command.Parameters.AddWithValue("@bindIndex", bindIndex);
                    using (SQLiteDataReader query = command.ExecuteReader()) {
                        while (query.Read()) {
                            VerificationActiveConnector connector = new VerificationActiveConnector(query,_GetCore);
                            retval.Add(connector);
                        }
                    }
                }

            }

            return retval;
        }

        /// <summary>
        /// Narrows the ByBinding filter further by the connector link column. The loop overwrites
        /// retval for each row, so if several rows match, the last one read is returned; no match
        /// gives null. Example from the test: the row bound to TestTableBinding index 1 with link 3
        /// is found by ("TestTableBinding", 1, 3), while changing any one of the three values gives
        /// null.
        /// </summary>
        public iActiveConnector ByBindingAndConnectorLink(string bindTableName, int bindIndex, int ConnectorLink) {
            iActiveConnector retval = null;
            if (_DBConnection.CheckTableExists(VerificationActiveConnector.Table_Name)) {
                String selectString = "SELECT * FROM " + VerificationActiveConnector.Table_Name
                    + " WHERE " + VerificationActiveConnector.Col_Name_BindTableName + "=@bindTableName AND "
                    + VerificationActiveConnector.Col_Name_BindIndex + "=@bindIndex AND "
                    + VerificationActiveConnector.Col_Name_ConnectorLink + "=@connectorLink";

                using (SQLiteCommand command = new SQLiteCommand(selectString, _DBConnection)) {
                    command.Parameters.AddWithValue("@bindTableName", bindTableName);
                    command.Parameters.AddWithValue("@bindIndex", bindIndex);
                    command.Parameters.AddWithValue("@connectorLink", ConnectorLink);
                    using (SQLiteDataReader query = command.ExecuteReader()) {
                        while (query.Read()) {
                            VerificationActiveConnector connector = new VerificationActiveConnector(query,_GetCore);
                            retval = connector;
                        }
                    }
                }

            }

            return retval;
        }

        /// <summary>
        /// Uses the same filter as ByBinding, taking the table name and index from the port. Unlike
        /// ByBinding, it returns null rather than an empty list, both when the table is missing and
        /// when no row matches.
        /// </summary>
        public List<iActiveConnector> OfActivePort(iActivePort theport) {
            List<iActiveConnector> retval = null;
            
            if (_DBConnection.CheckTableExists(VerificationActiveConnector.Table_Name)) {
                String selectString = "SELECT * FROM " + VerificationActiveConnector.Table_Name
                    + " WHERE " + VerificationActiveConnector.Col_Name_BindTableName + "=@bindTableName AND "
                    + VerificationActiveConnector.Col_Name_BindIndex + "=@bindIndex";

                using (SQLiteCommand command = new SQLiteCommand(selectString, _DBConnection)) {
                    command.Parameters.AddWithValue("@bindTableName", theport.TableName);
                    command.Parameters.AddWithValue("@bindIndex", theport.Index);
                    using (SQLiteDataReader query = command.ExecuteReader()) {
                        while (query.Read()) {
                            // The list is created only on the first row read, which keeps null as
                            // the answer for zero rows, as OfActivePort_Test asserts.
                            if (retval == null) {
                                retval = new List<iActiveConnector>();
                            }
                            VerificationActiveConnector connector = new VerificationActiveConnector(query,_GetCore);
                            retval.Add(connector);
                        }
                    }
                }

            }

            return retval;
        }

        /// <summary>
        /// Starts from OfActivePort and keeps only connectors whose Id matches a base connector of
        /// the same port with the requested DataDirection: isSource true selects Quelle, false
        /// selects Senke. It never returns null; when there are no rows or no base port is found,
        /// the result is an empty list.
        /// </summary>
        public List<iActiveConnector> OfActivePort(iActivePort theport, bool isSource) {
            List<iActiveConnector> retval = OfActivePort(theport);

            // Looks up the base port by the active port's Id through the get core, so _GetCore
            // must be set; this lookup runs even when no rows were found. An object with that id
            // that is not an iBasePort counts as not found.
            iBasePort port = _GetCore.BaseObject.ById(theport.Id) as iBasePort;

            // Either null case falls through to the else branch and gives an empty list.
            if (retval != null && port != null) {

                iBaseConnector[] baseConnectors = port.Connectors;

                BaseConnectorDataDirection dir = (isSource) ?
                    BaseConnectorDataDirection.Quelle : BaseConnectorDataDirection.Senke;

                // Removals are collected first and applied after the loop, because removing from a
                // List<T> while a foreach enumerates it throws InvalidOperationException.
                List<iActiveConnector> toRemove = new List<iActiveConnector>();

                foreach (iActiveConnector activeConnector in retval) {

                    iBaseConnector con = baseConnectors.FirstOrDefault(
                        (baseCon) => baseCon.Id == activeConnector.Id);

                    // A connector with no base counterpart on the port is dropped, as is one with
                    // the other direction. Example from the test: at index 2, TestId1 is Quelle
                    // and TestId2 is Senke, so isSource true keeps only TestId1 and false keeps
                    // only TestId2.
                    if (con == null || con.DataDirection != dir) {
                        toRemove.Add(activeConnector);
                    }
                }

                foreach (iActiveConnector connector in toRemove) {
                    retval.Remove(connector);
                }
            } else {
                retval = new List<iActiveConnector>();
            }

            return retval;
        }

        /// <summary>
        /// Returns every connector on the given net; the net number is written into the SQL text as
        /// a quoted literal. A missing table or an unused net gives an empty list.
        /// </summary>
        public List<iActiveConnector> WithNet(int net) {
            List<iActiveConnector> retval = new List<iActiveConnector>();

            if (_DBConnection.CheckTableExists(VerificationActiveConnector.Table_Name)) {
                String query = "SELECT * FROM " + VerificationActiveConnector.Table_Name
                    + " WHERE " + VerificationActiveConnector.Col_Name_Net + "='" + net + "'";

                using (SQLiteDataReader queryResult = _DBConnection.ExecuteReader(query)) {
                    while (queryResult.Read()) {
                        VerificationActiveConnector connector = new VerificationActiveConnector(queryResult,_GetCore);
                        retval.Add(connector);
                    }
                }

            }

            return retval;
        }

        /// <summary>
        /// Finds the one connector on the net whose Is_Source is true. Net -1 returns null at once
        /// without querying, which the test treats as asking for an unconnected net. No source, or
        /// a missing table, gives null.
        /// </summary>
        public iActiveConnector NetSource(int net) {

            if (net == -1) {
                return null;
            }

            iActiveConnector retval = null;

            if (_DBConnection.CheckTableExists(VerificationActiveConnector.Table_Name)) {
                String query = "SELECT * FROM " + VerificationActiveConnector.Table_Name
                    + " WHERE " + VerificationActiveConnector.Col_Name_Net + "='" + net + "'";

                using (SQLiteDataReader queryResult = _DBConnection.ExecuteReader(query)) {
                    while (queryResult.Read()) {
                        VerificationActiveConnector connector = new VerificationActiveConnector(queryResult,_GetCore);

                        // A second source on the same net throws FE_InvalidDataException, so a net
                        // may hold at most one. Example from the test: net 2 with one Quelle row
                        // and one Senke row returns the Quelle row, while net 3 with TestId2 and
                        // TestId3 both Quelle throws.
                        if (connector.Is_Source) {
                            if (retval == null) {
                                retval = connector;
                            } else {
                                // The error is built from the _EC config with the net number as
                                // its text. NetSource_Test checks it against codes 1 and 1
                                // together with 192, the number the config was created with.
                                throw new FE_InvalidDataException(new Error(_EC, 1u, 1u, net.ToString()));
                            }
                        }
                    }
                }

            }

            return retval;
        }

        /// <summary>
        /// Counts the number of Device <see cref="iActiveConnector"/>.
        /// </summary>
        public int CountDeviceActiveConnectors {
            // Walks every connector row and counts those whose bind chain ends at PassiveDevices,
            // using CheckForDevice; a missing table counts 0. Each row can start several nested
            // queries on the same connection while this reader stays open. Example from the test:
            // a row bound to TestTable row 1, which binds PassiveDevices, counts 1. A second row
            // reaching PassiveDevices through TestTable1 and TestTable2 raises the count to 2.
            get {
                int retval = 0;

                if (_DBConnection.CheckTableExists(VerificationActiveConnector.Table_Name)) {
                    string query = "SELECT * FROM " + VerificationActiveConnector.Table_Name;
                    using (SQLiteDataReader res = _DBConnection.ExecuteReader(query)) {
                        while (res.Read()) {
                            // Bind index and bind table name are read from the row by column name
                            // and converted. A row whose chain does not end at a device is simply
                            // not counted.
                            if (CheckForDevice(_DBConnection,
                                Convert.ToInt32(res[VerificationActiveConnector.Col_Name_BindIndex]),
                                Convert.ToString(res[VerificationActiveConnector.Col_Name_BindTableName]))) {
                                retval++;
                            }
                        }
                    }
                }
                return retval;
            }
        }

        /// <summary>
        /// Gets the Combination <see cref="iActiveConnector"/> that has the given net.
        /// </summary>
        /// <param name="Net">The net</param>
        /// <returns>The <see cref="iActiveConnector"/></returns>
        public iActiveConnector CombinationConnectorWithNet(int Net){
            // Reads the rows on the net and keeps those whose bind chain reaches a combination
            // input or output table, according to CheckForCombination. Each match overwrites
            // retval, so with several combination rows on one net the last one read is returned;
            // none gives null.
            iActiveConnector retval = null;

            if (_DBConnection.CheckTableExists(VerificationActiveConnector.Table_Name)) {
                // get all links
                string selectString = "SELECT * FROM " + VerificationActiveConnector.Table_Name
                    + " WHERE " + VerificationActiveConnector.Col_Name_Net + "='" + Net + "'";
                using (SQLiteDataReader query = _DBConnection.ExecuteReader(selectString)) {
                    while (query.Read()) {
                        if (CheckForCombination(_DBConnection,
                                Convert.ToInt32(query[VerificationActiveConnector.Col_Name_BindIndex]),
                                Convert.ToString(query[VerificationActiveConnector.Col_Name_BindTableName]))){
                            // Built from the outer reader's current row, which is still the row
                            // just checked, because the nested queries in CheckForCombination use
                            // their own readers.
                            VerificationActiveConnector con = new VerificationActiveConnector(query,_GetCore);
                        retval = con;
                        }
                    }
                }
            }
            return retval;
        }

        /// <summary>
        /// Follows a binding chain. A bind table name of PassiveCombinationInputs or
        /// PassiveCombinationOutputs gives true, and the passive app table gives false. Any other
        /// name makes it read the row of that table whose RowIndex equals bindIndex and recurse on
        /// that row's own bind table and bind index. Example from the test: TestTable1 row 3 binds
        /// TestTable2 row 5, which binds PassiveCombinationOutputs, so the walk returns true after
        /// two queries.
        /// </summary>
        private bool CheckForCombination(SQLiteConnection dbConnection,int bindIndex,string bindTableName) {
            if (bindTableName == PassiveCombinationInputs_TableName || bindTableName == PassiveCombinationOutputs_TableName) {
                return true;
            } else if (bindTableName == VerificationPassiveApp.Table_Name) {
                return false;
            }

            // A missing table ends the walk with false. Each intermediate table needs a RowIndex
            // column and bind columns under the same names as the connector table, because those
            // column names are reused to read it.
            if (_DBConnection.CheckTableExists(bindTableName)) {
                string query_Select_RowIndex = "SELECT * FROM " + bindTableName + " WHERE RowIndex='" + bindIndex + "'";
                using (SQLiteDataReader query = _DBConnection.ExecuteReader(query_Select_RowIndex)) {
                    // Only the first matching row is used: the return inside the loop ends the
                    // walk there, and the using block still disposes the reader. No matching row
                    // falls through to false.
                    while (query.Read()) {
                        return CheckForCombination(dbConnection,
                            Convert.ToInt32(query[VerificationActiveConnector.Col_Name_BindIndex]),
                            Convert.ToString(query[VerificationActiveConnector.Col_Name_BindTableName]));
                    }
                    return false;
                }
            } else {
                return false;
            }
        }

        /// <summary>
        /// Walks the chain the same way as CheckForCombination, but returns true only at
        /// PassiveDevices and has no early false for any table name. It ends with false only on a
        /// missing table or a missing row.
        /// </summary>
        private bool CheckForDevice(SQLiteConnection dbConnection, int bindIndex, string bindTableName) {
            if (bindTableName == PassiveDevices_TableName) {
                return true;
            }

            if (_DBConnection.CheckTableExists(bindTableName)) {
                string query_Select_RowIndex = "SELECT * FROM " + bindTableName + " WHERE RowIndex='" + bindIndex + "'";
                using (SQLiteDataReader query = _DBConnection.ExecuteReader(query_Select_RowIndex)) {
                    while (query.Read()) {
                        // Each recursion step costs one query, so the depth equals the number of
                        // links between the connector row and the device table.
                        return CheckForDevice(dbConnection,
                            Convert.ToInt32(query[VerificationActiveConnector.Col_Name_BindIndex]),
                            Convert.ToString(query[VerificationActiveConnector.Col_Name_BindTableName]));
                    }
                    return false;
                }
            } else {
                return false;
            }
        }

        /// <summary>
        /// NUnit fixture that builds its own tables and stubs for each test and checks the results
        /// against literal expected values.
        /// </summary>
        [TestFixture]
        private class Test_VerificationGetActiveConnector {

            /// <summary>
            /// Creates the connector table the tests query, keyed by RowIndex. IF NOT EXISTS lets
            /// it be called on a database where the table is already present.
            /// </summary>
            private void creatActiveConnectorTable(SQLiteConnection conn) {
                SQLiteCommand Create_ActiveConnector = conn.CreateCommand();
                Create_ActiveConnector.CommandText = "CREATE TABLE IF NOT EXISTS" +
                                                     " " + VerificationActiveConnector.Table_Name + " (" +
                                                     "RowIndex INTEGER PRIMARY KEY, " +
                                                     "ID TEXT, " +
                                                     "NET INTEGER, " +
                                                     "CONNECTOR_LINK INTEGER, " +
                                                     "BIND_TABLE_NAME TEXT, " +
                                                     "BIND_INDEX INTEGER, " +
                                                     "INVERTED INTEGER, " +
                                                     "CONNECTED INTEGER" +
                                                ")";
                Create_ActiveConnector.ExecuteNonQuery();
            }
            /// <summary>
            /// Inserts one connector row through parameters, storing each bool flag as 1 for true
            /// and 0 for false.
            /// </summary>
            private void insertActiveConnector(SQLiteConnection conn, int rowIndex, string id, int net, int connectorLink, string bindTableName, int bindIndex, bool inverted, bool connected) {
                SQLiteCommand insert_ActiveConnector = conn.CreateCommand();
                insert_ActiveConnector.CommandText = "INSERT into " + VerificationActiveConnector.Table_Name + " " +
                                                     "(RowIndex, ID, NET, CONNECTOR_LINK, BIND_TABLE_NAME, BIND_INDEX, INVERTED, CONNECTED) " +
                                                     "VALUES(@RowIndex, @ID, @NET, @CONNECTOR_LINK , @BIND_TABLE_NAME, @BIND_INDEX, @INVERTED, @CONNECTED)";
                insert_ActiveConnector.Parameters.Add(new SQLiteParameter("@RowIndex", rowIndex));
                insert_ActiveConnector.Parameters.Add(new SQLiteParameter("@ID", id));
                insert_ActiveConnector.Parameters.Add(new SQLiteParameter("@NET", net));
                insert_ActiveConnector.Parameters.Add(new SQLiteParameter("@CONNECTOR_LINK", connectorLink));
                insert_ActiveConnector.Parameters.Add(new SQLiteParameter("@BIND_TABLE_NAME", bindTableName));
                insert_ActiveConnector.Parameters.Add(new SQLiteParameter("@BIND_INDEX", bindIndex));
                insert_ActiveConnector.Parameters.Add(new SQLiteParameter("@INVERTED", Convert.ToInt32(inverted)));
                insert_ActiveConnector.Parameters.Add(new SQLiteParameter("@CONNECTED", Convert.ToInt32(connected)));
                insert_ActiveConnector.ExecuteNonQuery();
            }
            /// <summary>
            /// Creates, if needed, a table with RowIndex, BIND_TABLE_NAME and BIND_INDEX and adds
            /// one row to it. That row is one link of the chain followed by CheckForCombination and
            /// CheckForDevice: row rowIndex of tableName points on to bindTableName row bindIndex.
            /// </summary>
            private void insertBindTarget(SQLiteConnection conn, string tableName,int rowIndex,string bindTableName,int bindIndex) {
                SQLiteCommand create_Table = conn.CreateCommand();
                create_Table.CommandText = "CREATE TABLE IF NOT EXISTS "+tableName+" " +
                                           "(RowIndex INTEGER PRIMARY KEY, BIND_TABLE_NAME TEXT, BIND_INDEX INTEGER)";
                create_Table.ExecuteNonQuery();

                SQLiteCommand insert_TargetBinding = conn.CreateCommand();
                insert_TargetBinding.CommandText = "INSERT into " + tableName + " " +
                                                     "(RowIndex, BIND_TABLE_NAME, BIND_INDEX) " +
                                                     "VALUES(@RowIndex, @BIND_TABLE_NAME, @BIND_INDEX)";
                insert_TargetBinding.Parameters.Add(new SQLiteParameter("@RowIndex", rowIndex));
                insert_TargetBinding.Parameters.Add(new SQLiteParameter("@BIND_TABLE_NAME", bindTableName));
                insert_TargetBinding.Parameters.Add(new SQLiteParameter("@BIND_INDEX", bindIndex));
                insert_TargetBinding.ExecuteNonQuery();
            }

            /// <summary>
            /// Checks that All gives an empty list both before the table exists and while it is
            /// empty. It then checks that six inserted rows come back and that each id from TestId0
            /// to TestId5 is found.
            /// </summary>
            [Test]
            public void Test_All() {
                // Each test opens a private in-memory database that lives only as long as this
                // connection, so every test starts from nothing.
                SQLiteConnection conn = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;");
                conn.Open();
                VerificationGetActiveConnector test = new VerificationGetActiveConnector(conn,null);

                Assert.AreEqual(0, test.All().Count, "Keine Daten erwartet");

                this.creatActiveConnectorTable(conn);
                Assert.AreEqual(0, test.All().Count, "Keine Daten erwartet");

                this.insertActiveConnector(conn, 1, "TestId0", 2, 3, "TestTableBinding", 1, true, true);
                Assert.AreEqual(1, test.All().Count, "Falsche Anzahl");

                this.insertActiveConnector(conn, 2, "TestId1", 2, 3, "TestTableBinding", 1, true, true);
                this.insertActiveConnector(conn, 3, "TestId2", 2, 3, "TestTableBinding", 1, true, true);
                this.insertActiveConnector(conn, 4, "TestId3", 2, 3, "TestTableBinding", 1, true, true);
                this.insertActiveConnector(conn, 5, "TestId4", 2, 3, "TestTableBinding", 1, true, true);
                this.insertActiveConnector(conn, 6, "TestId5", 2, 3, "TestTableBinding", 1, true, true);

                List<iActiveConnector> res = test.All();
                Assert.AreEqual(6, res.Count, "Falsche Anzahl");

                int succesfullFound = 0;
                for (int i = 0; i < 6; i++) {
                    if (res.FirstOrDefault((con)=>(con.Id == "TestId"+i)) != null) {
                        succesfullFound++;
                    }
                }
                Assert.AreEqual(6, succesfullFound, "Nicht alle Connectoren korrekt");
            }

            /// <summary>
            /// Uses the port stub's TableName as the bind table. At index 0 nothing matches, so
            /// null is expected three times: with no table, with an empty table and with one row at
            /// index 1. Index 1 then finds that single row, and index 2 finds two rows, which the
            /// test expects as rows 2 then 5.
            /// </summary>
            [Test]
            public void OfActivePort_Test() {
                ActivePortStubTemplate port = new ActivePortStubTemplate();
                port.Index = 0;

                SQLiteConnection conn = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;");
                conn.Open();
                VerificationGetActiveConnector test = new VerificationGetActiveConnector(conn,null);
                Assert.IsNull(test.OfActivePort(port),"Keine Daten, Null erwartet");
                this.creatActiveConnectorTable(conn);
                Assert.IsNull(test.OfActivePort(port),"Keine Daten, Null erwartet");
                this.insertActiveConnector(conn,1,"TestId",2,3,port.TableName,1,true,true);
                Assert.IsNull(test.OfActivePort(port),"Keine Daten, Null erwartet");
                
                port.Index = 1;
                List<iActiveConnector> retval = test.OfActivePort(port);
                Assert.NotNull(retval,"Es wurde kein Connector gefunden");
                Assert.AreEqual(1,retval.Count,"Falsche Anzahl an Connectoren gefunden");
                Assert.AreEqual(1,retval[0].Index,"Connector hat falschen Index");
                Assert.AreEqual("TestId",retval[0].Id,"Connector hat falsche ID");
                Assert.AreEqual(2,retval[0].Net,"Net Value falsch");
                Assert.AreEqual(true,retval[0].Inverted,"Inverted Value falsch");

                this.insertActiveConnector(conn, 2, "TestId1", 7, 5, port.TableName, 2, false, true);
                this.insertActiveConnector(conn, 5, "TestId2", 9, 19, port.TableName, 2, true, true);

                port.Index = 2;
                retval = test.OfActivePort(port);
                Assert.NotNull(retval, "Es wurde kein Connector gefunden");
                Assert.AreEqual(2, retval.Count, "Falsche Anzahl an Connectoren gefunden");

                Assert.AreEqual(2, retval[0].Index, "Connector hat falschen Index");
                Assert.AreEqual("TestId1", retval[0].Id, "Connector hat falsche ID");
                Assert.AreEqual(7, retval[0].Net, "Net Value falsch");
                Assert.AreEqual(false, retval[0].Inverted, "Inverted Value falsch");

                Assert.AreEqual(5, retval[1].Index, "Connector hat falschen Index");
                Assert.AreEqual("TestId2", retval[1].Id, "Connector hat falsche ID");
                Assert.AreEqual(9, retval[1].Net, "Net Value falsch");
                Assert.AreEqual(true, retval[1].Inverted, "Inverted Value falsch");

                port.Index = 1;
                retval = test.OfActivePort(port);
                Assert.NotNull(retval, "Es wurde kein Connector gefunden");
                Assert.AreEqual(1, retval.Count, "Falsche Anzahl an Connectoren gefunden");
                Assert.AreEqual(1, retval[0].Index, "Connector hat falschen Index");
                Assert.AreEqual("TestId", retval[0].Id, "Connector hat falsche ID");
                Assert.AreEqual(2, retval[0].Net, "Net Value falsch");
                Assert.AreEqual(true, retval[0].Inverted, "Inverted Value falsch");
            }

            /// <summary>
            /// Wires a get core stub whose base object lookup returns a BasePortStub with the
            /// active port's id, so OfActivePort(port, isSource) can compare directions against its
            /// connectors.
            /// </summary>
            [Test]
            public void Test_OfActivePortWithDataDirection() {
                ProjectGetCoreStub getCore = new ProjectGetCoreStub();
                ProjectGetBaseObjectStub getBaseObject = new ProjectGetBaseObjectStub();
                getBaseObject._BaseObjectToReturn = new List<IBaseIdObject>();
                getCore.BaseObject = getBaseObject;

                ActivePortStubTemplate actPort = new ActivePortStubTemplate();
                actPort.Index = 0;
                actPort.Id = "TestIdActPort";

                SQLiteConnection conn = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;");
                conn.Open();
                VerificationGetActiveConnector test = new VerificationGetActiveConnector(conn, getCore);

                // With no table, OfActivePort returns null, and the filtering overload turns that
                // into an empty list.
                Assert.AreEqual(0, test.OfActivePort(actPort, true).Count, "Keine Daten erwartet");

                this.creatActiveConnectorTable(conn);
                Assert.AreEqual(0, test.OfActivePort(actPort, false).Count, "Keine Daten erwartet");
                this.insertActiveConnector(conn, 1, "TestId", 2, 3, actPort.TableName, 1, true, true);

                BasePortStub basePort = new BasePortStub() { Id = "TestIdActPort" };
                BaseConStub conIn = new BaseConStub("TestId", BaseConnectorDataDirection.Quelle);
                basePort._Connectors.Add(conIn);
                getBaseObject._BaseObjectToReturn.Add(basePort);

                // Index 0 has no row, so the result stays empty even with the base port
                // registered.
                Assert.AreEqual(0, test.OfActivePort(actPort, true).Count, "Keine Daten erwartet");

                actPort.Index = 1;
                List<iActiveConnector> retval = test.OfActivePort(actPort, true);
                Assert.AreEqual(1, retval.Count, "Falsche Anzahl an Connectoren gefunden");
                Assert.AreEqual(1, retval[0].Index, "Connector hat falschen Index");
                Assert.AreEqual("TestId", retval[0].Id, "Connector hat falsche ID");
                Assert.AreEqual(2, retval[0].Net, "Net Value falsch");
                Assert.AreEqual(true, retval[0].Inverted, "Inverted Value falsch");

                // TestId is Quelle, so asking for the other direction removes it.
                retval = test.OfActivePort(actPort, false);
                Assert.AreEqual(0, retval.Count, "Falsche Anzahl an Connectoren gefunden");

                // Rows 2 and 5 share index 2 with opposite directions, giving one result per
                // direction below.
                this.insertActiveConnector(conn, 2, "TestId1", 7, 5, actPort.TableName, 2, false, true);
                BaseConStub conOut = new BaseConStub("TestId1",BaseConnectorDataDirection.Quelle);
                basePort._Connectors.Add(conOut);
                this.insertActiveConnector(conn, 5, "TestId2", 9, 19, actPort.TableName, 2, true, true);
                BaseConStub conIn2 = new BaseConStub("TestId2", BaseConnectorDataDirection.Senke);
                basePort._Connectors.Add(conIn2);

                actPort.Index = 2;
                retval = test.OfActivePort(actPort, true);
                Assert.AreEqual(1, retval.Count, "Falsche Anzahl an Connectoren gefunden");
                Assert.AreEqual(2, retval[0].Index, "Connector hat falschen Index");
                Assert.AreEqual("TestId1", retval[0].Id, "Connector hat falsche ID");
                Assert.AreEqual(7, retval[0].Net, "Net Value falsch");
                Assert.AreEqual(false, retval[0].Inverted, "Inverted Value falsch");

                retval = test.OfActivePort(actPort, false);
                Assert.AreEqual(1, retval.Count, "Falsche Anzahl an Connectoren gefunden");
                Assert.AreEqual(5, retval[0].Index, "Connector hat falschen Index");
                Assert.AreEqual("TestId2", retval[0].Id, "Connector hat falsche ID");
                Assert.AreEqual(9, retval[0].Net, "Net Value falsch");
                Assert.AreEqual(true, retval[0].Inverted, "Inverted Value falsch");

                actPort.Index = 1;
                retval = test.OfActivePort(actPort, true);
                Assert.AreEqual(1, retval.Count, "Falsche Anzahl an Connectoren gefunden");
                Assert.AreEqual(1, retval[0].Index, "Connector hat falschen Index");
                Assert.AreEqual("TestId", retval[0].Id, "Connector hat falsche ID");
                Assert.AreEqual(2, retval[0].Net, "Net Value falsch");
                Assert.AreEqual(true, retval[0].Inverted, "Inverted Value falsch");
            }

            /// <summary>
            /// Checks null for a missing and for an empty table, then that table name, bind index
            /// and connector link must each match. A second row with another index and link is
            /// found by its own values.
            /// </summary>
            [Test]
            public void ByBindingAndConnectorLink_Test() {
                SQLiteConnection conn = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;");
                conn.Open();
                VerificationGetActiveConnector tester = new VerificationGetActiveConnector(conn,null);

                Assert.IsNull(tester.ByBindingAndConnectorLink("TestTable", 0, 0), "Keine Daten, Null erwartet");

                this.creatActiveConnectorTable(conn);
                Assert.IsNull(tester.ByBindingAndConnectorLink("TestTable", 0, 0), "Keine Daten, Null erwartet");

                this.insertActiveConnector(conn, 1, "TestId", 2, 3, "TestTableBinding", 1, false, true);


                Assert.IsNull(tester.ByBindingAndConnectorLink("WrongTable", 1, 3), "Keine Daten, Null erwartet");
                Assert.IsNull(tester.ByBindingAndConnectorLink("TestTableBinding", 2, 3), "Keine Daten, Null erwartet");
                Assert.IsNull(tester.ByBindingAndConnectorLink("TestTableBinding", 1, 2), "Keine Daten, Null erwartet");
                iActiveConnector res = tester.ByBindingAndConnectorLink("TestTableBinding", 1, 3);
                Assert.NotNull(res,"Es wird ein Connector erwartet");
                Assert.AreEqual(1, res.Index, "Falscher Index");
                Assert.AreEqual("TestId", res.Id, "Falsche Id");
                Assert.AreEqual(2, res.Net, "Falsches Netz");

                this.insertActiveConnector(conn, 6, "TestId1", 4, 13, "TestTableBinding", 2, false, true);

                Assert.IsNull(tester.ByBindingAndConnectorLink("WrongTable", 1, 3), "Keine Daten, Null erwartet");
                res = tester.ByBindingAndConnectorLink("TestTableBinding", 2, 13);
                Assert.NotNull(res, "Es wird ein Connector erwartet");
                Assert.AreEqual(6, res.Index, "Falscher Index");
                Assert.AreEqual("TestId1", res.Id, "Falsche Id");
                Assert.AreEqual(4, res.Net, "Falsches Netz");
            }

            /// <summary>
            /// Checks three cases: a row whose bind table has no chain row is not a combination
            /// connector, a one-link chain to PassiveCombinationInputs is one, and so is a two-link
            /// chain through TestTable2 to PassiveCombinationOutputs.
            /// </summary>
            [Test]
            public void CombinationConnectorWithNet_Test() {
                SQLiteConnection conn = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;");
                conn.Open();
                VerificationGetActiveConnector tester = new VerificationGetActiveConnector(conn,null);

                Assert.IsNull(tester.CombinationConnectorWithNet(0),"Keine Daten, Null erwartet");

                this.creatActiveConnectorTable(conn);
                Assert.IsNull(tester.CombinationConnectorWithNet(0),"Keine Daten, Null erwartet");

                this.insertActiveConnector(conn, 1, "TestId", 2, 3, "TestTable", 1, false, true);
                // TestTable does not exist yet, so CheckForCombination returns false and null is
                // expected.
                Assert.IsNull(tester.CombinationConnectorWithNet(2), "Keine Daten, Null erwartet");

                this.insertBindTarget(conn, "TestTable", 1, PassiveCombinationInputs_TableName, 2);

                iActiveConnector res = tester.CombinationConnectorWithNet(2);
                Assert.IsNotNull(res,"Ein Connector wird erwaretet");
                Assert.AreEqual(1, res.Index,"Falscher Index");
                Assert.AreEqual("TestId", res.Id,"Falsche Id");
                Assert.AreEqual(2, res.Net,"Falsches Netz");

                this.insertActiveConnector(conn, 2, "TestId1", 4, 5, "TestTable1", 3, false, true);
                Assert.IsNull(tester.CombinationConnectorWithNet(4), "Keine Daten, Null erwartet");

                this.insertBindTarget(conn, "TestTable1", 3, "TestTable2", 5);
                this.insertBindTarget(conn, "TestTable2", 5, PassiveCombinationOutputs_TableName, 1);

                res = tester.CombinationConnectorWithNet(4);
                Assert.IsNotNull(res, "Ein Connector wird erwaretet");
                Assert.AreEqual(2, res.Index, "Falscher Index");
                Assert.AreEqual("TestId1", res.Id, "Falsche Id");
                Assert.AreEqual(4, res.Net, "Falsches Netz");
            }

           /// <summary>
           /// Checks device counting the same way as the combination test. The count rises from 0
           /// to 1 once TestTable row 1 points at PassiveDevices, stays 1 while the second row's
           /// chain is unfinished, and becomes 2 when TestTable1 and TestTable2 complete it.
           /// </summary>
           [Test]
            public void CountDeviceActiveConnectors_Test() {
                SQLiteConnection conn = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;");
                conn.Open();
                VerificationGetActiveConnector tester = new VerificationGetActiveConnector(conn,null);

                Assert.AreEqual(0,tester.CountDeviceActiveConnectors,"Keine Daten, 0 gefundene DeviceActiveConnectors erwartet");

                this.creatActiveConnectorTable(conn);
                Assert.AreEqual(0,tester.CountDeviceActiveConnectors,"Keine Daten, Null erwartet");

                this.insertActiveConnector(conn, 1, "TestId", 2, 3, "TestTable", 1, false, true);
                Assert.AreEqual(0,tester.CountDeviceActiveConnectors,"Keine Daten, Null erwartet");
                this.insertBindTarget(conn, "TestTable", 1, PassiveDevices_TableName, 2);

                Assert.AreEqual(1,tester.CountDeviceActiveConnectors,"Falsche Anzahl gefunden");

                this.insertActiveConnector(conn, 2, "TestId1", 4, 5, "TestTable1", 3, false, true);
                Assert.AreEqual(1,tester.CountDeviceActiveConnectors,"Falsche Anzahl gefunden");
                this.insertBindTarget(conn, "TestTable1", 3, "TestTable2", 5);
                this.insertBindTarget(conn, "TestTable2", 5, PassiveDevices_TableName, 1);

                Assert.AreEqual(2,tester.CountDeviceActiveConnectors,"Falsche Anzahl gefunden");
            }

            /// <summary>
            /// Registers a base connector stub with Quelle or Senke for each inserted row, then
            /// checks NetSource. Net 1 has no rows, net 2 yields TestId even after a Senke row
            /// joins it, and net 3 yields TestId2 until TestId3, also Quelle, joins and the call
            /// throws.
            /// </summary>
            [Test]
            public void NetSource_Test() {
                SQLiteConnection conn = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;");
                conn.Open();

                ProjectGetCoreStub getCore = new ProjectGetCoreStub();
                ProjectGetBaseObjectStub getBaseObject = new ProjectGetBaseObjectStub();
                getBaseObject._BaseObjectToReturn = new List<IBaseIdObject>();
                getCore.BaseObject = getBaseObject;

                VerificationGetActiveConnector tester = new VerificationGetActiveConnector(conn,getCore);

                Assert.IsNull(tester.NetSource(1), "Keine Daten, Null erwartet");

                this.creatActiveConnectorTable(conn);
                Assert.IsNull(tester.NetSource(1), "Keine Daten, Null erwartet");

                this.insertActiveConnector(conn, 1, "TestId", 2, 3, "TestTable", 1, false, true);
                getBaseObject._BaseObjectToReturn.Add(new BaseConStub("TestId", BaseConnectorDataDirection.Quelle));
                Assert.IsNull(tester.NetSource(1), "Keine Daten, Null erwartet");

                iActiveConnector act = tester.NetSource(2);
                Assert.IsNotNull(act, "Es wurde ein Connector erwartet");
                Assert.AreEqual(1, act.Index, "Falscher Index");
                Assert.AreEqual("TestId", act.Id, "Falsche Id");
                Assert.AreEqual(2, act.Net, "Falsches Netz");
                
                this.insertActiveConnector(conn, 2, "TestId1", 2, 4, "TestTable", 2, false, true);
                getBaseObject._BaseObjectToReturn.Add(new BaseConStub("TestId1", BaseConnectorDataDirection.Senke));
                act = tester.NetSource(2);
                Assert.IsNotNull(act, "Es wurde ein Connector erwartet");
                Assert.AreEqual(1, act.Index, "Falscher Index");
                Assert.AreEqual("TestId", act.Id, "Falsche Id");
                Assert.AreEqual(2, act.Net, "Falsches Netz");

                this.insertActiveConnector(conn, 3, "TestId2", 3, 5, "TestTable", 3, false, true);
                getBaseObject._BaseObjectToReturn.Add(new BaseConStub("TestId2", BaseConnectorDataDirection.Quelle));
                act = tester.NetSource(3);
                Assert.IsNotNull(act, "Es wurde ein Connector erwartet");
                Assert.AreEqual(3, act.Index, "Falscher Index");
                Assert.AreEqual("TestId2", act.Id, "Falsche Id");
                Assert.AreEqual(3, act.Net, "Falsches Netz");

                this.insertActiveConnector(conn, 4, "TestId3", 3, 6, "TestTable", 4, false, true);
                getBaseObject._BaseObjectToReturn.Add(new BaseConStub("TestId3", BaseConnectorDataDirection.Quelle));

                // The flag stays true only if NetSource throws; the catch then checks the
                // exception type and its error codes.
                bool test = true;
                try {
                    act = tester.NetSource(3);
                    test = false;
                } catch (Exception e) {
                    FE_InvalidDataException e_net = e as FE_InvalidDataException;
                    Assert.IsNotNull(e_net, "Exception vom falschen typ");
                    ErrorTestFramework.TestError(
                        e_net, new Error(1u, 1u, 192u));
                }
                Assert.IsTrue(test, "Keine Exception ausgelöst");

                // Net -1 returns null before any query.
                Assert.IsNull(tester.NetSource(-1), "Es wurde nach 'nicht verbunden' gesucht, null erwartet");
            }

            /// <summary>
            /// Adds nothing to its template; the tests set its BaseObject property to the stub
            /// below.
            /// </summary>
            private class ProjectGetCoreStub:ProjectGetCoreStubTemplate {
                
            }

            /// <summary>
            /// Only ById is implemented here; every other member throws NotImplementedException, so
            /// in these tests the code under test must reach base objects by id alone.
            /// </summary>
            private class ProjectGetBaseObjectStub : iProjectGetBaseObject {
                public iBaseObject FromProjectObject(iId_Item pObjectitem)
                {
                    throw new NotImplementedException();
                }

                public iBaseObject FromTable(string TableName, int Index)
                {
                    throw new NotImplementedException();
                }

                public iBaseObject FromActivePort(iActivePort aport)
                {
                    throw new NotImplementedException();
                }

                public iBaseObject FromActivePort_ByIndex(int index)
                {
                    throw new NotImplementedException();
                }

                public List<IBaseIdObject> _BaseObjectToReturn;

                public IBaseIdObject ById(string id) {
                    // Linear search by Id over the list the test fills, giving null when no object
                    // has that id. _BaseObjectToReturn must be assigned before the first call.
                    return _BaseObjectToReturn.FirstOrDefault((bo) => (bo.Id == id));
                }
            }

            /// <summary>
            /// Base connector stub carrying just the id and data direction that OfActivePort(port,
            /// isSource) compares.
            /// </summary>
            private class BaseConStub : BaseConnectorStubTemplate {
                public BaseConStub(string id,BaseConnectorDataDirection dir) {
                    Id = id;
                    DataDirection = dir;
                }
            }

            /// <summary>
            /// Base port stub whose connectors the test can add to after it is registered.
            /// </summary>
            private class BasePortStub : BasePortStubTemplate {
                public List<iBaseConnector> _Connectors = new List<iBaseConnector>();

                public override iBaseConnector[] Connectors {
                    get {
                        // Returns a new array on each call, so connectors added later appear on
                        // the next query.
                        return _Connectors.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// The verification database keeps no geometry.
        /// </summary>
        public iActiveConnector AtGridPoint(GridPoint point)
        {
            // Throws for every point without touching the database.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Looks up one connector by its index column through a parameter. Only the first row is
        /// read, and null comes back for an unknown index or a missing table.
        /// </summary>
        public iActiveConnector ByIndex(int index)
        {
            iActiveConnector item = null;
            if (_DBConnection.CheckTableExists(VerificationActiveConnector.Table_Name))
            {
                using (SQLiteCommand cmd = _DBConnection.CreateCommand())
                {
                    cmd.CommandText = "SELECT * FROM " + VerificationActiveConnector.Table_Name + " WHERE " + VerificationActiveConnector.Col_Name_Index + "=@index";
                    cmd.Parameters.Add(new SQLiteParameter("@index", index));
                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                    {
                        if (rdr.Read())
                        {
                            item = new VerificationActiveConnector(rdr, _GetCore);
                        }
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// The connectors with the same id on every active port of the same passive port, the given one included.
        /// </summary>
        public List<iActiveConnector> WithSamePassivePort(iActiveConnector activeConnector)
        {
            // Relies on the connector's BindIndex being a RowIndex in the active port table. The
            // subquery finds that port row as own, then every active port p sharing its
            // BIND_TABLE_NAME and BIND_INDEX. The outer query keeps connectors with the same ID
            // bound to the active port table at any of those row indexes. An unknown BindIndex
            // yields an empty list.
            List<iActiveConnector> items = new List<iActiveConnector>();
            if (_DBConnection.CheckTableExists(VerificationActiveConnector.Table_Name))
            {
                using (SQLiteCommand cmd = _DBConnection.CreateCommand())
                {
                    // Only the connector table's existence is checked beforehand. The active port
                    // table is read through the subquery, so it has to exist as well, or SQLite
                    // rejects the statement.
                    cmd.CommandText = "SELECT * FROM " + VerificationActiveConnector.Table_Name + " WHERE " + VerificationActiveConnector.Table_Name + ".ID=@id AND " + VerificationActiveConnector.Table_Name + "." + VerificationActiveConnector.Col_Name_BindTableName + "=@portTable AND " + VerificationActiveConnector.Table_Name + "." + VerificationActiveConnector.Col_Name_BindIndex + " IN (SELECT p.RowIndex FROM " + VerificationActivePort.Table_Name + " p, " + VerificationActivePort.Table_Name + " own WHERE own.RowIndex=@portIndex AND p.BIND_TABLE_NAME=own.BIND_TABLE_NAME AND p.BIND_INDEX=own.BIND_INDEX)";
                    cmd.Parameters.Add(new SQLiteParameter("@id", activeConnector.Id));
                    // Compares the bind table name against the active port table name, so
                    // connectors bound to other tables never match even if their index coincides.
                    cmd.Parameters.Add(new SQLiteParameter("@portTable", VerificationActivePort.Table_Name));
                    cmd.Parameters.Add(new SQLiteParameter("@portIndex", activeConnector.BindIndex));
                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            items.Add(new VerificationActiveConnector(rdr, _GetCore));
                        }
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// The verification database keeps no status of its items.
        /// </summary>
        public List<iActiveConnector> WithStatus(iStatus status)
        {
            // Throws for any status without querying.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Number of connectors on the net; 0 when the table is missing.
        /// </summary>
        public int CountWithNet(int net)
        {
            // Counts in SQL with COUNT(*) instead of reading rows, passing the net as a parameter.
            if (!_DBConnection.CheckTableExists(VerificationActiveConnector.Table_Name))
                return 0;
            using (SQLiteCommand cmd = _DBConnection.CreateCommand())
            {
                cmd.CommandText = "SELECT COUNT(*) FROM " + VerificationActiveConnector.Table_Name + " WHERE " + VerificationActiveConnector.Col_Name_Net + "=@net";
                cmd.Parameters.Add(new SQLiteParameter("@net", net));
                // ExecuteScalar returns the count as a boxed 64-bit integer, which Convert.ToInt32
                // narrows to int.
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// Sub nets of combinations are not kept in the verification database.
        /// </summary>
        public iActiveConnector SubNetSource(iActiveConnector actCon)
        {
            // Throws for any connector passed in, without querying.
            throw new NotSupportedException();
        }

        /// <summary>
        /// The connectors whose CONNECTED flag is not set.
        /// </summary>
        public List<iActiveConnector> AllNotConnected()
        {
            // Matches only a stored 0. A row whose connected value is NULL compares as unknown in
            // SQL and is not returned.
            List<iActiveConnector> items = new List<iActiveConnector>();
            if (_DBConnection.CheckTableExists(VerificationActiveConnector.Table_Name))
            {
                using (SQLiteCommand cmd = _DBConnection.CreateCommand())
                {
                    cmd.CommandText = "SELECT * FROM " + VerificationActiveConnector.Table_Name + " WHERE " + VerificationActiveConnector.Col_Name_Connected + "=0";
                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            items.Add(new VerificationActiveConnector(rdr, _GetCore));
                        }
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// The verification database keeps no routing.
        /// </summary>
        public List<iActiveConnector> AllNeedRouting()
        {
            // Throws on every call; there is no empty-list fallback.
            throw new NotSupportedException();
        }

        /// <summary>
        /// The connector with the highest row index; null when the table is empty or missing.
        /// </summary>
        public iActiveConnector LastInTable()
        {
            iActiveConnector item = null;
            if (_DBConnection.CheckTableExists(VerificationActiveConnector.Table_Name))
            {
                using (SQLiteCommand cmd = _DBConnection.CreateCommand())
                {
                    // Sorting the index column in descending order with LIMIT 1 gives the highest
                    // index. An empty table leaves rdr.Read() false and the result null.
                    cmd.CommandText = "SELECT * FROM " + VerificationActiveConnector.Table_Name + " ORDER BY " + VerificationActiveConnector.Col_Name_Index + " DESC LIMIT 1";
                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                    {
                        if (rdr.Read())
                        {
                            item = new VerificationActiveConnector(rdr, _GetCore);
                        }
                    }
                }
            }
            return item;
        }
    }
    
}
