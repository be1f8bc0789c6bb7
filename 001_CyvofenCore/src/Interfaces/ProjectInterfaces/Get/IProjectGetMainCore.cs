
/*
 * Adds access to combination project data to the core getters.
 */
namespace Cyvofen.Core.Interfaces.ProjectInterfaces.Get
{
    public interface IProjectGetMainCore : IProjectGetCore
    {
        iProjectGetCombinationProject CombinationProject { get; }
    }
}
