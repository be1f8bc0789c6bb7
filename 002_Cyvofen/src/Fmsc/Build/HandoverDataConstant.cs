/*
 * Holds a fixed pairing of an integer address and a raw unsigned value, with the data direction
 * pinned to In; every setter is private, so the constructor is the only place the three properties
 * are written. A nested NUnit fixture builds two instances and checks that both arguments come
 * back unchanged and that the direction is In each time.
 */
using Cyvofen.Core.Interfaces;

using LibModExec;
using Cyvofen.Fmsc.Projects.Data;
using Cyvofen.Fmsc.Projects;

using NUnit.Framework;

namespace Cyvofen.Fmsc.Build
{
    class HandoverDataConstant : IHandoverDataConstant
    {
        #region Test
        [TestFixture]
        class Test_HandoverDataConstant
        {
            [Test()]
            public void Test_HandoverDataConstant_Test()
            {
                // First case: address 1 and raw value 100 must come back exactly as passed.
                var HandoverDataConstant = new HandoverDataConstant(1, 100u);
                Assert.AreEqual(1, HandoverDataConstant.Address,
                                   "Falsche Address");
                Assert.AreEqual(100u, HandoverDataConstant.ValueRaw,
                                    "Falsche ValueRaw");
                Assert.AreEqual(DataDirection.In, HandoverDataConstant.Direction,
                                    "Falsche Direction");


                // Reuses the variable for a second case with other values, so the direction check
                // is repeated for different arguments.
                HandoverDataConstant = new HandoverDataConstant(6, 1u);
                Assert.AreEqual(6, HandoverDataConstant.Address,
                                   "Falsche Address");
                Assert.AreEqual(1u, HandoverDataConstant.ValueRaw,
                                    "Falsche ValueRaw");
                Assert.AreEqual(DataDirection.In, HandoverDataConstant.Direction,
                                    "Falsche Direction");

            }
        }
        #endregion
        #region public Properties

        public uint ValueRaw
        {
            get; private set;
        }

        public int Address
        {
            get; private set;
        }

        public DataDirection Direction
        {
            get; private set;
        }
        #endregion
        #region constructor


        /// <summary>
        /// direction always send
        /// </summary>
        public HandoverDataConstant(int Address, uint ValueRaw)
        {
            this.ValueRaw = ValueRaw;
            this.Address = Address;
            // No argument sets the direction, so every instance reports In whatever address or
            // value it carries.
            this.Direction = DataDirection.In;
        }
        #endregion

    }
}
