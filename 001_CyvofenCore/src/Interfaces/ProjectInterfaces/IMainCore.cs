/*
 * Main project core that joins IProjectCore and combination access and adds a main-core query
 * object.
 */
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
namespace Cyvofen.Core.Interfaces.ProjectInterfaces
{
    public interface IMainCore : IProjectCore, IHaveCombinations
    {
        IProjectGetMainCore GetMainCore{ get;}
    }
}
