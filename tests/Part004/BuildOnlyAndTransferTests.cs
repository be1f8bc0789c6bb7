using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Cyvofen.Core;
using Cyvofen.Core.ApplicationConfiguration;
using Cyvofen.Core.Binary;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Fmsc.Communication;
using Cyvofen.Fmsc.Modules;
using Cyvofen.Fmsc.Modules.ProjectData;
using Cyvofen.FMSCStudio.MainWindow;
using Cyvofen.FMSCStudio.PrjFolder;
using Cyvofen.FMSCStudio.PrjFolder.HashConfirm;
using Cyvofen.FMSCStudio.UsbTransfer_Gui;
using LibUsbDotNet;
using Microsoft.CSharp;
using NUnit.Framework;

namespace FMSCStudio.Tests.Part004
{
    /// <summary>
    /// -b (the main window's constructor with buildOnly, run as its own process because the start ends it with
    /// Environment.Exit), the transfer tool's project folder and the erase after a rejected hash.
    /// </summary>
    [TestFixture]
    public class BuildOnlyAndTransferTests
    {
        /// <summary>What ZalraTix.exe -b does once the catalogue is loaded: the main window's constructor with buildOnly.</summary>
        public static void BuildOnly(string file)
        {
            new FMSCStudioWindow(file, KeyType.Full, true, ProgramSession.Main, ProgramSession.Combination, ProgramSession.Simulator, ProgramSession.Layout);
        }

        /// <summary>Runs BuildOnly in a process of its own (with the program's settings) and gives its exit code.</summary>
        private static int runBuildOnly(string file)
        {
            string exe = Path.Combine(TestContext.CurrentContext.TestDirectory, "BuildOnly.exe");
            CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters(new[] { typeof(BuildOnlyAndTransferTests).Assembly.Location }, exe) { GenerateExecutable = true },
                "class P { static void Main(string[] a) { " + typeof(BuildOnlyAndTransferTests).FullName + ".BuildOnly(a[0]); } }");
            Assert.IsFalse(built.Errors.HasErrors, string.Join("\n", built.Errors.Cast<CompilerError>()));
            File.Copy(Path.Combine(ProgramSession.ProgramFolder, "ZalraTix.exe.config"), exe + ".config", true);
            using (Process run = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" \"" + file + "\"") { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                TestContext.WriteLine(run.StandardOutput.ReadToEnd());
                run.WaitForExit();
                return run.ExitCode;
            }
        }

        /// <summary>The project of a new main window, saved without a build under the given file.</summary>
        private static ProjectFolder saved(string file)
        {
            ProjectFolder folder = ProgramSession.NewProjectFolder(new DialogServiceStub { Test_SfdReturn = true, Test_SfdFilename = file });
            folder.SaveToFileWithoutBuild(null);
            return folder;
        }

        [Test]
        public void BuildOnly_AProjectThatDoesNotBuildEndsWithTheStartErrorCode13()
        {
            string file = Path.Combine(Path.GetTempPath(), "BuildOnlyEmpty" + ProjectFolder.FileExtension());
            saved(file);

            Assert.AreEqual(13, runBuildOnly(file), "the failed build ended with another code");
        }

        [Test]
        public void RejectedHash_TheProjectIsErasedFromBothCpus()
        {
            string config = Path.Combine(Path.GetTempPath(), "RejectedHash.ApplicationConfiguration.xml");
            File.Copy(Path.Combine(TestContext.CurrentContext.TestDirectory, "data", "Config", "ApplicationConfiguration.xml"), config, true);
            ApplicationConfig.Load(config);
            PlainUsbDevice plugged = PlainUsbDevice.Plug(0x0123);
            using (ConnectedDeviceManager manager = new ConnectedDeviceManager(new Log(LoggingLevel.ALL), new IBaseDevice[0]))
            {
                IConnectedDevice device = manager.ConnectedDevices.Single();
                // a project uploaded as UploadProject sends it: its id and name to CPU1, a module to CPU2, the history to both
                BinaryData data = new BinaryData(new byte[] { 1, 2, 3, 4 });
                data.AddModuleNr(501);
                data.AddCRC();
                UsbTransfer transfer = new UsbTransfer(device);
                System.Threading.ManualResetEvent uploaded = new System.Threading.ManualResetEvent(false);
                transfer.EventUploadFinished += () => uploaded.Set();
                transfer.UploadModulesAsync(new UsbTransferData.UploadData { Modules = new IModul[] {
                    new ProjectIdModule(new byte[20], ProjectIdModule.SourceType.ProjectHash), new ProjectNameModule("Line 4"),
                    new Modul(data.ToByteArray()) { ModulNumber = 501, CPU1 = false, CPU2 = true } } });
                Assert.IsTrue(uploaded.WaitOne(60000), "the upload did not finish");

                // the hash window reads the device's hash (and stops the communication); the user rejects it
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
            plugged.Unplug();
        }
    }
}
