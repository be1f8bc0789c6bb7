/*
 * A nested private test class inside Project holds recording stubs and NUnit tests, and the file
 * ends with delegates and a page-format enum for Project. Each test builds a ProjectTestStub
 * around a BaseObjectProviderStub and a BaseLayoutStub and sets the page size in grid units. It
 * then fills the project's crossing points or its data set, calls a print method, and inspects
 * what the PrintDrawingContext recorded. Each Draw method of that context fails the test unless
 * its Is...Allowed flag was set first. The Draw...Params classes compare by value (colors,
 * thickness, points, sizes), so Assert.Contains can match calls against expected values computed
 * separately from the same stub layout.
 */
using System;
using System.Xml.Schema;
using System.Data;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using NUnit.Framework;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Graphic;
using Cyvofen.Fmsc.Graphic;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Projects.Data.Items;
using System.Linq;
using Cyvofen.Fmsc.Communication;

namespace Cyvofen.Fmsc.Projects
{
	/// <summary>
	/// Basisklasse für Projekte
	/// </summary>
    public abstract partial class Project : iProject, IProjectCore, iUpdateData, IDisposable
    {

        #region TestProject

        private partial class TestProject
        {

            /// <summary>
            /// Hands back the single configured object for any id. It counts calls and remembers
            /// the last id asked for, so a test can check how often and with what the project
            /// looked up a base object.
            /// </summary>
            private class BaseObjectProviderStub : BaseObjectProviderStubTemplate
            {
                /// <summary>
                /// zu liefernde Base-Object
                /// </summary>
                public IBaseIdObject TEST_zuLieferndesBase;
                /// <summary>
                /// enthält bei einem Aufruf von Find die Anzahl der Aufrufe
                /// </summary>
                public int TEST_countFind = 0;
                /// <summary>
                /// enthält bei einem Aufruf von Find die Id, nach der gesucht werden soll
                /// </summary>
                public string TEST_beiFindAngefragteId = "";

                /// <summary>
                /// The id is only recorded, never compared, so lookups for different ids all return
                /// TEST_zuLieferndesBase, which is null until a test sets it.
                /// </summary>
                public override IBaseIdObject Find(string baseObjectID)
                {
                    TEST_countFind++;
                    TEST_beiFindAngefragteId = baseObjectID;
                    return TEST_zuLieferndesBase;
                }
            }

            /// <summary>
            /// Provider stub for tests that need several base objects. It resolves ids against a
            /// list instead of returning one fixed object, and records the call count and the last
            /// id like the single-object stub.
            /// </summary>
            private class ManyBaseObjectProviderStub : BaseObjectProviderStubTemplate
            {
                /// <summary>
                /// enthält bei einem Aufruf von Find die Anzahl der Aufrufe
                /// </summary>
                public int TEST_countFind = 0;
                /// <summary>
                /// enthält bei einem Aufruf von Find die Id, nach der gesucht werden soll
                /// </summary>
                public string TEST_beiFindAngefragteId = "";
                /// <summary>
                /// enthält die Liste der BaseObjects, mit denen ein Test aktiv durchgeführt wird.
                /// </summary>
                public List<IBaseIdObject> TEST_zuLieferndesBaseList = new List<IBaseIdObject>();

                public override IBaseIdObject Find(string baseObjectID)
                {
                    TEST_countFind++;
                    TEST_beiFindAngefragteId = baseObjectID;
                    // List.Find returns the first object whose Id equals the requested id, so with
                    // duplicate ids the earlier entry wins, and an unknown id or an empty list
                    // gives null.
                    return TEST_zuLieferndesBaseList.Find(delegate(IBaseIdObject b) { return b.Id == baseObjectID; });
                }
            }

            /// <summary>
            /// Text stub whose Alignment, Layout and Text come straight from public fields. Until a
            /// test changes them they are Left, an empty string and an empty string.
            /// </summary>
            private class BaseTextStub : BaseTextStubTemplate
            {
                /// <summary>
                /// wird von Alignment-Property zurückgegeben;
                /// </summary>
                public TextAlignment TEST_Alignment = TextAlignment.Left;

                /// <summary>
                /// wird von Alignment-Property zurückgegeben;
                /// </summary>
                public override TextAlignment Alignment
                {
                    get { return TEST_Alignment; }
                }
                public string TEST_Layout = "";

                public override string Layout
                {
                    get { return TEST_Layout; }
                }

                public string TEST_Text = "";

                public override string Text
                {
                    get { return TEST_Text; }
                }
            }

            /// <summary>
            /// Device stub whose resource list a test fills through Test_BaseResources.
            /// </summary>
            private class BaseDeviceMasterStub : BaseDeviceMasterStubTemplate
            {
                public List<iBaseResources> Test_BaseResources = new List<iBaseResources>();

                public override iBaseResources[] Resources
                {
                    get
                    {
                        // ToArray builds a new array on every read, so entries added to the list
                        // later appear on the next read, while changes to a returned array never
                        // reach the list.
                        return Test_BaseResources.ToArray();
                    }
                }
            }

            /// <summary>
            /// Resource stub whose Type and Quantity are read from TestType and TestQuantity.
            /// Unset, they hold the enum's default value and 0.
            /// </summary>
            private class BaseResourceStub : Cyvofen.Fmsc.BaseObjects.Resources.BaseResourcesStubTemplateEmpty
            {
                public Cyvofen.Core.Interfaces.Enums.ResourceType TestType;
                public int TestQuantity;

                public override Cyvofen.Core.Interfaces.Enums.ResourceType Type
                {
                    get
                    {
                        return TestType;
                    }
                }

                public override int Quantity
                {
                    get
                    {
                        return TestQuantity;
                    }
                }
            }

            /// <summary>
            /// Layout stub: the pen method records its arguments and builds a pen from configurable
            /// color and size, while colors, ratios and styles are fixed (black, 1, "Regular"), so
            /// expected drawing values can be worked out by hand.
            /// </summary>
            private class BaseLayoutStub : BaseLayoutStubTemplate
            {
                //Test_PenWithRatio Überschreibung
                public List<BaseLayout.PenWithRatioStatus> Test_PenWithRatioCalls = new List<BaseLayout.PenWithRatioStatus>();
                public List<double> Test_PenWithRatioSizeCalls = new List<double>();
                public System.Windows.Media.Color Test_PenReturnColor = Colors.Black;
                public double Test_PenReturnSize = 1;

                /// <summary>
                /// Each call adds the status and base size to the two lists in the same order, so
                /// index i of both lists belongs to the i-th call.
                /// </summary>
                public override Pen PenWithRatio(BaseLayout.PenWithRatioStatus status, double baseSize)
                {
                    Test_PenWithRatioCalls.Add(status);
                    Test_PenWithRatioSizeCalls.Add(baseSize);
                    // Thickness is baseSize times Test_PenReturnSize; with a field height of 10
                    // and the default 1 the pen is 10 wide. A new Pen is built on every call,
                    // which is why the Params classes compare pens by thickness and color rather
                    // than by reference.
                    return new Pen(new SolidColorBrush(Test_PenReturnColor), baseSize * Test_PenReturnSize){StartLineCap = PenLineCap.Triangle, EndLineCap = PenLineCap.Triangle};
                }

                //Test_GetColor Überschreibungen
                public List<string> Test_GetColorCalls = new List<string>();

                /// <summary>
                /// The overload with a status is not recorded; only the two-argument GetColor adds
                /// its colorId to Test_GetColorCalls.
                /// </summary>
                public override Color GetColor(string layoutId, string colorId, string status)
                {
                    return Colors.Black;
                }

                public override Color GetColor(string layoutId, string colorId)
                {
                    // Only the colorId goes into the list; the layoutId is not kept.
                    Test_GetColorCalls.Add(colorId);
                    return Colors.Black;
                }

                /// <summary>
                /// A constant ratio of 1 makes every ratio-scaled size equal the size it
                /// multiplies, for example a crossing-point diameter equal to the field width.
                /// </summary>
                public override double GetRatio(string layoutId, string ratioId, string status)
                {
                    return 1;
                }

                public override double GetRatio(string layoutId, string ratioId)
                {
                    return 1;
                }

                public override string GetStyle(string layoutId, string styleId, string status)
                {
                    return "Regular";
                }

                public override string GetStyle(string layoutId, string styleId)
                {
                    return "Regular";
                }

                public List<string> Test_GetImage_Calls = new List<string>();

                /// <summary>
                /// Always returns null, whatever layout or image id is passed.
                /// </summary>
                public override iBaseImage GetImage(string layoutId, string imageId)
                {
                    return null;
                }
            }

            /// <summary>
            /// Project subclass that gives tests access to the protected data set, records calls to
            /// the text generators and the base-object provider, and turns Update into a pure
            /// recorder.
            /// </summary>
            public class ProjectTestStub : Project
            {
                /// <summary>
                /// Holds the same data set instance that the Project constructor assigned to
                /// _pProjectDataSet; it is captured in the constructor body, after the base
                /// constructor has run.
                /// </summary>
                public ProjectDataSet Test_pProjectDataSet;

                //Test_BaseObjectProvider Überschreibung
                public bool TEST_BaseObjectProvider_Zugriff = false;
                /// <summary>
                /// Both get and set only raise the access flag and then pass through to Project, so
                /// the behaviour is unchanged and a test can still tell whether the provider was
                /// touched.
                /// </summary>
                public override iBaseObjectProvider BaseObjectProvider
                {
                    get
                    {
                        TEST_BaseObjectProvider_Zugriff = true;
                        return base.BaseObjectProvider;
                    }
                    set
                    {
                        TEST_BaseObjectProvider_Zugriff = true;
                        base.BaseObjectProvider = value;
                    }
                }

                //Test_GenerateFormattedText Überschreibung
                public String TEST_GenerateFormattedText_Text;
                public iBaseText TEST_GenerateFormattedText_baseText;
                public iStatus TEST_GenerateFormattedText_status;
                public TextAlignment TEST_GenerateFormattedText_textAlignment;
                public FormattedText TEST_GenerateFormattedText_FormattedText;
                public bool TEST_GenerateFormattedText_WasCalled = false;

                /// <summary>
                /// Stores every argument, then calls the real Project implementation and keeps its
                /// result. A test can therefore check both the inputs and the exact FormattedText
                /// instance that was returned to the caller.
                /// </summary>
                public override FormattedText GenerateFormattedText(string text, iStatus status, iBaseText baseText, System.Windows.TextAlignment textAlignment)
                {
                    TEST_GenerateFormattedText_WasCalled = true;
                    TEST_GenerateFormattedText_Text = text;
                    TEST_GenerateFormattedText_baseText = baseText;
                    TEST_GenerateFormattedText_status = status;
                    TEST_GenerateFormattedText_textAlignment = textAlignment;

                    TEST_GenerateFormattedText_FormattedText = base.GenerateFormattedText(text, status, baseText, textAlignment);

                    return TEST_GenerateFormattedText_FormattedText;
                }

                //Test_GenerateStandardText Überschreibung
                public String TEST_GenerateStandardText_Text;
                public String TEST_GenerateStandardText_Layout;
                public iStatus TEST_GenerateStandardText_status;
                public TextAlignment TEST_GenerateStandardText_textAlignment;
                public FormattedText TEST_GenerateStandardText_FormattedText;
                public bool TEST_GenerateStandardText_WasCalled = false;

                /// <summary>
                /// Works the same way as the GenerateFormattedText override, but records the layout
                /// string in place of a base text.
                /// </summary>
                public override FormattedText GenerateStandardText(string text, iStatus status, string layout, System.Windows.TextAlignment textAlignment)
                {
                    TEST_GenerateStandardText_WasCalled = true;
                    TEST_GenerateStandardText_Text = text;
                    TEST_GenerateStandardText_Layout = layout;
                    TEST_GenerateStandardText_status = status;
                    TEST_GenerateStandardText_textAlignment = textAlignment;

                    TEST_GenerateStandardText_FormattedText = base.GenerateStandardText(text, status, layout, textAlignment);

                    return TEST_GenerateStandardText_FormattedText;
                }

                public List<iDataItem[]> Test_Update_items = new List<iDataItem[]>();
                /// <summary>
                /// Does not call base.Update, so no data is changed. Each call adds its array to
                /// Test_Update_items (the array reference itself, with no copy), and any caller
                /// receives null as the update result.
                /// </summary>
                public override IUpdateResult Update(iDataItem[] itemsToUpdate, bool NoRecursion)
                {
                    Test_Update_items.Add(itemsToUpdate);

                    return null;
                }

                /// <summary>
                /// Passes all four dependencies unchanged to the Project constructor.
                /// </summary>
                public ProjectTestStub(iBaseObjectProvider baseObjectProvider, iBaseLayout layout, Size fieldSize, Log log)
                    : base(baseObjectProvider, layout, fieldSize, log)
                {
                    Test_pProjectDataSet = _pProjectDataSet;
                }
            }

            #region Tests zu printActiveNetSegmentCrossingPoints

            /// <summary>
            /// Bereitet einen Aufruf vor, der zum Zeichnen eines Kreises am übergebenen Punkt führt. 
            /// Fügt den Punkt zu den CrossingPoints im Projekt hinzu. 
            /// Gibt die voraussichtlich an DrawEllipse übergebenen Parameter zurück.
            /// </summary>
            /// <param name="cut"></param>
            /// <param name="x"></param>
            /// <param name="y"></param>
            /// <returns></returns>
            private DrawEllipseParams PrepareANSCrossingPointForTest(ProjectTestStub cut, int x, int y)
            {
                // Registers a crossing point on the project and builds the ellipse call that
                // printing should make for it, using the same layout calls the project is expected
                // to use: the pen is sized by field height, the fill comes from the crossing-point
                // color, and the diameter is ratio times field width.
                GridPoint gridPoint = new GridPoint(x, y);
                // The point has to be in CrossingPoints before the test prints, because
                // printActiveNetSegmentCrossingPoints draws from that collection.
                cut.CrossingPoints.Add(gridPoint);

                Pen erwartetePen = cut._Layout.PenWithRatio(BaseLayout.PenWithRatioStatus.CrossingPointBorder, cut.FieldSize.Height);

                Brush erwarteterBrush = new SolidColorBrush(cut._Layout.GetColor("Cyvofen_Id_Layout_NetSegmentCrossingPoint", "CrossingPoint-Fill"));

                // With the stub ratio of 1 and a field width of 10 the diameter is 10, so the
                // expected radii below are 5 and 5.
                double crossingPointDiameterForRatio = cut._Layout.GetRatio("Cyvofen_Id_Layout_NetSegmentCrossingPoint", "CrossingPointRatio-Diameter") * cut.FieldSize.Width;
                Size crossingPointDiameter = new Size(crossingPointDiameterForRatio, crossingPointDiameterForRatio);

                double x_pixelPerGrid = cut.FieldSize.Width;
                double y_pixelPerGrid = cut.FieldSize.Height;
                // The integer remainder maps the grid position onto its page. With pages of 100 by
                // 80 grids, (115, 105) becomes (15, 25), while (10, 20) stays unchanged.
                x %= cut.CurrentPageWidthGrids;
                y %= cut.CurrentPageHeightGrids;
                // Grid coordinates count from 1 and the center sits in the middle of the cell. For
                // (10, 20) with 10 by 10 fields the center is (9*10+5, 19*10+5) = (95, 195); for
                // (15, 25) it is (145, 245); for (1, 1) it is (5, 5).
                Point erwarteterPoint = new Point((x - 1) * x_pixelPerGrid + x_pixelPerGrid / 2d, (y - 1) * y_pixelPerGrid + y_pixelPerGrid / 2d);
                DrawEllipseParams erwarteteParam = new DrawEllipseParams(erwarteterBrush, erwartetePen, erwarteterPoint, crossingPointDiameter.Width / 2d, crossingPointDiameter.Height / 2d);
                return erwarteteParam;
            }

            [Test]
            public void Test_printANSsCrossingPoints()
            {
                //Setup
                BaseObjectProviderStub baseObjectProvider = new BaseObjectProviderStub();
                BaseLayoutStub baseLayout = new BaseLayoutStub();
                PrintDrawingContext printDrawingContext = new PrintDrawingContext();
                // Only ellipses may be drawn; any line, text or image call made during printing
                // fails the test at once.
                printDrawingContext.IsDrawEllipseAllowed = true;
                ProjectTestStub cut = new ProjectTestStub(baseObjectProvider, baseLayout, new Size(10, 10), new Log(LoggingLevel.ALL));
                cut.CurrentPageWidthGrids = 100;
                // A page spans 100 grids across and 80 down, which puts (115, 105) past the first
                // page in both directions.
                cut.CurrentPageHeightGrids = 80;

                //Szenario: vor der aktuellen Seite, Seite eingehalten, nach der aktuellen Seite
                DrawEllipseParams erwarteteParam_davor = PrepareANSCrossingPointForTest(cut, 1, 1);
                DrawEllipseParams erwarteteParam_dazwischen = PrepareANSCrossingPointForTest(cut, 10, 20);
                DrawEllipseParams erwarteteParam_danach = PrepareANSCrossingPointForTest(cut, 115, 105);

                #region execute and check
                // With page arguments 0, 0 only the two first-page points are expected; the count
                // check also rules out any extra ellipse.
                cut.printActiveNetSegmentCrossingPoints(printDrawingContext, 0, 0);
                Assert.AreEqual(2, printDrawingContext.DrawEllipseParameters.Count, "Zu viele Ellipsen gezeichnet!");
                Assert.Contains(erwarteteParam_davor, printDrawingContext.DrawEllipseParameters);
                Assert.Contains(erwarteteParam_dazwischen, printDrawingContext.DrawEllipseParameters);
                Assert.IsFalse(printDrawingContext.DrawEllipseParameters.Contains(erwarteteParam_danach));
                #endregion

                // Empties the recorded calls so the counts after the second print cover only that
                // print.
                printDrawingContext.Clear();

                #region execute and check2
                // With page arguments 1, 1 only the third point should appear, drawn at its
                // page-relative center of (145, 245).
                cut.printActiveNetSegmentCrossingPoints(printDrawingContext, 1, 1);
                Assert.AreEqual(1, printDrawingContext.DrawEllipseParameters.Count, "Zu viele Ellipsen gezeichnet!");
                Assert.Contains(erwarteteParam_danach, printDrawingContext.DrawEllipseParameters);
                Assert.IsFalse(printDrawingContext.DrawEllipseParameters.Contains(erwarteteParam_davor));
                Assert.IsFalse(printDrawingContext.DrawEllipseParameters.Contains(erwarteteParam_dazwischen));
                #endregion
            }

            #endregion

            #region tests zur Methode printCalculatePages

            /// <summary>
            /// übergebene Breite des Project wird nicht berücksichtigt, wenn ein Port weiter rechts liegt als die übergebene Breite des Projects.
            /// </summary>
            [Test]
            public void test_printCalculatePages()
            {
                //setup
                BaseObjectProviderStub baseObjectProvider = new BaseObjectProviderStub();
                // A port reaches 160+10 = 170 grids across and 250+10 = 260 down. On pages of 60
                // by 90 grids that is more than two pages in each direction and fits in three,
                // which matches the expected 3 by 3.
                BaseLayoutStub baseLayout = new BaseLayoutStub();
                ProjectTestStub cut = new ProjectTestStub(baseObjectProvider, baseLayout, new Size(10, 10), new Log(LoggingLevel.ALL));
                cut.CurrentPageWidthGrids = 60;
                cut.CurrentPageHeightGrids = 90;
                // Size is a value type, so these assignments change only the local copy and
                // cut.FieldSize stays 10 by 10.
                Size testDokumentSizeMm = cut.FieldSize;
                testDokumentSizeMm.Width = 20;
                testDokumentSizeMm.Height = 20;

                // The port row has to be created by the typed table and added to it before
                // printCalculatePages can see it.
                ProjectDataSet.ActivePortsRow activePortsRow = cut._pProjectDataSet.ActivePorts.NewActivePortsRow();
                activePortsRow.X = 160;
                activePortsRow.Y = 250;
                activePortsRow.BOUNDS_WIDTH = 10;
                activePortsRow.BOUNDS_HEIGHT = 10;
                cut._pProjectDataSet.ActivePorts.AddActivePortsRow(activePortsRow);

                int pagesRow = 0;
                int pagesColumn = 0;

                //expecte
                int pagesRowExpected = 3;
                int pagesColumnExpected = 3;

                //execute
                cut.printCalculatePages(out pagesRow, out pagesColumn);

                //check
                Assert.AreEqual(pagesRowExpected, pagesRow, "Falsche Reihe");
                Assert.AreEqual(pagesColumnExpected, pagesColumn, "Falsche Spalte");
            }

            [Test]
            public void test_printCalculatePages_Empty_Project()
            {
                //setup
                BaseObjectProviderStub baseObjectProvider = new BaseObjectProviderStub();
                BaseLayoutStub baseLayout = new BaseLayoutStub();
                ProjectTestStub cut = new ProjectTestStub(baseObjectProvider, baseLayout, new Size(10, 10), new Log(LoggingLevel.ALL));
                cut.CurrentPageWidthGrids = 60;
                cut.CurrentPageHeightGrids = 90;

                int pagesRow = 0;
                int pagesColumn = 0;

                //expecte
                int pagesRowExpected = 1;
                int pagesColumnExpected = 1;

                //execute
                cut.printCalculatePages(out pagesRow, out pagesColumn);

                //check
                Assert.AreEqual(pagesRowExpected, pagesRow, "Falsche Reihe");
                Assert.AreEqual(pagesColumnExpected, pagesColumn, "Falsche Spalte");
            }
            #endregion

            #region Debug-Testen
            /// <summary>
            /// Debug stub for the project's debug interface. Draw counts its calls and keeps the
            /// last drawing context; Start, Stop and ShowLiveDataTable throw, so any test that
            /// reaches them fails. The two events are declared but never raised here.
            /// </summary>
            private class ProjectDebugStub : IProjectDebug
            {
                public event DelegateDebugModeChanged DebugModeChanged;

                public event Action NewDebugData;

                public int Test_DrawCallsCount = 0;
                public DrawingContext Test_ReceivedDrawingContext;
                public void Draw(DrawingContext drawingContext, Rect areaToRepaint)
                {
                    Test_DrawCallsCount++;
                    Test_ReceivedDrawingContext = drawingContext;
                }

                public void Start(IDebugData debugData)
                {
                    throw new NotImplementedException();
                }

                public void Stop()
                {
                    throw new NotImplementedException();
                }

                public int Test_GetBoolResourceByIndexCallsCount = 0;
                /// <summary>
                /// Table: Stellt die Zuordnung Key=Index des angefragten Bools und Value=zurückzugebender Bool ein.
                /// </summary>
                public Dictionary<int, bool> Test_TableBool = new Dictionary<int, bool>();
                /// <summary>
                /// Answers from Test_TableBool and counts every call.
                /// </summary>
                public bool? GetBoolResourceByIndex(int index)
                {
                    Test_GetBoolResourceByIndexCallsCount++;

                    bool Result = false;
                    // TryGetValue sets Result to false when the index has no entry, so unknown
                    // indices yield false and the method never returns null, even though its
                    // return type is nullable.
                    Test_TableBool.TryGetValue(index, out Result);

                    return Result;
                }



                public void ShowLiveDataTable()
                {
                    throw new NotImplementedException();
                }
            }
            #endregion

            #region Debug-Quelle-Testen
            /// <summary>
            /// Debug data source in which every member throws, so it only fits tests in which
            /// nothing reads its counts, resets it or touches its interval. Its events are never
            /// raised.
            /// </summary>
            private class DebugSourceStub : IDebugData
            {
                /// <summary>
                /// wird genutzt, wenn sich anfangswerte von den EventMerkern geändert haben
                /// </summary>
                public event Action<DebugDataValue[]> EventMerkerChanged;

                public uint MerkerCount
                {
                    get { throw new NotImplementedException(); }
                }

                public event Action<DebugDataValue[]> EventSoftTimerChanged;

                public uint SoftTimerCount
                {
                    get { throw new NotImplementedException(); }
                }

                public void ResetDebugData()
                {
                    throw new NotImplementedException();
                }

                public uint IntervalDataChanged
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                    set
                    {
                        throw new NotImplementedException();
                    }
                }
            }
            #endregion

            #region "ProjectVerifyStub"
            /// <summary>
            /// Verification stub whose Update accepts any item and returns null as the result.
            /// </summary>
            private class VerificationProjectStub : Cyvofen.Core.Interfaces.VerificationProjectInterfaces.VerificationMainStubTemplateEmpty
            {
                public override IUpdateResult Update(iDataItem itemToUpdate)
                {
                    return null;
                }
            }
            #endregion

            #region appConfigStub
            /// <summary>
            /// Configuration stub whose Entrys returns the Test_Entries list itself, so entries a
            /// test adds are visible to the code under test at any time.
            /// </summary>
            private class appConfigStub : Cyvofen.Core.ApplicationConfiguration.AppConfigStubTemplateEmpty
            {
                public List<Cyvofen.Core.ApplicationConfiguration.Entry> Test_Entries = new List<Cyvofen.Core.ApplicationConfiguration.Entry>();
                public override List<Cyvofen.Core.ApplicationConfiguration.Entry> Entrys
                {
                    get
                    {
                        return Test_Entries;
                    }
                }


            }
            #endregion

            #region PrintDrawingContext
            /// <summary>
            /// Records one DrawLine call. Equality is by value: pen thickness, start and end caps,
            /// the pen brush's solid color, and both endpoints.
            /// </summary>
            private class DrawLineParams
            {
                public Pen pen;
                public Point point0;
                public Point point1;

                public DrawLineParams(Pen _pen, Point _point0, Point _point1)
                {
                    pen = _pen;
                    point0 = _point0;
                    point1 = _point1;
                }

                public override bool Equals(object obj)
                {
                    bool result = false;

                    DrawLineParams compared = obj as DrawLineParams;
                    // A null partner, pen or brush on either side makes the result false, which
                    // keeps the later color reads from dereferencing null.
                    if (compared == null || compared.pen == null || compared.pen.Brush == null)
                        return result;

                    if (pen == null || pen.Brush == null)
                        return result;

                    // The color is read through SolidColorBrush.ColorProperty, so two different
                    // brush objects with the same color count as equal.
                    Color comparedColor = (Color)compared.pen.Brush.GetValue(SolidColorBrush.ColorProperty);
                    Color penColor = (Color)pen.Brush.GetValue(SolidColorBrush.ColorProperty);

                    if (compared.pen.Thickness.Equals(pen.Thickness)
                        && compared.pen.StartLineCap.Equals(pen.StartLineCap)
                        && compared.pen.EndLineCap.Equals(pen.EndLineCap)
                        && comparedColor == penColor
                        && compared.point0.Equals(point0)
                        && compared.point1.Equals(point1))
                    {
                        result = true;
                    }

                    return result;
                }

                public override int GetHashCode()
                {
                    return base.GetHashCode();
                }
            }

            /// <summary>
            /// Records one DrawText call. Two records are equal when text, width, alignment and
            /// origin match; font, size and color are not compared.
            /// </summary>
            private class DrawTextParams
            {
                private FormattedText formattedText;
                private Point origin;

                public DrawTextParams(FormattedText _formattedText, Point _origin)
                {
                    formattedText = _formattedText;
                    origin = _origin;
                }

                public override bool Equals(object obj)
                {
                    bool result = false;

                    DrawTextParams compared = obj as DrawTextParams;
                    // If the partner or its formatted text is null the result is false; only the
                    // partner's text is checked for null.
                    if (compared == null || compared.formattedText == null)
                        return result;

                    if (compared.formattedText.Text.Equals(formattedText.Text))
                    {
                        if (compared.formattedText.Width.Equals(formattedText.Width) &&
                            compared.formattedText.TextAlignment.Equals(formattedText.TextAlignment) &&
                            compared.origin.Equals(origin))
                        {
                            result = true;
                        }
                    }

                    return result;
                }

                public override int GetHashCode()
                {
                    return base.GetHashCode();
                }
            }

            /// <summary>
            /// Records one DrawImage call; equality uses the image source's own Equals together
            /// with an exact comparison of the rectangle.
            /// </summary>
            private class DrawImageParams
            {
                private ImageSource imageSource;
                private Rect rectangle;

                public DrawImageParams(ImageSource _imageSource, Rect _rectangle)
                {
                    imageSource = _imageSource;
                    rectangle = _rectangle;
                }

                public override bool Equals(object obj)
                {
                    bool result = false;

                    DrawImageParams compared = obj as DrawImageParams;
                    if (compared == null)
                        return result;

                    if (compared.imageSource.Equals(imageSource) && compared.rectangle.Equals(rectangle))
                    {
                        result = true;
                    }

                    return result;
                }

                public override int GetHashCode()
                {
                    return base.GetHashCode();
                }
            }

            /// <summary>
            /// Records one DrawEllipse call. Equal means the fill brush color, pen thickness, pen
            /// color, center and both radii match; line caps are not compared.
            /// </summary>
            private class DrawEllipseParams
            {
                Brush brush;
                Pen pen;
                Point center;
                double radiusX;
                double radiusY;

                public DrawEllipseParams(Brush _brush, Pen _pen, Point _center, double _radiusX, double _radiusY)
                {
                    brush = _brush;
                    pen = _pen;
                    center = _center;
                    radiusX = _radiusX;
                    radiusY = _radiusY;
                }

                public override bool Equals(object obj)
                {
                    bool result = false;

                    DrawEllipseParams compared = obj as DrawEllipseParams;
                    // A missing brush or pen on either side makes the result false before any
                    // color is read.
                    if (compared == null || compared.brush == null || compared.pen == null)
                        return result;

                    if (brush == null || pen == null)
                        return result;

                    Color comparedColor = (Color)compared.pen.Brush.GetValue(SolidColorBrush.ColorProperty);
                    Color penColor = (Color)pen.Brush.GetValue(SolidColorBrush.ColorProperty);


                    Color comparedBrushColor = (Color)compared.brush.GetValue(SolidColorBrush.ColorProperty);
                    Color brushColor = (Color)brush.GetValue(SolidColorBrush.ColorProperty);

                    // The fill color is checked first; only when it matches are pen and geometry
                    // compared.
                    if (comparedBrushColor == brushColor)
                    {
                        if (compared.pen.Thickness.Equals(pen.Thickness)
                        && comparedColor == penColor
                        && compared.center.Equals(center)
                        && compared.radiusX.Equals(radiusX)
                        && compared.radiusY.Equals(radiusY))
                        {
                            result = true;
                        }
                    }

                    return result;
                }

                public override int GetHashCode()
                {
                    return base.GetHashCode();
                }
            }


            /// <summary>
            /// Drawing context that records calls instead of rendering. Every Draw method fails the
            /// test unless its Is...Allowed flag is true, so a test must allow each kind of drawing
            /// it expects and forbids all others by default.
            /// </summary>
            private class PrintDrawingContext : PrintDrawingContextStubTemplateEmpty
            {
                public bool IsDrawLineAllowed = false;
                public bool IsDrawTextAllowed = false;
                public bool IsDrawImageAllowed = false;
                public bool IsDrawEllipseAllowed = false;

                public List<DrawLineParams> DrawLineParameters = new List<DrawLineParams>();
                public override void DrawLine(Pen pen, Point point0, Point point1)
                {
                    if (!IsDrawLineAllowed)
                    {
                        // Assert.Fail throws, so a forbidden call stops the test and nothing is
                        // recorded for it.
                        Assert.Fail("DrawLine wurde aufgerufen");
                    }

                    DrawLineParameters.Add(new DrawLineParams(pen, point0, point1));
                }


                public List<DrawTextParams> DrawTextParameters = new List<DrawTextParams>();
                public override void DrawText(FormattedText formattedText, Point origin)
                {
                    if (!IsDrawTextAllowed)
                    {
                        Assert.Fail("DrawText wurde aufgerufen");
                    }
                    DrawTextParameters.Add(new DrawTextParams(formattedText,origin));
                }


                public List<DrawImageParams> DrawImageParameters = new List<DrawImageParams>();
                public override void DrawImage(System.Windows.Media.ImageSource imageSource, System.Windows.Rect rectangle)
                {
                    if (!IsDrawImageAllowed)
                    {
                        Assert.Fail("DrawImage wurde aufgerufen");
                    }
                    DrawImageParameters.Add(new DrawImageParams(imageSource, rectangle));
                }


                public List<DrawEllipseParams> DrawEllipseParameters = new List<DrawEllipseParams>();
                public override void DrawEllipse(System.Windows.Media.Brush brush, System.Windows.Media.Pen pen, System.Windows.Point center, double radiusX, double radiusY)
                {
                    if (!IsDrawEllipseAllowed)
                    {
                        Assert.Fail("DrawEllipse wurde aufgerufen");
                    }
                    DrawEllipseParameters.Add(new DrawEllipseParams(brush, pen, center, radiusX, radiusY));
                }

                /// <summary>
                /// Empties all four recorded lists but leaves the Allowed flags as they are.
                /// </summary>
                public void Clear()
                {
                    DrawLineParameters.Clear();
                    DrawTextParameters.Clear();
                    DrawImageParameters.Clear();
                    DrawEllipseParameters.Clear();
                }
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Delegate for a change to the text of a combination input or output, passing the sender,
        /// the affected item and the new text.
        /// </summary>
        public delegate void DelegateCombinationInOutTextChanged(object sender, Id_Item combinationInOut, string text);
        public delegate void DelegateCombinationsChanged(object sender);
        public delegate void DelegateShowConnectionsChanged(bool status);
        /// <summary>
        /// Signature for undo state changes, passing the current undo and redo states as two flags.
        /// </summary>
        public delegate void DelegateUndoStatusChanged(object sender, bool undoStatus, bool redoStatus);

        /// <summary>
        /// Page formats combine orientation and size. Their integer values are fixed at 0 to 3, so
        /// casts between int and this enum always give the same mapping.
        /// </summary>
        public enum PageFormats
        {
            LandscapeSmall = 0,
            LandscapeBig = 1,
            PortraitSmall = 2,
            PortraitBig = 3,
        }
    }
}
