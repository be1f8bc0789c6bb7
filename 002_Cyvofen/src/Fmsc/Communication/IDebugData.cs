using System;

namespace Cyvofen.Fmsc.Communication
{
    /// <summary>
    /// Stellt die Livedaten des Gerätes zur Verfügung
    /// </summary>
    public interface IDebugData
    {
        /// <summary>
        /// Both events deliver the changed values as arrays of DebugDataValue.
        /// </summary>
        uint IntervalDataChanged { get; set; }
        event Action<DebugDataValue[]> EventMerkerChanged;
        uint MerkerCount { get; }
        event Action<DebugDataValue[]> EventSoftTimerChanged;
        uint SoftTimerCount { get; }
        void ResetDebugData();
    }
}
