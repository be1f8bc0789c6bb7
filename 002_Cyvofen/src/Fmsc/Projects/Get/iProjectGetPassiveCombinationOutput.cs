using System;
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Projects.Data.Passive;

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Schnittstelle für Combination-Output.
    /// </summary>
    public interface iProjectGetPassiveCombinationOutput
    {
        /// <summary>
        /// Liefert ein bestimmtes Combination-Item by Index..
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>Aktiv-Text</returns>
        PassiveCombinationOutput ByIndex(int index);


        /// <summary>
        /// Returns every combination output.
        /// </summary>
        List<PassiveCombinationOutput> All();

        /// <summary>
        /// Liefert alle Template-Items mit dem entsprechenden Status.
        /// </summary>
        /// <param name="status">Status</param>
        /// <returns></returns>
        List<PassiveCombinationOutput> WithStatus(Status status);

        /// <summary>
        /// Number of combination outputs; compare IsMaxCombinationOutputsCountReached.
        /// </summary>
        int Count { get; }
    }
}
