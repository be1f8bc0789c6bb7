using System;
using System.Windows.Input;

namespace Cyvofen.Core.WPF_Binding
{
    /// <summary>
    /// Command to perform an simple Execute or CanExecute without an full Commandclass
    /// </summary>

    #region class RelayCommand
    public class RelayCommand : System.Windows.Input.ICommand
    {
        #region private Fields

        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        #endregion

        #region public ctors

        /// <summary>
        /// Creates a RelayCommand. Needs an execute action and optional an CanExecute
        /// parameter
        /// </summary>
        /// <param name="execute">Execute Action</param>
        public RelayCommand(Action<object> execute) : this(execute, null) {}

        /// <summary>
        /// Creates a RelayCommand, that is executed with an action and 
        /// an predicate to test if the action is executeable.
        /// </summary>
        /// <param name="execute">Execute Action</param>
        /// <param name="canExecute">CanExeceute Predicate</param>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // The execute action is checked when the command is built, so Execute never needs its
            // own null test.
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
            _execute = execute;
            _canExecute = canExecute;
        }

        #endregion

        #region Implementation of ICommand

        /// <summary>
        /// Returns true if no CanExecute Predicate is specified, otherwise executes it with the specified
        /// object as parameter
        /// </summary>
        /// <param name="parameter">parameter forwarded to <see cref="RelayCommand._canExecute"/></param>
        /// <returns><code>true</code> or <code>false</code></returns>
        public bool CanExecute(object parameter)
        {
            // With no predicate the command is always executable, whatever the parameter.
            return this._canExecute == null || this._canExecute(parameter);
        }

        /// <summary>
        /// Defines the EventHandler that is rased if the CanExecuteChanged event is thrown
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // The handlers are forwarded to CommandManager.RequerySuggested, which keeps only weak
            // references, so a subscriber that nobody else references can be collected and stop
            // being notified.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// Executes the Execute Action with the specified object as parameter
        /// </summary>
        /// <param name="parameter">parameter forwarded to <see cref="RelayCommand._execute"/></param>
        public void Execute(object parameter)
        {
            this._execute(parameter);
        }

        #endregion
    }
    #endregion
}
