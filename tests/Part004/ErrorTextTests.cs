using System.IO;
using System.Reflection;
using Cyvofen.Core.Errorhandling;
using NUnit.Framework;

namespace FMSCStudio.Tests.Part004
{
    [TestFixture]
    public class ErrorTextTests
    {
        private static Stream errorTexts()
        {
            return Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.FMSCStudio.ErrTxt_FMSCStudio.xml");
        }

        [Test]
        public void ErrTxt_StartupErrorsOfTheProgramShowTheirTextsWithParameters()
        {
            // AppModuleLoader (class 54) raises error 6 of method 2 with the folder it did not find.
            Error notFound = new Error(new ErrorConfig(errorTexts(), "FMSCStudio", 54), 6, 2, @"C:\data\AppModules\");
            Assert.AreEqual(@"The app module directory was not found: C:\data\AppModules\", notFound.Message);
            Assert.AreEqual("AppModuleLoader", notFound.ClassName);

            // SplashScreen (class 146) reports a failed layout library as error 1 of method 5.
            Error layout = new Error(new ErrorConfig(errorTexts(), "FMSCStudio", 146), 1, 5);
            Assert.AreEqual("The layout library could not be loaded.", layout.Message);
        }
    }
}
