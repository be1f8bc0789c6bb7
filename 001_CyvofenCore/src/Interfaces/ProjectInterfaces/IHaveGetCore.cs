/*
 * Exposes only the project query core, the same member IProjectCore declares.
 */
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
namespace Cyvofen.Core.Interfaces.ProjectInterfaces
{
    public interface IHaveGetCore
    {
        IProjectGetCore GetCore { get; }
    }
}
