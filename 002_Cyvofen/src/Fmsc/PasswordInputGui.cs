/*
 * Asks the user for a password in a modal WPF window and reports the access level granted through
 * AccessMode. ShowDialog builds the window each time it is called, and the button handlers all end
 * in one close action that sets AccessMode and DialogResult together. The password is checked
 * against the protection module's full password first, then its read-only password, with the
 * minimum access level deciding which answers are accepted. A wrong password keeps the window
 * open.
 */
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
    /// password. Cancel leaves AccessMode at None. The window is built only in ShowDialog.
    /// </summary>
    public class PasswordInputGui : IPasswordInputGui
    {
        private readonly string _MessageId;
        private readonly PasswortSchutzModul _Psm;
        /// <summary>
        /// Decides two things: whether the Debug button is offered, and whether the read-only
        /// password counts.
        /// </summary>
        private readonly PasswordAccessMode _MinAccess;

        /// <summary>
        /// Set to None by the constructor and changed only by close, so closing through the title
        /// bar leaves the previous value.
        /// </summary>
        public PasswordAccessMode AccessMode { get; private set; }

        public PasswordInputGui(string messageId, PasswortSchutzModul psm, PasswordAccessMode minAccess, bool isAdmin)
        {
            _MessageId = messageId;
            _Psm = psm;
            _MinAccess = minAccess;
            AccessMode = PasswordAccessMode.None;
        }

        public bool? ShowDialog()
        {
            Window window = new Window
            {
                Title = text(_MessageId),
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            PasswordBox passwordBox = new PasswordBox { MaxLength = (int)PasswortSchutzModul.MaxPasswordLength, MinWidth = 250, Margin = new Thickness(0, 0, 0, 5) };
            TextBlock error = new TextBlock { Text = text("Cyvofen_Id_Gui_UsbDeviceSelection_UserInfo_PasswordError"), Margin = new Thickness(0, 0, 0, 5), Visibility = Visibility.Collapsed };

            // Setting DialogResult ends the modal ShowDialog call. It is true only when some
            // access was granted, so Cancel returns false.
            Action<PasswordAccessMode> close = accessMode =>
            {
                AccessMode = accessMode;
                window.DialogResult = accessMode != PasswordAccessMode.None;
            };
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            if (_MinAccess == PasswordAccessMode.DebugOnly)
                buttons.Children.Add(button("Debug", () => close(PasswordAccessMode.DebugOnly), false, false));
            buttons.Children.Add(button("OK", () =>
            {
                // The full password is tried first, so a password that matches both gives
                // FullAccess.
                if (_Psm.VerifyPassword(passwordBox.Password))
                    close(PasswordAccessMode.FullAccess);
                else if (_MinAccess != PasswordAccessMode.FullAccess && _Psm.VerifyReadOnlyPassword(passwordBox.Password))
                    close(PasswordAccessMode.ReadOnly);
                else
                {
                    error.Visibility = Visibility.Visible;
                    // The window stays open for another try with an empty box.
                    passwordBox.Clear();
                }
            }, true, false));
            // IsCancel lets Escape trigger Cancel, just as IsDefault lets Enter trigger OK.
            buttons.Children.Add(button("Cancel", () => close(PasswordAccessMode.None), false, true));

            StackPanel panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(passwordBox);
            panel.Children.Add(error);
            panel.Children.Add(buttons);
            window.Content = panel;
            // Focusing on Loaded lets the user type at once.
            window.Loaded += (s, e) => passwordBox.Focus();
            return window.ShowDialog();
        }

        private static Button button(string content, Action click, bool isDefault, bool isCancel)
        {
            Button b = new Button { Content = content, MinWidth = 75, Margin = new Thickness(5, 0, 0, 0), IsDefault = isDefault, IsCancel = isCancel };
            b.Click += (s, e) => click();
            return b;
        }

        private static string text(string messageId)
        {
            // Without global messages, the id itself is shown as the text.
            return Messages.Global != null ? Messages.Global.Get(messageId) : messageId;
        }
    }
}
