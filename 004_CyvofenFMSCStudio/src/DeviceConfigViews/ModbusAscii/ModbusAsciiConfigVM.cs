/*
 * Defines three uint-backed enumerations for Modbus configuration: a profile choice, the serial
 * character format (data bits, parity, stop bits) and the physical port type.
 */
using System.IO.Ports;
using System.Windows;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.WPF_Binding;
using Cyvofen.Fmsc.Communication;
using Cyvofen.Fmsc.Modules;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.FMSCStudio.MainWindow.DeviceHistoryGui;

namespace Cyvofen.FMSCStudio.DeviceConfigViews.ModbusAscii
{
    public enum eModbusProfiles : uint
    {
        Cyvofen_Id_Modbus_Profile_Manual = 1,
        Cyvofen_Id_Modbus_Profile_FPSC = 1000
    }

    public enum eModbus_CommunicationMode : uint
    {
        Cyvofen_Id_Modbus_Mode_7Bit_EvenParity_1Stop = 1,
        /// <summary>
        /// Members after the first are numbered implicitly, so this one is 2 and
        /// 8Bit_NoParity_2Stop is 8. Inserting a member shifts every later value.
        /// </summary>
        Cyvofen_Id_Modbus_Mode_7Bit_OddParity_1Stop,
        Cyvofen_Id_Modbus_Mode_8Bit_EvenParity_1Stop,
        Cyvofen_Id_Modbus_Mode_8Bit_OddParity_1Stop,
        Cyvofen_Id_Modbus_Mode_8Bit_NoParity_1Stop,
        Cyvofen_Id_Modbus_Mode_8Bit_EvenParity_2Stop,
        Cyvofen_Id_Modbus_Mode_8Bit_OddParity_2Stop,
        Cyvofen_Id_Modbus_Mode_8Bit_NoParity_2Stop
    }

    public enum CommunicationPort : uint
    {
        /// <summary>
        /// RS232 is 0, so default(CommunicationPort) selects it.
        /// </summary>
        RS232 = 0,
        RS485 = 1
    }



}
