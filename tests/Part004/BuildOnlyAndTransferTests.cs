using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using Cyvofen.Core;
using Cyvofen.Core.ApplicationConfiguration;
using Cyvofen.Core.Binary;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Message;
using Cyvofen.Core.Wrappers;
using Cyvofen.Fmsc.Communication;
using Cyvofen.Fmsc.Modules;
using Cyvofen.Fmsc.Modules.ProjectData;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.FMSCStudio;
using Cyvofen.FMSCStudio.MainWindow;
using Cyvofen.FMSCStudio.MainWindow.ProductKey;
using Cyvofen.FMSCStudio.PrjFolder;
using Cyvofen.FMSCStudio.PrjFolder.HashConfirm;
using Cyvofen.FMSCStudio.TransferTool;
using Cyvofen.FMSCStudio.UsbTransfer_Gui;
using LibUsbDotNet;
using Microsoft.CSharp;
using NUnit.Framework;
using Splash = Cyvofen.FMSCStudio.SplashScreen.SplashScreen;

namespace FMSCStudio.Tests.Part004
{
    /// <summary>
    /// -b (the start's loader and the main window's constructor with buildOnly, run as a process of its own since the
    /// start ends it with Environment.Exit), the transfer tool's project folder, and the erase after a rejected hash.
    /// </summary>
    [TestFixture]
    public class BuildOnlyAndTransferTests
    {
        /// <summary>
        /// A project with a simulator, saved (without a build) as the main window saves it: the one that builds, or
        /// the master with an app module joined to nothing.
        /// </summary>
        private static string savedProject(string name, bool builds = false)
        {
            string file = Path.Combine(Path.GetTempPath(), name + ProjectFolder.FileExtension());
            ProjectJobTests.SimulatorFolder folder = new ProjectJobTests.SimulatorFolder(new DialogServiceStub { Test_SfdReturn = true, Test_SfdFilename = file }) { NextName = "Sim 1" };
            if (builds)
                CheckAndBuildTests.AddMasterSlaveAndAppModule(folder.MainProject);
            else
            {
                folder.MainProject.Update(new PassiveDevice(ProgramSession.Main.AllBaseObjects.First(o => ((IBaseIdObject)o).Id == "Cyvofen_Id_Dev_0_FMSC_Master_Eco")));
                folder.MainProject.Update(new PassiveAppModule(ProgramSession.Main.AllowedBaseObjects.OfType<IBaseAppModule>().Cast<iBaseObject>().Single()));
            }
            folder.NewSimulator();
            folder.SaveToFileWithoutBuild(null);
            return file;
        }

        /// <summary>
        /// What ZalraTix.exe -b does (FMSCStudioApp.Main -> SplashScreen): the constructor's steps up to its loader
        /// (its window is not made; the user configuration is a temporary copy, whose empty key the key dialog's
        /// Trial answers), then SplashScreen's own startApp, which loads the catalogue and runs the main window's
        /// build-only constructor on a thread of its own; that ends the process.
        /// </summary>
        public static void BuildOnly(string file)
        {
            string appPath = AppDomain.CurrentDomain.BaseDirectory;
            AppSettingsReaderWrap settings = new AppSettingsReaderWrap();
            Messages.Global = new Messages();
            Log.Global = new Log(LoggingLevel.APP_FLOW);
            string config = Path.GetTempFileName();
            File.Copy(appPath + (string)settings.GetValue("editableConfig", typeof(string)), config, true);
            ApplicationConfig.Load(config);

            Splash splash = (Splash)FormatterServices.GetUninitializedObject(typeof(Splash));
            Action<string, object> set = (name, value) => typeof(Splash).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(splash, value);
            Func<string, object[], object> call = (name, arguments) => typeof(Splash).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(splash, arguments);
            set("_EC", new ErrorConfig(typeof(Splash).Assembly.GetManifestResourceStream("Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml"), "FMSCStudio", 146));
            set("_filename", file);
            set("_buildonly", true);
            call("initializeMessages", new object[] { ApplicationConfig.Instanz, appPath + (string)settings.GetValue("PathMessages", typeof(string)) });
            ProductKey_VM trial = new ProductKey_VM(null, Messages.Global);
            trial.TrialRequest();
            set("_pKeyType", new ProductKeyValidation().VerifyKey(trial.Key));
            call("startApp", null);
        }

        /// <summary>
        /// Runs BuildOnly in a process of its own in the test output (the program's data and settings beside it;
        /// Mono maps the settings' Windows paths); its exit code.
        /// </summary>
        private static int runBuildOnly(string file, string call = "BuildOnly")
        {
            string exe = Path.Combine(TestContext.CurrentContext.TestDirectory, "BuildOnly.exe");
            CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters(new[] { typeof(BuildOnlyAndTransferTests).Assembly.Location }, exe) { GenerateExecutable = true },
                "class P { static void Main(string[] a) { " + typeof(BuildOnlyAndTransferTests).FullName + "." + call + "(a[0]); } }");
            Assert.IsFalse(built.Errors.HasErrors, string.Join("\n", built.Errors.Cast<CompilerError>()));
            File.Copy(Path.Combine(TestContext.CurrentContext.TestDirectory, "ZalraTix.exe.config"), exe + ".config", true);
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" \"" + file + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process run = Process.Start(start))
            {
                TestContext.WriteLine(run.StandardOutput.ReadToEnd());
                run.WaitForExit();
                return run.ExitCode;
            }
        }

        [Test]
        public void BuildOnly_BuildsAndSavesAProjectWithASimulator_AFailedBuildEndsWithCode13()
        {
            string file = savedProject("BuildOnly", true);
            File.SetLastWriteTimeUtc(file, new DateTime(2020, 1, 1));

            Assert.AreEqual(0, runBuildOnly(file), "-b did not end as a build that succeeded");
            Assert.Greater(File.GetLastWriteTimeUtc(file).Year, 2020, "-b did not save the project");
            ProjectFolder opened = ProgramSession.NewProjectFolder();
            Assert.IsNotNull(opened.LoadFromFile(file));
            Assert.AreEqual(1, opened.SimulatorProjects.Count);
            Assert.IsTrue(opened.BuildMain.CanUpload(), "the saved build is not the one -b made");
            CollectionAssert.Contains(opened.BuildMain.GetModules().Select(m => m.ModulNumber).ToArray(), 500u);

            Assert.AreEqual(13, runBuildOnly(savedProject("BuildOnlyFails")), "not the start error code of a failed build");
        }

        /// <summary>The start's report of a device container it cannot load (SplashScreen, error 8) under -b.</summary>
        public static void StartError(string place)
        {
            StartupException.Handling(new FE_ErrorException(new Error(new ErrorConfig(null, "FMSCStudio", 146), 8, 1)), place, 8, true);
        }

        [Test]
        public void BuildOnly_AStartErrorIsPrintedWithItsDebugString_AndEndsWithItsCode()
        {
            // Error.ToDebugString lists the process's modules; under Mono some have no version
            Assert.AreEqual(8, runBuildOnly("startApp:initialize Devices", "StartError"));
        }

        [Test]
        public void TransferTool_OpensAProjectOfTheMainWindowWithAnAppModuleAndASimulator()
        {
            string file = savedProject("TransferTool");
            TransferToolVM tool = new TransferToolVM(KeyType.Transfer, ProgramSession.Main, ProgramSession.Combination, ProgramSession.Simulator, ProgramSession.Layout);
            ProjectFolder folder = (ProjectFolder)typeof(TransferToolVM).GetField("_ProjectFolder", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tool);

            Assert.AreEqual(file, folder.LoadFromFile(file));
            Assert.AreEqual(1, folder.MainProject.GetCore.PassiveAppModul.All().Count);
            Assert.AreEqual(1, folder.SimulatorProjects.Count);
            tool.closeTransferTool();
        }

        [Test]
        public void RejectedHash_TheProjectIsErasedFromBothCpus()
        {
            string config = Path.Combine(Path.GetTempPath(), "RejectedHash.ApplicationConfiguration.xml");
            File.Copy(Path.Combine(TestContext.CurrentContext.TestDirectory, "data", "Config", "ApplicationConfiguration.xml"), config, true);
            IApplicationConfig before = ApplicationConfig.Instanz;
            ApplicationConfig.Load(config);
            PlainUsbDevice plugged = PlainUsbDevice.Plug(0x0123);
            try
            {
                using (ConnectedDeviceManager manager = new ConnectedDeviceManager(new Log(LoggingLevel.ALL), new IBaseDevice[0]))
                {
                    IConnectedDevice device = manager.ConnectedDevices.Single();
                    // a project as UploadProject sends it: id and name to CPU1, a module to CPU2, the history to both
                    BinaryData data = new BinaryData(new byte[] { 1, 2, 3, 4 });
                    data.AddModuleNr(501);
                    data.AddCRC();
                    UsbTransfer transfer = new UsbTransfer(device);
                    ManualResetEvent uploaded = new ManualResetEvent(false);
                    transfer.EventUploadFinished += () => uploaded.Set();
                    transfer.UploadModulesAsync(new UsbTransferData.UploadData { Modules = new IModul[] {
                        new ProjectIdModule(new byte[20], ProjectIdModule.SourceType.ProjectHash), new ProjectNameModule("Line 4"),
                        new Modul(data.ToByteArray()) { ModulNumber = 501, CPU1 = false, CPU2 = true } } });
                    Assert.IsTrue(uploaded.WaitOne(60000), "the upload did not finish");

                    // the hash window reads the device's hash, which stops the communication; the user rejects it
                    Assert.IsNotNull(new ShowAndConfirmHash(null, device).GetHashDevice());
                    UsbTransferProgressGui.eraseUserAreaOfEachCpu(device);

                    IModul module;
                    foreach (var kept in new[] { new { Cpu = CPU.One, Nr = 106u }, new { Cpu = CPU.Two, Nr = 501u }, new { Cpu = CPU.Two, Nr = 113u } })
                    {
                        device.StartCortexCommunication(kept.Cpu);
                        device.GetModule(kept.Nr, out module);
                        Assert.IsNull(module, "CPU " + kept.Cpu + " kept module " + kept.Nr);
                    }
                    device.StopCortexCommunication();
                }
            }
            finally
            {
                plugged.Unplug();
                ApplicationConfig.Instanz = before;
            }
        }
    }
}
