/*
 * Turns a ShowViewCommand parameter into a validation demo window. The constructor wraps the
 * execute and can-execute methods in a RelayCommand, whose CanExecute forwards to the method here,
 * so the command is always enabled. On execute, a non-null parameter is unboxed to ValidationViews
 * and the switch creates the matching CustomerView. It gives that view a new Person from the same
 * namespace as its DataContext and shows it. Each call builds a fresh view and model, so invoking
 * the command twice opens two independent windows with separate state.
 */
namespace ValidationMethods
{
    using System.Windows.Input;
    using ValidationMethods.Defines;
    using ValidationMethods.Service;

    /// <summary>
    /// The main window view model.
    /// </summary>
    public class MainWindowViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MainWindowViewModel"/> class.
        /// </summary>
        public MainWindowViewModel()
        {
            // Show View command initialization.
            this.ShowViewCommand = new RelayCommand(this.OnShowViewCommandExecute, this.OnShowViewCommandCanExecute);
        }

        /// <summary>
        /// Raises the <see cref="E:ShowViewCommandProp" /> event.
        /// </summary>
        /// <param name="o">The o.</param>
        private bool OnShowViewCommandCanExecute(object o)
        {
            // Returning true means controls bound to this command are never disabled by it,
            // whatever parameter they pass.
            return true;
        }

        #region << ShowViewCommand >>

        /// <summary>
        /// Gets the Show View command.
        /// </summary>
        /// <value>
        /// The Show View command.
        /// </value>
        public ICommand ShowViewCommand
        {
            // Assigned once in the constructor; bindings only read it.
            get;
            private set;
        }
        #endregion

        /// <summary>
        /// Raises the <see cref="E:ShowViewCommandProp" /> event.
        /// </summary>
        /// <param name="o">The o.</param>
        private void OnShowViewCommandExecute(object o)
        {
            // A missing CommandParameter does nothing; without this check, unboxing null to the
            // enum would throw NullReferenceException.
            if (o != null)
            {
                // Throws InvalidCastException if the parameter is, for example, a string rather
                // than a boxed ValidationViews value.
                ValidationViews views = (ValidationViews)o;
                // The switch has nine cases; a value with no case falls through and opens nothing.
                switch (views)
                {
                    case Defines.ValidationViews.DataAnnotation:
                        DataAnnotation.CustomerView dataAnnotationView = new ValidationMethods.DataAnnotation.CustomerView();
                        // DataContext is assigned before Show, so the window's bindings already
                        // resolve against the new Person when it first appears.
                        dataAnnotationView.DataContext = new DataAnnotation.Person();
                        dataAnnotationView.Show();
                        break;

                    case Defines.ValidationViews.IDataErrorInfo:
                        IDataErrorInfo.CustomerView idataErrorInfoView = new ValidationMethods.IDataErrorInfo.CustomerView();
                        idataErrorInfoView.DataContext = new IDataErrorInfo.Person();
                        idataErrorInfoView.Show();
                        break;

                    case Defines.ValidationViews.ValidationRule:
                        ValidationRules.CustomerView validationRulesView = new ValidationMethods.ValidationRules.CustomerView();
                        validationRulesView.DataContext = new ValidationRules.Person();
                        validationRulesView.Show();
                        break;

                    case Defines.ValidationViews.ValidationRule_Binding:
                        ValidationRulesBinding.CustomerView validationRulesBindingView = new ValidationMethods.ValidationRulesBinding.CustomerView();
                        validationRulesBindingView.DataContext = new ValidationRulesBinding.Person();
                        validationRulesBindingView.Show();
                        break;

                    case Defines.ValidationViews.BindingGroup:
                        BindingGroups.CustomerView bindingGroupsView = new ValidationMethods.BindingGroups.CustomerView();
                        bindingGroupsView.DataContext = new BindingGroups.Person();
                        bindingGroupsView.Show();
                        break;

                    case Defines.ValidationViews.ErrorTemplates:
                        ValidationErrorTemplates.CustomerView validationTemplatesView = new ValidationMethods.ValidationErrorTemplates.CustomerView();
                        validationTemplatesView.DataContext = new ValidationErrorTemplates.Person();
                        validationTemplatesView.Show();

                        break;

                    case Defines.ValidationViews.DataErrorValidationRule:
                        DataErrorValidationRule.CustomerView dataErrorValidationRulesView = new ValidationMethods.DataErrorValidationRule.CustomerView();
                        dataErrorValidationRulesView.DataContext = new DataErrorValidationRule.Person();
                        dataErrorValidationRulesView.Show();
                        break;

                    case Defines.ValidationViews.ExceptionValidationRule:
                        ExceptionValidationRule.CustomerView exceptionValidationRulesView = new ValidationMethods.ExceptionValidationRule.CustomerView();
                        exceptionValidationRulesView.DataContext = new ExceptionValidationRule.Person();
                        exceptionValidationRulesView.Show();
                        break;

                    case Defines.ValidationViews.INotifyDataErrorInfo:
                        INotifyDataErrorInfo.CustomerView iNotifyDataErrorInfoView = new ValidationMethods.INotifyDataErrorInfo.CustomerView();
                        // This Person's Ok command casts its parameter to Window and closes it
                        // only when IsValid, which reruns every synchronous property check, finds
                        // no errors.
                        iNotifyDataErrorInfoView.DataContext = new INotifyDataErrorInfo.Person();
                        iNotifyDataErrorInfoView.Show();
                        break;
                }
            }
        }
    }
}
