/*
 * Queries passive ports by index, binding or status, those of app modules and combinations, and
 * the port behind a net source given an active port index and a connector id.
 */
using System.Collections.Generic;

namespace Cyvofen.Core.Interfaces
{
    public interface iProjectGetPassivePort
    {
        List<iPassivePort> All();
        List<iPassivePort> ByBinding(string bindTableName, int bindIndex);
        iPassivePort ByIndex(int index);
        List<iPassivePort> OfAppModulesAndCombinations();
        List<iPassivePort> WithStatus(iStatus status);
        iPassivePort OfNetSource(int IndexOfActivePort, string IdOfActiveConnector);
    }
}
