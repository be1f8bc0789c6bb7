namespace Cyvofen.Core.Interfaces.Enums
{
    /// <summary>
    /// Row states for undo; they start at 1, not 0.
    /// </summary>
    public enum UndoRowStates
    {
        empty = 1,
        added = 2,
        removed = 3,
        changed = 4
    }
}
