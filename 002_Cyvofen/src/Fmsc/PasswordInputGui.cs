using System;
using System.Windows;
using System.Windows.Controls;
using Cyvofen.Core.Message;
using Cyvofen.Fmsc.Modules.Security;

namespace Cyvofen.Fmsc
{
    /// <summary>
    /// Password prompt that AccessManagement opens (through Activator) before a protected project
    /// or device action. The full password gives FullAccess, the read-only password ReadOnly unless
    /// full access is required, and where DebugOnly is enough the user may go on without a
    /// password. Cancel leaves AccessMode at None.
    /// </summary>
    public class PasswordInputGui : Window, IPasswordInputGui
    {
        private readonly PasswortSchutzModul _Psm;
        private readonly PasswordAccessMode _MinAccess;
        private readonly PasswordBox _PasswordBox = new PasswordBox { MaxLength = (int)PasswortSchutzModul.MaxPasswordLength, MinWidth = 250, Margin = new Thickness(0, 0, 0, 5) };
        private readonly TextBlock _Error = new TextBlock { Margin = new Thickness(0, 0, 0, 5), Visibility = Visibility.Collapsed };

        public PasswordAccessMode AccessMode { get; private set; }

        public PasswordInputGui(string messageId, PasswortSchutzModul psm, PasswordAccessMode minAccess, bool isAdmin)
        {
            _Psm = psm;
            _MinAccess = minAccess;
            AccessMode = PasswordAccessMode.None;

            Title = text(messageId);
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            _Error.Text = text("Cyvofen_Id_Gui_UsbDeviceSelection_UserInfo_PasswordError");

            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            if (minAccess == PasswordAccessMode.DebugOnly)
                buttons.Children.Add(button("Debug", (s, e) => close(PasswordAccessMode.DebugOnly), false, false));
            buttons.Children.Add(button("OK", (s, e) => checkPassword(), true, false));
            buttons.Children.Add(button("Cancel", (s, e) => close(PasswordAccessMode.None), false, true));

            StackPanel panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(_PasswordBox);
            panel.Children.Add(_Error);
            panel.Children.Add(buttons);
            Content = panel;
            Loaded += (s, e) => _PasswordBox.Focus();
        }

        private void checkPassword()
        {
            string password = _PasswordBox.Password;
            if (_Psm.VerifyPassword(password))
                close(PasswordAccessMode.FullAccess);
            else if (_MinAccess != PasswordAccessMode.FullAccess && _Psm.VerifyReadOnlyPassword(password))
                close(PasswordAccessMode.ReadOnly);
            else
            {
                _Error.Visibility = Visibility.Visible;
                _PasswordBox.Clear();
            }
        }

        private void close(PasswordAccessMode accessMode)
        {
            AccessMode = accessMode;
            DialogResult = accessMode != PasswordAccessMode.None;
        }

        private static Button button(string content, RoutedEventHandler click, bool isDefault, bool isCancel)
        {
            Button b = new Button { Content = content, MinWidth = 75, Margin = new Thickness(5, 0, 0, 0), IsDefault = isDefault, IsCancel = isCancel };
            b.Click += click;
            return b;
        }

        private static string text(string messageId)
        {
            return Messages.Global != null ? Messages.Global.Get(messageId) : messageId;
        }
    }
}
