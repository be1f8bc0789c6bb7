using System;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data.Items;
using System.Data;

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Get-Schnittstelle für Projekt-Daten.
    /// </summary>
    public interface iProjectGetProjectDataItem
    {
        /// <summary>
        /// Liefert Projekt-Dateneintrag.
        /// </summary>
        /// <param name="table">Tabelle</param>
        /// <param name="index">Index</param>
        /// <returns></returns>
        DataItem ByTableAndIndex(DataTable table, int index);
        /// <summary>
        /// Returns the data item that the binding points to.
        /// </summary>
        DataItem ByBinding(string bindTableName, int bindIndex);
    }
}
