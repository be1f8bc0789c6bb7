using System;
using System.Collections.Generic;
using System.Windows;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data.Items.IndependentItems;
using Cyvofen.Core.Graphic;

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Get-Schnittstelle für Aktive-Netz-Segmente.
    /// </summary>
    public interface IProjectGetActiveNetSegment
    {
        /// <summary>
        /// Liefert Netz-Segment by Index.
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns></returns>
        ActiveNetSegment ByIndex(int index);

        /// <summary>
        /// Returns every net segment in the project.
        /// </summary>
        List<IActiveNetSegment> All();

        /// <summary>
        /// Liefert alle Netz-Segmente mit dem entsprechenden Status.
        /// </summary>
        /// <param name="status">Status</param>
        /// <returns></returns>
        List<IActiveNetSegment> WithStatus(Status status);

        /// <summary>
        /// Liefert alle Netz-Segmente by Netz/Net.
        /// </summary>
        /// <param name="net">Net</param>
        /// <returns></returns>
        List<IActiveNetSegment> OfNet(int net);

        /// <summary>
        /// Returns the segments that form the connected part of a net the given segment belongs to,
        /// which can be smaller than the whole net.
        /// </summary>
        List<IActiveNetSegment> OfSubnet(IActiveNetSegment activeNetSegment);

        /// <summary>
        /// Returns all segments that touch the point; the list can hold several at crossings and
        /// junctions, and is empty if none is there.
        /// </summary>
        List<IActiveNetSegment> AtGridPoint(GridPoint point);

        /// <summary>
        /// Liefert alle Netz-Segmente, die zu demselben Netz, wie das übergebene Segment gehören,
        /// nur dass es sich nicht um diese Netz-Segmente selbst handelt.
        /// <para>Es geht also um seine Geschwister.</para>
        /// </summary>
        /// <param name="activeNetSegment">Netz-Segment</param>
        /// <returns></returns>
        List<IActiveNetSegment> RelatedActiveNetSegments(IActiveNetSegment activeNetSegment);

        /// <summary>
        /// Liefert die Anzahl aller Segmente eines bestimmten Netzes.
        /// </summary>
        /// <param name="net"></param>
        /// <returns></returns>
        int CountOfNet(int net);


        /// <summary>
        /// Returns every point where net segments cross.
        /// </summary>
        List<GridPoint> AllCrossingPoints();


        /// <summary>
        /// Returns the segments that lie in targetArea as rectangles, for hit testing and drawing.
        /// </summary>
        Rect[] AsRectInArea(Rect targetArea);


    }
}
