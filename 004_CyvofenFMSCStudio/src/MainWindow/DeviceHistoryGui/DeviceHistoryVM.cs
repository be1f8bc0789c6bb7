/*
 * Builds the view model for a window that shows a connected device's stored history. The
 * constructor checks its four dependencies, loads localized header texts, then reads module 113
 * from the device, trying CPU One first and CPU Two second. The decoded entries go into
 * History_Entries, which the view binds to. storeHistoryAsCSV writes the same entries as
 * semicolon-separated lines, using the dialog and file wrappers. Export is enabled only when at
 * least one entry was read. A nested NUnit fixture drives the class through stubs that record call
 * order and dialog results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Message;
using Cyvofen.Core.WPF_Binding;
using Cyvofen.Fmsc;
using Cyvofen.FMSCStudio.HelpView;
using Cyvofen.Fmsc.Modules.History;
using Cyvofen.Core.Wrappers;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Communication;
using Cyvofen.FMSCStudio.PrjFolder;
using System.Security.Cryptography;

namespace Cyvofen.FMSCStudio.MainWindow.DeviceHistoryGui
{
    public class DeviceHistoryVM : IDeviceHistoryViewModel
    {
        IConnectedDevice ConDev;
        /// <summary>
        /// Stays null unless GetHistoryFromDevice decodes a module, so null after construction
        /// means neither CPU returned module 113.
        /// </summary>
        IHistoryModule History_Module;

        //Here are the data elements of the view stored.
        //These are the texts of the header lines.
        public String WindowDescription { get; private set; }
        public String WindowProjectName { get; private set; }
        public String WindowDateTime { get; private set; }
        public String WindowHash { get; private set; }

        /// <summary>
        /// Null when no module was found; otherwise the decoded module's entries. Both the export
        /// command's enable flag and storeHistoryAsCSV check it for null and for a count of zero.
        /// </summary>
        public iHistoryEntry[] History_Entries { get; private set; }

        IDialogService DialogService = null;

        IFileStreamWrap FileStreamWrap = null;

        iMessages Messages;

        public ICommand ExportHistory { get; private set; }
        public ICommand OpenHelpHistory { get; private set; }

        // Definitionen des Fehlerkonzepts
        protected ErrorConfig _EC = new ErrorConfig(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml"), "FMSCStudio", 225);

        public DeviceHistoryVM(IConnectedDevice condev, iMessages messages, IDialogService dialogService, IFileStreamWrap fileStreamWrap)
        {
            // Each null check throws before any field is assigned, so no half-initialised instance
            // is returned.
            if (condev == null) throw new FE_ErrorException(new Error(_EC, 1, 1)); //Parameter 1 ist null
            if (dialogService == null) throw new FE_ErrorException(new Error(_EC, 2, 1)); //Parameter 2 ist null
            if (fileStreamWrap == null) throw new FE_ErrorException(new Error(_EC, 3, 1)); //Parameter 3 ist null
            if (messages == null) throw new FE_ErrorException(new Error(_EC, 4, 1)); //Parameter 4 ist null

            ConDev = condev; //assign param 1 to member var ConDev
            DialogService = dialogService;
            FileStreamWrap = fileStreamWrap;
            Messages = messages;

            this.WindowProjectName = messages.Get("Cyvofen_Id_Gui_DeviceHistory_ViewModels_ProjectName");
            this.WindowDateTime = messages.Get("Cyvofen_Id_Gui_DeviceHistory_ViewModels_DateTime");
            this.WindowHash = messages.Get("Cyvofen_Id_Gui_DeviceHistory_ViewModels_Hash");

            // PadRight only lengthens: the 9-character "Test Row1" gains 11 spaces to reach 20,
            // and longer texts stay unchanged. These padded strings also form the CSV header line.
            this.WindowProjectName = this.WindowProjectName.PadRight(20);
            this.WindowDateTime = this.WindowDateTime.PadRight(20);
            this.WindowHash = this.WindowHash.PadRight(30);

            // The device is read inside the constructor, so creating the view model talks to the
            // hardware and can throw FE_ErrorException.
            if (GetHistoryFromDevice())
            {
                // Only the message key differs between the two branches; both insert the device's
                // product info string as the single parameter.
                this.WindowDescription = messages.InsertParameterToString(messages.Get("Cyvofen_Id_Gui_DeviceHistory_ViewModels_Description"), new List<String>() { ConDev.FullProductInfoString() });
            }
            else
            { //no history available
                this.WindowDescription = messages.InsertParameterToString(messages.Get("Cyvofen_Id_Gui_DeviceHistory_ViewModels_Description_No_History"), new List<String>() { ConDev.FullProductInfoString() });
            }

            // The lambda captures this local, so CanExecute is fixed at construction time and does
            // not follow any later change of History_Entries.
            bool export_enabled = false;
            if (History_Entries != null && History_Entries.Count() != 0)
            {
                export_enabled = true;
            }
            this.ExportHistory = new RelayCommand(storeHistoryAsCSV, point => export_enabled);
            this.OpenHelpHistory = new RelayCommand(openHelpOnDeviceHistory, point => true);

        }

        /// <summary>
        /// Tries CPU One and, only if that returns no module, repeats the same start, get, stop,
        /// refresh sequence on CPU Two. Returns true and sets History_Entries when either CPU
        /// yielded a module. Otherwise it returns false and History_Entries stays as it was. Any
        /// exception from the device calls or the module decoding is replaced by FE_ErrorException
        /// with error 1,2.
        /// </summary>
        bool GetHistoryFromDevice()
        {
            try
            {
                if (ConDev == null)
                    return false;
                // Communication is started before GetModule and stopped right after it, followed
                // by Refresh; the order test checks exactly this sequence.
                ConDev.StartCortexCommunication(CPU.One);
                IModul m;
                ConDev.GetModule(113, out m);
                ConDev.StopCortexCommunication();
                ConDev.Refresh();

                if (m != null)
                {
                    // The module's raw bytes are decoded into a history module. A decoding
                    // exception ends in the catch below.
                    History_Module = new Cyvofen.Fmsc.Modules.History.HistoryModul(m.BinData);
                }
                else
                {
                    ConDev.StartCortexCommunication(CPU.Two);
                    ConDev.GetModule(113, out m);
                    ConDev.StopCortexCommunication();
                    ConDev.Refresh();

                    if (m != null)
                    {
                        History_Module = new Cyvofen.Fmsc.Modules.History.HistoryModul(m.BinData);
                    }
                }

                if (History_Module != null)
                {
                    History_Entries = History_Module.Entries;


                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                throw new FE_ErrorException(new Error(_EC, 1, 2));
            }

        }

        /// <summary>
        /// Shows the help topic "UsbDeviceHistory" through a new HelpManager on each call; the
        /// command parameter is ignored.
        /// </summary>
        private void openHelpOnDeviceHistory(object sender)
        {
            HelpManager hm = new HelpManager();
            hm.ShowHelp("UsbDeviceHistory");

        }


        /// <summary>
        /// Returns without any message if a dependency is missing or there are no entries. It also
        /// returns silently when the user does not confirm the save dialog or no filename comes
        /// back. Failures to open or to write the file are reported in a message box and end the
        /// export.
        /// </summary>
        void storeHistoryAsCSV(object sender)
        {
            if (this.DialogService == null || this.FileStreamWrap == null || History_Entries == null || History_Entries.Count() == 0)
            {
                return;
            }

            string filename;
            // Only a result of true continues; false and null both end the export.
            bool? dialogSaveFileResult = this.DialogService.ShowSaveFileDialog("CSV Datei|*.csv", null, out filename);
            if (!(dialogSaveFileResult.HasValue && dialogSaveFileResult.Value))
            {
                return;
            }
            if (filename == null)
            {
                return;
            }

            // Kept outside the try blocks so the writing block below can use the stream that was
            // opened here.
            Stream myStream = null;

            HashConverter hc = new HashConverter();

            #region file opening

            try
            {
                // FileMode.Create replaces an existing file of that name or creates a new one.
                myStream = FileStreamWrap.Open(filename, FileMode.Create, FileAccess.Write); //throws Exception
            }
            catch (Exception)
            {
                this.DialogService.ShowMessageBox(Messages.Get(kID.kGUI_TEXTE.TextInput.ViewModels.DeviceHistory.Message_CannotOpenFileMsg), Messages.Get(kID.kGUI_TEXTE.TextInput.ViewModels.DeviceHistory.Message_CannotOpenFileHead));
                return;
            }
            #endregion
            try {
                // Disposing the writer at the end of this block flushes the buffered lines into
                // the stream.
                using (StreamWriter sw = new StreamWriter(myStream)) {
                    // The header repeats the padded window texts; with the test messages it starts
                    // with "Test Row1" plus 11 spaces, then a semicolon.
                    string writeline = this.WindowProjectName + ";" + this.WindowDateTime + ";" + this.WindowHash; //Write Head Line
                    sw.WriteLine(writeline);
                    #region For each entry, write a new line
                    // Entries are written in the order the history module returned them, one line
                    // each after the header.
                    foreach (iHistoryEntry entry in History_Entries)
                    {
                        // convert Hash to string
                        object hashObject = hc.Convert(entry.Hash, null, null, null);

                        // Each row holds the project name, the date time in its default string
                        // form, and the hash text from the converter.
                        System.String outline = String.Format("{0};{1};{2}", entry.ProjectName, entry.DateTime, hashObject.ToString());
                        sw.WriteLine(outline);
                    }
                    #endregion
                }
                myStream.Close();
            }
            catch (Exception) {
                // A write failure shows the write-failure message under the same caption used for
                // open failures.
                this.DialogService.ShowMessageBox(Messages.Get(kID.kGUI_TEXTE.TextInput.ViewModels.DeviceHistory.Message_CannotWriteFileMsg), Messages.Get(kID.kGUI_TEXTE.TextInput.ViewModels.DeviceHistory.Message_CannotOpenFileHead));
            }
        }

        #region UnitTests
        /// <summary>
        /// Being nested, the fixture can read the view model's private fields and call
        /// storeHistoryAsCSV directly.
        /// </summary>
        [NUnit.Framework.TestFixture()]
        class Test_DeviceHistoryVM
        {
            class ConnectedDeviceStub : ConnectedDeviceStubTemplateEmpty
            {
                public UInt32 CountGetModuleCalled = 0;

                public CPU cpu;

                /// <summary>
                /// Each overridden device call appends its name, so the test can check the exact
                /// call sequence.
                /// </summary>
                public List<String> OrderList = new List<String>();

                /// <summary>
                /// Returns the same module on every call whatever nr is, so a non-null module ends
                /// the read after the CPU One attempt.
                /// </summary>
                public override Error GetModule(uint nr, out IModul mod)
                {
                    CountGetModuleCalled++;
                    OrderList.Add("GetModule");
                    mod = History_Module;
                    return null;
                }
                public override string FullProductInfoString()
                {
                    return "FullProductInfoString";
                }

                public HistoryModul History_Module = null;

                /// <summary>
                /// Only the most recently requested CPU is kept, and the order test compares it
                /// with the expected one.
                /// </summary>
                public override Error StartCortexCommunication(CPU cpu)
                {
                    OrderList.Add("StartCortexCommunication");

                    this.cpu = cpu;
                    return null;
                }

                public override bool StopCortexCommunication()
                {
                    OrderList.Add("StopCortexCommunication");
                    return true;
                }

                public override void Refresh()
                {
                    OrderList.Add("Refresh");
                }

            }

            class MessageStub : MessagesStubTemplate
            {
            }

            MessageStub MsgStub;

            ConnectedDeviceStub ConDevStub;

            FileStreamWrapStub FStreamStub;

            DialogServiceStub FDialogStub;

            /// <summary>
            /// Six date-time fields become 4 bytes each through BitConverter, 24 input bytes in
            /// all, which SHA-1 turns into a 20-byte hash used as sample entry data.
            /// </summary>
            private Byte[] generateSHA1(DateTime dateTime)
            {
                List<Byte> bytes = new List<byte>();

                bytes.AddRange(BitConverter.GetBytes(dateTime.Year));
                bytes.AddRange(BitConverter.GetBytes(dateTime.Month));
                bytes.AddRange(BitConverter.GetBytes(dateTime.Day));
                bytes.AddRange(BitConverter.GetBytes(dateTime.Hour));
                bytes.AddRange(BitConverter.GetBytes(dateTime.Minute));
                bytes.AddRange(BitConverter.GetBytes(dateTime.Second));

                Byte[] ByteArray = bytes.ToArray();

                SHA1 sha1Hashing = new SHA1CryptoServiceProvider();
                Byte[] hashResult = sha1Hashing.ComputeHash(ByteArray);

                return hashResult;
            }
            [NUnit.Framework.SetUp()]
            public void SetUp()
            {

                MsgStub = new MessageStub();
                MsgStub.IdAndMsgPairs = new List<KeyValuePair<string, string>>();

                // Both description keys map to the same text, so the constructor test passes
                // whichever branch is taken.
                MsgStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_DeviceHistory_ViewModels_Description", "Test Label %0"));
                MsgStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_DeviceHistory_ViewModels_Description_No_History", "Test Label %0"));
                MsgStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_DeviceHistory_ViewModels_ProjectName", "Test Row1"));
                MsgStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_DeviceHistory_ViewModels_DateTime", "Test Row2"));
                MsgStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>("Cyvofen_Id_Gui_DeviceHistory_ViewModels_Hash", "Test Row3"));
                MsgStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>(kID.kGUI_TEXTE.TextInput.ViewModels.DeviceHistory.Message_CannotOpenFileHead, "CannotOpenFileHead"));
                MsgStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>(kID.kGUI_TEXTE.TextInput.ViewModels.DeviceHistory.Message_CannotOpenFileMsg, "CannotOpenFileMsg"));
                MsgStub.IdAndMsgPairs.Add(new KeyValuePair<string, string>(kID.kGUI_TEXTE.TextInput.ViewModels.DeviceHistory.Message_CannotWriteFileMsg, "CannotWriteFileMsg"));

                ConDevStub = new ConnectedDeviceStub();

                // A filled module makes the first GetModule succeed, so only the CPU One path
                // runs.
                ConDevStub.History_Module = new HistoryModul();

                FDialogStub = new Cyvofen.FMSCStudio.PrjFolder.DialogServiceStub();
                FStreamStub = new Cyvofen.Core.Wrappers.FileStreamWrapStub();

                // Five entries make History_Entries non-empty, which enables export for the store
                // tests.
                for (int i = 0; i < 5; i++)
                {
                    String projectName = "Projectname_" + i;
                    Byte[] hash = generateSHA1(DateTime.Now);
                    iHistoryEntry hentry = new HistoryEntry(projectName, DateTime.Now, hash);
                    ConDevStub.History_Module.Add(hentry);
                }


            }

            [NUnit.Framework.Test()]
            public void Test_Constructor()
            {


                DeviceHistoryVM dvm = new DeviceHistoryVM(ConDevStub, MsgStub, FDialogStub, FStreamStub);

                NUnit.Framework.Assert.AreEqual(ConDevStub, dvm.ConDev);
                NUnit.Framework.Assert.AreEqual(FDialogStub, dvm.DialogService);
                NUnit.Framework.Assert.AreEqual(FStreamStub, dvm.FileStreamWrap);

                // The expected text depends on how the message stub's InsertParameterToString
                // combines the template and the parameter.
                NUnit.Framework.Assert.AreEqual("Test Label %0" + "+" + ConDevStub.FullProductInfoString(), dvm.WindowDescription);
                NUnit.Framework.Assert.IsNotNull(dvm.History_Module);

            }

            [NUnit.Framework.Test()]
            public void Test_GetHistoryFromDeviceCPU_Order()
            {
                DeviceHistoryVM dvm = new DeviceHistoryVM(ConDevStub, MsgStub, FDialogStub, FStreamStub);

                // Four recorded calls mean one full start, get, stop, refresh cycle. Eight would
                // mean the CPU Two fallback also ran.
                NUnit.Framework.Assert.GreaterOrEqual(ConDevStub.OrderList.Count, 4, "Falsche Anzahl Aufrufe");

                NUnit.Framework.Assert.AreEqual("StartCortexCommunication", ConDevStub.OrderList[0], "Falsche Aufrufreihenfolge");
                NUnit.Framework.Assert.AreEqual("GetModule", ConDevStub.OrderList[1], "Falsche Aufrufreihenfolge");
                NUnit.Framework.Assert.AreEqual("StopCortexCommunication", ConDevStub.OrderList[2], "Falsche Aufrufreihenfolge");
                NUnit.Framework.Assert.AreEqual("Refresh", ConDevStub.OrderList[3], "Falsche Aufrufreihenfolge");

                /*
                 * Prüfe falls orderlist.count = 8
                 */
                if (ConDevStub.OrderList.Count > 4)
                {
                    NUnit.Framework.Assert.GreaterOrEqual(ConDevStub.OrderList.Count, 8, "Falsche Anzahl Aufrufe");

                    NUnit.Framework.Assert.AreEqual("StartCortexCommunication", ConDevStub.OrderList[4], "Falsche Aufrufreihenfolge");
                    NUnit.Framework.Assert.AreEqual("GetModule", ConDevStub.OrderList[5], "Falsche Aufrufreihenfolge");
                    NUnit.Framework.Assert.AreEqual("StopCortexCommunication", ConDevStub.OrderList[6], "Falsche Aufrufreihenfolge");
                    NUnit.Framework.Assert.AreEqual("Refresh", ConDevStub.OrderList[7], "Falsche Aufrufreihenfolge");
                }
                /*
                 * potenzielle Fehlerfälle
                 */
                if (ConDevStub.OrderList.Count == 4) //prüfe zugriff auf CPU1 falls orderlist nur 4 elemente enthält
                {
                    NUnit.Framework.Assert.AreEqual(CPU.One, ConDevStub.cpu, "Zugriff auf falsche CPU");
                    NUnit.Framework.Assert.AreEqual(1, ConDevStub.CountGetModuleCalled, "GetModule() wurde zu oft aufgerufen! (>1)");
                }

                if (ConDevStub.OrderList.Count == 8) //prüfe zugriff auf CPU2 falls orderlist 8 elemente enthält
                {
                    NUnit.Framework.Assert.AreEqual(CPU.Two, ConDevStub.cpu, "Zugriff auf falsche CPU");
                    NUnit.Framework.Assert.AreEqual(2, ConDevStub.CountGetModuleCalled, "GetModule() wurde zu oft aufgerufen! (>2)");
                }

            }

            /// <summary>
            /// Checks only that a confirmed dialog with a working stream leads to the file being
            /// opened; the written content is not examined.
            /// </summary>
            [NUnit.Framework.Test()]
            public void Test_StoreHistoryAsXlsSuccess()
            {
                DeviceHistoryVM dvm = new DeviceHistoryVM(ConDevStub, MsgStub, FDialogStub, FStreamStub);

                NUnit.Framework.Assert.IsNotNull(dvm.DialogService);
                NUnit.Framework.Assert.IsNotNull(dvm.History_Entries);
                NUnit.Framework.Assert.Greater(dvm.History_Entries.Count(), 0);

                FDialogStub.Test_SfdReturn = true;
                FDialogStub.Test_SfdFilename = "c:\\dokumente\\testfile.csv";

                FStreamStub.Test_FileOpenSuccess = true;
                FStreamStub.Test_FileOpenReturns = new MemoryStream();

                dvm.storeHistoryAsCSV(null);

                NUnit.Framework.Assert.IsTrue(FStreamStub.Test_FileOpenSuccess);
                NUnit.Framework.Assert.IsTrue(FStreamStub.Test_FileOpenCalled);
            }

            [NUnit.Framework.Test()]
            public void Test_StoreHistoryAsXlsDialogOpenFailed()
            {
                DeviceHistoryVM dvm = new DeviceHistoryVM(ConDevStub, MsgStub, FDialogStub, FStreamStub);

                // A declined dialog must end the export before the file wrapper is touched.
                FDialogStub.Test_SfdReturn = false;
                FDialogStub.Test_SfdFilename = "c:\\dokumente\\testfile.csv";

                dvm.storeHistoryAsCSV(null);

                NUnit.Framework.Assert.IsFalse(FStreamStub.Test_FileOpenCalled);
            }

            [NUnit.Framework.Test()]
            public void Test_StoreHistoryAsXlsFileOpenFailed()
            {
                DeviceHistoryVM dvm = new DeviceHistoryVM(ConDevStub, MsgStub, FDialogStub, FStreamStub);

                FDialogStub.Test_SfdReturn = true;
                FDialogStub.Test_SfdFilename = "c:\\dokumente\\testfile.csv";

                // When opening is set to fail, the user must see the open-failure message and
                // caption.
                FStreamStub.Test_FileOpenSuccess = false;
                FStreamStub.Test_FileOpenReturns = new MemoryStream();

                dvm.storeHistoryAsCSV(null);

                NUnit.Framework.Assert.IsFalse(FStreamStub.Test_FileOpenSuccess);

                NUnit.Framework.Assert.IsTrue(FDialogStub.Test_MsgboxCalled, "Meldung wurde nicht dem Benutzer gezeigt");
                NUnit.Framework.Assert.IsTrue(FDialogStub.Test_MsgboxText.Contains("CannotOpenFileMsg"), "Meldungstext enthält falsche Nachricht");
                NUnit.Framework.Assert.IsTrue(FDialogStub.Test_MsgboxCaption.Contains("CannotOpenFileHead"), "Meldungsfenster enthält falsche Überschrift");
            }
        }
        #endregion
    }
}
