/*
 * Test doubles for the connector checks nested in Generate_AppModuleCalls. ProjectStub satisfies
 * the project interface, but nearly every member throws NotImplementedException, so any project
 * call the code under test was not expected to make fails at once. The one working path is
 * GetCore, which hands out ProjectGetStub, whose ActiveConnector in turn hands out
 * ProjectGetActiveConnectorMock. A test fills that mock's OfActivePortStubList and
 * NetSourceStubList before running the code under test, then reads OfActivePort_RequestedPort to
 * see which ports were queried. Because the chain is held in fields created with each ProjectStub,
 * each ProjectStub instance carries its own set of lists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Core;
using NUnit.Framework;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.Core.Graphic;
using ProjectInterfaces = Cyvofen.Core.Interfaces.ProjectInterfaces;



namespace Cyvofen.Fmsc.Build
{
    public partial class Generate_AppModuleCalls
    {
        private partial class Test_checkConnectors
        {
            #region Testklasse für Project

            private partial class ProjectStub : IProjectWithVerification
            {

                #region iProjektCore

                

                /// <summary>
                /// The element type here is IProjectCore. The IHaveCombinations version below uses
                /// ICombinationCore elements and is implemented explicitly, because two members
                /// with the same name and different types cannot both be public. Both throw when
                /// read.
                /// </summary>
                public ObservableCollection<ProjectInterfaces.IProjectCore> CombinationProjects
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Getter and setter both throw, so even assigning a provider during test setup
                /// fails. The same holds for every read-write property below except where noted.
                /// </summary>
                public iBaseObjectProvider BaseObjectProvider
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public bool IsCombination
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }


                /// <summary>
                /// Throws on any call. Code that maps resources must not reach this project during
                /// these tests.
                /// </summary>
                public void SetResourceMapping(int Index, int Mapping)
                {
                    throw new NotImplementedException();
                }
                #endregion

                #region iProject

                /// <summary>
                /// Name throws on read and on write. Code under test that logs or formats the
                /// project name cannot use this project.
                /// </summary>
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

                /// <summary>
                /// GetMain throws while GetCore works. Any query must go through GetCore to reach
                /// the configured connector data.
                /// </summary>
                public Cyvofen.Fmsc.Projects.Get.IProjectGetMain GetMain
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                /// <summary>
                /// VerificationCore and the other verification members throw. The checks run here
                /// must not touch the verification side of the project.
                /// </summary>
                public ProjectInterfaces.IProjectCore VerificationCore
                {
                    get { throw new NotImplementedException(); }
                }

                public iBaseObjectProvider BaseObjectProviderCombinations
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Explicit implementation of iProject.Get. It is reachable only through an
                /// iProject reference and throws like GetMain.
                /// </summary>
                Cyvofen.Fmsc.Projects.Get.iProjectGet iProject.Get
                {
                    get { throw new NotImplementedException(); }
                }

                #region implement Follow Interface as stub or mock.

                #region IProjectWithVerification
                /// <summary>
                /// These events are field-like and never raised by the code shown. Subscribing and
                /// unsubscribing succeed without exceptions, unlike the properties around them.
                /// </summary>
                public event DelegateFieldSizeChanged EventFieldSizeChanged;

                public event DelegateProjectRepaint EventProjectRepaint;

                public event DelegatePointBottomRightChanged EventPointBottomRightChanged;

                public event DelegateRouterStatusChanged EventRouterStatusChanged;

                public event DelegateProjectNameChanged EventProjectNameChanged;

                /// <summary>
                /// This delegate type is nested in Project, not declared at namespace level like
                /// the other event delegates. The interface fixes that choice.
                /// </summary>
                public event Project.DelegateUndoStatusChanged EventUndoStatusChanged;

                public event DelegateProjectIsChanged EventProjectIsChanged;

                public event Action Event_UndoRequired;

                /// <summary>
                /// The only property of ProjectStub that returns a value. It hands back the same
                /// GetStub instance on every read, so data a test loads into
                /// GetStub.ActiveConnectorMock is what the code under test sees through
                /// project.GetCore.ActiveConnector.
                /// </summary>
                public ProjectInterfaces.Get.IProjectGetCore GetCore
                {
                    get { return GetStub; }
                }

                /// <summary>
                /// GetMainCore throws even though GetCore works. The two access paths are not
                /// interchangeable on this project.
                /// </summary>
                public Cyvofen.Core.Interfaces.ProjectInterfaces.Get.IProjectGetMainCore GetMainCore
                {
                    get { throw new NotImplementedException(); }
                }

                public ObservableCollection<DragDropContent> CombinationsToDrop
                {
                    get { throw new NotImplementedException(); }
                }

                public List<GridPoint> CrossingPoints
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// FieldSize uses the WPF Size struct from System.Windows. Like the other layout
                /// and view properties below, it throws on both get and set.
                /// </summary>
                public Size FieldSize
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public bool IsChanged
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public Cyvofen.Fmsc.BaseObjects.iBaseLayout Layout
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Logging.ILog Log
                {
                    get { throw new NotImplementedException(); }
                }

                public GridPoint MouseClickGridPosition
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public List<ConnectionWithoutRoute> NoRouteList
                {
                    get { throw new NotImplementedException(); }
                }

                public IProjectDebug ProjectDebug
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public bool ReadOnly
                {
                    get { throw new NotImplementedException(); }
                }

                public IProjectResources Resources
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// The router state properties throw. Code that starts or checks routing cannot run
                /// against this project.
                /// </summary>
                public bool RouterRunning
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public bool ShowConnections
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public bool ShowDebugData
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public bool ShowGridLines
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public double FieldsizeMax
                {
                    get { throw new NotImplementedException(); }
                }

                public double FieldsizeMin
                {
                    get { throw new NotImplementedException(); }
                }

                public bool DebugActive
                {
                    get { throw new NotImplementedException(); }
                }

                public bool ZoomActive
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Reached only through an IHaveCombinations reference. It throws like the public
                /// CombinationProjects above.
                /// </summary>
                ObservableCollection<ProjectInterfaces.ICombinationCore> ProjectInterfaces.IHaveCombinations.CombinationProjects
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.VerificationProjectInterfaces.IVerificationMain VerificationProject
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// ShowDemoOverlay throws in both accessors, like the other display flags.
                /// </summary>
                public bool ShowDemoOverlay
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


                /// <summary>
                /// All four Update overloads throw, as do UpdateAsync, UpdateBegin, UpdateEnd and
                /// ProcessResult. The checks exercised here must read project data and never write
                /// it back.
                /// </summary>
                public IUpdateResult Update(iDataItem itemToUpdate)
                {
                    throw new NotImplementedException();
                }

                public string GetBindedBaseTableName(string bindTableName, int bindIndex)
                {
                    throw new NotImplementedException();
                }

                public void RemoveCombinationProject(ICombinationProject combinationProject)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// NewCombination throws before returning a CombinationProject. Callers get the
                /// exception, never null.
                /// </summary>
                public CombinationProject NewCombination(string combinationName)
                {
                    throw new NotImplementedException();
                }

                public void ImportCombination(ICombinationProject combinationPrj)
                {
                    throw new NotImplementedException();
                }

                public Modules.ProjectData.IProjectDataModul GetDataSetModul()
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

                public UpdateResult DeletePassiveObject(Projects.Data.Items.Id_Item passiveObject)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Draw throws whether or not the optional overview context and factor are given.
                /// Rendering a frame with this project always fails.
                /// </summary>
                public void Draw(System.Windows.Media.DrawingContext drawingContext, System.Windows.Rect areaToRepaint, System.Windows.Media.DrawingContext overViewContext = null, double? overViewFactor = null)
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

                public System.Windows.Media.Imaging.RenderTargetBitmap[] PrintAllPages()
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Throws before assigning nbrRow and nbrCol. This is legal in C#, because an out
                /// parameter need only be set on normal return.
                /// </summary>
                public void printCalculatePages(out int nbrRow, out int nbrCol)
                {
                    throw new NotImplementedException();
                }

                public System.Data.DataTable GetRoutingGridPointsOfAllActivePorts(System.Windows.Rect searchArea)
                {
                    throw new NotImplementedException();
                }

                public System.Data.DataTable AddNetSegmentsToRouterData(System.Data.DataTable work, int startNet, int targetNet, System.Windows.Rect searchArea)
                {
                    throw new NotImplementedException();
                }

                public System.Windows.Point GetMax_X_Y_PosObjects()
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// GetNewAdress throws for every table, column and maxValue, null included. No
                /// address can be allocated through this project.
                /// </summary>
                public int GetNewAdress(string tableName, string columnName, int? maxValue)
                {
                    throw new NotImplementedException();
                }

                public bool RecoverData(out List<string> missingData)
                {
                    throw new NotImplementedException();
                }

                public byte[] GetDataSetAsByteArray(bool withCRC)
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

                public void ProcessCombinationIOs(Project combination, IPassiveCombination passiveCombination, iPassiveBaseContent[] passiveCombinationIOs)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Like printCalculatePages, this throws before setting any of its six out
                /// parameters. Callers receive no partial results.
                /// </summary>
                public bool IsNewNetRequired(IActiveNetSegment toTest, out List<iActiveConnector> connectorsInStartPointCollection, out List<IActiveNetSegment> segmentsInStartPointCollection, out bool startPointCollectionHasSource, out List<iActiveConnector> connectorsInEndPointCollection, out List<IActiveNetSegment> segmentsInEndPointCollection, out bool endPointCollectionHasSource)
                {
                    throw new NotImplementedException();
                }

                public void SortCallPositions()
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// All three NewRoute overloads throw, and so does StartRouter. Route creation is
                /// out of reach for code running against this project.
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

                public void StartRouter()
                {
                    throw new NotImplementedException();
                }

                public void ShowDebugTable(string tableName)
                {
                    throw new NotImplementedException();
                }

                public void CreateUserText(string textToRepresent, iDataItem clickedObjectItem, int offsetY, bool fixPosition, bool readOnly)
                {
                    throw new NotImplementedException();
                }

                public void CancelSelectionsWithUpdate()
                {
                    throw new NotImplementedException();
                }

                public void CancelSelectionsExceptAppModules()
                {
                    throw new NotImplementedException();
                }

                public void CancelSelectionsWithoutUpdate(List<iDataItem> itemsAlreadyInUpdate)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Dispose throws. Wrapping a ProjectStub in a using block, or disposing it in
                /// teardown, raises NotImplementedException.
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
                /// EnableUndo throws. Code that records undo data during a change cannot run here.
                /// </summary>
                public void EnableUndo(ProjectInterfaces.Undo.IUndoAddData undo)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Both text formatting methods throw regardless of status, layout or alignment.
                /// </summary>
                public System.Windows.Media.FormattedText GenerateStandardText(string text, iStatus status, string layout, System.Windows.TextAlignment textAlignment)
                {
                    throw new NotImplementedException();
                }

                public System.Windows.Media.FormattedText GenerateFormattedText(string text, iStatus status, Cyvofen.Core.Interfaces.iBaseText baseText, System.Windows.TextAlignment textAlignment)
                {
                    throw new NotImplementedException();
                }
                #endregion

                /// <summary>
                /// Created once per ProjectStub and returned by GetCore on every read. Being a
                /// public field, it lets a test reach GetStub.ActiveConnectorMock directly to load
                /// data and inspect calls.
                /// </summary>
                public ProjectGetStub GetStub = new ProjectGetStub();

            }
            #endregion
            #region TestClass für IProjectGetCore

            /// <summary>
            /// Implements IProjectGetCore with only ActiveConnector working. Every other query
            /// group throws on access, so a lookup through any other group, such as ActivePort or
            /// PassivePort, fails at once.
            /// </summary>
            private class ProjectGetStub : ProjectInterfaces.Get.IProjectGetCore
            {
                #region implment Follow Interface as stub or mock.

                /// <summary>
                /// Returns the ActiveConnectorMock field typed as the interface, the same object on
                /// every read. Data put into ActiveConnectorMock is therefore visible through
                /// project.GetCore.ActiveConnector.
                /// </summary>
                public iProjectGetActiveConnector ActiveConnector { get { return ActiveConnectorMock; } }

                /// <summary>
                /// Public so a test can fill its lists and read the recorded calls without casting
                /// the interface value.
                /// </summary>
                public ProjectGetActiveConnectorMock ActiveConnectorMock = new ProjectGetActiveConnectorMock();


                public Cyvofen.Core.Interfaces.iProjectGetPassiveAppModule PassiveAppModul
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.iProjectGetPassiveDevice PassiveDevice
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.iProjectGetActivePort ActivePort
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.iProjectGetBaseObject BaseObject
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.IProjectGetResources Resources
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.IProjectGetDeviceInitDataSafetyOutputDelay DeviceInitDataSafetyOutputDelay
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.iProjectGetCombinationProject CombinationProject
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.IProjectGetAppConfigItem AppConfigItem
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.iProjectGetDeviceInitDataInput DeviceInitDataInput
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.iProjectGetDeviceInitDataFastSwitchOffElement DeviceInitDataFastSwitchOffElement
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.iProjectGetDeviceInitDataEncoderCounter DeviceInitDataEncoderCounter
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.IProjectGetDeviceInitDataOutputCouplingElement DeviceInitDataOutputCouplingElement
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.iProjectGetPassivePort PassivePort
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.iProjectGetPassiveCombinations PassiveCombination
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.IProjectGetDeviceConfigData DeviceConfigData
                {
                    get { throw new NotImplementedException(); }
                }
                #endregion
            }

            #endregion
            #region iProjectGetActiveConnector
            /// <summary>
            /// Answers only OfActivePort and NetSource. All other connector queries throw.
            /// OfActivePort ignores which port it is given and returns the preloaded list, while
            /// NetSource filters the preloaded list by net number.
            /// </summary>
            private class ProjectGetActiveConnectorMock : iProjectGetActiveConnector
            {
                /// <summary>
                /// Returned as the same list instance by both OfActivePort overloads, for any port.
                /// Changes the caller makes to the returned list show up in later calls and in the
                /// test's own reference.
                /// </summary>
                public List<iActiveConnector> OfActivePortStubList = new List<iActiveConnector>();
                /// <summary>
                /// Each OfActivePort call appends its port here in call order, and duplicates are
                /// kept. For example, querying port A, then B, then A again leaves [A, B, A], so a
                /// test can check both which ports were asked for and how often.
                /// </summary>
                public List<iActivePort> OfActivePort_RequestedPort = new List<iActivePort>(); 
                public List<iActiveConnector> All()
                {
                    throw new NotImplementedException();
                }

                public iActiveConnector AtGridPoint(GridPoint point)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveConnector> ByBinding(string bindTableName, int bindIndex)
                {
                    throw new NotImplementedException();
                }

                public iActiveConnector ByBindingAndConnectorLink(string bindTableName, int bindIndex, int ConnectorLink)
                {
                    throw new NotImplementedException();
                }

                public iActiveConnector ByIndex(int index)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// The port argument does not choose the result: it is only recorded. A null port
                /// is recorded too and still gets OfActivePortStubList.
                /// </summary>
                public List<iActiveConnector> OfActivePort(iActivePort theport)
                {
                    OfActivePort_RequestedPort.Add(theport);
                    return OfActivePortStubList;
                }

                public List<iActiveConnector> OfActivePort(iActivePort theport, bool isSource)
                {
                    // The port is recorded before the assertion. A call with isSource true still
                    // shows up in OfActivePort_RequestedPort even though the assertion then fails.
                    OfActivePort_RequestedPort.Add(theport);
                    // In NUnit, Assert.IsFalse throws an assertion exception when isSource is
                    // true, which ends the test. The message says the caller must pass
                    // isSource=false so that only sink connectors are returned.
                    Assert.IsFalse(isSource, "Of ActivePort wurde nicht mit der Option isSource=false aufgerufn. Dies ist aber nötig damit nur senke geliefert werden"); 
                    return OfActivePortStubList;
                }

                public List<iActiveConnector> WithSamePassivePort(iActiveConnector activeConnector)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveConnector> WithStatus(iStatus status)
                {
                    throw new NotImplementedException();
                }

                public int CountWithNet(int net)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveConnector> WithNet(int net)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Searched by NetSource from the start. The order of entries decides which
                /// connector wins when several share a net.
                /// </summary>
                public List<iActiveConnector> NetSourceStubList = new List<iActiveConnector>(); 

                /// <summary>
                /// Returns the first connector whose Net equals the argument, or null when none
                /// matches or the list is empty. For example, with entries for nets 3, 5 and 5,
                /// NetSource(5) returns the second entry and NetSource(7) returns null. A null
                /// entry in the list would throw when its Net is read.
                /// </summary>
                public iActiveConnector NetSource(int net)
                {
                    foreach (iActiveConnector item in NetSourceStubList)
                    {
                        if (item.Net == net) return item;
                    }
                    return null;
                }

                public List<iActiveConnector> AllNotConnected()
                {
                    throw new NotImplementedException();
                }

                public iActiveConnector LastInTable()
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// CountDeviceActiveConnectors throws on read, like the remaining connector
                /// queries.
                /// </summary>
                public int CountDeviceActiveConnectors
                {
                    get { throw new NotImplementedException(); }
                }

                public iActiveConnector CombinationConnectorWithNet(int Net)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveConnector> AllNeedRouting()
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// SubNetSource throws. Only NetSource answers source lookups on this mock.
                /// </summary>
                public iActiveConnector SubNetSource(iActiveConnector actCon)
                {
                    throw new NotImplementedException();
                }
            }
            #endregion
        }
    }
}
