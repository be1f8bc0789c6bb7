/*
 * Holds the data for one route: its name, thread name and project name, a start and an end grid
 * point each paired with an integer, two flags for forcing a horizontal start or end, and a
 * routing orientation. It has no logic; every property reads or writes its field directly.
 */
using Cyvofen.Core.Graphic;

namespace Cyvofen.Fmsc
{
    class routerData
    {
        /// <summary>
        /// Name and thread start null and both points at (0,0); they stay so until a caller sets them.
        /// </summary>
        private string _RouteName = null;
        private string _ThreadName = null;
        private GridPoint _Startpoint = default(GridPoint);

        /// <summary>
        /// Without an initializer this field is 0, the same as _Net2, so both integers start equal.
        /// </summary>
        private int _Net1;
        private GridPoint _Endpoint = default(GridPoint);

        private int _Net2 = 0;

        /// <summary>
        /// Null until set, like the other names.
        /// </summary>
        private string _projectName;

        /// <summary>
        /// No setter validates, so null or empty names are stored as given.
        /// </summary>
        public string RouteName
        {
            get { return _RouteName; }
            set { _RouteName = value; }
        }

        public string ThreadName
        {
            get { return _ThreadName; }
            set { _ThreadName = value; }
        }

        public GridPoint Startpoint
        {
            get { return _Startpoint; }
            set { _Startpoint = value; }
        }

        public int Net1
        {
            get { return _Net1; }
            set { _Net1 = value; }
        }

        public GridPoint Endpoint
        {
            get { return _Endpoint; }
            set { _Endpoint = value; }
        }

        public int Net2
        {
            get { return _Net2; }
            set { _Net2 = value; }
        }

        public string ProjectName
        {
            get { return _projectName; }
            set { _projectName = value; }
        }

        /// <summary>
        /// Both flags are false until a caller sets them.
        /// </summary>
        public bool ForceHorizontalStart { get; set; }

        public bool ForceHorizontalEnd { get; set; }

        /// <summary>
        /// Until set, this holds the enum's zero value.
        /// </summary>
        private Router.RoutingOrientation _routingOrientation;

        public Router.RoutingOrientation RoutingOrientation
        {
            get { return _routingOrientation; }
            set { _routingOrientation = value; }
        }
    }
}
