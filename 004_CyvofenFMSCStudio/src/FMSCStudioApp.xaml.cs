/*
 * Starts the studio from a custom Main. After hooking the AppDomain's unhandled-exception event,
 * it reads the command line. It then either builds the application and its splash screen or, with
 * -uninstall, deletes the user data folders and reports to the console. The splash screen is
 * created in both build-only and normal mode, but only normal mode calls Run with it here.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Threading;
using Cyvofen.FMSCStudio.SplashScreen;
using Cyvofen.Core.Logging;
using Cyvofen.Core;
using System.Reflection;
using System.IO;
using Cyvofen.Core.Message;

namespace Cyvofen.FMSCStudio
{
    /// <summary>
    /// Interaction logic for FMSCStudioApp.xaml
    /// </summary>
    public partial class FMSCStudioApp : Application
    {
        // FMSCStudio.exe "-b"
        // "-b" = für Build (Console ausgabe..)

        [STAThread]
        public static void Main(string[] args)
        {
            // Fängt alle globalen Fehler ab
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            #region Console
            // Standard-Starten
            // Argumnet 0 = Pfad wo FileLocator.dll ist
            // Argument 1 = Pfad wo der FileDownloader.exe ist
            bool build_only = false;
            bool uninstall = false;
            string dllpath = string.Empty;
            string downloaderPath = null;

            if (args.Length >= 1)
            {
                // Each argument is trimmed and compared case-insensitively. For example, {"-B",
                // "lib", "more"} sets build-only, takes "lib" as dllpath and ignores "more".
                foreach (string arg in args)
                {
                    if (arg.Trim().ToLower(CultureInfo.InvariantCulture) == "-b")
                    {
                        build_only = true;
                    }
                    else if (arg.Trim().ToLower(CultureInfo.InvariantCulture) == "-uninstall")
                    {
                        uninstall = true;
                    }
                    else if (arg.Trim().ToLower(CultureInfo.InvariantCulture).StartsWith("-k"))
                    {
                        // The path is the text between the first "=" and any next one, as in
                        // "-k=tools\dl.exe". An argument with no "=" makes index 1 out of range.
                        downloaderPath = Regex.Split(arg, "=")[1];
                    }
                    else if (String.IsNullOrEmpty(dllpath))
                    {
                        dllpath = arg.Trim();
                    }
                }
            }

            if (!uninstall)
            {
                if (build_only)
                {
                    Console.WriteLine("startup build only " + dllpath);
                }

                // Startet die Applikation
                FMSCStudioApp app = new FMSCStudioApp();
                // InitializeComponent loads the resources declared in the application's XAML
                // before any window is created.
                app.InitializeComponent();
                FMSCStudio.SplashScreen.SplashScreen splash = new FMSCStudio.SplashScreen.SplashScreen(dllpath, build_only, downloaderPath, app);

                // Show splash screen first
                if (!build_only)
                {
                    app.Run(splash);
                }
            }
            else if (uninstall)
            {
                // FMSC Studio Data Path: AppData/Cyvofen/.../...
                var appdataversionedfolder = Tools.UserDataFolderByVersion(Assembly.GetExecutingAssembly());
                var appdatafolder = Tools.UserDataFolder(Assembly.GetExecutingAssembly());

                Console.WriteLine("ZalraTix Uninstall\r\n");

                Console.WriteLine("Removing Data Path: " + appdataversionedfolder);
                try
                {
                    // The versioned folder is deleted with all its contents. The parent is removed
                    // only when empty, so any other data beside it survives.
                    Directory.Delete(appdataversionedfolder, true);

                    // try to remove the parent folder, will only succedd if its empty
                    if(Tools.IsDirectoryEmpty(appdatafolder))
                    {
                        Directory.Delete(appdatafolder);
                    }
                    
                    Console.WriteLine("[SUCCESS]");
                }
                catch (Exception e)
                {
                    // Any failure is printed rather than thrown, and Main then returns normally.
                    Console.WriteLine("[ERROR] " + e.Message);
                }
            }

            #endregion
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // A thrown object that is not an Exception arrives here as null.
            var TheException = e.ExceptionObject as Exception;
            Log.Global.AddException(TheException, true);
        }

        private void FMSCStudioApp_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Handled is not set, so WPF's default handling of the exception continues after it
            // has been logged.
            Log.Global.AddException(e.Exception,true);
        }
    }
}
