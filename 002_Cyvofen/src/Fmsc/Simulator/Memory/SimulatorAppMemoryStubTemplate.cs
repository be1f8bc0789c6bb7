using System;
using Cyvofen.Core.Errorhandling;

namespace Cyvofen.Fmsc.Simulator.Memory
{
    /// <summary>
    /// Diese Klasse simuliert Speicher von Cyvofen Mitosis Simple Controller. Diese Klasse arbeitet als ISimulatorAppMemory Schnittstelle
    /// </summary>
    public class SimulatorAppMemoryStubTemplate : ISimulatorAppMemory
    {
        #region ISimulatorAppMemory Members

        /// <summary>
        /// Wert dem Eingangsspeicher hinzufügen
        /// </summary>
        /// <param name="projType">Parameter <see cref="ProjectType"/> gibt an, ob es um die Eingang von der Hauptapplikation oder um die von der Simulatorapplikation geht</param>
        /// <param name="value">Wert, der dem Eingangsspeicher hinzugefügt werden soll</param>
        /// <exception>Wird von dieser Klasse nicht ausgelöst. In implementierter Klassen kann diese Exception auftreten</exception>
        public virtual void AddValueToInput(ProjectType projType, UInt32 value)
        {
            // Every member throws NotImplementedException; they are virtual so a test stub can
            // override only the calls it needs.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Lese eingangswerte aus
        /// </summary>
        /// <param name="projType">Parameter <see cref="ProjectType"/> gibt an, ob es um die Eingang von der Hauptapplikation oder um die von der Simulatorapplikation geht</param>
        /// <returns>Der Eingangsspeicher</returns>
        public virtual UInt32[] GetInput(ProjectType projType)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Setzt den Eingangsspeicher zurück
        /// </summary>
        /// <param name="projType">Parameter <see cref="ProjectType"/> gibt an, ob es um die Eingang von der Hauptapplikation oder um die von der Simulatorapplikation geht</param>
        public virtual void ClearInput(ProjectType projType)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Weist den Ausgangsspeichr neueniwert zu
        /// </summary>
        /// <param name="projType">Parameter <see cref="ProjectType"/> gibt an, ob es um die Ausgang von der Hauptapplikation oder um die von der Simulatorapplikation geht</param>
        /// <param name="outputArray">Der eingangswert, der dem Ausgangsspeicher zugeordnet wird</param>
        public virtual void SetOutput(ProjectType projType, UInt32[] outputArray)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Liest ein Wert vom Ausgang
        /// </summary>
        /// <param name="projType">Parameter <see cref="ProjectType"/> gibt an, ob es um die Ausgang von der Hauptapplikation oder um die von der Simulatorapplikation geht</param>
        /// <returns>Der Wert, aus dem Ausgang</returns>
        public virtual UInt32 GetValueFromOutput(ProjectType projType)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gibt die Länge der Ausgang zurück
        /// </summary>
        /// <param name="projType">Parameter <see cref="ProjectType"/> gibt an, ob es um die Ausgang von der Hauptapplikation oder um die von der Simulatorapplikation geht</param>
        /// <returns>Länge der Ausgang</returns>
        /// <exception>Wird von dieser Klasse nicht ausgelöst. In implementierter Klassen kann diese Exception auftreten</exception>
        public virtual Int32 GetOutputSize(ProjectType projType)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Setzt den Ausganmgspeicher zurück
        /// </summary>
        /// <param name="projType">Parameter <see cref="ProjectType"/> gibt an, ob es um die Ausgang von der Hauptapplikation oder um die von der Simulatorapplikation geht</param>
        public virtual void ClearOutput(ProjectType projType)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Setzt den Speicher zurück
        /// </summary>
        /// <param name="projType">Parameter <see cref="ProjectType"/> gibt an, ob es um die Speicher von der Hauptapplikation oder um die von der Simulatorapplikation geht</param>
        public virtual void MemoryReset(ProjectType projType)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
