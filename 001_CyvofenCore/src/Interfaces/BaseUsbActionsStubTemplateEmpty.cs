/*
 * Gives an empty base for the USB action interface: a set of capability flags plus a device unique
 * id. Each getter throws NotImplementedException until it is overridden.
 */
using System;

namespace Cyvofen.Core.Interfaces
{
    public class BaseUsbActionsStubTemplateEmpty : IBaseUsbActions
    {

        #region IBaseUsbActions Members

        /// <summary>
        /// This is the only member here that is not virtual, so a subclass cannot override it, and
        /// reads through this type or the interface keep throwing.
        /// </summary>
        public bool CanEditDeviceNr
        {
            get { throw new NotImplementedException(); }
        }

        public virtual bool CanEraseUserArea
        {
            get { throw new NotImplementedException(); }
        }

        public virtual bool CanLiveDebugStream
        {
            get { throw new NotImplementedException(); }
        }

        public virtual bool CanOpenProject
        {
            get { throw new NotImplementedException(); }
        }

        public virtual bool CanReadErrorLog
        {
            get { throw new NotImplementedException(); }
        }

        public virtual bool CanReadHistoryLog
        {
            get { throw new NotImplementedException(); }
        }

        public virtual bool CanSaveProject
        {
            get { throw new NotImplementedException(); }
        }

        public virtual uint DeviceUniqueId
        {
            get { throw new NotImplementedException(); }
        }

        #endregion
    }
}
