namespace Cyvofen.Core.MVVM
{
    using System.Windows;

    /// <summary>
    /// Diese Klasse gibt die Möglichkeit auch in MVVM
    /// Dialoge zu erzeugen.
    /// </summary>
    public class DialogService : IDialogService
    {
        #region IDialogService Members

        /// <summary>
        /// Interface for Dialogs in MVVM
        /// </summary>
        /// <param name="messageBoxText">Message Text</param>
        /// <param name="caption">Caption</param>
        /// <param name="button">Buttons</param>
        /// <param name="icon">Icons</param>
        /// <returns>Result</returns>
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            // No owner window is passed, and the call blocks until the user closes the box. The
            // button chosen comes back as the result.
            return MessageBox.Show(messageBoxText, caption, button, icon);
        }

        #endregion
    }

}
