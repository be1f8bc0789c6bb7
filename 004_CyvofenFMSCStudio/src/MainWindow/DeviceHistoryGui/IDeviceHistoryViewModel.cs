/*
 * Declares the view model of a device history window: description, project name, date and hash
 * texts, the array of history entries, and commands to export the history and open help.
 */
using Cyvofen.Fmsc.Modules.History;
using System.Windows.Input;

namespace Cyvofen.FMSCStudio.MainWindow.DeviceHistoryGui
{
    public interface IDeviceHistoryViewModel
    {
        string WindowDescription { get; }
        string WindowProjectName { get; }
        string WindowDateTime { get; }
        string WindowHash { get; }
        iHistoryEntry[] History_Entries { get; }
        ICommand ExportHistory { get; }
        ICommand OpenHelpHistory { get; }
    }
}
