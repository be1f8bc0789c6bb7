/*
 * Declares the view model of a dialog that picks a new device number from the free ones, with an
 * OK enable flag and a method that stores the choice.
 */
using Cyvofen.Core.WPF_Binding;

namespace Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.ChangeDeviceNbr
{
    public interface IDeviceNumberViewModel
    {
        string WindowTitle { get; }
        string WindowLabel { get; }
        bool OK_Button_Enabled { get; }
        TwoWayBindingValue<int> SelectedDeviceNbr { get; }
        TwoWayBindingValue<int[]> FreeDeviceNbrs { get; }

        void SaveNewDeviceNbr();
    }
}
