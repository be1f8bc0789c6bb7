using System.Linq;
using System.Threading;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Fmsc.Projects.Interfaces;
using Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.ChangeDeviceNbr;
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

        [TearDown]
        public void NoContext()
        {
            SynchronizationContext.SetSynchronizationContext(null);
        }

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

        private string route()
        {
            return string.Join(";", _Project.Get.ActiveNetSegment.All().Select(s => s.Position + "/" + s.Width + "x" + s.Height).OrderBy(s => s));
        }

        /// <summary>A port of the device placed on the workspace as a drop of the device view places it.</summary>
        private iActiveConnector place(PassiveDevice device, string port, int x, int y)
        {
            iPassivePort passive = device.Ports.First(p => p.Id.EndsWith(port));
            ActivePort active = add(new ActivePort(passive, _Project.BaseObjectProvider.Find(passive.Id) as iBasePort, _Project) { X = x, Y = y });
            return _Project.Get.ActivePort.ByIndex(active.Index).ActiveConnectors[0];
        }

        [Test]
        public void NewProject_DevicesFlagTextAndAConnection_AMoveIsRoutedAgainAndUndoneAndRedone()
        {
            // the window's dispatcher context, to which the router hands its routes
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            PassiveDevice master = device(Master);
            PassiveDevice slave = device(Slave);
            PassiveFlag flag = add(new PassiveFlag((BaseObject)ProgramSession.Main.AllBaseObjects.First(o => o is IBaseFlag)));
            _Folder.SetUndoPoint();
            _Project.CreateUserText("Pump", null, 0, false, false);

            Assert.AreEqual(new[] { 0, slave.DeviceNr }, _Project.Get.PassiveDevice.All().Select(d => d.DeviceNr).ToArray());
            Assert.AreNotEqual(0, slave.DeviceNr, "only the master has number 0");
            Assert.AreEqual(master.Ports.Count + slave.Ports.Count + flag.Ports.Count, _Project.Get.PassivePort.All().Count, "the devices and the flag bring their ports");
            Assert.AreEqual(2, verification.GetCore.PassiveDevice.Count);
            Assert.AreEqual("Pump", _Project.Get.ActiveText.All().Single().Text);

            // ActiveViewControl.connect
            iActiveConnector input = place(master, "-BI1", 10, 10), output = place(slave, "-Q1", 30, 10);
            string message;
            Assert.IsTrue(LogicDecision.IsConnectionAllowed(input, output, out message), message);
            _Folder.SetUndoPoint();
            _Project.NewRoute(input.Position, input.Net, output.Position, output.Net);
            _Project.StartRouter();
            ProgramSession.WaitForRouter(_Project);
            string connected = route();
            StringAssert.Contains(input.Position + "/", connected);

            // a move of the output port: its net is routed anew
            iActivePort moved = _Project.Get.ActivePort.ByIndex(((iDataItem)output.MyOwner).Index);
            moved.Y = 20;
            add(moved);
            _Project.SortCallPositions();
            ProgramSession.WaitForRouter(_Project);
            string rerouted = route();
            StringAssert.Contains(_Project.Get.ActiveConnector.ByIndex(output.Index).Position + "/", rerouted);
            Assert.AreNotEqual(connected, rerouted);

            _Folder.Undo();
            Assert.AreEqual(10, _Project.Get.ActivePort.ByIndex(moved.Index).Y);
            Assert.AreEqual(connected, route());
            _Folder.Redo();
            Assert.AreEqual(20, _Project.Get.ActivePort.ByIndex(moved.Index).Y);
            Assert.AreEqual(rerouted, route());

            // Delete on the output's entry of the project folder (ProjectFolderViewControl's key handler), then Undo:
            // the port, its line and its net's resource (whose type undo keeps) come back
            int net = _Project.Get.ActiveConnector.ByIndex(output.Index).Net;
            iPassivePort deleted = _Project.Get.PassivePort.All().Single(p => p.ActivePorts.Any(a => a.Index == moved.Index));
            _Folder.SetUndoPoint();
            deleted.ToDelete = true;
            _Project.Update(new iDataItem[] { deleted });
            _Project.SortCallPositions();
            Assert.IsNull(_Project.Get.ActivePort.ByIndex(moved.Index));
            Assert.IsNull(_Project.Get.Resources.ByIndex(net));
            _Folder.Undo();
            Assert.AreEqual(20, _Project.Get.ActivePort.ByIndex(moved.Index).Y);
            Assert.AreEqual(rerouted, route());
            Assert.AreEqual(ResourceType.Memory, _Project.Get.Resources.ByIndex(net).Type);
            // Redo deletes the port again, in the verification store too (the move above changes nothing there)
            _Folder.Redo();
            Assert.IsNull(verification.GetCore.ActivePort.ByIndex(moved.Index));
            _Folder.Undo();
            // the build maps the net's resource (SetResourceMapping) within the step; Undo takes that back and keeps the type
            _Folder.Build();
            _Folder.Undo();
            Assert.AreEqual(-1, _Project.Get.Resources.ByIndex(net).Mapping);
            Assert.AreEqual(ResourceType.Memory, _Project.Get.Resources.ByIndex(net).Type);
        }

        [Test]
        public void AddUndoAdd_TheNewItemHasTheSameIndexInBothStores_ItsRenumberingReachesTheVerification_17IsRefused()
        {
            device(Master);
            device(Slave);
            _Folder.Undo();
            PassiveDevice again = device(Slave);
            int number = again.DeviceNr;

            Assert.AreEqual(Slave, verification.GetCore.PassiveDevice.ByIndex(again.Index).Id);
            // the device's context menu: its number dialog on the project's numbers, then the project stores the device
            DeviceNumber dialog = new DeviceNumber(again, _Project.Get.PassiveDevice.All().Select(d => d.DeviceNr).ToArray(), Messages.Global);
            dialog.SelectedDeviceNbr.Value = 17;
            dialog.SaveNewDeviceNbr();
            Assert.AreEqual(number, again.DeviceNr, "17 is no slave's number");
            dialog.SelectedDeviceNbr.Value = 7;
            dialog.SaveNewDeviceNbr();
            _Project.Update(again);
            Assert.AreEqual(7, verification.GetCore.PassiveDevice.ByIndex(again.Index).DeviceNr);
        }

        [Test]
        public void TwoStepsUndone_ANewStepUndone_TheVerificationKeepsTheEarlierStepsDevices()
        {
            device(Master);
            device(Slave);
            _Folder.Undo();
            _Folder.Undo();
            // the devices again in one step, then a flag as the next step, which undo takes back alone
            _Folder.SetUndoPoint();
            foreach (string id in new[] { Master, Slave })
                _Project.Update(new PassiveDevice(ProgramSession.Main.AllBaseObjects.First(o => ((IBaseIdObject)o).Id == id)));
            add(new PassiveFlag((BaseObject)ProgramSession.Main.AllBaseObjects.First(o => o is IBaseFlag)));
            _Folder.Undo();

            Assert.AreEqual(2, _Project.Get.PassiveDevice.All().Count);
            Assert.AreEqual(2, verification.GetCore.PassiveDevice.Count);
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
