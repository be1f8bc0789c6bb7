/*
 * Reads passive-device rows from the SQLite verification table through a connection the caller
 * supplies; the class itself never opens or closes that connection. All and ByIndex turn rows into
 * VerificationPassiveDevice objects, and each one receives the stored project. UsedDeviceNr reads
 * only the DEVICE_NR column, and Count asks the database for the row total. Every query first
 * checks that the table exists, so a database without it gives an empty list, null or 0 rather
 * than an SQL error. WithStatus always throws. A nested NUnit fixture builds in-memory databases
 * to cover the missing-table, empty and unsorted cases.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Data.SQLite;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

using Cyvofen.CyraBex.Data;

namespace Cyvofen.CyraBex.VerificationProject.Get
{
    public partial class VerificationGetPassiveDevice : iProjectGetPassiveDevice
    {
        /// <summary>
        /// Handed unchanged to every VerificationPassiveDevice built from a row. The tests pass
        /// null here.
        /// </summary>
        private IProjectCore _Project;
        /// <summary>
        /// Used by every query and must already be open. The tests open it before they construct
        /// the getter.
        /// </summary>
        private SQLiteConnection _DBConnection;
        public VerificationGetPassiveDevice (SQLiteConnection dbConnection, IProjectCore prj)
        {
            _DBConnection=dbConnection;
            _Project=prj;
        }

        #region ConstructTestPart
        [NUnit.Framework.TestFixture]
        private class Test_VerificationGetPassiveDevice
        {
            [NUnit.Framework.Test()]
            public void UsedDeviceNr_Test()
            {
                // übergabe leere db
                // übergabe tabelle existiert nicht
                // übergabe keine daten
                // übergabe daten wo DEVICE_NR nicht mit 0 anfängt
                // übergabe daten wo DEVICE_NR nicht fortlaufend
                // übergabe daten wo DEVICE_NR nicht sortiert eintreffen
                SQLiteConnection Conn = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;");
                Conn.Open();
                // A null project is enough for UsedDeviceNr, because that property reads only the
                // number column and never touches _Project.
                VerificationGetPassiveDevice getDev = new VerificationGetPassiveDevice(Conn, null);
                // Before the table exists the property returns null, not an empty array.
                NUnit.Framework.Assert.IsNull(getDev.UsedDeviceNr, "Keine Daten, Null erwartet");
                (new SQLiteCommand("create table " + VerificationPassiveDevice.Table_Name + " (RowIndex INTEGER PRIMARY KEY, " +
                                                                                               "DEVICE_NR INT)",Conn)).ExecuteNonQuery();
                // An existing but empty table also gives null, because the collected list stays at
                // zero entries.
                NUnit.Framework.Assert.IsNull(getDev.UsedDeviceNr, "Keine Daten, Null erwartet");
                SQLiteCommand cmd = Conn.CreateCommand();
                cmd.CommandText = "INSERT into " + VerificationPassiveDevice.Table_Name +
                                  " (RowIndex, DEVICE_NR) VALUES(1, 0)";
                cmd.ExecuteNonQuery();
                // One row with DEVICE_NR 0 gives the one-element array {0}, so a device number of
                // zero is kept and not treated as missing.
                int[] returned = getDev.UsedDeviceNr;
                NUnit.Framework.Assert.NotNull(returned, "Rückgabe darf nicht null sein");
                NUnit.Framework.Assert.AreEqual(1, returned.Length, "Falsche anzahl an devices gefunden");
                NUnit.Framework.Assert.AreEqual(0, returned[0], "Device Nr ist falsch");
                cmd = Conn.CreateCommand();
                cmd.CommandText = "INSERT into " + VerificationPassiveDevice.Table_Name +
                                  " (RowIndex, DEVICE_NR) VALUES(5, 1)";
                cmd.ExecuteNonQuery();

                //nicht chrolologische einträge in db
                cmd = Conn.CreateCommand();
                cmd.CommandText = "INSERT into " + VerificationPassiveDevice.Table_Name +
                                  " (RowIndex, DEVICE_NR) VALUES(15, 15)";
                cmd.ExecuteNonQuery();
                cmd = Conn.CreateCommand();
                cmd.CommandText = "INSERT into " + VerificationPassiveDevice.Table_Name +
                                  " (RowIndex, DEVICE_NR) VALUES(25, 1000)";
                cmd.ExecuteNonQuery();

                returned = getDev.UsedDeviceNr; ;
                NUnit.Framework.Assert.NotNull(returned, "Rückgabe darf nicht null sein");
                // Rows went in with RowIndex 1, 5, 15 and 25. The expected 0, 1, 15, 1000 is that
                // row order, since the query in UsedDeviceNr has no ORDER BY and the numbers are
                // never sorted afterwards.
                NUnit.Framework.Assert.AreEqual(4, returned.Length, "Falsche anzahl an devices gefunden");
                NUnit.Framework.Assert.AreEqual(0, returned[0], "Device Nr ist falsch");
                NUnit.Framework.Assert.AreEqual(1, returned[1], "Device Nr ist falsch");
                NUnit.Framework.Assert.AreEqual(15, returned[2], "Device Nr ist falsch");
                NUnit.Framework.Assert.AreEqual(1000, returned[3], "Device Nr ist falsch");

                // löschen einer row um zu zeigen das auf row.Index zu achten ist
                cmd = Conn.CreateCommand();
                cmd.CommandText = "DELETE from " + VerificationPassiveDevice.Table_Name + " WHERE RowIndex = 5";
                cmd.ExecuteNonQuery();

                // Deleting RowIndex 5 removes device number 1, leaving 0, 15 and 1000, so the
                // array shrinks to length 3. Entries come from the stored rows, not from a 0..n-1
                // sequence.
                returned = getDev.UsedDeviceNr; ;
                NUnit.Framework.Assert.NotNull(returned, "Rückgabe darf nicht null sein");
                NUnit.Framework.Assert.AreEqual(3, returned.Length, "Falsche anzahl an devices gefunden");
                NUnit.Framework.Assert.AreEqual(0, returned[0], "Device Nr ist falsch");
                NUnit.Framework.Assert.AreEqual(15, returned[1], "Device Nr ist falsch");
                NUnit.Framework.Assert.AreEqual(1000, returned[2], "Device Nr ist falsch");
            }

            [NUnit.Framework.Test()]
            public void AllTest()
            {
                // übergabe leere db
                // übergabe tabelle existiert nicht
                // übergabe keine daten
                // übergabe daten wo DEVICE_NR nicht mit 0 anfängt
                // übergabe daten wo DEVICE_NR nicht fortlaufend
                // übergabe daten wo DEVICE_NR nicht sortiert eintreffen
                SQLiteConnection Conn = new SQLiteConnection("Data Source=:memory:;Version=3;New=True;");
                Conn.Open();
                VerificationGetPassiveDevice getDev = new VerificationGetPassiveDevice(Conn, null);

                // Unlike UsedDeviceNr, All reports a missing table as an empty list, never as
                // null.
                NUnit.Framework.Assert.AreEqual(0, getDev.All().Count, "Keine Daten, 0 erwartet");
                (new SQLiteCommand("create table " + VerificationPassiveDevice.Table_Name + " (RowIndex INTEGER PRIMARY KEY, DEVICE_NR INT, ID TEXT)", Conn)).ExecuteNonQuery();
                NUnit.Framework.Assert.AreEqual(0, getDev.All().Count, "Keine Daten, 0 erwartet");

                SQLiteCommand cmd = Conn.CreateCommand();
                cmd.CommandText = "INSERT into " + VerificationPassiveDevice.Table_Name +  " (RowIndex, DEVICE_NR, ID) VALUES(1, 0, 'Hallo')";
                cmd.ExecuteNonQuery();
                NUnit.Framework.Assert.AreEqual(1, getDev.All().Count, "Ein PassiveDevice erwartet");
                cmd = Conn.CreateCommand();
                cmd.CommandText = "INSERT into " + VerificationPassiveDevice.Table_Name + " (RowIndex, DEVICE_NR, ID) VALUES(2, 4, 'Hallo1')";
                cmd.ExecuteNonQuery();
                NUnit.Framework.Assert.AreEqual(2, getDev.All().Count, "Ein PassiveDevice erwartet");

                // The devices are looked up by Id rather than by list position, so these checks do
                // not depend on the order in which rows are read.
                List<iPassiveDevice> dev = getDev.All();
                iPassiveDevice tmp = dev.FirstOrDefault(pd => pd.Id == "Hallo");
                NUnit.Framework.Assert.AreEqual(0, tmp.DeviceNr, "Nicht gefunden oder Nummer falsch");
                tmp = dev.FirstOrDefault(pd => pd.Id == "Hallo1");
                NUnit.Framework.Assert.AreEqual(4, tmp.DeviceNr, "Nicht gefunden oder Nummer falsch");
            }
        }
        #endregion
        #region ConformToInterface

        public List<iPassiveDevice> All()
        {
            List<iPassiveDevice> returnList = new List<iPassiveDevice>();
            // With the table missing, the empty list is returned, so callers can iterate without a
            // null check.
            if (!VerificationProjectGet.IsTablePresent(VerificationPassiveDevice.Table_Name, _DBConnection))
                return returnList;
            using (SQLiteCommand cmd = _DBConnection.CreateCommand())
            {
                cmd.CommandText = "SELECT * FROM " + VerificationPassiveDevice.Table_Name;
                // Each Read moves to the next row. The device is then built from the reader while
                // it sits on that row.
                SQLiteDataReader rdr = cmd.ExecuteReader();
                while (rdr.Read())
                    returnList.Add(new VerificationPassiveDevice(rdr, _Project));
            }
            return returnList;
        }

        public int[] UsedDeviceNr
        {
            get
            {
                // Unlike All, a missing table yields null here.
                if (!VerificationProjectGet.IsTablePresent(VerificationPassiveDevice.Table_Name, _DBConnection))
                    return null;
                List<int> returnList = new List<int>();
                using (SQLiteCommand cmd = _DBConnection.CreateCommand())
                {
                    cmd.CommandText = "SELECT * FROM " + VerificationPassiveDevice.Table_Name;
                    SQLiteDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                        returnList.Add(Convert.ToInt32(rdr["DEVICE_NR"]));
                }
                // An empty table is reported the same way as a missing one, as null. A caller
                // therefore cannot tell the two apart from the result.
                if (returnList.Count == 0)
                    return null;
                else
                {
                    return returnList.ToArray();
                }
            }
        }
        #endregion

        public iPassiveDevice ByIndex(int index)
        {
            iPassiveDevice item = null;
            // A missing table leaves item null. Null can therefore mean either that there is no
            // table or that there is no row with that index.
            if (_DBConnection.CheckTableExists(VerificationPassiveDevice.Table_Name))
            {
                using (SQLiteCommand cmd = _DBConnection.CreateCommand())
                {
                    // The index is bound as a parameter and compared with the column named by
                    // VerificationProject.ColumnIndex. Only the first matching row is read.
                    cmd.CommandText = "SELECT * FROM " + VerificationPassiveDevice.Table_Name + " WHERE " + VerificationProject.ColumnIndex + "=@index";
                    cmd.Parameters.Add(new SQLiteParameter("@index", index));
                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                    {
                        if (rdr.Read())
                        {
                            item = new VerificationPassiveDevice(rdr, _Project);
                        }
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// The verification database keeps no status of its items.
        /// </summary>
        public List<iPassiveDevice> WithStatus(iStatus status)
        {
            // The method throws for every argument, including null, so no caller can use it as a
            // filter.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Number of rows in the device table; 0 when the table is missing.
        /// </summary>
        public int Count
        {
            get
            {
                if (!VerificationProjectGet.IsTablePresent(VerificationPassiveDevice.Table_Name, _DBConnection))
                    return 0;
                using (SQLiteCommand cmd = _DBConnection.CreateCommand())
                {
                    cmd.CommandText = "SELECT COUNT(*) FROM " + VerificationPassiveDevice.Table_Name;
                    // COUNT(*) comes back as a 64-bit integer. Convert.ToInt32 would throw an
                    // OverflowException above int.MaxValue rows.
                    return Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
        }
    }
}
