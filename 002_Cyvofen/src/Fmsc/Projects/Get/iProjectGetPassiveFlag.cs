using System;
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data.Passive;

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Schnittstelle für Passiv-Flags.
    /// </summary>
    public interface iProjectGetPassiveFlag
    {
        /// <summary>
        /// Liefert ein bestimmtes Flag/Merker-Item by Index..
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>Passiv-Flag</returns>
        PassiveFlag ByIndex(int index);

        /// <summary>
        /// Returns every flag.
        /// </summary>
        List<PassiveFlag> All();

        /// <summary>
        /// Liefert alle Template-Items mit dem entsprechenden Status.
        /// </summary>
        /// <param name="status">Status</param>
        /// <returns></returns>
        List<PassiveFlag> WithStatus(Status status);
    }
}
