/*
 * Tests for the generator's net check. One test swaps the generator's static dependency delegates
 * for lambdas and checks that Generate calls the net check once with the given project and merges
 * its errors with those of the other steps. The other tests call checkNets directly on hand-built
 * projects. The stubs chain together: a ProjectStub hands out a ProjectGetStub, which hands out a
 * resource list and a connector lookup, so checkNets sees only what those stub lists hold. Each
 * direct test builds resources, groups connectors per net in TestActiveConnectorNetSummary
 * objects, and asserts on the count, order, table name, index and message id of the returned
 * errors.
 */
using System;
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Fmsc.Projects;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Build
{
    public partial class Generator_ProgrammAblaufPlan
    {
        /// <summary>
        /// Being nested in the generator class lets the tests call checkNets and assign the
        /// dependency fields by name, without a generator instance.
        /// </summary>
        [TestFixture]
        public class Test_CheckNets
        {
            #region test data structures
            /// <summary>
            /// Minimal project whose only live member is GetCore; every other member comes from the
            /// empty template.
            /// </summary>
            private class ProjectStub : ProjectCoreStubTemplateEmpty
            {
                public ProjectStub(IProjectGetCore Get)
                {
                    _Get = Get;
                }
                private IProjectGetCore _Get;
                public override IProjectGetCore GetCore
                {
                    get
                    {
                        return this._Get;
                    }
                }
            }

            /// <summary>
            /// Returns the resource and active-connector lookups given at construction; all other
            /// members of the core getter stay as in the empty template.
            /// </summary>
            private class ProjectGetStub : ProjectGetCore_StubTemplateEmpty
            {
                private IProjectGetResources _Resources;
                private iProjectGetActiveConnector _ActiveConnector;
                public ProjectGetStub(IProjectGetResources ResourcesGet, iProjectGetActiveConnector ActiveConnectorGet)
                {
                    _Resources = ResourcesGet;
                    _ActiveConnector = ActiveConnectorGet;
                }
                public override IProjectGetResources Resources
                {
                    get
                    {
                        return _Resources;
                    }
                }
                public override iProjectGetActiveConnector ActiveConnector
                {
                    get
                    {
                        return _ActiveConnector;
                    }
                }
            }
            /// <summary>
            /// All returns a fresh array built from All_Test on every read, so the order in which a
            /// test adds items is the order checkNets receives them.
            /// </summary>
            private class ProjecGetResourcesStub : ProjectGetResourcesStubTemplateEmpty
            {
                public List<IResourceItem> All_Test = new List<IResourceItem>();
                public override IResourceItem[] All
                {
                    get
                    {
                        return All_Test.ToArray();
                    }
                }
            }

            /// <summary>
            /// In the tests, items with BindIndex 0 and an empty BindTableName are the ones the
            /// expected errors point to (indexes 2, 5 and 6), while bound items never show up in
            /// results.
            /// </summary>
            private class ResourceItemStub : ResourceItemStubEmpty
            {
                /// <summary>
                /// Public field behind the read-only Index override, so tests set the index only
                /// through the constructor.
                /// </summary>
                public int _Index;

                public ResourceItemStub(int Index, int BindIndex, string BindTableName)
                {
                    this.BindIndex = BindIndex;
                    this.BindTableName = BindTableName;
                    this._Index = Index;
                }
                public override int BindIndex { get; set; }
                public override string BindTableName { get; set; }
                public override int Index
                {
                    get
                    {
                        return _Index;
                    }
                }
            }

            /// <summary>
            /// WithNet does a linear search and returns the list of the first summary with a
            /// matching net, not a copy; with no match it returns a new empty list, which is how a
            /// net with no connectors is simulated.
            /// </summary>
            private class ProjectGetActiveConnectorStub : ProjectGetActiveConnenctorStubTemplateEmpty
            {
                public List<TestActiveConnectorNetSummary> Test_NetSummarys = new List<TestActiveConnectorNetSummary>();
                public override List<iActiveConnector> WithNet(int net)
                {
                    foreach (TestActiveConnectorNetSummary ia in this.Test_NetSummarys)
                    {
                        if (ia.Net == net)
                        {
                            return ia.List;
                        }
                    }
                    return new List<iActiveConnector>();
                }
            }

            /// <summary>
            /// Pairs a net number with the connectors that WithNet should report for it.
            /// </summary>
            private class TestActiveConnectorNetSummary
            {
                public int Net;
                public List<iActiveConnector> List = new List<iActiveConnector>();

                public TestActiveConnectorNetSummary(int Net)
                {
                    this.Net = Net;
                }
            }

            /// <summary>
            /// Net is settable, but Is_Source is fixed by the constructor, so whether a connector
            /// is a source is decided once per stub.
            /// </summary>
            private class ActiveConnectorStub : ActiveConnectorStubTemplate
            {
                private bool _IsSource;
                public ActiveConnectorStub(int Net, bool IsSource)
                {
                    this.Net = Net;
                    this._IsSource = IsSource;
                }

                public override int Net { get; set; }
                public override bool Is_Source
                {
                    get
                    {
                        return _IsSource;
                    }
                }
            }




            #endregion
            /// <summary>
            /// Checks how Generate uses _CheckNetsDependency: it must be called exactly once, with
            /// the same project object, and its errors must end up in the result.
            /// </summary>
            [Test]
            public void Test_CheckNetsIsCalled()
            {
                // Assigned by Generate through the out parameter.
                BuildErrorList res = null;
                #region Mock function
                int callCounter = 0;
                IProjectCore prj = null;

                // These assignments replace static dependency fields of the generator, so they
                // stay in place after this test ends because none are reset here.
                _CheckFlagsDependency = (IProjectCore project) =>
                {
                    return null;
                };
                _Process_DevicePortsInput_Dependency =
                (IProjectCore project, List<byte> bindata, BuildErrorList list, BuildJobProgressChanged changed) =>
                {
                    // Confirms that Generate passes a list into the input step. The one error
                    // added here plus the one from the net check make the expected total of 2.
                    Assert.IsNotNull(list, "BuildErrorList darf nicht null sein");
                    list.Add(new Errors.BuildError("r", "r1", "r2", 0, project));

                };
                _Process_DevicePortsOutput_Dependency =
                (IProjectCore param0, List<byte> param1, BuildErrorList param2, BuildJobProgressChanged param3) =>
                {
                };
                _Generate_ResourceMapping_Dependency =
                (IProjectCore param0) =>
                {
                };
                _Generate_AppModuleCallsDependency =
                (IProjectCore param0, List<byte> param1, BuildErrorList param2, AppModuleCallList param3) =>
                {
                };
                _CheckAppModulesDependency =
                (IProjectCore param0) =>
                {
                    return null;
                };


                // No-op progress callback, passed to Generate so it has a non-null delegate to
                // report to.
                BuildJobProgressChanged changed =
                (int param0, string param1) =>
                {
                };

                // Records the project it receives and counts calls, then returns a single error so
                // that its result can be traced into res.
                Generator_ProgrammAblaufPlan._CheckNetsDependency = (IProjectCore project) =>
                {
                    prj = project;
                    callCounter++;
                    BuildErrorList res1 = new BuildErrorList();
                    res1.Add(new Errors.BuildError("t", "t1", "t2", 1, project));
                    return res1;
                };
                #endregion
                // An empty template project is enough, because every step that would read project
                // data has been replaced above.
                ProjectCoreStubTemplateEmpty prjSource = new ProjectCoreStubTemplateEmpty();
                // The second argument is passed as null.
                Generator_ProgrammAblaufPlan.Generate(prjSource, null, out res, changed);
                //must call the dependency
                Assert.AreEqual(1, callCounter, "Falsche Anzahl Aufrufe von _CheckNetsDependency während Generate");
                //check if the data is as expacted.
                Assert.AreEqual(2, res.Count, "Falsche Anzahl an Fehlern");
                // AreSame checks reference identity, so Generate must forward the very object it
                // was given.
                Assert.AreSame(prjSource, prj, "es wurde nicht mit dem korrekten projekt gearbeitet");

            }
            /// <summary>
            /// Baseline: both unbound resources (2 and 5) have a net with five connectors, exactly
            /// one of which is a source, and no error is expected.
            /// </summary>
            [Test]
            public void Test_CheckNets_Ok()
            {
                ProjecGetResourcesStub Res = new ProjecGetResourcesStub();
                Res.All_Test.Add(new ResourceItemStub(1, 12, "a Table Name"));
                // BindIndex 0 with an empty table name marks this entry as unbound, like entry 5.
                Res.All_Test.Add(new ResourceItemStub(2, 0, string.Empty));
                Res.All_Test.Add(new ResourceItemStub(3, 65, "ActivePorts"));
                Res.All_Test.Add(new ResourceItemStub(4, 25, "PassivePorts"));
                Res.All_Test.Add(new ResourceItemStub(5, 0, string.Empty));
                ProjectGetActiveConnectorStub Conn = new ProjectGetActiveConnectorStub();

                // Net 2: five connectors, only the third of them a source.
                TestActiveConnectorNetSummary NetConnector1 = new TestActiveConnectorNetSummary(2);
                NetConnector1.List.Add(new ActiveConnectorStub(2, false));
                NetConnector1.List.Add(new ActiveConnectorStub(2, false));
                NetConnector1.List.Add(new ActiveConnectorStub(2, true));
                NetConnector1.List.Add(new ActiveConnectorStub(2, false));
                NetConnector1.List.Add(new ActiveConnectorStub(2, false));
                Conn.Test_NetSummarys.Add(NetConnector1);

                TestActiveConnectorNetSummary NetConnector2 = new TestActiveConnectorNetSummary(5);
                NetConnector2.List.Add(new ActiveConnectorStub(5, true));
                NetConnector2.List.Add(new ActiveConnectorStub(5, false));
                NetConnector2.List.Add(new ActiveConnectorStub(5, false));
                NetConnector2.List.Add(new ActiveConnectorStub(5, false));
                NetConnector2.List.Add(new ActiveConnectorStub(5, false));
                Conn.Test_NetSummarys.Add(NetConnector2);


                IProjectCore prj = new ProjectStub(new ProjectGetStub(Res, Conn));

                BuildErrorList res = checkNets(prj);

                // With no findings, the expected result is null rather than an empty list.
                Assert.IsNull(res, "es wurden fehler gemeldet die nicht exisitieren");
            }

            /// <summary>
            /// Same data as the baseline except that net 5 has five connectors and no source, so
            /// exactly one NoSource error for index 5 is expected, while net 2 stays silent.
            /// </summary>
            [Test]
            public void Test_CheckNets_NetsWithoutSource()
            {
                ProjecGetResourcesStub Res = new ProjecGetResourcesStub();
                Res.All_Test.Add(new ResourceItemStub(1, 12, "a Table Name"));
                Res.All_Test.Add(new ResourceItemStub(2, 0, string.Empty));
                Res.All_Test.Add(new ResourceItemStub(3, 65, "ActivePorts"));
                Res.All_Test.Add(new ResourceItemStub(4, 25, "PassivePorts"));
                Res.All_Test.Add(new ResourceItemStub(5, 0, string.Empty));
                ProjectGetActiveConnectorStub Conn = new ProjectGetActiveConnectorStub();

                TestActiveConnectorNetSummary NetConnector1 = new TestActiveConnectorNetSummary(2);
                NetConnector1.List.Add(new ActiveConnectorStub(2, false));
                NetConnector1.List.Add(new ActiveConnectorStub(2, false));
                NetConnector1.List.Add(new ActiveConnectorStub(2, true));
                NetConnector1.List.Add(new ActiveConnectorStub(2, false));
                NetConnector1.List.Add(new ActiveConnectorStub(2, false));
                Conn.Test_NetSummarys.Add(NetConnector1);
                //find the problem !!!!! there are not sources in thes net
                TestActiveConnectorNetSummary NetConnector2 = new TestActiveConnectorNetSummary(5);
                NetConnector2.List.Add(new ActiveConnectorStub(5, false));
                NetConnector2.List.Add(new ActiveConnectorStub(5, false));
                NetConnector2.List.Add(new ActiveConnectorStub(5, false));
                NetConnector2.List.Add(new ActiveConnectorStub(5, false));
                NetConnector2.List.Add(new ActiveConnectorStub(5, false));
                Conn.Test_NetSummarys.Add(NetConnector2);


                IProjectCore prj = new ProjectStub(new ProjectGetStub(Res, Conn));

                BuildErrorList res = checkNets(prj);

                // Only net 5 is faulty; net 2 with its single source must not add an entry.
                Assert.AreEqual(1, res.Count, "nicht die richtige Anzahl von buildfehlern genereiert");
                // The expected table name is read from a newly constructed ResourcesDataTable, so
                // errors point into the resources table rather than at a connector.
                Assert.AreEqual(new ProjectDataSet.ResourcesDataTable().TableName, res[0].ObjectTableName);
                Assert.AreEqual(5, res[0].ObjectIndex, "falsche Netznummer geliefert");
                Assert.AreEqual("Cyvofen_Id_BuildError_CheckNets_NoSource", res[0].MessageId, "falsche Error Message ID geliefert");
            }

            /// <summary>
            /// Adds unbound resource 6 and gives net 5 two sources and net 6 three; both must
            /// report MoreSources, so any count above one counts as too many.
            /// </summary>
            [Test]
            public void Test_CheckNets_NetsMoreSource()
            {
                ProjecGetResourcesStub Res = new ProjecGetResourcesStub();
                Res.All_Test.Add(new ResourceItemStub(1, 12, "a Table Name"));
                Res.All_Test.Add(new ResourceItemStub(2, 0, string.Empty));
                Res.All_Test.Add(new ResourceItemStub(3, 65, "ActivePorts"));
                Res.All_Test.Add(new ResourceItemStub(4, 25, "PassivePorts"));
                Res.All_Test.Add(new ResourceItemStub(5, 0, string.Empty));
                // Extra unbound entry so that a third net, 6, is checked.
                Res.All_Test.Add(new ResourceItemStub(6, 0, string.Empty));
                ProjectGetActiveConnectorStub Conn = new ProjectGetActiveConnectorStub();

                TestActiveConnectorNetSummary NetConnector1 = new TestActiveConnectorNetSummary(2);
                NetConnector1.List.Add(new ActiveConnectorStub(2, false));
                NetConnector1.List.Add(new ActiveConnectorStub(2, false));
                NetConnector1.List.Add(new ActiveConnectorStub(2, true));
                NetConnector1.List.Add(new ActiveConnectorStub(2, false));
                NetConnector1.List.Add(new ActiveConnectorStub(2, false));
                Conn.Test_NetSummarys.Add(NetConnector1);
                // Net 5: the first and fourth connectors are sources, two in all.
                TestActiveConnectorNetSummary NetConnector2 = new TestActiveConnectorNetSummary(5);
                NetConnector2.List.Add(new ActiveConnectorStub(5, true));
                NetConnector2.List.Add(new ActiveConnectorStub(5, false));
                NetConnector2.List.Add(new ActiveConnectorStub(5, false));
                NetConnector2.List.Add(new ActiveConnectorStub(5, true));
                NetConnector2.List.Add(new ActiveConnectorStub(5, false));
                Conn.Test_NetSummarys.Add(NetConnector2);
                // Net 6: the first, second and fifth connectors are sources, three in all.
                TestActiveConnectorNetSummary NetConnector3 = new TestActiveConnectorNetSummary(6);
                NetConnector3.List.Add(new ActiveConnectorStub(6, true));
                NetConnector3.List.Add(new ActiveConnectorStub(6, true));
                NetConnector3.List.Add(new ActiveConnectorStub(6, false));
                NetConnector3.List.Add(new ActiveConnectorStub(6, false));
                NetConnector3.List.Add(new ActiveConnectorStub(6, true));
                Conn.Test_NetSummarys.Add(NetConnector3);


                IProjectCore prj = new ProjectStub(new ProjectGetStub(Res, Conn));

                BuildErrorList res = checkNets(prj);
                // The errors are expected in resource order, net 5 before net 6, matching the
                // order of All_Test.
                Assert.AreEqual(2, res.Count, "nicht die richtige Anzahl von buildfehlern genereiert");
                Assert.AreEqual(new ProjectDataSet.ResourcesDataTable().TableName, res[0].ObjectTableName);
                Assert.AreEqual(5, res[0].ObjectIndex, "falsche Netznummer geliefert");
                Assert.AreEqual("Cyvofen_Id_BuildError_CheckNets_MoreSources", res[0].MessageId, "falsche Error Message ID geliefert");
                Assert.AreEqual(new ProjectDataSet.ResourcesDataTable().TableName, res[1].ObjectTableName);
                Assert.AreEqual(6, res[1].ObjectIndex, "falsche Netznummer geliefert");
                Assert.AreEqual("Cyvofen_Id_BuildError_CheckNets_MoreSources", res[1].MessageId, "falsche Error Message ID geliefert");

            }

            /// <summary>
            /// Resource 6 is unbound, but no summary is registered for net 6, so WithNet(6) returns
            /// an empty list. The expected error is NoConnectors rather than NoSource, so an empty
            /// net must be reported as such.
            /// </summary>
            [Test]
            public void Test_CheckNets_NetsWithoutConnectors()
            {
                ProjecGetResourcesStub Res = new ProjecGetResourcesStub();
                Res.All_Test.Add(new ResourceItemStub(1, 12, "a Table Name"));
                Res.All_Test.Add(new ResourceItemStub(2, 0, string.Empty));
                Res.All_Test.Add(new ResourceItemStub(3, 65, "ActivePorts"));
                Res.All_Test.Add(new ResourceItemStub(4, 25, "PassivePorts"));
                Res.All_Test.Add(new ResourceItemStub(5, 0, string.Empty));
                Res.All_Test.Add(new ResourceItemStub(6, 0, string.Empty));
                ProjectGetActiveConnectorStub Conn = new ProjectGetActiveConnectorStub();

                TestActiveConnectorNetSummary NetConnector1 = new TestActiveConnectorNetSummary(2);
                NetConnector1.List.Add(new ActiveConnectorStub(2, false));
                NetConnector1.List.Add(new ActiveConnectorStub(2, false));
                NetConnector1.List.Add(new ActiveConnectorStub(2, true));
                NetConnector1.List.Add(new ActiveConnectorStub(2, false));
                NetConnector1.List.Add(new ActiveConnectorStub(2, false));
                Conn.Test_NetSummarys.Add(NetConnector1);
                // Net 5 has exactly one source and so adds no error; net 2 is likewise valid.
                TestActiveConnectorNetSummary NetConnector2 = new TestActiveConnectorNetSummary(5);
                NetConnector2.List.Add(new ActiveConnectorStub(5, true));
                NetConnector2.List.Add(new ActiveConnectorStub(5, false));
                NetConnector2.List.Add(new ActiveConnectorStub(5, false));
                NetConnector2.List.Add(new ActiveConnectorStub(5, false));
                NetConnector2.List.Add(new ActiveConnectorStub(5, false));
                Conn.Test_NetSummarys.Add(NetConnector2);

                // The project chain is built the same way as in the other direct tests.
                IProjectCore prj = new ProjectStub(new ProjectGetStub(Res, Conn));

                BuildErrorList res = checkNets(prj);

                Assert.AreEqual(1, res.Count, "nicht die richtige Anzahl von buildfehlern genereiert");
                Assert.AreEqual(new ProjectDataSet.ResourcesDataTable().TableName, res[0].ObjectTableName);
                // The single error must carry net 6, the resource with no registered connectors.
                Assert.AreEqual(6, res[0].ObjectIndex, "falsche Netznummer geliefert");
                Assert.AreEqual("Cyvofen_Id_BuildError_CheckNets_NoConnectors", res[0].MessageId, "falsche Error Message ID geliefert");
            }
        }
    }
}
