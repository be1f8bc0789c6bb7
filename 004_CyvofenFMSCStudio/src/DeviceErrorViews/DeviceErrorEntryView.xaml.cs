/*
 * Sets the given view model as the control's data context, then, after InitializeComponent has
 * built the XAML tree, lets AutoMessageWpfWindow fill the control's texts from the supplied
 * messages.
 */
using System.Windows;
using System.Windows.Controls;
using Cyvofen.Core.Message;

namespace Cyvofen.FMSCStudio.DeviceErrorViews
{
    /// <summary>
    /// Interaction logic for DeviceErrorEntryView.xaml
    /// </summary>
    public partial class DeviceErrorEntryView : System.Windows.Controls.UserControl
    {
        #region Konstruktoren/istanzieren
        public DeviceErrorEntryView(IDeviceErrorEntryVM vm, iMessages messages)
        {
            this.DataContext = vm;

            InitializeComponent();
            AutoMessageWpfWindow.SetText(this, messages);

        }
        #endregion
    }
}
