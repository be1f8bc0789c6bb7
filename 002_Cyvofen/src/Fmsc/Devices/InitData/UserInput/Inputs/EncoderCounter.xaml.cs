/*
 * Code-behind for a WPF control that edits an encoder counter's maximum speed, resolution and
 * standstill speed. Each text box's TextChanged handler passes that box and the matching
 * view-model item to verifyInput.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Cyvofen.Core.Interfaces;

namespace Cyvofen.Fmsc.Devices.InitData.UserInput.Inputs
{
    /// <summary>
    /// Interaction logic for EncoderCounter.xaml
    /// </summary>
    public partial class EncoderCounter : UserControl
    {
        iEncoderCounter _ViewModel;

        /// <summary>
        /// _ViewModel is assigned before InitializeComponent, because TextChanged handlers that
        /// read it can run while the XAML loads.
        /// </summary>
        public EncoderCounter(iEncoderCounter  vm)
        { 
            DataContext = vm;

            this._ViewModel = vm;

            InitializeComponent();
        }

        private void TextBoxMaxSpeed_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox sen = e.Source as TextBox;
            verifyInput(sen, _ViewModel.MaximumSpeed);
        }

        private void TextBoxResolution_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox sen = e.Source as TextBox;
            verifyInput(sen, _ViewModel.Resolution);
        }

        private void TextBoxStandstill_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox sen = e.Source as TextBox;
            verifyInput(sen, _ViewModel.StandstillSpeed);
        }

        /// <summary>
        /// Runs only when the box differs from data.TextValue, so writing back does not repeat
        /// endlessly. Text that contains a space or does not parse as uint reverts to
        /// data.TextValue. Otherwise leading zeros are stripped ("007" becomes "7", "000" becomes
        /// "0"), and empty text becomes "0" before it is stored.
        /// </summary>
        private void verifyInput(TextBox textBox, ITwoWayBindingMinMaxItem data)
        {
            if (data.TextValue != textBox.Text)
            {
                uint u;

                if (!(string.IsNullOrEmpty(textBox.Text) ||
                    (!textBox.Text.Contains(" ") && uint.TryParse(textBox.Text, out u))))
                {
                    textBox.Text = data.TextValue;
                    return;
                }

                while (textBox.Text.StartsWith("0") && textBox.Text.Length > 1)
                    textBox.Text = textBox.Text.Remove(0, 1);

                if (string.IsNullOrEmpty(textBox.Text))
                    textBox.Text = "0";

                data.TextValue = textBox.Text;
            }
        }
    }
}
