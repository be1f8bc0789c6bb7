using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyvofen.Core.FileContainer;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Devices;
using Cyvofen.Fmsc.Devices.InitData.UserInput.Inputs;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Rules;
using Cyvofen.FMSCStudio;
using FakeItEasy;
using NUnit.Framework;

namespace FMSCStudio.Tests.Data
{
    /// <summary>
    /// Every shipped container, packed as the build packs it, loaded by the loaders SplashScreen.startApp calls.
    /// </summary>
    [TestFixture]
    public class ShippedCatalogueTests
    {
        private string _Files;
        private string _Packed;

        [OneTimeSetUp]
        public void Pack()
        {
            DirectoryInfo dir = new DirectoryInfo(TestContext.CurrentContext.TestDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "004_CyvofenFMSCStudio")))
                dir = dir.Parent;
            string data = Path.Combine(dir.FullName, "004_CyvofenFMSCStudio", "Data");
            _Files = Path.Combine(data, "Files");
            _Packed = Path.Combine(Path.GetTempPath(), "fmsc-catalogue-" + Guid.NewGuid().ToString("N"));
            Cyvofen.DataPack.Program.Pack(Path.Combine(data, "Containers"), _Packed);
        }

        [OneTimeTearDown]
        public void RemovePacked()
        {
            Directory.Delete(_Packed, true);
        }

        private string packed(string relative)
        {
            return Path.Combine(_Packed, relative);
        }

        [Test]
        public void Start_LoadsEveryContainer_OffersTheAppModule_InputsReadTheMastersInitValues()
        {
            Messages messages = new Messages { CountryCode = "en" };
            RulesCollection rules;
            using (FileStream fs = File.OpenRead(Path.Combine(_Files, "Rules", "Rules.xml")))
                rules = RulesCollection.ReadStream(fs);
            BaseObjectProvider provider = new BaseObjectProvider(messages, rules);

            // SplashScreen.startApp, step by step (a loader that throws ends the start)
            new BaseLayout(FileContainer.Open(packed("Layout/Layout.ffc")), messages.CountryCode);
            IBaseAppModule[] modules = new AppModuleLoader().Load(packed("AppModules"), messages.CountryCode);
            provider.Add(new BaseCombination(FileContainer.Open(packed("Combination/Combination.ffc")), messages.CountryCode));
            DeviceLoader devices = new DeviceLoader();
            iBaseDeviceMaster[] masters = devices.LoadMaster(packed("Devices/Master"), messages.CountryCode);
            IBaseDevice[] slaves = devices.Load(packed("Devices/Slave"), messages.CountryCode);
            provider.Add(new BaseFlag(FileContainer.Open(packed("Flags/Flag.ffc")), messages.CountryCode));
            BaseObjectLoader<BaseCombinationInput> inputs = new BaseObjectLoader<BaseCombinationInput>();
            inputs.Load(packed("CombinationInputs"), "*.ffc", messages.CountryCode);
            BaseObjectLoader<BaseCombinationOutput> outputs = new BaseObjectLoader<BaseCombinationOutput>();
            outputs.Load(packed("CombinationOutputs"), "*.ffc", messages.CountryCode);
            foreach (iBaseObject obj in modules.Cast<iBaseObject>().Concat(masters.Cast<iBaseObject>()).Concat(slaves.Cast<iBaseObject>()))
                provider.Add(obj);
            Assert.AreEqual(1, inputs.BaseObjectList.Count);
            Assert.AreEqual(1, outputs.BaseObjectList.Count);

            // the catalogue offers the app module, with the one port the drag and drop builds on
            provider.NewMasterDeviceSet(-1);
            IBaseAppModule module = provider.AllowedBaseObjects.OfType<IBaseAppModule>().Single();
            Assert.AreEqual(1, module.Ports.Length);
            Assert.IsNotNull(module.Configuration);

            // the device configuration's inputs of the master (DeviceConfigGroup: id + "+Inputs+A+I1" ...)
            IBaseDevice master = (IBaseDevice)masters.Single();
            iPassiveDevice device = A.Fake<iPassiveDevice>();
            A.CallTo(() => device.Project).Returns(A.Fake<iProject>());
            A.CallTo(() => device.GetBase()).Returns(master);
            A.CallTo(() => device.Ports).Returns(new List<iPassivePort>());
            foreach (string group in new[] { "A", "B" })
                for (int i = 1; i <= 6; i++)
                    Assert.DoesNotThrow(() => new InputConfig_VM(master.Id + "+Inputs+" + group + "+I" + i, device));
            Assert.IsNotNull(master.Find(master.Id + "-BI6") as iBasePort);
        }
    }
}
