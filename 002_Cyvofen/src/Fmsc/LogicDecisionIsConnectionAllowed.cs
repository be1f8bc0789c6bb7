/*
 * NUnit tests, nested in the partial test class of LogicDecision, for IsConnectionAllowed when one
 * end is a combination connector and the other is a connector that needs hardware. Each test
 * builds a main project stub and a combination project stub owned by it. It registers active
 * connectors, and base connectors with matching Ids, in the stubs' lists, then calls
 * IsConnectionAllowed with the pair in both argument orders and expects the same answer each time.
 * The result depends on what is wired outside the combination: nothing at all, a net without
 * hardware, or a net carrying A_HARDWARE.
 */
using System;
using System.Windows;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.Fmsc
{
    public static partial class LogicDecision
    {

        partial class Test_LogicDecision_IsConnectionAllowed
        {
            /// <summary>
            /// Scenario where nothing outside the combination touches it. The main project holds no
            /// connectors and no passive combination, so the NEED_HARDWARE sink inside may connect
            /// to the combination connector.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_CombinationAußenKeineInstanzUndNeedHardwareInnen()
            {
                //Combination aussen ohne Instanz mit Haardwareinnen
                var testProject = new MainProjectStub();
                // The combination project's Owner points back to the main project, and its Name is
                // the key used later to look up its active ports. Both links must agree for the
                // lookup to reach this project.
                var testCombProject = new CombinationProjectStub
                                          {
                                              Owner = testProject,
                                              Name = "TestCombination"
                                          };
                // Each project gets its own base object provider, because the active connectors
                // below are matched to base connectors by Id in the provider of the project they
                // belong to.
                testProject.TestCombinationProjects.Add(testCombProject);
                testProject.Test_BaseObjectProvider =
                    new BaseObjectProviderStub();
                testCombProject.Test_BaseObjectProvider =
                    new BaseObjectProviderStub();


                // Outer combination connector: a source with no hardware that is not connected and
                // has no pairing. It is the first argument of the first call.
                var testCombConnector = new ActiveConnectorStub
                {
                    Index = 1,
                    Project = testCombProject,
                    Id = "Cyvofen_Id_Test_InCombination_CombinationConnector",
                    Test_IsCombinationConnector = true,
                    BindIndex = 7,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };
                // Each active connector is added to the project's connector list and paired with a
                // BaseConnectorStub whose TestId equals its Id. A connector left without that twin
                // would have no pairing data.
                testCombProject.Test_Get.Test_ActiveConnector.TestAll.Add(
                    testCombConnector);
                testCombProject.Test_BaseObjectProvider.TestBaseList.Add(
                    new BaseConnectorStub
                        {
                            TestId =
                                "Cyvofen_Id_Test_InCombination_CombinationConnector",
                            TestPairing = string.Empty
                        });

                // Sink that needs hardware and is not yet connected. Its base entry names the
                // ...NeedHardwareSinkPair connector as its pairing partner.
                var testCombConnector2 = new ActiveConnectorStub
                {
                    Index = 2,
                    Project = testCombProject,
                    Id = "Cyvofen_Id_Test_InCombination_NeedHardwareSink",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE
                };
                testCombProject.Test_Get.Test_ActiveConnector.TestAll.Add(
                    testCombConnector2);
                // The pairing is set up in both directions: this entry points at the pair, and the
                // pair's entry below points back here.
                testCombProject.Test_BaseObjectProvider.TestBaseList.Add(
                    new BaseConnectorStub
                        {
                            TestId =
                                "Cyvofen_Id_Test_InCombination_NeedHardwareSink",
                            TestPairing =
                                "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair"
                        });

                // The paired partner shares BindIndex 2 with the sink and is already connected on
                // Net 5, the same net as the connector with Index 4 below.
                var testCombConnectorP2 = new ActiveConnectorStub
                                              {
                                                  Index = 3,
                                                  Project = testCombProject,
                                                  Id =
                                                      "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair",
                                                  Test_IsCombinationConnector
                                                      =false,
                                                  BindIndex = 2,
                                                  Connected = true,
                                                  Net =5,
                                                  Data_Type = "testType",
                                                  TestIsSource = false,
                                                  Has_Source = true,
                                                  TestHardwareType =
                                                      ConnectorHardwareTyp.
                                                      NEED_HARDWARE
                                              };
                testCombProject.Test_Get.Test_ActiveConnector.TestAll.Add(
                    testCombConnectorP2);
                // Reverse pairing entry, which closes the mutual link between the sink and its
                // pair.
                testCombProject.Test_BaseObjectProvider.TestBaseList.Add(
                    new BaseConnectorStub
                        {
                            TestId =
                                "Cyvofen_Id_Test_InCombination_NeedHardwareSinkPair",
                            TestPairing =
                                "Cyvofen_Id_Test_InCombination_NeedHardwareSink"
                        });


                // Second combination connector, BindIndex 9, connected on Net 5. Its net joins the
                // paired sink's net inside the combination, but nothing outside carries hardware.
                var testCombConnector3 = new ActiveConnectorStub
                {
                    Index = 4,
                    Project = testCombProject,
                    Id =
                        "Cyvofen_Id_Test_InCombination_CombinationConnectorToPair",
                    Test_IsCombinationConnector = true,
                    BindIndex = 9,
                    Connected = true,
                    Net = 5,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };
                testCombProject.Test_Get.Test_ActiveConnector.TestAll.Add(
                    testCombConnector3);
                testCombProject.Test_BaseObjectProvider.TestBaseList.Add(
                    new BaseConnectorStub
                        {
                            TestId =
                                "Cyvofen_Id_Test_InCombination_CombinationConnectorToPair",
                            TestPairing = string.Empty
                        });

                // The combination's active ports are registered under the combination's Name as a
                // single port with Index 2. In this test they are registered on the combination
                // project's own Test_Get; the next test registers them on the main project's
                // Test_Get.
                testCombProject.Test_Get.Test_ActivePortGet.
                    TestOfCombinationProject.Add(testCombProject.Name,
                                                 new System.Collections.Generic
                                                     .List<iActivePort>
                                                     {
                                                         new ActivePortStub
                                                             {
                                                                 Index = 2
                                                             }
                                                     });

                string message;
                // message is received but not asserted. Only the boolean is checked.
                var result =
                    LogicDecision.IsConnectionAllowed(testCombConnector,
                                                      testCombConnector2,
                                                      out message);
                NUnit.Framework.Assert.IsTrue(result,
                                              "Connection   erlaubt   aussen ist nichts");
                // Swapping the arguments must give the same answer, so the decision is expected
                // not to depend on which end is passed first.
                result =
                    LogicDecision.IsConnectionAllowed(testCombConnector2,
                                                      testCombConnector,
                                                      out message);
                NUnit.Framework.Assert.IsTrue(result,
                                              "Connection   erlaubt   aussen ist nichts");



            }


            /// <summary>
            /// Scenario where the combination sits in a main project whose outer net carries
            /// hardware or not. The same wiring is built twice. With only NO_HARDWARE outside the
            /// connection is refused; with an A_HARDWARE connector on the outer net it is allowed.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_CombinationAußenVerbundenUndNeedHardwareInnen()
            {
                //Combination aussen verbunden   und Haardwareinnen
                var testProject = new MainProjectStub();
                var testCombProject = new CombinationProjectStub
                {
                    Owner = testProject,
                    Name = "TestCombination"
                };
                testProject.TestCombinationProjects.Add(testCombProject);
                testProject.Test_BaseObjectProvider =
                    new BaseObjectProviderStub();
                testCombProject.Test_BaseObjectProvider =
                    new BaseObjectProviderStub();


                // The passive combination is registered under key 2, the same value as the Index
                // of the active port registered for the combination below. Its Name matches the
                // combination project's Name.
                var testPassiveCombination = new PassiveCombinationStub()
                                                 {Name = "TestCombination"};
                testProject.Test_Get.TestPassiveCombination.TestOfActivePort.
                    Add(2,testPassiveCombination);

                // Outer connector one: a source on Net 1, owned by active port 1. It has no
                // hardware in the first half and A_HARDWARE in the second.
                var testCombConnector = new ActiveConnectorStub
                {
                    Index = 1,
                    Project = testProject,
                    Id = "Cyvofen_Id_Test_AP1-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };
                // The owner chain runs from active port to passive port to item. In the first half
                // the item is a plain IdItemStub, not a device.
                testCombConnector.Test_MyOwner = new ActivePortStub(1,
                                new PassivePortStub(1, new IdItemStub())); 
                testProject.Test_Get.Test_ActiveConnector.TestAll.Add(
                    testCombConnector);
                testProject.Test_BaseObjectProvider.TestBaseList.Add(
                    new BaseConnectorStub
                    {
                        TestId =
                            "Cyvofen_Id_Test_AP1-C1",
                        TestPairing = string.Empty
                    });

                // Outer connector two: a sink on the same Net 1, owned by active port 2. Its
                // ConnectorLink of 7 equals the number of the active port that owns the
                // combination connector inside, which ties the outer net to the inner connector.
                var testCombConnector2 = new ActiveConnectorStub
                {
                    Index = 2,
                    Project = testProject,
                    Id = "Cyvofen_Id_Test_AP2-C1",
                    ConnectorLink = 7,
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };
                testCombConnector2.Test_MyOwner = new ActivePortStub(2,
                                new PassivePortStub(2, new IdItemStub()));
                testProject.Test_Get.Test_ActiveConnector.TestAll.Add(
                    testCombConnector2);
                testProject.Test_BaseObjectProvider.TestBaseList.Add(
                    new BaseConnectorStub
                    {
                        TestId =
                            "Cyvofen_Id_Test_AP2-C1",
                        TestPairing = string.Empty
                    });



                // Active port Index 2 stands for the combination's port in the main project. It is
                // listed under the combination's Name and matches the key of the passive
                // combination registration.
                var testActivePortGet = new ActivePortStub
                                            {
                                                Index = 2
                                            };
                testProject.Test_Get.Test_ActivePortGet.
                    TestOfCombinationProject.Add(testCombProject.Name,
                                                 new System.Collections.Generic
                                                     .List<iActivePort>
                                                     {
                                                         testActivePortGet
                                                     });

                // Inner combination connector, not connected, source, no hardware. Its connector
                // Index 1 repeats one used in the main project, so connector indices only need to
                // be distinct within one project here.
                var testCombConnector3 = new ActiveConnectorStub
                {
                    Index = 1,
                    Project = testCombProject,
                    Id = "Cyvofen_Id_TestC_AP3-C1",
                    Test_IsCombinationConnector = true,
                    BindIndex = 1,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };
                // Active port 7 owns the inner combination connector, matching ConnectorLink 7 on
                // the outer sink.
                testCombConnector3.Test_MyOwner = new ActivePortStub(7,
                                new PassivePortStub(7, new IdItemStub()));
                testCombProject.Test_Get.Test_ActiveConnector.TestAll.Add(
                    testCombConnector3);
                testCombProject.Test_BaseObjectProvider.TestBaseList.Add(
                    new BaseConnectorStub
                    {
                        TestId =
                            "Cyvofen_Id_TestC_AP3-C1",
                        TestPairing = string.Empty
                    });

                // Inner sink that needs hardware, owned by active port 6 and not connected. It is
                // the second argument of the calls.
                var testCombConnector4 = new ActiveConnectorStub
                {
                    Index = 2,
                    Project = testCombProject,
                    Id = "Cyvofen_Id_TestC_AP4-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE
                };
                testCombConnector4.Test_MyOwner = new ActivePortStub(6,
                                new PassivePortStub(6, new IdItemStub()));
                testCombProject.Test_Get.Test_ActiveConnector.TestAll.Add(
                    testCombConnector4);
                testCombProject.Test_BaseObjectProvider.TestBaseList.Add(
                    new BaseConnectorStub
                    {
                        TestId =
                            "Cyvofen_Id_TestC_AP4-C1",
                        TestPairing = string.Empty
                    });

                // First half: Net 1 outside holds only NO_HARDWARE connectors, so the
                // NEED_HARDWARE sink is expected to be refused.
                string message;
                var result =
                    LogicDecision.IsConnectionAllowed(testCombConnector3,
                                                      testCombConnector4,
                                                      out message);
                NUnit.Framework.Assert.IsFalse(result,
                                              "Connection  nicht erlaubt   A hardware");
                // Same pair with the arguments reversed; the test expects a refusal again.
                result =
                    LogicDecision.IsConnectionAllowed(testCombConnector4,
                                                      testCombConnector3,
                                                      out message);
                NUnit.Framework.Assert.IsFalse(result,
                                              "Connection  nicht erlaubt   A hardware");
                // Second half builds everything anew rather than editing the first objects, so no
                // registration from the first half is reused.
                testProject = new MainProjectStub();
                testCombProject = new CombinationProjectStub
                {
                    Owner = testProject,
                    Name = "TestCombination"
                };
                testProject.TestCombinationProjects.Add(testCombProject);
                testProject.Test_BaseObjectProvider =
                    new BaseObjectProviderStub();
                testCombProject.Test_BaseObjectProvider =
                    new BaseObjectProviderStub();


                testPassiveCombination = new PassiveCombinationStub() { Name = "TestCombination" };
                testProject.Test_Get.TestPassiveCombination.TestOfActivePort.
                    Add(2, testPassiveCombination);

                // The only change in the connectors: outer connector one now has A_HARDWARE. It is
                // on Net 1, the net linked through ConnectorLink 7 to the inner combination
                // connector.
                testCombConnector = new ActiveConnectorStub
                {
                    Index = 1,
                    Project = testProject,
                    Id = "Cyvofen_Id_Test_AP1-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE
                };
                // Its passive port now holds a PassiveDeviceStub instead of an IdItemStub, so the
                // hardware end also has a device behind it.
                testCombConnector.Test_MyOwner = new ActivePortStub(1,
                                new PassivePortStub(1, new PassiveDeviceStub(0)));
                testProject.Test_Get.Test_ActiveConnector.TestAll.Add(
                    testCombConnector);
                testProject.Test_BaseObjectProvider.TestBaseList.Add(
                    new BaseConnectorStub
                    {
                        TestId =
                            "Cyvofen_Id_Test_AP1-C1",
                        TestPairing = string.Empty
                    });

                // Outer sink unchanged from the first half: Net 1, ConnectorLink 7, owned by
                // active port 2.
                testCombConnector2 = new ActiveConnectorStub
                {
                    Index = 2,
                    Project = testProject,
                    Id = "Cyvofen_Id_Test_AP2-C1",
                    ConnectorLink = 7,
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };
                testCombConnector2.Test_MyOwner = new ActivePortStub(2,
                                new PassivePortStub(2, new IdItemStub()));
                testProject.Test_Get.Test_ActiveConnector.TestAll.Add(
                    testCombConnector2);
                testProject.Test_BaseObjectProvider.TestBaseList.Add(
                    new BaseConnectorStub
                    {
                        TestId =
                            "Cyvofen_Id_Test_AP2-C1",
                        TestPairing = string.Empty
                    });



                // A fresh port with Index 2 is registered again for the combination's Name in the
                // new main project.
                testActivePortGet = new ActivePortStub
                {
                    Index = 2
                };
                testProject.Test_Get.Test_ActivePortGet.
                    TestOfCombinationProject.Add(testCombProject.Name,
                                                 new System.Collections.Generic
                                                     .List<iActivePort>
                                                     {
                                                         testActivePortGet
                                                     });

                // Inner combination connector rebuilt unchanged and owned again by active port 7.
                testCombConnector3 = new ActiveConnectorStub
                {
                    Index = 1,
                    Project = testCombProject,
                    Id = "Cyvofen_Id_TestC_AP3-C1",
                    Test_IsCombinationConnector = true,
                    BindIndex = 1,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE
                };
                testCombConnector3.Test_MyOwner = new ActivePortStub(7,
                                new PassivePortStub(7, new IdItemStub()));
                testCombProject.Test_Get.Test_ActiveConnector.TestAll.Add(
                    testCombConnector3);
                testCombProject.Test_BaseObjectProvider.TestBaseList.Add(
                    new BaseConnectorStub
                    {
                        TestId =
                            "Cyvofen_Id_TestC_AP3-C1",
                        TestPairing = string.Empty
                    });

                // Inner NEED_HARDWARE sink rebuilt unchanged, owned by active port 6.
                testCombConnector4 = new ActiveConnectorStub
                {
                    Index = 2,
                    Project = testCombProject,
                    Id = "Cyvofen_Id_TestC_AP4-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE
                };
                testCombConnector4.Test_MyOwner = new ActivePortStub(6,
                                new PassivePortStub(6, new IdItemStub()));
                testCombProject.Test_Get.Test_ActiveConnector.TestAll.Add(
                    testCombConnector4);
                testCombProject.Test_BaseObjectProvider.TestBaseList.Add(
                    new BaseConnectorStub
                    {
                        TestId =
                            "Cyvofen_Id_TestC_AP4-C1",
                        TestPairing = string.Empty
                    });

                // With A_HARDWARE now reachable on the outer net, the same pair that was refused
                // above is expected to be allowed.
                result =
                   LogicDecision.IsConnectionAllowed(testCombConnector3,
                                                     testCombConnector4,
                                                     out message);
                NUnit.Framework.Assert.IsTrue(result,
                                              "Connection  erlaubt   A hardware");
                // Reversed order must also allow the connection, matching the symmetry checked in
                // the first half.
                result =
                    LogicDecision.IsConnectionAllowed(testCombConnector4,
                                                      testCombConnector3,
                                                      out message);
                NUnit.Framework.Assert.IsTrue(result,
                                              "Connection  erlaubt   A hardware");
            }
        }
    }
}
