/*
 * Holds a passive application module's lists of texts and ports, its identifier, table name, index
 * and call position, and exposes them through several module and data-item interfaces. The port
 * list exists from construction, while the text list stays null until something assigns the public
 * field. The status-changed event keeps all its subscribers in one delegate field, which is
 * updated without locks through a compare-and-swap loop. Most members are virtual, so derived
 * classes can replace them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.Fmsc.Projects.Data.Passive
{
    public class PassiveAppModuleStubTemplate : IPassiveAppModule, iPassiveBaseContent, iId_Item, iStatusItem, iDataItem, iGetBase
    {
        #region Fields

        /// <summary>
        /// There is no initializer here, so Texts returns null until code assigns this field
        /// directly.
        /// </summary>
        public List<iPassiveText> _Texts;
    /// <summary>
    /// Ports returns this same list instance, so callers that add to Ports change the module's own
    /// list.
    /// </summary>
    public List<iPassivePort> _Ports = new List<iPassivePort>();
    /// <summary>
    /// The initial value comes from PassiveAppModule.Table_Name, and the TableName setter replaces
    /// it for this instance only.
    /// </summary>
    public string _TableName = PassiveAppModule.Table_Name;
        #endregion

        #region Properties

        public int CallPosition { get; set; }
        public List<iPassivePort> Ports { get { return _Ports; } }
        public List<iPassiveText> Texts { get { return _Texts; } }

        #endregion

        #region iId_Item

        public string Id { get; set; }

        #endregion

        #region iStatusItem

        #region EventStatusChanged

        /// <summary>
        /// This is null when there are no subscribers; otherwise it holds one combined delegate.
        /// </summary>
        private Action<object> _eventStatusChanged;

        public event Action<object> EventStatusChanged
        {
            add
            {
                // The field is read once here, and the loop below retries if another thread
                // changes it before the swap.
                Action<object> local = this._eventStatusChanged;

                Action<object> comparand;

                do
                {
                    comparand = local;
                    // Delegate.Combine returns a new delegate and leaves the stored one unchanged,
                    // so a concurrent reader sees either the old list or the new one.
                    Action<object> backup = (Action<object>)Delegate.Combine(comparand, value);
                    // CompareExchange stores backup only if the field still equals comparand, and
                    // it returns the value it found. For example, if two threads both read null
                    // and the first stores A, the second gets A back, which differs from null, so
                    // it loops and combines A with its own handler.
                    local = System.Threading.Interlocked.CompareExchange(ref this._eventStatusChanged, backup, comparand);
                } while (local != comparand);
            }

            remove
            {
                Action<object> local = this._eventStatusChanged;

                Action<object> comparand;

                do
                {
                    comparand = local;
                    // Delegate.Remove drops the last matching entry of value. Removing the only
                    // handler yields null, and removing a handler that isn't subscribed writes the
                    // same delegate back.
                    Action<object> backup = (Action<object>)Delegate.Remove(comparand, value);
                    local = System.Threading.Interlocked.CompareExchange(ref this._eventStatusChanged, backup, comparand);
                } while (local != comparand);
            }
        }
        #endregion

        public virtual iStatus Status
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual void handler_StatusItem_StatusChanged(object sender)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region UpdateHelper

        public virtual IUpdateResult UpdateHelperPre_All()
        {
            throw new NotImplementedException();
        }

        public virtual IUpdateResult UpdateHelperPre_This()
        {
            throw new NotImplementedException();
        }

        public virtual IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
        {
            throw new NotImplementedException();
        }

        public virtual IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region GetHelper

        public virtual void GetHelper()
        {
            throw new NotImplementedException();
        }

        #endregion

        #region iDataItemUpdate

        public virtual IProjectCore Project
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }
        public virtual bool AutoUpdate
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }
        public virtual ObservableCollection<IDataItemElement> Items { get { throw new NotImplementedException(); } }

        #endregion

        #region DataItem

        /// <summary>
        /// TableName reads and writes _TableName directly, so the field and the property always
        /// agree.
        /// </summary>
        public string TableName { get { return _TableName; } set { _TableName = value; } }
        public int Index { get; set; }

        /// <summary>
        /// ToDelete is a virtual auto-property that starts as false.
        /// </summary>
        public virtual bool ToDelete { get; set; }

        public virtual bool Equals(iDataItem Item)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region Interface iProjectDataItemEvents

        public virtual void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
        {
            throw new NotImplementedException();
        }
        #endregion

        #region Interface iGetBase

        public virtual IBaseIdObject GetBase()
        {
            throw new NotImplementedException();
        }

        #endregion


        #region UpdateGetHelper

        public void RefreshPorts()
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
