/*
 * Gives access to a base id object for an item; iId_Item extends it.
 */
namespace Cyvofen.Core.Interfaces
{
    public interface iGetBase
    {
        IBaseIdObject GetBase();
    }
}
