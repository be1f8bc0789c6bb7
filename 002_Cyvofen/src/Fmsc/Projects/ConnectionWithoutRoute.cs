/*
 * Holds a connection preview for a rubberband rectangle: an index, start and end grid points, and
 * the pen used to draw it. Width and Height are recomputed from the points on every read, so they
 * follow later changes to StartPoint or EndPoint.
 */
using System;
using System.Windows.Media;
using System.Windows;

using Cyvofen.Core.Graphic;

namespace Cyvofen.Fmsc.Projects
{
    public class ConnectionWithoutRoute
    {
        private int _ConnetionIndex = default(int);
        private GridPoint _StartPoint = default(GridPoint);
        private GridPoint _EndPoint = default(GridPoint);
        /// <summary>
        /// Defaults to a red pen of thickness 2; the constructor replaces it with its own pen.
        /// </summary>
        private Pen _Pen = new Pen(Brushes.Red, 2);

        #region Properties
        // Index (Primary Key) der Connection
        public int ConnetionIndex
        {
            get
            {
                return _ConnetionIndex;
            }
            set
            {
                _ConnetionIndex = value;
            }
        }

        public GridPoint StartPoint
        {
            get { return this._StartPoint; }
            set { this._StartPoint = value; }
        }

        /// <summary>
        /// The result is negative when the end lies left of the start. Example: start (2, 3) and
        /// end (7, 1) give Width 7 - 2 = 5 and Height 1 - 3 = -2.
        /// </summary>
        public int Width
        {
            get { return _EndPoint.X - _StartPoint.X; }
        }

        public int Height
        {
            get { return _EndPoint.Y - _StartPoint.Y; }
        }

        public GridPoint EndPoint
        {
            get { return this._EndPoint; }
            set { this._EndPoint = value; }
        }

        public Pen Pen
        {
            get { return this._Pen; }
            set { this._Pen = value; }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Erzeugt ein Connection Objekt für das Draw-Objekt (rubberbandrectangle)
        /// </summary>
        /// <param name="index">Id der Connection</param>
        /// <param name="startpoint">Startpunkt des rubberbandrectangle</param>
        /// <param name="endpoint">Endpunkt des rubberbandrectangle</param>
        public ConnectionWithoutRoute(int index, GridPoint startpoint, GridPoint endpoint, Pen pen)
        {
            _ConnetionIndex = index;
            // The points are copied into new GridPoint instances rather than stored by reference.
            _StartPoint = new GridPoint(startpoint.X, startpoint.Y);
            _EndPoint = new GridPoint(endpoint.X, endpoint.Y);
            // The new pen takes only the brush and thickness from the argument, so other pen
            // settings fall back to their defaults; a null pen makes this line throw.
            _Pen = new Pen(pen.Brush, pen.Thickness);
        }
        #endregion
    }
}
