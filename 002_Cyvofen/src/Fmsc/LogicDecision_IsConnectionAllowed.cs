/*
 * Checks that LogicDecision.IsConnectionAllowed returns false for a link between an unconnected
 * combination connector and an unconnected NEED_HARDWARE sink in a combination project, with the
 * arguments in either order. The setup builds a main project stub that owns one combination
 * project stub, and each project has its own base object provider. Every active connector is added
 * to its project's connector list and gets a base entry with the same Id in that project's
 * provider. The main project holds four nets, each with one source and one sink. The combination
 * holds a NEED_HARDWARE pair whose entries name each other, plus two combination connectors.
 */
using System;
using System.Collections.Generic;
using NUnit.Framework;

using Cyvofen.Core;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.Enums;

namespace Cyvofen.Fmsc
{
    public static partial class LogicDecision
    {
        private partial class Test_LogicDecision_IsConnectionAllowed
        {
            /// <summary>
            /// Passes only if both calls return false; the out message is captured but never
            /// asserted.
            /// </summary>
            [Test]
            public void Test_CombinationAußenMehrmalsVorhandenVerbundenHardwareBB_Und_AB_UndNeedHardwarePairInnenFirstConnection()

            {

                #region Setup

                #region Project
                // The combination stub points back here through Owner and is also listed in
                // TestCombinationProjects, so it can be reached from either side.
                MainProjectStub mainProject = new MainProjectStub();
                // The name TestCombination is reused for the passive combination and as the key of
                // both active-port lists below, so the four strings must stay identical.
                CombinationProjectStub combinationProject = new CombinationProjectStub() { Owner = mainProject, Name = "TestCombination" };
                mainProject.TestCombinationProjects.Add(combinationProject);

                // Each project gets its own provider, so each base entry below goes into the
                // provider of the project that owns the connector.
                mainProject.Test_BaseObjectProvider = new BaseObjectProviderStub(); combinationProject.Test_BaseObjectProvider = new BaseObjectProviderStub();
                #endregion

                #region Passiv Port

                PassiveCombinationStub pc = new PassiveCombinationStub() { Name = "TestCombination" };

                // The passive combination is registered under active port index 2, the index that
                // appears in both TestCombination active-port lists further down.
                mainProject.Test_Get.TestPassiveCombination.TestOfActivePort.Add(2, pc);

                #endregion

                #region ActiveConector of Main

                // B_HARDWARE source on net 1, forming the first pair with aConA2. Throughout the
                // main project, sources sit on a PassiveDeviceStub and sinks are NO_HARDWARE over
                // an IdItemStub.
                ActiveConnectorStub aConA = new ActiveConnectorStub()
                {
                    Index = 1, Project = mainProject, Id = "Cyvofen_Id_Test_AP1-C1",  Test_IsCombinationConnector = false, BindIndex = 1,
                    Connected = true, Net = 1, Data_Type = "testType", TestIsSource = true, Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.B_HARDWARE

                };
                aConA.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new PassiveDeviceStub()));
                mainProject.Test_Get.Test_ActiveConnector.TestAll.Add(aConA);
                // Every main-project base entry has an empty TestPairing, unlike aConB2 and aConB3
                // below, whose entries reference each other.
                mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_AP1-C1", TestPairing = string.Empty });

                // Sink on net 1 with ConnectorLink 7, the same link value that aConA6 carries on
                // net 3.
                ActiveConnectorStub aConA2 = new ActiveConnectorStub()
                {
                    Index = 2, Project = mainProject, Id = "Cyvofen_Id_Test_AP2-C1", ConnectorLink = 7, Test_IsCombinationConnector = false, BindIndex = 2,
                    Connected = true, Net = 1, Data_Type = "testType", TestIsSource = false, Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE

                };
                aConA2.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub()));
                mainProject.Test_Get.Test_ActiveConnector.TestAll.Add(aConA2);
                mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_AP2-C1", TestPairing = string.Empty });

                // Second B_HARDWARE source, on net 2, reusing aConA's Index 1 and BindIndex 1.
                ActiveConnectorStub aConA3 = new ActiveConnectorStub()
                {
                    Index = 1, Project = mainProject, Id = "Cyvofen_Id_Test__Instanz1Source2", Test_IsCombinationConnector = false, BindIndex = 1,
                    Connected = true, Net = 2, Data_Type = "testType", TestIsSource = true, Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.B_HARDWARE

                };

                aConA3.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3, new PassiveDeviceStub()));
                mainProject.Test_Get.Test_ActiveConnector.TestAll.Add(aConA3);
                mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test__Instanz1Source2", TestPairing = string.Empty });

                // Sink on net 2 with ConnectorLink 9 and Index 5, both shared with aConA8 on net
                // 4.
                ActiveConnectorStub aConA4 = new ActiveConnectorStub()
                {
                    Index = 5, Project = mainProject, Id = "Cyvofen_Id_Test_Instanz1Connector2",
                    ConnectorLink = 9, Test_IsCombinationConnector = false, BindIndex = 2,
                    Connected =true , Net = 2, Data_Type = "testType", TestIsSource = false, Has_Source = true,
                     TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };

                aConA4.Test_MyOwner = new ActivePortStub(4, new PassivePortStub(4, new IdItemStub()));
                mainProject.Test_Get.Test_ActiveConnector.TestAll.Add(aConA4);
                mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_Instanz1Connector2", TestPairing = string.Empty});

                // The only A_HARDWARE connector, the source on net 3. It reuses aConA's Id, so the
                // main provider ends up with two base entries for that Id.
                ActiveConnectorStub aConA5 = new ActiveConnectorStub()
                {
                    Index = 3, Project = mainProject, Id = "Cyvofen_Id_Test_AP1-C1", Test_IsCombinationConnector = false, BindIndex = 1,
                    Connected = true, Net = 3, Data_Type = "testType", TestIsSource = true, Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE

                };
                aConA5.Test_MyOwner = new ActivePortStub(5, new PassivePortStub(5, new PassiveDeviceStub()));
                mainProject.Test_Get.Test_ActiveConnector.TestAll.Add(aConA5);
                mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_AP1-C1", TestPairing = string.Empty });

                // Sink on net 3, pairing with aConA5 and sharing ConnectorLink 7 with aConA2.
                ActiveConnectorStub aConA6 = new ActiveConnectorStub()
                {
                    Index = 4, Project = mainProject, Id = "Cyvofen_Id_Test_Instanz2Connector1",
                    ConnectorLink = 7,
                    Test_IsCombinationConnector = false, BindIndex = 3,
                    Connected = true, Net = 3, Data_Type = "testType", TestIsSource = false, Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE

                };
                aConA6.Test_MyOwner = new ActivePortStub(6, new PassivePortStub(6, new IdItemStub()));
                mainProject.Test_Get.Test_ActiveConnector.TestAll.Add(aConA6);
                mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_Instanz2Connector1", TestPairing = string.Empty });

                // Third B_HARDWARE source, on net 4, again with Index 1 and BindIndex 1.
                ActiveConnectorStub aConA7 = new ActiveConnectorStub()
                {
                    Index = 1, Project = mainProject, Id = "Cyvofen_Id_Test__Instanz2Source2", Test_IsCombinationConnector = false, BindIndex = 1,
                    Connected = true, Net = 4, Data_Type = "testType", TestIsSource = true, Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.B_HARDWARE

                };
                aConA7.Test_MyOwner = new ActivePortStub(7, new PassivePortStub(7, new PassiveDeviceStub()));
                mainProject.Test_Get.Test_ActiveConnector.TestAll.Add(aConA7);
                mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test__Instanz2Source2", TestPairing = string.Empty });

                // Sink on net 4 that mirrors aConA4 apart from BindIndex and Id.
                ActiveConnectorStub aConA8 = new ActiveConnectorStub()
                {
                    Index = 5, Project = mainProject, Id = "Cyvofen_Id_Test_Instanz2Connector2",
                    ConnectorLink = 9,
                    Test_IsCombinationConnector = false, BindIndex = 3,
                    Connected = true, Net = 4, Data_Type = "testType", TestIsSource = false, Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE

                };

                aConA8.Test_MyOwner = new ActivePortStub(8, new PassivePortStub(8, new IdItemStub()));
                mainProject.Test_Get.Test_ActiveConnector.TestAll.Add(aConA8);
                mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_Instanz2Connector2", TestPairing = string.Empty });

                #endregion

                #region ActiveConnector in Combination
                // From the main project, the TestCombination combination exposes active ports with
                // Index 2 and 3.
                mainProject.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new List<iActivePort>()
                { 
                    new ActivePortStub(){Index=2},
                    new ActivePortStub(){Index=3},
                   
                });

                // First argument of the call under test: a combination connector that is a
                // NO_HARDWARE source, unconnected and with no Net set. Its owner port number 7
                // matches aConA7's port.
                ActiveConnectorStub aConC1 = new ActiveConnectorStub()
                {
                    Index = 1, Project = combinationProject, Id = "Cyvofen_Id_Test_InCombination_CombinationConnector", Test_IsCombinationConnector = true, BindIndex = 1
                    , Connected = false, Data_Type = "testType", TestIsSource = true, Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE

                };

                aConC1.Test_MyOwner = new ActivePortStub(7, new PassivePortStub(7, new IdItemStub()));
                combinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(aConC1);
                combinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_InCombination_CombinationConnector", TestPairing = string.Empty });

                // Second argument: an unconnected NEED_HARDWARE sink with Has_Source false and no
                // Net set.
                ActiveConnectorStub aConB2 = new ActiveConnectorStub()
                {
                    Index = 2, Project = combinationProject,
                    Id = "Cyvofen_Id_Test_InCombination_NeedHardwareSink", Test_IsCombinationConnector = false, 
                    BindIndex = 2,  Connected = false, 
                    Data_Type = "testType", TestIsSource = false, Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE
                };

                aConB2.Test_MyOwner = new ActivePortStub(8, new PassivePortStub(8, new IdItemStub()));
                combinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(aConB2);
                // This base entry names aConB3's Id as its pairing, and aConB3's entry names this
                // Id back.
                combinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_InCombination_NeedHardwareSink", TestPairing = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair" });

                // The pair partner of aConB2, also NEED_HARDWARE and sharing BindIndex 2, but
                // connected on net 5 with Has_Source true.
                ActiveConnectorStub aConB3 = new ActiveConnectorStub()
                {
                    Index = 3, Project = combinationProject, Id = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair", Test_IsCombinationConnector = false, BindIndex = 2,
                    Connected =true, Net = 5, Data_Type = "testType", TestIsSource = false, Has_Source =true,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE

                };


                 
                aConB3.Test_MyOwner = new ActivePortStub(10, new PassivePortStub(10, new IdItemStub()));
                combinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(aConB3);
                combinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair", TestPairing = "Cyvofen_Id_Test_InCombination_NeedHardwareSink" });

                // A second combination connector, placed on net 5, so aConB2's pair partner
                // already shares a net with a combination connector.
                ActiveConnectorStub aConB4 = new ActiveConnectorStub()
                {
                    Index = 4, Project = combinationProject, Id = "Cyvofen_Id_Test_InCombination_CombinationConnectorToPair",
                    Test_IsCombinationConnector = true, BindIndex = 3,
                    Connected = true, Net = 5, Data_Type = "testType", TestIsSource = true, Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE

                };
                aConB4.Test_MyOwner = new ActivePortStub(9, new PassivePortStub(9, new IdItemStub()));
                combinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(aConB4);
                combinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_InCombination_CombinationConnectorToPair", TestPairing = string.Empty });

                // The combination project's own list for TestCombination holds only the port with
                // Index 2, fewer than the main project's two.
                combinationProject.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new List<iActivePort>()
                { 
                    new ActivePortStub(){Index=2},                   
                   
                });


                #endregion

                #endregion

                #region Act


                string message;
                bool actual;
                // The combination connector is passed first and the NEED_HARDWARE sink second.
                actual = LogicDecision.IsConnectionAllowed(aConC1, aConB2, out message);

                #endregion

                #region Assert


                // The assert message cites A/B hardware; the test only checks the boolean result.
                Assert.IsFalse(actual, "Connection nicht  erlaubt   A/B hardware");
                // The same pair is passed again in swapped order, so a refusal that depends on
                // argument order fails here. This call overwrites both actual and message.
                actual = LogicDecision.IsConnectionAllowed(aConB2, aConC1, out message);
                Assert.IsFalse(actual, "Connection  nicht  erlaubt   A/B hardware");
                #endregion
            }
        }
    }
}
