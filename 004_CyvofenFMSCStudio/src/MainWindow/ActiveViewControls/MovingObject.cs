/*
 * Tracks an item being dragged on a grid-based workspace, together with further items that move
 * with it, and computes alignment guide lines against the items that stay where they are. The
 * constructor and SwitchToMovingObject both run initialize, which records the primary item's grid
 * rectangle and collects the stationary ports as targets (plus unbound visible texts when a text
 * is dragged). It also stores where the mouse grabbed the item and computes the first guides. Each
 * change of Position shifts the stored mouse point and recomputes the guides, which only consider
 * targets inside the scroll viewer's visible area. SaveNewPositions returns and logs the items
 * whose positions are to be stored, CancelMovement drops the extra items, and a nested NUnit
 * fixture checks the guide geometry with stubbed ports, project and scroll viewer.
 */
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Get;
using NUnit.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;

namespace Cyvofen.FMSCStudio.MainWindow.ActiveViewControls
{
    /// <summary>
    /// The primary dragged item lives in the base class fields (_DataItem, bounds, help points),
    /// and the secondary items dragged alongside it live in _MovingObjectsList. Equality between
    /// instances is decided by the primary DataItem's TableName and Index, not by reference.
    /// </summary>
    class MovingObject : MovingObjectBase, IEquatable<MovingObject>
    {
        /// <summary>
        /// Secondary items moved together with the primary one. AddMovingObject skips an item whose
        /// TableName and Index are already listed, CancelMovement empties the list, and
        /// SwitchToMovingObject swaps entries between it and the primary.
        /// </summary>
        private List<MovingObjectBase> _MovingObjectsList = new List<MovingObjectBase>();
        /// <summary>
        /// Grid rectangles of the items that are not being dragged, used as alignment targets by
        /// calculateMoveHelpLine. Only initialize fills it, so an item added later through
        /// AddMovingObject still counts as a target until initialize runs again.
        /// </summary>
        private List<GridRect> _NotMovingObjects = new List<GridRect>();

        /// <summary>
        /// Nothing in this class reads the flag; AddMovingObject and SwitchToMovingObject set it
        /// back to false, and the public property exposes it for reading and writing.
        /// </summary>
        private bool _IsSuspended = false;
        public bool IsSuspended
        {
            get { return _IsSuspended; }
            set { _IsSuspended = value; }
        }
        /// <summary>
        /// ToArray returns a new array, so callers cannot add to or remove from the internal list
        /// through this property.
        /// </summary>
        public MovingObjectBase[] MovingObjects
        {
            get { return _MovingObjectsList.ToArray(); }
        }


        /// <summary>
        /// Starts false, but initialize sets it to true, so every constructed instance reports a
        /// visible border until a caller changes it.
        /// </summary>
        private bool _ShowBorder = false;
        public virtual bool ShowBorder
        {
            get { return _ShowBorder; }
            set { _ShowBorder = value; }
        }

        /// <summary>
        /// _Project and _ScrollViewer have to be assigned before initialize runs, because
        /// initialize queries the project for ports and texts and calculateMoveHelpLine reads the
        /// viewport. mousePosition is in pixels; passing null leaves the mouse fields at their
        /// defaults.
        /// </summary>
        public MovingObject(iPositionItem positionItem, iProject prj, IScrollViewer viewArea, Nullable<Point> mousePosition)
        {
            _Project = prj;
            _ScrollViewer = viewArea;

            initialize(positionItem, mousePosition);
        }

        /// <summary>
        /// Makes positionItem the primary item and rebuilds everything derived from it: bounds,
        /// target list, grab offset and guides. SwitchToMovingObject calls it again on the same
        /// instance after moving the old primary into _MovingObjectsList, so the filters below
        /// leave that item out of the targets.
        /// </summary>
        private void initialize(iPositionItem positionItem, Nullable<Point> mousePosition)
        {
            ShowBorder = true;

            _DataItem = positionItem;
            // Both rectangles are generated from the item's current position; _InitialGridRect is
            // not written anywhere else in this class.
            _BoundsGridRect = generateGridRect(positionItem);
            _InitialGridRect = generateGridRect(positionItem);

            // Clearing is needed because initialize can run more than once on the same instance,
            // and old targets would otherwise remain.
            _NotMovingObjects.Clear();
            List<iActivePort> allActivePorts = _Project.Get.ActivePort.All();
            #region foreach (iActivePort ap in allActivePorts)
            foreach (iActivePort ap in allActivePorts)
            {
                // A port is a target unless it is the primary item or one of the secondary items,
                // matched on TableName and Index together.
                if (ap.TableName != _DataItem.TableName || ap.Index != _DataItem.Index)
                {
                    if (!_MovingObjectsList.Exists(mObj => ap.TableName == mObj.DataItem.TableName && ap.Index == mObj.DataItem.Index))
                    {
                        GridRect gridApRect = generateGridRect(ap);
                        _NotMovingObjects.Add(gridApRect);
                    }
                }
            }
            #endregion

            // Texts are only collected as targets when the dragged item is itself a text; dragging
            // a port aligns it against ports alone.
            if (positionItem is iActiveText)
            {
                // Only texts whose ShowTrigger is true are candidates; the rest are ignored for
                // alignment.
                List<iActiveText> allActiveTexts = _Project.Get.ActiveText.All().FindAll(aT => aT.ShowTrigger == true);

                #region foreach (iActiveText aT in allActiveTexts)
                foreach (iActiveText aT in allActiveTexts)
                {
                    if (aT.TableName != _DataItem.TableName || aT.Index != _DataItem.Index)
                    {
                        if (!_MovingObjectsList.Exists(mObj => aT.TableName == mObj.DataItem.TableName && aT.Index == mObj.DataItem.Index))
                        {
                            // A text bound to the primary or a secondary item, directly or through
                            // a connector, is not a target, and neither is a text whose Text is
                            // null, empty or whitespace.
                            if (CheckForBindingToMoveObjects(aT) == null && !String.IsNullOrWhiteSpace(aT.Text))
                            {
                                GridRect gridATRect = generateGridRect(aT);
                                _NotMovingObjects.Add(gridATRect);
                            }
                        }
                    }
                }
                #endregion
            }

            // Without a mouse position, _MousePosition and _MouseGridInObject keep whatever values
            // they had before this call.
            if (mousePosition.HasValue)
            {
                _MousePosition = mousePosition.Value;
                GridPoint gp = GraphicTools.GetGridPosition(mousePosition.Value, _Project.FieldSize);
                // Grab point relative to the item, in grid cells: if GetGridPosition yields (10,6)
                // and the bounds start at (8,5), the stored offset is (2,1).
                _MouseGridInObject = new GridPoint(gp.X - BoundsGridRect.X, gp.Y - BoundsGridRect.Y);
            }

            // Guides are computed right away so they are already valid before the first Position
            // change.
            calculateMoveHelpLine();
        }


        /// <summary>
        /// Drops the secondary items and sets _WurdeBewegt back to false. The primary item, its
        /// position and the target list stay unchanged, and nothing is saved or logged.
        /// </summary>
        public void CancelMovement()
        {
            _MovingObjectsList.Clear();
            _WurdeBewegt = false;
        }
        /// <summary>
        /// Collects the data items to store: the primary first, then each secondary item in list
        /// order. An active text is left out when CheckForBindingToMoveObjects finds it bound to a
        /// moving item. One log entry at USER_ACTIONS level lists table name, index and Position of
        /// each returned item and is written even when the result is empty; the secondary list
        /// itself is not cleared.
        /// </summary>
        public List<iDataItem> SaveNewPositions()
        {
            List<iDataItem> retVal = new List<iDataItem>();
            
            string logPositions = "";
            _WurdeBewegt = false;
            iActiveText actT = _DataItem as iActiveText;
            iPositionItem posItem = _DataItem;
            // The null test on actT comes first, so CheckForBindingToMoveObjects is only called
            // for texts and every non-text item is included.
            if (actT == null || CheckForBindingToMoveObjects(actT) == null)
            {
                // A null primary item would still be added to the result, only its log line is
                // skipped.
                if (posItem != null)
                {
                    logPositions += Environment.NewLine + posItem.TableName + " " + posItem.Index + " " + posItem.Position;
                }
                retVal.Add(DataItem);
            }

            // Same filtering for every secondary item, so a text bound to another moving item is
            // left out here too.
            foreach (MovingObjectBase mObj in _MovingObjectsList)
            {
                actT = mObj.DataItem as iActiveText;
                posItem = mObj.DataItem;
                if (actT == null || CheckForBindingToMoveObjects(actT) == null)
                {
                    if (posItem != null)
                    {
                        logPositions += Environment.NewLine + posItem.TableName + " " + posItem.Index + " " + posItem.Position;
                    }
                    retVal.Add(mObj.DataItem);
                }
            }


            // The message starts with the fixed prefix and then has one line per returned item,
            // each begun with Environment.NewLine.
            _Project.Log.Add(this, "Object/s moved:" + logPositions, Cyvofen.Core.Logging.LoggingLevel.USER_ACTIONS);
            return retVal;
        }

        /// <summary>
        /// Adds a secondary item unless one with the same TableName and Index is already listed;
        /// the primary item is not compared. The new MovingObjectBase receives this instance as its
        /// third argument. Neither _NotMovingObjects nor the guides are recomputed here.
        /// </summary>
        public void AddMovingObject(iPositionItem dataItem)
        {
            _IsSuspended = false;
            if (!this._MovingObjectsList.Exists(mO => mO.DataItem.TableName == dataItem.TableName && mO.DataItem.Index == dataItem.Index))
            {
                MovingObjectBase newMObj = new MovingObjectBase(dataItem, _Project, this);
                this._MovingObjectsList.Add(newMObj);
            }
        }

        /// <summary>
        /// The getter passes straight through to the base class; only setting a new value triggers
        /// the extra work below.
        /// </summary>
        public override GridPoint Position
        {
            get { return base.Position; }
            set
            {
                // Setting the current position again does nothing at all, not even a guide
                // recalculation.
                if (base.Position.X != value.X || base.Position.Y != value.Y)
                {
                    // Position still returns the old value here because base.Position is assigned
                    // only afterwards, so this is the grid delta turned into pixels. Example:
                    // FieldSize 15x15 and a move from (31,41) to (31,43) gives xTemp 0 and yTemp
                    // 30, shifting the stored mouse point 30 pixels down.
                    double xTemp = (value.X - Position.X) * _Project.FieldSize.Width;
                    double yTemp = (value.Y - Position.Y) * _Project.FieldSize.Height;
                    _MousePosition.X += xTemp;
                    _MousePosition.Y += yTemp;
                    base.Position = value;
                    // calculateMoveHelpLine reads BoundsGridRect, so it runs after the base
                    // position has been updated.
                    calculateMoveHelpLine();
                }
            }
        }

        /// <summary>
        /// Makes pObj the primary item. If pObj is not already the primary, it is taken out of the
        /// secondary list when present and the old primary joins that list as a new
        /// MovingObjectBase. initialize then rebuilds targets, grab offset and guides around pObj;
        /// switching to the current primary only reinitializes it with the new mouse position.
        /// </summary>
        public void SwitchToMovingObject(iPositionItem pObj, Point mousePosition)
        {
            _IsSuspended = false;
            if (!(_DataItem.TableName == pObj.TableName && _DataItem.Index == pObj.Index))
            {
                if (_MovingObjectsList.Exists(mO => mO.DataItem.TableName == pObj.TableName && mO.DataItem.Index == pObj.Index))
                {
                    MovingObjectBase moo = _MovingObjectsList.Find(mO => mO.DataItem.TableName == pObj.TableName && mO.DataItem.Index == pObj.Index);
                    _MovingObjectsList.Remove(moo);
                }

                _MovingObjectsList.Add(new MovingObjectBase(_DataItem, _Project, this));
            }
            initialize(pObj, mousePosition);
        }

        /// <summary>
        /// Pixel position of the mouse; it is changed only by initialize and the Position setter,
        /// which moves it by the same pixel distance as the item.
        /// </summary>
        private Point _MousePosition;
        public Point MousePosition
        {
            get { return _MousePosition; }
        }
        /// <summary>
        /// Offset of the grab point from BoundsGridRect.X and BoundsGridRect.Y, in grid cells, set
        /// in initialize when a mouse position is given.
        /// </summary>
        private GridPoint _MouseGridInObject;
        public GridPoint MouseGridInObject
        {
            get { return _MouseGridInObject; }
        }

        /// <summary>
        /// Source of the visible pixel area; calculateMoveHelpLine ignores targets outside it.
        /// </summary>
        private IScrollViewer _ScrollViewer;
        

        /// <summary>
        /// Returns the moving object a text is bound to, or null when it is bound to none. A text
        /// bound to an active connector is judged by that connector's own binding, one level deep.
        /// The bound TableName and Index are compared first with the primary, which returns this,
        /// then with each secondary item, where the first match wins.
        /// </summary>
        private MovingObjectBase CheckForBindingToMoveObjects(iActiveText text)
        {
            MovingObjectBase checkObj;
            if (text.BindTableName == ActiveConnector.Table_Name)
            {
                // The connector is looked up by the text's BindIndex, and its BindTableName and
                // BindIndex replace the text's own for the comparisons below.
                iActiveConnector actCon = _Project.Get.ActiveConnector.ByIndex(text.BindIndex);
                if (actCon.BindTableName == this._DataItem.TableName && actCon.BindIndex == _DataItem.Index)
                {
                    return this;
                }
                else
                {
                    checkObj = _MovingObjectsList.FirstOrDefault(mObj => actCon.BindTableName == mObj.DataItem.TableName && actCon.BindIndex == mObj.DataItem.Index);
                    if (checkObj != null)
                    {
                        return checkObj;
                    }
                }
            }
            else
            {
                // Direct binding: the text's own BindTableName and BindIndex are compared with the
                // moving items.
                if (text.BindTableName == this._DataItem.TableName && text.BindIndex == this._DataItem.Index)
                {
                    return this;
                }
                else
                {
                    checkObj = _MovingObjectsList.FirstOrDefault(mObj => text.BindTableName == mObj.DataItem.TableName && text.BindIndex == mObj.DataItem.Index);
                    if (checkObj != null)
                    {
                        return checkObj;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Finds at most one vertical and one horizontal guide between the primary's grid bounds
        /// and the visible targets. Each guide is a start point on the primary and an end point on
        /// a target; both points stay null when nothing lines up. For each direction the candidate
        /// with the smallest distance wins, and a later candidate replaces an earlier one only when
        /// strictly closer, so on a tie the earlier target in _NotMovingObjects keeps the guide.
        /// </summary>
        private void calculateMoveHelpLine()
        {
            GridRect bounds = this.BoundsGridRect;
            int x = bounds.X;
            int y = bounds.Y;
            int x2 = x + bounds.Width;
            int y2 = y + bounds.Height;

            // Reset first so guides from an earlier position vanish when no target lines up any
            // more.
            PositionHelpStartHoriz = null;
            PositionHelpEndHoriz = null;
            PositionHelpStartVert = null;
            PositionHelpEndVert = null;

            // 1,000,000 serves as the starting minimum; any real grid distance is smaller, so the
            // first aligned target is always taken. dVert and dHoriz are tracked separately so one
            // guide of each kind can be kept.
            double dVert = Math.Pow(10, 6);
            double dHoriz = Math.Pow(10, 6);

            // Visible area in pixels from the scroll offsets and viewport size: offsets (14,48)
            // and a 2000x5000 viewport give the rectangle from (14,48) to (2014,5048).
            Point scrollHelpStart = new Point(_ScrollViewer.HorizontalOffset, _ScrollViewer.VerticalOffset);
            Point scrollHelpEnd = new Point(scrollHelpStart.X + _ScrollViewer.ViewportWidth, scrollHelpStart.Y + _ScrollViewer.ViewportHeight);
            Rect scrollArea = new Rect(scrollHelpStart, scrollHelpEnd);
            
            #region foreach (GridRect g in _NotMovingObjects)


            foreach (GridRect g in _NotMovingObjects)
            {
                // Targets are converted to pixels with FieldSize so they can be tested against the
                // viewport; a target outside it yields no guide even if it lines up.
                Rect checkRect = g.GetRealRect(_Project.FieldSize);
                if ( scrollArea.IntersectsWith(checkRect) )
                {
                    int cX = g.X;
                    int cY = g.Y;
                    int cX2 = cX + g.Width;
                    int cY2 = cY + g.Height;

                    #region if (x == cX2)
                    // The primary's left edge touches the target's right edge. The vertical guide
                    // runs along that shared x and is measured as the gap between bottom edges.
                    // Example: primary (10,20,8,9) gives y2 29 and target (2,15,8,9) gives cX2 10
                    // and cY2 24, so y2 > cY2 and the guide runs from (10,20) to (10,15) with
                    // dVert 5.
                    if (x == cX2)
                    {
                        if (Math.Abs(y2 - cY2) < dVert)
                        {
                            if (y2 > cY2)
                            {
                                this.PositionHelpStartVert = new GridPoint(x, y);
                                this.PositionHelpEndVert = new GridPoint(cX2, cY);
                            }
                            else
                            {
                                this.PositionHelpStartVert = new GridPoint(x, y2);
                                this.PositionHelpEndVert = new GridPoint(cX2, cY2);
                            }
                            dVert = Math.Abs(y2 - cY2);
                        }
                    }
                    #endregion

                    #region if (x2 == cX)
                    // Mirror of the case above: the primary's right edge touches the target's left
                    // edge, the guide runs along x2 and the distance is again the gap between
                    // bottom edges.
                    if (x2 == cX)
                    {
                        if (Math.Abs(y2 - cY2) < dVert)
                        {
                            if (y2 > cY2)
                            {
                                this.PositionHelpStartVert = new GridPoint(x2, y);
                                this.PositionHelpEndVert = new GridPoint(cX, cY);
                            }
                            else
                            {
                                this.PositionHelpStartVert = new GridPoint(x2, y2);
                                this.PositionHelpEndVert = new GridPoint(cX, cY2);
                            }
                            dVert = Math.Abs(y2 - cY2);
                        }
                    }
                    #endregion

                    #region if (x == cX)
                    // Left edges line up. When the primary's bottom lies below the target's top,
                    // the guide joins the top-left corners and is measured as y2 - cY; otherwise
                    // it joins the bottom-left corners and is measured as cY2 - y.
                    if (x == cX)
                    {
                        if (y2 > cY)
                        {
                            if (Math.Abs(y2 - cY) < dVert)
                            {
                                PositionHelpStartVert = new GridPoint(x, y);
                                PositionHelpEndVert = new GridPoint(cX, cY);
                                dVert = Math.Abs(y2 - cY);
                            }
                        }
                        else if (cY2 > y)
                        {
                            if (Math.Abs(cY2 - y) < dVert)
                            {
                                PositionHelpStartVert = new GridPoint(x, y2);
                                PositionHelpEndVert = new GridPoint(cX, cY2);
                                dVert = Math.Abs(cY2 - y);
                            }
                        }
                    }
                    #endregion

                    #region if (y == cY2)
                    // The primary's top edge sits on the target's bottom edge. If the primary lies
                    // further right, the horizontal guide runs from its top-left corner to the
                    // target's bottom-left corner, else from its top-right corner to the target's
                    // bottom-right corner; the distance is the gap between left edges.
                    if (y == cY2)
                    {
                        if (Math.Abs(x - cX) < dHoriz)
                        {
                            if (x > cX)
                            {
                                this.PositionHelpStartHoriz = new GridPoint(x, y);
                                this.PositionHelpEndHoriz = new GridPoint(cX, cY2);
                            }
                            else
                            {
                                this.PositionHelpStartHoriz = new GridPoint(x2, y);
                                this.PositionHelpEndHoriz = new GridPoint(cX2, cY2);
                            }
                            dHoriz = Math.Abs(x - cX);
                        }
                    }
                    #endregion
                    #region if (y2 == cY)
                    // The primary's bottom edge sits on the target's top edge. The guide joins the
                    // left corners when x2 > cX2 and the right corners otherwise, measured as the
                    // gap between right edges.
                    if (y2 == cY)
                    {
                        if (Math.Abs(x2 - cX2) < dHoriz)
                        {
                            if (x2 > cX2)
                            {
                                this.PositionHelpStartHoriz = new GridPoint(x, y2);
                                this.PositionHelpEndHoriz = new GridPoint(cX, cY);
                            }
                            else
                            {
                                this.PositionHelpStartHoriz = new GridPoint(x2, y2);
                                this.PositionHelpEndHoriz = new GridPoint(cX2, cY);
                            }
                            dHoriz = Math.Abs(x2 - cX2);
                        }
                    }
                    #endregion

                    #region if (y == cY || y2 == cY2)
                    // Top edges or bottom edges line up, both measured as the gap between left
                    // edges. When both match, the top-edge assignment runs last and wins. Example:
                    // primary (20,10,8,9) and target (5,10,8,9) match on both edges with x > cX,
                    // so the guide runs from (20,10) to (5,10) and dHoriz becomes 15.
                    if (y == cY || y2 == cY2)
                    {
                        bool yUnten = false;
                        bool yOben = false;
                        if (y2 == cY2)
                        {
                            yUnten = true;
                        }
                        if (y == cY)
                        {
                            yOben = true;
                        }

                        if (Math.Abs(x - cX) < dHoriz)
                        {
                            if (x > cX)
                            {
                                if (yUnten)
                                {
                                    PositionHelpStartHoriz = new GridPoint(x, y2);
                                    PositionHelpEndHoriz = new GridPoint(cX, cY2);
                                }
                                if (yOben)
                                {
                                    PositionHelpStartHoriz = new GridPoint(x, y);
                                    PositionHelpEndHoriz = new GridPoint(cX, cY);
                                }
                            }
                            else
                            {
                                if (yUnten)
                                {
                                    PositionHelpStartHoriz = new GridPoint(x2, y2);
                                    PositionHelpEndHoriz = new GridPoint(cX2, cY2);
                                }
                                if (yOben)
                                {
                                    PositionHelpStartHoriz = new GridPoint(x2, y);
                                    PositionHelpEndHoriz = new GridPoint(cX2, cY);
                                }
                            }
                            dHoriz = Math.Abs(x - cX);
                        }
                    }
                    #endregion
                }
            }

            #endregion
        }

        /// <summary>
        /// Two instances are equal when their primary DataItems share Index and TableName;
        /// secondary items are not compared. object.Equals is used for the null test because == on
        /// MovingObject would call the overloaded operator below.
        /// </summary>
        public bool Equals(MovingObject movingobject)
        {
            if (!object.Equals(movingobject, null))
            {
                if (this.DataItem.Index == movingobject.DataItem.Index
                    && this.DataItem.TableName == movingobject.DataItem.TableName)
                {
                    return true;
                }
            }
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// A null argument is passed on to base.Equals; any argument that is not a MovingObject is
        /// unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return base.Equals(obj);
            }
            if (obj is MovingObject)
            {
                return this.Equals((MovingObject)obj);
            }
            return false;
        }
        /// <summary>
        /// Both non-null: value equality through Equals. Otherwise the result is true only when
        /// both are null. The null tests use object.Equals because writing o1 == null inside this
        /// operator would call the operator again without end.
        /// </summary>
        public static bool operator ==(MovingObject o1, MovingObject o2)
        {
            if (!object.Equals(o1, null) && !object.Equals(o2, null))
            {
                if (o1.Equals(o2))
                {
                    return true;
                }
                return false;
            }
            else if (object.Equals(o1, o2))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// The exact negation of the == operator above; the two have to be changed together.
        /// </summary>
        public static bool operator !=(MovingObject o1, MovingObject o2)
        {
            if (!object.Equals(o1, null) && !object.Equals(o2, null))
            {
                if (o1.Equals(o2))
                {
                    return false;
                }
                return true;
            }
            else if (object.Equals(o1, o2))
            {
                return false;
            }
            return true;
        }
        #region Unittest
        /// <summary>
        /// Nested NUnit fixture. Its stubs serve active ports only, so every dragged item is a port
        /// and the active-text branch of initialize is not exercised.
        /// </summary>
        [TestFixture]
        class Test_MovingObject
        {
            #region classStubs
            /// <summary>
            /// Position is derived from X and Y, and TableName always reports
            /// ActivePort.Table_Name, so the stubs are told apart by Index alone.
            /// </summary>
            private class activePortStub : ActivePortStubTemplateEmpty
            {
                public override Core.Graphic.GridPoint Position
                {
                    get { return new GridPoint(this.X, this.Y); }
                    set { base.Position = value; }
                }
                public override int Index { get; set;  }
                public override int X { get; set; }
                public override int Y { get; set; }
                public override int Bounds_X { get; set; }
                public override int Bounds_Y { get; set; }
                public override int Bounds_Width { get; set; }
                public override int Bounds_Height { get; set; }
                public override string TableName
                {
                    get { return ActivePort.Table_Name; }
                    set {   base.TableName = value; }
                }
            }
            #region ProjectGetActivePortStub
            /// <summary>
            /// All returns Test_All, which the tests fill directly; IsCollisionWithActivePort
            /// records the last rectangle it received and returns Test_CollisionsRetVal.
            /// </summary>
            private class prjGetActPortStub : ProjectGetActivePortStubTemplateEmpty
            {
                public List<iActivePort> Test_All = new List<iActivePort>();
                public Nullable<Rect> Test_SearchForCollisionRect = null;
                public List<int> Test_CollisionsRetVal = new List<int>();

                #region overrides
                public override List<iActivePort> All()
                {
                    return Test_All;
                }
                public override List<int> IsCollisionWithActivePort(Rect area)
                {
                    Test_SearchForCollisionRect = area;
                    return Test_CollisionsRetVal;
                }
                #endregion
            }
            #endregion
            #region ProjectGetStub
            /// <summary>
            /// Only ActivePort is overridden, returning the port stub the test wired in.
            /// </summary>
            private class prjGetStub : ProjectGetStubTemplateEmpty
            {
                public prjGetActPortStub Test_ActivePorts;

                #region overrides
                public override iProjectGetActivePort ActivePort
                {
                    get
                    {
                        return Test_ActivePorts;
                    }
                }
                #endregion
            }
            #endregion
            #region ProjectStub
            /// <summary>
            /// Get returns the wired-in stub, and FieldSize is settable so SetupProject can fix it
            /// at 15x15.
            /// </summary>
            private class prjStub : ProjectStubTemplateEmpty
            {
                public prjGetStub Test_Get;

                #region overrides
                public override Cyvofen.Fmsc.Projects.Get.iProjectGet Get
                {
                    get
                    {
                        return Test_Get;
                    }
                }
                public override System.Windows.Size FieldSize
                {
                    get;
                    set;
                }
                #endregion
            }
            #endregion
            #region ScrollViewerStub
            /// <summary>
            /// Each property returns a public field the test sets through setScrollViewerPixel.
            /// </summary>
            private class scollViewerStub : IScrollViewer
            {
                public double Test_HorizontalOffset;
                public double Test_VerticalOffset;
                public double Test_ViewportHeight;
                public double Test_ViewportWidth;

                #region overrides
                public double HorizontalOffset
                {
                    get { return Test_HorizontalOffset; }
                }
                public double VerticalOffset
                {
                    get { return Test_VerticalOffset; }
                }
                public double ViewportHeight
                {
                    get { return Test_ViewportHeight; }
                }
                public double ViewportWidth
                {
                    get { return Test_ViewportWidth; }
                }
                #endregion
            }
            #endregion
            #endregion


            private prjStub _TestProject;
            #region SetupProject
            /// <summary>
            /// NUnit runs this before each test, so every test starts with an empty port list,
            /// 15x15 pixel cells and a scroll viewer with all values zero.
            /// </summary>
            [SetUp]
            public void SetupProject()
            {
                prjGetActPortStub actPortProv = new prjGetActPortStub();
                prjGetStub getProv = new prjGetStub();
                _TestProject = new prjStub();

                getProv.Test_ActivePorts = actPortProv;
                _TestProject.Test_Get = getProv;
                _TestProject.FieldSize = new System.Windows.Size(15, 15);

                _TestScrollViewer = new scollViewerStub();
            }
            #endregion
            /// <summary>
            /// Builds one port per index of the arrays, numbered from 1; every array must be at
            /// least as long as xPos.
            /// </summary>
            private iActivePort[] populateWorkspace(int[] xPos, int[] yPos, int[] xBounds, int[] yBounds, int[] boundsWidth, int[] boundsHeight)
            {
                iActivePort[] retVal = new iActivePort[xPos.Length];
                for (int i = 0; i < xPos.Length; i++)
                {
                    activePortStub actPrtDummy = new activePortStub()
                    {
                        Index = i + 1,
                        X = xPos[i],
                        Y = yPos[i],
                        Bounds_X = xBounds[i],
                        Bounds_Y = yBounds[i],
                        Bounds_Width = boundsWidth[i],
                        Bounds_Height = boundsHeight[i]
                    };
                    retVal[i] = actPrtDummy;
                }
                return retVal;
            }


            private scollViewerStub _TestScrollViewer;
            /// <summary>
            /// All four values are pixels, matching what calculateMoveHelpLine reads from the
            /// viewer.
            /// </summary>
            private void setScrollViewerPixel(double hOffset, double vOffset, double vpWidth, double vpHeight)
            {
                _TestScrollViewer.Test_ViewportHeight = vpHeight;
                _TestScrollViewer.Test_ViewportWidth = vpWidth;
                _TestScrollViewer.Test_HorizontalOffset = hOffset;
                _TestScrollViewer.Test_VerticalOffset = vOffset;
            }



            /// <summary>
            /// Drags the third port among three; the test expects only a horizontal guide, from x
            /// 75 to x 65 at y 68, and no vertical one.
            /// </summary>
            [Test]
            public void Test_MovingObject_2MachtesHorLeft()
            {
                List<iActivePort> tstProv = this._TestProject.Test_Get.Test_ActivePorts.Test_All;

                int[] xPos = new int[] { 48, 66, 76 };
                int[] yPos = new int[] { 59, 44, 59 };
                int[] xBounds = new int[] { -1, -1, -1 };
                int[] yBounds = new int[3];
                tstProv.AddRange(populateWorkspace(xPos, yPos, xBounds, yBounds, new int[]{8,8,8}, new int[] { 1, 24, 9 }));

                iActivePort mActP = _TestProject.Test_Get.Test_ActivePorts.Test_All[2];
                setScrollViewerPixel(14, 48, 2000, 5000);

                MovingObject movingObj = new MovingObject(mActP, _TestProject, _TestScrollViewer, GraphicTools.GetPixelPosition(mActP.Position, _TestProject.FieldSize));

                Assert.IsNull(movingObj.PositionHelpEndVert);
                Assert.IsNull(movingObj.PositionHelpStartVert);
                Assert.AreEqual(65, movingObj.PositionHelpEndHoriz.Value.X);
                Assert.AreEqual(68, movingObj.PositionHelpEndHoriz.Value.Y);

                Assert.AreEqual(75, movingObj.PositionHelpStartHoriz.Value.X);
                Assert.AreEqual(68, movingObj.PositionHelpStartHoriz.Value.Y);
            }
            /// <summary>
            /// Same shape with different rows and heights; the horizontal guide is expected at y
            /// 35.
            /// </summary>
            [Test]
            public void Test_MovingObject_2MachtesHorLeft_1()
            {
                List<iActivePort> tstProv = this._TestProject.Test_Get.Test_ActivePorts.Test_All;

                int[] xPos = new int[] { 42, 66, 76 };
                int[] yPos = new int[] { 35, 8, 26 };
                int[] xBounds = new int[] { -1, -1, -1 };
                int[] yBounds = new int[3];
                tstProv.AddRange(populateWorkspace(xPos, yPos, xBounds, yBounds, new int[] { 8, 8, 8 }, new int[] { 1, 27, 9 }));

                iActivePort mActP = _TestProject.Test_Get.Test_ActivePorts.Test_All[2];
                setScrollViewerPixel(14, 48, 2000, 5000);

                MovingObject movingObj = new MovingObject(mActP, _TestProject, _TestScrollViewer, GraphicTools.GetPixelPosition(mActP.Position, _TestProject.FieldSize));

                Assert.IsNull(movingObj.PositionHelpEndVert);
                Assert.IsNull(movingObj.PositionHelpStartVert);
                Assert.AreEqual(65, movingObj.PositionHelpEndHoriz.Value.X);
                Assert.AreEqual(35, movingObj.PositionHelpEndHoriz.Value.Y);

                Assert.AreEqual(75, movingObj.PositionHelpStartHoriz.Value.X);
                Assert.AreEqual(35, movingObj.PositionHelpStartHoriz.Value.Y);
            }

            /// <summary>
            /// Two ports that touch diagonally; both a vertical guide at x 113 and a horizontal
            /// guide at y 50 are expected.
            /// </summary>
            [Test]
            public void Test_MovingObject_2MachtesHorLeftVerTop()
            {
                List<iActivePort> tstProv = this._TestProject.Test_Get.Test_ActivePorts.Test_All;

                int[] xPos = new int[] { 106, 114 };
                int[] yPos = new int[] { 41, 50 };
                int[] xBounds = new int[] { -1, -1 };
                int[] yBounds = new int[2];
                tstProv.AddRange(populateWorkspace(xPos, yPos, xBounds, yBounds, new int[] { 8, 8 }, new int[] { 9, 9 }));

                iActivePort mActP = _TestProject.Test_Get.Test_ActivePorts.Test_All[1];
                setScrollViewerPixel(14, 48, 2000, 5000);

                MovingObject movingObj = new MovingObject(mActP, _TestProject, _TestScrollViewer, GraphicTools.GetPixelPosition(mActP.Position, _TestProject.FieldSize));

                Assert.AreEqual(113, movingObj.PositionHelpEndVert.Value.X);
                Assert.AreEqual(41, movingObj.PositionHelpEndVert.Value.Y);

                Assert.AreEqual(113, movingObj.PositionHelpStartVert.Value.X);
                Assert.AreEqual(50, movingObj.PositionHelpStartVert.Value.Y);

                Assert.AreEqual(105, movingObj.PositionHelpEndHoriz.Value.X);
                Assert.AreEqual(50, movingObj.PositionHelpEndHoriz.Value.Y);

                Assert.AreEqual(113, movingObj.PositionHelpStartHoriz.Value.X);
                Assert.AreEqual(50, movingObj.PositionHelpStartHoriz.Value.Y);
            }

            /// <summary>
            /// Scrolled far right and down, five ports, several in one column; the vertical guide
            /// to the nearest one, from y 56 to 55, is expected.
            /// </summary>
            [Test]
            public void Test_MovingObject_3MachtesVerTop()
            {
                List<iActivePort> tstProv = this._TestProject.Test_Get.Test_ActivePorts.Test_All;

                int[] xPos = new int[] { 174, 190, 190, 190,191 };
                int[] yPos = new int[] { 55, 49, 52, 55,56 };
                int[] xBounds = new int[] { -1, 0, 0, 0, -1 };
                int[] yBounds = new int[5];
                tstProv.AddRange(populateWorkspace(xPos, yPos, xBounds, yBounds, new int[] { 8, 8, 8, 8, 8 }, new int[] { 1, 1, 1, 1, 9 }));

                iActivePort mActP = _TestProject.Test_Get.Test_ActivePorts.Test_All[4];
                setScrollViewerPixel(1900, 550, 2000, 5000);

                MovingObject movingObj = new MovingObject(mActP, _TestProject, _TestScrollViewer, GraphicTools.GetPixelPosition(mActP.Position, _TestProject.FieldSize));

                Assert.AreEqual(190, movingObj.PositionHelpEndVert.Value.X);
                Assert.AreEqual(55, movingObj.PositionHelpEndVert.Value.Y);

                Assert.AreEqual(190, movingObj.PositionHelpStartVert.Value.X);
                Assert.AreEqual(56, movingObj.PositionHelpStartVert.Value.Y);
            }
            /// <summary>
            /// Unscrolled view with ports of height 1 above and below; the vertical guide is
            /// expected from y 15 to 13 at x 5.
            /// </summary>
            [Test]
            public void Test_MovingObject_2MachtesVerTop()
            {
                List<iActivePort> tstProv = this._TestProject.Test_Get.Test_ActivePorts.Test_All;

                int[] xPos = new int[] { 5, 6, 5 };
                int[] yPos = new int[] { 13, 15, 31 };
                int[] xBounds = new int[] { 0, -1, 0 };
                int[] yBounds = new int[3];
                tstProv.AddRange(populateWorkspace(xPos, yPos, xBounds, yBounds, new int[] { 8, 8, 8 }, new int[] { 1, 9, 1 }));

                iActivePort mActP = _TestProject.Test_Get.Test_ActivePorts.Test_All[1];
                setScrollViewerPixel(0, 0, 2000, 5000);

                MovingObject movingObj = new MovingObject(mActP, _TestProject, _TestScrollViewer, GraphicTools.GetPixelPosition(mActP.Position, _TestProject.FieldSize));

                Assert.AreEqual(5, movingObj.PositionHelpEndVert.Value.X);
                Assert.AreEqual(13, movingObj.PositionHelpEndVert.Value.Y);

                Assert.AreEqual(5, movingObj.PositionHelpStartVert.Value.X);
                Assert.AreEqual(15, movingObj.PositionHelpStartVert.Value.Y);
            }

            /// <summary>
            /// After moving the dragged port to (10,41) nothing lines up, so all four guide points
            /// must be null.
            /// </summary>
            [Test]
            public void Test_MovingObject_Constructor_NoAlignMatch()
            {
                List<iActivePort> tstProv = this._TestProject.Test_Get.Test_ActivePorts.Test_All;

                int[] xPos = new int[] { 4, 7, 2 };
                int[] yPos = new int[] { 6, 13, 54 };
                int[] xBounds = new int[] { -1, -1, -1 };
                int[] yBounds = new int[3];
                tstProv.AddRange(populateWorkspace(xPos, yPos, xBounds, yBounds, new int[] { 10, 6, 8 }, new int[] { 10, 12, 8 }));

                iActivePort mActP = _TestProject.Test_Get.Test_ActivePorts.Test_All[1];
                setScrollViewerPixel(14, 48, 2000, 5000);

                MovingObject movingObj = new MovingObject(mActP, _TestProject, _TestScrollViewer, GraphicTools.GetPixelPosition(mActP.Position, _TestProject.FieldSize));
                movingObj.Position = new GridPoint(10, 41);
                Assert.AreEqual(null, movingObj.PositionHelpStartHoriz);
                Assert.AreEqual(null, movingObj.PositionHelpEndHoriz);
                Assert.AreEqual(null, movingObj.PositionHelpStartVert);
                Assert.AreEqual(null, movingObj.PositionHelpEndVert);

            }

            /// <summary>
            /// Three ports in one column; after the move the vertical guide is expected at x 31
            /// from y 52 to y 63, with no horizontal guide.
            /// </summary>
            [Test]
            public void Test_MovingObject_Constructor_AlignMatchX()
            {
                List<iActivePort> tstProv = this._TestProject.Test_Get.Test_ActivePorts.Test_All;

                int[] xPos = new int[] { 32, 32, 32 };
                int[] yPos = new int[] { 28, 41, 54 };
                int[] xBounds = new int[] { -1, -1, -1 };
                int[] yBounds = new int[3];
                tstProv.AddRange(populateWorkspace(xPos, yPos, xBounds, yBounds, new int[] { 8, 8, 8 }, new int[] { 9, 9, 9 }));

                iActivePort mActP = _TestProject.Test_Get.Test_ActivePorts.Test_All[1];
                setScrollViewerPixel(14, 48, 2000, 5000);

                MovingObject movingObj = new MovingObject(mActP, _TestProject, _TestScrollViewer, GraphicTools.GetPixelPosition(mActP.Position, _TestProject.FieldSize));
                movingObj.Position = new GridPoint(31, 43);
                GridPoint gpStart = movingObj.PositionHelpStartVert.Value;
                GridPoint gpEnd = movingObj.PositionHelpEndVert.Value;
                Assert.AreEqual(31, gpStart.X);
                Assert.AreEqual(52, gpStart.Y);
                Assert.AreEqual(31, gpEnd.X);
                Assert.AreEqual(63, gpEnd.Y);

                Assert.AreEqual(null, movingObj.PositionHelpStartHoriz);
                Assert.AreEqual(null, movingObj.PositionHelpEndHoriz);
            }

            /// <summary>
            /// Three ports in one row; after the move the horizontal guide is expected at y 41 from
            /// x 44 to x 37, with no vertical guide.
            /// </summary>
            [Test]
            public void Test_MovingObject_Constructor_AlignMatchY()
            {
                List<iActivePort> tstProv = this._TestProject.Test_Get.Test_ActivePorts.Test_All;

                int[] xPos = new int[] { 38, 53, 67 };
                int[] yPos = new int[] { 41, 41, 41 };
                int[] xBounds = new int[] { -1, -1, -1 };
                int[] yBounds = new int[3];
                tstProv.AddRange(populateWorkspace(xPos, yPos, xBounds, yBounds, new int[] { 8, 8, 8 }, new int[] { 9, 9, 9 }));

                iActivePort mActP = _TestProject.Test_Get.Test_ActivePorts.Test_All[1];
                setScrollViewerPixel(14, 48, 2000, 5000);

                MovingObject movingObj = new MovingObject(mActP, _TestProject, _TestScrollViewer, GraphicTools.GetPixelPosition(mActP.Position, _TestProject.FieldSize));
                movingObj.Position = new GridPoint(44, 41);
                GridPoint gpStart = movingObj.PositionHelpStartHoriz.Value;
                GridPoint gpEnd = movingObj.PositionHelpEndHoriz.Value;
                Assert.AreEqual(44, gpStart.X);
                Assert.AreEqual(41, gpStart.Y);
                Assert.AreEqual(37, gpEnd.X);
                Assert.AreEqual(41, gpEnd.Y);

                Assert.AreEqual(null, movingObj.PositionHelpStartVert);
                Assert.AreEqual(null, movingObj.PositionHelpEndVert);
            }
            /// <summary>
            /// Moves the middle port two cells left and expects the horizontal guide from x 43 to x
            /// 31 at y 41.
            /// </summary>
            [Test]
            public void Test_MovingObject_Constructor_ProblemHoriz()
            {
                List<iActivePort> tstProv = this._TestProject.Test_Get.Test_ActivePorts.Test_All;

                int[] xPos = new int[] { 32, 46, 59 };
                int[] yPos = new int[] { 41, 41, 41 };
                int[] xBounds = new int[] { -1, -1, -1 };
                int[] yBounds = new int[3];
                tstProv.AddRange(populateWorkspace(xPos, yPos, xBounds, yBounds, new int[] { 8, 8, 8 }, new int[] { 9, 9, 9 }));

                iActivePort mActP = _TestProject.Test_Get.Test_ActivePorts.Test_All[1];
                setScrollViewerPixel(14, 48, 2000, 5000);

                MovingObject movingObj = new MovingObject(mActP, _TestProject, _TestScrollViewer, GraphicTools.GetPixelPosition(mActP.Position, _TestProject.FieldSize));
                movingObj.Position = new GridPoint(movingObj.Position.X - 2, movingObj.Position.Y);
                GridPoint gpStart = movingObj.PositionHelpStartHoriz.Value;
                GridPoint gpEnd = movingObj.PositionHelpEndHoriz.Value;
                Assert.AreEqual(43, gpStart.X);
                Assert.AreEqual(41, gpStart.Y);
                Assert.AreEqual(31, gpEnd.X);
                Assert.AreEqual(41, gpEnd.Y);

                Assert.AreEqual(null, movingObj.PositionHelpStartVert);
                Assert.AreEqual(null, movingObj.PositionHelpEndVert);
            }

            /// <summary>
            /// The dragged port has a target above it and one to its left, so both guides are
            /// expected.
            /// </summary>
            [Test]
            public void Test_MovingObject_MachtesHorLeftVerTop()
            {
                List<iActivePort> tstProv = this._TestProject.Test_Get.Test_ActivePorts.Test_All;

                int[] xPos = new int[] { 2, 18, 18 };
                int[] yPos = new int[] { 24, 11, 24 };
                int[] xBounds = new int[] { -1, -1, -1 };
                int[] yBounds = new int[3];
                tstProv.AddRange(populateWorkspace(xPos, yPos, xBounds, yBounds, new int[] { 8, 8, 8 }, new int[] { 9, 9, 9 }));

                iActivePort mActP = _TestProject.Test_Get.Test_ActivePorts.Test_All[2];
                setScrollViewerPixel(0, 0, 2000, 5000);

                MovingObject movingObj = new MovingObject(mActP, _TestProject, _TestScrollViewer, GraphicTools.GetPixelPosition(mActP.Position, _TestProject.FieldSize));

                Assert.AreEqual(17, movingObj.PositionHelpStartVert.Value.X);
                Assert.AreEqual(24, movingObj.PositionHelpStartVert.Value.Y);
                Assert.AreEqual(17, movingObj.PositionHelpEndVert.Value.X);
                Assert.AreEqual(11, movingObj.PositionHelpEndVert.Value.Y);

                Assert.AreEqual(17, movingObj.PositionHelpStartHoriz.Value.X);
                Assert.AreEqual(24, movingObj.PositionHelpStartHoriz.Value.Y);
                Assert.AreEqual(1, movingObj.PositionHelpEndHoriz.Value.X);
                Assert.AreEqual(24, movingObj.PositionHelpEndHoriz.Value.Y);
            }

            /// <summary>
            /// Same arrangement with a different list order and the first port dragged; both guides
            /// are expected again.
            /// </summary>
            [Test]
            public void Test_MovingObject_MachtesHorLeftVerTop_2()
            {
                List<iActivePort> tstProv = this._TestProject.Test_Get.Test_ActivePorts.Test_All;

                int[] xPos = new int[] { 16, 16, 2 };
                int[] yPos = new int[] { 16, 1, 16 };
                int[] xBounds = new int[] { -1, -1, -1 };
                int[] yBounds = new int[3];
                tstProv.AddRange(populateWorkspace(xPos, yPos, xBounds, yBounds, new int[] { 8, 8, 8 }, new int[] { 9, 9, 9 }));

                iActivePort mActP = _TestProject.Test_Get.Test_ActivePorts.Test_All[0];
                setScrollViewerPixel(0, 0, 2000, 5000);

                MovingObject movingObj = new MovingObject(mActP, _TestProject, _TestScrollViewer, GraphicTools.GetPixelPosition(mActP.Position, _TestProject.FieldSize));

                Assert.AreEqual(15, movingObj.PositionHelpStartVert.Value.X);
                Assert.AreEqual(16, movingObj.PositionHelpStartVert.Value.Y);
                Assert.AreEqual(15, movingObj.PositionHelpEndVert.Value.X);
                Assert.AreEqual(1, movingObj.PositionHelpEndVert.Value.Y);

                Assert.AreEqual(15, movingObj.PositionHelpStartHoriz.Value.X);
                Assert.AreEqual(16, movingObj.PositionHelpStartHoriz.Value.Y);
                Assert.AreEqual(1, movingObj.PositionHelpEndHoriz.Value.X);
                Assert.AreEqual(16, movingObj.PositionHelpEndHoriz.Value.Y);
            }

            /// <summary>
            /// Two ports in one row at y 6; only the horizontal guide from x 20 to x 5 is expected.
            /// </summary>
            [Test]
            public void Test_MovingObject_MachtHorLeft()
            {
                List<iActivePort> tstProv = this._TestProject.Test_Get.Test_ActivePorts.Test_All;

                int[] xPos = new int[] { 6, 21 };
                int[] yPos = new int[] { 6, 6 };
                int[] xBounds = new int[] { -1, -1 };
                int[] yBounds = new int[2];
                tstProv.AddRange(populateWorkspace(xPos, yPos, xBounds, yBounds, new int[] { 8, 8 }, new int[] { 9, 9 }));

                iActivePort mActP = _TestProject.Test_Get.Test_ActivePorts.Test_All[1];
                setScrollViewerPixel(0, 0, 2000, 5000);

                MovingObject movingObj = new MovingObject(mActP, _TestProject, _TestScrollViewer, GraphicTools.GetPixelPosition(mActP.Position, _TestProject.FieldSize));

                Assert.IsNull(movingObj.PositionHelpStartVert);
                Assert.IsNull(movingObj.PositionHelpEndVert);

                Assert.AreEqual(20, movingObj.PositionHelpStartHoriz.Value.X);
                Assert.AreEqual(6, movingObj.PositionHelpStartHoriz.Value.Y);
                Assert.AreEqual(5, movingObj.PositionHelpEndHoriz.Value.X);
                Assert.AreEqual(6, movingObj.PositionHelpEndHoriz.Value.Y);
            }

            /// <summary>
            /// Runs the same layout twice, the second time with the port list reversed and the
            /// dragged port at the other end, and expects identical guides. Each run also moves
            /// down one cell and expects the guide to switch from y 51 to y 43.
            /// </summary>
            [Test]
            public void Test_MovingObject_MachtHorRightMoveOneDown()
            {
                List<iActivePort> tstProv = this._TestProject.Test_Get.Test_ActivePorts.Test_All;

                int[] xPos = new int[] { 108, 119, 149 };
                int[] yPos = new int[] { 42, 43, 51 };
                int[] xBounds = new int[] { -1, -1, -1 };
                int[] yBounds = new int[3];
                tstProv.AddRange(populateWorkspace(xPos, yPos, xBounds, yBounds, new int[] { 8, 8, 8 }, new int[] { 9, 1, 1 }));

                iActivePort mActP = _TestProject.Test_Get.Test_ActivePorts.Test_All[0];
                setScrollViewerPixel(1000, 400, 2000, 5000);

                MovingObject movingObj = new MovingObject(mActP, _TestProject, _TestScrollViewer, GraphicTools.GetPixelPosition(mActP.Position, _TestProject.FieldSize));

                Assert.IsNull(movingObj.PositionHelpStartVert);
                Assert.IsNull(movingObj.PositionHelpEndVert);

                Assert.AreEqual(115, movingObj.PositionHelpStartHoriz.Value.X);
                Assert.AreEqual(51, movingObj.PositionHelpStartHoriz.Value.Y);
                Assert.AreEqual(156, movingObj.PositionHelpEndHoriz.Value.X);
                Assert.AreEqual(51, movingObj.PositionHelpEndHoriz.Value.Y);

                movingObj.Position = new GridPoint(movingObj.Position.X, movingObj.Position.Y + 1);

                Assert.IsNull(movingObj.PositionHelpStartVert);
                Assert.IsNull(movingObj.PositionHelpEndVert);

                Assert.AreEqual(115, movingObj.PositionHelpStartHoriz.Value.X);
                Assert.AreEqual(43, movingObj.PositionHelpStartHoriz.Value.Y);
                Assert.AreEqual(126, movingObj.PositionHelpEndHoriz.Value.X);
                Assert.AreEqual(43, movingObj.PositionHelpEndHoriz.Value.Y);
                // Clearing the shared list resets the workspace for the second run; tstProv still
                // refers to that same list.
                _TestProject.Test_Get.Test_ActivePorts.Test_All.Clear();

                tstProv = this._TestProject.Test_Get.Test_ActivePorts.Test_All;

                xPos = new int[] { 149, 119, 108 };
                yPos = new int[] { 51, 43, 42 };
                xBounds = new int[] { -1, -1, -1 };
                 yBounds = new int[3];
                tstProv.AddRange(populateWorkspace(xPos, yPos, xBounds, yBounds, new int[] { 8, 8, 8 }, new int[] { 1, 1, 9 }));

                 mActP = _TestProject.Test_Get.Test_ActivePorts.Test_All[2];
                setScrollViewerPixel(1000, 400, 2000, 5000);

                 // A new instance is needed because _NotMovingObjects is only collected in
                 // initialize.
                 movingObj = new MovingObject(mActP, _TestProject, _TestScrollViewer, GraphicTools.GetPixelPosition(mActP.Position, _TestProject.FieldSize));

                    Assert.IsNull(movingObj.PositionHelpStartVert);
                    Assert.IsNull(movingObj.PositionHelpEndVert);

                Assert.AreEqual(115, movingObj.PositionHelpStartHoriz.Value.X);
                Assert.AreEqual(51, movingObj.PositionHelpStartHoriz.Value.Y);
                Assert.AreEqual(156, movingObj.PositionHelpEndHoriz.Value.X);
                Assert.AreEqual(51, movingObj.PositionHelpEndHoriz.Value.Y);

                movingObj.Position = new GridPoint(movingObj.Position.X, movingObj.Position.Y + 1);



                    Assert.IsNull(movingObj.PositionHelpStartVert);
                    Assert.IsNull(movingObj.PositionHelpEndVert);

                Assert.AreEqual(115, movingObj.PositionHelpStartHoriz.Value.X);
                Assert.AreEqual(43, movingObj.PositionHelpStartHoriz.Value.Y);
                Assert.AreEqual(126, movingObj.PositionHelpEndHoriz.Value.X);
                Assert.AreEqual(43, movingObj.PositionHelpEndHoriz.Value.Y);
            }
        }
        #endregion
    }
}
