/*
 * Copies one data row from an owning ProjectDataSet into another dataset, together with the rows
 * it is linked to through pairs of bind-table-name and bind-index columns, and returns the copied
 * row's new INDEX. CopyTo first collects those links recursively as TableBinding records and
 * checks that the destination has every table involved. It then moves bindings whose child table
 * binds nothing further to the front. copyToDestination walks that list, copying child rows and
 * rewriting each copied parent's bind index to the child's new INDEX. An IndexUpdates log, local
 * to one copy call, maps old to new INDEX values per table and keeps a row from being copied
 * twice.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using System.IO;
using System.Reflection;
using Cyvofen.Fmsc.Projects.Data;
using Cyvofen.Fmsc.Projects.Data.Items;

namespace Cyvofen.Fmsc.Projects
{
    /// <summary>
    /// Holds the source dataset. Copies read from it, and rows are written or changed only in the
    /// dataset passed to CopyTo.
    /// </summary>
    public class ProjectCopyContend
    {
        // owner of data
        private ProjectDataSet _OwnDataSet = null;

        #region error handling
        /// <summary>
        /// Static, so the error-text resource stream is opened once for the type and shared by
        /// every instance's ErrorConfig.
        /// </summary>
        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        protected ErrorConfig _pEC = new ErrorConfig(errStream, "CallaTia", 153);
        #endregion


        // constructors
        public ProjectCopyContend(ProjectDataSet ownDataSet)
        {
            // A null source is rejected here, so the other methods read _OwnDataSet without
            // checking it.
            if (ownDataSet == null)
                throw new FE_NullPointerException(new Error(_pEC, 0x01, 0x01));

            _OwnDataSet = ownDataSet;
        }

        #region public interface

        public int CopyTo(ProjectDataSet destinationDataSet, iDataItem toCopy)
        {
            if (destinationDataSet == null)
                throw new FE_NullPointerException(new Error(_pEC, 0x01, 0x02));
            if (toCopy == null)
                throw new FE_NullPointerException(new Error(_pEC, 0x02, 0x02));

            // getBindDependencies fills this in both directions: rows that bind to the item, and
            // the row the item itself binds to. Each is followed recursively.
            List<TableBinding> boundTables = new List<TableBinding>();
            // The index is passed as a string because the helpers compare every INDEX and bind
            // index as its ToString() value.
            getBindDependencies(toCopy.TableName, toCopy.Index.ToString(), boundTables);
            // The check runs before any row is written, so a missing table throws and leaves the
            // destination unchanged.
            if (!tableExistInDestination(destinationDataSet, toCopy.TableName) || !boundTablesExistInDestination(destinationDataSet, boundTables))
                throw new FE_ErrorException(new Error(_pEC, 0x03, 0x02));

            reorderBindings(boundTables); // make bound tables tree structure

            int newIndex = this.copyToDestination(destinationDataSet, toCopy, boundTables);

            return newIndex;
        }

        #endregion


        #region internal _helper function

        /// <summary>
        /// Copy the values and bind auto FK for each item in x.
        /// x must be sorted in a descending hierachie
        /// </summary>
        private int copyToDestination(ProjectDataSet destinationDataSet, iDataItem toCopy, List<TableBinding> boundTables)
        {
            // structure to hold the old and new index in all tables
            IndexUpdates iu = new IndexUpdates();

            // copy the actual item 
            // some items don't hav any references neither bind tables so no entry in bindTables
            if (boundTables.Count == 0)
            {
                // With no bindings, only the item's own rows are copied. They are chosen with a
                // DataTable filter expression on INDEX.
                DataRow[] rows = _OwnDataSet.Tables[toCopy.TableName].Select("INDEX=" + toCopy.Index);
                foreach (DataRow currentDSRow in rows)
                {
                    DataRow copyRow = destinationDataSet.Tables[toCopy.TableName].NewRow();
                    object[] tmpRow = currentDSRow.ItemArray.Clone() as object[];

                    // INDEX is skipped so the new row keeps the INDEX that NewRow gave it. That
                    // value is then recorded as the new index.
                    foreach (DataColumn dc in currentDSRow.Table.Columns)
                        if (dc.ColumnName != "INDEX")
                            copyRow[dc.ColumnName] = tmpRow[dc.Ordinal];

                    destinationDataSet.Tables[toCopy.TableName].Rows.Add(copyRow);

                    // This mapping is what the lookup at the end of the method returns as the
                    // result.
                    iu.AddUpdate(toCopy.TableName, toCopy.Index.ToString(), copyRow["INDEX"].ToString());
                }
            }
            else
            {
                // now use the cascade of references
                // iterrate object and copy one after the other     
                foreach (TableBinding tb in boundTables)
                {



                    // table to copy is bind table and hasnt been updated
                    if (!iu.ExistsInUpdates(tb.ChildTableName, tb.ChildIndex))
                    {
                        // child row - in this case a cache row
                        DataRow[] rows = _OwnDataSet.Tables[tb.ChildTableName].Select("INDEX=" + tb.ChildIndex);
                        // Guarded by ExistsInUpdates, so a child shared by several bindings is
                        // copied only once.
                        foreach (DataRow currentDSRow in rows)
                        {
                            DataRow copyRow = destinationDataSet.Tables[tb.ChildTableName].NewRow();
                            object[] tmpRow = currentDSRow.ItemArray.Clone() as object[];

                            foreach (DataColumn dc in currentDSRow.Table.Columns)
                                if (dc.ColumnName != "INDEX")
                                    copyRow[dc.ColumnName] = tmpRow[dc.Ordinal];

                            destinationDataSet.Tables[tb.ChildTableName].Rows.Add(copyRow);

                            iu.AddUpdate(tb.ChildTableName, tb.ChildIndex, copyRow["INDEX"].ToString());
                        }
                    }


                    // parent row have auto FK 
                    string query = BindItem.ColumnName_BindIndex + "=" + tb.ChildIndex + " AND " + BindItem.ColumnName_BindTableName + "='" + tb.ChildTableName + "'";
                    // parent row - in this case a event, a scitem or screen - the table we really want to copy
                    DataRow[] rows2 = _OwnDataSet.Tables[tb.ParentTableName].Select(query);
                    foreach (DataRow currentDSRow2 in rows2)
                    {
                        // A parent with no mapping yet is copied. A parent already copied, for
                        // instance as the child of an earlier binding, is only rebound in the else
                        // branch.
                        if (!iu.ExistsInUpdates(tb.ParentTableName, currentDSRow2["INDEX"].ToString()))
                        {
                            DataRow copyRow = destinationDataSet.Tables[tb.ParentTableName].NewRow();
                            object[] tmpRow = currentDSRow2.ItemArray.Clone() as object[];

                            foreach (DataColumn dc in currentDSRow2.Table.Columns)
                                if (dc.ColumnName != "INDEX")
                                    copyRow[dc.ColumnName] = tmpRow[dc.Ordinal];

                            string oldIndex = currentDSRow2["INDEX"].ToString();
                            // Read from the fresh row before Add, so this is the INDEX that NewRow
                            // supplied.
                            int nextNewIndex = Int32.Parse(copyRow["INDEX"].ToString()); 
                            // The copied bind index equals tb.ChildIndex because of the query. If
                            // that child has no entry yet, GetNewIndex returns "-1" and "-1" is
                            // written as the bind index.
                            string newBindIndex = iu.GetNewIndex(tb.ChildTableName, copyRow[BindItem.ColumnName_BindIndex].ToString());
                            
                            // rebind event to new fertilized cache
                            copyRow[BindItem.ColumnName_BindIndex] = newBindIndex;

                            destinationDataSet.Tables[tb.ParentTableName].Rows.Add(copyRow);

                            // Recording the parent lets later bindings that treat this table as a
                            // child see it as already copied.
                            iu.AddUpdate(tb.ParentTableName, oldIndex, nextNewIndex.ToString());
                        }
                        else
                        {
                            // already copied (e.g. as a child row); rebind its copy to the copied child
                            DataRow[] copiedRows = destinationDataSet.Tables[tb.ParentTableName].Select("INDEX=" + iu.GetNewIndex(tb.ParentTableName, currentDSRow2["INDEX"].ToString()));
                            // Points the existing copy in the destination at the child's new index
                            // instead of copying the row again.
                            foreach (DataRow copiedRow in copiedRows)
                                copiedRow[BindItem.ColumnName_BindIndex] = iu.GetNewIndex(tb.ChildTableName, tb.ChildIndex);
                        }
                    }
                } // foreach TableBinding
            }
            // If the item itself never got a mapping, GetNewIndex returns "-1" and the method
            // returns -1.
            string newNewIndex = iu.GetNewIndex(toCopy.TableName, toCopy.Index.ToString());
                        int ret = System.Convert.ToInt32(newNewIndex);

            // finaly return the new index of the element to be copied
            // retrieve the returnobject
            return ret;
        }

        /// <summary>
        /// Returns the largest INDEX in the table, or 0 for an empty table. Field&lt;int&gt; needs
        /// every INDEX to be a non-null int.
        /// </summary>
        private int findMaxIndexInTable(DataTable dataTable)
        {
            int index = 0, tmp;
            foreach (DataRow foo in dataTable.Rows)
            {
                tmp = foo.Field<int>("INDEX");
                index = Math.Max(tmp, index);
            }
            return index;
        }
        /// <summary>
        /// Adds to boundTableList every binding reachable from the row (toCopyTableName,
        /// toCopyIndex) and recurses from each row found. For example, if item A:5 binds to B:7 and
        /// a row C:2 binds to A:5, the list gets {A→B, 7} and {C→A, 5}. The search then continues
        /// from B:7 and from C:2.
        /// </summary>
        private void getBindDependencies(string toCopyTableName, string toCopyIndex, List<TableBinding> boundTableList)
        {
            foreach (DataTable currentDT in _OwnDataSet.Tables)
            {
                // First pass: every table that has bind columns is scanned for rows pointing at
                // the item. Each hit becomes a binding whose parent is that table and whose child
                // is the item's table, and the search recurses from the hit row.
                if (currentDT.Columns.Contains(BindItem.ColumnName_BindTableName))
                    foreach (DataRow dr in currentDT.Rows)
                        if (dr[BindItem.ColumnName_BindTableName].ToString() == toCopyTableName && dr[BindItem.ColumnName_BindIndex].ToString() == toCopyIndex)
                        {
                            // table could be bind by more then one child
                            // there must not be two equal TableBindings
                            TableBinding tb = new TableBinding { ParentTableName = currentDT.TableName, ChildTableName = toCopyTableName, ChildIndex = dr[BindItem.ColumnName_BindIndex].ToString() };
                            // Contains uses TableBinding.Equals, so a binding with the same three
                            // values is stored only once.
                            if (!boundTableList.Contains(tb))
                                boundTableList.Add(tb);

                            //recursivle call this group bind items
                            getBindDependencies(currentDT.TableName, dr["INDEX"].ToString(), boundTableList);
                        }
                // get the tables bind by toCopyTable
                if (currentDT.TableName == toCopyTableName && currentDT.Columns.Contains(BindItem.ColumnName_BindTableName))
                {
                    // Second pass, in the item's own table only: the item's row becomes the parent
                    // of the row its bind pair names. Here recursion happens only when the binding
                    // is new.
                    foreach (DataRow dr in currentDT.Rows)
                    {
                        if (dr["INDEX"].ToString() == toCopyIndex)
                        {
                            string bindTableName = dr[BindItem.ColumnName_BindTableName].ToString();
                            string bindIndex = dr[BindItem.ColumnName_BindIndex].ToString();
                            // A bind index of 0 means the row points at nothing. The cast requires
                            // the column to hold a boxed int.
                            if ((int)(dr[BindItem.ColumnName_BindIndex]) != 0)
                            {
                                TableBinding tb = new TableBinding { ParentTableName = toCopyTableName, ChildTableName = bindTableName, ChildIndex = bindIndex };
                                if (!boundTableList.Contains(tb))
                                {
                                    boundTableList.Add(tb);
                                    //recursivle call this group bind items
                                    getBindDependencies(bindTableName, bindIndex, boundTableList);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false at the first binding whose parent or child table is missing from the
        /// destination. An empty list returns true.
        /// </summary>
        private bool boundTablesExistInDestination(ProjectDataSet destinationDataSet, List<TableBinding> boundTableList)
        {
            foreach (TableBinding tb in boundTableList)
                if (!tableExistInDestination(destinationDataSet, tb.ParentTableName) || !tableExistInDestination(destinationDataSet, tb.ChildTableName))
                    return false;
            return true;
        }

        private bool tableExistInDestination(ProjectDataSet destinationDataSet, string tableName)
        {
            if (destinationDataSet.Tables.Contains(tableName) == true)
                return true;
            return false;
        }

        /// <summary>
        /// facade class to determinate which item to copy with their dependencies
        /// </summary>
        private class TableBinding : IComparable
        {
            /// <summary>
            /// The parent table holds the bind columns. ChildTableName and ChildIndex name the row
            /// they point at, and ChildIndex is kept as a string to match the ToString comparisons.
            /// </summary>
            public string ParentTableName { get; set; }
            public string ChildTableName { get; set; }
            public string ChildIndex { get; set; }

            #region overrides
            /// <summary>
            /// Value equality on all three properties. List.Contains relies on it to remove
            /// duplicate bindings.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj == null)
                    return false;
                TableBinding tb = obj as TableBinding;
                if (tb == null)
                    return false;
                else
                    return Equals(tb);
            }

            public bool Equals(TableBinding tb)
            {
                if (tb == null)
                    return false;

                bool flag = (this.ParentTableName == tb.ParentTableName && this.ChildTableName == tb.ChildTableName && this.ChildIndex == tb.ChildIndex);
                return flag;
            }

            /// <summary>
            /// XOR of the three string hashes, consistent with Equals: equal bindings always
            /// produce equal hashes.
            /// </summary>
            public override int GetHashCode()
            {
                return ParentTableName.GetHashCode() ^ ChildTableName.GetHashCode() ^ ChildIndex.GetHashCode();
            }

            #endregion

            #region Implementation of the IComparable Interface

            /// <summary>
            /// Returns 1 when this binding's child table is the other's parent table, and -1 when
            /// this parent table is the other's child table. For example, {A→B} against {B→C} gives
            /// 1. Unrelated bindings give 0, and null or other types give -1.
            /// </summary>
            public int CompareTo(object obj)
            {
                if (obj == null)
                    return -1;

                TableBinding objTableBinding = obj as TableBinding;
                if (objTableBinding != null)
                {
                    if (this.ChildTableName == objTableBinding.ParentTableName)
                        return 1;
                    else if (this.ParentTableName == objTableBinding.ChildTableName)
                        return -1;
                    else
                        return 0;
                }
                return -1;
            }

            #endregion
        }

        /// <summary>
        /// Per-call log of old-to-new INDEX pairs, keyed by table name. Lookups scan the list in
        /// order, and the first matching entry wins.
        /// </summary>
        private class IndexUpdates
        {
            public List<IndexUpdateEntry> UpdatesList { get; set; }
            public IndexUpdates()
            {
                UpdatesList = new List<IndexUpdateEntry>();
            }
            public void AddUpdate(string tableName, string oldIndex, string newIndex)
            {
                IndexUpdateEntry ie = new IndexUpdateEntry { TableName = tableName, OldIndex = oldIndex, NewIndex = newIndex };
                this.UpdatesList.Add(ie);
            }
            public string GetNewIndex(string tableName, string oldIndex)
            {
                foreach (IndexUpdateEntry ie in UpdatesList)
                    if (ie.TableName == tableName && ie.OldIndex == oldIndex)
                        return ie.NewIndex;
                // "-1" is the not-found marker that ExistsInUpdates tests for, so no real mapping
                // may use "-1" as a new index.
                return "-1";
            }
            public bool ExistsInUpdates(string tableName, string oldIndex)
            {
                return GetNewIndex(tableName, oldIndex) != "-1";
            }

            public struct IndexUpdateEntry
            {
                public string TableName;
                public string OldIndex;
                public string NewIndex;
            }
        }

        /// <summary>
        /// Moves each binding whose child table is no other binding's parent to the front of the
        /// list, so leaf children are processed first. Trace: [{A→B}, {B→C}]. At x=0, child B is
        /// the parent of the second binding, so it stays. At x=1, child C is nobody's parent, so
        /// the list becomes [{B→C}, {A→B}]. C is then copied before B is rebound to it, and B
        /// before A.
        /// </summary>
        private void reorderBindings(List<TableBinding> boundTables)
        {
            for (int x = 0; x < boundTables.Count; x++)
            {
                bool hit = false;

                TableBinding tb = boundTables[x];
                for (int y = 0; y < boundTables.Count; y++)
                {
                    if (x == y)
                        continue;
                    TableBinding tb2 = boundTables[y];
                    if (tb.ChildTableName == tb2.ParentTableName)
                    {
                        hit = true;
                        break;
                    }
                }
                // No other binding starts from this child's table, so it is a leaf and goes to
                // index 0.
                if (!hit)
                {
                    boundTables.RemoveAt(x);
                    boundTables.Insert(0, tb);
                }
            }
        }
        #endregion
    }
}
