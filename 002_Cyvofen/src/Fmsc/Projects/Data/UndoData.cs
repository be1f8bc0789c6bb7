using Cyvofen.Core.Interfaces.ProjectInterfaces.Undo;
using System.Collections.Generic;
using System.Data;

namespace Cyvofen.Fmsc.Projects.Data
{
   /// <summary>
   /// Holds a snapshot of one row's column values, plus the table name and record index, so the row
   /// can be restored by undo.
   /// </summary>
   public class UndoData : IUndoData
   {
      private List<IUndoDataElement> _Elements = new List<IUndoDataElement>();
      private int _Index;
      private int? _RowIndex;
      private string _TableName;

      public UndoData(int index, string tableName, DataRow dataRow)
      {
         this._Index = index;
         this._TableName = tableName;

         int countColumns = dataRow.Table.Columns.Count;

         for (int i = 0; i < countColumns; i++)
         {
            // Columns typed as object are skipped unless they hold an enum (as Modul_DataSet_Converter
            // stores enums, e.g. Resources.TYP); skipped ones are not part of the snapshot, undo does not restore them.
            if (dataRow.Table.Columns[i].DataType.Equals(typeof(object)) && !(dataRow[i] is System.Enum))
            {
               continue;
            }

            string columnName = dataRow.Table.Columns[i].ColumnName;
            // The value is read at construction time, so later edits to the row do not change the
            // snapshot.
            object dataItem = dataRow[i];

            UndoDataElement dataElement = new UndoDataElement(columnName, dataItem);

            this._Elements.Add(dataElement);
         }

         // This is the row's position at snapshot time; IndexOf gives -1 if the row is not in the
         // table's Rows collection, and the position goes stale once rows before it are removed.
         this._RowIndex = dataRow.Table.Rows.IndexOf(dataRow);
      }

      /// <summary>
      /// Gibt alle Elemente zurück
      /// </summary>
      public IUndoDataElement[] Elements
      {
         get { return this._Elements.ToArray(); }
      }

      /// <summary>
      /// Gibt den Index des Datensatzes in der Tabelle zurück
      /// </summary>
      public int Index
      {
         get { return this._Index; }
      }

      /// <summary>
      /// Gibt den Index der Zeile in der Table-Row Tabelle zurück
      /// </summary>
      public int? RowIndex
      {
         get { return this._RowIndex; }
      }

      /// <summary>
      /// Gibt den Name der default Datentabelle
      /// </summary>
      public string TableName
      {
         get { return this._TableName; }
      }
   }
}
