using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Cyvofen.Core.FileContainer;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.FMSCStudio;
using FMSCStudio.Tests.Part004;
using NUnit.Framework;

namespace FMSCStudio.Tests.Data
{
    /// <summary>
    /// The data the program ships (004_CyvofenFMSCStudio/Data), loaded the way the start loads it.
    /// </summary>
    [TestFixture]
    public class ProgramDataTests
    {
        private string _Program;
        private string _Packed;

        [OneTimeSetUp]
        public void PackContainers()
        {
            _Program = Path.Combine(SourceTree.Root, "004_CyvofenFMSCStudio");
            _Packed = Path.Combine(Path.GetTempPath(), "fmsc-data-" + Guid.NewGuid().ToString("N"));
            Cyvofen.DataPack.Program.Pack(Path.Combine(_Program, "Data", "Containers"), _Packed);
        }

        [OneTimeTearDown]
        public void RemovePacked()
        {
            Directory.Delete(_Packed, true);
        }

        private string[] containers()
        {
            return Directory.GetFiles(_Packed, "*.ffc", SearchOption.AllDirectories);
        }

        /// <summary>
        /// The first step of every catalogue object's loader (BaseObject): DataFiles.xml lists the files
        /// merged into one DataSet.
        /// </summary>
        private class LoadedContainer : BaseLoadFileContainer
        {
            public LoadedContainer(iFileContainer container) : base(container) { }
            public DataSet Data { get { return _pDataSet; } }
        }

        private static DataSet readObject(iFileContainer container)
        {
            return new LoadedContainer(container).Data;
        }

        [Test]
        public void Start_ProviderOnTheShippedRulesOffersWhatTheMasterAllows()
        {
            // the main project's provider as SplashScreen.startApp fills it (ProgramSession): app module, masters, devices
            BaseObjectProvider provider = ProgramSession.Main;
            IBaseAppModule module = provider.AllBaseObjects.OfType<IBaseAppModule>().Single();
            IBaseDevice master = (IBaseDevice)provider.Find("Cyvofen_Id_Dev_0_FMSC_Master_Eco");
            IBaseDevice slave = (IBaseDevice)provider.Find("Cyvofen_Id_Dev_0_FMSC_StandardSlave_Basic");
            Assert.AreEqual("FMSC Master Eco", Messages.Global.Get("Cyvofen_Id_Dev_0_FMSC_Master_Eco-Name"));
            try
            {
                // the start ends with no master chosen: the masters and the modules of the rules' categories
                provider.NewMasterDeviceSet(-1);
                CollectionAssert.AreEquivalent(new[] { master.Id, module.Id }, provider.AllowedBaseObjects.Select(o => o.Id));

                // the master chosen: the devices its rule allows and the modules it doesn't blacklist
                provider.NewMasterDeviceSet((int)master.UsbActions.DeviceUniqueId);
                CollectionAssert.AreEquivalent(new[] { slave.Id, "Cyvofen_Id_Dev_FMxC_ModbusAscii", module.Id }, provider.AllowedBaseObjects.Select(o => o.Id));
                Assert.AreSame(master, provider.CurrentMasterDevice);
                Assert.IsFalse(provider.IsDeviceAllowed((int)slave.UsbActions.DeviceUniqueId, (int)master.UsbActions.DeviceUniqueId));
            }
            finally
            {
                provider.NewMasterDeviceSet(-1);
            }
        }

        [Test]
        public void Messages_ProgramAndObjectTextsLoadTogether()
        {
            Messages messages = new Messages();
            using (FileStream fs = File.OpenRead(Path.Combine(_Program, "Data", "Files", "Messages", "Messages_en.csv")))
                messages.AddCSV(fs);
            // BaseObjectProvider.Add adds each object's texts to the same messages; a repeated id throws
            List<string> textIds = new List<string>();
            foreach (string file in containers().Where(f => !f.EndsWith("Layout.ffc")))
            {
                iFileContainer container = FileContainer.Open(file);
                messages.AddCSV(container.GetContainerItem("Messages_en.csv").FileStream);
                DataSet data = readObject(container);
                if (data.Tables.Contains("TEXT"))
                    textIds.AddRange(data.Tables["TEXT"].Rows.Cast<DataRow>().Select(r => (string)r["ID"]));
            }

            // BaseText.Text is the message of the text's id
            Assert.IsNotEmpty(textIds);
            foreach (string id in textIds)
                StringAssert.DoesNotStartWith("NO_MSG", messages.Get(id));

            Assert.AreEqual("Opening file", messages.Get("Cyvofen_Id_Gui_MainWindow_OverlayMsg_OpeningFile"));
            Assert.AreEqual("FMSC Master Eco", messages.Get("Cyvofen_Id_Dev_0_FMSC_Master_Eco-Name"));
            StringAssert.EndsWith("1.0 3 2.0 1 4", messages.InsertParameterToString(
                messages.Get("Cyvofen_Id_Gui_ProjectFolder_ProjectVersionNotSupported"),
                new List<string> { "1.0", "3", "2.0", "1", "4" }));
        }

        [Test]
        public void Messages_TheProgramTextsSavedWithCrLfAndABlankLineLoad()
        {
            // the shipped file as an editor on Windows saves it, with a blank line left at its end
            string text = File.ReadAllText(Path.Combine(_Program, "Data", "Files", "Messages", "Messages_en.csv")).Replace("\n", "\r\n") + "\r\n";
            Messages messages = new Messages();
            messages.AddCSV(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(text)));
            Assert.AreEqual("Opening file", messages.Get("Cyvofen_Id_Gui_MainWindow_OverlayMsg_OpeningFile"));
        }

        [Test]
        public void AppModules_ADamagedFileNamedWithAPercentSignIsReportedWithItsReason()
        {
            string folder = Path.Combine(Path.GetTempPath(), "fmsc-modules-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                File.WriteAllText(Path.Combine(folder, "Press 50%.ffc"), "not a container");
                FE_ErrorException ex = Assert.Throws<FE_ErrorException>(() => new AppModuleLoader().Load(folder, "en"));
                StringAssert.StartsWith("The app module file " + Path.Combine(folder, "Press 50%.ffc") + " could not be loaded: ", ex.error.Message);
                StringAssert.DoesNotEndWith("%2", ex.error.Message);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
