using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Simulator;
using Cyvofen.Fmsc.Simulator.Managers;
using Cyvofen.Fmsc.Simulator.Memory;
using FakeItEasy;
using NUnit.Framework;

namespace FMSCStudio.Tests.Part002Build
{
    [TestFixture]
    public class SimulatorTests
    {
        /// <summary>An app module that adds its two inputs; like its results, its inputs come count first.</summary>
        private class AdderModule : ISimulatorModuleRunner
        {
            public int Module;
            public List<uint> Run(ProjectType projType, int moduleNumber, List<uint> inputParams)
            {
                Module = moduleNumber;
                Assert.AreEqual(2u, inputParams[0]);
                return new List<uint> { 1, inputParams[1] + inputParams[2] };
            }
        }

        [Test]
        public void ProcessPAP_ReadsDeviceInputsRunsTheModuleAndWritesItsResultToTheDevice()
        {
            SimulatorResources resources = new SimulatorResources(new SimulatorDebugDataMan(100), new SimulatorDebugDataMan(100));
            SimulatorDeviceIo deviceIo = new SimulatorDeviceIo();
            AdderModule module = new AdderModule();
            SimulatorPapInterpreter pap = new SimulatorPapInterpreter(resources, new SimulatorAppMemory(), deviceIo, module);
            deviceIo.SetDeviceIo(ProjectType.MainProject, DeviceIoType.Input, 0, 1, true, 0x04);
            deviceIo.SetDeviceIo(ProjectType.MainProject, DeviceIoType.Input, 0, 2, (byte)41);

            List<byte> program = new List<byte>();
            program.AddRange(new byte[] { 0x1D, 0 });                       // device frame
            program.AddRange(new byte[] { 0x01, 0, 1, 0x04, 0x10, 0x00 });  // input bit -> resource 0x10
            program.AddRange(new byte[] { 0x03, 0, 2, 0x11, 0x00 });        // input byte -> resource 0x11
            program.AddRange(new byte[] { 0x14, 0x10, 0x00, 0x14, 0x11, 0x00 }); // push both
            program.Add(0x1C);                                              // run module 500
            program.AddRange(BitConverter.GetBytes(0u));
            program.AddRange(BitConverter.GetBytes(500));
            program.AddRange(BitConverter.GetBytes(0u));
            program.AddRange(new byte[] { 0x19, 0x12, 0x00 });              // pop -> resource 0x12
            program.AddRange(new byte[] { 0x0D, 0, 3, 0x12, 0x00 });        // resource 0x12 -> output byte
            program.Add(0x1F);

            pap.ProcessPAP(ProjectType.MainProject, program.ToArray());

            // a set bit is held as all ones, so the sum of the two inputs wraps round to 40
            Assert.AreEqual(500, module.Module);
            Assert.AreEqual(40u, resources.GetResourceMem32bit(ProjectType.MainProject, 0x12));
            Assert.AreEqual(40, deviceIo.GetDeviceIo8bit(ProjectType.MainProject, DeviceIoType.Output, 0, 3));
        }

        [Test]
        public void ProcessPAP_AResourceHoldingASetBitGoesOutAsAByteOfOnes()
        {
            SimulatorResources resources = new SimulatorResources(new SimulatorDebugDataMan(100), new SimulatorDebugDataMan(100));
            SimulatorDeviceIo deviceIo = new SimulatorDeviceIo();
            SimulatorPapInterpreter pap = new SimulatorPapInterpreter(resources, new SimulatorAppMemory(), deviceIo, new AdderModule());
            deviceIo.SetDeviceIo(ProjectType.MainProject, DeviceIoType.Input, 0, 1, true, 0x04);

            List<byte> program = new List<byte>();
            program.AddRange(new byte[] { 0x1D, 0 });                       // device frame
            program.AddRange(new byte[] { 0x01, 0, 1, 0x04, 0x10, 0x00 });  // input bit -> resource 0x10
            program.AddRange(new byte[] { 0x0D, 0, 3, 0x10, 0x00 });        // resource 0x10 -> output byte
            program.Add(0x1F);

            pap.ProcessPAP(ProjectType.MainProject, program.ToArray());

            // the byte read keeps the low 8 of the bit's 32 ones
            Assert.AreEqual(0xFF, deviceIo.GetDeviceIo8bit(ProjectType.MainProject, DeviceIoType.Output, 0, 3));
        }

        /// <summary>A builder whose first build gives no module and each later one the given module, 100 ms after Start.</summary>
        private class NullFirstBuilder : IBuilder
        {
            public IModul Module;
            private int _Starts;
            public event EventHandler_BuildProgressChanged Event_BuildProgressChanged { add { } remove { } }
            public event EventHandler_BuildFinished Event_BuildFinished;
            public event EventHandler_BuildHasMessage Event_HasMessage { add { } remove { } }
            public void Start()
            {
                IModul pap = _Starts++ == 0 ? null : Module;
                new Thread(() => { Thread.Sleep(100); Event_BuildFinished(pap, null); }).Start();
            }
            public void Stop() { }
        }

        [Test]
        public void FetchBuilds_WaitsForTheRetryOfABuildThatGaveNoModule()
        {
            SimulatorBuildMan builds = new SimulatorBuildMan(A.Fake<iProject>(), A.Fake<iProject>());
            IModul module = A.Fake<IModul>();
            A.CallTo(() => module.BinData).Returns(new byte[] { 7 });
            foreach (string side in new[] { "_Main", "_Simu" })
            {
                NullFirstBuilder builder = new NullFirstBuilder { Module = module };
                typeof(SimulatorBuildMan).GetField(side + "Builder", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(builds, builder);
                builder.Event_BuildFinished += (EventHandler_BuildFinished)Delegate.CreateDelegate(typeof(EventHandler_BuildFinished), builds, side + "Builder_Event_BuildFinished");
            }

            // the first builds give no module and are tried once more: the fetch counts the retries' modules
            Assert.IsTrue(builds.FetchBuilds());
            Assert.AreEqual(new byte[] { 7 }, builds.PAPMain);
            Assert.AreEqual(new byte[] { 7 }, builds.PAPSimu);
        }

        [Test]
        public void Runtime_StartRightAfterStop_RunsOneWorkerAtATime()
        {
            ISimulatorTimerMan timers = A.Fake<ISimulatorTimerMan>();
            ISimulatorBuildMan builds = A.Fake<ISimulatorBuildMan>();
            A.CallTo(() => builds.FetchBuilds()).Returns(true);
            A.CallTo(() => builds.PAPSimu).Returns(new byte[1]);
            A.CallTo(() => builds.PAPMain).Returns(new byte[1]);
            int running = 0, most = 0;
            A.CallTo(() => timers.Update(ProjectType.MainProject)).Invokes(() =>
            {
                lock (timers) most = Math.Max(most, ++running);
                Thread.Sleep(20);
                lock (timers) running--;
            });
            SimulatorRuntime runtime = new SimulatorRuntime(timers, builds, A.Fake<ISimulatorPapInterpreter>(), A.Fake<IProjectDebug>(),
                A.Fake<IProjectDebug>(), A.Fake<ISimulatorDebugDataMan>(), A.Fake<ISimulatorDebugDataMan>());

            // the simulator view's Stop and then at once its Start again
            runtime.Start();
            Thread.Sleep(100);
            runtime.Stop();
            runtime.Start();
            Thread.Sleep(300);
            runtime.Stop();
            Assert.AreEqual(1, most, "two workers stepped the timers at once");
        }
    }
}
