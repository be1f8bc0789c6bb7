/*
 * Part of the static LogicDecision class: a merge step for a recursive hardware check over nets,
 * read-only queries on whether nets, subnets or texts are highlighted, a guard for combining
 * selected ports, the private types that carry hardware results and shared run state, and an NUnit
 * test of the connection rules. ProcessRecursion and CheckNetHardware pass one
 * CheckNetHardwareRunData object between them, and its list of checked connectors stops a
 * connector from being processed twice for the same port index. Each highlight query builds a
 * Status with only the highlight flag set and requires every collected item's Status to contain
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Core.Graphic;
using System.Windows;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Get;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core;
using Cyvofen.Fmsc.Projects.Data.Passive;
using NUnit.Framework;

namespace Cyvofen.Fmsc
{
    public static partial class LogicDecision
    {

        /// <summary>
        /// Runs CheckNetHardware for a connector not yet checked under the current port index, and
        /// appends one merged result per hardware result to the caller's list. Returns true when
        /// the connector was processed and false when it was skipped as already checked. This
        /// method does not add the connector to the checked list itself.
        /// </summary>
        static bool ProcessRecursion(iActiveConnector connector, CheckNetHardwareRunData run, List<CheckNetHardwareResult> result, bool runningPair)
        {
            // A connector counts as already checked only if all three match: its Index, the same
            // project instance by reference (indexes repeat across main and combination projects),
            // and a PortIndex equal to the run's current SwitchedFromMainToCombination. The same
            // connector reached through a different combination port is therefore processed again.
            if (!run.ListeUeberpruefterConnectoren.Exists(c => c.Connector.Index == connector.Index && object.ReferenceEquals(c.Connector.Project, connector.Project) && c.PortIndex == run.SwitchedFromMainToCombination))
            {
                // Recursion continues through CheckNetHardware, which receives the same run
                // object, so the checked list and the switch values are shared across every level.
                List<CheckNetHardwareResult> liste = CheckNetHardware(connector, run);
                foreach (var hardwareResult in liste)
                {
                    // Each merged result starts permissive: both sides allowed, no hardware need
                    // and no source. Only the port, connector and device identifiers are copied
                    // over, so DeviceNumber keeps its -1 wildcard if the inner result had it.
                    CheckNetHardwareResult mergeResult = new CheckNetHardwareResult()
                    {
                        AllowA = true,
                        AllowB = true,
                        HardwareNeed = false,
                        Source = SourceType.NONE,
                        ActivePortIndex = hardwareResult.ActivePortIndex,
                        ConnectorIndex = hardwareResult.ConnectorIndex,
                        DeviceNumber = hardwareResult.DeviceNumber,
                    };
                    // A result whose source already is A hardware blocks A for the caller, and B
                    // hardware blocks B. In these cases HardwareNeed is not carried over and stays
                    // false.
                    if (hardwareResult.Source == SourceType.A_Hardware)
                        mergeResult.AllowA = false;
                    else if (hardwareResult.Source == SourceType.B_Hardware)
                        mergeResult.AllowB = false;

                    // Without a source, the flags are carried only when hardware is needed.
                    if (hardwareResult.Source == SourceType.NONE)
                    {
                        if (hardwareResult.HardwareNeed)
                        {
                            // The allow flags are turned around here. For example, an inner result
                            // with AllowA = true and AllowB = false gives a merged result with
                            // AllowA = false and AllowB = true. When both sides are allowed, both
                            // stay true. When neither is allowed, both become false.
                            if (hardwareResult.AllowA && !hardwareResult.AllowB)
                                mergeResult.AllowA = false;
                            else if (hardwareResult.AllowB && !hardwareResult.AllowA)
                                mergeResult.AllowB = false;
                            else if (!hardwareResult.AllowA && !hardwareResult.AllowB)
                            {
                                mergeResult.AllowA = false;
                                mergeResult.AllowB = false;
                            }
                        }


                        // The need is carried upward only for results without a source, so a
                        // caller further up still sees that a sink requires hardware.
                        if (hardwareResult.HardwareNeed)
                            mergeResult.HardwareNeed = true;
                    }


                    // When the recursion runs across a pair, the two affect lists are swapped, so
                    // what the inner result affects directly is recorded as inverted and the other
                    // way round.
                    if (runningPair)
                    {
                        mergeResult.Affects.AddRange(hardwareResult.AffectsInverted);
                        mergeResult.AffectsInverted.AddRange(hardwareResult.Affects);
                    }
                    else
                    {
                        mergeResult.Affects.AddRange(hardwareResult.Affects);
                        mergeResult.AffectsInverted.AddRange(hardwareResult.AffectsInverted);
                    }


                    // The merged results go into the caller's list, which grows across calls. The
                    // list is never cleared here.
                    result.Add(mergeResult);

                }
                return true;
            }
            // The connector was already checked for this port index, so nothing is added.
            return false;
        }


        /// <summary>
        /// Returns true only if the net has at least one active segment and every one of them
        /// contains the highlight status. For a net with no segments it returns false, not true.
        /// </summary>
        public static bool IsNetHighlighted(iProject project, int net)
        {
            bool returnValue = true;
            // The Status used for comparison has only Status_Highlight set, so the test is whether
            // each segment carries the highlight flag, whatever other flags it has.
            Status highlightOnly = new Status();
            highlightOnly.Status_Highlight = true;
            List<Projects.Data.Active.IActiveNetSegment> netList = project.Get.ActiveNetSegment.OfNet(net);
            foreach (var element in netList)
            {
                // The loop stops at the first segment without the highlight flag.
                if (!element.Status.Contains(highlightOnly))
                {
                    returnValue = false;
                    break;
                }
            }
            // Without this check, an empty segment list would leave the initial true and report an
            // empty net as highlighted.
            if (netList.Count == 0)
                returnValue = false;
            return returnValue;
        }


        /// <summary>
        /// Gibt True zurück wenn alle dem SubNet zugehörigen ActiveNetSegments den Status Highlight haben.
        /// </summary>
        public static bool IsSubNetHighlighted(iProject project, Projects.Data.Active.IActiveNetSegment activeNetSegment)
        {
            // Unlike IsNetHighlighted, there is no empty-list check here. If OfSubnet returns no
            // segments, the result stays true.
            bool returnValue = true;
            Status highlightOnly = new Status();
            highlightOnly.Status_Highlight = true;
            List<Projects.Data.Active.IActiveNetSegment> netList = project.Get.ActiveNetSegment.OfSubnet(activeNetSegment);
            foreach (var element in netList)
            {
                if (!element.Status.Contains(highlightOnly))
                {
                    returnValue = false;
                    break;
                }
            }
            return returnValue;
        }


        /// <summary>
        /// Collects the texts bound to the object. For an active port, this also includes the texts
        /// bound to each of its connectors. The method returns true only if at least one text
        /// exists and all of them are highlighted.
        /// </summary>
        public static bool AreTextsOfObjectHighlighted(iProject project, iDataItem activeObject)
        {
            bool returnValue = true;
            Status highlightOnly = new Status();
            highlightOnly.Status_Highlight = true;

            List<iActiveText> activeTextList = new List<iActiveText>();
            // Only ActivePort instances take this extra step. Texts are looked up by the bound
            // connector's table name and index, not by the port's.
            if (activeObject is ActivePort)
            {
                List<iActiveConnector> connectorList = project.Get.ActiveConnector.ByBinding(activeObject.TableName, activeObject.Index);
                foreach (var connector in connectorList)
                {
                    activeTextList.AddRange(project.Get.ActiveText.ByBinding(connector.TableName, connector.Index));
                }
            }
            // The object's own texts are added for every object type, including ports.
            activeTextList.AddRange(project.Get.ActiveText.ByBinding(activeObject.TableName, activeObject.Index));

            foreach (var element in activeTextList)
            {
                if (!element.Status.Contains(highlightOnly))
                {
                    returnValue = false;
                    break;
                }
            }
            // An object with no texts at all is reported as not highlighted.
            if (activeTextList.Count == 0)
                returnValue = false;
            return returnValue;
        }


        /// <summary>
        /// Decides whether the currently selected active ports may be combined. A read-only
        /// project, fewer than two selected ports, any port owned by a passive device, combination
        /// or flag, or two distinct flags of one net reached through fixed segments each make the
        /// result false.
        /// </summary>
        public static bool IsCombinationOfSelectedElementsAllowed(IMainProject mainProject)
        {
            if (mainProject.ReadOnly)
                return false;

            iProjectGet pg = mainProject.Get;
            Status selectedOnly = new Status();
            selectedOnly.Status_Select = true;
            // The selection is read from the project by status. A Status with only Status_Select
            // set matches every selected port.
            List<iActivePort> activePortlist = pg.ActivePort.WithStatus(selectedOnly);

            // A combination needs at least two selected ports. For example, one selected port
            // gives false before any connector is examined.
            if (activePortlist.Count < 2)
                return false;


            List<iActiveConnector> activeConnectorList = new List<iActiveConnector>();
            foreach (var ap in activePortlist)
            {
                // Ports whose owner is bound to a passive device, combination or flag table cause
                // an immediate false. Ports without an owner skip this check.
                iBindItem activeOwner = ap.Owner;
                if (activeOwner != null)
                {
                    if (activeOwner.BindTableName == PassiveDevice.Table_Name)
                        return false;
                    if (activeOwner.BindTableName == PassiveCombination.Table_Name)
                        return false;
                    if (activeOwner.BindTableName == PassiveFlag.Table_Name)
                        return false;
                }

                List<iActiveConnector> connectorList = ap.ActiveConnectors;
                foreach (var connector in connectorList)
                {
                    // Only connected connectors have a net at their grid point. Unconnected
                    // connectors are skipped.
                    if (connector.Connected)
                    {
                        // The first net segment at the connector's grid point is taken as the
                        // start, and its whole subnet is fetched.
                        Fmsc.Projects.Data.Active.IActiveNetSegment activNet = mainProject.Get.ActiveNetSegment.AtGridPoint(connector.Position)[0];
                        List<Fmsc.Projects.Data.Active.IActiveNetSegment> netSegmentList = mainProject.Get.ActiveNetSegment.OfSubnet(activNet);
                        // The starting segment is removed so that only the other segments of the
                        // subnet are searched for flags.
                        netSegmentList.Remove(activNet);
                        netSegmentList.RemoveAll(n => !n.Fix);  // alle nicht fixierten NetzeSegmente lassen sich beliebig verbinden    
                        foreach (Fmsc.Projects.Data.Active.IActiveNetSegment ans in netSegmentList)
                        {
                            // A flag is searched for at the segment's start point first and then
                            // at its end point, computed as X + Width and Y + Height. For example,
                            // a segment at (10,20) with width 5 and height 0 is also checked at
                            // (15,20).
                            iActiveConnector acFlag = mainProject.Get.ActiveConnector.AtGridPoint(ans.Position);
                            if (acFlag == null)
                                acFlag = mainProject.Get.ActiveConnector.AtGridPoint(new GridPoint(ans.X + ans.Width, ans.Y + ans.Height));
                            if (acFlag != null && acFlag.IsFlag)
                            {
                                // The collected list spans all selected ports. A second flag on
                                // the same Net with a different Index blocks the combination. The
                                // same flag found again through another segment or port has an
                                // equal Index, so it is only added again and does not block.
                                if (activeConnectorList.Exists(f => f.Net == acFlag.Net && !(f.Index == acFlag.Index)))
                                    return false;
                                activeConnectorList.Add(acFlag);
                            }
                        }
                    }
                }
            }

            // No blocking case was found for any selected port.
            return true;
        }





        /// <summary>
        /// The result of one hardware check, merged upward by ProcessRecursion. It holds the source
        /// type, the allow flags for sides A and B, the hardware need, two affect lists and the
        /// port, connector and device identifiers.
        /// </summary>
        private class CheckNetHardwareResult
        {
            /// <summary>
            /// The affect lists are created here and exposed without setters, so callers fill them
            /// in place and they are never null.
            /// </summary>
            private List<Affecting> _Affects = new List<Affecting>();
            private List<Affecting> _AffectsInverted = new List<Affecting>();
            /// <summary>
            /// The value -1 marks a port or connector index that was not set.
            /// </summary>
            public int ActivePortIndex = -1;
            public int ConnectorIndex = -1;

            /// <summary>
            /// DeviceNumber starts at -1, which DeviceNummberMatch treats as matching any device.
            /// </summary>
            public CheckNetHardwareResult()
            {
                DeviceNumber = -1;
            }

            public SourceType Source { get; set; }

            public int DeviceNumber { get; set; }

            public bool HardwareNeed { get; set; }

            public bool AllowA { get; set; }

            public bool AllowB { get; set; }

            public List<Affecting> Affects
            {
                get { return _Affects; }
            }

            public List<Affecting> AffectsInverted
            {
                get { return _AffectsInverted; }
            }

            /// <summary>
            /// Two results match when their device numbers are equal or when either one is still
            /// -1. For example, 3 and -1 match, 3 and 3 match, but 3 and 4 do not.
            /// </summary>
            public bool DeviceNummberMatch(CheckNetHardwareResult checkNetHardwareResult)
            {
                if (DeviceNumber == checkNetHardwareResult.DeviceNumber || DeviceNumber == -1 || checkNetHardwareResult.DeviceNumber == -1)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// State shared by one recursive hardware check across all levels of CheckNetHardware and
        /// ProcessRecursion.
        /// </summary>
        private class CheckNetHardwareRunData
        {
            public bool IsPaired = false;
            /// <summary>
            /// Each connector processed in this run, together with the port index that was current
            /// at the time. ProcessRecursion reads this list to skip repeats.
            /// </summary>
            public List<CheckedConnector> ListeUeberpruefterConnectoren = new List<CheckedConnector>();
            /// <summary>
            /// Its current value becomes the PortIndex key of the checked-connector test, with -1
            /// as the start value.
            /// </summary>
            public int SwitchedFromMainToCombination = -1;
            public string SwitchedFromCombinationToMain = string.Empty;
        }

        /// <summary>
        /// A checked connector is identified by the connector's Index and project reference
        /// together with this port index, not by object identity alone.
        /// </summary>
        private class CheckedConnector
        {
            public iActiveConnector Connector { get; set; }

            public int PortIndex { get; set; }
        }

        private class CheckNetResult
        {
            /// <summary>
            /// The hardware result list is created in the constructor, so it is non-null unless a
            /// caller assigns null through the public setter.
            /// </summary>
            public CheckNetResult()
            {
                HardwareResults = new List<CheckNetHardwareResult>();
            }
            public List<CheckNetHardwareResult> HardwareResults { get; set; }

            public bool ContainsCombinationConnector { get; set; }

            public bool ContainsFlag { get; set; }
        }

        #region tests
        [TestFixture]
        private partial class Test_LogicDecision_IsConnectionAllowed
        {
            /// <summary>
            /// Builds two small projects, each made of a main project and one combination project,
            /// and checks IsConnectionAllowed in both directions for each. The first, with an
            /// A-hardware source, must allow the connection. The second, with a source without
            /// hardware, must refuse it.
            /// </summary>
            [Test]
            public void Test_CombinationInnenVerbundenMitNeedHardware()
            {
                // The combination project is linked to the main project through Owner and is
                // registered in the main project's list of combination projects. Its Name matches
                // the passive combination stub registered below.
                Test_LogicDecision_IsConnectionAllowed.MainProjectStub project = new Test_LogicDecision_IsConnectionAllowed.MainProjectStub();
                Test_LogicDecision_IsConnectionAllowed.CombinationProjectStub combinationProject = new Test_LogicDecision_IsConnectionAllowed.CombinationProjectStub() { Owner = project, Name = "TestCombination" };
                project.TestCombinationProjects.Add(combinationProject);

                // BaseObjectProvider muss gestüzt aber mit eintrag belegt werden, damit das MainProject das ActiveObject als aktives Object erkennt. am besten ProjectStubs nutzen
                project.Test_BaseObjectProvider = new BaseObjectProviderStub();
                // The combination project needs its own base object provider, so its connectors
                // are found as well.
                combinationProject.Test_BaseObjectProvider = new BaseObjectProviderStub();


                #region Projekt testAufbau
                //  (Flag)------(CombiConnector)
                //   ||        ||             ||
                //   ||        ||             ||
                // (ActiveConnector Source)---(device NeedHardware)
                #region Objekte Neu erstellen

                #region Main Objekte

                Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub ac1 = new Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub()
                {
                    Index = 1,
                    Project = project,
                    Id = "Cyvofen_Id_Test_Source",
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.A_HARDWARE,
                };
                // The source's port sits on a passive device stub built with device number 0, and
                // its hardware type is A_HARDWARE.
                ac1.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new PassiveDeviceStub(0)));
                project.Test_Get.Test_ActiveConnector.TestAll.Add(ac1);
                // Each connector gets a base entry with the same Id and an empty pairing. Without
                // it, the stubbed project does not recognize the connector.
                project.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_Source", TestPairing = string.Empty });


                // This is the main-side connector of the combination instance. Its ConnectorLink
                // of 8 is the index of the passive port that the inner combination connector is
                // built on further down.
                Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub acCombinationNeedHardware1 = new Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub()
                {
                    Index = 2,
                    Project = project,
                    Id = "Cyvofen_Id_Test_CombinationInstanzConnector1",
                    ConnectorLink = 8,
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                };
                acCombinationNeedHardware1.Test_MyOwner = new ActivePortStub(2, new PassivePortStub(2, new IdItemStub()));

                project.Test_Get.Test_ActiveConnector.TestAll.Add(acCombinationNeedHardware1);
                project.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_CombinationInstanzConnector1", TestPairing = string.Empty });


                PassiveCombinationStub pcCombination1 = new PassiveCombinationStub() { Name = "TestCombination" };
                // The passive combination is registered under active port index 2, which is the
                // Index of the instance port created next.
                project.Test_Get.TestPassiveCombination.TestOfActivePort.Add(2, pcCombination1);

                ActivePortStub apCombination1 = new ActivePortStub() { Index = 2 };
                // The instance port is listed under the combination's name "TestCombination",
                // which is also the combination project's Name.
                project.Test_Get.Test_ActivePortGet.TestOfCombinationProject.Add("TestCombination", new List<iActivePort>() { apCombination1 });


                #endregion

                #region CombinationObjekte
                // Inside the combination, the combination connector sits on passive port 8 and is
                // connected on net 1 with the hardware sink.
                Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub acCombination1 = new Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub()
                {
                    Index = 1,
                    Project = combinationProject,
                    Id = "Cyvofen_Id_Test_combinationConnector",
                    Test_IsCombinationConnector = true,
                    BindIndex = 1,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                };
                acCombination1.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(8, new IdItemStub()));
                combinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(acCombination1);
                combinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_combinationConnector", TestPairing = string.Empty });
                // The inner port and its passive port are registered for the lookups by binding
                // and by index that lead from the link value 8 to this connector.
                combinationProject.Test_Get.Test_ActivePortGet.TestByBinding.Add(acCombination1.MyOwner);
                combinationProject.Test_Get.Test_PassivePort.Test_ByIndex.Add((PassivePortStub)acCombination1.MyOwner.Owner);


                // The sink requires hardware (NEED_HARDWARE) and is connected on net 1 together
                // with the inner combination connector.
                Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub acCombinationNeedHardwareSink1 = new Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub()
                {
                    Index = 2,
                    Project = project,
                    Id = "Cyvofen_Id_Test_combinationNeedHardwareSink",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.NEED_HARDWARE,
                };
                acCombinationNeedHardwareSink1.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new IdItemStub()));
                combinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(acCombinationNeedHardwareSink1);
                combinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_combinationNeedHardwareSink", TestPairing = string.Empty });




                #endregion

                #endregion
                #endregion


                //Test
                string eRule;

                // With an A-hardware source, the sink's hardware need inside the combination can
                // be met, so both orders of arguments must be allowed.
                bool returner = LogicDecision.IsConnectionAllowed(ac1, acCombinationNeedHardware1, out eRule);
                Assert.IsTrue(returner, "Connection  erlaubt   A hardware");

                returner = LogicDecision.IsConnectionAllowed(acCombinationNeedHardware1, ac1, out eRule);
                Assert.IsTrue(returner, "Connection  erlaubt   A hardware");


                // The second scenario starts from fresh stubs, so nothing from the first scenario
                // carries over.
                project = new Test_LogicDecision_IsConnectionAllowed.MainProjectStub();
                combinationProject = new Test_LogicDecision_IsConnectionAllowed.CombinationProjectStub() { Owner = project, Name = "TestCombination" };
                project.TestCombinationProjects.Add(combinationProject);

                // BaseObjectProvider muss gestüzt aber mit eintrag belegt werden, damit das MainProject das ActiveObject als aktives Object erkennt. am besten ProjectStubs nutzen
                project.Test_BaseObjectProvider = new BaseObjectProviderStub();
                combinationProject.Test_BaseObjectProvider = new BaseObjectProviderStub();


                #region Projekt testAufbau
                //            (Source)---(needHardware)
                //            ||                     ||
                //            ||                     ||
                //   (CcombiAInput)-- (CcombiBInPut)----(CombiANeedHardwareInput)
                #region Objekte Neu erstellen

                #region Main Objekte

                ac1 = new Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub()
                {
                    Index = 1,
                    Project = project,
                    Id = "Cyvofen_Id_Test_AP1-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 1,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                };
                // This time the source has NO_HARDWARE and its port is owned by a plain item stub
                // rather than a device.
                ac1.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new IdItemStub()));
                project.Test_Get.Test_ActiveConnector.TestAll.Add(ac1);
                project.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_AP1-C1", TestPairing = string.Empty });

                #region port2
                // The instance connector links through ConnectorLink 6 to the inner connector on
                // passive port 6.
                Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub ac_AP2_C1 = new Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub()
                {
                    Index = 2,
                    Project = project,
                    Id = "Cyvofen_Id_Test_AP2-C1",
                    ConnectorLink = 6,
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = false,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                };
                ac_AP2_C1.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new IdItemStub()));
                project.Test_Get.Test_ActiveConnector.TestAll.Add(ac_AP2_C1);
                project.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_AP2-C1", TestPairing = string.Empty });


                // The passive combination is again registered under active port index 2. Unlike
                // the first scenario, no instance port is listed under the combination name.
                PassiveCombinationStub pcCombination2 = new PassiveCombinationStub { Name = "TestCombination" };
                project.Test_Get.TestPassiveCombination.TestOfActivePort.Add(2, pcCombination2);


                #endregion
                #endregion

                #region CombinationObjekte

                #region port3

                Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub ac_AP3_C1 = new Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub()
                {
                    Index = 1,
                    Project = combinationProject,
                    Id = "Cyvofen_Id_Test_AP3-C1",
                    Test_IsCombinationConnector = true,
                    BindIndex = 1,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = true,
                    Has_Source = true,
                    TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.NO_HARDWARE,
                };
                // The inner combination connector sits on passive port 6, matching the link of the
                // main-side connector.
                ac_AP3_C1.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(6, new IdItemStub()));
                combinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(ac_AP3_C1);
                combinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_AP3-C1", TestPairing = string.Empty });
                combinationProject.Test_Get.Test_ActivePortGet.TestByBinding.Add(ac_AP3_C1.MyOwner);
                combinationProject.Test_Get.Test_PassivePort.Test_ByIndex.Add((PassivePortStub)ac_AP3_C1.MyOwner.Owner);
                #endregion


                #region port4
                // The NEED_HARDWARE sink is connected on net 1 together with the inner combination
                // connector.
                Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub ac_AP4_C1 = new Test_LogicDecision_IsConnectionAllowed.ActiveConnectorStub()
                {
                    Index = 2,
                    Project = project,
                    Id = "Cyvofen_Id_Test_AP4-C1",
                    Test_IsCombinationConnector = false,
                    BindIndex = 2,
                    Connected = true,
                    Net = 1,
                    Data_Type = "testType",
                    TestIsSource = false,
                    Has_Source = false,
                    TestHardwareType = Core.Interfaces.Enums.ConnectorHardwareTyp.NEED_HARDWARE,
                };
                ac_AP4_C1.Test_MyOwner = new ActivePortStub(1, new PassivePortStub(1, new IdItemStub()));
                combinationProject.Test_Get.Test_ActiveConnector.TestAll.Add(ac_AP4_C1);
                combinationProject.Test_BaseObjectProvider.TestBaseList.Add(new BaseConnectorStub() { TestId = "Cyvofen_Id_Test_AP4-C1", TestPairing = string.Empty });
                #endregion

                #endregion
                #endregion
                #endregion


                //Test
                returner = LogicDecision.IsConnectionAllowed(ac1, ac_AP2_C1, out eRule);
                // No hardware source reaches the sink that needs hardware, so the connection must
                // be refused.
                Assert.IsFalse(returner, "Connection nicht erlaubt   keine hardware");

                // The refusal must hold when the two connectors are passed in swapped order, too.
                returner = LogicDecision.IsConnectionAllowed(ac_AP2_C1, ac1, out eRule);
                Assert.IsFalse(returner, "Connection nicht erlaubt   keine hardware");
            }


        }
        #endregion

    }
}
