/*
 * Code-behind for the Modbus-ASCII configuration window: it binds the window to a ModbusAsciiVM
 * and filters what is typed into the address and programming-time boxes. Each TextChanged handler
 * passes its box and the view model's current value to confirmInput. It writes the result back
 * only when the result is not null. confirmInput either restores the old value, normalizes the
 * text to a plain unsigned number, or does nothing when the text equals the stored value.
 */
using Cyvofen.Core.Message;
using System.Windows;
using System.Windows.Controls;

namespace Cyvofen.FMSCStudio.DeviceConfigViews.ModbusAscii
{
    /// <summary>
    /// Interaktionslogik für ModbusAsciiView.xaml
    /// </summary>
    public partial class ModbusAsciiView : Window
    {
        private ModbusAsciiVM _vm;

        public ModbusAsciiView(ModbusAsciiVM vm)
        {
            _vm = vm;
            DataContext = vm;
            InitializeComponent();
            AutoMessageWpfWindow.SetText(this, Messages.Global);
            // This appends the device number to the title loaded from XAML, so it must follow
            // InitializeComponent.
            Title += " " + _vm.DeviceNumber;
        }

        private void TextBox_BusAddressChanged(object sender, TextChangedEventArgs e)
        {
            var textbox = sender as TextBox;
            string s = confirmInput(textbox, _vm.BusAddress);
            if (s != null) { _vm.BusAddress = s; }
        }
        private void TextBox_InputAddressChanged(object sender, TextChangedEventArgs e)
        {
            var textbox = sender as TextBox;
            string s = confirmInput(textbox, _vm.InputAddress);
            if (s != null) { _vm.InputAddress = s; }
        }
        private void TextBox_OutputAddressChanged(object sender, TextChangedEventArgs e)
        {
            var textbox = sender as TextBox;
            string s = confirmInput(textbox, _vm.OutputAddress);
            if (s != null) { _vm.OutputAddress = s; }
        }
        private void TextBox_SystemErrorAddressChanged(object sender, TextChangedEventArgs e)
        {
            var textbox = sender as TextBox;
            string s = confirmInput(textbox, _vm.SystemErrorAddress);
            if (s != null) { _vm.SystemErrorAddress = s; }
        }
        private void TextBox_ProgrammingTimeChanged(object sender, TextChangedEventArgs e)
        {
            var textbox = sender as TextBox;
            string s = confirmInput(textbox, _vm.BLxT_ProgrammingTime);
            if (s != null) { _vm.BLxT_ProgrammingTime = s; }
        }

        /// <summary>
        /// Returns the normalized text to store, or null when the text equals the stored value or
        /// was rejected and reverted.
        /// </summary>
        private string confirmInput(TextBox newString, string oldString)
        {
            if(oldString != newString.Text)
            {
                // By default uint.TryParse accepts surrounding whitespace and a leading sign, for
                // example "-0", so spaces and '-' are rejected separately. An empty box passes
                // this test.
                if (!string.IsNullOrEmpty(newString.Text) && (newString.Text.Contains(" ") || newString.Text.StartsWith("-") || uint.TryParse(newString.Text, out var _) == false))
                {
                    newString.Text = oldString; return null;
                }
                // Strips leading zeros but keeps one digit, so "007" becomes "7" and "000" becomes
                // "0".
                while (newString.Text.StartsWith("0") && newString.Text.Length > 1)
                {
                    newString.Text = newString.Text.Remove(0, 1);
                }
                // An emptied box is stored and shown as "0".
                if (string.IsNullOrEmpty(newString.Text))
                {
                    newString.Text = "0";
                }
                return newString.Text;
            }
            return null;
        }
    }
}
