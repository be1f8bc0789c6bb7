using System.Windows;
using System.Windows.Media;

namespace Cyvofen.Core.Graphic
{
    /// <summary>
    /// Tools fro calculating stuff like [X;Y] positions from pixel 
    /// measurments or rectangle dependencies.
    /// </summary>
    public class GraphicTools
    {
        #region public static methods
        /// <summary>
        /// Converts Realworld measurements of Pixles to GridPoints of GridSize
        /// <code>
        /// 
        /// //Conversionformula PixelPos to GridPoint
        ///
        ///                                                                           
        ///         GridPoint.X = PixelPos.X div FieldSize.Width                      
        ///         if(PixelPos.X mod FieldSize.Width != 0 or GridPoint.X == 0)       
        ///         {                                                                 
        ///             GridPoint.X + 1                                               
        ///         }                                                                 
        ///         GridPoint.Y = PixelPos.Y div FieldSize.Height                     
        ///         if(PixelPos.Y mod FieldSize.Height != 0 or GridPoint.Y == 0)      
        ///         {                                                                 
        ///             GridPoint.Y + 1                                               
        ///         }                                                                 
        /// 
        /// 
        /// </code>
        /// </summary>
        /// <param name="PixelPos">The Position of the Pixel in the real World</param>
        /// <param name="FieldSize">The Size of the GridField</param>
        /// <returns>The GridPoint</returns>
        public static GridPoint GetGridPosition(Point PixelPos, Size FieldSize)
        {
            // Grid coordinates are 1-based. For example, with a field width of 10, X = 25 gives
            // column 3, X = 20 gives column 2 and X = 0 gives column 1.
            GridPoint GPos = new GridPoint();
            GPos.X = (int)(PixelPos.X / FieldSize.Width);
            // A pixel exactly on a field boundary stays in the lower field, except 0, which is
            // moved up to field 1 so that no column 0 comes out.
            if (PixelPos.X % FieldSize.Width != 0 || GPos.X == 0)
            {
                GPos.X += 1;
            }
            GPos.Y = (int)(PixelPos.Y / FieldSize.Height);
            if (PixelPos.Y % FieldSize.Height != 0 || GPos.Y == 0)
            {
                GPos.Y += 1;
            }
            return GPos;
        }

        /// <summary>
        /// Gets <see cref="System.Windows.Point"/> from <paramref name="GridPos"/> by conversion based on the size of a field.
        /// </summary>
        /// <param name="GridPos">Position to convert into <see cref="Point"/>.</param>
        /// <param name="FieldSize">FieldSize for the calculation.</param>
        /// <returns>Returns an instance of <see cref="System.Windows.Point"/> that is the calculated position of <paramref name="GridPos"/> in WPF-Space.</returns>
        ///           
        public static Point GetPixelPosition(GridPoint GridPos, Size FieldSize)
        {
            Point PixelPos = new Point();
            // This is the inverse of GetGridPosition for the field's top-left corner; for example,
            // column 3 with width 10 gives X = 20.
            PixelPos.X = (GridPos.X-1) * FieldSize.Width;
            PixelPos.Y = (GridPos.Y-1) * FieldSize.Height;
            return PixelPos;
        }

        /// <summary>
        /// Gets a WPF <see cref="Rect"/> from two <see cref="Point">WPF-Points.</see> by calculating.
        /// </summary>
        /// <param name="P1">Position 1.</param>
        /// <param name="P2">Position 2.</param>
        /// <returns>Returns an Instance of <see cref="Rect"/> that contains Position 1 and 2.</returns>
        ///           
        public static Rect GetRectFromTwoPoints(Point P1, Point P2)
        {
            Rect R1 = new Rect();
            // Equal coordinates take the else branch and give a width of 0.
            if (P2.X > P1.X)
            {
                R1.X = P1.X;
                R1.Width = P2.X - P1.X;
            }
            else
            {
                R1.X = P2.X;
                R1.Width = P1.X - P2.X;
            }
            if (P2.Y > P1.Y)
            {
                R1.Y = P1.Y;
                R1.Height = P2.Y - P1.Y;
            }
            else
            {
                R1.Y = P2.Y;
                R1.Height = P1.Y - P2.Y;
            }
            return R1;
        }

        /// <summary>
        /// Gets a WPF <see cref="Rect"/> from two <see cref="Point">WPF-Points</see>, enlarged by the thickness of the <see cref="Pen"/>.
        /// </summary>
        /// <param name="P1">Position 1.</param>
        /// <param name="P2">Position 2.</param>
        /// <param name="pen">Pen whose thickness enlarges the <see cref="Rect"/>.</param>
        /// <returns>Returns an Instance of <see cref="Rect"/> that contains Position 1 and 2.</returns>
        public static Rect GetRectFromTwoPoints(Point P1, Point P2, Pen pen)
        {
            Rect R1 = new Rect();
            // The pen thickness is cut down to an int, so a 0.5 pen adds nothing.
            int offset = 1;
            if (P2.X > P1.X)
            {
                // Only the left and top edges move outward by the thickness, while Width grows by
                // the thickness, so the right and bottom edges stay at the larger point.
                R1.X = P1.X - (int)pen.Thickness*offset;
                R1.Width = P2.X - P1.X + (int)pen.Thickness * offset;
            }
            else
            {
                R1.X = P2.X - (int)pen.Thickness * offset;
                R1.Width = P1.X - P2.X + (int)pen.Thickness * offset;
            }
            if (P2.Y > P1.Y)
            {
                R1.Y = P1.Y - (int)pen.Thickness * offset;
                R1.Height = P2.Y - P1.Y + (int)pen.Thickness * offset;
            }
            else
            {
                R1.Y = P2.Y - (int)pen.Thickness * offset;
                R1.Height = P1.Y - P2.Y + (int)pen.Thickness*offset;
            }
            return R1;
        }
        #endregion
    }
}
