/*
 * Two NUnit tests for IsConnectionAllowed, each building a Main project and a Combination project
 * from stub connectors and then asking whether a combination connector inside Combination may be
 * joined to a NEED_HARDWARE sink there. Each connector is added to its project's
 * Test_Get.Test_ActiveConnector.TestAll list, and a BaseConnectorStub with the same Id goes into
 * that project's Test_BaseObjectProvider.TestBaseList, where TestPairing can name a partner Id.
 * Main holds several nets, each with a connected source carrying A or B hardware and a connected
 * sink whose ConnectorLink points at a port in Combination, so the combination is reached from
 * outside more than once. The first test expects both argument orders to return true. The second
 * test adds a mutual pairing between the sink and a connected NEED_HARDWARE connector in
 * Combination's own Net 1, and expects both orders to return false. Each test creates all of its
 * objects itself, so the two share no state.
 */
using System;
using System.Collections.Generic;
using NUnit.Framework;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.Enums;

namespace Cyvofen.Fmsc
{
    /// <summary>
    /// Enthält die logischen Entscheidungen (für verschiedene Operationen).
    /// </summary>
    public static partial class LogicDecision
    {
        #region Test
        /// <summary>
        /// Nur zur Demonstartion, wie die Test für die Combinations mit mehrmals
        /// vorhandenen AP an Außen funktionieren.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Im testen habe ich immer die Combination als Owner von ActiveConnector und ActivePort genommen,
        /// weil die zu Testende Methode es so erwarten!
        /// </para>
        /// </remarks>
        partial class Test_LogicDecision_IsConnectionAllowed
        {
            /// <summary>
            /// Es gibt es Hardware auf Main, die aber COnnected sind.
            /// Daher muss dannach gesucht werden.
            /// </summary>
            /// <remarks>
            /// <para>
            /// Dies geht nur, wenn die CombinationIDs fest sind oder, wenn nicht, dann
            /// - wenn der Main Hardware in 1 Net 2 mal belegt ist, OK - NUR um den Test abzugeschliessen.
            /// </para>
            /// </remarks>
            [Test]
            public void Test_CombinationAußenMehrmalsVorhandenVerbundenHardwareAundHardwareBUndNeedHardwareInnen()
            {
                // Main owns Combination through Owner and also lists it in
                // TestCombinationProjects, so the link can be followed from either side; the name
                // "TestCombination" set here is the same string used for the
                // PassiveCombinationStub and as the key of the TestOfCombinationProject lists
                // below.
                MainProjectStub Main = new MainProjectStub();
                CombinationProjectStub Combination = new CombinationProjectStub() { Owner = Main, Name = "TestCombination" };
                Main.TestCombinationProjects.Add(Combination);

                // Each project gets its own BaseObjectProviderStub, so base entries are kept per
                // project: Main's connectors go into Main's provider and Combination's connectors
                // into Combination's, each keyed by a TestId equal to the connector's Id.
                Main.Test_BaseObjectProvider = new BaseObjectProviderStub();
                Combination.Test_BaseObjectProvider = new BaseObjectProviderStub();

                //---Instanziierung---------------------------------------
                PassiveCombinationStub PassiveCombination = new PassiveCombinationStub() { Name = "TestCombination" };
                // The passive combination is registered under key 2, which is also the Index of
                // the Main sink iAP2_C1 and of the first port in Main's TestOfCombinationProject
                // result; its Name matches the Combination project's Name.
                Main.Test_Get.TestPassiveCombination.TestOfActivePort.Add(2, PassiveCombination);

                #region Main
                #region Main Instanz 1
                #region Instanz1Source1Net1HardwareA
                // Net 1 in Main, first instance: a connected source with A_HARDWARE and BindIndex
                // 1; its owner chain ends in a PassiveDeviceStub(0), while the owner chains of the
                // sinks and of the Combination connectors end in an IdItemStub.
                ActiveConnectorStub iAP1_C1 = new ActiveConnectorStub()
                {
                    Index = 1, 
                    Project = Main,
                    Id = "Cyvofen_Id_Test_AP1-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE,
                    Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new PassiveDeviceStub(0)))
                };
                // Each connector is registered in two places: the project's TestAll list here, and
                // the project's provider as a BaseConnectorStub with the same Id on the next line;
                // TestPairing stays string.Empty for every entry in this test.
                Main.Test_Get.Test_ActiveConnector.TestAll.Add(iAP1_C1);
                Main.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_AP1-C1", TestPairing = string.Empty });
                #endregion Instanz1Source1Net1HardwareA

                #region Instanz1Connector1Net1
                // Net 1 sink in Main: no hardware of its own, BindIndex 2, Index 2, and
                // ConnectorLink 7, the number that the owner ActivePortStub of the combination
                // connector iAP_CintoS_Hardware_A is built with, so this net leads into
                // Combination at that connector.
                ActiveConnectorStub iAP2_C1 = new ActiveConnectorStub()
                {
                    Index = 2,
                    Project = Main,
                    Id = "Cyvofen_Id_Test_AP2-C1",
                    ConnectorLink = 7,   // ConnectorLink immer als Targrt, ID der gegenüber Seite (Combination)
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                    Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub()))
                };
                Main.Test_Get.Test_ActiveConnector.TestAll.Add(iAP2_C1);
                Main.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_AP2-C1", TestPairing = string.Empty });
                #endregion Instanz1Connector1Net1
                #endregion Main Instanz 1

                #region Main Instanz 2
                #region Instanz2Source1Net2HardwareA
                // Second instance in Net 2 reuses the Id, BindIndex and owner kind of iAP1_C1 but
                // carries B_HARDWARE, so Main now holds two connected sources with the same Id,
                // one with A and one with B hardware, which is the case the remarks describe as
                // the Main hardware being taken twice in one net.
                ActiveConnectorStub iAP3_C1 = new ActiveConnectorStub()
                {
                    Index = 3, 
                    Project = Main,
                    Id = "Cyvofen_Id_Test_AP1-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = true,
                    Net = 2,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.B_HARDWARE,
                    Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3, new PassiveDeviceStub(0)))
                };
                Main.Test_Get.Test_ActiveConnector.TestAll.Add(iAP3_C1);
                // This base entry repeats TestId "Cyvofen_Id_Test_AP1-C1", so Main's provider list
                // holds two entries with that Id, one for each instance.
                Main.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_AP1-C1", TestPairing = string.Empty });
                #endregion Instanz2Source1Net2HardwareA

                #region Instanz2Connector1Net2
                // Net 2 sink reuses the Id of iAP2_C1 and also links to 7, so both Main nets point
                // at the same combination connector; BindIndex is 3 here, and its owner is built
                // with 3, the same number as the owner of the Net 2 source.
                ActiveConnectorStub iAP4_C1 = new ActiveConnectorStub()
                {
                    Index = 4,
                    Project = Main,
                    Id = "Cyvofen_Id_Test_AP2-C1",
                    ConnectorLink = 7,   // ConnectorLink immer als Targrt, ID der gegenüber Seite (Combination)
                    Test_IsCombinationConnector = false,
                    BindIndex = 3,
                    Connected = true,
                    Net = 2,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                    Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3, new IdItemStub()))
                };
                Main.Test_Get.Test_ActiveConnector.TestAll.Add(iAP4_C1);
                Main.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_AP2-C1", TestPairing = string.Empty });
                #endregion Instanz2Connector2Net3
                #endregion Main Instanz 2

                #region Result
                // Main's answer for the combination named "TestCombination": two ports with Index
                // 2 and 3, the Index values of the Net 1 sink iAP2_C1 and the Net 2 source
                // iAP3_C1.
                Main.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new List<iActivePort>
                {
                    new ActivePortStub() { Index = 2 }, new ActivePortStub() { Index = 3 }
                });
                #endregion Result
                #endregion Main
                #region Combination
                #region CombinationConnector2HardwareA
                // The first argument of the calls below: a connector inside Combination flagged
                // with Test_IsCombinationConnector, not connected, with no Net and no hardware of
                // its own; its owner is built with 7, the value both Main sinks carry as
                // ConnectorLink.
                ActiveConnectorStub iAP_CintoS_Hardware_A = new ActiveConnectorStub()
                {
                    Index = 1, 
                    Project = Combination,
                    Id = "Cyvofen_Id_Test_InCombination_CombinationConnector",
                    Test_IsCombinationConnector = true,
                    BindIndex = 1,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                    Test_MyOwner = new ActivePortStub(7, new PassivePortStub(7, new IdItemStub()))
                };
                // Registered in Combination's lists, not Main's, because its Project is
                // Combination.
                Combination.Test_Get.Test_ActiveConnector.TestAll.Add(iAP_CintoS_Hardware_A);
                Combination.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_InCombination_CombinationConnector", TestPairing = string.Empty });
                #endregion CombinationConnector2HardwareA

                #region Combination NeedHardwareSink
                // The second argument: a NEED_HARDWARE sink in Combination that is not connected,
                // has Has_Source false and no Net; its base entry has an empty TestPairing in this
                // test, so it has no partner to look up.
                ActiveConnectorStub iAP_C_K_H = new ActiveConnectorStub()
                {
                    Index = 2,
                    Project = Combination,
                    Id = "Cyvofen_Id_Test_InCombination_NeedHardwareSink",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE,
                    Test_MyOwner = new ActivePortStub(8, new PassivePortStub(8, new IdItemStub()))
                };
                Combination.Test_Get.Test_ActiveConnector.TestAll.Add(iAP_C_K_H);
                Combination.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_InCombination_NeedHardwareSink", TestPairing = string.Empty });
                #endregion Combination NeedHardwareSink
                #endregion Combination

                #region CombinationConnector2HardwareA
                // mess receives the text produced by IsConnectionAllowed; the test asserts only
                // the returned bool, not the message.
                string mess;

                //Es gibt Hardware eine zu connecten
                bool retVal = IsConnectionAllowed(iAP_CintoS_Hardware_A, iAP_C_K_H, out mess);
                // Expected true: the unconnected NEED_HARDWARE sink may be joined to the
                // combination connector that Main feeds from one net with A hardware and one with
                // B hardware.
                Assert.IsTrue(retVal, "Connection   erlaubt   A/B hardware");
                
                // Klickreihenfolge umgedreht
                
                retVal = IsConnectionAllowed(iAP_C_K_H, iAP_CintoS_Hardware_A, out mess);
                // The same pair with the arguments swapped, as if the user had clicked in the
                // other order; the result must be the same true, so the decision cannot depend on
                // which connector comes first.
                Assert.IsTrue(retVal, "Connection   erlaubt   A/B hardware");
                
                #endregion
            }

            /// <summary>
            /// Es gibt es Hardware auf Main, die aber COnnected sind.
            /// Daher muss dannach gesucht werden.
            /// </summary>
            /// <remarks>
            /// <para>
            /// Dies geht nur, wenn die CombinationIDs fest sind oder, wenn nicht, dann
            /// </para>
            /// <para>
            /// Hier wird der NeedHardware_Pair nicht schon im Main als gebundenes Objekt, sondern in der Combination erkannt.
            /// </para>
            /// </remarks>
            [Test]
            public void Test_CombinationAußenMehrmalsVorhandenVerbundenHardwareAundHardwareBUndNeedHardwarePairInnen()
            {
                // Same setup as the first test: Main owns Combination, both get fresh providers,
                // and the PassiveCombinationStub named "TestCombination" is registered under key
                // 2.
                MainProjectStub Main = new MainProjectStub();
                CombinationProjectStub Combination = new CombinationProjectStub() { Owner = Main, Name = "TestCombination" };
                Main.TestCombinationProjects.Add(Combination);

                Main.Test_BaseObjectProvider = new BaseObjectProviderStub();
                Combination.Test_BaseObjectProvider = new BaseObjectProviderStub();

                //---Instanziierung---------------------------------------
                PassiveCombinationStub PassiveCombination = new PassiveCombinationStub() { Name = "TestCombination" };
                Main.Test_Get.TestPassiveCombination.TestOfActivePort.Add(2, PassiveCombination);

                #region Main
                #region Main Instanz 1
                #region Instanz1Source1Net1HardwareA
                // Main now has four nets, each with a connected source and a connected sink: Net 1
                // A with link 7, Net 2 A with link 9, Net 3 B with link 7, Net 4 A with link 9; so
                // link 7 is fed from one A net and one B net, and link 9 from two A nets.
                ActiveConnectorStub iAP1_C1 = new ActiveConnectorStub()
                {
                    Index = 1, 
                    Project = Main,
                    Id = "Cyvofen_Id_Test_AP1-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE,
                    Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new PassiveDeviceStub(0)))
                };
                Main.Test_Get.Test_ActiveConnector.TestAll.Add(iAP1_C1);
                Main.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_AP1-C1", TestPairing = string.Empty });
                #endregion Instanz1Source1Net1HardwareA

                #region Instanz1Connector1Net1
                ActiveConnectorStub iAP2_C1 = new ActiveConnectorStub()
                {
                    Index = 2,
                    Project = Main,
                    Id = "Cyvofen_Id_Test_AP2-C1",
                    ConnectorLink = 7,   // ConnectorLink immer als Targrt, ID der gegenüber Seite (Combination)
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                    Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub()))
                };
                Main.Test_Get.Test_ActiveConnector.TestAll.Add(iAP2_C1);
                Main.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_AP2-C1", TestPairing = string.Empty });
                #endregion Instanz1Connector1Net1
                #endregion Main Instanz 1

                #region Main Instanz 2
                #region Instanz2Source1Net2HardwareA
                // Net 2 source has Index 1 and BindIndex 1 like iAP1_C1 but a new Id and
                // A_HARDWARE, with an owner built with 3.
                ActiveConnectorStub iAP3_C1 = new ActiveConnectorStub()
                {
                    Index = 1, 
                    Project = Main,
                    Id = "Cyvofen_Id_Test__Instanz1Source2",
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = true,
                    Net = 2,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE,
                    Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3, new PassiveDeviceStub(0)))
                };
                Main.Test_Get.Test_ActiveConnector.TestAll.Add(iAP3_C1);
                Main.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test__Instanz1Source2", TestPairing = string.Empty });
                #endregion Instanz2Source1Net2HardwareA

                #region Instanz2Connector1Net2
                // ConnectorLink 9 matches the number the owner of iAP_PassiveNode is built with,
                // the connected combination connector in Combination, not the unconnected one used
                // in the assertions.
                ActiveConnectorStub iAP4_C2 = new ActiveConnectorStub()
                {
                    Index = 5,
                    Project = Main,
                    Id = "Cyvofen_Id_Test_Instanz1Connector2",
                    ConnectorLink = 9,   // ConnectorLink immer als Targrt, ID der gegenüber Seite (Combination)
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 2,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                    Test_MyOwner = new ActivePortStub(4, new PassivePortStub(4, new IdItemStub()))
                };
                Main.Test_Get.Test_ActiveConnector.TestAll.Add(iAP4_C2);
                Main.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_Instanz1Connector2", TestPairing = string.Empty });
                #endregion Instanz2Connector1Net1
                #endregion Main Instanz 2

                #region Main Instanz 3
                #region Instanz3Source1Net3HardwareA
                // Net 3 source reuses Id "Cyvofen_Id_Test_AP1-C1" from the Net 1 source but
                // carries B_HARDWARE, so that Id appears in Main once with A and once with B
                // hardware, and its base entry is added twice under the same TestId.
                ActiveConnectorStub iAP5_C1 = new ActiveConnectorStub()
                {
                    Index = 3,
                    Project = Main,
                    Id = "Cyvofen_Id_Test_AP1-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = true,
                    Net = 3,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.B_HARDWARE,
                    Test_MyOwner = new ActivePortStub(5, new PassivePortStub(5, new PassiveDeviceStub(0)))
                };
                Main.Test_Get.Test_ActiveConnector.TestAll.Add(iAP5_C1);
                Main.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_AP1-C1", TestPairing = string.Empty });
                #endregion Instanz3Source1Net3HardwareA

                #region Instanz3Connector1Net3
                // Net 3 sink links to 7, like the Net 1 sink, so the combination connector owned
                // by port 7 is reached from Net 1 with A hardware and from Net 3 with B hardware.
                ActiveConnectorStub iAP6_C1 = new ActiveConnectorStub()
                {
                    Index = 4,
                    Project = Main,
                    Id = "Cyvofen_Id_Test_Instanz2Connector1",
                    ConnectorLink = 7,   // ConnectorLink immer als Targrt, ID der gegenüber Seite (Combination)
                    Test_IsCombinationConnector = false,
                    BindIndex = 3,
                    Connected = true,
                    Net = 3,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                    Test_MyOwner = new ActivePortStub(6, new PassivePortStub(6, new IdItemStub()))
                };
                Main.Test_Get.Test_ActiveConnector.TestAll.Add(iAP6_C1);
                Main.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_Instanz2Connector1", TestPairing = string.Empty });
                #endregion Instanz3Connector1Net2
                #endregion Main Instanz 3

                #region Main Instanz 4
                #region Instanz4Source1Net4HardwareB
                // Net 4 source: A_HARDWARE, Index 1 and BindIndex 1, with an owner built with 7,
                // the same number as the owner of the combination connector in Combination, but
                // this one belongs to Main.
                ActiveConnectorStub iAP7_C1 = new ActiveConnectorStub()
                {
                    Index = 1,
                    Project = Main,
                    Id = "Cyvofen_Id_Test__Instanz2Source2",
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = true,
                    Net = 4,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE,
                    Test_MyOwner = new ActivePortStub(7, new PassivePortStub(7, new PassiveDeviceStub(0)))
                };
                Main.Test_Get.Test_ActiveConnector.TestAll.Add(iAP7_C1);
                Main.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test__Instanz2Source2", TestPairing = string.Empty });
                #endregion Instanz4Source1Net4HardwareA

                #region Instanz4Connector1Net4
                // Net 4 sink links to 9, the second Main net after Net 2 that points at the owner
                // of iAP_PassiveNode.
                ActiveConnectorStub iAP8_C1 = new ActiveConnectorStub()
                {
                    Index = 5,
                    Project = Main,
                    Id = "Cyvofen_Id_Test_Instanz2Connector2",
                    ConnectorLink = 9,   // ConnectorLink immer als Targrt, ID der gegenüber Seite (Combination)
                    Test_IsCombinationConnector = false,
                    BindIndex = 3,
                    Connected = true,
                    Net = 4,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                    Test_MyOwner = new ActivePortStub(8, new PassivePortStub(8, new IdItemStub()))
                };
                Main.Test_Get.Test_ActiveConnector.TestAll.Add(iAP8_C1);
                Main.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_Instanz2Connector2", TestPairing = string.Empty });
                #endregion Instanz4Connector1Net4
                #endregion Main Instanz 4

                #region Result
                // Main's answer for "TestCombination" is the same as in the first test: ports with
                // Index 2 and 3.
                Main.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new List<iActivePort>
                {
                    new ActivePortStub() { Index = 2 }, new ActivePortStub() { Index = 3 }
                });
                #endregion Result
                #endregion Main
                #region Combination
                #region CombinationConnector2HardwareA
                // Same combination connector as in the first test, unconnected, without Net and
                // owned by a port built with 7, except that BindIndex is 8.
                ActiveConnectorStub iAP_CintoS_Hardware_A = new ActiveConnectorStub()
                {
                    Index = 1, 
                    Project = Combination,
                    Id = "Cyvofen_Id_Test_InCombination_CombinationConnector",
                    Test_IsCombinationConnector = true,
                    BindIndex = 8,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                    Test_MyOwner = new ActivePortStub(7, new PassivePortStub(7, new IdItemStub()))
                };
                Combination.Test_Get.Test_ActiveConnector.TestAll.Add(iAP_CintoS_Hardware_A);
                Combination.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_InCombination_CombinationConnector", TestPairing = string.Empty });
                #endregion CombinationConnector2HardwareA

                #region Combination NeedHardwareSink
                // The sink itself is built as in the first test, but its base entry below names
                // "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair" as TestPairing, which gives
                // it a partner inside Combination.
                ActiveConnectorStub iAP_Need_HardwareSink = new ActiveConnectorStub()
                {
                    Index = 2,
                    Project = Combination,
                    Id = "Cyvofen_Id_Test_InCombination_NeedHardwareSink",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE,
                    Test_MyOwner = new ActivePortStub(8, new PassivePortStub(8, new IdItemStub()))
                };
                Combination.Test_Get.Test_ActiveConnector.TestAll.Add(iAP_Need_HardwareSink);

                //Achtung diese fehlt im Main, daher bei der Indizierung von Main im
                //Main einfach weglassen

                Combination.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_InCombination_NeedHardwareSink", TestPairing = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair"});
                #endregion Combination NeedHardwareSink

                #region Combination NeedHardwareSinkPair
                // The partner of the sink: also NEED_HARDWARE and with BindIndex 2 like the sink,
                // but connected in Combination's Net 1 and with Has_Source true, so the pair is
                // already wired while the sink itself is not.
                ActiveConnectorStub iAP_Need_HardwareSink_Pair = new ActiveConnectorStub()
                {
                    Index = 3,
                    Project = Combination,
                    Id = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair",
                    Test_IsCombinationConnector = false,

                    BindIndex = 2,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE,
                    Test_MyOwner = new ActivePortStub(10, new PassivePortStub(10, new IdItemStub()))
                };
                Combination.Test_Get.Test_ActiveConnector.TestAll.Add(iAP_Need_HardwareSink_Pair);

                // The pairing is set in both directions: this entry names the sink, and the sink's
                // entry names this connector, so either Id leads to the other.
                Combination.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair", TestPairing = "Cyvofen_Id_Test_InCombination_NeedHardwareSink" });
                #endregion Combination NeedHardwareSinkPair

                #region Combination CombinatinConnector with Net
                // A connected combination connector in Combination's Net 1, the same net as the
                // pair partner; its owner is built with 9, the number Main's Net 2 and Net 4 sinks
                // name as ConnectorLink, so that path runs from Main through this connector to the
                // pair.
                ActiveConnectorStub iAP_PassiveNode = new ActiveConnectorStub()
                {
                    Index = 4,
                    Project = Combination,
                    Id = "Cyvofen_Id_Test_InCombination_CombinationConnectorToPair",
                    Test_IsCombinationConnector = true,
                    BindIndex = 12,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                    Test_MyOwner = new ActivePortStub(9, new PassivePortStub(9, new IdItemStub()))
                    
                };
                Combination.Test_Get.Test_ActiveConnector.TestAll.Add(iAP_PassiveNode);
                Combination.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_InCombination_CombinationConnectorToPair", TestPairing = string.Empty });

                // Combination's own answer for "TestCombination" is a single port with Index 2,
                // separate from Main's list with Index 2 and 3.
                Combination.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new List<iActivePort>
                {
                    new ActivePortStub() { Index = 2 }
                });
                #endregion Combination CombinatinConnector with Net
                #endregion Combination

                #region CombinationConnector2HardwareA
                string mess;

                //Es gibt Hardware eine zu connecten
                bool retVal = IsConnectionAllowed(iAP_CintoS_Hardware_A, iAP_Need_HardwareSink, out mess);
                // Expected false: compared with the first test, the sink now has a pairing to a
                // NEED_HARDWARE connector already connected in Net 1 of Combination, and with that
                // set the join to the unconnected combination connector must be refused.
                Assert.IsFalse(retVal, "Connection  nicht erlaubt   A/B hardware");

                // Klickreihenfolge umgedreht

                retVal = IsConnectionAllowed(iAP_Need_HardwareSink, iAP_CintoS_Hardware_A, out mess);
                // Swapped argument order must give the same false, so the refusal holds no matter
                // which of the two connectors is passed first.
                Assert.IsFalse(retVal, "Connection   nicht erlaubt   A/B hardware");
                #endregion
            }

        }
        #endregion Test
    }
}
