/*
 * Runs the file menu's jobs on project folders from ProgramSession.NewProjectFolder and checks the
 * saved state, the file name, the project name and the device count after each step. Each test
 * works in its own temporary folder, which SetUp creates and TearDown deletes. The save dialog's
 * answer and file name are preset on a DialogServiceStub, so saving and restoring need no user.
 * The auto-save tests also delete the .bkp files that AutoSave leaves below a temporary folder
 * named "fs" plus the program version.
 */
using System;
using System.IO;
using System.Linq;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.FMSCStudio.PrjFolder;
using NUnit.Framework;

namespace FMSCStudio.Tests.Part004
{
    /// <summary>
    /// The file menu's jobs on the project folder as FMSCStudioWindow calls them: new, save as, save, save
    /// without build and open (the recent-file list has its own test, StudioJobTests), and the auto-save the window
    /// offers back at the next start.
    /// </summary>
    [TestFixture]
    public class ProjectFileTests
    {
        /// <summary>
        /// Gets a new GUID in "N" form (32 hex digits, no hyphens) for every test, so repeated or
        /// overlapping runs never share files.
        /// </summary>
        private string _Folder;

        [SetUp]
        public void NewFolder()
        {
            _Folder = Path.Combine(Path.GetTempPath(), "fmsc-file-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_Folder);
        }

        [TearDown]
        public void RemoveFolder()
        {
            // File.Delete throws no exception for a missing file, so a test that wrote neither
            // project file still tears down.
            foreach (string name in new[] { "Line 4.fsp", "Restored.fsp" })
                File.Delete(windowsPath(name));
            Directory.Delete(_Folder, true);
        }

        /// <summary>A file in the test folder as the file dialogs of Windows name it (the project takes its name after the last '\').</summary>
        private string windowsPath(string name)
        {
            return _Folder + "\\" + name;
        }

        private static void add<T>(ProjectFolder folder) where T : class
        {
            // Takes the first object of Main that is both allowed and of type T; First throws if
            // there is none, which fails the test.
            iBaseObject device = ProgramSession.Main.AllowedBaseObjects.Where(o => o is T).Cast<iBaseObject>().First();
            folder.MainProject.Update(new PassiveDevice(device));
        }

        [Test]
        public void SaveAs_SaveWithoutBuild_Open_TheProjectComesBackUnderItsFileName()
        {
            // With Test_SfdReturn true the save dialog reports OK and hands back Test_SfdFilename.
            DialogServiceStub dialogs = new DialogServiceStub { Test_SfdReturn = true, Test_SfdFilename = windowsPath("Line 4.fsp") };
            ProjectFolder folder = ProgramSession.NewProjectFolder(dialogs);
            folder.New();
            add<iBaseDeviceMaster>(folder);
            Assert.IsFalse(folder.IsSaved);

            // save as: the project is named after the file and built for it
            folder.SaveToFile(null);
            Assert.IsTrue(folder.IsSaved);
            Assert.AreEqual(windowsPath("Line 4.fsp"), folder.FileName);
            Assert.AreEqual("Line 4", folder.MainProject.Name);
            Assert.IsNotNull(folder.BuildMain);

            // a change, then save without build to the same file
            folder.MainProject.Update(new PassiveDevice(ProgramSession.Main.AllBaseObjects.OfType<IBaseDevice>().Where(d => !(d is iBaseDeviceMaster)).Cast<iBaseObject>().First()));
            Assert.IsFalse(folder.IsSaved);
            folder.SaveToFileWithoutBuild(folder.FileName);
            Assert.IsTrue(folder.IsSaved);

            // open, as the window does
            ProjectFolder opened = ProgramSession.NewProjectFolder(new DialogServiceStub());
            // LoadFromFile returns the path it opened; the count of 2 is the master plus the
            // device added after save as.
            Assert.AreEqual(windowsPath("Line 4.fsp"), opened.LoadFromFile(windowsPath("Line 4.fsp")));
            Assert.AreEqual(2, opened.MainProject.Get.PassiveDevice.All().Count);
            Assert.AreEqual("Line 4", opened.MainProject.Name);
            Assert.IsTrue(opened.IsSaved);
        }

        [Test]
        public void Open_AFileOfANewerProjectVersionIsRefusedWithTheVersionMessage()
        {
            ProjectFolder folder = ProgramSession.NewProjectFolder(new DialogServiceStub { Test_SfdReturn = true, Test_SfdFilename = windowsPath("Line 4.fsp") });
            folder.New();
            add<iBaseDeviceMaster>(folder);

            // the file as a later program writes it: one project version higher
            int version = ProjectFolder.ProjectVersion;
            try
            {
                // ProjectVersion is static and shared by every folder, so the finally block always
                // puts it back for the following tests.
                ProjectFolder.ProjectVersion = version + 1;
                folder.SaveToFile(null);
            }
            finally
            {
                ProjectFolder.ProjectVersion = version;
            }

            DialogServiceStub dialogs = new DialogServiceStub();
            ProjectFolder opened = ProgramSession.NewProjectFolder(dialogs);
            // A refused open returns null, and the stub keeps the message box text for the check
            // below.
            Assert.IsNull(opened.LoadFromFile(windowsPath("Line 4.fsp")));
            StringAssert.StartsWith("Project version not supported", dialogs.Test_MsgboxText);
            Assert.AreEqual(0, opened.MainProject.Get.PassiveDevice.All().Count, "the open project stays");
        }

        [Test]
        public void AutoSave_IsOfferedAtTheNextStartAndTheRestoredFileOpens()
        {
            ProjectFolder folder = ProgramSession.NewProjectFolder();
            folder.New();
            add<iBaseDeviceMaster>(folder);
            folder.MainProject.Name = "Restored";
            // Has the same form as the folder that AutoSave writes its .bkp files into, so the
            // finally block can find and remove them.
            string backup = Path.GetTempPath() + "fs" + folder.GetProgramVersion();
            try
            {
                folder.AutoSave();

                // the next start asks whether to restore and where to save the restored project
                DialogServiceStub dialogs = new DialogServiceStub { Test_MsgboxReturn = System.Windows.MessageBoxResult.OK, Test_SfdReturn = true, Test_SfdFilename = windowsPath("Restored.fsp") };
                ProjectFolder next = ProgramSession.NewProjectFolder(dialogs);
                string restored;
                Assert.IsTrue(next.RestoreAutoSave(out restored));
                Assert.AreEqual(windowsPath("Restored.fsp"), restored);

                Assert.AreEqual(restored, next.LoadFromFile(restored));
                Assert.AreEqual(1, next.MainProject.Get.PassiveDevice.All().Count);
                // Once it has been restored, the backup is not offered again.
                Assert.IsFalse(next.RestoreAutoSave(out restored), "the backup is used once");
            }
            finally
            {
                foreach (string file in new[] { "tmp", "main_tmp", "veri_tmp" })
                    File.Delete(backup + "\\" + file + ".bkp");
            }
        }

        [Test]
        public void AutoSave_AfterASimulatorIsDeleted_TheRestoredProjectLacksIt()
        {
            // Uses SimulatorFolder so each NewSimulator call takes its name from NextName without
            // showing a window.
            ProjectJobTests.SimulatorFolder folder = new ProjectJobTests.SimulatorFolder(new DialogServiceStub());
            folder.New();
            ProgramSession.AddMaster(folder.MainProject);
            folder.MainProject.Name = "Restored";
            folder.NextName = "Sim 1";
            folder.NewSimulator();
            folder.NextName = "Sim 2";
            folder.NewSimulator();
            string backup = Path.GetTempPath() + "fs" + folder.GetProgramVersion();
            try
            {
                folder.AutoSave();

                // the delete job's project steps (its selection window needs WPF), then the next auto-save
                ISimulatorProject deleted = folder.SimulatorProjects.Last();
                deleted.DeleteSimulation();
                folder.SimulatorProjects.Remove(deleted);
                folder.AutoSave();

                DialogServiceStub dialogs = new DialogServiceStub { Test_MsgboxReturn = System.Windows.MessageBoxResult.OK, Test_SfdReturn = true, Test_SfdFilename = windowsPath("Restored.fsp") };
                ProjectFolder next = ProgramSession.NewProjectFolder(dialogs);
                string restored;
                Assert.IsTrue(next.RestoreAutoSave(out restored));
                Assert.AreEqual(restored, next.LoadFromFile(restored));
                Assert.AreEqual("Sim 1", next.SimulatorProjects.Single().Name);
            }
            finally
            {
                // Also removes one backup file for each of the two simulators.
                foreach (string file in new[] { "tmp", "main_tmp", "veri_tmp", "simu_tmp_1", "simu_tmp_2" })
                    File.Delete(backup + "\\" + file + ".bkp");
            }
        }
    }
}
