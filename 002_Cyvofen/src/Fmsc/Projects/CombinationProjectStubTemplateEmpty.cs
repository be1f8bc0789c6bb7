using System;
using System.Windows;
using Cyvofen.Core.Graphic;
using Cyvofen.Core.Interfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Get;
using Cyvofen.Core.Interfaces.ProjectInterfaces.Undo;
using Cyvofen.Core.Interfaces.VerificationProjectInterfaces;
using Cyvofen.Core.Logging;
using Cyvofen.Fmsc.BaseObjects;
using Cyvofen.Fmsc.Modules.Security;
using Cyvofen.Fmsc.Projects.Data;
using Cyvofen.Fmsc.Projects.Data.Active;
using Cyvofen.Fmsc.Projects.Data.Items;
using Cyvofen.Fmsc.Projects.Data.Passive;
using Cyvofen.Fmsc.Projects.Get;
using Cyvofen.Fmsc.Projects.Interfaces;
using LibModExec;

namespace Cyvofen.Fmsc.Projects
{
    /// <summary>
    /// Implements ICombinationProject with no behaviour of its own. Its events are declared but
    /// never raised here, so subscribers never receive a call from this class.
    /// </summary>
    public class CombinationProjectStubTemplateEmpty : ICombinationProject
    {
        /// <summary>
        /// Public field, so any caller can replace the helper at any time. Get and GetCore both
        /// read it on each access and return null until it is assigned.
        /// </summary>
        public iProjectGet _Get;

        public event DelegateAppModuleListChanged EventAppModuleListChanged;

        public iProjectGet Get => _Get;

        /// <summary>
        /// Returns the same instance as Get, typed as IProjectGetCore. Any assignment to _Get
        /// changes both properties at once.
        /// </summary>
        public IProjectGetCore GetCore => _Get;

        public event DelegateNewItemAdded EventNewItemAdded;

        public event DelegateItemDeleted EventItemDeleted;

        public event DelegateCombinationInputListChanged EventCombinationInputListChanged;

        public event DelegateCombinationOutputListChanged EventCombinationOutputListChanged;

        public event DelegateValueChanged EventValueChanged;

        public event Action<bool> EventReadOnlyModeChanged;

        public event Action<string> EventNewMessageForUser;

        public event DelegateFieldSizeChanged EventFieldSizeChanged;

        public event DelegateProjectRepaint EventProjectRepaint;

        public event DelegatePointBottomRightChanged EventPointBottomRightChanged;

        public event DelegateRouterStatusChanged EventRouterStatusChanged;

        public event DelegateProjectNameChanged EventProjectNameChanged;

        public event Project.DelegateUndoStatusChanged EventUndoStatusChanged;

        public event DelegateProjectIsChanged EventProjectIsChanged;

        public event DelegateDeviceNumberChanged EventDeviceNumberChanged;

        /// <summary>
        /// Declared but never raised here. It has no arguments, unlike EventUndoStatusChanged.
        /// </summary>
        public event Action Event_UndoRequired;
    }
}
