using System;
using System.Windows;
using System.Windows.Controls;

namespace ValidationMethods.ValidationRulesBinding
{
    public sealed class StringValidationRule : ValidationRule
    {
        /// <summary>
        /// Default used when XAML sets no ValidStringLength, giving limits 2 and 50.
        /// </summary>
        private StringLengthCheck validStringLengthObj = new StringLengthCheck();

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo culture)
        {
            // Value must not be null; ToString on null throws.
            string aInputString = value.ToString();
            ValidationResult invalidString = null;

            // Both bounds inclusive: with 2 and 50, "Al" passes, "A" and a 51-character string
            // fail. Empty passes only when the minimum is 0.
            if (aInputString.Length >= ValidStringLength.MinStringLength &&
                aInputString.Length <= ValidStringLength.MaxStringLength)
            invalidString = new ValidationResult(true, null); // Valid string length defined by XAML file.
            else
            invalidString = new ValidationResult(false, ValidStringLength.ErrorMessage);

            return invalidString; // Return the ValidationResult.
        }

        // Property to hold the StringLengthCheck object.
        public StringLengthCheck ValidStringLength
        {
            get { return validStringLengthObj; } set { validStringLengthObj = value; }
        }
    }

    /// <summary>
    /// Derives from DependencyObject so its limits and message can be binding targets;
    /// ValidationRule is not one, so the rule holds this object instead.
    /// </summary>
    public class StringLengthCheck : DependencyObject
    {
        // Dependency properties to hold the ErrorMessage property value and the min and max text
        // lengths. String length default values are set for MinStringLength and MaxStringLength
        // dependency properties.
        public static readonly DependencyProperty ErrorMessageProperty =
            DependencyProperty.Register("ErrorMessage", typeof(string),
            typeof(StringLengthCheck), 
            new PropertyMetadata("FirstName needs to consist of between two and fifty characters."));

        /// <summary>
        /// Metadata defaults 50 and 2 apply until a binding or setter supplies a value.
        /// </summary>
        public static readonly DependencyProperty MaxStringLengthProperty =
                            DependencyProperty.Register("MaxStringLength", typeof(int),
                            typeof(StringLengthCheck), new PropertyMetadata(50));

        public static readonly DependencyProperty MinStringLengthProperty =
                           DependencyProperty.Register("MinStringLength", typeof(int),
                           typeof(StringLengthCheck), new PropertyMetadata(2));

        // Define default error message and min/max lengths. If these values are not specified
        // by the user in XAML, these default values are used.

        private const int defaultMaxLength = 50;
        private const int defaultMinLength = 2;
        private const string defaultErrorMessage =
            "FirstName needs to consist of between two and fifty characters.";
        // Define ErrorMessage, MinStringLength, and MaxStringLength properties.
        public int MinStringLength
        {
            get { return (int)GetValue(MinStringLengthProperty); }
            set { SetValue(MinStringLengthProperty, value); }
        }

        public int MaxStringLength
        {
            get { return (int)GetValue(MaxStringLengthProperty); }
            set { SetValue(MaxStringLengthProperty, value); }
        }

        public string ErrorMessage
        {
            get { return (string)GetValue(ErrorMessageProperty); }
            set { SetValue(ErrorMessageProperty, value); }
        }
    }
}
