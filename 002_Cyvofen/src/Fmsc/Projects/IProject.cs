using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data.Items.IndependentItems;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Fmsc.Projects.Get;
using Cyvofen.Fmsc.Projects.InitData;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.Enums;
using Cyvofen.Fmsc.Rules;
using Cyvofen.Fmsc.Simulator;
using Cyvofen.Fmsc.Simulator.Managers;
using Cyvofen.Core.Interfaces.VerificationProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Core.Graphic;

namespace Cyvofen.Fmsc.Projects
{
    public static class ProjectConsts
    {
        /// <summary>
        /// Upper bound for bus addresses; whether 16 itself is a valid address depends on how
        /// callers compare against it.
        /// </summary>
        public const int MaxBusAddress = 16;
    }

    /// <summary>
    /// Snapshot of resource use returned by IProjectResources.GetResourceStatus; each Usage field
    /// is meant to be read against the Quantity field beside it.
    /// </summary>
    public struct ResourceStatus
    {
        /// <summary>
        /// Total memory resources available to the project.
        /// </summary>
        public int MemoryQuantity;
        /// <summary>
        /// Memory resources currently handed out; with MemoryQuantity this gives the load, e.g. 12
        /// of 48 used is 25 percent.
        /// </summary>
        public int MemoryUsage;
        /// <summary>
        /// Total timer resources available to the project.
        /// </summary>
        public int TimerQuantity;
        /// <summary>
        /// Timer resources currently handed out.
        /// </summary>
        public int TimerUsage;
    }

    /// <summary>
    /// Der Verwalter für alle Ressourcen des Projektes
    /// Es dürfen nur über den Ressourcenverwalter Änderungen vorgenommen werden, die Belegungen betrachten!
    /// Verwalter verwaltet die Lebenszeit der Ressource GetNew holt Ressouce, Return gibt sie frei.
    /// </summary>
    public interface IProjectResources
    {
        /// <summary>
        /// Ereignis, dass die Ressourcenbelegung / Zuweisung geändert wurde
        /// </summary>
        event EventHandlerProjectResourceChangedDelegate EventProjectResourceChanged;



        /// <summary>
        /// Stellt die für die verfügbaren Resourcen des Projektes bereit, dazu wird der Zustand der
        /// TypeDataSet Tabelle Resources ausgelesen.
        /// </summary>
        void SetResources(iBaseDeviceMaster masterDevice);

        /// <summary>
        /// Gibt alle Ressourcen frei vollständiges Zurücksetzen.
        /// </summary>
        void ResetResources();

        /// <summary>
        /// Testet ob für ein anhängiges Projekt überhaupt noch genügend Resourcen-Ressourcen
        /// vorhanden sind (für den Verifikationsprozess)
        /// </summary>
        /// <param name="resourceType">Der Typ der zu prüfenden Ressource</param>
        /// <param name="amount">Die benötigte Anzahl von Ressourcen</param>
        /// <returns>True, wenn entsprechende Ressource noch verfügbar ist, sonst false.</returns>
        bool IsResourceAvailable(ResourceType resourceType, int amount);

        /// <summary>
        /// Gibt den Ausnutzungsgrad der Ressourcen an
        /// </summary>
        ResourceStatus GetResourceStatus { get; }

        /// <summary>
        /// Holt intern eine Ressource intern (nur für IMController notwendig)
        /// </summary>
        /// <param name="resourceType">Die Ressourcenart</param>
        /// <returns>Den Index der Ressource</returns>
        int GetNewInternal(ResourceType resourceType);

        /// <summary>
        /// Holt eine Ressource
        /// </summary>
        /// <param name="resourceType">Die Ressourcenart</param>
        /// <returns>Den Index der Ressource</returns>
        int GetNew(ResourceType resourceType);

        /// <summary>
        /// Holt eine Ressoure an einer Projektbezogenen Lade-Id
        /// und befüllt die Ressource mit Daten aus der XML-Tabelle
        /// </summary>
        /// <param name="resourceType">Die Ressourcenart</param>
        /// <param name="address">Die Eingangsadresse des Verweises auf die Bindungsressourcen</param>
        /// <param name="addressOut">Die Ausgangsadresse des Verweises auf die Bindungsressourcen</param>
        /// <param name="bindIndex">Die BindeIndex der Verweise auf die Bindungsressourcen</param>
        /// <param name="bindTableName">Der Tabellenname der Verweise auf die Bindungsressourcen</param>
        /// <returns>Den Index der Ressource</returns>
        /// <remarks>
        /// aufruf aus DeviceMaster verkettung der Binddeterminanten erstellen
        /// </remarks>
        int GetNew(ResourceType resourceType, int address, int addressOut, int bindIndex, string bindTableName);

        /// <summary>
        /// Gibt die Ressource anhand der Indexnummer frei, dabei werden sowohl aktive Ressourcen freigegeben, wie Passive,
        /// Abhängigkeitsverweise werden rekursiv verfolgt und die Ressourcen bereinigt
        /// </summary>
        /// <param name="resourceIndex">Ressourcenindex</param>
        void Return(int resourceIndex);

        /// <summary>
        /// Gibt eine Port-Ressource anhand der passiven Ressourcen frei
        /// </summary>
        /// <param name="address">Adresse der Ressource</param>
        /// <param name="bindIndex">Der Index des garantierten Ardw., oder zBsp Masterdevice</param>
        /// <param name="bindTableName">Die Ziel Ardw., oder zBsp Masterdevice</param>
        void Return(int address, int bindIndex, string bindTableName);

        /// <summary>
        /// Setzt das Interne Flag für ein Resource
        /// Bedeutet das eine normale externe Ressource von einer internen imController Ressource ausgenutzt wird
        /// </summary>
        /// <param name="resourceIndex">Resource Index</param>
        /// <param name="internalFlag">Interner Wert</param>
        void SetResourceInternalFlag(int resourceIndex, bool internalFlag);

        /// <summary>
        /// Setzt einen Port direkt auf ein gewünschtes imController intern Mapping
        /// </summary>
        /// <param name="resourceIndex">Resource Index</param>
        /// <param name="mapping">Mapping Wert</param>
        void SetResourceMapping(int resourceIndex, int mapping);


        /// <summary>
        /// Gibt den internen Resource Flags Status aus
        /// </summary>
        /// <param name="resourceIndex">Resource Index</param>
        /// <returns>[null]=nicht von imController | [false]=extern | [true]=intern</returns>
        bool? GetResourceInternalFlag(int resourceIndex);

        /// <summary>
        /// Stellt das übergebene Projekt-DataSet neu im Verwalter bereit.
        /// Verwendung für Verifikation der Hauptanwendung
        /// </summary>
        /// <param name="project">die zu setzende Projektinstanz</param>
        void ReAssignDataSet(iProject project);
    }

    /// <summary>
    /// Struktur zur Abfrage von Projekt-Daten dient zur Wiederherstellung der Inhaltsabhängigkeiten
    /// Verweis auf QueryProjectData
    /// </summary>
    public struct ProjektObjectQuery
    {
        #region public memebers
        /// <summary>
        /// Identifier used to find the object again when rebuilding content dependencies.
        /// </summary>
        public string ID;
        /// <summary>
        /// Numeric identifier paired with ID.
        /// </summary>
        public int PID;
        /// <summary>
        /// The resolved object, if the query has been answered.
        /// </summary>
        public BaseObject BaseObject;
        #endregion
    }

    /// <summary>
    /// Schnittstelle für das Aktualisieren von Projekt-Daten.
    /// </summary>
    public interface iUpdateData
    {
        /// <summary>
        /// Updates several items and processes the result right away, like the overload with
        /// processResult set to true.
        /// </summary>
        IUpdateResult Update(iDataItem[] itemsToUpdate);

        /// <summary>
        /// With processResult false the raw result is returned so the caller can pass it to
        /// ProcessResult later.
        /// </summary>
        IUpdateResult Update(iDataItem[] itemsToUpdate, bool processResult);

        /// <summary>
        /// Single-item form of the update; processResult has the same meaning as in the array
        /// overload.
        /// </summary>
        IUpdateResult Update(iDataItem itemToUpdate, bool processResult);

        /// <summary>
        /// Applies a result that was returned unprocessed; it takes the result and hands it back
        /// after processing.
        /// </summary>
        IUpdateResult ProcessResult(IUpdateResult result);

        /// <summary>
        /// Starts an update of one item without waiting for it to finish.
        /// </summary>
        IUpdateResult UpdateAsync(iDataItem itemToUpdate);

        /// <summary>
        /// Opens a batch of updates; every call must be closed by UpdateEnd, or the batch result is
        /// never delivered.
        /// </summary>
        void UpdateBegin();

        /// <summary>
        /// Closes the batch started by UpdateBegin and returns the combined result.
        /// </summary>
        IUpdateResult UpdateEnd();
    }

    /// <summary>
    /// Full project contract: layout, routing, printing, text rendering, resources and the events
    /// the user interface listens to. It is IDisposable, so whoever creates a project must dispose
    /// it.
    /// </summary>
    public interface iProject : IProjectCore, iUpdateData, IDisposable
    {
        /// <summary>
        /// Provider that supplies the base objects for combinations.
        /// </summary>
        iBaseObjectProvider BaseObjectProviderCombinations { get; set; }

        /// <summary>
        /// Entry point for all typed queries on the project data.
        /// </summary>
        iProjectGet Get { get; }

        /// <summary>
        /// Combinations that can be dragged into the design.
        /// </summary>
        ObservableCollection<DragDropContent> CombinationsToDrop { get; }

        /// <summary>
        /// Grid points where nets cross each other.
        /// </summary>
        List<GridPoint> CrossingPoints { get; }

        /// <summary>
        /// Size of the drawing area; see EventFieldSizeChanged.
        /// </summary>
        Size FieldSize { get; set; }

        /// <summary>
        /// Set when the project differs from its saved state.
        /// </summary>
        bool IsChanged { get; set; }

        iBaseLayout Layout { get; }

        /// <summary>
        /// Log used by the project.
        /// </summary>
        ILog Log { get; }

        /// <summary>
        /// Grid cell of the last mouse click; used when new items are placed.
        /// </summary>
        GridPoint MouseClickGridPosition { get; set; }

        /// <summary>
        /// Connections for which the router found no route.
        /// </summary>
        List<ConnectionWithoutRoute> NoRouteList { get; }

        /// <summary>
        /// Debug target of the project; the simulator can switch it with
        /// SwitchMainProjectDebugTarget.
        /// </summary>
        IProjectDebug ProjectDebug { get; set; }

        /// <summary>
        /// When true the project must not be changed; EventReadOnlyModeChanged reports when this
        /// switches.
        /// </summary>
        bool ReadOnly { get; }

        /// <summary>
        /// Resource manager; every allocation and release has to go through it.
        /// </summary>
        IProjectResources Resources { get; }

        /// <summary>
        /// True while automatic routing is in progress; EventRouterStatusChanged reports changes.
        /// </summary>
        bool RouterRunning { set; get; }

        /// <summary>
        /// Toggles whether connections are drawn.
        /// </summary>
        bool ShowConnections { set; get; }

        /// <summary>
        /// Toggles whether debug data is drawn.
        /// </summary>
        bool ShowDebugData { set; get; }


        /// <summary>
        /// Toggles whether the grid is drawn.
        /// </summary>
        bool ShowGridLines { set; get; }


        /// <summary>
        /// Upper limit for the field size when zooming.
        /// </summary>
        double FieldsizeMax { get; }


        /// <summary>
        /// Lower limit for the field size when zooming.
        /// </summary>
        double FieldsizeMin { get; }

        /// <summary>
        /// Raised when a step has to be undone.
        /// </summary>
        event Action Event_UndoRequired;

        /// <summary>
        /// Ereignis , dass die Anzahl von Geräten sich geändert hat
        /// kann von Hauptanwendung anhängig sein
        /// </summary>
        event DelegateDeviceNumberChanged EventDeviceNumberChanged;

        /// <summary>
        /// Neuer Eintrag in der kompletten Liste (IDataTable) an Objekten wurde hinzugefügt
        /// </summary>
        event DelegateNewItemAdded EventNewItemAdded;

        /// <summary>
        /// Ein Objekt in der Liste IDataTable wurde gelöscht
        /// </summary>
        event DelegateItemDeleted EventItemDeleted;

        /// <summary>
        /// Eine neue Kombination wurde bereits im Projekt hinzugefügt
        /// </summary>
        event DelegateCombinationInputListChanged EventCombinationInputListChanged;

        /// <summary>
        /// Eine neue Kombination wurde bereits im Projekt hinzugefügt
        /// </summary>
        event DelegateCombinationOutputListChanged EventCombinationOutputListChanged;

        /// <summary>
        /// Eine neue AppModule wurde Hinzugefügt
        /// </summary>
        event DelegateAppModuleListChanged EventAppModuleListChanged;

        /// <summary>
        /// Ein Wert wurde verändert
        /// <para>
        /// dies wird genutzt um die Listenansichten zu aktualisieren
        /// </para>
        /// </summary>
        event DelegateValueChanged EventValueChanged;

        /// <summary>
        /// Der Simulator hat veränderungen
        /// auf Änderungen im ReadOnly Modus hasCorrectXMLLoaded
        /// </summary>
        event Action<bool> EventReadOnlyModeChanged;

        /// <summary>
        /// Neue Nachricht ist eingetroffen
        /// Informationen aus der Verifikation den Anwender mitteilen.
        /// </summary>
        event Action<string> EventNewMessageForUser;

        /// <summary>
        /// Wird aufgerufen, wenn die Größe des Projektes bzw das Zoom-Level sich ändert
        /// </summary>
        event DelegateFieldSizeChanged EventFieldSizeChanged;

        /// <summary>
        /// Raised when the project has to be redrawn.
        /// </summary>
        event DelegateProjectRepaint EventProjectRepaint;

        /// <summary>
        /// Raised when the bottom-right corner of the used area moves.
        /// </summary>
        event DelegatePointBottomRightChanged EventPointBottomRightChanged;

        /// <summary>
        /// Raised when RouterRunning changes.
        /// </summary>
        event DelegateRouterStatusChanged EventRouterStatusChanged;

        /// <summary>
        /// Raised when the project is renamed.
        /// </summary>
        event DelegateProjectNameChanged EventProjectNameChanged;

        /// <summary>
        /// Raised when undo becomes available or unavailable.
        /// </summary>
        event Project.DelegateUndoStatusChanged EventUndoStatusChanged;

        /// <summary>
        /// Raised when IsChanged changes.
        /// </summary>
        event DelegateProjectIsChanged EventProjectIsChanged;

        /// <summary>
        /// Ersetzt das Draw aus dem Userinterface
        /// wird aktuell nur für das Projektvorschaufeld genutzt
        /// </summary>
        /// <param name="drawingContext">Kontext in welchem gezeichnet wird</param>
        /// <param name="areaToRepaint">Fläche in welche hinein gezeichnet wird</param>
        /// <param name="overViewContext">Übersichtsfenster kann mit aktualisiert werden</param>
        /// <param name="overViewFactor">Faktor für overViewContext, leer lassen, wenn overViewContext ebenfalls null ist</param>
        void Draw(DrawingContext drawingContext, Rect areaToRepaint, DrawingContext overViewContext = null, double? overViewFactor = null);

        #region Drucken

        /// <summary>
        /// Hier wird/kann dann die Seitenmatrix eingestellt werden
        /// </summary>
        void SetPageFormat(Project.PageFormats format);

        /// <summary>
        /// Gibt das aktuelle Format zurück.
        /// </summary>
        /// <returns></returns>
        Project.PageFormats GetCurrentPageFormatEnum();

        /// <summary>
        /// Erstellt Bitmaps der einzelnen Druckseiten
        /// </summary>
        /// <returns></returns>
        RenderTargetBitmap[] PrintAllPages();

        /// <summary>
        /// Die eingestellten Druckparameter an das aktuelle Projekt anpassen
        /// </summary>
        /// <remarks>
        /// die vom Benutzer eingestellten Werte für row und col werden nach dem Aufruf zurück 1 gesetzt falls > GridMax
        /// </remarks>
        void printCalculatePages(out int nbrRow, out int nbrCol);

        #endregion



        #region Router

        /// <summary>
        /// Holt alle Gitterpunkte eines Routingbereichs
        /// </summary>
        /// <param name="searchArea">der Suchbereich</param>
        /// <returns></returns>
        DataTable GetRoutingGridPointsOfAllActivePorts(Rect searchArea);

        /// <summary>
        /// Fügt der Tabelle der Hindernisse weiter Netze bzw Segemnte zur Simulation eines Travelers hinzu
        /// </summary>
        /// <param name="work">die Tabelle mit den Gitterpositionen</param>
        /// <param name="startNet">das erste Signal im Segment</param>
        /// <param name="targetNet">das zweite Signal im Segment</param>
        /// <param name="searchArea">der Suchbereich welcher berücksichtigt wird</param>
        /// <returns></returns>
        /// <remarks>
        /// <para>
        /// 4 '<' 0 '=|' 2 '>' | B - A  			
        /// 1	'=&gt;'	1	'|' | A - B 				
        /// 2	'=&lt;'	4	'__'| B - A				
        /// 3	'#&gt;'	5	'-&gt;'| A - B			
        /// 5	'n/a'	8	'n/a'	n/a - n/a		
        /// 6	'&lt;='	7	'__'	A - B			
        /// 7	'&gt;#'	3	'-&gt;'	B - A			
        /// 8	'n/a'	14	'-&gt;'	n/a - n/a		
        /// 9	'>|'	10	'-|' =&gt; '&lt;|'/'|&lt;' A - B  	
        /// 10	'>|='	13	'-|' =&gt; '&lt;|='/'|>' A - B  	
        /// 11	'|&lt;'	12	'|-'	B - A			
        /// 12	'|&lt;#'	15	'|-'	B - A			
        /// 13	'|#&gt;'	11	'|-'	A - B			
        /// 14	'-&gt;'	15	'-&gt;'	A - B			
        /// 15	'|-&gt;'	14	'|-'	B - A			
        /// </para>
        /// Also wird gebildet bzw eingesetzt.
        /// Start		= (Von, Nach)
        /// dargestellt	= AktiveNummer - PassiveNummer[von Nummer : nach oben und unten entlanggeführt oder 0 bei =] - AktiveNummer
        /// 	__
        /// |-|
        /// 
        /// '-|' wird in '&lt;|' und '|='
        /// </remarks>
        DataTable AddNetSegmentsToRouterData(DataTable work, int startNet, int targetNet, Rect searchArea);

        /// <summary>
        /// Bestimmt den höchsten X- und Y-Wert im AktiveText und ActiveCombination
        /// <para>
        /// taucht innerhalb BaseLayout erneut auf unter Berücksichtigung IsAdornerObject
        /// </para>
        /// </summary>
        /// <returns>die Punkte</returns>
        Point GetMax_X_Y_PosObjects();

        /// <summary>
        /// Returns a free address in the given table column; maxValue, if set, is the upper limit,
        /// and null means no limit is given.
        /// </summary>
        int GetNewAdress(string tableName, string columnName, int? maxValue = null);

        /// <summary>
        /// Stellt die Objekte aus der Typedatensatztabelle auf Erreichbarkeit aller Objekte prüfen.
        /// </summary>
        /// <param name="missingObjects">Liste aller nicht auffindbaren Objekte</param>
        /// <returns>false, falls aussortiert wurde</returns>
        bool RecoverData(out List<string> missingObjects);

        /// <summary>
        /// Serialises the project data set to bytes; withCRC says whether a checksum is included.
        /// </summary>
        byte[] GetDataSetAsByteArray(bool withCRC);

        #region Debugging
        /// <summary>
        /// Gibt true falls Debugmodus an.
        /// </summary>
        bool DebugActive { get; }
        #endregion

        #endregion

        #region Methods to process Combinations

        /// <summary>
        /// Checked before a combination input is added.
        /// </summary>
        bool IsMaxCombinationInputsCountReached();
        /// <summary>
        /// Checked before a combination output is added.
        /// </summary>
        bool IsMaxCombinationOutputsCountReached();

        /// <summary>
        /// Transfers the given passive IOs of a combination into this project.
        /// </summary>
        void ProcessCombinationIOs(Project combination, IPassiveCombination passiveCombination, iPassiveBaseContent[] passiveCombinationIOs);

        #endregion Methods to process Combinations

        #region Methods for Router

        /// <summary>
        /// Removes all router highlighting.
        /// </summary>
        void CancelAllHighlight();


        /// <summary>
        /// Decides from the connectors and segments found at both ends of the segment whether it
        /// needs its own net number. The out lists return what was found, and the bools report
        /// whether each end already has a source.
        /// </summary>
        bool IsNewNetRequired(IActiveNetSegment toTest,
            out List<iActiveConnector> connectorsInStartPointCollection,
            out List<IActiveNetSegment> segmentsInStartPointCollection, out bool startPointCollectionHasSource,
            out List<iActiveConnector> connectorsInEndPointCollection,
            out List<IActiveNetSegment> segmentsInEndPointCollection, out bool endPointCollectionHasSource);

        /// <summary>
        /// Brings the call positions into their processing order.
        /// </summary>
        void SortCallPositions();

        #endregion Methods for Router

        /// <summary>
        /// Routes the given net again without fixed endpoints.
        /// </summary>
        void NewRoute(int targetNet);
        /// <summary>
        /// Routes from a fixed source point to the target net.
        /// </summary>
        void NewRoute(GridPoint sourcePoint, int sourceNet, int targetNet);
        /// <summary>
        /// Routes between two fixed points of the source and target nets.
        /// </summary>
        void NewRoute(GridPoint sourcePoint, int sourceNet, GridPoint targetPoint, int targetNet);

        #region Debugger

        /// <summary>
        /// Starts the router manually, for debugging.
        /// </summary>
        void StartRouter();

        /// <summary>
        /// Shows the named internal table for debugging.
        /// </summary>
        void ShowDebugTable(string tableName);
        #endregion


        /// <summary>
        /// Legt fest ob eine Zoomfunktion aktiv ist, so wird beim Fix der Kontakte die Zoomsprung dieser hier ignoriert.
        /// </summary>
        bool ZoomActive { get; set; }

        /// <summary>
        /// Create a new user text for a ClickedObjectItem , click detected by caller
        /// </summary>
        /// <param name="textToRepresent">Text to use as the display text</param>
        /// <param name="clickedObjectItem">Object/parent item</param>
        /// <param name="offsetY">Y grid offset position</param>
        /// <param name="fixPosition">Fix the text</param>
        void CreateUserText(string textToRepresent, iDataItem clickedObjectItem, int offsetY, bool fixPosition, bool readOnly);

        /// <summary>
        /// Formattiert einen normalen Text
        /// </summary>
        /// <param name="text">der gewünschte Text, Formatierungscharakter werden geprüft und entsprechend gesetzt</param>
        /// <param name="status">Status des Objektes</param>
        /// <param name="layout">Layout des aktiven Textes</param>
        /// <param name="textAlignment">TextAlignment des Textes</param>
        /// <returns>die formatierte Darstellung des Textes</returns>
        FormattedText GenerateStandardText(string text, iStatus status, string layout, System.Windows.TextAlignment textAlignment);

        /// <summary>
        /// Returns a Formattedtext
        /// </summary>
        /// <param name="text">der gewünschte Text, Formatierungscharakter werden geprüft und entsprechend gesetzt</param>
        /// <param name="status">Status des Objektes</param>
        /// <param name="baseText">Textparameter des Objektes woher der Text stammt</param>
        /// <param name="textAlignment">TextAlignment des Textes</param>
        /// <returns></returns>
        FormattedText GenerateFormattedText(string text, iStatus status, iBaseText baseText, System.Windows.TextAlignment textAlignment);

        /// <summary>
        /// Entfernt die Markierung aller Objekte im Design
        /// und nimmt die Aktualisierung im Design vor.
        /// </summary>
        void CancelSelectionsWithUpdate();

        /// <summary>
        /// Alle Selections werden gelöscht ausser die AppModule Texte
        /// </summary>
        void CancelSelectionsExceptAppModules();

        /// <summary>
        /// Subroutine to deselect all other Items use by CancelSelectionsWithoutUpdateOrSelectObject
        /// functionality
        /// </summary>
        /// <param name="itemsAlreadyInUpdate">Selected items</param>
        void CancelSelectionsWithoutUpdate(List<iDataItem> itemsAlreadyInUpdate);
    }
}
