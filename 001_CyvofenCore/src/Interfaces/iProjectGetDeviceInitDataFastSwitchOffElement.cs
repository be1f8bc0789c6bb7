/*
 * Finds fast switch-off elements by binding table and index, or one by index; unlike the input and
 * encoder queries it has no device overload.
 */
using System;
using System.Collections.Generic;

namespace Cyvofen.Core.Interfaces
{
    public interface iProjectGetDeviceInitDataFastSwitchOffElement
    {
        List<iFastSwitchOffElement> ByBinding(String bindTableName, int bindIndex);
        iFastSwitchOffElement ByIndex(int index);
    }
}
