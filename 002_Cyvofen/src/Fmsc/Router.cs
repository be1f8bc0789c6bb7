/*
 * Routes connections between two grid points, one background thread per route, and keeps a FIFO
 * queue of prepared threads that callers start one at a time with StartNextRouter. Each route
 * thread first renumbers the net segments at its endpoints to complemented ids. It then tries a
 * route with a single jog; failing that, it floods a DataTable grid from the start
 * (generateRoutingGridPoints) and walks the values back from the end (findRoute), widening the
 * area when nothing is found and repeating with start and end swapped. The better result is
 * reduced to its corners, the net ids are restored, and EventFinished is posted through the
 * SynchronizationContext. When StartNextRouter finds the queue empty after routes were added, it
 * raises EventLastFinished with any error message that findRoute collected.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;

using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Items.IndependentItems;

using Cyvofen.Core.Graphic;
using Cyvofen.Core;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Core.ApplicationConfiguration;


namespace Cyvofen.Fmsc
{
    /// <summary>
    /// One instance serves one project. The queue, the error message, the time total and the
    /// route-added flag are shared by every route thread it creates, and are reset together when a
    /// batch ends in StartNextRouter.
    /// </summary>
    public class Router
    {
        #region Fields private and enum

        /// <summary>
        /// Upper bound on the list findRoute builds; once a trace grows past 10000 points,
        /// findRoute records an error message and gives up with null.
        /// </summary>
        private const int _maxPointsInRoute = 10000;
        /// <summary>
        /// Incremented for each thread AddRoute creates and decremented after a route thread
        /// reaches the end of its normal path.
        /// </summary>
        private int _classThreadCounter;
        /// <summary>
        /// Pending routes in FIFO order: AddRoute appends and StartNextRouter removes and starts
        /// index 0. ClearRouterQueue drops entries without starting their threads.
        /// </summary>
        private List<QueueData> _routerQueue;
        /// <summary>
        /// Milliseconds added by each finished route thread; written to the debug output and reset
        /// to zero when StartNextRouter closes a batch.
        /// </summary>
        private long _routerUsedTime;
        private GridPoint _maxXY = new GridPoint(0, 0);
        /// <summary>
        /// Set by findRoute when it gives up (recursion limit or overlong route). While it is
        /// non-empty, every findRoute call returns null at once, until StartNextRouter hands it to
        /// EventLastFinished and clears it.
        /// </summary>
        private string _routingErrorMessage = string.Empty;
        /// <summary>
        /// True from the first AddRoute until StartNextRouter has raised EventLastFinished, so that
        /// event fires once per batch and not on every call made with an empty queue.
        /// </summary>
        private bool _RoutesAdded;
        #endregion

        #region Properties, Events and Delegates

        /// <summary>
        /// Number of routes added but not yet started or cleared.
        /// </summary>
        public int RouterQueueCount { get { return _routerQueue.Count; }}

        /// <summary>
        /// Raised once per route thread and posted through the SynchronizationContext, carrying the
        /// chosen points, or an empty list when the thread failed. The points and nets passed are
        /// those given to AddRoute, not the complemented working nets.
        /// </summary>
        public event EventHandlerRouterFinishedDelegate EventFinished;
        public delegate void EventHandlerRouterFinishedDelegate(object sender, string routeName, List<GridPoint> result, GridPoint startPoint, int startNet, GridPoint endPoint, int destinationNet);

        /// <summary>
        /// Raised directly on the thread that calls StartNextRouter, not posted, when the queue is
        /// empty after routes were added; the string is the collected routing error message or
        /// empty.
        /// </summary>
        public event Action<object, string> EventLastFinished;

        #endregion

        private Projects.Project _Project;
        /// <summary>
        /// Target of EventFinished posts, so listeners run on this context's thread instead of on
        /// the route thread.
        /// </summary>
        private SynchronizationContext _Context;

        /// <summary>
        /// Reads Router_MaxRecursions from the shared application configuration, first adding it
        /// with 400 and calling Save if the key is missing, so a value that is already configured
        /// is kept. int.Parse throws if the stored value is not an integer, and the constructor
        /// does not catch that.
        /// </summary>
        public Router(Projects.iProject project, SynchronizationContext context)
        {
            _Context = context;
            _Project = (Projects.Project)project;
            if (_routerQueue == null)
            {
                _routerQueue = new List<QueueData>();
            }
            var appConfig = ApplicationConfig.Instanz;
            if (!appConfig.Entrys.Exists(e => e.Key == "Router_MaxRecursions"))
            {
                appConfig.Entrys.Add(new Entry("Router_MaxRecursions", "400"));
                appConfig.Save();
            }
            MaxRecursions = int.Parse(appConfig.Entrys.Find(e => e.Key == "Router_MaxRecursions").Value);
        }

        /// <summary>
        /// Depth limit for findRoute's recursion; a call whose incremented counter reaches it stops
        /// with an error message.
        /// </summary>
        private int MaxRecursions;

        #region Methoden


        /// <summary>
        /// Queues one route without starting it: it builds the routerData and an unstarted thread,
        /// appends both to the queue, then switches off highlighting on the segments of the target
        /// and source nets. forceHorizontal sets both the start and the end flag. The entry is
        /// queued before the highlight work, so an exception there is logged while the route stays
        /// queued.
        /// </summary>
        public void AddRoute(string routeName, GridPoint sourcePoint, int sourceNet, GridPoint targetPoint, int targetNet, RoutingOrientation orientation, bool forceHorizontal)
        {
            try
            {
                _RoutesAdded = true;
                routerData data = new routerData
                                      {
                                          ProjectName = _Project.Name,
                                          Startpoint = sourcePoint,
                                          Net1 = sourceNet,
                                          Endpoint = targetPoint,
                                          Net2 = targetNet,
                                          RoutingOrientation = orientation,
                                          RouteName = routeName,
                                          ForceHorizontalStart = forceHorizontal,
                                          ForceHorizontalEnd = forceHorizontal
                                      };
    
                Thread routerThread = new Thread(this.routerThread);
                routerThread.Name = "Cyvofen.Oblatra.ActivePorts.Router.routerThread" + routerThread.GetHashCode().ToString(CultureInfo.InvariantCulture);
                data.ThreadName = routerThread.Name;
                _classThreadCounter++;
                QueueData qData = new QueueData();
                qData.Thread = routerThread;
                qData.RouterData = data;
                _routerQueue.Add(qData);
                List<IActiveNetSegment> tmpNetSegments = new List<IActiveNetSegment>();
                // A target net of -1 collects no segments; the source net is queried only when it
                // differs from the target, so the same segments are not collected twice.
                if (targetNet != -1)
                {
                    tmpNetSegments.AddRange(_Project.Get.ActiveNetSegment.OfNet(targetNet));
                }
                if (targetNet != sourceNet)
                {
                    tmpNetSegments.AddRange(_Project.Get.ActiveNetSegment.OfNet(sourceNet));
                }
                List<iDataItem> tmpNetSegments2 = new List<iDataItem>();
                // Only segments that were highlighted are changed and passed to Update, so a route
                // between unhighlighted nets causes no project update.
                foreach (var tsegment in tmpNetSegments)
                {
                    if(tsegment.Status.Status_Highlight)
                    {
                        tsegment.Status.Status_Highlight = false;
                        tmpNetSegments2.Add(tsegment);
                    }
                }
                if(tmpNetSegments2.Count !=0)
                {
                    _Project.Update(tmpNetSegments2.ToArray(), false);
                }
            }
            catch(Exception ex)
            {
                Log.Global.AddException(ex, true);
            }
        }


        /// <summary>
        /// Drops all pending entries; their threads are never started. _RoutesAdded is left as it
        /// is, so the next StartNextRouter on the empty queue still raises EventLastFinished if
        /// routes had been added.
        /// </summary>
        public void ClearRouterQueue()
        {
            _routerQueue.Clear();
        }


        /// <summary>
        /// Starts the oldest queued thread, or closes the batch when nothing is queued. Each call
        /// starts at most one thread, and nothing in Router calls this method when a thread ends,
        /// so the caller drives the queue.
        /// </summary>
        public void StartNextRouter()
        {
            try
            {
                if (_routerQueue.Count > 0)
                {
                    QueueData qdata = _routerQueue[0];
                    // The entry is removed before Start, so a queued thread is started through the
                    // queue only once.
                    _routerQueue.RemoveAt(0);
                    // The routerData becomes the thread's start argument; routerThread casts it
                    // back and throws if it is not routerData.
                    qdata.Thread.Start(qdata.RouterData);
                }
                else
                {
                    // With an empty queue this block runs once per batch because _RoutesAdded is
                    // cleared at its end; it also resets the time total and the error message for
                    // the next batch.
                    if (_RoutesAdded)
                    {
                        Debug.WriteLine("Routerinstanz benötigte Gesamtzeit " + _routerUsedTime.ToString());
                        _routerUsedTime = 0;
                        _maxXY = new GridPoint(0, 0);
                        if (EventLastFinished != null)
                        {
                            EventLastFinished(this, _routingErrorMessage);
                        }
                        _routingErrorMessage = string.Empty;
                        _RoutesAdded = false;
                    }
                }

            }catch(Exception ex)
            {
                Log.Global.AddException(ex, true);
            }
        }

        /// <summary>
        /// Builds a working copy of the route data with both nets bitwise complemented, then
        /// renumbers, in the project, every segment of the subnets at the start or end point to
        /// those working ids. The flood and the trace run on these ids, and finalizeRoutingNets
        /// must undo exactly this. Throws InvalidDataException when the segment found at an
        /// endpoint carries a net other than the one given.
        /// </summary>
        private routerData prepareRoutingNets(routerData data)
        {
            List<iDataItem> result = new List<iDataItem>();
            routerData workData = new routerData();
            workData.Startpoint = data.Startpoint;
            workData.Endpoint = data.Endpoint;
            workData.Net1 = ~data.Net1;
            workData.Net2 = ~data.Net2;
            var tmp1 = _Project.Get.ActiveNetSegment.AtGridPoint(data.Startpoint);
            var tmp2 = _Project.Get.ActiveNetSegment.AtGridPoint(data.Endpoint);
            if (tmp1.Count > 0 || tmp2.Count > 0)
            {
                // Applied only when a segment exists at an endpoint. For equal nets the end side
                // gets one less, so the two ends stay distinct: net 5 gives ~5 = -6 at the start
                // and -7 at the end.
                if (data.Net1 == data.Net2)
                {
                    workData.Net2 -= 1;
                }
                if (tmp1.Count > 0)
                {
                    // Only the first segment at the point is checked against the given net; the
                    // whole subnet it belongs to is then renumbered.
                    if (tmp1[0].Net != data.Net1)
                    {
                        throw new InvalidDataException("Gefundenes Netz nicht gleich startnetz");
                    }
                    var tmp = _Project.Get.ActiveNetSegment.OfSubnet(tmp1[0]);
                    foreach (var netsegment in tmp)
                    {
                        netsegment.Net = workData.Net1;
                    }
                    result.AddRange(tmp);
                }
                if (tmp2.Count > 0)
                {
                    if (tmp2[0].Net != data.Net2)
                    {
                        throw new InvalidDataException("Gefundenes Netz nicht gleich zielnetz");
                    }
                    var tmp = _Project.Get.ActiveNetSegment.OfSubnet(tmp2[0]);
                    foreach (var netsegment in tmp)
                    {
                        netsegment.Net = workData.Net2;
                    }
                    result.AddRange(tmp); 
                }
            }
            // Update runs only when something was renumbered.
            if (result.Count > 0)
            {
                _Project.Update(result.ToArray());
            }
            return  workData;
        }

        /// <summary>
        /// Reverses prepareRoutingNets: segments of the subnets at the start and end points must
        /// carry the working nets and get their complement back. For equal original nets the end
        /// side is corrected by one: working -7 gives ~(-7) = 6, minus 1 = 5. Unlike
        /// prepareRoutingNets, it calls Update even with an empty list.
        /// </summary>
        private void finalizeRoutingNets(routerData dataWork, routerData dataOriginal)
        {
            var tmp1 = _Project.Get.ActiveNetSegment.AtGridPoint(dataWork.Startpoint);
            var tmp2 = _Project.Get.ActiveNetSegment.AtGridPoint(dataWork.Endpoint);
            List<iDataItem> result = new List<iDataItem>();
            if (tmp1.Count > 0)
            {
                if (tmp1[0].Net != dataWork.Net1)
                {
                    throw new InvalidDataException("Gefundenes Netz nicht gleich startnetz");
                }
                var tmp = _Project.Get.ActiveNetSegment.OfSubnet(tmp1[0]);
                foreach (var netsegment in tmp)
                {
                    netsegment.Net = ~dataWork.Net1;
                }
                result.AddRange(tmp);
            }
            if (tmp2.Count > 0)
            {
                if (tmp2[0].Net != dataWork.Net2)
                {
                    throw new InvalidDataException("Gefundenes Netz nicht gleich zielnetz");
                }
                var tmp = _Project.Get.ActiveNetSegment.OfSubnet(tmp2[0]);

                int workNet = ~dataWork.Net2;
                if (dataOriginal.Net1 == dataOriginal.Net2)
                {
                    workNet -= 1;
                }
                foreach (var netsegment in tmp)
                {
                    netsegment.Net = workNet;
                }
                result.AddRange(tmp);
            }
            _Project.Update(result.ToArray());
        }

        /// <summary>
        /// Returns the side on which a connector at testPoint can be left: the first of right,
        /// left, bottom and top whose neighbouring cell lies in no port bounds. Returns NotSet when
        /// the point holds no connector or all four neighbours are inside port bounds.
        /// </summary>
        private Direction checkRoutingDirection(GridPoint testPoint)
        {
            Direction result = Direction.NotSet;
            if (_Project.Get.ActiveConnector.AtGridPoint(testPoint) != null)
            {
                var tmp = _Project.Get.ActivePort.BoundsAtGridPoint(testPoint.X + 1, testPoint.Y);
                if (tmp.IsEmpty)
                {
                    return Direction.Right;
                }
                tmp = _Project.Get.ActivePort.BoundsAtGridPoint(testPoint.X - 1, testPoint.Y);
                if (tmp.IsEmpty)
                {
                    return Direction.Left;
                }
                tmp = _Project.Get.ActivePort.BoundsAtGridPoint(testPoint.X, testPoint.Y + 1);
                if (tmp.IsEmpty)
                {
                    return Direction.Bottom;
                }
                tmp = _Project.Get.ActivePort.BoundsAtGridPoint(testPoint.X, testPoint.Y - 1);
                if (tmp.IsEmpty)
                {
                    return Direction.Top;
                }
            }
            return result;
        }


        /// <summary>
        /// Tries a route with at most one vertical jog between two connectors: one cell out of each
        /// port, horizontally to column curPos, vertically to the other row, then horizontally on.
        /// Each candidate column is tested against the net segment rectangles and port bounds
        /// inside the box between the two exit cells. Returns false without searching unless both
        /// points hold a connector.
        /// </summary>
        private bool findSimpleRoute(GridPoint start, GridPoint end, DataTable work, out List<GridPoint> result)
        {
            bool result1 = false;
            result = new List<GridPoint>();
            if (_Project.Get.ActiveConnector.AtGridPoint(start) != null && _Project.Get.ActiveConnector.AtGridPoint(end) != null)
            {
                Direction direction = checkRoutingDirection(start);
                double xStart = (direction == Direction.Right) ? start.X + 1 : ((direction == Direction.Left) ? start.X - 1 : start.X);
                double yStart = (direction == Direction.Bottom) ? start.Y + 1 : ((direction == Direction.Top) ? start.Y - 1 : start.Y);
                Point positionStart = new Point(xStart, yStart);

                direction = checkRoutingDirection(end);
                double xEnd = (direction == Direction.Right) ? end.X + 1 : ((direction == Direction.Left) ? end.X - 1 : end.X);
                double yEnd = (direction == Direction.Bottom) ? end.Y + 1 : ((direction == Direction.Top) ? end.Y - 1 : end.Y);
                Point positionEnd = new Point(xEnd, yEnd);

                Rect bounds = new Rect(positionStart, positionEnd);
                // Exit cells that share a row or column give a box with no height or width; 0.9
                // gives it a thickness under one cell, so it covers the cells on that line instead
                // of being a bare line.
                if (bounds.Height == 0) bounds.Height = 0.9;
                if (bounds.Width == 0) bounds.Width = 0.9;
                Rect[] tmpNetSegments = _Project.Get.ActiveNetSegment.AsRectInArea(bounds);
                Rect[] tmpActivePorts = _Project.Get.ActivePort.BoundsInArea(bounds);
                bool keepSearching = true;
                bool keepBetweenVertical = true;
                // The column search starts at the floored middle of the two exit X values, moves
                // down to the smaller one, then restarts at the middle and moves up to the larger
                // one. With exit X 2 and 9 it tries 5, 4, 3, 2, then 5, 6, 7, 8, 9, and stops
                // there without a route. Equal exit X values allow two tries of the same column.
                double curPos = Math.Floor((positionStart.X + positionEnd.X) / 2);
                do
                {
                    Rect betweenVertical = new Rect(new Point(curPos, positionStart.Y), new Point(curPos, positionEnd.Y));
                    if (betweenVertical.Height == 0) betweenVertical.Height = 0.9;
                    if (betweenVertical.Width == 0) betweenVertical.Width = 0.9;
                    // Horizontal strips one unit high run from each exit cell to the jog column;
                    // together with betweenVertical they cover the three legs of the candidate
                    // path.
                    Rect testConnectionStart = new Rect(positionStart, new Point(curPos, positionStart.Y + 1));
                    Rect testConnectionEnd = new Rect(positionEnd, new Point(curPos, positionEnd.Y + 1));
                    bool hasCollision = false;
                    //TestConnection gegen NetSegment
                    foreach (Rect netSegmentBound in tmpNetSegments)
                    {
                        if (netSegmentBound.IntersectsWith(testConnectionStart) ||
                            netSegmentBound.IntersectsWith(testConnectionEnd) ||
                            netSegmentBound.IntersectsWith(betweenVertical))
                        {
                            hasCollision = true;
                            break;
                        }
                    }
                    //TestConnection gegen Ports
                    if (!hasCollision)
                    {
                        foreach (Rect activePortRect in tmpActivePorts)
                        {
                            if (activePortRect.IntersectsWith(testConnectionStart) ||
                                activePortRect.IntersectsWith(testConnectionEnd) ||
                                activePortRect.IntersectsWith(betweenVertical))
                            {
                                hasCollision = true;
                                break;
                            }
                        }
                    }
                    // The connector points stay at both ends, and the jog corners are added only
                    // when the exit rows differ, so a level connection has four points: start,
                    // exit, exit, end.
                    if (!hasCollision)
                    {
                        result.Add(start);
                        result.Add(new GridPoint(Convert.ToInt32(positionStart.X), Convert.ToInt32(positionStart.Y)));
                        if (positionStart.Y != positionEnd.Y)
                        {
                            result.Add(new GridPoint(Convert.ToInt32(betweenVertical.Left), Convert.ToInt32(positionStart.Y)));
                            result.Add(new GridPoint(Convert.ToInt32(betweenVertical.Left), Convert.ToInt32(positionEnd.Y)));
                        }
                        result.Add(new GridPoint(Convert.ToInt32(positionEnd.X), Convert.ToInt32(positionEnd.Y)));
                        result.Add(end);
                        result1 = true;
                        keepSearching = false;
                    }
                    else
                    {                     
                        // keepBetweenVertical marks the first, downward sweep of curPos; reaching
                        // either exit column ends it and starts the upward sweep, whose end stops
                        // the search.
                        if(!keepBetweenVertical)
                        {
                            if(curPos == positionStart.X || curPos == positionEnd.X)
                            {
                                keepSearching = false;
                            }else
                            {
                                curPos++;
                            }
                        }else
                        {
                            if(curPos == positionStart.X || curPos == positionEnd.X)
                            {
                                keepBetweenVertical = false;
                                curPos = Math.Floor((positionStart.X + positionEnd.X) / 2);
                            }else
                            {
                                curPos--;
                            }
                        }
                    }

                } while (keepSearching);
            }

            if (result1)
            {
                Debug.WriteLine("found simple route");
            }
                return result1;
        }

        /// <summary>
        /// Thread body for one queued route. It renumbers the endpoint nets, then loops: on the
        /// first pass it tries findSimpleRoute; otherwise it floods and traces, widening the margin
        /// once from 10 to 30 if nothing is found, then traces again with start and end swapped and
        /// keeps the better result. Nets are restored in every case and EventFinished is posted,
        /// with an empty list after an exception.
        /// </summary>
        private void routerThread(object data)
        {
            routerData routerDataOriginal = data as routerData;
            routerData routerDataMod = null;
            try
            {
                bool firstSearchRouting = true;
                if (routerDataOriginal == null)
                {
                    throw new ArgumentException("data");
                }
                // From here on every exit must pass through finalizeRoutingNets; the catch block
                // does this while routerDataMod is still set.
                routerDataMod = prepareRoutingNets(routerDataOriginal);
                bool resultAchieved = false;
                bool secondSearchRouting = true;
                int minimumOversearch = 10;
                int minimumOversearch2 = 30;
                Stopwatch warTimer = new Stopwatch();
                List<GridPoint> routerResult = new List<GridPoint>();
                int minDirChanges = 0;
                int minPerimCountRsult = 0;
                int perimValueSum = 0;
                List<GridPoint> bestResult = null;
                bool routingFinished = false;
                GridPoint workStart = routerDataMod.Startpoint;
                GridPoint workEnd = routerDataMod.Endpoint;
                int netStart = routerDataMod.Net1, netDest = routerDataMod.Net2;
                string theNameOfThisThread = routerDataOriginal.ThreadName;
                string projectName = routerDataOriginal.ProjectName;
                // Left only by the break below once routingFinished is set, or by an exception;
                // each pass rebuilds the grid for the current start, end and margin.
                while (true)//Solange I
                {
                    warTimer.Reset();
                    warTimer.Start();
                    // Berechnungslogik innerhalb des Threads
                    // --> Umgebungsbereich definieren, rundum 10 dazu, aber innerhalb 0,0
                    GridPoint tmpStart = workStart;
                    GridPoint tmpEnd = workEnd;
                    int tmpMinX = Math.Min(tmpStart.X, tmpEnd.X);
                    int tmpMaxX = Math.Max(tmpStart.X, tmpEnd.X);
                    int tmpMinY = Math.Min(tmpStart.Y, tmpEnd.Y);
                    int tmpMaxY = Math.Max(tmpStart.Y, tmpEnd.Y);

                    // With margin 10, start (12,5) and end (20,5) give X 2..30 and Y 1..15: 5 - 10
                    // is not above 1, so it is clamped to 1. The far sides are never clamped.
                    tmpMinX = (tmpMinX - minimumOversearch > 1) ? tmpMinX - minimumOversearch : 1;
                    tmpMinY = (tmpMinY - minimumOversearch > 1) ? tmpMinY - minimumOversearch : 1;
                    tmpMaxX += minimumOversearch;
                    tmpMaxY += minimumOversearch;
                    Rect searchArea = new Rect(new Point(tmpMinX, tmpMinY), new Point(tmpMaxX, tmpMaxY));
                    // The grid is a DataTable addressed as Rows[y][x], holding a RoutingGridPoint
                    // or DBNull per cell; net segments are added using this pass's working nets.
                    DataTable work = _Project.GetRoutingGridPointsOfAllActivePorts(searchArea);
                    work = _Project.AddNetSegmentsToRouterData(work, netStart, netDest, searchArea);
                    bool simpleRouteFound = false;
                    // The simple route is tried only on the very first pass; when it succeeds,
                    // routingFinished is already set and the reverse pass is skipped.
                    if (firstSearchRouting)
                    {
                        firstSearchRouting = false;
                        List<GridPoint> tmpResultSimpleRoute;
                        simpleRouteFound = findSimpleRoute(tmpStart, tmpEnd, work, out tmpResultSimpleRoute);
                        if (simpleRouteFound)
                        {
                            routerResult = tmpResultSimpleRoute;
                            resultAchieved = true;
                            routingFinished = true;
                        }
                    }
                    if (!simpleRouteFound)
                    {
                        Direction directionStart = Direction.NotSet;
                        Direction directionStartPort = checkRoutingDirection(tmpStart);
                        RoutingOrientation workOrientation = routerDataOriginal.RoutingOrientation;
                        // Without a given orientation, a connector left sideways with the end on
                        // another row gets Vertical; a connector left upward or downward, or any
                        // route with equal rows, gets Horizontal; other cases stay NotSet. The
                        // orientation only chooses the neighbour order in findRoute.
                        if (workOrientation == RoutingOrientation.NotSet)
                        {
                            if (directionStartPort == Direction.Left || directionStartPort == Direction.Right)
                            {
                                if (tmpStart.Y != tmpEnd.Y)
                                {
                                    workOrientation = RoutingOrientation.Vertical;
                                }
                            }
                            if (directionStartPort == Direction.Top || directionStartPort == Direction.Bottom || tmpStart.Y == tmpEnd.Y)
                            {
                                workOrientation = RoutingOrientation.Horizontal;
                            }
                        }
                        // directionStart is always NotSet here, so the flood is seeded with the
                        // start cell itself. Either force flag lets the flood turn a cell with
                        // blockades on opposite sides into a permanent collision.
                        if (generateRoutingGridPoints(work, tmpStart, directionStart, tmpEnd, searchArea,
                                                      routerDataOriginal.ForceHorizontalEnd ||
                                                      routerDataOriginal.ForceHorizontalStart))
                        {
                            // A true result means the end cell holds a RoutingGridPoint. The trace
                            // begins with it and findRoute appends cells back toward the start, so
                            // the list runs from this pass's end to its start.
                            RoutingGridPoint reverseTrace = (RoutingGridPoint)work.Rows[tmpEnd.Y][tmpEnd.X];
                            routerResult.Add(reverseTrace.Gridpoint);
                            routerResult = findRoute(work, tmpStart, netStart, reverseTrace, netDest, workOrientation, routerResult, routerDataOriginal.ForceHorizontalStart, routerDataOriginal.ForceHorizontalEnd, 0);
                            // findRoute returns null when it gives up; from here on an empty list
                            // stands for no route.
                            if (routerResult == null) routerResult = new List<GridPoint>();
                        }
                    
                        // The first empty result widens the margin to 30 and repeats the forward
                        // pass. After that, an empty result is accepted as the answer of the pass,
                        // with a perimeter sum of 0.
                        if (secondSearchRouting && routerResult.Count == 0)
                        {
                            secondSearchRouting = false;
                            minimumOversearch = minimumOversearch2;
                        }
                        else
                        {
                            resultAchieved = true;
                            perimValueSum = 0;
                            // The perimeter sum is the tie-breaker between the forward and reverse
                            // results; cells that are DBNull in the grid add nothing.
                            foreach (GridPoint tmpPoint in routerResult)
                            {
                                RoutingGridPoint work2 = work.Rows[tmpPoint.Y][tmpPoint.X] as RoutingGridPoint;
                                if (work2 != null)
                                    perimValueSum += work2.PerimeterValue;

                            }
                        }
                    }
                    if (resultAchieved)
                    {
                        bool removeFinished = false;
                        int dirChanges = 0;
                        // RemoveUnusedGridPoints is repeated until it no longer shortens the list,
                        // and the connector checks keep the first and last step next to a port.
                        // dirChanges from the last call is the bend count compared below.
                        while ((routerResult.Count > 2) && !removeFinished)
                        {
                            bool startsAtPort = _Project.Get.ActiveConnector.AtGridPoint(routerResult[0]) != null;
                            bool endsAtPort = _Project.Get.ActiveConnector.AtGridPoint(routerResult[routerResult.Count - 1]) != null;
                            List<GridPoint> tmpResult = RemoveUnusedGridPoints(routerResult, startsAtPort, endsAtPort, out dirChanges);
                            removeFinished = tmpResult.Count == routerResult.Count;
                            routerResult = tmpResult;
                        }
                        if (routingFinished)
                        {
                            bestResult = new List<GridPoint>();
                            bestResult.AddRange(routerResult);
                        }
                        else if (bestResult == null)
                        {
                            bestResult = new List<GridPoint>();
                            bestResult.AddRange(routerResult);
                            // After the forward pass, start, end and nets are swapped and the loop
                            // runs once more from the old end; the forward result's bend count and
                            // perimeter sum are kept for the comparison.
                            workStart = routerDataMod.Endpoint;
                            workEnd = routerDataMod.Startpoint;
                            netStart = routerDataMod.Net2;
                            netDest = routerDataMod.Net1;
                            // routerResult is cleared in place; bestResult holds its own copy, so
                            // the forward result survives.
                            routerResult.Clear();
                            minDirChanges = dirChanges;
                            minPerimCountRsult = perimValueSum;
                        }
                        else
                        {
                            // Second completion: the loop ends after this whatever the reverse
                            // pass found, and an empty reverse result leaves the forward result in
                            // place.
                            routingFinished = true;
                            if (routerResult.Count > 0)
                            {
                                // The reverse-direction route wins if the first flood found none, with
                                // fewer bends, or with equal bends and a lower perimeter sum. It is stored
                                // reversed so that it still runs from the original start to the original end.
                                if (bestResult.Count == 0 || dirChanges < minDirChanges || (dirChanges == minDirChanges && perimValueSum < minPerimCountRsult))
                                {
                                    bestResult.Clear();
                                    for (var tmppp = routerResult.Count - 1; tmppp > -1; tmppp--)
                                    {
                                        bestResult.Add(routerResult[tmppp]);
                                    }
                                }
                            }
                        }
                        if (routingFinished)
                        {
                            break;
                        }
                    }
                }

                // Restores the project nets, then clears routerDataMod so the catch block does not
                // restore them a second time if a later step throws.
                finalizeRoutingNets(routerDataMod, routerDataOriginal);
                routerDataMod = null;
                _classThreadCounter--;
                
                if (EventFinished != null)
                {
                    // Posted rather than invoked, so listeners run on the context's thread;
                    // bestResult is not changed after this point.
                    _Context.Post(o => EventFinished(this, routerDataOriginal.RouteName, bestResult, routerDataOriginal.Startpoint, routerDataOriginal.Net1, routerDataOriginal.Endpoint,              routerDataOriginal.Net2), this);
                }
                // The stopwatch was reset at the top of the last loop pass, so the milliseconds
                // added here cover that pass and the finishing steps.
                warTimer.Stop();
                _routerUsedTime += warTimer.ElapsedMilliseconds;
            }catch(Exception ex)
            {
                // On failure, the nets are restored if preparation succeeded and was not yet
                // undone, and listeners still receive EventFinished with an empty point list,
                // provided the data could be cast.
                Log.Global.AddException(ex, true);
                if (routerDataMod != null)
                {
                    try
                    {
                        finalizeRoutingNets(routerDataMod, routerDataOriginal);
                    }catch(Exception ex2)
                    {
                        Log.Global.AddException(ex2, true);
                    }
                }
                if (routerDataOriginal != null && EventFinished != null)
                {
                    _Context.Post(o => EventFinished(this, routerDataOriginal.RouteName, new List<GridPoint>(), routerDataOriginal.Startpoint, routerDataOriginal.Net1, routerDataOriginal.Endpoint, routerDataOriginal.Net2), this);
                }
            }
            }


        #region /*path finder     algorithm*/
        /// <summary>
        /// Reduces a cell-by-cell path to its corner points and counts the bends. When a point
        /// leaves the row (or column) of the last kept point, the previous point is kept as a
        /// corner and the direction flips. Example: (0,0),(1,0),(2,0),(2,1),(2,2),(3,2) becomes
        /// (0,0),(2,0),(2,2),(3,2) with 2 bends. Two points are copied unchanged, fewer give an
        /// empty list, and an exception yields null.
        /// </summary>
        public List<GridPoint> RemoveUnusedGridPoints(List<GridPoint> routerPoints, bool firstFix, bool lastFix, out int dirChanges)
        {
            dirChanges = 0;
            try
            {
                List<GridPoint> result = new List<GridPoint>();
                if (routerPoints.Count > 2)
                {
                    result.Add(routerPoints[0]);
                    // The starting direction comes from the first step only; a first step that
                    // changes both X and Y counts as vertical.
                    bool isHorizontal = routerPoints[0].Y == routerPoints[1].Y;

                    for (int i = 1; i < routerPoints.Count; i++)
                    {
                        if (isHorizontal)
                        {
                            // The comparison is with the last kept point, not the previous point,
                            // so a straight run keeps none of its intermediate points.
                            if (routerPoints[i].Y != result[result.Count - 1].Y)
                            {
                                result.Add(routerPoints[i - 1]);
                                isHorizontal = false;
                                dirChanges++;
                            }
                        }
                        else
                        {
                            if (routerPoints[i].X != result[result.Count - 1].X)
                            {
                                result.Add(routerPoints[i - 1]);
                                isHorizontal = true;
                                dirChanges++;
                            }
                        }
                    }
                    result.Add(routerPoints[routerPoints.Count - 1]);

                    // With firstFix, the cell right after the first point is put back at index 1;
                    // in the example this reinserts (1,0), so the route leaves the connector with
                    // its original first step.
                    if (firstFix && !result.Contains(routerPoints[1]))
                    {
                        result.Insert(1, routerPoints[1]);
                    }
                    // lastFix does the same for the cell before the last point, inserting it just
                    // before the final point.
                    if (lastFix && !result.Contains(routerPoints[routerPoints.Count - 2]))
                    {
                        result.Insert(result.Count - 1, routerPoints[routerPoints.Count - 2]);
                    }
                }
                else
                {
                    if (routerPoints.Count == 2)
                    {
                        result.AddRange(routerPoints);
                    }
                }
                return result;
            }catch(Exception ex)
            {
                Log.Global.AddException(ex, true);
            }
            return null;
        }
        #endregion

        #region /*grid-routing algorithm*/
        /// <summary>
        /// Prepares a grid for another flood: cells marked KeepAtReroute become collisions, cells
        /// marked EraseOnlyValue keep their object but lose ValueSet, and every other occupied cell
        /// is set to null. DBNull cells are left alone.
        /// </summary>
        private void deletePreviousRoutePoints(DataTable work)
        {
            foreach (DataRow row in work.Rows)
            {
                for (int i = 0; i < row.Table.Columns.Count; i++)
                {
                    if (row[i] != DBNull.Value)
                    {
                        if (((RoutingGridPoint)row[i]).KeepAtReroute)
                        {
                            ((RoutingGridPoint)row[i]).Collision = true;
                        }
                        else
                        {
                            if (((RoutingGridPoint)row[i]).EraseOnlyValue)
                            {
                                ((RoutingGridPoint)row[i]).ValueSet = false;
                            }
                            else
                            {
                                row[i] = null;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Breadth-first wave from the start: each reachable free cell inside searchArea gets a
        /// Value one higher than the cell it was reached from, so findRoute can walk the values
        /// down from the end. The wave runs until no new cells are reached, not only until the end
        /// is hit; the return value tells whether the end was reached.
        /// </summary>
        private bool generateRoutingGridPoints(DataTable work, GridPoint startpoint, Direction direction, GridPoint endpoint, Rect searchArea, bool routePointBlockingAllowed)
        {
            bool result = false;
            List<RoutingGridPoint> generateItems = new List<RoutingGridPoint>();
            List<RoutingGridPoint> nextList = new List<RoutingGridPoint>();

            // Am Start den Wert sichern
            if (work.Rows[startpoint.Y][startpoint.X] == DBNull.Value)
            {
                RoutingGridPoint tmp = new RoutingGridPoint(0, startpoint.X, startpoint.Y);
                generateItems.Add(tmp);
                work.Rows[startpoint.Y][startpoint.X] = tmp;
            }
            else
            {
                ((RoutingGridPoint)work.Rows[startpoint.Y][startpoint.X]).Value = 0;
                // NotSet, the only value routerThread passes, seeds the wave with the existing
                // start cell itself; the other directions seed the neighbouring cell with value 1,
                // and DoNotUse throws.
                if (direction == Direction.Left)
                {
                    generateItems.Add(new RoutingGridPoint(1, startpoint.X - 1, startpoint.Y));
                }
                else if (direction == Direction.Right)
                {
                    generateItems.Add(new RoutingGridPoint(1, startpoint.X + 1, startpoint.Y));
                }
                else if (direction == Direction.Top)
                {
                    generateItems.Add(new RoutingGridPoint(1, startpoint.X, startpoint.Y - 1));
                }
                else if (direction == Direction.Bottom)
                {
                    generateItems.Add(new RoutingGridPoint(1, startpoint.X, startpoint.Y + 1));
                }
                else if (direction == Direction.NotSet)
                {
                    generateItems.Add((RoutingGridPoint)work.Rows[startpoint.Y][startpoint.X]);
                }
                else
                {
                    throw new ArgumentOutOfRangeException("direction");
                }
                // The seed is written into the table if its cell is empty; otherwise the existing
                // cell takes the seed's value.
                if (work.Rows[generateItems[0].Gridpoint.Y][generateItems[0].Gridpoint.X] == DBNull.Value)
                {
                    work.Rows[generateItems[0].Gridpoint.Y][generateItems[0].Gridpoint.X] = generateItems[0];
                }
                else
                {
                    ((RoutingGridPoint)work.Rows[generateItems[0].Gridpoint.Y][generateItems[0].Gridpoint.X]).Value = generateItems[0].Value;
                }
            }
            // When the seed already is the end, no wave runs and the result is true.
            if (generateItems[0].Gridpoint != endpoint)
            {
                bool keepGenerateGridpoints = true;
                // Neighbour offsets in the order top, right, bottom, left; index i also addresses
                // smallBlockades and smallBlockadesFree.
                int[] xSearch = { 0, 1, 0, -1 }; //Top, Right, Bottom, Left 
                int[] ySearch = { -1, 0, 1, 0 };
                while (keepGenerateGridpoints)
                {
                    foreach (RoutingGridPoint tmp in generateItems)
                    {
                        // Neighbours get one more than the current cell: a cell with 3 gives its
                        // free neighbours 4.
                        byte value = tmp.Value;
                        value++;
                        bool[] smallBlockades = new bool[4] {false, false, false,false};
                        bool[] smallBlockadesFree = new bool[4] { false, false, false, false };
                        List<RoutingGridPoint> nextRoutingPoints = new List<RoutingGridPoint>();
                        for (int i = 0; i < 4; i++)
                        {
                            int x = tmp.Gridpoint.X + xSearch[i];
                            int y = tmp.Gridpoint.Y + ySearch[i];
                            // searchArea bounds are inclusive on all four sides.
                            if (x >= searchArea.Left && x <= searchArea.Right && y >= searchArea.Top && y <= searchArea.Bottom)
                            {
                                // An empty neighbour is created with the value. An existing free
                                // cell without a value receives it. The end cell may also be
                                // entered from the left or right while occupied, which marks it
                                // reachable. A collision cell with no nets counts as a small
                                // blockade on that side.
                                if (work.Rows[y][x] == DBNull.Value)
                                {
                                    RoutingGridPoint newRoutingPoint = new RoutingGridPoint(value, x, y);
                                    smallBlockadesFree[i] = true;
                                    newRoutingPoint.Collision = false;
                                    if (newRoutingPoint.Gridpoint == endpoint)
                                    {
                                        result = true;
                                    }
                                    nextRoutingPoints.Add(newRoutingPoint);
                                    work.Rows[newRoutingPoint.Gridpoint.Y][newRoutingPoint.Gridpoint.X] = newRoutingPoint;
                                } else
                                if(((RoutingGridPoint)work.Rows[y][x]).Collision == false && ((RoutingGridPoint)work.Rows[y][x]).ValueSet == false)
                                {
                                    ((RoutingGridPoint)work.Rows[y][x]).Value = value;
                                    smallBlockadesFree[i] = true;
                                    nextRoutingPoints.Add((RoutingGridPoint)work.Rows[y][x]);
                                    if (((RoutingGridPoint)work.Rows[y][x]).Gridpoint == endpoint)
                                    {
                                        result = true;
                                    }
                                }
                                else
                                    if (((RoutingGridPoint)work.Rows[y][x]).Gridpoint == endpoint && ySearch[i] == 0)
                                    {
                                        // An occupied end cell keeps a value it already has, but
                                        // entering it from the side still makes the result true.
                                        if (!((RoutingGridPoint)work.Rows[y][x]).ValueSet)
                                        {
                                            ((RoutingGridPoint)work.Rows[y][x]).Value = value;
                                            smallBlockadesFree[i] = true;
                                        }
                                        result = true;// Endpunkt erreichbar
                                    }
                                    else
                                        if (((RoutingGridPoint)work.Rows[y][x]).Collision && ((RoutingGridPoint)work.Rows[y][x]).Nets.Count == 0)
                                        {
                                            smallBlockades[i] = true;//SmallBlockades
                                        }
                                
                                
                            }
                    
                        }
                    
                        // FirstOrDefault yields 0 when no net is below -1, and a net it finds
                        // cannot be 0, so this holds for cells whose nets include none below -1.
                        // The working ids from prepareRoutingNets are complements, -1 or lower,
                        // and any of them below -1 excludes the cell.
                        if (tmp.Nets.Count > 0 && tmp.Nets.FirstOrDefault(net => net < -1) == 0)
                        {
                            //Gegenüberliegende SmallBlockades = echte Blockaden
                            if ((smallBlockades[0] && smallBlockades[2]) || (smallBlockades[1] && smallBlockades[3]))
                            {
                                // Only with a force flag set: the cell becomes a permanent
                                // collision with Value 255, marked KeepAtReroute. Its free
                                // neighbours are reset to value 0 with ValueSet cleared so other
                                // wave cells can reach them, and the continue keeps those
                                // neighbours out of the next frontier.
                                if (routePointBlockingAllowed)
                                {
                                    tmp.Collision = true;
                                    tmp.KeepAtReroute = true;
                                    tmp.Value = 255;
                                    for (int i = 0; i < 4; i++)
                                    {
                                        //Gegenüber-Punkt von RoutePunkt freigeben, wenn Blockade
                                        if (smallBlockadesFree[i])
                                        {
                                            var xSearchTest = tmp.Gridpoint.X + xSearch[i];
                                            var ySearchTest = tmp.Gridpoint.Y + ySearch[i];
                                            ((RoutingGridPoint)work.Rows[ySearchTest][xSearchTest]).Value = 0;
                                            ((RoutingGridPoint)work.Rows[ySearchTest][xSearchTest]).ValueSet = false;
                                        }
                                    } 
                                    continue;                                   
                                }
                            }
                        }
                        nextList.AddRange(nextRoutingPoints);
                    } //endforeach
                    // Cells found in this round become the next round's frontier; an empty
                    // frontier ends the wave.
                    generateItems.Clear();
                    generateItems.AddRange(nextList);
                    nextList.Clear();
                    if (generateItems.Count == 0)
                    {
                        keepGenerateGridpoints = false;
                    }
                }
            }
            else
            {                
                result = true;
            }
            return result;
        }


        /// <summary>
        /// Walks back from reverseTrace to startpoint, each time stepping to a neighbour whose
        /// Value is one lower and appending it to finalRoute. Returns the list, or null when it
        /// gets stuck, passes a limit, or an error message is set. It branches recursively at
        /// target-net cells and at a second net-carrying candidate, and returns the first branch
        /// that completes. recursiveCntr counts the depth of these branches against MaxRecursions.
        /// </summary>
        private List<GridPoint> findRoute(DataTable work, GridPoint startpoint, int startNet, RoutingGridPoint reverseTrace, int targetNet, RoutingOrientation recommendedOrientation, List<GridPoint> finalRoute, bool forceHorizontalStart, bool forceHorizontalEnd, int recursiveCntr)
        {
            int[] xSearch = { 0, 1, 0, -1 };//Top, Right, Bottom, Left
            int[] ySearch = { -1, 0, 1, 0 };//Top, Right, Bottom, Left
            int[] xSearchHOR = { 0, 0, 1, -1 };//Top, Bottom, Right, Left
            int[] ySearchHOR = { -1, 1, 0, 0 };//Top, Bottom, Right, Left
            int[] xSearchVER = { 1, -1, 0, 0 };//Right, Left, Top, Bottom
            int[] ySearchVER = { 0, 0, -1, 1 };//Right, Left, Top, Bottom
            // The orientation only sets the order in which neighbours are tried: Horizontal tries
            // top and bottom before right and left, Vertical tries right and left before top and
            // bottom, and NotSet uses top, right, bottom, left. Plain candidates overwrite each
            // other, so this order decides which one wins.
            if(recommendedOrientation == RoutingOrientation.Horizontal)
            {
                xSearch = xSearchHOR;
                ySearch = ySearchHOR;
            }else if(recommendedOrientation == RoutingOrientation.Vertical)
            {
                xSearch = xSearchVER;
                ySearch = ySearchVER;
            }
            bool keepFinding = true;
            bool toggle = false;
            List<GridPoint> pointsToRemove = new List<GridPoint>();
            // Each call increments its own copy and passes it on, so sibling branches share a
            // depth; the counter measures depth, not the total number of calls.
            recursiveCntr++;
            if (recursiveCntr >= MaxRecursions)/*Abbruch: Endlosschleife überlaufen */
            {
                _routingErrorMessage = "Router in Endlos-Schleife (recursiveCntr = " + recursiveCntr + "); maxRecursions: " + MaxRecursions;
                System.Console.WriteLine("_routingErrorMessage: " + _routingErrorMessage);
                return null;
            }
            while (keepFinding)
            {
                // The length check only sets the message; the check below then returns null. The
                // message is an instance field, so once set it also ends every later findRoute
                // call until StartNextRouter clears it.
                if (finalRoute.Count > _maxPointsInRoute)
                {
                    _routingErrorMessage = "Router ist in Endlos-Schleife gegangen (forceHorizontalStart)";
                }
                if (_routingErrorMessage != string.Empty)
                {
                    return null;
                }
                RoutingGridPoint newRouteAdd = null;

                // The wanted neighbour value is one below the current cell, so 7 wants 6; after a
                // failed round the current value is raised by 2, so it then wants 8.
                byte searchV = reverseTrace.Value;
                searchV--;
                for (int i = 0; i < 4; i++)
                {
                    int x = reverseTrace.Gridpoint.X + xSearch[i];
                    int y = reverseTrace.Gridpoint.Y + ySearch[i];
                    // Row 0 and column 0 are never entered, and the table size, not the search
                    // area, bounds the trace.
                    if (x >= 1 && x < work.Columns.Count && y >= 1 && y < work.Rows.Count)
                    {
                        if (work.Rows[y][x] != DBNull.Value)
                        {
                            RoutingGridPoint tmpPoint = (RoutingGridPoint)work.Rows[y][x];

                            // Cells cut out of the route after a loop was detected are never
                            // entered again in this call.
                            if (pointsToRemove.Contains(tmpPoint.Gridpoint))
                            {
                                continue;
                            }
                            if (tmpPoint.Value == searchV)
                            {
                                // A cell qualifies if it has no collision or belongs to the start
                                // net, whose segments may be used to finish.
                                if (!tmpPoint.Collision || (startNet != -1 && tmpPoint.Nets.Contains(startNet)))
                                {

                                    //StartRoute
                                    //Endpunkt gefunden und kein anderer dari im Route
                                   if(targetNet != -1 && tmpPoint.Nets.Contains(targetNet) && tmpPoint.Gridpoint != startpoint)
                                   {
                                       // A target-net cell other than the start restarts the trace
                                       // from that cell, with a new list holding only it, so the
                                       // route can begin anywhere on the target net. This is
                                       // skipped while toggle is set, and a failed restart just
                                       // moves on to the next neighbour.
                                       if (toggle)
                                       {
                                           continue;
                                       }

                                       List<GridPoint> subTrace = new List<GridPoint>();
                                       subTrace.Add(tmpPoint.Gridpoint);
                                       List<GridPoint> result3 = findRoute(work, startpoint, startNet, tmpPoint, targetNet, recommendedOrientation, subTrace, false, forceHorizontalEnd, recursiveCntr);
                                       if (result3 != null)
                                       {
                                           return result3;
                                       }
                                       continue;
                                   }
                                   // Reaching a start-net cell ends the trace there, unless it is
                                   // an active-port collision entered vertically.
                                   if (startNet != -1 && tmpPoint.Nets.Contains(startNet))
                                   {
                                       if (!tmpPoint.CollisionWithActivePort || ySearch[i] == 0)
                                       {
                                           newRouteAdd = tmpPoint;
                                           keepFinding = false;
                                           break;
                                       }
                                   }
                                   // An existing candidate wins over this cell if its perimeter
                                   // value is lower or it carries fewer nets.
                                   if (newRouteAdd != null && (newRouteAdd.PerimeterValue < tmpPoint.PerimeterValue || newRouteAdd.Nets.Count < tmpPoint.Nets.Count))
                                   {
                                       continue;
                                   }
                                   // Between two cells that carry nets, the step is refused if
                                   // they share any net other than the start and target nets. The
                                   // first acceptable such cell becomes the candidate; a further
                                   // one is tried in a recursive branch on a copy of the route,
                                   // and that branch's success is returned directly.
                                   if (reverseTrace.Nets.Count > 0 && tmpPoint.Nets.Count > 0)
                                   {
                                       bool addPoint = true;
                                       foreach (int key in reverseTrace.Nets)
                                       {
                                           if (tmpPoint.Nets.Contains(key) && key != startNet && key != targetNet)
                                           {
                                               addPoint = false;
                                           }

                                       }
                                       if (!addPoint)
                                       {
                                           continue;
                                       }
                                       else
                                       {// Routingpunkt oder Ziel erreicht
                                           if (newRouteAdd == null)
                                           {
                                               newRouteAdd = tmpPoint;
                                               continue;
                                           }
                                           //struct of the path
                                           GridPoint[] finalRouteCopy = new GridPoint[finalRoute.Count];
                                           finalRoute.CopyTo(finalRouteCopy);
                                           List<GridPoint> finalRoute3 = new List<GridPoint>(finalRouteCopy);
                                           finalRoute3.Add(tmpPoint.Gridpoint);
                                           List<GridPoint> result3 = findRoute(work, startpoint, startNet, tmpPoint, targetNet, recommendedOrientation, finalRoute3, false, forceHorizontalEnd, recursiveCntr);
                                           if (result3 != null)
                                           {
                                               return result3;
                                           }
                                           continue;
                                       }
                                   }
                                   // With forceHorizontalEnd, this path does not enter the start
                                   // point vertically.
                                   if (tmpPoint.Gridpoint == startpoint && ySearch[i] != 0 && forceHorizontalEnd)
                                   {
                                       continue;
                                   }
                               
                                    // A plain cell replaces the candidate, so a later neighbour in
                                    // the order wins. A horizontal step while forceHorizontalStart
                                    // is set is taken at once and clears the flag, so the flag
                                    // matters only until one horizontal step has been taken.
                                    newRouteAdd = tmpPoint;
                                    if (forceHorizontalStart && ySearch[i] == 0)
                                    {
                                        forceHorizontalStart = false;
                                        break;
                                    }
                                    continue;
                                }
                            }
                            // Reached when the neighbour has the wrong value or is blocked: the
                            // start point itself is accepted whatever its value, unless
                            // forceHorizontalEnd requires a horizontal step and this one is
                            // vertical.
                            if (tmpPoint.Gridpoint == startpoint)
                            {
                                if (ySearch[i] == 0 || !forceHorizontalEnd)
                                {
                                    newRouteAdd = tmpPoint;
                                    keepFinding = false;
                                    break;
                                }
                            }
                        }
                    }

                } //Ende_foreach I

                if (newRouteAdd != null)

                {
                    // A successful step after a raised round lowers the current cell's value by 2
                    // again before moving on, undoing the raise.
                    if (toggle)
                    {
                        toggle = false;
                        if (reverseTrace.Value != 0)
                        {
                            reverseTrace.Value -= 2;
                        }
                    }
                    reverseTrace = newRouteAdd;
                    // Stepping onto a cell already in the route closes a loop, so the route is cut
                    // back to that cell and the removed cells go into pointsToRemove. With route
                    // A,B,C,D and new cell B, the list becomes A,B, and C and D are blocked for
                    // this call.
                    if (finalRoute.Contains(reverseTrace.Gridpoint))
                    {
                        for (int i = finalRoute.Count - 1; i > -1; i--)
                        {
                            GridPoint removePoint = finalRoute[i];
                            finalRoute.RemoveAt(i);
                            if (removePoint == reverseTrace.Gridpoint)
                            {
                                break;
                            }
                            else
                            {
                                pointsToRemove.Add(removePoint);
                            }
                        }
                    }
                    finalRoute.Add(reverseTrace.Gridpoint);
                    if (reverseTrace.Gridpoint == startpoint)
                    {
                        keepFinding = false;
                    }

                }
                else
                {
                    // No neighbour qualified. The first time, the current value is raised by 2 and
                    // the round is repeated with toggle set, which lets the trace step to a
                    // neighbour one value above; a second failure in a row gives up with null.
                    if (toggle)
                    {
                        return null;
                    }
                    else
                    {
                        reverseTrace.Value += 2;
                        toggle = true;
                    }
                }
            } //Ende_While I
            return finalRoute;
        }

        #endregion
        #endregion

        #region enums

        /// <summary>
        /// checkRoutingDirection returns Top, Bottom, Left or Right for the free side of a
        /// connector and NotSet otherwise; generateRoutingGridPoints throws for DoNotUse.
        /// </summary>
        private enum Direction {Top, Bottom, Left, Right, NotSet, DoNotUse};
       

        /// <summary>
        /// Given to AddRoute and stored per route. When NotSet, routerThread derives Horizontal or
        /// Vertical from the start connector's free side and the rows of start and end. findRoute
        /// uses the result only for its neighbour order.
        /// </summary>
        public enum RoutingOrientation
        {
            Horizontal,
            Vertical,
            NotSet
        }
        #endregion

    }
}
