/*
 * NUnit tests for LogicDecision.IsConnectionAllowed that build a main project and one combination
 * project entirely from stubs. Connectors are joined by equal Net values within a project, by
 * mutual pairing ids held in base-connector records, and by ConnectorLink values that match the
 * number given to the PassivePortStub of a combination connector inside TestCombination.
 * Connectors and base records are registered on the project they belong to, and all data is built
 * before the calls under test. Both tests call the method in both argument orders with the same
 * expected result, so the decision must not depend on which connector comes first.
 */
using Cyvofen.Core;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

using NUnit.Framework;

using System;
using System.Collections.Generic;

namespace Cyvofen.Fmsc
{
    public static partial class LogicDecision
    {

        partial class Test_LogicDecision_IsConnectionAllowed
        {
            /// <summary>
            /// Expects a refusal when an unconnected B_HARDWARE source is connected to a
            /// NEED_HARDWARE sink whose pair already reaches another B_HARDWARE source. That source
            /// is reached through two instances of the same combination, whose inner NEED_HARDWARE
            /// pair bridges the two combination connectors.
            /// </summary>
            [Test()]

            public void Test_CombinationInnenVerbundenDazwischenZweiMitHardwarePairUndZweiterInstanzUndNeedHardwarePairInnen()
            {
                //Start of Data


                MainProjectStub NewTestMainProjekt = new MainProjectStub();


                // The combination is owned by the main project and named "TestCombination", the
                // key that the active-port and passive-combination lookups below use.
                CombinationProjectStub TestCombination = new CombinationProjectStub { Owner = NewTestMainProjekt, Name = "TestCombination" };

                // Listing the combination on the main project is what lets the main project reach
                // the combination's own connectors and base records.
                NewTestMainProjekt.TestCombinationProjects.Add(TestCombination);
                // Each project gets its own base-object provider, so pairing records added to the
                // main project are not visible to the combination's provider and the reverse.
                NewTestMainProjekt.Test_BaseObjectProvider = new BaseObjectProviderStub();
                TestCombination.Test_BaseObjectProvider = new BaseObjectProviderStub();

                // One passive combination stub serves both instances. It is mapped to active ports
                // 3 and 4, which are also the two ports listed for "TestCombination" further down.
                PassiveCombinationStub PassiveCombination = new PassiveCombinationStub { Name = "TestCombination" };
                NewTestMainProjekt.Test_Get.TestPassiveCombination.TestOfActivePort.Add(3, PassiveCombination);
                NewTestMainProjekt.Test_Get.TestPassiveCombination.TestOfActivePort.Add(4, PassiveCombination);


                // The connector the test tries to connect: an unconnected B_HARDWARE source with
                // no net and no pairing partner.
                ActiveConnectorStub TestAPCFirstSource = new ActiveConnectorStub
                {
                    Index = 1,
                    Project = NewTestMainProjekt,
                    Id = "Cyvofen_Id_Test_sourceConnectorAnAppModul",
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.B_HARDWARE




                };
                // Unlike the sink-side connectors, its passive port hangs off a PassiveDeviceStub
                // rather than an IdItemStub. The second source, sourceConnector2, is set up the
                // same way.
                TestAPCFirstSource.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new PassiveDeviceStub(0)))
                {
                };


                NewTestMainProjekt.Test_Get.Test_ActiveConnector.TestAll.Add(TestAPCFirstSource);
                // An empty TestPairing marks a connector that has no hardware pair partner.
                NewTestMainProjekt.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = TestAPCFirstSource.Id, TestPairing = string.Empty });


                // An unconnected NEED_HARDWARE sink whose pairing record names appModulCon2. That
                // connector's record names this one back, so the pair is mutual.
                ActiveConnectorStub TestAPCFirstSink = new ActiveConnectorStub
                {
                    Index = 2,
                    Project = NewTestMainProjekt,
                    Id = "Cyvofen_Id_Test_appModulCon1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE,

                };
                TestAPCFirstSink.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub())
                {
                });


                NewTestMainProjekt.Test_Get.Test_ActiveConnector.TestAll.Add(TestAPCFirstSink);
                NewTestMainProjekt.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = TestAPCFirstSink.Id, TestPairing = "Cyvofen_Id_Test_appModulCon2" });


                // The partner of appModulCon1 sits on the same BindIndex 2 and is on net 2. That
                // net joins it to the first instance's combination connector,
                // combinationConnectorInstanz1.
                ActiveConnectorStub TestAPCFirstNeedHardwarePair = new ActiveConnectorStub
                {
                    Index = 3,
                    Project = NewTestMainProjekt,
                    Id = "Cyvofen_Id_Test_appModulCon2",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 2,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE,

                };
                TestAPCFirstNeedHardwarePair.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub())
                {
                });

                NewTestMainProjekt.Test_Get.Test_ActiveConnector.TestAll.Add(TestAPCFirstNeedHardwarePair);
                NewTestMainProjekt.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = TestAPCFirstNeedHardwarePair.Id, TestPairing = "Cyvofen_Id_Test_appModulCon1" });

                // Outer connector of the first combination instance. Net 2 ties it to
                // appModulCon2, and ConnectorLink 7 matches PassivePortStub(7) of the inner
                // combination connector InCombination_CombinationConnector. Its active port 3 is
                // one of the ports mapped to the passive combination.
                ActiveConnectorStub TestAPCFirstinstanz2 = new ActiveConnectorStub
                {
                    Index = 4,
                    Project = NewTestMainProjekt,
                    Id = "Cyvofen_Id_Test_combinationConnectorInstanz1",
                    ConnectorLink = 7,
                    Test_IsCombinationConnector = false,
                    BindIndex = 3,
                    Connected = true,
                    Net = 2,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,

                };
                TestAPCFirstinstanz2.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3, new IdItemStub())
                {
                });
                NewTestMainProjekt.Test_Get.Test_ActiveConnector.TestAll.Add(TestAPCFirstinstanz2);
                NewTestMainProjekt.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = TestAPCFirstinstanz2.Id, TestPairing = string.Empty });

                // Second outer connector of the first instance. Net 3 ties it to appModul2Con1,
                // and ConnectorLink 9 matches PassivePortStub(9) of the inner
                // InCombination_CombinationConnectorToPair.
                ActiveConnectorStub AcFirstinstanz3 = new ActiveConnectorStub
                {
                    Index = 5,
                    Project = NewTestMainProjekt,
                    Id = "Cyvofen_Id_TestcombinationConnector2Instanz1",
                    ConnectorLink = 9,
                    Test_IsCombinationConnector = false,
                    BindIndex = 3,
                    Connected = true,
                    Net = 3,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,

                };
                AcFirstinstanz3.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3, new IdItemStub())
                {
                });
                NewTestMainProjekt.Test_Get.Test_ActiveConnector.TestAll.Add(AcFirstinstanz3);
                // This base record is registered under the id written literally here rather than
                // read from AcFirstinstanz3.Id as most other records are.
                NewTestMainProjekt.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_Test_combinationConnector2Instanz1", TestPairing = string.Empty });
                // The connector under test on the sink side: a NEED_HARDWARE sink on net 3 paired
                // with appModul2Con2. Through that pair, the second instance and the inner pair,
                // its side already reaches sourceConnector2.
                ActiveConnectorStub TestAPCFirstinstanz3 = new ActiveConnectorStub
                {
                    Index = 6,
                    Project = NewTestMainProjekt,
                    Id = "Cyvofen_Id_Test_appModul2Con1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 5,
                    Connected = true,
                    Net = 3,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE,

                };
                TestAPCFirstinstanz3.Test_MyOwner = new ActivePortStub(4, new PassivePortStub(4, new IdItemStub())
                {
                });
                NewTestMainProjekt.Test_Get.Test_ActiveConnector.TestAll.Add(TestAPCFirstinstanz3);
                NewTestMainProjekt.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = TestAPCFirstinstanz3.Id, TestPairing = "Cyvofen_Id_Test_appModul2Con2" });


                // Partner of appModul2Con1, on the same BindIndex 5. Net 4 carries the chain on to
                // combinationConnectorInstanz2 of the second instance.
                ActiveConnectorStub TestAPCFirstinstanz4 = new ActiveConnectorStub
                {
                    Index = 7,
                    Project = NewTestMainProjekt,
                    Id = "Cyvofen_Id_Test_appModul2Con2",
                    Test_IsCombinationConnector = false,
                    BindIndex = 5,
                    Connected = true,
                    Net = 4,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE,

                };
                TestAPCFirstinstanz4.Test_MyOwner = new ActivePortStub(5, new PassivePortStub(5, new IdItemStub())
                {
                });

                NewTestMainProjekt.Test_Get.Test_ActiveConnector.TestAll.Add(TestAPCFirstinstanz4);
                NewTestMainProjekt.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = TestAPCFirstinstanz4.Id, TestPairing = "Cyvofen_Id_Test_appModul2Con1" });

                // Outer connector of the second instance, on net 4. It shares ConnectorLink 7 with
                // combinationConnectorInstanz1, so both instances point at the same inner
                // combination connector.
                ActiveConnectorStub AcFirstinstanz4 = new ActiveConnectorStub
                {
                    Index = 8,
                    Project = NewTestMainProjekt,
                    Id = "Cyvofen_Id_Test_combinationConnectorInstanz2",
                    ConnectorLink = 7,
                    Test_IsCombinationConnector = false,
                    BindIndex = 4,
                    Connected = true,
                    Net = 4,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,

                };
                AcFirstinstanz4.Test_MyOwner = new ActivePortStub(6, new PassivePortStub(6, new IdItemStub())
                {
                });

                NewTestMainProjekt.Test_Get.Test_ActiveConnector.TestAll.Add(AcFirstinstanz4);
                NewTestMainProjekt.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = AcFirstinstanz4.Id, TestPairing = string.Empty });


                // Second outer connector of the second instance, with ConnectorLink 9 like
                // combinationConnector2Instanz1. It is the only outer instance connector with
                // Has_Source true, because net 5 puts it next to sourceConnector2.
                ActiveConnectorStub AcFirstinstanz5 = new ActiveConnectorStub
                {
                    Index = 9,
                    Project = NewTestMainProjekt,
                    Id = "Cyvofen_Id_TestcombinationConnector2Instanz2",
                    ConnectorLink = 9,
                    Test_IsCombinationConnector = false,
                    BindIndex = 4,
                    Connected = true,
                    Net = 5,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,

                };
                AcFirstinstanz5.Test_MyOwner = new ActivePortStub(7, new PassivePortStub(7, new IdItemStub())
                {
                });
                NewTestMainProjekt.Test_Get.Test_ActiveConnector.TestAll.Add(AcFirstinstanz5);
                NewTestMainProjekt.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_Test_combinationConnector2Instanz2", TestPairing = string.Empty });

                // An already connected B_HARDWARE source on net 5. A connection of
                // TestAPCFirstSource into the chain would give it a second B_HARDWARE source.
                ActiveConnectorStub AcFirstinstanz5b = new ActiveConnectorStub
                {
                    Index = 10,
                    Project = NewTestMainProjekt,
                    Id = "Cyvofen_Id_Test_sourceConnector2",
                    Test_IsCombinationConnector = false,
                    BindIndex = 4,
                    Connected = true,
                    Net = 5,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.B_HARDWARE,
                };
                AcFirstinstanz5b.Test_MyOwner = new ActivePortStub(8, new PassivePortStub(8, new PassiveDeviceStub(0))
                {
                });
                NewTestMainProjekt.Test_Get.Test_ActiveConnector.TestAll.Add(AcFirstinstanz5b);
                NewTestMainProjekt.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = AcFirstinstanz5b.Id, TestPairing = string.Empty });

                //und in die combination

                NewTestMainProjekt.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new List<iActivePort> { new ActivePortStub { Index = 3 }, new ActivePortStub { Index = 4 } });


                // Combination connector inside TestCombination, on inner net 6 with the
                // NEED_HARDWARE sink. Its PassivePortStub(7) is the value that the outer
                // ConnectorLink 7 matches.
                ActiveConnectorStub AcInCombinationToConnectorInstanz1Sb = new ActiveConnectorStub
                {
                    Index = 1,
                    Project = TestCombination,
                    Id = "Cyvofen_Id_Test_InCombination_CombinationConnector",
                    Test_IsCombinationConnector = true,
                    BindIndex = 1,
                    Connected = true,
                    Net = 6,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,

                };
                AcInCombinationToConnectorInstanz1Sb.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(7, new IdItemStub())
                {
                });

                TestCombination.Test_Get.Test_ActiveConnector.TestAll.Add(AcInCombinationToConnectorInstanz1Sb);
                TestCombination.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_Test_InCombination_CombinationConnector", TestPairing = string.Empty });


                // Its active port and that port's passive port are also registered in the
                // combination's binding and index lookups. The same is done for the second inner
                // combination connector.
                TestCombination.Test_Get.Test_ActivePortGet.TestByBinding.Add(AcInCombinationToConnectorInstanz1Sb.MyOwner);
                TestCombination.Test_Get.Test_PassivePort.Test_ByIndex.Add(AcInCombinationToConnectorInstanz1Sb.MyOwner.Owner);


                // Inner NEED_HARDWARE sink on net 6. Its pairing with NeedHardwareSinkPair is what
                // bridges the two inner combination connectors, which sit on different inner nets.
                ActiveConnectorStub AcInCombinationThatNeedPair = new ActiveConnectorStub
                {
                    Index = 2,
                    Project = TestCombination,
                    Id = "Cyvofen_Id_Test_InCombination_NeedHardwareSink",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 6,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE,

                };
                AcInCombinationThatNeedPair.Test_MyOwner = new ActivePortStub(16, new PassivePortStub(6, new IdItemStub())
                {
                });

                TestCombination.Test_Get.Test_ActiveConnector.TestAll.Add(AcInCombinationThatNeedPair);
                TestCombination.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_Test_InCombination_NeedHardwareSink", TestPairing = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair" });

                // The pair partner on inner net 5. The net value is local to the combination and
                // is separate from net 5 in the main project.
                ActiveConnectorStub AcInCombinationThatNeedPairToConnectorInstanz2 = new ActiveConnectorStub
                {
                    Index = 3,
                    Project = TestCombination,
                    Id = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 5,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE,

                };
                AcInCombinationThatNeedPairToConnectorInstanz2.Test_MyOwner = new ActivePortStub(12, new PassivePortStub(5, new IdItemStub())
                {
                });
                TestCombination.Test_Get.Test_ActiveConnector.TestAll.Add(AcInCombinationThatNeedPairToConnectorInstanz2);
                TestCombination.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair", TestPairing = "Cyvofen_Id_Test_InCombination_NeedHardwareSink" });


                // Second inner combination connector, on inner net 5 with NeedHardwareSinkPair.
                // Its PassivePortStub(9) matches the outer ConnectorLink 9.
                ActiveConnectorStub AcInCombinationToConnectorInstanz2Sb = new ActiveConnectorStub
                {
                    Index = 4,
                    Project = TestCombination,
                    Id = "Cyvofen_Id_Test_InCombination_CombinationConnectorToPair",
                    Test_IsCombinationConnector = true,
                    BindIndex = 3,
                    Connected = true,
                    Net = 5,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,

                };
                AcInCombinationToConnectorInstanz2Sb.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(9, new IdItemStub())
                {
                });

                TestCombination.Test_Get.Test_ActiveConnector.TestAll.Add(AcInCombinationToConnectorInstanz2Sb);
                TestCombination.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_Test_InCombination_CombinationConnectorToPair", TestPairing = string.Empty });



                TestCombination.Test_Get.Test_ActivePortGet.TestByBinding.Add(AcInCombinationToConnectorInstanz2Sb.MyOwner);
                TestCombination.Test_Get.Test_PassivePort.Test_ByIndex.Add(AcInCombinationToConnectorInstanz2Sb.MyOwner.Owner);

                // The combination's own getter also maps its name to an active port, here index 2,
                // separately from the mapping held by the main project.
                TestCombination.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new List<iActivePort> { new ActivePortStub { Index = 2 } });
                //End of Data




                string ErrorMessageShouldNotUsed;
                // Both arguments belong to the main project, and the assertion expects a refusal.
                // The out error message is received but never checked.
                bool test1 = LogicDecision.IsConnectionAllowed(TestAPCFirstSource, TestAPCFirstinstanz3, out ErrorMessageShouldNotUsed);
                Assert.IsFalse(test1, "Connection nicht  erlaubt   B/B hardware");

                // The same pair in reverse order must also be refused.
                test1 = LogicDecision.IsConnectionAllowed(TestAPCFirstinstanz3, TestAPCFirstSource, out ErrorMessageShouldNotUsed);
                Assert.IsFalse(test1, "Connection  nicht erlaubt   B/B hardware");

            }

            /// <summary>
            /// Expects a connection inside the combination to be allowed: an unconnected
            /// combination connector wired to an unconnected source in the same combination. From
            /// the outside, that combination connector is already linked to a net that holds a
            /// source.
            /// </summary>
            [Test()]

            public void Test_CombinationAußenVerbunden()
            {
                //Start of Data

                MainProjectStub NewTestMainProjekt = new MainProjectStub();
                // Same project layout as the first test, but with only one instance of the
                // combination, reached through active port 2.
                CombinationProjectStub TestCombination = new CombinationProjectStub { Owner = NewTestMainProjekt, Name = "TestCombination" };
                NewTestMainProjekt.TestCombinationProjects.Add(TestCombination);
                NewTestMainProjekt.Test_BaseObjectProvider = new BaseObjectProviderStub();
                TestCombination.Test_BaseObjectProvider = new BaseObjectProviderStub();
                PassiveCombinationStub PassiveCombination = new PassiveCombinationStub { Name = "TestCombination" };
                // Only active port 2 maps to the passive combination. ObjDummy owns that port, so
                // it is the outer side of the instance.
                NewTestMainProjekt.Test_Get.TestPassiveCombination.TestOfActivePort.Add(2, PassiveCombination);




                //Create stubs
                ActiveConnectorStub AcToPassiveInOwn = new ActiveConnectorStub
                {
                    Index = 1,
                    Project = NewTestMainProjekt,
                    Id = "Cyvofen_Id_Test_AP1-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                    Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new IdItemStub()))

                };
                // Outer source on net 1, which it shares with ObjDummy.
                NewTestMainProjekt.Test_Get.Test_ActiveConnector.TestAll.Add(AcToPassiveInOwn);
                NewTestMainProjekt.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_Test_AP1-C1", TestPairing = string.Empty });



                // Outer connector of the single instance. ConnectorLink 34 matches
                // PassivePortStub(34) owned by the inner combination connector
                // AcToActiveToPassiveInOwn.
                ActiveConnectorStub ObjDummy = new ActiveConnectorStub
                {
                    Index = 2,
                    Project = NewTestMainProjekt,
                    Id = "Cyvofen_Id_Test_AP2-C1",
                    ConnectorLink = 34,
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,

                };
                ObjDummy.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub())
                {
                });

                NewTestMainProjekt.Test_Get.Test_ActiveConnector.TestAll.Add(ObjDummy);
                NewTestMainProjekt.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_Test_AP2-C1", TestPairing = string.Empty });




                // A separate ActivePortStub with Index 2 stands for the instance's port in the
                // main project's TestOfCombinationProject mapping. It is a different object from
                // ObjDummy's own port, and only the same index value links them.
                ActivePortStub ObjDummy1 = new ActivePortStub
                {
                    Index = 2,
                };
                NewTestMainProjekt.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new List<iActivePort> { ObjDummy1 });


                // Unconnected combination connector inside TestCombination, with no source of its
                // own. Its active port is built without an index, and only the PassivePortStub(34)
                // owner is set, which is the value ObjDummy's ConnectorLink matches.
                ActiveConnectorStub AcToActiveToPassiveInOwn = new ActiveConnectorStub
                {
                    Index = 1,
                    Project = TestCombination,
                    Id = "Cyvofen_Id_TestC_AP3-C1",
                    Test_IsCombinationConnector = true,
                    BindIndex = 7,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                    Test_MyOwner = new ActivePortStub
                    {
                        Test_Owner = new PassivePortStub(34, new IdItemStub())
                    }
                };


                TestCombination.Test_Get.Test_ActiveConnector.TestAll.Add(AcToActiveToPassiveInOwn);
                TestCombination.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_TestC_AP3-C1", TestPairing = string.Empty });



                // Unconnected NO_HARDWARE source in the combination with no pairing. None of the
                // connectors in this test uses NEED_HARDWARE or B_HARDWARE.
                ActiveConnectorStub ObjSource = new ActiveConnectorStub
                {
                    Index = 2,
                    Project = TestCombination,
                    Id = "Cyvofen_Id_TestC_AP4-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,

                };
                ObjSource.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3, new IdItemStub())
                {
                });
                TestCombination.Test_Get.Test_ActiveConnector.TestAll.Add(ObjSource);
                TestCombination.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_TestC_AP4-C1", TestPairing = string.Empty });



                string ErrorMessageShouldNotUsed;
                // The call is expected to succeed even though the outer net of the instance
                // already carries the source AcToPassiveInOwn.
                bool test1 = LogicDecision.IsConnectionAllowed(AcToActiveToPassiveInOwn, ObjSource, out ErrorMessageShouldNotUsed);
                Assert.IsTrue(test1, "Connection   erlaubt");
                // The reversed order must give the same allowed result.
                test1 = LogicDecision.IsConnectionAllowed(ObjSource, AcToActiveToPassiveInOwn, out ErrorMessageShouldNotUsed);
                Assert.IsTrue(test1, "Connection   erlaubt ");

            }

        }
    }
}
