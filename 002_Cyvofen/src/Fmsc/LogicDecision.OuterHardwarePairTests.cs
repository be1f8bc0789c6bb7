/*
 * Builds a main project and a nested combination project out of stubs, then asks
 * LogicDecision.IsConnectionAllowed whether one link inside the combination may be made. The
 * connectors are wired so that a hardware-paired chain outside reaches the combination, and a
 * hardware-paired sink inside reaches the combination's second connector. Every stub is filled
 * through its Test_ properties and lists before the call. Each connector goes into its project's
 * active-connector list and gets a base-object entry that holds its pairing partner, or an empty
 * string when it has none. The shared name "TestCombination" ties together the combination
 * project, the passive combination and the port lookup tables. The check runs in both argument
 * orders and expects a refusal each time.
 */
using System;
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using NUnit.Framework;

namespace Cyvofen.Fmsc
{
    public static partial class LogicDecision

    {
        #region Nested type: Test_LogicDecision_IsConnectionAllowed

        [TestFixture]
        private partial class Test_LogicDecision_IsConnectionAllowed



        {
            /// <summary>
            /// Outside, an A_HARDWARE source feeds a NEED_HARDWARE sink on net 1. That sink's
            /// hardware pair sits on net 2 with a combination instance connector. Inside, a
            /// NEED_HARDWARE sink is unconnected, while its pair partner already shares net 5 with
            /// a second combination connector. The test checks that the unconnected inner
            /// combination connector cannot be joined to that waiting sink.
            /// </summary>
            [Test]
            public void Test_CombinationAußenVerbundenMitHardwarePairUndNeedHardwarePairInnen()
            {
                // The main project owns the combination project, and each gets its own base-object
                // provider, so pairing entries for outer and inner connectors live in separate
                // lists.
                MainProjectStub testProject = new MainProjectStub();
                CombinationProjectStub testCombinationProject = new CombinationProjectStub();

                // Owner and the TestCombinationProjects entry link the two stubs in both
                // directions. Name must equal the "TestCombination" key used in the port lookups
                // further down.
                testCombinationProject.Owner = testProject;
                testCombinationProject.Name = "TestCombination";

                testProject.TestCombinationProjects.Add(testCombinationProject);

                // Both providers are assigned before any connector is registered, because every
                // connector below adds its pairing entry through one of them.
                testProject.Test_BaseObjectProvider = new BaseObjectProviderStub();
                testCombinationProject.Test_BaseObjectProvider = new BaseObjectProviderStub();

                PassiveCombinationStub testPassiveCombination = new PassiveCombinationStub();
                testPassiveCombination.Name = "TestCombination";

                // The passive combination is registered under key 3. Index 3 is also the owner
                // port index of appModulCon2 and the index of the port that the main project lists
                // for "TestCombination".
                testProject.Test_Get.TestPassiveCombination.TestOfActivePort.Add(3, testPassiveCombination);


                #region Setup des normalen Projects

                // First outer connector: an A_HARDWARE source on net 1. Its owner port chain ends
                // in a passive device rather than a plain id item.
                string sourceConnectorAnAppModul_Id = "Cyvofen_Id_Test_sourceConnectorAnAppModul";

                ActiveConnectorStub sourceConnector = new ActiveConnectorStub();

                sourceConnector.Index = 1;
                sourceConnector.Project = testProject;
                sourceConnector.Id = sourceConnectorAnAppModul_Id;

                sourceConnector.Test_IsCombinationConnector = false;
                sourceConnector.BindIndex = 1;

                // Equal Net values mark the connectors this setup puts together. Net 1 holds
                // sourceConnector and appModulCon1, net 2 holds appModulCon2 and the first
                // combination instance, and net 3 holds the second instance and
                // normaleSource2Instanz1.
                sourceConnector.Connected = true;
                sourceConnector.Net = 1;
                sourceConnector.Data_Type = "testType";
                sourceConnector.TestIsSource = true;
                sourceConnector.Has_Source = true;
                sourceConnector.TestHardwareType = ConnectorHardwareTyp.A_HARDWARE;

                sourceConnector.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new PassiveDeviceStub(0)));

                testProject.Test_Get.Test_ActiveConnector.TestAll.Add(sourceConnector);

                // An empty TestPairing means this source has no hardware partner.
                testProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = sourceConnectorAnAppModul_Id, TestPairing = string.Empty });

                // appModulCon1 is a NEED_HARDWARE sink on net 1 with Has_Source true, matching the
                // A_HARDWARE source on the same net.
                string appModulCon1_Id = "Cyvofen_Id_Test_appModulCon1";

                ActiveConnectorStub appModulCon1_Connector = new ActiveConnectorStub();

                appModulCon1_Connector.Index = 2;
                appModulCon1_Connector.Project = testProject;
                appModulCon1_Connector.Id = appModulCon1_Id;

                appModulCon1_Connector.Test_IsCombinationConnector = false;
                appModulCon1_Connector.BindIndex = 2;

                appModulCon1_Connector.Connected = true;
                appModulCon1_Connector.Net = 1;
                appModulCon1_Connector.Data_Type = "testType";
                appModulCon1_Connector.TestIsSource = false;
                appModulCon1_Connector.Has_Source = true;
                appModulCon1_Connector.TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE;

                appModulCon1_Connector.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub()));

                testProject.Test_Get.Test_ActiveConnector.TestAll.Add(appModulCon1_Connector);

                // This pairing entry names appModulCon2's Id, and appModulCon2's entry names this
                // one back, so the pair is recorded symmetrically.
                testProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = appModulCon1_Id, TestPairing = "Cyvofen_Id_Test_appModulCon2" });


                // appModulCon2 is the second half of the outer hardware pair. It shares BindIndex
                // 2 with its partner but sits on net 2 with Has_Source false.
                string appModulCon2_Id = "Cyvofen_Id_Test_appModulCon2";

                ActiveConnectorStub appModulCon2_Connector = new ActiveConnectorStub();

                appModulCon2_Connector.Index = 3;
                appModulCon2_Connector.Project = testProject;
                appModulCon2_Connector.Id = appModulCon2_Id;

                appModulCon2_Connector.Test_IsCombinationConnector = false;
                appModulCon2_Connector.BindIndex = 2;

                appModulCon2_Connector.Connected = true;
                appModulCon2_Connector.Net = 2;
                appModulCon2_Connector.Data_Type = "testType";
                appModulCon2_Connector.TestIsSource = false;
                appModulCon2_Connector.Has_Source = false;
                appModulCon2_Connector.TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE;

                appModulCon2_Connector.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3, new IdItemStub()));

                testProject.Test_Get.Test_ActiveConnector.TestAll.Add(appModulCon2_Connector);

                testProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = appModulCon2_Id, TestPairing = "Cyvofen_Id_Test_appModulCon1" });


                // The first combination instance in the main project is NO_HARDWARE and sits on
                // net 2 beside appModulCon2. Its Test_IsCombinationConnector flag stays false on
                // the outer side.
                string combinationConnectorInstanz1_Id = "Cyvofen_Id_Test_combinationConnectorInstanz1";

                ActiveConnectorStub combinationConnectorInstanz1_Connector = new ActiveConnectorStub();

                combinationConnectorInstanz1_Connector.Index = 4;
                combinationConnectorInstanz1_Connector.Project = testProject;
                combinationConnectorInstanz1_Connector.Id = combinationConnectorInstanz1_Id;

                // ConnectorLink 7 equals the owner port index built for the inner combination
                // connector. The later value 9 equals the owner port index of the inner
                // connector-to-pair.
                combinationConnectorInstanz1_Connector.ConnectorLink = 7;

                combinationConnectorInstanz1_Connector.Test_IsCombinationConnector = false;
                combinationConnectorInstanz1_Connector.BindIndex = 3;

                combinationConnectorInstanz1_Connector.Connected = true;
                combinationConnectorInstanz1_Connector.Net = 2;
                combinationConnectorInstanz1_Connector.Data_Type = "testType";
                combinationConnectorInstanz1_Connector.TestIsSource = false;
                combinationConnectorInstanz1_Connector.Has_Source = false;
                combinationConnectorInstanz1_Connector.TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE;

                combinationConnectorInstanz1_Connector.Test_MyOwner = new ActivePortStub(4, new PassivePortStub(4, new IdItemStub()));

                testProject.Test_Get.Test_ActiveConnector.TestAll.Add(combinationConnectorInstanz1_Connector);

                testProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = combinationConnectorInstanz1_Id, TestPairing = string.Empty });



                // The second combination instance sits on net 3 together with
                // normaleSource2Instanz1 and is marked Has_Source true.
                string combinationConnector2Instanz1_Id = "Cyvofen_Id_Test_combinationConnector2Instanz1";

                ActiveConnectorStub combinationConnector2Instanz1_Connector = new ActiveConnectorStub();

                combinationConnector2Instanz1_Connector.Index = 5;
                combinationConnector2Instanz1_Connector.Project = testProject;
                combinationConnector2Instanz1_Connector.Id = "Cyvofen_Id_TestcombinationConnector2Instanz1";

                combinationConnector2Instanz1_Connector.ConnectorLink = 9;

                combinationConnector2Instanz1_Connector.Test_IsCombinationConnector = false;
                combinationConnector2Instanz1_Connector.BindIndex = 3;

                combinationConnector2Instanz1_Connector.Connected = true;
                combinationConnector2Instanz1_Connector.Net = 3;
                combinationConnector2Instanz1_Connector.Data_Type = "testType";
                combinationConnector2Instanz1_Connector.TestIsSource = false;
                combinationConnector2Instanz1_Connector.Has_Source = true;
                combinationConnector2Instanz1_Connector.TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE;

                combinationConnector2Instanz1_Connector.Test_MyOwner = new ActivePortStub(5, new PassivePortStub(5, new IdItemStub()));

                testProject.Test_Get.Test_ActiveConnector.TestAll.Add(combinationConnector2Instanz1_Connector);

                testProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = combinationConnector2Instanz1_Id, TestPairing = string.Empty });


                // normaleSource2Instanz1 is a NO_HARDWARE source on net 3. Like sourceConnector,
                // its port chain ends in a passive device.
                string normaleSource2Instanz1_Id = "Cyvofen_Id_Test_normaleSource2Instanz1";

                ActiveConnectorStub normaleSource2Instanz1_Connector = new ActiveConnectorStub();

                normaleSource2Instanz1_Connector.Index = 6;
                normaleSource2Instanz1_Connector.Project = testProject;
                normaleSource2Instanz1_Connector.Id = normaleSource2Instanz1_Id;

                normaleSource2Instanz1_Connector.Test_IsCombinationConnector = false;
                normaleSource2Instanz1_Connector.BindIndex = 4;

                normaleSource2Instanz1_Connector.Connected = true;
                normaleSource2Instanz1_Connector.Net = 3;
                normaleSource2Instanz1_Connector.Data_Type = "testType";
                normaleSource2Instanz1_Connector.TestIsSource = true;
                normaleSource2Instanz1_Connector.Has_Source = true;
                normaleSource2Instanz1_Connector.TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE;

                // Owner port indices run from 1 to 10 and are distinct for every connector in this
                // test, so no two connectors share a port.
                normaleSource2Instanz1_Connector.Test_MyOwner = new ActivePortStub(6, new PassivePortStub(6, new PassiveDeviceStub(0)));

                testProject.Test_Get.Test_ActiveConnector.TestAll.Add(normaleSource2Instanz1_Connector);

                testProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = normaleSource2Instanz1_Id, TestPairing = string.Empty });

                #endregion

                #region Setup des Combination Project

                // The main project's port table for "TestCombination" holds one port with Index 3.
                // The combination project gets its own table under the same key, with Index 2, at
                // the end of the setup.
                testProject.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new List<iActivePort>
                {
                    new ActivePortStub
                    {
                        Index = 3
                    }
                });

                // The inner combination connector is a source with the combination flag set, not
                // connected and given no Net. It is the first argument of the first check.
                string innenCon1Instanz1ActiveConnector_Id = "Cyvofen_Id_Test_InCombination_CombinationConnector";

                ActiveConnectorStub innenCon1Instanz1ActiveConnector = new ActiveConnectorStub();

                innenCon1Instanz1ActiveConnector.Index = 1;
                innenCon1Instanz1ActiveConnector.Project = testCombinationProject;
                innenCon1Instanz1ActiveConnector.Id = innenCon1Instanz1ActiveConnector_Id;

                innenCon1Instanz1ActiveConnector.Test_IsCombinationConnector = true;

                innenCon1Instanz1ActiveConnector.BindIndex = 1;

                innenCon1Instanz1ActiveConnector.Connected = false;
                innenCon1Instanz1ActiveConnector.Data_Type = "testType";
                innenCon1Instanz1ActiveConnector.TestIsSource = true;
                innenCon1Instanz1ActiveConnector.Has_Source = true;
                innenCon1Instanz1ActiveConnector.TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE;

                // Owner port 7 is the index the outer ConnectorLink 7 carries.
                innenCon1Instanz1ActiveConnector.Test_MyOwner = new ActivePortStub(7, new PassivePortStub(7, new IdItemStub()));

                testCombinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(innenCon1Instanz1ActiveConnector);


                testCombinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = innenCon1Instanz1ActiveConnector_Id, TestPairing = string.Empty });


                // This inner sink waits for hardware: NEED_HARDWARE, not connected, with
                // Has_Source false. Its pairing entry names the next connector, and it is the
                // second argument of the first check.
                string innenAufHardwareWartenCon2Instanz1ActiveConnector_Id = "Cyvofen_Id_Test_InCombination_NeedHardwareSink";

                ActiveConnectorStub innenAufHardwareWartenCon2Instanz1ActiveConnector = new ActiveConnectorStub();

                innenAufHardwareWartenCon2Instanz1ActiveConnector.Index = 2;
                innenAufHardwareWartenCon2Instanz1ActiveConnector.Project = testCombinationProject;
                innenAufHardwareWartenCon2Instanz1ActiveConnector.Id = innenAufHardwareWartenCon2Instanz1ActiveConnector_Id;

                innenAufHardwareWartenCon2Instanz1ActiveConnector.Test_IsCombinationConnector = false;

                innenAufHardwareWartenCon2Instanz1ActiveConnector.BindIndex = 2;

                innenAufHardwareWartenCon2Instanz1ActiveConnector.Connected = false;
                innenAufHardwareWartenCon2Instanz1ActiveConnector.Data_Type = "testType";
                innenAufHardwareWartenCon2Instanz1ActiveConnector.TestIsSource = false;
                innenAufHardwareWartenCon2Instanz1ActiveConnector.Has_Source = false;
                innenAufHardwareWartenCon2Instanz1ActiveConnector.TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE;

                innenAufHardwareWartenCon2Instanz1ActiveConnector.Test_MyOwner = new ActivePortStub(8, new PassivePortStub(8, new IdItemStub()));

                testCombinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(innenAufHardwareWartenCon2Instanz1ActiveConnector);

                // The pairing string must equal the partner's Id exactly, and the partner's entry
                // points back here.
                testCombinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = innenAufHardwareWartenCon2Instanz1ActiveConnector_Id, TestPairing = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair" });


                // The waiting sink's pair partner is already connected on net 5 with Has_Source
                // true. It shares BindIndex 2 with the sink, like the outer pair does.
                string innenAufHardwareWartenConPair2Instanz1ActiveConnector_Id = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair";

                ActiveConnectorStub innenAufHardwareWartenConPair2Instanz1ActiveConnector = new ActiveConnectorStub();

                innenAufHardwareWartenConPair2Instanz1ActiveConnector.Index = 3;
                innenAufHardwareWartenConPair2Instanz1ActiveConnector.Project = testCombinationProject;
                innenAufHardwareWartenConPair2Instanz1ActiveConnector.Id = innenAufHardwareWartenConPair2Instanz1ActiveConnector_Id;

                innenAufHardwareWartenConPair2Instanz1ActiveConnector.Test_IsCombinationConnector = false;

                innenAufHardwareWartenConPair2Instanz1ActiveConnector.BindIndex = 2;

                innenAufHardwareWartenConPair2Instanz1ActiveConnector.Connected = true;
                innenAufHardwareWartenConPair2Instanz1ActiveConnector.Net = 5;
                innenAufHardwareWartenConPair2Instanz1ActiveConnector.Data_Type = "testType";
                innenAufHardwareWartenConPair2Instanz1ActiveConnector.TestIsSource = false;
                innenAufHardwareWartenConPair2Instanz1ActiveConnector.Has_Source = true;
                innenAufHardwareWartenConPair2Instanz1ActiveConnector.TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE;


                // Owner port 10 goes to this connector and 9 to the next one, so port indices do
                // not follow connector Index order.
                innenAufHardwareWartenConPair2Instanz1ActiveConnector.Test_MyOwner = new ActivePortStub(10, new PassivePortStub(10, new IdItemStub()));

                testCombinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(innenAufHardwareWartenConPair2Instanz1ActiveConnector);

                testCombinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = innenAufHardwareWartenConPair2Instanz1ActiveConnector_Id, TestPairing = "Cyvofen_Id_Test_InCombination_NeedHardwareSink" });



                // The second inner combination connector is a source with the combination flag
                // set, joined on net 5 to the pair partner. Its owner port 9 is the value the
                // outer ConnectorLink 9 carries.
                string innenCon2ToPairInstanz1ActiveConnector_Id = "Cyvofen_Id_Test_InCombination_CombinationConnectorToPair";

                ActiveConnectorStub innenCon2ToPairInstanz1ActiveConnector = new ActiveConnectorStub();

                innenCon2ToPairInstanz1ActiveConnector.Index = 4;
                innenCon2ToPairInstanz1ActiveConnector.Project = testCombinationProject;
                innenCon2ToPairInstanz1ActiveConnector.Id = innenCon2ToPairInstanz1ActiveConnector_Id;

                innenCon2ToPairInstanz1ActiveConnector.Test_IsCombinationConnector = true;

                innenCon2ToPairInstanz1ActiveConnector.BindIndex = 3;

                innenCon2ToPairInstanz1ActiveConnector.Connected = true;
                innenCon2ToPairInstanz1ActiveConnector.Net = 5;
                innenCon2ToPairInstanz1ActiveConnector.Data_Type = "testType";
                innenCon2ToPairInstanz1ActiveConnector.TestIsSource = true;
                innenCon2ToPairInstanz1ActiveConnector.Has_Source = true;
                innenCon2ToPairInstanz1ActiveConnector.TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE;



                innenCon2ToPairInstanz1ActiveConnector.Test_MyOwner = new ActivePortStub(9, new PassivePortStub(9, new IdItemStub()));

                testCombinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(innenCon2ToPairInstanz1ActiveConnector);

                testCombinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = innenCon2ToPairInstanz1ActiveConnector_Id, TestPairing = string.Empty });




                // The combination project keeps its own "TestCombination" port table, separate
                // from the main project's. It lists a single port with Index 2, the same index as
                // the waiting sink's connector.
                testCombinationProject.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new List<iActivePort>
                {
                    new ActivePortStub
                    {
                        Index = 2
                    }
                });

                #endregion


                // errorMessage exists only to satisfy the out parameter. The test checks the
                // boolean and never reads the message text.
                string errorMessage;

                // First direction: the unconnected inner combination source is passed first and
                // the waiting NEED_HARDWARE sink second.
                bool result = LogicDecision.IsConnectionAllowed(innenCon1Instanz1ActiveConnector,
                                                                innenAufHardwareWartenCon2Instanz1ActiveConnector,
                                                                out errorMessage);

                // The assertion message names the case as A/A hardware. The outer chain starts at
                // an A_HARDWARE source and already feeds a hardware pair into the combination.
                Assert.IsFalse(result, "Connection nicht  erlaubt   A/A hardware");

                // Same pair with the arguments swapped. A refusal is again expected, so the
                // decision must not hinge on which end comes first.
                result = LogicDecision.IsConnectionAllowed(innenAufHardwareWartenCon2Instanz1ActiveConnector,
                                                           innenCon1Instanz1ActiveConnector,
                                                           out errorMessage);

                // Both assertions must fail the connection. If either direction returns true, the
                // test reports the connection as wrongly allowed.
                Assert.IsFalse(result, "Connection  nicht erlaubt   A/A hardware");
            }

        }
        #endregion
    }
}
