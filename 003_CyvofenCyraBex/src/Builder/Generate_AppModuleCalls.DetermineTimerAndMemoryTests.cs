/*
 * Checks how determineTimer and determineMemory turn a port's resources into handover entries.
 * Each test puts resource requests on a caller stub and resource items bound to the same port into
 * the list the project stub returns from ByBindingAndType. It then calls the method and compares
 * the result with an expected list. When an item's var1 and var2 match a request, the item yields
 * two entries: one at var1 with direction Output and one at var2 with direction Input, both
 * carrying var3. The tests also require exactly one ByBindingAndType query per call, keyed by the
 * port's Index and TableName and by the requested resource type. They cover three more cases: an
 * item with no matching request produces a build error, null lists produce an empty result, and
 * memory behaves like timer.
 */
using System;
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.CyraBex.Application;
using NUnit.Framework;

namespace Cyvofen.CyraBex.Builder
{
    public partial class Generate_AppModuleCalls
    {
        partial class Test_determine
        {
            /// <summary>
            /// Three timer requests on port 5, each matched by one item with the same var1 and
            /// var2, so six entries are expected and no error.
            /// </summary>
            [Test]
            public void Test_determine_timer_OK1()
            {
                IHandoverData[] eHandoverData;
                List<IHandoverData> allHandoverData = new List<IHandoverData>();
                BuildErrorList allBuildErrors = new BuildErrorList();

                ProjectStub project = new ProjectStub();
                List<IResourceItem> resourceItems = project.GetStub.ResourcesStub.ResourceItemList_ByBindingAndType_Test;  // Simulation der Rückgabe einer Resource-Liste
                ActivePortStub activePortStub = new ActivePortStub()
                {
                    Index = 5,
                    TableName = "ActivePorts"
                };
                // The requests in ResourcesListTest are what determineTimer must find a matching
                // item for. Every item added below has its own request here.
                BaseAppModuleStub caller = new BaseAppModuleStub();
                
                #region (0, 0) -> (8, 1)
                caller.ResourcesListTest.Add(
                    new ResourceRequestStub(ResourceType.Timer, 8, 5)
                );
                resourceItems.Add(
                    new ResourceItemStub(
                        6,          // id
                        8,          // var1
                        5,          // var2
                        1,          // var3
                        ResourceType.Timer,
                        activePortStub.TableName,
                        activePortStub.Index));
                // Item 6 has var1 8, var2 5 and var3 1, so it gives (8, 1, Output) and (5, 1,
                // Input). The request's two numbers pick the item, and the item's var3 becomes the
                // second value of both entries.
                allHandoverData.Add(
                    new HandoverDataTimerStub(8, 1, DataDirection.Output));
                allHandoverData.Add(
                    new HandoverDataTimerStub(5, 1, DataDirection.Input));
                #endregion

                #region (0, 1) -> (12, 16)
                caller.ResourcesListTest.Add(
                    new ResourceRequestStub(ResourceType.Timer, 12, 1)
                );
                resourceItems.Add(
                    new ResourceItemStub(
                        4,          // id
                        12,         // var1
                        1,          // var2
                        16,         // var3
                        ResourceType.Timer,
                        activePortStub.TableName,
                        activePortStub.Index));
                // Item 4 has var1 12, var2 1 and var3 16, so the pair is (12, 16, Output) and (1,
                // 16, Input).
                allHandoverData.Add(
                    new HandoverDataTimerStub(12, 16, DataDirection.Output));
                allHandoverData.Add(
                    new HandoverDataTimerStub(1, 16, DataDirection.Input));
                #endregion
                
                #region (0, 1) -> (5, 2)
                // var1 and var2 are both 5, so the two expected entries share address 5 and differ
                // only in direction. Two entries at one address must both be kept.
                caller.ResourcesListTest.Add(
                    new ResourceRequestStub(ResourceType.Timer, 5, 5)
                );
                resourceItems.Add(
                    new ResourceItemStub(
                        7,          // id
                        5,          // var1
                        5,          // var2
                        2,          // var3
                        ResourceType.Timer,
                        activePortStub.TableName,
                        activePortStub.Index));
                allHandoverData.Add(
                    new HandoverDataTimerStub(5, 2, DataDirection.Output));
                allHandoverData.Add(
                    new HandoverDataTimerStub(5, 2, DataDirection.Input));
                #endregion

                // Memory is passed here, not Timer. The later check that the recorded type equals
                // Timer therefore only passes if determineTimer itself asked for Timer.
                project.GetStub.ResourcesStub.ByBindingAndType_Reset(ResourceType.Memory);
                // Problems go into allBuildErrors instead of being thrown, which is why the error
                // count is checked after the call.
                eHandoverData = Generate_AppModuleCalls.determineTimer(project, caller, activePortStub, allBuildErrors);

                compareHandoverData(eHandoverData, allHandoverData);

                Assert.AreEqual(0, allBuildErrors.Count, "Es wurden fälschlicherweise Fehler gemeldet");
                // The caller has three requests, yet one query for the whole port must be enough.
                // A query per request would make this count 3.
                Assert.AreEqual(1, project.GetStub.ResourcesStub.ByBindingAndType_CallCount, "ByBindingAndType wurde nicht genau 1mal aufgerufen");
                // The query must use the port's own Index and TableName. The same values are set
                // on every item, which binds the items to this port.
                Assert.AreEqual(activePortStub.Index, project.GetStub.ResourcesStub.ByBindingAndType_BindIndex, "Es wurde er falsche BindIndex bei ByBindingAndType abgerufen");
                Assert.AreEqual(activePortStub.TableName, project.GetStub.ResourcesStub.ByBindingAndType_BindTableName, "Es wurde er falsche BindTableName bei ByBindingAndType abgerufen");
                Assert.AreEqual(ResourceType.Timer, project.GetStub.ResourcesStub.ByBindingAndType_Type, "Es wurde er falsche ResourceType bei ByBindingAndType abgerufen");
            }

            /// <summary>
            /// Two timer requests whose numbers are not in rising order, showing that matching
            /// follows var1 and var2 as given.
            /// </summary>
            [Test]
            public void Test_determine_timer_OK2()
            {
                IHandoverData[] eHandoverData;
                List<IHandoverData> allHandoverData = new List<IHandoverData>();
                BuildErrorList allBuildErrors = new BuildErrorList();

                ProjectStub project = new ProjectStub();
                List<IResourceItem> resourceItems = project.GetStub.ResourcesStub.ResourceItemList_ByBindingAndType_Test;  // Simulation der Rückgabe einer Resource-Liste
                ActivePortStub activePortStub = new ActivePortStub()
                {
                    Index = 5,
                    TableName = "ActivePorts"
                };
                BaseAppModuleStub caller = new BaseAppModuleStub();

                #region (1, 0) -> (4, 11)
                // Item 1 has var1 4, var2 1 and var3 11, so it gives (4, 11, Output) and (1, 11,
                // Input).
                caller.ResourcesListTest.Add(
                    new ResourceRequestStub(ResourceType.Timer, 4, 1)
                );
                resourceItems.Add(
                    new ResourceItemStub(
                        1,          // id
                        4,          // var1
                        1,          // var2
                        11,         // var3
                        ResourceType.Timer,
                        activePortStub.TableName,
                        activePortStub.Index));
                allHandoverData.Add(
                    new HandoverDataTimerStub(4, 11, DataDirection.Output));
                allHandoverData.Add(
                    new HandoverDataTimerStub(1, 11, DataDirection.Input));
                #endregion

                #region (0, 1) -> (3, 8)
                // Request (3, 16) matches item 5 with var3 8, giving (3, 8, Output) and (16, 8,
                // Input). The larger value 16 still becomes the Input address.
                caller.ResourcesListTest.Add(
                    new ResourceRequestStub(ResourceType.Timer, 3, 16)
                );
                resourceItems.Add(
                    new ResourceItemStub(
                        5,          // id
                        3,          // var1
                        16,         // var2
                        8,          // var3
                        ResourceType.Timer,
                        activePortStub.TableName,
                        activePortStub.Index));
                allHandoverData.Add(
                    new HandoverDataTimerStub(3, 8, DataDirection.Output));
                allHandoverData.Add(
                    new HandoverDataTimerStub(16, 8, DataDirection.Input));
                #endregion

                // Reset with the type that determineTimer must not use, so the Type assertion
                // below proves the call set Timer.
                project.GetStub.ResourcesStub.ByBindingAndType_Reset(ResourceType.Memory);
                eHandoverData = Generate_AppModuleCalls.determineTimer(project, caller, activePortStub, allBuildErrors);

                compareHandoverData(eHandoverData, allHandoverData);

                Assert.AreEqual(0, allBuildErrors.Count, "Es wurden fälschlicherweise Fehler gemeldet");
                // As in the first test, the number of requests must not change how many queries
                // are made.
                Assert.AreEqual(1, project.GetStub.ResourcesStub.ByBindingAndType_CallCount, "ByBindingAndType wurde nicht genau 1mal aufgerufen");
                Assert.AreEqual(activePortStub.Index, project.GetStub.ResourcesStub.ByBindingAndType_BindIndex, "Es wurde er falsche BindIndex bei ByBindingAndType abgerufen");
                Assert.AreEqual(activePortStub.TableName, project.GetStub.ResourcesStub.ByBindingAndType_BindTableName, "Es wurde er falsche BindTableName bei ByBindingAndType abgerufen");
                Assert.AreEqual(ResourceType.Timer, project.GetStub.ResourcesStub.ByBindingAndType_Type, "Es wurde er falsche ResourceType bei ByBindingAndType abgerufen");
            }

            /// <summary>
            /// The port returns three timer items, but the caller requests only two of them. The
            /// unmatched item must cause a build error for this port.
            /// </summary>
            [Test]
            public void Test_determine_timer_Fail()
            {
                IHandoverData[] eHandoverData;
                List<IHandoverData> allHandoverData = new List<IHandoverData>();
                BuildErrorList allBuildErrors = new BuildErrorList();

                ProjectStub project = new ProjectStub();
                List<IResourceItem> resourceItems = project.GetStub.ResourcesStub.ResourceItemList_ByBindingAndType_Test;  // Simulation der Rückgabe einer Resource-Liste
                ActivePortStub activePortStub = new ActivePortStub()
                {
                    Index = 5,
                    TableName = "ActivePorts"
                };
                BaseAppModuleStub caller = new BaseAppModuleStub();

                #region (0, 0) -> (8, 1)
                // This first region matches its request exactly, so it alone would give no error.
                caller.ResourcesListTest.Add(
                    new ResourceRequestStub(ResourceType.Timer, 8, 5)
                );
                resourceItems.Add(
                    new ResourceItemStub(
                        6,          // id
                        8,          // var1
                        5,          // var2
                        1,          // var3
                        ResourceType.Timer,
                        activePortStub.TableName,
                        activePortStub.Index));
                allHandoverData.Add(
                    new HandoverDataTimerStub(8, 1, DataDirection.Output));
                allHandoverData.Add(
                    new HandoverDataTimerStub(5, 1, DataDirection.Input));
                #endregion

                #region (4, 0) -> (12, 16)
                // Item 4 is bound to the same port but has no ResourceRequestStub on the caller.
                // This missing request is what the test expects to be reported.
                resourceItems.Add(
                    new ResourceItemStub(
                        4,          // id
                        12,         // var1
                        1,          // var2
                        16,         // var3
                        ResourceType.Timer,
                        activePortStub.TableName,
                        activePortStub.Index));
                allHandoverData.Add(
                    new HandoverDataTimerStub(12, 16, DataDirection.Output));
                allHandoverData.Add(
                    new HandoverDataTimerStub(1, 16, DataDirection.Input));
                #endregion

                #region (0, 1) -> (5, 2)
                // The third item is requested again. The error must therefore come from item 4 and
                // not from a general failure of the method.
                caller.ResourcesListTest.Add(
                    new ResourceRequestStub(ResourceType.Timer, 5, 5)
                );
                resourceItems.Add(
                    new ResourceItemStub(
                        7,          // id
                        5,          // var1
                        5,          // var2
                        2,          // var3
                        ResourceType.Timer,
                        activePortStub.TableName,
                        activePortStub.Index));
                allHandoverData.Add(
                    new HandoverDataTimerStub(5, 2, DataDirection.Output));
                allHandoverData.Add(
                    new HandoverDataTimerStub(5, 2, DataDirection.Input));
                #endregion

                project.GetStub.ResourcesStub.ByBindingAndType_Reset(ResourceType.Memory);
                // The call must still finish normally and put its findings into allBuildErrors.
                eHandoverData = Generate_AppModuleCalls.determineTimer(project, caller, activePortStub, allBuildErrors);

                // The expected error is built from the port's Id, TableName and Index, the
                // project, and the Build_Error_determineTimer text. It points at the port, not at
                // the unmatched item.
                BuildError eBuildError = new BuildError(activePortStub.Id, Build_Error_determineTimer, activePortStub.TableName, activePortStub.Index, project);

                // Only the first recorded error is compared, so it must be the one for the port as
                // described above.
                compareBuildError(eBuildError, allBuildErrors[0]);
                // The query count and keys must stay the same when an error occurs.
                Assert.AreEqual(1, project.GetStub.ResourcesStub.ByBindingAndType_CallCount, "ByBindingAndType wurde nicht genau 1mal aufgerufen");
                Assert.AreEqual(activePortStub.Index, project.GetStub.ResourcesStub.ByBindingAndType_BindIndex, "Es wurde er falsche BindIndex bei ByBindingAndType abgerufen");
                Assert.AreEqual(activePortStub.TableName, project.GetStub.ResourcesStub.ByBindingAndType_BindTableName, "Es wurde er falsche BindTableName bei ByBindingAndType abgerufen");
                Assert.AreEqual(ResourceType.Timer, project.GetStub.ResourcesStub.ByBindingAndType_Type, "Es wurde er falsche ResourceType bei ByBindingAndType abgerufen");
                // An error is reported through allBuildErrors, not by returning null. The result
                // array must exist either way.
                Assert.NotNull(eHandoverData);
            }

            /// <summary>
            /// Both the caller's request list and the list the stub returns are null. Both must be
            /// treated as empty rather than causing an exception.
            /// </summary>
            [Test]
            public void Test_determine_timer_noTimer()
            {
                BuildErrorList allBuildErrors = new BuildErrorList();

                ProjectStub project = new ProjectStub();
                List<IResourceItem> resourceItems = project.GetStub.ResourcesStub.ResourceItemList_ByBindingAndType_Test;  // Simulation der Rückgabe einer Resource-Liste
                ActivePortStub activePortStub = new ActivePortStub()
                {
                    Index = 5,
                    TableName = "ActivePorts"
                };
                BaseAppModuleStub caller = new BaseAppModuleStub();
                // Setting the list to null, not emptying it, tests the null case, which an empty
                // list would not reach.
                caller.ResourcesListTest = null;
                project.GetStub.ResourcesStub.ResourceItemList_ByBindingAndType_Test = null;

                // With nothing to match, the result must be an empty array and not null. The
                // Length check below would throw on null.
                IHandoverData[] eHandoverData = Generate_AppModuleCalls.determineTimer(project, caller, activePortStub, allBuildErrors);

                Assert.AreEqual(eHandoverData.Length, 0, "Ergebniss hat falsche Länge");
                // Having neither requests nor items is not an error.
                Assert.AreEqual(allBuildErrors.Count, 0, "Unerwartete BuildErrors");
            }

            /// <summary>
            /// Memory works with the same mapping as timer on port 3. Three requests, each matched,
            /// give six entries and no error.
            /// </summary>
            [Test]
            public void Test_determine_memory_OK1()
            {
                IHandoverData[] eHandoverData;
                List<IHandoverData> allHandoverData = new List<IHandoverData>();
                BuildErrorList allBuildErrors = new BuildErrorList();

                ProjectStub project = new ProjectStub();
                List<IResourceItem> resourceItems = project.GetStub.ResourcesStub.ResourceItemList_ByBindingAndType_Test;  // Simulation der Rückgabe einer Resource-Liste
                ActivePortStub activePortStub = new ActivePortStub()
                {
                    Index = 3,
                    TableName = "ActivePorts"
                };
                BaseAppModuleStub caller = new BaseAppModuleStub();

                #region (0, 0) -> (10, 6)
                caller.ResourcesListTest.Add(
                    new ResourceRequestStub(ResourceType.Memory, 10, 6)
                );
                // Item 1 has var1 10, var2 6 and var3 100, so it gives (10, 100, Output) and (6,
                // 100, Input). var3 can be much larger than the addresses.
                resourceItems.Add(
                    new ResourceItemStub(
                        1,          // id
                        10,         // var1
                        6,          // var2
                        100,        // var3
                        ResourceType.Memory,
                        activePortStub.TableName,
                        activePortStub.Index));
                allHandoverData.Add(
                    new HandoverDataMemoryStub(10, 100, DataDirection.Output));
                allHandoverData.Add(
                    new HandoverDataMemoryStub(6, 100, DataDirection.Input));
                #endregion

                #region (0, 1) -> (2, 1)
                caller.ResourcesListTest.Add(
                    new ResourceRequestStub(ResourceType.Memory, 2, 1)
                );
                // Item 2 has var2 and var3 both equal to 1, so the Input entry is (1, 1). Equal
                // values must not be merged or dropped.
                resourceItems.Add(
                    new ResourceItemStub(
                        2,          // id
                        2,          // var1
                        1,          // var2
                        1,          // var3
                        ResourceType.Memory,
                        activePortStub.TableName,
                        activePortStub.Index));
                allHandoverData.Add(
                    new HandoverDataMemoryStub(2, 1, DataDirection.Output));
                allHandoverData.Add(
                    new HandoverDataMemoryStub(1, 1, DataDirection.Input));
                #endregion

                #region (1, 2) -> (6, 9)
                // Request (6, 9) matches item 3 with var3 5, giving (6, 5, Output) and (9, 5,
                // Input).
                caller.ResourcesListTest.Add(
                    new ResourceRequestStub(ResourceType.Memory, 6, 9)
                );
                resourceItems.Add(
                    new ResourceItemStub(
                        3,          // id
                        6,          // var1
                        9,          // var2
                        5,          // var3
                        ResourceType.Memory,
                        activePortStub.TableName,
                        activePortStub.Index));
                allHandoverData.Add(
                    new HandoverDataMemoryStub(6, 5, DataDirection.Output));
                allHandoverData.Add(
                    new HandoverDataMemoryStub(9, 5, DataDirection.Input));
                #endregion

                // Timer is passed to the reset, the type determineMemory must not ask for. The
                // Memory check below then depends on the call.
                project.GetStub.ResourcesStub.ByBindingAndType_Reset(ResourceType.Timer);
                // determineMemory takes the same four arguments as determineTimer and must report
                // errors the same way.
                eHandoverData = Generate_AppModuleCalls.determineMemory(project, caller, activePortStub, allBuildErrors);

                compareHandoverData(eHandoverData, allHandoverData);

                Assert.AreEqual(0, allBuildErrors.Count, "Es wurden fälschlicherweise Fehler gemeldet");
                // One query per port, here for three memory requests.
                Assert.AreEqual(1, project.GetStub.ResourcesStub.ByBindingAndType_CallCount, "ByBindingAndType wurde nicht genau 1mal aufgerufen");
                Assert.AreEqual(activePortStub.Index, project.GetStub.ResourcesStub.ByBindingAndType_BindIndex, "Es wurde er falsche BindIndex bei ByBindingAndType abgerufen");
                Assert.AreEqual(activePortStub.TableName, project.GetStub.ResourcesStub.ByBindingAndType_BindTableName, "Es wurde er falsche BindTableName bei ByBindingAndType abgerufen");
                // The query must filter by Memory, so timer items bound to the same port would not
                // be considered.
                Assert.AreEqual(ResourceType.Memory, project.GetStub.ResourcesStub.ByBindingAndType_Type, "Es wurde er falsche ResourceType bei ByBindingAndType abgerufen");
            }

            /// <summary>
            /// Builds a new project, caller and port stub. Call counts and recorded query keys
            /// therefore start fresh in this test.
            /// </summary>
            [Test]
            public void Test_determine_memory_OK2()
            {
                IHandoverData[] eHandoverData;
                List<IHandoverData> allHandoverData = new List<IHandoverData>();
                BuildErrorList allBuildErrors = new BuildErrorList();

                ProjectStub project = new ProjectStub();
                List<IResourceItem> resourceItems = project.GetStub.ResourcesStub.ResourceItemList_ByBindingAndType_Test;  // Simulation der Rückgabe einer Resource-Liste
                ActivePortStub activePortStub = new ActivePortStub()
                {
                    Index = 3,
                    TableName = "ActivePorts"
                };
                BaseAppModuleStub caller = new BaseAppModuleStub();

                #region (0, 0) -> (10, 6)
                // Request (10, 6) selects item 1. Its var3 of 100 appears in both expected
                // entries.
                caller.ResourcesListTest.Add(
                    new ResourceRequestStub(ResourceType.Memory, 10, 6)
                );
                resourceItems.Add(
                    new ResourceItemStub(
                        1,          // id
                        10,         // var1
                        6,          // var2
                        100,        // var3
                        ResourceType.Memory,
                        activePortStub.TableName,
                        activePortStub.Index));
                allHandoverData.Add(
                    new HandoverDataMemoryStub(10, 100, DataDirection.Output));
                allHandoverData.Add(
                    new HandoverDataMemoryStub(6, 100, DataDirection.Input));
                #endregion

                #region (0, 1) -> (2, 1)
                // Item 2 has var1 2, var2 1 and var3 1, so it gives (2, 1, Output) and (1, 1,
                // Input).
                caller.ResourcesListTest.Add(
                    new ResourceRequestStub(ResourceType.Memory, 2, 1)
                );
                resourceItems.Add(
                    new ResourceItemStub(
                        2,          // id
                        2,          // var1
                        1,          // var2
                        1,          // var3
                        ResourceType.Memory,
                        activePortStub.TableName,
                        activePortStub.Index));
                allHandoverData.Add(
                    new HandoverDataMemoryStub(2, 1, DataDirection.Output));
                allHandoverData.Add(
                    new HandoverDataMemoryStub(1, 1, DataDirection.Input));
                #endregion

                #region (1, 2) -> (6, 9)
                // Item 3 has var1 6, var2 9 and var3 5, so it gives (6, 5, Output) and (9, 5,
                // Input).
                caller.ResourcesListTest.Add(
                    new ResourceRequestStub(ResourceType.Memory, 6, 9)
                );
                resourceItems.Add(
                    new ResourceItemStub(
                        3,          // id
                        6,          // var1
                        9,          // var2
                        5,          // var3
                        ResourceType.Memory,
                        activePortStub.TableName,
                        activePortStub.Index));
                allHandoverData.Add(
                    new HandoverDataMemoryStub(6, 5, DataDirection.Output));
                allHandoverData.Add(
                    new HandoverDataMemoryStub(9, 5, DataDirection.Input));
                #endregion

                // The reset sets the other type, so only determineMemory can make the Memory
                // assertion pass.
                project.GetStub.ResourcesStub.ByBindingAndType_Reset(ResourceType.Timer);
                eHandoverData = Generate_AppModuleCalls.determineMemory(project, caller, activePortStub, allBuildErrors);

                // All three items are requested, so the expected list holds two entries for each
                // of them, six in total.
                compareHandoverData(eHandoverData, allHandoverData);

                Assert.AreEqual(0, allBuildErrors.Count, "Es wurden fälschlicherweise Fehler gemeldet");
                // Exactly one query, with the port's Index 3 and TableName.
                Assert.AreEqual(1, project.GetStub.ResourcesStub.ByBindingAndType_CallCount, "ByBindingAndType wurde nicht genau 1mal aufgerufen");
                Assert.AreEqual(activePortStub.Index, project.GetStub.ResourcesStub.ByBindingAndType_BindIndex, "Es wurde er falsche BindIndex bei ByBindingAndType abgerufen");
                Assert.AreEqual(activePortStub.TableName, project.GetStub.ResourcesStub.ByBindingAndType_BindTableName, "Es wurde er falsche BindTableName bei ByBindingAndType abgerufen");
                Assert.AreEqual(ResourceType.Memory, project.GetStub.ResourcesStub.ByBindingAndType_Type, "Es wurde er falsche ResourceType bei ByBindingAndType abgerufen");
            }
        }
    }
}
