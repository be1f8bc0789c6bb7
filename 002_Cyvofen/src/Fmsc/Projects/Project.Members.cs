// Members of the partial class Project that its pieces use but that stood in none of them: the state
// fields behind its properties and the events of iProject that had no declaration, each with its
// raiser in the form of the others in Project.cs.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Projects
{
    public abstract partial class Project
    {
        #region Member

        private Cyvofen.Core.Errorhandling.ErrorConfig _EC = new Cyvofen.Core.Errorhandling.ErrorConfig(errStream, "CallaTia", 0);

        protected bool _IsChanged;

        private bool _ShowConnections;

        private bool _ShowGridLines;

        /// <summary>
        /// Grid points where nets cross; read by CrossingPoints and drawn mirrored.
        /// </summary>
        private List<GridPoint> _CrossingPoints = new List<GridPoint>();

        /// <summary>
        /// Connections drawn without a route, e.g. while a line is being moved.
        /// </summary>
        private List<ConnectionWithoutRoute> _NoRouteList = new List<ConnectionWithoutRoute>();

        private ObservableCollection<DragDropContent> _CombinationsToDrop = new ObservableCollection<DragDropContent>();

        /// <summary>
        /// Times a complete routing run for the debug output.
        /// </summary>
        private System.Diagnostics.Stopwatch _Watch = new System.Diagnostics.Stopwatch();

        /// <summary>
        /// The columns the texts show through placeholders; rebuilt by RecoverData.
        /// </summary>
        private List<TextPlaceholderTarget> _TextRenderingSourceTriggers = new List<TextPlaceholderTarget>();

        #endregion

        #region Events

        public event DelegateItemDeleted EventItemDeleted;

        protected void OnEventItemDeleted(object sender, iDataItem deletedItem)
        {
            if (EventItemDeleted != null)
            {
                EventItemDeleted(sender, deletedItem);
            }
        }

        public event DelegateValueChanged EventValueChanged;

        protected void OnEventValueChanged(object sender, string tableName, int index, string columnName, object value)
        {
            if (EventValueChanged != null)
            {
                EventValueChanged(sender, tableName, index, columnName, value);
            }
        }

        public event System.Action<string> EventNewMessageForUser;

        protected void OnEventNewMessageForUser(string message)
        {
            if (EventNewMessageForUser != null)
            {
                EventNewMessageForUser(message);
            }
        }

        public event DelegateRouterStatusChanged EventRouterStatusChanged;

        protected void OnEventRouterStatusChanged(bool routerRunning)
        {
            if (EventRouterStatusChanged != null)
            {
                EventRouterStatusChanged(routerRunning);
            }
        }

        public event DelegateUndoStatusChanged EventUndoStatusChanged;

        protected void OnEventUndoStatusChanged(object sender, bool undoStatus, bool redoStatus)
        {
            if (EventUndoStatusChanged != null)
            {
                EventUndoStatusChanged(sender, undoStatus, redoStatus);
            }
        }

        #endregion
    }
}
