/*
 * Gives an empty base for a passive combination input. It implements the data type together with
 * the passive content, id, status, data item and update helper members that come through its
 * interfaces. Unlike PassiveBaseContentStubTemplate and its chain of base classes, nothing here
 * has a default: every property accessor and method throws NotImplementedException. A subclass
 * must override each member it uses. RefreshPorts alone cannot be overridden, because it is not
 * virtual.
 */
using System;
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using System.Collections.ObjectModel;

namespace Cyvofen.Core.Interfaces
{
    /// <summary>
    /// Implementation stub template of IPassiveCombinationInput
    /// </summary>
    public class PassiveCombinationInputStubTemplateEmpty : IPassiveCombinationInput
    {
        #region IPassiveCombinationInput Members

        /// <summary>
        /// The setter throws too, so even assigning a data type fails until it is overridden.
        /// </summary>
        public virtual string DataType
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        #endregion

        #region IPassiveBaseContent Members

        /// <summary>
        /// Reading this throws, whereas the PassiveBaseContentStubTemplate version yields null.
        /// </summary>
        public virtual List<iPassivePort> Ports
        {
            get { throw new NotImplementedException(); }
        }

        public virtual List<iPassiveText> Texts
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// This is the only non-virtual member in this class, so a subclass cannot override it, and
        /// calls through IPassiveCombinationInput keep throwing.
        /// </summary>
        public void RefreshPorts()
        {
            throw new NotImplementedException();
        }

        #endregion

        #region iId_Item Members

        public virtual string Id
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public virtual IBaseIdObject GetBase()
        {
            throw new NotImplementedException();
        }

        #endregion

        #region iStatusItem Members

        /// <summary>
        /// This is a virtual field-like event, so adding and removing handlers work without
        /// throwing, unlike every other member here.
        /// </summary>
        public virtual event Action<object> EventStatusChanged;

        public virtual iStatus Status
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Throws, whereas the StatusItemStubTemplate version has an empty body and ignores the
        /// notification.
        /// </summary>
        public virtual void handler_StatusItem_StatusChanged(object sender)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region iDataItem Members

        public virtual void GetHelper()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Both accessors throw, so this type cannot hold a project reference until a subclass
        /// supplies storage.
        /// </summary>
        public virtual IProjectCore Project
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public virtual bool AutoUpdate
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public virtual ObservableCollection<IDataItemElement> Items
        {
            get { throw new NotImplementedException(); }
        }

        public virtual string TableName
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public virtual int Index
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public virtual bool ToDelete
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Throws for any argument, whereas DataItemStubTemplate returns false instead.
        /// </summary>
        public virtual bool Equals(iDataItem Item)
        {
            throw new NotImplementedException();
        }

        public virtual void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IUpdateResult Members

        /// <summary>
        /// The four update helpers throw, while those in DataItemStubTemplate return null, so a
        /// subclass that takes part in updates must override all four.
        /// </summary>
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

        #endregion
    }
}
