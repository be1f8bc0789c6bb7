/*
 * Gives an IAppConfigItem whose properties are plain auto-properties that store whatever is
 * assigned, while every method throws NotImplementedException. The class is not abstract, so it
 * can be created directly and filled with values, and a subclass overrides only the methods it
 * needs.
 */
using System;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using System.Collections.ObjectModel;

namespace Cyvofen.Core.Interfaces
{
    /// <summary>
    /// Ein leeres AppConfigItem, dass als Stub verwendet werden kann.
    /// </summary>
    public class AppConfigItemStubTemplate : IAppConfigItem
    {
        public virtual int Address
        {
            get;
            set;
        }

        public virtual bool AutoUpdate
        {
            get;
            set;
        }

        public virtual int BindIndex
        {
            get;
            set;
        }

        public virtual string BindTableName
        {
            get;
            set;
        }

        public virtual int Index
        {
            get;
            set;
        }

        /// <summary>
        /// Items has no initializer and starts as null, so callers must assign a collection before
        /// adding to it.
        /// </summary>
        public virtual ObservableCollection<IDataItemElement> Items
        {
            get;
            set;
        }

        public virtual IProjectCore Project
        {
            get;
            set;
        }

        public virtual string TableName
        {
            get;
            set;
        }

        public virtual bool ToDelete
        {
            get;
            set;
        }

        /// <summary>
        /// Value and VerificationValue are unsigned and start at 0; this class never reads or
        /// compares either of them.
        /// </summary>
        public virtual uint Value
        {
            get;
            set;
        }

        public virtual uint VerificationValue
        {
            get;
            set;
        }

        /// <summary>
        /// As in the other templates, Equals(iDataItem) is an overload, so object.Equals keeps
        /// reference equality; the overload itself throws.
        /// </summary>
        public virtual bool Equals(iDataItem Item)
        {
            throw new NotImplementedException();
        }

        public virtual void GetHelper()
        {
            throw new NotImplementedException();
        }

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
    }
}
