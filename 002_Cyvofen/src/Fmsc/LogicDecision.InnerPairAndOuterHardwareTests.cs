/*
 * Sets up a main project stub holding one combination project and fills both with active connector
 * stubs and their base-object entries. It then checks IsConnectionAllowed between an outer
 * A_HARDWARE source (active1) and an unconnected outer connector (active2) whose port index
 * matches the key the combination is registered under. Two scenarios run on freshly built stubs.
 * The first expects the connection to be refused in both argument orders. The second, where
 * active4 carries B_HARDWARE and the paired inner connectors sit on other ports, expects it to be
 * allowed in both orders. All registration is done before the calls, and no stub is shared between
 * the scenarios.
 */
using System;
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;

using Cyvofen.Core.Interfaces.Enums;

using Cyvofen.Core.Interfaces.ProjectInterfaces;






using NUnit.Framework;



namespace Cyvofen.Fmsc
{
    /// <summary>
    /// Hilfsklasse für Logikentscheidungen in der FMSC des Verbindungsassistenten   (soll die Verbindungsunterstützung auch von der GUI entkoppeln)
    /// </summary>
    public static partial class LogicDecision
    {


        #region  IsConnectionAllowed


        partial class Test_LogicDecision_IsConnectionAllowed
        {
            /// <summary>
            /// Being nested inside the static LogicDecision class, the test calls
            /// IsConnectionAllowed without a class prefix.
            /// </summary>
            [Test]
            public void Test_CombinationInnenVerbundenMitNeedHardwarePairUndHardwareAussen()
            {
                // The combination's Owner points back at the main project and the project lists
                // the combination, so the two are linked in both directions. The name
                // "TestCombination" is reused below as the passive combination's name and as the
                // key for the inner active ports.
                MainProjectStub lProject = new MainProjectStub();
                var lComb = new CombinationProjectStub() { Owner = lProject, Name = "TestCombination" };
                lProject.TestCombinationProjects.Add(lComb);
                // Each project gets its own base-object provider. Connectors whose Project is
                // lProject are entered into lProject's list, and those whose Project is lComb into
                // lComb's.
                lProject.Test_BaseObjectProvider = new BaseObjectProviderStub();
                lComb.Test_BaseObjectProvider = new BaseObjectProviderStub();

                // The passive combination is registered under key 2, the same number as active2's
                // port index and BindIndex and as lApInner's Index.
                var lPasCom = new PassiveCombinationStub() { Name = "TestCombination" };
                lProject.Test_Get.TestPassiveCombination.TestOfActivePort.Add(2, lPasCom);


                // active1 is the first argument of the checks. It is an unconnected source with
                // A_HARDWARE, owned by port 1 on passive port 1 of a passive device stub.
                var active1 = new ActiveConnectorStub()
                {
                    Index = 1,
                    Project = lProject,
                    Id = "Cyvofen_Id_Test_AP1-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = false,

                    Data_Type = "testType",
                    Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new PassiveDeviceStub(0))),
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE
                };
                // Each connector gets both an entry in TestAll and, on the next line, a
                // BaseConnectorStub with the same Id. An empty TestPairing names no partner Id,
                // unlike the entries of active6 and active7 below.
                lProject.Test_Get.Test_ActiveConnector.TestAll.Add(active1);
                lProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_AP1-C1", TestPairing = string.Empty });

                // active2 is the second argument. It is unconnected, is not a source and has no
                // source, and has NO_HARDWARE and ConnectorLink 7. Its port sits on a passive port
                // owned by a plain IdItemStub rather than a passive device.
                var active2 = new ActiveConnectorStub()    //NeedHardwarePair
                {
                    Index = 2,
                    Project = lProject,
                    Id = "Cyvofen_Id_Test_AP2-C1",
                    ConnectorLink = 7,
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = false,

                    Data_Type = "testType",
                    Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub())),
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };
                lProject.Test_Get.Test_ActiveConnector.TestAll.Add(active2);
                lProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_AP2-C1", TestPairing = string.Empty });

                // active3 and active4 share the Id "Cyvofen_Id_Test_AP2-C2" and Net 5, and both
                // are connected. The main project therefore holds two active connectors and two
                // base entries with that Id.
                var active3 = new ActiveConnectorStub()
                {
                    Index = 3,
                    Project = lProject,
                    Id = "Cyvofen_Id_Test_AP2-C2",
                    ConnectorLink = 9,
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Net = 5,
                    Connected = true,

                    Data_Type = "testType",
                    Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3, new IdItemStub())),
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };
                lProject.Test_Get.Test_ActiveConnector.TestAll.Add(active3);
                lProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_AP2-C2", TestPairing = string.Empty });

                // active4 is the outer connector whose hardware type differs between the
                // scenarios: A_HARDWARE here, matching active1. It is a connected source with
                // ConnectorLink -1, and like active1 it is owned by a port on a passive device.
                var active4 = new ActiveConnectorStub()
                {
                    Index = 4,
                    Project = lProject,
                    Id = "Cyvofen_Id_Test_AP2-C2",
                    ConnectorLink = -1,
                    Test_IsCombinationConnector = false,
                    BindIndex = 3,
                    Net = 5,
                    Connected = true,

                    Data_Type = "testType",
                    Test_MyOwner = new ActivePortStub(4, new PassivePortStub(4, new PassiveDeviceStub(0))),
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE
                };
                lProject.Test_Get.Test_ActiveConnector.TestAll.Add(active4);
                lProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_AP2-C2", TestPairing = string.Empty });


                // lApInner stands for an inner active port with Index 2 and is listed under the
                // combination's name, so the lookup for "TestCombination" holds exactly one port.
                var lApInner = new ActivePortStub() { Index = 2 };
                lProject.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new List<iActivePort>() { lApInner });
                // active5 is a combination connector inside lComb, connected on Net 1. The inner
                // chain reads active5 on Net 1 with active6, active6 paired with active7, and
                // active7 on Net 2 with active8.
                var active5 = new ActiveConnectorStub()    //NeedHardwarePair
                {
                    Index = 1,
                    Project = lComb,
                    Id = "Cyvofen_Id_TestC_AP3-C1",
                    Test_IsCombinationConnector = true,
                    BindIndex = 1,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    Test_MyOwner = new ActivePortStub(1, new PassivePortStub(7, new IdItemStub())),
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };
                // active5 to active8 belong to lComb, so they go into lComb's TestAll list and
                // base provider, not into lProject's.
                lComb.Test_Get.Test_ActiveConnector.TestAll.Add(active5);
                lComb.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_TestC_AP3-C1", TestPairing = string.Empty });
                // In this scenario only the two combination connectors, active5 and active8, have
                // their ports added to TestByBinding and their passive ports added to
                // Test_ByIndex. The cast succeeds for owners built above as PassivePortStub; any
                // other owner type would make it throw InvalidCastException.
                lComb.Test_Get.Test_ActivePortGet.TestByBinding.Add(active5.MyOwner);
                lComb.Test_Get.Test_PassivePort.Test_ByIndex.Add((PassivePortStub)active5.MyOwner.Owner);

                // active6 and active7 are the NEED_HARDWARE connectors inside the combination.
                // Neither is a combination connector, and they sit on different nets (1 and 2).
                var active6 = new ActiveConnectorStub()    //NeedHardwarePair    cMultiPairFM
                {
                    Index = 2,
                    Project = lComb,
                    Id = "Cyvofen_Id_TestC_AP4-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    Test_MyOwner = new ActivePortStub(4, new PassivePortStub(4, new IdItemStub())),
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE
                };
                lComb.Test_Get.Test_ActiveConnector.TestAll.Add(active6);
                // The base entries of active6 and active7 name each other's Id in TestPairing, so
                // the pairing is stated from both sides. Changing the Id of either connector would
                // break the reference held by the other entry.
                lComb.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_TestC_AP4-C1", TestPairing = "Cyvofen_Id_TestC_AP4-C2" });


                // active7 has a source while active6 has none. Both share BindIndex 2 with each
                // other and with active2 and active3.
                var active7 = new ActiveConnectorStub()    //NeedHardwarePair
                {
                    Index = 3,
                    Project = lComb,
                    Id = "Cyvofen_Id_TestC_AP4-C2",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 2,
                    Data_Type = "testType",
                    Test_MyOwner = new ActivePortStub(5, new PassivePortStub(5, new IdItemStub())),
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE
                };
                lComb.Test_Get.Test_ActiveConnector.TestAll.Add(active7);
                lComb.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_TestC_AP4-C2", TestPairing = "Cyvofen_Id_TestC_AP4-C1" });

                // active8 is the second combination connector. It is a connected source on Net 2,
                // the net it shares with active7, and is owned by port 3 on passive port 9.
                var active8 = new ActiveConnectorStub()
                {
                    Index = 4,
                    Project = lComb,
                    Id = "Cyvofen_Id_TestC_AP5-C2",
                    Test_IsCombinationConnector = true,
                    BindIndex = 3,
                    Connected = true,
                    Net = 2,
                    Data_Type = "testType",
                    Test_MyOwner = new ActivePortStub(3, new PassivePortStub(9, new IdItemStub())),
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };
                lComb.Test_Get.Test_ActiveConnector.TestAll.Add(active8);
                lComb.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_TestC_AP5-C2", TestPairing = string.Empty });
                lComb.Test_Get.Test_ActivePortGet.TestByBinding.Add(active8.MyOwner);
                lComb.Test_Get.Test_PassivePort.Test_ByIndex.Add((PassivePortStub)active8.MyOwner.Owner);

                // lErrMsg receives the out message of each call, while the assertions check only
                // the boolean result.
                string lErrMsg;

                // The check runs in both argument orders, so the refusal is expected whichever of
                // active1 and active2 is passed first.
                bool result = IsConnectionAllowed(active1, active2, out lErrMsg);
                Assert.IsFalse(result, "Connection  nicht erlaubt   A hardware");
                result = IsConnectionAllowed(active2, active1, out lErrMsg);
                Assert.IsFalse(result, "Connection  nicht erlaubt   A hardware");


                //Halbduplex ---Halbduuplex
                lProject = new MainProjectStub();
                // Second scenario: every stub is rebuilt, so nothing registered on the first
                // project or combination carries over. The setup mirrors the first, differing
                // chiefly in active4's hardware type and in the ports owning active6 and active7.
                lComb = new CombinationProjectStub() { Owner = lProject, Name = "TestCombination" };
                lProject.TestCombinationProjects.Add(lComb);
                lProject.Test_BaseObjectProvider = new BaseObjectProviderStub();
                lComb.Test_BaseObjectProvider = new BaseObjectProviderStub();

                // The passive combination is registered again under key 2, because the earlier
                // registration belongs to the replaced project stub.
                lPasCom = new PassiveCombinationStub() { Name = "TestCombination" };
                lProject.Test_Get.TestPassiveCombination.TestOfActivePort.Add(2, lPasCom);


                active1 = new ActiveConnectorStub()
                {
                    Index = 1,
                    Project = lProject,
                    Id = "Cyvofen_Id_Test_AP1-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = false,

                    Data_Type = "testType",
                    Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new PassiveDeviceStub(0))),
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE

                };
                lProject.Test_Get.Test_ActiveConnector.TestAll.Add(active1);
                lProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_AP1-C1", TestPairing = string.Empty });

                active2 = new ActiveConnectorStub()
                {
                    Index = 2,
                    Project = lProject,
                    Id = "Cyvofen_Id_Test_AP2-C1",
                    ConnectorLink = 7,
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = false,
                    Data_Type = "testType",
                    Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub())),
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };
                lProject.Test_Get.Test_ActiveConnector.TestAll.Add(active2);
                lProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_AP2-C1", TestPairing = string.Empty });

                active3 = new ActiveConnectorStub()
                {
                    Index = 3,
                    Project = lProject,
                    Id = "Cyvofen_Id_Test_AP2-C2",
                    ConnectorLink = 9,
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Net = 5,
                    Connected = true,

                    Data_Type = "testType",
                    Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3, new IdItemStub())),
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };
                lProject.Test_Get.Test_ActiveConnector.TestAll.Add(active3);
                lProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_AP2-C2", TestPairing = string.Empty });

                // Here active4 carries B_HARDWARE instead of A_HARDWARE, while active1 keeps
                // A_HARDWARE. The other outer connectors keep their first-scenario values.
                active4 = new ActiveConnectorStub()
                {
                    Index = 4,
                    Project = lProject,
                    Id = "Cyvofen_Id_Test_AP2-C2",
                    ConnectorLink = -1,
                    Test_IsCombinationConnector = false,
                    BindIndex = 3,
                    Net = 5,
                    Connected = true,
                    Data_Type = "testType",
                    Test_MyOwner = new ActivePortStub(4, new PassivePortStub(4, new PassiveDeviceStub(0))),
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.B_HARDWARE
                };
                lProject.Test_Get.Test_ActiveConnector.TestAll.Add(active4);
                lProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_AP2-C2", TestPairing = string.Empty });


                // A new inner port list is registered because the earlier one is held by the
                // replaced project stub. The key again equals the combination's name.
                lApInner = new ActivePortStub() { Index = 2 };
                lProject.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new List<iActivePort>() { lApInner });
                active5 = new ActiveConnectorStub()
                {
                    Index = 1,
                    Project = lComb,
                    Id = "Cyvofen_Id_TestC_AP3-C1",
                    Test_IsCombinationConnector = true,
                    BindIndex = 1,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",

                    Test_MyOwner = new ActivePortStub(1, new PassivePortStub(7, new IdItemStub())),
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };
                lComb.Test_Get.Test_ActiveConnector.TestAll.Add(active5);
                lComb.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_TestC_AP3-C1", TestPairing = string.Empty });
                lComb.Test_Get.Test_ActivePortGet.TestByBinding.Add(active5.MyOwner);
                lComb.Test_Get.Test_PassivePort.Test_ByIndex.Add((PassivePortStub)active5.MyOwner.Owner);

                // active6 now sits on port 2 over passive port 2, the same indices as active2's
                // port, where the first scenario used 4.
                active6 = new ActiveConnectorStub()    //NeedHardwarePair    cMultiPairFM
                {
                    Index = 2,
                    Project = lComb,
                    Id = "Cyvofen_Id_TestC_AP4-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub())),
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE
                };
                lComb.Test_Get.Test_ActiveConnector.TestAll.Add(active6);
                lComb.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_TestC_AP4-C1", TestPairing = "Cyvofen_Id_TestC_AP4-C2" });


                // active7 now sits on port 1 over passive port 1, the same indices as active1's
                // and active5's ports, where the first scenario used 5. Its pairing with active6
                // is unchanged.
                active7 = new ActiveConnectorStub()    //NeedHardwarePair
                {
                    Index = 3,
                    Project = lComb,
                    Id = "Cyvofen_Id_TestC_AP4-C2",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 2,
                    Data_Type = "testType",
                    Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new IdItemStub())),
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE
                };
                lComb.Test_Get.Test_ActiveConnector.TestAll.Add(active7);
                lComb.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_TestC_AP4-C2", TestPairing = "Cyvofen_Id_TestC_AP4-C1" });

                // active8 keeps its first-scenario values: a connected combination source on Net
                // 2, on port 3 over passive port 9.
                active8 = new ActiveConnectorStub()
                {
                    Index = 4,
                    Project = lComb,
                    Id = "Cyvofen_Id_TestC_AP5-C2",
                    Test_IsCombinationConnector = true,
                    BindIndex = 3,
                    Connected = true,
                    Net = 2,
                    Data_Type = "testType",
                    Test_MyOwner = new ActivePortStub(3, new PassivePortStub(9, new IdItemStub())),
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };
                lComb.Test_Get.Test_ActiveConnector.TestAll.Add(active8);
                lComb.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_TestC_AP5-C2", TestPairing = string.Empty });
                lComb.Test_Get.Test_ActivePortGet.TestByBinding.Add(active5.MyOwner);
                lComb.Test_Get.Test_PassivePort.Test_ByIndex.Add((PassivePortStub)active5.MyOwner.Owner);


                // With these changes the same pair of calls is expected to succeed in both orders,
                // as the message "A/B hardware" states.
                result = IsConnectionAllowed(active1, active2, out lErrMsg);
                Assert.IsTrue(result, "Connection   erlaubt   A /B hardware");
                result = IsConnectionAllowed(active2, active1, out lErrMsg);
                Assert.IsTrue(result, "Connection   erlaubt   A/B hardware");


            }


        }


        #endregion


    }
}
