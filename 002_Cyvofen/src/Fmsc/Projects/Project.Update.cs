// The parts of the partial class Project that stood in none of its pieces although the others call
// them: the constructor, the update of the data set through iDataItems (Update, processItem,
// ProcessResult, the update batch), the binding lookups and Dispose.
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Projects.Data;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Get;

namespace Cyvofen.Fmsc.Projects
{
    public abstract partial class Project
    {
        #region Con/Destructor

        /// <summary>
        /// Creates an empty project: a new data set with its one Settings row, the getters over it,
        /// the resource manager, the page size of the configuration's current pair and the debug
        /// view, whose mode changes repaint the project.
        /// </summary>
        protected Project(iBaseObjectProvider baseObjectProvider, iBaseLayout layout, Size fieldSize, ILog log)
        {
            _BaseObjectProvider = baseObjectProvider;
            _Layout = layout;
            _FieldSize = fieldSize;
            _Log = log;
            _SynchronizationContext = SynchronizationContext.Current;

            _pProjectDataSet = new ProjectDataSet();
            _pProjectDataSet.Settings.AddSettingsRow("");

            _GetFunctions = new ProjectGet(_pProjectDataSet, this);
            _ProjectResources = new ProjectResources(this, 0, 0);
            _CallPosition = new CallPosition();
            CurrentPageWidthGrids = workspaceValue(kID.ApplicationConfigSettingsKeys.Workspace.PageWidthCurrent);
            CurrentPageHeightGrids = workspaceValue(kID.ApplicationConfigSettingsKeys.Workspace.PageHeightCurrent);

            _ProjectDebug = new ProjectDebug(this);
            _ProjectDebug.DebugModeChanged += handler_ProjectDebugModeChanged;
            _ProjectDebug.NewDebugData += handler_ProjectDebugNewDebugData;
        }

        /// <summary>
        /// Stops routing that is still queued; the data set stays readable.
        /// </summary>
        public virtual void Dispose()
        {
            if (_Router != null)
            {
                _Router.ClearRouterQueue();
            }
        }
        #endregion

        #region Member

        /// <summary>
        /// Context of the thread that created the project; UpdateAsync posts its update there.
        /// </summary>
        private SynchronizationContext _SynchronizationContext;

        /// <summary>
        /// Open UpdateBegin calls and the result gathered while they are open.
        /// </summary>
        private int _UpdateBatchDepth;
        private UpdateResult _UpdateBatchResult;

        /// <summary>
        /// Nets whose flags may have to take over or give up being the source; checked after the
        /// router has finished.
        /// </summary>
        private List<int> possibleSourceFlagChange = new List<int>();

        #endregion

        #region iUpdateData

        public virtual IUpdateResult Update(iDataItem itemToUpdate)
        {
            return Update(new iDataItem[] { itemToUpdate }, true);
        }

        public virtual IUpdateResult Update(iDataItem[] itemsToUpdate)
        {
            return Update(itemsToUpdate, true);
        }

        public virtual IUpdateResult Update(iDataItem itemToUpdate, bool processResult)
        {
            return Update(new iDataItem[] { itemToUpdate }, processResult);
        }

        /// <summary>
        /// Writes the items to the data set in the order of iDataItem: UpdateHelperPre_All of every
        /// item, then for each item UpdateHelperPre_This, the write (processItem) and
        /// UpdateHelperPost_This, last UpdateHelperPost_All of every item. With processResult the
        /// merged result is processed at once (or, inside UpdateBegin/UpdateEnd, at UpdateEnd).
        /// </summary>
        public virtual IUpdateResult Update(iDataItem[] itemsToUpdate, bool processResult)
        {
            UpdateResult merged = new UpdateResult();

            foreach (iDataItem item in itemsToUpdate)
            {
                if (item.Project == null)
                {
                    item.Project = this;
                }
                mergeResult(merged, item.UpdateHelperPre_All());
            }

            foreach (iDataItem item in itemsToUpdate)
            {
                mergeResult(merged, item.UpdateHelperPre_This());

                IUpdateResult myResult = processItem(item);
                IUpdateResult postResult = item.UpdateHelperPost_This(myResult, merged);

                mergeResult(merged, myResult);
                if (!object.ReferenceEquals(postResult, myResult))
                {
                    mergeResult(merged, postResult);
                }
            }

            foreach (iDataItem item in itemsToUpdate)
            {
                mergeResult(merged, item.UpdateHelperPost_All(merged));
            }

            if (!processResult)
            {
                return merged;
            }
            if (_UpdateBatchDepth > 0)
            {
                mergeResult(_UpdateBatchResult, merged);
                return merged;
            }
            return ProcessResult(merged);
        }

        /// <summary>
        /// Acts on a result: updates the items it asks for, raises the events of the project for
        /// new items, device numbers and combination changes, renders the texts, requests new
        /// routes and repaints.
        /// </summary>
        public virtual IUpdateResult ProcessResult(IUpdateResult result)
        {
            if (result == null)
            {
                return null;
            }

            if (result.ProjektDataItemsToUpdate != null && result.ProjektDataItemsToUpdate.Count > 0)
            {
                List<iDataItem> itemsToUpdate = new List<iDataItem>(result.ProjektDataItemsToUpdate);
                result.ProjektDataItemsToUpdate.Clear();
                result.Merge(Update(itemsToUpdate.ToArray(), false));
            }

            if (result.NewDataItems != null)
            {
                foreach (iDataItem newItem in result.NewDataItems)
                {
                    OnEventNewItemAdded(this, newItem);
                }
            }

            if (result.DeviceNumberChanged)
            {
                OnEventDeviceNumberChanged(this, result.OldDeviceNr, result.NewDeviceNr);
            }

            if (result.FireEvent_CombinationsChanged)
            {
                OnEventCombinationsChanged(this);
            }

            if (result.FireEvent_CombinationInputListChanged)
            {
                OnEventCombinationInputListChanged(this, result.AddedOrRemovedDeletedPassiveCombinationInputs == null ? new iPassiveBaseContent[0] : result.AddedOrRemovedDeletedPassiveCombinationInputs.ToArray());
            }

            if (result.FireEvent_CombinationOutputListChanged)
            {
                OnEventCombinationOutputListChanged(this, result.AddedOrRemovedPassiveCombinationOutputs == null ? new iPassiveBaseContent[0] : result.AddedOrRemovedPassiveCombinationOutputs.ToArray());
            }

            if (result.CallPositionChanged)
            {
                OnEventAppModuleListChanged(this);
            }

            if (result.TexRenderingRequired)
            {
                renderAllPassiveTexts();
                renderAllActiveTexts(true);
            }

            if (result.NewRouteRequests != null)
            {
                foreach (int net in result.NewRouteRequests)
                {
                    NewRoute(net);
                }
                StartRouter();
            }

            if (result.NewItemAdded || result.RowDeleted || result.StatusChanged || result.PositionChanged || result.SizeChanged
                || result.ConnectedChanged || result.InvertChanged || result.NameChanged || result.EnabledChanged
                || result.CallPositionChanged || result.DeviceNumberChanged || result.TexRenderingRequired)
            {
                IsChanged = true;
                result.RepaintNeeded = true;
            }

            if (result.RepaintNeeded)
            {
                OnEventProjectRepaint(this);
            }

            return result;
        }

        /// <summary>
        /// Posts the update to the thread that created the project and returns at once with an
        /// empty result; without such a thread the update runs here.
        /// </summary>
        public virtual IUpdateResult UpdateAsync(iDataItem itemToUpdate)
        {
            if (_SynchronizationContext != null && _SynchronizationContext != SynchronizationContext.Current)
            {
                _SynchronizationContext.Post(state => Update((iDataItem)state), itemToUpdate);
                return new UpdateResult();
            }
            return Update(itemToUpdate);
        }

        public virtual void UpdateBegin()
        {
            if (_UpdateBatchDepth == 0)
            {
                _UpdateBatchResult = new UpdateResult();
            }
            _UpdateBatchDepth++;
        }

        public virtual IUpdateResult UpdateEnd()
        {
            if (_UpdateBatchDepth == 0)
            {
                return null;
            }
            _UpdateBatchDepth--;
            if (_UpdateBatchDepth > 0)
            {
                return _UpdateBatchResult;
            }
            UpdateResult batchResult = _UpdateBatchResult;
            _UpdateBatchResult = null;
            return ProcessResult(batchResult);
        }

        private static void mergeResult(UpdateResult merged, IUpdateResult result)
        {
            if (result != null)
            {
                merged.Merge(result);
            }
        }

        /// <summary>
        /// Writes one item to its table: an item with index 0 becomes a new row and gets the row's
        /// index, an item to delete loses its row, any other item has its changed columns written.
        /// Every written column raises EventValueChanged; the result tells which kind of column
        /// changed.
        /// </summary>
        protected virtual IUpdateResult processItem(iDataItem itemToProcess)
        {
            UpdateResult result = new UpdateResult();
            DataTable table = _pProjectDataSet.Tables[itemToProcess.TableName];
            if (table == null)
            {
                throw new ArgumentException("Table " + itemToProcess.TableName + " is not part of the project.");
            }

            ProjectGet.GetLock(table);
            try
            {
                if (itemToProcess.Index == 0)
                {
                    if (!itemToProcess.ToDelete)
                    {
                        insertItem(table, itemToProcess, result);
                    }
                }
                else
                {
                    DataRow row = table.Rows.Find(itemToProcess.Index);
                    if (row != null)
                    {
                        if (itemToProcess.ToDelete)
                        {
                            deleteItem(table, row, itemToProcess, result);
                        }
                        else
                        {
                            changeItem(row, itemToProcess, result);
                        }
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(table);
            }

            return result;
        }

        private void insertItem(DataTable table, iDataItem item, UpdateResult result)
        {
            DataRow row = table.NewRow();
            // The highest index + 1, as the verification store numbers its rows, so both stores agree.
            row[iDataItem_statics.ColumnName_Index] = table.Rows.Count == 0 ? 1 : (int)table.Compute("MAX([" + iDataItem_statics.ColumnName_Index + "])", null) + 1;
            foreach (IDataItemElement element in item.Items)
            {
                if (element.Name != iDataItem_statics.ColumnName_Index && table.Columns.Contains(element.Name))
                {
                    row[element.Name] = element.Value ?? DBNull.Value;
                }
            }
            table.Rows.Add(row);
            item.Index = (int)row[iDataItem_statics.ColumnName_Index];
            foreach (IDataItemElement element in item.Items)
            {
                element.IsChanged = false;
            }

            result.NewItemAdded = true;
            result.NewDataItems = new List<iDataItem>() { item };
            // A new item is placed at its position, so its update takes the position steps a move takes.
            result.PositionChanged = table.Columns.Contains(PositionItem.ColumnName_X);
            if (isTextPlaceholderTriggerAdded(row, _TextRenderingSourceTriggers))
            {
                result.TexRenderingRequired = true;
            }

            if (_IsUndoEnable && _Undo != null)
            {
                _Undo.ElementAdded(new UndoData(item.Index, table.TableName, row));
            }
        }

        private void deleteItem(DataTable table, DataRow row, iDataItem item, UpdateResult result)
        {
            if (_IsUndoEnable && _Undo != null)
            {
                _Undo.ElementDeleted(new UndoData(item.Index, table.TableName, row));
            }
            isTextPlaceholderTriggerRemoved(row, _TextRenderingSourceTriggers);

            table.Rows.Remove(row);
            result.RowDeleted = true;
            OnEventItemDeleted(this, item);
        }

        private void changeItem(DataRow row, iDataItem item, UpdateResult result)
        {
            DataTable table = row.Table;
            UndoData before = (_IsUndoEnable && _Undo != null) ? new UndoData(item.Index, table.TableName, row) : null;
            List<string> changedColumns = new List<string>();

            foreach (IDataItemElement element in item.Items)
            {
                if (element.Name == iDataItem_statics.ColumnName_Index || !table.Columns.Contains(element.Name))
                {
                    continue;
                }
                object newValue = element.Value ?? DBNull.Value;
                Type columnType = table.Columns[element.Name].DataType;
                if (newValue != DBNull.Value && columnType != typeof(object) && newValue.GetType() != columnType)
                {
                    // Compared as the column stores it, e.g. an enum in a text column as its name.
                    newValue = Convert.ChangeType(newValue, columnType, System.Globalization.CultureInfo.InvariantCulture);
                }
                object oldValue = row[element.Name];
                if (object.Equals(oldValue, newValue))
                {
                    continue;
                }

                if (element.Name == StatusItem.ColumnName_Status)
                {
                    result.StatusChanged = true;
                    result.StatusBeforeUpdate = new Status(new DataItemElement(StatusItem.ColumnName_Status, oldValue as string ?? ""));
                }
                else if (element.Name == PositionItem.ColumnName_X || element.Name == PositionItem.ColumnName_Y)
                {
                    if (!result.PositionChanged && row[PositionItem.ColumnName_X] is int && row[PositionItem.ColumnName_Y] is int)
                    {
                        result.OldPosition = new GridPoint((int)row[PositionItem.ColumnName_X], (int)row[PositionItem.ColumnName_Y]);
                    }
                    result.PositionChanged = true;
                }
                else if (element.Name == SizeItem.ColumnName_Width || element.Name == SizeItem.ColumnName_Height)
                {
                    result.SizeChanged = true;
                }
                else if (element.Name == Data.Active.ActiveConnector.ColumnName_Connected)
                {
                    result.ConnectedChanged = true;
                }
                else if (element.Name == Data.Active.ActiveConnector.ColumnName_Invert)
                {
                    result.InvertChanged = true;
                }
                else if (element.Name == Data.Passive.PassivePort.ColumnName_Enable)
                {
                    result.EnabledChanged = true;
                }
                else if (element.Name == Data.Passive.PassivePort.ColumnName_Name || element.Name == Data.Passive.PassiveCombination.ColumnName_Name)
                {
                    result.NameChanged = true;
                }
                else if (element.Name == Data.Passive.PassiveAppModule.ColumnName_CallPosition)
                {
                    result.CallPositionChanged = true;
                }

                row[element.Name] = newValue;
                changedColumns.Add(element.Name);
                if (_TextRenderingSourceTriggers.Exists(target => target.TargetTable == table.TableName && target.TargetColumn == element.Name))
                {
                    result.TexRenderingRequired = true;
                }
            }

            foreach (IDataItemElement element in item.Items)
            {
                element.IsChanged = false;
            }

            if (changedColumns.Count > 0)
            {
                result.RepaintNeeded = true;
                if (before != null)
                {
                    _Undo.ElementChanged(before, new UndoData(item.Index, table.TableName, row));
                }
                foreach (string column in changedColumns)
                {
                    OnEventValueChanged(this, table.TableName, item.Index, column, row[column]);
                }
            }
        }
        #endregion

        #region Bindings

        /// <summary>
        /// Follows the bindings from the given row to the row of the item it belongs to, the first
        /// that is not bound further (for example a passive device, module, flag or combination),
        /// and returns that row's table; null when the bound row does not exist.
        /// </summary>
        public virtual string GetBindedBaseTableName(string bindTableName, int bindIndex)
        {
            if (bindTableName == null || !_pProjectDataSet.Tables.Contains(bindTableName))
            {
                return null;
            }
            DataRow row = _pProjectDataSet.Tables[bindTableName].Rows.Find(bindIndex);
            if (row == null)
            {
                return null;
            }
            DataRow bound;
            while ((bound = getBoundRow(row)) != null)
            {
                row = bound;
            }
            return row.Table.TableName;
        }

        /// <summary>
        /// The row of table tableName that datarow is (directly or over further bindings) bound
        /// to, or datarow itself when it is of that table; null when there is none.
        /// </summary>
        private DataRow findBindedIndex(string tableName, DataRow datarow)
        {
            DataRow row = datarow;
            while (row != null && row.Table.TableName != tableName)
            {
                row = getBoundRow(row);
            }
            return row;
        }

        /// <summary>
        /// The row that BIND_TABLE_NAME and BIND_INDEX of row point to; null when the row has no
        /// binding or the bound row does not exist.
        /// </summary>
        private DataRow getBoundRow(DataRow row)
        {
            if (!row.Table.Columns.Contains(ProjectGet.kColumnName_BindTableName) || !row.Table.Columns.Contains(ProjectGet.kColumnName_BindIndex))
            {
                return null;
            }
            string bindTableName = row[ProjectGet.kColumnName_BindTableName] as string;
            object bindIndex = row[ProjectGet.kColumnName_BindIndex];
            if (string.IsNullOrEmpty(bindTableName) || !(bindIndex is int) || !_pProjectDataSet.Tables.Contains(bindTableName))
            {
                return null;
            }
            DataRow bound = _pProjectDataSet.Tables[bindTableName].Rows.Find((int)bindIndex);
            return bound == row ? null : bound;
        }
        #endregion

        #region Router

        /// <summary>
        /// Called with each route the router has found; the concrete projects turn the route into
        /// net segments.
        /// </summary>
        protected virtual void handler_Router_Finished(object sender, string routeName, List<GridPoint> result, GridPoint startPoint, int startNet, GridPoint endPoint, int destinationNet)
        {
        }
        #endregion
    }
}
