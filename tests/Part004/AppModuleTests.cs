using System;
using System.Data;
using System.Linq;
using System.Threading;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Logging;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.FMSCStudio.PrjFolder;
using FakeItEasy;
using NUnit.Framework;

namespace FMSCStudio.Tests.Part004
{
    /// <summary>
    /// App modules on the workspace as ActiveViewControl handles them: the module dropped from the app module list
    /// together with its port, its connectors joined to the master's once LogicDecision allows it, and the check
    /// that wants them connected. Likewise a combination block, and ports dropped or moved onto another net's line.
    /// The log is a stand-in, since a fatal entry (as the router makes of its errors) ends the program.
    /// </summary>
    [TestFixture]
    public class AppModuleTests
    {
        private SynchronizationContext _Before;
        private IMainProject _Project;
        private ProjectFolder _Folder;
        private ILog _Log;

        [SetUp]
        public void NewProject()
        {
            Assert.IsNotNull(ProgramSession.Main); // its start sets a real log, so it comes before the stand-in
            _Log = Log.Global;
            Log.Global = A.Fake<ILog>();
            // the router posts its results to the context of the thread that connects, the window's in the program
            _Before = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            _Folder = ProgramSession.NewProjectFolder();
            _Folder.New();
            _Project = _Folder.MainProject;
        }

        [TearDown]
        public void RestoreContext()
        {
            SynchronizationContext.SetSynchronizationContext(_Before);
            Log.Global = _Log;
        }

        /// <summary>OnDrop: the port at its field, stored together with the new item it belongs to; the call positions sorted.</summary>
        private ActivePort drop(ActivePort port, int x, int y, iDataItem newItem = null, iProject project = null)
        {
            project = project ?? _Project;
            port.X = x;
            port.Y = y;
            project.Update(newItem == null ? new iDataItem[] { port } : new iDataItem[] { newItem, port });
            project.SortCallPositions();
            return port;
        }

        private iActiveConnector connector(string idEnd)
        {
            return _Project.Get.ActiveConnector.All().Single(c => c.Id.EndsWith(idEnd));
        }

        private ActivePort place(PassiveDevice device, string port, int x, int y)
        {
            iPassivePort passive = device.Ports.Single(p => p.Id.EndsWith(port));
            return drop(new ActivePort(passive, (iBasePort)_Project.BaseObjectProvider.Find(passive.Id), _Project), x, y);
        }

        /// <summary>No fatal log entry, and every net's line is one piece through each of its connectors.</summary>
        private void assertRunningWithWholeNets()
        {
            A.CallTo(() => Log.Global.AddException(A<Exception>._, true)).MustNotHaveHappened();
            foreach (IGrouping<int, iActiveConnector> net in _Project.Get.ActiveConnector.All().Where(c => c.Connected).GroupBy(c => c.Net))
            {
                var segments = _Project.Get.ActiveNetSegment.OfNet(net.Key);
                Assert.AreEqual(segments.Count, _Project.Get.ActiveNetSegment.OfSubnet(segments[0]).Count, "net " + net.Key);
                foreach (iActiveConnector c in net)
                    Assert.IsTrue(_Project.Get.ActiveNetSegment.AtGridPoint(c.Position).Any(s => s.Net == net.Key), c.Id);
            }
        }

        /// <summary>BI1 at (5;5) wired to O1 at (30;20): the simple route jogs down at column 19, from row 6 to row 21.</summary>
        private PassiveDevice line()
        {
            PassiveDevice device = ProgramSession.AddMaster(_Project);
            place(device, "-BI1", 5, 5);
            place(device, "-O1", 30, 20);
            Assert.IsNull(ProgramSession.Connect(_Project, "-BI1-C1", "-O1-C1"));
            Assert.IsNotEmpty(_Project.Get.ActiveNetSegment.AtGridPoint(new GridPoint(19, 13)));
            return device;
        }

        /// <summary>The window's dispatcher for the router's results; an exception there leaves the router stopped, which WaitForRouter reports.</summary>
        private class DispatcherContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state)
            {
                base.Post(o => { try { d(o); } catch (Exception) { } }, state);
            }
        }

        /// <summary>Inside a combination: the item dropped with its port at (x;y).</summary>
        private void put(CombinationProject combination, PassiveBaseContent item, int x, int y)
        {
            drop(new ActivePort(item.Ports[0], (iBasePort)combination.BaseObjectProvider.Find(item.Ports[0].Id), combination), x, y, item, combination);
        }

        [Test]
        public void InACombination_AnInputWiredToTheLineLeftByADeletedOutput_BothInternalNetsAreJoined()
        {
            SynchronizationContext.SetSynchronizationContext(new DispatcherContext());
            CombinationProject combination = _Project.NewCombination("Press");
            iBaseObject module = (iBaseObject)ProgramSession.Combination.AllowedBaseObjects.OfType<IBaseAppModule>().First();
            put(combination, new PassiveCombinationOutput(ProgramSession.Combination.AllBaseObjects.OfType<BaseCombinationOutput>().First()), 10, 5);
            put(combination, new PassiveAppModule(module), 30, 5);
            put(combination, new PassiveAppModule(module), 30, 35);
            Func<string, iActiveConnector[]> connectors = idEnd => combination.Get.ActiveConnector.All().Where(c => c.Id.EndsWith(idEnd)).ToArray();
            // the output wired to two module inputs and deleted: the line between the inputs keeps its internal net
            Assert.IsNull(ProgramSession.Connect(combination, connectors("Output_Bool-Port-C1")[0], connectors("-Port-IN")[0]));
            Assert.IsNull(ProgramSession.Connect(combination, connectors("-Port-IN")[1], connectors("-Port-IN")[0]));
            iActivePort output = combination.Get.ActivePort.All().Single(p => p.Id.Contains("CombinationOutput"));
            output.ToDelete = true;
            combination.Update(output);
            combination.SortCallPositions();
            ProgramSession.WaitForRouter(combination);
            // a new input feeding a third module input (another internal net), then joined to that line
            put(combination, new PassiveCombinationInput(ProgramSession.Combination.AllBaseObjects.OfType<BaseCombinationInput>().First()), 2, 20);
            put(combination, new PassiveAppModule(module), 30, 20);
            Assert.IsNull(ProgramSession.Connect(combination, connectors("Input_Bool-Port-C1")[0], connectors("-Port-IN")[2]));
            Assert.IsNull(ProgramSession.Connect(combination, connectors("Input_Bool-Port-C1")[0], connectors("-Port-IN")[0]));

            Assert.AreEqual(1, connectors("-Port-IN").Concat(connectors("Input_Bool-Port-C1")).Select(c => c.Net).Distinct().Count());
        }

        [Test]
        public void AConnectorRowWithoutProcessType_IsProcessedNormally()
        {
            DataRow row = BaseObject.BaseObjectTest.GenerateTestDataSet().Tables["CONNECTOR"].Rows[0];
            row["PROCESS_TYPE"] = DBNull.Value;
            Assert.AreEqual(BaseConnectorProcessType.Normal, new BaseConnector(A.Fake<iBasePort>(), row).ProcessType);
        }

        [Test]
        public void CombinationBlock_DroppedAsItsDragBuildsIt_GetsItsConnectors_APortIsWiredToIt()
        {
            CombinationProject combination = _Project.NewCombination("Press");
            combination.Update(new PassiveCombinationInput(ProgramSession.Combination.AllBaseObjects.OfType<BaseCombinationInput>().First()));
            // the block and its port bound to the main project, built here as CombinationProjectViewControl's
            // handler_OnMouseMove builds them for the drag (that handler needs WPF's drag: its line is checked by reading)
            PassiveCombination block = new PassiveCombination(combination.BaseCombination, combination.Name);
            drop(new ActivePort(block.Ports[0], combination.BaseCombination.Ports[0], _Project), 20, 10, block);
            place(ProgramSession.AddMaster(_Project), "-BI4", 2, 10);

            Assert.IsNull(ProgramSession.Connect(_Project, "-BI4-C1", "Combination-Port-C1"));
            Assert.AreEqual(connector("-BI4-C1").Net, connector("Combination-Port-C1").Net);
            assertRunningWithWholeNets();
            // the block's wired optional connector is not reported as unconnected by the check
            CollectionAssert.DoesNotContain(_Folder.CheckProject().Where(e => e.Id.EndsWith("Combination-Port-C1")).Select(e => e.MessageId).ToArray(),
                "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_determineConnections_ConnectorNotConnected");
        }

        [Test]
        public void APortDroppedWithItsConnectorOnALine_TheLineGoesAround_ItsConnectorIsWired()
        {
            PassiveDevice device = line();
            // BI2's connector (19;13) on the jog
            place(device, "-BI2", 15, 12);
            ProgramSession.WaitForRouter(_Project);
            place(device, "-O2", 40, 20);

            Assert.IsNull(ProgramSession.Connect(_Project, "-BI2-C1", "-O2-C1"));
            assertRunningWithWholeNets();
        }

        [Test]
        public void AWiredPortMovedWithItsConnectorOntoAnotherNetsLine_BothNetsAreRoutedAgain()
        {
            PassiveDevice device = line();
            iActivePort moved = _Project.Get.ActivePort.ByIndex(place(device, "-BI2", 2, 40).Index);
            place(device, "-O2", 40, 40);
            Assert.IsNull(ProgramSession.Connect(_Project, "-BI2-C1", "-O2-C1"));
            // BI2's body stays left of the jog, its connector (19;13) lands on it
            moved.X = 15;
            moved.Y = 12;
            _Project.Update(moved);
            _Project.SortCallPositions();
            ProgramSession.WaitForRouter(_Project);

            assertRunningWithWholeNets();
        }

        [Test]
        public void AppModule_DroppedWithItsPort_TheCheckWantsItConnected_TwoSourcesAreNotJoined_ASecondSinkJoinsTheLine()
        {
            PassiveDevice master = new PassiveDevice(ProgramSession.Main.AllBaseObjects.OfType<iBaseDeviceMaster>().Cast<iBaseObject>().First());
            _Project.Update(master);
            foreach (iPassivePort port in master.Ports.Where(p => p.Id.EndsWith("-AI1") || p.Id.EndsWith("-Q1")))
                drop(new ActivePort(port, (iBasePort)_Project.BaseObjectProvider.Find(port.Id), _Project), port.Id.EndsWith("-Q1") ? 60 : 2, 5);
            IBaseAppModule module = ProgramSession.Main.AllowedBaseObjects.OfType<IBaseAppModule>().First();
            PassiveAppModule passive = new PassiveAppModule((iBaseObject)module);
            drop(new ActivePort(passive.Ports[0], module.Ports[0], _Project), 30, 5, passive);
            Assert.AreEqual(0, _Project.GetCore.PassiveAppModul.All().Single().CallPosition, "the dropped module has no call position");
            string[] unconnected = { "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_checkMinimalConnectionPresent_InputsNotConnected",
                "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_checkMinimalConnectionPresent_OutputsNotConnected", "Cyvofen_Id_BuildError_DevicePort_NotConnected" };
            CollectionAssert.IsSubsetOf(unconnected, _Folder.CheckProject().Select(e => e.MessageId).ToArray());

            Assert.IsNotEmpty(ProgramSession.Connect(_Project, "-AI1-C1", "-Port-OUT"), "two sources are not joined");
            Assert.IsNull(ProgramSession.Connect(_Project, "-AI1-C1", "-Port-IN"));
            Assert.IsNull(ProgramSession.Connect(_Project, "-Port-OUT", "-Q1-C1"));
            // a second sink on AI1's line: a flag's Set port, routed onto the line's net
            PassiveFlag flag = new PassiveFlag((BaseObject)ProgramSession.Main.AllBaseObjects.First(o => o is IBaseFlag));
            iPassivePort set = flag.Ports.Single(p => p.Id.EndsWith("-Set"));
            drop(new ActivePort(set, (iBasePort)_Project.BaseObjectProvider.Find(set.Id), _Project), 30, 15, flag);
            Assert.IsNull(ProgramSession.Connect(_Project, "-AI1-C1", "-Set-C1"));
            Assert.AreEqual(connector("-AI1-C1").Net, connector("-Set-C1").Net);

            Assert.IsTrue(connector("-Port-IN").Connected && connector("-Port-OUT").Connected);
            CollectionAssert.IsEmpty(unconnected.Intersect(_Folder.CheckProject().Select(e => e.MessageId)));
        }
    }
}
