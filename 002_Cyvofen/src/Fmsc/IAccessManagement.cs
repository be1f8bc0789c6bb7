/*
 * Declares access checks against a password protection module with an admin flag. Device
 * operations additionally take the requested UserActions value. The interface also offers Lock and
 * Unlock, and signals access mode changes through an event.
 */
using Cyvofen.Core.Interfaces.Enums;

using Cyvofen.Fmsc.Modules.Security;

namespace Cyvofen.Fmsc
{
    public enum UserActions : int
    {
        None = 0,
        OpenProject = 1,
        SaveProjectToDevice = 2,
        ClearDevice = 3,
        ReadErrorLog = 4,
        ReadHistoryLog = 5,
    }

    public interface IAccessManagement
    {
        event AccessManagement.DelegateAccessModeChanged EventAccessModeChanged;
        bool CheckAccess(PasswortSchutzModul psm, bool isAdmin);
        bool CheckAccessDevice(UserActions userAction, PasswortSchutzModul psm, bool isAdmin);
        void SetPreCheckedModeToProject(IMainProjectReadOnlyAccess mainPrj, PasswortSchutzModul psm);
        void Lock();
        void Unlock();
    }
}
