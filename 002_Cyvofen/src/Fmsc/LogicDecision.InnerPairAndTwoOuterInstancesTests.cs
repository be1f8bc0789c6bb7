/*
 * Builds two stub projects, a main project and a combination project owned by it, and fills their
 * connector, port and base-object lookups. It then checks that LogicDecision.IsConnectionAllowed
 * refuses a link between two main-project connectors. Each connector is created and given an owner
 * chain of active port, passive port and owning item. It is added to its project's connector list
 * and, under the same Id, to that project's base-object list. All setup runs before the calls at
 * the end, so both projects are fully populated when the decision runs; only confA and confB are
 * passed to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using NUnit.Framework;

using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.Enums;

namespace Cyvofen.Fmsc
{
    public static partial class LogicDecision
    {
        #region "Unit Tests"

        partial class Test_LogicDecision_IsConnectionAllowed
        {
            /// <summary>
            /// Covers a main project with two connector instances at AP2 and a combination whose
            /// inner path runs through a hardware pair; the two asserts target only the AP1–AP2
            /// cable.
            /// </summary>
            [Test()]
            public void Test_CombinationInnenVerbundenMitNeedHardwarePairUnd2InstanzenHardwareAussen()
            {
                // One name is shared by the combination project, the passive combination and the
                // key of the combination's active-port list further down, so name-based lookups
                // starting from any of them meet.
                string combination = "TestCombination";

                // y acts as the main project; every connector whose Project is y belongs here, and
                // the ones with Project x belong to the combination.
                MainProjectStub y = new MainProjectStub();

                // Owner points from x up to y, and adding x to y's list just below gives the link
                // in the other direction, so each project can reach the other.
                CombinationProjectStub x = new CombinationProjectStub()
                {
                    Owner = y,
                    Name = combination,
                };

                y.TestCombinationProjects.Add(x);

                // Each project gets its own provider, and each connector's base entry goes into
                // the provider of its own project: y for the AP1/AP2 connectors, x for the TestC
                // ones.
                y.Test_BaseObjectProvider = new BaseObjectProviderStub();
                x.Test_BaseObjectProvider = new BaseObjectProviderStub();

                //wichtig für LinkIsAllowedWithPassive

                PassiveCombinationStub pc = new PassiveCombinationStub()
                {
                    Name = combination,
                };

                // The passive combination is filed under 2, the same value as confB's BindIndex
                // and as one of the active port indexes listed for the combination.
                y.Test_Get.TestPassiveCombination.TestOfActivePort.Add(2, pc);

                //Kabel AP1 - AP2        Not Allowed

                ActiveConnectorStub confA = new ActiveConnectorStub() //2 instances sets: nothing in between = not allowed
                {
                    Index = 1,
                    Project = y,
                    Id = "Cyvofen_Id_Test_AP1-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true, //needs hardware
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE, //needs hardware
                };

                // confA's chain ends in a PassiveDeviceStub, while confB's ends in a plain
                // IdItemStub. Together with confA being an A_HARDWARE source and confB a
                // NO_HARDWARE non-source, these are the differences between the two connectors the
                // asserts compare.
                confA.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new PassiveDeviceStub(0)));
                // Registering the connector list entry and the base entry under the same Id keeps
                // the two lookups aligned; an empty TestPairing is used for every connector except
                // the two AP4 ones in the combination.
                y.Test_Get.Test_ActiveConnector.TestAll.Add(confA);
                y.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP1-C1",
                    TestPairing = string.Empty,
                });

                // confB shares BindIndex 2 with the passive-combination key. Like confA it has
                // Connected false, so neither end of the tested cable starts out on a net.
                ActiveConnectorStub confB = new ActiveConnectorStub() //not allowed (source depends on target)
                {
                    Index = 2,
                    Project = y,
                    Id = "Cyvofen_Id_Test_AP2-C1",
                    ConnectorLink = 7,
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false, //doesn't need hardware
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE, //doesn't need hardware
                };

                // The port indexes follow confB.Index, so its active and passive ports are both
                // number 2.
                confB.Test_MyOwner = new ActivePortStub(confB.Index, new PassivePortStub(confB.Index, new IdItemStub()));
                y.Test_Get.Test_ActiveConnector.TestAll.Add(confB);
                y.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP2-C1",
                    TestPairing = string.Empty,
                });

                // confA2 and confB2 are both connected on Net 5. This gives the second instance at
                // AP2 a live link to an A_HARDWARE source whose chain ends in a passive device.
                ActiveConnectorStub confA2 = new ActiveConnectorStub() //Zweite Instanz an AP2
                {
                    Index = 3,
                    Project = y,
                    Id = "Cyvofen_Id_Test_AP2-C2",
                    ConnectorLink = 9,
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Net = 5,
                    Connected = true,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true, //needs hardware
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                };

                confA2.Test_MyOwner = new ActivePortStub(confA2.Index, new PassivePortStub(confA2.Index, new IdItemStub()));
                y.Test_Get.Test_ActiveConnector.TestAll.Add(confA2);
                y.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP2-C2",
                    TestPairing = string.Empty,
                });

                ActiveConnectorStub confB2 = new ActiveConnectorStub() //allowed
                {
                    Index = 4,
                    Project = y,
                    Id = "Cyvofen_Id_Test_AP2-C2",
                    ConnectorLink = -1,
                    Test_IsCombinationConnector = false,
                    BindIndex = 3,
                    Net = 5,
                    Connected = true,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true, //needs hardware
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE, //needs hardware
                };

                confB2.Test_MyOwner = new ActivePortStub(confB2.Index, new PassivePortStub(confB2.Index, new PassiveDeviceStub(0)));
                y.Test_Get.Test_ActiveConnector.TestAll.Add(confB2);
                y.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP2-C2",
                    TestPairing = string.Empty,
                });

                // confA3 carries the same Id and ConnectorLink as confB but BindIndex 3, and it is
                // not connected.
                ActiveConnectorStub confA3 = new ActiveConnectorStub() //wire/cable
                {
                    Index = 5,
                    Project = y,
                    Id = "Cyvofen_Id_Test_AP2-C1",
                    ConnectorLink = 7,
                    Test_IsCombinationConnector = false,
                    BindIndex = 3,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false, //doesn't need hardware
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE, //doesn't need hardware
                };

                confA3.Test_MyOwner = new ActivePortStub(confA3.Index, new PassivePortStub(confA3.Index, new IdItemStub()));
                y.Test_Get.Test_ActiveConnector.TestAll.Add(confA3);
                y.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP2-C1",
                    TestPairing = string.Empty,
                });

                // confB3 and confA4 repeat the Net 5 layout on Net 8. Their owner chains use
                // indexes 6 and 7 instead of their own Index values.
                ActiveConnectorStub confB3 = new ActiveConnectorStub()
                {
                    Index = 3,
                    Project = y,
                    Id = "Cyvofen_Id_Test_AP2-C2",
                    ConnectorLink = 9,
                    Test_IsCombinationConnector = false,
                    BindIndex = 3,
                    Net = 8,
                    Connected = true,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true, //needs hardware
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                };

                confB3.Test_MyOwner = new ActivePortStub(6, new PassivePortStub(6, new IdItemStub()));
                y.Test_Get.Test_ActiveConnector.TestAll.Add(confB3);
                y.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP2-C2",
                    TestPairing = string.Empty,
                });

                ActiveConnectorStub confA4 = new ActiveConnectorStub() //allowed
                {
                    Index = 4,
                    Project = y,
                    Id = "Cyvofen_Id_Test_AP2-C2",
                    ConnectorLink = -1,
                    Test_IsCombinationConnector = false,
                    BindIndex = 3,
                    Net = 8,
                    Connected = true,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true, //needs hardware
                    TestHardwareType = ConnectorHardwareTyp.A_HARDWARE, //needs hardware
                };

                // As with confB2, the owner chain ends in a PassiveDeviceStub, matching the
                // A_HARDWARE source setting.
                confA4.Test_MyOwner = new ActivePortStub(7, new PassivePortStub(7, new PassiveDeviceStub(0)));
                y.Test_Get.Test_ActiveConnector.TestAll.Add(confB2);
                y.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_Test_AP2-C2",
                    TestPairing = string.Empty,
                });

                // The combination name maps to active ports 2 and 3, the same numbers as the
                // BindIndex values used by the AP2 connectors above.
                y.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add(
                    combination,
                    new List<iActivePort>()
                    {
                        new ActivePortStub()
                        {
                            Index = 2,
                        },

                        new ActivePortStub()
                        {
                            Index = 3,
                        },
                    });

                //Kabel AP3 - AP4        NEEDS EXTRA HARDWARE PAIR! NOT ALLOWED
                
                ActiveConnectorStub confCA = new ActiveConnectorStub() 
                {
                    Index = 1,
                    Project = x,
                    Id = "Cyvofen_Id_TestC_AP3-C1",
                    Test_IsCombinationConnector = true,
                    BindIndex = 1,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true, //needs hardware
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                    Test_MyOwner = new ActivePortStub(1, new PassivePortStub(7)),
                };

                // This replaces the owner set in the initializer; the new passive port 7 has an
                // IdItemStub owner. This replacement is the object handed to the binding and
                // passive-port lookups below.
                confCA.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(7, new IdItemStub())); //!
                x.Test_Get.Test_ActiveConnector.TestAll.Add(confCA);
                x.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_TestC_AP3-C1",
                    TestPairing = string.Empty,
                });

                // confCA's active port is registered for lookup by binding and its passive port by
                // index, so the combination's outer port can be found from x; confCD gets the same
                // two registrations further down.
                x.Test_Get.Test_ActivePortGet.TestByBinding.Add(confCA.MyOwner);

                // The cast expects the owner to be a PassivePortStub, which holds for the object
                // assigned above; any other owner type would throw InvalidCastException here.
                x.Test_Get.Test_PassivePort.Test_ByIndex.Add((PassivePortStub)confCA.MyOwner.Owner);

                // confCB shares Net 1 with confCA, so AP3 and AP4-C1 form the first segment of the
                // combination's inner path.
                ActiveConnectorStub confCB = new ActiveConnectorStub()
                {
                    Index = 2,
                    Project = x,
                    Id = "Cyvofen_Id_TestC_AP4-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false, //doesn't need hardware
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE, //needs hardware
                };

                confCB.Test_MyOwner = new ActivePortStub(confCB.Index, new PassivePortStub(confCB.Index, new IdItemStub()));
                x.Test_Get.Test_ActiveConnector.TestAll.Add(confCB);
                // The two AP4 base entries name each other in TestPairing, C1 pointing to C2 and
                // C2 back to C1, which forms the hardware pair the section heading refers to.
                x.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_TestC_AP4-C1",
                    TestPairing = "Cyvofen_Id_TestC_AP4-C2",
                });

                // confCC sits on Net 2 with confCD, completing the path AP3, Net 1, AP4-C1 paired
                // with AP4-C2, Net 2, AP5.
                ActiveConnectorStub confCC = new ActiveConnectorStub()
                {
                    Index = 3,
                    Project = x,
                    Id = "Cyvofen_Id_TestC_AP4-C2",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 2,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = true, //needs hardware pair
                    TestHardwareType = ConnectorHardwareTyp.NEED_HARDWARE, //needs hardware
                };

                confCC.Test_MyOwner = new ActivePortStub(4, new PassivePortStub(4, new IdItemStub())); //!
                x.Test_Get.Test_ActiveConnector.TestAll.Add(confCC);
                x.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_TestC_AP4-C2",
                    TestPairing = "Cyvofen_Id_TestC_AP4-C1",
                });

                // Like confCA, confCD is flagged as a combination connector and marked as a
                // source. The two are the outer ends of the inner path, and the non-combination
                // AP4 pair sits between them.
                ActiveConnectorStub confCD = new ActiveConnectorStub()
                {
                    Index = 4,
                    Project = x,
                    Id = "Cyvofen_Id_TestC_AP5-C2",
                    Test_IsCombinationConnector = true,
                    BindIndex = 3,
                    Connected = true,
                    Net = 2,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true, //needs hardware
                    TestHardwareType = ConnectorHardwareTyp.NO_HARDWARE,
                };

                // Active port 3 sits over passive port 9, which is the index the passive-port
                // lookup below is given.
                confCD.Test_MyOwner = new ActivePortStub(3, new PassivePortStub(9, new IdItemStub()));
                x.Test_Get.Test_ActiveConnector.TestAll.Add(confCD);
                x.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub()
                {
                    TestId = "Cyvofen_Id_TestC_AP5-C2",
                    TestPairing = string.Empty,
                });

                x.Test_Get.Test_ActivePortGet.TestByBinding.Add(confCD.MyOwner);

                x.Test_Get.Test_PassivePort.Test_ByIndex.Add((PassivePortStub)confCD.MyOwner.Owner);

                //TEST

                string s;

                // Only the boolean outcome is checked; the reason written to s is not asserted.
                bool result = LogicDecision.IsConnectionAllowed(confA, confB, out s);

                Assert.IsFalse(result, "Connection  nicht erlaubt   A hardware");

                // Swapping the arguments checks that the refusal holds whichever connector is
                // passed first.
                result = LogicDecision.IsConnectionAllowed(confB, confA, out s);

                Assert.IsFalse(result, "Connection  nicht erlaubt   A hardware");
            }
        }

        #endregion
    }
}
