/*
 * Tests reading and writing RulesCollection XML with NUnit. Each reading test builds an XML
 * document as a string, turns it into an ASCII MemoryStream and passes it to
 * RulesCollection.ReadStream. The writing test instead builds the object graph in code and
 * compares SaveToStream's output with an expected string. The negative tests start from the same
 * basic document and change one thing. Each then requires an FE_ErrorException carrying ClassID
 * 221, MethodID 1 and an ErrorID from 6 down to 1 that belongs to that change. The two positive
 * tests fix value order, element order and the exact text layout.
 */
using Cyvofen.Core.Errorhandling;
using NUnit.Framework;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Cyvofen.Fmsc.Rules
{
  /// <summary>
  /// The tests share no fields or setup; each builds its own input and stream, so they do not
  /// depend on running order.
  /// </summary>
  [TestFixture]
  class TestFixtureRulesCollection
  {
    /// <summary>
    /// Text placed in front of the XML declaration makes the input not well-formed, since the
    /// declaration has to come first. Apart from that prefix, the document has none of the defects
    /// the other negative tests introduce, so this test expects ErrorID 6 for a read that fails
    /// while parsing.
    /// </summary>
    [Test]
    public void TestRulesCollectionDeserialisationException()
    {
      string xml = "fdslkfjerltj<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n";
      xml += "<RulesCollection xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n";
      xml += "  <AppModuleCategories>\r\n";
      xml += "    <ModuleCategory>\r\n";
      xml += "        <MessageId>TestId</MessageId>\r\n";
      xml += "        <Modules>\r\n";
      xml += "            <int>599</int>\r\n";
      xml += "            <int>1234</int>\r\n";
      xml += "            <int>610</int>\r\n";
      xml += "            <int>510</int>\r\n";
      xml += "            <int>615</int>\r\n";
      xml += "        </Modules>\r\n";
      xml += "        <SubCategorys>\r\n";
      xml += "        </SubCategorys>\r\n";
      xml += "    </ModuleCategory>\r\n";
      xml += "  </AppModuleCategories>\r\n";
      xml += "  <DeviceRules>\r\n";
      xml += "    <DeviceUsageRule>\r\n";
      xml += "      <MasterDeviceUID>6</MasterDeviceUID>\r\n";
      xml += "      <AllowedSlaveDeviceUIDs>\r\n";
      xml += "        <int>123</int>\r\n";
      xml += "        <int>90</int>\r\n";
      xml += "      </AllowedSlaveDeviceUIDs>\r\n";
      xml += "      <AppModulesBlacklist>\r\n";
      xml += "        <int>510</int>\r\n";
      xml += "        <int>615</int>\r\n";
      xml += "      </AppModulesBlacklist>\r\n";
      xml += "    </DeviceUsageRule>\r\n";
      xml += "    <DeviceUsageRule>\r\n";
      xml += "      <MasterDeviceUID>1</MasterDeviceUID>\r\n";
      xml += "      <AllowedSlaveDeviceUIDs>\r\n";
      xml += "        <int>2</int>\r\n";
      xml += "      </AllowedSlaveDeviceUIDs>\r\n";
      xml += "      <AppModulesBlacklist>\r\n";
      xml += "        <int>1234</int>\r\n";
      xml += "      </AppModulesBlacklist>\r\n";
      xml += "    </DeviceUsageRule>\r\n";
      xml += "  </DeviceRules>\r\n";
      xml += "</RulesCollection>";
      // ASCII is enough because every character in the string is ASCII, so these bytes are
      // identical to the utf-8 encoding the declaration names.
      byte[] bytes = System.Text.Encoding.ASCII.GetBytes(xml);
      MemoryStream stream = new MemoryStream(bytes);
      stream.Position = 0;
      // Only the catch path can pass: it returns before Assert.Fail, so the test fails if
      // ReadStream returns normally.
      try
      {
        // The return value is ignored; only the exception matters here.
        RulesCollection.ReadStream(stream);
      }
      catch (Exception ee)
      {
        // The as cast gives null for any other exception type, so the IsNotNull check turns an
        // unexpected exception into a test failure rather than a pass.
        FE_ErrorException e = ee as FE_ErrorException;
        Assert.IsNotNull(e);
        // ClassID and MethodID are the same in every negative test of this fixture; only ErrorID
        // tells the cases apart.
        Assert.AreEqual(221, e.error.ClassID, "falsche class id");
        Assert.AreEqual(1, e.error.MethodID, "falsche method id");
        Assert.AreEqual(6, e.error.ErrorID, "falsche error id");
        return; //Exception wurde gefangen
      }
      // Reached only when ReadStream returns without throwing.
      Assert.Fail("Keine Exception wegen doppelten AppModulen");
    }


    /// <summary>
    /// Both DeviceUsageRule entries use MasterDeviceUID 6. The lists are otherwise free of repeats,
    /// and the blacklists name only modules from the category, so the shared master UID is the
    /// defect and ErrorID 5 is expected.
    /// </summary>
    [Test]
    //Deserialisation eines RulesCollection bollen einer DoppelteMasterUID
    public void TestRulesCollectionDoppelteMasterDeviceUID()
    {
      string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n";
      xml += "<RulesCollection xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n";
      xml += "  <AppModuleCategories>\r\n";
      xml += "    <ModuleCategory>\r\n";
      xml += "        <MessageId>TestId</MessageId>\r\n";
      xml += "        <Modules>\r\n";
      xml += "            <int>599</int>\r\n";
      xml += "            <int>1234</int>\r\n";
      xml += "            <int>610</int>\r\n";
      xml += "            <int>510</int>\r\n";
      xml += "            <int>615</int>\r\n";
      xml += "        </Modules>\r\n";
      xml += "        <SubCategorys>\r\n";
      xml += "        </SubCategorys>\r\n";
      xml += "    </ModuleCategory>\r\n";
      xml += "  </AppModuleCategories>\r\n";
      xml += "  <DeviceRules>\r\n";
      xml += "    <DeviceUsageRule>\r\n";
      xml += "      <MasterDeviceUID>6</MasterDeviceUID>\r\n";
      xml += "      <AllowedSlaveDeviceUIDs>\r\n";
      xml += "        <int>123</int>\r\n";
      xml += "        <int>90</int>\r\n";
      xml += "      </AllowedSlaveDeviceUIDs>\r\n";
      xml += "      <AppModulesBlacklist>\r\n";      
      xml += "        <int>615</int>\r\n";
      xml += "        <int>510</int>\r\n";
      xml += "      </AppModulesBlacklist>\r\n";
      xml += "    </DeviceUsageRule>\r\n";
      xml += "    <DeviceUsageRule>\r\n";
      // Same master UID as the first rule, which is what this test provokes.
      xml += "      <MasterDeviceUID>6</MasterDeviceUID>\r\n";
      xml += "      <AllowedSlaveDeviceUIDs>\r\n";
      xml += "        <int>2</int>\r\n";
      xml += "      </AllowedSlaveDeviceUIDs>\r\n";
      xml += "      <AppModulesBlacklist>\r\n";
      xml += "        <int>1234</int>\r\n";
      xml += "      </AppModulesBlacklist>\r\n";
      xml += "    </DeviceUsageRule>\r\n";
      xml += "  </DeviceRules>\r\n";
      xml += "</RulesCollection>";
      byte[] bytes = System.Text.Encoding.ASCII.GetBytes(xml);
      MemoryStream stream = new MemoryStream(bytes);
      stream.Position = 0; 
      try
      {
        RulesCollection.ReadStream(stream);
      }
      catch(Exception ee)
      {
        FE_ErrorException e = ee as FE_ErrorException;
        Assert.IsNotNull(e);
        Assert.AreEqual(221, e.error.ClassID, "falsche class id");
        Assert.AreEqual(1, e.error.MethodID, "falsche method id");
        Assert.AreEqual(5, e.error.ErrorID, "falsche error id");        
        return; //Exception wurde gefangen
      }
      Assert.Fail("Keine Exception wegen doppelten AppModulen");
    }



    /// <summary>
    /// Slave UID 90 appears twice inside the first rule's AllowedSlaveDeviceUIDs, and ErrorID 4 is
    /// expected. The two rules' slave lists (123, 90, 90 and 2) share no values, so the repeat lies
    /// within a single rule.
    /// </summary>
    [Test]
    public void TestRulesCollectionDeviceNrDoppeltInDeviceRule()
    {
      string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n";
      xml += "<RulesCollection xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n";
      xml += "  <AppModuleCategories>\r\n";
      xml += "    <ModuleCategory>\r\n";
      xml += "        <MessageId>TestId</MessageId>\r\n";
      xml += "        <Modules>\r\n";
      xml += "            <int>599</int>\r\n";
      xml += "            <int>1234</int>\r\n";
      xml += "            <int>610</int>\r\n";
      xml += "            <int>510</int>\r\n";
      xml += "            <int>615</int>\r\n";
      xml += "        </Modules>\r\n";
      xml += "        <SubCategorys>\r\n";
      xml += "        </SubCategorys>\r\n";
      xml += "    </ModuleCategory>\r\n";
      xml += "  </AppModuleCategories>\r\n";
      xml += "  <DeviceRules>\r\n";
      xml += "    <DeviceUsageRule>\r\n";
      xml += "      <MasterDeviceUID>6</MasterDeviceUID>\r\n";
      xml += "      <AllowedSlaveDeviceUIDs>\r\n";
      xml += "        <int>123</int>\r\n";
      xml += "        <int>90</int>\r\n";
      // Second 90, the repeat this test depends on.
      xml += "        <int>90</int>\r\n";
      xml += "      </AllowedSlaveDeviceUIDs>\r\n";
      xml += "      <AppModulesBlacklist>\r\n";      
      xml += "        <int>615</int>\r\n";
      xml += "        <int>510</int>\r\n";
      xml += "      </AppModulesBlacklist>\r\n";
      xml += "    </DeviceUsageRule>\r\n";
      xml += "    <DeviceUsageRule>\r\n";
      xml += "      <MasterDeviceUID>1</MasterDeviceUID>\r\n";
      xml += "      <AllowedSlaveDeviceUIDs>\r\n";
      xml += "        <int>2</int>\r\n";
      xml += "      </AllowedSlaveDeviceUIDs>\r\n";
      xml += "      <AppModulesBlacklist>\r\n";
      xml += "        <int>1234</int>\r\n";
      xml += "      </AppModulesBlacklist>\r\n";
      xml += "    </DeviceUsageRule>\r\n";
      xml += "  </DeviceRules>\r\n";
      xml += "</RulesCollection>";
      byte[] bytes = System.Text.Encoding.ASCII.GetBytes(xml);
      MemoryStream stream = new MemoryStream(bytes);
      stream.Position = 0;
      try
      {
        RulesCollection.ReadStream(stream);
      }
      catch (Exception ee)
      {
        FE_ErrorException e = ee as FE_ErrorException;
        Assert.IsNotNull(e);
        Assert.AreEqual(221, e.error.ClassID, "falsche class id");
        Assert.AreEqual(1, e.error.MethodID, "falsche method id");
        Assert.AreEqual(4, e.error.ErrorID, "falsche error id");
        return; //Exception wurde gefangen
      }
      Assert.Fail("Keine Exception wegen doppelten AppModulen");
    }




    /// <summary>
    /// The first rule blacklists 510 twice (510, 615, 510). Every blacklisted module still appears
    /// in the category's Modules, so the repeated entry is the only defect and ErrorID 3 is
    /// expected.
    /// </summary>
    [Test]
    public void TestRulesCollectionAppModulDoppeltInDeviceRule()
    {
      string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n";
      xml += "<RulesCollection xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n";
      xml += "  <AppModuleCategories>\r\n";
      xml += "    <ModuleCategory>\r\n";
      xml += "        <MessageId>TestId</MessageId>\r\n";
      xml += "        <Modules>\r\n";
      xml += "            <int>599</int>\r\n";
      xml += "            <int>1234</int>\r\n";
      xml += "            <int>610</int>\r\n";
      xml += "            <int>510</int>\r\n";
      xml += "            <int>615</int>\r\n";
      xml += "        </Modules>\r\n";
      xml += "        <SubCategorys>\r\n";
      xml += "        </SubCategorys>\r\n";
      xml += "    </ModuleCategory>\r\n";
      xml += "  </AppModuleCategories>\r\n";
      xml += "  <DeviceRules>\r\n";
      xml += "    <DeviceUsageRule>\r\n";
      xml += "      <MasterDeviceUID>6</MasterDeviceUID>\r\n";
      xml += "      <AllowedSlaveDeviceUIDs>\r\n";
      xml += "        <int>123</int>\r\n";
      xml += "        <int>90</int>\r\n";
      xml += "      </AllowedSlaveDeviceUIDs>\r\n";
      xml += "      <AppModulesBlacklist>\r\n";
      xml += "        <int>510</int>\r\n";
      xml += "        <int>615</int>\r\n";
      // Second 510 in this blacklist.
      xml += "        <int>510</int>\r\n";
      xml += "      </AppModulesBlacklist>\r\n";
      xml += "    </DeviceUsageRule>\r\n";
      xml += "    <DeviceUsageRule>\r\n";
      xml += "      <MasterDeviceUID>1</MasterDeviceUID>\r\n";
      xml += "      <AllowedSlaveDeviceUIDs>\r\n";
      xml += "        <int>2</int>\r\n";
      xml += "      </AllowedSlaveDeviceUIDs>\r\n";
      xml += "      <AppModulesBlacklist>\r\n";
      xml += "        <int>1234</int>\r\n";
      xml += "      </AppModulesBlacklist>\r\n";
      xml += "    </DeviceUsageRule>\r\n";
      xml += "  </DeviceRules>\r\n";
      xml += "</RulesCollection>";
      byte[] bytes = System.Text.Encoding.ASCII.GetBytes(xml);
      MemoryStream stream = new MemoryStream(bytes);
      stream.Position = 0;
      try
      {
        RulesCollection.ReadStream(stream);
      }
      catch (Exception ee)
      {
        FE_ErrorException e = ee as FE_ErrorException;
        Assert.IsNotNull(e);
        Assert.AreEqual(221, e.error.ClassID, "falsche class id");
        Assert.AreEqual(1, e.error.MethodID, "falsche method id");
        Assert.AreEqual(3, e.error.ErrorID, "falsche error id");
        return; //Exception wurde gefangen
      }
      Assert.Fail("Keine Exception wegen doppelten AppModulen");
    }

    /// <summary>
    /// The category's Modules list holds 510 twice (599, 1234, 610, 510, 510), and ErrorID 2 is
    /// expected. 615 is left out of both Modules and the first rule's blacklist, so the blacklist
    /// names only listed modules. The input therefore does not also carry the mismatch that the
    /// ErrorID 1 test uses.
    /// </summary>
    [Test]
    public void TestRulesCollectionAppModulDoppeltInGlobal()
    {
      string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n";
      xml += "<RulesCollection xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n";
      xml += "  <AppModuleCategories>\r\n";
      xml += "    <ModuleCategory>\r\n";
      xml += "        <MessageId>TestId</MessageId>\r\n";
      xml += "        <Modules>\r\n";
      xml += "            <int>599</int>\r\n";
      xml += "            <int>1234</int>\r\n";
      xml += "            <int>610</int>\r\n";
      xml += "            <int>510</int>\r\n";
      // Repeat of the preceding 510.
      xml += "            <int>510</int>\r\n";
      xml += "        </Modules>\r\n";
      xml += "        <SubCategorys>\r\n";
      xml += "        </SubCategorys>\r\n";
      xml += "    </ModuleCategory>\r\n";
      xml += "  </AppModuleCategories>\r\n";
      xml += "  <DeviceRules>\r\n";
      xml += "    <DeviceUsageRule>\r\n";
      xml += "      <MasterDeviceUID>6</MasterDeviceUID>\r\n";
      xml += "      <AllowedSlaveDeviceUIDs>\r\n";
      xml += "        <int>123</int>\r\n";
      xml += "        <int>90</int>\r\n";
      xml += "      </AllowedSlaveDeviceUIDs>\r\n";
      xml += "      <AppModulesBlacklist>\r\n";
      xml += "        <int>510</int>\r\n";      
      xml += "      </AppModulesBlacklist>\r\n";
      xml += "    </DeviceUsageRule>\r\n";
      xml += "    <DeviceUsageRule>\r\n";
      xml += "      <MasterDeviceUID>1</MasterDeviceUID>\r\n";
      xml += "      <AllowedSlaveDeviceUIDs>\r\n";
      xml += "        <int>2</int>\r\n";
      xml += "      </AllowedSlaveDeviceUIDs>\r\n";
      xml += "      <AppModulesBlacklist>\r\n";
      xml += "        <int>1234</int>\r\n";
      xml += "      </AppModulesBlacklist>\r\n";
      xml += "    </DeviceUsageRule>\r\n";
      xml += "  </DeviceRules>\r\n";
      xml += "</RulesCollection>";
      byte[] bytes = System.Text.Encoding.ASCII.GetBytes(xml);
      MemoryStream stream = new MemoryStream(bytes);
      stream.Position = 0;
      try
      {
        RulesCollection.ReadStream(stream);
      }
      catch (Exception ee)
      {
        FE_ErrorException e = ee as FE_ErrorException;
        Assert.IsNotNull(e);
        Assert.AreEqual(221, e.error.ClassID, "falsche class id");
        Assert.AreEqual(1, e.error.MethodID, "falsche method id");
        Assert.AreEqual(2, e.error.ErrorID, "falsche error id");
        return; //Exception wurde gefangen
      }
      Assert.Fail("Keine Exception wegen doppelten AppModulen");
    }


    /// <summary>
    /// The category's Modules list has no 615, while the first rule still blacklists 510 and 615.
    /// Every list is otherwise free of repeats and the master UIDs differ, and this input is
    /// expected to be rejected with ErrorID 1.
    /// </summary>
    [Test]
    public void TestRulesCollectionAppModulInGlobalUndModul()
    {
      string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n";
      xml += "<RulesCollection xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n";
      xml += "  <AppModuleCategories>\r\n";
      xml += "    <ModuleCategory>\r\n";
      xml += "        <MessageId>TestId</MessageId>\r\n";
      xml += "        <Modules>\r\n";
      xml += "            <int>599</int>\r\n";
      xml += "            <int>1234</int>\r\n";
      xml += "            <int>610</int>\r\n";
      xml += "            <int>510</int>\r\n";      
      xml += "        </Modules>\r\n";
      xml += "        <SubCategorys>\r\n";
      xml += "        </SubCategorys>\r\n";
      xml += "    </ModuleCategory>\r\n";
      xml += "  </AppModuleCategories>\r\n";
      xml += "  <DeviceRules>\r\n";
      xml += "    <DeviceUsageRule>\r\n";
      xml += "      <MasterDeviceUID>6</MasterDeviceUID>\r\n";
      xml += "      <AllowedSlaveDeviceUIDs>\r\n";
      xml += "        <int>123</int>\r\n";
      xml += "        <int>90</int>\r\n";
      xml += "      </AllowedSlaveDeviceUIDs>\r\n";
      xml += "      <AppModulesBlacklist>\r\n";
      xml += "        <int>510</int>\r\n";
      // 615 appears here but not in the Modules list above.
      xml += "        <int>615</int>\r\n";
      xml += "      </AppModulesBlacklist>\r\n";
      xml += "    </DeviceUsageRule>\r\n";
      xml += "    <DeviceUsageRule>\r\n";
      xml += "      <MasterDeviceUID>1</MasterDeviceUID>\r\n";
      xml += "      <AllowedSlaveDeviceUIDs>\r\n";
      xml += "        <int>2</int>\r\n";
      xml += "      </AllowedSlaveDeviceUIDs>\r\n";
      xml += "      <AppModulesBlacklist>\r\n";
      xml += "        <int>1234</int>\r\n";
      xml += "      </AppModulesBlacklist>\r\n";
      xml += "    </DeviceUsageRule>\r\n";
      xml += "  </DeviceRules>\r\n";
      xml += "</RulesCollection>";
      byte[] bytes = System.Text.Encoding.ASCII.GetBytes(xml);
      MemoryStream stream = new MemoryStream(bytes);
      stream.Position = 0;
      try
      {
        RulesCollection.ReadStream(stream);
      }
      catch (Exception ee)
      {
        FE_ErrorException e = ee as FE_ErrorException;
        Assert.IsNotNull(e);
        Assert.AreEqual(221, e.error.ClassID, "falsche class id");
        Assert.AreEqual(1, e.error.MethodID, "falsche class id");
        Assert.AreEqual(1, e.error.ErrorID, "falsche class id");
        return; //Exception wurde gefangen
      }
      Assert.Fail("Keine Exception wegen doppelten AppModulen");
    }

    /// <summary>
    /// Reads a document with none of the defects above and checks that every value comes back in
    /// document order: the five category modules, and each rule's master UID, slave list and
    /// blacklist. The first blacklist is given as 615 then 510 and asserted in that order, so
    /// ReadStream must keep input order rather than sort. MaxSlaves is absent from this input and
    /// not asserted.
    /// </summary>
    [Test]
    //Deserialisation eines RulesCollection
    public void TestRulesCollectionDeserialization()
    {
      string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n";
      xml += "<RulesCollection xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n";
      xml += "  <AppModuleCategories>\r\n";
      xml += "    <ModuleCategory>\r\n";
      xml += "        <MessageId>TestId</MessageId>\r\n";
      xml += "        <Modules>\r\n";
      xml += "            <int>599</int>\r\n";
      xml += "            <int>1234</int>\r\n";
      xml += "            <int>610</int>\r\n";
      xml += "            <int>510</int>\r\n";
      xml += "            <int>615</int>\r\n";
      xml += "        </Modules>\r\n";
      // The empty SubCategorys list is self-closing here, while the negative tests use an open and
      // close tag pair for the same empty list.
      xml += "        <SubCategorys />\r\n";
      xml += "    </ModuleCategory>\r\n";
      xml += "  </AppModuleCategories>\r\n";
      xml += "  <DeviceRules>\r\n";
      xml += "    <DeviceUsageRule>\r\n";
      xml += "      <MasterDeviceUID>6</MasterDeviceUID>\r\n";
      xml += "      <AllowedSlaveDeviceUIDs>\r\n";
      xml += "        <int>123</int>\r\n";
      xml += "        <int>90</int>\r\n";
      xml += "      </AllowedSlaveDeviceUIDs>\r\n";
      xml += "      <AppModulesBlacklist>\r\n";
      xml += "        <int>615</int>\r\n";
      xml += "        <int>510</int>\r\n";
      xml += "      </AppModulesBlacklist>\r\n";
      xml += "    </DeviceUsageRule>\r\n";
      xml += "    <DeviceUsageRule>\r\n";
      xml += "      <MasterDeviceUID>1</MasterDeviceUID>\r\n";
      xml += "      <AllowedSlaveDeviceUIDs>\r\n";
      xml += "        <int>2</int>\r\n";
      xml += "      </AllowedSlaveDeviceUIDs>\r\n";
      xml += "      <AppModulesBlacklist>\r\n";
      xml += "        <int>1234</int>\r\n";
      xml += "      </AppModulesBlacklist>\r\n";
      xml += "    </DeviceUsageRule>\r\n";
      xml += "  </DeviceRules>\r\n";
      xml += "</RulesCollection>";
      byte[] bytes = System.Text.Encoding.ASCII.GetBytes(xml);
      MemoryStream stream = new MemoryStream(bytes);
      stream.Position = 0;
      // No try/catch here, so any exception from ReadStream fails this test directly.
      RulesCollection result = RulesCollection.ReadStream(stream);
      Assert.NotNull(result);
      // Count() is the LINQ extension from System.Linq, applied to the deserialized collection.
      Assert.AreEqual(5, result.AppModuleCategories[0].Modules.Count(), "Falsche Anzahl global erlaubter AppModule");
      Assert.AreEqual(599, result.AppModuleCategories[0].Modules[0], "Falsches global erlaubtes AppModule");
      Assert.AreEqual(1234, result.AppModuleCategories[0].Modules[1], "Falsches global erlaubtes AppModule");
      Assert.AreEqual(610, result.AppModuleCategories[0].Modules[2], "Falsches global erlaubtes AppModule");
      Assert.AreEqual(510, result.AppModuleCategories[0].Modules[3], "Falsches global erlaubtes AppModule");
      Assert.AreEqual(615, result.AppModuleCategories[0].Modules[4], "Falsches global erlaubtes AppModule");
      // Two DeviceUsageRule elements in the input give two rules, indexed 0 and 1 in input order.
      Assert.AreEqual(2, result.DeviceRules.Count(), "Falsche Anzahl an DeviceRules");
      Assert.AreEqual(6, result.DeviceRules[0].MasterDeviceUID, "Falsche MasterDevice UID");
      Assert.AreEqual(2, result.DeviceRules[0].AllowedSlaveDeviceUIDs.Count(), "Falsche Anzahl von erlaubten SlaveDevices");
      Assert.AreEqual(123, result.DeviceRules[0].AllowedSlaveDeviceUIDs[0], "Falsches erlaubtes SlaveDevice");
      Assert.AreEqual(90, result.DeviceRules[0].AllowedSlaveDeviceUIDs[1], "Falsches erlaubtes SlaveDevice");
      Assert.AreEqual(2, result.DeviceRules[0].AppModulesBlacklist.Count(), "Falsche Anzahl von verbotenen AppModule");
      Assert.AreEqual(615, result.DeviceRules[0].AppModulesBlacklist[0], "Falsches verbotenes AppModule");
      Assert.AreEqual(510, result.DeviceRules[0].AppModulesBlacklist[1], "Falsches verbotenes AppModule");
      Assert.AreEqual(1, result.DeviceRules[1].MasterDeviceUID, "Falsche MasterDevice UID");
      Assert.AreEqual(1, result.DeviceRules[1].AllowedSlaveDeviceUIDs.Count(), "Falsche Anzahl von erlaubten SlaveDevices");
      Assert.AreEqual(2, result.DeviceRules[1].AllowedSlaveDeviceUIDs[0], "Falsches erlaubtes SlaveDevice");
      Assert.AreEqual(1, result.DeviceRules[1].AppModulesBlacklist.Count(), "Falsche Anzahl von verbotenen AppModule");
      Assert.AreEqual(1234, result.DeviceRules[1].AppModulesBlacklist[0], "Falsches verbotenes AppModule");
    }

    /// <summary>
    /// Builds a RulesCollection in code and compares SaveToStream's text with an exact string. Any
    /// change to the two-space indentation, the \r\n line endings, element order, the namespace
    /// declarations or the absence of a trailing newline after the root element fails it.
    /// </summary>
    [Test]
    public void TestRulesCollectionSerialization()
    {
      string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n";
      xml += "<RulesCollection xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n";
      xml += "  <AppModuleCategories>\r\n";
      xml += "    <ModuleCategory>\r\n";
      xml += "      <MessageId>TestId</MessageId>\r\n";
      xml += "      <Modules>\r\n";
      xml += "        <int>599</int>\r\n";
      xml += "        <int>615</int>\r\n";
      xml += "      </Modules>\r\n";
      xml += "      <SubCategorys />\r\n";
      xml += "    </ModuleCategory>\r\n";
      xml += "  </AppModuleCategories>\r\n";
      xml += "  <DeviceRules>\r\n";
      xml += "    <DeviceUsageRule>\r\n";
      xml += "      <MasterDeviceUID>12</MasterDeviceUID>\r\n";
      xml += "      <AllowedSlaveDeviceUIDs>\r\n";
      xml += "        <int>123</int>\r\n";
      xml += "        <int>90</int>\r\n";
      xml += "        <int>233</int>\r\n";
      xml += "        <int>1</int>\r\n";
      xml += "      </AllowedSlaveDeviceUIDs>\r\n";
      xml += "      <AppModulesBlacklist>\r\n";
      xml += "        <int>599</int>\r\n";
      xml += "      </AppModulesBlacklist>\r\n";
      // MaxSlaves comes after AppModulesBlacklist in each rule, and the expected text fixes that
      // position.
      xml += "      <MaxSlaves>3</MaxSlaves>\r\n";
      xml += "    </DeviceUsageRule>\r\n";
      xml += "    <DeviceUsageRule>\r\n";
      xml += "      <MasterDeviceUID>1</MasterDeviceUID>\r\n";
      xml += "      <AllowedSlaveDeviceUIDs>\r\n";
      xml += "        <int>10</int>\r\n";
      xml += "        <int>5</int>\r\n";
      xml += "      </AllowedSlaveDeviceUIDs>\r\n";
      xml += "      <AppModulesBlacklist>\r\n";
      xml += "        <int>599</int>\r\n";
      xml += "        <int>615</int>\r\n";
      xml += "      </AppModulesBlacklist>\r\n";
      xml += "      <MaxSlaves>5</MaxSlaves>\r\n";
      xml += "    </DeviceUsageRule>\r\n";
      xml += "  </DeviceRules>\r\n";
      xml += "</RulesCollection>";
      // This object graph mirrors the expected XML value for value, so changing one without the
      // other breaks the comparison.
      RulesCollection rule = new RulesCollection();      
      rule.AppModuleCategories = new ModuleCategory[] { new ModuleCategory() 
      { 
        MessageId = "TestId",
        Modules = new int[] { 599, 615 },
        SubCategorys = new ModuleCategory[0]
      } };
      // Array order sets the order of the DeviceUsageRule elements in the output: master 12 first,
      // then 1.
      rule.DeviceRules = new DeviceUsageRule[] {
        new DeviceUsageRule() {
          MasterDeviceUID = 12,
          AllowedSlaveDeviceUIDs = new int[] { 123, 90, 233, 1 },
          AppModulesBlacklist = new int[] { 599 },
          MaxSlaves = 3
        },
        new DeviceUsageRule() {
          MasterDeviceUID = 1,
          AllowedSlaveDeviceUIDs = new int[] { 10, 5 },
          AppModulesBlacklist = new int[] { 599, 615 },
          MaxSlaves = 5
        }       
      };
      MemoryStream stream = new MemoryStream();
      rule.SaveToStream(stream);
      // Writing advances the stream position, so it is reset to 0 before the text is read back.
      stream.Position = 0;
      // StreamReader detects a byte order mark by default and does not return it, so a UTF-8 BOM
      // written by SaveToStream would not appear in result.
      StreamReader sr = new StreamReader(stream);
      string result = sr.ReadToEnd();
      Assert.AreEqual(xml, result, "falsches serialisationsergebniss");
    }
  }  
}
