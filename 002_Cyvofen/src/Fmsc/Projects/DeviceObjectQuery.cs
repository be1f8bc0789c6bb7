/*
 * A plain bundle of fields describing a device object query by ID, PID, bus address and base
 * object.
 */
using Cyvofen.Fmsc.BaseObjects;
namespace Cyvofen.Fmsc.Projects
{
    public struct DeviceObjectQuery
    {
        public string ID;
        public int PID;
        public int BUS_ADRESS;
        public BaseObject BaseObject;
        public int test2;
    }
}
