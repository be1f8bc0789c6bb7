using System;
using System.Collections.Generic;

namespace Cyvofen.Fmsc.Communication
{
    /// <summary>
    /// Live data of a device connected over USB. ConnectedDevice hands in each part of the live
    /// debug stream: the soft timers as one 32-bit value per 4 bytes, the merkers as one byte
    /// each, both numbered from 0 in stream order. Only values that differ from the last known
    /// ones are reported, at most once per IntervalDataChanged milliseconds; changes that come in
    /// sooner are kept and reported with the next commit after the interval.
    /// </summary>
    public class DebugDataUsb : IDebugData
    {
        private readonly ConnectedDevice _Device;
        private readonly Dictionary<uint, uint> _SoftTimers = new Dictionary<uint, uint>();
        private readonly Dictionary<uint, uint> _Merkers = new Dictionary<uint, uint>();
        private readonly Dictionary<uint, uint> _PendingSoftTimers = new Dictionary<uint, uint>();
        private readonly Dictionary<uint, uint> _PendingMerkers = new Dictionary<uint, uint>();
        private DateTime _LastSoftTimerSend = DateTime.MinValue;
        private DateTime _LastMerkerSend = DateTime.MinValue;

        public DebugDataUsb(uint intervalDataChanged, ConnectedDevice device)
        {
            IntervalDataChanged = intervalDataChanged;
            _Device = device;
        }

        public uint IntervalDataChanged { get; set; }

        public event Action<DebugDataValue[]> EventMerkerChanged;

        public event Action<DebugDataValue[]> EventSoftTimerChanged;

        public uint MerkerCount
        {
            get { lock (_Merkers) return (uint)_Merkers.Count; }
        }

        public uint SoftTimerCount
        {
            get { lock (_SoftTimers) return (uint)_SoftTimers.Count; }
        }

        /// <summary>
        /// Forgets all known values, so the next commit reports every value again.
        /// </summary>
        public void ResetDebugData()
        {
            lock (_SoftTimers)
            {
                _SoftTimers.Clear();
                _PendingSoftTimers.Clear();
            }
            lock (_Merkers)
            {
                _Merkers.Clear();
                _PendingMerkers.Clear();
            }
        }

        public void CommitNewSoftTimer(byte[] data)
        {
            DebugDataValue[] changes;
            lock (_SoftTimers)
            {
                for (int i = 0; i + 4 <= data.Length; i += 4)
                    takeValue(_SoftTimers, _PendingSoftTimers, (uint)(i / 4), BitConverter.ToUInt32(data, i));
                changes = takeDue(_PendingSoftTimers, ref _LastSoftTimerSend);
            }
            if (changes != null && EventSoftTimerChanged != null)
                EventSoftTimerChanged(changes);
        }

        public void CommitNewMerker(byte[] data)
        {
            DebugDataValue[] changes;
            lock (_Merkers)
            {
                for (int i = 0; i < data.Length; i++)
                    takeValue(_Merkers, _PendingMerkers, (uint)i, data[i]);
                changes = takeDue(_PendingMerkers, ref _LastMerkerSend);
            }
            if (changes != null && EventMerkerChanged != null)
                EventMerkerChanged(changes);
        }

        private static void takeValue(Dictionary<uint, uint> known, Dictionary<uint, uint> pending, uint number, uint value)
        {
            uint old;
            if (!known.TryGetValue(number, out old) || old != value)
            {
                known[number] = value;
                pending[number] = value;
            }
        }

        /// <summary>
        /// Returns the pending changes once the interval since the last report has passed, or
        /// null while it has not or nothing changed.
        /// </summary>
        private DebugDataValue[] takeDue(Dictionary<uint, uint> pending, ref DateTime lastSend)
        {
            DateTime now = DateTime.Now;
            if (pending.Count == 0 || (now - lastSend).TotalMilliseconds < IntervalDataChanged)
                return null;
            List<DebugDataValue> changes = new List<DebugDataValue>();
            foreach (KeyValuePair<uint, uint> p in pending)
                changes.Add(new DebugDataValue(p.Key, p.Value));
            pending.Clear();
            lastSend = now;
            return changes.ToArray();
        }
    }
}
