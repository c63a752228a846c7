/*
 * Copies WPF validation errors raised inside the attached element into the Errors collection of
 * the Person in its DataContext, adding or removing each error as it is reported.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace ValidationMethods.ExceptionValidationRule
{
    /// <summary>
    /// A behavior for validation.
    /// </summary>
    public class ValidationBehavior : Behavior<FrameworkElement>
    {
        protected override void OnAttached()
        {
            // Validation.Error bubbles up from child bindings, but only from bindings with
            // NotifyOnValidationError set.
            this.AssociatedObject.AddHandler(Validation.ErrorEvent, new System.EventHandler<ValidationErrorEventArgs>(OnValidationError));
        }

        /// <summary>
        /// To handle the Validation.Error event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnValidationError(object sender, ValidationErrorEventArgs e)
        {
            var person = AssociatedObject.DataContext as Person;
            // Errors are dropped when the DataContext is null or not a Person.
            if (person == null)
                return;
            // The Contains checks keep an error from being listed twice.
            if (e.Action == ValidationErrorEventAction.Added && !person.Errors.Contains(e.Error))
                person.Errors.Add(e.Error);
            else if (e.Action == ValidationErrorEventAction.Removed && person.Errors.Contains(e.Error))
                person.Errors.Remove(e.Error);
        }
    }  
}
