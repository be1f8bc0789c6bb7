/*
 * Pairs a debug number with a value. The number is fixed at construction and only readable, while
 * the value can be overwritten later, so the same entry can be updated in place. Nested NUnit
 * tests check that the constructor stores both arguments and that the Value setter and getter
 * round-trip.
 */
using NUnit.Framework;
using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Communication
{
    public class DebugDataValue
    {
        /// <summary>
        /// Has no setter, so the number stays as constructed and keeps identifying the entry while
        /// Value changes.
        /// </summary>
        private uint _Number;
        private uint _Value;

        public DebugDataValue(uint number, uint value)
        {
            _Number = number;
            _Value = value;
        }

        public uint Number
        {
            get { return _Number; }
        }

        /// <summary>
        /// The only mutable member; a write replaces the stored value outright.
        /// </summary>
        public uint Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        [TestFixture]
        private class DebugDataValueTest
        {
            [Test]
            public void Test_DebugDataValue_Constructor()
            {
                DebugDataValue newDD;

                // Each row is {number, value}; the {0, 0} row covers the all-default case.
                uint[,] testData = new uint[,]
                {
                    { 0, 0 },
                    { 5, 37 },
                    { 13, 58 },
                    { 18, 71 },
                    { 33, 99 }
                };

                // The bound of 5 matches the number of rows in testData; adding rows needs this
                // bound raised too.
                for (int i = 0; i < 5; i++)
                {
                    newDD = new DebugDataValue(testData[i, 0], testData[i, 1]);
                    Assert.AreEqual(testData[i, 0], newDD.Number, "Die übergebene Number ist nicht über ihre Property verfügbar");
                    Assert.AreEqual(testData[i, 1], newDD.Value, "Die übergebene Value ist nicht über ihre Property verfügbar");
                }
            }

            [Test]
            public void Test_DebugDataValue_Value()
            {
                DebugDataValue testValue = new DebugDataValue(0, 0);

                uint[] testData = new uint[]
                {
                    4, 9, 18, 27, 45
                };

                // Every assignment is read back at once, so each of the five values has to
                // overwrite the previous one.
                foreach (var newValue in testData)
                {
                    testValue.Value = newValue;
                    Assert.AreEqual(newValue, testValue.Value, "Der übergebene TestValue ist nicht über den Get-Accessor abrufbar");
                }
            }
        }
    }
}
