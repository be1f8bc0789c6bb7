/*
 * A plain mutable rectangle with integer position and size. Each property reads or writes its
 * backing field directly, so any value is stored exactly as given, negative ones included.
 */
using System.Windows;

namespace Cyvofen.Fmsc.Projects
{
    public class Bounds
    {
        #region /// =============================== Member Variablen ===============================
        /// <summary>
        /// All four fields start at 0, so a new Bounds is an empty rectangle at the origin.
        /// </summary>
        private int _X = default(int);
        private int _Y = default(int);
        private int _WIDTH = default(int);
        private int _HEIGHT = default(int);
        #endregion
        #region /// =============================== Properties ===============================
        public int X
        {
            get { return this._X; }
            set { this._X = value; }
        }

        public int Y
        {
            get { return this._Y; }
            set { this._Y = value; }
        }

        public int WIDTH
        {
            get { return this._WIDTH; }
            set { this._WIDTH = value; }
        }

        public int HEIGHT
        {
            get { return this._HEIGHT; }
            set { this._HEIGHT = value; }
        }
        #endregion
        #region /// =============================== Constructor ===============================
        #endregion
    }
}
