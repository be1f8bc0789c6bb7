/*
 * Checks that LogicDecision.IsConnectionAllowed rejects a connection between a combination
 * connector and a NEED_HARDWARE connector inside a combination project, when that project is
 * placed in a main project whose outer connectors form hardware pairs. The test fills a
 * MainProjectStub and a CombinationProjectStub with active connectors, their owning ports and
 * matching BaseConnectorStub pairing entries, wiring the connectors through shared Net and
 * BindIndex values. All registration must happen before IsConnectionAllowed is called, because the
 * decision reads these lists. The call is made in both argument orders, and each must return
 * false.
 */
using System;
using System.Collections.Generic;

using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;

using NUnit.Framework;

namespace Cyvofen.Fmsc
{
    /// <summary>
    /// Planung :  WeichenLogik
    /// </summary>
    public static partial class LogicDecision
    {

#region UnitTestFixtures
        #region Test_LogicDecision_IsConnectionAllowed

        /// <summary>
        /// Testmethods for Cyvofen.Fmsc.LogicDecision.IsConnectionAllowed
        /// </summary>
        private partial class Test_LogicDecision_IsConnectionAllowed
        {
            /// <summary>
            /// Only one test method is in this fixture. Every connector below is added both to the
            /// project's Test_ActiveConnector.TestAll list and, under the same id, to its
            /// Test_BaseObjectProvider.TestBaseList, where TestPairing names the partner
            /// connector's id, or is empty when there is no partner.
            /// </summary>
            [Test]
            public void Test_CombinationAußenVerbundenZweiMitHardwarePairUndCombinationsUndNeedHardwarePairInnen()
            {   //Combination verbinden : Hardware mit HardwarePair UND Combinations  UND NeedHardwarePair 
                // zwei active Devices : 1) Hardware ==>  2) Hardware
                // Combination   Außen verbunden eins obige mit fünf unten   (simulation Combination in Combination)
                // fünf unten    NeedHardwarePair innen  // 6 innen Pairing 
                // ( jeweils zwei Ports )
                MainProjectStub mainPro = new MainProjectStub();
                // The combination project's Name, "TestCombination", is the same string used for
                // the PassiveCombinationStub and as the key in both TestOfCombinationProject maps,
                // so these lookups can all meet on one name.
                CombinationProjectStub combDoc = new CombinationProjectStub(){ Owner = mainPro, Name = "TestCombination" };
                // Registers the combination project with the main project so that lookups starting
                // from mainPro can reach combDoc.
                mainPro.TestCombinationProjects.Add(combDoc);

                // Each project gets its own BaseObjectProviderStub; pairing entries for
                // main-project connectors go into mainPro's list and those for combination
                // connectors into combDoc's list, and the lists are not merged.
                mainPro.Test_BaseObjectProvider = new BaseObjectProviderStub();
                combDoc.Test_BaseObjectProvider = new BaseObjectProviderStub();
                
                // Combination als Passive Combination Port 3 und 4 im MainPro
                PassiveCombinationStub passComb = new PassiveCombinationStub() { Name = "TestCombination" };
                // Active ports 3 and 4 of the main project both map to the same passComb instance,
                // so the combination occupies two ports of the main project.
                mainPro.Test_Get.TestPassiveCombination.TestOfActivePort.Add(3, passComb);
                mainPro.Test_Get.TestPassiveCombination.TestOfActivePort.Add(4, passComb);

                // sourceConnector
                ActiveConnectorStub scAdl = new ActiveConnectorStub(){ Index = 1, Project = mainPro, 
                    Id = "Cyvofen_Id_Test_sourceConnectorAnAppModul", Test_IsCombinationConnector = false, BindIndex = 1,
                    Connected = true, Net = 1, Data_Type = "testType",  TestIsSource = true, Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE
                }; 
                // The source connector is owned through ActivePortStub, then PassivePortStub, then
                // PassiveDeviceStub(0), whereas most of the other connectors end in an IdItemStub;
                // only the two A_HARDWARE sources are given a PassiveDeviceStub at the end.
                scAdl.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1 , new PassiveDeviceStub(0)));
                mainPro.Test_Get.Test_ActiveConnector.TestAll.Add(scAdl);
                // An empty TestPairing marks scAdl as unpaired.
                mainPro.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub(){TestId = "Cyvofen_Id_Test_sourceConnectorAnAppModul", TestPairing=string.Empty});

                // appModulConnector  einer  Paar
                ActiveConnectorStub cAdl = new ActiveConnectorStub(){ Index = 2, Project = mainPro, 
                    Id = "Cyvofen_Id_Test_appModulCon1", Test_IsCombinationConnector = false, BindIndex = 2,
                    Connected = true, Net = 1, Data_Type = "testType",  TestIsSource = false, Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE
                };
                cAdl.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2 , new IdItemStub()));
                mainPro.Test_Get.Test_ActiveConnector.TestAll.Add(cAdl);
                mainPro.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub(){TestId = "Cyvofen_Id_Test_appModulCon1", TestPairing="Cyvofen_Id_Test_appModulCon2"});
                
                // appModulConnector  zweiter Paar
                ActiveConnectorStub cA2dl = new ActiveConnectorStub(){ Index = 3, Project = mainPro, 
                    Id = "Cyvofen_Id_Test_appModulCon2", Test_IsCombinationConnector = false, BindIndex = 2,
                    Connected = true, Net = 2, Data_Type = "testType",  TestIsSource = false, Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE
                };
                cA2dl.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3 , new IdItemStub()));
                mainPro.Test_Get.Test_ActiveConnector.TestAll.Add(cA2dl);
                // The Net values chain the main-project connectors: Net 1 joins scAdl and cAdl,
                // Net 2 joins cA2dl and cClink1, Net 3 joins cClink2 and c2Adl1, Net 4 joins
                // c2Adl2 and c2link1, and Net 5 joins c2link2 and c2sc.
                mainPro.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub(){TestId = "Cyvofen_Id_Test_appModulCon2", TestPairing="Cyvofen_Id_Test_appModulCon1"});

                // CombinationConnectorinstanz1 im MainPro eins
                ActiveConnectorStub cClink1 = new ActiveConnectorStub(){ Index = 4, Project = mainPro, 
                    Id = "Cyvofen_Id_Test_combinationConnector1Instanz1", ConnectorLink = 7, Test_IsCombinationConnector = false, BindIndex = 3,
                    Connected = true, Net = 2, Data_Type = "testType",  TestIsSource = false, Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };
                cClink1.Test_MyOwner = new ActivePortStub(4, new PassivePortStub(4 , new IdItemStub()));
                mainPro.Test_Get.Test_ActiveConnector.TestAll.Add(cClink1);
                mainPro.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub(){TestId = "Cyvofen_Id_Test_combinationConnector1Instanz1", TestPairing=string.Empty});

                // CombinationConnectorinstanz2 im MainPro eins
                ActiveConnectorStub cClink2 = new ActiveConnectorStub(){ Index = 5, Project = mainPro, 
                    Id = "Cyvofen_Id_TestcombinationConnector2Instanz1", ConnectorLink = 9, Test_IsCombinationConnector = false, BindIndex = 3,
                    Connected = true, Net = 3, Data_Type = "testType",  TestIsSource = false, Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };
                cClink2.Test_MyOwner = new ActivePortStub(5, new PassivePortStub(5 , new IdItemStub()));
                mainPro.Test_Get.Test_ActiveConnector.TestAll.Add(cClink2);
                mainPro.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub(){TestId = "Cyvofen_Id_Test_combinationConnector2Instanz1", TestPairing=string.Empty});

                // appModul2Connector äußere 1.
                ActiveConnectorStub c2Adl1 = new ActiveConnectorStub(){ Index = 6, Project = mainPro, 
                    Id = "Cyvofen_Id_Test_appModul2Con1", Test_IsCombinationConnector = false, BindIndex = 5,
                    Connected = true, Net = 3, Data_Type = "testType",  TestIsSource = false, Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE
                };
                // c2Adl1 and c2Adl2 share BindIndex 5 and name each other in TestPairing, forming
                // the second NEED_HARDWARE pair in the main project.
                c2Adl1.Test_MyOwner = new ActivePortStub(6, new PassivePortStub(6 , new IdItemStub()));
                mainPro.Test_Get.Test_ActiveConnector.TestAll.Add(c2Adl1);
                mainPro.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub(){TestId = "Cyvofen_Id_Test_appModul2Con1", TestPairing="Cyvofen_Id_Test_appModul2Con2"});

                // appModul2Connector äußere 2. Paar
                ActiveConnectorStub c2Adl2 = new ActiveConnectorStub(){ Index = 7, Project = mainPro, 
                    Id = "Cyvofen_Id_Test_appModul2Con2", Test_IsCombinationConnector = false, BindIndex = 5,
                    Connected = true, Net = 4, Data_Type = "testType",  TestIsSource = false, Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE
                };
                c2Adl2.Test_MyOwner = new ActivePortStub(7, new PassivePortStub(7 , new IdItemStub()));
                mainPro.Test_Get.Test_ActiveConnector.TestAll.Add(c2Adl2);
                mainPro.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub(){TestId = "Cyvofen_Id_Test_appModul2Con2", TestPairing="Cyvofen_Id_Test_appModul2Con1"});


                // CombinationConnectorinstanz1 im MainPro 2.Paar
                ActiveConnectorStub c2link1 = new ActiveConnectorStub(){ Index = 8, Project = mainPro, 
                    Id = "Cyvofen_Id_Test_combinationConnector1Instanz2", ConnectorLink = 7, Test_IsCombinationConnector = false, BindIndex = 4,
                    Connected = true, Net = 4, Data_Type = "testType",  TestIsSource = false, Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };
                // c2link1 and c2link2 repeat ConnectorLink 7 and 9 under BindIndex 4. This gives a
                // second instance of the two combination links in the main project, and c2link2
                // sits on Net 5 with the lower source c2sc.
                c2link1.Test_MyOwner = new ActivePortStub(8, new PassivePortStub(8 , new IdItemStub()));
                mainPro.Test_Get.Test_ActiveConnector.TestAll.Add(c2link1);
                mainPro.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub(){TestId = "Cyvofen_Id_Test_combinationConnector1Instanz2", TestPairing=string.Empty});

                // CombinationConnectorinstanz2 im MainPro 2.Paar
                ActiveConnectorStub c2link2 = new ActiveConnectorStub(){ Index = 9, Project = mainPro, 
                    Id = "Cyvofen_Id_TestcombinationConnector2Instanz2", ConnectorLink = 9, Test_IsCombinationConnector = false, BindIndex = 4,
                    Connected = true, Net = 5, Data_Type = "testType",  TestIsSource = false, Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };
                c2link2.Test_MyOwner = new ActivePortStub(9, new PassivePortStub(9 , new IdItemStub()));
                mainPro.Test_Get.Test_ActiveConnector.TestAll.Add(c2link2);
                mainPro.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub(){TestId = "Cyvofen_Id_Test_combinationConnector2Instanz2", TestPairing=string.Empty});

                // sourceConnector2 unten
                ActiveConnectorStub c2sc = new ActiveConnectorStub(){ Index = 10, Project = mainPro, 
                    Id = "Cyvofen_Id_Test_sourceConnector2AnAppModul", Test_IsCombinationConnector = false, BindIndex = 4,
                    Connected = true, Net = 5, Data_Type = "testType",  TestIsSource = true, Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE
                }; 
                // c2sc is the second A_HARDWARE source and also uses BindIndex 4, the same value
                // as c2link1 and c2link2.
                c2sc.Test_MyOwner = new ActivePortStub(10, new PassivePortStub(10 , new PassiveDeviceStub(0)));
                mainPro.Test_Get.Test_ActiveConnector.TestAll.Add(c2sc);
                mainPro.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_sourceConnector2AnAppModul", TestPairing = string.Empty}  );

                // sourync2 unten unter Ports "TestCombination"
                mainPro.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", 
                    new List<iActivePort>() { 
                    new ActivePortStub(){Index=3}, 
                    new ActivePortStub(){Index=4}
                });

                // CombinationConnector in pro TestCombination Port 3 und 4  obige mit sourceConnector  //localized=true,  Port += 2
                ActiveConnectorStub cc1 = new ActiveConnectorStub(){ Index = 1, Project = combDoc, 
                    Id = "Cyvofen_Id_Test_InCombination_CombinationConnector", Test_IsCombinationConnector = true, BindIndex = 1,
                    Connected = false, Data_Type = "testType",  TestIsSource = true, Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                }; 
                // cc1 is the first of the two connectors under test. It has
                // Test_IsCombinationConnector set, Connected is false and no Net is assigned, so
                // it is not joined to any other connector by net.
                cc1.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(7 , new IdItemStub()));
                combDoc.Test_Get.Test_ActiveConnector.TestAll.Add(cc1);
                combDoc.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub(){TestId = "Cyvofen_Id_Test_InCombination_CombinationConnector", TestPairing=string.Empty});
                combDoc.Test_Get.Test_ActivePortGet.TestByBinding.Add( cc1.MyOwner);
                combDoc.Test_Get.Test_PassivePort.Test_ByIndex.Add((PassivePortStub)cc1.MyOwner.Owner);

                // NeedHardwarePort
                ActiveConnectorStub ccundSC = new ActiveConnectorStub(){ Index = 2, Project = combDoc, 
                    Id = "Cyvofen_Id_Test_InCombination_NeedHardwareSink", Test_IsCombinationConnector = false, BindIndex = 2,
                    Connected = false, Data_Type = "testType",  TestIsSource = false, Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE
                }; 
                ccundSC.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(6 , new IdItemStub()));
                combDoc.Test_Get.Test_ActiveConnector.TestAll.Add(ccundSC);
                // As in the main project, ccundSC and ccundSC_Pair name each other in TestPairing
                // and share BindIndex 2, so ccundSC is one half of a hardware pair inside the
                // combination.
                combDoc.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_InCombination_NeedHardwareSink", TestPairing = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair"}  );

                // NeedHardwarePort Paar
                ActiveConnectorStub ccundSC_Pair = new ActiveConnectorStub(){ Index = 3, Project = combDoc, 
                    Id = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair", Test_IsCombinationConnector = false, BindIndex = 2,
                    Connected = true, Net = 5, Data_Type = "testType",  TestIsSource = false, Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE
                }; 

                ccundSC_Pair.Test_MyOwner = new ActivePortStub(23, new PassivePortStub(5 , new IdItemStub()));
                combDoc.Test_Get.Test_ActiveConnector.TestAll.Add(ccundSC_Pair);
                combDoc.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair", TestPairing = "Cyvofen_Id_Test_InCombination_NeedHardwareSink"}  );

                // CombinationConnector in pro TestCombination Port 5 und 6 // localized=true,  Port += 2
                ActiveConnectorStub ccunsc2 = new ActiveConnectorStub(){ Index = 4, Project = combDoc, 
                    Id = "Cyvofen_Id_Test_InCombination_CombinationConnectorToPair", Test_IsCombinationConnector = true, BindIndex = 3,
                    Connected = true, Net = 5, Data_Type = "testType",  TestIsSource = true, Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE, Test_MyOwner = new ActivePortStub(3, new PassivePortStub (9 ))
                }; 
                ccundSC_Pair.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(9 , new IdItemStub()));
                // ccunsc2 is a connected combination connector on Net 5, the same Net as
                // ccundSC_Pair. Its passive port index 9 is the ConnectorLink value of cClink2 and
                // c2link2 in the main project.
                combDoc.Test_Get.Test_ActiveConnector.TestAll.Add(ccunsc2);

                // An empty TestPairing leaves ccunsc2 unpaired, like cc1.
                combDoc.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_InCombination_CombinationConnectorToPair", TestPairing = string.Empty}  );
                // This registers the second combination connector's ports, so combDoc's binding
                // and index lookups hold two entries each: cc1's ports and ccunsc2's ports.
                combDoc.Test_Get.Test_ActivePortGet.TestByBinding.Add( ccunsc2.MyOwner);
                combDoc.Test_Get.Test_PassivePort.Test_ByIndex.Add((PassivePortStub)ccunsc2.MyOwner.Owner);

                 // sourync2 unten unter Ports "TestCombination"
                combDoc.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", 
                    new List<iActivePort>() { 
                    new ActivePortStub(){Index=2}
                });

                // sError receives the reason text from IsConnectionAllowed. The test checks only
                // the boolean result and never reads this text.
                string sError; 
                // First direction: the combination connector cc1 is the first argument and the
                // NEED_HARDWARE sink ccundSC is the second.
                bool blen = LogicDecision.IsConnectionAllowed( cc1,ccundSC, out sError);
                // A true result fails the test with the given message.
                Assert.IsFalse( blen, "Connection nicht  erlaubt   A/A hardware" );


                // The same pair is tried with the arguments swapped. The asserts together require
                // the rejection to hold in both argument orders, so a check that looks only at the
                // first or only at the second argument would fail one of the two calls.
                blen = LogicDecision.IsConnectionAllowed(  ccundSC, cc1, out sError);
                Assert.IsFalse( blen, "Connection  nicht erlaubt   A/A hardware" );
            } 
        }
        #endregion Test_LogicDecision_IsConnectionAllowed
#endregion UnitTestFixtures
    }// class end
} // namespace end
