using System;
using System.IO;
using System.Linq;
using System.Text;
using Cyvofen.Core.Wrappers;
using Cyvofen.Fmsc.Modules.History;
using Cyvofen.Fmsc.Modules.ProjectData;
using Cyvofen.Fmsc.Modules.Security;
using NUnit.Framework;

namespace FMSCStudio.Tests.Part002Build
{
    [TestFixture]
    public class ModulesTests
    {
        [Test]
        public void PasswortSchutzModul_PasswordSurvivesTheModuleBytes()
        {
            PasswortSchutzModul psm = new PasswortSchutzModul();
            Assert.AreEqual(PasswordActionResult.AktionErfolgreich, psm.SetPassword("Secret1"));

            PasswortSchutzModul read = new PasswortSchutzModul(psm.BinData);

            Assert.IsTrue(read.IsFullPasswordSet);
            Assert.IsTrue(read.VerifyPassword("Secret1"));
            Assert.IsFalse(read.VerifyPassword("Secret2"));
        }

        [Test]
        public void HistoryModul_EntriesSurviveTheModuleBytes()
        {
            HistoryModul history = new HistoryModul();
            byte[] hash = Enumerable.Range(1, 20).Select(i => (byte)i).ToArray();
            history.Add(new HistoryEntry("Press line", new DateTime(2020, 5, 6, 7, 8, 9), hash));

            HistoryModul read = new HistoryModul(history.BinData);

            Assert.AreEqual(1, read.Entries.Length);
            Assert.AreEqual("Press line", read.Entries[0].ProjectName);
            CollectionAssert.AreEqual(hash, read.Entries[0].Hash);
        }

        private class SettingsStub : IAppSettingsReader
        {
            public object GetValue(string key, Type type) { return "7z.dll"; }
        }

        [Test]
        public void ProjectDataModul_CompressedDataComesBack()
        {
            IAppSettingsReader saved = ProjectDataModul._AppSettingsReaderWrap;
            ProjectDataModul._AppSettingsReaderWrap = new SettingsStub();
            try
            {
                byte[] data = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("<ActivePorts ID=\"A1\"/>", 50)));
                ProjectDataModul module = new ProjectDataModul();
                module.Compress(data);

                Assert.Less(module.BinData.Length, data.Length);
                CollectionAssert.AreEqual(data, new ProjectDataModul(module.BinData).Decompress().ToArray());
            }
            finally
            {
                ProjectDataModul._AppSettingsReaderWrap = saved;
            }
        }
    }
}
