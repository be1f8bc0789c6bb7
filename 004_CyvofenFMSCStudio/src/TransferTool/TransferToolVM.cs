/*
 * Runs transfer jobs on a project folder of its own, which the constructor builds with this view
 * model's dialog service and file wrapper. Each of the seven commands goes through runJob, which
 * logs the start and then the end, the abort or the exception. The jobs that need a device pick it
 * through selectDevice. They then open the history, error or progress window, or load, save and
 * upload through the folder. closeTransferTool must be called when the window closes: it detaches
 * the device handler and disposes the folder.
 */
namespace Cyvofen.FMSCStudio.TransferTool
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using Cyvofen.Core;
    using Cyvofen.Core.ApplicationConfiguration;
    using Cyvofen.Core.Interfaces;
    using Cyvofen.Core.Logging;
    using Cyvofen.Core.Message;
    using Cyvofen.Core.WPF_Binding;
    using Cyvofen.Core.Wrappers;
    using Cyvofen.Fmsc;
    using Cyvofen.Fmsc.BaseObjects;
    using Cyvofen.Fmsc.Communication;
    using Cyvofen.Fmsc.Projects;
    using Cyvofen.FMSCStudio.DeviceErrorViews;
    using Cyvofen.FMSCStudio.MainWindow.DeviceHistoryGui;
    using Cyvofen.FMSCStudio.MainWindow.ProductKey;
    using Cyvofen.FMSCStudio.PrjFolder;
    using Cyvofen.FMSCStudio.UsbTransfer_Gui;

    /// <summary>
    /// View model of the transfer tool: it moves finished projects between files and devices and
    /// reads device version, history and errors, without the editor. The project folder does the
    /// loading, saving and transfers; every step is written to the log shown in the window.
    /// </summary>
    public class TransferToolVM
    {
        /// <summary>
        /// The same dialog service and file wrapper instances go to the project folder and to the
        /// device history and error windows.
        /// </summary>
        private readonly IDialogService _DialogService = new DialogService();
        private readonly IFileStreamWrap _FileStreamWrap = new FileStreamWrap();
        private readonly ProjectFolder _ProjectFolder;
        /// <summary>
        /// LogText only ever grows, because logMessage only appends to it.
        /// </summary>
        private readonly TwoWayBindingValue<string> _LogText = new TwoWayBindingValue<string> { Value = string.Empty };

        /// <summary>
        /// Admin rights come only from KeyType.Admin; any other key type builds a folder without
        /// them.
        /// </summary>
        public TransferToolVM(KeyType keyType, BaseObjectProvider main, BaseObjectProvider combination,
            BaseObjectProvider simulator, BaseLayout layout)
        {
            // The same catalogue as the main window's, so every project it saves opens here.
            _ProjectFolder = new ProjectFolder(main, combination, simulator, layout, Log.Global, new Size(10, 10),
                keyType == KeyType.Admin, _DialogService, _FileStreamWrap);
            // Stays attached until closeTransferTool removes it.
            _ProjectFolder.ConnectedDeviceManager.EventConnectedDevicesChanged += handler_ConnectedDevicesChanged;

            // Every command ignores its parameter, so start, end, abort and exception lines look
            // the same for all seven jobs.
            DeviceVersion = new RelayCommand(p => runJob(kID.kGUI_TEXTE.TransferTool.DeviceVersion_Start, showDeviceVersion));
            DeviceHistory = new RelayCommand(p => runJob(kID.kGUI_TEXTE.TransferTool.DeviceHistory_Start, showDeviceHistory));
            ErrorHistory = new RelayCommand(p => runJob(kID.kGUI_TEXTE.TransferTool.ErrorHistory_Start, showErrorHistory));
            OpenFromDevice = new RelayCommand(p => runJob(kID.kGUI_TEXTE.TransferTool.OpenFromDevice_Start, openFromDevice));
            SaveToDevice = new RelayCommand(p => runJob(kID.kGUI_TEXTE.TransferTool.SaveToDevice_Start, saveToDevice));
            ClearDevice = new RelayCommand(p => runJob(kID.kGUI_TEXTE.TransferTool.ClearDevice_Start, clearDevice));
            ChangeProductKey = new RelayCommand(p => runJob(kID.kGUI_TEXTE.TransferTool.ChangeProductKey_Start, changeProductKey));
        }

        public TwoWayBindingValue<string> LogText { get { return _LogText; } }
        public ICommand DeviceVersion { get; private set; }
        public ICommand DeviceHistory { get; private set; }
        public ICommand ErrorHistory { get; private set; }
        public ICommand OpenFromDevice { get; private set; }
        public ICommand SaveToDevice { get; private set; }
        public ICommand ClearDevice { get; private set; }
        public ICommand ChangeProductKey { get; private set; }

        /// <summary>
        /// Adds a line with the message text and its parameter to the log box; with toLogbook it
        /// also goes to the program log.
        /// </summary>
        public void logMessage(string msgId, string param, bool toLogbook)
        {
            // HH gives the 24-hour clock. With text T, param "2" at 14:05:09 this gives "14:05:09
            // T 2"; a null param adds neither the space nor any text.
            string line = DateTime.Now.ToString("HH:mm:ss") + " " + Messages.Global.Get(msgId) + (param == null ? string.Empty : " " + param);
            _LogText.Value += line + Environment.NewLine;
            // Only lines with toLogbook set also go to Log.Global at USER_ACTIONS level.
            if (toLogbook)
                Log.Global.Add(this, line, LoggingLevel.USER_ACTIONS);
        }

        public void closeTransferTool()
        {
            // Detaching before Dispose means no device change reaches logMessage once the folder
            // is gone.
            _ProjectFolder.ConnectedDeviceManager.EventConnectedDevicesChanged -= handler_ConnectedDevicesChanged;
            _ProjectFolder.Dispose();
        }

        private void handler_ConnectedDevicesChanged(object sender, IConnectedDevice[] devices)
        {
            // Logs only the number of devices now connected, and only in the window.
            logMessage(kID.kGUI_TEXTE.TransferTool.ConDev_Changed, devices.Length.ToString(), false);
        }

        /// <summary>
        /// A job returns false when it was aborted; its own abort message is already logged.
        /// </summary>
        private void runJob(string startId, Func<bool> job)
        {
            // A job that returns false has already logged its reason, so an aborted job shows its
            // reason line followed by Abort.
            logMessage(startId, null, true);
            try
            {
                logMessage(job() ? kID.kGUI_TEXTE.TransferTool.End : kID.kGUI_TEXTE.TransferTool.Abort, null, true);
            }
            catch (Exception ex)
            {
                // An exception is written to the program log without ending the program; no End or
                // Abort line follows it, only Abort_Exception with the exception's message.
                Log.Global.AddException(ex, false);
                logMessage(kID.kGUI_TEXTE.TransferTool.Abort_Exception, ex.Message, true);
            }
        }

        private IConnectedDevice selectDevice(UsbActions action)
        {
            // The dialog gets every IBaseDevice of the main catalogue, the connection manager, the
            // current main build and the admin flag.
            var gui = new UsbDeviceSelectionGui(action, _ProjectFolder.BaseObjectProviderMain.AllBaseObjects.OfType<IBaseDevice>().ToArray(),
                _ProjectFolder.ConnectedDeviceManager, _ProjectFolder.BuildMain, _ProjectFolder.IsAdmin);
            gui.ShowDialog();
            // The selection is read before Dispose.
            IConnectedDevice device = gui.SelectedUsbDevice;
            gui.Dispose();
            // A null device means nothing was chosen; the reason is logged here, so callers just
            // return false.
            if (device == null)
                logMessage(kID.kGUI_TEXTE.TransferTool.Abort_NoDeviceSelected, null, true);
            return device;
        }

        private bool showDeviceVersion()
        {
            // The selection dialog in ShowVersion mode is the whole job and its result is
            // discarded. So a cancelled choice logs the no-device line followed by End.
            selectDevice(UsbActions.ShowVersion);
            return true;
        }

        private bool showDeviceHistory()
        {
            IConnectedDevice device = selectDevice(UsbActions.ExecuteReadHistoryLog);
            if (device == null)
                return false;
            // The window is modal, so the job ends only when it closes.
            new DeviceHistoryView(new DeviceHistoryVM(device, Messages.Global, _DialogService, _FileStreamWrap)).ShowDialog();
            return true;
        }

        private bool showErrorHistory()
        {
            IConnectedDevice device = selectDevice(UsbActions.ExecuteReadErrorLog);
            if (device == null)
                return false;
            new DeviceErrorWindow(new DeviceErrorModuleVM(device, Messages.Global, _DialogService, _FileStreamWrap)).ShowDialog();
            return true;
        }

        private bool clearDevice()
        {
            IConnectedDevice device = selectDevice(UsbActions.ExecuteEraseUserArea);
            if (device == null)
                return false;
            var progress = new UsbTransferProgressGui(device);
            // The erase is started before the dialog is shown. The job counts as done only if the
            // dialog returns true; false or null gives Abort with no reason line of its own.
            progress.EraseUserArea(false);
            return progress.ShowDialog() == true;
        }

        /// <summary>
        /// The project read from the device is saved to a file the user picks.
        /// </summary>
        private bool openFromDevice()
        {
            // LoadFromDevice returns nothing, so a changed MainProject reference is the only sign
            // that the load worked.
            IMainProject before = _ProjectFolder.MainProject;
            _ProjectFolder.LoadFromDevice();
            if (_ProjectFolder.MainProject == before)
            {
                logMessage(kID.kGUI_TEXTE.TransferTool.Abort_Error_During_Loading, null, true);
                return false;
            }
            _ProjectFolder.SaveToFileWithoutBuild(null);
            // A save that leaves IsSaved false is logged as no file selected.
            if (!_ProjectFolder.IsSaved)
            {
                logMessage(kID.kGUI_TEXTE.TransferTool.Abort_NoFileSelected, null, true);
                return false;
            }
            logMessage(kID.kGUI_TEXTE.TransferTool.Save_Succeeded, _ProjectFolder.FileName, true);
            return true;
        }

        /// <summary>
        /// A project file with a valid build is sent to a device.
        /// </summary>
        private bool saveToDevice()
        {
            string fileName;
            // The filter is "*" plus the extension, twice, separated by "|". Both false and null
            // from the dialog count as cancelled.
            if (_DialogService.ShowOpenFileDialog("*" + ProjectFolder.FileExtension() + "|*" + ProjectFolder.FileExtension(), out fileName) != true)
            {
                logMessage(kID.kGUI_TEXTE.TransferTool.Abort_NoFileSelected, null, true);
                return false;
            }
            if (_ProjectFolder.LoadFromFile(fileName) == null)
            {
                logMessage(kID.kGUI_TEXTE.TransferTool.Abort_Error_During_Loading, fileName, true);
                return false;
            }
            // The null check comes first so that CanUpload is never called on a missing build.
            if (_ProjectFolder.BuildMain == null || !_ProjectFolder.BuildMain.CanUpload())
            {
                logMessage(kID.kGUI_TEXTE.TransferTool.Abort_NoValidBuild, fileName, true);
                return false;
            }
            // A failed upload returns without a line of its own, so only Abort is logged.
            if (!_ProjectFolder.SaveToDevice())
                return false;
            logMessage(kID.kGUI_TEXTE.TransferTool.SaveToDevice_Succeeded, fileName, true);
            return true;
        }

        /// <summary>
        /// A new key is stored only if it verifies; it takes effect after a restart.
        /// </summary>
        private bool changeProductKey()
        {
            var vm = new ProductKey_VM(null, Messages.Global);
            // Short-circuit: the key is verified only when the dialog returned true. An invalid
            // key aborts with no reason line.
            if (new ProductKeyGui(vm).ShowDialog() != true || new ProductKeyValidation().VerifyKey(vm.Key) == KeyType.Invalid)
                return false;
            // An entry with the key "ProductKey" must exist. Without it, Find returns null, the
            // assignment throws, and runJob logs Abort_Exception.
            ApplicationConfig.Instanz.Entrys.Find(en => en.Key == "ProductKey").Value = vm.Key;
            ApplicationConfig.Instanz.Save();
            MessageBox.Show(Messages.Global.Get(kID.WarningMessages.SystemNeedsRestartAfterChangingProductKey),
                Messages.Global.Get(kID.WarningMessages.GeneralCaption), MessageBoxButton.OK, MessageBoxImage.Warning);
            return true;
        }
    }
}
