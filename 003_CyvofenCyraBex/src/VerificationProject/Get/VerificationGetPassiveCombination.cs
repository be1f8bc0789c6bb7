/*
 * Reads passive combinations from the verification project's SQLite tables and maps each matching
 * row to a VerificationPassiveCombination. Every query first checks that its table exists, so a
 * missing table gives null or an empty list instead of an SQL error. OfActivePort reads the bind
 * index of an active port that is bound to the combination table, then resolves it through
 * ByIndex. That lookup relies on the port's bind index equalling the combination's index column.
 * ById and WithStatus throw NotSupportedException.
 */
using System;
using System.Data.SQLite;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.CyraBex.Data;
using System.Collections.Generic;

namespace Cyvofen.CyraBex.VerificationProject.Get
{
    /// <summary>
    /// Contains all functions to get PassiveCombination from the sqlite database
    /// </summary>
    class VerificationGetPassiveCombination : iProjectGetPassiveCombinations
    {
        /// <summary>
        /// Used by every query, but this class never opens, closes or disposes it, so it must
        /// already be open before any method runs.
        /// </summary>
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
            // Stays null when the table is missing or no row matches the index.
            IPassiveCombination pc = null;
            if (SqliteExtensions.CheckTableExists(this._DBConnection, VerificationPassiveCombination.Table_Name))
            {
                string cmd = "SELECT * FROM " + VerificationPassiveCombination.Table_Name +
                    " WHERE " + VerificationPassiveCombination.Col_Name_Index + "='" + index + "'";
                using (SQLiteDataReader rd = SqliteExtensions.ExecuteReader(this._DBConnection, cmd))
                {
                    // The loop overwrites pc on each row, so if several rows share the index, the
                    // last one read is returned.
                    while (rd.Read())
                    {
                        pc = new VerificationPassiveCombination { Name = (string)rd[VerificationPassiveCombination.Col_Name_Name] };
                    }
                }
            }
            return pc;
        }


        #endregion


        /// <summary>
        /// Every combination of the table; empty when the table is missing.
        /// </summary>
        public List<IPassiveCombination> All()
        {
            List<IPassiveCombination> items = new List<IPassiveCombination>();
            if (_DBConnection.CheckTableExists(VerificationPassiveCombination.Table_Name))
            {
                using (SQLiteCommand cmd = _DBConnection.CreateCommand())
                {
                    cmd.CommandText = "SELECT * FROM " + VerificationPassiveCombination.Table_Name;
                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            // Convert.ToString turns a NULL name (DBNull) into an empty string
                            // instead of throwing.
                            items.Add(new VerificationPassiveCombination { Index = Convert.ToInt32(rdr[VerificationPassiveCombination.Col_Name_Index]), Name = Convert.ToString(rdr[VerificationPassiveCombination.Col_Name_Name]) });
                        }
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// The combinations with this name; empty when none matches.
        /// </summary>
        public List<IPassiveCombination> ByName(string name)
        {
            List<IPassiveCombination> items = new List<IPassiveCombination>();
            if (_DBConnection.CheckTableExists(VerificationPassiveCombination.Table_Name))
            {
                using (SQLiteCommand cmd = _DBConnection.CreateCommand())
                {
                    cmd.CommandText = "SELECT * FROM " + VerificationPassiveCombination.Table_Name + " WHERE " + VerificationPassiveCombination.Col_Name_Name + "=@name";
                    // A null name is bound as an empty string. Only rows whose name is exactly
                    // empty then match, since an SQL comparison with NULL is never true.
                    cmd.Parameters.Add(new SQLiteParameter("@name", name ?? string.Empty));
                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            items.Add(new VerificationPassiveCombination { Index = Convert.ToInt32(rdr[VerificationPassiveCombination.Col_Name_Index]), Name = Convert.ToString(rdr[VerificationPassiveCombination.Col_Name_Name]) });
                        }
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// The combination table holds no ID column.
        /// </summary>
        public List<IPassiveCombination> ById(string id)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The verification database keeps no status of its items.
        /// </summary>
        public List<IPassiveCombination> WithStatus(iStatus status)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The combination an active port is bound to; null when the port is not bound to a
        /// combination or the tables are missing.
        /// </summary>
        public IPassiveCombination OfActivePort(int index)
        {
            // Only the active port table is checked here; ByIndex checks the combination table
            // itself and returns null if it is missing.
            if (!SqliteExtensions.CheckTableExists(this._DBConnection, VerificationActivePort.Table_Name))
                return null;
            using (SQLiteCommand cmd = this._DBConnection.CreateCommand())
            {
                // Restricting the bind table name to the combination table means a port bound to
                // some other kind of row yields nothing. For example, port 7 whose bind table is
                // the combination table and whose bind index is 3 leads to ByIndex(3).
                cmd.CommandText = "SELECT " + VerificationActivePort.Col_Name_BindIndex + " FROM " + VerificationActivePort.Table_Name +
                    " WHERE " + VerificationActivePort.Col_Name_Index + "=@index AND " + VerificationActivePort.Col_Name_BindTableName + "=@bindTableName";
                cmd.Parameters.Add(new SQLiteParameter("@index", index));
                cmd.Parameters.Add(new SQLiteParameter("@bindTableName", VerificationPassiveCombination.Table_Name));
                // ExecuteScalar gives null when no row matches and DBNull when the bind index
                // column is NULL; both cases mean the port is unbound.
                object bindIndex = cmd.ExecuteScalar();
                if (bindIndex == null || bindIndex == DBNull.Value)
                    return null;
                return ByIndex(Convert.ToInt32(bindIndex));
            }
        }
    }
}
