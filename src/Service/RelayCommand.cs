namespace ValidationMethods.Service
{
    using System;
    using System.Diagnostics;
    using System.Windows.Input;

    /// <summary>
    /// The Relay Command implementation.
    /// </summary>
    public class RelayCommand : ICommand
    {
        /// <summary>Holds the execution logic.</summary>
        private readonly Action<object> _execute;

        /// <summary>Holds the can execute cases.</summary>
        private readonly Predicate<object> _canExecute;
        
        /// <summary>Initializes a new instance of the <see cref="RelayCommand"/> class.</summary>
        /// <param name="execute">The execute method.</param>
        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="RelayCommand"/> class.</summary>
        /// <param name="execute">The execute method.</param>
        /// <param name="canExecute">The can execute cases.</param>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // Null check!
            if (execute == null)
            {
                // Fails at construction, so Execute never has to check for a missing action.
                throw new ArgumentNullException("execute");
            }

            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// Determines whether the command can execute.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>Returns can execute state.</returns>
        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
             // Without a predicate the command is always enabled.
             return _canExecute == null || _canExecute(parameter);
        }

        #region << CanExecuteChanged >>
        /// <summary>
        /// Fired when [can execute changed].
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Subscribers are handed to CommandManager.RequerySuggested, so WPF re-asks CanExecute
            // on its own requery triggers. This class has no way to raise the event itself.
            add => CommandManager.RequerySuggested += value;

            remove => CommandManager.RequerySuggested -= value;
        }
        #endregion

        /// <summary>
        /// Executes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }

    /// <summary>
    /// The Relay Command implementation.
    /// </summary>
    public class RelayCommand<T> : ICommand
    {
        /// <summary>
        /// Holds the execution logic.
        /// </summary>
        private readonly Action<T> execute;
         
        /// <summary>
        /// Holds the can execute cases.
        /// </summary>
        private readonly Predicate<T> canExecute;

        #region << CanExecuteChanged >>
        /// <summary>
        /// Fired when [can execute changed].
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                // Without a predicate, CanExecute cannot change for a given parameter, so
                // subscribers are not attached. Remove mirrors this, so the two stay balanced.
                if (canExecute != null)
                {
                    CommandManager.RequerySuggested += value;
                }
            }
            remove
            {
                if (canExecute != null)
                {
                    CommandManager.RequerySuggested -= value;
                }
            }
        }
        #endregion

        /// <summary>Initializes a new instance of the <see cref="RelayCommand{T}"/> class.</summary>
        /// <param name="execute">The execute method.</param>
        public RelayCommand(Action<T> execute)
            : this(execute, null)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="RelayCommand{T}"/> class.</summary>
        /// <param name="execute">The execute method.</param>
        /// <param name="canExecute">The can execute cases.</param>
        public RelayCommand(Action<T> execute, Predicate<T> canExecute)
        {
            // if execute is null, throw an exception
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            // Initialize the values.
            this.execute = execute;
            this.canExecute = canExecute;
        }

        /// <summary>
        /// Executes the commmand.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public void Execute(object parameter)
        {
            // The object is null, or is of type T.
            if ((parameter == null) || (parameter is T))
            {
                // A parameter of any other type is ignored without error.
                this.execute((T)parameter);
            }
        }

        /// <summary>
        /// Indicates whether the command can be executed or not based upon the can execute method.
        /// </summary>
        /// <param name="parameter">The parmaeter.</param>
        /// <returns>Returns a value indicating the execute status.</returns>
        public bool CanExecute(object parameter)
        {
            // The parameter is null or is of type T.
            if (parameter == null || parameter is T)
            {
                // A matching or null parameter goes to the predicate. A mismatched type is
                // reported as executable only when there is no predicate.
                return (this.canExecute == null) || this.canExecute((T)parameter);
            }

            // return true, if there can execute method is implemented.
            return this.canExecute == null;
        }
    }
}
