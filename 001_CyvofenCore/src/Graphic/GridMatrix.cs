using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Cyvofen.Core.Errorhandling;

namespace Cyvofen.Core.Graphic
{
    /// <summary>
    /// A datastructure to save values to gridrelated points.
    /// </summary>
  
    #region public class GridMatrix
    public class GridMatrix
    {
        #region protected fields

        /// <summary>
        /// <see cref="ErrorConfig"/>.
        /// </summary>
        [NonSerialized]
        protected ErrorConfig _pEC = new ErrorConfig(errStream, "CyvofenFMSCLib", 64);

        #endregion

        #region private fields
        /// <summary>
        /// Stores the values of the Grid.
        /// </summary>
        private DataTable _DieMatrix;
        
        /// <summary>
        /// Stream 
        /// </summary>
        [NonSerialized]
        private static System.IO.Stream errStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Core.ErrTxt_FCoreLib.xml");
        #endregion

        #region CTOR / DTOR

        /// <summary>
        /// Initializes a new instance of the <see cref="GridMatrix"/> without parameters.<br></br>
        /// Generates an <see cref="DataTable"/> as Datastore.
        /// </summary>
        /// 

        [SuppressMessage("Microsoft.Design", "CA1062")]
        public GridMatrix()
        {
            this._DieMatrix = new DataTable();
        }

        #endregion

        #region public methods
               
        /// <summary>
        /// Gets an Object that is stored on the hereby specified position in the grid. Indexes start with (1;1).
        /// </summary>
        /// <param name="X">X-Position.</param>
        /// <param name="Y">Y-Position.</param>
        /// <param name="faultvalue">Gives back this value as a faultvalue.</param>
        /// <returns>Returns the object from the specified position.</returns>
        /// 
        public int Get(int X, int Y,int faultvalue)
        {
            int returnvalue = faultvalue;
            // Only the upper bounds are checked; X or Y below 1 gives a negative index and throws.
            if (X <= this._DieMatrix.Columns.Count && Y <= this._DieMatrix.Rows.Count)
            {
                // Fields created by column growth default to 0, but a row added after that column
                // existed leaves the cell empty unless Set fills it, and casting an empty cell to
                // int throws.
                returnvalue = (int)this._DieMatrix.Rows[Y - 1][X - 1];
            }
            return returnvalue;
        }

        /// <summary>
        /// Sets the stored value of the grid on the related position to the specified value. Indexes start with (1;1).
        /// </summary>
        /// <param name="pos"><see cref="GridRect">Grid-Position</see>.</param>
        /// <param name="verweisobjekt">New stored value.</param>
        /// 
        public void Set(GridRect pos, int verweisobjekt)
        {
            // Columns are added before rows so that every new row already has all columns; 1-based
            // pos.Right is the number of columns needed.
            while (this._DieMatrix.Columns.Count < pos.Right)                   // generates the necessary amount of colmuns in the Datastore.
            {
                DataColumn ZeilenIndex = new DataColumn();
                ZeilenIndex.DataType = typeof(int);
                // The default of 0 lets the comparisons in SetBorder and SetLine read cells that
                // have never been written.
                ZeilenIndex.DefaultValue = 0;
                _DieMatrix.Columns.Add(ZeilenIndex);
            }

            while (this._DieMatrix.Rows.Count < pos.Bottom)                     // generates the necessary amount of rows in the Datastore.
            {
                _DieMatrix.Rows.Add();
            }

            // Bounds are inclusive on both ends, so a GridRect of width 3 at X = 2 fills columns 2
            // to 4.
            for (int i = pos.Y; i <= pos.Bottom; i++) // Set Value of all fields from MatrixPosY to MatrixPosY + Height
            {
                for (int j = pos.X; j <= pos.Right; j++) // Set Value of all fields from MatrixPosX to MatrixPosX + Width
                {
                    this._DieMatrix.Rows[i - 1][j - 1] = verweisobjekt;
                }
            }
        }

        /// <summary>
        /// Sets the border fields of the <see cref="GridRect"/> to the specified value, where the stored value is not greater.
        /// </summary>
        /// <param name="pos"><see cref="GridRect">Grid-Position</see>.</param>
        /// <param name="verweisobjekt">New stored value.</param>
        public void SetBorder(GridRect pos, int verweisobjekt)
        {
            while (this._DieMatrix.Columns.Count < pos.Right)                   // generates the necessary amount of colmuns in the Datastore.
            {
                DataColumn ZeilenIndex = new DataColumn();
                ZeilenIndex.DataType = typeof(int);
                ZeilenIndex.DefaultValue = 0;
                _DieMatrix.Columns.Add(ZeilenIndex);
            }

            while (this._DieMatrix.Rows.Count < pos.Bottom)                     // generates the necessary amount of rows in the Datastore.
            {
                _DieMatrix.Rows.Add();
            }

            #region top and bottom
            int i = pos.Y;
            for (int j = pos.X; j <= pos.Right; j++)
            {
                // A cell is overwritten when the new value is greater than or equal to the stored
                // one, so a lower value never replaces a higher one.
                if ((int)this._DieMatrix.Rows[i - 1][j - 1] <= verweisobjekt)
                {
                    this._DieMatrix.Rows[i - 1][j - 1] = verweisobjekt;
                }
            }

            // For a rect of height 1, Y equals Bottom and the same row is visited twice, which has
            // no effect because the writes are repeated.
            i = pos.Bottom;
            for (int j = pos.X; j <= pos.Right; j++)
            {
                if ((int)this._DieMatrix.Rows[i - 1][j - 1] <= verweisobjekt)
                {
                    this._DieMatrix.Rows[i - 1][j - 1] = verweisobjekt;
                }
            }
            #endregion
            #region left and right
            int k = pos.X;
            for (int l = pos.Y; l <= pos.Bottom; l++)
            {
                if ((int)this._DieMatrix.Rows[l - 1][k - 1] <= verweisobjekt)
                {
                    this._DieMatrix.Rows[l - 1][k - 1] = verweisobjekt;
                }
            }

            k = pos.Right;
            for (int l = pos.Y; l <= pos.Bottom; l++)
            {
                if ((int)this._DieMatrix.Rows[l - 1][k - 1] <= verweisobjekt)
                {
                    this._DieMatrix.Rows[l - 1][k - 1] = verweisobjekt;
                }
            }
            #endregion
        }

        /// <summary>
        /// Sets a line of the given form ONLY if <see cref="GridPoint.X"/> or <see cref="GridPoint.Y"/> of <paramref name="a"/> and <paramref name="b"/> are equal.
        /// </summary>
        /// <param name="a">Grid-Position 1.</param>
        /// <param name="b">Grid-Position 2.</param>
        /// <param name="verweisobjekt">Value to set into the <see cref="GridMatrix"/>.</param>
        /// 
        public void SetLine(GridPoint a, GridPoint b, int verweisobjekt)
        {
            #region extend
            // The matrix is grown to the larger point of each axis before writing, so a line may
            // run in either direction.
            int f = Math.Max(a.X, b.X);
            while (this._DieMatrix.Columns.Count < f) // generates the necessary amount of colmuns in the Datastore.
            {
                DataColumn ZeilenIndex = new DataColumn();
                ZeilenIndex.DataType = typeof(int);
                ZeilenIndex.DefaultValue = 0;
                _DieMatrix.Columns.Add(ZeilenIndex);
            }

            f = Math.Max(a.Y, b.Y);
            while (this._DieMatrix.Rows.Count < f) // generates the necessary amount of rows in the Datastore. 
            {
                _DieMatrix.Rows.Add();
            }
            #endregion

            int g;
            // When both coordinates differ, nothing is written, although the matrix may already
            // have been enlarged above.
            if (a.Y == b.Y)
            {
                g = Math.Min(a.X, b.X);
                f = Math.Max(a.X, b.X);
                for (; g <= f; g++)
                {
                    if ((int)this._DieMatrix.Rows[a.Y-1][g-1] <= verweisobjekt)
                    {
                        // Values at or above UInt16.MaxValue are added to the stored value instead
                        // of replacing it; for example, 10 stored and 65535 written gives 65545.
                        // Repeated writes can exceed the range of int.
                        if (verweisobjekt >= UInt16.MaxValue) //ic6 < 65535
                        {
                            this._DieMatrix.Rows[a.Y - 1][g - 1] = (int)this._DieMatrix.Rows[a.Y - 1][g - 1] + verweisobjekt;
                        }
                        else
                        {
                            this._DieMatrix.Rows[a.Y - 1][g - 1] = verweisobjekt;
                        }
                    }
                }
            }
            else if (a.X == b.X)
            {
                g = Math.Min(a.Y, b.Y);
                f = Math.Max(a.Y, b.Y);
                for (; g <= f; g++)
                {
                    if ((int)this._DieMatrix.Rows[g - 1][a.X - 1] <= verweisobjekt)
                    {
                        if (verweisobjekt >= UInt16.MaxValue) //ic6 < 65535
                        {
                            this._DieMatrix.Rows[g-1][a.X-1] = (int)this._DieMatrix.Rows[g - 1][a.X - 1] + verweisobjekt;
                        }
                        else
                        {
                            this._DieMatrix.Rows[g-1][a.X-1] = verweisobjekt;
                        }
                    }
                }
            }
        }

        

        /// <summary>
        /// Getterproperty for the implemented Rows.Count of <see cref="GridMatrix._DieMatrix"/>.
        /// </summary>
        public int Height
        {
            get { return this._DieMatrix.Rows.Count; }
        }

        /// <summary>
        /// Getterproperty for the implemented Columns.Count of <see cref="GridMatrix._DieMatrix"/>.
        /// </summary>        
        public int Width
        {
            get { return this._DieMatrix.Columns.Count; }
        }

        #endregion

        #region protected delegates and Events

        /// <summary>
        /// The event is declared but never raised here, even when Set or SetLine grows the matrix.
        /// </summary>
        public delegate void GridSizeChangedHandler(GridSize OldGridSize, GridSize NewGridSize);

        /// <summary>
        /// Event raised, if the <see cref="GridSize">Size of the GridMatrix changes</see>.
        /// </summary>
        public event GridSizeChangedHandler GridSizeChanged;

        #endregion
    }
    #endregion


    #region public class GridRect
    /// <summary>
    /// The graphical boundaries of an Object on a <see cref="GridMatrix"/>. 
    /// </summary>
    
    [Serializable]
    public struct GridRect
    {
        #region internal variables
        private int _X;
        private int _Y;
        private int _Width;
        private int _Height;
        private int _Right;
        private int _Bottom;
        #endregion

        #region public Properties

        /// <summary>
        /// Gets or sets the X-Coordinate of the GridRect.
        /// </summary>
        public int X
        {
            get { return this._X; }
            set
            {
                this._X = value;
                // Right and Bottom are stored, not computed, so every setter of X, Y, Width or
                // Height must update them as 1-based inclusive edges; for example, X = 2 and Width
                // = 3 give Right = 4.
                this._Right = this._X + this._Width-1; //Recalc Right Edge
            }
        }

        /// <summary>
        /// Gets and sets the Y-Corrdinate of the GridRect.
        /// </summary>
        public int Y
        {
            get { return this._Y; }
            set 
            { 
                this._Y = value;
                this._Bottom = this._Y + this._Height -1; //Recalc Bottom Edge
            }
        }

        /// <summary>
        /// Gets or sets the width of the GridRect.
        /// </summary>
        public int Width
        {
            get { return this._Width; }
            set
            {
                this._Width = value;
                this._Right = this._X + this._Width - 1;  //Recalc Right Edge
            }
        }

        /// <summary>
        /// Gets or sets the height of the GridRect.
        /// </summary>
        public int Height
        {
            get { return this._Height; }
            set
            {
                this._Height = value;
                this._Bottom = this._Y + this._Height - 1; //Recalc Bottom Edge
            }
        }

        /// <summary>
        /// Gets the X-Position of the right end of the GridRect.
        /// </summary>
        public int Right
        {
            get { return this._Right; }
        }

        /// <summary>
        /// Gets the Y-Position of the lower end of the GridRect.
        /// </summary>
        public int Bottom
        {
            get { return this._Bottom; }
        }

        /// <summary>
        /// Gets and sets the Position of the Rect.
        /// <list type="table">
        /// <listheader><description>Sets the values of</description></listheader>
        /// <item><description>X </description></item>
        /// <item><description>Y </description></item>
        /// </list>
        /// by reading out the input <see cref="GridPoint">gridpoint</see>.
        /// </summary>
        /// 

        public GridPoint Position
        {
            get { return new GridPoint(this.X, this.Y); }
            set { this.X = value.X; this.Y = value.Y; }
        }

        /// <summary>
        /// Gets and sets the size of the GridRect. 
        /// <list type="table">
        /// <listheader><description>Sets the values of</description></listheader>
        /// <item><description>Height</description></item>
        /// <item><description>Width</description></item>
        /// </list>
        /// by reading out the input<see cref="GridSize">gridsize</see>
        /// </summary>
        ///
        public GridSize Size
        {
            get { return new GridSize(this.Width, this.Height); }
            set { this.Width = value.Width; this.Height = value.Height; }
        }
        #endregion

        #region CTOR

        /// <summary>
        /// Initializes a new instance of the <see cref="GridRect"/> with the specified <see cref="GridSize"/>.<br/>
        /// Position is set to (1,1) .
        /// </summary>
        /// <param name="size">Size of <see cref="GridRect"/>.</param>
        public GridRect(GridSize size)
        {
            this._X = 1;
            this._Y = 1;
            this._Width = size.Width;
            this._Height = size.Height;
            // Unlike the setters, the point constructor below leaves out the -1, so its Right and
            // Bottom equal its position.
            this._Bottom = this._Y + this._Height - 1;
            this._Right = this._X + this._Width - 1;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GridRect"/> with the specified <see cref="GridPoint"/>.<br/>
        /// Size is set to (0,0).
        /// </summary>
        /// <param name="point">Point of <see cref="GridRect"/>.</param>
        public GridRect(GridPoint point)
        {
            this._X = point.X;
            this._Y = point.Y;
            this._Width = 0;
            this._Height = 0;
            this._Bottom = this._Y + this._Height;
            this._Right = this._X + this._Width;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GridRect"/> with the specified <see cref="GridPoint.X"/> and <see cref="GridPoint.Y"/> and <see cref="GridSize.Width"/> and <see cref="GridSize.Height"/>.
        /// </summary>
        /// <param name="point">Position of the <see cref="GridRect"/> by <see cref="GridPoint">gridcoordinates</see>.</param>
        /// <param name="size">Size of the <see cref="GridRect"/>.</param>
        public GridRect(GridPoint point, GridSize size)
        {
            this._X = point.X;
            this._Y = point.Y;
            this._Width = size.Width;
            this._Height = size.Height;
            // These edges use the same inclusive rule as the setters.
            this._Bottom = this._Y + this._Height - 1;
            this._Right = this._X + this._Width - 1;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GridRect"/> with the specified gridcoordinates and size.
        /// </summary>
        /// <param name="x">Position of the <see cref="GridRect"/> by intparameter.</param>
        /// <param name="y">Position of the <see cref="GridRect"/> by intparameter.</param>
        /// <param name="width">Width of the <see cref="GridRect"/> by gridscaling.</param>
        /// <param name="height">Height of the <see cref="GridRect"/> by gridscaling.</param>
        public GridRect(int x, int y, int width, int height)
        {
            this._X = x;
            this._Y = y;
            this._Width = width;
            this._Height = height;
            this._Bottom = this._Y + this._Height - 1;
            this._Right = this._X + this._Width - 1;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GridRect"/> from a <see cref="Rect"/> in pixels and the real size of a field.
        /// </summary>
        /// <param name="rect">Boundaries in pixels.</param>
        /// <param name="fieldsize">Realsize of one field in pixel.</param>
        public GridRect(Rect rect, Size fieldsize)
        {
            this._X = 0;
            this._Y = 0;
            this._Width = 0;
            this._Height = 0;
            this._Bottom = 0;
            this._Right = 0;
            try
            {
                // Position is set before Width and Height so that Right and Bottom, which are
                // recomputed on each assignment, use the final position.
                this.Position = GraphicTools.GetGridPosition(rect.Location, fieldsize);
                // Convert.ToInt32 rounds half to even, so a width of 2.5 fields becomes 2 and 3.5
                // becomes 4.
                this.Width = Convert.ToInt32(rect.Width / fieldsize.Width);
                this.Height = Convert.ToInt32(rect.Height / fieldsize.Height);
            }
            catch (Exception)
            {
                // Any exception from the conversion, for example an overflow with a field size of
                // 0, comes out as NotImplementedException and loses the original cause.
                throw new NotImplementedException();
            }
        }
        
        #endregion

        #region public Methods
        /// <summary>
        /// Returns a <see cref="Rect"/>. 
        /// Calculation is based on real size of a field, that is passed int with the parameter. 
        /// </summary>
        /// <param name="fieldsize">Realsize of one field in pixel.</param>
        /// <returns>Returns a <see cref="Rect"/> that described the boundaries of the <see cref="GridRect"/>.</returns>
        ///
        public Rect GetRealRect(Size fieldsize)
        {
            // X and Y are shifted down by 1 to match the 1-based coordinates; for example, X = 3
            // with a field width of 10 starts at pixel 20.
            Rect returnValue = new Rect(
                (this._X - 1) * fieldsize.Width,
                (this._Y - 1) * fieldsize.Height,
                this._Width * fieldsize.Width,
                this._Height * fieldsize.Height);
            return returnValue;
        }
        #endregion
    }
    #endregion
}
