/*
 * Runs USB transfers with a connected device inside a WPF progress window and reports the outcome
 * in the window. Each public operation stores a cancel error and starts an asynchronous
 * UsbTransfer call. UsbTransfer raises progress, finished and cancelled events, and each handler
 * re-invokes itself through the dispatcher before touching controls. Finished handlers set the bar
 * to 100, show a message, record the dialog result and enable OK. MakeDevice runs apart from this
 * on a Task: it optionally flashes display firmware with an external batchisp command, then
 * uploads firmware and modules through its own UsbTransfer and reports through its own progress
 * handler.
 */
using Cyvofen.Core;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.Communication;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Cyvofen.FMSCStudio.PrjFolder.HashConfirm;

namespace Cyvofen.FMSCStudio.UsbTransfer_Gui
{
    public partial class UsbTransferProgressGui : Window, IUsbTransferProgressGui, IDisposable
    {

        /// <summary>
        /// Created only by the device constructor, which subscribes five handlers to it. It stays
        /// null with the parameterless constructor and after Dispose, so every transfer method
        /// except MakeDevice needs the device constructor.
        /// </summary>
        private UsbTransfer _UsbTransfer;
        /// <summary>
        /// The result the OK button and the close-on-success download path hand to
        /// Window.DialogResult. It stays null until a finished or cancelled handler sets it.
        /// </summary>
        private bool? _DialogResult;
        /// <summary>
        /// Set by UploadProject. When it is not null, the upload-finished handler shows it and
        /// either unlocks the project or erases the user areas, depending on its result.
        /// </summary>
        private IHashAnzeige _HashAnzeige;
        /// <summary>
        /// Replaced by each public operation before it starts. The cancel handler therefore throws
        /// the error of the operation started last.
        /// </summary>
        private Error _cancelError;
        /// <summary>
        /// Set only by DownloadProject(bool) but read by the download, erase and upload finished
        /// handlers. Other operations keep whatever value was last set.
        /// </summary>
        private bool _closeOnSuccess;

        /// <summary>
        /// The CPU1 and CPU2 module lists are passed on unchanged from UsbTransfer's download
        /// event.
        /// </summary>
        public delegate void DelegateDownloadFinished(List<IModul> moduleListCpu1, List<IModul> modulListCpu2);

        public event DelegateDownloadFinished EventDownloadFinished;

        /// <summary>
        /// Raised on the UI thread from the download handler, after the status text and result are
        /// set and before a possible close.
        /// </summary>
        protected void OnEventDownloadFinished(List<IModul> moduleListCpu1, List<IModul> modulListCpu2)
        {
            if (EventDownloadFinished != null)
                EventDownloadFinished(moduleListCpu1, modulListCpu2);
        }

        /// <summary>
        /// Static, so the resource stream is fetched once when the type initialises, and every
        /// instance's ErrorConfig receives that same stream reference.
        /// </summary>
        private static Stream errStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml");
        /// <summary>
        /// As an instance field initializer it runs before the constructor body, so the null checks
        /// there can already build Error objects from it.
        /// </summary>
        private ErrorConfig _ErrorConfig = new ErrorConfig(errStream, "FMSCStudio", 171);

        /// <summary>
        /// Keys looked up in Messages.Global to get the texts shown in the two text boxes.
        /// </summary>
        private struct MessageIds
        {
            public const string BeginModuleDownload = "Cyvofen_Id_Gui_UsbTransferProgress_BeginModuleDownload";
            public const string BeginProjectDownload = "Cyvofen_Id_Gui_UsbTransferProgress_BeginProjectDownload";
            public const string BeginProjectUpload = "Cyvofen_Id_Gui_UsbTransferProgress_BeginProjectUpload";
            public const string BeginSystemUpload = "Cyvofen_Id_Gui_UsbTransferProgress_BeginSystemUpload";
            public const string DownloadSuccessful = "Cyvofen_Id_Gui_UsbTransferProgress_DownloadSuccessful";
            public const string ModuleDownloadFailed = "Cyvofen_Id_Gui_UsbTransferProgress_ModuleDownloadFailed";
            public const string ProjectDownloadFailed = "Cyvofen_Id_Gui_UsbTransferProgress_ProjectDownloadFailed";
            public const string ProjectUploadFailed = "Cyvofen_Id_Gui_UsbTransferProgress_ProjectUploadFailed";
            public const string SystemUploadFailed = "Cyvofen_Id_Gui_UsbTransferProgress_SystemUploadFailed";

            // Gerät Reinigung 
            public const string EraseDeviceFailed = "Cyvofen_Id_Gui_UsbTransferProgress_EraseDeviceFailed";
            public const string EraseDeviceSuccessful = "Cyvofen_Id_Gui_UsbTransferProgress_EraseDeviceSuccessful";
            public const string UploadSuccessful = "Cyvofen_Id_Gui_UsbTransferProgress_UploadSuccessful";
            public const string UploadNotSuccessful = "Cyvofen_Id_Gui_UsbTransferProgress_UploadNotSuccessful";
        }


        /// <summary>
        /// Only the window and a disabled OK button are set up here. MakeDevice still works because
        /// it creates its own UsbTransfer.
        /// </summary>
        public UsbTransferProgressGui()
        {
            InitializeComponent();
            ButtonOK.IsEnabled = false;
        }

        /// <summary>
        /// Both checks run before InitializeComponent, so a null device or missing global messages
        /// throws before any control exists.
        /// </summary>
        public UsbTransferProgressGui(IConnectedDevice device)
        {
            if (device == null)
                throw new FE_NullPointerException(new Error(_ErrorConfig, 2, 1));

            if (Messages.Global == null)
                throw new FE_NullPointerException(new Error(_ErrorConfig, 3, 1));


            InitializeComponent();


            // Ruft die Uerbrsetzungen aus dem Global-Messages-Objekt auf
            AutoMessageWpfWindow.SetText(this, Messages.Global);


            // The handlers are attached here, before any public operation can start, so events
            // from the first transfer are not missed.
            _UsbTransfer = new UsbTransfer(device);
            _UsbTransfer.EventTransferCancelled += handler_UsbTransfer_Cancelled;
            _UsbTransfer.EventUsbProgressChanged += handler_UsbTransfer_ProgressChanged;
            _UsbTransfer.EventDownloadFinished += handler_UsbTransfer_DownloadFinished;
            _UsbTransfer.EventUploadFinished += handler_UsbTransfer_UploadFinished;
            _UsbTransfer.EventEraseUserDataFinished += handler_UsbTransfer_EraseFinished;
            // OK stays disabled until a finished handler runs, MakeDevice reports 100 percent, or
            // a faulted MakeDevice task is handled.
            ButtonOK.IsEnabled = false;
        }

        /// <summary>
        /// Hands the result stored by the last finished or cancelled handler to WPF, then closes.
        /// </summary>
        private void handler_ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = _DialogResult;
            Close();
        }

        /// <summary>
        /// May be called on a transfer thread. If so, it re-invokes itself through the dispatcher
        /// with the same two lists, so the body only ever runs on the UI thread.
        /// </summary>
        private void handler_UsbTransfer_DownloadFinished(List<IModul> moduleListCPU1, List<IModul> moduleListCPU2)
        {
            if (ProgressBar.Dispatcher.CheckAccess())
            {
                ProgressBar.Value = 100;
                TextBoxBottom.Text = Messages.Global.Get(MessageIds.DownloadSuccessful);
                _DialogResult = true;
                ButtonOK.IsEnabled = true;

                // Subscribers receive the module lists after the window already shows success but
                // while it is still open.
                OnEventDownloadFinished(moduleListCPU1, moduleListCPU2);

                // DialogResult is set before Close so ShowDialog returns true. The erase and
                // upload handlers close without setting it.
                if (_closeOnSuccess)
                {
                    DialogResult = _DialogResult;
                    Close();
                }
            }
            else
            {
                // Dispatcher.Invoke is synchronous, so the calling thread waits until the
                // UI-thread call returns.
                ProgressBar.Dispatcher.Invoke(new UsbTransfer.DelegateDownloadFinished(handler_UsbTransfer_DownloadFinished),
                     new object[] { moduleListCPU1, moduleListCPU2 });
            }
        }

        /// <summary>
        /// Handles erase completion with the same dispatcher pattern as the download handler, then
        /// refreshes the device.
        /// </summary>
        private void handler_UsbTransfer_EraseFinished()
        {
            if (ProgressBar.Dispatcher.CheckAccess())
            {
                ProgressBar.Value = 100;
                TextBoxBottom.Text = Messages.Global.Get(MessageIds.EraseDeviceSuccessful);
                _DialogResult = true;
                ButtonOK.IsEnabled = true;
                // Refresh runs after OK is enabled. It is not wrapped in a try, so an exception
                // from it leaves the handler before the close-on-success step.
                _UsbTransfer.ConnectedDevice.Refresh();
                if (_closeOnSuccess)
                    Close();

            }
            else
            {
                ProgressBar.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                     new UsbTransfer.DelegateEraseUserDataFinished(
                         handler_UsbTransfer_EraseFinished));
            }

        }

        /// <summary>
        /// Handles upload completion. With no hash display the upload counts as successful. With
        /// one, its dialog result decides between unlocking the project and erasing the user areas.
        /// </summary>
        private void handler_UsbTransfer_UploadFinished()
        {
            if (ProgressBar.Dispatcher.CheckAccess())
            {
                ProgressBar.Value = 100;
                if (_HashAnzeige != null)
                {
                    // Shown modally on the UI thread, so a transfer thread that came in through
                    // Dispatcher.Invoke waits until the user closes it.
                    _HashAnzeige.Showdialog();
                    if (_HashAnzeige.DialogResult == true)
                    {

                        try
                        {
                            // If the unlock fails, the outer catch shows the failure text and
                            // _DialogResult keeps its earlier value. A failed refresh is ignored,
                            // so a completed unlock still counts as success.
                            _UsbTransfer.ConnectedDevice.UnlockProject();
                            try
                            {
                                _UsbTransfer.ConnectedDevice.Refresh();
                            }
                            catch (Exception)
                            {
                            }
                            TextBoxBottom.Text = Messages.Global.Get(MessageIds.UploadSuccessful);
                            _DialogResult = true;
                        }
                        catch (Exception)
                        {
                            TextBoxBottom.Text = Messages.Global.Get(MessageIds.ProjectUploadFailed);

                        }



                    }
                    else
                    {
                        // Any hash dialog result other than true, including null, takes this
                        // branch.
                        TextBoxBottom.Text = Messages.Global.Get(MessageIds.UploadNotSuccessful);
                        // Ist für dieses projekt nicht freigegeben\n

                        // Lösche Projekt bzw. setze Geber/Anzeige auf die Werkseinstellungen zurück
                        eraseUserAreaOfEachCpu(_UsbTransfer.ConnectedDevice);
                        _DialogResult = false;

                    }
                }
                else
                {
                    TextBoxBottom.Text = Messages.Global.Get(MessageIds.UploadSuccessful);
                    _DialogResult = true;
                    try
                    {
                        _UsbTransfer.ConnectedDevice.Refresh();
                    }
                    catch (Exception)
                    {
                    }
                }
                // OK is enabled in every branch, failure branches included, so the user can always
                // leave the window.
                ButtonOK.IsEnabled = true;

                if (_closeOnSuccess)
                    Close();

            }
            else
            {
                ProgressBar.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                     new UsbTransfer.DelegateUploadFinished(
                         handler_UsbTransfer_UploadFinished));
            }
        }

        /// <summary>
        /// The hash check stopped the communication, so each CPU is selected before its user area
        /// is erased, as UsbTransfer.eraseUserArea does.
        /// </summary>
        internal static void eraseUserAreaOfEachCpu(IConnectedDevice device)
        {
            // For each of the two CPUs, a null return from StartCortexCommunication is treated as
            // success and that CPU's user area is erased; otherwise that CPU is skipped.
            // Communication is stopped once after both.
            foreach (CPU cpu in new[] { CPU.One, CPU.Two })
            {
                if (device.StartCortexCommunication(cpu) == null)
                    device.EraseUserArea();
            }
            device.StopCortexCommunication();
        }

        /// <summary>
        /// Resets the bar, records false, closes the window, then throws the current _cancelError
        /// on the UI thread. A null or empty error array leaves Inner unchanged.
        /// </summary>
        private void handler_UsbTransfer_Cancelled(Error[] errors)
        {

            if (ProgressBar.Dispatcher.CheckAccess())
            {
                ProgressBar.Value = 0;
                _DialogResult = false;

                // The window is closed before the throw. When this runs through Dispatcher.Invoke
                // from another thread, the exception is rethrown to that caller.
                Close();
                if (errors != null && errors.Length > 0)
                    _cancelError.Inner = errors[0];
                throw new FE_ErrorException(_cancelError);
            }
            else
            {
                ProgressBar.Dispatcher.Invoke(
                    System.Windows.Threading.DispatcherPriority.Normal,
                    new UsbTransfer.DelegateTransferCancelled(handler_UsbTransfer_Cancelled), errors);
            }
        }

        /// <summary>
        /// Only the first message id is shown. A null or empty array updates the bar but leaves the
        /// top text as it was.
        /// </summary>
        private void handler_UsbTransfer_ProgressChanged(int progressPercentage, string[] messageIds)
        {
            if (this.Dispatcher.CheckAccess())
            {
                ProgressBar.Value = progressPercentage;
                if (messageIds != null && messageIds.Length > 0)
                    TextBoxTop.Text = Messages.Global.Get(messageIds[0]);
            }
            else
            {
                this.Dispatcher.Invoke(new UsbTransfer.DelegateUsbProgressChanged(
                    handler_UsbTransfer_ProgressChanged), new object[] { progressPercentage, messageIds });
            }
        }


        /// <summary>
        /// Passes refurbish unchanged to UsbTransfer. The erase-finished handler reports completion
        /// and the cancel handler reports failure.
        /// </summary>
        public void EraseUserArea(bool refurbish)

        {
            _cancelError = new Error(_ErrorConfig, 1, 2);
            _UsbTransfer.EraseUserDataAsync(refurbish);
        }

        /// <summary>
        /// Bundles the file name and device manager into the single object makeAsync takes.
        /// </summary>
        private class makeData
        {
            public string file;

            public IConnectedDeviceManager dev;
        }

        /// <summary>
        /// Runs makeAsync on a Task so the window stays responsive. Progress is reported through
        /// handler_Make_ProgressChanged rather than the UsbTransfer handlers.
        /// </summary>
        public void MakeDevice(string fileName, IConnectedDeviceManager devMgr)
        {
            _cancelError = new Error(_ErrorConfig, 1, 3);

            Task thread = new Task(() => makeAsync(new makeData { file = fileName, dev = devMgr }));
            // The continuation runs only when the task faults; it hands the task to the dispatcher,
            // which rethrows the task's AggregateException on the UI thread.
            thread.ContinueWith(t => Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                new Action<object>(exceptionHandling), t), TaskContinuationOptions.OnlyOnFaulted);
            // Started only after the fault continuation is attached.
            thread.Start();
        }

        /// <summary>
        /// Enables OK so the window can be dismissed. It then rethrows on the UI thread: the task's
        /// AggregateException, or an InvalidOperationException when the argument is not a task
        /// carrying an exception.
        /// </summary>
        private void exceptionHandling(object error)
        {
            ButtonOK.IsEnabled = true;
            Task threaddata = error as Task;
            if (threaddata != null
                && threaddata.Exception != null)
            {
                throw threaddata.Exception;
            }
            throw new InvalidOperationException("Device operation failed");
        }


        /// <summary>
        /// Runs synchronously on the UI thread through Invoke. Only a value of exactly 100 enables
        /// OK; every other value just updates the bar and text.
        /// </summary>
        private void handler_Make_ProgressChanged(int progressPercentage, string message)
        {
            if (this.Dispatcher.CheckAccess())
            {
                if (progressPercentage == 100)
                {
                    ButtonOK.IsEnabled = true;

                }


                ProgressBar.Value = progressPercentage;
                TextBoxTop.Text = message;
            }
            else
            {
                this.Dispatcher.Invoke(new Action<int, string>(
                    handler_Make_ProgressChanged), new object[] { progressPercentage, message });
            }
        }

        /// <summary>
        /// Requires exactly one attached device. If the container has display data, it switches to
        /// the display bootloader and flashes it with batchisp. It then waits for the main device
        /// and uploads firmware and modules in two steps, polling flags that transfer events set.
        /// </summary>
        private void makeAsync(object data)
        {
            makeData f = data as makeData;
            string file = f.file;
            IConnectedDeviceManager dev = f.dev;

            // Devices matching this fixed vendor and product id pair are counted separately from
            // the devices the manager already lists.
            var avrDevices = LibUsbDotNet.UsbDevice.AllDevices.FindAll(usbDevice => (usbDevice.Vid == 0x3eb && usbDevice.Pid == 0x2ff8));
            var cdevices = dev.ConnectedDevices;


            // One manager device and no matching USB device gives 1 and continues. None of either
            // reports no device, and one of each gives 2 and stops.
            if (avrDevices.Count + cdevices.Count() != 1)
            {
                string message = (avrDevices.Count + cdevices.Count() == 0 ? "No Device Connected" : "More than one device found");
                handler_Make_ProgressChanged(0, message);
                return;
            }


            // MakeDeviceUpload exposes the display flash data, the optional EEPROM data and the
            // firmware modules of the opened container.
            MakeDeviceUpload d = new MakeDeviceUpload(Cyvofen.Core.FileContainer.FileContainer.Open(file));
            int progress = 0;


            if (d.Data.DisplayBinData != null)
            {

                //make Display AVR device
                if (cdevices.Count() == 1)
                    cdevices[0].AvrBootloader();
                //wait max 10 seconds for atmel device to come online
       

                bool avrdevice_online = false;
                bool timeout = false;
                handler_Make_ProgressChanged(progress, "Waiting for Display CPU");
                // A one-shot timer sets timeout after 10000 ms while the loop polls every 100 ms,
                // so the wait lasts at most about ten seconds.
                using (var t = new Timer(delegate
                {
                    timeout = true;
                }, null, 10000, Timeout.Infinite))
                {
                    while (!timeout)
                    {
                        if (LibUsbDotNet.UsbDevice.AllDevices.FindAll(usbDevice => (usbDevice.Vid == 0x3eb && usbDevice.Pid == 0x2ff8)).Count != 0)
                        {
                            avrdevice_online = true;
                            break;
                        }
                        else
                            Thread.Sleep(100);
                    }

                }

                progress = 5;
                if (avrdevice_online)
                {
                    handler_Make_ProgressChanged(progress, "Atmel Device connected, flashing");

                    //flash avr device
                    string tempDir = Tools.UserDataFolderByVersion(System.Reflection.Assembly.GetExecutingAssembly()) + @"dFlTemp\";
                    // Both hex files are written to this version-specific temp folder, and the
                    // whole folder is deleted after flashing.
                    Tools.CheckDir(tempDir);
                    string tempDisplayFile = tempDir + @"d.hex";
                    FileStream stream = System.IO.File.Create(tempDisplayFile);
                    d.Data.DisplayBinData.CopyTo(stream);
                    stream.Close();
                    // The source streams are closed once their contents are copied to disk.
                    d.Data.DisplayBinData.Close();

                    System.Diagnostics.Process batchispproc;

                    if (d.Data.DisplayBinEeprom != null)
                    {

                        string tempDisplayEepromFile = tempDir + @"e.hex";
                        FileStream stream2 = System.IO.File.Create(tempDisplayEepromFile);
                        d.Data.DisplayBinEeprom.CopyTo(stream2);
                        stream2.Close();
                        d.Data.DisplayBinEeprom.Close();

                        // With EEPROM data, one call erases, then programs and verifies the EEPROM
                        // and the flash. CMD's /C closes the console when the call ends.
                        string batchisp = @"/C batchisp -device at90usb162 -hardware usb -operation ERASE F MEMORY eeprom LOADBUFFER """ + tempDisplayEepromFile + @""" PROGRAM VERIFY MEMORY FLASH LOADBUFFER """ + tempDisplayFile + @""" PROGRAM VERIFY";

                        batchispproc = System.Diagnostics.Process.Start("CMD.exe", batchisp);
                        while (!batchispproc.HasExited)
                        {
                            Thread.Sleep(100);
                        }



                        // On success a second call starts the application. On failure the whole
                        // command reruns under /k with the start-reset step appended, keeping the
                        // console open. The last process started supplies the exit code checked
                        // below.
                        if (batchispproc.ExitCode == 0)
                        {
                            batchispproc = System.Diagnostics.Process.Start("CMD.exe", @"/C batchisp -device at90usb162 -hardware usb -operation START RESET 0");
                            while (!batchispproc.HasExited)
                            {
                                Thread.Sleep(100);
                            }

                        }
                        else
                        {
                            batchisp = @"/k batchisp -device at90usb162 -hardware usb -operation ERASE F MEMORY eeprom LOADBUFFER """ + tempDisplayEepromFile + @""" PROGRAM VERIFY MEMORY FLASH LOADBUFFER """ + tempDisplayFile + @""" PROGRAM VERIFY START RESET 0";

                            batchispproc = System.Diagnostics.Process.Start("CMD.exe", batchisp);
                            while (!batchispproc.HasExited)
                            {
                                Thread.Sleep(100);
                            }
                        }
                    }
                    else
                    {
                        // Without EEPROM data, only the flash is erased, programmed and verified.
                        string batchisp = @"/C batchisp -device at90usb162 -hardware usb -operation ERASE F LOADBUFFER """ + tempDisplayFile + @""" PROGRAM VERIFY";

                        batchispproc = System.Diagnostics.Process.Start("CMD.exe", batchisp);
                        while (!batchispproc.HasExited)
                        {
                            Thread.Sleep(100);
                        }

                        if (batchispproc.ExitCode == 0)
                        {
                            batchispproc = System.Diagnostics.Process.Start("CMD.exe", @"/C batchisp -device at90usb162 -hardware usb -operation START RESET 0");
                            while (!batchispproc.HasExited)
                            {
                                Thread.Sleep(100);
                            }

                        }
                        else
                        {
                            batchisp = @"/k batchisp -device at90usb162 -hardware usb -operation ERASE F LOADBUFFER """ + tempDisplayFile + @""" PROGRAM VERIFY START RESET 0";

                            batchispproc = System.Diagnostics.Process.Start("CMD.exe", batchisp);
                            while (!batchispproc.HasExited)
                            {
                                Thread.Sleep(100);
                            }
                        }
                    }


                  



                    // The temp folder is removed before the exit code is checked, so it is deleted
                    // on both success and failure.
                    Directory.Delete(tempDir, true);
                    // An exit code of 0 from the last process moves the base progress to 9;
                    // anything else stops the make.
                    if (batchispproc != null && batchispproc.ExitCode == 0)
                    {
                        progress = 9;
                    }
                    else
                    {
                        handler_Make_ProgressChanged(progress, "Atmel Device flashing failed");
                        return;
                    }
                }
                else
                {
                    handler_Make_ProgressChanged(0, "Failed to connect to Atmel bootloader");
                    return;
                }
            }
            else if (avrDevices.Count() == 1)
            {
                handler_Make_ProgressChanged(0, "Only Atmel Device found, but no display firmware");
                return;
            }



            // Reached after display flashing, or when there was no display data and the single
            // device was a manager device.
            handler_Make_ProgressChanged(progress, "Waiting for cyvofen device");
            //flash studio device
            //wait for usb connection 
            IConnectedDevice newdev = null;
            bool timeoutFW = false;
            // Same ten-second polling wait; the first device the manager lists is taken.
            using (var fwTimer = new Timer(delegate
            {
                timeoutFW = true;
            }, null, 10000, Timeout.Infinite))
            {
                while (!timeoutFW)
                {
                    if (dev.ConnectedDevices.Count() != 0)
                    {
                        newdev = dev.ConnectedDevices[0];
                        break;
                    }
                    else
                        Thread.Sleep(100);
                }

            }


            if (newdev != null)
            {
                // Checked only after a device was found, so a missing device is reported first.
                if (d.Data.FirmwareModules == null || d.Data.FirmwareModules.Count() == 0)
                {
                    handler_Make_ProgressChanged(0, "No firmware modules found, flashing failed");
                    return;
                }


                progress = 10;
                handler_Make_ProgressChanged(progress, "cyvofen device found, flashing firmware");

                // A separate UsbTransfer, not _UsbTransfer. Its events set the local flags that
                // the polling loops below read.
                UsbTransfer transfer = new UsbTransfer(newdev);
                bool finished = false;
                bool success = false;
                transfer.EventUsbProgressChanged += new UsbTransfer.DelegateUsbProgressChanged(delegate(int progressPercentage, string[] messageIds)
                {
                    // Transfer percentages are halved and added to the current base, capped at 99
                    // so only the final step reaches 100 and enables OK. At base 10, 80 percent
                    // gives 10+40 = 50; at base 60, 100 percent gives 110 and is capped to 99.
                    int addProgress = progressPercentage / 2;
                    handler_Make_ProgressChanged(progress + addProgress >= 100 ? 99 : progress + addProgress, "flashing");
                });

                // Sets finished so the wait loop ends, then passes the errors to the window's
                // cancel handler, which closes the window and throws MakeDevice's cancel error.
                transfer.EventTransferCancelled += new UsbTransfer.DelegateTransferCancelled(delegate(Error[] errors){
                        finished = true;
                        handler_UsbTransfer_Cancelled(errors);
                    });
                transfer.EventUploadFinished += new UsbTransfer.DelegateUploadFinished(delegate()
                {
                    success = true;
                    finished = true;
                });

                // The first step uploads only the firmware modules; the second step passes the
                // whole container data.
                var uploadData = new UsbTransferData.UploadData
                {
                    Modules = d.Data.FirmwareModules
                };


                transfer.UploadFirmwareAsync(uploadData);
                //wait till flash is finished
                while (!finished) { Thread.Sleep(100); };
                if (success)
                {
                    // The progress lambda captures this variable, so second-step percentages are
                    // added to 60.
                    progress = 60;
                    handler_Make_ProgressChanged(progress, "flashing firmware ok, flashing os");
                    // Both flags are reset before the second upload, so the loop waits for that
                    // upload's own events.
                    success = finished = false;

                    Thread.Sleep(100);
                    transfer.UploadModulesAsync(d.Data);
                    //wait till flash is finished
                    while (!finished)
                    {
                        Thread.Sleep(100);
                    }
                    ;
                    if (success)
                    {
                        handler_Make_ProgressChanged(100, "flashing os ok, done");
                        // The project is unlocked and USB refreshed only after both steps succeed.
                        newdev.UnlockProject();
                        newdev.RefreshUsb();
                        return;
                    }
                    else
                    {
                        handler_Make_ProgressChanged(0, "flashing os failed");
                        return;
                    }
                }
                else
                {
                    handler_Make_ProgressChanged(0, "flashing firmware failed");
                    return;
                }
            }
            else
            {
                handler_Make_ProgressChanged(0, "Failed to find cyvofen dev");
                return;
            }
        }




        /// <summary>
        /// Completion goes through the same upload-finished handler as project uploads. That
        /// handler reads _HashAnzeige as last set by UploadProject.
        /// </summary>
        public void UploadFirmware(string fileName)
        {
            _cancelError = new Error(_ErrorConfig, 1, 4);

            FirmwareUpload upload = new FirmwareUpload(Core.FileContainer.FileContainer.Open(fileName));
            _UsbTransfer.UploadFirmwareAsync(upload.UploadDataFirmware);
        }


        /// <summary>
        /// Uploads the system modules read from the container. Completion is reported by the
        /// upload-finished handler.
        /// </summary>
        public void UploadSystem(string fileName)
        {

            _cancelError = new Error(_ErrorConfig, 1, 5);

            //upload files 
            TextBoxTop.Text = Messages.Global.Get(MessageIds.BeginSystemUpload);
            SystemUpload upload = new SystemUpload(Core.FileContainer.FileContainer.Open(fileName));
            _UsbTransfer.UploadModulesAsync(upload.UploadDataSystem);
        }


        /// <summary>
        /// The list must be non-empty and hold no module numbered below 100. A list numbered 100
        /// and 250 passes; 99 and 150 throws before anything is sent.
        /// </summary>
        public void UploadProject(List<IModul> uploadList, IHashAnzeige hashAnzeige)
        {
            _cancelError = new Error(_ErrorConfig, 1, 6);

            // upload files 
            TextBoxTop.Text = Messages.Global.Get(MessageIds.BeginProjectUpload);

            if (uploadList == null || uploadList.Count == 0)
                throw new FE_ErrorException(new Error(_ErrorConfig, 1, 2));

            if (uploadList.Any(module => (module as IModul).ModulNumber < 100))
                throw new FE_ErrorException(new Error(_ErrorConfig, 2, 2));


            // Stored before the upload starts, so the finished handler sees it.
            _HashAnzeige = hashAnzeige;


            var uploadData = new UsbTransferData.UploadData
                {
                    Modules = uploadList.ToArray()
                };

            _UsbTransfer.UploadModulesAsync(uploadData);
        }


        /// <summary>
        /// Keeps the window open after success until OK is pressed.
        /// </summary>
        public virtual void DownloadProject()
        {
            DownloadProject(false);
        }

        /// <summary>
        /// With closeOnSuccess true, the download handler sets DialogResult to true and closes once
        /// subscribers have the module lists.
        /// </summary>
        public virtual void DownloadProject(bool closeOnSuccess)
        {
            _cancelError = new Error(_ErrorConfig, 1, 7);
            _closeOnSuccess = closeOnSuccess;

            TextBoxTop.Text = Messages.Global.Get(MessageIds.BeginProjectDownload);
            _UsbTransfer.DownloadUserModulesAsync();
        }

        /// <summary>
        /// Downloads a single module by number; the result arrives through the same
        /// download-finished handler and event as a project download.
        /// </summary>
        public void DownloadModul(uint modulNr)
        {
            _cancelError = new Error(_ErrorConfig, 1, 8);

            TextBoxTop.Text = Messages.Global.Get(MessageIds.BeginModuleDownload);
            _UsbTransfer.DownloadUserModuleAsync(modulNr);
        }

        /// <summary>
        /// A second call finds the field null and does nothing more.
        /// </summary>
        public void Dispose()
        {
            if (_UsbTransfer != null)
                _UsbTransfer.Dispose();
            _UsbTransfer = null;
        }

        /// <summary>
        /// Explicit interface implementation that forwards to Window.ShowDialog, which blocks until
        /// the window closes and returns its DialogResult.
        /// </summary>
        bool? IUsbTransferProgressGui.ShowDialog()
        {
            return ShowDialog();
        }

    }
}
