/*
 * Reads output-coupling rows from a SQLite table through a connection supplied by the caller, and
 * turns each matching row into a VerificationSafetyOutputCoupling. ByBinding collects every row
 * whose binding table name and binding index both match, while ByIndex returns a single row found
 * by its index column. Both lookups check first that the table exists, so a missing table gives an
 * empty list or null instead of a query error. The caller owns the connection and has to open it
 * before calling; the class only stores it. A nested NUnit fixture fills an in-memory table and
 * checks how stored integers map to the returned flags and master output.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.CyraBex.Data;
using System.Data.SQLite;
using Cyvofen.CyraBex;

#endregion

namespace Cyvofen.CyraBex.VerificationProject.Get
{
	public class VerificationGetSafetyOutputCoupling : IProjectGetDeviceInitDataOutputCouplingElement
	{
		/// <summary>
		/// Shared by ByBinding and ByIndex for the whole lifetime of the object; nothing here
		/// opens, closes or disposes it.
		/// </summary>
		private SQLiteConnection _DBConnection;

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="connection">Sqlite Datenbankverbindung</param>
		public VerificationGetSafetyOutputCoupling(SQLiteConnection connection)
		{
			_DBConnection = connection;
		}


		#region Implementierung von IProjectGetDeviceInitDataOutputCouplingElement
		/// <summary>
		/// Holt eine Liste mit den entsprechenden OutputCouplingElementen
		/// </summary>
		/// <param name="bindTableName">Die Table die für das Binding verantwortlich ist </param>
		/// <param name="bindIndex">Der Index des Bindings</param>
		/// <returns>Liste mit den entsprechenden OutputCouplingElementen</returns>
        public List<IOutputCouplingElement> ByBinding(string bindTableName, int bindIndex)
        {

		    // Created before the table check so the result is never null: a missing table or no
		    // matching row both give an empty list, and the test checks exactly that with Count 0.
		    List<IOutputCouplingElement> outputCouplingElements = new List<IOutputCouplingElement>();

			// Without this check the SELECT would fail on a database where the table was never
			// created, which the test covers by calling ByBinding before createTable.
			if (SqliteExtensions.CheckTableExists(_DBConnection, VerificationSafetyOutputCoupling.Table_Name))
			{
				// Abfrage erstellen
				string query =
					"SELECT * FROM " + VerificationSafetyOutputCoupling.Table_Name +
					" WHERE " + VerificationSafetyOutputCoupling.Col_Name_BindTableName + "=@bindTableName" +
					" AND " + VerificationSafetyOutputCoupling.Col_Name_BindIndex + "=@bindIndex";

				// Abfrage durchführen
				using (SQLiteCommand command = new SQLiteCommand(query, _DBConnection))
				{
					// A null name is sent as an empty string, so it matches only rows whose
					// BIND_TABLE_NAME is an empty string; rows holding SQL NULL never satisfy "=".
					command.Parameters.Add(new SQLiteParameter("@bindTableName", bindTableName ?? string.Empty));
					command.Parameters.Add(new SQLiteParameter("@bindIndex", bindIndex));

					// The query has no ORDER BY, so elements come back in whatever order SQLite
					// yields them.
					using (SQLiteDataReader dataReader = command.ExecuteReader())
					{
						while (dataReader.Read())
						{
							// Each matching row becomes its own element; two rows with the same
							// binding give two list entries, as the last part of the test shows.
							IOutputCouplingElement coupConfigLine = new VerificationSafetyOutputCoupling(dataReader);
							outputCouplingElements.Add(coupConfigLine);
						}
					}
				}
			}
			// The list is new on every call, so callers may change it without touching later
			// results.
			return outputCouplingElements;
        }
				#endregion

        #region Unit Tests
        /// <summary>
        /// Unit Test Klasse für VerificationGetSafetyOutputCoupling
        /// </summary>
        [NUnit.Framework.TestFixture]
        class TestVerificationGetSafetyOutputCoupling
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
                cmd.CommandText = "CREATE TABLE IF NOT EXISTS " + VerificationSafetyOutputCoupling.Table_Name + 
                    " (RowIndex INTEGER PRIMARY KEY, BIND_TABLE_NAME TEXT, BIND_INDEX INTEGER, SAFETY_OUTPUT1 INTEGER," +
                    " SAFETY_OUTPUT2 INTEGER, SAFETY_OUTPUT3 INTEGER, SAFETY_OUTPUT4 INTEGER, MASTER_OUTPUT INTEGER)";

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
            /// <param name="sOut1">Safety Ouput 1 zustand</param>
            /// <param name="sOut2">Safety Ouput 2 zustand</param>
            /// <param name="sOut3">Safety Ouput 3 zustand</param>
            /// <param name="sOut4">Safety Ouput 4 zustand</param>
            /// <param name="masterOut">MasterOutput Zustand</param>
            private void insertDataRow(SQLiteConnection con, int rowIndex, String bindTName, int bindIndex, int sOut1, int sOut2, int sOut3, int sOut4, int masterOut)
            {
                // ertelle neues DB Command
                SQLiteCommand cmd = con.CreateCommand();

                // create the data query
                cmd.CommandText = "INSERT into " + VerificationSafetyOutputCoupling.Table_Name + " (RowIndex, BIND_TABLE_NAME, BIND_INDEX, SAFETY_OUTPUT1," +
                    " SAFETY_OUTPUT2, SAFETY_OUTPUT3, SAFETY_OUTPUT4, MASTER_OUTPUT) VALUES(@RowIndex, @BIND_TABLE_NAME, @BIND_INDEX, @SAFETY_OUTPUT1, @SAFETY_OUTPUT2, @SAFETY_OUTPUT3, @SAFETY_OUTPUT4, @MASTER_OUTPUT)";

                // add params
                cmd.Parameters.Add(new SQLiteParameter("@RowIndex", rowIndex));
                // The name is bound as given, so a null here stores SQL NULL, which ByBinding can
                // never match.
                cmd.Parameters.Add(new SQLiteParameter("@BIND_TABLE_NAME", bindTName));
                cmd.Parameters.Add(new SQLiteParameter("@BIND_INDEX", bindIndex));
                cmd.Parameters.Add(new SQLiteParameter("@SAFETY_OUTPUT1", sOut1));
                cmd.Parameters.Add(new SQLiteParameter("@SAFETY_OUTPUT2", sOut2));
                cmd.Parameters.Add(new SQLiteParameter("@SAFETY_OUTPUT3", sOut3));
                cmd.Parameters.Add(new SQLiteParameter("@SAFETY_OUTPUT4", sOut4));
                cmd.Parameters.Add(new SQLiteParameter("@MASTER_OUTPUT", masterOut));

                // Query ausführen
                cmd.ExecuteNonQuery();
            }

            /// <summary>
            /// Runs the lookup against a missing table, then an empty table, then one and two
            /// matching rows, and checks both the flags and the master output of each element.
            /// </summary>
            [NUnit.Framework.Test]
            public void ByBindingTest()
            {
                // create db
                SQLiteConnection db = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;");
                // An in-memory SQLite database exists only on this connection and only while it
                // stays open, so every test run starts empty.
                db.Open();

                // Konstruktor aufrufen
                VerificationGetSafetyOutputCoupling getConfig = new VerificationGetSafetyOutputCoupling(db);

                // check geht noch nicht da keine Datenbank oder keine tabelle vorhanden ist
                NUnit.Framework.Assert.AreEqual(0, getConfig.ByBinding("test", 1).Count, "Ergebnis falsch");

                // create table
                createTable(db);

                // check geht noch nicht da keine daten vorhanden sind
                NUnit.Framework.Assert.AreEqual(0, getConfig.ByBinding("test", 1).Count, "Ergebnis falsch");

                // daten hinzufügen
                String bindTName = "bindTable";
                int bindIndex = 4;
                // Worked example: the stored values 1, 0, 1, 0 are read back as true, false, true,
                // false, and the master value 2 is read back as Master_Safety_Output_3, according
                // to the asserts below.
                insertDataRow(db, 1, bindTName, bindIndex, 1, 0, 1, 0, 2);

                // auslesen der daten
                List<IOutputCouplingElement> result = getConfig.ByBinding(bindTName, bindIndex);

                // checken ob richtig
                NUnit.Framework.Assert.AreEqual(1, result.Count, "Ergebnis falsch");
                IOutputCouplingElement firstResult = result[0];
                NUnit.Framework.Assert.AreEqual(true, firstResult.SafetyOutput1.Value);
                NUnit.Framework.Assert.AreEqual(false, firstResult.SafetyOutput2.Value);
                NUnit.Framework.Assert.AreEqual(true, firstResult.SafetyOutput3.Value);
                NUnit.Framework.Assert.AreEqual(false, firstResult.SafetyOutput4.Value);
                NUnit.Framework.Assert.AreEqual(eOC_MasterOutputs.Master_Safety_Output_3, firstResult.MasterOutput.Value);

                // versuche auszulesen mit falscher table oder index
                NUnit.Framework.Assert.AreEqual(0,getConfig.ByBinding(bindTName+"falsch", bindIndex).Count, "Ergebnis falsch");
                // Index 4 + 2 = 6 has no row, and the name "bindTablefalsch" has none either, so
                // both lookups return empty lists rather than null.
                NUnit.Framework.Assert.AreEqual(0,getConfig.ByBinding(bindTName, bindIndex+2).Count, "Ergebnis falsch");

                bindTName = "bindTable";
                bindIndex = 5;
                // RowIndex is the primary key, so each inserted row needs a new value; reusing 1
                // would make the insert fail. Master value 3 is checked below as
                // Master_Safety_Output_4.
                insertDataRow(db, 2, bindTName, bindIndex, 0, 1, 0, 1, 3);

                // auslesen der daten
                result = getConfig.ByBinding(bindTName, bindIndex);

                // checken ob richtig
                NUnit.Framework.Assert.AreEqual(1, result.Count, "Ergebnis falsch");
                firstResult = result[0];
                NUnit.Framework.Assert.AreEqual(false, firstResult.SafetyOutput1.Value);
                NUnit.Framework.Assert.AreEqual(true, firstResult.SafetyOutput2.Value);
                NUnit.Framework.Assert.AreEqual(false, firstResult.SafetyOutput3.Value);
                NUnit.Framework.Assert.AreEqual(true, firstResult.SafetyOutput4.Value);
                NUnit.Framework.Assert.AreEqual(eOC_MasterOutputs.Master_Safety_Output_4, firstResult.MasterOutput.Value);

                // daten hinzufügen
                insertDataRow(db, 3, bindTName, bindIndex, 1, 1, 1, 1, 0);

                // auslesen der daten
                result = getConfig.ByBinding(bindTName, bindIndex);

                // checken ob richtig
                NUnit.Framework.Assert.AreEqual(2, result.Count, "Ergebnis falsch");
                // The two rows for binding index 5 are told apart by their master output, because
                // the result order is not fixed; the counter shows that both branches were
                // reached.
                int checkCount = 0;
                foreach (IOutputCouplingElement oce in result)
                {
                    if (oce.MasterOutput.Value == eOC_MasterOutputs.Master_Safety_Output_1)
                    {
                        NUnit.Framework.Assert.AreEqual(true, oce.SafetyOutput1.Value);
                        NUnit.Framework.Assert.AreEqual(true, oce.SafetyOutput2.Value);
                        NUnit.Framework.Assert.AreEqual(true, oce.SafetyOutput3.Value);
                        NUnit.Framework.Assert.AreEqual(true, oce.SafetyOutput4.Value);
                        checkCount++;
                    }
                    else if (oce.MasterOutput.Value == eOC_MasterOutputs.Master_Safety_Output_4)
                    {
                        NUnit.Framework.Assert.AreEqual(false, oce.SafetyOutput1.Value);
                        NUnit.Framework.Assert.AreEqual(true, oce.SafetyOutput2.Value);
                        NUnit.Framework.Assert.AreEqual(false, oce.SafetyOutput3.Value);
                        NUnit.Framework.Assert.AreEqual(true, oce.SafetyOutput4.Value);
                        checkCount++;
                    }
                }
                // If the master outputs of the two rows were not 0 and 3, neither branch would run
                // and only this count would fail.
                NUnit.Framework.Assert.AreEqual(2, checkCount, "Nicht alle daten korrekt verglichen");
            }
        }
        #endregion

        /// <summary>
        /// Looks a row up by Col_Name_Index rather than by binding. It returns null when the table
        /// is missing or no row matches, and only the first row read when several match.
        /// </summary>
        public IOutputCouplingElement ByIndex(int index)
        {
            IOutputCouplingElement item = null;
            // Same existence check as in ByBinding, called in extension-method form.
            if (_DBConnection.CheckTableExists(VerificationSafetyOutputCoupling.Table_Name))
            {
                using (SQLiteCommand cmd = _DBConnection.CreateCommand())
                {
                    cmd.CommandText = "SELECT * FROM " + VerificationSafetyOutputCoupling.Table_Name + " WHERE " + VerificationSafetyOutputCoupling.Col_Name_Index + "=@index";
                    cmd.Parameters.Add(new SQLiteParameter("@index", index));
                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                    {
                        // Only one Read, so any further matching rows are ignored.
                        if (rdr.Read())
                        {
                            item = new VerificationSafetyOutputCoupling(rdr);
                        }
                    }
                }
            }
            return item;
        }
    }
}
