/*
 * Builds an NUnit scenario for LogicDecision.IsConnectionAllowed. A combination project sits on
 * active port 3 of a main project and is reached from outside by two separate chains. Each chain
 * is an A_HARDWARE source feeding the first of a mutually paired NEED_HARDWARE couple, whose
 * second member shares a net with a connector on the combination's port. Inside the combination,
 * an unconnected combination connector and an unconnected NEED_HARDWARE sink are created, and the
 * sink's pair partner shares net 5 with a second combination connector. The test expects
 * connecting those two inner connectors to be refused in either argument order.
 */
using System;
using System.Collections.Generic;
using Cyvofen.Core;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using NUnit.Framework;

namespace Cyvofen.Fmsc
{
    public static partial class LogicDecision
    {

        #region IsConnetionAllowed Tests

        /// <summary>
        /// tests LogicDecision.IsConnectionAllowed
        /// </summary>
        private partial class Test_LogicDecision_IsConnectionAllowed
        {
           /// <summary>
           /// Every object here is a stub whose Test_ members are filled before the single call
           /// under test, so the order of setup does not matter as long as everything is added
           /// before IsConnectionAllowed runs.
           /// </summary>
           [Test]
            public void Test_CombinationAußenVerbundenZweiMitHardwarePairUndNeedHardwarePairInnen()
            {
                // The main project owns the combination project; both must exist before the
                // connectors that reference them through Project.
                MainProjectStub mainStub = new MainProjectStub();
                // The Name "TestCombination" is the same key used for the port lists added to both
                // projects and for the passive combination, which ties the three together.
                CombinationProjectStub combinationProject = new CombinationProjectStub()
                {
                    Owner = mainStub,
                    Name = "TestCombination"
                };
                // Registering the combination under the main stub makes it reachable from the
                // outer project.
                mainStub.TestCombinationProjects.Add(combinationProject);

                #region Test_Environment
                // Each project gets its own base-object provider, so the pairing entries of outer
                // and inner connectors live in separate lists.
                mainStub.Test_BaseObjectProvider = new BaseObjectProviderStub();
                combinationProject.Test_BaseObjectProvider = new BaseObjectProviderStub();

                // The passive combination carries the same name as the combination project.
                PassiveCombinationStub passiveCombination = new PassiveCombinationStub()
                {
                    Name = "TestCombination"
                };
                // Key 3 matches the Index 3 of the active port later listed for "TestCombination",
                // placing the combination on that port.
                mainStub.Test_Get.TestPassiveCombination.TestOfActivePort.Add(3, passiveCombination);

                #region App to AppModul

                //test sourceConnectorAnAppModul
                ActiveConnectorStub connectorAppSource = new ActiveConnectorStub()
                {
                    Index = 1,
                    Project = mainStub,
                    Id = "Cyvofen_Id_Test_sourceConnectorAnAppModul",
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE
                };
                // The source hangs off a PassiveDeviceStub, while the paired NEED_HARDWARE
                // connectors hang off IdItemStub owners; the owner index mirrors the connector
                // Index.
                connectorAppSource.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new PassiveDeviceStub(0)));
                // The source connector must be in the main project's list of all active connectors
                // to be found alongside the others.
                mainStub.Test_Get.Test_ActiveConnector.TestAll.Add(connectorAppSource);
                // An empty TestPairing marks this source as unpaired, unlike the NEED_HARDWARE
                // connectors below, whose pairing names their partner.
                mainStub.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_sourceConnectorAnAppModul",
                    TestPairing = String.Empty
                });

                //test AppModulCon1
                ActiveConnectorStub connectorAppModul1 = new ActiveConnectorStub()
                {
                    Index = 2,
                    Project = mainStub,
                    Id = "Cyvofen_Id_Test_appModulCon1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE
                };
                // Con1 sits on net 1 with the first source, which is why its Has_Source is true.
                connectorAppModul1.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub()));
                // Like every outer connector, Con1 is added to the main project's connector list.
                mainStub.Test_Get.Test_ActiveConnector.TestAll.Add(connectorAppModul1);
                // The pairing is mutual: Con1 names Con2 here and Con2 names Con1 below, and both
                // share BindIndex 2.
                mainStub.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_appModulCon1",
                    TestPairing = "Cyvofen_Id_Test_appModulCon2"
                });

                //test AppModulCon2
                ActiveConnectorStub connectorAppModulCon2 = new ActiveConnectorStub()
                {
                    Index = 3,
                    Project = mainStub,
                    Id = "Cyvofen_Id_Test_appModulCon2",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 2,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE
                };
                // Con2 moves the chain onto net 2 and has no source of its own (Has_Source false);
                // net 2 is also the net of the first combination port connector.
                connectorAppModulCon2.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3, new IdItemStub()));
                // Con2 joins the main project's connector list.
                mainStub.Test_Get.Test_ActiveConnector.TestAll.Add(connectorAppModulCon2);
                // This entry completes the first pair by pointing back at Con1.
                mainStub.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_appModulCon2",
                    TestPairing = "Cyvofen_Id_Test_appModulCon1"
                });

                //test sourceConnector2AnAppModul
                ActiveConnectorStub connectorAppSource2 = new ActiveConnectorStub()
                {
                    Index = 4,
                    Project = mainStub,
                    Id = "Cyvofen_Id_Test_sourceConnector2AnAppModul",
                    Test_IsCombinationConnector = false,
                    BindIndex = 4,
                    Connected = true,
                    Net = 3,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE
                };
                // The second chain repeats the first on nets 3 and 4, so the combination is fed by
                // two independent hardware pairs.
                connectorAppSource2.Test_MyOwner = new ActivePortStub(4, new PassivePortStub(4, new PassiveDeviceStub(0)));
                // The second source joins the main project's connector list.
                mainStub.Test_Get.Test_ActiveConnector.TestAll.Add(connectorAppSource2);
                // As with the first source, an empty pairing leaves this source unpaired.
                mainStub.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_sourceConnector2AnAppModul",
                    TestPairing = String.Empty
                });

                //test AppModul2Con1
                ActiveConnectorStub connectorApp2Modul1 = new ActiveConnectorStub()
                {
                    Index = 5,
                    Project = mainStub,
                    Id = "Cyvofen_Id_Test_appModul2Con1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 5,
                    Connected = true,
                    Net = 3,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE
                };
                // App2Con1 shares net 3 with the second source.
                connectorApp2Modul1.Test_MyOwner = new ActivePortStub(5, new PassivePortStub(5, new IdItemStub()));
                // App2Con1 joins the main project's connector list.
                mainStub.Test_Get.Test_ActiveConnector.TestAll.Add(connectorApp2Modul1);
                // The second pair shares BindIndex 5 and names each other in their pairing
                // entries.
                mainStub.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_appModul2Con1",
                    TestPairing = "Cyvofen_Id_Test_appModul2Con2"
                });

                //test AppModul2Con2
                ActiveConnectorStub connectorAppModul2Con2 = new ActiveConnectorStub()
                {
                    Index = 6,
                    Project = mainStub,
                    Id = "Cyvofen_Id_Test_appModul2Con2",
                    Test_IsCombinationConnector = false,
                    BindIndex = 5,
                    Connected = true,
                    Net = 4,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE
                };
                // App2Con2 carries the chain onto net 4, where the second combination port
                // connector sits.
                connectorAppModul2Con2.Test_MyOwner = new ActivePortStub(6, new PassivePortStub(6, new IdItemStub()));
                // App2Con2 joins the main project's connector list.
                mainStub.Test_Get.Test_ActiveConnector.TestAll.Add(connectorAppModul2Con2);
                // This entry completes the second pair by pointing back at App2Con1.
                mainStub.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_appModul2Con2",
                    TestPairing = "Cyvofen_Id_Test_appModul2Con1"
                });
                #endregion

                #region App to Combinatoin
                //test combinationConnectorInstanz1
                ActiveConnectorStub connectorAppCombiPortCons = new ActiveConnectorStub()
                {
                    Index = 7,
                    Project = mainStub,
                    Id = "Cyvofen_Id_Test_combinationConnectorInstanz1",
                    ConnectorLink = 7,
                    Test_IsCombinationConnector = false,
                    BindIndex = 3,
                    Connected = true,
                    Net = 2,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };
                // This port connector sits on net 2 with ConnectorLink 7, the same number as the
                // owner port index given to the first inner combination connector.
                connectorAppCombiPortCons.Test_MyOwner = new ActivePortStub(7, new PassivePortStub(7, new IdItemStub()));
                // The first port connector joins the main project's connector list.
                mainStub.Test_Get.Test_ActiveConnector.TestAll.Add(connectorAppCombiPortCons);
                // Combination port connectors have no pairing partner.
                mainStub.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_combinationConnectorInstanz1",
                    TestPairing = String.Empty
                });
                
                //test combinationConnector2Instanz1
                ActiveConnectorStub connectorAppCombiPortCons2 = new ActiveConnectorStub()
                {
                    Index = 8,
                    Project = mainStub,
                    Id = "Cyvofen_Id_TestcombinationConnector2Instanz1",
                    ConnectorLink = 9,
                    Test_IsCombinationConnector = false,
                    BindIndex = 3,
                    Connected = true,
                    Net = 4,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };
                // The second port connector sits on net 4 with ConnectorLink 9, the same number as
                // the owner port index of the inner combination connector on net 5.
                connectorAppCombiPortCons2.Test_MyOwner = new ActivePortStub(8, new PassivePortStub(8, new IdItemStub()));
                // The second port connector joins the main project's connector list.
                mainStub.Test_Get.Test_ActiveConnector.TestAll.Add(connectorAppCombiPortCons2);
                // Like the first port connector, this one gets an empty pairing.
                mainStub.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_combinationConnector2Instanz1",
                    TestPairing = String.Empty
                });
                // The active port list for "TestCombination" in the main project holds one port
                // with Index 3, matching the key used for the passive combination.
                mainStub.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new List<iActivePort> { new ActivePortStub() 
                { 
                    Index = 3                    
                }});
                
                #region Inside Combination
                //test InCombination_CombinationConnector
                ActiveConnectorStub connectorInCombiCombi1 = new ActiveConnectorStub()
                {
                    Index = 1,
                    Project = combinationProject,
                    Id = "Cyvofen_Id_Test_InCombination_CombinationConnector",
                    Test_IsCombinationConnector = true,
                    BindIndex = 1,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };
                // The first inner combination connector is unconnected and owned by port index 7;
                // it is one end of the connection under test.
                connectorInCombiCombi1.Test_MyOwner = new ActivePortStub(7, new PassivePortStub(7, new IdItemStub()));
                // Inner connectors go into the combination project's own lists, and their Index
                // values restart at 1 there.
                combinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(connectorInCombiCombi1);
                // The inner combination connector gets an empty pairing, as the outer port
                // connectors do.
                combinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_InCombination_CombinationConnector",
                    TestPairing = String.Empty
                });
                
                //test NeedHardwareSink
                ActiveConnectorStub connectorInCombiSink = new ActiveConnectorStub()
                {
                    Index = 2,
                    Project = combinationProject,
                    Id = "Cyvofen_Id_Test_InCombination_NeedHardwareSink",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE
                };
                // The sink is unconnected and NEED_HARDWARE; it is the other end of the connection
                // under test.
                connectorInCombiSink.Test_MyOwner = new ActivePortStub(6, new PassivePortStub(6, new IdItemStub()));
                // The sink joins the combination project's connector list.
                combinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(connectorInCombiSink);
                // The sink's pairing names SinkPair, so connecting the sink also involves whatever
                // SinkPair is attached to.
                combinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_InCombination_NeedHardwareSink",
                    TestPairing = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair"
                });
                
                //test NeedHardwareSinkPair
                ActiveConnectorStub connectorInCombiSinkPair = new ActiveConnectorStub()
                {
                    Index = 3,
                    Project = combinationProject,
                    Id = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 5,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE
                };
                // SinkPair shares BindIndex 2 with the sink and sits on net 5 with Has_Source
                // true.
                connectorInCombiSinkPair.Test_MyOwner = new ActivePortStub(5, new PassivePortStub(5, new IdItemStub()));
                // SinkPair joins the combination project's connector list.
                combinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(connectorInCombiSinkPair);
                // This entry completes the inner pair by pointing back at the sink.
                combinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair",
                    TestPairing = "Cyvofen_Id_Test_InCombination_NeedHardwareSink"
                });
                
                //test CombinationConnectorToPair
                ActiveConnectorStub connectorInCombiCombiPair = new ActiveConnectorStub()
                {
                    Index = 4,
                    Project = combinationProject,
                    Id = "Cyvofen_Id_Test_InCombination_CombinationConnectorToPair",
                    Test_IsCombinationConnector = true,
                    BindIndex = 3,
                    Connected = true,
                    Net = 5,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };
                // This second combination connector is the source on net 5 and is owned by port
                // index 9, which lines up with ConnectorLink 9 on the outer net 4.
                connectorInCombiCombiPair.Test_MyOwner = new ActivePortStub(9, new PassivePortStub(9, new IdItemStub()));
                // The second inner combination connector joins the combination project's connector
                // list.
                combinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(connectorInCombiCombiPair);
                // Like the first inner combination connector, this one gets an empty pairing.
                combinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_InCombination_CombinationConnectorToPair",
                    TestPairing = String.Empty
                });
                // The combination project gets its own port list under the same name, holding one
                // port with Index 2.
                combinationProject.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new List<iActivePort> { new ActivePortStub() 
                { 
                    Index = 2                    
                }});
                #endregion

                #endregion
                #endregion

                // The out message is filled by the call but not checked; only the boolean result
                // is asserted.
                string ss;
                // The inner combination connector is passed as the first argument and the sink as
                // the second; the expected result is false.
                bool s = LogicDecision.IsConnectionAllowed(connectorInCombiCombi1, connectorInCombiSink, out ss);
                Assert.IsFalse(s, "Connection nicht  erlaubt   A/A hardware");

                // The arguments are reversed to check that the refusal does not depend on which
                // connector is passed first.
                bool c = LogicDecision.IsConnectionAllowed(connectorInCombiSink, connectorInCombiCombi1, out ss);
                Assert.IsFalse(c, "Connection  nicht erlaubt   A/A hardware");
            }
        }

        #endregion
    }
}
