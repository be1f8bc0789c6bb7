using System;
using System.Windows.Media;
using System.Windows;

using Cyvofen.Fmsc.Projects;
using Cyvofen.Fmsc.Communication;

/// <summary>
/// Verwaltet das Verhalten im Debugingmodus
/// </summary>
public interface IProjectDebug
{
    /// <summary>
    /// Wird aktiviert wenn Abrufer für Debuginfos gestartet wird.
    /// </summary>
    /// <param name="debugData">gibt das Objekt von dem Debuginfos bezogen werden</param>
    void Start(IDebugData debugData);

    /// <summary>
    /// Wird aktiviert wenn Abrufer für Debuginfos gestoppt wird.
    /// </summary>
    void Stop();
    
    /// <summary>
    /// Returns a nullable bool, so callers must handle a missing value separately from false.
    /// </summary>
    System.Nullable<bool> GetBoolResourceByIndex(int index);

    /// <summary>
    /// Methode für das Zeichnen im Debug-Modus
    /// </summary>
    /// <param name="drawingContext">Zu benutzender Zeichen-Context</param>
    /// <param name="areaToRepaint">Bereich der neu gezeichnet werden muss.</param>
    void Draw(DrawingContext drawingContext, Rect areaToRepaint);

    /// <summary>
    /// Tritt auf wenn Debugmodus gestartet oder beendet wird.
    /// </summary>
    event DelegateDebugModeChanged DebugModeChanged;

    /// <summary>
    /// Tritt auf wenn neue Livedaten eintreffen. Kann dazu verwendet werden,
    /// gezielt alle nötigen Elemente neu zu zeichnen
    /// </summary>
    event Action NewDebugData;

    /// <summary>
    /// Stellt den Tab der Livedaten dar
    /// Die Methode wird von einer Statusbarschaltfläche aufgerufen
    /// </summary>
    void ShowLiveDataTable();
}
