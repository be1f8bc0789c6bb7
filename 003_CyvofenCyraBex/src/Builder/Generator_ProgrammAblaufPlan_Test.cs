/*
 * Tests for Generator_ProgrammAblaufPlan, split into two nested test classes of the partial class.
 * The first class runs Generate against an empty project stub. Through shared instance lists it
 * sets which of three steps (input ports, app module calls, output ports) reports a build error.
 * It then expects a null module and exactly those error objects back, in step order, and in a
 * second test it checks the sequence of progress reports. The second class feeds
 * Generate_ResourceMapping a chain of stubs (project, GetCore, Resources, All) and records every
 * SetResourceMapping call. It compares the recorded calls, by position, with the expected index
 * and mapping pairs.
 */
namespace Cyvofen.CyraBex.Builder
{
    using System;
    using System.Collections.Generic;

    using NUnit.Framework;

    using Cyvofen.Core.Interfaces;
    using Cyvofen.Core.Interfaces.Enums;
    using Cyvofen.Core.Interfaces.ProjectInterfaces;
    using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;

    public partial class Generator_ProgrammAblaufPlan
    {
        public partial class Test_Generate
        {
            /// <summary>
            /// Empty project stub that inherits all behaviour from ProjectCoreStubTemplate; it is
            /// passed to Generate and as the last argument of every BuildError created here.
            /// </summary>
            private class ProjectStub : ProjectCoreStubTemplate
            {
            }

            #region Test_Fehlerkennung

            /// <summary>
            /// Record of one progress report, read back by position in Test_Generate_Fortschritt.
            /// </summary>
            private class BuildProgressMessage
            {
                public int progress { get; set; }
                public string message { get; set; }

            }
            /// <summary>
            /// Progress reports in arrival order; the progress test reads entries 0 to 3 by index,
            /// so their position is what gets checked.
            /// </summary>
            private List<BuildProgressMessage> BuildJobProgressChangedCallList = new List<BuildProgressMessage>();

            private List<byte> ProcessDevicePortsInputStubMethod_bindata = new List<byte>();
            /// <summary>
            /// Errors the input-port step is set to report; every scenario clears it first and then
            /// adds at most one error.
            /// </summary>
            private BuildErrorList ProcessDevicePortsInputStubMethod_buildErrorList = new BuildErrorList();

            private List<byte> ProcessDevicePortsOutputStubMethod_bindata = new List<byte>();
            /// <summary>
            /// Errors the output-port step is set to report; cleared at the start of every scenario
            /// like the input list.
            /// </summary>
            private BuildErrorList ProcessDevicePortsOutputStubMethod_buildErrorList = new BuildErrorList();

            private List<byte> Generate_AppModuleCallsStubMethod_bindata = new List<byte>();
            /// <summary>
            /// Errors the app-module-call step is set to report; in the expected list it sits
            /// between the input and output errors.
            /// </summary>
            private BuildErrorList Generate_AppModuleCallsStubMethod_buildErrorList = new BuildErrorList();

            private List<string> _aufrufListe = new List<string>();

            [Test()]
            public void Test_Generate_Fehlererkennung()
            {
                // One project stub is reused by all four scenarios below.
                var projektStub = new ProjectStub();

                #region setDependencyFunctions
                // Both dependency checks are replaced by delegates that return null, so the
                // expected lists in the scenarios are built only from the three step lists.
                _CheckFlagsDependency = delegate(IProjectCore theProject)
                {
                    return null;
                };
                _CheckNetsDependency = delegate(IProjectCore theProject)
                {
                    return null;
                };
                #endregion

                // The app module list stays empty; the scenarios differ only in which step list
                // holds an error.
                var appModulList = new AppModuleCallList();

                // Receives the error list of each Generate call through the out parameter and is
                // overwritten on every call.
                BuildErrorList exportErrorListZwischenspeicher;
                // Expected errors, rebuilt in every scenario by appending the input,
                // app-module-call and output lists in that order, which is the order
                // compareBuildErrorList checks.
                BuildErrorList exporterrorListSoll = new BuildErrorList();

                exporterrorListSoll.Clear();

                #region ProblemErkennungInProcssDevicePortsInput
                #region SetReturnStatus
                // Scenario 1: only the input-port step has an error.
                ProcessDevicePortsInputStubMethod_buildErrorList.Clear();
                ProcessDevicePortsInputStubMethod_buildErrorList.Add(new BuildError("Cyvofen_Id_Something", "Cyvofen_Id_someText", "anytable", 23, projektStub));
                #endregion

                exporterrorListSoll.AddRange(ProcessDevicePortsInputStubMethod_buildErrorList);

                #region SetReturnAufrufStatus
                Generate_AppModuleCallsStubMethod_buildErrorList.Clear();
                #endregion

                exporterrorListSoll.AddRange(Generate_AppModuleCallsStubMethod_buildErrorList);

                #region SetReturnAufrufStatus
                ProcessDevicePortsOutputStubMethod_buildErrorList.Clear();
                #endregion

                exporterrorListSoll.AddRange(ProcessDevicePortsOutputStubMethod_buildErrorList);

                // Generate is expected to return null when a step reported an error and to pass
                // back the arranged error objects themselves.
                IModul exportResult = Generate(projektStub, appModulList, out exportErrorListZwischenspeicher, BuildJobProgressChangedCallback);
                Assert.IsNull(exportResult, "Result ist trotz fehlern in ProcessDevicePortsInput nicht null");
                compareBuildErrorList(exporterrorListSoll, exportErrorListZwischenspeicher);
                #endregion

                #region ProblemErkennungInProcssDevicePortsOutput
                #region SetReturnStatus
                // Scenario 2: the expected list is cleared first, so the scenario 1 error does not
                // carry over; this time only the app-module-call step has an error.
                exporterrorListSoll.Clear();

                ProcessDevicePortsInputStubMethod_buildErrorList.Clear();
                exporterrorListSoll.AddRange(ProcessDevicePortsInputStubMethod_buildErrorList);
                #endregion

                #region SetReturnAufrufStatus
                Generate_AppModuleCallsStubMethod_buildErrorList.Clear();
                Generate_AppModuleCallsStubMethod_buildErrorList.Add(new BuildError("Cyvofen_id_anyid", "Cyvofen_Id_Hello", "nameofathing", 4, projektStub));
                #endregion

                exporterrorListSoll.AddRange(Generate_AppModuleCallsStubMethod_buildErrorList);

                #region SetErrorList
                ProcessDevicePortsOutputStubMethod_buildErrorList.Clear();
                #endregion
                exporterrorListSoll.AddRange(ProcessDevicePortsOutputStubMethod_buildErrorList);
                exportResult = Generate(projektStub, appModulList, out exportErrorListZwischenspeicher, BuildJobProgressChangedCallback);

                Assert.IsNull(exportResult, "Result ist trotz fehlern in ProcessDevicePortsInput nicht null");
                compareBuildErrorList(exporterrorListSoll, exportErrorListZwischenspeicher);
                #endregion

                #region ProblemErkennungInProcssDevicePortsOutput
                #region SetReturnStatus
                // Scenario 3: input and app-module-call lists are empty and only the output step
                // has an error.
                exporterrorListSoll.Clear();

                ProcessDevicePortsInputStubMethod_buildErrorList.Clear();
                exporterrorListSoll.AddRange(ProcessDevicePortsInputStubMethod_buildErrorList);
                #endregion

                #region SetReturnAufrufStatus
                Generate_AppModuleCallsStubMethod_buildErrorList.Clear();
                #endregion
                
                exporterrorListSoll.AddRange(Generate_AppModuleCallsStubMethod_buildErrorList);
                #region SetReturnAufrufStatus
                ProcessDevicePortsOutputStubMethod_buildErrorList.Clear();
                // The BuildError arguments are taken as they stand; the comparison checks object
                // identity and does not read these values.
                ProcessDevicePortsOutputStubMethod_buildErrorList.Add(new BuildError("Cyvofen_id_iamid", "Cyvofen_Id_world", "iamatable", 9, projektStub));
                #endregion
                exporterrorListSoll.AddRange(ProcessDevicePortsOutputStubMethod_buildErrorList);

                exportResult = Generate(projektStub, appModulList, out exportErrorListZwischenspeicher, BuildJobProgressChangedCallback);

                Assert.IsNull(exportResult, "Result ist trotz fehlern in ProcessDevicePortsInput nicht null");
                compareBuildErrorList(exporterrorListSoll, exportErrorListZwischenspeicher);
                #endregion

                #region ProblemErkennungMehrereFehlersätze
                #region SetReturnStatus
                // Scenario 4: again only the output step has an error.
                exporterrorListSoll.Clear();

                ProcessDevicePortsInputStubMethod_buildErrorList.Clear();
                exporterrorListSoll.AddRange(ProcessDevicePortsInputStubMethod_buildErrorList);
                #endregion

                #region SetReturnAufrufStatus
                Generate_AppModuleCallsStubMethod_buildErrorList.Clear();
                #endregion

                exporterrorListSoll.AddRange(Generate_AppModuleCallsStubMethod_buildErrorList);
                #region SetReturnAufrufStatus
                ProcessDevicePortsOutputStubMethod_buildErrorList.Clear();
                // A new BuildError instance with the same values as in scenario 3; the identity
                // check means the returned list must hold this new object and not the earlier one.
                ProcessDevicePortsOutputStubMethod_buildErrorList.Add(new BuildError("Cyvofen_id_iamid", "Cyvofen_Id_world", "iamatable", 9, projektStub));
                #endregion
                exporterrorListSoll.AddRange(ProcessDevicePortsOutputStubMethod_buildErrorList);

                exportResult = Generate(projektStub, appModulList, out exportErrorListZwischenspeicher, BuildJobProgressChangedCallback);

                Assert.IsNull(exportResult, "Result ist trotz fehlern in ProcessDevicePortsInput nicht null");
                compareBuildErrorList(exporterrorListSoll, exportErrorListZwischenspeicher);
                #endregion

            }

            /// <summary>
            /// Checks the count first and then reference identity at each position. A returned copy
            /// of an error, or the same errors in a different order, fails. Example: expected
            /// [inputError] against actual [copy of inputError] has equal counts but fails at
            /// position 0.
            /// </summary>
            private void compareBuildErrorList(BuildErrorList soll, BuildErrorList ist)
            {
                Assert.AreEqual(soll.Count, ist.Count, "Die Anzahl der Fehler in der Builderrorliste entspricht nicht den Erwartungen");
                for (int i = 0; i < soll.Count; i++)
                {
                    Assert.AreSame(soll[i], ist[i], "Es wurde nicht der erwartete Fehler an position " + i + " gefunden");
                }
            }


            #endregion

            #region Test_Fortschritt

            [Test()]
            public void Test_Generate_Fortschritt()
            {
                // The progress test uses a fresh stub and an empty module list and has no errors
                // arranged of its own.
                var projektStub = new ProjectStub();
                var appModulList = new AppModuleCallList();

                BuildErrorList errorListZwischenspeicher;
                // The returned module and error list are ignored here; only the recorded progress
                // reports are checked.
                Generate(projektStub, appModulList, out errorListZwischenspeicher, BuildJobProgressChangedCallback);


                // Four reports are expected in step order: device inputs at 5, app modules at 25,
                // device outputs at 80 and the end of generation at 100.
                Assert.AreEqual(BuildJobProgressChangedCallList[0].message, Message_ID_Progress_VerarbeiteDeviceInputs, "Falsche Message");
                Assert.AreEqual(BuildJobProgressChangedCallList[0].progress, 5, "Falscher Progress");
                
                Assert.AreEqual(BuildJobProgressChangedCallList[1].message, Message_ID_Progress_VerarbeiteAppModule, "Falsche Message");
                Assert.AreEqual(BuildJobProgressChangedCallList[1].progress, 25, "Falscher Progress");

                Assert.AreEqual(BuildJobProgressChangedCallList[2].message, Message_ID_Progress_VerarbeiteDeviceOutputs, "Falsche Message");
                Assert.AreEqual(BuildJobProgressChangedCallList[2].progress, 80, "Falscher Progress");

                Assert.AreEqual(BuildJobProgressChangedCallList[3].message, Message_ID_Progress_BeendePapGenerierung, "Falsche Message");
                Assert.AreEqual(BuildJobProgressChangedCallList[3].progress, 100, "Falscher Progress");
            }

            #endregion




        }
    }

    ///Test for ResourceMapping generation
    public partial class Generator_ProgrammAblaufPlan
    {
        /// <summary>
        /// This Test tests the generation of the resource mapping in the Generator_ProgrammAblaufPlan class
        /// </summary>
        [TestFixture()]
        public class Generate_ResourceMapping_Test
        {
            /// <summary>
            /// Project stub that serves resources through GetCore and records each
            /// SetResourceMapping call instead of applying it.
            /// </summary>
            private class ProjectStub : ProjectCoreStubTemplate
            {
                /// <summary>
                /// Created once per project stub, so GetCore returns the same object every time and
                /// the resource list reached through it stays the one the tests fill.
                /// </summary>
                private ProjectGetStub projectGetStub = new ProjectGetStub();
                public override IProjectGetCore GetCore
                {
                    get
                    {
                        return projectGetStub;
                    }
                }
                public List<MappingTestData> SetMappingStubResultList = new List<MappingTestData>();
                /// <summary>
                /// Appends each call as an Index/Mapping pair, keeping the order in which the
                /// generator made the calls.
                /// </summary>
                public override void SetResourceMapping(int Index, int Mapping)
                {
                    SetMappingStubResultList.Add(new MappingTestData(Index, Mapping));
                }
            }

            /// <summary>
            /// Middle link of the stub chain; only Resources is overridden and it returns the same
            /// resources stub every time.
            /// </summary>
            private class ProjectGetStub : ProjectGetCore_StubTemplateEmpty
            {
                public override IProjectGetResources Resources
                {
                    get
                    {
                        return resourcesStub;
                    }
                }
                private ProjectGetResourcesStub resourcesStub = new ProjectGetResourcesStub();
            }

            /// <summary>
            /// Resource collection whose All builds a new array from the list at read time, so
            /// items added before Generate_ResourceMapping runs are visible to it.
            /// </summary>
            private class ProjectGetResourcesStub : ProjectGetResourcesStubTemplateEmpty
            {
                public override IResourceItem[] All
                {
                    get
                    {
                        return ResourceItemsStubLIst.ToArray();
                    }
                }
                public List<IResourceItem> ResourceItemsStubLIst = new List<IResourceItem>();
            }

            /// <summary>
            /// Resource with an index and a type given at construction; only Index and Type are
            /// overridden.
            /// </summary>
            private class ResourceItemStub : ResourceItemStubEmpty
            {
                public ResourceItemStub(int Index, ResourceType Type)
                {
                    this.Index = Index;
                    this._Type = Type;
                }
                /// <summary>
                /// Read-only type, fixed by the constructor.
                /// </summary>
                public override ResourceType Type
                {
                    get
                    {
                        return _Type;
                    }
                }
                private ResourceType _Type;
                public override int Index
                {
                    get;
                    set;
                }
            }

            /// <summary>
            /// Index/Mapping pair used both for the expected values and for the recorded
            /// SetResourceMapping calls.
            /// </summary>
            private class MappingTestData
            {
                public MappingTestData(int Index, int Mapping)
                {
                    this.Index = Index;
                    this.Mapping = Mapping;
                }
                public int Index { get; set; }
                public int Mapping { get; set; }
            }

            /// <summary>
            /// Recreated before each test by the setup method.
            /// </summary>
            private ProjectStub project;

            /// <summary>
            /// Same list object as the resource stub's list, so adding items here changes what All
            /// returns.
            /// </summary>
            List<IResourceItem> ResourceItemsStubList;

            /// <summary>
            /// Property access to the same list reference as the field.
            /// </summary>
            public List<IResourceItem> ResourceItemsStubList1
            {
                get
                {
                    return ResourceItemsStubList;
                }
                set
                {
                    ResourceItemsStubList = value;
                }
            }

            /// <summary>
            /// NUnit runs this before each test, so each test starts with a new project, an empty
            /// resource list and no recorded mapping calls.
            /// </summary>
            [SetUp()]
            public void Generate_ResourceMapping_Test_OK1_Setup()
            {
                project = new ProjectStub();
                // Casts Resources back to the stub type to reach its list; the cast holds because
                // ProjectGetStub always returns a ProjectGetResourcesStub.
                ResourceItemsStubList = ((ProjectGetResourcesStub)project.GetCore.Resources).ResourceItemsStubLIst;
            }


            [Test()]
            public void Generate_ResourceMapping_Test_OK1()
            {
                // Mappings are expected to be counted per resource type from 0, in list order:
                // timers 1, 3 and 4 get 0, 1 and 2, and memories 2 and 5 get 0 and 1.
                List<MappingTestData> mappingTestData = new List<MappingTestData>();
                ResourceItemsStubList.Add(new ResourceItemStub(1, ResourceType.Timer));
                mappingTestData.Add(new MappingTestData(1, 0));
                ResourceItemsStubList.Add(new ResourceItemStub(2, ResourceType.Memory));
                mappingTestData.Add(new MappingTestData(2, 0));
                ResourceItemsStubList.Add(new ResourceItemStub(3, ResourceType.Timer));
                mappingTestData.Add(new MappingTestData(3, 1));
                ResourceItemsStubList.Add(new ResourceItemStub(4, ResourceType.Timer));
                mappingTestData.Add(new MappingTestData(4, 2));
                ResourceItemsStubList.Add(new ResourceItemStub(5, ResourceType.Memory));
                mappingTestData.Add(new MappingTestData(5, 1));

                // Static call whose results can only be seen through the recorded
                // SetResourceMapping calls.
                Generator_ProgrammAblaufPlan.Generate_ResourceMapping(project);
                checkMappingTestData(mappingTestData, project.SetMappingStubResultList);
            }


            [Test()]
            public void Generate_ResourceMapping_Test_OK2()
            {
                // Interleaved types: memories 1, 2 and 5 get 0, 1 and 2, and timers 3, 4, 6 and 7
                // get 0, 1, 2 and 3, so each type's counter must continue across items of the
                // other type.
                List<MappingTestData> mappingTestData = new List<MappingTestData>();
                ResourceItemsStubList.Add(new ResourceItemStub(1, ResourceType.Memory));
                mappingTestData.Add(new MappingTestData(1, 0));
                ResourceItemsStubList.Add(new ResourceItemStub(2, ResourceType.Memory));
                mappingTestData.Add(new MappingTestData(2, 1));
                ResourceItemsStubList.Add(new ResourceItemStub(3, ResourceType.Timer));
                mappingTestData.Add(new MappingTestData(3, 0));
                ResourceItemsStubList.Add(new ResourceItemStub(4, ResourceType.Timer));
                mappingTestData.Add(new MappingTestData(4, 1));
                ResourceItemsStubList.Add(new ResourceItemStub(5, ResourceType.Memory));
                mappingTestData.Add(new MappingTestData(5, 2));
                ResourceItemsStubList.Add(new ResourceItemStub(6, ResourceType.Timer));
                mappingTestData.Add(new MappingTestData(6, 2));
                ResourceItemsStubList.Add(new ResourceItemStub(7, ResourceType.Timer));
                mappingTestData.Add(new MappingTestData(7, 3));

                Generator_ProgrammAblaufPlan.Generate_ResourceMapping(project);
                checkMappingTestData(mappingTestData, project.SetMappingStubResultList);
            }


            /// <summary>
            /// Compares the count, then index and mapping at each position, so the mapping calls
            /// must come in the same order as the resources in the list.
            /// </summary>
            private void checkMappingTestData(List<MappingTestData> soll, List<MappingTestData> ist)
            {
                Assert.AreEqual(soll.Count, ist.Count, "Anzahl der Mappingvorgänge ist nicht korrekt");
                for (int i = 0; i < soll.Count; i++)
                {
                    // The loop runs over the expected count, which the count assertion has already
                    // made equal to the recorded count, so indexing the recorded list stays in
                    // range.
                    Assert.AreEqual(soll[i].Index, ist[i].Index, "Index bei Mappingvorgang " + i + " stimmt nicht mit Erwartung überein");
                    Assert.AreEqual(soll[i].Mapping, ist[i].Mapping, "Mapping bei Mappingvorgang " + i + " stimmt nicht mit Erwartung überein");
                }
            }



        }

    }


}
