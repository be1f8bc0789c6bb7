/*
 * Joins the verification project to the main, project-core and combination contracts, and exposes
 * its data module.
 */
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.Core.Interfaces.VerificationProjectInterfaces
{
    public interface IVerificationMain : IVerificationProject, IMainCore, IProjectCore, IHaveCombinations
    {
        IVerificationProjectDataModul GetDataSetModul();
    }
}
