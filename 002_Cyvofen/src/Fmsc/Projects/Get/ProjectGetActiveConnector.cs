using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Core.Graphic;
using System.Threading.Tasks;
using System.Collections.Concurrent;
#if DEBUG_OR_TEST
using NUnit.Framework;
#endif

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Klasse für die Abfrage von ActiveConnectors
    /// </summary>
    public class ProjectGetActiveConnector : Core.Interfaces.iProjectGetActiveConnector
    {
        private ProjectDataSet _ProjectDataSet;
        private iProject _Project;

        /// <summary>
        /// Konstruktor der Klasse
        /// </summary>
        /// <param name="projectDataSet">das ProjectData</param>
        /// <param name="project">das Projekt als laufende Instanz (nicht als gespeicherte Projektdatei!)</param>
        public ProjectGetActiveConnector(ProjectDataSet projectDataSet, iProject project)
        {
            _Project = project;
            _ProjectDataSet = projectDataSet;
        }

        /// <summary>
        /// Gibt die Anzahl der vorhandenen activeConnector von Geräten zurück
        /// </summary>
        public int CountDeviceActiveConnectors
        {
            get
            {
                int count = 0;
                object[] dataSetsToGetLock = new object[] { _ProjectDataSet.PassivePorts, _ProjectDataSet.ActivePorts, _ProjectDataSet.ActiveConnectors };
                if (ProjectGet.TryGetLocks(dataSetsToGetLock, 10000) == false)
                {
                    throw new System.TimeoutException("CountDeviceActiveConnectors()");
                }
                else
                {
                    try
                    {// Hole Indizes aller PassivePorts, dessen Table passiveDevices ist
                        ConcurrentBag<int> pPortByDeviceIndexes = new ConcurrentBag<int>();
                        Parallel.ForEach(_ProjectDataSet.PassivePorts, row =>
                        {
                            if (row.BIND_TABLE_NAME == _ProjectDataSet.PassiveDevices.TableName)
                            {
                                pPortByDeviceIndexes.Add(row.INDEX);
                            }
                        });

                        //Hole Indizes aller ActivePorts, dessen PassivePort in der Menge der PassivePorts als Device vorhanden ist
                        ConcurrentBag<int> aPortByDeviceIndexes = new ConcurrentBag<int>();
                        foreach (var row in _ProjectDataSet.ActivePorts)
                        {
                            if (pPortByDeviceIndexes.Contains(row.BIND_INDEX) &&
                                row.BIND_TABLE_NAME == _ProjectDataSet.PassivePorts.TableName)
                            {
                                aPortByDeviceIndexes.Add(row.INDEX);
                            }
                        }

                        //Alle activeConnectors, dessen Bindungstabelle die activePorts sind mit dem passenden Index hinzufügen

                        foreach (ProjectDataSet.ActiveConnectorsRow row in _ProjectDataSet.ActiveConnectors)
                        {
                            if (aPortByDeviceIndexes.Contains(row.BIND_INDEX) &&
                                row.BIND_TABLE_NAME == _ProjectDataSet.ActivePorts.TableName)
                            {
                                count++;
                            }
                        }
                    }
                    finally
                    {
                        ProjectGet.ReleaseLocks(dataSetsToGetLock);
                    }
                }
                return count;
            }
        }

        /// <summary>
        /// Gibt eine Liste aller ActiveConnectors der Projektdatei zurück
        /// </summary>
        public List<Core.Interfaces.iActiveConnector> All()
        {
            List<Core.Interfaces.iActiveConnector> retList = new List<Core.Interfaces.iActiveConnector>();
            ProjectGet.GetLock(_ProjectDataSet.ActiveConnectors);
            try
            {
                foreach (ProjectDataSet.ActiveConnectorsRow row in _ProjectDataSet.ActiveConnectors.Rows)
                {
                    var dataItemEleArray = ProjectGet.GetDataItemElementsFromDataRow(row);
                    if (dataItemEleArray != null)
                        retList.Add(new ActiveConnector(dataItemEleArray, _Project));
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.ActiveConnectors);
            }
            return retList;
        }

        /// <summary>
        /// Gibt den ActiveConnector an der Grafischen X/Y Position zurück
        /// </summary>
        /// <param name="point">der Ort am Grid</param>
        /// <returns></returns>
        public Core.Interfaces.iActiveConnector AtGridPoint(GridPoint point)
        {
            ProjectGet.GetLock(_ProjectDataSet.ActiveConnectors);
            try
            {
                foreach (ProjectDataSet.ActiveConnectorsRow row in _ProjectDataSet.ActiveConnectors.Rows)
                {
                    if (row.X <= point.X && row.X + row.WIDTH > point.X && row.Y <= point.Y && row.Y + row.HEIGHT > point.Y)
                    {
                        var dataItemEleArray = ProjectGet.GetDataItemElementsFromDataRow(row);
                        if (dataItemEleArray != null)
                            return new ActiveConnector(dataItemEleArray, _Project);
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.ActiveConnectors);
            }
            return null;
        }

        /// <summary>
        /// Gibt eine Liste aller ActiveConnectors einer Bindung zurück
        /// </summary>
        /// <param name="bindTableName">der Tabellennamen des Binders</param>
        /// <param name="bindIndex">der Index des Tabelleneintrags des Binders</param>
        public List<Core.Interfaces.iActiveConnector> ByBinding(string bindTableName, int bindIndex)
        {
            List<Core.Interfaces.iActiveConnector> retList = new List<Core.Interfaces.iActiveConnector>();

            ProjectGet.GetLock(_ProjectDataSet.ActiveConnectors);
            try
            {
                IEnumerable<ProjectDataSet.ActiveConnectorsRow> foundConnectors = _ProjectDataSet.ActiveConnectors.AsEnumerable().Where(
                    activeConnector => activeConnector.BIND_TABLE_NAME == bindTableName && activeConnector.BIND_INDEX == bindIndex);
                foreach (DataRow row in foundConnectors)
                {
                    var dataItemEleArray = ProjectGet.GetDataItemElementsFromDataRow(row);
                    if (dataItemEleArray != null)
                        retList.Add(new ActiveConnector(dataItemEleArray, _Project));
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.ActiveConnectors);
            }
            return retList;
        }

        /// <summary>
        /// Gibt einen ActiveConnector nach Bindungstabelle, Bindungsindex und Connectorlink zurück
        /// </summary>
        /// <param name="bindTableName">der Tabellennamen des Binders</param>
        /// <param name="bindIndex">der Index des Tabelleneintrags des Binders</param>
        /// <param name="ConnectorLink">der Link zu dem Connector, von dem das Ergebniss gefunden werden soll</param>
        public Core.Interfaces.iActiveConnector ByBindingAndConnectorLink(string bindTableName, int bindIndex, int ConnectorLink)
        {
            List<Core.Interfaces.iActiveConnector> erg = ByBinding(bindTableName, bindIndex);
            return erg.Where(c => c.ConnectorLink == ConnectorLink).FirstOrDefault();
        }

        /// <summary>
        /// Gibt einen ActiveConnector nach dem Index zurück
        /// </summary>
        /// <param name="index">der Index der Zeile in der Projektdatei</param>
        public Core.Interfaces.iActiveConnector ByIndex(int index)
        {
            Core.Interfaces.iActiveConnector ret = null;
            var dataItemEleArray = ProjectGet.GetDataItemElementsByTableAndIndex(_ProjectDataSet.ActiveConnectors, index);
            if (dataItemEleArray != null)
                ret = new ActiveConnector(dataItemEleArray, _Project);
            return ret;
        }

        /// <summary>
        /// Gibt eine Liste aller ActiveConnectors von einem bestimmtem APort zurück
        /// </summary>
        /// <param name="theport">der APort</param>
        /// <returns></returns>
        public List<Core.Interfaces.iActiveConnector> OfActivePort(Core.Interfaces.iActivePort theport)
        {
            List<Core.Interfaces.iActiveConnector> retList = new List<Core.Interfaces.iActiveConnector>();

            ProjectGet.GetLock(_ProjectDataSet.ActiveConnectors);
            try
            {
                IEnumerable<ProjectDataSet.ActiveConnectorsRow> foundConnectors = _ProjectDataSet.ActiveConnectors.AsEnumerable().Where(
                    activeConnector => activeConnector.BIND_INDEX == theport.Index && activeConnector.BIND_TABLE_NAME == theport.TableName);
                foreach (DataRow row in foundConnectors)
                {
                    var dataItemEleArray = ProjectGet.GetDataItemElementsFromDataRow(row);
                    if (dataItemEleArray != null)
                        retList.Add(new ActiveConnector(dataItemEleArray, _Project));
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.ActiveConnectors);
            }
            return retList;
        }

        /// <summary>
        /// Gibt eine Liste von ActiveConnectorn eines bestimmtens APort zurück
        /// </summary>
        /// <param name="theport">der APort</param>
        /// <param name="isSource">gibt an, nach welcher Richtung gesucht werden soll  (true = Quelle / false = Senke)</param>
        /// <returns></returns>
        public List<Core.Interfaces.iActiveConnector> OfActivePort(Core.Interfaces.iActivePort theport, bool isSource)
        {
            List<Core.Interfaces.iActiveConnector> retList = new List<Core.Interfaces.iActiveConnector>();

            ProjectGet.GetLock(_ProjectDataSet.ActiveConnectors);
            try
            {
                IEnumerable<ProjectDataSet.ActiveConnectorsRow> foundConnectors = 
                    _ProjectDataSet.ActiveConnectors.AsEnumerable().Where(
                    activeConnector => activeConnector.BIND_INDEX == theport.Index 
                        && activeConnector.BIND_TABLE_NAME == theport.TableName 
                        && activeConnector.IS_SOURCE == isSource);
                foreach (DataRow row in foundConnectors)
                {
                    var dataItemEleArray = ProjectGet.GetDataItemElementsFromDataRow(row);
                    if (dataItemEleArray != null)
                        retList.Add(new ActiveConnector(dataItemEleArray, _Project));
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.ActiveConnectors);
            }
            return retList;
        }
        
        /// <summary>
        /// Gibt eine Liste von ActiveConnectoren für alle ActiveConnectoren zurück, deren APort die selbe APassivePort-Bindung haben, 
        /// wie der übergebene activeConnector
        /// </summary>
        /// <param name="activeConnector">der APort / APPort</param>
        /// <returns></returns>
        public List<Core.Interfaces.iActiveConnector> WithSamePassivePort(Core.Interfaces.iActiveConnector activeConnector)
        {
            List<Core.Interfaces.iActiveConnector> retList = new List<Core.Interfaces.iActiveConnector>();

            ProjectGet.GetLock(_ProjectDataSet.ActivePorts);
            try
            {
                ProjectDataSet.ActivePortsRow aPortRow = null;
                foreach (ProjectDataSet.ActivePortsRow row in _ProjectDataSet.ActivePorts.Rows)
                {
                    if (row.INDEX == activeConnector.BindIndex)
                    {
                        aPortRow = row;
                        break;
                    }
                }
                if (aPortRow != null)
                {
                    foreach (ProjectDataSet.ActivePortsRow row in _ProjectDataSet.ActivePorts.Rows)
                    {
                        if (row.BIND_INDEX == aPortRow.BIND_INDEX)
                        {
                            retList.AddRange(ByBinding(row.Table.TableName, row.INDEX));
                        }
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.ActivePorts);
            }
            return retList;
        }

        /// <summary>
        /// Gibt eine Liste von ActiveConnectoren für alle activeConnectoren zurück, die einen bestimmen Status enthalten (Bitwise)
        /// </summary>
        /// <param name="status">der Status zum suchen</param>
        public List<Core.Interfaces.iActiveConnector> WithStatus(Core.Interfaces.iStatus status)
        {
            List<Core.Interfaces.iActiveConnector> retList = new List<Core.Interfaces.iActiveConnector>();

            ProjectGet.GetLock(_ProjectDataSet.ActiveConnectors);
            try
            {
                for (int i = 0; i < _ProjectDataSet.ActiveConnectors.Count; i++)
                {
                    Core.Interfaces.iStatus aConStatus = new Status(_ProjectDataSet.ActiveConnectors.Rows[i]);
                    if (aConStatus.Contains(status))
                    {
                        retList.Add(ByIndex(_ProjectDataSet.ActiveConnectors[i].INDEX));
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.ActiveConnectors);
            }
            return retList;
        }

        /// <summary>
        /// Gibt eine Liste aller ActiveConnectors zurück, die nicht Verbunden sind
        /// </summary>
        public List<Core.Interfaces.iActiveConnector> AllNotConnected()
        {
            List<Core.Interfaces.iActiveConnector> retList = new List<Core.Interfaces.iActiveConnector>();
            ProjectGet.GetLock(_ProjectDataSet.ActiveConnectors);
            try
            {
                foreach (ProjectDataSet.ActiveConnectorsRow row in _ProjectDataSet.ActiveConnectors.Rows)
                {
                    if (!row.CONNECTED)
                    {
                        var dataItemEleArray = ProjectGet.GetDataItemElementsFromDataRow(row);
                        if (dataItemEleArray != null)
                            retList.Add(new ActiveConnector(dataItemEleArray, _Project));
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.ActiveConnectors);
            }
            return retList;
        }

        /// <summary>
        /// Gibt eine Liste aller ActiveConnectors zurück, die ein Routing benötigen
        /// </summary>
        public List<Core.Interfaces.iActiveConnector> AllNeedRouting()
        {
            List<Core.Interfaces.iActiveConnector> retList = new List<Core.Interfaces.iActiveConnector>();
            ProjectGet.GetLock(_ProjectDataSet.ActiveConnectors);
            try
            {
                foreach (ProjectDataSet.ActiveConnectorsRow row in _ProjectDataSet.ActiveConnectors.Rows)
                {
                    if (row.NEED_ROUTING)
                    {
                        var dataItemEleArray = ProjectGet.GetDataItemElementsFromDataRow(row);
                        if (dataItemEleArray != null)
                            retList.Add(new ActiveConnector(dataItemEleArray, _Project));
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.ActiveConnectors);
            }
            return retList;
        }

        /// <summary>
        /// Gibt eine Liste aller ActiveConnectors zurück, die zu einem bestimmten Net (LeitungsNetz) gehören
        /// </summary>
        /// <param name="net"></param>
        public List<Core.Interfaces.iActiveConnector> WithNet(int net)
        {
            List<Core.Interfaces.iActiveConnector> retList = new List<Core.Interfaces.iActiveConnector>();
            ProjectGet.GetLock(_ProjectDataSet.ActiveConnectors);
            try
            {
                foreach (ProjectDataSet.ActiveConnectorsRow row in _ProjectDataSet.ActiveConnectors.Rows)
                {
                    if (row.NET == net)
                    {
                        var dataItemEleArray = ProjectGet.GetDataItemElementsFromDataRow(row);
                        if (dataItemEleArray != null)
                            retList.Add(new ActiveConnector(dataItemEleArray, _Project));
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.ActiveConnectors);
            }
            return retList;
        }

        /// <summary>
        /// Gibt die Anzahl der ActiveConnectors zurück, die zu einem bestimmten Net (LeitungsNetz) gehören
        /// </summary>
        /// <param name="net"></param>
        public int CountWithNet(int net)
        {
            int cnt = 0;
            ProjectGet.GetLock(_ProjectDataSet.ActiveConnectors);
            try
            {
                foreach (ProjectDataSet.ActiveConnectorsRow row in _ProjectDataSet.ActiveConnectors.Rows)
                {
                    if (row.NET == net)
                    {
                        cnt++;
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.ActiveConnectors);
            }
            return cnt;
        }

        /// <summary>
        /// Gibt den letzten ActievConnector aus der Tabelle zurück
        /// </summary>
        public Core.Interfaces.iActiveConnector LastInTable()
        {
            Core.Interfaces.iActiveConnector ret = null;
            ProjectGet.GetLock(_ProjectDataSet.ActiveConnectors);
            try
            {
                if (_ProjectDataSet.ActiveConnectors.Count >= 1)
                {
                    int index = _ProjectDataSet.ActiveConnectors.Count - 1;
                    DataRow row = _ProjectDataSet.ActiveConnectors[index];
                    var dataItemEleArray = ProjectGet.GetDataItemElementsFromDataRow(row);
                    if (dataItemEleArray != null)
                        ret = new ActiveConnector(dataItemEleArray, _Project);
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.ActiveConnectors);
            }
            return ret;
        }

        /// <summary>
        /// Gibt den ActiveConnectors einer CombinationItems zurück, welcher das angegebene 
        /// Net besitzt
        /// </summary>
        public Core.Interfaces.iActiveConnector CombinationConnectorWithNet(int Net)
        {
            Core.Interfaces.iActiveConnector ret = null;
            EnumerableRowCollection<ProjectDataSet.ActiveConnectorsRow> actConWithCombi =
                _ProjectDataSet.ActiveConnectors.AsEnumerable().Where(
                    ac => ac["NET"] != DBNull.Value &&
                    ac.NET == Net);
            foreach (ProjectDataSet.ActiveConnectorsRow row in actConWithCombi)
            {
                if (isCombinationItem(row.BIND_TABLE_NAME, row.BIND_INDEX))
                {
                    var dataItemEleArray = ProjectGet.GetDataItemElementsFromDataRow(row);
                    if (dataItemEleArray != null)
                    {
                        ret = new ActiveConnector(dataItemEleArray, _Project);
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Gibt die ActiveConnector Net Quelle für das angebene ActiveConnector Net zurück
        /// </summary>
        public Core.Interfaces.iActiveConnector NetSource(int net)
        {
            Core.Interfaces.iActiveConnector ret = null;
            if (net != -1)
            {
                EnumerableRowCollection<ProjectDataSet.ActiveConnectorsRow> withSameNET =
                    _ProjectDataSet.ActiveConnectors.AsEnumerable().Where(
                        ac => ac["NET"] != DBNull.Value &&
                        ac.NET == net &&
                        !ac.IsDATA_DIRECTIONNull() &&
                        ac.DATA_DIRECTION == Core.Interfaces.Enums.BaseConnectorDataDirection.Quelle.ToString());
                ProjectDataSet.ActiveConnectorsRow source = withSameNET.FirstOrDefault();
                if (source != null)
                {
                    var dataItemEleArray = ProjectGet.GetDataItemElementsFromDataRow(source);
                    if (dataItemEleArray != null)
                        ret = new ActiveConnector(dataItemEleArray, _Project);
                }
            }
            return ret;
        }

        /// <summary>
        /// Gibt die Quelle für das Subnet von einem ActiveConnector zurück
        /// </summary>
        public Core.Interfaces.iActiveConnector SubNetSource(Core.Interfaces.iActiveConnector actCon)
        {
            if (actCon.Is_Source)
            {
                return actCon;
            }
            if (actCon.Connected)
            {
                List<IActiveNetSegment> pointedSegment = _Project.Get.ActiveNetSegment.AtGridPoint(actCon.Position);
                if (pointedSegment != null && pointedSegment.Count == 1)
                {
                    List<IActiveNetSegment> subNetSegments =
                        _Project.Get.ActiveNetSegment.OfSubnet(pointedSegment[0]).FindAll(seg => seg.Fix);   // Ignoriere noch nicht fix gesetzte Segmente
                    ProjectGet.GetLock(_ProjectDataSet.ActiveConnectors);
                    try
                    {
                        foreach (ProjectDataSet.ActiveConnectorsRow acRow in _ProjectDataSet.ActiveConnectors)
                        {
                            if (acRow.IS_SOURCE && subNetSegments.Exists(seg => (seg.X == acRow.X && seg.Y == acRow.Y) || (seg.X + seg.Width == acRow.X && seg.Y + seg.Height == acRow.Y)))
                            {
                                var dataItemEleArray = ProjectGet.GetDataItemElementsFromDataRow(acRow);
                                if (dataItemEleArray != null)
                                    return new ActiveConnector(dataItemEleArray, _Project);
                            }
                        }
                    }
                    finally
                    {
                        ProjectGet.ReleaseLock(_ProjectDataSet.ActiveConnectors);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Prüft, ob ein DataItem vom Typ Kombination ist
        /// </summary>
        private Boolean isCombinationItem(String bindTableName, int bindIndex)
        {
            Boolean erg = false;
            if (bindTableName == Data.Passive.PassiveCombinationInput.Table_Name ||
                bindTableName == Data.Passive.PassiveCombinationOutput.Table_Name)
            {
                erg = true;
            }
            else
            {
                string outBindTableName;
                int outBindIndex;
                getBindedTableAndIndex(bindTableName, bindIndex, out outBindTableName, out outBindIndex);
                if (outBindTableName != "")
                {
                    erg = isCombinationItem(outBindTableName, outBindIndex);
                }
                else
                {
                    erg = false;
                }
            }
            return erg;
        }

        /// <summary>
        /// Kopiert die Werte der Columns kColumnName_BindTableName und kColumnName_BindIndex nach outBindTableName
        /// und outBindIndex
        /// </summary>
        private void getBindedTableAndIndex(String tableName, int index, out String outBindTableName, out int outBindIndex)
        {
            outBindTableName = "";
            outBindIndex = -1;
            ProjectGet.GetLock(_ProjectDataSet.Tables[tableName]);
            try
            {
                DataRow row = null;
                if (_ProjectDataSet.Tables.Contains(tableName) &&
                    _ProjectDataSet.Tables[tableName].Columns.Contains(ProjectGet.kColumnName_BindTableName))
                {
                    row = _ProjectDataSet.Tables[tableName].Rows.Find(index);
                }
                if (row != null)
                {
                    outBindTableName = row[ProjectGet.kColumnName_BindTableName].ToString();
                    outBindIndex = int.Parse(row[ProjectGet.kColumnName_BindIndex].ToString());
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.Tables[tableName]);
            }
        }

        #region Testklasse
#if DEBUG_OR_TEST

        /// <summary>
        /// Tstklasse
        /// </summary>
        [TestFixture]
        public class ProjectGetActiveConnectorTest
        {
            private ProjectDataSet generateTestDataSet()
            {
                ProjectDataSet ProjectDataSet = new ProjectDataSet();
                // Cyvofen APP Module  Verbindung APort -> PPort
                ProjectDataSet.ActiveConnectorsRow newActiveConnector = ProjectDataSet.ActiveConnectors.NewActiveConnectorsRow();
                newActiveConnector.BIND_TABLE_NAME = "ActivePorts";
                newActiveConnector.BIND_INDEX = 1;
                newActiveConnector.ID = "Cyvofen_Id_TestAppModule_Connector_Input1";
                newActiveConnector.DATA_TYPE = "Boolean";
                newActiveConnector.DATA_DIRECTION = "Senke";
                newActiveConnector.NET = 8;
                ProjectDataSet.ActiveConnectors.AddActiveConnectorsRow(newActiveConnector);
                newActiveConnector = ProjectDataSet.ActiveConnectors.NewActiveConnectorsRow();
                newActiveConnector.BIND_TABLE_NAME = "ActivePorts";
                newActiveConnector.BIND_INDEX = 1;
                newActiveConnector.ID = "Cyvofen_Id_TestAppModule_Connector_Input2";
                newActiveConnector.DATA_TYPE = "Boolean";
                newActiveConnector.DATA_DIRECTION = "Senke";
                newActiveConnector.NET = 9;
                ProjectDataSet.ActiveConnectors.AddActiveConnectorsRow(newActiveConnector);
                newActiveConnector = ProjectDataSet.ActiveConnectors.NewActiveConnectorsRow();
                newActiveConnector.BIND_TABLE_NAME = "ActivePorts";
                newActiveConnector.BIND_INDEX = 1;
                newActiveConnector.ID = "Cyvofen_Id_TestAppModule_Connector_Output1";
                newActiveConnector.DATA_TYPE = "Boolean";
                newActiveConnector.DATA_DIRECTION = "Quelle";
                newActiveConnector.NET = 8;
                ProjectDataSet.ActiveConnectors.AddActiveConnectorsRow(newActiveConnector);

                ProjectDataSet.ActivePortsRow newActivePort = ProjectDataSet.ActivePorts.NewActivePortsRow();
                newActivePort.ID = "Cyvofen_Id_TestAppModule_APort";
                newActivePort.BIND_TABLE_NAME = "PassivePorts";
                newActivePort.BIND_INDEX = 1;
                ProjectDataSet.ActivePorts.AddActivePortsRow(newActivePort);
                ProjectDataSet.PassivePortsRow newPassivePort = ProjectDataSet.PassivePorts.NewPassivePortsRow();
                newPassivePort.ID = "Cyvofen_Id_TestAppModule_PPort";
                newPassivePort.BIND_TABLE_NAME = "PassiveModules";
                newPassivePort.BIND_INDEX = 1;
                ProjectDataSet.PassivePorts.AddPassivePortsRow(newPassivePort);

                //Cyvofen Device 1 mit Verbindungen APort -> PPort
                newActiveConnector = ProjectDataSet.ActiveConnectors.NewActiveConnectorsRow();
                newActiveConnector.BIND_TABLE_NAME = "ActivePorts";
                newActiveConnector.BIND_INDEX = 2;
                newActiveConnector.ID = "Cyvofen_Id_TestDevice1_Connector_Input1";
                newActiveConnector.DATA_TYPE = "Boolean";
                newActiveConnector.DATA_DIRECTION = "Senke";
                newActiveConnector.NET = 8;
                ProjectDataSet.ActiveConnectors.AddActiveConnectorsRow(newActiveConnector);
                newActiveConnector = ProjectDataSet.ActiveConnectors.NewActiveConnectorsRow();
                newActiveConnector.BIND_TABLE_NAME = "ActivePorts";
                newActiveConnector.BIND_INDEX = 3;
                newActiveConnector.ID = "Cyvofen_Id_TestDevice1_Connector_Input2";
                newActiveConnector.DATA_TYPE = "Boolean";
                newActiveConnector.DATA_DIRECTION = "Senke";
                newActiveConnector.NET = 9;
                ProjectDataSet.ActiveConnectors.AddActiveConnectorsRow(newActiveConnector);
                newActiveConnector = ProjectDataSet.ActiveConnectors.NewActiveConnectorsRow();
                newActiveConnector.BIND_TABLE_NAME = "ActivePorts";
                newActiveConnector.BIND_INDEX = 4;
                newActiveConnector.ID = "Cyvofen_Id_TestDevice1_Connector_Output1";
                newActiveConnector.DATA_TYPE = "Boolean";
                newActiveConnector.DATA_DIRECTION = "Quelle";
                newActiveConnector.NET = 9;
                ProjectDataSet.ActiveConnectors.AddActiveConnectorsRow(newActiveConnector);
                newActiveConnector = ProjectDataSet.ActiveConnectors.NewActiveConnectorsRow();
                newActiveConnector.BIND_TABLE_NAME = "ActivePorts";
                newActiveConnector.BIND_INDEX = 5;
                newActiveConnector.ID = "Cyvofen_Id_TestDevice1_Connector_Output2";
                newActiveConnector.DATA_TYPE = "Boolean";
                newActiveConnector.DATA_DIRECTION = "Quelle";
                newActiveConnector.NET = -1;
                ProjectDataSet.ActiveConnectors.AddActiveConnectorsRow(newActiveConnector);
                newActivePort = ProjectDataSet.ActivePorts.NewActivePortsRow();
                newActivePort.ID = "Cyvofen_Id_TestDevice1_Port";
                newActivePort.BIND_TABLE_NAME = "PassivePorts";
                newActivePort.BIND_INDEX = 2;
                ProjectDataSet.ActivePorts.AddActivePortsRow(newActivePort);
                newActivePort = ProjectDataSet.ActivePorts.NewActivePortsRow();
                newActivePort.ID = "Cyvofen_Id_TestDevice1_Port";
                newActivePort.BIND_TABLE_NAME = "PassivePorts";
                newActivePort.BIND_INDEX = 3;
                ProjectDataSet.ActivePorts.AddActivePortsRow(newActivePort);
                newActivePort = ProjectDataSet.ActivePorts.NewActivePortsRow();
                newActivePort.ID = "Cyvofen_Id_TestDevice1_Port";
                newActivePort.BIND_TABLE_NAME = "PassivePorts";
                newActivePort.BIND_INDEX = 4;
                ProjectDataSet.ActivePorts.AddActivePortsRow(newActivePort);
                newActivePort = ProjectDataSet.ActivePorts.NewActivePortsRow();
                newActivePort.ID = "Cyvofen_Id_TestDevice1_Port";
                newActivePort.BIND_TABLE_NAME = "PassivePorts";
                newActivePort.BIND_INDEX = 5;
                ProjectDataSet.ActivePorts.AddActivePortsRow(newActivePort);
                newPassivePort = ProjectDataSet.PassivePorts.NewPassivePortsRow();
                newPassivePort.ID = "Cyvofen_Id_TestAppModule_PPort";
                newPassivePort.BIND_TABLE_NAME = "PassiveDevices";
                newPassivePort.BIND_INDEX = 1;
                ProjectDataSet.PassivePorts.AddPassivePortsRow(newPassivePort);
                newPassivePort = ProjectDataSet.PassivePorts.NewPassivePortsRow();
                newPassivePort.ID = "Cyvofen_Id_TestAppModule_PPort";
                newPassivePort.BIND_TABLE_NAME = "PassiveDevices";
                newPassivePort.BIND_INDEX = 1;
                ProjectDataSet.PassivePorts.AddPassivePortsRow(newPassivePort);
                newPassivePort = ProjectDataSet.PassivePorts.NewPassivePortsRow();
                newPassivePort.ID = "Cyvofen_Id_TestAppModule_PPort";
                newPassivePort.BIND_TABLE_NAME = "PassiveDevices";
                newPassivePort.BIND_INDEX = 1;
                ProjectDataSet.PassivePorts.AddPassivePortsRow(newPassivePort);
                newPassivePort = ProjectDataSet.PassivePorts.NewPassivePortsRow();
                newPassivePort.ID = "Cyvofen_Id_TestAppModule_PPort";
                newPassivePort.BIND_TABLE_NAME = "PassiveDevices";
                newPassivePort.BIND_INDEX = 1;
                ProjectDataSet.PassivePorts.AddPassivePortsRow(newPassivePort);

                 // gar nicht an Cyvofen angeschlossenes Gerät
                newActiveConnector = ProjectDataSet.ActiveConnectors.NewActiveConnectorsRow();
                newActiveConnector.BIND_TABLE_NAME = "ActivePorts";
                newActiveConnector.BIND_INDEX = 6;
                newActiveConnector.ID = "Cyvofen_Id_TestDevice2_Connector_Input1";
                newActiveConnector.DATA_TYPE = "Boolean";
                newActiveConnector.DATA_DIRECTION = "Senke";
                ProjectDataSet.ActiveConnectors.AddActiveConnectorsRow(newActiveConnector);
                newActiveConnector = ProjectDataSet.ActiveConnectors.NewActiveConnectorsRow();
                newActiveConnector.BIND_TABLE_NAME = "ActivePorts";
                newActiveConnector.BIND_INDEX = 7;
                newActiveConnector.ID = "Cyvofen_Id_TestDevice2_Connector_Input2";
                newActiveConnector.DATA_TYPE = "Boolean";
                newActiveConnector.DATA_DIRECTION = "Senke";
                ProjectDataSet.ActiveConnectors.AddActiveConnectorsRow(newActiveConnector);
                newActiveConnector = ProjectDataSet.ActiveConnectors.NewActiveConnectorsRow();
                newActiveConnector.BIND_TABLE_NAME = "ActivePorts";
                newActiveConnector.BIND_INDEX = 8;
                newActiveConnector.ID = "Cyvofen_Id_TestDevice2_Connector_Output1";
                newActiveConnector.DATA_TYPE = "Boolean";
                newActiveConnector.DATA_DIRECTION = "Quelle";
                ProjectDataSet.ActiveConnectors.AddActiveConnectorsRow(newActiveConnector);
                newActivePort = ProjectDataSet.ActivePorts.NewActivePortsRow();
                newActivePort.ID = "Cyvofen_Id_TestDevice2_Port";
                newActivePort.BIND_TABLE_NAME = "PassivePorts";
                newActivePort.BIND_INDEX = 6;
                ProjectDataSet.ActivePorts.AddActivePortsRow(newActivePort);
                newActivePort = ProjectDataSet.ActivePorts.NewActivePortsRow();
                newActivePort.ID = "Cyvofen_Id_TestDevice2_Port";
                newActivePort.BIND_TABLE_NAME = "PassivePorts";
                newActivePort.BIND_INDEX = 7;
                ProjectDataSet.ActivePorts.AddActivePortsRow(newActivePort);
                newActivePort = ProjectDataSet.ActivePorts.NewActivePortsRow();
                newActivePort.ID = "Cyvofen_Id_TestDevice2_Port";
                newActivePort.BIND_TABLE_NAME = "PassivePorts";
                newActivePort.BIND_INDEX = 8;
                ProjectDataSet.ActivePorts.AddActivePortsRow(newActivePort);
                newPassivePort = ProjectDataSet.PassivePorts.NewPassivePortsRow();
                newPassivePort.ID = "Cyvofen_Id_TestDevice2_PPort";
                newPassivePort.BIND_TABLE_NAME = "PassiveDevices";
                newPassivePort.BIND_INDEX = 2;
                ProjectDataSet.PassivePorts.AddPassivePortsRow(newPassivePort);
                newPassivePort = ProjectDataSet.PassivePorts.NewPassivePortsRow();
                newPassivePort.ID = "Cyvofen_Id_TestDevice2_PPort";
                newPassivePort.BIND_TABLE_NAME = "PassiveDevices";
                newPassivePort.BIND_INDEX = 2;
                ProjectDataSet.PassivePorts.AddPassivePortsRow(newPassivePort);
                newPassivePort = ProjectDataSet.PassivePorts.NewPassivePortsRow();
                newPassivePort.ID = "Cyvofen_Id_TestDevice2_PPort";
                newPassivePort.BIND_TABLE_NAME = "PassiveDevices";
                newPassivePort.BIND_INDEX = 2;
                ProjectDataSet.PassivePorts.AddPassivePortsRow(newPassivePort);

                //Kombination 1 mit Zwei Blöcken
                ProjectDataSet.PassiveCombinationInputsRow newPCInput = ProjectDataSet.PassiveCombinationInputs.NewPassiveCombinationInputsRow();
                ProjectDataSet.PassiveCombinationInputs.AddPassiveCombinationInputsRow(newPCInput);
                newPassivePort = ProjectDataSet.PassivePorts.NewPassivePortsRow();
                newPassivePort.BIND_TABLE_NAME = newPCInput.Table.TableName;
                newPassivePort.BIND_INDEX = newPCInput.INDEX;
                ProjectDataSet.PassivePorts.AddPassivePortsRow(newPassivePort);
                newActivePort = ProjectDataSet.ActivePorts.NewActivePortsRow();
                newActivePort.BIND_TABLE_NAME = newPassivePort.Table.TableName;
                newActivePort.BIND_INDEX = newPassivePort.INDEX;
                ProjectDataSet.ActivePorts.AddActivePortsRow(newActivePort);
                newActiveConnector = ProjectDataSet.ActiveConnectors.NewActiveConnectorsRow();
                newActiveConnector.BIND_TABLE_NAME = newActivePort.Table.TableName;
                newActiveConnector.BIND_INDEX = newActivePort.INDEX;
                newActiveConnector.ID = "Cyvofen_Id_CombinationConnector_Input1";
                newActiveConnector.DATA_TYPE = "Boolean";
                newActiveConnector.DATA_DIRECTION = "Quelle";
                newActiveConnector.NET = -1;
                ProjectDataSet.ActiveConnectors.AddActiveConnectorsRow(newActiveConnector);
                //Zweiter Input
                newPCInput = ProjectDataSet.PassiveCombinationInputs.NewPassiveCombinationInputsRow();
                ProjectDataSet.PassiveCombinationInputs.AddPassiveCombinationInputsRow(newPCInput);
                newPassivePort = ProjectDataSet.PassivePorts.NewPassivePortsRow();
                newPassivePort.BIND_TABLE_NAME = newPCInput.Table.TableName;
                newPassivePort.BIND_INDEX = newPCInput.INDEX;
                ProjectDataSet.PassivePorts.AddPassivePortsRow(newPassivePort);
                newActivePort = ProjectDataSet.ActivePorts.NewActivePortsRow();
                newActivePort.BIND_TABLE_NAME = newPassivePort.Table.TableName;
                newActivePort.BIND_INDEX = newPassivePort.INDEX;
                ProjectDataSet.ActivePorts.AddActivePortsRow(newActivePort);
                newActiveConnector = ProjectDataSet.ActiveConnectors.NewActiveConnectorsRow();
                newActiveConnector.BIND_TABLE_NAME = newActivePort.Table.TableName;
                newActiveConnector.BIND_INDEX = newActivePort.INDEX;
                newActiveConnector.ID = "Cyvofen_Id_CombinationConnector_Input2";
                newActiveConnector.DATA_TYPE = "Boolean";
                newActiveConnector.DATA_DIRECTION = "Quelle";
                newActiveConnector.NET = 10;
                ProjectDataSet.ActiveConnectors.AddActiveConnectorsRow(newActiveConnector);
                //OutputChannel
                ProjectDataSet.PassiveCombinationOutputsRow newPCOutput = ProjectDataSet.PassiveCombinationOutputs.NewPassiveCombinationOutputsRow();
                ProjectDataSet.PassiveCombinationOutputs.AddPassiveCombinationOutputsRow(newPCOutput);
                newPassivePort = ProjectDataSet.PassivePorts.NewPassivePortsRow();
                newPassivePort.BIND_TABLE_NAME = newPCOutput.Table.TableName;
                newPassivePort.BIND_INDEX = newPCOutput.INDEX;
                ProjectDataSet.PassivePorts.AddPassivePortsRow(newPassivePort);
                newActivePort = ProjectDataSet.ActivePorts.NewActivePortsRow();
                newActivePort.BIND_TABLE_NAME = newPassivePort.Table.TableName;
                newActivePort.BIND_INDEX = newPassivePort.INDEX;
                ProjectDataSet.ActivePorts.AddActivePortsRow(newActivePort);
                newActiveConnector = ProjectDataSet.ActiveConnectors.NewActiveConnectorsRow();
                newActiveConnector.BIND_TABLE_NAME = newActivePort.Table.TableName;
                newActiveConnector.BIND_INDEX = newActivePort.INDEX;
                newActiveConnector.ID = "Cyvofen_Id_CombinationConnector_Output1";
                newActiveConnector.DATA_TYPE = "Boolean";
                newActiveConnector.DATA_DIRECTION = "Senke";
                newActiveConnector.NET = 3;
                ProjectDataSet.ActiveConnectors.AddActiveConnectorsRow(newActiveConnector);
                //Block1
                //InputChannel
                ProjectDataSet.PassiveCombinationsRow newPCBlock = ProjectDataSet.PassiveCombinations.NewPassiveCombinationsRow();
                ProjectDataSet.PassiveCombinations.AddPassiveCombinationsRow(newPCBlock);
                newPassivePort = ProjectDataSet.PassivePorts.NewPassivePortsRow();
                newPassivePort.BIND_TABLE_NAME = newPCBlock.Table.TableName;
                newPassivePort.BIND_INDEX = newPCBlock.INDEX;
                ProjectDataSet.PassivePorts.AddPassivePortsRow(newPassivePort);
                newActivePort = ProjectDataSet.ActivePorts.NewActivePortsRow();
                newActivePort.BIND_TABLE_NAME = newPassivePort.Table.TableName;
                newActivePort.BIND_INDEX = newPassivePort.INDEX;
                newActivePort.ID = "Cyvofen_Id_Combination1";
                ProjectDataSet.ActivePorts.AddActivePortsRow(newActivePort);
                newActiveConnector = ProjectDataSet.ActiveConnectors.NewActiveConnectorsRow();
                newActiveConnector.BIND_TABLE_NAME = newActivePort.Table.TableName;
                newActiveConnector.BIND_INDEX = newActivePort.INDEX;
                newActiveConnector.ID = "Cyvofen_Id_Combination1_Input1";
                newActiveConnector.DATA_TYPE = "Boolean";
                newActiveConnector.DATA_DIRECTION = "Senke";
                newActiveConnector.NET = 3;
                newActiveConnector.CONNECTOR_LINK = 4;
                ProjectDataSet.ActiveConnectors.AddActiveConnectorsRow(newActiveConnector);
                //OutputChannel
                newActiveConnector = ProjectDataSet.ActiveConnectors.NewActiveConnectorsRow();
                newActiveConnector.BIND_TABLE_NAME = newActivePort.Table.TableName;
                newActiveConnector.BIND_INDEX = newActivePort.INDEX;
                newActiveConnector.ID = "Cyvofen_Id_Combination1_Output1";
                newActiveConnector.DATA_TYPE = "Boolean";
                newActiveConnector.DATA_DIRECTION = "Quelle";
                newActiveConnector.NET = 3;
                newActiveConnector.CONNECTOR_LINK = 5;
                ProjectDataSet.ActiveConnectors.AddActiveConnectorsRow(newActiveConnector);
                //Block2
                //InputChannel
                newPCBlock = ProjectDataSet.PassiveCombinations.NewPassiveCombinationsRow();
                ProjectDataSet.PassiveCombinations.AddPassiveCombinationsRow(newPCBlock);
                newPassivePort = ProjectDataSet.PassivePorts.NewPassivePortsRow();
                newPassivePort.BIND_TABLE_NAME = newPCBlock.Table.TableName;
                newPassivePort.BIND_INDEX = newPCBlock.INDEX;
                ProjectDataSet.PassivePorts.AddPassivePortsRow(newPassivePort);
                newActivePort = ProjectDataSet.ActivePorts.NewActivePortsRow();
                newActivePort.BIND_TABLE_NAME = newPassivePort.Table.TableName;
                newActivePort.BIND_INDEX = newPassivePort.INDEX;
                newActivePort.ID = "Cyvofen_Id_Combination2";
                ProjectDataSet.ActivePorts.AddActivePortsRow(newActivePort);
                newActiveConnector = ProjectDataSet.ActiveConnectors.NewActiveConnectorsRow();
                newActiveConnector.BIND_TABLE_NAME = newActivePort.Table.TableName;
                newActiveConnector.BIND_INDEX = newActivePort.INDEX;
                newActiveConnector.ID = "Cyvofen_Id_Combination2_Input1";
                newActiveConnector.DATA_TYPE = "Boolean";
                newActiveConnector.DATA_DIRECTION = "Senke";
                newActiveConnector.NET = 3;
                newActiveConnector.CONNECTOR_LINK = 4;
                ProjectDataSet.ActiveConnectors.AddActiveConnectorsRow(newActiveConnector);
                //OutputChannel
                newActiveConnector = ProjectDataSet.ActiveConnectors.NewActiveConnectorsRow();
                newActiveConnector.BIND_TABLE_NAME = newActivePort.Table.TableName;
                newActiveConnector.BIND_INDEX = newActivePort.INDEX;
                newActiveConnector.ID = "Cyvofen_Id_Combination2_Output1";
                newActiveConnector.DATA_TYPE = "Boolean";
                newActiveConnector.DATA_DIRECTION = "Quelle";
                newActiveConnector.NET = 3;
                newActiveConnector.CONNECTOR_LINK = 5;
                ProjectDataSet.ActiveConnectors.AddActiveConnectorsRow(newActiveConnector);

                return ProjectDataSet;
            }

            [Test]
            public void Test_ProjectGetActiveConnector_CountDeviceActiveConnectors()
            {
                //Arrange
                ProjectStub testProject = new ProjectStub();
                var testDataSet = generateTestDataSet();
                //Act: hier nichts nötig
                testDataSet = generateTestDataSet();
                ProjectGetActiveConnector selectedTab = new ProjectGetActiveConnector(testDataSet, testProject);
                //Assert
                Assert.AreEqual(7 , selectedTab.CountDeviceActiveConnectors, "Es wurden zuwenige / zuviele ActiveConnectors von Devices gefunden");
                //Arrange
                testDataSet = generateTestDataSet();
                testDataSet.Tables[ActiveConnector.Table_Name].Rows.RemoveAt(9);
                testDataSet.Tables[ActiveConnector.Table_Name].Rows.RemoveAt(8);
                testDataSet.Tables[ActiveConnector.Table_Name].Rows.RemoveAt(7);
                //Act: hier nichts nötig
                selectedTab = new ProjectGetActiveConnector(testDataSet, testProject);
                //Assert
                Assert.AreEqual(4, selectedTab.CountDeviceActiveConnectors, "Es wurden zuwenige / zuviele ActiveConnectors von Devices gefunden");
                //Arrange
                testDataSet = generateTestDataSet();
                testDataSet.Tables[ActiveConnector.Table_Name].Rows.RemoveAt(5);
                testDataSet.Tables[ActiveConnector.Table_Name].Rows.RemoveAt(4);
                testDataSet.Tables[ActiveConnector.Table_Name].Rows.RemoveAt(3);
                //Act: hier nichts nötig
                selectedTab = new ProjectGetActiveConnector(testDataSet, testProject);
                //Assert
                Assert.AreEqual(4, selectedTab.CountDeviceActiveConnectors, "Es wurden zuwenige / zuviele ActiveConnectors von Devices gefunden");
                //Arrange
                testDataSet = generateTestDataSet();
                testDataSet.Tables[ActiveConnector.Table_Name].Rows.RemoveAt(8);
                testDataSet.Tables[ActiveConnector.Table_Name].Rows.RemoveAt(7);
                testDataSet.Tables[ActiveConnector.Table_Name].Rows.RemoveAt(5);
                testDataSet.Tables[ActiveConnector.Table_Name].Rows.RemoveAt(4);
                //Act: hier nichts nötig
                selectedTab = new ProjectGetActiveConnector(testDataSet, testProject);
                //Assert
                Assert.AreEqual(3, selectedTab.CountDeviceActiveConnectors, "Es wurden zuwenige / zuviele ActiveConnectors von Devices gefunden");
                //Arrange
                testDataSet = generateTestDataSet();
                testDataSet.Tables[ActiveConnector.Table_Name].Rows.RemoveAt(8);
                testDataSet.Tables[ActiveConnector.Table_Name].Rows.RemoveAt(7);    
                testDataSet.Tables[ActiveConnector.Table_Name].Rows.RemoveAt(6);
                testDataSet.Tables[ActiveConnector.Table_Name].Rows.RemoveAt(5);
                testDataSet.Tables[ActiveConnector.Table_Name].Rows.RemoveAt(4);
                testDataSet.Tables[ActiveConnector.Table_Name].Rows.RemoveAt(3);
                //Act: hier nichts nötig
                selectedTab = new ProjectGetActiveConnector(testDataSet, testProject);
                //Assert
                Assert.AreEqual(1, selectedTab.CountDeviceActiveConnectors, "Es wurden zuviele ActiveConnectors von Devices gefunden");
            }
            [Test]
            public void Test_ProjectGetActiveConnector_ByBindingAndConnectorLink()
            {
                //Arrange
                ProjectStub testProject = new ProjectStub();
                var testDataSet = generateTestDataSet();
                ProjectGetActiveConnector selectedTab = new ProjectGetActiveConnector(testDataSet, testProject);
                ProjectDataSet.ActivePortsRow activeCombinationPort_Block1 = null;
                foreach (ProjectDataSet.ActivePortsRow row in testDataSet.ActivePorts)
                {
                    if (!row.IsIDNull() && row.ID == "Cyvofen_Id_Combination1")
                    {
                        activeCombinationPort_Block1 = row;
                        break;
                    }
                }
                {
                    Core.Interfaces.iActiveConnector act =
                        selectedTab.ByBindingAndConnectorLink(
                            activeCombinationPort_Block1.Table.TableName,
                            activeCombinationPort_Block1.INDEX,
                            5);
                    Assert.AreEqual("Cyvofen_Id_Combination1_Output1",
                        act.Id, "Falscher Connector gefunden");
                    act =
                        selectedTab.ByBindingAndConnectorLink(
                            activeCombinationPort_Block1.Table.TableName,
                            activeCombinationPort_Block1.INDEX,
                            4);
                    Assert.AreEqual("Cyvofen_Id_Combination1_Input1",
                        act.Id, "Falscher Connector gefunden");
                }
            }

            [Test]
            public void Test_ProjectGetActiveConnector_CombinationConnectorWithNet()
            {
                //Arrange
                ProjectStub testProject = new ProjectStub();
                var testDataSet = generateTestDataSet();
                ProjectGetActiveConnector selectedTab = new ProjectGetActiveConnector(testDataSet, testProject);
                //Act
                Core.Interfaces.iActiveConnector erg = selectedTab.CombinationConnectorWithNet(10);
                //Assert
                Assert.AreEqual(erg.Id, "Cyvofen_Id_CombinationConnector_Input2", "falscher Connector gefunden");
                Assert.AreEqual(erg.Data_Direction.ToString(), "Quelle");
                //Act
                erg = selectedTab.CombinationConnectorWithNet(8);
                //Assert
                Assert.IsNull(erg, "trotz nicht vorhandener abfragedaten ist ergebinss nicht null");
                //Assert
                erg = selectedTab.CombinationConnectorWithNet(3);
                Assert.AreEqual(erg.Id, "Cyvofen_Id_CombinationConnector_Output1", "falscher Connector gefunden");
                Assert.AreEqual(erg.Data_Direction.ToString(), "Senke");
            }

            [Test]
            public void Test_ProjectGetActiveConnector_OfActivePort()
            {
                //Arrange
                ProjectStub testProject = new ProjectStub();
                var testDataSet = generateTestDataSet();
                ProjectGetActiveConnector selectedTab = new ProjectGetActiveConnector(testDataSet, testProject);
                ActivePortStub activePortAktApp = new ActivePortStub() { TableName = testDataSet.ActivePorts.TableName, Index = 1 };
                //Act
                List<Core.Interfaces.iActiveConnector> erg = selectedTab.OfActivePort(activePortAktApp);
                IEnumerable<ProjectDataSet.ActiveConnectorsRow> etConnectors =
                    testDataSet.ActiveConnectors.AsEnumerable().Where(
                        activeConnectorRow =>
                            activeConnectorRow.BIND_INDEX == 1);
                foreach(var actConRow in etConnectors)
                {
                    Core.Interfaces.iActiveConnector found = null;
                    foreach (var actCon in erg)
                    {
                        if (actCon.Id == actConRow.ID)
                        {
                            found = actCon;
                        }
                    }
                    Assert.IsNotNull(found, "Connector wurde nicht gefunden");
                }
            }

            [Test]
            public void Test_ProjectGetActiveConnector_NetSource()
            {
                //Arrange
                ProjectStub testProject = new ProjectStub();
                var testDataSet = generateTestDataSet();
                ProjectGetActiveConnector selectedTab = new ProjectGetActiveConnector(testDataSet, testProject);

                //Assert
                {
                    Core.Interfaces.iActiveConnector erg = selectedTab.NetSource(8);
                    Assert.AreEqual("Cyvofen_Id_TestAppModule_Connector_Output1", erg.Id, "Falscher Connector geliefert");
                }
                {
                    Core.Interfaces.iActiveConnector erg = selectedTab.NetSource(9);
                    Assert.AreEqual("Cyvofen_Id_TestDevice1_Connector_Output1", erg.Id, "Falscher Connector geliefert");
                }
                {
                    Core.Interfaces.iActiveConnector erg = selectedTab.NetSource(-1);
                    Assert.Null(erg);
                }
            }

            #region ProjectStub Test-Kassen
            /// <summary>
            /// Projektstub zu den Test-Klassen
            /// </summary>
            private class ProjectStub : ProjectStubTemplate
            {
            }

            /// <summary>
            /// ActivePortStub zu den Test-Klassen
            /// </summary>
            private class ActivePortStub : Core.Interfaces.iActivePort, Core.Interfaces.iHasActiveTexts, Core.Interfaces.iImageItem, Core.Interfaces.iSizeItem, Core.Interfaces.iPositionItem, Core.Interfaces.iBindItem, Core.Interfaces.iStatusItem, Core.Interfaces.iDataItem
            {
                #region PassivePortBinding Members

                public Core.Interfaces.iPassivePort Owner
                {
                    get { return null; }
                }

                #endregion

                #region ActivePortHelper Members

                public bool ReRouteAtMove
                {
                    get;
                    set;
                }

                #endregion

                #region ActivePortBase Members

                public bool NeedsImageRebuild
                {
                    get;
                    set;
                }

                #endregion

                #region SimpleElement_Base Members

                public int Bounds_Height
                {
                    get;
                    set;
                }

                #endregion

                #region ElementBase Members

                public List<Core.Interfaces.iActiveConnector> ActiveConnectors
                {
                    get { return null; }
                }

                #endregion

                #region SimpleElement_Base Members

                public void handler_ActivePort_BoundsHeightChanged(object sender)
                {
                }

                public int Bounds_Width
                {
                    get;
                    set;
                }

                public void handler_ActivePort_BoundsWidthChanged(object sender)
                {
                }

                public int Bounds_X
                {
                    get;
                    set;
                }

                public void handler_ActivePort_BoundsXChanged(object sender)
                {
                }

                public int Bounds_Y
                {
                    get;
                    set;
                }

                public void handler_ActivePort_BoundsYChanged(object sender)
                {
                }

                #endregion

                #region ActivePortBase Members

                public bool RequirementsCompleted
                {
                    get;
                    set;
                }

                public string Id
                {
                    get { return null; }
                }

                public void handler_ActivePort_RequirementsCompletedChanged(object sender)
                {
                }

                #endregion

                #region HasActiveTextHelper Members

                public System.Collections.Generic.List<Core.Interfaces.iActiveText> ActiveTexts
                {
                    get { return null; }
                }

                #endregion

                #region ImageItemHelper Members

                public System.Windows.Media.Imaging.WriteableBitmap Image
                {
                    get;
                    set;
                }

                #endregion

                #region SizeItemHelper Members

                public int Height
                {
                    get;
                    set;
                }

                public int Width
                {
                    get;
                    set;
                }

                #endregion

                #region PositionItemHelper Members

                public int X
                {
                    get;
                    set;
                }

                public int Y
                {
                    get;
                    set;
                }

                public Core.Graphic.GridPoint Position
                {
                    get;
                    set;
                }

                #endregion

                #region BindItem Members

                public event Action<object> Event_BindTableNameChanged;

                public event Action<object> Event_BindIndexChanged;

                public int BindIndex
                {
                    get;
                    set;
                }

                public string BindTableName
                {
                    get;
                    set;
                }

                #endregion

                #region StatusItem Members

                public event Action<object> EventStatusChanged;

                public Core.Interfaces.iStatus Status
                {
                    get { return null; }
                }

                public void handler_StatusItem_StatusChanged(object sender)
                {
                }

                #endregion

                #region IProjectDataItem Members

                public Core.Interfaces.IUpdateResult UpdateHelperPre_All()
                {
                    return null;
                }

                public Core.Interfaces.IUpdateResult UpdateHelperPre_This()
                {
                    return null;
                }

                public Core.Interfaces.IUpdateResult UpdateHelperPost_This(Core.Interfaces.IUpdateResult myResult, Core.Interfaces.IUpdateResult mergedResult)
                {
                    return null;
                }

                public Core.Interfaces.IUpdateResult UpdateHelperPost_All(Core.Interfaces.IUpdateResult mergedResult)
                {
                    return null;
                }

                public void GetHelper()
                {
                }

                public Core.Interfaces.ProjectInterfaces.IProjectCore Project
                {
                    get;
                    set;
                }

                public bool AutoUpdate
                {
                    get;
                    set;
                }

                #endregion

                #region DataItem Members

                public System.Collections.ObjectModel.ObservableCollection<Core.Interfaces.IDataItemElement> Items
                {
                    get { return null; }
                }

                public string TableName
                {
                    get;
                    set;
                }

                public int Index
                {
                    get;
                    set;
                }

                public bool ToDelete
                {
                    get;
                    set;
                }

                public bool Equals(Core.Interfaces.iDataItem Item)
                {
                    return false;
                }

                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                }

                public bool IsCombination
                {
                    get { return false; }
                }

                #endregion

                #region DebugItemHelper Members

                public bool ChangeOnlyOwnStatus
                {
                    get;
                    set;
                }

                public bool DebugActive
                {
                    get;
                    set;
                }

                #endregion

                #region IAppConfigOwnerHelper Members

                public bool AppConfigCompleted
                {
                    get;
                    set;
                }

                public Core.Interfaces.iBaseImage OverlayAppConfig
                {
                    get;
                    set;
                }

                #endregion
            }

            #endregion
        }
#endif
        #endregion
    }
}
