/*
 * Implements ICombinationProject with almost no behaviour: the only working member is the public
 * _Get field, which both Get and GetCore hand back, and every other interface member throws
 * NotImplementedException when touched. The events are declared to satisfy the interface, but
 * nothing in the class raises them, so subscribing works and handlers never run from this code.
 * Members are virtual, which lets a derived class override just the parts it uses and leave the
 * rest throwing.
 */
using System;
using System.Windows;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Undo;
using Cyvofen.Core.Interfaces.VerificationProjectInterfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Modules.Security;
using Cyvofen.Fmsc.Projects.Data;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Fmsc.Projects.Get;
using Cyvofen.Fmsc.Projects.Interfaces;
using LibModExec;

namespace Cyvofen.Fmsc.Projects
{
    public class CombinationProjectStubTemplateEmpty : ICombinationProject
    {
        /// <summary>
        /// Public and set from outside; no constructor assigns it, so Get and GetCore return null
        /// until a caller stores an object here.
        /// </summary>
        public iProjectGet _Get;

        /// <summary>
        /// Field-like event: C# lets only this declaring class invoke it, and this class never
        /// does, so a derived class cannot raise it either.
        /// </summary>
        public event DelegateAppModuleListChanged EventAppModuleListChanged;

        /// <summary>
        /// Virtual so a derived class can supply its own getter object instead of reading the
        /// field.
        /// </summary>
        public virtual iProjectGet Get => _Get;

        /// <summary>
        /// Returns the same _Get object typed as IProjectGetCore, which compiles only because
        /// iProjectGet converts to that interface; Get and GetCore therefore refer to one instance
        /// unless a derived class overrides either.
        /// </summary>
        public virtual IProjectGetCore GetCore => _Get;

        public event DelegateNewItemAdded EventNewItemAdded;

        public event DelegateItemDeleted EventItemDeleted;

        /// <summary>
        /// Virtual events, unlike the plain ones around them, can be overridden with custom
        /// accessors or a new backing field, which gives a derived class a way to raise them.
        /// </summary>
        public virtual event DelegateCombinationInputListChanged EventCombinationInputListChanged;

        public virtual event DelegateCombinationOutputListChanged EventCombinationOutputListChanged;

        public event DelegateValueChanged EventValueChanged;

        public event Action<bool> EventReadOnlyModeChanged;

        public event Action<string> EventNewMessageForUser;

        public event DelegateFieldSizeChanged EventFieldSizeChanged;

        public event DelegateProjectRepaint EventProjectRepaint;

        public event DelegatePointBottomRightChanged EventPointBottomRightChanged;

        public event DelegateRouterStatusChanged EventRouterStatusChanged;

        public event DelegateProjectNameChanged EventProjectNameChanged;

        /// <summary>
        /// The delegate type is nested in Project rather than declared at namespace level, hence
        /// the qualified name.
        /// </summary>
        public event Project.DelegateUndoStatusChanged EventUndoStatusChanged;

        public virtual event DelegateProjectIsChanged EventProjectIsChanged;

        public event DelegateDeviceNumberChanged EventDeviceNumberChanged;

        /// <summary>
        /// Plain Action with no arguments, so a handler learns only that the event fired.
        /// </summary>
        public event Action Event_UndoRequired;
    

        #region Members of the interfaces not declared above: each throws, like the other Empty templates
        /// <summary>
        /// Written with global:: so each type resolves from the root namespace no matter what the
        /// usings or the enclosing Cyvofen.Fmsc.Projects namespace bring into scope. Both accessors
        /// throw, so even assigning an owner fails.
        /// </summary>
        public virtual global::Cyvofen.Fmsc.Projects.IMainProject Owner { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Core.Interfaces.iBaseObject BaseCombination { get { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore VerificationCore { get { throw new NotImplementedException(); } }
        /// <summary>
        /// Separate from BaseObjectProvider further down; each has its own throwing accessors, so
        /// overriding one leaves the other unchanged.
        /// </summary>
        public virtual global::Cyvofen.Core.Interfaces.iBaseObjectProvider BaseObjectProviderCombinations { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public virtual global::System.Collections.ObjectModel.ObservableCollection<Cyvofen.Fmsc.Projects.DragDropContent> CombinationsToDrop { get { throw new NotImplementedException(); } }
        public virtual global::System.Collections.Generic.List<Cyvofen.Core.Graphic.GridPoint> CrossingPoints { get { throw new NotImplementedException(); } }
        /// <summary>
        /// The setter throws as well, so code that only resizes the field fails the same way as
        /// code that reads it.
        /// </summary>
        public virtual global::System.Windows.Size FieldSize { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public virtual bool IsChanged { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Fmsc.BaseObjects.iBaseLayout Layout { get { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Core.Logging.ILog Log { get { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Core.Graphic.GridPoint MouseClickGridPosition { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public virtual global::System.Collections.Generic.List<Cyvofen.Fmsc.Projects.ConnectionWithoutRoute> NoRouteList { get { throw new NotImplementedException(); } }
        /// <summary>
        /// global::IProjectDebug names a type declared in the global namespace, outside every
        /// Cyvofen namespace.
        /// </summary>
        public virtual global::IProjectDebug ProjectDebug { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        /// <summary>
        /// Any caller that checks ReadOnly before editing gets an exception instead of a bool.
        /// </summary>
        public virtual bool ReadOnly { get { throw new NotImplementedException(); } }
        public virtual global::Cyvofen.Fmsc.Projects.IProjectResources Resources { get { throw new NotImplementedException(); } }
        public virtual bool RouterRunning { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public virtual bool ShowConnections { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public virtual bool ShowDebugData { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public virtual bool ShowGridLines { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public virtual double FieldsizeMax { get { throw new NotImplementedException(); } }
        public virtual double FieldsizeMin { get { throw new NotImplementedException(); } }
        /// <summary>
        /// The exception is raised before any argument is looked at, so the optional overview
        /// context and factor, or a null drawingContext, change nothing.
        /// </summary>
        public virtual void Draw(global::System.Windows.Media.DrawingContext drawingContext, global::System.Windows.Rect areaToRepaint, global::System.Windows.Media.DrawingContext overViewContext = null, double? overViewFactor = null) { throw new NotImplementedException(); }
        public virtual void SetPageFormat(global::Cyvofen.Fmsc.Projects.Project.PageFormats format) { throw new NotImplementedException(); }
        public virtual global::Cyvofen.Fmsc.Projects.Project.PageFormats GetCurrentPageFormatEnum() { throw new NotImplementedException(); }
        public virtual global::System.Windows.Media.Imaging.RenderTargetBitmap[] PrintAllPages() { throw new NotImplementedException(); }
        /// <summary>
        /// C# accepts a method that ends by throwing without assigning its out parameters, so
        /// nbrRow and nbrCol never receive values here.
        /// </summary>
        public virtual void printCalculatePages(out int nbrRow, out int nbrCol) { throw new NotImplementedException(); }
        public virtual global::System.Data.DataTable GetRoutingGridPointsOfAllActivePorts(global::System.Windows.Rect searchArea) { throw new NotImplementedException(); }
        public virtual global::System.Data.DataTable AddNetSegmentsToRouterData(global::System.Data.DataTable work, int startNet, int targetNet, global::System.Windows.Rect searchArea) { throw new NotImplementedException(); }
        public virtual global::System.Windows.Point GetMax_X_Y_PosObjects() { throw new NotImplementedException(); }
        /// <summary>
        /// The nullable maxValue is never read; every call ends in the exception regardless of
        /// table or column.
        /// </summary>
        public virtual int GetNewAdress(string tableName, string columnName, int? maxValue) { throw new NotImplementedException(); }
        /// <summary>
        /// missingObjects stays unassigned for the caller because the throw exits before any out
        /// value is set.
        /// </summary>
        public virtual bool RecoverData(out global::System.Collections.Generic.List<string> missingObjects) { throw new NotImplementedException(); }
        /// <summary>
        /// No byte array is produced, with or without the CRC flag.
        /// </summary>
        public virtual byte[] GetDataSetAsByteArray(bool withCRC) { throw new NotImplementedException(); }
        public virtual bool DebugActive { get { throw new NotImplementedException(); } }
        public virtual bool IsMaxCombinationInputsCountReached() { throw new NotImplementedException(); }
        public virtual bool IsMaxCombinationOutputsCountReached() { throw new NotImplementedException(); }
        public virtual void ProcessCombinationIOs(global::Cyvofen.Fmsc.Projects.Project combination, global::Cyvofen.Core.Interfaces.IPassiveCombination passiveCombination, global::Cyvofen.Core.Interfaces.iPassiveBaseContent[] passiveCombinationIOs) { throw new NotImplementedException(); }
        public virtual void CancelAllHighlight() { throw new NotImplementedException(); }
        /// <summary>
        /// Seven out parameters, none assigned; the throw ends the method, which the compiler
        /// allows in place of setting them.
        /// </summary>
        public virtual bool IsNewNetRequired(global::Cyvofen.Fmsc.Projects.Data.Active.IActiveNetSegment toTest, out global::System.Collections.Generic.List<Cyvofen.Core.Interfaces.iActiveConnector> connectorsInStartPointCollection, out global::System.Collections.Generic.List<Cyvofen.Fmsc.Projects.Data.Active.IActiveNetSegment> segmentsInStartPointCollection, out bool startPointCollectionHasSource, out global::System.Collections.Generic.List<Cyvofen.Core.Interfaces.iActiveConnector> connectorsInEndPointCollection, out global::System.Collections.Generic.List<Cyvofen.Fmsc.Projects.Data.Active.IActiveNetSegment> segmentsInEndPointCollection, out bool endPointCollectionHasSource) { throw new NotImplementedException(); }
        public virtual void SortCallPositions() { throw new NotImplementedException(); }
        /// <summary>
        /// The three NewRoute overloads differ only in how many grid points and net numbers they
        /// take; overload resolution picks one by argument list, and all lead to the same
        /// exception.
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
        /// <summary>
        /// The three selection-cancelling variants are separate virtual members, so overriding one
        /// does not affect the other two.
        /// </summary>
        public virtual void CancelSelectionsWithUpdate() { throw new NotImplementedException(); }
        public virtual void CancelSelectionsExceptAppModules() { throw new NotImplementedException(); }
        public virtual void CancelSelectionsWithoutUpdate(global::System.Collections.Generic.List<Cyvofen.Core.Interfaces.iDataItem> itemsAlreadyInUpdate) { throw new NotImplementedException(); }
        /// <summary>
        /// Update has four overloads here (array, array with flag, item with flag, and a single
        /// item further down); each throws independently, so a derived class has to override the
        /// one its callers bind to.
        /// </summary>
        public virtual global::Cyvofen.Core.Interfaces.IUpdateResult Update(global::Cyvofen.Core.Interfaces.iDataItem[] itemsToUpdate) { throw new NotImplementedException(); }
        public virtual global::Cyvofen.Core.Interfaces.IUpdateResult Update(global::Cyvofen.Core.Interfaces.iDataItem[] itemsToUpdate, bool processResult) { throw new NotImplementedException(); }
        public virtual global::Cyvofen.Core.Interfaces.IUpdateResult Update(global::Cyvofen.Core.Interfaces.iDataItem itemToUpdate, bool processResult) { throw new NotImplementedException(); }
        public virtual global::Cyvofen.Core.Interfaces.IUpdateResult ProcessResult(global::Cyvofen.Core.Interfaces.IUpdateResult result) { throw new NotImplementedException(); }
        /// <summary>
        /// Despite the name it returns IUpdateResult directly rather than a Task, so a caller
        /// cannot await it.
        /// </summary>
        public virtual global::Cyvofen.Core.Interfaces.IUpdateResult UpdateAsync(global::Cyvofen.Core.Interfaces.iDataItem itemToUpdate) { throw new NotImplementedException(); }
        /// <summary>
        /// Neither UpdateBegin nor the UpdateEnd that returns a result does any work, so a
        /// begin/end sequence fails at its first call.
        /// </summary>
        public virtual void UpdateBegin() { throw new NotImplementedException(); }
        public virtual global::Cyvofen.Core.Interfaces.IUpdateResult UpdateEnd() { throw new NotImplementedException(); }
        /// <summary>
        /// A using statement over an instance calls this at block exit, so the exception appears
        /// there unless a derived class overrides Dispose; if the block already threw, this
        /// exception replaces the first one.
        /// </summary>
        public virtual void Dispose() { throw new NotImplementedException(); }
        /// <summary>
        /// The undo argument is never stored; undo cannot be enabled through this class.
        /// </summary>
        public virtual void EnableUndo(global::Cyvofen.Core.Interfaces.ProjectInterfaces.Undo.IUndoAddData undo) { throw new NotImplementedException(); }
        public virtual string Name { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        /// <summary>
        /// The single-argument Update overload without the processResult flag, declared apart from
        /// its siblings above.
        /// </summary>
        public virtual global::Cyvofen.Core.Interfaces.IUpdateResult Update(global::Cyvofen.Core.Interfaces.iDataItem itemToUpdate) { throw new NotImplementedException(); }
        /// <summary>
        /// No name lookup happens for any bindTableName and bindIndex pair.
        /// </summary>
        public virtual string GetBindedBaseTableName(string bindTableName, int bindIndex) { throw new NotImplementedException(); }
        public virtual global::Cyvofen.Core.Interfaces.iBaseObjectProvider BaseObjectProvider { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        /// <summary>
        /// Parameter names are capitalised unlike the rest of the class; callers using named
        /// arguments must match them exactly.
        /// </summary>
        public virtual void SetResourceMapping(int Index, int Mapping) { throw new NotImplementedException(); }
        /// <summary>
        /// Both accessors throw, so the verification side cannot be read or attached here, just as
        /// with VerificationCore above.
        /// </summary>
        public virtual global::Cyvofen.Core.Interfaces.VerificationProjectInterfaces.IVerificationCombination VerificationProject { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        #endregion
    }
}
