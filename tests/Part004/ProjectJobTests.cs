/*
 * Runs the project menu's build and simulator jobs on project folders whose only device is the
 * shipped master. The build test listens to EventBuildIsExecutable and reads errors and modules
 * from BuildMain. SimulatorFolder overrides the creation of the simulator name window and returns
 * a NameDialog, which fills NextName into the view model and presses OK without any WPF window.
 * The simulator test then starts and stops the controller and saves and reopens the project.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.FMSCStudio.EingabeFenster.TextInput;
using Cyvofen.FMSCStudio.EingabeFenster.TextInput.ViewModels;
using Cyvofen.FMSCStudio.PrjFolder;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.Core.Wrappers;
using Cyvofen.Core.Logging;
using NUnit.Framework;

namespace FMSCStudio.Tests.Part004
{
    /// <summary>
    /// The project menu's jobs on the project folder as FMSCStudioWindow calls them: build and the simulator.
    /// </summary>
    [TestFixture]
    public class ProjectJobTests
    {
        [Test]
        public void Build_WithErrors_KeepsThemOnTheBuild_NoUpload_TheProjectIsStillStored()
        {
            ProjectFolder folder = ProgramSession.NewProjectFolder();
            folder.New();
            ProgramSession.AddMaster(folder.MainProject);
            folder.MainProject.Name = "Line 4";
            // Kept nullable so that .Value throws, and the test fails, if the build never raises
            // the event.
            bool? executable = null;
            folder.EventBuildIsExecutable += e => executable = e;

            folder.Build();

            Assert.IsFalse(executable.Value);
            Assert.IsFalse(folder.BuildMain.CanUpload());
            CollectionAssert.IsNotEmpty(folder.BuildMain.BuildErrors);
            // the modules that store the project (data set, password, name, version) are built all the same
            CollectionAssert.IsSubsetOf(new uint[] { 115, 100, 107, 120 }, folder.BuildMain.GetModules().Select(m => m.ModulNumber).ToArray());
            Assert.AreEqual("Line 4", folder.BuildMain.GetModules().OfType<Cyvofen.Fmsc.Modules.ProjectData.ProjectNameModule>().Single().ProjectName);
        }

        /// <summary>The simulator name dialog as the window shows it: its view model takes the typed name and OK.</summary>
        private class NameDialog : ITextInputWindow
        {
            private readonly ViewModel_TextInput_Base _Model;
            private readonly string _Name;
            public NameDialog(ViewModel_TextInput_Base model, string name) { _Model = model; _Name = name; }
            public bool? ShowDialog()
            {
                // The name is set first so the view model can judge it; when Enable is false the
                // dialog returns false, like a cancel, and OK is never pressed.
                _Model.TextInput = _Name;
                if (!_Model.Enable)
                    return false;
                _Model.Click_OK(null, null);
                return true;
            }
        }

        /// <summary>The project folder of the window, with the simulator name typed into its name dialog.</summary>
        internal class SimulatorFolder : ProjectFolder
        {
            /// <summary>
            /// Read each time the name window is created, so it has to be set before each
            /// NewSimulator call.
            /// </summary>
            public string NextName;
            public SimulatorFolder(IDialogService dialogs) : base(ProgramSession.Main, ProgramSession.Combination, ProgramSession.Simulator,
                ProgramSession.Layout, Log.Global, new System.Windows.Size(10, 10), false, dialogs, new FileStreamWrap()) { }
            protected override ITextInputWindow CreateSimuProjectNameInputWindow(iProject prj)
            {
                return new NameDialog(new ViewModel_SimulatorName(this, prj), NextName);
            }
        }

        [Test]
        public void Simulator_NewStartStop_ARepeatedNameIsRefused_TheSimulatorIsSavedWithTheProject()
        {
            // The folder is created only before saving, since the simulator steps before it do not
            // write this file.
            string folderPath = Path.Combine(Path.GetTempPath(), "fmsc-simulator-" + Guid.NewGuid().ToString("N"));
            string file = folderPath + "\\Line 4.fsp";
            SimulatorFolder folder = new SimulatorFolder(new DialogServiceStub { Test_SfdReturn = true, Test_SfdFilename = file });
            folder.New();
            ProgramSession.AddMaster(folder.MainProject);
            folder.NextName = "Sim 1";
            folder.NewSimulator();
            // Asks again with the same name; the Single call below expects this second simulator
            // to be refused.
            folder.NewSimulator();
            ISimulatorProject simulator = folder.SimulatorProjects.Single();
            Assert.AreEqual("Sim 1", simulator.Name);

            // start: the simulator builds the projects first and stops with the reason when they are invalid
            string stopped = null;
            // The stop event may come from another thread, so the handler signals this event and
            // the test waits at most 10000 ms.
            ManualResetEvent done = new ManualResetEvent(false);
            simulator.SimuController.EventSimulatorStoppedWithMessage += (message, main, simu) => { stopped = message; done.Set(); };
            simulator.SimuController.Start();
            Assert.IsTrue(done.WaitOne(10000), "the simulator neither ran nor stopped");
            Assert.IsNotNull(stopped);
            // Stop is called even after the stop message, and the controller must then report that
            // it is not running.
            simulator.SimuController.Stop();
            Assert.IsFalse(simulator.SimuController.IsRunning);

            Directory.CreateDirectory(folderPath);
            try
            {
                // With a null name the file comes from the stub's save dialog, which is the path
                // opened below.
                folder.SaveToFile(null);
                ProjectFolder opened = ProgramSession.NewProjectFolder(new DialogServiceStub());
                Assert.IsNotNull(opened.LoadFromFile(file));
                Assert.AreEqual("Sim 1", opened.SimulatorProjects.Single().Name);
            }
            finally
            {
                File.Delete(file);
                Directory.Delete(folderPath, true);
            }
        }
    }
}
