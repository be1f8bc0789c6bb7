using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using Cyvofen.Core.ApplicationConfiguration;
using Cyvofen.Core.Graphic;
using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Projects.Data.Active;
using FakeItEasy;
using FMSCStudio.Tests.Part004;
using NUnit.Framework;

namespace FMSCStudio.Tests.Part002Model
{
    /// <summary>
    /// The page computation of the printing (Project.Print) on the main project of a ProjectFolder. The drawing
    /// itself is WPF (a no-op here), so the steps PrintAllPages is made of are called with a recording context.
    /// </summary>
    [TestFixture]
    public class PrintTests
    {
        private static object print(IMainProject project, string step, params object[] args)
        {
            return typeof(Project).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(project, args);
        }

        private static int[] pages(IMainProject project)
        {
            int rows, columns;
            project.printCalculatePages(out rows, out columns);
            return new[] { rows, columns };
        }

        [Test]
        public void PageFormats_TakeTheirSizesFromTheConfiguration_ANewProjectStartsFromTheCurrentPair()
        {
            RuntimeHelpers.RunClassConstructor(typeof(ProgramSession).TypeHandle);
            List<Entry> entries = ApplicationConfig.Instanz.Entrys;
            Entry width = entries.Find(e => e.Key == "Workspace_PageWidthCurrent"), height = entries.Find(e => e.Key == "Workspace_PageHeightCurrent");
            string[] shipped = { width.Value, height.Value };
            width.Value = "40";
            height.Value = "30";
            try
            {
                IMainProject project = ProgramSession.NewProjectFolder().MainProject;
                project.Update(new ActiveNetSegment { Position = new GridPoint(80, 70), Width = 10 });

                Assert.AreEqual(new[] { 3, 3 }, pages(project), "rows and columns of 40 x 30 grid pages");
                project.SetPageFormat(Project.PageFormats.LandscapeSmall);
                Assert.AreEqual(new[] { 2, 2 }, pages(project), "85 x 60");
                project.SetPageFormat(Project.PageFormats.PortraitBig);
                Assert.AreEqual(new[] { 1, 2 }, pages(project), "85 x 120");
            }
            finally
            {
                width.Value = shipped[0];
                height.Value = shipped[1];
            }
        }

        [Test]
        public void ATextInAPagesLastColumnAndRowLandsThere_EachPageHasTheHeaderLines()
        {
            // pages of 85 x 60 grids (the shipped current pair); grid (170, 60) is the last cell of page row 0, column 1
            IMainProject project = ProgramSession.NewProjectFolder().MainProject;
            project.Name = "Press";
            // a free text placed where the workspace was clicked
            project.MouseClickGridPosition = new GridPoint(170, 60);
            project.CreateUserText("edge", null, 0, false, false);
            IPrintDrawingContext context = A.Fake<IPrintDrawingContext>();

            print(project, "printActiveTexts", context, 0, 1);

            A.CallTo(() => context.DrawText(A<FormattedText>._, new Point(84 * 10 + 2.5, 59 * 10))).MustHaveHappened();

            string[] lines = (string[])print(project, "printHeaderTexts", "AB-CD", 2, 4);
            Assert.AreEqual("Project name: Press", lines[0]);
            Assert.AreEqual("Project hash: AB-CD", lines[1]);
            Assert.AreEqual("Page numbers: 2 / 4", lines[2]);
            StringAssert.IsMatch(@"^Print date: \S", lines[3]);
            StringAssert.IsMatch(@"^Modify date: \S", lines[4], "the project was changed (its name)");
            // five lines in a header 50 pixels high: the last one starts 40 pixels down
            print(project, "printHeader", context, 50.0, lines);
            A.CallTo(() => context.DrawText(A<FormattedText>._, new Point(2.5, 40))).MustHaveHappened();
        }
    }
}
