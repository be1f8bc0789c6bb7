/*
 * NUnit tests for Generator_ProgrammAblaufPlan.checkFlags. Each test builds a small project from
 * stubs and compares the returned build errors with an expected list. Every test fills two stubs:
 * a ProjectGetActiveConnectorStub whose _All list holds ActiveConnectorStub entries, and a
 * BaseObjectProviderStub whose _baseIdObjects holds a BaseConnectorStub under the same id string.
 * Both reach checkFlags through the nested ProjectStub. The owner stub given to each BasePortStub
 * and the connector's constructor arguments decide which errors a test expects. Expected errors
 * are appended in connector order because the asserts compare the two lists position by position.
 */
using Cyvofen.Core;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.CyraBex.Builder;
using NUnit.Framework;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyvofen.Fmsc.Build
{
    public partial class Generator_ProgrammAblaufPlan
    {
        public partial class Test_CheckFlags
        {
            public partial class ProjectStub : ProjectCoreStubTemplateEmpty
            {
                /// <summary>
                /// Holds the getter passed to the constructor. In every test it is a ProjectGetStub
                /// built around that test's ProjectGetActiveConnectorStub.
                /// </summary>
                Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetCore _Get;

                /// <summary>
                /// Sets both the getter and the BaseObjectProvider property, so the one object
                /// passed to checkFlags carries the connector list and the base objects registered
                /// by id.
                /// </summary>
                public ProjectStub(IProjectGetCore projectGet, iBaseObjectProvider baseObjectProvider)
                {
                    this._Get = projectGet;
                    this.BaseObjectProvider = baseObjectProvider;
                }
            }

            /// <summary>
            /// Seven connectors share one passive port. Only the two whose base port belongs to a
            /// BaseFlagStub and whose boolean argument is false are expected to yield errors, both
            /// with the NotConnected message. App-module and device connectors passing false and -1
            /// are expected to produce nothing.
            /// </summary>
            [Test]
            public void Test_CheckFlags_UnconnectedFlags()
            {
                // The expected list, both stubs and the project are rebuilt inside each test, so
                // no test sees another test's connectors.
                var testBuildErrors = new List<IBuildError>();
                var BaseObjectProviderStub = new BaseObjectProviderStub();
                var _getStub = new ProjectGetActiveConnectorStub();
                // The ProjectStub is also handed to every expected BuildError, but the asserts
                // never compare that argument.
                var ProjectStub = new ProjectStub(new ProjectGetStub(_getStub), BaseObjectProviderStub);

                // This single passivePortStub instance is shared by every connector in this test,
                // so no connector is alone on its passive port.
                passivePortStub TestPassivePort = new passivePortStub() { Index = 2 };

                // Each ActiveConnectorStub is paired with a BaseConnectorStub registered under the
                // same id string. Between entries, the main thing that varies is the owner stub
                // given to BasePortStub.
                _getStub._All.Add(new ActiveConnectorStub(new activePortStub(TestPassivePort, 1, "t1"), true, "Cyvofen_Id_Connector1", 1, "", 0));
                BaseObjectProviderStub._baseIdObjects.Add(new BaseConnectorStub(new BasePortStub(new BaseAppModuleStub()), "Cyvofen_Id_Connector1"));

                _getStub._All.Add(new ActiveConnectorStub(new activePortStub(TestPassivePort, 2, "2"), true, "Cyvofen_Id_Connector2", 1, "", 0));
                BaseObjectProviderStub._baseIdObjects.Add(new BaseConnectorStub(new BasePortStub(new BaseAppModuleStub()), "Cyvofen_Id_Connector2"));

                // Connectors 3 and 4 pass false and -1 but belong to app modules, so no error is
                // expected for them.
                _getStub._All.Add(new ActiveConnectorStub(new activePortStub(TestPassivePort, 3, "3"), false, "Cyvofen_Id_Connector3", -1, "", 0));
                BaseObjectProviderStub._baseIdObjects.Add(new BaseConnectorStub(new BasePortStub(new BaseAppModuleStub()), "Cyvofen_Id_Connector3"));

                _getStub._All.Add(new ActiveConnectorStub(new activePortStub(TestPassivePort, 4, "4"), false, "Cyvofen_Id_Connector4", -1, "", 0));
                BaseObjectProviderStub._baseIdObjects.Add(new BaseConnectorStub(new BasePortStub(new BaseAppModuleStub()), "Cyvofen_Id_Connector4"));

                // Same false and -1 as above, but owned by a BaseDeviceStub; no error is expected
                // here either.
                _getStub._All.Add(new ActiveConnectorStub(new activePortStub(TestPassivePort, 5, "5"), false, "Cyvofen_Id_Connector5", -1, "", 0));
                BaseObjectProviderStub._baseIdObjects.Add(new BaseConnectorStub(new BasePortStub(new BaseDeviceStub()), "Cyvofen_Id_Connector5"));

                // Flag-owned connector passing false and -1. Its expected error reuses the table
                // name "aport" and index 123 given as the connector's last two arguments.
                _getStub._All.Add(new ActiveConnectorStub(new activePortStub(TestPassivePort, 6, "6"), false, "Cyvofen_Id_Connector6", -1, "aport", 123));
                BaseObjectProviderStub._baseIdObjects.Add(new BaseConnectorStub(new BasePortStub(new BaseFlagStub()), "Cyvofen_Id_Connector6"));
                testBuildErrors.Add(new BuildError("Cyvofen_Id_Connector6", "Cyvofen_Id_BuildError_CheckFlags_NotConnected", "aport", 123, ProjectStub));

                // The fourth argument is 54 instead of -1, yet the expected message is still
                // NotConnected. For a flag passing false, the test expects that error whatever
                // this value is.
                _getStub._All.Add(new ActiveConnectorStub(new activePortStub(TestPassivePort, 7, "7"), false, "Cyvofen_Id_Connector7", 54, "aport", 321));
                BaseObjectProviderStub._baseIdObjects.Add(new BaseConnectorStub(new BasePortStub(new BaseFlagStub()), "Cyvofen_Id_Connector7"));
                testBuildErrors.Add(new BuildError("Cyvofen_Id_Connector7", "Cyvofen_Id_BuildError_CheckFlags_NotConnected", "aport", 321, ProjectStub));

                // --------------------------------------------------------TEST CALL--------------------------------------------------------
                var errors = Generator_ProgrammAblaufPlan.checkFlags(ProjectStub);

                //                              --------------TEST ASSERTS--------------
                Assert.AreEqual(testBuildErrors.Count, errors.Count, "Falsche Anzahl von build errors");

                // The count assert runs first and throws on a mismatch, so the loop only runs with
                // equal lengths and testBuildErrors[i] stays in range. Only Id, MessageId,
                // ObjectIndex and ObjectTableName are checked.
                for (int i = 0; i < errors.Count; i++)
                {
                    Assert.AreEqual(testBuildErrors[i].Id, errors[i].Id, "Id nicht korrekt");
                    Assert.AreEqual(testBuildErrors[i].MessageId, errors[i].MessageId, "MessageId nicht korrekt");
                    Assert.AreEqual(testBuildErrors[i].ObjectIndex, errors[i].ObjectIndex, "ObjectIndex nicht korrekt");
                    Assert.AreEqual(testBuildErrors[i].ObjectTableName, errors[i].ObjectTableName, "ObjectTableName nicht korrekt");
                }
            }

            /// <summary>
            /// Same setup as the first test, but the flag-owned connectors passing false sit at the
            /// first and last positions, and connector 4 passes true with 65. Two NotConnected
            /// errors are expected, in list order.
            /// </summary>
            [Test]
            public void Test_CheckFlags_UnconnectedFlags2()
            {
                var testBuildErrors = new List<IBuildError>();
                var BaseObjectProviderStub = new BaseObjectProviderStub();
                var _getStub = new ProjectGetActiveConnectorStub();
                var ProjectStub = new ProjectStub(new ProjectGetStub(_getStub), BaseObjectProviderStub);


                // The passive port is shared again, so, as in the first test, no connector is
                // alone on its passive port.
                passivePortStub TestPassivePort = new passivePortStub() { Index = 2 };

                // Flag connector passing false and 25. Its expected error takes "portATable" and
                // 87 from the connector's last two arguments.
                _getStub._All.Add(new ActiveConnectorStub(new activePortStub(TestPassivePort, 1, "1"), false, "Cyvofen_Id_Connector1", 25, "portATable", 87));
                BaseObjectProviderStub._baseIdObjects.Add(new BaseConnectorStub(new BasePortStub(new BaseFlagStub()), "Cyvofen_Id_Connector1"));
                testBuildErrors.Add(new BuildError("Cyvofen_Id_Connector1", "Cyvofen_Id_BuildError_CheckFlags_NotConnected", "portATable", 87, ProjectStub));

                _getStub._All.Add(new ActiveConnectorStub(new activePortStub(TestPassivePort, 2, "2"), true, "Cyvofen_Id_Connector2", 1, "", 0));
                BaseObjectProviderStub._baseIdObjects.Add(new BaseConnectorStub(new BasePortStub(new BaseAppModuleStub()), "Cyvofen_Id_Connector2"));

                _getStub._All.Add(new ActiveConnectorStub(new activePortStub(TestPassivePort, 3, "3"), false, "Cyvofen_Id_Connector3", -1, "", 0));
                BaseObjectProviderStub._baseIdObjects.Add(new BaseConnectorStub(new BasePortStub(new BaseAppModuleStub()), "Cyvofen_Id_Connector3"));

                // App-module connector passing true with 65; no error is expected.
                _getStub._All.Add(new ActiveConnectorStub(new activePortStub(TestPassivePort, 4, "4"), true, "Cyvofen_Id_Connector4", 65, "", 0));
                BaseObjectProviderStub._baseIdObjects.Add(new BaseConnectorStub(new BasePortStub(new BaseAppModuleStub()), "Cyvofen_Id_Connector4"));

                _getStub._All.Add(new ActiveConnectorStub(new activePortStub(TestPassivePort, 5, "5"), false, "Cyvofen_Id_Connector5", -1, "", 0));
                BaseObjectProviderStub._baseIdObjects.Add(new BaseConnectorStub(new BasePortStub(new BaseDeviceStub()), "Cyvofen_Id_Connector5"));

                // Flag connector passing false and 26. The expected NotConnected error, added
                // below, carries "aport" and 123.
                _getStub._All.Add(new ActiveConnectorStub(new activePortStub(TestPassivePort, 6, "6"), false, "Cyvofen_Id_Connector6", 26, "aport", 123));
                BaseObjectProviderStub._baseIdObjects.Add(new BaseConnectorStub(new BasePortStub(new BaseFlagStub()), "Cyvofen_Id_Connector6"));


                testBuildErrors.Add(new BuildError("Cyvofen_Id_Connector6", "Cyvofen_Id_BuildError_CheckFlags_NotConnected", "aport", 123, ProjectStub));

                // --------------------------------------------------------TEST CALL--------------------------------------------------------
                var errors = Generator_ProgrammAblaufPlan.checkFlags(ProjectStub);

                //                              --------------TEST ASSERTS--------------
                Assert.AreEqual(testBuildErrors.Count, errors.Count, "Falsche Anzahl von build errors");

                // Order matters here: the first returned error must be connector 1's and the
                // second connector 6's.
                for (int i = 0; i < errors.Count; i++)
                {
                    Assert.AreEqual(testBuildErrors[i].Id, errors[i].Id, "Id nicht korrekt");
                    Assert.AreEqual(testBuildErrors[i].MessageId, errors[i].MessageId, "MessageId nicht korrekt");
                    Assert.AreEqual(testBuildErrors[i].ObjectIndex, errors[i].ObjectIndex, "ObjectIndex nicht korrekt");
                    Assert.AreEqual(testBuildErrors[i].ObjectTableName, errors[i].ObjectTableName, "ObjectTableName nicht korrekt");
                }
            }

            /// <summary>
            /// Most connectors get their own passivePortStub, so a port used by a single connector
            /// can show up. Besides one NotConnected, the test expects a NetAndConnectedMissmatch
            /// for connector 6 and an OnlyUsedOnce for its active port, three errors in all.
            /// </summary>
            [Test]
            public void Test_CheckFlags_UnconnectedFlagsMissmatch()
            {
                var testBuildErrors = new List<IBuildError>();
                var BaseObjectProviderStub = new BaseObjectProviderStub();
                var _getStub = new ProjectGetActiveConnectorStub();
                var ProjectStub = new ProjectStub(new ProjectGetStub(_getStub), BaseObjectProviderStub);
                // In this test TestPassivePort (Index 2) is used by connector 6 alone.
                passivePortStub TestPassivePort = new passivePortStub() { Index = 2 };

                // Two entries share the id "Cyvofen_Id_Connector1" and each gets its own
                // passivePortStub with Index 12. Only this first one, passing false, is expected
                // to fail, with NotConnected.
                _getStub._All.Add(new ActiveConnectorStub(new activePortStub(new passivePortStub() { Index = 12 }, 1, "1"), false, "Cyvofen_Id_Connector1", 25, "portATable", 87));
                BaseObjectProviderStub._baseIdObjects.Add(new BaseConnectorStub(new BasePortStub(new BaseFlagStub()), "Cyvofen_Id_Connector1"));
                testBuildErrors.Add(new BuildError("Cyvofen_Id_Connector1", "Cyvofen_Id_BuildError_CheckFlags_NotConnected", "portATable", 87, ProjectStub));

                // The second entry passes true and 25 with the same table name and index, and its
                // base object is registered again under the same id. No error is expected for it,
                // and no OnlyUsedOnce for Index 12.
                _getStub._All.Add(new ActiveConnectorStub(new activePortStub(new passivePortStub() { Index = 12 }, 11, "11"), true, "Cyvofen_Id_Connector1", 25, "portATable", 87));
                BaseObjectProviderStub._baseIdObjects.Add(new BaseConnectorStub(new BasePortStub(new BaseFlagStub()), "Cyvofen_Id_Connector1"));

                // Passive indexes 22, 32, 42 and 52 each appear once. Their connectors belong to
                // app modules or a device, and no error is expected for them.
                _getStub._All.Add(new ActiveConnectorStub(new activePortStub(new passivePortStub() { Index = 22 }, 2, "2"), true, "Cyvofen_Id_Connector2", 1, "", 0));
                BaseObjectProviderStub._baseIdObjects.Add(new BaseConnectorStub(new BasePortStub(new BaseAppModuleStub()), "Cyvofen_Id_Connector2"));

                _getStub._All.Add(new ActiveConnectorStub(new activePortStub(new passivePortStub() { Index = 32 }, 3, "3"), false, "Cyvofen_Id_Connector3", -1, "", 0));
                BaseObjectProviderStub._baseIdObjects.Add(new BaseConnectorStub(new BasePortStub(new BaseAppModuleStub()), "Cyvofen_Id_Connector3"));

                _getStub._All.Add(new ActiveConnectorStub(new activePortStub(new passivePortStub() { Index = 42 }, 4, "4"), true, "Cyvofen_Id_Connector4", 65, "", 0));
                BaseObjectProviderStub._baseIdObjects.Add(new BaseConnectorStub(new BasePortStub(new BaseAppModuleStub()), "Cyvofen_Id_Connector4"));

                _getStub._All.Add(new ActiveConnectorStub(new activePortStub(new passivePortStub() { Index = 52 }, 5, "5"), false, "Cyvofen_Id_Connector5", -1, "", 0));
                BaseObjectProviderStub._baseIdObjects.Add(new BaseConnectorStub(new BasePortStub(new BaseDeviceStub()), "Cyvofen_Id_Connector5"));

                // Flag connector passing true together with -1. For this pairing the test expects
                // NetAndConnectedMissmatch instead of NotConnected, again carrying "aport" and
                // 123.
                _getStub._All.Add(new ActiveConnectorStub(new activePortStub(TestPassivePort, 6, "ap6"), true, "Cyvofen_Id_Connector6", -1, "aport", 123));
                BaseObjectProviderStub._baseIdObjects.Add(new BaseConnectorStub(new BasePortStub(new BaseFlagStub()), "Cyvofen_Id_Connector6"));
                testBuildErrors.Add(new BuildError("Cyvofen_Id_Connector6", "Cyvofen_Id_BuildError_NetAndConnectedMissmatch", "aport", 123, ProjectStub));

                // Second expected error for the same connector, taken from its active port: Id
                // "ap6" and index 6 come from the activePortStub arguments, and the table name is
                // expected to be "TestActivePort". It must come after the mismatch error.
                testBuildErrors.Add(new BuildError("ap6", "Cyvofen_Id_BuildError_CheckFlags_OnlyUsedOnce", "TestActivePort", 6, ProjectStub));

                // --------------------------------------------------------TEST CALL--------------------------------------------------------
                var errors = Generator_ProgrammAblaufPlan.checkFlags(ProjectStub);

                //                              --------------TEST ASSERTS--------------
                Assert.AreEqual(testBuildErrors.Count, errors.Count, "Falsche Anzahl von build errors");

                // Three errors are compared in this order: connector 1's NotConnected, connector
                // 6's mismatch, then the OnlyUsedOnce for "ap6".
                for (int i = 0; i < errors.Count; i++)
                {
                    Assert.AreEqual(testBuildErrors[i].Id, errors[i].Id, "Id nicht korrekt");
                    Assert.AreEqual(testBuildErrors[i].MessageId, errors[i].MessageId, "MessageId nicht korrekt");
                    Assert.AreEqual(testBuildErrors[i].ObjectIndex, errors[i].ObjectIndex, "ObjectIndex nicht korrekt");
                    Assert.AreEqual(testBuildErrors[i].ObjectTableName, errors[i].ObjectTableName, "ObjectTableName nicht korrekt");
                }
            }

            /// <summary>
            /// Every connector passes true with a non-negative fourth argument, and both flag
            /// connectors share the same TestPassivePort instance. The expected list stays empty.
            /// </summary>
            [Test]
            public void Test_CheckFlags_AllConnected()
            {
                var testBuildErrors = new List<IBuildError>();
                var BaseObjectProviderStub = new BaseObjectProviderStub();
                var _getStub = new ProjectGetActiveConnectorStub();
                var ProjectStub = new ProjectStub(new ProjectGetStub(_getStub), BaseObjectProviderStub);

                passivePortStub TestPassivePort = new passivePortStub() { Index = 2 };


                // Each app-module connector has its own passive port with a distinct Index. No
                // error is expected because none of them is flag-owned.
                _getStub._All.Add(new ActiveConnectorStub(new activePortStub(new passivePortStub() { Index = 3 }, 1, "1"), true, "Cyvofen_Id_Connector1", 1, "", 0));
                BaseObjectProviderStub._baseIdObjects.Add(new BaseConnectorStub(new BasePortStub(new BaseAppModuleStub()), "Cyvofen_Id_Connector1"));

                _getStub._All.Add(new ActiveConnectorStub(new activePortStub(new passivePortStub() { Index = 4 }, 2, "2"), true, "Cyvofen_Id_Connector2", 1, "", 0));
                BaseObjectProviderStub._baseIdObjects.Add(new BaseConnectorStub(new BasePortStub(new BaseAppModuleStub()), "Cyvofen_Id_Connector2"));

                _getStub._All.Add(new ActiveConnectorStub(new activePortStub(new passivePortStub() { Index = 5 }, 3, "3"), true, "Cyvofen_Id_Connector3", 5, "", 0));
                BaseObjectProviderStub._baseIdObjects.Add(new BaseConnectorStub(new BasePortStub(new BaseAppModuleStub()), "Cyvofen_Id_Connector3"));

                _getStub._All.Add(new ActiveConnectorStub(new activePortStub(new passivePortStub() { Index = 6 }, 4, "4"), true, "Cyvofen_Id_Connector4", 9, "", 0));
                BaseObjectProviderStub._baseIdObjects.Add(new BaseConnectorStub(new BasePortStub(new BaseAppModuleStub()), "Cyvofen_Id_Connector4"));

                // Device-owned connector passing true with 5; no error is expected.
                _getStub._All.Add(new ActiveConnectorStub(new activePortStub(new passivePortStub() { Index = 7 }, 5, "5"), true, "Cyvofen_Id_Connector5", 5, "", 0));
                BaseObjectProviderStub._baseIdObjects.Add(new BaseConnectorStub(new BasePortStub(new BaseDeviceStub()), "Cyvofen_Id_Connector5"));

                // Two flag connectors share the id "Cyvofen_Id_Connector6" and TestPassivePort.
                // They differ in active-port index (6 and 7) and object index (123 and 124). With
                // the port used twice and both passing true with 21, neither is expected to be
                // reported.
                _getStub._All.Add(new ActiveConnectorStub(new activePortStub(TestPassivePort, 6, "6"), true, "Cyvofen_Id_Connector6", 21, "aport", 123));
                BaseObjectProviderStub._baseIdObjects.Add(new BaseConnectorStub(new BasePortStub(new BaseFlagStub()), "Cyvofen_Id_Connector6"));
                _getStub._All.Add(new ActiveConnectorStub(new activePortStub(TestPassivePort, 7, "7"), true, "Cyvofen_Id_Connector6", 21, "aport", 124));
                BaseObjectProviderStub._baseIdObjects.Add(new BaseConnectorStub(new BasePortStub(new BaseFlagStub()), "Cyvofen_Id_Connector6"));

                var errors = Generator_ProgrammAblaufPlan.checkFlags(ProjectStub);

                // Only the count is asserted. Because the expected list is empty, any returned
                // error fails the test.
                Assert.AreEqual(testBuildErrors.Count, errors.Count, "Falsche Anzahl von build errors");
            }
        }
    }
}
