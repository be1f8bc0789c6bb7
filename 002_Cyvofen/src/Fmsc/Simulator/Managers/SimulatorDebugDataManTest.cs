/*
 * NUnit tests for SimulatorDebugDataMan. The constructor and IntervalDataChanged tests check that
 * each interval value read back matches the one passed in. The count tests commit generated
 * numbers and values with an interval of 0, so only the stored lists grow and no change is queued
 * for sending. The two handlers compare event arrays against the arrays kept in the fields.
 * _TestCaseNr selects which of the expectations labelled CASE-1 to CASE-4 applies.
 */
using Cyvofen.Fmsc.Communication;
using Cyvofen.Fmsc.Simulator.Memory;
using NUnit.Framework;
using System;
using System.Collections.Generic;

namespace Cyvofen.Fmsc.Simulator.Managers
{
    [TestFixture]
    public class SimulatorDebugDataManTest
    {
        /// <summary>
        /// Overrides nothing, so any call to Start, Stop or IsRunning on it throws
        /// NotImplementedException from the template.
        /// </summary>
        public class SimulatorRuntimeStub : SimulatorRuntimeStubTemplate
        {
        }



        private bool _IsEventFmscDeviceUsbDisconnectedRaised;
        private string _TestCaseNr;
        /// <summary>
        /// Set to true by the matching handler, so a test can check afterwards whether the event
        /// fired at all.
        /// </summary>
        private bool _IsEventMerkerChangedRaised;
        /// <summary>
        /// Must be created before either handler runs, because both handlers append the current
        /// time to it without a null check.
        /// </summary>
        private List<DateTime> _EventTimes;
        private bool _IsEventSoftTimerChangedRaised;
        private DateTime _DateTimeBeforeMethodCall;
        /// <summary>
        /// Inputs kept in fields so the handlers can check event contents against them by index;
        /// index 0 is the value committed first.
        /// </summary>
        private UInt16[] _MerkerAddresses;
        private UInt32[] _MerkerValues;
        private UInt16[] _TimerNums;
        private UInt32[] _TimerValues;




        [Test]
        public void Test_Constructor()
        {
            SimulatorDebugDataMan simulatorDebugDataMan;
            // Interval 0 stores the value but creates no send timer, because updateTimer only
            // builds the timer for a non-zero interval; the getter still returns 0.
            uint[] intervals = { 0, 5, 13, 17, 29 };


            foreach (uint interval in intervals)
            {
                simulatorDebugDataMan = new SimulatorDebugDataMan(interval);
                Assert.AreEqual(interval, simulatorDebugDataMan.IntervalDataChanged, "Der übergebene Wert ist nicht über die entsprechende Property verfügbar");
            }
        }



        [Test]
        public void Test_IntervalDataChanged()
        {
            // Starting at 0 leaves the send timer null. The first assignment of 3 creates the
            // timer, and the later values only change its Interval.
            SimulatorDebugDataMan simulatorDebugDataMan = new SimulatorDebugDataMan(0);
            uint[] intervals = { 3, 8, 12, 19, 24 };

            foreach (uint interval in intervals)
            {
                simulatorDebugDataMan.IntervalDataChanged = interval;
                Assert.AreEqual(interval, simulatorDebugDataMan.IntervalDataChanged, "Die IntervalDataChanged-Get liefert den falschen Wert");
            }
        }



        [Test]
        public void Test_MerkerCount()
        {
            SimulatorDebugDataMan simulatorDebugDataMan;
            int count = 29;


            // MerkerCount equals count only if these 29 addresses are distinct, because
            // CommitNewMerker updates the existing entry for a repeated address instead of adding
            // one.
            _MerkerAddresses = SimuTestdataProvider.UInt16Array(count);
            _MerkerValues = SimuTestdataProvider.UInt32Array(count);


            // With interval 0 no send timer exists, so CommitNewMerker stores entries but queues
            // no changes and raises no events.
            simulatorDebugDataMan = new SimulatorDebugDataMan(0);


            for (int i = 0; i < count; i++)
            {
                simulatorDebugDataMan.CommitNewMerker(_MerkerAddresses[i], _MerkerValues[i]);
            }


            Assert.AreEqual(count, simulatorDebugDataMan.MerkerCount, "Die MerkerCount-Property liefert den falschen Wert");

        }



        [Test]
        public void Test_SoftTimerCount()
        {
            SimulatorDebugDataMan simulatorDebugDataMan;
            int count = 15;


            UInt16[] addresses = SimuTestdataProvider.UInt16Array(count);
            UInt32[] values = SimuTestdataProvider.UInt32Array(count);


            simulatorDebugDataMan = new SimulatorDebugDataMan(0);


            for (int i = 0; i < count; i++)
            {
                simulatorDebugDataMan.CommitNewSoftTimer(addresses[i], values[i]);
            }


            // As with Merker, a repeated timer number would be merged into one entry and the count
            // would fall below 15.
            Assert.AreEqual(count, simulatorDebugDataMan.SoftTimerCount, "Die SoftTimerCount-Property liefert den falschen Wert");

        }



        [Test]
        public void Test_CommitNewMerker()
        {
        }



        [Test]
        public void Test_CommitNewSoftTimer()
        {
        }




        /// <summary>
        /// Checks one EventMerkerChanged batch. For a case name it does not know, it checks only
        /// that the array is not null.
        /// </summary>
        private void handler_cut_EventMerkerChanged(DebugDataValue[] changedMerkers)
        {
            _EventTimes.Add(DateTime.Now);
            _IsEventMerkerChangedRaised = true;


            Assert.IsNotNull(changedMerkers, "Der Übergabe-Parameter darf nicht null sein");


            // CASE-1 expects a batch that holds only the first committed Merker.
            if (_TestCaseNr == "CASE-1")
            {
                Assert.AreEqual(1, changedMerkers.Length, "Es müss 1 vorhanden sein");
                Assert.AreEqual(_MerkerAddresses[0], changedMerkers[0].Number, "Es wurde eine falsche Merker-Number gesetzt");
                Assert.AreEqual(_MerkerValues[0], changedMerkers[0].Value, "Es wurde eine falsche Merker-Value gesetzt");
            }
            else if (_TestCaseNr == "CASE-2")
            {
                // Expects every address except the first, in commit order. The change list keeps
                // the order in which each number first changed, and it does not add a number again
                // while that number is still waiting to be sent.
                Assert.AreEqual(_MerkerAddresses.Length - 1, changedMerkers.Length, "Es müssen Alle-Merker (außer 1) vorhanden sein");
                for (uint i = 1; i < _MerkerAddresses.Length; i++)
                {
                    Assert.AreEqual(_MerkerAddresses[i], changedMerkers[i - 1].Number, "Es wurde eine falsche Merker-Number gesetzt");
                    Assert.AreEqual(_MerkerValues[i], changedMerkers[i - 1].Value, "Es wurde eine falsche Merker-Value gesetzt");
                }
            }
            else if (_TestCaseNr == "CASE-3")
            {
                Assert.AreEqual(1, changedMerkers.Length, "Es muss 1-Merker vorhanden sein");
                Assert.AreEqual(_MerkerAddresses[4], changedMerkers[0].Number, "Es wurde eine falsche Merker-Number gesetzt");
                Assert.AreEqual(_MerkerValues[4], changedMerkers[0].Value, "Es wurde eine falsche Merker-Value gesetzt");
            }
            else if (_TestCaseNr == "CASE-4")
            {
                // Expects exactly the entries for indices 5 and 8, in that order. Only those two
                // changed after the previous batch was sent and cleared.
                Assert.AreEqual(2, changedMerkers.Length, "Es müssen 2-Merker vorhanden sein");
                Assert.AreEqual(_MerkerAddresses[5], changedMerkers[0].Number, "Es wurde eine falsche Merker-Number gesetzt");
                Assert.AreEqual(_MerkerValues[5], changedMerkers[0].Value, "Es wurde eine falsche Merker-Value gesetzt");
                Assert.AreEqual(_MerkerAddresses[8], changedMerkers[1].Number, "Es wurde eine falsche Merker-Number gesetzt");
                Assert.AreEqual(_MerkerValues[8], changedMerkers[1].Value, "Es wurde eine falsche Merker-Value gesetzt");
            }
        }



        /// <summary>
        /// Uses the same case scheme as the Merker handler, applied to the timer number and value
        /// arrays.
        /// </summary>
        private void handler_cut_EventSoftTimerChanged(DebugDataValue[] changedSoftTimers)
        {
            _EventTimes.Add(DateTime.Now);
            _IsEventSoftTimerChangedRaised = true;


            Assert.IsNotNull(changedSoftTimers, "Der Übergabe-Parameter darf nicht null sein");


            if (_TestCaseNr == "CASE-1")
            {
                Assert.AreEqual(1, changedSoftTimers.Length, "Es müss 1 SoftTimer vorhanden sein");
                Assert.AreEqual(_TimerNums[0], changedSoftTimers[0].Number, "Es wurde eine falsche SoftTimer-Number gesetzt");
                Assert.AreEqual(_TimerValues[0], changedSoftTimers[0].Value, "Es wurde eine falsche SoftTimer-Value gesetzt");
            }
            else if (_TestCaseNr == "CASE-2")
            {
                Assert.AreEqual(_TimerNums.Length - 1, changedSoftTimers.Length, "Es müssen Alle-SoftTimer (außer 1) vorhanden sein");
                for (uint i = 1; i < _TimerNums.Length; i++)
                {
                    Assert.AreEqual(_TimerNums[i], changedSoftTimers[i - 1].Number, "Es wurde eine falsche Merker-Number gesetzt");
                    Assert.AreEqual(_TimerValues[i], changedSoftTimers[i - 1].Value, "Es wurde eine falsche Merker-Value gesetzt");
                }
            }
            else if (_TestCaseNr == "CASE-3")
            {
                Assert.AreEqual(1, changedSoftTimers.Length, "Es muss 1-SoftTimer vorhanden sein");
                Assert.AreEqual(_TimerNums[4], changedSoftTimers[0].Number, "Es wurde eine falsche SoftTimer-Number gesetzt");
                Assert.AreEqual(_TimerValues[4], changedSoftTimers[0].Value, "Es wurde eine falsche SoftTimer-Value gesetzt");
            }
            else if (_TestCaseNr == "CASE-4")
            {
                Assert.AreEqual(2, changedSoftTimers.Length, "Es müssen 2-SoftTimer vorhanden sein");
                Assert.AreEqual(_TimerNums[5], changedSoftTimers[0].Number, "Es wurde eine falsche SoftTimer-Number gesetzt");
                Assert.AreEqual(_TimerValues[5], changedSoftTimers[0].Value, "Es wurde eine falsche SoftTimer-Value gesetzt");
                Assert.AreEqual(_TimerNums[8], changedSoftTimers[1].Number, "Es wurde eine falsche SoftTimer-Number gesetzt");
                Assert.AreEqual(_TimerValues[8], changedSoftTimers[1].Value, "Es wurde eine falsche SoftTimer-Value gesetzt");
            }
        }
    }
}
