/*
 * Reads rows from the AppConfigItem table of a ProjectDataSet and turns each into an AppConfigItem
 * tied to the project given at construction. All three queries follow the same path: select rows,
 * pass each row to ProjectGet.GetDataItemElementsFromDataRow, skip any row for which that returns
 * null, and build an AppConfigItem from the elements and the stored project. OfActivePort filters
 * by the port's Index and TableName. OfActivePortWithAddress also filters by address and returns a
 * result only for a single match. All reads every row between ProjectGet.GetLock and
 * ProjectGet.ReleaseLock on the table. The nested NUnit fixture builds a three-row dataset and
 * uses stubs that throw on almost every member to check counts, order and addresses.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Graphic;

using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Passive;

using Cyvofen.Fmsc.Projects.Get;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Projects.Get
{
    /// <summary>
    /// Read-only query object over one dataset. Nothing in it writes to the table, and it holds no
    /// state besides the two references set in the constructor, so separate calls do not affect
    /// each other.
    /// </summary>
    public class ProjectGetAppConfigItem
        : IProjectGetAppConfigItem
    {
        /// <summary>
        /// Source of every query here. Each method reads _ProjectDataSet.AppConfigItem directly at
        /// call time, so rows added to the table after construction are seen by later calls.
        /// </summary>
        private ProjectDataSet _ProjectDataSet;
        /// <summary>
        /// Never read by this class itself. It is only handed to each AppConfigItem constructor, so
        /// every item built here is tied to this one project.
        /// </summary>
        private iProject _Project;

        /// <summary>
        /// Neither argument is checked. A null dataset only fails later, with a
        /// NullReferenceException when a query first touches _ProjectDataSet.AppConfigItem. A null
        /// project is passed on to AppConfigItem unchanged.
        /// </summary>
        public ProjectGetAppConfigItem(ProjectDataSet projectDataSet, iProject project)
        {
            _Project = project;
            _ProjectDataSet = projectDataSet;
        }

        /// <summary>
        /// Returns the matching items in table row order, or null when none are found (never an
        /// empty array), so callers must test for null before reading Length. A null activePort
        /// throws when the query is enumerated in the foreach, not at the query expression.
        /// </summary>
        public IAppConfigItem[] OfActivePort(iActivePort activePort)
        {
            // Declared outside the loop and overwritten for each row. Only the list matters for
            // the result; this variable just carries each new item into collection.Add.
            IAppConfigItem appConfigItem = null;

            // Collects items first so the method can tell "no items" apart and return null instead
            // of an empty array.
            List<IAppConfigItem> collection = new List<IAppConfigItem>();
            // Rows are matched on BIND_INDEX and on the port's TableName, so only rows bound to
            // this port's table are included.
            IEnumerable<ProjectDataSet.AppConfigItemRow> rows = from r in _ProjectDataSet.AppConfigItem
                                                                where r.BIND_INDEX == activePort.Index
                                                                    && r.BIND_TABLE_NAME == activePort.TableName
                                                                select r;

            // The LINQ query is deferred, so the table is scanned and activePort.Index and
            // TableName are read here, when the loop starts, not when rows was assigned.
            foreach (var row in rows)
            {
                // The helper turns one typed row into the element set AppConfigItem is built from.
                // Its result is the only thing passed on, besides the project.
                var dataItemElements = ProjectGet.GetDataItemElementsFromDataRow(row);
                // A row for which no elements come back is skipped without error, so the returned
                // array can hold fewer items than rows matched by the query.
                if (dataItemElements != null)
                {
                    appConfigItem = new AppConfigItem(dataItemElements, _Project);
                    collection.Add(appConfigItem);
                }
            }

            // Example from the fixture data: a port with Index 4 matches the rows with ADDRESS 2
            // and 1, giving a two-item array in that order.
            if (collection.Count > 0)
                return collection.ToArray();

            // Reached when no row matched or every matching row yielded null elements.
            // Test_ProjectGetAppConfigItem_OfActivePort asserts this null for a port with no rows.
            return null;
        }

        /// <summary>
        /// Returns an item only when exactly one row matches all three conditions: BIND_INDEX
        /// equals the port's Index, BIND_TABLE_NAME equals its TableName, and ADDRESS equals
        /// address. With zero or several matches it returns null. Example with the fixture data:
        /// port Index 2 and address 10 match one row and give an item, while port Index 4 with
        /// address 2 also matches a single row.
        /// </summary>
        public IAppConfigItem OfActivePortWithAddress(iActivePort activePort, int address)
        {
            // Stays null if no row matches or if the only matching row yields no elements. In both
            // cases null is returned.
            IAppConfigItem appConfigItem = null;

            // Same filter as OfActivePort plus ADDRESS. Like that query, it is deferred and runs
            // when first enumerated.
            IEnumerable<ProjectDataSet.AppConfigItemRow> rows = from aci in _ProjectDataSet.AppConfigItem
                                                                where aci.BIND_INDEX == activePort.Index
                                                                    && aci.BIND_TABLE_NAME == activePort.TableName
                                                                    && aci.ADDRESS == address
                                                                select aci;

            // First enumeration of the deferred query. With several matches the loop still builds
            // an item for each, but only the last one built survives in appConfigItem.
            foreach (var row in rows)
            {
                // Same conversion as in OfActivePort. A null result leaves appConfigItem holding
                // whatever an earlier row produced.
                var dataItemElements = ProjectGet.GetDataItemElementsFromDataRow(row);
                if (dataItemElements != null)
                {
                    // Each iteration replaces the previous item, so the variable only ends up
                    // meaningful when the query yields a single row.
                    appConfigItem = new AppConfigItem(dataItemElements, _Project);
                }
            }

            // Count() runs the query a second time over the table. A count of 0 returns null
            // (appConfigItem is null anyway). A count of 2 or more returns null even though items
            // were built in the loop, so a duplicated address on one port reads as "not found"
            // rather than picking one.
            if (rows.Count() != 1)
                return null;

            // Only reached with exactly one matching row. If that row's elements were null, this
            // is still null.
            return appConfigItem;
        }

        /// <summary>
        /// Unlike OfActivePort, this returns a new list on every call and never null: an empty
        /// table gives an empty list. Items follow the order of the table's Rows collection.
        /// </summary>
        public List<IAppConfigItem> All()
        {
            // Holds each newly built item only until it is added to the list.
            IAppConfigItem appConfigItem = null;
            List<IAppConfigItem> collection = new List<IAppConfigItem>();

            // The lock is taken before Rows is enumerated, and the try that follows starts right
            // after it, so every successful GetLock reaches the matching ReleaseLock.
            ProjectGet.GetLock(_ProjectDataSet.AppConfigItem);
            // Any exception from the conversion helper or the AppConfigItem constructor passes
            // through the finally, so the table's lock is released before it propagates to the
            // caller.
            try
            {
                // Iterates the raw Rows collection and casts each entry to AppConfigItemRow in the
                // foreach, with no filter on bind table or index. Every row of the table is
                // considered, whichever object it is bound to.
                foreach (ProjectDataSet.AppConfigItemRow row in _ProjectDataSet.AppConfigItem.Rows)
                {
                    // Rows yielding null elements are skipped, as in the other queries, so Count
                    // can be lower than the number of rows in the table.
                    var dataItemElements = ProjectGet.GetDataItemElementsFromDataRow(row);
                    if (dataItemElements != null)
                    {
                        appConfigItem = new AppConfigItem(dataItemElements, _Project);
                        collection.Add(appConfigItem);
                    }
                }
            }
            finally
            {
                // Always runs, on success or on an exception inside the loop. It pairs with the
                // GetLock before the try on the same table object.
                ProjectGet.ReleaseLock(_ProjectDataSet.AppConfigItem);
            }

            // Returned after the lock is released. The list is built fresh here, so callers can
            // change it without touching the dataset.
            return collection;
        }

        /// <summary>
        /// Every test builds its own dataset through generateDataSet and its own stubs, so the
        /// tests share no state and can run in any order.
        /// </summary>
        [TestFixture]
        private class Test_ProjectGetAppConfigItem
        {
            /// <summary>
            /// Every member of this stub throws NotImplementedException except the ProjectDebug
            /// auto-property, and its events are never raised. It exists only to be passed as the
            /// project into ProjectGetAppConfigItem and on to AppConfigItem. A test using it fails
            /// with NotImplementedException as soon as a code path under test reads any other
            /// member.
            /// </summary>
            private class ProjectStub
                : iProject
            {
                #region IProject Members


                /// <summary>
                /// The events below are declared only to satisfy the interface. Nothing in the
                /// fixture subscribes to them or raises them.
                /// </summary>
                public event DelegateDeviceNumberChanged EventDeviceNumberChanged;

                public event DelegateAppModuleListChanged EventAppModuleListChanged;

                public event DelegateValueChanged EventValueChanged;

                public event DelegateCombinationInputListChanged EventCombinationInputListChanged;

                public event DelegateCombinationOutputListChanged EventCombinationOutputListChanged;

                public event DelegateFieldSizeChanged EventFieldSizeChanged;

                public event DelegateProjectRepaint EventProjectRepaint;

                public event DelegatePointBottomRightChanged EventPointBottomRightChanged;

                public event DelegateRouterStatusChanged EventRouterStatusChanged;

                public event DelegateNewItemAdded EventNewItemAdded;

                public event DelegateItemDeleted EventItemDeleted;

                public event Action<string> EventNewMessageForUser;

                public event DelegateProjectNameChanged EventProjectNameChanged;

                public event Project.DelegateUndoStatusChanged EventUndoStatusChanged;

                public event DelegateProjectIsChanged EventProjectIsChanged;

                public event Action Event_UndoRequired;

                /// <summary>
                /// Like the members that follow, this getter throws, so nothing exercised by these
                /// tests may log through the project.
                /// </summary>
                public Cyvofen.Core.Logging.ILog Log
                {
                    get { throw new NotImplementedException(); }
                }

                public List<ConnectionWithoutRoute> NoRouteList
                {
                    get { throw new NotImplementedException(); }
                }

                public bool RouterRunning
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

                public string Name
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

                public bool IsCombination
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

                public ObservableCollection<iProject> CombinationProjects
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public System.Windows.Size FieldSize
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

                public double FieldsizeMax
                {
                    get { throw new NotImplementedException(); }
                }

                public double FieldsizeMin
                {
                    get { throw new NotImplementedException(); }
                }

                public iBaseObjectProvider BaseObjectProvider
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

                public iBaseObjectProvider BaseObjectProviderCombinations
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

                public GridMatrix GridStatusMatrix
                {
                    get { throw new NotImplementedException(); }
                }

                public iBaseLayout Layout
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// The Update overloads all throw. The code paths under test only read data; they
                /// never push an update through the project.
                /// </summary>
                public IUpdateResult Update(iDataItem itemToUpdate)
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult Update(iDataItem itemToUpdate, bool processResults)
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult Update(iDataItem[] itemsToUpdate)
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult Update(iDataItem[] itemsToUpdate, bool processResults)
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult ProcessResult(IUpdateResult result)
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateAsync(iDataItem itemToUpdate)
                {
                    throw new NotImplementedException();
                }

                public void UpdateBegin()
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateEnd()
                {
                    throw new NotImplementedException();
                }

                public void Delete_NotNeededConnectionLines(int connectionIndex)
                {
                    throw new NotImplementedException();
                }

                public UpdateResult DeletePassiveObject(Data.Items.Id_Item passiveObject)
                {
                    throw new NotImplementedException();
                }

                public iBaseObject BaseCombination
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

                public iProjectGet Get
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Drawing and routing members throw as well. Only the constructor path of
                /// AppConfigItem may touch this stub during the tests.
                /// </summary>
                public void Draw(System.Windows.Media.DrawingContext drawingContext, System.Windows.Rect areaToRepaint, System.Windows.Media.DrawingContext overViewContext = null, double? overViewFactor = default(double?))
                {
                    throw new NotImplementedException();
                }

                public System.Windows.Point GetMax_X_Y_PosObjects()
                {
                    throw new NotImplementedException();
                }

                public int GetNewAdress(string tableName, string columnName, int? maxValue)
                {
                    throw new NotImplementedException();
                }

                public bool ShowGridLines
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

                public bool ShowConnections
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

                public void New()
                {
                    throw new NotImplementedException();
                }

                public void RenderAllConnectionLines()
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateStatusToPassivePortAndPassiveObject(iDataItem dataItem, iStatus statusBeforeUpdate, bool clearStatus)
                {
                    throw new NotImplementedException();
                }

                public void Load(System.IO.FileStream load)
                {
                    throw new NotImplementedException();
                }

                public void Save(System.IO.FileStream save)
                {
                    throw new NotImplementedException();
                }

                public byte[] GetDataSetAsByteArray(bool withCRC)
                {
                    throw new NotImplementedException();
                }

                public void Clear()
                {
                    throw new NotImplementedException();
                }

                public void RemoveCombinationProject(iProject combinationProject)
                {
                    throw new NotImplementedException();
                }

                public bool IsMaxCombinationInputsCountReached()
                {
                    throw new NotImplementedException();
                }

                public bool IsMaxCombinationOutputsCountReached()
                {
                    throw new NotImplementedException();
                }

                public void ReoTableIndexes()
                {
                    throw new NotImplementedException();
                }

                public void CreateUserText(string textToRepresent, iDataItem clickedObjectItem, int offsetY, 
                                                                                                bool fixPosition, bool readOnly)
                {
                    throw new NotImplementedException();
                }

                public System.Windows.Media.FormattedText GenerateFormattedText(string text, iStatus status, iBaseText basetext, System.Windows.TextAlignment textAlignment)
                {
                    throw new NotImplementedException();
                }

                public void CancelSelectionsWithUpdate()
                {
                    throw new NotImplementedException();
                }

                public void CancelSelectionsWithoutUpdate(List<iDataItem> itemsAlreadyInUpdate)
                {
                    throw new NotImplementedException();
                }

                public bool IsChanged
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

                public List<GridPoint> CrossingPoints
                {
                    get { throw new NotImplementedException(); }
                }

                public bool ReadOnly
                {
                    get { throw new NotImplementedException(); }
                }

                public event Action<bool> EventReadOnlyModeChanged;

                public IProjectResources Resources
                {
                    get { throw new NotImplementedException(); }
                }

                public void SetResourceMapping(int Index, int Mapping)
                {
                    throw new NotImplementedException();
                }

                public Modules.Security.PasswortSchutzModul PasswordProtectionModule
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

                public System.Data.DataTable GetRoutingGridPointsOfAllActivePorts(System.Windows.Rect searchArea)
                {
                    throw new NotImplementedException();
                }

                public System.Data.DataTable AddNetSegmentsToRouterData(System.Data.DataTable work, int startNet, 
                                                                                                int targetNet, System.Windows.Rect searchArea)
                {
                    throw new NotImplementedException();
                }

                public bool IsNewNetRequired(Data.Active.IActiveNetSegment toTest, out List<iActiveConnector> connectorsInStartPointCollection, 
                    out List<Data.Active.IActiveNetSegment> segmentsInStartPointCollection, out bool startPointCollectionHasSource, 
                    out List<iActiveConnector> connectorsInEndPointCollection, out List<Data.Active.IActiveNetSegment> segmentsInEndPointCollection, 
                    out bool endPointCollectionHasSource)
                {
                    throw new NotImplementedException();
                }

                public void SortCallPositions()
                {
                    throw new NotImplementedException();
                }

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

                public void ProcessCombinationIOs(Project combination, IPassiveCombination passiveCombination, iPassiveBaseContent[] passiveCombinationIOs)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// The only auto-property in this stub, and so the only member of the project that
                /// can be read or set without an exception.
                /// </summary>
                public IProjectDebug ProjectDebug { get; set; }

                public Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetCore GetCore
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore VerificationProject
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

                #endregion

                #region iProject Members


                /// <summary>
                /// This appears a second time under a differently named region heading. The regions
                /// only group members and do not change how the interface is implemented.
                /// </summary>
                public string GetBindedBaseTableName(string bindTableName, int bindIndex)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region IProjectCore Members

                public bool DebugActive
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                #region iProject Members


                public bool RecoverData(out List<string> missingData)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region IDisposable Members

                /// <summary>
                /// Dispose also throws, so the tests never dispose the stub; nothing here wraps it
                /// in a using block.
                /// </summary>
                public void Dispose()
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region IProject Members

                public void SetPageFormat(Project.PageFormats format)
                {
                    throw new NotImplementedException();
                }

                public RenderTargetBitmap[] PrintAllPages()
                {
                    throw new NotImplementedException();
                }

                public Project.PageFormats GetCurrentPageFormatEnum()
                {
                    throw new NotImplementedException();
                }

                public void printCalculatePages(out int nbrRow, out int nbrCol)
                {
                    throw new NotImplementedException();
                }

                public void CancelAllHighlight()
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region IProjectCore Members

                public void EnableUndo(Cyvofen.Core.Interfaces.ProjectInterfaces.Undo.IUndoAddData undo)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region iProject Members


                public FormattedText GenerateStandardText(string text, iStatus status, string layout, System.Windows.TextAlignment textAlignment)
                {
                    throw new NotImplementedException();
                }

                #endregion
            }

            /// <summary>
            /// Only TableName and Index are plain auto-properties here; every other member throws.
            /// Both port queries read just those two members of the port, which is why this stub is
            /// enough to drive them.
            /// </summary>
            private class ActivePortStub : iActivePort
            {
                #region IActivePort Members

                /// <summary>
                /// The bind-changed and status events are declared to satisfy iActivePort and are
                /// never raised in the tests.
                /// </summary>
                public event Action<object> Event_BindTableNameChanged;

                public event Action<object> Event_BindIndexChanged;

                /// <summary>
                /// Throws like the other members. The queries compare rows against the port's Index
                /// and TableName, not against BindIndex or BindTableName.
                /// </summary>
                public int BindIndex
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

                public string BindTableName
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

                public event Action<object> EventStatusChanged;

                public iStatus Status
                {
                    get { throw new NotImplementedException(); }
                }

                public void handler_StatusItem_StatusChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                public int Bounds_Height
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

                public List<iActiveConnector> ActiveConnectors
                {
                    get { throw new NotImplementedException(); }
                }

                public void handler_ActivePort_BoundsHeightChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                public int Bounds_Width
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

                public void handler_ActivePort_BoundsWidthChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                public int Bounds_X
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

                public void handler_ActivePort_BoundsXChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                public int Bounds_Y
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

                public void handler_ActivePort_BoundsYChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                public bool RequirementsCompleted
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

                public string Id
                {
                    get { throw new NotImplementedException(); }
                }

                public void handler_ActivePort_RequirementsCompletedChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveText> ActiveTexts
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                #region iImageItem Members


                public bool NeedsImageRebuild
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

                #endregion

                #region iImage Members

                public WriteableBitmap Image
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

                #endregion

                #region iSizeItem Members

                public int Height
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

                public int Width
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

                #endregion

                #region iPositionItem Members

                public int X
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

                public int Y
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

                public GridPoint Position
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

                #endregion

                #region IProjectGetCore Members

                public iPassivePort Owner
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                #region IProjectUpdateCore Members

                public bool ReRouteAtMove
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

                public bool IsCombination
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore Project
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

                #endregion

                #region IStatusItem Members

                public bool ChangeOnlyOwnStatus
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

                #endregion

                #region iDataItem Members

                /// <summary>
                /// Tests set this to ds.ActivePorts.TableName, the same value generateDataSet
                /// writes into every row's BIND_TABLE_NAME. With that setup, only Index decides
                /// which rows match.
                /// </summary>
                public string TableName
                {
                    get;
                    set;
                }

                /// <summary>
                /// Compared against each row's BIND_INDEX. The fixture data uses the values 4 and
                /// 2, so any other value, for example 1, matches nothing.
                /// </summary>
                public int Index
                {
                    get;
                    set;
                }

                public bool ToDelete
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

                public bool DebugActive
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

                #endregion

                #region iDataItem Members

                public void GetHelper()
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region IUpdateCore Members

                public IUpdateResult UpdateHelperPre_All()
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPre_This()
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region iDataItem Members

                public bool AutoUpdate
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

                public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                #region IStatus Members


                public iBaseImage OverlayAppConfig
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

                #endregion

                #region iDataItem Members


                public bool Equals(iDataItem Item)
                {
                    throw new NotImplementedException();
                }

                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region iStatus Members


                public bool AppConfigCompleted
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

                #endregion
            }

            /// <summary>
            /// Builds three rows, all bound to the ActivePorts table name: (ADDRESS 2, VALUE 123,
            /// INDEX 1, BIND_INDEX 4), (ADDRESS 10, VALUE 897, INDEX 2, BIND_INDEX 2), (ADDRESS 1,
            /// VALUE 654, INDEX 3, BIND_INDEX 4). Port 4 therefore owns two items, port 2 owns one,
            /// and every other port index owns none.
            /// </summary>
            private ProjectDataSet generateDataSet()
            {
                ProjectDataSet ds = new ProjectDataSet();
                // NewAppConfigItemRow only creates a detached row with the table's schema. It
                // becomes part of the table, and visible to the queries, once AddAppConfigItemRow
                // is called.
                ProjectDataSet.AppConfigItemRow row = ds.AppConfigItem.NewAppConfigItemRow();
                row.ADDRESS = 2;
                row.VALUE = 123;
                row.INDEX = 1;
                // Taken from the dataset's own ActivePorts table rather than written as a literal,
                // so it equals the TableName the tests assign to the port stub.
                row.BIND_TABLE_NAME = ds.ActivePorts.TableName;
                // Together with the third row's BIND_INDEX, this gives port 4 two rows. That is
                // the case that exercises multi-row results and the duplicate handling in
                // OfActivePortWithAddress.
                row.BIND_INDEX = 4;
                ds.AppConfigItem.AddAppConfigItemRow(row);

                // The same row variable is reused. Each call to NewAppConfigItemRow returns a new
                // row object, so the row added before is not changed.
                row = ds.AppConfigItem.NewAppConfigItemRow();
                row.ADDRESS = 10;
                row.VALUE = 897;
                row.INDEX = 2;
                row.BIND_TABLE_NAME = ds.ActivePorts.TableName;
                row.BIND_INDEX = 2;
                ds.AppConfigItem.AddAppConfigItemRow(row);

                // Added last, so it comes after the ADDRESS 2 row in the table's row order. The
                // order assertions in the tests depend on this.
                row = ds.AppConfigItem.NewAppConfigItemRow();
                row.ADDRESS = 1;
                row.VALUE = 654;
                row.INDEX = 3;
                row.BIND_TABLE_NAME = ds.ActivePorts.TableName;
                row.BIND_INDEX = 4;
                ds.AppConfigItem.AddAppConfigItemRow(row);

                return ds;
            }

            /// <summary>
            /// Calls OfActivePort three times on one instance, changing only the stub's Index
            /// between calls. It checks a two-row port, a one-row port and a port with no rows.
            /// </summary>
            [Test]
            public void Test_ProjectGetAppConfigItem_OfActivePort()
            {
                ProjectDataSet ds = generateDataSet();
                ProjectStub projectStub = new ProjectStub();
                // The same query object serves all three calls. That works because each call reads
                // the port's Index again and keeps no state between calls.
                ProjectGetAppConfigItem test = new ProjectGetAppConfigItem(ds, projectStub);

                ActivePortStub activePortStub = new ActivePortStub();
                activePortStub.TableName = ds.ActivePorts.TableName;
                activePortStub.Index = 4;

                // Index 4 matches the rows with INDEX 1 and INDEX 3. Their ADDRESS values 2 and 1
                // are checked in table order below.
                IAppConfigItem[] result = test.OfActivePort(activePortStub);

                // The count of 2 also requires that neither matching row was dropped by a null
                // result from the conversion helper.
                Assert.AreEqual(2, result.Length, "Falsche Anzahl von AppConfigItems gefunden");
                // Address is read back through the AppConfigItem built from the row's elements.
                // This checks that the row-to-item conversion carries the ADDRESS column through.
                Assert.AreEqual(2, result[0].Address, "AppConfigItem liefert falsche Address");
                Assert.AreEqual(1, result[1].Address, "AppConfigItem liefert falsche Address");

                // Index 2 matches only the middle row, whose ADDRESS is 10.
                activePortStub.Index = 2;
                result = test.OfActivePort(activePortStub);

                Assert.AreEqual(1, result.Length, "Falsche Anzahl von AppConfigItems gefunden");
                Assert.AreEqual(10, result[0].Address, "AppConfigItem liefert falsche Address");

                // No row has BIND_INDEX 1, so the method takes its empty-collection path.
                activePortStub.Index = 1;
                result = test.OfActivePort(activePortStub);

                // Checks that an empty match returns null and not a zero-length array.
                Assert.IsNull(result, "Es wurden Daten gefunden obwohl für den ActivePort keine AppConfigs vorhanden sind");
            }

            /// <summary>
            /// All ignores port and address, so the three rows come back in insertion order:
            /// addresses 2, 10 and 1.
            /// </summary>
            [Test]
            public void Test_ProjectGetAppConfigItem_All()
            {
                ProjectDataSet ds = generateDataSet();
                ProjectStub projectStub = new ProjectStub();
                ProjectGetAppConfigItem test = new ProjectGetAppConfigItem(ds, projectStub);

                ActivePortStub activePortStub = new ActivePortStub();
                activePortStub.TableName = ds.ActivePorts.TableName;
                activePortStub.Index = 4;

                // The port stub set up above is never passed to All. The result depends only on
                // the dataset's rows.
                List<IAppConfigItem> result = test.All();

                // Three items also confirms that All does not filter on the bind fields. Rows
                // bound to port 4 and port 2 both appear.
                Assert.AreEqual(3, result.Count, "Falsche Anzahl von AppConfigItems gefunden");
                Assert.AreEqual(2, result[0].Address, "AppConfigItem liefert falsche Addresse");
                Assert.AreEqual(10, result[1].Address, "AppConfigItem liefert falsche Addresse");
                Assert.AreEqual(1, result[2].Address, "AppConfigItem liefert falsche Addresse");
            }

            /// <summary>
            /// Index 1 with address 8: no row is bound to port 1, so the query yields zero rows and
            /// the method returns null.
            /// </summary>
            [Test]
            public void Test_ProjectGetAppConfigItem_OfActivePortWithAddress_TestCase1()
            {
                ProjectDataSet ds = generateDataSet();
                ProjectStub projectStub = new ProjectStub();

                ActivePortStub activePortStub = new ActivePortStub();
                activePortStub.Index = 1;
                activePortStub.TableName = ds.ActivePorts.TableName;
                int address = 8;

                ProjectGetAppConfigItem test = new ProjectGetAppConfigItem(ds, projectStub);

                // With zero matches the loop body never runs, and the count check returns null
                // before appConfigItem is used.
                IAppConfigItem result = test.OfActivePortWithAddress(activePortStub, address);

                Assert.IsNull(result, "Die Rückgabe muss NULL liefern");
            }


            /// <summary>
            /// Index 2 with address 8: port 2 has one row, but its ADDRESS is 10. The address
            /// filter removes it, and the method returns null.
            /// </summary>
            [Test]
            public void Test_ProjectGetAppConfigItem_OfActivePortWithAddress_TestCase2()
            {
                ProjectDataSet ds = generateDataSet();
                ProjectStub projectStub = new ProjectStub();

                ActivePortStub activePortStub = new ActivePortStub();
                activePortStub.Index = 2;
                activePortStub.TableName = ds.ActivePorts.TableName;
                int address = 8;

                ProjectGetAppConfigItem test = new ProjectGetAppConfigItem(ds, projectStub);

                // Shows that matching the bind index alone is not enough. ADDRESS must also match.
                IAppConfigItem result = test.OfActivePortWithAddress(activePortStub, address);

                Assert.IsNull(result, "Die Rückgabe muss NULL liefern");
            }

            /// <summary>
            /// Index 1 with address 2: a row with ADDRESS 2 exists, but it is bound to port 4. The
            /// BIND_INDEX filter removes it, and the method returns null.
            /// </summary>
            [Test]
            public void Test_ProjectGetAppConfigItem_OfActivePortWithAddress_TestCase3()
            {
                ProjectDataSet ds = generateDataSet();
                ProjectStub projectStub = new ProjectStub();

                ActivePortStub activePortStub = new ActivePortStub();
                activePortStub.Index = 1;
                activePortStub.TableName = ds.ActivePorts.TableName;
                int address = 2;

                ProjectGetAppConfigItem test = new ProjectGetAppConfigItem(ds, projectStub);

                // Together with TestCase2, this shows each filter condition rejecting a row that
                // the other condition alone would accept.
                IAppConfigItem result = test.OfActivePortWithAddress(activePortStub, address);

                Assert.IsNull(result, "Die Rückgabe muss NULL liefern");
            }

            /// <summary>
            /// Index 2 with address 10 matches exactly the middle row. The count check passes, and
            /// the item built in the loop is returned.
            /// </summary>
            [Test]
            public void Test_ProjectGetAppConfigItem_OfActivePortWithAddress_TestCase4()
            {
                ProjectDataSet ds = generateDataSet();
                ProjectStub projectStub = new ProjectStub();

                ActivePortStub activePortStub = new ActivePortStub();
                activePortStub.Index = 2;
                activePortStub.TableName = ds.ActivePorts.TableName;
                int address = 10;

                ProjectGetAppConfigItem test = new ProjectGetAppConfigItem(ds, projectStub);

                // The only test that reaches the non-null return of OfActivePortWithAddress.
                IAppConfigItem result = test.OfActivePortWithAddress(activePortStub, address);

                // Asserted first, so a null result stops the test here and does not cause a
                // NullReferenceException in the property checks below.
                Assert.IsNotNull(result, "Die Rückgabe darf nicht NULL liefern");
                // BindIndex and BindTableName are read from the returned item. This checks that
                // they carry the row's BIND_INDEX and BIND_TABLE_NAME, which equal the port's
                // Index and TableName.
                Assert.AreEqual(activePortStub.Index, result.BindIndex, "Die Rückgabe hat einen falschen Datenbank-Eintrag geliefert => BindIndex falsch");
                Assert.AreEqual(activePortStub.TableName, result.BindTableName, "Die Rückgabe hat einen falschen Datenbank-Eintag geliefert => BindTableName falsch");
                // Address must be 10, the same value used to filter, so the row returned is the
                // one that was asked for.
                Assert.AreEqual(address, result.Address, "Die Rückgabe hat einen falschen Datenbank-Eintrag geliefert => Address falsch");
            }
        }

    }
}
