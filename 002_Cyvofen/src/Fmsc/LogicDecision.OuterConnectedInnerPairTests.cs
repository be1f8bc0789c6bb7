/*
 * Two NUnit tests build a main project that holds one combination project. They wire stub
 * connectors, ports and base-object entries into both projects, then require IsConnectionAllowed
 * to return true for the inner pair AP03.C1 and AP04.C1, called in both argument orders. Each test
 * first fills the main project's connector list and base list, then registers a passive
 * combination and the combination's active ports, and finally fills the combination project's own
 * lists. Inside the combination, AP04.C1 and AP04.C2 name each other as pairing partners, and
 * AP04.C2 is already connected on net 2 to AP05.C2. The tests differ only in which outer source
 * carries A_HARDWARE and which carries B_HARDWARE, and in the owner-port indices of the inner
 * pair.
 */
using System;
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.Enums;
using NUnit.Framework;

namespace Cyvofen.Fmsc
{
    /// <summary>
    /// Logikklasse
    /// </summary>
    public static partial class LogicDecision
    {
        private partial class Test_LogicDecision_IsConnectionAllowed
        {
            /// <summary>
            /// Combinationsprojekt:
            ///         13                                           HW   angebundener Verbidnungspartner (A,B)  
            ///  01 [AP02] <--> (AP03) 11 [AP04] <--> (AP05) 12      12    Pairing wird erzwungen wegen B
            ///                               [AP04] <--> (AP05) 12      1    No Pairing wird erzwungen wegen A und B
            /// 
            /// Projekt:
            ///    (AP01) 01        
            ///                                        
            /// 
            ///                                          
            ///         11   (AP02) <--> [AP02] 12     ..     Kein Test, weil Combinationsgrenze
            /// </summary>
            [Test]
            public void Test_CombinationAußenVerbundenUndNeedHardwareInnenMitPair1()
            {
                #region arange ===================================================

                #region Main Project

                // Every stub in this test is a local, so the two tests share no project, connector
                // or list objects.
                var stubProject = new MainProjectStub();

                // The name "TestCombination" appears again on the passive combination and as the
                // key of the active-port map below, so all three refer to this one combination by
                // name.
                var stubCombination = new CombinationProjectStub { Owner = stubProject, Name = "TestCombination" };

                // Adding the combination to the main project's list gives a link from parent to
                // child, alongside the Owner link from child to parent set just above.
                stubProject.TestCombinationProjects.Add(stubCombination);

                // Each project gets its own base-object provider, and every connector's base entry
                // goes into the provider of the project that holds it, so main-project Ids and
                // combination Ids sit in separate lists.
                stubProject.Test_BaseObjectProvider = new BaseObjectProviderStub();

                stubCombination.Test_BaseObjectProvider = new BaseObjectProviderStub();

                // Key 2 in the map below matches the index of the main-project active port that
                // owns AP02.C1 and of the active port listed for the combination further down.
                PassiveCombinationStub stubPassiveCombination = new PassiveCombinationStub { Name = "TestCombination" };

                stubProject.Test_Get.TestPassiveCombination.TestOfActivePort.Add(2, stubPassiveCombination);

                //AP01.C1
                ActiveConnectorStub stubActiveConnector1 = new ActiveConnectorStub 
                    {
                        Index = 1, 
                        Project = stubProject, 
                        Id = "Cyvofen_Id_Test_AP1-C1", 
                        Test_IsCombinationConnector = false,
                        BindIndex = 1,
                        Connected = true,
                        Net = 1,
                        Data_Type = "testType",
                        TestIsSource = true,
                        Has_Source = true,
                        TestHardwareType = ConnectorHardwareTyp.A_HARDWARE,
                    };

                // AP01.C1 is a source on active port 1, which sits over a passive port on a
                // PassiveDeviceStub. Its Net 1 is shared with AP02.C1, and in this test it carries
                // A_HARDWARE.
                stubActiveConnector1.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new PassiveDeviceStub(0)));

                // The connector is registered in the main project's connector list; the base entry
                // added next uses the same Id string.
                stubProject.Test_Get.Test_ActiveConnector.TestAll.Add(stubActiveConnector1);

                // An empty TestPairing gives this outer connector no partner entry in the base
                // list.
                stubProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_Test_AP1-C1", TestPairing = string.Empty });

                //AP02.C1
                ActiveConnectorStub stubActiveConnector2 = new ActiveConnectorStub 
                {
                    Index = 2,
                    Project = stubProject,
                    Id = "Cyvofen_Id_Test_AP2-C1",
                    ConnectorLink = 7,
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                };

                // AP02.C1 sits on active port 2, the key of the passive combination. Its
                // ConnectorLink 7 equals the owner-port index given to AP03.C1 inside the
                // combination, which ties this outer connector to the first connector checked in
                // the act part.
                stubActiveConnector2.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub()));

                stubProject.Test_Get.Test_ActiveConnector.TestAll.Add(stubActiveConnector2);

                stubProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_Test_AP2-C1", TestPairing = string.Empty });
                

                //AP02.CombiCon2
                ActiveConnectorStub stubActiveConnector3 = new ActiveConnectorStub
                {
                    Index = 3,
                    Project = stubProject,
                    Id = "Cyvofen_Id_Test_AP2-CombiCon2",
                    ConnectorLink = 9,
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Net = 5,
                    Connected = true,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                };

                // AP02.CombiCon2 has the same BindIndex 2 as AP02.C1 but sits on net 5, the net of
                // the fourth stub. Its ConnectorLink 9 equals the owner-port index of AP05.C2
                // inside the combination.
                stubActiveConnector3.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3, new IdItemStub()));

                stubProject.Test_Get.Test_ActiveConnector.TestAll.Add(stubActiveConnector3);

                stubProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_Test_AP2-CombiCon2", TestPairing = string.Empty });

                //AP04.C2
                ActiveConnectorStub stubActiveConnector4 = new ActiveConnectorStub
                {
                    Index = 4,
                    Project = stubProject,
                    Id = "Cyvofen_Id_Test_AP2-CombiCon2",
                    ConnectorLink = -1,
                    Test_IsCombinationConnector = false,
                    BindIndex = 3,
                    Net = 5,
                    Connected = true,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.B_HARDWARE,
                };

                // This connector reuses the Id of AP02.CombiCon2 while its base entry below is
                // registered as "Cyvofen_Id_Test_AP2-C2"; a lookup by Id therefore finds the entry
                // of AP02.CombiCon2, not this one.
                stubActiveConnector4.Test_MyOwner = new ActivePortStub(4, new PassivePortStub(4, new PassiveDeviceStub(0)));

                // The fourth stub shares net 5 with AP02.CombiCon2 and is a source with B_HARDWARE
                // in this test. Its ConnectorLink is -1, unlike the 7 and 9 of the two AP02
                // connectors.
                stubProject.Test_Get.Test_ActiveConnector.TestAll.Add(stubActiveConnector4);

                // Every main-project base entry in this test has an empty pairing. Pairing values
                // appear only on the AP04 pair inside the combination.
                stubProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_Test_AP2-C2", TestPairing = string.Empty });


                // The combination's active-port list holds a single port whose Index 2 matches the
                // passive-combination key above.
                ActivePortStub stubActivePort2InCombination = new ActivePortStub { Index = 2 };

                stubProject.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new List<iActivePort> { stubActivePort2InCombination });
               
                #endregion

                #region Combination Project

                //AP03.C1
                ActiveConnectorStub stubActiveConnector5 = new ActiveConnectorStub
                {
                    Index = 1,
                    Project = stubCombination,
                    Id = "Cyvofen_Id_TestC_AP3-C1",
                    Test_IsCombinationConnector = true,
                    BindIndex = 1,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                };

                // AP03.C1 is a combination connector that is not connected and has no Net set. Its
                // owner-port index 7 matches the ConnectorLink of AP02.C1.
                stubActiveConnector5.Test_MyOwner = new ActivePortStub(7, new PassivePortStub(7, new IdItemStub()));

                // From here on, connectors and base entries go into the combination's lists, not
                // the main project's.
                stubCombination.Test_Get.Test_ActiveConnector.TestAll.Add(stubActiveConnector5);

                stubCombination.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_TestC_AP3-C1", TestPairing = string.Empty });


                // This stub is AP04.C1, the second connector passed to the check. It needs
                // hardware, is not connected, has neither source flag set and has no Net.
                ActiveConnectorStub stubActiveConnector6 = new ActiveConnectorStub
                {
                    Index = 2,
                    Project = stubCombination,
                    Id = "Cyvofen_Id_TestC_AP4-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE,
                };

                // The owner-port index 8 here becomes 6 in the second test.
                stubActiveConnector6.Test_MyOwner = new ActivePortStub(8, new PassivePortStub(8, new IdItemStub()));

                stubCombination.Test_Get.Test_ActiveConnector.TestAll.Add(stubActiveConnector6);

                // AP04.C1 names AP04.C2 as its pairing, and the entry for AP04.C2 below names
                // AP04.C1, so the pair is mutual.
                stubCombination.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_TestC_AP4-C1", TestPairing = "Cyvofen_Id_TestC_AP4-C2" });


                //AP04.C2
                ActiveConnectorStub stubActiveConnector7 = new ActiveConnectorStub
                {
                    Index = 3,
                    Project = stubCombination,
                    Id = "Cyvofen_Id_TestC_AP4-C2",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 2,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE,
                };

                // AP04.C2 is connected on net 2 together with AP05.C2 and also needs hardware. Its
                // owner-port index 10 becomes 5 in the second test.
                stubActiveConnector7.Test_MyOwner = new ActivePortStub(10, new PassivePortStub(10, new IdItemStub()));

                stubCombination.Test_Get.Test_ActiveConnector.TestAll.Add(stubActiveConnector7);

                // This entry is the reverse half of the mutual pairing started at AP04.C1.
                stubCombination.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_TestC_AP4-C2", TestPairing = "Cyvofen_Id_TestC_AP4-C1" });

                //AP05.C2
                ActiveConnectorStub stubActiveConnector8 = new ActiveConnectorStub
                {
                    Index = 4,
                    Project = stubCombination,
                    Id = "Cyvofen_Id_TestC_AP5-C2",
                    Test_IsCombinationConnector = true,
                    BindIndex = 3,
                    Connected = true,
                    Net = 2,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                };

                // AP05.C2 is a combination connector on net 2. Its owner-port index 9 matches the
                // ConnectorLink of AP02.CombiCon2, in the same way that 7 matches AP03.C1 with
                // AP02.C1.
                stubActiveConnector8.Test_MyOwner = new ActivePortStub(9, new PassivePortStub(9, new IdItemStub()));

                stubCombination.Test_Get.Test_ActiveConnector.TestAll.Add(stubActiveConnector8);

                stubCombination.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_TestC_AP5-C2", TestPairing = string.Empty });


                #endregion
                #endregion
                #region act ======================================================

                // debugInfo receives the out text of each call and is overwritten by the second
                // call. No assertion reads it.
                string debugInfo;

                // The first call passes the unconnected combination connector first and the
                // unconnected NEED_HARDWARE connector second, and the assertion requires true.
                bool testResult = IsConnectionAllowed(stubActiveConnector5, stubActiveConnector6, out debugInfo);
                Assert.IsTrue(testResult, "Connection  erlaubt   A/B hardware");
                
                // The arguments are swapped and the same true result is required, so the outcome
                // must not depend on the argument order.
                testResult = IsConnectionAllowed(stubActiveConnector6, stubActiveConnector5, out debugInfo);
                Assert.IsTrue(testResult, "Connection  erlaubt   A/B hardware");

                #endregion
            }

            /// <summary>
            /// Combinationsprojekt:
            ///         13                                           HW   angebundener Verbidnungspartner (A,B)  
            ///  01 [AP02] <--> (AP03) 11 [AP04] <--> (AP05) 12      12    Pairing wird erzwungen wegen B
            ///                               [AP04] <--> (AP05) 12       
            /// 
            /// Projekt:
            ///    (AP01) 01        
            ///                                        
            /// 
            ///                                          
            ///         11   (AP02) <--> [AP02] 12     ..     Kein Test, weil Combinationsgrenze
            /// </summary>
            [Test]
            public void Test_CombinationAußenVerbundenUndNeedHardwareInnenMitPair2()
            {
                #region arange ===================================================

                #region Main Project

                // The arrangement repeats the first test with new stubs. Only the hardware types
                // of the two outer sources and the owner ports of AP04.C1 and AP04.C2 differ.
                var stubProject = new MainProjectStub();

                var stubCombination = new CombinationProjectStub { Owner = stubProject, Name = "TestCombination" };

                stubProject.TestCombinationProjects.Add(stubCombination);

                stubProject.Test_BaseObjectProvider = new BaseObjectProviderStub();

                stubCombination.Test_BaseObjectProvider = new BaseObjectProviderStub();

                PassiveCombinationStub stubPassiveCombination = new PassiveCombinationStub { Name = "TestCombination" };

                stubProject.Test_Get.TestPassiveCombination.TestOfActivePort.Add(2, stubPassiveCombination);

                //AP01.C1
                ActiveConnectorStub stubActiveConnector1 = new ActiveConnectorStub
                {
                    Index = 1,
                    Project = stubProject,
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

                // AP01.C1 now carries B_HARDWARE instead of A_HARDWARE.
                stubActiveConnector1.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new PassiveDeviceStub(0)));

                stubProject.Test_Get.Test_ActiveConnector.TestAll.Add(stubActiveConnector1);

                stubProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_Test_AP1-C1", TestPairing = string.Empty });

                //AP02.C1
                ActiveConnectorStub stubActiveConnector2 = new ActiveConnectorStub
                {
                    Index = 2,
                    Project = stubProject,
                    Id = "Cyvofen_Id_Test_AP2-C1",
                    ConnectorLink = 7,
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                };

                stubActiveConnector2.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub()));

                stubProject.Test_Get.Test_ActiveConnector.TestAll.Add(stubActiveConnector2);

                stubProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_Test_AP2-C1", TestPairing = string.Empty });


                //AP02.CombiCon2
                ActiveConnectorStub stubActiveConnector3 = new ActiveConnectorStub
                {
                    Index = 3,
                    Project = stubProject,
                    Id = "Cyvofen_Id_Test_AP2-CombiCon2",
                    ConnectorLink = 9,
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Net = 5,
                    Connected = true,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                };

                stubActiveConnector3.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3, new IdItemStub()));

                stubProject.Test_Get.Test_ActiveConnector.TestAll.Add(stubActiveConnector3);

                stubProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_Test_AP2-CombiCon2", TestPairing = string.Empty });

                //AP04.C2
                ActiveConnectorStub stubActiveConnector4 = new ActiveConnectorStub
                {
                    Index = 4,
                    Project = stubProject,
                    Id = "Cyvofen_Id_Test_AP2-CombiCon2",
                    ConnectorLink = -1,
                    Test_IsCombinationConnector = false,
                    BindIndex = 3,
                    Net = 5,
                    Connected = true,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE,
                };

                // The fourth stub now carries A_HARDWARE, so the two outer sources have swapped
                // hardware types compared with the first test.
                stubActiveConnector4.Test_MyOwner = new ActivePortStub(4, new PassivePortStub(4, new PassiveDeviceStub(0)));

                stubProject.Test_Get.Test_ActiveConnector.TestAll.Add(stubActiveConnector4);

                // The Id mismatch between this connector and its base entry is kept exactly as in
                // the first test.
                stubProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_Test_AP2-C2", TestPairing = string.Empty });

                ActivePortStub stubActivePort2InCombination = new ActivePortStub { Index = 2 };

                stubProject.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new List<iActivePort> { stubActivePort2InCombination });

                #endregion

                #region Combination Project

                //AP03.C1
                ActiveConnectorStub stubActiveConnector5 = new ActiveConnectorStub
                {
                    Index = 1,
                    Project = stubCombination,
                    Id = "Cyvofen_Id_TestC_AP3-C1",
                    Test_IsCombinationConnector = true,
                    BindIndex = 1,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                };

                stubActiveConnector5.Test_MyOwner = new ActivePortStub(7, new PassivePortStub(7, new IdItemStub()));

                stubCombination.Test_Get.Test_ActiveConnector.TestAll.Add(stubActiveConnector5);

                stubCombination.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_TestC_AP3-C1", TestPairing = string.Empty });


                ActiveConnectorStub stubActiveConnector6 = new ActiveConnectorStub
                {
                    Index = 2,
                    Project = stubCombination,
                    Id = "Cyvofen_Id_TestC_AP4-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE,
                };

                // AP04.C1 is now owned by port 6 instead of 8.
                stubActiveConnector6.Test_MyOwner = new ActivePortStub(6, new PassivePortStub(6, new IdItemStub()));

                stubCombination.Test_Get.Test_ActiveConnector.TestAll.Add(stubActiveConnector6);

                stubCombination.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_TestC_AP4-C1", TestPairing = "Cyvofen_Id_TestC_AP4-C2" });


                //AP04.C2
                ActiveConnectorStub stubActiveConnector7 = new ActiveConnectorStub
                {
                    Index = 3,
                    Project = stubCombination,
                    Id = "Cyvofen_Id_TestC_AP4-C2",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 2,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE,
                };

                // AP04.C2 is now owned by port 5 instead of 10, so the inner pair uses ports 5 and
                // 6 in this test.
                stubActiveConnector7.Test_MyOwner = new ActivePortStub(5, new PassivePortStub(5, new IdItemStub()));

                stubCombination.Test_Get.Test_ActiveConnector.TestAll.Add(stubActiveConnector7);

                stubCombination.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_TestC_AP4-C2", TestPairing = "Cyvofen_Id_TestC_AP4-C1" });

                //AP05.C2
                ActiveConnectorStub stubActiveConnector8 = new ActiveConnectorStub
                {
                    Index = 4,
                    Project = stubCombination,
                    Id = "Cyvofen_Id_TestC_AP5-C2",
                    Test_IsCombinationConnector = true,
                    BindIndex = 3,
                    Connected = true,
                    Net = 2,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                };

                stubActiveConnector8.Test_MyOwner = new ActivePortStub(9, new PassivePortStub(9, new IdItemStub()));

                stubCombination.Test_Get.Test_ActiveConnector.TestAll.Add(stubActiveConnector8);

                stubCombination.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_TestC_AP5-C2", TestPairing = string.Empty });


                #endregion
                #endregion
                #region act ======================================================

                string debugInfo;

                // The calls and assertions match the first test, so a true result is required
                // whichever outer source has A_HARDWARE and whichever has B_HARDWARE.
                bool testResult = IsConnectionAllowed(stubActiveConnector5, stubActiveConnector6, out debugInfo);
                Assert.IsTrue(testResult, "Connection  erlaubt   A/B hardware");

                // The reversed call must also return true in this swapped hardware layout.
                testResult = IsConnectionAllowed(stubActiveConnector6, stubActiveConnector5, out debugInfo);
                Assert.IsTrue(testResult, "Connection  erlaubt   A/B hardware");

                #endregion
            }
        }
    }
}
