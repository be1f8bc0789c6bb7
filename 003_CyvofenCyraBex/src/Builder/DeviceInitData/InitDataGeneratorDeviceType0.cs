/*
 * Turns the stored configuration of a device of type 0 into a list of binary init data blocks,
 * each tagged with the device's bus address and a one-byte block ID. Generate is the entry point:
 * it checks the device ID, verifies that the internal error off delay, both encoder counters and
 * six inputs per channel are bound to the device, then calls the create methods in a fixed order.
 * Each create method reads its settings from the project core by the device's table name and index
 * and appends its blocks to the shared list. The input list is loaded once by inputsExist and
 * passed on to the two input block builders. Invalid values are reported through the shared build
 * error list and drop the affected block, while missing configuration throws, and IsInitDataValid
 * reuses Generate as a dry run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Globalization;

using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.CyraBex.Modules;

namespace Cyvofen.CyraBex.Builder.DeviceInitData
{
    /// <summary>
    /// Generates the InitData for Devices of type 0 (FMSC Standard Slave basic/advanced/profi and FMPC Standard Slave basic).
    /// </summary>
    public class InitDataGeneratorDeviceType0 : IInitDataGenerator
    {
        /// <summary>
        /// Error texts loaded from an embedded resource of this assembly; Generate builds its
        /// thrown errors from this config with codes 1 to 5, each with a second argument of 1.
        /// </summary>
        private ErrorConfig _Ec = new ErrorConfig(Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSC.ErrTxt_CyvofenFMSCLib.xml"), "CyvofenFMSCLib", 128);

        /// <summary>
        /// Returns the Ids of all the modules supported by this generator.
        /// </summary>
        public virtual string[] IdsToLower
        {
            // Generate lower-cases the device ID with the invariant culture and looks for it in
            // this array, so entries must stay all lower case. A new array is built on each read,
            // and the property is virtual, so a derived generator can return a different set.
            get { return new string[] { "cyvofen_id_dev_0_fmsc_standardslave_basic", "cyvofen_id_dev_0_fmsc_standardslave_advanced", "cyvofen_id_dev_0_fmsc_standardslave_profi", "cyvofen_id_dev_0_fmpc_standardslave_basic" }; }
        }
        /// <summary>
        /// Returns the device type of all the modules supported by this generator.
        /// </summary>
        public byte DeviceType
        {
            // Fixed at 0 for every ID listed in IdsToLower.
            get { return 0; }
        }

        /// <summary>
        /// Generates the initialization data and the additional modules of the CyvofenM device type 0.
        /// </summary>
        /// <param name="passiveDevice">The CyvofenM device for which the init data should be generated.</param>
        /// <param name="busAddress">The bus address of this device.</param>
        /// <param name="buildErrorList">The Build error list containing the InitData build errors, if existing.</param>
        /// <param name="initData">The initialization data of this device.</param>
        /// <param name="additionalModules">The additional modules of this device.</param>
        public virtual void Generate(iPassiveDevice passiveDevice, int busAddress, out BuildErrorList buildErrorList, out List<IInitDataBlock> initData, out List<IModul> additionalModules)
        {
            // This device type produces no additional modules, so callers get null here even when
            // blocks are generated.
            additionalModules = null;
            // Both lists are created before any check, so the early return for an unconfigured
            // device hands back an empty block list and a build error list holding one entry.
            buildErrorList = new BuildErrorList();
            initData = new List<IInitDataBlock>();

            if (passiveDevice == null)
            {
                // A null device is rejected with error code 1 before any of its members is read.
                throw new FE_ErrorException(new Error(_Ec, 1, 1));
            }

            if (!IdsToLower.Contains(passiveDevice.Id.ToLower(CultureInfo.InvariantCulture)))
            {
                // Error code 2: the lower-cased device ID is not one of IdsToLower.
                throw new FE_ErrorException(new Error(_Ec, 2, 1));
            }

            // check if the offdelays, the inputs and the encoders are configured at least somehow (default or configured).
            List<iInput> tmpInputs = new List<iInput>();
            // The warning path is taken only when all three checks fail. Because &&
            // short-circuits, inputsExist runs here only if neither off delays nor encoders exist;
            // otherwise tmpInputs stays empty and is filled by the later call at the input check.
            if (!offDelaysExist(passiveDevice) && !encodersExist(passiveDevice) && !inputsExist(passiveDevice, tmpInputs))
            {
                // only a warning. The cMs shall work with default values.
                buildErrorList.Add(new BuildError(passiveDevice.Id, string.Empty, passiveDevice.TableName, passiveDevice.Index, passiveDevice.Project));
                // Returns with no blocks; the single build error makes IsInitDataValid report
                // false for such a device.
                return;
            }

            // From here on, a device with only part of its configuration throws: code 3 for a
            // missing internal error off delay, 4 when either encoder counter is missing, 5 when
            // the inputs are not exactly six per channel.
            if (!offDelaysExist(passiveDevice))
            {
                throw new FE_ErrorException(new Error(_Ec, 3, 1));
            }

            if (!encodersExist(passiveDevice))
            {
                throw new FE_ErrorException(new Error(_Ec, 4, 1));
            }

            // inputsExist fills tmpInputs only while it is empty, so whichever call loads the
            // inputs, the same list is reused by createInputConfig and createInputTesting below.
            if (!inputsExist(passiveDevice, tmpInputs))
            {
                throw new FE_ErrorException(new Error(_Ec, 5, 1));
            }          
            
            // Blocks are appended in the order of these calls: device UID, encoder blocks, mute
            // mask, used mask, expected value, input config A and B, input testing, internal error
            // off delay. A builder that finds an invalid value records a build error and leaves
            // its block out, so the list can be shorter than this sequence without any exception.
            createDeviceUidBlock(passiveDevice, initData, busAddress);
            createEncodersBlocks(passiveDevice, initData, busAddress, buildErrorList);
            createFastSwitchOffInputMuteMask(passiveDevice, initData, busAddress);
            // false builds the used-mask block (ID 0x02) from inputs in either normal condition;
            // true builds the expected-value block (ID 0x03) from inputs whose normal condition is
            // high.
            createFastSwitchOffInputUsedHighLow(passiveDevice, initData, false, busAddress);
            createFastSwitchOffInputUsedHighLow(passiveDevice, initData, true, busAddress);
            createInputConfig(tmpInputs, initData, busAddress, passiveDevice, buildErrorList);
            createInputTesting(tmpInputs, initData, busAddress, passiveDevice.Id);
            createInternalErrorSafetyOutDelay(passiveDevice, initData, busAddress, buildErrorList);
        }

        /// <summary>
        /// Checks if the initialization data of the given CyvofenM device is completely setted or not in any latest version.
        /// </summary>
        /// <param name="passiveDevice">The CyvofenM device which initialization data should be checked.</param>
        /// <returns>True, if the initialization data is valid, otherwise it returns false.</returns>
        public bool IsInitDataValid(iPassiveDevice passiveDevice)
        {
            // Stays false unless Generate completes and reports no build error.
            bool result = false;

            try
            {
                // Try to generate the initialization data for the passive device.
                BuildErrorList buildErrorList;
                List<IInitDataBlock> initData;
                List<IModul> additionalModules;
                // Runs the full generation as a dry run; bus address 1 only fills the
                // DeviceBusAddress of blocks that are discarded along with the other generated
                // lists.
                Generate(passiveDevice, 1, out buildErrorList, out initData, out additionalModules);

                // Any exception from Generate, such as the FE_ErrorException for missing
                // configuration or a parse error on a malformed input ID, is swallowed below and
                // leaves the result false. The warning case for an entirely unconfigured device
                // also yields false, because it adds a build error.
                if (buildErrorList == null || buildErrorList.Count == 0)
                {
                    result = true;
                }
            }
            catch (Exception){}

            return result;
        }

        /// <summary>
        /// Collects every stored configuration item bound to the device, for the same five kinds of
        /// settings Generate reads: encoder counters, fast switch off elements, inputs, output
        /// coupling elements and the internal error off delay. Encoders and inputs are looked up by
        /// the device itself, the others by table name and index. The off delay is a single
        /// optional item and is added only when one exists.
        /// </summary>
        public iDataItem[] GetInitDataOfDevice(iPassiveDevice pDev)
        {
            List<iDataItem> returnList = new List<iDataItem>();
            returnList.AddRange(pDev.Project.GetCore.DeviceInitDataEncoderCounter.ByBinding(pDev));
            returnList.AddRange(pDev.Project.GetCore.DeviceInitDataFastSwitchOffElement.ByBinding(pDev.TableName, pDev.Index));
            returnList.AddRange(pDev.Project.GetCore.DeviceInitDataInput.ByBinding(pDev));
            returnList.AddRange(pDev.Project.GetCore.DeviceInitDataOutputCouplingElement.ByBinding(pDev.TableName, pDev.Index));
            IOutputOffDelayInternalError internalOffDelay = pDev.Project.GetCore.DeviceInitDataSafetyOutputDelay.ByBinding(pDev.TableName, pDev.Index);
            if (internalOffDelay != null)
            {
                returnList.Add(internalOffDelay);
            }

            return returnList.ToArray();
        }
        /// <summary>
        /// Creates the Init data block for the internal error safety output delay configuration.
        /// </summary>
        /// <param name="passiveDevice"></param>
        /// <param name="initData"></param>
        /// <param name="busAddress"></param>
        protected void createInternalErrorSafetyOutDelay(iPassiveDevice passiveDevice, List<IInitDataBlock> initData, int busAddress, BuildErrorList buildErrorList)
        {
            IInitDataBlock safetyOutputDelaysBlock = new InitDataBlock();
            safetyOutputDelaysBlock.DeviceBusAddress = busAddress;
            safetyOutputDelaysBlock.DataID = InitDataId.InternalErrorSafetyOutDelay;

            // The off delay is read again here; within Generate, offDelaysExist has already
            // confirmed that it is not null.
            IOutputOffDelayInternalError errorDelay = passiveDevice.Project.GetCore.DeviceInitDataSafetyOutputDelay.ByBinding(passiveDevice.TableName, passiveDevice.Index);
            // If any of the four delays is invalid, one build error is recorded and the whole
            // block is left out rather than sending partial data.
            if (!errorDelay.SafetyOutput1.IsValueValid || !errorDelay.SafetyOutput2.IsValueValid || !errorDelay.SafetyOutput3.IsValueValid || !errorDelay.SafetyOutput4.IsValueValid)
            {
                buildErrorList.Add(new BuildError(passiveDevice.Id, string.Empty, passiveDevice.TableName, passiveDevice.Index, passiveDevice.Project));
                return;
            }

            // Data is four 3-byte entries: the safety output number 1 to 4, then the delay cast to
            // ushort in BitConverter byte order, 12 bytes in all. For example, a delay of 300
            // (0x012C) for output 1 gives 01 2C 01 on a little-endian machine.
            List<byte> safetyOutputDelayBytes = new List<byte>();
            safetyOutputDelayBytes.Add(1); safetyOutputDelayBytes.AddRange(BitConverter.GetBytes((ushort)errorDelay.SafetyOutput1.Value));
            safetyOutputDelayBytes.Add(2); safetyOutputDelayBytes.AddRange(BitConverter.GetBytes((ushort)errorDelay.SafetyOutput2.Value));
            safetyOutputDelayBytes.Add(3); safetyOutputDelayBytes.AddRange(BitConverter.GetBytes((ushort)errorDelay.SafetyOutput3.Value));
            safetyOutputDelayBytes.Add(4); safetyOutputDelayBytes.AddRange(BitConverter.GetBytes((ushort)errorDelay.SafetyOutput4.Value));

            safetyOutputDelaysBlock.Data = safetyOutputDelayBytes.ToArray();
            initData.Add(safetyOutputDelaysBlock);
        }

        /// <summary>
        /// Builds the input testing block: for each external test mode, one bit mask of the channel
        /// A inputs and one of the channel B inputs that use that mode. Inputs are matched to a
        /// channel by their ID without its last character, and that last character gives the input
        /// number.
        /// </summary>
        protected void createInputTesting(List<iInput> inputList, List<IInitDataBlock> initData, int busAddress, string id)
        {
            IInitDataBlock inputModeBlock = new InitDataBlock();
            inputModeBlock.DeviceBusAddress = busAddress;
            inputModeBlock.DataID = (byte)InitDataId.InputTesting;

            // One mask per test mode value. ExternalTestMode is used directly as the index, so it
            // must lie in 0 to 5 or the assignment throws IndexOutOfRangeException.
            int inputMasksLength = 6;
            string id_IA = id + "+Inputs+A+I";
            string id_IB = id + "+Inputs+B+I";

            byte[] inputTestingMasks_A = new byte[inputMasksLength];
            byte[] inputTestingMasks_B = new byte[inputMasksLength];
            byte[] inputMasks = new byte[] { InputMask.Input1, InputMask.Input2, InputMask.Input3, InputMask.Input4, InputMask.Input5, InputMask.Input6 };

            int tmp;
            string tmp2;
            byte index;
            foreach (var input in inputList)
            {
                tmp = (int)input.ExternalTestMode.Value;
                // The last character of the ID must be a digit from 1 to 6: Byte.Parse throws
                // FormatException for a non-digit, and 0 or 7 to 9 make inputMasks[index - 1]
                // throw.
                tmp2 = input.Id.Substring(input.Id.Length - 1);
                index = Byte.Parse(tmp2);

                if (input.Id.Substring(0, input.Id.Length - 1) == id_IA)
                {
                    // Example: an input ID ending in A+I3 with test mode 2 sets bit 0x04 in
                    // inputTestingMasks_A[2]. Several inputs with the same mode accumulate by OR,
                    // and inputs whose prefix matches neither channel are skipped.
                    inputTestingMasks_A[tmp] = (byte)(inputMasks[index - 1] | inputTestingMasks_A[tmp]);
                }
                else if (input.Id.Substring(0, input.Id.Length - 1) == id_IB)
                {
                    inputTestingMasks_B[tmp] = (byte)(inputMasks[index - 1] | inputTestingMasks_B[tmp]);
                }
            }

            List<byte> tmpData = new List<byte>();
            // Starts at 1, so the masks for test mode 0 are filled but not written. The block
            // holds entries for modes 1 to 5 as triplets of mode, mask A and mask B, 15 bytes in
            // all.
            for (int i = 1; i < inputTestingMasks_A.Length; ++i)
            {
                tmpData.Add((byte)i);
                tmpData.Add(inputTestingMasks_A[i]);
                tmpData.Add(inputTestingMasks_B[i]);
            }

            inputModeBlock.Data = tmpData.ToArray();
            initData.Add(inputModeBlock);
        }

        /// <summary>
        /// Creates the Init data block for the input configuration.
        /// </summary>
        /// <param name="inputList"></param>
        /// <param name="initData"></param>
        /// <param name="busAddress"></param>
        protected void createInputConfig(List<iInput> inputList, List<IInitDataBlock> initData, int busAddress, iPassiveDevice device, BuildErrorList buildErrorList)
        {
            // Builds two blocks, one per input channel, each a table of six 5-byte slots.
            IInitDataBlock inputModeBlock_A = new InitDataBlock();
            IInitDataBlock inputModeBlock_B = new InitDataBlock();
            inputModeBlock_A.DeviceBusAddress = busAddress;
            inputModeBlock_B.DeviceBusAddress = busAddress;
            inputModeBlock_A.DataID = InitDataId.InputConfigA;
            inputModeBlock_B.DataID = InitDataId.InputConfigB;

            // ii is the number of inputs per channel and jj the bytes per input slot, giving 30
            // bytes per channel.
            int ii = 6;
            int jj = 5;
            string id_IA = string.Format("{0}+Inputs+A+I", device.Id);
            string id_IB = string.Format("{0}+Inputs+B+I", device.Id);

            byte[] newInputConfig_A = new byte[ii * jj];
            byte[] newInputConfig_B = new byte[ii * jj];

            bool ok = true;

            string tmp;
            byte i;
            byte triggerMode;
            byte inputVoltage;
            byte onFilter;
            byte offFilter;

            foreach (var input in inputList)
            {
                // Each input with an invalid on or off filter adds its own build error. The loop
                // continues so that every bad input is reported, but ok stays false and neither
                // channel block is emitted.
                if (!input.OnFilter.IsValueValid || !input.OffFilter.IsValueValid)
                {
                    buildErrorList.Add(new BuildError(device.Id, string.Empty, device.TableName, device.Index, device.Project));
                    ok = false;
                    continue;
                }
                tmp = input.Id.Substring(input.Id.Length - 1);
                // The input number from the last ID character picks the slot. A non-digit throws
                // FormatException, and 0 or a digit above 6 indexes outside the 30-byte table and
                // throws.
                i = Byte.Parse(tmp);
                // TriggerMode and InputVoltage are taken without a validity check; only the two
                // filters are checked above.
                triggerMode = (byte)input.TriggerMode.Value;
                inputVoltage = (byte)input.InputVoltage.Value;
                onFilter = (byte)input.OnFilter.Value;
                offFilter = (byte)input.OffFilter.Value;

                // Slot layout: input number, trigger mode, input voltage, on filter, off filter.
                // For example, input A4 fills bytes 15 to 19 of newInputConfig_A. A slot for which
                // no input is seen stays all zero.
                if (input.Id.Substring(0, input.Id.Length - 1) == id_IA)
                {
                    newInputConfig_A[(i - 1) * jj]      = (i);
                    newInputConfig_A[(i - 1) * jj + 1]  = (triggerMode);
                    newInputConfig_A[(i - 1) * jj + 2]  = (inputVoltage);
                    newInputConfig_A[(i - 1) * jj + 3]  = (onFilter);
                    newInputConfig_A[(i - 1) * jj + 4]  = (offFilter);
                }
                else if (input.Id.Substring(0, input.Id.Length - 1) == id_IB)
                {
                    newInputConfig_B[(i - 1) * jj]      = (i);
                    newInputConfig_B[(i - 1) * jj + 1]  = (triggerMode);
                    newInputConfig_B[(i - 1) * jj + 2]  = (inputVoltage);
                    newInputConfig_B[(i - 1) * jj + 3]  = (onFilter);
                    newInputConfig_B[(i - 1) * jj + 4]  = (offFilter);
                }
            }

            // Both channel blocks are added together or not at all.
            if (ok)
            {
                inputModeBlock_A.Data = newInputConfig_A;
                inputModeBlock_B.Data = newInputConfig_B;
                initData.Add(inputModeBlock_A);
                initData.Add(inputModeBlock_B);
            }
        }

        /// <summary>
        /// Creates the Init data block for the fast switch off input muting configuration.
        /// </summary>
        /// <param name="passiveDevice"></param>
        /// <param name="initData"></param>
        /// <param name="busAddress"></param>
        protected void createFastSwitchOffInputMuteMask(iPassiveDevice passiveDevice, List<IInitDataBlock> initData, int busAddress)
        {
            IInitDataBlock safetyOutputMuteBlock = new InitDataBlock();
            safetyOutputMuteBlock.DeviceBusAddress = busAddress;
            safetyOutputMuteBlock.DataID = InitDataId.FastSwitchOffInputMuteMask;

            // Fast switch off elements bound to the device; each can mute inputs on one safety
            // output, chosen by its Deactivation value.
            List<iFastSwitchOffElement> fastSwitchOffDelayList = passiveDevice.Project.GetCore.DeviceInitDataFastSwitchOffElement.ByBinding(passiveDevice.TableName, passiveDevice.Index);

            // Default data is six triplets of output number and 0xFF for A and B (nothing muted),
            // 18 bytes in all. Outputs that no element deactivates keep these defaults.
            int maskCount = 6;
            List<byte> maskList = new List<byte>();
            for (byte i = 0; i < maskCount; ++i)
            {
                maskList.Add((byte)(i + 1));
                maskList.Add(DeactivationMask.NoDeactivation);
                maskList.Add(DeactivationMask.NoDeactivation);
            }

            foreach (var fastSwitchOffDelays in fastSwitchOffDelayList)
            {
                if (fastSwitchOffDelays.Deactivation != Cyvofen.Core.Interfaces.Enums.eFS_Deactivation.NoDeactivation)
                {
                    // The enum value is used as a 1-based output number to locate the triplet
                    // below.
                    int safetyOutput = (int)fastSwitchOffDelays.Deactivation;

                    byte[] tmpList_IA = new byte[maskCount];
                    // Each input used in either normal condition contributes its DeactivationMask
                    // value with its own bit cleared; any other mode contributes 0xFF.
                    tmpList_IA[0] = fastSwitchOffDelays.Input1A.Mode == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_Low || fastSwitchOffDelays.Input1A.Mode == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_High ? (byte)DeactivationMask.Input1 : DeactivationMask.NoDeactivation;
                    tmpList_IA[1] = fastSwitchOffDelays.Input2A.Mode == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_Low || fastSwitchOffDelays.Input2A.Mode == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_High ? (byte)DeactivationMask.Input2 : DeactivationMask.NoDeactivation;
                    tmpList_IA[2] = fastSwitchOffDelays.Input3A.Mode == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_Low || fastSwitchOffDelays.Input3A.Mode == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_High ? (byte)DeactivationMask.Input3 : DeactivationMask.NoDeactivation;
                    tmpList_IA[3] = fastSwitchOffDelays.Input4A.Mode == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_Low || fastSwitchOffDelays.Input4A.Mode == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_High ? (byte)DeactivationMask.Input4 : DeactivationMask.NoDeactivation;
                    tmpList_IA[4] = fastSwitchOffDelays.Input5A.Mode == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_Low || fastSwitchOffDelays.Input5A.Mode == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_High ? (byte)DeactivationMask.Input5 : DeactivationMask.NoDeactivation;
                    tmpList_IA[5] = fastSwitchOffDelays.Input6A.Mode == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_Low || fastSwitchOffDelays.Input6A.Mode == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_High ? (byte)DeactivationMask.Input6 : DeactivationMask.NoDeactivation;


                    byte[] tmpList_IB = new byte[maskCount];
                    tmpList_IB[0] = fastSwitchOffDelays.Input1B.Mode == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_Low || fastSwitchOffDelays.Input1B.Mode == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_High ? (byte)DeactivationMask.Input1 : DeactivationMask.NoDeactivation;
                    tmpList_IB[1] = fastSwitchOffDelays.Input2B.Mode == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_Low || fastSwitchOffDelays.Input2B.Mode == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_High ? (byte)DeactivationMask.Input2 : DeactivationMask.NoDeactivation;
                    tmpList_IB[2] = fastSwitchOffDelays.Input3B.Mode == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_Low || fastSwitchOffDelays.Input3B.Mode == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_High ? (byte)DeactivationMask.Input3 : DeactivationMask.NoDeactivation;
                    tmpList_IB[3] = fastSwitchOffDelays.Input4B.Mode == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_Low || fastSwitchOffDelays.Input4B.Mode == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_High ? (byte)DeactivationMask.Input4 : DeactivationMask.NoDeactivation;
                    tmpList_IB[4] = fastSwitchOffDelays.Input5B.Mode == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_Low || fastSwitchOffDelays.Input5B.Mode == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_High ? (byte)DeactivationMask.Input5 : DeactivationMask.NoDeactivation;
                    tmpList_IB[5] = fastSwitchOffDelays.Input6B.Mode == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_Low || fastSwitchOffDelays.Input6B.Mode == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_High ? (byte)DeactivationMask.Input6 : DeactivationMask.NoDeactivation;


                    byte maskOutputA = DeactivationMask.NoDeactivation;
                    byte maskOutputB = DeactivationMask.NoDeactivation;

                    // ANDing the six values clears one bit per used input. For example, with
                    // inputs 1A and 3A used, 0xFE & 0xFB gives 0xFA for maskOutputA.
                    for (int i = 0; i < maskCount; ++i)
                    {
                        maskOutputA &= tmpList_IA[i];
                        maskOutputB &= tmpList_IB[i];
                    }

                    // Triplet start for the output: output 2 gives index 3, so bytes 4 and 5
                    // receive the A and B masks. A value above 6 fails the bound check and is
                    // ignored. A later element for the same output overwrites an earlier one
                    // rather than combining with it.
                    int index = ((safetyOutput - 1) * 3);
                    //Security check
                    if ((index + 2) < maskList.Count)
                    {
                        maskList[index + 1] = maskOutputA;
                        maskList[index + 2] = maskOutputB;
                    }
                }
            }

            safetyOutputMuteBlock.Data = maskList.ToArray();
            initData.Add(safetyOutputMuteBlock);
        }

        /// <summary>
        /// Creates the Init data block for the fast switch off input used (high/low) configuration.
        /// </summary>
        /// <param name="passiveDevice"></param>
        /// <param name="initData"></param>
        /// <param name="onlyHighStateInputs"></param>
        /// <param name="busAddress"></param>
        protected void createFastSwitchOffInputUsedHighLow(iPassiveDevice passiveDevice, List<IInitDataBlock> initData, bool onlyHighStateInputs, int busAddress)
        {
            IInitDataBlock safetyOutputUsedMaskBlock = new InitDataBlock();
            safetyOutputUsedMaskBlock.DeviceBusAddress = busAddress;

            if (onlyHighStateInputs)
            {
                safetyOutputUsedMaskBlock.DataID = InitDataId.FastSwitchOffInputExpectedValue;
            }
            else
            {
                safetyOutputUsedMaskBlock.DataID = InitDataId.FastSwitchOffInputUsedMask;
            }

            // One mask per safety output 1 to 4 for each channel; bits 0x01 to 0x20 mark inputs 1
            // to 6.
            int maskCount = 4;
            byte[] usedMaskOutput_A = new byte[maskCount];
            byte[] usedMaskOutput_B = new byte[maskCount];

            bool[] tmp;
            int i, safetyOutputsArrayIndex;

            Core.Interfaces.Enums.eFS_InputUsage[] inputMode_IA_long;
            Core.Interfaces.Enums.eFS_InputUsage[] inputMode_IB_long;

            byte[] dataBits = new byte[] { InputMask.Input1, InputMask.Input2, InputMask.Input3, InputMask.Input4, InputMask.Input5, InputMask.Input6 };

            List<iFastSwitchOffElement> fastSwitchOffDelayList = passiveDevice.Project.GetCore.DeviceInitDataFastSwitchOffElement.ByBinding(passiveDevice.TableName, passiveDevice.Index);
            
            int j;
            foreach (var fastSwitchOffDelays in fastSwitchOffDelayList)
            {
                // An element applies its inputs to every safety output whose flag is set, so the
                // same input bits can be ORed into several outputs.
                tmp = new bool[] { fastSwitchOffDelays.SafetyOutput1.Value, fastSwitchOffDelays.SafetyOutput2.Value, 
                                   fastSwitchOffDelays.SafetyOutput3.Value, fastSwitchOffDelays.SafetyOutput4.Value };

                for (safetyOutputsArrayIndex = 0; safetyOutputsArrayIndex < tmp.Length; ++safetyOutputsArrayIndex )
                {
                    if (tmp[safetyOutputsArrayIndex])
                    {
                        inputMode_IA_long = new Core.Interfaces.Enums.eFS_InputUsage[] { fastSwitchOffDelays.Input1A.Mode, fastSwitchOffDelays.Input2A.Mode, fastSwitchOffDelays.Input3A.Mode,
                                                                                    fastSwitchOffDelays.Input4A.Mode, fastSwitchOffDelays.Input5A.Mode, fastSwitchOffDelays.Input6A.Mode };
                        inputMode_IB_long = new Core.Interfaces.Enums.eFS_InputUsage[] { fastSwitchOffDelays.Input1B.Mode, fastSwitchOffDelays.Input2B.Mode, fastSwitchOffDelays.Input3B.Mode,
                                                                                    fastSwitchOffDelays.Input4B.Mode, fastSwitchOffDelays.Input5B.Mode, fastSwitchOffDelays.Input6B.Mode };

                        // Example: an element with SafetyOutput2 set, Input1A high and Input2A low
                        // gives usedMaskOutput_A[1] = 0x03 in the used-mask block and 0x01 in the
                        // expected-value block. Bits only accumulate across elements and are never
                        // cleared.
                        for (j = 0; j < inputMode_IA_long.Length; ++j)
                        {
                            bool tmpBool = false;
                            switch (onlyHighStateInputs)
                            {
                                case (true):
                                    tmpBool = inputMode_IA_long[j] == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_High;
                                    break;
                                case (false):
                                    tmpBool = inputMode_IA_long[j] == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_Low || inputMode_IA_long[j] == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_High;
                                    break;
                            }
                            usedMaskOutput_A[safetyOutputsArrayIndex] = tmpBool ? (byte)(usedMaskOutput_A[safetyOutputsArrayIndex] | dataBits[j]) : usedMaskOutput_A[safetyOutputsArrayIndex];

                            bool tmpBool2 = false;
                            switch (onlyHighStateInputs)
                            {
                                case (true):
                                    tmpBool2 = inputMode_IB_long[j] == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_High;
                                    break;
                                case (false):
                                    tmpBool2 = inputMode_IB_long[j] == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_Low || inputMode_IB_long[j] == Cyvofen.Core.Interfaces.Enums.eFS_InputUsage.NormalCondition_High;
                                    break;
                            }
                            usedMaskOutput_B[safetyOutputsArrayIndex] = tmpBool2 ? (byte)(usedMaskOutput_B[safetyOutputsArrayIndex] | dataBits[j]) : usedMaskOutput_B[safetyOutputsArrayIndex];
                        }
                    }
                }
            }

            // The master safety output bits from the output coupling are ORed into both block
            // kinds. They occupy bits 0x40 and 0x80, above the six input bits, so they do not
            // overlap the input masks.
            byte[] usedOutputs_A = new byte[4], usedOutputs_B = new byte[4];
            getUsedOutputs(passiveDevice, usedOutputs_A, usedOutputs_B);

            List<byte> tmpData = new List<byte>();

            // Data is four triplets of output number 1 to 4, mask A and mask B, 12 bytes in all.
            for (i = 0; i < maskCount; ++i)
            {
                tmpData.Add((byte)(i + 1));
                tmpData.Add((byte)(usedMaskOutput_A[i] | usedOutputs_A[i]));
                tmpData.Add((byte)(usedMaskOutput_B[i] | usedOutputs_B[i]));
            }

            safetyOutputUsedMaskBlock.Data = tmpData.ToArray();
            initData.Add(safetyOutputUsedMaskBlock);
        }

        /// <summary>
        /// Sets bit 0x40 or 0x80 in the per-safety-output byte for each output coupling element
        /// that drives that safety output. The arrays must hold at least four bytes and are only
        /// ORed into, so the caller passes zeroed arrays.
        /// </summary>
        protected static void getUsedOutputs(iPassiveDevice passiveDevice, byte[] usedOutputA, byte[] usedOutputB)
        {
            List<IOutputCouplingElement> outputCouplingElements = passiveDevice.Project.GetCore.DeviceInitDataOutputCouplingElement.ByBinding(passiveDevice.TableName, passiveDevice.Index);
            byte[] masterSafetyOutputMasks;
            bool[] safetyOutputUsedArray;
            int i, tmp;
            foreach (var outputCouplingConfiguration in outputCouplingElements)
            {
                masterSafetyOutputMasks = new byte[] { MasterSafetyOutputMask.SafetyOut1, MasterSafetyOutputMask.SafetyOut2, MasterSafetyOutputMask.SafetyOut3, MasterSafetyOutputMask.SafetyOut4 };
                safetyOutputUsedArray = new bool[] { outputCouplingConfiguration.SafetyOutput1.Value, outputCouplingConfiguration.SafetyOutput2.Value, outputCouplingConfiguration.SafetyOutput3.Value, outputCouplingConfiguration.SafetyOutput4.Value };

                for (i = 0; i < safetyOutputUsedArray.Length; ++i)
                {
                    if (safetyOutputUsedArray[i])
                    {
                        // MasterOutput values 0 and 1 go to the A array as 0x40 and 0x80, values 2
                        // and 3 to the B array as 0x40 and 0x80; any other value sets nothing and
                        // is never used as an index. For example, SafetyOutput3 set with
                        // MasterOutput 2 sets 0x40 in usedOutputB[2].
                        tmp = (int)outputCouplingConfiguration.MasterOutput.Value;
                        usedOutputA[i] = tmp == 0 || tmp == 1 ? (byte)(usedOutputA[i] | masterSafetyOutputMasks[tmp]) : usedOutputA[i];
                        usedOutputB[i] = tmp == 2 || tmp == 3 ? (byte)(usedOutputB[i] | masterSafetyOutputMasks[tmp]) : usedOutputB[i];
                    }
                }
            }
        }

        /// <summary>
        /// Creates the Init data block for the device uid.
        /// </summary>
        /// <param name="passiveDevice"></param>
        /// <param name="initData"></param>
        protected void createDeviceUidBlock(iPassiveDevice passiveDevice, List<IInitDataBlock> initData, int busAddress)
        {
            //Device specific
            IBaseDevice tmp = (IBaseDevice)passiveDevice.GetBase();
            IInitDataBlock deviceUidBlock = new InitDataBlock();
            deviceUidBlock.DeviceBusAddress = busAddress;
            deviceUidBlock.DataID = InitDataId.DeviceUid;

            // The UID bytes come from BitConverter, so their count follows the type of
            // DeviceUniqueId and their order the machine's byte order. The cast of GetBase() above
            // throws InvalidCastException if the base object does not implement IBaseDevice.
            byte[] uid = BitConverter.GetBytes(tmp.UsbActions.DeviceUniqueId);
            deviceUidBlock.Data = uid;
            initData.Add(deviceUidBlock);
        }

        /// <summary>
        /// Creates the Init data block for the encoder configuration.
        /// </summary>
        /// <param name="passiveDevice"></param>
        /// <param name="initData"></param>
        /// <param name="busAddress"></param>
        protected void createEncodersBlocks(iPassiveDevice passiveDevice, List<IInitDataBlock> initData, int busAddress, BuildErrorList buildErrorList)
        {
            // One block per bound encoder counter. The A or B block ID is chosen by matching the
            // counter's ID against the device ID with the channel suffix.
            List<iEncoderCounter> encoderCounterList = passiveDevice.Project.GetCore.DeviceInitDataEncoderCounter.ByBinding(passiveDevice.TableName, passiveDevice.Index);
            foreach (var encoderCounterConfiguration in encoderCounterList)
            {
                IInitDataBlock encoderBlock = new InitDataBlock();
                encoderBlock.DeviceBusAddress = busAddress;
                string encoder1ID = string.Format("{0}+Inputs+A+EncoderCounter", passiveDevice.Id);
                string encoder2ID = string.Format("{0}+Inputs+B+EncoderCounter", passiveDevice.Id);
                if (encoderCounterConfiguration.Id == encoder1ID)
                {
                    encoderBlock.DataID = InitDataId.EncoderConfigA;
                }
                else if (encoderCounterConfiguration.Id == encoder2ID)
                {
                    encoderBlock.DataID = InitDataId.EncoderConfigB;
                }

                // Each invalid field adds its own build error, so one encoder can add up to three,
                // and its block is left out; the other encoder is still processed.
                bool dataIsValid = true;
                if (!encoderCounterConfiguration.Resolution.IsValueValid)
                {
                    buildErrorList.Add(new BuildError(passiveDevice.Id, string.Empty, passiveDevice.TableName, passiveDevice.Index, passiveDevice.Project));
                    dataIsValid = false;
                }
                if (!encoderCounterConfiguration.MaximumSpeed.IsValueValid)
                {
                    buildErrorList.Add(new BuildError(passiveDevice.Id, string.Empty, passiveDevice.TableName, passiveDevice.Index, passiveDevice.Project));
                    dataIsValid = false;
                }
                if (!encoderCounterConfiguration.StandstillSpeed.IsValueValid)
                {
                    buildErrorList.Add(new BuildError(passiveDevice.Id, string.Empty, passiveDevice.TableName, passiveDevice.Index, passiveDevice.Project));
                    dataIsValid = false;
                }
                if (dataIsValid)
                {
                    byte[] resolution = BitConverter.GetBytes((ushort)encoderCounterConfiguration.Resolution.Value);
                    byte[] maximumSpeed = BitConverter.GetBytes((ushort)encoderCounterConfiguration.MaximumSpeed.Value);
                    byte[] standStillSpeed = BitConverter.GetBytes((ushort)encoderCounterConfiguration.StandstillSpeed.Value);
                    // CurrentMode is cast directly, while the other fields are read through their
                    // Value.
                    byte currentMode = (byte)encoderCounterConfiguration.CurrentMode;
                    byte countingDirection = (byte)encoderCounterConfiguration.CountingDirection.Value;
                    byte movementType = (byte)encoderCounterConfiguration.MovementType.Value;

                    // Nine bytes: current mode and counting direction, then resolution, standstill
                    // speed and maximum speed as ushort values in BitConverter byte order, then
                    // movement type. Standstill speed comes before maximum speed here, unlike the
                    // order of the checks above.
                    List<byte> dataBlock = new List<byte>();
                    dataBlock.Add(currentMode);
                    dataBlock.Add(countingDirection);
                    dataBlock.AddRange(resolution);
                    dataBlock.AddRange(standStillSpeed);
                    dataBlock.AddRange(maximumSpeed);
                    dataBlock.Add(movementType);

                    encoderBlock.Data = dataBlock.ToArray();
                    initData.Add(encoderBlock);
                }
            }
        }

        /// <summary>
        /// Checks if any of the inputs is configured.
        /// </summary>
        /// <param name="passiveDevice"></param>
        /// <param name="inputList"></param>
        /// <returns></returns>
        protected bool inputsExist(iPassiveDevice passiveDevice, List<iInput> inputList)
        {
            // Loads the bound inputs only when the list is empty, so the first call fills the
            // caller's list and later calls reuse it.
            if (inputList.Count == 0)
            {
                inputList.AddRange(passiveDevice.Project.GetCore.DeviceInitDataInput.ByBinding(passiveDevice.TableName, passiveDevice.Index));
            }
            if (inputList != null && inputList.Count > 0)
            {
                string tmpIAStr = passiveDevice.Id + "+Inputs+A+I";
                string tmpIBStr = passiveDevice.Id + "+Inputs+B+I";
                int inputTestingConfigTmp = 0;
                int inputConfigTmp = 0;
                foreach (var input in inputList)
                {
                    // inputTestingConfigTmp counts channel A inputs and inputConfigTmp counts
                    // channel B inputs, each matched by the ID without its last character.
                    if (input.Id.Substring(0, input.Id.Length - 1) == tmpIAStr)
                    {
                        ++inputTestingConfigTmp;
                    }
                    else if (input.Id.Substring(0, input.Id.Length - 1) == tmpIBStr)
                    {
                        ++inputConfigTmp;
                    }
                }

                // Exactly six inputs per channel are required, so five or seven both fail. The
                // last characters are not checked here; repeated or out-of-range numbers pass this
                // check and only surface in the input builders.
                if (inputTestingConfigTmp == 6 && inputConfigTmp == 6)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True only when both the A and the B encoder counter are bound; any other counters in the
        /// list are ignored.
        /// </summary>
        protected bool encodersExist(iPassiveDevice passiveDevice)
        {
            List<iEncoderCounter> encoderCounterList = passiveDevice.Project.GetCore.DeviceInitDataEncoderCounter.ByBinding(passiveDevice.TableName, passiveDevice.Index);
            if (encoderCounterList != null && encoderCounterList.Count > 0)
            {
                string encoder1ID = string.Format("{0}+Inputs+A+EncoderCounter", passiveDevice.Id);
                string encoder2ID = string.Format("{0}+Inputs+B+EncoderCounter", passiveDevice.Id);
                bool encoder1Exists = false, encoder2Exists = false;
                foreach (var encoderCounterConfiguration in encoderCounterList)
                {
                    if (encoderCounterConfiguration.Id == encoder1ID)
                    {
                        encoder1Exists = true;
                    }
                    if (encoderCounterConfiguration.Id == encoder2ID)
                    {
                        encoder2Exists = true;
                    }
                }
                if (encoder1Exists)
                {
                    if (encoder2Exists)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// True when an internal error off delay item is bound to the device; its four values are
        /// not checked until createInternalErrorSafetyOutDelay.
        /// </summary>
        protected bool offDelaysExist(iPassiveDevice passiveDevice)
        {
            IOutputOffDelayInternalError internalOffDelay = passiveDevice.Project.GetCore.DeviceInitDataSafetyOutputDelay.ByBinding(passiveDevice.TableName, passiveDevice.Index);
            if (internalOffDelay != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Inherited structure containing all necessary mask to calculate the switch off input mute configuration.
        /// </summary>
        public struct DeactivationMask
        {
            /// <summary>
            /// Deactivation mask, when no input should be mutted.
            /// </summary>
            public const byte NoDeactivation = 0xFF;

            /// <summary>
            /// Deactivation mask for input 1.
            /// </summary>
            public const byte Input1 = 0xFE;

            /// <summary>
            /// Deactivation mask for input 2.
            /// </summary>
            public const byte Input2 = 0xFD;

            /// <summary>
            /// Deactivation mask for input 3.
            /// </summary>
            public const byte Input3 = 0xFB;

            /// <summary>
            /// Deactivation mask for input 4.
            /// </summary>
            public const byte Input4 = 0xF7;

            /// <summary>
            /// Deactivation mask for input 5.
            /// </summary>
            public const byte Input5 = 0xEF;

            /// <summary>
            /// Deactivation mask for input 6.
            /// </summary>
            public const byte Input6 = 0xDF;
        }

        /// <summary>
        /// Inherited structure containing the InitData block ID's of this initialization data.
        /// </summary>
        public struct InitDataId
        {
            /// <summary>
            /// Init Data Block ID of the fast switch off input used mask.
            /// </summary>
            public const byte FastSwitchOffInputUsedMask = 0x02;

            /// <summary>
            /// Init Data Block ID of the fast switch off input expected value.
            /// </summary>
            public const byte FastSwitchOffInputExpectedValue = 0x03;

            /// <summary>
            /// Init Data Block ID of the fast switch off input muting mask.
            /// </summary>
            public const byte FastSwitchOffInputMuteMask = 0x04;

            /// <summary>
            /// Init Data Block ID of the internal error safety out delay.
            /// </summary>
            public const byte InternalErrorSafetyOutDelay = 0x05;

            /// <summary>
            /// Init Data Block ID of the configuration of the inputs A.
            /// </summary>
            public const byte InputConfigA = 0x06;

            /// <summary>
            /// Init Data Block ID of the configuration of the inputs B.
            /// </summary>
            public const byte InputConfigB = 0x07;            

            /// <summary>
            /// Init Data Block ID of the the input testing.
            /// </summary>
            public const byte InputTesting = 0x08;

            /// <summary>
            /// Init Data Block ID of the encoder counter of the inputs A.
            /// </summary>
            public const byte EncoderConfigA = 0x09;

            /// <summary>
            /// Init Data Block ID of the encoder counter of the inputs B.
            /// </summary>
            public const byte EncoderConfigB = 0x0A;

            /// <summary>
            /// Init Data Block ID of the device uid.
            /// </summary>
            public const byte DeviceUid = 0x0D;
        }

        /// <summary>
        /// One bit per input 1 to 6 in the low six bits of a mask byte. createInputTesting and
        /// createFastSwitchOffInputUsedHighLow index these by input number minus one.
        /// </summary>
        private struct InputMask {
            public const byte Input1 = 0x01;
            public const byte Input2 = 0x02;
            public const byte Input3 = 0x04;
            public const byte Input4 = 0x08;
            public const byte Input5 = 0x10;
            public const byte Input6 = 0x20;
        }

        /// <summary>
        /// Bits 6 and 7 of the used-mask and expected-value bytes, indexed by MasterOutput value
        /// rather than by safety output. Values 0 and 2 share 0x40 and values 1 and 3 share 0x80,
        /// because getUsedOutputs writes values 0 and 1 into channel A and values 2 and 3 into
        /// channel B.
        /// </summary>
        private struct MasterSafetyOutputMask
        {
            public const byte SafetyOut1 = 0x40;
            public const byte SafetyOut2 = 0x80;
            public const byte SafetyOut3 = 0x40;
            public const byte SafetyOut4 = 0x80;
        }
    }
}
