#region Using Directives
using System;
using System.Windows;
using System.Globalization;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO.Compression;
using System.Linq;
using System.Printing;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Windows.Controls;
using System.Runtime.Serialization.Formatters;
using Cyvofen.Core.Graphic;


using System.Net.Sockets;
using System.Windows.Threading;
using Cyvofen.Core.Logging;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using NUnit.Framework;

#endregion

namespace Cyvofen.Fmsc.Projects
{
    #region Using Alias
    using FMSC_BaseObjectProvider = BaseObjectProvider;
    #endregion

    #region Public Enums
    #endregion

    /// <summary>
    /// Represents a view onto a <see cref="BaseObject"/>.
    /// </summary>
	public abstract partial class Project : iProject, IProjectCore, iUpdateData, IDisposable
    {

        private partial class TestProject
        {

            /// <summary>
            /// Tests if active port outside the actual page are not printed
            /// </summary>
            [Test]
            public void Test_printActivePortsPage0_0()
            {
                // Prepare some stubs
                BaseObjectProviderStub BT = new BaseObjectProviderStub();
                // Every test builds a fresh stub project so that rows added by one test never show
                // up in another test's dataset.
                BaseLayoutStub BL = new BaseLayoutStub();
                int fieldX = 5;
                int fieldY = 5;
                // Each grid field is 5 x 5 pixels, so a port 5 grids wide and 4 grids high is
                // expected as a 25 x 20 pixel rectangle.
                var testP = new ProjectTestStub(BT, BL, new Size(fieldX, fieldY), new Log(LoggingLevel.ALL));

                // Add Active port which is an page 0 / 0 and one which is not
                DrawImageParams inter1 = prepareActivePortForTest(testP, 100, 141, fieldX, fieldY, 10, 20, 5, 4);
                // This port lies at grid 110/200. That is past the first page's 100 x 141 grids in
                // both directions, so it must not be drawn on page 0/0.
                DrawImageParams inter2 = prepareActivePortForTest(testP, 100, 141, fieldX, fieldY, 110, 200, 5, 4);
                // Drawing calls are only recorded when IsDrawImageAllowed is set, so without it
                // the count assertions below would see nothing.
                var ctx = new PrintDrawingContext() { IsDrawImageAllowed = true };

                // Test:
                try
                {
                    // Any exception is turned into a plain test failure, so a crash and a wrong
                    // placement both show up as failed tests.
                    testP.printActivePorts(ctx, 0, 0);
                }
                catch (Exception)
                {
                    Assert.Fail("Keine Exception erwartet");
                }
                // The count is checked as well as membership, so a port drawn twice or an extra
                // port is caught, not just a missing one.
                Assert.AreEqual(1, ctx.DrawImageParameters.Count, "Mehr als ein active port");
                // Contains relies on DrawImageParams comparing by value, because the expected
                // instance is built separately from the one the code under test records.
                Assert.IsTrue(ctx.DrawImageParameters.Contains(inter1), "Kein active port");
                Assert.IsFalse(ctx.DrawImageParameters.Contains(inter2), "Active port vorhanden");
            }

            [Test]
            public void Test_printActivePortsPage1_1()
            {
                // Prepare some stubs
                BaseObjectProviderStub BT = new BaseObjectProviderStub();
                BaseLayoutStub BL = new BaseLayoutStub();
                int fieldX = 5;
                int fieldY = 5;
                var testP = new ProjectTestStub(BT, BL, new Size(fieldX, fieldY), new Log(LoggingLevel.ALL));

                // Add Active port which is an page 1 / 1 and one which is not
                DrawImageParams inter1 = prepareActivePortForTest(testP, 100, 141, fieldX, fieldY, 131, 182, 5, 4);
                // Grid 13/18 lies on the first page, so it has to be left out when page 1/1 is
                // printed.
                DrawImageParams inter2 = prepareActivePortForTest(testP, 100, 141, fieldX, fieldY, 13, 18, 5, 4);
                var ctx = new PrintDrawingContext() { IsDrawImageAllowed = true };

                // Test:
                try
                {
                    // With 100 x 141 grids per page, grid 131/182 sits on the second page in both
                    // directions and is expected at pixel (150, 200).
                    testP.printActivePorts(ctx, 1, 1);
                }
                catch (Exception)
                {
                    Assert.Fail("Keine Exception erwartet");
                }
                Assert.AreEqual(1, ctx.DrawImageParameters.Count, "Mehr als ein active port");
                Assert.IsTrue(ctx.DrawImageParameters.Contains(inter1), "Kein active port");
                Assert.IsFalse(ctx.DrawImageParameters.Contains(inter2), "Active port vorhanden");
            }

            [Test]
            public void Test_printActivePortsPage2_3()
            {
                // Prepare some stubs
                BaseObjectProviderStub BT = new BaseObjectProviderStub();
                BaseLayoutStub BL = new BaseLayoutStub();
                int fieldX = 5;
                int fieldY = 5;
                var testP = new ProjectTestStub(BT, BL, new Size(fieldX, fieldY), new Log(LoggingLevel.ALL));

                // Add Active port which is an page 2 / 3 and one which is not
                DrawImageParams inter1 = prepareActivePortForTest(testP, 100, 141, fieldX, fieldY, 337, 327, 5, 4);
                // Grid 550/600 lies beyond the page that holds 337/327, so it must be skipped.
                DrawImageParams inter2 = prepareActivePortForTest(testP, 100, 141, fieldX, fieldY, 550, 600, 5, 4);
                var ctx = new PrintDrawingContext() { IsDrawImageAllowed = true };

                // Test:
                try
                {
                    // Grid 337 is in the fourth column of pages (301..400) and grid 327 is in the
                    // third row (283..423). The expected pixel position is therefore ((37-1)*5,
                    // (45-1)*5) = (180, 220).
                    testP.printActivePorts(ctx, 2, 3);
                }
                catch (Exception)
                {
                    Assert.Fail("Keine Exception erwartet");
                }
                Assert.AreEqual(1, ctx.DrawImageParameters.Count, "Mehr als ein active port");
                Assert.IsTrue(ctx.DrawImageParameters.Contains(inter1), "Kein active port");
                Assert.IsFalse(ctx.DrawImageParameters.Contains(inter2), "Active port vorhanden");
            }

            /// <summary>
            /// Adds an ActivePort to the dataset and determine all the corresponding data for
            /// testing (includign position correction).
            /// </summary>
            /// <param name="cut"></param>
            /// <param name="crtPageWeigthGrid"></param>
            /// <param name="crtPageHeightGrid"></param>
            /// <param name="fldX"></param>
            /// <param name="fldY"></param>
            /// <param name="x"></param>
            /// <param name="y"></param>
            /// <param name="width"></param>
            /// <param name="height"></param>
            /// <returns></returns>
            private DrawImageParams prepareActivePortForTest(ProjectTestStub cut, 
                int crtPageWeigthGrid, int crtPageHeightGrid, int fldX, int fldY, int x, int y, int width, int height)
            {
                // Prepare Data Row and add it to the dataset
                WriteableBitmap img = new WriteableBitmap(1, 1, 96, 96, PixelFormats.Bgr32, null); // default image
                // The 1 x 1 bitmap is stored in the row, and the same instance goes into the
                // expected parameters, so comparing them matches on image identity.
                var row = cut.Test_pProjectDataSet.ActivePorts.NewActivePortsRow();
                row.X = x;
                row.Y = y;
                row.WIDTH = width;
                row.HEIGHT = height;
                row.IMAGE_ROW = img;
                cut.Test_pProjectDataSet.ActivePorts.Rows.Add(row);

                // retrieve all the data the function needs to establish these objects
                cut.CurrentPageWidthGrids = crtPageWeigthGrid;
                // The page size has to be set before the expected position is worked out, because
                // the loops below read it back from the project.
                cut.CurrentPageHeightGrids = crtPageHeightGrid;

                // position correction
                int pageX = x;
                int pageY = y;
                // Subtracting whole pages leaves a 1-based grid on the page. The comparison uses
                // >, so a value equal to the page width, such as 100, stays 100 and is treated as
                // the last grid of that page, not the first grid of the next one.
                while (pageX > cut.CurrentPageWidthGrids) { pageX = pageX - cut.CurrentPageWidthGrids; }
                while (pageY > cut.CurrentPageHeightGrids) { pageY = pageY - cut.CurrentPageHeightGrids; }
                // Grids count from 1, so grid 1 maps to pixel 0. For example, x = 10 with 5-pixel
                // fields gives (10-1)*5 = 45.
                pageX = (pageX - 1) * fldX;
                pageY = (pageY - 1) * fldY;

                // return the correct draw image parameters
                var inter1 = new DrawImageParams(img, new Rect(pageX, pageY, width * fldX, height * fldY));
                return inter1;

            }

            /// <summary>
            /// Tests if active connectors outside the actual page are not printed
            /// </summary>
            [Test]
            public void Test_printActiveConnectorsPage0_0()
            {
                // Prepare some stubs
                BaseObjectProviderStub BT = new BaseObjectProviderStub();
                BaseLayoutStub BL = new BaseLayoutStub();
                int fieldX = 5;
                int fieldY = 5;
                var testP = new ProjectTestStub(BT, BL, new Size(fieldX, fieldY), new Log(LoggingLevel.ALL));

                // Add Active connector which is an page 0 / 0 and one which is not
                DrawImageParams inter1 = prepareActiveConnectorsForTest(testP, 100, 141, fieldX, fieldY, 10, 20, 5, 4);
                DrawImageParams inter2 = prepareActiveConnectorsForTest(testP, 100, 141, fieldX, fieldY, 110, 210, 5, 4);
                var ctx = new PrintDrawingContext() { IsDrawImageAllowed = true };

                // Test:
                try
                {
                    // The expected parameters for connectors are worked out the same way as for
                    // ports, so both print paths have to place images identically.
                    testP.printActiveConnectors(ctx, 0, 0);
                }
                catch (Exception)
                {
                    Assert.Fail("Keine Exception erwartet");
                }

                Assert.AreEqual(1, ctx.DrawImageParameters.Count, "Mehr als ein active connector");
                Assert.IsTrue(ctx.DrawImageParameters.Contains(inter1), "Kein active connector");
                Assert.IsFalse(ctx.DrawImageParameters.Contains(inter2), "Active connector vorhanden");
            }

            [Test]
            public void Test_printActiveConnectorsPage1_1()
            {
                // Prepare some stubs
                BaseObjectProviderStub BT = new BaseObjectProviderStub();
                BaseLayoutStub BL = new BaseLayoutStub();
                int fieldX = 5;
                int fieldY = 5;
                var testP = new ProjectTestStub(BT, BL, new Size(fieldX, fieldY), new Log(LoggingLevel.ALL));

                // Add Active connector which is an page 1 / 1 and one which is not
                DrawImageParams inter1 = prepareActiveConnectorsForTest(testP, 100, 141, fieldX, fieldY, 131, 182, 5, 4);
                DrawImageParams inter2 = prepareActiveConnectorsForTest(testP, 100, 141, fieldX, fieldY, 13, 18, 5, 4);
                var ctx = new PrintDrawingContext() { IsDrawImageAllowed = true };

                // Test:
                try
                {
                    testP.printActiveConnectors(ctx, 1, 1);
                }
                catch (Exception)
                {
                    Assert.Fail("Keine Exception erwartet");
                }
                Assert.AreEqual(1, ctx.DrawImageParameters.Count, "Mehr als ein active connector");
                Assert.IsTrue(ctx.DrawImageParameters.Contains(inter1), "Kein active connector");
                Assert.IsFalse(ctx.DrawImageParameters.Contains(inter2), "Active connector vorhanden");
            }

            [Test]
            public void Test_printActiveConnectorsPage2_3()
            {
                // Prepare some stubs
                BaseObjectProviderStub BT = new BaseObjectProviderStub();
                BaseLayoutStub BL = new BaseLayoutStub();
                int fieldX = 5;
                int fieldY = 5;
                var testP = new ProjectTestStub(BT, BL, new Size(fieldX, fieldY), new Log(LoggingLevel.ALL));

                // Add Active connector which is an page 2 / 3 and one which is not
                DrawImageParams inter1 = prepareActiveConnectorsForTest(testP, 100, 141, fieldX, fieldY, 337, 327, 5, 4);
                // This differs from the port test: x and y are swapped, so x = 600 and y = 550 put
                // the connector on another page in both directions.
                DrawImageParams inter2 = prepareActiveConnectorsForTest(testP, 100, 141, fieldX, fieldY, 600, 550, 5, 4);
                var ctx = new PrintDrawingContext() { IsDrawImageAllowed = true };

                // Test:
                try
                {
                    testP.printActiveConnectors(ctx, 2, 3);
                }
                catch (Exception)
                {
                    Assert.Fail("Keine Exception erwartet");
                }
                Assert.AreEqual(1, ctx.DrawImageParameters.Count, "Mehr als ein active connector");
                Assert.IsTrue(ctx.DrawImageParameters.Contains(inter1), "Kein active connector");
                Assert.IsFalse(ctx.DrawImageParameters.Contains(inter2), "Active connector vorhanden");
            }

            /// <summary>
            /// Adds an ActiveConnector to the dataset and determine all the corresponding data for
            /// testing (including position correction).
            /// </summary>
            /// <param name="cut"></param>
            /// <param name="crtPageWeigthGrid"></param>
            /// <param name="crtPageHeightGrid"></param>
            /// <param name="fldX"></param>
            /// <param name="fldY"></param>
            /// <param name="x"></param>
            /// <param name="y"></param>
            /// <param name="width"></param>
            /// <param name="height"></param>
            /// <returns></returns>
            private DrawImageParams prepareActiveConnectorsForTest(ProjectTestStub cut, 
                int crtPageWeigthGrid, int crtPageHeightGrid, int fldX, int fldY, int x, int y, int width, int height)
            {
                // Prepare Data Row and add it to the dataset
                WriteableBitmap img = new WriteableBitmap(1, 1, 96, 96, PixelFormats.Bgr32, null); // default image
                // Connectors are stored in their own table, so the ports in the port tests never
                // get in the way of these checks.
                var row = cut.Test_pProjectDataSet.ActiveConnectors.NewActiveConnectorsRow();
                row.X = x;
                row.Y = y;
                row.WIDTH = width;
                row.HEIGHT = height;
                row.IMAGE_ROW = img;
                cut.Test_pProjectDataSet.ActiveConnectors.Rows.Add(row);

                // retrieve all the data the function needs to establish these objects
                cut.CurrentPageWidthGrids = crtPageWeigthGrid;
                cut.CurrentPageHeightGrids = crtPageHeightGrid;

                // position correction
                int pageX = x;
                int pageY = y;
                while (pageX > cut.CurrentPageWidthGrids) { pageX = pageX - cut.CurrentPageWidthGrids; }
                while (pageY > cut.CurrentPageHeightGrids) { pageY = pageY - cut.CurrentPageHeightGrids; }
                pageX = (pageX - 1) * fldX;
                pageY = (pageY - 1) * fldY;

                // return the correct draw image parameters
                var inter1 = new DrawImageParams(img, new Rect(pageX, pageY, width * fldX, height * fldY));
                return inter1;
            }

            /// <summary>
            /// Helper to prepare ActiveSegments for checks of
            /// printActiveSegment.
            /// It adds a row to the dataset and calculates the positions
            /// of start and end of the line the same way
            /// printAcitveSegment would do.
            /// </summary>
            /// <param name="cut"></param>
            /// <param name="penLine"></param>
            /// <param name="x"></param>
            /// <param name="y"></param>
            /// <param name="width"></param>
            /// <param name="height"></param>
            /// <returns></returns>
            private DrawLineParams PrepareActiveNetSegmentForTest_1(ProjectTestStub cut, 
                Pen penLine, int x, int y, int width, int height)
            {
                // Prepare Data Row and add it to the dataset
                var row = cut.Test_pProjectDataSet.ActiveNetSegment.NewActiveNetSegmentRow();
                row.X = x;
                row.Y = y;
                row.WIDTH = width;
                row.HEIGHT = height;
                cut.Test_pProjectDataSet.ActiveNetSegment.Rows.Add(row);

                // Determine line start and end
                // just as printActiveSegment does.
                int x1 = row.X % cut.CurrentPageWidthGrids;
                int y1 = row.Y % cut.CurrentPageHeightGrids;
                if (x1 + row.WIDTH > cut.CurrentPageWidthGrids)
                {
                    width = cut.CurrentPageWidthGrids - row.X;
                }
                if (y1 + row.HEIGHT > cut.CurrentPageHeightGrids)
                {
                    height = cut.CurrentPageHeightGrids - row.Y;
                }
                // The start and end points are grid corners. They are moved by half a field below
                // so that the line runs through the middle of the fields.
                var p2 =
                    GraphicTools.GetPixelPosition(
                    new GridPoint(x1, y1),
                    cut.FieldSize);
                var p3 =
                    GraphicTools.GetPixelPosition(
                    new GridPoint(x1 + width, y1 + height),
                    cut.FieldSize); // global line
                // in field middle
                p2.X = p2.X + cut.FieldSize.Width / 2;
                p2.Y = p2.Y + cut.FieldSize.Height / 2;
                p3.X = p3.X + cut.FieldSize.Width / 2;
                p3.Y = p3.Y + cut.FieldSize.Height / 2;

                // create parameter for DrawLine
                var inter = new DrawLineParams(penLine, p2, p3);
                return inter;
            }

            /// <summary>
            /// This helper clips a segment against one page, so a segment that spans several pages
            /// gives a different expected line on each page. It returns null when the segment does
            /// not touch the requested page.
            /// </summary>
            private DrawLineParams PrepareActiveNetSegmentForTest(ProjectTestStub cut, 
                Pen penLine, int x, int y, int width, int height, int pagesRow = 0, int pagesCol = 0, 
                bool add_to_DataSet = true)
            {
                // Prepare Data Row and add it to the dataset
                var row = cut.Test_pProjectDataSet.ActiveNetSegment.NewActiveNetSegmentRow();
                row.X = x;
                row.Y = y;
                row.WIDTH = width;
                row.HEIGHT = height;
                // Passing false gives the expected line for a second page without adding a
                // duplicate row that would be printed as well.
                if (add_to_DataSet) cut.Test_pProjectDataSet.ActiveNetSegment.Rows.Add(row);

                // The page offset in grids is the page index times the page size. Column 1 of
                // 100-grid pages starts at x = 100.
                int pw = pagesCol * cut.CurrentPageWidthGrids;
                int ph = pagesRow * cut.CurrentPageHeightGrids;

                // Real page rectangular
                Rect realPage = new Rect(pw, ph,
                    cut.CurrentPageWidthGrids, cut.CurrentPageHeightGrids);

                // calculate overall segment rectangular
                Point segmentP1 = new Point(x, y);
                Point segmentP2 = new Point(x + width, y + height);
                Rect segmentRect = new Rect(segmentP1, segmentP2);

                // A segment with zero width or height is a degenerate rectangle, but
                // IntersectsWith still reports contact with the page, so straight lines are
                // handled.
                if (realPage.IntersectsWith(segmentRect)) // Calculate only
                        // if the current segment has a need
                    // to be drawn /  element of the segment 
                    // has to be drawn on the current page.
                {
                    #region calculate inter segment rectangular

                    // The unclipped rectangle is kept so that we can tell below whether clipping
                    // cut off either end.
                    Rect aSegmentP1P2 = new Rect(segmentP1, segmentP2);
                    segmentRect.Intersect(realPage);

                    // After this step x and y are the start relative to the page. Width and height
                    // are set to the end coordinates, not to extents. For example, grid 1..121 on
                    // page column 0 gives x = 1 and width = 99 + 1 = 100.
                    x = (int)segmentRect.X - pw;
                    y = (int)segmentRect.Y - ph;
                    if (x <= 0)
                    {
                        width = (int)segmentRect.Width;
                    }
                    else
                        width = (int)segmentRect.Width + x;
                    // For a horizontal segment at y = 1 the height becomes 0 + 1 = 1. The end
                    // point then lies on the same row as the start.
                    if (y <= 0)
                    {
                        height = (int)segmentRect.Height;
                    }
                    else
                        height = (int)segmentRect.Height + y;

                    // A segment that enters from the previous page would start at 0. It is raised
                    // to 1, for example grid 1..121 on column 1 gives x = 0, which becomes 1.
                    x = Math.Max(x, 1);
                    y = Math.Max(y, 1);

                    #endregion

                    #region Prepare line start and end

                    var p1 =
                        GraphicTools.GetPixelPosition(
                        new GridPoint(x, y),
                        cut.FieldSize);
                    // The second point is built from the end coordinates worked out above, not
                    // from start plus size.
                    var p2 =
                        GraphicTools.GetPixelPosition(
                        new GridPoint(width, height),
                        cut.FieldSize); // Coordinates of a complete line
                    // in field middle
                    p1.X = p1.X + cut.FieldSize.Width / 2;
                    p1.Y = p1.Y + cut.FieldSize.Height / 2;
                    p2.X = p2.X + cut.FieldSize.Width / 2;
                    p2.Y = p2.Y + cut.FieldSize.Height / 2; // Coordinates of a complete line

                    // ini rectangle is  smaller than local one
                    if (!(segmentRect.Equals(aSegmentP1P2)))
                    {
                        // have local rectangle the same 
                        // horizontal size as the global one
                        if (row.WIDTH != 0)
                        {
                            // actual segment begins before page start
                            if (aSegmentP1P2.Left < segmentRect.Left)
                            {
                                // Where the line continues from the previous page, the start moves
                                // back from the field centre to the field edge. The pieces on
                                // neighbouring pages then meet at the page border.
                                p1.X = p1.X - cut.FieldSize.Width / 2;
                            }
                            // actual segment end after page end
                            if (aSegmentP1P2.Right > segmentRect.Right)
                            {
                                // Where the line runs on past the page, the end is pushed forward
                                // to the field edge for the same reason.
                                p2.X = p2.X + cut.FieldSize.Width / 2;
                            }
                        }
                        else
                        {
                            // actual segment is aligned vertically
                            // actual segment begins before page start
                            if (aSegmentP1P2.Top < segmentRect.Top)
                            {
                                p1.Y = p1.Y - cut.FieldSize.Width / 2;
                            }
                            // actual segment end after page end
                            if (aSegmentP1P2.Bottom > segmentRect.Bottom)
                            {
                                p2.Y = p2.Y + cut.FieldSize.Width / 2;
                            }
                        }
                    }

                    #endregion

                    // create parameter for DrawLine
                    var inter = new DrawLineParams(penLine, p1, p2);
                    return inter;
                }
                else return null;
            }

            /// <summary>
            /// Tests if active segments which lay outside the actual page are
            /// printed
            /// </summary>
            [Test]
            public void Test_printActiveNetSegments()
            {
                // Prepare some stubs
                BaseObjectProviderStub BT = new BaseObjectProviderStub();
                BaseLayoutStub BL = new BaseLayoutStub();
                var ctx = new PrintDrawingContext();
                ctx.IsDrawLineAllowed = true;
                var testP = new ProjectTestStub(BT, BL, new Size(10, 10), new Log(LoggingLevel.ALL));
                // The stub returns the pen built from this colour and size, so the pen used for
                // the expectations matches the one the printer uses.
                BL.Test_PenReturnColor = Colors.Red;
                BL.Test_PenReturnSize = 1;
                var pen = BL.PenWithRatio(BaseLayout.PenWithRatioStatus.Standard,
                    testP.FieldSize.Height);
                testP.CurrentPageWidthGrids = 100;
                testP.CurrentPageHeightGrids = 80;


                // Add Active Segments which are on page 0:0 and one which is not
                DrawLineParams inter1 = PrepareActiveNetSegmentForTest_1(
                    testP, pen, 1, 1, 2, 0);
                DrawLineParams inter2 = PrepareActiveNetSegmentForTest_1(
                    testP, pen, 10, 20, 0, 1);
                // Grid 115/105 is on the second page in both directions (100 x 80 grids), so it
                // may only be drawn on page 1/1.
                DrawLineParams inter3 = PrepareActiveNetSegmentForTest_1(
                    testP, pen, 115, 105, 0, 1);

                // Test:
                testP.printActiveNetSegments(ctx, 0, 0);
                Assert.AreEqual(2, ctx.DrawLineParameters.Count, "Zu viele Linien gezeichnet!");
                Assert.Contains(inter1, ctx.DrawLineParameters);
                Assert.Contains(inter2, ctx.DrawLineParameters);
                Assert.IsFalse(ctx.DrawLineParameters.Contains(inter3));

                // test external pages
                ctx.Clear();
                testP.printActiveNetSegments(ctx, 1, 1);
                Assert.AreEqual(1, ctx.DrawLineParameters.Count, "Zu viele Linien gezeichnet!");
                Assert.Contains(inter3, ctx.DrawLineParameters);
                Assert.IsFalse(ctx.DrawLineParameters.Contains(inter1));
                Assert.IsFalse(ctx.DrawLineParameters.Contains(inter2));
            }

            /// <summary>
            /// Tests if active segments which lay on several pages are printed or not.
            /// </summary>
            [Test]
            public void Test_printActiveNetSegments_on_several_pages()
            {
                // Prepare some stubs
                BaseObjectProviderStub BT = new BaseObjectProviderStub();
                BaseLayoutStub BL = new BaseLayoutStub();
                var ctx = new PrintDrawingContext();
                ctx.IsDrawLineAllowed = true;
                var testP = new ProjectTestStub(BT, BL, new Size(10, 10), new Log(LoggingLevel.ALL));
                var pen = BL.PenWithRatio(BaseLayout.PenWithRatioStatus.Standard,
                    testP.FieldSize.Height);

                // The line caps are only set when the stub actually returns a pen. A null pen is
                // still passed on to the helpers.
                if (pen != null)
                {
                    pen.StartLineCap = PenLineCap.Triangle;
                    pen.EndLineCap = PenLineCap.Triangle;
                }

                testP.CurrentPageWidthGrids = 100;
                testP.CurrentPageHeightGrids = 80;


                // Add Active Segments which are on page 0:0 and one which is not
                DrawLineParams inter1 = PrepareActiveNetSegmentForTest(
                    testP, pen, 1, 1, 120, 0, 0, 0);
                DrawLineParams inter1_1 = PrepareActiveNetSegmentForTest(
                    testP, pen, 1, 1, 120, 0, 0, 1, false);
                // Grid 20..120 vertically crosses the border of the first page row at 80 grids.
                DrawLineParams inter2 = PrepareActiveNetSegmentForTest(
                    testP, pen, 10, 20, 0, 100, 0, 0);
                DrawLineParams inter2_1 = PrepareActiveNetSegmentForTest(
                    testP, pen, 10, 20, 0, 100, 1, 0, false);
                DrawLineParams inter3 = PrepareActiveNetSegmentForTest(
                    testP, pen, 115, 105, 0, 5, 1, 1);

                // Test:
                testP.printActiveNetSegments(ctx, 0, 0);
                Assert.AreEqual(2, ctx.DrawLineParameters.Count, "Zu viele Linien gezeichnet!");
                Assert.Contains(inter1, ctx.DrawLineParameters);
                Assert.Contains(inter2, ctx.DrawLineParameters);
                Assert.IsFalse(ctx.DrawLineParameters.Contains(inter1_1));
                Assert.IsFalse(ctx.DrawLineParameters.Contains(inter2_1));
                Assert.IsFalse(ctx.DrawLineParameters.Contains(inter3));

                // test external pages
                ctx.Clear();
                // Only the horizontal segment's continuation is expected here. The vertical one
                // continues on the other neighbouring page.
                testP.printActiveNetSegments(ctx, 1, 0);
                Assert.AreEqual(1, ctx.DrawLineParameters.Count, "Zu viele Linien gezeichnet!");
                Assert.Contains(inter1_1, ctx.DrawLineParameters);
                ctx.Clear();
                testP.printActiveNetSegments(ctx, 1, 1);
                Assert.AreEqual(1, ctx.DrawLineParameters.Count, "Zu viele Linien gezeichnet!");
                Assert.Contains(inter3, ctx.DrawLineParameters);
            }

            /// <summary>
            /// Helper to prepare ActiveTexts for correct
            /// drawing and checkups of printActiveTexts.
            /// Adds the new ActiveTextRow to Dataset and calculates and
            /// returns the DrawTextParams, the printActiveTexts function should
            /// draw upon a call.
            /// </summary>
            /// <param name="cut"></param>
            /// <param name="text"></param>
            /// <param name="align"></param>
            /// <param name="x"></param>
            /// <param name="y"></param>
            /// <returns></returns>
            private DrawTextParams PrepareActiveTextForTest(ProjectTestStub cut, string text, 
                TextAlignment align, int x, int y, bool setShowTrigger = true)
            {
                // Create formatted text
                FormattedText usedtext = new FormattedText(text.ToString(), 
                    System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                    new Typeface(new System.Windows.Media.FontFamily(),
                                    System.Windows.FontStyles.Normal,
                                    System.Windows.FontWeights.Bold,
                                    System.Windows.FontStretches.Normal),
                    cut.FieldSize.Width,
                    System.Windows.Media.Brushes.Black);
                // The alignment is stored in the formatted text that goes into the row, so the
                // printer can read it from there.
                usedtext.TextAlignment = align;

                // Prepare Data Row and add it to the dataset
                var row = cut.Test_pProjectDataSet.ActiveTexts.NewActiveTextsRow();
                row.X = x;
                row.Y = y;
                row.FORMATTED_TEXT = usedtext;
                // SHOW_TRIGGER is only written when it is false. Otherwise the column keeps its
                // default, and the text is expected to be printed.
                if (!setShowTrigger) row.SHOW_TRIGGER = setShowTrigger;
                cut.Test_pProjectDataSet.ActiveTexts.Rows.Add(row);

                // Prepare the normal parameters for the function
                int x1 = x % cut.CurrentPageWidthGrids;
                int y1 = y % cut.CurrentPageHeightGrids;

                // With 10-pixel fields the text is shifted by 2.5 pixels to the right. For right
                // alignment the shift is 2.5 - 5 = -2.5, so the text moves left instead.
                double sideignore = cut.FieldSize.Width / 4;
                if (align == TextAlignment.Right) sideignore = sideignore - (cut.FieldSize.Width / 2);
                // Positions
                Point p2 =
                    GraphicTools.GetPixelPosition(
                    new GridPoint(x1, y1),
                    cut.FieldSize); // upper left corner text locate
                var fieldsUsed = Convert.ToInt32(Math.Ceiling(usedtext.WidthIncludingTrailingWhitespace / cut.FieldSize.Width));
                p2.X = p2.X + sideignore;

                // Only the x position gets the side offset. The y position stays at the top edge
                // of the field.
                var inter = new DrawTextParams(usedtext, p2);
                return inter;
            }

            /// <summary>
            /// Tests if active text is positioned correctly, if a Ceter
            /// alignment is used.
            /// </summary>
            [Test]
            public void Test_printActiveTexts_Center()
            {
                // Prepare some stubs
                BaseObjectProviderStub BT = new BaseObjectProviderStub();
                BaseLayoutStub BL = new BaseLayoutStub();
                var ctx = new PrintDrawingContext();
                ctx.IsDrawTextAllowed = true;
                var testP = new ProjectTestStub(BT, BL, new Size(10, 10), new Log(LoggingLevel.ALL));
                testP.CurrentPageWidthGrids = 100;
                testP.CurrentPageHeightGrids = 80;

                // determine the alignment
                TextAlignment align = TextAlignment.Center;

                // Add Active texts which are on page 0:0 and one which is not
                DrawTextParams inter1 = PrepareActiveTextForTest(
                    testP, "Hallo!", align, 1, 1, true);
                DrawTextParams inter2 = PrepareActiveTextForTest(testP, 
                    "grmpfl",align, 10, 20, true);
                DrawTextParams inter3 = PrepareActiveTextForTest(testP, 
                    "Hugo12", align, 115, 105, true);

                // Test:
                testP.printActiveTexts(ctx, 0, 0);
                // Texts are selected by page just like segments, so two of the three texts belong
                // to page 0/0.
                Assert.AreEqual(2, ctx.DrawTextParameters.Count, "Zu viele Texte gezeichnet!");
                Assert.Contains(inter1, ctx.DrawTextParameters);
                Assert.Contains(inter2, ctx.DrawTextParameters);
                Assert.IsFalse(ctx.DrawTextParameters.Contains(inter3));

                // test external pages
                ctx.Clear();
                testP.printActiveTexts(ctx, 1, 1);
                Assert.AreEqual(1, ctx.DrawTextParameters.Count, "Zu viele Texte gezeichnet!");
                Assert.Contains(inter3, ctx.DrawTextParameters);
                Assert.IsFalse(ctx.DrawTextParameters.Contains(inter1));
                Assert.IsFalse(ctx.DrawTextParameters.Contains(inter2));
            }

            /// <summary>
            /// Tests if active text is positioned correctly, 
            /// if a Right alignment is used
            /// </summary>
            [Test]
            public void Test_printActiveTexts_Right()
            {
                // Prepare some stubs
                BaseObjectProviderStub BT = new BaseObjectProviderStub();
                BaseLayoutStub BL = new BaseLayoutStub();
                var ctx = new PrintDrawingContext();
                ctx.IsDrawTextAllowed = true;
                var testP = new ProjectTestStub(BT, BL, new Size(10, 10), new Log(LoggingLevel.ALL));
                testP.CurrentPageWidthGrids = 100;
                testP.CurrentPageHeightGrids = 80;

                // determine the alignment
                TextAlignment align = TextAlignment.Right;

                // Add Active texts which are on page 0:0 and one which is not
                DrawTextParams inter1 = PrepareActiveTextForTest(
                    testP, "Hallo!", align, 1, 1, true);
                DrawTextParams inter2 = PrepareActiveTextForTest(testP,
                    "grmpfl", align, 10, 20, true);
                DrawTextParams inter3 = PrepareActiveTextForTest(testP,
                    "Hugo12", align, 115, 105, true);

                // Test:
                testP.printActiveTexts(ctx, 0, 0);
                // The same positions as in the centre test are used, so any difference comes only
                // from the alignment offset.
                Assert.AreEqual(2, ctx.DrawTextParameters.Count, "Zu viele Texte gezeichnet!");
                Assert.Contains(inter1, ctx.DrawTextParameters);
                Assert.Contains(inter2, ctx.DrawTextParameters);
                Assert.IsFalse(ctx.DrawTextParameters.Contains(inter3));

                // test external pages
                ctx.Clear();
                testP.printActiveTexts(ctx, 1, 1);
                Assert.AreEqual(1, ctx.DrawTextParameters.Count, "Zu viele Texte gezeichnet!");
                Assert.Contains(inter3, ctx.DrawTextParameters);
                Assert.IsFalse(ctx.DrawTextParameters.Contains(inter1));
                Assert.IsFalse(ctx.DrawTextParameters.Contains(inter2));
            }

            /// <summary>
            /// Tests if active text is not printed if there is a 
            /// ProjectDataSet.ActiveTextsRow.SHOW_TRIGGER with the value false.
            /// </summary>
            [Test]
            public void Test_printActiveTexts_ShowTriggerFalse()
            {
                // Prepare some stubs
                BaseObjectProviderStub BT = new BaseObjectProviderStub();
                BaseLayoutStub BL = new BaseLayoutStub();
                var ctx = new PrintDrawingContext() { IsDrawTextAllowed = true };
                var testP = new ProjectTestStub(BT, BL, new Size(10, 10), new Log(LoggingLevel.ALL));
                testP.CurrentPageWidthGrids = 100;
                testP.CurrentPageHeightGrids = 80;

                // determine the alignment
                TextAlignment align = TextAlignment.Center;

                // Add Active texts which are on page 0:0 and one which is not
                PrepareActiveTextForTest(testP,"Hallo!", align, 1, 1, false);
                PrepareActiveTextForTest(testP,"grmpfl", align, 10, 20, false);
                PrepareActiveTextForTest(testP, "Hugo12", align, 115, 105, false);

                // Test:
                testP.printActiveTexts(ctx, 0, 0);
                // No text may be drawn, even though drawing text is allowed on this context.
                Assert.AreEqual(0, ctx.DrawTextParameters.Count, "Texte trotzdem gezeichnet!");
            }


        }
    }

}
