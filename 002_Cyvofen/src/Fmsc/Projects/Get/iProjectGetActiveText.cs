using System;
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Core.Graphic;

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Get-Schnittstelle für Aktiv-Text.
    /// </summary>
    public interface iProjectGetActiveText
    {
        /// <summary>
        /// Liefert alle Aktiv-Texte.
        /// </summary>
        /// <returns></returns>
        List<iActiveText> All();

        /// <summary>
        /// Liefert Aktiv-Text by Grid-Point.
        /// </summary>
        /// <param name="gridPoint">Grid-Point</param>
        /// <returns></returns>
        iActiveText AtGridPoint(GridPoint gridPoint);



        /// <summary>
        /// Liefert den Aktiven Text aufgrund des Bindings.
        /// </summary>
        /// <param name="bindTableName">Binde-Tabelle</param>
        /// <param name="bindIndex">Binde-Index</param>
        /// <returns></returns>
        List<iActiveText> ByBinding(string bindTableName, int bindIndex);


        /// <summary>
        /// Liefert einen bestimmten Aktiv-Text anhand seines Indexes.
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns></returns>
        iActiveText ByIndex(int index);

        /// <summary>
        /// Liefert alle Aktiv-Text mit dem entsprechenden Status.
        /// </summary>
        /// <param name="status">Status</param>
        /// <returns></returns>
        List<iActiveText> WithStatus(iStatus status);

        /// <summary>
        /// Liefert alle Aktiv-Texte mit dem entsprechenden Status.
        /// </summary>
        /// <param name="status">Status</param>
        /// <param name="onlyMoveable">Nur verschiebbare Texte</param>
        /// <returns></returns>
        List<iActiveText> WithStatus(iStatus status, bool onlyMoveable);

        /// <summary>
        /// Liefert den am GridPoint befindlichen Active-User-Text.
        /// gibt null, wenn keiner da.
        /// </summary>
        /// <param name="geklicktesGitterfeld"></param>
        /// <returns>null oder Text.</returns>
        iActiveText UserNameAtGridPoint(GridPoint geklicktesGitterfeld);
    }
}
