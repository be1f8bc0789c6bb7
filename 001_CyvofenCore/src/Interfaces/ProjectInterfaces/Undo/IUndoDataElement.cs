/*
 * One column's name and its value, typed as object.
 */
namespace Cyvofen.Core.Interfaces.ProjectInterfaces.Undo
{
    public interface IUndoDataElement
    {
        string ColumnName { get; }
        object ColumnData { get; }
    }
}
