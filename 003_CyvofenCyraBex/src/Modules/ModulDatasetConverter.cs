/*
 * Moves an SQLite project database between a live connection and a byte stream that begins with a
 * 4-byte size prefix written and read with BitConverter. SetProjectData reads the prefix and
 * copies that many bytes into a temporary file. It then backs that file up over the connection's
 * main database and runs schema upgrades chosen by the project version. GetProjectData goes the
 * other way: it backs the connection up into a temporary file, runs VACUUM on it, reads it into
 * memory, puts the size in front and can append a CRC. ConfigureDataset can swap the connection
 * between calls, and both directions do nothing while it is null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Cyvofen.Core.Errorhandling;
using System.Data.SQLite;
using Cyvofen.CyraBex.Data;
using Cyvofen.Core.Binary;

namespace Cyvofen.CyraBex.Modules
{
  /// <summary>
  /// Project Converter
  /// </summary>
  public class ModulDatasetConverter : IModulDatasetConverter
  {
    /// <summary>
    /// Target of SetProjectData and source of GetProjectData; while null, SetProjectData returns
    /// false and GetProjectData returns null.
    /// </summary>
    private SQLiteConnection _DbConnection;
    /// <summary>
    /// Version of the loaded project, compared against 4, 6 and 8 to pick which upgrades run after
    /// import.
    /// </summary>
    private int _ProjectVersion;
    private ErrorConfig _EC = new ErrorConfig(Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Oblatra.ErrTxt_CyraBex.xml"), "CyraBex", 210);

    public ModulDatasetConverter(SQLiteConnection projectDbConnection, int projectVersion)
    {
      _DbConnection = projectDbConnection;
      _ProjectVersion = projectVersion;
    }

    public void ConfigureDataset(SQLiteConnection projectDbConnection)
    {
      _DbConnection = projectDbConnection;
    }

    /// <summary>
    /// Expects the stream positioned at the 4-byte size prefix, and consumes the prefix plus
    /// exactly that many database bytes.
    /// </summary>
    public bool SetProjectData(object sender, MemoryStream msDataSet)
    {
      if (_DbConnection == null)
        return false;
      bool returnValue = false;

      /* MemoryStream in DataSet convertieren */
      byte[] dbSizeBits = new byte[4];
      msDataSet.Read(dbSizeBits, 0, 4);
      int dbsize = BitConverter.ToInt32(dbSizeBits, 0);
      // Rejects sizes that are negative or larger than what is left; e.g. Length 100 and Position
      // 4 leave 96 bytes, so a prefix of 97 returns false.
      if (dbsize < 0 || dbsize > msDataSet.Length - msDataSet.Position)
        return false;
      // Replaces the content of the connection's main database with the imported one.
      convertMemoryStreamToDb(msDataSet, dbsize, _DbConnection);

      // Verlagerung der Struktur-Konvertierungen vom Genie hierher

      if(_ProjectVersion < 4) // VMKG-47 !> 4
        convertSettingsTable();

      // The upgrades are independent and run in this order: version 3 runs all three, version 5
      // runs both table drops, and version 7 drops only the passive-port table.
      if(_ProjectVersion < 8)
        deleteVerificationPassivePortTable();

      if(_ProjectVersion < 6) // FIES-1248 !> 6
        deleteVerificationAppConfigItemTable();

      // Success means at most 4 bytes remain after the database; e.g. Length 1004 with a 996-byte
      // database leaves Position 1000, and 1000 + 4 >= 1004.
      if (msDataSet.Position + 4 >= msDataSet.Length)
        returnValue = true;

      return returnValue;
    }

    /// <summary>
    /// Rebuilds Settings with a RowIndex column, keeping only the Name of the first row read as row
    /// 1; it needs at least one row whose Name is text.
    /// </summary>
    private void convertSettingsTable()
    {
      string pkName = "";
      using (var reader = _DbConnection.ExecuteReader("select Name from Settings"))
      {
        reader.Read();
        // Read before the drop, because dropping the table discards the value.
        pkName = (string)reader["Name"];
      }

      _DbConnection.ExecuteNonQuery("drop table Settings");
      _DbConnection.ExecuteNonQuery("create table Settings (RowIndex INTEGER, Name TEXT)");
      using (var command = new SQLiteCommand("insert into Settings (RowIndex,Name) values(1,@name) ", _DbConnection))
      {
        command.Parameters.AddWithValue("@name", pkName);
        command.ExecuteNonQuery();
      }
    }

    // VMKG-47 optimierte Structur
    private void deleteVerificationPassivePortTable()
    {
      // IF EXISTS lets projects that never had this table pass without an error.
      _DbConnection.ExecuteNonQuery("DROP TABLE IF EXISTS " + VerificationPassivePort.Table_Name);
    }

    private void deleteVerificationAppConfigItemTable()
    {
      _DbConnection.ExecuteNonQuery("DROP TABLE IF EXISTS " + VerificationAppConfigItem.Table_Name);
    }

    /// <summary>
    /// Gets all Projectdata an combine it in one Byte Array
    /// </summary>
    /// <returns></returns>
    public byte[] GetProjectData(bool withCRC)
    {
      // Layout is the 4-byte size, then the database file; e.g. an 8192-byte file yields 8196
      // bytes, plus whatever AddCRC appends when withCRC is set.
      if (_DbConnection == null)
        return null;

      MemoryStream msDbFile = convertDbToMemoryStream(_DbConnection);
      // Convert.ToInt32 throws OverflowException if the file exceeds int.MaxValue bytes.
      int dbsize = Convert.ToInt32(msDbFile.Length);
      byte[] dbSizeBits = BitConverter.GetBytes(dbsize);

      if (withCRC)
      {
        BinaryData data = new BinaryData();
        data.Add(dbSizeBits);
        data.Add(msDbFile);
        data.AddCRC();
        return data.ToByteArray();
      }
      else
      {
        byte[] all = new byte[dbsize + 4];
        dbSizeBits.CopyTo(all, 0);
        byte[] dbFile = msDbFile.ToArray();
        dbFile.CopyTo(all, 4);
        return all;
      }
    }

    /// <summary>
    /// Kopiert den DB Connection in eine temporäre Datei und wandelt diese anschließend in eine byte Array um
    /// 
    /// </summary>
    /// <param name="dbConnection">DB to convert</param>
    /// <returns></returns>
    private MemoryStream convertDbToMemoryStream(SQLiteConnection dbConnection)
    {
      MemoryStream msReturn = new MemoryStream();
      Stopwatch sw = new Stopwatch();
      List<long> lr = new List<long>();
      sw.Start();
      string fileName = Path.GetTempFileName();
      lr.Add(sw.ElapsedMilliseconds);

      SQLiteConnection befullConnection;
      try
      {
        // Path.GetTempFileName has already created an empty file, and CreateFile turns it into an
        // empty SQLite database before the backup fills it.
        SQLiteConnection.CreateFile(fileName);
        befullConnection = new SQLiteConnection("Data Source=" + fileName);
        lr.Add(sw.ElapsedMilliseconds);
        befullConnection.Open();
        // A page count of -1 copies the whole source database in one step.
        dbConnection.BackupDatabase(befullConnection, "main", "main", -1, null, 0);
        lr.Add(sw.ElapsedMilliseconds);
        // VACUUM rebuilds the copy without free pages, so the exported bytes are compact.
        befullConnection.ExecuteNonQuery("VACUUM");
        lr.Add(sw.ElapsedMilliseconds);
        befullConnection.Close();
        lr.Add(sw.ElapsedMilliseconds);
      }
      catch (Exception ex)
      {
        throw new FE_ErrorException(new Error(_EC, 1, 1, ex.Message));
      }


      // Opened only after the connection is closed, so the file holds the finished database.
      FileStream filestream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
      lr.Add(sw.ElapsedMilliseconds);

      try
      {
        filestream.CopyTo(msReturn);
        lr.Add(sw.ElapsedMilliseconds);
      }
      finally
      {
        filestream.Close();
        lr.Add(sw.ElapsedMilliseconds);
      }

      if (File.Exists(fileName))
      {
        try
        {
          File.Delete(fileName);
          lr.Add(sw.ElapsedMilliseconds);
        }
        catch (Exception)
        {

          throw new FE_ErrorException(new Error(_EC, 2, 1));
        }
      }

      // Rewound so callers read the file from its first byte.
      msReturn.Position = 0;
      lr.Add(sw.ElapsedMilliseconds);

      return msReturn;
    }


    #region MemoryStream/DB Konvertierung
    /// <summary>
    /// Konvertiert ein MemoryStream 
    /// </summary>
    /// <param name="msDataSet">Binärdaten der Datenbank</param>
    /// <param name="dbConnection">DB zu der hingeschrieben werden soll</param>
    private void convertMemoryStreamToDb(MemoryStream msDataSet, int dbSize, SQLiteConnection dbConnection)
    {
      // Writes the next dbSize bytes of the stream to a temporary file, opens that file as a
      // database and backs it up into dbConnection.
      string fileName = Path.GetTempFileName();
      FileStream fileStreamDb = new FileStream(fileName, FileMode.Open, FileAccess.Write);
      byte[] dbFile;
      try
      {
        dbFile = new byte[dbSize];
        msDataSet.Read(dbFile, 0, dbSize);
        fileStreamDb.Write(dbFile, 0, dbFile.Length);
      }
      finally
      {
        fileStreamDb.Close();
      }

      SQLiteConnection befullConnection = new SQLiteConnection("Data Source=" + fileName);
      try
      {
        befullConnection.Open();
        // The direction is temp file to dbConnection, which overwrites the target's main database.
        befullConnection.BackupDatabase(dbConnection, "main", "main", -1, null, 0);
        befullConnection.Close();
      }
      catch (Exception ex)
      {

        throw new FE_ErrorException(new Error(_EC, 1, 2, ex.Message));
      }

      if (File.Exists(fileName))
      {
        try
        {
          File.Delete(fileName);
        }
        catch (Exception)
        {

          throw new FE_ErrorException(new Error(_EC, 2, 2));
        }
      }
    }
    #endregion
  }
}
