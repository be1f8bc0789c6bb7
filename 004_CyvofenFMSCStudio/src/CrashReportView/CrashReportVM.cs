/*
 * View model for a crash report dialog. The constructor fills the dialog texts from
 * Messages.Global and turns on the full report and report creation only when a project folder is
 * given. The CreateReport command runs createReportClicked. It writes log messages into a
 * timestamped temp folder, adds a project crash dump when a full report is chosen, and zips the
 * folder into a per-version user data folder. It then deletes the temp folder, shows the zip in
 * Explorer and raises ClosingRequest. If either the constructor or report creation fails, the
 * error text goes into MessageForUser and CanCreateReport is set to false.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Input;
using Cyvofen.Core;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Message;
using Cyvofen.Core.WPF_Binding;
using Cyvofen.FMSCStudio.PrjFolder;
using System.IO;

namespace Cyvofen.FMSCStudio.CrashReportView
{
    public class CrashReportVM
    {
        /// <summary>
        /// Raised only after a report has been written and shown, so the view can close itself.
        /// </summary>
        public event Action ClosingRequest;

        /// <summary>
        /// These and the next three fields are message keys passed to Messages.Global.Get, not the
        /// texts that are displayed.
        /// </summary>
        readonly string headerId = "Cyvofen_Id_CrashReportVM_Header";
        readonly string fullReportDescription = "Cyvofen_Id_CrashReportVM_FullReportDescription";
        readonly string messageId = "Cyvofen_Id_CrashReportVM_Message";
        readonly string messageWithShutdownId = "Cyvofen_Id_CrashReportVM_MessageWithShutdown";

        ILog _log;
        IProjectFolder _prjFolder;

		readonly string _okButtonText, _cancelButtonText, _header;
        readonly TwoWayBindingValue<string> _messageForUser;

		readonly string _fullReportDescription;
        TwoWayBindingValue<bool> _isFullReport;

        bool _canCreateReport;
        ICommand _createReport;

		public string OkButtonText { get { return _okButtonText; } }
		public string CancelButtonText { get { return _cancelButtonText; } }
		public string Header { get { return _header; } }
        public TwoWayBindingValue<string> MessageForUser { get { return _messageForUser; } }

		public string FullReportDescription { get { return _fullReportDescription; } }
        public TwoWayBindingValue<bool> IsFullReport { get { return _isFullReport; } }

        public bool CanCreateReport { get { return _canCreateReport; } }
        public ICommand CreateReport { get { return _createReport; } }

        public CrashReportVM(ILog log, IProjectFolder prjFolder)
        {
            try
            {
                _log = log;
                _prjFolder = prjFolder;

                _isFullReport = new TwoWayBindingValue<bool>();

                _createReport = new RelayCommand(p => createReportClicked());

                _header = Messages.Global.Get(headerId);
                _fullReportDescription = Messages.Global.Get(fullReportDescription);

                _messageForUser = new TwoWayBindingValue<string>();
				// The log's IsProgramTerminationPending flag picks the key, so the user is told
				// when the program will shut down afterwards.
				_messageForUser.Value = Messages.Global.Get(_log.IsProgramTerminationPending ? messageWithShutdownId : messageId);

				_okButtonText = Messages.Global.Get("Cyvofen_Id_Gui_Button_OK");
				_cancelButtonText = Messages.Global.Get("Cyvofen_Id_Gui_Button_Cancel");

                // Without a project folder there is no crash dump to add, so both the full-report
                // option and report creation start off.
                _isFullReport.Value = prjFolder != null;
                _canCreateReport = prjFolder != null;
            }
            catch (Exception e)
            {
                _messageForUser.Value = "Failed to initialise crashdump window:\n" + e.Message;
                _canCreateReport = false;
            }
        }

        private void createReportClicked()
        {
            try
            {
                string folderPrefix = "crash_";
                // The name has a resolution of seconds, and it is shared by the temp folder and
                // the zip file.
                string folderPostfix = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss");

                string folderName = folderPrefix + folderPostfix;
                // Path.GetTempPath returns a path ending in a separator, so plain concatenation
                // gives a valid folder path.
                string tempFolder = Path.GetTempPath() + folderName;
                Tools.CheckDir(tempFolder);

                // A full report adds USER_ACTIONS messages to the exceptions, and otherwise only
                // exceptions are written.
                File.WriteAllLines(tempFolder + "\\log.txt", _log.Messages(_isFullReport.Value ? LoggingLevel.EXCEPTIONS | LoggingLevel.EXCEPTIONS | LoggingLevel.USER_ACTIONS : LoggingLevel.EXCEPTIONS));

                if (_isFullReport.Value && _prjFolder != null)
                {
                    _prjFolder.CreateCrashDump(tempFolder);
                }

                string folder = Tools.UserDataFolderByVersion(Assembly.GetExecutingAssembly()) + "crashdump";
                Tools.CheckDir(folder);
                Tools.CompressDirectory(tempFolder, folder + "\\" + folderName + ".zip");
                // The temp folder is deleted only after compression succeeds, and it is deleted
                // recursively with its contents.
                Directory.Delete(tempFolder, true);

                // The /select switch opens Explorer with the new zip highlighted.
                Process.Start("explorer.exe", "/select, \"" + folder + "\\" + folderName + ".zip\"");

                if (ClosingRequest != null) ClosingRequest();
            }
            catch (Exception e)
            {
                _messageForUser.Value = "Failed to create crashdump:\n" + e.Message;
                _canCreateReport = false;
            }
        }
    }
}
