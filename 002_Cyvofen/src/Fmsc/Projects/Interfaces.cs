/*
 * Declares an internal sorter that orders a project by call position, and a holder of verification
 * byte arrays keyed by string.
 */
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Graphic;


using Cyvofen.Fmsc.Projects.Get;

namespace Cyvofen.Fmsc.Projects
{
    internal interface ICallPosition
    {
        void Sort(iProject project);
    }
}

namespace Cyvofen.Fmsc.Projects.Interfaces
{
    public interface IHaveVerificationCombinations
    {
        Dictionary<string, byte[]> Verifications { get; set; }
    }
}
