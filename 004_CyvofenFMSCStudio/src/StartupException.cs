using System;
using System.Windows;
using System.Threading;
using System.Windows.Interop;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Logging;
using Cyvofen.FMSCStudio.CrashReportView;

namespace Cyvofen.FMSCStudio
{
    static class StartupException
    {
        /// <summary>
        /// Struct of the exit codes to return in case startup method fails.
        /// </summary>
        public struct ExitCode
        {
            public const int OK = 0;
            public const int ERROR_initializeMessageSystem = 1;
            public const int ERROR_initializeProjectFolder = 2;
            public const int ERROR_initializeBaseLayout = 3;
            public const int ERROR_initializeBaseObjectProviderMain = 4;
            public const int ERROR_initializeBaseCombination = 5;
            public const int ERROR_initializeAccessManagement = 6;
            public const int ERROR_initializeGrafics = 7;
            public const int ERROR_initializeDevices = 8;
            /// <summary>
            /// The error_initialize base object provider combination
            /// </summary>
            public const int ERROR_initializeBaseObjectProviderCombination = 9;
            /// <summary>
            /// The error_initialize base combination inputs
            /// </summary>
            public const int ERROR_initializeBaseCombinationInputs = 10;
            /// <summary>
            /// The error_project file open
            /// </summary>
            public const int ERROR_ProjectFileOpen = 11;
            /// <summary>
            /// The error_project file read
            /// </summary>
            public const int ERROR_ProjectFileRead = 12;
            /// <summary>
            /// The startup error in FMSC Studio: build for 64 not possible on 32bit system.
            /// </summary>
            public const int ERROR_BuildNotPossible = 13;
            /// <summary>
            /// The error_initialize base combination outputs
            /// </summary>
            public const int ERROR_initializeBaseCombinationOutputs = 14;
            /// <summary>
            /// The error_loading rules
            /// </summary>
            public const int ERROR_loadingRules = 15;
            /// <summary>
            /// The error_ file dialog service_ call_ show message box
            /// </summary>
            public const int ERROR_FileDialogService_Call_ShowMessageBox = 16;
            /// <summary>
            /// The error_ file dialog service_ call_ show open file dialog
            /// </summary>
            public const int ERROR_FileDialogService_Call_ShowOpenFileDialog = 17;
            /// <summary>
            /// The error_ file dialog service_ call_ show save file dialog
            /// </summary>
            public const int ERROR_FileDialogService_Call_ShowSaveFileDialog = 18;
            /// <summary>
            /// The error_ file dialog service_ call_ show select folder dialog
            /// </summary>
            public const int ERROR_FileDialogService_Call_ShowSelectFolderDialog = 19;
            /// <summary>
            /// The error_ application config
            /// </summary>
            public const int ERROR_ApplicationConfig = 20;
            /// <summary>
            /// The error_ copy files to app data
            /// </summary>
            public const int ERROR_CopyFilesToAppData = 21;
            /// <summary>
            /// The error_ no valid product key
            /// </summary>
            public const int ERROR_NoValidProductKey = 22;
            /// <summary>
            /// The error_ file not exists
            /// </summary>
            public const int ERROR_FileNotExists = 23;
            /// <summary>
            /// The error_ file dialog service_ call_ crash report window
            /// </summary>
            public const int ERROR_FileDialogService_Call_CrashReportWindow = 24;
            /// <summary>
            /// The error_ file dialog service_ call_ project version outdated message
            /// </summary>
            public const int ERROR_FileDialogService_Call_ProjectVersionOutdatedMessage = 25;
        }
        /// <summary>
        /// Set before any branch so the STA thread started below, which only receives the
        /// exception, exits with the same code the caller passed.
        /// </summary>
        private static int _Exitcode;

        /// <summary>
        /// Handling the specified e.
        /// </summary>
        /// <param name="e">The e.</param>
        /// <param name="problemort">The problemort.</param>
        /// <param name="exitcode">The exitcode.</param>
        /// <param name="buildonly">if set to <c>true</c> [buildonly].</param>
        public static void Handling(Exception e, string problemort, int exitcode, bool buildonly)
        {
            // Stored in a static field, so a second call to Handling before the process ends
            // overwrites the code the first call's dialog will exit with.
            _Exitcode = exitcode;
            // In console build mode no dialog is shown; the error goes to standard output and the
            // process ends at once with the given code.
            if (buildonly)
            {

                // FE_ErrorException carries its own error object, whose debug string is printed in
                // place of the plain message.
                FE_ErrorException feException = e as FE_ErrorException;
                if(feException != null)
                {
                    Console.WriteLine("FMSC Studio startup Exception >" + problemort + ": \n" + feException.error.ToDebugString());
                }
                else
                {
                    Console.WriteLine("FMSC Studio startup Exception > " + problemort + ": " + e.Message);
                }
                Environment.Exit(_Exitcode);
                // Not reached, since Environment.Exit does not return; it only keeps the method
                // from falling through to the dialog path.
                return;
            }
            // WPF windows need an STA thread, so from an MTA thread the crash report is shown on a
            // new STA thread instead of here.
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.MTA)
            {
                Thread t = new Thread(new ParameterizedThreadStart(showError));
                t.SetApartmentState(ApartmentState.STA);
                t.Start(e);
                // The calling thread never returns; it waits until showError ends the process
                // through Environment.Exit, so startup code after this call does not run.
                while (true)
                {
                    Thread.Sleep(100);
                }
            }
            // The exception is added to the global log before the view model is built, so the
            // crash report created from Log.Global includes it.
            Log.Global.AddException(e, false);
            CrashReportVM crashReportVM = new CrashReportVM(Log.Global, null);
            CrashReport CrashReport = new CrashReport(crashReportVM);

            // ShowDialog blocks until the user closes the report; only then does the process exit.
            CrashReport.ShowDialog();
            Environment.Exit(_Exitcode);
        }
        
        /// <summary>
        /// Shows the error.
        /// </summary>
        /// <param name="error">The error.</param>
        static private void showError(object error)
        {
            // The thread start argument is an object; a non-Exception argument becomes null here
            // and is passed to the log as null.
            Exception exception = error as Exception;
            Log.Global.AddException(exception, false);
            CrashReportVM crashReportVM = new CrashReportVM(Log.Global, null);
            CrashReport CrashReport = new CrashReport(crashReportVM);
            CrashReport.ShowDialog();
            // Ends the whole process, which also releases the caller's thread still waiting in the
            // sleep loop.
            Environment.Exit(_Exitcode);
        }
    }
}
