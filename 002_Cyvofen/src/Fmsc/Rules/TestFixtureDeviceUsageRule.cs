/*
 * NUnit fixture that checks DeviceUsageRule against XmlSerializer in both directions. One test
 * serializes a populated rule through a UTF-8 StreamWriter into a memory stream and compares the
 * text exactly with an expected document. The other test parses a hand-written document and checks
 * every property. In the expected output the elements follow the declaration order of the
 * properties, while the parsed document puts MaxSlaves second and still expects it to be read.
 */
using System.IO;
using System.Text;
using System.Xml.Serialization;
using NUnit.Framework;
using System.Linq;

namespace Cyvofen.Fmsc.Rules
{
  [TestFixture]
    public class TestFixtureDeviceUsageRule
    {
        [Test]
        public void TestSerialization()
        {
            // The expected text includes the XML declaration, the xsi and xsd namespace
            // declarations that XmlSerializer adds by default, two-space indentation and CRLF line
            // breaks; any formatting difference fails the test.
            string erg = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n";
            erg += "<DeviceUsageRule xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n";
            erg += "  <MasterDeviceUID>12</MasterDeviceUID>\r\n";
            erg += "  <AllowedSlaveDeviceUIDs>\r\n";
            erg += "    <int>123</int>\r\n";
            erg += "    <int>90</int>\r\n";
            erg += "    <int>233</int>\r\n";
            erg += "    <int>1</int>\r\n";
            erg += "  </AllowedSlaveDeviceUIDs>\r\n";
            erg += "  <AppModulesBlacklist>\r\n";
            erg += "    <int>510</int>\r\n";
            erg += "    <int>610</int>\r\n";
            erg += "  </AppModulesBlacklist>\r\n";
            erg += "  <MaxSlaves>5</MaxSlaves>\r\n";
            erg += "</DeviceUsageRule>";

            // Values chosen to match the expected document: MasterDeviceUID 12, slaves [123, 90,
            // 233, 1], blacklist [510, 610], MaxSlaves 5.
            DeviceUsageRule rule = new DeviceUsageRule()
                {
                    MasterDeviceUID = 12,
                    AllowedSlaveDeviceUIDs = new int[] {123, 90, 233, 1},
                    AppModulesBlacklist = new int[] { 510, 610 },
                    MaxSlaves = 5
                };

            XmlSerializer serializer = new XmlSerializer(typeof (DeviceUsageRule));

            MemoryStream stream = new MemoryStream();
            StreamWriter tw = new StreamWriter(stream, Encoding.UTF8);

            serializer.Serialize(tw, rule);

            // Rewinds before reading. StreamReader detects the UTF-8 byte-order mark that this
            // writer emits, so the mark does not appear in erg2.
            stream.Position = 0;
            StreamReader reader = new StreamReader(stream);
            string erg2 = reader.ReadToEnd();

            Assert.AreEqual(erg, erg2, "falsches serialisationsergebniss");

        }

        [Test]
        public void TestDeSerialization()
        {
            string daten = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n";
            daten += "<DeviceUsageRule xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n";
            daten += "  <MasterDeviceUID>5</MasterDeviceUID>\r\n";
            daten += "  <MaxSlaves>41</MaxSlaves>\r\n";
            daten += "  <AllowedSlaveDeviceUIDs>\r\n";
            daten += "    <int>1</int>\r\n";
            daten += "    <int>23</int>\r\n";
            daten += "  </AllowedSlaveDeviceUIDs>\r\n";
            daten += "  <AppModulesBlacklist>\r\n";
            daten += "    <int>510</int>\r\n";
            daten += "    <int>610</int>\r\n";
            daten += "    <int>555</int>\r\n";
            daten += "  </AppModulesBlacklist>\r\n";
            daten += "</DeviceUsageRule>";

            // ASCII bytes are enough because the document contains only ASCII characters, which
            // read the same under the declared utf-8 encoding.
            byte[] ba = Encoding.ASCII.GetBytes(daten);
            MemoryStream stream = new MemoryStream(ba);
            stream.Position = 0;

            XmlSerializer serializer = new XmlSerializer(typeof(DeviceUsageRule));
            // as gives null instead of throwing when the result has another type, and the NotNull
            // assertion reports that case.
            DeviceUsageRule rule = serializer.Deserialize(stream) as DeviceUsageRule;

            Assert.NotNull(rule);
            Assert.AreEqual(5, rule.MasterDeviceUID, "Falsche MasterDevice UID");
            Assert.AreEqual(41, rule.MaxSlaves, "Falsche Maximale Slave Anzahl");
            // Arrays come back in document order: [1, 23] for the slaves and [510, 610, 555] for
            // the blacklist.
            Assert.AreEqual(2, rule.AllowedSlaveDeviceUIDs.Count(), "Falsche Anzahl an Erlaubten Device UIDs");
            Assert.AreEqual(1, rule.AllowedSlaveDeviceUIDs[0], "erste erlaubte DeviceUID falsch");
            Assert.AreEqual(23, rule.AllowedSlaveDeviceUIDs[1], "zweite erlaubte DeviceUID falsch");
            Assert.AreEqual(3, rule.AppModulesBlacklist.Count(), "Falsche Anzahl an Erlaubten AppModules UIDs");
            Assert.AreEqual(510, rule.AppModulesBlacklist[0], "erstes erlaubtes AppModul falsch");
            Assert.AreEqual(610, rule.AppModulesBlacklist[1], "zweites erlaubtes AppModul falsch");
            Assert.AreEqual(555, rule.AppModulesBlacklist[2], "zweites erlaubtes AppModul falsch");
        }
    }
}
