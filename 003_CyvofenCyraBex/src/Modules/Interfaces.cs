using System;
using Cyvofen.Core.Interfaces;
using System.Data.SQLite;
using System.IO;
using Cyvofen.Core.Interfaces.VerificationProjectInterfaces;

namespace Cyvofen.CyraBex.Modules
{
   /// <summary>
   /// Interface zum erstellen Erzeugen der Dataset/ Projectdaten
   /// </summary>
   public interface IModulDatasetConverter
   {
      /// <summary>
      /// Setzen die Verbindung der Datenbank
      /// </summary>
      /// <param name="projectDbConnection">Die Verbindung zur Datenbank</param>
      void ConfigureDataset(SQLiteConnection projectDbConnection);

      /// <summary>Läd Projekt Daten aus dem aktuelle Datenbankverbindung und gibt Projektdaten als MemoryStraem<para/></summary>
      /// <param name="withCRC">Der Wert ob die Prüfsumme mit inkludiert werden sollen</param>
      /// <returns>Byte array der Projekntdaten </returns>
      byte[] GetProjectData(bool withCRC);

      /// <summary>
      /// Erstellt aus den Übergebenen MemoryStream neue Datenbankeinträge in der im object verbundenen Datenbank. Projekte mit alter Version werden auf die NEUSTE Version gehoben.<para/>
      /// Wenn die Version des msDataSet kleiner ist als die mindestensversion die im Project ist wird die Methode nicht durchgeführt<para/>
      /// Nachdem der Inhalt gelesen wurde wird der MemoryStream auf seine Originalposition zurückgesetzt
      /// </summary>
      /// <param name="sender">Eine Instanz des Objectes die angerufen hat</param>
      /// <param name="msDataSet">Ein MemoryStream mit den gespeicherten Projektdaten</param>
      /// <returns>false wenn alles ok bzw. bei Fehler true</returns>
      bool SetProjectData(object sender, MemoryStream msDataSet);
   } // end interface IModulDataset_Converter
}
