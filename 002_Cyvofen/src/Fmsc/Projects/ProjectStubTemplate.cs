/*
 * Implements iProject as a mostly inert project whose state lives in public fields and simple
 * auto-properties that callers can set directly. BaseObjectProvider, Owner, Resources, Get and
 * GetCore read straight from the fields Test_BaseObjectProvider, _Owner, _Resources and _Get. The
 * setters of BaseObjectProvider and Owner throw, so those values have to be injected through the
 * fields. TEST_ValueChanged raises EventValueChanged on demand, TEST_IsValueChangedEventActive
 * reports whether anyone has subscribed, and the array overload of Update counts its calls in
 * _UpdateItemArrayCount. Other members return fixed defaults such as null, false, zero or Point(0,
 * 0), do nothing, or throw NotImplementedException.
 */
namespace Cyvofen.Fmsc.Projects
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Cyvofen.Core.Graphic;
    using Cyvofen.Core.Interfaces;
    using Cyvofen.Core.Interfaces.ProjectInterfaces;
    using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
    using Cyvofen.Core.Interfaces.ProjectInterfaces.Undo;
    using Cyvofen.Core.Logging;
    using Cyvofen.Fmsc.BaseObjects;
    using Cyvofen.Fmsc.Modules.Security;
    using Cyvofen.Fmsc.Projects.Data;
    using Cyvofen.Fmsc.Projects.Data.Active;
    using Cyvofen.Fmsc.Projects.Data.Items;
    using Cyvofen.Fmsc.Projects.Get;

    public class ProjectStubTemplate : iProject
    {
        #region Variables

        /// <summary>
        /// Wird über BaseObjectProvider zurückgegeben.
        /// </summary>
        public iBaseObjectProvider Test_BaseObjectProvider;

        #endregion

        #region Event

        public event DelegateDeviceNumberChanged EventDeviceNumberChanged;
        /// <summary>
        /// Declared virtual, unlike its neighbours, so a derived class can override how handlers
        /// are added and removed. In that case TEST_ValueChanged and
        /// TEST_IsValueChangedEventActive, which read this class's own backing delegate, no longer
        /// see those handlers.
        /// </summary>
        public virtual event DelegateValueChanged EventValueChanged;
        public event Action<string> EventNewMessageForUser;


        /// <summary>
        /// Zählt die Aufrufe von Update(iDataItem[]).
        /// </summary>
        public int _UpdateItemArrayCount = 0;

        /// <summary>
        /// Passes all five arguments unchanged to every current subscriber of EventValueChanged.
        /// When nobody has subscribed, the null check turns the call into a no-op instead of a
        /// NullReferenceException.
        /// </summary>
        public void TEST_ValueChanged(object sender, string tablename, int index, string columname, object value)
        {
            if (EventValueChanged != null)
            {
                EventValueChanged(sender, tablename, index, columname, value);
            }
        }

        /// <summary>
        /// True as soon as at least one handler is attached, and false again once the last one has
        /// been removed. This lets a caller check whether the code under it has subscribed to or
        /// unsubscribed from EventValueChanged.
        /// </summary>
        public bool TEST_IsValueChangedEventActive
        {
            get
            {
                if (EventValueChanged == null)
                {
                    return false;
                }
                return true;
            }
        }

        #endregion

        /// <summary>
        /// Read by the Owner property, whose setter throws, so an owner can only be supplied by
        /// assigning this field.
        /// </summary>
        public iProject _Owner;

        /// <summary>
        /// Set by both constructors and returned by both Get and GetCore, so the two properties
        /// always yield the same instance. Reassigning this field changes what both of them return.
        /// </summary>
        public iProjectGet _Get;




        /// <summary>
        /// Creates the accessor without a device id. All other state starts at its default: null
        /// references, false flags, an empty CombinationProjects and a zero update counter.
        /// </summary>
        public ProjectStubTemplate()
        {
            _Get = new ProjectGet_StubTemplate();
        }

        /// <summary>
        /// Hands passiveDeviceId to the ProjectGet_StubTemplate constructor and otherwise
        /// initialises exactly like the parameterless constructor.
        /// </summary>
        public ProjectStubTemplate(string passiveDeviceId)
        {
            _Get = new ProjectGet_StubTemplate(passiveDeviceId);
        }




        // PublicProperties

        public virtual List<ConnectionWithoutRoute> NoRouteList { get; set; }

        /// <summary>
        /// Only stores the value. Setting it does not start anything and does not raise
        /// EventRouterStatusChanged.
        /// </summary>
        public virtual bool RouterRunning { get; set; }

        public virtual string Name { get; set; }

        /// <summary>
        /// Created once per instance and returned as-is by CombinationProjects, so items added
        /// through either name are visible through both. RemoveCombinationProject does not remove
        /// anything from it.
        /// </summary>
        public ObservableCollection<iProject> _CombinationProjects = new ObservableCollection<iProject>();
        public virtual ObservableCollection<iProject> CombinationProjects
        { get { return _CombinationProjects; } }

        public virtual Size FieldSize { get; set; }

        /// <summary>
        /// The getter returns whatever was last assigned to Test_BaseObjectProvider, which is null
        /// until set. Assigning this property throws NotImplementedException.
        /// </summary>
        public virtual iBaseObjectProvider BaseObjectProvider
        {
            get
            {
                return Test_BaseObjectProvider;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// An independent auto-property with no link to Test_BaseObjectProvider or
        /// BaseObjectProvider.
        /// </summary>
        public virtual iBaseObjectProvider BaseObjectProviderCombinations { get; set; }

        /// <summary>
        /// Always null, so callers that go on to use the matrix need a null check. ProjectDataSet
        /// below behaves the same way.
        /// </summary>
        public virtual GridMatrix GridStatusMatrix { get { return null; } }

        public virtual iBaseLayout Layout { get; set; }

        public virtual iBaseObject BaseCombination { get; set; }

        public virtual ProjectDataSet ProjectDataSet { get { return null; } }

        public virtual iProjectGet Get { get { return _Get; } }

        /// <summary>
        /// Returns the same _Get object as Get, typed as IProjectGetCore.
        /// </summary>
        public IProjectGetCore GetCore { get { return _Get; } }

        public virtual PasswortSchutzModul PasswordProtectionModule { get; set; }

        public virtual IProjectDebug ProjectDebug { get; set; }

        public List<iDataItem> _UpdatedDataItems = new List<iDataItem>();







        // PublicMethods

        public virtual IUpdateResult Update(iDataItem itemToUpdate) { return null; }

        /// <summary>
        /// Ignores both arguments and returns a new UpdateResult on each call, whereas the
        /// single-argument overload above returns null.
        /// </summary>
        public virtual IUpdateResult Update(iDataItem itemToUpdate, bool noRecursion)
        {
            return new UpdateResult();
        }

        /// <summary>
        /// The only member that increments _UpdateItemArrayCount. The overload with noRecursion
        /// does not count, so two calls here followed by one there leave the counter at 2. The
        /// array itself is never read and may be null.
        /// </summary>
        public virtual IUpdateResult Update(iDataItem[] itemsToUpdate)
        {
            _UpdateItemArrayCount++;
            return new UpdateResult();
        }

        public virtual IUpdateResult Update(iDataItem[] itemsToUpdate, bool noRecursion)
        {
            return new UpdateResult();
        }

        /// <summary>
        /// ProcessResult, UpdateAsync and UpdateEnd all return null whatever they are given, and
        /// UpdateBegin does nothing.
        /// </summary>
        public virtual IUpdateResult ProcessResult(IUpdateResult result) { return null; }

        public virtual IUpdateResult UpdateAsync(iDataItem itemToUpdate) { return null; }

        public virtual void UpdateBegin() { }

        public virtual IUpdateResult UpdateEnd() { return null; }

        public virtual void Delete_NotNeededConnectionLines(int connectionIndex) { }

        /// <summary>
        /// Returns null even though the declared type is the concrete UpdateResult.
        /// </summary>
        public virtual UpdateResult DeletePassiveObject(Id_Item passiveObject)
        { return null; }

        /// <summary>
        /// Draws nothing into either context, whether or not the optional overview context and
        /// factor are supplied.
        /// </summary>
        public virtual void Draw(DrawingContext drawingContext, Rect areaToRepaint, DrawingContext overViewContext = null, double? overViewFactor = null) { }

        /// <summary>
        /// Returns the origin regardless of the project's content, and
        /// GetMax_X_Y_PosConnectionLines does the same.
        /// </summary>
        public virtual Point GetMax_X_Y_PosObjects()
        { return new Point(0, 0); }

        public virtual Point GetMax_X_Y_PosConnectionLines()
        { return new Point(0, 0); }

        /// <summary>
        /// Returns 0 for every table, column and maxValue, so repeated requests all receive the
        /// same address.
        /// </summary>
        public virtual int GetNewAdress(string tableName, string columnName, int? maxValue)
        { return 0; }

        public virtual bool ShowGridLines { get; set; }

        public virtual bool ShowConnections { get; set; }

        public virtual void New()
        { }

        public virtual void LadePassiveTexte(int index, string tableName, iBaseObject baseObject, DataItem neuerTabelleneintragPassiveObject)
        { }

        public virtual void LadePorts(iBaseObject baseObject, string bindToTableName, int bindToTableIndex)
        { }

        public virtual void RenderAllConnectionLines() { }

        /// <summary>
        /// Returns null without reading the item or the earlier status, even when clearStatus is
        /// true.
        /// </summary>
        public virtual IUpdateResult UpdateStatusToPassivePortAndPassiveObject(iDataItem dataItem, iStatus statusBeforeUpdate, bool clearStatus)
        {
            return null;
        }


        public virtual void RemoveCombinationProject(iProject combinationProject) { }

        /// <summary>
        /// This check and IsMaxCombinationOutputsCountReached both throw NotImplementedException
        /// rather than returning a limit result.
        /// </summary>
        public virtual bool IsMaxCombinationInputsCountReached()
        { throw new NotImplementedException(); }

        public virtual bool IsMaxCombinationOutputsCountReached()
        { throw new NotImplementedException(); }

        public virtual void ReoTableIndexes() { }

        public virtual void CreateUserText(string textToRepresent, iDataItem clickedObjectItem, int offsetY, bool fixPosition, bool readOnly)
        { }

        public virtual FormattedText GenerateFormattedText(string text, iStatus status, iBaseText baseText, TextAlignment textAlignment)
        { return null; }

        public virtual void CancelSelectionsWithUpdate()
        { }

        public virtual void CancelSelectionsWithoutUpdate(List<iDataItem> itemsAlreadyInUpdate)
        { }

        /// <summary>
        /// Gibt an ob noch unsaved changes im Projekt vorhanden sind.
        /// </summary>
        public virtual bool IsChanged
        {
            // Always false, but only when the call is made through a ProjectStubTemplate
            // reference. A call through an iProject reference reaches the explicit implementation
            // further down, which throws.
            get { return false; }
        }




        public ILog Log
        {
            get { throw new NotImplementedException(); }
        }

        public byte[] GetDataSetAsByteArray(bool withCRC)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The getter returns _Owner, while the setter throws NotImplementedException.
        /// </summary>
        public iProject Owner { get { return _Owner; } set {  throw new NotImplementedException(); } }

        public List<GridPoint> CrossingPoints
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// A plain auto-property. Changing it does not raise EventReadOnlyModeChanged.
        /// </summary>
        public virtual bool ReadOnly
        {
            get;
            set;
        }

        public event Action<bool> EventReadOnlyModeChanged;


        /// <summary>
        /// The only way to provide resources, because Resources has a getter only and returns this
        /// field as it stands, null by default.
        /// </summary>
        public IProjectResources _Resources;
        public virtual IProjectResources Resources
        {
            get { return _Resources; }

        }
        public virtual void SetResourceMapping(int Index, int Mapping)
        {
            throw new NotImplementedException();
        }

        public GridPoint MouseClickGridPosition
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public bool ShowDebugData
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public event DelegateCombinationInputListChanged EventCombinationInputListChanged;

        public event DelegateCombinationOutputListChanged EventCombinationOutputListChanged;

        public DataTable GetRoutingGridPointsOfAllActivePorts(GridPoint maxTargetPoint, int searchAreaMax)
        {
            throw new NotImplementedException();
        }

        public DataTable AddNetSegmentsToRouterData(DataTable work, int startNet, int targetNet)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Throws before any out parameter is assigned, so a caller receives neither the connector
        /// and segment lists nor the source flags.
        /// </summary>
        public bool IsNewNetRequired(
            IActiveNetSegment toTest,
            out List<iActiveConnector> connectorsInStartPointCollection,
            out List<IActiveNetSegment> segmentsInStartPointCollection,
            out bool startPointCollectionHasSource,
            out List<iActiveConnector> connectorsInEndPointCollection,
            out List<IActiveNetSegment> segmentsInEndPointCollection,
            out bool endPointCollectionHasSource)
        {
            throw new NotImplementedException();
        }

        public void SortCallPositions()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// This overload and the two that follow all throw NotImplementedException, whatever points
        /// or net numbers are passed.
        /// </summary>
        public void NewRoute(int targetNet)
        {
            throw new NotImplementedException();
        }

        public void NewRoute(GridPoint sourcePoint, int sourceNet, int targetNet)
        {
            throw new NotImplementedException();
        }

        public void NewRoute(GridPoint sourcePoint, int sourceNet, GridPoint targetPoint, int targetNet)
        {
            throw new NotImplementedException();
        }

        public void ShowDebugTable(string tableName)
        {
            throw new NotImplementedException();
        }

        public void ProcessCombinationIOs(Project combination, Core.Interfaces.IPassiveCombination passiveCombination, Core.Interfaces.iPassiveBaseContent[] passiveCombinationIOs)
        {
            throw new NotImplementedException();
        }

        public virtual IProjectCore VerificationProject
        {
            get { throw new NotImplementedException(); }
        }

        public void StartRouter()
        {
            throw new NotImplementedException();
        }

        public void CancelSelectionsExceptAppModules()
        {
            throw new NotImplementedException();
        }

        public double FieldsizeMax
        {
            get { throw new NotImplementedException(); }
        }

        public double FieldsizeMin
        {
            get { throw new NotImplementedException(); }
        }

        public event DelegateFieldSizeChanged EventFieldSizeChanged;
        public event DelegateProjectRepaint EventProjectRepaint;

        public event DelegatePointBottomRightChanged EventPointBottomRightChanged;

        public event DelegateRouterStatusChanged EventRouterStatusChanged;

        public bool ZoomActive
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public ObservableCollection<DragDropContent> CombinationsToDrop
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Declared virtual like EventValueChanged, so a derived class may override how handlers
        /// are stored for new and deleted items.
        /// </summary>
        public virtual event DelegateNewItemAdded EventNewItemAdded;
        public virtual event DelegateItemDeleted EventItemDeleted;
        public event DelegateProjectNameChanged EventProjectNameChanged;

        public virtual string GetBindedBaseTableName(string bindTableName, int bindIndex)
        {
            throw new NotImplementedException();
        }

        public void SetPageFormat(Project.PageFormats format)
        {
            throw new NotImplementedException();
        }
        public Project.PageFormats GetCurrentPageFormatEnum()
        {
            throw new NotImplementedException();
        }
        public RenderTargetBitmap[] PrintAllPages()
        {
            throw new NotImplementedException();
        }

        public void printCalculatePages(out int nbrRow, out int nbrCol)
        {
            throw new NotImplementedException();
        }

        public DataTable GetRoutingGridPointsOfAllActivePorts(Rect searchArea)
        {
            throw new NotImplementedException();
        }

        public DataTable AddNetSegmentsToRouterData(DataTable work, int startNet, int targetNet, Rect searchArea)
        {
            throw new NotImplementedException();
        }

        public bool RecoverData(out List<string> missingObjects)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Throws NotImplementedException, so a using block or any other disposal path that ends by
        /// calling this method raises that exception.
        /// </summary>
        public void Dispose()
        {
            throw new NotImplementedException();
        }

        public void CancelAllHighlight()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The explicit iProject implementation, which throws on both get and set. It takes
        /// precedence over the public IsChanged above whenever the object is accessed through the
        /// interface.
        /// </summary>
        bool iProject.IsChanged
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Throws NotImplementedException without storing the undo data.
        /// </summary>
        public void EnableUndo(IUndoAddData undo)
        {
            throw new NotImplementedException();
        }

        public FormattedText GenerateStandardText(string text, iStatus status, string layout, TextAlignment textAlignment)
        {
            throw new NotImplementedException();
        }
        public event Project.DelegateUndoStatusChanged EventUndoStatusChanged;


        public virtual event DelegateProjectIsChanged EventProjectIsChanged;

        public event DelegateAppModuleListChanged EventAppModuleListChanged;


        public event Action Event_UndoRequired;


        /// <summary>
        /// Reading this property throws NotImplementedException, unlike ShowDebugData, which throws
        /// on both get and set.
        /// </summary>
        public bool DebugActive
        {
            get { throw new NotImplementedException(); }
        }
    }
}
