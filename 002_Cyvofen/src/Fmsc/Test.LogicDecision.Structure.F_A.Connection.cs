/*
 * Builds a two-level connector scenario out of stubs and checks that
 * LogicDecision.IsConnectionAllowed accepts a connection inside the nested combination project,
 * with the two connectors passed in either order. The main project holds two connected sources,
 * each on its own net with a linked non-source connector, and two unconnected connectors that
 * reuse the same ConnectorLink values. The combination project is tied to the main project through
 * Owner and the shared name "TestCombination". It holds two combination connectors and a mutually
 * paired NEED_HARDWARE couple. Every connector is added to its project's Test_Get connector list
 * and, by Id, to that project's base object provider, so both registrations must be kept in step
 * when connectors are added or renamed.
 */
namespace Cyvofen.Fmsc {
    /// <summary>
    /// Logic to decide wheather or not an proceeding is allowed.
    /// The decision is only based on the state of the given project or component.
    /// Each logic is hold in its own source file- That allow an simplyfied documentation of their logic values and return codes.
    /// </summary>
    public static partial class LogicDecision {
        #region TestClass
        partial class Test_LogicDecision_IsConnectionAllowed {
            #region TestMethod


            /// <summary>
            /// Arranges the whole scenario, then calls IsConnectionAllowed twice with the same two
            /// connectors swapped. Both calls write to one msg variable, both must return true, and
            /// msg itself is never checked.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_CombinationAußenMehrmalsVorhandenKorrektVerbundenUndNichtVerbundenUndNeedHardwarePairInnen() {
                #region ArrangeParameter
                // The main project is created first because every main-project connector and the
                // combination project's Owner refer to it.
                Test_LogicDecision_IsConnectionAllowed.MainProjectStub proj = new Test_LogicDecision_IsConnectionAllowed.MainProjectStub();
                // The Name "TestCombination" is the same string used for the passive combination
                // and as the key of both TestOfCombinationProject entries below. Changing one of
                // them without the others breaks that match in the arranged data.
                Test_LogicDecision_IsConnectionAllowed.CombinationProjectStub Combinationproj = new Test_LogicDecision_IsConnectionAllowed.CombinationProjectStub(){ Owner = proj, Name = "TestCombination"};
                // Adding the combination project to the main project's TestCombinationProjects
                // list links the two levels from the parent's side, while Owner links them from
                // the child's side.
                proj.TestCombinationProjects.Add(Combinationproj);
                // Each project gets its own BaseObjectProviderStub, so base entries for
                // main-project connectors and for combination-project connectors end up in
                // separate lists.
                proj.Test_BaseObjectProvider = new BaseObjectProviderStub();
                Combinationproj.Test_BaseObjectProvider = new BaseObjectProviderStub();
                PassiveCombinationStub teil = new PassiveCombinationStub(){ Name="TestCombination"};
                // The same PassiveCombinationStub instance is registered under active port keys 2
                // and 3, so the combination appears twice in the main project. These keys equal
                // the port indices listed for "TestCombination" further down.
                proj.Test_Get.TestPassiveCombination.TestOfActivePort.Add(2, teil);
                proj.Test_Get.TestPassiveCombination.TestOfActivePort.Add(3, teil);
                // First source path: a connected source on net 1 with A_HARDWARE, owned through
                // port 1 by a PassiveDeviceStub rather than an IdItemStub.
                ActiveConnectorStub normalSourceA = new ActiveConnectorStub()
                                                        {
                                                            Index = 1,
                                                            Project = proj,
                                                            Id = "Cyvofen_Id_Test_normaleSourceA",
                                                            Test_IsCombinationConnector = false,
                                                            BindIndex = 1,
                                                            Connected = true,
                                                            Net = 1,
                                                            Data_Type = "testType",
                                                            TestIsSource = true,
                                                            Has_Source = true,
                                                            TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE
                                                        };
                // Each connector's owner chain runs from active port to passive port to the owning
                // item. Here both port numbers equal the connector's Index of 1.
                normalSourceA.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new PassiveDeviceStub(0)));
                proj.Test_Get.Test_ActiveConnector.TestAll.Add(normalSourceA);
                // The base entry is matched to its connector only through the Id string, so the
                // two literals must stay identical. An empty TestPairing means the connector has
                // no pair partner.
                proj.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_normaleSourceA", TestPairing = string.Empty });
                // Non-source connector on net 1 beside normalSourceA, with Has_Source true. Its
                // ConnectorLink 7 equals the number of the passive port that owns
                // combinationConnectorIn inside the combination project.
                ActiveConnectorStub combinationCon1I1 = new ActiveConnectorStub()
                                                            {
                                                                Index = 2,
                                                                Project = proj,
                                                                Id = "Cyvofen_Id_Test_combinationConnector1Instanz1",
                                                                ConnectorLink = 7,
                                                                Test_IsCombinationConnector = false,
                                                                BindIndex = 2,
                                                                Connected = true,
                                                                Net = 1,
                                                                Data_Type = "testType",
                                                                TestIsSource = false,
                                                                Has_Source = true,
                                                                TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE
                                                            };
                // Owned through port 2 by an IdItemStub. Index 2 is also one of the keys under
                // which the passive combination is registered.
                combinationCon1I1.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub()));
                proj.Test_Get.Test_ActiveConnector.TestAll.Add(combinationCon1I1);
                proj.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_combinationConnector1Instanz1", TestPairing = string.Empty });
                // Second source path, mirroring the first on net 2 with B_HARDWARE. It shares
                // BindIndex 1 with normalSourceA, and its Id contains a double underscore that the
                // base entry repeats exactly.
                ActiveConnectorStub normalSourceB = new ActiveConnectorStub()
                                                        {
                                                            Index = 3,
                                                            Project = proj,
                                                            Id = "Cyvofen_Id_Test__normaleSourceB",
                                                            Test_IsCombinationConnector = false,
                                                            BindIndex = 1,
                                                            Connected = true,
                                                            Net = 2,
                                                            Data_Type = "testType",
                                                            TestIsSource = true,
                                                            Has_Source = true,
                                                            TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.B_HARDWARE
                                                        };
                normalSourceB.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3, new PassiveDeviceStub(0)));
                proj.Test_Get.Test_ActiveConnector.TestAll.Add(normalSourceB);
                proj.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test__normaleSourceB", TestPairing = string.Empty });
                // Connector on net 2 with ConnectorLink 9, which is the number of the passive port
                // that owns combinationToPair in the combination project. It shares BindIndex 2
                // with combinationCon1I1, so both linked connectors of the first set carry the
                // same BindIndex.
                ActiveConnectorStub combinationCon2I1 = new ActiveConnectorStub()
                                                            {
                                                                Index = 4,
                                                                Project = proj,
                                                                Id = "Cyvofen_Id_Test_Instanz1Connector2",
                                                                ConnectorLink = 9,
                                                                Test_IsCombinationConnector = false,
                                                                BindIndex = 2,
                                                                Connected = true,
                                                                Net = 2,
                                                                Data_Type = "testType",
                                                                TestIsSource = false,
                                                                Has_Source = true,
                                                                TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE
                                                            };
                combinationCon2I1.Test_MyOwner = new ActivePortStub(4, new PassivePortStub(4, new IdItemStub()));
                proj.Test_Get.Test_ActiveConnector.TestAll.Add(combinationCon2I1);
                proj.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_Instanz1Connector2", TestPairing = string.Empty });
                // Second set of linked connectors. It has the same ConnectorLink 7 as
                // combinationCon1I1 but BindIndex 3, and it is not connected, has no Net and has
                // Has_Source false. This set stays unwired while the first set is wired.
                ActiveConnectorStub combinationCon1I2 = new ActiveConnectorStub()
                                                            {
                                                                Index = 5,
                                                                Project = proj,
                                                                Id = "Cyvofen_Id_Test_Instanz2Connector1",
                                                                ConnectorLink = 7,
                                                                Test_IsCombinationConnector = false,
                                                                BindIndex = 3,
                                                                Connected = false,
                                                                Data_Type = "testType",
                                                                TestIsSource = false,
                                                                Has_Source = false,
                                                                TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE
                                                            };
                combinationCon1I2.Test_MyOwner = new ActivePortStub(5, new PassivePortStub(5, new IdItemStub()));
                proj.Test_Get.Test_ActiveConnector.TestAll.Add(combinationCon1I2);
                proj.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_Instanz2Connector1", TestPairing = string.Empty });
                // Counterpart of combinationCon2I1 with ConnectorLink 9 in the unwired BindIndex 3
                // set. It too has no Net and no source.
                ActiveConnectorStub combinationCon2I2 = new ActiveConnectorStub()
                                                            {
                                                                Index = 6,
                                                                Project = proj,
                                                                Id = "Cyvofen_Id_Test_Instanz2Connector2",
                                                                ConnectorLink = 9,
                                                                Test_IsCombinationConnector = false,
                                                                BindIndex = 3,
                                                                Connected = false,
                                                                Data_Type = "testType",
                                                                TestIsSource = false,
                                                                Has_Source = false,
                                                                TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE
                                                            };
                combinationCon2I2.Test_MyOwner = new ActivePortStub(6, new PassivePortStub(6, new IdItemStub()));
                proj.Test_Get.Test_ActiveConnector.TestAll.Add(combinationCon2I2);
                proj.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_Instanz2Connector2", TestPairing = string.Empty });

                #region PartDriven of Combination Object
                // Lists active ports with Index 2 and 3 under "TestCombination" for the main
                // project, the same numbers used as passive combination keys above. These ports
                // are built with only an Index and no passive port.
                proj.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new System.Collections.Generic.List<Core.Interfaces.iActivePort>()
                                                                                                        {
                                                                                                            new ActivePortStub() {Index = 2},
                                                                                                            new ActivePortStub() {Index = 3}
                                                                                                        });

                // Combination connector inside the combination project: an unconnected source
                // owned via passive port 7, matching ConnectorLink 7 of the main-project
                // connectors. It is the first argument of test A and the second of test B.
                ActiveConnectorStub combinationConnectorIn = new ActiveConnectorStub()
                                                            {
                                                                Index = 1,
                                                                Project = Combinationproj,
                                                                Id = "Cyvofen_Id_Test_InCombination_CombinationConnector",
                                                                Test_IsCombinationConnector = true,
                                                                BindIndex = 1,
                                                                Connected = false,
                                                                Data_Type = "testType",
                                                                TestIsSource = true,
                                                                Has_Source = true,
                                                                TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE
                                                            };
                // Active port 1 sits on passive port 7, so the active and passive numbers differ
                // here, unlike most connectors in this test.
                combinationConnectorIn.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(7, new IdItemStub()));
                Combinationproj.Test_Get.Test_ActiveConnector.TestAll.Add(combinationConnectorIn);
                Combinationproj.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_InCombination_CombinationConnector", TestPairing = string.Empty });

                // Unconnected NEED_HARDWARE non-source connector without a source, the other
                // connector under test. Its base entry names combinationASPairA as its pairing
                // partner.
                ActiveConnectorStub combinationA = new ActiveConnectorStub()
                                                            {
                                                                Index = 2,
                                                                Project = Combinationproj,
                                                                Id = "Cyvofen_Id_Test_InCombination_NeedHardwareSink",
                                                                Test_IsCombinationConnector = false,
                                                                BindIndex = 2,
                                                                Connected = false,
                                                                Data_Type = "testType",
                                                                TestIsSource = false,
                                                                Has_Source = false,
                                                                TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.NEED_HARDWARE
                                                            };
                combinationA.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub()));
                Combinationproj.Test_Get.Test_ActiveConnector.TestAll.Add(combinationA);
                // TestPairing holds the partner's Id, and the partner's entry points back to this
                // Id, so the pair is recorded in both directions.
                Combinationproj.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub(){TestId = "Cyvofen_Id_Test_InCombination_NeedHardwareSink", TestPairing ="Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair"});
                // Pair partner with the same BindIndex 2 and NEED_HARDWARE type. Unlike
                // combinationA, it is already connected on net 5 and has Has_Source true.
                ActiveConnectorStub combinationASPairA = new ActiveConnectorStub()
                                                            {
                                                                Index = 3,
                                                                Project = Combinationproj,
                                                                Id = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair",
                                                                Test_IsCombinationConnector = false,
                                                                BindIndex = 2,
                                                                Connected = true,
                                                                Net = 5,
                                                                Data_Type = "testType",
                                                                TestIsSource = false,
                                                                Has_Source = true,
                                                                TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.NEED_HARDWARE
                                                            };
                combinationASPairA.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3, new IdItemStub()));
                Combinationproj.Test_Get.Test_ActiveConnector.TestAll.Add(combinationASPairA);
                // The back-reference to combinationA completes the two-way pairing. If either Id
                // string changes, the other entry must change with it.
                Combinationproj.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub(){TestId = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair", TestPairing = "Cyvofen_Id_Test_InCombination_NeedHardwareSink"});
                // Second combination connector, a connected source on net 5, the same net as
                // combinationASPairA. It is owned via passive port 9, which matches ConnectorLink
                // 9 in the main project. The result is that combinationA's partner already has a
                // source while combinationA itself has none.
                ActiveConnectorStub combinationToPair = new ActiveConnectorStub()
                                                            {
                                                                Index = 4,
                                                                Project = Combinationproj,
                                                                Id = "Cyvofen_Id_Test_InCombination_CombinationConnectorToPair",
                                                                Test_IsCombinationConnector = true,
                                                                BindIndex = 3,
                                                                Connected = true,
                                                                Net = 5,
                                                                Data_Type = "testType",
                                                                TestIsSource = true,
                                                                Has_Source = true,
                                                                TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE
                                                            };
                combinationToPair.Test_MyOwner = new ActivePortStub(4, new PassivePortStub(9, new IdItemStub()));
                Combinationproj.Test_Get.Test_ActiveConnector.TestAll.Add(combinationToPair);
                Combinationproj.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub(){TestId = "Cyvofen_Id_Test_InCombination_CombinationConnectorToPair", TestPairing = string.Empty});

                // The combination project's own "TestCombination" entry lists only an active port
                // with Index 2, the index of combinationA. The main project's entry lists Index 2
                // and 3.
                Combinationproj.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new System.Collections.Generic.List<Core.Interfaces.iActivePort>()
                                                                                                    {
                                                                                                        new ActivePortStub() {Index = 2}
                                                                                                    });
                #endregion
                #endregion
                #region Act and Assert
                // msg receives the out text of each call. Test B overwrites it and it is never
                // asserted.
                string msg;  
                #region test A : Connection allowed
                // Test A passes the unconnected combination source first and the unconnected
                // NEED_HARDWARE sink second. The arranged data must make this call return true.
                bool actionAllowed = LogicDecision.IsConnectionAllowed(combinationConnectorIn, combinationA, out msg);
                NUnit.Framework.Assert.IsTrue(actionAllowed, "Connection   erlaubt   A/B hardware");
                #endregion
                #region test B : Connection allowed
                // Test B swaps the arguments. Asserting true again checks that, for this data, the
                // decision does not depend on which connector comes first.
                actionAllowed = LogicDecision.IsConnectionAllowed(combinationA, combinationConnectorIn, out msg);
                NUnit.Framework.Assert.IsTrue(actionAllowed, "Connection  erlaubt   A/B hardware");
                #endregion
                #endregion
            }
            #endregion
        }
        #endregion

    }
}
