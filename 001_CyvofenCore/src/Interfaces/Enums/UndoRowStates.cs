/*
 * Undo row states numbered from 1, so a default value of 0 has no name; the later members are
 * aliases sharing the values of added, removed and changed.
 */
namespace Cyvofen.Core.Interfaces.Enums
{
    public enum UndoRowStates
    {
        empty = 1,
        added = 2,
        removed = 3,
        changed = 4,
        DataRowState_Added = added, Insert = added,
        DataRowState_Deleted = removed, Delete = removed,
        DataRowState_Modified = changed, Update = changed
    }
}
