/*
 * Code-behind for a control that edits the four safety-output values of an
 * IOutputOffDelayInternalError view model. It accepts only unsigned whole numbers and writes each
 * accepted entry back to the matching view-model item as text.
 */
using System;
using System.Windows.Controls;

using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Message;

namespace Cyvofen.Fmsc.Devices.InitData.UserInput.SafetyOutputs
{
    /// <summary>
    /// Interaction logic for OutputOffDelayInternalError.xaml
    /// </summary>
    public partial class OutputOffDelayInternalError : UserControl
    {
        private IOutputOffDelayInternalError _ViewModel;

        public OutputOffDelayInternalError(IOutputOffDelayInternalError viewModel)
        {
            // DataContext is set before InitializeComponent so the XAML bindings resolve against
            // the view model when they are created.
            this.DataContext = viewModel;
            _ViewModel = viewModel;

            this.InitializeComponent();

            // Texts are applied from the global message store only when that store exists;
            // otherwise this step is skipped.
            if (Messages.Global != null)
            {
                AutoMessageWpfWindow.SetText(this, Messages.Global);
            }
        }

        #region Code for input verifcation

        /// <summary>
        /// Accepts the box text if it is empty, or if it contains no space and parses as UInt32.
        /// The space check is needed because TryParse tolerates surrounding whitespace by default.
        /// An accepted value loses its leading zeroes, empty becomes "0", and the result is stored.
        /// Any other input restores the stored TextValue. Example: "0042" is stored as "42", while
        /// "-1", "4 2" or "4294967296" revert the box.
        /// </summary>
        private void verifyInput(TextBox textBox, ITwoWayBindingMinMaxItem data)
        {
            uint val;

            // Does nothing when the box already matches the stored value. This ends the repeat
            // TextChanged that the text assignments below raise.
            if (data.TextValue != textBox.Text)
            {
                //remove all leading zeroes
                if (String.IsNullOrEmpty(textBox.Text) ||
                    (!textBox.Text.Contains(" ") && UInt32.TryParse(textBox.Text, out val)))
                {
                    //string is empty or valid
                    while (textBox.Text.StartsWith("0") && textBox.Text.Length > 1) textBox.Text = textBox.Text.Remove(0, 1); // remove first char
                    if (String.IsNullOrEmpty(textBox.Text)) textBox.Text = "0";  //set 0 if string is empty

                    data.TextValue = textBox.Text;
                }
                else
                    textBox.Text = data.TextValue;
            }
        }

        /// <summary>
        /// Each of the four handlers sends its box's text to the matching SafetyOutput item of the
        /// view model.
        /// </summary>
        private void TextBoxSO1_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            verifyInput(textBox, _ViewModel.SafetyOutput1);
        }

        private void TextBoxSO2_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            verifyInput(textBox, _ViewModel.SafetyOutput2);
        }

        private void TextBoxSO3_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            verifyInput(textBox, _ViewModel.SafetyOutput3);
        }

        private void TextBoxSO4_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            verifyInput(textBox, _ViewModel.SafetyOutput4);
        }

        #endregion
    }
}
