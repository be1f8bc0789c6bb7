/*
 * Finds the library base object behind a project item, a table name and index, an active port or
 * its index, or an id.
 */
namespace Cyvofen.Core.Interfaces
{
    public interface iProjectGetBaseObject
    {
        iBaseObject FromProjectObject(iId_Item pObjectitem);
        iBaseObject FromTable(string TableName, int Index);
        iBaseObject FromActivePort(iActivePort aport);
        iBaseObject FromActivePort_ByIndex(int index);
        IBaseIdObject ById(string id);
    }
}
