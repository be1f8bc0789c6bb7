/*
 * Decides whether two active connectors may be joined, and returns false with a message key when a
 * rule is broken. IsConnectionAllowed first applies direct rules to the two connectors. It then
 * calls CheckNet for each side, which collects flag and combination-connector markers from the
 * connector's net and asks CheckNetHardware for a list of hardware results. CheckNetHardware walks
 * the net, and CheckAllOuterInstances carries the walk from a combination project out to each
 * matching port instance in its owning main project, while connector links lead from main
 * connectors back into combination projects. One CheckNetHardwareRunData object is shared through
 * a walk and records visited connectors, the port and project crossed last, and the pairing state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Fmsc.Projects.Data.Passive;

namespace Cyvofen.Fmsc
{
    public static partial class LogicDecision
    {
        /// <summary>
        /// Matches hardware results whose net has a real source; IsConnectionAllowed uses it to
        /// decide which side supplies the source and whether the source-versus-consumer rules apply
        /// at all.
        /// </summary>
        private static Predicate<CheckNetHardwareResult> predHardware = delegate(CheckNetHardwareResult h) { return h.Source != SourceType.NONE; };

        /// <summary>
        /// Rules run from cheap to expensive: connector properties first, then the net walks done
        /// by CheckNet, and the first failing rule sets message and returns false. On success
        /// message stays empty. A data type mismatch can be resolved here as a side effect through
        /// checkFlagSwitchDataType, which changes connector data types in the project.
        /// </summary>
        public static bool IsConnectionAllowed(iActiveConnector activeConnector1, iActiveConnector activeConnector2, out string message)
        {
            message = "";
            // Joining two combination connectors directly is rejected before any net is examined.
            if (activeConnector1.IsCombinationConnector && activeConnector2.IsCombinationConnector)
            {
                message = "Cyvofen_Id_Info_Connections_TwoCombinationConnectors";
                return false;//noch nicht explizit erlaubt
            }
            // Different data types are tolerated only when checkFlagSwitchDataType can copy the
            // other side's type onto an unconnected flag; that change is applied to the project at
            // once and stays even if a later rule rejects the connection.
            if (activeConnector1.Data_Type !=  activeConnector2.Data_Type)
            {
                if (!checkFlagSwitchDataType(activeConnector1, activeConnector2))
                {
                    message = "Cyvofen_Id_Info_Connections_DifferentDataType";
                    return false;
                }     
            }
            // Joining two nets that each already have a source would give the resulting net two
            // sources.
            if (activeConnector1.Has_Source && activeConnector2.Has_Source)
            {
                message = "Cyvofen_Id_Info_Connections_TwoSources";
                return false;//Zweimal Source
            }

            // CheckNetHardware always returns a list, never null, so Exists can be called on both
            // HardwareResults below without a null test.
            CheckNetResult c1 = CheckNet(activeConnector1);
            CheckNetResult c2 = CheckNet(activeConnector2);

            // These net-level tests also catch plain connectors that merely share a net with a
            // flag or a combination connector, which the direct test above does not see.
            if (c1.ContainsFlag && c2.ContainsFlag)
            {
                message = "Cyvofen_Id_Info_Connections_TwoFlags";
                return false;
            }
            if (c1.ContainsCombinationConnector && c2.ContainsCombinationConnector)
            {
                message = "Cyvofen_Id_Info_Connections_TwoCombinationConnectors";
                return false;
            }
            // When at least one side yields a result with a source, that side's results are
            // matched against every result of the other side; otherwise the else branch compares
            // two sides without a source.
            if (c1.HardwareResults.Exists(predHardware) || c2.HardwareResults.Exists(predHardware))
            {
                CheckNetResult d;
                CheckNetResult e;

                // If both sides have a source result, c1 is taken as the source side.
                if (c1.HardwareResults.Exists(predHardware))
                {
                    d = c1;
                    e = c2;
                }
                else
                {
                    d = c2;
                    e = c1;
                }
                // Only results that carry a source are tested; the other side's results act as the
                // consumers that must accept it.
                foreach (CheckNetHardwareResult d1 in d.HardwareResults)
                {
                    if (d1.Source != SourceType.NONE)
                    {
                        foreach (CheckNetHardwareResult d2 in e.HardwareResults)
                        {
                            // An ActivePortIndex of -1 means the result is not tied to one
                            // instance of a combination, so it is compared with every result;
                            // otherwise only results from the same port instance are compared,
                            // e.g. indices 2 and 2 are tested, 2 and 5 are skipped.
                            if (d2.ActivePortIndex == -1 || d1.ActivePortIndex == -1 || d1.ActivePortIndex == d2.ActivePortIndex)
                            {                                
                                // An A or B hardware source is refused only when the consumer does
                                // not allow that kind and DeviceNummberMatch reports a match
                                // between the two results.
                                if (d1.Source == SourceType.A_Hardware)
                                {
                                    if (!d2.AllowA)
                                    {
                                        if (d1.DeviceNummberMatch(d2))
                                        {
                                            message = "Cyvofen_Id_Info_Connections_RequiresPair";
                                            return false;
                                        }
                                    }
                                }
                                else if (d1.Source == SourceType.B_Hardware)
                                {
                                    if (!d2.AllowB)
                                    {
                                        if (d1.DeviceNummberMatch(d2))//Paarung Überprüfung
                                        {
                                            message = "Cyvofen_Id_Info_Connections_RequiresPair";
                                            return false;
                                        }
                                    }
                                }
                                else if (d1.Source == SourceType.Normal)
                                {
                                    if (d2.HardwareNeed)//nur Normale und ob Hardware gebraucht wird
                                    {
                                        message = "Cyvofen_Id_Info_Connections_RequiresHardware";
                                        return false;
                                    }
                                }
                                else if (d1.Source == SourceType.All_Types)
                                {
                                    // All_Types is handled like Normal: it fails only when the
                                    // consumer needs hardware.
                                    if (d2.HardwareNeed)
                                    {
                                        message = "Cyvofen_Id_Info_Connections_RequiresHardware";
                                        return false;
                                    }
                                }
                                else if (d1.Source == SourceType.AB_Hardware)
                                {
                                    // An AB_Hardware source fails when the consumer needs hardware
                                    // and does not allow both kinds; for example AllowA true with
                                    // AllowB false gives RequiresPair.
                                    if (d2.HardwareNeed && (!d2.AllowA || !d2.AllowB))
                                    {                                    
                                        message = "Cyvofen_Id_Info_Connections_RequiresPair";
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
                // Reached when no pair of results broke a rule, including when the other side has
                // no results at all.
                return true;
            }
            else
            {
                // Without any source, the sides are compared for inverted affects and for A/B
                // compatibility. The loop over c2's results sits inside the loop over c1's, so it
                // runs once per c1 result and not at all when c1 has no results.
                foreach (CheckNetHardwareResult d2 in c1.HardwareResults)
                {
                    if (d2.AffectsInverted.Count > 0)//Hat die Hardware einen Inversen Aus Einfall?
                    {
                        foreach (Affecting affInv in d2.AffectsInverted)
                        {
                            // Each entry in AffectsInverted names a connector index; if any result
                            // on the other side reports that ConnectorIndex, the connection is
                            // refused.
                            if (c2.HardwareResults.Exists(delegate(CheckNetHardwareResult r)
                            {
                                return r.ConnectorIndex == affInv.Connector;
                            }))
                            {
                                message = "Cyvofen_Id_Info_Connections_NotAllowed";
                                return false;
                            }
                        }
                    }
                    foreach (CheckNetHardwareResult d3 in c2.HardwareResults)
                    {
                        if (d3.AffectsInverted.Count > 0)
                        {
                            foreach (Affecting affInv in d3.AffectsInverted)
                            {
                                if (c1.HardwareResults.Exists(delegate(CheckNetHardwareResult r)
                                {
                                    return r.ConnectorIndex == affInv.Connector;
                                }))
                                {
                                    message = "Cyvofen_Id_Info_Connections_NotAllowed";
                                    return false;
                                }
                            }
                        }
                        // Same port rule as in the source branch: -1 matches every instance.
                        if (d2.ActivePortIndex == -1 || d3.ActivePortIndex == -1 || d2.ActivePortIndex == d3.ActivePortIndex)
                        {   
                            if (d2.AllowA != d3.AllowA && d2.AllowB != d3.AllowB)//Passen nicht zusammen
                            {
                                // For example AllowA true/AllowB false against AllowA false/AllowB
                                // true differs in both flags and fails, while true/true against
                                // true/false differs only in AllowB and passes.
                                message = "Cyvofen_Id_Info_Connections_RequiresPair";
                                return false;
                            }
                        }
                    }
                }  
            }
            return true;
        }

        /// <summary>
        /// Resolves a data type mismatch by retyping a flag. It succeeds only when exactly one of
        /// the two connectors is a flag and that flag is on no net (Net == -1). Every connector
        /// returned by WithSamePassivePort for the flag takes the other connector's Data_Type, and
        /// the project receives them through Update. Two flags, no flag, or a flag already on a net
        /// give false and change nothing.
        /// </summary>
        private static bool checkFlagSwitchDataType(iActiveConnector aC1, iActiveConnector aC2)
        {
            if (aC1.IsFlag && aC2.IsFlag)
            {
                return false;
            }
            if (aC1.IsFlag || aC2.IsFlag)
            {
                if (aC1.IsFlag)
                {
                    if (aC1.Net == -1)
                    {
                        // The whole group sharing the passive port is retyped, not only the flag
                        // itself, and Update receives them as one array after all are changed.
                        List<iActiveConnector> flags = (aC1.Project.GetCore.ActiveConnector.WithSamePassivePort(aC1));
                        foreach (iActiveConnector aC in flags)
                        {
                            aC.Data_Type = aC2.Data_Type;
                        }
                        ((iProject)aC1.Project).Update(flags.ToArray());
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // Mirror of the branch above with the roles of the two connectors swapped.
                    if (aC2.Net == -1)
                    {
                        List<iActiveConnector> flags = (aC2.Project.GetCore.ActiveConnector.WithSamePassivePort(aC2));
                        foreach (iActiveConnector aC in flags)
                        {
                            aC.Data_Type = aC1.Data_Type;
                        }
                        ((iProject)aC2.Project).Update(flags.ToArray());
                        return true;
                    }
                    else
                    {
                        return false;
                    }                    
                }
            }
            return false;
        }

        /// <summary>
        /// Builds the summary for one side of a proposed connection. For a connected connector the
        /// flag and combination markers come from every connector on its net; for an unconnected
        /// one they come only from the connector itself. The hardware results always come from a
        /// walk that starts at the given connector.
        /// </summary>
        private static CheckNetResult CheckNet(iActiveConnector connector)
        {
            CheckNetResult res = new CheckNetResult();
            List<iActiveConnector> l = new List<iActiveConnector>();
            if (connector.Connected)
            {
                l.AddRange(((iProject)connector.Project).Get.ActiveConnector.WithNet(connector.Net));
            }
            else
            {
                l.Add(connector);
            }
            foreach (iActiveConnector aC in l)
            {
                if (aC.IsFlag)
                {
                    res.ContainsFlag = true;
                }
                if (aC.IsCombinationConnector)
                {
                    res.ContainsCombinationConnector = true;
                }
            }
            // A fresh CheckNetHardwareRunData per call keeps visited connectors and crossing state
            // from leaking between the two sides or between calls.
            res.HardwareResults = CheckNetHardware(connector, new CheckNetHardwareRunData());
            return res;
        }

        /// <summary>
        /// Carries the walk from a combination connector out to the main project that owns its
        /// combination project. For each active port in the main project that instantiates this
        /// combination, it finds the main connector bound to that port and linked to this
        /// connector's owner, walks it with CheckNetHardware, and stamps every result with the port
        /// and main connector index. Returns null when the walk must not leave; otherwise a list,
        /// which may be empty.
        /// </summary>
        private static List<CheckNetHardwareResult> CheckAllOuterInstances(iActiveConnector connector, CheckNetHardwareRunData run)
        {
            List<CheckNetHardwareResult> ret = null;
            bool allowNext = true;
            // A connector counts as visited only together with the port index it was reached
            // through, so the same combination connector may be walked once per instance.
            if (run.ListeUeberpruefterConnectoren.Exists(delegate(CheckedConnector c)
            {
                return c.Connector.Index == connector.Index && object.ReferenceEquals(c.Connector.Project, connector.Project) && c.PortIndex == run.SwitchedFromMainToCombination;
            }))
            {
                allowNext = false;
            }
            else
            {
                run.ListeUeberpruefterConnectoren.Add(new CheckedConnector() { Connector = connector, PortIndex = run.SwitchedFromMainToCombination });               
            }
            // && binds tighter than ||, so this reads (combination connector and not yet visited)
            // or the walk did not enter through a main port. CheckNetHardware records its own
            // connector before calling here, so for that connector allowNext is always false and
            // only the -1 case proceeds; a net source passed in from the Has_Source path may still
            // be unvisited.
            if (connector.IsCombinationConnector && allowNext != false|| run.SwitchedFromMainToCombination == -1)
            {
                // Both callers pass a combination connector, so its project is cast to
                // ICombinationProject to reach the owning main project.
                Fmsc.Projects.IMainProject mainP = (((Fmsc.Projects.ICombinationProject)connector.Project).Owner);
                ret = new List<CheckNetHardwareResult>();
                List<iActivePort> al = mainP.Get.ActivePort.OfCombinationProject(connector.Project.Name);
                if (al != null)
                {
                    // The entry port is saved because each recursive walk may overwrite
                    // SwitchedFromMainToCombination; restoring it at the top of each iteration
                    // filters every port against the original value.
                    int switchedToCombi = run.SwitchedFromMainToCombination;
                    foreach (iActivePort a in al)
                    {
                        run.SwitchedFromMainToCombination = switchedToCombi;
                        // With -1 (walk started inside the combination) every instance is
                        // followed; after entering from main port 4, only port 4 is followed back.
                        if (run.SwitchedFromMainToCombination == -1 || run.SwitchedFromMainToCombination == a.Index)
                        {
                            CheckNetHardwareResult combiRet = new CheckNetHardwareResult();
                            iActiveConnector c = mainP.Get.ActiveConnector.ByBindingAndConnectorLink(ActivePort.Table_Name, a.Index, connector.MyOwner.Owner.Index);
                            // Lets the recursive walk recognise links that lead back into this
                            // same combination project.
                            run.SwitchedFromCombinationToMain = connector.Project.Name;
                            List<CheckNetHardwareResult> res = CheckNetHardware(c, run);
                            foreach (CheckNetHardwareResult cncHR in res)
                            {
                                // Results from the outer walk are relabelled with the instance
                                // port and the main connector, overriding values set deeper in the
                                // walk; IsConnectionAllowed matches sides by these two fields.
                                cncHR.ActivePortIndex = a.Index;
                                cncHR.ConnectorIndex = c.Index;
                            }
                            ret.AddRange(res);
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Walks from one connector and returns hardware results that describe its net's source and
        /// needs. A combination connector is first handed to CheckAllOuterInstances; a source, or a
        /// net with a source, yields results at once. Otherwise the net's other connectors are
        /// scanned for NEED_HARDWARE connectors and for links into combination projects. The
        /// returned list is never null.
        /// </summary>
        private static List<CheckNetHardwareResult> CheckNetHardware(iActiveConnector connector, CheckNetHardwareRunData run)
        {
            List<CheckNetHardwareResult> ret = new List<CheckNetHardwareResult>();
            List<iActiveConnector> l = new List<iActiveConnector>();
            // Recorded before anything else, so CheckAllOuterInstances and the link branch below
            // treat this connector and port as already visited.
            run.ListeUeberpruefterConnectoren.Add(new CheckedConnector() {Connector = connector, PortIndex = run.SwitchedFromMainToCombination });
            // The pairing flag applies to this call only: the caller's value is kept in wasPaired
            // and reset, and only a pairing lookup in this call sets it again for the next
            // recursion.
            bool wasPaired =  run.IsPaired;
            run.IsPaired = false;
            // Captured now because CheckAllOuterInstances and ProcessRecursion may change
            // SwitchedFromCombinationToMain during this call.
            string project = run.SwitchedFromCombinationToMain;
            if (connector.IsCombinationConnector)          
            {
                List<CheckNetHardwareResult> cncRet = CheckAllOuterInstances(connector, run);
                // A null result means the walk may not leave the combination here, so the
                // connector's own net is scanned further down instead.
                if (cncRet != null)
                {
                    return cncRet;
                }
            }
            else
            {
                // A source connector yields one result. DeviceNumber is the number of the passive
                // device that owns the connector's owner, -1 when the connector's owner has no
                // owner, and left unset when that owner is not an iPassiveDevice. Hardware types
                // other than the three listed leave Source as constructed.
                if (connector.Is_Source)
                {
                    ret.Add(new CheckNetHardwareResult());
                    if (connector.MyOwner.Owner != null)
                    {
                        iPassiveDevice device = connector.MyOwner.Owner.Owner as iPassiveDevice;
                        if (device != null)
                        {
                            ret[0].DeviceNumber = device.DeviceNr;
                        }
                    }
                    else
                    {
                        ret[0].DeviceNumber = -1;
                    }
                    switch (connector.HardwareType)
                    {
                        case ConnectorHardwareTyp.A_HARDWARE:
                            ret[0].Source = SourceType.A_Hardware;
                            break;
                        case ConnectorHardwareTyp.B_HARDWARE:
                            ret[0].Source = SourceType.B_Hardware;
                            break;
                        case ConnectorHardwareTyp.NO_HARDWARE:
                            ret[0].Source = SourceType.Normal;
                            break;
                    }
                    return ret;
                }
                else if (connector.Has_Source)
                {
                    ret.Add(new CheckNetHardwareResult());
                    // The net's source decides the result; if that source is a combination
                    // connector, the real source lies outside and is fetched through
                    // CheckAllOuterInstances.
                    iActiveConnector sourceCon = ((iProject)connector.Project).Get.ActiveConnector.NetSource(connector.Net);
                    if (sourceCon.IsCombinationConnector)
                    {
                        // This default result is what remains if CheckAllOuterInstances returns
                        // null: no source, no hardware need, both kinds allowed.
                        ret[0].Source = SourceType.NONE;
                        ret[0].HardwareNeed = false;
                        ret[0].AllowA = true;
                        ret[0].AllowB = true;
                        List<CheckNetHardwareResult> cncRet = CheckAllOuterInstances(sourceCon, run);
                        if (cncRet != null)
                        {
                            ret.Clear();
                            foreach (CheckNetHardwareResult cncHR in cncRet)
                            {
                                // Each outer result is turned into one inner result, starting from
                                // no need and both kinds allowed.
                                CheckNetHardwareResult r = new CheckNetHardwareResult();
                                r.Source = SourceType.NONE;
                                r.HardwareNeed = false;
                                r.AllowA = true;
                                r.AllowB = true;

                                // A NEED_HARDWARE connector on such a net always requires
                                // hardware, whatever the outer source is.
                                if (connector.HardwareType == ConnectorHardwareTyp.NEED_HARDWARE)
                                {
                                    r.HardwareNeed = true;
                                }
                                // Which flag an outer A or B source clears depends on the
                                // direction of the walk: with SwitchedFromMainToCombination at -1
                                // an A source gives AllowA true, AllowB false, while with a port
                                // index set the same source gives AllowA false, AllowB true. B
                                // sources are mirrored the same way.
                                if (cncHR.Source == SourceType.A_Hardware)
                                {
                                    if (run.SwitchedFromMainToCombination != -1)//Wird es zum Hauptmodul geleitet ist das A-Device hier nicht wichtig!
                                    {
                                        r.AllowA = false;
                                    }
                                    else
                                    {
                                        r.AllowB = false;
                                    }
                                }
                                else if (cncHR.Source == SourceType.B_Hardware)
                                {
                                    if (run.SwitchedFromMainToCombination != -1)//Wird es zum Hauptmodul geleitet ist das B-Device hier nicht wichtig!
                                    {
                                        r.AllowB = false;
                                    }
                                    else
                                    {
                                        r.AllowA = false;
                                    }
                                }
                                //Bei Normalem Device werden alle angenommen! Natürlich nur in diesem Fall!!!
                                if (run.SwitchedFromMainToCombination != -1)
                                {
                                    // A one-sided allowance in the outer result follows the same
                                    // direction rule: swapped when a port index is set, kept when
                                    // it is -1. Outer results that allow both kinds or neither
                                    // change nothing here.
                                    if (cncHR.AllowA && !cncHR.AllowB)
                                    {
                                        r.AllowA = false;
                                    }
                                    else if (cncHR.AllowB && !cncHR.AllowA)
                                    {
                                        r.AllowB = false;
                                    }
                                }
                                else
                                {
                                    if (cncHR.AllowA && !cncHR.AllowB)
                                    {
                                        r.AllowB = false;
                                    }
                                    else if (cncHR.AllowB && !cncHR.AllowA)
                                    {
                                        r.AllowA = false;
                                    }
                                }
                                // An outer hardware need is kept; it can only add to a need
                                // already set by a NEED_HARDWARE connector.
                                if (cncHR.HardwareNeed)
                                {
                                    r.HardwareNeed = true;
                                }
                                // Keeps the instance port and main connector stamped by
                                // CheckAllOuterInstances so IsConnectionAllowed can match results
                                // per instance.
                                r.ActivePortIndex = cncHR.ActivePortIndex;
                                r.ConnectorIndex = cncHR.ConnectorIndex;
                                ret.Add(r);
                            }
                            return ret;
                        }
                    }
                    else
                    {
                        // For a source that is not a combination connector, DeviceNumber comes
                        // from the device owning this connector, not the source, while Source
                        // follows the source connector's hardware type.
                        if (connector.MyOwner.Owner != null)
                        {
                            iPassiveDevice device = connector.MyOwner.Owner.Owner as iPassiveDevice;
                            if (device != null)
                            {
                                ret[0].DeviceNumber = device.DeviceNr;
                            }
                        }
                        else
                        {
                            ret[0].DeviceNumber = -1;
                        }
                        switch (sourceCon.HardwareType)
                        {
                            case ConnectorHardwareTyp.A_HARDWARE:
                                ret[0].Source = SourceType.A_Hardware;
                                break;
                            case ConnectorHardwareTyp.B_HARDWARE:
                                ret[0].Source = SourceType.B_Hardware;
                                break;
                            case ConnectorHardwareTyp.NO_HARDWARE:
                                ret[0].Source = SourceType.Normal;
                                break;
                        }
                    }
                    // Also reached when the combination source could not be walked outward,
                    // returning the default result.
                    return ret;
                }
            }
            // Reached for plain connectors whose net has no source, and for combination connectors
            // that may not leave their project.
            if (connector.Net != -1)
            {
                l = ((iProject)connector.Project).Get.ActiveConnector.WithNet(connector.Net);
                // The starting connector is removed so the loop below does not handle it again;
                // its own NEED_HARDWARE case is handled right here.
                l.Remove(connector);
                // A NEED_HARDWARE connector without a pairing id requires hardware outright. With
                // a pairing id, its partner on the same binding is walked instead, and hardware is
                // required only if that walk cannot proceed.
                if (connector.HardwareType == ConnectorHardwareTyp.NEED_HARDWARE && !wasPaired)//Paarung wird immer überprüft. Bei Normalen Steckern nur wenn diese "NICHT" aus einem vorgeleberten Kürzel kommen.
                {
                    // The pairing id lives on the base object found by the connector's Id; the
                    // partner is the active connector with that Id on the same BindIndex. If an id
                    // exists but no such partner is found, nothing is added.
                    iBaseConnector bE = connector.Project.BaseObjectProvider.Find(connector.Id) as iBaseConnector;
                    if (bE != null && bE.Pairing != null && bE.Pairing != string.Empty)
                    {
                        List<iActiveConnector> al = ((iProject)connector.Project).Get.ActiveConnector.All();
                        iActiveConnector targetC = al.Find(delegate(iActiveConnector c)
                        {
                            return c.Id == bE.Pairing && c.BindIndex == connector.BindIndex;
                        });
                        if (targetC != null)//Gebraucht werden weil der Paar-Stecker zu anderen daten führt
                        {
                            run.IsPaired = true;
                            if (!ProcessRecursion(targetC, run, ret, true))//Ausführung des Paarungssteckers
                            {
                                ret.Add(new CheckNetHardwareResult() { Source = SourceType.NONE, HardwareNeed = true, AllowA = true, AllowB = true });
                            }
                        }
                    }
                    else
                    {
                        ret.Add(new CheckNetHardwareResult() { Source = SourceType.NONE, HardwareNeed = true, AllowA = true, AllowB = true });
                    }
                }
            }
            else
            {
                // An unconnected connector reached from a combination project ends the walk with a
                // neutral result: no source, no need, both kinds allowed. Otherwise the connector
                // is scanned alone below.
                if (project != string.Empty)
                {
                    ret.Add(new CheckNetHardwareResult() { Source = SourceType.NONE, HardwareNeed = false, AllowA = true, AllowB = true });
                    return ret;
                }
                l.Add(connector);
            }
            // Each connector in the list either adds a hardware need when it is NEED_HARDWARE, or
            // continues the walk into a combination project when it has a ConnectorLink.
            foreach (iActiveConnector connectorFromList in l)
            {
                if (connectorFromList.HardwareType == ConnectorHardwareTyp.NEED_HARDWARE)
                {
                    iBaseConnector bE = connectorFromList.Project.BaseObjectProvider.Find(connectorFromList.Id) as iBaseConnector;
                    if (bE != null && bE.Pairing != null && bE.Pairing != string.Empty)
                    {
                        List<iActiveConnector> al = ((iProject)connectorFromList.Project).Get.ActiveConnector.All();
                        iActiveConnector targetC = al.Find(delegate(iActiveConnector c)
                        {
                            return c.Id == bE.Pairing && c.BindIndex == connectorFromList.BindIndex;
                        });
                        if (targetC != null)//Gebraucht werden weil der Paar-Stecker zu anderen daten führt
                        {
                            run.IsPaired = true;
                            ProcessRecursion(targetC, run, ret, true);//Ausführung des Paarungssteckers
                            // Unlike the starting connector's own case, a paired NEED_HARDWARE
                            // connector on the net adds the need result whatever ProcessRecursion
                            // returns.
                            ret.Add(new CheckNetHardwareResult() { Source = SourceType.NONE, HardwareNeed = true, AllowA = true, AllowB = true });
                        }
                    }
                    else
                    {
                        ret.Add(new CheckNetHardwareResult() { Source = SourceType.NONE, HardwareNeed = true, AllowA = true, AllowB = true });
                    }
                }
                else if (connectorFromList.ConnectorLink != -1)
                {
                    // Only connectors of a main project follow links; the combination project is
                    // found by matching the name of the passive combination on the connector's
                    // bound port.
                    Fmsc.Projects.IMainProject mainProject = connectorFromList.Project as Fmsc.Projects.IMainProject;
                    Fmsc.Projects.ICombinationProject combinationProject = null;
                    if (mainProject != null)
                    {
                        IPassiveCombination foundPortToConnector = mainProject.Get.PassiveCombination.OfActivePort(connectorFromList.BindIndex);
                        foreach (ICombinationCore combination in mainProject.CombinationProjects)
                        {
                            if (combination.Name == foundPortToConnector.Name)
                            {
                                combinationProject = combination as Fmsc.Projects.ICombinationProject;
                                break;
                            }
                        }
                        if (combinationProject != null)
                        {
                            // Only the first active port bound to the passive port ConnectorLink,
                            // and the first connector bound to that port, are followed.
                            List<iActivePort> portOfCombi = combinationProject.Get.ActivePort.ByBinding(PassivePort.Table_Name, connectorFromList.ConnectorLink);
                            if (portOfCombi.Count > 0)
                            {
                                List<iActiveConnector> combinationConnector = combinationProject.Get.ActiveConnector.ByBinding(ActivePort.Table_Name, portOfCombi[0].Index);
                                // The visited test keys on the main port index (BindIndex),
                                // matching how CheckAllOuterInstances records connectors, so each
                                // instance is entered at most once per walk.
                                if (combinationConnector != null && combinationConnector.Count > 0 && !run.ListeUeberpruefterConnectoren.Exists(delegate(CheckedConnector c)
                                {
                                    return c.Connector.Index == combinationConnector[0].Index && object.ReferenceEquals(c.Connector.Project, combinationConnector[0].Project) && c.PortIndex == connectorFromList.BindIndex;
                                }))
                                {
                                    // Set before recursing so the inner walk knows which main port
                                    // it entered through; CheckAllOuterInstances then walks back
                                    // only through that port.
                                    run.SwitchedFromMainToCombination = connectorFromList.BindIndex;
                                    if (combinationConnector.Count > 0)
                                    {                                        
                                        ProcessRecursion(combinationConnector[0], run, ret, false);
                                    }
                                    // When the link leads into the combination this walk came out
                                    // of, every result collected so far in ret, not just the new
                                    // ones, gets an Affecting entry with this connector's port and
                                    // index.
                                    if (combinationProject.Name == run.SwitchedFromCombinationToMain)
                                    {
                                        foreach (CheckNetHardwareResult r in ret)
                                        {
                                            r.Affects.Add(new Affecting() { Port = connectorFromList.BindIndex, Connector = connectorFromList.Index });
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // May be empty when nothing on the net needs hardware and no link led anywhere;
            // IsConnectionAllowed then finds no rule to break for this side.
            return ret;
        }
    }
}
