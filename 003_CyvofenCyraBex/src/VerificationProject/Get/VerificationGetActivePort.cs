#region "Imports"

using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Windows;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Graphic;
using Cyvofen.CyraBex.Data;

#endregion

namespace Cyvofen.CyraBex.VerificationProject.Get
{
    /// <summary>
    /// Liefert die <see cref="VerificationActivePort"/>
    /// </summary>
    public partial class VerificationGetActivePort : iProjectGetActivePort
    {
        #region Member


        /// <summary>
        /// Konstruktor <br/>
        /// <br/>
        /// Legt die globalen <see cref="SQLiteConnection"/> und das <see cref="VerificationProject"/> fest
        /// </summary>
        public VerificationGetActivePort(SQLiteConnection dbConnection, IProjectCore prj)
        {
            _DBConnection = dbConnection;

            _Prj = prj;
        }


        /// <summary>
        /// <see cref="SQLiteConnection"/>
        /// </summary>
        private SQLiteConnection _DBConnection;
        /// <summary>
        /// <see cref="VerificationProject"/>
        /// </summary>
        private IProjectCore _Prj;

        /// <summary>
        /// Tabellenname der passiven Devices
        /// </summary>
        public static readonly String PassiveDevices_TableName = "PassiveDevices";

        /// <summary>
        /// Tabellenname der passiven Combinations
        /// </summary>
        public static readonly String PassiveCombinations_TableName = "PassiveCombinations";

        #endregion



        #region "IProject API"

        /// <summary>
        /// Holt die <see cref="ActiveConnector"/> mit angegebenen BindTableName und BindIndex 
        /// </summary>
        /// <param name="bindTableName"></param>
        /// <param name="bindIndex"></param>
        /// <returns></returns>
        public List<iActivePort> ByBinding(String bindTableName, int bindIndex)
        {

            // Callers always get a list back. It stays empty when the table is missing or no row
            // matches.
            List<iActivePort> listAP = new List<iActivePort>();


            //falls die Datenbank fehlerhaft ist, darf es keinen Fehler geben
            if (SqliteExtensions.CheckTableExists(_DBConnection, VerificationActivePort.Table_Name) == true)
            {
                {
                    // The bind index is an int concatenated into the SQL text, so it cannot add
                    // SQL syntax, while the caller-supplied table name goes through a parameter.
                    // Quoting the int still matches an INTEGER column because of SQLite type
                    // affinity.
                    String sqlCatalog = "SELECT * FROM " + VerificationActivePort.Table_Name + " WHERE " + VerificationActivePort.Col_Name_BindTableName + "=@bindTableName"
                        + " AND " + VerificationActivePort.Col_Name_BindIndex + "='" + bindIndex + "'";

                    using (SQLiteCommand command = new SQLiteCommand(sqlCatalog, _DBConnection))
                    {
                        // A null table name is turned into an empty string, so the query returns
                        // no rows instead of binding a null value.
                        command.Parameters.AddWithValue("@bindTableName", bindTableName ?? String.Empty);

                        using (SQLiteDataReader reader = command.ExecuteReader())
                            while (reader.Read())
                            {
                                VerificationActivePort port = new VerificationActivePort(reader, _Prj);

                                listAP.Add(port);
                            }
                    }
                }

            }


            return listAP;


        }

        /// <summary>
        /// Holt die <see cref="iActivePort"/> von einem angegebenen Index
        /// </summary>
        /// <param name="index">
        /// </param>
        /// <returns>bei nicht gefundenen Port null</returns>
        public iActivePort ByIndex(int index)
        {
            // If several rows share the index, the loop keeps overwriting this, so the last row
            // read wins. Null means no match or no table.
            iActivePort aP = null;

            //falls die Datenbank fehlerhaft ist, darf es keinen Fehler geben
            if (SqliteExtensions.CheckTableExists(_DBConnection, VerificationActivePort.Table_Name) == true)
            {
                // The index is compared as the quoted text '1'. SQLite converts it back to an
                // integer for the INTEGER RowIndex column.
                String sqlCatalog = "SELECT * FROM " + VerificationActivePort.Table_Name + " WHERE " + VerificationActivePort.Col_Name_Index + "='" + index + "'";

                using (SQLiteDataReader reader = SqliteExtensions.ExecuteReader(_DBConnection, sqlCatalog))
                {
                    while (reader.Read())
                    {
                        VerificationActivePort port = new VerificationActivePort(reader, _Prj);
                        aP = port;
                    }
                }
            }

            return aP;
        }


        public iActivePort AtGridPoint(GridPoint point)
        {
            // This lookup is not supported by this implementation and always throws.
            throw new NotSupportedException();
        }



        /// <summary>
        /// Holt die <see cref="iActivePort"/>
        /// </summary>
        /// <returns></returns>
        public List<iActivePort> All()
        {
            // Every row becomes a port object. A missing table gives an empty list rather than an
            // exception.
            List<iActivePort> allActivePorts = new List<iActivePort>();

            if (SqliteExtensions.CheckTableExists(_DBConnection, VerificationActivePort.Table_Name))
            {
                String sqlCatalog = "SELECT * FROM " + VerificationActivePort.Table_Name;
                using (SQLiteDataReader reader = SqliteExtensions.ExecuteReader(_DBConnection, sqlCatalog))
                    while (reader.Read())
                    {
                        VerificationActivePort port = new VerificationActivePort(reader, _Prj);

                        allActivePorts.Add(port);
                    }
            }

            return allActivePorts;

        }


        /// <summary>
        /// Holt die <see cref="ActiveApp"/> und <see cref="ActiveVariable"/> eines Devices mit angegebener Device_Nr
        /// </summary>
        /// <param name="deviceNumber">
        /// </param>
        /// <returns></returns>
        public List<iActivePort> ByDeviceNumber(int deviceNumber)
        {
            // Only active ports bound to passive ports are looked at. Each one's binding chain is
            // then walked until it reaches a device or ends.
            List<iActivePort> validPorts = new List<iActivePort>();

            //falls die Datenbank fehlerhaft ist, darf es keinen Fehler geben
            if (SqliteExtensions.CheckTableExists(_DBConnection, VerificationActivePort.Table_Name) == true)
            {
                // alle Erlaubten bindings
                String sqlVorhandenePorts = "SELECT * FROM " + VerificationActivePort.Table_Name + " WHERE " + VerificationActivePort.Col_Name_BindTableName +
                    "='" + VerificationPassivePort.Table_Name + "'";

                using (SQLiteDataReader reader = SqliteExtensions.ExecuteReader(_DBConnection, sqlVorhandenePorts))
                    while (reader.Read())
                    {

                        //den index und Tabellenname holen, welche der activePort targetet
                        Int32 bindIndex = Convert.ToInt32(reader[VerificationActivePort.Col_Name_BindIndex]);
                        // This is always the passive port table name because of the WHERE filter
                        // above. It is read back so the recursive walk starts from that table.
                        String bindTableName = Convert.ToString(reader[VerificationActivePort.Col_Name_BindTableName]);

                        //prüfen ob dieser an einem device endet und wenn ja, ob das Device die Devicenummer hat
                        if (CheckForDeviceWithNr(_DBConnection, bindIndex, bindTableName, deviceNumber))
                        {
                            // The reader is still on the current row, so the port is built from
                            // the same row that passed the device check.
                            VerificationActivePort port = new VerificationActivePort(reader, _Prj);

                            validPorts.Add(port);

                        }


                    }
            }

            return validPorts;
        }


        /// <summary>
        /// wenn der aktuelle index des angegebenen Tabellenname ein Device mit der gesuchten Devicenummer ist, wird dies zurück gegeben.
        /// sonst wird nach dem verwendeten Port gssrdt
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="bindIndex"></param>
        /// <param name="bindTableName"></param>
        /// <param name="deviceNumber"></param>
        /// <returns></returns>
        private bool CheckForDeviceWithNr(SQLiteConnection dbConnection, int bindIndex, String bindTableName, int deviceNumber)
        {
            //wenn Combination oder App, nicht weiter suchen da Apps/Combinations nur von ActiveVariables, AppModulen oder Combinations verwendet werden können.
            //somit muss dort nicht weiter geprüft werden
            if (bindTableName != PassiveCombinations_TableName
                && bindTableName != VerificationPassiveApp.Table_Name)
            {
                // An unknown or missing table ends the walk as "not found" instead of making the
                // query throw.
                if (SqliteExtensions.CheckTableExists(_DBConnection, bindTableName) == true)
                {
                    // The table name comes from stored data, not a parameter. Every table reached
                    // this way must have RowIndex, plus either DEVICE_NR or the bind columns.
                    string sqlBind = "SELECT * FROM " + bindTableName + " WHERE RowIndex='" + bindIndex + "'";

                    using (SQLiteDataReader binding = SqliteExtensions.ExecuteReader(_DBConnection, sqlBind))
                        while (binding.Read())
                        {
                            //wenn das gebundene ein Device ist
                            if (bindTableName == PassiveDevices_TableName)
                            {
                                //wenn Device die richtige Nummer hat
                                if (deviceNumber == Convert.ToInt32(binding["DEVICE_NR"]))
                                {
                                    // The walk stops at the first device with a matching number.
                                    // Another row with the same RowIndex and a different number
                                    // falls through to continue.
                                    return true;
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                //dann testen ob der Index+Tabellenname aus diesem Port existiert und dann von da weiter verfolgen, bis ein Passiver Ports gefunden wird
                                return CheckForDeviceWithNr(dbConnection, Convert.ToInt32(binding[VerificationActiveConnector.Col_Name_BindIndex]), Convert.ToString(binding[VerificationActiveConnector.Col_Name_BindTableName]), deviceNumber);
                            }
                        }


                    // No rows, or only devices with other numbers, means this chain does not end
                    // at the requested device.
                    return false;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // Combinations and apps are treated as dead ends for the device search, so chains
                // through them never match.
                return false;
            }
        }


        /// <summary>
        /// sucht alle ActivePorts, welche auf die Combination mit dem angegebenen Namen zeigen.
        /// </summary>
        /// <param name="combinationName"></param>
        /// <returns></returns>
        public List<iActivePort> OfCombinationProject(string combinationName)
        {
            // There are three lookups in a row: the combination by name, then the passive ports
            // bound to it, then the active ports bound to those passive ports.
            List<iActivePort> listAP = new List<iActivePort>();

            // All three tables must exist. If any is missing the result is empty instead of an
            // exception.
            if (SqliteExtensions.CheckTableExists(_DBConnection, VerificationPassiveCombination.Table_Name) == true)
            {
                if (SqliteExtensions.CheckTableExists(_DBConnection, VerificationPassivePort.Table_Name) == true)
                {
                    if (SqliteExtensions.CheckTableExists(_DBConnection, VerificationActivePort.Table_Name) == true)
                    {
                        //suche die Combination mit dem gesuchten Namen heraus
                        String sqlPorts = "SELECT * FROM " + VerificationPassiveCombination.Table_Name +
                            " WHERE " + VerificationPassiveCombination.Col_Name_Name + " = @combinationName";

                        using (SQLiteCommand combinationCommand = new SQLiteCommand(sqlPorts, _DBConnection))
                        {
                            // A null name is replaced by an empty string, so only combinations
                            // with an empty name could match.
                            combinationCommand.Parameters.AddWithValue("@combinationName", combinationName ?? String.Empty);

                            using (SQLiteDataReader resultReader = combinationCommand.ExecuteReader())

                                while (resultReader.Read())
                                {
                                    Object combinationIndex = resultReader[VerificationPassiveCombination.Col_Name_Index];
                                    String combinationTableName = VerificationPassiveCombination.Table_Name;

                                    //suche den port, welcher in diese Combination mit dem oben gefundenen zeigt.
                                    String sqlPort = "SELECT * FROM " + VerificationPassivePort.Table_Name + " WHERE " + VerificationPassivePort.Col_Name_BindIndex + " = '" + combinationIndex + "'" +
                                    " AND " + VerificationPassivePort.Col_Name_BindTableName + " = '" + combinationTableName + "'";

                                    // The nested readers run while the outer reader is still open
                                    // on the same connection. SQLite allows this.
                                    using (SQLiteDataReader combinationReader = SqliteExtensions.ExecuteReader(_DBConnection, sqlPort))
                                        while (combinationReader.Read())
                                        {
                                            Object combinationPortIndex = combinationReader[VerificationPassivePort.Col_Name_Index];
                                            String combinationPortTableName = VerificationPassivePort.Table_Name;

                                            //hole den Quellport von diesem
                                            String sqlActivePort = "SELECT * FROM " + VerificationActivePort.Table_Name + " WHERE " + VerificationActivePort.Col_Name_BindIndex + " = '" + combinationPortIndex + "'" +
                                            " AND " + VerificationActivePort.Col_Name_BindTableName + " = '" + combinationPortTableName + "'";

                                            using (SQLiteDataReader sourceReader = SqliteExtensions.ExecuteReader(_DBConnection, sqlActivePort))
                                                while (sourceReader.Read())
                                                {
                                                    VerificationActivePort port = new VerificationActivePort(sourceReader, _Prj);

                                                    listAP.Add(port);
                                                }


                                        }
                                }
                        }

                    }
                }
            }

            return listAP;
        }


        public List<iActivePort> WithStatus(iStatus status)
        {
            // Filtering by status is not supported here and always throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Sucht alle ActivePorts, welche auf eine Combination oder ein AppModul zeigen.
        /// </summary>
        /// <returns></returns>
        public List<iActivePort> OfAppModulesAndCombinations()
        {
            // The result order follows the call position, not the row order in the table.
            List<iActivePort> apBindedAppmodules = new List<iActivePort>();

            //sortiert die AppRoutinen anhand des Callings
            SortedDictionary<int, List<iActivePort>> portsWithCallPositions = new SortedDictionary<int, List<iActivePort>>();

            if (SqliteExtensions.CheckTableExists(_DBConnection, VerificationActivePort.Table_Name) == true)
            {
                //suche alle PassivePorts, welche auf Combinations oder Appmoduls zeigen, dann suche über diese PassivePorts alle zugehörigen ActivePort
                //somit kann eine Combination nicht ausgegeben werden

                //alle Erlaubten bindings
                String sqlVorhandenePorts = "SELECT * FROM " + VerificationActivePort.Table_Name + " WHERE " + VerificationActivePort.Col_Name_BindTableName +
                                            "='" + VerificationPassivePort.Table_Name + "'";

                using (SQLiteDataReader portReader = SqliteExtensions.ExecuteReader(_DBConnection, sqlVorhandenePorts))
                    while (portReader.Read())
                    {
                        //den index und Tabellenname holen, welche der activePort targetet
                        int bindIndex = Convert.ToInt32(portReader[VerificationActivePort.Col_Name_BindIndex]);
                        String bindTableName = Convert.ToString(portReader[VerificationActivePort.Col_Name_BindTableName]);


                        //eine Zahl falls Appmodule/combination, sonst -1
                        int callPosition = GetCallPositionFromCombination(_DBConnection, bindIndex, bindTableName);

                        if (callPosition != -1)
                        {
                            VerificationActivePort port = new VerificationActivePort(portReader, _Prj);

                            // Ports that resolve to the same call position are kept together
                            // in the order they were read.
                            if (!portsWithCallPositions.ContainsKey(callPosition))
                                portsWithCallPositions.Add(callPosition, new List<iActivePort>());
                            portsWithCallPositions[callPosition].Add(port);
                        }
                    }

                //alle gefundenen Ports in die Liste einfügen, damit diese sortiert sind
                if (portsWithCallPositions.Count > 0)
                    foreach (List<iActivePort> ports in portsWithCallPositions.Values)
                        apBindedAppmodules.AddRange(ports);

            }



            return apBindedAppmodules;
        }

        /// <summary>
        /// testet ob der angegebene Passive Port auf eine Combination oder ein AppModul zeigt (also auf einen Combination/Appmodul Port), wenn ja ist die Callingnummer dabei
        /// und wird zurück geben, sonst -1
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <param name="bindIndex"></param>
        /// <param name="bindTableName"></param>
        private int GetCallPositionFromCombination(SQLiteConnection dbConnection, int bindIndex, string bindTableName)
        {
            // This recurses down the binding chain. Combination or app rows end it with their
            // CallPosition, and device rows end it with -1.
            if (SqliteExtensions.CheckTableExists(_DBConnection, bindTableName) == true)
            {
                //prüft ob der Table aus Combinations, Apps oder Devices ist, je nach dem wird die weitere Verfahrensweise entschieden

                //sind Apps/Combinations, dann holt call. und gibt sie zurück wenn falschen Port gefunden wissend dass einig weitere Ports in dieser Combination existieren,
                //da nur ein Call nötig ist, aber in einer From Call die weiteren enthalten sein müssen.

                //fals device, die call position nicht holen (den es kann durch mehrere Branches von hier noch combinations/appmodules gefunden werden. dann testen ob noch eines üb
                //rig geblieben ist, welches dann auch zurück gegeben wird.
                if (bindTableName == PassiveCombinations_TableName || bindTableName == VerificationPassiveApp.Table_Name)
                {
                    // Only the first matching row's CallPosition is used. A CallPosition of -1
                    // stored in the database would be treated as no match.
                    String sqlPortCombination = "SELECT CallPosition FROM " + bindTableName + " WHERE RowIndex='" + bindIndex + "'";

                    using (SQLiteDataReader combReader = SqliteExtensions.ExecuteReader(_DBConnection, sqlPortCombination))
                        while (combReader.Read())
                        {
                            //gefunden und call position Wert zurück geben
                            return Convert.ToInt32(combReader[0]);
                        }

                    //nicht gefunden
                    return -1;  //keine call position gefunden
                }
                else if (bindTableName == PassiveDevices_TableName)// der port endet an einem Device, dann ist erst gar keine Combination nichtgefunden
                {
                    //nicht gefunden
                    return -1;  //keine call position gefunden
                }
                else//irgendein Objekt, keine Combination/App, keine call Position
                {
                    // For other tables the row must have the active connector bind columns. The
                    // first row is followed recursively, and a cyclic binding would never end.
                    String sqlCallCombinationPort = "SELECT * FROM " + bindTableName + " WHERE RowIndex='" + bindIndex + "'";

                    using (SQLiteDataReader combReader = SqliteExtensions.ExecuteReader(_DBConnection, sqlCallCombinationPort))
                        while (combReader.Read())
                        {
                            //den nächsten datensatz holen und prüfen öb dieser eine Combination ist, wenn ja, Position zurück gebeen, wenn nicht, allesauf index = -1

                            int newBindIndex = Convert.ToInt32(combReader[VerificationActiveConnector.Col_Name_BindIndex]);
                            string newBindTableName = Convert.ToString(combReader[VerificationActiveConnector.Col_Name_BindTableName]);

                            //prüfen in der nächsten Tabelle
                            return GetCallPositionFromCombination(dbConnection, newBindIndex, newBindTableName);
                        }

                    //nicht gefunden
                    return -1;  //keine call position gefunden
                }

            }
            else//nicht gefunden
            {
                return -1;  //keine call position gefunden
            }
        }


        public Rect BoundsAtGridPoint(GridPoint testPoint)
        {
            // Geometry queries are not supported by this database-backed lookup.
            throw new NotSupportedException();
        }

        public Rect BoundsAtGridPoint(int x, int y)
        {
            throw new NotSupportedException();
        }


        public int Count()
        {
            // This always throws. To get a count, use All().Count.
            throw new NotSupportedException();
        }


        public List<int> IsCollisionWithActivePort(Rect area)
        {
            throw new NotSupportedException();
        }

        public Rect[] BoundsInArea(Rect targetArea)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
