/*
 * Records added, deleted and changed entries; a change carries both the original and the changed
 * data.
 */
namespace Cyvofen.Core.Interfaces.ProjectInterfaces.Undo
{
    public interface IUndoAddData
    {
        void SetDataSetConnection(object dataSetConnection);
        void ElementAdded(IUndoData newData);
        void ElementDeleted(IUndoData deletedData);
        void ElementChanged(IUndoData originalData, IUndoData changedData);
    }
}
