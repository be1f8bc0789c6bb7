/*
 * NUnit fixture that round-trips an ApplicationConfig. It serializes three entries to XML in
 * memory and compares the text with a fixed expected string. It then writes the same bytes to a
 * temp file, loads them back through the static ApplicationConfig.Load, and compares count, keys
 * and values pair by pair.
 */
namespace Cyvofen.Core.ApplicationConfiguration
{
using System;
using System.IO;
using NUnit.Framework;

    /// <summary>
    /// Testet die Configklasse
    /// </summary>
    [TestFixture]
    internal class TestConfig
    {
        
        [Test]
        public void TestConfig_Serialize()
        {
            ApplicationConfig a = new ApplicationConfig();
            a.Entrys.Add(new Entry("key1", "v1"));
            a.Entrys.Add(new Entry("key2", "v2"));
            a.Entrys.Add(new Entry("key3", "v3"));

            // Objekt in XML serialisieren
            MemoryStream m = new MemoryStream();
            a.Serialize(m);
            
            // Rewinding is required; otherwise the reader starts at the end of the stream and
            // ReadToEnd returns an empty string.
            m.Position = 0;

            // z cu kontrollieren test der memory stream
            StreamReader reader = new StreamReader(m);
            string value = reader.ReadToEnd();

            // The expected text follows XmlSerializer's default output: declaration, both
            // namespace attributes, two-space indentation and CRLF line endings. File does not
            // appear because it is null on this object.
            string correct = "";
            correct += "<?xml version=\"1.0\"?>\r\n";
            correct += "<ApplicationConfig xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n";
            correct += "  <Entrys>\r\n";
            correct += "    <Entry>\r\n";
            correct += "      <Key>key1</Key>\r\n";
            correct += "      <Value>v1</Value>\r\n";
            correct += "    </Entry>\r\n";
            correct += "    <Entry>\r\n";
            correct += "      <Key>key2</Key>\r\n";
            correct += "      <Value>v2</Value>\r\n";
            correct += "    </Entry>\r\n";
            correct += "    <Entry>\r\n";
            correct += "      <Key>key3</Key>\r\n";
            correct += "      <Value>v3</Value>\r\n";
            correct += "    </Entry>\r\n";
            correct += "  </Entrys>\r\n";
            correct += "</ApplicationConfig>";

            // kontrolie obs immer noch das gleiche is wie oben
            Assert.AreEqual(correct, value);

            // test config speichern auf eine datei
            m.Position = 0;
            // GetTempFileName already creates an empty file, and OpenWrite writes into it from the
            // start.
            string dateiName = Path.GetTempFileName();;
            using (var x = File.OpenWrite(dateiName))
            {
                x.Write(m.ToArray(), 0, Convert.ToInt32(m.Length));
            }

            // test config laden von einer datei
            ApplicationConfig.Load(dateiName);
            // Load hands its result back only through the static Instanz field, and it also sets
            // that instance's File to the temp path.
            IApplicationConfig c = ApplicationConfig.Instanz;
            Assert.AreEqual(a.Entrys.Count, c.Entrys.Count);

            // The deserializer adds entries to the Entrys list in document order, so an index-wise
            // comparison lines them up.
            for (int i = 0; i < a.Entrys.Count; i++)
            {
                Assert.AreEqual(a.Entrys[i].Key, c.Entrys[i].Key);
                Assert.AreEqual(a.Entrys[i].Value, c.Entrys[i].Value);
            }

            File.Delete(dateiName);

        }

    }

}
