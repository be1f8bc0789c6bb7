/*
 * Edits two unsigned numeric filters on the view model passed to the constructor, which also
 * becomes the DataContext. Keystrokes are screened in TextBox_PreviewTextInput, then the
 * TextChanged handlers normalize the text and write it into the matching ITwoWayBindingMinMaxItem.
 * Both filter tooltips are hidden when the popup loses focus or the host window moves or resizes.
 */
#region

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cyvofen.Core.Interfaces;

#endregion

namespace Cyvofen.Fmsc.Devices.InitData.UserInput.Inputs
{
    public partial class Input: UserControl
    {
        private iInput _ViewModel;

        public Input(iInput viewModel)
        {
            // DataContext is assigned before InitializeComponent, so bindings created there
            // already see the view model.
            DataContext = viewModel;
            _ViewModel = viewModel;
            InitializeComponent();
        }

        private void PopupMessagesFocusLost(object sender, RoutedEventArgs e)
        {
            _ViewModel.ShowOnFilterToolTip.Value = false;
            _ViewModel.ShowOffFilterToolTip.Value = false;
        }

        /// <summary>
        /// Loaded can fire again when the control is re-added to the visual tree, so this flag
        /// keeps the window handlers from being attached more than once.
        /// </summary>
        private bool eventsRegistered;
        private void Input_Loaded(object sender, RoutedEventArgs e)
        {
            // this works because we want to register this events only once
            if (!eventsRegistered)
            {
                eventsRegistered = true;
                var topWindow = Window.GetWindow(this);
                // The flag is already set here, so if no window is found the handlers are never
                // attached on a later Loaded.
                if (topWindow != null)
                {
                    topWindow.LocationChanged += (sender2, args) =>
                                                    {
                                                        _ViewModel.ShowOnFilterToolTip.Value = false;
                                                        _ViewModel.ShowOffFilterToolTip.Value = false;
                                                    };
                    topWindow.SizeChanged += (sender3, e2) =>
                                                {
                                                    _ViewModel.ShowOnFilterToolTip.Value = false;
                                                    _ViewModel.ShowOffFilterToolTip.Value = false;
                                                };
                }
            }
        }

        private void OnFilterTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            verifyInput(textBox, _ViewModel.OnFilter);
        }
        private void OffFilterTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            verifyInput(textBox, _ViewModel.OffFilter);
        }
        private void verifyInput(TextBox textBox, ITwoWayBindingMinMaxItem data)
        {
            // Assigning textBox.Text below raises TextChanged again, and this equality check ends
            // that re-entry once the text matches the stored value.
            if (data.TextValue != textBox.Text)
            {
                // don't let anything except digits in
                uint result;
                // Text with a space or that is not a valid uint, such as "-5" or "5000000000", is
                // replaced by the last stored value. Empty text passes on and becomes "0".
                if (!string.IsNullOrEmpty(textBox.Text) &&
                    (textBox.Text.Contains(" ") || !uint.TryParse(textBox.Text, out result)))
                {
                    textBox.Text = data.TextValue;
                    return;
                }

                // clear leading zeros
                while (!string.IsNullOrEmpty(textBox.Text) &&
                       textBox.Text.StartsWith("0") && textBox.Text.Length > 1)
                {
                    textBox.Text = textBox.Text.Remove(0, 1);
                }
                // if empty restore the "0"
                if (string.IsNullOrEmpty(textBox.Text))
                {
                    textBox.Text = "0";
                }

                data.TextValue = textBox.Text;
            }
        }

        /// <summary>
        /// Builds the text as it would read after the typed characters replace the selection, and
        /// blocks the input if that text is not an int. Typing "0" at the start of non-empty text,
        /// such as before "12", is blocked. Input allowed here, such as a minus sign before digits,
        /// is still checked against uint in verifyInput.
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            String str = textBox.Text;
            if (textBox.SelectionLength.Equals(0) == false)
            {
                str = str.Remove(textBox.SelectionStart, textBox.SelectionLength);
            }
            int length = str.Length;
            if (length.Equals(0) == false && e.Text.Equals("0"))
            {
                if (textBox.SelectionStart.Equals(0))
                {
                    e.Handled = true;
                    return;
                }
            }
            String output = str.Insert(textBox.SelectionStart, e.Text);

            int result;
            if (int.TryParse(output, out result) == false)
            {
                e.Handled = true;
            }
        }
    }
}
