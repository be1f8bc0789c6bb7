using System.Collections.Generic;
using Cyvofen.Core.Binary;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Build;
using Cyvofen.Fmsc.Modules;
using Cyvofen.Fmsc.Modules.ProjectData;
using NUnit.Framework;

namespace FMSCStudio.Tests.Part002Build
{
    [TestFixture]
    public class BuildMainTests
    {
        private static Modul papModule()
        {
            BinaryData data = new BinaryData();
            data.Add(new byte[] { 29, 0, 30, 0, 31 });
            data.AddModuleNr(103);
            data.AddCRC();
            return new Modul(data.ToByteArray()) { ModulNumber = 103 };
        }

        [Test]
        public void AddModules_RefusesAProjectIdThatDoesNotMatchTheModules()
        {
            ProjectIdModule stale = new ProjectIdModule(new byte[20], ProjectIdModule.SourceType.ProjectHash);
            BuildMain build = new BuildMain();

            FE_ErrorException ex = Assert.Throws<FE_ErrorException>(() => build.AddModules(new List<IModul> { papModule(), new ProjectNameModule("Line 4"), stale }));
            Assert.AreEqual(2u, ex.error.ErrorID);
        }
    }
}
