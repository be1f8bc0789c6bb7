using System;

namespace Cyvofen.Core.Graphic
{
    /// <summary>
    /// A position on the grid of a <see cref="GridMatrix"/>, in grid fields.
    /// </summary>
    [Serializable]
    public struct GridPoint
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GridPoint"/> with the specified coordinates.
        /// </summary>
        public GridPoint(int x, int y) : this()
        {
            this.X = x;
            this.Y = y;
        }

        /// <summary>
        /// Gets or sets the X-Coordinate.
        /// </summary>
        public int X { get; set; }

        /// <summary>
        /// Gets or sets the Y-Coordinate.
        /// </summary>
        public int Y { get; set; }

        public static bool operator ==(GridPoint a, GridPoint b)
        {
            return a.X == b.X && a.Y == b.Y;
        }

        public static bool operator !=(GridPoint a, GridPoint b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is GridPoint && this == (GridPoint)obj;
        }

        public override int GetHashCode()
        {
            return (this.X * 397) ^ this.Y;
        }

        public override string ToString()
        {
            return "(" + this.X + ";" + this.Y + ")";
        }
    }

    /// <summary>
    /// The size of an object on the grid of a <see cref="GridMatrix"/>, in grid fields.
    /// </summary>
    [Serializable]
    public struct GridSize
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GridSize"/> with the specified width and height.
        /// </summary>
        public GridSize(int width, int height) : this()
        {
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        public int Height { get; set; }
    }
}
