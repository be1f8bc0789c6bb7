/*
 * Holds one block of init data: a device bus address, a one-byte data ID and a raw byte array, all
 * as plain get/set properties with no validation. The three-argument constructor only assigns
 * them. The array is kept by reference, not copied, so later changes the caller makes to it show
 * through Data. The nested NUnit tests check that each set value reads back unchanged and that
 * Data returns the very same array instance.
 */
using Cyvofen.Core.Interfaces;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Modules.InitData
{
    public class InitDataBlock : IInitDataBlock
    {
        /// <summary>
        /// Leaves the address and ID at 0 and Data at null until they are set.
        /// </summary>
        public InitDataBlock()
            : base()
        { 
        }

        /// <summary>
        /// Accepts any values, including a null array, without checks.
        /// </summary>
        public InitDataBlock(int deviceBusAddress, byte dataID, byte[] data)
        {
            this.DeviceBusAddress = deviceBusAddress;
            this.DataID = dataID;
            this.Data = data;
        }

        #region "Eigenschaften"

        public int DeviceBusAddress { get; set; }
        
        public byte DataID { get; set; }

        public byte[] Data { get; set; }

        #endregion

        #region "Tests"
        [TestFixture]
        private class InitDataBlockTest
        {
            [Test]
            public void Test_InitDataBlock_Konstruktor()
            {
                int expBusAddress = 13;
                byte expDataID = 40;
                byte[] expData = new byte[]{0,1,2,3,4,5,6,7,8,9,100};

                InitDataBlock iDataBlock = new InitDataBlock(expBusAddress, expDataID, expData);

                Assert.AreEqual(expBusAddress, iDataBlock.DeviceBusAddress, "Busadresse wurde nicht übernommen");
                Assert.AreEqual(expDataID, iDataBlock.DataID, "DataID wurde nicht übernommen");
                // AreSame rather than AreEqual confirms the constructor keeps the caller's array
                // instead of a copy.
                Assert.AreSame(expData, iDataBlock.Data, "Unterschiedliche Daten");

                // A second round with different values shows that a new instance takes its own
                // arguments rather than keeping the first ones.
                expBusAddress++;
                expDataID = 30;
                expData = new byte[] { 10, 3, 5, 3, 4, 5, 6, 7, 8, 9, 100, 23, 54};
                
                iDataBlock = new InitDataBlock(expBusAddress, expDataID, expData);

                Assert.AreEqual(expBusAddress, iDataBlock.DeviceBusAddress, "Busadresse wurde nicht übernommen");
                Assert.AreEqual(expDataID, iDataBlock.DataID, "DataID wurde nicht übernommen");
                Assert.AreSame(expData, iDataBlock.Data, "Unterschiedliche Daten");
            }

            [Test]
            public void Test_DeviceBusAddress()
            {
                InitDataBlock iDataBlock = new InitDataBlock();
                
                iDataBlock.DeviceBusAddress = 12;
                Assert.AreEqual(iDataBlock.DeviceBusAddress, 12, "Get/Set fehlerhaft");
                // Setting a second value checks that the setter overwrites the earlier one.
                iDataBlock.DeviceBusAddress = 52;
                Assert.AreEqual(iDataBlock.DeviceBusAddress, 52, "Get/Set fehlerhaft");
            }

            [Test]
            public void Test_DataID()
            {
                InitDataBlock iDataBlock = new InitDataBlock();
                iDataBlock.DataID = 54;
                Assert.AreEqual(iDataBlock.DataID, 54, "Get/Set fehlerhaft");
                iDataBlock.DataID = 11;
                Assert.AreEqual(iDataBlock.DataID, 11, "Get/Set fehlerhaft");
            }

            [Test]
            public void Test_Data()
            {
                InitDataBlock iDataBlock = new InitDataBlock();

                byte[] expValue = new byte[] { 10, 3, 5, 3, 4, 5, 6, 7, 8, 9, 100, 23, 54 };
                iDataBlock.Data = expValue;
                // Again a reference check: the getter must hand back the exact array that was
                // assigned.
                Assert.AreSame(iDataBlock.Data, expValue, "Get/Set fehlerhaft");

                expValue = new byte[] { 10, 3, 5, 3, 4, 5};
                iDataBlock.Data = expValue;
                Assert.AreSame(iDataBlock.Data, expValue, "Get/Set fehlerhaft");
            }
        }
        #endregion
    }
}
