/*
 * Decides, from a protection level and password settings, whether the user may open a project or
 * act on a device, and with which access mode. CheckAccess and CheckAccessDevice ask
 * ResolvMinAccess for the least mode needed and show a password dialog when one is needed. They
 * store the outcome in pre-check fields, together with the module they were checked against.
 * SetPreCheckedModeToProject must follow a granted check with that same module: it applies the
 * stored read-only flag to a project, raises EventAccessModeChanged and clears the stored outcome.
 * One shared instance lives in a static field, and Lock and Unlock force and then restore the
 * project's read-only flag.
 */
using System;
using System.Reflection;
using System.Windows;
using Cyvofen.Fmsc.Modules.Security;
using Cyvofen.Core.Errorhandling;
using Cyvofen.Core.Interfaces.ProjectInterfaces;

namespace Cyvofen.Fmsc
{
    /// <summary>
    /// Modulklasse Class-Id: 175
    /// Klasse verwaltet den Zugriff auf das Projekt
    /// </summary>
    public partial class AccessManagement : IAccessManagement
    {
        /// <summary>
        /// Handlers receive the mode that SetPreCheckedModeToProject has just applied.
        /// </summary>
        public delegate void DelegateAccessModeChanged(Object sender, PasswordAccessMode accessMode);

        #region ERROR_HANDLING

        /// <summary>
        /// Embedded resource holding the error texts read by the ErrorConfig below; as a static
        /// initializer it is opened once per type.
        /// </summary>
        private static System.IO.Stream errStream =
                    System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Cyvofen.Fmsc.ErrTxt_CallaTia.xml");

        /// <summary>
        /// Class id 175 goes into both errors the constructor can throw, as the constructor test
        /// checks together with the method and error ids.
        /// </summary>
        private readonly ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 175);

        #endregion

        #region EVENTS

        public event DelegateAccessModeChanged EventAccessModeChanged;

        protected void OnEventAccessModeChanged(Object sender, PasswordAccessMode accessMode)
        {
            if (EventAccessModeChanged != null)
                EventAccessModeChanged(sender, accessMode);
        }

        #endregion

        /// <summary>
        /// Starts as a parameterless instance, so both Create overloads only build a new one after
        /// DestroyCurrentInstance has cleared this field, while StartTestMode replaces it
        /// unconditionally.
        /// </summary>
        private static IAccessManagement _Instance = new AccessManagement();

        /// <summary>
        /// Set only by the checking constructor and by SetPreCheckedModeToProject; Lock and Unlock
        /// read it.
        /// </summary>
        private IMainProjectReadOnlyAccess _MainProject;
        /// <summary>
        /// Module the last check ran against; SetPreCheckedModeToProject refuses any module that
        /// differs from it by !=.
        /// </summary>
        private PasswortSchutzModul _Prechecked_PSM;

        /// <summary>
        /// Activator builds this type with (resource id, module, minimum mode, isAdmin), so it
        /// needs such a constructor and must implement IPasswordInputGui, otherwise the as cast
        /// yields null; tests put a stub type here.
        /// </summary>
        private Type _TypeForPasswordInputDialog = typeof(PasswordInputGui);

        private AccessManagement(IMainProjectReadOnlyAccess mainProject)
        {
            // Both checks throw before any field is set, so a rejected project never becomes
            // _MainProject.
            if (mainProject == null)
                throw new FE_NullPointerException(new Error(_EC, 1, 1));

            // Projects that also implement ICombinationCore are refused with error 2 of method 1.
            if (mainProject is ICombinationCore)
                throw new FE_ErrorException(new Error(_EC, 2, 1));

            _MainProject = mainProject;
        }

        /// <summary>
        /// Leaves _MainProject null until SetPreCheckedModeToProject supplies a project.
        /// </summary>
        private AccessManagement()
        { }

        public static void Create(IMainProjectReadOnlyAccess mainProject)
        {
            if (_Instance == null)
            {
                _Instance = new AccessManagement(mainProject);
            }
        }

        public static void Create()
        {
            if (_Instance == null)
            {
                _Instance = new AccessManagement();
            }
        }

        public static void StartTestMode()
        {
            _Instance = new AccessManagementStub();
        }

        public static IAccessManagement GetInstance()
        {
            return _Instance;
        }

        public static void DestroyCurrentInstance()
        {
            _Instance = null;
        }

        /// <summary>
        /// Outcome of the last check, consumed by SetPreCheckedModeToProject; a null read-only
        /// status means there is nothing to apply.
        /// </summary>
        private Nullable<bool> _PreCheckedReadonlyStatus = null;
        private Nullable<PasswordAccessMode> _PreCheckedPasswordAccessMode = null;

        public bool CheckAccess(PasswortSchutzModul psm, bool isAdmin)
        {
            // Cleared first, so if the dialog throws, no module remains that
            // SetPreCheckedModeToProject would accept.
            this._Prechecked_PSM = null;

            Boolean access = false;
            _PreCheckedReadonlyStatus = false;
            PasswordAccessMode minAccess = ResolvMinAccess(UserActions.OpenProject, psm);

            if (minAccess != PasswordAccessMode.None)
            {
                IPasswordInputGui inp = Activator.CreateInstance(_TypeForPasswordInputDialog, "Cyvofen_Id_Gui_PasswordInput_ProjectAccess", psm, minAccess, isAdmin) as IPasswordInputGui;
                // The dialog is modal, and its AccessMode is read only after ShowDialog returns.
                inp.ShowDialog();
                PasswordAccessMode userAccess = inp.AccessMode;

                // ReadOnly and DebugOnly both mark the project read-only, and any other granted
                // mode leaves it writable. None nulls the status, so a later apply throws.
                switch (userAccess)
                {
                    case PasswordAccessMode.ReadOnly:
                    case PasswordAccessMode.DebugOnly: _PreCheckedReadonlyStatus = true; break;
                    case PasswordAccessMode.None: access = false; _PreCheckedReadonlyStatus = null; break;
                    default: _PreCheckedReadonlyStatus = false; break;
                }

                // On None, _PreCheckedPasswordAccessMode keeps its earlier value; the null
                // read-only status alone blocks applying it.
                if (userAccess != PasswordAccessMode.None)
                {
                    access = true;
                    _PreCheckedPasswordAccessMode = userAccess;
                }

            }
            else
            {
                // No password is needed, so full, writable access is granted without a dialog, as
                // the Level_0 tests expect.
                access = true;
                _PreCheckedReadonlyStatus = false;
                _PreCheckedPasswordAccessMode = PasswordAccessMode.FullAccess;
            }

            // Stored even when access was denied; the null read-only status then still makes
            // SetPreCheckedModeToProject refuse.
            _Prechecked_PSM = psm;
            return access;
        }

        public bool CheckAccessDevice(UserActions userAction, PasswortSchutzModul psm, bool isAdmin)
        {
            this._Prechecked_PSM = null;

            Boolean access = false;
            // UserActions.None grants nothing and leaves both pre-check values as an earlier check
            // left them, while psm is still recorded below.
            if (userAction != UserActions.None)
            {
                PasswordAccessMode minAccess = ResolvMinAccess(userAction, psm);

                if (minAccess != PasswordAccessMode.None)
                {
                    // Generic dialog text, replaced for the three actions that have their own
                    // resource id.
                    String resID = "Cyvofen_Id_Gui_PasswordInput_DeviceAccess";
                    switch (userAction)
                    {
                        case UserActions.ClearDevice: resID = "Cyvofen_Id_Gui_PasswordInput_DeviceAccess_Clear"; break;
                        case UserActions.SaveProjectToDevice: resID = "Cyvofen_Id_Gui_PasswordInput_DeviceAccess_SaveProject"; break;
                        case UserActions.OpenProject: resID = "Cyvofen_Id_Gui_PasswordInput_DeviceAccess_Open"; break;
                    }
                    IPasswordInputGui inp = Activator.CreateInstance(_TypeForPasswordInputDialog, resID, psm, minAccess, isAdmin) as IPasswordInputGui;
                    inp.ShowDialog();
                    PasswordAccessMode userAccess = inp.AccessMode;

                    switch (userAccess)
                    {
                        case PasswordAccessMode.ReadOnly:
                        case PasswordAccessMode.DebugOnly: _PreCheckedReadonlyStatus = true; break;
                        case PasswordAccessMode.None: access = false; _PreCheckedReadonlyStatus = null; break;
                        default: _PreCheckedReadonlyStatus = false; break;
                    }

                    if (userAccess != PasswordAccessMode.None)
                    {
                        access = true;
                        _PreCheckedPasswordAccessMode = userAccess;
                    }

                }
                else
                {
                    access = true;
                    _PreCheckedReadonlyStatus = false;
                    _PreCheckedPasswordAccessMode = PasswordAccessMode.FullAccess;
                }
            }


            _Prechecked_PSM = psm;
            return access;
        }
        
        public void SetPreCheckedModeToProject(IMainProjectReadOnlyAccess mainPrj, PasswortSchutzModul psm)
        {
            // Requires a prior granted check with this same module and a non-null project;
            // otherwise nothing changes and InvalidOperationException is thrown.
            if (!_PreCheckedReadonlyStatus.HasValue || mainPrj == null || _Prechecked_PSM == null || _Prechecked_PSM != psm)
            {
                throw new InvalidOperationException("No prechecked access mode or no project");
            }

            // The passed project replaces the one from the constructor, so later Lock and Unlock
            // act on it.
            _MainProject = mainPrj;
            _MainProject.ReadOnly = _PreCheckedReadonlyStatus.Value;
            OnEventAccessModeChanged(this, _PreCheckedPasswordAccessMode.Value);

            // Cleared so each check can be applied only once; _Prechecked_PSM stays, but the null
            // status blocks a second call.
            _PreCheckedReadonlyStatus = null;
            _PreCheckedPasswordAccessMode = null;
        }

        private PasswordAccessMode ResolvMinAccess(UserActions action, PasswortSchutzModul psm)
        {
            // Without a full password nothing is protected, whatever the level or action.
            if (!psm.IsFullPasswordSet)
                return PasswordAccessMode.None;

            // Example: SaveProjectToDevice on Level_2 with a read-only password returns ReadOnly,
            // and on Level_1 returns None. OpenProject on Level_1 with EnableDebug returns
            // DebugOnly even when a read-only password is set, since debug is tested first.
            switch (action)
            {
                case UserActions.OpenProject:
                    switch (psm.ProtectionLevel)
                    {
                        case PasswortProtectionLevel.Level_0:
                            return PasswordAccessMode.None;
                        case PasswortProtectionLevel.Level_1:
                        case PasswortProtectionLevel.Level_2:
                        case PasswortProtectionLevel.Level_3:
                            if (psm.EnableDebug) return PasswordAccessMode.DebugOnly;
                            if (psm.IsReadOnlyPasswordSet)
                                return PasswordAccessMode.ReadOnly;
                            else
                                return PasswordAccessMode.FullAccess;
                    }
                    break;
                case UserActions.SaveProjectToDevice:
                case UserActions.ClearDevice:
                    switch (psm.ProtectionLevel)
                    {
                        case PasswortProtectionLevel.Level_0:
                        case PasswortProtectionLevel.Level_1:
                            return PasswordAccessMode.None;
                        case PasswortProtectionLevel.Level_2:
                            if (psm.IsReadOnlyPasswordSet)
                                return PasswordAccessMode.ReadOnly;
                            else
                                return PasswordAccessMode.FullAccess;
                        case PasswortProtectionLevel.Level_3:
                            return PasswordAccessMode.FullAccess;
                    }
                    break;
                // Reading logs never asks for a password; actions not named here need full access,
                // as do level values the inner switches do not list.
                case UserActions.ReadErrorLog:
                case UserActions.ReadHistoryLog:
                    return PasswordAccessMode.None;
                default:
                    return PasswordAccessMode.FullAccess;
            }
            return PasswordAccessMode.FullAccess;
        }

        /// <summary>
        /// Read-only state saved by Lock; a second Lock before Unlock saves true, so Unlock then
        /// leaves the project read-only.
        /// </summary>
        private bool _CurrentReadOnlyStatus = true;

        #region NOTIFICATION MECHANISM FOR PNASTUB COMMUNICATION
        public void Lock()
        {
            _CurrentReadOnlyStatus = _MainProject.ReadOnly;
            _MainProject.ReadOnly = true;
        }

        public void Unlock()
        {
            _MainProject.ReadOnly = _CurrentReadOnlyStatus;
        }
        #endregion
    }
}
