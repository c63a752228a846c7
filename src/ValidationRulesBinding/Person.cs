/*
 * Holds one FirstName string for binding, and its setter raises PropertyChanged only while a
 * handler is attached. It carries no validation, so any check on FirstName has to be attached to
 * the binding that updates it.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

using ValidationMethods.Defines;

namespace ValidationMethods.ValidationRulesBinding
{
    public class Person : INotifyPropertyChanged
    {
        #region Property Changed
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region Properties
        private string FirstNameValue = string.Empty;
        public string FirstName
        {
            get { return FirstNameValue; }
            set { FirstNameValue = value; NotifyPropertyChanged(); }
        }
        #endregion
    }
}
