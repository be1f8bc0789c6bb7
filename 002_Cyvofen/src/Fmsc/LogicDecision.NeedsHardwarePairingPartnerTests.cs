/*
 * NUnit tests for LogicDecision.IsConnectionAllowed, focused on connectors of type NEED_HARDWARE
 * that have, or lack, a pairing partner. Each test builds a fresh MainProjectStub and gives it a
 * BaseObjectProviderStub. It then creates ActiveConnectorStub objects, hangs an owner port chain
 * on each and adds it to the project's active-connector list. Pairing lives separately as a
 * BaseConnectorStub whose TestId repeats the connector Id and whose TestPairing names the
 * partner's Id. Once every connector is registered, the test calls IsConnectionAllowed in both
 * argument orders and expects the same verdict either way.
 */
using System;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.Fmsc
    {
    /// <summary>
    /// Logik Tabelle
    /// </summary>
    public static partial class LogicDecision
        {
        #region Test
        private partial class Test_LogicDecision_IsConnectionAllowed
            {

            // Test alle Fälle
            [NUnit.Framework.Test]
            public void Test_NeedsHardwareMitSecondPairingPartnerConnected()
                {
                // A new project per test keeps connectors and nets from one scenario out of the
                // next.
                MainProjectStub project = new MainProjectStub();
                // The provider is set here, before the TestBaseList.Add calls below that reach
                // through it.
                project.Test_BaseObjectProvider = new BaseObjectProviderStub();
                //first port
                ActiveConnectorStub cActiveA1 = new ActiveConnectorStub
                    {
                    Index = 1,
                    Project = project,
                    Id = "Cyvofen_Id_Test_AP1-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE,
                    };
                // Owner chain is active port, then passive port, then item. The port numbers
                // repeat the connector's Index (1 here), and the plain IdItemStub marks this as a
                // non-device owner, unlike the PassiveDeviceStub(0) owners of the two sources
                // below.
                cActiveA1.Test_MyOwner = new ActivePortStub( 1, new PassivePortStub( 1, new IdItemStub() ) );
                // The connector joins the project's active-connector collection, which all the
                // connectors of this scenario share.
                project.Test_Get.Test_ActiveConnector.TestAll.Add( cActiveA1 );

                // Links AP1-C1 to AP1-C2. The entry added after cActiveA2 points back, so the pair
                // is declared from both sides.
                project.Test_BaseObjectProvider.TestBaseList.Add( new BaseConnectorStub()
                    {
                    TestId = "Cyvofen_Id_Test_AP1-C1",
                    TestPairing = "Cyvofen_Id_Test_AP1-C2",

                    } );
                // Partner of cActiveA1 with the same BindIndex 1. It is already connected on Net 1
                // and, like cActiveA1, needs hardware and has no source.
                ActiveConnectorStub cActiveA2 = new ActiveConnectorStub
                    {
                    Index = 2,
                    Project = project,
                    Id = "Cyvofen_Id_Test_AP1-C2",
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE,
                    };
                // Owner port number 2 matches Index 2.
                cActiveA2.Test_MyOwner = new ActivePortStub( 2, new PassivePortStub( 2, new IdItemStub() ) );
                // Registered so the project now holds both halves of the first pair.
                project.Test_Get.Test_ActiveConnector.TestAll.Add( cActiveA2 );

                // Reverse half of the AP1 pairing: C2 names C1.
                project.Test_BaseObjectProvider.TestBaseList.Add( new BaseConnectorStub()
                    {
                    TestId = "Cyvofen_Id_Test_AP1-C2",
                    TestPairing = "Cyvofen_Id_Test_AP1-C1",

                    } );

                //second port
                ActiveConnectorStub cActiveB1 = new ActiveConnectorStub
                    {
                    Index = 3,
                    Project = project,
                    Id = "Cyvofen_Id_Test_AP2-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE,
                    };
                // Second pair, BindIndex 2. cActiveB1 sits on Net 1 with cActiveA2, and cActiveB2
                // sits on Net 2.
                cActiveB1.Test_MyOwner = new ActivePortStub( 3, new PassivePortStub( 3, new IdItemStub() ) );
                // Registered like the first pair.
                project.Test_Get.Test_ActiveConnector.TestAll.Add( cActiveB1 );

                // AP2-C1 is paired with AP2-C2.
                project.Test_BaseObjectProvider.TestBaseList.Add( new BaseConnectorStub()
                    {
                    TestId = "Cyvofen_Id_Test_AP2-C1",
                    TestPairing = "Cyvofen_Id_Test_AP2-C2",

                    } );
                // cActiveB2 reports Has_Source true because it shares Net 2 with the A_HARDWARE
                // source cActiveS defined next.
                ActiveConnectorStub cActiveB2 = new ActiveConnectorStub
                    {
                    Index = 4,
                    Project = project,
                    Id = "Cyvofen_Id_Test_AP2-C2",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 2,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE,
                    };
                // Owner port number 4 matches Index 4.
                cActiveB2.Test_MyOwner = new ActivePortStub( 4, new PassivePortStub( 4, new IdItemStub() ) );
                // Registered as the fourth connector.
                project.Test_Get.Test_ActiveConnector.TestAll.Add( cActiveB2 );

                // Reverse half of the AP2 pairing.
                project.Test_BaseObjectProvider.TestBaseList.Add( new BaseConnectorStub()
                    {
                    TestId = "Cyvofen_Id_Test_AP2-C2",
                    TestPairing = "Cyvofen_Id_Test_AP2-C1",

                    } );

                // slave to master
                ActiveConnectorStub cActiveS = new ActiveConnectorStub
                    {
                    Index = 5,
                    Project = project,
                    Id = "Cyvofen_Id_Test_AP3-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 3,
                    Connected = true,
                    Net = 2,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE,
                    };
                // The slave source is owned through a PassiveDeviceStub(0). It is connected on Net
                // 2 as an A_HARDWARE source, which is what gives cActiveB2 its source.
                cActiveS.Test_MyOwner = new ActivePortStub( 5, new PassivePortStub( 5, new PassiveDeviceStub( 0 ) ) );
                // Registered as the fifth connector.
                project.Test_Get.Test_ActiveConnector.TestAll.Add( cActiveS );

                // An empty TestPairing means cActiveS has no partner in this scenario.
                project.Test_BaseObjectProvider.TestBaseList.Add( new BaseConnectorStub()
                    {
                    TestId = "Cyvofen_Id_Test_AP3-C1",
                    TestPairing = String.Empty,

                    } );

                // second master
                ActiveConnectorStub cActiveM = new ActiveConnectorStub
                    {
                    Index = 6,
                    Project = project,
                    Id = "Cyvofen_Id_Test_AP4-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 4,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE,
                    };
                // The second master is also an A_HARDWARE source on a PassiveDeviceStub(0) owner,
                // but it is unconnected, so no net carries it yet.
                cActiveM.Test_MyOwner = new ActivePortStub( 6, new PassivePortStub( 6, new PassiveDeviceStub( 0 ) ) );
                // Registered as the sixth and last connector.
                project.Test_Get.Test_ActiveConnector.TestAll.Add( cActiveM );

                // Empty pairing again: the master has no partner.
                project.Test_BaseObjectProvider.TestBaseList.Add( new BaseConnectorStub()
                    {
                    TestId = "Cyvofen_Id_Test_AP4-C1",
                    TestPairing = string.Empty,

                    } );

                // The reason text is received but never asserted; only the boolean result is
                // checked.
                string reason;
                // cActiveA1 is unconnected and needs hardware, while its partner cActiveA2 is
                // already on Net 1. The target cActiveM is a free A_HARDWARE source, so the call
                // is expected to return true.
                bool b = LogicDecision.IsConnectionAllowed( cActiveA1, cActiveM, out reason );
                NUnit.Framework.Assert.IsTrue( b, "Connection  erlaubt   A hardware" );

                // Same pair with the arguments swapped; the result must not depend on which side
                // is passed first.
                b = LogicDecision.IsConnectionAllowed( cActiveM, cActiveA1, out reason );
                NUnit.Framework.Assert.IsTrue( b, "Connection  erlaubt   A hardware" );
                }

            /// <summary>
            /// Second scenario: a source without hardware meets a NEED_HARDWARE connector whose
            /// partner already sits on a net fed by an A_HARDWARE source.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_NeedsHardwareMitPairingPartnerConnected_NoHardwareSource()
                {
                // A fresh project, so none of the Ids from the first test exist here.
                MainProjectStub project = new MainProjectStub();
                project.Test_BaseObjectProvider = new BaseObjectProviderStub();

                //first port
                ActiveConnectorStub cActiveA1 = new ActiveConnectorStub
                    {
                    Index = 1,
                    Project = project,
                    Id = "Cyvofen_Id_Test_SourceNoHardware",
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                    };
                // Owner chain uses IdItemStub, as for the non-source connectors.
                cActiveA1.Test_MyOwner = new ActivePortStub( 1, new PassivePortStub( 1, new IdItemStub() ) );
                // Registered as the first connector of this scenario.
                project.Test_Get.Test_ActiveConnector.TestAll.Add( cActiveA1 );

                // TestPairing is null here rather than String.Empty as in the first test; both are
                // used in these tests to mean no partner.
                project.Test_BaseObjectProvider.TestBaseList.Add( new BaseConnectorStub()
                    {
                    TestId = "Cyvofen_Id_Test_SourceNoHardware",
                    TestPairing = null,
                    } );

                // A2 needs hardware, is unconnected and has no source. Its partner is Pair2.
                ActiveConnectorStub cActiveA2 = new ActiveConnectorStub
                    {
                    Index = 2,
                    Project = project,
                    Id = "Cyvofen_Id_Test_Pair1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE,
                    };
                // Owner port number 2 matches Index 2.
                cActiveA2.Test_MyOwner = new ActivePortStub( 2, new PassivePortStub( 2, new IdItemStub() ) );
                // Registered, then given its pairing entry below.
                project.Test_Get.Test_ActiveConnector.TestAll.Add( cActiveA2 );
                // Pair1 is paired with Pair2.
                project.Test_BaseObjectProvider.TestBaseList.Add( new BaseConnectorStub()
                    {
                    TestId = "Cyvofen_Id_Test_Pair1",
                    TestPairing = "Cyvofen_Id_Test_Pair2",

                    } );


                // The partner of Pair1 is connected on Net 1 and reports Has_Source true. Its Net
                // 1 is shared with the A_HARDWARE source cActiveB2.
                ActiveConnectorStub cActiveB1 = new ActiveConnectorStub
                    {
                    Index = 3,
                    Project = project,
                    Id = "Cyvofen_Id_Test_Pair2",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE,
                    };
                // Owner port number 3 matches Index 3.
                cActiveB1.Test_MyOwner = new ActivePortStub( 3, new PassivePortStub( 3, new IdItemStub() ) );
                // Registered as the third connector.
                project.Test_Get.Test_ActiveConnector.TestAll.Add( cActiveB1 );

                // Reverse half: Pair2 names Pair1.
                project.Test_BaseObjectProvider.TestBaseList.Add( new BaseConnectorStub()
                    {
                    TestId = "Cyvofen_Id_Test_Pair2",
                    TestPairing = "Cyvofen_Id_Test_Pair1",

                    } );

                // slave to master
                ActiveConnectorStub cActiveB2 = new ActiveConnectorStub
                    {
                    Index = 4,
                    Project = project,
                    Id = "Cyvofen_Id_Test_SourceToPair",
                    Test_IsCombinationConnector = false,
                    BindIndex = 3,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE,
                    };
                // The owner of this source uses port number 1, the same number as cActiveA1's
                // owner, but ends in PassiveDeviceStub(0) instead of an IdItemStub.
                cActiveB2.Test_MyOwner = new ActivePortStub( 1, new PassivePortStub( 1, new PassiveDeviceStub( 0 ) ) );
                // Registered as the fourth connector.
                project.Test_Get.Test_ActiveConnector.TestAll.Add( cActiveB2 );

                // Null pairing: the A_HARDWARE source has no partner.
                project.Test_BaseObjectProvider.TestBaseList.Add( new BaseConnectorStub()
                    {
                    TestId = "Cyvofen_Id_Test_SourceToPair",
                    TestPairing = null,

                    } );

                string reason;
                // cActiveA1 is a NO_HARDWARE source and cActiveA2 needs hardware. The call is
                // expected to return false even though cActiveA2's partner already sits on a net
                // fed by an A_HARDWARE source.
                bool b = LogicDecision.IsConnectionAllowed( cActiveA1, cActiveA2, out reason );
                NUnit.Framework.Assert.IsFalse( b, "Connection nicht erlaubt no hardware an need hardware" );

                // Swapped arguments give the same refusal.
                b = LogicDecision.IsConnectionAllowed( cActiveA2, cActiveA1, out reason );
                NUnit.Framework.Assert.IsFalse( b, "Connection nicht erlaubt no hardware an need hardware" );
                }

            /// <summary>
            /// Third scenario: NEED_HARDWARE without any pairing partner, already connected to an
            /// ordinary sink, offered to a source without hardware.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_NeedsHardwareOhnePairing_ZuSinkConnected_NoHardwareSource()
                {
                // Fresh project and provider for this scenario.
                MainProjectStub project = new MainProjectStub();
                project.Test_BaseObjectProvider = new BaseObjectProviderStub();

                //first port
                ActiveConnectorStub cActiveA1 = new ActiveConnectorStub
                    {
                    Index = 1,
                    Project = project,
                    Id = "Cyvofen_Id_Test_SourceNoHardware",
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                    };
                // Owner chain built the same way as in the previous test.
                cActiveA1.Test_MyOwner = new ActivePortStub( 1, new PassivePortStub( 1, new IdItemStub() ) );
                // Registered as the first connector.
                project.Test_Get.Test_ActiveConnector.TestAll.Add( cActiveA1 );

                // Null pairing for the no-hardware source.
                project.Test_BaseObjectProvider.TestBaseList.Add( new BaseConnectorStub()
                    {
                    TestId = "Cyvofen_Id_Test_SourceNoHardware",
                    TestPairing = null,
                    } );

                // This NEED_HARDWARE connector is already on Net 1 but has no source there, and,
                // unlike the earlier scenarios, no partner at all.
                ActiveConnectorStub cActiveA2 = new ActiveConnectorStub
                    {
                    Index = 2,
                    Project = project,
                    Id = "Cyvofen_Id_Test_NeedHardware",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE,
                    };
                // Owner port number 2 matches Index 2.
                cActiveA2.Test_MyOwner = new ActivePortStub( 2, new PassivePortStub( 2, new IdItemStub() ) );
                // Registered as the second connector.
                project.Test_Get.Test_ActiveConnector.TestAll.Add( cActiveA2 );
                // Null pairing for the NEED_HARDWARE connector, so nothing else is tied to it.
                project.Test_BaseObjectProvider.TestBaseList.Add( new BaseConnectorStub()
                    {
                    TestId = "Cyvofen_Id_Test_NeedHardware",
                    TestPairing = null,

                    } );


                // An ordinary sink with NO_HARDWARE, connected to the same Net 1 as cActiveA2 and
                // likewise without a source.
                ActiveConnectorStub cActiveB1 = new ActiveConnectorStub
                    {
                    Index = 3,
                    Project = project,
                    Id = "Cyvofen_Id_Test_NormalSink",
                    Test_IsCombinationConnector = false,
                    BindIndex = 3,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                    };
                // Owner port number 3 matches Index 3.
                cActiveB1.Test_MyOwner = new ActivePortStub( 3, new PassivePortStub( 3, new IdItemStub() ) );
                // Registered as the third connector.
                project.Test_Get.Test_ActiveConnector.TestAll.Add( cActiveB1 );

                // Null pairing for the sink.
                project.Test_BaseObjectProvider.TestBaseList.Add( new BaseConnectorStub()
                    {
                    TestId = "Cyvofen_Id_Test_NormalSink",
                    TestPairing = null,

                    } );

                // Four calls follow, each expected to return false. Two pair the no-hardware
                // source with the NEED_HARDWARE connector, and two pair it with the ordinary sink
                // on that connector's net.
                string reason;
                // A NO_HARDWARE source and a NEED_HARDWARE sink: refused.
                bool b = LogicDecision.IsConnectionAllowed( cActiveA1, cActiveA2, out reason );
                NUnit.Framework.Assert.IsFalse( b, "Connection nicht erlaubt no hardware an need hardware" );

                // Reverse order: refused.
                b = LogicDecision.IsConnectionAllowed( cActiveA2, cActiveA1, out reason );
                NUnit.Framework.Assert.IsFalse( b, "Connection nicht erlaubt no hardware an need hardware" );

                // cActiveB1 itself has NO_HARDWARE, yet joining it to cActiveA1 is also expected
                // to be refused. It shares Net 1 with the NEED_HARDWARE connector cActiveA2; the
                // assertion message repeats the earlier text.
                b = LogicDecision.IsConnectionAllowed( cActiveA1, cActiveB1, out reason );
                NUnit.Framework.Assert.IsFalse( b, "Connection nicht erlaubt no hardware an need hardware" );

                // Reverse order of the sink case: refused.
                b = LogicDecision.IsConnectionAllowed( cActiveB1, cActiveA1, out reason );
                NUnit.Framework.Assert.IsFalse( b, "Connection nicht erlaubt no hardware an need hardware" );
                }

            /// <summary>
            /// Pair p1 wird schon verwendet aber nicht von ausgewähltem Device 
            /// </summary>
            public void Test_NeedsHardwarePairingPartnerConnectedA0TryConnectA1()
                {
                // Fresh project. Two A_HARDWARE sources sit on different devices: cActiveB5
                // already drives Net 1, and cActiveB4 is free.
                MainProjectStub project = new MainProjectStub();
                project.Test_BaseObjectProvider = new BaseObjectProviderStub();

                //first port
                ActiveConnectorStub cActiveA1 = new ActiveConnectorStub
                    {
                    Index = 1,
                    Project = project,
                    Id = "Cyvofen_Id_Test_AP1-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 4, //nutzt anderen pair
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE,
                    };
                // The owner of cActiveA1 is an IdItemStub, as in the other tests.
                cActiveA1.Test_MyOwner = new ActivePortStub( 1, new PassivePortStub( 1, new IdItemStub() ) );
                // Registered as the first connector.
                project.Test_Get.Test_ActiveConnector.TestAll.Add( cActiveA1 );

                // cActiveA1 is paired with AP1-C2, which is already connected.
                project.Test_BaseObjectProvider.TestBaseList.Add( new BaseConnectorStub()
                    {
                    TestId = "Cyvofen_Id_Test_AP1-C1",
                    TestPairing = "Cyvofen_Id_Test_AP1-C2",

                    } );

                // This A_HARDWARE source is unconnected and is the target cActiveA1 tries to join.
                ActiveConnectorStub cActiveB4 = new ActiveConnectorStub
                    {
                    Index = 3,
                    Project = project,
                    Id = "Cyvofen_Id_Test_AP2-C4", //nutzt anderen pair
                    Test_IsCombinationConnector = false,
                    BindIndex = 3, //nutzt anderen pair
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE,
                    };
                // B4's owner is set here with PassiveDeviceStub(0). B5 gets its own owner further
                // down with PassiveDeviceStub(1), so the two sources sit on different devices.
                cActiveB4.Test_MyOwner = new ActivePortStub( 2, new PassivePortStub( 2, new PassiveDeviceStub( 0 ) ) );
                // Registered as the second connector.
                project.Test_Get.Test_ActiveConnector.TestAll.Add( cActiveB4 );
                // Partner of cActiveA1 with the same BindIndex 4. It is on Net 1 and reports
                // Has_Source true because cActiveB5 drives that net.
                ActiveConnectorStub cActiveA2 = new ActiveConnectorStub
                    {
                    Index = 2,
                    Project = project,
                    Id = "Cyvofen_Id_Test_AP1-C2",
                    Test_IsCombinationConnector = false,
                    BindIndex = 4,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE,
                    };
                // Registered as the third connector.
                project.Test_Get.Test_ActiveConnector.TestAll.Add( cActiveA2 );
                // Reverse half of the pairing: AP1-C2 names AP1-C1.
                project.Test_BaseObjectProvider.TestBaseList.Add( new BaseConnectorStub
                    {
                    TestId = "Cyvofen_Id_Test_AP1-C2",
                    TestPairing = "Cyvofen_Id_Test_AP1-C1",

                    } );

                // The active driver: an A_HARDWARE source already connected on Net 1, the net that
                // holds cActiveA1's partner.
                ActiveConnectorStub cActiveB5 = new ActiveConnectorStub
                    {
                    Index = 4,
                    Project = project,
                    Id = "Cyvofen_Id_Test_AP3-C5", //aktive driver
                    BindIndex = 2,
                    Test_IsCombinationConnector = false,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE,
                    };
                // Owner port number 2 repeats cActiveB4's port number, but the device stub
                // differs, as the earlier comment notes.
                cActiveB5.Test_MyOwner = new ActivePortStub( 2, new PassivePortStub( 2, new PassiveDeviceStub( 1 ) ) );
                // Registered as the fourth connector.
                project.Test_Get.Test_ActiveConnector.TestAll.Add( cActiveB5 );



                // The reason text is received but not asserted.
                string reason;
                // Expected true: cActiveA1's partner is already fed by cActiveB5, and a second
                // A_HARDWARE source on a different device is still accepted for cActiveA1.
                bool b = LogicDecision.IsConnectionAllowed( cActiveA1, cActiveB4, out reason );
                NUnit.Framework.Assert.IsTrue( b, "Connection erlaubt  zweimal A hardware von verschiedenen Devices" );

                // Swapped arguments must give the same positive result.
                b = LogicDecision.IsConnectionAllowed( cActiveB4, cActiveA1, out reason );
                NUnit.Framework.Assert.IsTrue( b, "Connection erlaubt  zweimal A hardware von verschiedenen Devices" );

                }
            }
        #endregion
        }
    }
