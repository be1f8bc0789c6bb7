/*
 * Answers queries over the ActiveNetSegment table of a shared project data set, returning segment
 * objects, rectangles, counts or grid points. Each query takes ProjectGet's lock on that table,
 * scans the rows and releases the lock in a finally block, so the lock is freed even when a query
 * throws. Matching rows are turned into element arrays and wrapped in ActiveNetSegment objects,
 * and rows whose element array comes back null are skipped. Connectivity queries walk from segment
 * to segment through shared endpoints within one net, recursing with a visited list. Crossing
 * points are endpoints where more than two segment ends meet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Fmsc.Projects.Data;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data.Active;
using System.Windows;
using Cyvofen.Fmsc.Projects.Data.Items.IndependentItems;
using Cyvofen.Core.Graphic;

namespace Cyvofen.Fmsc.Projects.Get
{
    public class ProjectGetActiveNetSegment : IProjectGetActiveNetSegment
    {
        /// <summary>
        /// Data set whose ActiveNetSegment table every query reads and locks.
        /// </summary>
        private ProjectDataSet _ProjectDataSet;
        /// <summary>
        /// Project handed to each ActiveNetSegment built from a row.
        /// </summary>
        private Project _Project;

        public ProjectGetActiveNetSegment(ProjectDataSet projectDataSet, Project project)
        {
            _Project = project;
            _ProjectDataSet = projectDataSet;
        }


        /// <summary>
        /// Returns bounding rectangles, not segment objects, for rows that touch targetArea; an
        /// empty table or no intersections yields an empty array.
        /// </summary>
        public Rect[] AsRectInArea(Rect targetArea)
        {
            List<Rect> rtnRectList = new List<Rect>();
            ProjectGet.GetLock(_ProjectDataSet.ActiveNetSegment);
            try
            {
                foreach (var item in _ProjectDataSet.ActiveNetSegment)
                {
                    Point tmpPositionPoint = new Point((double)item.X, (double)item.Y);
                    Point tmpEndPointCalculated = new Point((double)(item.X + item.WIDTH), (double)(item.Y + item.HEIGHT));
                    // Building the Rect from two corner points lets WPF normalise negative WIDTH
                    // or HEIGHT, so a segment drawn leftward or upward gets the same rectangle as
                    // one drawn the other way.
                    Rect newRect = new Rect(tmpPositionPoint, tmpEndPointCalculated);
                    // A horizontal or vertical segment has one zero dimension; padding it to 0.9
                    // keeps the segment's position and gives it a thin extent before the
                    // intersection test. For example, X=4, Y=2, WIDTH=6, HEIGHT=0 becomes a 6 by
                    // 0.9 rectangle at (4,2).
                    if (newRect.Height == 0)
                    {
                        newRect.Height = 0.9;
                    }
                    if (newRect.Width == 0)
                    {
                        newRect.Width = 0.9;
                    }
                    if (targetArea.IntersectsWith(newRect))
                    {
                        rtnRectList.Add(newRect);
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.ActiveNetSegment);
            }
            return rtnRectList.ToArray();
        }


        /// <summary>
        /// Looks a row up by its index through ProjectGet and returns null when no elements are
        /// found for that index.
        /// </summary>
        public ActiveNetSegment ByIndex(int index)
        {
            ActiveNetSegment rtnItem = null;
            DataItemElement[] tmpItemElements = ProjectGet.GetDataItemElementsByTableAndIndex(_ProjectDataSet.ActiveNetSegment, index);
            if (tmpItemElements != null)
            {
                rtnItem = new ActiveNetSegment(
                    tmpItemElements, 
                    _Project);
            }
            return rtnItem;
        }

        public List<IActiveNetSegment> All()
        {
            List<IActiveNetSegment> rtnItemList = new List<IActiveNetSegment>();
            ProjectGet.GetLock(_ProjectDataSet.ActiveNetSegment);
            try
            {
                // Walks rows by position; Count here is the table's row count.
                for (int i = 0; i < _ProjectDataSet.ActiveNetSegment.Count; i++)
                {
                    DataItemElement[] tmpItemElements = ProjectGet.GetDataItemElementsFromDataRow(_ProjectDataSet.ActiveNetSegment.Rows[i]);
                    if (tmpItemElements != null)
                    {
                        rtnItemList.Add(
                            new ActiveNetSegment(
                                tmpItemElements,
                                _Project)
                            );
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.ActiveNetSegment);
            }
            return rtnItemList;
        }
        /// <summary>
        /// Keeps rows whose Status, built from the row itself, contains the requested status.
        /// </summary>
        public List<IActiveNetSegment> WithStatus(Status status)
        {
            List<IActiveNetSegment> rtnItemList = new List<IActiveNetSegment>();
            ProjectGet.GetLock(_ProjectDataSet.ActiveNetSegment);
            try
            {
                for (int i = 0; i < _ProjectDataSet.ActiveNetSegment.Count; i++)
                {
                    Status tmpStatus = new Status(_ProjectDataSet.ActiveNetSegment.Rows[i]);
                    if (tmpStatus.Contains(status))
                    {
                        DataItemElement[] tmpItemElements = ProjectGet.GetDataItemElementsFromDataRow(_ProjectDataSet.ActiveNetSegment.Rows[i]);
                        if (tmpItemElements != null)
                        {
                            rtnItemList.Add(
                                new ActiveNetSegment(
                                    tmpItemElements,
                                    _Project)
                                );
                        }
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.ActiveNetSegment);
            }
            return rtnItemList;
        }
        /// <summary>
        /// Filters on the NET column, so the result holds every segment of that net in table order.
        /// </summary>
        public List<IActiveNetSegment> OfNet(int net)
        {
            List<IActiveNetSegment> rtnItemList = new List<IActiveNetSegment>();
            ProjectGet.GetLock(_ProjectDataSet.ActiveNetSegment);
            try
            {
                foreach (ProjectDataSet.ActiveNetSegmentRow tmpRow in _ProjectDataSet.ActiveNetSegment.Rows)
                {
                    if (tmpRow.NET == net)
                    {
                        DataItemElement[] tmpItemElements = ProjectGet.GetDataItemElementsFromDataRow(tmpRow);
                        if (tmpItemElements != null)
                        {
                            rtnItemList.Add(
                                new ActiveNetSegment(
                                    tmpItemElements,
                                    _Project)
                                );
                        }
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.ActiveNetSegment);
            }
            return rtnItemList;
        }
        /// <summary>
        /// Same filter as OfNet but only counts matches, without converting rows into segment
        /// objects.
        /// </summary>
        public int CountOfNet(int net)
        {
            int rtnCount = 0;
            ProjectGet.GetLock(_ProjectDataSet.ActiveNetSegment);
            try
            {
                foreach (ProjectDataSet.ActiveNetSegmentRow tmpRow in _ProjectDataSet.ActiveNetSegment.Rows)
                {
                    if (tmpRow.NET == net)
                    {
                        rtnCount++;
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.ActiveNetSegment);
            }
            return rtnCount;
        }

        /// <summary>
        /// Returns every segment whose box, edges included, contains the grid point.
        /// </summary>
        public List<IActiveNetSegment> AtGridPoint(GridPoint point)
        {
            List<IActiveNetSegment> rtnItemList = new List<IActiveNetSegment>();

            ProjectGet.GetLock(_ProjectDataSet.ActiveNetSegment);
            try
            {
                foreach (ProjectDataSet.ActiveNetSegmentRow tmpRow in _ProjectDataSet.ActiveNetSegment)
                {

                    //Check
                    bool tmpGotHit = true;
                    int tmpStartX = tmpRow.X;
                    int tmpStartY = tmpRow.Y;
                    int tmpWidth = tmpRow.WIDTH;
                    // A negative width means the segment runs leftward from X, so the start moves
                    // back to the smaller coordinate. For example, X=10, WIDTH=-4 gives a start of
                    // 6 and an end of 10, and a point at X=6 still hits.
                    if (tmpWidth < 0)
                    {
                        tmpWidth = Math.Abs(tmpRow.WIDTH);
                        tmpStartX = tmpStartX - tmpWidth;
                    }
                    int tmpHeight = tmpRow.HEIGHT;
                    // Same normalisation for a segment that runs upward from Y.
                    if (tmpHeight < 0)
                    {
                        tmpHeight = Math.Abs(tmpRow.HEIGHT);
                        tmpStartY = tmpStartY - tmpHeight;
                    }

                    //Calc projectItemEnd
                    int tmpEndX = tmpStartX + tmpWidth;
                    int tmpEndY = tmpStartY + tmpHeight;

                    //Check if the point is in this "Rec"
                    if (point.X < tmpStartX || point.X > tmpEndX)
                    {
                        tmpGotHit = false;
                    }
                    // Both axis checks can only clear the flag, so a hit needs the point inside
                    // the range on X and on Y.
                    if (point.Y < tmpStartY || point.Y > tmpEndY)
                    {
                        tmpGotHit = false;
                    }

                    if (tmpGotHit == true)
                    {
                        DataItemElement[] tmpItemElements = ProjectGet.GetDataItemElementsFromDataRow(tmpRow);
                        if (tmpItemElements != null)
                        {
                            rtnItemList.Add(
                                new ActiveNetSegment(
                                    tmpItemElements,
                                    _Project)
                                );
                        }
                        
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.ActiveNetSegment);
            }
            return rtnItemList;
        }

        /// <summary>
        /// Collects all connected segments of the same net, following every branch, and appends the
        /// starting segment itself at the end of the list.
        /// </summary>
        public List<IActiveNetSegment> OfSubnet(IActiveNetSegment activeNetSegment)
        {
            List<IActiveNetSegment> tmpItemList = this.findRelatedActiveNetSegments(activeNetSegment, new List<Int32>(), true);

            tmpItemList.Add(activeNetSegment);

            return tmpItemList;
        }
        /// <summary>
        /// Follows connections only through points where exactly one neighbour attaches, and leaves
        /// the starting segment out of the result.
        /// </summary>
        public List<IActiveNetSegment> RelatedActiveNetSegments(IActiveNetSegment activeNetSegment)
        {
            return this.findRelatedActiveNetSegments(activeNetSegment, new List<Int32>(), false);
        }

        /// <summary>
        /// Recursive walk. lastHitIndexes is one list shared by every level of the recursion, so a
        /// segment reached on any path is never matched or returned twice.
        /// </summary>
        private List<IActiveNetSegment> findRelatedActiveNetSegments(IActiveNetSegment activeNetSegment, List<int> lastHitIndexes, bool findSubNet)
        {
            // Marks the current segment as visited so its own row is not matched against its own
            // endpoints.
            if (!lastHitIndexes.Contains(activeNetSegment.Index))
            {
                lastHitIndexes.Add(activeNetSegment.Index);
            }
            List<IActiveNetSegment> rtnList = new List<IActiveNetSegment>();
            // Recursive calls below take this lock again while this call still holds it.
            ProjectGet.GetLock(_ProjectDataSet.ActiveNetSegment);
            try
            {
                GridPoint tmpActiveNetSegmentPointStart = activeNetSegment.Position;
                // The end point is Position plus Width and Height, so the comparisons use the
                // segment's signed end and not a normalised corner.
                GridPoint tmpActiveNetSegmentPointEnd = new GridPoint(
                    activeNetSegment.X + activeNetSegment.Width, 
                    activeNetSegment.Y + activeNetSegment.Height
                    );
                List<ProjectDataSet.ActiveNetSegmentRow> tmpResultListStart = new List<ProjectDataSet.ActiveNetSegmentRow>();
                List<ProjectDataSet.ActiveNetSegmentRow> tmpResultListEnd = new List<ProjectDataSet.ActiveNetSegmentRow>();

                foreach (ProjectDataSet.ActiveNetSegmentRow tmpItem in _ProjectDataSet.ActiveNetSegment)
                {
                    // Only unvisited rows of the same net are candidates.
                    if (!lastHitIndexes.Contains(tmpItem.INDEX))
                    {
                        if (tmpItem.NET == activeNetSegment.Net)
                        {

                            GridPoint tmpStartPoint = new GridPoint(
                                tmpItem.X,
                                tmpItem.Y
                                );
                            GridPoint tmpEndPoint = new GridPoint(
                                tmpItem.X + tmpItem.WIDTH,
                                tmpItem.Y + tmpItem.HEIGHT
                                );

                            // A row touching this segment's start goes to the start list. A row
                            // that touches both ends is put only in the start list because of the
                            // else-if.
                            if (tmpActiveNetSegmentPointStart == tmpStartPoint || tmpActiveNetSegmentPointStart == tmpEndPoint)
                            {
                                tmpResultListStart.Add(tmpItem);
                                // Neighbours are marked visited as soon as they are matched, even
                                // on a side that is not followed later, so deeper calls cannot
                                // revisit them.
                                lastHitIndexes.Add(tmpItem.INDEX);

                            }
                            else if (tmpActiveNetSegmentPointEnd == tmpStartPoint || tmpActiveNetSegmentPointEnd == tmpEndPoint)
                            {
                                tmpResultListEnd.Add(tmpItem);
                                lastHitIndexes.Add(tmpItem.INDEX);
                            }
                        }
                    }

                }

                // In related mode (findSubNet false), a side is followed only when exactly one
                // neighbour attaches there, so the walk stops at a junction. For example, two rows
                // sharing this segment's start give a count of 2 and are not returned; in subnet
                // mode both are followed.
                if (tmpResultListStart.Count == 1 || (tmpResultListStart.Count > 0 && findSubNet == true))
                {
                    foreach (ProjectDataSet.ActiveNetSegmentRow tmpItem in tmpResultListStart)
                    {
                        DataItemElement[] tmpItemElements = ProjectGet.GetDataItemElementsFromDataRow(tmpItem);
                        if (tmpItemElements != null)
                        {
                            ActiveNetSegment itemToAdd = new ActiveNetSegment(
                                tmpItemElements,
                                _Project);

                            rtnList.Add(itemToAdd);

                            // Each neighbour is added before its own descendants, so the result is
                            // in depth-first order.
                            rtnList.AddRange(
                                findRelatedActiveNetSegments(itemToAdd, lastHitIndexes, findSubNet)
                            );

                        }
                    }
                }


                // Same rule for neighbours attached at this segment's end point.
                if (tmpResultListEnd.Count == 1 || (tmpResultListEnd.Count > 0 && findSubNet == true))
                {
                    foreach (ProjectDataSet.ActiveNetSegmentRow tmpItem in tmpResultListEnd)
                    {
                        DataItemElement[] tmpItemElements = ProjectGet.GetDataItemElementsFromDataRow(tmpItem);
                        if (tmpItemElements != null)
                        {
                            ActiveNetSegment itemToAdd = new ActiveNetSegment(
                                tmpItemElements,
                                _Project);

                            rtnList.Add(itemToAdd);

                            rtnList.AddRange(
                                findRelatedActiveNetSegments(itemToAdd, lastHitIndexes, findSubNet)
                            );

                        }
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.ActiveNetSegment);
            }
            return rtnList;
        }

        /// <summary>
        /// Returns points where three or more segment ends coincide, ignoring net membership.
        /// </summary>
        public List<GridPoint> AllCrossingPoints()
        {
            List<GridPoint> rtnList = new List<GridPoint>();
            Dictionary<GridPoint, List<GridPoint>> tmpPointDict = new Dictionary<GridPoint, List<GridPoint>>();

            ProjectGet.GetLock(_ProjectDataSet.ActiveNetSegment);
            try
            {
                foreach (ProjectDataSet.ActiveNetSegmentRow tmpItem in _ProjectDataSet.ActiveNetSegment)
                {
                    // Each row adds two points, its start (X,Y) and its end (X+WIDTH,Y+HEIGHT); a
                    // zero-length segment adds the same point twice.
                    for (int i = 0; i < 2; i++)
                    {
                        GridPoint tmpPoint = i == 0
                            ? new GridPoint(tmpItem.X, tmpItem.Y)
                            : new GridPoint(tmpItem.X + tmpItem.WIDTH, tmpItem.Y + tmpItem.HEIGHT);
                        List<GridPoint> tmpList;
                        if (tmpPointDict.TryGetValue(tmpPoint, out tmpList))
                        {
                            // The list only holds copies of its key, so its Count is the number of
                            // segment ends at that point.
                            tmpList.Add(tmpPoint);
                        }
                        else
                        {
                            tmpList = new List<GridPoint>();
                            tmpList.Add(tmpPoint);
                            tmpPointDict.Add(tmpPoint, tmpList);
                        }
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDataSet.ActiveNetSegment);
            }
            // This step runs after the lock is released because it reads only the local
            // dictionary.
            foreach (var tmpItem in tmpPointDict)
            {
                // Two ends form a plain joint or corner and are not reported; three or more ends
                // are. For example, a T junction at (5,5) gives a count of 3 and is returned.
                if(tmpItem.Value.Count > 2)
                    rtnList.Add(tmpItem.Key);
            }
            return rtnList;
        }
    }
}
