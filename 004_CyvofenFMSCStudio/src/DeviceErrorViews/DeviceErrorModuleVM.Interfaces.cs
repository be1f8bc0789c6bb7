/*
 * Declares view-model contracts for a device error display. One contract covers a single entry:
 * device number, displayed error code, description and two internal codes. The other covers the
 * module: the entry list, bus error and message texts, and commands to export, refresh and open
 * help.
 */
using Cyvofen.Core.Message;
using Cyvofen.Core.WPF_Binding;
using System.Collections.ObjectModel;
using Cyvofen.Fmsc.Communication;
using Cyvofen.Fmsc.BaseObjects;
using System.Windows.Forms;
using Cyvofen.Fmsc.Modules.History;
using Cyvofen.FMSCStudio.MainWindow.DeviceHistoryGui;
using NUnit.Framework;
using Cyvofen.Fmsc.Modules;
using System.Windows.Input;

namespace Cyvofen.FMSCStudio.DeviceErrorViews
{
    public interface IDeviceErrorEntryVM
    {
        byte DeviceNr { get; }
        ushort ErrorCodeDisplay { get; }
        string ErrorDescription { get; }
        ushort InternalError1 { get; }
        ushort InternalError2 { get; }
    }



    public interface IDeviceErrorModuleVM
    {
        /// <summary>
        /// ObservableCollection raises change notifications, so a bound list follows added or
        /// removed entries without the collection being replaced.
        /// </summary>
        ObservableCollection<DeviceErrorEntryView> ErrorEntries { get; }

        TwoWayBindingValue<string> BusError { get; }
        TwoWayBindingValue<string> Message { get; }

        ICommand ExportErrorData { get; }
        ICommand RefreshErrorData { get; }
        ICommand OpenHelp { get; }
    }
}
