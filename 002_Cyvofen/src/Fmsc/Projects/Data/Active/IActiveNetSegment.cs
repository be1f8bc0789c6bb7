using System.Collections.Generic;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Projects.Data.Items.IndependentItems;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Graphic;

namespace Cyvofen.Fmsc.Projects.Data.Active
{
    /// <summary>
    /// Netzsegment, BaseClass für Net, NetSegment und ActiveNetSegment
    /// </summary>
    public interface IActiveNetSegment : ISizeItem, IPositionItem, INetItem, iStatusItem, iDataItem
    {
        /// <summary>
        /// Zeigt an, ob das Netzbereich manuell fixiert worden ist.
        /// </summary>
        /// <value>true (fixiert) oder false (kann vom Router verändert werden).</value>
        bool Fix { set; get; }
        /// <summary>
        /// The net segment has a asource within the net
        /// </summary>
        /// <value>true or false.</value>
        bool HasSource { set; get; }
        /// <summary>
        /// Zeigt an, ob eine Routeberechnung eines Bereiches notwendig ist
        /// </summary>
        bool NeedRoute { get; set; }


        /// <summary>
        /// Splits the segment at splitPosition and returns the parts. addSplitPoint controls
        /// whether the split point is also inserted as a point of its own.
        /// </summary>
        List<IActiveNetSegment> SplitSegment(GridPoint splitPosition, bool addSplitPoint);

        /// <summary>
        /// Joins toMerge into this segment and returns the merged segment.
        /// </summary>
        IActiveNetSegment MergeSegment(IActiveNetSegment toMerge);
    }
}
