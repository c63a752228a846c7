/*
 * Attached to a FrameworkElement, it handles Validation.Error events that reach that element from
 * bindings inside it. It mirrors them into the Errors collection of the element's data context
 * when that is a Person, adding each new error once and removing it when it is cleared.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace ValidationMethods.ValidationRules
{
    public class ValidationBehavior : Behavior<FrameworkElement>
    {
        protected override void OnAttached()
        {
            AssociatedObject.AddHandler(Validation.ErrorEvent, new System.EventHandler<ValidationErrorEventArgs>(OnValidationError));
        }

        void OnValidationError(object sender, ValidationErrorEventArgs e)
        {
            // Nothing is recorded when the data context is not a Person. The Contains checks keep
            // Errors free of duplicates.
            var dc = AssociatedObject.DataContext as Person;
            if (dc != null)
                if (e.Action == ValidationErrorEventAction.Added && !dc.Errors.Contains(e.Error))
                    dc.Errors.Add(e.Error);
                else if (e.Action == ValidationErrorEventAction.Removed && dc.Errors.Contains(e.Error))
                    dc.Errors.Remove(e.Error);
        }


    }
}
