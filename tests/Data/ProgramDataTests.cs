using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Cyvofen.Core.FileContainer;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Rules;
using FakeItEasy;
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
        /// merged into one DataSet. The objects themselves hold a WPF image (BaseImage) and don't load under Mono.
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

        private string appSetting(string key)
        {
            XElement settings = XDocument.Load(Path.Combine(_Program, "App.config")).Root.Element("appSettings");
            return settings.Elements("add").Single(e => (string)e.Attribute("key") == key).Attribute("value").Value;
        }

        /// <summary>A path of App.config below data\ as shipped: files in Data/Files, containers packed.</summary>
        private string shipped(string key)
        {
            string relative = appSetting(key).Replace('\\', '/').Substring("data/".Length).TrimEnd('/');
            string file = Path.Combine(_Program, "Data", "Files", relative);
            return File.Exists(file) || Directory.Exists(file) ? file : Path.Combine(_Packed, relative);
        }

        /// <summary>
        /// A catalogue object as the provider sees it, built from its packed container. BaseDevice and
        /// BaseAppModule hold a WPF image and don't load under Mono, so what they read is taken the WPF-free
        /// way: the merged DataSet, and for a device its USBACTIONS through BaseUsbActions as BaseDevice does.
        /// </summary>
        private static T catalogueObject<T>(string folder, params Type[] alsoImplements) where T : class, IBaseIdObject
        {
            iFileContainer container = FileContainer.Open(folder.EndsWith(".ffc") ? folder : Directory.GetFiles(folder, "*.ffc").Single());
            DataSet data = readObject(container);
            T obj = A.Fake<T>(o => { foreach (Type t in alsoImplements) o.Implements(t); });
            iBaseObject bo = (iBaseObject)obj;
            A.CallTo(() => obj.Id).Returns((string)data.Tables["OBJECT"].Rows[0]["ID"]);
            A.CallTo(() => bo.MessagesStream).Returns((Stream)null);
            A.CallTo(() => bo.MessagesStreamCSV).Returns(container.GetContainerItem("Messages_en.csv").FileStream);
            if (obj is IBaseDevice device)
                A.CallTo(() => device.UsbActions).Returns(new BaseUsbActions(data.Tables["USBACTIONS"]));
            if (obj is IBaseAppModule module)
            {
                DataRow row = data.Tables["MODULE"].Rows[0];
                A.CallTo(() => module.ModuleNumber).Returns(int.Parse((string)row["MODULE_NUMBER"]));
                A.CallTo(() => module.Availability).Returns((eBaseAvailability)Enum.Parse(typeof(eBaseAvailability), (string)row["AVAILABILITY"]));
            }
            return obj;
        }

        [Test]
        public void Start_ProviderOnTheShippedRulesOffersWhatTheMasterAllows()
        {
            // SplashScreen.startApp: the simulator's rules and the rules, then a provider on the rules
            RulesCollection rules = null;
            foreach (string key in new[] { "pathRulesSimulator", "pathRules" })
                using (FileStream fs = File.OpenRead(shipped(key)))
                    rules = RulesCollection.ReadStream(fs);
            Messages messages = new Messages();
            BaseObjectProvider provider = new BaseObjectProvider(messages, rules);

            // the app modules, the master devices and the devices, as the start adds them
            IBaseAppModule module = catalogueObject<IBaseAppModule>(shipped("pathAppModule"), typeof(iBaseObject));
            IBaseDevice master = catalogueObject<IBaseDevice>(shipped("pathMasterDevice"), typeof(iBaseDeviceMaster));
            IBaseDevice slave = catalogueObject<IBaseDevice>(Path.Combine(shipped("pathDevice"), "FMSC_StandardSlave_Basic.ffc"));
            foreach (IBaseIdObject obj in new IBaseIdObject[] { module, master, slave })
                provider.Add((iBaseObject)obj);
            Assert.AreEqual("FMSC Master Eco", messages.Get("Cyvofen_Id_Dev_0_FMSC_Master_Eco-Name"));

            // the start ends with no master chosen: the masters and the modules of the rules' categories
            provider.NewMasterDeviceSet(-1);
            CollectionAssert.AreEquivalent(new object[] { master, module }, provider.AllowedBaseObjects);

            // the master chosen: the slave its rule allows and the modules it doesn't blacklist
            provider.NewMasterDeviceSet((int)master.UsbActions.DeviceUniqueId);
            CollectionAssert.AreEquivalent(new object[] { slave, module }, provider.AllowedBaseObjects);
            Assert.AreSame(master, provider.CurrentMasterDevice);
            Assert.IsFalse(provider.IsDeviceAllowed((int)slave.UsbActions.DeviceUniqueId, (int)master.UsbActions.DeviceUniqueId));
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
    }
}
