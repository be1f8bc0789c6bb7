/*
 * Finds encoder counters bound to a device, by device object or by table name and index, or one by
 * index.
 */
using System.Collections.Generic;

namespace Cyvofen.Core.Interfaces
{
    public interface iProjectGetDeviceInitDataEncoderCounter
    {
        List<iEncoderCounter> ByBinding(iPassiveDevice myDevice);
        List<iEncoderCounter> ByBinding(string bindTableName, int bindIndex);
        iEncoderCounter ByIndex(int index);
    }
}
