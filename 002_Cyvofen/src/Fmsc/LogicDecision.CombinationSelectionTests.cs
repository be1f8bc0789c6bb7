/*
 * Checks with NUnit how LogicDecision.IsCombinationOfSelectedElementsAllowed judges a project's
 * selected active ports, by building stub projects and asserting the boolean it returns. The
 * project stub hands out one getter stub as both Get and GetMain. That getter's active-port part
 * returns a prepared list from WithStatus, and each port in it carries its owner's bind table name
 * and its connectors' hardware types. Before each call the test fills those lists, so the expected
 * result depends only on the owner tables, hardware types and ReadOnly flag put in. The partial
 * also declares a private struct and enum for the class.
 */
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Fmsc.Projects.Interfaces;
using NUnit.Framework;
using System;
using System.Collections.Generic;

namespace Cyvofen.Fmsc
{
    public static partial class LogicDecision
    {
        #region Tests

        /// <summary>
        /// Nested inside LogicDecision, so the fixture and its stubs can reach the class's private
        /// members, including Affecting and SourceType.
        /// </summary>
        [TestFixture]
        class Test_LogicDecision
        {
            /// <summary>
            /// All scenarios run in sequence inside one test method, so the first failing assertion
            /// stops the rest from running.
            /// </summary>
            [Test]
            public void Test_IsCombinationOfSelectedElementsAllowed()
            {
                //Mit nur einem ActivePort
                var aProjekt = new MainProjectStub();
                // BindTableName is the only property set on the owner stub, so the scenarios tell
                // owners apart by this table name alone.
                var aPort = new ActivePortStub { TestOwner = new PassivePortStub { BindTableName = PassiveAppModule.Table_Name } };
                aPort.Test_ActiveConnectorsOfActivePort.Add(new ActiveConnectorStub { TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE });
                aPort.Test_ActiveConnectorsOfActivePort.Add(new ActiveConnectorStub { TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE });
                // Adding to Test_WithStatus is what makes the port count as selected, because the
                // stub's WithStatus returns this very list.
                aProjekt.Test_Get.Test_ActivePortGet.Test_WithStatus.Add(aPort);

                // Expected false with a single AppModule port, even though both of its connectors
                // are A_HARDWARE.
                var result = LogicDecision.IsCombinationOfSelectedElementsAllowed(aProjekt);
                Assert.IsFalse(result, "Fehler, False erwartet da nur ein ActivePort selektiert ist ");



                //2 Ports des gleichen Types der AppModule
                aPort = new ActivePortStub { TestOwner = new PassivePortStub { BindTableName = PassiveAppModule.Table_Name } };
                aPort.Test_ActiveConnectorsOfActivePort.Add(new ActiveConnectorStub { TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE });
                aPort.Test_ActiveConnectorsOfActivePort.Add(new ActiveConnectorStub { TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE });
                // The second AppModule port joins the first in the same list, giving two ports
                // whose four connectors are all A_HARDWARE; this pair is expected to pass.
                aProjekt.Test_Get.Test_ActivePortGet.Test_WithStatus.Add(aPort);

                result = LogicDecision.IsCombinationOfSelectedElementsAllowed(aProjekt);
                Assert.IsTrue(result, "Fehler, True erwartet da combiniert werden darf ");


                //2 Ports mit 2 unterschiedlichen Types der AppModule
                aPort = new ActivePortStub { TestOwner = new PassivePortStub { BindTableName = PassiveAppModule.Table_Name } };
                aPort.Test_ActiveConnectorsOfActivePort.Add(new ActiveConnectorStub { TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE });
                // Mixes A_HARDWARE and B_HARDWARE on one port; with three AppModule ports now
                // selected, the result is still expected true.
                aPort.Test_ActiveConnectorsOfActivePort.Add(new ActiveConnectorStub { TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.B_HARDWARE });
                aProjekt.Test_Get.Test_ActivePortGet.Test_WithStatus.Add(aPort);

                result = LogicDecision.IsCombinationOfSelectedElementsAllowed(aProjekt);
                Assert.IsTrue(result, "Fehler, True erwartet da combiniert werden darf ");






                //Mit gemischten ActivePorts 
                aProjekt = new MainProjectStub();
                aPort = new ActivePortStub { TestOwner = new PassivePortStub { BindTableName = PassiveAppModule.Table_Name } };
                aPort.Test_ActiveConnectorsOfActivePort.Add(new ActiveConnectorStub { TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE });
                aPort.Test_ActiveConnectorsOfActivePort.Add(new ActiveConnectorStub { TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE });
                aProjekt.Test_Get.Test_ActivePortGet.Test_WithStatus.Add(aPort);

                // The middle port has a PassiveDevice owner; one such port among AppModule ports
                // is expected to turn the result false.
                aPort = new ActivePortStub { TestOwner = new PassivePortStub { BindTableName = PassiveDevice.Table_Name } };
                aPort.Test_ActiveConnectorsOfActivePort.Add(new ActiveConnectorStub { TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE });
                aPort.Test_ActiveConnectorsOfActivePort.Add(new ActiveConnectorStub { TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE });
                aProjekt.Test_Get.Test_ActivePortGet.Test_WithStatus.Add(aPort);

                aPort = new ActivePortStub { TestOwner = new PassivePortStub { BindTableName = PassiveAppModule.Table_Name } };
                aPort.Test_ActiveConnectorsOfActivePort.Add(new ActiveConnectorStub { TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE });
                aPort.Test_ActiveConnectorsOfActivePort.Add(new ActiveConnectorStub { TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE });
                aProjekt.Test_Get.Test_ActivePortGet.Test_WithStatus.Add(aPort);

                result = LogicDecision.IsCombinationOfSelectedElementsAllowed(aProjekt);
                Assert.IsFalse(result, "Fehler, False erwartet da Teile eines PassiveDevice mit selektiert ist ");





                //Mit gemischten ActivePorts 
                aProjekt = new MainProjectStub();
                aPort = new ActivePortStub { TestOwner = new PassivePortStub { BindTableName = PassiveAppModule.Table_Name } };
                aPort.Test_ActiveConnectorsOfActivePort.Add(new ActiveConnectorStub { TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE });
                aPort.Test_ActiveConnectorsOfActivePort.Add(new ActiveConnectorStub { TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE });
                aProjekt.Test_Get.Test_ActivePortGet.Test_WithStatus.Add(aPort);

                aPort = new ActivePortStub { TestOwner = new PassivePortStub { BindTableName = PassiveAppModule.Table_Name } };
                aPort.Test_ActiveConnectorsOfActivePort.Add(new ActiveConnectorStub { TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE });
                // HARDWARE_OUT next to A_HARDWARE on the second AppModule port still gives true.
                aPort.Test_ActiveConnectorsOfActivePort.Add(new ActiveConnectorStub { TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.HARDWARE_OUT });
                aProjekt.Test_Get.Test_ActivePortGet.Test_WithStatus.Add(aPort);

                result = LogicDecision.IsCombinationOfSelectedElementsAllowed(aProjekt);
                Assert.IsTrue(result, "Fehler, True erwartet da combiniert werden darf ");


                //Mit gemischten ActivePorts 
                aProjekt = new MainProjectStub();
                // A PassiveCombination owner on the first port, with an AppModule port after it,
                // is expected to give false.
                aPort = new ActivePortStub { TestOwner = new PassivePortStub { BindTableName = PassiveCombination.Table_Name } };
                aPort.Test_ActiveConnectorsOfActivePort.Add(new ActiveConnectorStub { TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE });
                aPort.Test_ActiveConnectorsOfActivePort.Add(new ActiveConnectorStub { TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE });
                aProjekt.Test_Get.Test_ActivePortGet.Test_WithStatus.Add(aPort);





                aPort = new ActivePortStub { TestOwner = new PassivePortStub { BindTableName = PassiveAppModule.Table_Name } };
                aPort.Test_ActiveConnectorsOfActivePort.Add(new ActiveConnectorStub { TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE });
                aPort.Test_ActiveConnectorsOfActivePort.Add(new ActiveConnectorStub { TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE });
                aProjekt.Test_Get.Test_ActivePortGet.Test_WithStatus.Add(aPort);

                result = LogicDecision.IsCombinationOfSelectedElementsAllowed(aProjekt);
                Assert.IsFalse(result, "Fehler, False erwartet da eine Combination mit selektiert ist  ");


                aProjekt = new MainProjectStub();
                aPort = new ActivePortStub { TestOwner = new PassivePortStub { BindTableName = PassiveAppModule.Table_Name } };
                aPort.Test_ActiveConnectorsOfActivePort.Add(new ActiveConnectorStub { TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE });
                aPort.Test_ActiveConnectorsOfActivePort.Add(new ActiveConnectorStub { TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE });
                aProjekt.Test_Get.Test_ActivePortGet.Test_WithStatus.Add(aPort);



                // A PassiveFlag owner beside an AppModule port is expected to give false.
                aPort = new ActivePortStub { TestOwner = new PassivePortStub { BindTableName = PassiveFlag.Table_Name } };
                aPort.Test_ActiveConnectorsOfActivePort.Add(new ActiveConnectorStub { TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE });
                aPort.Test_ActiveConnectorsOfActivePort.Add(new ActiveConnectorStub { TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE });
                aProjekt.Test_Get.Test_ActivePortGet.Test_WithStatus.Add(aPort);

                result = LogicDecision.IsCombinationOfSelectedElementsAllowed(aProjekt);
                Assert.IsFalse(result, "Fehler, False erwartet da eine Combination mit selektiert ist  ");



                aProjekt = new MainProjectStub();
                // Uses the same two all-A AppModule ports that gave true in the second check, so
                // ReadOnly is the only difference behind the expected false.
                aProjekt.ReadOnly = true;
                aPort = new ActivePortStub { TestOwner = new PassivePortStub { BindTableName = PassiveAppModule.Table_Name } };
                aPort.Test_ActiveConnectorsOfActivePort.Add(new ActiveConnectorStub { TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE });
                aPort.Test_ActiveConnectorsOfActivePort.Add(new ActiveConnectorStub { TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE });
                aProjekt.Test_Get.Test_ActivePortGet.Test_WithStatus.Add(aPort);

                aPort = new ActivePortStub { TestOwner = new PassivePortStub { BindTableName = PassiveAppModule.Table_Name } };
                aPort.Test_ActiveConnectorsOfActivePort.Add(new ActiveConnectorStub { TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE });
                aPort.Test_ActiveConnectorsOfActivePort.Add(new ActiveConnectorStub { TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE });
                aProjekt.Test_Get.Test_ActivePortGet.Test_WithStatus.Add(aPort);

                result = LogicDecision.IsCombinationOfSelectedElementsAllowed(aProjekt);
                Assert.IsFalse(result, "Fehler, False erwartet da eine Combination mit selektiert ist  ");




            }

            /// <summary>
            /// A project stub that overrides only the accessors and flag the decision reads;
            /// everything else comes from the empty template base.
            /// </summary>
            class MainProjectStub : MainProjectStubTemplateEmpty
            {

                /// <summary>
                /// Public field so the test can reach the port list directly through
                /// Test_Get.Test_ActivePortGet.Test_WithStatus.
                /// </summary>
                public MainProjectGetStub Test_Get = new MainProjectGetStub();

                public event DelegateDeviceNumberChanged EventDeviceNumberChanged;

                public event DelegateAppModuleListChanged EventAppModuleListChanged;

                /// <summary>
                /// Get and GetMain both return the same Test_Get instance, so the logic sees the
                /// same ports through either accessor.
                /// </summary>
                public override Projects.Get.iProjectGet Get
                {
                    get
                    {
                        return Test_Get;
                    }
                }

                public override Projects.Get.IProjectGetMain GetMain
                {
                    get
                    {
                        return Test_Get;
                    }
                }


                /// <summary>
                /// Plain auto-property override, so the test can set ReadOnly; it stays false
                /// unless assigned.
                /// </summary>
                public override bool ReadOnly
                {
                    get;
                    set;
                }
            }

            /// <summary>
            /// Getter stub that routes the ActivePort and ActiveConnector lookups to its two public
            /// stub fields.
            /// </summary>
            class MainProjectGetStub : Projects.Get.ProjectGetMainStubTemplateEmpty
            {
                /// <summary>
                /// Both getters are created once for each project stub, so every lookup on one
                /// project hits the same lists.
                /// </summary>
                public ActivePortGetStub Test_ActivePortGet = new ActivePortGetStub();
                public ActiveConnectorGetStub Test_ActiveConnector = new ActiveConnectorGetStub();


                public override iProjectGetActivePort ActivePort
                {
                    get
                    {
                        return Test_ActivePortGet;
                    }
                }

                public override iProjectGetActiveConnector ActiveConnector
                {
                    get
                    {
                        return Test_ActiveConnector;
                    }
                }
            }

            /// <summary>
            /// Stands in for the active-port query and returns a fixed list, whatever status is
            /// asked for.
            /// </summary>
            class ActivePortGetStub : ProjectGetActivePortStubTemplateEmpty
            {


                public List<iActivePort> Test_WithStatus = new List<iActivePort>();
                /// <summary>
                /// Records every status argument in call order; no assertion in this file reads it.
                /// </summary>
                public List<iStatus> Test_AbgefragteStatus = new List<iStatus>();

                /// <summary>
                /// Hands back the live Test_WithStatus list, not a copy, so anything the caller
                /// changes in it also changes the test data.
                /// </summary>
                public override List<iActivePort> WithStatus(iStatus status)
                {
                    Test_AbgefragteStatus.Add(status);
                    return Test_WithStatus;
                }
            }

            class ActiveConnectorGetStub : ProjectGetActiveConnenctorStubTemplateEmpty
            {
                /// <summary>
                /// The cast means any iActivePort other than ActivePortStub throws
                /// InvalidCastException. A null port throws NullReferenceException on the field
                /// access.
                /// </summary>
                public override List<iActiveConnector> OfActivePort(iActivePort theport)
                {
                    return ((ActivePortStub)theport).Test_ActiveConnectorsOfActivePort;
                }
            }


            class ActivePortStub : ActivePortStubTemplateEmpty
            {
                /// <summary>
                /// This one list is served both by ActiveConnectors and by
                /// ActiveConnectorGetStub.OfActivePort, so both paths give the same connectors.
                /// </summary>
                public List<iActiveConnector> Test_ActiveConnectorsOfActivePort = new List<iActiveConnector>();

                public override List<iActiveConnector> ActiveConnectors
                {
                    get
                    {
                        return Test_ActiveConnectorsOfActivePort;
                    }
                }

                /// <summary>
                /// Settable backing for the read-only Owner override, filled through the object
                /// initialiser in each scenario.
                /// </summary>
                public iPassivePort TestOwner { get; set; }
                public override iPassivePort Owner
                {
                    get
                    {
                        return TestOwner;
                    }
                }
            }

            /// <summary>
            /// Connector stub whose HardwareType is set per connector. Its Connected state is
            /// fixed.
            /// </summary>
            class ActiveConnectorStub : ActiveConnectorStubTemplateEmpty
            {

                /// <summary>
                /// Nothing in this file assigns this field, so Connected reads false for every stub
                /// connector.
                /// </summary>
                private bool Test_Connected;

                public override bool Connected
                {
                    get
                    {
                        return Test_Connected;
                    }
                    // Any write to Connected during the call throws NotImplementedException and
                    // ends the test with that exception.
                    set
                    {
                        throw new NotImplementedException();
                    }
                }



                /// <summary>
                /// Settable backing for HardwareType, which is the only connector detail the
                /// scenarios vary.
                /// </summary>
                public ConnectorHardwareTyp TestHardwareType { get; set; }
                public override ConnectorHardwareTyp HardwareType
                {
                    get
                    {
                        return TestHardwareType;
                    }
                }
            }

            /// <summary>
            /// Passive port stub whose bind table name can be set, so a scenario can pose as an
            /// AppModule, Device, Combination or Flag owner.
            /// </summary>
            class PassivePortStub : PassivePortStubTemplateEmpty
            {
                public override string BindTableName
                {
                    get;
                    set;
                }
            }
        }

        #endregion


        #region allgemein
        /// <summary>
        /// A value type holding two integers, Port and Connector; copies are independent because it
        /// is a struct.
        /// </summary>
        private struct Affecting
        {
            public int Port;
            public int Connector;
        }

        /// <summary>
        /// NONE is the first member and so has value zero, which makes it the default of an
        /// unassigned SourceType.
        /// </summary>
        private enum SourceType
        {
            NONE, Normal, A_Hardware, B_Hardware, AB_Hardware, All_Types, CombinationConnector
        }
        #endregion
    }
}
