/*
 * Builds a main project with four connected outer source/sink pairs (one source on A hardware,
 * three on B hardware) and a combination project whose NEED_HARDWARE sink is paired with a second
 * NEED_HARDWARE connector that already sits on net 5 with a combination connector. It then checks
 * that LogicDecision.IsConnectionAllowed refuses to join the unconnected combination connector to
 * that sink, in either argument order. Every connector is registered twice: in its project's
 * Test_Get active connector list, and by Id in that project's base object provider, which is where
 * pairing between connectors is declared. The two calls at the end read all of this state, so
 * every registration has to happen before them.
 */
using System;
using System.Collections.Generic;
using NUnit.Framework;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.Fmsc
{
    public static partial class LogicDecision
    {

        #region Test
        partial class Test_LogicDecision_IsConnectionAllowed
        {

            /// <summary>
            /// Because the pair is passed in both orders, the test fails if the result depends on
            /// which connector comes first.
            /// </summary>
            [Test]
            public void Test_CombinationAußenMehrmalsVorhandenVerbundenHardwareAB_Und_BB_UndNeedHardwarePairInnenFirstConnection()
            {
                // combi's Owner points at main and main lists combi, so the two projects can be
                // reached from each other.
                MainProjectStub main = new MainProjectStub();
                CombinationProjectStub combi = new CombinationProjectStub() { Owner = main, Name = "TestCombination" };
                main.TestCombinationProjects.Add(combi);
                // Each project gets its own base object provider. Main's connectors are registered
                // in main's provider and combi's in combi's, so pairing data is kept per project.
                main.Test_BaseObjectProvider = new BaseObjectProviderStub();
                combi.Test_BaseObjectProvider = new BaseObjectProviderStub();
                // The passive combination has the same name as combi and is keyed under active
                // port index 2, which is the first of the combination ports added for
                // "TestCombination" further down.
                PassiveCombinationStub pcs = new PassiveCombinationStub() { Name = "TestCombination" };
                main.Test_Get.TestPassiveCombination.TestOfActivePort.Add(2, pcs);

                // ac0 is the only A_HARDWARE source on the outside, and with the sink ac1 it forms
                // net 1. Its owner chain ends in a PassiveDeviceStub, while each outer sink's
                // chain ends in an IdItemStub.
                ActiveConnectorStub ac0 = new ActiveConnectorStub() { Index = 1, Project = main, Id = "Cyvofen_Id_Test_AP1-C1", 
                    Test_IsCombinationConnector = false, BindIndex = 1, Connected=true, Net=1,Data_Type="testType", TestIsSource = true,
                    Has_Source=true, TestHardwareType=ConnectorHardwareTyp.A_HARDWARE};
                ac0.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new PassiveDeviceStub(0)));
                main.Test_Get.Test_ActiveConnector.TestAll.Add(ac0);
                // An empty TestPairing gives this connector no partner; only ac9 and ac10 name one
                // another.
                main.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                { TestId = "Cyvofen_Id_Test_AP1-C1", TestPairing = string.Empty });

                // ac1 is the NO_HARDWARE sink on net 1. Its ConnectorLink is 7, the same value ac5
                // uses.
                ActiveConnectorStub ac1 = new ActiveConnectorStub() { Index = 2, Project = main, Id = "Cyvofen_Id_Test_AP2-C1", ConnectorLink=7, 
                    Test_IsCombinationConnector = false, BindIndex = 2, Connected=true, Net=1, Data_Type="testType", TestIsSource = false,
                    Has_Source=true, TestHardwareType=ConnectorHardwareTyp.NO_HARDWARE};
                ac1.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub()));
                main.Test_Get.Test_ActiveConnector.TestAll.Add(ac1);
                main.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                { TestId = "Cyvofen_Id_Test_AP2-C1", TestPairing = string.Empty });

                // ac2 is the first B_HARDWARE source, on net 2. It reuses Index 1 and BindIndex 1
                // from ac0, and its sink is ac3.
                ActiveConnectorStub ac2 = new ActiveConnectorStub()
                {
                    Index = 1, Project = main, Id = "Cyvofen_Id_Test__Instanz1Source2", Test_IsCombinationConnector = false,
                    BindIndex = 1, Connected=true, Net=2, Data_Type="testType", TestIsSource = true, Has_Source=true, 
                    TestHardwareType=ConnectorHardwareTyp.B_HARDWARE
                };
                ac2.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3, new PassiveDeviceStub(0)));
                main.Test_Get.Test_ActiveConnector.TestAll.Add(ac2);
                main.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                { TestId = "Cyvofen_Id_Test__Instanz1Source2", TestPairing = string.Empty });

                // ac3 closes net 2 and carries ConnectorLink 9, which it shares with ac7.
                ActiveConnectorStub ac3 = new ActiveConnectorStub() { Index = 5, Project = main, Id = "Cyvofen_Id_Test_Instanz1Connector2", 
                    ConnectorLink=9, Test_IsCombinationConnector = false, BindIndex = 2, Connected=true, Net=2, Data_Type="testType", 
                    TestIsSource = false, Has_Source=true, TestHardwareType=ConnectorHardwareTyp.NO_HARDWARE };
                ac3.Test_MyOwner = new ActivePortStub(4, new PassivePortStub(4, new IdItemStub()));
                main.Test_Get.Test_ActiveConnector.TestAll.Add(ac3);
                main.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                { TestId = "Cyvofen_Id_Test_Instanz1Connector2", TestPairing = string.Empty });

                // ac4 is the second B_HARDWARE source, on net 3. It reuses ac0's Id, so main's
                // base list holds two entries with that Id.
                ActiveConnectorStub ac4 = new ActiveConnectorStub() { Index = 3, Project = main, Id = "Cyvofen_Id_Test_AP1-C1", 
                    Test_IsCombinationConnector = false, BindIndex = 1, Connected=true, Net=3, Data_Type="testType", 
                    TestIsSource = true, Has_Source=true, TestHardwareType=ConnectorHardwareTyp.B_HARDWARE };
                ac4.Test_MyOwner = new ActivePortStub(5, new PassivePortStub(5, new PassiveDeviceStub(0)));
                main.Test_Get.Test_ActiveConnector.TestAll.Add(ac4);
                main.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                { TestId = "Cyvofen_Id_Test_AP1-C1", TestPairing = string.Empty });

                // ac5 is the NO_HARDWARE sink of net 3, with BindIndex 3 and the same
                // ConnectorLink 7 as ac1.
                ActiveConnectorStub ac5 = new ActiveConnectorStub() { Index = 4, Project = main, Id = "Cyvofen_Id_Test_Instanz2Connector1", 
                    ConnectorLink = 7, Test_IsCombinationConnector = false, BindIndex = 3, Connected=true, Net=3, Data_Type="testType", 
                    TestIsSource = false, Has_Source=true, TestHardwareType=ConnectorHardwareTyp.NO_HARDWARE };
                ac5.Test_MyOwner = new ActivePortStub(6, new PassivePortStub(6, new IdItemStub()));
                main.Test_Get.Test_ActiveConnector.TestAll.Add(ac5);
                main.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                { TestId = "Cyvofen_Id_Test_Instanz2Connector1", TestPairing = string.Empty });

                // ac6 is the third B_HARDWARE source, on net 4. Together with ac2 and ac4 it makes
                // B hardware appear three times on the outside, against one A_HARDWARE source.
                ActiveConnectorStub ac6 = new ActiveConnectorStub()
                {
                    Index = 1, Project = main, Id = "Cyvofen_Id_Test__Instanz2Source2", Test_IsCombinationConnector = false,
                    BindIndex = 1, Connected = true, Net = 4, Data_Type = "testType", TestIsSource = true, Has_Source = true, 
                    TestHardwareType = ConnectorHardwareTyp.B_HARDWARE
                };
                ac6.Test_MyOwner = new ActivePortStub(7, new PassivePortStub(7, new PassiveDeviceStub(0)));
                main.Test_Get.Test_ActiveConnector.TestAll.Add(ac6);
                main.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                { TestId = "Cyvofen_Id_Test__Instanz2Source2", TestPairing = string.Empty });

                // ac7 completes net 4 with ConnectorLink 9, the same value as ac3.
                ActiveConnectorStub ac7 = new ActiveConnectorStub()
                {
                    Index = 5, Project = main, Id = "Cyvofen_Id_Test_Instanz2Connector2",
                    ConnectorLink = 9, Test_IsCombinationConnector = false, BindIndex = 3, Connected = true, Net = 4,
                    Data_Type = "testType", TestIsSource = false, Has_Source = true, TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };
                ac7.Test_MyOwner = new ActivePortStub(8, new PassivePortStub(8, new IdItemStub()));
                main.Test_Get.Test_ActiveConnector.TestAll.Add(ac7);
                main.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                { TestId = "Cyvofen_Id_Test_Instanz2Connector2", TestPairing = string.Empty });

                //------------combination----------------------------

                main.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination",
                    new List<iActivePort>()
                    {new ActivePortStub(){Index = 2}, new ActivePortStub(){Index = 3} });

                // ac8 is the unconnected combination connector inside combi and one side of the
                // connection under test. No Net is set on it.
                ActiveConnectorStub ac8 = new ActiveConnectorStub()
                {
                    Index = 1, Project = combi, Id = "Cyvofen_Id_Test_InCombination_CombinationConnector", 
                    Test_IsCombinationConnector = true, BindIndex = 1, Connected=false, Data_Type="testType", TestIsSource = true, 
                    Has_Source=true, TestHardwareType=ConnectorHardwareTyp.NO_HARDWARE
                };
                ac8.Test_MyOwner = new ActivePortStub(7, new PassivePortStub(7, new IdItemStub()));
                combi.Test_Get.Test_ActiveConnector.TestAll.Add(ac8);
                combi.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                { TestId = "Cyvofen_Id_Test_InCombination_CombinationConnector", TestPairing = string.Empty });

                // ac9 is the other side of the connection under test: an unconnected NEED_HARDWARE
                // sink with Has_Source false and no Net set.
                ActiveConnectorStub ac9 = new ActiveConnectorStub()
                {
                    Index = 2, Project = combi, Id = "Cyvofen_Id_Test_InCombination_NeedHardwareSink", Test_IsCombinationConnector = false,
                    BindIndex = 2, Connected = false, Data_Type = "testType", TestIsSource = false, Has_Source = false, 
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE
                };
                ac9.Test_MyOwner = new ActivePortStub(8, new PassivePortStub(8, new IdItemStub()));
                combi.Test_Get.Test_ActiveConnector.TestAll.Add(ac9);
                // This base entry names ac10's Id as ac9's pair, and ac10's entry names ac9 back,
                // so the pairing holds in both directions.
                combi.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                { TestId = "Cyvofen_Id_Test_InCombination_NeedHardwareSink", TestPairing = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair" });

                // ac10 is ac9's pair partner. It is already connected on net 5 and has Has_Source
                // true.
                ActiveConnectorStub ac10 = new ActiveConnectorStub()
                {
                    Index = 3, Project = combi, Id = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair", 
                    Test_IsCombinationConnector = false, BindIndex = 2, Connected = true, Net = 5, Data_Type = "testType", 
                    TestIsSource = false, Has_Source = true, TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE
                };
                ac10.Test_MyOwner = new ActivePortStub(10, new PassivePortStub(10, new IdItemStub()));
                combi.Test_Get.Test_ActiveConnector.TestAll.Add(ac10);
                combi.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                { TestId = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair", TestPairing = "Cyvofen_Id_Test_InCombination_NeedHardwareSink" });

                // ac11 is a second combination connector, a source already on net 5. Net 5
                // therefore links ac9's partner to a combination connector while ac9 itself is
                // still unconnected.
                ActiveConnectorStub ac11 = new ActiveConnectorStub()
                {
                    Index = 4, Project = combi, Id = "Cyvofen_Id_Test_InCombination_CombinationConnectorToPair", 
                    Test_IsCombinationConnector = true, BindIndex = 3, Connected = true, Net = 5, Data_Type = "testType", TestIsSource = true, 
                    Has_Source = true, TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };
                ac11.Test_MyOwner = new ActivePortStub(9, new PassivePortStub(9, new IdItemStub()));
                combi.Test_Get.Test_ActiveConnector.TestAll.Add(ac11);
                combi.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                { TestId = "Cyvofen_Id_Test_InCombination_CombinationConnectorToPair", TestPairing = string.Empty });

                // combi's own port list for "TestCombination" holds only index 2, whereas main's
                // list under the same key holds 2 and 3.
                combi.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination",
                    new List<iActivePort>()
                    {new ActivePortStub(){Index = 2} });

                // text receives the message written by IsConnectionAllowed; the assertions check
                // only the boolean result.
                string text;
                bool actual;

                // The combination connector is passed first and the NEED_HARDWARE sink second.
                actual = LogicDecision.IsConnectionAllowed(ac8, ac9, out text);
                Assert.IsFalse(actual, "Connection nicht  erlaubt   A/B hardware");

                // The same pair with the arguments swapped; this call must also return false.
                actual = LogicDecision.IsConnectionAllowed(ac9, ac8, out text);
                Assert.IsFalse(actual, "Connection  nicht  erlaubt   A/B hardware");

            }
        }
        #endregion
    }
}
