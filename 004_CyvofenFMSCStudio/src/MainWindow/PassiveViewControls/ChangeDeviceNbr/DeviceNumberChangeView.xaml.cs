/*
 * WPF window for changing a device number, with the view model as data context for its bindings.
 * Clicking OK saves the selection through the view model, then ends the dialog with a true result.
 */
using System.Windows;
using Cyvofen.Core.Message;

namespace Cyvofen.FMSCStudio.MainWindow.PassiveViewControls.ChangeDeviceNbr
{
    /// <summary>
    /// Interaction logic for DeviceNumberChangeView.xaml
    /// </summary>
    public partial class DeviceNumberChangeView : Window
    {
        private IDeviceNumberViewModel _vm;

        public DeviceNumberChangeView(IDeviceNumberViewModel viewModel)
        {
            this._vm = viewModel;
            this.DataContext = viewModel;
            InitializeComponent();
            AutoMessageWpfWindow.SetText(this, Messages.Global);
        }

        private void ButtonOk_OnClick(object sender, RoutedEventArgs e)
        {
            // Saving comes first, so the device already holds its new number when ShowDialog
            // returns true to the caller.
            _vm.SaveNewDeviceNbr();
            this.DialogResult = true;
            Close();
        }
    }
}
