/*
 * Checks every field of a proposed customer entry in one pass. It returns either the valid result
 * or a single failure whose message lists each problem on its own line. Validate reads each
 * proposed value by property name from the group and runs the required, length, age, pattern and
 * date-order checks. All messages are collected in one list. CheckName and CheckPattern add at
 * most one message per field, with the required message taking precedence.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Data;

namespace ValidationMethods.BindingGroups
{
    /// <summary>
    /// Validates the whole customer entry at once. WPF hands the window's BindingGroup in as
    /// value; the proposed values are read from it, so the Person itself is not touched. All
    /// messages are joined into one error on the window.
    /// </summary>
    public sealed class PersonValidationRule : ValidationRule
    {
        private const string RegexSSN =
            @"^(?!\b(\d)\1+-(\d)\1+-(\d)\1+\b)(?!123-45-6789|219-09-9999|078-05-1120)(?!666|000|9\d{2})\d{3}-(?!00)\d{2}-(?!0{4})\d{4}$";

        private const string RegexEmail =
            @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";

        private const string RegexHomePage =
            @"^(ht|f)tp(s?)\:\/\/[0-9a-zA-Z]([-.\w]*[0-9a-zA-Z])*(:(0-9)*)*(\/?)([a-zA-Z0-9\-\.\?\,\'\/\\\+&=;%\$#_]*)?$";

        /// <summary>
        /// Accepts an optional leading 0 or 1, a three-digit area code that may be in parentheses
        /// and must not start with 0 or 1, then groups of three and four digits, each optionally
        /// separated by a dash, space or dot; "(212) 555-0134" and "212.555.0134" both match.
        /// </summary>
        private const string RegexPhoneNumber =
            @"^[01]?[- .]?(\([2-9]\d{2}\)|[2-9]\d{2})[- .]?\d{3}[- .]?\d{4}$";

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // The rule only works on a BindingGroup: any other value makes this cast throw.
            BindingGroup bindingGroup = (BindingGroup)value;
            List<string> errors = new List<string>();

            // Every item of the group is checked and all messages go into the same list; with no
            // items the list stays empty and the entry is valid.
            foreach (object item in bindingGroup.Items)
            {
                // The as casts turn a missing or non-string proposed value into null, which the
                // helpers report with the required message.
                CheckName(errors, bindingGroup.GetValue(item, "FirstName") as string, "FirstName is required.",
                    "First Name needs to be between 2 and 50 characters.");
                CheckName(errors, bindingGroup.GetValue(item, "LastName") as string, "LastName is required.",
                    "Last Name needs to be between 2 and 50 characters.");
                if (bindingGroup.GetValue(item, "Gender") == null)
                    errors.Add("Gender is required.");
                if (bindingGroup.GetValue(item, "MaritalStatus") == null)
                    errors.Add("MaritalStatus is required.");

                // The age check passes when the birth date is on or before the moment exactly 18
                // years back: born 18 years and one day ago passes, born one day less than 18
                // years ago fails.
                DateTime? dayOfBirth = bindingGroup.GetValue(item, "DayOfBirth") as DateTime?;
                if (dayOfBirth == null)
                    errors.Add("DayOfBirth is required.");
                else if (DateTime.Now.AddYears(-18) < dayOfBirth)
                    errors.Add("You must be at least 18 years old to be an member.");

                CheckPattern(errors, bindingGroup.GetValue(item, "SSN") as string, RegexSSN,
                    "Social security number is required.", "Please enter a valid social security number.");
                CheckPattern(errors, bindingGroup.GetValue(item, "Email") as string, RegexEmail,
                    "Email address is required.", "Please enter a valid email address.");
                CheckPattern(errors, bindingGroup.GetValue(item, "PhoneNumber") as string, RegexPhoneNumber,
                    "PhoneNumber is required.", "Phone number must match the format (###) ###-####.");
                if (string.IsNullOrEmpty(bindingGroup.GetValue(item, "Identification") as string))
                    errors.Add("Identification is required.");

                // The homepage is optional: only a non-empty value is matched.
                string homePage = bindingGroup.GetValue(item, "HomePage") as string;
                if (!string.IsNullOrEmpty(homePage) && !Regex.IsMatch(homePage, RegexHomePage))
                    errors.Add("Please enter a valid URL.");

                DateTime? membershipStartDate = bindingGroup.GetValue(item, "MembershipStartDate") as DateTime?;
                DateTime? membershipEndDate = bindingGroup.GetValue(item, "MembershipEndDate") as DateTime?;
                // The lifted comparison on nullable dates is false when either value is null, so a
                // missing date gives no message here; equal dates also pass.
                if (membershipStartDate > membershipEndDate)
                    errors.Add("Membership start date must be before membership end date.");
            }

            if (errors.Count == 0)
                return ValidationResult.ValidResult;
            // Messages keep the order they were added, field by field and item by item.
            return new ValidationResult(false, string.Join(Environment.NewLine, errors));
        }

        /// <summary>
        /// Required, then 2 to 50 characters inclusive.
        /// </summary>
        private static void CheckName(List<string> errors, string name, string requiredMessage, string lengthMessage)
        {
            // Uses IsNullOrEmpty, not a whitespace check, so a name of two spaces counts as
            // present; lengths 2 and 50 are both accepted.
            if (string.IsNullOrEmpty(name))
                errors.Add(requiredMessage);
            else if (name.Length < 2 || name.Length > 50)
                errors.Add(lengthMessage);
        }

        /// <summary>
        /// Required, then matching the pattern.
        /// </summary>
        private static void CheckPattern(List<string> errors, string text, string pattern, string requiredMessage, string patternMessage)
        {
            if (string.IsNullOrEmpty(text))
                errors.Add(requiredMessage);
            else if (!Regex.IsMatch(text, pattern))
                errors.Add(patternMessage);
        }
    }
}
