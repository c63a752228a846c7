/*
 * Checks a value's string form against the pattern RegexText using RegexOptions and fails with
 * ErrorMessage when there is no match. The parameterless constructor allows setting properties
 * from XAML, and the overloads set the pattern, message and options in code.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace ValidationMethods.ValidationRules
{
    public sealed class RegexValidationRule : ValidationRule
    {
        private string errorMessage;
        private string regexText;
        private RegexOptions regexOptions = RegexOptions.None;
        private bool _EmptyValueAllowed = false;

        public RegexValidationRule() { }
        public RegexValidationRule(string regexText)
        {
            RegexText = regexText;
        }

        public RegexValidationRule(string regexText, string errorMessage) : this(regexText)
        {
            ErrorMessage = errorMessage;
        }

        /// <summary>
        /// Chains only to the one-argument constructor, so it assigns ErrorMessage itself.
        /// </summary>
        public RegexValidationRule(string regexText, string errorMessage, RegexOptions regexOptions): this(regexText)
        {
            ErrorMessage = errorMessage;
            RegexOptions = regexOptions;
        }       

        public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }
            set
            {
                errorMessage = value;
            }
        }
        public RegexOptions RegexOptions
        {
            get
            {
                return regexOptions;
            }
            set
            {
                regexOptions = value;
            }
        }

        public string RegexText
        {
            get
            {
                return regexText;
            }
            set
            {
                regexText = value;
            }
        }

        public bool EmptyValueAllowed
        {
            get { return _EmptyValueAllowed; }
            set { _EmptyValueAllowed = value; }
        }

        public override ValidationResult Validate(object value, CultureInfo culture)
        {
            ValidationResult result = ValidationResult.ValidResult;

            // With no pattern set, every value passes.
            if (!string.IsNullOrEmpty(RegexText))
            {
                // Values that are not strings, including null, are tested as the empty string.
                string sValue = value as string ?? string.Empty;

                // When EmptyValueAllowed is true, an empty value skips matching and passes.
                // Otherwise empty text is matched like any other, so a pattern such as "^\d+$"
                // rejects it.
                if (!EmptyValueAllowed || (EmptyValueAllowed && sValue != string.Empty))
                {
                    // IsMatch succeeds on a match anywhere in the text unless the pattern is
                    // anchored, so "\d" accepts "a1".
                    if (!Regex.IsMatch(sValue, RegexText, RegexOptions))
                        result = new ValidationResult(false, ErrorMessage);
                }
            }

            return result;
        }
    }
}
