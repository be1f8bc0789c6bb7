/*
 * Looks up combination cores by name, lists all of them, and tests whether a name exists.
 */
using System.Collections.Generic;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.Core.Interfaces
{
    public interface iProjectGetCombinationProject
    {
        ICombinationCore ByName(string name);
        List<ICombinationCore> All();
        bool Contains(string name);
    }
}
