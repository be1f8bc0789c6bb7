/*
 * Builds a stubbed main project holding two instances of one combination project and checks that
 * IsConnectionAllowed refuses to join a B_HARDWARE source to a NEED_HARDWARE connector, in both
 * argument orders. Main-project connectors are linked by equal Net numbers and by mutual pairing
 * entries in the base object provider. Together they form a chain from a second B_HARDWARE source,
 * through both combination instances and a NEED_HARDWARE pair between them, back to the pair that
 * holds the target connector. Inside the combination, a NEED_HARDWARE pair joins its two
 * combination connectors. All stubs must be filled before the calls at the end.
 */
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using System.Collections.Generic;

namespace Cyvofen.Fmsc
{
  public static partial class LogicDecision
  {
    private partial class Test_LogicDecision_IsConnectionAllowed
    {
      /// <summary>
      /// Each connector is registered in two places: the project's Test_Get active-connector list
      /// and a BaseConnectorStub in the base object provider. The BaseConnectorStub's TestId
      /// matches the connector Id, and its TestPairing names the partner of a pair.
      /// </summary>
      [NUnit.Framework.Test]
      public void Test_CombinationInnenVerbundenZweiMitHardwarePairUndZweiterInstanzUndNeedHardwarePairInnen()
      {

        // The combination project's Owner is the main project, and its Name, "TestCombination", is
        // the key reused below for the passive combination and the combination port lookups.
        MainProjectStub mainProject= new MainProjectStub();
        CombinationProjectStub testCombinationProject = new CombinationProjectStub() { Owner= mainProject, Name = "TestCombination" };
        mainProject.TestCombinationProjects.Add(testCombinationProject);
        // Each project gets its own provider, so the TestBaseList additions below go to the
        // project that owns the connector.
        mainProject.Test_BaseObjectProvider = new BaseObjectProviderStub();
        testCombinationProject.Test_BaseObjectProvider = new BaseObjectProviderStub();
        PassiveCombinationStub testPassiveCombination = new PassiveCombinationStub { Name = "TestCombination" };
        // Keys 3 and 4 equal the BindIndex of the first and second combination instance's
        // connectors, so both ports map to the same passive combination.
        mainProject.Test_Get.TestPassiveCombination.TestOfActivePort.Add(3,testPassiveCombination);
        mainProject.Test_Get.TestPassiveCombination.TestOfActivePort.Add(4, testPassiveCombination);

        // Unconnected B_HARDWARE source on BindIndex 1; it is the first argument of the calls
        // under test.
        ActiveConnectorStub testSourceConnectorAnAppModul = new ActiveConnectorStub {Index=1, Project=mainProject,Id= "Cyvofen_Id_Test_sourceConnectorAnAppModul",Test_IsCombinationConnector = false ,BindIndex = 1, Connected= false, Data_Type="testType" ,TestIsSource=true, Has_Source = true ,TestHardwareType = ConnectorHardwareTyp.B_HARDWARE };
        // PassiveDeviceStub(0) stands as the owner of the passive port here, while most other
        // connectors in this test get an IdItemStub.
        testSourceConnectorAnAppModul.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new PassiveDeviceStub(0)));
        mainProject.Test_Get.Test_ActiveConnector.TestAll.Add(testSourceConnectorAnAppModul);
        mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId= "Cyvofen_Id_Test_sourceConnectorAnAppModul", TestPairing=string.Empty });

        // Unconnected NEED_HARDWARE sink; its pairing entry names appModulCon2, which shares
        // BindIndex 2.
        ActiveConnectorStub testAppModulCon1 = new ActiveConnectorStub {Index =2,Project=mainProject, Id="Cyvofen_Id_Test_appModulCon1", Test_IsCombinationConnector = false, BindIndex=2, Connected=false ,Data_Type = "testType" ,TestIsSource = false ,Has_Source = false ,TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE };
        testAppModulCon1.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub()));
        mainProject.Test_Get.Test_ActiveConnector.TestAll.Add(testAppModulCon1);
        // The pairing entries of appModulCon1 and appModulCon2 name each other, which makes the
        // two connectors one pair.
        mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId="Cyvofen_Id_Test_appModulCon1", TestPairing= "Cyvofen_Id_Test_appModulCon2" });

        // Net 2 joins this paired connector to the first combination instance's link-7 connector
        // below, so appModulCon1 sits at the end of the chain.
        ActiveConnectorStub testAppModulCon2 = new ActiveConnectorStub {Index=3,Project=mainProject, Id= "Cyvofen_Id_Test_appModulCon2",Test_IsCombinationConnector = false,BindIndex=2, Connected= true, Net=2, Data_Type="testType",TestIsSource = false,Has_Source = false,TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE };
        testAppModulCon2.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(3, new IdItemStub()));
        mainProject.Test_Get.Test_ActiveConnector.TestAll.Add(testAppModulCon2);
        mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId="Cyvofen_Id_Test_appModulCon2", TestPairing= "Cyvofen_Id_Test_appModulCon1" });
          

        // First instance (BindIndex 3): ConnectorLink 7 equals the passive port index of the inner
        // CombinationConnector, and Net 2 ties it to appModulCon2.
        ActiveConnectorStub testcombinationConnectorInstanz1 = new ActiveConnectorStub {Index = 4,Project=mainProject, Id="Cyvofen_Id_Test_combinationConnectorInstanz1", ConnectorLink=7,Test_IsCombinationConnector = false,BindIndex = 3, Connected = true ,Net=2 , Data_Type="testType" ,TestIsSource = false ,Has_Source = false ,TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE };
        testcombinationConnectorInstanz1.Test_MyOwner = new ActivePortStub(4, new PassivePortStub(4, new IdItemStub()));
        mainProject.Test_Get.Test_ActiveConnector.TestAll.Add(testcombinationConnectorInstanz1);
        mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId="Cyvofen_Id_Test_combinationConnectorInstanz1", TestPairing= string.Empty });

        // First instance's ConnectorLink 9 side (matching the inner CombinationConnectorToPair's
        // passive port 9), on Net 3 with appModul2Con1. No Test_MyOwner is set for this connector.
        ActiveConnectorStub testcombinationConnector2Instanz1 = new ActiveConnectorStub {Index =5,Project=mainProject, Id= "Cyvofen_Id_TestcombinationConnector2Instanz1",ConnectorLink=9, Test_IsCombinationConnector = false,BindIndex=3, Connected= true, Net=3 , Data_Type="testType",TestIsSource = false,Has_Source = false,TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE};
        mainProject.Test_Get.Test_ActiveConnector.TestAll.Add(testcombinationConnector2Instanz1);
        mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId ="Cyvofen_Id_Test_combinationConnector2Instanz1", TestPairing =string.Empty });

        // Second NEED_HARDWARE pair on BindIndex 5; Net 3 joins it to the first instance and its
        // partner continues on Net 4.
        ActiveConnectorStub testappModul2Con1 = new ActiveConnectorStub {Index = 6,Project=mainProject, Id="Cyvofen_Id_Test_appModul2Con1",Test_IsCombinationConnector = false,BindIndex=5, Connected= true, Net=3 , Data_Type= "testType",TestIsSource = false,Has_Source = false,TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE };
        testappModul2Con1.Test_MyOwner = new ActivePortStub(6, new PassivePortStub(6, new IdItemStub()));
        mainProject.Test_Get.Test_ActiveConnector.TestAll.Add(testappModul2Con1);
        mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId="Cyvofen_Id_Test_appModul2Con1", TestPairing ="Cyvofen_Id_Test_appModul2Con2" });

        // Net 4 joins this partner to the second instance's link-7 connector.
        ActiveConnectorStub testappModul2Con2 = new ActiveConnectorStub {Index =7,Project=mainProject, Id= "Cyvofen_Id_Test_appModul2Con2",Test_IsCombinationConnector = false,BindIndex=5, Connected=true ,Net=4, Data_Type="testType",TestIsSource = false,Has_Source = false,TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE};
        testappModul2Con2.Test_MyOwner = new ActivePortStub(7, new PassivePortStub(7, new IdItemStub()));
        mainProject.Test_Get.Test_ActiveConnector.TestAll.Add(testappModul2Con2);
        mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId="Cyvofen_Id_Test_appModul2Con2", TestPairing="Cyvofen_Id_Test_appModul2Con1" });

          
        // Second instance (BindIndex 4) link-7 connector on Net 4, mirroring the first instance's
        // link-7 side.
        ActiveConnectorStub testcombinationConnectorInstanz2 = new ActiveConnectorStub {Index=8,Project=mainProject, Id="Cyvofen_Id_Test_combinationConnectorInstanz2", ConnectorLink = 7,Test_IsCombinationConnector = false,BindIndex = 4, Connected = true, Net=4 , Data_Type="testType",TestIsSource = false,Has_Source = false,TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE};
        testcombinationConnectorInstanz2.Test_MyOwner = new ActivePortStub(8, new PassivePortStub(8, new IdItemStub()));
        mainProject.Test_Get.Test_ActiveConnector.TestAll.Add(testcombinationConnectorInstanz2);
        mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId="Cyvofen_Id_Test_combinationConnectorInstanz2", TestPairing= string.Empty });

        // Second instance link-9 connector on Net 5 together with sourceConnector2; Has_Source is
        // true here, unlike the first instance's connectors.
        ActiveConnectorStub testcombinationConnector2Instanz2 = new ActiveConnectorStub {Index =9,Project=mainProject, Id= "Cyvofen_Id_TestcombinationConnector2Instanz2" ,ConnectorLink = 9,Test_IsCombinationConnector = false,BindIndex=4, Connected= true, Net=5 , Data_Type="testType" ,TestIsSource = false ,Has_Source = true ,TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE };
        testcombinationConnector2Instanz2.Test_MyOwner = new ActivePortStub(9, new PassivePortStub(9, new IdItemStub()));
        mainProject.Test_Get.Test_ActiveConnector.TestAll.Add(testcombinationConnector2Instanz2);
        mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId="Cyvofen_Id_Test_combinationConnector2Instanz2", TestPairing= string.Empty });

        // Already connected B_HARDWARE source at the far end of the chain: Net 5, through instance
        // 2, the appModul2 pair, instance 1, to appModulCon2 and its partner appModulCon1.
        ActiveConnectorStub testsourceConnector2 = new ActiveConnectorStub {Index =10,Project=mainProject, Id= "Cyvofen_Id_Test_sourceConnector2",Test_IsCombinationConnector = false,BindIndex=4, Connected=true ,Net=5 , Data_Type="testType" ,TestIsSource = true,Has_Source = true,TestHardwareType = ConnectorHardwareTyp.B_HARDWARE };
        testsourceConnector2.Test_MyOwner = new ActivePortStub(10, new PassivePortStub(10, new PassiveDeviceStub(0)));
        mainProject.Test_Get.Test_ActiveConnector.TestAll.Add(testsourceConnector2);
        mainProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId="Cyvofen_Id_Test_sourceConnector2", TestPairing= string.Empty });

        // Lists the main project's ports for the "TestCombination" instances as indices 3 and 4,
        // the same values used as passive-combination keys above.
        mainProject.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new List<iActivePort>() { new ActivePortStub() { Index=3},new ActivePortStub() { Index = 4} });


        // Inner combination connector on Net 6; it is reached from outside through ConnectorLink
        // 7, since its passive port index is 7.
        ActiveConnectorStub testCombinationConnector = new ActiveConnectorStub {Index=1, Project=testCombinationProject,Id= "Cyvofen_Id_Test_InCombination_CombinationConnector" ,Test_IsCombinationConnector = true, BindIndex=1, Connected= true, Net=6 , Data_Type= "testType",TestIsSource = true, Has_Source = true ,TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE};
        testCombinationConnector.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(7, new IdItemStub()));
        testCombinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(testCombinationConnector);
        testCombinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId="Cyvofen_Id_Test_InCombination_CombinationConnector", TestPairing= string.Empty  });
        // Registered for binding lookup and its passive port for index lookup; the cast holds
        // because Test_MyOwner was just built with a PassivePortStub owner.
        testCombinationProject.Test_Get.Test_ActivePortGet.TestByBinding.Add(testCombinationConnector.MyOwner);
        testCombinationProject.Test_Get.Test_PassivePort.Test_ByIndex.Add((PassivePortStub)testCombinationConnector.MyOwner.Owner);

        // NEED_HARDWARE sink inside the combination on Net 6, with the link-7 combination
        // connector; it is paired with NeedHardwareSinkPair.
        ActiveConnectorStub testNeedHardwareSink = new ActiveConnectorStub {Index=2,Project=testCombinationProject, Id = "Cyvofen_Id_Test_InCombination_NeedHardwareSink" ,Test_IsCombinationConnector = false, BindIndex=2, Connected= true, Net=6 , Data_Type="testType" ,TestIsSource = false ,Has_Source = true ,TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE};
        testNeedHardwareSink.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new IdItemStub()));
        testCombinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(testNeedHardwareSink);
        testCombinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId="Cyvofen_Id_Test_InCombination_NeedHardwareSink", TestPairing="Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair" });

        // Partner of the inner sink, on Net 5 with the link-9 combination connector, so each
        // instance carries a hardware pair between its two outer sides.
        ActiveConnectorStub testNeedHardwareSinkPair = new ActiveConnectorStub {Index =3,Project=testCombinationProject, Id = "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair",Test_IsCombinationConnector = false,BindIndex=2, Connected= true, Net=5, Data_Type= "testType",TestIsSource = false,Has_Source = true ,TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE};
        testNeedHardwareSinkPair.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new IdItemStub()));
        testCombinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(testNeedHardwareSinkPair);
        testCombinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId="Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair", TestPairing="Cyvofen_Id_Test_InCombination_NeedHardwareSink" });

        // Inner combination connector for ConnectorLink 9 (passive port index 9), on Net 5 with
        // the inner pair partner.
        ActiveConnectorStub testCombinationConnectorToPair = new ActiveConnectorStub {Index =4,Project=testCombinationProject, Id = "Cyvofen_Id_Test_InCombination_CombinationConnectorToPair", Test_IsCombinationConnector = true, BindIndex=3, Connected= true ,Net=5 , Data_Type="testType" ,TestIsSource = true,Has_Source = true ,TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE };
        testCombinationConnectorToPair.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(9, new IdItemStub()));
        testCombinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(testCombinationConnectorToPair);
        testCombinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId="Cyvofen_Id_Test_InCombination_CombinationConnectorToPair", TestPairing= string.Empty });
        testCombinationProject.Test_Get.Test_ActivePortGet.TestByBinding.Add(testCombinationConnectorToPair.MyOwner);
        testCombinationProject.Test_Get.Test_PassivePort.Test_ByIndex.Add((PassivePortStub)testCombinationConnectorToPair.MyOwner.Owner);

        // Inside the combination project the "TestCombination" lookup returns one port with Index
        // 2.
        testCombinationProject.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new List<iActivePort>() { new ActivePortStub() { Index = 2 } });


        string errorMessages;
        // Expected false: appModulCon1 already has sourceConnector2 as a B_HARDWARE source through
        // the chain, the B/B case named in the assert message.
        bool isAllowed = IsConnectionAllowed(testSourceConnectorAnAppModul, testAppModulCon1, out errorMessages);
        NUnit.Framework.Assert.IsFalse(isAllowed, "Connection nicht  erlaubt   B/B hardware");
        // The same check with the arguments swapped must also refuse, so the result does not
        // depend on which end is passed first.
        isAllowed = IsConnectionAllowed(testAppModulCon1, testSourceConnectorAnAppModul, out errorMessages);
        NUnit.Framework.Assert.IsFalse(isAllowed, "Connection  nicht erlaubt   B/B hardware");
      }

    }

  }
}
