/*
 * Adds simulation mapping lookups to the project getter: SimulationProjectGet creates one mapping
 * getter over the same data set and project and exposes it through Mapping. The mapping getter
 * reads rows of the simulation mapping table, converts each to data item elements and wraps them
 * in mapping items, skipping rows whose conversion yields null. A failure while building an item
 * is rethrown as an FE_ErrorException whose error carries a pair of numbers specific to the call
 * site, with the original error attached as inner when the failure was itself an
 * FE_ErrorException. The two filtered lookups hold the table lock while they read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Fmsc.Projects.Data.Items;

namespace Cyvofen.Fmsc.Projects.Get
{
    public class SimulationProjectGet : ProjectGet , ISimulationProjectGet
    {
        private SimulationProjectGetMapping _SimulationProjectGetGetMapping;

        public SimulationProjectGet(ProjectDataSet projectDataSet, Project project) : base(projectDataSet, project)
        {
            // Created once here, so every read of Mapping returns the same instance over the same
            // data set.
            _SimulationProjectGetGetMapping = new SimulationProjectGetMapping(projectDataSet, project);
        }

        public ISimulationProjectGetMapping Mapping
        {
            get { return _SimulationProjectGetGetMapping; }
        }


    }

    public class SimulationProjectGetMapping : ISimulationProjectGetMapping
    {
        private ProjectDataSet _ProjectDataSet;
        private iProject _Project;
        /// <summary>
        /// Error configuration read from a resource stream embedded in the executing assembly;
        /// every error this class raises is built from it.
        /// </summary>
        private readonly ErrorConfig _EC = new ErrorConfig(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.OblatraPs.ErrTxt_CyvofenOblatraLib.xml"),
                                                                "CallaTia", 209u);

        public SimulationProjectGetMapping(ProjectDataSet projectDataSet, iProject project)
        {
            _Project = project;
            _ProjectDataSet = projectDataSet;
        }

        /// <summary>
        /// Gibt eine Liste mit allen SimulationMappingItems im Projekt zurück
        /// </summary>
        public List<ISimulationMappingItem> All()
        {
            // Reads every row by position, in table order, looking the table up by name on each
            // pass.
            List<ISimulationMappingItem> ret = new List<ISimulationMappingItem>();

            for (int tableNr = 0; tableNr < _ProjectDataSet.Tables[SimulationMappingItem.Table_Name].Rows.Count; tableNr++)
            {
                DataItemElement[] DIEs = ProjectGet.GetDataItemElementsFromDataRow(_ProjectDataSet.Tables[SimulationMappingItem.Table_Name].Rows[tableNr]);
                if (DIEs != null)
                {
                    try
                    {
                        ret.Add(new SimulationMappingItem(DIEs, _Project));
                    }
                    catch (Exception e)
                    {
                        // Only an FE_ErrorException keeps its error as inner; any other exception
                        // is replaced by the new error with no inner. One failing row aborts the
                        // whole list.
                        FE_ErrorException FE_e = e as FE_ErrorException;
                        Error err = new Error(_EC, 1, 1);
                        if (FE_e != null) { err.Inner = FE_e.error; }

                        throw new FE_ErrorException(err);

                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Gibt eine Liste mit allen SimuationMappingItems für den angegebenen MappedTable und den angegebenen MainIndex zurück.
        /// </summary>
        /// <param name="mappedTableName">Teil der Tabelle in welche das gemappete Items gehört (.MsgItems für die Datan im SimulationMsgTabel)</param>
        /// <param name="mainIndex">Index des Items im gemaggeten Node</param>
        public List<ISimulationMappingItem> ByTableAndMainIndex(string mappedTableName, int mainIndex)
        {
            List<ISimulationMappingItem> ret = new List<ISimulationMappingItem>();
            // The as cast yields null both when the table is absent and when it has another type;
            // either case raises the error numbered 1, 2 before any lock is taken.
            Cyvofen.Fmsc.Projects.Data.Tables.SimulationProjectMappingTable table = _ProjectDataSet.Tables[SimulationMappingItem.Table_Name] as Cyvofen.Fmsc.Projects.Data.Tables.SimulationProjectMappingTable;
            if (table == null) { throw new FE_ErrorException(new Error(_EC, 1, 2));}

            // The rethrow below happens inside the try, so the finally block still releases the
            // lock when a row fails.
            ProjectGet.GetLock(table);
            try
            {
                // Both MAPPED_TABLENAME and MAIN_INDEX must match; an empty list means that no row
                // did.
                var query = from mappingRow in table.AsEnumerable()
                            where mappingRow.MAPPED_TABLENAME == mappedTableName  && mappingRow.MAIN_INDEX == mainIndex
                            select mappingRow;
                foreach (var row in query)
                {
                    DataItemElement[] DIEs = ProjectGet.GetDataItemElementsFromDataRow(row);
                    if (DIEs != null)
                    {
                        try
                        {
                            ret.Add(new SimulationMappingItem(DIEs, _Project));
                        }
                        catch (Exception e)
                        {
                            FE_ErrorException FE_e = e as FE_ErrorException;
                            // The pair 2, 2 marks an item failure in this lookup, distinct from 1,
                            // 2 for a missing table.
                            Error err = new Error(_EC, 2, 2);
                            if (FE_e != null) { err.Inner = FE_e.error; }

                            throw new FE_ErrorException(err);

                        }
                    }
                }

            }
            finally { ProjectGet.ReleaseLock(table); }

            return ret;
        }

        /// <summary>
        /// Gibt eine List aller SimulationMappingItems für den angegebenen MappedTable und den angegebenen SimulationIndex zurück.
        /// </summary>
        public List<ISimulationMappingItem> ByTableAndSimuIndex(string mappedTableName, int simuIndex)
        {
            // Works like ByTableAndMainIndex but filters on SIMULATION_INDEX instead of
            // MAIN_INDEX, and reports errors with the pairs 1, 3 and 2, 3.
            List<ISimulationMappingItem> ret = new List<ISimulationMappingItem>();
            Cyvofen.Fmsc.Projects.Data.Tables.SimulationProjectMappingTable table = _ProjectDataSet.Tables[SimulationMappingItem.Table_Name] as Cyvofen.Fmsc.Projects.Data.Tables.SimulationProjectMappingTable;
            if (table == null) { throw new FE_ErrorException(new Error(_EC, 1, 3)); }

            ProjectGet.GetLock(table);
            try
            {
                var query = from mappingRow in table.AsEnumerable()
                            where mappingRow.MAPPED_TABLENAME == mappedTableName && mappingRow.SIMULATION_INDEX == simuIndex
                            select mappingRow;
                foreach (var row in query)
                {
                    DataItemElement[] DIEs = ProjectGet.GetDataItemElementsFromDataRow(row);
                    if (DIEs != null)
                    {
                        try
                        {
                            ret.Add(new SimulationMappingItem(DIEs, _Project));
                        }
                        catch (Exception e)
                        {
                            FE_ErrorException FE_e = e as FE_ErrorException;
                            Error err = new Error(_EC, 2, 3);
                            if (FE_e != null) { err.Inner = FE_e.error; }

                            throw new FE_ErrorException(err);

                        }
                    }
                }
            }
            finally { ProjectGet.ReleaseLock(table); }

            return ret;
        }

    }

}
