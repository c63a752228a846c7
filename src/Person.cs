using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Collections.Generic;
using System;using System.Text.RegularExpressions;using ValidationMethods.Defines;
using ValidationMethods.Service;
using System.Runtime.CompilerServices;namespace ValidationMethods.DataErrorValidationRule
{
    /// <summary>
    /// This is a simple person class using the new WPF 4.5 overload attribute validation
    /// based on the IDataErrorInfo interface. Note that IDataErrorInfo doesn't actually use
    /// validation rules per se.
    /// </summary>
    public class Person : INotifyPropertyChanged, System.ComponentModel.IDataErrorInfo
    {
        #region Constants
        /// <summary>
        /// Expects digits in ###-##-#### form. The lookaheads reject a number made of one repeated
        /// digit, a few listed numbers, an area part of 000, 666 or 9##, a group of 00 and a serial
        /// of 0000. For example, 123-45-6788 passes.
        /// </summary>
        private const string RegexSSN = @"^(?!\b(\d)\1+-(\d)\1+-(\d)\1+\b)(?!123-45-6789|219-09-9999|078-05-1120)(?!666|000|9\d{2})\d{3}-(?!00)\d{2}-(?!0{4})\d{4}$";
        //Ref.:http://thedailywtf.com/Articles/Validating_Email_Addresses.aspx
        private const string RegexEmail = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";

        //Ref.:http://regexlib.com/REDetails.aspx?regexp_id=955
        private const string RegexHomePage = @"^(ht|f)tp(s?)\:\/\/[0-9a-zA-Z]([-.\w]*[0-9a-zA-Z])*(:(0-9)*)*(\/?)([a-zA-Z0-9\-\.\?\,\'\/\\\+&=;%\$#_]*)?$";

        //Ref.:http://www.regexlib.com/REDetails.aspx?regexp_id=309
        private const string RegexPhoneNumber = @"^[01]?[- .]?(\([2-9]\d{2}\)|[2-9]\d{2})[- .]?\d{3}[- .]?\d{4}$";
        #endregion Constants

        #region Events
        /// <summary>
        /// A event that notifies property changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion Events

        #region Fields
        private string FirstNameValue = string.Empty;
        private string LastNameValue = string.Empty;
        /// <summary>
        /// Null until a choice is made, so the Gender rule reports an error as soon as the window
        /// opens.
        /// </summary>
        private Gender? GenderValue = null;
        /// <summary>
        /// As with Gender, null keeps the MaritalStatus rule failing until a value is picked.
        /// </summary>
        private MaritalStatus? MaritalStatusValue = null;
        private string SSNValue = string.Empty;
        private string EmailValue = string.Empty;
        private string IdentificationValue = string.Empty;
        public string CellPhoneNumberValue = string.Empty;
        public string PhoneNumberValue = string.Empty;
        /// <summary>
        /// Null until a date is picked, so DayOfBirth starts out invalid.
        /// </summary>
        private DateTime? DayOfBirthValue = null;
        /// <summary>
        /// The end date defaults to one year after the start, so the membership date rule passes on
        /// a new instance.
        /// </summary>
        private DateTime MembershipStartDateValue = DateTime.Now;
        private DateTime MembershipEndDateValue = DateTime.Now.AddYears(1);
        private string HomePageValue = string.Empty;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// The view binds both commands and passes its own window as the command parameter.
        /// </summary>
        public Person()
        {
            OkCommand       = new RelayCommand(OnOkCommandExecute, OnOkCommandCanExecute);
            CancelCommand   = new RelayCommand(OnCancelCommandExecute, OnCancelCommandCanExecute);
        }
        #endregion Constructors

        #region Commands
        /// <summary>
        /// OkCommand
        /// </summary>
        public ICommand OkCommand { get; private set; }
        /// <summary>
        /// Determines whether this instance [can OK command execute] the specified o.
        /// </summary>
        /// <param name="o">The o.</param>
        /// <returns><c>true</c> if this instance [can OK command execute] the specified o; otherwise, <c>false</c>.</returns>
        private bool OnOkCommandCanExecute(object o)
        {
            // Always enabled. Validity is checked in OnOkCommandExecute instead, so OK stays
            // clickable while fields are invalid.
            return true;
        }
        /// <summary>
        /// Called when [OK command execute].
        /// </summary>
        /// <param name="o">The o.</param>
        private void OnOkCommandExecute(object o)
        {
            // The parameter must be the Window to close. While any field is invalid nothing
            // happens and the window stays open.
            if (IsValid )
                ((Window)o).Close();
        }

        /// <summary>
        /// CancelCommand
        /// </summary>
        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// Determines whether this instance [can cancel command execute] the specified o.
        /// </summary>
        /// <param name="o">The o.</param>
        /// <returns><c>true</c> if this instance [can cancel command execute] the specified o; otherwise, <c>false</c>.</returns>
        private bool OnCancelCommandCanExecute(object o)
        {
            return true;
        }
        /// <summary>
        /// Called when [cancel command execute].
        /// </summary>
        /// <param name="o">The o.</param>
        private void OnCancelCommandExecute(object o)
        {
            // A parameter that isn't a Window throws InvalidCastException here. Cancel closes
            // without checking validity.
            var window = (Window)o;
            window.Close();
        }
        #endregion Commands

        #region Properties
        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        /// <value>The first name.</value>
        public string FirstName
        {
            get { return FirstNameValue; }
            set 
            { 
                FirstNameValue = value;
                NotifyPropertyChanged("FirstName");
                // FullName is derived from both names, so its binding is told to refresh too.
                NotifyPropertyChanged("FullName");
            }
        }

        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        /// <value>The last name.</value>
        public string LastName
        {
            get { return LastNameValue; }
            set 
            { 
                LastNameValue = value;
                NotifyPropertyChanged("LastName");
                NotifyPropertyChanged("FullName");
            }
        }

        /// <summary>
        /// Gets the full name.
        /// </summary>
        /// <value>The full name.</value>
        public string FullName
        {
            // With both names empty this returns a single space.
            get { return FirstName + " " + LastName; }
        }

        /// <summary>
        /// Gets or sets the gender.
        /// </summary>
        /// <value>The gender.</value>
        public Gender? Gender
        {
            get { return GenderValue; }
            set
            {
                GenderValue = value;
                NotifyPropertyChanged("Gender");
            }
        }

        /// <summary>
        /// Gets or sets the marital status.
        /// </summary>
        /// <value>The marital status.</value>
        public MaritalStatus? MaritalStatus
        {
            get { return MaritalStatusValue; }
            set
            {
                MaritalStatusValue = value;
                NotifyPropertyChanged("MaritalStatus");
            }
        }

        /// <summary>
        /// Gets or sets the SSN.
        /// </summary>
        /// <value>The SSN.</value>
        public string SSN
        {
            get { return SSNValue; }
            set
            {
                SSNValue = value;
                NotifyPropertyChanged("SSN");
            }
        }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        /// <value>The email.</value>
        public string Email
        {
            get { return EmailValue; }
            set
            {
                EmailValue = value;
                NotifyPropertyChanged("Email");
            }
        }

        /// <summary>
        /// Gets or sets the identification.
        /// </summary>
        /// <value>The identification.</value>
        public string Identification
        {
            get { return IdentificationValue; }
            set
            {
                IdentificationValue = value;
                NotifyPropertyChanged("Identification");
            }
        }

        /// <summary>
        /// Gets or sets the cell phone number.
        /// </summary>
        /// <value>The cell phone number.</value>
        public string CellPhoneNumber
        {
            get { return CellPhoneNumberValue; }
            set
            {
                CellPhoneNumberValue = value;
                NotifyPropertyChanged("CellPhoneNumber");
            }
        }

        /// <summary>
        /// Gets or sets the phone number.
        /// </summary>
        /// <value>The phone number.</value>
        public string PhoneNumber
        {
            get { return PhoneNumberValue; }
            set
            {
                PhoneNumberValue = value;
                NotifyPropertyChanged("PhoneNumber");
            }
        }

        /// <summary>
        /// Gets or sets the day of birth.
        /// </summary>
        /// <value>The day of birth.</value>
        public DateTime? DayOfBirth
        {
            get { return DayOfBirthValue; }
            set
            {
                DayOfBirthValue = value;
                NotifyPropertyChanged("DayOfBirth");
            }
        }

        /// <summary>
        /// Gets or sets the membership start date.
        /// </summary>
        /// <value>The membership start date.</value>
        public DateTime MembershipStartDate
        {
            get { return MembershipStartDateValue; }
            set
            {
                MembershipStartDateValue = value;
                NotifyPropertyChanged("MembershipStartDate");
                NotifyPropertyChanged("MembershipEndDate");
            }
        }

        /// <summary>
        /// Gets or sets the membership end date.
        /// </summary>
        /// <value>The membership end date.</value>
        public DateTime MembershipEndDate
        {
            get { return MembershipEndDateValue; }
            set
            {
                MembershipEndDateValue = value;
                NotifyPropertyChanged("MembershipEndDate");
                NotifyPropertyChanged("MembershipStartDate");
            }
        }

        /// <summary>
        /// Gets or sets the home page.
        /// </summary>
        /// <value>The home page.</value>
        public string HomePage
        {
            get { return HomePageValue; }
            set
            {
                HomePageValue = value;
                NotifyPropertyChanged("HomePage");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        public bool IsValid
        {
            // Valid exactly when Error collects no messages, that is, when every property rule
            // returned an empty string.
            get { return string.IsNullOrEmpty(Error); }
        }
        #endregion Properties

        #region IDataErrorInfo Members
        /// <summary>
        /// Note that IDataErrorInfo did not actually use validation rules.
        /// We need to implement the Error and indexor properties to provide the error message.
        /// </summary>
        public string Error
        {
            get
            {
                List<string> errorList = new List<string>();
                // This lists every public property, including FullName, IsValid, Error and the
                // commands. Those fall to the indexer's default case and add nothing. Giving Error
                // or IsValid a case there would recurse back into this getter.
                PropertyDescriptorCollection myPropertyDescriptorCollection = TypeDescriptor.GetProperties(this);
                string errorMsg = null;
                foreach (PropertyDescriptor myPropertyDescriptor in myPropertyDescriptorCollection)
                {
                    errorMsg = this[myPropertyDescriptor.Name];
                    // Properties without a rule, or with a passing one, return an empty string and
                    // are skipped.
                    if (!string.IsNullOrWhiteSpace(errorMsg))
                    {
                        errorList.Add(errorMsg);
                    }
                }
                // One message per line, in the order TypeDescriptor lists the properties. An empty
                // list gives an empty string.
                return string.Join(Environment.NewLine, errorList);
            }
        }

        /// <summary>
        /// A function to validate each property.
        /// </summary>
        /// <param name="columnName">Name of the column.</param>
        /// <returns></returns>
        public string this[string columnName]
        {
            get
            {
                // An empty result means valid, so any column without a case is always valid.
                string result = string.Empty;
                switch (columnName)
                {
                    case "FirstName":
                        if (string.IsNullOrEmpty(FirstName))
                        {
                            result = "FirstName is required.";
                        }
                        else
                        {
                            // Bounds are inclusive: 2 and 50 characters pass, 1 and 51 fail.
                            // Whitespace counts, so a name of two spaces passes.
                            if (FirstName.Length < 2 || FirstName.Length > 50)
                                result = "First Name needs to be between 2 and 50 characters.";
                        }
                        break;
                    case "LastName":
                        if (string.IsNullOrEmpty(LastName))
                        {
                            result = "LastName is required.";
                        }
                        else
                        {
                            // Same inclusive 2 to 50 bounds as FirstName.
                            if (LastName.Length < 2 || LastName.Length > 50)
                                result = "Last Name needs to be between 2 and 50 characters.";
                        }
                        break;
                    case "Gender":
                        if (!GenderValue.HasValue)
                        {
                            result = "Gender is required.";
                        }
                        break;
                    case "MaritalStatus":
                        if (!MaritalStatusValue.HasValue)
                        {
                            result = "MaritalStatus is required.";
                        }
                        break;
                    case "SSN":
                        // Null and empty both count as missing, so Regex.IsMatch never sees null.
                        if (string.IsNullOrEmpty(SSN))
                            result = "Social security number is required.";
                        else
                        {
                            // Both dashes are required, so 123456788 fails.
                            if (!Regex.IsMatch(SSN, RegexSSN))
                                result = "Please enter a valid social security number.";
                        }
                        break;
                    case "Email":
                        if (string.IsNullOrEmpty(Email))
                        {
                            result = "Email address is required.";
                        }
                        else
                        {
                            if (!Regex.IsMatch(Email, RegexEmail))
                                result = "Please enter a valid email address.";
                        }
                        break;
                    case "Identification":
                        if (string.IsNullOrEmpty(Identification))
                        {
                            // Only presence is checked here.
                            result = "Identification is required.";
                        }
                        break;
                    case "PhoneNumber":
                        if (string.IsNullOrEmpty(PhoneNumber))
                            result = "PhoneNumber is required.";
                        else
                        {
                            // Accepts an optional leading 0 or 1, an area code with or without
                            // parentheses, and -, space or . separators. For example,
                            // 1-212-555-1234 and (212)555-1234 both pass, while an area code
                            // starting with 0 or 1 fails.
                            if (!Regex.IsMatch(PhoneNumber, RegexPhoneNumber))
                                result = "Phone number must match the format (###) ###-####.";
                        }
                        break;
                    case "DayOfBirth":
                        if (!DayOfBirth.HasValue)
                            result = "DayOfBirth is required.";
                        else
                        {
                            // The cutoff is now minus 18 years, with the time of day kept. A
                            // picked date carries a midnight time, so someone born on today's date
                            // 18 years ago passes, and one born a day later fails.
                            var currentDate = System.DateTime.Now;
                            currentDate = currentDate.AddYears(-18);
                            if (currentDate < DayOfBirth)
                                result = "You must be at least 18 years old to be an member.";
                        }
                        break;
                    case "MembershipStartDate":
                    case "MembershipEndDate":
                        // Both date columns share this rule, so each date control shows the
                        // message. Equal dates pass, because only a start strictly after the end
                        // fails.
                        if (MembershipStartDate > MembershipEndDate)
                            result = "Membership start date must be before membership end date.";
                        break;
                    case "HomePage":
                        // HomePage is optional: null or empty passes, and only non-empty text is
                        // matched against the pattern.
                        if (!string.IsNullOrEmpty(HomePage) && !Regex.IsMatch(HomePage, RegexHomePage))
                        {
                            result = "Please enter a valid URL.";
                        }
                        break;
                    default: break;
                }
                return result;
            }
        }
        #endregion IDataErrorInfo Members

        #region Methods
        /// <summary>
        /// Method of notification of properties changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void NotifyPropertyChanged([CallerMemberName]string propertyName = "")
        {
            // With no subscribers nothing is raised, including the Error and IsValid updates.
            if (PropertyChanged == null) return;

            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            // Every property change also raises Error and IsValid, so anything bound to them
            // re-reads the combined state. The check keeps a notification for Error or IsValid
            // from raising both again.
            if (propertyName != "Error" && propertyName != "IsValid")
            {
                PropertyChanged(this, new PropertyChangedEventArgs("Error"));
                PropertyChanged(this, new PropertyChangedEventArgs("IsValid"));
            }
        }
        #endregion Methods
    }
}
