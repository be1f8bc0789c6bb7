using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;

using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Undo;

namespace Cyvofen.Fmsc.Projects
{
    /// <summary>
    /// Verwaltet die Undo Datensätze
    /// </summary>
    public class Undo : IUndo, IUndoAddData
    {
        #region /// =============================== Member Variables ===============================
        /// <summary>
        /// Entries of all steps in recording order. Each entry carries the step index it was
        /// recorded under, and one step may hold several entries.
        /// </summary>
        private List<UndoDataStorage> UndoEntries = new List<UndoDataStorage>();
        private DataSet _DataSetToMonitor = null;
        /// <summary>
        /// The step that new entries are recorded under and that the next undo reverts. A value of
        /// 0 means nothing is left to undo.
        /// </summary>
        private int _CurrenUndoIndex = default(int);
        /// <summary>
        /// The highest step that still has redo data. It differs from the current index only after
        /// undos.
        /// </summary>
        private int _MaxUndoIndex = default(int);
        private int _UndoSteps = default(int);
        #endregion

        #region /// =============================== Constructor ===============================
        /// <summary>
        /// Initialisiert ein neues Undo System
        /// </summary>
        /// <param name="undoSteps">Anzahl der verfügbaren Undo Schritte</param>
        public Undo(int undoSteps)
        {
            // Number of steps kept. For example, with 3, advancing to step 5 discards the entries
            // of step 2.
            _UndoSteps = undoSteps;
        }
        #endregion

        /// <summary>
        /// Bei einfachen Datensätzen (wird so direkt aufgerufen!)
        /// Legt neue Undodaten an und fügt sie in die Liste ein.
        /// </summary>
        /// <param name="newData">Neu eingefügter Datensatz</param>
        public void ElementAdded(IUndoData newData)
        {
            // Entries are recorded under the current index, so NextUndoIndex must be called first.
            // Entries recorded while the index is 0 are never undone or redone.
            UndoEntries.Add(new UndoDataStorage() { AfterUpdate = newData, RowState = UndoRowStates.DataRowState_Added, UndoIndex = _CurrenUndoIndex });
        }

        /// <summary>
        /// Bei zweifachen Datensätzen! (wird so direkt aufgerufen)
        /// Undodaten für Update einer Zeile einfügen
        /// </summary>
        /// <param name="originalData">Undodaten aus DataRow</param>
        /// <param name="changedData">Geänderte Undodaten</param>
        public void ElementChanged(IUndoData originalData, IUndoData changedData)
        {
            // BeforeUpdate is written back on undo and AfterUpdate on redo.
            UndoEntries.Add(new UndoDataStorage() { BeforeUpdate = originalData, AfterUpdate = changedData, RowState = UndoRowStates.DataRowState_Modified, UndoIndex = _CurrenUndoIndex });
        }

        /// <summary>
        /// Sicherungsdaten über eine Löschung anlegen.
        /// Gelöschte Daten werden VOR dem Löschen in die Datenliste eingetragen.
        /// </summary>
        /// <param name="deletedData">Löschdaten</param>
        public void ElementDeleted(IUndoData deletedData)
        {
            // The deleted values go in AfterUpdate, because undo and redo read the table name,
            // RowIndex and Index only from there. RowIndex must be the row's position before
            // removal.
            UndoEntries.Add(new UndoDataStorage() { AfterUpdate = deletedData, RowState = UndoRowStates.DataRowState_Deleted, UndoIndex = _CurrenUndoIndex });
        }

        public void SetDataSetConnection(object dataSet)
        {
            // Any other argument is ignored and keeps the previous connection. Undo and redo need
            // a connected DataSet.
            if (dataSet is DataSet)
            {
                _DataSetToMonitor = (DataSet)dataSet;
            }
        }

        /// <summary>
        /// Führt einen Undo Schritt aus
        /// </summary>
        public void MakeUndo()
        {
            // Vor dem ersten Undo-Punkt gibt es nichts rückgängig zu machen
            if (_CurrenUndoIndex == 0)
            {
                return;
            }
            // ACHTUNG: Letzter Undo-Index muss jetzt berücksichtigt werden
            for (int i = UndoEntries.Count - 1; i >= 0 ; i--)
            {
                // Ausgangspunkt ist der zuletzt durchgeführte Undo Schritt
                // Da die Liste immer an höchster (letzer) Position ergänzt wird, muss auch die vollständige Liste durchgearbeitet werden.
                if (UndoEntries[i].UndoIndex == _CurrenUndoIndex)
                {
                    UndoDataStorage _data = UndoEntries[i];

                    // Undo Daten in die entsprechende Tabelle im Dataset schreiben
                    DataTable _dataTable = _DataSetToMonitor.Tables[_data.AfterUpdate.TableName];

                    // Zugriff auf aktuelle Daten sperren
                    System.Threading.Monitor.Enter(_dataTable);
                    // The table stays locked against other code that locks it until the finally
                    // block, even when a row operation throws.
                    try
                    {
                        DataRow _dataRow = null;
                        switch (_data.RowState)
                        {
                            case UndoRowStates.DataRowState_Added:
                                // RowIndex.Value throws when no RowIndex was recorded.
                                _dataTable.Rows.RemoveAt(_data.AfterUpdate.RowIndex.Value);
                                break;
                            case UndoRowStates.DataRowState_Deleted:
                                _dataRow = _dataTable.NewRow();
                                // The row is reinserted at its old position first. INDEX is set
                                // next, then the recorded columns.
                                _dataTable.Rows.InsertAt(_dataRow, _data.AfterUpdate.RowIndex.Value);
                                _dataRow["INDEX"] = _data.AfterUpdate.Index;
                                foreach (IUndoDataElement element in _data.AfterUpdate.Elements)
                                {
                                    _dataRow[element.ColumnName] = element.ColumnData;
                                }
                                break;
                            case UndoRowStates.DataRowState_Modified:
                                // ACHTUNG:
                                // Wegen ggf. Veränderung der Sortierung zwischen ursprünglicher Änderung und dem Undo besser direkt nach dem Index und nicht über RowIndex suchen.
                                _dataRow = _dataTable.Rows.Find(_data.AfterUpdate.Index);

                                // Find needs a primary key on the table and throws without one. It
                                // returns null when no row has this Index.
                                foreach (IUndoDataElement element in _data.BeforeUpdate.Elements)
                                {
                                    _dataRow[element.ColumnName] = element.ColumnData;
                                }
                                // After the restore, every column of type object is set to null
                                // unless it holds an enum value.
                                for (int k = 0; k < _dataTable.Columns.Count;k++ )
                                {
                                    if (_dataTable.Columns[k].DataType.Equals(typeof (object)) && !(_dataRow[k] is Enum))
                                    {
                                            _dataRow[k]= null;
                                        
                                    }
                                }

                                break;
                        }                                                
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(_dataTable);
                    }
                }
            }

            // Eine Stufe zurück (Solange der UndoIndex <> 0 ist)
            if (_CurrenUndoIndex > 0)
            {
                // Steps back even when no entry matched, so a step without entries still counts as
                // one undo.
                _CurrenUndoIndex--;
            }
        }

        /// <summary>
        /// Wiederholt den zuletzt rückgängig gemachten Undo Schritt (Gegenstück zu MakeUndo).
        /// </summary>
        public void MakeRedo()
        {
            // Nach MakeUndo zeigt der UndoIndex auf den vorherigen Schritt; wiederholt wird der folgende, solange es ihn gibt.
            if (_CurrenUndoIndex >= _MaxUndoIndex)
            {
                return;
            }
            // For example, after undoing step 3 the index is 2, so redo replays step 3 and sets
            // the index back to 3.
            int redoIndex = _CurrenUndoIndex + 1;

            // In der Reihenfolge der ursprünglichen Änderungen wiederholen.
            for (int i = 0; i < UndoEntries.Count; i++)
            {
                // Forward order replays the changes as they were first made, so inserts land at
                // their recorded positions.
                if (UndoEntries[i].UndoIndex == redoIndex)
                {
                    UndoDataStorage _data = UndoEntries[i];
                    DataTable _dataTable = _DataSetToMonitor.Tables[_data.AfterUpdate.TableName];

                    System.Threading.Monitor.Enter(_dataTable);
                    try
                    {
                        DataRow _dataRow = null;
                        switch (_data.RowState)
                        {
                            case UndoRowStates.DataRowState_Added:
                                _dataRow = _dataTable.NewRow();
                                _dataTable.Rows.InsertAt(_dataRow, _data.AfterUpdate.RowIndex.Value);
                                _dataRow["INDEX"] = _data.AfterUpdate.Index;
                                foreach (IUndoDataElement element in _data.AfterUpdate.Elements)
                                {
                                    _dataRow[element.ColumnName] = element.ColumnData;
                                }
                                break;
                            case UndoRowStates.DataRowState_Deleted:
                                _dataRow = _dataTable.Rows.Find(_data.AfterUpdate.Index);
                                // A row that is already gone is skipped.
                                if (_dataRow != null)
                                {
                                    _dataTable.Rows.Remove(_dataRow);
                                }
                                break;
                            case UndoRowStates.DataRowState_Modified:
                                _dataRow = _dataTable.Rows.Find(_data.AfterUpdate.Index);
                                foreach (IUndoDataElement element in _data.AfterUpdate.Elements)
                                {
                                    _dataRow[element.ColumnName] = element.ColumnData;
                                }
                                break;
                        }
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(_dataTable);
                    }
                }
            }

            // Set only after all entries are replayed, so an exception leaves the index unchanged.
            _CurrenUndoIndex = redoIndex;
        }

        /// <summary>
        /// Verwirft alle Undo Daten.
        /// </summary>
        public void ClearUndo()
        {
            // The number of kept steps is not reset. With both indices at 0, undo and redo do
            // nothing until NextUndoIndex.
            UndoEntries.Clear();
            _CurrenUndoIndex = default(int);
            _MaxUndoIndex = default(int);
        }

        /// <summary>
        /// Opens a new step. Call it before recording the entries of that step.
        /// </summary>
        public void NextUndoIndex()
        {
            // Alle Undo Schritte nach dem aktuellen UndoIndex löschen.
            if (_CurrenUndoIndex < _MaxUndoIndex)
            {
                // Must run before the increment, because the new step reuses index current + 1.
                // For example, at step 2 of max 4, steps 3 and 4 are dropped and the new step is
                // 3.
                for (int toDelete = _CurrenUndoIndex + 1; toDelete <= _MaxUndoIndex; toDelete++)
                {
                    UndoEntries.RemoveAll(u => u.UndoIndex == toDelete);
                }
            }

            _CurrenUndoIndex++;
            _MaxUndoIndex = _CurrenUndoIndex;

            // Undo Datensätze der Einträge die nicht mehr benötigt werden löschen
            if (UndoEntries.Exists(u => u.UndoIndex == _CurrenUndoIndex - _UndoSteps))
            {
                // Only one old step is dropped per call, which keeps the window at the configured
                // size while steps advance one at a time.
                UndoEntries.RemoveAll(u => u.UndoIndex == _CurrenUndoIndex - _UndoSteps);
            }
        }

        #region /// =============================== Private Undo Data Storage class ===============================
        /// <summary>
        /// TableName is read from AfterUpdate for every row state, so AfterUpdate must always be
        /// set.
        /// </summary>
        private class UndoDataStorage
        {
            public IUndoData BeforeUpdate { get; set; }       // Bei zweifachen Datensätzen. Der Datensatz des Datenzustand VOR der Änderung.
            public IUndoData AfterUpdate { get; set; }       // Datensatz nach Datenänderung bzw. bei einfachen Datensätzen.
            public UndoRowStates RowState { get; set; }
            public int UndoIndex { get; set; }
        }
        #endregion
    }
}
