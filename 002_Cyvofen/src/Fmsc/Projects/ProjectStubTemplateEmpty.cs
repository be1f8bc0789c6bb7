// Test base class: implements iProject with every member virtual and throwing, in the form of
// 001's *StubTemplateEmpty classes; a test stub derives from it and overrides only what it needs.
using System;

namespace Cyvofen.Fmsc.Projects
{
    /// <summary>
    /// Abstract, so it cannot be created directly; a test subclass overrides only what it needs,
    /// and every other member throws. Events are declared and never raised.
    /// </summary>
    public abstract class ProjectStubTemplateEmpty : iProject
    {
        #region Cyvofen.Fmsc.Projects.iProject Members
        /// <summary>
        /// Both accessors of every read-write property here throw. A stub that overrides only the
        /// getter still throws when the property is assigned, so override both accessors wherever
        /// the setter is reached.
        /// </summary>
        public virtual global::Cyvofen.Core.Interfaces.iBaseObjectProvider BaseObjectProviderCombinations { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Fmsc.Projects.Get.iProjectGet Get { get { throw new NotImplementedException(); } }
        public virtual global::System.Collections.ObjectModel.ObservableCollection<Cyvofen.Fmsc.Projects.DragDropContent> CombinationsToDrop { get { throw new NotImplementedException(); } }
        public virtual global::System.Collections.Generic.List<Cyvofen.Core.Graphic.GridPoint> CrossingPoints { get { throw new NotImplementedException(); } }
        public virtual global::System.Windows.Size FieldSize { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        /// <summary>
        /// In Project, ProcessResult sets IsChanged to true for most kinds of change. A stub
        /// standing in where that setter runs must override the setter as well as the getter.
        /// </summary>
        public virtual bool IsChanged { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Fmsc.BaseObjects.iBaseLayout Layout { get { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Core.Logging.ILog Log { get { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Core.Graphic.GridPoint MouseClickGridPosition { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public virtual global::System.Collections.Generic.List<Cyvofen.Fmsc.Projects.ConnectionWithoutRoute> NoRouteList { get { throw new NotImplementedException(); } }
        /// <summary>
        /// The type is IProjectDebug, which ProjectDebugStubTemplate also implements with throwing
        /// members. A stub can return an instance of a subclass of that template here, and that
        /// subclass overrides only the debug calls that are used.
        /// </summary>
        public virtual global::IProjectDebug ProjectDebug { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public virtual bool ReadOnly { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Fmsc.Projects.IProjectResources Resources { get { throw new NotImplementedException(); } }
        public virtual bool RouterRunning { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public virtual bool ShowConnections { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public virtual bool ShowDebugData { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public virtual bool ShowGridLines { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        /// <summary>
        /// FieldsizeMax and FieldsizeMin have only a getter, so overriding the getter is enough to
        /// make them usable.
        /// </summary>
        public virtual double FieldsizeMax { get { throw new NotImplementedException(); } }
        public virtual double FieldsizeMin { get { throw new NotImplementedException(); } }
        /// <summary>
        /// Each event is a virtual field-like event. A subclass that overrides one gets its own
        /// handler list, and subscriptions made through any reference then go there. This base
        /// class never invokes any of its events, so only the subclass's own code can raise them.
        /// </summary>
        public virtual event global::System.Action Event_UndoRequired;
        public virtual event global::Cyvofen.Fmsc.Projects.DelegateDeviceNumberChanged EventDeviceNumberChanged;
        public virtual event global::Cyvofen.Fmsc.Projects.DelegateNewItemAdded EventNewItemAdded;
        public virtual event global::Cyvofen.Fmsc.Projects.DelegateItemDeleted EventItemDeleted;
        public virtual event global::Cyvofen.Fmsc.Projects.DelegateCombinationInputListChanged EventCombinationInputListChanged;
        public virtual event global::Cyvofen.Fmsc.Projects.DelegateCombinationOutputListChanged EventCombinationOutputListChanged;
        public virtual event global::Cyvofen.Fmsc.Projects.DelegateAppModuleListChanged EventAppModuleListChanged;
        public virtual event global::Cyvofen.Fmsc.Projects.DelegateValueChanged EventValueChanged;
        public virtual event global::System.Action<bool> EventReadOnlyModeChanged;
        public virtual event global::System.Action<string> EventNewMessageForUser;
        public virtual event global::Cyvofen.Fmsc.Projects.DelegateFieldSizeChanged EventFieldSizeChanged;
        public virtual event global::Cyvofen.Fmsc.Projects.DelegateProjectRepaint EventProjectRepaint;
        public virtual event global::Cyvofen.Fmsc.Projects.DelegatePointBottomRightChanged EventPointBottomRightChanged;
        public virtual event global::Cyvofen.Fmsc.Projects.DelegateRouterStatusChanged EventRouterStatusChanged;
        public virtual event global::Cyvofen.Fmsc.Projects.DelegateProjectNameChanged EventProjectNameChanged;
        /// <summary>
        /// DelegateUndoStatusChanged, and PageFormats below, are types nested in Project. This
        /// class depends on Project for those types even though it does not derive from it.
        /// </summary>
        public virtual event global::Cyvofen.Fmsc.Projects.Project.DelegateUndoStatusChanged EventUndoStatusChanged;
        public virtual event global::Cyvofen.Fmsc.Projects.DelegateProjectIsChanged EventProjectIsChanged;
        /// <summary>
        /// Draw has optional parameters. On a call, their default values come from the type of the
        /// reference the call is made through, not from the override. Calls through iProject
        /// therefore get the defaults declared there, whatever defaults an override writes.
        /// </summary>
        public virtual void Draw(global::System.Windows.Media.DrawingContext drawingContext, global::System.Windows.Rect areaToRepaint, global::System.Windows.Media.DrawingContext overViewContext = null, double? overViewFactor = null) { throw new NotImplementedException(); }
        public virtual void SetPageFormat(global::Cyvofen.Fmsc.Projects.Project.PageFormats format) { throw new NotImplementedException(); }
        public virtual global::Cyvofen.Fmsc.Projects.Project.PageFormats GetCurrentPageFormatEnum() { throw new NotImplementedException(); }
        public virtual global::System.Windows.Media.Imaging.RenderTargetBitmap[] PrintAllPages() { throw new NotImplementedException(); }
        /// <summary>
        /// Because the body throws, it never assigns its out parameters. An override must assign
        /// both nbrRow and nbrCol on every path that returns normally.
        /// </summary>
        public virtual void printCalculatePages(out int nbrRow, out int nbrCol) { throw new NotImplementedException(); }
        public virtual global::System.Data.DataTable GetRoutingGridPointsOfAllActivePorts(global::System.Windows.Rect searchArea) { throw new NotImplementedException(); }
        public virtual global::System.Data.DataTable AddNetSegmentsToRouterData(global::System.Data.DataTable work, int startNet, int targetNet, global::System.Windows.Rect searchArea) { throw new NotImplementedException(); }
        public virtual global::System.Windows.Point GetMax_X_Y_PosObjects() { throw new NotImplementedException(); }
        public virtual int GetNewAdress(string tableName, string columnName, int? maxValue) { throw new NotImplementedException(); }
        public virtual bool RecoverData(out global::System.Collections.Generic.List<string> missingObjects) { throw new NotImplementedException(); }
        public virtual byte[] GetDataSetAsByteArray(bool withCRC) { throw new NotImplementedException(); }
        public virtual bool DebugActive { get { throw new NotImplementedException(); } }
        public virtual bool IsMaxCombinationInputsCountReached() { throw new NotImplementedException(); }
        public virtual bool IsMaxCombinationOutputsCountReached() { throw new NotImplementedException(); }
        /// <summary>
        /// The combination argument is typed as Project, so an override receives the full partial
        /// class even though this stub itself implements only iProject.
        /// </summary>
        public virtual void ProcessCombinationIOs(global::Cyvofen.Fmsc.Projects.Project combination, global::Cyvofen.Core.Interfaces.IPassiveCombination passiveCombination, global::Cyvofen.Core.Interfaces.iPassiveBaseContent[] passiveCombinationIOs) { throw new NotImplementedException(); }
        public virtual void CancelAllHighlight() { throw new NotImplementedException(); }
        /// <summary>
        /// This member has six out parameters: four lists and two bools. An override must assign
        /// all six before it returns, for example empty lists and false, or the compiler rejects
        /// it.
        /// </summary>
        public virtual bool IsNewNetRequired(global::Cyvofen.Fmsc.Projects.Data.Active.IActiveNetSegment toTest, out global::System.Collections.Generic.List<Cyvofen.Core.Interfaces.iActiveConnector> connectorsInStartPointCollection, out global::System.Collections.Generic.List<Cyvofen.Fmsc.Projects.Data.Active.IActiveNetSegment> segmentsInStartPointCollection, out bool startPointCollectionHasSource, out global::System.Collections.Generic.List<Cyvofen.Core.Interfaces.iActiveConnector> connectorsInEndPointCollection, out global::System.Collections.Generic.List<Cyvofen.Fmsc.Projects.Data.Active.IActiveNetSegment> segmentsInEndPointCollection, out bool endPointCollectionHasSource) { throw new NotImplementedException(); }
        public virtual void SortCallPositions() { throw new NotImplementedException(); }
        /// <summary>
        /// The three NewRoute overloads are separate virtual members, so overriding one leaves the
        /// other two throwing. Project.ProcessResult calls NewRoute(int) for each requested net and
        /// then StartRouter once. A stub that mirrors that sequence needs both overridden.
        /// </summary>
        public virtual void NewRoute(int targetNet) { throw new NotImplementedException(); }
        public virtual void NewRoute(global::Cyvofen.Core.Graphic.GridPoint sourcePoint, int sourceNet, int targetNet) { throw new NotImplementedException(); }
        public virtual void NewRoute(global::Cyvofen.Core.Graphic.GridPoint sourcePoint, int sourceNet, global::Cyvofen.Core.Graphic.GridPoint targetPoint, int targetNet) { throw new NotImplementedException(); }
        public virtual void StartRouter() { throw new NotImplementedException(); }
        public virtual void ShowDebugTable(string tableName) { throw new NotImplementedException(); }
        public virtual bool ZoomActive { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public virtual void CreateUserText(string textToRepresent, global::Cyvofen.Core.Interfaces.iDataItem clickedObjectItem, int offsetY, bool fixPosition, bool readOnly) { throw new NotImplementedException(); }
        public virtual global::System.Windows.Media.FormattedText GenerateStandardText(string text, global::Cyvofen.Core.Interfaces.iStatus status, string layout, global::System.Windows.TextAlignment textAlignment) { throw new NotImplementedException(); }
        public virtual global::System.Windows.Media.FormattedText GenerateFormattedText(string text, global::Cyvofen.Core.Interfaces.iStatus status, global::Cyvofen.Core.Interfaces.iBaseText baseText, global::System.Windows.TextAlignment textAlignment) { throw new NotImplementedException(); }
        public virtual void CancelSelectionsWithUpdate() { throw new NotImplementedException(); }
        public virtual void CancelSelectionsExceptAppModules() { throw new NotImplementedException(); }
        /// <summary>
        /// The list passed here holds items that are already part of an ongoing update. An override
        /// receives it as it is and decides itself what to do with it.
        /// </summary>
        public virtual void CancelSelectionsWithoutUpdate(global::System.Collections.Generic.List<Cyvofen.Core.Interfaces.iDataItem> itemsAlreadyInUpdate) { throw new NotImplementedException(); }
        #endregion

        #region Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore Members
        public virtual void EnableUndo(global::Cyvofen.Core.Interfaces.ProjectInterfaces.Undo.IUndoAddData undo) { throw new NotImplementedException(); }
        public virtual global::Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetCore GetCore { get { throw new NotImplementedException(); } }
        public virtual string Name { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        /// <summary>
        /// In Project, the single-item and array overloads of Update all forward to
        /// Update(iDataItem[], bool). Here each overload throws on its own, so a stub must override
        /// every overload that the exercised code actually calls.
        /// </summary>
        public virtual global::Cyvofen.Core.Interfaces.IUpdateResult Update(global::Cyvofen.Core.Interfaces.iDataItem itemToUpdate) { throw new NotImplementedException(); }
        /// <summary>
        /// Project resolves this by following the bind columns from row to row until a row has no
        /// further binding, returning null when a row is missing. A stub has to return a table
        /// name, or null, itself.
        /// </summary>
        public virtual string GetBindedBaseTableName(string bindTableName, int bindIndex) { throw new NotImplementedException(); }
        public virtual global::Cyvofen.Core.Interfaces.iBaseObjectProvider BaseObjectProvider { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public virtual void SetResourceMapping(int Index, int Mapping) { throw new NotImplementedException(); }
        #endregion

        #region Cyvofen.Fmsc.Projects.iUpdateData Members
        public virtual global::Cyvofen.Core.Interfaces.IUpdateResult Update(global::Cyvofen.Core.Interfaces.iDataItem[] itemsToUpdate) { throw new NotImplementedException(); }
        /// <summary>
        /// This is the overload that does the work in Project: it runs the pre and post helpers of
        /// each item around the write, then processes the merged result unless processResult is
        /// false.
        /// </summary>
        public virtual global::Cyvofen.Core.Interfaces.IUpdateResult Update(global::Cyvofen.Core.Interfaces.iDataItem[] itemsToUpdate, bool processResult) { throw new NotImplementedException(); }
        public virtual global::Cyvofen.Core.Interfaces.IUpdateResult Update(global::Cyvofen.Core.Interfaces.iDataItem itemToUpdate, bool processResult) { throw new NotImplementedException(); }
        /// <summary>
        /// Project returns null for a null result and otherwise raises events, requests routes and
        /// repaints. An override returns whatever the test needs; nothing here calls it.
        /// </summary>
        public virtual global::Cyvofen.Core.Interfaces.IUpdateResult ProcessResult(global::Cyvofen.Core.Interfaces.IUpdateResult result) { throw new NotImplementedException(); }
        /// <summary>
        /// Project posts the update to its creating thread and returns an empty result at once. An
        /// override chooses whether to run the update synchronously or not at all.
        /// </summary>
        public virtual global::Cyvofen.Core.Interfaces.IUpdateResult UpdateAsync(global::Cyvofen.Core.Interfaces.iDataItem itemToUpdate) { throw new NotImplementedException(); }
        /// <summary>
        /// UpdateBegin and UpdateEnd keep no batch depth here. In Project, nested calls count up
        /// and down, UpdateEnd returns null when no UpdateBegin is open, and the gathered result is
        /// processed only when the count returns to zero. A stub must keep its own count if that
        /// nesting matters.
        /// </summary>
        public virtual void UpdateBegin() { throw new NotImplementedException(); }
        public virtual global::Cyvofen.Core.Interfaces.IUpdateResult UpdateEnd() { throw new NotImplementedException(); }
        #endregion

        #region System.IDisposable Members
        /// <summary>
        /// Disposing a stub, for example at the end of a using block, throws
        /// NotImplementedException unless this is overridden. Project's own Dispose only clears the
        /// router queue.
        /// </summary>
        public virtual void Dispose() { throw new NotImplementedException(); }
        #endregion
    }
}
