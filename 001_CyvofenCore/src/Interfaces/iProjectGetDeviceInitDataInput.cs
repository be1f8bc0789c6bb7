/*
 * Finds inputs bound to a device, by device object or by binding, or one by index.
 */
using System.Collections.Generic;

namespace Cyvofen.Core.Interfaces
{
    public interface iProjectGetDeviceInitDataInput
    {
        List<iInput> ByBinding(iPassiveDevice myDevice);
        List<iInput> ByBinding(string bindTableName, int bindIndex);
        iInput ByIndex(int index);
    }
}
