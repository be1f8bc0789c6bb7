using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.Modules;
using Cyvofen.Fmsc.Devices.InitData.UserInput.Inputs;
using Cyvofen.Fmsc.Devices.InitData.UserInput.SafetyOutputs;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Active.AppConfigs;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.FMSCStudio.PrjFolder;
using NUnit.Framework;

namespace FMSCStudio.Tests.Part004
{
    /// <summary>
    /// Check and build of a project the user makes from the shipped catalogue: master, slave and app
    /// module 500 added as the views add them, their settings stored as the device configuration and AppConfig store them.
    /// </summary>
    [TestFixture]
    public class CheckAndBuildTests
    {
        [Test]
        public void MasterSlaveAndAppModule_PassTheCheck_TheBuildMakesTheModules()
        {
            ProjectFolder folder = ProgramSession.NewProjectFolder();
            folder.New();
            AddMasterSlaveAndAppModule(folder.MainProject);

            CollectionAssert.IsEmpty(folder.CheckProject().Where(e => !e.IsWarning).Select(e => e.MessageId));

            // the verification part of the build throws on an error of its generators
            folder.Build();
            Assert.IsTrue(folder.BuildMain.CanUpload());
            CollectionAssert.IsSubsetOf(new uint[] { 500, 103, 104 }, folder.BuildMain.GetModules().Select(m => m.ModulNumber).ToArray());

            // CPU2's program flow module 118 (003's generator) hands over and calls the app module as CPU1's 103 does;
            // read back from the project as the window saves it. Both end in their module number and CRC.
            string file = Path.GetTempFileName();
            folder.SaveToFile(file);
            List<Modul> saved = new List<Modul>();
            using (FileStream fs = File.OpenRead(file))
                while (fs.Position < fs.Length)
                    saved.Add(new Modul(fs));
            File.Delete(file);
            byte[] cpu1 = folder.BuildMain.GetModules().Single(m => m.ModulNumber == 103).BinData;
            byte[] cpu2 = saved.Single(m => m.CPU2 && !m.CPU1 && m.ModulNumber == 118).BinData;
            CollectionAssert.AreEqual(cpu1.Take(cpu1.Length - 8), cpu2.Take(cpu2.Length - 8), "CPU2's program lacks the app module's call");
        }

        [Test]
        public void ARotaryCounterOnInput3_PassesTheCheck_TheBuildWritesItsValues_SwitchedOffItIsBuiltOff()
        {
            ProjectFolder folder = ProgramSession.NewProjectFolder();
            folder.New();
            AddMasterSlaveAndAppModule(folder.MainProject);
            // the master's group A opened as InputControl opens it (DeviceConfigGroup), its counter set as the device configuration test sets it
            PassiveDevice master = (PassiveDevice)folder.MainProject.Get.PassiveDevice.All().Single(d => d.DeviceNr == 0);
            iEncoderCounter counter = ProgramSession.OpenInputGroup(master, "A").EncoderCounter;
            counter.SelectedMode.Value = counter.AllModes.Single(m => (string)m.Tag == eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3.ToString());
            counter.MovementType.Value = eEC_MovementType.Rotary;
            counter.Resolution.TextValue = "15";
            counter.MaximumSpeed.TextValue = "300";

            // module 104's block of the master's counter A (data id 9): mode, direction, resolution, standstill and maximum speed, movement type
            foreach (byte[] block in new[] { new byte[] { 9, 2, 0, 15, 0, 1, 0, 44, 1, 1 }, new byte[] { 9, 0, 0, 1, 0, 1, 0, 1, 0, 1 } })
            {
                CollectionAssert.IsEmpty(folder.CheckProject().Where(e => !e.IsWarning).Select(e => e.MessageId));
                folder.Build();
                StringAssert.Contains(BitConverter.ToString(block), BitConverter.ToString(folder.BuildMain.GetModules().Single(m => m.ModulNumber == 104).BinData));
                // switched off again: the check's load puts the hidden values back to the off range 1..1
                counter.SelectedMode.Value = counter.AllModes.Single(m => (string)m.Tag == eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive.ToString());
            }
        }

        /// <summary>The project that builds: master and slave configured, app module 500 joined to the master and configured.</summary>
        internal static void AddMasterSlaveAndAppModule(IMainProject project)
        {
            // the router posts its results to the context of the thread that connects, the window's in the program
            SynchronizationContext before = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            try
            {
                foreach (string id in new[] { "Cyvofen_Id_Dev_0_FMSC_Master_Eco", "Cyvofen_Id_Dev_0_FMSC_StandardSlave_Basic" })
                {
                    PassiveDevice device = new PassiveDevice(ProgramSession.Main.AllBaseObjects.First(o => ((IBaseIdObject)o).Id == id));
                    project.Update(device);
                    // the device configuration opened: DeviceType0_Config's off delays, DeviceConfigGroup's inputs and counters
                    new OutputOffDelay_VM(device.Id + "+OutputOffDelayInternalError", device);
                    foreach (string group in new[] { "+Inputs+A", "+Inputs+B" })
                    {
                        for (int i = 1; i <= 6; i++)
                            new InputConfig_VM(device.Id + group + "+I" + i, device);
                        new EncoderCounter_VM(device.Id + group + "+EncoderCounter", device, new Cyvofen.Core.MVVM.DialogService());
                    }
                }
                // the app module dropped with its port between the master's AI1 and Q1 (OnDrop sorts the call positions), and joined to both
                PassiveDevice master = (PassiveDevice)project.Get.PassiveDevice.All().Single(d => d.DeviceNr == 0);
                IBaseAppModule module = ProgramSession.Main.AllowedBaseObjects.OfType<IBaseAppModule>().Single();
                PassiveAppModule passive = new PassiveAppModule((iBaseObject)module);
                ActivePort appPort = new ActivePort(passive.Ports[0], module.Ports[0], project) { X = 30, Y = 5 };
                project.Update(new iDataItem[] { passive, appPort });
                project.SortCallPositions();
                foreach (iPassivePort port in master.Ports.Where(p => p.Id.EndsWith("-AI1") || p.Id.EndsWith("-Q1")))
                    project.Update(new ActivePort(port, (iBasePort)project.BaseObjectProvider.Find(port.Id), project) { X = port.Id.EndsWith("-Q1") ? 60 : 2, Y = 5 });
                Assert.IsNull(ProgramSession.Connect(project, "-AI1-C1", "-Port-IN"));
                Assert.IsNull(ProgramSession.Connect(project, "-Port-OUT", "-Q1-C1"));
                // AppConfig: its editor for the decimal value, the completeness it sets on loading, the value typed
                ConfigControlDecimal editor = new ConfigControlDecimal(project, appPort, (IConfigDezimal)module.Configuration.Elements.Single(), Messages.Global);
                appPort.AppConfigCompleted = editor.IsConfigValid;
                editor.ValueToDatabase = "250";
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(before);
            }
        }
    }
}
