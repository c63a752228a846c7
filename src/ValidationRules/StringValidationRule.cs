/*
 * Passes a value whose string length lies between MinStringLength and MaxStringLength, both
 * inclusive, and fails with ErrorMessage otherwise.
 */
using System.Globalization;
using System.Windows.Controls;

namespace ValidationMethods.ValidationRules
{
    public sealed class StringValidationRule : ValidationRule
    {
        /// <summary>
        /// Both bounds start at 0, so while MaxStringLength is left unset only the empty string
        /// passes.
        /// </summary>
        private int iMaxStringLength = 0;
        public int MaxStringLength //the max value
        {
            get { return iMaxStringLength; }
            set { iMaxStringLength = value; }
        }
        
        private int iMinStringLength = 0;
        public int MinStringLength //the min value
        {
            get { return iMinStringLength; }
            set { iMinStringLength = value; }
        }

        private string sErrorMessage = string.Empty;
        public string ErrorMessage //the error message
        {
            get { return sErrorMessage; }
            set { sErrorMessage = value; }
        }

        public override ValidationResult Validate(object value, CultureInfo culture)
        {
            // A null value throws here, because ToString is called on it.
            var stringValue = value.ToString();
            ValidationResult validationResult = null;
            // With MinStringLength = 2 and MaxStringLength = 5, "Bob" (length 3) passes and
            // "Robert" (length 6) fails.
            if (stringValue.Length >= MinStringLength && stringValue.Length <= MaxStringLength)
                validationResult = new ValidationResult(true, null);
            else
                validationResult = new ValidationResult(false, ErrorMessage);

            return validationResult;
        }
    }  
}
