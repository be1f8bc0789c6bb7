/*
 * Finds combination projects by name among the CombinationProjects of the main project passed to
 * the constructor. The project is kept by reference and its collection is enumerated again on each
 * ByName call, so later additions and removals are seen. The nested NUnit fixture uses stubs whose
 * combination collection and names are plain fields, and tests a match, a miss and a removal.
 */
using System;
using System.Collections.Generic;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces;
using NUnit.Framework;

namespace Cyvofen.CyraBex.VerificationProject.Get
{
    public class VerificationGetCombinationProject : iProjectGetCombinationProject
    {
        IHaveCombinations _MainProject;

        public VerificationGetCombinationProject(IProjectCore prj)
        {
            // as yields null when prj does not implement IHaveCombinations, so ByName needs a
            // project that does.
            _MainProject = prj as IHaveCombinations;
        }
        
        /// <summary>
        /// Linear search with case-sensitive string equality: the first combination whose Name
        /// equals name is returned, otherwise null. Duplicate names resolve to the earliest one in
        /// the collection.
        /// </summary>
        public ICombinationCore ByName(string name)
        {
            foreach(ICombinationCore cOrbi in _MainProject.CombinationProjects)
            {
                if (cOrbi.Name == name)
                    return cOrbi;
            }
            return null;
        }

        public List<ICombinationCore> All()
        {
            throw new NotImplementedException();
        }

        public bool Contains(string name)
        {
            throw new NotImplementedException();
        }

        [TestFixture()]
        private class Test_VerificationGetCombinationProject
        {
            [Test()]
            public void ByName_Test()
            {
                projectMainStub project = new projectMainStub();
                VerificationGetCombinationProject uut = new VerificationGetCombinationProject(project);

                string name = "";
                // The collection is empty, so even the empty name finds nothing.
                Assert.IsNull(uut.ByName(name), "Keine Kombination erwartet");

                projectCombinationStub comb1 = new projectCombinationStub();
                comb1.Name = "combi1";
                project.CombinationProjects.Add(comb1);

                // One combination exists, but its name differs, so the loop ends without a match.
                Assert.IsNull(uut.ByName("falschername"), "Keine Kombination erwartet");

                ICombinationCore result = uut.ByName(comb1.Name);
                Assert.IsNotNull(result, "Eine Kombination wurde erwartet");
                Assert.AreSame(comb1, result, "Falsches object erhalten");

                projectCombinationStub comb2 = new projectCombinationStub();
                comb2.Name = "combi2";
                project.CombinationProjects.Add(comb2);
                result = uut.ByName(comb2.Name);
                Assert.IsNotNull(result, "Eine Kombination wurde erwartet");
                Assert.AreSame(comb2, result, "Falsches object erhalten");

                project.CombinationProjects.Remove(comb2);
                // After removal comb2 is no longer enumerated, which shows that ByName reads the
                // live collection.
                Assert.IsNull(uut.ByName(comb2.Name), "Keine Kombination erwartet");



            }

            /// <summary>
            /// Returns one fixed collection instance from CombinationProjects, so the test can add
            /// to it and the unit under test sees the same items.
            /// </summary>
            private class projectMainStub : MainCoreStubTemplate
            {
                public System.Collections.ObjectModel.ObservableCollection<ICombinationCore> _CombinationProjects = new System.Collections.ObjectModel.ObservableCollection<ICombinationCore>();
                public override System.Collections.ObjectModel.ObservableCollection<ICombinationCore> CombinationProjects
                {
                    get { return _CombinationProjects; }
                }
                public string _Name = "";
                public override string Name
                {
                    get { return _Name; }
                    set { _Name = value; }
                }
            }
            private class projectCombinationStub : CombinationCoreStubTemplate
            {
                public string _Name = "";
                public override string Name
                {
                    get { return _Name; }
                    set { _Name = value; }
                }
            }

        }
    }
}
