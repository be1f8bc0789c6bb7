/*
 * Turns one application module's definition and its active port into lists of handover entries:
 * configuration constants, memory and timer mappings and connector entries. It also checks the
 * port's wiring and addresses. Every method is static and stateless, and each one reports problems
 * by appending a BuildError for the port or connector to the shared BuildErrorList rather than by
 * throwing. The determine* methods return arrays, which are empty or partial when errors occur.
 * checkForAddressGap reads its list in the order given, so the caller must sort the combined list
 * by address first; compareHandoverData provides that order. checkConnectors only validates and
 * produces no output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Fmsc.Build.Errors;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Enums = Cyvofen.Core.Interfaces.Enums;

namespace Cyvofen.Fmsc.Build
{
    /// <summary>
    /// Erstellt eine Liste von Inhaltsfull Funktionscall-Content zu den jeweiligen Funktionen
    /// </summary>
    public partial class Generate_AppModuleCalls
    {
        #region Config

        /// <summary>
        /// Konfiguration des Moduls bestimmen / erstellen
        /// </summary>
        /// <param name="project">Projekt</param>
        /// <param name="baseAppModule">AppModule-Basewert</param>
        /// <param name="port">Port-Instanz</param>
        /// <param name="buildErrorListe">gesammelte Fehler</param>
        /// <returns>Funktionsergebnis</returns>
        private static IHandoverDataConstant[] determineConfiguration(IProjectCore project, IBaseAppModule baseAppModule, iActivePort port, BuildErrorList buildErrorListe)
        {
            // Collects the constants in the order the configuration elements are visited, with
            // group triggers placed before their group members.
            var hdConstList = new List<IHandoverDataConstant>();

            // Only true when the module defines at least one configuration element and the port
            // has a non-null set of stored config items, so the main block can rely on both
            // arrays.
            bool appConfigFound = false;
            IAppConfigElement[] appConfigArray = null;
            IAppConfigItem[] configItems = null;

            #region PreCheck
            // A module with no Configuration object produces an empty result and no error. One
            // that has a Configuration but no elements or no stored items gets the missingConfig
            // error.
            if (baseAppModule.Configuration != null)
            {
                appConfigArray = baseAppModule.Configuration.Elements;
                if (appConfigArray.Length > 0)
                {
                    configItems = project.GetCore.AppConfigItem.OfActivePort(port);
                    if (configItems != null)
                        appConfigFound = true;
                }
            }
            // This covers both an empty element array and a null item lookup, because in either
            // case appConfigFound stays false.
            if (baseAppModule.Configuration != null && !appConfigFound)
                buildErrorListe.Add(new BuildError(port.Id, Build_Error_determineConfiguration_missingConfig, port.TableName, port.Index, project));
            #endregion

            if (appConfigFound)
            {
                #region appConfigComplete
                // Stored items are only turned into constants once the port marks its
                // configuration as completed; otherwise the same missingConfig error is raised and
                // the result stays empty.
                if (port.AppConfigCompleted)
                {
                    #region for each appConfigElement
                    // Counts each stored item that was matched to an element, including group
                    // triggers. The total is compared with the number of stored items afterwards
                    // to detect items that no element claimed.
                    int cItems = 0;

                    // Each element type is matched to a stored item by Address. Elements without a
                    // stored item are skipped silently here, and only the later count comparison
                    // notices an imbalance.
                    foreach (var appConfigElement in appConfigArray)
                    {
                        #region IConfigBinary
                        // Binary elements are passed through unchanged: the stored raw value
                        // becomes a constant at the element's address.
                        if (appConfigElement is IConfigBinary)
                        {
                            int address = (appConfigElement as IConfigBinary).Address;
                            // FirstOrDefault takes the first stored item with this address. If two
                            // stored items share an address, the second is never counted, which
                            // makes the count check fail.
                            var cItem = configItems.FirstOrDefault(i => i.Address == address);
                            if (cItem != null)
                            {
                                cItems++;
                                uint value = cItem.Value;
                                IHandoverDataConstant hdConst = new HandoverDataConstant(address, value);
                                hdConstList.Add(hdConst);
                            }
                        }
                        #endregion IConfigBinary
                        #region IConfigDezimal
                        else if (appConfigElement is IConfigDezimal)
                        {
                            int address = (appConfigElement as IConfigDezimal).Address;
                            var cItem = configItems.FirstOrDefault(i => i.Address == address);
                            if (cItem != null)
                            {
                                cItems++;
                                processConfigDecimal(appConfigElement as IConfigDezimal, cItem, port, project, hdConstList, buildErrorListe);
                            }
                        }
                        #endregion IConfigDezimal
                        #region IConfigList
                        else if (appConfigElement is IConfigList)
                        {
                            // List elements behave like binary ones: the stored value is the
                            // selected entry and is copied as is.
                            int address = (appConfigElement as IConfigList).Address;
                            var cItem = configItems.FirstOrDefault(i => i.Address == address);
                            if (cItem != null)
                            {
                                cItems++;
                                uint value = cItem.Value;
                                IHandoverDataConstant hdConst = new HandoverDataConstant(address, value);
                                hdConstList.Add(hdConst);
                            }
                        }
                        #endregion IConfigList
                        #region IConfigGroup
                        else if (appConfigElement is IConfigGroup)
                        {
                            var configGroup = appConfigElement as IConfigGroup;
                            int trigAddress = configGroup.Trigger.Address;
                            var trigItem = configItems.FirstOrDefault(i => i.Address == trigAddress);
                            // A missing trigger item does not stop the group; its nested elements
                            // are still processed.
                            if (trigItem != null)
                            {
                                cItems++;
                                uint value = trigItem.Value;
                                IHandoverDataConstant hdConst = new HandoverDataConstant(trigAddress, value);
                                hdConstList.Add(hdConst);
                            }
                            // Nested elements accept the same three kinds as the top level; a
                            // nested group is not handled and falls into the invalid-type branch.
                            foreach (var cgItem in configGroup.Elements)
                            {
                                #region IConfigBinary
                                if (cgItem is IConfigBinary)
                                {
                                    int cgItemAddress = (cgItem as IConfigBinary).Address;
                                    var cItem = configItems.FirstOrDefault(i => i.Address == cgItemAddress);
                                    if (cItem != null)
                                    {
                                        cItems++;
                                        uint value = cItem.Value;
                                        IHandoverDataConstant hdConst = new HandoverDataConstant(cgItemAddress, value);
                                        hdConstList.Add(hdConst);
                                    }
                                }
                                #endregion IConfigBinary
                                #region IConfigDezimal
                                else if (cgItem is IConfigDezimal)
                                {
                                    int cgItemAddress = (cgItem as IConfigDezimal).Address;
                                    var cItem = configItems.FirstOrDefault(i => i.Address == cgItemAddress);
                                    if (cItem != null)
                                    {
                                        cItems++;
                                        processConfigDecimal(cgItem as IConfigDezimal, cItem, port, project, hdConstList, buildErrorListe);
                                    }
                                }
                                #endregion IConfigDezimal
                                #region IConfigList
                                else if (cgItem is IConfigList)
                                {
                                    int cgItemAddress = (cgItem as IConfigList).Address;
                                    var cItem = configItems.FirstOrDefault(i => i.Address == cgItemAddress);
                                    if (cItem != null)
                                    {
                                        cItems++;
                                        uint value = cItem.Value;
                                        IHandoverDataConstant hdConst = new HandoverDataConstant(cgItemAddress, value);
                                        hdConstList.Add(hdConst);
                                    }
                                }
                                #endregion IConfigList
                                #region default
                                else
                                {
                                    hdConstList.Clear();
                                    buildErrorListe.Add(new BuildError(port.Id, Build_Error_determineConfiguration_configElementTypeInvalid, port.TableName, port.Index, project));
                                    return hdConstList.ToArray();
                                }
                                #endregion default
                            }
                        }
                        #endregion IConfigGroup
                        #region default
                        else
                        {
                            hdConstList.Clear();
                            buildErrorListe.Add(new BuildError(port.Id, Build_Error_determineConfiguration_configElementTypeInvalid, port.TableName, port.Index, project));
                            return hdConstList.ToArray();
                        }
                        #endregion default
                    }
                    // Example: there are 5 stored items but only 4 match element addresses, for
                    // instance because one belongs to no element or duplicates an address. Then
                    // cItems is 4 against a Count of 5, every constant is dropped and one generic
                    // determineConfiguration error is added.
                    if (cItems != configItems.Count())
                    {
                        hdConstList.Clear();
                        buildErrorListe.Add(new BuildError(port.Id, Build_Error_determineConfiguration, port.TableName, port.Index, project));
                    }
                    #endregion for each appConfigElement
                }
                else
                    buildErrorListe.Add(new BuildError(port.Id, Build_Error_determineConfiguration_missingConfig, port.TableName, port.Index, project));
                #endregion appConfigComplete
            }
            // After a count mismatch this returns an empty array, because the list was cleared
            // instead of returning early.
            return hdConstList.ToArray();
        }

        /// <summary>
        /// Produces the constant for one decimal element. If the element names a LinkedConnector,
        /// the stored value is scaled by the factor of the hardware port feeding that connector's
        /// net. Otherwise the value is used unchanged. The result is range-checked before it is
        /// added to handOverDataList. Errors go to buildErrorListe and leave the list untouched.
        /// </summary>
        private static void processConfigDecimal(IConfigDezimal item, IAppConfigItem data, iActivePort port, IProjectCore project, List<IHandoverDataConstant> handOverDataList, BuildErrorList buildErrorListe)
        {
            // passiv stays true until a usable value has been obtained; while it is true, nothing
            // is added.
            uint value = 0;
            bool passiv = true;

            //ermittle Ader-Faktor
            //wenn verlängert wird der Faktor übernommen
            //wenn gesplittet wird der Faktor übernommen, so dass die Konfiguration des anderen Moduls ankommt
            if (!string.IsNullOrWhiteSpace(item.LinkedConnector))
            {
                //suche Port-Connector mit übergebener ConnID
                var conn = port.ActiveConnectors.Find(actCon => actCon.Id == item.LinkedConnector);
                if (conn != null && conn.Connected)
                {
                    //suche Hardware-Connector mit übergebenem Port-Connector
                    var connSource = project.GetCore.ActiveConnector.NetSource(conn.Net);
                    if (connSource != null)
                    {
                        //suche aktiven Port mit übergebenem Hardware-Connector
                        var cPort = connSource.MyOwner;
                        //suche passiven Port mit übergebenem aktiven Port
                        var hwPort = cPort.Owner;
                        double factor = hwPort.Factor;
                        try
                        {
                            // Convert.ToUInt32 on a double rounds to the nearest integer, and
                            // exact halves go to the even neighbour. Example: a value of 10 with
                            // factor 2.5 gives 25; a value of 3 with factor 0.5 gives 1.5, which
                            // becomes 2. A product outside the uint range throws
                            // OverflowException.
                            value = Convert.ToUInt32(data.Value * factor);
                            passiv = false;
                        }
                        catch (Exception)
                        { }
                    }

                }
                // One error is raised for every failure path of the linked case: connector
                // missing, not connected, no net source, or conversion overflow.
                if (passiv)
                    buildErrorListe.Add(new BuildError(port.Id, Build_Error_determineConfiguration_missingConnectorBinding, port.TableName, port.Index, project));
            }
            else
            {
                value = data.Value;
                passiv = false;
            }
            if (!passiv)
            {
                // Both bounds are inclusive: with Min 0 and Max 100, the values 0 and 100 are
                // accepted and 101 gets the configValueInvalid error. A rejected value adds no
                // constant.
                if (value >= item.Min && value <= item.Max)
                {
                    int address = item.Address;
                    IHandoverDataConstant hdConst = new HandoverDataConstant(address, value);
                    handOverDataList.Add(hdConst);
                }
                else
                    buildErrorListe.Add(new BuildError(port.Id, Build_Error_determineConfiguration_configValueInvalid, port.TableName, port.Index, project));
            }
        }

        #endregion
        #region Memory
        /// <summary>
        /// Memory des Moduls bestimmen / erstellen
        /// </summary>
        /// <param name="project">Projekt</param>
        /// <param name="baseAppModule">AppModule-Basewert</param>
        /// <param name="port">Port-Instanz</param>
        /// <param name="buildErrorListe">gesammelte Fehler</param>
        /// <returns>Funktionsergebnis</returns>
        private static IHandoverDataMemory[] determineMemory(IProjectCore project, IBaseAppModule baseAppModule, iActivePort port, BuildErrorList buildErrorListe)
        {
            // Each matched memory request yields two entries, In then Out, so a module with n
            // memory requests produces 2·n entries.
            var hdMemList = new List<IHandoverDataMemory>();

            bool moduleHasMemory = false;
            IBaseResourceRequest[] validResourceRequests = null;

            #region PreCheck
            // Only requests of type Memory are kept. A module with resources of other types only
            // leaves moduleHasMemory false and returns an empty array without error.
            if (baseAppModule.Resources != null && baseAppModule.Resources.Length > 0)
            {
                //suche Ressourcenanforderungen, die an Module vergeben werden
                var normalResourceRequests = new List<IBaseResourceRequest>();
                foreach (var rq in baseAppModule.Resources)
                {
                    if (rq.Typ == Enums.ResourceType.Memory)
                    {
                        moduleHasMemory = true;
                        normalResourceRequests.Add(rq);
                    }
                }
                validResourceRequests = normalResourceRequests.ToArray();
            }
            #endregion

            if (moduleHasMemory)
            {
                // Fetches the memory resources bound to this port's table and index. Their count
                // has to equal the number of memory requests the module declares.
                var resources = project.GetCore.Resources.ByBindingAndType(port.TableName, port.Index, Enums.ResourceType.Memory);
                // On a count mismatch only the determineMemory error is added, and no partial
                // mapping is returned.
                if (validResourceRequests.Count() != resources.Count())
                {
                    buildErrorListe.Add(new BuildError(port.Id, Build_Error_determineMemory, port.TableName, port.Index, project));
                }
                else
                {
                    // Requests and bound resources are paired by position, so the i-th request
                    // receives the i-th resource's Mapping. This relies on both sequences being in
                    // the same order.
                    for (int i = 0; i < validResourceRequests.Count(); i++)
                    {
                        int inMem = validResourceRequests[i].In;
                        int outMem = validResourceRequests[i].Out;
                        uint mapping = (uint)resources[i].Mapping;

                        // The In and Out addresses of one request share the same mapping value,
                        // and DataDirection distinguishes them.
                        IHandoverDataMemory inx = new HandoverDataMemory(inMem, mapping, DataDirection.In);
                        IHandoverDataMemory outx = new HandoverDataMemory(outMem, mapping, DataDirection.Out);

                        hdMemList.Add(inx);
                        hdMemList.Add(outx);
                    }
                }
            }
            return hdMemList.ToArray();
        }
        #endregion

        #region Timer
        /// <summary>
        /// Timer des Moduls bestimmen / erstellen
        /// </summary>
        /// <param name="project">Projekt</param>
        /// <param name="baseAppModule">AppModule-Basewert</param>
        /// <param name="port">Port-Instanz</param>
        /// <param name="buildErrorListe">gesammelte Fehler</param>
        /// <returns>Funktionsergebnis</returns>
        private static IHandoverDataTimer[] determineTimer(IProjectCore project, IBaseAppModule baseAppModule, iActivePort port, BuildErrorList buildErrorListe)
        {
            // Mirrors determineMemory, but for Timer resources: each timer request becomes an In
            // and an Out entry sharing the mapping of the resource bound at the same position.
            var hdTimList = new List<IHandoverDataTimer>();

            bool moduleHasTimer = false;
            IBaseResourceRequest[] validResourceRequests = null;

            #region PreCheck
            // Only Timer requests are kept. Without any, the method returns an empty array without
            // querying resources or reporting anything.
            if (baseAppModule.Resources != null && baseAppModule.Resources.Length > 0)
            {
                //suche Ressourcenanforderungen, die an Module vergeben werden
                var timerResourceRequests = new List<IBaseResourceRequest>();
                foreach (var rq in baseAppModule.Resources)
                {
                    if (rq.Typ == Cyvofen.Core.Interfaces.Enums.ResourceType.Timer)
                    {
                        moduleHasTimer = true;
                        timerResourceRequests.Add(rq);
                    }
                }
                validResourceRequests = timerResourceRequests.ToArray();
            }
            #endregion

            if (moduleHasTimer)
            {
                var resources = project.GetCore.Resources.ByBindingAndType(port.TableName, port.Index, Cyvofen.Core.Interfaces.Enums.ResourceType.Timer);
                // A differing count between declared timer requests and timers bound to the port
                // adds the determineTimer error and produces no entries.
                if (validResourceRequests.Count() != resources.Count())
                {
                    buildErrorListe.Add(new BuildError(port.Id, Build_Error_determineTimer, port.TableName, port.Index, project));
                }
                else
                {
                    // The pairing is positional, as for memory, so the order of ByBindingAndType
                    // must match the module's request order.
                    for (int i = 0; i < validResourceRequests.Count(); i++)
                    {
                        int inTim = validResourceRequests[i].In;
                        int outTim = validResourceRequests[i].Out;
                        uint mapping = (uint)resources[i].Mapping;

                        IHandoverDataTimer inx = new HandoverDataTimer(inTim, mapping, DataDirection.In);
                        IHandoverDataTimer outx = new HandoverDataTimer(outTim, mapping, DataDirection.Out);

                        hdTimList.Add(inx);
                        hdTimList.Add(outx);
                    }
                }
            }
            return hdTimList.ToArray();
        }
        #endregion

        /// <summary>
        /// vergleiche Handoverdata nach Adresse
        /// </summary>
        /// <param name="x">Handoverdata temp</param>
        /// <param name="y">Handoverdata comp</param>
        /// <returns>Ergebnis</returns>
        private static int compareHandoverData(IHandoverData x, IHandoverData y)
        {
            // Orders ascending by Address and returns -1, 0 or 1, in the shape of a
            // Comparison<IHandoverData>. Equal addresses compare as 0, so duplicates are kept next
            // to each other rather than rejected.
            if (x.Address < y.Address)
                return -1;
            else if (x.Address == y.Address)
                return 0;
            return 1;
        }

        /// <summary>
        /// Connections des Moduls bestimmen / erstellen
        /// </summary>
        /// <param name="project">Projekt</param>
        /// <param name="baseAppModule">AppModule-Basewert</param>
        /// <param name="port">Port-Instanz</param>
        /// <param name="buildErrorListe">gesammelte Fehler</param>
        /// <returns>Funktionsergebnis</returns>
        private static IHandoverData[] determineConnections(IProjectCore project, IBaseAppModule baseAppModule, iActivePort port, BuildErrorList buildErrorListe)
        {
            // Produces one entry for each active connector of the port that resolves, choosing
            // between a channel binding, a Noop or a default constant. Connectors that raise an
            // error contribute nothing.
            var hdConnectorList = new List<IHandoverData>();

            List<iActiveConnector> activeConnectors = project.GetCore.ActiveConnector.OfActivePort(port);

            foreach (var activeConnector in activeConnectors) //für jede Verbindung, die der Connector hat
            {
                // The module's base definition supplies the connector address when it is an
                // iBaseConnector. Otherwise the active connector's own Address is used.
                var buildBase = baseAppModule.Find(activeConnector.Id);
                int address = activeConnector.Address;
                if (buildBase is iBaseConnector)
                    address = Convert.ToInt32((buildBase as iBaseConnector).Address);
                // A Net value of -1 or lower means the connector is not attached to a net; any
                // value from 0 up is treated as a resource index.
                if (activeConnector.Net > -1) //ist der Connector verbunden
                {
                    #region Connector ist verbunden
                    int connectorNetAddress = activeConnector.Net;
                    bool invertedData = activeConnector.Inverted;
                    // The net number doubles as the resource index, and the resource's Mapping is
                    // the memory location passed in the handover entry.
                    var resource = project.GetCore.Resources.ByIndex(connectorNetAddress);
                    uint connectorResourceMemory = (uint)resource.Mapping;
                    // Sources write to their net and become Out; all other connectors read from it
                    // and become In.
                    var direction = activeConnector.Is_Source ? DataDirection.Out : DataDirection.In;

                    IHandoverDataConnector v = new HandoverDataConnector(address, connectorResourceMemory, direction, invertedData);
                    hdConnectorList.Add(v);
                    #endregion
                }
                else if (activeConnector.ForceConnect)
                {
                    #region Verbindungspflicht
                    buildErrorListe.Add(new BuildError(activeConnector.Id, Build_Error_determineConnections_ConnectorNotConnected, activeConnector.TableName, activeConnector.Index, project));
                    #endregion
                }
                else if (activeConnector.Is_Source == true)
                {
                    #region generiere Noop
                    //bei Source's ohne Kanalnummer Noop's erstellen
                    IHandoverDataNoop v = new HandoverDataNoop(address, DataDirection.Out);
                    hdConnectorList.Add(v);
                    #endregion
                }
                else if (buildBase != null && buildBase is iBaseConnector)
                {
                    #region generiere Constant
                    //bei Connections, die in TargetRule Constants liefern, diese erstellen
                    var baseConnector = buildBase as iBaseConnector;

                    uint defVal = baseConnector.DefaultValue.Value;

                    IHandoverDataConstant v = new HandoverDataConstant(address, defVal);
                    hdConnectorList.Add(v);

                    #endregion
                }
                else
                {
                    // An unconnected, non-forced sink without a base connector definition cannot
                    // get a default, so the BaseNotFound error is reported for it.
                    buildErrorListe.Add(new BuildError(activeConnector.Id, Build_Error_determineConnections_BaseNotFound, activeConnector.TableName, activeConnector.Index, project));
                }
            }
            return hdConnectorList.ToArray();
        }

        /// <summary>
        /// Prüfe, ob in der PS-Liste Löcher sind
        /// </summary>
        /// <param name="activePort">Port-Instanz</param>
        /// <param name="handoverDataList">Handoverdata</param>
        /// <param name="buildErrorList">gesammelte Fehler</param>
        /// <param name="project">Projekt</param>
        private static void checkForAddressGap(
            iActivePort activePort,
            List<IHandoverData> handoverDataList,
            BuildErrorList buildErrorList,
            IProjectCore project)
        {
            // Expects addresses to run 1, 2, 3 … in list order, so the list must already be
            // sorted. Example: addresses 1, 2, 4 fail at index 2, which expects 3; addresses 1, 1,
            // 2 fail at index 1, which expects 2. An empty list passes.
            for (int i = 0; i < handoverDataList.Count; i++)
            {
                if (handoverDataList[i].Address != (i + 1))
                {
                    buildErrorList.Add(new BuildError(
                            activePort.Id,
                            Build_Error_Generate_Process_AppModule_AddressInvalid,
                            activePort.TableName,
                            activePort.Index,
                            project));

                    // Only the first gap or duplicate is reported, so at most one AddressInvalid
                    // error is added per port.
                    break;
                }
            }
        }

        /// <summary>
        /// Prüfe, ob die PairABConnectors verknüpft worden sind
        /// </summary>
        /// <param name="project">Projekt</param>
        /// <param name="baseAppModule">AppModule-Basewert</param>
        /// <param name="port">Port-Instanz</param>
        /// <param name="buildErrorListe">gesammelte Fehler</param>
        private static void checkConnectors(IProjectCore project, IBaseAppModule baseAppModule, iActivePort port, BuildErrorList buildErrorListe)
        {
            #region PreCheck
            // The check only runs for projects that implement IMainProject; for any other project
            // the method does nothing.
            if(project is Projects.IMainProject)
            {
                // Holds the A/B-paired connectors seen so far that are still waiting for their
                // partner, so a pair is checked when its second member is reached.
                List<iActiveConnector> abPairedNeeded = new List<iActiveConnector>();
                List<iActiveConnector> activeConnectors = project.GetCore.ActiveConnector.OfActivePort(port, false);
                // Base connectors are taken only from the module's first port definition and
                // matched by Id to each active connector.
                iBaseConnector[] connectors = baseAppModule.Ports[0].Connectors;
                foreach (var activeConnector in activeConnectors)
                {
                    string activeConnectorID = activeConnector.Id;
                    int activeConnectorNet = activeConnector.Net;
                    iBaseConnector bConnector = connectors.FirstOrDefault(c => c.Id == activeConnectorID);
                    // The hardware type comes from the connector that drives this connector's net.
                    // If NetSource finds none, the connector is skipped and no pairing or hardware
                    // check is made.
                    var hardCon = project.GetCore.ActiveConnector.NetSource(activeConnectorNet);
                    
                    if (hardCon != null)
                    {
                        Enums.ConnectorHardwareTyp type = hardCon.HardwareType;
                        #region AB Pairing
                        // Connectors with a Pairing must be fed by A or B hardware, and the two
                        // members of a pair must be fed by different types.
                        if (bConnector.Pairing != null)
                        {
                            //ist eine AB-Paarung notwendig
                            if (type == Enums.ConnectorHardwareTyp.A_HARDWARE || type == Enums.ConnectorHardwareTyp.B_HARDWARE)
                            {
                                //paring vorhanden
                                iActiveConnector paring = abPairedNeeded.Where(c => c.Id == bConnector.Pairing).FirstOrDefault();
                                // When the partner has not been seen yet, this connector is stored
                                // to wait for it. Example: X is visited first and stored; later Y,
                                // whose Pairing names X, finds X and compares their hardware.
                                if (paring == null)
                                {
                                    //noch kein paring gefunden
                                    abPairedNeeded.Add(activeConnector);
                                }
                                else
                                {
                                    //paring gefunden
                                    var abTemp = project.GetCore.ActiveConnector.NetSource(paring.Net);
                                    // If both members are fed by the same hardware type, for
                                    // example A with A, the pair is invalid and the error is
                                    // reported on the connector visited second.
                                    if (abTemp.HardwareType == type)
                                    {
                                        //keine passende paarung, da A neben A liegt --> Fehler melden
                                        buildErrorListe.Add(new BuildError(
                                                activeConnector.Id,
                                                Build_Error_checkConnectors_PairABConnectionMissing,
                                                activeConnector.TableName,
                                                activeConnector.Index,
                                                project));
                                    }
                                }
                            }
                            else
                            {
                                // A paired connector whose source is neither A nor B hardware is
                                // reported with the same PairABConnectionMissing error.
                                buildErrorListe.Add(new BuildError(
                                                activeConnector.Id,
                                                Build_Error_checkConnectors_PairABConnectionMissing,
                                                activeConnector.TableName,
                                                activeConnector.Index,
                                                project));
                            }
                        }
                        #endregion
                        #region Channel Connection
                        else if (bConnector.HardwareType == Enums.ConnectorHardwareTyp.NEED_HARDWARE)
                        {
                            //ist ein An/Auslang notwendig
                            if (type != Enums.ConnectorHardwareTyp.A_HARDWARE && type != Enums.ConnectorHardwareTyp.B_HARDWARE)
                            {
                                buildErrorListe.Add(new BuildError(
                                                activeConnector.Id,
                                                Build_Error_checkConnectors_HardwareConnectionMissing,
                                                activeConnector.TableName,
                                                activeConnector.Index,
                                                project));
                            }
                        }
                        #endregion
                    }

                    
                }
            }
            #endregion
        }
    }
}
