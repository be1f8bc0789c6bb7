using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using System.Collections.Specialized;

using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Undo;

namespace Cyvofen.CyraBex.VerificationProject
{
   /// <summary>
   /// Erstellt eine undo für die Verification, verallgemeint die Methoden für erstellung einer Undo Liste.
   /// </summary>
   public partial class VerificationUndo : IUndo
   {
      /// <summary>
      /// Interne klasse zur einfachere Handhabung des Undo Meachnismuss. Enthält alle Changes die für Undo erstellt werden sollen
      /// </summary>
      private class UndoDataStorageVerification
      {
         /// <summary>
         /// Die Daten vor der Änderung
         /// </summary>
         public IUndoData BeforeUpdate { get; set; }
         /// <summary>
         /// Die Daten nach der Änderung bzw. der eingefügte oder gelöschte Datensatz
         /// </summary>
         public IUndoData AfterUpdate { get; set; }
         /// <summary>
         /// Der Status der ausgeführt werden kann. also Insert Update Delete
         /// </summary>
         public UndoRowStates RowState { get; set; }
         /// <summary>
         /// Der aktuelle index in dem eine Änderung gemacht wurde
         /// </summary>
         public int UndoIndex { get; set; }
      } // end class UndoDataStorageVerification

      /// <summary>
      /// Liste die alle Änderungen enthällt und zum Undo abgearbeitet wird
      /// </summary>
      List<UndoDataStorageVerification> UndoEntries = new List<UndoDataStorageVerification>();
      /// <summary>
      /// Die Datenbankverbindung, auf der die Undo Befehle ausgeführt werden
      /// </summary>
      private SQLiteConnection _DataSet;
      /// <summary>
      /// Der aktelle undo index (tiefe)
      /// </summary>
      private int _CurrenUndoIndex = 0;
      /// <summary>
      /// Der Maximale undo index (tiefe)
      /// </summary>
      private int _MaxUndoIndex = 0;
      /// <summary>
      /// Anzahl der Undo steps
      /// </summary>
      private int _UndoSteps;

      /// <summary>
      /// Der Konstruktor für die Verificationundoklasse
      /// </summary>
      /// <param name="undoSteps">Anzahl der möglichen undo steps</param>
      public VerificationUndo(int undoSteps)
      {
         _UndoSteps = undoSteps;
      }

      /// <summary>
      /// Einfügen eines neuen Datensatzes. Fügt diese in die undo Liste ein
      /// </summary>
      /// <param name="newData">Der eingefügte Datensatz</param>
      public void ElementAdded(IUndoData newData)
      {
         // Entries are tagged with the current index; MakeUndo reverts every entry carrying that
         // index together as one step.
         UndoEntries.Add(new UndoDataStorageVerification() { AfterUpdate = newData, RowState = UndoRowStates.Insert, UndoIndex = _CurrenUndoIndex });
      }

      /// <summary>
      /// Einfügen eines geänderten Datensatzes. Fügt diese in die undo Liste ein
      /// </summary>
      /// <param name="originalData">Der Datensatz vor der Änderung</param>
      /// <param name="changedData">Der Datensatz nach der Änderung</param>
      public void ElementChanged(IUndoData originalData, IUndoData changedData)
      {
         UndoEntries.Add(new UndoDataStorageVerification() { BeforeUpdate = originalData, AfterUpdate = changedData, RowState = UndoRowStates.Update, UndoIndex = _CurrenUndoIndex });
      } 

      /// <summary>
      /// Einfügen eines zu löschenden Datensatzes. fügt diesen in die undo Liste ein
      /// </summary>
      /// <param name="deletedData">Der gelöschte Datensatz</param>
      public void ElementDeleted(IUndoData deletedData)
      {
         // The deleted row is kept in AfterUpdate, and MakeUndo reinserts it from that field.
         UndoEntries.Add(new UndoDataStorageVerification() { AfterUpdate = deletedData, RowState = UndoRowStates.Delete, UndoIndex = _CurrenUndoIndex});
      }

      /// <summary>
      ///Machen ein Undo
      /// </summary>
      public void MakeUndo()
      {
         // Nothing before the first undo point is undone.
         if (_CurrenUndoIndex == 0)
         {
            return;
         }
         // Entries are walked newest first, so changes within one step are reverted in the reverse
         // of the order they were made. Undone entries stay in the list.
         for (int i = UndoEntries.Count - 1; i >= 0 ; i--)
         {
            if (UndoEntries[i].UndoIndex == _CurrenUndoIndex)//undo darf nur in den letzten Aktionen erfolgen
            {
               UndoDataStorageVerification tmpEntri = UndoEntries[i];
               List<object> values = new List<object>();

               switch (tmpEntri.RowState)
               {
                  case UndoRowStates.Insert: // eingefügten Datensatz wieder löschen
                     // Deletes by the first column only; element 0 is treated as the row key.
                     string deleteCommand = "DELETE FROM " + tmpEntri.AfterUpdate.TableName + "  WHERE " + tmpEntri.AfterUpdate.Elements[0].ColumnName + "=@p0";
                     values.Add(tmpEntri.AfterUpdate.Elements[0].ColumnData);
                     ExecuteUndoCommand(deleteCommand, values);
                     break;
                  case UndoRowStates.Delete: // gelöschten Datensatz wieder einfügen
                     string insertColumns = " (";
                     string insertValues = " VALUES( ";
                     for (int col = 0; col < tmpEntri.AfterUpdate.Elements.Length; col++)
                     {
                        if (col != 0)
                        {
                           insertColumns += " , ";
                           insertValues += " , ";
                        }
                        insertColumns += tmpEntri.AfterUpdate.Elements[col].ColumnName;
                        insertValues += "@p" + values.Count;
                        values.Add(tmpEntri.AfterUpdate.Elements[col].ColumnData);
                     }
                     // Example: columns A and B give "INSERT INTO T (A , B) VALUES( @p0 , @p1)".
                     ExecuteUndoCommand("INSERT INTO " + tmpEntri.AfterUpdate.TableName + insertColumns + ") " + insertValues + ")", values);
                     break;
                  case UndoRowStates.Update: // alte Werte wiederherstellen
                     string updateCommand = "UPDATE " + tmpEntri.BeforeUpdate.TableName + " SET ";
                     // Starts at column 1 because column 0 is the key. It is used only in the
                     // WHERE clause, which gets the last parameter number.
                     for (int col = 1; col < tmpEntri.BeforeUpdate.Elements.Length; col++)
                     {
                        if (col != 1)
                        {
                           updateCommand += " , ";
                        }
                        updateCommand += tmpEntri.BeforeUpdate.Elements[col].ColumnName + " = @p" + values.Count;
                        values.Add(tmpEntri.BeforeUpdate.Elements[col].ColumnData);
                     }
                     updateCommand += " WHERE " + tmpEntri.BeforeUpdate.Elements[0].ColumnName + "=@p" + values.Count;
                     values.Add(tmpEntri.BeforeUpdate.Elements[0].ColumnData);
                     ExecuteUndoCommand(updateCommand, values);
                     break;
               } // end switch
            }
         } // end for
         if (_CurrenUndoIndex > 0)
         {
            _CurrenUndoIndex--;
         }
      } // end method MakeUndo

      /// <summary>
      /// Macht das letzte Undo wieder rückgängig: der nächste Schritt wird in seiner
      /// ursprünglichen Reihenfolge erneut ausgeführt
      /// </summary>
      public void MakeRedo()
      {
         if (_CurrenUndoIndex >= _MaxUndoIndex)
         {
            return;
         }
         int redoIndex = _CurrenUndoIndex + 1;
         foreach (UndoDataStorageVerification tmpEntri in UndoEntries.Where(u => u.UndoIndex == redoIndex))
         {
            List<object> values = new List<object>();
            IUndoData data = tmpEntri.AfterUpdate;
            switch (tmpEntri.RowState)
            {
               case UndoRowStates.Insert: // Datensatz wieder einfügen
                  string insertColumns = " (";
                  string insertValues = " VALUES( ";
                  for (int col = 0; col < data.Elements.Length; col++)
                  {
                     if (col != 0)
                     {
                        insertColumns += " , ";
                        insertValues += " , ";
                     }
                     insertColumns += data.Elements[col].ColumnName;
                     insertValues += "@p" + values.Count;
                     values.Add(data.Elements[col].ColumnData);
                  }
                  ExecuteUndoCommand("INSERT INTO " + data.TableName + insertColumns + ") " + insertValues + ")", values);
                  break;
               case UndoRowStates.Delete: // Datensatz wieder löschen
                  values.Add(data.Elements[0].ColumnData);
                  ExecuteUndoCommand("DELETE FROM " + data.TableName + "  WHERE " + data.Elements[0].ColumnName + "=@p0", values);
                  break;
               case UndoRowStates.Update: // neue Werte wieder setzen
                  string updateCommand = "UPDATE " + data.TableName + " SET ";
                  for (int col = 1; col < data.Elements.Length; col++)
                  {
                     if (col != 1)
                     {
                        updateCommand += " , ";
                     }
                     updateCommand += data.Elements[col].ColumnName + " = @p" + values.Count;
                     values.Add(data.Elements[col].ColumnData);
                  }
                  updateCommand += " WHERE " + data.Elements[0].ColumnName + "=@p" + values.Count;
                  values.Add(data.Elements[0].ColumnData);
                  ExecuteUndoCommand(updateCommand, values);
                  break;
            } // end switch
         }
         _CurrenUndoIndex = redoIndex;
      } // end method MakeRedo

      /// <summary>
      /// Verwirft alle Undo Einträge
      /// </summary>
      public void ClearUndo()
      {
         UndoEntries.Clear();
         _CurrenUndoIndex = 0;
         _MaxUndoIndex = 0;
      }

      /// <summary>
      /// Führt einen Undo Befehl mit den übergebenen Werten als Parameter @p0, @p1, ... aus
      /// </summary>
      /// <param name="commandText">Der SQL Befehl</param>
      /// <param name="values">Die Werte der Parameter in ihrer Reihenfolge</param>
      private void ExecuteUndoCommand(string commandText, List<object> values)
      {
         using (SQLiteCommand command = new SQLiteCommand(commandText, _DataSet))
         {
            for (int i = 0; i < values.Count; i++)
            {
               // Every value except null is passed as a string, so SQLite applies column affinity. A null
               // value is passed as NULL.
               object value = values[i] == null ? (object)DBNull.Value : Convert.ToString(values[i]);
               command.Parameters.AddWithValue("@p" + i, value);
            }
            command.ExecuteNonQuery();
         }
      }

      /// <summary>
      ///Setzt das undo index um 1 hoch
      /// </summary>
      public void NextUndoIndex()
      {
         // After an undo, any newer steps that remain are discarded before a new step starts, so
         // redo is lost.
         if (_CurrenUndoIndex < _MaxUndoIndex) // rückwärts undo
         {
            int toDelete = _CurrenUndoIndex + 1;
            do
            {
               UndoEntries.RemoveAll(u => u.UndoIndex == toDelete);
               toDelete++;
            } while (toDelete <= _MaxUndoIndex);
         }
         _CurrenUndoIndex++;
         _MaxUndoIndex = _CurrenUndoIndex;
         // Keeps at most _UndoSteps steps. Example: with 5 steps, entering index 7 drops the
         // entries of index 2.
         if (UndoEntries.Exists(u => u.UndoIndex == _CurrenUndoIndex - _UndoSteps)) // löschen
         {
            UndoEntries.RemoveAll(u => u.UndoIndex == _CurrenUndoIndex - _UndoSteps);
         }
         
      }

      /// <summary>
      /// Setzt die Datenbankverbindung, auf der die Undo Befehle ausgeführt werden
      /// </summary>
      public void SetDataSetConnection(object dataSetConnection)
      {
         SQLiteConnection connection = dataSetConnection as SQLiteConnection;
         // Any argument that is not an SQLiteConnection is ignored and the earlier connection is
         // kept; before any connection is set, undo commands run with none.
         if (connection != null) // prüfen ob es eine Datenbankverbindung gibt
         {
            _DataSet = connection;
         }
      }
   } // end class Verificationsundo

   /// <summary>
   /// Einfache Implementation von <see cref="IUndoData"/>. 
   /// </summary>
   public class VerificationUndoData : IUndoData
   {
      #region private fields
      private int _Index;
      private string _TableName;
      private List<IUndoDataElement> _Elements = new List<IUndoDataElement>();
      #endregion

      /// <summary> Erstellt eine einfaches <see cref="IUndoData"/>. 
      /// Es wird nicht auf eventuellen Verletztung des Fremdschüsselintegrität geprüft. <para/>
      /// Die Methoden <see cref="IUndoData.Index"/>, <see cref="IUndoData.TableName"/>, <see cref="IUndoData.RowIndex"/>,
      /// <see cref="IUndoData.Elements"/> müssen geliefert werden. 
      /// </summary>
      public VerificationUndoData(int index, string tableName, SQLiteDataReader reader)
      {
         _Index = index;
         _TableName = tableName;

         // Each column becomes one element, in reader order. Undo relies on element 0 being the
         // key column. GetValues gives NULL as an empty string, so a NULL column is kept as null;
         // Read stays on the row the reader has already fetched.
         bool hasRow = reader.Read();
         NameValueCollection dataValues = reader.GetValues();
         for (int i = 0; i < dataValues.Count; i++)
         {
            VerificationUndoDataElement el = new VerificationUndoDataElement(dataValues.GetKey(i), hasRow && reader.IsDBNull(i) ? null : dataValues.Get(i));
            _Elements.Add(el);
         }
      } // end construktor UndoData

      /// <summary>
      /// It is an array of objects representing the columns of the row.
      /// </summary>
      public IUndoDataElement[] Elements
      {
         // Returns a new array on each call, so callers cannot change the stored list.
         get { return _Elements.ToArray() ; }
      }

      /// <summary>
      /// Der Undo Index
      /// </summary>
      public int Index
      {
         get { return _Index; }
      }

      /// <summary>
      /// Index is not used for this class
      /// </summary>
      public int? RowIndex
      {
         get { return null; }
      }

      /// <summary>
      /// Der Name der Tabelle
      /// </summary>
      public string TableName
      {
         get { return _TableName; }
      }
   } // end class UndoData

   /// <summary>
   /// Wird zum speichern von DataRows im Undo Mechanismus benötigt
   /// </summary>
   public class VerificationUndoDataElement : IUndoDataElement
   {
      private object _ColumnData;
      private string _ColumnName;

      /// <summary>
      /// Konstruktor
      /// </summary>
      public VerificationUndoDataElement(string columnName, object data)
      {
         _ColumnData = data;
         _ColumnName = columnName;
      }

      /// <summary>
      /// Der Wert der Spalte
      /// </summary>
      public object ColumnData
      {
         get { return _ColumnData; }
      }

      /// <summary>
      /// Der Name der Spalte
      /// </summary>
      public string ColumnName
      {
         get { return _ColumnName; }
      }
   }
}
