using System;
using Cyvofen.Fmsc.Projects;

namespace Cyvofen.Fmsc.Simulator.Memory
{
    /// <summary>
    /// Schnittstelle für SimulatorDeviceIO.
    /// </summary>
    public interface ISimulatorDeviceIo
    {
        /// <summary>
        /// Schreibt einen Wert in den Ausgangsbereich pro Gerät.
        /// </summary>
        /// <param name="projType">Projekt-Type</param>
        /// <param name="IoType">Die Adresse für setzen einer Ausgangs IO</param>
        /// <param name="deviceNum">Die Gerätenummer</param>
        /// <param name="address">Die Byte-Addresse</param>
        /// <param name="value">der zu schreibende Wert</param>
        /// <param name="bitmask">Die Bitmaske</param>
        void SetDeviceIo(ProjectType projType, DeviceIoType IoType, byte deviceNum, byte address, bool value, byte bitmask);
        /// <summary>
        /// Schreibt einen Wert in den Ausgangsbereich.
        /// </summary>
        void SetDeviceIo(ProjectType projType, DeviceIoType IoType, byte deviceNum, byte address, byte value);

        /// <summary>
        /// Schreibt einen Wert in den Ausgangsbereich.
        /// </summary>
        void SetDeviceIo(ProjectType projType, DeviceIoType IoType, byte deviceNum, byte address, ushort value);

        /// <summary>
        /// Schreibt einen Wert in den Ausgangsbereich.
        /// </summary>
        void SetDeviceIo(ProjectType projType, DeviceIoType IoType, byte deviceNum, byte address, uint value);


        /// <summary>
        /// Liefert den booleschen Wert aus dem Eingangsbereich des entsprechenden Gerätes.
        /// </summary>
        /// <param name="projType">Projekt-Type</param>
        /// <param name="IoType">Die Adresse für setzen einer Ausgangs IO</param>
        /// <param name="deviceNum">Die Gerätenummer</param>
        /// <param name="address">Die Byte-Addresse des IO's</param>
        /// <param name="bitmask">Die Bit-Adresse des IO's</param>
        /// <returns>Der Wert aus dem Eingangsbereich</returns>
        bool GetDeviceIoBool(ProjectType projType, DeviceIoType IoType, byte deviceNum, byte address, byte bitmask);


        /// <summary>
        /// Liefert den 8bit Wert aus dem Eingangsbereich des entsprechenden Gerätes.
        /// <para>Achtung: Hier wird die Device-Nummer genutzt, um den Offset im Ein-Ausgangsbereich zu bestimmen.</para>
        /// </summary>
        /// <param name="projType">Projekt-Type</param>
        /// <param name="IoType">Die Adresse für setzen einer Ausgangs IO</param>
        /// <param name="deviceNum">Die Gerätenummer</param>
        /// <param name="address">Die Byte-Addresse des IO's</param>
        /// <returns>Der Wert aus dem Eingangsbereich</returns>
        byte GetDeviceIo8bit(ProjectType projType, DeviceIoType IoType, byte deviceNum, byte address);

        /// <summary>
        /// Liefert den 16bit Wert aus dem Eingangsbereich des entsprechenden Gerätes.
        /// <para>Achtung: Hier wird die Device-Nummer genutzt, um den Offset im Ein-Ausgangsbereich zu bestimmen.</para>
        /// </summary>
        /// <param name="projType">Projekt-Type</param>
        /// <param name="IoType">Die Adresse für setzen einer Ausgangs IO</param>
        /// <param name="deviceNum">Die Gerätenummer</param>
        /// <param name="address">Die Byte-Addresse des IO's</param>
        /// <returns>Der Wert aus dem Eingangsbereich</returns>
        ushort GetDeviceIo16bit(ProjectType projType, DeviceIoType IoType, byte deviceNum, byte address);

        /// <summary>
        /// Liefert den 32bit Wert aus dem Eingangsbereich des entsprechenden Gerätes.
        /// <para>Achtung: Hier wird die Device-Nummer genutzt, um den Offset im Ein-Ausgangsbereich zu bestimmen.</para>
        /// </summary>
        /// <param name="projType">Projekt-Type</param>
        /// <param name="IoType">Die Adresse für setzen einer Ausgangs IO</param>
        /// <param name="deviceNum">Die Gerätenummer</param>
        /// <param name="address">Die Byte-Addresse des IO's</param>
        /// <returns>Der Wert aus dem Eingangsbereich</returns>
        uint GetDeviceIo32bit(ProjectType projType, DeviceIoType IoType, byte deviceNum, byte address);
        /// <summary>
        /// Clears the input and output areas of all devices of the selected project; the other
        /// project keeps its data.
        /// </summary>
        void ClearDeviceIo(ProjectType projType);
    }
}
