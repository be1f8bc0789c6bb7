/*
 * Tests a catalogue provider built from the rules file in the source tree, the device loader and
 * the access management. Each provider test builds its own provider around a fresh Messages, and
 * the stub modules feed their names into it through a one-line CSV. The loader test writes into a
 * temporary folder that is removed even when an assertion fails. The access test subscribes to the
 * instance returned by GetInstance and unsubscribes in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Devices;
using Cyvofen.Fmsc.Modules.Security;
using Cyvofen.Fmsc.Rules;
using FMSCStudio.Tests.Part004;
using NUnit.Framework;

namespace FMSCStudio.Tests.Part002Catalogue
{
    /// <summary>
    /// The catalogue provider under the shipped rules, fed with app modules the shipped catalogue lacks (an
    /// outdated one, one the rules don't list, a repeated id), a device folder with a broken container, and the access
    /// check of an unprotected main project.
    /// </summary>
    [TestFixture]
    public class CatalogueTests
    {
        private static Stream csv(string id, string text)
        {
            // Builds a header line and one row, so id "Cyvofen_Id_App_501" with text "Module 501"
            // gives the key "Cyvofen_Id_App_501-Name", which the first test reads back from
            // Messages; every call returns a new stream.
            return new MemoryStream(Encoding.UTF8.GetBytes("Message_Id;Message\n" + id + "-Name;" + text + "\n"));
        }

        private class AppModule : BaseAppModuleStubTemplate
        {
            public string TestId;
            public int TestNumber;
            /// <summary>
            /// Defaults to usable, so only the outdated stub sets it.
            /// </summary>
            public eBaseAvailability TestAvailability = eBaseAvailability.Useable;
            public override string Id { get { return TestId; } }
            public override int ModuleNumber { get { return TestNumber; } }
            public override eBaseAvailability Availability { get { return TestAvailability; } }
            public override Stream MessagesStream { get { return null; } }
            public override Stream MessagesStreamCSV { get { return csv(TestId, "Module " + TestNumber); } }
        }

        private static BaseObjectProvider provider(Messages messages)
        {
            RulesCollection rules;
            // The using closes the file as soon as ReadStream returns.
            using (FileStream fs = File.OpenRead(Path.Combine(SourceTree.Root, "004_CyvofenFMSCStudio", "Data", "Files", "Rules", "Rules.xml")))
                rules = RulesCollection.ReadStream(fs);
            return new BaseObjectProvider(messages, rules);
        }

        [Test]
        public void Provider_OffersOnlyUsableModulesOfTheRuleCategories()
        {
            Messages messages = new Messages();
            BaseObjectProvider provider = CatalogueTests.provider(messages);
            provider.Add(new AppModule { TestId = "Cyvofen_Id_App_500", TestNumber = 500 });
            provider.Add(new AppModule { TestId = "Cyvofen_Id_App_500_Old", TestNumber = 500, TestAvailability = eBaseAvailability.Outdated });
            provider.Add(new AppModule { TestId = "Cyvofen_Id_App_501", TestNumber = 501 });

            // the shipped rules list module 500 only; an outdated module of that number stays out
            provider.NewMasterDeviceSet(-1);
            CollectionAssert.AreEquivalent(new[] { "Cyvofen_Id_App_500" }, provider.AllowedBaseObjects.Select(o => o.Id));
            // All three added objects stay in the catalogue; only the allowed list is filtered.
            Assert.AreEqual(3, provider.AllBaseObjects.Length);
            Assert.AreEqual("Module 501", messages.Get("Cyvofen_Id_App_501-Name"));
        }

        [Test]
        public void Provider_RefusesASecondObjectWithTheSameId()
        {
            BaseObjectProvider provider = CatalogueTests.provider(new Messages());
            provider.Add(new AppModule { TestId = "Cyvofen_Id_App_Twice", TestNumber = 500 });

            // Same id with a different module number, so the refusal goes by id and not by number.
            FE_ErrorException ex = Assert.Throws<FE_ErrorException>(() => provider.Add(new AppModule { TestId = "Cyvofen_Id_App_Twice", TestNumber = 501 }));
            Assert.AreEqual(219u, ex.error.ClassID);
            // The refused object is not stored; the first one remains the only entry.
            Assert.AreEqual(1, provider.AllBaseObjects.Length);
        }

        [Test]
        public void DeviceLoader_AFileThatIsNoContainerFailsTheLoad()
        {
            // on several cores as on one: the start reports the error rather than leaving the device out
            string folder = Path.Combine(Path.GetTempPath(), "fmsc-devices-" + Guid.NewGuid().ToString("N"));
            // A GUID-named folder gives each run its own directory.
            Directory.CreateDirectory(folder);
            try
            {
                File.WriteAllText(Path.Combine(folder, "Broken.ffc"), "no container");
                // Both the ordinary and the master load must fail on the same folder.
                Assert.Throws<FE_ErrorException>(() => new DeviceLoader().Load(folder, "en"));
                Assert.Throws<FE_ErrorException>(() => new DeviceLoader().LoadMaster(folder, "en"));
            }
            finally
            {
                // Deletes recursively, including the broken file.
                Directory.Delete(folder, true);
            }
        }

        [Test]
        public void AccessManagement_ProjectWithoutPasswordOpensWithFullAccessOnce()
        {
            // the main project as the project folder makes it
            IMainProjectReadOnlyAccess project = (IMainProjectReadOnlyAccess)ProgramSession.NewProjectFolder().MainProject;
            IAccessManagement am = AccessManagement.GetInstance();
            PasswordAccessMode? raised = null;
            AccessManagement.DelegateAccessModeChanged handler = (sender, mode) => raised = mode;
            am.EventAccessModeChanged += handler;
            try
            {
                PasswortSchutzModul psm = new PasswortSchutzModul();
                // Starting from read-only lets the later assertion show that applying the mode
                // cleared it.
                project.ReadOnly = true;

                Assert.IsTrue(am.CheckAccess(psm, false));
                // The mode checked just before is applied to the project: read-only is cleared and
                // the handler receives FullAccess.
                am.SetPreCheckedModeToProject(project, psm);

                Assert.IsFalse(project.ReadOnly);
                Assert.AreEqual(PasswordAccessMode.FullAccess, raised);
                // the check is used up by applying it
                Assert.Throws<InvalidOperationException>(() => am.SetPreCheckedModeToProject(project, psm));
            }
            finally
            {
                // Removes the handler so later mode changes on the same instance no longer write
                // into this test's local variable.
                am.EventAccessModeChanged -= handler;
            }
        }
    }
}
