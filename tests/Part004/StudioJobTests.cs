/*
 * Exercises two pieces of the main window and the start that need no WPF: the product key dialog's
 * checks and its trial choice, and the recent file list stored in the application configuration.
 * The key test gives the dialog its own small message table. The recent file test works on a
 * temporary copy of the shipped configuration and restores the global one afterwards.
 */
using System.IO;
using System.Linq;
using System.Text;
using Cyvofen.Core.ApplicationConfiguration;
using Cyvofen.Core.Message;
using Cyvofen.FMSCStudio.MainWindow;
using Cyvofen.FMSCStudio.MainWindow.ProductKey;
using NUnit.Framework;

namespace FMSCStudio.Tests.Part004
{
    /// <summary>
    /// The WPF-free logic behind the jobs of the main window and the start: the product key dialog and
    /// the recent file list.
    /// </summary>
    [TestFixture]
    public class StudioJobTests
    {
        private static Messages messages()
        {
            Messages m = new Messages();
            // One message is enough: the wrong-hash text that the dialog shows as its user
            // message.
            m.AddCSV(new MemoryStream(Encoding.UTF8.GetBytes(
                "Message_Id;Message\nCyvofen_Id_Gui_ProductKeyGui_MessageKeyHashIncorrect;Key is wrong\n")));
            return m;
        }

        [Test]
        public void ProductKeyDialog_OkStaysOffForAWrongHash_TrialGivesTheEmptyKey()
        {
            ProductKey_VM vm = new ProductKey_VM(null, messages());
            vm.Seed.Value = "c9112ef8";
            vm.Key1.Value = "00000000";
            vm.Key2.Value = "00000000";
            // Key stays empty while any of its four parts is unset; here the hash part is still
            // missing.
            Assert.AreEqual(string.Empty, vm.Key, "an incomplete key is no key");

            vm.KeyHash.Value = "00000000";

            // Once all four parts are set, Key joins them with hyphens in the order seed, key 1,
            // key 2, hash.
            Assert.AreEqual("c9112ef8-00000000-00000000-00000000", vm.Key);
            Assert.IsFalse(vm.IsHashValid.Value, "OK is enabled only for a hash-correct key");
            Assert.IsTrue(vm.IsTrialAllowed.Value);
            Assert.AreEqual("Key is wrong", vm.UserMessage.Value);

            // Choosing the trial clears both the key and the user message.
            vm.TrialRequest();

            Assert.AreEqual(string.Empty, vm.Key);
            Assert.AreEqual(string.Empty, vm.UserMessage.Value);
        }

        [Test]
        public void RecentFiles_NewestFirstWithoutRepeats_FiveKeptInTheConfiguration()
        {
            // the window's list on the user configuration (a temporary copy of the shipped one), restored afterwards
            IApplicationConfig before = ApplicationConfig.Instanz;
            // GetTempFileName already creates the file, so the copy below has to overwrite it.
            string config = Path.GetTempFileName();
            File.Copy(Path.Combine(TestContext.CurrentContext.TestDirectory, "data", "Config", "ApplicationConfiguration.xml"), config, true);
            try
            {
                ApplicationConfig.Load(config);
                // This entry starts in the first slot; after six additions it falls off the
                // five-slot list.
                ApplicationConfig.Instanz.Entrys.Find(e => e.Key == "RecentFile1").Value = @"C:\p\Old.fsp";

                RecentFileManager recent = new RecentFileManager(ApplicationConfig.Instanz);
                for (int i = 1; i <= 5; i++)
                    recent.AddEntry(@"C:\p\P" + i + ".fsp");
                // The same path in different case counts as a repeat: its earlier entry is removed
                // and the new spelling goes first, giving p2, P5, P4, P3, P1.
                recent.AddAndSaveEntry(@"c:\P\p2.FSP");

                CollectionAssert.AreEqual(new[] { @"c:\P\p2.FSP", @"C:\p\P5.fsp", @"C:\p\P4.fsp", @"C:\p\P3.fsp", @"C:\p\P1.fsp" }, recent.GetList());
                // Reloading from disk shows that AddAndSaveEntry wrote the list, with the oldest
                // kept entry in RecentFile5.
                ApplicationConfig.Load(config);
                Assert.AreEqual(@"C:\p\P1.fsp", ApplicationConfig.Instanz.Entrys.Single(e => e.Key == "RecentFile5").Value);
                CollectionAssert.AreEqual(recent.GetList(), new RecentFileManager(ApplicationConfig.Instanz).GetList(), "the list comes back from the saved configuration");
            }
            finally
            {
                ApplicationConfig.Instanz = before;
                File.Delete(config);
            }
        }
    }
}
