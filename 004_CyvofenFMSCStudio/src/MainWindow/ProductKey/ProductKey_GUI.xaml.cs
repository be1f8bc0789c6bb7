/*
 * Dialog for entering a product key, bound to an IProductKey_VM that does all the validation; the
 * OK and trial buttons both close it with a true result, and the trial button first clears the
 * entered key through the view model.
 */
using System.Windows;
using System.Windows.Controls;
using Cyvofen.FMSCStudio.HelpView;

namespace Cyvofen.FMSCStudio.MainWindow.ProductKey
{
    /// <summary>
    /// Interaction logic for ProductKey_GUI.xaml
    /// </summary>
    public partial class ProductKeyGui : Window
    {
        public ProductKeyGui(IProductKey_VM viewModel)
        {
            // Set before InitializeComponent so the XAML bindings find the view model when they
            // are created.
            this.DataContext = viewModel;

            InitializeComponent();
            Core.Message.AutoMessageWpfWindow.SetText(this, viewModel.Messages);
        }

        private void Button_OkClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            this.Close();
        }
        private void Button_TrialClick(object sender, RoutedEventArgs e)
        {
            IProductKey_VM vm = this.DataContext as IProductKey_VM;
            vm.TrialRequest();
            DialogResult = true;
            this.Close();
        }
        private void Button_HelpClick(object sender, RoutedEventArgs e)
        {
            var help = new HelpManager();
            help.ShowHelp("Productkey");
        }
    }
}
