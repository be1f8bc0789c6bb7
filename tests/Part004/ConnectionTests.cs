using System.Linq;
using System.Threading;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.FMSCStudio.PrjFolder;
using NUnit.Framework;

namespace FMSCStudio.Tests.Part004
{
    /// <summary>
    /// The workspace's jobs as ActiveViewControl runs them on the project: ports dropped from the device view and
    /// the app module list, two connectors joined once LogicDecision allows it, and the router drawing the net.
    /// </summary>
    [TestFixture]
    public class ConnectionTests
    {
        private SynchronizationContext _Before;
        private IMainProject _Project;
        private ProjectFolder _Folder;

        [SetUp]
        public void NewProject()
        {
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
        }

        /// <summary>OnDrop: the port at its field, stored together with the new item it belongs to.</summary>
        private ActivePort drop(ActivePort port, int x, int y, iDataItem newItem = null)
        {
            port.X = x;
            port.Y = y;
            _Project.Update(newItem == null ? new iDataItem[] { port } : new iDataItem[] { newItem, port });
            return port;
        }

        private iActiveConnector connector(string idEnd)
        {
            return _Project.Get.ActiveConnector.All().Single(c => c.Id.EndsWith(idEnd));
        }

        /// <summary>ActiveViewControl.connect: joined if allowed one way or the other, then routed.</summary>
        private string connect(string startEnd, string targetEnd)
        {
            iActiveConnector start = connector(startEnd), target = connector(targetEnd);
            string message;
            if (!LogicDecision.IsConnectionAllowed(start, target, out message) && !LogicDecision.IsConnectionAllowed(target, start, out message))
                return message;
            _Project.NewRoute(start.Position, start.Net, target.Position, target.Net);
            _Project.StartRouter();
            for (int i = 0; i < 200 && _Project.RouterRunning; i++)
                Thread.Sleep(50);
            Assert.IsFalse(_Project.RouterRunning, "the router did not finish");
            return null;
        }

        [Test]
        public void AppModule_DroppedAndConnectedToTheMaster_TheNetsAreRouted_TheCheckFindsTheConnections()
        {
            PassiveDevice master = new PassiveDevice(ProgramSession.Main.AllBaseObjects.OfType<iBaseDeviceMaster>().Cast<iBaseObject>().First());
            _Project.Update(master);
            foreach (iPassivePort port in master.Ports.Where(p => p.Id.EndsWith("-AI1") || p.Id.EndsWith("-Q1")))
                drop(new ActivePort(port, (iBasePort)_Project.BaseObjectProvider.Find(port.Id), _Project), port.Id.EndsWith("-Q1") ? 60 : 2, 5);
            IBaseAppModule module = ProgramSession.Main.AllowedBaseObjects.OfType<IBaseAppModule>().First();
            PassiveAppModule passive = new PassiveAppModule((iBaseObject)module);
            drop(new ActivePort(passive.Ports[0], module.Ports[0], _Project), 30, 5, passive);
            Assert.AreEqual(1, _Project.GetCore.PassiveAppModul.All().Count);
            string[] unconnected = { "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_checkMinimalConnectionPresent_InputsNotConnected",
                "Cyvofen_Id_Build_Error_Generate_AppModuleCalls_checkMinimalConnectionPresent_OutputsNotConnected", "Cyvofen_Id_BuildError_DevicePort_NotConnected" };
            CollectionAssert.IsSubsetOf(unconnected, _Folder.CheckProject().Select(e => e.MessageId).ToArray());

            Assert.IsNotEmpty(connect("-AI1-C1", "-Port-OUT"), "two sources are not joined");
            Assert.IsNull(connect("-AI1-C1", "-Port-IN"));
            Assert.IsNull(connect("-Port-OUT", "-Q1-C1"));

            foreach (string[] net in new[] { new[] { "-AI1-C1", "-Port-IN" }, new[] { "-Port-OUT", "-Q1-C1" } })
            {
                iActiveConnector from = connector(net[0]), to = connector(net[1]);
                Assert.IsTrue(from.Connected && to.Connected);
                Assert.AreEqual(from.Net, to.Net);
                Assert.IsTrue(_Project.Get.ActiveNetSegment.All().Any(s => s.Net == from.Net && s.Position == to.Position), "the route reaches " + net[1]);
            }
            Assert.AreNotEqual(connector("-AI1-C1").Net, connector("-Q1-C1").Net);
            CollectionAssert.IsEmpty(unconnected.Intersect(_Folder.CheckProject().Select(e => e.MessageId)));
        }
    }
}
