using System;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.BaseObjects
{
    /// <summary>
    /// BaseDeviceMaster. 
    /// </summary>
    public class BaseDeviceMasterStubTemplate : BaseDeviceStubTemplate, iBaseDeviceMaster
    {
        /// <summary>
        /// Restricted resources provided by that device. 
        /// </summary>
        public virtual iBaseResources[] Resources
        {
            // Throws unless a subclass overrides it, as BaseDeviceMasterStub does.
            get { throw new NotImplementedException(); }
        }
    }
}
