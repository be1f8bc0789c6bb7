/*
 * Holds the shared state of the setCombinationMapping test fixture: a main project, a combination
 * project, the combination's active port and an expected list of integer pairs named
 * erwartetesMapping.
 */
using System.Collections.Generic;
using NUnit.Framework;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.CyraBex.Builder
{
    public partial class Generate_AppModuleCalls
    {
        [TestFixture]
        public partial class Test_setCombinationMapping
        {
            ProjectMainStub mainProjectStub;
            ProjectCombinationStub combinationProjectStub;
            ActivePortStub combinationActivePort;
            List<KeyValuePair<int, int>> erwartetesMapping;
        }
    }
}
