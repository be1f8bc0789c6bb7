/*
 * Checks two things about BuildMain.AddModules: it fingerprints a project's modules and adds an
 * error module, and it refuses a project id that does not fit the modules it comes with.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Cyvofen.Core.Binary;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Build;
using Cyvofen.Fmsc.Modules;
using Cyvofen.Fmsc.Modules.ProjectData;
using Cyvofen.Fmsc.Modules.Security;
using NUnit.Framework;

namespace FMSCStudio.Tests.Part002Build
{
    [TestFixture]
    public class BuildMainTests
    {
        /// <summary>
        /// A minimal program module 103: five payload bytes, followed by the module number and CRC
        /// that BinaryData appends.
        /// </summary>
        private static Modul papModule()
        {
            BinaryData data = new BinaryData();
            data.Add(new byte[] { 29, 0, 30, 0, 31 });
            data.AddModuleNr(103);
            data.AddCRC();
            return new Modul(data.ToByteArray()) { ModulNumber = 103 };
        }

        [Test]
        public void AddModules_FingerprintsTheProjectModulesAndAllowsTheUpload()
        {
            Modul pap = papModule();
            ProjectNameModule name = new ProjectNameModule("Line 4");
            PasswortSchutzModul password = new PasswortSchutzModul();
            BuildMain build = new BuildMain();

            build.AddModules(new List<IModul> { pap, name, password });

            // The expected fingerprint is the SHA-1 of the three modules' BinData joined in list
            // order, so reordering the list would change it.
            byte[] expected = new SHA1Managed().ComputeHash(pap.BinData.Concat(name.BinData).Concat(password.BinData).ToArray());
            CollectionAssert.AreEqual(expected, build.Modul_ProjectID.ProjectHash);
            Assert.IsTrue(build.GetModules().Any(m => m.ModulNumber == 105), "the error module is missing");
            Assert.IsTrue(build.CanUpload());
        }

        [Test]
        public void AddModules_RefusesAProjectIdThatDoesNotMatchTheModules()
        {
            // An id module built from a fixed hash rather than from the modules it travels with,
            // so it cannot match them.
            ProjectIdModule stale = new ProjectIdModule(new byte[20], ProjectIdModule.SourceType.ProjectHash);
            BuildMain build = new BuildMain();

            FE_ErrorException ex = Assert.Throws<FE_ErrorException>(() => build.AddModules(new List<IModul> { papModule(), new ProjectNameModule("Line 4"), stale }));
            // AddModules reports the mismatch as an FE_ErrorException whose error id is 2.
            Assert.AreEqual(2u, ex.error.ErrorID);
        }
    }
}
