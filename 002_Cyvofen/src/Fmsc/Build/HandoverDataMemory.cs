/*
 * Holds one handover entry of the memory kind: a start address, a uint value and a data direction.
 * The constructor sets the values once and the private setters keep them fixed afterwards. A
 * nested NUnit fixture checks two argument sets and expects every property to read back unchanged.
 */
using Cyvofen.Core.Interfaces;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Build
{
    /// <summary>
    ///     Interface für Fmsc Synchronisierungsdaten Memory
    /// </summary>
    internal class HandoverDataMemory : IHandoverDataMemory
    {
        /// <summary>
        ///     Übergabedaten für Memory
        /// </summary>
        /// <param name="Address">Startadresse des Memorym</param>
        /// <param name="Memory">Memorywert als Uint</param>
        /// <param name="Direction">
        ///     Writeable: Daten schreiben
        ///     ReadOnly: Daten lesen
        /// </param>
        public HandoverDataMemory(int Address, uint Memory, DataDirection Direction)
        {
            // The only place these properties are written; the instance is fixed once constructed.
            this.Memory = Memory;
            this.Address = Address;
            this.Direction = Direction;
        }

        #region IHandoverDataMemory Mitglieder

        public uint Memory { get; private set; }

        #endregion

        #region IHandoverData Mitglieder

        public int Address { get; private set; }
        public DataDirection Direction { get; private set; }

        #endregion

        [TestFixture]
        private class Test_HandoverDataMemory
        {
            [Test]
            public void Test_HandoverDataMemory_Test()
            {
                // First set: address 1, value 100, Readable, all expected back as given.
                var hdm = new HandoverDataMemory(1, 100, DataDirection.Readable);
                Assert.AreEqual(1, hdm.Address, "Falsche Address");
                Assert.AreEqual(100, hdm.Memory, "Falsche Memory");
                Assert.AreEqual(DataDirection.Readable, hdm.Direction, "Falsche Direction");

                // The second set changes all three arguments, so a parameter that was dropped or
                // swapped would show up as a failed assertion.
                hdm = new HandoverDataMemory(6, 1, DataDirection.Out);
                Assert.AreEqual(6, hdm.Address, "Falsche Address");
                Assert.AreEqual(1, hdm.Memory, "Falsche Memory");
                Assert.AreEqual(DataDirection.Out, hdm.Direction, "Falsche Direction");
            }
        }
    }
}
