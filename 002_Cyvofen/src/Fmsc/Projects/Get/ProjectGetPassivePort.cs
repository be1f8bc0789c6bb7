/// File        :   ProjectGetPassivePort.cs
/// Description :   iProjectGetPassivePort Implementierung
////****************************************************************************
using System.Collections.Generic;
using System;
using System.Data;
using System.Linq;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Fmsc.Projects.Get;
using Cyvofen.Fmsc.Projects.Data.Items;
using System.IO;
using System.Reflection;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Implementierung der Schnittstelle <see cref="iProjectGetPassivePort"/>
    /// </summary>
    public class ProjectGetPassivePort : iProjectGetPassivePort
    {
        #region Attribute
        /// <summary>
        /// Typed dataset whose tables the queries below read directly. Only the reference is
        /// stored, so changes made to the dataset later are seen by later calls.
        /// </summary>
        private ProjectDataSet _ProjectDataSet;
        /// <summary>
        /// Project handed unchanged to every PassivePort this class builds; nothing else here reads
        /// it.
        /// </summary>
        private iProject _Project;
        /// <summary>
        /// Errors raised here use code group 198 of the "CallaTia" texts read from errStream, so
        /// errStream must be initialised before any instance is created.
        /// </summary>
        private readonly ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 198);
        #endregion

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="projectDataSet">Referenz auf das über dieser Klasse abzufragende Projekt</param>
        /// <param name="project">Referenz auf das Projekt-Objekt dem diese Klasse zugeordnet ist</param>
        public ProjectGetPassivePort(ProjectDataSet projectDataSet, iProject project)
        {
            // Both references are stored without checks, so a null dataset only shows up when a
            // query first reads one of its tables.
            this._Project = project;
            this._ProjectDataSet = projectDataSet;
        }

        /// <summary>
        /// Alle PassivePorts aus dem Projekt holen
        /// </summary>
        /// <returns>Liste von <see cref="iPassivePort"/></returns>
        public List<iPassivePort> All()
        {
            // Filled in table row order and left empty when PassivePorts has no rows.
            List<iPassivePort> rL = new List<iPassivePort>();

            // GetLock and ReleaseLock are paired through try/finally, so the PassivePorts lock is
            // given back even when a port constructor throws and the wrapped error is rethrown
            // below.
            ProjectGet.GetLock(_ProjectDataSet.PassivePorts);
            try
            {
                //alle passiven Ports durchlaufen und zur Liste adden
                for (int i = 0; i < _ProjectDataSet.PassivePorts.Count; i++)
                {
                    // Rows are read by position, not by INDEX, so the list follows the table's row
                    // order. A null element array skips the row instead of adding a null entry.
                    DataItemElement[] die = ProjectGet.GetDataItemElementsFromDataRow(_ProjectDataSet.PassivePorts.Rows[i]);
                    if (null != (object)die)
                    {
                        try { rL.Add(new PassivePort(die, _Project)); }
                        catch (Exception ex)
                        {
                            // Any construction failure is replaced by an FE_ErrorException
                            // carrying error 1,1 of the _EC group. Only when the caught exception
                            // is itself an FE_ErrorException is its error kept as Inner; for other
                            // exception types just the new error is thrown.
                            FE_ErrorException e = ex as FE_ErrorException;
                            Error err = new Error(_EC, 1, 1);
                            // The cast to object makes this a plain reference test, so any ==
                            // operator on the exception type is not used.
                            if (null != (object)e)
                                err.Inner = e.error;
                            throw new FE_ErrorException(err);
                        }
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.PassivePorts);
            }
            return rL;
        }

        /// <summary>
        /// Passive Ports von einer angegebenen Tabelle
        /// </summary>
        /// <param name="bindTableName">Tabellen-Name</param>
        /// <param name="bindIndex">Index</param>
        /// <returns>Liste von <see cref="iPassivePort"/></returns>
        public List<iPassivePort> ByBinding(string bindTableName, int bindIndex)
        {
            // Example with the test data: ByBinding(PassiveModules.TableName, 1) returns the three
            // rows bound to module index 1, two with id "Cyvofen_Id_App1-P" and one with
            // "Cyvofen_Id_App3-P", in table order. The same table name with any other index gives
            // an empty list.
            List<iPassivePort> rL = new List<iPassivePort>();
            ProjectGet.GetLock(_ProjectDataSet.PassivePorts);
            try
            {
                //Linq-Select der entsprechenden PassivePort-Einträge verwenden
                EnumerableRowCollection<ProjectDataSet.PassivePortsRow> dbc = from projectPort in _ProjectDataSet.PassivePorts.AsEnumerable()
                                                                              where projectPort.BIND_TABLE_NAME == bindTableName && projectPort.BIND_INDEX == bindIndex
                                                                              select projectPort;
                // The LINQ query is deferred, so the filter actually runs here inside the lock.
                // BIND_TABLE_NAME is compared with ordinary string equality, which is exact and
                // case-sensitive.
                foreach (ProjectDataSet.PassivePortsRow passivePortRow in dbc)
                {
                    DataItemElement[] die = ProjectGet.GetDataItemElementsFromDataRow(passivePortRow);
                    if (null != (object)die)
                    {
                        try { rL.Add(new PassivePort(die, _Project)); }
                        catch (Exception ex)
                        {
                            // Same wrapping as in All but with error 1,2, so a caller can tell
                            // from the error number which method failed.
                            Error err = new Error(_EC, 1, 2);
                            FE_ErrorException errex = ex as FE_ErrorException;
                            if (null != (object)errex)
                                err.Inner = errex.error;
                            throw new FE_ErrorException(err);
                        }
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.PassivePorts);
            }
            return rL;
        }

        /// <summary>
        /// Passiven Port anhand des Indexes holen
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns><see cref="PassivePort"/></returns>
        public iPassivePort ByIndex(int index)
        {
            // Unlike the list methods, this lookup takes no table lock itself. It returns null
            // when GetDataItemElementsByTableAndIndex gives no elements for the index.
            iPassivePort rPP = null;
            // index is already an int, so Convert.ToInt32 passes it through unchanged.
            DataItemElement[] die = ProjectGet.GetDataItemElementsByTableAndIndex(_ProjectDataSet.PassivePorts, Convert.ToInt32(index));
            if (null != (object)die)
            {
                rPP = new PassivePort(die, _Project);
            }
            return rPP;
        }

        /// <summary>
        /// Passiven Port der die Source einer Verbindung ist holen
        /// </summary>
        /// <param name="IndexOfActivePort">Index des Ports zu dem die Source gehört</param>
        /// <param name="IdOfActiveConnector">Id des Connectors</param>
        /// <returns><see cref="PassivePort"/></returns>
        public iPassivePort OfNetSource(int IndexOfActivePort, string IdOfActiveConnector)
        {
            // -1 means no source was found. It stays -1 unless a source connector on the same net
            // is located, and the method then ends with null.
            int sourceConnectorIndex = -1;
            // Only ActiveConnectors is locked for the net lookup. The ActivePorts lock is taken
            // later and separately.
            ProjectGet.GetLock(_ProjectDataSet.ActiveConnectors);
            try
            {
                // Step one finds the net of the given connector. Connector ids repeat across ports
                // (the test has "Cyvofen_Id_App1-P-C1" on two ports), so the active port index
                // must match as well. The DBNull test comes first because && short-circuits, and a
                // typed DataSet getter such as NET throws StrongTypingException when the column is
                // null.
                IEnumerable<int> ac = from portConnector
                                          in _ProjectDataSet.ActiveConnectors.AsEnumerable()
                                      where portConnector.ID == IdOfActiveConnector //ein Connector mit der angegebenen Id
                                            && portConnector.BIND_INDEX == IndexOfActivePort //und dem angegebenen Index
                                            && portConnector["NET"] != System.DBNull.Value // und er hat eine NET-Zugehörigkeit
                                            && portConnector.NET != -1
                                      select portConnector.NET;

                // ac is a deferred query. Count runs it here, and First runs it again for every
                // row checked by the next query. If several connector rows match, the net of the
                // first in table order is used.
                if (ac.Count<int>() > 0)
                {
                    //wenn alles geklappt hat dann hat der Connector eine Netzzugehörigkeit
                    //auf das Netz kann jetzt gematched werden

                    IEnumerable<int> sources = from portConnector
                                                   in _ProjectDataSet.ActiveConnectors.AsEnumerable()
                                               where portConnector["NET"] != System.DBNull.Value // muss immer vorangestellt werden sonst gibt es Fehler!
                                                     && portConnector.NET == ac.First<int>()
                                                     && portConnector.IS_SOURCE
                                               select portConnector.BIND_INDEX;

                    // If several connectors on that net have IS_SOURCE set, the first in table
                    // order wins. The value taken is the INDEX of the active port that the source
                    // connector sits on.
                    if (sources.Count<int>() > 0)
                    {
                        sourceConnectorIndex = sources.First<int>();
                    }
                }
            }
            finally
            {
                // This release happens before the ActivePorts lock is taken, so the two table
                // locks are never held at the same time.
                ProjectGet.ReleaseLock(_ProjectDataSet.ActiveConnectors);
            }
            // Step two maps the source connector's active port to the passive port it is bound to.
            if (sourceConnectorIndex != -1)
            {
                // The connector's BIND_INDEX is an ActivePorts INDEX, and that port's BIND_INDEX
                // is the PassivePorts INDEX returned by ByIndex. Example from the test: connector
                // App1-P-C1 on port 2 is on net 4, the source on net 4 is Dev-P-C on active port
                // 1, which is bound to passive port "Cyvofen_Id_Dev-P".
                ProjectGet.GetLock(_ProjectDataSet.ActivePorts);
                // Inside this try, ByIndex reads PassivePorts while the ActivePorts lock is still
                // held.
                try
                {
                    //nach dem Bound Port des gefundenen Connectors suchen
                    IEnumerable<int> ap = from port in _ProjectDataSet.ActivePorts.AsEnumerable()
                                          where port.INDEX == sourceConnectorIndex
                                          select port.BIND_INDEX;
                    // The return inside try still runs the finally first. If no active port has
                    // that INDEX, the lock is released and null is returned below.
                    if (ap.Count<int>() > 0)
                    {
                        //falls gefunden passiven Port holen und zurückgeben
                        return this.ByIndex(ap.First<int>());
                    }
                }
                finally
                {
                    ProjectGet.ReleaseLock(_ProjectDataSet.ActivePorts);
                }
            }
            //falls kein Port gefunden wird null zurückgegeben
            return null;
        }

        /// <summary>
        /// Alle PassivePorts aus dem Projekt holen die an Module oder Attributschaltungen gebunden sind geordnet nach dem Aufruf
        /// </summary>
        /// <returns>Liste von <see cref="iPassivePort"/></returns>
        public List<iPassivePort> OfAppModulesAndCombinations()
        {
            // Ports are collected owner by owner in call order, so the list reflects the order of
            // calls rather than table order.
            List<iPassivePort> rL = new List<iPassivePort>();

            // This lock covers the whole query, including the reads of PassiveModules and
            // PassiveCombinations below.
            ProjectGet.GetLock(_ProjectDataSet.PassivePorts);
            try
            {
                // Modules and combinations are projected into the same anonymous shape (index,
                // owning table name, call position), which makes them one type so Concat can join
                // them. The final OrderBy is stable and sorts the merged sequence by CallPosition,
                // so the inner orderby clauses only settle ties, and modules come before
                // combinations at equal positions. Example: module A at 3, combination B at 1 and
                // module C at 2 give B, C, A.
                var appTableItems = (from passiveModule in _ProjectDataSet.PassiveModules.AsEnumerable()
                                     orderby passiveModule.CallPosition
                                        select new { INDEX = passiveModule.INDEX, TableName = passiveModule.Table.TableName, CallPosition = passiveModule.CallPosition }).Concat
                                    (from passiveCombination in _ProjectDataSet.PassiveCombinations.AsEnumerable()
                                     orderby passiveCombination.CallPosition
                                     select new { INDEX = passiveCombination.INDEX, TableName = passiveCombination.Table.TableName, CallPosition = passiveCombination.CallPosition })
                                         .OrderBy(el => el.CallPosition);

                // For each owner, every PassivePorts row is scanned again, so the cost grows with
                // owners times ports. Ports of one owner keep table order.
                foreach (var item in appTableItems)
                { 
                    //alle Einträge suchen die an dieses Modul gebunden sind:
                    EnumerableRowCollection<ProjectDataSet.PassivePortsRow> dbc = from passivePort in _ProjectDataSet.PassivePorts.AsEnumerable()
                                                                                  where passivePort.BIND_TABLE_NAME == item.TableName && passivePort.BIND_INDEX == item.INDEX
                                                                                  select passivePort;

                    //alle gefundenen zurückgeben:
                    foreach (ProjectDataSet.PassivePortsRow passivePortRow in dbc)
                    {
                        DataItemElement[] die = ProjectGet.GetDataItemElementsFromDataRow(passivePortRow);
                        if (null != (object)die)
                        {
                            // Unlike All and ByBinding, a failing PassivePort constructor here is
                            // not wrapped. The exception reaches the caller unchanged after the
                            // finally releases the lock.
                            rL.Add(new PassivePort(die, _Project));
                        }
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.PassivePorts);
            }
            return rL;
        }

        /// <summary>
        /// Alle Ports deren Status mit dem übergebenen Status übereinstimmt
        /// </summary>
        public List<iPassivePort> WithStatus(iStatus status)
        {
            List<iPassivePort> rL = new List<iPassivePort>();
            ProjectGet.GetLock(_ProjectDataSet.PassivePorts);
            try
            {
                // Loops over row positions, not INDEX values, so the result follows table order.
                for (int passivePortRow = 0; passivePortRow < _ProjectDataSet.PassivePorts.Count; passivePortRow++)
                {
                    // Status is built from the raw row before any PassivePort exists, so only
                    // matching rows are turned into objects.
                    Status pStatus = new Status(_ProjectDataSet.PassivePorts.Rows[passivePortRow]);
                    if (pStatus.Contains(status))
                    {
                        // Each match is loaded again by its INDEX through ByIndex while the
                        // PassivePorts lock is still held.
                        rL.Add(this.ByIndex(_ProjectDataSet.PassivePorts[passivePortRow].INDEX));
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.PassivePorts);
            }
            return rL;
        }

        /// <summary>
        /// Being static, this is assigned once when the type is initialised, before any instance
        /// field initialiser such as _EC runs, even though it is declared further down.
        /// GetManifestResourceStream returns null when no embedded resource has that name, and the
        /// one stream object is shared by all instances.
        /// </summary>
        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        #region Unittest
 
            /// <summary>
            /// NUnit TestFixture zum Testen der ProjectGetPassivePort Klasse
            /// </summary>
            [TestFixture]
            private class Test_ProjectGetPassivePort
            {
                /// <summary>
                /// Erstellt ein DataSet zur Verwendung im Rahmen der Unittests
                /// </summary>
                /// <returns>ProjectDataSet</returns>
                private ProjectDataSet generateDataSet()
                {
                    //ProjectDataSet für Unittests vorbereiten
                    ProjectDataSet dbc = new ProjectDataSet();
                    
                    //PassivePorts zur Program Mapping Table
                    ProjectDataSet.PassivePortsRow passivePort_Dev_P_Row = dbc.PassivePorts.NewPassivePortsRow();
                    // Device-side passive port bound to index 1 of PassiveDevices. Its id is what
                    // the first OfNetSource check expects back.
                    passivePort_Dev_P_Row.BIND_INDEX = 1;
                    passivePort_Dev_P_Row.BIND_TABLE_NAME = dbc.PassiveDevices.TableName;
                    passivePort_Dev_P_Row.ID = "Cyvofen_Id_Dev-P";
                    dbc.PassivePorts.AddPassivePortsRow(passivePort_Dev_P_Row);
                    //Applikation 1 hat 2 PassivePorts
                    ProjectDataSet.PassivePortsRow passivePort_App1_1_P_Row = dbc.PassivePorts.NewPassivePortsRow();
                    // The two App1 module ports share module index 1 and the same id, so only
                    // their INDEX tells them apart.
                    passivePort_App1_1_P_Row.BIND_INDEX = 1;
                    passivePort_App1_1_P_Row.BIND_TABLE_NAME = dbc.PassiveModules.TableName;
                    passivePort_App1_1_P_Row.ID = "Cyvofen_Id_App1-P";
                    dbc.PassivePorts.AddPassivePortsRow(passivePort_App1_1_P_Row);
                    ProjectDataSet.PassivePortsRow passivePort_App1_2_P_Row = dbc.PassivePorts.NewPassivePortsRow();
                    passivePort_App1_2_P_Row.BIND_INDEX = 1;
                    passivePort_App1_2_P_Row.BIND_TABLE_NAME = dbc.PassiveModules.TableName;
                    passivePort_App1_2_P_Row.ID = "Cyvofen_Id_App1-P";
                    dbc.PassivePorts.AddPassivePortsRow(passivePort_App1_2_P_Row);
                    ProjectDataSet.PassivePortsRow passivePort_App3_P_Row = dbc.PassivePorts.NewPassivePortsRow();
                    passivePort_App3_P_Row.BIND_INDEX = 1;
                    passivePort_App3_P_Row.BIND_TABLE_NAME = dbc.PassiveModules.TableName;
                    passivePort_App3_P_Row.ID = "Cyvofen_Id_App3-P";
                    dbc.PassivePorts.AddPassivePortsRow(passivePort_App3_P_Row);
                    //Flagschaltung
                    ProjectDataSet.PassivePortsRow passivePort_Flag_P_Row = dbc.PassivePorts.NewPassivePortsRow();
                    // Flag-side passive port. Both environment active ports added below bind to
                    // this one row.
                    passivePort_Flag_P_Row.BIND_INDEX = 1;
                    passivePort_Flag_P_Row.BIND_TABLE_NAME = dbc.PassiveFlags.TableName;
                    passivePort_Flag_P_Row.ID = "Cyvofen_Id_Flag-P";
                    dbc.PassivePorts.AddPassivePortsRow(passivePort_Flag_P_Row);
                    
                    //ActivePorts zur Program Mapping Table
                    ProjectDataSet.ActivePortsRow activePort_Dev_A_Row = dbc.ActivePorts.NewActivePortsRow();
                    // Each active port binds to the INDEX of a passive row that was already added
                    // and copies its id and table name. This gives the ActivePorts.BIND_INDEX to
                    // PassivePorts.INDEX link that OfNetSource follows.
                    activePort_Dev_A_Row.BIND_INDEX = passivePort_Dev_P_Row.INDEX;
                    activePort_Dev_A_Row.BIND_TABLE_NAME = passivePort_Dev_P_Row.Table.TableName;
                    activePort_Dev_A_Row.ID = passivePort_Dev_P_Row.ID;
                    dbc.ActivePorts.AddActivePortsRow(activePort_Dev_A_Row);
                    //Applikation 1 
                    ProjectDataSet.ActivePortsRow activePort_App1_1_A_Row = dbc.ActivePorts.NewActivePortsRow();
                    // The two App1 active ports bind crosswise, the first to the second passive
                    // row and the second to the first. Because both passive rows share one id, the
                    // ids still line up.
                    activePort_App1_1_A_Row.BIND_INDEX = passivePort_App1_2_P_Row.INDEX;
                    activePort_App1_1_A_Row.BIND_TABLE_NAME = passivePort_App1_2_P_Row.Table.TableName;
                    activePort_App1_1_A_Row.ID = passivePort_App1_2_P_Row.ID;
                    dbc.ActivePorts.AddActivePortsRow(activePort_App1_1_A_Row);
                    ProjectDataSet.ActivePortsRow activePort_App1_2_A_Row = dbc.ActivePorts.NewActivePortsRow();
                    activePort_App1_2_A_Row.BIND_INDEX = passivePort_App1_1_P_Row.INDEX;
                    activePort_App1_2_A_Row.BIND_TABLE_NAME = passivePort_App1_1_P_Row.Table.TableName;
                    activePort_App1_2_A_Row.ID = passivePort_App1_1_P_Row.ID;
                    dbc.ActivePorts.AddActivePortsRow(activePort_App1_2_A_Row);
                    ProjectDataSet.ActivePortsRow activePort_App3_A_Row = dbc.ActivePorts.NewActivePortsRow();
                    activePort_App3_A_Row.BIND_INDEX = passivePort_App3_P_Row.INDEX;
                    activePort_App3_A_Row.BIND_TABLE_NAME = passivePort_App3_P_Row.Table.TableName;
                    activePort_App3_A_Row.ID = passivePort_App3_P_Row.ID;
                    dbc.ActivePorts.AddActivePortsRow(activePort_App3_A_Row);
                    //Flagschaltung
                    ProjectDataSet.ActivePortsRow activePort_A_Env_1_A_Row = dbc.ActivePorts.NewActivePortsRow();
                    activePort_A_Env_1_A_Row.BIND_INDEX = passivePort_Flag_P_Row.INDEX;
                    activePort_A_Env_1_A_Row.BIND_TABLE_NAME = passivePort_Flag_P_Row.Table.TableName;
                    activePort_A_Env_1_A_Row.ID = passivePort_Flag_P_Row.ID;
                    dbc.ActivePorts.AddActivePortsRow(activePort_A_Env_1_A_Row);
                    ProjectDataSet.ActivePortsRow activePort_A_Env_2_A_Row = dbc.ActivePorts.NewActivePortsRow();
                    activePort_A_Env_2_A_Row.BIND_INDEX = passivePort_Flag_P_Row.INDEX;
                    activePort_A_Env_2_A_Row.BIND_TABLE_NAME = passivePort_Flag_P_Row.Table.TableName;
                    activePort_A_Env_2_A_Row.ID = passivePort_Flag_P_Row.ID;
                    dbc.ActivePorts.AddActivePortsRow(activePort_A_Env_2_A_Row);

                    //ActiveConnectors zur Program Mapping Table
                    ProjectDataSet.ActiveConnectorsRow activeConnector_Dev_A_1_Row = dbc.ActiveConnectors.NewActiveConnectorsRow(); 
                    // Connector ids are the port id plus a suffix, so connectors on different
                    // ports with the same port id get equal ids.
                    activeConnector_Dev_A_1_Row.ID = activePort_Dev_A_Row.ID + "-C";
                    activeConnector_Dev_A_1_Row.BIND_INDEX = activePort_Dev_A_Row.INDEX;
                    activeConnector_Dev_A_1_Row.BIND_TABLE_NAME = activePort_Dev_A_Row.Table.TableName;
                    // This is the only row with IS_SOURCE set, which makes it the source of net 4
                    // and leaves net 5 with no source.
                    activeConnector_Dev_A_1_Row.IS_SOURCE = true;
                    activeConnector_Dev_A_1_Row.HAS_SOURCE = true;
                    activeConnector_Dev_A_1_Row.NET = 4;
                    dbc.ActiveConnectors.AddActiveConnectorsRow(activeConnector_Dev_A_1_Row);

                    //2 Connectoren für App1_2 erzeugen und dem gleichen Port zuordnen sowie je einem Netz
                    ProjectDataSet.ActiveConnectorsRow activeConnector_App1_2_A_1_Row = dbc.ActiveConnectors.NewActiveConnectorsRow();
                    // This net 4 connector has the same id as the first App1 port's C1. Only the
                    // BIND_INDEX filter in OfNetSource separates the two.
                    activeConnector_App1_2_A_1_Row.ID = activePort_App1_2_A_Row.ID + "-C1";
                    activeConnector_App1_2_A_1_Row.BIND_INDEX = activePort_App1_2_A_Row.INDEX;
                    activeConnector_App1_2_A_1_Row.BIND_TABLE_NAME = activePort_App1_2_A_Row.Table.TableName;
                    activeConnector_App1_2_A_1_Row.IS_SOURCE = false;
                    activeConnector_App1_2_A_1_Row.HAS_SOURCE = true; //not important for this test case
                    activeConnector_App1_2_A_1_Row.NET = 4;
                    dbc.ActiveConnectors.AddActiveConnectorsRow(activeConnector_App1_2_A_1_Row);
                    ProjectDataSet.ActiveConnectorsRow activeConnector_App1_2_A_2_Row = dbc.ActiveConnectors.NewActiveConnectorsRow();
                    // Net 5 connector looked up by the second test case, which finds no source on
                    // net 5.
                    activeConnector_App1_2_A_2_Row.ID = activePort_App1_2_A_Row.ID + "-C2";
                    activeConnector_App1_2_A_2_Row.BIND_INDEX = activePort_App1_2_A_Row.INDEX;
                    activeConnector_App1_2_A_2_Row.BIND_TABLE_NAME = activePort_App1_2_A_Row.Table.TableName;
                    activeConnector_App1_2_A_2_Row.IS_SOURCE = false;
                    activeConnector_App1_2_A_2_Row.HAS_SOURCE = false; //not important for this test case
                    activeConnector_App1_2_A_2_Row.NET = 5;
                    dbc.ActiveConnectors.AddActiveConnectorsRow(activeConnector_App1_2_A_2_Row);

                    ProjectDataSet.ActiveConnectorsRow activeConnector_App1_1_A_1_Row = dbc.ActiveConnectors.NewActiveConnectorsRow();
                    activeConnector_App1_1_A_1_Row.ID = activePort_App1_1_A_Row.ID + "-C1";
                    activeConnector_App1_1_A_1_Row.BIND_INDEX = activePort_App1_1_A_Row.INDEX;
                    activeConnector_App1_1_A_1_Row.BIND_TABLE_NAME = activePort_App1_1_A_Row.Table.TableName;
                    activeConnector_App1_1_A_1_Row.IS_SOURCE = false;
                    activeConnector_App1_1_A_1_Row.HAS_SOURCE = true; //not important for this test case
                    activeConnector_App1_1_A_1_Row.NET = 4;
                    dbc.ActiveConnectors.AddActiveConnectorsRow(activeConnector_App1_1_A_1_Row);

                    // NET is never assigned on this row. The third test case relies on that to
                    // cover a connector without a net.
                    ProjectDataSet.ActiveConnectorsRow activeConnector_App1_1_A_2_Row = dbc.ActiveConnectors.NewActiveConnectorsRow();
                    activeConnector_App1_1_A_2_Row.ID = activePort_App1_1_A_Row.ID + "-C2";
                    activeConnector_App1_1_A_2_Row.BIND_INDEX = activePort_App1_1_A_Row.INDEX;
                    activeConnector_App1_1_A_2_Row.BIND_TABLE_NAME = activePort_App1_1_A_Row.Table.TableName;
                    activeConnector_App1_1_A_2_Row.IS_SOURCE = false;
                    activeConnector_App1_1_A_2_Row.HAS_SOURCE = false; //not important for this test case
                    dbc.ActiveConnectors.AddActiveConnectorsRow(activeConnector_App1_1_A_2_Row);

                    ProjectDataSet.ActiveConnectorsRow activeConnector_App3_A_1_Row = dbc.ActiveConnectors.NewActiveConnectorsRow();
                    activeConnector_App3_A_1_Row.ID = activePort_App3_A_Row.ID + "-C1";
                    activeConnector_App3_A_1_Row.BIND_INDEX = activePort_App3_A_Row.INDEX;
                    activeConnector_App3_A_1_Row.BIND_TABLE_NAME = activePort_App3_A_Row.Table.TableName;
                    activeConnector_App3_A_1_Row.IS_SOURCE = false;
                    activeConnector_App3_A_1_Row.HAS_SOURCE = false; //not important for this test case
                    activeConnector_App3_A_1_Row.NET = 5;
                    dbc.ActiveConnectors.AddActiveConnectorsRow(activeConnector_App3_A_1_Row);

                    // Bound to the App3 port. The fourth case asks for this id together with the
                    // App1 port index, so the first query finds nothing.
                    ProjectDataSet.ActiveConnectorsRow activeConnector_App3_A_2_Row = dbc.ActiveConnectors.NewActiveConnectorsRow();
                    activeConnector_App3_A_2_Row.ID = activePort_App3_A_Row.ID + "-C2";
                    activeConnector_App3_A_2_Row.BIND_INDEX = activePort_App3_A_Row.INDEX;
                    activeConnector_App3_A_2_Row.BIND_TABLE_NAME = activePort_App3_A_Row.Table.TableName;
                    activeConnector_App3_A_2_Row.IS_SOURCE = false;
                    activeConnector_App3_A_2_Row.HAS_SOURCE = true; //not important for this test case
                    activeConnector_App3_A_2_Row.NET = 4;
                    dbc.ActiveConnectors.AddActiveConnectorsRow(activeConnector_App3_A_2_Row);

                    // Non-source connectors on net 4. They share the net but are dropped by the
                    // IS_SOURCE filter.
                    ProjectDataSet.ActiveConnectorsRow activeConnector_A_Env_1_Row = dbc.ActiveConnectors.NewActiveConnectorsRow();
                    activeConnector_A_Env_1_Row.ID = activePort_A_Env_1_A_Row.ID + "-C";
                    activeConnector_A_Env_1_Row.BIND_INDEX = activePort_A_Env_1_A_Row.INDEX;
                    activeConnector_A_Env_1_Row.BIND_TABLE_NAME = activePort_A_Env_1_A_Row.Table.TableName;
                    activeConnector_A_Env_1_Row.IS_SOURCE = false;
                    activeConnector_A_Env_1_Row.HAS_SOURCE = true; //not important for this test case
                    activeConnector_A_Env_1_Row.NET = 4;
                    dbc.ActiveConnectors.AddActiveConnectorsRow(activeConnector_A_Env_1_Row);

                    ProjectDataSet.ActiveConnectorsRow activeConnector_A_Env_2_Row = dbc.ActiveConnectors.NewActiveConnectorsRow();
                    activeConnector_A_Env_2_Row.ID = activePort_A_Env_2_A_Row.ID + "-C";
                    activeConnector_A_Env_2_Row.BIND_INDEX = activePort_A_Env_2_A_Row.INDEX;
                    activeConnector_A_Env_2_Row.BIND_TABLE_NAME = activePort_A_Env_2_A_Row.Table.TableName;
                    activeConnector_A_Env_2_Row.IS_SOURCE = false;
                    activeConnector_A_Env_2_Row.HAS_SOURCE = true; //not important for this test case
                    activeConnector_A_Env_2_Row.NET = 4;
                    dbc.ActiveConnectors.AddActiveConnectorsRow(activeConnector_A_Env_2_Row);

                    // No rows are added to PassiveModules, PassiveCombinations or PassiveDevices.
                    // Only their table names are used as binding targets.
                    return dbc;
                }

                /// <summary>
                /// Testet ProjectGetPassivePort OfNetSource
                /// </summary>
                [Test()]
                public void Test_ProjectGetPassivePort_OfNetSource()
                {
                    //passive Port der der Source eines ActiveConnectors entgegengesetzt ist muss gefunden werden können
                    ProjectStub projectStub = new ProjectStub();
                    // A fresh dataset is built for this test, so no row state carries over from
                    // other runs.
                    ProjectDataSet dataSet = this.generateDataSet();

                    // The project object is only passed on to the PassivePort objects that get
                    // built.
                    ProjectGetPassivePort projectGetPassivePort = new ProjectGetPassivePort(dataSet, projectStub);
                    // The assertion reads passivePort.Id, so a null result would end the test with
                    // a NullReferenceException rather than the assertion message.
                    iPassivePort passivePort = projectGetPassivePort.OfNetSource(2, "Cyvofen_Id_App1-P-C1");
                    Assert.AreEqual("Cyvofen_Id_Dev-P", passivePort.Id, "Falschen PassivePort gefunden");

                    //passive Port kann nicht gefunden werden wenn es das Netz nicht gibt
                    passivePort = projectGetPassivePort.OfNetSource(3, "Cyvofen_Id_App1-P-C2");
                    // Here the id and index select the C2 connector on net 5. No connector on net
                    // 5 has IS_SOURCE, so sourceConnectorIndex stays -1.
                    Assert.IsNull(passivePort, "Es wurde ein PassivePort gefunden obwohl das Netz keine Source hat (IS_SOURCE)");

                    //passive Port kann nicht gefunden werden wenn nach einem Connector gesucht wird der kein Netz hat
                    passivePort = projectGetPassivePort.OfNetSource(2, "Cyvofen_Id_App1-P-C2");
                    // Port 2's C2 connector has no NET value, so the DBNull filter drops it and ac
                    // is empty.
                    Assert.IsNull(passivePort, "Es wurde ein PassivePort gefunden obwohl der Connector keinem Netz zugehört");

                    //passive Port kann nicht gefunden werden wenn eine nicht existierende Connector-Id gesucht wird
                    passivePort = projectGetPassivePort.OfNetSource(2, "Cyvofen_Id_App3-P-C2");
                    // "Cyvofen_Id_App3-P-C2" exists but is bound to the App3 port, so pairing it
                    // with index 2 matches no connector row.
                    Assert.IsNull(passivePort, "Es wurde ein PassivePort gefunden obwohl die Connector id nicht zum gesuchten Port gehört");
                }

                /// <summary>
                /// Projekt-Stub für die Unittests
                /// </summary>
                private class ProjectStub : ProjectStubTemplate
                {
                }
            }

        #endregion
    }
}
