/*
 * Checks how LogicDecision.IsConnectionAllowed decides whether a connector that needs hardware may
 * be joined to a source connector, depending on the source's hardware type and on whether that
 * connector has a paired partner. The test class is nested in the static partial LogicDecision
 * class, which in C# gives it access to LogicDecision's non-public members. Each scenario builds a
 * fresh MainProjectStub and registers active connector stubs in its connector list. Pairing is
 * described by BaseConnectorStub entries whose TestId matches a connector's Id. Every scenario
 * calls IsConnectionAllowed in both argument orders, so the expected result must not depend on
 * which end is passed first.
 */
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using System;


namespace Cyvofen.Fmsc
{
    public static partial class LogicDecision
    {
        [NUnit.Framework.TestFixture]
        partial class Test_LogicDecision_IsConnectionAllowed
        {
            /// <summary>
            /// Covers a connector with no pairing partner. A source with A_HARDWARE or B_HARDWARE
            /// is expected to be accepted, and a source with NO_HARDWARE is expected to be refused.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_NeedsHardwareOhnePairing()
            {
                // A new project is created for every scenario because the stub lists only grow
                // through Add. Reusing a project would leave connectors from the previous scenario
                // visible to the decision.
                MainProjectStub testProj = new MainProjectStub();
                testProj.Test_BaseObjectProvider = new BaseObjectProviderStub();

                // A is the receiving end: it is not a source, has no source, is unconnected and
                // needs hardware. The same A is rebuilt in every scenario, so only the source side
                // changes between cases.
                ActiveConnectorStub A = new ActiveConnectorStub { Index = 1, Project = testProj, Id = "Cyvofen_Id_Test_AP1-C1", Test_IsCombinationConnector = false, BindIndex = 4, Connected = false, Data_Type = "testType" };
                A.TestIsSource = false;
                A.Has_Source = false;
                A.TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.NEED_HARDWARE;
                A.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new IdItemStub()));
                // Adding A to the project's active connector list makes it one of the connectors
                // the project stub exposes to the decision logic.
                testProj.Test_Get.Test_ActiveConnector.TestAll.Add(A);
                // The base entry's TestId equals A's Id, which links it to A. Its TestPairing is
                // empty, so A is given no partner.
                testProj.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_Test_AP1-C1", TestPairing = string.Empty });

                // B is the source under test, with its own Index, Id and BindIndex (3 instead of
                // A's 4). Its owner chain ends in PassiveDeviceStub(0), while A's ends in an
                // IdItemStub.
                ActiveConnectorStub B = new ActiveConnectorStub { Index = 3, Project = testProj, Id = "Cyvofen_Id_Test_AP2-C4", Test_IsCombinationConnector = false, BindIndex = 3, Connected = false, Data_Type = "testType" };
                B.TestIsSource = true;
                B.Has_Source = true;
                B.TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE;
                B.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new PassiveDeviceStub(0)));
                testProj.Test_Get.Test_ActiveConnector.TestAll.Add(B);

                string cause;
                // An unpaired connector that needs hardware is expected to accept an A_HARDWARE
                // source.
                bool ret = LogicDecision.IsConnectionAllowed(A, B, out cause);
                NUnit.Framework.Assert.IsTrue(ret, "Connection erlaubt, hardware");

                // Same pair with the arguments swapped; the outcome must be identical.
                ret = LogicDecision.IsConnectionAllowed(B, A, out cause);
                NUnit.Framework.Assert.IsTrue(ret, "Connection erlaubt, hardware");

                // Second scenario: everything is rebuilt exactly as before except that B's
                // hardware type becomes B_HARDWARE.
                testProj = new MainProjectStub();
                testProj.Test_BaseObjectProvider = new BaseObjectProviderStub();
                A = new ActiveConnectorStub { Index = 1, Project = testProj, Id = "Cyvofen_Id_Test_AP1-C1", Test_IsCombinationConnector = false, BindIndex = 4, Connected = false, Data_Type = "testType" };
                A.TestIsSource = false;
                A.Has_Source = false;
                A.TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.NEED_HARDWARE;
                A.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new IdItemStub()));
                testProj.Test_Get.Test_ActiveConnector.TestAll.Add(A);
                testProj.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_Test_AP1-C1", TestPairing = string.Empty });

                B = new ActiveConnectorStub { Index = 3, Project = testProj, Id = "Cyvofen_Id_Test_AP2-C4", Test_IsCombinationConnector = false, BindIndex = 3, Connected = false, Data_Type = "testType" };
                B.TestIsSource = true;
                B.Has_Source = true;
                B.TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.B_HARDWARE;
                B.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new PassiveDeviceStub(0)));
                testProj.Test_Get.Test_ActiveConnector.TestAll.Add(B);

                // B_HARDWARE is expected to be accepted just like A_HARDWARE, in both argument
                // orders.
                ret = LogicDecision.IsConnectionAllowed(A, B, out cause);
                NUnit.Framework.Assert.IsTrue(ret, "Connection erlaubt, hardware");

                ret = LogicDecision.IsConnectionAllowed(B, A, out cause);
                NUnit.Framework.Assert.IsTrue(ret, "Connection erlaubt, hardware");

                // Third scenario: the source offers NO_HARDWARE.
                testProj = new MainProjectStub();
                testProj.Test_BaseObjectProvider = new BaseObjectProviderStub();
                A = new ActiveConnectorStub { Index = 1, Project = testProj, Id = "Cyvofen_Id_Test_AP1-C1", Test_IsCombinationConnector = false, BindIndex = 4, Connected = false, Data_Type = "testType" };
                A.TestIsSource = false;
                A.Has_Source = false;
                A.TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.NEED_HARDWARE;
                A.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new IdItemStub()));
                testProj.Test_Get.Test_ActiveConnector.TestAll.Add(A);
                testProj.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_Test_AP1-C1", TestPairing = string.Empty });

                B = new ActiveConnectorStub { Index = 3, Project = testProj, Id = "Cyvofen_Id_Test_AP2-C4", Test_IsCombinationConnector = false, BindIndex = 3, Connected = false, Data_Type = "testType" };
                B.TestIsSource = true;
                B.Has_Source = true;
                B.TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE;
                // Unlike the earlier sources, this B gets the same owner numbers (1) and an
                // IdItemStub at the end of its chain, mirroring A's owner setup.
                B.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new IdItemStub()));
                testProj.Test_Get.Test_ActiveConnector.TestAll.Add(B);

                // A connector that needs hardware is expected to refuse a source without hardware,
                // whichever end is passed first.
                ret = LogicDecision.IsConnectionAllowed(A, B, out cause);
                NUnit.Framework.Assert.IsFalse(ret, "Connection nicht erlaubt, keine hardware");

                ret = LogicDecision.IsConnectionAllowed(B, A, out cause);
                NUnit.Framework.Assert.IsFalse(ret, "Connection nicht erlaubt, keine hardware");
            }

            /// <summary>
            /// Covers a connector that has a pairing partner, with neither connector of the pair
            /// connected yet. With the partner idle, the expected results match the unpaired case:
            /// A_HARDWARE is accepted and NO_HARDWARE is refused.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_NeedsHardwareMitPairingNochNichtsConnected()
            {
                MainProjectStub testProj = new MainProjectStub();
                testProj.Test_BaseObjectProvider = new BaseObjectProviderStub();

                ActiveConnectorStub A = new ActiveConnectorStub { Index = 1, Project = testProj, Id = "Cyvofen_Id_Test_AP1-C1", Test_IsCombinationConnector = false, BindIndex = 4, Connected = false, Data_Type = "testType" };
                A.TestIsSource = false;
                A.Has_Source = false;
                A.TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.NEED_HARDWARE;
                A.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new IdItemStub()));
                testProj.Test_Get.Test_ActiveConnector.TestAll.Add(A);
                // The pairing is symmetric: A's entry names B's Id here, and B's entry below names
                // A's Id.
                testProj.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_Test_AP1-C1", TestPairing = "Cyvofen_Id_Test_AP1-C2" });

                // B is A's partner. It also needs hardware, is not a source, has no source, is
                // unconnected and shares BindIndex 4 with A.
                ActiveConnectorStub B = new ActiveConnectorStub { Index = 2, Project = testProj, Id = "Cyvofen_Id_Test_AP1-C2", Test_IsCombinationConnector = false, BindIndex = 4, Connected = false, Data_Type = "testType" };
                B.TestIsSource = false;
                B.Has_Source = false;
                B.TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.NEED_HARDWARE;
                B.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub()));
                testProj.Test_Get.Test_ActiveConnector.TestAll.Add(B);
                testProj.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_Test_AP1-C2", TestPairing = "Cyvofen_Id_Test_AP1-C1" });

                // C is the candidate source that A will be joined to. It is the only connector in
                // this test that is a source.
                ActiveConnectorStub C = new ActiveConnectorStub { Index = 3, Project = testProj, Id = "Cyvofen_Id_Test_AP2-C4", Test_IsCombinationConnector = false, BindIndex = 3, Connected = false, Data_Type = "testType" };
                C.TestIsSource = true;
                C.Has_Source = true;
                C.TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE;
                C.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3, new PassiveDeviceStub(0)));
                testProj.Test_Get.Test_ActiveConnector.TestAll.Add(C);

                string cause;
                // Expected to be allowed, because nothing is connected on either side of the pair
                // yet.
                bool ret = LogicDecision.IsConnectionAllowed(A, C, out cause);
                NUnit.Framework.Assert.IsTrue(ret, "Connection erlaubt, hardware");

                ret = LogicDecision.IsConnectionAllowed(C, A, out cause);
                NUnit.Framework.Assert.IsTrue(ret, "Connection erlaubt, hardware");

                // Second half: the same paired setup is rebuilt, but the candidate source offers
                // NO_HARDWARE.
                testProj = new MainProjectStub();
                testProj.Test_BaseObjectProvider = new BaseObjectProviderStub();
                A = new ActiveConnectorStub { Index = 1, Project = testProj, Id = "Cyvofen_Id_Test_AP1-C1", Test_IsCombinationConnector = false, BindIndex = 4, Connected = false, Data_Type = "testType" };
                A.TestIsSource = false;
                A.Has_Source = false;
                A.TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.NEED_HARDWARE;
                A.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new IdItemStub()));
                testProj.Test_Get.Test_ActiveConnector.TestAll.Add(A);
                testProj.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_Test_AP1-C1", TestPairing = "Cyvofen_Id_Test_AP1-C2" });

                B = new ActiveConnectorStub { Index = 2, Project = testProj, Id = "Cyvofen_Id_Test_AP1-C2", Test_IsCombinationConnector = false, BindIndex = 4, Connected = false, Data_Type = "testType" };
                B.TestIsSource = false;
                B.Has_Source = false;
                B.TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.NEED_HARDWARE;
                A.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub()));
                testProj.Test_Get.Test_ActiveConnector.TestAll.Add(B);
                testProj.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_Test_AP1-C2", TestPairing = "Cyvofen_Id_Test_AP1-C1" });

                C = new ActiveConnectorStub { Index = 3, Project = testProj, Id = "Cyvofen_Id_Test_AP2-C4", Test_IsCombinationConnector = false, BindIndex = 3, Connected = false, Data_Type = "testType" };
                C.TestIsSource = true;
                C.Has_Source = true;
                C.TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE;
                // Here C's owner chain ends in an IdItemStub rather than a PassiveDeviceStub.
                C.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3, new IdItemStub()));
                testProj.Test_Get.Test_ActiveConnector.TestAll.Add(C);

                // Expected refusal in both orders: pairing does not change the rule that a
                // connector needing hardware rejects a NO_HARDWARE source.
                ret = LogicDecision.IsConnectionAllowed(A, C, out cause);
                NUnit.Framework.Assert.IsFalse(ret, "Connection nicht erlaubt, keine hardware");

                ret = LogicDecision.IsConnectionAllowed(C, A, out cause);
                NUnit.Framework.Assert.IsFalse(ret, "Connection nicht erlaubt, keine hardware");
            }

            /// <summary>
            /// Covers a paired connector whose partner is already connected. B and D both carry Net
            /// = 1, so the partner is on the same net as an A_HARDWARE source. The test expects a
            /// second A_HARDWARE source for A to be refused and a B_HARDWARE source to be accepted.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_NeedsHardwareMitPairingPartnerConnected()
            {
                MainProjectStub testProj = new MainProjectStub();
                testProj.Test_BaseObjectProvider = new BaseObjectProviderStub();

                ActiveConnectorStub A = new ActiveConnectorStub { Index = 1, Project = testProj, Id = "Cyvofen_Id_Test_AP1-C1", Test_IsCombinationConnector = false, BindIndex = 4, Connected = false, Data_Type = "testType" };
                A.TestIsSource = false;
                A.Has_Source = false;
                A.TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.NEED_HARDWARE;
                A.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new IdItemStub()));
                testProj.Test_Get.Test_ActiveConnector.TestAll.Add(A);
                testProj.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_Test_AP1-C1", TestPairing = "Cyvofen_Id_Test_AP1-C2" });

                // The partner B is marked Connected on Net 1 and Has_Source, although it is not
                // itself a source. Its connection is expressed only through this shared net
                // number.
                ActiveConnectorStub B = new ActiveConnectorStub { Index = 2, Project = testProj, Id = "Cyvofen_Id_Test_AP1-C2", Test_IsCombinationConnector = false, BindIndex = 4, Connected = true, Net = 1, Data_Type = "testType" };
                B.TestIsSource = false;
                B.Has_Source = true;
                B.TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.NEED_HARDWARE;
                B.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub()));
                testProj.Test_Get.Test_ActiveConnector.TestAll.Add(B);
                testProj.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_Test_AP1-C2", TestPairing = "Cyvofen_Id_Test_AP1-C1" });

                // C is the unconnected candidate source. In this half it offers A_HARDWARE, the
                // same type as D.
                ActiveConnectorStub C = new ActiveConnectorStub { Index = 3, Project = testProj, Id = "Cyvofen_Id_Test_AP2-C4", Test_IsCombinationConnector = false, BindIndex = 3, Connected = false, Data_Type = "testType" };
                C.TestIsSource = true;
                C.Has_Source = true;
                C.TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE;
                C.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3, new PassiveDeviceStub(0)));
                testProj.Test_Get.Test_ActiveConnector.TestAll.Add(C);

                // D is the source already feeding the partner. It is connected on Net 1, the same
                // net as B, and has A_HARDWARE. D gets no BaseConnectorStub entry, so it has no
                // pairing of its own.
                ActiveConnectorStub D = new ActiveConnectorStub { Index = 4, Project = testProj, Id = "Cyvofen_Id_Test_AP3-C5", BindIndex = 2, Test_IsCombinationConnector = false, Connected = true, Net = 1, Data_Type = "testType" };
                D.TestIsSource = true;
                D.Has_Source = true;
                D.TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE;
                D.Test_MyOwner = new ActivePortStub(4, new PassivePortStub(4, new PassiveDeviceStub(0)));
                testProj.Test_Get.Test_ActiveConnector.TestAll.Add(D);

                string cause;
                // Expected refusal in both orders. The pair would end up with an A_HARDWARE source
                // on each side: D through the partner's net 1, and C on A.
                bool ret = LogicDecision.IsConnectionAllowed(A, C, out cause);
                NUnit.Framework.Assert.IsFalse(ret, "Connection nicht erlaubt  zweimal A hardware");

                ret = LogicDecision.IsConnectionAllowed(C, A, out cause);
                NUnit.Framework.Assert.IsFalse(ret, "Connection nicht erlaubt  zweimal A hardware");


                // Second half: the same connected-partner setup is rebuilt. The only change is
                // that the candidate source C offers B_HARDWARE instead of A_HARDWARE.
                testProj = new MainProjectStub();
                testProj.Test_BaseObjectProvider = new BaseObjectProviderStub();

                A = new ActiveConnectorStub { Index = 1, Project = testProj, Id = "Cyvofen_Id_Test_AP1-C1", Test_IsCombinationConnector = false, BindIndex = 4, Connected = false, Data_Type = "testType" };
                A.TestIsSource = false;
                A.Has_Source = false;
                A.TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.NEED_HARDWARE;
                A.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new IdItemStub()));
                testProj.Test_Get.Test_ActiveConnector.TestAll.Add(A);
                testProj.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_Test_AP1-C1", TestPairing = "Cyvofen_Id_Test_AP1-C2" });

                B = new ActiveConnectorStub { Index = 2, Project = testProj, Id = "Cyvofen_Id_Test_AP1-C2", Test_IsCombinationConnector = false, BindIndex = 4, Connected = true, Net = 1, Data_Type = "testType" };
                B.TestIsSource = false;
                B.Has_Source = true;
                B.TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.NEED_HARDWARE;
                B.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub()));
                testProj.Test_Get.Test_ActiveConnector.TestAll.Add(B);
                testProj.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub { TestId = "Cyvofen_Id_Test_AP1-C2", TestPairing = "Cyvofen_Id_Test_AP1-C1" });

                C = new ActiveConnectorStub { Index = 3, Project = testProj, Id = "Cyvofen_Id_Test_AP2-C4", Test_IsCombinationConnector = false, BindIndex = 3, Connected = false, Data_Type = "testType" };
                C.TestIsSource = true;
                C.Has_Source = true;
                C.TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.B_HARDWARE;
                C.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3, new PassiveDeviceStub(0)));
                testProj.Test_Get.Test_ActiveConnector.TestAll.Add(C);

                // D is rebuilt unchanged: it is still on Net 1 with A_HARDWARE, so the partner
                // side still carries A hardware.
                D = new ActiveConnectorStub { Index = 4, Project = testProj, Id = "Cyvofen_Id_Test_AP3-C5", BindIndex = 2, Test_IsCombinationConnector = false, Connected = true, Net = 1, Data_Type = "testType" };
                D.TestIsSource = true;
                D.Has_Source = true;
                D.TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE;
                D.Test_MyOwner = new ActivePortStub(4, new PassivePortStub(4, new PassiveDeviceStub(0)));
                testProj.Test_Get.Test_ActiveConnector.TestAll.Add(D);

                // Expected to be allowed in both orders, because the pair would then combine one
                // A_HARDWARE source (D via net 1) with one B_HARDWARE source (C).
                ret = LogicDecision.IsConnectionAllowed(A, C, out cause);
                NUnit.Framework.Assert.IsTrue(ret, "Connection  erlaubt   A/B hardware");

                ret = LogicDecision.IsConnectionAllowed(C, A, out cause);
                NUnit.Framework.Assert.IsTrue(ret, "Connection  erlaubt   A/B hardware");

            }

        }

    }
}
