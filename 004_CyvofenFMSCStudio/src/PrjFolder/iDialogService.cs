/*
 * Gathers the application's dialogs behind one interface. It covers open, save and folder pickers
 * that return the chosen path through out parameters, three message box overloads, and a
 * combination name input and combination selection. It also covers a crash report window and
 * notices for outdated project and program versions.
 */
using System.Collections.Generic;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Fmsc.Projects;
using System.Windows;
using Cyvofen.Core.Message;
using Cyvofen.Core.Logging;


namespace Cyvofen.FMSCStudio.PrjFolder
{
    public interface IDialogService
    {
        /// <summary>
        /// filePath is an out parameter, so an implementation must assign it before returning, even
        /// when the dialog is cancelled.
        /// </summary>
        bool? ShowOpenFileDialog(string filter, out string filePath);

        /// <param name="filter">filter for the filetype, example: Older version|*.fpr|Newer version|*.fst</param>
        bool? ShowSaveFileDialog(string filter, string defaultName, out string filePath);

        /// <summary>
        /// Returns a plain bool rather than bool?, so the caller sees only whether a folder was
        /// chosen.
        /// </summary>
        bool   ShowSelectFolderDialog(string message, out string folder);

        MessageBoxResult ShowMessageBox(string messageText);

        MessageBoxResult ShowMessageBox(string messageText, string caption);

        MessageBoxResult ShowMessageBox(string messageText,
                                    string caption,
                                    MessageBoxButton button,
                                    MessageBoxImage image);


        bool? ShowTextInputWindowCombinationName (IMainProject mainProject, ICombinationCore combinationProject);

        /// <summary>
        /// selectedCombination is an out parameter taken from the passed list.
        /// </summary>
        bool? ShowSelectCombinationDialog(iMessages messages, List<ICombinationCore> combinations, out ICombinationCore selectedCombination);

        void ShowCrashReportWindow(ILog log, IProjectFolder prjFolder);

        /// <summary>
        /// Takes project versions as ints, whereas the program version notice below takes
        /// System.Version.
        /// </summary>
        void ProjectVersionOutdatedMessage(int old, int newVersion);

        void ProgrammVersionOutdatedMessage(System.Version old, System.Version newVersion);
    }
}
