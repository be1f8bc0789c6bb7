/*
 * Builds the initialization data for master-type devices. Generate checks that the device is
 * non-null and that its id matches an accepted id in lower case, then runs the base generator.
 * Only when the base reports no build errors does it append two blocks, each tagged with the
 * master's bus address. The first lists the project's devices as a count byte followed by
 * address/type byte pairs sorted by address. The second holds the project's timer and memory
 * resource counts.
 */
namespace Cyvofen.CyraBex.Builder.DeviceInitData
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using Cyvofen.Core;
    using Cyvofen.Core.Errorhandling;
    using Cyvofen.Core.Interfaces;
    using Cyvofen.Core.Interfaces.Enums;
    using Cyvofen.Core.Interfaces.ProjectInterfaces;
    using Cyvofen.CyraBex.Modules;

    public class InitDataGeneratorDeviceType0Master : InitDataGeneratorDeviceType0
    {
        /// <summary>
        /// Error texts come from an embedded resource, and Generate raises codes 1 and 2 from it.
        /// </summary>
        private ErrorConfig _Ec = new ErrorConfig(Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSC.ErrTxt_CyvofenFMSCLib.xml"), "CyvofenFMSCLib", 142u);

        /// <summary>
        /// The ids are stored in lower case so they can be matched against the device id lowered
        /// with the invariant culture, which makes the check case-insensitive; each read returns a
        /// new array.
        /// </summary>
        public override string[] IdsToLower
        {
            get { return new string[]{ "cyvofen_id_dev_0_fmsc_master_eco", "cyvofen_id_dev_0_fmsc_master_basic", "cyvofen_id_dev_0_fmsc_master_advanced", "cyvofen_id_dev_0_fmsc_master_profi", "cyvofen_id_dev_0_fmpc_master_eco", "cyvofen_id_dev_0_fmpc_master_basic" }; }
        }

        public override void Generate(iPassiveDevice passiveDevice, int busAddress, out BuildErrorList buildErrors, out List<IInitDataBlock> initData, out List<IModul> additionalModules)
        {
            additionalModules = null;
            initData = new List<IInitDataBlock>();

            if (passiveDevice == null)
            {
                throw new FE_ErrorException(new Error(_Ec, 1u, 1u));
            }
            if (!this.IdsToLower.Contains(passiveDevice.Id.ToLower(CultureInfo.InvariantCulture)))
            {
                throw new FE_ErrorException(new Error(_Ec, 2u, 1u));
            }

            // The base call assigns all three out values again, so the blocks added below go into
            // the list it returns.
            base.Generate(passiveDevice, busAddress, out buildErrors, out initData, out additionalModules);

            // Slave list then resources; both are skipped entirely when the base generator
            // reported any error.
            if (buildErrors.Count == 0)
            {
                this.createSlaveList(passiveDevice, initData, busAddress);
                this.createResourcesBlock(passiveDevice, initData, busAddress);
            }
        }

        private void createSlaveList(iPassiveDevice passiveDevice, List<IInitDataBlock> initData, int busAddress)
        {
            IInitDataBlock idataBlock = new InitDataBlock();

            idataBlock.DeviceBusAddress = busAddress;
            idataBlock.DataID = InitDataId.SlaveList;

            // Every project device is scanned, including the master itself when it has a nonzero
            // device number and a generator.
            List<iPassiveDevice> allDevices = passiveDevice.Project.GetCore.PassiveDevice.All();
            List<byte> data = new List<byte>();
            byte slaveCount = 0;
            List<KeyValuePair<int, int>> deviceList = new List<KeyValuePair<int, int>>();
            foreach (iPassiveDevice p in allDevices)
            {
                // Devices with no id or with device number 0 are left out of the list.
                if (p.Id != null && p.DeviceNr != 0)
                {
                    int busAddr = p.DeviceNr;

                    IInitDataGenerator gen = InitDataGeneratorManager.GetGenerator(p.Id);

                    if (gen != null)
                    {
                        // The count is a byte, so past 255 devices it wraps while every pair is
                        // still written.
                        slaveCount++;
                        deviceList.Add(new KeyValuePair<int, int>(busAddr, (int)gen.DeviceType));
                    }
                }
            }
            // The count covers the devices with a generator, one for each address/type pair
            // that follows.
            data.Add(slaveCount);

            if (deviceList.Count > 0)
            {
                // Example: devices 5 (type 2) and 3 (type 0) give the bytes 2, 3, 0, 5, 2.
                deviceList.Sort((a, b) => { return a.Key.CompareTo(b.Key); });

                foreach (KeyValuePair<int, int> pair in deviceList)
                {
                    // Addresses and types are cast to byte, keeping only their low eight bits.
                    data.Add((byte)pair.Key);
                    data.Add((byte)pair.Value);
                }
            }

            idataBlock.Data = data.ToArray();

            initData.Add(idataBlock);
        }

        private void createResourcesBlock(iPassiveDevice passiveDevice, List<IInitDataBlock> initData, int busAddress)
        {
            IInitDataBlock idataBlock = new InitDataBlock();

            idataBlock.DeviceBusAddress = busAddress;
            idataBlock.DataID = InitDataId.UsedResources;

            List<byte> data = new List<byte>();

			IProjectCore projectCore = ((iDataItem)passiveDevice).Project;
            IResourceItem[] resources = projectCore.GetCore.Resources.All;

            // Each count becomes a two-byte value in the host byte order, timers first; 3 timers
            // and 2 memory items give 03 00 02 00 on a little-endian host.
            int inputs = resources.Count(res => res.Type == ResourceType.Timer);

            data.AddRange(BitConverter.GetBytes((ushort)inputs));

            int outputs = resources.Count(res => res.Type == ResourceType.Memory);

            data.AddRange(BitConverter.GetBytes((ushort)outputs));

            idataBlock.Data = data.ToArray();

            initData.Add(idataBlock);
        }

        /// <summary>
        /// Block ids written into DataID to tell the two appended blocks apart.
        /// </summary>
        private struct InitDataId
        {
            public const byte SlaveList = 1;

            public const byte UsedResources = 11;
        }
    }
}
