/*
 * Builds a stub main project with one embedded combination project, wires stub connectors into
 * nets and hardware pairs across both, then checks that joining an unconnected B-hardware source
 * to a sink that needs hardware is refused in either argument order. Each connector is registered
 * twice in the project that holds it. It goes once into the active-connector list, and once into
 * that project's base-object provider, where the entry is keyed by the same Id and carries a
 * pairing id. The combination project also gets lookups of active ports by binding, passive ports
 * by index, and the port index of the combination. Everything before the two IsConnectionAllowed
 * calls at the end only prepares data for them.
 */
using System;
using System.Collections.Generic;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using NUnit.Framework;
using Cyvofen.Core.Interfaces;


namespace Cyvofen.Fmsc
{
    public static partial class LogicDecision
    {
        partial class Test_LogicDecision_IsConnectionAllowed
        {
            /// <summary>
            /// The fixture forms one chain. s2 is paired with s3. s3 shares net 2 with s7, whose
            /// ConnectorLink 7 matches the passive port index of s9 inside the combination. s9
            /// shares net 6 with scs10, which is paired with scs11. scs11 shares net 5 with s12 on
            /// passive port 9, the ConnectorLink of s8. s8 shares net 4 with s6, which is paired
            /// with s5. s5 shares net 3 with the B-hardware source s4. s1 is a second B-hardware
            /// source that is not connected yet.
            /// </summary>
            [Test]
            public void Test_CombinationInnenVerbundenZweiMitHardwarePairUndNeedHardwarePairInnen()
            {



                // Both stubs are created in the region below before any connector refers to them
                // through its Project property.
                CombinationProjectStub testProjektCom;
                MainProjectStub testProjektRoot;

                // 1
                #region Projekt erzeugen

                testProjektRoot = new MainProjectStub();

                // The Name matches the "TestCombination" key used for both port lists registered
                // later and the name of the passive combination in the root, so all three refer to
                // the same combination.
                testProjektCom = new CombinationProjectStub
                {
                    Owner = testProjektRoot,
                    Name = "TestCombination"
                };
                // Together with the Owner set just above, this makes the relation visible from
                // both sides: the combination points to the root, and the root lists the
                // combination.
                testProjektRoot.TestCombinationProjects.Add(testProjektCom);

                // Each project gets its own provider; a connector's BaseConnectorStub entry, with
                // its pairing id, always goes into the provider of the project the connector
                // belongs to.
                testProjektRoot.Test_BaseObjectProvider = new BaseObjectProviderStub();
                testProjektCom.Test_BaseObjectProvider = new BaseObjectProviderStub();

                // active port von combination im root definieren
                var signCombination = new PassiveCombinationStub {Name = "TestCombination"};
                // Active port index 3 of the root maps to the passive combination; the root-side
                // port list for the combination registered further down also uses Index 3.
                testProjektRoot.Test_Get.TestPassiveCombination.TestOfActivePort.Add(3, signCombination);

                // 2 Source Connector und aktiver modul
                #region activeConnector Typ GPIO Source
                var s1 = new ActiveConnectorStub
                {
                    Index = 1,
                    Project = testProjektRoot,
                    Id = "Cyvofen_Id_Test_sourceConnectorAnAppModul",                                  
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.B_HARDWARE
                };

                // s1 hangs on a PassivePortStub over a PassiveDeviceStub and has Connected false
                // with no Net set, so it is the loose end of the connection under test.
                s1.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1,new PassiveDeviceStub(0) ));
                // aktiver connector von Hauptprojekt im Hauptprojekt testen
                testProjektRoot.Test_Get.Test_ActiveConnector.TestAll.Add(s1);
                // An empty pairing id means s1 is not half of a hardware pair.
                testProjektRoot.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub
                {
                    TestId = "Cyvofen_Id_Test_sourceConnectorAnAppModul",                    
                    TestPairing = string.Empty
                });
                #endregion

                #region Activeconnector Typ GpioSink außen
                // s2 is the other end of the tested connection: a sink that needs hardware, still
                // unconnected, but not alone because the provider entry below pairs it with s3.
                var s2 = new ActiveConnectorStub
                {
                    Index = 2,
                    Project = testProjektRoot,
                    Id = "Cyvofen_Id_Test_appModulCon1",                                  
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE
                };

                // Active port 2 over passive port 2; its pair partner s3 sits on port 3, so the
                // two halves of the pair are on different ports.
                s2.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub()));
                // aktiver connector von Hauptprojekt im Hauptprojekt testen
                testProjektRoot.Test_Get.Test_ActiveConnector.TestAll.Add(s2);
                // The pairing id names s3, and s3's entry names s2, so the pair is recorded in
                // both directions.
                testProjektRoot.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub
                {
                    TestId = "Cyvofen_Id_Test_appModulCon1",
                    TestPairing = "Cyvofen_Id_Test_appModulCon2"
                });
                #endregion
                #region Activeconnector Typ GpioSink außen
                // s3 shares BindIndex 2 with its partner s2 and is already connected on net 2, the
                // same net as the combination instance connector s7.
                var s3 = new ActiveConnectorStub
                {
                    Index = 3,
                    Project = testProjektRoot,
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

                s3.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3,new PassiveDeviceStub(0) ));
                // aktiver connector von Hauptprojekt im Hauptprojekt testen
                testProjektRoot.Test_Get.Test_ActiveConnector.TestAll.Add(s3);
                // The back reference to s2 completes the symmetric pair.
                testProjektRoot.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub
                {
                    TestId = "Cyvofen_Id_Test_appModulCon2",
                    TestPairing = "Cyvofen_Id_Test_appModulCon1"

                });
                #endregion
                #region Activeconnector Typ GpioSource außen
                // s4 is a B-hardware source that is already connected on net 3, shared with s5, so
                // it is the source the chain of pairs already reaches.
                var s4 = new ActiveConnectorStub
                {
                    Index = 4,
                    Project = testProjektRoot,
                    Id = "Cyvofen_Id_Test_sourceConnector2AnAppModul",                    
                    Test_IsCombinationConnector = false,
                    BindIndex = 4,
                    Connected = true,
                    Net = 3,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.B_HARDWARE
                };

                s4.Test_MyOwner = new ActivePortStub(4, new PassivePortStub(4,new PassiveDeviceStub(0) ));
                // aktiver connector von Hauptprojekt im Hauptprojekt testen
                testProjektRoot.Test_Get.Test_ActiveConnector.TestAll.Add(s4);
                // An empty pairing id, as for s1: the source is not part of a pair.
                testProjektRoot.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub
                {
                    TestId = "Cyvofen_Id_Test_sourceConnector2AnAppModul",                    
                    TestPairing = string.Empty

                });
                #endregion
                #region Activeconnector Typ GpioSink außen
                // s5 and its partner s6 share BindIndex 5 and need hardware; s5 sits on net 3 next
                // to s4, while s6 sits on net 4 next to s8.
                var s5 = new ActiveConnectorStub
                {
                    Index = 5,
                    Project = testProjektRoot,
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

                // s5 and s6 both use active port 1 over passive port 1 on an IdItemStub, rather
                // than a device stub.
                s5.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1,new IdItemStub() ));
                // aktiver connector von Hauptprojekt im Hauptprojekt testen
                testProjektRoot.Test_Get.Test_ActiveConnector.TestAll.Add(s5);
                // This entry and the one for s6 name each other, forming the second outer hardware
                // pair.
                testProjektRoot.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub
                {
                    TestId = "Cyvofen_Id_Test_appModul2Con1",
                    TestPairing = "Cyvofen_Id_Test_appModul2Con2"

                });
                #endregion
                #region Activeconnector Typ GpioSink außen
                var s6 = new ActiveConnectorStub
                {
                    Index = 6,
                    Project = testProjektRoot,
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

                s6.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new IdItemStub() ));
                // aktiver connector von Hauptprojekt im Hauptprojekt testen
                testProjektRoot.Test_Get.Test_ActiveConnector.TestAll.Add(s6);
                testProjektRoot.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub
                {
                    TestId = "Cyvofen_Id_Test_appModul2Con2",
                    TestPairing = "Cyvofen_Id_Test_appModul2Con1"

                });
                #endregion
                #region Activeconnector Typ MainCombination Außen
                // s7 is the root-side instance of the combination on net 2 next to s3; its
                // ConnectorLink 7 has the same number as the passive port built for s9 further
                // down.
                var s7 = new ActiveConnectorStub
                {
                    Index = 7,
                    Project = testProjektRoot,
                    Id = "Cyvofen_Id_Test_combinationConnectorInstanz1",                    
                    ConnectorLink=7,
                    Test_IsCombinationConnector = false,
                    BindIndex = 3,
                    Connected = true,
                    Net = 2,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };

                s7.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1,new IdItemStub() ));
                // aktiver connector von Hauptprojekt im Hauptprojekt testen
                testProjektRoot.Test_Get.Test_ActiveConnector.TestAll.Add(s7);
                testProjektRoot.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub
                {
                    TestId = "Cyvofen_Id_Test_combinationConnectorInstanz1",
                    TestPairing = string.Empty

                });
                #endregion
                #region Activeconnector Typ MainCombination Innen
                // ConnectorLink 9 has the same number as the passive port of s12, and net 4 is
                // shared with s6, so s8 is the second crossing between the root and the
                // combination.
                var s8 = new ActiveConnectorStub
                {
                    Index = 8,
                    Project = testProjektRoot,
                    Id = "Cyvofen_Id_TestcombinationConnector2Instanz1",                    
                    ConnectorLink=9,
                    Test_IsCombinationConnector = false,
                    BindIndex = 3,
                    Connected = true,
                    Net = 4,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                   TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };

                s8.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1,new IdItemStub() ));
                // aktiver connector von Hauptprojekt im Hauptprojekt testen
                testProjektRoot.Test_Get.Test_ActiveConnector.TestAll.Add(s8);
                testProjektRoot.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub
                {
                    TestId = "Cyvofen_Id_Test_combinationConnector2Instanz1",
                    TestPairing = string.Empty

                });
                #endregion
                // In the root, the combination named "TestCombination" resolves to a single active
                // port with Index 3, the same index as the passive-combination map above.
                testProjektRoot.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new List<iActivePort>(){new ActivePortStub(){Index =3}});
                #endregion

                // 3
                #region Projekt Combination erzeugen (CombinationProjekt)

                #region Connector noch im Hauptprojekt eingesetztzt
                var s9 = new ActiveConnectorStub
                {
                    Index = 1,
                    Project = testProjektCom,
                    Id = "Cyvofen_Id_Test_InCombination_CombinationConnector",                    
                    Test_IsCombinationConnector = true,
                    BindIndex = 1,
                    Connected = true,
                    Net = 6,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };

                // Inside the combination, s9 is flagged as a combination connector on passive port
                // 7; it shares net 6 with scs10 and has no pairing.
                s9.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(7,new IdItemStub() ));
                // activen connector im CombinationProject testen

                testProjektCom.Test_Get.Test_ActiveConnector.TestAll.Add(s9);
                testProjektCom.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub
                {
                    TestId = "Cyvofen_Id_Test_InCombination_CombinationConnector",                    
                    TestPairing = string.Empty
                });
                // s9's active port is made findable by binding, and its passive port by index; the
                // cast relies on the owner being the PassivePortStub built just above.
                testProjektCom.Test_Get.Test_ActivePortGet.TestByBinding.Add(s9.MyOwner);

                testProjektCom.Test_Get.Test_PassivePort.Test_ByIndex.Add((PassivePortStub)s9.MyOwner.Owner);

                #endregion

                #region neue Connector im CombinationProjekt
                // scs10 and scs11 form the inner hardware pair: both need hardware, share
                // BindIndex 2 and name each other in their provider entries. scs10 sits on net 6
                // with s9, and scs11 sits on net 5 with s12.
                var scs10 = new ActiveConnectorStub
                {
                    Index = 2,
                    Project = testProjektCom,
                    Id = "Cyvofen_Id_Test_InCombination_NeedHardwareSink",                   
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 6,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE
                };

                scs10.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1,new IdItemStub() ));
                // activen connector im CombinationProject testen

                testProjektCom.Test_Get.Test_ActiveConnector.TestAll.Add(scs10);
                // This pairing id and the one on scs11's entry point at each other, matching the
                // two outer pairs in the root.
                testProjektCom.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub
                {
                    TestId = "Cyvofen_Id_Test_InCombination_NeedHardwareSink",
                    TestPairing =  "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair"

                });
                // scs11 is on net 5, unlike its partner scs10 on net 6, so the pair bridges the
                // two combination connectors.
                var scs11 = new ActiveConnectorStub
                {
                    Index = 3,
                    Project = testProjektCom,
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

                scs11.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1,new IdItemStub() ));
                // activen connector im CombinationProject testen
                
                testProjektCom.Test_Get.Test_ActiveConnector.TestAll.Add(scs11);
                testProjektCom.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub
                {
                    TestId = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair",
                    TestPairing = "Cyvofen_Id_Test_InCombination_NeedHardwareSink"

                });
                #endregion

                #region Connector zeig auf Verbindung nach außen
                // s12 is the second combination connector, on active port 3 over passive port 9,
                // and shares net 5 with scs11.
                var s12 = new ActiveConnectorStub
                {
                    Index = 4,
                    Project = testProjektCom,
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

                // Passive port 9 gives this connector the same number that the root-side s8
                // carries as its ConnectorLink.
                s12.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(9, new IdItemStub() ));
                // activen connector im CombinationProject testen
               
                testProjektCom.Test_Get.Test_ActiveConnector.TestAll.Add(s12);
                testProjektCom.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub
                {
                    TestId = "Cyvofen_Id_Test_InCombination_CombinationConnectorToPair",                    
                    TestPairing = string.Empty
                });

                // This is the same pair of registrations as for s9; without them only s9's ports
                // would be found by binding or by index.
                testProjektCom.Test_Get.Test_ActivePortGet.TestByBinding.Add(s12.MyOwner);

                
                testProjektCom.Test_Get.Test_PassivePort.Test_ByIndex.Add((PassivePortStub)s12.MyOwner.Owner);

                // The combination-side lookup under the same name returns a port with Index 2,
                // kept separate from the root-side list with Index 3.
                testProjektCom.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new List<iActivePort>(){new ActivePortStub(){Index =2}});
                #endregion
                #endregion

                // 4
                #region Test



                string reason;
                // von außen nach signal soll rot ergeben
           
               
                bool isOK = IsConnectionAllowed(s1, s2,out reason);
                // s1 and s2 are both unconnected, so this call asks whether a second B-hardware
                // source may join the chain already fed by s4; the test expects false, and the
                // reason text is not checked.
                Assert.IsFalse( isOK,"Connection nicht  erlaubt   B/B hardware");
                // The test requires the same refusal with the arguments swapped, so the answer
                // must not depend on which end comes first.
                isOK = IsConnectionAllowed(s2,s1, out reason);
                Assert.IsFalse( isOK,"Connection  nicht erlaubt   B/B hardware");

               






                #endregion


            }

        }




   }
}
