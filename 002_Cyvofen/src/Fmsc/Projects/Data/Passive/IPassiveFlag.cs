using System;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects.Data.Passive
{
    /// <summary>
    /// Passive Flag.
    /// Daten-Schnittstelle für Flags/ Merker.
    /// </summary>
    public interface IPassiveFlag : iPassiveBaseContent, iDataItem, iStatusItem, iId_Item, Cyvofen.Core.Interfaces.iGetBase
    {
        /// <summary>
        /// Merker-Nummer abfragen oder einstellen.
        /// </summary>
        int MerkerNummer { get; set; }
    }
}
