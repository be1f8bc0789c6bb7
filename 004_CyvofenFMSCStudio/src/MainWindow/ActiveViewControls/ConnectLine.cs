/*
 * Holds the state of a connecting line: its start and end points, a flag saying whether it is to
 * be drawn, and the connector it starts from.
 */
using System.Windows.Controls;
using System.Windows;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.FMSCStudio.MainWindow.ActiveViewControls
{
    internal class ConnectLine
    {
        private Point _Start;
        private Point _End;
        private bool _IsToDraw;
        private iActiveConnector _startActiveConnector;




        public Point Start
        {
            get { return _Start; }
            set { _Start = value; }
        }

        public Point End
        {
            get { return _End; }
            set { _End = value; }
        }

        /// <summary>
        /// IsToDraw1 reads and writes _IsToDraw directly, and nothing in this class reacts when it
        /// changes.
        /// </summary>
        public bool IsToDraw1
        {
            get { return _IsToDraw; }
            set { _IsToDraw = value; }
        }

        public iActiveConnector StartActiveConnector
        {
            get { return _startActiveConnector; }
            set { _startActiveConnector = value; }
        }


    }
}
