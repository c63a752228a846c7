/*
 * Holds the customer fields that the binding-group form edits and offers the OK and Cancel
 * commands that finish that edit. Each setter stores the value and raises PropertyChanged under
 * its own name without any check, so validity is decided only by the window's group before
 * CommitEdit writes here. OK commits the group and closes only when the commit succeeds. Cancel
 * discards the group's proposed values and then closes. Both commands expect the owning Window as
 * their parameter.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using ValidationMethods.Defines;
using ValidationMethods.Service;

namespace ValidationMethods.BindingGroups
{
    /// <summary>
    /// Binding source for the customer window. It holds no checks of its own: the window's
    /// BindingGroup validates the whole entry with PersonValidationRule before anything reaches
    /// these setters.
    /// </summary>
    public class Person : INotifyPropertyChanged
    {
        #region Binding
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so each setter calls this without
        /// an argument; the event is raised on every set, even when the new value equals the old
        /// one.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Properties (Source)
        private string FirstNameValue = string.Empty;
        public string FirstName
        {
            get { return FirstNameValue; }
            set
            {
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
                LastNameValue = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Starts as null, so a form opened on a new Person has no status chosen.
        /// </summary>
        private MaritalStatus? MaritalStatusValue;
        public MaritalStatus? MaritalStatus
        {
            get { return MaritalStatusValue; }
            set
            {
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
                IdentificationValue = value;
                NotifyPropertyChanged();
            }
        }

        public string CellPhoneNumberValue = string.Empty;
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
                PhoneNumberValue = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Also starts as null, so a new entry has no birth date until one is picked.
        /// </summary>
        private DateTime? DayOfBirthValue;
        public DateTime? DayOfBirth
        {
            get { return DayOfBirthValue; }
            set
            {
                DayOfBirthValue = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The defaults put the end one year after the start, so a new entry already meets the
        /// start-not-after-end rule; both are read from the clock when the Person is constructed,
        /// so they depend on when the form opens.
        /// </summary>
        private DateTime MembershipStartDateValue = DateTime.Now;
        public DateTime MembershipStartDate
        {
            get { return MembershipStartDateValue; }
            set
            {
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
                HomePageValue = value;
                NotifyPropertyChanged();
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Both commands are built from this instance's private handlers, and their private setters
        /// keep them from being replaced after construction.
        /// </summary>
        public Person()
        {
            OkCommand = new RelayCommand(OnOkCommandExecute, OnOkCommandCanExecute);
            CancelCommand = new RelayCommand(OnCancelCommandExecute, OnCancelCommandCanExecute);
        }

        public ICommand OkCommand { get; private set; }
        /// <summary>
        /// Always true, so this class never disables OK; whether the entry is accepted is decided
        /// only when the command runs.
        /// </summary>
        private bool OnOkCommandCanExecute(object o)
        {
            return true;
        }
        /// <summary>
        /// The command parameter must be the window that owns the BindingGroup. CommitEdit runs
        /// the group's rules and updates the sources only when they pass; otherwise the window
        /// stays open and shows the messages.
        /// </summary>
        private void OnOkCommandExecute(object o)
        {
            // A parameter that is not a Window makes this cast throw InvalidCastException; a null
            // one gives a NullReferenceException on the next line.
            var myWindow = (Window)o;
            if (myWindow.BindingGroup.CommitEdit()) myWindow.Close();
        }

        public ICommand CancelCommand { get; private set; }
        private bool OnCancelCommandCanExecute(object o)
        {
            return true;
        }
        /// <summary>
        /// Drops the proposed values, so nothing of the entry reaches the Person, and closes.
        /// </summary>
        private void OnCancelCommandExecute(object o)
        {
            // Same cast as OK: the parameter must be the window that owns the group.
            var myWindow = (Window)o;
            myWindow.BindingGroup.CancelEdit();
            myWindow.Close();
        }
        #endregion
    }
}
