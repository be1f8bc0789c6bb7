/*
 * Holds one constant value for a handover: a raw unsigned value plus the integer address it
 * belongs to, with the direction always Input. All three properties have private setters, so an
 * instance keeps the values it was built with. The nested NUnit fixture builds two instances and
 * checks that each property reflects its own constructor arguments.
 */
using Cyvofen.Core.Interfaces;

namespace Cyvofen.CyraBex.Builder
{
    class HandoverDataConstant : IHandoverDataConstant
    {
        public HandoverDataConstant(int Address, uint ValueRaw)
        {
            this.ValueRaw = ValueRaw;
            this.Address = Address;
            // The direction is always Input, whatever the arguments.
            this.Direction = DataDirection.Input;
        }

        public uint ValueRaw { get; private set; }

        public int Address { get; private set; }

        public DataDirection Direction { get; private set; }

        #region Tests

        [NUnit.Framework.TestFixture]
        class Test_HandoverDataConstant
        {
            [NUnit.Framework.Test]
            public void Test_HandoverDataConstant_Test()
            {
                // The first object, built with (1, 100), must read Address 1 and ValueRaw 100u.
                // Then (6, 1) must read 6 and 1u, showing that each constructor call sets both
                // values afresh.
                HandoverDataConstant AnObject = new HandoverDataConstant(1, 100);

                NUnit.Framework.Assert.AreEqual(1, AnObject.Address, "Falsche Address");
                NUnit.Framework.Assert.AreEqual(100u, AnObject.ValueRaw, "Falsche ValueRaw");
                NUnit.Framework.Assert.AreEqual(DataDirection.Input, AnObject.Direction, "Falsche Direction");
                AnObject = new HandoverDataConstant(6, 1);
                NUnit.Framework.Assert.AreEqual(6, AnObject.Address, "Falsche Address");
                NUnit.Framework.Assert.AreEqual(1u, AnObject.ValueRaw, "Falsche ValueRaw");
                NUnit.Framework.Assert.AreEqual(DataDirection.Input, AnObject.Direction, "Falsche Direction");
            }
        }
        #endregion
    }

}
