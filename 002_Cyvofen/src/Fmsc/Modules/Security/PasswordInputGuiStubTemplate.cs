/*
 * Stands in for a password prompt without showing any window: the constructor turns the static
 * UserInput choice and the requested minimum access mode into the granted AccessMode, and
 * ShowDialog only records that it was called. Set UserInput before constructing, because the
 * constructor reads it once. Both statics are shared by every instance.
 */
using System.Windows;

namespace Cyvofen.Fmsc.Modules.Security
{
    public class PasswordInputGuiStubTemplate : IPasswordInputGui
    {
        private PasswordAccessMode _AccessMode;
        public static bool IsShowDialogCalled = false;

        /// <summary>
        /// Each ReturnsOkAnd value names the mode granted when the requested minimum allows it;
        /// None matches no case in the constructor.
        /// </summary>
        public enum UserInputs
        {
            None = 0,
            ReturnsCancel = 1,
            ReturnsOkAndDebugOnly = 2,
            ReturnsOkAndReadOnly = 3,
            ReturnsOkAndFullAccess = 4,
        };

        public static UserInputs UserInput = UserInputs.None;

        public PasswordAccessMode AccessMode
        {
            get { return (_AccessMode); }
        }

        public PasswordInputGuiStubTemplate(string message,
            PasswortSchutzModul psm, PasswordAccessMode minAccessMode, bool isAdmin)
        {
            // Cleared here so the flag reports only ShowDialog calls made after this prompt was
            // built.
            IsShowDialogCalled = false;

            // Each case maps one pair of minimum mode and scripted input. An input granting less
            // than the minimum matches no case, and neither does UserInput None, so _AccessMode
            // keeps its default value. For example, a ReadOnly minimum with ReturnsOkAndDebugOnly
            // matches nothing.
            if (minAccessMode == PasswordAccessMode.DebugOnly &&
                UserInput == UserInputs.ReturnsCancel)
            {
                _AccessMode = PasswordAccessMode.None;
                return;
            }

            if (minAccessMode == PasswordAccessMode.DebugOnly &&
                UserInput == UserInputs.ReturnsOkAndDebugOnly)
            {
                _AccessMode = PasswordAccessMode.DebugOnly;
                return;
            }

            if (minAccessMode == PasswordAccessMode.DebugOnly &&
               UserInput == UserInputs.ReturnsOkAndReadOnly)
            {
                _AccessMode = PasswordAccessMode.ReadOnly;
                return;
            }

            if (minAccessMode == PasswordAccessMode.DebugOnly &&
                UserInput == UserInputs.ReturnsOkAndFullAccess)
            {
                _AccessMode = PasswordAccessMode.FullAccess;
                return;
            }

            if (minAccessMode == PasswordAccessMode.ReadOnly &&
                UserInput == UserInputs.ReturnsCancel)
            {
                _AccessMode = PasswordAccessMode.None;
                return;
            }

            if (minAccessMode == PasswordAccessMode.ReadOnly &&
               UserInput == UserInputs.ReturnsOkAndReadOnly)
            {
                _AccessMode = PasswordAccessMode.ReadOnly;
                return;
            }

            if (minAccessMode == PasswordAccessMode.ReadOnly &&
                UserInput == UserInputs.ReturnsOkAndFullAccess)
            {
                _AccessMode = PasswordAccessMode.FullAccess;
                return;
            }

            if (minAccessMode == PasswordAccessMode.FullAccess &&
               UserInput == UserInputs.ReturnsCancel)
            {
                _AccessMode = PasswordAccessMode.None;
                return;
            }

            if (minAccessMode == PasswordAccessMode.FullAccess &&
                UserInput == UserInputs.ReturnsOkAndFullAccess)
            {
                _AccessMode = PasswordAccessMode.FullAccess;
            }
        }

        /// <summary>
        /// Returns false for every scripted input, so callers must read the outcome from
        /// AccessMode.
        /// </summary>
        public bool? ShowDialog()
        {
            IsShowDialogCalled = true;
            return (false);
        }
    }
}
