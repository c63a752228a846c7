/*
 * Holds a person's form data as properties that raise PropertyChanged, plus the list of validation
 * errors that bound controls report. The OK command takes the window as its parameter and forces
 * every binding in its visual tree to write its target value back to the source, which reruns the
 * bindings' validation rules. It closes the window only if Errors is empty afterwards. Within this
 * class Errors is only read, while ValidationBehavior adds and removes its entries. Cancel closes
 * the window without validating.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using ValidationMethods.Defines;
using ValidationMethods.Service;

namespace ValidationMethods.ValidationRules
{
    public class Person : INotifyPropertyChanged
    {
        #region Binding
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills propertyName with the name of the calling setter, so each setter
        /// raises the event for its own property.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The event is not raised when nothing has subscribed.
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
        /// Stays null until a value is assigned, so "no choice" is distinct from any enum member.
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
        /// Null until assigned, which separates "not entered" from any real date.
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
        /// Set to the moment the Person is constructed.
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

        /// <summary>
        /// This makes its own DateTime.Now read, so it can differ from the start date's read by a
        /// few ticks beyond one year.
        /// </summary>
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

        /// <summary>
        /// The property has no setter, so bindings and ValidationBehavior keep working with this
        /// same instance.
        /// </summary>
        private ObservableCollection<ValidationError> _errors = new ObservableCollection<ValidationError>();
        public ObservableCollection<ValidationError> Errors
        {
            get { return _errors; }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Both commands get can-execute callbacks that return true unconditionally.
        /// </summary>
        public Person()
        {
            OkCommand = new RelayCommand(OnOkCommandExecute, OnOkCommandCanExecute);
            CancelCommand = new RelayCommand(OnCancelCommandExecute, OnCancelCommandCanExecute);
        }

        private ICommand _okCommand;
        public ICommand OkCommand
        {
            get { return _okCommand; }
            private set { _okCommand = value; }
        }
        private bool OnOkCommandCanExecute(object o)
        {
            return true;
        }
        private void OnOkCommandExecute(object o)
        {
            // The command parameter must be the Window, since any other object makes the cast
            // throw.
            var myWindow = (Window)o;
            //if all rules are valid, close
            if (IsValid(myWindow)) myWindow.Close();                 
        }

        private ICommand _cancelCommand;
        public ICommand CancelCommand
        {
            get { return _cancelCommand; }
            private set { _cancelCommand = value; }
        }
        private bool OnCancelCommandCanExecute(object o)
        {
            return true;
        }
        private void OnCancelCommandExecute(object o)
        {
            ((Window)o).Close();
        }
        #endregion

        #region Windows Control Properties
        /// <summary>
        /// Pushing every binding first means fields that were never edited still run their rules.
        /// Returns true exactly when Errors is empty after that push, so unresolved errors from
        /// earlier edits also block closing.
        /// </summary>
        public bool IsValid(Visual myVisual) //check, if some of rules is not right
        {
            EnumVisual(myVisual);

            if (Errors.Count == 0)
                return true;

            return false;
        }

        /// <summary>
        /// Walks the descendants of myVisual depth-first, but not myVisual itself. On each
        /// FrameworkElement it calls UpdateSource for every locally set property that carries a
        /// binding. This copies the control's current value to the source and runs that binding's
        /// validation rules.
        /// </summary>
        public void EnumVisual(Visual myVisual)
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(myVisual); i++)
            {
                var childVisual = (Visual) VisualTreeHelper.GetChild(myVisual, i);

                if (childVisual is FrameworkElement)
                {
                    // Only locally set values are enumerated, so bindings applied through style
                    // setters are not reached here.
                    var e = childVisual.GetLocalValueEnumerator();
                    while (e.MoveNext())
                    {
                        var b = BindingOperations.GetBindingExpressionBase(childVisual, e.Current.Property);
                        if (b != null) b.UpdateSource();
                    }
                }

                // Recursion also covers children that are not FrameworkElements, so controls
                // nested inside plain visuals are still reached.
                EnumVisual(childVisual);
            }
        }
        #endregion
    }
}
