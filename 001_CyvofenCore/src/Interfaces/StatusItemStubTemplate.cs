/*
 * Adds a status to the data item base: Status is a settable auto-property, and the status-changed
 * handler does nothing unless it is overridden.
 */
using System;

namespace Cyvofen.Core.Interfaces
{
    public abstract class StatusItemStubTemplate : DataItemStubTemplate, iStatusItem
    {
        /// <summary>
        /// This event is not virtual, unlike the handler. Subscribers can be added, and
        /// Id_ItemStubTemplate inherits the event.
        /// </summary>
        public event Action<object> EventStatusChanged;


        #region iStatusItem Members


        #region IIdObject Members

        public virtual iStatus Status { get; set; }

        #endregion

        #endregion

        #region handler_StatusItem_StatusChanged
        /// <summary>
        /// handles the "StatusChanged" event of "iStatusItem" 
        /// </summary>
        /// <param name="sender"></param>
        public virtual void handler_StatusItem_StatusChanged(object sender)
        {

        }
        #endregion



    }
}
