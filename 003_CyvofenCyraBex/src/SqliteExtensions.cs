using System;
using System.Data.SQLite;

namespace Cyvofen.CyraBex
{
  public static class SqliteExtensions
  {
    /// <summary>
    /// Exceutes the NonQuery command 
    /// </summary>
    /// <param name="connection">SQLite connection to access the data</param>
    /// <param name="commandText">Command post to the server</param>
    /// <returns></returns>
    public static int ExecuteNonQuery(this SQLiteConnection connection, string commandText)
    {
      using (var command = connection.CreateCommand())
      {
        command.CommandText = commandText;
        return command.ExecuteNonQuery();
      }
    }
    /// <summary>
    /// Pruft ob eine übergebende UserTable in der Datenbank exits
    /// </summary>
    /// <param name="dbConnection">Datenbankverbindung</param>
    /// <param name="tableName">Tabellenname</param>
    /// <returns>True wenn Table existiert</returns>
    public static bool CheckTableExists(this SQLiteConnection dbConnection, string tableName)
    {
      // The name is a parameter, so a table name cannot change the query; null is searched as an
      // empty name.
      string sqlCommand = "SELECT COUNT(type) FROM sqlite_master WHERE type='table' AND name=@tableName;";
      SQLiteCommand command = new SQLiteCommand(sqlCommand, dbConnection);
      command.Parameters.AddWithValue("@tableName", tableName ?? "");
      SQLiteDataReader sqlReader = command.ExecuteReader();
      var result = false;  
      while (sqlReader.Read())
      {
        object val = sqlReader[0];
        result = (Convert.ToInt32(val) != 0) ? true : false;
      }
      return result;
    }

    /// <summary>
    /// Executes the command 
    /// </summary>
    /// <param name="connection">SQLite connection to access the data</param>
    /// <param name="commandText">Command post to the server</param>
    /// <returns></returns>
    public static SQLiteDataReader ExecuteReader(this SQLiteConnection connection, string commandText)
    {
      using (var command = connection.CreateCommand())
      {
        command.CommandText = commandText;
        return command.ExecuteReader();
      }
    }
  }
}
