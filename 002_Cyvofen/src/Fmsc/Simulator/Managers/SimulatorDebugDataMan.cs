using Cyvofen.Core.Errorhandling;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Fmsc.Simulator.Memory;
using System.Reflection;
using System.Timers;
using Cyvofen.Fmsc.Communication;

namespace Cyvofen.Fmsc.Simulator.Managers
{
    /// <summary>
    /// Eine Implementierung der Interface ISimulatorDebugDataMan, die sich um die Weiterleitung
    /// von Debug-Daten an alle bekannten Lauscher dieser Daten leitet.  Zu vorgegebenen Zeiten
    /// sendet diese Implementierung Update-Events der Debug-Daten (Merker) und der
    /// Softwre-Timer an alle bei dieser Komponente bekannten Event-Lauscher.  Dazu
    /// werden die Merker und Timer zuerst in einem eigenen Daten-Struktur gecached, wobei nur
    /// diese Merker/Timer abgespeichert werden, die sich im Vergleich zu voher verändert haben.
    /// </summary>
    public class SimulatorDebugDataMan : ISimulatorDebugDataMan, IDebugData
    {
        private Timer _SendTimer;
        private bool _ResetMerker;
        private bool _ResetTimer;
        protected ErrorConfig _pEC = new ErrorConfig(Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.OblatraPs.ErrTxt_CyvofenOblatraLib.xml"), "CyvofenOblatraPS", 180);



        /// <summary>
        /// Speichert alle uInt-Timer.
        /// </summary>
        private List<DebugDataValue> _DebugTimer = new List<DebugDataValue>();
        /// <summary>
        /// Speichert alle Merker.
        /// </summary>
        private List<DebugDataValue> _DebugMemory = new List<DebugDataValue>();


        /// <summary>
        /// Speichert die Änderungen an den uInt-Timer.
        /// </summary>
        private List<DebugDataValue> _DebugTimerWithChanges = new List<DebugDataValue>();
        /// <summary>
        /// Speichert die Änderungen an den Merker.
        /// </summary>
        private List<DebugDataValue> _DebugMemoryWithChanges = new List<DebugDataValue>();


        private DateTime _LastDataSend = DateTime.MinValue;


        /// <summary>
        /// Wird im Konstruktor initialisiert und gibt das Interval zum senden der Daten
        /// ans Frontend vor.  ACHTUNG, darf nie auf 0 gesetzt werden, da dieser Wert
        /// immer größer 0 sein muss um den senden-Timer zu starten.
        /// </summary>
        private uint _IntervalDataChanged;


        /// <summary>
        /// An interval of 0 creates no send timer, and changes are then only kept in
        /// _DebugMemory/_DebugTimer and never queued for sending.
        /// </summary>
        public SimulatorDebugDataMan(UInt32 intervalDataChanged)
        {
            IntervalDataChanged = intervalDataChanged;
        }



        public event Action<DebugDataValue[]> EventMerkerChanged;

        public event Action<DebugDataValue[]> EventSoftTimerChanged;






        /// <summary>
        /// Builds the send timer on the first non-zero interval and reuses it after that. Setting 0
        /// later only stops the timer without dropping it, so _SendTimer stays non-null and commits
        /// keep being queued.
        /// </summary>
        private void updateTimer()
        {
            if (_IntervalDataChanged != 0)
            {
                if (_SendTimer == null)
                {
                    // System.Timers.Timer rejects an interval of 0, so this branch is only reached
                    // when the interval is non-zero.
                    _SendTimer = new Timer(_IntervalDataChanged);
                    _SendTimer.Enabled = true;
                    _SendTimer.Elapsed += this.handler_SendData;
                }
                else
                {
                    _SendTimer.Interval = _IntervalDataChanged;
                }

                // AutoReset true marks normal periodic mode; the commit methods set it to false
                // for a one-shot immediate send, and handler_SendData restores it.
                _SendTimer.AutoReset = true;
                _SendTimer.Start();
            }
            else
            {
                if (_SendTimer != null)
                {
                    _SendTimer.Stop();
                }
            }
        }






        /// <summary>
        /// Each set restarts or stops the send timer, so assigning the same value again still
        /// restarts the period.
        /// </summary>
        public uint IntervalDataChanged
        {
            get
            {
                return _IntervalDataChanged;
            }

            set
            {
                _IntervalDataChanged = value;
                updateTimer();
            }
        }



        public uint MerkerCount
        {
            get
            {
                uint count;

                count = Convert.ToUInt32(_DebugMemory.Count());

                return count;
            }
        }


        public uint SoftTimerCount
        {
            get
            {
                uint count;

                count = Convert.ToUInt32(_DebugTimer.Count());

                return count;
            }
        }






        /// <summary>
        /// Stores the value of a marker and queues it for the listeners only when the marker is new
        /// or its value has changed. Setting the same value again returns without queuing anything.
        /// </summary>
        public void CommitNewMerker(UInt16 address, UInt32 value)
        {
            DebugDataValue modifiedMemory;
            TimeSpan timeFromLastSend;
            DebugDataValue foundMemory;

            // A pending ResetDebugData is only carried out on the next commit, so the counts keep
            // their old values until then.
            lock (_DebugMemoryWithChanges)
            {
                if (_ResetMerker)
                {
                    _DebugMemoryWithChanges.Clear();
                    _DebugMemory.Clear();
                    _ResetMerker = false;
                }
            }


            lock (_DebugMemory)
            {
                foundMemory = _DebugMemory.FirstOrDefault(mem => mem.Number == address);

                if (foundMemory == null)
                {
                    modifiedMemory = new DebugDataValue(address, value);
                    // The first value of an unknown address counts as a change and is queued below
                    // like any other change.
                    _DebugMemory.Add(modifiedMemory);
                }
                else
                {
                    // Nur wenn der neue Wert vom alten abweicht (value != memoryData.Value) -> dann ein
                    // neuer Eintrag hinzufügen
                    if (foundMemory.Value != value)
                    {
                        // The same object is also held in the change list, so changing Value here
                        // also updates an entry that is already queued but not yet sent.
                        modifiedMemory = foundMemory;
                        modifiedMemory.Value = value;
                    }
                    // ansonst (wenn der Wert gleich bleibt) wird keine Änderung mitgeteilt
                    else
                    {
                        return;
                    }
                }



                // Wenn die Daten geändert wurden  und
                // der Timer auf Intervall gestelltwird (SendTimer ungleich NULL) ->
                // ... diese Daten in die Liste für die Weiterleitung ans Frontend eintragen
                if (_SendTimer != null)
                {
                    lock (_DebugMemoryWithChanges)
                    {
                        // Each address is queued at most once per send cycle; later changes only
                        // update the shared object, so the listeners get the latest value.
                        if (_DebugMemoryWithChanges.FirstOrDefault(mem => mem.Number == modifiedMemory.Number) == null)
                        {
                            _DebugMemoryWithChanges.Add(modifiedMemory);
                        }

                        // now check if the parameter "interval" is bigger than the last sent time of data changed
                        timeFromLastSend = DateTime.Now - _LastDataSend;
                        // After a quiet spell longer than the interval, the timer is switched to a
                        // 1 ms one-shot so the change goes out almost at once. Example: interval
                        // 100 ms and last send 250 ms ago, so this change is sent after about 1 ms
                        // instead of waiting for the next tick.
                        if (timeFromLastSend.TotalMilliseconds > _IntervalDataChanged)
                        {

                            if (_SendTimer.AutoReset == true)
                            {
                                lock (_SendTimer)
                                {
                                    // Checked again under the lock so that two commits running at
                                    // the same time do not both restart the timer.
                                    if (_SendTimer.AutoReset == true)
                                    {
                                        _SendTimer.Stop();
                                        _SendTimer.Interval = 1;
                                        _SendTimer.AutoReset = false;
                                        _SendTimer.Start();
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }



        /// <summary>
        /// Same rules as CommitNewMerker, applied to the software-timer lists.
        /// </summary>
        public void CommitNewSoftTimer(UInt16 timerNumber, UInt32 value)
        {
            DebugDataValue modifiedDebugDataValue;
            TimeSpan sendTimeInterval;
            DebugDataValue foundDebugDataValue;


            lock (_DebugTimerWithChanges)
            {
                if (_ResetTimer)
                {
                    _DebugTimerWithChanges.Clear();
                    _DebugTimer.Clear();
                    _ResetTimer = false;
                }
            }


            lock (_DebugTimer)
            {
                foundDebugDataValue = _DebugTimer.FirstOrDefault(timer => timer.Number == timerNumber);

                if (foundDebugDataValue == null)
                {
                    modifiedDebugDataValue = new DebugDataValue(timerNumber, value);
                    _DebugTimer.Add(modifiedDebugDataValue);
                }
                else
                {
                    // Nur wenn der neue Wert vom alten abweicht (value != memoryData.Value) -> dann ein
                    // neuer Eintrag hinzufügen
                    if (foundDebugDataValue.Value != value)
                    {
                        modifiedDebugDataValue = foundDebugDataValue;
                        modifiedDebugDataValue.Value = value;
                    }
                    // ansonst (wenn der Wert gleich bleibt) wird keine Änderung mitgeteilt
                    else
                    {
                        return;
                    }
                }



                // Wenn die Daten geändert wurden  und
                // der Timer auf Intervall gestelltwird (SendTimer ungleich NULL) ->
                // ... diese Daten in die Liste für die Weiterleitung ans Frontend eintragen
                if (_SendTimer != null)
                {
                    lock (_DebugTimerWithChanges)
                    {
                        if (_DebugTimerWithChanges.FirstOrDefault(tim => tim.Number == modifiedDebugDataValue.Number) == null)
                        {
                            _DebugTimerWithChanges.Add(modifiedDebugDataValue);
                        }

                        // now check if the parameter "interval" is bigger than the last sent time of data changed
                        sendTimeInterval = DateTime.Now - this._LastDataSend;
                        if (sendTimeInterval.TotalMilliseconds > this._IntervalDataChanged)
                        {
                            // Unlike the marker path there is no unlocked AutoReset check before
                            // the lock; the result is the same.
                            lock (_SendTimer)
                            {
                                if (_SendTimer.AutoReset == true)
                                {
                                    _SendTimer.Stop();
                                    _SendTimer.Interval = 1;
                                    _SendTimer.AutoReset = false;
                                    _SendTimer.Start();
                                }
                            }
                        }
                    }
                }

            }
        }







        /// <summary>
        /// Runs on a thread-pool thread. After a one-shot send it brings the timer back to the
        /// periodic interval.
        /// </summary>
        private void handler_SendData(object sender, ElapsedEventArgs e)
        {
            this.sendEvents();

            lock (_SendTimer)
            {
                if (_SendTimer.AutoReset == false)
                {
                    _SendTimer.Stop();
                    _SendTimer.Interval = _IntervalDataChanged;
                    _SendTimer.AutoReset = true;
                    _SendTimer.Start();
                }
            }
        }


        /// <summary>
        /// Takes a copy of each change list and clears it under the lock, then raises the events
        /// outside the lock, so commits that arrive during a listener call go to the next batch.
        /// </summary>
        private void sendEvents()
        {
            bool dataSent = false;
            DebugDataValue[] changedMemories = null, changedSoftTimers = null;



            // If there are some memories/Timers in the forced-debug-memory list, send them to the listeners
            lock (_DebugMemoryWithChanges)
            {
                changedMemories = _DebugMemoryWithChanges.ToArray();
                _DebugMemoryWithChanges.Clear();
            }


            // An empty batch raises no event and does not move _LastDataSend forward.
            if (changedMemories.Length > 0)
            {
                if (EventMerkerChanged != null)
                {
                    this.EventMerkerChanged(changedMemories);
                }
                dataSent = true;
            }



            lock (_DebugTimerWithChanges)
            {
                changedSoftTimers = _DebugTimerWithChanges.ToArray();
                _DebugTimerWithChanges.Clear();
            }


            if (changedSoftTimers.Length > 0)
            {

                if (EventSoftTimerChanged != null)
                {
                    this.EventSoftTimerChanged(changedSoftTimers);
                }

                dataSent = true;
            }




            // Reset the last-sent-time
            if (dataSent)
            {
                // The time is only updated when something was sent, so a long spell with no
                // changes makes the next commit trigger an immediate send.
                this._LastDataSend = DateTime.Now;
            }
        }





        /// <summary>
        /// Only sets flags. The lists are cleared lazily by the next CommitNewMerker or
        /// CommitNewSoftTimer call, each for its own list.
        /// </summary>
        public void ResetDebugData()
        {
            _ResetMerker = true;
            _ResetTimer = true;
        }
    }
}
