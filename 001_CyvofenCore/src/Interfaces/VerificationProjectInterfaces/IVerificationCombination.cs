using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.Core.Interfaces.VerificationProjectInterfaces
{
    /// <summary>
    /// The verification side of a combination project.
    /// </summary>
    public interface IVerificationCombination : IVerificationProject, ICombinationCore
    {
    }
}
