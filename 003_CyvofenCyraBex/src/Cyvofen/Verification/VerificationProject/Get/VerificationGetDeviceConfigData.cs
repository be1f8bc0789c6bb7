/*
 * Looks up device configuration rows in SQLite by their binding, a bind table name plus a bind
 * index. ByBinding wraps each matching row in a VerificationDeviceConfigData built straight from
 * the reader and returns them as an array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Interfaces;
using System.Data.SQLite;
using Cyvofen.Verification.Data;
using Cyvofen.CyraBex;

namespace Cyvofen.Verification.VerificationProject.Get
{
    public class VerificationGetDeviceConfigData : IProjectGetDeviceConfigData
    {
        SQLiteConnection _DBConnection;

        public VerificationGetDeviceConfigData(SQLiteConnection connection)
        {
            _DBConnection = connection;
        }
        public IDeviceConfigData[] ByBinding(string table, int index)
        {
            List<IDeviceConfigData> items = new List<IDeviceConfigData>();
            // A missing table skips the query and falls through to the empty list, so ByBinding
            // returns an array in every case and never null.
            if (SqliteExtensions.CheckTableExists(_DBConnection, VerificationDeviceConfigData.Table_Name) == true)
            {
                //nach Datensätzen mit den dazugehörigen BindDaten suchen
                string query = "SELECT * FROM " + VerificationDeviceConfigData.Table_Name + " WHERE " + VerificationDeviceConfigData.ColumnName_BindTableName + "=@BindTableName AND " + VerificationDeviceConfigData.ColumnName_BindIndex + "=@BindIndex";
                using (var cmd = _DBConnection.CreateCommand())
                {
                    cmd.CommandText = query;
                    // A null table name is bound as the empty string, so it matches only rows
                    // whose bind table name is empty; SQL equality never matches NULL columns.
                    cmd.Parameters.Add(new SQLiteParameter("@BindTableName", table ?? ""));
                    cmd.Parameters.Add(new SQLiteParameter("@BindIndex", index));
                    using (var dbReader = cmd.ExecuteReader())
                    {
                        while (dbReader.Read() == true)
                        {
                            // Each row becomes its own item, built while the reader is positioned
                            // on that row.
                            IDeviceConfigData item = new VerificationDeviceConfigData(dbReader);
                            items.Add(item);
                        }
                    }
                }
            }
            return items.ToArray();
        }

        public IDeviceConfigData ByBindingAndDataIndex(string bindTable, int bindIndex, uint dataIndex)
        {
            throw new NotImplementedException();
        }
    }
}
