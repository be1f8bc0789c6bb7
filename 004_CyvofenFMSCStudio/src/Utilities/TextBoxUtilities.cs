using System.Windows;
using System.Windows.Controls;

namespace Cyvofen.FMSCStudio
{
    /// <summary>
    /// Attached behaviour for text boxes: with AlwaysScrollToEnd set, the box scrolls to its last
    /// line whenever its text changes, so the newest log lines stay visible.
    /// </summary>
    public static class TextBoxUtilities
    {
        public static readonly DependencyProperty AlwaysScrollToEndProperty = DependencyProperty.RegisterAttached(
            "AlwaysScrollToEnd", typeof(bool), typeof(TextBoxUtilities), new PropertyMetadata(false, alwaysScrollToEndChanged));

        public static bool GetAlwaysScrollToEnd(TextBox textBox)
        {
            return (bool)textBox.GetValue(AlwaysScrollToEndProperty);
        }

        public static void SetAlwaysScrollToEnd(TextBox textBox, bool alwaysScrollToEnd)
        {
            textBox.SetValue(AlwaysScrollToEndProperty, alwaysScrollToEnd);
        }

        private static void alwaysScrollToEndChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null)
                return;

            // Removed first so that setting true twice does not attach the handler twice.
            textBox.TextChanged -= textBox_TextChanged;
            if ((bool)e.NewValue)
            {
                textBox.TextChanged += textBox_TextChanged;
                textBox.ScrollToEnd();
            }
        }

        private static void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            ((TextBox)sender).ScrollToEnd();
        }
    }
}
