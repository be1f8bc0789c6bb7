using System.Linq;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.FMSCStudio.PrjFolder;
using NUnit.Framework;

namespace FMSCStudio.Tests.Part004
{
    /// <summary>
    /// The main project as the window edits it: a ProjectFolder of the program (ProgramSession), items added
    /// by the views' own steps (undo point, then Update), undo and redo from the menu.
    /// </summary>
    [TestFixture]
    public class ProjectSessionTests
    {
        private ProjectFolder _Folder;
        private IMainProject _Project;

        [SetUp]
        public void NewProject()
        {
            _Folder = ProgramSession.NewProjectFolder();
            _Folder.New();
            _Project = _Folder.MainProject;
        }

        /// <summary>A user action of a view: an undo point, then the item goes to the project.</summary>
        private T add<T>(T item) where T : iDataItem
        {
            _Folder.SetUndoPoint();
            _Project.Update(item);
            return item;
        }

        private PassiveDevice device(string id)
        {
            return add(new PassiveDevice(ProgramSession.Main.AllBaseObjects.First(o => ((IBaseIdObject)o).Id == id)));
        }

        private const string Master = "Cyvofen_Id_Dev_0_FMSC_Master_Eco", Slave = "Cyvofen_Id_Dev_0_FMSC_StandardSlave_Basic";

        private IProjectCore verification
        {
            get { return ((IProjectWithVerification)_Project).VerificationCore; }
        }

        [Test]
        public void NewProject_DevicesAndFlagAreAdded_UndoAndRedoTakeThemBackAndAgain()
        {
            PassiveDevice master = device(Master);
            PassiveDevice slave = device(Slave);
            PassiveFlag flag = add(new PassiveFlag((BaseObject)ProgramSession.Main.AllBaseObjects.First(o => o is IBaseFlag)));

            Assert.AreEqual(new[] { 0, slave.DeviceNr }, _Project.Get.PassiveDevice.All().Select(d => d.DeviceNr).ToArray());
            Assert.AreNotEqual(0, slave.DeviceNr, "only the master has number 0");
            Assert.AreEqual(master.Ports.Count + slave.Ports.Count + flag.Ports.Count, _Project.Get.PassivePort.All().Count, "the devices and the flag bring their ports");
            Assert.AreEqual(1, _Project.Get.PassiveFlag.All().Count);
            Assert.AreEqual(2, verification.GetCore.PassiveDevice.Count);

            _Folder.Undo();
            Assert.AreEqual(0, _Project.Get.PassiveFlag.All().Count);
            _Folder.Undo();
            Assert.AreEqual(new[] { master.Index }, _Project.Get.PassiveDevice.All().Select(d => d.Index).ToArray());
            Assert.AreEqual(1, verification.GetCore.PassiveDevice.Count);

            _Folder.Redo();
            Assert.AreEqual(Slave, _Project.Get.PassiveDevice.ByIndex(slave.Index).Id);
            Assert.AreEqual(2, verification.GetCore.PassiveDevice.Count);
            _Folder.Redo();
            Assert.AreEqual(1, _Project.Get.PassiveFlag.All().Count);
        }

        [Test]
        public void AddUndoAdd_TheNewItemHasTheSameIndexInBothStores_ItsLaterChangeReachesTheVerification()
        {
            device(Master);
            device(Slave);
            _Folder.Undo();
            PassiveDevice again = device(Slave);

            Assert.AreEqual(Slave, verification.GetCore.PassiveDevice.ByIndex(again.Index).Id);
            again.DeviceNr = 7;
            _Project.Update(again);
            Assert.AreEqual(7, verification.GetCore.PassiveDevice.ByIndex(again.Index).DeviceNr);
        }

        [Test]
        public void Undo_AtTheFirstUndoPoint_ChangesNothing()
        {
            _Project.Update(new PassiveDevice(ProgramSession.Main.AllBaseObjects.First(o => ((IBaseIdObject)o).Id == Master)));

            _Folder.Undo();
            _Folder.Undo();

            Assert.AreEqual(1, _Project.Get.PassiveDevice.All().Count);
            Assert.AreEqual(1, verification.GetCore.PassiveDevice.Count);
        }
    }
}
