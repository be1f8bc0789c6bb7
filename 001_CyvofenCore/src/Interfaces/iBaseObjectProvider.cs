/*
 * Holds the library of base objects, offering all of them and an allowed subset, and answers
 * whether a device or an app module is allowed for a master device. It records a new master device
 * by UID, exposes the current master device and a byte-sized slave limit, and raises
 * EventAllowedBaseObjectsChanged for changes to the allowed set.
 */
namespace Cyvofen.Core.Interfaces
{

    public interface iBaseObjectProvider
    {
        event DelegateBaseObjectProviderAllowedBaseObjectsChanged EventAllowedBaseObjectsChanged;

        void Add(iBaseObject newBaseObject);

        iBaseObject[] AllBaseObjects { get; }

        iBaseObject[] AllowedBaseObjects { get; }

        bool IsAppModuleAllowed(IBaseDevice masterDevice, IBaseAppModule moduleNumber);

        bool IsDeviceAllowed(int MasterDeviceUID, int DeviceUID);

        IBaseIdObject Find(string baseObjectID);

        void NewMasterDeviceSet(int MasterDeviceUID);

        iBaseDeviceMaster CurrentMasterDevice { get; }

        byte MaxSlaveCount{get; }
    }
}
