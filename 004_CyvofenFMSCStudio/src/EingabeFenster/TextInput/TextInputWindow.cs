/*
 * Hosts a text-input dialog whose behaviour comes entirely from the injected view model: the OK
 * button lets the model apply the entry and then closes with a true result, and loading the window
 * puts the focus in the text box.
 */
using System.Windows;
using System.Windows.Controls;

using Cyvofen.Core.Message;
using Cyvofen.FMSCStudio.EingabeFenster.TextInput.ViewModels;


namespace Cyvofen.FMSCStudio.EingabeFenster.TextInput
{
    public partial class TextInputWindow : ITextInputWindow
    {
        private readonly ITextInputWindowViewModel _Model;

        public TextInputWindow(ITextInputWindowViewModel model)
        {
            _Model = model;
            InitializeComponent();
            AutoMessageWpfWindow.SetText(this, Core.Message.Messages.Global);
            DataContext = _Model;
        }

        private void ButtonOk_OnClick(object sender, RoutedEventArgs e)
        {
            // Click_OK runs before the dialog result is set, so the model's change is already
            // applied when ShowDialog returns true.
            _Model.Click_OK(sender,e);
            DialogResult = true;
            Close();
        }

        private void TextInputWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            TextBoxInput.Focus();
        }
    }

    #region Interface

    /// <summary>
    /// Definiert das Interface des TextInputWindow.
    /// </summary>
    public interface ITextInputWindow
    {
        bool? ShowDialog();
    }
    #endregion Interface
}
