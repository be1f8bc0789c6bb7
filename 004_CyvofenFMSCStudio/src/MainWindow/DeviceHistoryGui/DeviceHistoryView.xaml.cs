/*
 * Code-behind for the history window: it binds the window to the given view model and fills in its
 * localized texts.
 */
using System.Windows;
using Cyvofen.Core.Message;

namespace Cyvofen.FMSCStudio.MainWindow.DeviceHistoryGui
{
    /// <summary>
    /// Interaction logic for DeviceHistoryView.xaml
    /// </summary>
    public partial class DeviceHistoryView : Window
    {
        IDeviceHistoryViewModel _vm;

        public DeviceHistoryView(IDeviceHistoryViewModel viewModel)
        {
            _vm = viewModel;
            this.DataContext = viewModel;

            InitializeComponent();

            // Runs after InitializeComponent, so the window's elements exist when the texts are
            // set.
            AutoMessageWpfWindow.SetText(this, Messages.Global);
        }

    }
}
