/*
 * One recorded entry: its index, table name, an optional row index and column values.
 */
using System;

namespace Cyvofen.Core.Interfaces.ProjectInterfaces.Undo
{
    public interface IUndoData
    {
        int Index { get; }
        string TableName { get; }
        /// <summary>
        /// Null means the entry points at no specific row.
        /// </summary>
        int? RowIndex { get; }
        IUndoDataElement[] Elements { get;}
    }
}
