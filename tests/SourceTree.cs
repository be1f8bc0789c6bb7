using System.IO;
using System.Reflection;

namespace FMSCStudio.Tests
{
    /// <summary>The checkout the tests run in: the folder above the test output that holds 004_CyvofenFMSCStudio.</summary>
    internal static class SourceTree
    {
        public static readonly string Root = find();

        private static string find()
        {
            DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
            while (!Directory.Exists(Path.Combine(dir.FullName, "004_CyvofenFMSCStudio")))
                dir = dir.Parent;
            return dir.FullName;
        }
    }
}
