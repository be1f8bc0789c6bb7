/*
 * Adds an id to the status item base: Id is a settable auto-property, and GetBase always returns
 * null.
 */
namespace Cyvofen.Core.Interfaces
{
    public abstract class Id_ItemStubTemplate : StatusItemStubTemplate, iId_Item
    {

        #region iId_Item Members

        public virtual string Id { get; set; }

        public virtual IBaseIdObject GetBase()
        {
            return null;
        }

        #endregion
    }
}
