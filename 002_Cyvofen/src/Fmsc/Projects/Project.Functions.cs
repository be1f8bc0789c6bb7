/*
 * Part of the Project class that draws crossing points onto printed pages and works out how many
 * pages a print needs. It also builds the grid tables a router reads, hands out free numeric
 * addresses, restores runtime state after project data has been loaded, and lays out the
 * connectors of a combination. Each method that touches a table of _pProjectDataSet brackets the
 * access with ProjectGet.GetLock and ProjectGet.ReleaseLock inside try/finally, so the lock is
 * released even when the body throws. GetRoutingGridPointsOfAllActivePorts creates a table sized
 * to a search area, and AddNetSegmentsToRouterData then writes net segments into that same table,
 * so both calls need the same searchArea. printCalculatePages depends on GetMax_X_Y_PosObjects for
 * the pixel extent of the drawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Core.Interfaces;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Cyvofen.Core.Graphic;
using Cyvofen.Fmsc.BaseObjects;
using System.Data;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Passive;
using System.Windows;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Undo;
using Cyvofen.Fmsc.Projects.Get;
using System.Configuration;
using Cyvofen.Core.Interfaces.Enums;

namespace Cyvofen.Fmsc.Projects
{
    public abstract partial class Project : iProject
    {
        #region public functions
        /// <summary>
        /// Draws every crossing point that lies on the page at (pagesRow, pagesColumn), with
        /// coordinates made relative to that page's top-left corner. Page bounds are in grid units
        /// and drawing is in pixels.
        /// </summary>
        private void  printActiveNetSegmentCrossingPoints(IPrintDrawingContext print, int pagesRow, int pagesColumn)
        {
            Pen crossingPointpen = _Layout.PenWithRatio(Cyvofen.Fmsc.BaseObjects.BaseLayout.PenWithRatioStatus.CrossingPointBorder, this.FieldSize.Height);
            SolidColorBrush crossingPointBrush = new SolidColorBrush(_Layout.GetColor("Cyvofen_Id_Layout_NetSegmentCrossingPoint", "CrossingPoint-Fill"));
            // A frozen brush is immutable in WPF, so the one instance can be shared by every
            // DrawEllipse call in the loop.
            crossingPointBrush.Freeze();
            double diameterCrossingPoint = _Layout.GetRatio("Cyvofen_Id_Layout_NetSegmentCrossingPoint", "CrossingPointRatio-Diameter")*this.FieldSize.Width;//Anzeige von FieldSize
            Size sizeCrossingPoint = new Size(diameterCrossingPoint, diameterCrossingPoint);
            // Grid offset of the page's left and top edges. For example, column 2 with 40 grids
            // per page starts at grid 80.
            int ColumnWidthToPrint = pagesColumn * CurrentPageWidthGrids;
            int RowHeightToPrint = pagesRow * CurrentPageHeightGrids;
            Rect printBounds = new Rect(ColumnWidthToPrint, RowHeightToPrint, CurrentPageWidthGrids, CurrentPageHeightGrids);
            foreach (var crossingPoint in _CrossingPoints)
            {
                // Each crossing point is treated as a one-grid square, so any overlap with the
                // page rectangle selects it.
                if (printBounds.IntersectsWith(new Rect(crossingPoint.X, crossingPoint.Y, 1, 1)))
                {
                    // Grid coordinates are 1-based, so X-1 gives the cell's left pixel edge and
                    // half a field is added to reach the cell centre. With X = 3 and a field width
                    // of 20, that is 2*20 + 10 = 50.
                    Point pixelPos = new Point((crossingPoint.X - 1) * _FieldSize.Width + _FieldSize.Width / 2,
                        (crossingPoint.Y - 1) * _FieldSize.Height + _FieldSize.Height / 2);
                    // Shifts the centre into page-local pixels by subtracting the page's grid
                    // offset converted to pixels.
                    pixelPos.X = pixelPos.X - ColumnWidthToPrint * _FieldSize.Width;
                    pixelPos.Y = pixelPos.Y - RowHeightToPrint * _FieldSize.Height;

                    print.DrawEllipse(crossingPointBrush, crossingPointpen, pixelPos,
                                  sizeCrossingPoint.Width / 2, sizeCrossingPoint.Height / 2);
                }
            }
        }
        /// <summary>
        /// Returns how many pages across and down are needed to cover the furthest port or net
        /// segment. Both values are never less than 1.
        /// </summary>
        public void printCalculatePages(out int pageRows, out int pageColumns)
        {
            // Pixel position of the bottom-right extent of all objects. Dividing by the page size
            // in pixels gives a page count, for example ceil(2500 / (40 * 20)) = ceil(3.125) = 4
            // columns.
            Point last_Pos = this.GetMax_X_Y_PosObjects();
            // Calculate our first page dimensions
            pageColumns = (int)(Math.Ceiling(last_Pos.X / (this.CurrentPageWidthGrids * this._FieldSize.Width)));
            pageRows = (int)(Math.Ceiling(last_Pos.Y / (this.CurrentPageHeightGrids * this._FieldSize.Height)));
            // An empty project can produce 0 here, so the minimum is raised to one page in each
            // direction.
            pageColumns = Math.Max(1, pageColumns);
            pageRows = Math.Max(1, pageRows);
        }
        /// <summary>
        /// Get a Table with all could be occupied Grid's add the calculated rechteck from active_Ports to the base-table°
        /// </summary>
        /// <param name="searchArea"></param>
        /// <returns></returns>
        public DataTable GetRoutingGridPointsOfAllActivePorts(Rect searchArea)
        {
            // One array per active port: index 0 is the port's own rectangle and indexes 1 to
            // padding are that rectangle grown outward by one grid per step.
            List<Rect[]> allAllowedRechts = new List<Rect[]>();//die erlaubten Rechtecke
            // Number of rings around each port. With 3, each array has 4 rectangles and the
            // perimeter values written below run from 4 down to 1.
            int padding = 3;//der abstand von außen
            // The lock covers only the read of ActivePorts. Building the table afterwards uses
            // only the collected rectangles.
            ProjectGet.GetLock(this._pProjectDataSet.ActivePorts);
            try
            {
                foreach (var rw in this._pProjectDataSet.ActivePorts)// get all allowed rects from active Ports 
                {
                    // For a port at (10,5) sized 4x2, ring 1 is (9,4) sized 6x4 and ring 3 is
                    // (7,2) sized 10x8.
                    Rect[] rect = new Rect[padding + 1];
                    rect[0] = new Rect(rw.X, rw.Y, rw.WIDTH, rw.HEIGHT);
                    for (int i = 1; i <= padding; i++)
                    {
                        Rect rct = new Rect(rw.X - i, rw.Y - i, rw.WIDTH + (i * 2), rw.HEIGHT + (i * 2));
                        rect[i] = rct;
                    }
                    // A port is kept when its outermost ring touches the search area, so rings
                    // reaching into the area count even when the port itself lies outside it.
                    if (rect[padding].IntersectsWith(searchArea))
                    {
                        allAllowedRechts.Add(rect);
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(this._pProjectDataSet.ActivePorts);
            }
            DataTable result = new DataTable();
            // The table gets one column per grid X from 0 up to the right edge of the search area,
            // so a grid point can be used directly as a column index. Columns are reached only by
            // index, so their names do not matter.
            while (result.Columns.Count < searchArea.BottomRight.X + 1)
            {
                result.Columns.Add("", typeof(object));
            }
            // Rows are added the same way, so row index equals grid Y. Index 0 stays unused
            // because cells with X or Y below 1 are skipped.
            while (result.Rows.Count < searchArea.BottomRight.Y + 1)
            {
                result.Rows.Add(result.NewRow());
            }
            //& wert zum setzen der ports
            foreach (var rwweite in allAllowedRechts)
            {
                // Starts at the array length (4 with padding 3) and drops by one per ring, so
                // cells nearer the port get the higher perimeter value.
                int value = rwweite.Count();//perimeter value                  
                bool fix = true;//kennzeichnet die Umrandung
                for (int i = 0; i < rwweite.Count(); i++)
                {
                    // Top edge of rectangle i. Only the outlines of the rectangles are written,
                    // never their interiors.
                    for (int w = 0; w < rwweite[i].Width; w++)
                    {
                        RoutingGridPoint cellToAdd = new RoutingGridPoint(rwweite[i].X + w, rwweite[i].Y);
                        // Cells outside the 1-based grid or beyond the table's size are skipped,
                        // so rings that extend past the table edges are clipped instead of
                        // throwing.
                        if (cellToAdd.Gridpoint.X >= 1 && cellToAdd.Gridpoint.Y >= 1)
                        {
                            if (result.Rows.Count > cellToAdd.Gridpoint.Y)
                            {
                                if (result.Columns.Count > cellToAdd.Gridpoint.X)
                                {
                                    cellToAdd.PerimeterValue = value;
                                    cellToAdd.CollisionOriginal = fix;
                                    cellToAdd.CollisionWithActivePort = fix;
                                    cellToAdd.KeepAtReroute = fix;
                                    cellToAdd.EraseOnlyValue = !fix;
                                    // An empty cell holds DBNull. The first writer stores its own
                                    // RoutingGridPoint there.
                                    if (result.Rows[cellToAdd.Gridpoint.Y][cellToAdd.Gridpoint.X] == DBNull.Value)
                                    {
                                        result.Rows[cellToAdd.Gridpoint.Y][cellToAdd.Gridpoint.X] = cellToAdd;
                                    }
                                    else
                                    {
                                        // The cell already belongs to another outline, from this
                                        // port or another one. A fixed ring overwrites the value
                                        // and every flag. A non-fixed ring only raises
                                        // PerimeterValue when its value is higher and leaves the
                                        // collision flags alone.
                                        RoutingGridPoint chanData = (RoutingGridPoint)result.Rows[cellToAdd.Gridpoint.Y][cellToAdd.Gridpoint.X];
                                        if (fix)                                      
                                        {
                                            chanData.PerimeterValue = value;
                                            chanData.CollisionOriginal = fix;
                                            chanData.CollisionWithActivePort = fix;
                                            chanData.KeepAtReroute = fix;
                                            chanData.EraseOnlyValue = !fix;
                                        }
                                        else if (chanData.PerimeterValue < value)
                                        {
                                            chanData.PerimeterValue = value;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Left edge of rectangle i, written with the same rules as the top edge.
                    for (int h = 0; h < rwweite[i].Height; h++)
                    {
                        RoutingGridPoint cellToAdd = new RoutingGridPoint(rwweite[i].X, rwweite[i].Y + h);
                        if (cellToAdd.Gridpoint.X >= 1 && cellToAdd.Gridpoint.Y >= 1)
                        {
                            if (result.Rows.Count > cellToAdd.Gridpoint.Y)
                            {
                                if (result.Columns.Count > cellToAdd.Gridpoint.X)
                                {
                                    cellToAdd.PerimeterValue = value;
                                    cellToAdd.CollisionOriginal = fix;
                                    cellToAdd.CollisionWithActivePort = fix;
                                    cellToAdd.KeepAtReroute = fix;
                                    cellToAdd.EraseOnlyValue = !fix;
                                    if (result.Rows[cellToAdd.Gridpoint.Y][cellToAdd.Gridpoint.X] == DBNull.Value)
                                    {
                                        result.Rows[cellToAdd.Gridpoint.Y][cellToAdd.Gridpoint.X] = cellToAdd;
                                    }
                                    else
                                    {
                                        RoutingGridPoint chanData = (RoutingGridPoint)result.Rows[cellToAdd.Gridpoint.Y][cellToAdd.Gridpoint.X];
                                        if (fix)
                                        {
                                            chanData.PerimeterValue = value;
                                            chanData.CollisionOriginal = fix;
                                            chanData.CollisionWithActivePort = fix;
                                            chanData.KeepAtReroute = fix;
                                            chanData.EraseOnlyValue = !fix;
                                        }
                                        else if (chanData.PerimeterValue < value)
                                        {
                                            chanData.PerimeterValue = value;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Bottom edge, at Y + Height - 1. Corners are visited by two edges, and the
                    // second visit goes through the existing-cell branch.
                    for (int w = 0; w < rwweite[i].Width; w++)
                    {
                        //Bottom
                        RoutingGridPoint cellToAdd = new RoutingGridPoint(rwweite[i].X + w, rwweite[i].Y + rwweite[i].Height - 1);
                        if (cellToAdd.Gridpoint.X >= 1 && cellToAdd.Gridpoint.Y >= 1)
                        {
                            if (result.Rows.Count > cellToAdd.Gridpoint.Y)
                            {
                                if (result.Columns.Count > cellToAdd.Gridpoint.X)
                                {
                                    cellToAdd.PerimeterValue = value;
                                    cellToAdd.CollisionOriginal = fix;
                                    cellToAdd.CollisionWithActivePort = fix;
                                    cellToAdd.KeepAtReroute = fix;
                                    cellToAdd.EraseOnlyValue = !fix;
                                    if (result.Rows[cellToAdd.Gridpoint.Y][cellToAdd.Gridpoint.X] == DBNull.Value)
                                    {
                                        result.Rows[cellToAdd.Gridpoint.Y][cellToAdd.Gridpoint.X] = cellToAdd;
                                    }
                                    else
                                    {
                                        RoutingGridPoint chanData = (RoutingGridPoint)result.Rows[cellToAdd.Gridpoint.Y][cellToAdd.Gridpoint.X];
                                        if (fix)
                                        {
                                            chanData.PerimeterValue = value;
                                            chanData.CollisionOriginal = fix;
                                            chanData.CollisionWithActivePort = fix;
                                            chanData.KeepAtReroute = fix;
                                            chanData.EraseOnlyValue = !fix;
                                        }
                                        else if (chanData.PerimeterValue < value)
                                        {
                                            chanData.PerimeterValue = value;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Right edge, at X + Width - 1, with the same merge rules.
                    for (int h = 0; h < rwweite[i].Height; h++)
                    {//right
                        RoutingGridPoint cellToAdd = new RoutingGridPoint(rwweite[i].X + rwweite[i].Width - 1, rwweite[i].Y + h);
                        if (cellToAdd.Gridpoint.X >= 1 && cellToAdd.Gridpoint.Y >= 1)
                        {
                            if (result.Rows.Count > cellToAdd.Gridpoint.Y)
                            {
                                if (result.Columns.Count > cellToAdd.Gridpoint.X)
                                {
                                    cellToAdd.PerimeterValue = value;
                                    cellToAdd.CollisionOriginal = fix;
                                    cellToAdd.CollisionWithActivePort = fix;
                                    cellToAdd.KeepAtReroute = fix;
                                    cellToAdd.EraseOnlyValue = !fix;
                                    if (result.Rows[cellToAdd.Gridpoint.Y][cellToAdd.Gridpoint.X] == DBNull.Value)
                                    {
                                        result.Rows[cellToAdd.Gridpoint.Y][cellToAdd.Gridpoint.X] = cellToAdd;
                                    }
                                    else
                                    {
                                        RoutingGridPoint chanData = (RoutingGridPoint)result.Rows[cellToAdd.Gridpoint.Y][cellToAdd.Gridpoint.X];
                                        if (fix)
                                        {
                                            chanData.PerimeterValue = value;
                                            chanData.CollisionOriginal = fix;
                                            chanData.CollisionWithActivePort = fix;
                                            chanData.KeepAtReroute = fix;
                                            chanData.EraseOnlyValue = !fix;
                                        }
                                        else if (chanData.PerimeterValue < value)
                                        {
                                            chanData.PerimeterValue = value;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The next, larger ring gets a value one lower. For the ports this gives 4 for
                    // the outline, then 3, 2 and 1.
                    value--;
                    // Cleared after ring 1 has been written, so both the outline (i = 0) and ring
                    // 1 stay fixed collision areas.
                    if (i == 1)
                    {
                        fix = false;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Add NetSegments to routing table with all allowed rechts
        /// </summary>
        /// <param name="work"></param>
        /// <param name="startNet"></param>
        /// <param name="targetNet"></param>
        /// <param name="searchArea"></param>
        /// <returns></returns>
        public DataTable AddNetSegmentsToRouterData(DataTable work, int startNet, int targetNet, Rect searchArea)
        {
            // Writes every active net segment into the table passed in and returns that same
            // instance. The table must already have rows and columns for every cell of searchArea,
            // as one built by GetRoutingGridPointsOfAllActivePorts with the same area has. The
            // lock is held for the whole pass.
            ProjectGet.GetLock(this._pProjectDataSet.ActiveNetSegment);
            try
            {
                foreach (ProjectDataSet.ActiveNetSegmentRow netRow in this._pProjectDataSet.ActiveNetSegment)
                {
                    int x = netRow.X;
                    int y = netRow.Y;
                    int width = netRow.WIDTH;
                    // A negative width means the segment runs leftward from X. The start is moved
                    // so iteration always goes left to right. For example, X = 10 with WIDTH = -3
                    // covers columns 7 to 10.
                    if (width < 0)
                    {
                        width = Math.Abs(netRow.WIDTH);
                        x = x - width;
                    }
                    // Negative heights are normalised the same way, moving the start upward.
                    int height = netRow.HEIGHT;
                    if (height < 0)
                    {
                        height = Math.Abs(netRow.HEIGHT);
                        y = y - height;
                    }
                    // A non-zero width is handled as a horizontal segment on row netRow.Y. A zero
                    // width goes to the vertical branch, which also covers a single-cell segment.
                    if (width > 0)
                    {
                        // The search-area test is inclusive on both sides, matching a table sized
                        // to BottomRight + 1.
                        if (netRow.Y >= searchArea.Top && netRow.Y <= searchArea.Bottom)
                        {
                            // Inclusive loop: a segment of width 3 covers 4 cells, both endpoints
                            // included.
                            for (int i = 0; i <= width; i++)
                            {
                                if ((x + i) >= searchArea.Left && (x + i) <= searchArea.Right)
                                {
                                    // An empty cell gets a new point carrying this net.
                                    // EraseOnlyValue is set in both branches, so cells from port
                                    // rings take the flag too once a segment passes through them.
                                    if (work.Rows[netRow.Y][x + i] == DBNull.Value)
                                    {
                                        RoutingGridPoint chanDataAddColl = new RoutingGridPoint(x + i, netRow.Y);
                                        chanDataAddColl.Nets.Add(netRow.NET);
                                        chanDataAddColl.EraseOnlyValue = true;
                                        work.Rows[netRow.Y][x + i] = chanDataAddColl;

                                    }
                                    else
                                    {
                                        RoutingGridPoint chanDataAddColl = (RoutingGridPoint)work.Rows[netRow.Y][x + i];
                                        chanDataAddColl.EraseOnlyValue = true;
                                        // Net ids are kept once per cell even when several
                                        // segments of the same net overlap there.
                                        if (!chanDataAddColl.Nets.Contains(netRow.NET))
                                        {
                                            chanDataAddColl.Nets.Add(netRow.NET);
                                        }
                                    }
                                    // Segments of the start and target nets are left passable.
                                    // Only the two end cells of segments from other nets become
                                    // collisions kept at reroute, while their inner cells carry
                                    // just the net id.
                                    if (netRow.NET != startNet && netRow.NET != targetNet)
                                    {
                                        if (i == 0 || i == width)
                                        {
                                            ((RoutingGridPoint)work.Rows[netRow.Y][x + i]).Collision = true;
                                            ((RoutingGridPoint)work.Rows[netRow.Y][x + i]).KeepAtReroute = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Vertical segment: fixed column netRow.X, with rows iterated from the
                        // normalised top y.
                        if (netRow.X >= searchArea.Left && netRow.X <= searchArea.Right)
                        {
                            for (int i = 0; i <= height; i++)
                            {
                                // Cells above or below the search area are skipped. The inclusive
                                // loop covers height + 1 cells, and the merge and endpoint rules
                                // match the horizontal branch.
                                if ((y + i) >= searchArea.Top && (y + i) <= searchArea.Bottom)
                                {
                                    if (work.Rows[y + i][netRow.X] == DBNull.Value)
                                    {
                                        RoutingGridPoint chanDataAddColl = new RoutingGridPoint(netRow.X, y + i);
                                        chanDataAddColl.Nets.Add(netRow.NET);
                                        chanDataAddColl.EraseOnlyValue = true;
                                        work.Rows[y + i][netRow.X] = chanDataAddColl;

                                    }
                                    else
                                    {
                                        RoutingGridPoint chanDataAddColl = (RoutingGridPoint)work.Rows[y + i][netRow.X];
                                        chanDataAddColl.EraseOnlyValue = true;
                                        if (!chanDataAddColl.Nets.Contains(netRow.NET))
                                        {
                                            chanDataAddColl.Nets.Add(netRow.NET);
                                        }
                                    }
                                    if (netRow.NET != startNet && netRow.NET != targetNet)
                                    {
                                        if (i == 0 || i == height)
                                        {
                                            ((RoutingGridPoint)work.Rows[y + i][netRow.X]).Collision = true;
                                            ((RoutingGridPoint)work.Rows[y + i][netRow.X]).KeepAtReroute = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(this._pProjectDataSet.ActiveNetSegment);
            }
            return work;
        }
        /// <summary>
        /// Finds the largest grid X and Y reached by any active port or net segment and returns
        /// that corner as a pixel position. Starting at (1,1) keeps the result inside the grid when
        /// both tables are empty.
        /// </summary>
        public Point GetMax_X_Y_PosObjects()
        {
            GridPoint max_XY = new GridPoint(1, 1); 
            ProjectGet.GetLock(this._pProjectDataSet.ActivePorts);
            try
            {
                foreach (ProjectDataSet.ActivePortsRow row in this._pProjectDataSet.ActivePorts.Rows)
                {                    
                    // A port's extent is its position plus the offset and size of its bounds.
                    int xPos = row.X + row.BOUNDS_X + row.BOUNDS_WIDTH;
                    int yPos = row.Y + row.BOUNDS_Y + row.BOUNDS_HEIGHT;

                    max_XY.X = Math.Max(xPos, max_XY.X);
                    max_XY.Y = Math.Max(yPos, max_XY.Y);
                }               

            }
            finally
            {
                ProjectGet.ReleaseLock(this._pProjectDataSet.ActivePorts);
            }
            // The two tables are locked one after the other, never together.
            ProjectGet.GetLock(this._pProjectDataSet.ActiveNetSegment);
            try
            {
                foreach (ProjectDataSet.ActiveNetSegmentRow row in this._pProjectDataSet.ActiveNetSegment)
                {
                    // Taking the larger of X and X + WIDTH covers segments with negative width or
                    // height, whose far end lies before their start.
                    int xPos = Math.Max(row.X, row.X + row.WIDTH);
                    int yPos = Math.Max(row.Y, row.Y + row.HEIGHT);

                    max_XY.X = Math.Max(xPos, max_XY.X);
                    max_XY.Y = Math.Max(yPos, max_XY.Y);
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(this._pProjectDataSet.ActiveNetSegment);
            }

            
            // Converted from grid units to pixels with the current field size, which
            // printCalculatePages then divides by the page size in pixels.
            Point pos = GraphicTools.GetPixelPosition(max_XY, _FieldSize);
            return pos;
        }       
        #endregion

        #region public virtual
        /// <summary>
        /// Returns the smallest value from 0 up that no row of the table holds in the given column.
        /// For example, 0, 1 and 3 in use gives 2. Values are read with an int cast.
        /// </summary>
        public int GetNewAdress(string tableName, string columnName, int? maxValue)
        {
            int maxAdress;
            // Without a limit, every non-negative int is a candidate.
            if (maxValue.HasValue && maxValue.HasValue)
            {
                maxAdress = (int)maxValue;
            }
            else maxAdress = Int32.MaxValue;
            int newAdress = -1;
            ProjectGet.GetLock(this._pProjectDataSet.Tables[tableName]);
            try
            {
                // Inclusive upper bound. Each candidate is checked against every row, so the
                // search is linear in both the candidate and the row count.
                for (int i = 0; i <= maxAdress; i++)
                {
                    newAdress = i;
                    foreach (DataRow bl in this._pProjectDataSet.Tables[tableName].Rows)
                    {
                        // Any row holding the candidate resets it to -1, and the next number is
                        // tried.
                        if (i == (int)bl[columnName])
                            newAdress = -1;
                    }
                    if (newAdress != (int)(-1))
                        break;
                }
                // Reached when every value up to maxAdress is in use. A negative maxValue also
                // lands here because the loop never runs. Either way an FE_ErrorException is
                // thrown.
                if (newAdress == -1)
                {
                    throw new FE_ErrorException(new Error(_EC, 1u, 8u));
                }
            }
            finally { ProjectGet.ReleaseLock(this._pProjectDataSet.Tables[tableName]); }
            return newAdress;
        }
        /// <summary>
        /// Returns the part of an id before its first "-", for example "X-1-2" gives "X". This is
        /// the form collected in the missing-object lists.
        /// </summary>
        protected string getShortInfoFromId(string baseObjectId)
        {
            int indexOfDelimiter = baseObjectId.IndexOf("-");
            // An id with no "-" makes IndexOf return -1, and Remove(-1) then throws
            // ArgumentOutOfRangeException.
            string objectIdShort = baseObjectId.Remove(indexOfDelimiter);
            return objectIdShort;
        }
        /// <summary>
        /// recover data by baseObjectId
        /// </summary>
        public virtual bool RecoverData(out List<string> missingObjects)
        {
            // Filled with shortened ids of base objects that can no longer be found. The method
            // returns true only when it stays empty.
            missingObjects = new List<string>();

            //ActiveTexts
            _TextRenderingSourceTriggers.Clear();
            // The placeholder triggers are cleared just before this and rebuilt from both text
            // tables below.
            ProjectGet.GetLock(this._pProjectDataSet.ActiveTexts);
            try
            {
                foreach (ProjectDataSet.ActiveTextsRow row in this._pProjectDataSet.ActiveTexts.Rows)
                {
                    iBaseText baseText = this.BaseObjectProvider.Find(row.ID) as iBaseText;
                    // A row with a non-blank id and no matching base text is reported missing.
                    // Rows with a blank id still get recoverTextRow, with the possibly null base
                    // text.
                    if (!String.IsNullOrWhiteSpace(row.ID) && baseText == null)
                    {
                        string objectIdShort = getShortInfoFromId(row.ID);
                        if (!missingObjects.Contains(objectIdShort))
                            missingObjects.Add(objectIdShort);
                    }
                    else
                    {
                        recoverTextRow(row, baseText);
                        // Only fixed, read-only texts take their original text from the base
                        // object again.
                        if ((row.FIX_POSITION && row.READ_ONLY) && baseText != null)
                        {
                            row.TEXT_ORIGINAL = baseText.Text;                            
                        }
                        // Stores whether this row registered a placeholder trigger. Passive rows
                        // register triggers too but keep no flag.
                        row.CONTAINS_PLACEHOLDER = isTextPlaceholderTriggerAdded(row, _TextRenderingSourceTriggers);
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(this._pProjectDataSet.ActiveTexts);
            }
            //PassiveTexts
            ProjectGet.GetLock(this._pProjectDataSet.PassiveTexts);
            try
            {
                foreach (ProjectDataSet.PassiveTextsRow row in this._pProjectDataSet.PassiveTexts.Rows)
                {
                    iBaseText baseText = this.BaseObjectProvider.Find(row.ID) as iBaseText;
                    // Passive texts always take their original text from the base object. An
                    // unknown id is reported missing.
                    if (baseText != null)
                    {
                        row.TEXT_ORIGINAL = baseText.Text;
                        isTextPlaceholderTriggerAdded(row, _TextRenderingSourceTriggers);
                    }
                    else
                    {
                        string objectIdShort = getShortInfoFromId(row.ID);
                        if (!missingObjects.Contains(objectIdShort))
                            missingObjects.Add(objectIdShort);
                    }                    
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(this._pProjectDataSet.PassiveTexts);
            }

            // Connectors and ports whose image is missing are collected so that one Update can
            // refresh them.
            List<iDataItem> toUpdate = new List<iDataItem>();
            foreach (iActiveConnector con in Get.ActiveConnector.All())
            {
                if (con.Image == null)
                {
                    toUpdate.Add(con);
                }
            }
            foreach (iActivePort port in Get.ActivePort.All())
            {
                //überprüfung ob das bild des ports vorhanden ist
                if (port.Image == null)
                {
                    //setzen von null damit defaultbild bei update benutzt wird 
                    port.OverlayAppConfig = null;
                    toUpdate.Add(port);
                }

            }
            // The refresh, crossing-point rebuild and text rendering run only when every
            // referenced base object was found. Ports may still have had OverlayAppConfig cleared
            // above.
            if (missingObjects.Count == 0)
            {

                if (toUpdate.Count != 0)
                {
                    // Undo is switched off around this Update and the previous setting is put back
                    // afterward.
                    bool undoStatus = this._IsUndoEnable;
                    this._IsUndoEnable = false;
                    this.Update(toUpdate.ToArray(), true);
                    this._IsUndoEnable = undoStatus;
                }
                //Vorhandene Crossingpoints
                this.CrossingPoints.Clear();
                // Crossing points are fully recomputed from the active net segments, not merged
                // with old ones.
                this.CrossingPoints.AddRange(this.Get.ActiveNetSegment.AllCrossingPoints());
                // Passive texts render before active texts, after the placeholder triggers above
                // have been rebuilt.
                this.renderAllPassiveTexts();
                this.renderAllActiveTexts(false);
                this.Resources.ReAssignDataSet(this);
            }
            return (missingObjects.Count == 0);
        }
        /// <summary>
        /// Serialises the whole project dataset through Modul_DataSet_Converter. withCRC is passed
        /// straight through.
        /// </summary>
        public virtual byte[] GetDataSetAsByteArray(bool withCRC)
        {
            Modul_DataSet_Converter converter = new Modul_DataSet_Converter(this._pProjectDataSet, this._Log, 0);
            return converter.GetProjectData(withCRC);
        }
        #endregion
        /// <summary>
        /// this PASSIVEPORT was combined in this new (Combination) Project
        /// </summary>
        /// <param name="combinationProject"></param>
        /// <param name="toCopy"></param>
        internal int CopyToCombination(Project combinationProject, iDataItem toCopy)
        {
            // Called on a project that itself implements ICombinationCore, this throws
            // NotImplementedException, so copying runs only out of a project that is not a
            // combination.
            if (this is ICombinationCore)
            {
                throw new NotImplementedException("Copy nur aus dem Hauptprojekt in eine Kombination erlaubt");
            }
            // Copies the item's rows from this dataset into the combination's dataset and returns
            // the index the copy received there.
            ProjectCopyContend copy = new ProjectCopyContend(this._pProjectDataSet);
            int newIndex = copy.CopyTo(combinationProject._pProjectDataSet, toCopy);
            // For an active port, the copy is looked up by its new index, and its owning passive
            // port is announced through the combination's new-item event.
            if (toCopy is iActivePort)
            {
                iActivePort fromPort = combinationProject.Get.ActivePort.ByIndex(newIndex);
                iPassivePort passivePort = fromPort.Owner;
                combinationProject.OnEventNewItemAdded(combinationProject, passivePort);
            }
            return newIndex;
        }
        /// <summary>
        /// Returns true when the number of passive combination inputs is strictly greater than the
        /// configured per-side limit. With a limit of 8, a count of 8 gives false and 9 gives true.
        /// </summary>
        public bool IsMaxCombinationInputsCountReached()
        {
            bool maxcountNotReached = false;
            int maxInputPins =0;
            AppSettingsReader ar = new AppSettingsReader();
            // Reads the limit from the application settings as an int. AppSettingsReader throws
            // when the key is absent.
            maxInputPins = (int)ar.GetValue("MaxCombinationPinsCountPerSide", maxInputPins.GetType());
            
            int countInputPins = this.Get.PassiveCombinationInput.Count;
            if (countInputPins > maxInputPins)
                maxcountNotReached = true;

            return maxcountNotReached;
        }
        /// <summary>
        /// Same test as the input check, for outputs, using the same MaxCombinationPinsCountPerSide
        /// setting, so both sides share one limit.
        /// </summary>
        public bool IsMaxCombinationOutputsCountReached()
        {
            bool maxcountNotReached = false;
            int maxoutputPins = 0;
            AppSettingsReader ar = new AppSettingsReader();
            maxoutputPins = (int)ar.GetValue("MaxCombinationPinsCountPerSide", maxoutputPins.GetType());
            int countOutputPins = this.Get.PassiveCombinationOutput.Count;
            if (countOutputPins > maxoutputPins)
                maxcountNotReached = true;

            return maxcountNotReached;
        }
        /// <summary>
        /// Generates all ActiveConnectors for the combination
        /// </summary>
        /// <param name="combination"></param>
        /// <param name="passiveCombination"></param>
        /// <param name="passiveCombinationIOs"></param>
        public void ProcessCombinationIOs(Project combination, IPassiveCombination passiveCombination, iPassiveBaseContent[] passiveCombinationIOs)
        {
            // Places and creates the active connectors of a combination's single active port so
            // they match the given combination inputs and outputs, then resizes that port and
            // updates everything.
            if (!(combination is ICombinationCore))
            {
                throw new NotImplementedException("Keine Combination");
            }
            int countInputPins = combination._pProjectDataSet.PassiveCombinationInputs.Count;
            int countOutputPins = combination._pProjectDataSet.PassiveCombinationOutputs.Count;
            // The passive combination must have exactly one passive port with exactly one active
            // port. Anything else throws.
            if (passiveCombination.Ports.Count != 1)
            {
                throw new NotImplementedException("Falsche Anzahl von PassivePorts in der BaseCombination");
            }
            if (passiveCombination.Ports[0].ActivePorts.Count != 1)
            {
                throw new NotImplementedException("Falsche Anzahl von ActivePorts in der BaseCombination");
            }
            iActivePort activeCombination = passiveCombination.Ports[0].ActivePorts[0];
            
            if (activeCombination!=null)
            {
                iPassivePort icommontPort = (iPassivePort)passiveCombination.Ports[0];
                iBasePort commontPort;
                // The base port is looked up through the passive port's own project. It supplies
                // the reference connector positions and the size used below.
                var pp = icommontPort.Project.BaseObjectProvider.Find(icommontPort.Id);
                if((commontPort = pp as iBasePort) == null)
                {
                    throw new Exception("Der BasePort wurde nicht gefunden");
                }
                List<iActiveConnector> activeConnectors = activeCombination.ActiveConnectors;
                int counterOutput = 0;
                int counterInput = 0;

                // Counts the existing connectors per direction. New connectors are stacked after
                // them: Quelle connectors raise counterInput, and Senke connectors raise
                // counterOutput.
                foreach (iActiveConnector con in activeConnectors)
                {
                    if (con.Data_Direction == BaseConnectorDataDirection.Quelle)
                        counterInput++;
                    if (con.Data_Direction == BaseConnectorDataDirection.Senke)
                        counterOutput++;                  
                }

                // Display texts for connectors created in this pass. They are turned into user
                // texts only after every connector has been updated.
                Dictionary<iDataItem, string> newTexts = new Dictionary<iDataItem, string>();
                foreach (iPassiveBaseContent content in passiveCombinationIOs)
                {
                   
                    bool newConnector = false;
                    // An existing connector matches an IO when its ConnectorLink equals the index
                    // of the IO's first passive port. newConnector set to true means a match was
                    // found, and a matching IO marked ToDelete flags its connector for deletion.
                    foreach (iActiveConnector con in activeConnectors)
                    {
                        if (con.ConnectorLink == content.Ports[0].Index)
                        {
                            newConnector = true;
                            if (content.ToDelete)
                            {
                                con.ToDelete = true;
                                break;
                            }
                            break;
                        }                        
                    }
                   

                    int counterOutputPosition = 0;
                    int counterInputPosition = 0;
                    // Every IO pass restacks all kept connectors with a non-zero Index from the
                    // top, so positions reflect deletions flagged so far.
                    foreach (iActiveConnector con in activeConnectors)
                    {
                        if (!con.ToDelete)
                        {
                            if (con.Index != 0) //conncections with index 0 have to deleted in all cases
                            {
                                GridPoint point = new GridPoint();
                                point.X = con.X;
                                if (con.Is_Source == true)
                                {
                                    // Connectors sit 3 grid rows apart, starting at the Y of the
                                    // first base connector for that direction plus the port's Y.
                                    // The second source, with base Y 2 and port Y 10, gets 1*3 + 2
                                    // + 10 = 15.
                                    point.Y = counterOutputPosition * 3 + commontPort.Connectors.First(bcon => bcon.DataDirection == BaseConnectorDataDirection.Quelle).Position.Value.Y + activeCombination.Y;
                                    counterOutputPosition++;
                                }
                                else
                                {
                                    point.Y = counterInputPosition * 3 + commontPort.Connectors.First(bcon => bcon.DataDirection == BaseConnectorDataDirection.Senke).Position.Value.Y + activeCombination.Y;
                                    counterInputPosition++;
                                }
                                con.Position = point;
                            }
                        }
                    }
                    // No connector is linked to this IO yet, so one is created against the base
                    // connector that has the opposite direction and the same data type as the IO's
                    // own connector.
                    if (newConnector == false)
                    {
                       
                        iBaseObject combiIO = content.GetBase() as iBaseObject;
                        iBaseConnector combiIoCon = combiIO.Ports[0].Connectors[0];
                        iBaseConnector con = commontPort.Connectors.First(bCon => bCon.DataDirection != combiIoCon.DataDirection && bCon.DataType == combiIoCon.DataType);
                        ActiveConnector newConnectObject = new ActiveConnector(activeCombination, con);
                        // Binds the new connector to the combination's active port by its index
                        // and table name.
                        newConnectObject.BindIndex = activeCombination.Index;
                        newConnectObject.BindTableName = activeCombination.TableName;
                        if (content.Ports.Count == 0)
                        {
                            throw new NotImplementedException("Kein PassivePort gefunden");
                        }
                        newConnectObject.ConnectorLink = content.Ports[0].Index;
                        GridPoint point = new GridPoint();
                        point.X = newConnectObject.Position.X;
                        if (newConnectObject.Is_Source==true)
                        {
                            // Offset by 3 rows per connector already counted for that direction,
                            // added to the position the new ActiveConnector starts with.
                            point.Y = counterInput * 3 + newConnectObject.Position.Y;
                            counterInput++;
                        }
                        else
                        {
                            point.Y = counterOutput * 3 + newConnectObject.Position.Y;
                            counterOutput++;
                        }
                        newConnectObject.Position = point;
                        activeConnectors.Add(newConnectObject);

                        // The connector's display text comes from the passive port's text with id
                        // "<port id>-NameAndNrInPassiveView". A missing text throws.
                        iPassivePort passivePort = combination.Get.PassivePort.ByIndex(content.Ports[0].Index);
                        string textId = passivePort.Id+ "-" + "NameAndNrInPassiveView";
                        iPassiveText text = passivePort.FindText(textId);
                        if (text == null)
                        {
                            throw new NotImplementedException("Text <NameAndNrInPassiveView> des PassiveConnector in der Combination nicht gefunden");
                        }
                        else
                        {
                            newTexts.Add(newConnectObject, text.Text);
                        }                        
                    }
                    // With 4 or more inputs or outputs, the port grows to 3 rows per pin of the
                    // larger side plus 2. For example, 5 inputs and 2 outputs give 17. Below 4, it
                    // keeps the base port's height.
                    if (countInputPins >= 4 || countOutputPins >= 4)
                    {
                        int temp = Math.Max(countInputPins, countOutputPins);
                        activeCombination.Height = temp * 3 + 2;
                        activeCombination.Bounds_Height = temp * 3 + 2;
                    }
                    else
                    {
                        activeCombination.Height = commontPort.Size.Height;
                        activeCombination.Bounds_Height = commontPort.Size.Height;
                    }
                    // Runs once per IO, inside the loop. The connectors are updated together after
                    // the loop.
                    this.Update(activeCombination, true);
                }
                this.Update(activeConnectors.ToArray());

                // User texts are created only after the connector update, for connectors made in
                // this call.
                foreach (var item in newTexts)
                {                    
                    CreateUserText(item.Value, item.Key, 1, true ,true);
                }
                    
            }

        }
        /// <summary>
        /// Connects the undo store to this project's dataset before storing it and switching undo
        /// on.
        /// </summary>
        public void EnableUndo(IUndoAddData undo)
        {
            undo.SetDataSetConnection(this._pProjectDataSet);
            this._Undo = undo;
            this._IsUndoEnable = true;
        }
    }

}
