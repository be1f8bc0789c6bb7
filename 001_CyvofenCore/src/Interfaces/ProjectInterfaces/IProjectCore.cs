/*
 * Core contract of a project: a name, a query core, a base object provider, updates of data items
 * that return an IUpdateResult, and undo recording switched on through EnableUndo.
 */
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Undo;

namespace Cyvofen.Core.Interfaces.ProjectInterfaces
{
    public interface IProjectCore
    {
        void EnableUndo(IUndoAddData undo);
        IProjectGetCore GetCore { get; }
        string Name { get; set; }
        IUpdateResult Update(iDataItem itemToUpdate);
        /// <summary>
        /// Maps a binding's table name and index, as in iBindItem, to a base table name.
        /// </summary>
        string GetBindedBaseTableName(string bindTableName, int bindIndex);
        iBaseObjectProvider BaseObjectProvider { get; set; }
        void SetResourceMapping(int Index, int Mapping);
    }
}
