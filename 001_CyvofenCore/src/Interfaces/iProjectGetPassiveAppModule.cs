/*
 * Lists passive app modules, all or by status, and finds one by index.
 */
using System.Collections.Generic;


namespace Cyvofen.Core.Interfaces
{
    public interface iProjectGetPassiveAppModule
    {
        IPassiveAppModule ByIndex(int index);
        List<IPassiveAppModule> All();
        List<IPassiveAppModule> WithStatus(iStatus status);
    }
}
