/*
 * Accepts a value only when every character of its string form is a letter by Char.IsLetter. It
 * fails with ErrorMessage at the first character that is not.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace ValidationMethods.ValidationRules
{
    public sealed class NameValidationRule : ValidationRule
    {
        private string sErrorMessage = string.Empty;

        public string ErrorMessage //the error message
        {
            get { return sErrorMessage; }
            set { sErrorMessage = value; }
        }

        // override the ValidationRule
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        { // check the string for characters that are not letters
            // An empty string has no characters, so it passes. "Anne-Marie" fails at the hyphen. A
            // null value throws on ToString.
            foreach (var c in value.ToString())
            {
                if (!Char.IsLetter(c))
                {
                    return new ValidationResult(false, ErrorMessage);
                }
            }
            return ValidationResult.ValidResult;
        }
    }
}
