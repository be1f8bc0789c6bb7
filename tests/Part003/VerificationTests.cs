/*
 * Checks the verification side of the build using hand-built project rows: Row and Val play the
 * project model's rows and column values fed to VerificationMainProject.Update. The tests send a
 * project through its data module and rebuild it from the stream. They run BuildVerification's
 * module list, including its refusal of a repeated module. They round-trip a single module through
 * a stream, including its checksum check. They also call the init data generators, one through
 * reflection on a private method. module() appends the number and CRC to each payload before
 * building the Modul that the build and stream code read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using Cyvofen.Core.Binary;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.VerificationProjectInterfaces;
using Cyvofen.CyraBex.Builder;
using Cyvofen.CyraBex.Builder.DeviceInitData;
using Cyvofen.CyraBex.Modules;
using Cyvofen.CyraBex.VerificationProject;
using NUnit.Framework;

namespace FMSCStudio.Tests.Part003
{
    /// <summary>
    /// The verification side of the build (003): the SQLite project model, module 116 and the
    /// module list of the second CPU.
    /// </summary>
    [TestFixture]
    public class VerificationTests
    {
        /// <summary>
        /// An empty subclass of the stub template, enough to satisfy the verification project's
        /// constructors.
        /// </summary>
        private class Provider : BaseObjectProviderStubTemplate
        {
        }

        /// <summary>A column value as the project model hands it to the verification project.</summary>
        private class Val : IVerificationValue
        {
            /// <summary>
            /// Only Name and VerificationValue are set; every other member keeps its default, so
            /// whatever the project reads must come from these two.
            /// </summary>
            public Val(string name, object value)
            {
                Name = name;
                VerificationValue = value;
            }

            public string Name { get; set; }
            public object VerificationValue { get; set; }
            public bool VerificationValueIsChanged { get; set; }
            public event Action<object> Event_ValueChanged;
            public object InitialValue { get; set; }
            public bool IsChanged { get; set; }
            public bool IsNew { get; set; }
            public object Value { get; set; }
            public bool IsEventHandlerRegistered(Delegate prospectiveHandler) { return false; }
        }

        /// <summary>A row of the project model: table, index and its values.</summary>
        private class Row : iDataItem
        {
            /// <summary>
            /// Index stays 0. After Update, the tests find each table's first row at index 1.
            /// </summary>
            public Row(string table, params Val[] values)
            {
                TableName = table;
                foreach (Val v in values)
                {
                    Items.Add(v);
                }
            }

            /// <summary>
            /// A getter-only property initialised once, so Items is never null and each Row has its
            /// own collection.
            /// </summary>
            public ObservableCollection<IDataItemElement> Items { get; } = new ObservableCollection<IDataItemElement>();
            public string TableName { get; set; }
            public int Index { get; set; }
            public bool ToDelete { get; set; }
            public IProjectCore Project { get; set; }
            public bool AutoUpdate { get; set; }
            public IUpdateResult UpdateHelperPre_All() { return null; }
            public IUpdateResult UpdateHelperPre_This() { return null; }
            public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult) { return null; }
            public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult) { return null; }
            public void GetHelper() { }
            public bool Equals(iDataItem Item) { return false; }
            public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value) { }
        }

        private static Modul module(uint number, params byte[] data)
        {
            BinaryData bin = new BinaryData(data);
            // The module number is appended before the CRC, so AddCRC runs last on the finished
            // payload.
            bin.AddModuleNr(number);
            bin.AddCRC();
            Modul m = new Modul(bin.ToByteArray());
            // Also set on the object, so ModulNumber does not depend on how the constructor parses
            // the image.
            m.ModulNumber = number;
            return m;
        }

        private static VerificationMainProject projectWithDeviceAndPort()
        {
            VerificationMainProject project = new VerificationMainProject(new Provider());
            project.Update(new Row("PassiveDevices", new Val("DEVICE_NR", 3), new Val("ID", "Cyvofen_Id_Dev_A")));
            // BIND_TABLE_NAME and BIND_INDEX tie the port to the PassiveDevices row at index 1,
            // the device added just before.
            project.Update(new Row("PassivePorts", new Val("FACTOR", 0.5), new Val("ENABLE", true), new Val("ID", "Cyvofen_Id_Port_A"),
                                   new Val("BIND_TABLE_NAME", "PassiveDevices"), new Val("BIND_INDEX", 1)));
            return project;
        }

        [Test]
        public void VerificationProject_TravelsInModule116AndIsRestoredFromIt()
        {
            VerificationMainProject project = projectWithDeviceAndPort();
            project.Name = "Line 7";

            IVerificationProjectDataModul module = project.GetDataSetModul();
            MemoryStream sent = new MemoryStream();
            ((IModul)module).ToStream(sent);
            // ToStream leaves the position at the end. Without rewinding, the reader would start
            // with nothing left to read.
            sent.Position = 0;
            VerificationProjectDataModul received = new VerificationProjectDataModul(sent);
            // Two fresh providers and the received module rebuild the project from the stream
            // alone.
            VerificationMainProject restored = new VerificationMainProject(new Provider(), new Provider(), received, 8);

            Assert.AreEqual(116u, ((IModul)module).ModulNumber);
            Assert.AreEqual("Line 7", restored.Name);
            // The device number and the port id both coming back shows that both tables survived
            // the round trip.
            Assert.AreEqual(3, restored.GetCore.PassiveDevice.ByIndex(1).DeviceNr);
            Assert.AreEqual("Cyvofen_Id_Port_A", restored.GetCore.PassivePort.ByIndex(1).Id);
        }

        [Test]
        public void BuildVerification_KeepsTheSecondCpuModulesAndAppendsTheErrorModule()
        {
            BuildVerification build = new BuildVerification();
            Modul pap = module(118, 0x1F);
            Modul plain113 = module(113, 1);

            // Three inputs: the 118 module, a plain 113 module and the project's data module.
            build.AddModules(new List<IModul> { pap, plain113, (IModul)projectWithDeviceAndPort().GetDataSetModul() });

            IModul[] modules = build.GetModules();
            // The 113 module is dropped, 118 and 116 keep their input order, and 105 is appended
            // last. AreEqual checks that exact order.
            CollectionAssert.AreEqual(new uint[] { 118, 116, 105 }, modules.Select(m => m.ModulNumber).ToArray());
            // Every kept module, the appended one included, is flagged for the second CPU only.
            Assert.IsTrue(modules.All(m => m.CPU2 && !m.CPU1));
            Assert.IsInstanceOf<ErrorModule>(modules.Last());
            Assert.IsTrue(build.CanUpload());
        }

        [Test]
        public void BuildVerification_ARepeatedModuleNumberIsRefusedWithTheEmbeddedErrorText()
        {
            BuildVerification build = new BuildVerification();
            Modul pap = module(118, 0x1F);
            build.AddModules(new List<IModul> { pap });

            // Adding the same module a second time throws. ClassID 215 and the message text come
            // from the embedded error table.
            FE_ErrorException ex = Assert.Throws<FE_ErrorException>(() => build.AddModules(new List<IModul> { pap }));

            Assert.AreEqual(215u, ex.error.ClassID);
            StringAssert.Contains("bereits in der Modulliste", ex.error.Message);
        }

        [Test]
        public void Modul_StreamRoundTripKeepsTheHeaderAndADamagedCrcIsRefused()
        {
            Modul pap = module(118, 5, 6, 7, 8);
            // CPU2 is set before writing, to check that the flag survives in the stream.
            pap.CPU2 = true;
            MemoryStream stream = new MemoryStream();
            pap.ToStream(stream);
            // MemoryStream.ToArray copies the whole buffer whatever the position, so no rewind is
            // needed here.
            byte[] image = stream.ToArray();

            Modul read = new Modul(new MemoryStream(image));
            Assert.AreEqual(118u, read.ModulNumber);
            Assert.IsTrue(read.CPU2);
            CollectionAssert.AreEqual(pap.BinData, read.BinData);

            // XOR with 0xFF flips every bit of the image's last byte, which is enough for the read
            // to be refused.
            image[image.Length - 1] ^= 0xFF;
            FE_ErrorException ex = Assert.Throws<FE_ErrorException>(() => new Modul(new MemoryStream(image)));
            // ClassID 21 is the error the constructor raises for the failed checksum.
            Assert.AreEqual(21u, ex.error.ClassID);
            StringAssert.Contains("Prüfsumme", ex.error.Message);
        }

        [Test]
        public void InitDataModule_ADeviceWithoutGeneratorIsABuildErrorAndNoModuleIsMade()
        {
            VerificationMainProject project = projectWithDeviceAndPort();

            // The device row's id has no generator, so generation stops. The result and the extra
            // module list are both null, and the error list holds one entry naming that device.
            IModul initData = Generator_InitDataModule.Generate(project, null, out BuildErrorList errors, out List<IModul> additional);

            Assert.IsNull(initData);
            Assert.IsNull(additional);
            Assert.AreEqual("Cyvofen_Id_Dev_A", errors.Single().Id);
        }

        [Test]
        public void MasterSlaveList_TheCountByteCountsTheListedPairsOnly()
        {
            // beside the device without a generator (number 3), a standard slave at number 2
            VerificationMainProject project = projectWithDeviceAndPort();
            // A second PassiveDevices row; the first device stays at index 1.
            project.Update(new Row("PassiveDevices", new Val("DEVICE_NR", 2), new Val("ID", "Cyvofen_Id_Dev_0_FMSC_StandardSlave_Basic")));
            List<IInitDataBlock> blocks = new List<IInitDataBlock>();

            // createSlaveList is private, so it is looked up by name. If it is renamed, GetMethod
            // returns null and Invoke throws.
            typeof(InitDataGeneratorDeviceType0Master).GetMethod("createSlaveList", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new InitDataGeneratorDeviceType0Master(), new object[] { project.GetCore.PassiveDevice.ByIndex(1), blocks, 0 });

            // The leading 1 counts the listed pairs only. The device without a generator adds
            // neither a pair nor to the count.
            CollectionAssert.AreEqual(new byte[] { 1, 2, 0 }, blocks.Single().Data);
        }
    }
}
