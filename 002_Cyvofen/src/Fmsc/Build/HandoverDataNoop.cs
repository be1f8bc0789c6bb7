/*
 * Holds a gap entry in the handover data. It carries only an address and a direction, with no
 * value. Both are set in the constructor and cannot change afterwards. A nested NUnit fixture
 * checks two address and direction pairs.
 */
using Cyvofen.Core.Interfaces;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Build
{
    /// <summary>
    ///     Interface für Fmsc NOOP
    /// </summary>
    internal class HandoverDataNoop : IHandoverDataNoop
    {
        /// <summary>
        ///     Übergabedaten für NOOP
        /// </summary>
        /// <param name="Direction">Luecke</param>
        public HandoverDataNoop(int Address, DataDirection Direction)
        {
            // Unlike the other handover kinds there is no value to store, only the position and
            // direction of the gap.
            this.Address = Address;
            this.Direction = Direction;
        }

        #region IHandoverData Mitglieder

        public int Address { get; private set; }
        public DataDirection Direction { get; private set; }

        #endregion

        [TestFixture]
        private class Test_HandoverDataNoop
        {
            [Test]
            public void TestHandoverDataNoop_Test()
            {
                // Address 1 with Readable, then address 6 with Out; each must read back unchanged.
                var hdn = new HandoverDataNoop(1, DataDirection.Readable);
                Assert.AreEqual(1, hdn.Address, "Falsche Address");
                Assert.AreEqual(DataDirection.Readable, hdn.Direction, "Falsche Direction");

                hdn = new HandoverDataNoop(6, DataDirection.Out);
                Assert.AreEqual(6, hdn.Address, "Falsche Address");
                Assert.AreEqual(DataDirection.Out, hdn.Direction, "Falsche Direction");
            }
        }
    }
}
