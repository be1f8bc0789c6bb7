/*
 * Declares undo and redo, plus a call that marks the current state as a point to return to.
 */
namespace Cyvofen.FMSCStudio.PrjFolder
{
    public interface IUndoController
    {
        void SetUndoPoint();

        void Undo();
        void Redo();
    }
}
