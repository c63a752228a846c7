/*
 * A bindable record of a person's details that checks itself through IDataErrorInfo. The indexer
 * holds one rule per property name and returns an empty string when the value passes. Error runs
 * the indexer over every public property that TypeDescriptor finds and joins the messages, and
 * IsValid is true only when that joined text is empty. Every setter reports through
 * NotifyPropertyChanged, which also re-announces Error and IsValid so bound views refresh. The OK
 * and Cancel commands expect the hosting Window as their parameter and close it; OK does so only
 * when IsValid holds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

using ValidationMethods.Defines;
using ValidationMethods.Service;

namespace ValidationMethods.ValidationErrorTemplates
{
    public class Person : INotifyPropertyChanged, System.ComponentModel.IDataErrorInfo
    {
        #region Property Changed
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the change for the named property and then for Error and IsValid, because both
        /// are recomputed from every field; for those two names the extra raise is skipped so they
        /// are not announced a second time. Setting FirstName therefore raises FirstName, Error,
        /// IsValid, then FullName, Error, IsValid. Nothing is raised while no handler is attached.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                if (propertyName != "Error" && propertyName != "IsValid")
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Error"));
                    PropertyChanged(this, new PropertyChangedEventArgs("IsValid"));
                }
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Both execute handlers cast the command parameter to Window, so the view must pass its
        /// window; any other object fails the cast, and null fails at Close.
        /// </summary>
        public Person()
        {
            OkCommand = new RelayCommand(OnOkCommandExecute, OnOkCommandCanExecute);
            CancelCommand = new RelayCommand(OnCancelCommandExecute, OnCancelCommandCanExecute);
        }

        public ICommand OkCommand
        {
            get;
            private set;
        }
        /// <summary>
        /// Always enabled, so the OK button stays clickable while errors remain; validity is
        /// checked inside OnOkCommandExecute instead.
        /// </summary>
        private bool OnOkCommandCanExecute(object o)
        {
            return true;
        }
        private void OnOkCommandExecute(object o)
        {
            // Might need a reference to the Window to be passed in
            // to close out the Window
            if (IsValid) ((Window)o).Close(); // Close Window if all information is valid
        }

        public ICommand CancelCommand
        {
            get;
            private set;
        }
        /// <summary>
        /// Cancel is always available and closes the window without looking at IsValid.
        /// </summary>
        private bool OnCancelCommandCanExecute(object o)
        {
            return true;
        }
        private void OnCancelCommandExecute(object o)
        {
            ((Window)o).Close();
        }
        #endregion

        /// <summary>
        /// These patterns are used only by the indexer. SSN, Email and PhoneNumber are matched only
        /// once they are non-empty, so an empty value gets the "required" message instead; HomePage
        /// is matched only when non-empty and is otherwise optional.
        /// </summary>
        const string RegexSSN = @"^(?!\b(\d)\1+-(\d)\1+-(\d)\1+\b)(?!123-45-6789|219-09-9999|078-05-1120)(?!666|000|9\d{2})\d{3}-(?!00)\d{2}-(?!0{4})\d{4}$";
        const string RegexEmail = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
        const string RegexHomePage = @"^(ht|f)tp(s?)\:\/\/[0-9a-zA-Z]([-.\w]*[0-9a-zA-Z])*(:(0-9)*)*(\/?)([a-zA-Z0-9\-\.\?\,\'\/\\\+&=;%\$#_]*)?$";
        /// <summary>
        /// For example "(555) 123-4567" matches: the area code may sit in parentheses, each
        /// separator may be a dash, space, dot or nothing, and a leading 0 or 1 is optional.
        /// </summary>
        const string RegexPhoneNumber = @"^[01]?[- .]?(\([2-9]\d{2}\)|[2-9]\d{2})[- .]?\d{3}[- .]?\d{4}$";

        #region Properties
        private string FirstNameValue = string.Empty;
        public string FirstName
        {
            get { return FirstNameValue; }
            // FullName has no backing field, so both name setters must announce it themselves for
            // a binding on it to refresh.
            set { FirstNameValue = value; NotifyPropertyChanged(); NotifyPropertyChanged("FullName"); }
        }
        private string LastNameValue = string.Empty;
        public string LastName
        {
            get { return LastNameValue; }
            set { LastNameValue = value; NotifyPropertyChanged(); NotifyPropertyChanged("FullName"); }
        }
        /// <summary>
        /// Built on every read; with both names empty it returns a single space.
        /// </summary>
        public string FullName
        {
            get { return this.FirstName + " " + this.LastName; }
        }
        /// <summary>
        /// new Gender?() is null, so a new Person fails the Gender rule until a value is set;
        /// MaritalStatus and DayOfBirth start null the same way.
        /// </summary>
        private Gender? GenderValue = new Gender?();
        public Gender? Gender
        {
            get { return GenderValue; }
            set { GenderValue = value; NotifyPropertyChanged(); }
        }
        private MaritalStatus? MaritalStatusValue = new MaritalStatus?();
        public MaritalStatus? MaritalStatus
        {
            get { return MaritalStatusValue; }
            set { MaritalStatusValue = value; NotifyPropertyChanged(); }
        }
        private string SSNValue = string.Empty;
        public string SSN
        {
            get { return this.SSNValue; }
            set { this.SSNValue = value; NotifyPropertyChanged(); }
        }
        private string EmailValue = string.Empty;
        public string Email
        {
            get { return EmailValue; }
            set { EmailValue = value; NotifyPropertyChanged(); }
        }
        private string IdentificationValue = string.Empty;
        public string Identification
        {
            get { return IdentificationValue; }
            set { IdentificationValue = value; NotifyPropertyChanged(); }
        }
        /// <summary>
        /// CellPhoneNumber has no case in the indexer, so any value, including empty, adds no
        /// error.
        /// </summary>
        public string CellPhoneNumberValue = string.Empty;
        public string CellPhoneNumber
        {
            get { return CellPhoneNumberValue; }
            set { CellPhoneNumberValue = value; NotifyPropertyChanged(); }
        }
        public string PhoneNumberValue = string.Empty;
        public string PhoneNumber
        {
            get { return PhoneNumberValue; }
            set { PhoneNumberValue = value; NotifyPropertyChanged(); }
        }
        private DateTime? DayOfBirthValue = new DateTime?();
        public DateTime? DayOfBirth
        {
            get { return DayOfBirthValue; }
            set { DayOfBirthValue = value; NotifyPropertyChanged(); }
        }
        /// <summary>
        /// Start defaults to now and end to one year later, so a new Person passes the
        /// membership-date rule.
        /// </summary>
        private DateTime MembershipStartDateValue = DateTime.Now;
        public DateTime MembershipStartDate
        {
            get { return MembershipStartDateValue; }
            // Each membership date also announces the other because the rule compares the two:
            // moving the start can raise or clear the error on the end field, and a binding
            // re-reads the indexer only for a property it hears about.
            set { MembershipStartDateValue = value; NotifyPropertyChanged(); NotifyPropertyChanged("MembershipEndDate"); }
        }
        //----------Membership End Date---------
        private DateTime MembershipEndDateValue = DateTime.Now.AddYears(1);
        public DateTime MembershipEndDate
        {
            get { return MembershipEndDateValue; }
            set { MembershipEndDateValue = value; NotifyPropertyChanged(); NotifyPropertyChanged("MembershipStartDate"); }
        }
        private string HomePageValue = string.Empty;
        public string HomePage
        {
            get { return HomePageValue; }
            set { HomePageValue = value; NotifyPropertyChanged(); }
        }
        #endregion

        #region IsValid Property
        /// <summary>
        /// Each read recomputes Error, and with it every rule.
        /// </summary>
        public bool IsValid
        {
            get { return string.IsNullOrEmpty(this.Error); }
        }
        #endregion

        #region Error & this[string columnName] Property
        /// <summary>
        /// Walks all public properties, including ones with no rule such as FullName, IsValid, the
        /// commands and Error itself. The switch in the indexer has no case for those names and
        /// returns empty, so they add nothing and reading Error does not recurse. For example, an
        /// empty FirstName plus a null Gender gives their two messages joined by a newline, in the
        /// order TypeDescriptor returns the properties.
        /// </summary>
        public string Error
        {
            get
            {
                List<string> errors = new List<string>();
                PropertyDescriptorCollection propertyDescriptorCollection
                    = TypeDescriptor.GetProperties(this);

                foreach (PropertyDescriptor descriptor in propertyDescriptorCollection)
                {
                    string error = this[descriptor.Name];

                    if (!string.IsNullOrWhiteSpace(error))
                    {
                        errors.Add(error);
                    }
                }

                return string.Join(Environment.NewLine, errors);
            }
        }

        /// <summary>
        /// Returns the first failing message for the named property, or an empty string when the
        /// value passes or the name has no case; WPF bindings that validate on data errors call
        /// this for each bound property.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = string.Empty;

                switch (columnName)
                {
                    case "FirstName":
                        // Null or empty gives the required message. Otherwise the length must be 2
                        // to 50 inclusive, so "A" fails, while " A" passes because spaces count.
                        if (string.IsNullOrEmpty(FirstName))
                            result = "FirstName is required.";
                        else if (FirstName.Length < 2 || FirstName.Length > 50)
                            result = "First Name needs to be between 2 and 50 characters.";
                        break;
                    case "LastName":
                        if (string.IsNullOrEmpty(LastName))
                            result = "LastName is required.";
                        else if (LastName.Length < 2 || LastName.Length > 50)
                            result = "Last Name needs to be between 2 and 50 characters.";
                        break;
                    case "Gender":
                        if (!Gender.HasValue) result = "Gender is required.";
                        break;
                    case "MaritalStatus":
                        if (!MaritalStatus.HasValue) result = "MaritalStatus is required.";
                        break;
                    case "SSN":
                        if (string.IsNullOrEmpty(SSN))
                            result = "Social security number is required.";
                        else
                            if (!System.Text.RegularExpressions.Regex.IsMatch(SSN, RegexSSN))
                            result = "Please enter a valid social security number.";
                        break;
                    case "Email":
                        if (string.IsNullOrEmpty(Email))
                            result = "Email address is required.";
                        else
                            if (!System.Text.RegularExpressions.Regex.IsMatch(Email, RegexEmail))
                            result = "Please enter a valid email address.";
                        break;
                    case "Identification":
                        if (string.IsNullOrEmpty(Identification))
                            result = "Identification is required.";
                        break;
                    case "PhoneNumber":
                        if (string.IsNullOrEmpty(PhoneNumber))
                            result = "PhoneNumber is required.";
                        else if (!System.Text.RegularExpressions.Regex.IsMatch(PhoneNumber, RegexPhoneNumber))
                            result = "Phone number must match the format (###) ###-####.";
                        break;
                    case "DayOfBirth":
                        if (!DayOfBirth.HasValue)
                            result = "DayOfBirth is required.";
                        else
                        {
                            // The cutoff is the moment 18 years before now, and any birth date
                            // later than it fails. A date-only value on the 18th birthday is
                            // midnight, which falls before a cutoff taken later that same day, so
                            // it passes.
                            DateTime minAge = DateTime.Now;
                            minAge = minAge.AddYears(-18);

                            if (minAge < DayOfBirth) result = "You must be at least 18 years old to be an member.";
                        }
                        break;
                    // Both names share one rule, so either field reports the error while start is
                    // after end; equal dates pass.
                    case "MembershipStartDate":
                    case "MembershipEndDate":
                        if (MembershipStartDate > MembershipEndDate)
                            result = "Membership start date must be before membership end date.";
                        break;
                    // An empty home page is valid; only a non-empty value must match
                    // RegexHomePage.
                    case "HomePage":
                        if (!string.IsNullOrEmpty(HomePage) &&
                            !System.Text.RegularExpressions.Regex.IsMatch(HomePage, RegexHomePage))
                            result = "Please enter a valid URL.";
                        break;
                }

                return result;
            }
        }
        #endregion
    }
}
