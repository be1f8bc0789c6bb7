/*
 * Test double for IDialogService that never opens a window: each method copies its arguments into
 * public Test_ fields and returns whatever value a test preset in the matching return field. The
 * file, message box, folder and combination-name methods also set Test_AnyDialogOpened, so a test
 * can check whether any such dialog appeared. No field is ever reset here, so a test sets return
 * values before the call and reads the recorded ones afterwards.
 */
namespace Cyvofen.FMSCStudio.PrjFolder
{
    using System.Collections.Generic;
    using Cyvofen.Core.Interfaces.ProjectInterfaces;
    using Cyvofen.Core.Logging;
    using Cyvofen.Core.Message;
    using Cyvofen.Fmsc.Projects;

    public class DialogServiceStub : IDialogService
    {
        /// <summary>
        /// Set to true by most of the dialog methods and never cleared by this class, so a test
        /// that needs a fresh check must reset it or use a new stub.
        /// </summary>
        public bool Test_AnyDialogOpened;
        public string Test_OfdFilter;
        /// <summary>
        /// Returned unchanged by ShowOpenFileDialog; if left unset it is null, so the code under
        /// test sees neither confirm nor cancel.
        /// </summary>
        public bool? Test_OfdReturn;
        public string Test_OfdFilename;
        public string Test_MsgboxText;
        public string Test_MsgboxCaption;
        /// <summary>
        /// Shared by all three ShowMessageBox overloads; if left unset it is MessageBoxResult.None.
        /// </summary>
        public System.Windows.MessageBoxResult Test_MsgboxReturn;
        public bool Test_MsgboxCalled;
        public string Test_SfdFilter;
        public bool? Test_SfdReturn;
        public bool Test_SfdCalled;
        public string Test_SfdFilename;

        /// <summary>
        /// Hands out Test_OfdFilename as the chosen path whatever Test_OfdReturn says, so a test of
        /// the cancel path still gets that name passed out.
        /// </summary>
        public bool? ShowOpenFileDialog(string filter, out string filePath)
        {
            Test_AnyDialogOpened = true;
            Test_OfdFilter = filter;
            filePath = Test_OfdFilename;
            return Test_OfdReturn;
        }

        public System.Windows.MessageBoxResult ShowMessageBox(string messageText)
        {
            Test_AnyDialogOpened = true;
            Test_MsgboxCalled = true;
            Test_MsgboxText = messageText;
            return Test_MsgboxReturn;
        }

        /// <summary>
        /// Overwrites both text and caption; the one-argument overload leaves the caption from an
        /// earlier call in place.
        /// </summary>
        public System.Windows.MessageBoxResult ShowMessageBox(string messageText, string caption)
        {
            Test_AnyDialogOpened = true;
            Test_MsgboxCalled = true;
            Test_MsgboxText = messageText;
            Test_MsgboxCaption = caption;
            return Test_MsgboxReturn;
        }

        /// <summary>
        /// defaultName is neither stored nor used; only the filter is recorded, and
        /// Test_SfdFilename is passed out.
        /// </summary>
        public bool? ShowSaveFileDialog(string filter, string defaultName, out string filePath)
        {
            Test_AnyDialogOpened = true;
            Test_SfdCalled = true;
            Test_SfdFilter = filter;
            filePath = Test_SfdFilename;
            return Test_SfdReturn;
        }

        public bool Test_FdCalled;
        public bool Test_FdReturn;
        public string Test_FdFolder;
        public string Test_FdMessage;

        public bool ShowSelectFolderDialog(string message, out string folder)
        {
            Test_AnyDialogOpened = true;
            Test_FdCalled = true;
            Test_FdMessage = message;
            folder = Test_FdFolder;
            return Test_FdReturn;
        }

        /// <summary>
        /// button and image are not recorded, so a test can check only the text and caption for
        /// this overload.
        /// </summary>
        public System.Windows.MessageBoxResult ShowMessageBox(string messageText, string caption, System.Windows.MessageBoxButton button, System.Windows.MessageBoxImage image)
        {
            Test_AnyDialogOpened = true;
            Test_MsgboxCalled = true;
            Test_MsgboxText = messageText;
            Test_MsgboxCaption = caption;
            return Test_MsgboxReturn;
        }

        /// <summary>
        /// Defaults to false, unlike the file-dialog return fields, which start as null.
        /// </summary>
        public bool? Test_ShowTextInputWindowCombinationNameRetVal = false;
        public bool Test_ShowTextInputWindowCombinationNameCalled;
        public IMainProject Test_ShowTextInputWindowCombinationNameMainPrj;
        public ICombinationCore Test_ShowTextInputWindowCombinationNameCombiPrj;

        public bool? ShowTextInputWindowCombinationName(IMainProject mainProject, ICombinationCore combinationProject)
        {
            Test_AnyDialogOpened = true;
            Test_ShowTextInputWindowCombinationNameCalled = true;
            Test_ShowTextInputWindowCombinationNameMainPrj = mainProject;
            Test_ShowTextInputWindowCombinationNameCombiPrj = combinationProject;
            return Test_ShowTextInputWindowCombinationNameRetVal;
        }

        public bool? Test_ShowSelectCombinationDialogRetVal = false;
        public bool Test_ShowSelectCombinationDialogCalled;
        public ICombinationCore Test_ShowSelectCombinationDialogOut;

        /// <summary>
        /// Records the call but not messages or the list, and leaves Test_AnyDialogOpened as it
        /// was.
        /// </summary>
        public bool? ShowSelectCombinationDialog(iMessages messages, List<ICombinationCore> combinations, out ICombinationCore selectedCombination)
        {
            this.Test_ShowSelectCombinationDialogCalled = true;
            selectedCombination = this.Test_ShowSelectCombinationDialogOut;
            return this.Test_ShowSelectCombinationDialogRetVal;
        }

        public bool Test_ShowCrashReportWindowCalled;
        public IProjectFolder Test_ShowCrashReportWindow_ProjectFolder;
        public ILog Test_ShowCrashReportWindow_Log;

        /// <summary>
        /// Stores both arguments for later inspection and does not touch Test_AnyDialogOpened.
        /// </summary>
        public void ShowCrashReportWindow(ILog log, IProjectFolder prjFolder)
        {
            this.Test_ShowCrashReportWindowCalled = true;
            this.Test_ShowCrashReportWindow_ProjectFolder = prjFolder;
            this.Test_ShowCrashReportWindow_Log = log;
        }
        
        public int Test_ProjectVersionOutdatedMessage_OldVersion;
        public int Test_ProjectVersionOutdatedMessage_NewVersion;
        /// <summary>
        /// Keeps only the two numbers; with no call flag, a test sees the call by finding them
        /// changed from their default of 0.
        /// </summary>
        public void ProjectVersionOutdatedMessage(int old, int newVersion)
        {
            this.Test_ProjectVersionOutdatedMessage_OldVersion = old;
            this.Test_ProjectVersionOutdatedMessage_NewVersion = newVersion;
        }

        public System.Version Test_ProgrammVersionOutdatedMessage_OldVersion;
        public System.Version Test_ProgrammVersionOutdatedMessage_NewVersion;

        public void ProgrammVersionOutdatedMessage(System.Version old, System.Version newVersion)
        {
            this.Test_ProgrammVersionOutdatedMessage_OldVersion = old;
            this.Test_ProgrammVersionOutdatedMessage_NewVersion = newVersion;
        }
    }
}
