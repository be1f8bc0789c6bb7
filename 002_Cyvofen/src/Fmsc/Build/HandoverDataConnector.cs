/*
 * Holds one handover entry of the connector kind: a start address, a uint value, a data direction
 * and an inverted flag. All four values are set once in the constructor and then only read, since
 * every setter is private. A nested NUnit fixture builds two instances with different arguments
 * and checks that each property reads back exactly what was passed.
 */
using Cyvofen.Core.Interfaces;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Build
{
    /// <summary>
    ///     Interface für Fmsc Synchronisierungsdaten Connector
    /// </summary>
    internal class HandoverDataConnector : IHandoverDataConnector
    {
        /// <summary>
        ///     Übergabedaten für Connector
        /// </summary>
        /// <param name="Address">Startadresse des Connectors</param>
        /// <param name="Memory">Connectorwert als Uint</param>
        /// <param name="Direction">
        ///     Writeable: Daten schreiben
        ///     ReadOnly: Daten lesen
        /// </param>
        /// <param name="Inverted">Signal ist invertiert, d.h. bei == 0 ist der Wert auf TRUE</param>
        public HandoverDataConnector(int Address, uint Memory, DataDirection Direction, bool Inverted)
        {
            // These constructor assignments are the only writes; with private setters the object
            // cannot change after construction.
            this.Memory = Memory;
            this.Address = Address;
            this.Direction = Direction;
            this.Inverted = Inverted;
        }

        #region IHandoverDataConnector Mitglieder

        public uint Memory { get; private set; }

        #endregion

        #region IHandoverData Mitglieder

        public int Address { get; private set; }
        public DataDirection Direction { get; private set; }

        #endregion

        /// <summary>
        /// Per the constructor's doc, true means the signal counts as set when the value is zero.
        /// </summary>
        public bool Inverted { get; private set; }

        /// <summary>
        /// The test covers two argument sets, so both Inverted values and two DataDirection values
        /// are exercised.
        /// </summary>
        [TestFixture]
        private class Test_HandoverDataConnector
        {
            [Test]
            public void TestHandoverDataConnector_Test()
            {
                // Address 1, Memory 100, Readable, inverted true: each assertion expects the same
                // value back unchanged.
                var hdc = new HandoverDataConnector(1, 100, DataDirection.Readable, true);
                Assert.AreEqual(1, hdc.Address, "Falsche Address");
                Assert.AreEqual(100, hdc.Memory, "Falsche Memory");
                Assert.AreEqual(DataDirection.Readable, hdc.Direction, "Falsche Direction");
                Assert.AreEqual(true, hdc.Inverted, "Inverted falsch gesetzt");

                // Every argument differs from the first set, and Address 6 differs from Memory 1,
                // so a constructor that swapped or ignored a parameter fails at least one
                // assertion.
                hdc = new HandoverDataConnector(6, 1, DataDirection.Out, false);
                Assert.AreEqual(6, hdc.Address, "Falsche Address");
                Assert.AreEqual(1, hdc.Memory, "Falsche Memory");
                Assert.AreEqual(DataDirection.Out, hdc.Direction, "Falsche Direction");
                Assert.AreEqual(false, hdc.Inverted, "Inverted falsch gesetzt");
            }
        }
    }
}
