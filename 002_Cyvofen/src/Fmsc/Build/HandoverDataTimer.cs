/*
 * Holds one handover entry of the timer kind: a start address, a uint timer value and a data
 * direction. The constructor sets all three once and the private setters keep them fixed. A nested
 * NUnit fixture checks two argument sets, expecting every property to return exactly its argument.
 */
using Cyvofen.Core.Interfaces;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Build
{
    /// <summary>
    ///     Interface für Fmsc Synchronisierungsdaten Timer
    /// </summary>
    internal class HandoverDataTimer : IHandoverDataTimer
    {
        /// <summary>
        ///     Übergabedaten für Timer
        /// </summary>
        /// <param name="Address">Startadresse des Timers</param>
        /// <param name="Timer">Timerwert als Uint</param>
        /// <param name="Direction">
        ///     Writeable: Daten schreiben
        ///     ReadOnly: Daten lesen
        /// </param>
        public HandoverDataTimer(int Address, uint Timer, DataDirection Direction)
        {
            // The timer value lives in Timer rather than Memory, matching the IHandoverDataTimer
            // region below.
            this.Timer = Timer;
            this.Address = Address;
            this.Direction = Direction;
        }

        #region IHandoverDataTimer Mitglieder

        public uint Timer { get; private set; }

        #endregion

        #region IHandoverData Mitglieder

        public int Address { get; private set; }
        public DataDirection Direction { get; private set; }

        #endregion

        [TestFixture]
        private class Test_HandoverDataTimer
        {
            [Test]
            public void Test_HandoverDataTimer_Test()
            {
                // First set: address 1, timer 100, Readable; the same values must come back from
                // the properties.
                var hdt = new HandoverDataTimer(1, 100, DataDirection.Readable);
                Assert.AreEqual(1, hdt.Address, "Falsche Address");
                Assert.AreEqual(100, hdt.Timer, "Falsche Timer");
                Assert.AreEqual(DataDirection.Readable, hdt.Direction, "Falsche Direction");

                // All three arguments differ from the first set, so a constructor that mixed up
                // Address and Timer (6 and 1 here) would fail.
                hdt = new HandoverDataTimer(6, 1, DataDirection.Out);
                Assert.AreEqual(6, hdt.Address, "Falsche Address");
                Assert.AreEqual(1, hdt.Timer, "Falsche Timer");
                Assert.AreEqual(DataDirection.Out, hdt.Direction, "Falsche Direction");
            }
        }
    }
}
