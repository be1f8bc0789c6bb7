using System;
using System.IO;
using System.Linq;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc.Projects;
using Cyvofen.FMSCStudio.EingabeFenster.TextInput.ViewModels;
using Cyvofen.FMSCStudio.PrjFolder;
using NUnit.Framework;

namespace FMSCStudio.Tests.Part004
{
    /// <summary>
    /// Combinations as the combination view and the file menu make them: new and rename through the name
    /// dialog's view model, export and import through the project folder.
    /// </summary>
    [TestFixture]
    public class CombinationTests
    {
        private string _File;

        [SetUp]
        public void NewFile()
        {
            _File = Path.Combine(Path.GetTempPath(), "fmsc-combination-" + Guid.NewGuid().ToString("N") + ".fsc");
        }

        [TearDown]
        public void RemoveFile()
        {
            File.Delete(_File);
        }

        [Test]
        public void NewRenameExportImport_TheCombinationTravelsUnderItsNewName()
        {
            DialogServiceStub dialogs = new DialogServiceStub();
            ProjectFolder folder = ProgramSession.NewProjectFolder(dialogs);
            folder.New();
            IMainProject main = folder.MainProject;
            main.Name = "Line 4";

            // new: the name dialog refuses the project's name, then the view makes the combination
            ViewModel_CombinationName name = new ViewModel_CombinationName(main, null);
            name.TextInput = main.Name;
            Assert.IsFalse(name.Enable);
            name.TextInput = "Press";
            Assert.IsTrue(name.Enable);
            CombinationProject combination = main.NewCombination(name.TextInput);

            // rename: a second combination may not take the name; the combination's own dialog renames it
            Assert.IsFalse(new ViewModel_CombinationName(main, null) { TextInput = "Press" }.Enable);
            ViewModel_CombinationName rename = new ViewModel_CombinationName(main, combination) { TextInput = "Press 2" };
            rename.Click_OK(null, null);
            Assert.AreEqual("Press 2", combination.Name);

            // export the chosen combination to a file
            dialogs.Test_ShowSelectCombinationDialogRetVal = true;
            dialogs.Test_ShowSelectCombinationDialogOut = combination;
            dialogs.Test_SfdReturn = true;
            dialogs.Test_SfdFilename = _File;
            folder.ExportCombination();
            Assert.IsFalse(dialogs.Test_MsgboxCalled, dialogs.Test_MsgboxText);

            // import it into another project; the name dialog confirms it
            DialogServiceStub otherDialogs = new DialogServiceStub { Test_OfdReturn = true, Test_OfdFilename = _File, Test_ShowTextInputWindowCombinationNameRetVal = true };
            ProjectFolder other = ProgramSession.NewProjectFolder(otherDialogs);
            other.ImportCombination();
            Assert.AreEqual("Press 2", other.MainProject.CombinationProjects.Single().Name);
            Assert.AreEqual(1, other.MainProject.VerificationProject.CombinationProjects.Count);
        }

        [Test]
        public void Import_AFileThatIsNoCombinationIsRefusedWithTheFormatMessage()
        {
            File.WriteAllText(_File, "no combination");
            DialogServiceStub dialogs = new DialogServiceStub { Test_OfdReturn = true, Test_OfdFilename = _File, Test_ShowTextInputWindowCombinationNameRetVal = true };
            ProjectFolder folder = ProgramSession.NewProjectFolder(dialogs);

            folder.ImportCombination();

            Assert.AreEqual(Messages.Global.Get("Cyvofen_Id_Gui_ProjectFolder_WrongFileFormatMsg"), dialogs.Test_MsgboxText);
            Assert.AreEqual(0, folder.MainProject.CombinationProjects.Count);
        }
    }
}
