/*
 * Id item owning lists of passive ports and passive texts, with a call to refresh its ports.
 */
using System.Collections.Generic;
namespace Cyvofen.Core.Interfaces
{
    public interface iPassiveBaseContent : iId_Item
    {
        void RefreshPorts();
        List<iPassivePort> Ports { get; }
        List<iPassiveText> Texts { get; }
    }
}
