using System;
using Cyvofen.Fmsc.Projects;

namespace Cyvofen.Fmsc.Simulator.Memory
{
    /// <summary>
    /// Schnittstelle für Speicher (Resources).
    /// </summary>
    public interface ISimulatorResources
    {
        /// <summary>
        /// Schreibt einen Wert im Merkerbereich des Systems
        /// </summary>
        /// <param name="projType">Projekt-Variante, Main oder Simuulation</param>
        /// <param name="address">die Adresse im Merkerbereich</param>
        /// <param name="value">der zu schreibende Wert</param>
        void SetResourceMem(ProjectType projType, ushort address, bool value);

        /// <summary>
        /// Schreibt einen Wert im Merkerbereich des Systems
        /// </summary>
        void SetResourceMem(ProjectType projType, ushort address, byte value);

        /// <summary>
        /// Schreibt einen Wert im Merkerbereich des Systems
        /// </summary>
        void SetResourceMem(ProjectType projType, ushort address, ushort value);

        /// <summary>
        /// Schreibt einen Wert im Merkerbereich des Systems
        /// </summary>
        void SetResourceMem(ProjectType projType, ushort address, uint value);


        /// <summary>
        /// Liefert den booleschen Wert aus dem Merker des entsprechenden Gerätes, dabei wird bitweise Gerechnet
        /// Das angegebene Bit wird aus der angegebenen Speicheradresse extrahiert
        /// </summary>
        /// <param name="projType">Projekt-Variante, Main oder Simuulation</param>
        /// <param name="address">die Speicheradresse</param>
        /// <returns>Der Wert aus dem Eingangsbereich</returns>
        bool GetResourceMemBool(ProjectType projType, ushort address);

        /// <summary>
        /// Liefert den 8bit Wert aus dem Merker des entsprechenden Gerätes, dabei wird 8Bitgerechnet
        /// </summary>
        byte GetResourceMem8bit(ProjectType projType, ushort address);

        /// <summary>
        /// Liefert den 16bit Wert aus dem Merker des entsprechenden Gerätes, dabei wird 16Bitgerechnet
        /// </summary>
        ushort GetResourceMem16bit(ProjectType projType, ushort address);

        /// <summary>
        /// Liefert den 32bit Wert aus dem Merkerbereich des entsprechenden Gerätes, dabei wird 32Bitgerechnet
        /// </summary>
        uint GetResourceMem32bit(ProjectType projType, ushort address);


        /// <summary>
        /// Lege den Bereich für die Timerzähler an, Basis, im Simulator nur ein allgemeiner Wert
        /// im Realbetrieb vom System vorgegeben
        /// </summary>
        /// <param name="projType">der zu bestimmende Speicher</param>
        /// <param name="timersCount">Timer Anzahl festlegen</param>
        /// <param name="timerStep">Timer Schritte festlegen</param>
        void CreateTimerResources(ProjectType projType, ushort timersCount, int timerStep);

        /// <summary>
        /// Increase Timer allgemeiner Fkt. im Simulator, Ankommende Ticks werden hierüber gezählt
        /// </summary>
        /// <param name="projType">der zu bestimmende Speicher</param>
        /// <param name="timerNumber">die Timernummer</param>
        void IncreaseTimerValue(ProjectType projType, ushort timerNumber);

        /// <summary>
        /// Liefert den Zustand des Timers zurück in unserem Fall ein UINT
        /// </summary>
        /// <param name="projType">der zu bestimmende Speicher</param>
        /// <param name="timerNumber">die Timernummer</param>
        /// <returns></returns>
        uint GetTimerValue(ProjectType projType, ushort timerNumber);

        /// <summary>
        /// Resettet den Timer auf den Initialwert
        /// </summary>
        /// <param name="projType">der zu bestimmende Speicher</param>
        /// <param name="timerNumber">die Timernummer</param>
        void ResetTimerValue(ProjectType projType, ushort timerNumber);

        /// <summary>
        /// Clears the flag and timer memory of the selected project only.
        /// </summary>
        void ClearSystemMemory(ProjectType projType);


    }
}
