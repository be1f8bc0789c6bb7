/*
 * Shows a WPF message box and returns the MessageBoxResult.
 */
using System.Windows;

namespace Cyvofen.Core.MVVM
{
  public interface IDialogService
  {
    MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon);
  }
}
