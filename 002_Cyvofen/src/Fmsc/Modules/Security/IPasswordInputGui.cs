/*
 * A password dialog reports its outcome through a nullable bool and the granted access mode,
 * ordered from None (0) to FullAccess (3).
 */
using System;

namespace Cyvofen.Fmsc.Modules.Security
{
    public enum PasswordAccessMode : int
    {
        None = 0,
        DebugOnly = 1,
        ReadOnly = 2,
        FullAccess = 3,
    }

    public interface IPasswordInputGui
    {
        PasswordAccessMode AccessMode { get; }
        Nullable<bool> ShowDialog();
    }
}
