using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Cyvofen.Core.ApplicationConfiguration;
using Cyvofen.Core.FileContainer;
using Cyvofen.Core.Message;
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
            DirectoryInfo dir = new DirectoryInfo(TestContext.CurrentContext.TestDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "004_CyvofenFMSCStudio")))
                dir = dir.Parent;
            _Program = Path.Combine(dir.FullName, "004_CyvofenFMSCStudio");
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
        /// As BaseLoadFileContainer: DataFiles.xml lists the files merged into one DataSet.
        /// </summary>
        private static DataSet readObject(iFileContainer container)
        {
            DataSet data = new DataSet();
            data.ReadXml(container.GetContainerItem("DataFiles.xml").FileStream);
            foreach (DataRow row in data.Tables["FILE_LOAD"].Rows.Cast<DataRow>().ToList())
            {
                DataSet part = new DataSet();
                part.ReadXml(container.GetContainerItem((string)row["SRC"]).FileStream);
                foreach (DataTable table in part.Tables)
                    data.Merge(table);
            }
            return data;
        }

        [Test]
        public void AppConfig_EveryPathNamesShippedData()
        {
            XElement settings = XDocument.Load(Path.Combine(_Program, "App.config")).Root.Element("appSettings");
            foreach (string key in new[] { "editableConfig", "PathMessages", "pathRules", "pathRulesSimulator", "fileLayout1",
                "pathAppModule", "fileCombination", "pathMasterDevice", "pathDevice", "pathSimulatorMasterDevice",
                "pathSimulatorDevice", "fileFlag", "pathCombinationInput", "pathCombinationOutput", "PathHelp", "PathInstallationManual" })
            {
                string value = settings.Elements("add").Single(e => (string)e.Attribute("key") == key).Attribute("value").Value;
                string relative = value.Replace('\\', '/').Substring("data/".Length).TrimEnd('/');
                string shipped = Path.Combine(_Program, "Data", "Files", relative);
                string packed = Path.Combine(_Packed, relative);
                Assert.IsTrue(File.Exists(shipped) || Directory.Exists(shipped) || File.Exists(packed) || Directory.Exists(packed),
                    key + " = " + value);
            }
        }

        [Test]
        public void Containers_OpenAndHoldTheObjectTheirLoaderExpects()
        {
            Dictionary<string, string> typeByFolder = new Dictionary<string, string>
            {
                { "Layout", "BaseLayout" }, { "AppModules", "BaseAppModule" }, { "Combination", "BaseCombination" },
                { "Master", "BaseDeviceMaster" }, { "Slave", "BaseDevice" }, { "Flags", "BaseFlag" },
                { "CombinationInputs", "BaseCombinationInput" }, { "CombinationOutputs", "BaseCombinationOutput" }
            };
            Assert.AreEqual(typeByFolder.Count, containers().Length);
            foreach (string file in containers())
            {
                iFileContainer container = FileContainer.Open(file);
                DataSet data = readObject(container);

                // BaseObjectLoader keeps a combination input or output only if TYP names its class
                DataRow obj = data.Tables["OBJECT"].Rows[0];
                Assert.AreEqual(typeByFolder[Path.GetFileName(Path.GetDirectoryName(file))], obj["TYP"], file);
                StringAssert.StartsWith("Cyvofen_Id_", (string)obj["ID"]);
                if (data.Tables.Contains("PORT"))
                    Assert.AreEqual(typeof(int), data.Tables["PORT"].Columns["OBJECT_Id"].DataType, file);
                if (data.Tables.Contains("IMAGE"))
                    foreach (DataRow image in data.Tables["IMAGE"].Rows)
                        Assert.IsNotNull(container.GetContainerItem((string)image["SRC"]), file + ": " + image["SRC"]);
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
        public void UserConfig_LoadsWithTheUsbSettingsAsNumbers()
        {
            string copy = Path.Combine(_Packed, "ApplicationConfiguration.xml");
            File.Copy(Path.Combine(_Program, "Data", "Files", "Config", "ApplicationConfiguration.xml"), copy);

            IApplicationConfig before = ApplicationConfig.Instanz;
            try
            {
                ApplicationConfig.Load(copy);

                List<Entry> usb = ApplicationConfig.Instanz.Entrys.Where(e => e.Key.StartsWith("USB_")).ToList();
                Assert.AreEqual(20, usb.Count);
                foreach (Entry entry in usb)
                    Assert.IsTrue(int.TryParse(entry.Value, out int _), entry.Key);
            }
            finally
            {
                ApplicationConfig.Instanz = before;
            }
        }
    }
}
