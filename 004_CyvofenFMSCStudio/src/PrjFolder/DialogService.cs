/*
 * Implements the dialog service by opening standard folder, open-file and save-file dialogs,
 * message boxes and the application's own windows modally, and by handing their results back to
 * callers. Each method creates a fresh dialog or view model per call, so no state is kept between
 * calls. Path results are returned through out parameters alongside the dialog outcome. Version
 * warnings build their text from global message table entries, with the two versions inserted as
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Microsoft.Win32;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.FMSCStudio.EingabeFenster.TextInput;
using Cyvofen.FMSCStudio.EingabeFenster.TextInput.ViewModels;
using Cyvofen.FMSCStudio.ProjectSelectionViews;
using Cyvofen.FMSCStudio.CrashReportView;
using MessageBox = System.Windows.MessageBox;

namespace Cyvofen.FMSCStudio.PrjFolder
{
    public class DialogService : IDialogService 
    {
        /// <summary>
        /// Returns true only when the user confirmed with OK; the selected path is still written to
        /// folder when the dialog is cancelled.
        /// </summary>
        public bool ShowSelectFolderDialog(string message, out string folder)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = message;

            DialogResult diaRes = dlg.ShowDialog();
            // Because a trailing backslash is appended when missing, an empty selected path comes
            // back as a single backslash.
            folder = dlg.SelectedPath;

            //Absicherung, dass Ordnerpfad immer auf "\" endet
            if (!folder.EndsWith(@"\"))
                folder += @"\";

            return diaRes == DialogResult.OK;
        }

        /// <summary>
        /// Returns the dialog result unchanged (true, false or null); filePath receives the
        /// dialog's FileName whatever the outcome.
        /// </summary>
        public bool? ShowOpenFileDialog(string filter, out string filePath)
        {
            // Configure open file dialog box
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Filter = filter; // Filter files by extension

            // Open document
            bool? diaRes = dlg.ShowDialog();
            filePath = dlg.FileName;

            return diaRes;
        }

        public bool? ShowSaveFileDialog(string filter, string defaultName, out string filePath)
        {
            // Configure save file dialog box
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Filter = filter; // Filter files by extension

            // A default name containing a backslash is split: for C:\Data\plan.xml the dialog
            // starts in C:\Data with plan.xml preset, while a plain name only presets the file
            // name.
            if (!String.IsNullOrWhiteSpace(defaultName))
            {
                if(defaultName.Contains(@"\"))
                {
                    dlg.InitialDirectory = Path.GetDirectoryName(defaultName);
                    dlg.FileName = Path.GetFileName(defaultName);
                }
                else
                {
                    dlg.FileName = defaultName;
                }
            }

            // Open document
            bool? diaRes = dlg.ShowDialog();
            // As with the open dialog, filePath is set even when the user cancels, so callers must
            // check the returned result.
            filePath = dlg.FileName;

            return diaRes;
        }

        public MessageBoxResult ShowMessageBox(string messageText) 
        {            
            return MessageBox.Show(messageText);
        }

        public MessageBoxResult ShowMessageBox(string messageText, string caption)
        {
            return MessageBox.Show(messageText, caption);
        }

        public MessageBoxResult ShowMessageBox(string messageText, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            return MessageBox.Show(messageText, caption, button, image);
        }

        /// <summary>
        /// Opens the combination-name text input window modally for the given main project and
        /// combination and returns its dialog result.
        /// </summary>
        public bool? ShowTextInputWindowCombinationName(IMainProject mainProject, ICombinationCore combinationProject)
        {
            ViewModel_CombinationName vm = new ViewModel_CombinationName(mainProject, combinationProject);
            TextInputWindow tiw = new TextInputWindow(vm);

            return tiw.ShowDialog();
        }

        public bool? ShowSelectCombinationDialog(iMessages messages, List<ICombinationCore> combinations, out ICombinationCore selectedCombination)
        {
            // The view model receives the messages, the candidate combinations and the key
            // "CombinationsExport".
            CombinationSelectionVM csvm = new CombinationSelectionVM(messages, combinations, "CombinationsExport");
            ProjectSelectionView psv = new ProjectSelectionView(csvm);

            bool? result = psv.ShowDialog();

            // Only a true dialog result selects a combination; false or null both return false
            // with selectedCombination set to null.
            if (result == true && result != null)
            {
                selectedCombination = (ICombinationProject)csvm.SelectedProject;
                return true;
            }
            else
            {
                selectedCombination = null;
                return false;
            }            
        }

        /// <summary>
        /// Blocks until the crash report window, built from the log and the project folder, is
        /// closed.
        /// </summary>
        public void ShowCrashReportWindow(ILog log, IProjectFolder prjFolder)
        {
            //Views und Vms erzeugen
            CrashReportVM crvm = new CrashReportVM(log, prjFolder);
            CrashReport crwin = new CrashReport(crvm);

            crwin.ShowDialog();
        }

        public void ProjectVersionOutdatedMessage(int old, int newVersion)
        {
            // Messages aus der Messages.Global aufsammeln
            string caption = Messages.Global.Get("Cyvofen_Id_Info_OldVersionOfProjectLoaded_Header");
            string msg = Messages.Global.Get("Cyvofen_Id_Info_OldVersionOfProjectLoaded_Text");
            // The message text receives the old version as its first parameter and the new version
            // as its second.
            string msgBoxText = Messages.Global.InsertParameterToString(msg, new List<string>{old.ToString(),newVersion.ToString()});

            // Display message box
            MessageBox.Show(msgBoxText, caption, MessageBoxButton.OK);
        }


        /// <summary>
        /// Works like the project version message, but takes program Version values and converts
        /// them with ToString before inserting them.
        /// </summary>
        public void ProgrammVersionOutdatedMessage(Version old, Version newVersion)
        {
            // Messages aus der Messages.Global aufsammeln
            string caption = Messages.Global.Get("Cyvofen_Id_Info_OldStudioVersionProjectLoaded_Header");
            string msg = Messages.Global.Get("Cyvofen_Id_Info_OldStudioVersionProjectLoaded_Text");
            string msgBoxText = Messages.Global.InsertParameterToString(msg, new List<string> { old.ToString(), newVersion.ToString() });

            // Display message box
            MessageBox.Show(msgBoxText, caption, MessageBoxButton.OK);
        }
    }
}
