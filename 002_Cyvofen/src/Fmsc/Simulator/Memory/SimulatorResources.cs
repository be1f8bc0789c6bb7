/*
 * Simulated merker memory and software timers are kept separately for a main project and a
 * simulator project, each addressed by a ushort, and every value width is stored as a uint. Each
 * setter picks the dictionary and debug data manager by ProjectType, stores the value, and reports
 * it through CommitNewMerker. Timer increments and resets report through CommitNewSoftTimer.
 * Reading an address that was never written returns zero or false, while timer calls throw
 * FE_ErrorException when the number lies outside the table that CreateTimerResources must build
 * first. A nested NUnit fixture drives these paths against a stub that records every commit in
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvofen.Fmsc.Simulator.Managers;
using Cyvofen.Core.Errorhandling;

namespace Cyvofen.Fmsc.Simulator.Memory
{
    /// <summary>
    /// Implementation des SimulatorResources (mit integriertem Error-Handling und Test-Interface).
    /// </summary>
    public class SimulatorResources : ISimulatorResources
    {
        #region private members

        /// <summary>
        /// Debug data manager that receives every merker and timer commit for the main project, and
        /// whose data ClearSystemMemory resets for it. It is set once in the constructor, which
        /// rejects null, so later methods call it without a null test.
        /// </summary>
        ISimulatorDebugDataMan _MainDebugDataMan = null;
        /// <summary>
        /// Same role for the simulator project; it is chosen whenever a call passes
        /// ProjectType.SimulatorProject.
        /// </summary>
        ISimulatorDebugDataMan _SimuDebugDataMan = null;
        /// <summary>
        /// Error configuration used for every FE_ErrorException thrown here. The nested tests
        /// expect each thrown Error(_EC, a, b) as Error(a, b, 177), where 177 is the last argument
        /// given to this configuration.
        /// </summary>
        ErrorConfig _EC = new ErrorConfig(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.OblatraPs.ErrTxt_CyvofenOblatraLib.xml"), "CyvofenOblatraPS", 177);
        /// <summary>
        /// Merker memory of the main project, mapping address to value with every width widened to
        /// uint. Entries appear only when written, so the getters must treat a missing key as zero.
        /// </summary>
        Dictionary<ushort, uint> _MainResourceData = new Dictionary<ushort, uint>();
        /// <summary>
        /// Separate merker memory for the simulator project, so writes to one project never show up
        /// in reads of the other.
        /// </summary>
        Dictionary<ushort, uint> _SimuResourceData = new Dictionary<ushort, uint>();
        /// <summary>
        /// Software timer table of the main project. After CreateTimerResources its keys run
        /// contiguously from 0 to count minus one, which the range checks in the timer methods rely
        /// on.
        /// </summary>
        Dictionary<ushort, uint> _MainResourceTimer = new Dictionary<ushort, uint>();
        /// <summary>
        /// Software timer table of the simulator project, built and range-checked the same way as
        /// the main table.
        /// </summary>
        Dictionary<ushort, uint> _SimuResourceTimer = new Dictionary<ushort, uint>();
        /// <summary>
        /// Amount added to a timer per IncreaseTimerValue call. One field serves both projects, so
        /// the step passed to the most recent CreateTimerResources call applies to the timers of
        /// both tables.
        /// </summary>
        int _TimerInc = 0;

        #endregion


        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="mainDebugDataManager"></param>
        /// <param name="simuDebugDataManager"></param>
        public SimulatorResources(ISimulatorDebugDataMan mainDebugDataManager, ISimulatorDebugDataMan simuDebugDataManager)
        {
            // Parameter checks
            if (mainDebugDataManager == null)
            {
                // The main manager is checked before anything is assigned, so a null argument
                // leaves no instance at all; Test_Constructor expects this case as Error(1, 1,
                // 177).
                ErrorConfig ec = _EC; uint number = 1;
                throw new FE_ErrorException(new Error(ec, 1, number));
            }
            if (simuDebugDataManager == null)
            {
                ErrorConfig ec = _EC; uint number = 1;
                // The code pair (2, 1) tells a missing simulator manager apart from a missing main
                // manager; the test expects Error(2, 1, 177).
                throw new FE_ErrorException(new Error(ec, 2, number));
            }
            // Memberfields Initialisation
            _MainDebugDataMan = mainDebugDataManager;
            // Both managers are stored only after both checks pass, so no method ever sees a null
            // manager.
            _SimuDebugDataMan = simuDebugDataManager;
        }

        /// <summary>
        /// Setzen Wert für Merker.
        /// </summary>
        /// <param name="projType">PS oder MainPS Merker werden Ziel</param>
        /// <param name="address">Speicheradresse</param>
        /// <param name="value">Wert der gespeichert wird</param>
        public void SetResourceMem(ProjectType projType, ushort address, bool value)
        {
            // Any ProjectType value other than SimulatorProject falls back to the main project,
            // both for the debug manager and for the memory chosen below.
            var debugDataMan = _MainDebugDataMan;
            if (projType == ProjectType.SimulatorProject)
            {
                debugDataMan = _SimuDebugDataMan;
            }
            var resourceData = _MainResourceData;
            if (projType == ProjectType.SimulatorProject)
            {
                resourceData = _SimuResourceData;
            }
            // Speicher anlegen falls noch nicht vorhanden
            if(!resourceData.ContainsKey(address))
            {
                // A new address first gets 0 and is overwritten just below, so the dictionary
                // grows only through writes and never through reads.
                resourceData.Add(address, 0);
            }

            // Wert setzen
            uint merkerValue = value ? uint.MaxValue : uint.MinValue;
            // True is stored as all bits set and false as 0. Reading the same address through the
            // 8-, 16- or 32-bit getters therefore yields 255, 65535 or 4294967295 for true, and 0
            // for false.
            resourceData[address] = merkerValue;
            // The debug manager receives the stored uint, not the bool, so it sees uint.MaxValue
            // for true; testWriteResourcesGeneric expects exactly that value in the stub.
            debugDataMan.CommitNewMerker(address, merkerValue);   // debug info   
        }



        /// <summary>
        /// Setzen Wert für Merker.
        /// </summary>
        /// <param name="projType">PS oder MainPS Merker werden Ziel</param>
        /// <param name="address">Speicheradresse</param>
        /// <param name="value">Wert der gespeichert wird</param>
        public void SetResourceMem(ProjectType projType, ushort address, byte value)
        {
            var debugDataManager = _MainDebugDataMan;
            if (projType == ProjectType.SimulatorProject)
            {
                debugDataManager = _SimuDebugDataMan;
            }
            var resourceData = _MainResourceData;
            if (projType == ProjectType.SimulatorProject)
            {
                resourceData = _SimuResourceData;
            }
            // Speicher anlegen falls noch nicht vorhanden
            if (!resourceData.ContainsKey(address))
            {
                resourceData.Add(address, 0);
            }

            // Wert setzen
            resourceData[address] = Convert.ToUInt32(value);
            // The byte was zero-extended on the line above, so 0xAB is stored and committed as
            // 171. The commit reads back the entry just written, so it always equals the stored
            // value.
            debugDataManager.CommitNewMerker(address, resourceData[address]);   // debug info   
        }

        /// <summary>
        /// Setzen Wert für Merker.
        /// </summary>
        /// <param name="projType">PS oder MainPS Merker werden Ziel</param>
        /// <param name="address">Speicheradresse</param>
        /// <param name="value">Wert der gespeichert wird</param>
        public void SetResourceMem(ProjectType projType, ushort address, ushort value)
        {
            var debugDataManager = _MainDebugDataMan;
            if (projType == ProjectType.SimulatorProject)
            {
                debugDataManager = _SimuDebugDataMan;
            }
            var resourceData = _MainResourceData;
            if (projType == ProjectType.SimulatorProject)
            {
                resourceData = _SimuResourceData;
            }
            // Speicher anlegen falls noch nicht vorhanden
            if (!resourceData.ContainsKey(address))
            {
                resourceData.Add(address, 0);
            }

            // Wert setzen
            resourceData[address] = Convert.ToUInt32(value);
            // The ushort is zero-extended the same way, so 0xBEEF becomes 0x0000BEEF. A later
            // GetResourceMem8bit on this address returns only the low byte, 0xEF.
            debugDataManager.CommitNewMerker(address, resourceData[address]);   // debug info   
        }

        /// <summary>
        /// Setzen Wert für Merker.
        /// </summary>
        /// <param name="projType">PS oder MainPS Merker werden Ziel</param>
        /// <param name="address">Speicheradresse</param>
        /// <param name="value">Wert der gespeichert wird</param>
        public void SetResourceMem(ProjectType projType, ushort address, uint value)
        {
            var debugDataManager = _MainDebugDataMan;
            if (projType == ProjectType.SimulatorProject)
            {
                debugDataManager = _SimuDebugDataMan;
            }
            var resourceData = _MainResourceData;
            if (projType == ProjectType.SimulatorProject)
            {
                resourceData = _SimuResourceData;
            }
            // Speicher anlegen falls noch nicht vorhanden
            if (!resourceData.ContainsKey(address))
            {
                resourceData.Add(address, 0);
            }

            // Wert setzen
            resourceData[address] = value;
            // The full 32-bit value is stored and committed unchanged, and the narrower getters
            // truncate it on read. For example, 0x12345678 reads back as 0x5678 through the 16-bit
            // getter and as 0x78 through the 8-bit one.
            debugDataManager.CommitNewMerker(address, value);   // debug info   
        }

        /// <summary>
        /// Clear Systemmemory (Merker, Timer, ect.).
        /// </summary>
        /// <param name="projType">PS oder MainPS Merker werden Ziel</param>
        public void ClearSystemMemory(ProjectType projType)
        {
            // Same project selection as the setters use: anything but SimulatorProject targets the
            // main project.
            var resourceData = projType == ProjectType.SimulatorProject ? _SimuResourceData : _MainResourceData;
            var debugDataManager = projType == ProjectType.SimulatorProject ? _SimuDebugDataMan : _MainDebugDataMan;

            // Once the dictionary is empty, every address reads as 0 or false again until it is
            // rewritten. The other project's memory is left as it was.
            resourceData.Clear();
            // The chosen project's debug manager is reset right after its memory, so the two are
            // cleared together.
            debugDataManager.ResetDebugData();
        }

        /// <summary>
        /// Holen Wert für Merker.
        /// </summary>
        /// <param name="projType">PS oder MainPS Merker werden Ziel</param>
        /// <param name="address">Speicheradresse</param>
        /// <returns>Resourcewert</returns>
        public bool GetResourceMemBool(ProjectType projType, ushort address)
        {
            var resourceData = _MainResourceData;
            if (projType == ProjectType.SimulatorProject)
            {
                resourceData = _SimuResourceData;
            }
            // Bei nicht vorhandenem Memory mit 0 beantworten
            if (!resourceData.ContainsKey(address))
            {
                // An address never written since construction or since the last ClearSystemMemory
                // reads as false, and no entry is created. For a present entry, Convert.ToBoolean
                // below gives true for any nonzero value, so a byte 5 written here also reads as
                // true.
                return false;
            }
            // Wert holen
            return Convert.ToBoolean(resourceData[address]);
        }

        /// <summary>
        /// Holen Wert für Merker.
        /// </summary>
        /// <param name="projType">PS oder MainPS Merker werden Ziel</param>
        /// <param name="address">Speicheradresse</param>
        /// <returns>Resourcewert</returns>
        public byte GetResourceMem8bit(ProjectType projType, ushort address)
        {
            var resourceData = _MainResourceData;
            if (projType == ProjectType.SimulatorProject)
            {
                resourceData = _SimuResourceData;
            }
            // Bei nicht vorhandenem Memory mit 0 beantworten
            if (!resourceData.ContainsKey(address))
            {
                // A missing address reads as 0. For a present entry, the unchecked cast below
                // keeps only the low 8 bits, so a stored 0x1234 returns 0x34 and a stored bool
                // true returns 255. Because the cast is unchecked, it truncates even in a checked
                // build instead of throwing OverflowException.
                return 0;
            }
            // Wert holen
            return unchecked((byte)resourceData[address]);
        }

        /// <summary>
        /// Holen Wert für Merker.
        /// </summary>
        /// <param name="projType">PS oder MainPS Merker werden Ziel</param>
        /// <param name="address">Speicheradresse</param>
        /// <returns>Resourcewert</returns>
        public ushort GetResourceMem16bit(ProjectType projType, ushort address)
        {
            var resourceData = _MainResourceData;
            if (projType == ProjectType.SimulatorProject)
            {
                resourceData = _SimuResourceData;
            }
            // Bei nicht vorhandenem Memory mit 0 beantworten

            if (!resourceData.ContainsKey(address))
            {
                // Truncation works as in the 8-bit getter but keeps 16 bits, so 0x12345678 returns
                // 0x5678 and a stored true returns 65535.
                return 0;
            }
            // Wert holen
            return unchecked((ushort)resourceData[address]);
        }

        /// <summary>
        /// Holen Wert für Merker.
        /// </summary>
        /// <param name="projType">PS oder MainPS Merker werden Ziel</param>
        /// <param name="address">Speicheradresse</param>
        /// <returns>Resourcewert</returns>
        public uint GetResourceMem32bit(ProjectType projType, ushort address)
        {
            var resourceData = _MainResourceData;
            if (projType == ProjectType.SimulatorProject)
            {
                resourceData = _SimuResourceData;
            }
            // Bei nicht vorhandenem Memory mit 0 beantworten
            if (!resourceData.ContainsKey(address))
            {
                // A missing address reads as 0, and a present one is returned whole, so a stored
                // bool true reads as 4294967295.
                return 0;
            }
            // Wert holen
            return resourceData[address];
        }

        /// <summary>
        /// Legt die softwarentechnischen Timer an.
        /// </summary>
        /// <param name="projType">PS oder MainPS Merker werden Ziel</param>
        /// <param name="timersCount">Anzahl der Timer</param>
        /// <param name="timerStep">Anzahl der zu inkementierenden Zählertakte</param>
        public void CreateTimerResources(ProjectType projType, ushort timersCount, int timerStep)
        {
            // Anything but SimulatorProject selects the main timer table, while the step assigned
            // below applies to both projects.
            var resourceTimer = _MainResourceTimer;
            if (projType == ProjectType.SimulatorProject)
            {
                resourceTimer = _SimuResourceTimer;
            }
            // Wert setzen
            _TimerInc = timerStep;
            // Clearing first makes a repeated call rebuild the table from scratch. Earlier counts
            // are dropped, and numbers at or above the new count become invalid;
            // Test_CreateTimerResourcesTwoTimes checks this with counts 5 and then 10.
            resourceTimer.Clear(); 
            for (ushort i = 0; i < timersCount; i++)
            {
                // Each timer from 0 to timersCount - 1 starts at 0. With timersCount 0 the table
                // stays empty and every later timer call for this project throws. Nothing is
                // committed here, so the debug manager learns of timer values only through
                // increments and resets.
                resourceTimer.Add(i, 0);
            }
        }

        /// <summary>
        /// Incrementiert den Timerwert.
        /// </summary>
        /// <param name="projType">PS oder MainPS Merker werden Ziel</param>
        /// <param name="timerNumber">Nummer des zu incrementierenden Timers</param>
        /// <exception cref="FE_ErrorException">Wirft bei nicht gelingen der Incrementierung</exception>
        public void IncreaseTimerValue(ProjectType projType, ushort timerNumber)
        {
            // Aktuell benötigte Objekte getten
            var DebugDataMan = _MainDebugDataMan;
            // The timer grows by _TimerInc on each call, so a step of 5 and three calls give 5, 10
            // and 15. Each new value is committed to the debug manager right after the update.
            var ResourceTimer = _MainResourceTimer;
            // The manager and the table switch together, so each commit reaches the manager of the
            // project whose timer changed.
            if (projType == ProjectType.SimulatorProject)
            {
                DebugDataMan = _SimuDebugDataMan;
                ResourceTimer = _SimuResourceTimer;
            }
            // Überlaufen der Timertabelle abfangen
            if (timerNumber >= ResourceTimer.Count)
            {
                // Because the keys run from 0 without gaps, timerNumber >= Count matches exactly
                // the numbers that have no entry. Before any CreateTimerResources call Count is 0,
                // so every number fails. The tests expect Error(1, 2, 177).
                ErrorConfig ec = _EC; uint number = 2;
                throw new FE_ErrorException(new Error(ec, 1, number));
            }
            // Timerwert incrementieren
            ResourceTimer[timerNumber] = ResourceTimer[timerNumber] + (uint)_TimerInc;
            // Werte auch an den DebugDataManager weitergeben
            DebugDataMan.CommitNewSoftTimer(timerNumber, ResourceTimer[timerNumber]);
        }

        /// <summary>
        /// Holen des Timerwertes.
        /// </summary>
        /// <param name="projType">PS oder MainPS Merker werden Ziel</param>
        /// <param name="timerNumber">Nummer des zu instanzierenden Timers</param>
        /// <returns>Timerwert</returns>
        /// <exception cref="FE_ErrorException">Wirft bei nicht gelingen des Zugriff</exception>
        public uint GetTimerValue(ProjectType projType, ushort timerNumber)
        {
            // Aktuell benötigte Objekte getten
            var ResourceTimer = _MainResourceTimer;
            // Only the table is selected, because reading a timer neither changes it nor commits
            // anything.
            if (projType == ProjectType.SimulatorProject)
            {
                ResourceTimer = _SimuResourceTimer;
            }
            // Überlaufen der Timertabelle abfangen
            if (timerNumber >= ResourceTimer.Count)
            {
                // The same range rule applies as in IncreaseTimerValue, but with the code pair (1,
                // 3) so the failing method can be told apart; the tests expect Error(1, 3, 177).
                ErrorConfig ec = _EC; uint number = 3;
                throw new FE_ErrorException(new Error(ec, 1, number));
            }
            // Timerwert geben
            return ResourceTimer[timerNumber];
        }

        /// <summary>
        /// Zurücksetzen des Timerwertes.
        /// </summary>
        /// <param name="projType">PS oder MainPS Merker werden Ziel</param>
        /// <param name="timerNumber">Nummer des zu instanzierenden Timers</param>
        /// <exception cref="FE_ErrorException">Wirft bei nicht gelingen des Zugriff</exception>
        public void ResetTimerValue(ProjectType projType, ushort timerNumber)
        {
            // Aktuell benötigte Objekte getten
            var DebugDataMan = _MainDebugDataMan;
            // The timer is set back to 0 and that 0 is committed, so the debug manager sees a
            // reset as an ordinary timer value of 0. The stepping itself is unaffected.
            var ResourceTimer = _MainResourceTimer;
            if (projType == ProjectType.SimulatorProject)
            {
                DebugDataMan = _SimuDebugDataMan;
                ResourceTimer = _SimuResourceTimer;
            }
            // Überlaufen der Timertabelle abfangen
            if (timerNumber >= ResourceTimer.Count)
            {
                // Out-of-range numbers get the code pair (1, 4), which the tests expect as
                // Error(1, 4, 177).
                ErrorConfig ec = _EC; uint number = 4;
                throw new FE_ErrorException(new Error(ec, 1, number));
            }
            // Timerwert setzen
            ResourceTimer[timerNumber] = 0;
            // Werte auch an den DebugDataManager weitergeben
            DebugDataMan.CommitNewSoftTimer(timerNumber, ResourceTimer[timerNumber]);
        }

        #region INNER CLASSES FOR UNIT TEST PURPOSES

        /// <summary>
        /// Each test builds a fresh SimulatorResources but shares the two recording stubs held by
        /// this fixture instance. For that reason, the helpers clear the stubs' lists before they
        /// count commits.
        /// </summary>
        [NUnit.Framework.TestFixture]
        private class SimulatorResourcesTest
        {
            #region Test User Interface

            /// <summary>
            /// Main and simulator get separate stubs, so a test can tell which project's manager
            /// received each commit.
            /// </summary>
            SimulatorDebugDataManagerStub _MainDebugDataManager = new SimulatorDebugDataManagerStub();
            SimulatorDebugDataManagerStub _SimuDebugDataManager = new SimulatorDebugDataManagerStub();

            #endregion

            #region CONSTRUCTOR TEST

            [NUnit.Framework.Test]
            public void Test_Constructor()
            {
                // Passing null for each manager in turn checks that each argument has its own
                // error code pair.
                bool exceptionhandling = false;
                try
                {
                    new SimulatorResources(null, _SimuDebugDataManager);
                }
                catch (Exception e)
                {
                    exceptionhandling = true;
                    FE_ErrorException fe = e as FE_ErrorException;
                    // Error(1, 1, 177) matches the Error(_EC, 1, 1) the constructor throws when
                    // the main manager is null.
                    ErrorTestFramework.TestError(fe, new Error(1, 1, 177));
                }
                NUnit.Framework.Assert.IsTrue(exceptionhandling, "Keine exception ausgelöst");

                exceptionhandling = false;
                try
                {
                    new SimulatorResources(_MainDebugDataManager, null);
                }
                catch (Exception e)
                {
                    exceptionhandling = true;
                    FE_ErrorException fe = e as FE_ErrorException;
                    // Error(2, 1, 177) matches the check on the simulator manager.
                    ErrorTestFramework.TestError(fe, new Error(2, 1, 177));
                }
                NUnit.Framework.Assert.IsTrue(exceptionhandling, "Keine exception ausgelöst");
            }

            #endregion

            #region INTERFACE-TEST

            /// <summary>
            /// Bool round trip through both projects, including the commit of uint.MaxValue or 0
            /// for each written bool.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_SetGetResourceMemBool()
            {
                #region SETUP

                var cut = new SimulatorResources(_MainDebugDataManager, _SimuDebugDataManager);
                const int MemorySize = 65;
                bool[] testValueMain = SimuTestdataProvider.BoolArray(MemorySize);
                ushort[] testAddress = SimuTestdataProvider.UInt16Array(MemorySize);
                // new bool[] is all false, so it serves both as the reset values and as the
                // expected reads of the project not written to.
                bool[] nullData = new bool[MemorySize];

                #endregion

                // Passing the arrays to the generic template lets one routine drive the write,
                // commit-check and read steps for all four widths.
                templateTest_SetGetResources(cut, MemorySize, testAddress, testValueMain, nullData);
            }

            [NUnit.Framework.Test]
            public void Test_SetGetResourceMem8bit()
            {
                #region SETUP

                var cut = new SimulatorResources(_MainDebugDataManager, _SimuDebugDataManager);
                const int MemorySize = 65;
                byte[] testValues = SimuTestdataProvider.ByteArray(MemorySize);
                ushort[] testAddress = SimuTestdataProvider.UInt16Array(MemorySize);
                // new byte[] is all zeros; like the bool case, it resets both projects and is what
                // the untouched project must read.
                byte[] nullData = new byte[MemorySize];

                #endregion

                templateTest_SetGetResources(cut, MemorySize, testAddress, testValues, nullData);
            }

            /// <summary>
            /// The 16-bit values are checked through GetResourceMem16bit, so the zero-extension on
            /// write and the truncation on read must cancel exactly.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_SetGetResourceMem16bit()
            {
                #region SETUP

                var cut = new SimulatorResources(_MainDebugDataManager, _SimuDebugDataManager);
                const int MemorySize = 65;
                ushort[] testValues = SimuTestdataProvider.UInt16Array(MemorySize);
                ushort[] testAddress = SimuTestdataProvider.UInt16Array(MemorySize);
                ushort[] nullData = new ushort[MemorySize];

                #endregion

                templateTest_SetGetResources(cut, MemorySize, testAddress, testValues, nullData);
            }

            [NUnit.Framework.Test]
            public void Test_SetGetResourceMem32bit()
            {
                #region SETUP

                var cut = new SimulatorResources(_MainDebugDataManager, _SimuDebugDataManager);
                const int MemorySize = 65;
                // uint values are stored unchanged, so this width tests the path with no widening
                // and no truncation.
                uint[] testValues = SimuTestdataProvider.UInt32Array(MemorySize);
                ushort[] testAddress = SimuTestdataProvider.UInt16Array(MemorySize);
                uint[] nullData = new uint[MemorySize];

                #endregion

                templateTest_SetGetResources(cut, MemorySize, testAddress, testValues, nullData);
            }

            [NUnit.Framework.Test]
            public void Test_AccessToNonExistingMemResource()
            {
                #region SETUP

                var cut = new SimulatorResources(_MainDebugDataManager, _SimuDebugDataManager);
                ushort NonExistingAddress = 2;

                #endregion

                // Address 2 is never written on this fresh instance, so each getter must take its
                // missing-key branch and return false or 0.
                testReadNonExistingResourcesGeneric<bool>(cut, ProjectType.MainProject, NonExistingAddress);
                testReadNonExistingResourcesGeneric<byte>(cut, ProjectType.MainProject, NonExistingAddress);
                testReadNonExistingResourcesGeneric<ushort>(cut, ProjectType.MainProject, NonExistingAddress);
                testReadNonExistingResourcesGeneric<uint>(cut, ProjectType.MainProject, NonExistingAddress);
            }

            [NUnit.Framework.Test]
            public void Test_TimerCreateIncreaseGetReset()
            {
                #region SETUP

                var cut = new SimulatorResources(_MainDebugDataManager, _SimuDebugDataManager);
                ushort TimerCountMain = 20;
                // The two projects get different counts, 20 and 10, but the same step. Since the
                // step field is shared, both tables use step 5 whatever the call order.
                ushort TimerCountSimu = 10;
                int TimerStep = 5;
                byte[] TimerTicks = new byte[TimerCountMain];
                // One random byte per main timer gives each timer its own tick count, and the
                // simulator run reads only the first 10 entries.
                TimerTicks = SimuTestdataProvider.ByteArray(TimerCountMain);

                #endregion

                cut.CreateTimerResources(ProjectType.MainProject, TimerCountMain, TimerStep);
                cut.CreateTimerResources(ProjectType.SimulatorProject, TimerCountSimu, TimerStep);
                // Each template checks one project's timers against that project's own stub.
                templateTest_TimerCreateIncreaseGet(cut, TimerCountMain, TimerStep, TimerTicks, ProjectType.MainProject, _MainDebugDataManager);
                templateTest_TimerCreateIncreaseGet(cut, TimerCountSimu, TimerStep, TimerTicks, ProjectType.SimulatorProject, _SimuDebugDataManager);
            }

            [NUnit.Framework.Test]
            public void Test_TimerIncreaseGetResetWithTimerNumberOutOfRange()
            {
                #region SETUP

                var cut = new SimulatorResources(_MainDebugDataManager, _SimuDebugDataManager);
                ushort TimerCountMain = 20;
                ushort TimerCountSimu = 10;
                int TimerStep = 5;

                #endregion

                // After 20 and 10 timers are created, the template probes numbers 20 and 10, the
                // first invalid number for each table.
                cut.CreateTimerResources(ProjectType.MainProject, TimerCountMain, TimerStep);
                cut.CreateTimerResources(ProjectType.SimulatorProject, TimerCountSimu, TimerStep);
                templateTest_TimerIncreaseGetResetWithTimerNumberOutOfRange(ProjectType.MainProject, cut, TimerCountMain);
                templateTest_TimerIncreaseGetResetWithTimerNumberOutOfRange(ProjectType.SimulatorProject, cut, TimerCountSimu);
            }

            [NUnit.Framework.Test]
            public void Test_TimerReset()
            {
                #region SETUP

                var cut = new SimulatorResources(_MainDebugDataManager, _SimuDebugDataManager);
                ushort TimerCountMain = 20;
                ushort TimerCountSimu = 10;
                int TimerStep = 5;
                byte[] TimerTicks = new byte[TimerCountMain];
                TimerTicks = SimuTestdataProvider.ByteArray(TimerCountMain);

                #endregion

                cut.CreateTimerResources(ProjectType.MainProject, TimerCountMain, TimerStep);
                cut.CreateTimerResources(ProjectType.SimulatorProject, TimerCountSimu, TimerStep);
                // Each timer is first ticked, then reset, so the reset commits follow the tick
                // commits in the stub's list.
                templateTest_TimerReset(cut, TimerCountMain,TimerStep, TimerTicks, ProjectType.MainProject, _MainDebugDataManager);    
                templateTest_TimerReset(cut, TimerCountSimu, TimerStep, TimerTicks, ProjectType.SimulatorProject, _SimuDebugDataManager);    
            }

            #endregion

            #region SPECIAL SCENARIOS TEST

            /// <summary>
            /// Calling CreateTimerResources twice on the same project must discard the first
            /// table's values and size.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_CreateTimerResourcesTwoTimes()
            {
                #region SETUP

                var cut = new SimulatorResources(_MainDebugDataManager, _SimuDebugDataManager);
                ushort TimerCountMain = 5;
                int TimerStep = 5;
                SimuTestdataProvider.ByteArray(TimerCountMain);

                #endregion

                cut.CreateTimerResources(ProjectType.MainProject, TimerCountMain, TimerStep);
                for (int i = 0; i < TimerCountMain; i++)
                {
                    // The first five timers are raised to 5, so the rebuild below has nonzero
                    // values to discard.
                    cut.IncreaseTimerValue(ProjectType.MainProject, (ushort)i);
                }

                // Neu anlegen der Timer
                ushort TimerCountMainNEW = 10;
                // Rebuilding with 10 clears the table, so after one increment every timer, old or
                // new, must read exactly the step of 5.
                cut.CreateTimerResources(ProjectType.MainProject, TimerCountMainNEW, TimerStep);
                // Prüfe ob alle Timer Werte auf 0 (Zuweisung schon im CnstrTest geprüft)
                for (int i = 0; i < TimerCountMainNEW; i++)
                {
                    cut.IncreaseTimerValue(ProjectType.MainProject, (ushort)i);
                    uint TimerValueMain = cut.GetTimerValue(ProjectType.MainProject, (ushort)i);
                    NUnit.Framework.Assert.AreEqual(TimerStep, TimerValueMain, "TimerWerte wurde nicht rückgesetzt");
                }

                bool exceptionhandling = false;
                try
                {
                    // Falls Timer-Anlege nicht wirkt wirft Instaznierung
                    cut.GetTimerValue(ProjectType.MainProject, TimerCountMainNEW);
                    NUnit.Framework.Assert.IsTrue(exceptionhandling, "Keine exception ausgelöst");
                }
                catch (Exception e)
                {
                    exceptionhandling = true;
                    FE_ErrorException fe = e as FE_ErrorException;
                    // Timer 10 lies just past the rebuilt table, so GetTimerValue's range check is
                    // expected to yield Error(1, 3, 177).
                    ErrorTestFramework.TestError(fe, new Error(1, 3, 177));
                }
            }

            #endregion

            #region NON INTERFACE TEST METHODS

            /// <summary>
            /// Test values go into one project while the other must still read zeros; then the
            /// roles swap. Writing zeros to both projects beforehand keeps values from earlier
            /// steps out of these reads.
            /// </summary>
            private void templateTest_SetGetResources<T>(SimulatorResources cut, int memorySize, ushort[] testAddresses, T[] testValues, T[] zeroValues)
            {

                // Schreiben und Lesen in Main-Project Project:
                resetResourcesGeneric(cut, memorySize, testAddresses, zeroValues);
                testWriteResourcesGeneric(cut, ProjectType.MainProject, testAddresses, testValues, _MainDebugDataManager);
                testReadResourcesGeneric(cut, ProjectType.MainProject, testAddresses, testValues);
                // The simulator project must still read the zero values, which shows the two
                // dictionaries do not share entries.
                testReadResourcesGeneric(cut, ProjectType.SimulatorProject, testAddresses, zeroValues);

                // Schreiben und Lesen in Simulator Project:
                resetResourcesGeneric(cut, memorySize, testAddresses, zeroValues);
                testWriteResourcesGeneric(cut, ProjectType.SimulatorProject, testAddresses, testValues, _SimuDebugDataManager);
                testReadResourcesGeneric(cut, ProjectType.SimulatorProject, testAddresses, testValues);
                // After the swap, the main project must read zeros even though it held the test
                // values before the reset.
                testReadResourcesGeneric(cut, ProjectType.MainProject, testAddresses, zeroValues);
            }

            private void resetResourcesGeneric<T>(SimulatorResources cut, int memorySize, ushort[] testAddresses, T[] zeroValues)
            {
                // Zeroing is done by writing zeros through the public setters, not by clearing.
                // The addresses therefore exist afterwards with value 0, which reads the same as a
                // missing address.
                testWriteResourcesGeneric(cut, ProjectType.MainProject, testAddresses, zeroValues, _MainDebugDataManager);
                testWriteResourcesGeneric(cut, ProjectType.SimulatorProject, testAddresses, zeroValues, _SimuDebugDataManager);
            }

            private void testReadResourcesGeneric<T>(SimulatorResources cut, ProjectType projType, ushort[] testAddreses, T[] testValues)
            {
                // The helper dispatches on T to the getter of the matching width, so a byte 200
                // written through SetResourceMem must come back as 200 from GetResourceMem8bit.
                // Any other T throws NotImplementedException.
                if (typeof(T) == typeof(bool))
                {
                    for (byte i = 0; i < testAddreses.Length; i++)
                    {
                        bool testValueHaveBeenWrited = cut.GetResourceMemBool(projType, testAddreses[i]);
                        NUnit.Framework.Assert.AreEqual(testValues[i], testValueHaveBeenWrited, "Der Wert nach Schreiben > Lesen in den Resourcen-Memory ist nicht gleich");
                    }

                }
                else if (typeof(T) == typeof(byte))
                {
                    for (byte i = 0; i < testAddreses.Length; i++)
                    {
                        byte testValueHaveBeenWrited = cut.GetResourceMem8bit(projType, testAddreses[i]);
                        NUnit.Framework.Assert.AreEqual(testValues[i], testValueHaveBeenWrited, "Der Wert nach Schreiben > Lesen in den Resourcen-Memory ist nicht gleich");
                    }
                }
                else if (typeof(T) == typeof(ushort))
                {
                    for (byte i = 0; i < testAddreses.Length; i++)
                    {
                        ushort testValueHaveBeenWrited = cut.GetResourceMem16bit(projType, testAddreses[i]);
                        NUnit.Framework.Assert.AreEqual(testValues[i], testValueHaveBeenWrited, "Der Wert nach Schreiben > Lesen in den Resourcen-Memory ist nicht gleich");
                    }
                }
                else if (typeof(T) == typeof(uint))
                {
                    for (byte i = 0; i < testAddreses.Length; i++)
                    {
                        uint testValueHaveBeenWrited = cut.GetResourceMem32bit(projType, testAddreses[i]);
                        NUnit.Framework.Assert.AreEqual(testValues[i], testValueHaveBeenWrited, "Der Wert nach Schreiben > Lesen in den Resourcen-Memory ist nicht gleich");
                    }
                }
                else
                {
                    throw new NotImplementedException();
                }
            }

            private void testWriteResourcesGeneric<T>(SimulatorResources cut, ProjectType projType, ushort[] testAddreses, T[] testValues, SimulatorDebugDataManagerStub debugDataManager)
            {
                // The stub is shared across tests and across the reset writes, so its merker list
                // is cleared first. Afterwards it must hold exactly one entry per address, in
                // write order.
                debugDataManager.Test_CommitNewMerkerPairs.Clear();
                if (typeof(T) == typeof(bool))
                {
                    for (ushort i = 0; i < testAddreses.Length; i++)
                    {
                        // Convert.ToBoolean, ToByte, ToUInt16 and ToUInt32 turn the generic value
                        // into a concrete type, so each width reaches its own SetResourceMem
                        // overload.
                        cut.SetResourceMem(projType, testAddreses[i], Convert.ToBoolean(testValues[i]));
                    }
                }
                else if (typeof(T) == typeof(byte))
                {
                    for (ushort i = 0; i < testAddreses.Length; i++)
                    {
                        cut.SetResourceMem(projType, testAddreses[i], Convert.ToByte(testValues[i]));
                    }
                }
                else if (typeof(T) == typeof(ushort))
                {
                    for (ushort i = 0; i < testAddreses.Length; i++)
                    {
                        cut.SetResourceMem(projType, testAddreses[i], Convert.ToUInt16(testValues[i]));
                    }
                }
                else if (typeof(T) == typeof(uint))
                {
                    for (ushort i = 0; i < testAddreses.Length; i++)
                    {
                        cut.SetResourceMem(projType, testAddreses[i], Convert.ToUInt32(testValues[i]));
                    }
                }
                else
                {
                    throw new NotImplementedException();
                }

                // One commit per write, with no merging, is expected even if the same address is
                // written twice.
                NUnit.Framework.Assert.AreEqual(testAddreses.Length, debugDataManager.Test_CommitNewMerkerPairs.Count, "Falsche Anzahl der Elemente wurde an DebugDataManager weitergegeben");
                for (ushort i = 0; i < testAddreses.Length; i++)
                {
                    NUnit.Framework.Assert.AreEqual(testAddreses[i], debugDataManager.Test_CommitNewMerkerPairs[i].Key, "Falsches oder kein Merker-Address Wert wurde an DebugDataManager weitergegeben");
                    uint expectedValue;
                    if (testValues[i] is bool)
                    {
                        // The expected commit value follows the setters: true becomes
                        // uint.MaxValue, false becomes 0, and the other widths are zero-extended,
                        // so a ushort 300 is expected as 300.
                        expectedValue = Convert.ToBoolean(testValues[i]) ? uint.MaxValue : uint.MinValue;
                    }
                    else
                    {
                        expectedValue = Convert.ToUInt32(testValues[i]);
                    }
                    NUnit.Framework.Assert.AreEqual(expectedValue, debugDataManager.Test_CommitNewMerkerPairs[i].Value, "Falsches oder kein Merker-Wert Wert wurde an DebugDataManager weitergegeben");
                }
            }

            /// <summary>
            /// Only the missing-key branch of each getter is covered here, for a single address.
            /// </summary>
            private void testReadNonExistingResourcesGeneric<T>(SimulatorResources cut, ProjectType projType, ushort testAddress)
            {
                if (typeof(T) == typeof(bool))
                {
                    bool testValueHaveBeenWrited = cut.GetResourceMemBool(projType, testAddress);
                    NUnit.Framework.Assert.AreEqual(false, testValueHaveBeenWrited, "Falsches Wert wurde züruckgegeben");
                }
                else if (typeof(T) == typeof(byte))
                {
                    byte testValueHaveBeenWrited = cut.GetResourceMem8bit(projType, testAddress);
                    NUnit.Framework.Assert.AreEqual(0, testValueHaveBeenWrited, "Falsches Wert wurde züruckgegeben");
                }
                else if (typeof(T) == typeof(ushort))
                {
                    ushort testValueHaveBeenWrited = cut.GetResourceMem16bit(projType, testAddress);
                    NUnit.Framework.Assert.AreEqual(0, testValueHaveBeenWrited, "Falsches Wert wurde züruckgegeben");
                }
                else if (typeof(T) == typeof(uint))
                {
                    uint testValueHaveBeenWrited = cut.GetResourceMem32bit(projType, testAddress);
                    NUnit.Framework.Assert.AreEqual(0, testValueHaveBeenWrited, "Falsches Wert wurde züruckgegeben");
                }
                else
                {
                    throw new NotImplementedException();
                }
            }

            private void templateTest_TimerCreateIncreaseGet(SimulatorResources cut, ushort timerCount, int timerStep, byte[] tickCount, ProjectType projType, SimulatorDebugDataManagerStub debugDataManager)
            {
                // The soft-timer list is cleared so that only this template's increments are
                // counted below.
                debugDataManager.Test_CommitNewSoftTimerPairs.Clear();
                // Prüfe Verteilung der Timer-Werte nach der CreateTimerResources-Methode (0)
                for (ushort i = 0; i < timerCount; i++)
                {
                    // Right after creation, every timer must read 0.
                    NUnit.Framework.Assert.AreEqual(0, cut.GetTimerValue(projType, i), "Timer-Wert ist falsch");
                }
                // Testticks ausprogrammieren
                int TickCount = 0;
                for (ushort i = 0; i < timerCount; i++)
                {
                    // Ticks are applied timer by timer, with all of timer 0's ticks first, so the
                    // commit list is grouped by timer in that order.
                    for (int j = 0; j < tickCount[i]; j++)
                    {
                        cut.IncreaseTimerValue(projType, i);
                        TickCount++;
                    }
                }
                // Prüfe Present-Value der Timer (00, 10, 20, 30, ..)
                for (ushort i = 0; i < timerCount; i++)
                {
                    // The final value is ticks times step, so 3 ticks with step 5 give 15.
                    NUnit.Framework.Assert.AreEqual((tickCount[i] * timerStep), cut.GetTimerValue(projType, i), "Timer-Wert ist falsch");
                }
                // Prüfe ob das korekte Timer Nummer-Wert Paar an DebugDataMan weitergegeben wurden
                int TimerDataIndex = 0;
                for (ushort i = 0; i < timerCount; i++)
                {
                    for (int j = 0; j < tickCount[i]; j++)
                    {
                        NUnit.Framework.Assert.AreEqual(i, debugDataManager.Test_CommitNewSoftTimerPairs[TimerDataIndex].Key, "Falsches oder kein Timmer-Nummer wurde an DebugDataManager weitergegeben");
                        // The j-th commit for a timer carries step times (j + 1), so with step 5
                        // the values are 5, 10 and 15. Each commit reports the value after its
                        // increment.
                        NUnit.Framework.Assert.AreEqual((timerStep + (timerStep * j)), debugDataManager.Test_CommitNewSoftTimerPairs[TimerDataIndex].Value, "Falscher oder kein Timer-Wert für Timer " + i + " wurde an DebugDataManager weitergegeben ");
                        TimerDataIndex++;
                    }
                }
                // TimerDataIndex ends at the total number of ticks, and the list must hold no
                // extra entries beyond them.
                NUnit.Framework.Assert.AreEqual(TimerDataIndex, debugDataManager.Test_CommitNewSoftTimerPairs.Count, "Falsche Anzahl der Elemente wurde an DebugDataManager weitergegeben " + TickCount);
            }


            private static void templateTest_TimerIncreaseGetResetWithTimerNumberOutOfRange(ProjectType projType, SimulatorResources cut, ushort timerCount)
            {
                // timerCount is the first number outside the valid range 0 to timerCount - 1.
                ushort timerCountMNR = timerCount;
                bool exceptionhandling = false;
                try
                {
                    cut.IncreaseTimerValue(projType, timerCountMNR);
                }
                catch (Exception e)
                {
                    exceptionhandling = true;
                    FE_ErrorException fe = e as FE_ErrorException;
                    // The three methods use different second codes, (1, 2), (1, 3) and (1, 4), so
                    // each one's range check is verified on its own.
                    ErrorTestFramework.TestError(fe, new Error(1, 2, 177));
                }
                NUnit.Framework.Assert.IsTrue(exceptionhandling, "Keine exception ausgelöst");

                exceptionhandling = false;
                try
                {
                    cut.GetTimerValue(projType, timerCountMNR);
                }
                catch (Exception e)
                {
                    exceptionhandling = true;
                    FE_ErrorException fe = e as FE_ErrorException;
                    ErrorTestFramework.TestError(fe, new Error(1, 3, 177));
                }
                NUnit.Framework.Assert.IsTrue(exceptionhandling, "Keine exception ausgelöst");

                exceptionhandling = false;
                try
                {
                    cut.ResetTimerValue(projType, timerCountMNR);
                }
                catch (Exception e)
                {
                    exceptionhandling = true;
                    FE_ErrorException fe = e as FE_ErrorException;
                    ErrorTestFramework.TestError(fe, new Error(1, 4, 177));
                }
                NUnit.Framework.Assert.IsTrue(exceptionhandling, "Keine exception ausgelöst");
            }

            private void templateTest_TimerReset(SimulatorResources cut, ushort timerCount, int timerStep, byte[] tickCount, ProjectType projType, SimulatorDebugDataManagerStub debugDataManager)
            {
                debugDataManager.Test_CommitNewSoftTimerPairs.Clear();
                int TickCount = 0;
                for (ushort i = 0; i < timerCount; i++)
                {
                    for (int j = 0; j < tickCount[i]; j++)
                    {
                        cut.IncreaseTimerValue(projType, i);
                        TickCount++;
                    }
                }
                for (ushort i = 0; i < timerCount; i++)
                {
                    cut.ResetTimerValue(projType, i);
                    // Each reset also commits once, so it counts toward the expected total
                    // together with the ticks.
                    TickCount++;
                    NUnit.Framework.Assert.AreEqual(0, cut.GetTimerValue(projType, i), "Timer-Wert ist falsch");
                }
                NUnit.Framework.Assert.AreEqual(TickCount, debugDataManager.Test_CommitNewSoftTimerPairs.Count, "Falsche Anzahl der Elemente wurde an DebugDataManager weitergegeben " + TickCount);

                for (ushort i = 0; i < timerCount; i++)
                {
                    // The resets are the last timerCount commits. With 20 timers and 100 ticks in
                    // total there are 120 entries, and timer 3's reset sits at index 120 - 20 + 3
                    // = 103, carrying timer number 3 and value 0.
                    NUnit.Framework.Assert.AreEqual(i, debugDataManager.Test_CommitNewSoftTimerPairs[TickCount - timerCount + i].Key, "Falsches oder kein Timmer-Nummer wurde an DebugDataManager weitergegeben");
                    NUnit.Framework.Assert.AreEqual(0, debugDataManager.Test_CommitNewSoftTimerPairs[TickCount - timerCount + i].Value, "Falscher oder kein Timer-Wert für Timer " + i + " wurde an DebugDataManager weitergegeben ");

                }
            }

            #endregion

        } // <==== end of class SimulatorResource

        #endregion

        /// <summary>
        /// Stub implementation um write resource und timer changes aus dem SimulatorResources zuköpfen unt testen.
        /// </summary>
        public class SimulatorDebugDataManagerStub : SimulatorDebugDataManStubTemplate
        {
            #region Test User Interface

            /// <summary>
            /// Every CommitNewMerker call appends its address and value here in call order. The
            /// stub never clears the list itself, so tests clear it before they count.
            /// </summary>
            public List<KeyValuePair<ushort, uint>> Test_CommitNewMerkerPairs = new List<KeyValuePair<ushort, uint>>();
            /// <summary>
            /// Works the same way for CommitNewSoftTimer, with the timer number stored as the key.
            /// </summary>
            public List<KeyValuePair<ushort, uint>> Test_CommitNewSoftTimerPairs = new List<KeyValuePair<ushort, uint>>();

            #endregion

            public override void CommitNewMerker(ushort address, uint value)
            {
                // The call is recorded instead of forwarded, so the tests can check exactly what
                // SimulatorResources reported and in what order.
                Test_CommitNewMerkerPairs.Add(new KeyValuePair<ushort, uint>(address, value));
            }

            public override void CommitNewSoftTimer(ushort timerNumber, uint value)
            {
                Test_CommitNewSoftTimerPairs.Add(new KeyValuePair<ushort, uint>(timerNumber, value));
            }
        }

    }
}
