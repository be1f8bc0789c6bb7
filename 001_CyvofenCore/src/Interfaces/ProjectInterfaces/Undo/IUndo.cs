/*
 * Adds undo, redo, index stepping and clearing to the inherited data-recording calls.
 */
namespace Cyvofen.Core.Interfaces.ProjectInterfaces.Undo
{
    public interface IUndo : IUndoAddData
    {
        void MakeUndo();
        void MakeRedo();
        void NextUndoIndex();
        void ClearUndo();
    }
}
