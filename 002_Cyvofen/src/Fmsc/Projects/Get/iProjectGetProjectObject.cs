using System;
using System.Linq;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Projekt-Objekt-Schnittstelle.
    /// </summary>
    public interface iProjectGetProjectObject
    {
        /// <summary>
        /// Liefert eschricebares Element to Wort.
        /// </summary>
        /// <param name="projectObjectItem">Projekt-Item</param>
        /// <returns></returns>
        iId_Item FromProjectObjectItem(iId_Item projectObjectItem);

        /// <summary>
        /// Liefert iBaseIdObject from dataItem
        /// </summary>
        /// <param name="projectDataItem">DataItem</param>
        /// <returns></returns>
        iId_Item FromBindItem(iBindItem projectDataItem);

        /// <summary>
        /// Liefert ein Objekt aus der Tabelle anhand des Index
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="Index"></param>
        /// <returns></returns>
        iId_Item FromTable(string TableName, int Index);

    }
}
