using System;
using System.Data.SQLite;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.CyraBex.Data;

namespace Cyvofen.CyraBex.VerificationProject.Get
{
    /// <summary>
    /// Contains all functions to get PassiveCombination from the sqlite database
    /// </summary>
    class VerificationGetPassiveCombination : iProjectGetPassiveCombinations
    {
        private SQLiteConnection _DBConnection;

        public VerificationGetPassiveCombination(SQLiteConnection dbConnection)
        {
            this._DBConnection = dbConnection;
        }

        #region iProjectGetApp Members

        /// <summary>
        /// returns passive combination for the Index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public IPassiveCombination ByIndex(int index)
        {
            // Stays null when the table is missing or no row matches, so callers must handle a
            // null result.
            IPassiveCombination pc = null;
            if (SqliteExtensions.CheckTableExists(this._DBConnection, VerificationPassiveCombination.Table_Name))
            {
                // The index is written into the SQL as a quoted literal rather than passed as a
                // parameter.
                string cmd = "SELECT * FROM " + VerificationPassiveCombination.Table_Name +
                    " WHERE " + VerificationPassiveCombination.Col_Name_Index + "='" + index + "'";
                using (SQLiteDataReader rd = SqliteExtensions.ExecuteReader(this._DBConnection, cmd))
                {
                    while (rd.Read())
                    {
                        // When several rows share the index, each one overwrites pc, so the last
                        // row read wins. Only the Name column is copied into the result.
                        pc = new VerificationPassiveCombination { Name = (string)rd[VerificationPassiveCombination.Col_Name_Name] };
                    }
                }
            }
            return pc;
        }


        #endregion

    }
}
