using System;
using System.Collections.Generic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Projects.Data.Passive;

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Schnittstelle für Combination-Input.
    /// </summary>
    public interface iProjectGetPassiveCombinationInput
    {
        /// <summary>
        /// Liefert ein bestimmtes Combination-Item by Index..
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>Aktiv-Text</returns>
        PassiveCombinationInput ByIndex(int index);

        /// <summary>
        /// Returns every combination input.
        /// </summary>
        List<PassiveCombinationInput> All();

        /// <summary>
        /// Liefert alle Template-Items mit dem entsprechenden Status.
        /// </summary>
        /// <param name="status">Status</param>
        /// <returns></returns>
        List<PassiveCombinationInput> WithStatus(Status status);

        /// <summary>
        /// Number of combination inputs; compare IsMaxCombinationInputsCountReached.
        /// </summary>
        int Count { get; }
    }
}
