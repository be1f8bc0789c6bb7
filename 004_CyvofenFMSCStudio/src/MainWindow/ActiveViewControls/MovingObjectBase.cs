/*
 * Tracks one port or text item while it is dragged on a grid. The constructor derives a grid
 * rectangle from the item twice, once as the live bounds and once as the start position. Setting
 * Position moves the bounds, writes the matching coordinates back to the item, reruns the port
 * collision check and updates the moved flag. The objects left out of the collision check come
 * from the owner when one is given, and otherwise from this object cast to MovingObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Graphic;
using Cyvofen.Fmsc.Projects;

namespace Cyvofen.FMSCStudio.MainWindow.ActiveViewControls
{
    internal class MovingObjectBase
    {
        protected iProject _Project;
        internal bool _MovingCollision= false;
        public GridPoint? PositionHelpStartHoriz;
        public GridPoint? PositionHelpEndHoriz;
        public GridPoint? PositionHelpStartVert;
        public GridPoint? PositionHelpEndVert;

        protected iPositionItem _DataItem;
        protected GridRect _BoundsGridRect;


        private MovingObject _Owner;
        internal bool _WurdeBewegt;
        protected GridRect _InitialGridRect;

        internal MovingObjectBase(){
        }


        public MovingObjectBase(iPositionItem pItem, iProject prj, MovingObject owner){
            _Project = prj;
            _DataItem = pItem;
            _Owner = owner;
            // Each call builds its own rectangle, so moving the bounds leaves the start rectangle
            // unchanged for the moved check.
            _BoundsGridRect = generateGridRect(pItem);
            _InitialGridRect = generateGridRect(pItem);
        }

        /// <summary>
        /// Items match by table name and index, not by reference, so two objects wrapping the same
        /// record compare equal.
        /// </summary>
        public bool IsEqual(iPositionItem posItem){
            return(posItem.TableName == this.DataItem.TableName &&
                posItem.Index == this.DataItem.Index);
        }

        public Point PixelPosition
        {
            get
            {
                return GraphicTools.GetPixelPosition(this.Position, _Project.FieldSize);
            }
        }

        /// <summary>
        /// Returns the result of the last collision check made in the Position setter, and stays
        /// false until that check has run.
        /// </summary>
        public virtual bool MovingCollision
        {
            get {
                return _MovingCollision;
            }
        }
        public iPositionItem DataItem
        {
            get { return _DataItem; }
        }

        public GridRect BoundsGridRect
        {
            get { return _BoundsGridRect; }
        }

        public bool WurdeBewegt
        {
            get { return _WurdeBewegt; }
        }
        

        public virtual GridPoint Position
        {
            get { return _BoundsGridRect.Position; }

            set {
                // Setting the same X and Y again does nothing, so the collision check and the
                // moved flag are only recomputed on a real move.
                if ((_BoundsGridRect.X != value.X) ||
                    (_BoundsGridRect.Y != value.Y)) 
                {
                    _BoundsGridRect.X = value.X;
                    _BoundsGridRect.Y = value.Y;

                    int XOffset = 0;
                    int YOffset = 0;

                    // A port's bounds start Bounds_X and Bounds_Y cells away from the item, so
                    // subtracting them below inverts generateGridRect: bounds X 12 with Bounds_X 2
                    // gives item X 10.
                    if (_DataItem is iActivePort){
                        XOffset = ((iActivePort)_DataItem).Bounds_X;
                        YOffset = ((iActivePort)_DataItem).Bounds_Y;
                    }

                    // Text that is not left-aligned is anchored at its right edge: with a text width of 45 px
                    // and a field width of 10, XOffset is -5, so the item X lands five cells right
                    // of the bounds X.
                    if (_DataItem is iActiveText &&
                        ((iActiveText)_DataItem).FormattedText.TextAlignment != TextAlignment.Left)
                    {
                        double twidth = ((iActiveText)_DataItem).FormattedText.WidthIncludingTrailingWhitespace;
                        XOffset = Convert.ToInt32(Math.Ceiling(twidth / _Project.FieldSize.Width))* -1;
                    }
                    
                    _DataItem.X = _BoundsGridRect.X - XOffset;
                    _DataItem.Y = _BoundsGridRect.Y - YOffset;

                    //Check, ob der Aktuelle Port auf einem Port liegt
                    if (_DataItem is iActivePort && this is MovingObject || _Owner!=null){
                        // Because && binds tighter than ||, the check runs whenever an owner is
                        // set, or for a port that is itself a MovingObject. A collision is any
                        // overlapping port other than this item, the objects moving with it and a
                        // port owner.
                        List<int> listPortsCollision = _Project.Get.ActivePort.IsCollisionWithActivePort(this.BoundsGridRect.GetRealRect(_Project.FieldSize));
                        listPortsCollision.Remove(_DataItem.Index);
                        MovingObjectBase[] MovingObjects = (_Owner!=null)? _Owner.MovingObjects : ((MovingObject)this).MovingObjects;
                        foreach (MovingObjectBase mo in MovingObjects)
                        {
                            listPortsCollision.Remove(mo.DataItem.Index);
                        }

                        if (_Owner != null && _Owner.DataItem is iActivePort){
                            listPortsCollision.Remove(_Owner.DataItem.Index);
                        }
                        _MovingCollision = (listPortsCollision.Count > 0) ? true : false;

                    }

                    // The flag compares against the start rectangle, so dragging back to the start
                    // clears it again.
                    if (_BoundsGridRect.Position.Equals(_InitialGridRect.Position)){
                        _WurdeBewegt = false;
                    }else{
                        _WurdeBewegt = true;
                    }

                    
                    
                }
            }
        }

        /// <summary>
        /// A port's rectangle is offset from the item position by its Bounds values, and any other
        /// item must be an iActiveText or the cast throws. Text height rounds down and width rounds
        /// up in cells: 45 px wide and 25 px high on 10 by 10 fields gives 5 by 2, placed at the
        /// item X when left-aligned and otherwise at X minus 5.
        /// </summary>
        protected GridRect generateGridRect(iPositionItem positionItem){
            GridRect ret;
            if (positionItem is iActivePort){
                ret = new GridRect(((iActivePort)positionItem).Bounds_X + positionItem.X,
                    ((iActivePort)positionItem).Bounds_Y + positionItem.Y,
                    ((iActivePort)positionItem).Bounds_Width,
                    ((iActivePort)positionItem).Bounds_Height);

            }else{
                //Bounds berechnen
                double pxHeight = ((iActiveText)positionItem).FormattedText.Height;
                double Height = Math.Floor(pxHeight / _Project.FieldSize.Height);
                double Width = Math.Ceiling(((iActiveText)positionItem).FormattedText.Width / _Project.FieldSize.Width);
                if ((int)((iActiveText)positionItem).FormattedText.TextAlignment == 0) //Links
                {
                    ret = new GridRect(positionItem.X, positionItem.Y, (int)Width, (int)Height);
                }else{
                    ret = new GridRect(positionItem.X - (int)Width, positionItem.Y, (int)Width, (int)Height);
                }
            }
            return ret;
        }
        
    }






}
