/*
 * Keeps an in-memory image of device I/O for two projects, a main project and a simulator project,
 * and links them so that whatever one project writes to a device output shows up as the same
 * device's input in the other. Each project owns a list of DeviceMemory entries keyed by a byte
 * device number. Each entry holds separate MemorySlot lists for bit, 8-, 16- and 32-bit values,
 * split into input and output and keyed by a byte address. The SetDeviceIo overloads and the
 * GetDeviceIo readers find or create the device and slot on demand, so a read of an untouched
 * place yields zero or false and leaves an empty slot behind. ClearDeviceIo zeroes every slot of
 * one project without removing any, and a nested NUnit fixture checks writing, mirroring and
 * clearing across all four project and direction pairs.
 */
using System.Collections.Generic;
using Cyvofen.Core.Errorhandling;
using System.Reflection;

using System;
using NUnit.Framework;
using System.Linq;

namespace Cyvofen.Fmsc.Simulator.Memory
{
    /// <summary>
    /// Instances share no static state: each holds its own two device lists, so a new instance
    /// always starts empty.
    /// </summary>
    public class SimulatorDeviceIo : ISimulatorDeviceIo
    {
        /// <summary>
        /// Devices addressed under ProjectType.MainProject. It also receives, as inputs, the
        /// mirrored values of outputs the simulator side writes.
        /// </summary>
        private List<DeviceMemory> _DevicesMain;
        /// <summary>
        /// Devices for any projType other than MainProject. It also receives, as inputs, the
        /// mirrored values of outputs the main side writes.
        /// </summary>
        private List<DeviceMemory> _DevicesSimu;

        /// <summary>
        /// Built for each instance from an embedded resource of the executing assembly, while the
        /// instance is constructed and before the constructor body runs.
        /// </summary>
        protected ErrorConfig _EC = new ErrorConfig(Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.OblatraPs.ErrTxt_CyvofenOblatraLib.xml"), "CyvofenOblatraPS", 174u);

        /// <summary>
        /// Both lists start empty; the first write or read for a device number adds its entry.
        /// </summary>
        public SimulatorDeviceIo()
        {
            _DevicesMain = new List<DeviceMemory>();
            _DevicesSimu = new List<DeviceMemory>();
        }

        /// <summary>
        /// Sets or clears only the bits named by bitmask in the bit slot at address and leaves the
        /// other bits as they were. Example: slot 16, value true, bitmask 2 gives 18; then value
        /// false, bitmask 16 gives 2. A bitmask of 0 changes nothing, and because the mask is a
        /// byte only the low eight bits can be changed through this overload.
        /// </summary>
        public void SetDeviceIo(ProjectType projType, DeviceIoType IoType, byte deviceNum, byte address, bool value, byte bitmask)
        {
            List<DeviceMemory> devices;
            List<DeviceMemory> mirrorDevices;

            // Only MainProject selects the main list; every other value selects the simulator
            // list. The list not chosen becomes the target for mirrored outputs.
            if (projType == ProjectType.MainProject)
            {
                devices = _DevicesMain;
                mirrorDevices = _DevicesSimu;
            }
            else
            {
                devices = _DevicesSimu;
                mirrorDevices = _DevicesMain;
            }

            // List.Find scans linearly and returns the first match. An entry is added only when
            // none matches, so each device number appears at most once per list.
            DeviceMemory device = devices.Find(d => d.DeviceAddress == deviceNum);
            if (device == null)
            {
                device = new DeviceMemory(deviceNum);
                devices.Add(device);
            }

            // Bit values live in their own list, apart from the 8-, 16- and 32-bit lists, so the
            // same address can hold unrelated values in each width.
            MemorySlot memory = device.GetMemoryBool(IoType).Find(m => m.Address == address);
            if (memory == null)
            {
                memory = new MemorySlot(address, 0);
                device.GetMemoryBool(IoType).Add(memory);
            }
            // The byte mask is widened to uint before the complement, so a clear keeps bits 8 to
            // 31 of the slot: mask 16 becomes 0xFFFFFFEF.
            if (value) memory.Value |= bitmask;
            else memory.Value &= ~(uint)bitmask;

            // Only Output writes are mirrored; an Input write changes this project's side alone.
            if (IoType == DeviceIoType.Output)
            {
                DeviceMemory mirrorDevice = mirrorDevices.Find(d => d.DeviceAddress == deviceNum);
                if (mirrorDevice == null)
                {
                    mirrorDevice = new DeviceMemory(deviceNum);
                    mirrorDevices.Add(mirrorDevice);
                }

                // The mirror target is the other project's Input bit slot with the same device
                // number and address.
                MemorySlot mirrorMemory = mirrorDevice.GetMemoryBool(DeviceIoType.Input).Find(m => m.Address == address);
                if (mirrorMemory == null)
                {
                    // A newly created mirror slot starts from the output slot as just updated, so
                    // both begin equal.
                    mirrorMemory = new MemorySlot(address, memory.Value);
                    mirrorDevice.GetMemoryBool(DeviceIoType.Input).Add(mirrorMemory);
                }
                // On a set, the compound assignment leaves memory.Value as it is, because those
                // bits were already set above, and then copies the whole output word into the
                // mirror, replacing any bits that only the mirror held. On a clear, only the
                // masked bits are removed from the mirror. Example: mirror 5 and output 0, set
                // mask 16, gives mirror 16; mirror 5, clear mask 16, leaves 5.
                if (value) mirrorMemory.Value = memory.Value |= bitmask;
                else mirrorMemory.Value &= ~(uint)bitmask;
            }
        }

        /// <summary>
        /// Stores the whole byte, replacing any earlier value at that address in the 8-bit list of
        /// the chosen direction. An Output write copies the same byte into the other project's
        /// 8-bit input slot.
        /// </summary>
        public void SetDeviceIo(ProjectType projType, DeviceIoType IoType, byte deviceNum, byte address, byte value)
        {
            List<DeviceMemory> devices;
            List<DeviceMemory> mirrorDevices;

            if (projType == ProjectType.MainProject)
            {
                devices = _DevicesMain;
                mirrorDevices = _DevicesSimu;
            }
            else
            {
                devices = _DevicesSimu;
                mirrorDevices = _DevicesMain;
            }

            DeviceMemory device = devices.Find(d => d.DeviceAddress == deviceNum);
            if (device == null)
            {
                device = new DeviceMemory(deviceNum);
                devices.Add(device);
            }

            MemorySlot memory = device.GetMemory8(IoType).Find(m => m.Address == address);
            if (memory == null)
            {
                // A new slot is created already holding value, so the assignment below matters
                // only when the slot already existed.
                memory = new MemorySlot(address, value);
                device.GetMemory8(IoType).Add(memory);
            }
            memory.Value = value;

            // Unlike the bit overload, the mirror here is always overwritten with the full value,
            // so both sides end equal.
            if (IoType == DeviceIoType.Output)
            {
                DeviceMemory mirrorDevice = mirrorDevices.Find(d => d.DeviceAddress == deviceNum);
                if (mirrorDevice == null)
                {
                    mirrorDevice = new DeviceMemory(deviceNum);
                    mirrorDevices.Add(mirrorDevice);
                }

                MemorySlot mirrorMemory = mirrorDevice.GetMemory8(DeviceIoType.Input).Find(m => m.Address == address);
                if (mirrorMemory == null)
                {
                    mirrorMemory = new MemorySlot(address, value);
                    mirrorDevice.GetMemory8(DeviceIoType.Input).Add(mirrorMemory);
                }
                mirrorMemory.Value = value;
            }
        }

        /// <summary>
        /// Same find-or-create, store and mirror steps as the byte overload, but in the 16-bit
        /// lists. The ushort widens to the uint slot without loss.
        /// </summary>
        public void SetDeviceIo(ProjectType projType, DeviceIoType IoType, byte deviceNum, byte address, ushort value)
        {
            List<DeviceMemory> devices;
            List<DeviceMemory> mirrorDevices;

            if (projType == ProjectType.MainProject)
            {
                devices = _DevicesMain;
                mirrorDevices = _DevicesSimu;
            }
            else
            {
                devices = _DevicesSimu;
                mirrorDevices = _DevicesMain;
            }

            DeviceMemory device = devices.Find(d => d.DeviceAddress == deviceNum);
            if (device == null)
            {
                device = new DeviceMemory(deviceNum);
                devices.Add(device);
            }

            // The 16-bit list is separate from the 8-bit one, so writing address 5 here leaves an
            // 8-bit value at address 5 untouched.
            MemorySlot memory = device.GetMemory16(IoType).Find(m => m.Address == address);
            if (memory == null)
            {
                memory = new MemorySlot(address, value);
                device.GetMemory16(IoType).Add(memory);
            }
            memory.Value = value;

            if (IoType == DeviceIoType.Output)
            {
                DeviceMemory mirrorDevice = mirrorDevices.Find(d => d.DeviceAddress == deviceNum);
                if (mirrorDevice == null)
                {
                    mirrorDevice = new DeviceMemory(deviceNum);
                    mirrorDevices.Add(mirrorDevice);
                }

                MemorySlot mirrorMemory = mirrorDevice.GetMemory16(DeviceIoType.Input).Find(m => m.Address == address);
                if (mirrorMemory == null)
                {
                    mirrorMemory = new MemorySlot(address, value);
                    mirrorDevice.GetMemory16(DeviceIoType.Input).Add(mirrorMemory);
                }
                mirrorMemory.Value = value;
            }
        }

        /// <summary>
        /// Same steps as the other whole-value overloads, in the 32-bit lists, using the full width
        /// of the slot.
        /// </summary>
        public void SetDeviceIo(ProjectType projType, DeviceIoType IoType, byte deviceNum, byte address, uint value)
        {
            List<DeviceMemory> devices;
            List<DeviceMemory> mirrorDevices;

            if (projType == ProjectType.MainProject)
            {
                devices = _DevicesMain;
                mirrorDevices = _DevicesSimu;
            }
            else
            {
                devices = _DevicesSimu;
                mirrorDevices = _DevicesMain;
            }

            DeviceMemory device = devices.Find(d => d.DeviceAddress == deviceNum);
            if (device == null)
            {
                device = new DeviceMemory(deviceNum);
                devices.Add(device);
            }

            MemorySlot memory = device.GetMemory32(IoType).Find(m => m.Address == address);
            if (memory == null)
            {
                memory = new MemorySlot(address, value);
                device.GetMemory32(IoType).Add(memory);
            }
            memory.Value = value;

            if (IoType == DeviceIoType.Output)
            {
                DeviceMemory mirrorDevice = mirrorDevices.Find(d => d.DeviceAddress == deviceNum);
                if (mirrorDevice == null)
                {
                    mirrorDevice = new DeviceMemory(deviceNum);
                    mirrorDevices.Add(mirrorDevice);
                }

                MemorySlot mirrorMemory = mirrorDevice.GetMemory32(DeviceIoType.Input).Find(m => m.Address == address);
                if (mirrorMemory == null)
                {
                    mirrorMemory = new MemorySlot(address, value);
                    mirrorDevice.GetMemory32(DeviceIoType.Input).Add(mirrorMemory);
                }
                mirrorMemory.Value = value;
            }
        }

        /// <summary>
        /// Returns true when any bit of bitmask is set in the slot. Example: slot 18 gives true for
        /// mask 16 or mask 2 and false for mask 4; mask 0 always gives false. It reads only the
        /// chosen project's list and never looks at the mirror side.
        /// </summary>
        public bool GetDeviceIoBool(ProjectType projType, DeviceIoType IoType, byte deviceNum, byte address, byte bitmask)
        {
            List<DeviceMemory> devices;

            if (projType == ProjectType.MainProject)
            {
                devices = _DevicesMain;
            }
            else
            {
                devices = _DevicesSimu;
            }

            // A read of an unknown device adds an empty entry, so reading grows the lists just as
            // writing does.
            DeviceMemory device = devices.Find(d => d.DeviceAddress == deviceNum);
            if (device == null)
            {
                device = new DeviceMemory(deviceNum);
                devices.Add(device);
            }

            // An unknown address likewise gets a new slot holding 0, which is why a fresh instance
            // reads false everywhere.
            MemorySlot memory = device.GetMemoryBool(IoType).Find(m => m.Address == address);
            if (memory == null)
            {
                memory = new MemorySlot(address, 0);
                device.GetMemoryBool(IoType).Add(memory);
            }
            // The mask is widened to uint before the AND, so only the low eight bits of the slot
            // can ever be tested.
            return (memory.Value & (uint)bitmask) != 0;
        }

        /// <summary>
        /// Reads the chosen project's 8-bit slot, creating the device and slot with 0 when absent.
        /// Inputs mirrored from the other project's outputs are read here like any other input.
        /// </summary>
        public byte GetDeviceIo8bit(ProjectType projType, DeviceIoType IoType, byte deviceNum, byte address)
        {
            List<DeviceMemory> devices;

            if (projType == ProjectType.MainProject)
            {
                devices = _DevicesMain;
            }
            else
            {
                devices = _DevicesSimu;
            }

            DeviceMemory device = devices.Find(d => d.DeviceAddress == deviceNum);
            if (device == null)
            {
                device = new DeviceMemory(deviceNum);
                devices.Add(device);
            }

            MemorySlot memory = device.GetMemory8(IoType).Find(m => m.Address == address);
            if (memory == null)
            {
                memory = new MemorySlot(address, 0);
                device.GetMemory8(IoType).Add(memory);
            }
            // The cast keeps the low eight bits of the slot; values stored through the byte
            // overload always fit.
            return (byte)memory.Value;
        }

        /// <summary>
        /// Same lookup as the 8-bit reader, in the 16-bit lists; a missing slot is created and
        /// yields 0.
        /// </summary>
        public ushort GetDeviceIo16bit(ProjectType projType, DeviceIoType IoType, byte deviceNum, byte address)
        {
            List<DeviceMemory> devices;

            if (projType == ProjectType.MainProject)
            {
                devices = _DevicesMain;
            }
            else
            {
                devices = _DevicesSimu;
            }

            DeviceMemory device = devices.Find(d => d.DeviceAddress == deviceNum);
            if (device == null)
            {
                device = new DeviceMemory(deviceNum);
                devices.Add(device);
            }

            MemorySlot memory = device.GetMemory16(IoType).Find(m => m.Address == address);
            if (memory == null)
            {
                memory = new MemorySlot(address, 0);
                device.GetMemory16(IoType).Add(memory);
            }
            // The cast keeps the low sixteen bits; values stored through the ushort overload
            // always fit.
            return (ushort)memory.Value;
        }

        /// <summary>
        /// Same lookup in the 32-bit lists; the stored uint is returned as it is, with no cast.
        /// </summary>
        public uint GetDeviceIo32bit(ProjectType projType, DeviceIoType IoType, byte deviceNum, byte address)
        {
            List<DeviceMemory> devices;

            if (projType == ProjectType.MainProject)
            {
                devices = _DevicesMain;
            }
            else
            {
                devices = _DevicesSimu;
            }

            DeviceMemory device = devices.Find(d => d.DeviceAddress == deviceNum);
            if (device == null)
            {
                device = new DeviceMemory(deviceNum);
                devices.Add(device);
            }

            MemorySlot memory = device.GetMemory32(IoType).Find(m => m.Address == address);
            if (memory == null)
            {
                memory = new MemorySlot(address, 0);
                device.GetMemory32(IoType).Add(memory);
            }
            return memory.Value;
        }

        /// <summary>
        /// Sets every slot value of every device in the chosen project to 0, across all eight
        /// lists. Devices and slots stay in place, so later lookups reuse them. The other project
        /// is not touched, including any inputs mirrored into it from this project's outputs.
        /// </summary>
        public void ClearDeviceIo(ProjectType projType)
        {
            List<DeviceMemory> devices;

            if (projType == ProjectType.MainProject)
            {
                devices = _DevicesMain;
            }
            else
            {
                devices = _DevicesSimu;
            }

            // The loops only assign Value and never add or remove items, so iterating the lists
            // with foreach is allowed here.
            foreach (var device in devices)
            {
                foreach (var memorySlot in device.InputMemory32)
                { memorySlot.Value = 0; }
                foreach (var memorySlot in device.OutputMemory32)
                { memorySlot.Value = 0; }
                foreach (var memorySlot in device.InputMemory16)
                { memorySlot.Value = 0; }
                foreach (var memorySlot in device.OutputMemory16)
                { memorySlot.Value = 0; }
                foreach (var memorySlot in device.InputMemory8)
                { memorySlot.Value = 0; }
                foreach (var memorySlot in device.OutputMemory8)
                { memorySlot.Value = 0; }
                foreach (var memorySlot in device.InputMemoryBool)
                { memorySlot.Value = 0; }
                foreach (var memorySlot in device.OutputMemoryBool)
                { memorySlot.Value = 0; }
            }
        }

        /// <summary>
        /// Every width is stored in one uint. Which list holds the slot decides its width and
        /// direction; the slot itself records neither.
        /// </summary>
        class MemorySlot
        {
            public MemorySlot(byte address, uint value)
            {
                this.Address = address;
                this.Value = value;
            }

            public byte Address { get; set; }
            /// <summary>
            /// Holds at most 32 bits. The bit and 8-bit paths use only its low eight bits, and the
            /// 16-bit path its low sixteen.
            /// </summary>
            public uint Value { get; set; }
        }

        /// <summary>
        /// One device number's memory: an input list and an output list for each of the four
        /// widths. All eight lists are created empty in the constructor, so none is ever null after
        /// construction.
        /// </summary>
        class DeviceMemory
        {
            public DeviceMemory(byte address)
            {
                this.DeviceAddress = address;
                InputMemory32 = new List<MemorySlot>();
                OutputMemory32 = new List<MemorySlot>();
                InputMemory16 = new List<MemorySlot>();
                OutputMemory16 = new List<MemorySlot>();
                InputMemory8 = new List<MemorySlot>();
                OutputMemory8 = new List<MemorySlot>();
                InputMemoryBool = new List<MemorySlot>();
                OutputMemoryBool = new List<MemorySlot>();
            }

            public byte DeviceAddress { get; set; }
            public List<MemorySlot> InputMemory32 { get; set; }
            public List<MemorySlot> OutputMemory32 { get; set; }
            public List<MemorySlot> InputMemory16 { get; set; }
            public List<MemorySlot> OutputMemory16 { get; set; }
            public List<MemorySlot> InputMemory8 { get; set; }
            public List<MemorySlot> OutputMemory8 { get; set; }
            public List<MemorySlot> InputMemoryBool { get; set; }
            public List<MemorySlot> OutputMemoryBool { get; set; }

            /// <summary>
            /// Any DeviceIoType other than Input selects the output list. The same rule holds in
            /// the 16-bit, 8-bit and bit selectors below.
            /// </summary>
            public List<MemorySlot> GetMemory32(DeviceIoType type)
            {
                if (type == DeviceIoType.Input)
                { return InputMemory32; }
                else
                { return OutputMemory32; }
            }

            public List<MemorySlot> GetMemory16(DeviceIoType type)
            {
                if (type == DeviceIoType.Input)
                { return InputMemory16; }
                else
                { return OutputMemory16; }
            }

            public List<MemorySlot> GetMemory8(DeviceIoType type)
            {
                if (type == DeviceIoType.Input)
                { return InputMemory8; }
                else
                { return OutputMemory8; }
            }

            public List<MemorySlot> GetMemoryBool(DeviceIoType type)
            {
                if (type == DeviceIoType.Input)
                { return InputMemoryBool; }
                else
                { return OutputMemoryBool; }
            }
        }

        /// <summary>
        /// Nested inside SimulatorDeviceIo so that it can reach the private device lists and the
        /// private nested types when checking results.
        /// </summary>
        [TestFixture]
        class SimulatorDeviceIoTest
        {
            [Test]
            public void Test_SetGetDeviceIoBool()
            {
                SimulatorDeviceIo cut = new SimulatorDeviceIo();

                //Test positive value for main-project
                cut.SetDeviceIo(ProjectType.MainProject, DeviceIoType.Output, 1, 100, true, 16);

                // The main device comes from the write itself. The simulator device exists only
                // because an Output write creates the mirror entry.
                Assert.AreEqual(1, cut._DevicesMain.Count, "Falsche anzahl an main devices gefunden");
                Assert.AreEqual(1, cut._DevicesSimu.Count, "Falsche anzahl an simu devices gefunden");

                var memoryList = cut._DevicesMain[0].OutputMemoryBool;
                Assert.AreEqual(1, memoryList.Count, "Falsche anzahl");
                Assert.AreEqual(100, memoryList[0].Address, "Adresse wurde falsch gesetzt");
                // An empty slot with mask 16 set holds exactly 16.
                Assert.AreEqual(16, memoryList[0].Value, "Inhalt nicht korrekt");

                Assert.IsTrue(cut.GetDeviceIoBool(ProjectType.MainProject, DeviceIoType.Output, 1, 100, 16),
                                "Get funktion liefert falsches ergebnis");

                // The mirror sits in the simulator project's Input bit list, at the same address,
                // with the same value.
                memoryList = cut._DevicesSimu[0].InputMemoryBool;
                Assert.AreEqual(1, memoryList.Count, "Falsche anzahl");
                Assert.AreEqual(100, memoryList[0].Address, "Adresse wurde falsch gesetzt");
                Assert.AreEqual(16, memoryList[0].Value, "Inhalt nicht korrekt");

                Assert.IsTrue(cut.GetDeviceIoBool(ProjectType.SimulatorProject, DeviceIoType.Input, 1, 100, 16),
                    "Get funktion liefert falsches ergebnis");

                //Test a second positive value for main-project
                cut.SetDeviceIo(ProjectType.MainProject, DeviceIoType.Output, 1, 100, true, 2);

                Assert.AreEqual(1, cut._DevicesMain.Count, "Falsche anzahl an main devices gefunden");
                Assert.AreEqual(1, cut._DevicesSimu.Count, "Falsche anzahl an simu devices gefunden");

                memoryList = cut._DevicesMain[0].OutputMemoryBool;
                Assert.AreEqual(1, memoryList.Count, "Falsche anzahl");
                Assert.AreEqual(100, memoryList[0].Address, "Adresse wurde falsch gesetzt");
                // 16 | 2 = 18: the second write keeps the bit set by the first.
                Assert.AreEqual(18, memoryList[0].Value, "Inhalt nicht korrekt");

                Assert.IsTrue(cut.GetDeviceIoBool(ProjectType.MainProject, DeviceIoType.Output, 1, 100, 16),
                                "Get funktion liefert falsches ergebnis");
                Assert.IsTrue(cut.GetDeviceIoBool(ProjectType.MainProject, DeviceIoType.Output, 1, 100, 2),
                                "Get funktion liefert falsches ergebnis");

                memoryList = cut._DevicesSimu[0].InputMemoryBool;
                Assert.AreEqual(1, memoryList.Count, "Falsche anzahl");
                Assert.AreEqual(100, memoryList[0].Address, "Adresse wurde falsch gesetzt");
                // On a set, the mirror takes the whole output word, so it also shows 18.
                Assert.AreEqual(18, memoryList[0].Value, "Inhalt nicht korrekt");

                Assert.IsTrue(cut.GetDeviceIoBool(ProjectType.SimulatorProject, DeviceIoType.Input, 1, 100, 16),
                    "Get funktion liefert falsches ergebnis");
                Assert.IsTrue(cut.GetDeviceIoBool(ProjectType.SimulatorProject, DeviceIoType.Input, 1, 100, 2),
                    "Get funktion liefert falsches ergebnis");

                //Test negative value
                cut.SetDeviceIo(ProjectType.MainProject, DeviceIoType.Output, 1, 100, false, 16);

                Assert.AreEqual(1, cut._DevicesMain.Count, "Falsche anzahl an main devices gefunden");
                Assert.AreEqual(1, cut._DevicesSimu.Count, "Falsche anzahl an simu devices gefunden");

                memoryList = cut._DevicesMain[0].OutputMemoryBool;
                Assert.AreEqual(1, memoryList.Count, "Falsche anzahl");
                Assert.AreEqual(100, memoryList[0].Address, "Adresse wurde falsch gesetzt");
                // Clearing mask 16 from 18 leaves 2.
                Assert.AreEqual(2, memoryList[0].Value, "Inhalt nicht korrekt");

                Assert.IsFalse(cut.GetDeviceIoBool(ProjectType.MainProject, DeviceIoType.Output, 1, 100, 16),
                                "Get funktion liefert falsches ergebnis");
                Assert.IsTrue(cut.GetDeviceIoBool(ProjectType.MainProject, DeviceIoType.Output, 1, 100, 2),
                                "Get funktion liefert falsches ergebnis");

                memoryList = cut._DevicesSimu[0].InputMemoryBool;
                Assert.AreEqual(1, memoryList.Count, "Falsche anzahl");
                Assert.AreEqual(100, memoryList[0].Address, "Adresse wurde falsch gesetzt");
                // The clear removes only bit 16 from the mirror as well, so it also holds 2.
                Assert.AreEqual(2, memoryList[0].Value, "Inhalt nicht korrekt");

                Assert.IsFalse(cut.GetDeviceIoBool(ProjectType.SimulatorProject, DeviceIoType.Input, 1, 100, 16),
                    "Get funktion liefert falsches ergebnis");
                Assert.IsTrue(cut.GetDeviceIoBool(ProjectType.SimulatorProject, DeviceIoType.Input, 1, 100, 2),
                    "Get funktion liefert falsches ergebnis");

                //Test array values
                int devices = 5;
                // Five devices times eight bits gives 40 entries. Entry i goes to address i, from
                // 0 to 39.
                int dataSize = devices * 8;

                bool[] testValues = SimuTestdataProvider.BoolArray(dataSize);
                byte[] bitMasks = SimuTestdataProvider.BitMaskArray(dataSize);
                bool[] zeroValues = new bool[dataSize];
                byte[] zeroBitmasks = new byte[dataSize];
                // A mask of 255 covers all eight bits. Writing false with it wipes a whole slot,
                // and reading with it checks that the whole slot is zero.
                for(int i = 0; i < zeroBitmasks.Length; i++)
                { zeroBitmasks[i] = byte.MaxValue; }

                byte[] testDevices = SimuTestdataProvider.Repeated8TimesDeviceNums(dataSize);

                // On a fresh instance every read finds or creates an empty slot, so all four
                // project and direction pairs must read false.
                testReadBool(cut, ProjectType.MainProject, DeviceIoType.Input, zeroValues, bitMasks, testDevices);
                testReadBool(cut, ProjectType.MainProject, DeviceIoType.Output, zeroValues, bitMasks, testDevices);
                testReadBool(cut, ProjectType.SimulatorProject, DeviceIoType.Input, zeroValues, bitMasks, testDevices);
                testReadBool(cut, ProjectType.SimulatorProject, DeviceIoType.Output, zeroValues, bitMasks, testDevices);
                // Each block starts from zeroed slots, so values from one block cannot leak into
                // the checks of the next.
                resetDeviceIoBool(cut,dataSize, testDevices, zeroValues, zeroBitmasks);

                // Input writes are not mirrored, so afterwards only main Input may hold set bits.
                testWriteBool(cut, ProjectType.MainProject, DeviceIoType.Input, testValues, bitMasks, testDevices);
                testReadBool(cut, ProjectType.MainProject, DeviceIoType.Input, testValues, bitMasks, testDevices);
                testReadBool(cut, ProjectType.MainProject, DeviceIoType.Output, zeroValues, zeroBitmasks, testDevices);
                testReadBool(cut, ProjectType.SimulatorProject, DeviceIoType.Input, zeroValues, zeroBitmasks, testDevices);
                testReadBool(cut, ProjectType.SimulatorProject, DeviceIoType.Output, zeroValues, zeroBitmasks, testDevices);
                resetDeviceIoBool(cut, dataSize, testDevices, zeroValues, zeroBitmasks);

                // The same check from the simulator side: its Input writes stay on the simulator
                // side.
                testWriteBool(cut, ProjectType.SimulatorProject, DeviceIoType.Input, testValues, bitMasks, testDevices);
                testReadBool(cut, ProjectType.SimulatorProject, DeviceIoType.Input, testValues, bitMasks, testDevices);
                testReadBool(cut, ProjectType.SimulatorProject, DeviceIoType.Output, zeroValues, zeroBitmasks, testDevices);
                testReadBool(cut, ProjectType.MainProject, DeviceIoType.Input, zeroValues, zeroBitmasks, testDevices);
                testReadBool(cut, ProjectType.MainProject, DeviceIoType.Output, zeroValues, zeroBitmasks, testDevices);
                resetDeviceIoBool(cut, dataSize, testDevices, zeroValues, zeroBitmasks);

                // Output writes are mirrored, so simulator Input must show the same values while
                // simulator Output and main Input stay zero.
                testWriteBool(cut, ProjectType.MainProject, DeviceIoType.Output, testValues, bitMasks, testDevices);
                testReadBool(cut, ProjectType.MainProject, DeviceIoType.Output, testValues, bitMasks, testDevices);
                // Each address gets a single write, so on a set the mirror holds the full output
                // slot and on a clear the bit is removed; either way the masked bit matches
                // testValues.
                testReadBool(cut, ProjectType.SimulatorProject, DeviceIoType.Input, testValues, bitMasks, testDevices);
                testReadBool(cut, ProjectType.SimulatorProject, DeviceIoType.Output, zeroValues, zeroBitmasks, testDevices);
                testReadBool(cut, ProjectType.MainProject, DeviceIoType.Input, zeroValues, zeroBitmasks, testDevices);
                resetDeviceIoBool(cut, dataSize, testDevices, zeroValues, zeroBitmasks);

                // Mirror in the other direction: simulator Output must show up in main Input.
                testWriteBool(cut, ProjectType.SimulatorProject, DeviceIoType.Output, testValues, bitMasks, testDevices);
                testReadBool(cut, ProjectType.SimulatorProject, DeviceIoType.Output, testValues, bitMasks, testDevices);
                testReadBool(cut, ProjectType.MainProject, DeviceIoType.Input, testValues, bitMasks, testDevices);
                testReadBool(cut, ProjectType.SimulatorProject, DeviceIoType.Input, zeroValues, zeroBitmasks, testDevices);
                testReadBool(cut, ProjectType.MainProject, DeviceIoType.Output, zeroValues, zeroBitmasks, testDevices);
            }

            /// <summary>
            /// Writes false with mask 255 to every address in both projects and both directions.
            /// The Output writes also clear the bits they mirror into the other side's inputs.
            /// </summary>
            private static void resetDeviceIoBool(SimulatorDeviceIo cut, int dataSize, byte[] testDevices, bool[] zeroValues, byte[] zeroBitmasks)
            {
                testWriteBool(cut, ProjectType.MainProject, DeviceIoType.Input, zeroValues, zeroBitmasks, testDevices);
                testWriteBool(cut, ProjectType.MainProject, DeviceIoType.Output, zeroValues, zeroBitmasks, testDevices);
                testWriteBool(cut, ProjectType.SimulatorProject, DeviceIoType.Input, zeroValues, zeroBitmasks, testDevices);
                testWriteBool(cut, ProjectType.SimulatorProject, DeviceIoType.Output, zeroValues, zeroBitmasks, testDevices);
            }

            /// <summary>
            /// Entry i is read from device testDevices[i] at address (byte)i using mask
            /// bitMasks[i], and it must equal testValues[i]. All three arrays need at least
            /// testValues.Length entries.
            /// </summary>
            private void testReadBool(SimulatorDeviceIo cut, ProjectType projType, DeviceIoType ioType, bool[] testValues, byte[] bitMasks, byte[] testDevices)
            {
                for(int i = 0; i < testValues.Length; i++)
                {
                    // The cast wraps past 255, so arrays longer than 256 entries would revisit the
                    // same addresses.
                    bool memoryValue = cut.GetDeviceIoBool(projType, ioType, testDevices[i], (byte)i, bitMasks[i]);
                    Assert.AreEqual(testValues[i], memoryValue, "Der Wert in der DeviceIO Speicher ist nicht gleich. Projekt: {0}, IOType: {1}, Gerätnummer: {2}", projType.ToString(), ioType.ToString(), testDevices[i]);
                }
            }

            /// <summary>
            /// Writes entry i to device testDevices[i] at address (byte)i, setting or clearing the
            /// bits of bitMasks[i].
            /// </summary>
            private static void testWriteBool(SimulatorDeviceIo cut, ProjectType projType, DeviceIoType ioType, bool[] testValues, byte[] bitMasks, byte[] testDevices)
            {
                for (int i = 0; i < testValues.Length; i++)
                {
                    cut.SetDeviceIo(projType, ioType, testDevices[i], (byte)i, testValues[i], bitMasks[i]);
                }
            }

            /// <summary>
            /// Uses 255 addresses, 0 to 254, each paired with a device number from testDevices.
            /// </summary>
            [Test]
            public void Test_SetGetDeviceIo8bit()
            {
                //initialize
                SimulatorDeviceIo cut = new SimulatorDeviceIo();

                int devices = 1;
                // byte.MaxValue is 255, which keeps the byte loop counter in the generic helpers
                // below 256.
                int dataSize = devices * byte.MaxValue;

                //testvalues
                byte[] zeroValues = new byte[dataSize];
                byte[] testValues = SimuTestdataProvider.ByteArray(byte.MaxValue);
                byte[] testDevices = SimuTestdataProvider.ShuffledDeviceNums(byte.MaxValue);

                // T is inferred as byte from the arrays, which routes the generic helpers to the
                // 8-bit getters and setter.
                templateTest_SetGetDeviceIo(
                        cut,
                        dataSize,
                        testDevices,
                        testValues,
                        zeroValues);
            }

            /// <summary>
            /// Same scheme as the 8-bit test, with ushort arrays that route the helpers to the
            /// 16-bit calls.
            /// </summary>
            [Test]
            public void Test_SetGetDeviceIo16bit()
            {
                //initialize
                SimulatorDeviceIo cut = new SimulatorDeviceIo();

                int devices = 1;
                int dataSize = devices * byte.MaxValue;

                //testvalues
                ushort[] zeroValues = new ushort[dataSize];
                ushort[] testValues = SimuTestdataProvider.UInt16Array(byte.MaxValue);
                byte[] testDevices = SimuTestdataProvider.ShuffledDeviceNums(byte.MaxValue);

                templateTest_SetGetDeviceIo(
                        cut,
                        dataSize,
                        testDevices,
                        testValues,
                        zeroValues);
            }

            /// <summary>
            /// Same scheme with uint arrays, routing the helpers to the 32-bit calls.
            /// </summary>
            [Test]
            public void Test_SetGetDeviceIo32bit()
            {
                //initialize
                SimulatorDeviceIo cut = new SimulatorDeviceIo();

                int devices = 1;
                int dataSize = devices * byte.MaxValue;

                //testvalues
                uint[] zeroValues = new uint[dataSize];
                uint[] testValues = SimuTestdataProvider.UInt32Array(byte.MaxValue);
                byte[] testDevices = SimuTestdataProvider.ShuffledDeviceNums(byte.MaxValue);

                templateTest_SetGetDeviceIo(
                        cut,
                        dataSize,
                        testDevices,
                        testValues,
                        zeroValues);
            }

            /// <summary>
            /// Runs the bit test's pattern for one width. All places must read zero on a fresh
            /// instance; then, for each of the four project and direction pairs, the test writes
            /// values, reads them back, checks that the other places are zero or mirrored, and
            /// resets.
            /// </summary>
            private void templateTest_SetGetDeviceIo<T>(SimulatorDeviceIo cut, int memorySize, byte[] testDevices, T[] testValues, T[] zeroValues)
            {
                // Zero checks on a fresh instance also create every slot, so the later writes
                // update existing slots rather than create them.
                this.testReadDeviceIoGeneric<T>(cut, ProjectType.MainProject, DeviceIoType.Input, testDevices, zeroValues);
                this.testReadDeviceIoGeneric<T>(cut, ProjectType.MainProject, DeviceIoType.Output, testDevices, zeroValues);
                this.testReadDeviceIoGeneric<T>(cut, ProjectType.SimulatorProject, DeviceIoType.Input, testDevices, zeroValues);
                this.testReadDeviceIoGeneric<T>(cut, ProjectType.SimulatorProject, DeviceIoType.Output, testDevices, zeroValues);
                resetDeviceIoGeneric<T>(cut, memorySize, testDevices, zeroValues);

                // Input writes are not mirrored, so only this one place may read back the test
                // values.
                testWriteDeviceIoGeneric<T>(cut, ProjectType.MainProject, DeviceIoType.Input, testDevices, testValues);
                this.testReadDeviceIoGeneric<T>(cut, ProjectType.MainProject, DeviceIoType.Input, testDevices, testValues);
                this.testReadDeviceIoGeneric<T>(cut, ProjectType.MainProject, DeviceIoType.Output, testDevices, zeroValues);
                this.testReadDeviceIoGeneric<T>(cut, ProjectType.SimulatorProject, DeviceIoType.Input, testDevices, zeroValues);
                this.testReadDeviceIoGeneric<T>(cut, ProjectType.SimulatorProject, DeviceIoType.Output, testDevices, zeroValues);
                resetDeviceIoGeneric<T>(cut, memorySize, testDevices, zeroValues);

                testWriteDeviceIoGeneric<T>(cut, ProjectType.SimulatorProject, DeviceIoType.Input, testDevices, testValues);
                this.testReadDeviceIoGeneric<T>(cut, ProjectType.SimulatorProject, DeviceIoType.Input, testDevices, testValues);
                this.testReadDeviceIoGeneric<T>(cut, ProjectType.SimulatorProject, DeviceIoType.Output, testDevices, zeroValues);
                this.testReadDeviceIoGeneric<T>(cut, ProjectType.MainProject, DeviceIoType.Input, testDevices, zeroValues);
                this.testReadDeviceIoGeneric<T>(cut, ProjectType.MainProject, DeviceIoType.Output, testDevices, zeroValues);
                resetDeviceIoGeneric<T>(cut, memorySize, testDevices, zeroValues);

                // Output writes are mirrored, so the simulator Input must return the same values
                // and the remaining two places must stay zero.
                testWriteDeviceIoGeneric<T>(cut, ProjectType.MainProject, DeviceIoType.Output, testDevices, testValues);
                this.testReadDeviceIoGeneric<T>(cut, ProjectType.MainProject, DeviceIoType.Output, testDevices, testValues);
                this.testReadDeviceIoGeneric<T>(cut, ProjectType.SimulatorProject, DeviceIoType.Input, testDevices, testValues);
                this.testReadDeviceIoGeneric<T>(cut, ProjectType.MainProject, DeviceIoType.Input, testDevices, zeroValues);
                this.testReadDeviceIoGeneric<T>(cut, ProjectType.SimulatorProject, DeviceIoType.Output, testDevices, zeroValues);
                resetDeviceIoGeneric<T>(cut, memorySize, testDevices, zeroValues);

                // The reverse mirror: simulator Output values must appear in main Input.
                testWriteDeviceIoGeneric<T>(cut, ProjectType.SimulatorProject, DeviceIoType.Output, testDevices, testValues);
                this.testReadDeviceIoGeneric<T>(cut, ProjectType.SimulatorProject, DeviceIoType.Output, testDevices, testValues);
                this.testReadDeviceIoGeneric<T>(cut, ProjectType.MainProject, DeviceIoType.Input, testDevices, testValues);
                this.testReadDeviceIoGeneric<T>(cut, ProjectType.SimulatorProject, DeviceIoType.Input, testDevices, zeroValues);
                this.testReadDeviceIoGeneric<T>(cut, ProjectType.MainProject, DeviceIoType.Output, testDevices, zeroValues);
            }

            /// <summary>
            /// Writes the zero values to every address in both projects and both directions; the
            /// Output writes also overwrite the mirrored inputs.
            /// </summary>
            private static void resetDeviceIoGeneric<T>(SimulatorDeviceIo cut, int memorySize, byte[] testDevices, T[] zeroValues)
            {
                testWriteDeviceIoGeneric<T>(cut, ProjectType.MainProject, DeviceIoType.Input, testDevices, zeroValues);
                testWriteDeviceIoGeneric<T>(cut, ProjectType.MainProject, DeviceIoType.Output, testDevices, zeroValues);
                testWriteDeviceIoGeneric<T>(cut, ProjectType.SimulatorProject, DeviceIoType.Input, testDevices, zeroValues);
                testWriteDeviceIoGeneric<T>(cut, ProjectType.SimulatorProject, DeviceIoType.Output, testDevices, zeroValues);
            }

            /// <summary>
            /// Chooses the getter by comparing typeof(T) with byte, ushort and uint. Any other T
            /// throws NotImplementedException. Entry i is read from device testDevices[i] at
            /// address i.
            /// </summary>
            private void testReadDeviceIoGeneric<T>(SimulatorDeviceIo cut, ProjectType projType, DeviceIoType ioType, byte[] testDevices, T[] testValues)
            {
                if (typeof(T) == typeof(byte))
                {
                    // addressCount is a byte, so the arrays must hold at most 255 entries. With
                    // 256 or more, the counter wraps from 255 to 0 and the loop never ends.
                    for (byte addressCount = 0; addressCount < testValues.Length; addressCount++)
                    {
                        byte memoryValue = cut.GetDeviceIo8bit(projType, ioType, testDevices[addressCount], addressCount);
                        Assert.AreEqual(testValues[addressCount], memoryValue, "Der Wert in der DeviceIO Speicher ist nicht gültig. Projekt: {0}, IOType: {1}, Gerätnummer: {2}", projType.ToString(), ioType.ToString(), testDevices[addressCount]);
                    }
                }
                else
                {
                    if (typeof(T) == typeof(ushort))
                    {
                        for (byte addressCount = 0; addressCount < testValues.Length; addressCount++)
                        {
                            ushort memoryValue = cut.GetDeviceIo16bit(projType, ioType, testDevices[addressCount], addressCount);
                            Assert.AreEqual(testValues[addressCount], memoryValue, "Der Wert in der DeviceIO Speicher ist nicht gültig. Projekt: {0}, IOType: {1}, Gerätnummer: {2}", projType.ToString(), ioType.ToString(), testDevices[addressCount]);
                        }
                    }
                    else
                    {
                        if (typeof(T) == typeof(uint))
                        {
                            for (byte addressCount = 0; addressCount < testValues.Length; addressCount++)
                            {
                                uint memoryValue = cut.GetDeviceIo32bit(projType, ioType, testDevices[addressCount], addressCount);
                                Assert.AreEqual(testValues[addressCount], memoryValue, "Der Wert in der DeviceIO Speicher ist nicht gültig. Projekt: {0}, IOType: {1}, Gerätnummer: {2}", projType.ToString(), ioType.ToString(), testDevices[addressCount]);
                            }
                        }
                        else { throw new NotImplementedException(); }
                    }
                }
            }

            /// <summary>
            /// Chooses the SetDeviceIo overload by typeof(T), with the same three supported types
            /// and the same 255-entry limit from the byte loop counter as the reader.
            /// </summary>
            private static void testWriteDeviceIoGeneric<T>(SimulatorDeviceIo cut, ProjectType projType, DeviceIoType ioType, byte[] testDevices, T[] testValues)
            {
                if (typeof(T) == typeof(byte))
                {
                    for (byte addressCount = 0; addressCount < testValues.Length; addressCount++)
                    {
                        // Convert.ToByte gets the boxed T, which the branch has already matched to
                        // byte, so it returns the value unchanged and selects the byte overload.
                        cut.SetDeviceIo(projType, ioType, testDevices[addressCount], addressCount, Convert.ToByte(testValues[addressCount]));
                    }
                }
                else
                {
                    if (typeof(T) == typeof(ushort))
                    {
                        for (byte addressCount = 0; addressCount < testValues.Length; addressCount++)
                        {
                            cut.SetDeviceIo(projType, ioType, testDevices[addressCount], addressCount, Convert.ToUInt16(testValues[addressCount]));
                        }
                    }
                    else
                    {
                        if (typeof(T) == typeof(uint))
                        {
                            for (byte addressCount = 0; addressCount < testValues.Length; addressCount++)
                            {
                                cut.SetDeviceIo(projType, ioType, testDevices[addressCount], addressCount, Convert.ToUInt32(testValues[addressCount]));
                            }
                        }
                        else { throw new NotImplementedException(); }
                    }
                }
            }

            /// <summary>
            /// Fills every list of one project with test values, clears that project, and checks
            /// that all of it reads zero. The test runs for the main project and then for the
            /// simulator project.
            /// </summary>
            [Test]
            public void Test_ClearDeviceIo()
            {
                int dataSize = byte.MaxValue;
                byte[] testDevices = SimuTestdataProvider.ShuffledDeviceNums(dataSize);

                bool[] zeroBits = new bool[dataSize];
                byte[] zeroBytes = new byte[dataSize];
                ushort[] zero16bits = new ushort[dataSize];
                uint[] zero32bits = new uint[dataSize];
                byte[] zeroBitmasks = new byte[dataSize];
                // Mask 255 lets the bit reads check all eight bits of each slot after the clear.
                for (int i = 0; i < zeroBitmasks.Length; i++)
                { zeroBitmasks[i] = byte.MaxValue; }

                bool[] testBits = SimuTestdataProvider.BoolArray(dataSize);
                byte[] testBitmasks = SimuTestdataProvider.BitMaskArray(dataSize);
                byte[] testBytes = SimuTestdataProvider.ByteArray(dataSize);
                ushort[] test16bits = SimuTestdataProvider.UInt16Array(dataSize);
                uint[] test32bits = SimuTestdataProvider.UInt32Array(dataSize);

                SimulatorDeviceIo cut = new SimulatorDeviceIo();

                // The main run's Output writes mirror into the simulator inputs. The simulator run
                // then writes those inputs again and clears them, so the leftovers do not affect
                // its checks.
                template_TestResetDeviceIo(cut, ProjectType.MainProject, testDevices, zeroBits, zeroBytes, zero16bits, zero32bits, zeroBitmasks, testBits, testBitmasks, testBytes, test16bits, test32bits);
                template_TestResetDeviceIo(cut, ProjectType.SimulatorProject, testDevices, zeroBits, zeroBytes, zero16bits, zero32bits, zeroBitmasks, testBits, testBitmasks, testBytes, test16bits, test32bits);
            }

            /// <summary>
            /// Writes bit, 8-, 16- and 32-bit values to both directions of projType, then clears
            /// only that project. Every read afterwards must see zero, which shows that the clear
            /// reaches all eight lists.
            /// </summary>
            private void template_TestResetDeviceIo(SimulatorDeviceIo cut, ProjectType projType, byte[] testDevices, bool[] zeroBits, byte[] zeroBytes, ushort[] zero16bits, uint[] zero32bits, byte[] zeroBitmasks, bool[] testBits, byte[] testBitmasks, byte[] testBytes, ushort[] test16bits, uint[] test32bits)
            {
                testWriteBool(cut, projType, DeviceIoType.Input, testBits, testBitmasks, testDevices);
                // The widths use separate lists, so writing each width to the same addresses
                // leaves the others intact until the clear.
                testWriteDeviceIoGeneric(cut, projType, DeviceIoType.Input, testDevices, testBytes);
                testWriteDeviceIoGeneric(cut, projType, DeviceIoType.Input, testDevices, test16bits);
                testWriteDeviceIoGeneric(cut, projType, DeviceIoType.Input, testDevices, test32bits);

                testWriteBool(cut, projType, DeviceIoType.Output, testBits, testBitmasks, testDevices);
                testWriteDeviceIoGeneric(cut, projType, DeviceIoType.Output, testDevices, testBytes);
                testWriteDeviceIoGeneric(cut, projType, DeviceIoType.Output, testDevices, test16bits);
                testWriteDeviceIoGeneric(cut, projType, DeviceIoType.Output, testDevices, test32bits);

                // Only projType is cleared; the mirrored inputs on the other project keep their
                // values.
                cut.ClearDeviceIo(projType);

                // Reads with mask 255 so that a bit left set anywhere in a slot fails the check.
                testReadBool(cut, projType, DeviceIoType.Input, zeroBits, zeroBitmasks, testDevices);
                testReadBool(cut, projType, DeviceIoType.Output, zeroBits, zeroBitmasks, testDevices);
                testReadDeviceIoGeneric(cut, projType, DeviceIoType.Input, testDevices, zeroBytes);
                testReadDeviceIoGeneric(cut, projType, DeviceIoType.Output, testDevices, zeroBytes);
                testReadDeviceIoGeneric(cut, projType, DeviceIoType.Input, testDevices, zero16bits);
                testReadDeviceIoGeneric(cut, projType, DeviceIoType.Output, testDevices, zero16bits);
                testReadDeviceIoGeneric(cut, projType, DeviceIoType.Input, testDevices, zero32bits);
                testReadDeviceIoGeneric(cut, projType, DeviceIoType.Output, testDevices, zero32bits);
            }

        }
    }
}
