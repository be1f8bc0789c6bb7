/*
 * Selection window bound to an IProjectSelectionViewModel. The confirm button closes it with
 * DialogResult true, and the help button opens the view model's help topic.
 */
using System.Windows;
using Cyvofen.FMSCStudio.HelpView;
using System.Windows.Controls;

namespace Cyvofen.FMSCStudio.ProjectSelectionViews
{
    /// <summary>
    /// Interaktionslogik für ProjectSelectionView.xaml
    /// </summary>
    public partial class ProjectSelectionView : System.Windows.Window
    {
        IProjectSelectionViewModel _vm;

        public ProjectSelectionView(IProjectSelectionViewModel viewModel)
        {
            _vm = viewModel;
            this.DataContext = viewModel;

            InitializeComponent();
            // Texts come from the global message set, not from an injected one.
            Cyvofen.Core.Message.AutoMessageWpfWindow.SetText(this, Cyvofen.Core.Message.Messages.Global);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult can be set only on a window opened with ShowDialog; setting it makes
            // that call return true.
            this.DialogResult = true;
            this.Close();
        }

        private void OpenHelpTopic(object sender, RoutedEventArgs e)
        {
            HelpManager hm = new HelpManager();
            hm.ShowHelp(_vm.HelpTopic);
        }
    }
}
