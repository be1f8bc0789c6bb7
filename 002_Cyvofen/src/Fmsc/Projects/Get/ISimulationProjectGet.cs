using System;
using System.Collections.Generic;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Fmsc.Projects.Data.Items;

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Get-Schnittstelle für Simulation-Projekt.
    /// </summary>
    public interface ISimulationProjectGet : iProjectGet, IProjectGetCore
    {
        /// <summary>
        /// Maps between indexes of the main project and of the simulation project.
        /// </summary>
        ISimulationProjectGetMapping Mapping { get; }
    }

    /// <summary>
    /// Lookup of mapping entries. Both queries return lists, so one index can map to several
    /// entries or to none.
    /// </summary>
    public interface ISimulationProjectGetMapping
    {
        /// <summary>
        /// Liefert alle Mapping-Items.s
        /// </summary>
        /// <returns></returns>
        List<ISimulationMappingItem> All();

        /// <summary>
        /// Liefert alle Mapping-Items by Tabelle und Haupt-Index.
        /// </summary>
        /// <param name="mappedTableName">Tabelle</param>
        /// <param name="mainIndex">Index</param>
        /// <returns></returns>
        List<ISimulationMappingItem> ByTableAndMainIndex(string mappedTableName, int mainIndex);


        /// <summary>
        /// Liefert alle Mapping-Items by Tabelle und Simulations-Index.
        /// </summary>
        /// <param name="mappedTableName">Tabelle</param>
        /// <param name="simuIndex">Index</param>
        /// <returns></returns>
        List<ISimulationMappingItem> ByTableAndSimuIndex(string mappedTableName, int simuIndex);

    }
}
