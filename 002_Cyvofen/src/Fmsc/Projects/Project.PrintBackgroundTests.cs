/*
 * NUnit tests that build a project stub with a page of 60 by 90 grids and one active net segment
 * row. Each test then calls printBackground on a recording PrintDrawingContext and checks the
 * short edge marks it records. Every test creates its own provider, layout, log and project, so
 * the tests share no state and can run in any order. Across the tests only the two integer
 * arguments of printBackground and the row's position change, and the expected marks move between
 * the left, right, top and bottom page edges. Every recorded line is also checked for the same
 * light gray pen of thickness 2.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Serialization;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using NUnit.Framework;

namespace Cyvofen.Fmsc.Projects {
	/// <summary>
	/// Projekt-Basisklasse
	/// </summary>
	public abstract partial class Project
		: iProject {

		/// <summary>
		/// Testklasse für Project
		/// </summary>
		private partial class TestProject
		{
			/// <summary>
			/// With arguments 0 and 1 and the row at 70,60, the expected output is only the eight
			/// left-edge marks, each running 20 units inward from x=0 at y=100 through 800.
			/// </summary>
			[Test]
			public void Test_printBackground_2()
			{
				BaseObjectProviderStub provider = new BaseObjectProviderStub();
				BaseLayoutStub layout = new BaseLayoutStub();
				// The expected coordinates below are grid counts times ten, matching the
				// Size(10,10) passed here: 60 grids put the right edge at 600 and 90 grids put the
				// bottom edge at 900.
				ProjectTestStub project = new ProjectTestStub(provider,layout,new Size(10,10),new Cyvofen.Core.Logging.Log(Cyvofen.Core.Logging.LoggingLevel.ALL));
				// Marks fall every 100 units strictly between the edges. The 600-unit width gives
				// five positions (100 to 500), the 900-unit height gives eight (100 to 800), and
				// the edges themselves get no mark.
				project.CurrentPageWidthGrids = 60;
				project.CurrentPageHeightGrids = 90;
				Size size = project.FieldSize;
				size.Width = 15;
				size.Height = 15;
				// The row is created from the table so it carries the table's schema, then filled
				// and added. Tests 2 and 3 build the same row, so any difference between their
				// expectations comes only from the printBackground arguments.
				ProjectDataSet.ActiveNetSegmentRow activeNetSegmentRow1 = project._pProjectDataSet.ActiveNetSegment.NewActiveNetSegmentRow();
				activeNetSegmentRow1.X = 70;
				activeNetSegmentRow1.Y = 60;
				activeNetSegmentRow1.WIDTH = 4;
				project._pProjectDataSet.ActiveNetSegment.AddActiveNetSegmentRow(activeNetSegmentRow1);

				// Line and text drawing are both enabled on this recording context, and the
				// assertions read the parameter lists it collects.
				PrintDrawingContext drawingContext = new PrintDrawingContext {IsDrawLineAllowed = true,IsDrawTextAllowed = true};
				project.printBackground(drawingContext,0,1);

				// Eight lines are the eight left-edge marks. Only the number of texts is checked,
				// which must equal the number of lines, not their content or position.
				Assert.AreEqual(8, drawingContext.DrawLineParameters.Count,"Es wurden Markierungen gezeichnet");
				Assert.AreEqual(8,drawingContext.DrawTextParameters.Count,"Es wurden Texte gezeichnet");

				// Points are compared with ==, which is exact double equality, so each mark must
				// start exactly on the edge and end exactly 20 units inside. Exists searches the
				// whole list, so the order in which lines are drawn does not matter.
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(0,100) && l.point1 == new Point(20,100)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(0,200) && l.point1 == new Point(20,200)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(0,300) && l.point1 == new Point(20,300)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(0,400) && l.point1 == new Point(20,400)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(0,500) && l.point1 == new Point(20,500)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(0,600) && l.point1 == new Point(20,600)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(0,700) && l.point1 == new Point(20,700)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(0,800) && l.point1 == new Point(20,800)),"Linie nicht gefunden");

				// Reference pen: opaque gray 192,192,192 with thickness 2. Because the cap checks
				// compare against a freshly constructed Pen, recorded pens must keep the default
				// WPF line caps.
				Pen pen = new Pen(new SolidColorBrush(new Color{A=255,R=192,G=192,B=192}),2);
				foreach (DrawLineParams drawLineParameter in drawingContext.DrawLineParameters)
				{
					// Colors are compared through the ColorProperty value rather than by brush
					// reference, so a separately created brush with the same color passes.
					Assert.AreEqual(pen.Brush.GetValue(SolidColorBrush.ColorProperty),drawLineParameter.pen.Brush.GetValue(SolidColorBrush.ColorProperty),"Brush nicht identisch");
					Assert.AreEqual(pen.Thickness,drawLineParameter.pen.Thickness,"Falsche Dicke");
					Assert.AreEqual(pen.StartLineCap,drawLineParameter.pen.StartLineCap,"Falscher Starttyp");
					Assert.AreEqual(pen.EndLineCap,drawLineParameter.pen.EndLineCap,"Falscher Endtyp");
				}
			}

			/// <summary>
			/// Same setup as test 2, but with arguments 0 and 0. The eight marks move to the right
			/// edge, drawn from x=600 inward to 580, and no images or ellipses may be recorded.
			/// </summary>
			[Test]
			public void Test_printBackground_3()
			{
				BaseObjectProviderStub provider = new BaseObjectProviderStub();
				BaseLayoutStub layout = new BaseLayoutStub();
				ProjectTestStub project = new ProjectTestStub(provider,layout,new Size(10,10),new Cyvofen.Core.Logging.Log(Cyvofen.Core.Logging.LoggingLevel.ALL));
				project.CurrentPageWidthGrids = 60;
				project.CurrentPageHeightGrids = 90;
				Size size = project.FieldSize;
				size.Width = 15;
				size.Height = 15;
				ProjectDataSet.ActiveNetSegmentRow activeNetSegmentRow1 = project._pProjectDataSet.ActiveNetSegment.NewActiveNetSegmentRow();
				activeNetSegmentRow1.X = 70;
				activeNetSegmentRow1.Y = 60;
				activeNetSegmentRow1.WIDTH = 4;
				project._pProjectDataSet.ActiveNetSegment.AddActiveNetSegmentRow(activeNetSegmentRow1);

				PrintDrawingContext drawingContext = new PrintDrawingContext {IsDrawLineAllowed = true,IsDrawTextAllowed = true};
				project.printBackground(drawingContext,0,0);

				Assert.AreEqual(8, drawingContext.DrawLineParameters.Count,"Es wurden Markierungen gezeichnet");
				Assert.AreEqual(8,drawingContext.DrawTextParameters.Count,"Es wurden Texte gezeichnet");
				// The image and ellipse lists must stay empty, so in this case the background
				// print produces nothing but lines and texts.
				Assert.AreEqual(0,drawingContext.DrawImageParameters.Count,"Es wurden Bilder gezeichnet");
				Assert.AreEqual(0,drawingContext.DrawEllipseParameters.Count,"Es wurden Kreise gezeichnet");

				// Each right-edge mark starts on the page edge at 600 and ends inward at 580, so
				// point0 is the outer end. A mark with its ends swapped would not match.
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(600,100) && l.point1 == new Point(580,100)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(600,200) && l.point1 == new Point(580,200)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(600,300) && l.point1 == new Point(580,300)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(600,400) && l.point1 == new Point(580,400)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(600,500) && l.point1 == new Point(580,500)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(600,600) && l.point1 == new Point(580,600)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(600,700) && l.point1 == new Point(580,700)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(600,800) && l.point1 == new Point(580,800)),"Linie nicht gefunden");

				Pen pen = new Pen(new SolidColorBrush(new Color{A=255,R=192,G=192,B=192}),2);
				foreach (DrawLineParams drawLineParameter in drawingContext.DrawLineParameters)
				{
					Assert.AreEqual(pen.Brush.GetValue(SolidColorBrush.ColorProperty),drawLineParameter.pen.Brush.GetValue(SolidColorBrush.ColorProperty),"Brush nicht identisch");
					Assert.AreEqual(pen.Thickness,drawLineParameter.pen.Thickness,"Falsche Dicke");
					Assert.AreEqual(pen.StartLineCap,drawLineParameter.pen.StartLineCap,"Falscher Starttyp");
					Assert.AreEqual(pen.EndLineCap,drawLineParameter.pen.EndLineCap,"Falscher Endtyp");
				}
			}

			/// <summary>
			/// The row moves to 160,250 and the arguments stay 0 and 0. Besides the right-edge
			/// marks of test 3, five bottom-edge marks appear, giving 13 lines and 13 texts (5 +
			/// 8).
			/// </summary>
			[Test]
			public void Test_printBackground_4()
			{
				BaseObjectProviderStub provider = new BaseObjectProviderStub();
				BaseLayoutStub layout = new BaseLayoutStub();
				ProjectTestStub project = new ProjectTestStub(provider,layout,new Size(10,10),new Cyvofen.Core.Logging.Log(Cyvofen.Core.Logging.LoggingLevel.ALL));
				project.CurrentPageWidthGrids = 60;
				project.CurrentPageHeightGrids = 90;
				Size size = project.FieldSize;
				size.Width = 20;
				size.Height = 20;
				ProjectDataSet.ActiveNetSegmentRow activeNetSegmentRow1 = project._pProjectDataSet.ActiveNetSegment.NewActiveNetSegmentRow();
				activeNetSegmentRow1.X = 160;
				activeNetSegmentRow1.Y = 250;
				activeNetSegmentRow1.WIDTH = 4;
				project._pProjectDataSet.ActiveNetSegment.AddActiveNetSegmentRow(activeNetSegmentRow1);

				PrintDrawingContext drawingContext = new PrintDrawingContext {IsDrawLineAllowed = true,IsDrawTextAllowed = true};
				project.printBackground(drawingContext,0,0);

				Assert.AreEqual(13, drawingContext.DrawLineParameters.Count,"Es wurden Markierungen gezeichnet");
				Assert.AreEqual(13,drawingContext.DrawTextParameters.Count,"Es wurden Texte gezeichnet");
				Assert.AreEqual(0,drawingContext.DrawImageParameters.Count,"Es wurden Bilder gezeichnet");
				Assert.AreEqual(0,drawingContext.DrawEllipseParameters.Count,"Es wurden Kreise gezeichnet");

				// Bottom marks run upward from y=900 to 880 at x=100 through 500. No mark sits at
				// x=600, since the count of 13 leaves no room for one.
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(100,900) && l.point1 == new Point(100,880)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(200,900) && l.point1 == new Point(200,880)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(300,900) && l.point1 == new Point(300,880)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(400,900) && l.point1 == new Point(400,880)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(500,900) && l.point1 == new Point(500,880)),"Linie nicht gefunden");
				// These eight right-edge marks are identical to those expected in test 3.
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(600,100) && l.point1 == new Point(580,100)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(600,200) && l.point1 == new Point(580,200)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(600,300) && l.point1 == new Point(580,300)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(600,400) && l.point1 == new Point(580,400)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(600,500) && l.point1 == new Point(580,500)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(600,600) && l.point1 == new Point(580,600)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(600,700) && l.point1 == new Point(580,700)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(600,800) && l.point1 == new Point(580,800)),"Linie nicht gefunden");

				Pen pen = new Pen(new SolidColorBrush(new Color{A=255,R=192,G=192,B=192}),2);
				foreach (DrawLineParams drawLineParameter in drawingContext.DrawLineParameters)
				{
					Assert.AreEqual(pen.Brush.GetValue(SolidColorBrush.ColorProperty),drawLineParameter.pen.Brush.GetValue(SolidColorBrush.ColorProperty),"Brush nicht identisch");
					Assert.AreEqual(pen.Thickness,drawLineParameter.pen.Thickness,"Falsche Dicke");
					Assert.AreEqual(pen.StartLineCap,drawLineParameter.pen.StartLineCap,"Falscher Starttyp");
					Assert.AreEqual(pen.EndLineCap,drawLineParameter.pen.EndLineCap,"Falscher Endtyp");
				}
			}

			/// <summary>
			/// With arguments 1 and 1 and the row at the same 160,250 as in test 4, marks are
			/// expected on all four edges: 5 top + 8 left + 5 bottom + 8 right = 26 lines, with 26
			/// texts.
			/// </summary>
			[Test]
			public void Test_printBackground_5()
			{
				BaseObjectProviderStub provider = new BaseObjectProviderStub();
				BaseLayoutStub layout = new BaseLayoutStub();
				ProjectTestStub project = new ProjectTestStub(provider,layout,new Size(10,10),new Cyvofen.Core.Logging.Log(Cyvofen.Core.Logging.LoggingLevel.ALL));
				project.CurrentPageWidthGrids = 60;
				project.CurrentPageHeightGrids = 90;
				Size size = project.FieldSize;
				size.Width = 15;
				size.Height = 15;
				ProjectDataSet.ActiveNetSegmentRow activeNetSegmentRow1 = project._pProjectDataSet.ActiveNetSegment.NewActiveNetSegmentRow();
				activeNetSegmentRow1.X = 160;
				activeNetSegmentRow1.Y = 250;
				activeNetSegmentRow1.WIDTH = 4;
				project._pProjectDataSet.ActiveNetSegment.AddActiveNetSegmentRow(activeNetSegmentRow1);

				PrintDrawingContext drawingContext = new PrintDrawingContext {IsDrawLineAllowed = true,IsDrawTextAllowed = true};
				project.printBackground(drawingContext,1,1);

				// 26 is the sum over the four edges. A missing or extra mark on any edge changes
				// this count before the individual point checks run.
				Assert.AreEqual(26, drawingContext.DrawLineParameters.Count,"Es wurden Markierungen gezeichnet");
				Assert.AreEqual(26,drawingContext.DrawTextParameters.Count,"Es wurden Texte gezeichnet");
				Assert.AreEqual(0,drawingContext.DrawImageParameters.Count,"Es wurden Bilder gezeichnet");
				Assert.AreEqual(0,drawingContext.DrawEllipseParameters.Count,"Es wurden Kreise gezeichnet");

				// Top marks go downward from y=0 to 20 at x=100 through 500, mirroring the bottom
				// marks of test 4.
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(100,0) && l.point1 == new Point(100,20)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(200,0) && l.point1 == new Point(200,20)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(300,0) && l.point1 == new Point(300,20)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(400,0) && l.point1 == new Point(400,20)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(500,0) && l.point1 == new Point(500,20)),"Linie nicht gefunden");
				// The left-edge marks are the same eight as in test 2.
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(0,100) && l.point1 == new Point(20,100)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(0,200) && l.point1 == new Point(20,200)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(0,300) && l.point1 == new Point(20,300)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(0,400) && l.point1 == new Point(20,400)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(0,500) && l.point1 == new Point(20,500)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(0,600) && l.point1 == new Point(20,600)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(0,700) && l.point1 == new Point(20,700)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(0,800) && l.point1 == new Point(20,800)),"Linie nicht gefunden");
				// The bottom-edge marks are the same five as in test 4.
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(100,900) && l.point1 == new Point(100,880)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(200,900) && l.point1 == new Point(200,880)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(300,900) && l.point1 == new Point(300,880)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(400,900) && l.point1 == new Point(400,880)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(500,900) && l.point1 == new Point(500,880)),"Linie nicht gefunden");
				// The right-edge marks are the same eight as in tests 3 and 4, completing the 26.
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(600,100) && l.point1 == new Point(580,100)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(600,200) && l.point1 == new Point(580,200)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(600,300) && l.point1 == new Point(580,300)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(600,400) && l.point1 == new Point(580,400)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(600,500) && l.point1 == new Point(580,500)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(600,600) && l.point1 == new Point(580,600)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(600,700) && l.point1 == new Point(580,700)),"Linie nicht gefunden");
				Assert.IsTrue(drawingContext.DrawLineParameters.Exists(l => l.point0 == new Point(600,800) && l.point1 == new Point(580,800)),"Linie nicht gefunden");

				// The pen check covers all 26 lines, so marks on every edge must use the same gray
				// pen of thickness 2 with default caps.
				Pen pen = new Pen(new SolidColorBrush(new Color{A=255,R=192,G=192,B=192}),2);
				foreach (DrawLineParams drawLineParameter in drawingContext.DrawLineParameters)
				{
					Assert.AreEqual(pen.Brush.GetValue(SolidColorBrush.ColorProperty),drawLineParameter.pen.Brush.GetValue(SolidColorBrush.ColorProperty),"Brush nicht identisch");
					Assert.AreEqual(pen.Thickness,drawLineParameter.pen.Thickness,"Falsche Dicke");
					Assert.AreEqual(pen.StartLineCap,drawLineParameter.pen.StartLineCap,"Falscher Starttyp");
					Assert.AreEqual(pen.EndLineCap,drawLineParameter.pen.EndLineCap,"Falscher Endtyp");
				}
			}
		}
	}
}
