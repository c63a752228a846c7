/*
 * Holds a person's form data for a WPF dialog, checking each property against its data-annotation
 * attributes as it is set and reporting failures through INotifyDataErrorInfo. Setters store the
 * new value even when it fails; failures go into a per-property error dictionary, and
 * ErrorsChanged and PropertyChanged tell bindings to refresh. The membership start and end dates
 * are checked against each other, so changing either one revalidates both. IsValid rechecks every
 * attributed property at once. The Ok command uses it to decide whether to close the window passed
 * as its parameter, while Cancel closes it without checking.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Windows;
using ValidationMethods.Service;
using ValidationMethods.Defines;
using System.Reflection;

namespace ValidationMethods.DataAnnotation
{
    public class Person : INotifyPropertyChanged, System.ComponentModel.INotifyDataErrorInfo
    {
        private string FirstNameValue = string.Empty;
        [Required(AllowEmptyStrings = false, ErrorMessage = "First name is required.")]
        [StringLength(50, MinimumLength = 2, ErrorMessage = "Length first name needs to be between 2 and 50 chars.")]
        public string FirstName
        {
            get
            {
                return FirstNameValue;
            }
            set
            {
                // Only a real change triggers validation and notification; assigning the same
                // string again does nothing, so any errors already stored for the property stay as
                // they are.
                if (FirstNameValue != value)
                {
                    // Validate property before making any change
                    ValidateProperty(value);
                    // The value is stored whether or not validation passed; a failure only records
                    // errors, so the bound field keeps showing what the user typed.
                    FirstNameValue = value;
                    NotifyPropertyChanged();                    
                }
            }
        }

        private string LastNameValue = string.Empty;
        [Required(AllowEmptyStrings = false, ErrorMessage = "Last name is required.")]
        [StringLength(50, MinimumLength = 2, ErrorMessage = "Length last name needs to be between 2 and 50 chars.")]
        public string LastName
        {
            get
            {
                return LastNameValue;
            }
            set
            {
                if (LastNameValue != value)
                {
                    // Validate property before making any change
                    ValidateProperty(value);
                    LastNameValue = value;
                    NotifyPropertyChanged();                    
                }
            }
        }

        /// <summary>
        /// Nullable so a new Person starts with no gender chosen, and the Required attribute
        /// reports it until one is set.
        /// </summary>
        private Gender? GenderValue = null;
        [Required(ErrorMessage = "Gender is required.")]
        public Gender? Gender
        {
            get
            {
                return GenderValue;
            }
            set
            {
                if (GenderValue != value)
                {
                    // Validate property before making any change
                    ValidateProperty(value);
                    GenderValue = value;
                    NotifyPropertyChanged();                    
                }
            }
        }

        private MaritalStatus? MaritalStatusValue = null;
        [Required(ErrorMessage = "Marital status is required.")]
        public MaritalStatus? MaritalStatus
        {
            get
            {
                return MaritalStatusValue;
            }
            set
            {
                if (MaritalStatusValue != value)
                {
                    // Validate property before making any change
                    ValidateProperty(value);
                    MaritalStatusValue = value;
                    NotifyPropertyChanged();                    
                }
            }
        }

        private DateTime? DayOfBirthValue = null;
        /// <summary>
        /// Required covers a missing date because AgeCheck lets null through; AgeCheck then rejects
        /// anyone born less than 18 years ago.
        /// </summary>
        [Required(ErrorMessage = "Day of birth is required.")]
        [AgeCheck(18, ErrorMessage = "You must be at least 18 years old to be a member.")]
        public DateTime? DayOfBirth
        {
            get
            {
                return DayOfBirthValue;
            }
            set
            {
                if (DayOfBirthValue != value)
                {
                    // Validate property before making any change
                    ValidateProperty(value);
                    DayOfBirthValue = value;
                    NotifyPropertyChanged();                    
                }
            }
        }

        private string SSNValue = string.Empty;
        /// <summary>
        /// The pattern requires three, two and four digits joined by hyphens; its lookaheads also
        /// reject groups made of one repeated digit, a short list of fixed numbers, some
        /// first-group values, and all-zero middle or last groups. An empty string passes a
        /// RegularExpression check, so Required is what catches emptiness.
        /// </summary>
        [RegularExpression(@"^(?!\b(\d)\1+-(\d)\1+-(\d)\1+\b)(?!123-45-6789|219-09-9999|078-05-1120)(?!666|000|9\d{2})\d{3}-(?!00)\d{2}-(?!0{4})\d{4}$",
        ErrorMessage = "Please enter a valid social security number.")]
        [Required(AllowEmptyStrings = false, ErrorMessage = "Social security number is required.")]
        public string SSN
        {
            get
            {
                return SSNValue;
            }
            set
            {
                if (SSNValue != value)
                {
                    // Validate property before making any change
                    ValidateProperty(value);
                    SSNValue = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private string IdentificationValue = string.Empty;
        [Required(AllowEmptyStrings = false, ErrorMessage = "Identification is required.")]

        public string Identification
        {
            get
            {
                return IdentificationValue;
            }
            set
            {
                if (IdentificationValue != value)
                {
                    // Validate property before making any change
                    ValidateProperty(value);
                    IdentificationValue = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private string PhoneValue = string.Empty;
        /// <summary>
        /// Required rejects an empty string, which the Phone format check alone would let through.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "Phone number is required.")]
        [Phone(ErrorMessage = "Enter a valid phone number.")]
        public string Phone
        {
            get
            {
                return PhoneValue;
            }
            set
            {
                if (PhoneValue != value)
                {
                    // Validate property before making any change
                    ValidateProperty(value);
                    PhoneValue = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private string CellPhoneValue = string.Empty;
        /// <summary>
        /// Has no validation attributes, so the ValidateProperty call in its setter always succeeds
        /// and IsValid skips this property.
        /// </summary>
        public string CellPhone
        {
            get
            {
                return CellPhoneValue;
            }
            set
            {
                if (CellPhoneValue != value)
                {
                    // Validate property before making any change
                    ValidateProperty(value);
                    CellPhoneValue = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private string EmailValue = string.Empty;
        [EmailAddress(ErrorMessage = "Please enter a valid email address.")]
        [Required(AllowEmptyStrings = false, ErrorMessage = "Email is required.")]
        public string Email
        {
            get
            {
                return EmailValue;
            }
            set
            {
                if (EmailValue != value)
                {
                    // Validate property before making any change
                    ValidateProperty(value);
                    EmailValue = value;
                    NotifyPropertyChanged();
                }
            }
        }

        private string HomepageValue = string.Empty;
        /// <summary>
        /// CustomValidationAttribute finds IsHomePageValid on Person by name, so that method must
        /// stay public static with the (object, ValidationContext) signature.
        /// </summary>
        [CustomValidation(typeof(Person), "IsHomePageValid")]
        public string HomePage
        {
            get
            {
                return HomepageValue;
            }
            set
            {
                if (HomepageValue != value)
                {
                    // Validate property before making any change
                    ValidateProperty(value);
                    HomepageValue = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public static ValidationResult IsHomePageValid(object value, ValidationContext validationContext)
        {
            string url = value.ToString();

            // An empty string counts as valid, which makes the home page optional; any other text
            // must parse as an absolute URI, so text without a scheme fails.
            if (string.IsNullOrEmpty(url) || Uri.IsWellFormedUriString(url, UriKind.Absolute))
                return ValidationResult.Success;
            else
                return new ValidationResult("Please enter a valid URL.");
        }

        /// <summary>
        /// Start defaults to now and end to one year later, so a new Person begins with a valid
        /// span.
        /// </summary>
        private DateTime MembershipStartDateValue = DateTime.Now;
        [CustomValidation(typeof(Person), "IsTimeSpanValid")]        
        public DateTime MembershipStartDate
        {
            get
            {
                return MembershipStartDateValue;
            }
            set
            {
                if (MembershipStartDateValue != value)
                {
                    // Assigned before validating because IsTimeSpanValid reads both dates from the
                    // instance, not from the value passed in; validating first would compare
                    // against the old start date.
                    MembershipStartDateValue = value;
                    ValidateProperty(value);
                    // The span rule involves both dates, so the end date is revalidated too.
                    // Moving the start past the end marks both fields, and fixing either one later
                    // clears both.
                    ValidateProperty(MembershipEndDate, "MembershipEndDate");

                    NotifyPropertyChanged();
                }
            }
        }

        private DateTime MembershipEndDateValue = DateTime.Now.AddYears(1);
        [CustomValidation(typeof(Person), "IsTimeSpanValid")]
        public DateTime MembershipEndDate
        {
            get
            {
                return MembershipEndDateValue;
            }
            set
            {
                if (MembershipEndDateValue != value)
                {
                    // Same order as MembershipStartDate: store the value first so the cross-check
                    // sees the new end date, then revalidate the start date so its error appears
                    // or clears in step.
                    MembershipEndDateValue = value;
                    ValidateProperty(value);
                    ValidateProperty(MembershipStartDate, "MembershipStartDate");

                    NotifyPropertyChanged();
                }
            }
        }

        public static ValidationResult IsTimeSpanValid(object value, ValidationContext validationContext)
        {
            // Ignores the value argument and compares the two dates stored on the instance, which
            // is why both setters assign before validating. Equal dates fail because the
            // comparison is strict.
            Person person = (Person)validationContext.ObjectInstance;
            if (person.MembershipStartDate < person.MembershipEndDate)
                return ValidationResult.Success;
            else
                return new ValidationResult("Start date must be earlier than end date.");
        }

        public bool IsValid()
        {
            object value;
            // Reflects over all public instance properties. Only those carrying a
            // ValidationAttribute, inherited ones included, are checked, so CellPhone and the
            // command properties are skipped.
            var properties = GetType().GetProperties();
            foreach (var property in properties)
            {
                bool hasAttribute = property.GetCustomAttributes(typeof(ValidationAttribute), true).Any();
                if (hasAttribute)
                {
                    value = property.GetValue(this, null);
                    // Also checks properties the user never edited, so a new Person with empty
                    // required fields gains errors here even though no setter ran.
                    ValidateProperty(value, property.Name);
                }                
            }

            // The result comes from the error dictionary that the loop above has just refreshed
            // for every attributed property.
            return !HasErrors;
        }
        /// <summary>
        /// The CallerMemberName default supplies the calling property's name when this is called
        /// from a setter; other callers must pass the name explicitly, as IsValid and the
        /// membership setters do.
        /// </summary>
        protected void ValidateProperty(object value, [CallerMemberName] string propertyName = "")
        {
            ICollection<ValidationResult> vrc = new List<ValidationResult>();
            // TryValidateProperty runs the attributes of the property named by MemberName on this
            // instance against the given value, not the stored one, and collects every failed
            // result into vrc.
            bool result = Validator.TryValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName }, vrc);

            // Success removes any stored errors for the property; failure replaces them with the
            // results of this run.
            if (result)
                ClearPropertyErrors(propertyName);
            else
                SetErrors(propertyName, vrc);
        }

        #region Validation Support

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName makes a call from a setter report that property's name to bindings.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private void ClearPropertyErrors(string propertyName)
        {
            // ErrorsChanged fires only when errors were actually removed, so input that stays
            // valid raises no event.
            if (propertyErrors.ContainsKey(propertyName))
            {
                ICollection<ValidationResult> val = null;
                propertyErrors.TryRemove(propertyName, out val);
                NotifyErrorChanged(propertyName);
            }
        }

        /// <summary>
        /// Replaces rather than merges, so only the messages from the latest validation run are
        /// kept.
        /// </summary>
        private void SetErrors(string propertyName, ICollection<ValidationResult> errors)
        {
            // Clear any errors that already exist for this property.
            if (propertyErrors.ContainsKey(propertyName))
            {
                ICollection<ValidationResult> val = null;
                propertyErrors.TryRemove(propertyName, out val);
            }

            // Add the list collection for the specified property.
            propertyErrors.TryAdd(propertyName, errors);

            // Raise the error-notification event.
            NotifyErrorChanged(propertyName);
        }

        #endregion

        #region INotifyDataErrorInfo

        /// <summary>
        /// Keyed by property name; a key is present only while that property has failed results,
        /// which is what HasErrors relies on.
        /// </summary>
        private ConcurrentDictionary<string, ICollection<ValidationResult>> propertyErrors =
        new ConcurrentDictionary<string, ICollection<ValidationResult>>();

        public bool HasErrors
        {
            get { return propertyErrors.Count > 0; }
        }

        public IEnumerable GetErrors(string propertyName)
        {
            // A null or empty name asks for errors on the whole object. That branch returns the
            // stored collections themselves, so each item enumerated is a collection of
            // ValidationResult, not a single result.
            if (string.IsNullOrEmpty(propertyName))
                return propertyErrors.Values;
            else if (propertyErrors.ContainsKey(propertyName) &&
               propertyErrors[propertyName] != null && propertyErrors[propertyName].Count > 0)
                return propertyErrors[propertyName].ToList();
            else
                return null;
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        private void NotifyErrorChanged(string propertyName)
        {
            if (ErrorsChanged != null)
                ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }
        #endregion

        public Person()
        {
            // RelayCommand comes from ValidationMethods.Service. Each command gets its execute
            // method and a can-execute method that always returns true.
            OkCommand = new RelayCommand(OnOkCommandExecute, OnOkCommandCanExecute);
            CancelCommand = new RelayCommand(OnCancelCommandExecute, OnCancelCommandCanExecute);
        }
        #region Ok Command

        // ICommand: 
        // Name to other class: OkCommand
        // Actuall: OnOkCommandExecute
        // Check can be execute for command: OnOkCommandCanExecute
        public ICommand OkCommand { get; private set; }

        private bool OnOkCommandCanExecute(Object o) { return true; }
        /// <summary>
        /// The command parameter is expected to be the hosting Window. With invalid data the window
        /// stays open, and errors now show for every attributed field, including fields never
        /// edited.
        /// </summary>
        private void OnOkCommandExecute(Object o)
        {
            if (IsValid())
                (o as Window).Close();
        }
        #endregion // Ok Command

        #region Cancel Command
        // ICommand: 
        // Name to other class: CancelCommand
        // Actuall: OnCancelCommandExecute
        // Check can be execute for command: OnCancelCommandCanExecute
        public ICommand CancelCommand { get; private set; }

        private bool OnCancelCommandCanExecute(object o) { return true; }
        /// <summary>
        /// Closes without validating, so whatever was entered stays on the object, valid or not.
        /// </summary>
        private void OnCancelCommandExecute(object o)
        {
            (o as Window).Close();
        }
        #endregion // Cancel Command
    }
}
