namespace ValidationMethods.INotifyDataErrorInfo
{
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Net;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;
    using System.Text.RegularExpressions;
    using ValidationMethods.Defines;
    using ValidationMethods.Service;

    /// <summary>
    /// Person entity with validation.
    /// </summary>
    public class Person : INotifyPropertyChanged, INotifyDataErrorInfo
    {
        // REGEXs for validation.
        private const string RegexSSN = @"^(?!\b(\d)\1+-(\d)\1+-(\d)\1+\b)(?!123-45-6789|219-09-9999|078-05-1120)(?!666|000|9\d{2})\d{3}-(?!00)\d{2}-(?!0{4})\d{4}$";

        /// <summary>
        /// Optional leading 0 or 1, a three-digit area code starting 2-9 (with or without
        /// parentheses), then three and four digits. Dash, space or dot separators are optional.
        /// For example, "(212) 555-0134" and "212.555.0134" both match.
        /// </summary>
        private const string RegexPhone = @"^[01]?[- .]?(\([2-9]\d{2}\)|[2-9]\d{2})[- .]?\d{3}[- .]?\d{4}$";

        /// <summary>
        /// The pattern is split over three literals, and one split falls inside an escaped dot, so
        /// the pieces only work joined. The host is either a bracketed numeric form or dotted
        /// labels, ending in 2-4 letters or 1-3 digits.
        /// </summary>
        private const string RegexEmail = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}" +
                  @"\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\" +
                  @".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";

        #region << Propertywise error validation container >>
        
        /// <summary>container for propertywise errors.</summary>
        public ConcurrentDictionary<string, ICollection<Error>> propertyErrors = new ConcurrentDictionary<string, ICollection<Error>>();
        #endregion

        /// <summary>The error changed event value</summary>
        private EventHandler<DataErrorsChangedEventArgs> errorsChangedValue;

        #region << INotifyPropertyChanged >> 
        /// <summary>
        /// Backing delegate for PropertyChanged. The accessors below update it with
        /// compare-exchange instead of a lock.
        /// </summary>
        private PropertyChangedEventHandler propertyChangedValue;
        #endregion

        /// <summary>
        /// The first name value.
        /// </summary>
        private string FirstNameValue = string.Empty;

        /// <summary>
        /// The last name value.
        /// </summary>
        private string LastNameValue = string.Empty;

        /// <summary>
        /// The gender value.
        /// </summary>
        private Nullable<Gender> GenderValue = null;

        /// <summary>
        /// The marital status value.
        /// </summary>
        private Nullable<MaritalStatus> MaritalStatusValue = null;

        /// <summary>
        /// The social security number value.
        /// </summary>
        private string SSNValue = string.Empty;

        /// <summary>
        /// The day of birth value.
        /// </summary>
        private Nullable<DateTime> DayOfBirthValue = null;

        /// <summary>
        /// The identification value.
        /// </summary>
        private string IdentificationValue = string.Empty;

        /// <summary>
        /// The phone value.
        /// </summary>
        private string PhoneValue = string.Empty;

        /// <summary>
        /// The cell phone value.
        /// </summary>
        private string CellPhoneValue = string.Empty;

        /// <summary>
        /// The email value.
        /// </summary>
        private string EmailValue = string.Empty;

        /// <summary>
        /// The homepage value.
        /// </summary>
        private string HomepageValue = string.Empty;

        /// <summary>
        /// The membership start date value.
        /// </summary>
        private DateTime MembershipStartDateValue = DateTime.Now;

        /// <summary>
        /// The membership end date value.
        /// </summary>
        private DateTime MembershipEndDateValue = DateTime.Now.AddYears(1);
        
        /// <summary>
        /// Initializes a new instance of the <see cref="Person"/> class.
        /// </summary>
        public Person()
        {
            // Both commands cast their parameter to Window, so the view must pass the hosting
            // window as CommandParameter.
            this.OkCommand = new RelayCommand(this.OnOkCommandExecute, this.OnOkCommandCanExecute);
            this.CancelCommand = new RelayCommand(this.OnCancelCommandExecute, this.OnCancelCommandCanExecute);
        }

        #region << OkCommand >>
        /// <summary>
        /// Gets the Ok command.
        /// </summary>
        /// <value>
        /// The Ok command.
        /// </value>
        public ICommand OkCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Raises the <see cref="E:OkCommandProp" /> event.
        /// </summary>
        /// <param name="o">The o.</param>
        private bool OnOkCommandCanExecute(object o)
        {
            return true;
        }

        /// <summary>
        /// Raises the <see cref="E:OkCommandProp" /> event.
        /// </summary>
        /// <param name="o">The o.</param>
        private void OnOkCommandExecute(object o)
        {
            // Check if the entire object is valid.
            if (this.IsValid)
            {
                ((Window)o).Close();
            }
        }
        #endregion

        #region << CancelCommand >>

        /// <summary>
        /// Gets the Cancel command.
        /// </summary>
        /// <value>
        /// The Cancel command.
        /// </value>
        public ICommand CancelCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Raises the <see cref="E:CancelCommandProp" /> event.
        /// </summary>
        /// <param name="o">The o.</param>
        private bool OnCancelCommandCanExecute(object o)
        {
            return true;
        }

        /// <summary>
        /// Raises the <see cref="E:CancelCommandProp" /> event.
        /// </summary>
        /// <param name="o">The o.</param>
        private void OnCancelCommandExecute(object o)
        {
            ((Window)o).Close();
        }
        #endregion

        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        /// <value>
        /// The first name.
        /// </value>
        public string FirstName
        {
            get
            {
                return FirstNameValue;
            }

            set
            {
                // Validation runs only when the value actually changes. Re-entering the same text
                // leaves existing errors as they are. Errors are stored before PropertyChanged is
                // raised, so the binding sees them when it rereads.
                if (FirstNameValue != value)
                {
                    FirstNameValue = value;
                    IsFirstNameValid(value);
                    this.NotifyPropertyChanged("FirstName");
                }
            }
        }

        /// <summary>
        /// Determines whether [is first name valid] [the specified first name].
        /// </summary>
        /// <param name="firstName">The first name.</param>
        /// <returns><c>true</c> if [is first name valid] [the specified first name]; otherwise, <c>false</c>.</returns>
        private bool IsFirstNameValid(string firstName)
        {
            // Null or empty reports only "required". Otherwise the length must be 2 to 50
            // inclusive: "A" fails, "Al" passes, and 51 characters fail.
            ICollection<Error> errors = new List<Error>();
            bool isValid = false;

            if (string.IsNullOrEmpty(firstName))
            {
                errors.Add(new Error("First name is required.", Severity.ERROR));
            }
            else if ((firstName.Length < 2) || (firstName.Length > 50))
            {
                errors.Add(new Error("First name must be between 2 and 50 chars.", Severity.ERROR));
            }

            isValid = errors.Count == 0;

            // A valid property has its key removed rather than mapped to an empty list. HasErrors
            // counts keys, so an empty entry would still count as an error.
            if (isValid)
            {
                this.ClearPropertyErrors("FirstName");
            }
            else
            {
                SetErrors("FirstName", errors);
            }

            return isValid;
        }

        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        /// <value>
        /// The last name.
        /// </value>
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
                    LastNameValue = value;
                    IsLastNameValid(value);
                    this.NotifyPropertyChanged("LastName");
                }
            }
        }

        /// <summary>
        /// Determines whether [is last name valid] [the specified last name].
        /// </summary>
        /// <param name="lastName">The last name.</param>
        /// <returns><c>true</c> if [is last name valid] [the specified last name]; otherwise, <c>false</c>.</returns>
        private bool IsLastNameValid(string lastName)
        {
            // Same rules as the first name: required, then 2 to 50 characters inclusive.
            ICollection<Error> errors = new List<Error>();
            bool isValid = false;

            if (string.IsNullOrEmpty(lastName))
            {
                errors.Add(new Error("Last name is required.", Severity.ERROR));
            }
            else if ((lastName.Length < 2) || (lastName.Length > 50))
            {
                errors.Add(new Error("Last name must be between 2 and 50 chars.", Severity.ERROR));
            }

            isValid = errors.Count == 0;

            if (isValid)
            {
                this.ClearPropertyErrors("LastName");
            }
            else
            {
                SetErrors("LastName", errors);
            }

            return isValid;
        }

        /// <summary>
        /// Gets or sets the gender.
        /// </summary>
        /// <value>
        /// The gender.
        /// </value>
        public Nullable<Gender> Gender
        {
            get
            {
                return GenderValue;
            }

            set
            {
                if (GenderValue != value)
                {
                    GenderValue = value;
                    IsGenderValid(value);
                    this.NotifyPropertyChanged("Gender");
                }
            }
        }

        /// <summary>
        /// Determines whether [is gender valid] [the specified gender].
        /// </summary>
        /// <param name="gender">The gender.</param>
        /// <returns><c>true</c> if [is gender valid] [the specified gender]; otherwise, <c>false</c>.</returns>
        private bool IsGenderValid(Nullable<Gender> gender)
        {
            ICollection<Error> errors = new List<Error>();
            bool isValid = false;

            // Null means nothing has been chosen yet. Any enum value is accepted.
            if (gender == null)
            {
                errors.Add(new Error("Gender is required.", Severity.ERROR));
            }
            
            isValid = errors.Count == 0;

            if (isValid)
            {
                this.ClearPropertyErrors("Gender");
            }
            else
            {
                SetErrors("Gender", errors);
            }

            return isValid;
        }

        /// <summary>
        /// Gets or sets the marital status.
        /// </summary>
        /// <value>
        /// The marital status.
        /// </value>
        public Nullable<MaritalStatus> MaritalStatus
        {
            get
            {
                return MaritalStatusValue;
            }

            set
            {
                if (MaritalStatusValue != value)
                {
                    MaritalStatusValue = value;
                    IsMaritalStatusValid(value);
                    this.NotifyPropertyChanged("MaritalStatus");
                }
            }
        }

        /// <summary>
        /// Determines whether [is marital status valid] [the specified marital status].
        /// </summary>
        /// <param name="maritalStatus">The marital status.</param>
        /// <returns><c>true</c> if [is marital status valid] [the specified marital status]; otherwise, <c>false</c>.</returns>
        private bool IsMaritalStatusValid(Nullable<MaritalStatus> maritalStatus)
        {
            ICollection<Error> errors = new List<Error>();
            bool isValid = false;

            // Null means nothing has been chosen yet. Any enum value is accepted.
            if (maritalStatus == null)
            {
                errors.Add(new Error("Marital status is required.", Severity.ERROR));
            }

            isValid = errors.Count == 0;

            if (isValid)
            {
                this.ClearPropertyErrors("MaritalStatus");
            }
            else
            {
                SetErrors("MaritalStatus", errors);
            }

            return isValid;
        }

        /// <summary>
        /// Gets or sets the SSN.
        /// </summary>
        /// <value>
        /// The SSN.
        /// </value>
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
                    SSNValue = value;
                    IsSSNValid(value);
                    this.NotifyPropertyChanged("SSN");
                }
            }
        }

        /// <summary>
        /// Determines whether [is SSN valid] [the specified SSN].
        /// </summary>
        /// <param name="ssn">The SSN.</param>
        /// <returns><c>true</c> if [is SSN valid] [the specified SSN]; otherwise, <c>false</c>.</returns>
        public bool IsSSNValid(string ssn)
        {
            ICollection<Error> errors = new List<Error>();
            bool isValid = false;

            // The empty check comes first, so the regex never receives null or an empty string and
            // only one message is reported.
            if (string.IsNullOrEmpty(ssn))
            {
                errors.Add(new Error("Social security number is required.", Severity.ERROR));
            }
            else if (!Regex.IsMatch(ssn, RegexSSN))
            {
                errors.Add(new Error("Please enter a valid social security number.", Severity.ERROR));
            }

            isValid = errors.Count == 0;

            if (isValid)
            {
                this.ClearPropertyErrors("SSN");
            }
            else
            {
                SetErrors("SSN", errors);
            }

            return isValid;
        }

        /// <summary>
        /// Gets or sets the day of birth.
        /// </summary>
        /// <value>
        /// The day of birth.
        /// </value>
        public Nullable<DateTime> DayOfBirth
        {
            get
            {
                return DayOfBirthValue;
            }

            set
            {
                if (DayOfBirthValue != value)
                {
                    DayOfBirthValue = value;
                    IsDayOfBirthValid(value);
                    this.NotifyPropertyChanged("DayOfBirth");
                }
            }
        }

        /// <summary>
        /// Determines whether [is day of birth valid] [the specified day of birth].
        /// </summary>
        /// <param name="dayOfBirth">The day of birth.</param>
        /// <returns><c>true</c> if [is day of birth valid] [the specified day of birth]; otherwise, <c>false</c>.</returns>
        public bool IsDayOfBirthValid(Nullable<DateTime> dayOfBirth)
        {
            ICollection<Error> errors = new List<Error>();
            bool isValid = false;

            if (dayOfBirth == null)
            {
                errors.Add(new Error("Day of birth is required.", Severity.ERROR));
            }
            else
            {
                // The cutoff is exactly 18 years before the current moment, time included. A birth
                // date at midnight on the same calendar day 18 years back is earlier than the
                // cutoff and passes; the next day fails.
                DateTime adultDate = DateTime.Now;
                adultDate = adultDate.AddYears(-18);

                // A null birth date is handled above, so this comparison only sees a real date.
                if (adultDate < dayOfBirth)
                {
                    errors.Add(new Error("You must be at least 18 years old to be a member.", Severity.ERROR));
                }
            }

            isValid = errors.Count == 0;

            if (isValid)
            {
                this.ClearPropertyErrors("DayOfBirth");
            }
            else
            {
                SetErrors("DayOfBirth", errors);
            }

            return isValid;
        }

        /// <summary>
        /// Gets or sets the identification.
        /// </summary>
        /// <value>
        /// The identification.
        /// </value>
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
                    IdentificationValue = value;
                    IsIdentificationValid(value);
                    this.NotifyPropertyChanged("Identification");
                }
            }
        }

        /// <summary>
        /// Determines whether [is identification valid] [the specified identification].
        /// </summary>
        /// <param name="identification">The identification.</param>
        /// <returns><c>true</c> if [is identification valid] [the specified identification]; otherwise, <c>false</c>.</returns>
        private bool IsIdentificationValid(string identification)
        {
            ICollection<Error> errors = new List<Error>();
            bool isValid = false;

            // Only presence is checked; any non-empty text is accepted.
            if (string.IsNullOrEmpty(identification))
            {
                errors.Add(new Error("Identification is required.", Severity.ERROR));
            }
            
            isValid = errors.Count == 0;

            if (isValid)
            {
                this.ClearPropertyErrors("Identification");
            }
            else
            {
                SetErrors("Identification", errors);
            }

            return isValid;
        }
        
        /// <summary>
        /// Gets or sets the phone.
        /// </summary>
        /// <value>
        /// The phone.
        /// </value>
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
                    PhoneValue = value;
                    IsPhoneValid(value);
                    this.NotifyPropertyChanged("Phone");
                }
            }
        }

        /// <summary>
        /// Determines whether [is phone valid] [the specified phone].
        /// </summary>
        /// <param name="phone">The phone.</param>
        /// <returns><c>true</c> if [is phone valid] [the specified phone]; otherwise, <c>false</c>.</returns>
        public bool IsPhoneValid(string phone)
        {
            ICollection<Error> errors = new List<Error>();
            bool isValid = false;

            // Required first, then the format. The message shows one accepted layout, but the
            // pattern also allows other separators.
            if (string.IsNullOrEmpty(phone))
            {
                errors.Add(new Error("Phone number is required.", Severity.ERROR));
            }
            else if (!Regex.IsMatch(phone, RegexPhone))
            {
                errors.Add(new Error("Enter a valid phone number (###) ###-####.", Severity.ERROR));
            }

            isValid = errors.Count == 0;

            if (isValid)
            {
                this.ClearPropertyErrors("Phone");
            }
            else
            {
                SetErrors("Phone", errors);
            }

            return isValid;
        }

        /// <summary>
        /// Gets or sets the cell phone.
        /// </summary>
        /// <value>
        /// The cell phone.
        /// </value>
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
                    // The cell phone is optional and never validated, so it never adds an entry to
                    // propertyErrors.
                    CellPhoneValue = value;
                    this.NotifyPropertyChanged("CellPhone");
                }
            }
        }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        /// <value>
        /// The email.
        /// </value>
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
                    EmailValue = value;
                    IsEmailValid(value);
                    this.NotifyPropertyChanged("Email");
                }
            }
        }

        /// <summary>
        /// Determines whether [is email valid] [the specified email].
        /// </summary>
        /// <param name="email">The email.</param>
        /// <returns><c>true</c> if [is email valid] [the specified email]; otherwise, <c>false</c>.</returns>
        public bool IsEmailValid(string email)
        {
            ICollection<Error> errors = new List<Error>();
            bool isValid = false;

            // Required first, then the pattern.
            if (string.IsNullOrEmpty(email))
            {
                errors.Add(new Error("Email is required.", Severity.ERROR));
            }
            else if (!Regex.IsMatch(email, RegexEmail))
            {
                errors.Add(new Error("Please enter a valid email address.", Severity.ERROR));
            }

            isValid = errors.Count == 0;

            if (isValid)
            {
                this.ClearPropertyErrors("Email");
            }
            else
            {
                SetErrors("Email", errors);
            }

            return isValid;
        }

        /// <summary>
        /// Gets or sets the homepage.
        /// </summary>
        /// <value>
        /// The homepage.
        /// </value>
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
                    HomepageValue = value;

                    // Aync validation.
                    this.UrlValidationAsync(value);
                    // PropertyChanged is raised right away, while the reachability check may still
                    // be running. Its result arrives later through ErrorsChanged.
                    this.NotifyPropertyChanged("HomePage");
                }
            }
        }

        /// <summary>
        /// Uls the validation asynchronous.
        /// </summary>
        /// <param name="urlValue">The URL value.</param>
        private async void UrlValidationAsync(string urlValue)
        {
            ICollection<Error> errors = new List<Error>();
            bool isValid = false;
            // An empty homepage is optional and ends with its errors cleared.
            if (!string.IsNullOrEmpty(urlValue))
            {
                if (!Uri.IsWellFormedUriString(urlValue, UriKind.Absolute))
                {
                    errors.Add(new Error("Please enter a valid URL.", Severity.ERROR));
                }
                else
                {
                    // This placeholder entry counts as an error for HasErrors until the check
                    // finishes, so OK does not close the window meanwhile.
                    this.SetErrors("HomePage", new List<Error>()
                    {
                        new Error("HomePage validation in progress.", Severity.INFORMATION)
                    });

                    // Check if host name/URL is reacheable.
                    bool canVisitUrl = await this.IsReachableURL(urlValue);

                    // Runs after the await, on the context that started the check, and then
                    // replaces the placeholder, unless the homepage changed meanwhile: the newer
                    // value has set its own errors.
                    if (urlValue != HomepageValue)
                        return;
                    if (!canVisitUrl)
                    {
                        errors.Add(new Error("URL is not reachable.", Severity.ERROR));
                    }
                }
            }

            isValid = errors.Count == 0;
            if (isValid)
            {
                this.ClearPropertyErrors("HomePage");
            }
            else
            {
                SetErrors("HomePage", errors);
            }
        }

        /// <summary>
        /// Ares the URL valid.
        /// </summary>
        /// <param name="urlValue">The URL value.</param>
        /// <returns><c>true</c> if [is URL reacheable] [the specified URL value]; otherwise, <c>false</c>.</returns>
        private Task<bool> IsReachableURL(string urlValue)
        {
            // Runs on the thread pool, so the delay and the download do not block the UI thread.
            return Task<bool>.Factory.StartNew(() =>
            {
                bool isValid = false;
                try
                {
                    // Wait for 5 seconds to simulate a long running task.
                    Thread.Sleep(5000);
                    using WebClient wc = new WebClient();
                    string terms = wc.DownloadString(urlValue);
                    // Any exception, including a malformed address or a network failure, gives
                    // false. A response with an empty body also counts as not reachable.
                    isValid = terms.Length > 0;
                }
                catch (Exception)
                {
                    isValid = false;
                }

                return isValid;
            });
        }

        /// <summary>
        /// Gets or sets the membership start date.
        /// </summary>
        /// <value>
        /// The membership start date.
        /// </value>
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
                    MembershipStartDateValue = value;
                    // Start and end are validated as a pair, using the current end date.
                    IsTimeSpanValid(value, MembershipEndDate);
                    this.NotifyPropertyChanged("MembershipStartDate");
                }
            }
        }

        /// <summary>
        /// Gets or sets the membership end date.
        /// </summary>
        /// <value>
        /// The membership end date.
        /// </value>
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
                    MembershipEndDateValue = value;
                    // Uses the current start date, so whichever side changed last decides the
                    // result.
                    IsTimeSpanValid(MembershipStartDate, value);
                    this.NotifyPropertyChanged("MembershipEndDate");
                }
            }
        }

        /// <summary>
        /// Determines whether [is time span valid] [the specified membership start date].
        /// </summary>
        /// <param name="membershipStartDate">The membership start date.</param>
        /// <param name="membershipEndDate">The membership end date.</param>
        /// <returns><c>true</c> if [is time span valid] [the specified membership start date]; otherwise, <c>false</c>.</returns>
        public bool IsTimeSpanValid(DateTime membershipStartDate, DateTime membershipEndDate)
        {
            ICollection<Error> errors = new List<Error>();
            bool isValid = false;

            // Equal dates are rejected. For example, start 1 Jan and end 1 Jan fails, while an end
            // of 2 Jan passes.
            if (membershipStartDate >= membershipEndDate)
            {
                errors.Add(new Error("Start date must be earlier than end date.", Severity.ERROR));
            }

            isValid = errors.Count == 0;

            if (isValid)
            {
                // Both keys are cleared, so fixing either field also removes the message shown on
                // the other.
                this.ClearPropertyErrors("MembershipStartDate");
                this.ClearPropertyErrors("MembershipEndDate");
            }
            else
            {
                // Both properties share the same error list instance.
                SetErrors("MembershipStartDate", errors);
                SetErrors("MembershipEndDate", errors);
            }

            return isValid;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        public bool IsValid
        {
            get
            {
                // Getting this re-runs every synchronous check, so fields the user never touched
                // also get their "required" errors and raise ErrorsChanged. HomePage is not
                // re-run; its current entry, if any, is kept.
                this.IsFirstNameValid(FirstName);
                this.IsLastNameValid(LastName);
                this.IsGenderValid(Gender);
                this.IsMaritalStatusValid(MaritalStatus);
                this.IsSSNValid(SSN);
                this.IsDayOfBirthValid(DayOfBirth);
                this.IsIdentificationValid(Identification);
                this.IsPhoneValid(Phone);
                this.IsEmailValid(Email);
                this.IsTimeSpanValid(MembershipStartDate, MembershipEndDate);

                // Any entry makes the object invalid, including the INFORMATION placeholder for
                // the homepage check.
                return !this.HasErrors;
            }
        }

        #region << Error helpers >>

        /// <summary>
        /// Clears the property errors.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void ClearPropertyErrors(string propertyName)
        {
            // Make sure that there are errors for the property.
            if (this.propertyErrors.ContainsKey(propertyName))
            {
                ICollection<Error> errors = null;
                // The notification is raised only when an entry was present, so valid fields that
                // were already valid stay silent.
                this.propertyErrors.TryRemove(propertyName, out errors);
                this.NotifyErrorChanged(propertyName);
            }
        }

        /// <summary>
        /// Sets the errors.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="errors">The errors.</param>
        private void SetErrors(string propertyName, ICollection<Error> errors)
        {
            // Remove errors for the property.
            if (this.propertyErrors.ContainsKey(propertyName))
            {
                // Replacing is done as remove-then-add, followed by a single ErrorsChanged for the
                // property.
                ICollection<Error> errList = null;
                this.propertyErrors.TryRemove(propertyName, out errList);
            }

            // Assign value to property in dictionary.
            this.propertyErrors.TryAdd(propertyName, errors);
            this.NotifyErrorChanged(propertyName);
        }
        #endregion

        #region << INotifyDataErrorInfo >>

        /// <summary>
        /// Gets a value indicating whether this instance has errors.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has errors; otherwise, <c>false</c>.
        /// </value>
        public bool HasErrors
        {
            get { return this.propertyErrors.Count > 0; }
        }

        /// <summary>
        /// Gets the errors.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>Returns a enumerable set of errors for a given property.</returns>
        public IEnumerable GetErrors(string propertyName)
        {
            // A null or empty name asks for entity-level errors. This returns every stored
            // collection as is, one collection of Error per property, not flattened.
            if (string.IsNullOrEmpty(propertyName))
            {
                // Handle entire object request. 
                return this.propertyErrors.Values;
            }
            else if (this.propertyErrors.ContainsKey(propertyName) && (propertyErrors[propertyName] != null) && (this.propertyErrors[propertyName].Count > 0))
            {
                // Return error.
                return propertyErrors[propertyName].ToList();
            }

            // Null is returned when the property has no errors.
            return null;
        }

        /// <summary>
        /// Occurs when the validation errors have changed for a property or for the entire entity.
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            add
            {
                // Lock-free subscribe: this retries until no other thread replaced the delegate
                // between the read and the swap.
                EventHandler<DataErrorsChangedEventArgs> handler = this.errorsChangedValue;
                EventHandler<DataErrorsChangedEventArgs> prev;
                do
                {
                    prev = handler;
                    EventHandler<DataErrorsChangedEventArgs> next = (EventHandler <DataErrorsChangedEventArgs>)Delegate.Combine(prev, value);
                    handler = Interlocked.CompareExchange<EventHandler<DataErrorsChangedEventArgs>>(ref this.errorsChangedValue, next, prev);
                } while (handler != prev);
            }

            remove
            {
                // Same retry loop for unsubscribing. Delegate.Remove leaves the list unchanged if
                // the handler was never added.
                EventHandler<DataErrorsChangedEventArgs> handler = this.errorsChangedValue;
                EventHandler<DataErrorsChangedEventArgs> prev;
                do
                {
                    prev = handler;
                    EventHandler<DataErrorsChangedEventArgs> next = (EventHandler<DataErrorsChangedEventArgs>) Delegate.Remove(prev, value);
                    handler = Interlocked.CompareExchange<EventHandler<DataErrorsChangedEventArgs>>(ref this.errorsChangedValue, next, prev);
                } while (handler != prev);
            }
        }

        /// <summary>
        /// Notifies the error changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void NotifyErrorChanged(string propertyName)
        {
            // Invokes the field directly; when nobody is subscribed, nothing happens.
            if (this.errorsChangedValue != null)
            {
                this.errorsChangedValue(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region << INotifyPropertyChanged >>
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Same compare-exchange loop as ErrorsChanged.
                PropertyChangedEventHandler handler = this.propertyChangedValue;
                PropertyChangedEventHandler prev;
                do
                {
                    prev = handler;
                    PropertyChangedEventHandler next = (PropertyChangedEventHandler) Delegate.Combine(prev, value);
                    handler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedValue, next, prev);
                }
                while (handler != prev);
            }

            remove
            {
                PropertyChangedEventHandler handler = this.propertyChangedValue;
                PropertyChangedEventHandler prev2;
                do
                {
                    prev2 = handler;
                    PropertyChangedEventHandler next2 = (PropertyChangedEventHandler) Delegate.Remove(prev2, value);
                    handler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChangedValue, next2, prev2);
                }
                while (handler != prev2);
            }
        }

        /// <summary>
        /// Notifies the property changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void NotifyPropertyChanged([CallerMemberName]string propertyName = "")
        {
            // Callers pass explicit names. Without an argument, the calling member's name is
            // filled in.
            if (this.propertyChangedValue != null)
            {
                this.propertyChangedValue(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
