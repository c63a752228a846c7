/*
 * Fails with ErrorMessage when the value is null or its string form is empty. Any other value
 * passes.
 */
using System.Globalization;
using System.Windows.Controls;

namespace ValidationMethods.ValidationRules
{
    public sealed class RequiredValidationRule : ValidationRule
    {
        private string sErrorMessage = string.Empty;

        public string ErrorMessage //the error message
        {
            get { return sErrorMessage; }
            set { sErrorMessage = value; }
        }    

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Whitespace such as " " is not empty, so it passes this rule.
            if (value == null || string.IsNullOrEmpty(value.ToString()))
                return new ValidationResult(false, ErrorMessage);
            
            return ValidationResult.ValidResult;
        }
    }
}
