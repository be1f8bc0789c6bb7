namespace Cyvofen.Core.Interfaces.ProjectInterfaces
{
    /// <summary>
    /// A combination project: a project core that a main project holds as one of its combinations.
    /// </summary>
    public interface ICombinationCore : IProjectCore
    {
    }
}
