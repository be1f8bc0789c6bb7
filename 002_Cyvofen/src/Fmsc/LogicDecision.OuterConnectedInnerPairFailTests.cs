/*
 * Two NUnit tests build a small two-level model by hand and require
 * LogicDecision.IsConnectionAllowed to return false when an unconnected combination connector is
 * joined to a NEED_HARDWARE connector that has a pair partner. A main project owns four connectors
 * on nets 1 and 5, two of them B_HARDWARE sources. A combination project named TestCombination is
 * registered with the main project and owns four more connectors, including a mutually paired
 * couple. Each connector also gets a BaseConnectorStub in the provider of its own project, and
 * that entry carries its pairing Id. The two tests set up the same connectors, differ in some
 * BindIndex and owning-port numbers on the combination side, and both call the method in both
 * argument orders.
 */
using System;
using System.Collections.Generic;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;

namespace Cyvofen.Fmsc
{
    public static partial class LogicDecision
    {

        partial class Test_LogicDecision_IsConnectionAllowed
        {
            /// <summary>
            /// Case Pair3: the combination connectors keep BindIndex 1 and 3, which do not equal
            /// the ConnectorLink values 7 and 9 on the main side. The paired connectors are owned
            /// by ports 8 and 10.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_CombinationAußenVerbundenUndNeedHardwareInnenMitPair3Fail()
            {
                // The main project and the combination project are the two roots. Every connector
                // created below is attached to one of them through its Project property, cast to
                // IProjectCore.
                LogicDecision.Test_LogicDecision_IsConnectionAllowed.MainProjectStub mainProjectStub = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.MainProjectStub();
                LogicDecision.Test_LogicDecision_IsConnectionAllowed.CombinationProjectStub combinationProjectStub = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.CombinationProjectStub();
                // The combination project is linked in both directions: its Owner is the main
                // project, and the main project lists it in TestCombinationProjects. The model can
                // therefore be walked from either project to the other.
                combinationProjectStub.Owner = mainProjectStub;
                // The name TestCombination is reused as the passive combination's Name and as the
                // key under which the combination's active ports are registered further down. The
                // three values are set to the same string.
                combinationProjectStub.Name = "TestCombination";
                mainProjectStub.TestCombinationProjects.Add(combinationProjectStub);
                // Each project gets its own BaseObjectProviderStub. Every BaseConnectorStub below
                // goes into the provider of the project that owns the matching connector, so
                // combination-side pairing entries stay apart from the main project's entries.
                mainProjectStub.Test_BaseObjectProvider = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.BaseObjectProviderStub();
                combinationProjectStub.Test_BaseObjectProvider = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.BaseObjectProviderStub();
                LogicDecision.Test_LogicDecision_IsConnectionAllowed.PassiveCombinationStub passiveCombinationStub = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.PassiveCombinationStub();
                passiveCombinationStub.Name = "TestCombination";
                // The passive combination is stored under active port key 2. That is the same
                // value as the BindIndex of the two main-project connectors that carry a
                // ConnectorLink.
                mainProjectStub.Test_Get.TestPassiveCombination.TestOfActivePort.Add(2, passiveCombinationStub);
                // First main-project connector: a connected B_HARDWARE source on net 1. Its owner
                // chain ends in a PassiveDeviceStub rather than an IdItemStub, as does the chain
                // of the other B_HARDWARE connector.
                LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub activeConnectorStub = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub();
                activeConnectorStub.Index = 1;
                activeConnectorStub.Project = (IProjectCore)mainProjectStub;
                activeConnectorStub.Id = "Cyvofen_Id_Test_AP1-C1";
                activeConnectorStub.Test_IsCombinationConnector = false;
                activeConnectorStub.BindIndex = 1;
                activeConnectorStub.Connected = true;
                activeConnectorStub.Net = 1;
                // Every connector in both tests uses the Data_Type testType, so the two connectors
                // under test never differ in data type.
                activeConnectorStub.Data_Type = "testType";
                activeConnectorStub.TestIsSource = true;
                activeConnectorStub.Has_Source = true;
                activeConnectorStub.TestHardwareType = ConnectorHardwareTyp.B_HARDWARE;
                // Test_MyOwner is built as an active port wrapping a passive port wrapping an
                // item. Both port stubs receive the same number here, and the other two-argument
                // owner chains follow the same pattern.
                activeConnectorStub.Test_MyOwner = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActivePortStub(1, new LogicDecision.Test_LogicDecision_IsConnectionAllowed.PassivePortStub(1, (iId_Item)new LogicDecision.Test_LogicDecision_IsConnectionAllowed.PassiveDeviceStub(0)));
                mainProjectStub.Test_Get.Test_ActiveConnector.TestAll.Add(activeConnectorStub);
                // The matching base entry has an empty TestPairing, so this connector has no pair
                // partner. Only the two AP4 connectors of the combination project are given
                // non-empty pairing Ids, in both tests.
                mainProjectStub.Test_BaseObjectProvider.TestBaseList.Add(new LogicDecision.Test_LogicDecision_IsConnectionAllowed.BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP1-C1",
                    TestPairing = string.Empty
                });
                // Second main-project connector: it is also on net 1 and bound to index 2, is not
                // a source but has one, and has NO_HARDWARE. Its ConnectorLink of 7 equals the
                // port number in the owner chain of activeConnectorStub4, the first connector
                // under test.
                LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub activeConnectorStub1 = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub();
                activeConnectorStub1.Index = 2;
                activeConnectorStub1.Project = (IProjectCore)mainProjectStub;
                activeConnectorStub1.Id = "Cyvofen_Id_Test_AP2-C1";
                activeConnectorStub1.ConnectorLink = 7;
                activeConnectorStub1.Test_IsCombinationConnector = false;
                activeConnectorStub1.BindIndex = 2;
                activeConnectorStub1.Connected = true;
                activeConnectorStub1.Net = 1;
                activeConnectorStub1.Data_Type = "testType";
                activeConnectorStub1.TestIsSource = false;
                activeConnectorStub1.Has_Source = true;
                activeConnectorStub1.TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE;
                activeConnectorStub1.Test_MyOwner = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActivePortStub(2, new LogicDecision.Test_LogicDecision_IsConnectionAllowed.PassivePortStub(2, (iId_Item)new LogicDecision.Test_LogicDecision_IsConnectionAllowed.IdItemStub()));
                mainProjectStub.Test_Get.Test_ActiveConnector.TestAll.Add(activeConnectorStub1);
                mainProjectStub.Test_BaseObjectProvider.TestBaseList.Add(new LogicDecision.Test_LogicDecision_IsConnectionAllowed.BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP2-C1",
                    TestPairing = string.Empty
                });
                // Third main-project connector: same shape as the second, but on net 5. Its
                // ConnectorLink of 9 equals the port number owning activeConnectorStub7, the
                // combination connector that is connected on net 2.
                LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub activeConnectorStub2 = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub();
                activeConnectorStub2.Index = 3;
                activeConnectorStub2.Project = (IProjectCore)mainProjectStub;
                activeConnectorStub2.Id = "Cyvofen_Id_Test_AP2-CombiCon2";
                activeConnectorStub2.ConnectorLink = 9;
                activeConnectorStub2.Test_IsCombinationConnector = false;
                activeConnectorStub2.BindIndex = 2;
                // Net 5 is distinct from net 1, so the two linked main-project connectors sit on
                // different outer nets, each with its own B_HARDWARE source.
                activeConnectorStub2.Net = 5;
                activeConnectorStub2.Connected = true;
                activeConnectorStub2.Data_Type = "testType";
                activeConnectorStub2.TestIsSource = false;
                activeConnectorStub2.Has_Source = true;
                activeConnectorStub2.TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE;
                activeConnectorStub2.Test_MyOwner = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActivePortStub(3, new LogicDecision.Test_LogicDecision_IsConnectionAllowed.PassivePortStub(3, (iId_Item)new LogicDecision.Test_LogicDecision_IsConnectionAllowed.IdItemStub()));
                mainProjectStub.Test_Get.Test_ActiveConnector.TestAll.Add(activeConnectorStub2);
                mainProjectStub.Test_BaseObjectProvider.TestBaseList.Add(new LogicDecision.Test_LogicDecision_IsConnectionAllowed.BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP2-CombiCon2",
                    TestPairing = string.Empty
                });
                // Fourth main-project connector: a B_HARDWARE source on net 5, giving that net a
                // hardware source just as the first connector does for net 1. Its ConnectorLink of
                // -1 equals neither 7 nor 9, so it matches no combination-side port number.
                LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub activeConnectorStub3 = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub();
                activeConnectorStub3.Index = 4;
                activeConnectorStub3.Project = (IProjectCore)mainProjectStub;
                activeConnectorStub3.Id = "Cyvofen_Id_Test_AP2-CombiCon2";
                activeConnectorStub3.ConnectorLink = -1;
                activeConnectorStub3.Test_IsCombinationConnector = false;
                activeConnectorStub3.BindIndex = 3;
                activeConnectorStub3.Net = 5;
                activeConnectorStub3.Connected = true;
                activeConnectorStub3.Data_Type = "testType";
                activeConnectorStub3.TestIsSource = true;
                activeConnectorStub3.Has_Source = true;
                activeConnectorStub3.TestHardwareType = ConnectorHardwareTyp.B_HARDWARE;
                activeConnectorStub3.Test_MyOwner = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActivePortStub(4, new LogicDecision.Test_LogicDecision_IsConnectionAllowed.PassivePortStub(4, (iId_Item)new LogicDecision.Test_LogicDecision_IsConnectionAllowed.PassiveDeviceStub(0)));
                mainProjectStub.Test_Get.Test_ActiveConnector.TestAll.Add(activeConnectorStub3);
                mainProjectStub.Test_BaseObjectProvider.TestBaseList.Add(new LogicDecision.Test_LogicDecision_IsConnectionAllowed.BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP2-C2",
                    TestPairing = string.Empty
                });
                // A bare ActivePortStub with Index 2 is created. It is then listed as the only
                // active port under the combination name TestCombination, which is the same index
                // 2 used as the passive combination's key.
                LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActivePortStub activePortStub = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActivePortStub()
                {
                    Index = 2
                };
                mainProjectStub.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new List<iActivePort>()
        {
          (iActivePort) activePortStub
        });
                // activeConnectorStub4 is the first connector under test. It is a combination
                // connector and a source with NO_HARDWARE, is not connected, and is owned by port
                // 7, the number that equals the ConnectorLink of the main connector on net 1.
                LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub activeConnectorStub4 = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub();
                activeConnectorStub4.Index = 1;
                activeConnectorStub4.Project = (IProjectCore)combinationProjectStub;
                activeConnectorStub4.Id = "Cyvofen_Id_TestC_AP3-C1";
                activeConnectorStub4.Test_IsCombinationConnector = true;
                activeConnectorStub4.BindIndex = 1;
                // Connected is false and no Net is assigned here. Apart from its
                // combination-connector flag, this connector therefore has no inner wiring.
                activeConnectorStub4.Connected = false;
                activeConnectorStub4.Data_Type = "testType";
                activeConnectorStub4.TestIsSource = true;
                activeConnectorStub4.Has_Source = true;
                activeConnectorStub4.TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE;
                activeConnectorStub4.Test_MyOwner = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActivePortStub(7, new LogicDecision.Test_LogicDecision_IsConnectionAllowed.PassivePortStub(7, (iId_Item)new LogicDecision.Test_LogicDecision_IsConnectionAllowed.IdItemStub()));
                combinationProjectStub.Test_Get.Test_ActiveConnector.TestAll.Add(activeConnectorStub4);
                combinationProjectStub.Test_BaseObjectProvider.TestBaseList.Add(new LogicDecision.Test_LogicDecision_IsConnectionAllowed.BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_TestC_AP3-C1",
                    TestPairing = string.Empty
                });
                // activeConnectorStub5 is the second connector under test. It is an ordinary
                // connector that is neither a source nor has one, is not connected, and is marked
                // NEED_HARDWARE.
                LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub activeConnectorStub5 = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub();
                activeConnectorStub5.Index = 2;
                activeConnectorStub5.Project = (IProjectCore)combinationProjectStub;
                activeConnectorStub5.Id = "Cyvofen_Id_TestC_AP4-C1";
                activeConnectorStub5.Test_IsCombinationConnector = false;
                activeConnectorStub5.BindIndex = 2;
                activeConnectorStub5.Connected = false;
                activeConnectorStub5.Data_Type = "testType";
                activeConnectorStub5.TestIsSource = false;
                activeConnectorStub5.Has_Source = false;
                activeConnectorStub5.TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE;
                activeConnectorStub5.Test_MyOwner = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActivePortStub(8, new LogicDecision.Test_LogicDecision_IsConnectionAllowed.PassivePortStub(8, (iId_Item)new LogicDecision.Test_LogicDecision_IsConnectionAllowed.IdItemStub()));
                combinationProjectStub.Test_Get.Test_ActiveConnector.TestAll.Add(activeConnectorStub5);
                // This base entry names activeConnectorStub6's Id as the pair, and
                // activeConnectorStub6's entry names this one back. The pairing is therefore
                // mutual.
                combinationProjectStub.Test_BaseObjectProvider.TestBaseList.Add(new LogicDecision.Test_LogicDecision_IsConnectionAllowed.BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_TestC_AP4-C1",
                    TestPairing = "Cyvofen_Id_TestC_AP4-C2"
                });
                // activeConnectorStub6 is the pair partner. It shares BindIndex 2 and
                // NEED_HARDWARE with activeConnectorStub5, but it is connected on net 2 and has a
                // source. One half of the pair is unwired and the other is already wired.
                LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub activeConnectorStub6 = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub();
                activeConnectorStub6.Index = 3;
                activeConnectorStub6.Project = (IProjectCore)combinationProjectStub;
                activeConnectorStub6.Id = "Cyvofen_Id_TestC_AP4-C2";
                activeConnectorStub6.Test_IsCombinationConnector = false;
                activeConnectorStub6.BindIndex = 2;
                activeConnectorStub6.Connected = true;
                activeConnectorStub6.Net = 2;
                activeConnectorStub6.Data_Type = "testType";
                activeConnectorStub6.TestIsSource = false;
                activeConnectorStub6.Has_Source = true;
                activeConnectorStub6.TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE;
                activeConnectorStub6.Test_MyOwner = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActivePortStub(10, new LogicDecision.Test_LogicDecision_IsConnectionAllowed.PassivePortStub(10, (iId_Item)new LogicDecision.Test_LogicDecision_IsConnectionAllowed.IdItemStub()));
                combinationProjectStub.Test_Get.Test_ActiveConnector.TestAll.Add(activeConnectorStub6);
                combinationProjectStub.Test_BaseObjectProvider.TestBaseList.Add(new LogicDecision.Test_LogicDecision_IsConnectionAllowed.BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_TestC_AP4-C2",
                    TestPairing = "Cyvofen_Id_TestC_AP4-C1"
                });
                // activeConnectorStub7 is a combination connector and a source on net 2, the same
                // net as the pair partner. Its owning port 9 equals the ConnectorLink of the main
                // connector on net 5, and that net holds a B_HARDWARE source.
                LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub activeConnectorStub7 = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub();
                activeConnectorStub7.Index = 4;
                activeConnectorStub7.Project = (IProjectCore)combinationProjectStub;
                activeConnectorStub7.Id = "Cyvofen_Id_TestC_AP5-C2";
                activeConnectorStub7.Test_IsCombinationConnector = true;
                activeConnectorStub7.BindIndex = 3;
                activeConnectorStub7.Connected = true;
                activeConnectorStub7.Net = 2;
                activeConnectorStub7.Data_Type = "testType";
                activeConnectorStub7.TestIsSource = true;
                activeConnectorStub7.Has_Source = true;
                activeConnectorStub7.TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE;
                activeConnectorStub7.Test_MyOwner = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActivePortStub()
                {
                    Test_Owner = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.PassivePortStub(9)
                };
                activeConnectorStub7.Test_MyOwner = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActivePortStub(9, new LogicDecision.Test_LogicDecision_IsConnectionAllowed.PassivePortStub(9, (iId_Item)new LogicDecision.Test_LogicDecision_IsConnectionAllowed.IdItemStub()));
                combinationProjectStub.Test_Get.Test_ActiveConnector.TestAll.Add(activeConnectorStub7);
                combinationProjectStub.Test_BaseObjectProvider.TestBaseList.Add(new LogicDecision.Test_LogicDecision_IsConnectionAllowed.BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_TestC_AP5-C2",
                    TestPairing = string.Empty
                });
                // The warning text is received but never inspected; only the boolean result is
                // asserted.
                string warning;
                // First order: the combination connector is the first argument and the
                // NEED_HARDWARE connector is the second. IsFalse lets the test pass only when the
                // method rejects the join.
                bool flag = LogicDecision.IsConnectionAllowed(activeConnectorStub4, activeConnectorStub5, out warning);
                NUnit.Framework.Assert.IsFalse(flag, "Connection Nicht erlaubt   B hardware");
                // The same two connectors are passed in swapped order, and the join must again be
                // rejected. A result that depends on argument order would fail here.
                flag = LogicDecision.IsConnectionAllowed(activeConnectorStub5, activeConnectorStub4, out warning);
                NUnit.Framework.Assert.IsFalse(flag, "Connection Nicht erlaubt   B hardware");
            }

            /// <summary>
            /// Case Pair4 repeats the Pair3 model with two kinds of change. The combination
            /// connectors get BindIndex 7 and 9, equal to the main side's ConnectorLink values and
            /// to their own owning port numbers. The paired connectors are owned by ports 6 and 8
            /// instead of 8 and 10. Rejection is still expected in both orders.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_CombinationAußenVerbundenUndNeedHardwareInnenMitPair4Fail()
            {
                // The project setup, the naming and the separate providers are identical to the
                // previous test, so both cases start from the same two-project structure.
                LogicDecision.Test_LogicDecision_IsConnectionAllowed.MainProjectStub mainProjectStub = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.MainProjectStub();
                LogicDecision.Test_LogicDecision_IsConnectionAllowed.CombinationProjectStub combinationProjectStub = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.CombinationProjectStub();
                combinationProjectStub.Owner = mainProjectStub;
                combinationProjectStub.Name = "TestCombination";
                mainProjectStub.TestCombinationProjects.Add(combinationProjectStub);
                mainProjectStub.Test_BaseObjectProvider = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.BaseObjectProviderStub();
                combinationProjectStub.Test_BaseObjectProvider = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.BaseObjectProviderStub();
                LogicDecision.Test_LogicDecision_IsConnectionAllowed.PassiveCombinationStub passiveCombinationStub = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.PassiveCombinationStub();
                passiveCombinationStub.Name = "TestCombination";
                // As before, the passive combination sits under key 2, matching the BindIndex of
                // the two linked main-project connectors.
                mainProjectStub.Test_Get.TestPassiveCombination.TestOfActivePort.Add(2, passiveCombinationStub);
                // The main-project side, from here through the fourth connector, repeats the
                // previous test exactly. Nets 1 and 5 each hold a B_HARDWARE source and one
                // connector linked by ConnectorLink 7 or 9.
                LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub activeConnectorStub = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub();
                activeConnectorStub.Index = 1;
                activeConnectorStub.Project = (IProjectCore)mainProjectStub;
                activeConnectorStub.Id = "Cyvofen_Id_Test_AP1-C1";
                activeConnectorStub.Test_IsCombinationConnector = false;
                activeConnectorStub.BindIndex = 1;
                activeConnectorStub.Connected = true;
                activeConnectorStub.Net = 1;
                activeConnectorStub.Data_Type = "testType";
                activeConnectorStub.TestIsSource = true;
                activeConnectorStub.Has_Source = true;
                activeConnectorStub.TestHardwareType = ConnectorHardwareTyp.B_HARDWARE;
                activeConnectorStub.Test_MyOwner = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActivePortStub(1, new LogicDecision.Test_LogicDecision_IsConnectionAllowed.PassivePortStub(1, (iId_Item)new LogicDecision.Test_LogicDecision_IsConnectionAllowed.PassiveDeviceStub(0)));
                mainProjectStub.Test_Get.Test_ActiveConnector.TestAll.Add(activeConnectorStub);
                mainProjectStub.Test_BaseObjectProvider.TestBaseList.Add(new LogicDecision.Test_LogicDecision_IsConnectionAllowed.BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP1-C1",
                    TestPairing = string.Empty
                });
                LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub activeConnectorStub1 = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub();
                activeConnectorStub1.Index = 2;
                activeConnectorStub1.Project = (IProjectCore)mainProjectStub;
                activeConnectorStub1.Id = "Cyvofen_Id_Test_AP2-C1";
                activeConnectorStub1.ConnectorLink = 7;
                activeConnectorStub1.Test_IsCombinationConnector = false;
                activeConnectorStub1.BindIndex = 2;
                activeConnectorStub1.Connected = true;
                activeConnectorStub1.Net = 1;
                activeConnectorStub1.Data_Type = "testType";
                activeConnectorStub1.TestIsSource = false;
                activeConnectorStub1.Has_Source = true;
                activeConnectorStub1.TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE;
                activeConnectorStub1.Test_MyOwner = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActivePortStub(2, new LogicDecision.Test_LogicDecision_IsConnectionAllowed.PassivePortStub(2, (iId_Item)new LogicDecision.Test_LogicDecision_IsConnectionAllowed.IdItemStub()));
                mainProjectStub.Test_Get.Test_ActiveConnector.TestAll.Add(activeConnectorStub1);
                mainProjectStub.Test_BaseObjectProvider.TestBaseList.Add(new LogicDecision.Test_LogicDecision_IsConnectionAllowed.BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP2-C1",
                    TestPairing = string.Empty
                });
                LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub activeConnectorStub2 = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub();
                activeConnectorStub2.Index = 3;
                activeConnectorStub2.Project = (IProjectCore)mainProjectStub;
                activeConnectorStub2.Id = "Cyvofen_Id_Test_AP2-CombiCon2";
                activeConnectorStub2.ConnectorLink = 9;
                activeConnectorStub2.Test_IsCombinationConnector = false;
                activeConnectorStub2.BindIndex = 2;
                activeConnectorStub2.Net = 5;
                activeConnectorStub2.Connected = true;
                activeConnectorStub2.Data_Type = "testType";
                activeConnectorStub2.TestIsSource = false;
                activeConnectorStub2.Has_Source = true;
                activeConnectorStub2.TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE;
                activeConnectorStub2.Test_MyOwner = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActivePortStub(3, new LogicDecision.Test_LogicDecision_IsConnectionAllowed.PassivePortStub(3, (iId_Item)new LogicDecision.Test_LogicDecision_IsConnectionAllowed.IdItemStub()));
                mainProjectStub.Test_Get.Test_ActiveConnector.TestAll.Add(activeConnectorStub2);
                mainProjectStub.Test_BaseObjectProvider.TestBaseList.Add(new LogicDecision.Test_LogicDecision_IsConnectionAllowed.BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP2-CombiCon2",
                    TestPairing = string.Empty
                });
                LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub activeConnectorStub3 = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub();
                activeConnectorStub3.Index = 4;
                activeConnectorStub3.Project = (IProjectCore)mainProjectStub;
                activeConnectorStub3.Id = "Cyvofen_Id_Test_AP2-CombiCon2";
                activeConnectorStub3.ConnectorLink = -1;
                activeConnectorStub3.Test_IsCombinationConnector = false;
                activeConnectorStub3.BindIndex = 3;
                activeConnectorStub3.Net = 5;
                activeConnectorStub3.Connected = true;
                activeConnectorStub3.Data_Type = "testType";
                activeConnectorStub3.TestIsSource = true;
                activeConnectorStub3.Has_Source = true;
                activeConnectorStub3.TestHardwareType = ConnectorHardwareTyp.B_HARDWARE;
                activeConnectorStub3.Test_MyOwner = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActivePortStub(4, new LogicDecision.Test_LogicDecision_IsConnectionAllowed.PassivePortStub(4, (iId_Item)new LogicDecision.Test_LogicDecision_IsConnectionAllowed.PassiveDeviceStub(0)));
                mainProjectStub.Test_Get.Test_ActiveConnector.TestAll.Add(activeConnectorStub3);
                mainProjectStub.Test_BaseObjectProvider.TestBaseList.Add(new LogicDecision.Test_LogicDecision_IsConnectionAllowed.BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP2-C2",
                    TestPairing = string.Empty
                });
                // The combination again lists active port 2 as its only active port, keyed by the
                // name TestCombination.
                LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActivePortStub activePortStub = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActivePortStub()
                {
                    Index = 2
                };
                mainProjectStub.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new List<iActivePort>()
        {
          (iActivePort) activePortStub
        });
                // activeConnectorStub4 keeps its role as the unconnected combination source with
                // NO_HARDWARE that is owned by port 7.
                LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub activeConnectorStub4 = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub();
                activeConnectorStub4.Index = 1;
                activeConnectorStub4.Project = (IProjectCore)combinationProjectStub;
                activeConnectorStub4.Id = "Cyvofen_Id_TestC_AP3-C1";
                activeConnectorStub4.Test_IsCombinationConnector = true;
                // BindIndex 7 now equals both this connector's owning port number and the
                // ConnectorLink of the main connector on net 1; the previous test used 1 here.
                activeConnectorStub4.BindIndex = 7;
                activeConnectorStub4.Connected = false;
                activeConnectorStub4.Data_Type = "testType";
                activeConnectorStub4.TestIsSource = true;
                activeConnectorStub4.Has_Source = true;
                activeConnectorStub4.TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE;
                activeConnectorStub4.Test_MyOwner = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActivePortStub(7, new LogicDecision.Test_LogicDecision_IsConnectionAllowed.PassivePortStub(7, (iId_Item)new LogicDecision.Test_LogicDecision_IsConnectionAllowed.IdItemStub()));
                combinationProjectStub.Test_Get.Test_ActiveConnector.TestAll.Add(activeConnectorStub4);
                combinationProjectStub.Test_BaseObjectProvider.TestBaseList.Add(new LogicDecision.Test_LogicDecision_IsConnectionAllowed.BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_TestC_AP3-C1",
                    TestPairing = string.Empty
                });
                // activeConnectorStub5 is again unconnected, has no source and is marked
                // NEED_HARDWARE, with a base entry pairing it to activeConnectorStub6.
                LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub activeConnectorStub5 = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub();
                activeConnectorStub5.Index = 2;
                activeConnectorStub5.Project = (IProjectCore)combinationProjectStub;
                activeConnectorStub5.Id = "Cyvofen_Id_TestC_AP4-C1";
                activeConnectorStub5.Test_IsCombinationConnector = false;
                activeConnectorStub5.BindIndex = 2;
                activeConnectorStub5.Connected = false;
                activeConnectorStub5.Data_Type = "testType";
                activeConnectorStub5.TestIsSource = false;
                activeConnectorStub5.Has_Source = false;
                activeConnectorStub5.TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE;
                // The owning ports 6 here and 8 for the partner move the paired connectors down by
                // two from the previous test's 8 and 10. All four combination connectors still
                // have distinct owning port numbers, 6 through 9.
                activeConnectorStub5.Test_MyOwner = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActivePortStub(6, new LogicDecision.Test_LogicDecision_IsConnectionAllowed.PassivePortStub(6, (iId_Item)new LogicDecision.Test_LogicDecision_IsConnectionAllowed.IdItemStub()));
                combinationProjectStub.Test_Get.Test_ActiveConnector.TestAll.Add(activeConnectorStub5);
                combinationProjectStub.Test_BaseObjectProvider.TestBaseList.Add(new LogicDecision.Test_LogicDecision_IsConnectionAllowed.BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_TestC_AP4-C1",
                    TestPairing = "Cyvofen_Id_TestC_AP4-C2"
                });
                // The partner is again connected on net 2 with a source and NEED_HARDWARE, and its
                // base entry names activeConnectorStub5 back, so the pair stays split between
                // wired and unwired.
                LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub activeConnectorStub6 = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub();
                activeConnectorStub6.Index = 3;
                activeConnectorStub6.Project = (IProjectCore)combinationProjectStub;
                activeConnectorStub6.Id = "Cyvofen_Id_TestC_AP4-C2";
                activeConnectorStub6.Test_IsCombinationConnector = false;
                activeConnectorStub6.BindIndex = 2;
                activeConnectorStub6.Connected = true;
                activeConnectorStub6.Net = 2;
                activeConnectorStub6.Data_Type = "testType";
                activeConnectorStub6.TestIsSource = false;
                activeConnectorStub6.Has_Source = true;
                activeConnectorStub6.TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE;
                activeConnectorStub6.Test_MyOwner = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActivePortStub(8, new LogicDecision.Test_LogicDecision_IsConnectionAllowed.PassivePortStub(8, (iId_Item)new LogicDecision.Test_LogicDecision_IsConnectionAllowed.IdItemStub()));
                combinationProjectStub.Test_Get.Test_ActiveConnector.TestAll.Add(activeConnectorStub6);
                combinationProjectStub.Test_BaseObjectProvider.TestBaseList.Add(new LogicDecision.Test_LogicDecision_IsConnectionAllowed.BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_TestC_AP4-C2",
                    TestPairing = "Cyvofen_Id_TestC_AP4-C1"
                });
                // activeConnectorStub7 again shares net 2 with the pair partner and is a connected
                // combination source.
                LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub activeConnectorStub7 = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub();
                activeConnectorStub7.Index = 4;
                activeConnectorStub7.Project = (IProjectCore)combinationProjectStub;
                activeConnectorStub7.Id = "Cyvofen_Id_TestC_AP5-C2";
                activeConnectorStub7.Test_IsCombinationConnector = true;
                // BindIndex 9 matches the ConnectorLink 9 of the main connector on net 5 and this
                // connector's owning port 9, where the previous test used 3.
                activeConnectorStub7.BindIndex = 9;
                activeConnectorStub7.Connected = true;
                activeConnectorStub7.Net = 2;
                activeConnectorStub7.Data_Type = "testType";
                activeConnectorStub7.TestIsSource = true;
                activeConnectorStub7.Has_Source = true;
                activeConnectorStub7.TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE;
                activeConnectorStub7.Test_MyOwner = new LogicDecision.Test_LogicDecision_IsConnectionAllowed.ActivePortStub(9, new LogicDecision.Test_LogicDecision_IsConnectionAllowed.PassivePortStub(9, (iId_Item)new LogicDecision.Test_LogicDecision_IsConnectionAllowed.IdItemStub()));
                combinationProjectStub.Test_Get.Test_ActiveConnector.TestAll.Add(activeConnectorStub7);
                combinationProjectStub.Test_BaseObjectProvider.TestBaseList.Add(new LogicDecision.Test_LogicDecision_IsConnectionAllowed.BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_TestC_AP5-C2",
                    TestPairing = string.Empty
                });
                // As in the previous test, only the boolean result is checked, and the warning is
                // discarded.
                string warning;
                // With the aligned BindIndex values, the join from combination connector to
                // NEED_HARDWARE connector must still be refused.
                bool flag = LogicDecision.IsConnectionAllowed(activeConnectorStub4, activeConnectorStub5, out warning);
                NUnit.Framework.Assert.IsFalse(flag, "Connection Nicht erlaubt   B hardware");
                // The swapped order must also be refused, so both cases demand a result that does
                // not depend on argument order.
                flag = LogicDecision.IsConnectionAllowed(activeConnectorStub5, activeConnectorStub4, out warning);
                NUnit.Framework.Assert.IsFalse(flag, "Connection Nicht erlaubt   B hardware");
            }
        }
    }
}
