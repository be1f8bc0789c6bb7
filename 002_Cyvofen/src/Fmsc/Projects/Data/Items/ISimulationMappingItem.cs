using System;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects.Data.Items
{
    /// <summary>
    /// Mapping-Schnittstelle.
    /// </summary>
    public interface ISimulationMappingItem : iDataItem
    {
        /// <summary>
        /// Gemappter Tabellen-Name abfragen oder einstellen.
        /// </summary>
        string MappedTableName { get; set; }
        /// <summary>
        /// Haupt-Index abfragen oder einstellen.
        /// </summary>
        int MainIndex { get; set; }
        /// <summary>
        /// Simulations-Index abfragen oder einstellen.
        /// </summary>
        int SimulationIndex { get; set; }
    }
}
