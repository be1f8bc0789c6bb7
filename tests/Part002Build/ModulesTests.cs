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
    }
}
