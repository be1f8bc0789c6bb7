/*
 * Holds the state of the abstract Project: drawing pens, object providers, layout, log, the
 * project data set, router status and view flags, plus protected OnEvent helpers that raise its
 * change events. Most property setters do nothing when the new value equals the stored one. When a
 * value does change, they run redraw work (initPens, resizeImages, generateAllActiveTexts,
 * renderAllActiveTexts) and raise an event so subscribers can repaint or react. Zoom runs through
 * FieldSize, which rejects sizes outside FieldsizeMin..FieldsizeMax and postpones the rebuild
 * while ZoomActive is true; setting ZoomActive to false performs it. Name is stored in the first
 * row of the data set's Settings table and is written under ProjectGet's lock.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Cyvofen;
using Cyvofen.Core;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Get;
using LibModExec;

using Cyvofen.Core.Interfaces.ProjectInterfaces.Undo;
using Cyvofen.Core.ApplicationConfiguration;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.Fmsc.Projects
{

    [Serializable]
    public abstract partial class Project : iProject, IProjectCore, iUpdateData, IDisposable
    {
        #region Member

        private Project.ParallelTextRender _ParallelRender;

        /// <summary>
        /// Pens for drawing elements in their debug, default, highlight, selection and no-source
        /// states; initPens is called whenever the field size changes or zooming is resumed.
        /// </summary>
        private System.Windows.Media.Pen PenDebugOff;
        private System.Windows.Media.Pen PenDebugOn;
        private System.Windows.Media.Pen PenDebugDefault;
        private System.Windows.Media.Pen PenDefault;
        private System.Windows.Media.Pen PenHighlight;
        private System.Windows.Media.Pen PenSelect;
        private System.Windows.Media.Pen PenNoSource;
        private bool _IsUndoEnable;
        private System.Windows.Media.Pen _PenPageLimits;

        private Cyvofen.Core.Interfaces.iBaseObject _BaseCombination;

        private Cyvofen.Core.Interfaces.iBaseObjectProvider _BaseObjectProvider;

        private Cyvofen.Core.Interfaces.iBaseObjectProvider _BaseObjectProviderCombinations;

        private ICallPosition _CallPosition;

        private System.Windows.Size _FieldSize;

        private ProjectGet _GetFunctions;

        private Cyvofen.Fmsc.BaseObjects.iBaseLayout _Layout;

        private ILog _Log;

        private GridPoint _MouseClickGridPosition;

        private IUndoAddData _Undo;
        /// <summary>
        /// Name reads and writes Settings[0], so this data set must be present and its Settings
        /// table must hold at least one row before Name is used.
        /// </summary>
        protected ProjectDataSet _pProjectDataSet;

        private IProjectDebug _ProjectDebug;

        /// <summary>
        /// Protected so derived projects can change it directly; only the ReadOnly setter raises
        /// EventReadOnlyModeChanged.
        /// </summary>
        protected bool _ReadOnly;

        private bool _RouterRunning;

        Router _Router;

        /// <summary>
        /// Object for FMSc text, browse etc. functions.
        /// </summary>
        protected IProjectResources _ProjectResources;

        /// <summary>
        /// Zeigt diese projekt im Debug-Modus an.
        /// </summary>
        protected bool _ShowDebugData;

        private object _View;

        private int CurrentPageHeightGrids;

        private int CurrentPageWidthGrids;

        /// <summary>
        /// While true, FieldSize changes only store the size and raise the event; the pen, image
        /// and text rebuild waits until this is set back to false.
        /// </summary>
        private bool _ZoomActive;

        #endregion

        #region iProject

        public virtual Cyvofen.Core.Interfaces.iBaseObjectProvider BaseObjectProvider
        {
            set { _BaseObjectProvider = value; }
            get
            {
                return _BaseObjectProvider;
            }
        }

        public Cyvofen.Core.Interfaces.iBaseObjectProvider BaseObjectProviderCombinations
        {
            set { _BaseObjectProviderCombinations = value; }
            get
            {
                return _BaseObjectProviderCombinations;
            }
        }

        private iProject _owner;

        /// <summary>
        /// Event call to MVC  MDIChild
        /// </summary>
        public event System.Action Event_UndoRequired;

        /// <summary>
        /// Raises Event_UndoRequired with no arguments; when nothing is subscribed, the call does
        /// nothing.
        /// </summary>
        private void OnEvent_UndoRequired()
        {
            if (Event_UndoRequired != null)
                Event_UndoRequired();
        }

        #region EventHandler

        public event DelegateProjectIsChanged EventProjectIsChanged;

        /// <summary>
        /// _ModifyDate is stamped with the local time before notifying, so the timestamp is updated
        /// even when no handler is attached; IsChanged calls this each time it is set to true.
        /// </summary>
        protected void OnEventProjectIsChanged(object sender)
        {
            _ModifyDate = DateTime.Now;
            if (EventProjectIsChanged != null)
            {
                EventProjectIsChanged(sender);
            }
        }

        public event DelegateProjectNameChanged EventProjectNameChanged;

        /// <summary>
        /// Called by the Name setter with the name read before the write and the name read back
        /// after it.
        /// </summary>
        protected void OnEventProjectNameChanged(object sender, string nameOld, string nameNew)
        {
            if (EventProjectNameChanged != null)
            {
                EventProjectNameChanged(sender, nameOld, nameNew);
            }
        }

        public event DelegateFieldSizeChanged EventFieldSizeChanged;

        /// <summary>
        /// The FieldSize setter calls this only after the size has actually changed, whether or not
        /// the rebuild ran.
        /// </summary>
        protected void OnEventFieldSizeChanged(System.Windows.Size newFieldSize)
        {
            if (EventFieldSizeChanged != null)
            {
                EventFieldSizeChanged(newFieldSize);
            }
        }

        public event DelegateProjectRepaint EventProjectRepaint;

        /// <summary>
        /// Callers pass either this project or null as sender (ShowConnections and ShowGridLines
        /// pass null), so handlers must not depend on sender.
        /// </summary>
        protected void OnEventProjectRepaint(object sender)
        {
            if (EventProjectRepaint != null)
            {
                EventProjectRepaint(sender);
            }
        }

        public event DelegatePointBottomRightChanged EventPointBottomRightChanged;

        protected void OnEventPointBottomRightChanged()
        {
            if (EventPointBottomRightChanged != null)
            {
                EventPointBottomRightChanged();
            }
        }

        public event Action<bool> EventReadOnlyModeChanged;

        /// <summary>
        /// Raised by the ReadOnly setter only when the value differs, with the new state.
        /// </summary>
        protected void OnEventReadOnlyModeChanged(bool state)
        {
            if ( EventReadOnlyModeChanged != null)
            {
                EventReadOnlyModeChanged(state);
            }
        }

        public event DelegateAppModuleListChanged EventAppModuleListChanged;

        protected void OnEventAppModuleListChanged(object sender)
        {
            if (EventAppModuleListChanged != null)
            {
                EventAppModuleListChanged(sender);
            }
        }

        public event DelegateCombinationsChanged EventCombinationsChanged;

        protected void OnEventCombinationsChanged(object sender)
        {
            if (EventCombinationsChanged != null)
            {
                EventCombinationsChanged(sender);
            }
        }

        public event DelegateCombinationInputListChanged EventCombinationInputListChanged;

        protected void OnEventCombinationInputListChanged(object sender, Cyvofen.Core.Interfaces.iPassiveBaseContent[] input)
        {
            if (EventCombinationInputListChanged != null)
            {
                EventCombinationInputListChanged(sender, input);
            }
        }

        public event DelegateCombinationOutputListChanged EventCombinationOutputListChanged;

        protected void OnEventCombinationOutputListChanged(object sender, Cyvofen.Core.Interfaces.iPassiveBaseContent[] output)
        {
            if (EventCombinationOutputListChanged != null)
            {
                EventCombinationOutputListChanged(sender, output);
            }
        }

        public event DelegateCombinationInOutTextChanged EventCombinationInOutTextChanged;

        protected void OnEventCombinationInOutTextChanged(object sender, Id_Item combinationInOut, string text)
        {
            if (EventCombinationInOutTextChanged != null)
            {
                EventCombinationInOutTextChanged(sender, combinationInOut, text);
            }
        }

        /// <summary>
        /// Event informs about a changed number of the device this project is connected to.
        /// </summary>
        public event DelegateDeviceNumberChanged EventDeviceNumberChanged;

        /// <summary>
        /// Called to inform about a changed number of the device this project is connected to.
        /// </summary>
        protected void OnEventDeviceNumberChanged(object sender, int oldNr, int newNr)
        {
            if (EventDeviceNumberChanged != null)
            {
                EventDeviceNumberChanged(sender, oldNr, newNr);
            }
        }

        public event DelegateNewItemAdded EventNewItemAdded;

        protected void OnEventNewItemAdded(object sender, iDataItem newItem)
        {
            if (EventNewItemAdded != null)
            {
                EventNewItemAdded(sender, newItem);
            }
        }

       
        #endregion

        /// <summary>
        /// Maximum field size.
        /// </summary>
        public double FieldsizeMax
        {
            get
            {
                return 100;
            }
        }

        /// <summary>
        /// Minimum field size.
        /// </summary>
        public double FieldsizeMin
        {
            get
            {
                return 2;
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<DragDropContent> CombinationsToDrop
        {
            get
            {
                return _CombinationsToDrop;
            }
        }

        /// <summary>
        /// Zur Darstellung gespiegelter Kreuzungspunkte.
        /// </summary>
        public List<GridPoint> CrossingPoints
        {
            get
            {
                return _CrossingPoints;
            }
        }

        /// <summary>
        /// Use to deactivate zooming and perform changes until they are resumed.
        /// </summary>
        public bool ZoomActive
        {
            set
            {
                // The rebuild runs on every assignment of false, even if zooming was already
                // inactive, and it runs before the flag is stored; assigning true only stores the
                // flag.
                if (value == false)
                {
                    initPens();
                    resizeImages();
                    generateAllActiveTexts();
                }
                _ZoomActive = value;
            }
            get
            {
                return _ZoomActive;
            }
        }

        /// <summary>
        /// Zoom.
        /// </summary>
        public virtual System.Windows.Size FieldSize
        {
            set
            {
                // For example, (2, 2) and (100, 100) are accepted, while (1.5, 10) or (120, 20)
                // are ignored silently, with no event and no change.
                if (value.Width >= this.FieldsizeMin && value.Height >= this.FieldsizeMin && value.Width <= this.FieldsizeMax && value.Height <= this.FieldsizeMax)
                {   // only set new value if it is within the range
                    // An equal size causes no rebuild and no event, so repeated assignments of the
                    // same zoom cost nothing.
                    if (this._FieldSize.Width != value.Width || this._FieldSize.Height != value.Height)
                    {   // new value
                        this._FieldSize = value;
                        // While zooming is active, the costly rebuild is skipped; setting
                        // ZoomActive to false later performs it once for the final size.
                        if (this.ZoomActive == false)
                        {
                            initPens();
                            resizeImages();
                            generateAllActiveTexts();
                        }
                        // Raised even when the rebuild was postponed, so listeners see every
                        // accepted size.
                        OnEventFieldSizeChanged(this._FieldSize);
                    }
                }
            }
            get
            {
                return _FieldSize;
            }
        }

        /// <summary>
        /// Get and GetCore return the same _GetFunctions object under two interface types.
        /// </summary>
        public virtual iProjectGet Get
        {
            get
            {
                return _GetFunctions;
            }
        }

        /// <summary>
        /// Each program needs get methodes to provide read only access on data.
        /// </summary>
        public virtual Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetCore GetCore
        {
            get
            {
                return this._GetFunctions;
            }
        }

        public virtual bool IsChanged
        {
            set
            {
                // Setting false only clears the flag without an event; setting true raises
                // EventProjectIsChanged on every assignment, even when the flag was already true.
                _IsChanged = value;
                if (_IsChanged == true)
                {
                    OnEventProjectIsChanged(this);
                }
            }
            get { return _IsChanged; }
        }

        public Cyvofen.Fmsc.BaseObjects.iBaseLayout Layout
        {
            get
            {
                return _Layout;
            }
        }

        public ILog Log
        {
            get
            {
                return _Log;
            }
        }

        public Cyvofen.Core.Graphic.GridPoint MouseClickGridPosition
        {
            set
            {
                _MouseClickGridPosition = value;
            }
            get
            {
                return _MouseClickGridPosition;
            }
        }

        /// <summary>
        /// Logged Programmname.
        /// </summary>
        public virtual string Name
        {
            set
            {
                // The old name is read before the lock is taken, so the event can report both
                // names.
                string oldName = this._pProjectDataSet.Settings[0].Name;
                // The write runs between GetLock and ReleaseLock; finally releases the lock even
                // if the assignment throws. The event and IsChanged run after the lock is
                // released.
                ProjectGet.GetLock(this._pProjectDataSet.Settings);
                try
                {
                    this._pProjectDataSet.Settings[0].Name = value;
                }
                finally
                {
                    ProjectGet.ReleaseLock(this._pProjectDataSet.Settings);
                }
                // The new name is read back from the row rather than taken from value. The event
                // fires, and the project is marked changed, even when the name is unchanged.
                OnEventProjectNameChanged(this, oldName, this._pProjectDataSet.Settings[0].Name);
                IsChanged = true;
            }
            get
            {
                // The getter reads the row without taking the lock that the setter uses.
                return _pProjectDataSet.Settings[0].Name;
            }
        }

        /// <summary>
        /// All found connections in propertie FromConnectionIDList are stored here.
        /// </summary>
        public List<ConnectionWithoutRoute> NoRouteList
        {
            get
            {
                return this._NoRouteList;
            }
        }

        /// <summary>
        /// Provides access on all debug adjustments.
        /// </summary>
        public IProjectDebug ProjectDebug
        {
            set { _ProjectDebug = value; }
            get
            {
                return _ProjectDebug;
            }
        }

        public virtual bool ReadOnly
        {
            set
            {
                // Only a real change updates the flag and notifies listeners.
                if (_ReadOnly != value)
                {
                  _ReadOnly = value;
                  OnEventReadOnlyModeChanged(this._ReadOnly);
                }
            }
            get
            {
                return _ReadOnly;
            }
        }

        /// <summary>
        /// Object holds project specific functions.
        /// </summary>
        public IProjectResources Resources
        {
            get
            {
                return _ProjectResources;
            }
        }

        public bool RouterRunning
        {
            set
            {
                // Assigning the current state again does nothing, so the stopwatch is not
                // restarted and no events are raised.
                if (_RouterRunning != value)
                {
                    System.Diagnostics.Debug.WriteLine("RouterRunning " + value + " " + this.Name);
                    _RouterRunning = value;
                    if (_RouterRunning == true)
                    {
                        // Reset before Start makes the elapsed time cover only this routing run;
                        // the total is written to debug output when routing stops.
                        _Watch.Reset();
                        _Watch.Start();
                        // A repaint is requested both when routing starts and when it ends, so the
                        // view reflects the router state.
                        OnEventProjectRepaint(this);
                    }
                    else
                    {
                        _Watch.Stop();
                        System.Diagnostics.Debug.WriteLine("Routing dauerte komplett " + _Watch.ElapsedMilliseconds + " ms");
                        OnEventProjectRepaint(this);
                    }
                    // The router status event follows the repaint on every real change of state.
                    OnEventRouterStatusChanged(_RouterRunning);
                }
            }
            get
            {
                return this._RouterRunning;
            }
        }

        /// <summary>
        /// Zeigt die Verbindungen an.
        /// </summary>
        public virtual bool ShowConnections
        {
            set
            {
                if (_ShowConnections != value)
                {
                    _ShowConnections = value;
                    // Active texts are re-rendered before the repaint so the next drawing matches
                    // the new connection visibility; the repaint passes null as sender.
                    renderAllActiveTexts(false);
                    OnEventProjectRepaint(null);
                }
            }
            get
            {
                return _ShowConnections;
            }
        }

        /// <summary>
        /// Zeigt diese projekt im Debug-Modus an.
        /// </summary>
        public virtual bool ShowDebugData
        {
            set
            {
                if (_ShowDebugData != value)
                {
                    _ShowDebugData = value;
                    // While the router runs, toggling debug data triggers no repaint; the repaint
                    // issued when RouterRunning turns false then shows the new setting.
                    if (this.RouterRunning == false)
                    {
                        OnEventProjectRepaint(this);
                    }
                }
            }
            get
            {
                return _ShowDebugData;
            }
        }

        /// <summary>
        /// Show helplines to project grid points.
        /// </summary>
        public virtual bool ShowGridLines
        {
            set
            {
                if (_ShowGridLines != value)
                {
                    _ShowGridLines = value;
                    // Grid lines need only a repaint; no texts or images are rebuilt.
                    OnEventProjectRepaint(null);
                }
            }
            get
            {
                return _ShowGridLines;
            }
        }
        #endregion
    }
}
