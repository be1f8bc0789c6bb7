/*
 * Builds the WPF FormattedText for active text rows and resolves placeholders such as
 * §[Table,Column], $[Table,Column] and &[Name] inside texts. It also keeps per-column reference
 * counts of what those placeholders depend on, places new user texts next to a clicked item, and
 * reacts to router, undo, combination and debug events. Text generation runs through
 * GenerateStandardText or GenerateFormattedText into createText, which pick colour, size ratio and
 * style from this.Layout according to the row's select or highlight status. The router handler
 * runs after each routing pass: it consumes and clears possibleSourceFlagChange, then either
 * starts another pass or ends routing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Media;
using System.Diagnostics;
using System.Globalization;
using Cyvofen.Core;
using System.Data;
using System.Windows;
using System.IO;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Core.Graphic;
using Cyvofen.Fmsc.Projects.Get;
using Cyvofen.Core.Interfaces;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Fmsc.Projects.Data;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Communication;
using System.Windows.Controls;
using Cyvofen.Fmsc.Projects.Data.Items.IndependentItems;
using System.Collections.Concurrent;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.Fmsc.Projects
{
    /// <summary>
    /// Abstraktes MELVOZA-Projekt mit nach außen bereit gestellten Methoden für eine Anwendung
    /// </summary>
    public abstract partial class Project : iProject
    {
        /// <summary>
        /// Set only by handler_ProjectDebugModeChanged, which triggers a repaint right after each
        /// change so drawing code sees the new value.
        /// </summary>
        public bool DebugActive{ get; private set; }

        /// <summary>
        /// Regenerates FORMATTED_TEXT for every row of the active texts table, keeping each row's
        /// current alignment. Each row therefore needs an existing FORMATTED_TEXT before this runs.
        /// </summary>
        private void generateAllActiveTexts()
        {
            // The whole loop runs under the ProjectGet lock on the table, and the finally block
            // releases it even when text generation throws.
            ProjectGet.GetLock(_pProjectDataSet.ActiveTexts);
            try
            {
                foreach (ProjectDataSet.ActiveTextsRow at in _pProjectDataSet.ActiveTexts)
                {
                    Status status = new Status(at);
                    // Alignment is read from the previously generated text because the row keeps
                    // no separate alignment column here.
                    TextAlignment textAlignment = at.FORMATTED_TEXT.TextAlignment;

                    // Rows without an ID are free user texts and take the row's own LAYOUT. Rows
                    // with an ID take colour, ratio and style ids from the library base object
                    // registered under that ID.
                    if (String.IsNullOrEmpty(at.ID))
                    {
                        at.FORMATTED_TEXT = GenerateStandardText(at.TEXT, status, at.LAYOUT, textAlignment);
                        continue;
                    }

                    iBaseText baseText = BaseObjectProvider.Find(at.ID) as iBaseText;
                    FormattedText ft = GenerateFormattedText(at.TEXT,
                                                             status,
                                                             baseText,
                                                             textAlignment);
                    at.FORMATTED_TEXT = ft;
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_pProjectDataSet.ActiveTexts);
            }
        }

        /*
         * 
         *   Textersetzungen & Auflösungen
         * 
         */

        public string RenderString(string text, iDataItem dataItem)
        {
            // Rows.Find looks the row up by the table's primary key using the item's index. A
            // missing row yields null, which renderString then receives as its row.
            DataRow dataRow = this._pProjectDataSet.Tables[dataItem.TableName].Rows.Find(dataItem.Index);
            return renderString(text, dataRow);
        }

        /// <summary>
        /// Replaces every recognised placeholder in text with data from the data set. The pattern
        /// is a control sign ($, &amp; or §), '[', one name, an optional comma, a second name and
        /// ']'. Matches are collected once from the original text, and each one then rewrites the
        /// running text. Text without any match is returned unchanged.
        /// </summary>
        private string renderString(string text, DataRow datarow)
        {
            ProjectDataSet.ActiveTextsRow actualRow = datarow as ProjectDataSet.ActiveTextsRow;
            string result = text;
            // With a comma, group 3 and group 4 are the two names. Without one, the greedy group 3
            // leaves only the last character for group 4: "&[Label]" gives part_1 "Labe" and
            // part_2 "l". That is why the & branch joins the two parts again.
            MatchCollection matches = Regex.Matches(text, @"([\u0024\u0026\u00A7])(\u005B)([\w\.]{1,})[,]{0,1}([\w\.]{1,})(\u005D)");

            if (matches.Count > 0)
            {
                foreach (Match m in matches)
                {
                    string control = m.Groups[1].Value;
                    string part_1 = m.Groups[3].Value;
                    string part_2 = m.Groups[4].Value;
                    // § reads the named column from the first row of the named table, so it
                    // targets single-row tables. Unlike the other branches, lookup failures here
                    // are not caught and reach the caller.
                    if (control == @"§")
                    {
                        string dataString = this._pProjectDataSet.Tables[part_1].Rows[0][part_2].ToString();
                        // The replacement pattern is built from the captured names, so
                        // Regex.Replace substitutes every occurrence of this placeholder at once.
                        // A later duplicate match then finds nothing left to replace.
                        string controlString = @"([\u00A7])(\u005B)(" + part_1 + "{1,})[,](" + part_2 + "{1,})(])";
                        string outputString = Regex.Replace(text, controlString, dataString);
                        text = outputString;
                    }
                    else if (control == @"$")
                    {
                        /* Datatable */
                        string dataString = "";

                        try
                        {
                            // findBindedIndex resolves the row of table part_1 that belongs to the
                            // given row. When it returns null or the lookup throws, the
                            // placeholder is replaced with an empty string.
                            DataRow foundedDataRow = findBindedIndex(part_1, datarow);
                            if (foundedDataRow != null)
                                dataString = foundedDataRow[part_2].ToString();
                        }
                        catch (Exception e)
                        {
                            Trace.WriteLine(@"ProjektTextRenderer.worker_thread_proc.renderString: Fehler bei zugriff auf Tabelle [" + part_1 + "][" + part_2 + "] " + e.Message);
                        }

                        string controlString = @"([\$])(\u005B)(" + part_1 + "{1,})[,](" + part_2 + "{1,})(])";
                        string outputString = Regex.Replace(text, controlString, dataString);
                        text = outputString;

                    }
                    else if (control == @"&")
                    {
                        // & placeholders are resolved only when the row is an active text row. For
                        // any other row they stay in the text untouched.
                        if (actualRow != null)
                        {
                            string dataString = "";
                            try
                            {
                                // Linear scan of the bound table for the row whose index column
                                // equals BIND_INDEX. The column read is the rejoined name, so
                                // "&[Label]" reads column "Label".
                                foreach (DataRow anr in this._pProjectDataSet.Tables[actualRow.BIND_TABLE_NAME].Rows)
                                {
                                    if ((int)anr[ProjectGet.kColumnName_Index] == actualRow.BIND_INDEX)
                                    {
                                        dataString = anr[part_1 + part_2].ToString();
                                        break;
                                    }
                                }

                            }
                            catch (Exception e)
                            {
                                Trace.WriteLine(@"ProjektTextRenderer.worker_thread_proc.renderString: Fehler bei zugriff auf Tabelle [" + part_1 + "][" + part_2 + "] " + e.Message);
                            }

                            // No comma is allowed in this pattern, which matches the & form
                            // written as one name.
                            string controlString = @"([\&])(\u005B)(" + part_1 + part_2 + ")(])";
                            string outputString = Regex.Replace(text, controlString, dataString);
                            text = outputString;
                        }
                    }
                }
                result = text;
            }
            return result;
        }


       

        /// <summary>
        /// Registers, in targets, each table column that a placeholder in TEXT_ORIGINAL depends on,
        /// using HitCount as a reference count. Example: two texts both containing $[Nets,NAME]
        /// leave one target Nets/NAME with HitCount 2. Returns true when at least one placeholder
        /// was counted, meaning the text needs rerendering when that data changes. Rows without a
        /// TEXT_ORIGINAL column add nothing and return false.
        /// </summary>
        protected bool isTextPlaceholderTriggerAdded(DataRow datarow, List<TextPlaceholderTarget> targets)
        {
            bool toRerender = false;
            ProjectDataSet.ActiveTextsRow actText = datarow as ProjectDataSet.ActiveTextsRow;
            if (datarow.Table.Columns.Contains(ActiveText.ColumnName_TEXT_ORIGINAL))
            {
                string itemtext = (string)datarow[ActiveText.ColumnName_TEXT_ORIGINAL];
                MatchCollection matches = Regex.Matches(itemtext, @"([\u0024\u0026\u00A7])(\u005B)([\w\.]{1,})[,]{0,1}([\w\.]{1,})(\u005D)");
                foreach (Match m in matches)
                {
                    string control = m.Groups[1].Value;
                    string tabellenname = m.Groups[3].Value;
                    string spaltenname = m.Groups[4].Value;
                    {
                        if (control == @"&")
                        {
                            if (actText != null)
                            {
                                // For & the dependency is the row's bound table, not the name in
                                // the text, and the column is the rejoined name, matching how
                                // renderString reads it.
                                TextPlaceholderTarget found = targets.Find(tar => tar.TargetTable == actText.BIND_TABLE_NAME && tar.TargetColumn == (tabellenname + spaltenname));
                                if (found != null)
                                {
                                    found.HitCount++;
                                }
                                else
                                {
                                    targets.Add(new TextPlaceholderTarget()
                                    {
                                        TargetTable = actText.BIND_TABLE_NAME,
                                        TargetColumn = tabellenname + spaltenname,
                                        HitCount = 1
                                    });
                                }
                                toRerender = true;
                            }
                        }
                        else if (control == @"§" || control == @"$")
                        {
                            // § and $ name their table and column directly. A duplicate
                            // table/column pair only raises the count of the existing target.
                            TextPlaceholderTarget found = targets.Find(tar => tar.TargetTable == tabellenname && tar.TargetColumn == (spaltenname));
                            if (found != null)
                            {
                                found.HitCount++;
                            }
                            else
                            {
                                targets.Add(new TextPlaceholderTarget()
                                {
                                    TargetTable = tabellenname,
                                    TargetColumn = spaltenname,
                                    HitCount = 1
                                });
                            }
                            toRerender = true;
                        }
                    }
                }

            }
            return toRerender;
        }

        /// <summary>
        /// Counterpart of isTextPlaceholderTriggerAdded for the same row. Each placeholder lowers
        /// its target's HitCount, and the target is removed once its last reference is gone (count
        /// 1 goes to removal, not 0). Placeholders with no registered target are ignored and do not
        /// set the result.
        /// </summary>
        protected bool isTextPlaceholderTriggerRemoved(DataRow datarow, List<TextPlaceholderTarget> targets)
        {
            bool toRerender = false;
            ProjectDataSet.ActiveTextsRow actText = datarow as ProjectDataSet.ActiveTextsRow;
            if (datarow.Table.Columns.Contains(ActiveText.ColumnName_TEXT_ORIGINAL))
            {
                string itemtext = (string)datarow[ActiveText.ColumnName_TEXT_ORIGINAL];
                MatchCollection matches = Regex.Matches(itemtext, @"([\u0024\u0026\u00A7])(\u005B)([\w\.]{1,})[,]{0,1}([\w\.]{1,})(\u005D)");
                foreach (Match m in matches)
                {
                    string control = m.Groups[1].Value;
                    string tabellenname = m.Groups[3].Value;
                    string spaltenname = m.Groups[4].Value;
                    {
                        if (control == @"&")
                        {
                            if (actText != null)
                            {
                                TextPlaceholderTarget found = targets.Find(tar => tar.TargetTable == actText.BIND_TABLE_NAME && tar.TargetColumn == (tabellenname + spaltenname));
                                if (found != null)
                                {
                                    // Example: a count of 2 becomes 1, and a following call on a
                                    // text with the same placeholder removes the target from the
                                    // list.
                                    if (found.HitCount > 1)
                                        found.HitCount--;
                                    else
                                        targets.Remove(found);
                                    toRerender = true;
                                }
                            }
                        }
                        else if (control == @"§" || control == @"$")
                        {
                            TextPlaceholderTarget found = targets.Find(tar => tar.TargetTable == tabellenname && tar.TargetColumn == (spaltenname));
                            if (found != null)
                            {
                                if (found.HitCount > 1)
                                    found.HitCount--;
                                else
                                    targets.Remove(found);
                                toRerender = true;
                            }
                        }
                    }
                }

            }
            return toRerender;
        }



        /// <summary>
        /// Evaluates the first visibility trigger found in text, of the form an optional '!', then
        /// one of ?, % or #, then '[' name, name ']'. The result starts at true, so text without a
        /// trigger, or with %, yields true unless negated.
        /// </summary>
        private bool getTriggerFromString(string text, ProjectDataSet.ActiveTextsRow actualRow)
        {
            bool result = true;
            Match m = Regex.Match(text,
                                      @"([\!]{0,1})([\?\%\#]{1})(\u005B)([\w\.]{1,})[,]{0,1}([\w\.]{1,})(\u005D)");
            string shouldBevalue = m.Groups[1].Value;
            string controlString = m.Groups[2].Value;
            string tablenameString = m.Groups[4].Value;
            string columnNameString = m.Groups[5].Value;

            // '#' is true when the status string of the bound row equals the second name. Example:
            // "#[x,Error]" is false unless the bound row's status reads "Error". The first name is
            // used only in the trace message. If no bound row matches, or the lookup throws, the
            // result stays true.
            if (controlString == @"#")
            {
                try
                {
                    foreach (DataRow dr in this._pProjectDataSet.Tables[actualRow.BIND_TABLE_NAME].Rows)
                    {
                        if ((int)dr["INDEX"] == actualRow.BIND_INDEX)
                        {
                            Status state = new Status(dr);
                            if (state.GetActualStatusString() == columnNameString)
                            {
                                break;
                            }
                            else
                            {
                                result = false;
                                break;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Trace.WriteLine(@"ProjektTextRenderer.worker_thread_proc.getTriggerFromString: Fehler bei zugriff auf Tabelle [" + tablenameString + "] mit Zustand [" + columnNameString + "] " + e.Message);
                }
            }
            else if (controlString == @"?")
            {
                bool resultLocal = false;
                // ShowConnectionLines is served from the ShowConnections property rather than a
                // table. Every other '?' trigger casts the named column of the table's first row
                // to bool and throws if that value is not a bool.
                if (tablenameString == @"Settings" && columnNameString == @"ShowConnectionLines")
                    resultLocal = ShowConnections;
                else
                    resultLocal = (bool)this._pProjectDataSet.Tables[tablenameString].Rows[0][columnNameString];
                result = resultLocal;
            }

            // A leading '!' inverts whatever the branches produced, including the default true. So
            // "!?[Settings,ShowConnectionLines]" is true when connections are hidden.
            if (shouldBevalue == @"!")
            {
                result = !result;
            }
            return result;
        }



        /// <summary>
        /// Creates an active text next to the clicked item and binds it to that item by table name
        /// and index, or at the last mouse click grid position with no binding when no item is
        /// given. Update(newText, true) then stores the text in the project. offsetY shifts every
        /// item-relative position vertically. The readOnly argument is not read here.
        /// </summary>
        public void CreateUserText(string textToRepresent, iDataItem clickedObjectItem, int offsetY, bool fixPosition, bool readOnly)
        {
            GridPoint pos = new GridPoint();
            int bindedIndex = 0;
            string bindedTableName = "";
            bool bindTogether = false;
            TextAlignment textAlignment = TextAlignment.Left;

            if (clickedObjectItem != null)
            {
                bindedIndex = clickedObjectItem.Index;
                bindedTableName = clickedObjectItem.TableName;
                bindTogether = true;

                if (clickedObjectItem is IActiveNetSegment)
                {
                    IActiveNetSegment ans = (IActiveNetSegment)clickedObjectItem;
                    // A segment with negative width extends to the left, so X + Width is its
                    // leftmost end. Example: X 10 and Width -4 place the text at X 6.
                    if (ans.Width > 0)
                        pos.X = ans.Position.X;
                    else
                        pos.X = ans.Position.X + ans.Width;
                    pos.Y = ans.Position.Y + 2 + offsetY;
                }
                else if (clickedObjectItem is iActiveConnector)
                {
                    iActiveConnector ac = (iActiveConnector)clickedObjectItem;
                    // A source connector gets left-aligned text at its own X. A sink gets
                    // right-aligned text at X + 1, so that text ends at the connector. Either way
                    // the text sits 2 grid rows above the connector. Other directions keep the
                    // default position (0,0) and left alignment.
                    if (ac.Data_Direction == BaseConnectorDataDirection.Quelle)
                    {
                        pos.X = ((SizeItem)clickedObjectItem).Position.X;
                        pos.Y = ((SizeItem)clickedObjectItem).Position.Y - 2 + offsetY;
                        textAlignment = TextAlignment.Left;
                    }
                    else if (ac.Data_Direction == BaseConnectorDataDirection.Senke)
                    {
                        pos.X = ((SizeItem)clickedObjectItem).Position.X + 1;
                        pos.Y = ((SizeItem)clickedObjectItem).Position.Y - 2 + offsetY;
                        textAlignment = TextAlignment.Right;
                    }
                }
                else if (clickedObjectItem is iActivePort)
                {
                    iActivePort ap = clickedObjectItem as iActivePort;
                    // A one-row port or a port without connectors takes the text below its bounds.
                    // Otherwise the text goes to the right of the port, one row into its bounds.
                    if (ap.Bounds_Height == 1 || ap.ActiveConnectors.Count == 0)
                    {
                        pos.X = ap.Position.X;
                        pos.Y = ap.Y + ap.Bounds_Y + ap.Bounds_Height + offsetY;
                    }
                    else
                    {
                        pos.X = ap.Position.X + ap.Width;
                        pos.Y = ap.Y + ap.Bounds_Y + 1 + offsetY;
                        foreach (var io in ap.ActiveConnectors)
                        {
                            if (io.Data_Direction == BaseConnectorDataDirection.Quelle)
                            {
                                // The text is pushed 2 rows below a source connector lying lower
                                // than the current position. Example: start Y 5 with source
                                // connectors at Y 4 and Y 8 ends at Y 10.
                                if (pos.Y < io.Position.Y)
                                    pos.Y = io.Position.Y + 2;
                            }
                        }

                    }


                }
                else
                {
                    // Any other clicked item must be a SizeItem, since the cast throws otherwise.
                    // The text is placed directly below it.
                    pos.X = ((SizeItem)clickedObjectItem).Position.X;
                    pos.Y = ((SizeItem)clickedObjectItem).Position.Y + ((SizeItem)clickedObjectItem).Height + offsetY;
                }
            }
            else
            {
                pos.X = _MouseClickGridPosition.X;
                pos.Y = _MouseClickGridPosition.Y;
                textAlignment = TextAlignment.Left;
            }


            ActiveText newText = new ActiveText(textAlignment);
            newText.X = pos.X;
            newText.Y = pos.Y;
            if (bindTogether)
            {
                newText.BindIndex = bindedIndex;
                newText.BindTableName = bindedTableName;
            }
            newText.FixPosition = fixPosition;
            newText.Layout = "Cyvofen_Id_Layout_ActiveText";
            newText.Text_Original = textToRepresent;
            newText.Text = textToRepresent;
            // Text_Original keeps the raw text with placeholders, which the trigger bookkeeping
            // reads, while Text holds what is shown.
            Update(newText, true);
        }


        /// <summary>
        /// Builds text with the "Standard" entry of the given layout. The select colours take
        /// precedence over highlight when both flags are set. The style is upper-cased with the
        /// invariant culture because createText compares it against fixed upper-case names.
        /// </summary>
        public virtual FormattedText GenerateStandardText(string text,
                                                        iStatus status,
                                                        string layout,
                                                        TextAlignment textAlignment)
        {
            Stopwatch s = new Stopwatch();
            s.Start();
            Color color;
            double ratio;
            string styleString;

            if (status.Status_Select)
            {
                color = this.Layout.GetColor(layout, "Standard", "Select");
                ratio = this.Layout.GetRatio(layout, "Standard", "Select");
                styleString = this.Layout.GetStyle(layout, "Standard", "Select").ToUpper(CultureInfo.InvariantCulture);
            }
            else if (status.Status_Highlight)
            {
                color = this.Layout.GetColor(layout, "Standard", "Highlight");
                ratio = this.Layout.GetRatio(layout, "Standard", "Highlight");
                styleString = this.Layout.GetStyle(layout, "Standard", "Highlight").ToUpper(CultureInfo.InvariantCulture);
            }
            else
            {
                color = this.Layout.GetColor(layout, "Standard");
                ratio = this.Layout.GetRatio(layout, "Standard");
                styleString = this.Layout.GetStyle(layout, "Standard").ToUpper(CultureInfo.InvariantCulture);
            }
            FormattedText result = createText(text, color, ratio, styleString, textAlignment);
            s.Stop();
            return result;
        }

        /// <summary>
        /// Same selection logic as GenerateStandardText, but the colour, ratio and style ids come
        /// from the base text's own layout. The ids are trimmed so stray whitespace in the stored
        /// ids does not break the layout lookup.
        /// </summary>
        public virtual FormattedText GenerateFormattedText(string text,
                                                        iStatus status,
                                                        iBaseText bText,
                                                        TextAlignment textAlignment)
        {
            Color color;
            double ratio;
            string styleString;

            if (status.Status_Select)
            {
                color = this.Layout.GetColor(bText.Layout, bText.ColorId.Trim(), "Select");
                ratio = this.Layout.GetRatio(bText.Layout, bText.RatioId.Trim(), "Select");
                styleString = this.Layout.GetStyle(bText.Layout, bText.StyleId.Trim(), "Select").ToUpper(CultureInfo.InvariantCulture);
            }
            else if (status.Status_Highlight)
            {
                color = this.Layout.GetColor(bText.Layout, bText.ColorId.Trim(), "Highlight");
                ratio = this.Layout.GetRatio(bText.Layout, bText.RatioId.Trim(), "Highlight");
                styleString = this.Layout.GetStyle(bText.Layout, bText.StyleId.Trim(), "Highlight").ToUpper(CultureInfo.InvariantCulture);
            }
            else
            {
                color = this.Layout.GetColor(bText.Layout, bText.ColorId.Trim());
                ratio = this.Layout.GetRatio(bText.Layout, bText.RatioId.Trim());
                styleString = this.Layout.GetStyle(bText.Layout, bText.StyleId.Trim()).ToUpper(CultureInfo.InvariantCulture);
            }

            FormattedText result = createText(text, color, ratio, styleString, textAlignment);
            return result;
        }

        /// <summary>
        /// Converts layout values into a FormattedText whose size scales with the grid field
        /// height. Example: ratio 0.8 and field height 10 give font size 8 and line height
        /// ceil(0.8) * 10 = 10. Ratio 1.5 gives size 15 and line height 20, so lines always snap to
        /// whole grid rows.
        /// </summary>
        private FormattedText createText(string text, Color color, double ratio, string styleString, TextAlignment textAlignment)
        {
            SolidColorBrush scb = new SolidColorBrush(color);
            // Freezing makes the brush immutable in WPF, which lets the FormattedText be used from
            // threads other than the one that created the brush.
            scb.Freeze();
            double textSize = Convert.ToDouble((float)ratio * (float)this._FieldSize.Height);
            FontFamily fontFamily = new FontFamily(@"Arial");
            FontStyle fontStyle;
            FontWeight fontWeight;
            // Only ITALIC, BOLD and REGULAR are accepted. Any other style, including an empty one,
            // throws InvalidDataException, so every layout style must be one of these three.
            if (styleString == @"ITALIC")
            {
                fontStyle = FontStyles.Italic;
                fontWeight = FontWeights.Normal;
            }
            else if (styleString == @"BOLD")
            {
                fontStyle = FontStyles.Normal;
                fontWeight = FontWeights.Bold;
            }
            else if (styleString == @"REGULAR")
            {
                fontStyle = FontStyles.Normal;
                fontWeight = FontWeights.Normal;
            }
            else
                throw new InvalidDataException("Cyvofen Fontstyle: " + styleString + " not found");

            FontStretch fontStretch = FontStretches.Normal;
            NumberSubstitution ns = new NumberSubstitution();
            TextFormattingMode textFormattingMode = TextFormattingMode.Display;

            FormattedText result = new FormattedText(text,
                                                           System.Globalization.CultureInfo.InstalledUICulture,
                                                           FlowDirection.LeftToRight,
                                                           new Typeface(
                                                           fontFamily,
                                                           fontStyle,
                                                           fontWeight,
                                                           fontStretch
                                                           ),
                                                    textSize,
                                                    scb,
                                                    ns,
                                                    textFormattingMode)
                                                    {
                                                        TextAlignment = textAlignment,
                                                        LineHeight = Math.Ceiling(ratio) * this._FieldSize.Height
                                                    };
            return result;
        }




        /// <summary>
        /// Rebuilds a row's layout, alignment and FORMATTED_TEXT after loading. Rows with an ID
        /// must have a base text, otherwise NotImplementedException is thrown. Rows without one get
        /// default values.
        /// </summary>
        private void recoverTextRow(ProjectDataSet.ActiveTextsRow at, iBaseText baseText)
        {
            TextAlignment textAlignment = TextAlignment.Left;


            Status status = new Status(at);

            if (at.ID != "") // Kommt aus den Library-Objekten
            {
                if (baseText != null)
                {
                    // The library show trigger is copied into SHOW_TRIGGER_ORIGINAL on every
                    // recovery, so the base object's current trigger takes effect.
                    at.SHOW_TRIGGER_ORIGINAL = baseText.ShowTrigger;

                    bool flagchange = false;
                    if (at.BIND_TABLE_NAME == ActiveConnector.Table_Name)
                    {
                        iActiveConnector bindedConnector = Get.ActiveConnector.ByIndex(at.BIND_INDEX);
                        // For a flag connector the alignment follows which side of its port it
                        // lies on. A connector left of the port gets right-aligned text anchored
                        // at the connector. Otherwise the text is left-aligned one cell to the
                        // right.
                        if (bindedConnector.IsFlag)
                        {
                            flagchange = true;
                            iActiveConnector ac = Get.ActiveConnector.ByIndex(at.BIND_INDEX);
                            iActivePort ao = Get.ActivePort.ByIndex(ac.BindIndex);
                            if (ac.X < ao.X)
                            {
                                textAlignment = TextAlignment.Right;
                                at.X = ac.X; // eigentlich X -1 für den Text
                            }
                            else
                            {
                                textAlignment = TextAlignment.Left;
                                at.X = ac.X + 1;
                            }

                            at.LAYOUT = baseText.Layout;
                        }
                    }



                    // Non-flag library texts take alignment and layout unchanged from the base
                    // text.
                    if (!flagchange)
                    {
                        textAlignment = baseText.Alignment;
                        at.LAYOUT = baseText.Layout;
                    }
                    FormattedText ft = GenerateFormattedText(at.TEXT, status, baseText, textAlignment);
                    at.FORMATTED_TEXT = ft;
                    return;
                }

                throw new NotImplementedException("Text mit Id ohne BaseObject, Index: " + at.INDEX + " Id: " + at.ID);
            }


            // Free texts fall back to the standard active text layout and are always shown,
            // because SHOW_TRIGGER is forced to true.
            if (string.IsNullOrEmpty(at.LAYOUT))
                at.LAYOUT = "Cyvofen_Id_Layout_ActiveText";
            at.SHOW_TRIGGER = true;
            // Text bound to a connector is aligned by the connector's direction: left for a
            // source, right otherwise. If the connector lookup returns null, the alignment stays
            // left.
            if (at.BIND_TABLE_NAME == ActiveConnector.Table_Name)
            {
                iActiveConnector ac = Get.ActiveConnector.ByIndex(at.BIND_INDEX);
                if (ac != null) // kann passieren wenn in der M-Port-Library ein Text an einen ActivePort unten angebunden war
                {
                    if (ac.Is_Source)
                        textAlignment = TextAlignment.Left;
                    else
                        textAlignment = TextAlignment.Right;
                }
            }
            FormattedText ft2 = GenerateStandardText(at.TEXT,
                                                     status,
                                                     at.LAYOUT,
                                                     textAlignment);


            at.FORMATTED_TEXT = ft2;
        }





        #region Handler

        /// <summary>
        /// Passes undo and redo availability from the undo handler on to subscribers of this
        /// project.
        /// </summary>
        private void handler_Undo_UndoStatusChanged(object sender, bool undoStatus, bool redoStatus)
        {
            OnEventUndoStatusChanged(sender, undoStatus, redoStatus);
        }

        /// <summary>
        /// Forwards the result data set of a finished index reorganisation of a combination to
        /// reoDataSetWithCombinationResult.
        /// </summary>
        private void handler_NewCombination_IndexReoFinished(object sender, DataSet results)
        {
            reoDataSetWithCombinationResult(sender, results);
        }

        /// <summary>
        /// Applies a changed IO list of a combination project to every passive combination in this
        /// project that carries that project's name. The sender must be an ICombinationProject that
        /// is also a Project, and the array must not be null, or an exception is thrown. An empty
        /// array changes nothing.
        /// </summary>
        public virtual void handler_CombinationProject_CombinationIOListChanged(object sender, iPassiveBaseContent[] passiveCombinationIOs)
        {

            Project combinationOwner = null;
            // Verarbeitung nur für eigenen Kombinationen
            if (sender != null && sender is ICombinationProject)
            {
                combinationOwner = (Project)sender;
            }
            else
                throw new Exception("Darf nicht null sein / muss vom Typ-Project sein / muss eine Combination sein");
            if (passiveCombinationIOs == null)
                throw new Exception("Darf nicht null sein / muss mind. ein Element besitzen");

            if (passiveCombinationIOs.Length == 0)
                return;

            List<IPassiveCombination> targetCombinations = Get.PassiveCombination.ByName(combinationOwner.Name);
            // The foreach casts each IPassiveCombination to PassiveCombination, so any other
            // implementation would throw here.
            foreach (PassiveCombination pac in targetCombinations)
            {
                this.ProcessCombinationIOs(combinationOwner, pac, passiveCombinationIOs);
            }
        }

        /// <summary>
        /// Runs when the router finishes a pass. First it recomputes the source flags of the nets
        /// recorded in possibleSourceFlagChange. Then it decides whether flag connectors still
        /// waiting need another pass. Routing ends only when no further pass was started.
        /// </summary>
        private void handler_Router_AllFinished(object sender, string routerErrorMessage)
        {
            bool routefailed = false;
            foreach (int i in possibleSourceFlagChange)
            {
                List<iActiveConnector> lac = Get.ActiveConnector.WithNet(i);
                Get.ActiveConnector.NetSource(i);
                List<iActiveConnector> lac_needUpdate = new List<iActiveConnector>();
                bool foundastate = false;
                foreach (iActiveConnector ac in lac)
                {
                    if (ac.IsFlag)
                    {
                        lac_needUpdate.Add(ac);

                        //flags immer auf false, falls sich in der Net noch source befindes willkommen
                        ac.SourceFlag = false;
                        if (!foundastate)
                        {
                            List<IActiveNetSegment> segments = Get.ActiveNetSegment.AtGridPoint(ac.Position);


                            if ((segments != null) && (segments.Count > 0))
                            {
                                List<IActiveNetSegment> lanstochange = Get.ActiveNetSegment.OfSubnet(segments[0]);
                                foreach (IActiveNetSegment insideans in lanstochange)
                                {
                                    // Only fixed segments of the flag's subnet are examined. A
                                    // connector is looked for at the segment's start and, failing
                                    // that, at its end point (Position plus Width and Height).
                                    if (insideans.Fix)
                                    {
                                        iActiveConnector insidefoundedconnector = this.Get.ActiveConnector.AtGridPoint(insideans.Position);
                                        if (insidefoundedconnector == null)
                                        {
                                            insidefoundedconnector = this.Get.ActiveConnector.AtGridPoint(new GridPoint(insideans.Position.X + insideans.Width, insideans.Position.Y + insideans.Height));
                                        }
                                        if (insidefoundedconnector != null && insidefoundedconnector.Is_Source)
                                        {
                                            ac.SourceFlag = true;
                                            foundastate = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                Update(lac_needUpdate.ToArray());
            }
            // The set is cleared after processing, so each recorded net is rechecked once per
            // finished pass.
            possibleSourceFlagChange.Clear();
            {
                bool needanotherRouting = false;
                List<iActiveConnector> alldrin = Get.ActiveConnector.AllNeedRouting();
                foreach (iActiveConnector ac in alldrin)
                {
                    // A flag whose passive port already has a routed, connected connector needs no
                    // route of its own, so it is reset and dropped from routing. Otherwise its net
                    // is queued again and another pass follows.
                    if (ac.IsFlag)
                    {
                        List<iActiveConnector> lac = Get.ActiveConnector.WithSamePassivePort(ac);
                        bool needextraRouting = true;
                        foreach (iActiveConnector iac in lac)
                        {
                            if (iac.Connected && !iac.NeedRouting)
                            {
                                needextraRouting = false;
                                ac.NeedRouting = false;
                                ac.Connected = false;
                                ac.SourceFlag = false;
                                Update(ac);

                                break;
                            }
                        }
                        if (needextraRouting)
                        {
                            NewRoute(ac.Net);
                            needanotherRouting = true;
                        }
                    }
                    else
                        routefailed = true;
                }



                // Any non-empty router message also marks a failure. A null message differs from
                // String.Empty, so it counts as a failure too.
                if (routerErrorMessage != String.Empty)
                    routefailed = true; 
                if (!needanotherRouting)
                {
                    this.RouterRunning = false;
                    // On failure the last change is rolled back by an undo request, the queue is
                    // emptied so no queued routes run, and a localised warning is shown.
                    if (routefailed)
                    {
                        this.OnEvent_UndoRequired();
                        this._Router.ClearRouterQueue();
                        MessageBox.Show(
                            Messages.Global.Get("Cyvofen_Id_Gui_Router_Message_RoutingNichtMoeglich"),
                            Messages.Global.Get("Cyvofen_Id_Gui_Router_Message_RoutingNichtMoeglich_Caption"),
                            MessageBoxButton.OK,
                            MessageBoxImage.Warning);

                    }
                }
                else
                {
                    this._Router.StartNextRouter();
                }
            }
        }


        /// <summary>
        /// Stores the new debug state and forces a repaint so the view reflects debug mode at once.
        /// </summary>
        private void handler_ProjectDebugModeChanged(IDebugData debugSource, bool isDebugEnabled)
        {
            this.DebugActive = isDebugEnabled;
            this.OnEventProjectRepaint(this);
        }

        /// <summary>
        /// New debug data only needs a repaint; the state itself is unchanged.
        /// </summary>
        private void handler_ProjectDebugNewDebugData()
        {
            this.OnEventProjectRepaint(this);
        }
        #endregion

        /// <summary>
        /// CancelSelectionsWithoutUpdate fills the list with the items whose selection it cleared.
        /// They are written back in one Update call, which is skipped when nothing was selected.
        /// </summary>
        public void CancelSelectionsWithUpdate()
        {
            List<iDataItem> items = new List<iDataItem>();
            this.CancelSelectionsWithoutUpdate(items);

            if (items.Count != 0)
                this.Update(items.ToArray());
        }


    }
}
