/*
 * Builds an in-memory project of stubs in which a combination sits between two outer connections
 * whose source hardware types are swapped: B then A on outer nets 1 and 3, and A then B on
 * internal nets 2 and 4. It then calls LogicDecision.IsConnectionAllowed on two connectors inside
 * that combination. Every connector is registered twice: once in its project's
 * Test_Get.Test_ActiveConnector list, and once under the same Id as a BaseConnectorStub in that
 * project's base object provider, where pairing partners are named. The main project and the
 * combination project keep separate lists, so the combination's connectors go only into combi_00.
 * The test expects the connection to be allowed in both argument orders.
 */
using Cyvofen.Core.Interfaces.Enums;
using System;
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
 
namespace Cyvofen.Fmsc
{
    /// <summary>
    /// For decision, whether connection allowed
    /// </summary>
    public static partial class LogicDecision
    {
        /// <summary>
        /// Tests,whether connection permitted
        /// </summary>
        partial class Test_LogicDecision_IsConnectionAllowed
        {
            /// <summary>
            /// The test takes no parameters and builds all of its state inside the method, so its
            /// outcome does not depend on other tests.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_CombinationAußenMehrmalsVorhandenVerbundenHardwareAB_Und_BA_UndNeedHardwarePairInnen()
            {
                // Root of the object graph; every connector outside the combination has its
                // Project set to this instance.
                MainProjectStub Project = new MainProjectStub();

                // The combination project is owned by the main project and named
                // "TestCombination". The same string is the key in both port lookups registered
                // further down.
                CombinationProjectStub combi_00 = new CombinationProjectStub() { Owner = Project, Name = "TestCombination" };
                Project.TestCombinationProjects.Add(combi_00);
                // Each project gets its own base object provider, so base entries added through
                // Project and through combi_00 land in separate lists.
                Project.Test_BaseObjectProvider = new BaseObjectProviderStub();
                combi_00.Test_BaseObjectProvider = new BaseObjectProviderStub();

                //Get the Combination
                PassiveCombinationStub comb = new PassiveCombinationStub() { Name = "TestCombination" };
                // The passive combination is registered under key 2, the same number as the first
                // port index that both projects later return for "TestCombination".
                Project.Test_Get.TestPassiveCombination.TestOfActivePort.Add(2, comb);

                //First  Connection

                #region Outer 1

                //Create the Outer Connectors of Combination
                ActiveConnectorStub con_comunOut_01_src = new ActiveConnectorStub()
                { Index = 1, Project = Project, Id = "Cyvofen_Id_Test_AP1-C1", Test_IsCombinationConnector = false, BindIndex = 1, Connected = true, Net = 1, Data_Type = "testType", TestIsSource = true, Has_Source = true, TestHardwareType = ConnectorHardwareTyp.B_HARDWARE };
                // Owner chain runs from active port 1 to passive port 1 to a passive device. Every
                // source in this test is given a PassiveDeviceStub at the end of its chain, and
                // every sink an IdItemStub.
                con_comunOut_01_src.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new PassiveDeviceStub(0)));
                // Adds the connector to the main project's list. The empty TestPairing on its base
                // entry below means it names no pairing partner.
                Project.Test_Get.Test_ActiveConnector.TestAll.Add(con_comunOut_01_src);


                //Bases the ActiveConnector
                Project.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = con_comunOut_01_src.Id, TestPairing = String.Empty });


                // Sink of net 1, the first outer connection. Its NO_HARDWARE type leaves the
                // B_HARDWARE source as the only hardware-typed end on this net.
                ActiveConnectorStub con_comunOut_01_sink = new ActiveConnectorStub()
                { Index = 2, Project = Project, Id = "Cyvofen_Id_Test_AP2-C1", ConnectorLink = 7, Test_IsCombinationConnector = false, BindIndex = 2, Connected = true, Net = 1, Data_Type = "testType", TestIsSource = false, Has_Source = true, TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE };
                con_comunOut_01_sink.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub()));
                Project.Test_Get.Test_ActiveConnector.TestAll.Add(con_comunOut_01_sink);


                //Bases the ActiveConnector
                Project.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = con_comunOut_01_sink.Id, TestPairing = String.Empty });

                #endregion

                #region Internal 1

                // Source of internal net 2 with A_HARDWARE, the counterpart to the B_HARDWARE
                // outer source of net 1.
                ActiveConnectorStub con_innen_01_src = new ActiveConnectorStub()
                { Index = 1, Project = Project, Id = "Cyvofen_Id_Test__Instanz1Source2", Test_IsCombinationConnector = false, BindIndex = 1, Connected = true, Net = 2, Data_Type = "testType", TestIsSource = true, Has_Source = true, TestHardwareType = ConnectorHardwareTyp.A_HARDWARE };
                con_innen_01_src.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3, new PassiveDeviceStub(0)));
                Project.Test_Get.Test_ActiveConnector.TestAll.Add(con_innen_01_src);


                //Bases the ActiveConnector
                Project.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = con_innen_01_src.Id, TestPairing = String.Empty });


                // Index 5 and ConnectorLink 10 recur on the second internal sink. The two internal
                // sinks differ only in Id, Net (2 vs 4), BindIndex (2 vs 3) and owner port.
                ActiveConnectorStub con_innen_01_Sink = new ActiveConnectorStub(){ Index = 5, Project = Project, Id = "Cyvofen_Id_Test_Instanz1Connector2", ConnectorLink = 10, Test_IsCombinationConnector = false, BindIndex = 2, Connected = true, Net = 2, Data_Type = "testType", TestIsSource = false, Has_Source = true, TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE };
                // Source and sink of net 2 both hang off active port 3, which is also the second
                // port index the main project lists for the combination.
                con_innen_01_Sink.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3, new IdItemStub()));
                Project.Test_Get.Test_ActiveConnector.TestAll.Add(con_innen_01_Sink);


                //Bases the ActiveConnector
                Project.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = con_innen_01_Sink.Id, TestPairing = String.Empty });

                #endregion

                //Second Connection swap Output/Input

                #region Outer 2

                ActiveConnectorStub con_comunOut_02_src = new ActiveConnectorStub()
                { Index = 3, Project = Project, Id = "Cyvofen_Id_Test_AP1-C1", Test_IsCombinationConnector = false, BindIndex = 1, Connected = true, Net = 3, Data_Type = "testType", TestIsSource = true, Has_Source = true, TestHardwareType = ConnectorHardwareTyp.A_HARDWARE };
                // This outer source reuses the Id of con_comunOut_01_src. The main project
                // therefore holds two connectors and two base entries under one Id, on nets 1 and
                // 3, with hardware types B and A.
                con_comunOut_02_src.Test_MyOwner = new ActivePortStub(4, new PassivePortStub(4, new PassiveDeviceStub(0)));
                Project.Test_Get.Test_ActiveConnector.TestAll.Add(con_comunOut_02_src);
                
                //Bases the ActiveConnector
                Project.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = con_comunOut_02_src.Id, TestPairing = String.Empty });


                // Sink of net 3. It repeats ConnectorLink 7 from the net 1 sink but has its own Id
                // and BindIndex 3.
                ActiveConnectorStub con_comunOut_02_sink = new ActiveConnectorStub()
                { Index = 4, Project = Project, Id = "Cyvofen_Id_Test_Instanz2Connector1", ConnectorLink = 7, Test_IsCombinationConnector = false, BindIndex = 3, Connected = true, Net = 3, Data_Type = "testType", TestIsSource = false, Has_Source = true, TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE };
                con_comunOut_02_sink.Test_MyOwner = new ActivePortStub(5, new PassivePortStub(5, new IdItemStub()));
                Project.Test_Get.Test_ActiveConnector.TestAll.Add(con_comunOut_02_sink);
                
                //Bases the ActiveConnector
                Project.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = con_comunOut_02_sink.Id, TestPairing = String.Empty });

                #endregion

                #region Internal2

                // Source of internal net 4 uses B_HARDWARE, mirroring net 2's A_HARDWARE, which
                // completes the swap of the two hardware types between the connections.
                ActiveConnectorStub con_innen_02_src = new ActiveConnectorStub()
                { Index = 1, Project = Project, Id = "Cyvofen_Id_Test__Instanz2Source2", Test_IsCombinationConnector = false, BindIndex = 1, Connected = true, Net = 4, Data_Type = "testType", TestIsSource = true, Has_Source = true, TestHardwareType = ConnectorHardwareTyp.B_HARDWARE };
                con_innen_02_src.Test_MyOwner = new ActivePortStub(6, new PassivePortStub(6, new PassiveDeviceStub(0)));
                Project.Test_Get.Test_ActiveConnector.TestAll.Add(con_innen_02_src);

                //Bases the ActiveConnector
                Project.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = con_innen_02_src.Id, TestPairing = String.Empty });


                ActiveConnectorStub con_innen_02_sink = new ActiveConnectorStub()
                { Index = 5, Project = Project, Id = "Cyvofen_Id_Test_Instanz2Connector2", ConnectorLink = 10, Test_IsCombinationConnector = false, BindIndex = 3, Connected = true, Net = 4, Data_Type = "testType", TestIsSource = false, Has_Source = true, TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE };
                // Owned by active port 7, the same port number given to the combination connector
                // con_comCon_01_k01 below.
                con_innen_02_sink.Test_MyOwner = new ActivePortStub(7, new PassivePortStub(7, new IdItemStub()));
                Project.Test_Get.Test_ActiveConnector.TestAll.Add(con_innen_02_sink);

                //Bases the ActiveConnector
                Project.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = con_innen_02_sink.Id, TestPairing = String.Empty });

                #endregion

                // Lookup the main project uses to find the active ports of "TestCombination". The
                // stub ports carry only an Index, 2 and 3 here.
                Project.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new List<iActivePort>(){
                    new ActivePortStub() { Index = 2 }, new ActivePortStub() { Index = 3 }
                });

                #region ConnectorCombination

                // First tested connector, a combination connector acting as source. It is not
                // connected and its Net is left unset, so it is described only by its combination
                // flag and NO_HARDWARE type.
                ActiveConnectorStub con_comCon_01_k01 = new ActiveConnectorStub()
                { Index = 1, Project = combi_00, Id = "Cyvofen_Id_Test_InCombination_CombinationConnector", Test_IsCombinationConnector = true, BindIndex = 1, Connected = false, Data_Type = "testType", TestIsSource = true, Has_Source = true, TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE };
                con_comCon_01_k01.Test_MyOwner = new ActivePortStub(7, new PassivePortStub(7, new PassiveDeviceStub(0)));
                combi_00.Test_Get.Test_ActiveConnector.TestAll.Add(con_comCon_01_k01);
                
                //Bases the ActiveConnector
                combi_00.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = con_comCon_01_k01.Id, TestPairing = String.Empty });


                // Second tested connector, a NEED_HARDWARE sink that is unconnected and has
                // Has_Source false, so it has no source of its own yet.
                ActiveConnectorStub con_comCon_01_con02 = new ActiveConnectorStub()
                { Index = 2, Project = combi_00, Id = "Cyvofen_Id_Test_InCombination_NeedHardwareSink", Test_IsCombinationConnector = false, BindIndex = 2, Connected = false, Data_Type = "testType", TestIsSource = false, Has_Source = false, TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE };
                con_comCon_01_con02.Test_MyOwner = new ActivePortStub(8, new PassivePortStub(8, new IdItemStub()));
                combi_00.Test_Get.Test_ActiveConnector.TestAll.Add(con_comCon_01_con02);
               
                //Bases the ActiveConnector
                combi_00.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = con_comCon_01_con02.Id, TestPairing = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair" });


                // Partner of con_comCon_01_con02; the two base entries name each other's Id in
                // TestPairing, forming a mutual pair. Unlike con02, this partner is connected on
                // net 1 and has a source.
                ActiveConnectorStub con_comCon_01_con03 = new ActiveConnectorStub()
                { Index = 3, Project = combi_00, Id = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair", Test_IsCombinationConnector = false, BindIndex = 2, Connected = true, Net = 1, Data_Type = "testType", TestIsSource = false, Has_Source = true, TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE };
                con_comCon_01_con03.Test_MyOwner = new ActivePortStub(9, new PassivePortStub(9, new IdItemStub()));
                combi_00.Test_Get.Test_ActiveConnector.TestAll.Add(con_comCon_01_con03);
               
                //Bases the ActiveConnector
                combi_00.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = con_comCon_01_con03.Id, TestPairing = "Cyvofen_Id_Test_InCombination_NeedHardwareSink" });

                // Second combination connector, connected on net 1 like the pair partner. Inside
                // the combination, net 1 therefore joins this connector to the NEED_HARDWARE
                // partner.
                ActiveConnectorStub con_comCon_01_con04 = new ActiveConnectorStub()
                { Index = 4, Project = combi_00, Id = "Cyvofen_Id_Test_InCombination_CombinationConnectorToPair", Test_IsCombinationConnector = true, BindIndex = 3, Connected = true, Net = 1, Data_Type = "testType", TestIsSource = true, Has_Source = true, TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE };
                con_comCon_01_con04.Test_MyOwner = new ActivePortStub(10, new PassivePortStub(10, new PassiveDeviceStub(0)));
                combi_00.Test_Get.Test_ActiveConnector.TestAll.Add(con_comCon_01_con04);
               
                //Bases the ActiveConnector
                combi_00.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = con_comCon_01_con04.Id, TestPairing = String.Empty });


                #endregion

                // The combination project's own port lookup returns only index 2, whereas the main
                // project's returns 2 and 3.
                combi_00.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new List<iActivePort>(){
                    new ActivePortStub() { Index = 2 } });

                // Filled by IsConnectionAllowed through the out parameter. The asserts below check
                // only the returned bool and never read it.
                string errorInfo;
                // First direction: the combination connector is the first argument and the
                // NEED_HARDWARE sink the second.
                bool isAllowed = LogicDecision.IsConnectionAllowed(con_comCon_01_k01, con_comCon_01_con02,out errorInfo);
                NUnit.Framework.Assert.IsTrue(isAllowed, "Connection   erlaubt   A/B hardware");

                // Same pair with the arguments swapped, so the test expects the result not to
                // depend on argument order.
                isAllowed = LogicDecision.IsConnectionAllowed(con_comCon_01_con02, con_comCon_01_k01, out errorInfo);
                NUnit.Framework.Assert.IsTrue(isAllowed, "Connection    erlaubt   A/B hardware");

            }
        }

    }
}
