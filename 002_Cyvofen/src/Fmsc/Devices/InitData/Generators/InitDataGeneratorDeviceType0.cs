/*
 * Builds the initialisation data blocks for type 0 devices from the user data stored in the
 * project, and holds NUnit stubs and a test fixture for that builder. Generate first checks the
 * device. It then checks for the safety delay record, both encoder counters and six A plus six B
 * inputs. After that it calls the create methods in a fixed order, and each one appends blocks
 * stamped with the bus address and an InitDataId value. Invalid user values become entries in a
 * BuildErrorList rather than exceptions, and any such entry makes the returned block list null.
 * inputsExist also loads the input list that createInputConfig and createInputTesting read later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Build.Errors;
using Cyvofen.Fmsc.Devices.InitData.UserInput.DeviceType0;
using Cyvofen.Fmsc.Devices.InitData.UserInput.FastSwitchOff;
using Cyvofen.Fmsc.Devices.InitData.UserInput.SafetyOutputs;
using Cyvofen.Fmsc.Modules.InitData;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Devices.InitData.Generators
{
    /// <summary>
    /// This class generates Initdata for a device type 0.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Fmpc")]
    public class InitDataGeneratorDeviceType0 : IInitDataGenerator
    {
        #region Constants

        /// <summary>
        /// DataID values that tag each generated block, so the receiver can tell the payloads
        /// apart. Each create method sets exactly one of these on every block it adds, except
        /// createInputConfig and createEncodersBlocks, which pick between an A and a B value.
        /// </summary>
        public struct InitDataId
        {
            /// <summary>
            /// FastSwitchOffInputUsedMask and FastSwitchOffInputExpectedValue both come from
            /// createFastSwitchOffInputUsedHighLow. Its bool argument selects which one the block
            /// carries, so the two blocks always share the same layout of four triples.
            /// </summary>
            public const byte FastSwitchOffInputUsedMask = 2;
            public const byte FastSwitchOffInputExpectedValue = 3;
            public const byte FastSwitchOffInputMuteMask = 4;
            public const byte InternalErrorSafetyOutDelay = 5;
            public const byte InputConfigA = 6;
            public const byte InputConfigB = 7;
            public const byte InputTesting = 8;
            public const byte EncoderConfigA = 9;
            public const byte EncoderConfigB = 10;
            public const byte DeviceUid = 13;
        }

        /// <summary>
        /// Defines the bitmask of an input.
        /// </summary>
        private struct InputMask
        {
            /// <summary>
            /// One bit per input number, 0x01 for input 1 up to 0x20 for input 6, used to build the
            /// A and B bytes in the testing and fast switch off blocks. The top two bits stay free
            /// for the coupling bits 0x40 and 0x80 added by getUsedOutputs.
            /// </summary>
            public const byte Input1 = 0x01;
            public const byte Input2 = 0x02;
            public const byte Input3 = 0x04;
            public const byte Input4 = 0x08;
            public const byte Input5 = 0x10;
            public const byte Input6 = 0x20;
        }

        /// <summary>
        /// Defines a deactivation mask (AND).
        /// </summary>
        public struct DeactivationMask
        {
            /// <summary>
            /// Each value is the bitwise complement of the matching InputMask bit, for example 0xfe
            /// for input 1 and 0xf7 for input 4. ANDing several of them clears one bit per input.
            /// NoDeactivation (0xff) leaves a byte unchanged, which is why it doubles as the
            /// default mask byte in createFastSwitchOffInputMuteMask.
            /// </summary>
            public const byte NoDeactivation = 0xff;
            public const byte Input1 = 0xfe;
            public const byte Input2 = 0xfd;
            public const byte Input3 = 0xfb;
            public const byte Input4 = 0xf7;
            public const byte Input5 = 0xef;
            public const byte Input6 = 0xdf;
        }

        /// <summary>
        /// Defines the bitmask of a safety output.
        /// </summary>
        private struct MasterSafetyOutputMask
        {
            /// <summary>
            /// The values repeat per pair because the first pair goes into the A byte and the
            /// second pair into the B byte. getUsedOutputs uses the same four values, 0x40, 0x80,
            /// 0x40, 0x80, as a literal array indexed by master output number.
            /// </summary>
            public const byte SafetyOut1 = 0x40;
            public const byte SafetyOut2 = 0x80;
            public const byte SafetyOut3 = 0x40;
            public const byte SafetyOut4 = 0x80;
        }

        #endregion

        #region Variables

        /// <summary>
        /// Every FE_ErrorException that Generate throws is built from this configuration.
        /// Error(_Ec, n, 1) yields error id n and method id 1, and the tests read back class id
        /// 128, the third constructor argument here. A new configuration is created for each
        /// generator instance, but they all share the one static resource stream.
        /// </summary>
        Core.Errorhandling.ErrorConfig _Ec = new Cyvofen.Core.Errorhandling.ErrorConfig(errStream, "CallaTia", 128);

        /// <summary>
        /// Static field initialisers run before any instance initialiser, so _Ec above already sees
        /// this stream even though it is declared earlier in the class. GetManifestResourceStream
        /// returns null when the named resource is not embedded in the executing assembly.
        /// </summary>
        static System.IO.Stream errStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        #endregion

        #region Properties

        /// <summary>
        /// Returns the ids the generator can generate the initdata for.
        /// </summary>
        public virtual string[] IdsToLower
        {
            get
            {
                // Generate lowers the device id with the invariant culture and looks it up here,
                // so every entry must itself be lower case to ever match. A new array is built on
                // each read. Because the property is virtual, a derived generator can change which
                // ids it accepts.
                return new string[] { "cyvofen_id_dev_0_fmsc_standardslave_basic", "cyvofen_id_dev_0_fmsc_standardslave_advanced", "cyvofen_id_dev_0_fmsc_standardslave_profi", "cyvofen_id_dev_0_fmpc_standardslave_basic" };
            }
        }

        #region IInitDataGenerator Members

        /// <summary>
        /// Returns the device type the generator creates the initdata for.
        /// </summary>
        public byte DeviceType
        {
            // Fixed at 0. The test fixture asserts this value.
            get { return 0; }
        }
        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Generates the initdata for type 0 devices.
        /// </summary>
        /// <param name="passiveDevice">Device the initdata should be generated for.</param>
        /// <param name="busAddress">The busadress which should be set in the initdata blocks.</param>
        /// <param name="buildErrorList">All errors which occured during the generation of the device type 0 initdata.</param>
        /// <param name="initData">A list of otherwise empty initdatablocks which contains now the correct initdata.</param>
        /// <param name="additionalModules">Some device need more the one modul. If to do so a list of modules must be generated. Otherwise NULL.</param>
        /// <exception cref="FE_ErrorException">Is thrown if the passiveDevice == null, if the passed passiveDevice is not type of the initdata generator or if user data is incomplete.</exception>
        public virtual void Generate(iPassiveDevice passiveDevice, int busAddress, out BuildErrorList buildErrorList, out List<IInitDataBlock> initData, out List<IModul> additionalModules)
        {
            // The out parameters are assigned before any check, so the early no-data return hands
            // back an empty error list and an empty block list. additionalModules is null on every
            // path through this method.
            additionalModules = null;
            buildErrorList = new BuildErrorList();
            initData = new List<IInitDataBlock>();

            //Ermessensspielraum => Prüfung eingefügt
            if (passiveDevice == null)
            {
                // A null device throws at once with error id 1, before any of its members is read.
                throw new Core.Errorhandling.FE_ErrorException(new Cyvofen.Core.Errorhandling.Error(_Ec, 1, 1));
            }
            // An id not in IdsToLower throws error id 2. Lowering with
            // CultureInfo.InvariantCulture keeps the comparison the same whatever the user's
            // locale is.
            if (!IdsToLower.Contains(passiveDevice.Id.ToLower(CultureInfo.InvariantCulture)))
            {
                throw new Core.Errorhandling.FE_ErrorException(new Cyvofen.Core.Errorhandling.Error(_Ec, 2, 1));
            }
            // The list starts empty and is filled by the first inputsExist call that runs. The
            // same list then goes to createInputConfig and createInputTesting, so both see exactly
            // the inputs that inputsExist counted.
            var inputList = new List<iInput>();
            // This is the only incomplete case that does not throw. When the delay record, the
            // encoder pair and the inputs are all missing, one build error is added and the method
            // returns an empty block list. The && chain short-circuits, so inputsExist runs here
            // only when both earlier checks have failed.
            if (!offDelaysExist(passiveDevice) && !encodersExist(passiveDevice) && !inputsExist(passiveDevice, inputList))
            {
                buildErrorList.Add(new BuildError(passiveDevice.Id, "Cyvofen_Id_BuildError_InitDataGenerator_NoDataFound",
                        passiveDevice.TableName, passiveDevice.Index, passiveDevice.Project));
                return;
            }
            // From here on, any missing part throws, and the order of these checks fixes the error
            // id. A missing delay record gives 3 regardless of the encoders and inputs, then
            // missing encoders give 4, then incomplete inputs give 5. The tests depend on this
            // order.
            if (!offDelaysExist(passiveDevice))
            {
                throw new Core.Errorhandling.FE_ErrorException(new Cyvofen.Core.Errorhandling.Error(_Ec, 3, 1));
            }
            if (!encodersExist(passiveDevice))
            {
                throw new Core.Errorhandling.FE_ErrorException(new Cyvofen.Core.Errorhandling.Error(_Ec, 4, 1));
            }
            if (!inputsExist(passiveDevice, inputList))
            {
                throw new Core.Errorhandling.FE_ErrorException(new Cyvofen.Core.Errorhandling.Error(_Ec, 5, 1));
            }
            // The UID block is added first on every successful path, which the tests assert. Then
            // come the encoder blocks, the mute mask, the used mask, the expected-value mask,
            // input config A and B, input testing and the safety delays. A creator that finds
            // invalid values records errors and skips its blocks, but the later creators still
            // run, so one call reports every invalid value.
            createDeviceUidBlock(passiveDevice, initData, busAddress);
            createEncodersBlocks(passiveDevice, initData, busAddress, buildErrorList);
            createFastSwitchOffInputMuteMask(passiveDevice, initData, busAddress);
            createFastSwitchOffInputUsedHighLow(passiveDevice, initData, false, busAddress);
            createFastSwitchOffInputUsedHighLow(passiveDevice, initData, true, busAddress);
            createInputConfig(inputList, initData, busAddress, passiveDevice, buildErrorList);
            createInputTesting(inputList, initData, busAddress, passiveDevice.Id);
            createInternalErrorSafetyOutDelay(passiveDevice, initData, busAddress, buildErrorList);
            // Any build error from the creators discards the partial list. From this point callers
            // receive either every block or null, never a subset.
            if (buildErrorList.Count > 0)
            {
                initData = null;
            }

        }

        /// <summary>
        /// Checks if the user input for the passive device sufficient to create valid initdata.
        /// </summary>
        /// <param name="passiveDevice">The device which should be check for valid user input.</param>
        /// <returns>TRUE if the input is valid otherwise false.</returns>
        public bool IsInitDataValid(iPassiveDevice passiveDevice)
        {
            // Validity is decided by running the full Generate with a fixed bus address of 1 and
            // discarding the blocks. The result is true only when Generate returns normally with
            // no build errors. The no-data case yields false because it adds one build error.
            var retVal = false;
            try
            {
                BuildErrorList errors;
                List<IInitDataBlock> lib;
                List<IModul> modules;
                // Every exception Generate can throw, including those for a null device, a foreign
                // id or incomplete data, ends in the empty catch below and leaves retVal false.
                Generate(passiveDevice, 1, out errors, out lib, out modules);
                if (errors == null || errors.Count == 0)
                {
                    retVal = true;
                }
            }
            catch (Exception)
            {
                //Alles schluckern, sind zwar possiblen gefängliche Ausnahmen, aber keine Ausnahme kann die grundleigende Funktionalität liefern, ob die Daten valide sind. Somit false und kein Problem.
            }
            return retVal;
        }

        /// <summary>
        /// Returns all user input relevant data items if any available. Otherwise an empty list.
        /// </summary>
        /// <param name="pDev">Device the user inputs should be returned for.</param>
        /// <returns>A list of all input user input data items or if no data exist an empty list.</returns>
        public iDataItem[] GetInitDataOfDevice(iPassiveDevice pDev)
        {
            // Collects the raw user data items in this order: encoder counters, fast switch off
            // elements, inputs, output couplings and the safety delay record. Encoders and inputs
            // use the ByBinding overload that takes the device; the others look up by table name
            // and index. pDev is not checked, so a null device throws as soon as its Project is
            // read.
            var dataList = new List<iDataItem>();
            dataList.AddRange(pDev.Project.GetCore.DeviceInitDataEncoderCounter.ByBinding(pDev));
            dataList.AddRange(pDev.Project.GetCore.DeviceInitDataFastSwitchOffElement.ByBinding(pDev.TableName, pDev.Index));
            dataList.AddRange(pDev.Project.GetCore.DeviceInitDataInput.ByBinding(pDev));
            dataList.AddRange(pDev.Project.GetCore.DeviceInitDataOutputCouplingElement.ByBinding(pDev.TableName, pDev.Index));
            // The delay is a single record rather than a list and may be absent, so it is appended
            // only when found.
            var safetyOutDelay = pDev.Project.GetCore.DeviceInitDataSafetyOutputDelay.ByBinding(pDev.TableName, pDev.Index);
            if (safetyOutDelay != null)
            {
                dataList.Add(safetyOutDelay);
            }
            return dataList.ToArray();
        }

        #endregion

        #region InternalMethods

        #region Create_Methods

        /// <summary>
        /// Creates the safety output delays. 
        /// </summary>
        /// <param name="passiveDevice">Device that contains the safety output delays.</param>
        /// <param name="initData">The list of initdata block.</param>
        /// <param name="busAddress">The busadress which should be set in the initdata block.</param>
        protected void createInternalErrorSafetyOutDelay(iPassiveDevice passiveDevice, List<IInitDataBlock> initData, int busAddress, BuildErrorList buildErrorList)
        {
            //Interne Fehler
            IInitDataBlock safetyOutDelayBlock = new InitDataBlock();
            // The block is prepared before the delays are checked, but it reaches initData only
            // after all four values pass. Invalid data leaves initData untouched.
            safetyOutDelayBlock.DeviceBusAddress = busAddress;
            safetyOutDelayBlock.DataID = InitDataId.InternalErrorSafetyOutDelay;

            // The record is used without a null check. This method therefore relies on Generate
            // having confirmed through offDelaysExist that the record exists; called directly on a
            // device without one, it throws a NullReferenceException.
            var safetyDelays = passiveDevice.Project.GetCore.DeviceInitDataSafetyOutputDelay.ByBinding(passiveDevice.TableName, passiveDevice.Index);
            // All four outputs share one test, so any number of invalid delays produces exactly
            // one build error. The tests expect a count of 1 both when output 1's minimum and when
            // output 2's maximum is violated.
            if (!safetyDelays.SafetyOutput1.IsValueValid || !safetyDelays.SafetyOutput2.IsValueValid || !safetyDelays.SafetyOutput3.IsValueValid || !safetyDelays.SafetyOutput4.IsValueValid)
            {
                buildErrorList.Add(new BuildError(passiveDevice.Id, "Cyvofen_Id_BuildError_InitDataGenerator_SafetyOutputOffDelayInvalid",
                    passiveDevice.TableName, passiveDevice.Index, passiveDevice.Project));
                return;
            }
            // The payload is four triples: the output number 1 to 4, then the delay as a UInt16 in
            // BitConverter byte order, 12 bytes in all. For example, with delays 321, 2, 9890 and
            // 86 on a little-endian machine, the first triple is 1, 0x41, 0x01, since 321 is
            // 0x0141.
            var dataList = new List<byte>();
            dataList.Add(1);
            dataList.AddRange(BitConverter.GetBytes((UInt16)safetyDelays.SafetyOutput1.Value));
            dataList.Add(2);
            dataList.AddRange(BitConverter.GetBytes((UInt16)safetyDelays.SafetyOutput2.Value));
            dataList.Add(3);
            dataList.AddRange(BitConverter.GetBytes((UInt16)safetyDelays.SafetyOutput3.Value));
            dataList.Add(4);
            dataList.AddRange(BitConverter.GetBytes((UInt16)safetyDelays.SafetyOutput4.Value));
            safetyOutDelayBlock.Data = dataList.ToArray();

            initData.Add(safetyOutDelayBlock);
        }

        /// <summary>
        /// Creates the input testing. 
        /// </summary>
        /// <param name="inputList">The inputs of the device.</param>
        /// <param name="initData">The list of initdata block.</param>
        /// <param name="busAddress">The busadress which should be set in the initdata block.</param>
        protected void createInputTesting(List<iInput> inputList, List<IInitDataBlock> initData, int busAddress, string id)
        {
            // For each external test mode, this block records which of the six A inputs and six B
            // inputs are tested with it, as one InputMask bit per input. Unlike the other
            // creators, it adds no build errors and always adds its block.
            IInitDataBlock inputTestingBlock = new InitDataBlock();
            inputTestingBlock.DeviceBusAddress = busAddress;
            inputTestingBlock.DataID = InitDataId.InputTesting;

            var testModeCount = 6;
            var inputNameA = id + "+Inputs+A+I";
            var inputNameB = id + "+Inputs+B+I";

            // Both arrays are indexed by the test mode cast to int. Slot 0 gathers inputs whose
            // mode casts to 0, and a mode value of 6 or more would throw IndexOutOfRangeException.
            byte[] dataA = new byte[testModeCount];
            byte[] dataB = new byte[testModeCount];
            byte[] inputMask = new byte[] { InputMask.Input1, InputMask.Input2, InputMask.Input3, InputMask.Input4, InputMask.Input5, InputMask.Input6 };

            foreach (var input in inputList)
            {
                var testModeIndex = (int)input.ExternalTestMode.Value;
                var inputIndexString = input.Id.Substring(input.Id.Length - 1);
                // The input number is the last character of the id parsed as a byte, so an id
                // ending in I3 gives 3 and the bit 0x04. The parse runs before the A/B prefix
                // test, so every entry in inputList must end in a digit from 1 to 6, or Parse or
                // the mask lookup throws.
                var inputIndex = byte.Parse(inputIndexString);

                if (input.Id.Substring(0, input.Id.Length - 1) == inputNameA)
                {
                    dataA[testModeIndex] = (byte)(inputMask[inputIndex - 1] | dataA[testModeIndex]);
                }
                else    //input B
                {
                    if (input.Id.Substring(0, input.Id.Length - 1) == inputNameB)
                    {
                        dataB[testModeIndex] = (byte)(inputMask[inputIndex - 1] | dataB[testModeIndex]);
                    }
                }
            }

            var returnList = new List<byte>();
            // Output starts at test mode 1, so slot 0 never appears. The result is five triples of
            // mode number, A byte and B byte, 15 bytes in all. With the fixture's first data set,
            // A2 on mode 1 gives 1, 2, 0; A3 with B1 and B2 on mode 2 gives 2, 4, 3; A6 with B3 to
            // B5 on mode 5 gives 5, 32, 28.
            for (int testMode = 1; testMode < dataA.Length; testMode++)
            {
                returnList.Add((byte)testMode);
                returnList.Add(dataA[testMode]);
                returnList.Add(dataB[testMode]);
            }

            inputTestingBlock.Data = returnList.ToArray();
            initData.Add(inputTestingBlock);
        }

        /// <summary>
        /// Creates the input configuration. 
        /// </summary>
        /// <param name="inputList">The inputs of the device.</param>
        /// <param name="initData">The list of initdata block.</param>
        /// <param name="busAddress">The busadress which should be set in the initdata block.</param>
        protected void createInputConfig(List<iInput> inputList, List<IInitDataBlock> initData, int busAddress, iPassiveDevice device, BuildErrorList buildErrorList)
        {
            // Builds two 30-byte blocks, A and B. Each holds six five-byte records, one per input
            // number: the number itself, the trigger mode, the voltage, the OnFilter value and the
            // OffFilter value. The record for input n starts at (n - 1) * 5, so input 3 fills
            // bytes 10 to 14. An input absent from the list leaves its record all zero.
            IInitDataBlock inputBlockA = new InitDataBlock();
            IInitDataBlock inputBlockB = new InitDataBlock();
            inputBlockA.DeviceBusAddress = busAddress;
            inputBlockB.DeviceBusAddress = busAddress;
            inputBlockA.DataID = InitDataId.InputConfigA;
            inputBlockB.DataID = InitDataId.InputConfigB;
            var inputCount = 6; //6 inputs!
            var userDataCount = 5; //5 input user data available!
            var inputNameA = device.Id + "+Inputs+A+I";
            var inputNameB = device.Id + "+Inputs+B+I";

            byte[] dataA = new byte[inputCount * userDataCount];
            byte[] dataB = new byte[inputCount * userDataCount];
            var valuesValid = true;

            foreach (var input in inputList)
            {
                // A filter outside its valid range adds one build error for that input and skips
                // it. The loop continues, so every bad input is reported; the tests expect two
                // errors when two inputs are out of range.
                if (!input.OnFilter.IsValueValid || !input.OffFilter.IsValueValid)
                {
                    buildErrorList.Add(new BuildError(device.Id, "Cyvofen_Id_BuildError_InitDataGenerator_InputFilterValueInvalid",
                        device.TableName, device.Index, device.Project));
                    valuesValid = false;
                    continue;
                }
                var inputIndexString = input.Id.Substring(input.Id.Length - 1);
                var inputIndex = byte.Parse(inputIndexString);
                var inputTriggerMode = (byte)input.TriggerMode.Value;
                var inputVoltage = (byte)input.InputVoltage.Value;
                // The local offFilter receives OnFilter.Value and onFilter receives
                // OffFilter.Value. They are written to bytes 3 and 4 in that order, so byte 3
                // holds the OnFilter value, as the tests expect. All four values are narrowed to a
                // byte by cast.
                var offFilter = (byte)input.OnFilter.Value;
                var onFilter = (byte)input.OffFilter.Value;
                if (input.Id.Substring(0, input.Id.Length - 1) == inputNameA)
                {
                    // The first byte of each record repeats the parsed input number rather than a
                    // zero-based index. The same parse rule as in createInputTesting applies: the
                    // id must end in a digit from 1 to 6.
                    dataA[(inputIndex - 1) * userDataCount] = inputIndex;
                    dataA[(inputIndex - 1) * userDataCount + 1] = inputTriggerMode;
                    dataA[(inputIndex - 1) * userDataCount + 2] = inputVoltage;
                    dataA[(inputIndex - 1) * userDataCount + 3] = offFilter;
                    dataA[(inputIndex - 1) * userDataCount + 4] = onFilter;
                }
                else    //input B
                {
                    if (input.Id.Substring(0, input.Id.Length - 1) == inputNameB)
                    {
                        dataB[(inputIndex - 1) * userDataCount] = inputIndex;
                        dataB[(inputIndex - 1) * userDataCount + 1] = inputTriggerMode;
                        dataB[(inputIndex - 1) * userDataCount + 2] = inputVoltage;
                        dataB[(inputIndex - 1) * userDataCount + 3] = offFilter;
                        dataB[(inputIndex - 1) * userDataCount + 4] = onFilter;
                    }
                }
            }
            // Blocks A and B are added together or not at all. One invalid filter on either side
            // drops both, and Generate then nulls the whole list anyway.
            if (valuesValid)
            {
                inputBlockA.Data = dataA;
                inputBlockB.Data = dataB;
                initData.Add(inputBlockA);
                initData.Add(inputBlockB);
            }
        }

        /// <summary>
        /// Creates the fast switch off used high/low inputs muting mask.
        /// </summary>
        /// <param name="passiveDevice">Passive device that contains the fast switch off mutings.</param>
        /// <param name="initData">The list of initdata block.</param>
        /// <param name="busAddress">The busadress which should be set in the initdata block.</param>
        protected void createFastSwitchOffInputUsedHighLow(iPassiveDevice passiveDevice, List<IInitDataBlock> initData, bool onlyHighStateInputs, int busAddress)
        {
            // Builds one 12-byte block of four triples, one per safety output: the output number,
            // an A byte and a B byte. With onlyHighStateInputs false, a bit marks an input in
            // either normal state; with true, only inputs whose normal condition is high. Bits
            // 0x01 to 0x20 are inputs 1 to 6. Bits 0x40 and 0x80 come from output coupling through
            // getUsedOutputs.
            IInitDataBlock fastSwitchOffMutesBlock = new InitDataBlock();
            fastSwitchOffMutesBlock.DeviceBusAddress = busAddress;
            if (onlyHighStateInputs)
            {
                fastSwitchOffMutesBlock.DataID = InitDataId.FastSwitchOffInputExpectedValue;
            }
            else
            {
                fastSwitchOffMutesBlock.DataID = InitDataId.FastSwitchOffInputUsedMask;
            }
            // Four slots per side, one per safety output. Index so in the loop below is the output
            // number minus one.
            var fastSwitchOffCount = 4;
            byte[] usedInA = new byte[fastSwitchOffCount];      //jede abschaltung eigener eintrag.
            byte[] usedInB = new byte[fastSwitchOffCount];      //jede abschaltung eigener eintrag.

            //verarbeite alle userdaten.
            var fastSwitchOffList = passiveDevice.Project.GetCore.DeviceInitDataFastSwitchOffElement.ByBinding(passiveDevice.TableName, passiveDevice.Index);
            // Every element contributes to each safety output it flags, and masks are ORed, so
            // each output's byte is the union over all elements. For example, an element that
            // flags SafetyOutput1 with Input1A high and Input3A low sets usedInA[0] to 0x05 in the
            // used pass and to 0x01 in the high-only pass.
            foreach (var fastSwitchOff in fastSwitchOffList)
            {
                var outputValues = new bool[] { fastSwitchOff.SafetyOutput1.Value, fastSwitchOff.SafetyOutput2.Value, fastSwitchOff.SafetyOutput3.Value, fastSwitchOff.SafetyOutput4.Value };
                for (int so = 0; so < outputValues.Length; so++)
                {
                    if (outputValues[so])
                    {
                        // The mode arrays and the mask array must keep the same order, Input1
                        // through Input6. Position input in one is paired with the bit at the same
                        // position in the other.
                        var inputUsageA = new[] { fastSwitchOff.Input1A.Mode, fastSwitchOff.Input2A.Mode, fastSwitchOff.Input3A.Mode, fastSwitchOff.Input4A.Mode, fastSwitchOff.Input5A.Mode, fastSwitchOff.Input6A.Mode };
                        var inputUsageB = new[] { fastSwitchOff.Input1B.Mode, fastSwitchOff.Input2B.Mode, fastSwitchOff.Input3B.Mode, fastSwitchOff.Input4B.Mode, fastSwitchOff.Input5B.Mode, fastSwitchOff.Input6B.Mode };
                        var inputMask = new[] { InputMask.Input1, InputMask.Input2, InputMask.Input3, InputMask.Input4, InputMask.Input5, InputMask.Input6 };
                        for (int input = 0; input < inputUsageA.Length; input++)
                        {
                            var test = false;
                            // Only the comparison depends on the flag. Inputs set to any mode
                            // other than NormalCondition_High or NormalCondition_Low never set a
                            // bit in either pass.
                            if (onlyHighStateInputs)
                            {
                                test = inputUsageA[input] == eFS_InputUsage.NormalCondition_High;
                            }
                            else
                            {
                                test = inputUsageA[input] == eFS_InputUsage.NormalCondition_High || inputUsageA[input] == eFS_InputUsage.NormalCondition_Low;
                            }
                            usedInA[so] = test ? (byte)(usedInA[so] | inputMask[input]) : usedInA[so]; //abschaltung welche eingänge in A zu verwenden sind
                            test = false;
                            if (onlyHighStateInputs)
                            {
                                test = inputUsageB[input] == eFS_InputUsage.NormalCondition_High;
                            }
                            else
                            {
                                test = inputUsageB[input] == eFS_InputUsage.NormalCondition_High || inputUsageB[input] == eFS_InputUsage.NormalCondition_Low;
                            }
                            usedInB[so] = test ? (byte)(usedInB[so] | inputMask[input]) : usedInB[so]; //abschaltung welche eingänge in B zu verwenden sind
                        }
                    }
                }
            }
            // Coupling bits are collected the same way in both passes, so the expected-value block
            // carries the same 0x40 and 0x80 bits as the used-mask block. The arrays start zeroed
            // because getUsedOutputs only ORs into them.
            byte[] usedOutA = new byte[4];
            byte[] usedOutB = new byte[4];
            getUsedOutputs(passiveDevice, usedOutA, usedOutB);

            var returnList = new List<byte>();
            // Output numbers are written 1-based. With no fast switch off elements and no
            // couplings, the block is 1, 0, 0, 2, 0, 0, 3, 0, 0, 4, 0, 0, as the fixture's second
            // scenario expects.
            for (int i = 0; i < fastSwitchOffCount; i++)
            {
                returnList.Add((byte)(i + 1));
                returnList.Add((byte)(usedInA[i] | usedOutA[i]));
                returnList.Add((byte)(usedInB[i] | usedOutB[i]));
            }

            fastSwitchOffMutesBlock.Data = returnList.ToArray();
            initData.Add(fastSwitchOffMutesBlock);
        }

        /// <summary>
        /// For each coupling element and each safety output it flags, this sets a bit for the
        /// element's master output. Masters 0 and 1 set 0x40 and 0x80 in the A byte, and masters 2
        /// and 3 set 0x40 and 0x80 in the B byte. The caller supplies both four-entry arrays.
        /// </summary>
        protected static void getUsedOutputs(iPassiveDevice passiveDevice, byte[] usedOutputA, byte[] usedOutputB)
        {
            //trifft ein Masterausgang zu.
            var outputCouplingList = passiveDevice.Project.GetCore.DeviceInitDataOutputCouplingElement.ByBinding(passiveDevice.TableName, passiveDevice.Index);
            foreach (var outputCoupling in outputCouplingList)
            {
                // The array is indexed directly by the master output number. The two ternaries
                // below evaluate that index only when their range test holds, so a master value
                // outside 0 to 3 changes nothing and does not throw.
                byte[] usedOutAB = new byte[] { 0x40, 0x80, 0x40, 0x80 };
                var outputValues = new bool[] { outputCoupling.SafetyOutput1.Value, outputCoupling.SafetyOutput2.Value, outputCoupling.SafetyOutput3.Value, outputCoupling.SafetyOutput4.Value };
                for (int so = 0; so < outputValues.Length; so++)
                {
                    if (outputValues[so])
                    {
                        var master = (int)outputCoupling.MasterOutput.Value;
                        usedOutputA[so] = (master == 0 || master == 1) ? (byte)(usedOutputA[so] | usedOutAB[master]) : usedOutputA[so];
                        usedOutputB[so] = (master == 2 || master == 3) ? (byte)(usedOutputB[so] | usedOutAB[master]) : usedOutputB[so];
                    }
                }
            }
        }

        /// <summary>
        /// Creates the fast switch off fast switch off input muting mask. 
        /// </summary>
        /// <param name="passiveDevice">Device that contains the fast switch off informations.</param>
        /// <param name="initData">The list of initdata block.</param>
        /// <param name="busAddress">The busadress which should be set in the initdata block.</param>
        protected void createFastSwitchOffInputMuteMask(iPassiveDevice passiveDevice, List<IInitDataBlock> initData, int busAddress)
        {
            // Builds an 18-byte block of six triples: a deactivation number from 1 to 6, then an A
            // mask and a B mask built from DeactivationMask values. Each mask has one bit cleared
            // for each input the selecting element uses in either normal state.
            IInitDataBlock fastSwitchOffMutesBlock = new InitDataBlock();
            fastSwitchOffMutesBlock.DeviceBusAddress = busAddress;
            fastSwitchOffMutesBlock.DataID = InitDataId.FastSwitchOffInputMuteMask;

            var fastSwitchOffList = passiveDevice.Project.GetCore.DeviceInitDataFastSwitchOffElement.ByBinding(passiveDevice.TableName, passiveDevice.Index);

            // All six triples are written first with 0xff. Deactivation numbers that no element
            // selects therefore still appear with nothing cleared, and the user data loop only
            // overwrites the two mask bytes of a triple.
            var testModeCount = 6;
            var dataList = new List<byte>();
            //Fülle alle Test Modi fix auf default einfügen.
            for (byte i = 0; i < testModeCount; i++)
            {
                dataList.Add((byte)(i + 1));
                dataList.Add(0xff);
                dataList.Add(0xff);
            }

            //verarbeite alle userdaten.
            foreach (var fastSwitchOff in fastSwitchOffList)
            {
                // Elements set to NoDeactivation are skipped. For the others, the numeric value of
                // Deactivation chooses which triple is overwritten.
                if (fastSwitchOff.Deactivation != eFS_Deactivation.NoDeactivation)
                {
                    var deactivation = (int)fastSwitchOff.Deactivation;
                    byte[] inputMaskA = new byte[testModeCount];
                    // A used input, high or low, maps to its clearing mask, and an unused input
                    // maps to 0xff, which leaves the AND below unchanged.
                    inputMaskA[0] = fastSwitchOff.Input1A.Mode == eFS_InputUsage.NormalCondition_High || fastSwitchOff.Input1A.Mode == eFS_InputUsage.NormalCondition_Low ? (byte)DeactivationMask.Input1 : (byte)DeactivationMask.NoDeactivation;
                    inputMaskA[1] = fastSwitchOff.Input2A.Mode == eFS_InputUsage.NormalCondition_High || fastSwitchOff.Input2A.Mode == eFS_InputUsage.NormalCondition_Low ? (byte)DeactivationMask.Input2 : (byte)DeactivationMask.NoDeactivation;
                    inputMaskA[2] = fastSwitchOff.Input3A.Mode == eFS_InputUsage.NormalCondition_High || fastSwitchOff.Input3A.Mode == eFS_InputUsage.NormalCondition_Low ? (byte)DeactivationMask.Input3 : (byte)DeactivationMask.NoDeactivation;
                    inputMaskA[3] = fastSwitchOff.Input4A.Mode == eFS_InputUsage.NormalCondition_High || fastSwitchOff.Input4A.Mode == eFS_InputUsage.NormalCondition_Low ? (byte)DeactivationMask.Input4 : (byte)DeactivationMask.NoDeactivation;
                    inputMaskA[4] = fastSwitchOff.Input5A.Mode == eFS_InputUsage.NormalCondition_High || fastSwitchOff.Input5A.Mode == eFS_InputUsage.NormalCondition_Low ? (byte)DeactivationMask.Input5 : (byte)DeactivationMask.NoDeactivation;
                    inputMaskA[5] = fastSwitchOff.Input6A.Mode == eFS_InputUsage.NormalCondition_High || fastSwitchOff.Input6A.Mode == eFS_InputUsage.NormalCondition_Low ? (byte)DeactivationMask.Input6 : (byte)DeactivationMask.NoDeactivation;

                    byte[] inputMaskB = new byte[testModeCount];
                    inputMaskB[0] = fastSwitchOff.Input1B.Mode == eFS_InputUsage.NormalCondition_High || fastSwitchOff.Input1B.Mode == eFS_InputUsage.NormalCondition_Low ? (byte)DeactivationMask.Input1 : (byte)DeactivationMask.NoDeactivation;
                    inputMaskB[1] = fastSwitchOff.Input2B.Mode == eFS_InputUsage.NormalCondition_High || fastSwitchOff.Input2B.Mode == eFS_InputUsage.NormalCondition_Low ? (byte)DeactivationMask.Input2 : (byte)DeactivationMask.NoDeactivation;
                    inputMaskB[2] = fastSwitchOff.Input3B.Mode == eFS_InputUsage.NormalCondition_High || fastSwitchOff.Input3B.Mode == eFS_InputUsage.NormalCondition_Low ? (byte)DeactivationMask.Input3 : (byte)DeactivationMask.NoDeactivation;
                    inputMaskB[3] = fastSwitchOff.Input4B.Mode == eFS_InputUsage.NormalCondition_High || fastSwitchOff.Input4B.Mode == eFS_InputUsage.NormalCondition_Low ? (byte)DeactivationMask.Input4 : (byte)DeactivationMask.NoDeactivation;
                    inputMaskB[4] = fastSwitchOff.Input5B.Mode == eFS_InputUsage.NormalCondition_High || fastSwitchOff.Input5B.Mode == eFS_InputUsage.NormalCondition_Low ? (byte)DeactivationMask.Input5 : (byte)DeactivationMask.NoDeactivation;
                    inputMaskB[5] = fastSwitchOff.Input6B.Mode == eFS_InputUsage.NormalCondition_High || fastSwitchOff.Input6B.Mode == eFS_InputUsage.NormalCondition_Low ? (byte)DeactivationMask.Input6 : (byte)DeactivationMask.NoDeactivation;

                    // ANDing the six entries clears one bit per used input. For example, inputs 1
                    // and 4 used on side A give 0xfe & 0xf7 = 0xf6.
                    byte maskA = (byte)DeactivationMask.NoDeactivation;
                    byte maskB = (byte)DeactivationMask.NoDeactivation;
                    for (int i = 0; i < testModeCount; i++)
                    {
                        maskA &= inputMaskA[i];
                        maskB &= inputMaskB[i];
                    }
                    // The triple for deactivation d starts at (d - 1) * 3, so d = 4 writes bytes
                    // 10 and 11. A value that would point past the 18 bytes is dropped by the
                    // bounds test. A later element with the same deactivation replaces the masks
                    // of an earlier one instead of combining with them.
                    int index = (deactivation - 1) * 3;
                    if (index + 2 < dataList.Count)
                    {
                        dataList[index + 1] = maskA;
                        dataList[index + 2] = maskB;
                    }
                }
            }
            fastSwitchOffMutesBlock.Data = dataList.ToArray();
            initData.Add(fastSwitchOffMutesBlock);
        }

        /// <summary>
        /// Creates the device unique identification no. 
        /// </summary>
        /// <param name="passiveDevice">Device for which the block should generate.</param>
        /// <param name="initData">List where the initdatablock should put into.</param>
        /// <param name="busAddress">The busadress which should be set in the initdatablock.</param>
        protected void createDeviceUidBlock(iPassiveDevice passiveDevice, List<IInitDataBlock> initData, int busAddress)
        {
            // The device's base object must implement IBaseDevice, or this cast throws
            // InvalidCastException. Its UsbActions supply the unique id. This block has no
            // validation and is added whenever Generate gets this far.
            var bD = (IBaseDevice)passiveDevice.GetBase();
            IInitDataBlock deviceUid = new InitDataBlock();
            deviceUid.DeviceBusAddress = busAddress;
            deviceUid.DataID = InitDataId.DeviceUid;
            // The payload is the BitConverter bytes of the id: four bytes for the uint declared by
            // the fixture's USB stub, in machine byte order.
            byte[] deviceUicBytes = BitConverter.GetBytes(bD.UsbActions.DeviceUniqueId);
            deviceUid.Data = deviceUicBytes;
            initData.Add(deviceUid);
        }

        /// <summary>
        /// Creates the encoder block.
        /// </summary>
        /// <param name="passiveDevice">Device for which the block should generate.</param>
        /// <param name="initData">List where the initdatablock should put into.</param>
        /// <param name="busAddress">The busadress which should be set in the initdatablock.</param>
        protected void createEncodersBlocks(iPassiveDevice passiveDevice, List<IInitDataBlock> initData, int busAddress, BuildErrorList buildErrorList)
        {
            // Creates one block per encoder counter found. Each counter's three numeric values are
            // checked separately, and each invalid one adds its own build error, so two counters
            // can contribute up to six errors. The tests expect three when three values across
            // both counters are broken.
            var counterList = passiveDevice.Project.GetCore.DeviceInitDataEncoderCounter.ByBinding(passiveDevice.TableName, passiveDevice.Index);
            foreach (var counterElement in counterList)
            {
                IInitDataBlock counterBlock = new InitDataBlock();
                counterBlock.DeviceBusAddress = busAddress;
                var counterNameA = passiveDevice.Id + "+Inputs+A+EncoderCounter";
                var counterNameB = passiveDevice.Id + "+Inputs+B+EncoderCounter";
                // The DataID is chosen by exact id: the device id plus +Inputs+A+EncoderCounter
                // gives EncoderConfigA, and +Inputs+B+EncoderCounter gives EncoderConfigB. A
                // counter matching neither keeps the DataID a new InitDataBlock starts with, and
                // still gets a block if its values are valid.
                if (counterElement.Id == counterNameA)
                {
                    counterBlock.DataID = InitDataId.EncoderConfigA;
                }
                else    //input B
                {
                    if (counterElement.Id == counterNameB)
                    {
                        counterBlock.DataID = InitDataId.EncoderConfigB;
                    }
                }

                var valuesValid = true;

                // All three checks run even after one fails, so each bad value gets its own error;
                // valuesValid only controls whether this counter's block is built.
                if (!counterElement.Resolution.IsValueValid)
                {
                    buildErrorList.Add(new BuildError(passiveDevice.Id, "Cyvofen_Id_BuildError_InitDataGenerator_EncoderResolutionInvalid",
                        passiveDevice.TableName, passiveDevice.Index, passiveDevice.Project));
                    valuesValid = false;
                }
                if (!counterElement.MaximumSpeed.IsValueValid)
                {
                    buildErrorList.Add(new BuildError(passiveDevice.Id, "Cyvofen_Id_BuildError_InitDataGenerator_EncoderMaxSpeedInvalid",
                        passiveDevice.TableName, passiveDevice.Index, passiveDevice.Project));
                    valuesValid = false;
                }
                if (!counterElement.StandstillSpeed.IsValueValid)
                {
                    buildErrorList.Add(new BuildError(passiveDevice.Id, "Cyvofen_Id_BuildError_InitDataGenerator_EncoderStandStillSpeedInvalid",
                        passiveDevice.TableName, passiveDevice.Index, passiveDevice.Project));
                    valuesValid = false;
                }

                if (valuesValid)
                {
                    // Convert.ToUInt16 throws OverflowException for values outside 0 to 65535
                    // instead of wrapping. Such a value surfaces as an exception from Generate,
                    // not as a build error.
                    var resolution = BitConverter.GetBytes(Convert.ToUInt16(counterElement.Resolution.Value));
                    var maxSpeed = BitConverter.GetBytes(Convert.ToUInt16(counterElement.MaximumSpeed.Value));
                    var standstillSpeed = BitConverter.GetBytes(Convert.ToUInt16(counterElement.StandstillSpeed.Value));
                    var mode = (byte)counterElement.CurrentMode;
                    var countDir = (byte)counterElement.CountingDirection.Value;
                    var moveType = (byte)counterElement.MovementType.Value;

                    // The payload is 9 bytes: mode, counting direction, resolution (2 bytes),
                    // standstill speed (2), maximum speed (2) and movement type. Standstill speed
                    // comes before maximum speed, and the tests check that order. Mode is read
                    // from the CurrentMode property rather than from a binding item like the
                    // others.
                    var dataList = new List<byte>();
                    dataList.Add(mode);
                    dataList.Add(countDir);
                    dataList.AddRange(resolution);
                    dataList.AddRange(standstillSpeed);
                    dataList.AddRange(maxSpeed);
                    dataList.Add(moveType);
                    counterBlock.Data = dataList.ToArray();
                    initData.Add(counterBlock);
                }
            }
        }

        #endregion

        #region Exists_Methods

        /// <summary>
        /// Checks if the user type inputs exist.
        /// </summary>
        /// <param name="passiveDevice">Device which contains the user data.</param>
        protected bool inputsExist(iPassiveDevice passiveDevice, List<iInput> inputList)
        {
            if (inputList.Count == 0)
            {
                inputList.AddRange(passiveDevice.Project.GetCore.DeviceInitDataInput.ByBinding(passiveDevice.TableName, passiveDevice.Index));
            }
            if (inputList != null && inputList.Count > 0)
            {
                var inputNameA = passiveDevice.Id + "+Inputs+A+I";
                var inputNameB = passiveDevice.Id + "+Inputs+B+I";
                int foundA = 0;
                int foundB = 0;
                foreach (var input in inputList)
                {
                    // Substring(0, Length - 1) throws for an empty id, so every input returned by
                    // ByBinding must have an id of at least one character.
                    if (input.Id.Substring(0, input.Id.Length - 1) == inputNameA)//input A
                    {
                        foundA++;
                    }
                    else
                    {
                        if (input.Id.Substring(0, input.Id.Length - 1) == inputNameB) //input B
                        {
                            foundB++;
                        }
                    }
                }
                // The tests remove one input from either side and expect error 5 from Generate.
                // List positions 2 and 9 in the reversed list that populateInputs builds hold B4
                // and A3.
                if (foundA == 6 && foundB == 6)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks if the user type encoders exists.
        /// </summary>
        /// <param name="passiveDevice">Device which contains the user data.</param>
        protected bool encodersExist(iPassiveDevice passiveDevice)
        {
            // True only when the list contains a counter with the exact A id and one with the
            // exact B id. Extra or duplicate counters do not change the result, and a null or
            // empty list gives false.
            var counterList = passiveDevice.Project.GetCore.DeviceInitDataEncoderCounter.ByBinding(passiveDevice.TableName, passiveDevice.Index);
            if (counterList != null && counterList.Count > 0)
            {
                var counterNameA = passiveDevice.Id + "+Inputs+A+EncoderCounter";
                var counterNameB = passiveDevice.Id + "+Inputs+B+EncoderCounter";
                bool encoderA = false;
                bool encoderB = false;
                foreach (var counterElement in counterList)
                {
                    if (counterElement.Id == counterNameA)
                    {
                        encoderA = true;
                    }
                    if (counterElement.Id == counterNameB)
                    {
                        encoderB = true;
                    }
                }
                // Both flags must be set; either counter alone, as in the tests that remove
                // position 0 or 1, leads Generate to throw error 4.
                if (encoderA)
                {
                    if (encoderB)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Checks if the user type safety out signal delays exists.
        /// </summary>
        /// <param name="passiveDevice">Device which contains the user data.</param>
        protected bool offDelaysExist(iPassiveDevice passiveDevice)
        {
            // Only the presence of the single delay record is checked here. Its four values are
            // validated later in createInternalErrorSafetyOutDelay.
            var safetyOutputOffDelay = passiveDevice.Project.GetCore.DeviceInitDataSafetyOutputDelay.ByBinding(passiveDevice.TableName, passiveDevice.Index);
            if (safetyOutputOffDelay != null)
            {
                return true;
            }
            return false;
        }

        #endregion

        #endregion

        #region Inner

        /// <summary>
        /// Class for generating testdata for device type 0 tests.
        /// </summary>
        public class InitDataDeviceType0_TestDataGeneration
        {
            /// <summary>
            /// Returns the normal type0 device stub template.
            /// </summary>
            /// <param name="id">Id of the device.</param>
            /// <param name="index">Index of the device.</param>
            /// <param name="busAdress">Busadress of the device.</param>
            /// <returns>The normal type0 device stub template containing the passed data.</returns>
            public static InitDataPassiveDeviceStubTemplate GeneratePassiveDeviceType0StubTemplate(string id, int index, int busAdress, uint deviceUid)
            {
                // IDGDeviceType0_TestClass has no access modifier and is therefore private to the
                // generator class. This public static wrapper lets other code obtain a device stub
                // filled with the fixture's second data set.
                var type0 = new IDGDeviceType0_TestClass();
                return type0.GeneratePassiveDeviceType0StubTemplate(id, index, busAdress, deviceUid);
            }

            /// <summary>
            /// Stub for testing only.
            /// </summary>
            public class InitDataPassiveDeviceStubTemplate : iPassiveDevice
            {
                /// <summary>
                /// The stub owns a fresh project stub and fourteen ports: six inputs and one
                /// encoder counter per side, each with Owner set back to this device. Id, Project,
                /// TableName, Index, DeviceNr, Ports and GetBase work; the rest throw
                /// NotImplementedException. Every member the generator reads is among the working
                /// ones.
                /// </summary>
                public InitDataPassiveDeviceStubTemplate(string id)
                {
                    Ports = new List<iPassivePort>();
                    Id = id;
                    Project = new Projects.ProjectStubTemplate();
                    TableName = Projects.Data.Passive.PassiveDevice.Table_Name;
                    // Port ids append -AI1 to -AI6 and -AEncoderCounter, then the B equivalents,
                    // to the device id. The generator itself looks up inputs and counters through
                    // the project, not through these ports.
                    Ports.Add(new InitDataPassivePortStubTemplate(id + "-AI1") { Owner = this });
                    Ports.Add(new InitDataPassivePortStubTemplate(id + "-AI2") { Owner = this });
                    Ports.Add(new InitDataPassivePortStubTemplate(id + "-AI3") { Owner = this });
                    Ports.Add(new InitDataPassivePortStubTemplate(id + "-AI4") { Owner = this });
                    Ports.Add(new InitDataPassivePortStubTemplate(id + "-AI5") { Owner = this });
                    Ports.Add(new InitDataPassivePortStubTemplate(id + "-AI6") { Owner = this });
                    Ports.Add(new InitDataPassivePortStubTemplate(id + "-AEncoderCounter") { Owner = this });
                    Ports.Add(new InitDataPassivePortStubTemplate(id + "-BI1") { Owner = this });
                    Ports.Add(new InitDataPassivePortStubTemplate(id + "-BI2") { Owner = this });
                    Ports.Add(new InitDataPassivePortStubTemplate(id + "-BI3") { Owner = this });
                    Ports.Add(new InitDataPassivePortStubTemplate(id + "-BI4") { Owner = this });
                    Ports.Add(new InitDataPassivePortStubTemplate(id + "-BI5") { Owner = this });
                    Ports.Add(new InitDataPassivePortStubTemplate(id + "-BI6") { Owner = this });
                    Ports.Add(new InitDataPassivePortStubTemplate(id + "-BEncoderCounter") { Owner = this });
                }
                /// <summary>
                /// The generator does not read DeviceNr. The fixture stores a bus number in it,
                /// while Generate takes the bus address as a separate argument.
                /// </summary>
                public int DeviceNr { get; set; }
                public List<iPassivePort> Ports { get; set; }
                #region iPassiveDevice Members

                public List<iPassiveText> Texts
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                #region iId_Item Members

                public string Id { get; set; }

                #endregion

                #region iStatusItem Members

                /// <summary>
                /// The field-targeted attribute applies to the compiler-generated delegate field
                /// behind the event, so handlers are kept out of binary serialization of the stub.
                /// </summary>
                [field: NonSerialized]
                public event Action<object> EventStatusChanged;

                public iStatus Status
                {
                    get { throw new NotImplementedException(); }
                }

                public void handler_StatusItem_StatusChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region iUpdateTrigger Members

                public IUpdateResult UpdateHelperPre_All()
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPre_This()
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
                {
                    throw new NotImplementedException();
                }

                public void GetHelper()
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region iDataItem Members

                public Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore Project { get; set; }

                public bool AutoUpdate
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items
                {
                    get { throw new NotImplementedException(); }
                }

                public string TableName { get; set; }

                public int Index { get; set; }

                public bool ToDelete
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                public bool Equals(iDataItem Item)
                {
                    throw new NotImplementedException();
                }

                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region IBaseIdObjectContentHelper Members

                /// <summary>
                /// The test helpers set this to a base device stub whose UsbActions provide the
                /// unique id that createDeviceUidBlock reads through GetBase.
                /// </summary>
                public IBaseIdObject _BaseObject;

                public virtual IBaseIdObject GetBase()
                {
                    return _BaseObject;
                }

                public void RefreshPorts()
                {
                    throw new NotImplementedException();
                }

                #endregion
            }

            /// <summary>
            /// Stub for testing only.
            /// </summary>
            public class InitDataPassivePortStubTemplate : iPassivePort
            {
                //Für _basePort kann keine vernünftige Stubklasse gebaut werden, für so ein Szenarium müsste man schon den ganzen System hochfahren.
                // Es wird ein InitDataBasePortStubTemplate verwendet, welche einfach bordmittel zur verfügung stellt.
                public iBasePort _basePort;

                /// <summary>
                /// Each port builds its own base port stub with the same id, which GetBase returns.
                /// All other iPassivePort members throw.
                /// </summary>
                public InitDataPassivePortStubTemplate(string id)
                {
                    Id = id;
                    _basePort = new InitDataBasePortStubTemplate(id);
                }
                #region iPassivePort Members

                public iId_Item Owner { get; set; }

                public List<iPassiveText> Texts
                {
                    get { throw new NotImplementedException(); }
                }

                public iPassiveText FindText(string id)
                {
                    throw new NotImplementedException();
                }

                public List<iActivePort> ActivePorts
                {
                    get { throw new NotImplementedException(); }
                }

                public bool Enable
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                public bool IsMultipleActiveAllowed
                {
                    get { throw new NotImplementedException(); }
                }

                public string Name
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                public string NameExtension
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                public string Unit
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                public double Factor
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                public string BaseObjectId
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                #region iId_Item Members

                public string Id { get; set; }

                #endregion

                #region iStatusItem Members

                [field: NonSerialized]
                public event Action<object> EventStatusChanged;

                public iStatus Status
                {
                    get { throw new NotImplementedException(); }
                }

                public void handler_StatusItem_StatusChanged(object sender)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region iUpdateTrigger Members

                public IUpdateResult UpdateHelperPre_All()
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPre_This()
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
                {
                    throw new NotImplementedException();
                }

                public void GetHelper()
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region iDataItem Members

                public Cyvofen.Core.Interfaces.ProjectInterfaces.IProjectCore Project
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                public bool AutoUpdate
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items
                {
                    get { throw new NotImplementedException(); }
                }

                public string TableName
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                public int Index
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                public bool ToDelete
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }

                public bool Equals(iDataItem Item)
                {
                    throw new NotImplementedException();
                }

                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region IBaseIdObjectContentHelper Members

                /// <summary>
                /// Returns the base port stub made in the constructor, never null for a port built
                /// through that constructor.
                /// </summary>
                public virtual IBaseIdObject GetBase()
                {
                    return _basePort;
                }

                #endregion

                #region iPassivePort Members

                /// <summary>
                /// Event called when the bind table name property changes.
                /// </summary>
                public event Action<object> Event_BindTableNameChanged;

                /// <summary>
                /// Gets or sets the index.
                /// </summary>
                /// <value>The index.</value>
                public int BindIndex
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }
                /// <summary>
                /// Gets or sets the name of the bind table.
                /// </summary>
                /// <value>The name of the bind table.</value>
                public string BindTableName
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                #endregion

                #region IBaseBindPort Members

                /// <summary>
                /// Event called when the bindIndex changes.
                /// </summary>
                public event Action<object> Event_BindIndexChanged;

                /// <summary>
                /// If true the port changes only the status if the attributes index and table name describes the owning device item.
                /// Otherwise the status of this port is changed everytime. 
                /// True is set as default.
                /// </summary>
                /// <value>Set to true if the passive port should change the status only when a data item is changed whith the tablename and index attribute as this owners attributes.
                /// Set false if the passive port should change the status every time a dataitem is changed.</value>
                public bool ChangeOnlyOwnStatus
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }
                #endregion
            }


            /// <summary>
            /// Stub for testing only.
            /// </summary>
            public class InitDataBasePortStubTemplate : iBasePort
            {
                /// <summary>
                /// Only Id is usable on this stub. It receives the id of the passive port that
                /// creates it.
                /// </summary>
                public InitDataBasePortStubTemplate(string basePortId)
                {
                    Id = basePortId;
                }

                #region iBasePort Members

                public string Category
                {
                    get { throw new NotImplementedException(); }
                }

                public bool Enable
                {
                    get { throw new NotImplementedException(); }
                }

                public bool Multiple_Active
                {
                    get { throw new NotImplementedException(); }
                }

                public iBaseConnector[] Connectors
                {
                    get { throw new NotImplementedException(); }
                }

                public iBaseText[] Texts
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Graphic.GridRect Bounds
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Graphic.GridSize Size
                {
                    get { throw new NotImplementedException(); }
                }

                public Cyvofen.Core.Interfaces.Enums.BasePortImages Images
                {
                    get { throw new NotImplementedException(); }
                }

                public iBaseImage Icon
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                #region IBaseEditIdObject Members

                public string Id { get; set; }

                public IBaseIdObject Owner
                {
                    get { throw new NotImplementedException(); }
                }

                public IBaseIdObject Find(string Id)
                {
                    throw new NotImplementedException();
                }

                public bool Visible
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion
            }

        }

        /// <summary>
        /// Klasse for tests and calculating initdata of the device type 0.
        /// </summary>
        [TestFixture]
        [RequiresSTA]
        class IDGDeviceType0_TestClass
        {
            #region Variablen
            /// <summary>
            /// The fixture keeps the project stub's typed getter objects in fields so that init can
            /// clear their backing lists and the tests can reach those lists directly. NUnit's
            /// RequiresSTA runs the fixture on a single-threaded apartment thread.
            /// </summary>
            Projects.Get.ProjectGetDeviceInitDataInputStubTemplate _DeviceInitDataInput;
            Projects.Get.ProjectGetDeviceInitDataEncoderCounterStubTemplate _DeviceInitDataEncoderCounter;
            Projects.Get.ProjectGetDeviceInitDataFastSwitchOffElementStubTemplate _DeviceInitDataFastSwitchOffElement;
            Projects.Get.ProjectGetDeviceInitDataOutputCouplingElementStubTemplate _DeviceInitDataOutputCouplingElement;
            Projects.Get.ProjectGetDeviceInitDataSafetyOutputDelayStubTemplate _DeviceInitDataSafetyOutput;
            Projects.ProjectStubTemplate _Prj;
            Projects.Get.ProjectGet_StubTemplate _Get;
            InitDataDeviceType0_TestDataGeneration.InitDataPassiveDeviceStubTemplate _PassiveDevice;


            //Für alle InputTests gleich halten, davon gehen die anderen Tests aus.
            eIN_TriggerMode[] _InputTriggerModeSet1 = new eIN_TriggerMode[] { eIN_TriggerMode.NotActive, eIN_TriggerMode.RisingEdge, eIN_TriggerMode.FallingEdge, eIN_TriggerMode.RisingEdge, eIN_TriggerMode.NotActive, eIN_TriggerMode.FallingEdge, eIN_TriggerMode.RisingEdge, eIN_TriggerMode.RisingEdge, eIN_TriggerMode.FallingEdge, eIN_TriggerMode.FallingEdge, eIN_TriggerMode.FallingEdge, eIN_TriggerMode.NotActive };
            /// <summary>
            /// Input data sets hold twelve entries each. Positions 0 to 5 are inputs A1 to A6 and
            /// positions 6 to 11 are B1 to B6, matching the order of names built in populateInputs.
            /// </summary>
            eIN_TriggerMode[] _InputTriggerModeSet2 = new eIN_TriggerMode[] { eIN_TriggerMode.RisingEdge, eIN_TriggerMode.NotActive, eIN_TriggerMode.FallingEdge, eIN_TriggerMode.FallingEdge, eIN_TriggerMode.FallingEdge, eIN_TriggerMode.NotActive, eIN_TriggerMode.NotActive, eIN_TriggerMode.FallingEdge, eIN_TriggerMode.FallingEdge, eIN_TriggerMode.RisingEdge, eIN_TriggerMode.NotActive, eIN_TriggerMode.FallingEdge };
            eIN_Voltage[] _InputVoltageSet1 = new eIN_Voltage[] { eIN_Voltage.Digital_5V, eIN_Voltage.Digital_24V, eIN_Voltage.Digital_5V, eIN_Voltage.Digital_24V, eIN_Voltage.Digital_5V, eIN_Voltage.Digital_5V, eIN_Voltage.Digital_24V, eIN_Voltage.Digital_5V, eIN_Voltage.Digital_24V, eIN_Voltage.Digital_24V, eIN_Voltage.Digital_24V, eIN_Voltage.Digital_24V };
            eIN_Voltage[] _InputVoltageSet2 = new eIN_Voltage[] { eIN_Voltage.Digital_24V, eIN_Voltage.Digital_5V, eIN_Voltage.Digital_24V, eIN_Voltage.Digital_24V, eIN_Voltage.Digital_24V, eIN_Voltage.Digital_5V, eIN_Voltage.Digital_5V, eIN_Voltage.Digital_24V, eIN_Voltage.Digital_24V, eIN_Voltage.Digital_24V, eIN_Voltage.Digital_5V, eIN_Voltage.Digital_5V };
            eIN_ExternalTestMode[] _InputTestModeSet1 = new eIN_ExternalTestMode[] { eIN_ExternalTestMode.ExternalTestNotActive, eIN_ExternalTestMode.TestWithOutput1, eIN_ExternalTestMode.TestWithOutput2, eIN_ExternalTestMode.TestWithOutput3, eIN_ExternalTestMode.TestWithOutput4, eIN_ExternalTestMode.TestWithOutput5, eIN_ExternalTestMode.TestWithOutput2, eIN_ExternalTestMode.TestWithOutput2, eIN_ExternalTestMode.TestWithOutput5, eIN_ExternalTestMode.TestWithOutput5, eIN_ExternalTestMode.TestWithOutput5, eIN_ExternalTestMode.ExternalTestNotActive };
            eIN_ExternalTestMode[] _InputTestModeSet2 = new eIN_ExternalTestMode[] { eIN_ExternalTestMode.TestWithOutput1, eIN_ExternalTestMode.TestWithOutput2, eIN_ExternalTestMode.TestWithOutput5, eIN_ExternalTestMode.TestWithOutput5, eIN_ExternalTestMode.TestWithOutput5, eIN_ExternalTestMode.ExternalTestNotActive, eIN_ExternalTestMode.ExternalTestNotActive, eIN_ExternalTestMode.ExternalTestNotActive, eIN_ExternalTestMode.TestWithOutput2, eIN_ExternalTestMode.TestWithOutput3, eIN_ExternalTestMode.TestWithOutput3, eIN_ExternalTestMode.TestWithOutput1 };
            /// <summary>
            /// The tests pass these arrays both as values and as limits to populateInputs, so by
            /// default each filter's limits equal its value. The negative tests copy an array and
            /// shift one entry by 1 to push a limit past the value.
            /// </summary>
            Byte[] _InputFilterValuesSet1 = new Byte[] { 2, 6, 120, 45, 3, 9, 19, 44, 21, 1, 90, 32 };
            Byte[] _InputFilterValuesSet2 = new Byte[] { 22, 4, 32, 67, 55, 49, 134, 2, 3, 56, 125, 2 };
            //Eigene Counter settings exklusiv, liefern nur zwei werte da nur zwei counter.
            eEC_CountingDirection[] _CounterDirectionSet1 = new eEC_CountingDirection[] { eEC_CountingDirection.Normal, eEC_CountingDirection.Inverse };
            /// <summary>
            /// Counter arrays have two entries: index 0 for the A counter and index 1 for the B
            /// counter, in the order populateEncoders names them.
            /// </summary>
            eEC_CountingDirection[] _CounterDirectionSet2 = new eEC_CountingDirection[] { eEC_CountingDirection.Inverse, eEC_CountingDirection.Normal };
            eEC_Mode[] _CounterModeSet1 = new eEC_Mode[] { eEC_Mode.Cyvofen_Id_EncoderCounter_CounterInput3, eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB_In1_In2 };
            eEC_Mode[] _CounterModeSet2 = new eEC_Mode[] { eEC_Mode.Cyvofen_Id_EncoderCounter_EncoderAB0_In1_In2_In3, eEC_Mode.Cyvofen_Id_EncoderCounter_NotActive };
            eEC_MovementType[] _CounterMovementTypeSet1 = new eEC_MovementType[] { eEC_MovementType.Linear, eEC_MovementType.Rotary };
            eEC_MovementType[] _CounterMovementTypeSet2 = new eEC_MovementType[] { eEC_MovementType.Linear, eEC_MovementType.Rotary };
            ushort[] _CounterResolutionSet1 = new ushort[] { 1234, 5343 };
            ushort[] _CounterResolutionSet2 = new ushort[] { 2, 14789 };
            ushort[] _CounterMaxSpeedSet1 = new ushort[] { 2345, 212 };
            ushort[] _CounterMaxSpeedSet2 = new ushort[] { 12, 7655 };
            ushort[] _CounterStandstillSpeedSet1 = new ushort[] { 3, 90 };
            ushort[] _CounterStandstillSpeedSet2 = new ushort[] { 2, 1 };
            //Eigene OutputOffDelay, push tests
            ushort[] _OutputOffDelaySet1 = new ushort[] { 123, 4333, 23, 1 };
            /// <summary>
            /// Off delays for safety outputs 1 to 4, in the order createInternalErrorSafetyOutDelay
            /// writes them.
            /// </summary>
            ushort[] _OutputOffDelaySet2 = new ushort[] { 321, 2, 9890, 86 };
            //Eigene Output coupling settings!
            eOC_MasterOutputs[] _OutputCouplingMaster = new eOC_MasterOutputs[] { eOC_MasterOutputs.Master_Safety_Output_4, eOC_MasterOutputs.Master_Safety_Output_1, eOC_MasterOutputs.Master_Safety_Output_2, eOC_MasterOutputs.Master_Safety_Output_3 };
            /// <summary>
            /// Entry i of each SafetyOut array belongs to coupling element i, whose master is
            /// _OutputCouplingMaster[i]. A true entry makes getUsedOutputs set that master's bit
            /// for the output.
            /// </summary>
            Boolean[] _OutputCouplingSafetyOut1 = new Boolean[] { true, true, false, false };
            Boolean[] _OutputCouplingSafetyOut2 = new Boolean[] { true, false, true, false };
            Boolean[] _OutputCouplingSafetyOut3 = new Boolean[] { true, false, false, true };
            Boolean[] _OutputCouplingSafetyOut4 = new Boolean[] { false, false, true, true };
            //Eigenes FastSwichOff Settings
            eFS_Deactivation[] _FastSwitchOffDeactivation = new eFS_Deactivation[] { eFS_Deactivation.NoDeactivation, eFS_Deactivation.Deactivation_In4, eFS_Deactivation.Deactivation_In1 };
            /// <summary>
            /// Entry i of each fast switch off array belongs to element i, whose deactivation is
            /// _FastSwitchOffDeactivation[i]. Element 0 uses NoDeactivation, so it affects the used
            /// and expected-value blocks but not the mute mask.
            /// </summary>
            Boolean[] _FastSwitchOffSafetyOut1 = new Boolean[] { true, true, false };
            Boolean[] _FastSwitchOffSafetyOut2 = new Boolean[] { true, false, true };
            Boolean[] _FastSwitchOffSafetyOut3 = new Boolean[] { true, false, false };
            Boolean[] _FastSwitchOffSafetyOut4 = new Boolean[] { false, false, true };
            eFS_InputUsage[] _FastSwitchOffInputUsage1A = new eFS_InputUsage[] { eFS_InputUsage.NormalCondition_High, eFS_InputUsage.NotUsed, eFS_InputUsage.NotUsed };
            eFS_InputUsage[] _FastSwitchOffInputUsage1B = new eFS_InputUsage[] { eFS_InputUsage.NotUsed, eFS_InputUsage.NotUsed, eFS_InputUsage.NormalCondition_Low };
            eFS_InputUsage[] _FastSwitchOffInputUsage2A = new eFS_InputUsage[] { eFS_InputUsage.NormalCondition_Low, eFS_InputUsage.NormalCondition_Low, eFS_InputUsage.NormalCondition_Low };
            eFS_InputUsage[] _FastSwitchOffInputUsage2B = new eFS_InputUsage[] { eFS_InputUsage.NormalCondition_Low, eFS_InputUsage.NotUsed, eFS_InputUsage.NotUsed };
            eFS_InputUsage[] _FastSwitchOffInputUsage3A = new eFS_InputUsage[] { eFS_InputUsage.NormalCondition_High, eFS_InputUsage.NotUsed, eFS_InputUsage.NotUsed };
            eFS_InputUsage[] _FastSwitchOffInputUsage3B = new eFS_InputUsage[] { eFS_InputUsage.NormalCondition_Low, eFS_InputUsage.NormalCondition_Low, eFS_InputUsage.NormalCondition_Low };
            eFS_InputUsage[] _FastSwitchOffInputUsage4A = new eFS_InputUsage[] { eFS_InputUsage.NotUsed, eFS_InputUsage.NotUsed, eFS_InputUsage.NormalCondition_Low };
            eFS_InputUsage[] _FastSwitchOffInputUsage4B = new eFS_InputUsage[] { eFS_InputUsage.NotUsed, eFS_InputUsage.NormalCondition_High, eFS_InputUsage.NotUsed };
            eFS_InputUsage[] _FastSwitchOffInputUsage5A = new eFS_InputUsage[] { eFS_InputUsage.NotUsed, eFS_InputUsage.NormalCondition_High, eFS_InputUsage.NotUsed };
            eFS_InputUsage[] _FastSwitchOffInputUsage5B = new eFS_InputUsage[] { eFS_InputUsage.NotUsed, eFS_InputUsage.NormalCondition_Low, eFS_InputUsage.NotUsed };
            eFS_InputUsage[] _FastSwitchOffInputUsage6A = new eFS_InputUsage[] { eFS_InputUsage.NormalCondition_Low, eFS_InputUsage.NotUsed, eFS_InputUsage.NotUsed };
            eFS_InputUsage[] _FastSwitchOffInputUsage6B = new eFS_InputUsage[] { eFS_InputUsage.NormalCondition_High, eFS_InputUsage.NotUsed, eFS_InputUsage.NotUsed };
            #endregion

            /// <summary>
            /// Resets the fixture to a device with the basic standard slave id, bus number 2 and
            /// the given unique id. It clears all five user data lists of the project stub, so a
            /// following Generate sees no user data until the populate helpers add some.
            /// </summary>
            private void init(uint deviceUid)
            {
                _PassiveDevice = new InitDataDeviceType0_TestDataGeneration.InitDataPassiveDeviceStubTemplate("Cyvofen_Id_Dev_0_Fmsc_StandardSlave_Basic");
                _PassiveDevice._BaseObject = new BaseObjects.BaseDeviceStubTemplate();
                var usb = new UsbActionsStub();
                usb.DeviceUniqueId = deviceUid;
                ((BaseObjects.BaseDeviceStubTemplate)_PassiveDevice._BaseObject).UsbActions = usb;
                // The populate helpers copy this Index and the stub's TableName into each item's
                // BindIndex and BindTableName.
                _PassiveDevice.Index = 12; //userdaten ohne index
                _PassiveDevice.DeviceNr = 2; //busadress
                _Prj = (Projects.ProjectStubTemplate)_PassiveDevice.Project;
                _Get = (Projects.Get.ProjectGet_StubTemplate)_Prj._Get;
                _DeviceInitDataInput = (Projects.Get.ProjectGetDeviceInitDataInputStubTemplate)_Get._DeviceInitDataInput;
                _DeviceInitDataInput._InputsList.Clear();
                _DeviceInitDataEncoderCounter = (Projects.Get.ProjectGetDeviceInitDataEncoderCounterStubTemplate)_Get._DeviceInitDataEncoderCounter;
                _DeviceInitDataEncoderCounter._InputsList.Clear();
                _DeviceInitDataFastSwitchOffElement = (Projects.Get.ProjectGetDeviceInitDataFastSwitchOffElementStubTemplate)_Get._DeviceInitDataFastSwitchOffElement;
                _DeviceInitDataFastSwitchOffElement._FastSwitchOffElementsList.Clear();
                _DeviceInitDataOutputCouplingElement = (Projects.Get.ProjectGetDeviceInitDataOutputCouplingElementStubTemplate)_Get._DeviceInitDataOutputCouplingElement;
                _DeviceInitDataOutputCouplingElement._OutputCouplingElementsList.Clear();
                _DeviceInitDataSafetyOutput = (Projects.Get.ProjectGetDeviceInitDataSafetyOutputDelayStubTemplate)_Get._DeviceInitDataSafetyOutputDelay;
                _DeviceInitDataSafetyOutput._SafetyOutputDelayList.Clear();
            }

            /// <summary>
            /// Builds a complete device stub on its own project stub, filled with the second data
            /// set for every kind of user data. This is the same combination the main test expects
            /// to generate without errors.
            /// </summary>
            public InitDataDeviceType0_TestDataGeneration.InitDataPassiveDeviceStubTemplate GeneratePassiveDeviceType0StubTemplate(string id, int index, int busAdress, uint deviceUid)
            {
                var pasDev = new InitDataDeviceType0_TestDataGeneration.InitDataPassiveDeviceStubTemplate(id);
                pasDev._BaseObject = new BaseObjects.BaseDeviceStubTemplate();
                var usb = new UsbActionsStub();
                usb.DeviceUniqueId = deviceUid;
                ((BaseObjects.BaseDeviceStubTemplate)pasDev._BaseObject).UsbActions = usb;
                pasDev.Index = index;
                pasDev.DeviceNr = busAdress;

                populateInputs(pasDev, _InputTestModeSet2, _InputTriggerModeSet2, _InputVoltageSet2, _InputFilterValuesSet2, _InputFilterValuesSet2, _InputFilterValuesSet2, _InputFilterValuesSet1, _InputFilterValuesSet1, _InputFilterValuesSet1);
                populateEncoders(pasDev, _CounterDirectionSet2, _CounterModeSet2, _CounterMovementTypeSet2, _CounterResolutionSet2, _CounterMaxSpeedSet2, _CounterStandstillSpeedSet2);
                populateFastSwitchOff(pasDev);
                populateOutputCoupling(pasDev);
                populateOffDelay(pasDev, _OutputOffDelaySet2);
                return pasDev;
            }

            #region Hilfsmethoden

            /// <summary>
            /// Replaces the input list with twelve InputStubTemplate items, named from the device
            /// id plus +Inputs+A+I1 through +Inputs+B+I6. Entry i of each array feeds input i.
            /// OnFilter takes its value and limits from the three on-filter arrays. OffFilter takes
            /// both its value and its Min from offFilterValue and its Max from offFilterMax.
            /// </summary>
            private void populateInputs(iPassiveDevice passiveDevice, eIN_ExternalTestMode[] inputTestModeSet, eIN_TriggerMode[] inputTriggerMode, eIN_Voltage[] inputVoltage, Byte[] onFilterValue, Byte[] onFilterMin, Byte[] onFilterMax, Byte[] offFilterValue, Byte[] offFilterMin, Byte[] offFilterMax)
            {
                var prj = (Projects.ProjectStubTemplate)passiveDevice.Project;
                var get = (Projects.Get.ProjectGet_StubTemplate)prj._Get;
                var deviceInitDataInput = (Projects.Get.ProjectGetDeviceInitDataInputStubTemplate)get._DeviceInitDataInput;
                deviceInitDataInput._InputsList.Clear();
                string[] inputNames = new string[] { ((iId_Item)passiveDevice).Id + "+Inputs+A+I1", ((iId_Item)passiveDevice).Id + "+Inputs+A+I2",
                                                     ((iId_Item)passiveDevice).Id + "+Inputs+A+I3", ((iId_Item)passiveDevice).Id + "+Inputs+A+I4",
                                                     ((iId_Item)passiveDevice).Id + "+Inputs+A+I5", ((iId_Item)passiveDevice).Id + "+Inputs+A+I6",
                                                     ((iId_Item)passiveDevice).Id + "+Inputs+B+I1", ((iId_Item)passiveDevice).Id + "+Inputs+B+I2",
                                                     ((iId_Item)passiveDevice).Id + "+Inputs+B+I3", ((iId_Item)passiveDevice).Id + "+Inputs+B+I4", 
                                                     ((iId_Item)passiveDevice).Id + "+Inputs+B+I5", ((iId_Item)passiveDevice).Id + "+Inputs+B+I6" };
                // Inputs are added last to first, so list position 0 holds B6 and position 11
                // holds A1. The generator finds inputs by id, so order does not change its output,
                // but RemoveAt in the tests counts positions in this reversed order.
                for (int i = 11; i >= 0; i--)
                {
                    InputStubTemplate input = new InputStubTemplate { Id = inputNames[i], BindIndex = passiveDevice.Index, BindTableName = passiveDevice.TableName,
                                                                      ExternalTestMode = new TwoWayBindingEnumItem<eIN_ExternalTestMode>(new DataItemElement("", inputTestModeSet[i])),
                                                                      TriggerMode = new TwoWayBindingEnumItem<eIN_TriggerMode>(new DataItemElement("", inputTriggerMode[i])),
                                                                      InputVoltage = new TwoWayBindingEnumItem<eIN_Voltage>(new DataItemElement("", inputVoltage[i])),
                                                                      OnFilter = new TwoWayBindingMinMaxItem(new DataItemElementVerificationValue("", Convert.ToInt32(onFilterValue[i]))) { Min = Convert.ToInt32(onFilterMin[i]), Max= Convert.ToInt32(onFilterMax[i])},
                                                                      OffFilter = new TwoWayBindingMinMaxItem(new DataItemElementVerificationValue("", Convert.ToInt32(offFilterValue[i]))) { Min = Convert.ToInt32(offFilterValue[i]), Max = Convert.ToInt32(offFilterMax[i])} };
                    deviceInitDataInput._InputsList.Add(input);
                }
            }

            /// <summary>
            /// Replaces the counter list with an A and a B counter whose limits equal their values.
            /// It returns the live list, so a test can change limits and call Generate again
            /// without repopulating.
            /// </summary>
            private List<iEncoderCounter> populateEncoders(iPassiveDevice passiveDevice, eEC_CountingDirection[] counterDirection, eEC_Mode[] mode, eEC_MovementType[] movementType, ushort[] resolution, ushort[] maxSpeed, ushort[] standstillSpeed)
            {
                var prj = (Projects.ProjectStubTemplate)passiveDevice.Project;
                var get = (Projects.Get.ProjectGet_StubTemplate)prj._Get;
                var deviceInitDataEncoderCounter = (Projects.Get.ProjectGetDeviceInitDataEncoderCounterStubTemplate)get._DeviceInitDataEncoderCounter;
                deviceInitDataEncoderCounter._InputsList.Clear();
                string[] encoderNames = new string[] { ((iId_Item)passiveDevice).Id + "+Inputs+A+EncoderCounter", ((iId_Item)passiveDevice).Id + "+Inputs+B+EncoderCounter" };
                for (int i = 0; i < 2; i++)
                {
                    // encStub receives the mode through its constructor because the generator
                    // reads CurrentMode, which this subclass overrides.
                    encStub counter = new encStub(mode[i]){ Id = encoderNames[i], BindIndex = passiveDevice.Index, BindTableName = passiveDevice.TableName,
                                                            MovementType = new TwoWayBindingEnumItem<eEC_MovementType>(new DataItemElement("", movementType[i])), 
                                                            CountingDirection = new TwoWayBindingEnumItem<eEC_CountingDirection>(new DataItemElement("", counterDirection[i])), 
                                                            Resolution = new TwoWayBindingMinMaxItem(new DataItemElementVerificationValue("", Convert.ToInt32(resolution[i]))){ Min = Convert.ToInt32(resolution[i]), Max = Convert.ToInt32(resolution[i])}, 
                                                            MaximumSpeed = new TwoWayBindingMinMaxItem(new DataItemElementVerificationValue("", Convert.ToInt32(maxSpeed[i]))){ Min = Convert.ToInt32(maxSpeed[i]), Max = Convert.ToInt32(maxSpeed[i])}, 
                                                            StandstillSpeed = new TwoWayBindingMinMaxItem(new DataItemElementVerificationValue("", Convert.ToInt32(standstillSpeed[i]))){ Min = Convert.ToInt32(standstillSpeed[i]), Max = Convert.ToInt32(standstillSpeed[i])} };
                    deviceInitDataEncoderCounter._InputsList.Add(counter);
                }
                return deviceInitDataEncoderCounter._InputsList;
            }

            /// <summary>
            /// Only DeviceUniqueId is implemented; createDeviceUidBlock reads nothing else from it.
            /// </summary>
            private class UsbActionsStub : IBaseUsbActions
            {
                public bool CanEditDeviceNr
                {
                    get { throw new NotImplementedException(); }
                }

                public bool CanEraseUserArea
                {
                    get { throw new NotImplementedException(); }
                }

                public bool CanLiveDebugStream
                {
                    get { throw new NotImplementedException(); }
                }

                public bool CanOpenProject
                {
                    get { throw new NotImplementedException(); }
                }

                public bool CanReadErrorLog
                {
                    get { throw new NotImplementedException(); }
                }

                public bool CanReadHistoryLog
                {
                    get { throw new NotImplementedException(); }
                }

                public bool CanSaveProject
                {
                    get { throw new NotImplementedException(); }
                }

                public uint DeviceUniqueId { get; set; }
            }

            /// <summary>
            /// Overrides CurrentMode to return the mode given to the constructor, letting each
            /// counter in a test carry its own mode.
            /// </summary>
            private class encStub : UserInput.Inputs.EncoderCounterStubTemplate
            {
                public encStub(eEC_Mode mode)
                {
                    this.ownMode = mode;
                }
                private eEC_Mode ownMode;
                public override eEC_Mode CurrentMode
                {
                    get
                    {
                        return this.ownMode;
                    }
                }
            }

            /// <summary>
            /// Replaces the delay list with one record whose four outputs have limits equal to
            /// their values. It returns the record so a test can move a limit and regenerate.
            /// </summary>
            private IOutputOffDelayInternalError populateOffDelay(iPassiveDevice passiveDevice, ushort[] delays)
            {
                var prj = (Projects.ProjectStubTemplate)passiveDevice.Project;
                var get = (Projects.Get.ProjectGet_StubTemplate)prj._Get;
                var deviceInitDataSafetyOutputDelay = (Projects.Get.ProjectGetDeviceInitDataSafetyOutputDelayStubTemplate)get._DeviceInitDataSafetyOutputDelay;
                deviceInitDataSafetyOutputDelay._SafetyOutputDelayList.Clear();
                OutputOffDelayInternalErrorStubTemplate delay = new OutputOffDelayInternalErrorStubTemplate
                {
                    Index = 12, Id = passiveDevice.Id + DeviceType0_Config.Id_Extensions.OutputOffDelayInternalError, BindIndex = passiveDevice.Index, 
                    BindTableName = passiveDevice.TableName, SafetyOutput1 = new TwoWayBindingMinMaxItem(new DataItemElementVerificationValue("", Convert.ToInt32(delays[0]))){ Min = Convert.ToInt32(delays[0]), Max = Convert.ToInt32(delays[0])}, 
                    SafetyOutput2 = new TwoWayBindingMinMaxItem(new DataItemElementVerificationValue("", Convert.ToInt32(delays[1]))){ Min = Convert.ToInt32(delays[1]), Max = Convert.ToInt32(delays[1])}, 
                    SafetyOutput3 = new TwoWayBindingMinMaxItem(new DataItemElementVerificationValue("", Convert.ToInt32(delays[2]))){ Min = Convert.ToInt32(delays[2]), Max = Convert.ToInt32(delays[2])}, 
                    SafetyOutput4 = new TwoWayBindingMinMaxItem(new DataItemElementVerificationValue("", Convert.ToInt32(delays[3]))){ Min = Convert.ToInt32(delays[3]), Max = Convert.ToInt32(delays[3])}
                };
                deviceInitDataSafetyOutputDelay._SafetyOutputDelayList.Add(delay);
                return delay;
            }

            //Fills the data base with normal out coupling element items
            private void populateOutputCoupling(iPassiveDevice passiveDevice)
            {
                var prj = (Projects.ProjectStubTemplate)passiveDevice.Project;
                var get = (Projects.Get.ProjectGet_StubTemplate)prj._Get;
                var deviceinitDataOutputCouplingElement = (Projects.Get.ProjectGetDeviceInitDataOutputCouplingElementStubTemplate)get._DeviceInitDataOutputCouplingElement;
                deviceinitDataOutputCouplingElement._OutputCouplingElementsList.Clear();
                // Adds one coupling element per entry of _OutputCouplingMaster, four in all. All
                // four share one id and differ only in their master and SafetyOut columns.
                for (int i = 0; i < _OutputCouplingMaster.Count(); i++)
                {
                    OutputCouplingElementStubTemplate outCoup = new OutputCouplingElementStubTemplate
                    {
                        Index = 12, Id = passiveDevice.Id + DeviceType0_Config.Id_Extensions.OutputCouplingControl + OutputCouplingControl.Id_Extensions.OutputCouplingElement, BindIndex = passiveDevice.Index, 
                        BindTableName = passiveDevice.TableName, MasterOutput = new TwoWayBindingEnumItem<eOC_MasterOutputs>(new DataItemElement("", _OutputCouplingMaster[i])), SafetyOutput1 = new TwoWayBindingItem<Boolean>(new DataItemElement("", _OutputCouplingSafetyOut1[i])), 
                        SafetyOutput2 = new TwoWayBindingItem<Boolean>(new DataItemElement("", _OutputCouplingSafetyOut2[i])), SafetyOutput3 = new TwoWayBindingItem<Boolean>(new DataItemElement("", _OutputCouplingSafetyOut3[i])), SafetyOutput4 = new TwoWayBindingItem<Boolean>(new DataItemElement("", _OutputCouplingSafetyOut4[i]))
                    };
                    deviceinitDataOutputCouplingElement._OutputCouplingElementsList.Add(outCoup);
                }
            }

            //Fills the data base with normal fast switch off element items
            private void populateFastSwitchOff(iPassiveDevice passiveDevice)
            {
                var prj = (Projects.ProjectStubTemplate)passiveDevice.Project;
                var get = (Projects.Get.ProjectGet_StubTemplate)prj._Get;
                var deviceinitDataFastSwitchOffElement = (Projects.Get.ProjectGetDeviceInitDataFastSwitchOffElementStubTemplate)get._DeviceInitDataFastSwitchOffElement;
                deviceinitDataFastSwitchOffElement._FastSwitchOffElementsList.Clear();
                string fastSwitchOffControlId = passiveDevice.Id + DeviceType0_Config.Id_Extensions.FastSwitchOffControl + FastSwitchOffControl.Id_Extensions.FastSwitchOffElement;
                // Adds three fast switch off elements that share one id. Only their Deactivation
                // and column values differ.
                for (int i = 0; i < _FastSwitchOffDeactivation.Count(); i++)
                {
                    FastSwitchOffElementStubTemplate fSwitch = new FastSwitchOffElementStubTemplate
                    {
                        Index = 12, Id = fastSwitchOffControlId, BindIndex = passiveDevice.Index, BindTableName = passiveDevice.TableName, Deactivation = _FastSwitchOffDeactivation[i],
                        SafetyOutput1 = new TwoWayBindingItem<bool>(new DataItemElement("", _FastSwitchOffSafetyOut1[i])),
                        SafetyOutput2 = new TwoWayBindingItem<bool>(new DataItemElement("", _FastSwitchOffSafetyOut2[i])),
                        SafetyOutput3 = new TwoWayBindingItem<bool>(new DataItemElement("", _FastSwitchOffSafetyOut3[i])),
                        SafetyOutput4 = new TwoWayBindingItem<bool>(new DataItemElement("", _FastSwitchOffSafetyOut4[i])),
                        Input1A = new FastSwitchOffInput_VM(fastSwitchOffControlId + FastSwitchOffElement_VM.Id_Extensions.I1a, new DataItemElementVerificationValue("", _FastSwitchOffInputUsage1A[i])),
                        Input2A = new FastSwitchOffInput_VM(fastSwitchOffControlId + FastSwitchOffElement_VM.Id_Extensions.I2a, new DataItemElementVerificationValue("", _FastSwitchOffInputUsage2A[i])),
                        Input3A = new FastSwitchOffInput_VM(fastSwitchOffControlId + FastSwitchOffElement_VM.Id_Extensions.I3a, new DataItemElementVerificationValue("", _FastSwitchOffInputUsage3A[i])),
                        Input4A = new FastSwitchOffInput_VM(fastSwitchOffControlId + FastSwitchOffElement_VM.Id_Extensions.I4a, new DataItemElementVerificationValue("", _FastSwitchOffInputUsage4A[i])),
                        Input5A = new FastSwitchOffInput_VM(fastSwitchOffControlId + FastSwitchOffElement_VM.Id_Extensions.I5a, new DataItemElementVerificationValue("", _FastSwitchOffInputUsage5A[i])),
                        Input6A = new FastSwitchOffInput_VM(fastSwitchOffControlId + FastSwitchOffElement_VM.Id_Extensions.I6a, new DataItemElementVerificationValue("", _FastSwitchOffInputUsage6A[i])),
                        Input1B = new FastSwitchOffInput_VM(fastSwitchOffControlId + FastSwitchOffElement_VM.Id_Extensions.I1b, new DataItemElementVerificationValue("", _FastSwitchOffInputUsage1B[i])),
                        Input2B = new FastSwitchOffInput_VM(fastSwitchOffControlId + FastSwitchOffElement_VM.Id_Extensions.I2b, new DataItemElementVerificationValue("", _FastSwitchOffInputUsage2B[i])),
                        Input3B = new FastSwitchOffInput_VM(fastSwitchOffControlId + FastSwitchOffElement_VM.Id_Extensions.I3b, new DataItemElementVerificationValue("", _FastSwitchOffInputUsage3B[i])),
                        Input4B = new FastSwitchOffInput_VM(fastSwitchOffControlId + FastSwitchOffElement_VM.Id_Extensions.I4b, new DataItemElementVerificationValue("", _FastSwitchOffInputUsage4B[i])),
                        Input5B = new FastSwitchOffInput_VM(fastSwitchOffControlId + FastSwitchOffElement_VM.Id_Extensions.I5b, new DataItemElementVerificationValue("", _FastSwitchOffInputUsage5B[i])),
                        Input6B = new FastSwitchOffInput_VM(fastSwitchOffControlId + FastSwitchOffElement_VM.Id_Extensions.I6b, new DataItemElementVerificationValue("", _FastSwitchOffInputUsage6B[i])) 
                    };
                    deviceinitDataFastSwitchOffElement._FastSwitchOffElementsList.Add(fSwitch);
                }
            }

            #endregion

            /// <summary>
            /// Test the initdata generation.
            /// </summary>
            [Test]
            public void Generate_Test()
            {
                Cyvofen.Core.Message.Messages.Global = new Cyvofen.Core.Message.MessagesStub("dummy");
                var idd = new InitDataGeneratorDeviceType0();
                List<IInitDataBlock> initData = null;
                BuildErrorList errors;
                List<IModul> modules;

                try  //Passing an invalid device.
                {
                    // Null device must give error id 1. If Generate returned normally, the
                    // Assert.Fail exception would be caught below and fail the IsInstanceOf check,
                    // so the test still fails. Every try block in this test works the same way.
                    idd.Generate(null, 0, out errors, out initData, out modules);
                    Assert.Fail("Exception erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(Core.Errorhandling.FE_ErrorException), ex, "FE_ErrorException erwartet");
                    Assert.AreEqual(((Core.Errorhandling.FE_ErrorException)ex).error.ClassID, 128u, "Falsche Klassen Id");
                    Assert.AreEqual(((Core.Errorhandling.FE_ErrorException)ex).error.MethodID, 1, "Falsche Methoden Id");
                    Assert.AreEqual(((Core.Errorhandling.FE_ErrorException)ex).error.ErrorID, 1, "Falsche Fehler Id");
                }
                init(0);
                idd = new InitDataGeneratorDeviceType0();
                // Replacing the id with one not in IdsToLower makes Generate throw error id 2.
                _PassiveDevice.Id = "Falsche_Id";
                try     // passing a invalid device type.
                {
                    idd.Generate(_PassiveDevice, 0, out errors, out initData, out modules);
                    Assert.Fail("Exception erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(Core.Errorhandling.FE_ErrorException), ex, "FE_ErrorException erwartet");
                    Assert.AreEqual(((Core.Errorhandling.FE_ErrorException)ex).error.ClassID, 128u, "Falsche Klassen Id");
                    Assert.AreEqual(((Core.Errorhandling.FE_ErrorException)ex).error.MethodID, 1, "Falsche Methoden Id");
                    Assert.AreEqual(((Core.Errorhandling.FE_ErrorException)ex).error.ErrorID, 2, "Falsche Fehler Id");
                }
                Assert.AreEqual((int)idd.DeviceType, 0, "HardwareId liefert den falschen Wert");
                List<IInitDataBlock> initBlockList = null;  //hiermit it das Testen einfacher!
                #region prüfungen ob userdaten gefüllt sind
                init(0);
                populateInputs(_PassiveDevice, _InputTestModeSet2, _InputTriggerModeSet2, _InputVoltageSet2, _InputFilterValuesSet2, _InputFilterValuesSet2, _InputFilterValuesSet2, _InputFilterValuesSet1, _InputFilterValuesSet1, _InputFilterValuesSet1);
                populateEncoders(_PassiveDevice, _CounterDirectionSet2, _CounterModeSet2, _CounterMovementTypeSet2, _CounterResolutionSet2, _CounterMaxSpeedSet2, _CounterStandstillSpeedSet2);
                populateOutputCoupling(_PassiveDevice);
                populateFastSwitchOff(_PassiveDevice);
                //hier fehlt off delay!
                try  //Generiere mit halben Daten
                {
                    idd = new InitDataGeneratorDeviceType0();
                    // Everything except the delay record is present, so Generate throws error id 3
                    // before reaching the encoder or input checks.
                    idd.Generate(_PassiveDevice, 0, out errors, out initBlockList, out modules);
                    Assert.Fail("Cyvofen Exception erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(Core.Errorhandling.FE_ErrorException), ex, "FE_ErrorException erwartet");
                    Assert.AreEqual(((Core.Errorhandling.FE_ErrorException)ex).error.ClassID, 128u, "Falsche Klassen Id");
                    Assert.AreEqual(((Core.Errorhandling.FE_ErrorException)ex).error.MethodID, 1, "Falsche Methoden Id");
                    Assert.AreEqual(((Core.Errorhandling.FE_ErrorException)ex).error.ErrorID, 3, "Falsche Fehler Id");
                }
                init(0);
                populateInputs(_PassiveDevice, _InputTestModeSet2, _InputTriggerModeSet2, _InputVoltageSet2, _InputFilterValuesSet2, _InputFilterValuesSet2, _InputFilterValuesSet2, _InputFilterValuesSet1, _InputFilterValuesSet1, _InputFilterValuesSet1);
                populateOffDelay(_PassiveDevice, _OutputOffDelaySet2);
                populateOutputCoupling(_PassiveDevice);
                populateFastSwitchOff(_PassiveDevice);
                try  //Generiere mit halben Daten
                {
                    idd = new InitDataGeneratorDeviceType0();
                    // Delay, inputs, coupling and fast switch off are present but no encoders, so
                    // error id 4 is expected.
                    idd.Generate(_PassiveDevice, 0, out errors, out initBlockList, out modules);
                    Assert.Fail("Cyvofen Exception erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(Core.Errorhandling.FE_ErrorException), ex, "FE_ErrorException erwartet");
                    Assert.AreEqual(((Core.Errorhandling.FE_ErrorException)ex).error.ClassID, 128u, "Falsche Klassen Id");
                    Assert.AreEqual(((Core.Errorhandling.FE_ErrorException)ex).error.MethodID, 1, "Falsche Methoden Id");
                    Assert.AreEqual(((Core.Errorhandling.FE_ErrorException)ex).error.ErrorID, 4, "Falsche Fehler Id");
                }
                populateEncoders(_PassiveDevice, _CounterDirectionSet2, _CounterModeSet2, _CounterMovementTypeSet2, _CounterResolutionSet2, _CounterMaxSpeedSet2, _CounterStandstillSpeedSet2);
                var prj = (Projects.ProjectStubTemplate)_PassiveDevice.Project;
                var get = (Projects.Get.ProjectGet_StubTemplate)prj._Get;
                var deviceInitDataEncoderCounter = (Projects.Get.ProjectGetDeviceInitDataEncoderCounterStubTemplate)get._DeviceInitDataEncoderCounter;
                // Encoders are restored, then position 0 (the A counter) is removed. With only B
                // left, error 4 is expected again. The next scenario repopulates and removes
                // position 1, the B counter.
                deviceInitDataEncoderCounter._InputsList.RemoveAt(0);
                try  //Generiere mit halben Daten
                {
                    idd = new InitDataGeneratorDeviceType0();
                    idd.Generate(_PassiveDevice, 0, out errors, out initBlockList, out modules);
                    Assert.Fail("Cyvofen Exception erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(Core.Errorhandling.FE_ErrorException), ex, "FE_ErrorException erwartet");
                    Assert.AreEqual(((Core.Errorhandling.FE_ErrorException)ex).error.ClassID, 128u, "Falsche Klassen Id");
                    Assert.AreEqual(((Core.Errorhandling.FE_ErrorException)ex).error.MethodID, 1, "Falsche Methoden Id");
                    Assert.AreEqual(((Core.Errorhandling.FE_ErrorException)ex).error.ErrorID, 4, "Falsche Fehler Id");
                }
                populateEncoders(_PassiveDevice, _CounterDirectionSet2, _CounterModeSet2, _CounterMovementTypeSet2, _CounterResolutionSet2, _CounterMaxSpeedSet2, _CounterStandstillSpeedSet2);
                deviceInitDataEncoderCounter._InputsList.RemoveAt(1);
                try  //Generiere mit halben Daten
                {
                    idd = new InitDataGeneratorDeviceType0();
                    idd.Generate(_PassiveDevice, 0, out errors, out initBlockList, out modules);
                    Assert.Fail("Cyvofen Exception erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(Core.Errorhandling.FE_ErrorException), ex, "FE_ErrorException erwartet");
                    Assert.AreEqual(((Core.Errorhandling.FE_ErrorException)ex).error.ClassID, 128u, "Falsche Klassen Id");
                    Assert.AreEqual(((Core.Errorhandling.FE_ErrorException)ex).error.MethodID, 1, "Falsche Methoden Id");
                    Assert.AreEqual(((Core.Errorhandling.FE_ErrorException)ex).error.ErrorID, 4, "Falsche Fehler Id");
                }
                init(0);
                populateEncoders(_PassiveDevice, _CounterDirectionSet2, _CounterModeSet2, _CounterMovementTypeSet2, _CounterResolutionSet2, _CounterMaxSpeedSet2, _CounterStandstillSpeedSet2);
                populateOffDelay(_PassiveDevice, _OutputOffDelaySet2);
                populateOutputCoupling(_PassiveDevice);
                populateFastSwitchOff(_PassiveDevice);
                try  //Generiere mit halben Daten
                {
                    idd = new InitDataGeneratorDeviceType0();
                    // Everything except the inputs is present, so error id 5 is expected.
                    idd.Generate(_PassiveDevice, 0, out errors, out initBlockList, out modules);
                    Assert.Fail("Cyvofen Exception erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(Core.Errorhandling.FE_ErrorException), ex, "FE_ErrorException erwartet");
                    Assert.AreEqual(((Core.Errorhandling.FE_ErrorException)ex).error.ClassID, 128u, "Falsche Klassen Id");
                    Assert.AreEqual(((Core.Errorhandling.FE_ErrorException)ex).error.MethodID, 1, "Falsche Methoden Id");
                    Assert.AreEqual(((Core.Errorhandling.FE_ErrorException)ex).error.ErrorID, 5, "Falsche Fehler Id");
                }
                populateInputs(_PassiveDevice, _InputTestModeSet2, _InputTriggerModeSet2, _InputVoltageSet2, _InputFilterValuesSet2, _InputFilterValuesSet2, _InputFilterValuesSet2, _InputFilterValuesSet1, _InputFilterValuesSet1, _InputFilterValuesSet1);
                prj = (Projects.ProjectStubTemplate)_PassiveDevice.Project;
                get = (Projects.Get.ProjectGet_StubTemplate)prj._Get;
                var deviceInitDataInput = (Projects.Get.ProjectGetDeviceInitDataInputStubTemplate)get._DeviceInitDataInput;
                // Position 2 of the reversed input list is B4. Removing it leaves five B inputs,
                // so inputsExist fails and error 5 follows; the next scenario removes position 9,
                // A3.
                deviceInitDataInput._InputsList.RemoveAt(2);
                try  //Generiere mit halben Daten
                {
                    idd = new InitDataGeneratorDeviceType0();
                    idd.Generate(_PassiveDevice, 0, out errors, out initBlockList, out modules);
                    Assert.Fail("Cyvofen Exception erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(Core.Errorhandling.FE_ErrorException), ex, "FE_ErrorException erwartet");
                    Assert.AreEqual(((Core.Errorhandling.FE_ErrorException)ex).error.ClassID, 128u, "Falsche Klassen Id");
                    Assert.AreEqual(((Core.Errorhandling.FE_ErrorException)ex).error.MethodID, 1, "Falsche Methoden Id");
                    Assert.AreEqual(((Core.Errorhandling.FE_ErrorException)ex).error.ErrorID, 5, "Falsche Fehler Id");
                }
                populateInputs(_PassiveDevice, _InputTestModeSet2, _InputTriggerModeSet2, _InputVoltageSet2, _InputFilterValuesSet2, _InputFilterValuesSet2, _InputFilterValuesSet2, _InputFilterValuesSet1, _InputFilterValuesSet1, _InputFilterValuesSet1);
                deviceInitDataInput._InputsList.RemoveAt(9);
                try  //Generiere mit halben Daten
                {
                    idd = new InitDataGeneratorDeviceType0();
                    idd.Generate(_PassiveDevice, 0, out errors, out initBlockList, out modules);
                    Assert.Fail("Cyvofen Exception erwartet");
                }
                catch (Exception ex)
                {
                    Assert.IsInstanceOf(typeof(Core.Errorhandling.FE_ErrorException), ex, "FE_ErrorException erwartet");
                    Assert.AreEqual(((Core.Errorhandling.FE_ErrorException)ex).error.ClassID, 128u, "Falsche Klassen Id");
                    Assert.AreEqual(((Core.Errorhandling.FE_ErrorException)ex).error.MethodID, 1, "Falsche Methoden Id");
                    Assert.AreEqual(((Core.Errorhandling.FE_ErrorException)ex).error.ErrorID, 5, "Falsche Fehler Id");
                }
                #endregion
                init(0);
                idd = new InitDataGeneratorDeviceType0();
                initBlockList = null;
                // After init alone, the device has no user data at all, so Generate takes the
                // non-throwing path: one build error, an empty but non-null list and null modules.
                idd.Generate(_PassiveDevice, 0, out errors, out initBlockList, out modules);
                Assert.IsTrue(errors.Count == 1, "Daten wurden generiert");
                Assert.IsNotNull(initBlockList, "Liste darf nicht == null sein");
                Assert.AreEqual(initBlockList.Count, 0, "Liste muss leer sein");
                Assert.IsNull(modules);
                //prüfung der gerätebezogenen initdaten
                //deviceUid
                UInt32 deviceUidTest = 0x12345678;
                // Full second data set with bus address 0. No errors are expected, and every block
                // is checked byte by byte below.
                init(deviceUidTest);
                populateInputs(_PassiveDevice, _InputTestModeSet2, _InputTriggerModeSet2, _InputVoltageSet2, _InputFilterValuesSet2, _InputFilterValuesSet2, _InputFilterValuesSet2, _InputFilterValuesSet1, _InputFilterValuesSet1, _InputFilterValuesSet1);
                populateEncoders(_PassiveDevice, _CounterDirectionSet2, _CounterModeSet2, _CounterMovementTypeSet2, _CounterResolutionSet2, _CounterMaxSpeedSet2, _CounterStandstillSpeedSet2);
                populateOffDelay(_PassiveDevice, _OutputOffDelaySet2);
                populateOutputCoupling(_PassiveDevice);
                populateFastSwitchOff(_PassiveDevice);
                idd = new InitDataGeneratorDeviceType0();
                initBlockList = null;
                var busAdress = 0;
                idd.Generate(_PassiveDevice, busAdress, out errors, out initBlockList, out modules);
                Assert.IsTrue(errors.Count == 0, "Daten wurden nicht generiert");
                Assert.IsNotNull(initBlockList, "Liste darf nicht == null sein");
                Assert.IsNull(modules);
                // deviceUid starts true and is cleared at the end of each loop pass, so the
                // DeviceUid case passes only if that block is first in the list.
                var deviceUid = true;
                var counterA = false;
                var counterB = false;
                var fastSwichOffInMute = false;
                var fastSwichOffInUsedA = false;
                var fastSwichOffInUsedB = false;
                var inputA = false;
                var inputB = false;
                var inputTesting = false;
                var safetyOuts = false;
                //geht introw alle initdaten block durch
                foreach (var item in initBlockList)
                {
                    Assert.AreEqual(busAdress, item.DeviceBusAddress, "Falsche Busadresse");
                    switch (item.DataID)
                    {
                        case InitDataGeneratorDeviceType0.InitDataId.DeviceUid:
                            {
                                Assert.IsTrue(deviceUid, "Diese Kennung soll als erstes ausgegeben werden");
                                Assert.AreEqual(item.Data, BitConverter.GetBytes(deviceUidTest));
                                break;
                            }
                        case InitDataGeneratorDeviceType0.InitDataId.EncoderConfigA:
                            {
                                var resolution1 = BitConverter.GetBytes(_CounterResolutionSet2[0]);
                                var lowSpeed1 = BitConverter.GetBytes(_CounterMaxSpeedSet2[0]);
                                var speed1 = BitConverter.GetBytes(_CounterStandstillSpeedSet2[0]);
                                // Here lowSpeed1 holds the maximum speed and speed1 the standstill
                                // speed. The expected order, resolution then standstill then
                                // maximum, matches createEncodersBlocks.
                                Assert.AreEqual(item.Data, new byte[] { (byte)_CounterModeSet2[0], (byte)_CounterDirectionSet2[0], resolution1[0], resolution1[1], speed1[0], speed1[1], lowSpeed1[0], lowSpeed1[1], (byte)_CounterMovementTypeSet2[0] }, "Initdaten falsch");
                                counterA = true;
                                break;
                            }
                        case InitDataGeneratorDeviceType0.InitDataId.EncoderConfigB:
                            {
                                var resolution1 = BitConverter.GetBytes(_CounterResolutionSet2[1]);
                                var lowSpeed1 = BitConverter.GetBytes(_CounterMaxSpeedSet2[1]);
                                var speed1 = BitConverter.GetBytes(_CounterStandstillSpeedSet2[1]);
                                Assert.AreEqual(item.Data, new byte[] { (byte)_CounterModeSet2[1], (byte)_CounterDirectionSet2[1], resolution1[0], resolution1[1], speed1[0], speed1[1], lowSpeed1[0], lowSpeed1[1], (byte)_CounterMovementTypeSet2[1] }, "Initdaten falsch");
                                counterB = true;
                                break;
                            }
                        case InitDataGeneratorDeviceType0.InitDataId.FastSwitchOffInputMuteMask:
                            {
                                // These literals follow from the fast switch off and coupling
                                // columns of the fixture and the stub types built from them. Any
                                // change to those arrays changes the expected mute, used and
                                // expected-value bytes.
                                Assert.AreEqual(item.Data, new byte[] { 1, 247, 254, 2, 255, 255, 3, 255, 255, 4, 239, 231, 5, 255, 255, 6, 255, 255 }, "Initdaten falsch");
                                fastSwichOffInMute = true;
                                break;
                            }
                        case InitDataGeneratorDeviceType0.InitDataId.FastSwitchOffInputUsedMask:
                            {
                                Assert.AreEqual(item.Data, new byte[] { 1, 117, 186, 2, 173, 163, 3, 37, 226, 4, 136, 65 }, "Initdaten falsch");
                                fastSwichOffInUsedA = true;
                                break;
                            }
                        case InitDataGeneratorDeviceType0.InitDataId.FastSwitchOffInputExpectedValue:
                            {
                                Assert.AreEqual(item.Data, new byte[] { 1, 85, 168, 2, 133, 160, 3, 5, 224, 4, 128, 64 }, "Initdaten falsch");
                                fastSwichOffInUsedB = true;
                                break;
                            }
                        case InitDataGeneratorDeviceType0.InitDataId.InputConfigA:
                            {
                                Assert.AreEqual(item.Data, new Byte[] { 1, (byte)_InputTriggerModeSet2[0], (byte)_InputVoltageSet2[0], _InputFilterValuesSet2[0], _InputFilterValuesSet1[0], 2, (byte)_InputTriggerModeSet2[1], (byte)_InputVoltageSet2[1], _InputFilterValuesSet2[1], _InputFilterValuesSet1[1], 3, (byte)_InputTriggerModeSet2[2], (byte)_InputVoltageSet2[2], _InputFilterValuesSet2[2], _InputFilterValuesSet1[2], 4, (byte)_InputTriggerModeSet2[3], (byte)_InputVoltageSet2[3], _InputFilterValuesSet2[3], _InputFilterValuesSet1[3], 5, (byte)_InputTriggerModeSet2[4], (byte)_InputVoltageSet2[4], _InputFilterValuesSet2[4], _InputFilterValuesSet1[4], 6, (byte)_InputTriggerModeSet2[5], (byte)_InputVoltageSet2[5], _InputFilterValuesSet2[5], _InputFilterValuesSet1[5] }, "Initdaten falsch");
                                inputA = true;
                                break;
                            }
                        case InitDataGeneratorDeviceType0.InitDataId.InputConfigB:
                            {
                                Assert.AreEqual(item.Data, new Byte[] { 1, (byte)_InputTriggerModeSet2[6], (byte)_InputVoltageSet2[6], _InputFilterValuesSet2[6], _InputFilterValuesSet1[6], 2, (byte)_InputTriggerModeSet2[7], (byte)_InputVoltageSet2[7], _InputFilterValuesSet2[7], _InputFilterValuesSet1[7], 3, (byte)_InputTriggerModeSet2[8], (byte)_InputVoltageSet2[8], _InputFilterValuesSet2[8], _InputFilterValuesSet1[8], 4, (byte)_InputTriggerModeSet2[9], (byte)_InputVoltageSet2[9], _InputFilterValuesSet2[9], _InputFilterValuesSet1[9], 5, (byte)_InputTriggerModeSet2[10], (byte)_InputVoltageSet2[10], _InputFilterValuesSet2[10], _InputFilterValuesSet1[10], 6, (byte)_InputTriggerModeSet2[11], (byte)_InputVoltageSet2[11], _InputFilterValuesSet2[11], _InputFilterValuesSet1[11] }, "Initdaten falsch");
                                inputB = true;
                                break;
                            }
                        case InitDataGeneratorDeviceType0.InitDataId.InputTesting:
                            {
                                // With the second data set: A1 and B6 on mode 1 give 1, 1, 32; A2
                                // and B3 on mode 2 give 2, 2, 4; B4 and B5 on mode 3 give 3, 0,
                                // 24; A3 to A5 on mode 5 give 5, 28, 0.
                                Assert.AreEqual(item.Data, new byte[] { 1, 1, 32, 2, 2, 4, 3, 0, 24, 4, 0, 0, 5, 28, 0 }, "Initdaten falsch");
                                inputTesting = true;
                                break;
                            }
                        case InitDataGeneratorDeviceType0.InitDataId.InternalErrorSafetyOutDelay:
                            {
                                var delay1 = BitConverter.GetBytes(_OutputOffDelaySet2[0]);
                                var delay2 = BitConverter.GetBytes(_OutputOffDelaySet2[1]);
                                var delay3 = BitConverter.GetBytes(_OutputOffDelaySet2[2]);
                                var delay4 = BitConverter.GetBytes(_OutputOffDelaySet2[3]);
                                // Both sides of the comparison use BitConverter, so the check
                                // holds on either byte order.
                                Assert.AreEqual(item.Data, new byte[] { 1, delay1[0], delay1[1], 2, delay2[0], delay2[1], 3, delay3[0], delay3[1], 4, delay4[0], delay4[1] }, "Initdaten falsch");
                                safetyOuts = true;
                                break;
                            }
                        default:
                            {
                                Assert.Fail("Unbekannter Initdatablock gefunden");
                                break;
                            }
                    }
                    deviceUid = false;
                }
                // Every known block kind must appear at least once. The default branch above
                // already rejects any unknown DataID.
                Assert.IsTrue(counterA && counterB && fastSwichOffInMute && fastSwichOffInUsedA && fastSwichOffInUsedB && inputA && inputB && inputTesting && safetyOuts, "Nicht alle Initdaten generiert");
                //für anderes device, busadresse, deviceuid
                deviceUidTest = 0x87654321;
                // Second scenario: bus address 1, the first data sets, and no fast switch off or
                // coupling elements, because init cleared those lists and they are not
                // repopulated.
                busAdress = 1;
                init(deviceUidTest);
                populateInputs(_PassiveDevice, _InputTestModeSet1, _InputTriggerModeSet1, _InputVoltageSet1, _InputFilterValuesSet1, _InputFilterValuesSet1, _InputFilterValuesSet1, _InputFilterValuesSet2, _InputFilterValuesSet2, _InputFilterValuesSet2);
                populateEncoders(_PassiveDevice, _CounterDirectionSet1, _CounterModeSet1, _CounterMovementTypeSet1, _CounterResolutionSet1, _CounterMaxSpeedSet1, _CounterStandstillSpeedSet1);
                populateOffDelay(_PassiveDevice, _OutputOffDelaySet1);
                idd = new InitDataGeneratorDeviceType0();
                initBlockList = null;
                idd.Generate(_PassiveDevice, busAdress,out errors, out initBlockList, out modules);
                Assert.IsTrue(errors.Count == 0, "Daten wurden nicht generiert");
                Assert.IsNotNull(initBlockList, "Liste darf nicht == null sein");
                Assert.IsNull(modules);
                deviceUid = true;
                counterA = false;
                counterB = false;
                fastSwichOffInMute = false;
                fastSwichOffInUsedA = false;
                fastSwichOffInUsedB = false;
                inputA = false;
                inputB = false;
                inputTesting = false;
                safetyOuts = false;
                //geht introw alle initdaten block durch
                foreach (var item in initBlockList)
                {
                    Assert.AreEqual(busAdress, item.DeviceBusAddress, "Falsche Busadresse");
                    switch (item.DataID)
                    {
                        case InitDataGeneratorDeviceType0.InitDataId.DeviceUid:
                            {
                                Assert.IsTrue(deviceUid, "Diese Kennung soll als erstes ausgegeben werden");
                                Assert.AreEqual(item.Data, BitConverter.GetBytes(deviceUidTest));
                                break;
                            }
                        case InitDataGeneratorDeviceType0.InitDataId.EncoderConfigA:
                            {
                                var resolution1 = BitConverter.GetBytes(_CounterResolutionSet1[0]);
                                var lowSpeed1 = BitConverter.GetBytes(_CounterMaxSpeedSet1[0]);
                                var speed1 = BitConverter.GetBytes(_CounterStandstillSpeedSet1[0]);
                                Assert.AreEqual(item.Data, new byte[] { (byte)_CounterModeSet1[0], (byte)_CounterDirectionSet1[0], resolution1[0], resolution1[1], speed1[0], speed1[1], lowSpeed1[0], lowSpeed1[1], (byte)_CounterMovementTypeSet1[0] }, "Initdaten falsch");
                                counterA = true;
                                break;
                            }
                        case InitDataGeneratorDeviceType0.InitDataId.EncoderConfigB:
                            {
                                var resolution1 = BitConverter.GetBytes(_CounterResolutionSet1[1]);
                                var lowSpeed1 = BitConverter.GetBytes(_CounterMaxSpeedSet1[1]);
                                var speed1 = BitConverter.GetBytes(_CounterStandstillSpeedSet1[1]);
                                Assert.AreEqual(item.Data, new byte[] { (byte)_CounterModeSet1[1], (byte)_CounterDirectionSet1[1], resolution1[0], resolution1[1], speed1[0], speed1[1], lowSpeed1[0], lowSpeed1[1], (byte)_CounterMovementTypeSet1[1] }, "Initdaten falsch");
                                counterB = true;
                                break;
                            }
                        case InitDataGeneratorDeviceType0.InitDataId.FastSwitchOffInputMuteMask:
                            {
                                // With no fast switch off elements, every mute triple keeps its
                                // 0xff default.
                                Assert.AreEqual(item.Data, new byte[] { 1, 255, 255, 2, 255, 255, 3, 255, 255, 4, 255, 255, 5, 255, 255, 6, 255, 255 }, "Initdaten falsch");
                                fastSwichOffInMute = true;
                                break;
                            }
                        case InitDataGeneratorDeviceType0.InitDataId.FastSwitchOffInputUsedMask:
                            {
                                // With no fast switch off elements and no couplings, both used
                                // masks and expected-value masks are zero for all four outputs.
                                Assert.AreEqual(item.Data, new byte[] { 1, 0, 0, 2, 0, 0, 3, 0, 0, 4, 0, 0 }, "Initdaten falsch");
                                fastSwichOffInUsedA = true;
                                break;
                            }
                        case InitDataGeneratorDeviceType0.InitDataId.FastSwitchOffInputExpectedValue:
                            {
                                Assert.AreEqual(item.Data, new byte[] { 1, 0, 0, 2, 0, 0, 3, 0, 0, 4, 0, 0 }, "Initdaten falsch");
                                fastSwichOffInUsedB = true;
                                break;
                            }
                        case InitDataGeneratorDeviceType0.InitDataId.InputConfigA:
                            {
                                Assert.AreEqual(item.Data, new Byte[] { 1, (byte)_InputTriggerModeSet1[0], (byte)_InputVoltageSet1[0], _InputFilterValuesSet1[0], _InputFilterValuesSet2[0], 2, (byte)_InputTriggerModeSet1[1], (byte)_InputVoltageSet1[1], _InputFilterValuesSet1[1], _InputFilterValuesSet2[1], 3, (byte)_InputTriggerModeSet1[2], (byte)_InputVoltageSet1[2], _InputFilterValuesSet1[2], _InputFilterValuesSet2[2], 4, (byte)_InputTriggerModeSet1[3], (byte)_InputVoltageSet1[3], _InputFilterValuesSet1[3], _InputFilterValuesSet2[3], 5, (byte)_InputTriggerModeSet1[4], (byte)_InputVoltageSet1[4], _InputFilterValuesSet1[4], _InputFilterValuesSet2[4], 6, (byte)_InputTriggerModeSet1[5], (byte)_InputVoltageSet1[5], _InputFilterValuesSet1[5], _InputFilterValuesSet2[5] }, "Initdaten falsch");
                                inputA = true;
                                break;
                            }
                        case InitDataGeneratorDeviceType0.InitDataId.InputConfigB:
                            {
                                Assert.AreEqual(item.Data, new Byte[] { 1, (byte)_InputTriggerModeSet1[6], (byte)_InputVoltageSet1[6], _InputFilterValuesSet1[6], _InputFilterValuesSet2[6], 2, (byte)_InputTriggerModeSet1[7], (byte)_InputVoltageSet1[7], _InputFilterValuesSet1[7], _InputFilterValuesSet2[7], 3, (byte)_InputTriggerModeSet1[8], (byte)_InputVoltageSet1[8], _InputFilterValuesSet1[8], _InputFilterValuesSet2[8], 4, (byte)_InputTriggerModeSet1[9], (byte)_InputVoltageSet1[9], _InputFilterValuesSet1[9], _InputFilterValuesSet2[9], 5, (byte)_InputTriggerModeSet1[10], (byte)_InputVoltageSet1[10], _InputFilterValuesSet1[10], _InputFilterValuesSet2[10], 6, (byte)_InputTriggerModeSet1[11], (byte)_InputVoltageSet1[11], _InputFilterValuesSet1[11], _InputFilterValuesSet2[11] }, "Initdaten falsch");
                                inputB = true;
                                break;
                            }
                        case InitDataGeneratorDeviceType0.InitDataId.InputTesting:
                            {
                                // With the first data set: A2 on mode 1 gives 1, 2, 0; A3 with B1
                                // and B2 on mode 2 gives 2, 4, 3; A4 on mode 3 and A5 on mode 4
                                // give 3, 8, 0 and 4, 16, 0; A6 with B3 to B5 on mode 5 gives 5,
                                // 32, 28.
                                Assert.AreEqual(item.Data, new byte[] { 1, 2, 0, 2, 4, 3, 3, 8, 0, 4, 16, 0, 5, 32, 28 }, "Initdaten falsch");
                                inputTesting = true;
                                break;
                            }
                        case InitDataGeneratorDeviceType0.InitDataId.InternalErrorSafetyOutDelay:
                            {
                                var delay1 = BitConverter.GetBytes(_OutputOffDelaySet1[0]);
                                var delay2 = BitConverter.GetBytes(_OutputOffDelaySet1[1]);
                                var delay3 = BitConverter.GetBytes(_OutputOffDelaySet1[2]);
                                var delay4 = BitConverter.GetBytes(_OutputOffDelaySet1[3]);
                                Assert.AreEqual(item.Data, new byte[] { 1, delay1[0], delay1[1], 2, delay2[0], delay2[1], 3, delay3[0], delay3[1], 4, delay4[0], delay4[1] }, "Initdaten falsch");
                                safetyOuts = true;
                                break;
                            }
                        default:
                            {
                                Assert.Fail("Unbekannter Initdatablock gefunden");
                                break;
                            }
                    }
                    deviceUid = false;
                }
                Assert.IsTrue(counterA && counterB && fastSwichOffInMute && fastSwichOffInUsedA && fastSwichOffInUsedB && inputA && inputB && inputTesting && safetyOuts, "Nicht alle Initdaten generiert");
                deviceUidTest = 0x12345678;
                init(deviceUidTest);
                //FilterValue größer als FilterMax
                Byte[] filterMaxB = (Byte[])_InputFilterValuesSet2.Clone();
                // filterMaxB is passed as the sixth argument, OnFilter Min, so input A1 gets a Min
                // one above its value. Exactly one build error follows, and that error nulls the
                // block list.
                filterMaxB[0] = (byte)(filterMaxB[0] + 1);
                populateInputs(_PassiveDevice, _InputTestModeSet2, _InputTriggerModeSet2, _InputVoltageSet2, _InputFilterValuesSet2, filterMaxB, _InputFilterValuesSet2, _InputFilterValuesSet1, _InputFilterValuesSet1, _InputFilterValuesSet1);
                populateEncoders(_PassiveDevice, _CounterDirectionSet2, _CounterModeSet2, _CounterMovementTypeSet2, _CounterResolutionSet2, _CounterMaxSpeedSet2, _CounterStandstillSpeedSet2);
                populateOffDelay(_PassiveDevice, _OutputOffDelaySet2);
                populateOutputCoupling(_PassiveDevice);
                populateFastSwitchOff(_PassiveDevice);
                idd = new InitDataGeneratorDeviceType0();
                initBlockList = null;
                busAdress = 0;
                idd.Generate(_PassiveDevice, busAdress, out errors, out initBlockList, out modules);
                Assert.AreEqual(1, errors.Count, "Daten wurden nicht generiert");
                Assert.IsNull(initBlockList, "Liste muß == null sein");
                Assert.IsNull(modules);
                //FilterValue größer als FilterMax
                filterMaxB = (Byte[])_InputFilterValuesSet2.Clone();
                filterMaxB[8] = (byte)(filterMaxB[8] + 1);
                populateInputs(_PassiveDevice, _InputTestModeSet2, _InputTriggerModeSet2, _InputVoltageSet2, _InputFilterValuesSet2, filterMaxB, _InputFilterValuesSet2, _InputFilterValuesSet1, _InputFilterValuesSet1, _InputFilterValuesSet1);
                // The same generator instance is reused. Generate creates fresh lists on each call
                // and keeps no per-call state, so nothing carries over. Here entry 8, input B3,
                // gets the raised Min.
                idd.Generate(_PassiveDevice, busAdress, out errors, out initBlockList, out modules);
                Assert.AreEqual(1, errors.Count, "Daten wurden nicht generiert");
                Assert.IsNull(initBlockList, "Liste muß == null sein");
                Assert.IsNull(modules);
                //FilterValue kleiner als FilterMin
                Byte[] filterMinB = (Byte[])_InputFilterValuesSet2.Clone();
                // filterMinB is passed as the seventh argument, OnFilter Max, so inputs A6 and B4
                // get a Max one below their value. Two build errors are expected, one per input.
                filterMinB[5] = (byte)(filterMinB[5] - 1);
                filterMinB[9] = (byte)(filterMinB[9] - 1);
                populateInputs(_PassiveDevice, _InputTestModeSet2, _InputTriggerModeSet2, _InputVoltageSet2, _InputFilterValuesSet2, _InputFilterValuesSet2, filterMinB, _InputFilterValuesSet1, _InputFilterValuesSet1, _InputFilterValuesSet1);
                idd.Generate(_PassiveDevice, busAdress, out errors, out initBlockList, out modules);
                Assert.AreEqual(2, errors.Count, "Daten wurden nicht generiert");
                Assert.IsNull(initBlockList, "Liste muß == null sein");
                Assert.IsNull(modules);
                //Encoder max speed wert verstoß
                populateInputs(_PassiveDevice, _InputTestModeSet2, _InputTriggerModeSet2, _InputVoltageSet2, _InputFilterValuesSet2, _InputFilterValuesSet2, _InputFilterValuesSet2, _InputFilterValuesSet1, _InputFilterValuesSet1, _InputFilterValuesSet1);

                var counters = populateEncoders(_PassiveDevice, _CounterDirectionSet2, _CounterModeSet2, _CounterMovementTypeSet2, _CounterResolutionSet2, _CounterMaxSpeedSet2, _CounterStandstillSpeedSet2);
                // Changing a limit on the returned live list changes what the next Generate reads.
                // Raising counter A's maximum speed Min above its value gives one error.
                counters[0].MaximumSpeed.Min = counters[0].MaximumSpeed.Value + 1;
                idd.Generate(_PassiveDevice, busAdress, out errors, out initBlockList, out modules);
                Assert.AreEqual(1, errors.Count, "Daten wurden nicht generiert");
                Assert.IsNull(initBlockList, "Liste muß == null sein");
                Assert.IsNull(modules);
                // Two more broken values on top of the first, counter A's standstill speed and
                // counter B's resolution, give three errors in total.
                counters[0].StandstillSpeed.Min = counters[0].StandstillSpeed.Value + 1;
                counters[1].Resolution.Min = counters[1].Resolution.Value + 1;
                idd.Generate(_PassiveDevice, busAdress, out errors, out initBlockList, out modules);
                Assert.AreEqual(3, errors.Count, "Daten wurden nicht generiert");
                Assert.IsNull(initBlockList, "Liste muß == null sein");
                Assert.IsNull(modules);
                counters = populateEncoders(_PassiveDevice, _CounterDirectionSet2, _CounterModeSet2, _CounterMovementTypeSet2, _CounterResolutionSet2, _CounterMaxSpeedSet2, _CounterStandstillSpeedSet2);
                // After repopulating, three Max limits across both counters are lowered below
                // their values, again giving three errors.
                counters[0].MaximumSpeed.Max = counters[0].MaximumSpeed.Value - 1;
                counters[1].StandstillSpeed.Max = counters[1].StandstillSpeed.Value - 1;
                counters[0].Resolution.Max = counters[0].Resolution.Value - 1;
                idd.Generate(_PassiveDevice, busAdress, out errors, out initBlockList, out modules);
                Assert.AreEqual(3, errors.Count, "Daten wurden nicht generiert");
                Assert.IsNull(initBlockList, "Liste muß == null sein");
                Assert.IsNull(modules);
                populateEncoders(_PassiveDevice, _CounterDirectionSet2, _CounterModeSet2, _CounterMovementTypeSet2, _CounterResolutionSet2, _CounterMaxSpeedSet2, _CounterStandstillSpeedSet2);
                //OffDelay max min werte
                var delay = populateOffDelay(_PassiveDevice, _OutputOffDelaySet2);
                // Breaking output 1's delay Min gives one error and a null block list.
                delay.SafetyOutput1.Min = delay.SafetyOutput1.Value + 1;
                idd.Generate(_PassiveDevice, busAdress, out errors, out initBlockList, out modules);
                Assert.AreEqual(1, errors.Count, "Daten wurden nicht generiert");
                Assert.IsNull(initBlockList, "Liste muß == null sein");
                Assert.IsNull(modules);
                // Restoring output 1 and breaking output 2's Max still gives one error, because
                // the delay check reports once per record, not once per output.
                delay.SafetyOutput1.Min = delay.SafetyOutput1.Value;
                delay.SafetyOutput2.Max = delay.SafetyOutput2.Value - 1;
                idd.Generate(_PassiveDevice, busAdress, out errors, out initBlockList, out modules);
                Assert.AreEqual(1, errors.Count, "Daten wurden nicht generiert");
                Assert.IsNull(initBlockList, "Liste muß == null sein");
                Assert.IsNull(modules);
            }
        }
        #endregion
    }
}
