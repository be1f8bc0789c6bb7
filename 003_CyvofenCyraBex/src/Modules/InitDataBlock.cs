using Cyvofen.Core.Interfaces;
#if BUILDING_NUNIT_TESTS
using Assert = NUnit.Framework.Assert;
#endif

namespace Cyvofen.CyraBex.Modules
{
    /// <summary>
    /// Konkrete Implementierung des IInitDataBlock - Interface
    /// </summary>
    public class InitDataBlock : IInitDataBlock
    {
        #region Constructors

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="InitDataBlock"/>-Klasse.
        /// </summary>
        public InitDataBlock()
        {
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="InitDataBlock"/>-Klasse.
        /// </summary>
        /// <param name="deviceBusAddress">Busadresse des Geräts, für das der Datensatz gelten soll</param>
        /// <param name="dataID">Identnummer der Daten</param>
        /// <param name="data">Datenstrom</param>
        public InitDataBlock(int deviceBusAddress, byte dataID, byte[] data)
        {
            DeviceBusAddress = deviceBusAddress;
            DataID = dataID;
            Data = data;
        }

        #endregion

        /// <summary>
        /// Busadresse des Teilnehmers, für welchen die Information bestimmt ist.
        /// </summary>
        public int DeviceBusAddress
        {
            get;
            set;
        }

        /// <summary>
        /// Identifikationsnummer für die Daten
        /// </summary>
        public byte DataID
        {
            get;
            set;
        }

        /// <summary>
        /// Datenpayload
        /// </summary>
        public byte[] Data
        {
            get;
            set;
        }

        #region Testklasse

        #if BUILDING_NUNIT_TESTS
        // Für's Testen muss das Projekt gemäß folgender Anleitung erweitert werden:
        // http://www.codeproject.com/Articles/99509/Add-A-Second-Class-To-Your-File-For-Nunit-Tests

        /// <remarks>
        /// Unit-Test für die <see cref="InitDataBlock"/>-Klasse
        /// </remarks>
        [NUnit.Framework.TestFixture]
        private class InitDataBlockTest
        {
            [NUnit.Framework.Test]
            public void Test_InitDataBlock_Konstruktor()
            {
                int busadresse = 13;
                byte dataID = 40;
                byte[] data = new byte[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 100 };

                InitDataBlock cut = new InitDataBlock(busadresse, dataID, data);

                Assert.AreEqual(busadresse, cut.DeviceBusAddress, "Busadresse wurde nicht übernommen");
                Assert.AreEqual(dataID, cut.DataID, "DataID wurde nicht übernommen");
                Assert.AreSame(data, cut.Data, "Unterschiedliche Daten");

                busadresse++;
                dataID = 30;
                data = new byte[] { 10, 3, 5, 3, 4, 5, 6, 7, 8, 9, 100, 23, 54 };

                cut = new InitDataBlock(busadresse, dataID, data);

                Assert.AreEqual(busadresse, cut.DeviceBusAddress, "Busadresse wurde nicht übernommen");
                Assert.AreEqual(dataID, cut.DataID, "DataID wurde nicht übernommen");
                Assert.AreSame(data, cut.Data, "Unterschiedliche Daten");
            }

            [NUnit.Framework.Test]
            public void Test_DeviceBusAddress()
            {
                InitDataBlock cut = new InitDataBlock();

                cut.DeviceBusAddress = 12;
                Assert.AreEqual(cut.DeviceBusAddress, 12, "Get/Set fehlerhaft");

                cut.DeviceBusAddress = 52;
                Assert.AreEqual(cut.DeviceBusAddress, 52, "Get/Set fehlerhaft");
            }

            [NUnit.Framework.Test]
            public void Test_DataID()
            {
                InitDataBlock cut = new InitDataBlock();

                cut.DataID = 54;
                Assert.AreEqual(cut.DataID, 54, "Get/Set fehlerhaft");

                cut.DataID = 11;
                Assert.AreEqual(cut.DataID, 11, "Get/Set fehlerhaft");
            }

            [NUnit.Framework.Test]
            public void Test_Data()
            {
                InitDataBlock cut = new InitDataBlock();

                byte[] param = new byte[] { 10, 3, 5, 3, 4, 5, 6, 7, 8, 9, 100, 23, 54 };
                cut.Data = param;
                Assert.AreSame(cut.Data, param, "Get/Set fehlerhaft");

                param = new byte[] { 10, 3, 5, 3, 4, 5 };
                cut.Data = param;
                Assert.AreSame(cut.Data, param, "Get/Set fehlerhaft");
            }
        }
        #endif
        #endregion
    }
}
