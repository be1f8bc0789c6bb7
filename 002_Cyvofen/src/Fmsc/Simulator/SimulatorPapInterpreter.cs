/*
 * Runs a byte-coded program in one pass, moving values between simulated device I/O, resource
 * memory, timers and an application memory that holds an input list and an output list. ProcessPAP
 * first resets application memory for the project type. It then reads an opcode and its inline
 * operands at each step, advancing a position counter through the array. Push-style opcodes add
 * values to the input list, a run opcode hands that list to the module runner and stores the
 * runner's result as output, and pop-style opcodes take output values back into resource memory.
 * Execution ends at opcode 0x1F or on an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Fmsc.Simulator.Memory;


namespace Cyvofen.Fmsc.Simulator
{
    public class SimulatorPapInterpreter : ISimulatorPapInterpreter
    {

        #region Private fields

        /// <summary>
        /// The four collaborators are set only in the constructor, which rejects nulls, so they are
        /// never null afterwards.
        /// </summary>
        private ISimulatorModuleRunner _AppRunner;
        private ISimulatorResources _Resources;
        private ISimulatorAppMemory _AppMemory;
        private ISimulatorDeviceIo _DeviceIo;

        #endregion

        #region Protected fields

        /// <summary>
        /// Shared by every Error thrown here: the constructor uses first numbers 1 to 4 with second
        /// number 1, one per argument, and an unknown opcode uses 1 with 2.
        /// </summary>
        protected ErrorConfig _pEC = new ErrorConfig(Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.OblatraPs.ErrTxt_CyvofenOblatraLib.xml"), "CyvofenOblatraPS", 187);

        #endregion

        #region Constructors

        /// <summary>
        /// Checks each argument for null in parameter order, each with its own error, so the first
        /// null found is reported and no field is assigned.
        /// </summary>
        public SimulatorPapInterpreter(ISimulatorResources resourcesMem, ISimulatorAppMemory appMem, ISimulatorDeviceIo deviceIoMem, ISimulatorModuleRunner appRunner)
        {
            if (resourcesMem == null)
                throw new FE_NullPointerException(new Error(_pEC, 1, 1));
            if (appMem == null)
                throw new FE_NullPointerException(new Error(_pEC, 2, 1));
            if (deviceIoMem == null)
                throw new FE_NullPointerException(new Error(_pEC, 3, 1));
            if (appRunner == null)
                throw new FE_NullPointerException(new Error(_pEC, 4, 1));

            _Resources = resourcesMem;
            _AppMemory = appMem;
            _DeviceIo = deviceIoMem;
            _AppRunner = appRunner;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// pap must hold a whole program ending in opcode 0x1F; nothing checks its length, so
        /// without that opcode the reads run off the array and throw IndexOutOfRangeException.
        /// Multi-byte operands are read with BitConverter, so they follow the machine's byte order.
        /// </summary>
        public void ProcessPAP(ProjectType projType, byte[] pap)
        {
            int pos = 0;
            byte deviceNumber = 0;
            byte moduleNumber = 0;
            ushort handle = 0;
            byte tmp = 0;

            // Runs before any opcode is read, so memory is reset even if the program then fails.
            _AppMemory.MemoryReset(projType);

            bool stop = false;
            while (!stop)
            {
                // Locals declared in one case below (valBool, value8, value, val3) are in scope
                // for the whole switch and are reused by later cases.
                byte cmd = pap[pos++];
                switch (cmd)
                {
                    // Operands are device, module, the extra byte tmp and a 2-byte handle, six
                    // bytes with the opcode. Example on a little-endian machine: 01 02 03 04 10 00
                    // reads the bool for device 2, module 3, tmp 4 from the input side and stores
                    // it at handle 16; opcode 02 reads the output side instead.
                    case 0x01: // ld
                    case 0x02: // ldn
                        deviceNumber = pap[pos++];
                        moduleNumber = pap[pos++];
                        tmp = pap[pos++];
                        handle = BitConverter.ToUInt16(pap, pos);
                        pos += 2;
                        bool valBool = _DeviceIo.GetDeviceIoBool(projType, (cmd == 0x01) ? DeviceIoType.Input : DeviceIoType.Output, deviceNumber, moduleNumber, tmp);
                        _Resources.SetResourceMem(projType, handle, valBool);
                        break;
                    // This pair and the next two drop tmp, so each instruction is five bytes; the
                    // odd opcode of each pair reads the input side and the even one the output
                    // side, at 8, 16 and 32 bits.
                    case 0x03: // ld data
                    case 0x04: // ldn data
                        deviceNumber = pap[pos++];
                        moduleNumber = pap[pos++];
                        handle = BitConverter.ToUInt16(pap, pos);
                        pos += 2;
                        byte value8 = _DeviceIo.GetDeviceIo8bit(projType, (cmd == 0x03) ? DeviceIoType.Input : DeviceIoType.Output, deviceNumber, moduleNumber);
                        _Resources.SetResourceMem(projType, handle, value8);
                        break;
                    case 0x05: // ld wd
                    case 0x06: // ldn wd
                        deviceNumber = pap[pos++];
                        moduleNumber = pap[pos++];
                        handle = BitConverter.ToUInt16(pap, pos);
                        pos += 2;
                        ushort value = _DeviceIo.GetDeviceIo16bit(projType, (cmd == 0x05) ? DeviceIoType.Input : DeviceIoType.Output, deviceNumber, moduleNumber);
                        _Resources.SetResourceMem(projType, handle, value);
                        break;
                    case 0x07: // ld dd
                    case 0x08: // ldn dd
                        deviceNumber = pap[pos++];
                        moduleNumber = pap[pos++];
                        handle = BitConverter.ToUInt16(pap, pos);
                        pos += 2;
                        uint val3 = _DeviceIo.GetDeviceIo32bit(projType, (cmd == 0x07) ? DeviceIoType.Input : DeviceIoType.Output, deviceNumber, moduleNumber);
                        _Resources.SetResourceMem(projType, handle, val3);
                        break;
                    // Reverse direction: the resource value at handle is written to the output
                    // side. The bool form keeps tmp; the 8, 16 and 32-bit forms at 0x0D, 0x10 and
                    // 0x13 do not.
                    case 0x0A: // out
                        deviceNumber = pap[pos++];
                        moduleNumber = pap[pos++];
                        tmp = pap[pos++];
                        handle = BitConverter.ToUInt16(pap, pos);
                        pos += 2;
                        valBool = _Resources.GetResourceMemBool(projType, handle);
                        _DeviceIo.SetDeviceIo(projType, DeviceIoType.Output, deviceNumber, moduleNumber, valBool, tmp);
                        break;
                    case 0x0D: // out data
                        deviceNumber = pap[pos++];
                        moduleNumber = pap[pos++];
                        handle = BitConverter.ToUInt16(pap, pos);
                        pos += 2;
                        value8 = _Resources.GetResourceMem8bit(projType, handle);
                        _DeviceIo.SetDeviceIo(projType, DeviceIoType.Output, deviceNumber, moduleNumber, value8);
                        break;
                    case 0x10: // out wd
                        deviceNumber = pap[pos++];
                        moduleNumber = pap[pos++];
                        handle = BitConverter.ToUInt16(pap, pos);
                        pos += 2;
                        value = _Resources.GetResourceMem16bit(projType, handle);
                        _DeviceIo.SetDeviceIo(projType, DeviceIoType.Output, deviceNumber, moduleNumber, value);
                        break;
                    case 0x13: // out dd
                        deviceNumber = pap[pos++];
                        moduleNumber = pap[pos++];
                        handle = BitConverter.ToUInt16(pap, pos);
                        pos += 2;
                        val3 = _Resources.GetResourceMem32bit(projType, handle);
                        _DeviceIo.SetDeviceIo(projType, DeviceIoType.Output, deviceNumber, moduleNumber, val3);
                        break;
                    // If the resource at handle is non-zero, the input value of that device and
                    // module is set to a zero of the same width; a zero resource leaves the input
                    // as it is.
                    case 0x0C: // chk data
                        deviceNumber = pap[pos++];
                        moduleNumber = pap[pos++];
                        handle = BitConverter.ToUInt16(pap, pos);
                        pos += 2;
                        value8 = _Resources.GetResourceMem8bit(projType, handle);
                        if (value8 != 0)
                            _DeviceIo.SetDeviceIo(projType, DeviceIoType.Input, deviceNumber, moduleNumber, (byte)0);
                        break;
                    case 0x0F: // chk wd
                        deviceNumber = pap[pos++];
                        moduleNumber = pap[pos++];
                        handle = BitConverter.ToUInt16(pap, pos);
                        pos += 2;
                        value = _Resources.GetResourceMem16bit(projType, handle);
                        if (value != 0)
                            _DeviceIo.SetDeviceIo(projType, DeviceIoType.Input, deviceNumber, moduleNumber, (ushort)0);
                        break;
                    case 0x12: // chk dd
                        deviceNumber = pap[pos++];
                        moduleNumber = pap[pos++];
                        handle = BitConverter.ToUInt16(pap, pos);
                        pos += 2;
                        val3 = _Resources.GetResourceMem32bit(projType, handle);
                        if (val3 != 0)
                            _DeviceIo.SetDeviceIo(projType, DeviceIoType.Input, deviceNumber, moduleNumber, (uint)0);
                        break;
                    // Reads the resource at handle as 32 bits, whatever width was stored there,
                    // then appends it to the input list.
                    case 0x14: // push
                    case 0x15: // push_neg
                        handle = BitConverter.ToUInt16(pap, pos);
                        pos += 2;
                        uint val2 = _Resources.GetResourceMem32bit(projType, handle);
                        // Boolean inversion over 32 bits: 0 becomes uint.MaxValue, and any other
                        // value, e.g. 5, becomes 0.
                        if (cmd == 0x15)
                        {
                            if (val2 == 0)
                                val2 = uint.MaxValue;
                            else
                                val2 = 0;
                        }
                        _AppMemory.AddValueToInput(projType, val2);
                        break;
                    case 0x16: // push_timer
                        handle = BitConverter.ToUInt16(pap, pos);
                        pos += 2;
                        // Pushes the current timer value; here the handle is a timer number.
                        _AppMemory.AddValueToInput(projType, _Resources.GetTimerValue(projType, handle));
                        break;
                    case 0x18: // push_lit
                        // The literal is the four operand bytes themselves, so the instruction is
                        // five bytes long.
                        _AppMemory.AddValueToInput(projType, BitConverter.ToUInt32(pap, pos));
                        pos += 4;
                        break;
                    case 0x19: // pop
                    case 0x1A: // pop_neg
                        handle = BitConverter.ToUInt16(pap, pos);
                        pos += 2;
                        // Takes the next value from the output list produced by the last run; for
                        // 0x1A the same inversion as push_neg applies.
                        uint val = _AppMemory.GetValueFromOutput(projType);
                        if (cmd == 0x1A)
                        {
                            if (val == 0)
                                val = uint.MaxValue;
                            else
                                val = 0;
                        }
                        // Always stored through the 32-bit overload, since val is a uint.
                        _Resources.SetResourceMem(projType, handle, val);
                        break;
                    // Two operands: a timer number, then a resource address. The timer resets only
                    // when the 32-bit value at that address is non-zero.
                    case 0x1B: // reset_timer
                        handle = BitConverter.ToUInt16(pap, pos);
                        pos += 2;
                        ushort address = BitConverter.ToUInt16(pap, pos);
                        pos += 2;
                        if (_Resources.GetResourceMem32bit(projType, address) != 0)
                            _Resources.ResetTimerValue(projType, handle);
                        break;
                    case 0x20: // reset_timer_conditional
                        handle = BitConverter.ToUInt16(pap, pos);
                        pos += 2;
                        // Consumes one output value as the condition, so every later pop reads one
                        // value further along.
                        if (_AppMemory.GetValueFromOutput(projType) != 0)
                            _Resources.ResetTimerValue(projType, handle);
                        break;
                    case 0x1C: // run
                        // Twelve operand bytes: mode and version are skipped, and only the
                        // application number between them is used.
                        pos += 4; // mode
                        int appNumber = BitConverter.ToInt32(pap, pos);
                        pos += 4;
                        pos += 4; // version
                        // Move input to another list
                        List<uint> input = new List<uint>();
                        input.AddRange(_AppMemory.GetInput(projType));
                        _AppMemory.ClearInput(projType);
                        // The runner's returned list replaces the output, which later pop opcodes
                        // read in turn.
                        List<uint> output = _AppRunner.Run(projType, appNumber, input);
                        _AppMemory.SetOutput(projType, output.ToArray());
                        break;
                    case 0x1D: // mode_set
                    case 0x1E: // mode_other
                        // Skips the single operand byte without acting on it.
                        pos++;
                        break;
                    case 0x1F: // end
                        stop = true;
                        break;
                    case 0x21: // popextra
                        // Discards one output value, so the next pop reads the one after it.
                        _AppMemory.GetValueFromOutput(projType);
                        break;
                    default:
                        // Effects of instructions that already ran stay in memory; the exception
                        // ends the loop partway through the program.
                        throw new FE_ErrorException(new Error(_pEC, 1, 2)); // Unknown command
                }
            }
        }

        #endregion

    }
}
