/*
 * NUnit tests that build the USB device selection window from hand-written stubs and check five
 * things: its argument errors, button states, purpose text, which list entries each action
 * enables, and the apply and abort paths. Each test sets Messages.Global first, because the window
 * reads all its texts from it. Each then passes stub base devices and a stub device manager whose
 * devices start Idle, so the constructor lists them at once. The fixture is nested inside the
 * window class, so it can set the window's private transfer and dialog types. Stub members that a
 * test does not reach throw NotImplementedException, so an unexpected call fails the test.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Undo;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Message;
using Cyvofen.Core.Testing;
using Cyvofen.Fmsc.Communication;
using Cyvofen.Fmsc.Modules;
using Cyvofen.Fmsc.Modules.Security;
using Cyvofen.Fmsc.Modules.ProjectData;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Get;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Build;
using NUnit.Framework;
using Point = System.Windows.Point;
using Rectangle = System.Windows.Shapes.Rectangle;
using Size = System.Windows.Size;
using ConnectedDevice = Cyvofen.Fmsc.Communication.ConnectedDevice;
using System.Diagnostics.CodeAnalysis;
using Cyvofen.FMSCStudio.PrjFolder;

namespace Cyvofen.FMSCStudio.UsbTransfer_Gui
{
	public partial class UsbDeviceSelectionGui : Window, IDisposable, IUsbDeviceSelectionGui
	{
		/// <summary>
		/// RequiresSTA is needed because WPF windows and controls can only be created on an STA
		/// thread. Being nested in the partial window class gives the fixture access to private
		/// fields such as _UsbTransferType and _DialogServiceType.
		/// </summary>
		[TestFixture]
		[RequiresSTA]
		private class UsbDeviceSelectionGuiTest
		{
			/// <summary>
			/// Dialog stub that answers the four-argument ShowMessageBox with Cancel; that overload
			/// is the only one the apply handler calls, and the other members throw. The window
			/// creates it through Activator.CreateInstance(_DialogServiceType), so it needs its
			/// parameterless constructor.
			/// </summary>
			private class dialogServiceStubCancel : IDialogService
			{
				public void ProgrammVersionOutdatedMessage(Version old, Version newVersion)
				{
					throw new NotImplementedException();
				}

				public void ProjectVersionOutdatedMessage(int old, int newVersion)
				{
					throw new NotImplementedException();
				}

				public void ShowCrashReportWindow(ILog log, IProjectFolder prjFolder)
				{
					throw new NotImplementedException();
				}

				public MessageBoxResult ShowMessageBox(string messageText)
				{
					throw new NotImplementedException();
				}

				public MessageBoxResult ShowMessageBox(string messageText, string caption)
				{
					throw new NotImplementedException();
				}

				/// <summary>
				/// Virtual so the OK variant can change only the answer and inherit everything
				/// else.
				/// </summary>
				public virtual MessageBoxResult ShowMessageBox(string messageText, string caption, MessageBoxButton button, MessageBoxImage image)
				{
					return MessageBoxResult.Cancel;
				}

				public bool? ShowOpenFileDialog(string filter, out string filePath)
				{
					throw new NotImplementedException();
				}

				public bool? ShowSaveFileDialog(string filter, string defaultName, out string filePath)
				{
					throw new NotImplementedException();
				}
				
				public bool? ShowSelectCombinationDialog(iMessages messages, List<ICombinationCore> combinations, out ICombinationCore selectedCombination)
				{
					throw new NotImplementedException();
				}

				public bool ShowSelectFolderDialog(string message, out string folder)
				{
					throw new NotImplementedException();
				}

				public bool? ShowTextInputWindowCombinationName(IMainProject mainProject, ICombinationCore combinationProject)
				{
					throw new NotImplementedException();
				}
			}

			/// <summary>
			/// Same stub answering OK, which makes the apply handler store the clicked device and
			/// start the password-module download.
			/// </summary>
			private class dialogServiceStubOk : dialogServiceStubCancel
			{
				public override MessageBoxResult ShowMessageBox(string messageText, string caption, MessageBoxButton button, MessageBoxImage image)
				{
					return MessageBoxResult.OK;
				}
			}

			/// <summary>
			/// Transfer stub for the erase path. The window builds it with
			/// Activator.CreateInstance(_UsbTransferType, connectedDevice), so it needs a
			/// constructor taking one IConnectedDevice, whose value it ignores.
			/// </summary>
			private class usbTransferStubPSM : UsbTransferStubTemplate
			{
				public usbTransferStubPSM(IConnectedDevice dev)
				{
				}

				/// <summary>
				/// Overridden so this class can raise it. The apply handler subscribes before
				/// calling DownloadUserModuleAsync, so a handler is attached when the stub fires
				/// it.
				/// </summary>
				public override event Cyvofen.Fmsc.Communication.UsbTransfer.DelegateDownloadFinished EventDownloadFinished;

				/// <summary>
				/// Only module 100, the number the apply handler requests, raises the finished
				/// event, synchronously and with two empty module lists. handler_GetPsmFinished
				/// therefore finds no PasswortSchutzModul, shows the password error and leaves
				/// SelectedUsbDevice null with the window open.
				/// </summary>
				public override void DownloadUserModuleAsync(uint moduleNr)
				{
					if (moduleNr == 100)
					{
						EventDownloadFinished(new List<IModul>(), new List<IModul>());
					}
				}
			}

			/// <summary>
			/// Connected device stub that starts Idle, so the window's constructor creates its
			/// entry at once instead of counting it as pending. Tests set DeviceUniqueId, SessionNr
			/// and ProjectId through object initializers on the template.
			/// </summary>
			private class ConnectedDeviceStub : ConnectedDeviceStubTemplate
			{
				/// <summary>
				/// The same list instance is handed out by CompatibleDevices on every read. Tests
				/// add and clear entries through the property, and isUploadAllowed sees those
				/// changes on the next window.
				/// </summary>
				private List<uint> _CompatibleDevices;

				/// <summary>
				/// Returned by ProjectName. Left null, it makes an ExecuteOpenProject entry
				/// ineligible even when the base device can open projects.
				/// </summary>
				public ProjectNameModule Test_ProjectNameModul;

				/// <summary>
				/// Set when ViewCortexData is called, which the window's Dispose does for each
				/// device.
				/// </summary>
				public bool Test_ViewCortexData_IsCalled;

				/// <summary>
				/// Set when ViewPcData is called, which happens each time the window creates an
				/// entry for this device.
				/// </summary>
				public bool Test_ViewPcData_IsCalled;

				/// <summary>
				/// Returned by FullProductInfoString and inserted by the apply handler into the
				/// confirmation text; it stays null unless a test sets it.
				/// </summary>
				public string Test_FullProductInfoString;

				public ConnectedDeviceStub()
				{
					StreamState = ConnectedDevice.StreamStates.Idle;
					_CompatibleDevices = new List<uint>();
				}

				/// <summary>
				/// Returns the live backing list, not a copy.
				/// </summary>
				public override List<uint> CompatibleDevices => _CompatibleDevices;

				/// <summary>
				/// The getter reads the test field while the setter writes the base property, so a
				/// value assigned through ProjectName is not read back through it.
				/// </summary>
				public override ProjectNameModule ProjectName
				{
					get
					{
						return Test_ProjectNameModul;
					}
					set
					{
						base.ProjectName = value;
					}
				}

				public override void ViewCortexData()
				{
					Test_ViewCortexData_IsCalled = true;
				}

				public override void ViewPcData()
				{
					Test_ViewPcData_IsCalled = true;
				}

				public override string FullProductInfoString()
				{
					return Test_FullProductInfoString;
				}
			}

			/// <summary>
			/// Base device stub whose Texts holds one BaseTextStub. Tests assign UsbActions in
			/// object initializers to give it capability flags and the DeviceUniqueId that the
			/// window matches against connected devices.
			/// </summary>
			private class BaseDeviceStub : BaseDeviceStubTemplate, iBaseDeviceMaster
			{
				public BaseDeviceStub()
				{
					base.Texts = new iBaseText[1]
					{
					new BaseTextStub()
					};
				}

				/// <summary>
				/// Throws when read, so any code path touching resources fails these tests.
				/// </summary>
				public iBaseResources[] Resources => throw new NotImplementedException();
			}

			private class BaseTextStub : BaseTextStubTemplate
			{
			}

			/// <summary>
			/// Plain capability record. Flags not set in an initializer default to false and
			/// DeviceUniqueId to 0, so each test grants only the actions it names.
			/// </summary>
			private class BaseUsbActionsStub : IBaseUsbActions
			{
				public bool CanEditDeviceNr { get; set; }

				public bool CanEraseUserArea { get; set; }

				public bool CanLiveDebugStream { get; set; }

				public bool CanOpenProject { get; set; }

				public bool CanReadErrorLog { get; set; }

				public bool CanReadHistoryLog { get; set; }

				public bool CanSaveProject { get; set; }

				public uint DeviceUniqueId { get; set; }
			}

			/// <summary>
			/// Device manager stub that only holds the device array and count; nothing in it raises
			/// EventConnectedDevicesChanged, so the window's list stays as the constructor built
			/// it.
			/// </summary>
			private class DeviceManagerStub : IConnectedDeviceManager
			{
				public IConnectedDevice[] ConnectedDevices { get; set; }

				public int Count { get; set; }

				public event ConnectedDeviceManager.DelegateConnectedDevicesChanged EventConnectedDevicesChanged;
			}

			/// <summary>
			/// Transfer stub that only reports the device passed to its constructor.
			/// </summary>
			private class UsbTransferStub : UsbTransferStubTemplate
			{
				private IConnectedDevice _ConnectedDevice;

				public UsbTransferStub(IConnectedDevice connectedDevice)
				{
					_ConnectedDevice = connectedDevice;
				}

				public override IConnectedDevice ConnectedDevice => _ConnectedDevice;
			}

			/// <summary>
			/// Passive device stub with settable DeviceNr and Id; every other property and method
			/// throws NotImplementedException.
			/// </summary>
			private class PassiveDeviceStub : iPassiveDevice, iPassiveBaseContent, iId_Item, iStatusItem, iDataItem, iGetBase
			{
				public int DeviceNr { get; set; }

				public List<iPassivePort> Ports => throw new NotImplementedException();

				public List<iPassiveText> Texts => throw new NotImplementedException();

				public string Id { get; set; }

				public event Action<object> EventStatusChanged;

				public iStatus Status => throw new NotImplementedException();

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

				public void GetHelper()
				{
					throw new NotImplementedException();
				}

				public Core.Interfaces.ProjectInterfaces.IProjectCore Project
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

				public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items => throw new NotImplementedException();

				public string TableName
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

				public int Index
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

				public bool Equals(iDataItem Item)
				{
					throw new NotImplementedException();
				}

				public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
				{
					throw new NotImplementedException();
				}

				public IBaseIdObject GetBase()
				{
					throw new NotImplementedException();
				}

				public void RefreshPorts()
				{
					throw new NotImplementedException();
				}
			}

			/// <summary>
			/// Passive-device query stub whose All returns the public _AllDevices list, filled
			/// directly by callers; every other query throws.
			/// </summary>
			private class GetStubDevices : iProjectGetPassiveDevice
			{
				public List<iPassiveDevice> _AllDevices = new List<iPassiveDevice>();

				public iPassiveDevice ByIndex(int index)
				{
					throw new NotImplementedException();
				}

				public List<iPassiveDevice> All()
				{
					return _AllDevices;
				}

				public List<iPassiveDevice> WithStatus(iStatus status)
				{
					throw new NotImplementedException();
				}

				public int Count
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public int[] UsedDeviceNr
				{
					get
					{
						throw new NotImplementedException();
					}
				}
			}

			/// <summary>
			/// Project query stub in which only PassiveDevice can be set and read; every other
			/// query property throws.
			/// </summary>
			private class GetStub : IProjectGetMain, iProjectGet, IProjectGetMainCore, IProjectGetCore
			{
				public iProjectGetProjectDataItem ProjectDataItem
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public iProjectGetPassiveCombinationInput PassiveCombinationInput
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public iProjectGetPassiveCombinationOutput PassiveCombinationOutput
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public iProjectGetActiveText ActiveText
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public iProjectGetPassiveText PassiveText
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public iProjectGetProjectObject ProjectObjectItem
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public iProjectGetPassiveFlag PassiveFlag
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public IProjectGetActiveNetSegment ActiveNetSegment
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public iProjectGetPassiveAppModule PassiveAppModul
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public iProjectGetPassiveDevice PassiveDevice { get; set; }

				public iProjectGetActiveConnector ActiveConnector
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public iProjectGetActivePort ActivePort
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public iProjectGetPassivePort PassivePort
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public iProjectGetPassiveCombinations PassiveCombination
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public iProjectGetBaseObject BaseObject
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public IProjectGetResources Resources
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public IProjectGetDeviceInitDataSafetyOutputDelay DeviceInitDataSafetyOutputDelay
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public IProjectGetAppConfigItem AppConfigItem
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public iProjectGetDeviceInitDataInput DeviceInitDataInput
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public iProjectGetDeviceInitDataFastSwitchOffElement DeviceInitDataFastSwitchOffElement
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public iProjectGetDeviceInitDataEncoderCounter DeviceInitDataEncoderCounter
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public IProjectGetDeviceInitDataOutputCouplingElement DeviceInitDataOutputCouplingElement
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public iProjectGetCombinationProject CombinationProject
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public IProjectGetDeviceConfigData DeviceConfigData
				{
					get
					{
						throw new NotImplementedException();
					}
				}
			}

			/// <summary>
			/// Main project stub. GetMain and Get both return the public _GetFunction, so one query
			/// stub serves both interfaces. Name and BaseObjectProvider are plain properties, and
			/// every other property and method throws NotImplementedException.
			/// </summary>
			private class MainProjectStub : IMainProject, Fmsc.Projects.Interfaces.IProjectWithVerification, iProject, iUpdateData, IDisposable, Core.Interfaces.ProjectInterfaces.IMainCore, Core.Interfaces.ProjectInterfaces.IProjectCore, Core.Interfaces.ProjectInterfaces.IHaveCombinations, Fmsc.Projects.Interfaces.IHaveVerificationMain
			{
				public event DelegateDeviceNumberChanged EventDeviceNumberChanged;

				public event DelegateAppModuleListChanged EventAppModuleListChanged;

				/// <summary>
				/// Read by both GetMain and Get; null until a caller assigns it.
				/// </summary>
				public IProjectGetMain _GetFunction;

				public ObservableCollection<IModul> _BuildModulList = new ObservableCollection<IModul>();

				public string Name { get; set; }

				public IUpdateResult Update(iDataItem itemToUpdate)
				{
					throw new NotImplementedException();
				}

				public Core.Interfaces.ProjectInterfaces.Get.IProjectGetCore GetCore
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public System.Collections.ObjectModel.ObservableCollection<Core.Interfaces.ProjectInterfaces.IProjectCore> CombinationProjects
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public iBaseObjectProvider BaseObjectProvider { get; set; }

				public void SetResourceMapping(int Index, int Mapping)
				{
					throw new NotImplementedException();
				}

				public string GetBindedBaseTableName(string bindTableName, int bindIndex)
				{
					throw new NotImplementedException();
				}

				public Core.Interfaces.ProjectInterfaces.Get.IProjectGetMainCore GetMainCore
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				System.Collections.ObjectModel.ObservableCollection<Core.Interfaces.ProjectInterfaces.ICombinationCore> Core.Interfaces.ProjectInterfaces.IHaveCombinations.CombinationProjects => throw new NotImplementedException();

				public void RemoveCombinationProject(ICombinationProject combinationProject)
				{
					throw new NotImplementedException();
				}

				public CombinationProject NewCombination(string combinationName)
				{
					throw new NotImplementedException();
				}

				public void Load(FileStream load)
				{
					throw new NotImplementedException();
				}

				public void Save(FileStream save)
				{
					throw new NotImplementedException();
				}

				public IProjectGetMain GetMain
				{
					get { return _GetFunction; }
				}

				public Core.Interfaces.ProjectInterfaces.IProjectCore VerificationCore
				{
					get
					{
						throw new NotImplementedException();
					}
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

				public iProjectGet Get
				{
					get { return _GetFunction; }
				}

				public System.Collections.ObjectModel.ObservableCollection<DragDropContent> CombinationsToDrop
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public List<GridPoint> CrossingPoints
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public Size FieldSize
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

				public iBaseLayout Layout
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public ILog Log
				{
					get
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

				public List<ConnectionWithoutRoute> NoRouteList
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public IProjectDebug ProjectDebug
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

				public bool ReadOnly
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public IProjectResources Resources
				{
					get
					{
						throw new NotImplementedException();
					}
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

				public double FieldsizeMax
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public double FieldsizeMin
				{
					get
					{
						throw new NotImplementedException();
					}
				}

				public event DelegateNewItemAdded EventNewItemAdded;

				public event DelegateItemDeleted EventItemDeleted;

				public event DelegateCombinationInputListChanged EventCombinationInputListChanged;

				public event DelegateCombinationOutputListChanged EventCombinationOutputListChanged;

				public event DelegateValueChanged EventValueChanged;

				public event Action<bool> EventReadOnlyModeChanged;

				public event Action<string> EventNewMessageForUser;

				public event DelegateFieldSizeChanged EventFieldSizeChanged;

				public event DelegateProjectRepaint EventProjectRepaint;

				public event DelegatePointBottomRightChanged EventPointBottomRightChanged;

				public event DelegateRouterStatusChanged EventRouterStatusChanged;

				public event DelegateProjectNameChanged EventProjectNameChanged;

				public event Project.DelegateUndoStatusChanged EventUndoStatusChanged;

				public event DelegateProjectIsChanged EventProjectIsChanged;

				public event Action Event_UndoRequired;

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

				public UpdateResult DeletePassiveObject(Id_Item passiveObject)
				{
					throw new NotImplementedException();
				}

				public void Draw(DrawingContext drawingContext, Rect areaToRepaint, DrawingContext overViewContext = null, double? overViewFactor = null)
				{
					throw new NotImplementedException();
				}

				public System.Data.DataTable GetRoutingGridPointsOfAllActivePorts(Rect searchArea)
				{
					throw new NotImplementedException();
				}

				public System.Data.DataTable AddNetSegmentsToRouterData(System.Data.DataTable work, int startNet, int targetNet, Rect searchArea)
				{
					throw new NotImplementedException();
				}

				public Point GetMax_X_Y_PosObjects()
				{
					throw new NotImplementedException();
				}

				public int GetNewAdress(string tableName, string columnName, int? maxValue)
				{
					throw new NotImplementedException();
				}

				public bool RecoverData(out List<string> missingData)
				{
					throw new NotImplementedException();
				}

				public void New()
				{
					throw new NotImplementedException();
				}

				public byte[] GetDataSetAsByteArray(bool withCRC)
				{
					throw new NotImplementedException();
				}

				public bool DebugActive
				{
					get
					{
						throw new NotImplementedException();
					}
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

				public bool IsNewNetRequired(IActiveNetSegment toTest, out List<iActiveConnector> connectorsInStartPointCollection, out List<IActiveNetSegment> segmentsInStartPointCollection, out bool startPointCollectionHasSource, out List<iActiveConnector> connectorsInEndPointCollection, out List<IActiveNetSegment> segmentsInEndPointCollection, out bool endPointCollectionHasSource)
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

				public void StartRouter()
				{
					throw new NotImplementedException();
				}

				public void ShowDebugTable(string tableName)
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

				public void Dispose()
				{
					throw new NotImplementedException();
				}

				public Core.Interfaces.VerificationProjectInterfaces.IVerificationMain VerificationProject => throw new NotImplementedException();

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

				public IProjectDataModul GetDataSetModul()
				{
					throw new NotImplementedException();
				}

				public void SetPageFormat(Project.PageFormats format)
				{
					throw new NotImplementedException();
				}

				public System.Windows.Media.Imaging.RenderTargetBitmap[] PrintAllPages()
				{
					throw new NotImplementedException();
				}

				public Project.PageFormats GetCurrentPageFormatEnum()
				{
					throw new NotImplementedException();
				}

				public void ImportCombination(ICombinationProject combinationPrj)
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

				public void EnableUndo(IUndoAddData undo)
				{
					throw new NotImplementedException();
				}

				public System.Windows.Media.FormattedText GenerateStandardText(string text, iStatus status, string layout, TextAlignment textAlignment)
				{
					throw new NotImplementedException();
				}

				public System.Windows.Media.FormattedText GenerateFormattedText(string text, iStatus status, iBaseText baseText, TextAlignment textAlignment)
				{
					throw new NotImplementedException();
				}
			}

			/// <summary>
			/// Build stub. CanUpload returns Test_CanUploadReturn, which is false until set, so
			/// isUploadAllowed refuses every device. Modul_InitData returns Test_Modul_InitData,
			/// which supplies the master UID.
			/// </summary>
			private class BuildMainStub : BuildMainStubTemplate
			{
				public bool Test_CanUploadReturn;

				public IInitDataModul Test_Modul_InitData;

				public override bool CanUpload()
				{
					return Test_CanUploadReturn;
				}

				public override IInitDataModul Modul_InitData
				{
					get
					{
						return Test_Modul_InitData;
					}
				}
			}

			/// <summary>
			/// Init data stub whose master UID is whatever Test_MasterUid holds. It is null by
			/// default, and isUploadAllowed refuses every device when it is null.
			/// </summary>
			private class InitDataModulStub : InitDataModulStubTemplateEmpty
			{
				public uint? Test_MasterUid;

				public override uint? GetMasterUid()
				{
					return Test_MasterUid;
				}
			}

			/// <summary>
			/// Covers the three argument checks that run before InitializeComponent: null base
			/// devices, an empty base device array and a null device manager. ClassID 158 comes
			/// from the window's ErrorConfig. Each check passes MethodID 1 and its own ErrorID 1, 2
			/// or 3 as the second Error argument.
			/// </summary>
			[Test]
			public void Test_UsbDeviceSelectionGui_Constructor_WithInvalidTransferParameters()
			{
				// flag becomes true only inside a catch, so a constructor that returns normally
				// makes the following Assert.IsTrue fail.
				bool flag = false;
				try
				{
					// The manager is valid here, so only the null base-device argument can raise
					// the error.
					IConnectedDeviceManager deviceManager = new DeviceManagerStub
					{
						ConnectedDevices = new IConnectedDevice[]{new ConnectedDeviceStub()
					}
					};
					BuildMainStub mainBuild = new BuildMainStub();
					bool isAdmin = false;
					new UsbDeviceSelectionGui(UsbActions.ExecuteEraseUserArea, null, deviceManager, mainBuild, isAdmin);
				}
				catch (Exception ex)
				{
					// The exception is asserted as FE_NullPointerException and then cast to
					// FE_ErrorException to read its error. The cast relies on the null-pointer
					// type deriving from FE_ErrorException.
					Assert.IsInstanceOf(typeof(FE_NullPointerException), ex, "FE_NullPointerException erwartet");
					Assert.AreEqual(158u, ((FE_ErrorException)ex).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
					Assert.AreEqual(1u, ((FE_ErrorException)ex).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
					Assert.AreEqual(1u, ((FE_ErrorException)ex).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
					flag = true;
				}
				Assert.IsTrue(flag, "FE_NullPointerException erwartet: Null-Pointer auf Übergabe-Parameter-2 (IBaseDevice[])");
				// Reset so the second case must set it again through its own catch.
				flag = false;
				try
				{
					IConnectedDeviceManager deviceManager2 = new DeviceManagerStub
					{
						ConnectedDevices = new IConnectedDevice[]{new ConnectedDeviceStub()
					}
					};
					BuildMainStub mainBuild2 = new BuildMainStub();
					bool isAdmin = false;
					// An empty array is not null, so the length check raises a plain
					// FE_ErrorException with ErrorID 2.
					new UsbDeviceSelectionGui(UsbActions.ExecuteEraseUserArea, new IBaseDevice[0], deviceManager2, mainBuild2, isAdmin);
				}
				catch (Exception ex2)
				{
					// IsInstanceOf also accepts subclasses, so this assertion alone does not tell
					// the two exception types apart.
					Assert.IsInstanceOf(typeof(FE_ErrorException), ex2, "FE_ErrorException erwartet");
					Assert.AreEqual(158u, ((FE_ErrorException)ex2).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
					Assert.AreEqual(1u, ((FE_ErrorException)ex2).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
					Assert.AreEqual(2u, ((FE_ErrorException)ex2).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
					flag = true;
				}
				Assert.IsTrue(flag, "FE_ErrorException erwartet: Übergabe-Parameter-2 (IBaseDevice[]) enthält keine Elemente");
				flag = false;
				try
				{
					IBaseDevice[] baseDevices = new IBaseDevice[1]
					{
					new BaseDeviceStub()
					};
					BuildMainStub mainBuild3 = new BuildMainStub();
					bool isAdmin = false;
					// Valid base devices and a null manager: the first two checks pass and the
					// third raises ErrorID 3.
					new UsbDeviceSelectionGui(UsbActions.ExecuteEraseUserArea, baseDevices, null, mainBuild3, isAdmin);
				}
				catch (Exception ex3)
				{
					Assert.IsInstanceOf(typeof(FE_NullPointerException), ex3, "FE_NullPointerException erwartet");
					Assert.AreEqual(158u, ((FE_ErrorException)ex3).error.ClassID, "Es wurde die falsche Class-Id gesetzt");
					Assert.AreEqual(1u, ((FE_ErrorException)ex3).error.MethodID, "Es wurde die falsche Method-Id gesetzt");
					Assert.AreEqual(3u, ((FE_ErrorException)ex3).error.ErrorID, "Es wurde die falsche Error-Id gesetzt");
					flag = true;
				}
				Assert.IsTrue(flag, "FE_NullPointerException erwartet: Null-Pointer auf Übergabe-Parameter-3 (IConnectedDevice[])");
			}

			/// <summary>
			/// For every action except ShowVersion, construction leaves Close enabled and Apply
			/// disabled until an entry is selected. ShowVersion is skipped because that branch
			/// hides Apply rather than disabling it.
			/// </summary>
			[Test]
			public void Test_UsbDeviceSelectionGui_Constructor_SetButtons()
			{
				// Must be set before construction, because the constructor reads the busy text,
				// the user info and the purpose through Messages.Global.
				Messages.Global = new MessagesStub("");
				IBaseDevice[] baseDevices = new IBaseDevice[1]
				{
			new BaseDeviceStub()
				};
				IConnectedDeviceManager deviceManager = new DeviceManagerStub
				{
					ConnectedDevices = new IConnectedDevice[1]
					{
				new ConnectedDeviceStub()
					}
				};
				BuildMainStub mainBuild = new BuildMainStub();
				bool isAdmin = false;
				// Enum.GetValues yields every UsbActions member, so an action added later is
				// covered here automatically.
				foreach (UsbActions value in Enum.GetValues(typeof(UsbActions)))
				{
					if (value != UsbActions.ShowVersion)
					{
						UsbActions usbAction = value;
						// A new window per action on the same stubs; each one also adds its
						// handler to the manager's event.
						UsbDeviceSelectionGui usbDeviceSelectionGui = new UsbDeviceSelectionGui(usbAction, baseDevices, deviceManager, mainBuild, isAdmin);
						Assert.IsTrue(usbDeviceSelectionGui.ButtonClose.IsEnabled, "Beim Button-Close wurde die IsEnable-Property nicht true gesetzt");
						Assert.IsFalse(usbDeviceSelectionGui.ButtonApply.IsEnabled, "Beim Button-Apply wurde die IsEnable-Property nicht false gesetzt");
					}
				}
			}

			/// <summary>
			/// Checks that the purpose text is fetched with the key made of the purpose ID, a plus
			/// sign and the enum name. It uses a message stub that maps each such key to the bare
			/// action name.
			/// </summary>
			[Test]
			public void Test_UsbDeviceSelectionGui_Constructor_SetUserInfos()
			{
				IBaseDevice[] baseDevices = new IBaseDevice[1]
				{
			new BaseDeviceStub()
				};
				IConnectedDeviceManager deviceManager = new DeviceManagerStub
				{
					ConnectedDevices = new IConnectedDevice[1]
					{
				new ConnectedDeviceStub()
					}
				};
				BuildMainStub mainBuild = new BuildMainStub();
				bool isAdmin = false;
				UsbDeviceSelectionGui uut3;
				// Each pair is a message key and the text the stub returns for it; the text is
				// also the action name that the loop parses back into UsbActions.
				List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
				list.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_UsbDeviceSelection_Purpose+" + Enum.GetName(typeof(UsbActions), UsbActions.ExecuteEraseUserArea), Enum.GetName(typeof(UsbActions), UsbActions.ExecuteEraseUserArea)));
				list.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_UsbDeviceSelection_Purpose+" + Enum.GetName(typeof(UsbActions), UsbActions.ExecuteLiveDebugStream), Enum.GetName(typeof(UsbActions), UsbActions.ExecuteLiveDebugStream)));
				list.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_UsbDeviceSelection_Purpose+" + Enum.GetName(typeof(UsbActions), UsbActions.ExecuteOpenProject), Enum.GetName(typeof(UsbActions), UsbActions.ExecuteOpenProject)));
				// This message stub returns the paired text for a known key and records every
				// requested ID in AbgefragteMsgIds, which the loop then inspects.
				MessagesStubTemplate messagesStubTemplate = new MessagesStubTemplate(list);
				Messages.Global = messagesStubTemplate;
				// One pass per pair. Example: for ExecuteOpenProject the key is
				// Cyvofen_Id_Gui_UsbDeviceSelection_Purpose+ExecuteOpenProject and the expected
				// purpose text is ExecuteOpenProject.
				for (int i = 0; i < 3; i++)
				{
					UsbActions usbAction = (UsbActions)Enum.Parse(typeof(UsbActions), list[i].Value);
					uut3 = new UsbDeviceSelectionGui(usbAction, baseDevices, deviceManager, mainBuild, isAdmin);
					// Contains passes if the key was requested by this or an earlier window, since
					// the stub's record is not cleared between passes.
					Assert.Contains(list[i].Key, messagesStubTemplate.AbgefragteMsgIds, "Es wurde mit einer falschen MessageId bei Global angefragt");
					Assert.AreEqual(list[i].Value, uut3.TextBlockPurpose.Text, "Es wurde eine falsche Message im TextBlockPurpose gesetzt");
				}
			}

			/// <summary>
			/// Raises Click on ButtonClose for every action except ShowVersion. It expects the
			/// abort behaviour: no true DialogResult, no selected device and a Closed event.
			/// </summary>
			[Test]
			public void Test_UsbDeviceSelectionGui_ButtonAbort_Click()
			{
				Messages.Global = new MessagesStub("");
				IBaseDevice[] baseDevices = new IBaseDevice[]{new BaseDeviceStub()};
				IConnectedDeviceManager deviceManager = new DeviceManagerStub
				{
					ConnectedDevices = new IConnectedDevice[]{new ConnectedDeviceStub()}
				};
				BuildMainStub mainBuild = new BuildMainStub();
				bool isAdmin = false;
				foreach (UsbActions value in Enum.GetValues(typeof(UsbActions)))
				{
					if (value != UsbActions.ShowVersion)
					{
						UsbActions usbAction = value;
						UsbDeviceSelectionGui uut2 = new UsbDeviceSelectionGui(usbAction, baseDevices, deviceManager, mainBuild, isAdmin);
						// Captured by the Closed handler, so the test can see that Close ran
						// without showing the window.
						bool isEventClosedRaised = false;
						uut2.Closed += delegate
						{
							isEventClosedRaised = true;
						};
						// RaiseEvent runs the click handlers synchronously, so the assertions
						// below see the result at once.
						uut2.ButtonClose.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
						// Only a DialogResult of true fails; a null result, as on a window never
						// shown as a dialog, passes.
						Assert.IsFalse((uut2.DialogResult.HasValue && uut2.DialogResult.Value) ? true : false, "Nach dem Klick auf ButtonAbort (abbrechen) muss DialogResult=false liefern");
						Assert.IsNull(uut2.SelectedUsbDevice, "Nach dem Klick auf ButtonAbort (abbrechen) muss die Property-SelectedUsbDevice Null-Pointer liefern");
						Assert.IsTrue(isEventClosedRaised, "Die Method-Window.Close() wurde nicht aufgerufen, um das Window (GUI) zu schließen");
					}
				}
			}

			/// <summary>
			/// Drives ButtonApply for every action except ShowVersion. ExecuteEraseUserArea goes
			/// through the OK dialog and the PSM transfer stub and ends at the password error.
			/// ExecuteSaveProject gets the Cancel dialog. Every other action selects the clicked
			/// device and closes.
			/// </summary>
			[Test]
			public void Test_UsbDeviceSelectionGui_ButtonApply_Click()
			{
				// Created without pairs; the apply handler reads and formats its confirmation text
				// through this stub.
				MessagesStubTemplate messagesStubTemplate = new MessagesStubTemplate();
				Messages.Global = messagesStubTemplate;
				IBaseDevice[] baseDevices = new IBaseDevice[]{new BaseDeviceStub()};
				// Two devices with different session numbers, so the equality check can tell which
				// one was returned.
				ConnectedDeviceStub connectedDeviceStub = new ConnectedDeviceStub{
					SessionNr = 3
				};
				ConnectedDeviceStub other = new ConnectedDeviceStub
				{
					SessionNr = 5
				};
				IConnectedDeviceManager deviceManager = new DeviceManagerStub
				{
					ConnectedDevices = new IConnectedDevice[2] { connectedDeviceStub, other }
				};
				BuildMainStub mainBuild = new BuildMainStub();
				bool isAdmin = false;
				foreach (UsbActions value in Enum.GetValues(typeof(UsbActions)))
				{
					if (value != UsbActions.ShowVersion)
					{
						UsbActions usbAction = value;
						messagesStubTemplate.Test_MessageInsertList.Clear();
						UsbDeviceSelectionGui usbDeviceSelectionGui = new UsbDeviceSelectionGui(usbAction, baseDevices, deviceManager, mainBuild, isAdmin);
						// Only erase gets the PSM transfer stub. Save project keeps the default
						// transfer type, which the apply handler creates before asking the dialog;
						// the Cancel answer then ends the click without a download.
						if (value == UsbActions.ExecuteEraseUserArea)
						{
							usbDeviceSelectionGui._UsbTransferType = typeof(usbTransferStubPSM);
							usbDeviceSelectionGui._DialogServiceType = typeof(dialogServiceStubOk);
						}
						else
						{
							usbDeviceSelectionGui._DialogServiceType = typeof(dialogServiceStubCancel);
						}
						// Built without a base device and enabled by hand, so the apply handler
						// accepts it whatever the action. Inserted at index 0, ahead of the
						// entries the constructor created for the same two devices.
						UsbDeviceSelectionItem usbDeviceSelectionItem = new UsbDeviceSelectionItem(connectedDeviceStub);
						usbDeviceSelectionItem.IsEnabled = true;
						usbDeviceSelectionGui.ListBoxAvailableDevices.Items.Insert(0, usbDeviceSelectionItem);
						usbDeviceSelectionGui.ListBoxAvailableDevices.Items.Add(new UsbDeviceSelectionItem(other));
						// Selecting index 0 also runs the selection handler, which enables
						// ButtonApply before the click.
						usbDeviceSelectionGui.ListBoxAvailableDevices.SelectedIndex = 0;
						bool isEventClosedRaised = false;
						usbDeviceSelectionGui.Closed += delegate
						{
							isEventClosedRaised = true;
						};
						// Runs the apply handler synchronously on this thread; the PSM stub's
						// callback also completes before RaiseEvent returns.
						usbDeviceSelectionGui.ButtonApply.RaiseEvent(new RoutedEventArgs(System.Windows.Controls.Primitives.ButtonBase.ClickEvent));
						if (value == UsbActions.ExecuteEraseUserArea)
						{
							// Erase path: OK answer, module 100 requested, empty module lists, no
							// password module, so nothing is selected and Close is not called.
							Assert.IsNull(usbDeviceSelectionGui.SelectedUsbDevice, "Ohne prüfung des PSM des Geräts wird die aktion nicht durchgeführt");
							Assert.IsFalse(isEventClosedRaised, "Ohne prüfung des PSM des Geräts wird die aktion nicht durchgeführt");
						}
						else if (value == UsbActions.ExecuteSaveProject)
						{
							// Save path: the Cancel answer sets the selection to null and returns
							// before Close.
							Assert.IsNull(usbDeviceSelectionGui.SelectedUsbDevice, "Ohne prüfung des PSM des Geräts wird die aktion nicht durchgeführt");
							Assert.IsFalse(isEventClosedRaised, "Ohne prüfung des PSM des Geräts wird die aktion nicht durchgeführt");
						}
						else
						{
							// Any other action skips the password check, so the selected entry's
							// device is returned and the window closes.
							Assert.IsNotNull(usbDeviceSelectionGui.SelectedUsbDevice, "Nach dem Klick auf ButtonApply (übernehmen) darf die Property-SelectedUsbDevice nicht Null-Pointer liefern");
							Assert.AreEqual(connectedDeviceStub, usbDeviceSelectionGui.SelectedUsbDevice, "Es wurde das falsche SelectedUsbDevice zurückgegeben");
							Assert.IsTrue(isEventClosedRaised, "Die Methode-Window.Close() wurde nicht aufgerufen, um das Window (GUI) zu schließen");
						}
					}
				}
			}

			/// <summary>
			/// Checks that selecting an entry enables Apply but does not set SelectedUsbDevice,
			/// which only the apply handler does.
			/// </summary>
			[Test]
			public void Test_UsbDeviceSelectionGui_ListAvailableDevices_OnSelectionChanged()
			{
				Messages.Global = new MessagesStub("");
				IBaseDevice[] baseDevices = new IBaseDevice[]{ new BaseDeviceStub() };
				IConnectedDeviceManager deviceManager = new DeviceManagerStub
				{
					ConnectedDevices = new IConnectedDevice[]{ new ConnectedDeviceStub() }
				};
				BuildMainStub mainBuild = new BuildMainStub();
				bool isAdmin = false;
				foreach (UsbActions value in Enum.GetValues(typeof(UsbActions)))
				{
					if (value != UsbActions.ShowVersion)
					{
						UsbActions usbAction = value;
						UsbDeviceSelectionGui usbDeviceSelectionGui = new UsbDeviceSelectionGui(usbAction, baseDevices, deviceManager, mainBuild, isAdmin);
						// Plain ListBoxItems are enough because the selection handler reads only
						// SelectedIndex and never casts the items.
						usbDeviceSelectionGui.ListBoxAvailableDevices.Items.Add(new ListBoxItem
						{
							Content = "TestItem-0"
						});
						usbDeviceSelectionGui.ListBoxAvailableDevices.Items.Add(new ListBoxItem
						{
							Content = "TestItem-1"
						});
						usbDeviceSelectionGui.ListBoxAvailableDevices.Items.Add(new ListBoxItem
						{
							Content = "TestItem-2"
						});
						// Any index other than -1 triggers the enabling branch; index 1 is picked
						// to avoid relying on the first item.
						usbDeviceSelectionGui.ListBoxAvailableDevices.SelectedIndex = 1;
						Assert.IsTrue(usbDeviceSelectionGui.ButtonApply.IsEnabled, "Der ButtonApply wurde nicht aktiv gesetzt");
						Assert.IsNull(usbDeviceSelectionGui.SelectedUsbDevice, "Die Property-SelectedUsbDevice muss weiterhin Null-Pointer liefern");
					}
				}
			}

			/// <summary>
			/// ExecuteChangeDeviceNr: each connected device finds its base device by
			/// DeviceUniqueId, and that base device's CanEditDeviceNr decides the entry. 1234 has
			/// true and 21212 false, so only entry 0 is enabled.
			/// </summary>
			[Test]
			public void Test_UsbDeviceSelectionGui_Constructor_UsbAction_ExecuteChangeDeviceNr()
			{
				Messages.Global = new MessagesStub("");
				// The session numbers also encode the expected list order, because the constructor
				// adds entries in the order of the manager's array.
				ushort[] array = new ushort[2] { 4, 5 };
				UsbActions usbAction = UsbActions.ExecuteChangeDeviceNr;
				IBaseDevice[] baseDevices = new IBaseDevice[2]
				{
			new BaseDeviceStub
			{
				UsbActions = new BaseUsbActionsStub
				{
					CanEditDeviceNr = true,
					CanEraseUserArea = true,
					CanLiveDebugStream = true,
					CanReadErrorLog = true,
					DeviceUniqueId = 1234u
				}
			},
			new BaseDeviceStub
			{
				UsbActions = new BaseUsbActionsStub
				{
					CanEditDeviceNr = false,
					CanEraseUserArea = true,
					CanLiveDebugStream = true,
					CanReadErrorLog = true,
					DeviceUniqueId = 21212u
				}
			}
				};
				IConnectedDeviceManager deviceManager = new DeviceManagerStub
				{
					ConnectedDevices = new IConnectedDevice[2]
					{
				new ConnectedDeviceStub
				{
					DeviceUniqueId = 1234u,
					SessionNr = array[0]
				},
				new ConnectedDeviceStub
				{
					DeviceUniqueId = 21212u,
					SessionNr = array[1]
				}
					}
				};
				BuildMainStub mainBuild = new BuildMainStub();
				bool isAdmin = false;
				UsbDeviceSelectionGui usbDeviceSelectionGui = new UsbDeviceSelectionGui(usbAction, baseDevices, deviceManager, mainBuild, isAdmin);
				// The two devices are Idle, so neither is pending and both appear right after
				// construction.
				Assert.AreEqual(array.Length, usbDeviceSelectionGui.ListBoxAvailableDevices.Items.Count, "Es wurden zuwenige / zuviele Objekte der Auflistung hinzugefügt");
				for (int i = 0; i < array.Length; i++)
				{
					Assert.IsInstanceOf(typeof(UsbDeviceSelectionItem), usbDeviceSelectionGui.ListBoxAvailableDevices.Items[i], "Der Auflistung wurde ein Objekt hinzugefügt, welches nicht vom Typ-UsbDeviceSelectionItem ist");
					Assert.AreEqual(array[i], ((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[i]).ConnectedDevice.SessionNr, "Die Reihenfolge der Objekte in der Auflistung ist falsch");
				}
				Assert.IsTrue(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[0]).IsEnabled, "Der Eintrag-0 muss freigeschalten sein");
				Assert.IsFalse(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[1]).IsEnabled, "Der Eintrag-1 darf nicht freigeschalten sein");
				// At least one entry is enabled, so showUserInfoNoSuitableDeviceAvailable clears
				// the user info.
				Assert.AreEqual(string.Empty, usbDeviceSelectionGui.TextBlockUserInfo.Text, "Es soll keine UserInfo angezeigt werden");
			}

			/// <summary>
			/// ExecuteEraseUserArea: 1234 has CanEraseUserArea and is enabled, and 98989 lacks it
			/// and is disabled. The device with UID 0 matches no base device, and erase is one of
			/// the two actions allowed for unmatched devices, so it is enabled too.
			/// </summary>
			[Test]
			public void Test_UsbDeviceSelectionGui_Constructor_UsbAction_ExecuteEraseUserArea()
			{
				Messages.Global = new MessagesStub("");
				ushort[] array = new ushort[3] { 1, 3, 7 };
				UsbActions usbAction = UsbActions.ExecuteEraseUserArea;
				IBaseDevice[] baseDevices = new IBaseDevice[2]
				{
			new BaseDeviceStub
			{
				UsbActions = new BaseUsbActionsStub
				{
					CanEraseUserArea = true,
					CanLiveDebugStream = true,
					DeviceUniqueId = 1234u
				}
			},
			new BaseDeviceStub
			{
				UsbActions = new BaseUsbActionsStub
				{
					CanEraseUserArea = false,
					CanLiveDebugStream = true,
					CanOpenProject = true,
					CanSaveProject = true,
					DeviceUniqueId = 98989u
				}
			}
				};
				IConnectedDeviceManager deviceManager = new DeviceManagerStub
				{
					ConnectedDevices = new IConnectedDevice[3]
					{
				new ConnectedDeviceStub
				{
					DeviceUniqueId = 1234u,
					SessionNr = array[0]
				},
				new ConnectedDeviceStub
				{
					DeviceUniqueId = 98989u,
					SessionNr = array[1]
				},
				new ConnectedDeviceStub
				{
					DeviceUniqueId = 0u,
					SessionNr = array[2]
				}
					}
				};
				BuildMainStub mainBuild = new BuildMainStub();
				bool isAdmin = false;
				UsbDeviceSelectionGui usbDeviceSelectionGui = new UsbDeviceSelectionGui(usbAction, baseDevices, deviceManager, mainBuild, isAdmin);
				// Three Idle devices give three entries, including the one without a matching base
				// device.
				Assert.AreEqual(array.Length, usbDeviceSelectionGui.ListBoxAvailableDevices.Items.Count, "Es wurden zuwenige / zuviele Objekte der Auflistung hinzugefügt");
				for (int i = 0; i < array.Length; i++)
				{
					Assert.IsInstanceOf(typeof(UsbDeviceSelectionItem), usbDeviceSelectionGui.ListBoxAvailableDevices.Items[i], "Der Auflistung wurde ein Objekt hinzugefügt, welches nicht vom Typ-UsbDeviceSelectionItem ist");
					Assert.AreEqual(array[i], ((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[i]).ConnectedDevice.SessionNr, "Die Reihenfolge der Objekte in der Auflistung ist falsch");
				}
				Assert.IsTrue(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[0]).IsEnabled, "Der Eintrag-0 muss freigeschalten sein");
				Assert.IsFalse(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[1]).IsEnabled, "Der Eintrag-1 muss gesperrt sein");
				Assert.IsTrue(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[2]).IsEnabled, "Der Eintrag-2 muss freigeschalten sein");
				Assert.AreEqual(string.Empty, usbDeviceSelectionGui.TextBlockUserInfo.Text, "Es soll keine UserInfo angezeigt werden");
			}

			/// <summary>
			/// ExecuteLiveDebugStream needs CanLiveDebugStream on the matched base device and a
			/// device project hash equal to the build's. Only entry 2 carries the 255-filled hash
			/// the build holds. The UID 0 devices have no base device, and live debug is not
			/// allowed for unmatched devices.
			/// </summary>
			[Test]
			public void Test_UsbDeviceSelectionGui_Constructor_UsbAction_ExecuteLiveDebugStream()
			{
				Messages.Global = new MessagesStub("");
				ushort[] array = new ushort[4] { 2, 3, 5, 6 };
				UsbActions usbAction = UsbActions.ExecuteLiveDebugStream;
				IBaseDevice[] baseDevices = new IBaseDevice[2]
				{
			new BaseDeviceStub
			{
				UsbActions = new BaseUsbActionsStub
				{
					CanEraseUserArea = true,
					CanLiveDebugStream = true,
					DeviceUniqueId = 1234u
				}
			},
			new BaseDeviceStub
			{
				UsbActions = new BaseUsbActionsStub
				{
					CanEraseUserArea = true,
					CanLiveDebugStream = true,
					CanOpenProject = true,
					CanSaveProject = true,
					DeviceUniqueId = 56789u
				}
			}
				};
				// Each ProjectIdModule wraps a 20-byte array filled with one value. Hashes made
				// from different fill values differ in every byte, so SequenceEqual rejects them.
				ProjectIdModule projectIdModul = new ProjectIdModule(generateProjectId(0), ProjectIdModule.SourceType.ProjectHash);
				ProjectIdModule projectIdModul2 = new ProjectIdModule(generateProjectId(0), ProjectIdModule.SourceType.ProjectHash);
				ProjectIdModule projectIdModul3 = new ProjectIdModule(generateProjectId(255), ProjectIdModule.SourceType.ProjectHash);
				ProjectIdModule projectIdModul4 = new ProjectIdModule(generateProjectId(0), ProjectIdModule.SourceType.ProjectHash);
				IConnectedDeviceManager deviceManager = new DeviceManagerStub
				{
					ConnectedDevices = new IConnectedDevice[4]
					{
				new ConnectedDeviceStub
				{
					DeviceUniqueId = 0u,
					SessionNr = array[0],
					ProjectId = projectIdModul
				},
				new ConnectedDeviceStub
				{
					DeviceUniqueId = 1234u,
					SessionNr = array[1],
					ProjectId = projectIdModul2
				},
				new ConnectedDeviceStub
				{
					DeviceUniqueId = 56789u,
					SessionNr = array[2],
					ProjectId = projectIdModul3
				},
				new ConnectedDeviceStub
				{
					DeviceUniqueId = 0u,
					SessionNr = array[3],
					ProjectId = projectIdModul4
				}
					}
				};
				BuildMainStub mainBuild = new BuildMainStub();
				// Gives the build stub a 255-filled hash. The window compares each matched
				// device's ProjectId hash with the build's, and only entry 2 uses the same fill.
				ProjectIdModule projectIdModule5 = (mainBuild.Test_Modul_ProjectID = new ProjectIdModule(generateProjectId(255), ProjectIdModule.SourceType.ProjectHash));
				bool isAdmin = false;
				UsbDeviceSelectionGui usbDeviceSelectionGui = new UsbDeviceSelectionGui(usbAction, baseDevices, deviceManager, mainBuild, isAdmin);
				Assert.AreEqual(array.Length, usbDeviceSelectionGui.ListBoxAvailableDevices.Items.Count, "Es wurden zuwenige / zuviele Objekte der Auflistung hinzugefügt");
				for (int i = 0; i < array.Length; i++)
				{
					Assert.IsInstanceOf(typeof(UsbDeviceSelectionItem), usbDeviceSelectionGui.ListBoxAvailableDevices.Items[i], "Der Auflistung wurde ein Objekt hinzugefügt, welches nicht vom Typ-UsbDeviceSelectionItem ist");
					Assert.AreEqual(array[i], ((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[i]).ConnectedDevice.SessionNr, "Die Reihenfolge der Objekte in der Auflistung ist falsch");
				}
				// Entry 0 has UID 0 and takes the unmatched branch, where live debug leaves it
				// disabled.
				Assert.IsFalse(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[0]).IsEnabled, "Der Eintrag-0 muss gesperrt sein");
				// Entry 1 matches base device 1234 and may stream, but its hash differs from the
				// build's.
				Assert.IsFalse(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[1]).IsEnabled, "Der Eintrag-1 muss gesperrt sein");
				Assert.IsTrue(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[2]).IsEnabled, "Der Eintrag-2 muss freigeschalten sein");
				Assert.IsFalse(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[3]).IsEnabled, "Der Eintrag-3 muss gesperrt sein");
				Assert.AreEqual(string.Empty, usbDeviceSelectionGui.TextBlockUserInfo.Text, "Es soll keine UserInfo angezeigt werden");
			}

			/// <summary>
			/// ExecuteOpenProject: an entry needs CanOpenProject on its base device and a non-null
			/// ProjectName. Of the two 1234 devices only the one given a ProjectNameModule
			/// qualifies. UID 0 matches no base device, and open project is not allowed for
			/// unmatched devices.
			/// </summary>
			[Test]
			public void Test_UsbDeviceSelectionGui_Constructor_UsbAction_ExecuteOpenProject()
			{
				Messages.Global = new MessagesStub("");
				ushort[] array = new ushort[3] { 1, 6, 8 };
				UsbActions usbAction = UsbActions.ExecuteOpenProject;
				IBaseDevice[] baseDevices = new IBaseDevice[2]
				{
			new BaseDeviceStub
			{
				UsbActions = new BaseUsbActionsStub
				{
					CanEraseUserArea = true,
					CanLiveDebugStream = true,
					CanOpenProject = true,
					CanSaveProject = true,
					DeviceUniqueId = 1234u
				}
			},
			new BaseDeviceStub
			{
				UsbActions = new BaseUsbActionsStub
				{
					CanEraseUserArea = true,
					CanReadErrorLog = true,
					CanReadHistoryLog = true,
					DeviceUniqueId = 56789u
				}
			}
				};
				IConnectedDeviceManager deviceManager = new DeviceManagerStub
				{
					ConnectedDevices = new IConnectedDevice[3]
					{
				new ConnectedDeviceStub
				{
					DeviceUniqueId = 0u,
					SessionNr = array[0]
				},
				new ConnectedDeviceStub
				{
					DeviceUniqueId = 1234u,
					SessionNr = array[1],
					Test_ProjectNameModul = new ProjectNameModule("hallo")
				},
				new ConnectedDeviceStub
				{
					DeviceUniqueId = 1234u,
					SessionNr = array[2]
				}
					}
				};
				bool isAdmin = false;
				BuildMainStub mainBuild = new BuildMainStub();
				UsbDeviceSelectionGui usbDeviceSelectionGui = new UsbDeviceSelectionGui(usbAction, baseDevices, deviceManager, mainBuild, isAdmin);
				Assert.AreEqual(array.Length, usbDeviceSelectionGui.ListBoxAvailableDevices.Items.Count, "Es wurden zuwenige / zuviele Objekte der Auflistung hinzugefügt");
				for (int i = 0; i < array.Length; i++)
				{
					Assert.IsInstanceOf(typeof(UsbDeviceSelectionItem), usbDeviceSelectionGui.ListBoxAvailableDevices.Items[i], "Der Auflistung wurde ein Objekt hinzugefügt, welches nicht vom Typ-UsbDeviceSelectionItem ist");
					Assert.AreEqual(array[i], ((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[i]).ConnectedDevice.SessionNr, "Die Reihenfolge der Objekte in der Auflistung ist falsch");
				}
				// Disabled because UID 0 matches neither base device.
				Assert.IsFalse(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[0]).IsEnabled, "Der Eintrag-0 muss gesperrt sein");
				Assert.IsTrue(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[1]).IsEnabled, "Der Eintrag-1 muss freigeschalten sein");
				// Same base device as entry 1 but no project name, so the ProjectName check fails.
				Assert.IsFalse(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[2]).IsEnabled, "Der Eintrag-3 muss gesperrt sein");
				Assert.AreEqual(string.Empty, usbDeviceSelectionGui.TextBlockUserInfo.Text, "Es soll keine UserInfo angezeigt werden");
			}

			/// <summary>
			/// ExecuteReadErrorLog: both devices share UID 1234, whose base device has
			/// CanReadErrorLog, so both entries are enabled; duplicate UIDs each get their own
			/// entry.
			/// </summary>
			[Test]
			public void Test_UsbDeviceSelectionGui_Constructor_UsbAction_ExecuteReadErrorLog()
			{
				Messages.Global = new MessagesStub("");
				ushort[] array = new ushort[2] { 4, 5 };
				UsbActions usbAction = UsbActions.ExecuteReadErrorLog;
				IBaseDevice[] baseDevices = new IBaseDevice[1]
				{
			new BaseDeviceStub
			{
				UsbActions = new BaseUsbActionsStub
				{
					CanEraseUserArea = true,
					CanLiveDebugStream = true,
					CanReadErrorLog = true,
					DeviceUniqueId = 1234u
				}
			}
				};
				IConnectedDeviceManager deviceManager = new DeviceManagerStub
				{
					ConnectedDevices = new IConnectedDevice[2]
					{
				new ConnectedDeviceStub
				{
					DeviceUniqueId = 1234u,
					SessionNr = array[0]
				},
				new ConnectedDeviceStub
				{
					DeviceUniqueId = 1234u,
					SessionNr = array[1]
				}
					}
				};
				bool isAdmin = false;
				BuildMainStub mainBuild = new BuildMainStub();
				UsbDeviceSelectionGui usbDeviceSelectionGui = new UsbDeviceSelectionGui(usbAction, baseDevices, deviceManager, mainBuild, isAdmin);
				Assert.AreEqual(array.Length, usbDeviceSelectionGui.ListBoxAvailableDevices.Items.Count, "Es wurden zuwenige / zuviele Objekte der Auflistung hinzugefügt");
				for (int i = 0; i < array.Length; i++)
				{
					Assert.IsInstanceOf(typeof(UsbDeviceSelectionItem), usbDeviceSelectionGui.ListBoxAvailableDevices.Items[i], "Der Auflistung wurde ein Objekt hinzugefügt, welches nicht vom Typ-UsbDeviceSelectionItem ist");
					Assert.AreEqual(array[i], ((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[i]).ConnectedDevice.SessionNr, "Die Reihenfolge der Objekte in der Auflistung ist falsch");
				}
				Assert.IsTrue(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[0]).IsEnabled, "Der Eintrag-0 muss freigeschalten sein");
				Assert.IsTrue(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[1]).IsEnabled, "Der Eintrag-1 muss freigeschalten sein");
				Assert.AreEqual(string.Empty, usbDeviceSelectionGui.TextBlockUserInfo.Text, "Es soll keine UserInfo angezeigt werden");
			}

			/// <summary>
			/// ExecuteReadHistoryLog: both devices map to base device 56789, which has
			/// CanReadHistoryLog, so both are enabled; the 1234 base device is never matched.
			/// </summary>
			[Test]
			public void Test_UsbDeviceSelectionGui_Constructor_UsbAction_ExecuteReadHistoryLog()
			{
				Messages.Global = new MessagesStub("");
				ushort[] array = new ushort[2] { 3, 9 };
				UsbActions usbAction = UsbActions.ExecuteReadHistoryLog;
				IBaseDevice[] baseDevices = new IBaseDevice[2]
				{
			new BaseDeviceStub
			{
				UsbActions = new BaseUsbActionsStub
				{
					CanLiveDebugStream = true,
					CanReadErrorLog = true,
					DeviceUniqueId = 1234u
				}
			},
			new BaseDeviceStub
			{
				UsbActions = new BaseUsbActionsStub
				{
					CanEraseUserArea = true,
					CanReadErrorLog = true,
					CanReadHistoryLog = true,
					DeviceUniqueId = 56789u
				}
			}
				};
				IConnectedDeviceManager deviceManager = new DeviceManagerStub
				{
					ConnectedDevices = new IConnectedDevice[2]
					{
				new ConnectedDeviceStub
				{
					DeviceUniqueId = 56789u,
					SessionNr = array[0]
				},
				new ConnectedDeviceStub
				{
					DeviceUniqueId = 56789u,
					SessionNr = array[1]
				}
					}
				};
				bool isAdmin = false;
				BuildMainStub mainBuild = new BuildMainStub();
				UsbDeviceSelectionGui usbDeviceSelectionGui = new UsbDeviceSelectionGui(usbAction, baseDevices, deviceManager, mainBuild, isAdmin);
				Assert.AreEqual(array.Length, usbDeviceSelectionGui.ListBoxAvailableDevices.Items.Count, "Es wurden zuwenige / zuviele Objekte der Auflistung hinzugefügt");
				for (int i = 0; i < array.Length; i++)
				{
					Assert.IsInstanceOf(typeof(UsbDeviceSelectionItem), usbDeviceSelectionGui.ListBoxAvailableDevices.Items[i], "Der Auflistung wurde ein Objekt hinzugefügt, welches nicht vom Typ-UsbDeviceSelectionItem ist");
					Assert.AreEqual(array[i], ((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[i]).ConnectedDevice.SessionNr, "Die Reihenfolge der Objekte in der Auflistung ist falsch");
				}
				Assert.IsTrue(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[0]).IsEnabled, "Der Eintrag-0 muss freigeschalten sein");
				Assert.IsTrue(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[1]).IsEnabled, "Der Eintrag-1 muss freigeschalten sein");
				Assert.AreEqual(string.Empty, usbDeviceSelectionGui.TextBlockUserInfo.Text, "Es soll keine UserInfo angezeigt werden");
			}

			/// <summary>
			/// ExecuteSaveProject runs isUploadAllowed through five setups on one manager,
			/// rebuilding the window each time. The build must allow upload and have a master UID.
			/// A device then qualifies if its UID equals that UID or its CompatibleDevices list
			/// contains it.
			/// </summary>
			[Test]
			public void Test_UsbDeviceSelectionGui_Constructor_UsbAction_ExecuteSaveProject()
			{
				// Only the no-suitable-device key is mapped, so its lookup and returned text can
				// be checked after the first window.
				List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
				list.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_UsbDeviceSelection_UserInfo_NoSuitableDeviceAvailable", "NoSuitableDeviceAvailable"));
				MessagesStubTemplate messagesStubTemplate = new MessagesStubTemplate(list);
				Messages.Global = messagesStubTemplate;
				ushort[] array = new ushort[4] { 1, 2, 3, 6 };
				UsbActions usbAction = UsbActions.ExecuteSaveProject;
				IBaseDevice[] baseDevices = new IBaseDevice[2]
				{
			new BaseDeviceStub
			{
				// Id is set on each base device, but the save-project decision compares only
				// DeviceUniqueId values.
				Id="KorrekteId",
				UsbActions = new BaseUsbActionsStub
				{
					CanEraseUserArea = true,
					CanOpenProject = true,
					CanSaveProject = true,
					DeviceUniqueId = 65656u
				}
			},
			new BaseDeviceStub
			{
				Id="FalscheId",
				UsbActions = new BaseUsbActionsStub
				{
					CanEraseUserArea = true,
					CanReadErrorLog = true,
					CanReadHistoryLog = true,
					CanSaveProject = true,
					DeviceUniqueId = 56789u
				}
			}
				};
				IConnectedDeviceManager deviceManager = new DeviceManagerStub
				{
					ConnectedDevices = new IConnectedDevice[4]
					{
				new ConnectedDeviceStub
				{
					DeviceUniqueId = 56789u,
					SessionNr = array[0]
				},
				new ConnectedDeviceStub
				{
					DeviceUniqueId = 56789u,
					SessionNr = array[1]
				},
				new ConnectedDeviceStub
				{
					DeviceUniqueId = 56789u,
					SessionNr = array[2]
				},
				new ConnectedDeviceStub
				{
					DeviceUniqueId = 65656u,
					SessionNr = array[3]
				}
					}
				};
				bool isAdmin = false;
				BuildMainStub mainBuild = new BuildMainStub();
				// The master UID 65656 equals device 3's UID, but CanUpload is still false, so the
				// first window disables all four entries and shows the no-suitable-device text.
				InitDataModulStub initDataModulStub = new InitDataModulStub
				{
					Test_MasterUid = 65656u
				};
				mainBuild.Test_Modul_InitData = initDataModulStub;
				UsbDeviceSelectionGui usbDeviceSelectionGui = new UsbDeviceSelectionGui(usbAction, baseDevices, deviceManager, mainBuild, isAdmin);
				Assert.AreEqual(array.Length, usbDeviceSelectionGui.ListBoxAvailableDevices.Items.Count, "Es wurden zuwenige / zuviele Objekte der Auflistung hinzugefügt");
				for (int i = 0; i < array.Length; i++)
				{
					Assert.IsInstanceOf(typeof(UsbDeviceSelectionItem), usbDeviceSelectionGui.ListBoxAvailableDevices.Items[i], "Der Auflistung wurde ein Objekt hinzugefügt, welches nicht vom Typ-UsbDeviceSelectionItem ist");
					Assert.AreEqual(array[i], ((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[i]).ConnectedDevice.SessionNr, "Die Reihenfolge der Objekte in der Auflistung ist falsch");
				}
				Assert.IsFalse(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[0]).IsEnabled, "Der Eintrag-0 muss gesperrt sein");
				Assert.IsFalse(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[1]).IsEnabled, "Der Eintrag-1 muss gesperrt sein");
				Assert.IsFalse(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[2]).IsEnabled, "Der Eintrag-2 muss gesperrt sein");
				Assert.IsFalse(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[3]).IsEnabled, "Der Eintrag-3 muss gesperrt sein, da kein Projekt für dieses Gerät vorhanden ist");
				// Four entries exist and none is enabled, so the no-suitable-device key is
				// requested rather than the no-device key.
				Assert.Contains(list[0].Key, messagesStubTemplate.AbgefragteMsgIds, "Es wurde mit einer falschen MessageId bei GloablMessages angefragt");
				Assert.AreEqual(list[0].Value, usbDeviceSelectionGui.TextBlockUserInfo.Text, "Es wird der falsche Text für TextBlockUserInfo gesetzt");
				// A master UID matching no device while upload is still refused: every entry stays
				// disabled.
				initDataModulStub.Test_MasterUid = 9871u;
				usbDeviceSelectionGui = new UsbDeviceSelectionGui(usbAction, baseDevices, deviceManager, mainBuild, isAdmin);
				Assert.IsFalse(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[0]).IsEnabled, "Der Eintrag-0 muss gesperrt sein");
				Assert.IsFalse(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[1]).IsEnabled, "Der Eintrag-1 muss gesperrt sein");
				Assert.IsFalse(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[2]).IsEnabled, "Der Eintrag-2 muss gesperrt sein");
				Assert.IsFalse(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[3]).IsEnabled, "Der Eintrag-3 muss gesperrt sein, da kein Projekt für dieses Gerät vorhanden ist");
				// Upload allowed and master UID 65656: device 3 matches by UID. The three 56789
				// devices neither match nor list 65656 as compatible.
				initDataModulStub.Test_MasterUid = 65656u;
				mainBuild.Test_CanUploadReturn = true;
				usbDeviceSelectionGui = new UsbDeviceSelectionGui(usbAction, baseDevices, deviceManager, mainBuild, isAdmin);
				Assert.IsFalse(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[0]).IsEnabled, "Der Eintrag-0 muss gesperrt sein");
				Assert.IsFalse(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[1]).IsEnabled, "Der Eintrag-1 muss gesperrt sein");
				Assert.IsFalse(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[2]).IsEnabled, "Der Eintrag-2 muss gesperrt sein");
				Assert.IsTrue(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[3]).IsEnabled, "Der Eintrag-3 muss erlaubt sein, da ein Projekt für dieses Gerät vorhanden ist");
				// Master UID 56789 makes devices 0 to 2 match by UID. Device 3 now lists 56789 in
				// its compatible list and qualifies too, so all four are enabled and the user info
				// is cleared.
				initDataModulStub.Test_MasterUid = 56789u;
				// Changed through the property, which returns the stub's own backing list, so the
				// next window sees the added UID.
				deviceManager.ConnectedDevices[3].CompatibleDevices.Add(56789u);
				usbDeviceSelectionGui = new UsbDeviceSelectionGui(usbAction, baseDevices, deviceManager, mainBuild, isAdmin);
				Assert.IsTrue(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[0]).IsEnabled, "Der Eintrag-0 muss erlaubt sein");
				Assert.IsTrue(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[1]).IsEnabled, "Der Eintrag-1 muss erlaubt sein");
				Assert.IsTrue(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[2]).IsEnabled, "Der Eintrag-2 muss erlaubt sein");
				Assert.IsTrue(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[3]).IsEnabled, "Der Eintrag-3 muss erlaubt sein, da das Projekt für dieses Gerät kompatibel ist");
				Assert.AreEqual(string.Empty, usbDeviceSelectionGui.TextBlockUserInfo.Text, "Es soll keine UserInfo angezeigt werden");
				// Master UID 56788 matches no UID, and device 3's compatible list now holds only
				// 1111 and 9999, so every entry is disabled.
				initDataModulStub.Test_MasterUid = 56788u;
				deviceManager.ConnectedDevices[3].CompatibleDevices.Clear();
				deviceManager.ConnectedDevices[3].CompatibleDevices.Add(1111u);
				deviceManager.ConnectedDevices[3].CompatibleDevices.Add(9999u);
				usbDeviceSelectionGui = new UsbDeviceSelectionGui(usbAction, baseDevices, deviceManager, mainBuild, isAdmin);
				Assert.IsFalse(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[0]).IsEnabled, "Der Eintrag-0 muss gesperrt sein");
				Assert.IsFalse(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[1]).IsEnabled, "Der Eintrag-1 muss gesperrt sein");
				Assert.IsFalse(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[2]).IsEnabled, "Der Eintrag-2 muss gesperrt sein");
				Assert.IsFalse(((UsbDeviceSelectionItem)usbDeviceSelectionGui.ListBoxAvailableDevices.Items[3]).IsEnabled, "Der Eintrag-3 muss gesperrt sein, da das Projekt für dieses Gerät NICHT kompatibel ist");
				// Only non-emptiness is checked, because after this window the stub returns the
				// mapped text for the no-suitable-device key.
				Assert.AreNotEqual(string.Empty, usbDeviceSelectionGui.TextBlockUserInfo.Text, "Es soll die UserInfo 'NoSuitableDevice' angezeigt werden");
			}

			/// <summary>
			/// Returns a 20-byte project hash with every byte set to baseValue. For example, 255
			/// gives twenty 0xFF bytes, which SequenceEqual matches only against another 255-filled
			/// hash.
			/// </summary>
			private byte[] generateProjectId(byte baseValue)
			{
				byte[] array = new byte[20];
				for (int i = 0; i < array.Length; i++)
				{
					array[i] = baseValue;
				}
				return array;
			}
		}
	}
}
