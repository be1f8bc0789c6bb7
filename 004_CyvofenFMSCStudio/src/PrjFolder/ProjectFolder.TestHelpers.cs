using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Message;
using Cyvofen.Core.Wrappers;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.Fmsc.Simulator;

namespace Cyvofen.FMSCStudio.PrjFolder
{
    public partial class ProjectFolder
    {
        /// <summary>
        /// Stubs and helpers of the test pieces that none of the pieces declares.
        /// </summary>
        public partial class Test_ProjectFolder
        {
            /// <summary>
            /// Dialog service for the SelectSavePath tests: the answers are queued and used in the
            /// order of the calls; every call and every text shown is recorded.
            /// </summary>
            private class DialogServiceStub_ForSelectSavePath : IDialogService
            {
                public class ShowSelectFolderDialog_returnValue
                {
                    public string folder;
                    public bool returnValue;
                }

                public List<ShowSelectFolderDialog_returnValue> ShowSelectFolderDialog_returnValueList = new List<ShowSelectFolderDialog_returnValue>();
                public List<string> ShowSelectFolderDialog_message = new List<string>();
                public List<MessageBoxResult> ShowMessageBox_result = new List<MessageBoxResult>();
                public List<string> ShowMessageBox_messageText = new List<string>();
                public List<string> callList = new List<string>();

                public bool ShowSelectFolderDialog(string message, out string folder)
                {
                    ShowSelectFolderDialog_returnValue answer = ShowSelectFolderDialog_returnValueList[ShowSelectFolderDialog_message.Count];
                    callList.Add("ShowSelectFolderDialog");
                    ShowSelectFolderDialog_message.Add(message);
                    folder = answer.folder;
                    return answer.returnValue;
                }

                public MessageBoxResult ShowMessageBox(string messageText)
                {
                    MessageBoxResult answer = ShowMessageBox_result[ShowMessageBox_messageText.Count];
                    callList.Add("ShowMessageBox");
                    ShowMessageBox_messageText.Add(messageText);
                    return answer;
                }

                public bool? ShowOpenFileDialog(string filter, out string filePath) { throw new NotImplementedException(); }
                public bool? ShowSaveFileDialog(string filter, string defaultName, out string filePath) { throw new NotImplementedException(); }
                public MessageBoxResult ShowMessageBox(string messageText, string caption) { throw new NotImplementedException(); }
                public MessageBoxResult ShowMessageBox(string messageText, string caption, MessageBoxButton button, MessageBoxImage image) { throw new NotImplementedException(); }
                public bool? ShowTextInputWindowCombinationName(IMainProject mainProject, ICombinationCore combinationProject) { throw new NotImplementedException(); }
                public bool? ShowSelectCombinationDialog(iMessages messages, List<ICombinationCore> combinations, out ICombinationCore selectedCombination) { throw new NotImplementedException(); }
                public void ShowCrashReportWindow(ILog log, IProjectFolder prjFolder) { throw new NotImplementedException(); }
                public void ProjectVersionOutdatedMessage(int old, int newVersion) { throw new NotImplementedException(); }
                public void ProgrammVersionOutdatedMessage(Version old, Version newVersion) { throw new NotImplementedException(); }
            }

            /// <summary>
            /// File check for the SelectSavePath tests: the results of Exists are queued and used
            /// in the order of the calls; the paths asked for are recorded.
            /// </summary>
            private class FileStreamWrapStub__ForSelectSavePath : IFileStreamWrap
            {
                public List<bool> Exists_result = new List<bool>();
                public List<string> Exists_path = new List<string>();
                public int calls_to_Exists;

                public bool Exists(string path)
                {
                    bool result = Exists_result[calls_to_Exists];
                    calls_to_Exists++;
                    Exists_path.Add(path);
                    return result;
                }

                public Stream Open(string path, FileMode mode, FileAccess access) { throw new NotImplementedException(); }
            }

            /// <summary>
            /// Simulator whose controller the test sets; records whether it was deleted.
            /// </summary>
            private class SimulatorProjectStub : ProjectStubTemplateEmpty, ISimulatorProject
            {
                public ISimulatorController Test_SimuController;
                public bool Test_IsDeleteSimulatorCalled;

                public ISimulatorController SimuController { get { return Test_SimuController; } }

                public event Action<string, BuildErrorList, BuildErrorList> Event_SimulatorStoppedWithError;

                public void DeleteSimulation()
                {
                    Test_IsDeleteSimulatorCalled = true;
                }
            }

            /// <summary>
            /// Simulator controller that reports the running state the test sets and records a
            /// stop.
            /// </summary>
            private class SimuControllerStub : ISimulatorController
            {
                public bool Test_IsRunning;
                public bool Test_IsStopCalled;

                public bool IsRunning { get { return Test_IsRunning; } }

                public void Stop()
                {
                    Test_IsStopCalled = true;
                    Test_IsRunning = false;
                }

                public void Start() { throw new NotImplementedException(); }
                public void SwitchMainProjectDebugTarget(IProjectDebug debugTarget) { throw new NotImplementedException(); }

                public event Action<string> EventSimulatorHasMessage;
                public event Action<string, BuildErrorList, BuildErrorList> EventSimulatorStoppedWithMessage;
                public event Action<bool> EventIsRunningChanged;
            }

            /// <summary>
            /// Application configuration holding only the entries the test puts in.
            /// </summary>
            private class appConfigStub : Core.ApplicationConfiguration.AppConfigStubTemplateEmpty
            {
                public override List<Core.ApplicationConfiguration.Entry> Entrys
                {
                    get { return Test_Entries; }
                }

                public List<Core.ApplicationConfiguration.Entry> Test_Entries = new List<Core.ApplicationConfiguration.Entry>();
            }

            /// <summary>
            /// Log that drops every entry and records the last exception and whether it was to end
            /// the program.
            /// </summary>
            private class logStub : LogStubTemplate
            {
                public Exception Test_ExceptionAdded;
                public bool Test_CrashShutdown;

                public override void Add(object sender, string message, LoggingLevel level)
                {
                }

                public override void AddException(Exception e, bool programTermination)
                {
                    Test_ExceptionAdded = e;
                    Test_CrashShutdown = programTermination;
                }
            }

            /// <summary>
            /// Records whether EventBuildIsExecutable was raised and with which value.
            /// </summary>
            private class cp
            {
                public bool eventRaised;
                public bool eventResult;

                public void agc(bool isExecutable)
                {
                    eventRaised = true;
                    eventResult = isExecutable;
                }
            }

            /// <summary>
            /// Project folder that builds with the real generate_MainModule (testProjectFolder
            /// replaces it), so the generator overrides of a test are reached.
            /// </summary>
            private class generateProjectFolder : ProjectFolder
            {
                public generateProjectFolder(iBaseObjectProvider baseObjectsMain, iBaseObjectProvider baseObjectsCombination, iBaseObjectProvider baseObjectsSimulator, iBaseLayout layout, ILog logbook, Size initialSize, Boolean isAdmin, IDialogService dialogService, IFileStreamWrap fileStreamWrapper)
                    : base(baseObjectsMain, baseObjectsCombination, baseObjectsSimulator, layout, logbook, initialSize, isAdmin, dialogService, fileStreamWrapper)
                {
                }
            }
        }
    }
}
