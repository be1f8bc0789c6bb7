using System.Windows;
using System.Windows.Controls;
using Cyvofen.Core.Message;

namespace Cyvofen.FMSCStudio.MainWindow.PrintProjectPreview
{
    public partial class PrintProjectPreviewWindow : Window
    {
        private readonly PrintProjectPreviewVM _VM;

        public PrintProjectPreviewWindow(PrintProjectPreviewVM viewModel)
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
            _VM.AdaptDialogElements();
        }

        private void Page_Click(object sender, RoutedEventArgs e)
        {
            _VM.AdaptDialogElements();
        }

        /// <summary>
        /// A valid page text selects its pages; an invalid one is marked and changes nothing.
        /// </summary>
        private void PagesTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            bool valid = _VM.IsPagesValueValid(PagesTextBox.Text);
            PagesTextBox.BorderBrush = valid ? System.Windows.Media.Brushes.Gray : System.Windows.Media.Brushes.Red;
            if (valid && PagesTextBox.IsFocused)
            {
                Cyvofen_Id_Gui_PrintProjectPreview_Pages.IsChecked = true;
                _VM.SelectPages(PagesTextBox.Text);
            }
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

        protected override void OnClosed(System.EventArgs e)
        {
            _VM.Clear();
            base.OnClosed(e);
        }
    }
}
