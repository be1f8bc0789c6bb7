/*
 * Checks, with NUnit, how the program-flow generator uses its app-module check, both inside
 * Generate and on its own. The first two tests replace each dependency delegate that Generate goes
 * through with a local stub, run Generate on a MainProjectStub, and then inspect what the stubs
 * recorded: which project reached the app-module check, how often, and where it falls among the
 * recorded calls. The last two tests call checkAppModules directly on hand-built project stubs.
 * They compare the returned BuildErrorList field by field against expected BuildError objects.
 * Each Generate test assigns all seven delegates itself before running.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cyvofen.Core;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;

using NUnit.Framework;
using Cyvofen.Fmsc.Build.Errors;
using Cyvofen.Fmsc.BaseObjects;


namespace Cyvofen.Fmsc.Build
{
    public partial class Generator_ProgrammAblaufPlan
    {

        [TestFixture]
        public partial class Test_CheckAppModules
        {
            /// <summary>
            /// Verifies that Generate hands its project to the app-module check exactly once; every
            /// other dependency is silenced so only that call is observed.
            /// </summary>
            [Test]
            public void Test_CheckAppModules_IsCalled()
            {
                // Receives Generate's out result; its value is not asserted in this test.
                BuildErrorList buildErrors = null;
                // Counts entries into the app-module stub; the test expects it to end at 1.
                int functionCallsCounter = 0;

                // Each assignment below replaces a dependency with a body that does nothing, so
                // Generate can run on a bare stub project without real resource, port or module
                // processing.
                _Generate_ResourceMapping_Dependency = delegate(IProjectCore param0)
                {
                    //tue nix
                };

                _Process_DevicePortsInput_Dependency = delegate(IProjectCore param0, List<byte> param1, BuildErrorList param2, BuildJobProgressChanged param3)
                {
                    //tue nix
                };

                _Generate_AppModuleCallsDependency = delegate(IProjectCore param0, List<byte> param1, BuildErrorList param2, AppModuleCallList param3)
                {
                    //tue nix
                };

                _Process_DevicePortsOutput_Dependency = delegate(IProjectCore param0, List<byte> param1, BuildErrorList param2, BuildJobProgressChanged param3)
                {
                    //tue nix
                };

                // The two check stubs must return a value; they return null, and nothing in this
                // test inspects it.
                _CheckNetsDependency = delegate(IProjectCore param0)
                {
                    return null;
                };

                _CheckFlagsDependency = delegate(IProjectCore param0)
                {
                    return null;
                };

                // Progress callback handed to Generate; it ignores every report.
                BuildJobProgressChanged buildJobProgress = delegate(int param0, string param1)
                {
                    // tuhe nix
                };


                // Captures the project argument seen by the stub, so it can be compared by
                // reference with the one given to Generate.
                Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore project = null;
                _CheckAppModulesDependency = delegate(Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore paramProject)
                {
                    project = paramProject;
                    functionCallsCounter++;
                    // A fresh empty list is returned here, whereas the stub in the call-order test
                    // returns null.
                    return new BuildErrorList();
                };

                

                MainProjectStub projectStub = new MainProjectStub();
                
                // Null is passed as the second argument; buildErrors comes back through the out
                // parameter.
                Generate(projectStub, null, out buildErrors, buildJobProgress);

                // AreSame checks identity, so a copied or wrapped project would fail even if it
                // were equal.
                Assert.AreSame(projectStub, project);

                Assert.AreEqual(1, functionCallsCounter, "Falsche Anzahl an Aurufen von 'CheckAppModules(...)' innerhalb von 'Generate(...)' ermittelt.");
               
            }

            /// <summary>
            /// Verifies where the app-module check runs within Generate: every stubbed dependency
            /// appends its own name to one shared list, which records the order of calls.
            /// </summary>
            [Test]
            public void Test_CheckAppModules_CallOrder()
            {
                // Filled in call order by the seven recording stubs below; the progress callback
                // adds nothing to it.
                List<string> callOrder = new List<string>();
                BuildErrorList buildErrors = null;

                _Generate_ResourceMapping_Dependency = delegate(IProjectCore param0)
                {
                    callOrder.Add("_Generate_ResourceMapping_Dependency");
                };

                _Process_DevicePortsInput_Dependency = delegate(IProjectCore param0, List<byte> param1, BuildErrorList param2, BuildJobProgressChanged param3)
                {
                    callOrder.Add("_Process_DevicePortsInput_Dependency");
                };

                _Generate_AppModuleCallsDependency = delegate(IProjectCore param0, List<byte> param1, BuildErrorList param2, AppModuleCallList param3)
                {
                    callOrder.Add("_Generate_AppModuleCallsDependency");
                };

                _Process_DevicePortsOutput_Dependency = delegate(IProjectCore param0, List<byte> param1, BuildErrorList param2, BuildJobProgressChanged param3)
                {
                    callOrder.Add("_Process_DevicePortsOutput_Dependency");
                };

                // These check stubs record themselves and return null, the same as the app-module
                // stub further down.
                _CheckNetsDependency = delegate(IProjectCore param0)
                {
                    callOrder.Add("_CheckNetsDependency");
                    return null;
                };

                _CheckFlagsDependency = delegate(IProjectCore param0)
                {
                    callOrder.Add("_CheckFlagsDependency");
                    return null;
                };

                BuildJobProgressChanged buildJobProgress = delegate(int param0, string param1)
                {
                    // nichts tun;
                };

                Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore project = null;
                _CheckAppModulesDependency = delegate(IProjectCore paramProject)
                {
                    project = paramProject;
                    callOrder.Add("_CheckAppModulesDependency");
                    return null;
                };

                MainProjectStub projectStub = new MainProjectStub();

                Generate(projectStub, null, out buildErrors, buildJobProgress);

                Assert.AreSame(projectStub, project);
                // With one call to each of the seven recording delegates, the list holds seven
                // entries.
                Assert.AreEqual(7, callOrder.Count, "Falsche Anzahl an delegate-Calls innerhalb von 'Generate(...)' ermittelt");
                // Index 6 is the last of seven, so the app-module check must run after all the
                // other recorded dependencies; the relative order of the other six is not checked.
                Assert.AreEqual("_CheckAppModulesDependency", callOrder[6], "Der delegate-Call von 'CheckAppModules(...)' steht an der falschen Position");

            }

            /// <summary>
            /// Covers a main project with nothing added to its active-port stub and no combination
            /// projects configured: the check must return exactly one empty-main-project error.
            /// </summary>
            [Test]
            public void Test_CheckAppModules_TestCase_1_()
            {
                // Nothing is added to MockAll here, unlike the main project in test case 2.
                ProjectGetActivePortStub projectGetActivePortStub = new ProjectGetActivePortStub();
                ProjectGetStub projectGetStub = new ProjectGetStub() { MockGetActivePort = projectGetActivePortStub };
                // The stubs are chained from main project to GetCore to the active-port getter,
                // the path the check must follow to reach All().
                MainProjectStub mainProject = new MainProjectStub() { MockGetCore = projectGetStub };

                // Reference error built with the same constructor the check is expected to use;
                // only its fields are compared below, not the object itself.
                IBuildError checkAppModulesEmptyMainError = new BuildError(string.Empty, "Cyvofen_Id_BuildError_CheckAppModules_EmptyMainProject", string.Empty, 0, mainProject);
               

                BuildErrorList checkAppModulesResult = null;

                // Calls the check directly, without Generate or any of the dependency delegates.
                checkAppModulesResult = checkAppModules(mainProject);

                // Both flags must be true: the check has to read the main project's active ports
                // and its combination projects.
                Assert.IsTrue(projectGetActivePortStub.IsMethodCalled_All, "Die Methode MainProject.Get.ActivePort.All() wurde nicht aufgerufen");
                Assert.IsTrue(mainProject.IsPropertyCalled_CombinationProjects, "Die Property MainProject.CombinationProjects wurde nicht abgefragt");

                Assert.AreEqual(1, checkAppModulesResult.Count, "Falsche Anzahl an zurückgelieferten BuildErrors");
                Assert.AreEqual(checkAppModulesEmptyMainError.Id, checkAppModulesResult[0].Id, "Falsche BuildError.Id");
                Assert.AreEqual(checkAppModulesEmptyMainError.MessageId, checkAppModulesResult[0].MessageId, "Falsche BuildError.MessageId");
                Assert.AreEqual(checkAppModulesEmptyMainError.ObjectTableName, checkAppModulesResult[0].ObjectTableName, "Falscher BuildError.ObjectTableName");
                Assert.AreEqual(checkAppModulesEmptyMainError.ObjectIndex, checkAppModulesResult[0].ObjectIndex, "Falscher BuildError.ObjectIndex");
                // The error must point at the very mainProject instance that was passed in.
                Assert.AreSame(checkAppModulesEmptyMainError.Project, checkAppModulesResult[0].Project, "Falsches Project referenziert");

            }

            /// <summary>
            /// Covers one combination project named Comb, with no active ports of its own, under a
            /// main project that has two active ports. Two errors about the combination are
            /// expected, in a fixed order.
            /// </summary>
            [Test]
            public void Test_CheckAppModules_TestCase_2_()
            {
                // The check must pass this name to OfCombinationProject when it looks up the main
                // project's ports for this combination.
                string CombinationName = "Comb";

                ProjectGetActivePortStub combProjectGetActivePortStub = new ProjectGetActivePortStub();
                ProjectGetStub projectGetStub = new ProjectGetStub() { MockGetActivePort = combProjectGetActivePortStub };
                CombinationProjectStub combProjectStub = new CombinationProjectStub() { Name = CombinationName, MockGetCore = projectGetStub };

                ObservableCollection<ICombinationCore> combProjects = new ObservableCollection<ICombinationCore>();
                combProjects.Add(combProjectStub);

                ProjectGetActivePortStub mainProjectGetActivePortStub = new ProjectGetActivePortStub();
                // Two ActivePortStub entries give the main project a non-empty port list, so the
                // empty-main-project error from test case 1 is not expected here.
                mainProjectGetActivePortStub.MockAll.Add(new ActivePortStub());
                mainProjectGetActivePortStub.MockAll.Add(new ActivePortStub());

                ProjectGetStub mainProjectGetStub = new ProjectGetStub() { MockGetActivePort = mainProjectGetActivePortStub };

                // The main project links both its port getter and the combination list holding
                // combProjectStub.
                MainProjectStub mainProject = new MainProjectStub() { MockGetCore = mainProjectGetStub, MockCombinationProjects = combProjects };
                
                
                // Both expected errors refer to combProjectStub, not to the main project.
                IBuildError checkAppModulesCombNotUsed = new BuildError(string.Empty, "Cyvofen_Id_BuildError_CheckAppModules_CombinationNotUsed", string.Empty, 0, combProjectStub);
                IBuildError checkAppModulesEmptyCombError = new BuildError(string.Empty, "Cyvofen_Id_BuildError_CheckAppModules_EmptyCombinationProject", string.Empty, 0, combProjectStub);

                
                
                // The order of adding sets the expected order: the not-used error first, then the
                // empty-combination error.
                BuildErrorList expectedCheckAppModulesResult = new BuildErrorList();
                expectedCheckAppModulesResult.Add(checkAppModulesCombNotUsed);
                expectedCheckAppModulesResult.Add(checkAppModulesEmptyCombError);

                BuildErrorList checkAppModulesResult = null;

                checkAppModulesResult = checkAppModules(mainProject);

                Assert.IsTrue(mainProjectGetActivePortStub.IsMethodCalled_All, "Die Methode MainProject.Get.ActivePort.All() wurde nicht aufgerufen");
                Assert.IsTrue(mainProject.IsPropertyCalled_CombinationProjects, "Die Property MainProject.CombinationProjects wurde nicht abgefragt");

                // Besides calling All(), the check must ask the main project's getter for the
                // ports belonging to the combination, by name.
                Assert.IsTrue(mainProjectGetActivePortStub.IsMethodCalled_OfCombinationProject, "Die Methode MainProject.Get.ActivePort.OfCombinationProject() wurde nicht aufgerufen");
                Assert.AreEqual(CombinationName, mainProjectGetActivePortStub.SearchedCombinationName, "Es wurde nach dem falschen CombinationName gefragt");

                // The combination's own getter must also be queried for its ports.
                Assert.IsTrue(combProjectGetActivePortStub.IsMethodCalled_All, "Die Methode CombinationProject.Get.ActivePort.All() wurde nicht aufgerufen");

                Assert.AreEqual(expectedCheckAppModulesResult.Count, checkAppModulesResult.Count, "Falsche Anzahl an zurückgelieferten BuildErrors");
                // Results are compared index by index, so the two errors must appear in this
                // order; each is matched on Id, MessageId, ObjectTableName, ObjectIndex and the
                // referenced project.
                for (int i = 0; i < expectedCheckAppModulesResult.Count; i++)
                {
                    Assert.AreEqual(expectedCheckAppModulesResult[i].Id, checkAppModulesResult[i].Id, "Falsche BuildError.Id");
                    Assert.AreEqual(expectedCheckAppModulesResult[i].MessageId, checkAppModulesResult[i].MessageId, "Falsche BuildError.MessageId");
                    Assert.AreEqual(expectedCheckAppModulesResult[i].ObjectTableName, checkAppModulesResult[i].ObjectTableName, "Falscher BuildError.ObjectTableName");
                    Assert.AreEqual(expectedCheckAppModulesResult[i].ObjectIndex, checkAppModulesResult[i].ObjectIndex, "Falscher BuildError.ObjectIndex");
                    Assert.AreSame(expectedCheckAppModulesResult[i].Project, checkAppModulesResult[i].Project, "Falsches Project referenziert");
                }
            }
        }
    }
}
