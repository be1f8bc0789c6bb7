/*
 * Turns a project's memory and timer resources into live debug displays. Start walks every
 * resource and fills a ProjectDebugDataSet with Boolean flags, raw memory and timer values, and
 * label rows; each label row keeps a grid position, a unit, a factor and a text-creating delegate.
 * Start then subscribes to a debug data source. When the source reports new memory or soft-timer
 * values, the handlers write them into the data set under its lock, rebuild the affected
 * FormattedText objects through the stored delegates and raise NewDebugData, and Draw paints the
 * stored texts onto the project grid. Stop removes the subscriptions; Start and Stop both report
 * the mode through DebugModeChanged. A nested NUnit fixture with hand-written stubs for the
 * project, its lookups and the debug source checks construction, table building, event handling
 * and text formatting.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Data;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Graphic;
using Cyvofen.Core;
using Cyvofen.Core.Message;
using Cyvofen.Core.DebugViews;
using Cyvofen.Fmsc.Projects.Data;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Communication;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.BaseObjects.Resources;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Fmsc.Projects.Get;

namespace Cyvofen.Fmsc.Projects
{
    /// <summary>
    /// Holds the debug state of one project: the project whose resources it reads, the debug data
    /// source set by Start, and the data set that the handlers and Draw read and write. Start, both
    /// value handlers and renderAllTexts lock the whole data set through ProjectGet.GetLock and
    /// ReleaseLock. Draw locks each label table on its own, and GetBoolResourceByIndex reads
    /// without a lock.
    /// </summary>
    public class ProjectDebug : IProjectDebug
    {
        /// <summary>
        /// Eigentliche Berechnung in bearbeiteter einheit
        /// </summary>
        /// <param name="rawValue">Originalwert</param>
        /// <param name="factor">Umrechnungsfaktor</param>
        /// <param name="unitId">Einheit</param>
        /// <returns></returns>
        public delegate FormattedText DelegateTextCreate(uint rawValue, double factor, string unitId);

        #region Felder
        /// <summary>
        /// Projekt
        /// </summary>
        private iProject _Project;

        /// <summary>
        /// Datenquelle für Debugdaten
        /// </summary>
        private IDebugData _debugDataSource;

        /// <summary>
        /// DebugDaten
        /// </summary>
        private ProjectDebugDataSet _ProjectDebugDataSet;
        #endregion Felder

        #region Error
        /// <summary>
        /// Error
        /// </summary>
        static private Stream errStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        /// <summary>
        /// Error configuration used for the FE_ErrorException that Start raises when an unbound
        /// memory resource's net has no source connector. It is built from an embedded XML resource
        /// read through the static errStream.
        /// </summary>
        protected ErrorConfig _pEC = new ErrorConfig(errStream, "CallaTia", 170);
        #endregion Error


        #region konstruktor
        /// <summary>
        /// Requires a project. The empty data set created here is the one Start clears and refills,
        /// and the one GetBoolResourceByIndex and ShowLiveDataTable read if they are called before
        /// Start.
        /// </summary>
        public ProjectDebug(iProject project)
        {
            // A null project fails at once with an FE_ErrorException built as Error(1, 1, 170),
            // the triple that Test_Constructor checks. No field is set in that case.
            if (project == null)
            {
                uint part1 = 170;
                uint part2 = 1;
                throw new FE_ErrorException(new Error(1, part2, part1));
            }
            _Project = project;
            // Start recreates the data set only if this field is null. Otherwise it reuses this
            // instance and clears it.
            _ProjectDebugDataSet = new ProjectDebugDataSet();
        }
        #endregion konstruktor

        #region Events Registration
        /// <summary>
        /// Raised by Start with true and by Stop with false. Handlers receive the data source given
        /// to Start as their first argument.
        /// </summary>
        public event DelegateDebugModeChanged DebugModeChanged;
        #endregion

        #region Methoden
        #region Debugmodus

        /// <summary>
        /// Event für Debugging des Projects wird ausgelöst
        /// </summary>
        /// <param name="state"></param>
        private void OndebugModeChanged(bool state)
        {
            // Skips raising when nobody subscribed. The data source is passed as the sender; Stop
            // never clears it, so it is still set when Stop raises the event.
            if (DebugModeChanged != null)
                DebugModeChanged(_debugDataSource, state);
        }
        #endregion

        #region Debugdaten

        /// <summary>
        /// Event bei neuen Daten raised
        /// </summary>
        public event Action NewDebugData;
        /// <summary>
        /// Event für neue Debug-Daten wird ausgelöst
        /// </summary>
        private void OnNewDebugData()
        {
            // Parameterless signal that stored labels changed. Every caller raises it only after
            // releasing the data set lock, so subscribers never run while this class holds that
            // lock.
            if (NewDebugData != null)
                NewDebugData();
        }
        #endregion Debugdaten
        #endregion Methoden

        #region TextCreate
        /// <summary>
        /// generiert FormattedText für Speicher
        /// </summary>
        /// <param name="rawValue">ROhwert</param>
        /// <param name="factor">Umrechnungsfaktor</param>
        /// <param name="unitId">Einheit</param>
        /// <returns></returns>
        private FormattedText TextCreateMemory(uint rawValue, double factor, string unitId)
        {
            // Divides the raw value by the factor. When a unit id is given, it appends a space and
            // the unit text from Messages.Global; null and empty unit ids both give the bare
            // number. For raw 10, factor 10 and a unit id whose message is s, the text is 1 s. A
            // factor of 0 does not throw, because double division yields infinity (or NaN for raw
            // 0), which is formatted like any other double.
            string text = string.Empty;
            if (unitId != null && unitId != string.Empty)
            {
                // Text aus UNIT_ID, Messages.
                double eText = rawValue / factor;
                // The division runs in double because factor is a double, so a fractional factor
                // such as 0.1 enlarges the value. ToString uses the current culture's number
                // format, including its decimal separator.
                text = eText.ToString() + " " + Messages.Global.Get(unitId);
            }
            else
                text = (rawValue / factor).ToString();
            // All debug labels share the same layout id and a fresh Status; only the alignment
            // differs between formatters. Draw relies on that alignment to decide on which side of
            // the anchor the background box goes.
            return _Project.GenerateStandardText(text, new Status(), "Cyvofen_Id_Layout_DebugActiveText", TextAlignment.Left);
        }
        
        /// <summary>
        /// generiert FormattedText für Message
        /// </summary>
        /// <param name="rawValue">Rohwert</param>
        /// <param name="factor">Umrechnungsfaktor</param>
        /// <param name="unitId">Einheit</param>
        /// <returns></returns>
        private FormattedText TextCreateMessage(uint rawValue, double factor, string unitId)
        {
           // Ignores factor and unit and shows the raw value as 0x followed by eight zero-padded
           // lower-case hex digits; for 758 that is 0x000002f6. Start assigns it to source
           // connectors of Message nets.
           return _Project.GenerateStandardText(string.Format("0x{0}", rawValue.ToString("x8")), new Status(), "Cyvofen_Id_Layout_DebugActiveText", TextAlignment.Left);
        }

        /// <summary>
        /// generiert FormattedText für Message
        /// </summary>
        /// <param name="rawValue">Rohwert</param>
        /// <param name="factor">Umrechnungsfaktor</param>
        /// <param name="unitId">Einheit</param>
        /// <returns></returns>
        private FormattedText TextCreateMessageRightAlign(uint rawValue, double factor, string unitId)
        {
            // Same hex text as TextCreateMessage, but right-aligned. Start gives it to non-source
            // connectors of a Message net and anchors their label one column right of the
            // connector; Draw extends right-aligned labels to the left of the anchor.
            return _Project.GenerateStandardText(string.Format("0x{0}", rawValue.ToString("x8")), new Status(), "Cyvofen_Id_Layout_DebugActiveText", TextAlignment.Right);
        }

        /// <summary>
        /// generiert FormattedText für unsigned decimal
        /// </summary>
        /// <param name="rawValue">Rohwert</param>
        /// <param name="factor">Umrechnungsfaktor</param>
        /// <param name="unitId">Einheit</param>
        /// <returns></returns>
        private FormattedText TextCreateUnsignedDecimal(uint rawValue, double factor, string unitId)
        {
            string text = string.Empty;
            // Unsigned reading: the uint is widened to double before the division, so values above
            // int.MaxValue stay positive. Raw 300 with factor 100 gives 3.
            double eText = rawValue / factor;
            if (unitId != null && unitId != string.Empty)
            {
                // Text aus UNIT_ID, Messages.
                string unit = Messages.Global.Get(unitId);
                // Only a non-empty unit id reaches Messages.Global.Get. The label is the number,
                // one space, then the unit text.
                text = eText.ToString() + " " + unit;
            }
            else
                        text = eText.ToString();
            // Left alignment: Draw puts the background box to the right of the anchor and starts
            // the text one pixel inside it.
            return _Project.GenerateStandardText(text, new Status(), "Cyvofen_Id_Layout_DebugActiveText", TextAlignment.Left);
        }

        /// <summary>
        /// generiert FormattedText für unsigned decimal
        /// </summary>
        /// <param name="rawValue">Rohwert</param>
        /// <param name="factor">Umrechnungsfaktor</param>
        /// <param name="unitId">Einheit</param>
        /// <returns></returns>
        private FormattedText TextCreateUnsignedDecimalRightAlign(uint rawValue, double factor, string unitId)
        {
            // Right-aligned twin of TextCreateUnsignedDecimal, chosen by Start for non-source
            // connectors on a Decimal net. Only the alignment passed to GenerateStandardText
            // differs; the text is identical.
            string text = string.Empty;
            double eText = rawValue / factor;
            if (unitId != null && unitId != string.Empty)
            {
                // Text aus UNIT_ID, Messages.
                string unit = Messages.Global.Get(unitId);
                text = eText.ToString() + " " + unit;
            }
            else
                text = eText.ToString();
            return _Project.GenerateStandardText(text, new Status(), "Cyvofen_Id_Layout_DebugActiveText", TextAlignment.Right);
        }

        /// <summary>
        /// generiert FormattedText für signed decimal
        /// </summary>
        /// <param name="rawValue">Rohwert</param>
        /// <param name="factor">Umrechnungsfaktor</param>
        /// <param name="unitId">Einheit</param>
        /// <returns></returns>
        private FormattedText TextCreateSignedDecimal(uint rawValue, double factor, string unitId)
        {
            string text = string.Empty;
            // The cast reinterprets the 32 bits as a signed int in the default unchecked context,
            // so two's-complement values come out negative. uint.MaxValue becomes -1 and, with
            // factor 1, shows as -1. Test_TextCreateSignedDecimal builds its expected value the
            // same way through BitConverter.
            double eText = (int)rawValue / factor;
            if (unitId != null && unitId != string.Empty)
            {
                // Text aus UNIT_ID, Messages.
                string unit = Messages.Global.Get(unitId);
                text = eText.ToString() + " " + unit;
            }
            else
                text = eText.ToString();
            return _Project.GenerateStandardText(text, new Status(), "Cyvofen_Id_Layout_DebugActiveText", TextAlignment.Left);
        }

        /// <summary>
        /// generiert FormattedText für signed decimal
        /// </summary>
        /// <param name="rawValue">Rohwert</param>
        /// <param name="factor">Umrechnungsfaktor</param>
        /// <param name="unitId">Einheit</param>
        /// <returns></returns>
        private FormattedText TextCreateSignedDecimalRightAlign(uint rawValue, double factor, string unitId)
        {
            string text = string.Empty;
            // Right-aligned twin of TextCreateSignedDecimal for non-source connectors on a
            // SignedDecimal net, with the same signed reading of rawValue.
            double eText = (int)rawValue / factor;
            if (unitId != null && unitId != string.Empty)
            {
                // Text aus UNIT_ID, Messages.
                string unit = Messages.Global.Get(unitId);
                text = eText.ToString() + " " + unit;
            }
            else
                text = eText.ToString();
            return _Project.GenerateStandardText(text, new Status(), "Cyvofen_Id_Layout_DebugActiveText", TextAlignment.Right);
        }

        /// <summary>
        /// generiert FormattedText für Timer
        /// </summary>
        /// <param name="rawValue">Rohwert</param>
        /// <param name="factor">Umrechnungsfaktor</param>
        /// <param name="unitId">Einheit</param>
        /// <returns></returns>
        private FormattedText TextCreateTimer(uint rawValue, double factor, string unitId)
        {
            string text = string.Empty;
            // Formats the scaled value as a string first. The later ToString calls on that string
            // return it unchanged, so the output matches TextCreateMemory: raw 104, factor 1 and a
            // unit whose message is ticks give 104 ticks.
            string eText = (rawValue / factor).ToString();
            if (unitId != null && unitId != string.Empty)
            {
                // Text aus UNIT_ID, Messages.
                string unit = Messages.Global.Get(unitId);
                text = eText.ToString() + " " + unit;
            }
            else
                text = eText.ToString();
            return _Project.GenerateStandardText(text, new Status(), "Cyvofen_Id_Layout_DebugActiveText", TextAlignment.Left);
        }
        #endregion TextCreate

        #region IProjectDebug Members

        /// <summary>
        /// Paints the stored memory and timer labels, skipping rows whose FORMATTEDTEXT holds no
        /// FormattedText. Grid positions become pixels through GraphicTools.GetPixelPosition with
        /// the project's current FieldSize, so labels move with field-size changes without any
        /// change to the data set. Every row is drawn regardless of areaToRepaint.
        /// </summary>
        public void Draw(System.Windows.Media.DrawingContext drawingContext, System.Windows.Rect areaToRepaint)
        {
            // Only TableTextMemory is locked here, and it is released before the timer table is
            // taken, so Draw never holds two table locks at once.
            ProjectGet.GetLock(_ProjectDebugDataSet.TableTextMemory);
            try
            {
                #region Speicherwerte
                foreach (ProjectDebugDataSet.TableTextMemoryRow Ttr in _ProjectDebugDataSet.TableTextMemory)
                {
                    // The as cast together with the null check skips rows whose stored object is
                    // not a FormattedText.
                    FormattedText fText = Ttr.FORMATTEDTEXT as FormattedText;
                    if (fText != null)
                    {
                        // Wenn Formatted Text in EINE TAbellenzeile zu groß hinaus gehen würde
                        // den Formatted Text in die Breite des Icons ziehen und einfach dort drüber in eine zweite Zeile schreiben.
                        // Diese zweite Zeile müsst mit einem ähnlich verlaufenden Gradient eigentlich auch als "erreichbar" erscheinen
                        Point textPosition = GraphicTools.GetPixelPosition((GridPoint)Ttr.POSITION, _Project.FieldSize);
                        // Alignment comes from the formatter that Start stored for the row. Only
                        // Left and Right are handled; any other alignment throws
                        // NotImplementedException.
                        if (fText.TextAlignment == TextAlignment.Left)
                        {
                            // Background box one field high and at least one field wide, widened
                            // to the text width plus 2 pixels when the text is longer. With
                            // FieldSize 10 by 10, a 25-pixel text gives a 27 by 10 box, and a
                            // 5-pixel text keeps it at 10 by 10.
                            drawingContext.DrawRectangle(Brushes.WhiteSmoke, new Pen(Brushes.WhiteSmoke, 0.5), new Rect(textPosition, new Point(textPosition.X + Math.Max(_Project.FieldSize.Width, fText.WidthIncludingTrailingWhitespace + 2), textPosition.Y + _Project.FieldSize.Height)));
                            // Starting the text one pixel right of the anchor leaves one pixel of
                            // the 2-pixel slack on each side of it.
                            drawingContext.DrawText(fText, new Point(textPosition.X + 1, textPosition.Y));
                        }
                        else if (fText.TextAlignment == TextAlignment.Right)
                        {
                           // Mirror of the left case. The two corner points span from the anchor
                           // leftwards by the same width and down one field height, so the box
                           // ends at the anchor.
                           drawingContext.DrawRectangle(Brushes.WhiteSmoke, new Pen(Brushes.WhiteSmoke, 0.5), new Rect(new Point(textPosition.X - Math.Max(_Project.FieldSize.Width, fText.WidthIncludingTrailingWhitespace + 2), textPosition.Y + _Project.FieldSize.Height), textPosition));
                            // The text is drawn one pixel left of the anchor and keeps the Right
                            // alignment it got from its formatter.
                            drawingContext.DrawText(fText, new Point(textPosition.X - 1, textPosition.Y));
                        }
                        else
                            throw new NotImplementedException();
                    }
                }
                #endregion
            }
            finally { ProjectGet.ReleaseLock(_ProjectDebugDataSet.TableTextMemory); }
            // Timer labels are handled under their own table lock, taken only after the memory
            // table has been released.
            ProjectGet.GetLock(_ProjectDebugDataSet.TableTextTimer);
            try
            {
                #region Zeituhr
                foreach (ProjectDebugDataSet.TableTextTimerRow Ttr in _ProjectDebugDataSet.TableTextTimer)
                {
                    FormattedText fText = Ttr.FORMATTEDTEXT as FormattedText;
                    if (fText != null)
                    {
                        Point textPosition = GraphicTools.GetPixelPosition((GridPoint)Ttr.POSITION, _Project.FieldSize);
                        // Timer labels get no background box and no one-pixel offset; they are
                        // drawn exactly at the anchor with their own alignment.
                        drawingContext.DrawText(fText, textPosition);
                    }
                }
                #endregion Zeituhr
            }
            finally { ProjectGet.ReleaseLock(_ProjectDebugDataSet.TableTextTimer); }
        }

        /// <summary>
        /// Builds all debug rows from the project's current resources and renders their initial
        /// texts, with every value still 0. It then attaches the memory and soft-timer handlers and
        /// raises DebugModeChanged(true); the field-size handler is attached first of all. Each
        /// call adds one more subscription to each event while Stop removes one, so calling Start
        /// twice without Stop leaves each handler attached twice.
        /// </summary>
        public void Start(IDebugData debugData)
        {
            // Event anmelden
            _Project.EventFieldSizeChanged += new DelegateFieldSizeChanged(handler_Project_EventFieldSizeChanged);

            // Datenquelle
            _debugDataSource = debugData;

            // Neu Anlegen
            if (_ProjectDebugDataSet == null)
                _ProjectDebugDataSet = new ProjectDebugDataSet();

            // The whole data set stays locked while it is cleared and refilled. The value handlers
            // and renderAllTexts take the same lock, so they never see a half-built set of tables.
            ProjectGet.GetLock(_ProjectDebugDataSet);
            try
            {
                // Clear empties every table, so a repeated Start rebuilds from scratch and drops
                // values received earlier.
                _ProjectDebugDataSet.Clear();
                #region Aufbereiten der Debug-Daten
                // Works on a snapshot array of all resources, taken once for this build.
                IResourceItem[] allResources = _Project.Get.Resources.All;

                foreach(IResourceItem resource in allResources)
                {
                    // Only Memory and Timer resources produce rows; any other resource type falls
                    // through the switch untouched.
                    switch (resource.Type)
                    {
                        #region Merkerressource
                        case ResourceType.Memory:
                            #region Resource braucht ausgang
                            // An empty BindTableName marks an unbound memory resource. Its display
                            // is derived from the net whose number equals the resource's Index,
                            // and the Data_Type of that net's source connector chooses the table
                            // and the formatter.
                            if (resource.BindTableName == String.Empty)
                            {
                                // Anhand der ActiveConnector.NET bestimmen, von welchen Senken die Daten gelesen werden sollenn.
                                iActiveConnector connector = _Project.Get.ActiveConnector.NetSource(resource.Index);
                                // Without a source connector the net has no data type, so Start
                                // aborts with an FE_ErrorException from _pEC that carries the
                                // resource index. The finally block still releases the lock. No
                                // value handler is attached and DebugModeChanged is not raised,
                                // but the field-size handler attached at the top stays attached.
                                if (connector == null)
                                {
                                    ErrorConfig part1 = _pEC;
                                    uint part2 = 2;
                                    throw new FE_ErrorException(new Error(part1, 1, part2, resource.Index.ToString()));
                                }

                                // A Boolean net gets one TableBool row keyed by the resource Index
                                // and carrying its Mapping, however many connectors it has. The
                                // merker handler later sets its VALUE, and GetBoolResourceByIndex
                                // reads it.
                                if (connector.Data_Type == BaseConnectorDataType.Boolean.ToString())
                                {

                                    ProjectDebugDataSet.TableBoolRow boolRow = _ProjectDebugDataSet.TableBool.NewTableBoolRow();
                                    boolRow.INDEX = resource.Index;
                                    boolRow.MAPPING = resource.Mapping;
                                    _ProjectDebugDataSet.TableBool.AddTableBoolRow(boolRow);
                                }
                                else if (connector.Data_Type == BaseConnectorDataType.SignedDecimal.ToString())
                                {
                                    // A numeric net gets one label row per connector, all sharing
                                    // the resource Mapping, so one value update re-renders every
                                    // connector's label. Unit and factor come from the source
                                    // connector's MyOwner.Owner. The cast throws
                                    // InvalidCastException if that object is not a PassivePort.
                                    List<iActiveConnector> connectors = _Project.Get.ActiveConnector.WithNet(resource.Index);
                                    PassivePort port = (PassivePort)connector.MyOwner.Owner;

                                    foreach (iActiveConnector ac in connectors)
                                    {
                                        ProjectDebugDataSet.TableTextMemoryRow ttR = _ProjectDebugDataSet.TableTextMemory.NewTableTextMemoryRow();
                                        ttR.MAPPING = resource.Mapping;
                                        ttR.UNIT = port.Unit;
                                        ttR.FACTOR = port.Factor;
                                        // A source connector anchors its label at its own cell;
                                        // any other connector anchors it one column to the right,
                                        // so a connector at (65,165) anchors at (66,165).
                                        ttR.POSITION = ac.Is_Source ? new GridPoint(ac.X, ac.Y) : new GridPoint(ac.X + 1, ac.Y);
                                        // Alignment follows the same split: source labels are
                                        // left-aligned and the rest right-aligned, so Draw extends
                                        // non-source labels leftwards from their shifted anchor.
                                        ttR.TEXTCREATEDELEGATE = ac.Is_Source ? (DelegateTextCreate)TextCreateSignedDecimal : TextCreateSignedDecimalRightAlign;
                                        _ProjectDebugDataSet.TableTextMemory.AddTableTextMemoryRow(ttR);
                                    }
                                }
                                else if (connector.Data_Type == BaseConnectorDataType.Decimal.ToString())
                                {
                                    // Same handling as the SignedDecimal branch, except that the
                                    // formatters read rawValue as unsigned.
                                    List<iActiveConnector> connectors = _Project.Get.ActiveConnector.WithNet(resource.Index);
                                    PassivePort port = (PassivePort)connector.MyOwner.Owner;
                                    foreach (iActiveConnector ac in connectors)
                                    {
                                        ProjectDebugDataSet.TableTextMemoryRow ttR = _ProjectDebugDataSet.TableTextMemory.NewTableTextMemoryRow();
                                        ttR.MAPPING = resource.Mapping;
                                        ttR.UNIT = port.Unit;
                                        ttR.FACTOR = port.Factor;
                                        ttR.POSITION = ac.Is_Source ? new GridPoint(ac.X, ac.Y) : new GridPoint(ac.X + 1, ac.Y);
                                        ttR.TEXTCREATEDELEGATE = ac.Is_Source ? (DelegateTextCreate)TextCreateUnsignedDecimal : TextCreateUnsignedDecimalRightAlign;
                                        _ProjectDebugDataSet.TableTextMemory.AddTableTextMemoryRow(ttR);
                                    }
                                }
                                else if (connector.Data_Type == BaseConnectorDataType.Message.ToString())
                                {
                                    // Message nets need no passive port. The unit is fixed to
                                    // empty and the factor to 1, and the hex formatters ignore
                                    // both anyway.
                                    List<iActiveConnector> connectors = _Project.Get.ActiveConnector.WithNet(resource.Index);

                                    foreach (iActiveConnector ac in connectors)
                                    {
                                        ProjectDebugDataSet.TableTextMemoryRow ttR = _ProjectDebugDataSet.TableTextMemory.NewTableTextMemoryRow();
                                        ttR.MAPPING = resource.Mapping;
                                        ttR.UNIT = "";
                                        ttR.FACTOR = 1;
                                        ttR.POSITION = ac.Is_Source ? new GridPoint(ac.X, ac.Y) : new GridPoint(ac.X + 1, ac.Y);
                                        ttR.TEXTCREATEDELEGATE = ac.Is_Source ? (DelegateTextCreate)TextCreateMessage : TextCreateMessageRightAlign;
                                        _ProjectDebugDataSet.TableTextMemory.AddTableTextMemoryRow(ttR);
                                    }
                                }
                                else
                                    throw new NotImplementedException("Unknown connector type");

                            }
                            #endregion

                            #region Resource braucht NICHT ausgang
                            else
                            {
                                // Bound memory resource: BindIndex names an active port, and the
                                // base object is found through the id of that port's Owner.Owner.
                                // Only an IBaseAppModule can contribute a label; any other base
                                // object adds no label row.
                                iActivePort port = _Project.Get.ActivePort.ByIndex(resource.BindIndex);
                                IBaseIdObject AepO = _Project.BaseObjectProvider.Find(port.Owner.Owner.Id);
                                IBaseAppModule aep = AepO as IBaseAppModule;
                                if (aep != null)
                                {
                                    // The module's resource request that matches this resource on
                                    // input address, output address and type supplies the unit,
                                    // factor and offset. FirstOrDefault takes the first match and
                                    // yields null when there is none.
                                    IBaseResourceRequest imR = aep.Resources.Where(r => r.In == resource.Address && r.Out == resource.AddressOut && r.Typ == resource.Type).FirstOrDefault();

                                    // A missing request, or one whose HasText is false, adds no
                                    // label. The resource still gets its TableMemory row below.
                                    if (imR != null && imR.HasText)
                                    {
                                        ProjectDebugDataSet.TableTextMemoryRow ttR = _ProjectDebugDataSet.TableTextMemory.NewTableTextMemoryRow();
                                        ttR.MAPPING = resource.Mapping;
                                        ttR.UNIT = imR.UnitId;
                                        ttR.FACTOR = imR.Factor;
                                        // The anchor is the port's grid position plus the
                                        // request's offset; a port at (4,6) with offset (10,15)
                                        // anchors at (14,21).
                                        ttR.POSITION = new GridPoint(port.X + imR.X, port.Y + imR.Y);
                                        ttR.TEXTCREATEDELEGATE = (DelegateTextCreate)TextCreateMemory;
                                        _ProjectDebugDataSet.TableTextMemory.AddTableTextMemoryRow(ttR);
                                    }
                                }
                            }
                            #endregion
                            // Every memory resource, bound or not and labelled or not, gets a
                            // TableMemory row made from its Mapping with value 0 and two empty
                            // strings. The merker handler and renderAllTexts find values through
                            // that row's Number.
                            _ProjectDebugDataSet.TableMemory.AddTableMemoryRow((uint)resource.Mapping, 0, "", "");
                            break;
                        #endregion
                        #region Softwaretimerressource
                        // Timer resources are always resolved through BindIndex, in the same way
                        // as bound memory resources, and their labels go to TableTextTimer with
                        // TextCreateTimer.
                        case ResourceType.Timer:
                            #region Resource braucht NICHT ausgang
                            {
                                // The active port returned here is dereferenced straight away, so
                                // every timer resource's BindIndex must name an existing active
                                // port.
                                iActivePort port = _Project.Get.ActivePort.ByIndex(resource.BindIndex);
                                IBaseIdObject AepO = _Project.BaseObjectProvider.Find(port.Owner.Owner.Id);
                                IBaseAppModule aep = AepO as IBaseAppModule;
                                if (aep != null)
                                {
                                    IBaseResourceRequest imR = aep.Resources.Where(r => r.In == resource.Address && r.Out == resource.AddressOut && r.Typ == resource.Type).FirstOrDefault();

                                    if (imR != null && imR.HasText)
                                    {
                                        ProjectDebugDataSet.TableTextTimerRow ttR = _ProjectDebugDataSet.TableTextTimer.NewTableTextTimerRow();
                                        ttR.MAPPING = resource.Mapping;
                                        ttR.UNIT = imR.UnitId;
                                        ttR.FACTOR = imR.Factor;
                                        ttR.POSITION = new GridPoint(port.X + imR.X, port.Y + imR.Y);
                                        ttR.TEXTCREATEDELEGATE = (DelegateTextCreate)TextCreateTimer;
                                        _ProjectDebugDataSet.TableTextTimer.AddTableTextTimerRow(ttR);
                                    }
                                }
                            }
                            #endregion
                            // Each timer resource gets a TableTimer row from its Mapping with
                            // value 0, whether or not a label row was added.
                            _ProjectDebugDataSet.TableTimer.AddTableTimerRow((uint)resource.Mapping, 0);
                            break;
                        #endregion
                    }
                }
                #endregion Aufbereiten der Debug-Daten
            }
            finally { ProjectGet.ReleaseLock(_ProjectDebugDataSet); }
            //Texte updaten
            renderAllTexts();
            
            // Event anmelden
            _debugDataSource.EventMerkerChanged += new Action<DebugDataValue[]>(handler_EventMerkerChanged);
            // Event anmelden
            _debugDataSource.EventSoftTimerChanged += new Action<DebugDataValue[]>(handler_EventSoftTimerChanged);

            //Event .DebugModeChanged
            OndebugModeChanged(true);
        }

        /// <summary>
        /// Detaches the three handlers that Start attached and raises DebugModeChanged(false).
        /// Removal works with newly created delegates because delegates compare equal when target
        /// and method match. Start must have run first, since _debugDataSource is only set there.
        /// The data set keeps its last values and labels, so Draw still paints them.
        /// </summary>
        public void Stop()
        {
            // Event abmelden
            _Project.EventFieldSizeChanged -= new DelegateFieldSizeChanged(handler_Project_EventFieldSizeChanged);

            // Event abmelden
            _debugDataSource.EventMerkerChanged -= new Action<DebugDataValue[]>(handler_EventMerkerChanged);

            // Event abmelden
            _debugDataSource.EventSoftTimerChanged -= new Action<DebugDataValue[]>(handler_EventSoftTimerChanged);

            //Event .DebugModeChanged
            OndebugModeChanged(false);
        }

        /// <summary>
        /// Returns the VALUE of the first Boolean row whose INDEX equals the given resource Index,
        /// or null when no row matches. It reads without taking the data set lock.
        /// </summary>
        public bool? GetBoolResourceByIndex(int index)
        {
            IEnumerable<ProjectDebugDataSet.TableBoolRow> boolResult = _ProjectDebugDataSet.TableBool.Where(boolEntry => boolEntry.INDEX == index);
            // The loop returns on its first element, so it works as a first-or-default over VALUE
            // while keeping null for the no-match case.
            foreach (bool result in boolResult.Select(result => result.VALUE))
                return result;
            return null;
        }

        /// <summary>
        /// Opens a non-modal window on this data set instance, starting on the TableMemory table.
        /// </summary>
        public void ShowLiveDataTable()
        {
            DebugProjectTablesWindow d = new DebugProjectTablesWindow(_ProjectDebugDataSet, _ProjectDebugDataSet.TableMemory.TableName);
            d.Show();
        }
        #endregion IProjectDebug Members

        #region EventHandler
        /// <summary>
        /// Handler für Änderung der Feldgröße
        /// </summary>
        /// <param name="newFieldSize"></param>
        private void handler_Project_EventFieldSizeChanged(Size newFieldSize)
        {
            // Texte updaten
            renderAllTexts();
        }

        /// <summary>
        /// Handler für Softwaretimer
        /// </summary>
        /// <param name="obj"></param>
        private void handler_EventSoftTimerChanged(DebugDataValue[] obj)
        {
            // Applies a batch of soft-timer values. Each entry updates the TableTimer rows with
            // the same Number and re-renders every TableTextTimer row whose MAPPING equals it.
            // NewDebugData is raised once, after the lock is released, and only if at least one
            // label changed. A value for an unlabelled timer updates TableTimer without raising
            // the event, and an empty array changes nothing.
            bool result = false;
            ProjectGet.GetLock(_ProjectDebugDataSet);
            try
            {
                foreach (DebugDataValue debugEntry in obj)
                {
                    // Wert in dem DataSet aktualisieren
                    foreach (ProjectDebugDataSet.TableTimerRow dr in _ProjectDebugDataSet.TableTimer.Rows)
                    {
                        // Every matching row is updated, not only the first. All rows are scanned
                        // for each entry, so the cost grows with entries times rows.
                        if (dr.Number == debugEntry.Number)
                        {
                            dr.Value = debugEntry.Value;
                        }
                    }

                    // Texte aktualisieren
                    foreach (ProjectDebugDataSet.TableTextTimerRow dr in _ProjectDebugDataSet.TableTextTimer.Rows)
                    {
                        if(dr.MAPPING == debugEntry.Number)
                        {
                            result = true;
                            // The delegate stored by Start keeps the row's formatter, while factor
                            // and unit come from the row itself. For a row with factor 1.5, raw
                            // 300 becomes 200 followed by the unit.
                            dr.FORMATTEDTEXT = ((DelegateTextCreate)dr.TEXTCREATEDELEGATE)(debugEntry.Value, dr.FACTOR, dr.UNIT);
                        }
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDebugDataSet);
            }
            // Event feuern bei Datenänderung
            if (result)
            {
                OnNewDebugData();
            }
        }

        /// <summary>
        /// Handler für Merker
        /// </summary>
        /// <param name="obj"></param>
        private void handler_EventMerkerChanged(DebugDataValue[] obj)
        {
            // Applies a batch of memory values in three steps per entry. It first updates the
            // value, hex and bit columns of matching TableMemory rows, then sets matching Boolean
            // rows. Only if no Boolean row matched does it re-render the label rows with that
            // mapping. NewDebugData is raised once after unlocking, if any entry reached a Boolean
            // or label row.
            bool result = false;
            ProjectGet.GetLock(_ProjectDebugDataSet);
            try
            {
                foreach (DebugDataValue debugEntry in obj)
                {
                    foreach (ProjectDebugDataSet.TableMemoryRow dr in _ProjectDebugDataSet.TableMemory.Rows)
                    {
                        if (dr.Number == debugEntry.Number)
                        {
                            // Werte im DataSet setzen
                            dr.Value = debugEntry.Value;
                            // Upper-case and zero-padded to eight digits: 631 becomes 00000277.
                            dr.HEXValue = string.Format("{0:X8}", debugEntry.Value);
                            // Base-2 string without padding: 631 becomes 1001110111, and 0 becomes
                            // 0.
                            dr.BitValue = Convert.ToString(debugEntry.Value, 2);
                        }
                    }
                    // Found is reset for each entry, so every value is checked against TableBool
                    // first.
                    bool Found = false;
                    // erst in der BOOL nachsuchen
                    foreach(object br in _ProjectDebugDataSet.TableBool.Rows)
                    {
                        ProjectDebugDataSet.TableBoolRow dR = (ProjectDebugDataSet.TableBoolRow)br;
                        if (dR.MAPPING == debugEntry.Number)
                        {
                            // Any non-zero value counts as true: 631 sets true and 0 sets false.
                            dR.VALUE = debugEntry.Value == 0 ? false : true;
                            Found = true;
                        }
                    }
                    // Label rows are searched only when no Boolean row carries this mapping. When
                    // a mapping is in TableBool, its TableTextMemory rows are left as they were.
                    if (!Found)
                    {
                        foreach (object tr in _ProjectDebugDataSet.TableTextMemory.Rows)
                        {
                            ProjectDebugDataSet.TableTextMemoryRow dr = (ProjectDebugDataSet.TableTextMemoryRow)tr;
                            if (dr.MAPPING == debugEntry.Number)
                            {
                                Found = true;
                                // Every label row sharing the mapping is rebuilt, which covers all
                                // the connectors of a numeric net that Start expanded.
                                dr.FORMATTEDTEXT = ((DelegateTextCreate)dr.TEXTCREATEDELEGATE)(debugEntry.Value, dr.FACTOR, dr.UNIT);
                            }

                        }
                    }
                    // result reflects only Boolean or label hits. A value that reaches TableMemory
                    // alone does not lead to NewDebugData.
                    if (Found)
                        result = true;
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDebugDataSet);
            }
            // Event feuern bei Datenänderung
            if (result)
            {
                OnNewDebugData();
            }
        }
        #endregion

        #region private Methoden

        /// <summary>
        /// rendert alle Texte neu !ReferenzNr:33295
        /// </summary>
        private void renderAllTexts()
        {
            // Recomputes every label from the values now stored in TableMemory and TableTimer,
            // pairing each label row's MAPPING with the value row's Number. A label without a
            // value row keeps its old text. It runs after Start builds the tables and on every
            // field-size change, and it raises NewDebugData unconditionally after unlocking, even
            // when no row exists.
            ProjectGet.GetLock(_ProjectDebugDataSet);
            try
            {
                foreach (ProjectDebugDataSet.TableTextMemoryRow tMem in _ProjectDebugDataSet.TableTextMemory.Rows)
                {
                    // FirstOrDefault takes the first value row with this number; the Number is
                    // compared as an int against the int MAPPING.
                    ProjectDebugDataSet.TableMemoryRow row = _ProjectDebugDataSet.TableMemory.FirstOrDefault(r => (int)r.Number == tMem.MAPPING);
                    if (row != null)
                    {
                        // Right after Start every value is 0, so decimal labels show 0 with their
                        // unit and message labels show 0x00000000.
                        tMem.FORMATTEDTEXT = ((DelegateTextCreate)tMem.TEXTCREATEDELEGATE)(row.Value, tMem.FACTOR, tMem.UNIT);
                    }
                }
                foreach (ProjectDebugDataSet.TableTextTimerRow tTim in _ProjectDebugDataSet.TableTextTimer.Rows)
                {
                    ProjectDebugDataSet.TableTimerRow row = _ProjectDebugDataSet.TableTimer.FirstOrDefault(r => (int)r.Number == tTim.MAPPING);
                    if (row != null)
                    {
                        tTim.FORMATTEDTEXT = ((DelegateTextCreate)tTim.TEXTCREATEDELEGATE)(row.Value, tTim.FACTOR, tTim.UNIT);
                    }
                }
            }
            finally
            {
                ProjectGet.ReleaseLock(_ProjectDebugDataSet);
            }
            OnNewDebugData();
        }
        #endregion

        #region UnitTest
        /// <summary>
        /// ProjectDebug Unit-Testfixture
        /// </summary>
        [NUnit.Framework.TestFixture]
        private class ProjectDebugTest
        {
            #region felder
            /// <summary>
            /// Message stub that the constructor installs as Messages.Global. Tests build expected
            /// texts from its IdAndMsgPairs and assert that a unit id appears in its
            /// AbgefragteMsgIds after a formatter call.
            /// </summary>
            private MessageStub _Messages;
            #endregion felder

            #region konstruktor
            /// <summary>
            /// Replaces the process-wide Messages.Global with the stub, so every
            /// Messages.Global.Get call made during these tests goes to it. Nothing restores the
            /// previous value.
            /// </summary>
            public ProjectDebugTest()
            {
                #region MessagesStub
                _Messages = new MessageStub();
                _Messages.IdAndMsgPairs = generateMessagePairs();
                // Must be set before any formatter runs, because the formatters read the unit text
                // from Messages.Global.
                Messages.Global = _Messages;
                #endregion MessagesStub
            }
            #endregion konstruktor

            #region tests
            #region konstruktoren
            /// <summary>
            /// Passes only if constructing with null throws. The caught exception is cast with as,
            /// so an exception of another type reaches TestError as null.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_Constructor()
            {
                bool exceptionThrown = false;
                try
                {
                    new ProjectDebug(null);
                }
                catch (Exception e)
                {
                    exceptionThrown = true;
                    // TestError compares the exception's error with Error(1, 1, 170), the values
                    // the constructor builds.
                    ErrorTestFramework.TestError((e as FE_ErrorException),  new Error(1, 1, 170));
                }
                NUnit.Framework.Assert.IsTrue(exceptionThrown, "Keine exception ausgelöst");
            }
            #endregion konstruktoren

            #region Methoden
            #region Debugging
            /// <summary>
            /// Builds the stub project from generateProjectDataSet and runs Start. It then works
            /// out, resource by resource, which rows Start should have produced, and compares both
            /// their content and the table totals.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_Start()
            {
                #region Test Vorbereitungen
                // DebugdatenStub
                DebugDataSourceStub debugDs = new DebugDataSourceStub();

                // ProjectStub anlegen
                ProjectStub prStub = new ProjectStub();

                // Projektdaten anlegen
                ProjectDataSet prDataSet = generateProjectDataSet();
                // Fills the stub lists from the data set rows. It must run before Start, which
                // reads resources, connectors and ports through these stubs.
                generateProjectOjects(prStub, prDataSet);

                // TestObjekt anlegen
                ProjectDebug fDebugTestObjekt = new ProjectDebug(prStub);

                // Eventhandler anmelden inklusive stub.
                bool debugEventParam = false;
                // Records the flag of the last DebugModeChanged raise; Start has to raise it with
                // true.
                fDebugTestObjekt.DebugModeChanged += new DelegateDebugModeChanged((source, param) =>
                {
                    debugEventParam = param;
                }
                    );
                #endregion

                #region debugging starten
                fDebugTestObjekt.Start(debugDs);

                #region Überprüfen ob Eventhandler korrekt angemeldet wurden.
                // @EventhandlerRegistration EventRegistration testen
                // Überprüfen, ob Handler für EventMerkerChanged angemeldet
                bool result = debugDs.IsRegisteredToMerkerChanged(new Action<DebugDataValue[]>(fDebugTestObjekt.handler_EventMerkerChanged));
                // A delegate created here from the same instance method compares equal to the one
                // Start attached, and that equality is what the stub's registration check uses.
                NUnit.Framework.Assert.IsTrue(result, "ProjectDebug hat sich möglicherweise nicht am entsprechenden Event angemeldet");

                // Überprüfen, ob Handler für EventSoftTimerChanged angemeldet.
                result = debugDs.IsRegisteredToSoftTimerChanged(new Action<DebugDataValue[]>(fDebugTestObjekt.handler_EventSoftTimerChanged));
                NUnit.Framework.Assert.IsTrue(result, "ProjectDebug hat sich möglicherweise nicht am entsprechenden Event angemeldet");


                #endregion
                #endregion

                #region Überprüfungen Textdaten
                int dataSetTimerRows = 0;
                int dataSetMemoryRows = 0;
                // Datensätze ohne Bindung
                int unboundRows = 0;

                #region Vorabprüfungen der abzuarbeitenden Daten
                IResourceItem[] resources = prStub.Get.Resources.All;

                
                // Unbound resources are chosen here by BindIndex below 1, whereas Start tests for
                // an empty BindTableName.
                IEnumerable<IResourceItem> ResourceOhneBinding = resources.Where(res => res.BindIndex < 1);
                // Test Summe aller Resourcen ohne Bindung
                int test = ResourceOhneBinding.Count();
                // test starts at the number of unbound resources and grows for each numeric net,
                // while unboundRows counts the rows actually found. Both must agree at the end.
                foreach (IResourceItem resource in ResourceOhneBinding)
                {
                    iActiveConnector connector = prStub.Get.ActiveConnector.NetSource(resource.Index);
                    NUnit.Framework.Assert.IsNotNull(connector, "Entsprechenden ActiveConnector für angegebene Resource wurde nicht gefunden");

                    if (connector.Data_Type == "Boolean")
                    {
                        // A Boolean net must yield the TableBool row found by resource Index,
                        // carrying the resource's mapping.
                        ProjectDebugDataSet.TableBoolRow row = fDebugTestObjekt._ProjectDebugDataSet.TableBool.Where(dr => dr.INDEX == resource.Index).FirstOrDefault();
                        NUnit.Framework.Assert.NotNull(row, "Zeile mit Resource.Index = {0} wurde nicht in ProjectDebug.TableBool gefunden", resource.Mapping);
                        NUnit.Framework.Assert.AreEqual(resource.Mapping, row.MAPPING, "Falsches Mapping in der ProjectDebug.TableBool Tabelle");
                        if (row != null)
                            unboundRows++;
                    }
                    else
                    {
                        // All label rows for this mapping. Matched rows are removed below, so two
                        // connectors cannot claim the same row.
                        List<ProjectDebugDataSet.TableTextMemoryRow> memRows = fDebugTestObjekt._ProjectDebugDataSet.TableTextMemory.Where(dr => dr.MAPPING == resource.Mapping).ToList();

                        List<iActiveConnector> connectors = prStub.Get.ActiveConnector.WithNet(connector.Net);
                        // A numeric net yields one row per connector, that is Count - 1 more than
                        // the single row per resource counted above; resource 3's two connectors
                        // add 1.
                        test += connectors.Count - 1;
                        iActiveConnector acSource = connectors.Where(c => c.Is_Source).FirstOrDefault();
                        // The expected unit and factor come from following the source connector's
                        // BindIndex to its active port, and that port's BindIndex to a passive
                        // port.
                        iActivePort aPort = prStub.Get.ActivePort.ByIndex(acSource.BindIndex);
                        iPassivePort pPort = prStub.Get.PassivePort.ByIndex(aPort.BindIndex);
                        foreach (iActiveConnector ac in connectors)
                        {
                            int x = ac.Is_Source ? ac.X : ac.X + 1;
                            int y = ac.Y;
                            GridPoint refGridPoint = new GridPoint(x, y);

                            // Looks for the row anchored where Start must have put it: the
                            // connector's own cell for a source connector, one column to the right
                            // otherwise.
                            ProjectDebugDataSet.TableTextMemoryRow row = memRows.Where(ttR => 
                                {
                                    GridPoint grPoint = (GridPoint)ttR.POSITION;
                                    return grPoint.X == refGridPoint.X && grPoint.Y == refGridPoint.Y;
                                }).FirstOrDefault();

                            NUnit.Framework.Assert.NotNull(row, "Zeile mit Mapping-Wert = {0} wurde nicht in ProjectDebug.TableTextMemory gefunden", resource.Mapping);
                            // A Message net must carry an empty unit and factor 1; any other net
                            // must carry the passive port's unit and factor.
                            NUnit.Framework.Assert.AreEqual(ac.Data_Type == BaseConnectorDataType.Message.ToString() ? "" : pPort.Unit,
                                row.UNIT,
                                "Unit falsch");
                            NUnit.Framework.Assert.AreEqual(ac.Data_Type == BaseConnectorDataType.Message.ToString() ? 1 : pPort.Factor,
                                row.FACTOR,
                                "Factor ist falsch");

                            NUnit.Framework.Assert.IsTrue(row.TEXTCREATEDELEGATE is DelegateTextCreate, "falsches Delegat");
                            string refMethodName = string.Empty;
                            if (ac.Data_Type == BaseConnectorDataType.Decimal.ToString())
                                refMethodName = ac.Is_Source ? "TextCreateUnsignedDecimal" : "TextCreateUnsignedDecimalRightAlign";
                            else if (ac.Data_Type == BaseConnectorDataType.SignedDecimal.ToString())
                                refMethodName = ac.Is_Source ? "TextCreateSignedDecimal" : "TextCreateSignedDecimalRightAlign";
                            else if (ac.Data_Type == BaseConnectorDataType.Message.ToString())
                                refMethodName = ac.Is_Source ? "TextCreateMessage" : "TextCreateMessageRightAlign";
                            // Compares the delegate's method name with the formatter that Start
                            // must choose from the data type and the source flag.
                            NUnit.Framework.Assert.AreEqual(refMethodName, ((DelegateTextCreate)row.TEXTCREATEDELEGATE).Method.Name, "falsche Methode");

                            if (row != null)
                            {
                                unboundRows++;
                                dataSetMemoryRows++;
                            }
                            memRows.Remove(row);
                        }
                    }
                }
                // The total of unbound rows found must equal the computed expectation, which ties
                // the TableBool and unbound TableTextMemory counts to the connector layout.
                NUnit.Framework.Assert.AreEqual(test,
                    unboundRows, 
                    "Falsche anzahl von Resources ohne Binding in Debug Tabellen");
                // Nur Resourcen mit Bindung müssen upgedated werden
                IEnumerable<IResourceItem> ResourceWitBinding = resources.Where(res => res.BindIndex >= 1);
                #endregion
                // Bound resources: each label row must match the module's resource request in
                // unit, factor, offset position and formatter.
                foreach (IResourceItem resource in ResourceWitBinding)
                {
                    // RessourceBinding Objekte abrufen
                    iActivePort port = prStub.Get.ActivePort.ByIndex(resource.BindIndex);
                    // Cast directly, so a bound port whose base object is not an IBaseAppModule
                    // makes the test fail with an exception.
                    IBaseAppModule bObjApp = (IBaseAppModule)prStub.BaseObjectProvider.Find(port.Owner.Owner.Id);
                    // Nur AppModule haben resourcerequests
                    if (bObjApp.Resources.Count() > 0)
                    {
                        // Same matching rule as Start: input address, output address and type.
                        IBaseResourceRequest Req = bObjApp.Resources.Where(r => r.In == resource.Address 
                            && r.Out == resource.AddressOut 
                            && r.Typ == resource.Type).FirstOrDefault();
                        //Requestresource gefunden
                        if (Req != null && Req.HasText)
                        {
                            #region Ressourcetype ist Memory
                            if (resource.Type == ResourceType.Memory)
                            {
                                // Only the first row with this mapping is checked here; the count
                                // checks at the end catch any extra rows.
                                ProjectDebugDataSet.TableTextMemoryRow row = fDebugTestObjekt._ProjectDebugDataSet.TableTextMemory.Where(dr => dr.MAPPING == resource.Mapping).FirstOrDefault();
                                NUnit.Framework.Assert.NotNull(row, "Zeile mit Mapping-Wert = {0} wurde nicht in ProjectDebug.TableTextMemory gefunden", resource.Mapping);
                                NUnit.Framework.Assert.AreEqual(Req.UnitId, row.UNIT, "Unit falsch");
                                NUnit.Framework.Assert.AreEqual(Req.Factor, row.FACTOR, "Factor falsch");
                                GridPoint testPoint = new GridPoint(port.X + Req.X, port.Y + Req.Y);
                                NUnit.Framework.Assert.AreEqual(testPoint, (GridPoint)row.POSITION, "Position falsch");
                                NUnit.Framework.Assert.IsTrue(row.TEXTCREATEDELEGATE is DelegateTextCreate, "falsches Delegat");
                                NUnit.Framework.Assert.AreEqual("TextCreateMemory", ((DelegateTextCreate)row.TEXTCREATEDELEGATE).Method.Name, "falsche Methode");
                                if (row != null)
                                    dataSetMemoryRows++;
                            }
                            #endregion
                            #region Resourcetype ist timer
                            else if (resource.Type == ResourceType.Timer)
                            {
                                // Timer counterpart of the memory check above, against
                                // TableTextTimer and TextCreateTimer.
                                ProjectDebugDataSet.TableTextTimerRow row = fDebugTestObjekt._ProjectDebugDataSet.TableTextTimer.Where(dr => dr.MAPPING == resource.Mapping).FirstOrDefault();
                                NUnit.Framework.Assert.NotNull(row, "Zeile mit Mapping-Wert = {0} wurde nicht in ProjectDebug.TableTextTimer gefunden", resource.Mapping);
                                NUnit.Framework.Assert.AreEqual(Req.UnitId, row.UNIT, "Unit falsch");
                                NUnit.Framework.Assert.AreEqual(Req.Factor, row.FACTOR, "Factor falsch");
                                GridPoint testPoint = new GridPoint(port.X + Req.X, port.Y + Req.Y);
                                NUnit.Framework.Assert.AreEqual(testPoint, (GridPoint)row.POSITION, "Position falsch");
                                NUnit.Framework.Assert.IsTrue(row.TEXTCREATEDELEGATE is DelegateTextCreate, "falsches Delegat");
                                NUnit.Framework.Assert.AreEqual("TextCreateTimer", ((DelegateTextCreate)row.TEXTCREATEDELEGATE).Method.Name, "falsche Methode");
                                if (row != null)
                                    dataSetTimerRows++;
                            }
                            #endregion
                        }
                    }
                }
                // The totals must match exactly, so Start may not add label rows beyond those
                // verified above.
                NUnit.Framework.Assert.AreEqual(dataSetTimerRows,
                    fDebugTestObjekt._ProjectDebugDataSet.TableTextTimer.Count(),
                    "Falsche Anzahl der Zeilen in TableTextTimer");

                NUnit.Framework.Assert.AreEqual(dataSetMemoryRows,
                    fDebugTestObjekt._ProjectDebugDataSet.TableTextMemory.Count(),
                    "Falsche Anzahl der Zeilen in TableTextMemory");

                // The last DebugModeChanged value seen must be true after Start.
                NUnit.Framework.Assert.IsTrue(debugEventParam, "DebugModeChanged Event wurde nicht ausgelöst");
                #endregion
            }
            #endregion Debugging
            
            #region debugging stoppen
            [NUnit.Framework.Test]
            public void Test_Stop()
            {
                // Runs the stop scenario with reason 1, which calls Stop. test_StopDebugging
                // accepts 2 without calling anything, and any other value throws.
                test_StopDebugging(1);
            }
            #endregion   
         
            #region testDebugging stoppen
            /// <summary>
            /// Starts debugging on fresh stubs, stops it according to stopReason, then checks that
            /// both value handlers are gone and that DebugModeChanged last reported false.
            /// </summary>
            private void test_StopDebugging(int stopReason)
            {
                #region Vorbereitungen
                // DebugdatenStub
                DebugDataSourceStub debugDs = new DebugDataSourceStub();

                // ProjectStub anlegen
                ProjectStub prStub = new ProjectStub();

                // Projektdaten anlegen
                ProjectDataSet prDataSet = generateProjectDataSet();
                generateProjectOjects(prStub, prDataSet);

                // TestObjekt anlegen
                ProjectDebug fDebugTestObjekt = new ProjectDebug(prStub);

                // Eventhandler anmelden inklusive stub.
                bool debugEventRaised = false;
                bool debugEventParam = false;
                fDebugTestObjekt.DebugModeChanged += new DelegateDebugModeChanged(
                    (source, param) =>
                    {
                        debugEventRaised = true;
                        debugEventParam = param;
                    }
                    );

                fDebugTestObjekt.Start(debugDs);
                #endregion

                #region debugging stoppen
                if (stopReason == 1)
                    fDebugTestObjekt.Stop();
                else if (stopReason != 2)
                    throw new NotImplementedException();

                #region Überprüfen ob Eventhandler korrekt abgemeldet wurden
                // Überprüfen, ob Handler für EventMerkerChanged abgemeldet
                bool result = debugDs.IsRegisteredToMerkerChanged(new Action<DebugDataValue[]>(fDebugTestObjekt.handler_EventMerkerChanged));
                // After Stop the invocation lists must no longer contain the handlers. The stub
                // checks by delegate equality, as in Test_Start.
                NUnit.Framework.Assert.IsFalse(result, "ProjectDebug hat sich möglicherweise nicht am entsprechenden Event abgemeldet");

                // Überprüfen, ob Handler für EventSoftTimerChanged abgemeldet.
                result = debugDs.IsRegisteredToSoftTimerChanged(new Action<DebugDataValue[]>(fDebugTestObjekt.handler_EventSoftTimerChanged));
                NUnit.Framework.Assert.IsFalse(result, "ProjectDebug hat sich möglicherweise nicht am entsprechenden Event abgemeldet");


                #endregion

                // debugEventRaised is already true from Start; the false parameter checked next
                // shows that Stop raised the event.
                NUnit.Framework.Assert.IsTrue(debugEventRaised, "DebugModeChanged Event wurde nicht ausgelöst");
                NUnit.Framework.Assert.IsFalse(debugEventParam, "DebugModeChanged Event soll 'false' als Parameter übergeben");
                #endregion debugging stoppen
            }
            #endregion testDebugging stoppen

            #region Ereignisse
            /// <summary>
            /// Feeds two soft-timer values, then checks that each label equals what the row's own
            /// delegate produces for that value and that NewDebugData fired.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_NewSoftTimerValues()
            {
                #region Vorbereitungen
                // DebugdatenStub
                DebugDataSourceStub debugDs = new DebugDataSourceStub();

                // ProjectStub anlegen
                ProjectStub prStub = new ProjectStub();

                // Projektdaten anlegen
                ProjectDataSet prDataSet = generateProjectDataSet();
                generateProjectOjects(prStub, prDataSet);

                // TestObjekt anlegen
                ProjectDebug fDebugTestObjekt = new ProjectDebug(prStub);

                fDebugTestObjekt.Start(debugDs);

                // Eventhandler anmelden inklusive stub.
                bool newDebugDataRaised = false;
                // The handler is attached only after Start, so the render inside Start cannot set
                // the flag; only the timer update can.
                fDebugTestObjekt.NewDebugData += new Action(
                    () =>
                    {
                        newDebugDataRaised = true;
                    }
                );
                #endregion

                // Neue Signalanzeige generieren
                DebugDataValue[] debugData = new DebugDataValue[] { new DebugDataValue(5, 300), new DebugDataValue(8, 450) };
                // Mappings 5 and 8 are the timer resources whose addresses match requests of
                // modules 510 and 515 in the stub data.
                debugDs.Test_OnEventSoftTimerChanged(debugData);


                #region Überprüfungen Textdaten
                foreach (DebugDataValue debugEntry in debugData)
                {
                    ProjectDebugDataSet.TableTextTimerRow row = fDebugTestObjekt._ProjectDebugDataSet.TableTextTimer.Where(
                        dr =>
                        {
                            return dr.MAPPING == debugEntry.Number;
                        }).FirstOrDefault();
                    // The expected label is produced by calling the same delegate again with the
                    // raw value. Text, Width and Height must all match, which compares layout as
                    // well as content.
                    DelegateTextCreate del = (DelegateTextCreate)row.TEXTCREATEDELEGATE;
                    FormattedText result = del(debugEntry.Value, row.FACTOR, row.UNIT);
                    NUnit.Framework.Assert.IsTrue(row.FORMATTEDTEXT is FormattedText, "Wert der FormattedText Spalte in TableTextTimer Tabelle ist nicht korrekt");
                    NUnit.Framework.Assert.AreEqual(result.Text, ((FormattedText)row.FORMATTEDTEXT).Text, "Wert der FormattedText Spalte in TableTextTimer Tabelle ist nicht korrekt");
                    NUnit.Framework.Assert.AreEqual(result.Width, ((FormattedText)row.FORMATTEDTEXT).Width, "Wert der FormattedText Spalte in TableTextTimer Tabelle ist nicht korrekt");
                    NUnit.Framework.Assert.AreEqual(result.Height, ((FormattedText)row.FORMATTEDTEXT).Height, "Wert der FormattedText Spalte in TableTextTimer Tabelle ist nicht korrekt");
                }
                #endregion
                NUnit.Framework.Assert.IsTrue(newDebugDataRaised, "Das Ereignis NewDebugData wurde nicht ausgelöst");
            }

            /// <summary>
            /// Feeds six memory values covering Boolean, unbound numeric and bound resources.
            /// Boolean rows are checked by truth value, label rows against their delegate.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_NewMemoryValues()
            {
                #region Vorbereitungen
                // DebugdatenStub
                DebugDataSourceStub debugDs = new DebugDataSourceStub();

                // ProjectStub anlegen
                ProjectStub prStub = new ProjectStub();

                // Projektdaten anlegen
                ProjectDataSet prDataSet = generateProjectDataSet();
                generateProjectOjects(prStub, prDataSet);

                // TestObjekt anlegen
                ProjectDebug fDebugTestObjekt = new ProjectDebug(prStub);

                // Eventhandler anmelden inklusive stub.
                bool newDebugDataRaised = false;
                fDebugTestObjekt.NewDebugData += new Action(
                    () =>
                    {
                        newDebugDataRaised = true;
                    }
                );

                fDebugTestObjekt.Start(debugDs);
                #endregion

                // Neue Signalanzeige generieren
                DebugDataValue[] debugData = new DebugDataValue[] { 
                        new DebugDataValue(13, 1), 
                        new DebugDataValue(3, 45), 
                        new DebugDataValue(7, 1), 
                        new DebugDataValue(1, 0), 
                        new DebugDataValue(4, 4),
                        new DebugDataValue(2, 631)
                        };
                // Mappings 1 and 2 are Boolean nets, so 0 and 631 give false and true. Mappings 3,
                // 13 and the bound 4 and 7 are looked up in TableTextMemory.
                debugDs.Test_OnEventMerkerChanged(debugData);


                #region Überprüfungen Textdaten
                foreach (DebugDataValue debugEntry in debugData)
                {
                    // von Mapping zu Zeile
                    ProjectDebugDataSet.TableBoolRow boolRow = fDebugTestObjekt._ProjectDebugDataSet.TableBool.Where(
                        dr =>
                        {
                            return dr.MAPPING == debugEntry.Number;
                        }).FirstOrDefault();

                    if (boolRow != null)
                    {
                        // The expected truth is value above 0, which for an unsigned value equals
                        // Start's non-zero rule.
                        int refValue = debugEntry.Value <= 0 ? 0 : 1;
                        NUnit.Framework.Assert.AreEqual(refValue == 1, boolRow.VALUE, "Wert der Value Spalte in TableBool Tabelle ist nicht korrekt");
                    }
                    else
                    {
                        ProjectDebugDataSet.TableTextMemoryRow row = fDebugTestObjekt._ProjectDebugDataSet.TableTextMemory.Where(
                            dr =>
                            {
                                return dr.MAPPING == debugEntry.Number;
                            }).FirstOrDefault();
                        NUnit.Framework.Assert.NotNull(row, "Zeile für die gegebene Mapping wurde nicht gefunden in ProjectDebugDataSet");
                        // Resultat
                        DelegateTextCreate del = (DelegateTextCreate)row.TEXTCREATEDELEGATE;
                        FormattedText result = del(debugEntry.Value, row.FACTOR, row.UNIT);
                        NUnit.Framework.Assert.IsTrue(row.FORMATTEDTEXT is FormattedText, "Wert der FormattedText Spalte in TableTextMemory Tabelle ist nicht korrekt");
                        NUnit.Framework.Assert.AreEqual(result.Text, ((FormattedText)row.FORMATTEDTEXT).Text, "Wert der FormattedText Spalte in TableTextMemory Tabelle ist nicht korrekt");
                        NUnit.Framework.Assert.AreEqual(result.Width, ((FormattedText)row.FORMATTEDTEXT).Width, "Wert der FormattedText Spalte in TableTextMemory Tabelle ist nicht korrekt");
                        NUnit.Framework.Assert.AreEqual(result.Height, ((FormattedText)row.FORMATTEDTEXT).Height, "Wert der FormattedText Spalte in TableTextMemory Tabelle ist nicht korrekt");
                    }
                }
                #endregion
                NUnit.Framework.Assert.IsTrue(newDebugDataRaised, "Das Ereignis NewDebugData wurde nicht ausgelöst");
            }

            #endregion Ereignisse

            /// <summary>
            /// Swaps in a hand-made data set, then expects each Boolean row's INDEX to return its
            /// VALUE and the absent index 999 to return null.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_GetBoolResourceByIndex()
            {
                #region Vorbereitungen
                // ProjectStub anlegen
                ProjectStub prStub = new ProjectStub();

                // TestObjekt anlegen
                ProjectDebug fDebugTestObjekt = new ProjectDebug(prStub);
                // The fixture is nested in ProjectDebug, so it can replace the private data set
                // directly and bypass Start.
                fDebugTestObjekt._ProjectDebugDataSet = generateProjectDebugDataSet();

                List<KeyValuePair<int, bool?>> exct = new List<KeyValuePair<int, bool?>>();
                foreach (ProjectDebugDataSet.TableBoolRow boolRow in fDebugTestObjekt._ProjectDebugDataSet.TableBool.Rows)
                {
                    exct.Add(new KeyValuePair<int, bool?>(boolRow.INDEX, boolRow.VALUE));
                }
                exct.Add(new KeyValuePair<int,bool?>(999, null));
                #endregion

                foreach (KeyValuePair<int, bool?> kvp in exct)
                {
                    NUnit.Framework.Assert.AreEqual(kvp.Value, fDebugTestObjekt.GetBoolResourceByIndex(kvp.Key), "Falscher Wert wurde zurückgegeben");
                }
            }

            [NUnit.Framework.Test]
            public void Test_Draw()
            {
                // Test nicht möglich !ReferenzNr:31195
            }
            #endregion Methoden

            #region private Methoden
            #region TextCreate
            /// <summary>
            /// Checks TextCreateMemory against the same division and concatenation. The first four
            /// cases use unit ids present in the stub messages; the last two use an empty and a
            /// null id and must give the bare number.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_TextCreateMemory()
            {
                #region VOrbereitungen
                // ProjectStub anlegen
                ProjectStub prStub = new ProjectStub();
                // Messages zum abfragen resetten
                _Messages.AbgefragteMsgIds.Clear();

                // TestObjekt anlegen
                ProjectDebug fDebugTestObjekt = new ProjectDebug(prStub);

                // Paired by index: 10/10 = 1, 15/0.1, 50/1 = 50 and 300/100 = 3, then 1/1 twice
                // for the cases without a unit.
                uint[] rawValues = new uint[] { 10, 15, 50, 300, 1, 1 };
                double[] ratios = new double[] { 10, 0.1, 1, 100, 1, 1 };
                string[] unitIds = { "Cyvofen_Id_ResUNitA", "Cyvofen_Id_ResUNitB", "Cyvofen_Id_ResUNitC", "Cyvofen_Id_ResUNitA", String.Empty, null };
                #endregion

                for (int i = 0; i < rawValues.Length; i++)
                {
                    string numbers = (rawValues[i] / ratios[i]).ToString();
                    if (i < 4)
                    {
                        string unit = _Messages.IdAndMsgPairs.Find(a => a.Key == unitIds[i]).Value;
                        string excpettedMessage = numbers + " " + unit;
                        FormattedText result = fDebugTestObjekt.TextCreateMemory(rawValues[i], ratios[i], unitIds[i]);
                        NUnit.Framework.Assert.AreEqual(excpettedMessage, result.Text, "Ergebniss wurde falsch erstellt in der Methode");
                        // Besides the text, the unit id must have been requested from the stub, so
                        // a formatter that built the unit text without Messages.Global would fail.
                        NUnit.Framework.Assert.Contains(unitIds[i], _Messages.AbgefragteMsgIds, "Es wurde nie eine Message mit dieser MessageId abgefragt");
                    }
                    else
                    {
                        FormattedText result = fDebugTestObjekt.TextCreateMemory(rawValues[i], ratios[i], unitIds[i]);
                        NUnit.Framework.Assert.AreEqual(numbers, result.Text, "Ergebniss wurde falsch erstellt in der Methode");
                    }
                }
            }

            /// <summary>
            /// Same scheme for TextCreateTimer with timer unit ids; raw 104 with factor 1 must give
            /// 104 ticks.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_TextCreateTimer()
            {
                #region VOrbereitungen
                // ProjectStub anlegen
                ProjectStub prStub = new ProjectStub();
                // Messages zum abfragen resetten
                _Messages.AbgefragteMsgIds.Clear();

                // TestObjekt anlegen
                ProjectDebug fDebugTestObjekt = new ProjectDebug(prStub);

                uint[] rawValues = new uint[] { 104, 156, 5, 3300, 1, 1};
                double[] ratios = new double[] { 1, 10, 10, 0.1, 1, 1};
                string[] unitIds = { "Cyvofen_Id_aTimer", "Cyvofen_Id_aTimer", "Cyvofen_Id_bTimer", "Cyvofen_Id_aTimer", String.Empty, null };
                #endregion

                for (int i = 0; i < rawValues.Length; i++)
                {
                    string numbers = (rawValues[i] / ratios[i]).ToString();
                    if (i < 4)
                    {
                        string unit = _Messages.IdAndMsgPairs.Find(a => a.Key == unitIds[i]).Value;
                        string excpettedMessage = numbers + " " + unit;
                        FormattedText result = fDebugTestObjekt.TextCreateTimer(rawValues[i], ratios[i], unitIds[i]);
                        NUnit.Framework.Assert.AreEqual(excpettedMessage, result.Text, "Ergebniss wurde falsch erstellt in der Methode");
                        NUnit.Framework.Assert.Contains(unitIds[i], _Messages.AbgefragteMsgIds, "Es wurde nie eine Message mit dieser MessageId abgefragt");
                    }
                    else
                    {
                        FormattedText result = fDebugTestObjekt.TextCreateTimer(rawValues[i], ratios[i], unitIds[i]);
                        NUnit.Framework.Assert.AreEqual(numbers, result.Text, "Ergebniss wurde falsch erstellt in der Methode");
                    }
                }
            }

            [NUnit.Framework.Test]
            public void Test_TextCreateSignedDecimal()
            {
                #region VOrbereitungen
                // ProjectStub anlegen
                ProjectStub prStub = new ProjectStub();
                // Messages zum abfragen resetten
                _Messages.AbgefragteMsgIds.Clear();

                // TestObjekt anlegen
                ProjectDebug fDebugTestObjekt = new ProjectDebug(prStub);

                uint[] rawValues = new uint[] { uint.MaxValue, 758, 17, 0xffff2a40, 1, 1 };
                double[] ratios = new double[] { 1, 10, 100, 0.1, 1, 1 };
                string[] unitIds = { "Cyvofen_Id_aTimer", "Cyvofen_Id_aTimer", "Cyvofen_Id_bTimer", "Cyvofen_Id_aTimer", String.Empty, null };
                #endregion

                for (int i = 0; i < rawValues.Length; i++)
                {
                    // GetBytes followed by ToInt32 with the same byte order reinterprets the bits
                    // exactly as the (int) cast in the formatter does.
                    byte[] bytes = BitConverter.GetBytes(rawValues[i]);
                    int value = BitConverter.ToInt32(bytes, 0);
                    string numbers = (value / ratios[i]).ToString();
                    if (i < 4)
                    {
                        string unit = _Messages.IdAndMsgPairs.Find(a => a.Key == unitIds[i]).Value;
                        string excpettedMessage = numbers + " " + unit;
                        FormattedText result = fDebugTestObjekt.TextCreateSignedDecimal(rawValues[i], ratios[i], unitIds[i]);
                        NUnit.Framework.Assert.AreEqual(excpettedMessage, result.Text, "Ergebniss wurde falsch erstellt in der Methode");
                        NUnit.Framework.Assert.Contains(unitIds[i], _Messages.AbgefragteMsgIds, "Es wurde nie eine Message mit dieser MessageId abgefragt");
                    }
                    else
                    {
                        FormattedText result = fDebugTestObjekt.TextCreateSignedDecimal(rawValues[i], ratios[i], unitIds[i]);
                        NUnit.Framework.Assert.AreEqual(numbers, result.Text, "Ergebniss wurde falsch erstellt in der Methode");
                    }
                }
            }

            /// <summary>
            /// Passes factor 11 and a unit id absent from the stub table to show that both are
            /// ignored: 17 must render as 0x00000011 and be left-aligned.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_TextCreateMessage()
            {
                #region VOrbereitungen
                // ProjectStub anlegen
                ProjectStub prStub = new ProjectStub();
                // Messages zum abfragen resetten
                _Messages.AbgefragteMsgIds.Clear();

                // TestObjekt anlegen
                ProjectDebug fDebugTestObjekt = new ProjectDebug(prStub);

                uint[] rawValues = new uint[] { uint.MaxValue, 758, 17, 0xffff2a40, 1, 11};
                #endregion
                for (int i = 0; i < rawValues.Length; i++)
                {
                    string numbers = string.Format("0x{0}", rawValues[i].ToString("x8"));
                    FormattedText result = fDebugTestObjekt.TextCreateMessage(rawValues[i], 11, "Hallo");
                    NUnit.Framework.Assert.AreEqual(numbers, result.Text, "Ergebniss wurde falsch erstellt in der Methode");
                    NUnit.Framework.Assert.AreEqual(TextAlignment.Left, result.TextAlignment, "Ergebniss wurde falsch erstellt in der Methode");
                }
            }

            /// <summary>
            /// Right-aligned variant, again with an arbitrary factor and unit; 65 must become
            /// 0x00000041 with alignment Right.
            /// </summary>
            [NUnit.Framework.Test]
            public void Test_TextCreateMessageRightAlign()
            {
                #region VOrbereitungen
                // ProjectStub anlegen
                ProjectStub prStub = new ProjectStub();
                // Messages zum abfragen resetten
                _Messages.AbgefragteMsgIds.Clear();

                // TestObjekt anlegen
                ProjectDebug fDebugTestObjekt = new ProjectDebug(prStub);

                uint[] rawValues = new uint[] { 0xfff6ffff, 9462, 65, 0xafff2a40, 2, 111};
                #endregion
                for (int i = 0; i < rawValues.Length; i++)
                {
                    string numbers = string.Format("0x{0}", rawValues[i].ToString("x8"));
                    FormattedText result = fDebugTestObjekt.TextCreateMessageRightAlign(rawValues[i], 1231, "Hallo_Hui");
                    NUnit.Framework.Assert.AreEqual(numbers, result.Text, "Ergebniss wurde falsch erstellt in der Methode");
                    NUnit.Framework.Assert.AreEqual(TextAlignment.Right, result.TextAlignment, "Ergebniss wurde falsch erstellt in der Methode");
                }
            }
            #endregion TextCreate
            #endregion private Methoden
            #endregion tests

            #region static Methoden
          
            /// <summary>
            /// generiert die ProjectObjekte
            /// </summary>
            /// <param name="project">Project</param>
            /// <param name="dataSet">Datenquelle</param>
            private static void generateProjectOjects(iProject project, ProjectDataSet dataSet)
            {
                // generiere Resourcen
                ProjectGetResourcesStub rs = (ProjectGetResourcesStub)project.Get.Resources;
                // Copies each table of the project data set into the matching stub list, reached
                // by casting the project's lookups to their stub types. It then builds one
                // BaseAppModuleStub per passive module with its resource requests.
                foreach (ProjectDataSet.ResourcesRow resRow in dataSet.Resources)
                {
                    rs._ResourceItems.Add(new ResourceItem(ProjectGet.GetDataItemElementsFromDataRow(resRow), project));
                }

                // generiere ActiveConnectors
                ProjectGetActiveConnectorStub aCC = (ProjectGetActiveConnectorStub)project.Get.ActiveConnector;
                foreach (ProjectDataSet.ActiveConnectorsRow acRow in dataSet.ActiveConnectors)
                {
                    DataItemElement[] diE = ProjectGet.GetDataItemElementsFromDataRow(acRow);
                    // Rows of the non-resource tables are added only when
                    // GetDataItemElementsFromDataRow returns elements.
                    if (diE != null)
                        aCC._ActiveConnectors.Add(new ActiveConnector(diE, project));
                }
                
                // generiere ActivePorts
                ProjectGetActivePortStub aPC = (ProjectGetActivePortStub)project.Get.ActivePort;
                foreach (ProjectDataSet.ActivePortsRow apRow in dataSet.ActivePorts)
                {
                    DataItemElement[] diE = ProjectGet.GetDataItemElementsFromDataRow(apRow);
                    if (diE != null)
                        aPC._ActivePorts.Add(new ActivePort(diE, project));
                }

                // generiere PassivePorts
                ProjectGetPassivePortStub pPC = (ProjectGetPassivePortStub)project.Get.PassivePort;
                foreach (ProjectDataSet.PassivePortsRow ppRow in dataSet.PassivePorts)
                {
                    DataItemElement[] diE = ProjectGet.GetDataItemElementsFromDataRow(ppRow);
                    if (diE != null)
                        pPC._PassivePorts.Add(new PassivePort(diE, project));
                }

                // generiere PassiveAppModules
                ProjectGetPassiveAppModuleStubTemplate pAPM = (ProjectGetPassiveAppModuleStubTemplate)project.Get.PassiveAppModul;
                foreach (ProjectDataSet.PassiveModulesRow papmRow in dataSet.PassiveModules)
                {
                    DataItemElement[] diE = ProjectGet.GetDataItemElementsFromDataRow(papmRow);
                    if (diE != null)
                        pAPM._PassiveAppModules.Add(new PassiveAppModule(diE, project));
                }
                
                // generiere ResourceRequests
                BaseObjectProviderStub bo = (BaseObjectProviderStub)project.BaseObjectProvider;
                // Each app module stub gets the passive module's Id, which
                // BaseObjectProviderStub.Find matches when Start follows a port to its module.
                foreach (IPassiveAppModule pam in pAPM._PassiveAppModules)
                {

                    BaseAppModuleStub bStub = new BaseAppModuleStub();
                    bStub._Id = pam.Id;
                    // Requests come from generateResourceRequests keyed by module id; each DataRow
                    // becomes one BaseResourceRequest.
                    DataTable appMod = generateResourceRequests(pam.Id);
                    foreach (DataRow row in appMod.Rows)
                    {
                        bStub._Resources.Add(new BaseResourceRequest(row));
                    }
                    bo._BaseObjects.Add(bStub);
                }

            }

            /// <summary>
            /// ResourceRequests generieren
            /// </summary>
            /// <param name="appModuleId">applicationmoduleId</param>
            /// <returns></returns>
            private static DataTable generateResourceRequests(string appModuleId)
            {
                // Builds a module's resource request table with string columns. The module id
                // decides the rows; an unknown id, such as module 525, yields a table with no
                // columns and no rows.
                DataTable resourceRequests = new DataTable("RESOURCE-REQUEST");
                switch (appModuleId)
                {
                    // Module 510: one memory request (in 1, out 2) and one timer request (in 3,
                    // out 4), each with a unit id, factor and grid offset.
                    case "Cyvofen_Id_AppModule_510":
                        resourceRequests.Columns.Add("TYP", typeof(string));
                        resourceRequests.Columns.Add("IN", typeof(string));
                        resourceRequests.Columns.Add("OUT", typeof(string));
                        resourceRequests.Columns.Add("UNIT_ID", typeof(string));
                        resourceRequests.Columns.Add("FACTOR", typeof(string));
                        resourceRequests.Columns.Add("X", typeof(string));
                        resourceRequests.Columns.Add("Y", typeof(string));

                        resourceRequests.Rows.Add(new object[] { "Memory", "1", "2", "Cyvofen_Id_ResUNit", "0.5", "10", "15" });
                        resourceRequests.Rows.Add(new object[] { "Timer", "3", "4", "Cyvofen_Id_aTimer", "1.5", "2", "8" });

                        break;
                    // Module 515: two memory and two timer requests; the second timer request uses
                    // factor 0.1.
                    case "Cyvofen_Id_AppModule_515":
                        resourceRequests.Columns.Add("TYP", typeof(string));
                        resourceRequests.Columns.Add("IN", typeof(string));
                        resourceRequests.Columns.Add("OUT", typeof(string));
                        resourceRequests.Columns.Add("UNIT_ID", typeof(string));
                        resourceRequests.Columns.Add("FACTOR", typeof(string));
                        resourceRequests.Columns.Add("X", typeof(string));
                        resourceRequests.Columns.Add("Y", typeof(string));

                        resourceRequests.Rows.Add(new object[] { "Memory", "1", "2", "Cyvofen_Id_ResUNit", "0.5", "10", "15" });
                        resourceRequests.Rows.Add(new object[] { "Memory", "3", "4", "Cyvofen_Id_ResUNit", "2", "13", "25" });

                        resourceRequests.Rows.Add(new object[] { "Timer", "5", "6", "Cyvofen_Id_aTimer", "1.5", "2", "8" });
                        resourceRequests.Rows.Add(new object[] { "Timer", "7", "8", "Cyvofen_Id_aTimer", "0.1", "3", "10" });
                        break;
                    // Module 520 declares only TYP, IN and OUT, so its requests carry no unit,
                    // factor or offset columns.
                    case "Cyvofen_Id_AppModule_520":
                        resourceRequests.Columns.Add("TYP", typeof(string));
                        resourceRequests.Columns.Add("IN", typeof(string));
                        resourceRequests.Columns.Add("OUT", typeof(string));

                        resourceRequests.Rows.Add(new object[] { "Memory", "1", "2" });
                        resourceRequests.Rows.Add(new object[] { "Timer", "5", "6" });
                        break;
                }
                return resourceRequests;
            }

            /// <summary>
            /// generiert Projektdaten
            /// </summary>
            /// <returns></returns>
            private static ProjectDataSet generateProjectDataSet()
            {
                // Builds the project data for the Start tests. It holds unbound memory resources
                // on two Boolean nets, one Decimal net, two SignedDecimal nets and one Message
                // net, plus bound memory and timer resources on modules 510, 515, 520 and 525.
                ProjectDataSet pdSDataSet = new ProjectDataSet();
                #region Resource 1
                // Resource 1
                ProjectDataSet.ResourcesRow resRow = pdSDataSet.Resources.NewResourcesRow();
                // Mapping 1 has no binding, so Start reads the net numbered by this resource's
                // INDEX and finds the Boolean source connector below.
                resRow.TYP = ResourceType.Memory;
                resRow.ADDRESS = -1;
                resRow.MAPPING = 1;
                pdSDataSet.Resources.AddResourcesRow(resRow);
                // Source1
                // X-Position meines Connectors
                // Y-Position meines Connectors
                ProjectDataSet.ActiveConnectorsRow ac1aRow = pdSDataSet.ActiveConnectors.NewActiveConnectorsRow();
                ac1aRow.ID = "Cyvofen_Id_TestAppModule_Connector_Output1";
                ac1aRow.DATA_TYPE = BaseConnectorDataType.Boolean.ToString();
                ac1aRow.DATA_DIRECTION = "Senke";
                // Only this connector sets IS_SOURCE, so NetSource returns it for this net.
                ac1aRow.IS_SOURCE = true;
                ac1aRow.CONNECTED = true;
                // NET is set to the resource's INDEX because Start looks nets up by
                // resource.Index.
                ac1aRow.NET = resRow.INDEX;
                ac1aRow.X = 1;
                ac1aRow.Y = 1;
                pdSDataSet.ActiveConnectors.AddActiveConnectorsRow(ac1aRow);

                // Source2
                // X-Position meines Connectors
                // Y-Position meines Connectors
                ProjectDataSet.ActiveConnectorsRow ac1bRow = pdSDataSet.ActiveConnectors.NewActiveConnectorsRow();
                ac1bRow.ID = "Cyvofen_Id_TestAppModule_Connector_Input1";
                ac1bRow.DATA_TYPE = BaseConnectorDataType.Boolean.ToString();
                ac1bRow.DATA_DIRECTION = "Quelle";
                ac1bRow.CONNECTED = true;
                ac1bRow.NET = resRow.INDEX;
                ac1bRow.X = 11;
                ac1bRow.Y = 11;
                pdSDataSet.ActiveConnectors.AddActiveConnectorsRow(ac1bRow);
                #endregion

                #region Resource 2
                // Resource 2
                resRow = pdSDataSet.Resources.NewResourcesRow();
                // Mapping 2 repeats the Boolean layout at other positions; its two connectors
                // still produce a single TableBool row.
                resRow.TYP = ResourceType.Memory;
                resRow.ADDRESS = -1;
                resRow.MAPPING = 2;
                pdSDataSet.Resources.AddResourcesRow(resRow);
                // Source1
                // X-Position meines Connectors
                // Y-Position meines Connectors
                ProjectDataSet.ActiveConnectorsRow ac2aRow = pdSDataSet.ActiveConnectors.NewActiveConnectorsRow();
                ac2aRow.ID = "Cyvofen_Id_TestAppModule_Connector_Output1";
                ac2aRow.DATA_TYPE = BaseConnectorDataType.Boolean.ToString();
                ac2aRow.DATA_DIRECTION = "Quelle";
                ac2aRow.IS_SOURCE = true;
                ac2aRow.NET = resRow.INDEX;
                ac2aRow.X = 111;
                ac2aRow.Y = 111;
                pdSDataSet.ActiveConnectors.AddActiveConnectorsRow(ac2aRow);

                // Source2
                // X-Position meines Connectors
                // Y-Position meines Connectors
                ProjectDataSet.ActiveConnectorsRow ac2bRow = pdSDataSet.ActiveConnectors.NewActiveConnectorsRow();
                ac2bRow.ID = "Cyvofen_Id_TestAppModule_Connector_Input1";
                ac2bRow.DATA_TYPE = BaseConnectorDataType.Boolean.ToString();
                ac2bRow.DATA_DIRECTION = "Quelle";
                ac2bRow.CONNECTED = true;
                ac2bRow.NET = resRow.INDEX;
                ac2bRow.X = 1111;
                ac2bRow.Y = 1111;
                pdSDataSet.ActiveConnectors.AddActiveConnectorsRow(ac2bRow);
                #endregion

                #region Resource 3
                // Resource 3
                resRow = pdSDataSet.Resources.NewResourcesRow();
                // Mapping 3 sits on a Decimal net with one source and one non-source connector,
                // each tied through an active port to its own passive port. Start takes unit and
                // factor from the source side.
                resRow.TYP = ResourceType.Memory;
                resRow.ADDRESS = -1;
                resRow.MAPPING = 3;
                pdSDataSet.Resources.AddResourcesRow(resRow);
                // PassivePort 1
                ProjectDataSet.PassivePortsRow pp1Row = pdSDataSet.PassivePorts.NewPassivePortsRow();
                pp1Row.ID = "PassivePort1";
                pp1Row.UNIT = "Cyvofen_Id_ResUNit";
                // Factor 10 means raw values are shown divided by ten.
                pp1Row.FACTOR = 10;
                pdSDataSet.PassivePorts.AddPassivePortsRow(pp1Row);

                ProjectDataSet.ActivePortsRow ap1Row = pdSDataSet.ActivePorts.NewActivePortsRow();
                ap1Row.ID = "ActivePort1";
                ap1Row.BIND_INDEX = pp1Row.INDEX;
                ap1Row.BIND_TABLE_NAME = PassivePort.Table_Name;
                pdSDataSet.ActivePorts.AddActivePortsRow(ap1Row);

                // Source1
                // X-Position meines Connectors
                // Y-Position meines Connectors
                ProjectDataSet.ActiveConnectorsRow ac3aRow = pdSDataSet.ActiveConnectors.NewActiveConnectorsRow();
                // Binding the connector to an active port lets the test walk from the source
                // connector to its passive port.
                ac3aRow.BIND_TABLE_NAME = ActivePort.Table_Name;
                ac3aRow.BIND_INDEX = ap1Row.INDEX;
                ac3aRow.ID = "Cyvofen_Id_TestAppModule_Connector_Output1";
                ac3aRow.DATA_TYPE = BaseConnectorDataType.Decimal.ToString();
                ac3aRow.DATA_DIRECTION = "Quelle";
                ac3aRow.IS_SOURCE = true;
                ac3aRow.NET = resRow.INDEX;
                ac3aRow.X = 34;
                ac3aRow.Y = 134;
                pdSDataSet.ActiveConnectors.AddActiveConnectorsRow(ac3aRow);

                // PassivePort 2
                ProjectDataSet.PassivePortsRow pp2Row = pdSDataSet.PassivePorts.NewPassivePortsRow();
                pp2Row.ID = "PassivePort2";
                pp2Row.UNIT = "Cyvofen_Id_ResUNit2";
                pp2Row.FACTOR = 10;
                pdSDataSet.PassivePorts.AddPassivePortsRow(pp2Row);

                ProjectDataSet.ActivePortsRow ap2Row = pdSDataSet.ActivePorts.NewActivePortsRow();
                ap2Row.ID = "ActivePort2";
                ap2Row.BIND_INDEX = pp2Row.INDEX;
                ap2Row.BIND_TABLE_NAME = PassivePort.Table_Name;
                pdSDataSet.ActivePorts.AddActivePortsRow(ap2Row);

                // Source2
                // X-Position meines Connectors
                // Y-Position meines Connectors
                ProjectDataSet.ActiveConnectorsRow ac3bRow = pdSDataSet.ActiveConnectors.NewActiveConnectorsRow();
                ac3bRow.BIND_TABLE_NAME = ActivePort.Table_Name;
                ac3bRow.BIND_INDEX = ap2Row.INDEX;
                ac3bRow.ID = "Cyvofen_Id_TestAppModule_Connector_Input1";
                ac3bRow.DATA_TYPE = BaseConnectorDataType.Decimal.ToString();
                ac3bRow.DATA_DIRECTION = "Quelle";
                ac3bRow.CONNECTED = true;
                ac3bRow.NET = resRow.INDEX;
                // The non-source connector at (65,165) gets its right-aligned label anchored at
                // (66,165).
                ac3bRow.X = 65;
                ac3bRow.Y = 165;
                pdSDataSet.ActiveConnectors.AddActiveConnectorsRow(ac3bRow);
                #endregion

                #region Resource 4
                // Passivemodule1
                ProjectDataSet.PassiveModulesRow PAMR = pdSDataSet.PassiveModules.NewPassiveModulesRow();
                // Module 510 with its passive and active port. Mapping 4 (memory, in 1 and out 2)
                // and mapping 5 (timer, in 3 and out 4) match its two requests.
                PAMR.ID = "Cyvofen_Id_AppModule_510";
                pdSDataSet.PassiveModules.AddPassiveModulesRow(PAMR);

                // PassivePorts3
                ProjectDataSet.PassivePortsRow pp3Row = pdSDataSet.PassivePorts.NewPassivePortsRow();
                pp3Row.ID = "PassivePort3";
                pp3Row.BIND_INDEX = PAMR.INDEX;
                pp3Row.BIND_TABLE_NAME = PassiveAppModule.Table_Name;
                pdSDataSet.PassivePorts.AddPassivePortsRow(pp3Row);

                // ActivePort3
                ProjectDataSet.ActivePortsRow ap3Row = pdSDataSet.ActivePorts.NewActivePortsRow();
                ap3Row.ID = "ActivePort3";
                ap3Row.BIND_INDEX = pp3Row.INDEX;
                ap3Row.BIND_TABLE_NAME = PassivePort.Table_Name;
                pdSDataSet.ActivePorts.AddActivePortsRow(ap3Row);

                // Resource3
                resRow = pdSDataSet.Resources.NewResourcesRow();
                resRow.TYP = ResourceType.Memory;
                resRow.ADDRESS = 1;
                resRow.ADDRESS_OUT = 2;
                resRow.MAPPING = 4;
                // Setting BIND_TABLE_NAME makes Start take the bound path, and BIND_INDEX names
                // the active port it looks up.
                resRow.BIND_INDEX = ap3Row.INDEX;
                resRow.BIND_TABLE_NAME = ActivePort.Table_Name;
                pdSDataSet.Resources.AddResourcesRow(resRow);

                // Resource4
                resRow = pdSDataSet.Resources.NewResourcesRow();
                resRow.TYP = ResourceType.Timer;
                resRow.ADDRESS = 3;
                resRow.ADDRESS_OUT = 4;
                resRow.MAPPING = 5;
                resRow.BIND_INDEX = ap3Row.INDEX;
                resRow.BIND_TABLE_NAME = ActivePort.Table_Name;
                pdSDataSet.Resources.AddResourcesRow(resRow);

                // Passivemodule2
                PAMR = pdSDataSet.PassiveModules.NewPassiveModulesRow();
                // Module 515: mappings 6 and 7 match its memory requests, and mappings 8 and 9
                // match its timer requests.
                PAMR.ID = "Cyvofen_Id_AppModule_515";
                pdSDataSet.PassiveModules.AddPassiveModulesRow(PAMR);

                // PassivePorts4
                ProjectDataSet.PassivePortsRow pp4Row = pdSDataSet.PassivePorts.NewPassivePortsRow();
                pp4Row.ID = "PassivePort4";
                pp4Row.BIND_INDEX = PAMR.INDEX;
                pp4Row.BIND_TABLE_NAME = PassiveAppModule.Table_Name;
                pdSDataSet.PassivePorts.AddPassivePortsRow(pp4Row);

                // ActivePort4
                ProjectDataSet.ActivePortsRow ap4Row = pdSDataSet.ActivePorts.NewActivePortsRow();
                ap4Row.ID = "ActivePort4";
                ap4Row.BIND_INDEX = pp4Row.INDEX;
                ap4Row.BIND_TABLE_NAME = PassivePort.Table_Name;
                pdSDataSet.ActivePorts.AddActivePortsRow(ap4Row);

                // Resource5
                resRow = pdSDataSet.Resources.NewResourcesRow();
                resRow.TYP = ResourceType.Memory;
                resRow.ADDRESS = 1;
                resRow.ADDRESS_OUT = 2;
                resRow.MAPPING = 6;
                resRow.BIND_INDEX = ap4Row.INDEX;
                resRow.BIND_TABLE_NAME = ActivePort.Table_Name;
                pdSDataSet.Resources.AddResourcesRow(resRow);

                // Resource6
                resRow = pdSDataSet.Resources.NewResourcesRow();
                resRow.TYP = ResourceType.Memory;
                resRow.ADDRESS = 3;
                resRow.ADDRESS_OUT = 4;
                resRow.MAPPING = 7;
                resRow.BIND_INDEX = ap4Row.INDEX;
                resRow.BIND_TABLE_NAME = ActivePort.Table_Name;
                pdSDataSet.Resources.AddResourcesRow(resRow);

                // Resource7
                resRow = pdSDataSet.Resources.NewResourcesRow();
                resRow.TYP = ResourceType.Timer;
                resRow.ADDRESS = 5;
                resRow.ADDRESS_OUT = 6;
                resRow.MAPPING = 8;
                resRow.BIND_INDEX = ap4Row.INDEX;
                resRow.BIND_TABLE_NAME = ActivePort.Table_Name;
                pdSDataSet.Resources.AddResourcesRow(resRow);

                // Resource8
                resRow = pdSDataSet.Resources.NewResourcesRow();
                resRow.TYP = ResourceType.Timer;
                resRow.ADDRESS = 7;
                resRow.ADDRESS_OUT = 8;
                resRow.MAPPING = 9;
                resRow.BIND_INDEX = ap4Row.INDEX;
                resRow.BIND_TABLE_NAME = ActivePort.Table_Name;
                pdSDataSet.Resources.AddResourcesRow(resRow);


                // Passivemodule3
                PAMR = pdSDataSet.PassiveModules.NewPassiveModulesRow();
                // Module 520: mappings 10 and 11 match its requests by address and type, but those
                // requests declare no unit, factor or offset.
                PAMR.ID = "Cyvofen_Id_AppModule_520";
                pdSDataSet.PassiveModules.AddPassiveModulesRow(PAMR);

                // PassivePorts5
                ProjectDataSet.PassivePortsRow pp5Row = pdSDataSet.PassivePorts.NewPassivePortsRow();
                pp5Row.ID = "PassivePort5";
                pp5Row.BIND_INDEX = PAMR.INDEX;
                pp5Row.BIND_TABLE_NAME = PassiveAppModule.Table_Name;
                pdSDataSet.PassivePorts.AddPassivePortsRow(pp5Row);

                // ActivePort5
                ProjectDataSet.ActivePortsRow ap5Row = pdSDataSet.ActivePorts.NewActivePortsRow();
                ap5Row.ID = "ActivePort5";
                ap5Row.BIND_INDEX = pp5Row.INDEX;
                ap5Row.BIND_TABLE_NAME = PassivePort.Table_Name;
                pdSDataSet.ActivePorts.AddActivePortsRow(ap5Row);

                // Resource9
                resRow = pdSDataSet.Resources.NewResourcesRow();
                resRow.TYP = ResourceType.Memory;
                resRow.ADDRESS = 1;
                resRow.ADDRESS_OUT = 2;
                resRow.MAPPING = 10;
                resRow.BIND_INDEX = ap5Row.INDEX;
                resRow.BIND_TABLE_NAME = ActivePort.Table_Name;
                pdSDataSet.Resources.AddResourcesRow(resRow);

                // Resource10
                resRow = pdSDataSet.Resources.NewResourcesRow();
                resRow.TYP = ResourceType.Timer;
                resRow.ADDRESS = 5;
                resRow.ADDRESS_OUT = 6;
                resRow.MAPPING = 11;
                resRow.BIND_INDEX = ap5Row.INDEX;
                resRow.BIND_TABLE_NAME = ActivePort.Table_Name;
                pdSDataSet.Resources.AddResourcesRow(resRow);

                // Passivemodule4
                PAMR = pdSDataSet.PassiveModules.NewPassiveModulesRow();
                // Module 525 gets no requests, so mapping 12, which is bound to it, finds no match
                // and gets only its TableMemory row.
                PAMR.ID = "Cyvofen_Id_AppModule_525";
                pdSDataSet.PassiveModules.AddPassiveModulesRow(PAMR);

                // PassivePorts6
                ProjectDataSet.PassivePortsRow pp6Row = pdSDataSet.PassivePorts.NewPassivePortsRow();
                pp6Row.ID = "PassivePort6";
                pp6Row.BIND_INDEX = PAMR.INDEX;
                pp6Row.BIND_TABLE_NAME = PassiveAppModule.Table_Name;
                pdSDataSet.PassivePorts.AddPassivePortsRow(pp6Row);

                // ActivePort6
                ProjectDataSet.ActivePortsRow ap6Row = pdSDataSet.ActivePorts.NewActivePortsRow();
                ap6Row.ID = "ActivePort6";
                ap6Row.BIND_INDEX = pp6Row.INDEX;
                ap6Row.BIND_TABLE_NAME = PassivePort.Table_Name;
                pdSDataSet.ActivePorts.AddActivePortsRow(ap6Row);

                // Resource11
                resRow = pdSDataSet.Resources.NewResourcesRow();
                resRow.TYP = ResourceType.Memory;
                resRow.ADDRESS = 1;
                resRow.ADDRESS_OUT = 2;
                resRow.MAPPING = 12;
                resRow.BIND_INDEX = ap6Row.INDEX;
                resRow.BIND_TABLE_NAME = ActivePort.Table_Name;
                pdSDataSet.Resources.AddResourcesRow(resRow);

                // Resource12
                resRow = pdSDataSet.Resources.NewResourcesRow();
                resRow.TYP = ResourceType.Memory;
                // Mapping 13 is unbound memory on a SignedDecimal net with a single source
                // connector, so it gets one label row at that connector's own cell.
                resRow.ADDRESS = -1;
                resRow.MAPPING = 13;
                pdSDataSet.Resources.AddResourcesRow(resRow);

                // PassivePort 7
                ProjectDataSet.PassivePortsRow pp7Row = pdSDataSet.PassivePorts.NewPassivePortsRow();
                pp7Row.ID = "PassivePort7";
                pp7Row.UNIT = "Cyvofen_Id_ResUNit";
                pp7Row.FACTOR = 10;
                pdSDataSet.PassivePorts.AddPassivePortsRow(pp7Row);

                // ActivePort7
                ProjectDataSet.ActivePortsRow ap7Row = pdSDataSet.ActivePorts.NewActivePortsRow();
                ap7Row.ID = "ActivePort7";
                ap7Row.BIND_INDEX = pp7Row.INDEX;
                ap7Row.BIND_TABLE_NAME = PassivePort.Table_Name;
                pdSDataSet.ActivePorts.AddActivePortsRow(ap7Row);

                // Source1 des ActivePortC7
                // X-Position meines Connectors
                // Y-Position meines Connectors
                ProjectDataSet.ActiveConnectorsRow ac7aRow = pdSDataSet.ActiveConnectors.NewActiveConnectorsRow();
                ac7aRow.BIND_TABLE_NAME = ActivePort.Table_Name;
                ac7aRow.BIND_INDEX = ap7Row.INDEX;
                ac7aRow.ID = "Cyvofen_Id_Dev_0_Master-AEncoderCounter-C1";
                ac7aRow.DATA_TYPE = BaseConnectorDataType.SignedDecimal.ToString();
                ac7aRow.DATA_DIRECTION = "Quelle";
                ac7aRow.IS_SOURCE = true;
                ac7aRow.NET = resRow.INDEX;
                ac7aRow.X = 934;
                ac7aRow.Y = 9134;
                pdSDataSet.ActiveConnectors.AddActiveConnectorsRow(ac7aRow);

                // Resource13
                resRow = pdSDataSet.Resources.NewResourcesRow();
                resRow.TYP = ResourceType.Memory;
                resRow.ADDRESS = -1;
                resRow.MAPPING = 14;
                pdSDataSet.Resources.AddResourcesRow(resRow);

                // PassivePort 8
                ProjectDataSet.PassivePortsRow pp8Row = pdSDataSet.PassivePorts.NewPassivePortsRow();
                pp8Row.ID = "PassivePort8";
                pp8Row.UNIT = "Cyvofen_Id_ResUNit3";
                // Mapping 14 uses factor 100 and a unit id that the stub messages do not list.
                pp8Row.FACTOR = 100;
                pdSDataSet.PassivePorts.AddPassivePortsRow(pp8Row);

                // ActivePort8
                ProjectDataSet.ActivePortsRow ap8Row = pdSDataSet.ActivePorts.NewActivePortsRow();
                ap8Row.ID = "ActivePort8";
                ap8Row.BIND_INDEX = pp8Row.INDEX;
                ap8Row.BIND_TABLE_NAME = PassivePort.Table_Name;
                pdSDataSet.ActivePorts.AddActivePortsRow(ap8Row);

                // Source1 des ActivePortC8
                // X-Position meines Connectors
                // Y-Position meines Connectors
                ProjectDataSet.ActiveConnectorsRow ac8aRow = pdSDataSet.ActiveConnectors.NewActiveConnectorsRow();
                ac8aRow.BIND_TABLE_NAME = ActivePort.Table_Name;
                ac8aRow.BIND_INDEX = ap8Row.INDEX;
                ac8aRow.ID = "Cyvofen_Id_Dev_0_Master-AEncoderCounter-C2";
                ac8aRow.DATA_TYPE = BaseConnectorDataType.SignedDecimal.ToString();
                ac8aRow.DATA_DIRECTION = "Quelle";
                ac8aRow.IS_SOURCE = true;
                ac8aRow.NET = resRow.INDEX;
                ac8aRow.X = 834;
                ac8aRow.Y = 8134;
                pdSDataSet.ActiveConnectors.AddActiveConnectorsRow(ac8aRow);

                // Resource14
                resRow = pdSDataSet.Resources.NewResourcesRow();
                resRow.TYP = ResourceType.Memory;
                resRow.ADDRESS = -1;
                resRow.MAPPING = 15;
                pdSDataSet.Resources.AddResourcesRow(resRow);

                // PassivePort 9
                ProjectDataSet.PassivePortsRow pp9Row = pdSDataSet.PassivePorts.NewPassivePortsRow();
                pp9Row.ID = "PassivePort9";
                pp9Row.UNIT = "";
                // Mapping 15 is on a Message net. This port's empty unit and factor 0 are never
                // used, since Start fixes the unit to empty and the factor to 1 for messages.
                pp9Row.FACTOR = 0;
                pdSDataSet.PassivePorts.AddPassivePortsRow(pp9Row);

                // ActivePort9
                ProjectDataSet.ActivePortsRow ap9Row = pdSDataSet.ActivePorts.NewActivePortsRow();
                ap9Row.ID = "ActivePort9";
                ap9Row.BIND_INDEX = pp9Row.INDEX;
                ap9Row.BIND_TABLE_NAME = PassivePort.Table_Name;
                pdSDataSet.ActivePorts.AddActivePortsRow(ap9Row);

                // Source1 des ActivePortC9
                // X-Position meines Connectors
                // Y-Position meines Connectors
                ProjectDataSet.ActiveConnectorsRow ac9aRow = pdSDataSet.ActiveConnectors.NewActiveConnectorsRow();
                ac9aRow.BIND_TABLE_NAME = ActivePort.Table_Name;
                ac9aRow.BIND_INDEX = ap9Row.INDEX;
                ac9aRow.ID = "Cyvofen_Id_Dev_0_Master-Message-O1";
                ac9aRow.DATA_TYPE = BaseConnectorDataType.Message.ToString();
                ac9aRow.DATA_DIRECTION = "Quelle";
                ac9aRow.IS_SOURCE = true;
                ac9aRow.NET = resRow.INDEX;
                ac9aRow.X = 112;
                ac9aRow.Y = 121;
                pdSDataSet.ActiveConnectors.AddActiveConnectorsRow(ac9aRow);
                #endregion

                return pdSDataSet;
            }


            /// <summary>
            /// generiert das gegebene DebugDataSet
            /// </summary>
            /// <returns></returns>
            private ProjectDebugDataSet generateProjectDebugDataSet()
            {
                // Hand-made debug data set for Test_GetBoolResourceByIndex: four Boolean rows with
                // indices 1 to 4 and mappings 11 to 14, plus timer and memory label rows that all
                // use Test_TextCreate.
                ProjectDebugDataSet pdDS = new ProjectDebugDataSet();
                #region TableBool
                ProjectDebugDataSet.TableBoolRow boolRow = pdDS.TableBool.NewTableBoolRow();
                boolRow.INDEX = 1;
                boolRow.MAPPING = 11;
                boolRow.VALUE = false;
                pdDS.TableBool.AddTableBoolRow(boolRow);

                boolRow = pdDS.TableBool.NewTableBoolRow();
                boolRow.INDEX = 2;
                boolRow.MAPPING = 12;
                boolRow.VALUE = false;
                pdDS.TableBool.AddTableBoolRow(boolRow);

                boolRow = pdDS.TableBool.NewTableBoolRow();
                boolRow.INDEX = 3;
                boolRow.MAPPING = 13;
                boolRow.VALUE = true;
                pdDS.TableBool.AddTableBoolRow(boolRow);

                boolRow = pdDS.TableBool.NewTableBoolRow();
                boolRow.INDEX = 4;
                boolRow.MAPPING = 14;
                boolRow.VALUE = false;
                pdDS.TableBool.AddTableBoolRow(boolRow);
                #endregion


                ProjectDebugDataSet.TableTextMemoryRow ttVarRow;
                ProjectDebugDataSet.TableTextTimerRow ttTimRow;
                // One delegate bound to this fixture's Test_TextCreate is shared by all label
                // rows.
                DelegateTextCreate del = new DelegateTextCreate(Test_TextCreate);
                #region TableTextTimer
                ttTimRow = pdDS.TableTextTimer.NewTableTextTimerRow();
                ttTimRow.MAPPING = 1;
                ttTimRow.FACTOR = 10;
                ttTimRow.UNIT = "Cyvofen_Id_aTimer";
                ttTimRow.TEXTCREATEDELEGATE = del;
                ttTimRow.POSITION = new GridPoint(256, 134);
                pdDS.TableTextTimer.AddTableTextTimerRow(ttTimRow);

                ttTimRow = pdDS.TableTextTimer.NewTableTextTimerRow();
                ttTimRow.MAPPING = 2;
                ttTimRow.FACTOR = 0.1;
                ttTimRow.UNIT = "Cyvofen_Id_bTimer";
                ttTimRow.TEXTCREATEDELEGATE = del;
                ttTimRow.POSITION = new GridPoint(527, 56);
                pdDS.TableTextTimer.AddTableTextTimerRow(ttTimRow);
                #endregion

                #region TableTextMemory
                ttVarRow = pdDS.TableTextMemory.NewTableTextMemoryRow();
                ttVarRow.MAPPING = 3;
                ttVarRow.FACTOR = 0.5;
                ttVarRow.UNIT = "Cyvofen_Id_ResUNitA";
                ttVarRow.TEXTCREATEDELEGATE = del;
                ttVarRow.POSITION = new GridPoint(10, 13);
                pdDS.TableTextMemory.AddTableTextMemoryRow(ttVarRow);

                ttVarRow = pdDS.TableTextMemory.NewTableTextMemoryRow();
                ttVarRow.MAPPING = 4;
                ttVarRow.FACTOR = 2.5;
                ttVarRow.UNIT = "Cyvofen_Id_ResUNitC";
                ttVarRow.TEXTCREATEDELEGATE = del;
                ttVarRow.POSITION = new GridPoint(110, 113);
                pdDS.TableTextMemory.AddTableTextMemoryRow(ttVarRow);

                ttVarRow = pdDS.TableTextMemory.NewTableTextMemoryRow();
                ttVarRow.MAPPING = 5;
                ttVarRow.FACTOR = 1;
                ttVarRow.UNIT = "Cyvofen_Id_ResUNitB";
                ttVarRow.TEXTCREATEDELEGATE = del;
                ttVarRow.POSITION = new GridPoint(20, 72);
                pdDS.TableTextMemory.AddTableTextMemoryRow(ttVarRow);

                ttVarRow = pdDS.TableTextMemory.NewTableTextMemoryRow();
                ttVarRow.MAPPING = 6;
                ttVarRow.FACTOR = 0.1;
                ttVarRow.UNIT = "Cyvofen_Id_ResUNitA";
                ttVarRow.TEXTCREATEDELEGATE = del;
                ttVarRow.POSITION = new GridPoint(94, 28);
                pdDS.TableTextMemory.AddTableTextMemoryRow(ttVarRow);
                #endregion

                return pdDS;
            }

            /// <summary>
            /// generiert die Message-Pairs
            /// </summary>
            /// <returns></returns>
            private List<KeyValuePair<string, string>> generateMessagePairs()
            {
                // Five unit ids with the short texts the stub returns for them. The formatter
                // tests expect these texts after a space.
                return new List<KeyValuePair<string, string>>()
                {
                    new KeyValuePair<string, string>("Cyvofen_Id_aTimer", "ticks"),
                    new KeyValuePair<string, string>("Cyvofen_Id_bTimer", "tacks"),
                    new KeyValuePair<string, string>("Cyvofen_Id_ResUNitA", "s"),
                    new KeyValuePair<string, string>("Cyvofen_Id_ResUNitB", "ms"),
                    new KeyValuePair<string, string>("Cyvofen_Id_ResUNitC", "ns"),
                };
            }

            /// <summary>
            /// Text-Erzeugung für die Testdaten
            /// </summary>
            /// <param name="rawValue">Rohwert</param>
            /// <param name="factor">Umrechnungsfaktor</param>
            /// <param name="unitId">Einheit</param>
            /// <returns></returns>
            public FormattedText Test_TextCreate(uint rawValue, double factor, string unitId)
            {
                string unit = _Messages.Get(unitId);
                string text = Math.Round(rawValue / factor, 2).ToString() + unit;
                return new FormattedText(
                    text,
                    System.Globalization.CultureInfo.InstalledUICulture,
                    FlowDirection.LeftToRight,
                    new Typeface(new System.Windows.Media.FontFamily("Arial"),
                                     FontStyles.Normal,
                                     FontWeights.Normal,
                                     FontStretches.Normal),
                    10,
                    Brushes.Black,
                    new NumberSubstitution(),
                    TextFormattingMode.Display);
            }
            #endregion static Methoden

            #region klassen

            #region Class ResourceItemStub
            /// <summary>
            /// Resource item with settable type, mapping, addresses, index and binding; every other
            /// member throws NotImplementedException.
            /// </summary>
            public class ResourceItemStub : IResourceItem, iBindItem, iDataItem
            {
                #region IResourceItem-Members
                public ResourceType Type { get; private set; }

                public int Mapping { get; set; }

                public int Address { get; set; }

                public int AddressOut { get; set; }

                public bool Internal
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }
                #endregion

                #region IBindItem-Members
                public int BindIndex { get; set; }

                public string BindTableName { get; set; }
                #endregion

                #region IDataItem-Members
                public int Index { get; set; }

                public IProjectCore Project
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public bool AutoUpdate
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public System.Collections.ObjectModel.ObservableCollection<IDataItemElement> Items
                {
                    get { throw new NotImplementedException(); }
                }

                public string TableName
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public bool ToDelete
                {
                    get { throw new NotImplementedException(); }
                    set { throw new NotImplementedException(); }
                }

                public IUpdateResult UpdateHelperPre_All()
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPre_This()
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPost_This(IUpdateResult myResult, IUpdateResult mergedResult)
                {
                    throw new NotImplementedException();
                }

                public IUpdateResult UpdateHelperPost_All(IUpdateResult mergedResult)
                {
                    throw new NotImplementedException();
                }

                public void GetHelper()
                {
                    throw new NotImplementedException();
                }

                public bool Equals(iDataItem Item)
                {
                    throw new NotImplementedException();
                }

                public void handler_ProjectDataItem_ValueChanged(object sender, string tablename, int index, string columname, object value)
                {
                    throw new NotImplementedException();
                }
                #endregion

                #region konstruktor
                public ResourceItemStub(
                   ResourceType Type,
                   int Mapping,
                   int Address,
                   int AddressOut,
                   int Index,
                   int BindIndex,
                   string BindTableName)
                {
                    this.Type = Type;
                    this.Mapping = Mapping;
                    this.Address = Address;
                    this.AddressOut = AddressOut;
                    this.Index = Index;
                    this.BindIndex = BindIndex;
                    this.BindTableName = BindTableName;
                }
                #endregion konstruktor
            }
            #endregion Class ResourceItemStub

            #region Class DebugDataSourceStub

            /// <summary>
            /// Debug data source stub that keeps handlers in plain delegate fields, so tests can
            /// inspect registrations and raise the events themselves. Its count, interval and reset
            /// members throw.
            /// </summary>
            private class DebugDataSourceStub : IDebugData
            {

                #region IDebugData Members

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

                public uint MerkerCount
                {
                    get { throw new NotImplementedException(); }
                }

                public uint SoftTimerCount
                {
                    get { throw new NotImplementedException(); }
                }

                private Action<DebugDataValue[]> merkerChanged;
                /// <summary>
                /// The custom add and remove accessors combine and remove handlers on the
                /// merkerChanged field, which IsRegisteredToMerkerChanged and
                /// Test_OnEventMerkerChanged read.
                /// </summary>
                public event Action<DebugDataValue[]> EventMerkerChanged
                {
                    add
                    {
                        merkerChanged += value;
                    }
                    remove
                    {
                        merkerChanged -= value;
                    }
                }

                private Action<DebugDataValue[]> softTimerChanged;
                public event Action<DebugDataValue[]> EventSoftTimerChanged
                {
                    add
                    {
                        softTimerChanged += value;
                    }
                    remove
                    {
                        softTimerChanged -= value;
                    }
                }

                public bool IsRegisteredToMerkerChanged(Delegate delegateToTest)
                {
                    return Test_EventRegistration(delegateToTest, merkerChanged);
                }

                public bool IsRegisteredToSoftTimerChanged(Delegate delegateToTest)
                {
                    return Test_EventRegistration(delegateToTest, softTimerChanged);
                }

                private bool Test_EventRegistration(Delegate delegateToTest, Action<DebugDataValue[]> eventToTest)
                {
                    if (eventToTest != null)
                    {
                        // Delegates compare by value here (same target and method), so a newly
                        // created delegate for an attached handler counts as registered. A null
                        // field means nothing is registered.
                        foreach (Delegate eventCandidate in eventToTest.GetInvocationList())
                        {
                            if (eventCandidate == delegateToTest)
                            {
                                return true;
                            }
                        }
                    }
                    return false;
                }

                /// <summary>
                /// Invokes the soft-timer handlers synchronously on the calling thread, so their
                /// effects on the data set are visible when this returns.
                /// </summary>
                public void Test_OnEventSoftTimerChanged(DebugDataValue[] debugData)
                {
                    if (softTimerChanged != null)
                        softTimerChanged(debugData);
                }

                public void Test_OnEventMerkerChanged(DebugDataValue[] debugData)
                {
                    if (merkerChanged != null)
                        merkerChanged(debugData);
                }
                #endregion IDebugData Members

                #region IDebugData Members


                public void ResetDebugData()
                {
                    throw new NotImplementedException();
                }

                #endregion
            }
            #endregion Class DebugDataSourceStub
            
            #region Class ProjectStub

            /// <summary>
            /// Project stub backed by the stub lookups. GenerateStandardText builds a plain
            /// 10-point black FormattedText with the requested alignment and ignores status and
            /// layout, and FieldSize starts at 10 by 10.
            /// </summary>
            private class ProjectStub : ProjectStubTemplateEmpty
            {
                #region Static
                public static iMessages GlobalMessages;
                #endregion Static


                #region IProject Members

                /// <summary>
                /// Gibt den FormattedText zurück.
                /// </summary>
                /// <param name="text">Text</param>
                /// <param name="status">Status</param>
                /// <param name="layout">Id des formatted_text-Layouts</param>
                /// <param name="textAlignment">TextAlignment</param>
                /// <returns></returns>
                public override FormattedText GenerateStandardText(string text, iStatus status, string layout, TextAlignment textAlignment)
                {
                    // The alignment set on the new object is what the formatter tests read back.
                    return new FormattedText(
                           text,
                           System.Globalization.CultureInfo.CurrentCulture,
                           FlowDirection.LeftToRight,
                           new Typeface(new System.Windows.Media.FontFamily(),
                                            FontStyles.Normal,
                                            FontWeights.Normal,
                                            FontStretches.Normal),
                           10,
                           Brushes.Black)
                    { TextAlignment = textAlignment };
                }

                public override iProjectGet Get
                {
                    get { return _ProjectGet; }
                }
                public iProjectGet _ProjectGet = new ProjectGetStub();

                public override iBaseObjectProvider BaseObjectProvider
                {
                    get { return _BaseObjectProvider; }
                }
                public iBaseObjectProvider _BaseObjectProvider = new BaseObjectProviderStub();

                private iBaseLayout Test_Layout = new BaseLayoutStub();
                public override iBaseLayout Layout
                {
                    get { return Test_Layout; }
                }

                /// <summary>
                /// Aktuelle Feldgröße.
                /// </summary>
                private System.Windows.Size Test_Size = new Size(10, 10);
                public override Size FieldSize
                {
                    get
                    {
                        return Test_Size;
                    }
                    set
                    {
                        Test_Size = value;
                    }
                }


                #endregion


            }
            #endregion Class ProjectStub

            #region class BaseLayoutStub

            /// <summary>
            /// Layout stub that returns black, ratio 1.0 and an empty style for any id.
            /// </summary>
            private class BaseLayoutStub : BaseLayoutStubTemplate
            {
                #region iBaseLayout Members
                public override Color GetColor(string layoutId, string colorId) { return Colors.Black; }
                public override double GetRatio(string layoutId, string ratioId) { return 1.0; }
                public override string GetStyle(string layoutId, string styleId) { return ""; }
                #endregion iBaseLayout Members
            }
            #endregion class BaseLayoutStub

            #region class BaseObjectProviderStub

            private class BaseObjectProviderStub : BaseObjectProviderStubTemplate
            {
                public List<iBaseObject> _BaseObjects = new List<iBaseObject>();
                #region iBaseObjectProvider Members

                /// <summary>
                /// Linear search by Id that returns the first match or null. The foreach casts each
                /// stored iBaseObject to IBaseIdObject, which the BaseAppModuleStub entries
                /// implement.
                /// </summary>
                public override IBaseIdObject Find(string baseObjectID)
                {
                    foreach (IBaseIdObject bObj in _BaseObjects)
                    {
                        if (bObj.Id == baseObjectID)
                            return bObj;
                    }
                    return null;
                }
                #endregion iBaseObjectProvider Members
            }
            #endregion class BaseObjectProviderStub

            #region class ProjectGetStub
            /// <summary>
            /// Only ActiveConnector, ActivePort, PassivePort, PassiveAppModul and Resources are
            /// backed by stubs; every other lookup throws NotImplementedException.
            /// </summary>
            private class ProjectGetStub : iProjectGet, IProjectGetCore
            {
                public iProjectGetActiveConnector _ProjectGetActiveConnector = new ProjectGetActiveConnectorStub();
                private iProjectGetActivePort _ProjectGetActivePort = new ProjectGetActivePortStub();
                private iProjectGetPassivePort _ProjectGetPassivePort = new ProjectGetPassivePortStub();
                private iProjectGetPassiveAppModule _ProjectGetPassiveAppModule = new ProjectGetPassiveAppModuleStubTemplate();
                public IProjectGetResources _ProjectGetResources = new ProjectGetResourcesStub();
                #region IProjectGet Members

                public iProjectGetProjectDataItem ProjectDataItem { get { throw new NotImplementedException(); } }

                public iProjectGetActiveConnector ActiveConnector
                {
                    get { return _ProjectGetActiveConnector; }
                    
                }

                public iProjectGetActivePort ActivePort
                {
                    get { return _ProjectGetActivePort; }
                }

                public iProjectGetPassiveCombinationInput PassiveCombinationInput { get { throw new NotImplementedException(); } }

                public iProjectGetPassiveCombinationOutput PassiveCombinationOutput { get { throw new NotImplementedException(); } }

                public iProjectGetPassiveCombinations PassiveCombination { get { throw new NotImplementedException(); } }

                public iProjectGetCombinationProject CombinationProject { get { throw new NotImplementedException(); } }

                public iProjectGetActiveText ActiveText { get { throw new NotImplementedException(); } }

                public iProjectGetPassiveText PassiveText { get { throw new NotImplementedException(); } }

                public iProjectGetPassivePort PassivePort
                {
                    get { return _ProjectGetPassivePort; }
                }

                #endregion 

                #region IProjectGetCore

                public iProjectGetPassiveAppModule PassiveAppModul
                {
                    get { return _ProjectGetPassiveAppModule; }
                }

                public iProjectGetPassiveDevice PassiveDevice { get { throw new NotImplementedException(); } }

                public iProjectGetPassiveFlag PassiveFlag
                {
                    get
                    {
                        throw new NotImplementedException();
                    }
                }

                public iProjectGetDeviceInitDataInput DeviceInitDataInput { get { throw new NotImplementedException(); } }
                public iProjectGetDeviceInitDataFastSwitchOffElement DeviceInitDataFastSwitchOffElement { get { throw new NotImplementedException(); } }
                public iProjectGetDeviceInitDataEncoderCounter DeviceInitDataEncoderCounter { get { throw new NotImplementedException(); } }
                public IProjectGetDeviceInitDataOutputCouplingElement DeviceInitDataOutputCouplingElement { get { throw new NotImplementedException(); } }
                public IProjectGetDeviceInitDataSafetyOutputDelay DeviceInitDataSafetyOutputDelay { get { throw new NotImplementedException(); } }

                public IProjectGetAppConfigItem AppConfigItem { get { throw new NotImplementedException(); } }

                public IProjectGetActiveNetSegment ActiveNetSegment { get { throw new NotImplementedException(); } }

                public IProjectGetResources Resources
                {
                    get { return _ProjectGetResources; }
                }

                public IProjectGetDeviceConfigData DeviceConfigData { get { throw new NotImplementedException(); } }

                public iProjectGetProjectObject ProjectObjectItem { get { throw new NotImplementedException(); } }

                #endregion

                #region IProjectGetBaseObjects

                public iProjectGetBaseObject BaseObject { get { throw new NotImplementedException(); } }
                #endregion
            }
            #endregion class ProjectGetStub

            #region class ProjectGetPassivePortStub
            private class ProjectGetPassivePortStub : iProjectGetPassivePort
            {
                public List<iPassivePort> _PassivePorts = new List<iPassivePort>();
                #region IProjectGetPassivePort Members

                public List<iPassivePort> All()
                {
                    throw new NotImplementedException();
                }

                public List<iPassivePort> ByBinding(string bindTableName, int bindIndex)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// First passive port with the given index, or null.
                /// </summary>
                public iPassivePort ByIndex(int index)
                {
                    return _PassivePorts.Where(pp => pp.Index == index).FirstOrDefault();
                }

                public iPassivePort OfNetSource(int IndexOfActivePort, string IdOfActiveConnector)
                {
                    throw new NotImplementedException();
                }

                public List<iPassivePort> OfAppModulesAndCombinations()
                {
                    throw new NotImplementedException();
                }

                public List<iPassivePort> WithStatus(iStatus status)
                {
                    throw new NotImplementedException();
                }
                #endregion
            }
            #endregion class ProjectGetPassivePortStub

            #region class ProjectGetActivePortStub
            private class ProjectGetActivePortStub : iProjectGetActivePort
            {
                public List<iActivePort> _ActivePorts = new List<iActivePort>();
                #region IProjectGetActivePort Members

                /// <summary>
                /// First active port with the given index, or null. Start dereferences the result,
                /// so bound resources in the test data must point at existing ports.
                /// </summary>
                public iActivePort ByIndex(int index)
                {
                    return _ActivePorts.Where(ap => ap.Index == index).FirstOrDefault();
                }

                public List<iActivePort> All()
                {
                    throw new NotImplementedException();
                }

                public iActivePort AtGridPoint(GridPoint point)
                {
                    throw new NotImplementedException();
                }

                public List<iActivePort> ByBinding(string bindTableName, int bindIndex)
                {
                    throw new NotImplementedException();
                }

                public List<iActivePort> ByDeviceNumber(int deviceNumber)
                {
                    throw new NotImplementedException();
                }

                public List<iActivePort> OfCombinationProject(string combinationName)
                {
                    throw new NotImplementedException();
                }

                public List<iActivePort> WithStatus(iStatus status)
                {
                    throw new NotImplementedException();
                }

                public List<iActivePort> OfAppModulesAndCombinations()
                {
                    throw new NotImplementedException();
                }

                public System.Windows.Rect BoundsAtGridPoint(GridPoint testPoint)
                {
                    throw new NotImplementedException();
                }

                public System.Windows.Rect BoundsAtGridPoint(int x, int y)
                {
                    throw new NotImplementedException();
                }

                public int Count()
                {
                    throw new NotImplementedException();
                }

                public List<int> IsCollisionWithActivePort(Rect area)
                {
                    throw new NotImplementedException();
                }

                #endregion
                #region IProjectGetActivePort Members


                public System.Windows.Rect[] BoundsInArea(System.Windows.Rect targetArea)
                {
                    throw new NotImplementedException();
                }

                #endregion
            }
            #endregion class ProjectGetActivePortStub

            #region class ProjectGetResourcesStub
            private class ProjectGetResourcesStub : IProjectGetResources
            {
                public List<IResourceItem> _ResourceItems = new List<IResourceItem>();
                #region IProjectGetResources Members

                /// <summary>
                /// Returns a new array on each call, so changes to the returned array do not reach
                /// _ResourceItems.
                /// </summary>
                public IResourceItem[] All
                {
                    get { return _ResourceItems.ToArray(); }
                }

                public IResourceItem ByBindingAndAddress(string BindTableName, int BindIndex, int Address)
                {
                    throw new NotImplementedException();
                }

                public IResourceItem[] ByBindingAndType(string BindTableName, int BindIndex, Cyvofen.Core.Interfaces.Enums.ResourceType Type)
                {
                    throw new NotImplementedException();
                }

                public IResourceItem ByIndex(int Index)
                {
                    throw new NotImplementedException();
                }

                public IResourceItem[] AllGlobalOfCombination(string combinationName)
                {
                    throw new NotImplementedException();
                }

                public int CountOfType(ResourceType resType)
                {
                    throw new NotImplementedException();
                }

                #endregion
            }
            #endregion class ProjectGetResourcesStub

            #region class ProjectGetActiveConnectorStub

            private class ProjectGetActiveConnectorStub : iProjectGetActiveConnector
            {
                public List<iActiveConnector> _ActiveConnectors = new List<iActiveConnector>();
                #region IProjectGetActiveConnector Members

                /// <summary>
                /// Returns the stored list itself rather than a copy.
                /// </summary>
                public List<iActiveConnector> All()
                {
                    return _ActiveConnectors;
                }

                public iActiveConnector AtGridPoint(GridPoint point)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveConnector> ByBinding(string bindTableName, int bindIndex)
                {
                    throw new NotImplementedException();
                }

                public iActiveConnector ByBindingAndConnectorLink(string bindTableName, int bindIndex, int ConnectorLink)
                {
                    throw new NotImplementedException();
                }

                public iActiveConnector ByIndex(int index)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveConnector> OfActivePort(iActivePort theport)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveConnector> OfActivePort(iActivePort theport, bool isSource)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveConnector> WithSamePassivePort(iActiveConnector activeConnector)
                {
                    throw new NotImplementedException();
                }

                public List<iActiveConnector> WithStatus(iStatus status)
                {
                    throw new NotImplementedException();
                }

                public int CountWithNet(int net)
                {
                    throw new NotImplementedException();
                }

                /// <summary>
                /// Connectors whose Net equals the argument, in insertion order, or an empty list
                /// when none match.
                /// </summary>
                public List<iActiveConnector> WithNet(int net)
                {
                    List<iActiveConnector> result = new List<iActiveConnector>();
                    foreach (iActiveConnector ac in _ActiveConnectors)
                    {
                        if (ac.Net == net)
                            result.Add(ac);
                    }
                    return result;
                }

                /// <summary>
                /// First connector on the net that is flagged as source, or null, in which case
                /// Start raises its FE_ErrorException.
                /// </summary>
                public iActiveConnector NetSource(int net)
                {
                    foreach (iActiveConnector ac in _ActiveConnectors)
                    {
                        if (ac.Net == net && ac.Is_Source)
                            return ac;
                    }
                    return null;
                }

                public List<iActiveConnector> AllNotConnected()
                {
                    throw new NotImplementedException();
                }

                public List<iActiveConnector> AllNeedRouting()
                {
                    throw new NotImplementedException();
                }

                public iActiveConnector LastInTable()
                {
                    throw new NotImplementedException();
                }

                public int CountDeviceActiveConnectors
                {
                    get { throw new NotImplementedException(); }
                }

                public iActiveConnector CombinationConnectorWithNet(int Net)
                {
                    throw new NotImplementedException();
                }
                #endregion


                public iActiveConnector SubNetSource(iActiveConnector actCon)
                {
                    throw new NotImplementedException();
                }
            }
            #endregion class ProjectGetActiveConnectorStub

            #region class BaseAppModuleStub
            /// <summary>
            /// App module stub that exposes only Id and Resources; all other members throw
            /// NotImplementedException.
            /// </summary>
            private class BaseAppModuleStub : iBaseObject, IBaseAppModule, IBaseIdObject, iBaseIcon
            {
                public List<IBaseResourceRequest> _Resources = new List<IBaseResourceRequest>();
                public string _Id;
                #region IBaseAppModule Members

                public bool AesEncrypted
                {
                    get { throw new NotImplementedException(); }
                }

                public uint AnzahlFixInputs
                {
                    get { throw new NotImplementedException(); }
                }

                public uint AnzahlMaxInputs
                {
                    get { throw new NotImplementedException(); }
                }

                public string BinaryFile
                {
                    get { throw new NotImplementedException(); }
                }

                public string BinaryFileSimulation
                {
                    get { throw new NotImplementedException(); }
                }

                public IBaseAppConfig Configuration
                {
                    get { throw new NotImplementedException(); }
                }

                public iBaseImage Icon
                {
                    get { throw new NotImplementedException(); }
                }

                public int ModuleNumber
                {
                    get { throw new NotImplementedException(); }
                }

                public bool PageAlign
                {
                    get { throw new NotImplementedException(); }
                }

                /// <summary>
                /// Array copy of _Resources, which Start searches when matching requests.
                /// </summary>
                public IBaseResourceRequest[] Resources
                {
                    get { return _Resources.ToArray(); }
                }

                public LibModExec.AppModExec Simulation
                {
                    get { throw new NotImplementedException(); }
                }

                public bool UploadCpu1
                {
                    get { throw new NotImplementedException(); }
                }

                public bool UploadCpu2
                {
                    get { throw new NotImplementedException(); }
                }

                public string Version
                {
                    get { throw new NotImplementedException(); }
                }

                public iBasePort[] Ports
                {
                    get { throw new NotImplementedException(); }
                }

                public IBaseIdObject Find(string Id)
                {
                    throw new NotImplementedException();
                }

                #endregion

                #region iBaseObject Members

                public string Id
                {
                    get { return _Id; }
                }

                public Cyvofen.Core.Interfaces.IBaseIdObject Owner
                {
                    get { throw new NotImplementedException(); }
                }

                public string Category
                {
                    get { throw new NotImplementedException(); }
                }

                public iBaseText[] Texts
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                #region IBaseId_Item Members

                public string Typ
                {
                    get { throw new NotImplementedException(); }
                }

                public Stream MessagesStream
                {
                    get { throw new NotImplementedException(); }
                }
                public Stream MessagesStreamCSV
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                #region IBaseTool_Member
                public string HelpFileName
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion IBaseTool_Member

                #region IBaseObject_Member_Port Members

                public iBasePort GetPort(string id)
                {
                    throw new NotImplementedException();
                }

                public eBaseAvailability Availability
                {
                    get { throw new NotImplementedException(); }
                }
                #endregion IBaseObject_Member_Port Members

                #region IModulProvider
                IModul IBaseAppModule.GenerateModul()
                {
                    throw new NotImplementedException();
                }

                #endregion IModulProvider

                #region IBaseObject_Member_Order_Item Members

                public int SortPosition
                {
                    get { throw new NotImplementedException(); }
                }

                #endregion

                public byte[] Crc
                {
                    get { throw new NotImplementedException(); }
                }
            }
            #endregion class BaseAppModuleStub


            #region MessageStub
            /// <summary>
            /// Inherits all behaviour from MessagesStubTemplate and serves as Messages.Global
            /// during the tests.
            /// </summary>
            private class MessageStub : MessagesStubTemplate
            {
            }
            #endregion MessageStub

            #endregion klassen
        }
        #endregion UnitTest
    }
}
