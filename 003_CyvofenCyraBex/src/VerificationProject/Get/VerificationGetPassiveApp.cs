using System;
using System.Collections.Generic;
using System.Data.SQLite;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.CyraBex.Data;


namespace Cyvofen.CyraBex.VerificationProject.Get
{
    /// <summary>
    /// Contains all functions to get PassiveApp from the sqlite database
    /// </summary>
    public class VerificationGetPassiveApp : iProjectGetPassiveAppModule
    {
        private SQLiteConnection _DBConnection;

        public VerificationGetPassiveApp(SQLiteConnection dbConnection)
        {
            this._DBConnection = dbConnection;
        }

        #region iProjectGetApp Members

        /// <summary>
        /// Returns all apps for the Project
        /// </summary>
        /// <returns></returns>
        public List<IPassiveAppModule> All()
        {
            List<IPassiveAppModule> apps = new List<IPassiveAppModule>();

            if (!VerificationProjectGet.IsTablePresent(VerificationPassiveApp.Table_Name, this._DBConnection)) { return apps; }

            using (SQLiteCommand cmd = this._DBConnection.CreateCommand())
            {
                cmd.CommandText = "SELECT * FROM " + VerificationPassiveApp.Table_Name;
                SQLiteDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    VerificationPassiveApp app = new VerificationPassiveApp();
                    app.Index = Convert.ToInt32(dr["RowIndex"]);
                    app.Id = dr["ID"].ToString();
                    apps.Add(app);
                }
            }
            return apps;
        }


        #endregion

        #region unit-tests

        //-----------------------------------------------------------------------
        // unit-tests
#if DEBUG
        [NUnit.Framework.TestFixture]
        private class Test_VerificationGetPassiveApp
        {
            [NUnit.Framework.Test]
            public void All_Test()
            {
                string dataSource = "Data Source=:memory:;Version=3;New=True;";
                SQLiteConnection connection = new SQLiteConnection(dataSource);
                connection.Open();

                VerificationGetPassiveApp gtApp = new VerificationGetPassiveApp(connection);

                NUnit.Framework.Assert.AreEqual(0, gtApp.All().Count, "Keine Daten erwartet");

                SQLiteCommand cmdCre = new SQLiteCommand(
                    "create table " + VerificationPassiveApp.Table_Name + " (RowIndex INTEGER PRIMARY KEY, ID TEXT)", connection);
                cmdCre.ExecuteNonQuery();

                NUnit.Framework.Assert.AreEqual(0, gtApp.All().Count, "Keine Daten erwartet");

                SQLiteCommand cmd = connection.CreateCommand();
                cmd.CommandText = "INSERT into " + VerificationPassiveApp.Table_Name + " (RowIndex, ID) VALUES(1, 'TestID1')";
                cmd.ExecuteNonQuery();

                List<IPassiveAppModule> apps = gtApp.All();
                NUnit.Framework.Assert.IsNotNull(apps, "Rückgabe ist Null obwohl Daten vorhanden");
                NUnit.Framework.Assert.AreEqual(1, apps.Count, "Falsche Anzahl an Daten gefunden");
                NUnit.Framework.Assert.AreEqual(1, apps[0].Index, "Falscher Index");
                NUnit.Framework.Assert.AreEqual("TestID1", apps[0].Id, "Id ist falsch");

                cmd = connection.CreateCommand();
                cmd.CommandText = "INSERT into " + VerificationPassiveApp.Table_Name + " (RowIndex, ID) VALUES(3, 'TestID2')";
                cmd.ExecuteNonQuery();

                cmd = connection.CreateCommand();
                cmd.CommandText = "INSERT into " + VerificationPassiveApp.Table_Name + " (RowIndex, ID) VALUES(4, 'TestID3')";
                cmd.ExecuteNonQuery();

                apps = gtApp.All();
                NUnit.Framework.Assert.IsNotNull(apps, "Rückgabe ist Null obwohl Daten vorhanden");
                NUnit.Framework.Assert.AreEqual(3, apps.Count, "Falsche Anzahl an Daten gefunden");
                NUnit.Framework.Assert.AreEqual(1, apps[0].Index, "Falscher Index");
                NUnit.Framework.Assert.AreEqual("TestID1", apps[0].Id, "Id ist falsch");
                NUnit.Framework.Assert.AreEqual(3, apps[1].Index, "Falscher Index");
                NUnit.Framework.Assert.AreEqual("TestID2", apps[1].Id, "Id ist falsch");
                NUnit.Framework.Assert.AreEqual(4, apps[2].Index, "Falscher Index");
                NUnit.Framework.Assert.AreEqual("TestID3", apps[2].Id, "Id ist falsch");

                cmd = connection.CreateCommand();
                cmd.CommandText = "DELETE from " + VerificationPassiveApp.Table_Name + " WHERE RowIndex = 1";
                cmd.ExecuteNonQuery();

                apps = gtApp.All();
                NUnit.Framework.Assert.IsNotNull(apps, "Rückgabe ist Null obwohl Daten vorhanden");
                NUnit.Framework.Assert.AreEqual(2, apps.Count, "Falsche Anzahl an Daten gefunden");
                NUnit.Framework.Assert.AreEqual(3, apps[0].Index, "Falscher Index");
                NUnit.Framework.Assert.AreEqual("TestID2", apps[0].Id, "Id ist falsch");
                NUnit.Framework.Assert.AreEqual(4, apps[1].Index, "Falscher Index");
                NUnit.Framework.Assert.AreEqual("TestID3", apps[1].Id, "Id ist falsch");

                cmd = connection.CreateCommand();
                cmd.CommandText = "UPDATE " + VerificationPassiveApp.Table_Name + " SET ID = 'NeueId1' WHERE RowIndex = 3";
                cmd.ExecuteNonQuery();
                cmd = connection.CreateCommand();
                cmd.CommandText = "UPDATE " + VerificationPassiveApp.Table_Name + " SET ID = 'NeueId2' WHERE RowIndex = 4";
                cmd.ExecuteNonQuery();

                apps = gtApp.All();
                NUnit.Framework.Assert.IsNotNull(apps, "Rückgabe ist Null obwohl Daten vorhanden");
                NUnit.Framework.Assert.AreEqual(2, apps.Count, "Falsche Anzahl an Daten gefunden");
                NUnit.Framework.Assert.AreEqual(3, apps[0].Index, "Falscher Index");
                NUnit.Framework.Assert.AreEqual("NeueId1", apps[0].Id, "Id ist falsch");
                NUnit.Framework.Assert.AreEqual(4, apps[1].Index, "Falscher Index");
                NUnit.Framework.Assert.AreEqual("NeueId2", apps[1].Id, "Id ist falsch");

            }
        }
#endif

        #endregion


        /// <summary>
        /// Returns null when the table is missing or no row has this index.
        /// </summary>
        public IPassiveAppModule ByIndex(int index)
        {
            IPassiveAppModule item = null;
            if (_DBConnection.CheckTableExists(VerificationPassiveApp.Table_Name))
            {
                using (SQLiteCommand cmd = _DBConnection.CreateCommand())
                {
                    cmd.CommandText = "SELECT * FROM " + VerificationPassiveApp.Table_Name + " WHERE " + VerificationProject.ColumnIndex + "=@index";
                    cmd.Parameters.Add(new SQLiteParameter("@index", index));
                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                    {
                        if (rdr.Read())
                        {
                            item = new VerificationPassiveApp { Index = Convert.ToInt32(rdr["RowIndex"]), Id = rdr["ID"].ToString() };
                        }
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// The verification database keeps no status of its items.
        /// </summary>
        public List<IPassiveAppModule> WithStatus(iStatus status)
        {
            throw new NotSupportedException();
        }
    }
}
