using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Communication;
using Cyvofen.Fmsc.Modules;
using Cyvofen.Fmsc.Modules.History;
using Cyvofen.Fmsc.Modules.ProjectData;
using NUnit.Framework;

namespace FMSCStudio.Tests.Part002Build
{
    [TestFixture]
    public class UsbTransferTests
    {
        /// <summary>A device that keeps what is written to it, per CPU, and holds no history yet.</summary>
        private class DeviceStub : ConnectedDeviceStubTemplate
        {
            public CPU Cpu;
            public readonly List<KeyValuePair<CPU, IModul>> Written = new List<KeyValuePair<CPU, IModul>>();
            public int UploadEnds;

            public override Error StartCortexCommunication(CPU cpu) { Cpu = cpu; return null; }
            public override bool StopCortexCommunication() { return true; }
            public override Error GetModule(uint moduleNr, out IModul module) { module = null; return null; }
            public override Error EraseUserArea() { return null; }
            public override Error WriteModule(IModul module, bool reWrite) { Written.Add(new KeyValuePair<CPU, IModul>(Cpu, module)); return null; }
            public override Error UploadEnd() { UploadEnds++; return null; }
        }

        [Test]
        public void UploadModules_WritesEachModuleToItsCpuWithAHistoryOfTheProject()
        {
            DeviceStub device = new DeviceStub();
            UsbTransfer transfer = new UsbTransfer(device);
            ManualResetEvent done = new ManualResetEvent(false);
            Error[] cancelled = null;
            transfer.EventUploadFinished += () => done.Set();
            transfer.EventTransferCancelled += errors => { cancelled = errors; done.Set(); };

            byte[] hash = Enumerable.Range(1, 20).Select(i => (byte)i).ToArray();
            ProjectIdModule id = new ProjectIdModule(hash, ProjectIdModule.SourceType.ProjectHash);
            ProjectNameModule name = new ProjectNameModule("Press line");
            Cyvofen.Core.Binary.BinaryData data = new Cyvofen.Core.Binary.BinaryData();
            data.Add(new byte[] { 1, 2, 3, 4 });
            data.AddModuleNr(501);
            data.AddCRC();
            Modul cpu2Module = new Modul(data.ToByteArray()) { ModulNumber = 501, CPU1 = false, CPU2 = true };
            transfer.UploadModulesAsync(new UsbTransferData.UploadData { Modules = new IModul[] { id, name, cpu2Module } });

            Assert.IsTrue(done.WaitOne(20000), "the upload neither finished nor was cancelled");
            Assert.IsNull(cancelled, "the upload was cancelled");
            Assert.IsTrue(device.Written.Any(w => w.Key == CPU.Two && w.Value == cpu2Module));
            Assert.IsFalse(device.Written.Any(w => w.Key == CPU.One && w.Value == cpu2Module));
            HistoryModul history = device.Written.Select(w => w.Value).OfType<HistoryModul>().First();
            Assert.AreEqual("Press line", history.Entries.Last().ProjectName);
            CollectionAssert.AreEqual(id.ProjectHash, history.Entries.Last().Hash);
        }
    }
}
