/*
 * Checks that the view models of the port name and free text dialogs write into the project, and
 * that both texts survive a save and reload. The project folder gets a dialog stub whose save
 * dialog answers with a fixed file name, so saving runs without a window. The temporary folder is
 * removed afterwards.
 */
using System;
using System.IO;
using System.Linq;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.FMSCStudio.EingabeFenster.TextInput.ViewModels;
using Cyvofen.FMSCStudio.PrjFolder;
using NUnit.Framework;

namespace FMSCStudio.Tests.Part004
{
    /// <summary>
    /// Port names and free texts as their text dialogs set them (the dialog's view model takes the typed text
    /// and OK), kept in the project file.
    /// </summary>
    [TestFixture]
    public class TextTests
    {
        [Test]
        public void PortNameAndFreeText_AreSetThroughTheirDialogs_ATakenPortNameIsRefused_BothAreSaved()
        {
            string folderPath = Path.Combine(Path.GetTempPath(), "fmsc-text-" + Guid.NewGuid().ToString("N"));
            string file = folderPath + "\\Line 4.fsp";
            // Test_SfdReturn and Test_SfdFilename make the save dialog report success with this
            // file, which SaveToFile(null) then writes.
            ProjectFolder folder = ProgramSession.NewProjectFolder(new DialogServiceStub { Test_SfdReturn = true, Test_SfdFilename = file });
            folder.New();
            PassiveDevice master = new PassiveDevice(ProgramSession.Main.AllBaseObjects.OfType<iBaseDeviceMaster>().Cast<iBaseObject>().First());
            // Adding the master brings its ports into the project; the first two of them are named
            // below.
            folder.MainProject.Update(master);
            iPassivePort[] ports = folder.MainProject.Get.PassivePort.All().ToArray();

            ViewModel_PortName name = new ViewModel_PortName(ports[0]) { TextInput = "Door 1" };
            Assert.IsTrue(name.Enable);
            name.Click_OK(null, null);
            // Enable is false for a second port given a name that is already in use.
            Assert.IsFalse(new ViewModel_PortName(ports[1]) { TextInput = "Door 1" }.Enable, "the name is taken");

            ViewModel_FreeText text = new ViewModel_FreeText(folder.MainProject, null) { TextInput = "Press line 4" };
            Assert.IsTrue(text.Enable);
            text.Click_OK(null, null);

            // The folder is created only now, just before the save needs it.
            Directory.CreateDirectory(folderPath);
            try
            {
                folder.SaveToFile(null);
                // A fresh folder with a default stub loads the file, so the checks read what was
                // saved rather than the first folder's memory.
                ProjectFolder opened = ProgramSession.NewProjectFolder(new DialogServiceStub());
                Assert.IsNotNull(opened.LoadFromFile(file));
                // The port keeps its index through the save, so the original index finds it in the
                // loaded project.
                Assert.AreEqual("Door 1", opened.MainProject.Get.PassivePort.ByIndex(ports[0].Index).Name);
                CollectionAssert.Contains(opened.MainProject.Get.ActiveText.All().Select(t => t.Text_Original).ToArray(), "Press line 4");
            }
            finally
            {
                File.Delete(file);
                Directory.Delete(folderPath, true);
            }
        }
    }
}
