#region Using Directives

using System;
using Cyvofen.Core.Interfaces;
using System.Data.SQLite;
using Cyvofen.CyraBex.Data;
using Cyvofen.CyraBex;

#endregion

namespace Cyvofen.CyraBex.VerificationProject.Get
{
	/// <summary>
	/// Reads the switch-off delay times of one element from the project database, keyed by binding
	/// table name and binding index.
	/// </summary>
	public class VerificationGetSafetyOutConfig : IProjectGetDeviceInitDataSafetyOutputDelay
	{
		/// <summary>
		/// Supplied by the caller and never opened, closed or disposed here, so it must already be
		/// open whenever ByBinding runs.
		/// </summary>
		private SQLiteConnection _DBConnection;

		/// <summary>
		/// Konstruktor der Klasse
		/// </summary>
		/// <param name="connection">Sqlite Datenbankverbindung</param>
		public VerificationGetSafetyOutConfig(SQLiteConnection connection)
		{
			_DBConnection = connection;
		}

		#region Implementierung von IProjectGetDeviceInitDataSafetyOutputDelay
                
		/// <summary>
		/// Holt die entsprechende Beruhigungszeit anhand von Binding Tabllen Name und Binding Index
		/// </summary>
		/// <param name="bindTableName">Table Name für Binding</param>
		/// <param name="bindIndex">Index des Bindings</param>
		/// <returns>Objekt mit allen Beruhigungszeiten</returns>
		public IOutputOffDelayInternalError ByBinding(string bindTableName, int bindIndex)
		{
			// Stays null when the table is missing or no row matches, so callers must treat null
			// as "no delay configured".
			IOutputOffDelayInternalError outputOffSetting = null;

			// A missing table counts as "no data" instead of an error, so a project database
			// without this table still yields null rather than failing in the query.
			if (SqliteExtensions.CheckTableExists(_DBConnection, VerificationSafetyOutputDelay.Table_Name))
			{
				// Abfrage erstellen
				string query =
					"SELECT * FROM " + VerificationSafetyOutputDelay.Table_Name +
					" WHERE " + VerificationSafetyOutputDelay.Col_Name_BindTableName + "=@bindTableName" +
					" AND " + VerificationSafetyOutputDelay.Col_Name_BindIndex + "=@bindIndex";

				// Abfrage durchführen
				using (SQLiteCommand command = new SQLiteCommand(query, _DBConnection))
				{
					// A null table name is sent as an empty string, so it matches only rows whose
					// binding table name is empty and never rows where that column is NULL.
					command.Parameters.Add(new SQLiteParameter("@bindTableName", bindTableName ?? string.Empty));
					command.Parameters.Add(new SQLiteParameter("@bindIndex", bindIndex));

					// The reader is disposed before the command, so the statement is finished
					// before the command is released.
					using (SQLiteDataReader dataReader = command.ExecuteReader())
					{
						while (dataReader.Read())
						{
							// The row is handed over while the reader is positioned on it; the
							// values have to be taken inside this loop, because the next Read
							// moves the cursor.
							IOutputOffDelayInternalError offConfigLine = new VerificationSafetyOutputDelay(dataReader);
							// Each matching row overwrites the previous one, so when several rows
							// share the same binding only the last one read is returned.
							outputOffSetting = offConfigLine;
						}
					}
				}
			}
			// Returns a single object or null and never a collection, unlike the coupling lookup,
			// which returns a list.
			return outputOffSetting;
		}

		#endregion

        #region Unit Tests
        /// <summary>
        /// Unit Test Klasse für VerificationGetSafetyOutConfig
        /// </summary>
        [NUnit.Framework.TestFixture]
        class TestVerificationGetSafetyOutConfig
        {
            /// <summary>
            /// Helperfunktion um die Tabelle zu erstellen
            /// </summary>
            /// <param name="conn">Datenbank in der die Tabelle erstellt werden soll</param>
            private void createTable(SQLiteConnection conn)
            {
                // ertelle neues DB Command
                SQLiteCommand cmd = conn.CreateCommand();

                // Querry für die erstellung der Tabelle
                cmd.CommandText = "CREATE TABLE IF NOT EXISTS " + VerificationSafetyOutputDelay.Table_Name + 
                     " (RowIndex INTEGER PRIMARY KEY, BIND_TABLE_NAME TEXT, BIND_INDEX INTEGER, SAFETY_OUTPUT1 INTEGER, SAFETY_OUTPUT2 INTEGER, SAFETY_OUTPUT3 INTEGER, SAFETY_OUTPUT4 INTEGER)";

                // Query ausführen
                cmd.ExecuteNonQuery();
            }

            /// <summary>
            /// Helperfunktion um datensatz in die Datenbank einzufügen
            /// </summary>
            /// <param name="con">Datenbank in der die DAten eingefügt werden sollen</param>
            /// <param name="rowIndex">RowIndex</param>
            /// <param name="bindTName">Tablename für binding</param>
            /// <param name="bindIndex">Binding index</param>
            /// <param name="sOut1">Beruhigungszeit für SafetyOutput 1</param>
            /// <param name="sOut2">Beruhigungszeit für SafetyOutput 2</param>
            /// <param name="sOut3">Beruhigungszeit für SafetyOutput 3</param>
            /// <param name="sOut4">Beruhigungszeit für SafetyOutput 4</param>
            private void insertDataRow(SQLiteConnection con, int rowIndex, String bindTName, int bindIndex, int sOut1, int sOut2, int sOut3, int sOut4)
            {
                // ertelle neues DB Command
                SQLiteCommand cmd = con.CreateCommand();

                // create the data query
                cmd.CommandText = "INSERT into " + VerificationSafetyOutputDelay.Table_Name + " (RowIndex, BIND_TABLE_NAME, BIND_INDEX, SAFETY_OUTPUT1," +
                    " SAFETY_OUTPUT2, SAFETY_OUTPUT3, SAFETY_OUTPUT4) VALUES(@RowIndex, @BIND_TABLE_NAME, @BIND_INDEX, @SAFETY_OUTPUT1, @SAFETY_OUTPUT2, @SAFETY_OUTPUT3, @SAFETY_OUTPUT4)";

                // add params
                cmd.Parameters.Add(new SQLiteParameter("@RowIndex", rowIndex));
                cmd.Parameters.Add(new SQLiteParameter("@BIND_TABLE_NAME", bindTName));
                cmd.Parameters.Add(new SQLiteParameter("@BIND_INDEX", bindIndex));
                cmd.Parameters.Add(new SQLiteParameter("@SAFETY_OUTPUT1", sOut1));
                cmd.Parameters.Add(new SQLiteParameter("@SAFETY_OUTPUT2", sOut2));
                cmd.Parameters.Add(new SQLiteParameter("@SAFETY_OUTPUT3", sOut3));
                cmd.Parameters.Add(new SQLiteParameter("@SAFETY_OUTPUT4", sOut4));

                // Query ausführen
                cmd.ExecuteNonQuery();
            }

            [NUnit.Framework.Test]
            public void ByBindingTest()
            {
                // create db
                SQLiteConnection db = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;");
                // An in-memory database lives only as long as this open connection, so the
                // connection must stay open for the whole test.
                db.Open();

                // Konstruktor aufrufen
                VerificationGetSafetyOutConfig getConfig = new VerificationGetSafetyOutConfig(db);

                // check geht noch nicht da keine Datenbank oder keine tabelle vorhanden ist
                NUnit.Framework.Assert.IsNull(getConfig.ByBinding("test", 1), "Ergebnis falsch");

                // create table
                createTable(db);

                // check geht noch nicht da keine daten vorhanden sind
                NUnit.Framework.Assert.IsNull(getConfig.ByBinding("test", 1), "Ergebnis falsch");

                // daten hinzufügen
                String bindTName = "bindTable";
                int bindIndex = 4;
                // Row 1 stores delays 1, 2, 3 and 4 for binding ("bindTable", 4); the asserts
                // below expect exactly these values back.
                insertDataRow(db, 1, bindTName, bindIndex, 1, 2, 3, 4);

                // auslesen der daten
                IOutputOffDelayInternalError result = getConfig.ByBinding(bindTName, bindIndex);

                // checken ob richtig
                NUnit.Framework.Assert.IsNotNull(result, "Ergebnis falsch");
                NUnit.Framework.Assert.AreEqual(1, result.SafetyOutput1.Value);
                NUnit.Framework.Assert.AreEqual(2, result.SafetyOutput2.Value);
                NUnit.Framework.Assert.AreEqual(3, result.SafetyOutput3.Value);
                NUnit.Framework.Assert.AreEqual(4, result.SafetyOutput4.Value);

                // versuche auszulesen mit falscher table oder index
                NUnit.Framework.Assert.IsNull(getConfig.ByBinding(bindTName+"falsch", bindIndex), "Ergebnis falsch");
                // Index 6 has no row, so a match must need both the table name and the index, not
                // either one alone.
                NUnit.Framework.Assert.IsNull(getConfig.ByBinding(bindTName, bindIndex+2), "Ergebnis falsch");

                bindTName = "bindTable";
                bindIndex = 5;
                // A second row with the same table name but index 5 must not affect the lookup for
                // index 4, and it returns its own values 11 to 44.
                insertDataRow(db, 2, bindTName, bindIndex, 11, 22, 33, 44);

                // auslesen der daten
                result = getConfig.ByBinding(bindTName, bindIndex);

                // checken ob richtig
                NUnit.Framework.Assert.IsNotNull(result, "Ergebnis falsch");
                NUnit.Framework.Assert.AreEqual(11, result.SafetyOutput1.Value);
                NUnit.Framework.Assert.AreEqual(22, result.SafetyOutput2.Value);
                NUnit.Framework.Assert.AreEqual(33, result.SafetyOutput3.Value);
                NUnit.Framework.Assert.AreEqual(44, result.SafetyOutput4.Value);


            }

        }
        #endregion
    }
}
