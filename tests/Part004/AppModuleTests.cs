using System.Linq;
using System.Threading;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.FMSCStudio.PrjFolder;
using NUnit.Framework;

namespace FMSCStudio.Tests.Part004
{
    /// <summary>
    /// App modules on the workspace as ActiveViewControl handles them: the module dropped from the app module list
    /// together with its port, its connectors joined to the master's once LogicDecision allows it, and the check
    /// that wants them connected.
    /// </summary>
    [TestFixture]
    public class AppModuleTests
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
            Assert.AreEqual(1, _Project.GetCore.PassiveAppModul.All().Count);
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
