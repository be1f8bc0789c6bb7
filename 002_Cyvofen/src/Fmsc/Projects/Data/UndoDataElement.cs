/*
 * Holds one column's name and value as a pair for an undo snapshot; both are set only in the
 * constructor and exposed through read-only getters.
 */
using Cyvofen.Core.Interfaces.ProjectInterfaces.Undo;

namespace Cyvofen.Fmsc.Projects.Data
{
   public class UndoDataElement : IUndoDataElement
   {
      private object _ColumnData;
      private string _ColumnName;

      public UndoDataElement (string columnName, object data)
      {
         this._ColumnData = data;
         this._ColumnName = columnName;
      }

      public object ColumnData
      {
         get { return this._ColumnData; }
      }

      public string ColumnName
      {
         get { return this._ColumnName; }
      }
   }
}
