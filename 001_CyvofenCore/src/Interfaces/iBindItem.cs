/*
 * Pair of table name and index that lookups such as ByBinding and GetBindedBaseTableName take as
 * arguments.
 */
namespace Cyvofen.Core.Interfaces
{
    public interface iBindItem
    {
        int BindIndex { get; set; }
        string BindTableName { get; set; }
    }
}
