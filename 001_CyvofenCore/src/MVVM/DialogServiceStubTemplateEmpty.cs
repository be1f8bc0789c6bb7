/*
 * Test double for IDialogService that shows no dialog and returns whatever
 * Test_ShowMessageBoxResult holds, MessageBoxResult.None until a test sets it.
 */
namespace Cyvofen.Core.MVVM
{
	using System.Windows;
	public class DialogServiceStubTemplateEmpty : IDialogService
	{
		public MessageBoxResult Test_ShowMessageBoxResult;
		public virtual MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
		{ return Test_ShowMessageBoxResult; }
	}
}
