// The drawing of the partial class Project that stood in none of its pieces although iProject,
// the field-size setter and the tests call it: the pens, the page format, the screen drawing (Draw)
// and the printing of the pages (PrintAllPages and the print* steps it is made of).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Cyvofen.Core.ApplicationConfiguration;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Projects.Get;

namespace Cyvofen.Fmsc.Projects
{
    public abstract partial class Project
    {
        #region Member

        private PageFormats _PageFormat;

        /// <summary>
        /// Time of the project's last change (IsChanged set true), printed in the page header.
        /// </summary>
        private DateTime? _ModifyDate;

        /// <summary>
        /// Distance of the page markers of a printed page, in grids; with a field of 10 pixels a
        /// marker every 100 pixels.
        /// </summary>
        private const int PageMarkerDistanceGrids = 10;

        /// <summary>
        /// Length of a page marker in pixels.
        /// </summary>
        private const double PageMarkerLength = 20;

        #endregion

        #region Pens and images

        /// <summary>
        /// Takes the pens of the layout for the current field size; their thickness follows the
        /// field size.
        /// </summary>
        private void initPens()
        {
            double baseSize = _FieldSize.Height;
            PenDefault = _Layout.PenWithRatio(BaseLayout.PenWithRatioStatus.Standard, baseSize);
            PenSelect = _Layout.PenWithRatio(BaseLayout.PenWithRatioStatus.Selected, baseSize);
            PenHighlight = _Layout.PenWithRatio(BaseLayout.PenWithRatioStatus.Hightlight, baseSize);
            PenNoSource = _Layout.PenWithRatio(BaseLayout.PenWithRatioStatus.NoSource, baseSize);
            PenDebugDefault = _Layout.PenWithRatio(BaseLayout.PenWithRatioStatus.DebugStandard, baseSize);
            PenDebugOn = _Layout.PenWithRatio(BaseLayout.PenWithRatioStatus.DebugBoolTrue, baseSize);
            PenDebugOff = _Layout.PenWithRatio(BaseLayout.PenWithRatioStatus.DebugBoolFalse, baseSize);
        }

        /// <summary>
        /// The port images are bitmaps of the field size; each port builds its image again at the
        /// new size when it is updated with NeedsImageRebuild set.
        /// </summary>
        private void resizeImages()
        {
            List<iActivePort> ports = Get.ActivePort.All();
            foreach (iActivePort port in ports)
            {
                port.NeedsImageRebuild = true;
            }
            if (ports.Count > 0)
            {
                Update(ports.ToArray(), false);
            }
        }
        #endregion

        #region Page format

        /// <summary>
        /// Sets the page size in grids to the format's pair in the user configuration.
        /// </summary>
        public virtual void SetPageFormat(PageFormats format)
        {
            applyPageFormat(format);
            OnEventProjectRepaint(this);
        }

        private void applyPageFormat(PageFormats format)
        {
            _PageFormat = format;
            switch (format)
            {
                case PageFormats.LandscapeSmall:
                    CurrentPageWidthGrids = workspaceValue(kID.ApplicationConfigSettingsKeys.Workspace.LandscapeSmallWidth);
                    CurrentPageHeightGrids = workspaceValue(kID.ApplicationConfigSettingsKeys.Workspace.LandscapeSmallHeight);
                    break;
                case PageFormats.LandscapeBig:
                    CurrentPageWidthGrids = workspaceValue(kID.ApplicationConfigSettingsKeys.Workspace.LandscapeBigWidth);
                    CurrentPageHeightGrids = workspaceValue(kID.ApplicationConfigSettingsKeys.Workspace.LandscapeBigHeight);
                    break;
                case PageFormats.PortraitSmall:
                    CurrentPageWidthGrids = workspaceValue(kID.ApplicationConfigSettingsKeys.Workspace.PortraitSmallWidth);
                    CurrentPageHeightGrids = workspaceValue(kID.ApplicationConfigSettingsKeys.Workspace.PortraitSmallHeight);
                    break;
                case PageFormats.PortraitBig:
                    CurrentPageWidthGrids = workspaceValue(kID.ApplicationConfigSettingsKeys.Workspace.PortraitBigWidth);
                    CurrentPageHeightGrids = workspaceValue(kID.ApplicationConfigSettingsKeys.Workspace.PortraitBigHeight);
                    break;
            }
        }

        /// <summary>
        /// A Workspace entry of the user configuration; it must exist and hold an integer.
        /// </summary>
        private static int workspaceValue(string key)
        {
            return int.Parse(ApplicationConfig.Instanz.Entrys.Find(e => e.Key == key).Value);
        }

        public virtual PageFormats GetCurrentPageFormatEnum()
        {
            return _PageFormat;
        }
        #endregion

        #region Draw

        /// <summary>
        /// Draws the part of the project inside areaToRepaint (pixels): net segments, crossing
        /// points, ports, connectors and the shown texts, then the debug values while debugging.
        /// The overview gets the same drawing scaled by overViewFactor.
        /// </summary>
        public virtual void Draw(DrawingContext drawingContext, Rect areaToRepaint, DrawingContext overViewContext = null, double? overViewFactor = null)
        {
            if (PenDefault == null)
            {
                initPens();
            }
            drawContent(drawingContext, areaToRepaint);

            if (overViewContext != null && overViewFactor.HasValue)
            {
                overViewContext.PushTransform(new ScaleTransform(overViewFactor.Value, overViewFactor.Value));
                drawContent(overViewContext, Rect.Empty);
                overViewContext.Pop();
            }

            if (DebugActive && _ProjectDebug != null)
            {
                _ProjectDebug.Draw(drawingContext, areaToRepaint);
            }
        }

        /// <summary>
        /// An empty area stands for the whole project.
        /// </summary>
        private void drawContent(DrawingContext drawingContext, Rect area)
        {
            Func<Rect, bool> visible = bounds => area.IsEmpty || area.Width == 0 || area.IntersectsWith(bounds);
            Size field = _FieldSize;

            ProjectGet.GetLock(_pProjectDataSet.ActiveNetSegment);
            try
            {
                foreach (ProjectDataSet.ActiveNetSegmentRow row in _pProjectDataSet.ActiveNetSegment)
                {
                    Point start = cellCenter(new GridPoint(row.X, row.Y), field);
                    Point end = cellCenter(new GridPoint(row.X + row.WIDTH, row.Y + row.HEIGHT), field);
                    if (visible(new Rect(start, end)))
                    {
                        drawingContext.DrawLine(netSegmentPen(row), start, end);
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_pProjectDataSet.ActiveNetSegment);
            }

            foreach (GridPoint crossingPoint in _CrossingPoints)
            {
                Brush crossingPointBrush = new SolidColorBrush(_Layout.GetColor("Cyvofen_Id_Layout_NetSegmentCrossingPoint", "CrossingPoint-Fill"));
                double radius = _Layout.GetRatio("Cyvofen_Id_Layout_NetSegmentCrossingPoint", "CrossingPointRatio-Diameter") * field.Width / 2;
                drawingContext.DrawEllipse(crossingPointBrush, _Layout.PenWithRatio(BaseLayout.PenWithRatioStatus.CrossingPointBorder, field.Height), cellCenter(crossingPoint, field), radius, radius);
            }

            ProjectGet.GetLock(_pProjectDataSet.ActivePorts);
            try
            {
                foreach (ProjectDataSet.ActivePortsRow row in _pProjectDataSet.ActivePorts)
                {
                    Rect bounds = new Rect(GraphicTools.GetPixelPosition(new GridPoint(row.X, row.Y), field), new Size(row.WIDTH * field.Width, row.HEIGHT * field.Height));
                    ImageSource image = row.IMAGE_ROW as ImageSource;
                    if (image != null && visible(bounds))
                    {
                        drawingContext.DrawImage(image, bounds);
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_pProjectDataSet.ActivePorts);
            }

            ProjectGet.GetLock(_pProjectDataSet.ActiveConnectors);
            try
            {
                foreach (ProjectDataSet.ActiveConnectorsRow row in _pProjectDataSet.ActiveConnectors)
                {
                    Rect bounds = new Rect(GraphicTools.GetPixelPosition(new GridPoint(row.X, row.Y), field), new Size(row.WIDTH * field.Width, row.HEIGHT * field.Height));
                    ImageSource image = row.IMAGE_ROW as ImageSource;
                    if (image != null && visible(bounds))
                    {
                        drawingContext.DrawImage(image, bounds);
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_pProjectDataSet.ActiveConnectors);
            }

            ProjectGet.GetLock(_pProjectDataSet.ActiveTexts);
            try
            {
                foreach (ProjectDataSet.ActiveTextsRow row in _pProjectDataSet.ActiveTexts)
                {
                    FormattedText text = row.FORMATTED_TEXT;
                    if (row.SHOW_TRIGGER && text != null)
                    {
                        Point origin = textOrigin(new GridPoint(row.X, row.Y), text, field);
                        if (visible(new Rect(origin, new Size(text.WidthIncludingTrailingWhitespace, text.Height))))
                        {
                            drawingContext.DrawText(text, origin);
                        }
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_pProjectDataSet.ActiveTexts);
            }
        }

        /// <summary>
        /// While debugging, a net with a source shows the value of its flag resource (true, false,
        /// or no value); otherwise a net without source has its own pen.
        /// </summary>
        private Pen netSegmentPen(ProjectDataSet.ActiveNetSegmentRow row)
        {
            if (DebugActive && _ProjectDebug != null && row.HAS_SOURCE)
            {
                bool? value = _ProjectDebug.GetBoolResourceByIndex(row.NET);
                return value == null ? PenDebugDefault : (value.Value ? PenDebugOn : PenDebugOff);
            }
            return row.HAS_SOURCE ? PenDefault : PenNoSource;
        }

        private static Point cellCenter(GridPoint gridPoint, Size field)
        {
            Point point = GraphicTools.GetPixelPosition(gridPoint, field);
            return new Point(point.X + field.Width / 2, point.Y + field.Height / 2);
        }

        /// <summary>
        /// Texts start a quarter field right of their cell; right aligned ones, whose origin is
        /// their right end, a quarter field left of it.
        /// </summary>
        private static Point textOrigin(GridPoint gridPoint, FormattedText text, Size field)
        {
            double sideIgnore = field.Width / 4;
            if (text.TextAlignment == TextAlignment.Right)
            {
                sideIgnore = sideIgnore - field.Width / 2;
            }
            Point point = GraphicTools.GetPixelPosition(gridPoint, field);
            point.X = point.X + sideIgnore;
            return point;
        }
        #endregion

        #region Print

        /// <summary>
        /// One bitmap per page of the current page format, row by row, each under a header of the
        /// configured height.
        /// </summary>
        public virtual RenderTargetBitmap[] PrintAllPages()
        {
            int pageRows;
            int pageColumns;
            printCalculatePages(out pageRows, out pageColumns);

            List<RenderTargetBitmap> pages = new List<RenderTargetBitmap>();
            double headerHeight = workspaceValue(kID.ApplicationConfigSettingsKeys.Workspace.PrintHeaderHeight) * _FieldSize.Height;
            string hash = BitConverter.ToString(new SHA1Managed().ComputeHash(GetDataSetAsByteArray(false)));
            int pixelWidth = (int)Math.Ceiling(CurrentPageWidthGrids * _FieldSize.Width);
            int pixelHeight = (int)Math.Ceiling(CurrentPageHeightGrids * _FieldSize.Height + headerHeight);
            for (int row = 0; row < pageRows; row++)
            {
                for (int column = 0; column < pageColumns; column++)
                {
                    DrawingVisual visual = new DrawingVisual();
                    using (DrawingContext drawingContext = visual.RenderOpen())
                    {
                        PrintDrawingContext print = new PrintDrawingContext(drawingContext);
                        drawingContext.DrawRectangle(Brushes.White, null, new Rect(0, 0, pixelWidth, pixelHeight));
                        printHeader(print, headerHeight, printHeaderTexts(hash, row * pageColumns + column + 1, pageRows * pageColumns));
                        drawingContext.PushTransform(new TranslateTransform(0, headerHeight));
                        printBackground(print, row, column);
                        printActiveNetSegments(print, column, row);
                        printActiveNetSegmentCrossingPoints(print, row, column);
                        printActivePorts(print, row, column);
                        printActiveConnectors(print, row, column);
                        printActiveTexts(print, row, column);
                        drawingContext.Pop();
                        print.DisposeCore();
                    }
                    RenderTargetBitmap page = new RenderTargetBitmap(pixelWidth, pixelHeight, 96, 96, PixelFormats.Pbgra32);
                    page.Render(visual);
                    pages.Add(page);
                }
            }
            return pages.ToArray();
        }

        /// <summary>
        /// The header lines that kID.PrintHeader keys: the project name, the hash of the project
        /// data, the page's number among all pages, the print date and the time of the last change.
        /// </summary>
        private string[] printHeaderTexts(string hash, int page, int pages)
        {
            return new string[]
            {
                Messages.Global.Get(kID.PrintHeader.ProjectName) + ": " + Name,
                Messages.Global.Get(kID.PrintHeader.ProjectHash) + ": " + hash,
                Messages.Global.Get(kID.PrintHeader.PageNumbers) + ": " + page + " / " + pages,
                Messages.Global.Get(kID.PrintHeader.PrintDate) + ": " + DateTime.Now,
                Messages.Global.Get(kID.PrintHeader.ModifyDate) + ": " + _ModifyDate
            };
        }

        /// <summary>
        /// The header lines one below the other, each in an equal share of the header's height.
        /// </summary>
        private void printHeader(IPrintDrawingContext print, double height, string[] lines)
        {
            double lineHeight = height / lines.Length;
            for (int i = 0; i < lines.Length; i++)
            {
                print.DrawText(new FormattedText(lines[i], CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), lineHeight * 0.8, Brushes.Black),
                    new Point(_FieldSize.Width / 4, i * lineHeight));
            }
        }

        /// <summary>
        /// Marks the page edges that border another page of the project: a short line every
        /// PageMarkerDistanceGrids grids from the edge inward, labelled with its grid number, so
        /// that the printed pages can be laid together.
        /// </summary>
        private void printBackground(IPrintDrawingContext print, int pagesRow, int pagesColumn)
        {
            int pageRows;
            int pageColumns;
            printCalculatePages(out pageRows, out pageColumns);

            double width = CurrentPageWidthGrids * _FieldSize.Width;
            double height = CurrentPageHeightGrids * _FieldSize.Height;
            double distance = PageMarkerDistanceGrids * _FieldSize.Width;
            Pen pen = new Pen(new SolidColorBrush(Color.FromArgb(255, 192, 192, 192)), 2);

            bool top = pagesRow > 0;
            bool bottom = pagesRow < pageRows - 1;
            bool left = pagesColumn > 0;
            bool right = pagesColumn < pageColumns - 1;

            for (double x = distance; x < width; x += distance)
            {
                int gridX = pagesColumn * CurrentPageWidthGrids + (int)Math.Round(x / _FieldSize.Width);
                if (top)
                {
                    printPageMarker(print, pen, new Point(x, 0), new Point(x, PageMarkerLength), gridX);
                }
                if (bottom)
                {
                    printPageMarker(print, pen, new Point(x, height), new Point(x, height - PageMarkerLength), gridX);
                }
            }
            for (double y = distance; y < height; y += distance)
            {
                int gridY = pagesRow * CurrentPageHeightGrids + (int)Math.Round(y / _FieldSize.Height);
                if (left)
                {
                    printPageMarker(print, pen, new Point(0, y), new Point(PageMarkerLength, y), gridY);
                }
                if (right)
                {
                    printPageMarker(print, pen, new Point(width, y), new Point(width - PageMarkerLength, y), gridY);
                }
            }
        }

        private void printPageMarker(IPrintDrawingContext print, Pen pen, Point edge, Point inner, int gridNumber)
        {
            print.DrawLine(pen, edge, inner);
            FormattedText label = new FormattedText(gridNumber.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                new Typeface("Arial"), _FieldSize.Height, pen.Brush);
            print.DrawText(label, inner);
        }

        /// <summary>
        /// Draws the ports lying on the page; grids count from 1, so grid x of page column c is
        /// drawn at (x - c * page width - 1) fields.
        /// </summary>
        private void printActivePorts(IPrintDrawingContext print, int pagesRow, int pagesColumn)
        {
            ProjectGet.GetLock(_pProjectDataSet.ActivePorts);
            try
            {
                foreach (ProjectDataSet.ActivePortsRow row in _pProjectDataSet.ActivePorts)
                {
                    printImage(print, row.IMAGE_ROW as ImageSource, row.X, row.Y, row.WIDTH, row.HEIGHT, pagesRow, pagesColumn);
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_pProjectDataSet.ActivePorts);
            }
        }

        private void printActiveConnectors(IPrintDrawingContext print, int pagesRow, int pagesColumn)
        {
            ProjectGet.GetLock(_pProjectDataSet.ActiveConnectors);
            try
            {
                foreach (ProjectDataSet.ActiveConnectorsRow row in _pProjectDataSet.ActiveConnectors)
                {
                    printImage(print, row.IMAGE_ROW as ImageSource, row.X, row.Y, row.WIDTH, row.HEIGHT, pagesRow, pagesColumn);
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_pProjectDataSet.ActiveConnectors);
            }
        }

        private void printImage(IPrintDrawingContext print, ImageSource image, int x, int y, int width, int height, int pagesRow, int pagesColumn)
        {
            int pageX = x - pagesColumn * CurrentPageWidthGrids;
            int pageY = y - pagesRow * CurrentPageHeightGrids;
            if (image == null || pageX < 1 || pageX > CurrentPageWidthGrids || pageY < 1 || pageY > CurrentPageHeightGrids)
            {
                return;
            }
            print.DrawImage(image, new Rect((pageX - 1) * _FieldSize.Width, (pageY - 1) * _FieldSize.Height, width * _FieldSize.Width, height * _FieldSize.Height));
        }

        /// <summary>
        /// Draws the part of each net segment that lies on the page. A segment cut by the page
        /// edge runs on to the edge (half a field further than to the cell centre).
        /// </summary>
        private void printActiveNetSegments(IPrintDrawingContext print, int pagesColumn, int pagesRow)
        {
            Pen pen = _Layout.PenWithRatio(BaseLayout.PenWithRatioStatus.Standard, _FieldSize.Height);
            int pageLeft = pagesColumn * CurrentPageWidthGrids;
            int pageTop = pagesRow * CurrentPageHeightGrids;
            Rect page = new Rect(pageLeft, pageTop, CurrentPageWidthGrids, CurrentPageHeightGrids);

            ProjectGet.GetLock(_pProjectDataSet.ActiveNetSegment);
            try
            {
                foreach (ProjectDataSet.ActiveNetSegmentRow row in _pProjectDataSet.ActiveNetSegment)
                {
                    Rect segment = new Rect(new Point(row.X, row.Y), new Point(row.X + row.WIDTH, row.Y + row.HEIGHT));
                    if (!page.IntersectsWith(segment))
                    {
                        continue;
                    }
                    Rect onPage = segment;
                    onPage.Intersect(page);

                    int x = (int)onPage.X - pageLeft;
                    int y = (int)onPage.Y - pageTop;
                    int endX = x <= 0 ? (int)onPage.Width : (int)onPage.Width + x;
                    int endY = y <= 0 ? (int)onPage.Height : (int)onPage.Height + y;
                    x = Math.Max(x, 1);
                    y = Math.Max(y, 1);

                    Point start = cellCenter(new GridPoint(x, y), _FieldSize);
                    Point end = cellCenter(new GridPoint(endX, endY), _FieldSize);
                    if (!onPage.Equals(segment))
                    {
                        if (row.WIDTH != 0)
                        {
                            if (segment.Left < onPage.Left) start.X -= _FieldSize.Width / 2;
                            if (segment.Right > onPage.Right) end.X += _FieldSize.Width / 2;
                        }
                        else
                        {
                            if (segment.Top < onPage.Top) start.Y -= _FieldSize.Width / 2;
                            if (segment.Bottom > onPage.Bottom) end.Y += _FieldSize.Width / 2;
                        }
                    }
                    print.DrawLine(pen, start, end);
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_pProjectDataSet.ActiveNetSegment);
            }
        }

        /// <summary>
        /// Draws the shown texts whose cell lies on the page.
        /// </summary>
        private void printActiveTexts(IPrintDrawingContext print, int pagesRow, int pagesColumn)
        {
            ProjectGet.GetLock(_pProjectDataSet.ActiveTexts);
            try
            {
                foreach (ProjectDataSet.ActiveTextsRow row in _pProjectDataSet.ActiveTexts)
                {
                    FormattedText text = row.FORMATTED_TEXT;
                    if (!row.SHOW_TRIGGER || text == null
                        || (row.X - 1) / CurrentPageWidthGrids != pagesColumn || (row.Y - 1) / CurrentPageHeightGrids != pagesRow)
                    {
                        continue;
                    }
                    GridPoint onPage = new GridPoint(row.X - pagesColumn * CurrentPageWidthGrids, row.Y - pagesRow * CurrentPageHeightGrids);
                    print.DrawText(text, textOrigin(onPage, text, _FieldSize));
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_pProjectDataSet.ActiveTexts);
            }
        }
        #endregion
    }
}
