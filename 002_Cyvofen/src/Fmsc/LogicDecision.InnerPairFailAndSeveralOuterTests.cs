/*
 * Two NUnit tests build a main project and one combination project named "TestCombination" out of
 * stubs, then check that IsConnectionAllowed refuses a link between a combination connector and a
 * NEED_HARDWARE sink inside that combination. In each test the projects and providers are wired
 * first. Every connector is then added both to its project's Test_Get connector list and, as a
 * BaseConnectorStub carrying an id and a pairing string, to that project's base object provider.
 * On the outer side, connectors carry a ConnectorLink equal to the BindIndex of a combination
 * connector, and some nets are fed by an A_HARDWARE source. Each test calls IsConnectionAllowed in
 * both argument orders and only asserts the boolean result; the out message is never inspected.
 */
#region Using-Directives
using System.Collections.Generic;

using NUnit.Framework;

using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;


#endregion
namespace Cyvofen.Fmsc
{
    /// <summary>
    /// Hilfsklasse die bei der Kabelerstellung indirekt Unterstüzung liefern
    /// </summary>
    public static partial class LogicDecision
    { 
     
        #region Test
        partial class Test_LogicDecision_IsConnectionAllowed
        {
            /// <summary>
            /// The combination is reached from outside through two links: 7 leads to an unconnected
            /// combination connector, and 9 leads to one that is already connected. Inside the
            /// combination, a NEED_HARDWARE pair sits behind the connector on link 9. The test
            /// expects that linking the free combination connector (Acp1) to the unconnected half
            /// of that pair (Acp2) is refused.
            /// </summary>
            [Test]
            public void Test_CombinationAußenVerbundenUndNeedHardwareInnenMitPair5Fail()
            {
                /*
                  Test-Konfiguration
                  HauptProjekt
                  TestCombination
	                 ActiveCombinationPort 2
	                 ActiverCombinationConnector-1
                		 HardwareAusgang verbunden
                	 ActiverCombinationConnector-2 _CombinationHardware aus innen verbunden

                    AktiverPort mit CombinationHardware nach Außen, verbunden
                 */

                MainProjectStub pro = new MainProjectStub();
                // The combination project points back at the main project through Owner, and the
                // main project lists it in TestCombinationProjects, so both directions of the
                // relation are set.
                CombinationProjectStub proCom = new CombinationProjectStub()
                {
                    Owner = pro,
                    Name = "TestCombination",
                };
                pro.TestCombinationProjects.Add(proCom);
                // Each project gets its own provider before any connector is registered, because
                // every later TestBaseList.Add goes into the provider object assigned here.
                pro.Test_BaseObjectProvider = new BaseObjectProviderStub();
                proCom.Test_BaseObjectProvider = new BaseObjectProviderStub();

                // The passive combination uses the same name as the combination project and is
                // filed under active port index 2 in the main project's lookup.
                PassiveCombinationStub passComb = new PassiveCombinationStub()
                {
                    Name = "TestCombination",
                };
                pro.Test_Get.TestPassiveCombination.TestOfActivePort.Add(2, passComb);

                // Apc1 is a source without hardware on net 1 in the main project. It is not linked
                // into the combination (it has no ConnectorLink) and only shares net 1 with Apc2.
                ActiveConnectorStub Apc1 = new ActiveConnectorStub()
                {
                    Index = 1,
                    Project = pro,
                    Id = "Cyvofen_Id_Test_AP1-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,

                };
                // The owner chain gives Apc1 port number 1 and ends in a PassiveDeviceStub(0),
                // unlike the IdItemStub ends used for the link connectors.
                Apc1.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new PassiveDeviceStub(0)));
                        
                pro.Test_Get.Test_ActiveConnector.TestAll.Add(Apc1);
                // An empty TestPairing marks this connector as unpaired in the base object list.
                pro.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub(){TestId = "Cyvofen_Id_Test_AP1-C1", TestPairing = string.Empty});


                // Apc2 is a sink on net 1 whose ConnectorLink 7 equals the BindIndex and passive
                // port number 7 of the combination connector Acp1. That makes Apc2 the outside
                // side of the free combination entry.
                ActiveConnectorStub Apc2 = new ActiveConnectorStub()
                {
                    Index = 2,
                    Project = pro,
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
                Apc2.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub()));
                pro.Test_Get.Test_ActiveConnector.TestAll.Add(Apc2);
                pro.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP2-C1",
                    TestPairing = string.Empty
                });


                // Apc3 is a sink on net 5 with ConnectorLink 9, which matches Acp4's BindIndex and
                // passive port 9. It is therefore the outside side of the combination connector
                // that is already wired inside.
                ActiveConnectorStub Apc3 = new ActiveConnectorStub()
                {
                    Index = 3,
                    Project = pro,
                    Id = "Cyvofen_Id_Test_AP2-CombiCon2",
                    ConnectorLink = 9,
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Net = 5,
                    Connected = true,
                    Data_Type="testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                };
                Apc3.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3, new IdItemStub()));
                pro.Test_Get.Test_ActiveConnector.TestAll.Add(Apc3);
                pro.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP2-CombiCon2",
                    TestPairing = string.Empty
                });


                // Apc4 is the A_HARDWARE source that shares net 5 with Apc3. It has ConnectorLink
                // -1, so it is not linked into the combination itself.
                ActiveConnectorStub Apc4 = new ActiveConnectorStub()
                {
                    Index = 4,
                    Project = pro,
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
                // As with Apc1, the owner chain ends in a PassiveDeviceStub(0), here for the
                // hardware-carrying source.
                Apc4.Test_MyOwner = new ActivePortStub(4, new PassivePortStub(4, new PassiveDeviceStub(0)));
                pro.Test_Get.Test_ActiveConnector.TestAll.Add(Apc4);
                pro.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP2-C2",
                    TestPairing = string.Empty
                });


                // Apo2 has index 2, the same key under which the passive combination was filed. It
                // is the only active port registered for "TestCombination".
                ActivePortStub Apo2 = new ActivePortStub()
                {
                    Index = 2,
                };
                pro.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new List<iActivePort>() { Apo2, });

                // Acp1 is a combination connector with BindIndex 7 and no connection inside the
                // combination. Its owner port wraps PassivePortStub(7), the number that Apc2's
                // ConnectorLink refers to.
                ActiveConnectorStub Acp1 = new ActiveConnectorStub()
                {
                    Index = 1,
                    Project = proCom,
                    Id = "Cyvofen_Id_TestC_AP3-C1",
                    Test_IsCombinationConnector = true,
                    BindIndex = 7,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                    Test_MyOwner = new ActivePortStub()
                    {
                        Test_Owner = new PassivePortStub(7),
                    },
                };
                proCom.Test_Get.Test_ActiveConnector.TestAll.Add(Acp1);
                proCom.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_TestC_AP3-C1",
                    TestPairing = string.Empty
                });


                // Acp2 is a NEED_HARDWARE sink that is unconnected and has no source. It is the
                // inner connector the test tries to link to Acp1.
                ActiveConnectorStub Acp2 = new ActiveConnectorStub()
                {
                    Index = 2,
                    Project = proCom,
                    Id = "Cyvofen_Id_TestC_AP4-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE,
                };
                proCom.Test_Get.Test_ActiveConnector.TestAll.Add(Acp2);
                // The pairing fields of Acp2 and Acp3 name each other's id, so the base object
                // list marks the two as a pair.
                proCom.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_TestC_AP4-C1",
                    TestPairing = "Cyvofen_Id_TestC_AP4-C2",
                });

                // Acp3 is the connected half of the pair. It sits on inner net 2, together with
                // the combination connector Acp4.
                ActiveConnectorStub Acp3 = new ActiveConnectorStub()
                {
                    Index = 3,
                    Project = proCom,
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
                proCom.Test_Get.Test_ActiveConnector.TestAll.Add(Acp3);
                proCom.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_TestC_AP4-C2",
                    TestPairing = "Cyvofen_Id_TestC_AP4-C1",
                });

                // Acp4 is a combination connector with BindIndex 9, connected on net 2. This
                // places Acp3 behind outer link 9, whose outer net 5 carries the A_HARDWARE source
                // Apc4.
                ActiveConnectorStub Acp4 = new ActiveConnectorStub()
                {
                    Index = 4,
                    Project = proCom,
                    Id = "Cyvofen_Id_TestC_AP5-C2",
                    Test_IsCombinationConnector = true,
                    BindIndex = 9,
                    Connected = true,
                    Net = 2,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                    Test_MyOwner = new ActivePortStub()
                    {
                        Test_Owner = new PassivePortStub(9),
                    },
                };
                proCom.Test_Get.Test_ActiveConnector.TestAll.Add(Acp4);
                proCom.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_TestC_AP5-C2",
                    TestPairing = string.Empty
                });


                string msg;
                // The expected result is false: Acp1 may not be linked to Acp2.
                bool result = IsConnectionAllowed(Acp1, Acp2, out msg);
                Assert.IsFalse(result, "Connection Nicht erlaubt   B hardware");

                // Swapping the arguments must give the same refusal. Both call directions are
                // checked so the decision does not depend on which connector is passed first.
                result = IsConnectionAllowed(Acp2, Acp1, out msg);
                Assert.IsFalse(result, "Connection Nicht erlaubt   B hardware");

                return;
            }
            /// <summary>
            /// Here the outer side holds each connector id twice, once on net 1 without hardware
            /// and once on net 2 with an A_HARDWARE source. Both sinks link to 7. Inside the
            /// combination there is only a combination connector on 7 and an unpaired NEED_HARDWARE
            /// sink. The test expects the link between these two inner connectors to be refused.
            /// </summary>
            [Test]
            public void Test_CombinationAußenMehrmalsVorhandenVerbundenHardwareAundNoHardwareUndNeedHardwareInnen()
            {
                /*
                  Test-Konfiguration
                  HauptProjekt
                  TestCombination
	                 ActiveCombinationPort 2
		                  CombinationConnector
                	 ActiverCombinationConnector-3
                		 HardwareAusgang verbunden

                    AktiverPort mit CombinationHardware nach Außen, verbunden
                 */

                MainProjectStub pro = new MainProjectStub();
                // The project wiring repeats the first test: owner set both ways, one provider per
                // project, and the passive combination under active port index 2.
                CombinationProjectStub proCom = new CombinationProjectStub()
                {
                    Owner = pro,
                    Name = "TestCombination",
                };
                pro.TestCombinationProjects.Add(proCom);
                pro.Test_BaseObjectProvider = new BaseObjectProviderStub();
                proCom.Test_BaseObjectProvider = new BaseObjectProviderStub();

                PassiveCombinationStub passComb = new PassiveCombinationStub()
                {
                    Name = "TestCombination",
                };
                pro.Test_Get.TestPassiveCombination.TestOfActivePort.Add(2, passComb);

                #region Verbindungsaufbau:
                // Asc1 is the hardware-free source on net 1. Asc3 reuses its id and BindIndex 1,
                // so the main project's connector and base lists each hold two entries for
                // "Cyvofen_Id_Test_AP1-C1".
                ActiveConnectorStub Asc1 = new ActiveConnectorStub
                {
                    Index = 1,
                    Project = pro,
                    Id = "Cyvofen_Id_Test_AP1-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                };
                Asc1.Test_MyOwner =  new ActivePortStub(1, new PassivePortStub(1, new IdItemStub()));
                pro.Test_Get.Test_ActiveConnector.TestAll.Add(Asc1);
                pro.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP1-C1",
                    TestPairing = string.Empty
                });


                // Asc2 is the sink on net 1 that links to combination connector 7.
                ActiveConnectorStub Asc2 = new ActiveConnectorStub
                {
                    Index = 2,
                    Project = pro,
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
                Asc2.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub()));
                pro.Test_Get.Test_ActiveConnector.TestAll.Add(Asc2);
                pro.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP2-C1",
                    TestPairing = string.Empty
                });

                // Asc3 has the same id as Asc1 but sits on net 2 and has A_HARDWARE, so the same
                // id appears once with hardware and once without.
                ActiveConnectorStub Asc3 = new ActiveConnectorStub
                {
                    Index = 3,
                    Project = pro,
                    Id = "Cyvofen_Id_Test_AP1-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = true,
                    Net = 2,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE,
                };
                // Only Asc3's owner chain ends in a PassiveDeviceStub(0); the other outer
                // connectors here end in IdItemStub.
                Asc3.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3, new PassiveDeviceStub(0)));
                pro.Test_Get.Test_ActiveConnector.TestAll.Add(Asc3);
                pro.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP1-C1",
                    TestPairing = string.Empty
                });

                // Asc4 repeats Asc2's id and ConnectorLink 7 but sits on net 2, next to the
                // A_HARDWARE source Asc3. So two outer nets, one with hardware and one without,
                // both point to combination connector 7.
                ActiveConnectorStub Asc4 = new ActiveConnectorStub
                {
                    Index = 4,
                    Project = pro,
                    Id = "Cyvofen_Id_Test_AP2-C1",
                    ConnectorLink = 7,
                    Test_IsCombinationConnector = false,
                    BindIndex = 3,
                    Connected = true,
                    Net = 2,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                };
                Asc4.Test_MyOwner = new ActivePortStub(4, new PassivePortStub(4, new IdItemStub()));
                pro.Test_Get.Test_ActiveConnector.TestAll.Add(Asc4);
                pro.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP2-C1",
                    TestPairing = string.Empty
                });


                // Two active ports, with indexes 2 and 3, are registered under the combination's
                // name, one for each outer occurrence. The passive combination, however, is filed
                // only under index 2.
                pro.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new List<iActivePort>() { new ActivePortStub() { Index = 2 }, new ActivePortStub() { Index = 3 } });
                #endregion

                #region CombinationStub
                // Acc1 is the combination connector with BindIndex 7 that both Asc2 and Asc4 link
                // to. Inside the combination it is unconnected.
                ActiveConnectorStub Acc1 = new ActiveConnectorStub()
                {
                    Index = 1,
                    Project = proCom,
                    Id = "Cyvofen_Id_Test_InCombination_CombinationConnector",
                    Test_IsCombinationConnector = true,
                    BindIndex = 7,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                };
                Acc1.Test_MyOwner = new ActivePortStub(7, new PassivePortStub(7, new IdItemStub()));
                proCom.Test_Get.Test_ActiveConnector.TestAll.Add(Acc1);
                proCom.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_InCombination_CombinationConnector",
                    TestPairing = string.Empty
                });

                // Acc2 is an unconnected NEED_HARDWARE sink without a source. Unlike the first
                // test, its base entry has no pairing partner.
                ActiveConnectorStub Acc2 = new ActiveConnectorStub()
                {
                    Index = 2,
                    Project = proCom,
                    Id = "Cyvofen_Id_Test_InCombination_NeedHardwareSink",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE,
                };
                // Acc2's owner uses port number 8, which no outer ConnectorLink refers to.
                Acc2.Test_MyOwner = new ActivePortStub(8, new PassivePortStub(8, new IdItemStub()));
                proCom.Test_Get.Test_ActiveConnector.TestAll.Add(Acc2);
                proCom.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_InCombination_NeedHardwareSink",
                    TestPairing = string.Empty
                });
                #endregion

                string msg;
                // The expected result is false; the assertion message ties the refusal to the
                // A_HARDWARE case.
                bool result = IsConnectionAllowed(Acc1, Acc2, out msg);
                Assert.IsFalse(result, "Connection  nicht erlaubt   A hardware");

                // The reversed call must also return false, so the check holds in both directions.
                result = IsConnectionAllowed(Acc2, Acc1, out msg);
                Assert.IsFalse(result, "Connection  nicht erlaubt   A hardware");

                return;
            }
        }
        #endregion
    }
}
