/*
 * Supplies an IResourceItem in which every property accessor and method is virtual and throws
 * NotImplementedException. A derived test class overrides only the members the code under test
 * touches, and anything else that code reaches fails at once, which exposes dependencies the test
 * did not expect. No state is kept here, so overrides must supply their own backing fields.
 */
using System;
using Cyvofen.Core.Interfaces.Enums;
using System.Collections.ObjectModel;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.Core.Interfaces
{
    public class ResourceItemStubEmpty : IResourceItem
    {

        #region IResourceItem

        /// <summary>
        /// Both accessors throw, so even assigning this in an object initializer on a subclass
        /// fails unless the setter is overridden too.
        /// </summary>
        public virtual int Address
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual int AddressOut
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual bool AutoUpdate
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual int BindIndex
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual string BindTableName
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual int Index
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual bool Internal
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Items, like Type, declares only a getter in this class. An override can return a
        /// collection but cannot add a setter, because an override cannot add an accessor.
        /// </summary>
        public virtual ObservableCollection<IDataItemElement> Items
        {
            get { throw new NotImplementedException(); }
        }

        public virtual int Mapping
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual IProjectCore Project
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual String TableName
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual bool ToDelete
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual ResourceType Type
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// This is an overload that takes iDataItem, not an override of object.Equals. Calls typed
        /// as object keep the inherited reference equality.
        /// </summary>
        public virtual bool Equals(iDataItem Item)
        {
            throw new NotImplementedException();
        }

        public virtual void GetHelper()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The signature receives a table name, a row index, a column name and a new value. If this
        /// stub is subscribed to such an event, raising that event throws.
        /// </summary>
        public virtual void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
        {
            throw new NotImplementedException();
        }

        public virtual IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
        {
            throw new NotImplementedException();
        }

        public virtual IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
        {
            throw new NotImplementedException();
        }

        public virtual IUpdateResult UpdateHelperPre_All()
        {
            throw new NotImplementedException();
        }

        public virtual IUpdateResult UpdateHelperPre_This()
        {
            throw new NotImplementedException();
        }

        #endregion IResourceItem
    }
}
