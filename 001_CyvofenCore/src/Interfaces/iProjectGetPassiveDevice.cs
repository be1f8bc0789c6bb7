/*
 * Queries passive devices by index or status, with their count and an array of device numbers in
 * use.
 */
using System.Collections.Generic;

namespace Cyvofen.Core.Interfaces
{
    public interface iProjectGetPassiveDevice
    {
        iPassiveDevice ByIndex(int index);
        List<iPassiveDevice> All();
        List<iPassiveDevice> WithStatus(iStatus status);
        int Count { get; }
        int[] UsedDeviceNr { get; }
    }
}
