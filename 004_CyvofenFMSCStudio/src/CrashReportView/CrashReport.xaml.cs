/*
 * Shows a crash report window bound to the given view model and closes it when the view model
 * raises ClosingRequest.
 */
using System.Windows;

namespace Cyvofen.FMSCStudio.CrashReportView
{
    /// <summary>
    /// Interactionlogic for CrashReport.xaml
    /// </summary>
    public partial class CrashReport : Window
    {
        public CrashReport(CrashReportVM vm)
        {
            DataContext = vm;
            InitializeComponent();

            vm.ClosingRequest += () => this.Close();
        }
    }
}
