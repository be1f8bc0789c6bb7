/*
 * Lists the actions offered over the USB connection, from changing the device number to uploading
 * the system, plus showing the version, each pinned to an explicit integer from 0 to 8.
 */
namespace Cyvofen.Fmsc.BaseObjects
{
    /// <summary>
    /// Mögliche Aktionen über die USB Verbindung
    /// </summary>
    public enum UsbActions : int
    {
        ExecuteChangeDeviceNr = 0,
        ExecuteEraseUserArea = 1,
        ExecuteLiveDebugStream = 2,
        ExecuteOpenProject = 3,
        ExecuteReadErrorLog = 4,
        ExecuteReadHistoryLog = 5,
        ExecuteSaveProject = 6,
        ExecuteSystemUpload = 7,
        ShowVersion = 8,
    }
}
