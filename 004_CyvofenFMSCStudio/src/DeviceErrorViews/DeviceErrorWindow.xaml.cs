using System;
using System.Windows;
using System.Windows.Controls;
using Cyvofen.Core.Message;

namespace Cyvofen.FMSCStudio.DeviceErrorViews
{
    /// <summary>
    /// Interaction logic for DeviceErrorWindow.xaml
    /// </summary>
    public partial class DeviceErrorWindow : Window
    {
        private IDeviceErrorModuleVM ViewModel;

        public DeviceErrorWindow(IDeviceErrorModuleVM vm)
        {
            ViewModel = vm;
            this.DataContext = vm;
            this.InitializeComponent();

            // Window texts are filled from the global message catalogue after InitializeComponent,
            // because the named elements must exist first.
            AutoMessageWpfWindow.SetText(this, Messages.Global);
        }

        // Workaround dafür, dass beim Initializations-Event der PopUp noch unsichtbar ist.
	    // Erst durch erneutes drücken des Refresh-Command, wir der ErrorEntries-Inhalt angezeigt.
	    private void handler_DeviceErrorWindow_Init(object sender, EventArgs e)
	    {
	        // Refreshing from Initialized depends on the DataContext already being set, so the
	        // view model is assigned before InitializeComponent.
	        if (ViewModel.RefreshErrorData.CanExecute(null))
	        {
	            ViewModel.RefreshErrorData.Execute(null);
	        }
	    }

	    // The view model is shown in this window only, so its device handlers are released here.
	    protected override void OnClosed(EventArgs e)
	    {
	        (ViewModel as IDisposable)?.Dispose();
	        base.OnClosed(e);
	    }
	}
}
