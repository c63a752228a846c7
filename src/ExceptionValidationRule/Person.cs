/*
 * Holds the customer fields for the exception-based form and validates each value in its setter
 * before storing it. It also offers the OK and Cancel commands. A rejected value never reaches the
 * field and raises no PropertyChanged. OK first walks the window's visual tree and pushes every
 * binding's value back into these setters, so untouched fields are checked too. It closes only if
 * Errors is then empty. The two membership dates are each checked against the other's stored
 * value, so the order in which they are set matters.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using ValidationMethods.Defines;
using ValidationMethods.Service;

namespace ValidationMethods.ExceptionValidationRule
{
    /// <summary>
    /// Binding source for the customer window. Each setter throws an ArgumentException with its
    /// message for an invalid value and keeps the old one; the bindings' ExceptionValidationRule
    /// turns the exception into a binding error, which ValidationBehavior puts into Errors.
    /// </summary>
    public class Person : INotifyPropertyChanged
    {
        #region Binding
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the property name; the event is raised only after a value
        /// passes its checks and is stored.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// These four patterns are the same strings as in the binding-group rule, so both forms
        /// accept and refuse the same text.
        /// </summary>
        private const string RegexSSN =
            @"^(?!\b(\d)\1+-(\d)\1+-(\d)\1+\b)(?!123-45-6789|219-09-9999|078-05-1120)(?!666|000|9\d{2})\d{3}-(?!00)\d{2}-(?!0{4})\d{4}$";

        private const string RegexEmail =
            @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";

        private const string RegexHomePage =
            @"^(ht|f)tp(s?)\:\/\/[0-9a-zA-Z]([-.\w]*[0-9a-zA-Z])*(:(0-9)*)*(\/?)([a-zA-Z0-9\-\.\?\,\'\/\\\+&=;%\$#_]*)?$";

        private const string RegexPhoneNumber =
            @"^[01]?[- .]?(\([2-9]\d{2}\)|[2-9]\d{2})[- .]?\d{3}[- .]?\d{4}$";

        #region Properties (Source)
        private string FirstNameValue = string.Empty;
        public string FirstName
        {
            get { return FirstNameValue; }
            set
            {
                // Checked in order: null or empty gets the required message, otherwise a length
                // outside 2 to 50 inclusive; "J" fails on length and "Jo" passes.
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentException("FirstName is required.");
                if (value.Length < 2 || value.Length > 50)
                    throw new ArgumentException("First Name needs to be between 2 and 50 characters.");
                FirstNameValue = value;
                NotifyPropertyChanged();
            }
        }

        private string LastNameValue = string.Empty;
        public string LastName
        {
            get { return LastNameValue; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentException("LastName is required.");
                if (value.Length < 2 || value.Length > 50)
                    throw new ArgumentException("Last Name needs to be between 2 and 50 characters.");
                LastNameValue = value;
                NotifyPropertyChanged();
            }
        }

        private MaritalStatus? MaritalStatusValue;
        public MaritalStatus? MaritalStatus
        {
            get { return MaritalStatusValue; }
            set
            {
                // Null is refused, so once a status is stored it can only be replaced by another
                // one; the field itself starts as null.
                if (value == null)
                    throw new ArgumentException("MaritalStatus is required.");
                MaritalStatusValue = value;
                NotifyPropertyChanged();
            }
        }
        private Gender? GenderValue;
        public Gender? Gender
        {
            get { return GenderValue; }
            set
            {
                if (value == null)
                    throw new ArgumentException("Gender is required.");
                GenderValue = value;
                NotifyPropertyChanged();
            }
        }

        private string SSNValue = string.Empty;
        public string SSN
        {
            get { return SSNValue; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentException("Social security number is required.");
                // The pattern runs only on non-empty text, so each invalid entry yields exactly
                // one of the two messages.
                if (!Regex.IsMatch(value, RegexSSN))
                    throw new ArgumentException("Please enter a valid social security number.");
                SSNValue = value;
                NotifyPropertyChanged();
            }
        }

        private string EmailValue = string.Empty;
        public string Email
        {
            get { return EmailValue; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentException("Email address is required.");
                if (!Regex.IsMatch(value, RegexEmail))
                    throw new ArgumentException("Please enter a valid email address.");
                EmailValue = value;
                NotifyPropertyChanged();
            }
        }

        private string IdentificationValue = string.Empty;
        public string Identification
        {
            get { return IdentificationValue; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentException("Identification is required.");
                IdentificationValue = value;
                NotifyPropertyChanged();
            }
        }

        public string CellPhoneNumberValue = string.Empty;
        /// <summary>
        /// The only text property without a check: any value, null included, is stored.
        /// </summary>
        public string CellPhoneNumber
        {
            get { return CellPhoneNumberValue; }
            set
            {
                CellPhoneNumberValue = value;
                NotifyPropertyChanged();
            }
        }

        public string PhoneNumberValue = string.Empty;
        public string PhoneNumber
        {
            get { return PhoneNumberValue; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    throw new ArgumentException("PhoneNumber is required.");
                if (!Regex.IsMatch(value, RegexPhoneNumber))
                    throw new ArgumentException("Phone number must match the format (###) ###-####.");
                PhoneNumberValue = value;
                NotifyPropertyChanged();
            }
        }

        private DateTime? DayOfBirthValue;
        public DateTime? DayOfBirth
        {
            get { return DayOfBirthValue; }
            set
            {
                // A null date is refused, and so is any date later than the moment 18 years back;
                // a birth date 18 years and one day ago is stored.
                if (value == null)
                    throw new ArgumentException("DayOfBirth is required.");
                if (DateTime.Now.AddYears(-18) < value)
                    throw new ArgumentException("You must be at least 18 years old to be an member.");
                DayOfBirthValue = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The clock-based defaults put the end a year after the start, which satisfies both cross
        /// checks.
        /// </summary>
        private DateTime MembershipStartDateValue = DateTime.Now;
        public DateTime MembershipStartDate
        {
            get { return MembershipStartDateValue; }
            set
            {
                // Compared with the stored end date, so moving both dates later can fail if the
                // start is set first. For example, with start today and end in one year, setting
                // the start to two years ahead throws. Setting the end to three years ahead first
                // lets the start follow. Equal dates are accepted.
                if (value > MembershipEndDate)
                    throw new ArgumentException("Membership start date must be before membership end date.");
                MembershipStartDateValue = value;
                NotifyPropertyChanged();
            }
        }

        private DateTime MembershipEndDateValue = DateTime.Now.AddYears(1);
        public DateTime MembershipEndDate
        {
            get { return MembershipEndDateValue; }
            set
            {
                // This mirrors the start check against the stored start date. An end earlier than
                // the current start is refused, even if the start is about to move earlier too.
                if (MembershipStartDate > value)
                    throw new ArgumentException("Membership start date must be before membership end date.");
                MembershipEndDateValue = value;
                NotifyPropertyChanged();
            }
        }

        private string HomePageValue = string.Empty;
        public string HomePage
        {
            get { return HomePageValue; }
            set
            {
                // The homepage is optional: only a non-empty value is matched.
                if (!string.IsNullOrEmpty(value) && !Regex.IsMatch(value, RegexHomePage))
                    throw new ArgumentException("Please enter a valid URL.");
                HomePageValue = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// ValidationBehavior adds and removes the binding errors here; the view lists them.
        /// </summary>
        private ObservableCollection<ValidationError> _errors = new ObservableCollection<ValidationError>();
        /// <summary>
        /// Only a getter: the collection is created once with the Person and never replaced, so
        /// anything holding a reference keeps seeing the current errors.
        /// </summary>
        public ObservableCollection<ValidationError> Errors
        {
            get { return _errors; }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Both commands are built once from this instance's handlers; their private setters keep
        /// them from being replaced.
        /// </summary>
        public Person()
        {
            OkCommand = new RelayCommand(OnOkCommandExecute, OnOkCommandCanExecute);
            CancelCommand = new RelayCommand(OnCancelCommandExecute, OnCancelCommandCanExecute);
        }

        public ICommand OkCommand { get; private set; }
        /// <summary>
        /// Always true, so OK is never disabled by this class; the entry is checked only when the
        /// command runs.
        /// </summary>
        private bool OnOkCommandCanExecute(object o)
        {
            return true;
        }
        private void OnOkCommandExecute(object o)
        {
            // The parameter must be the window whose bindings target this Person; anything other
            // than a Window makes this cast throw.
            var myWindow = (Window)o;
            // When IsValid is false, the window stays open with the collected errors. Pressing OK
            // again reruns the whole walk.
            if (IsValid(myWindow)) myWindow.Close();
        }

        public ICommand CancelCommand { get; private set; }
        private bool OnCancelCommandCanExecute(object o)
        {
            return true;
        }
        /// <summary>
        /// Closes without any check; values the setters already accepted stay on this Person.
        /// </summary>
        private void OnCancelCommandExecute(object o)
        {
            ((Window)o).Close();
        }
        #endregion

        #region Windows Control Properties
        /// <summary>
        /// Pushes every binding value to the source first, so the setters also check fields the
        /// user never touched. Whatever is left in Errors afterwards decides the result.
        /// </summary>
        public bool IsValid(Visual myVisual)
        {
            EnumVisual(myVisual);
            return Errors.Count == 0;
        }

        /// <summary>
        /// Depth-first walk of the visual tree that updates the source of every binding on a
        /// locally set property of each FrameworkElement.
        /// </summary>
        public void EnumVisual(Visual myVisual)
        {
            // The child count is re-read on each pass. The visual passed in is not scanned itself,
            // only its descendants, and each descendant is recursed into whether or not it is a
            // FrameworkElement.
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(myVisual); i++)
            {
                var childVisual = (Visual) VisualTreeHelper.GetChild(myVisual, i);

                if (childVisual is FrameworkElement)
                {
                    // Only locally set properties are enumerated. Bindings set directly on an
                    // element are local values, so they appear here, along with unbound properties
                    // that the null check below skips.
                    var e = childVisual.GetLocalValueEnumerator();
                    while (e.MoveNext())
                    {
                        var b = BindingOperations.GetBindingExpressionBase(childVisual, e.Current.Property);
                        // UpdateSource pushes the current target value even when it is unchanged,
                        // so an empty text box reaches its setter and gets the required message.
                        if (b != null) b.UpdateSource();
                    }
                }

                EnumVisual(childVisual);
            }
        }
        #endregion
    }
}
