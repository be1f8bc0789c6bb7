/*
 * Builds a stub main project and a stub combination project, fills each with active connectors and
 * base connector entries that carry the same Id strings, and then asks
 * LogicDecision.IsConnectionAllowed whether a combination connector and a NEED_HARDWARE sink
 * inside the combination may be joined. The main project holds eight connectors across nets 1 to
 * 4, mixing A and B hardware, with one Id used twice and repeated link values. The combination
 * project holds two combination connectors and two sinks whose base entries name each other as
 * pairing partners. All stubs are wired before the two calls, and the test passes only if both
 * argument orders are allowed.
 */
using System;
using System.Collections.Generic;

using System.Security.Cryptography;


using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;

namespace Cyvofen.Fmsc
{
    #region Logikprüfung von Verbindungen (DBCheck zuweisungsbezogen und verbundenheitsbezogen)
    public static partial class LogicDecision
    {

        private partial class Test_LogicDecision_IsConnectionAllowed
        {
            /// <summary>
            /// Each connector below is registered twice: once in an active connector list and once
            /// as a base entry keyed by the same Id string. Changing an Id therefore means changing
            /// both places, or the two registrations no longer line up.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_CombinationAußenMehrmalsVorhandenVerbundenHardwareAB_Und_BA_UndNeedHardwarePairInnenFirstConnection()//Test_LogicDecision_IsConnectionAllowed
            {
                // Owner points the combination at the main project, and the main project lists the
                // combination in TestCombinationProjects, so the two are linked in both
                // directions.
                MainProjectStub Project = new MainProjectStub();
                CombinationProjectStub CombinationProject = new CombinationProjectStub()
                {
                    Owner = Project,
                    Name = "TestCombination"
                };
                Project.TestCombinationProjects.Add(CombinationProject);
                // Each project gets its own base object provider instance, so base entries added
                // for the combination stay out of the main project's TestBaseList and the reverse.
                Project.Test_BaseObjectProvider = new BaseObjectProviderStub();
                CombinationProject.Test_BaseObjectProvider = new BaseObjectProviderStub();

                // The passive combination shares the name "TestCombination" with the combination
                // project.
                PassiveCombinationStub PassiveCombination = new PassiveCombinationStub()
                {
                    Name = "TestCombination",
                };
                // The passive combination is stored under key 2, the same number as the first
                // active port listed for the combination further down.
                Project.Test_Get.TestPassiveCombination.TestOfActivePort.Add(2, PassiveCombination);


                #region Gerätetest Verbindung über 2 Verbindungsstücke ohne Kombination
                // Net 1 pair: AP1_C1 is a connected B_HARDWARE source and AP2_C1 a connected
                // A_HARDWARE non-source, so this net mixes both hardware kinds. AP1_C1 leaves
                // ConnectorLink unset.
                ActiveConnectorStub AP1_C1 = new ActiveConnectorStub()
                {
                    Index = 1,
                    Project = Project,
                    Id = "Cyvofen_Id_Test_AP1-C1",
                    
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = true,
                    Net = 1,
                    
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.B_HARDWARE,
                };
                // In the main project, only the four source connectors sit on a PassiveDeviceStub
                // at the bottom of their owner chain. The non-source connectors and all
                // combination connectors use an IdItemStub instead.
                AP1_C1.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new PassiveDeviceStub(0)));
                // TestAll collects every connector of the main project; all eight main-project
                // connectors are added here, and none from the combination.
                Project.Test_Get.Test_ActiveConnector.TestAll.Add(AP1_C1);
                // An empty TestPairing gives this base entry no partner, unlike the two
                // NEED_HARDWARE entries in the combination, which point at each other.
                Project.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP1-C1",
                    TestPairing = string.Empty,
                });

                // ConnectorLink 7 is also given to Instanz2Connector1 on net 3, so two non-source
                // connectors in different nets carry the same link value.
                ActiveConnectorStub AP2_C1 = new ActiveConnectorStub()
                {
                    Index = 2,
                    Project = Project,
                    Id = "Cyvofen_Id_Test_AP2-C1",
                    ConnectorLink = 7,
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE,
                };
                AP2_C1.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub()));
                Project.Test_Get.Test_ActiveConnector.TestAll.Add(AP2_C1);
                Project.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP2-C1",
                    TestPairing = string.Empty,
                });

                #endregion

                #region Innen-2-2

                // Net 2 repeats the source/sink layout with an A_HARDWARE source at index 1 and
                // BindIndex 1. It matches AP1_C1's index and BindIndex but differs in net and
                // hardware kind.
                ActiveConnectorStub Instanz1Source2 = new ActiveConnectorStub()
                {
                    Index = 1,
                    Project = Project,
                    Id = "Cyvofen_Id_Test__Instanz1Source2",
                    
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = true,
                    Net = 2,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE,
                };
                Instanz1Source2.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3, new PassiveDeviceStub(0)));
                Project.Test_Get.Test_ActiveConnector.TestAll.Add(Instanz1Source2);
                Project.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test__Instanz1Source2",
                    TestPairing = string.Empty,
                });

                // Index 5 and ConnectorLink 9 recur in Instanz2Connector2 on net 4, giving a
                // second repeated link value besides 7.
                ActiveConnectorStub Instanz1Connector2 = new ActiveConnectorStub()
                {
                    Index = 5,
                    Project = Project,
                    Id = "Cyvofen_Id_Test_Instanz1Connector2",
                    ConnectorLink = 9,
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 2,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE,
                };
                Instanz1Connector2.Test_MyOwner = new ActivePortStub(4, new PassivePortStub(4, new IdItemStub()));
                Project.Test_Get.Test_ActiveConnector.TestAll.Add(Instanz1Connector2);
                Project.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_Instanz1Connector2",
                    TestPairing = string.Empty,
                });

                #endregion

                #region Innen-2-3

                // This net 3 source reuses AP1_C1's Id but has index 3, A_HARDWARE instead of
                // B_HARDWARE, and its own owner port 5. The Id string alone therefore does not
                // tell the two connectors apart.
                ActiveConnectorStub AP1_C1_2 = new ActiveConnectorStub()
                {
                    Index = 3,
                    Project = Project,
                    Id = "Cyvofen_Id_Test_AP1-C1",
                    
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = true,
                    Net = 3,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE,
                };
                AP1_C1_2.Test_MyOwner = new ActivePortStub(5, new PassivePortStub(5, new PassiveDeviceStub(0)));
                Project.Test_Get.Test_ActiveConnector.TestAll.Add(AP1_C1_2);
                // A second base entry with the Id "Cyvofen_Id_Test_AP1-C1", matching the connector
                // above that shares the Id.
                Project.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP1-C1",
                    TestPairing = string.Empty,
                });

                // BindIndex 3 here differs from the BindIndex 2 of the non-source connectors in
                // nets 1 and 2, while its link value 7 matches AP2_C1.
                ActiveConnectorStub Instanz2Connector1 = new ActiveConnectorStub()
                {
                    Index = 4,
                    Project = Project,
                    Id = "Cyvofen_Id_Test_Instanz2Connector1",
                    ConnectorLink = 7,
                    Test_IsCombinationConnector = false,
                    BindIndex = 3,
                    Connected = true,
                    Net = 3,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE,
                };
                Instanz2Connector1.Test_MyOwner = new ActivePortStub(6, new PassivePortStub(6, new IdItemStub()));
                Project.Test_Get.Test_ActiveConnector.TestAll.Add(Instanz2Connector1);
                Project.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_Instanz2Connector1",
                    TestPairing = string.Empty,
                });

                #endregion

                #region Innen-3-1

                // Net 4 uses a B_HARDWARE source, so nets 1 and 4 have B_HARDWARE sources and nets
                // 2 and 3 have A_HARDWARE sources.
                ActiveConnectorStub Instanz2Source2 = new ActiveConnectorStub()
                {
                    Index = 1,
                    Project = Project,
                    Id = "Cyvofen_Id_Test__Instanz2Source2",
                    
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = true,
                    Net = 4,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.B_HARDWARE,
                };
                // Owner port index 7 is also used for CombinationAussenConnector1's owner in the
                // combination project, so port indexes repeat across the two projects.
                Instanz2Source2.Test_MyOwner = new ActivePortStub(7, new PassivePortStub(7, new PassiveDeviceStub(0)));
                Project.Test_Get.Test_ActiveConnector.TestAll.Add(Instanz2Source2);
                Project.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test__Instanz2Source2",
                    TestPairing = string.Empty,
                });

                // Index 5 and link 9 duplicate Instanz1Connector2's values, while BindIndex 3
                // matches Instanz2Connector1.
                ActiveConnectorStub Instanz2Connector2 = new ActiveConnectorStub()
                {
                    Index = 5,
                    Project = Project,
                    Id = "Cyvofen_Id_Test_Instanz2Connector2",
                    ConnectorLink = 9,
                    Test_IsCombinationConnector = false,
                    BindIndex = 3,
                    Connected = true,
                    Net = 4,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE,
                };
                Instanz2Connector2.Test_MyOwner = new ActivePortStub(8, new PassivePortStub(8, new IdItemStub()));
                Project.Test_Get.Test_ActiveConnector.TestAll.Add(Instanz2Connector2);
                Project.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_Instanz2Connector2",
                    TestPairing = string.Empty,
                });

                #endregion


                #region Außen-1-ActivePort-Of-Combination
                // The main project's lookup of active ports by combination name is keyed with
                // CombinationProject.Name, so renaming the combination keeps this key in step. It
                // lists ports 2 and 3, the same numbers as the Index values of NeedHardwareSink
                // and NeedHardwareSinkPair.
                Project.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add(CombinationProject.Name,
                    new List<iActivePort>()
                    {
                        new ActivePortStub()//erstmals angeschlossen Index 2
                        {
                            Index = 2, 
                        },
                        new ActivePortStub()//erstmals angeschlossen Index 3
                        {
                            Index = 3, 
                        },
                    });
                #endregion


                #region Kombinationstest bis zum zweiten Kombinationssteckerdoppel    Außen-2-3

                // Outer combination connector: it is flagged as a combination connector, is not
                // connected, has no Net value, and is an A_HARDWARE source. It is the first
                // argument of the first tested call.
                ActiveConnectorStub CombinationAussenConnector1 = new ActiveConnectorStub()
                {
                    Index = 1,
                    Project = CombinationProject,
                    Id = "Cyvofen_Id_Test_InCombination_CombinationConnector",
                    
                    Test_IsCombinationConnector = true,
                    BindIndex = 1,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE,
                };
                CombinationAussenConnector1.Test_MyOwner = new ActivePortStub(7, new PassivePortStub(7, new IdItemStub()));
                CombinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(CombinationAussenConnector1);
                // It is registered only in the combination project's own lists, so the main
                // project's TestAll and TestBaseList do not contain it.
                CombinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_InCombination_CombinationConnector",   
                    TestPairing = string.Empty,                    
                });

                #endregion

                #region Kombinationsinnentest NeedsHardware zu ...Pair

                // This NEED_HARDWARE sink has Has_Source false and no Net value, and it is the
                // other connector in both tested calls. Its BindIndex 2 is shared with its pair.
                ActiveConnectorStub NeedHardwareSink = new ActiveConnectorStub()
                {
                    Index = 2,
                    Project = CombinationProject,
                    Id = "Cyvofen_Id_Test_InCombination_NeedHardwareSink",
                    
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE,
                };
                NeedHardwareSink.Test_MyOwner = new ActivePortStub(6, new PassivePortStub(6, new IdItemStub()));
                CombinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(NeedHardwareSink);
                // TestPairing holds NeedHardwareSinkPair's Id, and that entry's TestPairing holds
                // this one's Id, so the two base entries reference each other by Id.
                CombinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_InCombination_NeedHardwareSink",
                    TestPairing = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair",
                });

                // The pair partner sits at index 3 with the same hardware type, flags and
                // BindIndex as NeedHardwareSink, but it is owned by port 5 instead of 6.
                ActiveConnectorStub NeedHardwareSinkPair = new ActiveConnectorStub()
                {
                    Index = 3,
                    Project = CombinationProject,
                    Id = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair",
                    
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE,
                };
                NeedHardwareSinkPair.Test_MyOwner = new ActivePortStub(5, new PassivePortStub(5, new IdItemStub()));
                CombinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(NeedHardwareSinkPair);
                CombinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair",
                    TestPairing = "Cyvofen_Id_Test_InCombination_NeedHardwareSink",
                });

                #endregion

                #region Kombinationsinnentest vorhandenen Steckern    

                // Second combination connector at index 4 with BindIndex 3, owned by port 9. It
                // takes part only through the project lists, since both calls below pass
                // CombinationAussenConnector1 instead.
                ActiveConnectorStub CombinationAussenConnector1ToPair = new ActiveConnectorStub()
                {
                    Index = 4,
                    Project = CombinationProject,
                    Id = "Cyvofen_Id_Test_InCombination_CombinationConnectorToPair",
                    
                    Test_IsCombinationConnector = true,
                    BindIndex = 3,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE,
                };
                CombinationAussenConnector1ToPair.Test_MyOwner = new ActivePortStub(9, new PassivePortStub(9, new IdItemStub()));
                CombinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(CombinationAussenConnector1ToPair);
                CombinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_InCombination_CombinationConnectorToPair",
                    TestPairing = string.Empty,
                });

                #endregion

                #region ActivePort-Of-Combination Kombinationsinnentest vorhandenen Steckern

                // The combination project's own port lookup uses the literal "TestCombination",
                // equal to CombinationProject.Name. It holds only port 2, whereas the main
                // project's entry for the same name holds ports 2 and 3.
                CombinationProject.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination",
                    new List<iActivePort>()
                    {
                        new ActivePortStub()//erstmals angeschlossen Index 2
                        {
                            Index = 2, 
                        },
                    });
                #endregion

                // ISits is overwritten by each call and checked right after it, so each assertion
                // sees only its own call's result.
                bool ISits = false;
                // Both calls fill ExceptionMessage, but it is never asserted; only the boolean
                // result decides whether the test passes.
                string ExceptionMessage;
                ISits = LogicDecision.IsConnectionAllowed(CombinationAussenConnector1, NeedHardwareSink, out ExceptionMessage);
                NUnit.Framework.Assert.IsTrue(ISits, "Connection   erlaubt   A/B hardware");
                // With the arguments swapped, the test requires the same true result when the sink
                // is passed first. A change that makes the decision depend on argument order for
                // this pair fails this assertion.
                ISits = LogicDecision.IsConnectionAllowed(NeedHardwareSink, CombinationAussenConnector1, out ExceptionMessage);
                NUnit.Framework.Assert.IsTrue(ISits, "Connection    erlaubt   A/B hardware");
            }

        }

    }
    #endregion    
}
