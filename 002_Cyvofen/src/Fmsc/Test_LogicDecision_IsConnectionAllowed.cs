/*
 * Unit test that runs LogicDecision.IsConnectionAllowed against hand-built stub projects. A main
 * project holds two player connectors. A combination project, owned by the main project, holds one
 * combination connector and two connectors typed NEED_HARDWARE that name each other as pairing
 * partners. Every connector goes into its project's Test_Get connector list and, under the same
 * Id, into that project's base object provider as a BaseConnectorStub. The setup is built twice
 * from scratch: with the first player typed A_HARDWARE the connection must be allowed, and with it
 * typed NO_HARDWARE it must be refused, in both argument orders each time.
 */
using System;
using NUnit.Framework;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;


namespace Cyvofen.Fmsc
{
    public static partial class LogicDecision
    {
        #region Test
        #region Person
        private partial class Test_LogicDecision_IsConnectionAllowed
        {
            /// <summary>
            /// Combination Hardware hat Automatik verbunden
            /// verbindung mit Passiver Hardware2 die als Combination benötigt wird.
            /// ->(PersonVerbindet) Combination Hardware kann Person (Main Project) verbinden
            /// </summary>
            [Test]
            public void Test_CombinationInnenVerbundenMitNeedHardwarePair()
            {
                #region Projects
                MainProjectStub mainProject = new MainProjectStub();
                // The link is set in both directions: the combination names the main project as
                // Owner, and the main project lists the combination in TestCombinationProjects.
                CombinationProjectStub
                   combinationProject = new CombinationProjectStub()
                {
                    Owner = mainProject,
                    Name = "TestCombination"
                };
                mainProject.TestCombinationProjects.Add(combinationProject);


                // Each project gets its own provider, and each connector's base entry goes into
                // the provider of the project whose Test_Get list that connector joins.
                mainProject.Test_BaseObjectProvider = new BaseObjectProviderStub();
                combinationProject.Test_BaseObjectProvider = new BaseObjectProviderStub();
                #region mainProject init
                #region init player
                // Player 1 is a source, not yet connected, typed A_HARDWARE; this hardware type
                // and the PassiveDeviceStub at the end of its owner chain are what the second
                // scenario changes when the expected result turns to false.
                ActiveConnectorStub player_C1_Data = new ActiveConnectorStub()
                {
                    Index = 1,
                    Project = mainProject,
                    Id = "Cyvofen_Id_Test_AP1-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE, //extern
                };
                // Owner chain here: connector, then active port 1, then passive port 1, then a
                // PassiveDeviceStub, where every other connector's chain ends in a plain
                // IdItemStub.
                player_C1_Data.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new PassiveDeviceStub(0)));
                mainProject.Test_Get.Test_ActiveConnector.TestAll.Add(player_C1_Data);
                // An empty TestPairing gives this connector no pairing Id, unlike the two
                // NEED_HARDWARE connectors further down, whose entries name each other.
                mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP1-C1",
                    TestPairing = string.Empty
                });

                ///////combinationHardware

                ActiveConnectorStub player_C2_Data = new ActiveConnectorStub()
                {
                    Index = 2,
                    Project = mainProject,
                    Id = "Cyvofen_Id_Test_AP2-C1",
                    ConnectorLink = 7,
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE, // Automatik verbunden
                };
                // Player 2 has ConnectorLink 7, the same number as the passive port that carries
                // the combination connector CO_L_C1 below; the second scenario changes both values
                // to 5, so they stay equal in both runs.
                player_C2_Data.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub()));
                mainProject.Test_Get.Test_ActiveConnector.TestAll.Add(player_C2_Data);
                mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP2-C1",
                    TestPairing = string.Empty
                });

                // The passive combination carries the combination project's Name, TestCombination,
                // and is stored under key 2, the same number as player 2's active port index.
                PassiveCombinationStub passive = new PassiveCombinationStub() { Name = "TestCombination" };
                mainProject.Test_Get.TestPassiveCombination.TestOfActivePort.Add(2, passive);
                #endregion
                #endregion
                #region combination init
                // The only connector flagged Test_IsCombinationConnector: already connected on net
                // 1, a source, typed NO_HARDWARE.
                ActiveConnectorStub CO_L_C1 = new ActiveConnectorStub()
                {
                    Index = 1,
                    Project = combinationProject,
                    Id = "Cyvofen_Id_Test_AP3-C1",
                    Test_IsCombinationConnector = true,
                    BindIndex = 1,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE, // Automatik verbunden
                };
                // Passive port index 7 is the value player 2's ConnectorLink matches.
                CO_L_C1.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(7, new IdItemStub()));
                combinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(CO_L_C1);
                combinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP3-C1",
                    TestPairing = string.Empty
                });
                // Only this connector's active port goes into TestByBinding and only its passive
                // port into Test_ByIndex, so those stub lists of the combination project hold
                // nothing else.
                combinationProject.Test_Get.Test_ActivePortGet.TestByBinding.Add(CO_L_C1.MyOwner);
                // The cast throws InvalidCastException unless the active port's owner is a
                // PassivePortStub.
                combinationProject.Test_Get.Test_PassivePort.Test_ByIndex.Add((PassivePortStub)CO_L_C1.MyOwner.Owner);

                // First of the two NEED_HARDWARE connectors; both are connected on net 1 with
                // BindIndex 2 and are not sources.
                ActiveConnectorStub CO_C1_Data = new ActiveConnectorStub()
                {
                    Index = 2,
                    Project = mainProject,
                    Id = "Cyvofen_Id_Test_AP4-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE, //benötigt Extern als Passiv combination
                };
                // Here it sits on active port 2 over passive port 2; the second scenario moves it
                // to active port 3 over passive port 4.
                CO_C1_Data.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub()));
                combinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(CO_C1_Data);
                // This entry names AP4-C2 as its partner, and the entry for AP4-C2 names AP4-C1,
                // so the pairing holds from either side.
                combinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP4-C1",
                    TestPairing = "Cyvofen_Id_Test_AP4-C2"
                });
                ActiveConnectorStub CO_C2_Data = new ActiveConnectorStub()
                {
                    Index = 3,
                    Project = mainProject,
                    Id = "Cyvofen_Id_Test_AP4-C2",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE, //benötigt Extern als Passiv combination
                };
                // Here it sits on active port 1 over passive port 1; the second scenario moves it
                // to active port 6 over passive port 7.
                CO_C2_Data.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new IdItemStub()));
                combinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(CO_C2_Data);
                combinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP4-C2",
                    TestPairing = "Cyvofen_Id_Test_AP4-C1"
                });
                #endregion
                #endregion
                // Receives the method's log text through out; each call overwrites it and the test
                // never reads it.
                string logDataString;
                #region allowed
                #region Projects
                // Expected true: with player 1 typed A_HARDWARE, the method must allow the
                // connection between the two players.
                bool isAllowed = IsConnectionAllowed(player_C1_Data, player_C2_Data, out logDataString);
                Assert.IsTrue(isAllowed, "Connection  erlaubt   A hardware");
                // Swapping the arguments checks that the decision does not depend on which
                // connector is passed first.
                isAllowed = IsConnectionAllowed(player_C2_Data, player_C1_Data, out logDataString);
                Assert.IsTrue(isAllowed, "Connection  erlaubt   A hardware");
                #endregion
                #region Person
                #region mainProject init

                // The second scenario rebuilds every object, so nothing registered in the first
                // run's stub lists is visible here; the same variables are simply reassigned.
                mainProject = new MainProjectStub();
                combinationProject = new CombinationProjectStub()
                {
                    Owner = mainProject,
                    Name = "TestCombination"
                };
                mainProject.TestCombinationProjects.Add(combinationProject);


                mainProject.Test_BaseObjectProvider = new BaseObjectProviderStub();
                combinationProject.Test_BaseObjectProvider = new BaseObjectProviderStub();
                #region init player
                // Player 1 now has NO_HARDWARE and an IdItemStub at the end of its owner chain
                // instead of a PassiveDeviceStub; everything else about it is unchanged from the
                // first scenario.
                player_C1_Data = new ActiveConnectorStub()
                {
                    Index = 1,
                    Project = mainProject,
                    Id = "Cyvofen_Id_Test_AP1-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE, // Automatik verbunden
                };
                player_C1_Data.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new IdItemStub()));
                mainProject.Test_Get.Test_ActiveConnector.TestAll.Add(player_C1_Data);
                mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP1-C1",
                    TestPairing = string.Empty
                });

                ///////combinationHardware

                player_C2_Data = new ActiveConnectorStub()
                {
                    Index = 2,
                    Project = mainProject,
                    Id = "Cyvofen_Id_Test_AP2-C1",
                    ConnectorLink = 5,
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE, // Automatik verbunden
                };
                // ConnectorLink is 5 this time, again equal to the passive port index given to
                // CO_L_C1 below.
                player_C2_Data.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub()));
                mainProject.Test_Get.Test_ActiveConnector.TestAll.Add(player_C2_Data);
                mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP2-C1",
                    TestPairing = string.Empty
                });

                // Registered as before, under key 2 with the name TestCombination, so this part of
                // the setup does not differ between the scenarios.
                passive = new PassiveCombinationStub() { Name = "TestCombination" };
                mainProject.Test_Get.TestPassiveCombination.TestOfActivePort.Add(2, passive);
                #endregion
                #endregion
                #region combination init
                CO_L_C1 = new ActiveConnectorStub()
                {
                    Index = 1,
                    Project = combinationProject,
                    Id = "Cyvofen_Id_Test_AP3-C1",
                    Test_IsCombinationConnector = true,
                    BindIndex = 1,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE, // Automatik verbunden
                };
                // Passive port 5 matches player 2's ConnectorLink of 5.
                CO_L_C1.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(5, new IdItemStub()));
                combinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(CO_L_C1);
                combinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP3-C1",
                    TestPairing = string.Empty
                });
                // As in the first scenario, only CO_L_C1's ports are added to the binding and
                // passive-port lookup lists.
                combinationProject.Test_Get.Test_ActivePortGet.TestByBinding.Add(CO_L_C1.MyOwner);
                combinationProject.Test_Get.Test_PassivePort.Test_ByIndex.Add((PassivePortStub)CO_L_C1.MyOwner.Owner);

                CO_C1_Data = new ActiveConnectorStub()
                {
                    Index = 2,
                    Project = mainProject,
                    Id = "Cyvofen_Id_Test_AP4-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE, //benötigt Extern als Passiv combination
                };
                // Moved to active port 3 over passive port 4; its partner's pairing entry is
                // unchanged.
                CO_C1_Data.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(4, new IdItemStub()));
                combinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(CO_C1_Data);
                combinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP4-C1",
                    TestPairing = "Cyvofen_Id_Test_AP4-C2"
                });
                CO_C2_Data = new ActiveConnectorStub()
                {
                    Index = 3,
                    Project = mainProject,
                    Id = "Cyvofen_Id_Test_AP4-C2",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE, //benötigt Extern als Passiv combination
                };
                // Moved to active port 6 over passive port 7; the pairing entries still name each
                // other.
                CO_C2_Data.Test_MyOwner = new ActivePortStub(6, new PassivePortStub(7, new IdItemStub()));
                combinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(CO_C2_Data);
                combinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP4-C2",
                    TestPairing = "Cyvofen_Id_Test_AP4-C1"
                });
                #endregion
                #endregion
                #endregion
                #region notAllowed
                #region Projects
                // Expected false: with neither player typed as hardware, as the assertion message
                // says, the method must refuse the connection.
                isAllowed = IsConnectionAllowed(player_C1_Data, player_C2_Data, out logDataString);
                Assert.IsFalse(isAllowed, "Connection nicht erlaubt   keine hardware");
                // The reversed order must refuse as well, so the outcome is the same whichever
                // player is passed first.
                isAllowed = IsConnectionAllowed(player_C2_Data, player_C1_Data, out logDataString);
                Assert.IsFalse(isAllowed, "Connection nicht erlaubt   keine hardware");
                #endregion
                #region Person
                #endregion
                #endregion
            }
        }
        #endregion
        #endregion
    }
}
