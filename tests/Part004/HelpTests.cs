using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc;
using Cyvofen.FMSCStudio.HelpView;
using NUnit.Framework;

namespace FMSCStudio.Tests.Part004
{
    /// <summary>
    /// Context help: the topic a window asks HelpManager for is found in the help of the language and opened
    /// through Default_CSH.htm, which goes to the page below content/ named after the '#'.
    /// </summary>
    [TestFixture]
    public class HelpTests
    {
        [Test]
        public void EveryContextTopic_ResolvesToAPageThatExists()
        {
            string help = Path.Combine(ProgramSession.ProgramFolder, "data", "Help", "en");
            StringAssert.Contains("\"content/\" + topic", File.ReadAllText(Path.Combine(help, "Default_CSH.htm")));
            // HelpManager.ShowHelp(topic): the first page of that name below the language, opened as Default_CSH.htm#<path below content>
            object manager = FormatterServices.GetUninitializedObject(typeof(HelpManager));
            MethodInfo anchor = typeof(HelpManager).GetMethod("buildHelpExtensionPath", BindingFlags.Instance | BindingFlags.NonPublic);

            string[] topics = typeof(kID.HelpTopics).GetFields().Select(f => (string)f.GetValue(null))
                .Concat(ProgramSession.Main.AllBaseObjects.OfType<IBaseAppModule>().Select(m => m.Id)).ToArray();
            CollectionAssert.IsNotEmpty(topics);
            foreach (string topic in topics)
            {
                string[] pages = Directory.GetFiles(help, topic + ".htm", SearchOption.AllDirectories);
                Assert.IsNotEmpty(pages, topic);
                string target = (string)anchor.Invoke(manager, new object[] { @"C:\ZalraTix\data\Help\en" + pages[0].Substring(help.Length).Replace('/', '\\') });
                Assert.IsTrue(File.Exists(Path.Combine(help, "content", target)), topic + " -> content/" + target);
            }
        }
    }
}
