/*
 * Passes a date only if it is earlier than the current time shifted by minYears years. Otherwise
 * it fails with ErrorMessage.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace ValidationMethods.ValidationRules
{
    public sealed class DateValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // With minYears = -18, the date must come before this moment eighteen years ago. The
            // value must be a boxed DateTime, since null or any other type makes the cast throw.
            if ((DateTime) value < DateTime.Now.AddYears(minYears))
                return ValidationResult.ValidResult;
            return new ValidationResult(false, ErrorMessage);
        }

        private int _minYears;
        public int minYears //the minimal years
        {
            get { return _minYears; }
            set { _minYears = value; }
        }

        private string sErrorMessage = string.Empty;
        public string ErrorMessage //the error message
        {
            get { return sErrorMessage; }
            set { sErrorMessage = value; }
        }
    }    
}
