using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc;
using Cyvofen.FMSCStudio.HelpView;

namespace Cyvofen.FMSCStudio.MainWindow.PrintProjectPreview
{
    /// <summary>
    /// Shows the pages of the print preview with the printer settings and prints the chosen pages:
    /// all of them, the checked ones, or those of a page text such as "1-3,5".
    /// </summary>
    public partial class PrintProjectPreviewWindow : Window
    {
        private readonly IPrintProjectPreviewVM _VM;

        public PrintProjectPreviewWindow(IPrintProjectPreviewVM viewModel)
        {
            _VM = viewModel;
            DataContext = viewModel;
            InitializeComponent();
            AutoMessageWpfWindow.SetText(this, Messages.Global);
        }

        private void AllPages_Click(object sender, RoutedEventArgs e)
        {
            foreach (PrintPreviewItem item in _VM.PreviewPages)
                item.IsSelected.Value = true;
        }

        /// <summary>
        /// A valid page text selects exactly its pages; an invalid one is marked and changes
        /// nothing.
        /// </summary>
        private void PagesTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            bool valid = _VM.IsPagesValueValid(PagesTextBox.Text);
            PagesTextBox.BorderBrush = valid ? System.Windows.Media.Brushes.Gray : System.Windows.Media.Brushes.Red;
            if (!valid)
                return;
            Cyvofen_Id_Gui_PrintProjectPreview_Pages.IsChecked = true;
            var pages = PagesTextBox.Text.Split(',').Select(part => part.Split('-').Select(n => int.Parse(n.Trim())).ToArray()).ToList();
            foreach (PrintPreviewItem item in _VM.PreviewPages)
                item.IsSelected.Value = pages.Any(range => item.PageNumber >= range[0] && item.PageNumber <= range[range.Length - 1]);
        }

        private void Print_Click(object sender, RoutedEventArgs e)
        {
            _VM.PrintSelectedPages();
            Close();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Help_Click(object sender, RoutedEventArgs e)
        {
            new HelpManager().ShowHelp(kID.HelpTopics.PrintProject);
        }

        protected override void OnClosed(System.EventArgs e)
        {
            _VM.Clear();
            base.OnClosed(e);
        }
    }
}
