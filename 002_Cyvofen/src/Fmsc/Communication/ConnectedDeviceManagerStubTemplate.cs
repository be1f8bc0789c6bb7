using System;

namespace Cyvofen.Fmsc.Communication
{
    /// <summary>
    /// Base for test stubs of the connected-device manager: every member is virtual and throws
    /// NotImplementedException, so a stub overrides only what the code under test calls.
    /// </summary>
    public class ConnectedDeviceManagerStubTemplate : IConnectedDeviceManager
    {
        public virtual IConnectedDevice[] ConnectedDevices { get { throw new NotImplementedException(); } }

        public virtual int Count { get { throw new NotImplementedException(); } }

        public virtual event ConnectedDeviceManager.DelegateConnectedDevicesChanged EventConnectedDevicesChanged { add { throw new NotImplementedException(); } remove { throw new NotImplementedException(); } }
    }
}
