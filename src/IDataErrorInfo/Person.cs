/*
 * Models a person edited in a WPF window and validates it through the IDataErrorInfo indexer. Each
 * setter stores its value and raises change notifications. NotifyPropertyChanged then also raises
 * Error and IsValid, so bound views re-read the validation state after every edit. The indexer
 * checks one property name at a time. Error walks every property through TypeDescriptor and
 * gathers the indexer's non-empty messages, and IsValid is true only when that text is empty. The
 * OK and Cancel commands receive the hosting Window as their parameter, and OK closes it only
 * while IsValid holds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using ValidationMethods.Defines;
using ValidationMethods.Service;

namespace ValidationMethods.IDataErrorInfo
{
    public class Person : INotifyPropertyChanged, System.ComponentModel.IDataErrorInfo
    {
        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region
        public Person()
        {
            // Both CanExecute handlers always return true, so the buttons stay enabled and
            // validity is checked inside the OK handler instead.
            OkCommand = new RelayCommand(OnOkCommandExecute, OnOkCommandCanExecute);
            CancelCommand = new RelayCommand(OnCancelCommandExecute, OnCancelCommandCanExecute);
        }
        #endregion

        #region
        public ICommand OkCommand { get; private set; }
        private bool OnOkCommandCanExecute(object o)
        {
            return true;
        }
        private void OnOkCommandExecute(object o)
        {
            // The command parameter must be the Window to close, or the cast throws. When
            // validation fails, nothing happens and the window stays open.
            if (IsValid) ((Window) o).Close();
        }

        public ICommand CancelCommand { get; private set; }
        private bool OnCancelCommandCanExecute(object o)
        {
            return true;
        }
        /// <summary>
        /// Cancel closes the window without checking validity.
        /// </summary>
        private void OnCancelCommandExecute(object o)
        {
            ((Window)o).Close();
        }
        #endregion
        #region Properties
        /// <summary>
        /// The required text fields all start empty, so a newly created Person fails validation
        /// until they are filled in.
        /// </summary>
        private string FirstNameValue = string.Empty;

        public string FirstName
        {
            get { return FirstNameValue; }
            set
            {
                FirstNameValue = value;
                NotifyPropertyChanged("FirstName");
                // FullName has no setter and is computed from both names, so each name setter must
                // raise it or bound views would show a stale full name.
                NotifyPropertyChanged("FullName");
            }
        }

        private string LastNameValue = string.Empty;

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

        public string FullName
        {
            // With both names empty, this returns a single space.
            get { return FirstName + " " + LastName;}
        }

        /// <summary>
        /// Gender and MaritalStatus start as null, which the indexer reports as missing.
        /// </summary>
        private Gender? GenderValue = null;

        public Gender? Gender
        {
            get { return GenderValue; }
            set
            {
                GenderValue = value;
                NotifyPropertyChanged("Gender");
            }
        }

        private MaritalStatus? MaritalStatusValue = null;

        public MaritalStatus? MaritalStatus
        {
            get { return MaritalStatusValue; }
            set
            {
                MaritalStatusValue = value;
                NotifyPropertyChanged("MaritalStatus");
            }
        }

        private string SSNValue = string.Empty;

        public string SSN
        {
            get { return SSNValue; }
            set
            {
                SSNValue = value;
                NotifyPropertyChanged("SSN");
            }
        }

        private string EmailValue = string.Empty;

        public string Email
        {
            get { return EmailValue; }
            set
            {
                EmailValue = value;
                NotifyPropertyChanged("Email");
            }
        }

        private string IdentificationValue = string.Empty;

        public string Identification
        {
            get { return IdentificationValue; }
            set
            {
                IdentificationValue = value;
                NotifyPropertyChanged("Identification");
            }
        }

        public string CellPhoneNumberValue = string.Empty;

        /// <summary>
        /// The indexer has no case for CellPhoneNumber, so any value, including empty, passes.
        /// </summary>
        public string CellPhoneNumber
        {
            get { return CellPhoneNumberValue; }
            set
            {
                CellPhoneNumberValue = value;
                NotifyPropertyChanged("CellPhoneNumber");
            }
        }

        public string PhoneNumberValue = string.Empty;

        public string PhoneNumber
        {
            get { return PhoneNumberValue; }
            set
            {
                PhoneNumberValue = value;
                NotifyPropertyChanged("PhoneNumber");
            }
        }

        private DateTime? DayOfBirthValue = null;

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
        /// The start date defaults to now and the end date to one year later, so the date rule
        /// holds from the start. Each initializer reads the clock separately.
        /// </summary>
        private DateTime MembershipStartDateValue = DateTime.Now;

        public DateTime MembershipStartDate
        {
            get { return MembershipStartDateValue; }
            set
            {
                MembershipStartDateValue = value;
                NotifyPropertyChanged("MembershipStartDate");
                // Both dates share one rule in the indexer. Raising both names refreshes the error
                // shown on each date control when either date changes.
                NotifyPropertyChanged("MembershipEndDate");
            }
        }

        private DateTime MembershipEndDateValue = DateTime.Now.AddYears(1);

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

        private string HomePageValue = string.Empty;

        public string HomePage
        {
            get { return HomePageValue; }
            set
            {
                HomePageValue = value;
                NotifyPropertyChanged("HomePage");
            }
        }

        #endregion

        #region IDataErrorInfo

        /// <summary>
        /// This re-runs every rule on each read, because Error is rebuilt from scratch every time.
        /// </summary>
        public bool IsValid { get { return string.IsNullOrEmpty(Error); } }

        public string Error
        {
            get
            {
                List<string> errorList = new List<string>();

                // The collection also contains Error, IsValid, FullName and the commands. The
                // indexer has no case for those names and returns empty, which keeps Error from
                // recursing into itself.
                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(this);
                string errorMessage;

                foreach (PropertyDescriptor descriptor in properties)
                {
                    errorMessage = this[descriptor.Name];
                    if (!string.IsNullOrWhiteSpace(errorMessage))
                    {
                        errorList.Add(errorMessage);
                    }
                }
                // Messages are joined with newlines in descriptor order. The result is empty when
                // every rule passes.
                return string.Join(Environment.NewLine, errorList);
            }
        }

        public string this[string columnName]
        {
            get
            {
                // Any property name without a case below falls through and returns this empty
                // string, meaning valid.
                string validationMessage = string.Empty;
                switch (columnName)
                {
                    case "FirstName":
                        if (string.IsNullOrEmpty(FirstName))
                        {
                            validationMessage = "FirstName is required.";
                        }
                        else
                        {
                            // The bounds are inclusive. "A" fails, "Al" passes, and a 51-character
                            // name fails.
                            if (FirstName.Length < 2 || FirstName.Length > 50)
                                validationMessage =
                                    "First Name needs to be between 2 and 50 characters.";
                        }
                        break;
                    case "LastName":
                        if (string.IsNullOrEmpty(LastName))
                        {
                            validationMessage = "LastName is required.";
                        }
                        else
                        {
                            if (LastName.Length < 2 || LastName.Length > 50)
                                validationMessage =
                                    "Last Name needs to be between 2 and 50 characters.";
                        }
                        break;
                    case "Gender":
                        if (Gender == null)
                            validationMessage = "Gender is required.";
                        break;
                    case "MaritalStatus":
                        if (MaritalStatus == null)
                            validationMessage = "MaritalStatus is required.";
                        break;
                    case "SSN":
                        if (string.IsNullOrEmpty(SSN))
                        {
                            validationMessage = "Social security number is required.";
                        }
                        else
                        {
                            // Accepts only the ddd-dd-dddd form. The lookaheads reject groups made
                            // of one repeated digit, a few listed whole numbers, some leading
                            // groups, and all-zero middle or last groups.
                            if (!Regex.IsMatch(SSN, RegexSSN))
                                validationMessage =
                                    "Please enter a valid social security number.";
                        }
                        break;
                    case "Email":
                        if (string.IsNullOrEmpty(Email))
                        {
                            validationMessage = "Email address is required.";
                        }
                        else
                        {
                            // The local part allows letters, digits, underscore, hyphen and dot.
                            // The domain is either dotted labels or a bracketed numeric prefix,
                            // ending in 2 to 4 letters or 1 to 3 digits.
                            if (!Regex.IsMatch(Email, RegexEmail))
                                validationMessage = "Please enter a valid email address.";
                        }
                        break;
                    case "Identification":
                        if (string.IsNullOrEmpty(Identification))
                            validationMessage = "Identification is required.";
                        break;
                    case "PhoneNumber":
                        if (string.IsNullOrEmpty(PhoneNumber))
                        {
                            validationMessage = "PhoneNumber is required.";
                        }
                        else
                        {
                            // The regex is looser than the message. It also accepts an optional
                            // leading 0 or 1, an area code without parentheses, and space, dot or
                            // hyphen separators, but the area code must start with 2 to 9.
                            if (!Regex.IsMatch(PhoneNumber, RegexPhoneNumber))
                                validationMessage =
                                    "Phone number must match the format (###) ###-####.";
                        }
                        break;
                    case "DayOfBirth":
                        if(DayOfBirth == null)
                            validationMessage = "DayOfBirth is required.";
                        else
                        {
                            // The cutoff keeps the current time of day. Someone born exactly
                            // eighteen years ago today at midnight falls before the cutoff and
                            // passes, while a birth date one day later fails.
                            DateTime minBirthdate = DateTime.Now;
                            minBirthdate = minBirthdate.AddYears(-18);
                            if (minBirthdate < DayOfBirth)
                                validationMessage =
                                    "You must be at least 18 years old to be an member.";
                        }
                        break;
                    case "MembershipStartDate":
                    case "MembershipEndDate":
                        // Equal start and end dates pass, because only a strictly later start is
                        // an error.
                        if (MembershipStartDate > MembershipEndDate)
                            validationMessage =
                                "Membership start date must be before membership end date.";
                        break;
                    case "HomePage":
                        // HomePage is optional. Empty text passes, and anything else must match
                        // the URL pattern.
                        bool validURL = string.IsNullOrEmpty(HomePage) ? true : Regex.IsMatch(HomePage, RegexHomePage);
                        if (!validURL)
                            validationMessage = "Please enter a valid URL.";
                        break;
                }
                return validationMessage;
            }
        }

        #endregion

        #region private

        /// <summary>
        /// The pattern's lookaheads are checked before the digit groups are matched.
        /// </summary>
        private const string RegexSSN =
            @"^(?!\b(\d)\1+-(\d)\1+-(\d)\1+\b)(?!123-45-6789|219-09-9999|078-05-1120)(?!666|000|9\d{2})\d{3}-(?!00)\d{2}-(?!0{4})\d{4}$";

        private const string RegexEmail =
            @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";

        /// <summary>
        /// The URL must begin with http, https, ftp or ftps followed by ://, and the host must
        /// start and end with a letter or digit.
        /// </summary>
        private const string RegexHomePage =
                    @"^(ht|f)tp(s?)\:\/\/[0-9a-zA-Z]([-.\w]*[0-9a-zA-Z])*(:(0-9)*)*(\/?)([a-zA-Z0-9\-\.\?\,\'\/\\\+&=;%\$#_]*)?$";

        private const string RegexPhoneNumber =
            @"^[01]?[- .]?(\([2-9]\d{2}\)|[2-9]\d{2})[- .]?\d{3}[- .]?\d{4}$";
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // With no subscribers, nothing is raised, including the Error and IsValid refresh
            // below.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                // Re-evaluate Error and IsValid whenever any other property changes
                if (propertyName != "Error" && propertyName != "IsValid")
                {
                    // Error and IsValid have no setters of their own, so these raises are the only
                    // way bound views learn that validation results changed.
                    PropertyChanged(this, new PropertyChangedEventArgs("Error"));
                    PropertyChanged(this, new PropertyChangedEventArgs("IsValid"));
                }
            }
        }
        #endregion
    }
}
