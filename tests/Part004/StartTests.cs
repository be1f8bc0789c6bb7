/*
 * Tests the start-up steps that run without a window: the splash screen's message and language
 * setup, the program's uninstall switch run as a process of its own, and the log. Each test works
 * in a fresh temporary folder and may replace the global configuration and messages. SetUp saves
 * the global configuration, messages and log, and TearDown puts them back and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Cyvofen.Core;
using Cyvofen.Core.ApplicationConfiguration;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Message;
using Cyvofen.FMSCStudio;
using NUnit.Framework;
using Splash = Cyvofen.FMSCStudio.SplashScreen.SplashScreen;

namespace FMSCStudio.Tests.Part004
{
    /// <summary>
    /// The start's steps that need no window (SplashScreen, FMSCStudioApp.Main) and the log they set up.
    /// </summary>
    [TestFixture]
    public class StartTests
    {
        private string _Temp;
        private IApplicationConfig _Config;
        private iMessages _Messages;
        private ILog _Log;

        [SetUp]
        public void SaveGlobals()
        {
            // A new GUID per test keeps runs from sharing files; TearDown deletes this folder with
            // everything in it.
            _Temp = Path.Combine(Path.GetTempPath(), "fmsc-start-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_Temp);
            // ApplicationConfig.Load and startMessages replace these globals, so later fixtures
            // would see a test's state unless TearDown restores them.
            _Config = ApplicationConfig.Instanz;
            _Messages = Messages.Global;
            _Log = Log.Global;
        }

        [TearDown]
        public void RestoreGlobals()
        {
            ApplicationConfig.Instanz = _Config;
            Messages.Global = _Messages;
            Log.Global = _Log;
            Directory.Delete(_Temp, true);
        }

        private static string programData(string relative)
        {
            // Shipped data files are read from the checkout that SourceTree finds, not from the
            // test output.
            return Path.Combine(SourceTree.Root, "004_CyvofenFMSCStudio", "Data", "Files", relative);
        }

        /// <summary>
        /// SplashScreen's message step (initializeMessages) on a fresh Messages.Global, as the start runs it;
        /// the window itself is not made (its constructor needs a running WPF application).
        /// </summary>
        private static void startMessages(string messagesFolder)
        {
            Messages.Global = new Messages();
            // GetUninitializedObject makes the splash instance without running its constructor,
            // and reflection reaches the non-public method; the call gets the current
            // configuration and the given messages folder.
            object splash = FormatterServices.GetUninitializedObject(typeof(Splash));
            typeof(Splash).GetMethod("initializeMessages", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(splash, new object[] { ApplicationConfig.Instanz, messagesFolder });
        }

        [Test]
        public void FirstStart_UserConfigurationTakesTheLanguage_ASwitchedLanguageLoadsAtTheNextStart()
        {
            // first start: the shipped user configuration is copied to the user's folder and loaded from there
            string userConfig = Path.Combine(_Temp, "ApplicationConfiguration.xml");
            File.Copy(programData(Path.Combine("Config", "ApplicationConfiguration.xml")), userConfig);
            ApplicationConfig.Load(userConfig);
            string messages = Path.Combine(_Temp, "Messages");
            Directory.CreateDirectory(messages);
            File.Copy(programData(Path.Combine("Messages", "Messages_en.csv")), Path.Combine(messages, "Messages_en.csv"));
            File.WriteAllText(Path.Combine(messages, "Messages_de.csv"), "Message_Id;Message\nCyvofen_Id_Gui_MainWindow_OverlayMsg_OpeningFile;Datei wird geöffnet\n");
            // With no Language entry the start has to pick a language itself; the reload below
            // shows it also wrote that choice to the file.
            ApplicationConfig.Instanz.Entrys.RemoveAll(e => e.Key == "Language");

            startMessages(messages);

            // The language list comes from the CSV files in the folder: Messages_de.csv and
            // Messages_en.csv give de and en.
            CollectionAssert.AreEquivalent(new[] { "de", "en" }, Messages.Global.LanguageNames.Keys);
            ApplicationConfig.Load(userConfig);
            Assert.IsTrue(ApplicationConfig.Instanz.Entrys.Exists(e => e.Key == "Language"), "the start stores the system language");
            // Whichever language the system gave, the id must resolve to a text, which the test
            // takes to be one not starting with NO_MSG.
            StringAssert.DoesNotStartWith("NO_MSG", Messages.Global.Get("Cyvofen_Id_Gui_MainWindow_OverlayMsg_OpeningFile"));

            // the language menu stores the choice; the next start loads its messages
            ApplicationConfig.Instanz.Entrys.Find(e => e.Key == "Language").Value = "de";
            // Saving and then reloading gives the state that the next start finds on disk.
            ApplicationConfig.Instanz.Save();
            ApplicationConfig.Load(userConfig);
            startMessages(messages);
            Assert.AreEqual("de", Messages.Global.CountryCode);
            Assert.AreEqual("Datei wird geöffnet", Messages.Global.Get("Cyvofen_Id_Gui_MainWindow_OverlayMsg_OpeningFile"));

            // a stored language without messages runs in English and stays stored
            ApplicationConfig.Instanz.Entrys.Find(e => e.Key == "Language").Value = "fr";
            startMessages(messages);
            Assert.AreEqual("en", Messages.Global.CountryCode);
            // With no French file in the folder, the English file supplies this text.
            Assert.AreEqual("Opening file", Messages.Global.Get("Cyvofen_Id_Gui_MainWindow_OverlayMsg_OpeningFile"));
            Assert.AreEqual("fr", ApplicationConfig.Instanz.Entrys.Find(e => e.Key == "Language").Value);
        }

        [Test]
        public void Uninstall_RemovesTheVersionFolderAndTheProgramFolderOnlyWhenNoOtherVersionIsLeft()
        {
            // ZalraTix.exe -uninstall on the folders the program names (Tools.UserDataFolderByVersion, UserDataFolder;
            // made here if missing): the version folder goes, the program folder only if empty then
            Assembly program = typeof(FMSCStudioApp).Assembly;
            string version = Tools.UserDataFolderByVersion(program);
            string folder = Tools.UserDataFolder(program);
            string other = Path.Combine(folder, "0.9.0.0");
            // Assume makes the test inconclusive rather than failed unless the version folder is
            // empty and the program folder holds only this version's folder, so the uninstall
            // never runs over data from a real start.
            Assume.That(Tools.IsDirectoryEmpty(version) && Directory.GetFileSystemEntries(folder).All(e => Path.GetFileName(e) == program.GetName().Version.ToString()),
                "the user data folder holds data of a real start: " + folder);
            // A file in the version folder means the uninstall has to remove a folder that is not
            // empty.
            File.WriteAllText(Path.Combine(version, "ApplicationConfiguration.xml"), "<ApplicationConfig/>");
            Directory.CreateDirectory(other);
            try
            {
                // On the first run the version folder must go, while the sibling version folder
                // keeps the program folder in place.
                uninstall();
                Assert.IsFalse(Directory.Exists(version), "the version folder is left");
                Assert.IsTrue(Directory.Exists(other), "another version's data is removed");

                // With the sibling gone, the second run finds the program folder empty and must
                // remove it too.
                Directory.Delete(other);
                uninstall();
                Assert.IsFalse(Directory.Exists(folder), "the empty program folder is left");
            }
            finally
            {
                // Cleanup removes only what the test made; the program folder is deleted only if
                // nothing else is left in it.
                if (Directory.Exists(version))
                    Directory.Delete(version, true);
                if (Directory.Exists(other))
                    Directory.Delete(other);
                if (Directory.Exists(folder) && Tools.IsDirectoryEmpty(folder))
                    Directory.Delete(folder);
            }
        }

        /// <summary>Runs ZalraTix.exe -uninstall (of the test output, beside the no-op WPF) in a process of its own.</summary>
        private static void uninstall()
        {
            // The assembly runs under mono with -uninstall; redirecting standard output requires
            // UseShellExecute to be false.
            using (Process run = Process.Start(new ProcessStartInfo("mono", "\"" + typeof(FMSCStudioApp).Assembly.Location + "\" -uninstall") { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                // Reading the output to its end before WaitForExit keeps the child process from
                // blocking on a full pipe.
                string output = run.StandardOutput.ReadToEnd();
                run.WaitForExit();
                // The output serves as the failure message, and [SUCCESS] in it marks a finished
                // uninstall.
                Assert.AreEqual(0, run.ExitCode, output);
                StringAssert.Contains("[SUCCESS]", output);
            }
        }

        [Test]
        public void Log_KeepsMessagesUpToItsLevelAndEveryExceptionWithItsErrorIds()
        {
            // the start's log; the crash report writes its exceptions (Messages(EXCEPTIONS))
            Log log = new Log(LoggingLevel.APP_FLOW);
            string raised = null;
            int dumps = 0;
            log.Event_NewLoggingMessage += (sender, message, level) => raised = message;
            log.Event_CrashDumpRequest += () => dumps++;

            log.Add(this, "project opened", LoggingLevel.USER_ACTIONS);
            StringAssert.EndsWith("message: project opened", raised);
            log.Add(this, "every detail", LoggingLevel.ALL);
            // The expected ending 216-7-3 shows the order of the error id: the config's number
            // 216, then the second argument 7, then the first argument 3.
            Error error = new Error(new ErrorConfig(null, "FMSCStudio", 216), 3, 7);
            // The Error sits in the inner exception, so the log has to find it below the wrapping
            // InvalidOperationException.
            log.AddException(new InvalidOperationException("wrapped", new FE_ErrorException(error)), false);

            // The two kept entries are the user-action message and the exception.
            Assert.AreEqual(2, log.Messages(LoggingLevel.ALL).Length, "a message above the level is not kept");
            string exception = log.Messages(LoggingLevel.EXCEPTIONS).Single();
            StringAssert.EndsWith("216-7-3", exception);
            // The single exception raises exactly one crash dump request.
            Assert.AreEqual(1, dumps);
            Assert.IsFalse(log.IsProgramTerminationPending);
        }
    }
}
