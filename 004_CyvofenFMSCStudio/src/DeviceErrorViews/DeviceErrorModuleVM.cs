namespace Cyvofen.FMSCStudio.DeviceErrorViews
{
	using System;
	using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
	using System.IO;
	using System.Linq;
	using System.Windows;
	using System.Windows.Forms;
    using System.Windows.Input;

	using NUnit.Framework;

	using Cyvofen.Fmsc.Communication;
	using Cyvofen.Core.Errorhandling;
	using Cyvofen.Core.Message;
    using Cyvofen.Core.WPF_Binding;
    using Cyvofen.Core.Interfaces;
    using Cyvofen.Core.Binary;
    using Cyvofen.Core.Wrappers;
    using Cyvofen.FMSCStudio;
    using Cyvofen.FMSCStudio.HelpView;
    using Cyvofen.FMSCStudio.PrjFolder;
    using kID = Cyvofen.Fmsc.kID;

    //DeviceErrorModuleVM
    public class DeviceErrorModuleVM : IDeviceErrorModuleVM, IDisposable
    {
        #region private und protected attribute
        /// <summary>
        /// Required by the constructor and never replaced, so every later call on the device
        /// assumes a non-null instance.
        /// </summary>
        protected IConnectedDevice Device;                  // Instanz auf das verwendete USB-Device
        protected iMessages _Msg;
        private IDialogService _DialogService;              // Instanz auf den Dialog-Manager
        private IFileStreamWrap _FileStreamWrap;            // Instanz auf das zu verwendete FileStream-Wrapper
        /// <summary>
        /// Class ID 224 goes into every Error built here. The constructor tests assert this value,
        /// so changing it breaks them.
        /// </summary>
        private ErrorConfig _EC = new ErrorConfig(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml"), "FMSCStudio", 224);      //Errorhandling
        private TwoWayBindingValue<string> _Message;         // liest aus welches Meldungentext im Property Message steht
        private ObservableCollection<DeviceErrorEntryView> _ErrorEntries;
        private TwoWayBindingValue<string> _BusError;
        protected ICommand _RefreshErrorData;
        private ICommand _ExportErrorData;
        private ICommand _OpenHelp;
        /// <summary>
        /// Starts as true and only the disconnect handler clears it. Nothing sets it back, so after
        /// one disconnect Refresh stays disabled for the life of this instance.
        /// </summary>
        private bool _DevicePresent = true;                      //flag ist das Device schon weg
        #endregion

        #region DeviceErrorModuleVM
        //Konstruktor
        public DeviceErrorModuleVM(IConnectedDevice device, iMessages msg, IDialogService dialogService, IFileStreamWrap fileStreamWrap)
        {
            // The four null checks all use method ID 1 with error IDs 1 to 4 in parameter order.
            // The tests check the exact triple (224, 1, n), so keep the numbering when adding or
            // reordering parameters.
            if (device == null)
            {
                uint MethodID = 1;
                throw new FE_ErrorException(new Error(_EC, 1, MethodID));
            }
            if (msg == null)
            {
                uint MethodID = 1;
                throw new FE_ErrorException(new Error(_EC, 2, MethodID));
            }
            if (dialogService == null)
            {
                uint MethodID = 1;
                throw new FE_ErrorException(new Error(_EC, 3, MethodID));
            }
            if (fileStreamWrap == null)
            {
                uint MethodID = 1;
                throw new FE_ErrorException(new Error(_EC, 4, MethodID));
            }

            Device = device;
            _Msg = msg;
            _DialogService = dialogService;
            _FileStreamWrap = fileStreamWrap;
            _Message = new TwoWayBindingValue<string>();
            _ErrorEntries = new ObservableCollection<DeviceErrorEntryView>();
            _BusError = new TwoWayBindingValue<string>();
            // Each RelayCommand pairs an action with a predicate. WPF re-evaluates the predicates
            // only when CommandManager is asked to requery, which is why the methods below call
            // InvalidateRequerySuggested after changing state.
            _ExportErrorData = new RelayCommand(x => exportErrorsToCsv(), x => canExport());
            _OpenHelp = new RelayCommand(x => openHelp(), x => canOpenHelp());
            //anonyme Funktion um die Arbeitsfunktionen aufzurufen 
            _RefreshErrorData = new RelayCommand(p => getErrorData(), p => canRefresh());

            // This handler keeps the device holding a reference to this view model until Dispose,
            // which the window calls when it is closed.
            Device.EventUsbDeviceDisconnected += new ConnectedDevice.DelegateUsbDeviceDisconnected(device_EventUsbDeviceDisconnected);
        }
        
        //Destruktor
        ~DeviceErrorModuleVM()
        {
            // Device can still be null here because the constructor may have thrown before
            // assigning it.
            if (Device != null)
            {
                Device.EventUsbDeviceDisconnected -= device_EventUsbDeviceDisconnected;
            }
        }

        /// <summary>
        /// Releases the device's handlers, so the device no longer keeps this view model alive.
        /// </summary>
        public virtual void Dispose()
        {
            Device.EventUsbDeviceDisconnected -= device_EventUsbDeviceDisconnected;
        }
        #endregion

        #region Properties
        //String-Eigenschaft einer Meldung
        public TwoWayBindingValue<string> Message { get { return _Message; } }
        
        //Eigenschaft für die Liste von Entries-Views
        public ObservableCollection<DeviceErrorEntryView> ErrorEntries { get { return _ErrorEntries; } }

        //String-Eigenschaft der Meldung für einen Busfehler
        public TwoWayBindingValue<string> BusError { get { return _BusError; } }

        //Eigenschaft der Refresh-Command
        public ICommand RefreshErrorData { get { return _RefreshErrorData; } }

        //Eigenschaft um die Moeglichkeit zu haben die ErrorEntries zu Exportieren
        public ICommand ExportErrorData { get { return _ExportErrorData; } }

        //Eigenschaft um einen Aufruf der Help zu starten
        public ICommand OpenHelp { get { return _OpenHelp; } }
        #endregion

        #region private and protected methodes
        /// <summary>
        /// Setzt das flag DevicePresent auf false denn das Devise ist abgeschaltet
        /// </summary>
        private void device_EventUsbDeviceDisconnected()
        {
            // Disabling Refresh alone is not enough. The button only greys out once WPF requeries
            // canRefresh.
            _DevicePresent = false;

            // Mitteilung von WPF - Zustand einer RelayComand ändert sich evt.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Liefert true wenn die Anzahl ErrorEntries groesser als 0
        /// </summary>
        private bool canExport()
        {
            // Export is enabled exactly when the list holds at least one entry, so it becomes
            // available again after each refresh that adds entries.
            if (_ErrorEntries.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Liefert true damit kann der Button aktiviert werden
        /// </summary>
        private bool canOpenHelp()
        {
            return true;
        }

        /// <summary>
        /// Abfrage ob der Button Refresh aktiviert werden kann
        /// </summary>
        private bool canRefresh()
        {
	        // Refresh depends only on the presence flag, not on the number of entries or on the
	        // outcome of an earlier download.
	        return _DevicePresent;
        }

        /// <summary>
        /// Funktion zum Einfuellen der Daten eines Errormoduls in eine Collection
        /// </summary>
        /// <param name="errorModule">Interface-Instanz auf das Parameter Errormodul </param>
        protected void fillEntries(IErrorModule errorModule)
        {
            //wenn das Module nicht Null ist verarbeite es
            if (errorModule != null)
            {
                //Ausgabe der Meldung wie die Einträge anzeigen
                if (errorModule.ErrorEntries.Count() == 0)
                {
                    // Only the empty case differs here. The collection still receives no items
                    // because the loop below runs zero times.
                    string Id = "Cyvofen_Id_Gui_DeviceErrorModuleVM_NoErrorEntriesAvailable";
                    _Message.Value = _Msg.Get(Id);
                }
                else
                {
                    // This overrides the message getErrorData has already set for the same case.
                    // The tests expect the text for this ID to be the final value of Message.
                    string Id = "Cyvofen_Id_Gui_DeviceErrorModuleVM_ErrorHistoryIsAvailable";
                    _Message.Value = _Msg.Get(Id);
                }

                //Entries-Text in die Collection übertragen
                for (int i = errorModule.ErrorEntries.Count(); i > 0; i--)
                {
                    // The loop runs from the last entry down to the first, so the newest stored
                    // entry appears at the top, assuming the module keeps entries in stored order.
                    // With 10 entries, indexes 9, 8, ..., 0 are added in that order.
                    DeviceErrorEntryVM EntryVM = new DeviceErrorEntryVM(errorModule.ErrorEntries[i - 1], _Msg);
                    DeviceErrorEntryView EntryView = new DeviceErrorEntryView(EntryVM, _Msg);
                    _ErrorEntries.Add(EntryView);
                }
            }
            else
            {
                // A null module counts the same as no module from the device. The text is the same
                // one getErrorData uses for its failure paths.
                string Id = "Cyvofen_Id_Gui_DeviceErrorModuleVM_NoErrorModuleFromDevice";
                _Message.Value = _Msg.Get(Id);
            }

            // Mitteilung von WPF - Zustand einer RelayComand ändert sich evt.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Funktion zum Datenholen vom Device
        /// </summary>
        protected virtual void getErrorData()
        {
            // Filled by GetModule through the out parameter. It is read only after checking both
            // the returned Error and null.
            IModul Mod;
            IErrorModule ErrorMod = null;                   //Errormodule das ausgewertet wird
            
            // The wait text shows until one of the branches below replaces it, and the old list is
            // cleared first. If every step fails, the list stays empty instead of showing stale
            // entries.
            _Message.Value = _Msg.Get("Cyvofen_Id_Gui_DeviceErrorModuleVM_WaitingForDeviceData");
            _ErrorEntries.Clear();
            // Any exception from the device calls ends here and only sets the failure message.
            // StopCortexCommunication and Refresh are then skipped, so after an exception the
            // communication is not stopped by this method.
            try
            {
                //Download von der CPU2 mit dem Errormodule
                if (Device.StartCortexCommunication(CPU.Two) == null)
                {
                    // Module number 105 is the error module, and the tests assert that this number
                    // was requested. A null Error means success, but the module can still be null,
                    // which is treated like a failure and leads on to CPU1.
                    if (Device.GetModule(105, out Mod) == null && Mod != null)
                    {
                        ErrorMod = new Cyvofen.Fmsc.Modules.ErrorModule(Mod.BinData);
                    }
                    else
                    {
                        _Message.Value = _Msg.Get("Cyvofen_Id_Gui_DeviceErrorModuleVM_NoErrorModuleFromDevice");
                    }
                }
                else
                {
                    // This failure text is only provisional. If CPU1 then delivers a module, the
                    // text is overwritten further down.
                    _Message.Value = _Msg.Get("Cyvofen_Id_Gui_DeviceErrorModuleVM_NoErrorModuleFromDevice");
                }

                //wenn von der CPU2 kein Errormodule kam, das Errormodule der CPU1 holen
                if (ErrorMod == null)
                {
                    // CPU1 is asked only when CPU2 gave no usable module. When CPU1 alone holds
                    // the module, the device sees Start and GetModule for CPU2, then again for
                    // CPU1, and Stop and Refresh follow while CPU1 is the active one.
                    if (Device.StartCortexCommunication(CPU.One) == null)
                    {
                        if (Device.GetModule(105, out Mod) == null && Mod != null)
                        {
                            ErrorMod = new Cyvofen.Fmsc.Modules.ErrorModule(Mod.BinData);
                        }
                        else
                        {
                            _Message.Value = _Msg.Get("Cyvofen_Id_Gui_DeviceErrorModuleVM_NoErrorModuleFromDevice");
                        }
                    }
                    else
                    {
                        _Message.Value = _Msg.Get("Cyvofen_Id_Gui_DeviceErrorModuleVM_NoErrorModuleFromDevice");
                    }                    
                }

                //wurde das Errormodule gefunden Ausgabe Message
                if (ErrorMod != null)
                {
                    // Set before the list is filled. fillEntries then replaces it with the "no
                    // entries" text if the module turns out to be empty.
                    _Message.Value = _Msg.Get("Cyvofen_Id_Gui_DeviceErrorModuleVM_ErrorHistoryIsAvailable");
                }

                //Speicher von STMAX freimachen
                Device.StopCortexCommunication();

                // Stop and Refresh run whether or not a module was found. The tests expect exactly
                // the order Start, GetModule, Stop, Refresh on the CPU that was asked last, and
                // the return value of Stop is not checked.
                Device.Refresh();

                //wenn die Daten von Device bzw es ist vom richtigen Type dann die Entries uebertragen
                if (ErrorMod != null)
                {
                    // Entries are filled only after communication is stopped, so building the list
                    // views does not happen while the device session is open.
                    fillEntries(ErrorMod);
                }
            }
            catch (Exception)
            {
                // Every exception is reduced to the same failure text. The caller cannot tell a
                // communication fault from an exception raised while parsing the module.
                string Id = "Cyvofen_Id_Gui_DeviceErrorModuleVM_NoErrorModuleFromDevice";
                _Message.Value = _Msg.Get(Id);
            }
        }

        /// <summary>
        /// Funktion zum Exportieren der Errorentries in eine CSV-Datei
        /// </summary>
        private void exportErrorsToCsv()
        {
            // The same guards as canExport, repeated here because Execute can be called directly
            // without the predicate having been checked.
            if (_DialogService == null || _FileStreamWrap == null || _ErrorEntries == null)
            {
                return;
            }
            if (_ErrorEntries.Count() == 0)
            {
                return;
            }
            
            // zeigt den Save-File-Dialog und liest den Dateinamen das FileInfo aus
            string Filename;
            // The dialog returns a nullable bool. Only an explicit true together with a file name
            // leads to writing. Cancel or closing the dialog yields false or null and writes
            // nothing.
            bool? Ret = _DialogService.ShowSaveFileDialog("CSV File|*.csv",null, out Filename);

            //erst prüfen ob der Datei-Dialog der Save-File-Dialog fehlerfrei ausgeführt wurde und ob auch alle Eingaben gesetzt sind
            if (Ret != null && Ret == true && Filename != null)
            {
                Stream MyStream = null;
                try
                {
                    // FileMode.Create overwrites an existing file of the same name without asking,
                    // beyond whatever the save dialog itself asks.
                    MyStream = _FileStreamWrap.Open(Filename, FileMode.Create, FileAccess.Write);
                }
                catch (Exception)
                {
                    // zeigt einen MessageBox an mit der fehlermeldung die Datei nicht geöffnet werden konnte.
                    _DialogService.ShowMessageBox(_Msg.Get(kID.kGUI_TEXTE.TextInput.ViewModels.DeviceHistory.Message_CannotOpenFileMsg), _Msg.Get(kID.kGUI_TEXTE.TextInput.ViewModels.DeviceHistory.Message_CannotOpenFileHead));
                    // If the file cannot be opened, no stream exists, so the method returns before
                    // the write block.
                    return;
                }
                try
                {
                    // Disposing the StreamWriter also disposes the underlying stream and flushes
                    // the written lines.
                    using (StreamWriter SW = new StreamWriter(MyStream))
                    {
                        string StrLine;
                        // A semicolon is the column separator, and there are five columns in a
                        // fixed order that the format string below must match.
                        string StrCaption = "DeviceNr;Error Code Display;Error Description;Internal Error1;Internal Error2";
                        SW.WriteLine(StrCaption);
                        foreach (DeviceErrorEntryView EntryView in _ErrorEntries)
                        {
                            // Each row reads from the entry view's DataContext, which fillEntries
                            // always sets to a DeviceErrorEntryVM. Adding views built any other
                            // way would yield null here.
                            DeviceErrorEntryVM EntryVM = EntryView.DataContext as DeviceErrorEntryVM;
                            // The field values are written as they are. A description that
                            // contains a semicolon or a line break changes the column layout of
                            // that row.
                            StrLine = string.Format("{0};{1};{2};{3};{4}", EntryVM.DeviceNr, EntryVM.ErrorCodeDisplay, EntryVM.ErrorDescription, EntryVM.InternalError1, EntryVM.InternalError2);
                            SW.WriteLine(StrLine);
                        }
                    }
                    MyStream.Close();
                }
                catch (Exception)
                {
                    // zeigt einen MessageBox an mit der fehlermeldung die Datei nicht geschrieben werden konnte
                    _DialogService.ShowMessageBox(_Msg.Get(kID.kGUI_TEXTE.TextInput.ViewModels.DeviceHistory.Message_CannotWriteFileMsg), _Msg.Get(kID.kGUI_TEXTE.TextInput.ViewModels.DeviceHistory.Message_CannotOpenFileHead));
                }
            }
        }

        /// <summary>
        /// Funktion um einen direkten Aufruf auf die Help-Seite zu machen
        /// </summary>
        private void openHelp()
        {
            // A new HelpManager is created on every call. The key "UsbDeviceErrors" chooses the
            // help page.
            HelpManager HelpManager = new HelpManager();
            HelpManager.ShowHelp("UsbDeviceErrors");
        }
        #endregion

        #region UnitTests
        /// <summary>
        /// The tests sit inside the class as a private nested fixture, so they can reach the
        /// protected and private members directly.
        /// </summary>
        [TestFixture]
        private class TestDeviceErrorModuleVM
        {
	        [Test]
	        public void Test_DeviceErrorModuleVM_Constructor_Parameter1()
	        {
		        bool Gefangen = false;

		        try
		        {
			        // A null device is checked first, so error ID 1 is expected even though the
			        // other arguments are valid.
			        new DeviceErrorModuleVM(null, new messageStub(), new DialogServiceStub(), new FileStreamWrapStub());
		        }

		        catch (Exception e)
		        {
			        Assert.IsInstanceOf<FE_ErrorException>(e, "Falscher Typ der Exception");
			        Assert.AreEqual((uint)224, ((FE_ErrorException)e).error.ClassID, "Falsche Class-ID gesetzt");
			        Assert.AreEqual((uint)1, ((FE_ErrorException)e).error.MethodID, "Falsche Method-ID gesetzt");
			        Assert.AreEqual((uint)1, ((FE_ErrorException)e).error.ErrorID, "Falsche Error-ID gesetzt");
			        Gefangen = true;
		        }

		        Assert.IsTrue(Gefangen, "FE_ErrorException erwartet: Null-Pointer auf Parameter-1");
	        }

	        [Test]
	        public void Test_DeviceErrorModuleVM_Constructor_Parameter2()
	        {
                // A real stub device is passed so that the first check passes and the null message
                // interface triggers error ID 2.
                ConnectedDeviceStub ConnectedDeviceStub = new ConnectedDeviceStub();

                bool Gefangen = false;

		        try
		        {
			        new DeviceErrorModuleVM(ConnectedDeviceStub, null, new DialogServiceStub(), new FileStreamWrapStub());
		        }

		        catch (Exception e)
		        {
			        Assert.IsInstanceOf<FE_ErrorException>(e, "Falscher Typ der Exception");
			        Assert.AreEqual((uint)224, ((FE_ErrorException)e).error.ClassID, "Falsche Class-ID gesetzt");
			        Assert.AreEqual((uint)1, ((FE_ErrorException)e).error.MethodID, "Falsche Method-ID gesetzt");
			        Assert.AreEqual((uint)2, ((FE_ErrorException)e).error.ErrorID, "Falsche Error-ID gesetzt");
			        Gefangen = true;
		        }

		        Assert.IsTrue(Gefangen, "FE_ErrorException erwartet: Null-Pointer auf Parameter-1");
	        }

            [Test]
            [RequiresSTA]
            public void Test_DeviceErrorModuleVM_Constructor()
            {
                // Ten generated entries make the expected count in the view model 10, whichever
                // CPU supplied them.
                List<byte> Daten = new List<byte>();
                //Errormodule mit 10 Entries erstellen
                Cyvofen.Fmsc.Modules.ErrorModule.ErrorModuleTest.SharedTest_CreateBinDataForErrorEntries(0, 10, Daten);

                //Das CP1500 Format erstellen mit dem EModule das dann weiter benutzt wird
                BinaryData Bin = new BinaryData(Daten);

                // Module number 105 and a CRC are added so that ErrorModule accepts the data in
                // the same form the device delivers.
                Bin.AddModuleNr(105);
                Bin.AddCRC();

                byte[] BinDaten = Bin.ToByteArray();

                //ErrorModul anlegen mit den vorher erzeugten Daten
                IErrorModule ErrorModul = new Cyvofen.Fmsc.Modules.ErrorModule(BinDaten);

                //ConnectedDevice anlegen
                ConnectedDeviceStub CDStub = new ConnectedDeviceStub();

                //ConnectedDevice Download vorgabe beided CPUgeben
                CDStub.Test_ModuleCPU1 = (IModul)ErrorModul;

                //MessageBus anlegen
                messageStub MessageStub = new messageStub();

                //SetUp1 Message zuordnen
                MessageStub.IdAndMsgPairs.Add(
                    new System.Collections.Generic.KeyValuePair<string, string>("Cyvofen_Id_Gui_DeviceErrorModuleVM_ErrorHistoryIsAvailable", "TestText1"));

                //ErrorModuleVM anlegen
                DeviceErrorModuleVM EMVM = new DeviceErrorModuleVM(CDStub, MessageStub, new DialogServiceStub(), new FileStreamWrapStub());

                //Download anschmeissen
                EMVM.RefreshErrorData.Execute(null);

                //Modul 105=ErrorModul
                Assert.AreEqual(CDStub.Nr, (uint)105, "Falsches Modul downloaded");

                //Anzahl Aufrufe
                Assert.AreEqual(CDStub.OrderList1.Count, 4, "Falsche Anzahl Aufrufe");

                //Reihenfolge
                Assert.AreEqual(CDStub.OrderList1[0], "StartCortexCommunication", "Falsche Aufrufreifenfolge");
                // CPU2 is asked first and has no module here, so the stub records that CPU1 was
                // the CPU used last. CPU2's calls go to OrderList2, which is why OrderList1 holds
                // exactly 4 entries.
                Assert.AreEqual(CDStub.AktuelleCPU, CPU.One, "Modul von der falschen CPU geladen");

                //Reihenfolge
                Assert.AreEqual(CDStub.OrderList1[1], "GetModule", "Falsche Aufrufreifenfolge");

                //Reihenfolge
                Assert.AreEqual(CDStub.OrderList1[2], "StopCortexCommunication", "Falsche Aufrufreifenfolge");

                //Reihenfolge
                Assert.AreEqual(CDStub.OrderList1[3], "Refresh", "Falsche Aufrufreifenfolge");

                //Anzahl Aufrufe von GetModule
                Assert.AreEqual(CDStub.CountGetModuleCalled1, 1, "Download Vorgang wurde nicht genau einmal aufgerufen");

                //Anzahl Einträge im Errormodule und Anzahl der IErrorEntryView müssen gleich sein
                Assert.AreEqual(ErrorModul.ErrorEntries.Count(), EMVM.ErrorEntries.Count(), "Anzahl Einträge nicht gleich");

                //wurde die Id abgefragt
                Assert.IsTrue(MessageStub.AbgefragteMsgIds.Contains("Cyvofen_Id_Gui_DeviceErrorModuleVM_ErrorHistoryIsAvailable"), "Id nicht abgefragt");

                //Richtige Message in Message.Value
                Assert.AreEqual("TestText1", EMVM.Message.Value, "Falsche Message gesetzt");
            }

            [Test]
            [RequiresSTA]
            public void Test_DeviceErrorModuleVM_Constructor_CPU2()
            {
                List<byte> Daten = new List<byte>();
                //Errormodule mit 10 Entries erstellen
                Cyvofen.Fmsc.Modules.ErrorModule.ErrorModuleTest.SharedTest_CreateBinDataForErrorEntries(0, 10, Daten);

                //Das CP1500 Format erstellen mit dem EModule das dann weiter benutzt wird
                BinaryData Bin = new BinaryData(Daten);

                Bin.AddModuleNr(105);
                Bin.AddCRC();

                byte[] BinDaten = Bin.ToByteArray();

                //ErrorModul anlegen mit den vorher erzeugten Daten
                IErrorModule ErrorModul = new Cyvofen.Fmsc.Modules.ErrorModule(BinDaten);

                //ConnectedDevice anlegen
                ConnectedDeviceStub CDStub = new ConnectedDeviceStub();

                //ConnectedDevice Download vorgabe beided CPUgeben
                CDStub.Test_ModuleCPU1 = null;
                // CPU2 delivers the module at once, so CPU1 is never started and all four calls
                // land in OrderList2.
                CDStub.Test_ModuleCPU2 = (IModul)ErrorModul;

                //MessageBus anlegen
                messageStub MessageStub = new messageStub();

                //SetUp1 Message zuordnen
                MessageStub.IdAndMsgPairs.Add(
                    new System.Collections.Generic.KeyValuePair<string, string>("Cyvofen_Id_Gui_DeviceErrorModuleVM_ErrorHistoryIsAvailable", "TestText1"));

                //ErrorModuleVM anlegen
                DeviceErrorModuleVM EMVM = new DeviceErrorModuleVM(CDStub, MessageStub, new DialogServiceStub(), new FileStreamWrapStub());

                //Download anschmeissen
                EMVM.RefreshErrorData.Execute(null);

                //Modul 105=ErrorModul
                Assert.AreEqual(CDStub.Nr, (uint)105, "Falsches Modul downloaded");

                //Anzahl Aufrufe
                Assert.AreEqual(4, CDStub.OrderList2.Count, "Falsche Anzahl Aufrufe");

                //Reihenfolge
                Assert.AreEqual(CDStub.OrderList2[0], "StartCortexCommunication", "Falsche Aufrufreifenfolge");
                // The active CPU stays CPU2 because the fallback was not needed.
                Assert.AreEqual(CDStub.AktuelleCPU, CPU.Two, "Modul von der falschen CPU geladen");

                //Reihenfolge
                Assert.AreEqual(CDStub.OrderList2[1], "GetModule", "Falsche Aufrufreifenfolge");

                //Reihenfolge
                Assert.AreEqual(CDStub.OrderList2[2], "StopCortexCommunication", "Falsche Aufrufreifenfolge");

                //Reihenfolge
                Assert.AreEqual(CDStub.OrderList2[3], "Refresh", "Falsche Aufrufreifenfolge");

                //Anzahl Aufrufe von GetModule
                Assert.AreEqual(CDStub.CountGetModuleCalled2, 1, "Download Vorgang wurde nicht genau einmal aufgerufen");

                //Anzahl Einträge im Errormodule und Anzahl der IErrorEntryView müssen gleich sein
                Assert.AreEqual(ErrorModul.ErrorEntries.Count(), EMVM.ErrorEntries.Count(), "Anzahl Einträge nicht gleich");

                //wurde die Id abgefragt
                Assert.IsTrue(MessageStub.AbgefragteMsgIds.Contains("Cyvofen_Id_Gui_DeviceErrorModuleVM_ErrorHistoryIsAvailable"), "Id nicht abgefragt");

                //Richtige Message in Message.Value
                Assert.AreEqual("TestText1", EMVM.Message.Value, "Falsche Message gesetzt");
            }

            [Test]
            [RequiresSTA]
            public void Test_DeviceErrorModuleVM_Constructor_ValidErrorModule_CPU1()
            {
                // This checks only the messages and entry count for a CPU1 module, not the call
                // order.
                List<Byte> Daten = new List<Byte>();
                //Errormodule mit 10 Entries erstellen
                Cyvofen.Fmsc.Modules.ErrorModule.ErrorModuleTest.SharedTest_CreateBinDataForErrorEntries(0, 10, Daten);

                //Das CP1500 Format erstellen mit dem EModule das dann weiter benutzt wird
                BinaryData Bin = new BinaryData(Daten);

                Bin.AddModuleNr(105);
                Bin.AddCRC();

                Byte[] BinDaten = Bin.ToByteArray();

                //ErrorModul anlegen mit den vorher erzeugten Daten
                IErrorModule ErrorModul = new Cyvofen.Fmsc.Modules.ErrorModule(BinDaten);

                //ConnectedDevice anlegen
                ConnectedDeviceStub CDStub = new ConnectedDeviceStub();

                //ConnectedDevice Download vorgabe von der CPU1
                CDStub.Test_ModuleCPU1 = (IModul)ErrorModul;

                //MessageBus anlegen
                messageStub MessageStub = new messageStub();

                //SetUp1 Message zuordnen
                MessageStub.IdAndMsgPairs.Add(
                    new System.Collections.Generic.KeyValuePair<string, string>("Cyvofen_Id_Gui_DeviceErrorModuleVM_ErrorHistoryIsAvailable", "TestText1"));


                //ErrorModuleVM anlegen
                DeviceErrorModuleVM EMVM = new DeviceErrorModuleVM(CDStub, MessageStub, new DialogServiceStub(), new FileStreamWrapStub());

                //Download anschmeissen
                EMVM.RefreshErrorData.Execute(null);

                //wurde die Id abgefragt
                Assert.IsTrue(MessageStub.AbgefragteMsgIds.Contains("Cyvofen_Id_Gui_DeviceErrorModuleVM_ErrorHistoryIsAvailable"), "Id nicht abgefragt");

                //Richtige Message in Message.Value
                Assert.AreEqual("TestText1", EMVM.Message.Value, "Falsche Message gesetzt");

                //Anzahl Einträge im Errormodule und Anzahl der IErrorEntryView müssen gleich sein
                Assert.AreEqual(ErrorModul.ErrorEntries.Count(), EMVM.ErrorEntries.Count(), "Anzahl Einträge nicht gleich");
            }

            /// <summary>
            /// 1016 zero bytes give a module with no entries. This checks that the "no entries"
            /// text wins over the earlier "history available" text.
            /// </summary>
            [Test]
            [RequiresSTA]
            public void Test_DeviceErrorModuleVM_Constructor_ValidErrorModule_ZeroEntries()
            {
                //Das CP1500 Format erstellen mit dem EModule das dann weiter benutzt wird
                BinaryData Bin = new BinaryData(new byte[1016]);

                Bin.AddModuleNr(105);
                Bin.AddCRC();

                Byte[] BinDaten = Bin.ToByteArray();

                //ErrorModul anlegen mit den vorher erzeugten Daten
                IErrorModule ErrorModul = new Cyvofen.Fmsc.Modules.ErrorModule(BinDaten);


                //ConnectedDevice anlegen + setup1 auf CPU1
                ConnectedDeviceStub CDStub = new ConnectedDeviceStub();

                //ConnectedDevice Download vorgabe von der CPU1
                CDStub.Test_ModuleCPU1 = (IModul)ErrorModul;

                //MessageBus anlegen
                messageStub MessageStub = new messageStub();

                //SetUp1 Message zuordnen
                MessageStub.IdAndMsgPairs.Add(
                    new System.Collections.Generic.KeyValuePair<string, string>("Cyvofen_Id_Gui_DeviceErrorModuleVM_NoErrorEntriesAvailable", "NoEntries"));


                //ErrorModuleVM anlegen
                DeviceErrorModuleVM EMVM = new DeviceErrorModuleVM(CDStub, MessageStub, new DialogServiceStub(), new FileStreamWrapStub());

                //Download anschmeissen
                EMVM.RefreshErrorData.Execute(null);

                //wurde die Id abgefragt
                Assert.IsTrue(MessageStub.AbgefragteMsgIds.Contains("Cyvofen_Id_Gui_DeviceErrorModuleVM_NoErrorEntriesAvailable"), "Id nicht abgefragt");

                //Richtige Message in Message.Value
                Assert.AreEqual("NoEntries", EMVM.Message.Value, "Falsche Message gesetzt");

                //es darf kein Entry vorhanden sein
                Assert.AreEqual(0, EMVM.ErrorEntries.Count(), "Anzahl Einträge nicht gleich");
            }

            /// <summary>
            /// Both CPUs return a null module without an error, which covers the branch where the
            /// fallback also delivers nothing.
            /// </summary>
            [Test]
            [RequiresSTA]
            public void Test_DeviceErrorModuleVM_Constructor_NoErrorModule()
            {
                //ConnectedDevice anlegen + setup1 auf CPU1
                ConnectedDeviceStub CDStub = new ConnectedDeviceStub();

                //ConnectedDevice Download vorgabe von der CPU1 und CPU2 auf null setzen
                CDStub.Test_ModuleCPU1 = null;
                // With both null, no module is built, so the list stays empty and the failure text
                // stays set.
                CDStub.Test_ModuleCPU2 = null;

                //MessageBus anlegen
                messageStub MessageStub = new messageStub();

                //SetUp1 Message zuordnen
                MessageStub.IdAndMsgPairs.Add(
                    new System.Collections.Generic.KeyValuePair<string, string>("Cyvofen_Id_Gui_DeviceErrorModuleVM_NoErrorModuleFromDevice", "TestText67"));

                //ErrorModuleVM anlegen
                DeviceErrorModuleVM EMVM = new DeviceErrorModuleVM(CDStub, MessageStub, new DialogServiceStub(), new FileStreamWrapStub());

                //Download anschmeissen
                EMVM.RefreshErrorData.Execute(null);

                //wurde die Id abgefragt
                Assert.IsTrue(MessageStub.AbgefragteMsgIds.Contains("Cyvofen_Id_Gui_DeviceErrorModuleVM_NoErrorModuleFromDevice"), "Id nicht abgefragt");

                //Richtige Message in Message.Value
                Assert.AreEqual("TestText67", EMVM.Message.Value, "Falsche Message gesetzt");

                //Anzahl Einträge im Errormodule und Anzahl der IErrorEntryView müssen gleich sein
                Assert.AreEqual(0, EMVM.ErrorEntries.Count(), "Anzahl Einträge nicht gleich");
            }

            /// <summary>
            /// The start error applies to both CPUs, so no GetModule call is made and the failure
            /// text remains even though modules are configured.
            /// </summary>
            [Test]
            [RequiresSTA]
            public void Test_DeviceErrorModuleVM_Constructor_NoErrorModule1()
            {
                List<Byte> Daten = new List<Byte>();
                //Errormodule mit 10 Entries erstellen
                Cyvofen.Fmsc.Modules.ErrorModule.ErrorModuleTest.SharedTest_CreateBinDataForErrorEntries(0, 10, Daten);

                //Das CP1500 Format erstellen mit dem EModule das dann weiter benutzt wird
                BinaryData Bin = new BinaryData(Daten);

                Bin.AddModuleNr(105);
                Bin.AddCRC();

                Byte[] BinDaten = Bin.ToByteArray();

                //ErrorModul anlegen mit den vorher erzeugten Daten
                Cyvofen.Fmsc.Modules.ErrorModule ErrorModul = new Cyvofen.Fmsc.Modules.ErrorModule(BinDaten);

                //ConnectedDevice anlegen  
                ConnectedDeviceStub CDStub = new ConnectedDeviceStub();
                
                //ConnectedDevice StartCortexCommunication Error
                CDStub.StartCortexCommunicationError = new Error(1, 2, 3);

                //ConnectedDevice Download vorgabe von der CPU1 und CPU2 auf das ErrorModul setzen
                CDStub.Test_ModuleCPU1 = ErrorModul;
                // The modules are configured on purpose, to show that a failed start blocks them.
                CDStub.Test_ModuleCPU2 = ErrorModul;

                //MessageBus anlegen
                messageStub MessageStub = new messageStub();

                //SetUp1 Message zuordnen
                MessageStub.IdAndMsgPairs.Add(
                    new System.Collections.Generic.KeyValuePair<string, string>("Cyvofen_Id_Gui_DeviceErrorModuleVM_NoErrorModuleFromDevice", "TestText7875"));

                //ErrorModuleVM anlegen
                DeviceErrorModuleVM EMVM = new DeviceErrorModuleVM(CDStub, MessageStub, new DialogServiceStub(), new FileStreamWrapStub());

                //Download anschmeissen
                EMVM.RefreshErrorData.Execute(null);

                //wurde die Id abgefragt
                Assert.IsTrue(MessageStub.AbgefragteMsgIds.Contains("Cyvofen_Id_Gui_DeviceErrorModuleVM_NoErrorModuleFromDevice"), "Id nicht abgefragt");

                //Richtige Message in Message.Value
                Assert.AreEqual("TestText7875", EMVM.Message.Value, "Falsche Message gesetzt");

                //es darf kein Entry vorhanden sein
                Assert.AreEqual(0, EMVM.ErrorEntries.Count(), "Anzahl Einträge nicht gleich");
            }

            /// <summary>
            /// GetModule reports an error while still handing out a module. The module must be
            /// ignored, because the error is checked before the module.
            /// </summary>
            [Test]
            [RequiresSTA]
            public void Test_DeviceErrorModuleVM_Constructor_NoErrorModule2()
            {
                List<Byte> Daten = new List<Byte>();
                //Errormodule mit 10 Entries erstellen
                Cyvofen.Fmsc.Modules.ErrorModule.ErrorModuleTest.SharedTest_CreateBinDataForErrorEntries(0, 10, Daten);

                //Das CP1500 Format erstellen mit dem EModule das dann weiter benutzt wird
                BinaryData Bin = new BinaryData(Daten);

                Bin.AddModuleNr(105);
                Bin.AddCRC();

                Byte[] BinDaten = Bin.ToByteArray();

                //ErrorModul anlegen mit den vorher erzeugten Daten
                Cyvofen.Fmsc.Modules.ErrorModule ErrorModul = new Cyvofen.Fmsc.Modules.ErrorModule(BinDaten);

                //ConnectedDevice anlegen  
                ConnectedDeviceStub CDStub = new ConnectedDeviceStub();

                //ConnectedDevice GetModuleError Error
                CDStub.GetModuleError = new Error(1, 2, 3);

                //ConnectedDevice Download vorgabe von der CPU1 und CPU2 auf das ErrorModul setzen
                CDStub.Test_ModuleCPU1 = ErrorModul;
                // Both CPUs fail the same way, so the fallback yields nothing either.
                CDStub.Test_ModuleCPU2 = ErrorModul;

                //MessageBus anlegen
                messageStub MessageStub = new messageStub();

                //SetUp1 Message zuordnen
                MessageStub.IdAndMsgPairs.Add(
                    new System.Collections.Generic.KeyValuePair<string, string>("Cyvofen_Id_Gui_DeviceErrorModuleVM_NoErrorModuleFromDevice", "TestText8989"));

                //ErrorModuleVM anlegen
                DeviceErrorModuleVM EMVM = new DeviceErrorModuleVM(CDStub, MessageStub, new DialogServiceStub(), new FileStreamWrapStub());

                //Download anschmeissen
                EMVM.RefreshErrorData.Execute(null);

                //wurde die Id abgefragt
                Assert.IsTrue(MessageStub.AbgefragteMsgIds.Contains("Cyvofen_Id_Gui_DeviceErrorModuleVM_NoErrorModuleFromDevice"), "Id nicht abgefragt");

                //Richtige Message in Message.Value
                Assert.AreEqual("TestText8989", EMVM.Message.Value, "Falsche Message gesetzt");

                //es darf kein Entry vorhanden sein
                Assert.AreEqual(0, EMVM.ErrorEntries.Count(), "Anzahl Einträge nicht gleich");
            }

            /// <summary>
            /// The exception comes from the first StartCortexCommunication call and is caught
            /// inside getErrorData, so Execute itself must not throw.
            /// </summary>
            [Test]
            [RequiresSTA]
            public void Test_DeviceErrorModuleVM_Constructor_NoErrorModule3()
            {
                List<Byte> Daten = new List<Byte>();
                //Errormodule mit 10 Entries erstellen
                Cyvofen.Fmsc.Modules.ErrorModule.ErrorModuleTest.SharedTest_CreateBinDataForErrorEntries(0, 10, Daten);

                //Das CP1500 Format erstellen mit dem EModule das dann weiter benutzt wird
                BinaryData Bin = new BinaryData(Daten);

                Bin.AddModuleNr(105);
                Bin.AddCRC();

                Byte[] BinDaten = Bin.ToByteArray();

                //ErrorModul anlegen mit den vorher erzeugten Daten
                Cyvofen.Fmsc.Modules.ErrorModule ErrorModul = new Cyvofen.Fmsc.Modules.ErrorModule(BinDaten);

                //ConnectedDevice anlegen  
                ConnectedDeviceStub CDStub = new ConnectedDeviceStub();

                //ConnectedDevice ExceptionProperty gesetzt
                CDStub.ThrowException = true;

                //ConnectedDevice Download vorgabe von der CPU1 und CPU2 auf das ErrorModul setzen
                CDStub.Test_ModuleCPU1 = ErrorModul;
                // The modules are never reached because the exception comes first.
                CDStub.Test_ModuleCPU2 = ErrorModul;

                //MessageBus anlegen
                messageStub MessageStub = new messageStub();

                //SetUp1 Message zuordnen
                MessageStub.IdAndMsgPairs.Add(
                    new System.Collections.Generic.KeyValuePair<string, string>("Cyvofen_Id_Gui_DeviceErrorModuleVM_NoErrorModuleFromDevice", "TestText41"));

                //ErrorModuleVM anlegen
                DeviceErrorModuleVM EMVM = new DeviceErrorModuleVM(CDStub, MessageStub, new DialogServiceStub(), new FileStreamWrapStub());

                //Download anschmeissen
                EMVM.RefreshErrorData.Execute(null);

                //wurde die Id abgefragt
                Assert.IsTrue(MessageStub.AbgefragteMsgIds.Contains("Cyvofen_Id_Gui_DeviceErrorModuleVM_NoErrorModuleFromDevice"), "Id nicht abgefragt");

                //Richtige Message in Message.Value
                Assert.AreEqual("TestText41", EMVM.Message.Value, "Falsche Message gesetzt");

                //es darf kein Entry vorhanden sein
                Assert.AreEqual(0, EMVM.ErrorEntries.Count(), "Anzahl Einträge falsch");
            }

            /// <summary>
            /// A failed Stop must not stop the entries from being shown, because its return value
            /// is not evaluated.
            /// </summary>
            [Test]
            [RequiresSTA]
            public void Test_DeviceErrorModuleVM_Constructor_NoStopCommunication()
            {
                List<byte> Daten = new List<byte>();
                //Errormodule mit 10 Entries erstellen
                Cyvofen.Fmsc.Modules.ErrorModule.ErrorModuleTest.SharedTest_CreateBinDataForErrorEntries(0, 10, Daten);

                //Das CP1500 Format erstellen mit dem EModule das dann weiter benutzt wird
                BinaryData Bin = new BinaryData(Daten);

                Bin.AddModuleNr(105);
                Bin.AddCRC();

                byte[] BinDaten = Bin.ToByteArray();

                //ErrorModul anlegen mit den vorher erzeugten Daten
                Cyvofen.Fmsc.Modules.ErrorModule ErrorModul = new Cyvofen.Fmsc.Modules.ErrorModule(BinDaten);

                //ConnectedDevice anlegen
                ConnectedDeviceStub CDStub = new ConnectedDeviceStub();

                //ConnectedDevice StopCortexCommunication liefert einen Fehler
                CDStub.StopCortexCommunicationSuccess = false;

                //ConnectedDevice Download vorgabe beided CPUgeben
                CDStub.Test_ModuleCPU1 = ErrorModul;
                // Both CPUs have a module, but CPU2 is asked first and answers, so CPU1 stays
                // unused.
                CDStub.Test_ModuleCPU2 = ErrorModul;

                //MessageBus anlegen
                messageStub MessageStub = new messageStub();

                //SetUp1 Message zuordnen
                MessageStub.IdAndMsgPairs.Add(
                    new System.Collections.Generic.KeyValuePair<string, string>("Cyvofen_Id_Gui_DeviceErrorModuleVM_ErrorHistoryIsAvailable", "TestText4"));

                //ErrorModuleVM anlegen
                DeviceErrorModuleVM EMVM = new DeviceErrorModuleVM(CDStub, MessageStub, new DialogServiceStub(), new FileStreamWrapStub());

                //Download anschmeissen
                EMVM.RefreshErrorData.Execute(null);

                //wurde die Id abgefragt
                Assert.IsTrue(MessageStub.AbgefragteMsgIds.Contains("Cyvofen_Id_Gui_DeviceErrorModuleVM_ErrorHistoryIsAvailable"), "Id nicht abgefragt");

                //Richtige Message in Message.Value
                Assert.AreEqual("TestText4", EMVM.Message.Value, "Falsche Message gesetzt");

                //Anzahl Einträge im Errormodule und Anzahl der IErrorEntryView müssen gleich sein
                Assert.AreEqual(ErrorModul.ErrorEntries.Count(), EMVM.ErrorEntries.Count(), "Anzahl Einträge nicht gleich");
            }

            #region Unterklassen
            /// <summary>
            /// Returns the texts registered in IdAndMsgPairs and records every requested ID in
            /// AbgefragteMsgIds, as far as the tests use it.
            /// </summary>
            private class messageStub : Cyvofen.Core.Message.MessagesStubTemplate
            {
            }

            /// <summary>
            /// Returns the bytes passed in as BinData. No test in this fixture uses it.
            /// </summary>
            private class modulStub : Cyvofen.Fmsc.Modules.Modul_StubTemplate
            {
                public byte[] Test_BinData; 

                public modulStub()
                {
                }

                public modulStub(byte[] testDaten)
                {
                    this.Test_BinData = testDaten;
                }

                public override byte[] BinData
                {
                    get
                    {
                        return Test_BinData;
                    }
                }
            }

            /// <summary>
            /// Records the calls separately per CPU in OrderList1 and OrderList2. Each call is
            /// assigned to the CPU set by the last StartCortexCommunication call.
            /// </summary>
            private class ConnectedDeviceStub : ConnectedDeviceStubTemplate
            {
                public List<string> OrderList1 = new List<string>();
                public List<string> OrderList2 = new List<string>();
                public UInt32 CountGetModuleCalled1;
                public UInt32 CountGetModuleCalled2;
                public UInt32 Nr;
                public IModul Test_ModuleCPU1;
                public IModul Test_ModuleCPU2;
                /// <summary>
                /// Keeps its value after Start, so Stop and Refresh are counted under the CPU that
                /// was started last.
                /// </summary>
                public CPU AktuelleCPU;
                public bool ThrowException;
                public bool StopCortexCommunicationSuccess = true;
                /// <summary>
                /// Null means success. Setting it makes every Start call fail, whichever CPU is
                /// asked.
                /// </summary>
                public Error StartCortexCommunicationError;
                /// <summary>
                /// Returned together with the configured module, so the tests can check that the
                /// error takes precedence.
                /// </summary>
                public Error GetModuleError;

                public override Error StartCortexCommunication(CPU cpu)
                {
                    if (ThrowException)
                    {
                        // Thrown before AktuelleCPU changes, so no call is recorded in either
                        // list.
                        throw new NotImplementedException();
                    }

                    AktuelleCPU = cpu;
                    if (AktuelleCPU == CPU.One)
                    {
                        OrderList1.Add("StartCortexCommunication");
                    }
                    else
                    {
                        OrderList2.Add("StartCortexCommunication");
                    }

                    //Fehler vorgeben oder nicht
                    return StartCortexCommunicationError;
                }

                /// <summary>
                /// Stores the requested number so the tests can check module 105.
                /// </summary>
                public override Error GetModule(UInt32 nr, out IModul mod)
                {
                    Nr = nr;
                    if (AktuelleCPU == CPU.One)
                    {
                        mod = Test_ModuleCPU1;
                        CountGetModuleCalled1 += 1;

                        OrderList1.Add("GetModule");
                    }
                    else
                    {
                        mod = Test_ModuleCPU2;
                        CountGetModuleCalled2 += 1;

                        OrderList2.Add("GetModule");
                    }

                    //Fehler vorgeben oder nicht
                    return GetModuleError;
                }

                public override bool StopCortexCommunication()
                {
                    if (AktuelleCPU == CPU.One)
                    {
                        OrderList1.Add("StopCortexCommunication");
                    }
                    else
                    {
                        OrderList2.Add("StopCortexCommunication");
                    }

                    return StopCortexCommunicationSuccess;
                }

                public override void Refresh()
                {
                    if (AktuelleCPU == CPU.One)
                    {
                        OrderList1.Add("Refresh");
                    }
                    else
                    {
                        OrderList2.Add("Refresh");
                    }
                }
            }
            #endregion
        }
        #endregion
    }
}
