using System.IO;
using System.Linq;
using Cyvofen.Core.FileContainer;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Devices.InitData.UserInput.Inputs;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.FMSCStudio.PrjFolder;
using FMSCStudio.Tests.Part004;
using NUnit.Framework;

namespace FMSCStudio.Tests.Data
{
    /// <summary>
    /// The shipped catalogue as the start loads it (ProgramSession: every container of the built program's data\
    /// through the loaders SplashScreen calls; a loader that throws fails here), and a project of it.
    /// </summary>
    [TestFixture]
    public class ShippedCatalogueTests
    {
        [Test]
        public void Start_LoadsEveryContainer_OffersTheAppModule_InputsReadTheMastersInitValues()
        {
            // the catalogue offers the app module, with the one port the drag and drop builds on
            IBaseAppModule module = ProgramSession.Main.AllowedBaseObjects.OfType<IBaseAppModule>().Single();
            Assert.AreEqual(1, module.Ports.Length);
            Assert.IsNotNull(module.Configuration);
            // its simulation binary as its container hands it to the simulator host (BaseAppModule): all 8 bytes, from the start
            string container = Directory.GetFiles(Path.Combine(ProgramSession.ProgramFolder, "data", "AppModules"), "*.ffc").Single();
            using (Stream simulation = FileContainer.Open(container).GetItemData(module.BinaryFileSimulation))
                Assert.AreEqual(8, simulation.Read(new byte[16], 0, 16));

            // the master in a project; its device configuration's inputs (DeviceConfigGroup: id + "+Inputs+A+I1" ...)
            ProjectFolder folder = ProgramSession.NewProjectFolder();
            folder.New();
            PassiveDevice master = new PassiveDevice(ProgramSession.Main.AllBaseObjects.First(o => ((IBaseIdObject)o).Id == "Cyvofen_Id_Dev_0_FMSC_Master_Eco"));
            folder.MainProject.Update(master);
            foreach (string group in new[] { "A", "B" })
                for (int i = 1; i <= 6; i++)
                    Assert.AreEqual(250, new InputConfig_VM(master.Id + "+Inputs+" + group + "+I" + i, master).OnFilter.Max);
        }
    }
}
