/*
 * Window that lists the connected USB devices for one chosen action and lets the user pick one,
 * enabling only the entries that action permits. The constructor validates its inputs. It then
 * either builds selection entries for devices that are Idle or in live debug, waiting through
 * stream-state events for the rest, or, for ShowVersion, lists every device as a disabled version
 * entry. Device-manager events rebuild the list. For save project and erase user area, Apply first
 * confirms and reads the device's password module through a transfer, whose callbacks decide
 * whether SelectedUsbDevice is set and the window closes.
 */
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;
using Cyvofen.Core.Testing;
using Cyvofen.FMSCStudio.HelpView;
using Cyvofen.FMSCStudio.PrjFolder;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.Build;
using Cyvofen.Fmsc.Communication;
using Cyvofen.Fmsc.Modules.Security;
using Cyvofen.Fmsc.BaseObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ConnectedDevice = Cyvofen.Fmsc.Communication.ConnectedDevice;

namespace Cyvofen.FMSCStudio.UsbTransfer_Gui
{
	public partial class UsbDeviceSelectionGui : Window, IDisposable, IUsbDeviceSelectionGui
	{
		private bool disposed;

		private struct MessageIds
		{
			public const string Purpose = "Cyvofen_Id_Gui_UsbDeviceSelection_Purpose";
			public const string UserInfo_NoSuitableDeviceAvailable = "Cyvofen_Id_Gui_UsbDeviceSelection_UserInfo_NoSuitableDeviceAvailable";
			public const string UserInfo_NoDeviceAvailable = "Cyvofen_Id_Gui_UsbDeviceSelection_UserInfo_NoDeviceAvailable";
			public const string UserInfo_ReadingDevices = "Cyvofen_Id_Gui_UsbDeviceSelection_UserInfo_ReadingDevices";
			public const string UserInfo_PasswordError = "Cyvofen_Id_Gui_UsbDeviceSelection_UserInfo_PasswordError";
			public const string ShowVersionTitle = "Cyvofen_Id_Gui_UsbDeviceSelection_ShowVersion_Title";
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Runs once. With disposing true it detaches the stream handler from each device the
		/// manager lists, calls ViewCortexData on each and detaches the manager handler. The
		/// finalizer passes false, which only marks the window disposed.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					if (_DeviceManager != null)
					{
						IConnectedDevice[] connectedDevices = _DeviceManager.ConnectedDevices;
						foreach (IConnectedDevice connectedDevice in connectedDevices)
						{
							connectedDevice.EventStreamStateChanged -= handler_ConnectedDevice_EventStreamStateChanged;
							connectedDevice.ViewCortexData();
						}
					}
					_DeviceManager.EventConnectedDevicesChanged -= handler_DeviceManager_OnEventConnectedDevicesChanged;
				}
				disposed = true;
			}
		}

		~UsbDeviceSelectionGui()
		{
			Dispose(disposing: false);
		}

		/// <summary>
		/// Embedded error text resource, opened once per type and shared by every window's
		/// ErrorConfig. The 158 given to ErrorConfig is the ClassID that the constructor's
		/// exceptions carry.
		/// </summary>
		private static System.IO.Stream errStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml");
		private ErrorConfig _ErrorConfig = new Core.Errorhandling.ErrorConfig(errStream, "FMSCStudio", 158);

		private IBaseDevice[] _BaseDevices;
		private IConnectedDeviceManager _DeviceManager;
		/// <summary>
		/// Count of listed devices whose stream state was neither Idle nor LiveDebug; the busy
		/// indicator stays on while it is above zero.
		/// </summary>
		private int _PendingDevices;
		private IBuildMain _mainBuild;
		private IConnectedDevice _SelectedUsbDevice;
		/// <summary>
		/// Both types are created with Activator in the apply handler: the dialog service with no
		/// arguments and the transfer with the device. Replacing them changes which implementations
		/// run.
		/// </summary>
		private Type _DialogServiceType = typeof(DialogService);
		private Type _UsbTransferType = typeof(UsbTransfer);
		private UsbActions _UsbAction;
		private bool _isAdmin;
		/// <summary>
		/// Set only when the user confirms with OK, and read by both transfer callbacks.
		/// </summary>
		private IConnectedDevice _PsmDevice;

		public IConnectedDevice SelectedUsbDevice => _SelectedUsbDevice;

		/// <summary>
		/// The checks run in a fixed order before InitializeComponent, each with its own ErrorID
		/// and method number 1: null base devices 1, empty base devices 2, null manager 3, null
		/// device array 6. A null mainBuild passes, and the permission checks that read it then
		/// refuse.
		/// </summary>
		public UsbDeviceSelectionGui(UsbActions usbAction, IBaseDevice[] baseDevices, IConnectedDeviceManager deviceManager, IBuildMain mainBuild, bool isAdmin)
		{
			if (baseDevices == null)
			{
				throw new FE_NullPointerException(new Error(_ErrorConfig, 1u, 1u));
			}
			if (baseDevices.Length == 0)
			{
				throw new FE_ErrorException(new Error(_ErrorConfig, 2u, 1u));
			}
			if (deviceManager == null)
			{
				throw new FE_NullPointerException(new Error(_ErrorConfig, 3u, 1u));
			}
			if (deviceManager.ConnectedDevices == null)
			{
				throw new FE_NullPointerException(new Error(_ErrorConfig, 6u, 1u));
			}
			InitializeComponent();
			_UsbAction = usbAction;
			_BaseDevices = baseDevices;
			_DeviceManager = deviceManager;
			_mainBuild = mainBuild;
			_isAdmin = isAdmin;
			AutoMessageWpfWindow.SetText(this, Messages.Global);
			if (usbAction != UsbActions.ShowVersion)
			{
				// Selection mode: Apply stays off until an entry is selected and Help is hidden.
				busyIndicator.BusyContent = Messages.Global.Get("Cyvofen_Id_Gui_UsbDeviceSelection_UserInfo_ReadingDevices");
				ButtonClose.IsEnabled = true;
				ButtonApply.IsEnabled = false;
				ButtonHelp.Visibility = Visibility.Hidden;
				deviceManager.EventConnectedDevicesChanged += handler_DeviceManager_OnEventConnectedDevicesChanged;
				_PendingDevices = 0;
				IConnectedDevice[] connectedDevices = deviceManager.ConnectedDevices;
				foreach (IConnectedDevice connectedDevice in connectedDevices)
				{
					// Devices already Idle or in live debug get an entry now. Any other device
					// subscribes to its stream-state event and counts as pending until it reaches
					// one of those two states.
					if (connectedDevice.StreamState == ConnectedDevice.StreamStates.Idle || connectedDevice.StreamState == ConnectedDevice.StreamStates.LiveDebug)
					{
						createUsbDeviceSelectionItem(connectedDevice);
						continue;
					}
					connectedDevice.EventStreamStateChanged += handler_ConnectedDevice_EventStreamStateChanged;
					_PendingDevices++;
				}
				busyIndicator.IsBusy = _PendingDevices != 0;
				// Run after the loop so the text reflects the entries added so far; each device
				// that arrives later refreshes it again.
				showUserInfoNoSuitableDeviceAvailable();
				// The key is the purpose ID, a plus sign and the action name, for example
				// Cyvofen_Id_Gui_UsbDeviceSelection_Purpose+EraseUserArea.
				TextBlockPurpose.Text = Messages.Global.Get($"{"Cyvofen_Id_Gui_UsbDeviceSelection_Purpose"}+{Enum.GetName(typeof(UsbActions), usbAction)}");
				return;
			}
			// ShowVersion lists every device whatever its stream state, hides Apply and shows
			// Help.
			Title = Messages.Global.Get("Cyvofen_Id_Gui_UsbDeviceSelection_ShowVersion_Title");
			deviceManager.EventConnectedDevicesChanged += handlerVersion_DeviceManager_OnEventConnectedDevicesChanged;
			IConnectedDevice[] connectedDevices2 = deviceManager.ConnectedDevices;
			foreach (IConnectedDevice connectedDevice2 in connectedDevices2)
			{
				createUsbDeviceVersionItem(connectedDevice2);
			}
			ButtonApply.Visibility = Visibility.Hidden;
			ButtonClose.IsEnabled = true;
			ButtonHelp.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// Finds the first base device with the same unique ID and wraps the device in a disabled
		/// version entry, with that base device if one matched.
		/// </summary>
		private void createUsbDeviceVersionItem(IConnectedDevice connectedDevice)
		{
			UsbDeviceSelectionItem usbDeviceSelectionItem = null;
			IBaseDevice dev = null;
			connectedDevice.ViewPcData();
			if (connectedDevice.DeviceUniqueId.HasValue)
			{
				IBaseDevice[] baseDevices = _BaseDevices;
				foreach (IBaseDevice iBaseDevice in baseDevices)
				{
					uint deviceUniqueId = iBaseDevice.UsbActions.DeviceUniqueId;
					uint? deviceUniqueId2 = connectedDevice.DeviceUniqueId;
					// A device without a unique ID never matches, because comparing a uint with an
					// empty uint? is false.
					if (deviceUniqueId == deviceUniqueId2 && deviceUniqueId2.HasValue)
					{
						dev = iBaseDevice;
						break;
					}
				}
			}
			usbDeviceSelectionItem = ((dev == null) ? new UsbDeviceVersionItem(connectedDevice) : new UsbDeviceVersionItem(connectedDevice, dev));
			usbDeviceSelectionItem.IsEnabled = false;
			ListBoxAvailableDevices.Items.Add(usbDeviceSelectionItem);
		}

		/// <summary>
		/// Decides whether an entry is selectable. With a matching base device, the action's
		/// capability flag decides; save project also needs isUploadAllowed, open project a
		/// non-null ProjectName, and live debug a project hash equal to the build's. Without a
		/// match only system upload and erase user area are allowed. Example: erase on a device
		/// whose UID matches no base device gives an enabled entry.
		/// </summary>
		private void createUsbDeviceSelectionItem(IConnectedDevice connectedDevice)
		{
			UsbDeviceSelectionItem usbDeviceSelectionItem = null;
			IBaseDevice baseDevice = null;
			bool flag = false;
			connectedDevice.ViewPcData();
			if (connectedDevice.DeviceUniqueId.HasValue)
			{
				IBaseDevice[] baseDevices = _BaseDevices;
				foreach (IBaseDevice iBaseDevice in baseDevices)
				{
					uint deviceUniqueId = iBaseDevice.UsbActions.DeviceUniqueId;
					uint? deviceUniqueId2 = connectedDevice.DeviceUniqueId;
					if (deviceUniqueId == deviceUniqueId2 && deviceUniqueId2.HasValue)
					{
						baseDevice = iBaseDevice;
						break;
					}
				}
			}
			if (baseDevice != null)
			{
				usbDeviceSelectionItem = new UsbDeviceSelectionItem(connectedDevice, baseDevice);
				// Save project with CanSaveProject false skips this branch, and the later branches
				// test other actions, so the entry stays disabled.
				if (_UsbAction == UsbActions.ExecuteSaveProject && baseDevice.UsbActions.CanSaveProject)
				{
					flag = isUploadAllowed(connectedDevice);
				}
				else if (_UsbAction == UsbActions.ExecuteOpenProject)
				{
					if (baseDevice.UsbActions.CanOpenProject && connectedDevice.ProjectName != null)
					{
						flag = true;
					}
				}
				else if (_UsbAction == UsbActions.ExecuteChangeDeviceNr)
				{
					flag = baseDevice.UsbActions.CanEditDeviceNr;
				}
				else if (_UsbAction == UsbActions.ExecuteEraseUserArea)
				{
					flag = baseDevice.UsbActions.CanEraseUserArea;
				}
				else if (_UsbAction == UsbActions.ExecuteReadErrorLog)
				{
					flag = baseDevice.UsbActions.CanReadErrorLog;
				}
				else if (_UsbAction == UsbActions.ExecuteReadHistoryLog)
				{
					flag = baseDevice.UsbActions.CanReadHistoryLog;
				}
				else if (_UsbAction == UsbActions.ExecuteLiveDebugStream && baseDevice.UsbActions.CanLiveDebugStream)
				{
					// The hashes are compared byte by byte with SequenceEqual. A device without
					// ProjectId, or a null hash on either side, leaves the entry disabled.
					if (_mainBuild != null)
					{
						byte[] projectHash = _mainBuild.Modul_ProjectID.ProjectHash;
						byte[] projectHash2 = connectedDevice.ProjectId?.ProjectHash;
						if (projectHash != null && projectHash2 != null && Enumerable.SequenceEqual(projectHash, projectHash2))
						{
							flag = true;
						}
					}
				}
				else if (_UsbAction == UsbActions.ExecuteSystemUpload)
				{
					flag = true;
				}
			}
			else
			{
				usbDeviceSelectionItem = new UsbDeviceSelectionItem(connectedDevice);
				if (_UsbAction == UsbActions.ExecuteSystemUpload || _UsbAction == UsbActions.ExecuteEraseUserArea)
				{
					flag = true;
				}
			}
			// Checked last so a device in live debug is disabled even when a branch above allowed
			// it.
			if (connectedDevice.StreamState == ConnectedDevice.StreamStates.LiveDebug)
			{
				flag = false;
			}
			usbDeviceSelectionItem.IsEnabled = flag;
			ListBoxAvailableDevices.Items.Add(usbDeviceSelectionItem);
		}

		/// <summary>
		/// True only if the build exists, allows upload and has a master UID, and the device's UID
		/// equals that UID or its CompatibleDevices list contains it. Example: master 56789 with a
		/// device of UID 65656 that lists 56789 gives true. With CanUpload false the result is
		/// false whatever the UIDs.
		/// </summary>
		private bool isUploadAllowed(IConnectedDevice conDev)
		{
			if (_mainBuild != null && _mainBuild.CanUpload())
			{
				uint? masterUid = _mainBuild.Modul_InitData.GetMasterUid();
				if (masterUid.HasValue)
				{
					uint? deviceUniqueId = conDev.DeviceUniqueId;
					uint value = masterUid.Value;
					if (deviceUniqueId.GetValueOrDefault() == value && deviceUniqueId.HasValue)
					{
						return true;
					}
					if (conDev.CompatibleDevices != null && conDev.CompatibleDevices.Contains(masterUid.Value))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Three outcomes: any enabled entry clears the text, a non-empty list without one shows
		/// no-suitable-device, and an empty list shows no-device. The foreach casts every item to
		/// UsbDeviceSelectionItem.
		/// </summary>
		private void showUserInfoNoSuitableDeviceAvailable()
		{
			bool flag = false;
			bool flag2 = ListBoxAvailableDevices.Items.Count != 0;
			foreach (UsbDeviceSelectionItem item in ListBoxAvailableDevices.Items)
			{
				if (item.IsEnabled)
				{
					flag = true;
				}
			}
			if (!flag)
			{
				TextBlockUserInfo.Text = Messages.Global.Get(flag2 ? "Cyvofen_Id_Gui_UsbDeviceSelection_UserInfo_NoSuitableDeviceAvailable" : "Cyvofen_Id_Gui_UsbDeviceSelection_UserInfo_NoDeviceAvailable");
			}
			else
			{
				TextBlockUserInfo.Text = string.Empty;
			}
		}

		/// <summary>
		/// Stream events may come from another thread, so the handler re-invokes itself on the
		/// dispatcher. Once a device reaches Idle or LiveDebug it is unsubscribed, listed and
		/// removed from the pending count; other states only refresh the user info.
		/// </summary>
		private void handler_ConnectedDevice_EventStreamStateChanged(IConnectedDevice sender, ConnectedDevice.StreamStates state)
		{
			if (base.Dispatcher.CheckAccess())
			{
				if (state == ConnectedDevice.StreamStates.Idle || state == ConnectedDevice.StreamStates.LiveDebug)
				{
					sender.EventStreamStateChanged -= handler_ConnectedDevice_EventStreamStateChanged;
					createUsbDeviceSelectionItem(sender);
					_PendingDevices--;
					busyIndicator.IsBusy = _PendingDevices != 0;
				}
				showUserInfoNoSuitableDeviceAvailable();
			}
			else
			{
				base.Dispatcher.Invoke(new ConnectedDevice.DelegateStreamStateChanged(handler_ConnectedDevice_EventStreamStateChanged), sender, state);
			}
		}

		/// <summary>
		/// Clears the selection before closing, so callers read null after an abort.
		/// </summary>
		private void handler_ButtonAbort_OnClick(object sender, RoutedEventArgs e)
		{
			_SelectedUsbDevice = null;
			Close();
		}

		/// <summary>
		/// Ignores clicks without a selection or on a disabled entry. Save project and erase user
		/// area need the password check: OK stores the device and requests module 100, whose
		/// callbacks finish the click, while Cancel clears the selection and keeps the window open.
		/// Every other action selects the device and closes.
		/// </summary>
		private void handler_ButtonApply_OnClick(object sender, RoutedEventArgs e)
		{
			if (ListBoxAvailableDevices.SelectedItem == null || !((UsbDeviceSelectionItem)ListBoxAvailableDevices.SelectedItem).IsEnabled)
			{
				return;
			}
			IConnectedDevice connectedDevice = ((UsbDeviceSelectionItem)ListBoxAvailableDevices.SelectedItem).ConnectedDevice;
			if (connectedDevice != null && (_UsbAction == UsbActions.ExecuteSaveProject || _UsbAction == UsbActions.ExecuteEraseUserArea))
			{
				IUsbTransfer usbTransfer = Activator.CreateInstance(_UsbTransferType, connectedDevice) as IUsbTransfer;
				usbTransfer.EventTransferCancelled += handler_GetPsmError;
				usbTransfer.EventDownloadFinished += handler_GetPsmFinished;
				IDialogService dialogService = Activator.CreateInstance(_DialogServiceType) as IDialogService;
				string messageText = Messages.Global.InsertParameterToString(Messages.Global.Get("Cyvofen_Id_Gui_MainWindow_Device_Is_Stopped_PSM_Text"), new List<string>
				{
					connectedDevice.FullProductInfoString()
				});
				MessageBoxResult result = dialogService.ShowMessageBox(messageText, Messages.Global.Get("Cyvofen_Id_Gui_MainWindow_Device_Is_Stopped_PSM_Header"), MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);
				if (result == MessageBoxResult.OK)
				{
					_PsmDevice = connectedDevice;
					// The handlers were attached above, so a transfer that reports at once still
					// reaches them.
					usbTransfer.DownloadUserModuleAsync(100u);
				}
				else
				{
					_SelectedUsbDevice = null;
				}
				return;
			}
			_SelectedUsbDevice = connectedDevice;
			Close();
		}

		/// <summary>
		/// Exactly one error with ClassID 156, MethodID 4 and ErrorID 3 selects the device as if
		/// the check had passed. Any other list, an empty one included, shows the password error.
		/// The device is the one clicked, not the selection at callback time.
		/// </summary>
		private void handler_GetPsmError(Error[] errors)
		{
			// Dispatcher.Invoke runs the handler again on the UI thread and waits for it to
			// finish.
			if (!base.Dispatcher.CheckAccess())
			{
				base.Dispatcher.Invoke(new Action<Error[]>(handler_GetPsmError), errors);
				return;
			}
			if (errors.Count() == 1 && errors[0].ClassID == 156 && errors[0].MethodID == 4 && errors[0].ErrorID == 3)
			{
				_SelectedUsbDevice = _PsmDevice;
				Close();
			}
			else
			{
				TextBlockUserInfo.Text = Messages.Global.Get("Cyvofen_Id_Gui_UsbDeviceSelection_UserInfo_PasswordError");
			}
		}

		/// <summary>
		/// Looks for the password module in the first list, then in the second. If one is found,
		/// the action chooses the access right: SaveProjectToDevice for save project, ClearDevice
		/// for erase, otherwise OpenProject. AccessManagement then checks that right with the admin
		/// flag, and on success the confirmed device is selected and the window closed.
		/// </summary>
		private void handler_GetPsmFinished(List<IModul> mod1, List<IModul> mod2)
		{
			if (!base.Dispatcher.CheckAccess())
			{
				base.Dispatcher.Invoke(new Action<List<IModul>, List<IModul>>(handler_GetPsmFinished), mod1, mod2);
				return;
			}
			PasswortSchutzModul passwortSchutzModul = mod1.Find((IModul mod) => mod is PasswortSchutzModul) as PasswortSchutzModul;
			if (passwortSchutzModul == null)
			{
				passwortSchutzModul = mod2.Find((IModul mod) => mod is PasswortSchutzModul) as PasswortSchutzModul;
			}
			if (passwortSchutzModul != null)
			{
				UserActions accessRight = UserActions.OpenProject;
				if (_UsbAction == UsbActions.ExecuteSaveProject)
				{
					accessRight = UserActions.SaveProjectToDevice;
				}
				else if (_UsbAction == UsbActions.ExecuteEraseUserArea)
				{
					accessRight = UserActions.ClearDevice;
				}
				if (AccessManagement.GetInstance().CheckAccessDevice(accessRight, passwortSchutzModul, _isAdmin))
				{
					_SelectedUsbDevice = _PsmDevice;
					Close();
				}
			}
			TextBlockUserInfo.Text = Messages.Global.Get("Cyvofen_Id_Gui_UsbDeviceSelection_UserInfo_PasswordError");
		}

		/// <summary>
		/// Enables Apply for any selection, including a disabled entry; the apply handler itself
		/// rejects disabled entries.
		/// </summary>
		private void handler_ListBoxAvailableDevices_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (ListBoxAvailableDevices.SelectedIndex != -1)
			{
				TextBlockUserInfo.Text = string.Empty;
				ButtonApply.IsEnabled = true;
			}
		}

		/// <summary>
		/// Version mode rebuilds the whole list from the new device array.
		/// </summary>
		private void handlerVersion_DeviceManager_OnEventConnectedDevicesChanged(object sender, IConnectedDevice[] devices)
		{
			ListBoxAvailableDevices.Items.Clear();
			foreach (IConnectedDevice connectedDevice in devices)
			{
				createUsbDeviceVersionItem(connectedDevice);
			}
		}

		/// <summary>
		/// Rebuilds the list and the pending count from the new array. A waiting device is
		/// subscribed only when EventTester reports no handlers on its EventStreamStateChanged.
		/// </summary>
		private void handler_DeviceManager_OnEventConnectedDevicesChanged(object sender, IConnectedDevice[] devices)
		{
			ListBoxAvailableDevices.Items.Clear();
			_PendingDevices = 0;
			foreach (IConnectedDevice connectedDevice in devices)
			{
				if (connectedDevice.StreamState == ConnectedDevice.StreamStates.Idle || connectedDevice.StreamState == ConnectedDevice.StreamStates.LiveDebug)
				{
					createUsbDeviceSelectionItem(connectedDevice);
					continue;
				}
				if (EventTester.GetRegisteredHandlers(connectedDevice, "EventStreamStateChanged") == null)
				{
					connectedDevice.EventStreamStateChanged += handler_ConnectedDevice_EventStreamStateChanged;
				}
				_PendingDevices++;
			}
			busyIndicator.IsBusy = _PendingDevices != 0;
			showUserInfoNoSuitableDeviceAvailable();
		}

		/// <summary>
		/// Acts only in version mode, the one mode in which the constructor makes the button
		/// visible.
		/// </summary>
		private void handler_ButtonHelp_OnClick(object sender, RoutedEventArgs e)
		{
			if (_UsbAction == UsbActions.ShowVersion)
			{
				new HelpManager().ShowHelp("UsbDeviceVersion");
			}
		}

		/// <summary>
		/// Explicit interface member that forwards to Window.ShowDialog, so callers holding
		/// IUsbDeviceSelectionGui can open the window modally.
		/// </summary>
		bool? IUsbDeviceSelectionGui.ShowDialog()
		{
			return ShowDialog();
		}
	}
}
